namespace model
{
    /// <summary>
    /// FTP客户端Item类型
    /// </summary>
    public enum ItemType
    {
        /// <summary>
        /// 目录
        /// </summary>
        Directory,

        /// <summary>
        /// 文件
        /// </summary>
        Files
    }
}
