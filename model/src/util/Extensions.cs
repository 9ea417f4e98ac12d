using System;
using System.Collections;
using System.Globalization;
using System.Security.Cryptography;
using helper;
using model;
using Newtonsoft.Json.Linq;

namespace util
{
    /// <summary>
    /// Conversions and checks used throughout the program, as extension methods.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Null, DBNull, a JSON null, blank text and an empty collection are empty.
        /// </summary>
        public static bool IsEmpty(this object obj)
        {
            if (obj == null || obj is DBNull)
            {
                return true;
            }
            if (obj is JToken token)
            {
                if (token.Type == JTokenType.Null || token.Type == JTokenType.Undefined)
                {
                    return true;
                }
                return token is JValue ? string.IsNullOrWhiteSpace(token.ToString()) : !token.HasValues;
            }
            if (obj is ICollection collection)
            {
                return collection.Count == 0;
            }
            return string.IsNullOrWhiteSpace(obj.ToString());
        }

        /// <summary>
        /// Numbers, enums and numeric text as int; null or anything that is no number gives 0.
        /// </summary>
        public static int ToInt(this object obj)
        {
            try
            {
                if (obj is IConvertible && !(obj is string))
                {
                    return Convert.ToInt32(obj, CultureInfo.InvariantCulture);
                }
                string text = obj?.ToString();
                if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int value))
                {
                    return value;
                }
                if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                {
                    return Convert.ToInt32(number);
                }
            }
            catch (Exception)
            {
            }
            return 0;
        }

        /// <summary>
        /// Numbers and numeric text as double; null or anything that is no number gives 0.
        /// </summary>
        public static double ToDouble(this object obj)
        {
            try
            {
                if (obj is IConvertible && !(obj is string))
                {
                    return Convert.ToDouble(obj, CultureInfo.InvariantCulture);
                }
                if (double.TryParse(obj?.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
                {
                    return value;
                }
            }
            catch (Exception)
            {
            }
            return 0;
        }

        /// <summary>
        /// true/false text, or a number that is not 0.
        /// </summary>
        public static bool ToBool(this object obj)
        {
            if (obj is bool flag)
            {
                return flag;
            }
            if (bool.TryParse(obj?.ToString(), out bool value))
            {
                return value;
            }
            return obj.ToDouble() != 0;
        }

        /// <summary>
        /// The (localized) description of an enum member.
        /// </summary>
        public static string GetDescription(this Enum obj)
        {
            return SystemCommon.GetDescription(obj);
        }

        /// <summary>
        /// Metric capacity in HP to the imperial capacity in tons of refrigeration
        /// (1 HP of air-conditioner capacity = 2.8 kW, 1 ton = 3.517 kW).
        /// </summary>
        public static double HorseConversion(this double hp)
        {
            return Math.Round(hp * 2.8 / 3.517, 1);
        }

        /// <summary>
        /// Celsius to Fahrenheit.
        /// </summary>
        public static double GetFahrenheit(this double celsius)
        {
            return Math.Round(celsius * 9 / 5 + 32, 1);
        }

        /// <summary>
        /// A pressure in MPa in the given unit system: unchanged for metric, psi for imperial.
        /// </summary>
        public static double PressureConversion(this UnitEnum unit, double value)
        {
            return unit == UnitEnum.Imperial ? Math.Round(value * 145.0377, 2) : value;
        }

        public static byte[] appendBytes(this byte[] first, byte[] second)
        {
            byte[] result = new byte[first.Length + second.Length];
            Buffer.BlockCopy(first, 0, result, 0, first.Length);
            Buffer.BlockCopy(second, 0, result, first.Length, second.Length);
            return result;
        }

        public static byte[] appendByte(this byte[] first, byte second)
        {
            return first.appendBytes(new byte[] { second });
        }

        /// <summary>
        /// Whether the USB encryption dog is present, checked through its native library. When
        /// the library or the dog is missing (or answers with an error) the answer is false.
        /// </summary>
        public static bool CheckEncryptionDog()
        {
            try
            {
                EncryptionDogHelper dog = new EncryptionDogHelper();
                dog.CheckDog();
                return dog.Retcode == 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The code that the standard (seed 1358) and developer (seed 2469) passwords are checked
        /// against. How the code is made from the seed is not part of this program, so no code is
        /// derived from it here: each call returns a new cryptographically random code that nobody
        /// can know, and those passwords are never accepted.
        /// </summary>
        public static string GenerateRandomCode(int seed)
        {
            byte[] bytes = new byte[16];
            using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
            {
                generator.GetBytes(bytes);
            }
            return BitConverter.ToString(bytes).Replace("-", string.Empty);
        }
    }
}
