using Hypervisor.UserCases.Infrastructure.Request;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;

namespace Hypervisor.UserCases.Features.SerialPort;

/// <summary>
/// 串口处理器
/// </summary>
public interface ISerialPortHandler
{
    /// <summary>
    /// 获取类型
    /// </summary>
    /// <returns></returns>
    Task<ResponseBase<SerialTypeDto>> GetSerialPort();

    /// <summary>
    /// 设置类型
    /// </summary>
    /// <param name="serialTypeDto"></param>
    /// <returns></returns>
    Task<ResponseBase<BooleanResponseDto>> SetSerialPort(SetSerialPortDto serialTypeDto);
}
