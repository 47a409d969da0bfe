/*
 * Turns every exception reaching the ASP.NET Core exception handler into an HTTP 200 JSON body
 * with Code -1. Exceptions whose exact runtime type appears in the lookup table go to their own
 * handler. All other exceptions go to HandleOtherException. Each handler logs the exception and
 * writes a localized message. TryHandleAsync returns true in every case.
 */
using Hypervisor.Core.Common.Exceptions;
using Hypervisor.Core.Models;
using Hypervisor.Core.Resources;
using Hypervisor.Infrastructure.RemoteServiceCall;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using Microsoft.Extensions.Localization;

namespace Web.Infrastructure
{
    public class CustomExceptionHandler : IExceptionHandler
    {
        /// <summary>
        /// Maps an exact exception type to the method that logs it and writes the response body.
        /// </summary>
        private readonly Dictionary<Type, Func<HttpContext, Exception, Task>> _exceptionHandlers;

        private readonly ILogger<CustomExceptionHandler> _logger;
        private readonly IStringLocalizer<SharedResources> _stringLocalizer;

        public CustomExceptionHandler(
            ILogger<CustomExceptionHandler> logger,
            IStringLocalizer<SharedResources> stringLocalizer)
        {
            _logger = logger;
            // Three types are mapped, and each entry points to an instance method of this class.
            _exceptionHandlers = new()
            {
                { typeof(AcpRequestFailedException), HandleAcpRequestFailedException },
                { typeof(AcpFuncNotImplementedException), HandleAcpFuncNotImplementedException },//Acp相关
                { typeof(BusinessExctption), HandleBusinessException }
            };
            _stringLocalizer = stringLocalizer;
        }

        public async ValueTask<bool> TryHandleAsync(HttpContext httpContext, Exception exception, CancellationToken cancellationToken)
        {
            var exceptionType = exception.GetType();

            // The lookup uses the exact runtime type, so a subclass of a mapped exception goes to
            // HandleOtherException instead.
            if (_exceptionHandlers.ContainsKey(exceptionType))
            {
                await _exceptionHandlers[exceptionType]
                   .Invoke(httpContext, exception);
                // Returning true marks the exception as handled, so no later IExceptionHandler in
                // the pipeline runs.
                return true;
            }

            await HandleOtherException(httpContext, exception);
            return true;
        }

        private async Task HandleAcpRequestFailedException(HttpContext httpContext, Exception ex)
        {
         
            // Failures are reported in the body through Code -1 rather than through the HTTP
            // status.
            httpContext.Response.StatusCode = 200;

            _logger.LogError(ex, "ACP Request Error");

            // The message is a fixed localizer key, not the exception text, so callers never see
            // ex.Message.
            var result = new ResponseBase<NetworkCardDetailDto>()
            {
                Code = -1,
                Message = _stringLocalizer["ACP接口请求错误"]
            };
            await httpContext.Response.WriteAsJsonAsync(result);
        }
        private async Task HandleAcpFuncNotImplementedException(HttpContext httpContext, Exception ex)
        {

            httpContext.Response.StatusCode = 200;

            _logger.LogError(ex, "Acp Func Not Implemented");

            var result = new ResponseBase<NetworkCardDetailDto>()
            {
                Code = -1,
                Message = _stringLocalizer["ACP接口功能未实现"]
            };
            // Unlike the ACP request handler, this passes the result through the
            // ResponseBase<object> constructor instead of writing it directly.
            await httpContext.Response.WriteAsJsonAsync(new ResponseBase<object>(result));
        }

        private async Task HandleBusinessException(HttpContext httpContext, Exception ex)
        {
            httpContext.Response.StatusCode = 200;

            _logger.LogError(ex, "BusinessExceptoin");

            var result = new ResponseBase<NetworkCardDetailDto>()
            {
                Code = -1,
                Message = _stringLocalizer[ex.Message],
            };

            await httpContext.Response.WriteAsJsonAsync(new ResponseBase<object>(result));
        }
        private async Task HandleOtherException(HttpContext httpContext, Exception ex)
        {
            httpContext.Response.StatusCode = 200;

            // The log gets the full exception, while the client only gets the generic localized
            // text below.
            _logger.LogError(ex, ex.Message);


            // Built as ResponseBase<object> because no typed payload applies to an unknown
            // failure.
            var result = new ResponseBase<object>()
            {
                Code = -1,
                Message = _stringLocalizer["系统内部错误"]
            };

            await httpContext.Response.WriteAsJsonAsync(result);
        }
    }
}
