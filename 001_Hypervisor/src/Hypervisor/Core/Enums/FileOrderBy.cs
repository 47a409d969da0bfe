namespace Hypervisor.Core.Enums;

public enum FileOrderBy
{
    /// <summary>
    /// Starts at 1, so 0 is not a valid value.
    /// </summary>
    name = 1,
    modifiedTime,
    type,
    size
}
