/*
 * Builds a planning report for one organisation unit and period end date, and returns it as a JSON
 * string. Filter values are read from the first criteria section. Three temporary tables are then
 * built in order on one database session: #worksr holds pending allocation rows, #workdatewise
 * sums them per day, and #workitemstatus rolls stock forward day by day. A final select joins
 * these tables to master data and maps the rows to PlanningDetailSummaryReportDTO. The "type"
 * value chooses between two sets of SQL, and "isreportorscreen" chooses between detail rows and
 * totals per item.
 */
using TalraVia.DTO.MRPRun;
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.CustomCode.MRPRun
{
    public partial class MRPRunDAL : IMRPRunDAL
    {

        /// <summary>
        /// Reads every filter from CriteriaDTO.SectionCriteriaList[0]. LoginDTO supplies the
        /// session, and its UserCriteriaDTO adds a second set of filters to the later queries. The
        /// result is the serialized DTO list.
        /// </summary>
        public string GetPlanningDetailSummaryReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Converts epoch values, replaces named placeholders in the SQL text and serializes
            // the result.
            ICommonFunctionFrameDAL cFDAL = new CommonFunctionFrameDAL();
            // The same instance runs each statement that creates or reads the # temporary tables.
            // SQL Server drops a temporary table when its session ends, so every later step needs
            // this one object.
            IGenericLazyLoadingFrameDAL genericLazyLoadingFrameDAL = null;
            try
            {
                string selectSQLQuery = "";
                string ouId = "";
                string toDate = "";
                int scheduleReceipt = 0;
                int Demand = 0;
                int isReportOrScreen = 0;
                string Type = "0";
                string itemid = "-1";
                // A null criteria object and an empty section list each stop the call with a
                // NotFoundException before any SQL runs.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0179);
                }


                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0078);
                }
                // Only the first section is scanned. Field names are compared in lower case, so
                // "OUID" and "ouid" both match. If a name appears twice, the later value replaces
                // the earlier one.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                    {
                        // Convert.ToString turns a null value into an empty string, so a missing
                        // OU value reaches the SQL as an empty string, not as null.
                        ouId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        // The value is taken as epoch time and turned into a date by FromEpoch. It
                        // is then formatted as "yyyy/MM/dd" and later fills the ':todate'
                        // placeholder in a quoted SQL date comparison.
                        toDate = cFDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "schedulereceipt")
                    {
                        // Convert.ToInt32 throws a FormatException on text that is not a number.
                        // The same holds for the demand and report/screen flags below.
                        scheduleReceipt = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "demanddetails")
                    {
                        Demand = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "isreportorscreen")
                    {
                        // 0, the default, returns one row per pending document. Any other value
                        // gives totals per item and SKU in the non-"1" branch, and no final query
                        // in the "1" branch.
                        isReportOrScreen = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "type")
                    {
                        // Kept as a string. Only the exact text "1" picks the wider category set
                        // below; the default "0" and any other value go to the else branch.
                        Type = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemid")
                    {
                        // Defaults to "-1" when no itemid attribute is sent, so it passes the
                        // check below. If the attribute is sent with a null value,
                        // Convert.ToString makes it "", and the check throws "Pass Item".
                        itemid = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }

                // The period end date is required, because every #worksr query filters on
                // ':todate'.
                if (toDate == "")
                {
                    throw new NotFoundException("Pass date");
                }
                if (itemid == "" || itemid == null)
                {
                    throw new NotFoundException("Pass Item");
                }

                if (scheduleReceipt == 0)
                {
                    selectSQLQuery += "and a.SRorProcess in ('Vendor')\r\n";
                }
                else if (scheduleReceipt == 1)
                {
                    selectSQLQuery += "and a.SRorProcess in ('Inprocess')  \r\n";
                }
                else if (scheduleReceipt == 2)
                {
                    selectSQLQuery += "and a.SRorProcess in ('Work Order')  \r\n";
                }

                if (Demand == 0)
                {
                    selectSQLQuery += "and a.SRorProcess in ('Demand') \r\n";
                }
                else
                {
                    selectSQLQuery += "and a.SRorProcess in ('WODemand') \r\n";
                }
                // Placeholder names and their values are paired by index: "ouid" with ouId,
                // "todate" with toDate, and "type" with Type.
                string[] field = new string[] { "ouid", "todate", "type" };
                object[] values = new object[] { ouId, toDate, Type };
                // Starts empty. If no branch fills it, an empty JSON list is returned.
                IList<PlanningDetailSummaryReportDTO> PlanningDetailSummamryReportDTOList = new List<PlanningDetailSummaryReportDTO>();
                // The "1" branch labels allocation rows with nine categories and keeps MinIns,
                // Ins, Inward and Stock as their own columns. The else branch puts several of
                // those classes under 'Process' and has no Stock category.
                if (Type == "1")
                {

                    genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                    // Creates #worksr. Each pending allocation row is labelled SRorProcess by its
                    // transaction class. Its date is the schedule date, or the pending date when
                    // no schedule row exists, and dates already past are moved to today.
                    // SchedulePending is the cumulative schedule minus the quantity already
                    // consumed (Quantity - PendingQuantity), kept between 0 and the schedule
                    // quantity. Example: Quantity 100 and PendingQuantity 40 mean 60 is consumed.
                    // CUM_Schedule 80 gives 20, CUM_Schedule 50 gives 0, and CUM_Schedule 150
                    // gives 90, capped at a ScheduleQuantity of 50. Only rows dated on or before
                    // the period end are kept.
                    selectSQLQuery = "SELECT\r\na.ouid,\r\na.itemid,\r\na.skuid,\r\na.documentdate,\r\na.Documentnumber,\r\na.referencenumber,\r\na.referencedate,\r\na.partybranchid,\r\na.workcenterid,\r\ncase when c.biztransactionclassid IN (-1499999975,-1399999945,-1399999908) then  'Vendor' \r\nwhen (c.biztransactionclassid IN (-1399999916) and (a.outputtype=1)) then 'Work Order'\r\nwhen c.biztransactionclassid IN (-1399999941)then  'Process' \r\nwhen c.biztransactionclassid IN (-1799999918)then  'MinIns' \r\nwhen c.biztransactionclassid IN (-1799999910)then  'Ins' \r\nwhen c.biztransactionclassid IN (-1499999974)then  'Inward' \r\nwhen c.biztransactionclassid IN (-1399999838)then  'Stock' \r\nwhen (c.BIZTRANSACTIONCLASSID in(-1799999905))   then  'Demand' \r\nwhen (c.biztransactionclassid IN (-1399999916) and (a.outputtype=0))   then  'WODemand'\r\nend SRorProcess,\r\ncase when\r\nCASE  WHEN S.ScheduleDate IS NULL THEN a.PendingDate ELSE s.ScheduleDate   END  <= getdate() then cast( GETDATE() AS DATE) \r\nelse CASE  WHEN S.ScheduleDate IS NULL THEN a.PendingDate ELSE s.ScheduleDate   END\r\nend    ScheduleDate,\r\nCASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END  ScheduleQuantity,\r\n(CASE WHEN ( ( s.CUM_Schedule -  ( a.Quantity - b.PendingQuantity )  ) <= 0 ) THEN 0\r\nWHEN ( ( CUM_Schedule   -  ( a.Quantity - b.PendingQuantity )  ) <=  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END  ) THEN ( CUM_Schedule -  ( a.Quantity - b.PendingQuantity )  )\r\nELSE  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END\r\nEND) SchedulePending\r\ninto\r\n#worksr\r\nFROM\r\nvwallocation a\r\nLEFT OUTER JOIN vMMSCHEDULE S ON (A.objectid = S.DOCUMENTDETAILID  AND a.objecttypeid = -1899997854 ),\r\ntpendingallocation b,\r\nmbiztransactiontype c\r\nWHERE\r\na.allocationid = b.allotedallocationid\r\nAND a.AllocationNature IN ( 1 )\r\nAND a.ALLOCATIONTYPE IN ( 0 )\r\nAND a.biztransactiontypeid = c.biztransactiontypeid\r\nAND (((a.OutputType = 1) and (c.biztransactionclassid IN (-1499999975,-1399999916,-1799999919,-1399999945,-1399999908))) \r\nor\r\n((a.OutputType = 1) and (c.biztransactionclassid IN  (-1799999918,-1799999910,-1499999974,-1399999941,-1399999838)))\r\nor\r\n((a.OutputType = 1) and (c.BIZTRANSACTIONCLASSID in(-1799999905,-1799999920 )))\r\nor\r\n((a.OutputType = 0) and (c.BIZTRANSACTIONCLASSID in( -1399999916))))\r\nAND c.INCLUDEFORPLANNING = 0\r\nAND a.OutputType = 1\r\nand CASE  WHEN S.ScheduleDate IS NULL THEN a.PendingDate ELSE s.ScheduleDate   END   <= ':todate' \r\nAND a.ouid = a.ouid \r\n";
                    // Extra filters from the criteria are appended to the WHERE text before the
                    // placeholders are replaced, so placeholders in the appended text are replaced
                    // too.
                    selectSQLQuery = ApplyPlanningInsertDetail1(selectSQLQuery, CriteriaDTO, LoginDTO);
                    selectSQLQuery = cFDAL.ChangedByNamedParam(selectSQLQuery, field, values);
                    // Runs with no result set. Its only effect is creating #worksr in this session
                    // for the next statements.
                    genericLazyLoadingFrameDAL.ExceuteQuery(selectSQLQuery, LoginDTO, null);

                    // Creates #workdatewise with one row per OU, item, SKU and day, and one summed
                    // column per SRorProcess label. The query starts from MITEMOU with a left
                    // join, so an item-OU pair with no pending rows still gets a row: its SKU is
                    // -1, its date is today, and all sums are 0.
                    selectSQLQuery = "SELECT\r\nitemou.ouid,\r\nitemou.itemid,\r\nisnull(a.skuid,-1) as SKUID,\r\nisnull (a.ScheduleDate,CAST(getdate() as DATE))ScheduleDate ,\r\nsum(case a.SRorProcess  when 'Demand' then  a.SchedulePending else 0 end) Demand,\r\nsum(case a.SRorProcess  when 'WODemand' then  a.SchedulePending else 0 end) WODemand,\r\nsum(case a.SRorProcess  when 'Vendor' then  a.SchedulePending else 0 end) Vendor,\r\nsum(case a.SRorProcess  when 'Process' then  a.SchedulePending else 0 end) Inprocess,\r\nsum(case a.SRorProcess  when 'MinIns' then  a.SchedulePending else 0 end) MinIns,\r\nsum(case a.SRorProcess  when 'Ins' then  a.SchedulePending else 0 end) Ins,\r\nsum(case a.SRorProcess  when 'Inward' then  a.SchedulePending else 0 end) Inward,\r\nsum(case a.SRorProcess  when 'Stock' then  a.SchedulePending else 0 end) Stock,\r\nsum(case a.SRorProcess  when 'Work Order' then  a.SchedulePending else 0 end) WorkOrder\r\ninto\r\n#workdatewise\r\nFROM \r\nMITEMOU itemou\r\nleft outer join  #worksr a on(itemou.ITEMID=a.itemid and  itemou.OUID=a.ouid )\r\nwhere  1=1 \r\n--- and itemou.ouid in ()--filer\r\n";
                    selectSQLQuery = cFDAL.ChangedByNamedParam(selectSQLQuery, field, values);

                    // Two sets of filters are applied here: first the request criteria, then the
                    // user's own criteria from LoginDTO.
                    selectSQLQuery = ApplyPlanningDetailSummary2(selectSQLQuery, CriteriaDTO, LoginDTO);
                    selectSQLQuery = ApplyPlanningDetailSummary2(selectSQLQuery, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Added after the filter calls so that their conditions stay in the WHERE
                    // clause before GROUP BY. The grouping keys match the non-aggregated select
                    // columns.
                    selectSQLQuery += "group by\r\nitemou.ouid,\r\nitemou.itemid,\r\na.skuid,\r\na.ScheduleDate\r\n";

                    genericLazyLoadingFrameDAL.ExceuteQuery(selectSQLQuery, LoginDTO, null);

                    // The "1" branch only builds a final result for isReportOrScreen 0. For any
                    // other value, an empty list is returned after the two temporary tables are
                    // built.
                    if (isReportOrScreen == 0)
                    {
                        // The recursive CTE starts from today's row. SOH is the current stock, and
                        // PSOH = SOH + Vendor + Inprocess + WorkOrder - Demand - WODemand. Each
                        // step adds one day, uses the previous PSOH as its SOH, and continues only
                        // where #workdatewise has a row for exactly that next date, so the chain
                        // stops at the first day with no row. Example: SOH 100, Vendor 30, Demand
                        // 50 gives PSOH 80; the next day with Demand 20 gives 60. If any summed
                        // column is NULL, PSOH is NULL too. The final select joins each day's
                        // stock back to its #worksr documents and names. DENSE_RANK over ItemId
                        // gives every row of the same item the same SLNO.
                        selectSQLQuery = ";WITH RSchedule_cte AS \r\n( \r\nSELECT \r\no.ouid, \r\nio.itemid, \r\ns.skuid, \r\nisnull(a.ScheduleDate,getdate()) scheduledate, \r\nisnull((st.quantity),0) as soh, \r\na.demand, \r\na.wodemand, \r\na.vendor, \r\na.inprocess, \r\na.MinIns,\r\na.Ins,\r\na.Inward,\r\na.Stock,\r\na.workorder, \r\nisnull(st.quantity,0)   +( a.Vendor+a.inProcess+a.Workorder) - (a.Demand+a.WODemand) PSOH \r\nFROM \r\nmorganizationunit o \r\nleft outer join mitemou io on (o.ouid=io.ouid) \r\nleft outer join vsku s on (io.itemid=s.itemid) \r\nleft outer join vstockposition  st on (s.itemid=st.itemid and s.skuid=st.skuid and io.ouid=st.ouid) \r\nleft outer join #workdatewise a on (s.itemid=A.itemid and s.skuid=a.skuid AND io.ouid=A.ouid and a.scheduledate=cast( GETDATE() AS DATE)) \r\nAND o.ouid = o.ouid   \r\nand io.itemid = io.itemid  \r\nunion all \r\nSELECT \r\np.ouid, \r\np.itemid, \r\np.skuid,  \r\np.scheduledate+1, \r\np.Psoh as soh, \r\na.demand, \r\na.wodemand, \r\na.vendor, \r\na.inprocess, \r\na.MinIns,\r\na.Ins,\r\na.Inward,\r\na.Stock,\r\na.workorder, \r\np.Psoh   +( a.Vendor+a.inProcess+a.Workorder) - (a.Demand+a.WODemand) PSOH \r\nFROM \r\nRSchedule_cte p, \r\n#workdatewise a \r\nwhere \r\np.itemid=A.itemid and p.skuid=a.skuid AND p.ouid=A.ouid and (p.scheduledate+1) = a.scheduledate) \r\nselect * into #workitemstatus \r\nfrom \r\nRschedule_cte  \r\nselect \r\nDENSE_RANK() over(   order by a.ItemId) as SLNO, \r\nb.OuId, \r\no.OrganizationUnitCode, \r\no.OrganizationUnitName, \r\nb.ItemId,   \r\nb.SkuId,  \r\ni.ItemCode,  \r\ni.ItemName,     \r\np.PartyId,  \r\np.PartyCode,  \r\np.PartyName,  \r\nsk.SkuCode,  \r\nsk.SkuName,  \r\nio.IsMakeorBuy, \r\na.WorkCenterId, \r\nw.WorkCenterCode, \r\nw.WorkCenterName, \r\ne.EmployeeId, \r\ne.EmployeeCode, \r\ne.EmployeeName, \r\na.DocumentDate, \r\na.DocumentNumber,  \r\na.ScheduleDate,   \r\nb.SOH, \r\n(case a.SRorProcess  when 'Demand' then  a.SchedulePending else 0 end) Demand,  \r\n(case a.SRorProcess  when 'WODemand' then  a.SchedulePending else 0 end) WODemand, \r\n(case a.SRorProcess  when 'Vendor' then  a.SchedulePending else 0 end) Vendor,  \r\n(case a.SRorProcess  when 'Process' then  a.SchedulePending else 0 end) Inprocess,  \r\n(case a.SRorProcess  when 'MinIns' then  a.SchedulePending else 0 end) MinIns,  \r\n(case a.SRorProcess  when 'Ins' then  a.SchedulePending else 0 end) Ins,  \r\n(case a.SRorProcess  when 'Inward' then  a.SchedulePending else 0 end) Inward,  \r\n(case a.SRorProcess  when 'Stock' then  a.SchedulePending else 0 end) Stock,  \r\n(case a.SRorProcess  when 'Work Order' then  a.SchedulePending else 0 end) WorkOrder, \r\nb.PSOH AS PSOH \r\nfrom \r\n#workitemstatus b \r\nleft outer join  \r\n#worksr  a on(a.itemid=b.itemid and a.skuid=b.skuid and a.ouid=b.ouid and a.scheduledate=b.scheduledate) \r\nleft outer join  morganizationunit o on(o.ouid=b.ouid ) \r\nleft outer join  mitem i on( b.itemid=i.itemid  ) \r\nleft outer join  msku sk on( b.skuid=sk.skuid) \r\nleft outer join  mitemou io on(io.ouid=b.ouid and a.itemid=io.itemid  ) \r\nleft outer join  mpartybranch pb on(a.partybranchid=pb.partybranchid   ) \r\nleft outer join  mparty p on( pb.partyid=p.partyid  ) \r\nleft outer join  mworkcenter w on( a.workcenterid=w.workcenterid  ) \r\nleft outer join  memployee e on(  io.PROCUREMENTINCHARGEID=e.employeeid  ) \r\nwhere \r\n1=1 \r\n--and  b.ouid=-1500000000 \r\n--and  b.itemid=-1899999998 \r\n";
                        selectSQLQuery = cFDAL.ChangedByNamedParam(selectSQLQuery, field, values);
                        selectSQLQuery = ApplyPlanningDetailSummary3(selectSQLQuery, CriteriaDTO, LoginDTO);
                        selectSQLQuery = ApplyPlanningDetailSummary3(selectSQLQuery, LoginDTO.UserCriteriaDTO, LoginDTO);
                        selectSQLQuery += "order by a.documentnumber,a.skuid\r\n";

                        // Must run on the same session as the two ExceuteQuery calls, since it
                        // reads #worksr and #workdatewise.
                        PlanningDetailSummamryReportDTOList = genericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<PlanningDetailSummaryReportDTO>(selectSQLQuery, LoginDTO, -1, -1, null);

                        // Sets ToBeCorrect on each row after loading, because the SQL does not
                        // return it.
                        for (int i = 0; i < PlanningDetailSummamryReportDTOList.Count; i++)
                        {
                            if (PlanningDetailSummamryReportDTOList[i].Stock == 0)
                            {
                                PlanningDetailSummamryReportDTOList[i].ToBeCorrect = 0;
                            }
                            else
                            {
                                // Stock minus Inward and Ins. Example: Stock 50, Inward 20, Ins 5
                                // gives 25. A row with Stock 0 gets 0, even when Inward or Ins is
                                // not zero.
                                PlanningDetailSummamryReportDTOList[i].ToBeCorrect = PlanningDetailSummamryReportDTOList[i].Stock - (PlanningDetailSummamryReportDTOList[i].Inward + PlanningDetailSummamryReportDTOList[i].Ins);
                            }
                        }

                    }

                }
                else
                {
                   
                    // The else branch follows the same three-stage order as the "1" branch:
                    // #worksr, then #workdatewise, then the final select.
                    genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                    // Same as the "1" query, except that the MinIns, Ins, Inward and in-process
                    // class ids all map to 'Process', and the stock class is neither labelled nor
                    // selected.
                    selectSQLQuery = "SELECT\r\na.ouid,\r\na.itemid,\r\na.skuid,\r\na.documentdate,\r\na.Documentnumber,\r\na.referencenumber,\r\na.referencedate,\r\na.partybranchid,\r\na.workcenterid,\r\ncase when c.biztransactionclassid IN (-1499999975,-1399999945,-1399999908) then  'Vendor' \r\nwhen (c.biztransactionclassid IN (-1399999916) and (a.outputtype=1)) then 'Work Order'\r\nwhen c.biztransactionclassid IN (-1799999918,-1799999910,-1499999974,-1399999941)then  'Process' \r\nwhen (c.BIZTRANSACTIONCLASSID in(-1799999905))   then  'Demand' \r\nwhen (c.biztransactionclassid IN (-1399999916) and (a.outputtype=0))   then  'WODemand'\r\nend SRorProcess,\r\ncase when\r\nCASE  WHEN S.ScheduleDate IS NULL THEN a.PendingDate ELSE s.ScheduleDate   END  <= getdate() then cast( GETDATE() AS DATE) \r\nelse CASE  WHEN S.ScheduleDate IS NULL THEN a.PendingDate ELSE s.ScheduleDate   END\r\nend    ScheduleDate,\r\nCASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END  ScheduleQuantity,\r\n(CASE WHEN ( ( s.CUM_Schedule -  ( a.Quantity - b.PendingQuantity )  ) <= 0 ) THEN 0\r\nWHEN ( ( CUM_Schedule   -  ( a.Quantity - b.PendingQuantity )  ) <=  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END  ) THEN ( CUM_Schedule -  ( a.Quantity - b.PendingQuantity )  )\r\nELSE  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END\r\nEND) SchedulePending\r\ninto\r\n#worksr\r\nFROM\r\nvwallocation a\r\nLEFT OUTER JOIN vMMSCHEDULE S ON (A.objectid = S.DOCUMENTDETAILID  AND a.objecttypeid = -1899997854 ),\r\ntpendingallocation b,\r\nmbiztransactiontype c\r\nWHERE\r\na.allocationid = b.allotedallocationid\r\nAND a.AllocationNature IN ( 1 )\r\nAND a.ALLOCATIONTYPE IN ( 0 )\r\nAND a.biztransactiontypeid = c.biztransactiontypeid\r\nAND (((a.OutputType = 1) and (c.biztransactionclassid IN (-1499999975,-1399999916,-1799999919,-1399999945,-1399999908))) \r\nor\r\n((a.OutputType = 1) and (c.biztransactionclassid IN  (-1799999918,-1799999910,-1499999974,-1399999941)))\r\nor\r\n((a.OutputType = 1) and (c.BIZTRANSACTIONCLASSID in(-1799999905,-1799999920 )))\r\nor\r\n((a.OutputType = 0) and (c.BIZTRANSACTIONCLASSID in( -1399999916))))\r\nAND c.INCLUDEFORPLANNING = 0\r\nAND a.OutputType = 1\r\nand CASE  WHEN S.ScheduleDate IS NULL THEN a.PendingDate ELSE s.ScheduleDate   END   <= ':todate' \r\nAND a.ouid = a.ouid \r\n";
                    selectSQLQuery = ApplyPlanningInsertDetail1(selectSQLQuery, CriteriaDTO, LoginDTO);
                    selectSQLQuery = cFDAL.ChangedByNamedParam(selectSQLQuery, field, values);
                    genericLazyLoadingFrameDAL.ExceuteQuery(selectSQLQuery, LoginDTO, null);

                    // Sums only Demand, WODemand, Vendor, Inprocess and WorkOrder, because this
                    // branch's #worksr has no other labels.
                    selectSQLQuery = "SELECT\r\nitemou.ouid,\r\nitemou.itemid,\r\nisnull(a.skuid,-1) as SKUID,\r\nisnull (a.ScheduleDate,CAST(getdate() as DATE))ScheduleDate ,\r\nsum(case a.SRorProcess  when 'Demand' then  a.SchedulePending else 0 end) Demand,\r\nsum(case a.SRorProcess  when 'WODemand' then  a.SchedulePending else 0 end) WODemand,\r\nsum(case a.SRorProcess  when 'Vendor' then  a.SchedulePending else 0 end) Vendor,\r\nsum(case a.SRorProcess  when 'Process' then  a.SchedulePending else 0 end) Inprocess,\r\nsum(case a.SRorProcess  when 'Work Order' then  a.SchedulePending else 0 end) WorkOrder\r\ninto\r\n#workdatewise\r\nFROM \r\nMITEMOU itemou\r\nleft outer join  #worksr a on(itemou.ITEMID=a.itemid and  itemou.OUID=a.ouid )\r\nwhere  1=1 \r\n-- itemou.ItemId IN(-1899999998) \r\n--- and itemou.ouid in ()--filer\r\n";
                    selectSQLQuery = cFDAL.ChangedByNamedParam(selectSQLQuery, field, values);

                    selectSQLQuery = ApplyPlanningDetailSummary2(selectSQLQuery, CriteriaDTO, LoginDTO);
                    selectSQLQuery = ApplyPlanningDetailSummary2(selectSQLQuery, LoginDTO.UserCriteriaDTO, LoginDTO);
                    selectSQLQuery += "group by\r\nitemou.ouid,\r\nitemou.itemid,\r\na.skuid,\r\na.ScheduleDate\r\n";

                    genericLazyLoadingFrameDAL.ExceuteQuery(selectSQLQuery, LoginDTO, null);

                    // Both paths below first build #workitemstatus with the day-by-day CTE. They
                    // differ only in the final select.
                    if (isReportOrScreen == 0)
                    {
                        // Detail result: the same roll-forward and joins as the "1" branch,
                        // without the MinIns, Ins, Inward and Stock columns. IsMakeorBuyName is
                        // 'M' when IsMakeorBuy is 0, and 'B' for any other value, including NULL
                        // from an unmatched join.
                        selectSQLQuery = ";WITH RSchedule_cte AS \r\n( \r\nSELECT \r\no.ouid, \r\nio.itemid, \r\ns.skuid, \r\nisnull(a.ScheduleDate,getdate()) scheduledate, \r\nisnull((st.quantity),0) as soh, \r\na.demand, \r\na.wodemand, \r\na.vendor, \r\na.inprocess, \r\na.workorder, \r\nisnull(st.quantity,0)   +( a.Vendor+a.inProcess+a.Workorder) - (a.Demand+a.WODemand) PSOH \r\nFROM \r\nmorganizationunit o \r\nleft outer join mitemou io on (o.ouid=io.ouid) \r\nleft outer join vsku s on (io.itemid=s.itemid) \r\nleft outer join vstockposition  st on (s.itemid=st.itemid and s.skuid=st.skuid and io.ouid=st.ouid) \r\nleft outer join #workdatewise a on (s.itemid=A.itemid and s.skuid=a.skuid AND io.ouid=A.ouid and a.scheduledate=cast( GETDATE() AS DATE)) \r\nunion all \r\nSELECT \r\np.ouid, \r\np.itemid, \r\np.skuid,  \r\np.scheduledate+1, \r\np.Psoh as soh, \r\na.demand, \r\na.wodemand, \r\na.vendor, \r\na.inprocess, \r\na.workorder, \r\np.Psoh   +( a.Vendor+a.inProcess+a.Workorder) - (a.Demand+a.WODemand) PSOH \r\nFROM \r\nRSchedule_cte p, \r\n#workdatewise a \r\nwhere \r\np.itemid=A.itemid and p.skuid=a.skuid AND p.ouid=A.ouid and (p.scheduledate+1) = a.scheduledate) \r\nselect * into #workitemstatus \r\nfrom \r\nRschedule_cte  \r\nselect \r\nDENSE_RANK() over(   order by a.ItemId) as SLNO, \r\nb.OuId, \r\no.OrganizationUnitCode, \r\no.OrganizationUnitName, \r\nb.ItemId,   \r\nb.SkuId,  \r\ni.ItemCode,  \r\ni.ItemName,     \r\np.PartyId,  \r\np.PartyCode,  \r\np.PartyName,  \r\nsk.SkuCode,  \r\nsk.SkuName,  \r\nio.IsMakeorBuy, \r\na.WorkCenterId, \r\nw.WorkCenterCode, \r\nw.WorkCenterName, \r\ne.EmployeeId, \r\ne.EmployeeCode, \r\ne.EmployeeName, \r\na.DocumentDate, \r\na.DocumentNumber,  \r\na.ScheduleDate,   \r\nb.SOH, \r\n(case a.SRorProcess  when 'Demand' then  a.SchedulePending else 0 end) Demand,  \r\n(case a.SRorProcess  when 'WODemand' then  a.SchedulePending else 0 end) WODemand, \r\n(case a.SRorProcess  when 'Vendor' then  a.SchedulePending else 0 end) Vendor,  \r\n(case a.SRorProcess  when 'Process' then  a.SchedulePending else 0 end) Inprocess,  \r\n(case a.SRorProcess  when 'Work Order' then  a.SchedulePending else 0 end) WorkOrder, \r\nb.PSOH AS PSOH ,\r\ncase when io.IsMakeorBuy=0 then 'M' else 'B' end as IsMakeorBuyName\r\nfrom \r\n#workitemstatus b \r\nleft outer join  \r\n#worksr  a on(a.itemid=b.itemid and a.skuid=b.skuid and a.ouid=b.ouid and a.scheduledate=b.scheduledate) \r\nleft outer join  morganizationunit o on(o.ouid=b.ouid ) \r\nleft outer join  mitem i on( b.itemid=i.itemid  ) \r\nleft outer join  msku sk on( b.skuid=sk.skuid) \r\nleft outer join  mitemou io on(io.ouid=b.ouid and a.itemid=io.itemid  ) \r\nleft outer join  mpartybranch pb on(a.partybranchid=pb.partybranchid   ) \r\nleft outer join  mparty p on( pb.partyid=p.partyid  ) \r\nleft outer join  mworkcenter w on( a.workcenterid=w.workcenterid  ) \r\nleft outer join  memployee e on(  io.PROCUREMENTINCHARGEID=e.employeeid  ) \r\nwhere \r\n1=1 \r\n--and  b.ouid=-1500000000 \r\n--and  b.itemid=-1899999998 \r\n";
                        selectSQLQuery = cFDAL.ChangedByNamedParam(selectSQLQuery, field, values);
                        selectSQLQuery = ApplyPlanningDetailSummary3(selectSQLQuery, CriteriaDTO, LoginDTO);
                        selectSQLQuery = ApplyPlanningDetailSummary3(selectSQLQuery, LoginDTO.UserCriteriaDTO, LoginDTO);
                        selectSQLQuery += "order by a.documentnumber,a.skuid\r\n";

                        // ToBeCorrect is not computed on this path.
                        PlanningDetailSummamryReportDTOList = genericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<PlanningDetailSummaryReportDTO>(selectSQLQuery, LoginDTO, -1, -1, null);
                    }
                    else
                    {
                        // Totals result: the CTE's first day is limited to ':itemid' inside the
                        // join condition. The output has one row per OU, item and SKU: the
                        // category columns are summed over every day, and SOH and PSOH are the
                        // largest values found across the days.
                        selectSQLQuery = ";WITH RSchedule_cte AS \r\n( \r\nSELECT \r\no.ouid, \r\nio.itemid, \r\ns.skuid, \r\nisnull(a.ScheduleDate,getdate()) scheduledate, \r\nisnull((st.quantity),0) as soh, \r\na.demand, \r\na.wodemand, \r\na.vendor, \r\na.inprocess, \r\na.workorder, \r\nisnull(st.quantity,0)   +( a.Vendor+a.inProcess+a.Workorder) - (a.Demand+a.WODemand) PSOH \r\nFROM \r\nmorganizationunit o \r\nleft outer join mitemou io on (o.ouid=io.ouid) \r\nleft outer join vsku s on (io.itemid=s.itemid) \r\nleft outer join vstockposition  st on (s.itemid=st.itemid and s.skuid=st.skuid and io.ouid=st.ouid) \r\nleft outer join #workdatewise a on (s.itemid=A.itemid and s.skuid=a.skuid AND io.ouid=A.ouid and a.scheduledate=cast( GETDATE() AS DATE)) \r\n--AND o.ouid = o.ouid   \r\n--and io.itemid = io.itemid  \r\nand io.itemid=:itemid\r\nunion all \r\nSELECT \r\np.ouid, \r\np.itemid, \r\np.skuid,  \r\np.scheduledate+1, \r\np.Psoh as soh, \r\na.demand, \r\na.wodemand, \r\na.vendor, \r\na.inprocess, \r\na.workorder, \r\np.Psoh   +( a.Vendor+a.inProcess+a.Workorder) - (a.Demand+a.WODemand) PSOH \r\nFROM \r\nRSchedule_cte p, \r\n#workdatewise a \r\nwhere \r\np.itemid=A.itemid and p.skuid=a.skuid AND p.ouid=A.ouid and (p.scheduledate+1) = a.scheduledate) \r\nselect * into #workitemstatus \r\nfrom \r\nRschedule_cte  \r\nselect \r\nb.OuId, \r\no.OrganizationUnitCode, \r\no.OrganizationUnitName, \r\nb.ItemId,   \r\nb.SkuId,  \r\ni.ItemCode,  \r\ni.ItemName,   \r\nsk.SkuCode,  \r\nsk.SkuName,  \r\nio.IsMakeorBuy, \r\nmax(b.SOH) SOH , \r\nsum(case a.SRorProcess  when 'Demand' then  a.SchedulePending else 0 end) Demand,  \r\nsum(case a.SRorProcess  when 'WODemand' then  a.SchedulePending else 0 end) WODemand, \r\nsum(case a.SRorProcess  when 'Vendor' then  a.SchedulePending else 0 end) Vendor,  \r\nsum(case a.SRorProcess  when 'Process' then  a.SchedulePending else 0 end) Inprocess,  \r\nsum(case a.SRorProcess  when 'Work Order' then  a.SchedulePending else 0 end) WorkOrder,\r\nmax(b.PSOH) AS PSOH \r\nfrom \r\n#workitemstatus b \r\nleft outer join  \r\n#worksr  a on(a.itemid=b.itemid and a.skuid=b.skuid and a.ouid=b.ouid and a.scheduledate=b.scheduledate) \r\nleft outer join  morganizationunit o on(o.ouid=b.ouid ) \r\nleft outer join  mitem i on( b.itemid=i.itemid  ) \r\nleft outer join  msku sk on( b.skuid=sk.skuid) \r\nleft outer join  mitemou io on(io.ouid=b.ouid and a.itemid=io.itemid  ) \r\nleft outer join  mpartybranch pb on(a.partybranchid=pb.partybranchid   ) \r\nleft outer join  mparty p on( pb.partyid=p.partyid  ) \r\nleft outer join  mworkcenter w on( a.workcenterid=w.workcenterid  ) \r\nleft outer join  memployee e on(  io.PROCUREMENTINCHARGEID=e.employeeid  ) \r\nwhere \r\n1=1 \r\n--and  b.ouid=-1500000000 \r\n--and  b.itemid=-1899999998 \r\n";
                        selectSQLQuery = cFDAL.ChangedByNamedParam(selectSQLQuery, field, values);
                        selectSQLQuery = ApplyPlanningDetailSummary3(selectSQLQuery, CriteriaDTO, LoginDTO);
                        selectSQLQuery = ApplyPlanningDetailSummary3(selectSQLQuery, LoginDTO.UserCriteriaDTO, LoginDTO);


                        // ':itemid' is replaced in a separate pass, after the shared filters,
                        // because the shared field array has no "itemid" entry.
                        string[] xx = new string[] { "itemid" };
                        // Convert.ToInt64 throws a FormatException if the item value is not a
                        // whole number. Converting it back to a string inserts a plain integer
                        // into the SQL text.
                        object[] zz = new object[] { Convert.ToInt64(itemid).ToString() };
                        selectSQLQuery = cFDAL.ChangedByNamedParam(selectSQLQuery, xx, zz);

                        // The group list matches every non-aggregated column in the select. It is
                        // appended after all placeholder replacement and filters.
                        selectSQLQuery += "group by  \r\nb.OuId, \r\no.OrganizationUnitCode, \r\no.OrganizationUnitName, \r\nb.ItemId,   \r\nb.SkuId,  \r\ni.ItemCode,  \r\ni.ItemName, \r\nsk.SkuCode,  \r\nsk.SkuName,\r\nio.IsMakeorBuy\r\n";


                        // Reads #workitemstatus and #worksr, so it has to share the session with
                        // the earlier statements.
                        PlanningDetailSummamryReportDTOList = genericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<PlanningDetailSummaryReportDTO>(selectSQLQuery, LoginDTO, -1, -1, null);

                    }
                }

                // The list is turned into the string result by SerializeJosn. On the "1" path with
                // a non-zero isReportOrScreen, this list is still empty.
                return cFDAL.SerializeJosn(PlanningDetailSummamryReportDTOList);
            }
            catch (Exception ex)
            {
                // Every failure, including the NotFoundException raised above, reaches the caller.
                throw ex;
            }
            finally
            {
                // Runs on success and on failure, and releases both references when the call ends.
                cFDAL = null;
                genericLazyLoadingFrameDAL = null;
            }
        }
    }
}
