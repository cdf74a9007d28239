/*
 * Builds query text for processing productions: a chain of delete statements for one production's
 * child rows, and a picklist query. The picklist query joins production, transaction type and
 * production item, then runs the text through ApplySelectListForProcessingProduction twice, with
 * the caller's and then the user's criteria. It appends the sort last and runs the result through
 * GetDistinctFieldsFromEachTableQuery.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO;
using TalraVia.DTO.ProcessingProduction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.CustomCode.ProcessingProduction
{
	public class ProcessingProductionDAL : IProcessingProductionDAL
	{

        /// <summary>
        /// Returns three delete statements in one string, separated only by spaces, and runs none
        /// of them. Materials go first because they are found through TPRODUCTIONITEM. If the items
        /// were removed before them, the subquery would match nothing and the materials would stay.
        /// </summary>
        public string DeleteProcessingProductionDetails(int ProductionId)
        {
            try
            {
                string Hql = @"DELETE FROM TPRODUCTIONMATERIAL WHERE PRODUCTIONITEMID in (SELECT DISTINCT PRODUCTIONITEMID FROM TPRODUCTIONITEM WHERE PROCESSINGPRODUCTIONID = '" + ProductionId + "') ";
                Hql = Hql + @"DELETE FROM TPRODUCTIONITEM WHERE PROCESSINGPRODUCTIONID ='" + ProductionId + "' ";
                Hql = Hql + @"DELETE FROM TPROCESSINGDETAIL WHERE PROCESSINGPRODUCTIONID ='" + ProductionId + "' ";
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Lists productions that have at least one production item, sorted by production number.
        /// Distinct collapses the one row per item that the join produces, and the row with id -1
        /// is always left out.
        /// </summary>
        public List<ProcessingProductionPicklistDTO> GetSelectListProcessingProduction(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {

                string Hql = " ";
                Hql = @"Select distinct 
     processingproduction.Id as ProcessingProductionPicklistId, 
     processingproduction.ProductionNumber as ProcessingProductionPicklistProductionNumber, 
     processingproduction.ReferenceNumber as ProcessingProductionPicklistReferenceNumber, 
     processingproduction.ProcessingProductionDate as ProcessingProductionPicklistProcessingProductionDate, 
     processingproduction.ReferenceDate as ProcessingProductionPicklistReferenceDate 
  from
         ProcessingProduction processingproduction, BIZTransactionType biztransactiontype, ProductionItem productionitem 
  where 1=1    
     and productionitem.ProcessingProduction.Id = processingproduction.Id 
     and processingproduction.BizTransactionType.Id = biztransactiontype.Id 
     and processingproduction.Id <> -1 
";
                Hql = ApplySelectListForProcessingProduction(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplySelectListForProcessingProduction(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                
                // The order by is added only after both criteria passes, so whatever they add to
                // the text stays ahead of it.
                Hql += @" order by 
";
                Hql += @"   processingproduction.ProductionNumber
";

                return GenericFrameDAL.GetDistinctFieldsFromEachTableQuery<ProcessingProductionPicklistDTO>(Hql, LoginDTO, -1, -1);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericFrameDAL = null;
            }
        }

        /// <summary>
        /// Does nothing on null criteria. The map names the aliases processingproduction,
        /// biztransactiontype and productionitem, so the query text must declare all three. Item
        /// keys such as SKUId filter on the joined production item rows rather than on the
        /// production itself.
        /// </summary>
        public string ApplySelectListForProcessingProduction(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] PropertyMaps = {
                                              {"ProductionNumber","processingproduction.ProductionNumber"},
{"ProductionId","processingproduction.Id"},
{"ProductionReferenceNumber","processingproduction.ReferenceNumber"},
{"BizTransactionId","biztransactiontype.BIZTransaction.Id"},
{"BIZTransactionTypeId","biztransactiontype.Id"},
{"ProductionType","processingproduction.Type"},
{"WorkCenterId","processingproduction.WorkCenter.Id"},
{"StoreId","processingproduction.Store.Id"},
{"LotId","processingproduction.Lot.Id"},
{"LotNumber","processingproduction.LotNumber"},
{"IsFirstLot","processingproduction.IsFirstLot"},
{"IsLastLot","processingproduction.IsLastLot"},
{"JobCardId","processingproduction.JobCard.Id"},
{"Status","processingproduction.Status"},

{"ItemId","productionitem.Item.Id"},
{"SKUId","productionitem.SKU.Id"},
{"SKUColorId","productionitem.SKU.Color.Id"},
{"SKUCountId","productionitem.SKU.Count.Id"},
{"UOMId","productionitem.UOM.Id"},
};
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, PropertyMaps, CriteriaDTO, LoginDTO);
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
