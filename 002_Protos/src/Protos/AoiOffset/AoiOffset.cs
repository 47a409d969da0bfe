#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.AoiOffset {
  #region Enums
  public enum CpuOffset {
    CpuUnknown = 0,
    GetCpuInfo = 1,
    GetCpuCoreList = 2,
    SetRealCpu = 3,
  }

  /// <summary>
  /// Values 2 and 6 are unassigned. A value received with either number is still held as a plain
  /// integer, because C# enums accept any underlying value.
  /// </summary>
  public enum AoiSystemInfoOffset {
    SystemInfoUnknown = 0,
    GetSystemInfo = 1,
    CheckUser = 3,
    GetSystemTime = 4,
    SystemDesktopStatus = 5,
    GetAOIFunctoinList = 7,
    GetSystemUsers = 8,
  }

  public enum SystemOperateOffset {
    SystemOperateUnknown = 0,
    SystemCtrl = 1,
    SystemTimeSet = 2,
    SystemNTP = 3,
    SystemDesktop = 4,
    SystemDesktopStatusChange = 5,
    SystemUFWCtrl = 6,
    SystemUFWSearch = 7,
    SystemUFWEdit = 8,
    SystemUFWDelete = 9,
    SystemUFWAdd = 10,
  }

  public enum SystemServiceOffset {
    SystemServiceUnknown = 0,
    StartSystemService = 1,
    SystemServiceManager = 2,
    SystemServiceSearch = 3,
  }

  public enum SystemFileOffset {
    SystemFileUnknown = 0,
    SystemLogs = 1,
    SystemFileTransfer = 2,
    SystemFileList = 3,
    RetransmissionSystemFile = 4,
    SystemFilePagiationList = 5,
    FileUpload = 6,
    FileOp = 7,
    FsUpload = 8,
    FsUploadStatus = 9,
    FsDownload = 10,
    FsExtractDown = 11,
  }

  #endregion

}

#endregion Designer generated code
