/*
 * Holds one row of a TaxTable that ties a TransactionType to a serial number. It also carries a
 * list of TaxTableDetailAddon entries, which hold JSON-backed extra attributes. The back
 * reference, the transaction type and the addon list are all null until set, and the class is
 * marked [Serializable].
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Poco.AddonFields;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.Poco
{
    [Serializable]
    public class TaxTableDetail
    {   
        #region "Class Variables"

        private int id;
        private TaxTable taxtable;
        private short slno;
        private TransactionType transactiontype;
        private IList<TaxTableDetailAddon> taxtabledetailaddon;

        #endregion

        #region "BeforeLoad with Parameters"

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual TaxTable TaxTable { get { return taxtable; } set { this.taxtable = value; } }
        public virtual short SlNo { get { return slno; } set { this.slno = value; } }
        public virtual TransactionType TransactionType { get { return transactiontype; } set { this.transactiontype = value; } }
        public virtual IList<TaxTableDetailAddon> TaxTableDetailAddon { get { return taxtabledetailaddon; } set { this.taxtabledetailaddon = value; } }

        #endregion  
    }
}
