using helper;
using log4net;
using System;

namespace handler
{
    public class HistoricalDataServiceImpl
    {
        #region 单例模式实现
        private static HistoricalDataServiceImpl instance;

        /// <summary>
        /// Bound when this object is constructed, so the service stays the HistoricalDataHandlerV8
        /// singleton until a caller assigns SetHistoricalDataService.
        /// </summary>
        private HistoricalDataService _HistoricalDataService = HistoricalDataHandlerV8.Instance;
        /// <summary>
        /// 数据实现类
        /// </summary>
        public HistoricalDataServiceImpl() { }

        /// <summary>
        /// Created lazily on the first read; the public constructor also allows separate instances,
        /// each starting with the V8 handler.
        /// </summary>
        public static HistoricalDataServiceImpl Instance { get => instance ?? (instance = new HistoricalDataServiceImpl()); }


        public HistoricalDataService HistoricalDataService { get => _HistoricalDataService; }

        /// <summary>
        /// Write-only; later reads of HistoricalDataService on this instance return the assigned
        /// value, including null if null is assigned.
        /// </summary>
        public HistoricalDataService SetHistoricalDataService { set { _HistoricalDataService = value; } }

        private static ILog log = LogManager.GetLogger("HistoricalDataServiceImpl");
        #endregion

        private bool isImportConfig = false;
        public bool IsImportConfig { get => isImportConfig; set => isImportConfig = value; }

        /// <summary>
        /// 动态表创建与添加字段
        /// </summary>
        public void CreateTableAndAddFiled()
        {
            // A single try wraps all steps, so the first failing statement stops the rest; steps
            // already run stay applied and the error is only logged.
            try
            {
                bool result = false;

                bool exists =
        SQLiteHelper.Db.Exists("select 1 from sqlite_master WHERE name = 'AutoTestExportConfigField'");

                if (!exists)
                {
                    string sql_create =
    @"CREATE TABLE AutoTestExportConfigField (  'UId' varchar(500),  'ParamName' varchar(500),  'Required' INT,  'EditStatus' INT,  'ProtocolVersion' INT,  'Check' INT,  'Content' varchar(500),  'ConfigFieldType' INT)";
                    SQLiteHelper.Db.ExcuteNonQuery(sql_create);
                }
                exists =
        SQLiteHelper.Db.Exists("select 1 from sqlite_master WHERE name = 'Unit'");

                if (!exists)
                {
                    string sql_create =
    @"CREATE TABLE Unit (  'UId' INT,  'UnitStr' varchar(500),  'ModifyState' INT)";
                    SQLiteHelper.Db.ExcuteNonQuery(sql_create);
                }
                // result records whether IntermediateVariableConfig existed before this method
                // could create it. On a new database it is false, so the three ALTER steps are
                // skipped, and the CREATE further down already includes Imperial, Metric and
                // HiLightTag. On an older database only the missing columns are added.
                result = SQLiteHelper.Db.Exists("SELECT 1 FROM sqlite_master WHERE type='table' AND name='IntermediateVariableConfig'");
                //Imperial 变频模块添加字段
                bool columnExists =
    SQLiteHelper.Db.Exists("SELECT 1 FROM pragma_table_info('IntermediateVariableConfig') WHERE name = 'Imperial'");

                if (!columnExists && result)
                {
                    string sql_AddColumn = "ALTER TABLE IntermediateVariableConfig ADD COLUMN Imperial VARCHAR(50)";
                    SQLiteHelper.Db.ExcuteNonQuery(sql_AddColumn);
                }

                //Metric 变频模块添加字段
                columnExists =
SQLiteHelper.Db.Exists("SELECT 1 FROM pragma_table_info('IntermediateVariableConfig') WHERE name = 'Metric'");

                if (!columnExists && result)
                {
                    string sql_AddColumn = "ALTER TABLE IntermediateVariableConfig ADD COLUMN Metric VARCHAR(50)";
                    SQLiteHelper.Db.ExcuteNonQuery(sql_AddColumn);
                }

                //高保留字段
                columnExists =
SQLiteHelper.Db.Exists("SELECT 1 FROM pragma_table_info('IntermediateVariableConfig') WHERE name = 'HiLightTag'");

                if (!columnExists && result)
                {
                    string sql_add =
    @"ALTER TABLE IntermediateVariableConfig ADD COLUMN HiLightTag INT";
                    SQLiteHelper.Db.ExcuteNonQuery(sql_add);
                }

                //创建表：中间变量配置区表
                exists =
        SQLiteHelper.Db.Exists("select 1 from sqlite_master WHERE name = 'IntermediateVariableArea'");

                // 不存在则创建
                if (!exists)
                {
                    string sql_create =
    @"CREATE TABLE IntermediateVariableArea (  'Uid' INT,  'AreaIndex' INT,  'AreaName' varchar(500),  'DeviceType' INT,  'ModifyState' INT,  'Check' INT,  'VarConfigFilesUid' varchar(500))";
                    SQLiteHelper.Db.ExcuteNonQuery(sql_create);
                }

                //创建表：中间变量配置数据表
                exists =
        SQLiteHelper.Db.Exists("select 1 from sqlite_master WHERE name = 'IntermediateVariableConfig'");

                // 不存在则创建
                if (!exists)
                {
                    string sql_create =
    @"CREATE TABLE IntermediateVariableConfig (Keys VARCHAR,ParametersPage INT,ParametersName VARCHAR,Bytes INT,Bitnum INT,Bitofs INT,IsUint INT DEFAULT 0,Formula VARCHAR,Area INT DEFAULT 0,IsVisible INT DEFAULT 0,Sort INT,ChartVisible INT,YAxisArea INT DEFAULT 1,DecoderSequence INT DEFAULT 0,ProtocolVersion INT DEFAULT 0,""MinValue"" INT DEFAULT 0,""MaxValue"" INT DEFAULT 0,IsErrorField INT DEFAULT 0,SerialPortName VARCHAR,FilesName VARCHAR DEFAULT '',DataType INT DEFAULT 0,Enums VARCHAR DEFAULT '',VarConfigFilesUid VARCHAR DEFAULT '',Alias VARCHAR DEFAULT '',Imperial VARCHAR,Metric VARCHAR,HiLightTag INT DEFAULT 0);CREATE INDEX IntermediateVariableConfig_index_VarConfigFilesUid ON IntermediateVariableConfig (VarConfigFilesUid);";
                    SQLiteHelper.Db.ExcuteNonQuery(sql_create);
                }

                //创建表：中间变量配置文件表
                exists = SQLiteHelper.Db.Exists("select 1 from sqlite_master WHERE name = 'IntermediateVariableConfigFile'");

                // 不存在则创建
                if (!exists)
                {
                    // Uid is NOT NULL and the primary key; the tab characters are only whitespace
                    // inside the SQL.
                    string sql_create = "CREATE TABLE IntermediateVariableConfigFile (\tUid\tvarchar NOT NULL,\tFilesName\tvarchar,\tPRIMARY KEY(Uid));";
                    SQLiteHelper.Db.ExcuteNonQuery(sql_create);
                }

                //高保留字段

                result =
SQLiteHelper.Db.Exists("SELECT 1 FROM sqlite_master WHERE type='table' AND name='ModbusDevicePoint'");

                //会调协议-变量点信息表新增高保留字段
                columnExists =
    SQLiteHelper.Db.Exists("SELECT 1 FROM pragma_table_info('ModbusDevicePoint') WHERE name = 'HiLightTag'");

                if (!columnExists && result)
                {
                    string sql_add =
    @"ALTER TABLE ModbusDevicePoint ADD COLUMN HiLightTag INT";
                    SQLiteHelper.Db.ExcuteNonQuery(sql_add);
                }


            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
    }
}
