using Google.Protobuf.Collections;
using System;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace Protos.Devices.PcieDevice
{
    /// <summary>Enum PassthroughWarningType</summary>
    public enum PassthroughWarningType 
    {
        /// <summary>
        /// The only member is zero, so an unset field still names this warning.
        /// </summary>
        [pbr::OriginalName("EtherCatPassthrough")] EtherCatPassthrough = 0,
    }

    /// <summary>Enum PciDeviceType</summary>
    public enum PciDeviceType 
    {
        /// <summary>
        ///未知
        /// </summary>
        [pbr::OriginalName("Unknown")] Unknown = 0,
        /// <summary>
        ///网卡
        /// </summary>
        [pbr::OriginalName("NetworkCard")] NetworkCard = 1,
        /// <summary>
        ///显示卡
        /// </summary>
        [pbr::OriginalName("DisplayCard")] DisplayCard = 2,
    }
}
