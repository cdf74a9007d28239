using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Evrenia.FrameworkDAL.Connection;
using NHibernate;
using NHibernate.Proxy;
using Newtonsoft.Json;

namespace Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction
{
    /// <summary>
    /// Common helpers: config values, Poco to DTO conversion and JSON.
    /// </summary>
    public partial class CommonFunctionFrameDAL : ICommonFunctionFrameDAL
    {
        const BindingFlags Public = BindingFlags.Public | BindingFlags.Instance;

        public string ReadValueFromCommonConfig(string Key)
        {
            return FrameworkSettings.CommonConfig(Key);
        }

        #region JSON
        public string SerializeJson<T>(T Value)
        {
            return JsonConvert.SerializeObject(Value);
        }

        /// <summary>
        /// The value as JSON; a reference back to an object already being written (a line's head)
        /// is left out.
        /// </summary>
        public string SerializeJosn(object Value)
        {
            return JsonConvert.SerializeObject(Value, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
        }

        public T JsonDeserializerString<T>(string Json)
        {
            return JsonConvert.DeserializeObject<T>(Json);
        }

        public object JsonDeserializerString(string Json, Type Type)
        {
            return JsonConvert.DeserializeObject(Json, Type);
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

        #endregion

        #region Poco and DTO conversion
        public List<T> GenericConversionPocoListToPicklist<T>(IEnumerable PocoList)
        {
            return GenericConversionPocoListToDToList<T>(PocoList);
        }

        public T GenericConversionPocoToDTo<T>(object Poco)
        {
            return (T)ToDTo(Poco, typeof(T));
        }

        public object GenericConversionPocoToDTo(object Poco, Type DTOType)
        {
            return ToDTo(Poco, DTOType);
        }

        public T GenericConversionPocoToDToFast<T>(object Poco)
        {
            return (T)ToDTo(Poco, typeof(T));
        }

        public List<T> GenericConversionPocoListToDToList<T>(IEnumerable PocoList)
        {
            List<T> list = new List<T>();
            if (PocoList != null)
            {
                foreach (object poco in PocoList)
                {
                    list.Add((T)ToDTo(poco, typeof(T)));
                }
            }
            return list;
        }

        public T GenericConversionDToToPoco<T>(object DTO)
        {
            return (T)ToPoco(DTO, typeof(T));
        }

        public T GenericConversionDToToPocoFast<T>(object DTO)
        {
            return (T)ToPoco(DTO, typeof(T));
        }

        /// <summary>
        /// A new T whose properties take the source property of the same name, converted to the
        /// property's type where the types differ.
        /// </summary>
        public T GenericConversionOneDTOTOAnotherWithSameFieldsAndDifferentDataType<T>(object DTO)
        {
            object target = Activator.CreateInstance(typeof(T));
            if (DTO == null)
            {
                return (T)target;
            }
            foreach (PropertyInfo property in typeof(T).GetProperties(Public).Where(p => p.CanWrite && p.GetIndexParameters().Length == 0))
            {
                PropertyInfo source = DTO.GetType().GetProperty(property.Name, Public);
                if (source != null && source.CanRead && source.GetIndexParameters().Length == 0)
                {
                    Assign(target, property, source.GetValue(DTO));
                }
            }
            return (T)target;
        }

        /// <summary>
        /// The object itself where it is a T, else its value converted to T (through JSON for
        /// objects that are not simple values).
        /// </summary>
        public T ConvertObjecttoAny<T>(object Value)
        {
            if (Value == null)
            {
                return default(T);
            }
            if (Value is T)
            {
                return (T)Value;
            }
            object simple;
            if (TryConvert(Value, typeof(T), out simple))
            {
                return (T)simple;
            }
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(Value));
        }

        public List<T> ConvertILisTToList<T>(IEnumerable<T> List)
        {
            return List == null ? new List<T>() : new List<T>(List);
        }

        /// <summary>
        /// The DTO of a Poco. A DTO property takes the Poco property of its own name, else the one
        /// after the Poco class name (ColorCode from Color.Code, ColorCreatedById from
        /// Color.CreatedBy.Id), else the property of a reference that begins its name (FirstColorId
        /// from FirstColor.Id, PeriodFromDate from Period.FromDate), else the one after part of
        /// the class name (BOMDetailParaMeterType from BOMDetailParameter.ParaMeterType), else the
        /// one after the DTO's own name less DTO (MachineTypePicklistId of MachineTypePicklistDTO
        /// from MachineType.Id). A DTO list takes the Poco collection of its name, each element
        /// converted in turn.
        /// </summary>
        static object ToDTo(object Poco, Type DTOType)
        {
            if (Poco == null)
            {
                return DTOType.IsValueType ? Activator.CreateInstance(DTOType) : null;
            }
            if (DTOType.IsInstanceOfType(Poco) && IsSimple(DTOType))
            {
                return Poco;
            }
            object dto = Activator.CreateInstance(DTOType);
            Type pocoType = NHibernateProxyHelper.GetClassWithoutInitializingProxy(Poco);
            string dtoName = Regex.Replace(DTOType.Name, "DTO$", "", RegexOptions.IgnoreCase);
            foreach (PropertyInfo property in DTOType.GetProperties(Public).Where(p => p.CanWrite && p.GetIndexParameters().Length == 0))
            {
                object value;
                bool read = TryReadForDTo(Poco, pocoType, property.Name, out value) || property.Name.Length > dtoName.Length
                    && property.Name.StartsWith(dtoName, StringComparison.OrdinalIgnoreCase) && TryRead(Poco, pocoType, property.Name.Substring(dtoName.Length), out value, false);
                if (!read || value == null)
                {
                    continue;
                }
                Type element = ElementType(property.PropertyType);
                if (element != null && !IsSimple(element) && value is IEnumerable && !(value is string))
                {
                    IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                    foreach (object item in (IEnumerable)value)
                    {
                        list.Add(ToDTo(item, element));
                    }
                    value = property.PropertyType.IsArray ? ToArray(list, element) : list;
                }
                Assign(dto, property, value);
            }
            return dto;
        }

        /// <summary>
        /// The Poco of a DTO, by the naming of <see cref="ToDTo"/> read the other way: a value
        /// property takes the DTO property named after the class and itself, or itself; a reference
        /// becomes an object of its type holding only the Id (LineId where it has none) that the DTO gives (where the DTO
        /// gives 0, a new object of the values it gives for the reference, or none); a collection
        /// of Pocos takes the DTO list of its name, each element converted in turn (an empty list
        /// where the DTO has none).
        /// </summary>
        static object ToPoco(object DTO, Type PocoType)
        {
            if (DTO == null)
            {
                return null;
            }
            object poco = Activator.CreateInstance(PocoType, true);
            Type dtoType = DTO.GetType();
            foreach (PropertyInfo property in PocoType.GetProperties(Public).Where(p => p.CanWrite && p.GetIndexParameters().Length == 0))
            {
                Type type = property.PropertyType;
                Type element = ElementType(type);
                if (element != null)
                {
                    if (property.CanRead && property.GetValue(poco) == null && type.IsAssignableFrom(typeof(List<>).MakeGenericType(element)))
                    {
                        IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                        PropertyInfo lines = IsSimple(element) || element.IsAbstract ? null : FindDTOProperty(dtoType, PocoType, property.Name);
                        foreach (object line in (lines == null ? null : lines.GetValue(DTO) as IEnumerable) ?? new object[0])
                        {
                            list.Add(ToPoco(line, element));
                        }
                        property.SetValue(poco, list);
                    }
                    continue;
                }
                if (IsSimple(type))
                {
                    PropertyInfo source = FindDTOProperty(dtoType, PocoType, property.Name);
                    if (source != null)
                    {
                        Assign(poco, property, source.GetValue(DTO));
                    }
                    continue;
                }
                PropertyInfo idProperty = type.GetProperty("Id", Public) ?? type.GetProperty("LineId", Public);
                PropertyInfo idSource = FindDTOProperty(dtoType, PocoType, property.Name + (idProperty == null ? "Id" : idProperty.Name));
                if (idSource == null || idProperty == null || type.IsAbstract || !IsSimple(idSource.PropertyType))
                {
                    continue;
                }
                object id = idSource.GetValue(DTO);
                object reference = Activator.CreateInstance(type, true);
                if (id == null || Convert.ToDecimal(id, CultureInfo.InvariantCulture) == 0)
                {
                    if (!FillNewReference(DTO, property.Name, reference))
                    {
                        continue;
                    }
                    id = 0;
                }
                Assign(reference, idProperty, id);
                FillNestedReferences(DTO, property.Name, reference);
                property.SetValue(poco, reference);
            }
            return poco;
        }

        /// <summary>
        /// Gives a reference its own references whose ids the DTO carries under both names
        /// (PartyBranchPartyBranchPartyId for PartyBranch.PartyBranchParty), each an object holding
        /// only that id; ids of 0 or none leave the reference's reference as it is.
        /// </summary>
        static void FillNestedReferences(object DTO, string Name, object Reference)
        {
            foreach (PropertyInfo member in Reference.GetType().GetProperties(Public).Where(p => p.CanWrite && p.GetIndexParameters().Length == 0 && !IsSimple(p.PropertyType) && ElementType(p.PropertyType) == null && !p.PropertyType.IsAbstract))
            {
                PropertyInfo idProperty = member.PropertyType.GetProperty("Id", Public);
                PropertyInfo source = DTO.GetType().GetProperty(Name + member.Name + "Id", Public | BindingFlags.IgnoreCase);
                object id = source == null || !source.CanRead || idProperty == null || !IsSimple(source.PropertyType) ? null : source.GetValue(DTO);
                if (id != null && Convert.ToDecimal(id, CultureInfo.InvariantCulture) != 0)
                {
                    object nested = Activator.CreateInstance(member.PropertyType, true);
                    Assign(nested, idProperty, id);
                    member.SetValue(Reference, nested);
                }
            }
        }

        /// <summary>
        /// Fills a reference the DTO gives no id for with the values the DTO gives for its other
        /// simple properties (TermsSection for Terms.Section); true where any value is given, so
        /// that the reference is a new object to be saved.
        /// </summary>
        static bool FillNewReference(object DTO, string Name, object Reference)
        {
            bool filled = false;
            foreach (PropertyInfo member in Reference.GetType().GetProperties(Public).Where(p => p.CanWrite && p.Name != "Id" && p.GetIndexParameters().Length == 0 && IsSimple(p.PropertyType)))
            {
                PropertyInfo source = DTO.GetType().GetProperty(Name + member.Name, Public | BindingFlags.IgnoreCase);
                object value = source == null || !source.CanRead ? null : source.GetValue(DTO);
                if (value != null && !value.Equals(source.PropertyType.IsValueType ? Activator.CreateInstance(source.PropertyType) : null))
                {
                    Assign(Reference, member, value);
                    filled = true;
                }
            }
            return filled;
        }

        /// <summary>
        /// The DTO property that carries Poco property Name: class name and Name, Name, or part
        /// of the class name and Name; case is ignored.
        /// </summary>
        static PropertyInfo FindDTOProperty(Type DTOType, Type PocoType, string Name)
        {
            PropertyInfo found = DTOProperty(DTOType, PocoType.Name + Name) ?? DTOProperty(DTOType, Name);
            for (int length = PocoType.Name.Length - 1; found == null && length > 0; length--)
            {
                if (char.IsUpper(PocoType.Name[length]))
                {
                    found = DTOProperty(DTOType, PocoType.Name.Substring(0, length) + Name);
                }
            }
            return found != null && found.CanRead && found.GetIndexParameters().Length == 0 ? found : null;
        }

        /// <summary>
        /// The DTO property of the name, case ignored; where a DTO holds two names that differ only
        /// in case (VoucherDetailSlno and VoucherDetailSlNo), the one of the name as written, else the first.
        /// </summary>
        static PropertyInfo DTOProperty(Type DTOType, string Name)
        {
            try
            {
                return DTOType.GetProperty(Name, Public | BindingFlags.IgnoreCase);
            }
            catch (AmbiguousMatchException)
            {
                return DTOType.GetProperty(Name, Public) ?? DTOType.GetProperties(Public).First(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase));
            }
        }

        static bool TryReadForDTo(object Poco, Type PocoType, string Name, out object Value)
        {
            if (TryRead(Poco, PocoType, Name, out Value))
            {
                return true;
            }
            string className = PocoType.Name;
            for (int length = className.Length; length > 0; length--)
            {
                if ((length == className.Length || char.IsUpper(className[length])) && Name.Length > length
                    && Name.StartsWith(className.Substring(0, length), StringComparison.OrdinalIgnoreCase)
                    && TryRead(Poco, PocoType, Name.Substring(length), out Value, length == className.Length))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The value of the source property Name (case ignored), else of the property that ends Name
        /// on the source reference whose name begins it. A reference that is null, or can no longer
        /// be loaded, gives null.
        /// </summary>
        static bool TryRead(object Source, Type SourceType, string Name, out object Value, bool References = true)
        {
            Value = null;
            PropertyInfo direct = SourceType.GetProperty(Name, Public | BindingFlags.IgnoreCase);
            if (direct != null && direct.CanRead && direct.GetIndexParameters().Length == 0)
            {
                Value = ReadValue(Source, direct);
                return true;
            }
            if (!References)
            {
                return false;
            }
            foreach (PropertyInfo reference in SourceType.GetProperties(Public).OrderByDescending(p => p.Name.Length))
            {
                if (Name.Length > reference.Name.Length && Name.StartsWith(reference.Name, StringComparison.OrdinalIgnoreCase)
                    && !IsSimple(reference.PropertyType) && ElementType(reference.PropertyType) == null && reference.GetIndexParameters().Length == 0)
                {
                    object nested = ReadValue(Source, reference);
                    if (nested == null)
                    {
                        if (reference.PropertyType.GetProperty(Name.Substring(reference.Name.Length), Public | BindingFlags.IgnoreCase) != null)
                        {
                            return true;
                        }
                        continue;
                    }
                    if (TryRead(nested, NHibernateProxyHelper.GetClassWithoutInitializingProxy(nested), Name.Substring(reference.Name.Length), out Value))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        static object ReadValue(object Source, PropertyInfo Property)
        {
            try
            {
                object value = Property.GetValue(Source);
                if (value is IEnumerable && !(value is string) && !NHibernateUtil.IsInitialized(value))
                {
                    NHibernateUtil.Initialize(value);
                }
                return value;
            }
            catch (TargetInvocationException ex) when (ex.InnerException is LazyInitializationException || ex.InnerException is ObjectNotFoundException)
            {
                return null;
            }
            catch (LazyInitializationException)
            {
                return null;
            }
            catch (ObjectNotFoundException)
            {
                return null;
            }
        }

        static void Assign(object Target, PropertyInfo Property, object Value)
        {
            object converted;
            if (Value == null)
            {
                if (!Property.PropertyType.IsValueType || Nullable.GetUnderlyingType(Property.PropertyType) != null)
                {
                    Property.SetValue(Target, null);
                }
            }
            else if (Property.PropertyType.IsInstanceOfType(Value))
            {
                Property.SetValue(Target, Value);
            }
            else if (TryConvert(Value, Property.PropertyType, out converted))
            {
                Property.SetValue(Target, converted);
            }
        }

        static bool TryConvert(object Value, Type Type, out object Converted)
        {
            Converted = null;
            Type target = Nullable.GetUnderlyingType(Type) ?? Type;
            try
            {
                if (target.IsEnum)
                {
                    Converted = Enum.ToObject(target, Convert.ChangeType(Value, Enum.GetUnderlyingType(target), CultureInfo.InvariantCulture));
                    return true;
                }
                if (Value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
                {
                    Converted = Convert.ChangeType(Value, target, CultureInfo.InvariantCulture);
                    return true;
                }
            }
            catch (FormatException)
            {
            }
            catch (InvalidCastException)
            {
            }
            catch (OverflowException)
            {
            }
            return false;
        }

        static bool IsSimple(Type Type)
        {
            Type type = Nullable.GetUnderlyingType(Type) ?? Type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid) || type == typeof(TimeSpan) || type == typeof(object);
        }

        /// <summary>
        /// The element type of a list, array or collection type; null for other types.
        /// </summary>
        static Type ElementType(Type Type)
        {
            if (Type == typeof(string))
            {
                return null;
            }
            if (Type.IsArray)
            {
                return Type.GetElementType();
            }
            Type enumerable = Type.IsGenericType && Type.GetGenericTypeDefinition() == typeof(IEnumerable<>)
                ? Type : Type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return enumerable == null ? null : enumerable.GetGenericArguments()[0];
        }

        static Array ToArray(IList List, Type Element)
        {
            Array array = Array.CreateInstance(Element, List.Count);
            List.CopyTo(array, 0);
            return array;
        }

        /// <summary>
        /// The type of that full name, looked up in the assembly named, else in every loaded
        /// assembly.
        /// </summary>
        public Type CreateInstance(string TypeName, string AssemblyName)
        {
            Type type = Type.GetType(TypeName + ", " + AssemblyName, false)
                ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(TypeName, false)).FirstOrDefault(t => t != null);
            if (type == null)
            {
                throw new TypeLoadException("No type " + TypeName + " is loaded.");
            }
            return type;
        }
        #endregion
    }
}
