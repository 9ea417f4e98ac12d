namespace model
{
    /// <summary>
    /// Direction with implicit values Forward=0, Reverse=1, Up=2 and Down=3. Reordering the members
    /// changes these numbers.
    /// </summary>
    public enum OrientationEnum
    {
        /// <summary>
        /// 正
        /// </summary>
        Forward,
        /// <summary>
        /// 反
        /// </summary>
        Reverse,

        /// <summary>
        /// 上
        /// </summary>
        Up,
        /// <summary>
        /// 下
        /// </summary>
        Down
    }
}
