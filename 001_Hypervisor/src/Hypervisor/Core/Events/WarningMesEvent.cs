/*
 * Empty internal event class with only a parameterless constructor and no data.
 */
using Hypervisor.Core.Enums;

namespace Hypervisor.Core.Events;

internal class WarningMesEvent
{
    public WarningMesEvent()
    {
       
    }
}
