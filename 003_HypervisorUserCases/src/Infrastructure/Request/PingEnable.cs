namespace Hypervisor.UserCases.Infrastructure.Request
{
    /// <summary>
    /// Request body switching the answer to ping on or off.
    /// </summary>
    public class PingEnable
    {
        public bool Status { get; set; }
    }
}
