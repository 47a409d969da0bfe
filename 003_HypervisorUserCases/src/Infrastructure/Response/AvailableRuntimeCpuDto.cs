namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// The real-time cores an EtherCAT card may be bound to.
/// </summary>
public class AvailableRuntimeCpuDto
{
    public List<int> AvailableCpuList { get; set; } = [];
}
