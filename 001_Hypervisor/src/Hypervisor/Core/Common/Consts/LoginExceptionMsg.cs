/*
 * Holds login message texts: a success notice, and failures for an unknown user, a wrong account
 * or password, and refresh tokens that are expired, missing or already used; BusinessType returns
 * LoginExceptionMsg.
 */
namespace Hypervisor.Core.Common.Consts;

/// <summary>
/// 登录异常消息
/// </summary>
public class LoginExceptionMsg : IExceptionMsg
{
    public const string LoginSuccess = "登录成功";

    public const string UserNotExist = "用户不存在";

    public const string RefrshTokenExpired = "refresh token 已过期";

    public const string RefrshTokenNotExist = "refresh token 不存在";
    public const string AccountOrPasswordError = "账号或密码错误";

    public const string RefrshTokenUsedAlready = "refresh token 已被使用";

    public string BusinessType => nameof(LoginExceptionMsg);
}
