using Hypervisor.UserCases.Infrastructure.Request;
using Hypervisor.UserCases.Infrastructure.Results;

namespace Hypervisor.UserCases.Features.IO;

/// <summary>
/// IO处理器
/// </summary>
public interface IIOHandler
{
    /// <summary>
    /// 获取IO模式
    /// </summary>
    /// <returns></returns>
    Task<ResponseBase<IOStatus>> GetIOModeAsync();

    /// <summary>
    /// 设置IO模式
    /// </summary>
    /// <param name="iOStatus"></param>
    /// <returns></returns>
    Task<ResponseBase<bool>> SetIOModeAsync(IOStatus iOStatus);
}
