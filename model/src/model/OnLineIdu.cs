/*
 * Holds one indoor unit's address, optional type and fan-speed type, and a second address.
 */
using model.enums;

namespace model
{
    public class OnLineIdu
    {
        public int Address { get; set; }
        private IduTypeEnum? iduType;
        public IduTypeEnum? IduType
        {
            get => iduType;set => 
                iduType = value;
        }

        private model.enums.v6.FanSpeedTypeEnum? fanType;
        public model.enums.v6.FanSpeedTypeEnum? FanType
        {
            get=> fanType;set => 
                fanType = value;
        }

        /// <summary>
        /// Starts at -1 instead of 0 until a caller assigns it.
        /// </summary>
        public int Mid_addr { get; set; } = -1;
    }
}
