/*
 * Bindable unit entry: the nullable UId and the display text raise PropertyChanged. ModifyState
 * starts at EditStatusEnum.Nothing.
 */
using backend.ViewModel;
using model;

namespace backend.model.System
{
    public class UnitEntity : BaseViewModel
    {
        private int? uId;

        public int? UId
        {
            get { return uId; }
            set { uId = value; OnPropertyChanged("UId"); }
        }

        private string unitStr ;

        public string UnitStr
        {
            get { return unitStr; }
            set { unitStr = value; OnPropertyChanged("UnitStr"); }
        }

        private EditStatusEnum modifyState = EditStatusEnum.Nothing;

       
        /// <summary>
        /// This property raises no notification, so views bound to ModifyState do not update when
        /// it changes.
        /// </summary>
        public EditStatusEnum ModifyState
        {
            get { return modifyState; }
            set { modifyState = value; }
        }


    }
}
