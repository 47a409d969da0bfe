/*
 * Wraps INetworkService with network card operations and logs the first step of each multi-step
 * change. Card details are read by starting four service calls together and combining their
 * results into one tuple. The DHCP and config changes first disable EtherCAT on the card and go on
 * only if that succeeds. Enabling EtherCAT instead disables the card first and continues whatever
 * that step returns.
 */
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Network.Services;
using MetaHypervisor.Core.Entities;
using Microsoft.Extensions.Logging;

namespace Hypervisor.Core.Managers;

public class NetworkServiceManager
{
    private INetworkService _networkService;
    private ILogger<NetworkServiceManager> _logger;

    public NetworkServiceManager(INetworkService service,
        ILogger<NetworkServiceManager> logger)
    {
        _networkService = service;
        _logger = logger;
    }

    /// <summary>
    /// 获取网卡信息
    /// </summary>
    public async Task<
        (List<IpAddress> ipAddresses, List<string> dns, string gateway, List<Router> route)
    > GetNetworkCardInfoAsync(string key)
    {
        // 异步调用方法
        Task<List<IpAddress>> getIpAddressListTask = GetIpAddressListAsync(key); // 假设这是异步的获取IP地址方法
        // All four calls start before any await, so the reads overlap. An exception surfaces at
        // its own await and skips the awaits after it.
        Task<List<string>> dnsTask = _networkService.GetDnsAsync(key); // 假设这是异步的获取DNS方法
        Task<string> gatewayTask = _networkService.GetGatewayAsync(key); // 假设这是异步的获取网关方法
        Task<List<Router>> routeTask = _networkService.GetRouteListAsync(key); // 假设这是异步的获取路由方法

        // 使用await等待所有任务完成
        var address = await getIpAddressListTask;
        var dns = await dnsTask;
        var gateway = await gatewayTask;
        var router = await routeTask;

        return (address, dns, gateway, router);
    }

    public Task<List<IpAddress>> GetIpAddressListAsync(string key)
    {
        return _networkService.GetIpAddressListAsync(key);
    }


    public async Task<bool> EnableEtherCATAsync(string key, int cpuNumber)
    {
        // The result of disabling the card is only logged; EtherCAT is enabled whether or not
        // disabling succeeded.
        var disabled = await _networkService.DisabledNetworkCardAsync(key);
        _logger.LogInformation($"禁用网卡 {key} :{disabled}");
        return await _networkService.EnableEtherCATAsync(key,cpuNumber);
    }
    
    public async Task<bool> SetNetworkCardDHCPAsync(string key)
    {
        var success = await _networkService.DisabledEtherCATAsync(key);
        _logger.LogInformation($"禁用EtherCAT {key} :{success}");
        // If disabling EtherCAT fails, DHCP is never applied and false is returned.
        if (success)
        {
            success = await _networkService.SetNetworkCardDHCPAsync(key);
        }

        return success;
    }

    public async Task<bool> SetNetworkConfigAsync(NetworkCardConfig config)
    {
        var success = await _networkService.DisabledEtherCATAsync(config.Key);
        _logger.LogInformation($"禁用EtherCAT {config.Key} :{success}");
        // Same order as the DHCP path: the config is applied only after EtherCAT was disabled;
        // otherwise false comes back unchanged.
        if (success)
        {
            success = await _networkService.SetNetworkConfigAsync(config);
        }

        return success;
    }

    public Task<List<DefaultNetworkConfig>> GetDefaultNetworkConfigListAsync()
    {
        return _networkService.GetDefaultNetworkConfigsAsync();
    }
}
