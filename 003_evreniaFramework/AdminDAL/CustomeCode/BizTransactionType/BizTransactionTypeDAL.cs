using System;
using System.Collections.Generic;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.AdminDAL.CustomeCode.BizTransactionType
{
    /// <summary>
    /// Reads the settings of the business transaction types (MBIZTRANSACTIONTYPE).
    /// </summary>
    public class BizTransactionTypeDAL : IBizTransactionTypeDAL
    {
        public List<BIZTransactionTypeSelectionDTO> GetBizTransactionTypeSelectionDetails(int BizTransactionTypeId, LoginDTO LoginDTO)
        {
            string Sql = @"SELECT SELECTIONFROMTYPE AS SelectionFromType, SELECTIONCLASSID AS SelectionBizTransactionClassId,
                SELECTIONSUBCLASSID AS SelectionBizTransactionSubClassId, SELECTIONBIZTRANSACTIONID AS SelectionBizTransactionId
                FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = @biztransactiontypeid";
            return Select<BIZTransactionTypeSelectionDTO>(Sql, new string[,] { { "biztransactiontypeid", "int", BizTransactionTypeId.ToString() } }, LoginDTO);
        }

        public List<BIZTransactionTypeIdDTO> GetBizTransactionTypeBasedOnSelection(int BizTransactionClassId, int BizTransactionSubClassId, int BizTransactionId, LoginDTO LoginDTO)
        {
            string Sql = @"SELECT BIZTRANSACTIONTYPEID AS BizTransactionTypeId FROM MBIZTRANSACTIONTYPE
                WHERE (@classid = -1 OR BIZTRANSACTIONCLASSID = @classid)
                AND (@subclassid = -1 OR BIZTRANSACTIONSUBCLASSID = @subclassid)
                AND (@biztransactionid = -1 OR BIZTRANSACTIONID = @biztransactionid)
                ORDER BY BIZTRANSACTIONTYPEID";
            return Select<BIZTransactionTypeIdDTO>(Sql, new string[,] { { "classid", "int", BizTransactionClassId.ToString() },
                { "subclassid", "int", BizTransactionSubClassId.ToString() }, { "biztransactionid", "int", BizTransactionId.ToString() } }, LoginDTO);
        }

        /// <summary>
        /// Runs the query in a session of its own, with the values bound as parameters.
        /// </summary>
        List<T> Select<T>(string Sql, string[,] Parameters, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            try
            {
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                return GenericDAL.ExceuteSelectQueryParameter<T>(Sql, Parameters, LoginDTO);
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
