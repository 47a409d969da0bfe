/*
 * Push cycle choices numbered 1 to 4, so a default 0 matches none.
 */
namespace Hypervisor.Core.Enums;

public enum MesPushCycle
{
    All= 1,

    H1 = 2,

    H8 = 3,

    H24 = 4,
}
