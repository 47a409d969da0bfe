namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// Machine overview: identity, CPU, memory, disks, battery voltage and address.
/// </summary>
public class MachineOverviewDto
{
    public string? SerialNumber { get; set; }

    public string? MachineName { get; set; }

    public string? MachineType { get; set; }

    public string? Bios { get; set; }

    public int CpuCount { get; set; }

    public int Memory { get; set; }

    public List<int> DiskSize { get; set; } = [];

    public double? Voltage { get; set; }

    public string? MachineIp { get; set; }
}
