// Stand-in for the ADI agent's hidden network interface (the IO mode port, NetWorkCard/HiddenCardOperation): the
// interface state is kept in memory, queried and set by the request's action.
using Enums.Action;
using Enums.Errors;
using HiddenNic;

namespace Acp.Stubs.Agents;

public partial class AdiAgent
{
    private NetworkInterfaceState _hiddenNicState = NetworkInterfaceState.InterfaceInactive;

    [Handlers]
    private void HiddenNicHandlers()
    {
        On<ToggleHiddenNetworkInterfaceRequest, ToggleHiddenNetworkInterfaceResponse>(AdiIdGroups.FunctionCollention.NetWorkCard,
            AdiOffset.NetworkCardOffset.HiddenCardOperation, request =>
            {
                switch (request.Action)
                {
                    case ActionType.TypeQuery:
                        break;
                    case ActionType.TypeSet:
                        _hiddenNicState = request.DesiredState;
                        break;
                    default:
                        throw new NotSupportedException($"hidden interface action {request.Action}");
                }
                return new ToggleHiddenNetworkInterfaceResponse { ErrorCode = Errors.ErrOk, CurrentState = _hiddenNicState };
            });
    }
}
