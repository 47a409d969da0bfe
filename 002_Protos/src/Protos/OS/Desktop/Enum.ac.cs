/*
 * Declares protobuf enums for desktop control commands and desktop status changes, and
 * OriginalName maps each member to its proto name for reflection and JSON.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.OS.Desktop {

  #region Enums
  /// <summary>
  ///桌面控制指令
  /// </summary>
  public enum DesktopCtrl {
    /// <summary>
    /// Zero is the default for an unset enum field, so a message with no command set reads as
    /// Undefine.
    /// </summary>
    [pbr::OriginalName("Undefine")] Undefine = 0,
    [pbr::OriginalName("Start")] Start = 1,
    [pbr::OriginalName("Restart")] Restart = 2,
    [pbr::OriginalName("Shutdown")] Shutdown = 3,
  }

  /// <summary>
  ///桌面状态变化类型
  /// </summary>
  public enum DesktopStatusChangedType {
    [pbr::OriginalName("ChangedToStop")] ChangedToStop = 0,
    [pbr::OriginalName("ChangedToRunning")] ChangedToRunning = 1,
  }

  #endregion

}

#endregion Designer generated code
