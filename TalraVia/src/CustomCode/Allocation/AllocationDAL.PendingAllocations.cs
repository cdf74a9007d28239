/*
 * Builds and runs three HQL queries over Allocation rows and merges their results into a list of
 * pending allocations. GetPending first reads named values from the criteria sections. It then
 * picks one join shape per document kind (indent, process group, production plan, job card or MM
 * head) for the type-0 source query, splicing extra select columns into its :headername
 * placeholder. A second query finds type-0 allocations that point at other type-0 allocations
 * through AllotedAllocation, and their quantities are added onto the matching source row. A third
 * query reads type-1 target allocations, which are grouped in DataTables by the allotted
 * allocation's identity, summed, and added to each matching source's quantity. All queries share
 * one DAL instance, which is committed after the last step or rolled back when any exception
 * occurs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Allocation;
namespace TalraVia.CustomCode.Allocation
{
    public partial class AllocationDAL : IAllocationDAL
    {
        /// <summary>
        /// Returns one AllocationDTO per source allocation that passes both the request criteria
        /// and LoginDTO.UserCriteriaDTO. AllocationQuantity is the source quantity, plus allotted
        /// type-0 quantities, plus matched type-1 target quantities, rounded to three decimals.
        /// When CriteriaDTO is null, no named values are read and every filter local keeps its
        /// default. LoginDTO is dereferenced for UserCriteriaDTO, so a null LoginDTO cannot get
        /// past those reads. Any exception triggers Rollback and is rethrown to the caller.
        /// </summary>
        public List<AllocationDTO> GetPending(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // The DAL is declared outside the try and starts as null, so the catch block can tell
            // whether it was created before calling Rollback on it.
            IGenericLazyLoadingFrameDAL _genericLazyLoadingFrameDAL = null;
            try
            {
                // The initial single space is overwritten by the source query below. That query
                // selects fixed allocation columns and ends the select list with a :headername
                // placeholder directly after AllotedAllocationId, with no separator. Each branch
                // must therefore replace the placeholder, and the replacement must start with a
                // comma whenever it adds columns.
                string queryString = " ";
                // This one instance runs the source, allot and target queries. A single Commit at
                // the end, or a single Rollback in the catch, therefore covers all three.
                _genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                //Source
                queryString = "Select  \r\n            distinct \r\n            allocation.Id as AllocationId, \r\n            allocation.BizTransactionType.Id as BizTransactionTypeId, \r\n            allocation.ObjectHeaderType.Id as ObjectHeaderTypeId, \r\n            allocation.ObjectHeaderId as AllocationObjectHeaderId, \r\n            allocation.ObjectType.Id as ObjectTypeId, \r\n            allocation.ObjectId as AllocationObjectId, \r\n            allocation.Type as AllocationType, \r\n            allocation.Nature as AllocationNature, \r\n            allocation.Quantity as AllocationQuantity, \r\n            allocation.RejectedQuantity as AllocationRejectedQuantity, \r\n            allocation.ReworkQuantity as AllocationReworkQuantity, \r\n            allocation.OtherQuantity as AllocationOtherQuantity, \r\n            allocation.Process.Id as ProcessId, \r\n            allocation.AllotedAllocation.Id as AllotedAllocationId \r\n            :headername   \r\n        from   \r\n            Allocation allocation \r\n";
                // In these locals, 0 (or an empty string) means the criterion was not supplied.
                // The query branches skip any filter whose value is still 0 or empty.
                int bizTransactionTypeId = 0;
                int objectHeaderTypeId = 0;
                int objectTypeId = 0;
                int processId = 0;
                int machineTypeId = 0;
                int machineId = 0;
                int workCenterId = 0;
                int fabricId = 0;
                int merchandiserId = 0;
                int priority = 0;
                int partyBranchId = 0;
                int orderId = 0;
                int storeId = 0;
                int beamTypeTag = 0;
                int partyId = 0;
                // The insert* flags record that a criterion was present, separately from its
                // value. This lets priority, beam type tag and indent nature be filtered even when
                // the supplied value is 0, which the plain zero check could not distinguish.
                int insertProcessGroupCondition = 0;
                // needAll becomes 1 when a needall attribute is present, whatever its value. It
                // decides at the end whether rows whose combined quantity is zero or less are
                // still returned.
                int needAll = 0;
                int insertPriority = 0;
                int insertBeamTypeTag = 0;
                int indentNature = 0;
                int insertNature = 0;
                int inchargeId = 0;
                // headerNumber is matched with a like '%...%' test against the number column of
                // whichever header entity the chosen branch joins.
                string headerNumber = "";
                // itemIds is spliced into an In (...) list, and only in the two MM branches that
                // require it to be non-empty.
                string itemIds = "";
                int ouId = 0;

                // This date works as a "no to-date given" marker. The todate criterion and both MM
                // date filters compare against the same parsed value, so all three comparisons
                // must keep the identical literal.
                DateTime toDate = Convert.ToDateTime("01/01/1880");

                // When CriteriaDTO is null the parsing loop is skipped, and the null object is
                // still passed on to ApplyGetPendingSource and ApplyGetPendingTarget further down.
                if (CriteriaDTO != null)
                {
                    // Every attribute in every section is examined. Field names are compared after
                    // ToLower, so matching is case-insensitive, and names not listed here are
                    // silently ignored.
                    for (int sectionCount = 0; sectionCount < CriteriaDTO.SectionCriteriaList.Count; sectionCount++)
                    {
                        for (int attributeCount = 0; attributeCount < CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList.Count; attributeCount++)
                        {
                            // For each id field the first non-zero value wins, because a later
                            // attribute with the same name is only taken while the local is still
                            // 0. A leading 0 can therefore be replaced, but a non-zero value
                            // cannot. Convert.ToInt32 throws on text that is not a whole number,
                            // which lands in the catch block.
                            if (CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldName.ToLower() == "biztransactionclassid")
                            {
                                // The attribute named biztransactionclassid fills
                                // bizTransactionTypeId, which is the main input to the choice of
                                // join branch below.
                                if (bizTransactionTypeId == 0) { bizTransactionTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldValue); }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldName.ToLower() == "objectheadertypeid")
                            {
                                // objectheadertypeid selects the indent-header branch when it
                                // equals -1899997569. It also selects the MM head branch when it
                                // equals EntityConstant.ObjectMMHead and no earlier branch
                                // matched.
                                if (objectHeaderTypeId == 0) { objectHeaderTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldValue); }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldName.ToLower() == "objecttypeid")
                            {
                                // objecttypeid separates the indent-material join (-1899997494)
                                // from the indent-detail join (-1899997529) for the indent
                                // transaction ids.
                                if (objectTypeId == 0) { objectTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldValue); }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldName.ToLower() == "headername")
                            {
                                // headername is read as text, and only the first non-empty value
                                // is kept.
                                if (headerNumber == "") { headerNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldValue); }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldName.ToLower() == "headerprocessid")
                            {
                                // headerprocessid fills processId. It is used twice: as a header
                                // Process filter in several branches, and again in the final
                                // target matching, where it changes which target rows count.
                                if (processId == 0) { processId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldValue); }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldName.ToLower() == "workcenterid")
                            {
                                if (workCenterId == 0) { workCenterId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldValue); }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldName.ToLower() == "fabricid")
                            {
                                if (fabricId == 0) { fabricId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldValue); }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldName.ToLower() == "merchandiserid")
                            {
                                if (merchandiserId == 0) { merchandiserId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldValue); }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldName.ToLower() == "procgroupcondition")
                            {
                                // Presence alone sets this flag and the attribute's value is never
                                // read. The flag only has an effect in the indent-detail branch.
                                if (insertProcessGroupCondition == 0) { insertProcessGroupCondition = 1; }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldName.ToLower() == "needall")
                            {
                                // As with procgroupcondition, any needall attribute sets the flag
                                // regardless of its value.
                                if (needAll == 0) { needAll = 1; }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldName.ToLower() == "priority")
                            {
                                // The flag and the value are set together on the first priority
                                // attribute. Later priority attributes are ignored even when the
                                // first one carried 0.
                                if (insertPriority == 0) { insertPriority = 1; priority = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldValue); }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldName.ToLower() == "partybranchid")
                            {
                                // partybranchid filters indent.PartyBranch in the three indent
                                // branches and is not used elsewhere.
                                if (partyBranchId == 0) { partyBranchId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldValue); }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldName.ToLower() == "orderid")
                            {
                                // orderid is compared with indentdetail.MMDetail.Document.Id, so
                                // it only applies in the two indent branches that join
                                // IndentDetail.
                                if (orderId == 0) { orderId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldValue); }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldName.ToLower() == "machinetypeid")
                            {
                                // machinetypeid is only applied in the production plan branch.
                                if (machineTypeId == 0) { machineTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldValue); }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldName.ToLower() == "machineid")
                            {
                                // machineid, like storeid below, is only applied in the job card
                                // branch.
                                if (machineId == 0) { machineId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldValue); }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldName.ToLower() == "storeid")
                            {
                                if (storeId == 0) { storeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldValue); }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldName.ToLower() == "beamtypetag")
                            {
                                // As with priority, the flag and value are fixed by the first
                                // beamtypetag attribute. The tag is applied to the target query,
                                // not to the source query.
                                if (insertBeamTypeTag == 0) { insertBeamTypeTag = 1; beamTypeTag = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldValue); }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldName.ToLower() == "partyid")
                            {
                                // partyid and ouid below are only applied in the MM head branch
                                // keyed on EntityConstant.ObjectMMHead.
                                if (partyId == 0) { partyId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldValue); }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldName.ToLower() == "ouid")
                            {
                                if (ouId == 0) { ouId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldValue); }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldName.ToLower() == "itemids")
                            {
                                // The raw text is kept as given here and reduced to digits and
                                // separators after the loop.
                                if (itemIds == "") { itemIds = CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldValue.ToString(); }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldName.ToLower() == "todate")
                            {
                                // todate is taken only while toDate still holds the marker date.
                                // Convert.ToDateTime parses the value with the current culture.
                                if (toDate == Convert.ToDateTime("01/01/1880")) { toDate = Convert.ToDateTime(CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldValue); }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldName.ToLower() == "indentnature")
                            {
                                // indentnature follows the same first-wins rule as priority, with
                                // insertNature recording presence so that a nature of 0 can still
                                // be filtered.
                                if (insertNature == 0)
                                { indentNature = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldValue); insertNature = 1; }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldName.ToLower() == "incharge")
                            {
                                // The attribute is named incharge, without an id suffix. Its value
                                // is compared with indent.Receivedby.Id.
                                if (inchargeId == 0) { inchargeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[sectionCount].AttributesCriteriaList[attributeCount].FieldValue); }
                            }
                        }
                    }
                }

                // Doubling single quotes lets headerNumber sit inside the quoted like literal. For
                // example, A'1 becomes A''1 and still matches the text A'1.
                if (headerNumber != null) { headerNumber = headerNumber.Replace("'", "''"); }
                // Only digits, commas, minus signs and spaces are kept, because the value is
                // spliced unquoted into an In (...) list. For example, "12, 15;x" becomes "12,
                // 15".
                if (itemIds != null) { itemIds = new string(itemIds.Where(c => char.IsDigit(c) || c == ',' || c == '-' || c == ' ').ToArray()); }

                // The branches are tested in order and only the first match runs, so order
                // matters. -1499999993 reaches the indent-material join only with objectTypeId
                // -1899997494. Otherwise it can only match the indent-header branch through
                // objectHeaderTypeId, or fall through to the later tests.
                if ((bizTransactionTypeId == -1499999997 || bizTransactionTypeId == -1499999995 || bizTransactionTypeId == -1499999993 || bizTransactionTypeId == -1399999916) && objectTypeId == -1899997494)
                {
                    // The indent-material branch joins indent, detail, material, the receiving
                    // employee, work center, SKU and party branch. Each inner-join condition drops
                    // allocations lacking any of these links.
                    queryString = queryString + " ,Indent indent,IndentDetail indentdetail,IndentMaterial indentmaterial,Employee incharge, WorkCenter workcenter,SKU sku,PartyBranch partybranch  ";
                    // where 1=1 lets every later condition, including those returned by
                    // ApplyGetPendingSource, begin with and.
                    queryString = queryString + "  where 1=1 and indent.Id = allocation.ObjectHeaderId ";
                    queryString = queryString + "  and indentdetail.Indent.Id=indent.Id ";
                    queryString = queryString + "  and indentmaterial.IndentDetail.Id = indentdetail.Id ";
                    queryString = queryString + "  and indent.Receivedby.Id=incharge.Id ";
                    queryString = queryString + "  and indent.WorkCenter.Id = workcenter.Id ";
                    // allocation.ObjectId points at the indent material line in this branch, so
                    // each source row is one material line of an indent.
                    queryString = queryString + "  and indentmaterial.Id = allocation.ObjectId ";
                    queryString = queryString + "  and indentmaterial.SKU.Id = sku.Id ";
                    queryString = queryString + "  and indent.PartyBranch.Id = partybranch.Id ";
                    // headerNumber is matched as a substring of the indent number. An empty value
                    // adds no condition.
                    if (headerNumber != "") { queryString = queryString + "  and indent.IndentNumber like '%" + headerNumber + "%'"; }
                    if (processId != 0) { queryString = queryString + "  and indent.Process.Id =" + processId.ToString(); }
                    if (workCenterId != 0) { queryString = queryString + "  and indent.WorkCenter.Id =" + workCenterId.ToString(); }
                    if (partyBranchId != 0) { queryString = queryString + "  and indent.PartyBranch.Id =" + partyBranchId.ToString(); }
                    if (fabricId != 0) { queryString = queryString + "  and indentdetail.MMDetail.Item.Id =" + fabricId.ToString(); }
                    if (merchandiserId != 0) { queryString = queryString + "  and indentdetail.MMDetail.Document.Merchandiser.Id =" + merchandiserId.ToString(); }
                    if (orderId != 0) { queryString = queryString + "  and indentdetail.MMDetail.Document.Id =" + orderId.ToString(); }
                    // The priority filter is guarded by insertPriority rather than by priority
                    // itself, so priority 0 can still be requested.
                    if (insertPriority != 0) { queryString = queryString + "  and indentdetail.Priority =" + priority.ToString(); }
                    if (insertNature != 0) { queryString = queryString + "  and indent.Nature =" + indentNature.ToString(); }
                    if (inchargeId != 0) { queryString = queryString + "  and indent.Receivedby.Id =" + inchargeId.ToString(); }
                    // These columns replace :headername. The leading comma separates them from
                    // AllotedAllocationId, and ActualQuantity here comes from the material line's
                    // FinalQuantity.
                    string indentHeaderName = ",indent.IndentNumber as HeaderName,";
                    indentHeaderName += "indent.IndentDate as HeaderDate,";
                    indentHeaderName += "indentdetail.Id as HeaderDetailId,";
                    indentHeaderName += "indent.ReferenceNumber as RefNumber,";
                    indentHeaderName += "indent.ReferenceDate as RefDate,";
                    indentHeaderName += "indent.PartyBranch.Id as PartyBranchId,";
                    indentHeaderName += "indent.PartyBranch.Name as PartyBranchName,";
                    indentHeaderName += "indent.WorkCenter.Id as WorkCenterId,";
                    indentHeaderName += "indent.WorkCenter.Name as WorkCenterName,";
                    indentHeaderName += "indent.Receivedby.Id as ReceivedbyId,";
                    indentHeaderName += "indent.Receivedby.Name as ReceivedbyName,";
                    indentHeaderName += "indentmaterial.SKU.Id as SKUId,";
                    indentHeaderName += "indentmaterial.SKU.Code as SKUCode,";
                    indentHeaderName += "indentmaterial.SKU.Name as SKUName,";
                    indentHeaderName += "indentmaterial.SKU.Color.Id as SKUColorId,";
                    indentHeaderName += "indentmaterial.SKU.Color.Name as SKUColorName,";
                    indentHeaderName += "indentmaterial.SKU.Count.Id as SKUCountId,";
                    indentHeaderName += "indentmaterial.SKU.Count.Name as SKUCountName,";
                    indentHeaderName += "indentmaterial.ProcessForItem.Id as ProcessForItemId,";
                    indentHeaderName += "indentmaterial.ProcessForItem.Code as ProcessForItemCode,";
                    indentHeaderName += "indentmaterial.ProcessForItem.Name as ProcessForItemName,";
                    indentHeaderName += "indentmaterial.Item.Id as ItemId,";
                    indentHeaderName += "indentmaterial.Item.Code as ItemCode,";
                    indentHeaderName += "indentmaterial.Item.Name as ItemName,";
                    indentHeaderName += "indentdetail.Priority as Priority,";
                    indentHeaderName += "indentmaterial.FinalQuantity as ActualQuantity";
                    // The replacement happens after all filters have been appended, so the
                    // placeholder in the select list is the only text it is meant to alter.
                    queryString = queryString.Replace(":headername", indentHeaderName);
                }
                else if ((bizTransactionTypeId == -1499999997 || bizTransactionTypeId == -1499999995 || bizTransactionTypeId == -1399999916) && objectTypeId == -1899997529)
                {
                    // For objectTypeId -1899997529, allocation.ObjectId points at the indent
                    // detail itself. No material or employee joins are made, and ActualQuantity
                    // comes from PlannedQuantity.
                    queryString = queryString + " ,Indent indent,IndentDetail indentdetail  ";
                    queryString = queryString + " where 1=1 and indent.Id = allocation.ObjectHeaderId ";
                    queryString = queryString + " and indentdetail.Indent.Id=indent.Id and indentdetail.Id = allocation.ObjectId ";
                    if (headerNumber != "") { queryString = queryString + "  and indent.IndentNumber like '%" + headerNumber + "%'"; }
                    if (processId != 0) { queryString = queryString + "  and indent.Process.Id =" + processId.ToString(); }
                    if (workCenterId != 0) { queryString = queryString + "  and indent.WorkCenter.Id =" + workCenterId.ToString(); }
                    if (partyBranchId != 0) { queryString = queryString + "  and indent.PartyBranch.Id =" + partyBranchId.ToString(); }
                    if (fabricId != 0) { queryString = queryString + "  and indentdetail.MMDetail.Item.Id =" + fabricId.ToString(); }
                    if (merchandiserId != 0) { queryString = queryString + "  and indentdetail.MMDetail.Document.Merchandiser.Id =" + merchandiserId.ToString(); }
                    if (orderId != 0) { queryString = queryString + "  and indentdetail.MMDetail.Document.Id =" + orderId.ToString(); }
                    if (insertPriority != 0) { queryString = queryString + "  and indentdetail.Priority =" + priority.ToString(); }
                    if (insertNature != 0) { queryString = queryString + "  and indent.Nature =" + indentNature.ToString(); }
                    if (inchargeId != 0) { queryString = queryString + "  and indent.Receivedby.Id =" + inchargeId.ToString(); }
                    string indentHeaderName = ",indent.IndentNumber as HeaderName,";
                    indentHeaderName += "indent.IndentDate as HeaderDate, ";
                    indentHeaderName += "indent.ReferenceNumber as RefNumber,";
                    indentHeaderName += "indent.ReferenceDate as RefDate,";
                    indentHeaderName += "indentdetail.Id as HeaderDetailId,";
                    indentHeaderName += "indent.PartyBranch.Id as PartyBranchId,";
                    indentHeaderName += "indent.PartyBranch.Name as PartyBranchName, ";
                    indentHeaderName += "indent.WorkCenter.Id as WorkCenterId,";
                    indentHeaderName += "indent.WorkCenter.Name as WorkCenterName,";
                    indentHeaderName += "indent.Receivedby.Id as ReceivedbyId,";
                    indentHeaderName += "indent.Receivedby.Name as ReceivedbyName,";
                    indentHeaderName += "indentdetail.Item.Id as ItemId, ";
                    indentHeaderName += "indentdetail.Item.Code as ItemCode,";
                    indentHeaderName += "indentdetail.Item.Name as ItemName, ";
                    indentHeaderName += "indentdetail.SKU.Id as SKUId,";
                    indentHeaderName += "indentdetail.SKU.Code as SKUCode,";
                    indentHeaderName += "indentdetail.SKU.Name as SKUName, ";
                    indentHeaderName += "indentdetail.PlannedQuantity as ActualQuantity ";
                    queryString = queryString.Replace(":headername", indentHeaderName);
                    // The process-group condition is only honoured in this branch. In any other
                    // branch the procgroupcondition flag has no effect.
                    if (insertProcessGroupCondition == 1)
                    {
                        // This restricts results to indents with at least one indent material
                        // where FinalQuantity minus its summed ProcessOutputQuantity is still
                        // above 0, with missing output counted as 0. The right join keeps
                        // materials with no process group rows, so one with FinalQuantity 8 and no
                        // output counts as 8 > 0.
                        queryString = queryString + " and indent.Id in (Select distinct indent.Id \r\nfrom \r\n   ProcessGroupDetail processgroupdetail right join processgroupdetail.IndentMaterial indentmaterial \r\n  ,IndentDetail indentdetail,Indent indent,BIZTransactionType biztransactiontype \r\nwhere 1=1 \r\n   and indentmaterial.IndentDetail = indentdetail and indentdetail.Indent=indent \r\n   and indent.BizTransactionType=biztransactiontype\r\n   and biztransactiontype.BIZTransactionTypeClassId=-1499999997 \r\n   and indentdetail.IndentDetailDocument.Id=-1 \r\n   and indentmaterial.TypeOfData=2 \r\ngroup by indent.Id,indentmaterial.FinalQuantity,indentmaterial.Id \r\nhaving \r\n   (indentmaterial.FinalQuantity-sum(case when processgroupdetail.ProcessOutputQuantity \r\n   is null then 0 else processgroupdetail.ProcessOutputQuantity end)) > 0 ) \r\n";
                    }
                }
                else if ((bizTransactionTypeId == -1499999997 || bizTransactionTypeId == -1499999995 || bizTransactionTypeId == -1399999916) || objectHeaderTypeId == -1899997569)
                {
                    // This branch is reached by the three listed ids with any objectTypeId not
                    // caught above, or by objectHeaderTypeId -1899997569 with any other id. Only
                    // the indent header is joined, so no SKU, item, priority or ActualQuantity
                    // columns are selected for these rows.
                    queryString = queryString + " ,Indent indent where 1=1 and indent.Id = allocation.ObjectHeaderId ";
                    if (headerNumber != "") { queryString = queryString + "  and indent.IndentNumber like '%" + headerNumber + "%'"; }
                    if (processId != 0) { queryString = queryString + "  and indent.Process.Id =" + processId.ToString(); }
                    if (workCenterId != 0) { queryString = queryString + "  and indent.WorkCenter.Id =" + workCenterId.ToString(); }
                    if (partyBranchId != 0) { queryString = queryString + "  and indent.PartyBranch.Id =" + partyBranchId.ToString(); }
                    if (insertNature != 0) { queryString = queryString + "  and indent.Nature =" + indentNature.ToString(); }
                    string indentHeaderName = ",indent.IndentNumber as HeaderName,indent.IndentDate as HeaderDate, ";
                    indentHeaderName += " indent.ReferenceNumber as RefNumber,indent.ReferenceDate as RefDate,";
                    indentHeaderName += " indent.PartyBranch.Id as PartyBranchId,indent.PartyBranch.Name as PartyBranchName ";
                    queryString = queryString.Replace(":headername", indentHeaderName);
                }
                else if ((bizTransactionTypeId == -1499999998 || bizTransactionTypeId == -1499999996) || bizTransactionTypeId == -1399999913)
                {
                    // For these three ids, allocation.ObjectHeaderId points at a process group.
                    // Only the number and process filters apply, and ActualQuantity is the group's
                    // TotalGroupOutputQuantity.
                    queryString = queryString + " ,ProcessGroup processgroup where 1=1 and processgroup.Id = allocation.ObjectHeaderId ";
                    if (headerNumber != "") { queryString = queryString + "  and processgroup.ProcessGroupNumber like '%" + headerNumber + "%'"; }
                    if (processId != 0) { queryString = queryString + "  and processgroup.Process.Id =" + processId.ToString(); }
                    string processGroupHeaderName = ",processgroup.ProcessGroupNumber as HeaderName,processgroup.ProcessGroupDate as HeaderDate, ";
                    processGroupHeaderName += " processgroup.ReferenceNumber as RefNumber,processgroup.ReferenceDate as RefDate,";
                    processGroupHeaderName += " processgroup.Priority as Priority, ";
                    processGroupHeaderName += " processgroup.TotalGroupOutputQuantity as ActualQuantity ";
                    queryString = queryString.Replace(":headername", processGroupHeaderName);
                }
                else if (bizTransactionTypeId == -1499999991)
                {
                    // For -1499999991, the header is a production plan and allocation.ObjectId is
                    // one of its detail lines. Work center, machine type and priority filters
                    // apply, and ActualQuantity is the line's BatchTotalQuantity.
                    queryString = queryString + " ,ProductionPlan productionplan,ProductionPlanDetail productionplandetail ";
                    queryString = queryString + "  where 1=1 and productionplan.Id = allocation.ObjectHeaderId ";
                    queryString = queryString + " and productionplandetail.ProductionPlan.Id=productionplan.Id and productionplandetail.Id = allocation.ObjectId ";
                    if (headerNumber != "") { queryString = queryString + "  and productionplan.ProductionPlanNumber like '%" + headerNumber + "%'"; }
                    if (processId != 0) { queryString = queryString + "  and productionplan.Process.Id =" + processId.ToString(); }
                    if (workCenterId != 0) { queryString = queryString + "  and productionplan.WorkCenter.Id =" + workCenterId.ToString(); }
                    if (machineTypeId != 0) { queryString = queryString + "  and productionplandetail.MachineType.Id =" + machineTypeId.ToString(); }
                    if (insertPriority != 0) { queryString = queryString + "  and productionplandetail.Priority =" + priority.ToString(); }
                    string productionHeaderName = ",productionplan.ProductionPlanNumber as HeaderName,productionplan.ProductionPlanDate as HeaderDate, ";
                    productionHeaderName += " productionplan.ReferenceNumber as RefNumber,productionplan.ReferenceDate as RefDate,";
                    productionHeaderName += " productionplandetail.SKU.Id as SKUId,productionplandetail.SKU.Code as SKUCode, ";
                    productionHeaderName += " productionplandetail.SKU.Name as SKUName,productionplandetail.SKU.Color.Id as SKUColorId, ";
                    productionHeaderName += " productionplandetail.SKU.Color.Name as SKUColorName,productionplandetail.SKU.Count.Id as SKUCountId,productionplandetail.SKU.Count.Name as SKUCountName, ";
                    productionHeaderName += " productionplandetail.Item.Id as ItemId,productionplandetail.Item.Code as ItemCode, productionplandetail.Item.Name as ItemName, ";
                    productionHeaderName += " productionplandetail.MachineType.Id as MachineTypeId, productionplandetail.MachineType.Name as MachineTypeName, ";
                    productionHeaderName += " productionplandetail.Priority as Priority, ";
                    productionHeaderName += " productionplandetail.BatchTotalQuantity as ActualQuantity ";
                    queryString = queryString.Replace(":headername", productionHeaderName);
                }
                else if (bizTransactionTypeId == -1499999985 || bizTransactionTypeId == -1499999980)
                {
                    // The job card branch always joins card, detail and material. The two ids
                    // differ only in which level allocation.ObjectId is matched against and which
                    // quantity becomes ActualQuantity.
                    queryString = queryString + "   ,JobCard jobcard,JobCardDetail jobcarddetail,JobCardMaterial jobcardmaterial ";
                    queryString = queryString + " where 1=1 and jobcard.Id = allocation.ObjectHeaderId ";
                    queryString = queryString + "   and jobcarddetail.JobCard.Id = jobcard.Id ";
                    queryString = queryString + "   and jobcardmaterial.JobCardDetail.Id = jobcarddetail.Id ";
                    // -1499999985 ties the allocation to a job card detail line, while -1499999980
                    // ties it to a job card material line.
                    if (bizTransactionTypeId == -1499999985) { queryString = queryString + "   and jobcarddetail.Id = allocation.ObjectId "; }
                    else if (bizTransactionTypeId == -1499999980) { queryString = queryString + "   and jobcardmaterial.Id = allocation.ObjectId "; }
                    if (headerNumber != "") { queryString = queryString + "  and jobcard.JobCardNumber like '%" + headerNumber + "%'"; }
                    if (workCenterId != 0) { queryString = queryString + "  and jobcard.WorkCenter.Id =" + workCenterId.ToString(); }
                    if (machineId != 0) { queryString = queryString + "  and jobcard.Machine.Id =" + machineId.ToString(); }
                    if (storeId != 0) { queryString = queryString + "  and jobcard.Store.Id =" + storeId.ToString(); }
                    string jobCardHeaderName = ",jobcard.JobCardNumber as HeaderName,jobcard.JobCardDate as HeaderDate, ";
                    jobCardHeaderName += " jobcard.ReferenceNumber as RefNumber,jobcard.ReferenceDate as RefDate,";
                    jobCardHeaderName += " jobcarddetail.SKU.Id as SKUId,jobcarddetail.SKU.Code as SKUCode, ";
                    jobCardHeaderName += " jobcarddetail.SKU.Name as SKUName,jobcarddetail.SKU.Color.Id as SKUColorId, ";
                    jobCardHeaderName += " jobcarddetail.SKU.Color.Name as SKUColorName,jobcarddetail.SKU.Count.Id as SKUCountId,jobcarddetail.SKU.Count.Name as SKUCountName, ";
                    jobCardHeaderName += " jobcarddetail.Item.Id as ItemId, jobcarddetail.Item.Code as ItemCode, jobcarddetail.Item.Name as ItemName ";
                    // The ActualQuantity column is chosen to match the level joined above:
                    // TotalQuantity for the detail line, Quantity for the material line.
                    if (bizTransactionTypeId == -1499999985) { jobCardHeaderName += " ,jobcarddetail.TotalQuantity as ActualQuantity "; }
                    else if (bizTransactionTypeId == -1499999980) { jobCardHeaderName += " ,jobcardmaterial.Quantity as ActualQuantity "; }
                    queryString = queryString.Replace(":headername", jobCardHeaderName);
                }
                else if (bizTransactionTypeId == -1499999975 && itemIds != "")
                {
                    // This branch is taken only when itemIds is still non-empty after filtering.
                    // Otherwise -1499999975 falls through to the ObjectMMHead test or to the
                    // catch-all branch.
                    queryString = queryString + " ,MMHead mmhead,MMDetail mmdetail  ";
                    queryString = queryString + " where 1=1 and mmhead.Id = allocation.ObjectHeaderId ";
                    queryString = queryString + " and mmdetail.Document.Id=mmhead.Id and mmdetail.Id = allocation.ObjectId ";
                    // The to-date filter is skipped while toDate still holds the marker. When set,
                    // it is written as a quoted yyyy/MM/dd literal, for example 2020/03/05.
                    if (toDate != Convert.ToDateTime("01/01/1880")) { queryString = queryString + "  and mmdetail.PlanDeliveryDate <= '" + toDate.ToString("yyyy/MM/dd") + "'"; }
                    queryString = queryString + "  and mmdetail.Item.Id In (" + itemIds + ") ";
                    // Both MM item branches always restrict to allocation Nature 0 and header
                    // Status 1, whatever the criteria say.
                    queryString = queryString + "  and allocation.Nature=0 ";
                    queryString = queryString + "  and mmhead.Status=1 ";
                    string mmHeadHeaderName = ",mmhead.Number as HeaderName, mmdetail.PlanDeliveryDate As HeaderDate, mmdetail.Item.Id as ItemId,mmdetail.Item.Name as ItemName, ";
                    // Here ActualQuantity is not a quantity column. It is 0 when
                    // mmhead.Allocation.Id is -1 and 1 otherwise.
                    mmHeadHeaderName += " case mmhead.Allocation.Id when -1 then 0 else 1 End as ActualQuantity ";
                    queryString = queryString.Replace(":headername", mmHeadHeaderName);
                }
                else if (bizTransactionTypeId == -1499999974 && itemIds != "")
                {
                    // This branch builds the same query text as the -1499999975 branch, including
                    // the fixed Nature 0 and Status 1 conditions.
                    queryString = queryString + " ,MMHead mmhead,MMDetail mmdetail  ";
                    queryString = queryString + " where 1=1 and mmhead.Id = allocation.ObjectHeaderId ";
                    queryString = queryString + " and mmdetail.Document.Id=mmhead.Id and mmdetail.Id = allocation.ObjectId ";
                    if (toDate != Convert.ToDateTime("01/01/1880")) { queryString = queryString + "  and mmdetail.PlanDeliveryDate <= '" + toDate.ToString("yyyy/MM/dd") + "'"; }
                    queryString = queryString + "  and mmdetail.Item.Id In (" + itemIds + ") ";
                    queryString = queryString + "  and allocation.Nature=0 ";
                    queryString = queryString + "  and mmhead.Status=1 ";
                    string mmHeadHeaderName = ",mmhead.Number as HeaderName, mmdetail.PlanDeliveryDate As HeaderDate, mmdetail.Item.Id as ItemId,mmdetail.Item.Name as ItemName, ";
                    mmHeadHeaderName += " case mmhead.Allocation.Id when -1 then 0 else 1 End as ActualQuantity ";
                    queryString = queryString.Replace(":headername", mmHeadHeaderName);
                }
                else if (objectHeaderTypeId == Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectMMHead)
                {
                    // This branch is chosen by header type alone, once no transaction-id branch
                    // matched. Status 1 is always required, and party, OU and number filters are
                    // optional.
                    queryString = queryString + " ,MMHead mmhead,MMDetail mmdetail  ";
                    queryString = queryString + " where 1=1 and mmhead.Id = allocation.ObjectHeaderId and mmhead.Status=1 ";
                    queryString = queryString + " and mmdetail.Document.Id=mmhead.Id and mmdetail.Id = allocation.ObjectId ";
                    if (partyId != 0) { queryString = queryString + "  and mmhead.Party.Id =" + partyId.ToString(); }
                    if (ouId != 0) { queryString = queryString + "  and mmhead.OU.Id =" + ouId.ToString(); }
                    if (headerNumber != "") { queryString = queryString + "  and mmhead.Number like '%" + headerNumber + "%'"; }
                    string mmHeadHeaderName = ",mmhead.Number as HeaderName,mmhead.Date as HeaderDate, ";
                    mmHeadHeaderName += " mmhead.ReferenceNumber as RefNumber,mmhead.ReferenceDate as RefDate,";
                    mmHeadHeaderName += " mmhead.Party.Id as PartyId,mmhead.Party.Name as PartyName,";
                    mmHeadHeaderName += " mmhead.PartyBranch.Id as PartyBranchId,mmhead.PartyBranch.Name as PartyBranchName,";
                    mmHeadHeaderName += " mmdetail.Item.Id as ItemId,mmdetail.Item.Code as ItemCode,mmdetail.Item.Name as ItemName,";
                    mmHeadHeaderName += " mmdetail.SKU.Id as SKUId,mmdetail.SKU.Code as SKUCode,mmdetail.SKU.Name as SKUName,";
                    mmHeadHeaderName += " mmdetail.TransactionActualQuantity as ActualQuantity ";
                    queryString = queryString.Replace(":headername", mmHeadHeaderName);
                }
                else
                {
                    // The catch-all branch joins nothing and drops the placeholder. Only the
                    // allocation columns are selected, and only criteria handled by
                    // ApplyGetPendingSource restrict the rows.
                    queryString = queryString + "  where 1=1 ";
                    queryString = queryString.Replace(":headername", "");
                }
                // Source rows are always type 0. Target rows, read later, are type 1.
                queryString += "  and allocation.Type=0 ";
                // The query passes through ApplyGetPendingSource twice, first with the request
                // criteria and then with the user's stored criteria. The text returned by each
                // call replaces queryString.
                queryString = ApplyGetPendingSource(queryString, CriteriaDTO, LoginDTO);
                queryString = ApplyGetPendingSource(queryString, LoginDTO.UserCriteriaDTO, LoginDTO);
                // The column aliases in the select list match the AllocationDTO properties read
                // below, such as AllocationId, AllocationQuantity and ActualQuantity.
                List<AllocationDTO> sourceAllocationDTOList = _genericLazyLoadingFrameDAL.GetDistinctFieldsFromEachTableQuery<AllocationDTO>(queryString, LoginDTO, -1, -1, null);
                //Allot
                queryString = " ";
                // The allot query reads type-0 allocations and selects only allocation columns,
                // with no header join.
                queryString = "Select  \r\n            distinct \r\n            allocation.Id as AllocationId, \r\n            allocation.BizTransactionType.Id as BizTransactionTypeId, \r\n            allocation.ObjectHeaderType.Id as ObjectHeaderTypeId, \r\n            allocation.ObjectHeaderId as AllocationObjectHeaderId, \r\n            allocation.ObjectType.Id as ObjectTypeId, \r\n            allocation.ObjectId as AllocationObjectId, \r\n            allocation.Type as AllocationType, \r\n            allocation.Nature as AllocationNature, \r\n            allocation.Quantity as AllocationQuantity, \r\n            allocation.RejectedQuantity as AllocationRejectedQuantity, \r\n            allocation.ReworkQuantity as AllocationReworkQuantity, \r\n            allocation.OtherQuantity as AllocationOtherQuantity, \r\n            allocation.Process.Id as ProcessId, \r\n            allocation.AllotedAllocation.Id as AllotedAllocationId \r\n            from   \r\n            Allocation allocation \r\n            Where 1=1 \r\n";
                queryString += " and allocation.Type = 0 ";
                // This keeps only allocations whose AllotedAllocation is a type-0 allocation
                // passing the criteria.
                queryString += " and allocation.AllotedAllocation.Id in ( ";
                queryString += " Select distinct allocation.Id from Allocation allocation where 1=1 and allocation.Type = 0 ";
                // The criteria are appended inside the open subquery, whose alias is also
                // allocation. They therefore restrict the allotted allocations, not the outer
                // rows, and the closing parenthesis must come after both calls.
                queryString = ApplyGetPendingSource(queryString, CriteriaDTO, LoginDTO);
                queryString = ApplyGetPendingSource(queryString, LoginDTO.UserCriteriaDTO, LoginDTO);
                queryString += " ) ";
                List<AllocationDTO> allotAllocationDTOList = _genericLazyLoadingFrameDAL.GetDistinctFieldsFromEachTableQuery<AllocationDTO>(queryString, LoginDTO, -1, -1, null);
                // Each source row gets the quantities of the allot rows pointing at it added on.
                // Rows are then collected into sourceAllocationTemp, which the final loop reads.
                List<AllocationDTO> sourceAllocationTemp = new List<AllocationDTO>();
                for (int sourceCount = 0; sourceCount < sourceAllocationDTOList.Count; sourceCount++)
                {
                    AllocationDTO _AllocationDTO = sourceAllocationDTOList[sourceCount];
                    for (int allotCount = 0; allotCount < allotAllocationDTOList.Count; allotCount++)
                    {
                        // An allot row is counted when its AllotedAllocationId equals the source's
                        // AllocationId, except a row that is the source itself. Example: source 40
                        // with quantity 10 and allot rows pointing at 40 with 3 and 2 ends with
                        // AllocationQuantity 15, and ActualQuantity also grows by 5.
                        if (sourceAllocationDTOList[sourceCount].AllocationId == allotAllocationDTOList[allotCount].AllotedAllocationId && sourceAllocationDTOList[sourceCount].AllocationId != allotAllocationDTOList[allotCount].AllocationId)
                        {
                            _AllocationDTO.AllocationQuantity = _AllocationDTO.AllocationQuantity + allotAllocationDTOList[allotCount].AllocationQuantity;
                            // Change in Actual Qunatity Column Also 
                            _AllocationDTO.ActualQuantity = _AllocationDTO.ActualQuantity + allotAllocationDTOList[allotCount].AllocationQuantity;
                        }
                    }
                    // The source row is added whether or not any allot row matched it.
                    sourceAllocationTemp.Add(_AllocationDTO);
                }
                //Target
                queryString = " ";
                // The target query reads type-1 allocations together with the identity of the
                // allocation each one was allotted against. That identity is what the matching
                // below is keyed on.
                queryString = "Select  \r\n                 distinct \r\n                 allocation.Id as AllocationId, \r\n                 allocation.BizTransactionType.Id as BizTransactionTypeId, \r\n                 allocation.ObjectHeaderType.Id as ObjectHeaderTypeId, \r\n                 allocation.ObjectHeaderId as AllocationObjectHeaderId, \r\n                 allocation.ObjectType.Id as ObjectTypeId, \r\n                 allocation.ObjectId as AllocationObjectId, \r\n                 allocation.Type as AllocationType, \r\n                 allocation.Nature as AllocationNature, \r\n                 allocation.AllotedAllocation.Id as AllotedAllocationId, \r\n                 allocation.AllotedAllocation.BizTransactionType.Id as AllotedBizTransactionTypeId, \r\n                 allocation.AllotedAllocation.ObjectHeaderType.Id as AllotedHeaderTypeId, \r\n                 allocation.AllotedAllocation.ObjectHeaderId as AllocationAllotedHeaderId, \r\n                 allocation.AllotedAllocation.ObjectType.Id as AllotedObjectTypeId, \r\n                 allocation.AllotedAllocation.ObjectId as AllocationAllotedObjectId, \r\n                 allocation.Quantity as AllocationQuantity, \r\n                 allocation.RejectedQuantity as AllocationRejectedQuantity, \r\n                 allocation.ReworkQuantity as AllocationReworkQuantity, \r\n                 allocation.OtherQuantity as AllocationOtherQuantity, \r\n                 allocation.Process.Id as ProcessId \r\n                 from   \r\n                 Allocation allocation\r\n";
                // With a beam type tag, only targets whose allotted object is an indent detail
                // with that IndentBeamType are read.
                if (insertBeamTypeTag == 1)
                {
                    queryString = queryString + " , IndentDetail indentdetail ";
                    queryString = queryString + "  where 1=1 and allocation.AllotedAllocation.ObjectId = indentdetail.Id ";
                    queryString = queryString + "  and indentdetail.IndentBeamType=" + beamTypeTag.ToString() + " ";
                }
                else
                {
                    queryString = queryString + "  where 1=1 ";
                }

                // Target rows are always type 1, after either where clause.
                queryString += "  and allocation.Type=1 ";
                // The target query passes through ApplyGetPendingTarget with the request criteria
                // and then with the user's stored criteria, in the same order as the source query.
                queryString = ApplyGetPendingTarget(queryString, CriteriaDTO, LoginDTO);
                queryString = ApplyGetPendingTarget(queryString, LoginDTO.UserCriteriaDTO, LoginDTO);
                List<AllocationDTO> targetAllocationDTOList = _genericLazyLoadingFrameDAL.GetDistinctFieldsFromEachTableQuery<AllocationDTO>(queryString, LoginDTO, -1, -1, null);
                //Fill In DataTable
                DataTable sourceTable = new DataTable("SourceTable");
                // The key is the allotted allocation's seven identifying fields (transaction type,
                // header type, header id, object type, object id, process and nature), and Qty
                // holds the quantity.
                sourceTable.Columns.Add("AllotBizTransactionTypeId", System.Type.GetType("System.Int32"));
                sourceTable.Columns.Add("AllotHeaderTypeId", System.Type.GetType("System.Int32"));
                sourceTable.Columns.Add("AllotHeaderId", System.Type.GetType("System.Int32"));
                sourceTable.Columns.Add("AllotObjectTypeId", System.Type.GetType("System.Int32"));
                sourceTable.Columns.Add("AllotObjectId", System.Type.GetType("System.Int32"));
                sourceTable.Columns.Add("ProcessId", System.Type.GetType("System.Int32"));
                sourceTable.Columns.Add("Nature", System.Type.GetType("System.Int32"));
                sourceTable.Columns.Add("Qty", System.Type.GetType("System.Double"));
                // targetTable has the same schema and ends up with one row per distinct key,
                // holding that key's summed Qty.
                DataTable targetTable = new DataTable("TargetTable");
                targetTable.Columns.Add("AllotBizTransactionTypeId", System.Type.GetType("System.Int32"));
                targetTable.Columns.Add("AllotHeaderTypeId", System.Type.GetType("System.Int32"));
                targetTable.Columns.Add("AllotHeaderId", System.Type.GetType("System.Int32"));
                targetTable.Columns.Add("AllotObjectTypeId", System.Type.GetType("System.Int32"));
                targetTable.Columns.Add("AllotObjectId", System.Type.GetType("System.Int32"));
                targetTable.Columns.Add("ProcessId", System.Type.GetType("System.Int32"));
                targetTable.Columns.Add("Nature", System.Type.GetType("System.Int32"));
                targetTable.Columns.Add("Qty", System.Type.GetType("System.Double"));
                // Every target allocation is written into sourceTable as a raw row, one per
                // target, keyed by its allotted fields.
                for (int targetCount = 0; targetCount < targetAllocationDTOList.Count; targetCount++)
                {
                    sourceTable.Rows.Add(new object[] {targetAllocationDTOList[targetCount].AllotedBizTransactionTypeId,
                                                            targetAllocationDTOList[targetCount].AllotedHeaderTypeId,
                                                            targetAllocationDTOList[targetCount].AllocationAllotedHeaderId,
                                                            targetAllocationDTOList[targetCount].AllotedObjectTypeId,
                                                            targetAllocationDTOList[targetCount].AllocationAllotedObjectId,
                                                            targetAllocationDTOList[targetCount].ProcessId,
                                                            targetAllocationDTOList[targetCount].AllocationNature,
                                                            targetAllocationDTOList[targetCount].AllocationQuantity ,});


                }
                // Grouping step: for each raw row, if its key is not yet in targetTable, all raw
                // rows with that key are summed and added once.
                for (int _sourceTableCount = 0; _sourceTableCount < sourceTable.Rows.Count; _sourceTableCount++)
                {
                    // The seven key values are written as quoted literals and compared with the
                    // Int32 columns. A key already present in targetTable means it was grouped by
                    // an earlier row.
                    DataRow[] _drgetTargetTable = targetTable.Select("AllotBizTransactionTypeId='" + sourceTable.Rows[_sourceTableCount]["AllotBizTransactionTypeId"]?.ToString() + "' and " +
                                                                                                                 "AllotHeaderTypeId='" + sourceTable.Rows[_sourceTableCount]["AllotHeaderTypeId"]?.ToString() + "' and " +
                                                                                                                 "AllotHeaderId='" + sourceTable.Rows[_sourceTableCount]["AllotHeaderId"]?.ToString() + "' and " +
                                                                                                                 "AllotObjectTypeId='" + sourceTable.Rows[_sourceTableCount]["AllotObjectTypeId"]?.ToString() + "' and " +
                                                                                                                 "AllotObjectId='" + sourceTable.Rows[_sourceTableCount]["AllotObjectId"]?.ToString() + "' and " +
                                                                                                                 "ProcessId='" + sourceTable.Rows[_sourceTableCount]["ProcessId"]?.ToString() + "' and " +
                                                                                                                 "Nature='" + sourceTable.Rows[_sourceTableCount]["Nature"]?.ToString() + "'");
                    // Only the first raw row of each key reaches this block. Later rows with the
                    // same key find the grouped row and are skipped, so each key is summed exactly
                    // once.
                    if (_drgetTargetTable.Length == 0)
                    {
                        DataRow[] _drsourceTable = sourceTable.Select("AllotBizTransactionTypeId='" + sourceTable.Rows[_sourceTableCount]["AllotBizTransactionTypeId"]?.ToString() + "' and " +
                                                                                                   "AllotHeaderTypeId='" + sourceTable.Rows[_sourceTableCount]["AllotHeaderTypeId"]?.ToString() + "' and " +
                                                                                                   "AllotHeaderId='" + sourceTable.Rows[_sourceTableCount]["AllotHeaderId"]?.ToString() + "' and " +
                                                                                                   "AllotObjectTypeId='" + sourceTable.Rows[_sourceTableCount]["AllotObjectTypeId"]?.ToString() + "' and " +
                                                                                                   "AllotObjectId='" + sourceTable.Rows[_sourceTableCount]["AllotObjectId"]?.ToString() + "' and " +
                                                                                                   "ProcessId='" + sourceTable.Rows[_sourceTableCount]["ProcessId"]?.ToString() + "' and " +
                                                                                                   "Nature='" + sourceTable.Rows[_sourceTableCount]["Nature"]?.ToString() + "'");
                        // Example: raw rows for one key with Qty 3 and 2 produce a single
                        // targetTable row with Qty 5, and a third row with that key adds nothing
                        // further.
                        double _sumAllocationQty = 0;
                        for (int _drsourceTableCount = 0; _drsourceTableCount < _drsourceTable.Length; _drsourceTableCount++)
                        {
                            _sumAllocationQty += Convert.ToDouble(_drsourceTable[_drsourceTableCount]["Qty"]);
                        }
                        targetTable.Rows.Add(new object[] {sourceTable.Rows[_sourceTableCount]["AllotBizTransactionTypeId"],
                                                            sourceTable.Rows[_sourceTableCount]["AllotHeaderTypeId"],
                                                            sourceTable.Rows[_sourceTableCount]["AllotHeaderId"],
                                                            sourceTable.Rows[_sourceTableCount]["AllotObjectTypeId"],
                                                            sourceTable.Rows[_sourceTableCount]["AllotObjectId"],
                                                            sourceTable.Rows[_sourceTableCount]["ProcessId"],
                                                            sourceTable.Rows[_sourceTableCount]["Nature"],
                                                            _sumAllocationQty});
                    }
                }
                //Frame Target List
                targetAllocationDTOList = new List<AllocationDTO>();
                // The target list is rebuilt from the grouped rows, so each entry now stands for a
                // whole key rather than a single allocation.
                for (int TargetTable = 0; TargetTable < targetTable.Rows.Count; TargetTable++)
                {
                    AllocationDTO _AllocationDTO = new AllocationDTO();
                    // The rebuilt entries carry only the key fields, the summed quantity and type
                    // 1. No allocation id is set.
                    _AllocationDTO.AllocationType = 1;
                    _AllocationDTO.AllotedBizTransactionTypeId = Convert.ToInt32(targetTable.Rows[TargetTable]["AllotBizTransactionTypeId"]);
                    _AllocationDTO.AllotedHeaderTypeId = Convert.ToInt32(targetTable.Rows[TargetTable]["AllotHeaderTypeId"]);
                    _AllocationDTO.AllocationAllotedHeaderId = Convert.ToInt32(targetTable.Rows[TargetTable]["AllotHeaderId"]);
                    _AllocationDTO.AllotedObjectTypeId = Convert.ToInt32(targetTable.Rows[TargetTable]["AllotObjectTypeId"]);
                    _AllocationDTO.AllocationAllotedObjectId = Convert.ToInt32(targetTable.Rows[TargetTable]["AllotObjectId"]);
                    _AllocationDTO.ProcessId = Convert.ToInt32(targetTable.Rows[TargetTable]["ProcessId"]);
                    _AllocationDTO.AllocationNature = Convert.ToInt32(targetTable.Rows[TargetTable]["Nature"]);
                    _AllocationDTO.AllocationQuantity = Convert.ToDouble(targetTable.Rows[TargetTable]["Qty"]);
                    targetAllocationDTOList.Add(_AllocationDTO);
                }
                // aloTemp collects the returned rows.
                List<AllocationDTO> aloTemp = new List<AllocationDTO>();
                for (int pendCount = 0; pendCount < sourceAllocationTemp.Count; pendCount++)
                {
                    // _targetAlocationQty sums the grouped target quantities that match this
                    // source.
                    double _targetAlocationQty = 0;
                    for (int _targetCount = 0; _targetCount < targetAllocationDTOList.Count; _targetCount++)
                    {
                        // Without a process filter, the source's own ProcessId must equal the
                        // target key's ProcessId.
                        if (processId == 0)
                        {
                            if (
                                sourceAllocationTemp[pendCount].BizTransactionTypeId == targetAllocationDTOList[_targetCount].AllotedBizTransactionTypeId &&
                                sourceAllocationTemp[pendCount].ObjectHeaderTypeId == targetAllocationDTOList[_targetCount].AllotedHeaderTypeId &&
                                sourceAllocationTemp[pendCount].AllocationObjectHeaderId == targetAllocationDTOList[_targetCount].AllocationAllotedHeaderId &&
                                sourceAllocationTemp[pendCount].ObjectTypeId == targetAllocationDTOList[_targetCount].AllotedObjectTypeId &&
                                sourceAllocationTemp[pendCount].AllocationObjectId == targetAllocationDTOList[_targetCount].AllocationAllotedObjectId &&
                                sourceAllocationTemp[pendCount].ProcessId == targetAllocationDTOList[_targetCount].ProcessId &&
                                sourceAllocationTemp[pendCount].AllocationNature == targetAllocationDTOList[_targetCount].AllocationNature
                                )
                            {
                                _targetAlocationQty += targetAllocationDTOList[_targetCount].AllocationQuantity;
                            }
                        }
                        else
                        {
                            // With a process filter, six fields are compared and the source's
                            // ProcessId is ignored. Only grouped targets whose ProcessId equals
                            // the requested processId are added.
                            if (
                                sourceAllocationTemp[pendCount].BizTransactionTypeId == targetAllocationDTOList[_targetCount].AllotedBizTransactionTypeId &&
                                sourceAllocationTemp[pendCount].ObjectHeaderTypeId == targetAllocationDTOList[_targetCount].AllotedHeaderTypeId &&
                                sourceAllocationTemp[pendCount].AllocationObjectHeaderId == targetAllocationDTOList[_targetCount].AllocationAllotedHeaderId &&
                                sourceAllocationTemp[pendCount].ObjectTypeId == targetAllocationDTOList[_targetCount].AllotedObjectTypeId &&
                                sourceAllocationTemp[pendCount].AllocationObjectId == targetAllocationDTOList[_targetCount].AllocationAllotedObjectId &&
                                sourceAllocationTemp[pendCount].AllocationNature == targetAllocationDTOList[_targetCount].AllocationNature)
                            {
                                // Example: processId 7 with grouped targets for processes 7 and 9
                                // on the same allotted line adds only the process 7 quantity.
                                if (targetAllocationDTOList[_targetCount].ProcessId == processId)
                                {
                                    _targetAlocationQty += targetAllocationDTOList[_targetCount].AllocationQuantity;
                                }
                            }
                        }
                    }
                    // A new DTO is built from the source row. Display fields are copied exactly as
                    // the chosen branch selected them.
                    AllocationDTO _AllocationDTO = new AllocationDTO();
                    _AllocationDTO.AllocationNature = sourceAllocationTemp[pendCount].AllocationNature;
                    _AllocationDTO.AllocationId = sourceAllocationTemp[pendCount].AllocationId;
                    _AllocationDTO.BizTransactionTypeId = sourceAllocationTemp[pendCount].BizTransactionTypeId;
                    _AllocationDTO.ObjectHeaderTypeId = sourceAllocationTemp[pendCount].ObjectHeaderTypeId;
                    _AllocationDTO.AllocationObjectHeaderId = sourceAllocationTemp[pendCount].AllocationObjectHeaderId;
                    _AllocationDTO.ObjectTypeId = sourceAllocationTemp[pendCount].ObjectTypeId;
                    _AllocationDTO.AllocationObjectId = sourceAllocationTemp[pendCount].AllocationObjectId;
                    _AllocationDTO.ProcessId = sourceAllocationTemp[pendCount].ProcessId;
                    _AllocationDTO.Priority = sourceAllocationTemp[pendCount].Priority;
                    _AllocationDTO.SKUId = sourceAllocationTemp[pendCount].SKUId;
                    _AllocationDTO.SKUCode = sourceAllocationTemp[pendCount].SKUCode;
                    _AllocationDTO.SKUName = sourceAllocationTemp[pendCount].SKUName;
                    _AllocationDTO.SKUColorId = sourceAllocationTemp[pendCount].SKUColorId;
                    _AllocationDTO.SKUColorName = sourceAllocationTemp[pendCount].SKUColorName;
                    _AllocationDTO.SKUCountId = sourceAllocationTemp[pendCount].SKUCountId;
                    _AllocationDTO.SKUCountName = sourceAllocationTemp[pendCount].SKUCountName;
                    _AllocationDTO.ItemId = sourceAllocationTemp[pendCount].ItemId;
                    _AllocationDTO.ItemCode = sourceAllocationTemp[pendCount].ItemCode;
                    _AllocationDTO.ItemName = sourceAllocationTemp[pendCount].ItemName;
                    _AllocationDTO.ProcessForItemId = sourceAllocationTemp[pendCount].ProcessForItemId;
                    _AllocationDTO.ProcessForItemCode = sourceAllocationTemp[pendCount].ProcessForItemCode;
                    _AllocationDTO.ProcessForItemName = sourceAllocationTemp[pendCount].ProcessForItemName;
                    _AllocationDTO.MachineTypeId = sourceAllocationTemp[pendCount].MachineTypeId;
                    _AllocationDTO.MachineTypeName = sourceAllocationTemp[pendCount].MachineTypeName;
                    _AllocationDTO.HeaderName = sourceAllocationTemp[pendCount].HeaderName;
                    _AllocationDTO.HeaderDate = sourceAllocationTemp[pendCount].HeaderDate;
                    _AllocationDTO.RefNumber = sourceAllocationTemp[pendCount].RefNumber;
                    _AllocationDTO.RefDate = sourceAllocationTemp[pendCount].RefDate;
                    _AllocationDTO.PartyId = sourceAllocationTemp[pendCount].PartyId;
                    _AllocationDTO.PartyName = sourceAllocationTemp[pendCount].PartyName;
                    _AllocationDTO.PartyBranchId = sourceAllocationTemp[pendCount].PartyBranchId;
                    _AllocationDTO.PartyBranchName = sourceAllocationTemp[pendCount].PartyBranchName;
                    _AllocationDTO.HeaderDetailId = sourceAllocationTemp[pendCount].HeaderDetailId;
                    // The combined quantity is rounded to three decimals through a formatted
                    // string. For example, 2.5 plus 1.23456 gives "3.735", which is read back as
                    // 3.735.
                    _AllocationDTO.AllocationQuantity = Convert.ToDouble(string.Format("{0:0.000}", sourceAllocationTemp[pendCount].AllocationQuantity + _targetAlocationQty));
                    // ActualQuantity is copied from the source row, including any allotted
                    // quantities added in the allot step. Target quantities are not added to it.
                    _AllocationDTO.ActualQuantity = sourceAllocationTemp[pendCount].ActualQuantity;
                    _AllocationDTO.WorkCenterId = sourceAllocationTemp[pendCount].WorkCenterId;
                    _AllocationDTO.WorkCenterName = sourceAllocationTemp[pendCount].WorkCenterName;
                    _AllocationDTO.ReceivedbyId = sourceAllocationTemp[pendCount].ReceivedbyId;
                    _AllocationDTO.ReceivedbyName = sourceAllocationTemp[pendCount].ReceivedbyName;
                    // needAll 0 keeps only rows whose combined quantity is above 0. needAll 1
                    // keeps every source row.
                    if (needAll == 0)
                    {
                        // The test uses the unrounded sum. For example, 0.0004 passes and is
                        // returned with AllocationQuantity 0, while 0 or any negative sum is
                        // dropped.
                        if (sourceAllocationTemp[pendCount].AllocationQuantity + _targetAlocationQty > 0)
                        {
                            aloTemp.Add(_AllocationDTO);
                        }
                    }

                    else if (needAll == 1)
                    {
                        aloTemp.Add(_AllocationDTO);
                    }
                }
                // Commit runs only after all three queries and the merge have finished, so a
                // failure at any earlier point takes the Rollback path instead.
                _genericLazyLoadingFrameDAL.Commit();
                return aloTemp;
            }
            catch (Exception e)
            {
                // Rollback is skipped when the failure happened before the DAL was created,
                // because the reference is then still null.
                if (_genericLazyLoadingFrameDAL != null) { _genericLazyLoadingFrameDAL.Rollback(); }
                // The exception is rethrown after the rollback, so callers still see the failure.
                throw e;
            }
            finally { _genericLazyLoadingFrameDAL = null; }
        }


    }
}
