using util;

namespace model.enums.v6
{
    /// <summary>
    /// 新系列
    /// </summary>
    public enum OduSeriesV6Enum
    {
        #region 单改控RB

        /// <summary>
        /// Only 其它 has a localized label; the other members carry no LocalDescription, so any
        /// lookup that expects one finds nothing for them.
        /// </summary>
        [LocalDescription(ResourceKey = "OduSeriesV6Enum_0")] // 其它
        其它 = 0,

        VC_Pro_Standard = 1, // VCPro标准
        VC_Pro_India = 2, // VCPro印度
        VC_PRO_220V = 3, // VC-PRO220标准
        V6 = 4, // V6
        Vx = 5, // Vx
        V6_220V = 6, // V6-220VAQH
        V6_EU = 7, // V6_EU
        Vi_PRO_top_discharge并联式 = 8, //Vi PRO top_discharge并联式
        V6i_top_discharge = 9, // V6i_top_discharge
        VXi = 10,
        V6i_EU = 11, // V6i_EU
        Vi_PRO_top_discharge独立式 = 12, //Vi PRO top_discharge独立式
        #endregion
    }
}
