/*
 * Lists the virtual machine offsets, 0 to 5 with no gaps. StartVirtualMachine and
 * StartVirtualMachineByStatus are separate codes, 1 and 3, so each has to be matched on its own.
 */
using Google.Protobuf.Reflection;
namespace Protos.AdiOffset
{
    public enum VirtualMachineOffset
    {
        [OriginalName("VirtualMachineUnknown")] VirtualMachineUnknown = 0,
        [OriginalName("StartVirtualMachine")] StartVirtualMachine = 1,
        [OriginalName("GetVirtualMachineState")] GetVirtualMachineState = 2,
        [OriginalName("StartVirtualMachineByStatus")] StartVirtualMachineByStatus = 3,
        [OriginalName("ControlVirtualMachineWithState")] ControlVirtualMachineWithState = 4,
        [OriginalName("MonitorMachine")] MonitorMachine = 5, 
    }
}
