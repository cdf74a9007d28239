/*
 * Builds the picklist of MMHead documents by reading a criteria object and choosing one of four
 * query shapes: a procurement HQL query, a weaving-indent HQL query, a pending-quantity SQL query
 * and a default SQL query. The first branch whose flag is set wins, checked in that order. The
 * main method collects flags and text filters in a single pass over the criteria, then builds the
 * query text. It hands that text to one of two helpers, which map criteria field names to HQL
 * property paths or SQL columns through the shared ApplyCriteria routine. It then appends its own
 * filters and ordering and runs the query with the caller's paging values. A separate method loads
 * charge detail rows for a given formula and charge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data;
using System.Collections;
using TalraVia.DTO;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;

using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Microsoft.Extensions.ObjectPool;
using Evrenia.FrameworkDAL.CustomCode.PooledObject;

namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {

        #region GetSelectListForDocument

        /// <summary>
        /// Returns the rows of whichever branch is chosen; firstNumber and maxResult are passed
        /// straight to the executing DAL call in every branch, so paging happens in the query call,
        /// not in memory.
        /// </summary>
        public async Task<IEnumerable<MMHeadPicklistDTO>> GetSelectListForDocumentAsync(int firstNumber, int maxResult, CriteriaDTO CriteriaDTO, LoginDTO loginDTO)
        {
            // genericLazy is created inside the try and is used by the default branch; GenericDAL
            // is used by the procurement, weaving and pending-quantity branches.
            IGenericLazyLoadingFrameDAL genericLazy = null;
            IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            try
            {
                string hql = " ";
                // The two false arguments are passed as they stand; their meaning lies in the
                // lazy-loading DAL's constructor.
                genericLazy = new GenericNhibernateLazyLoadingFrameDAL(loginDTO, false, false);
                // A tag value of 0 means the branch was not requested; a flag is set to 1 by the
                // mere presence of its field name in the criteria, whatever value that field
                // carries.
                int ProcTag = 0;
                // projectPlan starts at 1 and drops to 0 when a "projectplan" criterion is
                // present; the default branch reads it to decide whether the number search also
                // covers the lead reference number.
                int projectPlan = 1;
                int WeavIndTag = 0;
                int PendingQuantityZeroTag = 0;
                // An empty string means "no filter"; each later branch checks for "" before
                // appending a condition from these values.
                string Name = "";
                string Number = "";
                string bizTypeId = "";
                string ouIdFromFilterBox = "";
                // With null criteria every flag and filter keeps its default, so control reaches
                // the default branch with no extra conditions, and both mapping helpers return the
                // query unchanged.
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // Field names are lowercased before comparison, so
                            // "ProcurementCondition" and "PROCUREMENTCONDITION" both match; if a
                            // field name repeats, the last occurrence's value wins for Name,
                            // Number, ouidfilterbox and the type id.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "procurementcondition")
                            {
                                ProcTag = 1;
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "weavindcondition")
                            {
                                WeavIndTag = 1;
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "pendingquantityzerotag")
                            {
                                PendingQuantityZeroTag = 1;
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "name")
                            {
                                // Single quotes are doubled so the value can sit inside a quoted
                                // SQL literal, e.g. d'or becomes d''or and the appended LIKE
                                // clause stays well formed.
                                Name = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue).Replace("'", "''");
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "number")
                            {
                                Number = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue).Replace("'", "''");
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ouidfilterbox")
                            {
                                // Only digits, commas, minus signs and whitespace survive, e.g.
                                // "12, -5;x" becomes "12, -5", so the value can be dropped
                                // directly into an IN (...) list.
                                ouIdFromFilterBox = Regex.Replace(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue), @"[^0-9,\-\s]", "");
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "projectplan")
                            {
                                projectPlan = 0;
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactiontype.id")
                            {

                                // The raw value is cleaned in two steps: "undefined" tokens become
                                // commas, then one pass collapses doubled commas, e.g.
                                // "5undefined7" becomes "5,7" and "5,undefined,7" becomes "5,,,7"
                                // then "5,,7".
                                string Temp = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                Temp = Temp.Replace("undefined", ",");
                                Temp = Temp.Replace(",,", ",");
                                // The cleaned text is written back into the criteria, so the later
                                // ApplyCriteria call sees the same value that is used here.
                                CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue = Temp;
                                // The same character filter as the OU filter leaves a
                                // comma-separated id list, which only the default branch appends
                                // as an IN condition.
                                bizTypeId = Regex.Replace(Temp, @"[^0-9,\-\s]", "");
                            }
                        }
                    }
                }
                // Procurement branch. The :mmdetailpart token in the from list stays until after
                // criteria mapping; it is then either replaced by a detail entity or removed.
                if (ProcTag == 1)
                {
                    // Status codes 0 to 5 are turned into text labels; any other code matches no
                    // WHEN and yields null for Status. MAllocation is joined through the where
                    // clause on AllocationId.
                    hql = @"Select 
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
             where  1=1  and mmhead.AllocationId=C.AllocationId  
";
                    // The subquery keeps headers that have at least one detail line whose actual
                    // quantity minus the sum of planned quantities on linked indent details is
                    // positive. The right join keeps detail lines with no indent rows, and their
                    // null planned quantity counts as 0. For example, actual 100 with planned 30
                    // and 50 leaves 20 > 0, so the header is kept; with planned 60 and 40 it is
                    // dropped.
                    hql += @"  and mmhead.Id in  
 (select distinct 
      mmdetail.Document.Id 
  from 
      IndentDetail indentdetail right join indentdetail.MMDetail mmdetail, 
      MMHead mmhead   
  where  1=1   
      and mmdetail.Document.Id= mmhead.Id  
      and mmhead.BizTransactionType.BIZTransactionTypeClassId =-1799999905  
      and (indentdetail.IndentDetailDocument.Id = -1 or indentdetail.IndentDetailDocument.Id is null) 
      and (indentdetail.LinkType.Id = -1899997952 or indentdetail.LinkType.Id is null) 
  group by 
      mmdetail.Id, mmdetail.Document.Id, mmdetail.TransactionActualQuantity 
  having 
      (mmdetail.TransactionActualQuantity-sum(case when indentdetail.PlannedQuantity is null then 0 else indentdetail.PlannedQuantity end)) > 0) 
";
                    // Criteria conditions are added before the Name condition and the order by
                    // clause, so everything added here lands inside the where clause.
                    hql = ApplySelectListForDocument(hql, CriteriaDTO, loginDTO);

                    if (Name != "")
                    {
                        // Inserting "MMDetail mmdetail," ahead of MMHead puts the detail entity in
                        // the from list. The appended join and LIKE keep headers having an item
                        // whose name contains Name; a header with several matching items can
                        // produce several rows.
                        hql = hql.Replace(":mmdetailpart", "MMDetail mmdetail,");
                        hql = hql + " and mmdetail.Document.Id = mmhead.Id and mmdetail.Item.Name like '%"+Name+"%'";
                    }
                    else
                    {
                        // Without a Name filter the token is removed, leaving MMHead as the first
                        // entity in the from list.
                        hql = hql.Replace(":mmdetailpart", "");
                    }
                    // Ordering is appended last so it follows every where condition; documents
                    // come back in descending number order.
                    hql += @" order by 
";
                    hql += @"   mmhead.Number DESC
";
                    return GenericDAL.GetDistinctFieldsFromEachTableQuery<MMHeadPicklistDTO>(hql, loginDTO, firstNumber, maxResult);


                }
                else if (WeavIndTag == 1)
                {
                    // Weaving-indent branch; the select list and placeholder handling match the
                    // procurement branch, and only the pending subquery differs.
                    hql = @"Select 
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
             where  1=1  and mmhead.AllocationId=C.AllocationId  
";
                    // Unlike the procurement subquery, this one does not join MMHead inside. It
                    // filters on a different link type and on the transaction type of the indent
                    // that the indent detail belongs to. The same remaining-quantity HAVING test
                    // applies.
                    hql += @"  and mmhead.Id in  
 (select distinct 
  mmdetail.Document.Id 
  from 
  IndentDetail indentdetail right join indentdetail.MMDetail mmdetail 
  where  1=1   
  and (indentdetail.IndentDetailDocument.Id = -1 or indentdetail.IndentDetailDocument.Id is null) 
  and (indentdetail.LinkType.Id = -1899997569 or indentdetail.LinkType.Id is null) and indentdetail.Indent.BizTransactionType.Id= -1499999984 
  group by 
  mmdetail.Id, mmdetail.Document.Id, mmdetail.TransactionActualQuantity 
  having 
  (mmdetail.TransactionActualQuantity-sum(case when indentdetail.PlannedQuantity is null then 0 else indentdetail.PlannedQuantity end)) > 0) 
";
                    // Same ordering of steps as the procurement branch: map criteria, resolve
                    // :mmdetailpart, then append the order by clause.
                    hql = ApplySelectListForDocument(hql, CriteriaDTO, loginDTO);

                    if (Name != "")
                    {
                        hql = hql.Replace(":mmdetailpart", "MMDetail mmdetail,");
                        hql = hql + " and mmdetail.Document.Id = mmhead.Id and mmdetail.Item.Name like '%" + Name + "%'";
                    }
                    else
                    {
                        hql = hql.Replace(":mmdetailpart", "");
                    }
                    hql += @" order by 
";
                    hql += @"   mmhead.Number DESC
";
                    return GenericDAL.GetDistinctFieldsFromEachTableQuery<MMHeadPicklistDTO>(hql, loginDTO, firstNumber, maxResult);

                }
                else if (PendingQuantityZeroTag == 1)
                {
                    // Pending-quantity branch in plain SQL with one row per detail line, which
                    // carries item id, code and name. A line is kept when its transaction quantity
                    // exceeds its indented quantity, with null counted as 0 (e.g. 50 against null
                    // gives 50 > 0, kept), and when its stock post type is 2. The total quantity
                    // is returned raw as MMHeadTotalQuantity1 and cast to double as
                    // MMHeadTotalQuantity.
                    string Sql = @"SELECT     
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
               AND  dtl.stockposttype = 2 
";
                    // This helper maps names to SQL columns under the aliases mmhead0_ and
                    // biztype, which this query defines; the HQL helper's property paths would not
                    // fit here.
                    Sql = ApplySelectListForDocumentWithNonZeroPending(Sql, CriteriaDTO, loginDTO);
                    // The number search is appended even when Number is empty; the pattern then
                    // becomes '%%', which matches any non-null value in those three columns.
                    Sql = Sql + " and (mmhead0_.DOCUMENTNUMBER like '%"+Number+"%' or mmhead0_.ReferenceNumber like '%"+Number+"%' or mmhead0_.PARTYREFERENCENUMBER like '%"+Number+"%')";
                    // The SQL orders by number, document id and item so the page is cut from a
                    // fixed sequence.
                    Sql += "\r\nORDER  BY mmhead0_.DOCUMENTNUMBER, mmhead0_.DOCUMENTID, dtl.ITEMID\r\n";
                    var finalMMHeadPicklistDTOs = GenericDAL.ExceuteSelectQuery<MMHeadPicklistDTO>(Sql, loginDTO, firstNumber, maxResult);

                    // The in-memory sort reorders only the rows of the fetched page. LINQ OrderBy
                    // is stable, so rows with the same number keep the id and item order the SQL
                    // gave them.
                    finalMMHeadPicklistDTOs = finalMMHeadPicklistDTOs.OrderBy(d => d.MMHeadPicklistNumber).ToList();
                    return finalMMHeadPicklistDTOs;
                }
                else
                {
                    // Default branch in plain SQL with three tokens. :itPPART is removed in both
                    // Name cases. :extraconditionreplace becomes a per-document lead lookup.
                    // :mmdetailpart becomes detail and item tables when Name is set.
                    string sHql=@"SELECT        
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
               AND 1 = 1 
";
                    // Both variants fetch at most one lead reference number per document under the
                    // alias leadno: Oracle limits rows with ROWNUM <= 1, and the other database
                    // type uses TOP (1). OUTER APPLY keeps headers that have no lead, and the
                    // trailing comma continues the from list into MBIZTRANSACTIONTYPE.
                    if (loginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        sHql = sHql.Replace(":extraconditionreplace", "OUTER APPLY(Select lead.REFERENCENUMBER from TMMDETAIL mmdtl,TLEad lead   where mmdtl.LEADID=lead.LEADID AND mmdtl.DOCUMENTID=mmhead0_.DOCUMENTID and ROWNUM <= 1 )leadno,");
                    }
                    else
                    {
                        sHql = sHql.Replace(":extraconditionreplace", "OUTER APPLY(Select top (1) lead.REFERENCENUMBER from TMMDETAIL mmdtl,TLEad lead   where mmdtl.LEADID=lead.LEADID AND mmdtl.DOCUMENTID=mmhead0_.DOCUMENTID )leadno,");
                    }
                    // Criteria are mapped after the lead lookup is in place but before
                    // :mmdetailpart is resolved; the added conditions refer only to mmhead0_ and
                    // biztype.
                    sHql = ApplySelectListForDocumentWithNonZeroPending(sHql, CriteriaDTO, loginDTO);
                    if (bizTypeId != "")
                    {
                        // bizTypeId has already been reduced to digits, commas, minus signs and
                        // spaces, e.g. "5,7" gives "in (5,7)".
                        sHql = sHql + " and mmhead0_.BIZTRANSACTIONTYPEID in (" + bizTypeId + ")";
                    }
                    if (Number != "")
                    {
                        // The lead reference number joins the number search only when no
                        // projectplan criterion was sent and the login's client id equals this
                        // exact value; otherwise the search covers the three header number
                        // columns.
                        if(projectPlan!=0 && loginDTO.ClientId == -1399999831)
                        {
                            sHql = sHql + " and (mmhead0_.DOCUMENTNUMBER like '%" + Number + "%' or mmhead0_.ReferenceNumber like '%" + Number + "%' or mmhead0_.PARTYREFERENCENUMBER like '%" + Number + "%'  or leadno.ReferenceNumber like '%" + Number + "%')  ";
                        }
                        else
                        {
                            sHql = sHql + " and (mmhead0_.DOCUMENTNUMBER like '%" + Number + "%' or mmhead0_.ReferenceNumber like '%" + Number + "%' or mmhead0_.PARTYREFERENCENUMBER like '%" + Number + "%')  ";
                        }
                    }
                    if (Name != "")
                    {
                        // Name set: the detail and item tables join the from list, so a header
                        // appears once per detail line whose item name contains Name.
                        sHql = sHql.Replace(":itPPART", "");
                        sHql = sHql.Replace(":mmdetailpart", "TMMDETAIL MMD,MITEM IT, ");
                        sHql += " AND MMD.ITEMID=IT.ITEMID AND MMD.DOCUMENTID=mmhead0_.DOCUMENTID ";
                        sHql = sHql + " and IT.ITEMNAME like '%" + Name + "%'";
                    }
                    else
                    {
                        sHql = sHql.Replace(":itPPART", "");
                        sHql = sHql.Replace(":mmdetailpart", "");
                    }
                    // The OU list was filtered to digits, commas, minus signs and spaces when
                    // read, and is appended as an IN list.
                    if (ouIdFromFilterBox != "")
                    {
                       sHql = sHql + " and mmhead0_.OUId in ("+ouIdFromFilterBox+ ")";
                    }
                    // Newest document date first, with number descending as the tie-break within
                    // the same date.
                    sHql += "\r\nORDER  BY mmhead0_.DOCUMENTDATE DESC,mmhead0_.DOCUMENTNUMBER DESC\r\n";
                    var Count = PooledMMHeadPicklistDTOs.getCount();
                    var mmHeadPicklistDTOFinals = PooledMMHeadPicklistDTOs.Get();
                    
                    Count = PooledMMHeadPicklistDTOs.getCount();

                    // The lazy-loading DAL runs the SQL with the paging arguments, and its result
                    // is what this branch returns.
                    mmHeadPicklistDTOFinals = genericLazy.ExceuteSelectQuery<MMHeadPicklistDTO>(sHql, loginDTO, firstNumber, maxResult);

                    return mmHeadPicklistDTOFinals;
                }

            }
            catch (Exception)
            {
                // A bare throw rethrows the same exception with its stack trace kept.
                throw;
            }
            finally
            {
                var Count = PooledMMHeadPicklistDTOs.getCount();
            }
        }
        #endregion

        #region ApplySelectListForDocument

        /// <summary>
        /// Maps each criteria field name to an HQL property path under the alias mmhead and lets
        /// ApplyCriteria rewrite the query with those paths. With null criteria the query text
        /// comes back as passed in. Any query handed in must define the aliases that the mapped
        /// paths use.
        /// </summary>
        public string ApplySelectListForDocument(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name (left) with the HQL path that replaces
                    // it (right). "BizTransactionTypeId" and "BizTransactionType.Id" map to the
                    // same path, and so do "BizTransactionId" and "SelectionBiztransactionId", so
                    // either spelling filters the same property.
                    string[,] AttributeReplaceList ={
                                                        { "Number", "mmhead.Number" },
                                                        { "Id", "mmhead.Id" },
                                                        { "FabricId", "item.Id" },
                                                        { "PartyName", "mmhead.Party.Name" },
                                                        { "MerchandiserName", "mmhead.Merchandiser.Name" },
                                                        { "BizTransactionId", "mmhead.BizTransactionType.BIZTransaction.Id" },
                                                        { "BizTransactionTypeId", "mmhead.BizTransactionType.Id" },
                                                        { "BizTransactionType.Id", "mmhead.BizTransactionType.Id" },
                                                        { "BizTransactionClassId", "mmhead.BizTransactionType.BIZTransactionTypeClassId" },
                                                        { "Status", "mmhead.Status" },
                                                        { "PartyId", "mmhead.Party.Id" },
                                                        { "OUId", "mmhead.OU.Id" },
                                                        { "ReferenceNumber", "mmhead.ReferenceNumber" },
                                                        { "PartyReferenceNumber", "mmhead.PartyReferenceNumber" },
                                                        { "PartyContactId", "mmhead.PartyContact.Id" },
                                                        { "PartyAgentId", "mmhead.PartyAgent.Id" },
                                                        { "SubLedgerLinkId", "mmhead.SubLedgerLink.Id" },
                                                        { "StoreId", "mmhead.Store.Id" },
                                                        { "FromStoreId", "mmhead.FromStore.Id" },
                                                        { "ToStoreId", "mmhead.ToStore.Id" },
                                                        { "DepartmentId", "mmhead.Department.Id" },
                                                        { "CurrencyId", "mmhead.Currency.Id" },
                                                        { "InchargeId", "mmhead.Incharge.Id" },
                                                        { "CountryId", "mmhead.Country.Id" },
                                                        { "MerchandiserId", "mmhead.Merchandiser.Id" },
                                                        { "ParameterSetId", "mmhead.ParameterSet.Id" },
                                                        { "PartyBranchName", "mmhead.PartyBranch.Name" },
                                                        { "PartyBranch", "mmhead.PartyBranch.Id" },
                                                        { "DocumentChargesId", "mmhead.DocumentChargesId" },
                                                        { "VoucherId", "mmhead.Voucher.Id" },
                                                        { "VehicleId", "mmhead.Vehicle.Id" },
                                                        { "MaterialReceiptStatus", "mmhead.MaterialReceiptStatus" },
                                                        { "PeriodId", "mmhead.PeriodId" },
                                                        { "DocumentStatus", "mmhead.DOCUMENTSTATUS" },
                                                        { "SelectionBiztransactionId","mmhead.BizTransactionType.BIZTransaction.Id" },
                                                        { "SelectionClassId","mmhead.BizTransactionType.BIZTransactionTypeClassId" },
                                                        { "SelectionSubClassId","mmhead.BizTransactionType.BIZTransactionTypeSubClassId" }
                                                     };
                    // ApplyCriteria receives the whole query and returns the rewritten text, which
                    // replaces Hql.
                    Hql = CommonFunctionDAL.ApplyCriteria(Hql, AttributeReplaceList, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }


        /// <summary>
        /// SQL counterpart of the HQL helper. It maps criteria names to columns under mmhead0_ and
        /// biztype, so it suits only queries that join MBIZTRANSACTIONTYPE as biztype, as both SQL
        /// branches above do.
        /// </summary>
        public string ApplySelectListForDocumentWithNonZeroPending(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // PeriodFromDate and PeriodToDate both map to DOCUMENTDATE, so a period
                    // criterion is applied against the document date column. The class and
                    // transaction selections read from the biztype table rather than the header.
                    string[,] AttributeReplaceList ={
                                                        { "Id", "mmhead0_.DOCUMENTID" },
                                                        { "BizTransactionId", "biztype.BIZTRANSACTIONID" },
                                                        { "BizTransactionType.Id", "mmhead0_.BizTransactionTypeId" },
                                                        { "BizTransactionTypeId", "mmhead0_.BizTransactionTypeId" },
                                                        { "DocumentStatus", "mmhead0_.DocumentStatus" },
                                                        { "BizTransactionClassId", "biztype.BIZTRANSACTIONCLASSID" },
                                                        { "Status", "mmhead0_.Status" },
                                                        { "PartyId", "mmhead0_.PartyId" },
                                                        { "OUId", "mmhead0_.OUId" },
                                                        { "ReferenceNumber", "mmhead0_.ReferenceNumber" },
                                                        { "PartyReferenceNumber", "mmhead0_.PartyReferenceNumber" },
                                                        { "PartyContactId", "mmhead0_.PartyContactId" },
                                                        { "PartyAgentId", "mmhead0_.PartyAgentId" },
                                                        { "SubLedgerLinkId", "mmhead0_.SubLedgerLinkId" },
                                                        { "StoreId", "mmhead0_.StoreId" },
                                                        { "FromStoreId", "mmhead0_.FromStoreId" },
                                                        { "ToStoreId", "mmhead0_.ToStoreId" },
                                                        { "DepartmentId", "mmhead0_.DepartmentId" },
                                                        { "CurrencyId", "mmhead0_.CurrencyId" },
                                                        { "InchargeId", "mmhead0_.InchargeId" },
                                                        { "CountryId", "mmhead0_.CountryId" },
                                                        { "MerchandiserId", "mmhead0_.MerchandiserId" },
                                                        { "ParameterSetId", "mmhead0_.ParameterSetId" },
                                                        { "PartyBranch", "mmhead0_.PartyBranchId" },
                                                        { "DocumentChargesId", "mmhead0_.DocumentChargesId" },
                                                        { "VoucherId", "mmhead0_.VoucherId" },
                                                        { "VehicleId", "mmhead0_.VehicleId" },
                                                        { "MaterialReceiptStatus", "mmhead0_.MaterialReceiptStatus" },
                                                        { "PeriodId", "mmhead0_.PERIODID" },
                                                        { "PeriodFromDate", "mmhead0_.DOCUMENTDATE" },
                                                        { "PeriodToDate", "mmhead0_.DOCUMENTDATE" },
                                                        { "SeperateInspection", "biztype.ISSEPERATEINSPECTION" },
                                                        { "SelectionBiztransactionId","biztype.BIZTransactionId" },
                                                        { "SelectionClassId","biztype.BIZTransactionClassId" },
                                                        { "SelectionSubClassId","biztype.BIZTransactionSubClassId" },
                                                        { "ContactId","mmhead0_.CONTACTID" }
                                                    };
                    // As in the HQL helper, the returned text replaces the input, and null
                    // criteria skip this step entirely.
                    Sql = CommonFunctionDAL.ApplyCriteria(Sql, AttributeReplaceList, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }

        #endregion

        #region GetOperationTypeForCharge

        /// <summary>
        /// Loads the ChargeDetail entities whose formula and charge ids match the two arguments,
        /// using a named-parameter HQL query.
        /// </summary>
        public IList<ChargeDetail> GetOperationTypeForCharge(int FormulaId,int ChargeId, LoginDTO LoginDTO)
        {
             IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Sql = "";
              
                Sql = @"Select 
             chargedetail 
             from 
             ChargeDetail chargedetail 
             where 
             chargedetail.Formula.Id = :formulaid and chargedetail.Charge.Id = :chargeid 
";
                // The two arrays are read by position: the i-th name is filled from the i-th
                // value, so formulaid takes FormulaId and chargeid takes ChargeId.
                string[] Variable = new string[] { "formulaid", "chargeid" };
                object[] Object = new object[] { FormulaId, ChargeId };
                // The named parameters are substituted into the query text before it is run, so
                // the executing call receives a query with no :formulaid or :chargeid tokens left.
                Sql = CommonFunctionDAL.ChangedByNamedParam(Sql, Variable, Object);
                return GenericDAL.GetGenericCriteriaLoadQuery<ChargeDetail>(Sql, LoginDTO);
            }
            catch (Exception exception)
            {

                throw exception;
            }
            finally
            {
                GenericDAL = null;
                CommonFunctionDAL = null;
               
            }
        }
        #endregion

    }
}
