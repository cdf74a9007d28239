/*
 * Builds the SQL text for a work order register over indents and their detail lines, runs it
 * through the NHibernate-backed DAL and returns the rows as WorkOrderRegisterDTO.
 * WorkOrderRegister picks one of two query texts by Type and reads a sort choice from the first
 * criteria section. It then narrows the query with the caller's criteria and after that with the
 * logged-in user's, and only then appends an ORDER BY, because each query text ends inside its
 * WHERE clause. RegisterCriteria holds the criteria-name-to-column table for the Type 0 query, and
 * RegisterCriteriaTemp holds a similar table whose columns use the aliases a and b.
 */
using System;
using System.Collections.Generic;

using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;


using TalraVia.DTO.Indent;

using NHibernate;

namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {
        /// <summary>
        /// Returns a page of register rows, one per indent detail line (or per nesting plan line in
        /// Type 1). CriteriaDTO must be non-null and hold at least one section, because both
        /// branches read SectionCriteriaList[0] before any criteria are applied. LoginDTO must be
        /// non-null, since its UserCriteriaDTO is read for the second filtering pass. A null
        /// UserCriteriaDTO adds no conditions through RegisterCriteria.
        /// </summary>
        public List<WorkOrderRegisterDTO> WorkOrderRegister(int FirstNumber, int MaxResult,
            CriteriaDTO CriteriaDTO, int Type, LoginDTO LoginDTO, bool Count = false)
        {
            // Assigned only inside the try, so the catch block tests it for null before rolling
            // back. If its own constructor fails, it stays null and no rollback is attempted.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL1 = new CommonFunctionFrameDAL();
            // Runs the finished query text in the non-count path below.
            IGenericFrameDAL ReturnValue = new GenericNhibernateFrameDAL();
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Both query texts share two subqueries. IssueQuantity sums good quantity of
                // Tmmdetail lines with stockposttype 2 whose document is allocated against the
                // indent through a Tallocation pair, and whose transaction type is in the class
                // the SQL marks as issue class; it is 0 when there are none. MfrLeadTime comes
                // from the routing version with the highest ROUTINGVERSIONID per routing, matched
                // on item, SKU and routing detail, and is 0 when nothing matches. CallDuration is
                // Duration over 60, built as whole part plus remainder over 60: a Duration of 90
                // gives 1 + 30/60 = 1.5000.
                string SQLCommand = "";

                // Type 0 keeps indents with STATUS 1 whose transaction type falls in one of the
                // three listed business transaction classes, at every release status. StartDate
                // and EndDate fall back to the indent date when the detail has no
                // VINDENTDETAILDATE row. ResStartDate and ResEndDate keep only the time of day
                // (CONVERT style 108, hh:mm:ss). MfrDuration is CallDuration times the lead time,
                // so a Duration of 90 with lead time 2 gives 3.0000.
                if (Type == 0)
                {
                    #region Order by
                    // Sort choice, 0 when no attribute named orderby is present.
                    int OrderBy = 0;
                    // Only the first section is scanned. The loop does not stop on a match, so
                    // when several attributes match, the last one wins.
                    for (int v = 0; v < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; v++)
                    {
                        // The name is compared in lower case, so OrderBy and ORDERBY both match.
                        // FieldName must be non-null on every attribute of the section, since
                        // ToLower is called on each.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[v].FieldName.ToLower() == "orderby")
                        {
                            // Convert.ToInt32 turns a null value into 0. It throws on text that is
                            // not an integer, and that exception leaves through the catch block
                            // below.
                            OrderBy = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[v].FieldValue);
                        }
                    }
                    #endregion

                    // ReleaseStatusName spells out RELEASESTATUS 0 to 7, and any other value gives
                    // an empty string. When NESTINGPLANID is not -1, the item and SKU columns come
                    // from the nesting plan's sheet item and SKU. ProductionQuantity is the summed
                    // TPRODUCTIONDETAIL quantity for plain details. For nested details it is the
                    // summed pack quantity of slno 1 production items with positive good quantity.
                    // BalanceQuantity is PlannedQuantity minus that: planned 100 and produced 40
                    // give 60. BomVersion, FromDate and ToDate come from a BOM of the item whose
                    // date range covers the indent date.
                    SQLCommand = @"Select         
                  indent.INDENTID as IndentId,
                  indent.COMBINEINDENTID as CombineIndentId,
                  indent.INDENTNUMBER as IndentNumber,
                  indent.indentdate as IndentDate,
                  indent.referencenumber as ReferenceNumber,
                  indent.referencedate as ReferenceDate,
                  indent.EXPECTEDFIRSTDELIVERYDATE as CompletionDate,
                  indent.NATURE as Nature,
                  indentdetail.RELEASESTATUS as ReleaseStatus,
                  indent.remarks as Remarks,
                  case when indentdetail.RELEASESTATUS=0 then 'Planned' 
                       when indentdetail.RELEASESTATUS=1 then 'Firm Planned'
                       when indentdetail.RELEASESTATUS=2 then 'ReadyToRelease'
                       when indentdetail.RELEASESTATUS=3 then 'Released'
                       when indentdetail.RELEASESTATUS=4 then 'Completed'
                       when indentdetail.RELEASESTATUS=5 then 'Closed' 
                       when indentdetail.RELEASESTATUS=6 then 'Processing' 
                       when indentdetail.RELEASESTATUS=7 then 'Settlement' else '' end as ReleaseStatusName,         
                  indentdetail.ALLOCATIONID as AllocationId,
                  allocation.ALLOCATIONNAME as AllocationName,
                  indent.RECEIVEDBYID as InchargeId,
                  incharge.EMPLOYEENAME as InchargeName,           
                  indentdetail.ITEMID as ItemId,
                  item.ITEMCODE as ItemCode,
                  item.ITEMNAME as ItemName,
                  indent.PROCESSID as ProcessId,
                  process.PROCESSCODE as ProcessCode,
                  process.PROCESSNAME as ProcessName,
                  indentdetail.SKUId as SKUId, 
                  sku.SKUCODE as SKUCode,
                  sku.SKUNAME as SKUName,
                  case when indentdetail.nestingplanid <>-1 then npitem.itemid else indentdetail.ITEMID  end as ItemId,
                  case when indentdetail.nestingplanid <>-1 then npitem.itemcode else item.ITEMCODE  end as ItemCode,
                  case when indentdetail.nestingplanid <>-1 then npitem.itemname else item.ITEMNAME  end as ItemName,
                  case when indentdetail.nestingplanid <>-1 then npsku.skuid else indentdetail.SKUID  end as SKUId,
                  case when indentdetail.nestingplanid <>-1 then npsku.skucode else sku.SKUCODE  end as SKUCode,
                  case when indentdetail.nestingplanid <>-1 then npsku.skuname else sku.SKUNAME  end as SKUName,
                  indent.PARTYBRANCHID as PartyBranchId,
                  partybranch.PARTYBRANCHCODE as PartyBranchCode,
                  partybranch.PARTYBRANCHNAME as PartyBranchName,
                  partybranch.PARTYID as PartyId,
                  party.PARTYCODE as PartyCode,
                  party.PARTYNAME as PartyName,
                  indent.workcenterid as WorkCenterId,
                  workcenter.WorkCenterCode as WorkCenterCode,
                  workcenter.WorkCenterName as WorkCenterName,
                  indentdetail.PLANNEDQUANTITY as PlannedQuantity,
                  CONVERT(VARCHAR(8),vindetdate.STARTDATE,108) ResStartDate,
                  CONVERT(VARCHAR(8),vindetdate.ENDDATE,108) ResEndDate,         
                  isnull(vindetdate.STARTDATE,indent.INDENTDATE) as StartDate,isnull(vindetdate.ENDDATE,indent.INDENTDATE) as EndDate,
                  isnull (subleadtime.MANUFACTURINGLEADTIME,0) as MfrLeadTime,           
                  cast ( floor( isnull(vindetdate.Duration,0) / 60)+(cast (isnull(vindetdate.Duration,0) as Numeric(18,4))-(floor( isnull(vindetdate.Duration,0)/ 60)*60))/60 as Numeric(18,4)) * isnull(subleadtime.MANUFACTURINGLEADTIME,0)    as MfrDuration, 
                  cast(vindetdate.Duration as numeric(18,4)) as Duration,
                  cast ( floor( isnull(vindetdate.Duration,0) / 60)+(cast (isnull(vindetdate.Duration,0) as Numeric(18,4))-(floor( isnull(vindetdate.Duration,0)/ 60)*60))/60 as Numeric(18,4)) CallDuration,
                  case when indentdetail.NESTINGPLANID =-1 then ISNULL(prod.PRODUCTIONQUANTITY,0)  else isnull(prod.packquantity,0) END as ProductionQuantity,
                  indentdetail.PLANNEDQUANTITY- (case when indentdetail.NESTINGPLANID =-1 then ISNULL(prod.PRODUCTIONQUANTITY,0)  else isnull(prod.packquantity,0) END) as BalanceQuantity
                  ,bom.FROMDATE as FromDate,
                  bom.TODATE as ToDate,
                  bom.VERSIONNAME as BomVersion, 
                  routingver.VERSION as RoutingVersion
                  ,createdby.USERCODE AS CreatedByCode,createdby.USERNAME as CreatedByName
                  ,dept.DEPARTMENTCODE AS DepartmentCode,dept.DEPARTMENTNAME as DepartmentName,
                   isnull(issue.goodquantity,0) as IssueQuantity   
                from TINDENT  indent
                left outer join (select 
                b.IndentId,sum(a.goodquantity)goodquantity
                from
                Tmmdetail a,(
                select 
                distinct b.OBJECTHEADERID DocumentId,a.OBJECTHEADERID as IndentId
                from
                Tallocation a,Tallocation b,MbiztransactionType c
                where 1=1              
                and a.allocationType=0
                and a.OBJECTHEADERTYPEID=-1899997569
                and a.ALLOCATIONID=b.ALLOTEDALLOCATIONID
                and b.allocationType=1
                and b.OBJECTHEADERTYPEID=-1899997952
                and b.BiztransactionTypeid=c.BiztransactionTypeid
                and c.BIZTRANSACTIONCLASSID=-1799999917 --issue class
                ) b
                where 1=1
                and a.documentid=b.DOCUMENTID
                and a.stockposttype=2
                 group by b.IndentId)issue
                 on ( issue.IndentId=indent.IndentId),  
                     TINDENTDETAIL indentdetail                                                    
                     outer apply (select top(1) a.* from MBOM  a, TINDENT b where b.indentid=indentdetail.indentid and a.PRODUCTIONITEMID=indentdetail.ITEMID and a.FROMDATE<=b.INDENTDATE and a.TODATE>=b.INDENTDATE) bom
                     outer apply (select b.* from  MROUTINGVERSIONDETAIL  a, MROUTINGVersion b,TINDENT c where a.ROUTINGDETAILID=indentdetail.ROUTINGDETAILID 
                     and  c.indentid=indentdetail.indentid and  a.ROUTINGVERSIONID=b.ROUTINGVERSIONID and b.FROMDATE<=c.INDENTDATE and b.TODATE>=c.INDENTDATE) routingver
                     left outer join
                     (select
                        a.indentdetailId,
                        SUM(a.PRODUCTIONQUANTITY)PRODUCTIONQUANTITY,
                        sum(case when isnull(b.goodquantity,0) >0 then b.packquantity else 0 end) packquantity

                     from 
                       TPRODUCTIONDETAIL a
                       left outer join TPRODUCTIONITEMS b on (a.Productiondetailid=b.productiondetailid and b.slno=1)
                    group by a.indentdetailId) prod
                       on(prod.IndentDetailId=indentdetail.indentdetailId)
                     left outer join
                            (
                            select
                            a.outputitemid,a.outputskuid,a.MANUFACTURINGLEADTIME, a.ROUTINGDETAILID 
                            from
                            MROUTINGVERSIONDETAIL a ,
                            (select
                             max(ROUTINGVERSIONID)ROUTINGVERSIONID ,ROUTINGID
                             from MROUTINGVERSION 
                             group  by ROUTINGID)sub
                             where a.ROUTINGVERSIONID=sub.ROUTINGVERSIONID
                            )subleadtime on ( indentdetail.ITEMID=subleadtime.OUTPUTITEMID and indentdetail.Skuid=subleadtime.OUTPUTSKUID AND indentdetail.ROUTINGDETAILID = subleadtime.ROUTINGDETAILID)
                    left outer join VINDENTDETAILDATE vindetdate on(vindetdate.indentdetailId=indentdetail.INDENTDETAILID),           
                    MEMPLOYEE incharge  ,MITEM item,MPROCESS process,
                    MWORKCENTER workcenter,MSKU sku,MPARTYBRANCH partybranch,
                    MPARTY party,MALLOCATION allocation,
                    MBIZTRANSACTIONTYPE biztransactiontype 
                    ,TNESTINGPLAN npd,
			        mitem npitem,
			        MSKU npsku,
			        muser createdby
                    ,MDEPARTMENT dept

              where 1=1
                and  indent.INDENTID =indentdetail.INDENTID         
                and indentdetail.NESTINGPLANID =npd.NESTINGPLANID 
                and npd.SHEETITEMID =npitem.ITEMID 
                and npd.SHEETSKUID =npsku.SKUID 
                and  indentdetail.ALLOCATIONID =allocation.ALLOCATIONID 
                and  incharge.EMPLOYEEID =indent.RECEIVEDBYID 
                and  item.ITEMID =indentdetail.ITEMID 
                and  indent.PROCESSID =process.PROCESSID 
                and  indent.STATUS =1 
                and  indentdetail.SKUId =sku.SKUID 
                and  indent.PARTYBRANCHID =partybranch.PARTYBRANCHID 
                and   indent.workcenterid=workcenter.workcenterid
                and  biztransactiontype.BIZTRANSACTIONTYPEID =indent.BIZTRANSACTIONTYPEID         
                and biztransactiontype.biztransactionclassid in (-1399999908,-1399999916,-1399999952)
                and  partybranch.PARTYID =party.PARTYID 
                and workcenter.DEPARTMENTID=dept.DEPARTMENTID 
                and indent.CREATEDBYID=createdby.USERID  
";

                    // Criteria are added while the text still ends inside its WHERE clause. The
                    // caller's criteria go first, then the user's criteria from LoginDTO, both
                    // mapped through the Type 0 column table.
                    SQLCommand = RegisterCriteria(SQLCommand, CriteriaDTO, LoginDTO);
                    SQLCommand = RegisterCriteria(SQLCommand, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // OrderBy 0 sorts by indent date, allocation name, work center name, combined
                    // indent and indent number. A value of 1 groups by combined indent, then
                    // indent id and date. Any other value, such as 2 or -1, sorts by date, then
                    // combined indent and indent id. The ORDER BY must follow both criteria
                    // passes.
                    if (OrderBy == 0)
                    { SQLCommand = SQLCommand + "order by indent.INDENTDATE,allocation.ALLOCATIONNAME,workcenter.WorkCenterName,indent.COMBINEINDENTID,indent.INDENTNUMBER\r\n"; }
                    else if (OrderBy == 1)
                    { SQLCommand = SQLCommand + "order by indent.COMBINEINDENTID,indent.indentid,indent.INDENTDATE\r\n"; }
                    else
                    { SQLCommand = SQLCommand + "order by indent.INDENTDATE,indent.COMBINEINDENTID,indent.indentid\r\n"; }
                }
                // Type 1 quantities come mostly from TPOSTEDINDENTDETAIL. ProductionQuantity is
                // Produced plus MMRECEIVED (null read as 0), and DCQty is MMSENT. Where the detail
                // ITEMID is -1, PlannedQuantity is multiplied by the nesting line quantity, the
                // SheetItem columns show the plan's sheet item, and PendingSheet is planned minus
                // Produced. MfrDuration is lead time times the remaining quantity, also multiplied
                // by the line quantity for sheets. For example, planned 10, Produced 4, line
                // quantity 3 and lead time 2 give 2 * (6 * 3) = 36.
                if (Type == 1)
                {
                    #region Order by
                    // Same sort lookup as Type 0: the last orderby attribute of the first section,
                    // matched case-insensitively, or 0 when there is none.
                    int OrderBy = 0;
                    for (int v = 0; v < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; v++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[v].FieldName.ToLower() == "orderby")
                        {
                            OrderBy = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[v].FieldValue);
                        }
                    }
                    #endregion

                    // Type 1 keeps indents with STATUS 0 or 1. It drops details whose release
                    // status is 4, 5 or 7, which the status names call Completed, Closed and
                    // Settlement. TPOSTEDINDENTDETAIL is inner-joined on detail, indent and
                    // combined indent, so a detail without a posted row is not listed. Item and
                    // SKU come from each tnestingplandetail line, so a detail yields one row per
                    // line of its nesting plan. NatureName spells out NATURE 0 to 3. StartDate and
                    // EndDate stay null when there is no date row.
                    SQLCommand = @"Select 
                  indent.INDENTID as IndentId,
                  indent.INDENTNUMBER as IndentNumber,
                  indent.IndentDate as IndentDate,
                  indent.referencenumber as ReferenceNumber,
                  indent.referencedate as ReferenceDate,
                  indent.CombineIndentId as CombineIndentId,
                  indent.EXPECTEDFIRSTDELIVERYDATE as CompletionDate,
                  indent.NATURE as Nature,  
                  case when indent.NATURE=0 then 'Planning' 
                       when indent.NATURE=1 then 'InHouseProduction'
                       when indent.NATURE=2 then 'JobWork'
                       when indent.NATURE=3 then 'JobOrder'
                       else '' end as NatureName,
                  indentdetail.ALLOCATIONID as AllocationId,   
                  allocation.ALLOCATIONNAME as AllocationName,
                  indent.RECEIVEDBYID as InchargeId,
                  incharge.EMPLOYEECODE as InchargeCode,
                  incharge.EMPLOYEENAME as InchargeName,
                  indentdetail.RELEASESTATUS as ReleaseStatus,
                  indent.remarks as Remarks,
                  case when indentdetail.RELEASESTATUS=0 then 'Planned' 
                       when indentdetail.RELEASESTATUS=1 then 'Firm Planned'
                       when indentdetail.RELEASESTATUS=2 then 'ReadyToRelease'
                       when indentdetail.RELEASESTATUS=3 then 'Released'
                       when indentdetail.RELEASESTATUS=4 then 'Completed'
                       when indentdetail.RELEASESTATUS=5 then 'Closed' 
                       when indentdetail.RELEASESTATUS=6 then 'Processing' 
                       when indentdetail.RELEASESTATUS=7 then 'Settlement' else '' end as ReleaseStatusName,
                  indentdetail.nestingplanid as NestingPlanId,
                  case when indentdetail.nestingplanid <>-1 then npitem.itemid else indentdetail.ITEMID  end as ItemId,
                  case when indentdetail.nestingplanid <>-1 then npitem.itemcode else item.ITEMCODE  end as ItemCode,
                  case when indentdetail.nestingplanid <>-1 then npitem.itemname else item.ITEMNAME  end as ItemName,
                  case when indentdetail.nestingplanid <>-1 then npsku.skuid else indentdetail.SKUID  end as SKUId,
                  case when indentdetail.nestingplanid <>-1 then npsku.skucode else sku.SKUCODE  end as SKUCode,
                  case when indentdetail.nestingplanid <>-1 then npsku.skuname else sku.SKUNAME  end as SKUName,
                  indent.PROCESSID as ProcessId,
                  process.PROCESSCODE as ProcessCode,
                  process.PROCESSNAME as ProcessName,
                  indent.PARTYBRANCHID as PartyBranchId,
                  partybranch.PARTYBRANCHCODE as PartyBranchCode,
                  partybranch.PARTYBRANCHNAME as PartyBranchName,
                  party.PARTYID as PartyId,
                  party.PARTYCODE as PartyCode,
                  party.PARTYNAME as PartyName,
                  indent.workcenterid as WorkCenterId,
                  workcenter.WorkCenterCode as WorkCenterCode,
                  workcenter.WorkCenterName as WorkCenterName,
                  CASE
                  WHEN indentdetail.itemid = -1 THEN  indentdetail.plannedquantity * npd.quantity
                  ELSE  indentdetail.plannedquantity
                  END                                                          AS PlannedQuantity,
                  vpallocdetail.Produced + isnull(vpallocdetail.MMRECEIVED,0) as ProductionQuantity,
                  indentdetail.plannedquantity - vpallocdetail.Produced - isnull(vpallocdetail.MMRECEIVED,0)  as BalanceQuantity,
                  CASE
                  WHEN indentdetail.itemid = -1 THEN sheetitem.itemcode
                  ELSE ''
                  END                                                          AS SheetItemCode,
                  CASE
                  WHEN indentdetail.itemid = -1 THEN sheetitem.itemname
                  ELSE ''
                  END                                                          AS SheetItemName,
                  CASE
                  WHEN indentdetail.itemid = -1 THEN (indentdetail.plannedquantity - vpallocdetail.Produced)   
                  ELSE 0
                  END                                                          AS PendingSheet,
                  isnull (subleadtime.MANUFACTURINGLEADTIME,0) as MfrLeadTime, 
                          isnull(subleadtime.MANUFACTURINGLEADTIME,0)  * (CASE
                  WHEN indentdetail.itemid = -1 THEN  (indentdetail.plannedquantity - vpallocdetail.Produced)  * npd.quantity
                  ELSE  (indentdetail.plannedquantity - vpallocdetail.Produced)   
                  END  ) as MfrDuration, 
                  vindetdate.STARTDATE as StartDate,vindetdate.ENDDATE as EndDate
                  ,cast(vindetdate.Duration as Numeric(18,4)) as Duration,
                  cast ( floor( isnull(vindetdate.Duration,0) / 60)+(cast (isnull(vindetdate.Duration,0) as Numeric(18,4))-(floor( isnull(vindetdate.Duration,0)/ 60)*60))/60 as Numeric(18,4)) CallDuration
                 ,createdby.USERCODE AS CreatedByCode,createdby.USERNAME as CreatedByName
                 ,dept.DEPARTMENTCODE AS DepartmentCode,dept.DEPARTMENTNAME as DepartmentName ,
                 vpallocdetail.MMSENT as DCQty,
                 isnull(issue.goodquantity,0) as IssueQuantity
                from 
                  TINDENT  indent  
                  outer apply (select *from VallocationPre preobj where   preobj.OBJECTHEADERID =indent.combineindentid and preobj.OBJECTHEADERTYPEID=-1899997569)preobj 
                  outer apply (select *from Tmmhead mmheadprev    where   preobj.PREOBJECTHEADERID =mmheadprev.DOCUMENTID and preobj.PREOBJECTHEADERTYPEID=-1899997952)mmheadprev
                  left outer join (select 
                    b.IndentId,sum(a.goodquantity)goodquantity
                    from
                    Tmmdetail a,(
                    select 
                    distinct b.OBJECTHEADERID DocumentId,a.OBJECTHEADERID as IndentId 
                    from
                    Tallocation a,Tallocation b,MbiztransactionType c
                    where 1=1                   
                    and a.allocationType=0
                    and a.OBJECTHEADERTYPEID=-1899997569
                    and a.ALLOCATIONID=b.ALLOTEDALLOCATIONID
                    and b.allocationType=1
                    and b.OBJECTHEADERTYPEID=-1899997952
                    and b.BiztransactionTypeid=c.BiztransactionTypeid
                    and c.BIZTRANSACTIONCLASSID=-1799999917--issue class
                    ) b
                    where 1=1
                    and a.documentid=b.DOCUMENTID
                    and a.stockposttype=2
                     group by b.IndentId)issue
                     on ( issue.IndentId=indent.IndentId), 
                  TINDENTDETAIL indentdetail            
                  left outer join
                            (
                            select
                            a.outputitemid,a.outputskuid,a.MANUFACTURINGLEADTIME,a.ROUTINGDETAILID 
                            from
                            MROUTINGVERSIONDETAIL a ,
                            (select
                             max(ROUTINGVERSIONID)ROUTINGVERSIONID ,ROUTINGID
                             from MROUTINGVERSION 
                             group  by ROUTINGID)sub
                             where a.ROUTINGVERSIONID=sub.ROUTINGVERSIONID
                            )subleadtime on ( indentdetail.ITEMID=subleadtime.OUTPUTITEMID and indentdetail.Skuid=subleadtime.OUTPUTSKUID AND indentdetail.ROUTINGDETAILID = subleadtime.ROUTINGDETAILID)
                  left outer join VINDENTDETAILDATE vindetdate on(vindetdate.indentdetailId=indentdetail.INDENTDETAILID),
                  MALLOCATION allocation, 
                  MEMPLOYEE incharge, 
                  MITEM item,
                  MSKU sku,
                  MPROCESS process,
                  MWORKCENTER workcenter,
                  MPARTYBRANCH partybranch,
                  MPARTY party,
                  MBIZTRANSACTIONTYPE biztransactiontype,
                  TPOSTEDINDENTDETAIL vpallocdetail,
                  TNESTINGPLAN nestingplan,
                  MITEM sheetitem,
                  msku sheetsku,
                  tnestingplandetail npd,
                  mitem npitem,
                  msku npsku
                  ,muser createdby
                  ,MDEPARTMENT dept
              where 1=1
                  and  indent.INDENTID =indentdetail.INDENTID 
                  and indentdetail.NESTINGPLANID =nestingplan.NESTINGPLANID 
                  and sheetitem.ITEMID =nestingplan.SHEETITEMID 
                  and sheetsku.SKUID =nestingplan.SHEETSKUID 
                  and  npd.nestingplanid=nestingplan.nestingplanid 
                  and npd.itemid=npitem.itemid  
                  and npd.skuid=npsku.skuid 
                  and indentdetail.ALLOCATIONID =allocation.ALLOCATIONID 
                  and incharge.EMPLOYEEID =indent.RECEIVEDBYID 
                  and item.ITEMID =indentdetail.ITEMID 
                  and indentdetail.SKUID =sku.SKUID
                  and indent.PROCESSID =process.PROCESSID  
                  and indent.WORKCENTERID = workcenter.WORKCENTERID  
                  and indent.STATUS in(0,1)  
                  and indent.PARTYBRANCHID =partybranch.PARTYBRANCHID 
                  and partybranch .PARTYID =party.PARTYID 
                  and biztransactiontype.BIZTRANSACTIONTYPEID = indent.BIZTRANSACTIONTYPEID
                  AND indentdetail.indentdetailid = vpallocdetail.indentdetailid
                  AND indentdetail.indentid = vpallocdetail.indentid
                  and indent.combineindentid=vpallocdetail.combineindentid
                  and biztransactiontype.biztransactionclassid in (-1399999908,-1399999916,-1399999952)
                  and indent.CREATEDBYID=createdby.USERID
                  and workcenter.DEPARTMENTID=dept.DEPARTMENTID
                  and indentdetail.RELEASESTATUS not in(4,5,7) 
";
                    // Type 1 criteria go through RegisterCriteriaNew instead of RegisterCriteria,
                    // again with the caller's criteria first and the user's second, before the
                    // ORDER BY is appended.
                    SQLCommand = RegisterCriteriaNew(SQLCommand, CriteriaDTO, LoginDTO);
                    SQLCommand = RegisterCriteriaNew(SQLCommand, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // OrderBy 0 sorts by combined indent, indent number and the posted detail's
                    // ROUTINGDETAILSLNO. A value of 1 uses indent date in place of the routing
                    // serial. Any other value puts indent date first.
                    if (OrderBy == 0)
                    { SQLCommand = SQLCommand + "order by indent.COMBINEINDENTID,indent.INDENTNUMBER,vpallocdetail.ROUTINGDETAILSLNO\r\n"; }
                    else if (OrderBy == 1)
                    { SQLCommand = SQLCommand + "order by indent.COMBINEINDENTID,indent.INDENTNUMBER,indent.INDENTDATE\r\n"; }
                    else
                    { SQLCommand = SQLCommand + "order by indent.INDENTDATE,indent.COMBINEINDENTID,indent.INDENTNUMBER\r\n"; }
                }

                // Without Count, the query runs and its rows are returned. FirstNumber and
                // MaxResult travel with it as the paging values.
                if (!Count)
                {

                    return ReturnValue.ExceuteSelectQuery<WorkOrderRegisterDTO>(SQLCommand,
                        LoginDTO, FirstNumber, MaxResult, null);
                }
                else
                {
                    // In the count path no SQL is run. The caller receives a one-element list
                    // whose single entry carries NumberOfRecords.
                    List<WorkOrderRegisterDTO> WorkOrderRegisterDTOList = new List<WorkOrderRegisterDTO>();
                    WorkOrderRegisterDTO WorkOrderRegisterDTO = new WorkOrderRegisterDTO();
                    int Num = 0;

                    WorkOrderRegisterDTO.NumberOfRecords = Num;

                    WorkOrderRegisterDTOList.Add(WorkOrderRegisterDTO);

                    return WorkOrderRegisterDTOList;
                }
            }
            catch (Exception ex)
            {
              
                // Rolls back the lazy-loading DAL only when it was created, then passes the
                // exception on to the caller.
                if (GenericLazyLoadingFrameDAL != null)
                    GenericLazyLoadingFrameDAL.Rollback();
                throw ex;
            }
            finally
            {
              
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Adds the conditions in CriteriaDTO to sql, using the aliases of the Type 0 query
        /// (indent, indentdetail, biztransactiontype, item). A null CriteriaDTO returns sql
        /// unchanged. Exceptions from ApplyCriteria reach the caller.
        /// </summary>
        public String RegisterCriteria(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria name, used exactly as spelled (for example
                    // ReleseStatus), with the column ApplyCriteria receives for it. Location maps
                    // to NATURE, and both PeriodFromDate and PeriodToDate map to
                    // EXPECTEDFIRSTDELIVERYDATE.
                    string[,] Criterian = new string[,] 
                       {
                        {"IndentId","indent.INDENTID"},
                        {"CombineIndentId","indent.CombineIndentId"},
                        {"IndentDetail","indentdetail.INDENTDETAILID"},
                        {"Location","indent.NATURE"},
                        {"ReleseStatus","indentdetail.RELEASESTATUS"},
                        {"Incharge","indent.RECEIVEDBYID"},
                        {"Process","indent.PROCESSID"},
                        {"Allocation","indentdetail.ALLOCATIONID"},
                        {"Item","indentdetail.ITEMID"},
                        {"PeriodFromDate","indent.EXPECTEDFIRSTDELIVERYDATE"},
                        {"PeriodToDate","indent.EXPECTEDFIRSTDELIVERYDATE"},
                        {"BIZTransactionTypeId","indent.BIZTRANSACTIONTYPEID"},
                        {"BIZTransactionClassId","biztransactiontype.BIZTRANSACTIONCLASSID"},
                        {"BIZTransactionSubClassId","biztransactiontype.BIZTransactionSubClassId"},
                        {"BIZTransactionId","biztransactiontype.BIZTRANSACTIONID"},
                        {"OUId","indent.OUID"},
                        {"PeriodId","indent.PERIODID"},
                        {"DocumentId","mmhead.DOCUMENTID"},
                        {"StoreId","biztransactiontype.StoreId"},
                        {"IndentNature","indent.INDENTNATURE"},
                        {"CodeCategoryId","item.CodeCategoryId"},
                        {"ReferenceNumber","indent.ReferenceNumber"}
                       };
                    // The result of ApplyCriteria replaces sql, so the returned string carries the
                    // added conditions.
                    sql = CommonFunctionFrameDAL.ApplyCriteria(sql, Criterian, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Follows the same pattern as RegisterCriteria, but detail columns (INDENTDETAILID,
        /// RELEASESTATUS, ALLOCATIONID, ITEMID) use alias a and indent header columns use alias b.
        /// It has no IndentNature, CodeCategoryId or ReferenceNumber rows, and StoreId maps to
        /// mmhead.StoreId instead of biztransactiontype.StoreId.
        /// </summary>
        public String RegisterCriteriaTemp(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // With null criteria, sql comes back as given.
                if (CriteriaDTO != null)
                {
                    string[,] Criterian = new string[,] 
               {
                {"IndentId","b.INDENTID"},
                {"CombineIndentId","b.CombineIndentId"},
                {"IndentDetail","a.INDENTDETAILID"},
                {"Location","b.NATURE"},
                {"ReleseStatus","a.RELEASESTATUS"},
                {"Incharge","b.RECEIVEDBYID"},
                {"Process","b.PROCESSID"},
                {"Allocation","a.ALLOCATIONID"},
                {"Item","a.ITEMID"},
                {"PeriodFromDate","b.EXPECTEDFIRSTDELIVERYDATE"},
                {"PeriodToDate","b.EXPECTEDFIRSTDELIVERYDATE"},
                {"BIZTransactionTypeId","b.BIZTRANSACTIONTYPEID"},
                {"BIZTransactionClassId","biztransactiontype.BIZTRANSACTIONCLASSID"},
                {"BIZTransactionSubClassId","biztransactiontype.BIZTransactionSubClassId"},
                {"BIZTransactionId","biztransactiontype.BIZTRANSACTIONID"},
                {"OUId","b.OUID"},
                {"PeriodId","b.PERIODID"},
                {"DocumentId","mmhead.DOCUMENTID"},
                {"StoreId","mmhead.StoreId"}
               };
                    // The string returned by ApplyCriteria becomes the result.
                    sql = CommonFunctionFrameDAL.ApplyCriteria(sql, Criterian, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
    }
}
