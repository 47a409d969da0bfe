/*
 * Fetches a snapshot of virtual machine usage from the remote side through the keyed "ADI"
 * provider. GetVirtMachineInfo sends a query covering the last 60 seconds. On success it builds
 * CPU, disk and memory figures from the first entry of each usage list in the response.
 */
using Enums.Action;
using Hypervisor.Core.Cpu.Services;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.Infrastructure.RemoteServiceCall;
using Microsoft.Extensions.DependencyInjection;
using Protos;
using Protos.Services.MonitorVirt;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Hypervisor.Infrastructure.Services;

internal class VirtMachineService : IVirtMachineService
{
    private readonly IRemoteCallProvider callProvider;

    public VirtMachineService(IServiceProvider provider)
    {
        callProvider = provider.GetRequiredKeyedService<IRemoteCallProvider>("ADI");
    }

    public async Task<VirtMachineInfo?> GetVirtMachineInfo()
    {
        // Both bounds come from the same now, so the window is exactly 60 seconds: a now of 1000
        // gives StartTimestamp 940 and EndTimestamp 1000.
        ulong now = (ulong)DateTimeOffset.Now.ToUnixTimeSeconds();
        var response = await callProvider.Request<MonitorRequest, MonitorResponse>(
            idGroup: AdiIdGroups.FunctionCollention.VirtualMachine,
            offset: AdiOffset.VirtualMachineOffset.MonitorMachine,
            new MonitorRequest() { Action = ActionType.TypeQuery, EndTimestamp = now, StartTimestamp = now -60 },
            2000);
        // When a usage list is empty, FirstOrDefault returns null, and ?. with ?? turns the field
        // into 0 instead of throwing. Any later entries in a list are ignored.
        if (response.ErrorCode == ErrCode.Success)
            return new VirtMachineInfo()
            {
                CpuInfo = new CpuInfo()
                {
                    Load = response.CpuUsage.FirstOrDefault()?.CpuUsed ?? 0,
                    Count = response.CpuUsage.FirstOrDefault()?.CpuCount ?? 0
                },
                DiskDevice = new VirtDiskDevice()
                {
                    TotalSize = response.DiskUsage.FirstOrDefault()?.Capacity ?? 0,
                    UsageSize = response.DiskUsage.FirstOrDefault()?.Allocation ?? 0
                },
                VirtMemoryDevice = new VirtMemoryDevice(response.MemoryUsage.FirstOrDefault()?.Total ?? 0, response.MemoryUsage.FirstOrDefault()?.Used ?? 0),
            };

        // Any error code other than Success yields null, so callers must check the result before
        // reading it.
        return null;
    }
}
