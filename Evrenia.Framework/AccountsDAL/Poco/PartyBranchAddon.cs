using System;

namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// The add-on fields of a party branch, kept as JSON (Addon).
    /// </summary>
    [Serializable]
    public class PartyBranchAddon
    {
        #region "Class Variables"

        private int id;
        private string addon;
        private string feaddon;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Addon { get { return addon; } set { this.addon = value; } }
        public virtual string FeAddon { get { return feaddon; } set { this.feaddon = value; } }
        /// <summary>The add-on fields as JSON, "{}" where the branch has none.</summary>
        public virtual string GetAddon { get { return string.IsNullOrWhiteSpace(addon) ? "{}" : addon; } }

        #endregion
    }
}
