/*
 * One core reported by the CPU service: its id, real-core flag and load.
 */
namespace Hypervisor.Core.Models
{
    public class CpuCore
    {
        public int CpuId { get; set; }
        public bool IsRealCore { get; set; }
        public double Load { get; set; }
    }
}
