/*
 * Builds SQL and HQL text for material-management documents, whose header rows live in
 * TMMHEAD/MMHead and whose detail rows live in TMMDETAIL/MMDetail. It produces a DELETE batch that
 * clears a document's detail rows and their dependent rows, a lookup of indents linked to a
 * document's details, and a paged picklist query. The picklist method first scans the criteria to
 * set flags and capture search strings, then picks one of four query branches. Each branch runs
 * its text through ApplySelectListForDocument or ApplySelectListForDocumentWithNonZeroPending,
 * appends search filters and an ORDER BY, and executes it through a framework DAL object.
 * Placeholders such as :mmdetailpart and :itPPART in the query templates are replaced with a join
 * fragment or an empty string before the query runs. Free-text values pass through EscapeSqlText
 * and id lists through KeepIdList before they are joined into the SQL.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.PooledObject;
using System.Data;
using TalraVia.DTO.Indent;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {
        #region Deletion of Details Dependency For Document
        
        /// <summary>
        /// Returns a newline-separated batch of DELETE statements without running it. Tables keyed
        /// by DOCUMENTDETAILID are cleared through subqueries on TMMDETAIL, so TMMDETAIL must be
        /// deleted last; if it went first, the subqueries would find no detail ids and those child
        /// rows would remain. For DocumentId 42 the first statement reads DELETE FROM TMMPARAMETER
        /// WHERE DOCUMENTDETAILID IN(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE
        /// DOCUMENTID='42').
        /// </summary>
        public string DeleteMMHeadDetails(int DocumentId)
        {
            try
            {
            string QueryText = "DELETE FROM TMMPARAMETER WHERE DOCUMENTDETAILID IN"
                               + "(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId.ToString() + "') " + System.Environment.NewLine;
            QueryText += "DELETE FROM TMMDETAILPROCESS WHERE DOCUMENTDETAILID IN" +
                "(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId.ToString() + "') " + System.Environment.NewLine;
            QueryText += "DELETE FROM TMMCHARGES WHERE DOCUMENTDETAILID IN" +
                "(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId.ToString() + "') " + System.Environment.NewLine;
            QueryText += "DELETE FROM TMMADDON WHERE DOCUMENTDETAILID IN" +
                "(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId.ToString() + "') " + System.Environment.NewLine;
            QueryText += "DELETE FROM TMMSCHEDULE WHERE DOCUMENTDETAILID IN" +
            "(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId.ToString() + "') " + System.Environment.NewLine;
            // TMMSCHEDULE, TMMCHARGES and TMMADDON are cleared a second time by DOCUMENTID, which
            // also catches their rows that are tied to the document rather than to a detail line.
            QueryText += "DELETE FROM TMMSCHEDULE WHERE DOCUMENTID='" + DocumentId.ToString() + "'" + System.Environment.NewLine;
            QueryText += "DELETE FROM TMMCHARGES WHERE DOCUMENTID='" + DocumentId.ToString() + "' " + System.Environment.NewLine;
            QueryText += "DELETE FROM TMMADDON WHERE DOCUMENTID='" + DocumentId.ToString() + "' " + System.Environment.NewLine;
            // TWARRANTY is cleared by document id only and has no detail-id statement.
            QueryText += "DELETE FROM TWARRANTY WHERE DOCUMENTID='" + DocumentId.ToString() + "' " + System.Environment.NewLine;
         
            // This subquery compares DOCUMENTID to an unquoted number, unlike the quoted
            // comparisons above; both forms come from the same int.
            QueryText += "DELETE FROM MPARTYPRODUCT WHERE DOCUMENTDETAILID IN" +
"(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID=" + DocumentId.ToString() + ")" + System.Environment.NewLine;

            QueryText += "DELETE FROM TMMCHARGESPIVOT WHERE " +
                "  DOCUMENTID = '" + DocumentId.ToString() + "'" + System.Environment.NewLine;

            // Must stay the final statement because every detail-keyed subquery above reads
            // TMMDETAIL.
            QueryText += "DELETE FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId.ToString() + "' " + System.Environment.NewLine;
           
            return QueryText;
            }
            catch (Exception ex)
            {
                // Any exception is passed on to the caller.
                throw ex;
            }
        }
        #endregion
        #region Get Data For Picklist
        #region MaterialIndentPicklist
        /// <summary>
        /// Returns the distinct indents (id, number, date) that have an IndentDetail with the fixed
        /// LinkType id shown and whose MMDetail belongs to the given document. ChangedByNamedParam
        /// writes the :documentid value into the HQL text before execution. The call passes -1 for
        /// both paging arguments, the positions where the picklist method passes FirstNumber and
        /// MaxResult.
        /// </summary>
        public List<IndentDetailDTO> GetIndentDetailForOrder(int DocumentId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
            string QueryText = "";
            QueryText = @"Select distinct 
           indentdetail.Indent.Id as IndentId,indentdetail.Indent.IndentNumber as IndentIndentNumber, 
            indentdetail.Indent.IndentDate as IndentIndentDate 
            from
                   IndentDetail indentdetail 
            where     
            indentdetail.LinkType.Id = -1899997952 
            and indentdetail.MMDetail.Id in (Select distinct mmdetail.Id from MMDetail mmdetail where mmdetail.Document.Id= :documentid ) 
";
            string[] paramString = { "documentid" };
            object[] paramValue = { DocumentId };
            QueryText = commonFunctionFrameDAL.ChangedByNamedParam(QueryText, paramString, paramValue);
            return GenericFrameDAL.GetDistinctFieldsFromEachTableQuery<IndentDetailDTO>(QueryText, LoginDTO, -1, -1, null);
        }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Clearing the locals only drops the references; nothing is disposed or committed
                // here.
                GenericFrameDAL = null;
                commonFunctionFrameDAL = null;

            }
        }

        #endregion
        #region Purchase Order Picklist

        /// <summary>
        /// Chooses one of four queries from the criteria field names, in this precedence:
        /// procurementcondition, then weavindcondition, then pendingquantityzerotag, then the
        /// default native query. A flag is set by the mere presence of its field; its value is
        /// never read. FirstNumber and MaxResult are passed unchanged to the executing DAL for
        /// paging.
        /// </summary>
        public List<MMHeadPicklistDTO> GetSelectListForDocument(int FirstNumber, int MaxResult,
            CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            // QueryResult runs only the default branch's query, but the finally block commits it
            // after every branch.
            IGenericLazyLoadingFrameDAL QueryResult = null;
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            List<MMHeadPicklistDTO> Result = null;
            List<MMHeadPicklistDTO> PooledResult = null;
            try
            {
            string QueryText = " ";
            QueryResult = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
            // ProjectPlanFlag starts at 1 and is cleared to 0 when a projectplan field is present,
            // which is the reverse of the other flags.
            int ProcurementConditionFlag = 0;
            int ProjectPlanFlag = 1;
            int WeavindConditionFlag = 0;
            int PendingQuantityZeroTag = 0;
            // The string filters stay empty unless their fields are found, and the checks below
            // treat an empty string as "no filter".
            string TXTNAME = "";
            string MMNUM = "";
            string OUIDFILTERBOX = "";
            string BiztypeFlag = "";

            // With null criteria the scan is skipped, every flag keeps its default, and the
            // default branch runs with no search filters.
            if (CriteriaDTO != null)
            {
                // Field names are matched case-insensitively through ToLower; when a field appears
                // more than once, the last occurrence sets the captured value.
                for (int j = 0; j < CriteriaDTO.SectionCriteriaList.Count; j++)
                {
                    for (int k = 0; k < CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList.Count; k++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[k].FieldName.ToLower() == "procurementcondition")
                        {
                            ProcurementConditionFlag = 1;
                        }
                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[k].FieldName.ToLower() == "weavindcondition")
                        {
                            WeavindConditionFlag = 1;
                        }

                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[k].FieldName.ToLower() == "pendingquantityzerotag")
                        {
                            PendingQuantityZeroTag = 1;
                        }
                        // The name value is later matched against item names on the document's
                        // detail lines, not against the document itself.
                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[k].FieldName.ToLower() == "name")
                        {
                            TXTNAME = Convert.ToString(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[k].FieldValue);
                        }

                        // The number value is searched in the document number, reference number
                        // and party reference number columns.
                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[k].FieldName.ToLower() == "number")
                        {
                            MMNUM = Convert.ToString(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[k].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[k].FieldName.ToLower() == "ouidfilterbox")
                        {
                            OUIDFILTERBOX = Convert.ToString(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[k].FieldValue);
                        }

                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[k].FieldName.ToLower() == "projectplan")
                        {
                            ProjectPlanFlag = 0;
                        }
                        if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[k].FieldName.ToLower() == "biztransactiontype.id")
                        {
                            // Each "undefined" is turned into a comma and one pass collapses
                            // doubled commas; for example "5undefined7" becomes "5,7". The cleaned
                            // string is also written back into the criteria so the Apply methods
                            // see the same value.
                            string tempStrBiz = Convert.ToString(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[k].FieldValue);
                            tempStrBiz = tempStrBiz.Replace("undefined", ",");
                            tempStrBiz = tempStrBiz.Replace(",,", ",");                           
                            CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[k].FieldValue = tempStrBiz; // Replacing the field value in place with the new one which is being created in BizTransactionType Trimmings
                            BiztypeFlag = tempStrBiz;

                        }
                    }
                }

            }

            // Procurement branch (HQL): keeps headers whose business-type class id matches the
            // constant shown and that still have a detail line with unplanned quantity. The right
            // join keeps detail lines with no indent detail, and their planned sum counts as 0.
            // Example: a TransactionActualQuantity of 10 with planned 4 and 3 leaves 3 > 0, so the
            // header is kept; planned 6 and 4 leaves 0, so it is excluded.
            if (ProcurementConditionFlag == 1)
            {
                QueryText = @"Select 
             mmhead.Id as MMHeadPicklistId,
			 mmhead.Id as Id,
			 mmhead.Number as MMHeadPicklistNumber,
			 mmhead.Number as Name,
             mmhead.Date as MMHeadPicklistDate,           
             mmhead.ReferenceNumber as MMHeadPicklistReferenceNumber,
			 mmhead.ReferenceDate as MMHeadPicklistReferenceDate,
             mmhead.Party.Id as MMHeadPartyId,
			 mmhead.Party.Code as MMHeadPartyCode,
			 mmhead.Party.Name as MMHeadPartyName,
			 mmhead.TotalQuantity as MMHeadTotalQuantity,
			 mmhead.AmendmentSlNo as MMHeadAmendmentSlNo, 
             case mmhead.Status when 0 then 'Pending'
             when 1 then 'Active'
             when 2 then 'Deleted'
             when 3 then 'Amended'
             when 4 then 'InActive'
             when 5 then 'Archived' end as Status
             ,mmhead.Transporter.Id as TransporterId 
             ,mmhead.Transporter.Name as TransporterName 
             ,mmhead.Driver.Id as DriverId 
             ,mmhead.Driver.DriverName as DriverName 
             ,mmhead.PartyReferenceNumber as PartyReferenceNumber 
             ,mmhead.AllocationId as AllocationId 
             ,C.AllocationName as AllocationName 
             from
             :mmdetailpart MMHead mmhead,MAllocation c         
             where  1=1  and mmhead.AllocationId=C.AllocationId  " + "\r\n";
                QueryText += "  and mmhead.Id in  " + "\r\n" +
" (select distinct " + "\r\n" +
"      mmdetail.Document.Id " + "\r\n" +
"  from " + "\r\n" +
"      IndentDetail indentdetail right join indentdetail.MMDetail mmdetail, " + "\r\n" +
"      MMHead mmhead   " + "\r\n" +
"  where  1=1   " + "\r\n" +
"      and mmdetail.Document.Id= mmhead.Id  " + "\r\n" +
"      and mmhead.BizTransactionType.BIZTransactionTypeClassId =-1799999905  " + "\r\n" +
"      and (indentdetail.IndentDetailDocument.Id = -1 or indentdetail.IndentDetailDocument.Id is null) " + "\r\n" +
"      and (indentdetail.LinkType.Id = -1899997952 or indentdetail.LinkType.Id is null) " + "\r\n" +
"  group by " + "\r\n" +
"      mmdetail.Id, mmdetail.Document.Id, mmdetail.TransactionActualQuantity " + "\r\n" +
"  having " + "\r\n" +
"      (mmdetail.TransactionActualQuantity-sum(case when indentdetail.PlannedQuantity is null then 0 else indentdetail.PlannedQuantity end)) > 0) " + "\r\n";

                // ApplySelectListForDocument receives the text while :mmdetailpart is still in the
                // FROM clause; the placeholder is resolved only afterwards.
                QueryText = ApplySelectListForDocument(QueryText, CriteriaDTO, LoginDTO);
                // A name filter brings MMDetail into the FROM list and adds an item-name LIKE
                // condition. Without one, the placeholder is removed so the FROM starts at MMHead.
                if (TXTNAME != "")
                {
                    QueryText = QueryText.Replace(":mmdetailpart", "MMDetail mmdetail,");
                    QueryText += " and mmdetail.Document.Id = mmhead.Id and mmdetail.Item.Name like '%" + EscapeSqlText(TXTNAME) + "%'";
                }
                else
                {
                    QueryText = QueryText.Replace(":mmdetailpart", "");
                }
                QueryText += " order by " + "\r\n";
                QueryText += @"   mmhead.Number DESC" + "\r\n";


                // The procurement and weaving branches execute through GenericFrameDAL, not
                // through QueryResult.
                return GenericFrameDAL.GetDistinctFieldsFromEachTableQuery<MMHeadPicklistDTO>(QueryText, LoginDTO, FirstNumber, MaxResult, null);

            }
            else if (WeavindConditionFlag == 1)
            {
                // Weaving branch: same select list and filter handling as the procurement branch,
                // but the subquery has no header join or class filter. It uses a different
                // LinkType id and also requires the indent's business type id shown.
                QueryText = @"Select 
             mmhead.Id as MMHeadPicklistId,
			 mmhead.Id as Id,
			 mmhead.Number as MMHeadPicklistNumber,
			 mmhead.Number as Name,
             mmhead.Date as MMHeadPicklistDate,           
             mmhead.ReferenceNumber as MMHeadPicklistReferenceNumber,
			 mmhead.ReferenceDate as MMHeadPicklistReferenceDate,
             mmhead.Party.Id as MMHeadPartyId,
			 mmhead.Party.Code as MMHeadPartyCode,
			 mmhead.Party.Name as MMHeadPartyName,
			 mmhead.TotalQuantity as MMHeadTotalQuantity,
			 mmhead.AmendmentSlNo as MMHeadAmendmentSlNo, 
             case mmhead.Status when 0 then 'Pending'
             when 1 then 'Active'
             when 2 then 'Deleted'
             when 3 then 'Amended'
             when 4 then 'InActive'
             when 5 then 'Archived' end as Status
             ,mmhead.Transporter.Id as TransporterId 
             ,mmhead.Transporter.Name as TransporterName 
             ,mmhead.Driver.Id as DriverId 
             ,mmhead.Driver.DriverName as DriverName 
             ,mmhead.PartyReferenceNumber as PartyReferenceNumber 
             ,mmhead.AllocationId as AllocationId 
             ,C.AllocationName as AllocationName 
             from
             :mmdetailpart MMHead mmhead,MAllocation c         
             where  1=1  and mmhead.AllocationId=C.AllocationId  " + "\r\n";
                QueryText += "  and mmhead.Id in  " + "\r\n" +
" (select distinct " + "\r\n" +
"  mmdetail.Document.Id " + "\r\n" +
"  from " + "\r\n" +
"  IndentDetail indentdetail right join indentdetail.MMDetail mmdetail " + "\r\n" +
"  where  1=1   " + "\r\n" +
"  and (indentdetail.IndentDetailDocument.Id = -1 or indentdetail.IndentDetailDocument.Id is null) " + "\r\n" +
"  and (indentdetail.LinkType.Id = -1899997569 or indentdetail.LinkType.Id is null) and indentdetail.Indent.BizTransactionType.Id= -1499999984 " + "\r\n" +
"  group by " + "\r\n" +
"  mmdetail.Id, mmdetail.Document.Id, mmdetail.TransactionActualQuantity " + "\r\n" +
"  having " + "\r\n" +
"  (mmdetail.TransactionActualQuantity-sum(case when indentdetail.PlannedQuantity is null then 0 else indentdetail.PlannedQuantity end)) > 0) " + "\r\n";

                QueryText = ApplySelectListForDocument(QueryText, CriteriaDTO, LoginDTO);

                if (TXTNAME != "")
                {
                    QueryText = QueryText.Replace(":mmdetailpart", "MMDetail mmdetail,");
                    QueryText += " and mmdetail.Document.Id = mmhead.Id and mmdetail.Item.Name like '%" + EscapeSqlText(TXTNAME) + "%'";
                }
                else
                {
                    QueryText = QueryText.Replace(":mmdetailpart", "");

                }
                QueryText += " order by " + "\r\n";
                QueryText += @"   mmhead.Number DESC" + "\r\n";


                return GenericFrameDAL.GetDistinctFieldsFromEachTableQuery<MMHeadPicklistDTO>(QueryText, LoginDTO, FirstNumber, MaxResult, null);
            }
            else if (PendingQuantityZeroTag == 1)
            {
                // Pending-quantity branch (native SQL): returns one row per detail line, with item
                // id, code and name. It keeps only lines with stockposttype 2 whose transaction
                // quantity exceeds the indented quantity, where a null indented quantity counts as
                // 0. TotalQuantity is returned twice, once as stored and once cast to double
                // precision.
                string _mysqlquery = @"SELECT     
        mmhead0_.DOCUMENTID AS MMHeadPicklistId,
               mmhead0_.DOCUMENTNUMBER       AS MMHeadPicklistNumber,
               mmhead0_.DOCUMENTDATE         AS MMHeadPicklistDate,
               mmhead0_.REFERENCENUMBER      AS MMHeadPicklistReferenceNumber,
               mmhead0_.REFERENCEDATE        AS MMHeadPicklistReferenceDate,
               mmhead0_.PARTYID              AS MMHeadPartyId,
               party1_.PARTYCODE             AS MMHeadPartyCode,
               party1_.PARTYNAME             AS MMHeadPartyName,
               mmhead0_.TOTALQUANTITY        AS MMHeadTotalQuantity1,
               mmhead0_.AMENDMENTSLNO        AS MMHeadAmendmentSlNo1,
               CAST(mmhead0_.TOTALQUANTITY AS DOUBLE PRECISION) AS MMHeadTotalQuantity,
               mmhead0_.AMENDMENTSLNO        AS MMHeadAmendmentSlNo,
               CASE mmhead0_.STATUS
                 WHEN 0 THEN 'Pending'
                 WHEN 1 THEN 'Active'
                 WHEN 2 THEN 'Deleted'
                 WHEN 3 THEN 'Amended'
                 WHEN 4 THEN 'InActive'
                 WHEN 5 THEN 'Archived'
               END                           AS Status,
               mmhead0_.TRANSPORTERID        AS TransporterId,
               party3_.PARTYNAME             AS TransporterName,
               mmhead0_.DRIVERID             AS DriverId,
               driver4_.DRIVERNAME           AS DriverName,
               mmhead0_.PARTYREFERENCENUMBER AS PartyReferenceNumber,
               allocation5_.AllocationId AS AllocationId,
			   allocation5_.ALLOCATIONNAME AS AllocationName,
			   dtl.ITEMID as MMHeadItemId,
			   its.ITEMCODE as MMHeadItemCode,
			   its.ITEMNAME as MMHeadItemName
       FROM   tmmhead mmhead0_,
               tmmdetail dtl,
               mbiztransactiontype biztype,
               mparty party1_,
               mparty party3_,
               mdriver driver4_,
               mallocation allocation5_,
               mitem its
        WHERE  1 = 1
               AND mmhead0_.documentid = dtl.documentid
               AND mmhead0_.biztransactiontypeid = biztype.biztransactiontypeid
               AND mmhead0_.partyid = party1_.partyid
               AND mmhead0_.transporterid = party3_.partyid
               AND its.itemid = dtl.itemid
               AND mmhead0_.driverid = driver4_.driverid
               AND allocation5_.allocationid = mmhead0_.allocationid
               AND 1 = 1
               AND ( dtl.transactionquantity ) > Isnull(dtl.indentedquantity, 0)
               AND  dtl.stockposttype = 2 " + "\r\n";

                // This branch never applies the name, OUId or business-type filters collected
                // above.
                _mysqlquery = ApplySelectListForDocumentWithNonZeroPending(_mysqlquery, CriteriaDTO, LoginDTO);

                // The number filter is added even when MMNUM is empty. The pattern is then '%%',
                // which matches any non-null value in those three columns.
                _mysqlquery = _mysqlquery + " and (mmhead0_.DOCUMENTNUMBER like '%" + EscapeSqlText(MMNUM) + "%' or mmhead0_.ReferenceNumber like '%" + EscapeSqlText(MMNUM) + "%' or mmhead0_.PARTYREFERENCENUMBER like '%" + EscapeSqlText(MMNUM) + "%')";
                _mysqlquery += "\r\nORDER BY mmhead0_.DOCUMENTNUMBER, dtl.DOCUMENTDETAILID\r\n";

                List<MMHeadPicklistDTO> FinalResult = GenericFrameDAL.ExceuteSelectQuery<MMHeadPicklistDTO>(_mysqlquery, LoginDTO, FirstNumber, MaxResult, null);
                // The database sorts by number and detail id, and each page is re-sorted here by
                // MMHeadPicklistNumber. OrderBy is stable, so rows with the same number keep their
                // detail-id order. The sort acts only within the fetched page.
                FinalResult = FinalResult.OrderBy(d => d.MMHeadPicklistNumber).ToList();
                return FinalResult;
            }
            else
            {

                // Default branch (native SQL). :itPPART sits in the select list;
                // :extraconditionreplace and :mmdetailpart sit in the FROM list, and each
                // replacement ends with a comma so the next table follows correctly.
                // :extraconditionreplace becomes an OUTER APPLY that exposes the first lead
                // reference number of the document's detail lines as leadno.
                QueryText = @"SELECT        
               :itPPART 
               mmhead0_.DOCUMENTID           AS MMHeadPicklistId,
               mmhead0_.DOCUMENTID           AS Id,
               mmhead0_.DOCUMENTNUMBER       AS MMHeadPicklistNumber,
               mmhead0_.DOCUMENTNUMBER       AS Name,
               mmhead0_.DOCUMENTDATE         AS MMHeadPicklistDate,
               mmhead0_.REFERENCENUMBER      AS MMHeadPicklistReferenceNumber,
               mmhead0_.REFERENCEDATE        AS MMHeadPicklistReferenceDate,
               mmhead0_.TOTALNETVALUE        AS TotalNetValue,
               mmhead0_.BILLVALUE        AS TotalBillValue,
               mmhead0_.PARTYID              AS MMHeadPartyId,
               party1_.PARTYCODE             AS MMHeadPartyCode,
               party1_.PARTYNAME             AS MMHeadPartyName,
               mmhead0_.TOTALQUANTITY        AS MMHeadTotalQuantity1,
               mmhead0_.AMENDMENTSLNO        AS MMHeadAmendmentSlNo1,
               CASE mmhead0_.STATUS
                 WHEN 0 THEN 'Pending'
                 WHEN 1 THEN 'Active'
                 WHEN 2 THEN 'Deleted'
                 WHEN 3 THEN 'Amended'
                 WHEN 4 THEN 'InActive'
                 WHEN 5 THEN 'Archived'
               END                           AS Status,
               mmhead0_.TRANSPORTERID        AS TransporterId,
               party3_.PARTYNAME             AS TransporterName,
               mmhead0_.DRIVERID             AS DriverId,
               driver4_.DRIVERNAME           AS DriverName,
               mod.USERNAME           AS ModifiedBy,
               mmhead0_.PARTYREFERENCENUMBER AS PartyReferenceNumber,
               mmhead0_.PARTYREFERENCEDATE AS PartyReferenceDate,
               mmhead0_.BIZTRANSACTIONTYPEID AS BizTypeId, 
               mmhead0_.AllocationId AS AllocationId,
               alloc.AllocationName AS AllocationName
               FROM   TMMHEAD mmhead0_
               :extraconditionreplace
               MBIZTRANSACTIONTYPE biztype,           
               :mmdetailpart   
               MPARTY party1_,
               MPARTY party3_,
               MDRIVER driver4_,MUSER mod,Mallocation alloc 
               WHERE  mmhead0_.PARTYID = party1_.PARTYID
               AND mmhead0_.TRANSPORTERID = party3_.PARTYID             
               AND mmhead0_.CREATEDBYID = mod.USERID
               and biztype.BIZTRANSACTIONTYPEID=mmhead0_.BIZTRANSACTIONTYPEID
               AND mmhead0_.DRIVERID = driver4_.DRIVERID
               AND mmhead0_.AllocatioNid = alloc.AllocatioNid
               AND 1 = 1 " + "\r\n";
                // Oracle takes the first row with ROWNUM <= 1; other database types use TOP (1).
                // Both keep the leadno alias that the number search below can use.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    QueryText = QueryText.Replace(":extraconditionreplace", "OUTER APPLY(Select lead.REFERENCENUMBER from TMMDETAIL mmdtl,TLEad lead " +
                   "  where mmdtl.LEADID=lead.LEADID AND mmdtl.DOCUMENTID=mmhead0_.DOCUMENTID and ROWNUM <= 1 )leadno,");
                }
                else
                {
                    QueryText = QueryText.Replace(":extraconditionreplace", "OUTER APPLY(Select top (1) lead.REFERENCENUMBER from TMMDETAIL mmdtl,TLEad lead " +
                                    "  where mmdtl.LEADID=lead.LEADID AND mmdtl.DOCUMENTID=mmhead0_.DOCUMENTID )leadno,");
                }


                // With projectplan present, the whole template is replaced by a lowercase query
                // without leadno, user, allocation or placeholders. CROSS APPLY on the first
                // detail row drops headers that have no detail lines.
                if (ProjectPlanFlag == 0)
                {
                    QueryText = @"SELECT        
                    mmhead0_.documentid           AS MMHeadPicklistId, 
                        mmhead0_.documentid           AS Id, 
                        mmhead0_.documentnumber       AS MMHeadPicklistNumber, 
                        mmhead0_.documentnumber       AS Name, 
                        mmhead0_.documentdate         AS MMHeadPicklistDate, 
                        mmhead0_.referencenumber      AS MMHeadPicklistReferenceNumber, 
                        mmhead0_.referencedate        AS MMHeadPicklistReferenceDate, 
                        mmhead0_.totalnetvalue        AS TotalNetValue, 
                        mmhead0_.allocationid         AS AllocationId, 
                        mmhead0_.partyid              AS MMHeadPartyId, 
                        party1_.partycode             AS MMHeadPartyCode, 
                        party1_.partyname             AS MMHeadPartyName, 
                        mmhead0_.totalquantity        AS MMHeadTotalQuantity1, 
                        mmhead0_.amendmentslno        AS MMHeadAmendmentSlNo1, 
                        CASE mmhead0_.status 
                          WHEN 0 THEN 'pending' 
                          WHEN 1 THEN 'active' 
                          WHEN 2 THEN 'deleted' 
                          WHEN 3 THEN 'amended' 
                          WHEN 4 THEN 'inactive' 
                          WHEN 5 THEN 'archived' 
                        END                           AS Status, 
                        mmhead0_.transporterid        AS TransporterId,
                        party3_.partyname             AS TransporterName, 
                        mmhead0_.driverid             AS DriverId, 
                        driver4_.drivername           AS DriverName, 
                        mmhead0_.partyreferencenumber AS PartyReferenceNumber, 
                        mmhead0_.partyreferencedate   AS PartyReferenceDate 
             
                FROM   tmmhead mmhead0_ cross apply (select top(1)* from  TMMDETAIL  where DOCUMENTID=mmhead0_.documentid ) mmd, 

               mbiztransactiontype biztype, 
               mparty party1_, 
               mparty party3_, 
               mdriver driver4_ 
                WHERE  mmhead0_.partyid = party1_.partyid 
            and mmd.DOCUMENTID=mmhead0_.documentid            
                   AND mmhead0_.transporterid = party3_.partyid 
                   AND biztype.biztransactiontypeid = mmhead0_.biztransactiontypeid 
                   AND mmhead0_.driverid = driver4_.driverid
                   AND 1 = 1
";
                    // This Replace needs an exact text match, so any edit to the CROSS APPLY text
                    // in the template above must keep this search string identical.
                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        QueryText = QueryText.Replace("select top(1)* from  TMMDETAIL  where DOCUMENTID=mmhead0_.documentid ", "select * from  TMMDETAIL  where DOCUMENTID=mmhead0_.documentid and ROWNUM <= 1 ");
                    }

                }

                // Criteria are applied before the extra filters below, which are then appended to
                // the WHERE clause in order.
                QueryText = ApplySelectListForDocumentWithNonZeroPending(QueryText, CriteriaDTO, LoginDTO);

                // The business-type string is reduced by KeepIdList before insertion; for example
                // "5,7" becomes IN (5,7).
                if (BiztypeFlag != "")
                {
                    QueryText = QueryText + " and mmhead0_.BIZTRANSACTIONTYPEID in (" + KeepIdList(BiztypeFlag) + ")";
                }

                // The lead reference is searched only when ProjectPlanFlag is nonzero, because
                // only the default template defines leadno.
                if (MMNUM != "")
                {
                    if (ProjectPlanFlag != 0 && LoginDTO.ClientId == -1399999831) // Search also matches the lead reference for this client
                    {
                        QueryText = QueryText + " and (mmhead0_.DOCUMENTNUMBER like '%" + EscapeSqlText(MMNUM) + "%' or mmhead0_.ReferenceNumber like '%" + EscapeSqlText(MMNUM) + "%' or mmhead0_.PARTYREFERENCENUMBER like '%" + EscapeSqlText(MMNUM) + "%'  or leadno.ReferenceNumber like '%" + EscapeSqlText(MMNUM) + "%')  ";
                    }
                    else
                    {
                        QueryText = QueryText + " and (mmhead0_.DOCUMENTNUMBER like '%" + EscapeSqlText(MMNUM) + "%' or mmhead0_.ReferenceNumber like '%" + EscapeSqlText(MMNUM) + "%' or mmhead0_.PARTYREFERENCENUMBER like '%" + EscapeSqlText(MMNUM) + "%')  ";
                    }
                }


                // In the project-plan query there is no :mmdetailpart, so MITEM IT is added after
                // the lowercase biztype entry, and MMD in the appended conditions is the CROSS
                // APPLY alias mmd. In the default query, :mmdetailpart becomes the TMMDETAIL/MITEM
                // join. String.Replace is case-sensitive, so the biztype replacement does not
                // match the uppercase default template.
                if (TXTNAME != "")
                {
                    QueryText = QueryText.Replace(":itPPART", "");
                    if (ProjectPlanFlag == 0)
                    {
                        QueryText = QueryText.Replace("mbiztransactiontype biztype,", "mbiztransactiontype biztype, MITEM IT,");
                    }
                    QueryText = QueryText.Replace(":mmdetailpart", "TMMDETAIL MMD,MITEM IT, ");
                    // Joining detail lines returns one row per matching item line, so a document
                    // appears once for each detail whose item name matches.
                    QueryText += @" AND MMD.ITEMID=IT.ITEMID AND MMD.DOCUMENTID=mmhead0_.DOCUMENTID ";

                    QueryText = QueryText + " and IT.ITEMNAME like '%" + EscapeSqlText(TXTNAME) + "%'";

                }
                else
                {
                    // :itPPART is replaced by an empty string in both paths, so it never adds a
                    // column.
                    QueryText = QueryText.Replace(":itPPART", "");
                    QueryText = QueryText.Replace(":mmdetailpart", "");
                }
                // The OUId filter uses the same digit, comma, minus and space reduction as the
                // business-type filter.
                if (OUIDFILTERBOX != "")
                {
                    QueryText = QueryText + " and mmhead0_.OUId in (" + KeepIdList(OUIDFILTERBOX) + ")";
                }
                // Newest documents come first, with the document number as the tie-breaker for the
                // same date.
                QueryText += "\r\nORDER  BY mmhead0_.DOCUMENTDATE DESC,mmhead0_.DOCUMENTNUMBER DESC\r\n";

                // A list is taken from PooledMMHeadPicklistDTOs here and given back in the finally
                // block; the pool count is read before and after the Get.
                int counts = PooledMMHeadPicklistDTOs.getCount();
                PooledResult = PooledMMHeadPicklistDTOs.Get();
                counts = PooledMMHeadPicklistDTOs.getCount();

                 // Only the default branch executes through the lazy-loading QueryResult created
                 // at the start of the try.
                 Result = QueryResult.ExceuteSelectQuery<MMHeadPicklistDTO>(QueryText, LoginDTO, FirstNumber, MaxResult, null);
                
                return Result;
            }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The finally block runs after every branch. PooledResult is still null when a
                // non-default branch returned, and QueryResult is committed even when its query
                // was never run.
                PooledMMHeadPicklistDTOs.Release(PooledResult);
                int countAfterRelease = PooledMMHeadPicklistDTOs.getCount();
                QueryResult.Commit();
                QueryResult = null;
                GenericFrameDAL = null;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' literal; for example
        /// O'Brien becomes O''Brien. A null input is returned as null, and string concatenation
        /// then inserts it as an empty string. The LIKE wildcards % and _ are left unchanged and
        /// keep their pattern meaning.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Keeps only digits, commas, minus signs and spaces, so a value such as "12, -5;x" becomes
        /// "12, -5" before it is placed inside an IN list. A null input is returned unchanged.
        /// </summary>
        private static string KeepIdList(string value)
        {
            if (value == null)
            {
                return value;
            }
            return new string(value.Where(c => (c >= '0' && c <= '9') || c == ',' || c == '-' || c == ' ').ToArray());
        }

    }
}
