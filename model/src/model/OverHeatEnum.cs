using util;

namespace model
{
    /// <summary>
    /// Overheat status: 0 is normal, 1 is too high and 2 is too low. Keys follow the values.
    /// </summary>
    public enum OverHeatEnum
    {
        /// <summary>
        /// 正常
        /// </summary>
        [LocalDescription(ResourceKey = "OverHeat_0")]
        正常 = 0,
        /// <summary>
        /// 过高
        /// </summary>
        [LocalDescription(ResourceKey = "OverHeat_1")]
        过高 = 1,
        /// <summary>
        /// 过低
        /// </summary>
        [LocalDescription(ResourceKey = "OverHeat_2")]
        过低 = 2,
    }
}
