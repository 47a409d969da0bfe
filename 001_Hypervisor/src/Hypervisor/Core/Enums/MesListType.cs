/*
 * Filters a message list by read state; All is 0 and so the default.
 */
namespace Hypervisor.Core.Enums;

public enum MesListType
{
    All = 0,

    Read = 1,

    UnRead = 2
}
