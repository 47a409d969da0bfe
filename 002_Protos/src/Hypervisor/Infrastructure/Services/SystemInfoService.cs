/*
 * Wraps system-level remote calls behind ISystemInfoService, using two keyed remote-call
 * providers: the "AOI" one for users, passwords, time, host info, AOI functions and software
 * versions, and the "ADI" one for hardware functions, virtualization type, pending restarts and
 * sos reports. Each method sends one request with the SystemInfo function-collection id plus a
 * per-operation offset, then maps the protobuf reply into a Hypervisor.Core model, enum or tuple.
 * Enum replies are translated by exhaustive switches that throw ArgumentOutOfRangeException on any
 * unlisted value, so one unknown item fails the whole call. The time-zone list is built locally,
 * and two operations throw NotSupportedException.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Enums.Action;
using Enums.Errors;
using Google.Protobuf.WellKnownTypes;
using Hypervisor.Core.Common.Exceptions;
using Hypervisor.Core.Enums;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.Infrastructure.RemoteServiceCall;
using Microsoft.Extensions.DependencyInjection;
using Protos;
using Protos.AoiCommon;
using Protos.OS.AdiSystem;
using Protos.OS.AoiSystem;
using Protos.OS.Timezone;
using Protos.Services.Sosreport;
using System;
using AdiSystemFunction = Protos.OS.AdiSystem.AdiSystemFunction;
using AoiSystemFunction = Protos.OS.AoiSystem.AoiSystemFunction;
using SystemFunction = Hypervisor.Core.Enums.SystemFunction;
using TimeZone = Protos.OS.Timezone.TimeZone;
using AoiErrorCode = Protos.AoiCommon.AoiErrorCode;
using Enum = System.Enum;
// ReSharper disable UnusedMemberInSuper.Global

namespace Hypervisor.Infrastructure.Services;

/// <summary>
/// Holds no state beyond the two providers resolved at construction, so its methods have no
/// required call order.
/// </summary>
internal class SystemInfoService : ISystemInfoService
{
    /// <summary>
    /// Provider for the AOI side; every AoiIdGroups/AoiOffset request here goes through it.
    /// </summary>
    private readonly IRemoteCallProvider callProvider;
    /// <summary>
    /// Provider for the ADI side; every AdiIdGroups/AdiOffset request here goes through it.
    /// </summary>
    private readonly IRemoteCallProvider adiCallProvider;

    /// <summary>
    /// GetRequiredKeyedService throws if either key is not registered, so the service cannot be
    /// built without both providers.
    /// </summary>
    public SystemInfoService(IServiceProvider provider)
    {
        callProvider = provider.GetRequiredKeyedService<IRemoteCallProvider>("AOI");
        adiCallProvider = provider.GetRequiredKeyedService<IRemoteCallProvider>("ADI");
    }

    /// <summary>
    /// The bool result comes straight from the provider's Request with no local check.
    /// </summary>
    public Task<bool> CheckUserPassword(string name, string pwd)
    {
        return callProvider.Request<CheckUserPasswordInput>(
            AoiIdGroups.FunctionCollention.SystemInfo,
            AoiOffset.AoiSystemInfoOffset.CheckUser, new CheckUserPasswordInput
            {
                UserName = name, Password = pwd
            });
    }

    public async Task<TimeInfo> GetSystemTime()
    {
        var response =
            await callProvider.Request<SystemTimeInfo>(AoiIdGroups.FunctionCollention.SystemInfo,
                AoiOffset.AoiSystemInfoOffset.GetSystemTime);
        // DateTime.Parse uses the current culture and throws FormatException if the Date string
        // cannot be parsed; the time zone is returned as the ToString of the reply's nested
        // Timezone value.
        return new TimeInfo
        {
            TimeZone = response.Timezone.Timezone.ToString(), Date = DateTime.Parse(response.Date), Ntp = response.Ntp,
            Server = response.Server
        };
    }

    /// <summary>
    /// Built locally with no remote call: every name of the TimeZone enum except Undefine, in the
    /// order Enum.GetNames returns them.
    /// </summary>
    public Task<List<string>> GetTimeZoneList()
    {
        var timeZone = Enum.GetNames(typeof(TimeZone)).ToList();
        timeZone.Remove(TimeZone.Undefine.ToString());
        return Task.FromResult(timeZone);
    }

    public async Task<(List<SystemFunction>, int)> GetFunctionListAsync()
    {
        var response =
            await adiCallProvider.Request<GetAdiFunctionList>(AdiIdGroups.FunctionCollention.SystemInfo,
                AdiOffset.AdiSystemInfoOffset.GetFunctoinList);

        // Items are mapped one by one, duplicates kept; Hidden becomes LoaclIO. The reply's
        // ErrorCode is cast to int and returned next to the list, and is not checked here.
        return (response.SystemFunctionList.ToList().Select(n => n switch
        {
            AdiSystemFunction.Network => SystemFunction.Network,
            AdiSystemFunction.Can => SystemFunction.CAN,
            AdiSystemFunction.SerialPort => SystemFunction.SerialPort,
            AdiSystemFunction.Pcie => SystemFunction.PCIE,
            AdiSystemFunction.VirtualMachine => SystemFunction.VirtualMachine,
            AdiSystemFunction.Cpu => SystemFunction.Cpu,
            AdiSystemFunction.Oled => SystemFunction.OLED,
            AdiSystemFunction.Hidden => SystemFunction.LoaclIO,
            AdiSystemFunction.Alarm => SystemFunction.Alarm,
            _ => throw new ArgumentOutOfRangeException()
        }).ToList(), (int)response.ErrorCode);
    }

    public async Task<SystemInfo> GetSystemInfoAsync()
    {
        // The only request in this class that passes a third argument, 3000.
        var response =
            await callProvider.Request<GetSystemInfoOutput>(AoiIdGroups.FunctionCollention.SystemInfo,
                AoiOffset.AoiSystemInfoOffset.GetSystemInfo, 3000);
        return new SystemInfo
        {
            HostName = response.HostName, MachineType = response.MachineType, SerialNumber = response.SerialNumber,
            StartTime = response.StartTime?.ToDateTime().ToLocalTime()
        };
    }

    /// <summary>
    /// Not async, so the NotSupportedException is thrown at the call itself rather than stored in a
    /// returned task.
    /// </summary>
    public Task SystemServiceStartAsync()
    {
        throw new NotSupportedException();
    }

    public async Task<SystemVirtualType> GetSystemVirtualType()
    {
        var response = await adiCallProvider.Request<GetVirtualizationTypeOutput>(AdiIdGroups.FunctionCollention.SystemInfo,
            AdiOffset.AdiSystemInfoOffset.GetVirtualizationType);

        // Only OneVirtual and TwoVirtual are accepted; any other reply value, including a default,
        // ends in AcpRequestFailedException.
        if (response.VirtualizationType == VirtualizationType.OneVirtual)
            return SystemVirtualType.OneVirtual;

        if (response.VirtualizationType == VirtualizationType.TwoVirtual)
            return SystemVirtualType.TwoVirtual;

        throw new AcpRequestFailedException();
    }

    public async Task<List<SystemFunction>> GetAOIFunctionListAsync()
    {
        var response =
            await callProvider.Request<GetAoiFunctionList>(AoiIdGroups.FunctionCollention.SystemInfo,
                AoiOffset.AoiSystemInfoOffset.GetAoifunctoinList);
        // Hidden and the ADI hardware values cannot occur here; only the five AOI manager values
        // map, and anything else throws.
        return response.SystemFunctionList.ToList().Select(function => function switch
        {
            AoiSystemFunction.DualDomainManager => SystemFunction.DualDomainManager,
            AoiSystemFunction.TimeZoneManager => SystemFunction.TimeZoneManager,
            AoiSystemFunction.FileManager => SystemFunction.FileManager,
            AoiSystemFunction.LogManager => SystemFunction.LogManager,
            AoiSystemFunction.UfwManager => SystemFunction.UfwManager,
            _ => throw new ArgumentOutOfRangeException()
        }).ToList();
    }

    public async Task<List<WaitRestartStatus>> WaitRestartStatusesAsync()
    {
        var response =
            await adiCallProvider.Request<GetWaitRestartOutput>(AdiIdGroups.FunctionCollention.SystemInfo,
                AdiOffset.AdiSystemInfoOffset.GetWaitRestart);
        var list = response.RestartTypeList.ToList();
        // Overload resolution picks the RestartType version of ToStatus, so an unlisted restart
        // type throws and no partial list is returned.
        return list.Select(s => ToStatus(s)).ToList();
    }

    /// <summary>
    /// Declared async, so the NotSupportedException is caught into the returned task and appears
    /// when that task is awaited.
    /// </summary>
    public async Task<(bool Success, int ErrorCode)> SysLicenseVerify()
    {
        throw new NotSupportedException();
    }

    public async Task<(bool Success, List<(int Uid, string UserName)>)> GetUserListAsync()
    {
        var response =
            await callProvider.Request<SystemUserRsp>(AoiIdGroups.FunctionCollention.SystemInfo,
                AoiOffset.AoiSystemInfoOffset.GetSystemUsers);
        var list = new List<(int Uid, string UserName)>();
        // On any non-Success code the user entries are ignored and the same empty list is returned
        // with false.
        if (response.AoiErrorCode == AoiErrorCode.Success)
        {
            foreach (var user in response.Users)
            {
                list.Add((user.Uid, user.Username));
            }

            return (true, list);
        }

        return (false, list);
    }

    public async Task<bool> SosReportAsync()
    {
        // Uses the two-type-parameter Request overload and sends a query action rather than any
        // other action type.
        var response = await adiCallProvider.Request<SosreportRequest, SosreportResponse>(
            AdiIdGroups.FunctionCollention.SystemInfo,
            AdiOffset.AdiSystemInfoOffset.SystemSosReport, new SosreportRequest
            {
                Action = ActionType.TypeQuery
            });
        // True only for ErrOk; every other error code gives false without further detail.
        return response.ErrorCode == Errors.ErrOk;
    }

    /// <summary>
    /// The versions of the OS and of the programs on the machine; the flag is false, with an empty
    /// SoftVersion, when the AOI reports an error.
    /// </summary>
    public async Task<(SoftVersion, bool success)> SoftVersion()
    {
        var response = await callProvider.Request<SoftVersionOutput>(AoiIdGroups.FunctionCollention.SystemInfo,
            AoiOffset.AoiSystemInfoOffset.GetSoftVersion);
        if (response.AoiErrorCode != AoiErrorCode.Success)
            return (new SoftVersion(), false);

        // On success all seven version fields are copied one to one from the reply.
        return (new SoftVersion
        {
            OS = response.OS, HostName = response.HostName, RTE = response.RTE, ACP = response.ACP, ADI = response.ADI, AOI = response.AOI, SF8010 = response.SF8010
        }, true);
    }

    /// <summary>
    /// As with CheckUserPassword, the bool is whatever the provider's Request yields for this
    /// input.
    /// </summary>
    public Task<bool> UpdatePwd(string user, string oldPwd, string newPwd)
    {
        return callProvider.Request<UpdatePasswordInput>(AoiIdGroups.FunctionCollention.SystemInfo,
            AoiOffset.AoiSystemInfoOffset.UpdateUserPassword, new UpdatePasswordInput
            {
                UserName = user, OldPassword = oldPwd, NewPassword = newPwd
            });
    }

    /// <summary>
    /// Same ADI mapping as the inline switch in GetFunctionListAsync, with Hidden giving LoaclIO
    /// and any other value throwing.
    /// </summary>
    static SystemFunction ToStatus(AdiSystemFunction function) => function switch
    {
        AdiSystemFunction.Network => SystemFunction.Network,
        AdiSystemFunction.Can => SystemFunction.CAN,
        AdiSystemFunction.SerialPort => SystemFunction.SerialPort,
        AdiSystemFunction.Pcie => SystemFunction.PCIE,
        AdiSystemFunction.VirtualMachine => SystemFunction.VirtualMachine,
        AdiSystemFunction.Cpu => SystemFunction.Cpu,
        AdiSystemFunction.Oled => SystemFunction.OLED,
        AdiSystemFunction.Hidden => SystemFunction.LoaclIO,
        AdiSystemFunction.Alarm => SystemFunction.Alarm,
        _ => throw new ArgumentOutOfRangeException()
    };

    /// <summary>
    /// Same AOI mapping as the inline switch in GetAOIFunctionListAsync, covering the five manager
    /// values only.
    /// </summary>
    static SystemFunction ToStatus(AoiSystemFunction function) => function switch
    {
        AoiSystemFunction.DualDomainManager => SystemFunction.DualDomainManager,
        AoiSystemFunction.TimeZoneManager => SystemFunction.TimeZoneManager,
        AoiSystemFunction.FileManager => SystemFunction.FileManager,
        AoiSystemFunction.LogManager => SystemFunction.LogManager,
        AoiSystemFunction.UfwManager => SystemFunction.UfwManager,
        _ => throw new ArgumentOutOfRangeException()
    };

    /// <summary>
    /// Maps the four known ADI restart reasons to WaitRestartStatus; for example PciedviceLoss
    /// gives PCIEDeviceLose, and any value not listed throws ArgumentOutOfRangeException.
    /// </summary>
    static WaitRestartStatus ToStatus(RestartType type) => type switch
    {
        RestartType.RealMenoryUpdate => WaitRestartStatus.RealMenoryUpdate,
        RestartType.PciestatusUpdate => WaitRestartStatus.PCIEStatusUpdate,
        RestartType.PciedviceLoss => WaitRestartStatus.PCIEDeviceLose,
        RestartType.CpuIsolate => WaitRestartStatus.CpuIsolate,
        _ => throw new ArgumentOutOfRangeException()
    };
}
