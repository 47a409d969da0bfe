/*
 * UFW control actions: start is 0, the default, and stop is 1.
 */
namespace Hypervisor.Core.Enums
{
    public enum UFWCtrlType
    {
        SystemUFWCtrlTypee_Start = 0,
        SystemUFWCtrlTypee_Stop,
    }
}
