/*
 * Lists the group identifiers of the Adi side, each with its proto name in OriginalName. As an
 * enum, a value fits the Enum idGroup parameter of IRemoteCallProvider. The nonzero values sit in
 * hex blocks: 0x101–0x105, 0x201–0x204, 0x301 and 0x401.
 */
using Google.Protobuf.Reflection;
namespace Protos.AdiIdGroups
{
    public enum FunctionCollention
    {
        [OriginalName("Default")] Default = 0,
        [OriginalName("Disk")] Disk = 257,
        [OriginalName("Memory")] Memory = 258,
        [OriginalName("Cpu")] Cpu = 259,
        [OriginalName("SystemInfo")] SystemInfo = 260,
        [OriginalName("BatteryInfo")] BatteryInfo = 261,
        [OriginalName("SerialPort")] SerialPort = 513,
        [OriginalName("CanDevice")] CanDevice = 514,
        [OriginalName("NetWorkCard")] NetWorkCard = 515,
        [OriginalName("PiceDevice")] PiceDevice = 516,
        [OriginalName("VirtualMachine")] VirtualMachine = 769,
        [OriginalName("Diagnosis")] Diagnosis = 1025,
    }
}
