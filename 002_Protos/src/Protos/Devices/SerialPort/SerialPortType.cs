using Google.Protobuf.Collections;
using System;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace Protos.Devices.SerialPort
{
    /// <summary>Enum SerialPortType</summary>
    public enum SerialPortType 
    {
        /// <summary>
        /// Unknown is 3, not 0, so an unset field reads as RS232.
        /// </summary>
        [pbr::OriginalName("RS232")] Rs232 = 0,
        [pbr::OriginalName("RS422")] Rs422 = 1,
        [pbr::OriginalName("RS485")] Rs485 = 2,
        [pbr::OriginalName("Unknown")] Unknown = 3,
    }
}
