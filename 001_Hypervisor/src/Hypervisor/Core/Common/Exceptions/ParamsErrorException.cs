/*
 * Exception for parameter errors; with only a parameterless constructor, Message is the default
 * text.
 */
namespace Hypervisor.Core.Common.Exceptions;

/// <summary>
/// 参数错误异常
/// </summary>
public class ParamsErrorException : Exception
{
    public ParamsErrorException()
    {
    }
}
