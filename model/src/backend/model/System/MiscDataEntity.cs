/*
 * Holds one property name and its string value. The Value setter writes this.value because the
 * field has the same name as the setter's implicit parameter.
 */
namespace backend.model.System
{
    public class MiscDataEntity
    {

        private string property ;

        public string Property
        {
            get { return property; }
            set { property = value; }
        }

        private string value;

        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }


    }
}
