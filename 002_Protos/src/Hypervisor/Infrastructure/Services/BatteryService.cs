using Hypervisor.Core.LowServices;
using Hypervisor.Infrastructure.RemoteServiceCall;
using Microsoft.Extensions.DependencyInjection;
using Protos.OS.Battery;

namespace Hypervisor.Infrastructure.Services;

/// <summary>
/// The CMOS battery voltage served by the remote "ADI" provider.
/// </summary>
public class BatteryService : IBatteryService
{
    readonly IRemoteCallProvider callProvider;

    public BatteryService(IServiceProvider provider)
    {
        callProvider = provider.GetRequiredKeyedService<IRemoteCallProvider>("ADI");
    }

    /// <summary>
    /// The voltage in mV, or null when the agent reports none.
    /// </summary>
    public async Task<double?> Get()
    {
        var response = await callProvider.Request<GetBatteryInfoOutput>(
            AdiIdGroups.FunctionCollention.BatteryInfo,
            AdiOffset.BatteryOffset.GetBatteryInfo, 2000);

        return response.HasVoltage ? response.Voltage : null;
    }
}
