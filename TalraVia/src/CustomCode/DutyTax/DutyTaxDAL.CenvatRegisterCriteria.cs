/*
 * Filters a CENVAT register SQL query by the caller's criteria. ApplyCenvatRegister pairs each
 * criteria field name with the aliased column it should filter, drawn from the head, biztype,
 * party and item tables. It then passes the query, this map, the criteria and the login to the
 * shared ApplyCriteria routine and returns the rewritten SQL.
 */
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.CustomCode.DutyTax;

namespace TalraVia.CustomCode.DutyTax
{
    public partial class DutyTaxDAL : IDutyTaxDAL
    {
        public string ApplyCenvatRegister(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ComFunction = new CommonFunctionFrameDAL();
            try
            {
                // With null criteria the query is returned exactly as it was passed in.
                if (CriteriaDTO != null)
                {
                    string[,] ActualFieldName ={{"BizTransactionId","biztype.BIZTransactionId"},
                                            { "BIZTransactionTypeId","head.BIZtransactionTypeId"},
                                            { "BIZTransactionClassId","biztype.BIZTransactionClassId"},
                                            { "BIZTransactionSubClassId","biztype.BIZTransactionSubClassId"},
                                            { "OUId","head.OUId"},
                                            { "PartyId","party.PartyId"},
                                            {"ItemId","item.ItemId"},
                                            {"FromDocumentId","head.DocumentId"},
                                            {"ToDocumentId","head.DocumentId"},
                                            {"PeriodFromDate","head.DocumentDate"},
                                            {"PeriodToDate","head.DocumentDate"},
                            { "DutyTransactionTypeId","head.DutyTransactionTypeId"},
                            { "TaxTransactionTypeId","head.TaxTransactionTypeId"},
                            { "FormIssuedStatus","head.formsissuedstatus"}
                                            };

                    // The rewritten query replaces sql and is what the method returns.
                    sql = ComFunction.ApplyCriteria(sql, ActualFieldName, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                ComFunction = null;
            }
        }
    }
}
