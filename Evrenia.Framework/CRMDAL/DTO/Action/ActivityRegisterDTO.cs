/*
 * Holds one row of the activity register query, which aliases its columns to exactly these
 * property names.
 */
using System;

namespace Evrenia.CRMDAL.DTO.Action
{
    /// <summary>
    /// A row of the activity register: an action, its person and version.
    /// </summary>
    public class ActivityRegisterDTO
    {
        int actionid;
        int personid;
        short tactionversion;
        string tactiontransactionnumber;
        DateTime tactionperiodfrom;
        DateTime tactionperiodto;

        public int ActionId { get { return actionid; } set { actionid = value; } }
        public int PersonId { get { return personid; } set { personid = value; } }
        public short TActionVersion { get { return tactionversion; } set { tactionversion = value; } }
        public string TActionTransactionNumber { get { return tactiontransactionnumber; } set { tactiontransactionnumber = value; } }
        /// <summary>
        /// The entry's own period; the register's day criterion is tested against these two ends.
        /// </summary>
        public DateTime TActionPeriodFrom { get { return tactionperiodfrom; } set { tactionperiodfrom = value; } }
        public DateTime TActionPeriodTo { get { return tactionperiodto; } set { tactionperiodto = value; } }
    }
}
