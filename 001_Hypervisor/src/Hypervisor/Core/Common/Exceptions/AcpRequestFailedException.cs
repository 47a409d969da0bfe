using System;

namespace Hypervisor.Core.Common.Exceptions;

/// <summary>
/// ACP请求非业务类异常
/// </summary>
public class AcpRequestFailedException : Exception
{
    /// <summary>
    /// ACP请求非业务类异常
    /// </summary>
    public AcpRequestFailedException()
    {
    }

    /// <summary>
    /// ACP请求非业务类异常
    /// </summary>
    /// <param name="message">ACP请求非业务类异常消息</param>
    public AcpRequestFailedException(string message) : base(message)
    {
    }
    
    /// <summary>
    /// ACP请求非业务类异常
    /// </summary>
    /// <param name="message">ACP请求非业务类异常消息</param>
    /// <param name="innerException">内部异常</param>
    public AcpRequestFailedException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
