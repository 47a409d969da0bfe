/*
 * Request shape pairing an enable flag with a DesktopCtrl status value.
 */
using System.Xml.Serialization;

namespace Hypervisor.Core.Models
{
    public class DesktopInput
    {
        public bool Enable { get; set; }
        public DesktopCtrl Status { get; set; }
    }
}
