// Stand-in for the AOI agent's system functions: system info and soft versions read from this machine, time zone,
// NTP and system time (a set time is kept as an offset from this machine's clock, which is never changed), sign-in
// check, user list and password update over StandInAgents.Users, power control (only recorded), ping switch and
// system service management (answered, never acted on).
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using Google.Protobuf.WellKnownTypes;
using Protos.AoiCommon;
using Protos.OS.AoiSystem;
using Protos.OS.MetaOS;
using Protos.OS.Timezone;
using TimeZone = Protos.OS.Timezone.TimeZone;

namespace Acp.Stubs.Agents;

public partial class AoiAgent
{
    private readonly object _sysLock = new();
    private TimeZone _sysTimeZone = MachineTimeZone();
    private bool _sysNtp = true;
    private string _sysNtpServer = "0.pool.ntp.org";
    private TimeSpan _sysTimeOffset = TimeSpan.Zero;
    private bool _sysPingEnabled = true;

    /// <summary>The power control requests received, in order; the stand-in never acts on them.</summary>
    public List<SystemControlType> SysCtrlRequests { get; } = new();

    [Handlers]
    private void SystemHandlers()
    {
        On(AoiIdGroups.FunctionCollention.SystemInfo, AoiOffset.AoiSystemInfoOffset.GetSystemInfo, () => new GetSystemInfoOutput
        {
            HostName = Dns.GetHostName(),
            MachineType = ReadFirstLine("/sys/class/dmi/id/product_name") ?? RuntimeInformation.OSArchitecture.ToString(),
            SerialNumber = ReadFirstLine("/sys/class/dmi/id/product_serial") ?? ReadFirstLine("/etc/machine-id") ?? "",
            StartTime = Timestamp.FromDateTime(DateTime.UtcNow - TimeSpan.FromMilliseconds(Environment.TickCount64)),
        });
        OnBool<CheckUserPasswordInput>(AoiIdGroups.FunctionCollention.SystemInfo, AoiOffset.AoiSystemInfoOffset.CheckUser,
            input => StandInAgents.Users.TryGetValue(input.UserName, out var password) && password == input.Password);
        OnBool<UpdatePasswordInput>(AoiIdGroups.FunctionCollention.SystemInfo, AoiOffset.AoiSystemInfoOffset.UpdateUserPassword, input =>
        {
            lock (_sysLock)
            {
                if (input.NewPassword.Length == 0 || !StandInAgents.Users.TryGetValue(input.UserName, out var password)
                    || password != input.OldPassword)
                {
                    return false;
                }
                StandInAgents.Users[input.UserName] = input.NewPassword;
                return true;
            }
        });
        On(AoiIdGroups.FunctionCollention.SystemInfo, AoiOffset.AoiSystemInfoOffset.GetSystemUsers, () =>
        {
            var reply = new SystemUserRsp { AoiErrorCode = AoiErrorCode.Success };
            var uid = 1000;
            foreach (var name in StandInAgents.Users.Keys.OrderBy(n => n, StringComparer.Ordinal))
            {
                reply.Users.Add(new SystemUser { Uid = uid++, Username = name });
            }
            return reply;
        });
        On(AoiIdGroups.FunctionCollention.SystemInfo, AoiOffset.AoiSystemInfoOffset.GetAoifunctoinList, () => new GetAoiFunctionList
        {
            SystemFunctionList =
            {
                AoiSystemFunction.DualDomainManager, AoiSystemFunction.TimeZoneManager, AoiSystemFunction.FileManager,
                AoiSystemFunction.LogManager, AoiSystemFunction.UfwManager,
            },
        });
        On(AoiIdGroups.FunctionCollention.SystemInfo, AoiOffset.AoiSystemInfoOffset.GetSoftVersion, () =>
        {
            var version = typeof(AoiAgent).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ?? "";
            return new SoftVersionOutput
            {
                AoiErrorCode = AoiErrorCode.Success, OS = RuntimeInformation.OSDescription, HostName = Dns.GetHostName(),
                ACP = version, ADI = version, AOI = version,
            };
        });
        On(AoiIdGroups.FunctionCollention.SystemInfo, AoiOffset.AoiSystemInfoOffset.GetSystemTime, () =>
        {
            lock (_sysLock)
            {
                var now = DateTime.Now + _sysTimeOffset;
                return new SystemTimeInfo
                {
                    Timezone = new TimeZoneConfig { Timezone = _sysTimeZone, Date = Timestamp.FromDateTime(now.ToUniversalTime()) },
                    Date = now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                    Ntp = _sysNtp,
                    Server = _sysNtpServer,
                };
            }
        });
        On<SystemNtpInput, SystemNtpOutput>(AoiIdGroups.FunctionCollention.SystemOperate, AoiOffset.SystemOperateOffset.SystemNtp, input =>
        {
            if (input.Ntp == null || input.Ntp.Timezone == TimeZone.Undefine || string.IsNullOrWhiteSpace(input.Ntp.Server))
            {
                return new SystemNtpOutput { IsSuccessful = false, Message = "time zone and NTP server are required" };
            }
            lock (_sysLock)
            {
                // NTP follows the real clock again.
                _sysTimeZone = input.Ntp.Timezone;
                _sysNtpServer = input.Ntp.Server;
                _sysNtp = true;
                _sysTimeOffset = TimeSpan.Zero;
            }
            return new SystemNtpOutput { IsSuccessful = true, Message = "" };
        });
        On<SystemTimeInput, SystemTimeOutput>(AoiIdGroups.FunctionCollention.SystemOperate, AoiOffset.SystemOperateOffset.SystemTimeSet, input =>
        {
            if (input.Timezone == null || input.Timezone.Timezone == TimeZone.Undefine || input.Timezone.Date == null)
            {
                return new SystemTimeOutput { IsSuccessful = false, Message = "time zone and date are required" };
            }
            lock (_sysLock)
            {
                _sysTimeZone = input.Timezone.Timezone;
                _sysNtp = false;
                _sysTimeOffset = input.Timezone.Date.ToDateTime() - DateTime.UtcNow;
            }
            return new SystemTimeOutput { IsSuccessful = true, Message = "" };
        });
        On<SystemCtrlInput, SystemCtrlOutput>(AoiIdGroups.FunctionCollention.SystemOperate, AoiOffset.SystemOperateOffset.SystemCtrl, input =>
        {
            if (input.CtrlType == SystemControlType.Undefine)
            {
                return new SystemCtrlOutput { IsSuccessful = false, Message = "no control type" };
            }
            lock (_sysLock)
            {
                SysCtrlRequests.Add(input.CtrlType);
            }
            return new SystemCtrlOutput { IsSuccessful = true, Message = input.CtrlType.ToString() };
        });
        On<SystemPingInput, SystemPingOutput>(AoiIdGroups.FunctionCollention.SystemOperate, AoiOffset.SystemOperateOffset.SystemPing, input =>
        {
            lock (_sysLock)
            {
                if (input.Set)
                {
                    _sysPingEnabled = input.Enable;
                }
                return new SystemPingOutput { IsSuccessful = true, Enabled = _sysPingEnabled };
            }
        });
        OnBool(AoiIdGroups.FunctionCollention.SystemService, AoiOffset.SystemServiceOffset.StartSystemService, () => true);
        On<SystemServiceManagerInput, SystemServiceManagerOutput>(AoiIdGroups.FunctionCollention.SystemService,
            AoiOffset.SystemServiceOffset.SystemServiceManager, input =>
        {
            if (string.IsNullOrWhiteSpace(input.ServiceName) || input.ServiceManagerType == ServiceManagerType.None)
            {
                return new SystemServiceManagerOutput { IsSuccess = false, Message = "service name and action are required" };
            }
            return new SystemServiceManagerOutput { IsSuccess = true, Message = $"{input.ServiceManagerType} {input.ServiceName}" };
        });
    }

    /// <summary>The zone of this machine when the protocol names it (e.g. "Asia/Shanghai"), else Undefine.</summary>
    private static TimeZone MachineTimeZone()
    {
        var name = TimeZoneInfo.Local.Id.Replace("/", "").Replace("_", "");
        return System.Enum.TryParse<TimeZone>(name, out var zone) ? zone : TimeZone.Undefine;
    }

    private static string? ReadFirstLine(string path)
    {
        try
        {
            var line = File.ReadLines(path).FirstOrDefault()?.Trim();
            return string.IsNullOrEmpty(line) ? null : line;
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            return null;
        }
    }
}
