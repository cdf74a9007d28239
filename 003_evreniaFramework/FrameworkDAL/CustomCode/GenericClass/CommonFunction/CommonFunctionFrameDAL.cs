using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Evrenia.FrameworkDAL.Connection;
using Newtonsoft.Json;

namespace Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction
{
    /// <summary>
    /// Common helpers: config values, Poco to DTO conversion and JSON.
    /// </summary>
    public class CommonFunctionFrameDAL : ICommonFunctionFrameDAL
    {
        public string ReadValueFromCommonConfig(string Key)
        {
            return FrameworkSettings.CommonConfig(Key);
        }

        public List<T> GenericConversionPocoListToPicklist<T>(IEnumerable PocoList)
        {
            List<T> list = new List<T>();
            if (PocoList == null)
            {
                return list;
            }
            foreach (object poco in PocoList)
            {
                list.Add(CopyByName<T>(poco));
            }
            return list;
        }

        public string SerializeJson<T>(T Value)
        {
            return JsonConvert.SerializeObject(Value);
        }

        public string SerializeJosn(object Value)
        {
            return JsonConvert.SerializeObject(Value);
        }

        public T JsonDeserializerString<T>(string Json)
        {
            return Json == null ? default(T) : JsonConvert.DeserializeObject<T>(Json);
        }

        public string ChangeToWords(string Amount, string CurrencyCode)
        {
            decimal amount = Math.Abs(decimal.Parse(Amount.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture));
            long whole = (long)Math.Truncate(amount);
            int fraction = (int)Math.Round((amount - whole) * 100, MidpointRounding.AwayFromZero);
            if (fraction == 100)
            {
                whole++;
                fraction = 0;
            }
            bool indian = string.Equals(CurrencyCode, "INR", StringComparison.OrdinalIgnoreCase);
            string words = (CurrencyCode + " " + (whole == 0 ? "Zero" : Words(whole, indian))).Trim();
            if (fraction > 0)
            {
                words += " and " + Words(fraction, indian) + (indian ? " Paise" : " Cents");
            }
            return words + " Only";
        }

        static readonly string[] ones = { "", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten", "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
        static readonly string[] tens = { "", "", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };

        /// <summary>
        /// A positive number in words, in the Indian (crore, lakh) or the international grouping.
        /// </summary>
        static string Words(long Number, bool Indian)
        {
            long[] sizes = Indian ? new long[] { 10000000, 100000, 1000 } : new long[] { 1000000000, 1000000, 1000 };
            string[] names = Indian ? new[] { "Crore", "Lakh", "Thousand" } : new[] { "Billion", "Million", "Thousand" };
            List<string> parts = new List<string>();
            for (int i = 0; i < sizes.Length; i++)
            {
                if (Number >= sizes[i])
                {
                    parts.Add(Words(Number / sizes[i], Indian) + " " + names[i]);
                    Number %= sizes[i];
                }
            }
            if (Number >= 100)
            {
                parts.Add(ones[Number / 100] + " Hundred");
                Number %= 100;
            }
            if (Number > 0)
            {
                parts.Add(Number < 20 ? ones[Number] : (tens[Number / 10] + " " + ones[Number % 10]).Trim());
            }
            return string.Join(" ", parts);
        }

        /// <summary>
        /// A new T whose writable properties take the value of the source property of the same
        /// name, else of a source reference whose name begins the property name and whose property
        /// ends it.
        /// </summary>
        static T CopyByName<T>(object Source)
        {
            object target = Activator.CreateInstance<T>();
            Type sourceType = Source.GetType();
            foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite)
                {
                    continue;
                }
                object value;
                if (TryRead(Source, sourceType, property.Name, out value) && value != null && property.PropertyType.IsInstanceOfType(value))
                {
                    property.SetValue(target, value);
                }
            }
            return (T)target;
        }

        static bool TryRead(object Source, Type SourceType, string Name, out object Value)
        {
            Value = null;
            PropertyInfo direct = SourceType.GetProperty(Name, BindingFlags.Public | BindingFlags.Instance);
            if (direct != null && direct.CanRead)
            {
                Value = direct.GetValue(Source);
                return true;
            }
            foreach (PropertyInfo reference in SourceType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (Name.Length > reference.Name.Length && Name.StartsWith(reference.Name, StringComparison.Ordinal) && !reference.PropertyType.IsValueType && reference.PropertyType != typeof(string))
                {
                    object nested = reference.GetValue(Source);
                    if (nested != null && TryRead(nested, nested.GetType(), Name.Substring(reference.Name.Length), out Value))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
