using pbr = global::Google.Protobuf.Reflection;
namespace Protos.Devices.NetworkCard
{
    /// <summary>Enum NetworkCardChangeState</summary>
    public enum NetworkCardChangeState 
    {
        /// <summary>
        /// Zero is Add, so an unset field reads as an add, not as no change.
        /// </summary>
        [pbr::OriginalName("Add")] Add = 0,
        [pbr::OriginalName("Remove")] Remove = 1,
        [pbr::OriginalName("ChangeState")] ChangeState = 2,
        [pbr::OriginalName("GetAddress")] GetAddress = 3,
    }

    /// <summary>Enum NetworkCardCongigType</summary>
    public enum NetworkCardCongigType 
    {
        /// <summary>
        ///未定义
        /// </summary>
        [pbr::OriginalName("Undefined")] Undefined = 0,
        /// <summary>
        ///ethercat
        /// </summary>
        [pbr::OriginalName("Ethercat")] Ethercat = 1,
        /// <summary>
        ///ethenet
        /// </summary>
        [pbr::OriginalName("Ethernet")] Ethernet = 2,
        /// <summary>
        ///虚拟网卡
        /// </summary>
        [pbr::OriginalName("VirtualNetwork")] VirtualNetwork = 3,
    }

    /// <summary>Enum NetworkCardDeviceState</summary>
    public enum NetworkCardDeviceState 
    {
        /// <summary>
        /// Zero is NoCarrier, the value an unset state field takes.
        /// </summary>
        [pbr::OriginalName("NoCarrier")] NoCarrier = 0,
        [pbr::OriginalName("Normal")] Normal = 1,
        [pbr::OriginalName("Looking")] Looking = 2,
        [pbr::OriginalName("Abnormal")] Abnormal = 3,
        /// <summary>
        ///直通状态
        /// </summary>
        [pbr::OriginalName("PassthroughState")] PassthroughState = 4,
        /// <summary>
        ///ethercat状态
        /// </summary>
        [pbr::OriginalName("EtherCATState")] EtherCatstate = 5,
    }

    /// <summary>Enum NetworkCardMode</summary>
    public enum NetworkCardMode 
    {
        /// <summary>
        /// 地址分配模式：自动获取地址
        /// </summary>
        [pbr::OriginalName("Auto")] Auto = 0,
        /// <summary>
        /// 地址分配模式：非工作状态
        /// </summary>
        [pbr::OriginalName("Disable")] Disable = 1,
        /// <summary>
        /// 地址分配模式：手动配置
        /// </summary>
        [pbr::OriginalName("Manual")] Manual = 2,
    }

}
