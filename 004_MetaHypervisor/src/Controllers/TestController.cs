/*
 * Exposes a versioned HTTP surface in which each action forwards to one hypervisor-side service
 * and returns what comes back through Ok, which serializes it as JSON. The constructor takes the
 * device, system, CPU, disk, memory, network, desktop and system-operation services from
 * dependency injection, and pulls two remote-call providers out of the service provider by key.
 * The aggregate GET actions build a ResponseBase whose Data is a list of name/value entries,
 * awaiting several services one after another. The POST actions pass query values into network and
 * memory configuration calls. One action subscribes a console-printing handler to network-monitor
 * messages on the ADI provider.
 */
using Asp.Versioning;
using Hypervisor.Core.Common.Exceptions;
using Hypervisor.Core.Enums;
using Hypervisor.Core.Events;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.Core.Network.Services;
using Hypervisor.Infrastructure.RemoteServiceCall;
using Hypervisor.UserCases.Infrastructure.Results;
using MetaHypervisor.Core.Entities;
using Microsoft.AspNetCore.Mvc;
using Protos;
using Protos.Devices.NetworkCard;
using System.Text.Json;
using LowServices = Hypervisor.Core.LowServices;

namespace MetaHypervisor.Controllers
{
    /// <summary>
    /// Every action route is appended to the version segment, so version 1.0 serves a path such as
    /// v1.0/GetSystemInfo. ApiController binds the simple string and int parameters of the actions
    /// from the query string.
    /// </summary>
    [ApiController]
    [ApiVersion("1.0")]
    [Route("v{version:apiVersion}")]
    [Produces("application/json")]
    public class TestController : ControllerBase
    {
        private readonly IPcieDeviceService service;
        private readonly LowServices.ISystemInfoService systemInfoService;
        private readonly ICpuService cpuService;
        private readonly IDiskService diskService;
        private readonly IMemoryService memoryService;
        private readonly INetworkService networkService;
        /// <summary>
        /// Both providers are resolved from keyed registrations in the constructor rather than
        /// injected directly.
        /// </summary>
        private readonly IRemoteCallProvider remoteCall;
        private readonly IRemoteCallProvider aoiRemoteCall;
        private readonly IDesktopService desktopService;
        private readonly LowServices.ISystemOperateService systemOperateService;
        private readonly ISystemService systemService;

        public TestController(IPcieDeviceService service, LowServices.ISystemInfoService systemInfoService, ICpuService cpuService, IDiskService diskService, IMemoryService memoryService, INetworkService networkService, LowServices.IDesktopService desktopService, IServiceProvider provider, LowServices.ISystemOperateService systemOperateService, ISystemService systemService)

        {
            this.service = service;
            this.systemInfoService = systemInfoService;
            this.cpuService = cpuService;
            this.diskService = diskService;
            this.memoryService = memoryService;
            this.networkService = networkService;
            // GetRequiredKeyedService throws when no provider is registered under the key, so a
            // missing "ADI" or "AOI" registration makes activation of this controller fail for
            // every route.
            this.remoteCall = provider.GetRequiredKeyedService<IRemoteCallProvider>("ADI");
            this.aoiRemoteCall = provider.GetRequiredKeyedService<IRemoteCallProvider>("AOI");
            this.desktopService = desktopService;
            this.systemOperateService = systemOperateService;
            this.systemService = systemService;
        }
        [HttpGet]
        [Route("GetMachinePcieDeviceAsync")]
        public async Task<ActionResult<ResponseBase<object>>> GetMachinePcieDeviceAsync()
        {
            var result = await service.GetAllPciDeviceAsync();
            return Ok(result);
        }

        [HttpGet]
        [Route("GetSystemInfo")]
        public async Task<ActionResult<ResponseBase<List<object>>>> GetSystemInfo()
        {
            // Data starts as an empty collection and entries are appended in call order, so
            // function support always precedes the system info in the response.
            var result = new ResponseBase<List<object>>()
            {
                Data = [],
            };
            // The two service calls are awaited one after another, and an exception from either
            // aborts the request before Ok is reached.
            var function = await systemInfoService.GetFunctionListAsync();
            result.Data.Add(new { name = "系统支持功能", value = function });
            var systemInfo = await systemInfoService.GetSystemInfoAsync();
            result.Data.Add(new { name = "系统信息", value = systemInfo });
            return Ok(result);
        }

        [HttpGet]
        [Route("GetHardwareInfo")]
        public async Task<ActionResult<ResponseBase<List<object>>>> GetHardwareInfo()
        {
            var result = new ResponseBase<List<object>>()
            {
                Data = [],
            };
            // 硬盘信息
            var disk = await diskService.GetDiskInfoAsync();
            result.Data.Add(new { name = "磁盘信息", value = disk });
            // CPU
            var cpu = await cpuService.GetCpuAsync();
            var core = await cpuService.GetCoresAsync();
            result.Data.Add(new { name = "CPU信息", value = new { cpu, core } });
            // 内存
            var memory = await memoryService.GetInfoAsync();
            var defaultInfo = await memoryService.GetDomainMemoryDefaultValueAsync();
            // Only max, min and value are copied from the default memory setting into a new
            // anonymous object, so any other members of that result never reach the JSON.
            result.Data.Add(new { name = "内存信息", value = new { memory, setting = new { defaultInfo.max, defaultInfo.min, defaultInfo.value } } });
            return Ok(result);
        }

        [HttpGet]
        [Route("GetNetworkInfo")]
        public async Task<ActionResult<ResponseBase<List<object>>>> GetNetworkInfo()
        {
            var result = new ResponseBase<List<object>>()
            {
                Data = []
            };
            var defaultNetworkConfigs = await networkService.GetDefaultNetworkConfigsAsync();
            result.Data.Add(new { name = "网卡默认", value = defaultNetworkConfigs });
            var networkCardList = await networkService.GetNetworkCardListAsync();
            // Each card costs five sequential awaited calls keyed by network.Key. With three
            // cards, Data ends with five entries: the defaults, three card entries and the IP
            // check.
            foreach (var network in networkCardList)
            {
                var dns = await networkService.GetDnsAsync(network.Key);
                var ip = await networkService.GetIpAddressListAsync(network.Key);
                var gateway = await networkService.GetGatewayAsync(network.Key);
                var route = await networkService.GetRouteListAsync(network.Key);
                var status = await networkService.GetNetworkCardStateAsync(network.Key);
                result.Data.Add(new { name = "网卡", network, dns, ip, route, gateway, status });
            }
            var ipExists = await networkService.CheckIpExistsAsync("192.168.111.47");
            // Only the IsExists flag of the probe result is kept.
            result.Data.Add(new { name = "检测IP是否存在:192.168.111.47", value = ipExists.IsExists });
            return Ok(result);
        }

        [HttpPost]
        [Route("SetNetworkInfo")]
        public async Task<ActionResult<ResponseBase<object>>> SetNetworkInfo(string key, string gateway, string ip, string mask, string dns, int port)
        {

            // The route tuple is ordered (ip, mask, gateway, port), and the same ip and mask also
            // become the card's only IPv4 address.
            var route = (ip, mask, gateway, port);
            // The fluent Set calls fill one NetworkCardConfig for the card named by key, and it is
            // applied in a single SetNetworkConfigAsync call.
            var success = await networkService.SetNetworkConfigAsync(
                new NetworkCardConfig() { Key = key }
                .SetDNS([dns])
                .SetIPV4Address([(ip, mask)])
                .SetGateway(gateway)
                .SetRoute([route])
            );
            return Ok(success);
        }

        [HttpPost]
        [Route("SetEtherCAT")]
        public async Task<ActionResult<ResponseBase<object>>> SetEtherCAT(string key, int bindCpu)
        {
            // The card is disabled before EtherCAT is enabled and bound to bindCpu. The first
            // result is overwritten, so the response reports only the enable step.
            var success = await networkService.DisabledNetworkCardAsync(key);
            success = await networkService.EnableEtherCATAsync(key, bindCpu);

            return Ok(success);
        }

        [HttpPost]

        [Route("SetDHCP")]
        public async Task<ActionResult<ResponseBase<object>>> SetDHCP(string key)
        {
            // EtherCAT is turned off before DHCP is applied, and only the DHCP outcome is
            // returned.
            var success = await networkService.DisabledEtherCATAsync(key);
            success = await networkService.SetNetworkCardDHCPAsync(key);

            return Ok(success);
        }

        [HttpGet("SubEvent")]
        public Task SubEvent()
        {
            Console.WriteLine("SubEvent");
            // The handler is registered with the ADI provider on every request to this route. Each
            // NetworkMonitorOutput it receives is written to the console as JSON.
            remoteCall.AddMessageHandler(AdiIdGroups.FunctionCollention.NetWorkCard, AdiOffset.NetworkCardOffset.NetworkMonitor, new Hypervisor.Infrastructure.RemoteServiceCall.MessageHandler<NetworkMonitorOutput>(s =>
            {
                Console.WriteLine(JsonSerializer.Serialize(s));
            }));
            // The action finishes as soon as registration is done; messages are handled later
            // through the provider, not through this request.
            return Task.CompletedTask;
        }

        [HttpPost("SetRealMemory")]
        public async Task<ActionResult<ResponseBase<object>>> SetRealMemory(int size)
        {
            // size is forwarded without any range check here.
            var success = await memoryService.SetRealDomainMemoryAsync(size);
            return Ok(success);
        }

        [HttpGet("Desktop")]
        public async Task<ActionResult<ResponseBase<object>>> Desktop()
        {
            var status = await desktopService.GetSystemDesktopStatus();
            return Ok(status);
        }

        [HttpGet("VirtualMachineType")]
        public async Task<ActionResult<ResponseBase<object>>> VirtualMachineType()
        {
            var status = await systemInfoService.GetSystemVirtualType();
            return Ok(status);
        }

        [HttpGet("Test404")]
        public async Task<ActionResult<ResponseBase<object>>> Test404()
        {

            // The variables are typed object so they can hold either a service result or the
            // placeholder string.
            object check = null, systemInfo = null;
            try
            {
                systemInfo = await systemInfoService.GetSystemInfoAsync();
            }
            catch (AcpFuncNotImplementedException) // 直接捕获具体异常类型
            {
                systemInfo = "404";
            }


            // The second call has its own try, so an unimplemented system-info function does not
            // skip the password check.
            try
            {
                check = await systemInfoService.CheckUserPassword("melmenex", "1");
            }
            catch (AcpFuncNotImplementedException) // 直接捕获具体异常类型
            {
                check = "404";
            }
            return Ok(new { check, systemInfo });
        }

        [HttpGet("AOIGetSystemDesktopStatus")]
        public async Task<ActionResult<ResponseBase<object>>> AOIGetSystemDesktopStatus()
        {
            // This calls the same desktop service as the Desktop route.
            var result = await desktopService.GetSystemDesktopStatus();
            return Ok(result);
        }
        [HttpGet("AOIGetSystemInfo")]
        public async Task<ActionResult<ResponseBase<object>>> AOIGetSystemInfo()
        {
            var result = await systemInfoService.GetSystemInfoAsync();
            return Ok(result);
        }
        [HttpGet("AOIGetSystemTime")]
        public async Task<ActionResult<ResponseBase<object>>> AOIGetSystemTime()
        {
            var result = await systemInfoService.GetSystemTime();
            return Ok(result);
        }
        [HttpGet("AOICheckUserPassword")]
        public async Task<ActionResult<ResponseBase<object>>> AOICheckUserPassword(string name = "melmenex", string pwd = "1")
        {
            var result = await systemInfoService.CheckUserPassword(name, pwd);
            return Ok(result);
        }
        [HttpGet("AOIGetAOIFunctoinList")]
        public async Task<ActionResult<ResponseBase<object>>> AOIGetAOIFunctionList()
        {
            var result = await systemInfoService.GetAOIFunctionListAsync();
            return Ok(result);
        }
        [HttpGet("AOIStartSystemService")]
        public async Task<ActionResult<ResponseBase<object>>> AOIStartSystemService()
        {
            var result = await systemService.SystemServiceStartAsync();
            return Ok(result);
        }
        [HttpGet("AOISystemNTP")]
        public async Task<ActionResult<ResponseBase<object>>> AOISystemNTP(string timeZone = "AsiaShanghai", string ntpServer = "pool.ntp.org")
        {
            // The time zone and server strings are passed to the service unchanged.
            var result = await systemOperateService.SetNtpServer(timeZone, ntpServer);

            // The result's msg and ifSuccess are exposed in the JSON body as msg and result.
            return Ok(new { msg = result.msg, result = result.ifSuccess });
        }
    }
}
