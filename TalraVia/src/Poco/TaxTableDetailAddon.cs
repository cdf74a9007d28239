/*
 * Keeps a JSON object of extra attributes in a dictionary. Assigning FeAddon parses its text into
 * that dictionary, and reading Attributes exposes the dictionary as a dynamic object.
 */
using System.Collections.Generic;
using System.Collections;
using Evrenia.FrameworkDAL.Poco.AddonFields;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.Poco
{
    public class TaxTableDetailAddon
    {
        #region "Class Variables"
        private int id; 
        private string feaddon;
        private string getaddon;
        ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();

        #endregion

        #region "BeforeLoad with Parameters"

        #endregion

        #region "Addon props"
        /// <summary>
        /// Starts as an empty Hashtable, so Attributes can be read before FeAddon is ever set.
        /// </summary>
        IDictionary attributes = new Hashtable();
        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        /// <summary>
        /// A null value leaves the previous dictionary in place, so setting FeAddon to null does
        /// not clear Attributes.
        /// </summary>
        public virtual string FeAddon { get { return feaddon; } set { this.feaddon = value; if (value!=null) { this.attributes = Common.JsonDeserializerString<Dictionary<object, object>>(this.feaddon); } } }
        public virtual string GetAddon { get { return getaddon; } set { this.getaddon = value; } }
        /// <summary>
        /// Reading this property first writes the dictionary back as JSON into getaddon. GetAddon
        /// therefore reflects the attributes only after Attributes has been read at least once.
        /// </summary>
        public virtual object Attributes { get { this.getaddon = Common.SerializeJosn(this.attributes); return new HashtableDynamicObject(attributes); } }

        #endregion  
    }
}
