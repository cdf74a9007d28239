/*
 * Holds object queries for process groups. Two of them work out how much of an indent material or
 * indent detail each process group line may still take. They join each line to every line of the
 * same material (processgroupdetail_1) and subtract the total output from the available quantity.
 * The workplan query subtracts quantities already planned in work plans. A picklist query lists
 * the groups.
 */
using System.Linq;


namespace TalraVia.Query.MM
{
    /// <summary>
    /// Input quantity is FinalQuantity minus all lines' output plus this line's own output, so the
    /// line's own share counts as available. For example, with 100 final and lines of 30 and 50,
    /// the 30 line gets 100 - 80 + 30 = 50. The group variant uses PlannedQuantity and one fixed
    /// transaction type class. In the workplan query, the right join keeps groups with no work plan
    /// rows, so nothing is subtracted for them, and HAVING drops lines with nothing left.
    /// </summary>
    public class ProcessGroupQueryBuilder
    {
        #region Query

        #region GET_PROCESSGROUPDETAIL_INDENT

        /// <summary>
        /// GET_PROCESSGROUPDETAIL_INDENT
        /// </summary>
        /// <value>primarykey - processgroupid </value>
        public const string GET_PROCESSGROUPDETAIL_INDENT
            = @"SELECT  
   indentmaterial.Id as IndentMaterialId,indentdetail.Indent.Id as IndentMaterialIndentDetailIndentId,
   indentdetail.Indent.IndentNumber as IndentMaterialIndentDetailIndentIndentNumber,
   indentdetail.Indent.IndentDate as IndentMaterialIndentDetailIndentIndentDate,
   indentdetail.Indent.BizTransactionType.Id as IndentMaterialIndentDetailIndentBizTransactionTypeId,
   indentdetail.MMDetail.Id as MMDetailId, processgroupdetail.Id as ProcessGroupDetailId, 
   processgroupdetail.IndentDetail.Id as IndentDetailId, 
   indentmaterial.FinalQuantity as IndentMaterialFinalQuantity , 
   indentmaterial.FinalQuantity - SUM(processgroupdetail_1.ProcessOutputQuantity) + processgroupdetail.ProcessOutputQuantity AS ProcessGroupDetailProcessInputQuantity, 
   processgroupdetail.ProcessOutputQuantity as ProcessGroupDetailProcessOutputQuantity, 
   indentmaterial.SKU.Color.Name as IndentMaterialSKUColorName, 
   indentmaterial.SKU.Count.Name as IndentMaterialSKUCountName, sku.Id as SKUId,
   indentmaterial.Process.Name as IndentMaterialProcessName 
FROM ProcessGroupDetail processgroupdetail,IndentDetail indentdetail,IndentMaterial indentmaterial, 
   SKU sku,ProcessGroupDetail processgroupdetail_1 
where 
   processgroupdetail.IndentMaterial.Id = indentmaterial.Id and 
   indentmaterial.SKU.Id = sku.Id  and
   indentdetail.Id = indentmaterial.IndentDetail.Id  and 
   indentmaterial.Id = processgroupdetail_1.IndentMaterial.Id 
   and processgroupdetail.ProcessGroup.Id = :processgroupid 
GROUP BY 
   indentmaterial.Id,indentdetail.Indent.Id , 
   indentdetail.Indent.IndentNumber ,indentdetail.Indent.IndentDate ,indentdetail.Indent.BizTransactionType.Id, 
   indentdetail.MMDetail.Id, processgroupdetail.Id, 
   processgroupdetail.IndentDetail.Id, 
   indentmaterial.FinalQuantity,indentmaterial.SKU.Color.Name,indentmaterial.SKU.Count.Name, sku.Id,
   indentmaterial.Process.Name , 
   processgroupdetail.ProcessOutputQuantity
";

        /// <summary>
        /// GET_PROCESSGROUPDETAIL_INDENT_FOR_GROUP
        /// </summary>
        /// <value>primarykey - processgroupid </value>
        public const string GET_PROCESSGROUPDETAIL_INDENT_FOR_GROUP
            = @"SELECT  
indentdetail.Indent.Id as IndentDetailIndentIndentId,
indentdetail.Indent.IndentNumber as IndentDetailIndentIndentNumber,
indentdetail.Indent.IndentDate as IndentDetailIndentIndentDate,
indentdetail.MMDetail.Id as MMDetailId, processgroupdetail.Id as ProcessGroupDetailId, 
indentdetail.PlannedQuantity - SUM(processgroupdetail_1.ProcessOutputQuantity) + processgroupdetail.ProcessOutputQuantity AS ProcessGroupDetailProcessInputQuantity, 
processgroupdetail.ProcessOutputQuantity as ProcessGroupDetailProcessOutputQuantity,
indentdetail.SKU.Color.Name as IndentDetailSKUColorName,indentdetail.SKU.Count.Name as IndentDetailSKUCountName
FROM ProcessGroupDetail processgroupdetail,IndentDetail indentdetail,
SKU sku,ProcessGroupDetail processgroupdetail_1,BIZTransactionType biztransactiontype
where 
processgroupdetail.IndentDetail.Id = indentdetail.Id and 
processgroupdetail.ProcessGroup.BizTransactionType = biztransactiontype  and biztransactiontype.BIZTransactionTypeClassId=-1499999996 and 
indentdetail.SKU.Id = sku.Id  and 
indentdetail.Id = processgroupdetail_1.IndentDetail.Id and 
processgroupdetail.IndentDetail.Id=indentdetail.Id and
processgroupdetail.ProcessGroup.Id = :processgroupid 
GROUP BY 
indentdetail.Indent.Id,indentdetail.Indent.IndentNumber,
indentdetail.Indent.IndentDate ,indentdetail.MMDetail.Id,
processgroupdetail.Id, processgroupdetail.ProcessOutputQuantity,
indentdetail.SKU.Color.Name,indentdetail.SKU.Count.Name,
indentdetail.PlannedQuantity
";

        /// <summary>
        /// GET_INDENT_DETAILS_FROM_PROCESSGROUP_FOR_WORKPLAN - give indent workplan form details
        /// </summary>
        /// <value>primarykey - processgroupid </value>
        public const string GET_INDENT_DETAILS_FROM_PROCESSGROUP_FOR_WORKPLAN
  = @"Select processgroupdetail.IndentMaterial.Id as IndentMaterialId, 
processgroupdetail.SlNo as ProcessGroupDetailSlNo,
processgroupdetail.MMDetail.Id as MMDetailId,processgroupdetail.IndentMaterial.IndentDetail.Id as IndentMaterialIndentDetailId,processgroupdetail.ProcessGroup.OU.Id as ProcessGroupOUId,
sku.Count.Id as IndentMaterialSKUCountId ,sku.Count.Name as IndentMaterialSKUCountName,  
sku.Color.Id as IndentMaterialSKUColorId , sku.Color.Name as IndentMaterialSKUColorName, processgroupdetail.IndentMaterial.Process.Id as IndentMaterialProcessId,processgroupdetail.IndentMaterial.Process.Name as IndentMaterialProcessName, 
processgroupdetail.IndentMaterial.Item.Id as IndentMaterialItemId,processgroupdetail.IndentMaterial.SKU.Id as IndentMaterialSKUId,
processgroupdetail.ProcessOutputQuantity-sum(case when workplandetail.IndentMaterial.Id = processgroupdetail.IndentMaterial.Id then workplandetail.PlannedQuantity else 0 end) as ProcessGroupDetailProcessOutputQuantity 
from 
WorkPlanDetail workplandetail right join workplandetail.ProcessGroup processgroup 
,IndentDetail indentdetail,SKU sku,Indent indent,ProcessGroupDetail processgroupdetail 
where 1=1 
 and processgroupdetail.IndentMaterial.IndentDetail = indentdetail and indentdetail.Indent=indent  
 and processgroupdetail.IndentMaterial.SKU = sku and processgroupdetail.ProcessGroup.Id=:processgroupid 
 and processgroup.Id = processgroupdetail.ProcessGroup.Id 
group by processgroupdetail.IndentMaterial.Id,processgroupdetail.ProcessOutputQuantity,processgroupdetail.SlNo,sku.Count.Id,sku.Color.Id,indentdetail.Indent.Id,sku.Count.Name,sku.Color.Name,processgroupdetail.IndentMaterial.Process.Id,processgroupdetail.IndentMaterial.Process.Name,
processgroupdetail.MMDetail.Id,processgroupdetail.IndentMaterial.IndentDetail.Id,
processgroupdetail.IndentMaterial.Item.Id,processgroupdetail.IndentMaterial.SKU.Id,processgroupdetail.ProcessGroup.OU.Id 
 having (processgroupdetail.ProcessOutputQuantity-sum(case when workplandetail.IndentMaterial.Id = processgroupdetail.IndentMaterial.Id then workplandetail.PlannedQuantity else 0 end)) > 0 
";     
        #endregion

        #region SelectList

        /// <summary>
        /// GET_SELECT_LIST_PROCESSGROUP
        /// </summary>
        public const string GET_SELECT_LIST_PROCESSGROUP
 = @"Select distinct 
 processgroup.Id as ProcessGroupPicklistId,processgroup.ProcessGroupNumber as ProcessGroupPicklistProcessGroupNumber 
  from
         ProcessGroup processgroup, BIZTransactionType biztransactiontype,ProcessGroupDetail processgroupdetail 
  where 1=1    
  and processgroup.BizTransactionType.Id = biztransactiontype.Id and processgroupdetail.ProcessGroup.Id=processgroup.Id 
";

        

        #endregion

        #endregion

    }
}
