/*
 * Card status codes; zero, the default value, means NoCarrier.
 */
namespace Hypervisor.Core.Models
{
    public enum NetworkCardStatus
    {
        NoCarrier = 0,
        Normal = 1,
        Looking = 2,
        Abnormal = 3,
        PassthroughState = 4,
        EtherCATState = 5,
    }
}
