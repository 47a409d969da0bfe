using System;

namespace Hypervisor.Core.Common.Exceptions;

/// <summary>
/// 业务异常
/// </summary>
public class BusinessExctption : Exception
{
    /// <summary>
    /// 业务异常
    /// </summary>
    public BusinessExctption()
    {
    }

    /// <summary>
    /// 业务异常
    /// </summary>
    /// <param name="message">业务异常消息</param>
    public BusinessExctption(string message) : base(message)
    {
    }
    
    /// <summary>
    /// 业务异常
    /// </summary>
    /// <param name="message">业务异常消息</param>
    /// <param name="innerException">内部异常</param>
    public BusinessExctption(string message, Exception innerException) : base(message, innerException)
    {
    }
}
