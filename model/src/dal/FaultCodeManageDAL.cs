/*
 * Reads fault code rows from the config database for the current language and protocol version.
 * Both queries turn a JSON condition string into a WHERE suffix, doubling single quotes in each
 * value, and pick the table from the SystemInfo language. QueryDatas matches the fault code by
 * substring and runs the read on a thread-pool task. QueryData matches the code exactly and
 * returns one entity.
 */
using helper;
using log4net;
using model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using util;


namespace dal
{
    public class FaultCodeManageDAL
    {
        private static ILog log = LogManager.GetLogger("FaultCodeManageDAL");

        /// <summary>
        /// Created on the first read of Instance and reused after that.
        /// </summary>
        private static FaultCodeManageDAL _instance;
        public static FaultCodeManageDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FaultCodeManageDAL();
                }
                return _instance;
            }
        }

        public Task<List<FaultCodeEntity>> QueryDatas(string condition)
        {
            try
            {
                string whereStr = string.Empty;

                JObject objCondition = JsonUtil.ToJObject(condition);
                // Substring match: a FaultCode of "E1" becomes like '%E1%' and so also finds "E10"
                // and "AE1".
                if (!objCondition["FaultCode"].IsEmpty())
                {
                    whereStr += string.Format(" and FaultCode like '%{0}%'", objCondition["FaultCode"].ToString().Replace("'", "''"));
                }

                // A DeviceType of -1 means all device types, so no device filter is added for it
                // or for an empty value.
                if (!objCondition["DeviceType"].IsEmpty() && objCondition["DeviceType"].ToInt() != -1)
                {
                    whereStr += string.Format(" and DeviceType = '{0}'", objCondition["DeviceType"].ToString().Replace("'", "''"));
                }

                string tableName = string.Empty;

                switch (SystemInfo.Instance.Language)
                {
                    case LanguageEnum.ZH:
                        tableName = "FaultCodeZH";
                        break;
                    // Every language other than ZH reads the EN table. Only the EN table is
                    // filtered on IsZENBETECLink, and those rows are hidden unless the system flag
                    // is set.
                    default:
                        tableName = "FaultCodeEN";
                        if (!SystemInfo.Instance.IsZENBETECLink)
                        {
                            whereStr += " and IsZENBETECLink = 0";
                        }
                        break;
                }

                // whereStr starts with " and", so each filter extends the Versions condition.
                // ProtocolVersion is compared as an integer.
                string sql = string.Format("select * from {0} where Versions = {1} {2}", tableName,
                    SystemInfo.Instance.ProtocolVersion.ToInt(), whereStr);
                // The SQL is built before the task starts, so a bad condition throws from this
                // call. Errors in the query or the mapping surface only when the returned task is
                // awaited.
                return Task.Run(() =>
                {
                    return EntityReaderHelper.GetEntities<FaultCodeEntity>(SQLiteHelper.ConfigDb.GetTable(sql));
                });

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public FaultCodeEntity QueryData(string condition)
        {
            try
            {
                string filterSql = string.Empty;

                string tableName = string.Empty;

                // Unlike QueryDatas, this lookup adds no IsZENBETECLink filter, so EN rows hidden
                // from the list can still be found by their exact code.
                switch (SystemInfo.Instance.Language)
                {
                    case LanguageEnum.ZH:
                        tableName = "FaultCodeZH";
                        break;
                    case LanguageEnum.EN:
                        tableName = "FaultCodeEN";
                        break;
                }

                JObject objCondition = JsonUtil.ToJObject(condition);
                if (!objCondition["FaultCode"].IsEmpty())
                {
                    filterSql += string.Format(" and FaultCode = '{0}'", objCondition["FaultCode"].ToString().Replace("'", "''"));
                }

                // DeviceType is filtered whenever it is present, including -1, which QueryDatas
                // treats as no filter.
                if (!objCondition["DeviceType"].IsEmpty())
                {
                    filterSql += string.Format(" and DeviceType = '{0}'", objCondition["DeviceType"].ToString().Replace("'", "''"));
                }
                string strSql = "select * from " + tableName + " where Versions = " + SystemInfo.Instance.ProtocolVersion.ToInt() + " " + filterSql;

                DataTable dataTable = SQLiteHelper.ConfigDb.GetTable(strSql);
                // With no ORDER BY, when several rows match, the first row SQLite returns is used.
                // The method returns null when nothing matches.
                if (dataTable.Rows.Count > 0)
                {
                    return ConverterUtil<FaultCodeEntity>.FillModel(dataTable.Rows[0]);
                }
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
