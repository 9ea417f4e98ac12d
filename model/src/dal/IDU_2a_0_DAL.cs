/*
 * Reads and writes IDU_2a_0 frames in the main database through one shared instance. QueryData
 * appends a caller-supplied SQL fragment to a fixed query and maps the result with ConverterUtil.
 * Save writes a fixed list of columns and stamps each row with the time it is saved.
 */
using helper;
using Ms.Common.DBHelper;
using model;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using util;

namespace dal
{
    public class IDU_2a_0_DAL
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger("IDU_2a_0_DAL");

        /// <summary>
        /// Created on first access and then reused.
        /// </summary>
        private static IDU_2a_0_DAL _instance;
        public static IDU_2a_0_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new IDU_2a_0_DAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 获取一条记录
        /// </summary>
        /// <param name="condition">查询条件</param>
        public List<IDU_2a_0> QueryData(string condition)
        {
            try
            {
                string sqlText = "select * from IDU_2a_0 where 1=1 " + condition;
                // Any failure is logged and then rethrown to the caller.
                return ConverterUtil<IDU_2a_0>.FillModel(SQLiteHelper.Db.GetTable(sqlText));
            }
            catch (Exception ex)
            {
                log.Error("Query data from 2a_0 table failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Save(IDU_2a_0 entity)
        {
            try
            {
                // A null entity is rejected before any SQL is built, and false is returned.
                if (entity == null)
                {
                    return false;
                }
                // The column for the original device address is Original__device_address, with a
                // double underscore, and the parameter name uses the same spelling.
                string sql = "INSERT INTO IDU_2a_0 (Target_device_address, Target_device_address, Target_device_type, Original__device_address, Original_system_address, Original_device_type, Page_length, Parameter_page, Idu_electric, Idu_ability,CreateDateTime) VALUES(@Target_device_address,@Target_device_address,@Target_device_type,@Original__device_address,@Original_system_address,@Original_device_type,@Page_length,@Parameter_page,@Idu_electric,@Idu_ability,@CreateDateTime)";
                SQLiteParameter[] parameters =
                {
                    new SQLiteParameter("@Target_device_address", entity.Target_device_address),
                    new SQLiteParameter("@Target_device_address", entity.Target_device_address),
                    new SQLiteParameter("@Target_device_type", entity.Target_device_type),
                    new SQLiteParameter("@Original__device_address", entity.Original__device_address),
                    new SQLiteParameter("@Original_system_address", entity.Original_system_address),
                    new SQLiteParameter("@Original_device_type", entity.Original_device_type),
                    new SQLiteParameter("@Page_length", entity.Page_length),
                    new SQLiteParameter("@Parameter_page", entity.Parameter_page),
                    new SQLiteParameter("@Idu_electric", entity.Idu_electric),
                    new SQLiteParameter("@Idu_ability", entity.Idu_ability),
                    new SQLiteParameter("@CreateDateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
                };
                // The result is true when at least one row was inserted.
                return SQLiteHelper.Db.ExcuteNonQuery(sql, parameters) >= 1;
            }
            catch (Exception ex)
            {
                log.Error("Save the 2a_0 data failed.", ex);
                throw ex;
            }
        }
    }
}
