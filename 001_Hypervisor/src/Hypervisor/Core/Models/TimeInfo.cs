/*
 * System time settings: time zone, current date, NTP flag and server.
 */
namespace Hypervisor.Core.Models
{
    public class TimeInfo
    {
        public string? TimeZone { get; set; }
        public DateTime Date { get; set; }

        public bool Ntp { get; set; }
        public string? Server { get; set; }
    }
}
