/*
 * Reads and switches the state of a hidden network interface through the remote call provider
 * registered under the key "ADI". Both public methods send a ToggleHiddenNetworkInterfaceRequest
 * to the same function group and offset and wait up to 2000 ms. They differ only in the action
 * type, query or set. The two private Convert overloads translate between IOMode and the protobuf
 * NetworkInterfaceState, mapping Active, Inactive and Disable one to one.
 */
using Google.Protobuf.WellKnownTypes;
using HiddenNic;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.Infrastructure.RemoteServiceCall;
using Microsoft.Extensions.DependencyInjection;
using Protos;

namespace Hypervisor.Infrastructure.Services;

public class IOService : IIOService
{
    readonly IRemoteCallProvider callProvider;

    public IOService(IServiceProvider provider)
    {
        // GetRequiredKeyedService throws if nothing is registered under "ADI", so a missing
        // registration fails when IOService is constructed, not on the first call.
        callProvider = provider.GetRequiredKeyedService<IRemoteCallProvider>("ADI");
    }

    public async Task<(int ErrorCode, IOMode mode)> GetModeAsync()
    {
        var response = await callProvider.Request<ToggleHiddenNetworkInterfaceRequest, ToggleHiddenNetworkInterfaceResponse>(
            AdiIdGroups.FunctionCollention.NetWorkCard,
            AdiOffset.NetworkCardOffset.HiddenCardOperation, new () { Action = Enums.Action.ActionType.TypeQuery }, 2000);

        // CurrentState is converted whatever the error code is, so a state outside the three
        // mapped values throws NotImplementedException and the error code is never returned.
        return ((int)response.ErrorCode, Convert(response.CurrentState));
    }

    public async Task<int> SetModeAsync(IOMode mode)
    {
        // The mode is converted while the request is built, so an unmapped IOMode throws before
        // any remote call is sent.
        var response = await callProvider.Request<ToggleHiddenNetworkInterfaceRequest, ToggleHiddenNetworkInterfaceResponse>(
            AdiIdGroups.FunctionCollention.NetWorkCard,
            AdiOffset.NetworkCardOffset.HiddenCardOperation,new ()
            {
                Action = Enums.Action.ActionType.TypeSet,
                DesiredState = Convert( mode)
            }, 2000);
        // Only the error code is returned; any state echoed in the response is not read.
        return (int)response.ErrorCode;
    }


    /// <summary>
    /// Outbound mapping; any IOMode other than the three listed throws.
    /// </summary>
    private NetworkInterfaceState Convert(IOMode state)
    {
        switch (state)
        {
           case IOMode.Active:
               return NetworkInterfaceState.InterfaceActive;
           case IOMode.Inactive:
               return NetworkInterfaceState.InterfaceInactive;
           case IOMode.Disable:
               return NetworkInterfaceState.InterfaceDisabled;
            default:
                throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Inbound mapping used by GetModeAsync.
    /// </summary>
    private IOMode Convert(NetworkInterfaceState state)
    {
        switch (state)
        {
            case NetworkInterfaceState.InterfaceActive:
              return IOMode.Active;
            case NetworkInterfaceState.InterfaceInactive:
                return IOMode.Inactive;
            case NetworkInterfaceState.InterfaceDisabled:
                return IOMode.Disable;
            default: throw new NotImplementedException();
        }
    }
}
