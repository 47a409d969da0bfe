/*
 * IpSettingMode defaults to Dhcp at zero; NetworkCardState reserves zero for Unknown, so each
 * shared name sits one above NetworkCardStatus.
 */
namespace MetaHypervisor.Core.Enums
{
    public enum IpSettingMode : int
    {
        Dhcp = 0,
        Static = 1,
        Disable = 2,
    }
    public enum NetworkCardState
    {
        Unknown = 0,
        NoCarrier = 1,
        Normal = 2,
        Looking = 3,
        Abnormal =4,
        Passthrough=5,
        EtherCat=6
    }
}
