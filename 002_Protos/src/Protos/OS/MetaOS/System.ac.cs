#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.OS.MetaOS {

  #region Enums
  /// <summary>
  ///系统控制类型
  /// </summary>
  public enum SystemControlType {
    /// <summary>
    /// An unset control type decodes as Undefine, so no power action follows from a bare message.
    /// </summary>
    [pbr::OriginalName("Undefine")] Undefine = 0,
    [pbr::OriginalName("Shutdown")] Shutdown = 1,
    [pbr::OriginalName("Reboot")] Reboot = 2,
    [pbr::OriginalName("Sleep")] Sleep = 3,
    [pbr::OriginalName("Hibernate")] Hibernate = 4,
  }

  #endregion

}

#endregion Designer generated code
