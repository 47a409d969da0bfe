namespace Hypervisor.Core.Enums;

/// <summary>
/// 串口类型
/// </summary>
public enum SerialPortType
{
    /// <summary>
    /// RS232类型
    /// </summary>
    RS232,

    /// <summary>
    /// RS422类型
    /// </summary>
    RS422,

    /// <summary>
    /// RS485类型
    /// </summary>
    RS485,

    /// <summary>
    /// 未知
    /// </summary>
    Unknown
}
