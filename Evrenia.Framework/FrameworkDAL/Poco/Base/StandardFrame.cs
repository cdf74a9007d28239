/*
 * Carries the audit columns that plain master records share: who created the row and who last
 * changed it, when each happened, and the row's source type.
 */
using System;

namespace Evrenia.FrameworkDAL.Poco.Base
{
    /// <summary>
    /// The base of plain master Pocos.
    /// </summary>
    [Serializable]
    public class StandardFrame
    {
        #region Private Variables

        /// <summary>
        /// Both user ids read 0 until assigned.
        /// </summary>
        private int createdbyid;
        /// <summary>
        /// Not nullable, so an unset time reads DateTime.MinValue, not null.
        /// </summary>
        private DateTime createdon;
        private int modifiedbyid;
        private DateTime modifiedon;
        private byte sourcetype;
        #endregion

        #region Public Properties

        public virtual int CreatedById { get { return createdbyid; } set { createdbyid = value; } }
        public virtual DateTime CreatedOn { get { return createdon; } set { createdon = value; } }
        public virtual int ModifiedById { get { return modifiedbyid; } set { modifiedbyid = value; } }
        public virtual DateTime ModifiedOn { get { return modifiedon; } set { modifiedon = value; } }
        /// <summary>Where the row came from (LoginDTO.SourceType of the saving session).</summary>
        public virtual byte SourceType { get { return sourcetype; } set { sourcetype = value; } }
        #endregion
    }
}
