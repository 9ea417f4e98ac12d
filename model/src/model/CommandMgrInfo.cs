using System;
using System.Linq;
using log4net;
using handler;

namespace model
{
    /// <summary>
    /// The information about the command request from PC to devices
    /// </summary>
    public class CommandRequest
    {
        /// <summary>
        /// The command buffer
        /// </summary>
        private byte[] buffer;
        /// <summary>
        /// Buffer may be longer than the frame. Buffer_len gives the number of valid bytes.
        /// </summary>
        public byte[] Buffer
        {
            get
            {
                return buffer;
            }

            set
            {
                buffer = value;
            }
        }

        /// <summary>
        /// The command buffer length
        /// </summary>
        private int buffer_len;
        public int Buffer_len
        {
            get
            {
                return buffer_len;
            }

            set
            {
                buffer_len = value;
            }
        }
    }

    /// <summary>
    /// The information about the command response from devices to PC
    /// </summary>
    public class CommandResponse
    {
        /// <summary>
        /// The count of data frames
        /// </summary>
        private int dataFrames;

        /// <summary>
        /// The time of data frames
        /// </summary>
        private DateTime timeStamp;

        /// <summary>
        /// The command buffer
        /// </summary>
        private byte[] buffer;
        /// <summary>
        /// DataFrames and TimeStamp are not set by the constructor and default to 0 and
        /// DateTime.MinValue.
        /// </summary>
        public byte[] Buffer
        {
            get
            {
                return buffer;
            }

            set
            {
                buffer = value;
            }
        }

        /// <summary>
        /// The count of data frames
        /// </summary>
        public int DataFrames { get => dataFrames; set => dataFrames = value; }

        /// <summary>
        /// The time of data frames
        /// </summary>
        public DateTime TimeStamp { get => timeStamp; set => timeStamp = value; }
        /// <summary>
        /// The array reference is stored as given, so later changes by the caller are visible
        /// through this response.
        /// </summary>
        public CommandResponse(byte[] data)
        {
            this.Buffer = data;
        }
    }
}
