namespace Hypervisor.Core.Enums;

public enum FileOperateType
{
    /// <summary>
    /// Starts at 1, so 0 is not a valid value.
    /// </summary>
    New=1,
    Del,
    ReName,
    Compress,
    Permission,
    Copy,
    Cut
}
