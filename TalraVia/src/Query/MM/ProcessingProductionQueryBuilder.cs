/*
 * Lists processing productions for a picklist: distinct id, numbers and dates of productions that
 * have at least one production item and a transaction type, skipping id -1.
 */
using System.Linq;


namespace TalraVia.Query.MM
{
    /// <summary>
    /// The 1=1 lets every condition, including any appended later, start with 'and'.
    /// </summary>
    public class ProcessingProductionQueryBuilder
    {
        #region SelectList

        /// <summary>
        /// GET_SELECT_LIST_PROCESSINGPRODUCTION
        /// </summary>
        public const string GET_SELECT_LIST_PROCESSINGPRODUCTION = @"Select distinct 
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


        #endregion

    }
}
