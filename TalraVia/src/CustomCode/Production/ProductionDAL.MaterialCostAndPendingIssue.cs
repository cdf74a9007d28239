/*
 * Builds and runs two paged SQL reports over indents, each with a matching count query, and
 * returns the rows as DTO lists. WorkOrderMaterialCost pairs each indent detail with its actual
 * material quantities and cost. WorkOrderPendingIssue pairs indent material requirements with
 * their issued and pending quantities. Each report method picks a select or count query text,
 * narrows it with its own Apply helper (first with the caller's criteria, then with the user's
 * criteria from LoginDTO), and only then appends ordering. The finished text goes either to the
 * paged select call or to the total-count call.
 */
using System;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.DTO.Production;

namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {
        #region WOActualCostsReport
        /// <summary>
        /// With Count false, returns one page of report rows: FirstNumber and MaxResult are passed
        /// straight to the paged select. With Count true, it returns a one-element list whose only
        /// meaningful value is NumberOfRecords, and the paging arguments are ignored. LoginDTO must
        /// be non-null, because its UserCriteriaDTO is read unconditionally.
        /// </summary>
        public List<WOActualCostReportDTO> WorkOrderMaterialCost(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // A new data-access object is created per call, so no query state is shared between
            // calls.
            IGenericFrameDAL frameDAL = new GenericNhibernateFrameDAL();
            try
            {
                string strSql = "";
                // The select and count texts carry the same FROM and WHERE clauses so that the
                // count matches the rows the paged select can return. Any change to joins or
                // conditions has to be made in both.
                if (!Count)
                {
                    // Detail, material, item and SKU come in through left joins, but the WHERE
                    // clause then requires initem.itemid to be non-null and inddtl to match mitem
                    // and msku. So only indent details that have actual material rows survive.
                    // When the detail's ITEMID is -1, the indent item columns are taken from the
                    // nesting plan and the SKU columns become -1 or empty. When the indent's
                    // WORKCENTERID is -1, the party/work-center columns come from the party
                    // branch. The text ends inside an open WHERE clause so criteria can be
                    // appended.
                    strSql = @"SELECT
               ind.indentid AS IndentId,
               ind.indentnumber AS IndentNumber,
               ind.indentdate AS IndentDate,
               inddtl.slno AS SlNo,          
               inddtl.plannedquantity AS PlannedQuantity,
               case when inddtl.ITEMID  =-1 then np.NESTINGPLANID    else inddtl.ITEMID end as IndentItemId,
               case when inddtl.ITEMID  = -1 then np.NESTINGPLANCODE  else mitem.ITEMCODE end as IndentItemCode,
               case when inddtl.ITEMID  = -1 then np.REFERENCENUMBER   else mitem.ITEMNAME end as IndentItemName,
               case when inddtl.ITEMID   = -1 then -1    else inddtl.SKUID end as IndentSKUId,
               case when inddtl.ITEMID  = -1 then '' else msku.SKUCODE END  as IndentSKUCode,
               case when inddtl.ITEMID  = -1 then '' else msku.SKUNAME END  as IndentSKUName,
               initem.itemid as ItemId,
               initem.itemcode as ItemCode,
               initem.itemname as ItemName,
               insku.skuid as SKUId,
               insku.skucode as SKUCode,
               insku.skuname as SKUName,
               uom.uomcode as UOMCode,
               p.processcode AS ProcessCode,
               case when ind.WORKCENTERID = -1 then branch.PARTYBRANCHCODE else workcenter.WORKCENTERCODE end as PartyWorkCenterCode,
               case when ind.WORKCENTERID = -1 then branch.PARTYBRANCHNAME  else workcenter.WORKCENTErname end as PartyWorkCenterName,
               prc.goodqty AS GoodQuantity,
               prc.cost AS MaterialCost,
               prc.materialvalue AS MaterialValue
        FROM
               tindent ind
               LEFT OUTER JOIN tindentdetail inddtl ON (ind.indentid = inddtl.indentid)
               LEFT OUTER JOIN VIndentActualMaterial          Prc on(inddtl.INDENTDETAILID = prc.indentdetailid)
               LEFT OUTER JOIN mitem           initem on(initem.itemid = prc.itemid)
               LEFT OUTER JOIN msku            insku on(insku.skuid= prc.skuid)
               left outer join muom uom on(uom.uomid= initem.stockuomid),
               mprocess p,
               mitem,
               msku,
               mworkcenter workcenter,
               mpartybranch branch,
               TNESTINGPLAN np,
               mitem npitem,
               msku npsku

        WHERE
               ind.processid = p.processid
               AND mitem.itemid = inddtl.itemid
               AND msku.skuid = inddtl.skuid
               and inddtl.NESTINGPLANID =np.NESTINGPLANID
               and np.sheetITEMID  =npitem.ITEMID
               and np.sheetSKUID  =npsku.SKUID
               and ind.WORKCENTERID =workcenter.WORKCENTERID
               and ind.PARTYBRANCHID =branch.PARTYBRANCHID
               and initem.itemid is not null 
";
                }
                else
                {
                    // Same row source as the select, reduced to a single count of indent ids. Each
                    // surviving material row counts once, so an indent with three material rows
                    // adds 3 to the total.
                    strSql = @"SELECT 
               count(ind.indentid  )                                       AS IndentId
               FROM
               tindent ind
               LEFT OUTER JOIN tindentdetail inddtl           ON ( ind.indentid = inddtl.indentid )
               LEFT OUTER JOIN VIndentActualMaterial          Prc on (inddtl.INDENTDETAILID = prc.indentdetailid)
               LEFT OUTER JOIN mitem           initem on (initem.itemid = prc.itemid)
               LEFT OUTER JOIN msku            insku  on (insku.skuid=prc.skuid) 
               left outer join muom uom on(uom.uomid=initem.stockuomid),
               mprocess p,
               mitem,
               msku,  
               mworkcenter workcenter,
               mpartybranch branch,
               TNESTINGPLAN np,
               mitem npitem,
               msku npsku  

        WHERE 
               ind.processid = p.processid
               AND mitem.itemid = inddtl.itemid
               AND msku.skuid = inddtl.skuid
               and inddtl.NESTINGPLANID =np.NESTINGPLANID 
               and np.sheetITEMID  =npitem.ITEMID 
               and np.sheetSKUID  =npsku.SKUID
               and ind.WORKCENTERID =workcenter.WORKCENTERID 
               and ind.PARTYBRANCHID =branch.PARTYBRANCHID 
               and initem.itemid is not null
";
                }
                // The request criteria are applied before the order by is appended, so every added
                // condition stays inside the WHERE clause.
                strSql = ApplyMaterialCost(strSql, CriteriaDTO, LoginDTO);
                // A second pass narrows the same text by the logged-in user's own criteria. Both
                // sets must hold, and a null user criteria set leaves the text unchanged.
                strSql = ApplyMaterialCost(strSql, LoginDTO.UserCriteriaDTO, LoginDTO);
                if (!Count)
                {
                    // Ordering is added only for the select, since the count text returns a single
                    // aggregate row.
                    strSql = strSql + @"order by ind.indentid 
";
                }
                if (!Count)
                {
                    // The framework runs the query with the page window and maps each result
                    // column onto the DTO property of the same alias.
                    return frameDAL.ExceuteSelectQuery<WOActualCostReportDTO>(strSql, LoginDTO, FirstNumber, MaxResult, null);
                }
                else
                {
                    // The count is wrapped in a DTO so both modes share one return type. Callers
                    // read NumberOfRecords from element 0 and ignore the other fields.
                    List<WOActualCostReportDTO> LsttWOActualCostReportDTO = new List<WOActualCostReportDTO>();
                    WOActualCostReportDTO tWOActualCostReportDTO = new WOActualCostReportDTO();
                    int ReturningRecordId = frameDAL.TotalCountSql(strSql, LoginDTO, true);
                    tWOActualCostReportDTO.NumberOfRecords = ReturningRecordId;
                    LsttWOActualCostReportDTO.Add(tWOActualCostReportDTO);
                    return LsttWOActualCostReportDTO;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                frameDAL = null;
            }
        }
        /// <summary>
        /// Translates report criteria into column conditions on the material cost query. The column
        /// names in the mapping use the aliases ind, inddtl and p, so the helper is only valid for
        /// SQL built in WorkOrderMaterialCost. A null CriteriaDTO returns Sql unchanged.
        /// </summary>
        public string ApplyMaterialCost(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                //Apply critiria Column
                if (CriteriaDTO != null)
                {
                    // Each row maps a criteria field name to the SQL column it filters.
                    // PeriodFrom/PeriodTo both target ind.indentdate, and FromIndent/ToIndent both
                    // target ind.indentid, so each pair bounds a range on a single column. ItemId
                    // and SKUId filter the indent detail's item, not the material item.
                    string[,] CriteriaMapping = new string[10, 2] { { "PeriodFrom", "ind.indentdate"}
                                                                    ,{ "PeriodTo", "ind.indentdate"},
                                                                     { "FromIndent","ind.indentid"},
                                                                     { "ToIndent","ind.indentid"},
                                                                     { "ItemId","inddtl.ITEMID"},
                                                                     { "SKUId","inddtl.skuid"},
                                                                     { "ProcessId","p.processid"},
                                                                     { "OUId","ind.OUId"},
                                                                     { "WorkCenterId","ind.WorkCenterId"},
                                                                     { "PartyBranchId","ind.PartyBranchId"}
                                                                    };
                    // The criteria helper receives the whole SQL text and returns a new string;
                    // the result must be reassigned, as it is here.
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, CriteriaMapping, CriteriaDTO, LoginDTO);
                }
                return Sql;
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
        #endregion

        #region WOPendingIssue

        /// <summary>
        /// Lists indent material lines with required, issued and pending quantities. The optional
        /// filters skutype, pendingrequired and ParentItem are read out of the first criteria
        /// section before the query is built. Count mode returns a single DTO holding
        /// NumberOfRecords, as in the material cost report.
        /// </summary>
        public List<WorkOrderPendingIssueDTO> WorkOrderPendingIssue(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL frameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string strSql = "";
                string SkuType = "";
                // These defaults mean "no filter": PendingRequired "2" matches neither "0" nor
                // "1", and SkuType "" matches neither branch. ParentItem "0" is the default that
                // excludes materials equal to the output item.
                string PendingRequired = "2";
                string ParentItem = "0";
                string ParentItemReplace = "";
                // Criteria are required here, unlike in the material cost report, because the
                // filter values are read from them directly.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException("Criteria Must be supplied");
                }
                // SectionCriteriaList must contain at least one section; only section 0 is scanned
                // for the three special fields.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    // Names are compared case-insensitively by lowering both sides. If a field
                    // appears more than once, the last occurrence wins.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "skutype".ToLower())
                    {
                        // Convert.ToString turns a null FieldValue into an empty string, which
                        // then matches none of the filter branches below.
                        SkuType = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "pendingrequired".ToLower())
                    {
                        PendingRequired = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ParentItem".ToLower())
                    {
                        ParentItem = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }
                // As with the other report, select and count texts must keep the same WHERE
                // conditions and the :parentitemreplace placeholder in the material join.
                if (!Count)
                {
                    // Material lines come from TINDENTMATERIAL rows with TYPEOFDATA 0. The
                    // placeholder inside that join's ON clause is filled in later from ParentItem.
                    // Stock totals are computed per material row by an outer apply. IssueQuantity
                    // is FINALQUANTITY minus pending, with a missing pending row treated as 0:
                    // final 100 and pending 30 give issue 70 and balance 30, while final 100 with
                    // no pending row gives issue 100 and a null balance. Indents are restricted to
                    // STATUS 0 or 1, and details with RELEASESTATUS 4, 5 or 7 are excluded.
                    strSql = @"select 
                indent.INDENTID               AS IndentId,
                indent.INDENTNUMBER           AS IndentNumber,
                indent.INDENTDATE             AS IndentDate,
                indent.NATURE                 AS Nature,
                indentdetail.ALLOCATIONID     AS AllocationId,
                allocation.ALLOCATIONNAME     AS AllocationName,
                indent.RECEIVEDBYID           AS InchargeId,
                incharge.EMPLOYEECODE         AS InchargeCode,
                incharge.EMPLOYEENAME         AS InchargeName,
                inuom.uomcode as InputUOMCode,
                outuom.uomcode as OutputUOMCode,
                item.ITEMCODE       AS OutputItemCode,
                item.itemname         AS OutputItemName,
                ig.ITEMGROUPCODE       AS ItemGroupCode,
                ig.ItemGroupname         AS ItemGroupName,
                iitem.itemid  AS ItemId,
                iitem.itemcode       AS ItemCode,
                iitem.itemname           AS ItemName,
                isku.SKUId       AS SKUId,
                isku.SKUCODE           AS SKUCode,
                isku.SKUNAME        AS SKUName,
                indent.PROCESSID              AS ProcessId,
                process.PROCESSCODE           AS ProcessCode,
                process.PROCESSNAME           AS ProcessName,
                indent.PARTYBRANCHID          AS PartyBranchId,
                partybranch.PARTYBRANCHCODE   AS PartyBranchCode,
                partybranch.PARTYBRANCHNAME   AS PartyBranchName,
                party.PARTYID                 AS PartyId,
                party.PARTYCODE               AS PartyCode,
                party.PARTYNAME               AS PartyName,
                indentdetail.PLANNEDQUANTITY   AS PlannedQuantity,
                tim.requiredquantity as RequiredQuantity,             
                tim.FINALQUANTITY- isnull(vv.PENDINGQUANTITY,0)   as IssueQuantity,                
                vv.PENDINGQUANTITY as BalanceQuantity 
                from 
                TPOSTEDINDENTDETAIL vpallocdetail,
                tindent indent,
                tindentdetail indentdetail
                left outer join TINDENTMATERIAL tim on (tim.INDENTDETAILID =indentdetail.INDENTDETAILID and tim.TYPEOFDATA =0 :parentitemreplace )              
                outer apply  (select              
                stock.ITEMID as ItemId,stock.SKUID as SKUId,SUM(quantity) as Quantity
                from              
               TSTOCKLEDGER stock 
              where 1=1
                 and stock.ITEMID =tim.itemid
              and stock.INDENTDETAILID =tim.INDENTDETAILID
                and stock.SKUID =tim.skuid
                and  stock.stockposttype =1
                group by stock.ITEMID,stock.SKUID             
                )stock  
              outer apply(Select PENDINGQUANTITY from TPENDINGALLOCATION  where OBJECTTYPEID=-1899997494 and OBJECTID=tim.INDENTMATERIALID)vv
                left outer join mitem iitem on (tim.ITEMID =iitem.ITEMID )
                left outer join msku isku on (tim.skuid=isku.skuid) 
                left outer join muom inuom on (iitem.stockuomid=inuom.uomid),
                mitem item,mitemgroup ig,
                muom outuom, 
                msku sku, 
                MALLOCATION allocation, 
                MEMPLOYEE incharge,
                MPROCESS process,
                MWORKCENTER workcenter,
                MPARTYBRANCH partybranch,
                MPARTY party,
                MBIZTRANSACTIONTYPE biztransactiontype
                where 
                1 = 1
                AND incharge.EMPLOYEEID = indent.RECEIVEDBYID
                AND indent.PROCESSID = process.PROCESSID
                AND indent.WORKCENTERID = workcenter.WORKCENTERID
                AND indent.STATUS IN( 0, 1 )
                AND indent.PARTYBRANCHID = partybranch.PARTYBRANCHID
                AND partybranch .PARTYID = party.PARTYID
                AND biztransactiontype.BIZTRANSACTIONTYPEID = indent.BIZTRANSACTIONTYPEID
                and indent.indentid=indentdetail.indentid
                and vpallocdetail.COMBINEINDENTID=indent.COMBINEINDENTID
                and indent.indentid=vpallocdetail.indentid
                and vpallocdetail.indentdetailid=indentdetail.indentdetailid
                and indentdetail.itemid=item.itemid
             and item.ITEMGROUPID =ig.ITEMGROUPID
                and indentdetail.skuid=sku.skuid
                and item.stockuomid=outuom.uomid
                and indentdetail.ALLOCATIONID = allocation.ALLOCATIONID
                and tim.ItemId is not null
                and indentdetail.RELEASESTATUS not in(4,5,7)
";
                }
                else
                {
                    // In count mode the stock totals are joined as a grouped derived table keyed
                    // on indent detail, item and SKU, rather than through the per-row outer apply
                    // used by the select. Rows are then required to have a material item, as in the select.
                    strSql = @"select 
                  count(indent.INDENTID)          AS IndentId
               from 
                TPOSTEDINDENTDETAIL vpallocdetail,
                tindent indent,
                tindentdetail indentdetail
                left outer join TINDENTMATERIAL tim on (tim.INDENTDETAILID =indentdetail.INDENTDETAILID and tim.TYPEOFDATA =0 :parentitemreplace) 
              outer apply(Select PENDINGQUANTITY from TPENDINGALLOCATION  where OBJECTTYPEID=-1899997494 and OBJECTID=tim.INDENTMATERIALID)vv
                left outer join (select stock.INDENTDETAILID as IndentDetailId,
                stock.ITEMID as ItemId,stock.SKUID as SKUId,SUM(quantity) as Quantity
                from 
                 TSTOCKLEDGER stock
                 where 1=1
                 and stock.INDENTDETAILID <>-1
                 and  stock.stockposttype =1
                 group by stock.ITEMID,stock.SKUID,stock.IndentDetailId

                )stock on (stock.INDENTDETAILID =indentdetail.INDENTDETAILID 
                and stock.ITEMID =tim.itemid
                and stock.SKUID =tim.skuid
                )
                left outer join mitem iitem on (tim.ITEMID =iitem.ITEMID )
                left outer join msku isku on (tim.skuid=isku.skuid) 
                left outer join muom inuom on (iitem.stockuomid=inuom.uomid),
                 mitem item,mitemgroup ig,
                muom outuom, 
                msku sku, 
                 MALLOCATION allocation, 
                MEMPLOYEE incharge,
                MPROCESS process,
                MWORKCENTER workcenter,
                MPARTYBRANCH partybranch,
                MPARTY party,
                MBIZTRANSACTIONTYPE biztransactiontype
                where 
                1 = 1
                AND incharge.EMPLOYEEID = indent.RECEIVEDBYID
                AND indent.PROCESSID = process.PROCESSID
                AND indent.WORKCENTERID = workcenter.WORKCENTERID
                AND indent.STATUS IN( 0, 1)
                AND indent.PARTYBRANCHID = partybranch.PARTYBRANCHID
                AND partybranch .PARTYID = party.PARTYID
                AND biztransactiontype.BIZTRANSACTIONTYPEID = indent.BIZTRANSACTIONTYPEID
                and indent.indentid=indentdetail.indentid
                and vpallocdetail.COMBINEINDENTID=indent.COMBINEINDENTID
                and indent.indentid=vpallocdetail.indentid
                and vpallocdetail.indentdetailid=indentdetail.indentdetailid
                and indentdetail.itemid=item.itemid
                and item.ITEMGROUPID =ig.ITEMGROUPID
                and indentdetail.skuid=sku.skuid
                and item.stockuomid=outuom.uomid
                and indentdetail.ALLOCATIONID = allocation.ALLOCATIONID
                and tim.ItemId is not null
                and indentdetail.RELEASESTATUS not in(4,5,7) 
";
                }
                // The condition is placed in the join's ON clause rather than the WHERE clause.
                // For example, for an output item 500 with material rows for items 500 and 620,
                // only 620 joins. The unmatched row then has a null tim.ItemId and is dropped by
                // the WHERE clause.
                if (ParentItem == "0")
                {
                    // The trailing line break keeps the substituted text from running into the
                    // closing parenthesis of the ON clause.
                    ParentItemReplace = @"and tim.ITEMID <>indentdetail.itemid
";
                }
                else
                {
                    // Any ParentItem other than "0" substitutes a bare line break, so material
                    // rows for the output item itself are kept.
                    ParentItemReplace = @"
";
                }
                // SkuType "0" keeps only material lines whose SKU id is not -1.
                if (SkuType == "0")
                {
                    strSql = strSql + @"and    tim.SKUId   <>-1
";
                }
                // SkuType "1" keeps only material lines whose SKU id is -1. Any other value adds
                // no SKU condition.
                if (SkuType == "1")
                {
                    strSql = strSql + @"and   tim.SKUId =-1
";
                }
                // PendingRequired "0" keeps lines that have stock ledger rows with stockposttype 1
                // for the same indent detail, item and SKU.
                if (PendingRequired == "0")
                {
                    strSql = strSql + @"and stock.ItemId is not null
";
                }
                // PendingRequired "1" keeps lines with a positive pending quantity, a missing
                // pending row counting as 0. Any other value, including the default "2", adds no
                // condition.
                if (PendingRequired == "1")
                {
                    strSql = strSql + @"and  isnull(vv.PENDINGQUANTITY,0)>0 
";
                }
                // Names and values are matched by position, so both arrays must stay the same
                // length and order.
                string[] paramName = { "skutype", "pendingrequired", "parentitemreplace", "parentitem" };
                object[] paramValue = { SkuType, PendingRequired, ParentItemReplace, ParentItem };
                // The placeholders are replaced before the criteria are applied. Text appended by
                // the Apply helper is therefore not subject to this substitution.
                strSql = CommonFunctionFrameDAL.ChangedByNamedParam(strSql, paramName, paramValue);
                // As in the material cost report, request criteria and then the user's own
                // criteria are applied to the same text. Both must hold, and a null set adds
                // nothing.
                strSql = ApplyWorkOrderPendingIssue(strSql, CriteriaDTO, LoginDTO);
                strSql = ApplyWorkOrderPendingIssue(strSql, LoginDTO.UserCriteriaDTO, LoginDTO);
                if (!Count)
                {
                    // Rows are ordered by indent date, then indent id, then material serial
                    // number, keeping each indent's material lines together across pages.
                    strSql = strSql + @"order by indent.INDENTDATE      ,indent.indentid  ,   tim.slno ";
                }
                if (!Count)
                {
                    // The page window from FirstNumber and MaxResult is applied by the framework
                    // select call; the order by above makes the paging stable.
                    return frameDAL.ExceuteSelectQuery<WorkOrderPendingIssueDTO>(strSql, LoginDTO, FirstNumber, MaxResult, null);
                }
                else
                {
                    // The count travels in NumberOfRecords of a single DTO in a one-element list.
                    List<WorkOrderPendingIssueDTO> LsttWorkOrderPendingIssueDTO = new List<WorkOrderPendingIssueDTO>();
                    WorkOrderPendingIssueDTO tWorkOrderPendingIssueDTO = new WorkOrderPendingIssueDTO();
                    int ReturningRecordId = frameDAL.TotalCountSql(strSql, LoginDTO, true);
                    tWorkOrderPendingIssueDTO.NumberOfRecords = ReturningRecordId;
                    LsttWorkOrderPendingIssueDTO.Add(tWorkOrderPendingIssueDTO);
                    return LsttWorkOrderPendingIssueDTO;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                frameDAL = null;
            }
        }

        /// <summary>
        /// Translates criteria into column conditions on the pending issue query, whose aliases are
        /// indent, indentdetail, tim, iitem and biztransactiontype. A null CriteriaDTO returns Sql
        /// unchanged.
        /// </summary>
        public string ApplyWorkOrderPendingIssue(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                //Apply critiria Column
                if (CriteriaDTO != null)
                {
                    // The period fields filter on the expected first delivery date, not the indent
                    // date used for ordering. OutputItemId filters the indent detail item, while
                    // ItemId, SKUId and MakeOrBuy filter the material item. The BIZ transaction
                    // class, subclass and transaction fields reach the indent through the
                    // transaction type join.
                    string[,] CriteriaMapping = new string[19, 2] { { "PeriodFromDate", "indent.EXPECTEDFIRSTDELIVERYDATE"}
                                                                    ,{ "PeriodToDate", "indent.EXPECTEDFIRSTDELIVERYDATE"},
                                                                     { "FromDocumentId","indent.INDENTID"},
                                                                     { "ToDocumentId","indent.INDENTID"},
                                                                     { "OutputItemId","indentdetail.itemid"},
                                                                     { "ItemId"," tim.itemid "},
                                                                     { "ProcessId","indent.PROCESSID"},
                                                                     { "SKUId"," tim.SKUId "},
                                                                     { "InchargeId","indent.RECEIVEDBYID"},
                                                                     { "AllocationId","indentdetail.ALLOCATIONID"},
                                                                     { "WorkCenterId","indent.workcenterid"},
                                                                     { "PartyBranchId","indent.PartyBranchId"},
                                                                     { "OUId","indent.OUID"},
            { "BIZTransactionTypeId","indent.BIZTRANSACTIONTYPEID"},
            { "BIZTransactionClassId","biztransactiontype.BIZTRANSACTIONCLASSID"},
            { "BIZTransactionSubClassId","biztransactiontype.BIZTransactionSubClassId"},
            { "BIZTransactionId","biztransactiontype.BIZTRANSACTIONID"},
            { "MakeOrBuy"," iitem.ISMAKEORBUY  "},
            { "CombineIndentId","indent.combineindentid"}
                                                                    };
                    // The helper gets the SQL with placeholders already substituted and returns
                    // the extended text, which is passed back to the caller.
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, CriteriaMapping, CriteriaDTO, LoginDTO);
                }
                return Sql;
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
        #endregion
    }
}
