/*
 * Lists serial ports, reads and sets the SerialPortType per key, and sends a list of message
 * strings to the display screen.
 */
using Hypervisor.Core.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Hypervisor.Core.SerialPort
{
    public interface ISerialPortService
    {
        Task<List<SerialPortInfo>> GetSerialPortList();
        Task<SerialPortType> GetSerialPortInfo(string key);
        

        Task<bool> SetSerialPortInfo(string key, SerialPortType type);

        Task<bool> SetSerialPortDisplayScreen(List<string> messages);
    }
}
