/*
 * Declares the protobuf enum for a file transfer's outcome, and OriginalName keeps each member's
 * proto name.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.OS.FileTransfer {

  #region Enums
  /// <summary>
  ///文件传输状态
  /// </summary>
  public enum FiletransferStatus {
    /// <summary>
    /// Because Success is zero, a status field left unset reads as Success.
    /// </summary>
    [pbr::OriginalName("SUCCESS")] Success = 0,
    [pbr::OriginalName("FAILED")] Failed = 1,
  }

  #endregion

}

#endregion Designer generated code
