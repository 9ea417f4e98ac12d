/*
 * Builds a WPF-bindable type at runtime from a DataTable's column structure. It also offers
 * reflection helpers that read and write that type's properties by name. ReadPropertyList turns
 * each column into a name, type and caption triple. CreateDynamicClass emits a BaseViewModel
 * subclass with one backing field and one notifying property for each triple, and saves the
 * assembly to disk. SetProperty, GetProperty and GetPropertyDescription then work on instances by
 * property name. Together they let table rows be copied into objects whose properties raise change
 * notifications.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Remoting.Contexts;
using System.Windows;
using backend.ViewModel;
using PropertyInfo = backend.util.DynamicClassCreation.PropertyInfo;

namespace backend.util.DynamicClassCreation
{
    public class DynamicClassCreation
    {

        /**
         * 根据属性列表动态创建类
         */
        public static Type CreateDynamicClass(PropertyInfo[] propertyList)
        {
            // 1.创建程序集
            string assemblyName = "DynamicClass";
            AssemblyName assemblyName1 = new AssemblyName("DynamicAssembly");
            // Every call defines a new dynamic assembly called DynamicAssembly, holding a type
            // named DynamicClass. Each call returns a distinct Type even when the column lists are
            // the same.
            AssemblyBuilder assemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(assemblyName1, AssemblyBuilderAccess.RunAndSave);
            //2.创建模块
            ModuleBuilder moudule = assemblyBuilder.DefineDynamicModule("DynamicClass", "DynamicClass.dll");

            // 3.创建类
            TypeBuilder typeBuilder = moudule.DefineType(assemblyName, TypeAttributes.Public, typeof(BaseViewModel));

            //定义类中的所有字段
            foreach (PropertyInfo propertyInfo in propertyList)
            {
                //字段名
                string fileldName = propertyInfo.Name;
                //字段类型
                Type propertyType = propertyInfo.PropertyType;
                //定义字段
                FieldBuilder fieldBuilder = typeBuilder.DefineField("_" + fileldName, propertyType, FieldAttributes.Private);


                //定义属性，并赋加特性
                var propertyBuilder = typeBuilder.DefineProperty(fileldName, System.Reflection.PropertyAttributes.HasDefault, propertyType, null);
                //添加特性
                propertyBuilder.SetCustomAttribute(new CustomAttributeBuilder(
                        typeof(DescriptionAttribute).GetConstructor(new Type[] { typeof(string) }),
                        new object[] { propertyInfo.CustomAttribute }));

                // These attributes mark the accessors as public special-name methods, and the
                // property builder attaches them as its get and set methods.
                MethodAttributes methodAttributes = System.Reflection.MethodAttributes.Public | MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
                //创建get方法
                var getMethod = typeBuilder.DefineMethod("get_" + fileldName, methodAttributes, propertyType, Type.EmptyTypes);
                var getIL = getMethod.GetILGenerator();
                // The getter just loads this and returns the private field. For a column Temp of
                // type double, get_Temp returns _Temp.
                getIL.Emit(OpCodes.Ldarg_0);
                getIL.Emit(OpCodes.Ldfld, fieldBuilder);
                getIL.Emit(OpCodes.Ret);

                //创建set方法
                System.Reflection.MethodInfo methodInfo = typeof(BaseViewModel).GetMethod("OnPropertyChanged", new Type[] { typeof(string) });
                // The setter stores the value and then calls OnPropertyChanged with the property
                // name, so every assignment raises a change notification, even when the value is
                // the same. The lookup of OnPropertyChanged only finds a public
                // OnPropertyChanged(string) on BaseViewModel. If it finds none, methodInfo is null
                // and emitting the call throws.
                var setMethod = typeBuilder.DefineMethod("set_" + fileldName, methodAttributes, null, new Type[] { propertyType });
                var setIL = setMethod.GetILGenerator();
                setIL.Emit(OpCodes.Ldarg_0);//将this放入计算堆栈的顶部
                setIL.Emit(OpCodes.Ldarg_1);//将value放入计算堆栈的顶部
                setIL.Emit(OpCodes.Stfld, fieldBuilder);//存储this._fileldName=value的值
                setIL.Emit(OpCodes.Ldstr, fileldName);//加载fileldName的参数
                setIL.Emit(OpCodes.Call, methodInfo);//注入内部Set方法,this.OnpropertyChanged(fileldName)
                setIL.Emit(OpCodes.Ret);

                //将dateTable列表中的属性属性连接到对应的到get与set方法
                propertyBuilder.SetGetMethod(getMethod);
                propertyBuilder.SetSetMethod(setMethod);
            }
            //得到动态创建的类
            Type type = typeBuilder.CreateType();
            // Writes DynamicClass.dll to disk after the type has been created. This works because
            // the assembly was defined with RunAndSave.
            assemblyBuilder.Save("DynamicClass.dll");
            return type;
        }

        //为实例的属性赋值
        public static void SetProperty(object instance, string propertyName, object value)
        {
            try
            {
                Type type = instance.GetType();
                var obj = type.GetProperty(propertyName);
                // Null and DBNull both count as empty, so database nulls get replaced instead of
                // being passed to SetValue.
                bool isEmpty = value == null || value is DBNull;
                // The empty value depends on the property type. A property that can hold a string,
                // including object, gets "". An int or bool gets 0 or false. A Nullable value type
                // gets null, because Activator gives null for it, and any other reference type
                // also gets null.
                object emptyValue = obj.PropertyType.IsAssignableFrom(typeof(string)) ? "" : (obj.PropertyType.IsValueType ? Activator.CreateInstance(obj.PropertyType) : null);
                obj.SetValue(instance, isEmpty ? emptyValue : value);
            }
            catch (Exception ex)
            {
                // An unknown property name fails with a null obj, and a value of the wrong type
                // makes SetValue throw. Both exceptions are thrown again to the caller.
                throw ex;
            }
        }
        //在类或实例中，读取属性的值
        public static object GetProperty(object instance, string propertyName)
        {
            Type type = instance.GetType();
            var obj = type.GetProperty(propertyName);
            // An unknown property name gives a null obj, so this line throws
            // NullReferenceException.
            return obj.GetValue(instance);
        }
        //获取属性的自定义特性，获取描述信息
        public static string GetPropertyDescription(object instance, string propertyName)
        {
            Type type = instance.GetType();
            var obj = type.GetProperty(propertyName);
            DescriptionAttribute proAttribute = (DescriptionAttribute)obj.GetCustomAttribute(typeof(System.ComponentModel.DescriptionAttribute), false);
            // Properties created by CreateDynamicClass always carry a DescriptionAttribute. On
            // other types without one, proAttribute is null and this line throws.
            return proAttribute.Description;
        }

        /**
         * 根据dataTable列结构获取属性列表
         */
        public static PropertyInfo[] ReadPropertyList(DataTable dataTable)
        {
            List<PropertyInfo> propertyInfos = new List<PropertyInfo>();
            //遍历dataTable的列
            foreach (DataColumn dataColumn in dataTable.Columns)
            {
                //获取字段类型
                System.Type dataType = dataColumn.DataType;
                //字段名
                string columnName = dataColumn.ColumnName;
                //获取字段的自定义特性
                string customAttribute = dataColumn.Caption;
                //创建属性
                PropertyInfo propertyInfo = new PropertyInfo(columnName, dataType, customAttribute);
                //往列表中添加属性
                propertyInfos.Add(propertyInfo);
            }
            // The array keeps the column order, which fixes the order of the fields and properties
            // defined in CreateDynamicClass.
            return propertyInfos.ToArray();
        }




    }

    /// <summary>
    /// Simple immutable holder for a column's name, type and caption. The alias at the top makes
    /// this class, not System.Reflection.PropertyInfo, the type used throughout the file.
    /// </summary>
    public class PropertyInfo
    {

        public string Name { get; }
        public Type PropertyType { get; }
        public string CustomAttribute { get; }
        public PropertyInfo(string name, Type propertyType, string customAttribute)
        {
            this.Name = name;
            this.PropertyType = propertyType;
            this.CustomAttribute = customAttribute;
        }
    }
}
