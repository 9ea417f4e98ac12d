/*
 * Reads and updates per-device parameter configuration in the SQLiteHelper.ConfigDb database, with
 * a DeviceTypeEnum value choosing the table: ODUParameter, IDUParameter, SystemParameter,
 * MsParameter or ChoppingDeviceParameter, plus a few more for y-axis updates. Reads are filtered
 * by SystemInfo.Instance.ProtocolVersion, and some also admit rows whose ProtocolVersion is -1.
 * SQL aliases rename columns to the property names of ParametersInfoEntity or ParamComboBoxEntity.
 * Writes either run many updates inside one transaction or issue a single update. Most methods
 * catch every exception and return null, false or an empty list instead of throwing, so callers
 * must check what they get back.
 */
using helper;
using model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using util;

namespace dal
{
    public class SystemParameter_DAL
    {
        /// <summary>
        /// Used by UpdateVisibleStatus and the combo-box queries. The other methods discard their
        /// exceptions without logging.
        /// </summary>
        private static log4net.ILog log = log4net.LogManager.GetLogger("SystemParameter_DAL");

        private static SystemParameter_DAL _instance;

        /// <summary>
        /// Double-checked locking. The outer test skips the lock once the instance exists, and the
        /// inner test stops two threads that both saw null from each creating an instance.
        /// </summary>
        public static SystemParameter_DAL Instance
        {
            get 
            {
                if (_instance == null)
                {
                    lock (locker)
                    {
                        if (_instance == null)
                        {
                            _instance = new SystemParameter_DAL();
                        }
                    }
                }
                return SystemParameter_DAL._instance; 
            }
        }

        /// <summary>
        /// Static field initializers run before any static member is used, so locker is ready when
        /// Instance first runs even though it is declared below it.
        /// </summary>
        private static readonly object locker = new object();

        /// <summary>
        /// 更新参数设置数据
        /// </summary>
        /// <param name="entity">参数</param>
        /// <param name="deviceType">类型</param>
        /// <returns>成功:true 失败:false</returns>
        public bool UpdateVisibleStatus(List<ParametersInfoEntity> entity,DeviceTypeEnum deviceType)
        {
            try
            {
                // A null or empty list returns false without opening a transaction.
                if (entity != null && entity.Count > 0)
                {
                    string tableName = string.Empty;
                    // Only these five device types are mapped. Any other value leaves tableName
                    // empty, so the statements are built with no table name.
                    switch (deviceType)
                    {
                        case DeviceTypeEnum.ODU:
                            tableName = "ODUParameter";
                            break;
                        case DeviceTypeEnum.IDU:
                            tableName = "IDUParameter";
                            break;
                        case DeviceTypeEnum.SYS:
                            tableName = "SystemParameter";
                            break;
                        case DeviceTypeEnum.Ms:
                            tableName = "MsParameter";
                            break;
                        case DeviceTypeEnum.ChoppingDevice:
                            tableName = "ChoppingDeviceParameter";
                            break;
                    }

                    // 开启事物
                    SQLiteHelper.ConfigDb.BeginTran();
                    // All updates share one transaction that is committed only after every row has
                    // gone through. Any exception rolls back the whole batch, so a partial
                    // visibility change is never kept.
                    try
                    {
                        foreach (var item in entity)
                        {
                            // Values are concatenated into the SQL. The text columns metric,
                            // imperial and fields are quoted with inner single quotes doubled, so
                            // O'C becomes 'O''C', and a null text becomes an empty string. The
                            // other values go in unquoted. Rows are matched on fields, so every
                            // row sharing that value in the table is updated.
                            string str = "update " + tableName + 
                                " set visible = "           + item.IsVisible +
                                ",chartVisible = "          + item.ChartVisible + 
                                ",area = "                  + item.Area +
                                ",sort = "                  + item.Sort +
                                ",minValue = "              + item.MinValue + 
                                ",maxValue = "              + item.MaxValue + 
                                ",yAxisArea = "             + item.YAxisArea + 
                                ",metric = '"               + (item.Metric ?? string.Empty).Replace("'", "''") +
                                "',imperial = '"            + (item.Imperial ?? string.Empty).Replace("'", "''") +
                                "', hiLightTag = "          + item.HiLightTag+
                                " where fields ='" + (item.Fields ?? string.Empty).Replace("'", "''") + "'";

                            SQLiteHelper.ConfigDb.ExcuteNonQuery(str);
                        }
                        // Reached only if no update threw. True does not depend on how many rows
                        // each update touched.
                        SQLiteHelper.ConfigDb.CommitTran();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        log.Error("Data insertion failure", ex);
                        SQLiteHelper.ConfigDb.RollBackTran();
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                // The outer catch turns any failure outside the transaction into false, without
                // logging.
                return false;
            }
        }

        /// <summary>
        /// 更新下拉框数
        /// </summary>
        /// <param name="keys">参数</param>
        /// <param name="values">更新的数据</param>
        /// <param name="deviceType">类型</param>
        public void UpdateYAxis(string keys, int values, DeviceTypeEnum deviceType)
        {
            string tableName = string.Empty;
            // The key column defaults to fields. IntermediateVariableConfig is matched on keys,
            // and both Modbus point tables on id.
            string fileds = "fields";
            // This switch maps more device types than the others in this class: VAR, EXP, Modbus
            // and Modbus_TCP have tables here only. An unmapped type leaves tableName empty.
            switch (deviceType)
            {
                case DeviceTypeEnum.ODU:
                    tableName = "ODUParameter";
                    break;
                case DeviceTypeEnum.IDU:
                    tableName = "IDUParameter";
                    break;
                case DeviceTypeEnum.SYS:
                    tableName = "SystemParameter";
                    break;
                case DeviceTypeEnum.VAR:
                    fileds = "keys";
                    tableName = "IntermediateVariableConfig";
                    break;
                case DeviceTypeEnum.EXP:
                    tableName = "ExperimentParameter";
                    break;
                case DeviceTypeEnum.Modbus:
                    fileds = "id";
                    tableName = "ModbusDevicePoint";
                    break;
                case DeviceTypeEnum.Ms:
                    tableName = "MsParameter";
                    break;
                case DeviceTypeEnum.ChoppingDevice:
                    tableName = "ChoppingDeviceParameter";
                    break;
                case DeviceTypeEnum.Modbus_TCP:
                    fileds = "id";
                    tableName = "ModbusTcpDevicePoint";
                    break;
            }
            // values is an int, so it is inlined. The key is bound as a parameter, and a null key
            // is matched as an empty string. There is no try block, so a database error reaches
            // the caller.
            string str = "update " + tableName + " set yAxisArea = " + values + " where " + fileds + " = @keys";
            SQLiteHelper.ConfigDb.ExcuteNonQuery(str, new SQLiteParameter[] { new SQLiteParameter("@keys", keys ?? string.Empty) });
        }

        /// <summary>
        /// 查询全部数据返回实体
        /// </summary>
        public List<ParametersInfoEntity> QuerySystemAllData(DeviceTypeEnum deviceType,bool isAllVisible = false)
        {
            try
            {
                string tableName = string.Empty;
                switch (deviceType)
                {
                    case DeviceTypeEnum.ODU:
                        tableName = "ODUParameter";
                        break;
                    case DeviceTypeEnum.IDU:
                        tableName = "IDUParameter";
                        break;
                    case DeviceTypeEnum.SYS:
                        tableName = "SystemParameter";
                        break;
                    case DeviceTypeEnum.Ms:
                        tableName = "MsParameter";
                        break;
                    case DeviceTypeEnum.ChoppingDevice:
                        tableName = "ChoppingDeviceParameter";
                        break;
                }
                // By default only rows with viewVisible = 1 are returned. isAllVisible true drops
                // that filter.
                string visible = isAllVisible ? "" : " and viewVisible = 1";
                // Returns rows for the current protocol version and rows with ProtocolVersion -1,
                // ordered by command. The aliases rename columns to ParametersInfoEntity
                // properties, for example visible becomes IsVisible. For protocol version 2 the
                // filter reads "ProtocolVersion in (-1,2)".
                string sQL_Str = "select fields as Fields,visible as IsVisible,chartVisible AS ChartVisible,colors AS Colors,maxValue AS MaxValue,minValue AS MinValue,metric AS Metric,imperial AS Imperial,format AS Format,viewVisible AS ViewVisible,command AS Command,area AS Area,sort AS Sort,yAxisArea AS YAxisArea,HiLightTag from " + tableName + " where ProtocolVersion in (-1,"+ SystemInfo.Instance.ProtocolVersion.ToInt() +")" + visible + " order by command";
                return ConverterUtil<model.ParametersInfoEntity>.FillModel(SQLiteHelper.ConfigDb.GetTable(sQL_Str));
            }
            catch (Exception)
            {
                // Any failure returns null rather than an empty list, so callers must test for
                // null.
                return null;
            }

        }

        /// <summary>
        /// 查询数据
        /// </summary>
        /// <param name="deviceType">类型</param>
        /// <param name="isImpotr">是否从导出配置库读取</param>
        public List<ParametersInfoEntity> QueryParameterData(DeviceTypeEnum deviceType, bool isImpotr)
        {
            try
            {
                string tableName = string.Empty;
                switch (deviceType)
                {
                    case DeviceTypeEnum.ODU:
                        tableName = "ODUParameter";
                        break;
                    case DeviceTypeEnum.IDU:
                        tableName = "IDUParameter";
                        break;
                    case DeviceTypeEnum.SYS:
                        tableName = "SystemParameter";
                        break;
                    case DeviceTypeEnum.Ms:
                        tableName = "MsParameter";
                        break;
                    case DeviceTypeEnum.ChoppingDevice:
                        tableName = "ChoppingDeviceParameter";
                        break;
                }
                string str = string.Empty;
                // With isImpotr the export configuration database is read instead. It returns all
                // rows regardless of protocol version and takes visibility from that database's
                // IsVisible column rather than visible.
                if (isImpotr)
                {
                    str = "select fields as Fields,IsVisible,chartVisible AS ChartVisible,colors AS Colors,maxValue AS MaxValue,minValue AS MinValue,metric AS Metric,imperial AS Imperial,format AS Format,viewVisible AS ViewVisible,protocolVersion AS ProtocolVersion,command AS Command,area AS Area,sort AS Sort,yAxisArea AS YAxisArea from " + tableName + " order by command";
                    return ConverterUtil<model.ParametersInfoEntity>.FillModel(SQLiteHelper.ExportConfigDb.GetTable(str));
                }
               
                // Unlike QuerySystemAllData, this returns only rows whose ProtocolVersion equals
                // the current one. Rows with -1 are excluded, and no viewVisible filter is
                // applied.
                str = "select fields as Fields,visible as IsVisible,chartVisible AS ChartVisible,colors AS Colors,maxValue AS MaxValue,minValue AS MinValue,metric AS Metric,imperial AS Imperial,format AS Format,viewVisible AS ViewVisible,protocolVersion AS ProtocolVersion,command AS Command,area AS Area,sort AS Sort,yAxisArea AS YAxisArea from " + tableName + " where ProtocolVersion in (" + SystemInfo.Instance.ProtocolVersion.ToInt() + ") order by command";
                return ConverterUtil<model.ParametersInfoEntity>.FillModel(SQLiteHelper.ConfigDb.GetTable(str));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 查询System表可视数据
        /// </summary>
        public DataTable QuerySystemVisibleData(bool isVisible = false)
        {
            try
            {
                // isVisible defaults to false, which returns every SystemParameter row with
                // ProtocolVersion -1 or the current version. true adds Visible = 1.
                string visible = isVisible ? " and Visible = 1" : "";
                string strQuery = string.Format(@"select * from SystemParameter where ProtocolVersion in (-1,{0}) " + visible + "",SystemInfo.Instance.ProtocolVersion.ToInt());
                return SQLiteHelper.ConfigDb.GetTable(strQuery);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 查询ODU表可视数据
        /// </summary>
        public DataTable QueryOduVisibleData()
        {
            try
            {
                // No visibility filter is applied here. Every ODUParameter row with
                // ProtocolVersion -1 or the current version is returned, or null if the query
                // fails.
                string strQuery = string.Format(@"select * from ODUParameter where ProtocolVersion in (-1,{0})", SystemInfo.Instance.ProtocolVersion.ToInt());
                return SQLiteHelper.ConfigDb.GetTable(strQuery);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 查询IDU表可视数据
        /// </summary>
        public DataTable QueryIduVisibleData()
        {
            try
            {
                // Same as QueryOduVisibleData, but for IDUParameter: all columns, no visibility
                // filter, null on error.
                string strQuery = string.Format(@"select * from IDUParameter where ProtocolVersion in (-1,{0})", SystemInfo.Instance.ProtocolVersion.ToInt());
                return SQLiteHelper.ConfigDb.GetTable(strQuery);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 查询Ms表可视数据
        /// </summary>
        public DataTable QueryMsVisibleData()
        {
            try
            {
                // Same pattern for MsParameter: rows with ProtocolVersion -1 or the current
                // version, null on error.
                string strQuery = string.Format(@"select * from MsParameter where ProtocolVersion in (-1,{0})", SystemInfo.Instance.ProtocolVersion.ToInt());
                return SQLiteHelper.ConfigDb.GetTable(strQuery);
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// 查询ChoppingDevice表可视数据
        /// </summary>
        public DataTable QueryChoppingDeviceVisibleData()
        {
            try
            {
                // Same pattern for ChoppingDeviceParameter.
                string strQuery = string.Format(@"select * from ChoppingDeviceParameter where ProtocolVersion in (-1,{0})", SystemInfo.Instance.ProtocolVersion.ToInt());
                return SQLiteHelper.ConfigDb.GetTable(strQuery);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 查询chartVisible为可视的字段，数据表为System
        /// </summary>
        public DataTable GetSysChartVisibleFields()
        {
            try
            {
                // Selects only the fields and command columns of chart-visible rows, and only for
                // exactly the current protocol version. Rows with -1 are not included here, unlike
                // the Query*VisibleData methods.
                string strQuery = string.Format("SELECT fields,command FROM SystemParameter WHERE chartVisible = 1 and protocolVersion = {0}", SystemInfo.Instance.ProtocolVersion.ToInt());
                return SQLiteHelper.ConfigDb.GetTable(strQuery);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 查询chartVisible为可视的字段，数据表为ODU
        /// </summary>
        public DataTable GetODUChartVisibleFields()
        {
            try
            {
                // Same as GetSysChartVisibleFields, but for ODUParameter.
                string strQuery = string.Format("SELECT fields,command FROM ODUParameter WHERE chartVisible = 1 and protocolVersion = {0}", SystemInfo.Instance.ProtocolVersion.ToInt());
                return SQLiteHelper.ConfigDb.GetTable(strQuery);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 查询chartVisible为可视的字段，数据表为IDU
        /// </summary>
        public DataTable GetIDUChartVisibleFields()
        {
            try
            {
                // Same as GetSysChartVisibleFields, but for IDUParameter.
                string strQuery = string.Format("SELECT fields,command FROM IDUParameter WHERE chartVisible = 1 and protocolVersion = {0}", SystemInfo.Instance.ProtocolVersion.ToInt());
                return SQLiteHelper.ConfigDb.GetTable(strQuery);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 查询chartVisible为可视的字段，数据表为Ms
        /// </summary>
        public DataTable GetMsChartVisibleFields()
        {
            try
            {
                // Same as GetSysChartVisibleFields, but for MsParameter.
                string strQuery = string.Format("SELECT fields,command FROM MsParameter WHERE chartVisible = 1 and protocolVersion = {0}", SystemInfo.Instance.ProtocolVersion.ToInt());
                return SQLiteHelper.ConfigDb.GetTable(strQuery);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 查询chartVisible为可视的字段，数据表为ChoppingDevice
        /// </summary>
        public DataTable GetChoppingDeviceChartVisibleFields()
        {
            try
            {
                // Same as GetSysChartVisibleFields, but for ChoppingDeviceParameter.
                string strQuery = string.Format("SELECT fields,command FROM ChoppingDeviceParameter WHERE chartVisible = 1 and protocolVersion = {0}", SystemInfo.Instance.ProtocolVersion.ToInt());
                return SQLiteHelper.ConfigDb.GetTable(strQuery);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 设置颜色
        /// </summary>
        public void SetColour()
        {
            try
            {
                // Every IDUParameter row, whatever its protocol version, gets a new random colour.
                // No other parameter table is touched.
                var dataTable = SQLiteHelper.ConfigDb.GetTable(string.Format("SELECT fields FROM IDUParameter"));
                Random radom = new Random();
                foreach (DataRow item in dataTable.Rows)
                {
                    // Next(1, 255) returns values from 1 to 254, so no channel is ever 0 or 255.
                    int r = radom.Next(1, 255);
                    int g = radom.Next(1, 255);
                    int b = radom.Next(1, 255);
                    // Each channel is written as two uppercase hex digits, joined by commas. For
                    // example, 10, 200 and 5 give "0A,C8,05".
                    string rgb = r.ToString("X2") + "," + g.ToString("X2") + "," + b.ToString("X2");
                    string str = string.Format(@"update IDUParameter set colors='{0}' WHERE fields = @fields", rgb);
                    // Rows are updated one at a time with no transaction. An error ends the loop
                    // silently in the empty catch, and rows already recoloured keep their new
                    // colour.
                    SQLiteHelper.ConfigDb.ExcuteNonQuery(str, new SQLiteParameter[] { new SQLiteParameter("@fields", item["fields"]) });
                }
                
            }
            catch (Exception)
            {                
            }
        }

        /// <summary>
        /// 查询返回OduParameterBox的值
        /// </summary>
        /// <returns></returns>
        public List<ParamComboBoxEntity> QueryOduParameterBoxList()
        {
            // Starts as an empty list, so the caller gets an empty list, never null, when there
            // are no rows or the query fails.
            var eType = new List<ParamComboBoxEntity>();
            try
            {
                // Selects only view-visible rows for exactly the current protocol version. Unlike
                // the IDU variant, command is not selected.
                string strSql = string.Format("select fields AS Fields,imperial AS Imperial,metric AS Metric, area as Area from ODUParameter where viewVisible = 1 and ProtocolVersion = {0}",Convert.ToInt32(SystemInfo.Instance.ProtocolVersion));
                var dataTable = SQLiteHelper.ConfigDb.GetTable(strSql);
                // An empty table keeps the empty list instead of calling FillModel.
                if (dataTable.Rows.Count > 0)
                {
                    eType = ConverterUtil<ParamComboBoxEntity>.FillModel(dataTable);
                }
                return eType;
            }
            catch (Exception ex)
            {
                // The exception and its stack trace are logged separately before the empty list is
                // returned.
                log.Error(ex);
                log.Error(ex.StackTrace);
                return eType;
            }
        }

        /// <summary>
        /// 查询返回IduParameterBox的值
        /// </summary>
        /// <returns></returns>
        public List<ParamComboBoxEntity> QueryIduParameterBoxList()
        {
            var eType = new List<ParamComboBoxEntity>();
            try
            {
                // Same as the ODU variant, but this one also selects command into
                // ParamComboBoxEntity.
                string strSql = string.Format("select fields AS Fields,imperial AS Imperial,metric AS Metric,command AS Command, area as Area from IDUParameter where viewVisible = 1 and ProtocolVersion = {0}", Convert.ToInt32(SystemInfo.Instance.ProtocolVersion));
                var dataTable = SQLiteHelper.ConfigDb.GetTable(strSql);
                if (dataTable.Rows.Count > 0)
                {
                    eType = ConverterUtil<ParamComboBoxEntity>.FillModel(dataTable);
                }
                return eType;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                log.Error(ex.StackTrace);
                return eType;
            }
        }

        /// <summary>
        /// 查询返回MsParameterBox的值
        /// </summary>
        /// <returns></returns>
        public List<ParamComboBoxEntity> QueryMsParameterBoxList()
        {
            var eType = new List<ParamComboBoxEntity>();
            try
            {
                // Same as the ODU variant, but reads MsParameter.
                string strSql = string.Format("select fields AS Fields,imperial AS Imperial,metric AS Metric, area as Area from MsParameter where viewVisible = 1 and ProtocolVersion = {0}", Convert.ToInt32(SystemInfo.Instance.ProtocolVersion));
                var dataTable = SQLiteHelper.ConfigDb.GetTable(strSql);
                if (dataTable.Rows.Count > 0)
                {
                    eType = ConverterUtil<ParamComboBoxEntity>.FillModel(dataTable);
                }
                return eType;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                log.Error(ex.StackTrace);
                return eType;
            }
        }

        /// <summary>
        /// 查询返回ChoppingDevice的值
        /// </summary>
        /// <returns></returns>
        public List<ParamComboBoxEntity> QueryChoppingDeviceParameterBoxList()
        {
            var eType = new List<ParamComboBoxEntity>();
            try
            {
                // Same as the ODU variant, but reads ChoppingDeviceParameter.
                string strSql = string.Format("select fields AS Fields,imperial AS Imperial,metric AS Metric, area as Area from ChoppingDeviceParameter where viewVisible = 1 and ProtocolVersion = {0}", Convert.ToInt32(SystemInfo.Instance.ProtocolVersion));
                var dataTable = SQLiteHelper.ConfigDb.GetTable(strSql);
                if (dataTable.Rows.Count > 0)
                {
                    eType = ConverterUtil<ParamComboBoxEntity>.FillModel(dataTable);
                }
                return eType;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                log.Error(ex.StackTrace);
                return eType;
            }
        }



    }
}
