/*
 * Gives reports a flat view of an account: its id, code, name and type.
 */
using System;

namespace Evrenia.AccountsDAL.Poco.Reporting
{
    /// <summary>
    /// Read-only view of a ledger account for reports.
    /// </summary>
    [Serializable]
    public class AccountReport
    {
        #region "Class Variables"

        private int id;
        private string code;
        private string name;
        /// <summary>
        /// Type is an int here but a byte on Account; the AccountType codes 0 to 2 fit either way,
        /// so mapping from Account widens without loss.
        /// </summary>
        private int type;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Code { get { return code; } set { this.code = value; } }
        public virtual string Name { get { return name; } set { this.name = value; } }
        public virtual int Type { get { return type; } set { this.type = value; } }

        #endregion
    }
}
