namespace Hypervisor.Core.Models
{
    public enum DesktopCtrl
    {
        /// <summary>
        /// Zero is the default value, so an unset control field reads as DesktopNone.
        /// </summary>
        DesktopNone = 0,
        DesktopStart = 1,
        DesktopRestart = 2,
        DesktopPause = 3
    }
}
