namespace model
{
    /// <summary>
    /// Interface language codes. Values run 0 to 13 with no gaps; DE has no explicit value and
    /// takes 13 from the one before it. Adding a member before DE would change DE's stored number.
    /// </summary>
    public enum LanguageEnum
    {
        /// <summary>
        /// 简体中文
        /// </summary>
        ZH = 0,
        /// <summary>
        /// 繁体中文
        /// </summary>
        TC = 1,
        /// <summary>
        /// 英语
        /// </summary>
        EN = 2,
        /// <summary>
        /// 阿拉伯语
        /// </summary>
        AR = 3,
        /// <summary>
        /// 西班牙语
        /// </summary>
        ES = 4,
        /// <summary>
        /// 罗马尼亚语
        /// </summary>
        RE = 5,
        /// <summary>
        /// 格鲁吉亚语
        /// </summary>
        KA = 6,
        /// <summary>
        /// 葡萄牙语
        /// </summary>
        PT = 7,
        /// <summary>
        /// 韩语
        /// </summary>
        KR = 8,
        /// <summary>
        /// 俄语
        /// </summary>
        RU = 9,
        /// <summary>
        /// 意大利语
        /// </summary>
        IT = 10,
        /// <summary>
        /// 波兰语
        /// </summary>
        PL = 11,
        /// <summary>
        /// 法语
        /// </summary>
        FR = 12,
        /// <summary>
        /// 德语
        /// </summary>
        DE
    }
}
