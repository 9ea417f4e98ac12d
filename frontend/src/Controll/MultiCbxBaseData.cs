/*
 * Holds one option for the multi-select combo box: a numeric ID, the text shown and whether it is
 * checked.
 */
namespace frontend.Controll
{
    public class MultiCbxBaseData
    {
        private int _id;
        private string _viewName;
        private bool _isCheck;
        public int ID { get => _id; set => _id = value; }
        public string ViewName { get => _viewName; set => _viewName = value; }
        public bool IsCheck { get => _isCheck; set => _isCheck = value; }
    }
}
