/*
 * Keeps an item's addon data both as a JSON string and as a dictionary. Setting FeAddon parses the
 * JSON into the dictionary. Reading Attributes serializes the dictionary into GetAddon and returns
 * it wrapped in a HashtableDynamicObject, so GetAddon matches the dictionary only after Attributes
 * has been read.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.Poco.AddonFields;
using System.Collections;

namespace TalraVia.Poco
{
    public class ItemAddon
    {

        ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();

        private int id;

        /// <summary>
        /// This denotes Id of the Item
        /// </summary>
        /// 
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string feaddon;

        /// <summary>
        /// This denotes Addon of the Item
        /// </summary>
        /// 
        public virtual string FeAddon
        {
            get { return feaddon; }
            set
            {
                feaddon = value;
                // A null value stores null but keeps the previous dictionary, so clearing FeAddon
                // does not clear Attributes.
                if (value != null)
                {
                    attributes = Common.JsonDeserializerString<Dictionary<object, object>>(feaddon);
                }
            }
        }

        private string getaddon;

        /// <summary>
        /// This denotes Addon of the Item
        /// </summary>
        /// 
        public virtual string GetAddon
        {
            get { return getaddon; }
            set { getaddon = value; }
        }

        /// <summary>
        /// Starts empty, so Attributes can be read before FeAddon is ever set.
        /// </summary>
        private IDictionary attributes = new Hashtable();
        public virtual object Attributes
        {
            get
            {
                // Reading this property overwrites any value assigned to GetAddon.
                getaddon = Common.SerializeJosn(attributes);
                return new HashtableDynamicObject(attributes);
            }
        }
    }
}
