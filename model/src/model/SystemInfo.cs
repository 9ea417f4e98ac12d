/*
 * Gives one shared SystemEntity through a lazily created static Instance, beside the firmware
 * folder name constant.
 */
namespace model
{
    /// <summary>
    /// 部件信息
    /// </summary>
    public class SystemInfo
    {
        #region 成员变量

        /// <summary>
        /// 固件文件存放路径(根目录在Client.exe下)
        /// </summary>
        public const string firmwareFilePath = "bin";

        #endregion


        #region 单例对象
        /// <summary>
        /// Created on the first read of Instance and reused after that. The holder class is
        /// SystemInfo, but the object it stores is a SystemEntity.
        /// </summary>
        private static SystemEntity instance;

        public static SystemEntity Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SystemEntity();
                }
                return instance;
            }
        }
        #endregion
    }
}
