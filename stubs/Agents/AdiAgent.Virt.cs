// Stand-in for the ADI agent's virtual machine monitor: the non-real-time domain as the virtual machine, with the
// cores not held as real-time, the memory left beside the real-time domain (KiB) and the root file system (bytes).
using Enums.Action;
using Protos.Services.MonitorVirt;

namespace Acp.Stubs.Agents;

public partial class AdiAgent
{
    [Handlers]
    private void VirtHandlers()
    {
        On<MonitorRequest, MonitorResponse>(AdiIdGroups.FunctionCollention.VirtualMachine, AdiOffset.VirtualMachineOffset.MonitorMachine, request =>
        {
            if (request.Action != ActionType.TypeQuery || request.StartTimestamp > request.EndTimestamp)
            {
                return new MonitorResponse { ErrorCode = ErrCode.Failed };
            }
            int realCores;
            lock (_cpuRealCores)
            {
                realCores = _cpuRealCores.Count;
            }
            var (total, available) = MemInfo();
            var real = _memRealSize ?? MemLimits(total).RealDefault;
            var drive = new DriveInfo("/");
            var response = new MonitorResponse { ErrorCode = ErrCode.Success };
            response.CpuUsage.Add(new VmCpuUsage { CpuCount = Environment.ProcessorCount - realCores, CpuUsed = CpuLoad("cpu") });
            response.MemoryUsage.Add(new VmMemoryUsage { Total = (ulong)(total - real) * 1024, Used = (ulong)Math.Max(0, total - available) * 1024 });
            response.DiskUsage.Add(new VmDiskUsage { Capacity = (ulong)drive.TotalSize, Allocation = (ulong)(drive.TotalSize - drive.TotalFreeSpace) });
            return response;
        });
    }
}
