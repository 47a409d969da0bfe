/*
 * Exception for something that was not found; a message is required.
 */
namespace Hypervisor.Core.Common.Exceptions;

/// <summary>
/// 不存在异常
/// </summary>
public class NotFoundException : Exception
{
    public NotFoundException(string message) : base(message)
    {
    }
}
