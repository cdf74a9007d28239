/*
 * Holds a user of the system as an Id, a Code, a Name and a primary mail address, plus three work
 * settings kept as ids; each property is a virtual pass-through to its field.
 */
using System;

namespace Evrenia.FrameworkDAL.Poco.User
{
    /// <summary>
    /// A user of the system.
    /// </summary>
    [Serializable]
    public class User
    {
        #region Fields
        private int id;
        private string code;
        private string name;
        private string primaryMail;
        /// <summary>
        /// The work ids are plain ints, not object links, so they are 0 when never set and nothing
        /// here checks that they name an existing row.
        /// </summary>
        private int workOuId;
        private int workPeriodId;
        private int workPartyBranchId;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        public virtual string PrimaryMail { get { return primaryMail; } set { primaryMail = value; } }
        public virtual int WorkOuId { get { return workOuId; } set { workOuId = value; } }
        public virtual int WorkPeriodId { get { return workPeriodId; } set { workPeriodId = value; } }
        public virtual int WorkPartyBranchId { get { return workPartyBranchId; } set { workPartyBranchId = value; } }
        #endregion
    }
}
