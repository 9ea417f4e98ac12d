namespace diagnosis_analysis.enums
{
    /// <summary>
    /// Keys the dictionaries returned by the system refrigerant checks, pairing each charge
    /// classification with its result.
    /// </summary>
    public enum RefrigerantConditionEnum
    {
       /// <summary>
       /// 多
       /// </summary>
        Many,
        /// <summary>
        /// 少
        /// </summary>
        Less,
        /// <summary>
        /// 正常
        /// </summary>
        Normal,
        /// <summary>
        /// 无
        /// </summary>
        Nothing,
    }
}
