/*
 * Reads and writes RemoteService rows in the configuration database reached through
 * SQLiteHelper.ConfigDb, using one shared instance obtained through Instance. Queries turn result
 * tables into RemoteServiceEntity objects with ConverterUtil, and writes bind entity properties as
 * named SQLite parameters. Read and write methods log a failure and return null or nothing.
 * IsExist logs and then lets the exception reach the caller. Rows are addressed by Id, while
 * IsExist matches on the ServiceIp and ServicePort pair; Insert does not run that check itself, so
 * it is the caller's choice to call IsExist first.
 */
using helper;
using log4net;
using model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using util;

namespace backend.dal
{
    public class RemoteServiceDAL
    {
        /// <summary>
        /// Holds the shared instance; it stays null until Instance is first read.
        /// </summary>
        private static RemoteServiceDAL instance;
        public static RemoteServiceDAL Instance {
            get {
                // Double-checked creation: the outer test skips the lock once the instance exists,
                // and the inner test stops a thread that waited on the lock from building a second
                // one. locker is a static initializer, so it is set before Instance first runs
                // even though it is declared further down.
                if (instance == null) {
                    lock (locker) {
                        if (instance == null) {
                            instance = new RemoteServiceDAL();
                        }
                    }
                }
                return instance;
            }
        }

        private static ILog log = LogManager.GetLogger("RemoteServiceDAL");
        private static readonly object locker = new object();
        public List<RemoteServiceEntity> GetAllData()
        {
            try
            {
                // Returns every row, or null on any failure, so callers must tell null apart from
                // an empty list.
                string sql = "SELECT * FROM RemoteService";
                return ConverterUtil<RemoteServiceEntity>.FillModel(SQLiteHelper.ConfigDb.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error(new Exception(ex.Message, ex));
                return null;
            }
        }

        public RemoteServiceEntity GetSingleData(int key)
        {
            try
            {
                // key is an int, so only its digits and sign reach the SQL text. When no row
                // matches, FirstOrDefault hands a null DataRow to the row overload of FillModel.
                string sql = $"select * from RemoteService where id = {key}";
                return ConverterUtil<RemoteServiceEntity>.FillModel(SQLiteHelper.ConfigDb.GetTable(sql).AsEnumerable().FirstOrDefault());
            }
            catch (Exception ex)
            {
                log.Error(new Exception(ex.Message, ex));
                return null;
            }
        }

        public bool IsExist(RemoteServiceEntity entity)
        {
            try
            {
                // A row comes back only when both IP and port match, and Exists reports whether
                // any did; the same IP on a different port counts as absent.
                string sql = "select 1 from RemoteService where ServiceIp=@ServiceIp and ServicePort=@ServicePort";
                SQLiteParameter[] param = {
                    new SQLiteParameter("@ServiceIp",entity.ServiceIp),
                    new SQLiteParameter("@ServicePort",entity.ServicePort)
                };

                return SQLiteHelper.ConfigDb.Exists(sql, param);
            }
            catch (Exception ex)
            {
                log.Error(new Exception(ex.Message, ex));
                // Unlike the other methods, the exception is passed on after logging, so callers
                // of IsExist must handle it.
                throw ex;
            }
        }

        public void Insert(RemoteServiceEntity entity)
        {
            try
            {
                // Id is not supplied here, so its value comes from the table definition.
                string sql = "INSERT INTO RemoteService(ServiceIp, ServiceName, ServicePort) VALUES(@ServiceIp, @ServiceName, @ServicePort)";
                SQLiteParameter[] param = {
                    new SQLiteParameter("@ServiceIp",entity.ServiceIp),
                    new SQLiteParameter("@ServiceName",entity.ServiceName),
                    new SQLiteParameter("@ServicePort",entity.ServicePort)
                };

                SQLiteHelper.ConfigDb.ExcuteNonQuery(sql, param);
            }
            catch (Exception ex)
            {
                log.Error(new Exception(ex.Message, ex));
            }
        }

        public void Update(RemoteServiceEntity entity)
        {
            try
            {
                // All three columns are overwritten from the entity, matched by Id; if no row has
                // that Id, nothing changes and no error is raised.
                string sql = "UPDATE RemoteService SET ServiceIp=@ServiceIp, ServiceName=@ServiceName, ServicePort=@ServicePort WHERE Id=@Id";
                SQLiteParameter[] param = {
                    new SQLiteParameter("@Id",entity.Id),
                    new SQLiteParameter("@ServiceIp",entity.ServiceIp),
                    new SQLiteParameter("@ServiceName",entity.ServiceName),
                    new SQLiteParameter("@ServicePort",entity.ServicePort)
                };

                SQLiteHelper.ConfigDb.ExcuteNonQuery(sql, param);
            }
            catch (Exception ex)
            {
                log.Error(new Exception(ex.Message, ex));
            }
        }

        public void Delete(int key)
        {
            try
            {
                // key is formatted into the statement as an integer literal, for example 7 gives
                // "WHERE Id= 7".
                string str = string.Format("DELETE FROM RemoteService WHERE Id= {0}", key);
                SQLiteHelper.ConfigDb.ExcuteNonQuery(str);
            }
            catch (Exception ex)
            {

                log.Error(new Exception(ex.Message, ex));
            }
        }
    }
}
