#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.OS.File {
  #region Enums
  /// <summary>
  ///操作状态
  /// </summary>
  public enum FsOpType {
    /// <summary>
    /// 未定义
    /// </summary>
    [pbr::OriginalName("NONE")] None = 0,
    /// <summary>
    /// 创建
    /// </summary>
    [pbr::OriginalName("CREATE")] Create = 1,
    /// <summary>
    /// 删除
    /// </summary>
    [pbr::OriginalName("DELETE")] Delete = 2,
    /// <summary>
    /// 重命名
    /// </summary>
    [pbr::OriginalName("RENAME")] Rename = 3,
    /// <summary>
    /// 复制
    /// </summary>
    [pbr::OriginalName("COPY")] Copy = 4,
    /// <summary>
    /// 解压缩
    /// </summary>
    [pbr::OriginalName("EXTRACT")] Extract = 5,
    /// <summary>
    /// 更改权限
    /// </summary>
    [pbr::OriginalName("CHMOD")] Chmod = 6,
    /// <summary>
    /// 获取文件信息
    /// </summary>
    [pbr::OriginalName("INFO")] Info = 7,
    /// <summary>
    /// 剪切
    /// </summary>
    [pbr::OriginalName("CUT")] Cut = 8,
    /// <summary>
    /// 上传
    /// </summary>
    [pbr::OriginalName("UPLOAD")] Upload = 9,
    /// <summary>
    /// 下载
    /// </summary>
    [pbr::OriginalName("DOWNLOAD")] Download = 10,
    /// <summary>
    /// 检测文件是否存在
    /// </summary>
    [pbr::OriginalName("CHK_EXIST")] ChkExist = 11,
  }

  /// <summary>
  ///列表展示的字段
  /// </summary>
  public enum FsListOrderBy {
    /// <summary>
    /// FileName is zero, so a list request without an order field sorts by name.
    /// </summary>
    [pbr::OriginalName("FileName")] FileName = 0,
    [pbr::OriginalName("ModifiedTime")] ModifiedTime = 1,
    [pbr::OriginalName("FileType")] FileType = 2,
    [pbr::OriginalName("FileSize")] FileSize = 3,
  }

  /// <summary>
  ///列表展示顺序
  /// </summary>
  public enum FsListOrderType {
    /// <summary>
    /// Ascending is the zero default, so omitting the order type gives ascending order.
    /// </summary>
    [pbr::OriginalName("ASC")] Asc = 0,
    [pbr::OriginalName("DESC")] Desc = 1,
  }

  /// <summary>
  ///文件类型
  /// </summary>
  public enum FsType {
    /// <summary>
    /// 未定义
    /// </summary>
    [pbr::OriginalName("FileTypeNone")] FileTypeNone = 0,
    /// <summary>
    /// 文件
    /// </summary>
    [pbr::OriginalName("FileTypeFile")] FileTypeFile = 1,
    /// <summary>
    /// 目录
    /// </summary>
    [pbr::OriginalName("FileTypeDir")] FileTypeDir = 2,
  }

  #endregion

}

#endregion Designer generated code
