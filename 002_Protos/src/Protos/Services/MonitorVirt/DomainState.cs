#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pbr = global::Google.Protobuf.Reflection;
namespace Protos.Services.MonitorVirt {

  #region Enums
  /// <summary>
  //虚拟机状态。
  /// </summary>
  public enum DomainState {
    /// <summary>
    ///无状态
    /// </summary>
    [pbr::OriginalName("DOMAIN_NOSTATE")] DomainNostate = 0,
    /// <summary>
    ///运行中
    /// </summary>
    [pbr::OriginalName("DOMAIN_RUNNING")] DomainRunning = 1,
    /// <summary>
    ///阻塞
    /// </summary>
    [pbr::OriginalName("DOMAIN_BLOCKED")] DomainBlocked = 2,
    /// <summary>
    ///暂停
    /// </summary>
    [pbr::OriginalName("DOMAIN_PAUSED")] DomainPaused = 3,
    /// <summary>
    ///关机
    /// </summary>
    [pbr::OriginalName("DOMAIN_SHUTDOWN")] DomainShutdown = 4,
    /// <summary>
    ///关闭
    /// </summary>
    [pbr::OriginalName("DOMAIN_SHUTOFF")] DomainShutoff = 5,
    /// <summary>
    ///已崩溃
    /// </summary>
    [pbr::OriginalName("DOMAIN_CRASHED")] DomainCrashed = 6,
    /// <summary>
    /// 已挂起
    /// </summary>
    [pbr::OriginalName("DOMAIN_PMSUSPENDED")] DomainPmsuspended = 7,
  }

  #endregion

}

#endregion Designer generated code
