using Hypervisor.Core.LowServices;
using Hypervisor.UserCases.Features.Cpu;
using Hypervisor.UserCases.Infrastructure.Request;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace Hypervisor.Tests;

public class CpuHandlerTests
{
    [Fact]
    public async Task RealTimeCannotBeClearedOnEtherCatCore()
    {
        (List<int> rt, List<int> nonRt)? sent = null;
        var cpu = Fake<ICpuService>.With(("SetRealCoreAsync", a =>
        {
            sent = ((List<int>)a[0]!, (List<int>)a[1]!);
            return Task.FromResult(true);
        }));
        var network = Fake<INetworkService>.With(("GetEtherCatInfoListAsync",
            _ => Task.FromResult(new List<(string Key, int BindCpuId)> { ("eth1", 2) })));
        var handler = new CpuHandler(null!, null!, cpu, null!, null!, network, NullLogger<CpuHandler>.Instance);

        var refused = await handler.SetRealCoreAsync([new CpuGrupRequestDto { Id = "3", IsRt = true }, new CpuGrupRequestDto { Id = "2", IsRt = false }]);
        Assert.Equal(-1, refused.Code);
        Assert.Null(refused.Data);
        Assert.Null(sent);

        var done = await handler.SetRealCoreAsync([new CpuGrupRequestDto { Id = "2", IsRt = true }, new CpuGrupRequestDto { Id = "3", IsRt = false }]);
        Assert.Equal((0, true), (done.Code, done.Data.IsSucceed));
        Assert.Equal([2], sent!.Value.rt);
        Assert.Equal([3], sent.Value.nonRt);
    }
}
