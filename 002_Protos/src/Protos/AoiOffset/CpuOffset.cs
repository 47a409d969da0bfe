/*
 * Lists the Aoi CPU offsets, 0 to 3; CpuIsolation from the Adi CpuOffset has no counterpart here.
 */
using Google.Protobuf.Reflection;
namespace Protos.AoiOffset
{
    public enum CpuOffset
    {
        [OriginalName("CpuUnknown")] CpuUnknown = 0,
        [OriginalName("GetCpuInfo")] GetCpuInfo = 1,
        [OriginalName("GetCpuCoreList")] GetCpuCoreList = 2,
        [OriginalName("SetRealCpu")] SetRealCpu = 3,
    }
}
