/*
 * Defines a coded, named tax table that owns two child lists: TaxTablePeriodArray for its
 * WithEffectFrom/WithEffectTo ranges and TaxTableDetailArray for rows tied to transaction types.
 * It is marked [Serializable]. Each child keeps a TaxTable back reference that is set alongside
 * the list.
 */
using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    [Serializable]
    public class TaxTable : GB4Master
    {
        #region "Class Variables"

        private int id;
        private string code;
        private string name;
        /// <summary>
        /// The field names are singular while the properties end in Array. Both hold lists that are
        /// null until assigned.
        /// </summary>
        private IList<TaxTablePeriod> taxtableperiod;
        private IList<TaxTableDetail> taxtabledetail;

        #endregion

        #region "BeforeLoad with Parameters"

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Code { get { return code; } set { this.code = value; } }
        public virtual string Name { get { return name; } set { this.name = value; } }
        public virtual IList<TaxTablePeriod> TaxTablePeriodArray { get { return taxtableperiod; } set { this.taxtableperiod = value; } }
        public virtual IList<TaxTableDetail> TaxTableDetailArray { get { return taxtabledetail; } set { this.taxtabledetail = value; } }

        #endregion  
    }
}
