/*
 * Holds one branch of a party as a serializable object with its own id, code, name and short name.
 * Its owning Party, default Address and Currency are object references to types from the admin and
 * framework data layers.
 */
using System;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Address;

namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// One branch (billing or delivery location) of a party, with its default address and currency.
    /// </summary>
    [Serializable]
    public class PartyBranch
    {
        #region "Class Variables"

        private int id;
        private string code;
        private string name;
        /// <summary>
        /// A back-reference to the owning party; it stays null until a caller or mapper assigns it,
        /// so code reading PartyBranchParty must allow for that.
        /// </summary>
        private Party partybranchparty;
        private Address defaultaddress;
        private Currency currency;

        private string shortname;
        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Code { get { return code; } set { this.code = value; } }
        public virtual string Name { get { return name; } set { this.name = value; } }
        public virtual Party PartyBranchParty { get { return partybranchparty; } set { this.partybranchparty = value; } }
        public virtual Address DefaultAddress { get { return defaultaddress; } set { this.defaultaddress = value; } }
        public virtual Currency Currency { get { return currency; } set { this.currency = value; } }

        public virtual string ShortName { get { return shortname; } set { shortname = value; } }
        #endregion
    }
}
