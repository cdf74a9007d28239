using System;

namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// A plan that spreads income or expense over later periods.
    /// </summary>
    [Serializable]
    public class DeferalPlan
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
