namespace Evrenia.AdminDAL.DTO.CheckingSetting
{
    /// <summary>
    /// One check set up for a business transaction class/type (TCHECKINGSETTINGDETAIL with the code of its MCHECKING).
    /// </summary>
    public class CheckingSettingDetailDTO
    {
        #region Private Variables

        private int checkingsettingid;
        private int checkingid;
        private string checkingcode;
        private int checkingsettingdetailtype;
        #endregion

        #region Public Properties

        public int CheckingSettingId { get { return checkingsettingid; } set { checkingsettingid = value; } }
        public int CheckingId { get { return checkingid; } set { checkingid = value; } }
        public string CheckingCode { get { return checkingcode; } set { checkingcode = value; } }
        /// <summary>TCHECKINGSETTINGDETAIL.CHECKINGTYPE: how strictly the check applies.</summary>
        public int CheckingSettingDetailType { get { return checkingsettingdetailtype; } set { checkingsettingdetailtype = value; } }
        #endregion
    }
}
