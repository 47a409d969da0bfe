/*
 * One listed file-system item: name, type, modification time, permissions, owner and size, all
 * nullable except the time.
 */
namespace Hypervisor.Core.Models
{
    public class FileEntry
    {
        public string? Name { get; set; }
        public string? Type { get; set; }
        public DateTime ModifiedTime { get; set; }
        public string? Permissions { get; set; }
        public double? Size { get; set; }
        public string? Owner { get; set; }
    }
}
