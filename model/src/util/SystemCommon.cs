/*
 * Gathers independent static helpers. They swap WPF language resource dictionaries and read
 * Description and DisplayName attributes by reflection. They convert DateTime to and from Unix
 * epoch values and build comma-separated alias.column lists from properties or SQLite columns.
 * They also check for a table, write a desktop shortcut through Windows Script Host, pick the
 * local IPv4 address and choose a random light colour. Only GetRandomRGB keeps state: a shared
 * Random and a fixed colour table. SetLanguageResources needs isInit true on its first call,
 * because later calls remove eleven dictionaries that an earlier call added.
 */
using backend.dal;
using helper;
using IWshRuntimeLibrary;
using model;
using SixLabors.ImageSharp.PixelFormats;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Windows;

namespace util
{
    /// <summary>
    /// 系统公共类
    /// </summary>
    public class SystemCommon
    {
        /// <summary>
        /// 设置语言资源
        /// </summary>
        /// <param name="language">语言</param>
        /// <param name="isInit">是否初始化</param>
        /// <exception cref="Exception"></exception>
        public static void SetLanguageResources(LanguageEnum language, bool isInit = false)
        {
            try
            {
                // When not initialising, the previous language's eleven dictionaries are dropped
                // first, so switching languages does not keep stacking them.
                if (!isInit)
                {
                    int count = Application.Current.Resources.MergedDictionaries.Count();
                    for (int i = 0; i < 11; i++)
                    {
                        // Removing at index count - 11 eleven times takes out the last eleven
                        // entries, because each removal shifts the next one down. This only holds
                        // if this method added the last eleven.
                        Application.Current.Resources.MergedDictionaries.RemoveAt(count - 11);
                    }
                }
                // The enum member name is lowercased and placed into every pack URI below, so each
                // resource file must be named with that lowercased member name.
                string language_ = language.ToString().ToLower();


                // Eleven dictionaries are added here, and that count must match the eleven removals
                // above. Adding or removing a resource file means changing both places.
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
                {
                    Source = new Uri($"pack://application:,,,/MDT;component/LanguagePackage/Program/{language_}.xaml")
                });
                //Enum
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
                {
                    Source = new Uri($"pack://application:,,,/MDT;component/LanguagePackage/Enums/Enum_{language_}.xaml")
                });
                //系统参数
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
                {
                    Source = new Uri($"pack://application:,,,/MDT;component/LanguagePackage/DeviceParam/System/System_{language_}.xaml")
                });
                //外机参数
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
                {
                    Source = new Uri($"pack://application:,,,/MDT;component/LanguagePackage/DeviceParam/Odu/Odu_{language_}.xaml")
                });
                //内机
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
                {
                    Source = new Uri($"pack://application:,,,/MDT;component/LanguagePackage/DeviceParam/Idu/Idu_{language_}.xaml")
                });
                // If any resource file fails to load, this Add throws and the catch below
                // rethrows. The dictionaries added before it in this call stay merged.
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
                {
                    Source = new Uri($"pack://application:,,,/MDT;component/LanguagePackage/DeviceParam/Middleware/M_{language_}.xaml")
                });
                //FaultRepair
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
                {
                    Source = new Uri($"pack://application:,,,/MDT;component/LanguagePackage/FaultAnalysis/{language_}.xaml")
                });
                //可视化控件
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
                {
                    Source = new Uri($"pack://application:,,,/MDT;component/LanguagePackage/Control/V6/{language_}.xaml")
                });
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
                {
                    Source = new Uri($"pack://application:,,,/MDT;component/LanguagePackage/Control/V8/{language_}.xaml")
                });
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
                {
                    Source = new Uri($"pack://application:,,,/MDT;component/LanguagePackage/Control/FRM/{language_}.xaml")
                });
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
                {
                    Source = new Uri($"pack://application:,,,/MDT;component/LanguagePackage/Control/V4/{language_}.xaml")
                });
            }
            catch (Exception ex)
            {
                // throw ex passes the same exception on, with its stack trace restarted from this
                // line.
                throw ex;
            }
        }
        /// <summary>
        /// 获取枚举值的描述
        /// </summary>
        /// <param name="obj">枚举值</param>
        /// <returns></returns>
        public static string GetDescription(Enum obj)
        {
            try
            {
                if (obj == null)
                {
                    return "--";
                }
                string objName = obj.ToString();
                // GetField finds a field only for a defined member name. A value such as an
                // undefined number cast to the enum has no field, so the attribute lookup throws
                // and the catch returns ToString().
                FieldInfo fieldInfo = obj.GetType().GetField(obj.ToString());
                DescriptionAttribute descAttr = (DescriptionAttribute)fieldInfo.GetCustomAttribute(typeof(DescriptionAttribute), false);
                if (descAttr != null)
                {
                    // A Description attribute with null text shows "--", while members without the
                    // attribute fall through to their own name.
                    return descAttr.Description == null ? "--" : descAttr.Description;
                }
                return objName;
            }
            catch (Exception)
            {
                return obj.ToString();
            }
        }
        /// <summary>
        /// 获取实体的显示名称
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetDisplayName<T>(T t)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // Uses the runtime type of t, not T, so a derived object also reports its extra
            // properties; a null t throws NullReferenceException.
            Type type = t.GetType();
            PropertyInfo[] properties = type.GetProperties();
            foreach (var item in properties)
            {
                PropertyInfo propertyInfo = type.GetProperty(item.Name);
                DisplayNameAttribute displayNameAttribute = propertyInfo.GetCustomAttribute<DisplayNameAttribute>();
                // Each property name maps to its DisplayName, or to itself when the attribute is
                // absent or empty. For example, a property Speed marked DisplayName("Fan speed")
                // gives the pair Speed and Fan speed.
                dic.Add(item.Name, String.IsNullOrEmpty(displayNameAttribute?.DisplayName) ? item.Name : displayNameAttribute?.DisplayName);
            }
            return dic;
        }
        /// <summary>
        /// 通过枚举描述获取枚举
        /// </summary>
        /// <param name="type"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public static object GetEnum(Type type, string str)
        {
            // Descriptions are matched in member order, so two members with the same description
            // return the earlier one. Because GetDescription returns the member name when no
            // attribute exists, plain names also match here.
            foreach (Enum a in Enum.GetValues(type))
            {
                if (str.Equals(GetDescription(a)))
                {
                    return a;
                }
            }
            // Reached only when nothing matched above. Enum.Parse also accepts numeric text, so
            // "3" returns the value 3 even if it is undefined; any other text throws
            // ArgumentException.
            return Enum.Parse(type, str);
        }

        /// <summary>
        /// 时间话转本地化时间
        /// </summary>
        /// <param name="TimeStamp"></param>
        /// <returns></returns>
        public static DateTime TimestampToTime(long TimeStamp, bool AccurateToMilliseconds = false)
        {
            //当地时区
            DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            if (AccurateToMilliseconds)
            {
                // Milliseconds times 10,000 ticks. For example, 1,500 gives 15,000,000 ticks,
                // which is 1.5 seconds after the epoch before the local-time conversion.
                return dateTime.AddTicks(TimeStamp * 10000).ToLocalTime();
            }
            else
            {
                // Seconds times 10,000,000 ticks. The UTC result is converted to local time
                // with the offset that applies at that moment.
                return dateTime.AddTicks(TimeStamp * 10000000).ToLocalTime();
            }

        }
        /// <summary>
        /// 计算时间戳
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static long TimeToTimestamp(DateTime dateTime, bool AccurateToMilliseconds = false)
        {
            DateTime nativeTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // ToUniversalTime treats a DateTime of Unspecified kind as local, so such values are
            // shifted by the local offset before subtraction.
            TimeSpan ts = dateTime.ToUniversalTime() - nativeTime;
            if (AccurateToMilliseconds)
            {
                // Integer division drops the sub-millisecond ticks, so 15,009,999 ticks gives
                // 1500.
                return (ts.Ticks / 10000);
            }
            else
            {
                // The cast truncates toward zero, so 1.9 seconds becomes 1.
                return (long)ts.TotalSeconds;
            }
        }
        /// <summary>
        /// 实体以逗号拼接
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static string FieldMerging<T>(T entity, string alias, string mergingTarget = "", int startingBit = 8)
        {
            try
            {
                string mergingSql = string.Empty;
                var pro = entity.GetType().GetProperties();
                // Skips the first startingBit properties and the last two. For example, twelve
                // properties with startingBit 8 visit only indices 8 and 9; with ten or fewer
                // properties, the result is empty.
                for (int i = startingBit; i < pro.Count() - 2; i++)
                {
                    // Contains is a substring test, so a property is left out whenever its name
                    // appears anywhere inside mergingTarget, not only as a whole column name.
                    if (mergingTarget.Contains(pro[i].Name)) continue;
                    // A comma goes before the first column only when mergingTarget is non-empty,
                    // so the result can follow that list. With alias a and an empty mergingTarget,
                    // the output looks like a.P8,a.P9.
                    if (i != startingBit || mergingTarget.Length > 0)
                    {
                        mergingSql += ",";
                    }
                    mergingSql = mergingSql + alias + "." + pro[i].Name;
                }
                return mergingSql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 实体以逗号拼接
        /// </summary>
        /// <param name="tabName"></param>
        /// <returns></returns>
        public static string FieldMerging(string tabName, string alias, string mergingTarget = "", int startingBit = 8)
        {
            try
            {

                string mergingSql = string.Empty;
                System.Data.DataTable dt = SQLiteHelper.Db.GetTable("PRAGMA table_info(\"" + tabName.Replace("\"", "\"\"") + "\")");

                // Uses the same window as the generic overload, counted over table columns. Here
                // mergingTarget only controls the leading comma and excludes no columns.
                for (int i = startingBit; i < dt.Rows.Count - 2; i++)
                {
                    if (i != startingBit || mergingTarget.Length > 0)
                    {
                        mergingSql += ",";
                    }
                    mergingSql += string.Format("{0}.{1}", alias, dt.Rows[i]["name"]);
                }
                return mergingSql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 判断数据表是否存在
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static bool DataTableExist(string tableName)
        {
            try
            {
                string safeName = tableName?.Replace("'", "''");
                // Single quotes are doubled so the name stays inside the SQL literal. Any
                // exception from the query reports false, so a failure looks the same as an absent
                // table.
                return SQLiteHelper.Db.Exists($"SELECT name FROM sqlite_master WHERE type='table' AND name='{safeName}'");
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 生成桌面快捷方式
        /// </summary>
        /// <returns></returns>
        public static bool CreateDesktopShortcut()
        {

            try
            {
                // The process name serves as both the shortcut file name and the executable name,
                // so the shortcut targets BaseDirectory plus that name plus .exe.
                string InstallationLocation = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
                //目标路径
                string url = System.AppDomain.CurrentDomain.BaseDirectory;
                //生成快捷方式的路径
                string shortcutLocation = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + "\\";
                if (System.IO.File.Exists(shortcutLocation + InstallationLocation + ".lnk"))
                {
                    // An existing shortcut of the same name is deleted first and a new one
                    // written, so repeated calls leave a single shortcut.
                    System.IO.File.Delete(shortcutLocation + InstallationLocation + ".lnk");
                }
                var shell = new WshShell();
                IWshRuntimeLibrary.IWshShortcut shortcut = ((IWshRuntimeLibrary.IWshShortcut)(shell.CreateShortcut(shortcutLocation + InstallationLocation + ".lnk")));
                //快捷方式中应用程序的运行地址
                shortcut.TargetPath = url + InstallationLocation + ".exe";
                //快捷方式在开始运行中的工作路径
                shortcut.WorkingDirectory = System.Environment.CurrentDirectory;
                //运行方式，1-Normal window-普通窗口,3-Maximized window-最大化窗口,7-Minimized window-最小窗口
                shortcut.WindowStyle = 1;
                //备注
                shortcut.Description = InstallationLocation;
                //可以为快捷方式指定一个图片作为图标的，如果没有设置这个属性的话，系统默认使用应用程序中包含的图标作为快捷方式的图标
                shortcut.IconLocation = url + "Resources\\logo.ico";
                shortcut.Arguments = "";
                //保存快捷方式
                shortcut.Save();
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, from file access or the COM calls, returns false and the exception
                // is discarded.
                return false;
            }
        }

        /// <summary>
        /// 获取本机IP地址
        /// </summary>
        /// <returns>该计算机的IPv4地址</returns>
        public static string GetLocalHostIp()
        {
            // 获取所有网络接口的IP地址
            var ipAddresses = Dns.GetHostEntry(Dns.GetHostName())
                .AddressList
                .Where(w => w.AddressFamily == AddressFamily.InterNetwork);

            // 将第一个地址转换为字符串
            string ipAddress = ipAddresses.First().ToString();

            // The default above is the first IPv4 entry, and First() throws
            // InvalidOperationException when the host has none. Stored records can override it:
            // the first host address in DNS order that equals some record's LocalHostIp wins.
            var remoteService = RemoteServiceDAL.Instance.GetAllData();

            bool existFlag = false;
            string existIp = null;

            // 检查是否有匹配的远程服务地址
            if (remoteService != null && remoteService.Count > 0)
            {
                foreach (var ip in ipAddresses)
                {
                    // Records with a null LocalHostIp are skipped, and the comparison uses each
                    // address's text form.
                    var matchingIps = remoteService.Where(item => item.LocalHostIp != null && item.LocalHostIp.Equals(ip.ToString())).ToList();

                    if (matchingIps != null && matchingIps.Count > 0)
                    {
                        existFlag = true;
                        existIp = matchingIps.First().LocalHostIp;
                        break;
                    }
                }
            }
            if (existFlag && existIp != null)
            {
                // The returned string is the stored LocalHostIp, which equals the matched address
                // text.
                ipAddress = existIp;
            }
            return ipAddress;
        }

        /// <summary>
        /// One Random is shared by every GetRandomRGB call, so successive calls continue a single
        /// pseudo-random sequence.
        /// </summary>
        static readonly Random random = new Random();   // 用于随机选择颜色
        // 定义浅色类别数组（含中文名与RGB数值）
        static readonly List<(string CnName, int R, int G, int B)> lightColors = new List<(string CnName, int R, int G, int B)>()
        {
            // ===== 粉色、橙色系（20种） =====
            ("浅粉红", 255,182,193), ("薄雾玫瑰", 255,228,225),
            ("淡紫红", 255,240,245), ("樱花粉", 255,192,203),
            ("热带粉", 255,204,204), ("芭比浅粉", 255,218,224),
            ("婴儿粉", 252,228,236), ("珊瑚浅粉", 248,172,192),
            ("水蜜桃粉", 255,204,213), ("贝壳粉", 255,230,232),
            ("淡绛红", 244,194,194), ("胭脂淡粉", 255,218,233),
            ("珍珠粉", 255,233,236), ("柔和粉", 253,215,228),
            ("晚霞粉", 255,204,221), ("蜜桃色", 255,218,185),
            ("木瓜色", 255,239,213), ("杏仁白", 255,235,205),
            ("浅珊瑚橘", 255,179,153), ("浅橙色", 255,200,150),

            // ===== 黄色系（20种） =====
            ("奶油橙", 255,228,181), ("香瓜橙", 255,218,170),
            ("焦糖浅橙", 255,223,196), ("沙滩橘", 255,235,216),
            ("淡雅橘", 255,224,189), ("落日橘", 253,224,208),
            ("浅琥珀", 255,223,176), ("浅黄色", 255,255,224),
            ("柠檬绸", 255,250,205), ("玉米黄", 255,248,220),
            ("香草黄", 243,229,171), ("奶油黄", 255,253,208),
            ("月光黄", 255,255,204), ("拿铁黄", 255,255,153),
            ("向日葵浅黄", 255,243,181), ("芥末浅黄", 245,245,220),
            ("淡金黄", 250,250,210), ("鸭绒黄", 255,245,153),
            ("雏菊黄", 250,240,190), ("荧光浅黄", 255,255,180),

            // ===== 绿色系（20种） =====
            ("淡绿色", 152,251,152), ("蜜瓜绿", 240,255,240),
            ("薄荷绿", 189,252,201), ("浅茶绿", 208,240,192),
            ("苹果浅绿", 193,255,193), ("青柠浅绿", 204,255,204),
            ("抹茶浅绿", 193,225,193), ("森林浅绿", 180,235,180),
            ("水藻绿", 213,245,227), ("海泡绿", 238,255,240),
            ("豆沙绿", 199,236,215), ("玉石浅绿", 175,238,205),
            ("春兰绿", 222,255,222), ("极光绿", 210,255,210),
            ("冰川绿", 196,255,226), ("松石浅绿", 175,224,208),
            ("芦荟绿", 224,248,216), ("香草绿", 214,245,214),
            ("晨露绿", 229,255,204), ("橄榄浅绿", 230,245,190),

            // ===== 青色系（20种） =====
            ("浅青色", 224,255,255), ("蔚蓝色", 240,255,255),
            ("淡青色", 175,238,238), ("爱丽丝蓝", 240,248,255),
            ("粉蓝色", 176,224,230), ("淡蓝色", 173,216,230),
            ("浅海蓝", 135,206,250), ("水流蓝", 212,241,249),
            ("婴儿蓝", 137,207,240), ("冰雪蓝", 196,238,255),
            ("马卡龙蓝", 188,230,255), ("天空浅蓝", 185,242,255),
            ("湖水蓝", 204,255,255), ("天青色", 163,228,215),
            ("水晶蓝", 171,235,255), ("星空浅蓝", 215,235,250),
            ("云朵蓝", 225,240,255), ("浅钴蓝", 180,210,255),
            ("薄雾蓝", 200,220,240), ("宝石浅蓝", 160,230,255),

            // ===== 紫色系（10种） =====
            ("薰衣草紫", 230,230,250), ("蓟紫", 216,191,216),
            ("紫丁香", 200,162,200), ("浅紫色", 221,160,221),
            ("淡紫罗兰", 238,216,238), ("香芋紫", 225,213,233),
            ("梦幻紫", 240,230,255), ("马卡龙紫", 233,219,255),
            ("冰晶紫", 243,235,255), ("浪漫紫", 230,215,255),

            // ===== 白色系（10种） =====
            ("花卉白", 255,250,240), ("海贝色", 255,245,238),
            ("象牙白", 255,255,240), ("亚麻色", 250,240,230),
            ("雪白色", 255,250,250), ("幽灵白", 248,248,255),
            ("白烟色", 245,245,245), ("浅亮灰", 220,220,220),
            ("燕麦灰", 238,232,225), ("珍珠灰", 240,240,245)
        };
        /// <summary>
        /// 随机生成浅色RGB（高关注度浅色）
        /// </summary>
        /// <returns>Rgb24类型颜色值</returns>
        public static Rgb24 GetRandomRGB()
        {
            // Next(Count) returns 0 to Count - 1, so each entry is equally likely; for example,
            // index 0 yields 255, 182, 193.
            int index = random.Next(lightColors.Count);
            var color = lightColors[index];
            return new Rgb24(Convert.ToByte(color.R), Convert.ToByte(color.G), Convert.ToByte(color.B));
        }
    }
}
