using System;
using System.Collections;
using System.Collections.Generic;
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
