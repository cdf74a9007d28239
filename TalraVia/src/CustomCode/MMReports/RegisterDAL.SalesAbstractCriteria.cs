/*
 * Adds filter criteria to the SQL text of several sales register reports. Each method pairs
 * criteria keys with column references, passes them with the query, the CriteriaDTO and the
 * LoginDTO to the shared ApplyCriteria helper, and returns the string it gives back. Every call
 * creates its own helper, so no state is shared and the methods can be called in any order.
 */
using System;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace TalraVia.CustomCode.MMReports
{
     public partial class RegisterDAL : IRegisterDAL
    {

         #region Register 

         /// <summary>
         /// When CriteriaDTO is null the incoming sql is returned unchanged. Otherwise the result
         /// is whatever ApplyCriteria returns for the mapping below.
         /// </summary>
         public string ApplySalesAbstractMOD(string sql, CriteriaDTO CriteriaDTO , LoginDTO LoginDTO)
         {
             ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
             try
             {
                 if (CriteriaDTO != null)
                 {
                     // Each row pairs a criteria key with the column it is matched against, so the
                     // aliases a and b must exist in the incoming sql. PeriodFromDate and
                     // PeriodToDate both map to a.documentdate, so both bounds act on that one
                     // column. BIZTransactionTypeId is read from a, while the class, subclass and
                     // transaction ids come from b.
                     string[,] sCommonCriteria = { {"BIZTransactionClassId", "b.BIZTransactionClassId"},{"PeriodFromDate", "a.documentdate"},{"OUId", "a.ouid"},{"PeriodToDate", "a.documentdate"},{"PartyId", "a.PartyId"},{"BIZTransactionTypeId", "a.BIZTransactionTypeId"},{"BIZTransactionSubClassId", "b.BIZTransactionSubClassId"},{"BIZTransactionId", "b.BIZTransactionId"} };
                     sql = iCommonFunctionFrameDAL.ApplyCriteria(sql, sCommonCriteria, CriteriaDTO, LoginDTO);
                 }

                 return sql;
             }
             catch (Exception ex)
             {
                 // Any exception from ApplyCriteria reaches the caller; nothing here logs or
                 // swallows it.
                 throw ex;
             }
             finally
             {
                 iCommonFunctionFrameDAL = null;
             }
         }

          /// <summary>
          /// Uses the same eight-pair table as ApplySalesAbstractMOD, so a change to one table has
          /// to be copied to the others to keep these reports filtering alike.
          /// </summary>
          public string ApplySalesAbstractAccount(string sql, CriteriaDTO CriteriaDTO , LoginDTO LoginDTO)
         {
             ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
             try
             {
                 if (CriteriaDTO != null)
                 {
                     string[,] sCommonCriteria = { {"BIZTransactionClassId", "b.BIZTransactionClassId"},{"PeriodFromDate", "a.documentdate"},{"OUId", "a.ouid"},{"PeriodToDate", "a.documentdate"},{"PartyId", "a.PartyId"},{"BIZTransactionTypeId", "a.BIZTransactionTypeId"},{"BIZTransactionSubClassId", "b.BIZTransactionSubClassId"},{"BIZTransactionId", "b.BIZTransactionId"} };
                     sql = iCommonFunctionFrameDAL.ApplyCriteria(sql, sCommonCriteria, CriteriaDTO, LoginDTO);
                 }

                 return sql;
             }
             catch (Exception ex)
             {
                 throw ex;
             }
             finally
             {
                 iCommonFunctionFrameDAL = null;
             }
         }

          /// <summary>
          /// Also identical to the MOD and Account mappings; only the caller's sql differs.
          /// </summary>
          public string ApplySalesAbstractTaxType(string sql, CriteriaDTO CriteriaDTO , LoginDTO LoginDTO)
         {
             ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
             try
             {
                 if (CriteriaDTO != null)
                 {
                     string[,] sCommonCriteria = { {"BIZTransactionClassId", "b.BIZTransactionClassId"},{"PeriodFromDate", "a.documentdate"},{"OUId", "a.ouid"},{"PeriodToDate", "a.documentdate"},{"PartyId", "a.PartyId"},{"BIZTransactionTypeId", "a.BIZTransactionTypeId"},{"BIZTransactionSubClassId", "b.BIZTransactionSubClassId"},{"BIZTransactionId", "b.BIZTransactionId"} };
                     sql = iCommonFunctionFrameDAL.ApplyCriteria(sql, sCommonCriteria, CriteriaDTO, LoginDTO);
                 }

                 return sql;
             }
             catch (Exception ex)
             {
                 throw ex;
             }
             finally
             {
                 iCommonFunctionFrameDAL = null;
             }
         }

          public string ApplySalesAbstractStock(string sql, CriteriaDTO CriteriaDTO , LoginDTO LoginDTO)
         {
             ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
             try
             {
                 if (CriteriaDTO != null)
                 {
                     // Only OUId is mapped, against alias im, so the query passed in must use im.
                     // Other criteria keys have no column in this table.
                     string[,] sCommonCriteria = { { "OUId", "im.ouid" } };
                     sql = iCommonFunctionFrameDAL.ApplyCriteria(sql, sCommonCriteria, CriteriaDTO, LoginDTO);
                 }

                 return sql;
             }
             catch (Exception ex)
             {
                 throw ex;
             }
             finally
             {
                 iCommonFunctionFrameDAL = null;
             }
         }

          public string ApplySalesBillDetails(string sql, CriteriaDTO CriteriaDTO , LoginDTO LoginDTO)
         {
             ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
             try
             {
                 if (CriteriaDTO != null)
                 {
                     // Four pairs only. BIZTransactionClassId comes from a here, not b, and both
                     // period bounds come from b.documentdate instead of a. The sql given to this
                     // method must use aliases that match this layout.
                     string[,] sCommonCriteria = { {"BIZTransactionClassId", "a.BIZTransactionClassId"},{"PeriodFromDate", "b.documentdate"},{"OUId", "a.ouid"},{"PeriodToDate", "b.documentdate"} };
                     sql = iCommonFunctionFrameDAL.ApplyCriteria(sql, sCommonCriteria, CriteriaDTO, LoginDTO);
                 }

                 return sql;
             }
             catch (Exception ex)
             {
                 throw ex;
             }
             finally
             {
                 iCommonFunctionFrameDAL = null;
             }
         }

        #endregion

    }
}
