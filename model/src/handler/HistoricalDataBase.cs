/*
 * Base for historical-data handlers. It stores two delegates that callers can set and read, one
 * taking a list of system indexes and one for stopping the monitor, plus a flag for whether system
 * data has been loaded. Subclasses must supply the loading of data, online units and data views,
 * and the monitor time pair. LoadMsOnline and LoadVarDataView are provided as defaults that do
 * nothing.
 */
using System;
using System.Collections.Generic;
using backend.model;
using helper;
using model;
using util;

namespace handler
{
    /// <summary>
    /// 历史数据处理
    /// </summary>
    public abstract class HistoricalDataBase : HistoricalDataService
    {
        /// <summary>
        /// Backing fields for the two delegate properties. They are protected, so subclasses can
        /// read or invoke them directly.
        /// </summary>
        protected Action<List<int>> _SelectSystem;
        protected Action _StopMonitor;

        /// <summary>
        /// Starts false and changes only through SetSystemLoadDataTag or a subclass.
        /// </summary>
        protected bool systemLoadDataTag = false;

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("HistoricalDataBase");

        /// <summary>
        /// 委托类型的系统选择
        /// </summary>
        public virtual Action<List<int>> SelectSystem
        {
            get
            {
                return _SelectSystem;
            }

            set
            {
                _SelectSystem = value;
            }
        }

        /// <summary>
        /// 委托类型的停止监控
        /// </summary>
        public virtual Action StopMonitor
        {
            get
            {
                return _StopMonitor;
            }

            set
            {
                _StopMonitor = value;
            }
        }

        #region 抽象方法

        /// <summary>
        /// 加载展示最后一行的数据,计算数据和数据统计,boolean 代表是否是大系统
        /// </summary>
        public abstract void LoadData();

        /// <summary>
        /// 加载所有外机在线数据
        /// </summary>
        public abstract void LoadOduOnline();

        /// <summary>
        /// 加载所有内机在线数据
        /// </summary>
        public abstract void LoadIduOnline();

        /// <summary>
        /// 加载历史数据视图
        /// </summary>
        /// <param name="frames"></param>
        /// <param name="timeString"></param>
        public abstract void LoadDataView(int frames, ref string timeString);

        /// <summary>
        /// 获取监控界面时间
        /// </summary>
        /// <returns></returns>
        public abstract (string, string) GetMonitorTime();

        #endregion

        #region 实现虚方法

        /// <summary>
        /// 加载Ms在线数据
        /// </summary>
        public virtual void LoadMsOnline()
        {
        }

        public bool GetSystemLoadDataTag()
        {
            return systemLoadDataTag;
        }

        public void SetSystemLoadDataTag(bool value)
        {
            systemLoadDataTag = value;
        }
        /// <summary>
        /// Does nothing as written: the try block is empty, so both arguments are ignored and
        /// timeString is returned unchanged.
        /// </summary>
        public void LoadVarDataView(int frames, ref string timeString)
        {
            try
            {
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        #endregion
    }
}
