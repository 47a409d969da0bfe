namespace Hypervisor.UserCases.Infrastructure.Request
{
    /// <summary>
    /// Request item marking one CPU core, by id, as real-time or not.
    /// </summary>
    public class CpuGrupRequestDto
    {
        public string Id { get; set; }

        public bool IsRt { get; set; }
    }
}
