#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.OS.Memory {

  #region Enums
  /// <summary>
  ///内存配置类型
  /// </summary>
  public enum MemoryConfigType {
    /// <summary>
    ///初始配置
    /// </summary>
    [pbr::OriginalName("InitConfig")] InitConfig = 0,
    /// <summary>
    ///自定义配置
    /// </summary>
    [pbr::OriginalName("CustomConfig")] CustomConfig = 1,
  }

  #endregion

}

#endregion Designer generated code
