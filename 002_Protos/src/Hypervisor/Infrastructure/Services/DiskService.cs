/*
 * Reads the host's total and used disk size from the "ADI" provider with one 2000 ms request and
 * copies both figures into a DiskDevice.
 */
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.Infrastructure.RemoteServiceCall;
using Microsoft.Extensions.DependencyInjection;
using Protos.OS.Disk;

namespace Hypervisor.Infrastructure.Services;

/// <summary>
/// Host disk size and usage served by the remote "ADI" provider.
/// </summary>
public class DiskService : IDiskService
{
    readonly IRemoteCallProvider callProvider;

    public DiskService(IServiceProvider provider)
    {
        // Resolution fails at construction when no "ADI" provider is registered.
        callProvider = provider.GetRequiredKeyedService<IRemoteCallProvider>("ADI");
    }

    public async Task<DiskDevice> GetDiskInfoAsync()
    {
        var response = await callProvider.Request<GetDiskInfoOutput>(
            AdiIdGroups.FunctionCollention.Disk,
            AdiOffset.DiskOffset.GetDiskInfo, 2000);

        // Both sizes are copied as the reply gives them, with no unit conversion.
        return new DiskDevice { TotalSize = response.TotalSize, UsageSize = response.UsageSize };
    }
}
