/*
 * Adds filter conditions from a criteria object to a query string for pending new allocation
 * sources. It maps each criteria field name to a qualified column alias, then hands the query, the
 * aliases, the criteria and the login to a shared helper that builds the filtered query. The
 * returned string is the helper's result, or the input query when there are no criteria.
 */
using System;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.CustomCode.Allocation;
using TalraVia.DTO.Allocation;

namespace TalraVia.CustomCode.Allocation
{
    public partial class AllocationDAL : IAllocationDAL
    {
        public string ApplyGetPendingNewSource(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // With null criteria the helper is never called and Hql is returned exactly as
                // passed in.
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the column it filters.
                    // PeriodFromDate and PeriodToDate both target b.DOCUMENTDATE, and ObjectTypeId
                    // and indentobjecttypeid both target a.ObjectTypeId.
                    string[,] strAliases = new string[,] {
                        {"BizTransactionClassId", "d.BIZTRANSACTIONCLASSID"}, 
						{"BizTransactionSubClassId", "c.BIZTRANSACTIONSUBCLASSID"},
						{"HeaderIndentName", "ind.IndentNumber"},
						{"Nature", "a.ALLOCATIONNATURE"},
						{"BizTransactionTypeId","a.BizTransactionTypeId"},
						{"ObjectHeaderTypeId","a.ObjectHeaderTypeId"},
						{"ObjectHeaderId","a.ObjectHeaderId"},
						{"ObjectTypeId","a.ObjectTypeId"},
						{"indentobjecttypeid","a.ObjectTypeId"},
						{"ObjectId","a.ObjectId"},
						{"ProcessId","a.ProcessId"},
                        {"ItemId", "dtl.ItemId"},
                        {"ItemName", "item.ItemName"},
                        {"DocumentId", "b.DOCUMENTID"},
						{"BizTransactionId","biz.BIZTRANSACTIONID"},
						{"loadforbiztypeid","loadtotype.BIZTRANSACTIONTYPEID"},
						{"IndentId","ind.INDENTID"},
                        {"PeriodFromDate", "b.DOCUMENTDATE"},
                        {"PeriodToDate", "b.DOCUMENTDATE"},
                        {"StoreId", "b.StoreId"},
                        {"WorkStoreId", "c.StoreId"},
                    };

                    // The helper's output replaces Hql, so callers get the rewritten query.
                    Hql = iCommonFunctionFrameDAL.ApplyCriteria(Hql, strAliases, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw (Ex);
            }
            finally
            {

                iCommonFunctionFrameDAL = null;
            }
        }
    }
}
