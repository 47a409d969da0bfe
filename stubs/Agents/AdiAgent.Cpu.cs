// Stand-in for the ADI agent's CPU functions: model, frequency, count, load and temperature read from this
// machine; the real-time (isolated) cores held in memory, a change of them waiting for a restart. Core 0 stays with
// the host, the others may be isolated.
using Protos.OS.Cpu;

namespace Acp.Stubs.Agents;

public partial class AdiAgent
{
    private readonly HashSet<int> _cpuRealCores = new();
    private readonly Dictionary<string, (long Idle, long Total, double Load)> _cpuLastStat = new();

    [Handlers]
    private void CpuHandlers()
    {
        On(AdiIdGroups.FunctionCollention.Cpu, AdiOffset.CpuOffset.GetCpuInfo, () =>
        {
            var info = new GetCpuInfoOutput
            {
                ModelName = CpuInfoValue("model name") ?? System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(),
                Frequency = CpuInfoValue("cpu MHz") is { } mhz ? $"{mhz} MHz" : string.Empty,
                Count = Environment.ProcessorCount,
                Temperature = CpuTemperature() ?? 0,
                Load = CpuLoad("cpu"),
            };
            CheckAlarms();
            return info;
        });
        On(AdiIdGroups.FunctionCollention.Cpu, AdiOffset.CpuOffset.GetCpuCoreList, () =>
        {
            var output = new GetCpuCoreListOutput();
            lock (_cpuRealCores)
            {
                for (var id = 0; id < Environment.ProcessorCount; id++)
                {
                    output.CpuCoreList.Add(new CpuCoreInfo { CpuId = id, IsRealCore = _cpuRealCores.Contains(id), Load = CpuLoad($"cpu{id}") });
                }
            }
            return output;
        });
        OnBool<SetRealCpuInput>(AdiIdGroups.FunctionCollention.Cpu, AdiOffset.CpuOffset.SetRealCpu, input =>
        {
            var isolation = CpuIsolationState();
            if (input.IsolatedCpus.Count > isolation.MaxIsolatedCpus || input.IsolatedCpus.Any(id => !isolation.AvailableCpus.Contains(id)))
            {
                return false;
            }
            lock (_cpuRealCores)
            {
                _cpuRealCores.Clear();
                _cpuRealCores.UnionWith(input.IsolatedCpus);
            }
            AddWaitRestart(Protos.OS.AdiSystem.RestartType.CpuIsolate);
            return true;
        });
        On(AdiIdGroups.FunctionCollention.Cpu, AdiOffset.CpuOffset.CpuIsolation, CpuIsolationState);
    }

    private static CpuIsolationOutput CpuIsolationState()
    {
        var count = Environment.ProcessorCount;
        var output = new CpuIsolationOutput { TotalCpu = count, MaxIsolatedCpus = count - 1 };
        output.AvailableCpus.AddRange(Enumerable.Range(1, count - 1));
        output.UnSupportedCpus.Add(0);
        return output;
    }

    private static string? CpuInfoValue(string key)
    {
        if (!File.Exists("/proc/cpuinfo"))
        {
            return null;
        }
        return File.ReadLines("/proc/cpuinfo")
            .Select(line => line.Split(':', 2))
            .FirstOrDefault(parts => parts.Length == 2 && parts[0].Trim() == key)?[1].Trim();
    }

    /// <summary>
    /// The load in percent of a /proc/stat line ("cpu" or "cpuN") since the last reading of it; a reading less than
    /// ten ticks after the last gives the last load again.
    /// </summary>
    private double CpuLoad(string name)
    {
        var line = File.Exists("/proc/stat") ? File.ReadLines("/proc/stat").FirstOrDefault(l => l.StartsWith(name + " ")) : null;
        if (line == null)
        {
            return 0;
        }
        var values = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(long.Parse).ToArray();
        var idle = values[3] + (values.Length > 4 ? values[4] : 0);
        var total = values.Sum();
        lock (_cpuLastStat)
        {
            _cpuLastStat.TryGetValue(name, out var last);
            var elapsed = total - last.Total;
            if (elapsed < 10)
            {
                return last.Load;
            }
            var load = Math.Round(100.0 * (elapsed - (idle - last.Idle)) / elapsed, 2);
            _cpuLastStat[name] = (idle, total, load);
            return load;
        }
    }

    /// <summary>The first thermal zone's temperature in °C, or null where the machine has none.</summary>
    private static double? CpuTemperature()
    {
        var zone = Directory.Exists("/sys/class/thermal")
            ? Directory.GetDirectories("/sys/class/thermal", "thermal_zone*").Order().Select(d => Path.Combine(d, "temp")).FirstOrDefault(File.Exists)
            : null;
        return zone != null && double.TryParse(File.ReadAllText(zone).Trim(), out var milli) ? milli / 1000 : null;
    }
}
