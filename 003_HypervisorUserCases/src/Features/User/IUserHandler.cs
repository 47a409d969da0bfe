using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;

namespace Hypervisor.UserCases.Features.User;

/// <summary>
/// 用户处理器
/// </summary>
public interface IUserHandler
{
    /// <summary>
    /// 登录
    /// </summary>
    /// <param name="userName"></param>
    /// <param name="pwd"></param>
    /// <returns></returns>
    Task<ResponseBase<UserLoginResponseDto>> LoginAsync(string userName, string pwd);

    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="refreshToken"></param>
    /// <returns></returns>
    Task<ResponseBase<UserLoginResponseDto>> RefreshAsync(string refreshToken);

    /// <summary>
    /// 获取用户列表
    /// </summary>
    /// <returns></returns>
    Task<ResponseBase<List<UserDto>>> GetUserListAsync();
}
