namespace TalraVia.CustomCode.MaterialAccount
{
    #region USING DIRECTIVES

    using System.Data.Common;
    using System.Data.SqlClient;

    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Login;
    using TalraVia.DTO.MaterialAccount;

    #endregion

    /// <summary>
    /// Inteface for MaterialAccount Master DAL.
    /// </summary>
    public interface IMaterialAccountDAL
    {
        /// <summary>
        /// Deletes The MaterialAccountDetail
        /// </summary>
        /// <param name="MaterilAccountId">Returns MaterilAccountId.</param>
        string DeleteMaterialAccountDetail(int MaterilAccountId);
    }
}
