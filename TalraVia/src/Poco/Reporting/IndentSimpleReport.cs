/*
 * Holds the minimum header data of an indent for reporting, used as
 * IndentDetailSimpleReport.Indent: id, indent number and date, and reference number and date. Each
 * property stores and returns its field unchanged. Unset strings read as null and unset dates as
 * DateTime.MinValue.
 */
using System;

using Evrenia.AccountsDAL.Poco.Reporting;

namespace TalraVia.Poco.Reporting
{
    [Serializable()]
    public class IndentSimpleReport
    {

        #region Private Variables

        private int id;
        private DateTime indentdate;
        private string indentnumber;
        private DateTime referencedate;
        private string referencenumber;
        #endregion

        #region Public Proprties

        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual DateTime IndentDate
        {
            get { return indentdate; }
            set { indentdate = value; }
        }

        public virtual string IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }

        /// <summary>
        /// The reference date and number are independent fields, so either can be set without the
        /// other.
        /// </summary>
        public virtual DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

        public virtual string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }
        #endregion
    }
}
