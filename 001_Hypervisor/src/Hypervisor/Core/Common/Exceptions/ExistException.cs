/*
 * Exception for something that already exists; a message is required.
 */
namespace Hypervisor.Core.Common.Exceptions;

/// <summary>
/// 已存在异常
/// </summary>
public class ExistException : Exception
{
    public ExistException(string message) : base(message)
    {
    }
}
