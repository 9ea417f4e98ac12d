/*
 * Maps between ADO.NET tables and lists of T by reflection. Columns match public properties of T
 * by name. The FillModel overloads turn a DataSet, a DataTable or a DataRow into objects,
 * converting each value by the property's type name. FillDataTable and FillDataSet go the other
 * way, and CreateData builds the columns from T's properties. Empty or null input gives null
 * rather than an empty result.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Linq;

namespace util
{
    public static class ConverterUtil<T> where T : new()
    {
        public static List<T> FillModel(DataSet ds)
        {
            // Uses the first table and returns null when there are no rows.
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            else
            {
                return FillModel(ds.Tables[0]);
            }
        }

        public static List<T> FillModel(DataSet ds, int index)
        {
            // index is checked against Tables.Count first, so an out-of-range index returns null
            // instead of throwing.
            if (ds == null || ds.Tables.Count <= index || ds.Tables[index].Rows.Count == 0)
            {
                return null;
            }
            else
            {
                return FillModel(ds.Tables[index]);
            }
        }

        /// <summary>
        /// Returns null on null or empty input, and also when any conversion below throws, so one
        /// bad cell discards the whole list.
        /// </summary>
        public static List<T> FillModel(DataTable dt)
        {
            try
            {
                if (dt == null || dt.Rows.Count == 0)
                {
                    return null;
                }
                List<T> modelList = new List<T>();
                foreach (DataRow dr in dt.Rows)
                {
                    //创建一个实体
                    T model = new T();
                    for (int i = 0; i < dr.Table.Columns.Count; i++)
                    {
                        // GetProperty matches the column name by its exact case. Columns with no
                        // matching property are skipped.
                        PropertyInfo propertyInfo = model.GetType().GetProperty(dr.Table.Columns[i].ColumnName);
                        if (propertyInfo != null && dr[i] != DBNull.Value)
                        {
                            // The types are told apart by a substring of FullName, so nullable
                            // int, whose full name contains System.Int32, goes down this branch
                            // too.
                            if (propertyInfo.PropertyType.FullName.Contains("System.Int32"))
                            {
                                try
                                {
                                    // A failed Int32 conversion is swallowed here, and the
                                    // property keeps its default value.
                                    propertyInfo.SetValue(model, Convert.ToInt32(dr[i]), null);
                                }
                                catch (Exception)
                                {
                                }
                            }
                            else if (propertyInfo.PropertyType.FullName.Contains("System.Int64"))
                            {
                                try
                                {
                                    propertyInfo.SetValue(model, Convert.ToInt64(dr[i].ToDouble()), null);
                                }
                                catch (Exception)
                                {
                                }
                            }
                            else if (propertyInfo.PropertyType.FullName.Contains("System.Double"))
                            {
                                // Conversions for Double and DateTime are not guarded, so a bad
                                // value reaches the outer catch, and the method returns null.
                                propertyInfo.SetValue(model, Convert.ToDouble(dr[i].ToString()), null);
                            }
                            else if (propertyInfo.PropertyType.FullName.Contains("System.DateTime"))
                            {
                                propertyInfo.SetValue(model, DateTime.Parse(dr[i].ToString()), null);
                            }
                            else if (propertyInfo.PropertyType.FullName.Contains("System.Boolean"))
                            {
                                // Booleans are read as integers: 0 gives false, any other number
                                // gives true. A value such as "True" fails Convert.ToInt32 and
                                // throws.
                                propertyInfo.SetValue(model, Convert.ToBoolean(Convert.ToInt32(dr[i])), null);
                            }
                            else
                            {
                                // Any other type is assigned as it is. If the column type differs
                                // from the property type, SetValue throws.
                                propertyInfo.SetValue(model, dr[i], null);
                            }
                        }
                    }
                    modelList.Add(model);
                }
                return modelList;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Uses the same mapping for one row, but with no try blocks, so every conversion failure
        /// reaches the caller. Int64 is converted directly here.
        /// </summary>
        public static T FillModel(DataRow dr)
        {
            if (dr == null)
            {
                return default(T);
            }

            T model = new T();
            for (int i = 0; i < dr.Table.Columns.Count; i++)
            {
                PropertyInfo propertyInfo = model.GetType().GetProperty(dr.Table.Columns[i].ColumnName);
                if (propertyInfo != null && dr[i] != DBNull.Value)
                {
                    if (propertyInfo.PropertyType.FullName.Contains("System.Int32"))
                    {
                        propertyInfo.SetValue(model, Convert.ToInt32(dr[i]), null);
                    }
                    else if (propertyInfo.PropertyType.FullName.Contains("System.Int64"))
                    {
                        propertyInfo.SetValue(model, Convert.ToInt64(dr[i]), null);
                    }
                    else if (propertyInfo.PropertyType.FullName.Contains("System.Double"))
                    {
                        propertyInfo.SetValue(model, Convert.ToDouble(dr[i].ToString()), null);
                    }
                    else if (propertyInfo.PropertyType.FullName.Contains("System.DateTime"))
                    {
                        propertyInfo.SetValue(model, DateTime.Parse(dr[i].ToString()), null);
                    }
                    else if (propertyInfo.PropertyType.FullName.Contains("System.Boolean"))
                    {
                        propertyInfo.SetValue(model, Convert.ToBoolean(Convert.ToInt32(dr[i])), null);
                    }
                    else
                    {
                        propertyInfo.SetValue(model, dr[i], null);
                    }
                }
            }
            return model;
        }

        /// <summary>
        /// Wraps the table from FillDataTable in a new DataSet as its only table.
        /// </summary>
        public static DataSet FillDataSet(List<T> modelList)
        {
            if (modelList == null || modelList.Count == 0)
            {
                return null;
            }
            else
            {
                DataSet ds = new DataSet();
                ds.Tables.Add(FillDataTable(modelList));
                return ds;
            }
        }

        public static DataTable FillDataTable(List<T> modelList)
        {
            if (modelList == null || modelList.Count == 0)
            {
                return null;
            }
            else
            {
                // Builds the columns once, then fills one row per model from all of T's public
                // properties.
                DataTable dt = CreateData(modelList[0]);
                foreach (T model in modelList)
                {
                    DataRow dataRow = dt.NewRow();
                    foreach (PropertyInfo propertyInfo in typeof(T).GetProperties())
                    {
                        dataRow[propertyInfo.Name] = propertyInfo.GetValue(model, null);
                    }
                    dt.Rows.Add(dataRow);
                }
                return dt;
            }
        }

        /// <summary>
        /// Builds a one-row table from a single object, with the same columns as the list overload.
        /// </summary>
        public static DataTable FillDataTable(T modelList)
        {
            if (modelList == null)
            {
                return null;
            }
            else
            {
                DataTable dt = CreateData(modelList);
                // 创建一个新的 DataRow 并将其添加到表中
                DataRow dataRow = dt.NewRow();
                foreach (PropertyInfo propertyInfo in typeof(T).GetProperties())
                {
                    dataRow[propertyInfo.Name] = propertyInfo.GetValue(modelList, null);
                }
                dt.Rows.Add(dataRow);
                return dt;
            }
        }

        /// <summary>
        /// The table is named after T, with one column per public property.
        /// </summary>
        private static DataTable CreateData(T model)
        {
            //获取类型
            Hashtable ht = new Hashtable();
            ht.Add("System.Single", " FLOAT ");
            ht.Add("System.Int16", " INTEGER ");
            ht.Add("System.Int32", " INTEGER ");
            ht.Add("System.Double", " INTEGER ");
            ht.Add("System.Int64", " BLOB ");
            ht.Add("System.Boolean", " INTEGER ");
            ht.Add("System.String", " varchar(200) ");
            ht.Add("System.DateTime", " datetime ");

            DataTable dataTable = new DataTable(typeof(T).Name);
            foreach (PropertyInfo propertyInfo in typeof(T).GetProperties())
            {
                // Only whether a property's full type name is a key counts here. Listed types keep
                // their own CLR type as the column type, and any other type, for example decimal,
                // gets an int column.
                dataTable.Columns.Add(new DataColumn(propertyInfo.Name, ht[propertyInfo.PropertyType.FullName] == null ? typeof(int) : propertyInfo.PropertyType));
            }

            return dataTable;
        }
    }
}
