using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;

namespace helper
{
    /// <summary>
    /// Maps the rows of a query result to entities: each column goes to the writable public
    /// property of the same name (case ignored); DBNull cells and unmatched columns are skipped.
    /// </summary>
    public static class EntityReaderHelper
    {
        /// <summary>
        /// Always a list, empty when there are no rows.
        /// </summary>
        public static List<T> GetEntities<T>(this DataTable table) where T : new()
        {
            List<T> entities = new List<T>();
            if (table == null)
            {
                return entities;
            }
            PropertyInfo[] properties = new PropertyInfo[table.Columns.Count];
            for (int i = 0; i < table.Columns.Count; i++)
            {
                PropertyInfo property = typeof(T).GetProperty(table.Columns[i].ColumnName,
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                properties[i] = property != null && property.CanWrite ? property : null;
            }
            foreach (DataRow row in table.Rows)
            {
                T entity = new T();
                for (int i = 0; i < properties.Length; i++)
                {
                    if (properties[i] != null && row[i] != DBNull.Value)
                    {
                        try
                        {
                            properties[i].SetValue(entity, ConvertValue(row[i], properties[i].PropertyType), null);
                        }
                        catch (Exception)
                        {
                            // A cell that does not convert (e.g. '' in a number column) leaves
                            // the property at its default; the rest of the row still loads.
                        }
                    }
                }
                entities.Add(entity);
            }
            return entities;
        }

        private static object ConvertValue(object value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value))
            {
                return value;
            }
            if (target.IsEnum)
            {
                return Enum.ToObject(target, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            if (target == typeof(bool) && !(value is string))
            {
                return Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
            }
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }
}
