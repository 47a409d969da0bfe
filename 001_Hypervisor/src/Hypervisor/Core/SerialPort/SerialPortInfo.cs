/*
 * Describes a serial port by its key, its built-in or expansion placement and its serial port
 * type.
 */
using Hypervisor.Core.Enums;

namespace Hypervisor.Core.SerialPort;

public class SerialPortInfo
{
    public string Key { get; set; }

    public DeviceType DeviceType { get; set; }
    
    public SerialPortType SerialPortType { get; set; }
}
