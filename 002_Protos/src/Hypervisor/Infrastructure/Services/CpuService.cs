/*
 * Fetches CPU details, per-core load and the isolation limits from the "ADI" remote-call provider
 * and turns each protocol reply into the matching core model. It also sends the chosen split of
 * isolated and non-isolated CPUs back to the provider. Every method makes one request addressed by
 * the Cpu function group plus an operation offset, then awaits the typed reply; reads wait up to
 * 2000 ms. The class keeps no state besides the provider, which the host registers as one shared
 * instance per key.
 */
using Hypervisor.Core.Cpu.Services;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.Infrastructure.RemoteServiceCall;
using Microsoft.Extensions.DependencyInjection;
using Protos.OS.Cpu;

namespace Hypervisor.Infrastructure.Services;

/// <summary>
/// CPU information, cores and real-time core isolation served by the remote "ADI" provider.
/// </summary>
public class CpuService : ICpuService
{
    readonly IRemoteCallProvider callProvider;

    public CpuService(IServiceProvider provider)
    {
        // Throws at construction if no provider is registered under "ADI", so a missing
        // registration shows up when the service is resolved, not on the first call.
        callProvider = provider.GetRequiredKeyedService<IRemoteCallProvider>("ADI");
    }

    public async Task<CpuInfo> GetCpuAsync()
    {
        var response = await callProvider.Request<GetCpuInfoOutput>(
            AdiIdGroups.FunctionCollention.Cpu,
            AdiOffset.CpuOffset.GetCpuInfo, 2000);

        return new CpuInfo
        {
            ModelName = response.ModelName,
            Frequency = response.Frequency,
            Count = response.Count,
            Temperature = response.Temperature,
            Load = response.Load
        };
    }

    public async Task<List<CpuCore>> GetCoresAsync()
    {
        var response = await callProvider.Request<GetCpuCoreListOutput>(
            AdiIdGroups.FunctionCollention.Cpu,
            AdiOffset.CpuOffset.GetCpuCoreList, 2000);

        // Builds one CpuCore per entry in the reply, in reply order; an empty list in the reply
        // gives an empty list, not null.
        return response.CpuCoreList.Select(s => new CpuCore { CpuId = s.CpuId, IsRealCore = s.IsRealCore, Load = s.Load }).ToList();
    }

    /// <summary>
    /// Uses a 10000 ms timeout, like the memory settings, since it changes configuration.
    /// </summary>
    public async Task<bool> SetRealCoreAsync(List<int> isolatedCpus, List<int> nonIsolateCpus)
    {
        var input = new SetRealCpuInput();
        // Both lists are sent as given, with no check here for overlap, duplicates or range; empty
        // lists go out empty.
        input.IsolatedCpus.AddRange(isolatedCpus);
        input.NonIsolateCpus.AddRange(nonIsolateCpus);
        return await callProvider.Request(
            AdiIdGroups.FunctionCollention.Cpu,
            AdiOffset.CpuOffset.SetRealCpu, input, 10000);
    }

    public async Task<CpuCoreIsolation> GetCpuCoreIsolationAsync()
    {
        var response = await callProvider.Request<CpuIsolationOutput>(
            AdiIdGroups.FunctionCollention.Cpu,
            AdiOffset.CpuOffset.CpuIsolation, 2000);

        return new CpuCoreIsolation
        {
            TotalCpu = response.TotalCpu,
            MaxIsolatedCpus = response.MaxIsolatedCpus,
            AvailableCpus = [.. response.AvailableCpus],
            UnSupportedCpus = [.. response.UnSupportedCpus],
            ErrorCode = response.ErrorCode
        };
    }
}
