/*
 * Gives reports a party with its code, name and short name, plus the AccountReport of its linked
 * ledger account. PartyBranchReport points here, forming the chain from branch to party to
 * account.
 */
using System;

namespace Evrenia.AccountsDAL.Poco.Reporting
{
    /// <summary>
    /// Read-only view of a party for reports.
    /// </summary>
    [Serializable]
    public class PartyReport
    {
        #region "Class Variables"

        private int id;
        private string code;
        private string name;
        private string shortname;
        /// <summary>
        /// Null unless assigned, so report code should check AccountLink before reading its fields.
        /// </summary>
        private AccountReport accountlink;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Code { get { return code; } set { this.code = value; } }
        public virtual string Name { get { return name; } set { this.name = value; } }
        public virtual string ShortName { get { return shortname; } set { this.shortname = value; } }
        public virtual AccountReport AccountLink { get { return accountlink; } set { this.accountlink = value; } }

        #endregion
    }
}
