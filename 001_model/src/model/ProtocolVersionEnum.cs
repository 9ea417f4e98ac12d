using System.ComponentModel;

namespace model
{
    /// <summary>
    /// Text shown for each protocol comes from Description, not LocalDescription, so it is not
    /// translated. V6 is shown as "NON V8".
    /// </summary>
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
        // Names the screens use that no member above stands for.
        DMADP_E_Protocol = 13,
        HDU_DEFAULT = 14,
        HDU_XKS = 15,
        HardwareXFlow = 16,
        IN_DEFAULT = 17,
        Jalsato = 18,
        Middleware = 19,
        RS485_REYAN30 = 20,
        SYROVEX_Protocol = 21,
        UNC = 22,
        V3_E = 23,
        V5 = 24,
        Vrf = 25,
        v1_3_5_0 = 26,
        x50 = 27,
        xC2 = 28,
    }
}
