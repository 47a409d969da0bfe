/*
 * SignalR payload that carries one file path for update status.
 */
namespace MetaHypervisor.Models.SignalR
{
    public class FileUpdateStatus
    {
        public string FilePath { get; set; }
    }
}
