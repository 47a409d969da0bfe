namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// Memory type and size, and its split between the real-time and the other domain.
/// </summary>
public class MemoryInfoDto
{
    public string Name { get; set; }

    public string Type { get; set; }

    public int TotalSize { get; set; }

    public int RealTimeSize { get; set; }

    public int RealTimeMinSize { get; set; }

    public int NonRealTimeSize { get; set; }

    public int NonRealTimeMinSize { get; set; }

    public MemoryConfigType ConfigType { get; set; }
}
