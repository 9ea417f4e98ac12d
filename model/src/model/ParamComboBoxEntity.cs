/*
 * Describes one combo-box entry. Fields and Check raise OnPropertyChanged so bound views refresh,
 * while the other properties change silently. ShallowCopy duplicates every member.
 */
using backend.ViewModel;

namespace model
{
    /// <summary>
    /// 下拉框显示参数
    /// </summary>
    public class ParamComboBoxEntity : BaseViewModel
    {
        public string Name { get; set; }

        public string Alias { get; set; }

        private string _Fields;

        public string Fields { get { return _Fields; } set { _Fields = value; OnPropertyChanged("Fields"); } }

        public string Imperial { get; set; }

        public string Metric { get; set; }

        public string Command { get; set; }

        /// <summary>
        /// 显示区域 0为左；1为右；2为入网界面显示
        /// </summary>
        public int Area { get; set; }

        public DeviceTypeEnum FieldsType { get; set; }

        private int check;
        //是否点击过
        public int Check { get => check; set { check = value; OnPropertyChanged("Check"); } }
  
        /// <summary>
        /// MemberwiseClone copies each field, so the copy starts with the same Check and Fields.
        /// Afterwards, setting Check or Fields on one side does not reach the other.
        /// </summary>
        public ParamComboBoxEntity ShallowCopy()
        {
            return (ParamComboBoxEntity)this.MemberwiseClone();
        }
    }
}
