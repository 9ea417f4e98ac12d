using util;

namespace model
{
    /// <summary>
    /// 0 means never set and is the default; later members take 1 to 3 by position.
    /// </summary>
    public enum IduAddressSetWayEnum
    {
        /// <summary>
        /// 从未设定过
        /// </summary>
        [LocalDescription(ResourceKey = "IduAddressSetWay_0")]
        从未设定过 = 0,
        /// <summary>
        /// 遥控器设定
        /// </summary>
        [LocalDescription(ResourceKey = "IduAddressSetWay_1")]
        遥控器设定,
        /// <summary>
        /// 线控器设定
        /// </summary>
        [LocalDescription(ResourceKey = "IduAddressSetWay_2")]
        线控器设定,
        /// <summary>
        /// 自动寻址设定
        /// </summary>
        [LocalDescription(ResourceKey = "IduAddressSetWay_3")]
        自动寻址设定,

    }
}
