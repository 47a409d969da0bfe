using Google.Protobuf.Reflection;

namespace HiddenNic
{
    /// <summary>
    /// Each value is sent as its integer code, so renumbering a member changes what the other side
    /// reads.
    /// </summary>
    public enum NetworkInterfaceState
    {
        [OriginalName("INTERFACE_INACTIVE")] InterfaceInactive = 0,
        [OriginalName("INTERFACE_ACTIVE")] InterfaceActive = 1,
        [OriginalName("INTERFACE_DISABLED")] InterfaceDisabled = 2
    }
}
