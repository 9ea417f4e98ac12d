/*
 * Groups the numeric codes used for device parameters as enums nested in CommonEnum, so each is
 * written CommonEnum.X; every member has an explicit value that fixes its integer form.
 */
namespace model
{
    /// <summary>
    /// The common enumerations of the device parameters.
    /// </summary>
    public class CommonEnum
    {
        public enum AbilitySignalEnum
        {
            NO = 0,
            UP = 1,
            DOWN = 2,
        }

        /// <summary>
        /// The values are distinct powers of two, so several backup types can be combined with
        /// bitwise OR and tested with AND.
        /// </summary>
        public enum BackupTypeEnum
        {
            T1 = 1,
            T2 = 2,
            T2B = 4,
            T2A = 8,
        }

        public enum BusTypeEnum
        {
            RS485 = 0,
            PowerBus = 1,
        }

        public enum CommonOpenEnum
        {
            ON = 1,
            OFF = 0,
        }

        public enum CommonValidEnum
        {
            TRUE = 1,
            FALSE = 0,
        }

        public enum CommonYesEnum
        {
            YES = 1,
            NO = 0,
        }

        /// <summary>
        /// Members begin with an underscore or a letter because a C# identifier cannot start with a
        /// digit.
        /// </summary>
        public enum PowerType
        {
            _380V_3N = 0,
            _220V_3N = 1,
            _480V_460V_3N = 2,
            _220V_1N = 3,
            DC750V = 4,
            DC375V = 5,
        }

        public enum RefrigerantTypeEnum
        {
            R410A = 0,
            R32 = 1,
            R454B = 2,
        }
    }
}
