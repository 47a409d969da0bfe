/*
 * File operations numbered from 1, so a default 0 matches no operation.
 */
namespace Hypervisor.Core.Enums;

public enum FileOperateType
{
    Create=1,
    Delete,
    Rename,
    Extract,
    Chmod,
    Copy,
    Cut
}
