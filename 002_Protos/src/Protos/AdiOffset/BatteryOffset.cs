/*
 * Holds the battery offsets; BatteryUnknown is 0, the default value of the type.
 */
using Google.Protobuf.Reflection;
namespace Protos.AdiOffset
{
    public enum BatteryOffset
    {
        [OriginalName("BatteryUnknown")] BatteryUnknown = 0,
        [OriginalName("GetBatteryInfo")] GetBatteryInfo = 1,
    }
}
