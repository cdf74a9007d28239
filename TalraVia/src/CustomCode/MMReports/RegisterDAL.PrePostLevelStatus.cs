/*
 * Builds a pending-allocation report as raw SQL and attaches party-branch add-on values to its
 * rows. The main method reads three switches from the first criteria section and chooses between a
 * full select and a count over the same pending and adjustment tables. It then appends filters,
 * criteria and ordering, in that order, and runs the text. For full rows it loads the whole result
 * at once and stages each row's party branch id in a session temporary table. It reads the
 * configured add-on columns for those ids and matches each add-on row back by the id that
 * SplitJsonRow pulls from the row's JSON form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.DBObject;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.Inspection;

namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL : IRegisterDAL
    {
        /// <summary>
        /// Builds the pending-allocation status report, tracing each pending document back two
        /// levels and forward three levels of adjustments. When Count is true it returns one DTO
        /// whose NumberOfRecords holds the total. Otherwise it returns the full rows, each with
        /// that row's party-branch add-on fields attached. FirstNumber and MaxResult are not applied;
        /// the main select and the add-on lookup both run with -1 for both.
        /// </summary>
        public List<SubContractSettlementWithInspectionReportDTO> GetPrePostLevelStatusReportWithCharges(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Both helpers are created fresh for each call, and the finally block drops these
            // references whether the method returns or throws.
            IGenericFrameDAL GenericObjectNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Stays null until a connection for the add-on lookup is needed; it is reassigned with
            // different flags before its first use.
            IGenericLazyLoadingFrameDAL GenericlazyLoadingFrameDAL = null;
            try
            {
                // Query is built up in stages and then reused as scratch text for the temp-table
                // and add-on statements.
                string Query = "";
                string PartyBranchs = "";

                // Collects one " and ... in(...)" clause per partybranchid criterion. It reaches
                // the SQL only through the named-parameter replacement further down.
                string ReplaceFilter = "";
                // The default carries a leading space, so it differs from "0" and the
                // pending-quantity filter is on unless a caller sends exactly "0".
                string PendingOnly = " 1";
                // The default "0" turns the adjustment-present filter on, so by default only
                // pending rows with at least one first-level adjustment are kept.
                string OnlyToShowAdjDocumentAvailable = "0";
                // This check covers only a null criteria object. The loop below also reads
                // SectionCriteriaList[0], so at least one section must be present or indexing
                // throws.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException("Criteria Must be supplied");
                }
                int kk;
                // Only the first section is scanned. Within it, a repeated PendingOnly or
                // OnlyToShowAdjDocumentAvailable entry overwrites the earlier one, while repeated
                // partybranchid entries each add their own clause.
                for (kk = 0; kk < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; kk++)
                {

                    // Both sides are lower-cased, so the field name matches in any letter case.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldName.ToLower() == "partybranchid".ToLower())
                    {
                        long ParsedId;
                        // Keeps only the comma-separated pieces that parse as long, which keeps
                        // the in-list numeric. For example, " 12, x ,7" becomes "12,7". If no
                        // piece parses, the clause ends up as "in()".
                        PartyBranchs = string.Join(",", Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldValue).Split(',').Select(Id => Id.Trim()).Where(Id => long.TryParse(Id, out ParsedId)));
                        ReplaceFilter = ReplaceFilter + " and  vpallocdetail.PartyBranchId in(" + PartyBranchs + ")";

                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldName.ToLower() == "pendingonly".ToLower())
                    {
                        // The value is taken as text and later compared only with the exact string
                        // "0".
                        PendingOnly = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldValue);

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldName.ToLower() == "onlytoshowadjdocumentavailable".ToLower())
                    {
                        OnlyToShowAdjDocumentAvailable = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[kk].FieldValue);

                    }



                }
                GenericlazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);


                // Each level is linked by PREALLOTEDALLOCATIONID pointing at the parent's
                // ALLOTEDALLOCATIONID. pre and prepre walk back from a, and adj, secondadj and
                // thirdadj walk forward from a. All of these are left joins, so missing levels
                // yield nulls and not dropped rows. The left joins hang off a in a comma-separated
                // from list, so their ON clauses may refer only to a and to tables joined after
                // it. head and the master tables listed after the commas are tied in through the
                // where list. SADJStatus, HeadStatus and the other status columns map codes 0 to 5
                // to text and give '' for any other code.
                if (!Count)
                {
                    // Each pending row fans out across its earlier rows and its first-, second-
                    // and third-level adjustments. Quantity and value columns are therefore shown
                    // only on the first row of their group, chosen by row_number: a.objectid for
                    // the pending quantity and value, a.objectid with the adjustment and
                    // secondadj.objectheaderid for the adjustment ones, and a.objectid with
                    // secondadj.objectheaderid otherwise. They are 0 or '' on the other rows so a total over the
                    // report does not count them twice. Rows whose adjustment carries transaction
                    // id -1499999742 blank the adjustment columns and fill the PRClosed columns
                    // instead. Second-level rows whose class is -1399999953 fill the POClosed
                    // columns instead of the SecondAlloc columns. The query ends in a plain where
                    // list so that later filters can be appended with "and".
                    Query = @"
  
   
 select
               Isnull(PRE.objectheaderid, -1)         AS PreDocumentId,
               CONVERT(varchar, pre.documentdate, 105)  AS PreDocumentDate,
               PRE.documentnumber AS PreDocumentNumber,
               PRE.QUANTITY AS PreQuantity,
               Isnull(PREPRE.objectheaderid, -1)      AS PrePreDocumentId,
               CONVERT(varchar, PREPRE.documentdate, 105) AS PrePreDocumentDate,
               PREPRE.documentnumber AS PrePreDocumentNumber,  
PREPre.QUANTITY AS PrePreQuantity,
prehead.remarks as PreRemarks,
precreatedby.employeename as PreCreatedBy,
predepartment.departmentname as PreDepartmentName,
CONVERT(VARCHAR(8),prehead.createdon,108) as PreDocumentTime,
preitem.itemcode as PreItemCode,
preitem.itemname as PreItemName,
precur.currencycode as PreCurrencyCode,
               --selected document
               a.objectheaderid AS DocumentId,
               BT.biztransactiontypename AS BIZTransactionTypeName,
               BT.biztransactiontypecode AS BIZTransactionTypeCode,
               a.documentnumber AS DocumentNumber,
               CONVERT(varchar, a.documentdate, 105) AS DocumentDate,
               CASE a.objecttypeid WHEN -1899997494 THEN 'I' ELSE 'O' END AS ItemType,
               CASE a.objecttypeid WHEN -1899997494 THEN 0 ELSE 1 END AS Type,
               a.itemid AS ItemId,
               item.itemcode AS ItemCode,
               item.itemname AS ItemName,
               a.skuid AS SKUId,
               sku.skucode AS SKUCode,
               sku.skuname AS SKUName,
  case when 
              row_number() over(partition by a.objectid,secondadj.objectheaderid order by a.objectheaderid) =1 then a.quantity
			  else 0 end AS DocumentQuantity,
               case when 
              row_number() over(partition by a.objectid order by a.objectheaderid) =1 then a.pendingquantity
			  else 0 end AS PendingQuantity,
               ISNULL(sadjhead.partybranchid,-1) AS PartyBranchId,
               a.workcenterid AS WorkCenterId,
               pb.partybranchname AS PartyBranchName,
               wc.workcentername AS WorkCenterName,
               uom.uomcode AS UOMCode,
               ISNULL(cur.currencycode,'')           AS CurrencyCode,
               ISNULL(mmdtl.rate, 0)               AS Rate,
               case when 
              row_number() over(partition by a.objectid order by a.objectheaderid) =1 then ISNULL(mmdtl.itembasicvalue, 0)
			  else 0 end        AS Value,

               ----------    ADJUSTMENT DETAIL ------------
               case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then adj.objectheaderid else -1 end AS AdjDocumentId,
               case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then adj.biztransactiontypeid else -1 end AS AdjBIZTransactionTypeId,
               case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then adjBT.biztransactiontypename else '' end AS AdjBIZTransactionTypeName,
               case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then adjBT.biztransactiontypecode else '' end AS AdjBIZTransactionTypeCode,
               case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>(-1499999742 ) then CONVERT(varchar, adj.documentdate, 105)  else '' end AS AdjDocumentDate,
               case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then  adj.documentnumber else '' end AS AdjDocumentNumber,
               --adj.QUANTITY AS AdjQuantity,
               case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then
case when 
              row_number() over(partition by a.objectid,adj.ALLOTEDALLOCATIONID,secondadj.objectheaderid order by a.objectheaderid) =1 then adj.QUANTITY else 0 end else 0  end AS AdjQuantity,
              case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then adj.pendingquantity else 0 end AS AdjPendingQuantity,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then sadjhead.partyreferencenumber else '' end as AdjPartyReferenceNumber,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then CONVERT(varchar, sadjhead.partyreferenceDate, 105)  else '' end as AdjPartyReferenceDate,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then adjcc.costcentername else '' end as AdjCostCenterName,




case when SecondadjBT.BIZTRANSACTIONCLASSID =-1399999953 then secondadj.documentnumber else '' end  AS   POClosingNumber,
case when SecondadjBT.BIZTRANSACTIONCLASSID =-1399999953 then CONVERT(varchar, secondadj.documentdate, 105) else '' end  AS   POClosingDate,
case when isnull(SecondadjBT.BIZTRANSACTIONCLASSID,-1)=-1399999953 then secondadj.QUANTITY else 0 end as POClosedQuantity,
case when isnull(SecondadjBT.BIZTRANSACTIONCLASSID,-1)=-1399999953 then 'PO Closed' else '' end as POClosedStatus,
case when isnull(SecondadjBT.BIZTRANSACTIONCLASSID,-1)=-1399999953 then ssadjdepartment.departmentname else '' end POClosedDepartmentName,
case when isnull(SecondadjBT.BIZTRANSACTIONCLASSID,-1)=-1399999953 then ssadjcreatedby.employeename else '' end POClosedByName,
               ------------------------ second level allocation detail----------------------  
  case when SecondadjBT.BIZTRANSACTIONCLASSID <>-1399999953 
            then case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 
	        then  secondadj.objectheaderid else -1 end 
			else -1 end AS   SecondAllocDocumentId,
  case when SecondadjBT.BIZTRANSACTIONCLASSID <>-1399999953 then
  case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then  secondadj.biztransactiontypeid else -1 end 
  else -1 end AS   SecondAllocBIZTransactionTypeId,
  case when SecondadjBT.BIZTRANSACTIONCLASSID <>-1399999953 then
  case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then  SecondadjBT.biztransactiontypename else '' end
  else '' end AS   SecondAllocBIZTransactionTypeName,
  case when SecondadjBT.BIZTRANSACTIONCLASSID <>-1399999953 then
  case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then  SecondadjBT.biztransactiontypecode else '' end 
  else '' end AS   SecondAllocBIZTransactionTypeCode,
  case when SecondadjBT.BIZTRANSACTIONCLASSID <>-1399999953 then
  case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then  CONVERT(varchar, secondadj.documentdate, 105) else '' end 
  else '' end AS   SecondAllocDocumentDate,
  case when SecondadjBT.BIZTRANSACTIONCLASSID <>-1399999953 then
  case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then  secondadj.documentnumber else '' end 
  else '' end AS   SecondAllocDocumentNumber,
               --secondadj.quantity As   SecondAllocAdjQuantity,
case when SecondadjBT.BIZTRANSACTIONCLASSID <>-1399999953 then
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then
case when 
              row_number() over(partition by a.objectid,secondadj.objectheaderid order by a.objectheaderid) =1 then
secondadj.quantity else 0 end else 0 end else 0 end as SecondAllocAdjQuantity,
 
case when SecondadjBT.BIZTRANSACTIONCLASSID <>-1399999953 then
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then secondadj.pendingquantity else 0 end else 0 end AS   SecodAdjPendingQuantity,


case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then adjdetail.remarks else '' end as SADJRemarks,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then sadjcreatedby.employeename else '' end as SADJCreatedBy,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then SADJdepartment.departmentname else '' end as SADJDepartmentName,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then CONVERT(VARCHAR(8),SADJhead.createdon,108) else '' end  as SADJDocumentTime,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then CONVERT(varchar, SADJhead.createdon, 105) else '' end  as ADJDocumentCreatedOn,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then SADJitem.itemcode else '' end as SADJItemCode,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then SADJitem.itemname else '' end as SADJItemName,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then SADJcur.currencycode else '' end as SADJCurrencyCode,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then mp.partyname else '' end  as AdjPartyName,


case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then CONVERT(VARCHAR(8),head.createdon,108) else '' end  as DocumentTime,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then  CONVERT(varchar, head.createdon, 105) else '' end  as DocumentCreatedOn,

case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then CAST(DATEDIFF(DAY, head.modifiedon ,sadjhead.modifiedon)  AS VARCHAR(20)) 
else '' end as DocumentTurnOverTime,


case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then createdby.employeename else '' end  as CreatedByName,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then dept.departmentname else '' end  as DepartmentName,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then incharge.employeecode else '' end as InchargeCode,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then incharge.employeename else '' end as InchargeName,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then mmdtl.remarks else '' end  as Remarks,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then country.countryname else '' end as CountryName,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then ou.organizationunitname else '' end  as EntityName,

case when SecondadjBT.BIZTRANSACTIONCLASSID <>-1399999953 then
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then ssadjcreatedby.employeename else '' end else '' end  as SecondAllocCreatedByName,
 
case when SecondadjBT.BIZTRANSACTIONCLASSID <>-1399999953 then
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then ssadjdetail.remarks else '' end else '' end   as SecondAllocRemarks,
 
case when SecondadjBT.BIZTRANSACTIONCLASSID <>-1399999953 then
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then
case when 
              row_number() over(partition by a.objectid,secondadj.objectheaderid order by a.objectheaderid) =1 then
CONVERT(VARCHAR(8),ssadjhead.createdon,108) else '' end else  '' end else '' end
SSADJDocumentTime,
case when SecondadjBT.BIZTRANSACTIONCLASSID <>-1399999953 then
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then CONVERT(varchar, ssadjhead.createdon, 105)  else '' end else '' end as SSADJDocumentCreatedOn,
case when SecondadjBT.BIZTRANSACTIONCLASSID <>-1399999953 then
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then ssadjdepartment.departmentname else '' end else '' end  as SSADJDepartmentName,
 
case when SecondadjBT.BIZTRANSACTIONCLASSID <>-1399999953 then
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then
case when 
              row_number() over(partition by a.objectid,secondadj.objectheaderid order by a.objectheaderid) =1 then
ISNULL(ssadjdetail.itemnetvaluefc, 0)   else 0 end else 0 end else 0 end SSADJValue,
 
case when SecondadjBT.BIZTRANSACTIONCLASSID <>-1399999953 then 
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then ssadjcur.currencycode else '' end else '' end as SSADJCurrencyCode,
--Third Adj Details
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then thirdadj.DOCUMENTNUMBER else '' end ThirdAdjDocumentNumber,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then CONVERT(varchar, thirdadj.documentdate, 105) else '' end ThirdAdjDocumentDate,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then thirdadj.QUANTITY else 0 end as ThirdAdjQuantity,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then ISNULL(thiradjdetail.itemnetvaluefc, 0)  else 0 end  AS ThirdADJValue,
 
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then thirdadjcur.currencycode else '' end as ThirdADJCurrencyCode,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then thirdadjcreatedby.EMPLOYEENAME else '' end as ThirdADJCreatedByName,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then CONVERT(varchar, thiradjhead.createdon, 105) else '' end  as ThirdADJDocumentCreatedOn,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then CONVERT(VARCHAR(8),thiradjhead.createdon,108) else '' end  as ThirdADJCreatedOn,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then thirdajdepartment.departmentname else '' end as ThirdADJDepartmentName,

case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then thirdadj.partyreferencenumber else '' end as ThirdAdjPartyReferenceNumber,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then CONVERT(varchar, thirdadj.partyreferenceDate, 105)  else '' end as ThirdAdjPartyReferenceDate,

case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then thiradjhead.remarks else '' end as ThirdAdjRemarks,

case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then isnull(adj.QUANTITY,0)- isnull(secondadj.quantity,0) else 0 end  AS AdjBalanceQuantity,


case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then
case when 
              row_number() over(partition by a.objectid,secondadj.objectheaderid order by a.objectheaderid) =1 then
ISNULL(ssadjdetail.itemnetvaluegc, 0)    else 0 end else 0 end SSADJValueGC,

case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then
ISNULL(thiradjdetail.itemnetvaluegc, 0)   else 0 end      AS ThirdADJValueGC,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then
case when 
              row_number() over(partition by a.objectid,adj.ALLOTEDALLOCATIONID,secondadj.objectheaderid order by a.objectheaderid) =1 then
adjdetail.itemnetvaluefc else 0 end else 0 end  as  AdjValue,

case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then
case when 
              row_number() over(partition by a.objectid,adj.ALLOTEDALLOCATIONID,secondadj.objectheaderid order by a.objectheaderid) =1 then
adjdetail.itemnetvaluegc else 0 end else 0 end as AdjValueGC,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then  CONVERT(varchar, head.modifiedon, 105) else '' end  as ModifiedOn,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then CONVERT(varchar, sadjhead.modifiedon, 105)  else '' end as SADJModifiedOn,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then CONVERT(varchar, ssadjhead.modifiedon, 105)  else '' end as SSADJModifiedOn,

case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then CONVERT(VARCHAR(8),head.modifiedon,108) else '' end  as HeadModifiedTime,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then CONVERT(VARCHAR(8),sadjhead.modifiedon,108) else '' end  as SADJModifiedTime,

case when SecondadjBT.BIZTRANSACTIONCLASSID <>-1399999953 then 
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then
case when 
              row_number() over(partition by a.objectid,secondadj.objectheaderid order by a.objectheaderid) =1 then
CONVERT(VARCHAR(8),ssadjhead.modifiedon,108) else '' end else '' end else '' end SSADJModifiedTime,

case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then
CONVERT(VARCHAR(8),thiradjhead.modifiedon,108) else '' end  as ThirdADJModifiedTime,

case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then
CONVERT(varchar, thiradjhead.modifiedon, 105) else '' end as ThirdADJModifiedOn,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then thirdAdjModified.employeename else '' end as ThirdADJModifiedByName,

case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then  
case when sadjhead.status =0 then 'Pending'
     when sadjhead.status =1 then 'Approved' 
     when sadjhead.status =2 then 'Rejected'
     when sadjhead.status =3 then 'Amended'
     when sadjhead.status =4 then 'InActive'
     when sadjhead.status =5 then 'Archived' else '' end else '' end as SADJStatus,

case when head.status =0  then 'Pending'
     when head.status =1 then 'Approved' 
     when head.status =2 then 'Rejected'
     when head.status =3 then 'Amended'
     when head.status =4 then 'InActive'
     when head.status =5 then 'Archived' else '' end as HeadStatus,

case when SecondadjBT.BIZTRANSACTIONCLASSID <>-1399999953 then
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then 
case when ssadjhead.status =0  then 'Pending'
     when ssadjhead.status =1 then 'Approved' 
     when ssadjhead.status =2 then 'Rejected'
     when ssadjhead.status =3 then 'Amended'
     when ssadjhead.status =4 then 'InActive'
     when ssadjhead.status =5 then 'Archived' else '' end else '' end else '' end  as SSADJHeadStatus,

case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then 
case when thiradjhead.status =0 then 'Pending'
     when thiradjhead.status =1 then 'Approved' 
     when thiradjhead.status =2 then 'Rejected'
     when thiradjhead.status =3 then 'Amended'
     when thiradjhead.status =4 then 'InActive'
     when thiradjhead.status =5 then 'Archived' else '' end else '' end  as ThirdADJHeadStatus,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then pt.paymenttermname else '' end  as PaymentTermName,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then pt.paymenttermcode else '' end as PaymentTermCode,

case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then pt.remarks else '' end as PaymentTermRemarks,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)=-1499999742 then sadjcreatedby.employeename else '' end as PRClosedBy,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)=-1499999742 then sadjdepartment.departmentname else '' end as PRClosedDepartmentName,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)<>-1499999742 then dept.departmentname else '' end as HeadDepartmentName,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)=-1499999742 then adj.QUANTITY else 0 end as PRClosedQuantity,
case when isnull(adjbiztype.BIZTRANSACTIONID,-1)=-1499999742  then 'Closed' else '' end as PRClosedStatus
from
tmmhead head,
            TPENDINGALLOCATION a
            left outer join TMMDETAIL mmdtl on(a.Objectid= mmdtl.DOCUMENTDETAILID  and a.objecttypeid= -1899997854)
            left outer join MCURRENCY cur on(mmdtl.transactioncurrencyid = cur.currencyid)
			left outer join TPENDINGALLOCATION pre on(a.PREALLOTEDALLOCATIONID = pre.ALLOTEDALLOCATIONID)
left outer join tmmhead prehead on (pre.objectheaderid = prehead.documentid)
left outer join memployee precreatedby on (prehead.createdbyid = precreatedby.employeeid)
left outer join mdepartment predepartment on (precreatedby.departmentid= predepartment.departmentid)
left outer join mitem preitem on (pre.itemid= preitem.itemid)
left outer join mcurrency precur on(prehead.CURRENCYID  = precur.currencyid)
            left outer join TPENDINGALLOCATION prepre on(pre.PREALLOTEDALLOCATIONID = prepre.ALLOTEDALLOCATIONID)
            left outer join TPENDINGALLOCATION adj on(adj.PREALLOTEDALLOCATIONID = a.ALLOTEDALLOCATIONID )

			left outer join MBIZTRANSACTIONTYPE  adjbiztype on(adjbiztype.BIZTRANSACTIONTYPEID = adj.BIZTRANSACTIONTYPEID)
 
	


---Adj Document Details----
left outer join tmmhead sadjhead on (adj.objectheaderid = sadjhead.documentid)
left outer join tmmdetail adjdetail on (adjdetail.documentid = sadjhead.documentid and adjdetail.documentdetailid=adj.objectid and a.objecttypeid= -1899997854 and adj.ITEMID =adjdetail.ITEMID  )
left outer join mcostcenter adjcc on (adjcc.costcenterid=adjdetail.costcenterid)
left outer join memployee sadjcreatedby on (sadjhead.createdbyid = sadjcreatedby.employeeid)
left outer join mdepartment sadjdepartment on (sadjdepartment.departmentid= sadjcreatedby.departmentid)
left outer join mitem sadjitem on (adj.itemid= sadjitem.itemid)
left outer join mcurrency sadjcur on(sadjhead.CURRENCYID  = sadjcur.currencyid)
left outer join memployee incharge on (adjdetail.REFERENCEEMPLOYEEID = incharge.employeeid)
left outer join MPARTY mp on (mp.PARTYID =sadjhead.PARTYID)
left outer join mpartybranch adjpb on (adjpb.partybranchid=sadjhead.partybranchid)
left outer join MPAYMENTTERM pt on (pt.paymenttermid = adjpb.PURCHASEPAYMENTTERMID)
left outer join maddress pdaddress on(adjpb.defaultaddressid = pdaddress.addressid)
left outer join mcountry country on(pdaddress.countryid = country.countryid)
            left outer join MBIZTRANSACTIONTYPE adjbt on(adj.biztransactiontypeid= adjbt.biztransactiontypeid)
----second Adj----

            left outer join TPENDINGALLOCATION secondadj on(secondadj.PREALLOTEDALLOCATIONID = adj.ALLOTEDALLOCATIONID)
left outer join tmmhead ssadjhead on (secondadj.objectheaderid = ssadjhead.documentid)
left outer join tmmdetail ssadjdetail on (ssadjdetail.documentid = ssadjhead.documentid and ssadjdetail.documentdetailid=secondadj.objectid and a.objecttypeid= -1899997854 and secondadj.ITEMID =ssadjdetail.ITEMID  )
left outer join mcurrency ssadjcur on(ssadjhead.CURRENCYID  = ssadjcur.currencyid)

left outer join memployee ssadjcreatedby on (ssadjhead.createdbyid = ssadjcreatedby.employeeid)
left outer join mdepartment ssadjdepartment on (ssadjdepartment.departmentid= ssadjcreatedby.departmentid)
            left outer join MBIZTRANSACTIONTYPE secondadjbt on(secondadj.biztransactiontypeid= secondadjbt.biztransactiontypeid)
  left outer join TPENDINGALLOCATION thirdadj on(thirdadj.PREALLOTEDALLOCATIONID = secondadj.ALLOTEDALLOCATIONID)
				 left outer join tmmhead thiradjhead on (thirdadj.objectheaderid = thiradjhead.documentid)
left outer join tmmdetail thiradjdetail on (thiradjdetail.documentid = thiradjhead.documentid and thiradjdetail.documentdetailid=thirdadj.objectid and thirdadj.objecttypeid= -1899997854 and thirdadj.ITEMID =thiradjdetail.ITEMID  )
left outer join mcurrency thirdadjcur on(thiradjhead.CURRENCYID  = thirdadjcur.currencyid)
left outer join memployee thirdadjcreatedby on (thiradjhead.createdbyid = thirdadjcreatedby.employeeid)
left outer join memployee thirdAdjModified on (thiradjhead.MODIFIEDBYID = thirdAdjModified.employeeid)
left outer join mdepartment thirdajdepartment on (thirdadjcreatedby.departmentid= thirdajdepartment.departmentid)
            ,MBIZTRANSACTIONTYPE bt
            ,mitem item,
            msku sku,
            mpartybranch pb,
            MWORKCENTER wc,
            muom uom ,memployee createdby,mdepartment dept,morganizationunit ou
            where 1=1
            and a.BIZTRANSACTIONTYPEID = head.BIZTRANSACTIONTYPEID
and head.documentid=a.objectheaderid
and head.BIZTRANSACTIONTYPEID=bt.BIZTRANSACTIONTYPEID
            and a.itemid=item.itemid
            and a.skuid=sku.skuid
            and a.PARTYBRANCHID = pb.partybranchid
            and a.WORKCENTERID = wc.workcenterid
and head.CREATEDBYID = createdby.employeeid
--and head.MODIFIEDBYID = createdby.employeeid
and createdby.DEPARTMENTID = dept.departmentid
and head.ouid=ou.ouid
 and item.STOCKUOMID = uom.uomid
--and adj.OBJECTHEADERID is not null





            
";
                }
                else
                {
                    // Joins adj, sadjhead, secondadj and thirdadj for two reasons. The filters
                    // appended next refer to adj.objectheaderid and a.PendingQuantity, so those
                    // tables must be in scope. The count also runs over the adjustment fan-out and
                    // not one row per pending document. The where list starts with a real
                    // condition, so an appended "and" still forms valid SQL.
                    Query = @"select 
             count(head.documentid) as DocumentId
            
            from
tmmhead head,
            TPENDINGALLOCATION a
     left outer join TMMDETAIL mmdtl on(a.Objectid= mmdtl.DOCUMENTDETAILID  and a.objecttypeid= -1899997854)
left outer join TPENDINGALLOCATION adj on(adj.PREALLOTEDALLOCATIONID = a.ALLOTEDALLOCATIONID )
left outer join tmmhead sadjhead on (adj.objectheaderid = sadjhead.documentid)
left outer join TPENDINGALLOCATION secondadj on(secondadj.PREALLOTEDALLOCATIONID = adj.ALLOTEDALLOCATIONID)
left outer join TPENDINGALLOCATION thirdadj on(thirdadj.PREALLOTEDALLOCATIONID = secondadj.ALLOTEDALLOCATIONID),
 MBIZTRANSACTIONTYPE bt,
            mitem item,
            msku sku,
            mpartybranch pb,
            MWORKCENTER wc,
            muom uom ,memployee createdby,mdepartment dept,morganizationunit ou
            where
            a.BIZTRANSACTIONTYPEID = bt.BIZTRANSACTIONTYPEID
and head.documentid=a.objectheaderid
and head.BIZTRANSACTIONTYPEID=bt.BIZTRANSACTIONTYPEID
            and a.itemid=item.itemid
            and a.skuid=sku.skuid
            and a.PARTYBRANCHID = pb.partybranchid
            and a.WORKCENTERID = wc.workcenterid
and head.CREATEDBYID = createdby.employeeid
and createdby.DEPARTMENTID = dept.departmentid
and head.ouid=ou.ouid
            and item.STOCKUOMID = uom.uomid
                 
";
                }

                // Requiring adj.objectheaderid to be non-null removes the rows where the left join
                // found no adjustment. For example, a pending document with no follow-up
                // allocation drops out while this switch is "0".
                if (OnlyToShowAdjDocumentAvailable == "0")
                {
                    // Every appended fragment ends in a newline. The next fragment therefore
                    // starts on its own line and cannot merge into the previous text or into a
                    // trailing "--" line.
                    Query = Query + @" and isnull(adj.objectheaderid,-1)<>-1 
";


                }

                // Any value other than the exact text "0" keeps only rows whose own pending
                // quantity is above zero. This includes the default " 1" and, for example, "0 "
                // with a trailing space.
                if (PendingOnly != "0")
                {
                    Query = Query + @"and a.PendingQuantity>0
";

                }

                // The request's criteria are applied first and the logged-in user's criteria
                // second. Both applications must come before the order by, because SQL accepts no
                // conditions after it.
                Query = ApplyPrePostLevelStatusReportWithCharges(Query, CriteriaDTO, LoginDTO);
                Query = ApplyPrePostLevelStatusReportWithCharges(Query, LoginDTO.UserCriteriaDTO, LoginDTO);
                //Order by
                if (!Count)
                {
                    // The ordering is added last and only for the full select, because a count
                    // needs no order.
                    Query = Query + @"order by head.documentdate,head.documentnumber  
";
                }
                // Names and values are paired by position, so the first name is replaced by
                // ReplaceFilter, the second by the second value, and so on. Keep the two arrays
                // the same length and in the same order.
                string[] ReplaceNamedParametersCriteria = { "replacefilter", "pendingonly", "onlytoshowadjdocumentavailable" };

                object[] InValuesCriteria = { ReplaceFilter, "PendingOnly", "OnlyToShowAdjDocumentAvailable" };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, ReplaceNamedParametersCriteria, InValuesCriteria);

                if (!Count)
                {
                    // Passing -1 for both MaximumResult and FirstNumber loads every matching row.
                    // The FirstNumber and MaxResult arguments of this method never reach the
                    // select.
                    List<SubContractSettlementWithInspectionReportDTO> Result = GenericObjectNhibernateFrameDAL.ExceuteSelectQuery<SubContractSettlementWithInspectionReportDTO>(Query, LoginDTO, MaximumResult: -1, FirstNumber: -1);

                    // On an empty result the add-on lookup is skipped, and the empty list is
                    // returned.
                    if (Result.Count > 0)
                    {
                        // This one instance creates #TEMP11, fills it and reads from it, so the
                        // staged ids stay on a single connection object.
                        GenericlazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, Exportable: false, Reportable:false);

                        for (int i = 0; i < Result.Count; i++)
                        {
                            // The first pass creates the temp table and then inserts, and later
                            // passes only insert. The table therefore exists before any insert
                            // that depends on it.
                            if (i == 0)
                            {
                                // SELECT INTO with an always-false condition copies the
                                // PARTYBRANCHID column definition from MPARTYBRANCHADDON and
                                // copies no rows.
                                Query = @"SELECT PARTYBRANCHID INTO  #TEMP11 FROM MPARTYBRANCHADDON WHERE 1<>1";
                                GenericlazyLoadingFrameDAL.ExceuteQuery(Query, LoginDTO);

                                Query = @"insert into #TEMP11  values(:partybranchid)";
                                // The id is a number, so it is written straight into the statement
                                // text without quotes. Its value is
                                // ISNULL(sadjhead.partybranchid,-1), which means the adjustment
                                // header's branch, or -1 when the row has no adjustment.
                                Query = Query.Replace(":partybranchid", Result[i].PartyBranchId.ToString());

                                GenericlazyLoadingFrameDAL.ExceuteQuery(Query, LoginDTO);
                            }
                            else
                            {
                                // One insert runs per result row and repeated ids are not skipped.
                                // For example, three rows for branch 5 put three 5s in #TEMP11,
                                // and the join below then returns three identical add-on rows for
                                // that branch.
                                Query = @"insert into #TEMP11  values(:partybranchid)";
                                Query = Query.Replace(":partybranchid", Result[i].PartyBranchId.ToString());

                                GenericlazyLoadingFrameDAL.ExceuteQuery(Query, LoginDTO);
                            }
                        }

                        // The rows returned here decide both the extra select columns and the
                        // FieldNames order. The positional match further down relies on both being
                        // built in this same loop.
                        Query = @" SELECT FieldName as DBObjectFieldsName FROM  MADDONFIELDS where Entityid=-1398358517";
                         IList<DBObjectFieldsDTO> Fields = GenericlazyLoadingFrameDAL.ExceuteSelectQuery<DBObjectFieldsDTO>(Query, LoginDTO);
                        string Query2 = "";
                        ArrayList FieldNames = new ArrayList();
                        // Builds a comma-separated column list prefixed with "a.". For example,
                        // fields X and Y give "a.X,a.Y". FieldNames gets X and Y in the same
                        // order, so FieldNames[co] lines up with select column co+1.
                        for (int i = 0; i < Fields.Count; i++)
                        {
                            if (i == Fields.Count - 1)
                            {
                                Query2 = Query2 + "a." + Fields[i].DBObjectFieldsName;
                            }
                            else
                            {
                                Query2 = Query2 + "a." + Fields[i].DBObjectFieldsName + ",";
                            }
                            FieldNames.Add(Fields[i].DBObjectFieldsName);
                        }
                        // A non-empty list gets a leading comma so it can follow a.PARTYBRANCHID.
                        // With no fields the placeholder becomes "", and only the id column is
                        // selected.
                        if (Query2 != "")
                        {
                            Query2 = "," + Query2;
                        }


                      // The join with #temp11 limits the add-on rows to branches that appear in
                      // the report.
                      Query = @"Select   a.PARTYBRANCHID :fields 
                     from 
                    MPARTYBRANCHADDON a,#temp11 cc where 1=1  and a.PARTYBRANCHID=cc.PARTYBRANCHID";

                        string[] ReplaceNameParameters = { "fields" };

                        object[] InValues = { Query2 };
                        Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, ReplaceNameParameters, InValues);
                        // #TEMP11 is a local temporary table, visible only to the session that
                        // created it. The lookup therefore goes through the same-session call,
                        // with -1 for both paging arguments.
                        IList iList = GenericlazyLoadingFrameDAL.ExceuteSelectQuerySameSession(Query, LoginDTO, -1, -1);
                        
                          // Each report row scans the add-on rows until the first one whose id
                          // matches its own. That is one pass over iList per report row. A row
                          // with no match keeps PartyBranchAddonDTOs as it was.
                          for (int i = 0; i < Result.Count; i++)
                        {
                            for (int j = 0; j < iList.Count; j++)
                            {
                                object iResult = iList[j];

                                // Each add-on row is serialized to JSON and then split on the commas
                                // between its elements. After the outer brackets are removed, element 0 is PARTYBRANCHID and
                                // element co+1 is the field at FieldNames[co]. For example,
                                // [5,"A","B"] gives id 5 with values A and B.
                                var jsonString = CommonFunctionFrameDAL.SerializeJson(iResult);

                                // s1 holds the top-level elements of the add-on row as raw JSON
                                // text. String elements keep their surrounding quotes.
                                var s1 = SplitJsonRow(jsonString);
                                var PartyBranchId = s1[0].ToString();
                                // Element 0 is parsed as int and compared with the row's branch
                                // id. Duplicate add-on rows for the same id do no harm, because
                                // the break below stops at the first one.
                                if (Convert.ToInt32(PartyBranchId) == Result[i].PartyBranchId)
                                {
                                     List<SubContractSettlementWithInspectionReportPartyBranchAddonDTO> BranchList = new List<SubContractSettlementWithInspectionReportPartyBranchAddonDTO>();

                                    // Builds one add-on entry per configured field, taking its
                                    // value from the element one position after the field's index
                                    // to skip the leading id.
                                    for (int co = 0; co < FieldNames.Count; co++)
                                    {
                                        var FieldValue = s1[co + 1];
                                        // Every double quote is removed from the value, including
                                        // any inside it. For example, "\"North\"" becomes North.
                                        FieldValue = FieldValue.ToString().Replace("\"", "");

                                         var FDTO = new SubContractSettlementWithInspectionReportPartyBranchAddonDTO();
                                        FDTO.FieldName = Convert.ToString(FieldNames[co]);
                                        FDTO.FieldValue = Convert.ToString(FieldValue);
                                        FDTO.PartyBranchId = Result[i].PartyBranchId;
                                        BranchList.Add(FDTO);
                                    }

                                    // Each matched row gets its own new list, so rows that share a
                                    // branch id get equal entries but not the same list instance.
                                    Result[i].PartyBranchAddonDTOs = BranchList;

                                    break;
                                }


                            }
                        }
                    }




                    return Result;

                }
                else
                {

                    // The count path returns a list holding a single DTO on which only
                    // NumberOfRecords is set.
                    List<SubContractSettlementWithInspectionReportDTO> CountList = new List<SubContractSettlementWithInspectionReportDTO>();
                    SubContractSettlementWithInspectionReportDTO CountDTO = new SubContractSettlementWithInspectionReportDTO();

                    // The query passed here is the count select, with the same filters and
                    // criteria appended as in the full select but without the order by.
                    int Count2 = GenericObjectNhibernateFrameDAL.TotalCountSql(Query, LoginDTO, true);



                    CountDTO.NumberOfRecords = Count2;
                    CountList.Add(CountDTO);
                    return CountList;

                }

            }
            catch (Exception ex)
            {

                throw (ex);
            }
            finally
            {
                GenericObjectNhibernateFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }

        }

        /// <summary>
        /// Splits one JSON array row into its top-level elements. A single pair of enclosing
        /// brackets is removed when the text both starts and ends with one. Commas then split the
        /// text unless they fall inside a double-quoted string. Only quotes protect a comma, so the
        /// input must be a flat array of scalars; a nested array or object would be split at its
        /// inner commas.
        /// </summary>
        private static string[] SplitJsonRow(string JsonText)
        {
            JsonText = JsonText.Trim();
            // Brackets are removed only as a matched outer pair. Text missing either end is split
            // as it stands.
            if (JsonText.StartsWith("[") && JsonText.EndsWith("]"))
            {
                JsonText = JsonText.Substring(1, JsonText.Length - 2);
            }
            List<string> Parts = new List<string>();
            int Start = 0;
            bool InString = false;
            // InString tracks whether the scan is inside a quoted string. Start marks where the
            // current element begins.
            for (int i = 0; i < JsonText.Length; i++)
            {
                // Inside a string a backslash skips the next character. An escaped quote therefore
                // does not end the string. For example, in "a\",b" the comma stays inside the
                // element.
                if (InString && JsonText[i] == '\\')
                {
                    i++;
                }
                else if (JsonText[i] == '"')
                {
                    // Each unescaped quote switches between inside and outside a string.
                    InString = !InString;
                }
                else if (JsonText[i] == ',' && !InString)
                {
                    // A comma outside any string ends the current element, and the next element
                    // begins just after it. For example, 5,"A,B",7 gives 5, "A,B" and 7.
                    Parts.Add(JsonText.Substring(Start, i - Start));
                    Start = i + 1;
                }
            }
            // The text after the last comma is always added. An empty row therefore yields one
            // empty element, and a trailing comma yields an empty last element.
            Parts.Add(JsonText.Substring(Start));
            return Parts.ToArray();
        }


    }
}
