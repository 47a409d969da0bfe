using Hypervisor.UserCases.Infrastructure.Request;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;

namespace Hypervisor.UserCases.Features.Mes;

/// <summary>
/// Mes处理器
/// </summary>
public interface IMesHandler
{
    /// <summary>
    /// 获取MES推送配置
    /// </summary>
    /// <returns></returns>
    Task<ResponseBase<List<MesPushConfigDto>>> GetMesPushConfigListAsync();

    /// <summary>
    /// 更新MES推送配置
    /// </summary>
    /// <param name="configs"></param>
    /// <returns></returns>
    Task<ResponseBase<BoolValueObject>> UpdateMesPushConfigAsync(List<UpdateMesPushConfig> configs);

    /// <summary>
    /// 获取Mes列表
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    Task<ResponseBase<MesPageDto>> GetMesListAsync(GetMesListReqest request);

    /// <summary>
    /// 删除Mes
    /// </summary>
    /// <param name="ids"></param>
    /// <returns></returns>
    Task<ResponseBase<BoolValueObject>> DeleteMes(List<Guid> ids);

    /// <summary>
    /// Takes the same list of MES record ids as DeleteMes. An empty list gives nothing to act on.
    /// </summary>
    Task<ResponseBase<BoolValueObject>> PutReadTag(List<Guid> ids);

    /// <summary>
    /// 获取MES预警配置
    /// </summary>
    /// <returns></returns>
    Task<ResponseBase<List<WarningConfigDto>>> GetMesWarningConfigAsync();

    /// <summary>
    /// 修改Mes预警配置
    /// </summary>
    /// <param name="config"></param>
    /// <returns></returns>
    Task<ResponseBase<BoolValueObject>> PutMesWarningConfigAsync(List<UpdateWarningConfig> config);
}
