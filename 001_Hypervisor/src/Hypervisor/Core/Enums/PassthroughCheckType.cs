namespace Hypervisor.Core.Enums;

/// <summary>
/// 直通检查类型
/// </summary>
public enum PassthroughCheckType
{
    /// <summary>
    /// 已经连接EtherCat电缆
    /// </summary>
    EtherCatStatus = 1,
}
