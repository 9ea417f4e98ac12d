/*
 * Reads and writes fault-analysis records in SQLite through one shared FaultAnalysisDAL instance.
 * Query methods take a JSON condition string and turn each key that is present into an " and
 * Column = n" clause after "where 1=1". They then map the resulting table to a list of entities,
 * three of them on a thread-pool task. Save methods either insert one entity with named parameters
 * or pass a model to another DAL, along with the Fault_ table name that the query and GetAnyCol
 * methods later read. The GetAnyCol methods split each Fault_ table by GroupId -1 versus all other
 * rows, report a count through a ref parameter and return an open reader. Every catch logs; the
 * query and save methods then return an empty list, null or nothing, while the GetAnyCol methods
 * rethrow.
 */
using helper;
using log4net;
using model.FaultAnalysis;
using Ms.Common.DBHelper;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Threading.Tasks;
using util;

namespace dal
{
    /// <summary>
    /// The class has no instance fields, so public methods can be called on Instance in any order.
    /// The only link between methods is that rows saved into the Fault_ tables and the three insert
    /// tables are what the Query and GetAnyCol methods read back.
    /// </summary>
    public class FaultAnalysisDAL
    {
        /// <summary>
        /// Shared by every method. Each catch block writes to it; most then carry on with a
        /// fallback value, and the GetAnyCol methods rethrow.
        /// </summary>
        private static ILog log = LogManager.GetLogger("FaultAnalysisDAL");

        /// <summary>
        /// Backing field for Instance. It stays null until Instance is first read, and nothing else
        /// assigns it.
        /// </summary>
        private static FaultAnalysisDAL _instance;
        public static FaultAnalysisDAL Instance
        {
            get
            {
                // Creates the object on the first read and returns that same object on every later
                // read.
                _instance = (_instance == null) ? new FaultAnalysisDAL() : _instance;
                return _instance;
            }
        }

        /// <summary>
        /// Returns a task whose result is FaultInformation rows, optionally narrowed to one
        /// GroupFrames value. Only parsing and SQL building run under this try. Errors raised while
        /// the query runs inside the task reach the caller when the task is awaited, not this
        /// catch.
        /// </summary>
        public Task<List<FaultInformation>> QueryFaultInfoAsync(string condition)
        {
            try
            {
                var str = string.Empty;
                // Parses the caller's condition. Any exception from parsing ends in the catch,
                // which returns null instead of a task.
                var json = JsonUtil.ToJObject(condition);
                // GroupFrames is optional; without it, every row of FaultInformation is returned.
                if (!json["GroupFrames"].IsEmpty())
                {
                    // The explicit long conversion of the JToken throws for a value that cannot be
                    // read as a number, which sends control to the catch. For example,
                    // {"GroupFrames":12} appends " and GroupFrames = 12".
                    str += string.Format(" and GroupFrames = {0}", (long)json["GroupFrames"]);
                }

                // The leading column maps ProtocolType 0 to '--', 1 to 'V8' and any other value,
                // NULL included, to 'V6'. The * after it still returns the raw ProtocolType column
                // as well. "where 1=1" lets each optional filter start with " and ", so an empty
                // str still yields valid SQL.
                var sql = "select case when ProtocolType == 0 then '--' else case when ProtocolType == 1 then 'V8' else 'V6' end end AS ProtocolType,* from FaultInformation where 1=1 " + str;

                // The table read and the mapping to entities run on the thread pool, so the caller
                // can await the result without blocking its own thread.
                return Task.Run(() =>
                {
                    return EntityReaderHelper.GetEntities<FaultInformation>(SQLiteHelper.FaultAnalysisDb.GetTable(sql));
                });
            }
            catch (Exception ex)
            {
                log.Error("QueryFaultInfoAsync", ex);
                // Callers that await this method must handle a null task on failure; the
                // list-returning queries below return an empty list instead.
                return null;
            }
        }
        /// <summary>
        /// Reads Fault_ODU_70, the table SaveODU_70_0 targets, synchronously on the caller's
        /// thread. Rows can be filtered by GroupId, DataFrames or both; when both are given they
        /// are ANDed together.
        /// </summary>
        public List<Fault_ODU_70> QuerySYS(string condition)
        {
            try
            {
                var str = string.Empty;
                var json = JsonUtil.ToJObject(condition);
                // Each key is checked on its own, so either filter works alone. With neither key
                // present, the whole table comes back.
                if (!json["GroupId"].IsEmpty())
                {
                    // The long conversion throws for non-numeric values, which ends in the catch
                    // and returns an empty list.
                    str += string.Format(" and GroupId = {0}", (long)json["GroupId"]);
                }

                if (!json["DataFrames"].IsEmpty())
                {
                    str += string.Format(" and DataFrames = {0}", (long)json["DataFrames"]);
                }
                // For example, {"GroupId":3,"DataFrames":2} builds "select * from Fault_ODU_70
                // where 1=1  and GroupId = 3 and DataFrames = 2".
                var sql = "select * from Fault_ODU_70 where 1=1 " + str;
                return EntityReaderHelper.GetEntities<Fault_ODU_70>(SQLiteHelper.FaultAnalysisDb.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error("QueryDriverPage0Async", ex);
                // Any failure yields an empty list, so a caller cannot tell an error from a table
                // with no matching rows.
                return new List<Fault_ODU_70>();
            }
        }

        /// <summary>
        /// Same pattern as QuerySYS, but over Fault_ODU_70_200, the table SaveODU_70_200 targets.
        /// </summary>
        public List<Fault_ODU_70_200> QuerySYS_2(string condition)
        {
            try
            {
                var str = string.Empty;
                var json = JsonUtil.ToJObject(condition);
                if (!json["GroupId"].IsEmpty())
                {
                    str += string.Format(" and GroupId = {0}", (long)json["GroupId"]);
                }

                if (!json["DataFrames"].IsEmpty())
                {
                    // Any non-empty DataFrames entry adds the fixed clause "DataFrames = 1". The
                    // value in the condition is neither read nor converted here.
                    str += " and DataFrames = 1";
                }
                var sql = "select * from Fault_ODU_70_200 where 1=1 " + str;
                return EntityReaderHelper.GetEntities<Fault_ODU_70_200>(SQLiteHelper.FaultAnalysisDb.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error("QueryDriverPage0Async", ex);
                return new List<Fault_ODU_70_200>();
            }
        }
        /// <summary>
        /// Same GroupId and DataFrames filtering as QuerySYS, over Fault_ODU_71, the table
        /// SaveODU_71 targets.
        /// </summary>
        public List<Fault_ODU_71> QueryODU(string condition)
        {
            try
            {
                var str = string.Empty;
                var json = JsonUtil.ToJObject(condition);
                if (!json["GroupId"].IsEmpty())
                {
                    str += string.Format(" and GroupId = {0}", (long)json["GroupId"]);
                }

                if (!json["DataFrames"].IsEmpty())
                {
                    str += string.Format(" and DataFrames = {0}", (long)json["DataFrames"]);
                }
                // For example, {"DataFrames":1} alone builds "select * from Fault_ODU_71 where 1=1
                // and DataFrames = 1".
                var sql = "select * from Fault_ODU_71 where 1=1 " + str;
                return EntityReaderHelper.GetEntities<Fault_ODU_71>(SQLiteHelper.FaultAnalysisDb.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error("QueryDriverPage0Async", ex);
                return new List<Fault_ODU_71>();
            }
        }
        /// <summary>
        /// Same GroupId and DataFrames filtering as QuerySYS, over Fault_Ordinary_IDU_20, the table
        /// SaveOrdinary_IDU_20_0 targets.
        /// </summary>
        public List<Fault_Ordinary_IDU_20> QueryIDU(string condition)
        {
            try
            {
                var str = string.Empty;
                var json = JsonUtil.ToJObject(condition);
                if (!json["GroupId"].IsEmpty())
                {
                    str += string.Format(" and GroupId = {0}", (long)json["GroupId"]);
                }

                if (!json["DataFrames"].IsEmpty())
                {
                    str += string.Format(" and DataFrames = {0}", (long)json["DataFrames"]);
                }
                var sql = "select * from Fault_Ordinary_IDU_20 where 1=1 " + str;
                return EntityReaderHelper.GetEntities<Fault_Ordinary_IDU_20>(SQLiteHelper.FaultAnalysisDb.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error("QueryDriverPage0Async", ex);
                return new List<Fault_Ordinary_IDU_20>();
            }
        }
        /// <summary>
        /// Same GroupId and DataFrames filtering as QuerySYS, over Fault_FullHeat_IDU_20, the table
        /// SaveFullHeat_IDU_20_0 targets.
        /// </summary>
        public List<Fault_FullHeat_IDU_20> QueryIDU_F(string condition)
        {
            try
            {
                var str = string.Empty;
                var json = JsonUtil.ToJObject(condition);
                if (!json["GroupId"].IsEmpty())
                {
                    str += string.Format(" and GroupId = {0}", (long)json["GroupId"]);
                }

                if (!json["DataFrames"].IsEmpty())
                {
                    str += string.Format(" and DataFrames = {0}", (long)json["DataFrames"]);
                }
                var sql = "select * from Fault_FullHeat_IDU_20 where 1=1 " + str;
                return EntityReaderHelper.GetEntities<Fault_FullHeat_IDU_20>(SQLiteHelper.FaultAnalysisDb.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error("QueryDriverPage0Async", ex);
                return new List<Fault_FullHeat_IDU_20>();
            }
        }

        /// <summary>
        /// Returns a task for DriverInformation rows. The condition key is GroupFrames, but its
        /// value is matched against the GroupId column, which SaveDriverInformation fills from
        /// entity.GroupId.
        /// </summary>
        public Task<List<DriverInformation>> QueryDriverPage0Async(string condition)
        {
            try
            {
                var str = string.Empty;
                var json = JsonUtil.ToJObject(condition);
                if (!json["GroupFrames"].IsEmpty())
                {
                    // For example, {"GroupFrames":5} appends " and GroupId = 5".
                    str += string.Format(" and GroupId = {0}", (long)json["GroupFrames"]);
                }

                var sql = "select * from DriverInformation where 1=1 " + str;

                // As in QueryFaultInfoAsync, errors from the query itself occur inside the task
                // and bypass this method's catch.
                return Task.Run(() =>
                {
                    return EntityReaderHelper.GetEntities<DriverInformation>(SQLiteHelper.FaultAnalysisDb.GetTable(sql));
                });
            }
            catch (Exception ex)
            {
                log.Error("QueryDriverPage0Async", ex);
                // A failure while parsing or building the query returns null instead of a task.
                return null;
            }
        }

        /// <summary>
        /// Same as QueryDriverPage0Async, but over FaultWaveformData. The GroupFrames key is again
        /// matched against the GroupId column, which SaveFaultWaveformData fills.
        /// </summary>
        public Task<List<FaultWaveformData>> QueryDriverPage1Async(string condition)
        {
            try
            {
                var str = string.Empty;
                var json = JsonUtil.ToJObject(condition);
                if (!json["GroupFrames"].IsEmpty())
                {
                    // For example, {"GroupFrames":7} appends " and GroupId = 7".
                    str += string.Format(" and GroupId = {0}", (long)json["GroupFrames"]);
                }

                var sql = "select * from FaultWaveformData where 1=1 " + str;

                return Task.Run(() =>
                {
                    return EntityReaderHelper.GetEntities<FaultWaveformData>(SQLiteHelper.FaultAnalysisDb.GetTable(sql));
                });
            }
            catch (Exception ex)
            {
                log.Error("QueryDriverPage0Async", ex);
                return null;
            }
        }

        /// <summary>
        /// Passes the model and groupId to ODU_70_0_DAL with the table name Fault_ODU_70, which
        /// QuerySYS and GetAnyCol70 read. How the row is written and how failures are handled is
        /// decided by that DAL.
        /// </summary>
        public void SaveODU_70_0(model.ODU_70_0 entity, int groupId)
        {
            ODU_70_0_DAL.Instance.Save(entity, "Fault_ODU_70", groupId);
        }
        /// <summary>
        /// Passes the model to ODU_70_200_DAL with the table name Fault_ODU_70_200, which
        /// QuerySYS_2 and GetAnyCol70_200 read.
        /// </summary>
        public void SaveODU_70_200(model.ODU_70_200 entity, int groupId)
        {
           ODU_70_200_DAL.Instance.Save(entity, "Fault_ODU_70_200", groupId);
        }
        /// <summary>
        /// Passes the model to ODU_71_DAL with the table name Fault_ODU_71, which QueryODU and
        /// GetAnyCol71 read.
        /// </summary>
        public void SaveODU_71(model.ODU_71 entity, int groupId)
        {
            ODU_71_DAL.Instance.Save(entity, "Fault_ODU_71", groupId);
        }
        /// <summary>
        /// Passes the model to Ordinary_IDU_20_0_DAL with the table name Fault_Ordinary_IDU_20,
        /// which QueryIDU and GetAnyCol20 read.
        /// </summary>
        public void SaveOrdinary_IDU_20_0(model.Ordinary_IDU_20_0 entity, int groupId)
        {
            Ordinary_IDU_20_0_DAL.Instance.Save(entity, "Fault_Ordinary_IDU_20", groupId);
        }
        /// <summary>
        /// Passes the model to FullHeat_IDU_20_0_DAL with the table name Fault_FullHeat_IDU_20,
        /// which QueryIDU_F and GetAnyCol20_F read.
        /// </summary>
        public void SaveFullHeat_IDU_20_0(model.FullHeat_IDU_20_0 entity,int groupId)
        {
            FullHeat_IDU_20_0_DAL.Instance.Save(entity, "Fault_FullHeat_IDU_20", groupId);
        }



        /// <summary>
        /// Inserts one FaultInformation row, the table QueryFaultInfoAsync reads. The row holds
        /// GroupFrames, FaultNumber, ProtocolType, DeviceType and 68 DevicesFault columns. A null
        /// entity is ignored and any failure is only logged, so the caller gets no signal in either
        /// case.
        /// </summary>
        public void SaveFaultInformation(model.FaultAnalysis.FaultInformation entity)
        {
            try
            {
                if (entity == null)
                {
                    return;
                }

                // Every @name placeholder needs a SQLiteParameter with the same name below. Adding
                // or renaming a column means changing the column list, the VALUES list and the
                // parameter array together.
                var sql = @"INSERT INTO FaultInformation 
                    (GroupFrames,FaultNumber,ProtocolType,DeviceType,DevicesFault1,DevicesFault2,DevicesFault3,DevicesFault4,DevicesFault5,
                    DevicesFault6,DevicesFault7,DevicesFault8,DevicesFault9,DevicesFault10,DevicesFault11,DevicesFault12,DevicesFault13,
                    DevicesFault14,DevicesFault15,DevicesFault16,DevicesFault17,DevicesFault18,DevicesFault19,DevicesFault20,DevicesFault21,
                    DevicesFault22,DevicesFault23,DevicesFault24,DevicesFault25,DevicesFault26,DevicesFault27,DevicesFault28,DevicesFault29,
                    DevicesFault30,DevicesFault31,DevicesFault32,DevicesFault33,DevicesFault34,DevicesFault35,DevicesFault36,DevicesFault37,
                    DevicesFault38,DevicesFault39,DevicesFault40,DevicesFault41,DevicesFault42,DevicesFault43,DevicesFault44,DevicesFault45,
                    DevicesFault46,DevicesFault47,DevicesFault48,DevicesFault49,DevicesFault50,DevicesFault51,DevicesFault52,DevicesFault53,
                    DevicesFault54,DevicesFault55,DevicesFault56,DevicesFault57,DevicesFault58,DevicesFault59,DevicesFault60,DevicesFault61,
                    DevicesFault62,DevicesFault63,DevicesFault64,DevicesFault65,DevicesFault66,DevicesFault67,DevicesFault68)
                    VALUES
                    (@GroupFrames,@FaultNumber,@ProtocolType,@DeviceType,@DevicesFault1,@DevicesFault2,@DevicesFault3,@DevicesFault4,@DevicesFault5,
                    @DevicesFault6,@DevicesFault7,@DevicesFault8,@DevicesFault9,@DevicesFault10,@DevicesFault11,@DevicesFault12,@DevicesFault13,
                    @DevicesFault14,@DevicesFault15,@DevicesFault16,@DevicesFault17,@DevicesFault18,@DevicesFault19,@DevicesFault20,@DevicesFault21,
                    @DevicesFault22,@DevicesFault23,@DevicesFault24,@DevicesFault25,@DevicesFault26,@DevicesFault27,@DevicesFault28,@DevicesFault29,
                    @DevicesFault30,@DevicesFault31,@DevicesFault32,@DevicesFault33,@DevicesFault34,@DevicesFault35,@DevicesFault36,@DevicesFault37,
                    @DevicesFault38,@DevicesFault39,@DevicesFault40,@DevicesFault41,@DevicesFault42,@DevicesFault43,@DevicesFault44,@DevicesFault45,
                    @DevicesFault46,@DevicesFault47,@DevicesFault48,@DevicesFault49,@DevicesFault50,@DevicesFault51,@DevicesFault52,@DevicesFault53,
                    @DevicesFault54,@DevicesFault55,@DevicesFault56,@DevicesFault57,@DevicesFault58,@DevicesFault59,@DevicesFault60,@DevicesFault61,
                    @DevicesFault62,@DevicesFault63,@DevicesFault64,@DevicesFault65,@DevicesFault66,@DevicesFault67,@DevicesFault68)";
                // Each entity property is bound to its placeholder as a parameter instead of being
                // formatted into the SQL text. That is why this insert, unlike the queries, needs
                // no numeric conversion.
                SQLiteParameter[] parameters =
                {
                    new SQLiteParameter("@GroupFrames", entity.GroupFrames),
                    new SQLiteParameter("@FaultNumber", entity.FaultNumber),
                    new SQLiteParameter("@ProtocolType", entity.ProtocolType),
                    new SQLiteParameter("@DeviceType", entity.DeviceType),
                    new SQLiteParameter("@DevicesFault1", entity.DevicesFault1),
                    new SQLiteParameter("@DevicesFault2", entity.DevicesFault2),
                    new SQLiteParameter("@DevicesFault3", entity.DevicesFault3),
                    new SQLiteParameter("@DevicesFault4", entity.DevicesFault4),
                    new SQLiteParameter("@DevicesFault5", entity.DevicesFault5),
                    new SQLiteParameter("@DevicesFault6", entity.DevicesFault6),
                    new SQLiteParameter("@DevicesFault7", entity.DevicesFault7),
                    new SQLiteParameter("@DevicesFault8", entity.DevicesFault8),
                    new SQLiteParameter("@DevicesFault9", entity.DevicesFault9),
                    new SQLiteParameter("@DevicesFault10", entity.DevicesFault10),
                    new SQLiteParameter("@DevicesFault11", entity.DevicesFault11),
                    new SQLiteParameter("@DevicesFault12", entity.DevicesFault12),
                    new SQLiteParameter("@DevicesFault13", entity.DevicesFault13),
                    new SQLiteParameter("@DevicesFault14", entity.DevicesFault14),
                    new SQLiteParameter("@DevicesFault15", entity.DevicesFault15),
                    new SQLiteParameter("@DevicesFault16", entity.DevicesFault16),
                    new SQLiteParameter("@DevicesFault17", entity.DevicesFault17),
                    new SQLiteParameter("@DevicesFault18", entity.DevicesFault18),
                    new SQLiteParameter("@DevicesFault19", entity.DevicesFault19),
                    new SQLiteParameter("@DevicesFault20", entity.DevicesFault20),
                    new SQLiteParameter("@DevicesFault21", entity.DevicesFault21),
                    new SQLiteParameter("@DevicesFault22", entity.DevicesFault22),
                    new SQLiteParameter("@DevicesFault23", entity.DevicesFault23),
                    new SQLiteParameter("@DevicesFault24", entity.DevicesFault24),
                    new SQLiteParameter("@DevicesFault25", entity.DevicesFault25),
                    new SQLiteParameter("@DevicesFault26", entity.DevicesFault26),
                    new SQLiteParameter("@DevicesFault27", entity.DevicesFault27),
                    new SQLiteParameter("@DevicesFault28", entity.DevicesFault28),
                    new SQLiteParameter("@DevicesFault29", entity.DevicesFault29),
                    new SQLiteParameter("@DevicesFault30", entity.DevicesFault30),
                    new SQLiteParameter("@DevicesFault31", entity.DevicesFault31),
                    new SQLiteParameter("@DevicesFault32", entity.DevicesFault32),
                    new SQLiteParameter("@DevicesFault33", entity.DevicesFault33),
                    new SQLiteParameter("@DevicesFault34", entity.DevicesFault34),
                    new SQLiteParameter("@DevicesFault35", entity.DevicesFault35),
                    new SQLiteParameter("@DevicesFault36", entity.DevicesFault36),
                    new SQLiteParameter("@DevicesFault37", entity.DevicesFault37),
                    new SQLiteParameter("@DevicesFault38", entity.DevicesFault38),
                    new SQLiteParameter("@DevicesFault39", entity.DevicesFault39),
                    new SQLiteParameter("@DevicesFault40", entity.DevicesFault40),
                    new SQLiteParameter("@DevicesFault41", entity.DevicesFault41),
                    new SQLiteParameter("@DevicesFault42", entity.DevicesFault42),
                    new SQLiteParameter("@DevicesFault43", entity.DevicesFault43),
                    new SQLiteParameter("@DevicesFault44", entity.DevicesFault44),
                    new SQLiteParameter("@DevicesFault45", entity.DevicesFault45),
                    new SQLiteParameter("@DevicesFault46", entity.DevicesFault46),
                    new SQLiteParameter("@DevicesFault47", entity.DevicesFault47),
                    new SQLiteParameter("@DevicesFault48", entity.DevicesFault48),
                    new SQLiteParameter("@DevicesFault49", entity.DevicesFault49),
                    new SQLiteParameter("@DevicesFault50", entity.DevicesFault50),
                    new SQLiteParameter("@DevicesFault51", entity.DevicesFault51),
                    new SQLiteParameter("@DevicesFault52", entity.DevicesFault52),
                    new SQLiteParameter("@DevicesFault53", entity.DevicesFault53),
                    new SQLiteParameter("@DevicesFault54", entity.DevicesFault54),
                    new SQLiteParameter("@DevicesFault55", entity.DevicesFault55),
                    new SQLiteParameter("@DevicesFault56", entity.DevicesFault56),
                    new SQLiteParameter("@DevicesFault57", entity.DevicesFault57),
                    new SQLiteParameter("@DevicesFault58", entity.DevicesFault58),
                    new SQLiteParameter("@DevicesFault59", entity.DevicesFault59),
                    new SQLiteParameter("@DevicesFault60", entity.DevicesFault60),
                    new SQLiteParameter("@DevicesFault61", entity.DevicesFault61),
                    new SQLiteParameter("@DevicesFault62", entity.DevicesFault62),
                    new SQLiteParameter("@DevicesFault63", entity.DevicesFault63),
                    new SQLiteParameter("@DevicesFault64", entity.DevicesFault64),
                    new SQLiteParameter("@DevicesFault65", entity.DevicesFault65),
                    new SQLiteParameter("@DevicesFault66", entity.DevicesFault66),
                    new SQLiteParameter("@DevicesFault67", entity.DevicesFault67),
                    new SQLiteParameter("@DevicesFault68", entity.DevicesFault68),
                };

                // Runs the insert on FaultAnalysisDb, the same database the query methods and
                // GetAnyCol methods read.
                SQLiteHelper.FaultAnalysisDb.ExcuteNonQuery(sql, parameters);
            }
            catch (Exception ex)
            {
                log.Error("Save the FaultInformation table failed.", ex);
            }
        }

        /// <summary>
        /// Inserts one DriverInformation row, the table QueryDriverPage0Async reads. GroupId is the
        /// column that query filters on. A null entity and any failure are handled as in
        /// SaveFaultInformation.
        /// </summary>
        public void SaveDriverInformation(model.FaultAnalysis.DriverInformation entity)
        {
            try
            {
                if (entity == null)
                {
                    return;
                }
                // Column and placeholder names must match the table and the parameter names letter
                // for letter, keeping the spellings used here.
                var sql = @"INSERT INTO DriverInformation 
                    (
                        GroupId,DataFrames,FaultMotor,FaultCount,FaultCode,DriverVersion,FaultMotorDriverVersion,FaultMotorCode,
                        FaultTime,CompressorSetSpeed,FanSetSpeed,AmbientTemperature,RunModel,CompressorRunFrequency,
                        CompressorRunElectricity,CompressorModuleTemp,BoforeCompressorFaultVs,BoforeCompressorFaultModulationRate,
                        FanRunSpeed,FanRunElectricity,FanModuleTemp,BoforeFanFaultVs,BoforeFanFaultModulationRate,FaultVoltage,
                        Fault10sVoltageMax,Fault10sVoltageMin,PoweRharmonic,
                        Fault1sElectricityMax,Fault10msElectricityMax,FaultDataSamplingPeriod,FaultMotorStartSpeed
                    )
                    VALUES
                    (
                        @GroupId,@DataFrames,@FaultMotor,@FaultCount,@FaultCode,@DriverVersion,@FaultMotorDriverVersion,@FaultMotorCode,
                        @FaultTime,@CompressorSetSpeed,@FanSetSpeed,@AmbientTemperature,@RunModel,@CompressorRunFrequency,
                        @CompressorRunElectricity,@CompressorModuleTemp,@BoforeCompressorFaultVs,@BoforeCompressorFaultModulationRate,
                        @FanRunSpeed,@FanRunElectricity,@FanModuleTemp,@BoforeFanFaultVs,@BoforeFanFaultModulationRate,@FaultVoltage,
                        @Fault10sVoltageMax,@Fault10sVoltageMin,@PoweRharmonic,@Fault1sElectricityMax,@Fault10msElectricityMax,
                        @FaultDataSamplingPeriod,@FaultMotorStartSpeed
                    )";
                // There are 31 parameters, one for each column listed above. A parameter missing
                // from this array leaves its placeholder unbound.
                SQLiteParameter[] parameters =
                {
                    new SQLiteParameter("@GroupId", entity.GroupId),
                    new SQLiteParameter("@DataFrames", entity.DataFrames),
                    new SQLiteParameter("@FaultMotor", entity.FaultMotor),
                    new SQLiteParameter("@FaultCount", entity.FaultCount),
                    new SQLiteParameter("@FaultCode", entity.FaultCode),
                    new SQLiteParameter("@DriverVersion", entity.DriverVersion),
                    new SQLiteParameter("@FaultMotorDriverVersion", entity.FaultMotorDriverVersion),
                    new SQLiteParameter("@FaultMotorCode", entity.FaultMotorCode),
                    new SQLiteParameter("@FaultTime", entity.FaultTime),
                    new SQLiteParameter("@CompressorSetSpeed", entity.CompressorSetSpeed),
                    new SQLiteParameter("@FanSetSpeed", entity.FanSetSpeed),
                    new SQLiteParameter("@AmbientTemperature", entity.AmbientTemperature),
                    new SQLiteParameter("@RunModel", entity.RunModel),
                    new SQLiteParameter("@CompressorRunFrequency", entity.CompressorRunFrequency),
                    new SQLiteParameter("@CompressorRunElectricity", entity.CompressorRunElectricity),
                    new SQLiteParameter("@CompressorModuleTemp", entity.CompressorModuleTemp),
                    new SQLiteParameter("@BoforeCompressorFaultVs", entity.BoforeCompressorFaultVs),
                    new SQLiteParameter("@BoforeCompressorFaultModulationRate", entity.BoforeCompressorFaultModulationRate),
                    new SQLiteParameter("@FanRunSpeed", entity.FanRunSpeed),
                    new SQLiteParameter("@FanRunElectricity", entity.FanRunElectricity),
                    new SQLiteParameter("@FanModuleTemp", entity.FanModuleTemp),
                    new SQLiteParameter("@BoforeFanFaultVs", entity.BoforeFanFaultVs),
                    new SQLiteParameter("@BoforeFanFaultModulationRate", entity.BoforeFanFaultModulationRate),
                    new SQLiteParameter("@FaultVoltage", entity.FaultVoltage),
                    new SQLiteParameter("@Fault10sVoltageMax", entity.Fault10sVoltageMax),
                    new SQLiteParameter("@Fault10sVoltageMin", entity.Fault10sVoltageMin),
                    new SQLiteParameter("@PoweRharmonic", entity.PoweRharmonic),
                    new SQLiteParameter("@Fault1sElectricityMax", entity.Fault1sElectricityMax),
                    new SQLiteParameter("@Fault10msElectricityMax", entity.Fault10msElectricityMax),
                    new SQLiteParameter("@FaultDataSamplingPeriod", entity.FaultDataSamplingPeriod),
                    new SQLiteParameter("@FaultMotorStartSpeed", entity.FaultMotorStartSpeed)
                };

                SQLiteHelper.FaultAnalysisDb.ExcuteNonQuery(sql, parameters);
            }
            catch (Exception ex)
            {
                log.Error("Save the DriverInformation table failed.", ex);
            }
        }

        /// <summary>
        /// Inserts one FaultWaveformData row, 34 values in all: GroupId, DataFrames, high and low
        /// columns for four Celerity and four Slow channels, and the same 16 columns again with an
        /// X_ prefix.
        /// </summary>
        public void SaveFaultWaveformData(model.FaultAnalysis.FaultWaveformData entity)
        {
            try
            {
                if (entity == null)
                {
                    return;
                }
                // The column list and the VALUES list must stay in step with the parameter array
                // below. The same 34 names appear in all three places.
                var sql = @"INSERT INTO FaultWaveformData 
                    (GroupId,DataFrames,
                    CelerityChannel1_H,CelerityChannel1_L,CelerityChannel2_H,CelerityChannel2_L,CelerityChannel3_H,CelerityChannel3_L,CelerityChannel4_H,CelerityChannel4_L,
                    SlowChannel1_H,SlowChannel1_L,SlowChannel2_H,SlowChannel2_L,SlowChannel3_H,SlowChannel3_L,SlowChannel4_H,SlowChannel4_L,
                    X_CelerityChannel1_H,X_CelerityChannel1_L,X_CelerityChannel2_H,X_CelerityChannel2_L,X_CelerityChannel3_H,X_CelerityChannel3_L,X_CelerityChannel4_H,X_CelerityChannel4_L,
                    X_SlowChannel1_H,X_SlowChannel1_L,X_SlowChannel2_H,X_SlowChannel2_L,X_SlowChannel3_H,X_SlowChannel3_L,X_SlowChannel4_H,X_SlowChannel4_L)
                    VALUES
                    (@GroupId,@DataFrames,
                    @CelerityChannel1_H,@CelerityChannel1_L,@CelerityChannel2_H,@CelerityChannel2_L,@CelerityChannel3_H,@CelerityChannel3_L,@CelerityChannel4_H,@CelerityChannel4_L,
                    @SlowChannel1_H,@SlowChannel1_L,@SlowChannel2_H,@SlowChannel2_L,@SlowChannel3_H,@SlowChannel3_L,@SlowChannel4_H,@SlowChannel4_L,
                    @X_CelerityChannel1_H,@X_CelerityChannel1_L,@X_CelerityChannel2_H,@X_CelerityChannel2_L,@X_CelerityChannel3_H,@X_CelerityChannel3_L,@X_CelerityChannel4_H,@X_CelerityChannel4_L,
                    @X_SlowChannel1_H,@X_SlowChannel1_L,@X_SlowChannel2_H,@X_SlowChannel2_L,@X_SlowChannel3_H,@X_SlowChannel3_L,@X_SlowChannel4_H,@X_SlowChannel4_L)";
                SQLiteParameter[] parameters =
                {
                    new SQLiteParameter("@GroupId", entity.GroupId),
                    new SQLiteParameter("@DataFrames", entity.DataFrames),
                    new SQLiteParameter("@CelerityChannel1_H", entity.CelerityChannel1_H),
                    new SQLiteParameter("@CelerityChannel1_L", entity.CelerityChannel1_L),
                    new SQLiteParameter("@CelerityChannel2_H", entity.CelerityChannel2_H),
                    new SQLiteParameter("@CelerityChannel2_L", entity.CelerityChannel2_L),
                    new SQLiteParameter("@CelerityChannel3_H", entity.CelerityChannel3_H),
                    new SQLiteParameter("@CelerityChannel3_L", entity.CelerityChannel3_L),
                    new SQLiteParameter("@CelerityChannel4_H", entity.CelerityChannel4_H),
                    new SQLiteParameter("@CelerityChannel4_L", entity.CelerityChannel4_L),
                    new SQLiteParameter("@SlowChannel1_H", entity.SlowChannel1_H),
                    new SQLiteParameter("@SlowChannel1_L", entity.SlowChannel1_L),
                    new SQLiteParameter("@SlowChannel2_H", entity.SlowChannel2_H),
                    new SQLiteParameter("@SlowChannel2_L", entity.SlowChannel2_L),
                    new SQLiteParameter("@SlowChannel3_H", entity.SlowChannel3_H),
                    new SQLiteParameter("@SlowChannel3_L", entity.SlowChannel3_L),
                    new SQLiteParameter("@SlowChannel4_H", entity.SlowChannel4_H),
                    new SQLiteParameter("@SlowChannel4_L", entity.SlowChannel4_L),
                    new SQLiteParameter("@X_CelerityChannel1_H", entity.X_CelerityChannel1_H),
                    new SQLiteParameter("@X_CelerityChannel1_L", entity.X_CelerityChannel1_L),
                    new SQLiteParameter("@X_CelerityChannel2_H", entity.X_CelerityChannel2_H),
                    new SQLiteParameter("@X_CelerityChannel2_L", entity.X_CelerityChannel2_L),
                    new SQLiteParameter("@X_CelerityChannel3_H", entity.X_CelerityChannel3_H),
                    new SQLiteParameter("@X_CelerityChannel3_L", entity.X_CelerityChannel3_L),
                    new SQLiteParameter("@X_CelerityChannel4_H", entity.X_CelerityChannel4_H),
                    new SQLiteParameter("@X_CelerityChannel4_L", entity.X_CelerityChannel4_L),
                    new SQLiteParameter("@X_SlowChannel1_H", entity.X_SlowChannel1_H),
                    new SQLiteParameter("@X_SlowChannel1_L", entity.X_SlowChannel1_L),
                    new SQLiteParameter("@X_SlowChannel2_H", entity.X_SlowChannel2_H),
                    new SQLiteParameter("@X_SlowChannel2_L", entity.X_SlowChannel2_L),
                    new SQLiteParameter("@X_SlowChannel3_H", entity.X_SlowChannel3_H),
                    new SQLiteParameter("@X_SlowChannel3_L", entity.X_SlowChannel3_L),
                    new SQLiteParameter("@X_SlowChannel4_H", entity.X_SlowChannel4_H),
                    new SQLiteParameter("@X_SlowChannel4_L", entity.X_SlowChannel4_L),
                };

                SQLiteHelper.FaultAnalysisDb.ExcuteNonQuery(sql, parameters);
            }
            catch (Exception ex)
            {
                log.Error("Save the FaultWaveformData table failed.", ex);
            }
        }

        /// <summary>
        /// 查询故障分析参数
        /// </summary>
        public List<FaultAnalysisParameter> GetFaultAnalysisParameters(string condition)
        {
            // Reads FaultAnalysisParameter rows from ConfigDb, not FaultAnalysisDb, optionally
            // filtered by a numeric Type. On failure it logs the exception and returns an empty
            // list.
            try
            {
                var str = string.Empty;
                var json = JsonUtil.ToJObject(condition);
                if (!json["Type"].IsEmpty())
                {
                    // For example, {"Type":2} builds "select * from FaultAnalysisParameter where
                    // 1=1  and Type = 2".
                    str += string.Format(" and Type = {0}", (long)json["Type"]);
                }

                var sql = "select * from FaultAnalysisParameter where 1=1 " + str;

                return EntityReaderHelper.GetEntities<FaultAnalysisParameter>(SQLiteHelper.ConfigDb.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error( ex);
                return new List<FaultAnalysisParameter>();
            }
        }

        /// <summary>
        /// Counts rows of Fault_ODU_70 and then opens a reader over them. pilotRun selects rows
        /// whose GroupId is -1; otherwise every other row is selected. The count comes back through
        /// the ref parameter and the rows through the returned open reader, which the caller must
        /// read and close.
        /// </summary>
        public SQLiteDataReader GetAnyCol70(ref int count, bool pilotRun = false)
        {
            try
            {
                var str = string.Empty;
                // Both queries below share this clause, so the count and the reader cover the same
                // GroupId subset.
                if (pilotRun)
                {
                    str += " and GroupId = -1";
                }
                else
                {
                    str += " and GroupId <> -1";
                }
                #region count
                // COUNT(Target_device_address) counts only rows where that column is not NULL. The
                // count can therefore be lower than the number of rows the reader later yields.
                var countSql = "SELECT COUNT(Target_device_address) AS count from Fault_ODU_70 where 1=1 " + str;

                var reader = (SQLiteDataReader)SQLiteHelper.FaultAnalysisDb.GetDataReader(countSql);
                // COUNT returns a single row, so count is assigned once. For example, 40 non-pilot
                // rows, all with an address, give count = 40.
                while (reader.Read())
                {
                    count = reader.GetInt32(0);
                }
                // Closes the count reader before the row query runs. The second reader is left
                // open for the caller.
                reader.Close();
                #endregion

                var sql = "select * from Fault_ODU_70 where 1=1 " + str;
                return (SQLiteDataReader)SQLiteHelper.FaultAnalysisDb.GetDataReader(sql);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // Unlike the query methods, this rethrows after logging. count keeps its incoming
                // value if the failure happens before the count row is read.
                throw ex;
            }
        }
        /// <summary>
        /// Same count-then-reader pattern as GetAnyCol70, over Fault_ODU_70_200, split on GroupId
        /// -1 by pilotRun.
        /// </summary>
        public SQLiteDataReader GetAnyCol70_200(ref int count, bool pilotRun = false)
        {
            try
            {
                var str = string.Empty;
                if (pilotRun)
                {
                    str += " and GroupId = -1";
                }
                else
                {
                    str += " and GroupId <> -1";
                }
                #region count
                // This count likewise skips rows whose Target_device_address is NULL.
                var countSql = "SELECT COUNT(Target_device_address) AS count from Fault_ODU_70_200 where 1=1 " + str;

                var reader = (SQLiteDataReader)SQLiteHelper.FaultAnalysisDb.GetDataReader(countSql);
                while (reader.Read())
                {
                    count = reader.GetInt32(0);
                }
                reader.Close();
                #endregion

                var sql = "select * from Fault_ODU_70_200 where 1=1 " + str;
                return (SQLiteDataReader)SQLiteHelper.FaultAnalysisDb.GetDataReader(sql);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Same count-then-reader pattern as GetAnyCol70, over Fault_ODU_71. The caller owns and
        /// closes the returned reader.
        /// </summary>
        public SQLiteDataReader GetAnyCol71(ref int count, bool pilotRun = false)
        {
            try
            {
                var str = string.Empty;
                if (pilotRun)
                {
                    str += " and GroupId = -1";
                }
                else
                {
                    str += " and GroupId <> -1";
                }
                #region count
                // This count likewise skips rows whose Target_device_address is NULL.
                var countSql = "SELECT COUNT(Target_device_address) AS count from Fault_ODU_71 where 1=1 " + str;

                var reader = (SQLiteDataReader)SQLiteHelper.FaultAnalysisDb.GetDataReader(countSql);
                while (reader.Read())
                {
                    count = reader.GetInt32(0);
                }
                reader.Close();
                #endregion

                var sql = "select * from Fault_ODU_71 where 1=1 " + str;
                return (SQLiteDataReader)SQLiteHelper.FaultAnalysisDb.GetDataReader(sql);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Same count-then-reader pattern as GetAnyCol70, over Fault_Ordinary_IDU_20. The caller
        /// owns and closes the returned reader.
        /// </summary>
        public SQLiteDataReader GetAnyCol20(ref int count, bool pilotRun = false)
        {
            try
            {
                var str = string.Empty;
                if (pilotRun)
                {
                    str += " and GroupId = -1";
                }
                else
                {
                    str += " and GroupId <> -1";
                }
                #region count
                // This count likewise skips rows whose Target_device_address is NULL.
                var countSql = "SELECT COUNT(Target_device_address) AS count from Fault_Ordinary_IDU_20 where 1=1 " + str;

                var reader = (SQLiteDataReader)SQLiteHelper.FaultAnalysisDb.GetDataReader(countSql);
                while (reader.Read())
                {
                    count = reader.GetInt32(0);
                }
                reader.Close();
                #endregion

                var sql = "select * from Fault_Ordinary_IDU_20 where 1=1 " + str;
                return (SQLiteDataReader)SQLiteHelper.FaultAnalysisDb.GetDataReader(sql);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Same count-then-reader pattern as GetAnyCol70, over Fault_FullHeat_IDU_20. The caller
        /// owns and closes the returned reader.
        /// </summary>
        public SQLiteDataReader GetAnyCol20_F(ref int count, bool pilotRun = false)
        {
            try
            {
                var str = string.Empty;
                if (pilotRun)
                {
                    str += " and GroupId = -1";
                }
                else
                {
                    str += " and GroupId <> -1";
                }
                #region count
                // This count likewise skips rows whose Target_device_address is NULL.
                var countSql = "SELECT COUNT(Target_device_address) AS count from Fault_FullHeat_IDU_20 where 1=1 " + str;

                var reader = (SQLiteDataReader)SQLiteHelper.FaultAnalysisDb.GetDataReader(countSql);
                while (reader.Read())
                {
                    count = reader.GetInt32(0);
                }
                reader.Close();
                #endregion

                var sql = "select * from Fault_FullHeat_IDU_20 where 1=1 " + str;
                return (SQLiteDataReader)SQLiteHelper.FaultAnalysisDb.GetDataReader(sql);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // Rethrows after logging, as in the other GetAnyCol methods, so callers must
                // handle database errors themselves.
                throw ex;
            }
        }
    }
}
