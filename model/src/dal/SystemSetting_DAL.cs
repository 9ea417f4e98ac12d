/*
 * Stores application settings in the systemsetting table and checks the three kinds of password
 * the program accepts. Each setter rewrites one column on every row of the table in
 * SQLiteHelper.ConfigDb and reports whether any row changed, so it returns false when the table is
 * empty. Setters rethrow their errors. GetSystemSettingInfo and ExportOrImportInsert take a
 * DbHelper, so the caller decides which database is read from or written to. The password checks
 * compare the input with an expected value built in code, and on error they log and return false
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ms.Common.DBHelper;
using log4net;
using helper;
using System.Data.SQLite;
using System.Reflection;
using util;
using model;

namespace dal
{
    public class SystemSetting_DAL
    {
        private static ILog log = LogManager.GetLogger("SystemSetting_DAL");

        /// <summary>
        /// Created on the first access to Instance and shared after that.
        /// </summary>
        private static SystemSetting_DAL _instance;

        public static SystemSetting_DAL Instance
        {
            get { 
                if (_instance == null)
                {
                    _instance = new SystemSetting_DAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Only the first row is used. An empty table yields a new, default-valued
        /// SystemSettingEntity rather than null. Errors are logged and rethrown.
        /// </summary>
        public SystemSettingEntity GetSystemSettingInfo(DbHelper dbHelper)
        {
            try
            {
                var entity = new SystemSettingEntity();
                string sql = "select * from systemsetting";
                var temp = ConverterUtil<model.SystemSettingEntity>.FillModel(dbHelper.GetTable(sql));
                if (temp.Count > 0)
                {
                    entity = temp[0];
                }
                return entity;
            }
            catch (Exception ex)
            {
                log.Error("Select the system setting information failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 设置轮询周期数
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public bool SetPollingCycles(int time)
        {
            try
            { 
                // The update has no where clause, so every row receives the value. The method
                // returns true when at least one row changed. The other single-column setters
                // below follow the same rule.
                string str = string.Format(@"update SystemSetting set PollingCycles={0}", time);
                return SQLiteHelper.ConfigDb.ExcuteNonQuery(str) == 0 ?false:true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置轮询周期时间
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public bool SetPollingCycleTime(int time)
        {
            try
            {
                string str = string.Format(@"update SystemSetting set PollingCycleTime={0}", time);
                return SQLiteHelper.ConfigDb.ExcuteNonQuery(str) == 0? false:true; 
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 串口设置
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool SetSerialPortName(string name, System.IO.Ports.Parity parity, System.IO.Ports.StopBits stopBits, int registerAddress, int coilAddress)
        {
            try
            {
                // Parity and stop bits are stored as their enum integer values inside quotes, and
                // the register and coil address widths as plain integers. The port name is bound
                // as a parameter, with null stored as an empty string.
                string str = string.Format(@"update systemsetting set SerialPortName = @name,SerialParity = '{0}',SerialStopBits = '{1}',RegisterAddressBit = {2},CoilAddressBit = {3}", parity.ToInt(), stopBits.ToInt(), registerAddress, coilAddress);
                return SQLiteHelper.ConfigDb.ExcuteNonQuery(str, new SQLiteParameter[] { new SQLiteParameter("@name", name ?? string.Empty) }) == 0 ? false : true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// rtu设置
        /// </summary>
        /// <param name="name"></param>
        /// <param name="baudRate"></param>
        /// <returns></returns>
        public bool SetSerialPortName(string name, int baudRate)
        {
            try
            {
                // This overload writes the separate RTU port name and baud rate columns. It leaves
                // the serial parity, stop bits and address settings unchanged.
                string str = string.Format(@"update systemsetting set PortName_Rtu = @name,BaudRate_Rtu = {0}", baudRate);
                return SQLiteHelper.ConfigDb.ExcuteNonQuery(str, new SQLiteParameter[] { new SQLiteParameter("@name", name ?? string.Empty) }) == 0 ? false : true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置数据刷新时间
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public bool SetDataRefreshTime(int num)
        {
            try
            {
                string str = string.Format(@"update systemsetting set RefreshDataTime = {0}", num);
                return SQLiteHelper.ConfigDb.ExcuteNonQuery(str) == 0 ? false : true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 设置单位
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        public bool SetUnit(UnitEnum unit)
        {
            try
            {
                // The enum is stored as its integer value.
                string str = string.Format(@"update systemsetting set Unit = {0}", Convert.ToInt32(unit));
                return SQLiteHelper.ConfigDb.ExcuteNonQuery(str) == 0 ? false : true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置语言
        /// </summary>
        /// <param name="languageEnum"></param>
        /// <returns></returns>
        public bool SetLanguage(LanguageEnum languageEnum)
        {
            try
            {
                // The language enum is stored as its integer value.
                string str = string.Format(@"update systemsetting set Language = {0}", Convert.ToInt32(languageEnum));
                return SQLiteHelper.ConfigDb.ExcuteNonQuery(str) == 0 ? false : true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取或设置轮询是否获取中间变量数据
        /// </summary>
        public bool SetIntVar(bool isNo)
        {
            try
            {
                // Convert.ToInt32 turns true into 1 and false into 0.
                string str = string.Format("update systemsetting set PollTheIntermediateVariable = {0}", Convert.ToInt32(isNo));
                return SQLiteHelper.ConfigDb.ExcuteNonQuery(str) == 0 ? false : true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 自动检测串口状态改参数读取发生故障的时候是自动切换成功
        /// </summary>
        /// <param name="isNo"></param>
        /// <returns></returns>
        public bool SetAutoCheckVarCommandPoll(bool isNo)
        {
            try
            {
                // Stored as 1 or 0, the same way as SetIntVar.
                string str = string.Format("update systemsetting set AutoCheckCommandPoll = {0}", Convert.ToInt32(isNo));
                return SQLiteHelper.ConfigDb.ExcuteNonQuery(str) == 0 ? false : true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 采集全命令间隔
        /// </summary>
        /// <param name="collectAllCommandIntervals"></param>
        /// <returns></returns>
        public bool SetCollectAllCommandIntervals(int collectAllCommandIntervals)
        {
            try
            {
                string str = string.Format("update systemsetting set CollectAllCommandIntervals = {0}", collectAllCommandIntervals);
                return SQLiteHelper.ConfigDb.ExcuteNonQuery(str) == 0 ? false : true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 串口通信超时
        /// </summary>
        /// <param name="serialTimeOut"></param>
        /// <returns></returns>
        public bool SetSerialTimeOut(int serialTimeOut)
        {
            try
            {
                string str = string.Format("update systemsetting set SerialTimeOut = {0}", serialTimeOut);
                return SQLiteHelper.ConfigDb.ExcuteNonQuery(str) == 0 ? false : true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 故障导出路径
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool SetFaultyPath(string path)
        {
            try
            {
                // The path is bound as a parameter, so quotes and other characters are stored
                // unchanged. null becomes an empty string.
                string str = "update systemsetting set FaultExprotPath = @path";
                return SQLiteHelper.ConfigDb.ExcuteNonQuery(str, new SQLiteParameter[] { new SQLiteParameter("@path", path ?? string.Empty) }) == 0 ? false : true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 验证标准密码
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool VerifyStandardPassword(string password)
        {
            try
            {
                bool flag = false;
                // The expected code comes from Extensions.GenerateRandomCode with a fixed
                // argument, and the comparison is exact and case-sensitive. A null password throws
                // inside the try, is logged, and returns false.
                string strScr =Extensions.GenerateRandomCode(1358);
                if (password.Equals(strScr))
                {
                    flag = true;
                }
                return flag;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 验证开发者密码
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool VerifyDeveloperPassword(string password)
        {
            try
            {
                bool flag = false;
                // The same check as VerifyStandardPassword, with a different fixed argument.
                string strScr = Extensions.GenerateRandomCode(2469);
                if (password.Equals(strScr))
                {
                    flag = true;
                }
                return flag;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 验证特殊密码
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool VerifySpecialPassword(string password)
        {
            try
            {
                bool flag = false;
                // The expected value comes from the local clock: "HHmmdd" is reversed, read as a
                // number, and 3535 is added. At 14:25 on the 7th, "142507" reverses to "705241",
                // giving 708776. The value changes every minute.
                string strTime = DateTime.Now.ToString("HHmmdd");
                var arrTime = strTime.ToCharArray();
                Array.Reverse(arrTime);
                string strRes = new string(arrTime);
                int all = Convert.ToInt32(strRes) + 3535;
                // PadLeft restores the six-digit width when the reversed text began with zeros. On
                // the 10th at 09:05, "090510" reverses to "015090", and 15090 + 3535 = 18625 is
                // padded to "018625". The reversed text starts with the day's digits, at most 93,
                // so the sum never grows past six digits.
                string pd = Convert.ToString(all).PadLeft(6, '0');
                if (password.Equals(pd))
                {
                    flag = true;
                }
                return flag;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 设置曲线刷新分段间隔
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public bool SetCurveSubsection(int n)
        {
            try
            {
                // Stored as given, with no range check, on every row.
                string str = string.Format("update systemsetting set CurveSubsection = {0}", n);
                return SQLiteHelper.ConfigDb.ExcuteNonQuery(str) == 0 ? false : true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Inserts one SystemSettingEntity as a new row of SystemSetting through the given
        /// dbHelper, mapping each public property to a column of the same name. Unlike the setters,
        /// failures here are only logged, so the caller cannot tell whether the row was written.
        /// </summary>
        public void ExportOrImportInsert(SystemSettingEntity entity, DbHelper dbHelper)
        {
            try
            {
                string colNames = string.Empty;
                string sqlValues = string.Empty;
                var DbParameters = new List<SQLiteParameter>();
                string sql = "insert into " + "SystemSetting" + " ({0}) values({1})";
                var propertiesEntity = entity.GetType().GetProperties();
                foreach (var pEntity in propertiesEntity)
                {
                    if (string.IsNullOrEmpty(colNames))
                    {
                        colNames += pEntity.Name;
                        sqlValues += "@" + pEntity.Name;
                    }
                    else
                    {
                        colNames += "," + pEntity.Name;
                        sqlValues += ",@" + pEntity.Name;
                    }
                    // Null becomes an empty string and an enum becomes its integer. Other values,
                    // including DateTime, are passed as they are, unlike SYS_2B_DAL.Save, which
                    // formats dates as text.
                    if (pEntity.GetValue(entity) == null)
                    {
                        DbParameters.Add(new SQLiteParameter("@" + pEntity.Name, ""));
                    }
                    else if (pEntity.GetValue(entity) is Enum)
                    {
                        DbParameters.Add(new SQLiteParameter("@" + pEntity.Name, Convert.ToInt32(pEntity.GetValue(entity))));
                    }
                    else
                    {
                        DbParameters.Add(new SQLiteParameter("@" + pEntity.Name, pEntity.GetValue(entity)));
                    }
                }
                dbHelper.ExcuteNonQuery(string.Format(sql, colNames, sqlValues), DbParameters.ToArray());
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

        }
    }
}
