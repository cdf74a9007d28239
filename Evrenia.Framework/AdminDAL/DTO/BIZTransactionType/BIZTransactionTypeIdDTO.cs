using System;

namespace Evrenia.AdminDAL.DTO.BIZTransactionType
{
    /// <summary>
    /// Id of one transaction type allowed by a selection.
    /// </summary>
    public class BIZTransactionTypeIdDTO
    {
        #region Private Variables

        private int biztransactiontypeid;
        #endregion

        #region Public Properties

        public int BizTransactionTypeId { get { return biztransactiontypeid; } set { biztransactiontypeid = value; } }
        #endregion
    }
}
