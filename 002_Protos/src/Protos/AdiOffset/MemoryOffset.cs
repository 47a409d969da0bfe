/*
 * Lists the memory offsets, 0 to 5 with no gaps; a default-initialised value of this type equals
 * MemoryUnknown.
 */
using Google.Protobuf.Reflection;
namespace Protos.AdiOffset
{
    public enum MemoryOffset
    {
        [OriginalName("MemoryUnknown")] MemoryUnknown = 0,
        [OriginalName("GetMemoryInfo")] GetMemoryInfo = 1,
        [OriginalName("GetDomainDefault")] GetDomainDefault = 2,
        [OriginalName("SetRealMemory")] SetRealMemory = 3,
        [OriginalName("GetDomainMenory")] GetDomainMenory = 4,
        [OriginalName("SetInitConfig")] SetInitConfig = 5,
    }
}
