/*
 * Holds one process-wide Session, created on the first read of Instance and returned on every
 * later read, whose UserId any caller can read or replace.
 */
namespace backend
{
    /// <summary>
    /// 会话类
    /// </summary>
    public class Session
    {
        private static Session _instance;

        /// <summary>
        /// 获取当前会话类单例
        /// </summary>
        public static Session Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Session();
                }
                return _instance;
            }
        }

        public string UserId { get; set; }

    }
}
