namespace Hypervisor.Core.Enums;

/// <summary>
/// Each value is the cycle length in seconds, so casting to int gives the period directly.
/// </summary>
public enum MonitorCycle
{
    /// <summary>
    /// 1s
    /// </summary>
    Cycle1 = 1,

    /// <summary>
    /// 3s 
    /// </summary>
    Cycle3 = 3,

    /// <summary>
    /// 5s
    /// </summary>
    Cycle5 = 5,

    /// <summary>
    /// 10s
    /// </summary>
    Cycle10 = 10,

    /// <summary>
    /// 30s
    /// </summary>
    Cycle30 = 30,
}
