/*
 * Holds the header values of a report, an id, a date, a number and a reference number and date,
 * each kept in a private field and read or written only through a public property.
 */
using System;

namespace TalraVia.Poco.Reporting
{
    public class MMHeadSimpleReport
    {
        #region Variables
        /// <summary>
        /// Until a setter runs, id is 0, both dates are DateTime.MinValue and both strings are
        /// null.
        /// </summary>
        private int id;
        private DateTime date;
        private string number;
        private string referencenumber;
        private DateTime referencedate;
        #endregion

        #region Virtual Properties
        /// <summary>
        /// Every property is virtual, so a subclass can override it; here each accessor just passes
        /// the field through, with no check for null or range.
        /// </summary>
        public virtual int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        public virtual DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        }
        public virtual string Number
        {
            get
            {
                return number;
            }
            set
            {
                number = value;
            }
        }
        public virtual string ReferenceNumber
        {
            get
            {
                return referencenumber;
            }
            set
            {
                referencenumber = value;
            }
        }
        /// <summary>
        /// Nothing ties ReferenceDate to Date, so either can be set without the other.
        /// </summary>
        public virtual DateTime ReferenceDate
        {
            get
            {
                return referencedate;
            }
            set
            {
                referencedate = value;
            }
        }
        #endregion
    }
}
