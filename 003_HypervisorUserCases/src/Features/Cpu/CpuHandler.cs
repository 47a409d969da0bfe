/*
 * Reports CPU details and applies real-time core settings through the injected low-level CPU,
 * system-info and network services. GetCpuInfoAsync gathers four things: the CPU summary, the
 * per-core list, the isolation data and the cores bound to EtherCAT adapters. It merges them into
 * one DTO. In it, a core is marked configurable when the isolation data lists it as available, and
 * EtherCAT when some adapter binds it. GetStatusAsync reports WaitForReboot while a CpuIsolate
 * restart is pending. SetRealCoreAsync first rejects any request that would take an EtherCAT-bound
 * core out of real-time mode, then sends the real-time and non-real-time id lists to the service
 * in one call.
 */
using Hypervisor.Core.Common.Extensions;
using Hypervisor.Core.Enums;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Managers;
using Hypervisor.UserCases.Infrastructure.Request;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;
using MetaHypervisor.Core;
using Microsoft.Extensions.Logging;

namespace Hypervisor.UserCases.Features.Cpu;

/// <summary>
/// CPU处理器
/// </summary>
public class CpuHandler : ICpuHandler
{
    /// <summary>
    /// 系统信息处理器
    /// </summary>
    private readonly ISystemInfoService systemInfoService;

    /// <summary>
    /// CPU底层服务
    /// </summary>
    private readonly ICpuService service;

    /// <summary>
    /// 网络服务
    /// </summary>
    private readonly INetworkService networkService;

    /// <summary>
    /// 日志
    /// </summary>
    private readonly ILogger<CpuHandler> logger;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="cpuServiceManager"></param>
    /// <param name="systemInfoService"></param>
    /// <param name="service"></param>
    /// <param name="cpuManager"></param>
    /// <param name="dbContext"></param>
    /// <param name="networkService"></param>
    /// <param name="logger"></param>
    public CpuHandler(CpuServiceManager cpuServiceManager, ISystemInfoService systemInfoService, ICpuService service, CpuManager cpuManager, IHypervisorDbContext dbContext, INetworkService networkService, ILogger<CpuHandler> logger)
    {
        this.systemInfoService = systemInfoService;
        this.service = service;
        this.networkService = networkService;
        this.logger = logger;
    }

    /// <summary>
    /// 获取CPU信息列表
    /// </summary>
    /// <returns></returns>
    public async Task<ResponseBase<CpuBaseInfoDto>> GetCpuInfoAsync()
    {
        //1、获取CPU信息
        var cpuInfo = await service.GetCpuAsync();

        //2、获取CPU核信息
        var cpuCoreInfoList = await service.GetCoresAsync();

        //3、获取CPU核隔离信息
        var cpuIsolationCore = await service.GetCpuCoreIsolationAsync();

        //5、获取被绑定的CPU核
        var ethercatBindCpuList = (await networkService.GetEtherCatInfoListAsync()).Select(s=>s.BindCpuId);

        //4、赋值CPU信息
        var cpuDto = new CpuInfoDto
        {
            Count = cpuInfo.Count,
            Frequency = cpuInfo.Frequency,
            ModelName = cpuInfo.ModelName,
            MaxRTCount = cpuIsolationCore.MaxIsolatedCpus,
        };

        //5、赋值CPU核信息
        var cpuCores = await Task.WhenAll(cpuCoreInfoList.ConvertAll(async s => new CpuCoreInfoDto
        {
            Id = $"{s.CpuId}",
            IsRT = s.IsRealCore,
            Name = $"CPU{s.CpuId}",
            Threshold = 60,
            IsCanConfigRT = cpuIsolationCore.AvailableCpus.Contains(s.CpuId),
            IsEthercat= ethercatBindCpuList.Any(ss=>ss== s.CpuId), 
        }));

        // CpuCores is copied from the Task.WhenAll array, which keeps the order of
        // cpuCoreInfoList, so cores are listed in the order the service returned them.
        return new()
        {
            //6、赋值返回值
            Data = new()
            {
                //6.1、赋值CPU信息
                Cpu = cpuDto,
                //6.2、赋值CPU核信息
                CpuCores = [.. cpuCores],
            }
        };
    }

    /// <summary>
    /// 获取CPU状态
    /// </summary>
    /// <returns></returns>
    public async Task<ResponseBase<CpuStateDto>> GetStatusAsync()
    {
        // All pending restart reasons are fetched, but only CpuIsolate affects the CPU state; any
        // other reason leaves it Normal.
        List<WaitRestartStatus> waitRestartStatuses =await systemInfoService.WaitRestartStatusesAsync();
        // Example: a pending list of [CpuIsolate] gives WaitForReboot, and an empty list gives
        // Normal.
        return new()
        {
            Data = new()
            {
                State = waitRestartStatuses.Any(s=>s== WaitRestartStatus.CpuIsolate)?CpuState.WaitForReboot:CpuState.Normal,
            }
        };
    }

    /// <summary>
    /// 设置CPU核是否为实时核
    /// </summary>
    /// <param name="dtos"></param>
    /// <returns></returns>
    public async Task<ResponseBase<BoolResponseDto>> SetRealCoreAsync(List<CpuGrupRequestDto> dtos)
    {

        // The Select is lazy, so it is re-run over the fetched adapter list on each Any call in
        // the loop below.
        var ethercatBindCpuList = (await networkService.GetEtherCatInfoListAsync()).Select(s => s.BindCpuId);

        // Every request is checked before anything is applied, so one rejected core aborts the
        // whole batch and no core is changed; Ids must also be integer strings, because int.Parse
        // below throws otherwise.
        foreach (var cpuSet in dtos)
        {
            // Ids are compared as strings against the bound id's ToString. If core 3 is bound,
            // {Id:"3", IsRt:false} is rejected while {Id:"3", IsRt:true} passes, so EtherCAT cores
            // stay real-time.
            if (ethercatBindCpuList.Any(s=>s.ToString()== cpuSet.Id) && cpuSet.IsRt == false)
            {
                // Returns Code -1 with the offending core id in the message and no Data.
                return new()
                {
                    Code = -1,
                    Message = $"cpu:{cpuSet.Id}已经被绑定为EtherCAT,不允许改变其设置!"
                };
            }
        }

        //1、CPU设置实时核
        var realCoreList = dtos.Where(s => s.IsRt).Select(s => int.Parse(s.Id)).ToList();

        //1.1、执行底层设置，取消实时核
        var result = await service.SetRealCoreAsync(realCoreList, dtos.Where(s => !s.IsRt).Select(s => int.Parse(s.Id)).ToList());

        // The low-level boolean result is logged, then maps below to Code 0 with IsSucceed true,
        // or Code -1 with IsSucceed false.
        logger.LazyLoggerDebug("SetRealCoreAsync", () => $"调用底层设置实时核:{result}");

        //4、返回置实时核成功
        return new()
        {
            Code = result ? 0 : -1,
            Message = "",
            Data = new BoolResponseDto()
            {
                IsSucceed = result
            },
        };
    }
}
