/*
 * Wraps memory-related remote calls to the Memory function group of the "ADI" provider. It turns
 * the protobuf outputs into tuples, a MemoryDevice model or a success flag. Reads wait 2000 ms,
 * and the two configuration writes wait 10000 ms. GetDomainMemoryDefaultValueAsync calls
 * GetInfoAsync after its own request, so it makes two remote calls one after the other.
 */
using Hypervisor.Core.LowServices;
using Hypervisor.Infrastructure.RemoteServiceCall;
using Microsoft.Extensions.DependencyInjection;
using Protos;
using Protos.OS.Memory;
using Hypervisor.Core.Models;

namespace Hypervisor.Infrastructure.Services;

public class MemoryService : IMemoryService
{
    readonly IRemoteCallProvider callProvider;

    public MemoryService(IServiceProvider provider)
    {
        callProvider = provider.GetRequiredKeyedService<IRemoteCallProvider>("ADI");
    }

    /// <summary>
    /// Three-part call form with no input message; waits up to 2000 ms.
    /// The real-time domain ranges from its minimum to the total memory less the non-real-time minimum; value is
    /// its default size.
    /// </summary>
    public async Task<(int min, int max, int value)> GetDomainMemoryDefaultValueAsync()
    {
        var response = await callProvider.Request<GetDomainMemoryDefaultValueOutput>(
            AdiIdGroups.FunctionCollention.Memory,
            AdiOffset.MemoryOffset.GetDomainDefault, 2000);

        var info = await GetInfoAsync();
        // Example: with TotalSize 8192 and NotRelaMemoryMin 1024, max is 8192 − 1024 = 7168. Min
        // and value come straight from the first response.
        return (response.RelaMemoryMin, info.TotalSize - response.NotRelaMemoryMin, response.RelaMemoryDefault);
    }

    public async Task<(int realMemory, int notRealMemory, int realMemoryMin, int notRealMemoryMin, bool initMemory)> GetDomainMemoryAsync()
    {
        var response = await callProvider.Request<GetDomainMenoryOutput>(
            AdiIdGroups.FunctionCollention.Memory,
            AdiOffset.MemoryOffset.GetDomainMenory, 2000);
        // The flag is true only for InitConfig; every other config type gives false.
        var initMemory = response.MemoryConfigType == MemoryConfigType.InitConfig;
        return (response.RelaMemory, response.NotRelaMemory, response.RelaMemoryMin, response.NotRelaMemoryMin, initMemory);
    }

    public async Task<Core.Models.MemoryDevice> GetInfoAsync()
    {
        var response = await callProvider.Request<GetMemoryInfoOutput>(
            AdiIdGroups.FunctionCollention.Memory,
            AdiOffset.MemoryOffset.GetMemoryInfo, 2000);

        // TotalSize is explicitly cast to int for the model, and UsedSize is passed as received.
        return new Core.Models.MemoryDevice(response.Type, (int)response.TotalSize, response.UsedSize);
    }

    /// <summary>
    /// Sends the SetInitConfig call with no input message and returns the provider's boolean result
    /// directly.
    /// </summary>
    public async Task<bool> InitMemoryConfig()
    {
        return await callProvider.Request(
             AdiIdGroups.FunctionCollention.Memory,
            AdiOffset.MemoryOffset.SetInitConfig, 10000);
    }

    /// <summary>
    /// The size is sent unchanged, and nothing here checks it against the min and max from
    /// GetDomainMemoryDefaultValueAsync. Callers that need to stay in that range must check before
    /// calling.
    /// </summary>
    public async Task<bool> SetRealDomainMemoryAsync(int size)
    {
        return await callProvider.Request<SetRealMemoryInput>(
          AdiIdGroups.FunctionCollention.Memory,
            AdiOffset.MemoryOffset.SetRealMemory, new SetRealMemoryInput { Size = size }, 10000);
    }
}
