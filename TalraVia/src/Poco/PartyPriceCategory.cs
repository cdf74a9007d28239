/*
 * Holds a party price category together with its detail lines; the category keeps an IList of
 * PartyPriceCategoryDetail and applies no rules of its own, since every accessor only stores or
 * returns its field.
 */
using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// A party price category: per price category, the price lists, payment term and credit a party gets (PartyPriceCategoryDetail).
    /// </summary>
    [Serializable]
    public class PartyPriceCategory : GB4Master
    {
        #region Variables

        private int id;
        private string code;
        private string name;
        /// <summary>
        /// Null until assigned; a category with no detail lines may carry null rather than an empty
        /// list.
        /// </summary>
        private IList<PartyPriceCategoryDetail> partypricecategorydetailarray;

        #endregion

        #region Properties

        public virtual int Id
        {
            get { return id; }
            set { this.id = value; }
        }

        public virtual string Code
        {
            get { return code; }
            set { this.code = value; }
        }

        public virtual string Name
        {
            get { return name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Stores the given list reference itself, so adding or removing through it changes the
        /// same list other holders see.
        /// </summary>
        public virtual IList<PartyPriceCategoryDetail> PartyPriceCategoryDetailArray
        {
            get { return partypricecategorydetailarray; }
            set { this.partypricecategorydetailarray = value; }
        }
        #endregion
    }
}
