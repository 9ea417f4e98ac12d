/*
 * Copies recorded device data from SQLite readers into Excel workbooks or a CSV file, and reads
 * Modbus point definitions back from Excel sheets. Each export builds an ordered list of table
 * keys, loads parameter metadata and resolves display names through WPF resources, then asks a DAL
 * for a reader per key, writes a header row and copies every row with a type-dependent cell value.
 * A target path without ".xlsx" is treated as a folder, and the file name is built from the
 * recorded time range that one of the queries reports. The Modbus export fills one sheet per slave
 * from parallel tasks on a shared streaming workbook, with sheet creation serialized by the class
 * lock. Failures are logged through the static logger and reported to callers as a false result
 * with the exception message, except in the CSV export, which returns nothing.
 */
using model;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media;
using Newtonsoft.Json;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.Reflection;
using NPOI.SS.Util;
using System.Threading.Tasks;
using dal;
using System.Windows.Controls;
using NPOI.HSSF.Util;
using static NPOI.HSSF.Util.HSSFColor;
using NPOI.XSSF.Streaming;
using System.Data.SQLite;
using log4net;
using NPOI.OpenXmlFormats.Dml;
using System.Data.Common;
using backend;
using backend.dal.modbus;
using backend.dal.Middleware;
using handler;
using model.FaultAnalysis;


namespace util
{
    /// <summary>
    /// Holds only static members; the logger and the lock below are the only state shared between
    /// calls, and the lock is shared by every export running in the process.
    /// </summary>
    public class ExcelEx
    {
        /// <summary>
        /// Every catch block in this class writes to this logger, so it is the only place a failed
        /// export leaves a trace beyond the returned message.
        /// </summary>
        private static log4net.ILog log = log4net.LogManager.GetLogger("ExcelEx");
        /// <summary>
        /// Guards sheet creation in CreateSheet while several tasks write to one workbook; because
        /// it is static, two Modbus exports running at once also wait on each other here.
        /// </summary>
        private static Object mLock = new Object();

        /// <summary>
        /// Exports the V6 system table and, as requested, outdoor and new- and old-protocol indoor
        /// tables into one .xlsx workbook.
        /// </summary>
        public static (bool, string) ExportToExcelV6(bool isOdu, bool isIdu, string sDate, string eDate, string fileName)
        {
            // The outer try covers metadata loading and whatever the inner block rethrows, so
            // every failure ends as a logged error and a false result carrying the exception
            // message.
            try
            {
                // The order of cmd is the order of the sheets. "SYS" always comes first, and its
                // query is the only one here that reports the time range used for the file name.
                List<string> cmd = new List<string>();
                cmd.Add("SYS");

                // The lists start empty, so header lookups for device types that were not
                // requested simply find no match and fall back to column names.
                List<ParametersInfoEntity> sysList = new List<ParametersInfoEntity>();
                List<ParametersInfoEntity> oduList = new List<ParametersInfoEntity>();
                List<ParametersInfoEntity> iduList = new List<ParametersInfoEntity>();

                var systemParameterDAL = dal.SystemParameter_DAL.Instance;
                // The system parameter metadata is what header names come from: each entry's
                // Fields is compared against a reader column name, and ParametersName is then
                // overwritten with the localized resource text.
                sysList = systemParameterDAL.QuerySystemAllData(DeviceTypeEnum.SYS);
                foreach (var item in sysList)
                {
                    // A field with no resource entry gets a null name, and the header then falls
                    // back to the raw column name.
                    item.ParametersName = System.Windows.Application.Current.TryFindResource(item.Fields)?.ToString();
                }
                // Outdoor data adds one sheet and its own metadata list; with isOdu false that
                // sheet and lookup are skipped entirely.
                if (isOdu)
                {
                    cmd.Add("ODU");
                    oduList = systemParameterDAL.QuerySystemAllData(DeviceTypeEnum.ODU);
                    foreach (var item in oduList)
                    {
                        item.ParametersName = System.Windows.Application.Current.TryFindResource(item.Fields)?.ToString();
                    }
                }
                if (isIdu)
                {
                    cmd.Add("NewProtocol_IDU");
                    // The new-protocol sheet and the three old-protocol indoor sheets all share
                    // iduList for their header names.
                    cmd.Add("OldProtocol_IDU_Humidify"); cmd.Add("OldProtocol_IDU_Hydraulic"); cmd.Add("OldProtocol_IDU_Other");
                    iduList = systemParameterDAL.QuerySystemAllData(DeviceTypeEnum.IDU);
                    foreach (var item in iduList)
                    {
                        item.ParametersName = System.Windows.Application.Current.TryFindResource(item.Fields)?.ToString();
                    }
                }

                // The anonymous object serializes to JSON with sDate and eDate properties, and
                // that JSON is the filter every DAL query in the loop receives.
                var dt = new { sDate, eDate };
                // Both values start empty and only the SYS query fills them through ref, so they
                // describe the system table's range even when more sheets are exported.
                string minTime = string.Empty;
                string maxTime = string.Empty;
                try
                {
                    SQLiteDataReader reader = null;
                    // SXSSF streams rows to temporary storage, so rows already written cannot be
                    // read back later in the same export.
                    SXSSFWorkbook workBook = new SXSSFWorkbook();
                    // One date style, created once and shared by every DateTime cell on every
                    // sheet, shows values as "yyyy-MM-dd HH:mm:ss" instead of a bare serial
                    // number.
                    NPOI.SS.UserModel.ICellStyle cellStyle = workBook.CreateCellStyle();
                    IDataFormat format = workBook.CreateDataFormat();
                    short fmt = format.GetFormat("yyyy-MM-dd HH:mm:ss");
                    cellStyle.DataFormat = fmt;

                    IRow row = null;
                    ICell cell = null;
                    foreach (var item in cmd)
                    {
                        // Each key selects the DAL for its table; only the system call uses the
                        // overload that also returns the earliest and latest record times.
                        switch (item)
                        {
                            case "SYS":
                                reader = dal.v6.SYS_E0_DAL.Instance.GetAnyCol(JsonUtil.ToJson(dt), ref minTime, ref maxTime);
                                break;
                            case "ODU":
                                reader = dal.v6.ODU_E1_DAL.Instance.GetAnyCol(JsonUtil.ToJson(dt));
                                break;
                            case "NewProtocol_IDU":
                                reader = dal.v6.IDU_D1x_DAL.Instance.GetAnyCol(JsonUtil.ToJson(dt));
                                break;
                            case "OldProtocol_IDU_Humidify":
                                reader = dal.v6.IDU_C1_Humidify_DAL.Instance.GetAnyCol(JsonUtil.ToJson(dt));
                                break;
                            case "OldProtocol_IDU_Hydraulic":
                                reader = dal.v6.IDU_C1_Hydraulic_DAL.Instance.GetAnyCol(JsonUtil.ToJson(dt));
                                break;
                            case "OldProtocol_IDU_Other":
                                reader = dal.v6.IDU_C1_Other_DAL.Instance.GetAnyCol(JsonUtil.ToJson(dt));
                                break;
                            // "中间变量" is never added to cmd in this method, so this case is not
                            // reached.
                            case "中间变量":
                                break;
                        }
                        // The key itself becomes the sheet name, for example
                        // "OldProtocol_IDU_Hydraulic"; NPOI rejects a second sheet with the same
                        // name, so keys must stay unique.
                        ISheet sheet = workBook.CreateSheet(item);
                        // Freezing the first row and column keeps the header and time column
                        // visible while scrolling.
                        sheet.CreateFreezePane(1, 1);
                        row = sheet.CreateRow(0);
                        //添加表头信息
                        var parametersName = string.Empty;
                        // The reader's column count drives both the header loop and the data loop,
                        // so every row has the same width as the header.
                        var cellCount = reader.FieldCount;
                        for (int i = 0; i < cellCount; i++)
                        {
                            switch (item)
                            {
                                case "SYS":
                                    // Fields.Equals compares exactly and case-sensitively, and
                                    // FirstOrDefault takes the first entry when several share a
                                    // field name.
                                    parametersName = sysList.FirstOrDefault(w => w.Fields.Equals(reader.GetName(i)))?.ParametersName;
                                    break;
                                case "ODU":
                                    parametersName = oduList.FirstOrDefault(w => w.Fields.Equals(reader.GetName(i)))?.ParametersName;
                                    break;
                                case "中间变量":
                                    break;
                                // The default branch covers all four indoor keys, which share one
                                // metadata list.
                                default:
                                    parametersName = iduList.FirstOrDefault(w => w.Fields.Equals(reader.GetName(i)))?.ParametersName;
                                    break;
                            }

                            // A localized name replaces the raw column name only when both a
                            // metadata entry and its resource text were found.
                            row.CreateCell(i).SetCellValue(parametersName == null ? reader.GetName(i) : parametersName);
                        }
                        //添加数据
                        int j = 1;
                        // Rows are written in reader order starting at row 1, directly under the
                        // header.
                        while (reader.Read())
                        {
                            row = sheet.CreateRow(j);
                            for (var k = 0; k < cellCount; k++)
                            {
                                // A cell is created for every column, so blank values still
                                // produce an empty cell at their position.
                                cell = row.CreateCell(k);
                                // Null and empty values leave the cell blank, so no zero is
                                // written for a missing reading.
                                if (!string.IsNullOrEmpty(reader[k].ToString()))
                                {
                                    // DateTime values get the date format style; strings stay text
                                    // and everything else is written as a number.
                                    if (reader[k].GetType().FullName.Contains("System.DateTime"))
                                    {
                                        // A second cell is created at k here, replacing the one
                                        // created above, and the style is set on the new one.
                                        row.CreateCell(k).SetCellValue(Convert.ToDateTime(reader[k]));
                                        row.GetCell(k).CellStyle = cellStyle;
                                    }
                                    else if (reader[k].GetType().FullName.Contains("System.String"))
                                    {
                                        cell.SetCellValue(reader[k].ToString());
                                    }
                                    else
                                    {
                                        cell.SetCellValue(reader[k].ToDouble());
                                    }
                                }
                            }
                            j++;
                        }
                        // Each reader is closed before the next key opens its own query, so only
                        // one reader is open at a time.
                        reader.Close();
                    }

                    // A path without ".xlsx" is taken as a folder, and the file name gets the time
                    // range from the system query, e.g.
                    // "DataExport20240101000000~20240102000000.xlsx".
                    if (!fileName.Contains(".xlsx"))
                    {
                        // An empty minTime or maxTime makes Convert.ToDateTime throw a
                        // FormatException, which reaches the outer catch and returns false without
                        // writing a file.
                        fileName = fileName + "\\DataExport" + Convert.ToDateTime(minTime).ToString("yyyyMMddHHmmss") + "~" + Convert.ToDateTime(maxTime).ToString("yyyyMMddHHmmss") + ".xlsx";
                    }
                    // FileMode.Create overwrites an existing file of the same name.
                    FileStream fileStream = new FileStream(fileName, FileMode.Create);
                    // The workbook is written in full before it is disposed, and only then is the
                    // stream closed.
                    workBook.Write(fileStream, false);
                    workBook.Dispose();
                    fileStream.Close();

                    // Success carries an empty message; callers read the message only when the
                    // flag is false.
                    return (true, "");
                }
                catch (Exception ex)
                {
                    // Rethrowing sends the error to the outer catch, which logs it and returns the
                    // message.
                    throw ex;
                }


            }
            catch (Exception ex)
            {
                // Failures from metadata loading and from the rethrown inner block both end here.
                log.Error(ex);
                return (false, ex.Message);
            }
        }

        /// <summary>
        /// Exports the V8 system table and, as requested, outdoor, indoor and any online MS and
        /// chopping-device tables into one .xlsx workbook.
        /// </summary>
        public static (bool, string) ExportToExcelV8(bool isOdu, bool isIdu, string sDate, string eDate, string fileName)
        {
            // The outer catch handles metadata and online-device lookups; the inner block has its
            // own catch with the same result shape.
            try
            {
                List<string> cmd = new List<string>();
                cmd.Add("SYS");

                List<ParametersInfoEntity> sysList = new List<ParametersInfoEntity>();
                List<ParametersInfoEntity> oduList = new List<ParametersInfoEntity>();
                List<ParametersInfoEntity> iduList = new List<ParametersInfoEntity>();
                List<ParametersInfoEntity> ms_lists = new List<ParametersInfoEntity>();
                List<ParametersInfoEntity> cd_lists = new List<ParametersInfoEntity>();
                var systemParameterDAL = dal.SystemParameter_DAL.Instance;

                #region SYS
                // V8 always calls the metadata query with the second argument set to true, for
                // every device type.
                sysList = systemParameterDAL.QuerySystemAllData(DeviceTypeEnum.SYS, true);
                foreach (var item in sysList)
                {
                    item.ParametersName = System.Windows.Application.Current.TryFindResource(item.Fields)?.ToString();
                }
                #endregion

                #region ODU
                if (isOdu)
                {
                    cmd.Add("ODU");
                    oduList = systemParameterDAL.QuerySystemAllData(DeviceTypeEnum.ODU, true);
                    foreach (var item in oduList)
                    {
                        item.ParametersName = System.Windows.Application.Current.TryFindResource(item.Fields)?.ToString();
                    }
                }
                #endregion

                #region IDU
                if (isIdu)
                {
                    // Ordinary and full-heat indoor tables get separate sheets but share iduList
                    // for header names.
                    cmd.Add("IDU");
                    cmd.Add("IDU_F");
                    iduList = systemParameterDAL.QuerySystemAllData(DeviceTypeEnum.IDU, true);
                    foreach (var item in iduList)
                    {
                        item.ParametersName = System.Windows.Application.Current.TryFindResource(item.Fields)?.ToString();
                    }
                }
                #endregion

                #region MS
                // The MS and chopping-device sheets are added only when such devices are online at
                // export time, not according to what was recorded.
                if (MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMsOnLineLists_Practical().Count > 0)
                {
                    // The MS metadata is loaded only when an online MS device is reported, so
                    // ms_lists stays empty otherwise.
                    ms_lists = systemParameterDAL.QuerySystemAllData(DeviceTypeEnum.Ms, true);
                    cmd.Add("MS参数");
                    foreach (var item in ms_lists)
                    {
                        item.ParametersName = System.Windows.Application.Current.TryFindResource(item.Fields)?.ToString();
                    }
                }
                
                #endregion

                #region CD
                // Chopping devices follow the same rule as MS: a sheet is added only if at least
                // one is online at export time.
                if (MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetCDOnLineLists_Practical().Count > 0)
                {
                    cd_lists = systemParameterDAL.QuerySystemAllData(DeviceTypeEnum.ChoppingDevice, true);
                    cmd.Add("截断装置参数");
                    foreach (var item in cd_lists)
                    {
                        item.ParametersName = System.Windows.Application.Current.TryFindResource(item.Fields)?.ToString();
                    }
                }
                #endregion

                var dt = new { sDate, eDate };
                string minTime = string.Empty;
                string maxTime = string.Empty;
                try
                {
                    SQLiteDataReader reader = null;
                    SXSSFWorkbook workBook = new SXSSFWorkbook();
                    NPOI.SS.UserModel.ICellStyle cellStyle = workBook.CreateCellStyle();
                    IDataFormat format = workBook.CreateDataFormat();
                    short fmt = format.GetFormat("yyyy-MM-dd HH:mm:ss");
                    cellStyle.DataFormat = fmt;

                    IRow row = null;
                    ICell cell = null;
                    foreach (var item in cmd)
                    {
                        // Resetting reader on every pass lets the null check below skip a key with
                        // no query, instead of reusing the previous key's closed reader.
                        reader=null;
                        switch (item)
                        {
                            case "SYS":
                                // The system sheet reads the 70_0 table, and only this overload
                                // reports minTime and maxTime.
                                reader = dal.ODU_70_0_DAL.Instance.GetAnyCol(JsonUtil.ToJson(dt), ref minTime, ref maxTime);
                                break;
                            case "ODU":
                                reader = dal.ODU_71_DAL.Instance.GetAnyCol(JsonUtil.ToJson(dt));
                                break;
                            case "IDU":
                                reader = dal.Ordinary_IDU_20_0_DAL.Instance.GetAnyCol(JsonUtil.ToJson(dt));
                                break;
                            case "IDU_F":
                                reader = dal.FullHeat_IDU_20_0_DAL.Instance.GetAnyCol(JsonUtil.ToJson(dt));
                                break;
                            case "MS参数":
                                reader = Ms_20_1_DAL.Instance.GetAnyCol(JsonUtil.ToJson(dt));
                                break;
                            case "截断装置参数":
                                reader = CD_20_1_DAL.Instance.GetAnyCol(JsonUtil.ToJson(dt));
                                break;
                            // "中间变量" is never added to cmd here, so it would only ever produce a
                            // null reader and be skipped.
                            case "中间变量":
                                break;
                        }

                        // A null reader means no query for this entry, and no sheet is created for
                        // it.
                        if (reader == null)
                            continue;

                        ISheet sheet = workBook.CreateSheet(item);
                        // Freezing at column 1, row 1 keeps the header row and first column in
                        // view while scrolling.
                        sheet.CreateFreezePane(1, 1);
                        row = sheet.CreateRow(0);
                        //添加表头信息
                        string parametersName = string.Empty;
                        var cellCount = reader.FieldCount;
                        for (int i = 0; i < cellCount; i++)
                        {
                            // Each sheet key picks its own metadata list; both indoor keys use
                            // iduList.
                            switch (item)
                            {
                                case "SYS":
                                    parametersName = sysList.FirstOrDefault(w => w.Fields.Equals(reader.GetName(i)))?.ParametersName;
                                    break;
                                case "ODU":
                                    parametersName = oduList.FirstOrDefault(w => w.Fields.Equals(reader.GetName(i)))?.ParametersName;
                                    break;
                                case "IDU":
                                case "IDU_F":
                                    parametersName = iduList.FirstOrDefault(w => w.Fields.Equals(reader.GetName(i)))?.ParametersName;
                                    break;
                                case "MS参数":
                                    parametersName = ms_lists.FirstOrDefault(w => w.Fields.Equals(reader.GetName(i)))?.ParametersName;
                                    break;
                                case "截断装置参数":
                                    parametersName = cd_lists.FirstOrDefault(w => w.Fields.Equals(reader.GetName(i)))?.ParametersName;
                                    break;
                                case "中间变量":
                                    break;
                            }

                            // A column without a matching metadata entry, or whose resource lookup
                            // found nothing, keeps its raw column name.
                            row.CreateCell(i).SetCellValue(parametersName == null ? reader.GetName(i) : parametersName);
                        }
                        //添加数据
                        int j = 1;
                        // Rows are copied with the same rules as V6: blank values leave empty
                        // cells, dates get the shared style, strings stay text and other values
                        // become numbers.
                        while (reader.Read())
                        {
                            row = sheet.CreateRow(j);
                            for (var k = 0; k < cellCount; k++)
                            {
                                cell = row.CreateCell(k);
                                if (!string.IsNullOrEmpty(reader[k].ToString()))
                                {
                                    if (reader[k].GetType().FullName.Contains("System.DateTime"))
                                    {
                                        row.CreateCell(k).SetCellValue(Convert.ToDateTime(reader[k]));
                                        row.GetCell(k).CellStyle = cellStyle;
                                    }
                                    else if (reader[k].GetType().FullName.Contains("System.String"))
                                    {
                                        cell.SetCellValue(reader[k].ToString());
                                    }
                                    else
                                    {
                                        cell.SetCellValue(reader[k].ToDouble());
                                    }
                                }
                            }
                            j++;
                        }
                        // Closing each reader here, before the next key, keeps only one query open
                        // at a time.
                        reader.Close();
                    }

                    // A path without ".xlsx" is treated as a folder, and "DataExport" plus the
                    // time range becomes the file name inside it.
                    if (!fileName.Contains(".xlsx"))
                    {
                        fileName += "\\DataExport";

                        // Only the system query fills minTime and maxTime; if it found nothing,
                        // the outdoor, ordinary indoor and full-heat indoor tables are tried in
                        // that order.
                        if (string.IsNullOrEmpty(minTime) || string.IsNullOrEmpty(maxTime))
                        {
                            // Each fallback query runs only while a bound is still empty, and
                            // GetDataTime fills both values by ref from its own table.
                            dal.ODU_71_DAL.Instance.GetDataTime(JsonUtil.ToJson(dt), ref minTime, ref maxTime);
                        }
                        if (string.IsNullOrEmpty(minTime) || string.IsNullOrEmpty(maxTime))
                        {
                            dal.Ordinary_IDU_20_0_DAL.Instance.GetDataTime(JsonUtil.ToJson(dt), ref minTime, ref maxTime);
                        }
                        if (string.IsNullOrEmpty(minTime) || string.IsNullOrEmpty(maxTime))
                        {
                            dal.FullHeat_IDU_20_0_DAL.Instance.GetDataTime(JsonUtil.ToJson(dt), ref minTime, ref maxTime);
                        }
                        // "无数据" (no data) is returned only when both times are still empty after
                        // every fallback.
                        if (string.IsNullOrEmpty(minTime) && string.IsNullOrEmpty(maxTime))
                        {
                            // Returning here leaves the built workbook unwritten, so no file is
                            // created when no table reported any time.
                            return (false, "无数据");
                        }

                        // A name can carry only one bound, for example
                        // "DataExport20240101000000.xlsx" when only minTime was found, or
                        // "DataExport~20240102000000.xlsx" when only maxTime was.
                        if (!string.IsNullOrEmpty(minTime))
                        {
                            fileName += Convert.ToDateTime(minTime).ToString("yyyyMMddHHmmss");
                        }
                        if (!string.IsNullOrEmpty(maxTime))
                        {
                            fileName += "~"+Convert.ToDateTime(maxTime).ToString("yyyyMMddHHmmss");
                        }
                        // The suffix is appended whether one or both bounds were found.
                        fileName += ".xlsx";
                    }
                    FileStream fileStream = new FileStream(fileName, FileMode.Create);
                    workBook.Write(fileStream, false);
                    workBook.Dispose();
                    fileStream.Close();

                    return (true, "");
                }
                catch (Exception ex)
                {
                    // This inner catch logs and returns itself, so V8 failures after metadata
                    // loading never reach the outer catch.
                    log.Error(ex);
                    return (false, ex.Message);
                }


            }
            catch (Exception ex)
            {
                // Only failures in metadata loading or in the online-device checks reach this
                // handler.
                log.Error(ex);
                return (false, ex.Message);
            }
        }

        /// <summary>
        /// Exports only the V4 outdoor-unit table; isIdu is not used.
        /// </summary>
        public static (bool, string) ExportToExcelV4(bool isOdu, bool isIdu, string sDate, string eDate, string fileName)
        {
            // V4 reads a single table, so the structure is the same as V6 with one key at most.
            try
            {
                // cmd stays empty unless isOdu is true, because this method has no system or
                // indoor sheet.
                List<string> cmd = new List<string>();

                List<ParametersInfoEntity> oduList = new List<ParametersInfoEntity>();

                var systemParameterDAL = dal.SystemParameter_DAL.Instance;
                if (isOdu)
                {
                    cmd.Add("ODU");
                    // V4 outdoor metadata uses the same overload with true as V8.
                    oduList = systemParameterDAL.QuerySystemAllData(DeviceTypeEnum.ODU, true);
                    foreach (var item in oduList)
                    {
                        item.ParametersName = System.Windows.Application.Current.TryFindResource(item.Fields)?.ToString();
                    }
                }

                var dt = new { sDate, eDate };
                string minTime = string.Empty;
                string maxTime = string.Empty;
                try
                {
                    SQLiteDataReader reader = null;
                    SXSSFWorkbook workBook = new SXSSFWorkbook();
                    NPOI.SS.UserModel.ICellStyle cellStyle = workBook.CreateCellStyle();
                    IDataFormat format = workBook.CreateDataFormat();
                    short fmt = format.GetFormat("yyyy-MM-dd HH:mm:ss");
                    cellStyle.DataFormat = fmt;

                    IRow row = null;
                    ICell cell = null;
                    // hasData records whether any sheet received at least one data row; it is
                    // consulted only when no time range could be found.
                    bool hasData = false;
                    // With isOdu false cmd is empty and the workbook is written with no sheets.
                    foreach (var item in cmd)
                    {
                        reader = null;
                        // Here the sheet is created before the query runs, so it already exists
                        // when the reader is opened.
                        ISheet sheet = workBook.CreateSheet(item);
                        row = sheet.CreateRow(0);
                        switch (item)
                        {
                            case "ODU":
                                // The V4 outdoor query takes only the JSON filter and reports no
                                // time range.
                                reader = dal.V4_ODU_C0_DAL.Instance.GetAnyCol(JsonUtil.ToJson(dt));
                                break;
                        }
                        //添加表头信息
                        string parametersName = string.Empty;
                        var cellCount = reader.FieldCount;
                        for (int i = 0; i < cellCount; i++)
                        {
                            switch (item)
                            {
                                case "ODU":
                                    // The header lookup is the same exact, case-sensitive match as
                                    // the other exports, with the raw column name as fallback.
                                    parametersName = oduList.FirstOrDefault(w => w.Fields.Equals(reader.GetName(i)))?.ParametersName;
                                    break;
                            }

                            row.CreateCell(i).SetCellValue(parametersName == null ? reader.GetName(i) : parametersName);
                        }
                        //添加数据
                        int j = 1;
                        // The data copy follows the same per-type rules as the other exports.
                        while (reader.Read())
                        {
                            row = sheet.CreateRow(j);
                            for (var k = 0; k < cellCount; k++)
                            {
                                cell = row.CreateCell(k);
                                if (!string.IsNullOrEmpty(reader[k].ToString()))
                                {
                                    if (reader[k].GetType().FullName.Contains("System.DateTime"))
                                    {
                                        row.CreateCell(k).SetCellValue(Convert.ToDateTime(reader[k]));
                                        row.GetCell(k).CellStyle = cellStyle;
                                    }
                                    else if (reader[k].GetType().FullName.Contains("System.String"))
                                    {
                                        cell.SetCellValue(reader[k].ToString());
                                    }
                                    else
                                    {
                                        cell.SetCellValue(reader[k].ToDouble());
                                    }
                                }
                            }
                            j++;
                        }
                        reader.Close();
                        // j starts at 1 and is incremented once per row, so j > 1 means at least
                        // one data row was written.
                        hasData = hasData || j > 1;
                    }

                    // V4 reads only the outdoor table and never fills minTime or maxTime, so the
                    // time range always comes from these V8 table queries.
                    if (!fileName.Contains(".xlsx"))
                    {
                        fileName +="\\DataExport";
                        if(string.IsNullOrEmpty(minTime) || string.IsNullOrEmpty(maxTime))
                        {
                            dal.ODU_71_DAL.Instance.GetDataTime(JsonUtil.ToJson(dt), ref minTime, ref maxTime);
                        }
                        if (string.IsNullOrEmpty(minTime) || string.IsNullOrEmpty(maxTime))
                        {
                            dal.Ordinary_IDU_20_0_DAL.Instance.GetDataTime(JsonUtil.ToJson(dt), ref minTime, ref maxTime);
                        }
                        if (string.IsNullOrEmpty(minTime) || string.IsNullOrEmpty(maxTime))
                        {
                            dal.FullHeat_IDU_20_0_DAL.Instance.GetDataTime(JsonUtil.ToJson(dt), ref minTime, ref maxTime);
                        }
                        // With no time range but some data, the name becomes "DataExport.xlsx";
                        // with neither, nothing is written and "无数据" is returned.
                        if(string.IsNullOrEmpty(minTime) && string.IsNullOrEmpty(maxTime))
                        {
                            if (!hasData)
                                return (false, "无数据");
                            fileName += ".xlsx";
                        }

                        // The name is built as "DataExport" + min + "~.xlsx", then ".xlsx" is
                        // stripped before max is appended, e.g.
                        // "DataExport20240101000000~20240102000000.xlsx".
                        if (!string.IsNullOrEmpty(minTime))
                        {
                            fileName += Convert.ToDateTime(minTime).ToString("yyyyMMddHHmmss")+"~.xlsx";
                        }
                        if (!string.IsNullOrEmpty(maxTime))
                        {
                            // This branch runs only when fileName had no ".xlsx" at entry, so
                            // Replace removes just the suffix added above. With only maxTime
                            // found, the result is "DataExport" plus that time plus ".xlsx", with
                            // no "~".
                            fileName = fileName.Replace(".xlsx", "");
                            fileName += Convert.ToDateTime(maxTime).ToString("yyyyMMddHHmmss")+".xlsx";
                        }
                    }
                    FileStream fileStream = new FileStream(fileName, FileMode.Create);
                    workBook.Write(fileStream, false);
                    workBook.Dispose();
                    fileStream.Close();

                    return (true, "");
                }
                catch (Exception ex)
                {
                    // The rethrow passes the error to the outer catch, which logs it and returns
                    // its message.
                    throw ex;
                }


            }
            catch (Exception ex)
            {
                log.Error(ex);
                return (false, ex.Message);
            }
        }

        /// <summary>
        /// Writes outdoor and indoor command tables to CSV without returning a result; failures are
        /// only logged.
        /// </summary>
        public static void ExportToCsv(bool isOdu, bool isIdu, string sDate, string eDate, string fileName)
        {
            // All failures end in the outer catch, which only logs them, so a caller cannot tell a
            // partial file from a complete one.
            try
            {


                // The keys are command codes, and their order is the order in which each table's
                // block appears in the single CSV file.
                List<string> cmd = new List<string>();

                if (isOdu)
                {
                    // Outdoor keys cover the 70, 71, 75, 7a, 7e and 7f tables; "70" and "70_200"
                    // are separate blocks.
                    cmd.Add("70");
                    cmd.Add("70_200");
                    cmd.Add("71");
                    cmd.Add("75");
                    cmd.Add("7a_0");
                    cmd.Add("7a_200");
                    cmd.Add("7e");
                    cmd.Add("7f");
                }

                if (isIdu)
                {
                    // Indoor keys cover ordinary tables, the "_f" full-heat variants and "2a_2".
                    cmd.Add("20");
                    cmd.Add("2e");
                    cmd.Add("2f");
                    cmd.Add("20_f");
                    cmd.Add("2e_f");
                    cmd.Add("2f_f");
                    cmd.Add("2a_2");
                }

                // The same sDate and eDate JSON filter is passed to every query.
                var dt = new { sDate, eDate };
                string minTime = string.Empty;
                string maxTime = string.Empty;
                try
                {
                    SQLiteDataReader reader = null;
                    // properties supplies only the header line of each block; the data lines come
                    // from the reader's columns.
                    PropertyInfo[] properties = null;
                    foreach (var item in cmd)
                    {
                        // minCount is reset for each key, and only the overloads that take it by
                        // ref set it; the others leave it at 0.
                        int minCount = 0;
                        switch (item)
                        {
                            case "70":
                                properties = new ODU_70_0().GetType().GetProperties();
                                // The "70" query also reports minTime and maxTime, but this method
                                // never uses them.
                                reader = new ODU_70_0_DAL().GetAnyCol(JsonUtil.ToJson(dt), ref minTime, ref maxTime);
                                break;
                            case "70_200":
                                properties = new ODU_70_200().GetType().GetProperties();
                                reader = new ODU_70_200_DAL().GetAnyCol(JsonUtil.ToJson(dt), ref minCount);
                                break;
                            case "71":
                                properties = new ODU_71().GetType().GetProperties();
                                reader = new ODU_71_DAL().GetAnyCol(JsonUtil.ToJson(dt));
                                break;
                            case "75":
                                properties = new ODU_75().GetType().GetProperties();
                                reader = new ODU_75_DAL().GetAnyCol(JsonUtil.ToJson(dt), ref minCount);
                                break;
                            // "76" is never added to cmd above, so this case is not reached.
                            case "76":
                                properties = new ODU_76().GetType().GetProperties();
                                reader = new ODU_76_DAL().GetAnyCol(JsonUtil.ToJson(dt), ref minCount);
                                break;
                            case "7a_0":
                                properties = new ODU_7a_0().GetType().GetProperties();
                                reader = new ODU_7a_0_DAL().GetAnyCol(JsonUtil.ToJson(dt), ref minCount);
                                break;
                            case "7a_200":
                                properties = new ODU_7a_200().GetType().GetProperties();
                                reader = new ODU_7a_200_DAL().GetAnyCol(JsonUtil.ToJson(dt), ref minCount);
                                break;
                            case "7e":
                                properties = new ODU_7e_1().GetType().GetProperties();
                                reader = new ODU_7e_1_DAL().GetAnyCol(JsonUtil.ToJson(dt), ref minCount);
                                break;
                            case "7f":
                                properties = new ODU_7f_0().GetType().GetProperties();
                                reader = new ODU_7f_0_DAL().GetAnyCol(JsonUtil.ToJson(dt), ref minCount);
                                break;

                            case "20":
                                properties = new Ordinary_IDU_20_0().GetType().GetProperties();
                                reader = new Ordinary_IDU_20_0_DAL().GetAnyCol(JsonUtil.ToJson(dt));
                                break;
                            case "2e":
                                properties = new Ordinary_IDU_2e_1().GetType().GetProperties();
                                reader = new Ordinary_IDU_2e_1_DAL().GetAnyCol(JsonUtil.ToJson(dt), ref minCount);
                                break;
                            case "2f":
                                properties = new Ordinary_IDU_2f_0().GetType().GetProperties();
                                reader = new Ordinary_IDU_2f_0_DAL().GetAnyCol(JsonUtil.ToJson(dt), ref minCount);
                                break;

                            case "20_f":
                                properties = new FullHeat_IDU_20_0().GetType().GetProperties();
                                reader = new FullHeat_IDU_20_0_DAL().GetAnyCol(JsonUtil.ToJson(dt));
                                break;
                            case "2e_f":
                                properties = new FullHeat_IDU_2e_1().GetType().GetProperties();
                                reader = new FullHeat_IDU_2e_1_DAL().GetAnyCol(JsonUtil.ToJson(dt), ref minCount);
                                break;
                            case "2f_f":
                                properties = new FullHeat_IDU_2f_0().GetType().GetProperties();
                                reader = new FullHeat_IDU_2f_0_DAL().GetAnyCol(JsonUtil.ToJson(dt), ref minCount);
                                break;

                            case "2a_2":
                                properties = new IDU_2a_2().GetType().GetProperties();
                                reader = new IDU_2a_2_DAL().GetAnyCol(JsonUtil.ToJson(dt), ref minCount);
                                break;
                        }

                        // The first command creates fileName and later commands append to it, so
                        // every command's data remains in the file.
                        FileStream fileStream = new FileStream(fileName, item == cmd[0] ? FileMode.Create : FileMode.Append);
                        // StreamWriter(Stream) writes UTF-8 without a byte-order mark.
                        StreamWriter sw = new StreamWriter(fileStream);

                        // The line array is sized from minCount plus one header line and grows
                        // when the reader returns more rows than that.
                        string[] arrLines = new string[minCount + 1];
                        // arrLinesRow is the next free index; index 0 already holds the header.
                        int arrLinesRow = 1;
                        // The header comes from the model's property names, not from the reader,
                        // so the property order must match the query's column order.
                        for (int r = 0; r < properties.Length; r++)
                        {
                            // The header is a plain comma-joined list of property names, for
                            // example "A,B,C" for three properties.
                            if (r == 0)
                            {
                                arrLines[0] = properties[r].Name;
                            }
                            else
                            {
                                arrLines[0] += "," + properties[r].Name;
                            }
                        }


                        while (reader.Read())
                        {
                            // The array doubles when full. With minCount 0 it starts at length 1,
                            // grows to 2 at the first row, to 4 at the second row and to 8 at the
                            // fourth.
                            if (arrLinesRow >= arrLines.Length)
                                Array.Resize(ref arrLines, arrLinesRow * 2);
                            // Values are joined raw, without quoting, so the layout relies on
                            // values that contain no commas or line breaks.
                            for (var k = 0; k < reader.FieldCount; k++)
                            {
                                if (k == 0)
                                {
                                    arrLines[arrLinesRow] = reader[k].ToString();
                                }
                                else
                                {
                                    arrLines[arrLinesRow] += "," + reader[k].ToString();
                                }
                            }
                            arrLinesRow++;
                        }
                        // Growth is trimmed back to the exact count. With fewer rows than
                        // minCount, the unused null entries remain, and WriteLine writes each as
                        // an empty line: minCount 5 with 3 rows gives two blank lines.
                        if (arrLinesRow > minCount + 1)
                            Array.Resize(ref arrLines, arrLinesRow);
                        for (var a = 0; a < arrLines.Length; a++)
                        {
                            sw.WriteLine(arrLines[a]);
                        }
                        // Closing the writer flushes the block before the next key reopens the
                        // same file in append mode.
                        sw.Close();
                        reader.Close();
                        fileStream.Close();
                    }

                }
                catch (Exception ex)
                {
                    // The rethrow hands the error to the outer catch, where it is only logged.
                    throw ex;
                }


            }
            catch (Exception ex)
            {
                // Nothing is returned, so this log entry is the only record of a failed CSV
                // export.
                log.Error(ex);
            }
        }


        /// <summary>
        /// Exports fault and test-run frames for system, outdoor and indoor units into one
        /// workbook; returns false after logging on any error.
        /// </summary>
        public static bool ExportFaultAnalysisData(string fileName)
        {
            // Any failure, including an empty reader or a missing language entry, ends in the
            // catch and returns false.
            try
            {
                // These four dictionaries hold the fixed headers of the first four columns, keyed
                // by language.
                Dictionary<LanguageEnum, string> groupFramesDic = new Dictionary<LanguageEnum, string>();
                groupFramesDic.Add(LanguageEnum.ZH, "组帧");
                groupFramesDic.Add(LanguageEnum.EN, "GroupFrames");

                Dictionary<LanguageEnum, string> timeFramesDic = new Dictionary<LanguageEnum, string>();
                timeFramesDic.Add(LanguageEnum.ZH, "时帧");
                timeFramesDic.Add(LanguageEnum.EN, "TimeFrames");

                Dictionary<LanguageEnum, string> systemAddressDic = new Dictionary<LanguageEnum, string>();
                systemAddressDic.Add(LanguageEnum.ZH, "系统地址");
                systemAddressDic.Add(LanguageEnum.EN, "SystemAddress");

                Dictionary<LanguageEnum, string> deviceAddressDic = new Dictionary<LanguageEnum, string>();
                deviceAddressDic.Add(LanguageEnum.ZH, "设备地址");
                deviceAddressDic.Add(LanguageEnum.EN, "DeviceAddress");

                // This instance supplies one reader per frame table; isMainG chooses between fault
                // frames and test-run frames.
                var modbusConnectionBLL = dal.FaultAnalysisDAL.Instance;

                List<string> cmd = new List<string>();
                List<ParametersInfoEntity> sysList = new List<ParametersInfoEntity>();
                List<ParametersInfoEntity> oduList = new List<ParametersInfoEntity>();
                List<ParametersInfoEntity> iduList = new List<ParametersInfoEntity>();

                var systemParameterDAL = dal.SystemParameter_DAL.Instance;
                // Only parameters of commands 70_0 and 70_200 for the system, 71 for the outdoor
                // unit and 20 or 20_f for indoor units are used for header names here.
                sysList = systemParameterDAL.QuerySystemAllData(DeviceTypeEnum.SYS).Where(w => w.Command.Equals("70_0") || w.Command.Equals("70_200")).ToList();
                foreach (var item in sysList)
                {
                    item.ParametersName = System.Windows.Application.Current.TryFindResource(item.Fields)?.ToString();
                }

                // Outdoor header names come only from parameters of command "71".
                oduList = systemParameterDAL.QuerySystemAllData(DeviceTypeEnum.ODU).Where(w => w.Command.Equals("71")).ToList();
                foreach (var item in oduList)
                {
                    item.ParametersName = System.Windows.Application.Current.TryFindResource(item.Fields)?.ToString();
                }

                // Indoor header names include both ordinary "20" and full-heat "20_f" parameters,
                // so the two indoor sheets share one list.
                iduList = systemParameterDAL.QuerySystemAllData(DeviceTypeEnum.IDU).Where(w => w.Command.Equals("20") || w.Command.Equals("20_f")).ToList();
                foreach (var item in iduList)
                {
                    item.ParametersName = System.Windows.Application.Current.TryFindResource(item.Fields)?.ToString();
                }

                // reader and properties are reassigned for every sheet; properties drives the
                // header and the column offsets.
                SQLiteDataReader reader = null;
                PropertyInfo[] properties = null;

                SXSSFWorkbook workBook = new SXSSFWorkbook();
                IRow row = null;
                // sheetCount is passed by ref to every query, but this method never reads it.
                int sheetCount = 0;

                // isMainG is false in the fault pass and true in the test-run pass.
                bool isMainG = false;

                // With these four keys, the first pass produces four fault sheets in this order.
                cmd.Add("70");
                cmd.Add("71");
                cmd.Add("20");
                cmd.Add("20_f");
                // The first pass writes fault sheets and the second pass writes test-run sheets
                // named "PilotRunInfo_"; "70_200" is inserted after "70" only for the second pass.
                for (int j = 0; j < 2; j++)
                {
                    // j == 1 marks the second pass, which is also the only one that inserts
                    // "70_200" and reloads sysList.
                    isMainG = j == 1;
                    if (isMainG)
                    {
                        sysList = systemParameterDAL.QuerySystemAllData(DeviceTypeEnum.SYS).Where(w => w.Command.Equals("70_0") || w.Command.Equals("70_200")).ToList();
                        // Inserting at index 1 gives the second pass the order 70, 70_200, 71, 20,
                        // 20_f, so it writes five sheets. The insert happens once because the loop
                        // has only two passes.
                        cmd.Insert(1, "70_200");
                    }
                    // deviceTpye becomes the middle part of the sheet name.
                    var deviceTpye = string.Empty;
                    foreach (var tab in cmd)
                    {
                        switch (tab)
                        {
                            case "70":
                                properties = new Fault_ODU_70().GetType().GetProperties();
                                reader = modbusConnectionBLL.GetAnyCol70(ref sheetCount, isMainG);
                                deviceTpye ="System";
                                break;
                            case "70_200":
                                properties = new Fault_ODU_70_200().GetType().GetProperties();
                                reader = modbusConnectionBLL.GetAnyCol70_200(ref sheetCount, isMainG);
                                deviceTpye = "System";
                                break;
                            case "71":
                                properties = new Fault_ODU_71().GetType().GetProperties();
                                reader = modbusConnectionBLL.GetAnyCol71(ref sheetCount, isMainG);
                                deviceTpye = "ODU";
                                break;
                            case "20":
                                properties = new Fault_Ordinary_IDU_20().GetType().GetProperties();
                                reader = modbusConnectionBLL.GetAnyCol20(ref sheetCount, isMainG);
                                deviceTpye = "IDU";
                                break;
                            case "20_f":
                                properties = new Fault_FullHeat_IDU_20().GetType().GetProperties();
                                reader = modbusConnectionBLL.GetAnyCol20_F(ref sheetCount, isMainG);
                                deviceTpye = "IDU";
                                break;
                        }

                        // Names read, for example, "FaultInfo_ODU_71" in the first pass and
                        // "PilotRunInfo_System_70_200" in the second.
                        var sheetName = isMainG ? "PilotRunInfo_" + deviceTpye + "_" + tab : "FaultInfo_" + deviceTpye + "_" + tab;
                        ISheet sheet = workBook.CreateSheet(sheetName);
                        row = sheet.CreateRow(0);
                        // Only language value 0 gets Chinese headers; every other language falls
                        // back to English.
                        row.CreateCell(0).SetCellValue(groupFramesDic[(int)SystemInfo.Instance.Language==0?LanguageEnum.ZH:LanguageEnum.EN]);
                        // All four fixed header cells use the same language check, so a workbook
                        // never mixes languages in these columns.
                        row.CreateCell(1).SetCellValue(timeFramesDic[(int)SystemInfo.Instance.Language == 0 ? LanguageEnum.ZH : LanguageEnum.EN]);
                        row.CreateCell(2).SetCellValue(systemAddressDic[(int)SystemInfo.Instance.Language == 0 ? LanguageEnum.ZH : LanguageEnum.EN]);
                        row.CreateCell(3).SetCellValue(deviceAddressDic[(int)SystemInfo.Instance.Language == 0 ? LanguageEnum.ZH : LanguageEnum.EN]);

                        var parametersName = string.Empty;
                        // The first ten properties and the last one are left out of the parameter
                        // columns; property i goes to column i-6, so property 10 lands in column 4
                        // after the four fixed columns.
                        for (int i = 10; i < properties.Length - 1; i++)
                        {
                            switch (tab)
                            {
                                case "70":
                                case "70_200":
                                    // Unlike the other exports, field names are matched here
                                    // case-insensitively through ToLower on both sides.
                                    parametersName = sysList.Where(w => w.Fields.ToLower().Equals(properties[i].Name.ToLower())).FirstOrDefault()?.ParametersName;
                                    break;
                                case "71":
                                    parametersName = oduList.Where(w => w.Fields.ToLower().Equals(properties[i].Name.ToLower())).FirstOrDefault()?.ParametersName;
                                    break;
                                case "20":
                                case "20_f":
                                    parametersName = iduList.Where(w => w.Fields.ToLower().Equals(properties[i].Name.ToLower())).FirstOrDefault()?.ParametersName;
                                    break;
                            }

                            // An unmatched property keeps its own name as the header, as in the
                            // other exports.
                            row.CreateCell(i - 6).SetCellValue(parametersName == null ? properties[i].Name : parametersName);
                        }

                        //添加数据
                        int r1 = 1;
                        while (reader.Read())
                        {
                            row = sheet.CreateRow(r1);
                            // Column 0 repeats reader column 0, the group-frame value.
                            row.CreateCell(0).SetCellValue(reader[0].ToString());//组帧
                            // The last reader column is the time frame and columns 5 and 4 are the
                            // system and device addresses, matching the fixed header order.
                            row.CreateCell(1).SetCellValue(reader[properties.Length - 1].ToString());//时帧
                            row.CreateCell(2).SetCellValue(reader[5].ToString());//系统地址
                            row.CreateCell(3).SetCellValue(reader[4].ToString());//设备地址
                            // Data columns use the same offset as the header, reader column k into
                            // sheet column k-6, which assumes the reader columns line up with the
                            // property order.
                            for (int k = 10; k < reader.FieldCount - 1; k++)
                            {
                                // Parameter values are written as text through ToString, not as
                                // numbers or dates.
                                row.CreateCell(k - 6).SetCellValue(reader[k].ToString());
                            }
                            r1++;
                        }
                        // Each reader is closed before the next table is queried.
                        reader.Close();
                    }
                }

                // The workbook is written once, after both passes, so all fault and test-run
                // sheets end up in one file.
                FileStream fileStream = new FileStream(fileName, FileMode.Create);
                workBook.Write(fileStream, false);
                workBook.Dispose();
                fileStream.Close();

                // True means the file was written; no message is returned either way.
                return true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns a cell's value as the requested type, with "" or 0 for a missing cell; any read
        /// failure such as a text cell read as a number is logged and returns "".
        /// </summary>
        private static object VerifyCell(ICell cell, CellDataType cellDataType = CellDataType.String)
        {
            // Reading a numeric property from a text cell, or text from a numeric cell, throws
            // inside NPOI; the catch turns that into "" for every requested type.
            try
            {
                // A cellDataType outside the three handled cases returns this empty string.
                object value = string.Empty;
                switch (cellDataType)
                {
                    case CellDataType.String:
                        if (cell == null)
                        {
                            value = "";
                        }
                        else
                        {
                            value = cell.StringCellValue;
                        }
                        break;
                    case CellDataType.Int:
                        if (cell == null)
                        {
                            value = 0;
                        }
                        else
                        {
                            // Convert.ToInt32 rounds a double to the nearest integer, with halves
                            // going to the even neighbour: 2.5 gives 2 and 3.5 gives 4.
                            value = Convert.ToInt32(cell.NumericCellValue);
                        }
                        break;
                    case CellDataType.Double:
                        if (cell == null)
                        {
                            value = 0;
                        }
                        else
                        {
                            value = Convert.ToDouble(cell.NumericCellValue);
                        }
                        break;
                }
                return value;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return "";
            }
        }

        /// <summary>
        /// Reads Modbus RTU point definitions from the first sheet of an .xlsx file.
        /// </summary>
        public static List<ModbusDevicePointInfo> ReadModbusConfigFiles(string filePath)
        {
            // The list is created before the try, so the catch can return the points gathered
            // before a failure.
            List<ModbusDevicePointInfo> modbusDevicePointInfoList = new List<ModbusDevicePointInfo>();
            try
            {

                if (!File.Exists(filePath))
                {
                    // A missing file returns null, while a read error returns the points gathered
                    // so far; callers must handle both.
                    return null;
                }
                // FileShare.ReadWrite lets the file be opened even while another process holds it
                // open for writing.
                FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                XSSFWorkbook workBook = new XSSFWorkbook(stream, false);
                // Only the first sheet is read; any other sheets in the file are ignored.
                ISheet Sheet1 = workBook.GetSheetAt(0);
                IRow row;
                // One Random instance serves every row, so each point gets its own colour.
                Random random = new Random();
                // Row 0 is the header; rows whose first cell is missing or empty are skipped.
                for (int i = 1; i <= Sheet1.LastRowNum; i++)
                {
                    // Each point gets a random colour as three two-digit hex bytes from 01 to FE,
                    // e.g. "0A,FF,..." cannot occur since Next excludes 255.
                    var w = random.Next(1, 255);
                    var w1 = random.Next(1, 255);
                    var w2 = random.Next(1, 255);
                    // The colour string is three uppercase two-digit hex values separated by
                    // commas, for example "0A,7F,C3".
                    var W = w.ToString("X2") + "," + w1.ToString("X2") + "," + w2.ToString("X2");
                    row = Sheet1.GetRow(i);
                    if (row == null || row.GetCell(0) == null || row.GetCell(0).IsEmpty())
                        continue;

                    // A missing column 11 gives an empty string, which leaves operate at 0.
                    var operators = row.GetCell(11)?.ToString() ?? "";
                    int operate = 0;
                    // Column 11 holds the access letters: only "W" gives 1, both "R" and "W" give
                    // 2, anything else stays 0.
                    if (operators.Contains("W"))
                    {
                        // An "R" alone matches neither test, so read-only points keep 0 just like
                        // empty cells.
                        operate = 1;
                    }
                    if (operators.Contains("R") && operators.Contains("W"))
                    {
                        operate = 2;
                    }
                    // Columns are read in a fixed layout: 0 slave, 1 function code, 2 address, 3
                    // bit, 4 data type, 5 factor, 6 and 7 units, 8 name, 9 and 10 range, 11
                    // access, 12 device name, 13 formula, 14 IP, 15 port.
                    ModbusDevicePointInfo modbusDevicePointInfo = new ModbusDevicePointInfo()
                    {
                        SlavedId = VerifyCell(row.GetCell(0), CellDataType.Int).ToInt(),
                        FunctionCode = VerifyCell(row.GetCell(1), CellDataType.Int).ToInt(),
                        RegisterAddress = VerifyCell(row.GetCell(2), CellDataType.Int).ToInt(),
                        RegisterAddressBit = row.GetCell(3).IsEmpty() ? (int?)null : row.GetCell(3).ToInt(),
                        DataType = VerifyCell(row.GetCell(4), CellDataType.Int).ToInt(),
                        Factor = VerifyCell(row.GetCell(5), CellDataType.Double).ToDouble(),
                        Metric = VerifyCell(row.GetCell(6)).ToString(),
                        Imperial = VerifyCell(row.GetCell(7)).ToString(),
                        ParametersName = VerifyCell(row.GetCell(8)).ToString(),
                        MinValue = VerifyCell(row.GetCell(9), CellDataType.Double).ToDouble(),
                        MaxValue = VerifyCell(row.GetCell(10), CellDataType.Double).ToDouble(),
                        DeviceName = row.GetCell(12).IsEmpty() ? null : VerifyCell(row.GetCell(12)).ToString(),
                        Formula = row.GetCell(13).IsEmpty() ? null : VerifyCell(row.GetCell(13)).ToString(),
                        Ip = row.GetCell(14).IsEmpty() ? null : VerifyCell(row.GetCell(14)).ToString(),
                        Port = row.GetCell(15).IsEmpty() ? (int?)null : VerifyCell(row.GetCell(15), CellDataType.Int).ToInt(),
                        ProtocolVersion = (int)SystemInfo.Instance.ProtocolVersion,
                        Colors = W,
                        IsVisible = 1,
                        YAxisArea = 1,
                        Operate = operate
                    };
                    // The RTU Id concatenates slave, function code, address, bit as two digits and
                    // data type, e.g. slave 1, code 3, address 100, no bit, type 2 gives
                    // "RTU13100002"; the same Id is what CreateSheet matches readings against.
                    modbusDevicePointInfo.Id = string.Format("RTU{0}{1}{2}{3}{4}",
                        modbusDevicePointInfo.SlavedId, modbusDevicePointInfo.FunctionCode, modbusDevicePointInfo.RegisterAddress, modbusDevicePointInfo.RegisterAddressBit.GetValueOrDefault().ToString("00"), modbusDevicePointInfo.DataType);
                    // Points are added in sheet row order, and that order later sets the column
                    // order in the exported sheets.
                    modbusDevicePointInfoList.Add(modbusDevicePointInfo);
                }
                // The stream is disposed before the workbook is closed, because the workbook has
                // already read its contents.
                stream.Dispose();
                workBook.Close();
                workBook.Dispose();
                return modbusDevicePointInfoList;
            }
            catch (Exception ex)
            {
                // Both the exception and its stack trace are logged, and the partial list is
                // returned instead of null.
                log.Error(ex);
                log.Error(ex.StackTrace);
                return modbusDevicePointInfoList;
            }
        }


        /// <summary>
        /// Reads Modbus TCP point definitions from the first sheet of an .xlsx file.
        /// </summary>
        public static List<ModbusDevicePointInfo> ReadModbusTcpConfigFiles(string filePath)
        {
            // As in the RTU reader, the list exists before the try so that a failure returns what
            // was read so far.
            List<ModbusDevicePointInfo> modbusDevicePointInfoList = new List<ModbusDevicePointInfo>();
            try
            {

                if (!File.Exists(filePath))
                {
                    // A missing file gives null, unlike a read error, which returns a possibly
                    // partial list.
                    return null;
                }
                FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                XSSFWorkbook workBook = new XSSFWorkbook(stream, false);
                ISheet Sheet1 = workBook.GetSheetAt(0);
                IRow row;
                Random random = new Random();
                for (int i = 1; i <= Sheet1.LastRowNum; i++)
                {
                    var w = random.Next(1, 255);
                    var w1 = random.Next(1, 255);
                    var w2 = random.Next(1, 255);
                    // The colour is built exactly as in the RTU reader.
                    var W = w.ToString("X2") + "," + w1.ToString("X2") + "," + w2.ToString("X2");
                    row = Sheet1.GetRow(i);
                    if (row == null || row.GetCell(0) == null || row.GetCell(0).IsEmpty())
                        continue;

                    // Column 11 holds the access letters with the same meaning as in the RTU
                    // reader: "W" gives 1, "R" and "W" give 2.
                    var operators = row.GetCell(11)?.ToString() ?? "";
                    int operate = 0;
                    if (operators.Contains("W"))
                    {
                        operate = 1;
                    }
                    if (operators.Contains("R") && operators.Contains("W"))
                    {
                        operate = 2;
                    }
                    // The TCP layout matches the RTU one up to column 12, but column 13 is the IP
                    // and 14 the port, and no formula is read.
                    ModbusDevicePointInfo modbusDevicePointInfo = new ModbusDevicePointInfo()
                    {
                        Id = System.Guid.NewGuid().ToString().Replace("-", "").Substring(0, 10).ToUpper(),
                        SlavedId = VerifyCell(row.GetCell(0), CellDataType.Int).ToInt(),
                        FunctionCode = VerifyCell(row.GetCell(1), CellDataType.Int).ToInt(),
                        RegisterAddress = VerifyCell(row.GetCell(2), CellDataType.Int).ToInt(),
                        RegisterAddressBit = row.GetCell(3).IsEmpty() ? (int?)null : row.GetCell(3).ToInt(),
                        DataType = VerifyCell(row.GetCell(4), CellDataType.Int).ToInt(),
                        Factor = VerifyCell(row.GetCell(5), CellDataType.Double).ToDouble(),
                        Metric = VerifyCell(row.GetCell(6)).ToString(),
                        Imperial = VerifyCell(row.GetCell(7)).ToString(),
                        ParametersName = VerifyCell(row.GetCell(8)).ToString(),
                        MinValue = VerifyCell(row.GetCell(9), CellDataType.Double).ToDouble(),
                        MaxValue = VerifyCell(row.GetCell(10), CellDataType.Double).ToDouble(),
                        DeviceName = row.GetCell(12).IsEmpty() ? null : VerifyCell(row.GetCell(12)).ToString(),
                        Ip = row.GetCell(13).IsEmpty() ? null : VerifyCell(row.GetCell(13)).ToString(),
                        Port = row.GetCell(14).IsEmpty() ? (int?)null : VerifyCell(row.GetCell(14), CellDataType.Int).ToInt(),
                        ProtocolVersion = (int)SystemInfo.Instance.ProtocolVersion,
                        Colors = W,
                        IsVisible = 1,
                        YAxisArea = 1,
                        Operate = operate,
                    };
                    // Rows are kept in sheet order, which later sets the column order of each TCP
                    // sheet.
                    modbusDevicePointInfoList.Add(modbusDevicePointInfo);
                }
                stream.Dispose();
                workBook.Close();
                workBook.Dispose();
                // Both the stream and the workbook are released before the list is returned.
                return modbusDevicePointInfoList;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                log.Error(ex.StackTrace);
                return modbusDevicePointInfoList;
            }
        }


        /// <summary>
        /// Exports recorded Modbus RTU and TCP point values to one workbook, one sheet per slave;
        /// isOdu and isIdu are not used.
        /// </summary>
        public static (bool, string) ExportToExcel_Modbus(bool isOdu, bool isIdu, string sDate, string eDate, string fileName)
        {
            // isOdu and isIdu are accepted only to match the other export signatures.
            try
            {
                // Both point lists come from stored point definitions; each one's order sets the
                // column order of its slave's sheet.
                List<ModbusDevicePointInfo> modbus_lists = backend.dal.modbus.ModbusPointDataDAL.Instance.QueryAllData_dataFiles("");
                List<ModbusDevicePointInfo> modbusTcp_lists = modbus.ModbusTcpPointDataDAL.Instance.QueryAllData_dataFiles("");

                // This dt only feeds the time-range queries for the file name; CreateSheet builds
                // its own filter that also includes the slave.
                var dt = new { sDate, eDate };
                string minTime = string.Empty;
                string maxTime = string.Empty;
                try
                {
                    SQLiteDataReader reader = null;
                    SXSSFWorkbook workBook = new SXSSFWorkbook();
                    NPOI.SS.UserModel.ICellStyle cellStyle = workBook.CreateCellStyle();
                    IDataFormat format = workBook.CreateDataFormat();
                    short fmt = format.GetFormat("yyyy-MM-dd HH:mm:ss");
                    cellStyle.DataFormat = fmt;

                    IRow row = null;
                    ICell cell = null;
                    #region RTU
                    // A null or empty RTU list skips all RTU sheets without error.
                    if (modbus_lists != null && modbus_lists.Count > 0)
                    {
                        // RTU points are grouped by slave id alone, giving one sheet per slave.
                        var groups = from g in modbus_lists
                                     group g by g.SlavedId;

                        if (groups.Count() > 0)
                        {
                            // One task per slave group fills its sheet in parallel; WaitAll below
                            // must finish before the workbook is written.
                            Task[] tasks = new Task[groups.Count()];
                            int i = 0;
                            foreach (var item in groups)
                            {
                                // Filtering modbus_lists again per key keeps the points in their
                                // original order, which decides both column order and which point
                                // opens a new row in CreateSheet.
                                var slavedPointInfo = (from p in modbus_lists where p.SlavedId == item.Key select p).ToList();
                                // Since C# 5 each foreach iteration has its own item variable, so
                                // every task captures its own group.
                                tasks[i] = new Task(() =>
                                {
                                    // The integer slave id is passed as is, so its sheet is named,
                                    // for example, "RTU-3".
                                    CreateSheet(workBook, item.Key,
                                        sDate, eDate, "RTU", slavedPointInfo
                                    );
                                });
                                tasks[i].Start();
                                i++;
                            }
                            // CreateSheet catches its own exceptions, so a failed sheet is logged
                            // and left partly filled rather than failing WaitAll.
                            Task.WaitAll(tasks);
                        }
                    }
                    #endregion

                    #region TCP
                    // A null or empty TCP list likewise skips all TCP sheets.
                    if (modbusTcp_lists != null && modbusTcp_lists.Count > 0)
                    {
                        // TCP points are grouped by IP, port and slave id together, because the
                        // same slave id can appear on different endpoints.
                        var groups = from g in modbusTcp_lists
                                     group g by new { g.Ip, g.Port, g.SlavedId };
                        if (groups.Count() > 0)
                        {
                            Task[] tasks = new Task[groups.Count()];
                            int i1 = 0;
                            foreach (var item in groups)
                            {
                                // Each task gets its own list captured here, so the lambda does
                                // not depend on the loop variable after the loop moves on.
                                var slavedPointInfo = (from p in modbusTcp_lists where p.SlavedId == item.Key.SlavedId && p.Ip == item.Key.Ip && p.Port == item.Key.Port select p).ToList();
                                tasks[i1] = new Task(() =>
                                {
                                    // Dots in the IP become dashes, then the port and slave id are
                                    // appended with dashes, so the sheet name is "TCP-" followed
                                    // by that key.
                                    var slavedId = item.Key.Ip.Replace(".", "-") + "-" + item.Key.Port.ToString() + "-" + item.Key.SlavedId.ToString();
                                    CreateSheet(workBook, slavedId,
                                        sDate, eDate, "TCP", slavedPointInfo
                                    );
                                });
                                tasks[i1].Start();
                                i1++;
                            }
                            // All TCP sheets are filled before the workbook is written below.
                            Task.WaitAll(tasks);
                        }
                    }
                    #endregion



                    if (!fileName.Contains(".xlsx"))
                    {
                        // Only the folder case builds a name from "DataExport" and the time range.
                        fileName += "\\DataExport";

                        // minTime and maxTime are never set by the sheet tasks, so the file name
                        // range always comes from these time queries, RTU first and TCP only when
                        // RTU found nothing.
                        if (string.IsNullOrEmpty(minTime) && string.IsNullOrEmpty(maxTime))
                        {
                            backend.dal.modbus.ModbusPointDataDAL.Instance.GetDataTime(JsonUtil.ToJson(dt), ref minTime, ref maxTime);
                        }
                        if (string.IsNullOrEmpty(minTime) && string.IsNullOrEmpty(maxTime))
                        {
                            modbus.ModbusTcpPointDataDAL.Instance.GetDataTime(JsonUtil.ToJson(dt), ref minTime, ref maxTime);
                        }

                        // When only one bound is found, the name carries just that bound, with "~"
                        // added only before maxTime.
                        if (!string.IsNullOrEmpty(minTime))
                        {
                            fileName += Convert.ToDateTime(minTime).ToString("yyyyMMddHHmmss");
                        }
                        if (!string.IsNullOrEmpty(maxTime))
                        {
                            fileName += "~" + Convert.ToDateTime(maxTime).ToString("yyyyMMddHHmmss");
                        }
                    }
                    // ".xlsx" is appended even when the given name already contains it, so a full
                    // path like "a.xlsx" is written as "a.xlsx.xlsx".
                    FileStream fileStream = new FileStream(fileName + ".xlsx", FileMode.Create);
                    workBook.Write(fileStream, false);
                    workBook.Dispose();
                    fileStream.Close();

                    // A sheet task that failed inside CreateSheet still leads to a true result
                    // here, since its error was only logged.
                    return (true, "");
                }
                catch (Exception ex)
                {
                    // The rethrow sends the error to the outer catch, which logs it and returns
                    // its message.
                    throw ex;
                }


            }
            catch (Exception ex)
            {
                log.Error(ex);
                return (false, ex.Message);
            }
        }

        /// <summary>
        /// Writes one sheet per slave: a DataTime column followed by one column per point in
        /// pointInfos order, with errors logged and not rethrown.
        /// </summary>
        private static void CreateSheet(SXSSFWorkbook workBook, object slavedId, string sDate, string eDate, string name, List<ModbusDevicePointInfo> pointInfos)
        {
            // All failures are caught and logged, so the calling task always completes normally.
            try
            {
                // Including slavedId in the JSON filter makes the query return only this slave's
                // readings; for TCP it is the combined IP, port and slave string.
                var dt = new { sDate, eDate, slavedId };
                string minTime = string.Empty;
                string maxTime = string.Empty;
                ISheet sheet;
                // Sheets are created from parallel tasks on one workbook, so sheet creation is
                // serialized under mLock; rows and cells are then written on each task's own sheet
                // outside the lock.
                lock (mLock)
                {
                    // Sheet names are "RTU-" or "TCP-" plus the slave key, so two groups giving
                    // the same key would make CreateSheet throw for the second.
                    sheet = workBook.CreateSheet(string.Format("{0}-{1}", name, slavedId));
                    sheet.CreateFreezePane(1, 1);
                }

                // Header cell 0 is the time column, and point i goes to column i + 1.
                IRow row = sheet.CreateRow(0);
                row.CreateCell(0).SetCellValue("DataTime");
                for (int i = 0; i < pointInfos.Count; i++)
                {
                    // The header uses each point's ParametersName, the name column read from the
                    // configuration sheet.
                    row.CreateCell(i + 1).SetCellValue(pointInfos[i].ParametersName);
                }

                // First throws on an empty point list; the callers only pass groups built from
                // existing points, so each list holds at least one entry.
                var pointId = pointInfos.First().Id;

                // j is the next row index; row 0 holds the header.
                int j = 1;
                SQLiteDataReader reader = null;
                // The sheet prefix chooses the reading table: "RTU" sheets read the RTU point
                // data, and "TCP" sheets the TCP point data below.
                if (name.Contains("RTU"))
                {
                    reader = backend.dal.modbus.ModbusPointDataDAL.Instance.GetAnyCol(JsonUtil.ToJson(dt));
                    row = null;
                    // Reader columns are used by position: column 2 is the point Id and column 3
                    // the numeric value.
                    while (reader.Read())
                    {
                        var cellCount = reader.FieldCount;
                        // A new row starts only when the reading belongs to the first point of the
                        // slave, so rows are keyed on that point's samples and later readings fill
                        // the row opened most recently.
                        if (pointId == reader[2].ToString())
                        {
                            // The new row becomes the target for this reading and every following
                            // one until the first point appears again.
                            row = sheet.CreateRow(j);
                            j++;
                            // A seven-column result carries the time in column 6 and an optional
                            // text value in column 4; a six-column result carries the time in
                            // column 5 and only the numeric value.
                            if (cellCount == 7)
                            {
                                // Times are written as text with milliseconds, not as date cells
                                // with a style.
                                row.CreateCell(0).SetCellValue(Convert.ToDateTime(reader[6]).ToString("yyyy-MM-dd HH:mm:ss.fff"));
                            }
                            if (cellCount == 6)
                                row.CreateCell(0).SetCellValue(Convert.ToDateTime(reader[5]).ToString("yyyy-MM-dd HH:mm:ss.fff"));
                        }

                        // Readings that arrive before the first point's first sample have no row
                        // yet and are dropped.
                        if (row != null)
                        {
                            // The column is found by matching the point Id back into pointInfos,
                            // so a reading whose Id is not in this slave's list makes First throw
                            // and ends the whole sheet through the catch below.
                            var cellIndex = pointInfos.IndexOf(pointInfos.First(f => f.Id.Equals(reader[2].ToString()))) + 1;
                            if (cellCount == 7)
                            {
                                // When column 4 is empty the numeric value in column 3 is written;
                                // otherwise the text in column 4 takes the cell.
                                if (reader[4].IsEmpty())
                                {
                                    // A point at list index 2 lands in column 3, right of the time
                                    // column and the two points before it.
                                    row.CreateCell(cellIndex).SetCellValue(reader[3].ToDouble());
                                }
                                else
                                {
                                    row.CreateCell(cellIndex).SetCellValue(reader[4].ToString());
                                }
                            }
                            if (cellCount == 6)
                            {
                                row.CreateCell(cellIndex).SetCellValue(reader[3].ToDouble());
                            }
                        }

                    }
                }
                // Both prefixes are checked independently; the names built by the callers start
                // with exactly one of them.
                if (name.Contains("TCP"))
                {
                    // TCP readings use the same keying rule: the first point of the list opens
                    // each row.
                    reader = modbus.ModbusTcpPointDataDAL.Instance.GetAnyCol(JsonUtil.ToJson(dt));
                    row = null;
                    while (reader.Read())
                    {
                        if (pointId == reader[2].ToString())
                        {
                            row = sheet.CreateRow(j);
                            j++;
                            // TCP results always carry the time in column 5.
                            row.CreateCell(0).SetCellValue(Convert.ToDateTime(reader[5]).ToString("yyyy-MM-dd HH:mm:ss.fff"));
                        }

                        if (row != null)
                        {
                            // The column lookup matches the reading's Id against this sheet's
                            // point list, exactly as for RTU.
                            var cellIndex = pointInfos.IndexOf(pointInfos.First(f => f.Id.Equals(reader[2].ToString()))) + 1;
                            row.CreateCell(cellIndex).SetCellValue(reader[3].ToDouble());
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, prefixed with the method name, and the sheet keeps
                // whatever rows were written before the failure.
                log.Error("ExcelEx.CreateSheet" + ex.Message);
            }
        }

    }
}
