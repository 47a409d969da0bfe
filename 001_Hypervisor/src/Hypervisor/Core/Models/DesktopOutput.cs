/*
 * Result of a desktop operation: a success flag and a message.
 */
namespace Hypervisor.Core.Models
{
    public class DesktopOutput
    {
        public bool IsSuccessful { get; set; }
        public string Message { get; set; }
    }
}
