using pbr = global::Google.Protobuf.Reflection;
namespace Protos.Devices.Common
{
    /// <summary>Enum DeviceType</summary>
    public enum DeviceType 
    {
        /// <summary>
        /// Zero is BuiltIn, the value an unset field takes.
        /// </summary>
        [pbr::OriginalName("BuiltIn")] BuiltIn = 0,
        [pbr::OriginalName("Expand")] Expand = 1,
    }
}
