/*
 * UFW protocol choices 0 to 3, with UFWProtocol_None as the default.
 */
namespace Hypervisor.Core.Enums;

public enum UFWProtocol
{
    UFWProtocol_None = 0,
    UFWProtocol_ALL,
    UFWProtocol_TCP,
    UFWProtocol_UDP
}
