#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.OS.AoiSystem {
  #region Enums
  /// <summary>
  ///系统uWallFirewall控制指令
  /// </summary>
  public enum UFWCtrlType {
    /// <summary>
    /// Zero is the proto3 default, so an unset or missing command decodes as None; receivers should
    /// treat it as no action.
    /// </summary>
    [pbr::OriginalName("SystemUFWCtrlType_None")] SystemUfwctrlTypeNone = 0,
    [pbr::OriginalName("SystemUFWCtrlType_Start")] SystemUfwctrlTypeStart = 1,
    [pbr::OriginalName("SystemUFWCtrlType_Stop")] SystemUfwctrlTypeStop = 2,
    /// <summary>
    /// Status asks for the current state rather than changing it; the reply is expected to carry a
    /// UFWStatus value.
    /// </summary>
    [pbr::OriginalName("SystemUFWCtrlType_Status")] SystemUfwctrlTypeStatus = 3,
  }

  /// <summary>
  ///uWallFirewall状态
  /// </summary>
  public enum UFWStatus {
    /// <summary>
    /// Unknown is the zero default, so a reply without a status field reads as Unknown, not
    /// Inactive.
    /// </summary>
    [pbr::OriginalName("UFWStatus_Unknown")] Unknown = 0,
    [pbr::OriginalName("UFWStatus_Active")] Active = 1,
    [pbr::OriginalName("UFWStatus_Inactive")] Inactive = 2,
  }

  /// <summary>
  ///uWallFirewall规则协议
  /// </summary>
  public enum UFWProtocol {
    [pbr::OriginalName("UFWProtocol_None")] None = 0,
    [pbr::OriginalName("UFWProtocol_ALL")] All = 1,
    [pbr::OriginalName("UFWProtocol_TCP")] Tcp = 2,
    [pbr::OriginalName("UFWProtocol_UDP")] Udp = 3,
  }

  #endregion

}

#endregion Designer generated code
