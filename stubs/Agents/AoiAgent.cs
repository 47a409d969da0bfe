// Stand-in for the AOI device agent (port 505). Each service area registers its functions in its own
// partial-class file, in a method marked [Handlers].
namespace Acp.Stubs.Agents;

public partial class AoiAgent : StandInAgent
{
}
