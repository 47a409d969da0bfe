/*
 * Holds the listing data of one log file, with Date kept as text and Size as an unsigned 64-bit
 * number.
 */
namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// One log file.
/// </summary>
public class LogInfo
{
    public int Id { get; set; }

    public string Name { get; set; }

    public string Path { get; set; }

    public string Type { get; set; }

    public string Date { get; set; }

    public ulong Size { get; set; }
}
