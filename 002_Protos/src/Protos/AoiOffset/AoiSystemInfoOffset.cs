/*
 * Lists the Aoi SystemInfo offsets; 2 and 6 are absent, so a value cannot be worked out from
 * member order.
 */
using Google.Protobuf.Reflection;
namespace Protos.AoiOffset
{
    public enum AoiSystemInfoOffset
    {
        [OriginalName("SystemInfoUnknown")] SystemInfoUnknown = 0,
        [OriginalName("GetSystemInfo")] GetSystemInfo = 1,
        [OriginalName("CheckUser")] CheckUser = 3,
        [OriginalName("GetSystemTime")] GetSystemTime = 4,
        [OriginalName("SystemDesktopStatus")] SystemDesktopStatus = 5,
        /// <summary>
        /// The C# name GetAoifunctoinList differs in case from its proto name "GetAOIFunctoinList".
        /// </summary>
        [OriginalName("GetAOIFunctoinList")] GetAoifunctoinList = 7,
        [OriginalName("GetSystemUsers")] GetSystemUsers = 8,
        [OriginalName("GetSoftVersion")] GetSoftVersion = 9,
        [OriginalName("UpdateUserPassword")] UpdateUserPassword = 10,
    }
}
