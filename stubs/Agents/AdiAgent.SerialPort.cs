// Stand-in for the ADI agent's serial port functions: a built-in port and one on an expansion device, whose interface
// type is kept in memory, and the serial display screen, which takes the lines sent to it (there is no screen to show
// them on).
using Protos.Devices.SerialPort;
using DeviceType = Protos.Devices.Common.DeviceType;

namespace Acp.Stubs.Agents;

public partial class AdiAgent
{
    private readonly Dictionary<string, SerialPortType> _serialPorts = new()
    {
        ["COM1"] = SerialPortType.Rs232,
        ["COM2"] = SerialPortType.Rs485,
    };

    private const string ExpansionSerialPort = "COM2";

    private static DeviceType SerialPortDevice(string key) => key == ExpansionSerialPort ? DeviceType.Expand : DeviceType.BuiltIn;

    [Handlers]
    private void SerialPortHandlers()
    {
        On(AdiIdGroups.FunctionCollention.SerialPort, AdiOffset.SerialPortOffset.GetSerialPortList, () =>
        {
            var output = new SerialPortInfos();
            lock (_serialPorts)
            {
                output.SerialPorts.AddRange(_serialPorts.Select(p =>
                    new SerialPortInfo { Key = p.Key, SerialPortType = p.Value, DeviceType = SerialPortDevice(p.Key) }));
            }
            return output;
        });
        On<SerialPortInfo, SerialPortInfo>(AdiIdGroups.FunctionCollention.SerialPort, AdiOffset.SerialPortOffset.GetSerialPortInfo, i =>
        {
            lock (_serialPorts)
            {
                return new SerialPortInfo { Key = i.Key, SerialPortType = _serialPorts[i.Key], DeviceType = SerialPortDevice(i.Key) };
            }
        });
        OnBool<SerialPortInfo>(AdiIdGroups.FunctionCollention.SerialPort, AdiOffset.SerialPortOffset.SetSerialPort, i =>
        {
            lock (_serialPorts)
            {
                if (!_serialPorts.ContainsKey(i.Key) || i.SerialPortType == SerialPortType.Unknown)
                {
                    return false;
                }
                _serialPorts[i.Key] = i.SerialPortType;
                return true;
            }
        });
        OnBool<SerialPortDisplayScreen>(AdiIdGroups.FunctionCollention.SerialPort, AdiOffset.SerialPortOffset.SetSerialPortDisplayScreen,
            _ => true);
    }
}
