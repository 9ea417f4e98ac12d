/*
 * Manages SerialPortInfo rows holding serial port settings per protocol version, plus a FinallyTag
 * flag marking the main monitored entry. Some methods use a DbHelper passed in by the caller.
 * Updata, GetFinallyTag and SetFinallyTag use SQLiteHelper.ConfigDb and take the current protocol
 * version from SystemInfo.Instance. Insert keeps at most one row per protocol version: it deletes
 * that version's row and then inserts columns built by reflection from the entity's properties.
 * Reads return a new empty entity or an empty list rather than null when nothing matches or a
 * query fails.
 */
using helper;
using log4net;
using model;
using backend.model.System;
using Ms.Common.DBHelper;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Reflection;
using util;

namespace backend.dal.System
{
    /// <summary>
    /// 配置串口数据操作DAL
    /// </summary>
    public class SerialPortInfoDAL
    {
        private static ILog log = LogManager.GetLogger("SerialPortInfoDAL");
        private static SerialPortInfoDAL _instance;
        /// <summary>
        /// Created lazily on first access, without locking.
        /// </summary>
        public static SerialPortInfoDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SerialPortInfoDAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 查询单条数据
        /// </summary>
        /// <returns></returns>
        public SerialPortInfoEntity GetSingleData(DbHelper dBHelper,string condition="")
        {
            // Returned unchanged when no row matches or the query fails.
            SerialPortInfoEntity serialPortInfoEntity = new SerialPortInfoEntity();
            try
            {
                string sqlFilter = string.Empty;
                // condition is JSON text. Only the presence of a ProtocolVersion token matters,
                // because the filter uses SystemInfo's current version, not the token's value; for
                // example {"ProtocolVersion":2} filters on the current version, whatever it is.
                if (!condition.IsEmpty())
                {
                    var jo = JsonUtil.ToJObject(condition);
                    if (!jo["ProtocolVersion"].IsEmpty())
                    {
                        sqlFilter += $" and ProtocolVersion = {SystemInfo.Instance.ProtocolVersion.ToInt()}";
                    }
                }

                // The "1=1" lets the optional filter be appended with a leading "and" whether or
                // not it is present.
                string str = @"SELECT * FROM SerialPortInfo where 1=1 " + sqlFilter;
                var dt = dBHelper.GetTable(str);
                if (dt.Rows.Count > 0)
                {
                    // Only the first returned row is used.
                    serialPortInfoEntity = ConverterUtil<SerialPortInfoEntity>.FillModel(dt.Rows[0]);
                }
                return serialPortInfoEntity;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return serialPortInfoEntity;
            }
        }



        /// <summary>
        /// 查询所有数据
        /// </summary>
        /// <returns></returns>
        public List<SerialPortInfoEntity> GetAllData(DbHelper dBHelper)
        {
            List<SerialPortInfoEntity> serialPortInfoEntity = new List<SerialPortInfoEntity>();
            try
            {
                string str = @"SELECT * FROM SerialPortInfo";
                var dt = dBHelper.GetTable(str);
                if (dt.Rows.Count > 0)
                {
                    serialPortInfoEntity = ConverterUtil<SerialPortInfoEntity>.FillModel(dt);
                }
                return serialPortInfoEntity;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return serialPortInfoEntity;
            }
        }

        public bool Insert(SerialPortInfoEntity entity, DbHelper dbHelper)
        {
            try
            {
                string FiledString = string.Empty;
                string ValueString = string.Empty;

                List<SQLiteParameter> sQLiteParameters = new List<SQLiteParameter>();

                // The delete and the insert both run through dbHelper, and no transaction is begun
                // here.
                string sqlstr = $"delete from SerialPortInfo where ProtocolVersion = {entity.ProtocolVersion.ToInt()}";
                dbHelper.ExcuteNonQuery(sqlstr);
                sqlstr = "insert into SerialPortInfo ({0}) values({1})";
                // Columns are named after every public instance property of the entity, except
                // MonitorPortName, which never gets a column.
                foreach (PropertyInfo propertyInfo in entity.GetType().GetProperties())
                {
                    if (propertyInfo.Name.Equals("MonitorPortName"))
                        continue;
                    // The first name is added without a comma. For example, properties PortName
                    // then BaudRate give "PortName,BaudRate" and "@PortName,@BaudRate".
                    if (FiledString.IsEmpty())
                    {
                        FiledString += propertyInfo.Name;
                        ValueString += "@" + propertyInfo.Name;
                    }
                    else
                    {
                        FiledString += "," + propertyInfo.Name;
                        ValueString += ",@" + propertyInfo.Name;
                    }
                    // A null value is stored as an empty string and an enum as its Int32 value;
                    // anything else is bound as is.
                    if (propertyInfo.GetValue(entity) == null)
                    {
                        sQLiteParameters.Add(new SQLiteParameter("@" + propertyInfo.Name, ""));
                    }
                    else if (propertyInfo.GetValue(entity) is Enum)
                    {
                        sQLiteParameters.Add(new SQLiteParameter("@" + propertyInfo.Name, Convert.ToInt32(propertyInfo.GetValue(entity))));
                    }
                    else
                    {
                        sQLiteParameters.Add(new SQLiteParameter("@" + propertyInfo.Name, propertyInfo.GetValue(entity)));
                    }
                }
                dbHelper.ExcuteNonQuery(string.Format(sqlstr, FiledString, ValueString), sQLiteParameters.ToArray());
                // true means both statements ran without an exception.
                return true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
        }


        /// <summary>
        /// 更新配置信息
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Updata(SerialPortInfoEntity entity)
        {
            try
            {
                // Updates the row for SystemInfo's current protocol version, not
                // entity.ProtocolVersion. It returns true only when the execute call reports more
                // than zero, and false on failure.
                string sqlstr = $"UPDATE SerialPortInfo SET PortName=@PortName, BaudRate=@BaudRate, Parity=@Parity, StopBits=@StopBits, RegisterNum=@RegisterNum, CoilNum=@CoilNum where ProtocolVersion = {SystemInfo.Instance.ProtocolVersion.ToInt()}";
                SQLiteParameter[] param = {
                        new SQLiteParameter("@PortName",entity.PortName),
                        new SQLiteParameter("@BaudRate",entity.BaudRate),
                        new SQLiteParameter("@Parity",entity.Parity),
                        new SQLiteParameter("@StopBits",entity.StopBits),
                        new SQLiteParameter("@RegisterNum",entity.RegisterNum),
                        new SQLiteParameter("@CoilNum",entity.CoilNum),
                };
                return SQLiteHelper.ConfigDb.ExcuteNonQuery(sqlstr, param) > 0;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 获取主监控数据
        /// </summary>
        /// <returns></returns>
        public SerialPortInfoEntity GetFinallyTag()
        {
            SerialPortInfoEntity serialPortInfoEntity = new SerialPortInfoEntity();
            try
            {
                // The first flagged row is returned; if none is flagged, an empty entity comes
                // back.
                string str = @"SELECT * FROM SerialPortInfo WHERE FinallyTag = 1";
                var dt = SQLiteHelper.ConfigDb.GetTable(str);
                if (dt.Rows.Count > 0)
                {
                    serialPortInfoEntity = ConverterUtil<SerialPortInfoEntity>.FillModel(dt.Rows[0]);
                }
                return serialPortInfoEntity;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return serialPortInfoEntity;
            }
        }

        /// <summary>
        /// 设设置主监控
        /// </summary>
        public void SetFinallyTag()
        {
            try
            {
                // Every flag is cleared before the current protocol version's row is set, so no
                // other row keeps the flag.
                SQLiteHelper.ConfigDb.ExcuteNonQuery(@"UPDATE SerialPortInfo SET FinallyTag=0");
                SQLiteHelper.ConfigDb.ExcuteNonQuery($@"UPDATE SerialPortInfo SET FinallyTag=1 WHERE ProtocolVersion = {SystemInfo.Instance.ProtocolVersion.ToInt()}");
            }
            catch (Exception ex)
            {
                log.Error(ex.StackTrace);
                log.Error(ex);
            }

        }

    }
}
