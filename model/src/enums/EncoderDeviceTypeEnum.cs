namespace enums
{
    /// <summary>
    /// 编码器设备类型
    /// </summary>
    public enum EncoderDeviceTypeEnum
    {
        /// <summary>
        /// 内机
        /// </summary>
        内机 = 0,
        /// <summary>
        /// 外机
        /// </summary>
        外机 = 0b_0001_0000,
        /// <summary>
        /// 中间件
        /// </summary>
        中间件 = 0b_0010_0000,
    }
}
