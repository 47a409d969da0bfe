namespace Hypervisor.UserCases.Features.OS;

/// <summary>
/// 系统处理器
/// </summary>
public interface ISystemHandler
{
    /// <summary>
    /// 重启RTE服务
    /// </summary>
    /// <returns></returns>
    Task<(bool, string)> RestartRTEServiceAsync();
}
