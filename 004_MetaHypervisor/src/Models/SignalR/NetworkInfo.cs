/*
 * SignalR payload that wraps a network card change state from the Protos devices types.
 */
using Protos.Devices.NetworkCard;

namespace MetaHypervisor.Models.SignalR
{
    public class NetworkInfo
    {
        public NetworkCardChangeState ChangeState { get; set; }
    }
}
