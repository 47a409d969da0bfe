/*
 * Carries one log file's record: an id, its path, a timestamp, the log type as text and a size as
 * an unsigned number.
 */
namespace Hypervisor.Core.Fs.Services
{
    /// <summary>
    /// 日志实体类
    /// </summary>
    public class LogEntry
    {
        public int Id { get; set; }
        public string Path { get; set; }
        public DateTime DateTime { get; set; }
        public string LogType { get; set; }
        public ulong Size { get; set; }
    }
}
