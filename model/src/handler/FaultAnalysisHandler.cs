/*
 * Reads a text dump of fault and record data, turns each hex frame line into a model object and
 * stores it through the fault-analysis data layer. ReadFaultTxt first has the database prepared,
 * then walks the file with one reader. It alternates between a fault-section parser (when flag is
 * false) and a record-section parser (when flag is true), and each parser runs until its end
 * marker sets flag. Numbers taken from marker lines give the current group id and frame number,
 * which are stamped onto every decoded object before it is saved. Tobytes turns each
 * space-separated hex line into the byte array the decoders take.
 */
using log4net;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace handler
{
    /// <summary>
    /// Entry point for importing fault files; callers reach it through Instance, though the public
    /// constructor also allows separate objects, which all share the same data layer instance.
    /// </summary>
    public class FaultAnalysisHandler
    {

        /// <summary>
        /// Backing field for Instance; it stays null until the property is first read.
        /// </summary>
        private static FaultAnalysisHandler instance;
        /// <summary>
        /// The first get creates the object, and later gets return that same one.
        /// </summary>
        public static FaultAnalysisHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FaultAnalysisHandler();
                }
                return instance;
            }
        }
        /// <summary>
        /// All decoded frames and fault rows are written through this data layer object, taken from
        /// its own Instance.
        /// </summary>
        private dal.FaultAnalysisDAL faultAnalysisDAL = dal.FaultAnalysisDAL.Instance;

        /// <summary>
        /// Errors caught in ReadFaultTxt are logged here under the handler's name.
        /// </summary>
        static ILog log = LogManager.GetLogger("FaultAnalysisHandler");
        public FaultAnalysisHandler() { }
        /// <summary>
        /// 读取异常数据
        /// </summary>
        public bool ReadFaultTxt(string filePath)
        {
            try
            {
                // The fault-analysis database must be ready before any row is saved; if
                // preparation fails, the file is never opened and the method returns false.
                if (!util.DatabaseUtil.CreateDataFaultAnalysis())
                {
                    return false;
                }
                // flag picks which section parser runs next, and at the end it is the return
                // value: end markers set it to true, and the record parser clears it on entry.
                bool flag = false;
                using (StreamReader sr = new StreamReader(filePath))
                {
                    string tmp = string.Empty;
                    // Each of these holds only the most recently decoded object of its kind; the
                    // next frame of the same kind overwrites it, and it is not read after saving.
                    model.ODU_70_0 odu70 = null;
                    model.ODU_70_200 odu71_200 = null;
                    model.ODU_71 Odu71 = null;
                    model.Ordinary_IDU_20_0 ordinaryIDU_20 = null;
                    model.FullHeat_IDU_20_0 fullHeatIDU_20 = null;
                    // Each pass of this loop parses one section; because a parser leaves flag set
                    // after its end marker, a fault section is followed by record-section passes
                    // until the stream ends.
                    while (!sr.EndOfStream)
                    {
                        // Record section: frames here belong to no fault group, so every save
                        // below passes -1 as the group id.
                        if (flag)
                        {
                            flag = false;
                            // Stays -1 until a "time before failure" line supplies a frame number.
                            int curframe = -1;
                            while (!sr.EndOfStream)
                            {
                                tmp = sr.ReadLine();
                                if (tmp == null || tmp.Length <= 0)
                                    continue;
                                if (tmp.Equals("Record Data Start"))
                                    continue;

                                // Once the inner loop has seen "Record Data End" and set flag, the
                                // next non-empty line read here leaves this loop through the else
                                // branch, and that line is consumed without being parsed.
                                if (!flag)
                                {
                                    if (tmp.Equals("Record Data End"))
                                    {
                                        flag = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    break;
                                }
                                if (tmp.Contains("time before failure"))
                                {
                                    // Every run of non-digits is removed and the remaining digits
                                    // are joined, so "time before failure 15" gives 15, while "3
                                    // of 15" would give 315; a line with no digits makes
                                    // Convert.ToInt32 throw, which the catch turns into false.
                                    curframe = Convert.ToInt32(Regex.Replace(tmp, "[^0-9]+", ""));
                                    // Reads frames under the current frame number until "Record
                                    // Data End"; any further "time before failure" line only
                                    // changes the number applied to the frames after it.
                                    while (!sr.EndOfStream)
                                    {
                                        tmp = sr.ReadLine();
                                        if (tmp == null || tmp.Length <= 0)
                                            continue;
                                        if (tmp.Equals("Record Data End"))
                                        {
                                            flag = true;
                                            break;
                                        }
                                        else if (tmp.Equals("70 200page"))
                                        {
                                            // The "70 200page" marker tags only the next line,
                                            // which is decoded as a 70/200 frame if it starts with
                                            // AA and is skipped otherwise.
                                            tmp = sr.ReadLine();
                                            if (tmp == null || tmp.Length <= 0)
                                                continue;
                                            // AA is checked on the first two characters of the
                                            // text; a non-empty line shorter than two characters
                                            // makes Substring throw, and the whole import returns
                                            // false.
                                            if (tmp.Substring(0, 2) != "AA") continue;
                                            byte[] bytes = Tobytes(tmp);
                                            odu71_200 = helper.Decoder.Decoder_70_200(bytes);
                                            odu71_200.DataFrames = curframe;
                                            faultAnalysisDAL.SaveODU_70_200(odu71_200, -1);
                                        }
                                        else if (tmp.Contains("time before failure"))
                                        {
                                            curframe = Convert.ToInt32(Regex.Replace(tmp, "[^0-9]+", ""));
                                        }
                                        else
                                        {
                                            // Lines that do not start with AA are ignored, so
                                            // headings and notes inside a frame block are passed
                                            // over.
                                            if (tmp.Substring(0, 2) != "AA") continue;
                                            byte[] bytes = Tobytes(tmp);
                                            // The second byte selects the decoder: 0x70, 0x71 and
                                            // 0x20 frames are saved, and any other value falls
                                            // through the switch without saving anything.
                                            switch (bytes[1])
                                            {
                                                case 0x70:
                                                    odu70 = helper.Decoder.Decoder_70_0(bytes);
                                                    odu70.DataFrames = curframe;
                                                    faultAnalysisDAL.SaveODU_70_0(odu70, -1);
                                                    break;
                                                case 0x71:
                                                    Odu71 = helper.Decoder.Decoder_71(bytes);
                                                    Odu71.DataFrames = curframe;
                                                    faultAnalysisDAL.SaveODU_71(Odu71, -1);
                                                    break;
                                                case 0x20:
                                                    // For 0x20 frames, the byte at index 6 picks the
                                                    // variant: 0x33 goes to Decoder_Ordinary_IDU_20_0,
                                                    // and every other value goes to
                                                    // Decoder_FullHeat_IDU_20_0.
                                                    if (bytes[6] == 0x33)
                                                    {
                                                        ordinaryIDU_20 = helper.Decoder.Decoder_Ordinary_IDU_20_0(bytes);
                                                        ordinaryIDU_20.DataFrames = curframe;
                                                        faultAnalysisDAL.SaveOrdinary_IDU_20_0(ordinaryIDU_20, -1);
                                                    }
                                                    else
                                                    {
                                                        fullHeatIDU_20 = helper.Decoder.Decoder_FullHeat_IDU_20_0(bytes);
                                                        fullHeatIDU_20.DataFrames = curframe;
                                                        faultAnalysisDAL.SaveFullHeat_IDU_20_0(fullHeatIDU_20, -1);
                                                    }
                                                    break;

                                            }
                                        }
                                    }

                                }
                            }
                        }
                        else
                        {
                            // Fault section: id is the group number from the latest "historical
                            // failure data" line, and it is attached to every row saved until the
                            // next such line.
                            int id = -1;
                            int curframe = -1;
                            while (!sr.EndOfStream)
                            {
                                tmp = sr.ReadLine();
                                if (tmp == null || tmp.Length <= 0)
                                    continue;
                                if (tmp.Equals("Fault Data Start"))
                                    continue;
                                if (!flag)
                                {
                                    // "Fault Data End" seen here sets flag, so the next outer pass
                                    // runs the record parser.
                                    if (tmp.Equals("Fault Data End"))
                                    {
                                        flag = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    break;
                                }
                                if (tmp.Contains("historical failure data"))
                                {
                                    // For example, "historical failure data 2" sets id to 2, using
                                    // the same digit stripping as for frame numbers.
                                    id = Convert.ToInt32(Regex.Replace(tmp, "[^0-9]+", ""));
                                }
                                else if (tmp.Equals("Fault Information"))
                                {
                                    // The fault summary sits on the line after its heading; it is
                                    // decoded and saved with GroupFrames set to the current group
                                    // id.
                                    tmp = sr.ReadLine();
                                    model.FaultAnalysis.FaultInformation faultInformation = helper.Decoder.Decoder_FaultInformation(Tobytes(tmp));
                                    faultInformation.GroupFrames = id;
                                    faultAnalysisDAL.SaveFaultInformation(faultInformation);
                                }
                                else if (tmp.Contains("time before failure"))
                                {
                                    curframe = Convert.ToInt32(Regex.Replace(tmp, "[^0-9]+", ""));
                                    // Collects the frames before the fault until "Driver
                                    // Information"; that heading is consumed here, and control
                                    // returns to the section loop, which skips lines until a
                                    // heading it knows, such as "Driver Data".
                                    while (!sr.EndOfStream)
                                    {
                                        tmp = sr.ReadLine();
                                        if (tmp == null || tmp.Length <= 0)
                                            continue;
                                        if (tmp.Equals("Driver Information"))
                                            break;
                                        // A new frame number applies to the frames after it;
                                        // continue keeps this heading line from reaching the AA
                                        // check.
                                        if (tmp.Contains("time before failure"))
                                        {
                                            curframe = Convert.ToInt32(Regex.Replace(tmp, "[^0-9]+", ""));
                                            continue;
                                        }
                                        if (tmp.Equals("70 200page"))
                                        {
                                            // As in the record section, the line after the marker
                                            // is decoded as a 70/200 frame, but here it is saved
                                            // under the current group id.
                                            tmp = sr.ReadLine();
                                            if (tmp == null || tmp.Length <= 0)
                                                continue;
                                            if (tmp.Substring(0, 2) != "AA") continue;
                                            byte[] bytes200 = Tobytes(tmp);
                                            odu71_200 = helper.Decoder.Decoder_70_200(bytes200);
                                            odu71_200.DataFrames = curframe;
                                            faultAnalysisDAL.SaveODU_70_200(odu71_200, id);
                                            continue;
                                        }
                                        if (tmp.Substring(0, 2) != "AA") continue;
                                        byte[] bytes = Tobytes(tmp);
                                        // Same dispatch as in the record section, except that id
                                        // takes the place of -1 as the group id.
                                        switch (bytes[1])
                                        {
                                            case 0x70:
                                                odu70 = helper.Decoder.Decoder_70_0(bytes);
                                                odu70.DataFrames = curframe;
                                                faultAnalysisDAL.SaveODU_70_0(odu70, id);
                                                break;
                                            case 0x71:
                                                Odu71 = helper.Decoder.Decoder_71(bytes);
                                                Odu71.DataFrames = curframe;
                                                faultAnalysisDAL.SaveODU_71(Odu71, id);
                                                break;
                                            case 0x20:
                                                if (bytes[6] == 0x33)
                                                {
                                                    ordinaryIDU_20 = helper.Decoder.Decoder_Ordinary_IDU_20_0(bytes);
                                                    ordinaryIDU_20.DataFrames = curframe;
                                                    faultAnalysisDAL.SaveOrdinary_IDU_20_0(ordinaryIDU_20, id);
                                                }
                                                else
                                                {
                                                    fullHeatIDU_20 = helper.Decoder.Decoder_FullHeat_IDU_20_0(bytes);
                                                    fullHeatIDU_20.DataFrames = curframe;
                                                    faultAnalysisDAL.SaveFullHeat_IDU_20_0(fullHeatIDU_20, id);
                                                }
                                                break;
                                        }
                                    }
                                }
                                else if (tmp.Equals("Driver Data"))
                                {
                                    // Driver lines run until "Fault Data End", which closes the
                                    // section, or until the next "historical failure data" line,
                                    // which starts a new group by updating id and handing control
                                    // back to the section loop.
                                    while (!sr.EndOfStream)
                                    {
                                        tmp = sr.ReadLine();
                                        if (tmp == null || tmp.Length <= 0)
                                            continue;
                                        if (tmp.Equals("Fault Data End"))
                                        {
                                            flag = true;
                                            break;
                                        }
                                        else if (tmp.Contains("historical failure data"))
                                        {
                                            id = Convert.ToInt32(Regex.Replace(tmp, "[^0-9]+", ""));
                                            break;
                                        }
                                        else
                                        {
                                            if (tmp.Substring(0, 2) != "AA") continue;
                                            byte[] bytes = Tobytes(tmp);
                                            // The byte at index 7 separates the two driver
                                            // payloads: 0x00 rows are saved as DriverInformation
                                            // and any other value as FaultWaveformData, both
                                            // tagged with the current GroupId.
                                            if (bytes[7] == 0x00)
                                            {
                                                model.FaultAnalysis.DriverInformation outdoorUnitDriverInformation = helper.Decoder.Decoder_DriverInformation(bytes);
                                                outdoorUnitDriverInformation.GroupId = id;
                                                faultAnalysisDAL.SaveDriverInformation(outdoorUnitDriverInformation);
                                            }
                                            else
                                            {
                                                model.FaultAnalysis.FaultWaveformData faultWaveform = helper.Decoder.Decoder_FaultWaveformData(bytes);
                                                faultWaveform.GroupId = id;
                                                faultAnalysisDAL.SaveFaultWaveformData(faultWaveform);
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
                // True only if the stream ran out right after an end marker set flag; ending
                // inside a section, or starting a new record pass that finds no end marker, gives
                // false.
                return flag;
            }
            catch (Exception ex)
            {
                // Any conversion, decode or save error stops the import at that line; the error is
                // logged and reported as false.
                log.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Turns a line of space-separated hex pairs into bytes, one per token: "AA 70 01 " loses
        /// its single trailing space and gives {0xAA, 0x70, 0x01}.
        /// </summary>
        private byte[] Tobytes(string str)
        {
            // Null or empty input returns null rather than an empty array.
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }
            // Only one trailing space is removed; without this step, the split would end with an
            // empty token and an extra zero byte.
            str = str.Substring(str.Length - 1) == " " ? str.Substring(0, str.Length - 1) : str;
            string[] array = str.Split(' ');
            // The array length counts empty tokens too, so the double space in "AA  70" gives
            // three tokens and {0xAA, 0x00, 0x70}.
            byte[] array2 = new byte[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                // An empty token leaves its slot at the default 0, so every later byte stays at
                // the index of its token position.
                if (array[i].Length <= 0)
                {
                    continue;
                }
                // Each token is parsed as base 16; a token that is not valid hex, or is above FF,
                // throws and makes ReadFaultTxt return false.
                array2[i] = Convert.ToByte(array[i], 16);
            }
            return array2;
        }
    }
}
