/*
 * Holds the disk offsets, with GetDiskInfo as the only nonzero member.
 */
using Google.Protobuf.Reflection;
namespace Protos.AdiOffset
{
    public enum DiskOffset
    {
        [OriginalName("DiskUnknown")] DiskUnknown = 0,
        [OriginalName("GetDiskInfo")] GetDiskInfo = 1,
    }
}
