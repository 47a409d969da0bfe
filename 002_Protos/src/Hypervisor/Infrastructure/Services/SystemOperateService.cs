/*
 * Turns host system requests into remote calls on the keyed "AOI" provider, all under the
 * SystemOperate function group. These cover power control, NTP and clock settings, firewall rule
 * management and ping. Each method builds a protobuf input and picks the offset for its operation.
 * It then awaits Request and reduces the reply to a success flag, a message or a status. Core
 * enums become protobuf enums by numeric cast, and back again, so both sets must keep matching
 * values. The class keeps no state besides the provider it resolves once in the constructor.
 */
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.Infrastructure.RemoteServiceCall;
using Microsoft.Extensions.DependencyInjection;
using Protos;
using Protos.AoiCommon;
using Protos.AoiOffset;
using Google.Protobuf.WellKnownTypes;
using Protos.OS.AoiSystem;
using Protos.OS.MetaOS;
using Protos.OS.Timezone;
using Hypervisor.Core.Enums;
using Direction = Hypervisor.Core.Enums.Direction;
using Policy = Hypervisor.Core.Enums.Policy;
using SystemControlType = Protos.OS.MetaOS.SystemControlType;
using UFWCtrlType = Protos.OS.AoiSystem.UFWCtrlType;
using AoiErrorCode = Protos.AoiCommon.AoiErrorCode;

namespace Hypervisor.Infrastructure.Services;

public class SystemOperateService : ISystemOperateService
{
    private readonly IRemoteCallProvider callProvider;

    public SystemOperateService(IServiceProvider provider)
    {
        // GetRequiredKeyedService throws InvalidOperationException when nothing is registered
        // under the "AOI" key, so construction fails instead of the first call.
        callProvider = provider.GetRequiredKeyedService<IRemoteCallProvider>("AOI");
    }

    /// <summary>
    /// Hibernate, reboot, shutdown and sleep all go to the same SystemCtrl offset and differ only
    /// in CtrlType. The reply's success flag and message are handed back as they arrive.
    /// </summary>
    public async Task<(bool, string)> HibernateAsync()
    {
        var result = await callProvider
            .Request<SystemCtrlInput, SystemCtrlOutput>(AoiIdGroups.FunctionCollention.SystemOperate,
                SystemOperateOffset.SystemCtrl, new SystemCtrlInput { CtrlType = SystemControlType.Hibernate }, 2000);
        return (result.IsSuccessful, result.Message);
    }

    public async Task<(bool, string)> SetNtpServer(string timeZone, string ntpServer)
    {
        // Enum.TryParse matches member names case-sensitively and also accepts numeric strings, so
        // "3" parses even when no member has that value. A null or unmatched name returns (false,
        // "timeZone error") without contacting the remote side.
        if (!System.Enum.TryParse<Protos.OS.Timezone.TimeZone>(timeZone, out var timeZoneValue))
        {
            return (false, "timeZone error");
        }

        var result = await callProvider
            .Request<SystemNtpInput, SystemNtpOutput>(AoiIdGroups.FunctionCollention.SystemOperate,
                SystemOperateOffset.SystemNtp, new SystemNtpInput { Ntp = new NTPConfig { Timezone = timeZoneValue, Server = ntpServer } }, 2000);
        return (result.IsSuccessful, result.Message);
    }

    public async Task<(bool, string)> SetSystemTime(string timeZone, DateTime date)
    {
        if (!System.Enum.TryParse<Protos.OS.Timezone.TimeZone>(timeZone, out var timeZoneValue))
        {
            return (false, "timeZone error");
        }

        // Timestamp.FromDateTimeOffset gets date through the implicit DateTime-to-DateTimeOffset
        // conversion. That conversion treats a Utc date as offset zero and a Local or Unspecified
        // date as local time, so the instant sent depends on date.Kind.
        var result = await callProvider
            .Request<SystemTimeInput, SystemTimeOutput>(AoiIdGroups.FunctionCollention.SystemOperate,
                SystemOperateOffset.SystemTimeSet, new SystemTimeInput { Timezone = new TimeZoneConfig { Timezone = timeZoneValue, Date = Timestamp.FromDateTimeOffset(date) } }, 2000);
        return (result.IsSuccessful, result.Message);
    }

    public async Task<(bool, string)> RebootAsync()
    {
        var result = await callProvider
            .Request<SystemCtrlInput, SystemCtrlOutput>(AoiIdGroups.FunctionCollention.SystemOperate,
                SystemOperateOffset.SystemCtrl, new SystemCtrlInput { CtrlType = SystemControlType.Reboot }, 2000);
        return (result.IsSuccessful, result.Message);
    }

    public async Task<(bool, string)> ShutdownAsync()
    {
        var result = await callProvider
            .Request<SystemCtrlInput, SystemCtrlOutput>(AoiIdGroups.FunctionCollention.SystemOperate,
                SystemOperateOffset.SystemCtrl, new SystemCtrlInput { CtrlType = SystemControlType.Shutdown }, 2000);
        return (result.IsSuccessful, result.Message);
    }

    public async Task<(bool, string)> SleepAsync()
    {
        var result = await callProvider
            .Request<SystemCtrlInput, SystemCtrlOutput>(AoiIdGroups.FunctionCollention.SystemOperate,
                SystemOperateOffset.SystemCtrl, new SystemCtrlInput { CtrlType = SystemControlType.Sleep }, 2000);
        return (result.IsSuccessful, result.Message);
    }

    /// <summary>
    /// Returns (request succeeded, firewall active per the reply). The second value comes from
    /// UfwStatus whether or not the error code is Success.
    /// </summary>
    public async Task<(bool, bool)> UFWEnableAsync(bool enable)
    {
        SystemUFWCtrlOutput result = await callProvider
            .Request<SystemUFWCtrlInput, SystemUFWCtrlOutput>(
                AoiIdGroups.FunctionCollention.SystemOperate,
                SystemOperateOffset.SystemUfwctrl,
                new SystemUFWCtrlInput { 
                    UFWCtrlType = enable ? UFWCtrlType.SystemUfwctrlTypeUfwenable : UFWCtrlType.SystemUfwctrlTypeUfwdisable
                },
                5000);
        return (result.AoiErrorCode == AoiErrorCode.Success, result.UfwStatus == UFWStatus.Active);
    }

    public async Task<bool> UFWStatusAsync()
    {
        SystemUFWCtrlOutput result = await callProvider
            .Request<SystemUFWCtrlInput, SystemUFWCtrlOutput>(
                AoiIdGroups.FunctionCollention.SystemOperate,
                SystemOperateOffset.SystemUfwctrl,
                new SystemUFWCtrlInput { 
                    UFWCtrlType = UFWCtrlType.SystemUfwctrlTypeStatus
                },
                2000);
         // Only UfwStatus is read, so any reply whose status is not Active gives false, including
         // one that carries an error code.
         return result.UfwStatus == UFWStatus.Active;
    }

    public async Task<bool> UFWDelAsync(List<long> idList)
    {
        // The collection initializer adds every id from idList to the repeated Id field; an empty
        // list sends a request with no ids.
        AoiComOutput result = await callProvider
            .Request<SystemUFWDeleteInput,AoiComOutput>(
                AoiIdGroups.FunctionCollention.SystemOperate,
                SystemOperateOffset.SystemUfwdelete,
                new SystemUFWDeleteInput { Id = { idList } }, 2000);
         return result.AoiErrorCode == AoiErrorCode.Success;
    }

    public async Task<bool> UFWAddAsync(Core.Enums.UFWProtocol uFWProtocol,
        List<string> ports,
        Direction direction,
        Policy policy,
        List<string> sourceIps,
        string description
        )
    {
        // These casts keep the numeric value, so Core.Enums.UFWProtocol, Direction and Policy must
        // share their numbers with the protobuf enums.
        Protos.OS.AoiSystem.UFWProtocol uFWProtocolCode = (Protos.OS.AoiSystem.UFWProtocol)uFWProtocol;
        // Id is fixed at 1 here. A null sourceIps becomes an empty list and a null description an
        // empty string, because the protobuf repeated and string fields do not take null.
        AoiComOutput result = await callProvider
            .Request<SystemUFWAddInput, AoiComOutput>(
                AoiIdGroups.FunctionCollention.SystemOperate,
                SystemOperateOffset.SystemUfwadd,
                new SystemUFWAddInput { 
                    UfwRule = new Protos.OS.AoiSystem.UFWRule
                    {
                        Id = 1,
                        UFWProtocol = uFWProtocolCode,
                        Ports = { ports },
                        Direction = (Protos.OS.AoiSystem.Direction)direction,
                        Policy = (Protos.OS.AoiSystem.Policy)policy,
                        SourceIps = { sourceIps ?? new List<string>() },
                        Description = description ?? ""
                    }
                },
                2000);
        return result.AoiErrorCode == AoiErrorCode.Success;
    }

    public async Task<bool> UFWEditAsync(int id,
        Core.Enums.UFWProtocol uFWProtocol,
        List<string> ports,
        Direction direction,
        Policy policy,
        List<string> sourceIps,
        string description)
    {
        // Builds the same rule shape as UFWAddAsync, but the caller's id selects the rule to
        // change.
        SystemUFWEditInput input = new()
        {
            UfwRule = new Protos.OS.AoiSystem.UFWRule
            {
                Id = id,
                UFWProtocol = (Protos.OS.AoiSystem.UFWProtocol)uFWProtocol,
                Ports = {ports},
                Direction = (Protos.OS.AoiSystem.Direction)direction,
                Policy = (Protos.OS.AoiSystem.Policy)policy,
                SourceIps = { sourceIps ?? new List<string>() },
                Description = description ?? ""
            }
            
        };
        AoiComOutput result = await callProvider
            .Request<SystemUFWEditInput, AoiComOutput>(
                AoiIdGroups.FunctionCollention.SystemOperate,
                SystemOperateOffset.SystemUfwedit,
                input,
                2000);
        return result.AoiErrorCode == AoiErrorCode.Success;
    }

    public async Task<Core.Models.SystemUFWListOutput> UFWQueryAsync(Core.Models.SystemUFWListInput input)
    {
        // Null filters default to the All members. The ??= writes them into the caller's input
        // object, so that object comes back with these values filled in.
        input.UFWProtocol ??= Core.Enums.UFWProtocol.UFWProtocol_ALL;
        input.Direction ??= Direction.Direction_All;
        input.Policy ??= Policy.Policy_All;
        // Start and end times go through new DateTimeOffset(DateTime), which reads a Local or
        // Unspecified value as local time, and then to Unix seconds. For example, a Utc StartTime
        // one minute past the Unix epoch becomes 60, and a missing bound is sent as 0.
        Protos.OS.AoiSystem.SystemUFWListInput systemUFWListInput = new Protos.OS.AoiSystem.SystemUFWListInput()
        {
            UFWProtocol = (Protos.OS.AoiSystem.UFWProtocol)input.UFWProtocol.Value,
            Direction = (Protos.OS.AoiSystem.Direction)input.Direction.Value,
            Policy = (Protos.OS.AoiSystem.Policy)input.Policy.Value,
            UpdatedStart = input.StartTime!=null? new DateTimeOffset((DateTime)input.StartTime).ToUnixTimeSeconds() : 0,
            UpdatedEnd = input.EndTime != null? new DateTimeOffset((DateTime)input.EndTime).ToUnixTimeSeconds() : 0,
            PagNumber = input.PageNumber,
            PagSize = input.PageSize
        };
        // Ports are copied only when given; otherwise the repeated field stays empty.
        if (input.Ports != null )
        {
            systemUFWListInput.Ports.Add(input.Ports);
        }

        Protos.OS.AoiSystem.SystemUFWListOutput result = await callProvider
            .Request<Protos.OS.AoiSystem.SystemUFWListInput, Protos.OS.AoiSystem.SystemUFWListOutput>(
                AoiIdGroups.FunctionCollention.SystemOperate,
                SystemOperateOffset.SystemUfwsearch,
                systemUFWListInput,
                2000);
        // Reply rules are mapped back by numeric enum casts, and UpdatedAt, held in Unix seconds,
        // becomes a local DateTime. PresetRule fills the model's PreseRule.
        return new Core.Models.SystemUFWListOutput
        {
            Total = result.Total,
            UfwRule = result.UfwRule.Select(r => new Core.Models.UFWRule
            {
                Id = r.Id,
                UFWProtocol = (Core.Enums.UFWProtocol)r.UFWProtocol,
                Direction = (Direction)r.Direction,
                Policy = (Policy)r.Policy,
                Description = r.Description,
                UpdatedAt = DateTimeOffset.FromUnixTimeSeconds(r.UpdatedAt).LocalDateTime,
                DefaultRule = r.DefaultRule,
                Port = r.Port,
                SourceIp = r.SourceIp,
                PreseRule = r.PresetRule
            }).ToList()
        };
    }

    /// <summary>
    /// The firewall rules are written to the host's export file; the reply says whether that
    /// succeeded.
    /// </summary>
    public async Task<bool> UFWExport()
    {
        // Only the reply type is given and no input message is passed. This call and UFWImport
        // pass 5000 where most other calls pass 2000.
        AoiComOutput result = await callProvider
            .Request<AoiComOutput>(AoiIdGroups.FunctionCollention.SystemOperate, SystemOperateOffset.SystemUfwexport, 5000);
        return result.AoiErrorCode == AoiErrorCode.Success;
    }

    /// <summary>
    /// The firewall rules are replaced by those of the host's export file.
    /// </summary>
    public async Task<bool> UFWImport()
    {
        AoiComOutput result = await callProvider
            .Request<AoiComOutput>(AoiIdGroups.FunctionCollention.SystemOperate, SystemOperateOffset.SystemUfwimport, 5000);
        return result.AoiErrorCode == AoiErrorCode.Success;
    }

    /// <summary>
    /// No flag reads whether the host answers ping; one flag sets it. Returns (request
    /// succeeded, ping enabled afterwards).
    /// </summary>
    public async Task<(bool, bool)> PingOperate(params bool[] operate)
    {
        // Set is true whenever any flag is passed, and Enable takes the first flag. PingOperate()
        // sends Set=false, Enable=false, while PingOperate(false) sends Set=true, Enable=false;
        // flags after the first are ignored.
        var result = await callProvider
            .Request<SystemPingInput, SystemPingOutput>(AoiIdGroups.FunctionCollention.SystemOperate,
                SystemOperateOffset.SystemPing, new SystemPingInput { Set = operate.Length > 0, Enable = operate.Length > 0 && operate[0] }, 2000);
        return (result.IsSuccessful, result.Enabled);
    }
}
