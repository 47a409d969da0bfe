/*
 * Defines a NotImplementedException subtype for ACP functions, with empty, message,
 * message-plus-inner and serialization constructors that each pass straight to the base.
 */
using System.Runtime.Serialization;

namespace Hypervisor.Core.Common.Exceptions;

public class AcpFuncNotImplementedException : NotImplementedException
{
    public AcpFuncNotImplementedException()
    {
    }

    public AcpFuncNotImplementedException(string message) : base(message)
    {
    }

    public AcpFuncNotImplementedException(string message, Exception inner) : base(message, inner)
    {
    }

    protected AcpFuncNotImplementedException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
