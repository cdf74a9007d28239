/*
 * Builds the work order summary report as raw SQL and runs it. It reads the period dates from the
 * first criteria section and picks a query by SubType: SubType 0 compares recorded production with
 * planned quantity, and SubType 1 works from pending allocation quantity across nesting plan
 * lines. It fills the select columns by Type, passes the text through ApplyWorkOrderSummary twice
 * (request criteria, then the user's own criteria) and only then appends the matching group by. In
 * report mode the grouped query is paged. In count mode a grouped query is written into a #temp
 * table, and its row count comes back in a single DTO. ApplyProductionPlanVsActual is a parallel
 * criteria helper with its own column mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.Production;

namespace TalraVia.CustomCode.Production 
{
    public partial class ProductionDAL : IProductionDAL
    {
        #region PHP
        /// <summary>
        ///   Work Order Summary Report
        /// </summary>
        public List<WorkOrderSummaryReportDTO> GetWorkOrderSummaryReport(int Type, int SubType, int FirstNumber,
            int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Assigned inside the try so that a failure while opening the data access object goes
            // to the same catch as the rest of the method; this one object later runs both the
            // #temp insert and the count, which ties them to one session.
            IGenericLazyLoadingFrameDAL objGenericLazyLoadingFrameDAL = null;
            // Used for the epoch conversion, the named parameter substitution and, through the two
            // Apply methods, for criteria application.
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                objGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // The empty string stands for "not supplied" on both dates, and the checks below
                // rely on that.
                string mstrsql = "";
                string mstrFields = "";
                string mstrperiodfrom = "";
                string mstrperiodto = "";
                // A null criteria object is rejected before any indexing into its sections, so
                // callers always get the NotFoundException here rather than a null reference
                // failure.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }

                // Only the first section is scanned, so SectionCriteriaList must hold at least one
                // entry. Field names are lowercased before comparing, so "PeriodFromDate" and
                // "periodfromdate" both match. If the same name appears twice, the later value
                // wins.
                for (int x = 0; x < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; x++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[x].FieldName.ToLower() == "periodfromdate")
                    {
                        // FieldValue is converted to a 64-bit epoch value, turned into a date by
                        // FromEpoch, and formatted as yyyy/MM/dd text; a value that
                        // Convert.ToInt64 cannot parse throws here.
                        mstrperiodfrom = objCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[x].
                       FieldValue)).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[x].FieldName.ToLower() == "periodtodate")
                    {
                        mstrperiodto = objCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[x].
                        FieldValue)).ToString("yyyy/MM/dd");
                    }
                }
                // The from date is mandatory only for SubType 0. A SubType 1 request with just a
                // to date passes this point, while the to date check below applies to every
                // SubType.
                if (SubType == 0)
                {
                    if (mstrperiodfrom == "")
                    {
                        throw new NotFoundException(ExceptionMessages.UNID0132);
                    }
                }
                if (mstrperiodto == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0133);
                }


                // Type picks the grouping dimension: 0 item, 1 SKU, 2 process, 3 work center, 9 a
                // single Total row. Every column here must reappear in the group by appended later
                // for the same Type and SubType, or SQL rejects the non-aggregated select columns.
                // Any other Type leaves the fields empty and appends no group by.
                if (SubType == 0)
                {
                    if (Type == 0)
                    {
                        mstrFields = "indentdetail.ITEMID as Id,item.ITEMcode as Code,item.ITEMname as Name\r\n";
                    }

                    if (Type == 1)
                    {
                        mstrFields = "indentdetail.SKUId as Id,sku.SKUcode as Code,sku.SKUname as Name\r\n";
                    }


                    if (Type == 2)
                    {
                        mstrFields = "indent.PROCESSID as Id,process.processcode as Code,process.processname as Name\r\n";
                    }

                    if (Type == 3)
                    {
                        mstrFields = "indent.workcenterid as Id,workcenter.workcentercode as Code,workcenter.workcentername as Name\r\n";
                    }

                    if (Type == 9)
                    {
                        // The constant Id -1 and the literal 'Total' need no grouping columns,
                        // which is why Type 9 later groups by the empty set "()" and so folds all
                        // rows into one.
                        mstrFields = "-1 as Id,'Total' as Code,'Total' as Name\r\n";
                    }
                }

                // SubType 1 differs from SubType 0 only for item and SKU. There, each column is a
                // CASE on indentdetail.ITEMID, so the same CASE expressions have to be repeated
                // verbatim in the SubType 1 group by.
                if (SubType == 1)
                {
                    if (Type == 0)
                    {
                        // A detail row whose ITEMID is -1 takes its item from the joined nesting
                        // plan detail (npd, npitem) rather than from its own item. For example,
                        // ITEMID -1 with npd.itemid 55 reports under Id 55 and that item's code
                        // and name.
                        mstrFields = "case when indentdetail.ITEMID  =-1 then npd.itemid  else indentdetail.ITEMID  end as Id,case when indentdetail.ITEMID  =-1 then npitem.itemcode else item.ITEMCODE  end as  Code,case when indentdetail.ITEMID  =-1 then npitem.itemname  else item.ITEMNAME end as Name\r\n";
                    }

                    if (Type == 1)
                    {
                        // Same rule as the item columns: the CASE still tests ITEMID, not SKUID,
                        // so a nesting plan row takes npd.skuid and the npsku code and name.
                        mstrFields = "case when indentdetail.ITEMID   =-1 then npd.skuid   else indentdetail.SKUID   end as Id,case when indentdetail.ITEMID  =-1 then npsku.skucode  else sku.SKUCODE END  as  Code,case when indentdetail.ITEMID  =-1 then npsku.skuname   else sku.SKUNAME END  as Name\r\n";
                    }


                    if (Type == 2)
                    {
                        mstrFields = "indent.PROCESSID as Id,process.processcode as Code,process.processname as Name\r\n";
                    }

                    if (Type == 3)
                    {
                        mstrFields = "indent.workcenterid as Id,workcenter.workcentercode as Code,workcenter.workcentername as Name\r\n";
                    }

                    if (Type == 9)
                    {
                        mstrFields = "-1 as Id,'Total' as Code,'Total' as Name\r\n";
                    }
                }

                //Select Query

                if (!Count)
                {
                    // SubType 0 counts work orders with status 1 and takes production from a
                    // derived table that sums TPRODUCTIONDETAIL per indent detail. Pack quantity
                    // is summed only from the slno 1 item row and only where its good quantity is
                    // above 0.
                    if (SubType == 0)
                    {
                        // ProductionQuantity uses PRODUCTIONQUANTITY when NESTINGPLANID is -1 and
                        // pack quantity otherwise, with ISNULL turning a detail with no production
                        // rows into 0. BalanceQuantity is planned minus that same figure. Example:
                        // planned 100, no nesting plan, production 60 gives production 60 and
                        // balance 40; with no production rows at all, balance is 100.
                        mstrsql = "select\r\n" +
                                    ":fields,\r\n" +
                                    "  count (indent.indentid) as NoofWorkOrder,\r\n" +
                                    "   sum(indentdetail.PLANNEDQUANTITY) as PlannedQuantity,\r\n" +
                                    "   sum (case when indentdetail.NESTINGPLANID =-1 then ISNULL(prod.PRODUCTIONQUANTITY,0)  else isnull(prod.packquantity,0) END) as ProductionQuantity,\r\n" +
                                    "   sum(indentdetail.PLANNEDQUANTITY- (case when indentdetail.NESTINGPLANID =-1 then ISNULL(prod.PRODUCTIONQUANTITY,0)  else isnull(prod.packquantity,0) END)) as BalanceQuantity,\r\n" +
                                    "   :type as Type,\r\n" +
                                    "   :subtype as SubType\r\n" +
                                    "   from TINDENT  indent,\r\n" +
                                    "   TINDENTDETAIL indentdetail\r\n" +
                                    "   left outer join\r\n" +
                                    "   (select\r\n" +
                                    "      a.indentdetailId,\r\n" +
                                    "      SUM(a.PRODUCTIONQUANTITY)PRODUCTIONQUANTITY,\r\n" +
                                    "      sum(case when isnull(b.goodquantity,0) >0 then b.packquantity else 0 end) packquantity\r\n" +
                                    "   from\r\n" +
                                    "     TPRODUCTIONDETAIL a\r\n" +
                                    "     left outer join TPRODUCTIONITEMS b on (a.Productiondetailid=b.productiondetailid and b.slno=1)\r\n" +
                                    "   group by a.indentdetailId) prod\r\n" +
                                    "      on(prod.IndentDetailId=indentdetail.indentdetailId)\r\n" +
                                    "   left outer join VINDENTDETAILDATE vindetdate on(vindetdate.indentdetailId=indentdetail.INDENTDETAILID),\r\n" +
                                    "   MEMPLOYEE incharge  ,MITEM item,MPROCESS process,\r\n" +
                                    "       MWORKCENTER workcenter,MSKU sku,MPARTYBRANCH partybranch,\r\n" +
                                    "       MPARTY party,MALLOCATION allocation,\r\n" +
                                    "       MBIZTRANSACTIONTYPE biztransactiontype\r\n" +
                                    "       where 1=1\r\n" +
                                    "       and  indent.INDENTID =indentdetail.INDENTID \r\n" +
                                    "       and  indentdetail.ALLOCATIONID =allocation.ALLOCATIONID\r\n" +
                                    "       and  incharge.EMPLOYEEID =indent.RECEIVEDBYID\r\n" +
                                    "       and  item.ITEMID =indentdetail.ITEMID\r\n" +
                                    "       and  indent.PROCESSID =process.PROCESSID\r\n" +
                                    "       and  indent.STATUS =1\r\n" +
                                    "       and  indentdetail.SKUId =sku.SKUID\r\n" +
                                    "       and  indent.PARTYBRANCHID =partybranch.PARTYBRANCHID\r\n" +
                                    "       and   indent.workcenterid=workcenter.workcenterid\r\n" +
                                    "        and  biztransactiontype.BIZTRANSACTIONTYPEID =indent.BIZTRANSACTIONTYPEID\r\n" +
                                    "        and  partybranch.PARTYID =party.PARTYID\r\n";
                    }

                    // SubType 1 reads indents with status 0 or 1 and keeps only details whose
                    // release status is not 4, 5 or 7 and that still have a non-zero pending
                    // quantity. The pending allocation view, transaction classes and object type
                    // are restricted to the fixed ids written in the query.
                    if (SubType == 1)
                    {
                        // Quantities for rows with ITEMID -1 are scaled by npd.quantity. Example:
                        // planned 10, npd.quantity 4, pending 3 gives PlannedQuantity 40,
                        // BalanceQuantity 12 and ProductionQuantity (10 − 3) × 4 = 28. Other rows
                        // use planned 10, balance 3 and production 7 unscaled. The inner joins to
                        // the nesting plan tables give one joined row per nesting plan detail line
                        // of the indent detail's plan.
                        mstrsql = "select \r\n" +
                                    ":fields,\r\n" +
                                    "  count (indent.indentid) as NoofWorkOrder,\r\n" +
                                    "  sum(CASE\r\n" +
                                    "  WHEN indentdetail.itemid = -1 THEN  indentdetail.plannedquantity * npd.quantity\r\n" +
                                    "  ELSE  indentdetail.plannedquantity\r\n" +
                                    "  END )                                                         AS PlannedQuantity,\r\n" +
                                    "  sum(CASE\r\n" +
                                    "   WHEN indentdetail.itemid = -1 THEN  vpallocdetail.pendingquantity  * npd.quantity\r\n" +
                                    "   ELSE  vpallocdetail.pendingquantity  \r\n" +
                                    "   END )                                                         AS BalanceQuantity,\r\n" +
                                    "  sum(CASE\r\n" +
                                    "  WHEN indentdetail.itemid = -1 THEN  (indentdetail.plannedquantity - vpallocdetail.pendingquantity )  * npd.quantity\r\n" +
                                    "  ELSE  (indentdetail.plannedquantity - vpallocdetail.pendingquantity )\r\n" +
                                    "   END  )                                                        AS ProductionQuantity,\r\n" +
                                    "   :type as Type,\r\n" +
                                    "   :subtype as SubType\r\n" +
                                    " from \r\n" +
                                    "  TINDENT  indent,  \r\n" +
                                    "   TINDENTDETAIL indentdetail \r\n" +
                                    "   left outer join VINDENTDETAILDATE vindetdate on(vindetdate.indentdetailId=indentdetail.INDENTDETAILID),\r\n" +
                                    "   MALLOCATION allocation, \r\n" +
                                    "   MEMPLOYEE incharge, \r\n" +
                                    "   MITEM item,\r\n" +
                                    "   MSKU sku,\r\n" +
                                    "   MPROCESS process,\r\n" +
                                    "   MWORKCENTER workcenter,\r\n" +
                                    "   MPARTYBRANCH partybranch,\r\n" +
                                    "   MPARTY party,\r\n" +
                                    "   MBIZTRANSACTIONTYPE biztransactiontype,\r\n" +
                                    "   vpendingallocationdetail vpallocdetail,\r\n" +
                                    "   TNESTINGPLAN nestingplan,\r\n" +
                                    "   MITEM sheetitem,\r\n" +
                                    "   msku sheetsku,\r\n" +
                                    "   tnestingplandetail npd,\r\n" +
                                        "     mitem npitem,\r\n" +
                                    "   msku npsku\r\n" +
                                    " where 1=1\r\n" +
                                    "and  indent.INDENTID =indentdetail.INDENTID \r\n" +
                                    "and indentdetail.NESTINGPLANID =nestingplan.NESTINGPLANID \r\n" +
                                    "and sheetitem.ITEMID =nestingplan.SHEETITEMID \r\n" +
                                    "and sheetsku.SKUID =nestingplan.SHEETSKUID \r\n" +
                                    "and  npd.nestingplanid=nestingplan.nestingplanid \r\n" +
                                    "and npd.itemid=npitem.itemid  \r\n" +
                                    "and npd.skuid=npsku.skuid \r\n" +
                                    "and indentdetail.ALLOCATIONID =allocation.ALLOCATIONID \r\n" +
                                    "and incharge.EMPLOYEEID =indent.RECEIVEDBYID \r\n" +
                                    "and item.ITEMID =indentdetail.ITEMID \r\n" +
                                    "and indentdetail.SKUID =sku.SKUID\r\n" +
                                    "and indent.PROCESSID =process.PROCESSID  \r\n" +
                                    "and indent.WORKCENTERID = workcenter.WORKCENTERID  \r\n" +
                                    "and indent.STATUS in(0,1)  \r\n" +
                                    "and indent.PARTYBRANCHID =partybranch.PARTYBRANCHID \r\n" +
                                    "and partybranch .PARTYID =party.PARTYID \r\n" +
                                    "and biztransactiontype.BIZTRANSACTIONTYPEID = indent.BIZTRANSACTIONTYPEID\r\n" +
                                    "and indentdetail.INDENTdetailID    =  vpallocdetail.objectid \r\n" +
                                    "and indentdetail.RELEASESTATUS not in(4,5,7)\r\n" +
                                    "and vpallocdetail.pendingquantity <>0\r\n" +
                                    "and vpallocdetail.objecttypeid=-1899997529  \r\n" +
                                    "   and biztransactiontype.BIZTRANSACTIONCLASSID IN(-1399999908,-1399999916) \r\n";
                    }
                }
                else
                {
                    // For SubType 0 and 1, the text built in this branch is replaced inside the
                    // count branch further down before any query runs, together with the parameter
                    // substitution, criteria and group by applied to it in between.
                    if (SubType == 0)
                    {
                        mstrsql = "select \r\n" +
                                   "count(*)\r\n" +
                                   "   from\r\n" +
                                   "     TPRODUCTIONDETAIL a\r\n" +
                                   "     left outer join TPRODUCTIONITEMS b on (a.Productiondetailid=b.productiondetailid and b.slno=1)\r\n" +
                                   "   group by a.indentdetailId) prod\r\n" +
                                   "      on(prod.IndentDetailId=indentdetail.indentdetailId)\r\n" +
                                   "   left outer join VINDENTDETAILDATE vindetdate on(vindetdate.indentdetailId=indentdetail.INDENTDETAILID),\r\n" +
                                   "   MEMPLOYEE incharge  ,MITEM item,MPROCESS process,\r\n" +
                                   "       MWORKCENTER workcenter,MSKU sku,MPARTYBRANCH partybranch,\r\n" +
                                   "       MPARTY party,MALLOCATION allocation,\r\n" +
                                   "       MBIZTRANSACTIONTYPE biztransactiontype\r\n" +
                                   "       where 1=1\r\n" +
                                   "       and  indent.INDENTID =indentdetail.INDENTID \r\n" +
                                   "       and  indentdetail.ALLOCATIONID =allocation.ALLOCATIONID\r\n" +
                                   "       and  incharge.EMPLOYEEID =indent.RECEIVEDBYID\r\n" +
                                   "       and  item.ITEMID =indentdetail.ITEMID\r\n" +
                                   "       and  indent.PROCESSID =process.PROCESSID\r\n" +
                                   "       and  indent.STATUS =1\r\n" +
                                   "       and  indentdetail.SKUId =sku.SKUID\r\n" +
                                   "       and  indent.PARTYBRANCHID =partybranch.PARTYBRANCHID\r\n" +
                                   "       and   indent.workcenterid=workcenter.workcenterid\r\n" +
                                   "        and  biztransactiontype.BIZTRANSACTIONTYPEID =indent.BIZTRANSACTIONTYPEID\r\n" +
                                   "        and  partybranch.PARTYID =party.PARTYID\r\n";
                    }

                    if (SubType == 1)
                    {
                        mstrsql = "select\r\n" +
                                  "count(*)\r\n" +
                                  " from \r\n" +
                                  "  TINDENT  indent,  \r\n" +
                                  "   TINDENTDETAIL indentdetail \r\n" +
                                  "   left outer join VINDENTDETAILDATE vindetdate on(vindetdate.indentdetailId=indentdetail.INDENTDETAILID),\r\n" +
                                  "   MALLOCATION allocation, \r\n" +
                                  "   MEMPLOYEE incharge, \r\n" +
                                  "   MITEM item,\r\n" +
                                  "   MSKU sku,\r\n" +
                                  "   MPROCESS process,\r\n" +
                                  "   MWORKCENTER workcenter,\r\n" +
                                  "   MPARTYBRANCH partybranch,\r\n" +
                                  "   MPARTY party,\r\n" +
                                  "   MBIZTRANSACTIONTYPE biztransactiontype,\r\n" +
                                  "   vpendingallocationdetail vpallocdetail,\r\n" +
                                  "   TNESTINGPLAN nestingplan,\r\n" +
                                  "   MITEM sheetitem,\r\n" +
                                  "   msku sheetsku,\r\n" +
                                  "   tnestingplandetail npd,\r\n" +
                                    "     mitem npitem,\r\n" +
                                  "   msku npsku\r\n" +
                                  " where 1=1\r\n" +
                                  "and  indent.INDENTID =indentdetail.INDENTID \r\n" +
                                  "and indentdetail.NESTINGPLANID =nestingplan.NESTINGPLANID \r\n" +
                                  "and sheetitem.ITEMID =nestingplan.SHEETITEMID \r\n" +
                                  "and sheetsku.SKUID =nestingplan.SHEETSKUID \r\n" +
                                  "and  npd.nestingplanid=nestingplan.nestingplanid \r\n" +
                                  "and npd.itemid=npitem.itemid  \r\n" +
                                  "and npd.skuid=npsku.skuid \r\n" +
                                  "and indentdetail.ALLOCATIONID =allocation.ALLOCATIONID \r\n" +
                                  "and incharge.EMPLOYEEID =indent.RECEIVEDBYID \r\n" +
                                  "and item.ITEMID =indentdetail.ITEMID \r\n" +
                                  "and indentdetail.SKUID =sku.SKUID\r\n" +
                                  "and indent.PROCESSID =process.PROCESSID  \r\n" +
                                  "and indent.WORKCENTERID = workcenter.WORKCENTERID  \r\n" +
                                  "and indent.STATUS in(0,1)  \r\n" +
                                  "and indent.PARTYBRANCHID =partybranch.PARTYBRANCHID \r\n" +
                                  "and partybranch .PARTYID =party.PARTYID \r\n" +
                                  "and biztransactiontype.BIZTRANSACTIONTYPEID = indent.BIZTRANSACTIONTYPEID\r\n" +
                                  "and indentdetail.INDENTdetailID    =  vpallocdetail.objectid \r\n" +
                                  "and indentdetail.RELEASESTATUS not in(4,5,7)\r\n" +
                                  "and vpallocdetail.pendingquantity <>0\r\n" +
                                  "and vpallocdetail.objecttypeid=-1899997529  \r\n" +
                                  "   and biztransactiontype.BIZTRANSACTIONCLASSID IN(-1399999908,-1399999916) \r\n";

                    }
                }
                //SQL Replacemnet objCommonFunctionFrameDAL.ChangedByNamedParam
                string[] parameterName = new string[] { "periodfromdate", "periodtodate", "fields", "type", "subtype" };
                // Names and values pair up by position, so the two arrays must keep the same
                // length and order. The templates here carry placeholders only for :fields, :type
                // and :subtype. Type and SubType are echoed back as constant columns on every row.
                object[] parameterValue = new object[] { mstrperiodfrom, mstrperiodto, mstrFields, Type, SubType };
                mstrsql = objCommonFunctionFrameDAL.ChangedByNamedParam(mstrsql, parameterName, parameterValue);

                // Request criteria are applied first, then the user's own criteria from LoginDTO.
                // A null criteria object on either call leaves the text unchanged, because
                // ApplyWorkOrderSummary skips it.
                mstrsql = ApplyWorkOrderSummary(mstrsql, CriteriaDTO, LoginDTO);
                mstrsql = ApplyWorkOrderSummary(mstrsql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Grouping is appended only after both criteria passes because each template still
                // ends inside its WHERE clause at this point; any condition added after a group by
                // would no longer be valid SQL.
                if (SubType == 0)
                {
                    if (Type == 0)
                    {
                        mstrsql += " group by  \r\n";
                        mstrsql += "indentdetail.ITEMID,item.ITEMcode,item.ITEMname\r\n";
                    }

                    if (Type == 1)
                    {
                        mstrsql += " group by  \r\n";
                        mstrsql += "indentdetail.SKUId,sku.SKUcode,sku.SKUname\r\n";
                    }

                    if (Type == 2)
                    {
                        mstrsql += " group by  \r\n";
                        mstrsql += "indent.PROCESSID,process.processcode,process.processname\r\n";
                    }

                    if (Type == 3)
                    {
                        mstrsql += " group by  \r\n";
                        mstrsql += "indent.workcenterid,workcenter.workcentercode,workcenter.workcentername\r\n";
                    }

                    if (Type == 9)
                    {
                        mstrsql += " group by  \r\n";
                        // An empty grouping set produces a single aggregate row across everything
                        // that passed the filters, matching the constant Total columns chosen for
                        // Type 9.
                        mstrsql += "()\r\n";
                    }

                }

                // These group by lists mirror the SubType 1 select columns exactly, including the
                // CASE expressions for item and SKU, so editing one side means editing the other.
                if (SubType == 1)
                {
                    if (Type == 0)
                    {
                        mstrsql += " group by  \r\n";
                        mstrsql += "case when indentdetail.ITEMID  =-1 then npd.itemid  else indentdetail.ITEMID  end ,case when indentdetail.ITEMID  =-1 then npitem.itemcode else item.ITEMCODE end,case when indentdetail.ITEMID  =-1 then npitem.itemname  else item.ITEMNAME end\r\n";
                    }

                    if (Type == 1)
                    {
                        mstrsql += " group by  \r\n";
                        mstrsql += "case when indentdetail.ITEMID   =-1 then npd.skuid   else indentdetail.SKUID   end,case when indentdetail.ITEMID  =-1 then npsku.skucode  else sku.SKUCODE END,case when indentdetail.ITEMID  =-1 then npsku.skuname   else sku.SKUNAME END\r\n";
                    }

                    if (Type == 2)
                    {
                        mstrsql += " group by  \r\n";
                        mstrsql += "indent.PROCESSID,process.processcode,process.processname\r\n";
                    }

                    if (Type == 3)
                    {
                        mstrsql += " group by  \r\n";
                        mstrsql += "indent.workcenterid,workcenter.workcentercode,workcenter.workcentername\r\n";
                    }

                    if (Type == 9)
                    {
                        mstrsql += " group by  \r\n";
                        mstrsql += "()\r\n";
                    }

                }

                if (!Count)
                {
                    // FirstNumber and MaxResult are handed through unchanged as the paging window,
                    // and the result columns come back as WorkOrderSummaryReportDTO rows.
                    return objGenericLazyLoadingFrameDAL.ExceuteSelectQuery<WorkOrderSummaryReportDTO>(mstrsql, LoginDTO, FirstNumber, MaxResult, null);
                }

                else
                {
                    // The count rebuilds the grouped query into #temp and then counts its rows.
                    // The result is the number of groups the report would return, which is what
                    // paging needs, not the number of work orders. This query receives the same
                    // date and user criteria as the report.
                    if (SubType == 0)
                    {
                        // Only the grouping matters here: each group becomes one row in #temp, and
                        // the aggregate column just gives #temp a named column. The joins and
                        // filters copy the SubType 0 report query so that the count matches the
                        // report's group count.
                        mstrsql = "select\r\n" +
                                    "  count (indent.indentid) as NoofWorkOrder\r\n" +
                                     " into #temp \r\n" +
                                     "   from TINDENT  indent,\r\n" +
                                     "   TINDENTDETAIL indentdetail\r\n" +
                                     "   left outer join\r\n" +
                                     "   (select\r\n" +
                                     "      a.indentdetailId,\r\n" +
                                     "      SUM(a.PRODUCTIONQUANTITY)PRODUCTIONQUANTITY,\r\n" +
                                     "      sum(case when isnull(b.goodquantity,0) >0 then b.packquantity else 0 end) packquantity\r\n" +
                                     "   from\r\n" +
                                     "     TPRODUCTIONDETAIL a\r\n" +
                                     "     left outer join TPRODUCTIONITEMS b on (a.Productiondetailid=b.productiondetailid and b.slno=1)\r\n" +
                                     "   group by a.indentdetailId) prod\r\n" +
                                     "      on(prod.IndentDetailId=indentdetail.indentdetailId)\r\n" +
                                     "   left outer join VINDENTDETAILDATE vindetdate on(vindetdate.indentdetailId=indentdetail.INDENTDETAILID),\r\n" +
                                     "   MEMPLOYEE incharge  ,MITEM item,MPROCESS process,\r\n" +
                                     "       MWORKCENTER workcenter,MSKU sku,MPARTYBRANCH partybranch,\r\n" +
                                     "       MPARTY party,MALLOCATION allocation,\r\n" +
                                     "       MBIZTRANSACTIONTYPE biztransactiontype\r\n" +
                                     "       where 1=1\r\n" +
                                     "       and  indent.INDENTID =indentdetail.INDENTID \r\n" +
                                     "       and  indentdetail.ALLOCATIONID =allocation.ALLOCATIONID\r\n" +
                                     "       and  incharge.EMPLOYEEID =indent.RECEIVEDBYID\r\n" +
                                     "       and  item.ITEMID =indentdetail.ITEMID\r\n" +
                                     "       and  indent.PROCESSID =process.PROCESSID\r\n" +
                                     "       and  indent.STATUS =1\r\n" +
                                     "       and  indentdetail.SKUId =sku.SKUID\r\n" +
                                     "       and  indent.PARTYBRANCHID =partybranch.PARTYBRANCHID\r\n" +
                                     "       and   indent.workcenterid=workcenter.workcenterid\r\n" +
                                     "        and  biztransactiontype.BIZTRANSACTIONTYPEID =indent.BIZTRANSACTIONTYPEID\r\n" +
                                     "        and  partybranch.PARTYID =party.PARTYID\r\n";

                        // Criteria are applied to this rebuilt text in the same order as for the
                        // report (request, then user), and again before the group by is appended.
                        mstrsql = ApplyWorkOrderSummary(mstrsql, CriteriaDTO, LoginDTO);
                        mstrsql = ApplyWorkOrderSummary(mstrsql, LoginDTO.UserCriteriaDTO, LoginDTO);

                        if (Type == 0)
                        {
                            mstrsql += " group by  \r\n";
                            mstrsql += "indentdetail.ITEMID,item.ITEMcode,item.ITEMname\r\n";
                        }

                        if (Type == 1)
                        {
                            mstrsql += " group by  \r\n";
                            mstrsql += "indentdetail.SKUId,sku.SKUcode,sku.SKUname\r\n";
                        }

                        if (Type == 2)
                        {
                            mstrsql += " group by  \r\n";
                            mstrsql += "indent.PROCESSID,process.processcode,process.processname\r\n";
                        }

                        if (Type == 3)
                        {
                            mstrsql += " group by  \r\n";
                            mstrsql += "indent.workcenterid,workcenter.workcentercode,workcenter.workcentername\r\n";
                        }

                        if (Type == 9)
                        {
                            mstrsql += " group by  \r\n";
                            mstrsql += "()\r\n";
                        }

                    }

                    if (SubType == 1)
                    {
                        // max replaces count as the single column. Either works, because the later
                        // COUNT(*) reads only the number of rows in #temp, not their values. The
                        // FROM and WHERE text is the SubType 1 report query unchanged.
                        mstrsql = "select \r\n" +
                                 "  max (indent.indentid) as NoofWorkOrder\r\n" +
                                 "  into #temp \r\n" +
                                 " from \r\n" +
                                 "  TINDENT  indent,  \r\n" +
                                 "   TINDENTDETAIL indentdetail \r\n" +
                                 "   left outer join VINDENTDETAILDATE vindetdate on(vindetdate.indentdetailId=indentdetail.INDENTDETAILID),\r\n" +
                                 "   MALLOCATION allocation, \r\n" +
                                 "   MEMPLOYEE incharge, \r\n" +
                                 "   MITEM item,\r\n" +
                                 "   MSKU sku,\r\n" +
                                 "   MPROCESS process,\r\n" +
                                 "   MWORKCENTER workcenter,\r\n" +
                                 "   MPARTYBRANCH partybranch,\r\n" +
                                 "   MPARTY party,\r\n" +
                                 "   MBIZTRANSACTIONTYPE biztransactiontype,\r\n" +
                                 "   vpendingallocationdetail vpallocdetail,\r\n" +
                                 "   TNESTINGPLAN nestingplan,\r\n" +
                                 "   MITEM sheetitem,\r\n" +
                                 "   msku sheetsku,\r\n" +
                                 "   tnestingplandetail npd,\r\n" +
                                    "     mitem npitem,\r\n" +
                                 "   msku npsku\r\n" +
                                 " where 1=1\r\n" +
                                 "and  indent.INDENTID =indentdetail.INDENTID \r\n" +
                                 "and indentdetail.NESTINGPLANID =nestingplan.NESTINGPLANID \r\n" +
                                 "and sheetitem.ITEMID =nestingplan.SHEETITEMID \r\n" +
                                 "and sheetsku.SKUID =nestingplan.SHEETSKUID \r\n" +
                                 "and  npd.nestingplanid=nestingplan.nestingplanid \r\n" +
                                 "and npd.itemid=npitem.itemid  \r\n" +
                                 "and npd.skuid=npsku.skuid \r\n" +
                                 "and indentdetail.ALLOCATIONID =allocation.ALLOCATIONID \r\n" +
                                 "and incharge.EMPLOYEEID =indent.RECEIVEDBYID \r\n" +
                                 "and item.ITEMID =indentdetail.ITEMID \r\n" +
                                 "and indentdetail.SKUID =sku.SKUID\r\n" +
                                 "and indent.PROCESSID =process.PROCESSID  \r\n" +
                                 "and indent.WORKCENTERID = workcenter.WORKCENTERID  \r\n" +
                                 "and indent.STATUS in(0,1)  \r\n" +
                                 "and indent.PARTYBRANCHID =partybranch.PARTYBRANCHID \r\n" +
                                 "and partybranch .PARTYID =party.PARTYID \r\n" +
                                 "and biztransactiontype.BIZTRANSACTIONTYPEID = indent.BIZTRANSACTIONTYPEID\r\n" +
                                 "and indentdetail.INDENTdetailID    =  vpallocdetail.objectid \r\n" +
                                 "and indentdetail.RELEASESTATUS not in(4,5,7)\r\n" +
                                 "and vpallocdetail.pendingquantity <>0\r\n" +
                                 "and vpallocdetail.objecttypeid=-1899997529  \r\n" +
                                 "   and biztransactiontype.BIZTRANSACTIONCLASSID IN(-1399999908,-1399999916) \r\n";

                        mstrsql = ApplyWorkOrderSummary(mstrsql, CriteriaDTO, LoginDTO);
                        mstrsql = ApplyWorkOrderSummary(mstrsql, LoginDTO.UserCriteriaDTO, LoginDTO);

                        // Same Type to group by mapping as the SubType 1 report, so each report
                        // row corresponds to exactly one #temp row.
                        if (Type == 0)
                        {
                            mstrsql += " group by  \r\n";
                            mstrsql += "case when indentdetail.ITEMID  =-1 then npd.itemid  else indentdetail.ITEMID  end ,case when indentdetail.ITEMID  =-1 then npitem.itemcode else item.ITEMCODE end,case when indentdetail.ITEMID  =-1 then npitem.itemname  else item.ITEMNAME end\r\n";
                        }

                        if (Type == 1)
                        {
                            mstrsql += " group by  \r\n";
                            mstrsql += "case when indentdetail.ITEMID   =-1 then npd.skuid   else indentdetail.SKUID   end,case when indentdetail.ITEMID  =-1 then npsku.skucode  else sku.SKUCODE END,case when indentdetail.ITEMID  =-1 then npsku.skuname   else sku.SKUNAME END\r\n";
                        }

                        if (Type == 2)
                        {
                            mstrsql += " group by  \r\n";
                            mstrsql += "indent.PROCESSID,process.processcode,process.processname\r\n";
                        }

                        if (Type == 3)
                        {
                            mstrsql += " group by  \r\n";
                            mstrsql += "indent.workcenterid,workcenter.workcentercode,workcenter.workcentername\r\n";
                        }

                        if (Type == 9)
                        {
                            mstrsql += " group by  \r\n";
                            mstrsql += "()\r\n";
                        }
                    }
                    // Runs the SELECT … INTO #temp. A SQL Server local temporary table is visible
                    // only to the session that created it, so it exists only for the count that
                    // follows on this same object.
                    objGenericLazyLoadingFrameDAL.ExceuteQuery(mstrsql, LoginDTO, null);

                    // The final count is over grouped rows. For example, Type 2 with work orders
                    // spread over three processes gives 3, whatever the number of work orders.
                    mstrsql = "select COUNT(*) from #temp\r\n";

                    List<WorkOrderSummaryReportDTO> objList = new List<WorkOrderSummaryReportDTO>();
                    WorkOrderSummaryReportDTO objDTO = new WorkOrderSummaryReportDTO();

                    // The count runs through TotalCountSqlSameSession so that it sees the #temp
                    // table created just above.
                    int Totalrows = objGenericLazyLoadingFrameDAL.TotalCountSqlSameSession(mstrsql, LoginDTO, true);
                    // The count comes back as one DTO whose only populated value is
                    // NumberOfRecords, in the same list type the report path returns.
                    objDTO.NumberOfRecords = Totalrows;
                    objList.Add(objDTO);
                    return objList;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// Pairs each criteria field name with the SQL column expression it should filter, and
        /// passes both with the criteria to ApplyCriteria. PeriodFromDate and PeriodToDate both
        /// point at indent.EXPECTEDFIRSTDELIVERYDATE, so the report period filters on expected
        /// first delivery date. The expressions use the indent and indentdetail aliases, which
        /// every query in this file declares.
        /// </summary>
        public string ApplyWorkOrderSummary(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // A null criteria object returns the SQL unchanged. This is what lets the report
                // pass LoginDTO.UserCriteriaDTO without checking it first.
                if (CriteriaDTO != null)
                {
                    string[,] FieldArray = {
                                               {"IndentId","indent.INDENTID"},
                                               {"ItemId","indentdetail.ITEMID"},
                                               {"SKUId","indentdetail.SKUId"},
                                               {"ProcessId","indent.PROCESSID"},
                                               {"WorkCenterId","indent.Workcenterid"},
                                               {"OUId","indent.OUID"},
                                               {"PeriodFromDate","indent.EXPECTEDFIRSTDELIVERYDATE"},
                                               {"PeriodToDate","indent.EXPECTEDFIRSTDELIVERYDATE"}
                                           };
                    Sql = objCommonFunctionFrameDAL.ApplyCriteria(Sql, FieldArray, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                objCommonFunctionFrameDAL = null;
            }
        }
        #endregion
        #region CR2977
        /// <summary>
        /// Same pattern as ApplyWorkOrderSummary with a different column mapping: the period
        /// filters on ind.indentdate, and ItemId resolves to np.sheetitemid whenever inddtl.ITEMID
        /// is -1. Any SQL passed in must therefore declare the aliases ind, inddtl and np for these
        /// expressions to bind.
        /// </summary>
        public string ApplyProductionPlanVsActual(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Only the six field names listed here have a column. There is no IndentId or
                    // SKUId entry, unlike the work order summary mapping.
                    string[,] FieldArray = {
                                               {"ItemId","case when inddtl.ITEMID  =-1 then np.sheetitemid else inddtl.ITEMID  end"},
                                               {"OUId","ind.OUID"},
                                               {"PeriodFromDate","ind.indentdate"},
                                               {"PeriodToDate","ind.indentdate"},
                                               {"WorkCenterId","ind.WorkCenterId"},
                                               {"ProcessId","ind.processid"},
                                           };
                    Sql = objCommonFunctionFrameDAL.ApplyCriteria(Sql, FieldArray, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                objCommonFunctionFrameDAL = null;
            }
        }
        #endregion
    }
}
