namespace Hypervisor.Core.Enums;

/// <summary>
/// 信息类型
/// </summary>
public enum MesType
{
    /// <summary>
    /// 安全
    /// </summary>
    Security = 1,

    /// <summary>
    /// 警告
    /// </summary>
    Warning = 2,

    /// <summary>
    /// 服务
    /// </summary>
    Server = 3,
    
    /// <summary>
    /// 错误
    /// </summary>
    Error=4
}
