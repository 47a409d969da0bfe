// Replacement for the ACP client library's acp_idl.readwrite request and response of one remote call.
using Google.Protobuf;

namespace acp_idl.readwrite;

public class ReadWriteRequest
{
    public ulong IdGroup { get; set; }

    public uint Offset { get; set; }

    public ByteString Data { get; set; } = ByteString.Empty;
}

public class ReadWriteResponse
{
    public ByteString Data { get; set; } = ByteString.Empty;
}
