/*
 * Passes firewall rule requests (protocol, ports, direction, policy, source addresses) directly to
 * ISystemOperateService and wraps each result in a ResponseBase. None of the methods set Code or
 * Message, so callers get only Data. A false from the service is the only failure signal;
 * exceptions pass through unchanged.
 */
using Hypervisor.Core.Enums;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.UserCases.Infrastructure.Request;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Hypervisor.UserCases.Features.UWF
{
    public class UFWHandler : IUFWHandler
    {
        private readonly ISystemOperateService _systemOperate;
        public UFWHandler(ISystemOperateService systemOperate)
        {
            _systemOperate= systemOperate;
        }

        public async Task<ResponseBase<bool>> AddRuleAsync(AddUFWRuleInput input)
        {
            // The rule fields are forwarded positionally in the order the service's signature
            // expects, with no checking here, so changing that signature means updating this call
            // and EditRuleAsync together.
            var result = await _systemOperate.UFWAddAsync(input.Protocol, input.Ports, input.Direction, input.Policy, input.SourceIps, input.Description);
            return new ResponseBase<bool>
            {
                Data = result,
            };
        }

        public async Task<ResponseBase<bool>> DeleteRulesAsync(List<long> idList)
        {
            // Ids are passed as a list, so one call can remove several rules. An empty list is
            // forwarded as is, and the result is whatever the service returns for it.
            var result = await _systemOperate.UFWDelAsync(idList);
            return new ResponseBase<bool>
            {
                Data = result,
            };
        }

        public async Task<ResponseBase<bool>> EditRuleAsync(EditUFWRuleInput input)
        {
            // Same field order as AddRuleAsync, preceded by the Id of the rule to replace.
            var result = await _systemOperate.UFWEditAsync(input.Id, input.Protocol, input.Ports, input.Direction, input.Policy, input.SourceIps, input.Description);
            return new ResponseBase<bool>
            {
                Data = result,
            };
        }

        public async Task<ResponseBase<UfwDto>> EnableAsync(bool enable)
        {
            // The service returns a tuple. Its status and success both go into UfwDto, so the
            // caller learns whether the switch worked and what state the firewall reports
            // afterwards.
            var result = await _systemOperate.UFWEnableAsync(enable);
            return new ResponseBase<UfwDto> { 
                Data=new UfwDto { Status=result.status,Success=result.success} 
            };
        }

        public async Task<ResponseBase<bool>> StatusAsync()
        {
            var result = await _systemOperate.UFWStatusAsync();
            return new ResponseBase<bool>
            {
                Data = result,
            };
        }

        public async Task<ResponseBase<SystemUFWListOutput>> QueryRulesAsync(SystemUFWListInput input)
        {
            // The query input is handed over whole, and the service's output object is returned
            // without reshaping.
            var result = await _systemOperate.UFWQueryAsync(input);
            return new ResponseBase<SystemUFWListOutput>
            {
                Data = result,
            };
        }

    }
}
