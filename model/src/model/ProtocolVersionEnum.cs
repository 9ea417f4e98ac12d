/*
 * Protocol kinds with plain Description texts. The values are 0, 1, 4, 10, 11 and 12, and both V6
 * and V4 display as NON V8 variants.
 */
using System.ComponentModel;

namespace model
{
    public enum ProtocolVersionEnum
    {
        [Description("V8")]
        V8 = 0,
        [Description("NON V8")]
        V6 = 1,
        [Description("NON V8(ODU)")]
        V4 = 4,
        [Description("Modbus")]
        Modbus = 10,
        [Description("R32")]
        R32 = 11,
        [Description("R134A")]
        R134A = 12,
    }
}
