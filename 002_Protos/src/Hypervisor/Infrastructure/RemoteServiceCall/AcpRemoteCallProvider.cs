/*
 * Wraps an AcpClient, supplied by a subclass through Init, to make protobuf request/reply calls
 * addressed by an enum group and offset, and to pass incoming requests to registered handlers. The
 * constructor creates the client, subscribes to the configured topic and attaches AcpMsgEvent to
 * the client's MsgEvent. Each Request overload builds a ReadWriteRequest and runs the blocking
 * ReadWrite on the thread pool through AcpClientReadWrite. It then checks the status, treats a
 * "404" reply as not implemented, and decodes the reply either as a protobuf message or as a
 * boolean. Handlers live in one concurrent dictionary, and registration and dispatch compute their
 * keys with the same group*256+offset formula.
 */
using System.Collections.Concurrent;
using System.Text;
using System.Text.Json;
using acp_idl.readwrite;
using Hypervisor.Core.Common.Exceptions;
using Hypervisor.Core.Common.Extensions;

using Google.Protobuf;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using sinsegye.acpsharp.acp;
using sinsegye.acpsharp.acp.native;

using System.Diagnostics;

namespace Hypervisor.Infrastructure.RemoteServiceCall;

/// <summary>
/// Acp远程服务调用
/// </summary>
public abstract class AcpRemoteCallProvider : IRemoteCallProvider, IDisposable
{
    private readonly AcpClient _acpClient;
    private ILogger<AcpRemoteCallProvider> _logger;
    protected readonly IConfiguration _configuration;
    /// <summary>
    /// Called once from the base constructor, before any subclass constructor body has run, so an
    /// implementation can rely only on what the base has already set, such as _configuration; the
    /// client it returns is used for every call and event.
    /// </summary>
    public abstract AcpClient Init(ref string client);
    /// <summary>
    /// Keyed by GeneratedKey; AcpMsgEvent reads it while AddMessageHandler and DeleteMessageHandler
    /// change it, possibly from different threads.
    /// </summary>
    private readonly ConcurrentDictionary<ulong, IMessageHandler> _acpHandlers = new();

    /// <summary>
    /// Whether the client reached its agent: the topic subscription at construction succeeded.
    /// </summary>
    public bool IsConnected { get; }

    /// <summary>
    ///  初始化方法
    /// </summary>
    /// <param name="logger"></param>
    /// <param name="options"></param>
    /// <param name="configuration"></param>
    public AcpRemoteCallProvider(ILogger<AcpRemoteCallProvider> logger, AcpOptions options, IConfiguration configuration)
    {
        _logger = logger;
        // _configuration must be assigned before Init runs, since Init is the first code a
        // subclass gets to execute.
        _configuration = configuration;
        string clientName = string.Empty;
        _acpClient = Init(ref clientName);

        // A failed subscription does not stop construction; it only leaves IsConnected false, and
        // MsgEvent is attached either way.
        IsConnected = _acpClient.libacp_Subscribe(options.Topic, IntPtr.Zero) == ACPNativeMethods.AcpErrorCode.ACP_ERROR_OK;
        _acpClient.MsgEvent += AcpMsgEvent;
    }

    /// <summary>
    /// Runs the matching handler synchronously on whatever thread raises MsgEvent; requests without
    /// a ReadWriteReq or with no registered key are dropped silently.
    /// </summary>
    private void AcpMsgEvent(acp_idl.write.Request request)
    {
        if (request.ReadWriteReq == null)
        {
            return;
        }

        // Uses the ulong/uint overload so the key equals the one AddMessageHandler built from
        // enums, e.g. group 3, offset 5 gives 773 on both sides.
        var key = GeneratedKey(request.ReadWriteReq.IdGroup, request.ReadWriteReq.Offset);
        _logger.LazyLoggerDebug(nameof(AcpMsgEvent), () => $"idGroup {request.ReadWriteReq.IdGroup} offset  {request.ReadWriteReq.Offset} key {key}");
        if (_acpHandlers.TryGetValue(key, out var handler))
        {
            _logger.LazyLoggerDebug("AcpMsgEvent", () => "EXEC  RaiseEvent  Start");
            handler.RaiseEvent(request);
            _logger.LazyLoggerDebug("AcpMsgEvent", () => "EXEC  RaiseEvent  End");
        }
    }

    /// <summary>
    /// 发送带输入参数的请求。  异常:  T:Hypervisor.Core.Common.Exceptions.AcpRequestFailedException:
    ///   如果请求失败。    返回结果:     请求的结果。  输入参数类型参数:     请求的输入参数。      idGroup:     请求的标识符。      offset:     请求的偏移量。      timeout:     请求的超时时间（以毫秒为单位）。 默认为2000毫秒。
    /// </summary>
    /// <typeparam name="TInput"></typeparam>
    /// <typeparam name="TOutput"></typeparam>
    /// <param name="idGroup"></param>
    /// <param name="offset"></param>
    /// <param name="message"></param>
    /// <param name="timeout"></param>
    /// <returns></returns>
    public async Task<TOutput> Request<TInput, TOutput>(Enum idGroup, Enum offset, TInput message, int timeout = 2000) where TInput : IMessage where TOutput : IMessage<TOutput>, new()
    {

        // ReadWrite blocks for up to the timeout, so it runs on the thread pool; any exception
        // thrown inside, including enum conversion overflow, surfaces from the await below.
        using var task = Task.Run(() =>
        {

            // Convert.ToUInt64 and Convert.ToUInt32 throw for enum values that are negative or
            // exceed the target range.
            var readRequest = new ReadWriteRequest()
            {
                IdGroup = Convert.ToUInt64(idGroup),
                Data = message.ToByteString(),
                Offset = Convert.ToUInt32(offset)
            };
            _logger.LazyLoggerDebug(nameof(Request), () => JsonSerializer.Serialize(readRequest));
            // timeout is passed through in milliseconds; the default is 2000.
            var status = AcpClientReadWrite(readRequest, out ReadWriteResponse readResponse, timeout, idGroup, offset);
            _logger.LazyLoggerDebug(nameof(Request), () => $"ACP Error Core=>{status}");
            if (status != ACPNativeMethods.AcpErrorCode.ACP_ERROR_OK)
            {
                throw new AcpRequestFailedException($"idGroup {idGroup} offset  {offset} acp readwrite requset status {status}");
            }

            // The payload is first read as text so that a reply consisting of the characters "404"
            // is recognised as an unimplemented function before any protobuf decoding is
            // attempted.
            var dataString = readResponse.Data.ToString(Encoding.Default);
            _logger.LazyLoggerDebug(nameof(Request), () => "data " + dataString);
            if (dataString == "404")
            {
                throw new AcpFuncNotImplementedException($"idGroup {idGroup} offset {offset}  acp func  not implemented");
            }
            try
            {
                // An empty reply merges into a default TOutput rather than failing; malformed
                // bytes throw and are rewrapped below with the original as the inner exception.
                var output = new TOutput();
                output.MergeFrom(readResponse.Data);
                _logger.LazyLoggerDebug(nameof(Request), () => $"output " + JsonSerializer.Serialize(output));
                return output;
            }
            catch (Exception e)
            {
                throw new AcpRequestFailedException($"idGroup {idGroup} offset {offset}   output mergeFrom error", e);
            }
        });
        return await task;

    }

    /// <summary>
    /// 发送没有输入参数的请求。  泛型参数:  TOutput:     输出结果的类型。  异常:  T:Hypervisor.Core.Common.Exceptions.AcpRequestFailedException:     如果请求失败。    返回结果:     请求的结果。    参数:     idGroup:     请求的标识符。      offset:     请求的偏移量。     timeout:     请求的超时时间（以毫秒为单位）。 默认为2000毫秒。
    /// </summary>
    /// <typeparam name="TOutput"></typeparam>
    /// <param name="idGroup"></param>
    /// <param name="offset"></param>
    /// <param name="timeout"></param>
    /// <returns></returns>
    public async Task<TOutput> Request<TOutput>(Enum idGroup, Enum offset, int timeout = 2000) where TOutput : IMessage<TOutput>, new()
    {

        // Same flow as the overload above, except that the request carries an empty payload.
        using var task = Task.Run(() =>
        {

            var readRequest = new ReadWriteRequest()
            {
                IdGroup = Convert.ToUInt64(idGroup),
                Data = ByteString.Empty,
                Offset = Convert.ToUInt32(offset)
            };
            _logger.LazyLoggerDebug(nameof(Request), () => JsonSerializer.Serialize(readRequest));
            var status = AcpClientReadWrite(readRequest, out ReadWriteResponse readResponse, timeout, idGroup, offset);
            _logger.LazyLoggerDebug(nameof(Request), () => $"ACP Error Core=>{status}");
            if (status != ACPNativeMethods.AcpErrorCode.ACP_ERROR_OK)
            {
                throw new AcpRequestFailedException($"idGroup {idGroup} offset  {offset} acp readwrite requset status {status}");
            }
            var dataString = readResponse.Data.ToString(Encoding.Default);
            _logger.LazyLoggerDebug(nameof(Request), () => "data " + dataString);
            if (dataString == "404")
            {
                throw new AcpFuncNotImplementedException($"idGroup {idGroup} offset {offset}  acp func  not implemented");
            }
            try
            {
                var output = new TOutput();
                output.MergeFrom(readResponse.Data);
                _logger.LazyLoggerDebug(nameof(Request), () => $"output " + JsonSerializer.Serialize(output));
                return output;
            }
            catch (Exception e)
            {
                throw new AcpRequestFailedException($"idGroup {idGroup} offset {offset}   output mergeFrom error", e);
            }
        });
        return await task;

    }

    /// <summary>
    /// 发送带输入参数的请求，但不返回任何结果。  异常:  T:Hypervisor.Core.Common.Exceptions.AcpRequestFailedException:
    ///   如果请求失败。    参数:     idGroup:     请求的标识符。      offset:     请求的偏移量。      message:     请求的输入参数。      timeout:     请求的超时时间（以毫秒为单位）。 默认为2000毫秒。
    /// </summary>
    /// <typeparam name="TInput"></typeparam>
    /// <param name="idGroup"></param>
    /// <param name="offset"></param>
    /// <param name="message"></param>
    /// <param name="timeout"></param>
    /// <returns></returns>
    public async Task<bool> Request<TInput>(Enum idGroup, Enum offset, TInput message, int timeout = 2000) where TInput : IMessage
    {

        // Same status and "404" handling as the message overloads, but the reply is read as a
        // boolean instead of a protobuf message.
        using var task = Task.Run(() =>
        {

            var readRequest = new ReadWriteRequest()
            {
                IdGroup = Convert.ToUInt64(idGroup),
                Data = message.ToByteString(),
                Offset = Convert.ToUInt32(offset)
            };
            _logger.LazyLoggerDebug(nameof(Request), () => JsonSerializer.Serialize(readRequest));
            var status = AcpClientReadWrite(readRequest, out ReadWriteResponse readResponse, timeout, idGroup, offset);
            _logger.LazyLoggerDebug(nameof(Request), () => $"ACP Error Core=>{status}");
            if (status != ACPNativeMethods.AcpErrorCode.ACP_ERROR_OK)
            {
                throw new AcpRequestFailedException($"idGroup {idGroup} offset  {offset} acp readwrite requset status {status}");
            }

            var dataString = readResponse.Data.ToString(Encoding.Default);
            _logger.LazyLoggerDebug(nameof(Request), () => "data " + dataString);
            if (dataString == "404")
            {
                throw new AcpFuncNotImplementedException($"idGroup {idGroup} offset {offset}  acp func  not implemented");
            }
            try
            {
                // BitConverter.ToBoolean looks only at the first byte, so any non-zero first byte
                // gives true; an empty reply throws and is reported as AcpRequestFailedException.
                var output = BitConverter.ToBoolean(readResponse.Data.ToByteArray());
                _logger.LazyLoggerDebug(nameof(Request), () => $"output " + JsonSerializer.Serialize(output));
                return output;
            }
            catch (Exception e)
            {
                throw new AcpRequestFailedException($"idGroup {idGroup} offset {offset}   output mergeFrom error", e);
            }
        });
        return await task;

    }

    /// <summary>
    /// 发送没有输入参数的请求。 参数:  idGroup:     请求的标识符。   offset:     请求的偏移量。   timeout:     请求的超时时间（以毫秒为单位）。 默认为2000毫秒。
    /// </summary>
    /// <param name="idGroup"></param>
    /// <param name="offset"></param>
    /// <param name="timeout"></param>
    /// <returns></returns>
    public async Task<bool> Request(Enum idGroup, Enum offset, int timeout = 2000)
    {

        // Combines the empty payload of the second overload with the boolean reply of the third.
        using var task = Task.Run(() =>
        {

            var readRequest = new ReadWriteRequest()
            {
                IdGroup = Convert.ToUInt64(idGroup),
                Data = ByteString.Empty,
                Offset = Convert.ToUInt32(offset)
            };
            _logger.LazyLoggerDebug(nameof(Request), () => JsonSerializer.Serialize(readRequest));
            var status = AcpClientReadWrite(readRequest, out ReadWriteResponse readResponse, timeout, idGroup, offset);
            _logger.LazyLoggerDebug(nameof(Request), () => $"ACP Error Core=>{status}");
            if (status != ACPNativeMethods.AcpErrorCode.ACP_ERROR_OK)
            {
                throw new AcpRequestFailedException($"idGroup {idGroup} offset  {offset} acp readwrite requset status {status}");
            }
            var dataString = readResponse.Data.ToString(Encoding.Default);
            _logger.LazyLoggerDebug(nameof(Request), () => "data " + dataString);
            if (dataString == "404")
            {
                throw new AcpFuncNotImplementedException($"idGroup {idGroup} offset {offset}  acp func  not implemented");
            }
            try
            {
                var output = BitConverter.ToBoolean(readResponse.Data.ToByteArray());
                _logger.LazyLoggerDebug(nameof(Request), () => $"output " + JsonSerializer.Serialize(output));
                return output;
            }
            catch (Exception e)
            {
                throw new AcpRequestFailedException($"idGroup {idGroup} offset {offset}   output mergeFrom error", e);
            }
        });
        return await task;

    }

    /// <summary>
    /// The first handler registered for a key stays in place; a later registration for the same
    /// group and offset is ignored without notice.
    /// </summary>
    public void AddMessageHandler(Enum groupId, Enum offset,IMessageHandler handler)
    {
        var key = GeneratedKey(groupId, offset);
        if (_acpHandlers.ContainsKey(key))
        {
            return;
        }
        _acpHandlers.TryAdd(key, handler);
    }

    /// <summary>
    /// Removing a key that was never registered does nothing.
    /// </summary>
    public void DeleteMessageHandler(Enum groupId, Enum offset)
    {
        var key = GeneratedKey(groupId, offset);
        if (!_acpHandlers.ContainsKey(key))
        {
            return;
        }
        _acpHandlers.TryRemove(key, out _);
    }



    /// <summary>
	/// 根据组和偏移生成指定值
	/// </summary>
	/// <param name="groupId"></param>
	/// <param name="offset"></param>
	/// <returns></returns>
	private static ulong GeneratedKey(Enum groupId, Enum offset)
    {
        // Example: group 2, offset 10 gives 2*256+10 = 522. Keys stay distinct only while offsets
        // are below 256, because group 0 offset 256 and group 1 offset 0 both give 256.
        return Convert.ToUInt64(groupId) * 256 + Convert.ToUInt64(offset);
    }


    /// <summary>
    /// Must keep the same formula as the enum overload, or incoming requests will not find their
    /// handlers.
    /// </summary>
    private static ulong GeneratedKey(ulong groupId, uint offset)
    {
        return groupId * 256 + offset;
    }


    public void Dispose()
    {
        // Releases the client created by Init; no further requests or events can go through it
        // after this.
        this._acpClient.Dispose();
    }

    public void DisposeAcp()
    {
        // Exposes the same release under a second name; both paths end in Dispose.
        Dispose();
    }



    /// <summary>
    /// 执行acp读写请求并记录耗时
    /// </summary>
    /// <param name="readRequest"></param>
    /// <param name="readResponse"></param>
    /// <param name="timeout"></param>
    /// <param name="idgroup"></param>
    /// <param name="offset"></param>
    /// <returns></returns>
    private ACPNativeMethods.AcpErrorCode AcpClientReadWrite(ReadWriteRequest readRequest, out ReadWriteResponse readResponse, int timeout, Enum idgroup, Enum offset)
    {

        // Times only the native ReadWrite call, not the thread-pool scheduling, the status check
        // or the decoding done in Request.
        var stopwatch = Stopwatch.StartNew();
        var status = _acpClient.ReadWrite(readRequest, out readResponse, timeout, 0);
        stopwatch.Stop();
        _logger.LazyLoggerDebug(nameof(AcpClientReadWrite), () => $"AcpClientReadWriteTime {idgroup}:{offset} {stopwatch.ElapsedMilliseconds} ms");
        return status;
    }



}
