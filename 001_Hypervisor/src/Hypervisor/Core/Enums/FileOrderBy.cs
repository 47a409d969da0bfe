/*
 * File list sort keys numbered from 1; a default 0 names none.
 */
namespace Hypervisor.Core.Enums;

public enum FileOrderBy
{
    FileName = 1,
    ModifiedTime,
    FileType,
    FileSize
}
