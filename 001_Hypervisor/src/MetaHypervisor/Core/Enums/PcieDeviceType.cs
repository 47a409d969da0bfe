namespace MetaHypervisor.Core.Enums
{
    /// <summary>
    /// Explicit int values keep stored settings stable if members are reordered.
    /// </summary>
    public enum IpSettingMode : int
    {
        Auto = 0,
        Manual = 1,
        Disabled = 2,
    }
    /// <summary>
    /// Zero is Unknown here; see NetworkCardStatus for the different numbering.
    /// </summary>
    public enum NetworkCardState
    {
        Unknown = 0,
        NoCarrier = 1,
        Normal = 2,
        Looking = 3,
        Abnormal =4,
        Passhrough=5,
        EtherCat=6
    }
}
