/*
 * Builds descriptions of firmware-upgrade frames rather than wire bytes.
 * BuildUpgradeCommandInformation takes a sub-code and the firmware details. From them it fills in
 * the target addresses, device types, data-area size, expected send and reply lengths and any
 * extra payload in OtherData. UpgradeCommandRequest separately pairs a byte buffer with a length
 * for one command.
 */
using System;
using System.Text;
using util;

namespace model
{
    /// <summary>
    /// The builder leaves FunctionCode, SourceAddress, FrameSize, SequenceNum and FrameContent at
    /// their defaults. For sub-code 0x02 the sequence number and chunk travel inside OtherData
    /// instead, so those fields stay unset unless a caller fills them.
    /// </summary>
    public class UpgradeCommandInformation
    {
        // 功能碼
        private byte functionCode;

        // 目標系統地址
        private int targetSystemAddr;
        // 目標設備地址 
        private int targetDeviceAddr;
        // 源設備地址
        private ushort sourceAddress;
        // 幀數據長度
        private byte dataSize;
        // 指令子碼
        private byte subFunctionCode;
        // 設備主類型
        private ushort deviceMainType;
        // 設備子類型
        private ushort deviceSubType;
        // 其它數據數組
        private byte[] otherData;
        // 請求數據消息長度
        private int lengthOfMessage;
        // 應答消息總長
        private int lengthOfReceiveMessage;

        // 當升級固件，請求獲取固件幀大小時，
        // 即為固件升級子碼為2時，該幀長度信息
        private byte frameSize;
        // 當升級固件，請求下載固件數據幀時，
        // 即為固件升級子碼為2時，該幀序列號
        private byte sequenceNum;
        // 當升級固件，請求下載固件數據幀時，
        // 即為固件升級時，固件子碼為2時，該幀數據內容
        private byte[] frameContent;


        public byte FunctionCode { get => functionCode; set => functionCode = value; }
        public ushort SourceAddress { get => sourceAddress; set => sourceAddress = value; }
        public byte DataSize { get => dataSize; set => dataSize = value; }
        public byte SubFunctionCode { get => subFunctionCode; set => subFunctionCode = value; }
        public ushort DeviceMainType { get => deviceMainType; set => deviceMainType = value; }
        public ushort DeviceSubType { get => deviceSubType; set => deviceSubType = value; }
        public byte[] OtherData { get => otherData; set => otherData = value; }
        public int LengthOfMessage { get => lengthOfMessage; set => lengthOfMessage = value; }
        public int LengthOfReceiveMessage { get => lengthOfReceiveMessage; set => lengthOfReceiveMessage = value; }
        public byte FrameSize { get => frameSize; set => frameSize = value; }
        public byte SequenceNum { get => sequenceNum; set => sequenceNum = value; }
        public byte[] FrameContent { get => frameContent; set => frameContent = value; }
        public int TargetSystemAddr { get => targetSystemAddr; set => targetSystemAddr = value; }
        public int TargetDeviceAddr { get => targetDeviceAddr; set => targetDeviceAddr = value; }

        /**
         * 
         * 功能說明：
         * 1、封装升级固件相关数据资料 
         * 2、每條指令都有其被包裝的格式包要求
         * 
         * @param firmwareInformation 固件实体数据
         * @param instructionId 固件功能子碼
         * @param frameNum 帧序列号
         * @param frameSize 帧内容
         * 
         * @return
         */
        public static UpgradeCommandInformation BuildUpgradeCommandInformation
            (ref FirmwareInformation firmwareInformation, 
            int systemAddress,
            int address,
            byte instructionId,
            Int32 frameNum,
            byte[] frameSize)
        {
            // The addresses and sub-code are set before the null check, so for a null
            // firmwareInformation the result carries only these three values, with zero lengths
            // and a null OtherData. The ref parameter is only read in this method, never
            // reassigned.
            UpgradeCommandInformation upgradeCommandInformation = new UpgradeCommandInformation();

            upgradeCommandInformation.targetSystemAddr = systemAddress;
            upgradeCommandInformation.targetDeviceAddr = address;

            // 根據升級固件子碼分別賦值
            upgradeCommandInformation.subFunctionCode = instructionId;
            // 固件信息不為null時
            if (firmwareInformation != null)
            {
                upgradeCommandInformation.DeviceMainType = firmwareInformation.Unit_main_type;
                upgradeCommandInformation.DeviceSubType = firmwareInformation.Unit_sub_type;
                // Every case keeps LengthOfMessage equal to DataSize + 10, for example 5 and 15,
                // or 106 and 116. A sub-code with no case here, such as 0x06, still gets its
                // device types but leaves DataSize and both lengths at 0 and OtherData null.
                switch (instructionId)
                {
                    case 0x01: // 請求下載固件開始指令中，設備類型主類型和子類型
                        upgradeCommandInformation.DataSize = 10;
                        upgradeCommandInformation.LengthOfMessage = 20;
                        upgradeCommandInformation.LengthOfReceiveMessage = 20;
                        // BitConverter.GetBytes follows the machine's byte order, little-endian on
                        // x86, and a fixed 0xe0 byte is then appended as the last payload byte.
                        byte[] firmwareSize = BitConverter.GetBytes(firmwareInformation.Firmware_size);
                        upgradeCommandInformation.OtherData = firmwareSize.appendByte(0xe0);
                        break;
                    case 0x02: // 請求下載固件數據幀
                        // Here, 8 counts the fixed data-area bytes, and the frame adds 10 bytes of
                        // header and check, giving a total of 18 + n. For example, a 128-byte
                        // chunk gives a DataSize of 136 and a message of 146. DataSize is a byte,
                        // so chunks over 247 bytes wrap around when cast. frameSize must not be
                        // null for this code.
                        upgradeCommandInformation.DataSize = (byte)(8 + frameSize.Length);  // 数据区字节数
                        upgradeCommandInformation.LengthOfMessage = 18 + frameSize.Length; // 包含包头、校验的总长度
                        // The reply length stays 18 however long the sent chunk is.
                        upgradeCommandInformation.LengthOfReceiveMessage = 18;

                        // Convert.ToUInt16 throws if frameNum is negative or above 65535. The
                        // 2-byte result is little-endian on x86.
                        byte[] sequenceNumData = BitConverter.GetBytes(Convert.ToUInt16(frameNum));

                        // 封裝 OtherData
                        byte[] fContient = sequenceNumData.appendByte((byte)frameSize.Length);
                        // The resulting OtherData is 2 sequence bytes, then one byte holding the
                        // chunk length, then the chunk itself. The length byte wraps for chunks
                        // over 255 bytes, so a 256-byte chunk is sent as 0.
                        upgradeCommandInformation.OtherData = fContient.appendBytes(frameSize);

                        break;
                    case 0x03: // 校驗
                        upgradeCommandInformation.DataSize = 9;  // 数据区字节数
                        upgradeCommandInformation.LengthOfMessage = 19; // 包含包头、校验的总长度
                        upgradeCommandInformation.LengthOfReceiveMessage = 19;

                        // GetBytes uses the machine byte order, and the number of bytes produced
                        // follows the type of Crc32.
                        upgradeCommandInformation.OtherData = BitConverter.GetBytes(firmwareInformation.Crc32);
                        break;
                    case 0x04: // 請求升級
                        upgradeCommandInformation.DataSize = 5;  // 数据区字节数
                        upgradeCommandInformation.LengthOfMessage = 15; // 包含包头、校验的总长度
                        upgradeCommandInformation.LengthOfReceiveMessage = 15;
                        break;
                    case 0x05: //數據傳輸準備就緒指令
                        upgradeCommandInformation.DataSize = 5;  // 数据区字节数
                        upgradeCommandInformation.LengthOfMessage = 15; // 包含包头、校验的总长度
                        // Sub-codes 0x05 and 0x07 expect a 16-byte reply, one more than 0x04 and
                        // 0x0D, and 0x08 expects 95. These reply lengths do not depend on what is
                        // sent.
                        upgradeCommandInformation.LengthOfReceiveMessage = 16;
                        break;
                    case 0x07: //誰升級指令
                        upgradeCommandInformation.DataSize = 106;  // 数据区字节数
                        upgradeCommandInformation.LengthOfMessage = 116; // 包含包头、校验的总长度
                        upgradeCommandInformation.LengthOfReceiveMessage = 16;
                        Byte type_of_firmware = 0x00;  // 固件类型
                        // The project number and firmware name bytes are joined, and a
                        // firmware-type byte of 0x00 is appended. DataSize stays 106 whatever the
                        // lengths of the two arrays.
                        var q_firmware = firmwareInformation.Project_number.appendBytes(firmwareInformation.FirmwareName);
                        upgradeCommandInformation.OtherData = q_firmware.appendByte(type_of_firmware);
                        break;
                    case 0x08: // 獲取下一設備回復的應答數據指令
                        upgradeCommandInformation.DataSize = 5;  // 数据区字节数
                        upgradeCommandInformation.LengthOfMessage = 15; // 包含包头、校验的总长度
                        upgradeCommandInformation.LengthOfReceiveMessage = 95;
                        break;
                    case 0x14: // 查看誰可以升級
                        upgradeCommandInformation.DataSize = 6;  // 数据区字节数
                        upgradeCommandInformation.LengthOfMessage = 16; // 包含包头、校验的总长度
                        upgradeCommandInformation.LengthOfReceiveMessage = 16;
                        // frameSize is passed through as is, with a declared data size of 6.
                        upgradeCommandInformation.OtherData = frameSize;
                        break;
                    case 0x0D: // 是否允許升級
                        upgradeCommandInformation.DataSize = 5;  // 数据区字节数
                        upgradeCommandInformation.LengthOfMessage = 15; // 包含包头、校验的总长度
                        upgradeCommandInformation.LengthOfReceiveMessage = 15;
                        break;
                }
            }
            // The same instance is returned on every path, including a null firmwareInformation
            // and an unknown sub-code. A DataSize of 0 therefore marks a frame that no case
            // filled.
            return upgradeCommandInformation;
        }

    }


    /**
     * 
     * 固件升級相關程序指令每幀數據距離
     * 主要是防止，因為固件數據傳輸頻繁崩潰
     * 
     */
    public class UpgradeCommandRequest
    {
        // 具體升級固件數據指令
        private byte[] upgradeCommandBuffer;
        // 升級固件數據指令長度
        private int upgradeCommandlength;


        /// <summary>
        /// The buffer and the length are set independently; nothing keeps UpgradeCommandlength
        /// equal to the buffer's actual length.
        /// </summary>
        public byte[] UpgradeCommandBuffer { get => upgradeCommandBuffer; set => upgradeCommandBuffer = value; }
        public int UpgradeCommandlength { get => upgradeCommandlength; set => upgradeCommandlength = value; }
    }
}
