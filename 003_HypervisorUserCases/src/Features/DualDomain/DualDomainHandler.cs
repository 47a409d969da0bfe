/*
 * Reports the host's desktop state and machine details, and applies desktop start, restart or
 * shutdown commands, wrapping each result in a ResponseBase where Code 0 means success and -1
 * means failure. GetSystemInfo merges two service reads into one DTO. DesktopOperate turns the
 * request's enable flag and operation string into a DesktopCtrl value and passes it to the desktop
 * service. No state is shared between calls beyond the injected services.
 */
using Hypervisor.Core.LowServices;
using Hypervisor.UserCases.Infrastructure.Request;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;
using Microsoft.Extensions.Localization;
using Hypervisor.Core.Resources;
using Hypervisor.Core.Common.Exceptions;
using Hypervisor.Core.Common.Extensions;
using Hypervisor.Core.Models;
using Microsoft.Extensions.Logging;

namespace Hypervisor.UserCases.Features.DualDomain;

public class DualDomainHandler : IDualDomainHandler
{
    private readonly ISystemInfoService _systemInfoService;
    private readonly IDesktopService _desktopService;
    private readonly IStringLocalizer<SharedResources> _stringLocalizer;
    private readonly ILogger<DualDomainHandler> _logger;

    public DualDomainHandler(
        ISystemInfoService systemInfoService,
        IDesktopService desktopService,
        IStringLocalizer<SharedResources> stringLocalizer,
        ILogger<DualDomainHandler> logger
        )
    {
        _systemInfoService = systemInfoService;
        _desktopService = desktopService;
        _stringLocalizer = stringLocalizer;
        _logger = logger;
    }


    /// <summary>
    /// The two service calls run one after the other. DesktopStatus is true only when DesktopCtrl
    /// equals DesktopStart, so a paused or restarting desktop reports false. SystemStartTime
    /// becomes null when StartTime is null, because of the null-conditional call. Code is always 0
    /// here.
    /// </summary>
    public async Task<ResponseBase<DualDomainInfoResponseDto>> GetSystemInfo()
    {
        var info = await _systemInfoService.GetSystemInfoAsync();
        var desktopStatus = await _desktopService.GetSystemDesktopStatus();
        _logger.LazyLoggerDebug(nameof(GetSystemInfo),()=>"info:"+desktopStatus.DesktopCtrl.ToString()+"  "+desktopStatus.Enable.ToString());
        return new ResponseBase<DualDomainInfoResponseDto>()
        {
            Code = 0,
            Message = "",
            Data = new DualDomainInfoResponseDto()
            {
                DesktopStatus = desktopStatus.DesktopCtrl == DesktopCtrl.DesktopStart,
                DesktopEnable =desktopStatus.Enable,
                HostType = info.MachineType,
                HostName = info.HostName,
                SystemStartTime = info.StartTime?.ToString("yyyy-MM-dd HH:mm:ss")
            }
        };
    }

    public async Task<ResponseBase<BooleanResponseDto>> DesktopOperate(DesktopOperateRequest request)
    {
        try
        {
            // When DesktopEnable is false, the operation string is ignored and the desktop is
            // paused. For example, Enable=false with "start" still sends DesktopPause.
            var desktop = DesktopCtrl.DesktopPause;
            if (request.DesktopEnable)
            {
                // Matching is exact and case-sensitive, so "Start" or an empty string falls to
                // DesktopNone. "shutdown" sends the same value as disabling.
                desktop = request.DesktopOperate switch
                {
                    "restart" => DesktopCtrl.DesktopRestart,
                    "start" => DesktopCtrl.DesktopStart,
                    "shutdown" => DesktopCtrl.DesktopPause,
                    _ => DesktopCtrl.DesktopNone
                };
            }

            _logger.LazyLoggerDebug(nameof(DesktopOperate), () => "set desktop :" + desktop.ToString());
            var input = new DesktopInput()
            {
                Enable = request.DesktopEnable,
                Status = desktop
            };
            // The response Code and IsSucceed both follow response.IsSuccessful, and the localized
            // message is set only on failure.
            var response = await _desktopService.SetSystemDesktop(input);
            return new ResponseBase<BooleanResponseDto>()
            {
                Code = response.IsSuccessful ? 0 : -1,
                Message = response.IsSuccessful ? "" : _stringLocalizer["桌面操作失败,请稍后重试"],
                Data = new BooleanResponseDto()
                {
                    IsSucceed = response.IsSuccessful
                }
            }; 
        }
        catch (AcpRequestFailedException e)
        {
            // A failed request is answered like a refused operation.
            return new ResponseBase<BooleanResponseDto>()
            {
                Code= -1,
                Message = _stringLocalizer["桌面操作失败,请稍后重试"],
                Data = new BooleanResponseDto()
            };  
        }
        catch(Exception e)
        {
            throw;
        }
      
    }
}
