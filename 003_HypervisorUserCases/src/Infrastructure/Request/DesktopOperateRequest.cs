namespace Hypervisor.UserCases.Infrastructure.Request
{
    /// <summary>
    /// Request body enabling the desktop and naming the operation: "start", "restart" or "shutdown".
    /// </summary>
    public class DesktopOperateRequest
    {
        public bool DesktopEnable { get; set; }

        public string DesktopOperate { get; set; }
    }
}
