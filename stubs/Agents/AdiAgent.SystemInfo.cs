// Stand-in for the ADI agent's system info functions: function list, virtualization type, the reasons that wait for a
// restart, and the SOS report, which writes a summary of this machine to a file in the temp folder and pushes an
// alarm on Diagnosis/AlarmInfoReported.
using System.Net;
using System.Runtime.InteropServices;
using Enums.Action;
using Enums.Errors;
using Google.Protobuf.WellKnownTypes;
using Protos.OS.AdiSystem;
using Protos.OS.Diagnosis;
using Protos.Services.Sosreport;

namespace Acp.Stubs.Agents;

public partial class AdiAgent
{
    private readonly object _sysInfoLock = new();
    private readonly HashSet<RestartType> _sysInfoWaitRestart = new();

    /// <summary>The virtualization type the machine runs (a device setting: two domains, as the desktop needs).</summary>
    public VirtualizationType SysInfoVirtualization { get; set; } = VirtualizationType.TwoVirtual;

    /// <summary>The folder the SOS reports are written to.</summary>
    public string SosReportFolder { get; set; } = Path.Combine(Path.GetTempPath(), "standin-adi", "sosreport");

    /// <summary>Records a change that takes effect at the next restart (for the areas that make such changes).</summary>
    public void AddWaitRestart(RestartType type)
    {
        lock (_sysInfoLock)
        {
            _sysInfoWaitRestart.Add(type);
        }
    }

    [Handlers]
    private void SystemInfoHandlers()
    {
        On(AdiIdGroups.FunctionCollention.SystemInfo, AdiOffset.AdiSystemInfoOffset.GetFunctoinList, () => new GetAdiFunctionList
        {
            SystemFunctionList =
            {
                AdiSystemFunction.Network, AdiSystemFunction.Can, AdiSystemFunction.SerialPort, AdiSystemFunction.Pcie,
                AdiSystemFunction.VirtualMachine, AdiSystemFunction.Cpu, AdiSystemFunction.Oled, AdiSystemFunction.Alarm,
            },
            ErrorCode = Errors.ErrOk,
        });
        On(AdiIdGroups.FunctionCollention.SystemInfo, AdiOffset.AdiSystemInfoOffset.GetVirtualizationType,
            () => new GetVirtualizationTypeOutput { VirtualizationType = SysInfoVirtualization });
        On(AdiIdGroups.FunctionCollention.SystemInfo, AdiOffset.AdiSystemInfoOffset.GetWaitRestart, () =>
        {
            // Read before taking the lock: a passthrough change holds the PCIe lock while it adds a reason.
            var lost = PcieHasLost() ? new[] { RestartType.PciedviceLoss } : [];
            lock (_sysInfoLock)
            {
                return new GetWaitRestartOutput { RestartTypeList = { _sysInfoWaitRestart.Union(lost).OrderBy(t => t) } };
            }
        });
        On<SosreportRequest, SosreportResponse>(AdiIdGroups.FunctionCollention.SystemInfo, AdiOffset.AdiSystemInfoOffset.SystemSosReport, _ =>
        {
            var now = DateTime.Now;
            Directory.CreateDirectory(SosReportFolder);
            var file = Path.Combine(SosReportFolder, $"sosreport-{Dns.GetHostName()}-{now:yyyyMMddHHmmssfff}.txt");
            File.WriteAllLines(file, new[]
            {
                $"host: {Dns.GetHostName()}",
                $"os: {RuntimeInformation.OSDescription}",
                $"time: {now:yyyy-MM-dd HH:mm:ss}",
                $"uptime: {TimeSpan.FromMilliseconds(Environment.TickCount64)}",
                $"processors: {Environment.ProcessorCount}",
                $"memory: {GC.GetGCMemoryInfo().TotalAvailableMemoryBytes} bytes",
            });
            Push(AdiIdGroups.FunctionCollention.Diagnosis, AdiOffset.DiagnosisOffset.AlarmInfoReported, new AlarmInfoReported
            {
                AlarmInfo =
                {
                    new AlarmInfo
                    {
                        AlarmPosition = file, Status = AlarmStatus.Alarm, Type = AlarmType.System,
                        AlarmTime = Timestamp.FromDateTime(now.ToUniversalTime()),
                    },
                },
            });
            return new SosreportResponse { ErrorCode = Errors.ErrOk };
        });
    }
}
