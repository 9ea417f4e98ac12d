namespace backend.enums
{
    /// <summary>
    /// Kind of value a check works on: a boolean flag or a number.
    /// </summary>
    public enum CheckTypeEnum
    {
        /// <summary>
        ///布尔
        /// </summary>
        Bool,
        /// <summary>
        /// 数字
        /// </summary>
        Figure
    }
}
