using System;
using System.Collections;
using System.Dynamic;

namespace Evrenia.FrameworkDAL.Poco.AddonFields
{
    /// <summary>
    /// Shows the add-on fields of a record, kept in a dictionary, as dynamic members: reading a
    /// member gives the value under its name (null where there is none), writing one sets it. The
    /// dictionary is not copied, so changes go both ways.
    /// </summary>
    [Serializable]
    public class HashtableDynamicObject : DynamicObject
    {
        readonly IDictionary dictionary;

        public HashtableDynamicObject(IDictionary Dictionary)
        {
            dictionary = Dictionary ?? new Hashtable();
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = dictionary.Contains(binder.Name) ? dictionary[binder.Name] : null;
            return true;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            dictionary[binder.Name] = value;
            return true;
        }

        public override System.Collections.Generic.IEnumerable<string> GetDynamicMemberNames()
        {
            foreach (object key in dictionary.Keys)
            {
                yield return Convert.ToString(key);
            }
        }
    }
}
