/*
 * Generic result holder with a code string, a message, an untyped data payload and a
 * control-record object. Each is stored as given and starts null.
 */
namespace model
{
    public class ResultReport
    {
        string code;
        public string Code
        {
            get => code;
            set => code = value;
        }

        object data;
        public object Data
        {
            get => data;
            set => data = value;
        }

        string msg;
        public string Msg
        {
            get => msg;
            set => msg = value;
        }

        object controlRecordInfo;
        public object ControlRecordInfo
        {
            get => controlRecordInfo;
            set => controlRecordInfo = value;
        }
    }
}
