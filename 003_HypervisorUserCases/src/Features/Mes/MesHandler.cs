/*
 * Serves message records and their push and warning settings. The list query starts untracked and
 * stacks optional filters on it. It counts the matches, then pages them newest-first into DTOs,
 * dividing battery voltage values by 1000. Read marking and push-config updates load tracked
 * entities, change them in memory, and persist them with one SaveChangesAsync call. Deletes run
 * directly in the database. Warning settings are read from and written to the warning service,
 * which holds battery voltage thresholds at 1000 times their displayed value.
 */
using System.Linq.Expressions;
using System.Text.Json;
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Hypervisor.Core.Entities;
using Hypervisor.Core.Enums;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.UserCases.Infrastructure.Request;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;
using MetaHypervisor.Core;
using Microsoft.EntityFrameworkCore;

namespace Hypervisor.UserCases.Features.Mes;

public class MesHandler : IMesHandler
{
    /// <summary>
    /// Both dependencies are set once in the constructor and shared by every method. Push data and
    /// push configs come from the database context, and warning settings come from the service.
    /// </summary>
    private IHypervisorDbContext _dbContext;
    private IMesWarningService _mesWarningService;

    public MesHandler(IHypervisorDbContext context,
        IMesWarningService service)
    {
        _dbContext = context;
        _mesWarningService = service;
    }

    /// <summary>
    /// 查询mes列表
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    public async Task<ResponseBase<MesPageDto>> GetMesListAsync(GetMesListReqest request)
    {
        ArgumentNullException.ThrowIfNull(request);
        // Out-of-range paging values are corrected, not rejected: IndexPage 0 becomes 1 and
        // PageSize 0 becomes 10.
        if (request.IndexPage < 1) request.IndexPage = 1;
        if (request.PageSize < 1) request.PageSize = 10;

        var mesQuery = _dbContext.MesPushData.AsNoTracking();
        if (!string.IsNullOrEmpty(request.Title))
        {
            // A row matches if either its Chinese or its English title contains the text. A null
            // or empty Title adds no title filter.
            mesQuery = mesQuery.Where(s => s.ChTitle.Contains(request.Title) || s.EnTitle.Contains(request.Title));
        }

        if (request.MesType != null)
        {
            mesQuery = mesQuery.Where(s => s.MesType == request.MesType);
        }

        // Both bounds are inclusive and are checked against DataTime. Either bound may be given
        // alone to leave that end of the range open.
        if (request.StartTime != null && request.EndTime != null)
        {
            mesQuery = mesQuery.Where(s => s.DataTime >= request.StartTime && s.DataTime <= request.EndTime);
        }
        else if (request.StartTime != null)
        {
            mesQuery = mesQuery.Where(s => s.DataTime >= request.StartTime);
        }
        else if (request.EndTime != null)
        {
            mesQuery = mesQuery.Where(s => s.DataTime <= request.EndTime);
        }


        // All applies no read filter. Any other value outside Read and UnRead throws.
        if (request.MesListType != MesListType.All)
        {
            mesQuery = request.MesListType switch
            {
                MesListType.Read => mesQuery.Where(s => s.IsRead),
                MesListType.UnRead => mesQuery.Where(s => !s.IsRead),
                _ => throw new ArgumentOutOfRangeException(nameof(request.MesListType))
            };
        }

        // Count runs synchronously on the filtered query before paging, so Total covers every
        // match and not just this page.
        var totalMes = mesQuery.Count();
        // For example, with 25 matches, IndexPage 3 and PageSize 10, the query skips 20 rows and
        // takes 10, so it returns 5 rows while Total stays 25. Sorting uses CreateTime, but the
        // time filter above uses DataTime.
        var mesList = await mesQuery.OrderByDescending(s => s.CreateTime).Skip((request.IndexPage - 1) * request.PageSize)
            .Take(request.PageSize).Select(s => new MesDto
            {
                Id = s.Id,
                Title = s.ChTitle,
                EnTitle = s.EnTitle,
                MesType = s.MesType.ToString(),
                CreateTime = s.CreateTime,
                AlarmTime = s.DataTime,
                IsRead = s.IsRead,
                MonitorTarget = s.MonitorTarget.ToString(),
                Data = string.IsNullOrEmpty(s.Data)
                    ? null
                    : JsonSerializer.Deserialize<List<object>>(s.Data, new JsonSerializerOptions()),
                MonitorCycle = new List<object>()
                {
                    s.MonitorCycle,
                    s.MonitorTarget == MonitorTarget.BatteryVoltageExceed ? (s.LastMonitorCycleValue / 1000) : s.LastMonitorCycleValue,
                    Math.Round(s.MonitorTarget == MonitorTarget.BatteryVoltageExceed
                        ? (s.Threshold / 1000)
                        : s.Threshold, 2)
                }
            }).ToListAsync();
        return new ResponseBase<MesPageDto>
        {
            Data = new MesPageDto
            {
                MesList = mesList,
                Total = totalMes
            }
        };
    }

    /// <summary>
    /// 获取mes推送配置
    /// </summary>
    /// <returns></returns>
    public Task<ResponseBase<List<MesPushConfigDto>>> GetMesPushConfigListAsync()
    {
        var dto = new ResponseBase<List<MesPushConfigDto>>()
        {
            Data = new List<MesPushConfigDto>()
        };
        var configs = _dbContext.MesPushConfigs.AsNoTracking();
        // Enumerating the query runs it synchronously. The result is wrapped with Task.FromResult,
        // so the returned task has already completed.
        foreach (var config in configs)
        {
            dto.Data.Add(new MesPushConfigDto
            {
                Cycle = config.Cycle,
                CreateTime = config.CreateTime,
                Id = config.Id,
                IsEmail = config.IsEmail,
                IsInStation = config.IsInStation,
                MesType = config.MesType,
                UpdateTime = config.UpdateTime
            });
        }

        return Task.FromResult(dto);
    }

    /// <summary>
    /// 标记已读
    /// </summary>
    /// <param name="ids"></param>
    /// <returns></returns>
    public async Task<ResponseBase<BoolValueObject>> PutReadTag(List<Guid> ids)
    {
        // Ids that match no row are ignored. The method reports success even when no row matched
        // and nothing was saved.
        var mesPushDatas = await _dbContext.MesPushData.Where(s => ids.Contains(s.Id))
            .ToListAsync();
        if (mesPushDatas.Any())
        {
            mesPushDatas.ForEach(s =>
            {
                s.IsRead = true;
                // ReadTime uses the server's local time, not UTC.
                s.ReadTime = DateTime.Now;
            });
            await _dbContext.SaveChangesAsync();
        }

        return new ResponseBase<BoolValueObject>
        {
            Data = new BoolValueObject()
            {
                IsSucceed = true
            }
        };
    }

    /// <summary>
    /// 删除mes
    /// </summary>
    /// <param name="ids"></param>
    /// <returns></returns>
    public async Task<ResponseBase<BoolValueObject>> DeleteMes(List<Guid> ids)
    {
        // ExecuteDeleteAsync sends a single DELETE straight to the database, without loading
        // entities or needing SaveChangesAsync. Success is reported whatever the number of rows
        // removed.
        await _dbContext.MesPushData.Where(s => ids.Contains(s.Id)).ExecuteDeleteAsync();
        return new ResponseBase<BoolValueObject>
        {
            Data = new BoolValueObject()
            {
                IsSucceed = true
            }
        };
    }

    /// <summary>
    /// 更改消息推送配置
    /// </summary>
    /// <returns></returns>
    public async Task<ResponseBase<BoolValueObject>> UpdateMesPushConfigAsync(List<UpdateMesPushConfig> configs)
    {
        var count = 0;
        // Walks every stored config as a tracked entity and looks each one up in the input by Id.
        // Stored configs with no matching input are left alone, and input entries with unknown ids
        // are ignored.
        foreach (var item in _dbContext.MesPushConfigs)
        {
            var currentConfig = configs.FirstOrDefault(s => s.Id.Equals(item.Id));
            // A null lookup turns into true through "?? true", so the config is skipped. A config
            // is also skipped when Equals reports the input matches it. Only Cycle, IsEmail,
            // IsInStation and UpdateTime are overwritten; MesType keeps its stored value.
            if (!(currentConfig?.Equals(item) ?? true))
            {
                item.UpdateTime = DateTime.Now;
                item.IsEmail = currentConfig.IsEmail;
                item.IsInStation = currentConfig.IsInStation;
                item.Cycle = currentConfig.Cycle;
                count++;
            }
        }

        // The count of changed configs is compared with the row count from SaveChangesAsync. When
        // nothing changed, both are 0, so the call still reports success.
        var saveCount = await _dbContext.SaveChangesAsync();


        return new ResponseBase<BoolValueObject>
        {
            Data = new BoolValueObject()
            {
                IsSucceed = count == saveCount
            }
        };
    }

    /// <summary>
    /// 查询mes预警配置
    /// </summary>
    /// <returns></returns>
    public async Task<ResponseBase<List<WarningConfigDto>>> GetMesWarningConfigAsync()
    {
        var result = new ResponseBase<List<WarningConfigDto>>()
        {
            Data = new List<WarningConfigDto>()
        };
        var configs = await _mesWarningService.Get();
        foreach (var x in configs)
        {
            var threshold = x.Threshold;
            if (x.MonitorTarget == MonitorTarget.BatteryVoltageExceed)
            {
                // Stored battery voltage thresholds are 1000 times the displayed value; for example,
                // 250000 becomes 250. The division uses a double literal so fractional parts are
                // kept.
                threshold = x.Threshold / 1000d;
            }

            result.Data.Add(new WarningConfigDto
            {
                Cycle = (MonitorCycle)x.Cycle,
                Enable = x.Enable,
                Target = x.MonitorTarget,
                Threshold = threshold,
                UpdateTime = x.UpdateTime,
                Rule = ConvertRule(x.MonitorTarget)
            });
        }

        return result;
    }


    /// <summary>
    /// Battery voltage uses LessThanOrEqual, and the other known targets use GreaterThanOrEqual. Any target
    /// not listed here throws, which makes the whole warning config query fail.
    /// </summary>
    private WaringRule ConvertRule(MonitorTarget monitorTarget)
    {
        switch (monitorTarget)
        {
            case MonitorTarget.DiskUsageExceed:
                return WaringRule.GreaterThanOrEqual;
            case MonitorTarget.MemoryUsageExceed:
                return WaringRule.GreaterThanOrEqual;
            case MonitorTarget.BatteryVoltageExceed:
                return WaringRule.LessThanOrEqual;
            case MonitorTarget.CpuUsageExceed:
                return WaringRule.GreaterThanOrEqual;
            case MonitorTarget.CpuTempExceed:
                return WaringRule.GreaterThanOrEqual;
            default:
                throw new ArgumentOutOfRangeException(nameof(monitorTarget));
        }
    }


    /// <summary>
    /// 修改mes预警配置
    /// </summary>
    /// <returns></returns>
    public async Task<ResponseBase<BoolValueObject>> PutMesWarningConfigAsync(List<UpdateWarningConfig> config)
    {
        // Every entry gets a fixed CycleTime of 60. A battery voltage threshold is multiplied by
        // 1000, so 250 is stored as 250000; this undoes the division in GetMesWarningConfigAsync.
        var putResult = await _mesWarningService.Set(config.ConvertAll(s => new WarningConfig()
        {
            Cycle = (uint)s.Cycle,
            CycleTime = 60,
            Enable = s.Enable,
            Threshold = s.Target == MonitorTarget.BatteryVoltageExceed ? s.Threshold * 1000 : s.Threshold,
            MonitorTarget = s.Target
        }));

        // Success is whatever the service's Set call returned.
        return new ResponseBase<BoolValueObject>
        {
            Data = new BoolValueObject()
            {
                IsSucceed = putResult
            }
        };
    }
}
