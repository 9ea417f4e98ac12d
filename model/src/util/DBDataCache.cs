/*
 * Lazily created singleton that caches experiment parameters and intermediate-variable
 * configuration read from SQLite. Each getter checks whether five minutes have passed, or whether
 * a refresh was forced, and reloads both lists before returning them. Loading and first creation
 * take the same static lock. A failed reload is logged and keeps whatever lists were cached
 * before.
 */
using log4net;

namespace util
{
    public class DBDataCache
    {
        private static readonly ILog log = LogManager.GetLogger("DBDataCache");

        private static DBDataCache _instance;
        private System.Collections.Generic.List<model.ParametersInfoEntity> _experimentParameters;
        private System.Collections.Generic.List<backend.model.IntermediateVariableConfigEntity> _intermediateVariables;

        /// <summary>
        /// One-shot flag: CheckAndRefresh clears it when it reloads.
        /// </summary>
        private bool _ForceRefresh = false;

        public bool ForceRefresh { set => _ForceRefresh = value; }

        /// <summary>
        /// Set only after a successful load, so after a failure the next getter call tries again.
        /// </summary>
        private System.DateTime _lastRefreshTime;
        private readonly System.TimeSpan _refreshInterval = System.TimeSpan.FromMinutes(5);

        // 线程锁
        private static readonly object _lock = new object();

        // 私有构造函数，防止外部实例化
        private DBDataCache()
        {
            // Loads during construction, so the first getter normally gets data without waiting
            // five minutes.
            RefreshCache();
        }

        // 单例实例
        public static DBDataCache Instance
        {
            get
            {
                // Double-checked: the outer test skips the lock once created, and the inner test
                // stops two threads that both saw null from building two instances.
                if (_instance == null)
                {
                    lock (_lock)
                    {
                        if (_instance == null)
                        {
                            _instance = new DBDataCache();
                        }
                    }
                }
                return _instance;
            }
        }

        // 获取试验参数
        public System.Collections.Generic.List<model.ParametersInfoEntity> GetExperimentParameters()
        {
            // May reload first, so the list returned can be a different instance from the one an
            // earlier call returned.
            CheckAndRefresh();
            return _experimentParameters;
        }

        // 获取中间变量
        public System.Collections.Generic.List<backend.model.IntermediateVariableConfigEntity> GetIntermediateVariables()
        {
            CheckAndRefresh();
            return _intermediateVariables;
        }

        // 检查并刷新缓存
        private void CheckAndRefresh()
        {
            // Example: with a refresh at 10:00, a call at 10:04 returns the cache and a call at
            // 10:06 reloads.
            if ((System.DateTime.Now - _lastRefreshTime > _refreshInterval) || _ForceRefresh)
            {
                // Cleared before reloading, so one forced request causes one reload, even if that
                // reload fails.
                _ForceRefresh = false;
                RefreshCache();
            }
        }

        // 刷新缓存
        private void RefreshCache()
        {
            // Same lock as Instance. Concurrent reloads run one at a time, but getters read the
            // fields without it.
            lock (_lock)
            {
                try
                {
                    var maxLoadDataCounts = handler.HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag();
                    // A loaded recording carries its own intermediate variables; live monitoring
                    // reads the configuration database. Experiment parameters live only there.
                    Ms.Common.DBHelper.DbHelper db = maxLoadDataCounts ? helper.SQLiteHelper.Db : helper.SQLiteHelper.ConfigDb;
                    // Rows tagged with protocol version -1 apply to every version. Rows tagged
                    // with the current version are added to them.
                    string protocolVersion = model.SystemInfo.Instance.ProtocolVersion.ToInt().ToString();
                    // The experiment parameters always come from the configuration database,
                    // whatever the data tag says.
                    _experimentParameters = helper.EntityReaderHelper.GetEntities<model.ParametersInfoEntity>(helper.SQLiteHelper.ConfigDb.GetTable(
                        "select fields as Fields,visible as IsVisible,chartVisible AS ChartVisible,colors AS Colors,maxValue AS MaxValue,minValue AS MinValue,metric AS Metric,imperial AS Imperial,format AS Format,viewVisible AS ViewVisible,command AS Command,area AS Area,sort AS Sort,yAxisArea AS YAxisArea,HiLightTag from ExperimentParameter where ProtocolVersion in (-1,@ProtocolVersion) order by sort",
                        new System.Data.SQLite.SQLiteParameter("@ProtocolVersion", protocolVersion)));
                    _intermediateVariables = helper.EntityReaderHelper.GetEntities<backend.model.IntermediateVariableConfigEntity>(db.GetTable(
                        "select * from IntermediateVariableConfig where ProtocolVersion in (-1,@ProtocolVersion) order by ParametersPage,Sort",
                        new System.Data.SQLite.SQLiteParameter("@ProtocolVersion", protocolVersion)));
                    // Stamped only after both lists have loaded, so a partial failure triggers
                    // another attempt on the next call.
                    _lastRefreshTime = System.DateTime.Now;
                    log.Info("DBDataCache Success refresh.");
                }
                catch (System.Exception ex)
                {
                    // On failure the previous lists stay. If this was the first load, they are
                    // still null.
                    log.Error("DBDataCache refresh failed.", ex);
                }
            }
        }
    }
}
