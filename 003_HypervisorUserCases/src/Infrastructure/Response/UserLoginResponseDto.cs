namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// Result of a login or token refresh.
/// </summary>
public class UserLoginResponseDto
{
    public bool LoginResult { get; set; }

    public string Token { get; set; }

    public string RefreshToken { get; set; }

    public string MachineType { get; set; }
}
