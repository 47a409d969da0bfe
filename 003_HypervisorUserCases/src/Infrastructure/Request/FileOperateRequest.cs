using Hypervisor.Core.Enums;
using Hypervisor.Core.Models;

namespace Hypervisor.UserCases.Infrastructure.Request
{
    /// <summary>
    /// Request body for one file operation on the given paths; a text left out is sent empty.
    /// </summary>
    public class FileOperateRequest
    {
        public FileOperateType Operate { get; set; }

        public FileType FileType { get; set; }

        public string? Permission { get; set; } = "";

        public bool Recursive { get; set; }

        public List<string>? SourcePath { get; set; }

        public string? TargetPath { get; set; } = "";

        public string? UserName { get; set; } = "";

        public string? Owner { get; set; } = "";
    }
}
