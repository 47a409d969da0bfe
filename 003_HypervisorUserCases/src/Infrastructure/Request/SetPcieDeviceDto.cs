namespace Hypervisor.UserCases.Infrastructure.Request
{
    /// <summary>
    /// Request item setting the passthrough of one PCIe device by key.
    /// </summary>
    public class SetPcieDeviceDto
    {
        public string Key { get; set; }

        public bool IsPassthrough { get; set; }
    }
}
