/*
 * Filters PCIE device queries and forwards passthrough changes to IPcieDeviceService. The listing
 * methods fetch the full device list and narrow it to Expand devices, BuiltIn devices, or devices
 * that can pass through, dropping null entries each time. The remaining methods pass their
 * arguments straight to the service and return its result.
 */
using Hypervisor.Core.Enums;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;

namespace Hypervisor.Core.Managers;

public class PcieDeviceServiceManager
{
    private IPcieDeviceService _pcieDeviceService;

    public PcieDeviceServiceManager(IPcieDeviceService service, INetworkService  networkService)
    {
        _pcieDeviceService = service;
    }

    /// <summary>
    /// 获取机器所有Pcie设备并显示透传状态
    /// </summary>
    public async Task<List<PcieDevice>> GetAllPcieDeviceAndPassthroughStatusAsync()
    {
        var pcieDeviceList = await _pcieDeviceService.GetAllPciDeviceAsync();
        // An empty result is replaced by a fresh list; a non-empty one is returned as the service
        // gave it.
        if (pcieDeviceList.Count==0)
        {
            return new List<PcieDevice>();
        }
        return pcieDeviceList;
    }

    public async Task<List<PcieDevice>> GetMachinePcieDeviceAsync()
    {
        var pcieDeviceList=await GetAllPcieDeviceAndPassthroughStatusAsync();
        // Keeps only DeviceType.Expand entries; BuiltIn entries are returned by
        // GetInternalPcieDeviceAsync.
        return pcieDeviceList.Where(x=>x!=null && x.DeviceType==DeviceType.Expand).ToList();
    }
    
    public async Task<List<PcieDevice>> GetInternalPcieDeviceAsync()
    {
        var pcieDeviceList=await GetAllPcieDeviceAndPassthroughStatusAsync();
        return pcieDeviceList.Where(x=>x!=null && x.DeviceType==DeviceType.BuiltIn).ToList();
    }
    
    public async Task<List<PcieDevice>> GetAllPcieDevice()
    {
        var pcieDeviceList=await _pcieDeviceService.GetAllPciDeviceAsync();
       
        // Reads the service directly, skipping the empty-list step, and keeps only devices whose
        // CanPassthrough is true.
        return pcieDeviceList.Where(x=>x!=null && x.CanPassthrough).ToList();
    }
    /// <summary>
    /// 检查设备是不是已经透传
    /// </summary>
    public Task<bool> IsMachinePcieDevicePassthrough(string key)
    {
        return _pcieDeviceService.IsMachinePcieDevicePassthroughAsync(key);
    }
    
    /// <summary>
    /// 设置设备透传
    /// </summary>
    public Task<bool> SetDevicePassthrough(List<(string,bool)> value)
    {
       return _pcieDeviceService.SetPcieDevicePassthroughAsync(value);
    }
    
    /// <summary>
    /// 检查设置
    /// </summary>
    public Task<(bool isWarning,List<PassthroughCheckType> failedTypes)> PassthroughWarningCheckAsync(List<(string,bool)> value)
    {
        // Returns the service's verdict unchanged: isWarning plus the PassthroughCheckType values
        // that failed, such as EtherCatStatus.
        return _pcieDeviceService.PassthroughWarningChecks(value);
    }
    
    public Task<bool> RemoveLossPcieDeviceAsync(List<string> values)
    {
        return _pcieDeviceService.RemoveLossPcieDevice(values);
    }
    
}
