/*
 * Carries a process group document's id, number and date for reports, along with the number and
 * date of its reference. It is a serializable holder in which each property passes straight
 * through to its field.
 */
using System;

namespace TalraVia.Poco.Reporting
{
    /// <summary>
    /// A process group document for reports: its number and date and the reference it was raised against.
    /// </summary>
    [Serializable]
    public class ProcessGroupReport
    {
        #region Private Variables

        private int id;
        private string number;
        /// <summary>
        /// Both dates are DateTime values and cannot be null, so an unset date reads as
        /// DateTime.MinValue, and a report cannot tell a missing date from that value.
        /// </summary>
        private DateTime date;
        /// <summary>
        /// The reference number is kept apart from the reference date, so either one can be set
        /// without the other, and neither is checked.
        /// </summary>
        private string referencenumber;
        private DateTime referencedate;

        #endregion

        #region Public Properties

        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual string Number
        {
            get { return number; }
            set { number = value; }
        }

        public virtual DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        public virtual string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        public virtual DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }
        #endregion
    }
}
