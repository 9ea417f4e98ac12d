/*
 * Plain record for one reading of a Modbus point: the point id, its numeric value, a frame count
 * and the creation time, with no behaviour of its own.
 */
using System;

namespace model
{
    /// <summary>  
    /// ModbusDevicePointData
    /// </summary>    
    public class ModbusDevicePointData
    {
        private string id;
        /// <summary>
        /// ID
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        private double value;
        /// <summary>
        /// 值
        /// </summary>
        public double Value
        {
            get { return value; }
            // The setter needs this.value because the implicit parameter named value hides the
            // field; the getter has no such parameter, so value there means the field.
            set { this.value = value; }
        }
        private int dataFrames;
        /// <summary>
        /// 数据帧数
        /// </summary>
        public int DataFrames
        {
            get { return dataFrames; }
            set { dataFrames = value; }
        }
        private DateTime createDateTime;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateDateTime
        {
            get { return createDateTime; }
            set { createDateTime = value; }
        }
    }
}
