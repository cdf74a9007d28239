/*
 * Holds a payment term master and its instalment lines: the term keeps an IList of
 * PaymentTermDetail beside its id, code, name and remarks, and every accessor only stores or
 * returns its field.
 */
using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// A payment term master; its lines (PaymentTermDetail) split the payment into instalments.
    /// </summary>
    [Serializable]
    public class PaymentTerm : GB4Master
    {
        #region Variables

        private int id;
        private string code;
        private string name;
        /// <summary>
        /// Null until set; remarks take any text with no length check here.
        /// </summary>
        private string remarks;
        /// <summary>
        /// Null until assigned, so code reading the instalments must handle a term with no list.
        /// </summary>
        private IList<PaymentTermDetail> paymenttermdetailarray;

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

        public virtual string Remarks
        {
            get { return remarks; }
            set { this.remarks = value; }
        }

        /// <summary>
        /// Keeps the assigned list itself, not a copy; changing that list afterwards changes the
        /// term's instalments too.
        /// </summary>
        public virtual IList<PaymentTermDetail> PaymentTermDetailArray
        {
            get { return paymenttermdetailarray; }
            set { this.paymenttermdetailarray = value; }
        }
        #endregion
    }
}
