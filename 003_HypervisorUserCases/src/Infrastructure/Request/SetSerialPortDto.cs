/*
 * Request body carrying only a chosen serial port type value.
 */
using Hypervisor.Core.Enums;

namespace Hypervisor.UserCases.Infrastructure.Request
{
    public class SetSerialPortDto
    {
        public SerialPortType SerialPortType { get; set; }
    }
}
