using Hypervisor.Core.Enums;

namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// Mode of the serial port.
/// </summary>
public class SerialTypeDto
{
    public SerialPortType SerialPortType { get; set; }
}
