// Stand-in for the ADI and AOI device agents: the in-process registry that AcpClient picks an agent from by port,
// and the sign-in users the agents accept.
namespace Acp.Stubs.Agents;

public static class StandInAgents
{
    public const int AdiPort = 504;
    public const int AoiPort = 505;

    public static AdiAgent Adi { get; } = new();

    public static AoiAgent Aoi { get; } = new();

    /// <summary>
    /// User name to password, the accounts the agents' sign-in check accepts; the host fills it from the
    /// setting "StandIn:Users" (see README).
    /// </summary>
    public static IDictionary<string, string> Users { get; set; } = new Dictionary<string, string>();

    /// <summary>The agent listening on the port, or null when none does.</summary>
    public static StandInAgent? At(int port) => port switch
    {
        AdiPort => Adi,
        AoiPort => Aoi,
        _ => null,
    };
}
