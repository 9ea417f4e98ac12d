/*
 * Builds and serves a static table that maps command keys to lists of byte-level parameter
 * entries. Init clears the table, registers the keys for the chosen protocol version with either a
 * generated header list or a null placeholder, and then LoadConfig replaces placeholders with
 * database query results. GetDevParamObjList reads entries back, LoadIntermediateVariableConfig
 * refreshes the "ED" key on its own, and SetControlData registers controller keys with
 * ControlDeviceHandler. All members are static and share the one dictionary, so Init must run
 * before lookups return anything for a version's keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using constant;
using handler;

namespace model
{
    /// <summary>
    /// This class takes charge of the initialization of different kinds of command parameter information.Every command item is linked to different collection of parameter config.
    /// </summary>
    public class DeviceParameterConfigHandler
    {

        private static log4net.ILog log = log4net.LogManager.GetLogger("DeviceParameterConfigHandler");

        /// <summary>
        /// Initialize the config by protocol version.V4, V6 and V8 read the command info from database.
        /// </summary>
        /// <param name="protocolVersion">V4 or above.</param>
        /// <returns>Return true/false to identify whether the load action is success or not. </returns>
        public static bool Init(ProtocolVersionEnum protocolVersion)
        {
            // Init clears the table first, so it can run again for another version; Dictionary.Add
            // throws on a key already present, so a second call would otherwise fail at "1f".
            // result stays false unless LoadConfig reports success.
            bool result = false;

            //Add for the read node.          
            gDevParamDbObjListTable.Clear();
            //Add for the write node
            gDevParamDbObjListTable.Add("1f", GetDeviceCommandParameterInformation(true));

            // A protocol version with no case here adds nothing, leaving only "1f", which
            // LoadConfig then leaves untouched.
            switch (protocolVersion)
            {
                // Keys passed true get a five-entry header list and keys passed false a four-entry
                // one; each call builds a new list, so no two keys share entries. Keys are
                // case-sensitive, so "2B" and "2b" would be distinct.
                case ProtocolVersionEnum.V8:
                    gDevParamDbObjListTable.Add("70", GetDeviceCommandParameterInformation(true));
                    gDevParamDbObjListTable.Add("71", GetDeviceCommandParameterInformation(true));
                    gDevParamDbObjListTable.Add("7e", GetDeviceCommandParameterInformation(true));
                    gDevParamDbObjListTable.Add("7f", GetDeviceCommandParameterInformation(true));

                    gDevParamDbObjListTable.Add("75", GetDeviceCommandParameterInformation(false));
                    gDevParamDbObjListTable.Add("76", GetDeviceCommandParameterInformation(false));
                    gDevParamDbObjListTable.Add("7a", GetDeviceCommandParameterInformation(false));

                    // Null entries are placeholders that LoadConfig replaces with query results.
                    gDevParamDbObjListTable.Add("73_0", null);
                    gDevParamDbObjListTable.Add("73_1", null);
                    gDevParamDbObjListTable.Add("74_0", null);
                    gDevParamDbObjListTable.Add("74_1", null);
                    gDevParamDbObjListTable.Add("20", GetDeviceCommandParameterInformation(false));
                    gDevParamDbObjListTable.Add("2a", GetDeviceCommandParameterInformation(false));
                    gDevParamDbObjListTable.Add("2e", GetDeviceCommandParameterInformation(false));
                    gDevParamDbObjListTable.Add("2f", GetDeviceCommandParameterInformation(false));
                    gDevParamDbObjListTable.Add("2B", GetDeviceCommandParameterInformation(true));
                    gDevParamDbObjListTable.Add("23_0", null);
                    gDevParamDbObjListTable.Add("23_1", null);
                    gDevParamDbObjListTable.Add("24_0", null);
                    gDevParamDbObjListTable.Add("24_1", null);
                    gDevParamDbObjListTable.Add("2D", null);
                    // Both keys contain "23", so LoadConfig queries them as well.
                    gDevParamDbObjListTable.Add("MS23_100", null);
                    gDevParamDbObjListTable.Add("MS23_1" , null);
                    
                    // These three contain none of the substrings LoadConfig tests for V8, so they
                    // stay null after loading and GetDevParamObjList returns null for them.
                    gDevParamDbObjListTable.Add("2B_1", null);
                    gDevParamDbObjListTable.Add("2B_7", null);
                    gDevParamDbObjListTable.Add("2B_9", null);
                    gDevParamDbObjListTable.Add("2B_8", GetDeviceCommandParameterInformation(false));
                    gDevParamDbObjListTable.Add("2B_10", GetDeviceCommandParameterInformation(false));

                    break;
                case ProtocolVersionEnum.V6:
                    // Every V6 key starts as a null placeholder and is filled by QueryCommandV6.
                    gDevParamDbObjListTable.Add("C3", null);
                    gDevParamDbObjListTable.Add("CA", null);
                    gDevParamDbObjListTable.Add("CB", null);
                    gDevParamDbObjListTable.Add("CC", null);
                    gDevParamDbObjListTable.Add("CD", null);
                    gDevParamDbObjListTable.Add("CE", null);
                    gDevParamDbObjListTable.Add("B0", null);
                    gDevParamDbObjListTable.Add("B1", null);
                    gDevParamDbObjListTable.Add("B2", null);
                    gDevParamDbObjListTable.Add("B3", null);
                    gDevParamDbObjListTable.Add("B4", null);
                    gDevParamDbObjListTable.Add("B5", null);
                    gDevParamDbObjListTable.Add("B6", null);
                    gDevParamDbObjListTable.Add("B7", null);
                    gDevParamDbObjListTable.Add("B8", null);
                    gDevParamDbObjListTable.Add("B9", null);
                    gDevParamDbObjListTable.Add("BA", null);
                    gDevParamDbObjListTable.Add("BB", null);
                    gDevParamDbObjListTable.Add("E2", null);
                    gDevParamDbObjListTable.Add("EE", null);

                    break;
                case ProtocolVersionEnum.V4:
                    // V4 registers only these two keys, both filled by QueryCommandV4.
                    gDevParamDbObjListTable.Add("AF", null);
                    gDevParamDbObjListTable.Add("F0", null);
                    break;
            }


            //Load the parameter config file            
            if (LoadConfig(protocolVersion))
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Loads the online control information from DB.
        /// </summary>
        /// <param name="protocolVersion">Protocol version to support v4 v6 v8.</param>
        /// <returns></returns>
        private static bool LoadConfig(ProtocolVersionEnum protocolVersion)
        {
            bool result = false;
            try
            {
                // The keys are copied to an array first so the loop can reassign dictionary values
                // without enumerating the live key collection.
                var keys = gDevParamDbObjListTable.Keys.ToArray();
                // Init always adds "1f", so after Init the array is non-empty and the method
                // returns true even when every individual query failed.
                if (keys != null && keys.Length > 0)
                {
                    foreach (var key in keys)
                    {
                        // A failing query for one key is logged, that key keeps its previous
                        // value, and the loop goes on with the next key.
                        try
                        {
                            if (protocolVersion == ProtocolVersionEnum.V8)
                            {
                                // These are substring tests: "MS23_100" matches "23", while
                                // generated keys such as "70" or "2B_8" match none and keep their
                                // header lists.
                                if (key.Contains("23") || key.Contains("24") || key.Contains("73") || key.Contains("74") || key.Contains("2D"))
                                {
                                    gDevParamDbObjListTable[key] = dal.ControlCommandDAL.Instance.QueryCommand(key);
                                }
                            }
                            else if (protocolVersion == ProtocolVersionEnum.V6)
                            {
                                // "1f" is skipped so its generated header list stays; every other
                                // V6 key is replaced by the query result.
                                if (key != "1f")
                                {
                                    gDevParamDbObjListTable[key] = dal.ControlCommandDAL.Instance.QueryCommandV6(key);
                                }
                                
                            }
                            else if (protocolVersion == ProtocolVersionEnum.V4)
                            {
                                if (key != "1f")
                                {
                                    gDevParamDbObjListTable[key] = dal.ControlCommandDAL.Instance.QueryCommandV4(key);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            log.Error("Get the parameter configuation file failed.", ex);
                        }
                    }
                    result = true;
                }                    
            }
            catch (Exception ex)
            {
                log.Error("load devices parameter config file failed!", ex);
            }
            // This is logged whether or not loading succeeded.
            log.Info("The load configuation file init finish.");
            return result;
        }

        /// <summary>
        /// Load the intermediate variable configuration.
        /// </summary>
        public static void LoadIntermediateVariableConfig()
        {
            try
            {
                // Removing before adding lets repeated calls use Dictionary.Add without a
                // duplicate-key error; if the query throws, "ED" stays a null placeholder. Init
                // clears the table, so this must be called again after Init for "ED" to be
                // present.
                if (gDevParamDbObjListTable.ContainsKey("ED"))
                {
                    gDevParamDbObjListTable.Remove("ED");
                }
                gDevParamDbObjListTable.Add("ED", null);
                gDevParamDbObjListTable["ED"] = dal.ControlCommandDAL.Instance.QueryCommand("ED");

            }
            catch (Exception ex)
            {
                log.Error("load devices parameter config file failed!", ex);
            }
        }

        /// <summary>
        /// Gets the dictionary table value by key.
        /// </summary>
        /// <param name="key">The control-12c key foe specified attribute.</param>
        /// <returns>DeviceCommandParameterInformation List</returns>
        public static List<DeviceCommandParameterInformation> GetDevParamObjList(string key)
        {
            List<DeviceCommandParameterInformation> result = null;
            // Null or empty keys, unknown keys, null placeholders and empty lists all give null,
            // so callers need only one null check; a found list is the stored instance itself, not
            // a copy.
            if (!string.IsNullOrEmpty(key))
            {
                if (gDevParamDbObjListTable.ContainsKey(key))
                {
                    result = gDevParamDbObjListTable[key];
                }
            }

            if (result != null && result.Count > 0)
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Add controller instance
        /// </summary>
        public static void SetControlData()
        {
            // The whole controller list is cleared first, so each call rebuilds it for the
            // protocol version currently in SystemInfo instead of adding to it.
            ControlDeviceHandler.Instance.ClearWholeControllList();
            //set controll data
            switch (SystemInfo.Instance.ProtocolVersion)
            {
                // oduControllKeysV8, iduControllKeysV8 and msControllKeysV8 are registered in that
                // order; V6 has no ms set and V4 only the odu set.
                case ProtocolVersionEnum.V8:
                    foreach (var key in CommandConstants.oduControllKeysV8)
                    {
                        ControlDeviceHandler.Instance.SetControllerData(key);
                    }
                    foreach (var key in CommandConstants.iduControllKeysV8)
                    {
                        ControlDeviceHandler.Instance.SetControllerData(key);
                    }
                    foreach (var key in CommandConstants.msControllKeysV8)
                    {
                        ControlDeviceHandler.Instance.SetControllerData(key);
                    }
                    break;
                case ProtocolVersionEnum.V6:
                    foreach (var key in CommandConstants.oduControllKeysV6)
                    {
                        ControlDeviceHandler.Instance.SetControllerData(key);
                    }
                    foreach (var key in CommandConstants.iduControllKeysV6)
                    {
                        ControlDeviceHandler.Instance.SetControllerData(key);
                    }
                    break;
                case ProtocolVersionEnum.V4:
                    foreach (var key in CommandConstants.oduControllKeysV4)
                    {
                        ControlDeviceHandler.Instance.SetControllerData(key);
                    }
                    break;
            }

            //Add the intermedeiate variable
            if(IntermediateVariableHandler.Instance.IsExistControl())
            {
                // "ED" is registered only when IntermediateVariableHandler reports that a control
                // exists.
                ControlDeviceHandler.Instance.SetControllerData("ED");
            }
        }

        /// <summary>
        /// Gets the device command parameter information.
        /// </summary>
        /// <param name="isNeedAccessAddress">if set to <c>true</c> [is need access address].need to add to device control command</param>
        /// <returns>the DeviceCommandParameterInformation List</returns>
        private static List<DeviceCommandParameterInformation> GetDeviceCommandParameterInformation(bool isNeedAccessAddress = false)
        {
            // Builds full-byte entries (bitofs 0, bitnum 8) at byte offsets 4 to 7, or 4 to 8 when
            // isNeedAccessAddress is true; each value goes through the values setter, so
            // valueToSet holds the same number.
            List<DeviceCommandParameterInformation> devParamDbObjList = new List<DeviceCommandParameterInformation>();
            int length = 4;
            if(isNeedAccessAddress)
            {
                length = 5;
            }
            // For true the values come out as 240, 64, 2, 0, 255; for false as 240, 64, 1, 0, and
            // offset 8 never occurs.
            for (int i = 0; i < length; i++)
            {
                // Each new entry reads SystemInfo.Instance.ProtocolVersion in its constructor, so
                // the header lists carry the version current when Init runs.
                DeviceCommandParameterInformation vcmd = new DeviceCommandParameterInformation();
                vcmd.byteofs = 4 + i;
                vcmd.bitofs = 0;
                vcmd.bitnum = 8;
                if (vcmd.byteofs == 4)
                    vcmd.values = 240;
                if (vcmd.byteofs == 5)
                    vcmd.values = 64;
                if (vcmd.byteofs == 6)
                {
                    //Target Address
                    vcmd.values = 1;
                    //Source Address
                    if(isNeedAccessAddress)
                    {
                        vcmd.values = 2;
                    }
                   
                }                    
                if (vcmd.byteofs == 7)
                    vcmd.values = 0;
                if (vcmd.byteofs == 8)
                    vcmd.values = 255;
                devParamDbObjList.Add(vcmd);
            }
            return devParamDbObjList;
        }

        /// <summary>
        /// Dictionary to store different kind of config.Key is unique index.
        /// </summary>
        private static Dictionary<string, List<DeviceCommandParameterInformation>> gDevParamDbObjListTable = new Dictionary<string, List<DeviceCommandParameterInformation>>(8);
    }
}
