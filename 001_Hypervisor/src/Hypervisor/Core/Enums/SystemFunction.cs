/*
 * Lists the system function areas, numbered 0 to 14, with Network as the default value.
 */
namespace Hypervisor.Core.Enums;

public enum SystemFunction
{
    Network,
    CAN,
    SerialPort,
    PCIE,
    VirtualMachine,
    Cpu,
    OLED,
    DualDomainManager,
    TimeZoneManager,
    FileManager,
    LogManager,
    LoaclIO,
    Alarm,
    UfwManager,
    VNCManager
}
