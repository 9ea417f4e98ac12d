using System;
using System.Data;

namespace helper
{
    /// <summary>
    /// Evaluates the arithmetic formula of a parameter after its "x" was replaced by the raw
    /// value, e.g. "12*0.1-40".
    /// </summary>
    public static class FormulaComputeHelper
    {
        public static string Compute(string expression)
        {
            using (DataTable table = new DataTable())
            {
                return Convert.ToString(table.Compute(expression, string.Empty));
            }
        }
    }
}
