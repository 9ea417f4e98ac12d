namespace model
{
    /// <summary>
    /// Each number is a type code, not a position: values are scattered (1-9, 13-16, 22-23, 32-35,
    /// 45, 206), so never renumber or rely on order. The four BIT members split a 16-bit register
    /// into nibbles 0-3, 4-7, 8-11 and 12-15.
    /// </summary>
    public enum DataTypeEnum
    {
        /// <summary>
        /// 二进制
        /// </summary>
        BINARY = 1,

        /// <summary>
        /// 2字节寄存器寻址
        /// </summary>
        TWO_BYTE_INT_UNSIGNED = 2,

        /// <summary>
        /// 2字节寄存器寻址
        /// </summary>
        TWO_BYTE_INT_SIGNED = 3,
        
        /// <summary>
        /// 2字节寄存器寻址
        /// </summary>
        TWO_BYTE_INT_UNSIGNED_SWAPPED = 22,

        /// <summary>
        /// 2字节寄存器寻址
        /// </summary>
        TWO_BYTE_INT_SIGNED_SWAPPED = 23,

        /// <summary>
        /// 4字节寄存器寻址
        /// </summary>
        FOUR_BYTE_INT_UNSIGNED = 4,

        /// <summary>
        /// 4字节寄存器寻址
        /// </summary>
        FOUR_BYTE_INT_SIGNED = 5,

        /// <summary>
        /// 4字节寄存器寻址
        /// </summary>
        FOUR_BYTE_INT_UNSIGNED_SWAPPED = 6,

        /// <summary>
        /// 4字节寄存器寻址
        /// </summary>
        FOUR_BYTE_INT_SIGNED_SWAPPED = 7,

        /// <summary>
        /// 浮点数
        /// </summary>
        FOUR_BYTE_FLOAT = 8,

        /// <summary>
        /// 浮点数
        /// </summary>
        FOUR_BYTE_FLOAT_SWAPPED = 9,

        /// <summary>
        /// 1字节寄存器寻址（低）
        /// </summary>
        ONE_BYTE_INT_UNSIGNED_LOWER = 32,

        /// <summary>
        /// 1字节寄存器寻址（高）
        /// </summary>
        ONE_BYTE_INT_UNSIGNED_UPPER = 33,

        /// <summary>
        /// 1字节寄存器寻址（低）
        /// </summary>
        ONE_BYTE_INT_SIGNED_LOWER = 34,

        /// <summary>
        /// 1字节寄存器寻址（高）
        /// </summary>
        ONE_BYTE_INT_SIGNED_UPPER = 35,

        /// <summary>
        /// 寄存器寻址0-3位
        /// </summary>
        BIT_0_3 = 13,

        /// <summary>
        /// 寄存器寻址4-7位
        /// </summary>
        BIT_4_7 = 14,

        /// <summary>
        /// 寄存器寻址8-11位
        /// </summary>
        BIT_8_11 = 15,

        /// <summary>
        /// 寄存器寻址12-15位
        /// </summary>
        BIT_12_15 = 16,

        /// <summary>
        /// 错误代码
        /// </summary>
        ERROR_CODE = 206,

        /// <summary>
        /// 2字节HEX
        /// </summary>
        HEX_TWO_BYTE = 45,
    }
}
