#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.OS.Timezone {

  #region Enums
  /// <summary>
  ///时区枚举
  /// </summary>
  public enum TimeZone {
    /// <summary>
    /// Values are plain ordinals, not UTC offsets; map them to zone IDs by their wire names, which
    /// follow the IANA Region_City form with slashes replaced.
    /// </summary>
    [pbr::OriginalName("Undefine")] Undefine = 0,
    /// <summary>
    /// 美洲
    /// </summary>
    [pbr::OriginalName("America_New_York")] AmericaNewYork = 1,
    /// <summary>
    /// Members are grouped by region, and each new zone takes the next free number so existing
    /// values keep their meaning.
    /// </summary>
    [pbr::OriginalName("America_Los_Angeles")] AmericaLosAngeles = 2,
    [pbr::OriginalName("America_Chicago")] AmericaChicago = 3,
    [pbr::OriginalName("America_Denver")] AmericaDenver = 4,
    /// <summary>
    /// 欧洲
    /// </summary>
    [pbr::OriginalName("Europe_London")] EuropeLondon = 5,
    [pbr::OriginalName("Europe_Berlin")] EuropeBerlin = 6,
    [pbr::OriginalName("Europe_Paris")] EuropeParis = 7,
    [pbr::OriginalName("Europe_Madrid")] EuropeMadrid = 8,
    [pbr::OriginalName("Europe_Rome")] EuropeRome = 9,
    /// <summary>
    /// 亚洲
    /// </summary>
    [pbr::OriginalName("Asia_Tokyo")] AsiaTokyo = 10,
    [pbr::OriginalName("Asia_Shanghai")] AsiaShanghai = 11,
    [pbr::OriginalName("Asia_Hong_Kong")] AsiaHongKong = 12,
    [pbr::OriginalName("Asia_Singapore")] AsiaSingapore = 13,
    [pbr::OriginalName("Asia_Seoul")] AsiaSeoul = 14,
    [pbr::OriginalName("Asia_Kolkata")] AsiaKolkata = 15,
    [pbr::OriginalName("Asia_Bangkok")] AsiaBangkok = 16,
    [pbr::OriginalName("Asia_Jakarta")] AsiaJakarta = 17,
    /// <summary>
    /// 澳洲
    /// </summary>
    [pbr::OriginalName("Australia_Sydney")] AustraliaSydney = 18,
    [pbr::OriginalName("Australia_Melbourne")] AustraliaMelbourne = 19,
    [pbr::OriginalName("Australia_Brisbane")] AustraliaBrisbane = 20,
    /// <summary>
    /// 非洲
    /// </summary>
    [pbr::OriginalName("Africa_Johannesburg")] AfricaJohannesburg = 21,
    [pbr::OriginalName("Africa_Cairo")] AfricaCairo = 22,
    /// <summary>
    /// 南美
    /// </summary>
    [pbr::OriginalName("America_Sao_Paulo")] AmericaSaoPaulo = 23,
    [pbr::OriginalName("America_Buenos_Aires")] AmericaBuenosAires = 24,
  }

  #endregion

}

#endregion Designer generated code
