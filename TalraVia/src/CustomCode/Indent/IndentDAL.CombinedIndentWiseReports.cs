/*
 * Builds and runs raw SQL reports over indents, their posted details, production and stock ledger
 * entries through a lazy-loading NHibernate data layer. Each public report opens its own
 * data-layer instance, takes a StringBuilder from a shared pool, appends a fixed query, and then
 * appends filters from the caller's criteria followed by the logged-in user's criteria. The detail
 * report returns typed DTO rows, the dashboard serialises its rows to a JSON string, and the
 * reference-number picklist runs a fixed query with no criteria. After a successful read each
 * method commits; on failure it rolls back if the data layer was created and rethrows.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using StringPoolClass = Evrenia.FrameworkDAL.CustomCode.StringPoolClass;
using System.Text;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.Indent;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.CustomCode.Production;
using TalraVia.DTO.Production;


namespace TalraVia.CustomCode.Indent
{
    public partial class IndentDAL : IIndentDAL
    {
        /// <summary>
        /// Each method in this part declares a local with the same name, which hides this field
        /// inside those methods, so their data-layer instances never go through it.
        /// </summary>
        private IGenericLazyLoadingFrameDAL GenericDals = null;

        #region GetCombindIndentWiseWOWithSCDetailReport

        // Method to Get Combined Indent Wise WO with SC Detail Report
        public List<CombindIndentWiseWOWithSCDetailReportDTO> GetCombindIndentWiseWOWithSCDetailReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            // Declared outside the try so the catch can see whether construction succeeded before
            // calling Rollback.
            IGenericLazyLoadingFrameDAL GenericDals = null;
            try
            {
                GenericDals = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // The builder comes from a shared pool and is handed back only after the result
                // list is built, so it must not be used again after the Return call.
                StringBuilder sql = StringPoolClass.StringPool.Pool.Get();

                // The query ends inside the WHERE clause, so the criteria appended next become
                // further conditions; it must not gain its own ORDER BY, which is appended last.
                // Produced example: TYPE 0 without a nesting plan, PRODUCTIONQUANTITY 100 and
                // EXCESSSHORTAGEQUANTITY 5 give 95, a null quantity counts as 0, and any other
                // TYPE gives 0. BalanceQuantity example: planned 100, produced 60, closed 10, MM
                // received 5 gives 25. Accepted adds production and stock-ledger good quantities,
                // so 40 and null give 40. Rows with a nesting plan take item, SKU and packed
                // quantities from the sheet item and the summed production items.
                sql.Append(@"Select    
                e.allocationid as AllocationId,
                ma.ALLOCATIONNAME as AllocationName,
                ma.ALLOCATIONSHORTNAME as AllocationShortName,
                h.INDENTID as IndentId, 
                h.INDENTDATE as IndentDate, 
                h.INDENTNUMBER as IndentNumber,
                e.INDENTDETAILID as IndentDetailId, 
                h.COMBINEINDENTID as CombineIndentId,
                e.generateallocationid as GenerateAllocationId,
                isnull(a.PRODUCTIONDATE, stl.STOCKLEDGERDATE) as ProductionDate,
                isnull(a.PRODUCTIONID,stl.objectid) as ProductionId,
                isnull(a.PRODUCTIONNUMBER,stl.STOCKLEDGERNUMBER) as ProductionNumber,
                case when e.nestingplanid<>-1 then npitem.ITEMID else e.ITEMID end as ItemId,
                case when e.nestingplanid<>-1 then npitem.ITEMCODE  else c.ITEMCODE end as ItemCode,
                case when e.nestingplanid<>-1 then npitem.ITEMNAME  else c.ITEMNAME end as ItemName,
                case when e.nestingplanid<>-1 then npsku.SKUID  else e.SKUID  end as SKUId,
                case when e.nestingplanid<>-1 then npsku.SKUCODE   else d.SKUCODE end as SKUCode,
                case when e.nestingplanid<>-1 then npsku.SKUNAME   else d.SKUNAME end as SKUName,
                h.NATURE as LocationType,
                h.PROCESSID as ProcessId, 
                f.PROCESSCODE as ProcessCode, 
                f.PROCESSNAME as ProcessName,
                c.STOCKUOMID as UOMId, 
                g.UOMCODE as UOMCode, 
                g.UOMNAME as UOMName,  
                e.PLANNEDQUANTITY as PlannedQuantity,
                case when a.TYPE =0 then  
                case when e.nestingplanid<>-1 then packprod.PackQtyproduced else
                ( (ISNULL( b.PRODUCTIONQUANTITY,0)) - (ISNULL( b.EXCESSSHORTAGEQUANTITY,0))) end
                else 0  END as Produced ,
                isnull(stl.quantity,0) as Subcontractproduced,  
                (pe.planned-pe.produced-pe.closedquantity-pe.MMRECEIVED) as BalanceQuantity,
                case when a.TYPE =1 then  ISNULL( b.PRODUCTIONQUANTITY ,0) else 0 END as Reprocess ,    
                isnull(b.GOODQUANTITY,0) + isnull(stl.GOODQUANTITY ,0)  as Accepted,  
                isnull(b.REWORKQUANTITY,0)+isnull(stl.REWORKQUANTITY ,0) as Rework,
                isnull(b.REJECTEDQUANTITY,0)+isnull(stl.REJECTEDQUANTITY ,0)  as Rejected,
                b.OUTPUTWEIGHT as NetWeight,
                A.INCHARGEID as InchargeId,
                k.EMPLOYEECODE as InchargeCode,
                k.EMPLOYEENAME as InchargeName,
                isnull(A.WORKCENTERID, pb.PARTYBRANCHID )  as CenterId,
                isnull(I.Workcentercode,p.PARTYCODE)  as CenterCode,
                isnull(I.WorkCenterName,p.PARTYNAME)  as CenterName,
                e.RELEASESTATUS as ReleaseStatus,
                case when e.nestingplanid<>-1 then packprod.PackQtyaccepted else isnull(b.GOODQUANTITY,0)+isnull(stl.GOODQUANTITY,0)  end as AcceptedQuantity,  
                isnull(a.Remarks,tmmd.remarks) as Remarks,
                bom.BOMCODE as BOMCode, 
                bom.BOMNAME as BOMName, 
                pe.PROCESSSTARTDATE as StartDate,
                pe.PROCESSENDDATE as EndDate, 
                rout.ROUTINGCODE as RoutingCode, 
                pe.WIPSTOCK as WorkInProgress, 
                pe.AVAILABLETOWORK as AvailableToWork,
                case h.STATUS
				when 0 then 'Pending'
				when 1 then 'Active'
				when 2 then 'Deleted'
				when 3 then 'Amended'
				when 4 then 'Inactive'
				when 5 then 'Archived'
				end
				as Status
                from
                tindent h
                left outer join tindentdetail e on (h.INDENTID = e.INDENTID)
                left outer join TPOSTEDINDENTDETAIL pe on (e.INDENTDETAILID = pe.INDENTDETAILID)
                left outer join TPRODUCTIONDETAIL b on (b.INDENTDETAILID = e.INDENTDETAILID )
                left outer join TPRODUCTION a on (b.productionid = a.productionid)
                left outer join  (
                select
                PRODUCTIONDETAILID,
                sum(proditem.packquantity) as PackQtyproduced,
                sum(proditem.GOODQUANTITY) as PackQtyaccepted
                from
                TPRODUCTIONITEMS  proditem group by PRODUCTIONDETAILID
                ) packprod
                on (packprod.PRODUCTIONdetailID=b.PRODUCTIONdetailID)
                left outer join memployee k on (k.EMPLOYEEID = a.inchargeid)
                left outer join mworkcenter i on(A.Workcenterid=I.WorkcenterId)
                left outer join TMMDETAIL tmmd on (e.GENERATEALLOCATIONID = tmmd.GENERATEDALLOCATIONID )
                left outer join tstockledger stl on (tmmd.DOCUMENTDETAILID = stl.OBJECTDETAILID
                and stl.OBJECTDETAILTYPEID = -1899997854 and stl.STOCKPOSTTYPE in(0))
                left outer join MPARTYBRANCH pb on (stl.PARTYBRANCHID = pb.PARTYBRANCHID )
                left outer join mparty p on (pb.PARTYID=p.partyid)
                ,MITEM c, MSKU d, MPROCESS f, MUOM g
                ,TNESTINGPLAN np,
                MITEM npitem,
                MSKU npsku
                ,MALLOCATION ma,
                MBOM bom, 
                MROUTINGVERSIONDETAIL routdtl, 
                MROUTINGVERSION routver, 
                MROUTING rout 
                where 1=1
                and e.ITEMID =c.ITEMID  
                and e.SKUID =d.SKUID  
                and h.PROCESSID =f.PROCESSID
                and c.stockUOMID =g.UOMID  
                and np.NESTINGPLANID =e.NESTINGPLANID
                and npitem.ITEMID =np.SHEETITEMID
                and npsku.SKUID =np.SHEETSKUID
                and ma.ALLOCATIONID =e.ALLOCATIONID
                and isnull(tmmd.DOCUMENTDETAILID,-1) = isnull(stl.objectdetailid,-1)
                and bom.bomid=e.bomid
                and e.ROUTINGDETAILID=routdtl.ROUTINGDETAILID 
                and routdtl.ROUTINGVERSIONID=routver.ROUTINGVERSIONID 
                and routver.ROUTINGID=rout.ROUTINGID 
");

                // To apply General Criteria
                sql = ApplyGetCombindIndentWiseWOWithSCDetailReport(sql, CriteriaDTO, LoginDTO);

                // To apply UserCriteria 
                sql = ApplyGetCombindIndentWiseWOWithSCDetailReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Added only after both criteria passes so every filter stays in the WHERE clause.
                // The sort groups rows by combined indent, then indent, then production or ledger
                // date and number.
                sql.Append(@"order by h.COMBINEINDENTID, h.indentid, a.PRODUCTIONDATE, stl.STOCKLEDGERDATE,a.PRODUCTIONNUMBER
");

                // FirstNumber and MaxResult are passed straight to the data layer. Casting through
                // object compiles whatever the call's static return type is, and fails at run time
                // if the result is not this list type.
                List<TalraVia.DTO.Indent.CombindIndentWiseWOWithSCDetailReportDTO> CombindIndentWiseWOWithSCDetailReportDTO = (List<TalraVia.DTO.Indent.CombindIndentWiseWOWithSCDetailReportDTO>)(object)GenericDals.ExceuteSelectQuerySameSession<CombindIndentWiseWOWithSCDetailReportDTO>(sql.ToString(), LoginDTO, FirstNumber, MaxResult);


                // Commit runs only after the rows have been read, so a failed read reaches the
                // catch and rolls back instead.
                GenericDals.Commit();
                StringPoolClass.StringPool.Pool.Return(sql);
                return CombindIndentWiseWOWithSCDetailReportDTO;
            }
            catch (Exception Ex)
            {
                // The null check covers a failure inside the constructor, where there is no
                // instance to roll back.
                if (GenericDals != null)
                {
                    GenericDals.Rollback();
                }
                throw Ex;
            }
            finally
            {
                GenericDals = null;
            }
        }

        // Method to Apply Get Combined Indent Wise Work Order With Subcontract Detail Report
        public StringBuilder ApplyGetCombindIndentWiseWOWithSCDetailReport(StringBuilder Sb, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // A new helper is created per call and dropped in finally; it does the actual
            // appending of filter clauses.
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // A null criteria object leaves the query unchanged, which is how a caller with no
                // user criteria skips the second pass.
                if (CriteriaDTO != null)
                {
                    // Each pair maps a criteria key to the column it filters. Both period keys
                    // point at the indent date, and the item filter uses the item master column
                    // while the SKU filter uses the detail column.
                    string[,] Criteria ={
                                                          {"PeriodFromDate","h.IndentDate"},{"PeriodToDate","h.IndentDate"},
                                                          {"ItemId","c.ItemId"},{"SKUId","e.SKUId"},
                                                          {"IndentId","h.IndentId"},{"CombineIndentId","h.CombineIndentId"},
                                                          {"OUId","h.OUId"},{"ProcessId","h.ProcessId"}
                                                       };

                    // The builder returned by the helper replaces Sb, so the caller must keep the
                    // returned reference rather than its old one.
                    Sb = CommonFunctionDAL.ApplyCriteriaSb(Sb, Criteria, CriteriaDTO, LoginDTO);
                }

                return Sb;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }

        #endregion

        #region GetCombineIndentWiseReportDashBoard

        // Method to Get Combine Indent Wise Report Dashboard
        public String GetCombineIndentWiseReportDashBoard(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            // Declared before the try, together with the result list and helper, so catch and
            // finally can reach them.
            IGenericLazyLoadingFrameDAL GenericDals = null;
            List<CombineIndentWiseReportDashboardDTO> resultDTO = null;
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            // Starts empty, so a call with Count false and a Type other than 0 runs no query and
            // returns this initial value.
            String ResultSet = "";
            try
            {
                GenericDals = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Count true skips the database work and returns "0" instead of a row count; Type
                // 0 is the only report type handled.
                if (!Count)
                {
                    if (Type == 0)
                    {
                        // To Get the Indent wise Data
                        StringBuilder sql = StringPoolClass.StringPool.Pool.Get();
                        // Keeps only posted details whose release status is outside 4, 5 and 7,
                        // whose indent status is 0 or 1, and whose planned quantity is nonzero.
                        // The comma joins require matching item, SKU, process, work center, party
                        // branch, party and indent rows, so a detail missing any of them drops
                        // out. PendingOrderQuantity example: a detail that is not the last process
                        // with planned 100, produced 70 and MM received 10 adds 20; a last-process
                        // detail adds 0.
                        sql.Append(@"select
        a.combineindentid as CombineIndentId,
        IND.INDENTID as IndentId,
        a.INDENTNUMBER as IndentNumber,
        a.itemid as ItemId,
        b.itemcode as ItemCode,
        b.itemname as ItemName,
        a.skuid as SKUId,
        c.skucode as SKUCode,
        c.skuname as SKUName,
        a.processid as ProcessId,
        d.processcode as ProcessCode,
        d.processname as ProcessName,
        a.WORKCENTERID as CenterId,
        e.WORKCENTERCODE as CenterCode,
        e.WORKCENTERNAME as CenterName,
        a.PARTYBRANCHID as PartyBranchId,
        g.PARTYCODE as PartyCode,
        g.PARTYNAME as PartyName,
        a.ROUTINGDETAILSLNO as RoutingDetailSlNo,
        a.ROUTINGDETAILID as RoutingDetailId,
        sum(a.planned) PlannedQuantity,
        sum(a.produced) Produced,
        sum(a.MMRECEIVED ) MMReceived,
        sum(a.MMSENT  ) MMSent,
        sum(a.goodquantity) Accepted,
        sum(a.REJECTEDQUANTITY ) Rejected,
        sum(a.REWORKQUANTITY) Rework,
        sum(a.allotedgoodquantity) AllotedGoodQuantity,
        sum(a.allotedreworkquantity) AllotedReworkQuantity,
        max(a.wipstock) WorkInProgress,
        max(a.AVAILABLETOWORK ) AvailableToWork,
        max(a.CLOSEDQUANTITY) ClosedQuantity,
        sum(CASE WHEN A.ISLASTPROCESS=0 THEN A.planned - a.PRODUCED -a.mmreceived ELSE 0 END) PendingOrderQuantity,
		sum(ISNULL( h.Reprocess ,0)) as Reprocess


        from
        TPOSTEDINDENTDETAIL a
        left outer join (
        select
        pd.INDENTDETAILID,
        sum(case when pr.TYPE =1 then  ISNULL( pd.PRODUCTIONQUANTITY ,0) else 0 END) as Reprocess
        from
        TPRODUCTIONDETAIL pd
        inner join TPRODUCTION pr on (pd.productionid = pr.productionid)
        group by pd.INDENTDETAILID
        ) h on (h.INDENTDETAILID = a.INDENTDETAILID),
        mitem b,
        msku c,
        mprocess d,
        MWORKCENTER e,
        MPARTYbranch f,
        mparty g,
        TINDENT IND

        where
        1=1
        and a.itemid= b.itemid
        and a.skuid = c.skuid
        and a.PROCESSID = d.processid
        and a.WORKCENTERID = e.WORKCENTERID
        and a.PARTYBRANCHID = f.PARTYBRANCHID
        and f.PARTYID = g.PARTYID
        and a.INDENTID = IND.INDENTID
        and a.releasestatus not in (4,5,7)
        and ind.status in (0,1)
        and planned <>0
");

                        // To Apply Criteria
                        sql = ApplyGetCombindIndentWiseDashboardReport(sql, CriteriaDTO, LoginDTO);
                        // Same mapping applied a second time to the user's own criteria, after the
                        // caller's filters and before GROUP BY.
                        sql = ApplyGetCombindIndentWiseDashboardReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                        // The newline keeps the last filter condition from running into the GROUP
                        // BY keyword.
                        sql.Append(@"
");

                        // The grouping keys must list every non-aggregated column in the select
                        // list, so adding a selected column means adding it here too. ORDER BY
                        // IND.INDENTID returns groups by indent.
                        sql.Append(@"group by

        a.combineindentid ,IND.INDENTID,a.INDENTNUMBER ,
        a.itemid,b.itemcode,b.itemname,
        a.skuid,c.skucode,c.skuname,
        a.processid,d.processcode,d.processname,
        a.WORKCENTERID , e.WORKCENTERCODE ,e.WORKCENTERNAME ,
        a.PARTYBRANCHID ,g.PARTYCODE , g.PARTYNAME ,
        a.ROUTINGDETAILSLNO ,a.ROUTINGDETAILID ORDER BY IND.INDENTID
");

                        // Work in progress, available to work and closed quantity use max rather
                        // than sum. Reprocess is totalled per posted detail before the join, so
                        // each posted detail row is counted once.
                        resultDTO = (List<TalraVia.DTO.Indent.CombineIndentWiseReportDashboardDTO>)(object)GenericDals.ExceuteSelectQuerySameSession<CombineIndentWiseReportDashboardDTO>(sql.ToString(), LoginDTO, FirstNumber, MaxResult);
                        // The data layer is committed before serialising, so the JSON step does
                        // not run inside the open transaction.
                        GenericDals.Commit();
                        // The rows are serialised here, so callers receive text rather than the
                        // DTO list.
                        ResultSet = CommonFunctionDAL.SerializeJosn(resultDTO);
                        StringPoolClass.StringPool.Pool.Return(sql);
                    }
                }

                else
                {
                    // Placeholder count result; no count query runs on this path.
                    ResultSet = "0";
                }

                return ResultSet;
            }
            catch (Exception Ex)
            {
                // As in the detail report, rollback happens only when the data layer was created
                // before the failure.
                if (GenericDals != null)
                {
                    GenericDals.Rollback();
                }
                throw Ex;
            }
            finally
            {
                // Clearing the locals in finally runs on both the return path and the rethrow
                // path.
                GenericDals = null;
                resultDTO = null;
                CommonFunctionDAL = null;

            }
        }

        // Method to Apply Get Combined Indent Wise Dashboard Report
        public StringBuilder ApplyGetCombindIndentWiseDashboardReport(StringBuilder Sb, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // A new helper per call, as in the detail report's criteria method.
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // A null criteria object returns the builder untouched.
                if (CriteriaDTO != null)
                {
                    // Only the combined indent filter is recognised for the dashboard, mapped to
                    // the posted-detail column rather than the indent table.
                    string[,] Criteria ={
                                                          {"CombineIndentId","a.CombineIndentId"}
                                                       };

                    // The helper's returned builder replaces Sb and is what the dashboard keeps
                    // using.
                    Sb = CommonFunctionDAL.ApplyCriteriaSb(Sb, Criteria, CriteriaDTO, LoginDTO);
                }
                return Sb;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }

        }
        #endregion

        #region GetSelectListIndentReferenceNumber

        // Method to Get Select List of Indent Reference Numbers
        public List<IndentRefNumberPicklistDTO> GetSelectListIndentReferenceNumber(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDals = null;
            try
            {
                // Created inside the try so the catch can roll back when the query fails after
                // construction.
                GenericDals = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string sql = "";
                // DISTINCT works on the number and date pair, so one reference number used with
                // two different dates yields two rows. Indents with an empty reference number are
                // left out.
                sql = @"SELECT DISTINCT
            A.ReferenceNumber as ReferenceNumber,
            A.ReferenceDate as ReferenceDate
            FROM TINDENT A
            WHERE A.REFERENCENUMBER<>''
";
                // Unlike the other reports this uses ExceuteSelectQuery rather than the
                // same-session variant, passes -1 for both paging arguments, and applies neither
                // the caller's nor the user's criteria.
                List<IndentRefNumberPicklistDTO> IndentRefNumberPicklist = (List<IndentRefNumberPicklistDTO>)(object)GenericDals.ExceuteSelectQuery<IndentRefNumberPicklistDTO>(sql, LoginDTO, -1, -1);
                // Committed after the read as in the other methods, so a failed read leads to
                // rollback rather than commit.
                GenericDals.Commit();
                return IndentRefNumberPicklist;
            }
            catch (Exception Ex)
            {
                if (GenericDals != null)
                {
                    // Rollback is reached only when the constructor succeeded and a later step
                    // threw.
                    GenericDals.Rollback();
                }
                throw Ex;
            }
            finally
            {
                // Clears the local on every exit; no pooled builder is used here because the query
                // is a plain string.
                GenericDals = null;
            }
        }
        #endregion
    }
}
