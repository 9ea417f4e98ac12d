/*
 * Plain record of one item to be saved: frame and key counts, creation time, an untyped Data
 * payload, and IduType and DeviceType, which stay null when unset.
 */
using System;


namespace model
{
    public class DataSaveQueueList
    {
        public int Frames
        {
            get;
            set;
        }

        public int Keys
        {
            get;
            set;
        }


        public IduTypeEnum? IduType
        {
            get;
            set;
        }

        public object Data
        {
            get;
            set;
        }

        public DeviceTypeEnum? DeviceType
        {
            get;
            set;
        }

        public DateTime CreatedDateTime
        {
            get;
            set;
        }

    }
}
