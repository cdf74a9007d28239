// Stand-in for the Omu.ValueInjecter package, which NuGet does not serve here.
// Only what the MM code calls: target.InjectFrom(source) copies every readable property of the
// source to the writable property of the same name and a compatible type on the target, and
// returns the target (as the package does, typed object).
// PropertyInfosStorage.GetProps(obj) and DescriptorTools.GetByName(props, name) look a property up by name.
using System;
using System.Reflection;

namespace Omu.ValueInjecter
{
    /// <summary>Copies same-named properties from one object to another.</summary>
    public static class ObjectExtensions
    {
        public static object InjectFrom(this object target, object source)
        {
            if (target == null || source == null)
                return target;
            foreach (PropertyInfo from in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!from.CanRead || from.GetIndexParameters().Length > 0)
                    continue;
                PropertyInfo to = Array.Find(target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance), p => p.Name == from.Name);
                if (to == null || !to.CanWrite || to.GetIndexParameters().Length > 0
                    || !to.PropertyType.IsAssignableFrom(from.PropertyType))
                    continue;
                to.SetValue(target, from.GetValue(source, null), null);
            }
            return target;
        }
    }

    /// <summary>Reads the public instance properties of an object.</summary>
    public static class PropertyInfosStorage
    {
        public static PropertyInfo[] GetProps(object source)
        {
            return source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
        }
    }

    /// <summary>Finds a property by name in a property list.</summary>
    public static class DescriptorTools
    {
        public static PropertyInfo GetByName(PropertyInfo[] props, string name)
        {
            return Array.Find(props, p => p.Name == name);
        }
    }
}
