/*
 * Filters a query string by turning the fields of a criteria object into conditions on named
 * columns, with one method for duty abstracts and one for GST abstracts. Each method builds a
 * two-column table that pairs a criteria field name with the aliased column it should restrict. It
 * then hands the query, the table, the criteria and the login to ApplyCriteria and returns what
 * that gives back. The two tables list the same twelve field names and differ only in their
 * aliases, so the query passed in must already use those aliases.
 */
using System;
using System.Data.SqlClient;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.CustomCode.DutyTax
{
    public partial class DutyTaxDAL : IDutyTaxDAL
    {

        public string ApplyDutyAbstract(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                // With no criteria the query is returned exactly as it came in, and ApplyCriteria
                // is never called.
                if (CriteriaDTO != null)
                {
                    // Each row holds a criteria field name and then its column. Transaction fields
                    // go to the biztransactiontype alias and header fields to mmhead.
                    // PeriodFromDate and PeriodToDate both point at mmhead.DocumentDate, so a
                    // period range becomes bounds on that one column.
                    string[,] refFields = new string[,] {
                                      { "BizTransactionId","biztransactiontype.BIZTransactionId"}
                                    ,{ "BIZTransactionTypeId","biztransactiontype.BizTransactionTypeId"}
                                    ,{ "BIZTransactionClassId","biztransactiontype.BIZTransactionClassId"}
                                    ,{ "BIZTransactionSubClassId","biztransactiontype.BIZTransactionSubClassId"}
                                    ,{ "OUId","mmhead.OUId"}
                                    ,{ "PartyId","mmhead.PartyId"}
                                    ,{ "PartyBranchId","mmhead.PartyBranchId"}
                                    ,{ "PeriodId","mmhead.PeriodId"}
                                    ,{ "PeriodFromDate","mmhead.DocumentDate"}
                                    ,{ "PeriodToDate","mmhead.DocumentDate"}
                                    ,{ "DutyTransactionTypeId","mmhead.DutyTransactionTypeId"}
                                    ,{ "TaxTransactionTypeId","mmhead.TaxTransactionTypeId"}
                                         };

                    // The string ApplyCriteria returns replaces the incoming query and is what the
                    // method hands back.
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, refFields, CriteriaDTO, LoginDTO);

                }


                return Hql;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        public string ApplyGSTAbstract(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // Uses the same field names as the duty table, but transaction fields go to
                    // alias d and header fields to alias a. Both period dates point at
                    // a.DocumentDate.
                    string[,] refFields = new string[,] {
                                      {"BizTransactionId", "d.BIZTransactionId" },
                                      {"BIZTransactionTypeId", "d.BizTransactionTypeId" },
                                      {"BIZTransactionClassId", "d.BIZTransactionClassId" },
                                      {"BIZTransactionSubClassId", "d.BIZTransactionSubClassId" },
                                      {"OUId", "a.OUId" },
                                      {"PartyId", "a.PartyId" },
                                      {"PartyBranchId", "a.PartyBranchId" },
                                      {"PeriodId", "a.PeriodId" },
                                      {"PeriodFromDate", "a.DocumentDate" },
                                      {"PeriodToDate", "a.DocumentDate" },
                                      {"DutyTransactionTypeId", "a.DutyTransactionTypeId" },
                                      {"TaxTransactionTypeId", "a.TaxTransactionTypeId" },
                                    };

                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, refFields, CriteriaDTO, LoginDTO);

                }

                return Hql;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
    }

}
