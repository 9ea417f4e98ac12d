namespace model
{
    /// <summary>
    /// V6 query commands: each value is the command byte of the reply (Buffer[1]) and the key of
    /// its records in the save queue. Query_IntermediateCommand and Query_ModbusPoint are queue
    /// keys only; 0xEF is the key the other handlers use for Modbus points, and the intermediate
    /// variables get a key outside the byte range, as 0xC0 is already the indoor unit C0 data.
    /// </summary>
    public enum ProtocolCommandEnum
    {
        Query_C0 = 0xC0,
        Query_C1 = 0xC1,
        Query_D0 = 0xD0,
        Query_D1 = 0xD1,
        Query_D2 = 0xD2,
        Query_D8 = 0xD8,
        Query_E0 = 0xE0,
        Query_E1 = 0xE1,
        Query_E3 = 0xE3,
        Query_EA = 0xEA,
        Query_ModbusPoint = 0xEF,
        Query_IntermediateCommand = 0x100
    }
}
