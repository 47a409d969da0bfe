/*
 * Lists the CAN offsets, 1 to 7 with no gaps after CanUnknown at 0. The numbering does not pair
 * start and stop operations: StopCanInterface is 5 while StartCanInterface is 7.
 */
using Google.Protobuf.Reflection;
namespace Protos.AdiOffset
{
    public enum CanOffset
    {
        [OriginalName("CanUnknown")] CanUnknown = 0,
        [OriginalName("GetAllCanInterfaces")] GetAllCanInterfaces = 1,
        [OriginalName("GetCanState")] GetCanState = 2,
        [OriginalName("SetCanInterface")] SetCanInterface = 3,
        [OriginalName("SetTxQueueAndStartCanInterface")] SetTxQueueAndStartCanInterface = 4,
        [OriginalName("StopCanInterface")] StopCanInterface = 5,
        [OriginalName("GetCanDeviceDefaultConfig")] GetCanDeviceDefaultConfig = 6,
        [OriginalName("StartCanInterface")] StartCanInterface = 7,
    }
}
