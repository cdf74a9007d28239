/*
 * Holds a trading party as a plain serializable object: its id, code, name, short name, currency
 * and two account references. It has no logic of its own, so each property only reads or writes
 * its backing field.
 */
using System;
using Evrenia.AdminDAL.Poco;

namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// A trading party (customer, supplier, agent, transporter) kept by accounts, with the ledger account it posts to (AccountLink) and its control account.
    /// </summary>
    [Serializable]
    public class Party
    {
        #region "Class Variables"

        private int id;
        private string code;
        private string name;
        private Account accountlink;
        private Account controlaccount;
        private Currency currency;

        private string shortname;
        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Code { get { return code; } set { this.code = value; } }
        public virtual string Name { get { return name; } set { this.name = value; } }
        /// <summary>
        /// Nothing here ties AccountLink to ControlAccount or checks either for null, so any rule
        /// between the two accounts is left to the code that sets them.
        /// </summary>
        public virtual Account AccountLink { get { return accountlink; } set { this.accountlink = value; } }
        public virtual Account ControlAccount { get { return controlaccount; } set { this.controlaccount = value; } }
        public virtual Currency Currency { get { return currency; } set { this.currency = value; } }

        public virtual string ShortName { get { return shortname; } set { shortname = value; } }
        #endregion
    }
}
