// Stand-in for the ADI device agent (port 504). Each service area registers its functions in its own
// partial-class file, in a method marked [Handlers].
namespace Acp.Stubs.Agents;

public partial class AdiAgent : StandInAgent
{
}
