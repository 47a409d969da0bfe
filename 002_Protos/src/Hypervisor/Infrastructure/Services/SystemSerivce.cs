/*
 * Forwards service-control requests to the remote side through the keyed "AOI" provider under the
 * SystemService function group. ServiceManager converts the Core service action to its protobuf
 * counterpart and sends it together with the service name. It returns the reply's success flag and
 * message. SystemServiceStartAsync sends a request with no input and passes back its bool result
 * directly.
 */
using Hypervisor.Core.LowServices;

using Hypervisor.Infrastructure.RemoteServiceCall;
using Microsoft.Extensions.DependencyInjection;

using Protos;
using Protos.OS.AoiSystem;
using System;
using System.Threading.Tasks;
using ServiceManagerType = Protos.OS.AoiSystem.ServiceManagerType;

namespace Hypervisor.Infrastructure.Services;

public class SystemSerivce : ISystemService
{
    private readonly IRemoteCallProvider callProvider;

    public SystemSerivce(IServiceProvider provider)
    {
        callProvider = provider.GetRequiredKeyedService<IRemoteCallProvider>("AOI");
    }

    public async Task<(bool, string)> ServiceManager(string serviceName, Core.Enums.ServiceManagerType type)
    {
        // The switch has no discard arm, so a value outside these five members throws
        // SwitchExpressionException before any request is made.
        ServiceManagerType serviceManagerType = type switch
        {
            Core.Enums.ServiceManagerType.Stop => ServiceManagerType.Stop,
            Core.Enums.ServiceManagerType.Restart => ServiceManagerType.Restart,
            Core.Enums.ServiceManagerType.Start => ServiceManagerType.Start,
            Core.Enums.ServiceManagerType.Enable => ServiceManagerType.Enable,
            Core.Enums.ServiceManagerType.Disable => ServiceManagerType.Disable
        };
        SystemServiceManagerOutput output = await callProvider.Request
            <SystemServiceManagerInput, SystemServiceManagerOutput>(AoiIdGroups.FunctionCollention.SystemService,
            AoiOffset.SystemServiceOffset.SystemServiceManager,
            new SystemServiceManagerInput
            {
                ServiceManagerType = serviceManagerType,
                ServiceName = serviceName
            }, 2000);
        return (output.IsSuccess, output.Message);
    }
    
    public Task<bool> SystemServiceStartAsync()
    {
        // The Task from Request is returned without awaiting, so its result or exception reaches
        // the caller unchanged.
        return callProvider.Request(AoiIdGroups.FunctionCollention.SystemService, AoiOffset.SystemServiceOffset.StartSystemService, 2000);
    }
}
