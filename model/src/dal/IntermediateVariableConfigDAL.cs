/*
 * Holds a logger and a lazily created singleton Instance for IntermediateVariableConfigDAL, which
 * is its only public member. Instance creates the object on first use and returns that same object
 * on every later call.
 */
using log4net;
using System.Data.SQLite;
using helper;

namespace dal
{
    public class IntermediateVariableConfigDAL
    {
        private static IntermediateVariableConfigDAL _instance;
        private static ILog log = log4net.LogManager.GetLogger("IntermediateVariableConfigDAL");

        /// <summary>
        /// IntermediateVariableConfig单例
        /// </summary>
        public static IntermediateVariableConfigDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new IntermediateVariableConfigDAL();
                }
                return _instance;
            }
        }
    }
}
