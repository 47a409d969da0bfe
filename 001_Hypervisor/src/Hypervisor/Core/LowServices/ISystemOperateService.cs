/*
 * Declares system-level operations: power actions returning a success flag with a message, time
 * zone setting by NTP server or explicit date, UFW rule management and a ping operation.
 */
using Hypervisor.Core.Enums;
using Hypervisor.Core.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Hypervisor.Core.LowServices
{
    public interface ISystemOperateService
    {
        Task<(bool, string)> RebootAsync();
        Task<(bool, string)> ShutdownAsync();
        Task<(bool, string)> SleepAsync();
        Task<(bool, string)> HibernateAsync();

        Task<(bool ifSuccess, string msg)> SetNtpServer(string timeZone, string ntpServer);
        Task<(bool success, string msg)> SetSystemTime(string timeZone, System.DateTime date);

        Task<(bool success, bool status)> UFWEnableAsync(bool enable);
        Task<bool> UFWStatusAsync();
        Task<bool> UFWDelAsync(List<long> idList);
        /// <summary>
        /// Add and edit take the same rule fields; edit also takes the integer id of the rule to
        /// change, while delete takes a list of long ids.
        /// </summary>
        Task<bool> UFWAddAsync(
            UFWProtocol uFWProtocol,
            List<string> ports,
            Direction direction,
            Policy policy,
            List<string> sourceIps,
            string description);

        Task<bool> UFWEditAsync(
            int id,
            UFWProtocol uFWProtocol,
            List<string> ports,
            Direction direction,
            Policy policy,
            List<string> sourceIps,
            string description);

        Task<SystemUFWListOutput> UFWQueryAsync(SystemUFWListInput input);

        Task<bool> UFWExport();
        Task<bool> UFWImport();
        /// <summary>
        /// Accepts any number of boolean flags through params and returns a pair of booleans.
        /// </summary>
        Task<(bool, bool)> PingOperate(params bool[] operate);
    }
}
