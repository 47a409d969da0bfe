/*
 * Lists the Adi CPU offsets. It matches the Aoi CpuOffset for 0 to 3 and adds CpuIsolation at 4.
 */
using Google.Protobuf.Reflection;
namespace Protos.AdiOffset
{
    public enum CpuOffset
    {
        [OriginalName("CpuUnknown")] CpuUnknown = 0,
        [OriginalName("GetCpuInfo")] GetCpuInfo = 1,
        [OriginalName("GetCpuCoreList")] GetCpuCoreList = 2,
        [OriginalName("SetRealCpu")] SetRealCpu = 3,
        [OriginalName("CpuIsolation")] CpuIsolation = 4, 
    }
}
