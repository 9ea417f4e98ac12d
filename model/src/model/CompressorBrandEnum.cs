using util;

namespace model
{
    /// <summary>
    /// 压缩机品牌
    /// </summary>
    public enum CompressorBrandEnum
    {
        /// <summary>
        /// 美芝
        /// </summary>
        [LocalDescription(ResourceKey = "CompressorBrand_0")]
        美芝 = 0,
        /// <summary>
        /// 日立
        /// </summary>
        [LocalDescription(ResourceKey = "CompressorBrand_1")]
        日立 = 1,
        /// <summary>
        /// 三菱
        /// </summary>
        [LocalDescription(ResourceKey = "CompressorBrand_2")]
        三菱 =2,
        /// <summary>
        /// 海立
        /// </summary>
        [LocalDescription(ResourceKey = "CompressorBrand_3")]
        海立 =3,

    }
}
