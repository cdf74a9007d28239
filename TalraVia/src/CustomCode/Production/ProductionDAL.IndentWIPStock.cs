/*
 * Builds and runs the indent work-in-progress stock report, returning either a page of rows or a
 * single row that carries a total count. GetIndentWIPStockReport reads the first criteria section
 * into local filter values and picks one of two SQL texts. It passes that text through
 * ApplyWIPStockReport twice, for the request criteria and then the user's own criteria, before
 * appending its own clauses and the sort order. EscapeWIPSqlText and FilterWIPNumberList shape the
 * values pasted into those clauses. Named parameters are substituted last, and the query runs in a
 * lazy-loading data session that is committed on success and rolled back on failure once it
 * exists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode;
using Omu.ValueInjecter;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Production;

namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : TalraVia.CustomCode.Production.IProductionDAL
    {
        /// <summary>
        /// Returns report rows paged by FirstNumber and MaxResult. When Count is true it returns
        /// instead a one-element list whose NumberOfRecords holds the row count. CriteriaDTO must
        /// have at least one section, since only SectionCriteriaList[0] is read, and that section
        /// must carry a PeriodToDate attribute.
        /// </summary>
        public List<IndentWIPStockReportDTO> GetIndentWIPStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Created only after criteria parsing and validation succeed, so the catch block
            // checks it for null before rolling back.
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            // Supplies FromEpoch for the period date and the named-parameter substitution applied
            // to the finished SQL.
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Used only by the count path, apart from the lazy-loading session.
            IGenericFrameDAL IGenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                string sql = "";
                string sql1 = "";
                string OUId = "";
                string FromPeriod = "";
                string IndentDate = "";
                string ItemId = "";
                string SKUId = "";
                string PartyBranchId = "";
                string WorkCenterId = "";
                string NextProcessId = "";
                string AvailableToWork = "";
                string AdvancedFilter = "";
                int CostType = 0;
                // WIPStock defaults to 2, which adds no wipstock filter; 0 and 1 restrict
                // a.wipstock to zero or non-zero.
                int WIPStock = 2;
                // InProcess defaults to 1, which excludes release statuses 5 and 7; a value of 0
                // also excludes 4.
                int InProcess = 1;
                string SOH = "";
                string FromIndentNumber = "";
                string ToIndentNumber = "";
                // Any value other than "1" gives the combined-indent ordering.
                string OrderBy = "0";
                string IndentNature = "";
                string ReleaseStatus = "";
                string CurrentStatus = "";
                string ProcessType = "";
                string InFilterProcess = "";
                string SkuType = "";
                // Written by both the ReleaseStatus and CurrentStatus branches below.
                CriteriaDTO.OperationType OperatorType = CriteriaDTO.OperationType.EQUALS;


                if (CriteriaDTO == null)
                {
                    throw new NotFoundException("Criteria Must be supplied");
                }
                // Every attribute is compared with every field name in turn, case-insensitively
                // via ToLower. Scalar values keep the last matching attribute, while the
                // filter-building branches append one clause per match, so a field given twice
                // adds two clauses joined by and.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        // The value is an epoch number; FromEpoch turns it into a date that is
                        // formatted as yyyy/MM/dd and later substituted for the periodtodate
                        // parameter.
                        FromPeriod = ICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }


                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                    {
                        OUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("ItemId").ToLower())
                    {
                        ItemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        // Numeric list filters pass the raw value through FilterWIPNumberList, so
                        // for example "12, 15;x" becomes "12, 15" inside in(...).
                        AdvancedFilter = AdvancedFilter + " and  a.itemid in(" + FilterWIPNumberList(ItemId) + ")";
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("SKUId").ToLower())
                    {
                        SKUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        AdvancedFilter = AdvancedFilter + " and  a.skuid in(" + FilterWIPNumberList(SKUId) + ")";
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("FromIndentNumber").ToLower())
                    {
                        FromIndentNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        // Text comparisons quote the value after EscapeWIPSqlText doubles any
                        // single quote, so A'1 is written as 'A''1'.
                        AdvancedFilter = AdvancedFilter + " and  a.indentnumber >=('" + EscapeWIPSqlText(FromIndentNumber) + "')";

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("ToIndentNumber").ToLower())
                    {
                        ToIndentNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        AdvancedFilter = AdvancedFilter + " and  a.indentnumber <=('" + EscapeWIPSqlText(ToIndentNumber) + "')";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("PartyBranchId").ToLower())
                    {
                        PartyBranchId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        // Branch and work-center filters test the indent header (alias indent),
                        // not the posted detail row.
                        AdvancedFilter = AdvancedFilter + " and  indent.partybranchid in(" + FilterWIPNumberList(PartyBranchId) + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("WorkCenterId").ToLower())
                    {
                        WorkCenterId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        AdvancedFilter = AdvancedFilter + " and  indent.workcenterid in(" + FilterWIPNumberList(WorkCenterId) + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("NextProcessId").ToLower())
                    {
                        NextProcessId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        AdvancedFilter = AdvancedFilter + " and  a.nextprocessid in(" + FilterWIPNumberList(NextProcessId) + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("IndentNature").ToLower())
                    {
                        IndentNature = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        // IndentNature maps a row to '0' when its indent has a work center
                        // (workcenterid not -1) and to '1' otherwise. This is the same split that
                        // the row query shows as LocationType 'I' and 'S'.
                        AdvancedFilter = AdvancedFilter + " and  case when indent.workcenterid<> -1 then '0' else '1' end in('" + EscapeWIPSqlText(IndentNature) + "')";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("ReleaseStatus").ToLower())
                    {
                        ReleaseStatus = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        // ReleaseStatus is not added to AdvancedFilter here; it is applied after
                        // ApplyWIPStockReport using OperatorType. Because CurrentStatus also
                        // writes OperatorType, whichever of the two comes later in the list
                        // decides between EQUALS and NOTEQUALS.
                        OperatorType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].OperationType;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("CurrentStatus").ToLower())
                    {
                        CurrentStatus = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        OperatorType = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].OperationType;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("AvailableToWork").ToLower())
                    {
                        AvailableToWork = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        // Filters on the raw posted AvailableToWork column, not on the adjusted
                        // AvailableToWork the row query returns after it subtracts the earlier
                        // step's excess/shortage.
                        AdvancedFilter = AdvancedFilter + " and  a.AvailableToWork in(" + FilterWIPNumberList(AvailableToWork) + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("CostType").ToLower())
                    {
                        // CostType is only passed on as the costtype named parameter.
                        CostType = Convert.ToInt16(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("WIPStock").ToLower())
                    {
                        WIPStock = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("SOH").ToLower())
                    {
                        SOH = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "biztransactiontypeid")
                    {
                        // IndentDate is reused to hold each business-transaction and item
                        // classification value, and each branch quotes that value into its own
                        // in('...') clause.
                        IndentDate = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        AdvancedFilter = AdvancedFilter + " and  indent.BIZTransactionTypeId in('" + EscapeWIPSqlText(IndentDate) + "')";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "biztransactionclassid")
                    {
                        IndentDate = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        // Class, subclass and transaction id filters read the joined
                        // MBIZTRANSACTIONTYPE row (alias biztype).
                        AdvancedFilter = AdvancedFilter + " and  biztype.BiztransactionClassId in('" + EscapeWIPSqlText(IndentDate) + "')";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "biztransactionsubclassid")
                    {
                        IndentDate = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        AdvancedFilter = AdvancedFilter + " and  biztype.BiztransactionSubClassId in('" + EscapeWIPSqlText(IndentDate) + "')";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "biztransactionid")
                    {
                        IndentDate = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        AdvancedFilter = AdvancedFilter + " and  biztype.BiztransactionId in('" + EscapeWIPSqlText(IndentDate) + "')";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "categoryid")
                    {
                        IndentDate = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        // Category, subcategory and item group filters read the item master row
                        // (alias b).
                        AdvancedFilter = AdvancedFilter + " and  b.CATEGORYID   in('" + EscapeWIPSqlText(IndentDate) + "')";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "subcategoryid")
                    {
                        IndentDate = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        AdvancedFilter = AdvancedFilter + " and  b.SUBCATEGORYID in('" + EscapeWIPSqlText(IndentDate) + "')";

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemgroupid")
                    {
                        IndentDate = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        AdvancedFilter = AdvancedFilter + " and  b.ITEMGROUPID in('" + EscapeWIPSqlText(IndentDate) + "')";
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("InProcess").ToLower())
                    {
                        InProcess = Convert.ToInt16(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }


                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("OrderBy").ToLower())
                    {
                        OrderBy = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }

                // PeriodToDate is mandatory; without it the report fails with UNID0133 before any
                // database session is opened.
                if (FromPeriod == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0133);
                }





                // Opened only now, after validation, so the failures above need no rollback.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);



                if (!Count)
                {
                    // In the row query, where 1=1 lets every later filter begin with and. The oldd
                    // apply picks the newest row (highest INDENTDETAILID) of the same combined
                    // indent at an earlier routing step, and its excess/shortage is subtracted
                    // from AvailableToWork. The ns apply takes the largest AvailableToWork at the
                    // next routing step (slno+1) as WIPStock, or 0 when there is none. While
                    // mmreceived is 0, Produced and GoodQuantity use produced and goodquantity.
                    // Otherwise, with mmreceived 80, rejected 5 and rework 3, Produced is 88, and
                    // Pending against planned 100 is 100-(80+5)=15.
                    sql = @"select 
                a.INDENTID AS IndentId,
                a.COMBINEINDENTID as CombineIndentId,
                ci.indentnumber CIndentNumber,
                ci.IndentDate as CIndentDate,
                a.IndentNumber as IndentNumber,
                indent .IndentDate as IndentDate,
                a.ROUTINGDETAILSLNO  as SlNo,
                a.ItemId as ItemId,
                a.SkuId as SKUId,        
                b.itemcode as ItemCode,
                b.itemname as ItemName,
                s.skucode as SKUCode,
                s.skuname as SKUName,
                u.uomcode as UOMCode,  
                indent.partybranchid as PartyBranchId,
                indent.workcenterid as WorkCenterId,
                pb.partybranchcode as PartyBranchCode,
                pb.partybranchname as PartyBranchName,
                wc.workcentername as WorkCenterName,
                wc.workcentercode as WorkCenterCode,
                a.planned as Planned,
                a.MMRECEIVED  as Received,        
				case when a.mmreceived=0 then a.produced else a.mmreceived+a.rejectedquantity+a.reworkquantity end AS Produced,
				case when a.mmreceived=0 then a.goodquantity else a.mmreceived end AS GoodQuantity,         
                a.REJECTEDQUANTITY as RejectedQuantity,
                a.REWORKQUANTITY as Reworkquantity,         
				a.planned - ( case when a.mmreceived=0 then a.produced else a.mmreceived+a.rejectedquantity end ) AS Pending,
               (a.AvailableToWork) -isnull(oldd.EXCESSSHORTAGEQUANTITY,0)  as AvailableToWork,
				isnull(oldd.EXCESSSHORTAGEQUANTITY, 0)  as OldExcessShortage,
				a.EXCESSSHORTAGEQUANTITY as ExcessShortage,        
				isnull(ns.WipStock,0) as WIPStock,
				case when indent.workcenterid<> -1 then 'I' else 'S' end as LocationType,
				case when indentdet.RELEASESTATUS = 0 then 'P' 
                    when indentdet.RELEASESTATUS = 1 then 'FP' 
                    when indentdet.RELEASESTATUS = 2 then 'RTR' 
                    when indentdet.RELEASESTATUS = 3 then 'R' 
                    when indentdet.RELEASESTATUS = 4 then 'C' 
                    when indentdet.RELEASESTATUS = 5 then 'Cl' 
                    when indentdet.RELEASESTATUS = 6 then 'PR' 
                    when indentdet.RELEASESTATUS = 7 then 'S' 
				else '' end as ReleaseStatus,
                currentprocess.PROCESSCODE as CurrentProcessCode,
				currentprocess.PROCESSNAME as CurrentProcessName,
				currentprocess.Sortorder as ProcessSortOrder
				,bom.BOMCODE as BomCode 
				,bom.BOMNAME as BomName
          from 
                TPOSTEDINDENTDETAIL a
				outer apply(select top(1) * from TPOSTEDINDENTDETAIL old  where old.COMBINEINDENTID=a.COMBINEINDENTID and old.ROUTINGDETAILSLNO<a.ROUTINGDETAILSLNO order by old.INDENTDETAILID desc)oldd
				outer apply (select max(availabletowork) as WipStock from   tpostedindentdetail aaa where aaa.COMBINEINDENTID=a.COMBINEINDENTID and a.routingdetailslno+1=aaa.routingdetailslno)ns,
                TINDENT indent,
                TINDENTDETAIL  indentdet,
                MITEM b,
                MSKU s,
                MWORKCENTER wc,
                MPARTYBRANCH pb,
                MUOM u,
                MBIZTRANSACTIONTYPE biztype,
                MPROCESS currentprocess,
                TINDENT ci,MBOM bom
          where 1=1
                and  a.INDENTID =  indent.indentid 
                and a.INDENTDETAILID =indentdet.INDENTDETAILID 
                and a.ITEMID =b.ITEMID 
                and a.SKUID =s.SKUID 
                and indent.WORKCENTERID =wc.WORKCENTERID 
                and indent.PARTYBRANCHID =pb.PARTYBRANCHID 
                and a.PROCESSID =currentprocess.PROCESSID   
                and a.COMBINEINDENTID =ci.INDENTID 
                and indent .BIZTRANSACTIONTYPEID =biztype.BIZTRANSACTIONTYPEID 
                and biztype.biztransactionclassid not in (-1399999858)
                and  b.stockuomid= u.uomid 
                and  indentdet.BOMID=bom.BOMID  
                and indent.status not in (3,4)
";


                }
                else
                {
                    // The count query keeps the row query's inner joins and fixed conditions but
                    // selects only count(a.indentid) under the IndentId alias. It leaves out the
                    // outer applies, which only add columns.
                    sql = @"select
            count(a.indentid) as IndentId 
            from
                  TPOSTEDINDENTDETAIL a, 
                  TINDENT indent, 
                  TINDENTDETAIL  indentdet, 
                  MITEM b, 
                  MSKU s, 
                  MWORKCENTER wc, 
                  MPARTYBRANCH pb, 
                  MUOM u, 
                  MBIZTRANSACTIONTYPE biztype, 
                  MPROCESS currentprocess, 
                  TINDENT ci 
            where 1=1 
                  and  a.INDENTID =  indent.indentid
                  and a.INDENTDETAILID =indentdet.INDENTDETAILID
                  and a.ITEMID =b.ITEMID
                  and a.SKUID =s.SKUID
                  and indent.WORKCENTERID =wc.WORKCENTERID
                  and indent.PARTYBRANCHID =pb.PARTYBRANCHID
                  and a.PROCESSID =currentprocess.PROCESSID  
                  and a.COMBINEINDENTID =ci.INDENTID
                  and indent .BIZTRANSACTIONTYPEID =biztype.BIZTRANSACTIONTYPEID
                  and biztype.biztransactionclassid not in (-1399999858) 
                  and  b.stockuomid= u.uomid
                  and indent.status not in (3,4)
";

                }

                // Request criteria are applied first, then the user's stored criteria from
                // LoginDTO, so both sets of conditions must hold. This has to happen before order
                // by is appended.
                sql = ApplyWIPStockReport(sql, CriteriaDTO, LoginDTO);
                sql = ApplyWIPStockReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // An EQUALS or NOTEQUALS operator adds an in or a not in clause; any other
                // operator leaves ReleaseStatus unfiltered.
                if (ReleaseStatus != "")
                {
                    if (OperatorType == CriteriaDTO.OperationType.EQUALS)
                    {
                        sql = sql + @"  and indentdet.ReleaseStatus in ('" + EscapeWIPSqlText(ReleaseStatus) + @"')
";
                    }
                    if (OperatorType == CriteriaDTO.OperationType.NOTEQUALS)
                    {
                        sql = sql + @"  and indentdet.ReleaseStatus not in  ('" + EscapeWIPSqlText(ReleaseStatus) + @"')
";
                    }
                }

                // Values other than 0 and 1, including the default 2, leave WIP stock unfiltered.
                if (WIPStock == 0)
                {
                    sql = sql + @" and a.wipstock = 0
";
                }
                else if (WIPStock == 1)
                {
                    sql = sql + @" and a.wipstock <> 0
";
                }
                else if (WIPStock == 2)
                {
                }

                if (SkuType == "0")
                {
                    sql = sql + @"and   a.skuid<>-1
";
                    sql1 = sql1 + @"and   a.skuid<>-1
";
                }
                if (SkuType == "1")
                {
                    sql = sql + @"and   a.skuid=-1
";
                    sql1 = sql1 + @"and   a.skuid=-1
";
                }
                // With InProcess 0, release statuses 4, 5 and 7 (shown as C, Cl and S in the
                // ReleaseStatus column) are excluded; any other value excludes only 5 and 7.
                if (InProcess == 0)
                {
                    sql = sql + @"and indentdet.RELEASESTATUS not in(4,5,7)
";
                }
                else
                {
                    sql = sql + @"and indentdet.RELEASESTATUS not in(5,7)
";
                }
                // Sorting is added only to the row query, and it goes last because every earlier
                // fragment is a where condition.
                if (!Count)
                {
                    // OrderBy "1" sorts by routing step, then item code, indent date and indent
                    // id. Any other value keeps each combined indent's steps together in routing
                    // order.
                    if (OrderBy == "1")
                    {
                        sql = sql + @"  order by a.ROUTINGDETAILSLNO,b.itemcode,indent.indentdate,a.indentid
";
                    }
                    else
                    {
                        sql = sql + @"  order by ci.indentid,a.indentid,a.ROUTINGDETAILSLNO
";
                    }


                }
                // The two arrays are paired by position, so a new named parameter must be added at
                // the same index in both.
                string[] ReplacementNames = { "periodtodate", "ouid", "replacefilter", "costtype",
                "inprocess","processtype","infilterprocess","skutype","orderby" };

                object[] ReplacementValues = { FromPeriod, OUId, AdvancedFilter, CostType,
                 InProcess,ProcessType,InFilterProcess, SkuType, OrderBy};

                // ChangedByNamedParam substitutes these values into sql; the AdvancedFilter text
                // built in the loop is passed under the name replacefilter.
                sql = ICommonFunctionFrameDAL.ChangedByNamedParam(sql, ReplacementNames, ReplacementValues);

                if (!Count)
                {
                    // FirstNumber and MaxResult are handed to ExceuteSelectQuery to page the rows,
                    // and the session is committed before the list is returned.
                    List<IndentWIPStockReportDTO> List = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<IndentWIPStockReportDTO>(sql, LoginDTO, FirstNumber, MaxResult, null);
                    IGenericLazyLoadingFrameDAL.Commit();
                    return List;
                }
                else
                {
                    // The count comes back as a single DTO whose only set field is
                    // NumberOfRecords.
                    List<IndentWIPStockReportDTO> List = new List<IndentWIPStockReportDTO>();
                    IndentWIPStockReportDTO DTO = new IndentWIPStockReportDTO();

                    // The count runs through the separate IGenericFrameDAL, yet the lazy-loading
                    // session is still committed because it was already opened.
                    int Count1 = IGenericFrameDAL.TotalCountSql(sql, LoginDTO, true);
                    DTO.NumberOfRecords = Count1;
                    List.Add(DTO);
                    IGenericLazyLoadingFrameDAL.Commit();
                    return List;
                }

            }
            catch (Exception Ex)
            {
                // Rolls back only if the session was created; errors raised while parsing criteria
                // or checking PeriodToDate occur before it exists.
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    IGenericLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }

            finally
            {
                IGenericLazyLoadingFrameDAL = null;
                ICommonFunctionFrameDAL = null;

            }



        }

        /// <summary>
        /// Appends the conditions of one criteria set to sql through ApplyCriteria, using a table
        /// that maps each criterion field name to the column or expression it filters. A null
        /// CriteriaDTO returns sql unchanged, which lets GetIndentWIPStockReport pass
        /// LoginDTO.UserCriteriaDTO without checking it first.
        /// </summary>
        public string ApplyWIPStockReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {


                if (CriteriaDTO != null)
                {

                    // Each row pairs a FieldName with the SQL expression ApplyCriteria should
                    // compare, and the From/To indent number and indent id rows each share one
                    // column. The aliases a, indent, biztype and b must exist in the sql passed
                    // in, and both queries in GetIndentWIPStockReport define them.
                    string[,] FieldTable = {
                        { "OUId", "indent.ouid"}
                        ,{ "PeriodToDate", "indent.indentdate"}
                        ,{ "FromIndentNumber", "a.indentnumber"}
                        ,{ "ToIndentNumber", "a.indentnumber"}

                        ,{ "FromIndentId", "a.indentid"}
                        ,{ "ToIndentId", "a.indentid"}

                        ,{ "CombineIndentId", "a.CombineIndentId"}
                        ,{ "BIZTransactionTypeId", "biztype.biztransactiontypeid"}
                        ,{ "BIZTransactionClassId", "biztype.BIZTransactionClassId"}
                        ,{ "BIZTransactionSubClassId", "biztype.BIZTransactionSubClassId"}
                        ,{ "BIZTransactionId", "biztype.BIZTransactionId"}
                        ,{ "IndentNature", "case when indent.workcenterid<> -1 then '0' else '1' end"}
                        ,{ "PartyBranchId", "indent.PartyBranchId"}
                        ,{ "WorkCenterId", "indent.WorkCenterId"}
                        ,{ "ProcessId", "indent.processid"}
                        ,{ "ItemId", "a.itemid"}
                , { "SKUId", "a.SKUId"},
                { "CategoryId", "b.CategoryId"}
                ,{ "SubCategoryId", "b.SubCategoryId"}
                ,{ "ItemGroupId", "b.ItemGroupId"}
                ,{ "ItemBrandId", "b.ItemBrandId"}
                ,{ "ModelId", "b.ModelId"}

                    };
                    sql = ICommonFunctionFrameDAL.ApplyCriteria(sql, FieldTable, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }



        }

        /// <summary>
        /// Doubles single quotes so the value stays inside one quoted SQL literal, turning A'B into
        /// A''B; null yields an empty string.
        /// </summary>
        private static string EscapeWIPSqlText(string Value)
        {
            return Value == null ? "" : Value.Replace("'", "''");
        }

        /// <summary>
        /// Keeps only digits, minus, comma, dot and space so the result can be placed in an in(...)
        /// list of numbers; "-5,abc7" becomes "-5,7", and null yields an empty string.
        /// </summary>
        private static string FilterWIPNumberList(string Value)
        {
            if (Value == null)
            {
                return "";
            }
            return new string(Value.Where(c => (c >= '0' && c <= '9') || c == '-' || c == ',' || c == '.' || c == ' ').ToArray());
        }

    }
}
