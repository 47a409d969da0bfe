/*
 * Declares the firewall operations: switching it on or off, reading its status, and adding,
 * editing, deleting and querying rules, each wrapped in ResponseBase.
 */
using Hypervisor.Core.Models;
using Hypervisor.UserCases.Infrastructure.Request;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;

namespace Hypervisor.UserCases.Features.UWF;

/// <summary>
/// 防火墙处理器
/// </summary>
public interface IUFWHandler
{
    /// <summary>
    /// 启用
    /// </summary>
    /// <param name="enable"></param>
    /// <returns></returns>
    Task<ResponseBase<UfwDto>> EnableAsync(bool enable);

    /// <summary>
    /// Returns the firewall status as a bool payload.
    /// </summary>
    Task<ResponseBase<bool>> StatusAsync();

    /// <summary>
    /// 添加
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    Task<ResponseBase<bool>> AddRuleAsync(AddUFWRuleInput input);

    /// <summary>
    /// Edits one existing rule described by the input.
    /// </summary>
    Task<ResponseBase<bool>> EditRuleAsync(EditUFWRuleInput input);

    /// <summary>
    /// Deletes several rules at once by their long ids.
    /// </summary>
    Task<ResponseBase<bool>> DeleteRulesAsync(List<long> idList);

    /// <summary>
    /// Queries rules using the criteria carried by the input.
    /// </summary>
    Task<ResponseBase<SystemUFWListOutput>> QueryRulesAsync(SystemUFWListInput input);
}
