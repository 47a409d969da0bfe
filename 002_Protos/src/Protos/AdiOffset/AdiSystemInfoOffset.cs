/*
 * Lists the offsets for the SystemInfo group. The numbers have gaps, with 1, 3, 4 and 7 absent, so
 * an offset cannot be worked out from a member's position.
 */
using Google.Protobuf.Reflection;
namespace Protos.AdiOffset
{
    public enum AdiSystemInfoOffset
    {
        [OriginalName("SystemInfoUnknown")] SystemInfoUnknown = 0,
        [OriginalName("GetFunctoinList")] GetFunctoinList = 2,
        [OriginalName("SystemDesktopStatus")] SystemDesktopStatus = 5,
        [OriginalName("GetVirtualizationType")] GetVirtualizationType = 6,
        [OriginalName("GetWaitRestart")] GetWaitRestart = 8,
        [OriginalName("SerialNumInfo")] SerialNumInfo = 9,
        [OriginalName("SystemSosReport")] SystemSosReport = 10,
    }
}
