/*
 * Reports and changes the serial port type of the first device that the serial port service lists.
 * Both methods fetch that list again on every call and use only its first entry. When the list is
 * empty, reading falls back to SerialPortType.Unknown, while setting throws a BusinessExctption.
 * Every response carries Code 0, so a failed set shows up only as IsSucceed false.
 */
using Hypervisor.Core.Common.Exceptions;
using Hypervisor.Core.SerialPort;
using Hypervisor.UserCases.Infrastructure.Request;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Hypervisor.UserCases.Features.SerialPort
{
    public class SerialPortHandler : ISerialPortHandler
    {
        private readonly ISerialPortService _serialPortService;
        public SerialPortHandler(ISerialPortService serialPortService, ILogger<SerialPortHandler> logger)
        {
            _serialPortService = serialPortService;
        }
        public async Task<ResponseBase<SerialTypeDto>> GetSerialPort()
        {
            // FirstOrDefault yields null for an empty list, and the ternary below turns that into
            // SerialPortType.Unknown instead of an error.
            var serial =(await _serialPortService.GetSerialPortList()).FirstOrDefault();
            return new ResponseBase<SerialTypeDto>
            {
                Code = 0,
                Data = new SerialTypeDto
                {
                    SerialPortType= serial == null?Core.Enums.SerialPortType.Unknown: serial.SerialPortType
                }
            };
        }

        public async Task<ResponseBase<BooleanResponseDto>> SetSerialPort(SetSerialPortDto serialTypeDto)
        {
            // Unlike GetSerialPort, an empty list here is an error, because there is no device key
            // to pass to the setter.
            var serialPort =(await this._serialPortService.GetSerialPortList()).FirstOrDefault();
            if (serialPort == null)
            {
                throw new BusinessExctption("串口设备找不到");
            }
            // The device is addressed by its Key. A false return from the service becomes
            // IsSucceed false rather than an exception.
            var isSet = await _serialPortService.SetSerialPortInfo(serialPort.Key, serialTypeDto.SerialPortType);
            if (!isSet)
            {
                return new ResponseBase<BooleanResponseDto>
                {
                    Code = 0,
                    Data=new BooleanResponseDto
                    {
                        IsSucceed=false
                    }
                };
            }
            return new ResponseBase<BooleanResponseDto> 
            { 
                 Code=0,
                Data = new BooleanResponseDto
                {
                    IsSucceed = true
                }
            };
        }
    }
}
