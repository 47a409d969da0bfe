namespace Hypervisor.Core.Common.Options;

/// <summary>
/// Settings for the access tokens: the HMAC-SHA256 secret (32 bytes or more), issuer, audience,
/// and the lifetime in minutes, kept as text.
/// </summary>
public class JwtOptions
{
    public string SecretKey { get; set; } = string.Empty;

    public string Issuer { get; set; } = string.Empty;

    public string Audience { get; set; } = string.Empty;

    public string ExpireMinutes { get; set; } = string.Empty;
}
