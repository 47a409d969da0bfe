/*
 * Reads and sets the local IO mode through IIOService, translating between the service's IOMode
 * values and the IOStatus shown to callers. Any nonzero service code is treated as failure and
 * returns Code -1 with a localized message. There is no shared state beyond the injected service,
 * logger and localizer.
 */
using Hypervisor.Core.Resources;
using Hypervisor.Core.Common.Extensions;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.UserCases.Infrastructure.Request;
using Hypervisor.UserCases.Infrastructure.Results;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;

namespace Hypervisor.UserCases.Features.IO;

public class IOHandler:IIOHandler
{
    private readonly IIOService _service;
    private readonly ILogger<IOHandler> _logger;
    private readonly IStringLocalizer<SharedResources> _stringLocalizer;

    public IOHandler(IIOService service, ILogger<IOHandler> logger, IStringLocalizer<SharedResources> stringLocalizer)
    {
        _service = service;
        _logger = logger;
        _stringLocalizer = stringLocalizer;
    }


    public async Task<ResponseBase<IOStatus>> GetIOModeAsync()
    {
        var (code, ioModeType) = await _service.GetModeAsync();
        _logger.LazyLoggerDebug(nameof(GetIOModeAsync), () => $"error code is  {code}");
        // The error code is checked before the mode, so the mode is ignored whenever the call
        // fails.
        if (code != 0)
        {
            return new ResponseBase<IOStatus>()
            {
                Code = -1,
                Message = _stringLocalizer["本地IO模式切换失败"]
            };
        }

        // Disable is its own failure with a separate localized message, so it never maps to an
        // IOStatus.
        if (ioModeType == IOMode.Disable)
        {
            return new ResponseBase<IOStatus>()
            {
                Code = -1,
                Message = _stringLocalizer["未检测到第五网口，请检查BIOS设置 !"]
            };
        }

        // Every mode other than Active, including Inactive, maps to IOStatus.Default; only Active
        // becomes High.
        var ioStatus = IOStatus.Default;
        if (ioModeType == IOMode.Active) ioStatus = IOStatus.High;

        return new ResponseBase<IOStatus>()
        {
            Code = 0,
            Data = ioStatus
        };
    }


    /// <summary>
    /// Maps High to Active and every other status to Inactive, then reports success only when the
    /// service returns zero.
    /// </summary>
    public async  Task<ResponseBase<bool>> SetIOModeAsync(IOStatus iOStatus)
    {
        // For example, IOStatus.Default becomes IOMode.Inactive.
        IOMode iOMode = IOMode.Inactive;
        if (IOStatus.High == iOStatus) iOMode = IOMode.Active;
        int  code  = await _service.SetModeAsync( iOMode);
        // The failure response sets Data to false explicitly, while the success response sets only
        // Data.
        if(code != 0)
            return new ResponseBase<bool>()
            {
                Code = -1,
                Message = _stringLocalizer["本地IO模式切换失败"],
                Data = false
            };

        return new ResponseBase<bool>()
        {
            Data = true
        };
    }
}
