namespace Hypervisor.Core.Models
{
    public enum DesktopCtrl
    {
        /// <summary>
        /// Zero is the default value, so an unset control field reads as Undefine.
        /// </summary>
        Undefine = 0,
        Start = 1,
        Restart = 2,
        Shutdown = 3
    }
}
