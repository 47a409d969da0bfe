/*
 * Lists the serial port offsets, 0 to 5 with no gaps; SerialPortUnknown at 0 is the default value
 * of the type.
 */
using Google.Protobuf.Reflection;
namespace Protos.AdiOffset
{
    public enum SerialPortOffset
    {
        [OriginalName("SerialPortUnknown")] SerialPortUnknown = 0,
        [OriginalName("GetSerialPortList")] GetSerialPortList = 1,
        [OriginalName("InitSerialPort")] InitSerialPort = 2,
        [OriginalName("GetSerialPortInfo")] GetSerialPortInfo = 3,
        [OriginalName("SetSerialPort")] SetSerialPort = 4,
        [OriginalName("SetSerialPortDisplayScreen")] SetSerialPortDisplayScreen = 5,
    }
}
