/*
 * Lists the PCIe device offsets, 0 to 7 with no gaps. Each C# member name equals its OriginalName,
 * but renaming a member in C# leaves the proto name in the attribute unchanged.
 */
using Google.Protobuf.Reflection;
namespace Protos.AdiOffset
{
    public enum PcieDeviceOffset
    {
        [OriginalName("PcieDevcieUnknown")] PcieDevcieUnknown = 0,
        [OriginalName("GetMachinePcieDevice")] GetMachinePcieDevice = 1,
        [OriginalName("IsMachinePcieDevicePassthrough")] IsMachinePcieDevicePassthrough = 2,
        [OriginalName("GetPciDevice")] GetPciDevice = 3,
        [OriginalName("GetMachineInternalPcieDevice")] GetMachineInternalPcieDevice = 4,
        [OriginalName("SetPcieDevicePassthrough")] SetPcieDevicePassthrough = 5,
        [OriginalName("PassthroughWringCheck")] PassthroughWringCheck = 6,
        [OriginalName("RemoveLostedDevices")] RemoveLostedDevices = 7,
    }
}
