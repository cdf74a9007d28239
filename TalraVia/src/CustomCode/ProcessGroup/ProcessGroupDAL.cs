/*
 * Builds query text for process groups and their detail lines, and runs it for the read methods.
 * The three detail queries share one pattern: HQL with a :processgroupid placeholder, the group id
 * put in by ChangedByNamedParam, then GetDistinctFieldsFromEachTableQuery turns the aliased
 * columns into ProcessGroupDetailDTO rows. The picklist query passes its text through
 * ApplyProcessGroupPicklist twice, first with the caller's criteria and then with the logged-in
 * user's criteria, before running it. DeleteProcessGroupDetail only returns a delete statement,
 * and the caller must execute it.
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
using TalraVia.DTO.ProcessGroup;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.CustomCode.ProcessGroup
{
	public class ProcessGroupDAL : IProcessGroupDAL
	{

        /// <summary>
        /// Runs nothing. Once the caller executes the returned statement, it removes every
        /// TPROCESSGROUPDETAIL row of the group. The 1=1 term does not change which rows match.
        /// </summary>
        public string DeleteProcessGroupDetail(int ProcessGroupId, LoginDTO LoginDTO)
        {
            try
            {
                return @"Delete From TPROCESSGROUPDETAIL where 1=1 and PROCESSGROUPID='" + ProcessGroupId + "'";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public List<ProcessGroupDetailDTO> GetProcessGroupFromIndent(int ProcessGroupId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Hql = "";
                Hql = @"SELECT  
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

                string[] ParamArray = new string[]{
                                                  "processgroupid"
                                              };

                object[] ValueArray = new object[]{
                                                  ProcessGroupId
                                              };

                // The name in ParamArray matches the :processgroupid placeholder in the text, and
                // ValueArray holds the group id at the same position.
                Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, ParamArray, ValueArray);

                return GenericFrameDAL.GetDistinctFieldsFromEachTableQuery<ProcessGroupDetailDTO>(Hql, LoginDTO, -1, -1);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        public List<ProcessGroupDetailDTO> GetIndentGroupForProcessGroup(int ProcessGroupId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Hql = "";

                Hql = @"SELECT  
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

                string[] ParamArray = new string[]{
                                                  "processgroupid"
                                              };

                object[] ValueArray = new object[]{
                                                  ProcessGroupId
                                              };

                Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, ParamArray, ValueArray);

                return GenericFrameDAL.GetDistinctFieldsFromEachTableQuery<ProcessGroupDetailDTO>(Hql, LoginDTO, -1, -1);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Lists the group's materials whose output is not yet fully covered by work plans. Only the
        /// work plans of this group for the line's own material count, the rest as zero, and the
        /// having clause drops materials at zero or below. Example: output 80 with plans of 30 and
        /// 50 is left out, while output 80 with only 30 planned returns 50.
        /// </summary>
        public List<ProcessGroupDetailDTO> GetProcessGroupForWorkPlan(int ProcessGroupId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Hql = "";

                // WorkPlanDetail is right-joined to its ProcessGroup, so a group without work plan
                // lines still yields rows. In that case the work plan columns are null, the case
                // falls to 0, and the full output is returned. Every detail line is paired with
                // every work plan line of the group, and the case keeps only plans for the line's
                // own indent material. The subtraction is written out again in the having clause,
                // so a change to one copy must be made to both.
                Hql = @"Select processgroupdetail.IndentMaterial.Id as IndentMaterialId, 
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

                string[] ParamArray = new string[]{
                                                  "processgroupid"
                                              };

                object[] ValueArray = new object[]{
                                                  ProcessGroupId
                                              };

                Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, ParamArray, ValueArray);

                return GenericFrameDAL.GetDistinctFieldsFromEachTableQuery<ProcessGroupDetailDTO>(Hql, LoginDTO, -1, -1);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns each process group that has at least one detail line. The join to
        /// ProcessGroupDetail repeats a group once per line, and distinct collapses those repeats.
        /// </summary>
        public List<ProcessGroupPicklistDTO> GetSelectListProcessGroup(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                string Hql = " ";

                Hql = @"Select distinct 
 processgroup.Id as ProcessGroupPicklistId,processgroup.ProcessGroupNumber as ProcessGroupPicklistProcessGroupNumber 
  from
         ProcessGroup processgroup, BIZTransactionType biztransactiontype,ProcessGroupDetail processgroupdetail 
  where 1=1    
  and processgroup.BizTransactionType.Id = biztransactiontype.Id and processgroupdetail.ProcessGroup.Id=processgroup.Id 
";
                // The text goes through the caller's criteria first and the user's criteria
                // second. Either may be null, in which case that pass leaves the text unchanged.
                Hql = ApplyProcessGroupPicklist(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyProcessGroupPicklist(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                return GenericFrameDAL.GetDistinctFieldsFromEachTableQuery<ProcessGroupPicklistDTO>(Hql, LoginDTO, -1, -1);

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
        /// Returns the text unchanged when the criteria are null. Otherwise it hands the text to
        /// ApplyCriteria with a map from criteria keys to HQL paths. Every path uses the
        /// processgroup alias, so the text passed in must declare an entity under that name.
        /// </summary>
        public string ApplyProcessGroupPicklist(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // The left column is the criteria key and the right column is the HQL path it
                    // filters on. A new filter needs a row here whose path exists on the
                    // processgroup alias.
                    string[,] PropertyMaps = {
                                              {"ProcessGroupId","processgroup.Id"},
{"ProcessGroupNumber","processgroup.ProcessGroupNumber"},
{"BizTransactionTypeId","processgroup.BizTransactionType.Id"},
{"BizTransactionId","processgroup.BizTransactionType.BIZTransaction.Id"},
{"BizTransactionClassId","processgroup.BizTransactionType.BIZTransactionTypeClassId"},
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
