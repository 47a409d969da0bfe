/*
 * SignalR payload that carries one file path for extract status.
 */
namespace MetaHypervisor.Models.SignalR
{
    public class FileExtractStatus
    {
        public string FilePath { get; set; }
    }
}
