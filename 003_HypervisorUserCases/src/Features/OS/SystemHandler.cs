using Hypervisor.Core.LowServices;
using Hypervisor.Core.Enums;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;

namespace Hypervisor.UserCases.Features.OS
{
    /// <summary>
    /// 系统操作处理者
    /// </summary>
    public class SystemHandler : ISystemHandler
    {
        private readonly ISystemService _systemService;
        private readonly IConfiguration _config;

        /// <summary>
        /// The logger is accepted but never stored.
        /// </summary>
        public SystemHandler(ISystemService systemService, IConfiguration config, ILogger<SystemHandler> logger)
        {
            _systemService = systemService;
            _config = config;
        }

        /// <summary>
        /// 重启RTE服务 会返回虚拟机和串口设备服务启动状态
        /// </summary>
        /// <returns></returns>
        public Task<(bool, string)> RestartRTEServiceAsync()
        {
            // Throws if the MelmenexRteServceName section is missing. The null-forgiving operator
            // only silences the compiler; it does not guard against a null value.
            string appname = _config.GetRequiredSection("MelmenexRteServceName").Value!;
            // Passes through the service manager's (success, message) result unchanged.
            return _systemService.ServiceManager(appname, ServiceManagerType.Restart);
        }
    }
}
