/*
 * Connects the core serial-port interface to a remote device service. Each public method sends one
 * request through a shared remote-call provider, addressed by the serial-port function group and
 * an operation offset, always with the same 2000 value. Reads turn protobuf responses into core
 * types, and writes build a protobuf message and return the provider's boolean result. Two
 * converter overloads map port types in each direction.
 */
using Hypervisor.Core.Enums;
using Hypervisor.Core.SerialPort;
using Hypervisor.Infrastructure.RemoteServiceCall;
using Microsoft.Extensions.DependencyInjection;
using Protos;
using Protos.Devices.SerialPort;
using SerialPortType = Hypervisor.Core.Enums.SerialPortType;

namespace Hypervisor.Infrastructure.Services;

public class SerialPortService:ISerialPortService
{
     private readonly IRemoteCallProvider callProvider;
     public SerialPortService(IServiceProvider provider)
     {
          // Resolved once under the "ADI" key and shared by every call. GetRequiredKeyedService
          // throws if nothing is registered under that key, so construction fails instead of a
          // later request.
          callProvider = provider.GetRequiredKeyedService<IRemoteCallProvider>("ADI");
     }

     public async Task<List<Core.SerialPort.SerialPortInfo>> GetSerialPortList()
     {
          var response=await callProvider.Request< Protos.Devices.SerialPort.SerialPortInfos>(AdiIdGroups.FunctionCollention.SerialPort, AdiOffset.SerialPortOffset.GetSerialPortList, 2000);
          // Copies the repeated field into a list, then projects each entry. A device type other
          // than BuiltIn or Expand comes back as BuiltIn, and an unmapped port type comes back as
          // Unknown.
          return new List<Protos.Devices.SerialPort.SerialPortInfo>(response.SerialPorts).Select(x =>
          {
               return new Core.SerialPort.SerialPortInfo()
               {
                    Key = x.Key,
                    SerialPortType = SerialPortTypeConverter(x.SerialPortType),
                    DeviceType=DeviceTypeConverter(x.DeviceType)
               };
          }).ToList();
     }

     public async Task<SerialPortType> GetSerialPortInfo(string key)
     {
          var response = await callProvider.Request<Protos.Devices.SerialPort.SerialPortInfo, Protos.Devices.SerialPort.SerialPortInfo>(AdiIdGroups.FunctionCollention.SerialPort, AdiOffset.SerialPortOffset.GetSerialPortInfo, new Protos.Devices.SerialPort.SerialPortInfo()
          {
               Key = key
          }, 2000);
          // Sends only the key, and keeps only the port type from the reply.
          return SerialPortTypeConverter(response.SerialPortType);
     }

     public async Task<bool> SetSerialPortInfo(string key, SerialPortType type)
     {
          // The key and the converted type go in one message, and the provider's bool is returned
          // unchanged.
          return await callProvider.Request<Protos.Devices.SerialPort.SerialPortInfo>(AdiIdGroups.FunctionCollention.SerialPort, AdiOffset.SerialPortOffset.SetSerialPort, new Protos.Devices.SerialPort.SerialPortInfo()
          {
               Key = key,
               SerialPortType = SerialPortTypeConverter(type)
          }, 2000);
     }

     public async Task<bool> SetSerialPortDisplayScreen(List<string> messages)
     {
          var screen=new SerialPortDisplayScreen();
          screen.Messages.AddRange(messages);
          return await callProvider.Request<SerialPortDisplayScreen>(AdiIdGroups.FunctionCollention.SerialPort, AdiOffset.SerialPortOffset.SetSerialPortDisplayScreen,screen, 2000);
     }

     /// <summary>
     /// Any value other than the two known ones falls back to BuiltIn, so an unrecognised device
     /// reads as built-in.
     /// </summary>
     private DeviceType DeviceTypeConverter(Protos.Devices.Common.DeviceType type)
     {
          return type switch
          {
               Protos.Devices.Common.DeviceType.BuiltIn => DeviceType.BuiltIn,
               Protos.Devices.Common.DeviceType.Expand => DeviceType.Expand,
               _ => DeviceType.BuiltIn
          };
     }
     /// <summary>
     /// Overloaded by parameter type with the converter below. Known values map one to one, for
     /// example Rs422 to RS422, and anything else becomes Unknown.
     /// </summary>
     private Core.Enums.SerialPortType SerialPortTypeConverter(Protos.Devices.SerialPort.SerialPortType type)
     {
               return type switch
               {
                    Protos.Devices.SerialPort.SerialPortType.Unknown => Core.Enums.SerialPortType.Unknown,
                    Protos.Devices.SerialPort.SerialPortType.Rs232 => Core.Enums.SerialPortType.RS232,
                    Protos.Devices.SerialPort.SerialPortType.Rs422 => Core.Enums.SerialPortType.RS422,
                    Protos.Devices.SerialPort.SerialPortType.Rs485 => Core.Enums.SerialPortType.RS485,
                    _ => Core.Enums.SerialPortType.Unknown
               };
     }

     /// <summary>
     /// The inverse mapping, so a known type survives a round trip, and unmapped values are sent as
     /// Unknown.
     /// </summary>
     private Protos.Devices.SerialPort.SerialPortType SerialPortTypeConverter(Core.Enums.SerialPortType type)
     {
          return type switch
          {
               Core.Enums.SerialPortType.Unknown => Protos.Devices.SerialPort.SerialPortType.Unknown,
               Core.Enums.SerialPortType.RS232 => Protos.Devices.SerialPort.SerialPortType.Rs232,
               Core.Enums.SerialPortType.RS422 => Protos.Devices.SerialPort.SerialPortType.Rs422,
               Core.Enums.SerialPortType.RS485 => Protos.Devices.SerialPort.SerialPortType.Rs485,
               _ => Protos.Devices.SerialPort.SerialPortType.Unknown
          };
     }
}
