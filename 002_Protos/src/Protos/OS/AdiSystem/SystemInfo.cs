using pbr = global::Google.Protobuf.Reflection;
namespace Protos.OS.AdiSystem
{
    /// <summary>Enum AdiSystemFunction</summary>
    public enum AdiSystemFunction 
    {
        /// <summary>
        /// Codes 7 to 10 are unused, and Hidden and Alarm sit at 11 and 12.
        /// </summary>
        [pbr::OriginalName("Network")] Network = 0,
        [pbr::OriginalName("CAN")] Can = 1,
        [pbr::OriginalName("SerialPort")] SerialPort = 2,
        [pbr::OriginalName("PCIE")] Pcie = 3,
        [pbr::OriginalName("VirtualMachine")] VirtualMachine = 4,
        [pbr::OriginalName("Cpu")] Cpu = 5,
        [pbr::OriginalName("OLED")] Oled = 6,
        [pbr::OriginalName("Hidden")] Hidden = 11,
        [pbr::OriginalName("Alarm")] Alarm = 12,
    }

    /// <summary>Enum RestartType</summary>
    public enum RestartType 
    {
        /// <summary>
        ///切正常卡直通ethercat
        /// </summary>
        [pbr::OriginalName("PCIEStatusUpdate")] PciestatusUpdate = 0,
        /// <summary>
        ///更新实时内存
        /// </summary>
        [pbr::OriginalName("RealMenoryUpdate")] RealMenoryUpdate = 1,
        /// <summary>
        ///pcie设备丢失
        /// </summary>
        [pbr::OriginalName("PCIEDviceLoss")] PciedviceLoss = 2,
        /// <summary>
        ///切换cpu配置
        /// </summary>
        [pbr::OriginalName("CpuModify")] CpuModify = 3,
        /// <summary>
        ///宿主机切换cpu隔离
        /// </summary>
        [pbr::OriginalName("CpuIsolate")] CpuIsolate = 4,
    }

    /// <summary>Enum VirtualizationType</summary>
    public enum VirtualizationType 
    {
        /// <summary>
        /// The count of domains runs from 0 to 2.
        /// </summary>
        [pbr::OriginalName("NoVirtual")] NoVirtual = 0,
        [pbr::OriginalName("OneVirtual")] OneVirtual = 1,
        [pbr::OriginalName("TwoVirtual")] TwoVirtual = 2,
    }
}
