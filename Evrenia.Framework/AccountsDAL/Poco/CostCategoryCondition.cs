using System;

namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// A condition that ties a cost category to an account group: lines of the group's accounts are then allocated by that category.
    /// </summary>
    [Serializable]
    public class CostCategoryCondition
    {
        #region "Class Variables"

        private int id;
        private AccountGroup accountgroup;
        private CostCategory costcategory;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual AccountGroup AccountGroup { get { return accountgroup; } set { this.accountgroup = value; } }
        public virtual CostCategory CostCategory { get { return costcategory; } set { this.costcategory = value; } }

        #endregion
    }
}
