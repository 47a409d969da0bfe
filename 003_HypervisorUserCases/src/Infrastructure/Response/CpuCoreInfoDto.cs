namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// One CPU core: real-time or not, whether it may be made real-time, bound to EtherCAT.
/// </summary>
public class CpuCoreInfoDto
{
    public string Id { get; set; }

    public string Name { get; set; }

    public bool IsRT { get; set; }

    public int Threshold { get; set; }

    public bool IsCanConfigRT { get; set; }

    public bool IsEthercat { get; set; }
}
