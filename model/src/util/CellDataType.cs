/*
 * Declares the cell value kinds string, integer and double as an internal enum.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace util
{
    internal enum CellDataType
    {
        String,
        Int,
        Double
    }
}
