/*
 * Device property holders: an address, plus an optional, nullable IDU type.
 */
using model;

namespace frontend.Form
{
    public class IduInfo : CommonInfo
    {
        public IduTypeEnum? IduType { get; set; }
    }

    public class CommonInfo
    {
        public int Address { get; set; }
    }
}
