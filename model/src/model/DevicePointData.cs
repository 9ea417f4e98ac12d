using System;

namespace model
{
    /// <summary>
    /// This class handles the data statistics
    /// </summary>
    public class DevicePointData
    {
        #region Private Property

        /// <summary>
        /// One time-stamped sample for charts and statistics.
        /// </summary>
        private DateTime _timeStamp;
        private double _value;

        #endregion Private Property

        #region  Value Parameter Property

        /// <summary>
        /// Gets or sets the TimeStamp
        /// </summary>
        /// <value>
        /// The TimeStamp
        /// </value>
        public DateTime TimeStamp
        {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }

        /// <summary>
        /// Gets or sets the Value
        /// </summary>
        /// <value>
        /// The Value
        /// </value>
        public double Value
        {
            get { return _value; }
            set { _value = value; }
        }

        #endregion Value Parameter Property
    }
}
