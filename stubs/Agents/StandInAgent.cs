// Stand-in for the ADI and AOI device agents: the common part. An agent answers the remote calls of the clients
// connected to its port from a table of functions keyed by (IdGroup, Offset), keeps its state in memory, and
// pushes events to the clients subscribed to a topic.
using System.Collections.Concurrent;
using System.Reflection;
using System.Text;
using acp_idl.readwrite;
using acp_idl.write;
using Google.Protobuf;
using sinsegye.acpsharp.acp;

namespace Acp.Stubs.Agents;

/// <summary>
/// Marks an agent method (no parameters) that registers a group of functions with On/OnBool; every such method
/// runs once when the agent is made, so each service area can live in its own partial-class file.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public sealed class HandlersAttribute : Attribute
{
}

public abstract class StandInAgent
{
    /// <summary>The topic the agents push their events on (the device manager topic that clients subscribe to).</summary>
    public const string DeviceManagerTopic = "19100";

    /// <summary>The body of the reply for a function the agent lacks.</summary>
    public static readonly ByteString NotImplemented = ByteString.CopyFrom("404", Encoding.UTF8);

    private readonly ConcurrentDictionary<(ulong, uint), Func<ByteString, ByteString>> _functions = new();
    private readonly List<AcpClient> _clients = new();

    protected StandInAgent()
    {
        var methods = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        foreach (var method in methods.Where(m => m.GetCustomAttribute<HandlersAttribute>() != null))
        {
            method.Invoke(this, null);
        }
    }

    /// <summary>Sets the function for (idGroup, offset); a later call replaces it.</summary>
    public void On(ulong idGroup, uint offset, Func<ByteString, ByteString> function)
    {
        _functions[(idGroup, offset)] = function;
    }

    public void On(Enum idGroup, Enum offset, Func<ByteString, ByteString> function)
    {
        On(Convert.ToUInt64(idGroup), Convert.ToUInt32(offset), function);
    }

    /// <summary>A function that reads a TIn message and replies with a message.</summary>
    public void On<TIn, TOut>(Enum idGroup, Enum offset, Func<TIn, TOut> function)
        where TIn : IMessage<TIn>, new() where TOut : IMessage
    {
        On(idGroup, offset, data => function(Parse<TIn>(data)).ToByteString());
    }

    /// <summary>A function without input that replies with a message.</summary>
    public void On<TOut>(Enum idGroup, Enum offset, Func<TOut> function) where TOut : IMessage
    {
        On(idGroup, offset, _ => function().ToByteString());
    }

    /// <summary>A function that reads a TIn message and replies with a bool (one byte).</summary>
    public void OnBool<TIn>(Enum idGroup, Enum offset, Func<TIn, bool> function) where TIn : IMessage<TIn>, new()
    {
        On(idGroup, offset, data => Bool(function(Parse<TIn>(data))));
    }

    /// <summary>A function without input that replies with a bool (one byte).</summary>
    public void OnBool(Enum idGroup, Enum offset, Func<bool> function)
    {
        On(idGroup, offset, _ => Bool(function()));
    }

    /// <summary>Removes the function for (idGroup, offset); later calls get "404".</summary>
    public void Off(ulong idGroup, uint offset)
    {
        _functions.TryRemove((idGroup, offset), out _);
    }

    /// <summary>Pushes a message for (idGroup, offset) to every connected client subscribed to the topic.</summary>
    public void Push(Enum idGroup, Enum offset, IMessage message, string topic = DeviceManagerTopic)
    {
        Push(Convert.ToUInt64(idGroup), Convert.ToUInt32(offset), message.ToByteString(), topic);
    }

    public void Push(ulong idGroup, uint offset, ByteString data, string topic = DeviceManagerTopic)
    {
        var request = new Request { ReadWriteReq = new ReadWriteRequest { IdGroup = idGroup, Offset = offset, Data = data } };
        AcpClient[] clients;
        lock (_clients)
        {
            clients = _clients.ToArray();
        }
        foreach (var client in clients)
        {
            client.Deliver(topic, request);
        }
    }

    internal ByteString Handle(ulong idGroup, uint offset, ByteString data)
    {
        return _functions.TryGetValue((idGroup, offset), out var function) ? function(data) : NotImplemented;
    }

    internal void Connect(AcpClient client)
    {
        lock (_clients)
        {
            _clients.Add(client);
        }
    }

    internal void Disconnect(AcpClient client)
    {
        lock (_clients)
        {
            _clients.Remove(client);
        }
    }

    private static T Parse<T>(ByteString data) where T : IMessage<T>, new()
    {
        var message = new T();
        message.MergeFrom(data);
        return message;
    }

    private static ByteString Bool(bool value) => ByteString.CopyFrom(BitConverter.GetBytes(value));
}
