/*
 * Current desktop state: an enable flag plus its DesktopCtrl value.
 */
namespace Hypervisor.Core.Models
{
    public class DesktopStatus
    {
        public bool Enable { get; set; }
        public DesktopCtrl DesktopCtrl { get; set; }
    }
}
