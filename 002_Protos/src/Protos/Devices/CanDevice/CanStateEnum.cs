/*
 * Gives the two CAN states; Down is 0, so it is the default value.
 */
using pbr = global::Google.Protobuf.Reflection;
namespace Protos.Devices.CanDevice
{
    /// <summary>Enum CanStateEnum</summary>
    public enum CanStateEnum 
    {
        [pbr::OriginalName("Down")] Down = 0,
        [pbr::OriginalName("Up")] Up = 1,
    }
}
