/*
 * Reads and changes the host's time zone, clock and NTP settings: ISystemInfoService handles the
 * reads and ISystemOperateService the writes. SetSystemTimeAsync chooses between an automatic
 * path, which reuses SetSystemNtpAsync, and a manual path that parses a fixed-format date string.
 * After either write it calls TimeZoneInfo.ClearCachedData, so later time zone lookups in this
 * process read the new settings. Failures are reported through Data and Message while Code stays
 * 0.
 */
using Hypervisor.Core.Common.Exceptions;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Resources;
using Hypervisor.UserCases.Infrastructure.Request;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;
using Microsoft.Extensions.Localization;
using System;
using System.Globalization;
using System.Security.Principal;
using System.Threading.Tasks;

namespace Hypervisor.UserCases.Features.Time
{
    public class TimeHandle : ITimeHandle
    {
        private readonly ISystemInfoService _service;
        private readonly ISystemOperateService _operateService;
        private readonly IStringLocalizer<SharedResources> _stringLocalizer;
        public TimeHandle(ISystemInfoService service, ISystemOperateService operateService,IStringLocalizer<SharedResources> stringLocalizer)
        {
            _service = service;
            _operateService = operateService;
            _stringLocalizer = stringLocalizer;
        }
        /// <summary>
        /// 获取系统时区列表
        /// </summary>
        /// <returns></returns>
        public async Task<ResponseBase<TimeZonesDto>> GetTimeZoneListAsync()
        {
            var timeZoneList =await _service.GetTimeZoneList();
            return new ResponseBase<TimeZonesDto>
            {
                Code = 0,
                Data = new TimeZonesDto
                {
                    TimeZoneList = timeZoneList,
                }
            };
        }
        /// <summary>
        /// 获取系统时间
        /// </summary>
        /// <returns></returns>
        
        public async Task<ResponseBase<SystemTimeDto>> GetSystemTimeAsync()
        {
            // The date is formatted as "yyyy-MM-dd HH:mm:ss", the same pattern SetSystemTimeAsync
            // parses on the manual path, so a value read here can be sent back unchanged.
            var info= await _service.GetSystemTime();
            return new ResponseBase<SystemTimeDto>
            {
                Code = 0,
                Data=new SystemTimeDto {
                     IsAuto=info.Ntp,
                     Date=info.Date.ToString("yyyy-MM-dd HH:mm:ss"),
                     ServerPath=info.Server,
                     TimeZone=info.TimeZone
                }
            };
        }
        /// <summary>
        /// 设置ntp
        /// </summary>
        /// <param name="ntpDto"></param>
        /// <returns></returns>
        public async Task<ResponseBase<NtpDto>> SetSystemNtpAsync(SetNtpDto ntpDto)
        {
            (bool success, string msg) result = await _operateService.SetNtpServer(ntpDto.TimeZone, ntpDto.ServerPath);
            // The time is read again after the NTP change, so the returned Date reflects the clock
            // after the server was applied. The service's msg becomes the response Message whether
            // or not the call succeeded.
            var info = await _service.GetSystemTime();
            return new ResponseBase<NtpDto>
            {
                Code = 0,
                Message = result.msg,
                Data = new NtpDto
                {
                    IsSuccess= result.success,
                    Date = info.Date.ToString("yyyy-MM-dd HH:mm:ss")
                }
            };
        }
        /// <summary>
        /// 设置系统时区和时间
        /// </summary>
        /// <param name="timeDto"></param>
        /// <returns></returns>
        public async Task<ResponseBase<BoolResponseDto>> SetSystemTimeAsync(TimeDto timeDto)
        {
            if (timeDto.IsAuto)
            {
                // An empty or whitespace ServerPath falls back to the public pool server
                // 0.pool.ntp.org, and the time zone is passed through as given.
                var time = await SetSystemNtpAsync(new SetNtpDto
                {
                    ServerPath = string.IsNullOrWhiteSpace(timeDto.ServerPath) ? "0.pool.ntp.org" : timeDto.ServerPath,
                    TimeZone = timeDto.TimeZone
                });
                // Waits one second after the NTP call before clearing the cached time zone data
                // and checking the result.
                await Task.Delay(TimeSpan.FromSeconds(1));
                TimeZoneInfo.ClearCachedData();
                // Both a null Data and IsSuccess false count as failure. In that case the
                // localized NTP error message replaces the service's own message.
                if (time.Data==null || (time.Data.IsSuccess==false))
                {
                    return new ResponseBase<BoolResponseDto>
                    {
                        Code=0,
                        Message=_stringLocalizer["NTP服务设置错误"],
                        Data=new BoolResponseDto
                        {
                            IsSucceed=false
                        }
                    };
                }
            }
            else
            {
                var format = "yyyy-MM-dd HH:mm:ss";
                var cultureInfo = CultureInfo.InvariantCulture;
                // ParseExact with the invariant culture accepts only this exact shape. For
                // example, "2:05" would fail because HH and mm need two digits and HH uses the
                // 24-hour clock. Any other input throws rather than returning a failed response.
                var dateTime = DateTime.ParseExact(timeDto.Date, format, cultureInfo);
                
                // The time zone and the parsed time are set in one call. Message stays empty on
                // success and holds the localized error text otherwise.
                var result = await _operateService.SetSystemTime(timeDto.TimeZone, dateTime);
                TimeZoneInfo.ClearCachedData();
                return new ResponseBase<BoolResponseDto>
                {
                    Code = 0,
                    Message = result.success ? "" :  _stringLocalizer["时区/时间设置错误"],
                    Data = new BoolResponseDto
                    {
                        IsSucceed = result.success
                    }
                };
            }
            // Reached only from the automatic path after NTP succeeded, because the manual path
            // returns its own response.
            return new ResponseBase<BoolResponseDto>
            {
                Code = 0,
                Data = new BoolResponseDto
                {
                    IsSucceed =true
                }
            };

        }
    }
}
