// Stand-in for the ADI agent's memory functions: total and use read from this machine (/proc/meminfo, in MiB);
// the split between the real-time and the non-real-time domain held in memory, a change of it waiting for a restart.
using Protos.OS.Memory;

namespace Acp.Stubs.Agents;

public partial class AdiAgent
{
    /// <summary>The real-time size set; null while the initial configuration holds.</summary>
    private int? _memRealSize;

    [Handlers]
    private void MemoryHandlers()
    {
        On(AdiIdGroups.FunctionCollention.Memory, AdiOffset.MemoryOffset.GetMemoryInfo, () =>
        {
            var (total, available) = MemInfo();
            var info = new GetMemoryInfoOutput { Type = "DDR4", TotalSize = (ulong)total, UsedSize = total - available };
            CheckAlarms();
            return info;
        });
        On(AdiIdGroups.FunctionCollention.Memory, AdiOffset.MemoryOffset.GetDomainDefault, () =>
        {
            var (realMin, realDefault, nonRealMin) = MemLimits(MemInfo().Total);
            return new GetDomainMemoryDefaultValueOutput { RelaMemoryMin = realMin, RelaMemoryDefault = realDefault, NotRelaMemoryMin = nonRealMin };
        });
        OnBool<SetRealMemoryInput>(AdiIdGroups.FunctionCollention.Memory, AdiOffset.MemoryOffset.SetRealMemory, input =>
        {
            var total = MemInfo().Total;
            var (realMin, _, nonRealMin) = MemLimits(total);
            if (input.Size < realMin || input.Size > total - nonRealMin)
            {
                return false;
            }
            _memRealSize = input.Size;
            AddWaitRestart(Protos.OS.AdiSystem.RestartType.RealMenoryUpdate);
            return true;
        });
        On(AdiIdGroups.FunctionCollention.Memory, AdiOffset.MemoryOffset.GetDomainMenory, () =>
        {
            var total = MemInfo().Total;
            var (realMin, realDefault, nonRealMin) = MemLimits(total);
            var real = _memRealSize ?? realDefault;
            return new GetDomainMenoryOutput
            {
                MemoryConfigType = _memRealSize == null ? MemoryConfigType.InitConfig : MemoryConfigType.CustomConfig,
                RelaMemory = real,
                NotRelaMemory = total - real,
                RelaMemoryMin = realMin,
                NotRelaMemoryMin = nonRealMin,
            };
        });
        OnBool(AdiIdGroups.FunctionCollention.Memory, AdiOffset.MemoryOffset.SetInitConfig, () =>
        {
            _memRealSize = null;
            AddWaitRestart(Protos.OS.AdiSystem.RestartType.RealMenoryUpdate);
            return true;
        });
    }

    /// <summary>Real-time minimum and default an eighth and a quarter of the memory; the non-real-time minimum a quarter.</summary>
    private static (int RealMin, int RealDefault, int NonRealMin) MemLimits(int total) => (total / 8, total / 4, total / 4);

    /// <summary>MemTotal and MemAvailable in MiB.</summary>
    private static (int Total, int Available) MemInfo()
    {
        var values = File.ReadLines("/proc/meminfo")
            .Select(line => line.Split(':', 2))
            .ToDictionary(parts => parts[0], parts => long.Parse(parts[1].Trim().Split(' ')[0]) / 1024);
        return ((int)values["MemTotal"], (int)values.GetValueOrDefault("MemAvailable", values["MemFree"]));
    }

    private static double MemoryUsage()
    {
        var (total, available) = MemInfo();
        return Math.Round(100.0 * (total - available) / total, 2);
    }
}
