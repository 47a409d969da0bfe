using Acp.Stubs.Agents;
using Google.Protobuf.WellKnownTypes;
using Hypervisor.Core.Common.Exceptions;
using Hypervisor.Infrastructure.RemoteServiceCall;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging.Abstractions;
using sinsegye.acpsharp.acp;
using sinsegye.acpsharp.acp.native;
using Xunit;

namespace Hypervisor.Tests;

/// <summary>
/// The remote-call provider over the stand-in ADI agent; each test uses its own (group, offset), which no agent
/// function uses.
/// </summary>
public class AcpRemoteCallProviderTests
{
    /// <summary>
    /// All tests share this one probe group and are told apart only by Offset.
    /// </summary>
    private enum Group : ulong { Probe = 0xF000 }

    /// <summary>
    /// One offset per test; Missing has no handler registered anywhere, so the agent has no
    /// function there.
    /// </summary>
    private enum Offset : uint { Message = 1, Bool = 2, Missing = 3, Fails = 4, Event = 5 }

    private static ADIAcpRemoteCallProvider NewProvider() =>
        new(NullLogger<AcpRemoteCallProvider>.Instance, new AcpOptions(), new ConfigurationBuilder().Build());

    /// <summary>A provider whose client is made for a port that no agent listens on.</summary>
    private sealed class UnreachableProvider() : AcpRemoteCallProvider(NullLogger<AcpRemoteCallProvider>.Instance, new AcpOptions(), new ConfigurationBuilder().Build())
    {
        /// <summary>
        /// The provider takes its client from this override, which leaves the client argument
        /// unchanged and builds a client from fixed arguments.
        /// </summary>
        public override AcpClient Init(ref string client) => new("", 506, ACPNativeMethods.ConnectionType.CLIENT_CONNECTION_NONE, true, 5000, 5000, 10485760);
    }

    [Fact]
    public void ConnectedOnlyWhenTheClientReachesAnAgent()
    {
        using var reached = NewProvider();
        using var unreached = new UnreachableProvider();

        // Both states go into one tuple so a failure shows both at once.
        Assert.Equal((true, false), (reached.IsConnected, unreached.IsConnected));
    }

    [Fact]
    public async Task MessageRequestRoundTrips()
    {
        // The handler appends "!", so a reply of "ping!" proves it came through the handler and is
        // not an echo of the request.
        StandInAgents.Adi.On<StringValue, StringValue>(Group.Probe, Offset.Message, s => new StringValue { Value = s.Value + "!" });
        using var provider = NewProvider();

        var output = await provider.Request<StringValue, StringValue>(Group.Probe, Offset.Message, new StringValue { Value = "ping" });

        Assert.Equal("ping!", output.Value);
    }

    [Fact]
    public async Task BoolRequestReadsTheOneByteReply()
    {
        var set = new List<string>();
        // The set list records each input in call order, and the handler returns true only for
        // "yes".
        StandInAgents.Adi.OnBool<StringValue>(Group.Probe, Offset.Bool, s => { set.Add(s.Value); return s.Value == "yes"; });
        using var provider = NewProvider();

        Assert.True(await provider.Request(Group.Probe, Offset.Bool, new StringValue { Value = "yes" }));
        Assert.False(await provider.Request(Group.Probe, Offset.Bool, new StringValue { Value = "no" }));
        // Both requests reached the agent once each, in the order they were sent.
        Assert.Equal(new[] { "yes", "no" }, set);
    }

    [Fact]
    public async Task MissingFunctionThrowsNotImplemented()
    {
        using var provider = NewProvider();

        await Assert.ThrowsAsync<AcpFuncNotImplementedException>(() => provider.Request<StringValue>(Group.Probe, Offset.Missing));
    }

    [Fact]
    public async Task FailedErrorCodeThrowsRequestFailed()
    {
        // The handler throws instead of answering; the provider is expected to raise
        // AcpRequestFailedException for the error the agent returns.
        StandInAgents.Adi.OnBool(Group.Probe, Offset.Fails, () => throw new InvalidOperationException("agent fault"));
        using var provider = NewProvider();

        await Assert.ThrowsAsync<AcpRequestFailedException>(() => provider.Request(Group.Probe, Offset.Fails));
    }

    [Fact]
    public async Task PushedEventReachesTheFirstRegisteredHandler()
    {
        using var provider = NewProvider();
        // RunContinuationsAsynchronously keeps the test's continuation off the thread that calls
        // TrySetResult, which is the thread delivering the event.
        var first = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
        var secondCalled = false;
        provider.AddMessageHandler(Group.Probe, Offset.Event, new MessageHandler<StringValue>(s => first.TrySetResult(s.Value)));
        // This second handler is registered for the same group and offset as the first.
        provider.AddMessageHandler(Group.Probe, Offset.Event, new MessageHandler<StringValue>(s => secondCalled = true));

        StandInAgents.Adi.Push(Group.Probe, Offset.Event, new StringValue { Value = "changed" });

        // WaitAsync caps the wait at five seconds, so a lost event fails the test instead of
        // hanging it.
        Assert.Equal("changed", await first.Task.WaitAsync(TimeSpan.FromSeconds(5)));
        Assert.False(secondCalled);
    }
}
