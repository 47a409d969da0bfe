using Hypervisor.Core.Enums;

namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// Versions of the software parts of the machine, with the members of the core SoftVersion.
/// </summary>
public class SoftVersionDto : SoftVersion
{
}
