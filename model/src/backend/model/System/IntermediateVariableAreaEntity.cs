/*
 * Bindable row for an area: a nullable Uid, an index, a name, a device type, a check flag, a
 * modify flag and a config files uid. Uid, AreaIndex, AreaName, DeviceType and Check raise
 * PropertyChanged when set; a new row starts with both flags false.
 */
using backend.ViewModel;
using model;

namespace backend.model.System
{
    public class IntermediateVariableAreaEntity : BaseViewModel
    {
        private int? uid;

        public int? Uid
        {
            get { return uid; }
            set { uid = value; OnPropertyChanged("Uid"); }
        }

        private int areaIndex;

        public int AreaIndex
        {
            get { return areaIndex; }
            set { areaIndex = value;OnPropertyChanged("AreaIndex"); }
        }

        private string areaName;

        public string AreaName
        {
            get { return areaName; }
            set { areaName = value; OnPropertyChanged("AreaName"); }
        }

        private DeviceTypeEnum deviceType;

        public DeviceTypeEnum DeviceType
        {
            get { return deviceType; }
            set { deviceType = value; OnPropertyChanged("DeviceType"); }
        }

 
        /// <summary>
        /// ModifyState and VarConfigFilesUid raise no change notification, so bound views do not
        /// refresh when only these change.
        /// </summary>
        private bool modifyState = false;

        public bool ModifyState
        {
            get { return modifyState; }
            set { modifyState = value; }
        }

        private bool check = false;

        public bool Check
        {
            get { return check; }
            set { check = value; OnPropertyChanged("Check"); }
        }

        private string varConfigFilesUid;

        public string VarConfigFilesUid
        {
            get { return varConfigFilesUid; }
            set { varConfigFilesUid = value; }
        }


    }
}
