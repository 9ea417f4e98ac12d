/*
 * Demand-response run states are numbered consecutively in hexadecimal from 0x0000 to 0x000C.
 */
namespace backend.enums
{
    public enum DrRunStateEnum
    {
        /// <summary>
        /// Each hexadecimal value equals the member's position, so 0x000B is decimal 11.
        /// </summary>
        Idle_Normal = 0x0000,
        Running_Normal = 0x0001,
        Running_Curtailed = 0x0002,
        Running_Heightened = 0x0003,
        Idle_Curtailed = 0x0004,
        SGD_Error_Condition = 0x0005,
        Idle_Heightened = 0x0006,
        Unused_code = 0x0007,
        Curtailed_MITO_Heightended_MITO = 0x0008,
        Running_Curtailed_limited = 0x0009,
        Running_Heightened_limited = 0x000A,
        Idle_Opted_Out = 0x000B,
        Running_Opted_Out = 0x000C
    }
}
