/*
 * Declares PCIe device queries and passthrough control. Devices are listed by machine support, as
 * all PCI devices, as internal front-panel devices, or fetched singly by key. Passthrough is read
 * per key and set in batches of key/flag pairs, and a separate check returns warning types for the
 * same pairs.
 */
using Hypervisor.Core.Enums;
using Hypervisor.Core.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Hypervisor.Core.LowServices
{
    public interface IPcieDeviceService
    {
        /// <summary>
        /// 获取当前机器支持的PCIE设备
        /// </summary>
        Task<List<PcieDevice>> GetMachinePcieDeviceAsync();
        /// <summary>
        /// 判断一个PCIE设备是否被穿透了
        /// </summary>
        Task<bool> IsMachinePcieDevicePassthroughAsync(string key);

        /// <summary>
        /// 获取PCI设备
        /// </summary>
        Task<List<PcieDevice>> GetAllPciDeviceAsync();

        /// <summary>
        /// Looks up one device by the same string key the passthrough methods use.
        /// </summary>
        Task<PcieDevice> GetPciDeviceAsync(string key);

        /// <summary>
        /// 获取机器内部PCIE设备(前面板)
        /// </summary>
        Task<List<PcieDevice>> GetMachineInternalPcieDeviceAsync();

        /// <summary>
        /// 设置PCIE设备是否穿透
        /// </summary>
        Task<bool> SetPcieDevicePassthroughAsync(List<(string,bool)> keys);

        /// <summary>
        /// pcie穿透警告
        /// </summary>
        Task<(bool, List<PassthroughCheckType>)> PassthroughWarningChecks(List<(string, bool)> keys);

        Task<bool> RemoveLossPcieDevice(List<string> keys);

    }
}
