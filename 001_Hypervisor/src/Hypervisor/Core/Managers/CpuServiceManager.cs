/*
 * Passes CPU queries through to the injected CPU service. GetRealCoresAsync reuses GetCoresAsync
 * and keeps only the cores flagged IsRealCore.
 */
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;

namespace Hypervisor.Core.Managers
{
public class CpuServiceManager
{
    private readonly ICpuService _service;

    public CpuServiceManager(ICpuService service)
    {
        _service = service;
    }

    public async Task<List<CpuCore>> GetCoresAsync()
    {
        return await _service.GetCoresAsync();
    }

    public async Task<List<CpuCore>> GetRealCoresAsync()
    {
        // The filter runs after the full list is fetched, so an empty service result gives an
        // empty list.
        return (await GetCoresAsync()).Where(s=>s.IsRealCore).ToList();
    }

        /// <summary>
        /// 获取CPU信息
        /// </summary>
        /// <returns></returns>
        public async Task<Hypervisor.Core.Cpu.Services.CpuInfo> GetCpuInfoAsync()
        {
            return await _service.GetCpuAsync();
        }
    }
}
