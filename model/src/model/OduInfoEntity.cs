/*
 * Holds one unit's address, type, run mode, Hp, two InvRps values and an error code; type and run
 * mode are exposed as object but stored as nullable enums.
 */
namespace model
{
    public class OduInfoEntity
    {
        private RunModeEnum? oduRunModelEnumCN = null;
        private OduTypeEnum? oduTypeEnumCN = null;

        public int OduAddress { get; set; }

        public object OduType
        {
            set
            {
                // A null assignment is ignored, so the earlier type is kept; any other value must
                // unbox to OduTypeEnum, or the cast throws.
                if (value == null)
                {
                    return;
                }
                oduTypeEnumCN = (OduTypeEnum)value;
            }
            get => this.oduTypeEnumCN;
        }
        public object RunModel
        {
            set
            {
                // Uses the same rule as OduType: null leaves the current run mode unchanged.
                if (value == null)
                {
                    return;
                }
                oduRunModelEnumCN = (RunModeEnum)value;
            }
            get => this.oduRunModelEnumCN;
        }
        public double Hp { get; set; }
        public int InvRps1 { get; set; }
        public int InvRps2 { get; set; }
        public string ErrorCode { get; set; }
    }
}
