/*
 * Answers CPU-core questions from the hypervisor database context: it lists all stored core
 * configs, tells whether any EtherCAT config is bound to a given core, and tells whether any core
 * awaits a reboot. The manager keeps no state besides the injected context, so each method is one
 * query.
 */
using MetaHypervisor.Core;
using MetaHypervisor.Core.Entities;
using Microsoft.EntityFrameworkCore;

namespace Hypervisor.Core.Managers
{
    public class CpuManager
    {
        private readonly IHypervisorDbContext _dbContext;
        public CpuManager(IHypervisorDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        /// <summary>
        /// 异步获取CPU核心配置列表。
        /// </summary>
        /// <returns>一个包含CPU核心配置列表的任务。</returns>
        public Task<List<CpuCoreConfig>> GetCpuCoreListAsync()
        {
            return _dbContext.CpuCoreConfigs.ToListAsync();
        }
        /// <summary>
        /// 异步判断指定的CPU核心是否已绑定EtherCAT。
        /// </summary>
        /// <param name="cpuId">CPU核心ID。</param>
        /// <returns>一个表示异步操作的任务。任务结果为一个布尔值，表示指定的CPU核心是否已绑定EtherCAT。</returns>
        public Task<bool> IsBindingEtherCATAsync(string cpuId)
        {
            // Bind holds the core number as text, since NetworkCardConfig.SetEtherCAT writes
            // bindCpu.ToString(), so cpuId must be in that form, e.g. "3". Unbound or disabled
            // cards hold "none".
            return _dbContext.EthercatConfigs.AnyAsync(s => s.Bind == cpuId);
        }
        /// <summary>
        /// 异步判断是否有CPU核心配置正在等待重启。
        /// </summary>
        /// <returns>一个表示异步操作的任务。任务结果为一个布尔值，表示是否有CPU核心配置正在等待重启。</returns>
        public Task<bool> IsWaitReboot()
        {
            // Becomes true once any core's runtime flag has been changed through CpuCoreConfig,
            // and stays true until SetNormalState clears that core.
            return _dbContext.CpuCoreConfigs.AnyAsync(s => s.IsWaitReboot);
        }
    }
}
