/*
 * Stores one effective date range of a TaxTable, numbered by SlNo. Both dates default to
 * DateTime.MinValue when unset. Nothing here checks that WithEffectFrom precedes WithEffectTo or
 * that ranges of the same table do not overlap.
 */
using System;

namespace TalraVia.Poco
{
    [Serializable]
    public class TaxTablePeriod
    {   
        #region "Class Variables"

        private int id;
        private TaxTable taxtable;
        private short slno;
        private DateTime witheffectfrom;
        private DateTime witheffectto;

        #endregion

        #region "BeforeLoad with Parameters"

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual TaxTable TaxTable { get { return taxtable; } set { this.taxtable = value; } }
        public virtual short SlNo { get { return slno; } set { this.slno = value; } }
        public virtual DateTime WithEffectFrom { get { return witheffectfrom; } set { this.witheffectfrom = value; } }
        public virtual DateTime WithEffectTo { get { return witheffectto; } set { this.witheffectto = value; } }

        #endregion      
    }
}
