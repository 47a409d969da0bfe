/*
 * Lists the Aoi system service offsets, 0 to 3 with no gaps; SystemServiceUnknown is the default
 * value.
 */
using Google.Protobuf.Reflection;
namespace Protos.AoiOffset
{
    public enum SystemServiceOffset
    {
        [OriginalName("SystemServiceUnknown")] SystemServiceUnknown = 0,
        [OriginalName("StartSystemService")] StartSystemService = 1,
        [OriginalName("SystemServiceManager")] SystemServiceManager = 2,
        [OriginalName("SystemServiceSearch")] SystemServiceSearch = 3,
    }
}
