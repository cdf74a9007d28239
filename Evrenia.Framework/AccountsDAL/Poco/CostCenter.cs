using System;

namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// A cost centre that expenses and documents are booked against.
    /// </summary>
    [Serializable]
    public class CostCenter
    {
        #region "Class Variables"

        private int id;
        private string code;
        private string name;
        private CostCenterType costcentertype;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Code { get { return code; } set { this.code = value; } }
        public virtual string Name { get { return name; } set { this.name = value; } }
        /// <summary>The type of the cost centre; cost categories are kept per type.</summary>
        public virtual CostCenterType CostCenterType { get { return costcentertype; } set { this.costcentertype = value; } }

        #endregion
    }
}
