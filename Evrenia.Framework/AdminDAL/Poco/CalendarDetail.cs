/*
 * Holds one dated entry of a calendar, linked to its Calendar object and numbered by a serial
 * number.
 */
using System;

namespace Evrenia.AdminDAL.Poco
{
    /// <summary>
    /// One day or slot of a working calendar.
    /// </summary>
    [Serializable]
    public class CalendarDetail
    {
        #region Private Variables

        private int id;
        /// <summary>
        /// Held as an object, so serializing a detail also serializes its calendar; that works only
        /// because Calendar is itself marked Serializable.
        /// </summary>
        private Calendar calendar;
        private int slNo;
        private DateTime date;
        /// <summary>
        /// Day is stored as text beside Date, and nothing here keeps the two in agreement.
        /// </summary>
        private string day;
        private byte type;
        private string particulars;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        public virtual Calendar Calendar { get { return calendar; } set { calendar = value; } }
        public virtual int SlNo { get { return slNo; } set { slNo = value; } }
        public virtual DateTime Date { get { return date; } set { date = value; } }
        public virtual string Day { get { return day; } set { day = value; } }
        public virtual byte Type { get { return type; } set { type = value; } }
        public virtual string Particulars { get { return particulars; } set { particulars = value; } }
        #endregion
    }
}
