/*
 * Keeps add-on field values both as a JSON string and as a dictionary. Setting FeAddon parses its
 * JSON into the dictionary. Reading Attributes serializes the dictionary back into GetAddon and
 * returns a dynamic wrapper over it, so GetAddon reflects the dictionary only after Attributes has
 * been read.
 */
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.Poco.AddonFields;
using System.Collections;
using System.Collections.Generic;
using System;

namespace TalraVia.Poco
{
    public class DutyTableDetailAddOn
    {
        private System.Int32 id;
        private System.String feaddon;
        private System.String getaddon;

        private ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();

        private IDictionary attributes = new Hashtable();
        public virtual System.Int32 Id
        {
            get { return this.id; }
            set { this.id = value; }

        }
        public virtual System.String FeAddon
        {
            get { return this.feaddon; }
            set
            {
                this.feaddon = value;
                // A null value leaves the previous dictionary in place, which is the initial empty
                // Hashtable if no JSON was parsed before.
                if (this.feaddon != null)
                {
                    this.attributes = Common.JsonDeserializerString<Dictionary<object, object>>(this.feaddon);
                };
            }
        }

        public virtual System.String GetAddon
        {
            get { return this.getaddon; }
            set { this.getaddon = value; }
        }

        public virtual Object Attributes
        {
            get
            {
                // Every read serializes the dictionary again and overwrites getaddon, replacing
                // any value that was assigned through the GetAddon setter.
                this.getaddon = Common.SerializeJosn(attributes);
                return new HashtableDynamicObject(attributes);
            }
        }

        public DutyTableDetailAddOn() : base() { }
    }

}
