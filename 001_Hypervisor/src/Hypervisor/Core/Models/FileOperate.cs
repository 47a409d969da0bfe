/*
 * Describes one file operation request: the operation type, one or more source paths, an optional
 * target path, and the file type, user, permission, owner and recursive flag it applies with.
 */
using Hypervisor.Core.Enums;

namespace Hypervisor.Core.Models
{
    public class FileOperate
    {
        public Enums.FileOperateType FileOperateType { get; set; }
        public List<string>? SourcePath { get; set; }

        public string? TargetPath { get; set; }
        public FileType FileType { get; set; }
        public string? UserName { get; set; }
        public string? Permission { get; set; }
        public bool Recursive { get; set; }
        public string? Owner { get; set; }
    }
}
