/*
 * Describes a cost category by id, code and name and ties it to one CostCenterType, the same type
 * each CostCenter refers to, so categories and centres meet through that shared type.
 * CostCategoryCondition then links a category to an account group.
 */
using System;

namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// A category that groups cost centres.
    /// </summary>
    [Serializable]
    public class CostCategory
    {
        #region "Class Variables"

        private int id;
        private string code;
        private string name;
        private CostCenterType costcategorycostcentertype;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Code { get { return code; } set { this.code = value; } }
        public virtual string Name { get { return name; } set { this.name = value; } }
        /// <summary>The cost centre type the category belongs to.</summary>
        public virtual CostCenterType CostCategoryCostCenterType { get { return costcategorycostcentertype; } set { this.costcategorycostcentertype = value; } }

        #endregion
    }
}
