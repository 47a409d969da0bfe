/*
 * Properties of one file-system entry: path and type, size, owner, group, permission text, and
 * separate creation, modification and access times.
 */
using Hypervisor.Core.Enums;

namespace Hypervisor.Core.Models
{
    public class FileProprty
    {
        public string? Path { get; set; }
        public FileType FileType { get; set; }
        public ulong Size { get; set; }
        public string? Owner { get; set; }
        public string? Group { get; set; }
        public string? Permissions { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime ModifiedTime { get; set; }
        public DateTime AccessedTime { get; set; }
    }
}
