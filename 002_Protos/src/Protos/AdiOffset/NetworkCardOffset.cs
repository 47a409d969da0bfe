/*
 * Lists the network card offsets, 0 to 16 with no gaps.
 */
using Google.Protobuf.Reflection;
namespace Protos.AdiOffset
{
    public enum NetworkCardOffset
    {
        [OriginalName("NetworkCardUnknown")] NetworkCardUnknown = 0,
        [OriginalName("GetNetworkCardList")] GetNetworkCardList = 1,
        /// <summary>
        /// From here on, several C# names differ from their proto names: GetIpv4Address is
        /// "GetIPV4Address", GetDnslist is "GetDNSList", SetDhcp is "SetDHCP" and
        /// GetEtherCatinfoList is "GetEtherCATInfoList". Google.Protobuf's JSON formatting and
        /// parsing use the OriginalName text, so a search of proto or JSON data needs that
        /// spelling.
        /// </summary>
        [OriginalName("GetIPV4Address")] GetIpv4Address = 2,
        [OriginalName("GetGateway")] GetGateway = 3,
        [OriginalName("GetDNSList")] GetDnslist = 4,
        [OriginalName("GetRoute")] GetRoute = 5,
        [OriginalName("SetNetworkConfig")] SetNetworkConfig = 6,
        [OriginalName("DisableNetworkCard")] DisableNetworkCard = 7,
        [OriginalName("SetDHCP")] SetDhcp = 8,
        [OriginalName("EnableEtherCAT")] EnableEtherCat = 9,
        [OriginalName("DisableEtherCAT")] DisableEtherCat = 10,
        [OriginalName("GetDefaultNetworkCardConfigList")] GetDefaultNetworkCardConfigList = 11,
        [OriginalName("CheckIpExists")] CheckIpExists = 12,
        [OriginalName("GetNetworkCardState")] GetNetworkCardState = 13,
        [OriginalName("NetworkMonitor")] NetworkMonitor = 14,
        [OriginalName("GetEtherCATInfoList")] GetEtherCatinfoList = 15,
        [OriginalName("HiddenCardOperation")] HiddenCardOperation = 16,
    }
}
