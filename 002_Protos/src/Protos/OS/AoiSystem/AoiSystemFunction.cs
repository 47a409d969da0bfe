/*
 * Defines three Aoi enums: the listed system functions, the service management actions and the
 * service search kinds. In each of them, zero is None, the default value of the type.
 */
using pbr = global::Google.Protobuf.Reflection;
namespace Protos.OS.AoiSystem
{
    /// <summary>Enum AoiSystemFunction</summary>
    public enum AoiSystemFunction 
    {
        /// <summary>
        /// After None the values start at 7; this enum leaves 1 to 6 unused.
        /// </summary>
        [pbr::OriginalName("NONE")] None = 0,
        /// <summary>
        /// 双域管理
        /// </summary>
        [pbr::OriginalName("DualDomainManager")] DualDomainManager = 7,
        /// <summary>
        /// 时区管理
        /// </summary>
        [pbr::OriginalName("TimeZoneManager")] TimeZoneManager = 8,
        /// <summary>
        /// 文件管理
        /// </summary>
        [pbr::OriginalName("FileManager")] FileManager = 9,
        /// <summary>
        /// 日志管理
        /// </summary>
        [pbr::OriginalName("LogManager")] LogManager = 10,
        /// <summary>
        /// ufw管理
        /// </summary>
        [pbr::OriginalName("UfwManager")] UfwManager = 11,
    }

    /// <summary>Enum ServiceManagerType</summary>
    public enum ServiceManagerType 
    {
        /// <summary>
        /// The C# member is None, but its proto name is "ServiceManagerTypeNone", the spelling
        /// Google.Protobuf's JSON handling uses.
        /// </summary>
        [pbr::OriginalName("ServiceManagerTypeNone")] None = 0,
        [pbr::OriginalName("Start")] Start = 1,
        [pbr::OriginalName("Stop")] Stop = 2,
        [pbr::OriginalName("Restart")] Restart = 3,
        [pbr::OriginalName("Disable")] Disable = 4,
        [pbr::OriginalName("Enable")] Enable = 5,
        [pbr::OriginalName("Mask")] Mask = 6,
        [pbr::OriginalName("Unmask")] Unmask = 7,
    }

    /// <summary>Enum ServiceSearchType</summary>
    public enum ServiceSearchType 
    {
        /// <summary>
        /// As in ServiceManagerType, the C# None maps to the prefixed proto name
        /// "ServiceSearchTypeNone".
        /// </summary>
        [pbr::OriginalName("ServiceSearchTypeNone")] None = 0,
        [pbr::OriginalName("IsExist")] IsExist = 1,
        [pbr::OriginalName("IsRunning")] IsRunning = 2,
    }

}
