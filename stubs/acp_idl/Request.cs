// Replacement for the ACP client library's acp_idl.write.Request: the message an agent pushes to its subscribers.
using acp_idl.readwrite;

namespace acp_idl.write;

public class Request
{
    /// <summary>The group, offset and payload of the push; null when the message carries none.</summary>
    public ReadWriteRequest? ReadWriteReq { get; set; }
}
