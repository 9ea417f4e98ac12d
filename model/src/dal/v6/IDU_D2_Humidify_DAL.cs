/*
 * Stores and reads back rows of the SQLite table IDU_D2_Humidify, whose columns hold a routing
 * header plus eight numbered slots, each with a Humidify address, a Ptc status and a WaterOff
 * status. Instance hands out the one object and Save inserts one entity per call. GetAnyCol
 * returns a row count and an open reader filtered by a CreateDateTime range, and QueryData returns
 * entities filtered by Original_high_address and DataFrames. Both readers parse their filter from
 * a JSON string, and a key that is absent or empty adds no clause.
 */
using helper;
using log4net;
using model.v6;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using util;

namespace dal.v6
{
    public class IDU_D2_Humidify_DAL
    {
        /// <summary>
        /// Logger named after the class, used by Save and QueryData when they fail.
        /// </summary>
        private static ILog log = LogManager.GetLogger("IDU_D2_Humidify_DAL");
        private static IDU_D2_Humidify_DAL _instance;
        /// <summary>
        /// Creates the instance on the first read and returns the same object afterwards; only
        /// static fields exist, so every caller shares the same behaviour.
        /// </summary>
        public static IDU_D2_Humidify_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new IDU_D2_Humidify_DAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 保存D2机组风盘设备加湿模组
        /// </summary>
        /// <param name="entity"></param>
        public void Save(IDU_D2_Humidify entity)
        {
            try
            {
                // A null entity returns at once, with no insert and no log entry.
                if (entity == null)
                {
                    return;
                }
                // The slots are listed in two groups, 1 to 4 and then 5 to 8, and each column
                // needs a matching @placeholder and a same-named SQLiteParameter below; binding is
                // by name, so order matters only for reading.
                string sql = "INSERT INTO IDU_D2_Humidify (Target_low_address, Target_high_address, Original_low_address, Original_high_address, ContentLength, IduDeviceType, IduFaultCode, Humidify1Address, Humidify2Address, Humidify3Address, Humidify4Address, Ptc1Status, Ptc2Status, Ptc3Status, Ptc4Status, WaterOff1Status, WaterOff2Status, WaterOff3Status, WaterOff4Status, Humidify5Address, Humidify6Address, Humidify7Address, Humidify8Address, Ptc5Status, Ptc6Status, Ptc7Status, Ptc8Status, WaterOff5Status, WaterOff6Status, WaterOff7Status, WaterOff8Status, CreateDateTime, DataFrames) VALUES(@Target_low_address, @Target_high_address, @Original_low_address, @Original_high_address, @ContentLength, @IduDeviceType, @IduFaultCode, @Humidify1Address, @Humidify2Address, @Humidify3Address, @Humidify4Address, @Ptc1Status, @Ptc2Status, @Ptc3Status, @Ptc4Status, @WaterOff1Status, @WaterOff2Status, @WaterOff3Status, @WaterOff4Status, @Humidify5Address, @Humidify6Address, @Humidify7Address, @Humidify8Address, @Ptc5Status, @Ptc6Status, @Ptc7Status, @Ptc8Status, @WaterOff5Status, @WaterOff6Status, @WaterOff7Status, @WaterOff8Status, @CreateDateTime, @DataFrames)";
                // CreateDateTime is bound as zero-padded year-month-day hour:minute:second text,
                // so text comparison in GetAnyCol matches time order.
                SQLiteParameter[] ps = new SQLiteParameter[] {
                    new SQLiteParameter("@Target_low_address",entity.Target_low_address),
                    new SQLiteParameter("@Target_high_address",entity.Target_high_address),
                    new SQLiteParameter("@Original_low_address",entity.Original_low_address),
                    new SQLiteParameter("@Original_high_address",entity.Original_high_address),
                    new SQLiteParameter("@ContentLength",entity.ContentLength),
                    new SQLiteParameter("@IduDeviceType",entity.IduDeviceType),
                    new SQLiteParameter("@IduFaultCode",entity.IduFaultCode),
                    new SQLiteParameter("@Humidify1Address",entity.Humidify1Address),
                    new SQLiteParameter("@Humidify2Address",entity.Humidify2Address),
                    new SQLiteParameter("@Humidify3Address",entity.Humidify3Address),
                    new SQLiteParameter("@Humidify4Address",entity.Humidify4Address),
                    new SQLiteParameter("@Ptc1Status",entity.Ptc1Status),
                    new SQLiteParameter("@Ptc2Status",entity.Ptc2Status),
                    new SQLiteParameter("@Ptc3Status",entity.Ptc3Status),
                    new SQLiteParameter("@Ptc4Status",entity.Ptc4Status),
                    new SQLiteParameter("@WaterOff1Status",entity.WaterOff1Status),
                    new SQLiteParameter("@WaterOff2Status",entity.WaterOff2Status),
                    new SQLiteParameter("@WaterOff3Status",entity.WaterOff3Status),
                    new SQLiteParameter("@WaterOff4Status",entity.WaterOff4Status),
                    new SQLiteParameter("@Humidify5Address",entity.Humidify5Address),
                    new SQLiteParameter("@Humidify6Address",entity.Humidify6Address),
                    new SQLiteParameter("@Humidify7Address",entity.Humidify7Address),
                    new SQLiteParameter("@Humidify8Address",entity.Humidify8Address),
                    new SQLiteParameter("@Ptc5Status",entity.Ptc5Status),
                    new SQLiteParameter("@Ptc6Status",entity.Ptc6Status),
                    new SQLiteParameter("@Ptc7Status",entity.Ptc7Status),
                    new SQLiteParameter("@Ptc8Status",entity.Ptc8Status),
                    new SQLiteParameter("@WaterOff5Status",entity.WaterOff5Status),
                    new SQLiteParameter("@WaterOff6Status",entity.WaterOff6Status),
                    new SQLiteParameter("@WaterOff7Status",entity.WaterOff7Status),
                    new SQLiteParameter("@WaterOff8Status",entity.WaterOff8Status),
                    new SQLiteParameter("@CreateDateTime",entity.CreateDateTime.ToString("yyyy-MM-dd HH:mm:ss")),
                    new SQLiteParameter("@DataFrames",entity.DataFrames)
                };
                // Errors from the insert are logged in the catch below and not rethrown, so the
                // caller gets no sign that the save failed.
                SQLiteHelper.Db.ExcuteNonQuery(sql, ps);
            }
            catch (Exception ex)
            {
                log.Error("Save the IDU_D2_Humidify table failed.", ex);
            }
        }

        /// <summary>
        /// 获得记录集和总条数
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public SQLiteDataReader GetAnyCol(string condition, ref int count)
        {
            //查询条件 
            string strWhere = string.Empty;
            // sDate and eDate are compared as text with stored CreateDateTime values. A date-only
            // eDate sorts before every stored time on that day, so that day's rows are left out.
            var dyParams = util.JsonUtil.ToJObject(condition);
            if (!dyParams["sDate"].IsEmpty())
            {
                // Doubled single quotes keep a quote inside the literal as a plain character.
                strWhere += string.Format("and CreateDateTime >='{0}'", dyParams["sDate"].ToString().Replace("'", "''"));
            }
            if (!dyParams["eDate"].IsEmpty())
            {
                strWhere += string.Format("and CreateDateTime <='{0}'", dyParams["eDate"].ToString().Replace("'", "''"));
            }

            //查询sql 
            string searchSql = "SELECT COUNT(Original_high_address) AS count from IDU_D2_Humidify where 1=1 " + strWhere;

            //执行查询sql 
            SQLiteDataReader dbReader = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(searchSql);
            // The COUNT query always yields one row, so count is assigned once. Rows whose
            // Original_high_address is NULL are not counted, though the row query below still
            // returns them.
            while (dbReader.Read())
            {
                count = dbReader.GetInt32(0);
            }
            // The count reader is closed before the row reader is opened.
            dbReader.Close();

            //查询sql 
            searchSql = "select * from IDU_D2_Humidify where 1=1 " + strWhere;
            //记录集 

            SQLiteDataReader reader = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(searchSql);
            // The reader is returned open and the caller must close it, and the rows come back in
            // no set order.
            return reader;
        }

         
        /// <summary>
        /// 获得查询列表
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public List<IDU_D2_Humidify> QueryData(string condition)
        {
            try
            {
                string strWhere = string.Empty;
                // Both keys must parse as long. For example, {"frames":"7"} alone yields "select *
                // from IDU_D2_Humidify where 1=1  and DataFrames = 7".
                var dyParams = util.JsonUtil.ToJObject(condition);
                if (!dyParams["systemAddress"].IsEmpty())
                {
                    // Text that is not a number or that overflows a long throws here and is logged
                    // and rethrown by the catch below.
                    strWhere += string.Format(" and Original_high_address = {0}", long.Parse(dyParams["systemAddress"].ToString()));
                }
                if (!dyParams["frames"].IsEmpty())
                {
                    strWhere += string.Format(" and DataFrames = {0}", long.Parse(dyParams["frames"].ToString()));
                }
                string searchSql = "select * from IDU_D2_Humidify where 1=1 " + strWhere;
                // The full result is loaded into memory before GetEntities maps it to the entity
                // list.
                return SQLiteHelper.Db.GetTable(searchSql).GetEntities<IDU_D2_Humidify>();
            }
            catch (Exception ex)
            {
                log.Error("Query data from IDU_D2_Humidify table failed.", ex);
                // Failures propagate to the caller after logging, unlike in Save.
                throw ex;
            }
        } 
    }
}
