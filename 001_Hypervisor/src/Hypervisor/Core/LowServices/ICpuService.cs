/*
 * Declares the asynchronous CPU contract. It reads the CPU description, the interactive core list
 * and the isolation state the system reports. It also applies a split of integer core ids into
 * isolated and non-isolated lists, reporting success as a boolean.
 */
using Hypervisor.Core.Cpu.Services;
using Hypervisor.Core.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Hypervisor.Core.LowServices
{
    public interface ICpuService
    {
        /// <summary>
        /// 获取CPU信息
        /// </summary>
        Task<CpuInfo> GetCpuAsync();

        /// <summary>
        /// 获取用于交互的Cpu核心信息
        /// </summary>
        Task<List<CpuCore>> GetCoresAsync();

        /// <summary>
        /// 设置Cpu核心
        /// </summary>
        Task<bool> SetRealCoreAsync(List<int> isolatedCpus, List<int> nonIsolateCpus);

        /// <summary>
        /// 从系统中获取CPU隔离信息
        /// </summary>
        Task<CpuCoreIsolation> GetCpuCoreIsolationAsync();
    }
}
