/*
 * Plain property bags with no logic: IntermediateVariableHint carries a page, a byte length and a
 * state flag, and IntermediateVariableConfigEntity adds per-variable settings on top of whatever
 * it inherits from ParametersInfoEntity.
 */
using System.Net;
using log4net.Repository.Hierarchy;
using helper;
using model;
using System.Windows;
using System.Dynamic;
using static System.Net.WebRequestMethods;

namespace backend.model
{
    public class IntermediateVariableHint
    {
        public int Page { get => page; set => page = value; }
        public int ByteLen { get => byteLen; set => byteLen = value; }
        public bool HintState { get => hintState; set => hintState = value; }

        private int page;
        private int byteLen;
        /// <summary>
        /// Starts false, so a new hint is inactive until HintState is set.
        /// </summary>
        private bool hintState = false;
    }

    /// <summary>
    /// Every property only stores and returns its backing field; no value is checked, so ranges for
    /// bytes, bit offset and bit count are left to the code that fills it.
    /// </summary>
    public class IntermediateVariableConfigEntity : ParametersInfoEntity
    {
        private string keys;
        private int parametersPage;
        private int bytes;
        private int bitofs;
        private int bitnum;
        private bool isUint;
        private string formula;
        private string value;
        private bool decoderSequence;
        private bool isErrorField;
        private string serialPortName;
        private string filesName;
        private string enums;
        private string varConfigFilesUid;
       
        public string Keys { get => keys; set => keys = value; }
        public int ParametersPage { get => parametersPage; set => parametersPage = value; }
        public int Bytes { get => bytes; set => bytes = value; }
        public int Bitnum { get => bitnum; set => bitnum = value; }
        public int Bitofs { get => bitofs; set => bitofs = value; }
        public bool IsUint { get => isUint; set => isUint = value; }
        public string Formula { get => formula; set => formula = value; }
        /// <summary>
        /// The setter writes this.value because the setter's implicit parameter, also named value,
        /// shadows the field.
        /// </summary>
        public string Value { get => value; set => this.value = value; }
        public bool DecoderSequence { get => decoderSequence; set => decoderSequence = value; }
        public bool IsErrorField { get => isErrorField; set => isErrorField = value; }
        public string SerialPortName { get => serialPortName; set => serialPortName = value; }
        public string FilesName { get => filesName; set => filesName = value; }
        public string Enums { get => enums; set => enums = value; }
        public string VarConfigFilesUid { get => varConfigFilesUid; set => varConfigFilesUid = value; }
    }
}
