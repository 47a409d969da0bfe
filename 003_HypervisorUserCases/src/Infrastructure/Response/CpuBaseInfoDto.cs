namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// The CPU and its cores.
/// </summary>
public class CpuBaseInfoDto
{
    public CpuInfoDto Cpu { get; set; }

    public List<CpuCoreInfoDto> CpuCores { get; set; } = [];
}
