using System;

namespace model
{
    /// <summary>
    /// This class handles the Fault Code 
    /// </summary>
    public class FaultCodeEntity
    {
        #region Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The unique id.
        /// </value>
        public long Uid { get; set; }
        
        /// <summary>
        /// Gets or sets the FaultCode.
        /// </summary>
        /// <value>
        /// The FaultCode.
        /// </value>
        public string FaultCode { get; set; }

        /// <summary>
        /// Gets or sets the Fault Name.
        /// </summary>
        /// <value>
        /// The Fault Name.
        /// </value>
        public string FaultName { get; set; }

        /// <summary>
        /// Gets or sets the Fault Description.
        /// </summary>
        /// <value>
        /// The Fault Description.
        /// </value>
        public string FaultDescription { get; set; }

        /// <summary>
        /// Gets or sets the Fault Cause
        /// </summary>
        /// <value>
        /// The Fault Cause
        /// </value>
        public string FaultCause { get; set; }

        /// <summary>
        /// Gets or sets the Fault Recover
        /// </summary>
        /// <value>
        /// The Fault Recover
        /// </value>
        public string FaultRecover { get; set; }

        /// <summary>
        /// Gets or sets the PicturePath
        /// </summary>
        /// <value>
        /// The PicturePath
        /// </value>
        public string PicturePath { get; set; }

        /// <summary>
        /// Gets or Sets the deviceType 
        /// The deviceType
        /// </summary>
        private DeviceTypeEnum deviceType = 0;
        /// <summary>
        /// Values are stored as an object so that loosely typed database values can be assigned.
        /// The setter converts through Convert.ToInt32, so a null value gives 0.
        /// </summary>
        public object DeviceType
        {
            get { return deviceType; }
            // A non-numeric string throws FormatException here.
            set { deviceType = (DeviceTypeEnum)Convert.ToInt32(value); }
        }

        /// <summary>
        /// Gets or sets the Versions
        /// </summary>
        /// <value>
        /// The Versions
        /// </value>
        private ProtocolVersionEnum versions = 0;
        public object Versions
        {
            get { return versions; }
            // The same conversion as DeviceType applies, so the value is stored as a
            // ProtocolVersionEnum whatever its source type.
            set { versions = (ProtocolVersionEnum)Convert.ToInt32(value); }
        }
        #endregion
    }
}
