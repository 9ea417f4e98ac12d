/*
 * Bundles summary information about one indoor unit (type, run mode text and index, lock mode)
 * with a lazily created IDUData holding its live state.
 */
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;

namespace model
{
    public class IduInfoEntity
    {
        ///<summary>
        ///内机类型
        /// </summary>
        private object iduType = 0;
        public object IduType
        {
            get => iduType;
            set
            {
                if (value == null)
                { return; }
                this.iduType = (model.IduTypeEnum)value;
            }
        }
        /// <summary>
        /// 运行模式
        /// </summary>
        private string runModel = string.Empty;
        public string RunModel
        {
            get => runModel;
            set
            {
                runModel = value;
            }
        }
        private int runModelIndex ;
        public int RunModelIndex
        {
            get => runModelIndex;
            set => runModelIndex = value;
        }
        /// <summary>
        /// Also starts as boxed int 0, but its setter has no null check, so assigning null throws
        /// on the unbox.
        /// </summary>
        private object locks = 0;
        /// <summary>
        /// 室内机锁方式
        /// </summary>
        public object Lock
        {
            get => locks;
            set
            {
                locks =(model.LockEnum)value;
            }
        }
        /// <summary>
        /// Created on first read, so the getter never returns null; assigning null makes the next
        /// read build a fresh, empty IDUData.
        /// </summary>
        private IDUData _iduData = null;
        public IDUData IduData
        {
            get
            {
                if (_iduData == null)
                {
                    _iduData = new IDUData();
                }
                return _iduData;
            }
            set
            {
                _iduData = value;
            }
        }

    }

}
