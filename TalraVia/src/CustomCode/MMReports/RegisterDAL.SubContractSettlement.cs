/*
 * Builds the subcontract settlement report, which ties each settled allocation row to its
 * inspection, indent, fabric and adjusting document, or returns only its row count. The request's
 * first criteria section is read for inspection and party branch id lists. Each list is turned
 * into an extra "and ... in(...)" condition. One of two fixed query texts is chosen, and both the
 * request's and the user's criteria are applied to it. The collected conditions then replace the
 * ":replacefilter" placeholder. The final text runs either as a paged select or inside a count(*)
 * wrapper. Each call creates its own data-access objects, so nothing is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using System.Data.SqlClient;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Event;


using TalraVia.DTO.Inspection;

namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL : IRegisterDAL
    {
        /// <summary>
        /// Builds the subcontract settlement report with inspection details, or only its record
        /// count when Count is true. Filters come from the first criteria section and must include
        /// an inspection id or a party branch id; both may be given. LoginDTO must be non-null
        /// because its UserCriteriaDTO is read.
        /// </summary>
        public List<SubContractSettlementWithInspectionReportDTO> GetSubContractSettlementWithInspectionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)

        {
            // Created per call and used only at the end to run the query or count it. It is
            // released in the finally block.
            IGenericFrameDAL objFact = new GenericNhibernateFrameDAL();
            // Used only to put the collected conditions in place of the placeholder once the query
            // text has been built.
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            // Every step, including the input checks, runs inside this try, so the finally block
            // clears both helpers even when validation throws.
            try
            {
                // Left empty here. One of the two branches below always assigns it before the
                // query text is used.
                string query = "";
                // Holds the raw text of the last inspection entry, not its cleaned form. It is
                // only tested later to see whether an inspection filter was given at all.
                string inspNo = "";
                // Holds the raw party branch text. Like inspNo, it only signals that the filter
                // was supplied; the condition itself is built from the cleaned id list.
                string partBr = "";
                // Collects the conditions in the order the entries appear. For example, inspection
                // "5,7" followed by branch "12" gives " and  ins.INSPECTIONID in(5,7) and
                // vpallocdetail.PartyBranchId in(12)".
                string crteria = "";
                // Checked before any indexing into SectionCriteriaList, so a missing criteria
                // object fails with a clear message instead of a null reference.
                if (CriteriaDTO == null)
                {
                    // Falls to the catch block below, which passes it unchanged to the caller.
                    throw new NotFoundException("Criteria Must be supplied");
                }
                // Only the first section's attributes are read; SectionCriteriaList must have at
                // least one entry or this indexing throws. If a field name appears twice, each
                // occurrence adds its own "in" condition, and all of them must hold.
                for (int k = 0; k < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; k++)
                {
                    // Field names are matched without regard to case, so "InspectionId" and
                    // "INSPECTIONID" are treated the same.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "INSPECTIONID".ToLower())
                    {
                        // Convert.ToString turns the boxed FieldValue into text, so a numeric
                        // value 42 becomes "42" and a list such as "5, 7" stays as typed.
                        inspNo = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);
                        // Each condition starts with " and" so it can be appended directly after
                        // the fixed conditions that end the query's where clause.
                        crteria = crteria + " and  ins.INSPECTIONID in(" + ToIdList(inspNo) + ")";
                    }
                    // This is a separate if rather than an else-if. Because a field name can equal
                    // only one of the two names, at most one of the two blocks runs for each
                    // entry.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "PARTYBRANCHID".ToLower())
                    {
                        // Raw text as supplied. For example, "12, abc" is kept whole here, and
                        // only "12" reaches the condition.
                        partBr = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);
                        // If no part of the value parses as an integer, ToIdList returns NULL and
                        // the condition becomes in(NULL), which matches nothing. Because partBr is
                        // still non-empty, the check below passes and the report simply comes back
                        // with no rows.
                        crteria = crteria + " and  vpallocdetail.PartyBranchId in(" + ToIdList(partBr) + ")";
                    }




                }
                // At least one of the two filters must have been supplied. Without this check the
                // report would run over every settlement row.
                if (inspNo == "" && partBr=="")
                {
                    // Only reached when neither filter name appeared, or both appeared with values
                    // that convert to empty text.
                    throw new NotFoundException(ExceptionMessages.UNID0180);
                }

                #region query

                // Both query texts end their where clause with the same fixed conditions and the
                // ":replacefilter" placeholder. The shared steps below therefore work on either
                // text without knowing which one was chosen.
                if (!Count)
                {
                    // The query traces each settlement row back two steps. Predoc is the
                    // allocation that this row's document settled, and Prepredoc is the one before
                    // that, whose header is joined to the indent to get the planned quantity and
                    // fabric. FabricMeter removes the weaver crimp from the planned quantity. For
                    // example, 1000 planned at 8 percent crimp gives 1000 - 80 = 920. The INS
                    // subquery links the inward document to its pack details and, through a shared
                    // pack number, to the inspection pack and its inspection. The charge subquery
                    // sums CALCULATEDVALUE per document into separate debit columns by formula id.
                    // Zero-valued charges are left out of those sums. The where clause compares
                    // vpallocdetail and HEADADJ against INS.PackPartyBranchId. Because of that,
                    // rows with no matching pack or adjusting header drop out even though those
                    // joins are outer joins. Distinct removes repeats that the one-to-many detail
                    // joins would otherwise produce.
                    query = @"Select distinct 
                    
                    INDENTdtl.PLANNEDQUANTITY as PlannedQuantity,FABRIC.WEAVERCRIMPPERCENTAGE as Percentage,FABRIC.ONTABLEPICK as TablePick ,
                    ((INDENTdtl.PLANNEDQUANTITY) - (INDENTdtl.PLANNEDQUANTITY*FABRIC.WEAVERCRIMPPERCENTAGE/100)) as FabricMeter,
                    INDENTdtl.REVISEDWIDTH as RevisedWidth,FABRIC.CONSTRUCTION as Construction,  
                    
                    ins.INSPECTIONNUMBER as InspectionNumber,
                    ins.biztransactiontypeid as BIZTransactionTypeId,
                    ins.INSPECTIONID as InspectionId,
                   INS.INSPECTIONDATE as InspectionDate,
                    INSPDTL.INSPECTIONDETAILID as InspectionDetailId,
                    INSPDTL.INSPECTEDQUANTITY as InspectedQuantity, 
                   insdttot.TotalInspection as TotalInspection, 
                    INS.PACKNUMBERID as PackNumberId,
                    INS.PICK as Pick,
                    
                    PrePredoc.adjobjectheaderid as PrePreDocumentId,
                    prepredoc.DocumentNumber as PrePreDocumentNumber,
                    prepredoc.DocumentDate as PrePreDocumentDate,
                    
                    predoc.DocumentNumber as PreDocumentNumber,
                    predoc.DocumentDate as PreDocumentDate,
                    predoc.Quantity as PreDocQuantity,
                    
                    vpallocdetail.objectheaderid   as DocumentId,
                    BT.biztransactiontypename as BIZTransactionTypeName,
                    BT.biztransactiontypecode as BIZTransactionTypeCode,
                    vpallocdetail.Documentnumber  as DocumentNumber,
                    vpallocdetail.Documentdate   as DocumentDate,
                    CASE vpallocdetail.objecttypeid   WHEN -1899997494 THEN 'I'   ELSE 'O'  END  AS ItemType,
                    CASE vpallocdetail.objecttypeid   WHEN -1899997494 THEN 0  ELSE 1  END as Type,
                    vpallocdetail.itemid as ItemId,
                    item.itemcode as ItemCode,
                    item.itemname as ItemName,
                    vpallocdetail.skuid as SKUId,
                    sku.skucode as SKUCode,
                    sku.skuname as SKUName,
                    vpallocdetail.quantity as DocumentQuantity,
                   inward.TOTALPACKS as TotalPacks,
                    vpallocdetail.partybranchid as PartyBranchId,
                    vpallocdetail.workcenterid as WorkCenterId,
                    pb.PARTYBRANCHNAME as PartyBranchName,

                   address.PAN as PANNo,
                    wc.WORKCENTERNAME as WorkCenterName,
                    uom.UOMCODE as UOMCode,
                    
                    vpallocdetail.adjbiztransactiontypeid as AdjBIZTransactionTypeId,
                    vpallocdetail.adjobjectheaderid AS AdjDocumentId,
                    adjBT.biztransactiontypename as AdjBIZTransactionTypeName,
                    adjBT.biztransactiontypecode as AdjBIZTransactionTypeCode,
                    vpallocdetail.adjdocumentdate as AdjDocumentDate,
                    vpallocdetail.adjdocumentnumber as AdjDocumentNumber,
                     abs(vpallocdetail.adjquantity) as AdjQuantity,
                    HEADADJTAIL.RATE as Rate,
                    HEADADJTAIL.TRANSACTIONACTUALQUANTITY as TransactionActualQuantity,  
                    HEADADJ.totalnetvalue as TotalNetValue,
                    HEADADJTAIL.ITEMBASICVALUE as TotalBasicValue,
                   
                   charge.FabricDebit as FabricDebit,
                   charge.FinalRejectionDebit as FinalRejectionDebit,
                   charge.CrimbDebit as CrimbDebit,
                   charge.YarnDebit as YarnDebit,
                   charge.MendingDebit as MendingDebit,
                    
                    SecondAlloc.biztransactiontypeid SecondAllocBIZTransactionTypeId,
                    SecondadjBT.biztransactiontypename  SecondAllocBIZTransactionTypeName,
                    SecondadjBT.biztransactiontypecode  SecondAllocBIZTransactionTypeCode,
                    SecondAlloc.adjdocumentdate SecondAllocDocumentDate,
                    SecondAlloc.adjdocumentnumber SecondAllocDocumentNumber,
                    abs(SecondAlloc.adjquantity)  SecondAllocAdjQuantity
                    from 
                    vAllocationSettlementDetail vpallocdetail 
                    left outer join TMMDETAIL mmdet on(mmdet.DOCUMENTID =vpallocdetail.adjobjectheaderid)
                    left outer join mitem item on (vpallocdetail.itemid=item.itemid) 
                    left outer join msku  sku  on (vpallocdetail.skuid=sku.skuid)
                    LEFT OUTER JOIN MUOM  uom ON (item.STOCKUOMID =uom.UOMID )
                    LEFT OUTER JOIN MPARTYBRANCH  pb ON (vpallocdetail.partybranchid = pb.partybranchid)
                   left outer join MADDRESS address on(pb.DEFAULTADDRESSID =address.ADDRESSID )
                    LEFT OUTER JOIN MWORKCENTER   wc ON (vpallocdetail.workcenterid  = wc.workcenterid)
                    left outer join mbiztransactiontype BT on (vpallocdetail.biztransactiontypeid= bt.biztransactiontypeid)
                    left outer join mbiztransactiontype AdjBT on (vpallocdetail.adjbiztransactiontypeid= adjbt.biztransactiontypeid)
                    left outer join vAllocationSettlementDetail SecondAlloc on
                     (SecondAlloc.objectheadertypeid=vpallocdetail.adjobjectheadertypeid
                     and  secondalloc.objectheaderid=vpallocdetail.adjobjectheaderid
                    and  secondalloc.objecttypeid=vpallocdetail.adjobjecttypeid
                    and  secondalloc.objectid=vpallocdetail.adjobjectid
                    and  secondalloc.biztransactiontypeid=vpallocdetail.adjbiztransactiontypeid)
                    left outer join mbiztransactiontype secondAdjBT on (secondalloc.adjbiztransactiontypeid= secondadjbt.biztransactiontypeid)
                    
                    left outer join vAllocationSettlementDetail Predoc on
                    (vpallocdetail.objectheadertypeid=Predoc.adjobjectheadertypeid
                    and  vpallocdetail.objectheaderid=Predoc.adjobjectheaderid
                    and  vpallocdetail.objecttypeid=Predoc.adjobjecttypeid
                    and  vpallocdetail.objectid=Predoc.adjobjectid
                    and  vpallocdetail.biztransactiontypeid=Predoc.adjbiztransactiontypeid)
                    
                    left outer join vAllocationSettlementDetail Prepredoc on
                    (     Predoc.objectheadertypeid=PREPredoc.adjobjectheadertypeid
                    and  Predoc.objectheaderid=PrePredoc.adjobjectheaderid
                    and  Predoc.objecttypeid=prePredoc.adjobjecttypeid
                    and  Predoc.objectid=prePredoc.adjobjectid
                    and  Predoc.biztransactiontypeid=prePredoc.adjbiztransactiontypeid)
                    
                    LEFT OUTER JOIN 
                    (
                    select
                    a.documentid,INS.INSPECTIONNUMBER,INS.INSPECTIONDATE,INS.INSPECTIONID, insppack.*,PACK.PICK,pack.PARTYBRANCHID as PackPartyBranchId
                    from 
                    Tmmhead a 
                    left outer join Tmmdetail  b on(a.DOCUMENTID=b.DOCUMENTID)
                    left outer join TPACKDETAIL pkdtl on(a.DOCUMENTID=pkdtl.OBJECTHEADERID and pkdtl.OBJECTHEADERTYPEID=-1899997952 and b.DOCUMENTDETAILID=pkdtl.OBJECTID and pkdtl.OBJECTTYPEID=-1899997854)
                    left outer join TPACKDETAIL insppack on( insppack.OBJECTHEADERTYPEID=-1899996101 and insppack.OBJECTTYPEID=-1899996098 and insppack.PACKNUMBERID= pkdtl.PACKNUMBERID)
                    LEFT OUTER JOIN TPACKNUMBER PACK ON(pkdtl.PACKNUMBERID=PACK.PACKNUMBERID and a.PARTYBRANCHID =pack.PARTYBRANCHID  )
                    left outer join TINSPECTION INS ON(insppack.OBJECTHEADERID=INS.INSPECTIONID)
                    where 1=1
                    )INS ON(INS.DOCUMENTID=vpallocdetail.objectheaderid)
                    LEFT OUTER JOIN TINSPECTIONDETAIL INSPDTL ON( INS.OBJECTID=INSPDTL.INSPECTIONDETAILID)
                    LEFT OUTER JOIN  TINDENT INDENT ON (prepredoc.objectheaderid=INDENT.INDENTID)
                    LEFT OUTER JOIN  TINDENTDETAIL INDENTdtl ON (INDENT.INDENTID=INDENTdtl.INDENTID)
                    LEFT OUTER JOIN  MFABRIC FABRIC ON (FABRIC.FABRICID=INDENTdtl.ITEMID)
                    LEFT OUTER JOIN  tmmhead HEADADJ ON (vpallocdetail.adjobjectheaderid=HEADADJ.DOCUMENTID)
                    LEFT OUTER JOIN  tmmdetail HEADADJTAIL ON (HEADADJ.DOCUMENTID=HEADADJTAIL.DOCUMENTID)
                    left outer join TMMHEAD inward on(inward.DOCUMENTID =vpallocdetail.objectheaderid)
                     left outer join ( 
                     select  
                     sum(case when ch.FORMULAID=-1499990000 then ch.CALCULATEDVALUE else 0 end )  as FabricDebit ,
                     sum(case when ch.FORMULAID=-1499989999 then ch.CALCULATEDVALUE else 0 end )  as FinalRejectionDebit ,
                     sum(case when ch.FORMULAID=-1499989998 then ch.CALCULATEDVALUE else 0 end )  as CrimbDebit ,
                     sum(case when ch.FORMULAID=-1499989997 then ch.CALCULATEDVALUE else 0 end )  as YarnDebit ,
                     sum(case when ch.FORMULAID=-1499989987 then ch.CALCULATEDVALUE else 0 end )  as MendingDebit ,
                     ch.DOCUMENTID  as DocumentID
                    from TMMCHARGES ch,MFORMULA fm where 
                    ch.FORMULAID =fm.FORMULAID 
                    and ch.CALCULATEDVALUE <>0 
                  
                    group by ch.DOCUMENTID) 
                    charge on (charge.DocumentID =HEADADJ.DOCUMENTID)
                  left outer join  (select inspectionid , sum(INSPECTEDQUANTITY) as TotalInspection from TINSPECTIONDETAIL where 1=1 group by inspectionid ) insdttot on(INSPDTL.INSPECTIONID  =insdttot.inspectionid ) 
                    where 1=1
                       and vpallocdetail.adjbiztransactiontypeid is not null
                       and vpallocdetail.partybranchid =INS.PackPartyBranchId 
                       and HEADADJ.PARTYBRANCHID =INS.PackPartyBranchId 
                       :replacefilter 
";
                }
                else
                {
                    // Count form of the report. It keeps the same from clause, joins and where
                    // conditions that decide which rows qualify, plus the same placeholder. It
                    // selects the same distinct columns, except those of the joins used only for
                    // output columns (one row each per document, inspection or charge already
                    // selected), and counts the distinct rows.
                    query = @"select distinct
                    INDENTdtl.PLANNEDQUANTITY as PlannedQuantity,FABRIC.WEAVERCRIMPPERCENTAGE as Percentage,FABRIC.ONTABLEPICK as TablePick ,
                    ((INDENTdtl.PLANNEDQUANTITY) - (INDENTdtl.PLANNEDQUANTITY*FABRIC.WEAVERCRIMPPERCENTAGE/100)) as FabricMeter,
                    INDENTdtl.REVISEDWIDTH as RevisedWidth,FABRIC.CONSTRUCTION as Construction,
                    ins.INSPECTIONNUMBER as InspectionNumber,
                    ins.biztransactiontypeid as BIZTransactionTypeId,
                    ins.INSPECTIONID as InspectionId,
                    INS.INSPECTIONDATE as InspectionDate,
                    INSPDTL.INSPECTIONDETAILID as InspectionDetailId,
                    INSPDTL.INSPECTEDQUANTITY as InspectedQuantity,
                    INS.PACKNUMBERID as PackNumberId,
                    INS.PICK as Pick,
                    PrePredoc.adjobjectheaderid as PrePreDocumentId,
                    prepredoc.DocumentNumber as PrePreDocumentNumber,
                    prepredoc.DocumentDate as PrePreDocumentDate,
                    predoc.DocumentNumber as PreDocumentNumber,
                    predoc.DocumentDate as PreDocumentDate,
                    predoc.Quantity as PreDocQuantity,
                    vpallocdetail.objectheaderid   as DocumentId,
                    BT.biztransactiontypename as BIZTransactionTypeName,
                    BT.biztransactiontypecode as BIZTransactionTypeCode,
                    vpallocdetail.Documentnumber  as DocumentNumber,
                    vpallocdetail.Documentdate   as DocumentDate,
                    CASE vpallocdetail.objecttypeid   WHEN -1899997494 THEN 'I'   ELSE 'O'  END  AS ItemType,
                    CASE vpallocdetail.objecttypeid   WHEN -1899997494 THEN 0  ELSE 1  END as Type,
                    vpallocdetail.itemid as ItemId,
                    item.itemcode as ItemCode,
                    item.itemname as ItemName,
                    vpallocdetail.skuid as SKUId,
                    sku.skucode as SKUCode,
                    sku.skuname as SKUName,
                    vpallocdetail.quantity as DocumentQuantity,
                    vpallocdetail.partybranchid as PartyBranchId,
                    vpallocdetail.workcenterid as WorkCenterId,
                    pb.PARTYBRANCHNAME as PartyBranchName,
                    address.PAN as PANNo,
                    wc.WORKCENTERNAME as WorkCenterName,
                    uom.UOMCODE as UOMCode,
                    vpallocdetail.adjbiztransactiontypeid as AdjBIZTransactionTypeId,
                    vpallocdetail.adjobjectheaderid AS AdjDocumentId,
                    adjBT.biztransactiontypename as AdjBIZTransactionTypeName,
                    adjBT.biztransactiontypecode as AdjBIZTransactionTypeCode,
                    vpallocdetail.adjdocumentdate as AdjDocumentDate,
                    vpallocdetail.adjdocumentnumber as AdjDocumentNumber,
                    abs(vpallocdetail.adjquantity) as AdjQuantity,
                    HEADADJTAIL.RATE as Rate,
                    HEADADJTAIL.TRANSACTIONACTUALQUANTITY as TransactionActualQuantity,
                    HEADADJ.totalnetvalue as TotalNetValue,
                    HEADADJTAIL.ITEMBASICVALUE as TotalBasicValue,
                    SecondAlloc.biztransactiontypeid SecondAllocBIZTransactionTypeId,
                    SecondadjBT.biztransactiontypename  SecondAllocBIZTransactionTypeName,
                    SecondadjBT.biztransactiontypecode  SecondAllocBIZTransactionTypeCode,
                    SecondAlloc.adjdocumentdate SecondAllocDocumentDate,
                    SecondAlloc.adjdocumentnumber SecondAllocDocumentNumber,
                    abs(SecondAlloc.adjquantity)  SecondAllocAdjQuantity
          from 
                    vAllocationSettlementDetail vpallocdetail 
                    left outer join TMMDETAIL mmdet on(mmdet.DOCUMENTID =vpallocdetail.adjobjectheaderid)
                    left outer join mitem item on (vpallocdetail.itemid=item.itemid) 
                    left outer join msku  sku  on (vpallocdetail.skuid=sku.skuid)
                    LEFT OUTER JOIN MUOM  uom ON (item.STOCKUOMID =uom.UOMID )
                    LEFT OUTER JOIN MPARTYBRANCH  pb ON (vpallocdetail.partybranchid = pb.partybranchid)
                   left outer join MADDRESS address on(pb.DEFAULTADDRESSID =address.ADDRESSID )
                    LEFT OUTER JOIN MWORKCENTER   wc ON (vpallocdetail.workcenterid  = wc.workcenterid)
                    left outer join mbiztransactiontype BT on (vpallocdetail.biztransactiontypeid= bt.biztransactiontypeid)
                    left outer join mbiztransactiontype AdjBT on (vpallocdetail.adjbiztransactiontypeid= adjbt.biztransactiontypeid)
                    left outer join vAllocationSettlementDetail SecondAlloc on
                     (SecondAlloc.objectheadertypeid=vpallocdetail.adjobjectheadertypeid
                     and  secondalloc.objectheaderid=vpallocdetail.adjobjectheaderid
                    and  secondalloc.objecttypeid=vpallocdetail.adjobjecttypeid
                    and  secondalloc.objectid=vpallocdetail.adjobjectid
                    and  secondalloc.biztransactiontypeid=vpallocdetail.adjbiztransactiontypeid)
                    left outer join mbiztransactiontype secondAdjBT on (secondalloc.adjbiztransactiontypeid= secondadjbt.biztransactiontypeid)
                    
                    left outer join vAllocationSettlementDetail Predoc on
                    (vpallocdetail.objectheadertypeid=Predoc.adjobjectheadertypeid
                    and  vpallocdetail.objectheaderid=Predoc.adjobjectheaderid
                    and  vpallocdetail.objecttypeid=Predoc.adjobjecttypeid
                    and  vpallocdetail.objectid=Predoc.adjobjectid
                    and  vpallocdetail.biztransactiontypeid=Predoc.adjbiztransactiontypeid)
                    
                    left outer join vAllocationSettlementDetail Prepredoc on
                    (     Predoc.objectheadertypeid=PREPredoc.adjobjectheadertypeid
                    and  Predoc.objectheaderid=PrePredoc.adjobjectheaderid
                    and  Predoc.objecttypeid=prePredoc.adjobjecttypeid
                    and  Predoc.objectid=prePredoc.adjobjectid
                    and  Predoc.biztransactiontypeid=prePredoc.adjbiztransactiontypeid)
                   
                    LEFT OUTER JOIN 
                    (
                    select
                    a.documentid,INS.INSPECTIONNUMBER,INS.INSPECTIONDATE,INS.INSPECTIONID, insppack.*,PACK.PICK,pack.PARTYBRANCHID as PackPartyBranchId
                    from 
                    Tmmhead a 
                    left outer join Tmmdetail  b on(a.DOCUMENTID=b.DOCUMENTID)
                    left outer join TPACKDETAIL pkdtl on(a.DOCUMENTID=pkdtl.OBJECTHEADERID and pkdtl.OBJECTHEADERTYPEID=-1899997952 and b.DOCUMENTDETAILID=pkdtl.OBJECTID and pkdtl.OBJECTTYPEID=-1899997854)
                    left outer join TPACKDETAIL insppack on( insppack.OBJECTHEADERTYPEID=-1899996101 and insppack.OBJECTTYPEID=-1899996098 and insppack.PACKNUMBERID= pkdtl.PACKNUMBERID)
                    LEFT OUTER JOIN TPACKNUMBER PACK ON(pkdtl.PACKNUMBERID=PACK.PACKNUMBERID and a.PARTYBRANCHID =pack.PARTYBRANCHID  )
                    left outer join TINSPECTION INS ON(insppack.OBJECTHEADERID=INS.INSPECTIONID)
                    where 1=1
                    )INS ON(INS.DOCUMENTID=vpallocdetail.objectheaderid)
                    LEFT OUTER JOIN TINSPECTIONDETAIL INSPDTL ON( INS.OBJECTID=INSPDTL.INSPECTIONDETAILID)
                    LEFT OUTER JOIN  TINDENT INDENT ON (prepredoc.objectheaderid=INDENT.INDENTID)
                    LEFT OUTER JOIN  TINDENTDETAIL INDENTdtl ON (INDENT.INDENTID=INDENTdtl.INDENTID)
                    LEFT OUTER JOIN  MFABRIC FABRIC ON (FABRIC.FABRICID=INDENTdtl.ITEMID)
                    LEFT OUTER JOIN  tmmhead HEADADJ ON (vpallocdetail.adjobjectheaderid=HEADADJ.DOCUMENTID)
                    LEFT OUTER JOIN  tmmdetail HEADADJTAIL ON (HEADADJ.DOCUMENTID=HEADADJTAIL.DOCUMENTID)
                    where 1=1
                       and vpallocdetail.adjbiztransactiontypeid is not null
                       and vpallocdetail.partybranchid =INS.PackPartyBranchId 
                       and HEADADJ.PARTYBRANCHID =INS.PackPartyBranchId 
                       :replacefilter
";
                }
                #endregion

                // Criteria from the request are applied first, then the logged-in user's own
                // criteria, both on the query text before the placeholder is replaced.
                query = ApplySubContractSettlementWithInspectionReport(query, CriteriaDTO, LoginDTO);
                // A second pass of the same mapping applies the logged-in user's stored criteria.
                // Its conditions add to those from the request, so a row must meet both sets. This
                // line reads LoginDTO.UserCriteriaDTO, so a null LoginDTO fails here.
                query = ApplySubContractSettlementWithInspectionReport(query, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Name of the placeholder that the query text marks as ":replacefilter".
                string[] strSearch = { "replacefilter" };
                // Matched to strSearch by position, so the first placeholder name gets the first
                // value. Here there is only one pair: "replacefilter" and the collected
                // conditions.
                object[] objReplace = { crteria };
                // Puts the inspection or party branch conditions in place of the placeholder. If
                // neither filter matched, crteria is empty and the placeholder is replaced with
                // nothing.
                query = commonFunction.ChangedByNamedParam(query, strSearch, objReplace);
                // Both branches run the same filtered query text and differ only in how the result
                // is returned.
                if (!Count)
                {
                    // FirstNumber and MaxResult are passed through only on this path; the count
                    // path ignores them. The result is converted with ToList to fit the method's
                    // List return type.
                    return objFact.ExceuteSelectQuery<SubContractSettlementWithInspectionReportDTO>(query, LoginDTO, FirstNumber, MaxResult).ToList();
                }
                else
                {
                    // The count is returned as a one-element list, and only NumberOfRecords is set
                    // on that element, so callers reading a count use the same return type as the
                    // report.
                    List<SubContractSettlementWithInspectionReportDTO> lst = new List<SubContractSettlementWithInspectionReportDTO>();
                    // Only NumberOfRecords is filled on this element. All its other members keep
                    // their default values.
                    SubContractSettlementWithInspectionReportDTO countObj = new SubContractSettlementWithInspectionReportDTO();

                    // The distinct query is wrapped as a derived table named cnt, so count(*)
                    // counts distinct result rows rather than joined rows. For example, if the
                    // inner query yields 37 distinct rows, NumberOfRecords becomes 37.
                    int recordcount = objFact.TotalCountSql("select count(*) from (" + query + ") cnt", LoginDTO,true);
                    // The integer returned by TotalCountSql is stored as is.
                    countObj.NumberOfRecords = recordcount;
                    lst.Add(countObj);
                    // The list always holds exactly one element on this path.
                    return lst;
                } 
            }
            catch (Exception exc)
            {
                // Every exception, including the NotFoundException raised by the input checks, is
                // passed on to the caller after the finally block runs.
                throw exc;
            }
            finally
            {
                // Runs on both success and failure. The helpers are created per call, so clearing
                // these references affects no other call.
                objFact = null;
                commonFunction = null;
            }
        }
    }
}
