namespace Hypervisor.Core.Enums;

/// <summary>
/// Starts at 1, so 0 is unused; Mes and MesPushData leave Rule at 0 for SosReport.
/// </summary>
public enum WaringRule
{
    /// <summary>
    /// 大于等于
    /// </summary>
    GreaterThanOrEqual = 1,

    /// <summary>
    /// 小于等于
    /// </summary>
    LessThanOrEqual,

    /// <summary>
    /// 不等于
    /// </summary>
    NotEqual
}
