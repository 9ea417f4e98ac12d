/*
 * Collects one or more byte-level parameter entries under one control command key and spreads an
 * integer setting across them. The constructor takes the first entry with its command byte and
 * key, and AddDevParamDbObject appends further entries in order; OnValueSet then splits the value
 * into bytes, one per entry, and writes each into that entry's valueToSet for later sending.
 */
using System.Collections.Generic;
using log4net;

namespace model
{
    public class ControlDeviceConfigData
    {
        static log4net.ILog log = log4net.LogManager.GetLogger("ControlDeviceConfigData");
        public string key;
        public byte cmd;
        public int page_parameter;
        public string name;
        public int lastDev_addr;
        public int set_value;
        public bool isMerge;
        public string optionStr;
        public int authority;
        public int level;

        //If name is composed with byte high and low set
        public List<DeviceCommandParameterInformation> myDev_list = new List<DeviceCommandParameterInformation>();

        /// <summary>
        /// Get Merge values
        /// </summary>
        /// <returns>returns the first parameter object, or null when the list is empty</returns>
        public DeviceCommandParameterInformation GetMergeDBobject()
        {
            if (myDev_list.Count > 0)
            {
                return myDev_list[0];
            }
            return null;
        }

        /// <summary>
        /// An exception in the first block is logged and construction goes on, with fields not yet
        /// assigned left at their defaults. The page number is the second underscore-separated part
        /// of the key: "2B_8" gives 8, "1f" gives 0, and a non-numeric part is logged and leaves 0.
        /// </summary>
        public ControlDeviceConfigData(DeviceCommandParameterInformation dev, string key, byte cmd)
        {
            try
            {
                this.name = dev.DisplayName();
                this.lastDev_addr = dev.addr;
                this.myDev_list.Add(dev);
                this.key = key;
                this.cmd = cmd;
                this.authority = dev.authority;
                this.level = dev.level;
            }
            catch (System.Exception ex)
            {
                log.Error("authority converter failed.", ex);
            }

            this.optionStr = dev.option;
            try
            {
                if (key.Contains("_"))
                {
                    this.page_parameter = int.Parse(key.Split('_')[1]);
                }
                else
                {
                    this.page_parameter = 0;
                }
            }
            catch (System.Exception ex)
            {
                log.Error("cmd split failed.", ex);
            }
        }

        public void AddDevParamDbObject(DeviceCommandParameterInformation dev)
        {
            // isMerge describes only the newest entry: true when its address differs from the
            // entry added just before it, false when it repeats that address.
            if (this.lastDev_addr == dev.addr)
            {
                this.isMerge = false;
            }
            else
            {
                this.isMerge = true;
            }
            this.lastDev_addr = dev.addr;
            this.myDev_list.Add(dev);
        }

        public void OnValueSet(int value)
        {
            this.set_value = value;

            //Set the valueToSet of DevParamDbObject for subsequent command sending
            Seperate_DevParamDbObject_SetValue(value, false);
        }

        /// <summary>
        /// The first entry gets the most significant byte: value 0x1234 over two entries gives 0x12
        /// then 0x34, and isBigEndMode swaps the first two to 0x34 then 0x12, which needs at least
        /// two entries.
        /// </summary>
        public void Seperate_DevParamDbObject_SetValue(int value, bool isBigEndMode)
        {
            log.DebugFormat("The seperate value is {0}", value);
            byte[] byteArray = intToByte(value, myDev_list.Count);
            for (int i = 0; i < myDev_list.Count; i++)
            {
                myDev_list[i].valueToSet = byteArray[i];
                log.DebugFormat("The byteArray is {0}", byteArray[i]);
            }

            if (isBigEndMode)
            {
                myDev_list[0].valueToSet = byteArray[1];
                myDev_list[1].valueToSet = byteArray[0];
            }
        }
        /// <summary>
        /// Writes the four bytes of value, least significant first, into entries 2 through 5; the
        /// list must hold at least six entries, and entries 0 and 1 are left unchanged.
        /// </summary>
        public void Seperate_DevParamDbObject_SetValue(uint value)
        {         
            log.DebugFormat("The seperate value is {0}", value);
            myDev_list[2].valueToSet = (byte)(value & 0x000000FF);
            myDev_list[3].valueToSet = (byte)((value & 0x0000FF00) >> 8);
            myDev_list[4].valueToSet = (byte)((value & 0x00FF0000) >> 16);
            myDev_list[5].valueToSet = (byte)((value & 0xFF000000) >> 24);
        }

        /// <summary>
        /// Bytes come out most significant first: for arrayLen 3 and value 0x010203 the offsets are
        /// 16, 8 and 0, giving 01 02 03.
        /// </summary>
        public byte[] intToByte(int value, int arrayLen)
        {
            byte[] src = new byte[arrayLen];
            for (int i = 0; i < src.Length; i++)
            {
                // When arrayLen is greater than 4, the leading bytes beyond the width of an int
                // are set to 0.
                int offset = (arrayLen - i - 1) * 8;
                src[i] = offset >= 32 ? (byte)0 : (byte)((value >> offset) & 0xff);
            }
            return src;
        }

        
    }
}
