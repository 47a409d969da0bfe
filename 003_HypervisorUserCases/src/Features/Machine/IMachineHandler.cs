using Hypervisor.Core.Enums;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;

namespace Hypervisor.UserCases.Features.Machine;

/// <summary>
/// 机器处理器
/// </summary>
public interface IMachineHandler
{
    /// <summary>
    /// 重启系统
    /// </summary>
    /// <returns></returns>
    Task RebootAsync();

    /// <summary>
    /// 服务基础信息概况
    /// </summary>
    /// <returns></returns>
    Task<ResponseBase<MachineOverviewDto>> OverviewAsync();

    /// <summary>
    /// 获取功能可选项
    /// </summary>
    /// <returns></returns>
    Task<ResponseBase<List<FunctionOptions>>> GetEnableFunctionAsync();

    /// <summary>
    /// 关闭系统
    /// </summary>
    /// <returns></returns>
    Task ShutdownAsync();

    /// <summary>
    /// 获取系统虚拟类型
    /// </summary>
    /// <returns></returns>
    Task<ResponseBase<SystemVirtualType>> GetSystemVirtualType();

    /// <summary>
    /// 获取系统权限
    /// </summary>
    /// <returns></returns>
    Task<ResponseBase<bool>> SysLicenseStatus();

    /// <summary>
    /// sos下载
    /// </summary>
    /// <returns></returns>
    Task<ResponseBase<bool>> SosReportAsync();

    /// <summary>
    /// 获取版本
    /// </summary>
    /// <returns></returns>
    Task<ResponseBase<SoftVersionDto>> SoftVersion();
}
