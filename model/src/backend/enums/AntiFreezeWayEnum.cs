using util;

namespace backend.enums
{
    /// <summary>
    /// 防凝霜方式
    /// </summary>
    public enum AntiFreezeWayEnum 
    {
        /// <summary>
        /// 无凝霜
        /// </summary>
        [LocalDescription(ResourceKey = "AntiFreezeWayEnum_0")]
        无凝霜 = 0,
        /// <summary>
        /// 方式1
        /// </summary>
        [LocalDescription(ResourceKey = "AntiFreezeWayEnum_1")]
        方式1,
        /// <summary>
        /// 方式2
        /// </summary>
        [LocalDescription(ResourceKey = "AntiFreezeWayEnum_2")]
        方式2,
        /// <summary>
        /// 方式3
        /// </summary>
        [LocalDescription(ResourceKey = "AntiFreezeWayEnum_3")]
        方式3,
    }
}
