namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// One message; MonitorCycle holds the cycle, the last value and the threshold.
/// </summary>
public class MesDto
{
    public Guid Id { get; set; }

    public string Title { get; set; }

    public string EnTitle { get; set; }

    public string MesType { get; set; }

    public string MonitorTarget { get; set; }

    public DateTime? CreateTime { get; set; }

    public DateTime? AlarmTime { get; set; }

    public bool IsRead { get; set; }

    public List<object>? Data { get; set; }

    public List<object> MonitorCycle { get; set; }
}
