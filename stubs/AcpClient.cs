// Replacement for the ACP client library's AcpClient: reaches the stand-in agent that listens, in process, on the
// port it is made with (504 ADI, 505 AOI; see Agents/StandInAgents.cs).
using acp_idl.readwrite;
using acp_idl.write;
using Acp.Stubs.Agents;
using Google.Protobuf;
using sinsegye.acpsharp.acp.native;

namespace sinsegye.acpsharp.acp;

public class AcpClient : IDisposable
{
    private readonly StandInAgent? _agent;
    private readonly HashSet<string> _topics = new();
    private Task _delivery = Task.CompletedTask;
    private bool _disposed;

    /// <summary>
    /// Connects to the agent on <paramref name="port"/>; <paramref name="host"/> empty means this machine.
    /// </summary>
    public AcpClient(string host, int port, ACPNativeMethods.ConnectionType connectionType, bool autoReconnect,
        int connectTimeoutMs, int sendTimeoutMs, int maxMessageSize)
    {
        _agent = StandInAgents.At(port);
        _agent?.Connect(this);
    }

    /// <summary>Raised, in push order, for each message an agent pushes to a subscribed topic.</summary>
    public event Action<Request>? MsgEvent;

    public ACPNativeMethods.AcpErrorCode libacp_Subscribe(string topic, IntPtr userData)
    {
        if (_agent == null || _disposed)
        {
            return ACPNativeMethods.AcpErrorCode.ACP_ERROR_NOT_CONNECTED;
        }
        lock (_topics)
        {
            _topics.Add(topic);
        }
        return ACPNativeMethods.AcpErrorCode.ACP_ERROR_OK;
    }

    /// <summary>
    /// One remote call: the agent answers (IdGroup, Offset) with its reply bytes, or "404" for a function it lacks.
    /// A function that throws fails the call; one that runs past <paramref name="timeoutMs"/> times out.
    /// </summary>
    public ACPNativeMethods.AcpErrorCode ReadWrite(ReadWriteRequest request, out ReadWriteResponse response, int timeoutMs, int flags)
    {
        response = new ReadWriteResponse();
        if (_agent == null || _disposed)
        {
            return ACPNativeMethods.AcpErrorCode.ACP_ERROR_NOT_CONNECTED;
        }
        // A thread of its own: the caller blocks a pool thread on this call, so a pool task could starve.
        var call = Task.Factory.StartNew(() => _agent.Handle(request.IdGroup, request.Offset, request.Data ?? ByteString.Empty),
            CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        try
        {
            if (!call.Wait(timeoutMs > 0 ? timeoutMs : Timeout.Infinite))
            {
                return ACPNativeMethods.AcpErrorCode.ACP_ERROR_TIMEOUT;
            }
        }
        catch (AggregateException)
        {
            return ACPNativeMethods.AcpErrorCode.ACP_ERROR_FAILED;
        }
        response.Data = call.Result;
        return ACPNativeMethods.AcpErrorCode.ACP_ERROR_OK;
    }

    internal void Deliver(string topic, Request request)
    {
        lock (_topics)
        {
            if (_disposed || !_topics.Contains(topic))
            {
                return;
            }
            _delivery = _delivery.ContinueWith(_ => MsgEvent?.Invoke(request), TaskScheduler.Default);
        }
    }

    public void Dispose()
    {
        lock (_topics)
        {
            _disposed = true;
        }
        _agent?.Disconnect(this);
    }
}
