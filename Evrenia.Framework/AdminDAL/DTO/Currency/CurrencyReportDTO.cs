using System;

namespace Evrenia.AdminDAL.DTO.Currency
{
    /// <summary>
    /// Currency as shown on a printed document.
    /// </summary>
    public class CurrencyReportDTO
    {
        #region Private Variables

        private int id;
        #endregion

        #region Public Properties

        public int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
