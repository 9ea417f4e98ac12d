using util;

namespace model
{

    /// <summary>
    /// 内机种类类型
    /// </summary>
    public enum IduSerialTypeEnum
    {
        /// <summary>
        /// 常规
        /// </summary>
        [LocalDescription(ResourceKey = "IduSerialType_0")]
        常规 = 0,
        /// <summary>
        /// 高能效
        /// </summary>
        [LocalDescription(ResourceKey = "IduSerialType_1")]
        高能效 = 1,
        /// <summary>
        /// 高静压
        /// </summary>
        [LocalDescription(ResourceKey = "IduSerialType_2")]
        高静压 = 2,
        /// <summary>
        /// Fit轻商版
        /// </summary>
        [LocalDescription(ResourceKey = "IduSerialType_3")]
        Fit_轻商版 = 3,
        /// <summary>
        /// 欧盟
        /// </summary>
        [LocalDescription(ResourceKey = "IduSerialType_4")]
        欧盟版 = 4,
        /// <summary>
        /// 减配版
        /// </summary>
        [LocalDescription(ResourceKey = "IduSerialType_5")]
        减配版 = 5,
        /// <summary>
        /// 低温版_工农业版
        /// </summary>
        [LocalDescription(ResourceKey = "IduSerialType_6")]
        低温版_工农业版 = 6,
        /// <summary>
        /// 一拖N系列
        /// </summary>
        [LocalDescription(ResourceKey = "IduSerialType_7")]
        一拖N系列 = 7,
        /// <summary>
        /// 直流供电内机
        /// </summary>
        [LocalDescription(ResourceKey = "IduSerialType_8")]
        直流供电内机 = 8,
        /// <summary>
        /// 家装系列
        /// </summary>
        [LocalDescription(ResourceKey = "IduSerialType_9")]
        家装系列 = 9
    }
}
