/*
 * Groups terms under a name through TermsSetDetailArray, where each TermsSetDetail row points at a
 * Terms entry. The sales and purchase applicability fields are bytes rather than bools, so values
 * other than 0 and 1 can be stored. What such values mean is up to the caller.
 */
using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    public class TermsSet : GB4Master
    {
        #region "Class Variables"

        private int id;
        private string name;
        private byte type;
        private byte issalesapplicable;
        private byte ispurchaseapplicable;
        /// <summary>
        /// This list is null until one is assigned.
        /// </summary>
        private IList<TermsSetDetail> termssetdetailarray;

        #endregion

        #region "BeforeLoad with Parameters"

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Name { get { return name; } set { this.name = value; } }
        public virtual byte Type { get { return type; } set { this.type = value; } }
        public virtual byte IsSalesApplicable { get { return issalesapplicable; } set { this.issalesapplicable = value; } }
        public virtual byte IsPurchaseApplicable { get { return ispurchaseapplicable; } set { this.ispurchaseapplicable = value; } }
        public virtual IList<TermsSetDetail> TermsSetDetailArray { get { return termssetdetailarray; } set { this.termssetdetailarray = value; } }

        #endregion      
    }
}
