
/*
 * Lists device kinds; none comes first, so it is the enum's default zero value.
 */
namespace frontend.Controll
{
    public enum DeviceType
    {
        none, idu, odu, var, ms, choppingDevice, modbus, modbus_tcp, exp
    }
}
