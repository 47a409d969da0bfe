/*
 * Holds version strings for the OS, the host name and several named components; every property is
 * a settable string.
 */
namespace Hypervisor.Core.Enums;

/// <summary>
/// 软件版本
/// </summary>
public class SoftVersion
{
    public string OS { get; set; }

    public string HostName { get; set; }

    public string RTE { get; set; }

    public string ACP { get; set; }

    public string ADI { get; set; }

    public string AOI { get; set; }

    public string SF8010 { get; set; }
}
