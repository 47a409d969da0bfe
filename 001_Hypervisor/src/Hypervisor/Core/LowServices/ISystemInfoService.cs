using Hypervisor.Core.Enums;
using Hypervisor.Core.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Hypervisor.Core.LowServices
{
    public interface ISystemInfoService
    {
        Task<SystemInfo> GetSystemInfoAsync();

        /// <summary>
        /// The second value is the error code of the reply.
        /// </summary>
        Task<(List<SystemFunction> functions, int errorCode)> GetFunctionListAsync();
        Task<List<SystemFunction>> GetAOIFunctionListAsync();

        Task<bool> CheckUserPassword(string name, string pwd);

        Task<TimeInfo> GetSystemTime();

        Task<List<string>> GetTimeZoneList();

        Task<SystemVirtualType> GetSystemVirtualType();

        /// <summary>
        /// Lists statuses of items that are waiting for a restart.
        /// </summary>
        Task<List<WaitRestartStatus>> WaitRestartStatusesAsync();

        /// <summary>
        /// 获取license信息
        /// </summary>
        Task<(bool Success, int ErrorCode)> SysLicenseVerify();

        /// <summary>
        /// The boolean reports whether reading the user list succeeded; the list pairs user ids
        /// with names.
        /// </summary>
        Task<(bool Success, List<(int Uid, string UserName)>)> GetUserListAsync();

        Task<bool> SosReportAsync();
        /// <summary>
        /// The boolean says whether the AOI answered without an error.
        /// </summary>
        Task<(SoftVersion, bool success)> SoftVersion();
        Task<bool> UpdatePwd(string user, string oldPwd, string newPwd);
    }
}
