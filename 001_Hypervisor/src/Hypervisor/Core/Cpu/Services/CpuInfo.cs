/*
 * Plain holder for CPU details (model, frequency text, count, temperature and load) that
 * CpuServiceManager.GetCpuInfoAsync passes on from the CPU service.
 */
namespace Hypervisor.Core.Cpu.Services
{
    public class CpuInfo
    {
        public string ModelName { get; set; } = string.Empty;
        public string Frequency { get; set; } = string.Empty;
        public int Count { get; set; }
        public double Temperature { get; set; }
        public double Load { get; set; }
    }
}
