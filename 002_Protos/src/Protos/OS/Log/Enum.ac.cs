#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.OS.Log {

  #region Enums
  /// <summary>
  ///日志类型
  /// </summary>
  public enum LogFileType {
    /// <summary>
    /// Undefine is the zero default; All is a separate explicit value that asks for every log kind.
    /// </summary>
    [pbr::OriginalName("Undefine")] Undefine = 0,
    [pbr::OriginalName("All")] All = 1,
    [pbr::OriginalName("System")] System = 2,
    [pbr::OriginalName("Service")] Service = 3,
    [pbr::OriginalName("Runtime")] Runtime = 4,
  }

  #endregion

}

#endregion Designer generated code
