/*
 * Reads the Linux /proc/stat file to count CPU cores and to return its raw cpu lines.
 */
namespace MetaHypervisor.Helpers
{
    public static class HardwareInfoHelper
    {
        public static int GetCpuCount()
        {
            var lines = File.ReadAllLines("/proc/stat");
            // Counts per-core lines such as cpu0 and cpu1, while the aggregate "cpu " line fails
            // the digit check.
            return lines.Count(line => line.StartsWith("cpu") && line.Length > 3 && char.IsDigit(line[3]));
        }

        public static List<string> GetProcStatContent()
        {
            return File.ReadAllLines("/proc/stat").Where(s => s.StartsWith("cpu")).ToList();
        }
    }
}
