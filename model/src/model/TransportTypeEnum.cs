using System;

namespace model
{
    /// <summary>
    /// Transfer payload kind: String=0 and Files=1.
    /// </summary>
    public enum TransportTypeEnum
    {
        /// <summary>
        /// 字符串
        /// </summary>
        String,
        /// <summary>
        /// 文件
        /// </summary>
        Files
    }
}
