/*
 * Sort direction with Asc = 1 and Desc = 2; 0 matches neither.
 */
namespace Hypervisor.Core.Enums;

public enum FileOrderType
{
    Asc = 1,
    Desc
}
