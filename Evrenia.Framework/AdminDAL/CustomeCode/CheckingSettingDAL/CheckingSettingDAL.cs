/*
 * Lists the checks attached to checking settings, one row per detail line, by joining the setting
 * header, its detail lines and the check master and filtering by the caller's criteria. The
 * connection is opened per call and closed in the finally block.
 */
using System;
using System.Collections.Generic;
using Evrenia.AdminDAL.DTO.CheckingSetting;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.AdminDAL.CustomeCode.CheckingSettingDAL
{
    /// <summary>
    /// Reads the checks set up for business transaction types (TCHECKINGSETTING, TCHECKINGSETTINGDETAIL, MCHECKING).
    /// </summary>
    public class CheckingSettingDAL : ICheckingSettingDAL
    {
        /// <summary>
        /// Criteria field names and the columns they filter.
        /// </summary>
        static readonly string[,] CriteriaColumns = new string[,] {
            { "BIZTransactionClassId", "int", "a.BIZTRANSACTIONCLASSID" }, { "BIZTransactionTypeId", "int", "a.BIZTRANSACTIONTYPEID" },
            { "CheckingCode", "string", "c.CHECKINGCODE" } };

        public List<CheckingSettingDetailDTO> GetCheckingSettingDetail(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            try
            {
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                // This is an implicit inner join, so a setting with no detail lines, or a detail
                // whose check is missing from MCHECKING, contributes no rows. The criteria columns
                // carry the a. and c. aliases used here: class and type filter the setting header,
                // and CheckingCode filters the check master.
                return GenericDAL.ExceuteSelectQueryParameter<CheckingSettingDetailDTO>(@"SELECT a.CHECKINGSETTINGID AS CheckingSettingId,
                    b.CHECKINGID AS CheckingId, c.CHECKINGCODE AS CheckingCode, b.CHECKINGTYPE AS CheckingSettingDetailType
                    FROM TCHECKINGSETTING a, TCHECKINGSETTINGDETAIL b, MCHECKING c
                    WHERE a.CHECKINGSETTINGID = b.CHECKINGSETTINGID AND b.CHECKINGID = c.CHECKINGID", CriteriaDTO, CriteriaColumns, LoginDTO,
                    -1, -1, null, "b.CHECKINGID");
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (GenericDAL != null)
                {
                    GenericDAL.CloseConnection();
                }
            }
        }
    }
}
