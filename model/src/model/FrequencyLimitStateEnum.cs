using util;

namespace model
{
    /// <summary>
    /// 频率限制状态
    /// </summary>
    public enum FrequencyLimitStateEnum
    {
        /// <summary>
        /// 无限频
        /// </summary>
        [LocalDescription(ResourceKey = "FrequencyLimitState_0")]
        无限频 = 0,
        /// <summary>
        /// 降频_Iac限频
        /// </summary>
        [LocalDescription(ResourceKey = "FrequencyLimitState_1")]
        降频_Iac限频 = 1,
        /// <summary>
        /// 降频_压比限频
        /// </summary>
        [LocalDescription(ResourceKey = "FrequencyLimitState_2")]
        降频_压比限频 = 2,
        /// <summary>
        /// 降频_高压限频
        /// </summary>
        [LocalDescription(ResourceKey = "FrequencyLimitState_3")]
        降频_高压限频 = 3,
        /// <summary>
        /// 降频_Idc1限频
        /// </summary>
        [LocalDescription(ResourceKey = "FrequencyLimitState_4")]
        降频_Idc1限频 = 4,
        /// <summary>
        /// 降频_Idc2限频
        /// </summary>
        [LocalDescription(ResourceKey = "FrequencyLimitState_5")]
        降频_Idc2限频 = 5,
        /// <summary>
        /// 降频_NTC限频
        /// </summary>
        [LocalDescription(ResourceKey = "FrequencyLimitState_6")]
        降频_NTC限频 = 6,
        /// <summary>
        /// 降频_Tb温度限频
        /// </summary>
        [LocalDescription(ResourceKey = "FrequencyLimitState_7")]
        降频_Tb温度限频 = 7,
        /// <summary>
        /// 降频_Tr温度限频
        /// </summary>
        [LocalDescription(ResourceKey = "FrequencyLimitState_8")]
        降频_Tr温度限频 = 8,
        /// <summary>
        /// 降频_排气限频
        /// </summary>
        [LocalDescription(ResourceKey = "FrequencyLimitState_9")]
        降频_排气限频 = 9,
        /// <summary>
        /// 降频_低压限频
        /// </summary>
        [LocalDescription(ResourceKey = "FrequencyLimitState_10")]
        降频_低压限频 = 10,
        /// <summary>
        /// 降频_母线纹波限频
        /// </summary>
        [LocalDescription(ResourceKey = "FrequencyLimitState_11")]
        降频_母线纹波限频 = 11,
        /// <summary>
        /// 降频_模块差限频
        /// </summary>
        [LocalDescription(ResourceKey = "FrequencyLimitState_12")]
        降频_模块差限频 = 12,
        /// <summary>
        /// 降频_Vdc限频仅三相小多联
        /// </summary>
        [LocalDescription(ResourceKey = "FrequencyLimitState_13")]
        降频_Vdc限频仅三相小多联 = 13,
        /// <summary>
        /// 升频_低压限频
        /// </summary>
        [LocalDescription(ResourceKey = "FrequencyLimitState_14")]
        升频_低压限频 = 14,
        /// <summary>
        /// 升频_高压限频
        /// </summary>
        [LocalDescription(ResourceKey = "FrequencyLimitState_15")]
        升频_高压限频 = 15,
        /// <summary>
        /// 升频_压比限频
        /// </summary>
        [LocalDescription(ResourceKey = "FrequencyLimitState_16")]
        升频_压比限频 = 16,
        /// <summary>
        /// 功率限频
        /// </summary>
        [LocalDescription(ResourceKey = "FrequencyLimitState_17")]
        功率限频 = 17,
    }
}
