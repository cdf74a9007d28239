/*
 * Builds and runs two MRP reports as raw SQL and returns each result as the string from
 * SerializeJosn. GetMRPRunBeforeRunning reads run, MRP, OU and period values from the first
 * criteria section and fills in defaults, taking the master schedule's date span when the period
 * is incomplete. It then substitutes these values into one large per-item aggregate query, appends
 * criteria through ApplyMRPRunBeforeRunning, and adds the GROUP BY last.
 * GetMRPScheduleReceiptDetailReport runs three statements on one lazy-loading session: it fills
 * #temp1 with allocation schedule lines, rolls them up into #worksr, and selects from #worksr into
 * MRPScheduleReceiptDetailReportDTOs. The two Apply methods map criteria field names to SQL
 * columns for ApplyCriteria.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.MRPRun;
using TalraVia.DTO.Store;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace TalraVia.CustomCode.MRPRun
{
    public partial class MRPRunDAL : IMRPRunDAL
    {
        /// <summary>
        /// Returns, per item, gross requirement, stock on hand, pending scheduled receipts (SR),
        /// pending inward (InProgress) and the resulting net shortage for one MRP. Paging uses
        /// FirstNumber and MaxResult. The result is serialized rather than returned as a list.
        /// </summary>
        public string GetMRPRunBeforeRunning(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Both helpers are created per call and released in the finally block; nothing is
            // shared between calls.
            IGenericFrameDAL IGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Sql = "";

                // MRPRunID starts at "-1" and stays that way unless the criteria supply a numeric
                // run id, so the expanded master schedule function always receives some run id.
                string MRPRunID = "-1";
                string MRPId = "";
                string OUID = "";
                string PeriodFromDate = "";
                string PeriodToDate = "";

                // A null criteria object is rejected before any field is read.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0179);
                }

                // Only the first criteria section is scanned. Field names are compared in lower
                // case, so "MRPId" and "mrpid" both match. If a name appears twice, the later
                // entry overwrites the earlier one.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "mrprunid")
                    {
                        MRPRunID = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "mrpid")
                    {
                        MRPId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                    {
                        OUID = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        // Period dates arrive as epoch numbers. They are converted and formatted
                        // as yyyy/MM/dd, the text later placed into the quoted ':periodfromdate'
                        // and ':periodtodate' tokens of the main query.
                        PeriodFromDate = ICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        PeriodToDate = ICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }
                }

                // An OU missing from the criteria defaults to the login's working OU.
                if (OUID == "")
                {
                    OUID = LoginDTO.WorkOUId.ToString();
                }

                // These TryParse checks only validate; NumericId is discarded. A non-numeric OU
                // falls back to WorkOUId, a non-numeric run id becomes "-1", and a non-numeric MRP
                // id becomes "". For example, an MRP id of "abc" becomes "" and then fails the
                // required check below.
                long NumericId;
                if (!long.TryParse(OUID, out NumericId))
                {
                    OUID = LoginDTO.WorkOUId.ToString();
                }
                if (!long.TryParse(MRPRunID, out NumericId))
                {
                    MRPRunID = "-1";
                }
                if (!long.TryParse(MRPId, out NumericId))
                {
                    MRPId = "";
                }

                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0078);
                }

                // The MRP id has no default, so a missing or non-numeric value stops the report
                // here.
                if (MRPId == "")
                {
                    throw new NotFoundException("Mrp Selection is also required ");
                }

                // Filters and Values are parallel arrays: the name at each index is paired with
                // the value at the same index when passed to ChangedByNamedParam.
                string[] Filters = { "ouid", "mrprunid", "mrpid" };

                Object[] Values = { OUID, MRPRunID, MRPId };

                IList<MrpRunDetailBeforeRunningDTO> MrpRunDetailBeforeRunningDTOs = new List<MrpRunDetailBeforeRunningDTO>();

                // If either period bound is missing, both bounds are replaced by the earliest
                // DATEFROM and latest DATETO of the MRP's master schedule details. A supplied
                // from-date is therefore discarded when the to-date is absent.
                if (PeriodFromDate == "" || PeriodToDate == "")
                {
                    Sql = "select MIN(a.DATEFROM) as DateFrom ,MAX(a.dateto) as DateTo from MMASTERSCHEDULEDETAIL  a, MMRP c where a.MASTERSCHEDULEID=c.MASTERSCHEDULEID and c.OUID=:ouid and c.MRPID=:mrpid";

                    Sql = ICommonFunctionFrameDAL.ChangedByNamedParam(Sql, Filters, Values);

                    // The same paging arguments are passed to this one-row MIN/MAX lookup as to
                    // the main query.
                    MrpRunDetailBeforeRunningDTOs = IGenericFrameDAL.ExceuteSelectQuery<MrpRunDetailBeforeRunningDTO>(Sql, LoginDTO, FirstNumber, MaxResult);

                    if (MrpRunDetailBeforeRunningDTOs.Count == 0)
                    {
                        throw new NotFoundException("Record is missing as per the criteria given..Please check..");
                    }

                    // Only the first row is used; its dates are formatted the same way as criteria
                    // dates so both paths feed identical text into the main query.
                    PeriodFromDate = MrpRunDetailBeforeRunningDTOs[0].DateFrom.ToString("yyyy/MM/dd");
                    PeriodToDate = MrpRunDetailBeforeRunningDTOs[0].DateTo.ToString("yyyy/MM/dd");
                }

                // Gross requirement sums Totalquantity from the expanded master schedule. SOH sums
                // stock in stores whose ISPLANNING is 0. SR and InProgress sum schedule pending
                // for allocations dated before the period start, split by two different
                // transaction class id lists. NetRequirement is 0 when supply covers demand,
                // otherwise the shortfall. For example, SOH 40 + SR 10 + InProgress 5 - gross 70 =
                // -15, giving 15; with gross 50 the sum is +5, giving 0.
                Sql = "SELECT A.ItemiD                              AS ItemId,\r\n      a.itemcode                             AS ItemCode,\r\n      a.itemname                             AS ItemName,\r\n      A.MakeOrBuy                            AS MakeorBuy,\r\n      Isnull(sum(a.Totalquantity), 0)        AS TotalGrossRequirement,\r\n      Max (Isnull(b.quantity, 0))            AS SOH,---Need Correction \r\n     cast(0     as Numeric(18,4) )            AS Wip,\r\n     Isnull(max(Schrec.SchedulePending), 0)  AS SR,\r\n     Isnull(max(PENDGRN.SchedulePending), 0) AS InProgress,\r\n     CASE\r\n        WHEN Max (Isnull(b.quantity, 0)) + Isnull(max(Schrec.SchedulePending), 0)+Isnull(max(PENDGRN.SchedulePending), 0) - sum(a.Totalquantity) > 0 THEN 0\r\n        ELSE Abs(Max (Isnull(b.quantity, 0)) + Isnull(max(Schrec.SchedulePending), 0) +Isnull(max(PENDGRN.SchedulePending), 0) - sum(a.Totalquantity))\r\n      END                                 AS NetRequirement\r\n ,emp.EMPLOYEECODE as InchargeCode,\r\nemp.EMPLOYEENAME  as InchargeName,\r\nuom.UOMCODE as UOMCode,\r\nuom.UOMNAME as UOMName,\r\nparty.PARTYCODE as PartyCode,\r\nparty.PARTYNAME as PartyName,\r\ncase when BOM.PRODUCTIONITEMID is null then 'No' else 'Yes' end as BOM\r\nFROM   Fnmasterscheduleexpanded(:mrprunid, :ouid, :mrpid, ':periodtodate') a --MRPRUNID,OUID,MRPID,TODATE\r\nleft outer join MITEMOU itemou on (itemou.itemid=a.itemid and itemou.ouid=:ouid)\r\nleft outer join MITEM item on (itemou.itemid=item.itemid )\r\nleft outer join MEMPLOYEE emp on (itemou.PROCUREMENTINCHARGEID=emp.EMPLOYEEID)\r\nleft outer join MUOM uom on (uom.UOMID=item.STOCKUOMID)\r\nouter Apply (select top(1) party.PARTYCODE,party.PARTYNAME from MPARTY party, MITEMPARTY itemparty where party.PARTYID=itemparty.PARTYID and itemparty.ITEMID=a.ItemId) party\r\nleft outer join(select PRODUCTIONITEMID from MBOM group by PRODUCTIONITEMID) BOM on(BOM.PRODUCTIONITEMID =a.ItemId)\r\n       LEFT OUTER JOIN (SELECT Sum(quantity) quantity,\r\n                               ITEMID,\r\n                               SKUID,\r\n                               b.OUID\r\n                        FROM   TSTOCKPOSITION a,\r\n                               MSTORE b\r\n                        WHERE  a.STOREID = b.STOREID\r\n                               AND a.OUID = b.OUID\r\n                               AND b.ISPLANNING = 0\r\n                        GROUP  BY ITEMID,\r\n                                  SKUID,\r\n                                  b.OUID)b\r\n         ON ( a.itemid = b.itemid\r\n              AND A.skuid = b.skuid\r\n              AND a.ouid = b.OUID )\r\n       LEFT OUTER JOIN (SELECT a.ItemId,\r\n                               a.skuid,\r\n                               Sum(CASE\r\n                                     WHEN ( ( CUM_Schedule - Received ) <= 0 ) THEN 0\r\n                                     WHEN ( ( CUM_Schedule - Received ) <= ScheduleQuantity ) THEN ( CUM_Schedule - Received )\r\n                                     ELSE ScheduleQuantity\r\n                                   END) SchedulePending\r\n                        FROM   (SELECT a.itemid,\r\n                                       a.skuid,\r\n                                       ( a.Quantity - b.PendingQuantity )                     AS Received,\r\n                                       CASE\r\n                                         WHEN S.ScheduleDate IS NULL THEN a.PendingDate\r\n                                         ELSE s.ScheduleDate\r\n                                       END                                                    ScheduleDate,\r\n                                       CASE\r\n                                         WHEN S.ScheduleQuantity IS NULL THEN a.Quantity\r\n                                         ELSE s.ScheduleQuantity\r\n                                       END                                                    ScheduleQuantity,\r\n                                       Isnull((SELECT Sum(cs.Schedulequantity)\r\n                                               FROM   TMMSCHEDULE cs\r\n                                               WHERE  ( cs.DocumentDetailId = s.DocumentDetailId\r\n                                                        AND cs.SlNo <= s.SlNo )), a.Quantity) AS CUM_Schedule\r\n                                FROM   vwallocation a\r\n                                       LEFT OUTER JOIN TMMSCHEDULE S\r\n                                         ON ( A.objectid = S.DOCUMENTDETAILID\r\n                                              AND a.objecttypeid = -1899997854 ),\r\n                                       tpendingallocation b,\r\n                                       mbiztransactiontype c\r\n                                WHERE  a.allocationid = b.allotedallocationid\r\n                                       AND a.AllocationNature IN ( 1 )--  Only Stock\r\n                                       AND a.ALLOCATIONTYPE IN ( 0 ) -- Only New\r\n                                       AND a.biztransactiontypeid = c.biztransactiontypeid\r\n                                       and c.INCLUDEFORPLANNING =0\r\n                                       AND c.biztransactionclassid IN (1499999975,-1399999916,-1799999919,-1399999945,-1399999908) --''Pr,Po,Wo,SubConOrd,Subcontract Indent\r\n                                       AND c.INCLUDEFORPLANNING = 0 --only Include for planning Type should load\r\n                                       AND a.ouid = :ouid\r\n                                       AND a.OutputType = 1--output\r\n                                       and a.documentdate<':periodfromdate'\r\n                               ) AS A\r\n                        GROUP  BY Itemid,\r\n                                  skuid\r\n                                  ) Schrec\r\n         ON( Schrec.itemid = a.itemid\r\n             AND Schrec.skuid = a.skuid )\r\n LEFT OUTER JOIN (SELECT a.ItemId,\r\n                               a.skuid,\r\n                               Sum(CASE\r\n                                     WHEN ( ( CUM_Schedule - Received ) <= 0 ) THEN 0\r\n                                     WHEN ( ( CUM_Schedule - Received ) <= ScheduleQuantity ) THEN ( CUM_Schedule - Received )\r\n                                     ELSE ScheduleQuantity\r\n                                   END) SchedulePending\r\n                        FROM   (SELECT a.itemid,\r\n                                       a.skuid,\r\n                                       ( a.Quantity - b.PendingQuantity )                     AS Received,\r\n                                       CASE\r\n                                         WHEN S.ScheduleDate IS NULL THEN a.PendingDate\r\n                                         ELSE s.ScheduleDate\r\n                                       END                                                    ScheduleDate,\r\n                                       CASE\r\n                                         WHEN S.ScheduleQuantity IS NULL THEN a.Quantity\r\n                                         ELSE s.ScheduleQuantity\r\n                                       END                                                    ScheduleQuantity,\r\n                                       Isnull((SELECT Sum(cs.Schedulequantity)\r\n                                               FROM   TMMSCHEDULE cs\r\n                                               WHERE  ( cs.DocumentDetailId = s.DocumentDetailId\r\n                                                        AND cs.SlNo <= s.SlNo )), a.Quantity) AS CUM_Schedule\r\n                                FROM   vwallocation a\r\n                                       LEFT OUTER JOIN TMMSCHEDULE S\r\n                                         ON ( A.objectid = S.DOCUMENTDETAILID\r\n                                              AND a.objecttypeid = -1899997854 ),\r\n                                       tpendingallocation b,\r\n                                       mbiztransactiontype c\r\n                                WHERE  a.allocationid = b.allotedallocationid\r\n                                       AND a.AllocationNature IN ( 1 )--  Only Stock\r\n                                       AND a.ALLOCATIONTYPE IN ( 0 ) --Only New\r\n                                       AND a.biztransactiontypeid = c.biztransactiontypeid\r\n                                       and c.INCLUDEFORPLANNING =0\r\n                                       AND c.biztransactionclassid IN  (-1799999918,-1799999910,-1499999974,-1399999941) --'' MIN And Inspection,Inspection,Material Inward,SubContract Inspection\r\n                                       AND c.INCLUDEFORPLANNING = 0 --only Include for planning Type should load\r\n                                       AND a.ouid = :ouid\r\n                                       AND a.OutputType = 1--output\r\n                                       and a.documentdate<':periodfromdate'\r\n                               ) AS A\r\n                               --where a.ITEMID=-1899999869\r\n                        GROUP  BY Itemid,\r\n                                  skuid\r\n                                  ) PENDGRN\r\n         ON( PENDGRN.itemid = a.itemid\r\n             AND PENDGRN.skuid = a.skuid )\r\n";

                // The date tokens are included here because the main query, unlike the date lookup
                // above, references the period bounds.
                string[] PeriodFilters = { "ouid", "mrprunid", "mrpid", "periodfromdate", "periodtodate" };

                Object[] PeriodValues = { OUID, MRPRunID, MRPId, PeriodFromDate, PeriodToDate };

                // Substitution runs before the WHERE clause and criteria are appended, so text
                // added afterwards is not passed through ChangedByNamedParam.
                Sql = ICommonFunctionFrameDAL.ChangedByNamedParam(Sql, PeriodFilters, PeriodValues);

                // The extra MITEM join adds alias i, which the IsMakeOrBuy mapping in
                // ApplyMRPRunBeforeRunning refers to. "where 1=1" gives a fixed WHERE clause that
                // appended conditions can extend.
                Sql += "left outer join MITEM i on (i.itemid=a.ItemId)\r\nwhere 1=1\r\n";

                // Criteria must be appended before the GROUP BY below, because they belong in the
                // WHERE clause.
                Sql = ApplyMRPRunBeforeRunning(Sql, CriteriaDTO, LoginDTO);

                // The GROUP BY repeats every non-aggregated select expression, including the BOM
                // CASE. Any column added to the select list without an aggregate must also be
                // added here.
                Sql += "\r\n GROUP  BY A.ItemiD,\r\na.itemcode,\r\na.itemname,\r\nA.MakeOrBuy,\r\nemp.EMPLOYEECODE ,\r\nemp.EMPLOYEENAME  ,\r\nuom.UOMCODE ,\r\nuom.UOMNAME ,\r\nparty.PARTYCODE ,\r\nparty.PARTYNAME, \r\ncase when BOM.PRODUCTIONITEMID is null then 'No' else 'Yes' end\r\n";

                // Reuses the list variable; the date-lookup rows it held are no longer needed.
                MrpRunDetailBeforeRunningDTOs = IGenericFrameDAL.ExceuteSelectQuery<MrpRunDetailBeforeRunningDTO>(Sql, LoginDTO, FirstNumber, MaxResult);

                return ICommonFunctionFrameDAL.SerializeJosn(MrpRunDetailBeforeRunningDTOs);

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
                IGenericFrameDAL = null;
            }
        }

        /// <summary>
        /// Maps the criteria keys ItemId and IsMakeOrBuy to a.ItemId and i.IsMakeorBuy. It is used
        /// both on the before-running query and on the final #worksr select, and both queries
        /// define aliases a and i. A null criteria object returns Sql unchanged.
        /// </summary>
        public string ApplyMRPRunBeforeRunning(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FilterFields ={ {"ItemId", "a.ItemId"},
                              {"IsMakeOrBuy", "i.IsMakeorBuy"} };

                    Sql = ICommonFunctionFrameDAL.ApplyCriteria(Sql, FilterFields, CriteriaDTO, LoginDTO);

                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }

            return Sql;
        }

        /// <summary>
        /// Produces schedule receipt detail rows per item, SKU, document and schedule date. The
        /// three statements must share one session because #temp1 and #worksr are SQL Server local
        /// temp tables, visible only on the connection that created them.
        /// </summary>
        public string GetMRPScheduleReceiptDetailReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Initialised to null so the finally block can clear it even if an exception is thrown
            // before construction.
            IGenericLazyLoadingFrameDAL MrpRunLazyLoadingFrameDAL = null;
            try
            {
                string Sql = "";
                string WorkSql = "";

                // The run id is never read from the criteria in this method and keeps its "-1"
                // default.
                string MRPRunID = "-1";
                string MRPId = "";
                string OUID = "";
                string PeriodFromDate = "";
                string PeriodToDate = "";

                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0179);
                }

                // Unlike GetMRPRunBeforeRunning, the empty-section check runs before the first
                // section is indexed.
                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0078);
                }

                // Same lookup as the before-running report, without the run id: the first section
                // only, lower-case name match, last duplicate wins.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "mrpid")
                    {
                        MRPId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                    {
                        OUID = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        PeriodFromDate = ICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        PeriodToDate = ICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }
                }

                // Both period dates are mandatory here; there is no fallback to the master
                // schedule span.
                if (PeriodFromDate == "" || PeriodToDate == "")
                {
                    throw new NotFoundException("Pass date");
                }

                // A missing OU defaults to the login's working OU. No numeric check is made here,
                // unlike GetMRPRunBeforeRunning.
                if (OUID == "")
                {
                    OUID = LoginDTO.WorkOUId.ToString();
                }

                string[] Filters = { "ouid", "mrprunid", "mrpid", "todate" };

                Object[] Values = { OUID, MRPRunID, MRPId, PeriodToDate };

                // This lazy-loading DAL holds the session that the temp tables live in, so every
                // statement below must go through this same instance.
                MrpRunLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Each row of #temp1 is one allocation, or one of its schedule lines, with status
                // 0 or 1 and output type 1. Rows whose class id is in the first list are labelled
                // 'To Receive', and all others 'In Process'. Without a schedule line,
                // ScheduleQuantity falls back to pending plus pending-other quantity. CUM_Schedule
                // is the running total of schedule quantities up to this line's SlNo, or the
                // allocation quantity when there is no schedule line.
                Sql = "Select\r\n                a.itemid,\r\n                a.skuid,\r\n                a.Documentnumber,\r\n                a.documentdate,\r\n                a.ReferenceNumber,\r\n                a.referencedate,\r\n                a.PartyBranchId,\r\n                a.workcenterid,\r\n                (a.Quantity - b.PendingQuantity) as Received,\r\n                case when c.biztransactionclassid IN (1499999975,-1399999916,-1799999919,-1399999945,-1399999908) then  'To Receive'\r\n                else  'In Process'\r\n                end SRorProcess,\r\n                case when S.ScheduleDate IS null then a.PendingDate  else  s.ScheduleDate end ScheduleDate, \r\n                case when S.ScheduleQuantity IS null then b.pendingquantity+b.Pendingotherquantity  else  s.ScheduleQuantity end ScheduleQuantity,                   \r\n                isnull((Select SUM(cs.Schedulequantity) From TMMSCHEDULE cs  Where (cs.DocumentDetailId = s.DocumentDetailId and cs.SlNo <= s.SlNo)),a.Quantity)  as CUM_Schedule\r\n            into #temp1\r\n            from\r\n                vwallocation a left outer join\r\n                TMMSCHEDULE S  on(A.objectid = S.DOCUMENTDETAILID and a.objecttypeid= -1899997854),\r\n                tpendingallocation b, mbiztransactiontype c\r\n           where\r\n                a.allocationid=b.allotedallocationid\r\n                and a.AllocationNature in ( 1) --Only Stock  Only Stock\r\n                and a.ALLOCATIONTYPE in ( 0) --Only New  Only New\r\n                and a.biztransactiontypeid=c.biztransactiontypeid\r\n                and c.biztransactionclassid  in (-1499999975,-1399999841,-1399999916,-1799999919,-1799999910,-1499999974,-1399999908,-1799999918,-1399999941,-1399999945,-1399999944,-1399999943,-1399999942,-1399999940)    --Po,Purchase Contract, Wo, Pr, Inpection, PoMIN, Sub Contract Indent, MIN And Inspection, SubContract Inspection,SubContract Order, Subcontractor DC,Subcontract MIN, SubContract MIN and Inspection,SubContract Rework DC\r\n                and c.INCLUDEFORPLANNING=0 --only Include for planning Type should load\r\n                and a.status in (0,1) --only active and Pending                            \r\n                and a.allocationid= b.allotedallocationid\r\n                and a.AllocationNature in ( 1) --Only Stock\r\n                and a.ALLOCATIONTYPE in ( 0) --Only New\r\n                and a.biztransactiontypeid=c.biztransactiontypeid\r\n                and c.biztransactionclassid  in (-1499999975,-1399999841,-1399999916,-1799999919,-1799999910,-1499999974,-1399999908,-1799999918,-1399999941,-1399999945,-1399999944,-1399999943,-1399999942,-1399999940)    --Po,Purchase Contract, Wo, Pr, Inpection, PoMIN, Sub Contract Indent, MIN And Inspection, SubContract Inspection,SubContract Order, Subcontractor DC,Subcontract MIN, SubContract MIN and Inspection,SubContract Rework DC\r\n                and c.INCLUDEFORPLANNING=0 --only Include for planning Type should load\r\n                and a.status in (0,1) --only active and Pending\r\n                and a.OutputType=1 --output\r\n";

                // The OU filter is appended separately so that its :ouid token is replaced by the
                // substitution on the next line.
                Sql += "                and a.ouid=:ouid\r\n";

                Sql = ICommonFunctionFrameDAL.ChangedByNamedParam(Sql, Filters, Values);

                // Criteria are applied to the #temp1 statement, where a is vwallocation and S is
                // TMMSCHEDULE, matching the column aliases in ApplyMRPScheduleReceiptDetailReport.
                Sql = ApplyMRPScheduleReceiptDetailReport(Sql, CriteriaDTO, LoginDTO);

                MrpRunLazyLoadingFrameDAL.ExceuteQuery(Sql, LoginDTO);

                // Schedule dates on or before the current date are moved forward to GETDATE(), so
                // overdue lines show as due now. SchedulePending clamps CUM_Schedule - Received
                // into 0..ScheduleQuantity. For example, with CUM 100 and schedule 50: Received 30
                // gives 50, Received 80 gives 20, and Received 120 gives 0. CUM_Schedule is output
                // as ScheduleQuantity.
                WorkSql = "Select\r\n                 a.ItemId,\r\n                 a.skuid,\r\n                 a.Documentnumber,\r\n                 a.documentdate,\r\n                 a.ReferenceNumber,\r\n                 a.referencedate,\r\n                 a.PartyBranchId,\r\n                 a.workcenterid,\r\n                 a.CUM_Schedule as  ScheduleQuantity,\r\n                 case when a.ScheduleDate <=GETDATE() then GETDATE() else  a.ScheduleDate end ScheduleDate,\r\n                 sum(CASE WHEN ((CUM_Schedule - Received) <= 0) then 0\r\n                 WHEN((CUM_Schedule - Received) <= ScheduleQuantity)  then(CUM_Schedule-Received)\r\n                 ELSE ScheduleQuantity   END)  SchedulePending,\r\n                 a.SRorProcess\r\n            into  #worksr\r\n               From(\r\n                select* from #temp1\r\n               ) as A\r\n              group by\r\n                Itemid,skuid,case when a.ScheduleDate <=GETDATE() then GETDATE() else a.ScheduleDate end,a.Documentnumber,a.documentdate,a.ReferenceNumber,a.referencedate,a.PartyBranchId,a.workcenterid, a.SRorProcess, a.CUM_Schedule\r\n";

                WorkSql = ICommonFunctionFrameDAL.ChangedByNamedParam(WorkSql, Filters, Values);

                // The statement must finish before the final select reads #worksr.
                MrpRunLazyLoadingFrameDAL.ExceuteQuery(WorkSql, LoginDTO);

                // The inner joins keep only rows that have an item, SKU, party branch with party,
                // and work center. SchedulePending goes into ToReceive or InProcess according to
                // the label. The last condition keeps only 'In Process' rows with positive pending
                // quantity.
                Sql = "select\r\na.ItemId,\r\na.SkuId,\r\ni.ItemCode,\r\ni.ItemName,\r\nsk.SkuCode,\r\nsk.SkuName,\r\na.DocumentDate,\r\na.DocumentNumber,\r\na.ReferenceNumber,\r\na.ReferenceDate,\r\na.PartyBranchId,\r\na.WorkCenterId,\r\np.PartyCode,\r\np.PartyName,\r\nw.WorkCenterCode,\r\nw.WorkCenterName,\r\na.ScheduleDate,\r\na.ScheduleQuantity,\r\ncase SRorProcess  when 'To Receive' then  a.SchedulePending else 0 end ToReceive,\r\ncase SRorProcess  when 'In Process' then  a.SchedulePending else 0 end InProcess \r\nfrom\r\n#worksr  a,\r\nmitem i,\r\nmsku sk,\r\nmpartybranch pb,\r\nmparty p ,\r\nmworkcenter w\r\nwhere\r\n1=1\r\nand a.itemid=i.itemid\r\nand a.skuid=sk.skuid\r\nand a.partybranchid=pb.partybranchid\r\nand pb.partyid=p.partyid\r\nand a.workcenterid=w.workcenterid \r\nAND (case SRorProcess  when 'In Process' then  a.SchedulePending ELSE 0 END) > 0\r\n";

                // Reuses the before-running mapping because this select also uses aliases a (here
                // #worksr) and i (mitem).
                Sql = ApplyMRPRunBeforeRunning(Sql, CriteriaDTO, LoginDTO);

                // The SameSession variant reads on the session that created #worksr. The rows are
                // kept on the instance property before being serialized.
                MRPScheduleReceiptDetailReportDTOs = MrpRunLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<MRPScheduleReceiptDetailReportDTO>(Sql, LoginDTO, FirstNumber, MaxResult);

                return ICommonFunctionFrameDAL.SerializeJosn(MRPScheduleReceiptDetailReportDTOs);

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
                MrpRunLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Holds the rows from the latest GetMRPScheduleReceiptDetailReport call on this instance;
        /// each call overwrites it.
        /// </summary>
        public IList<MRPScheduleReceiptDetailReportDTO> MRPScheduleReceiptDetailReportDTOs { get; set; }

        /// <summary>
        /// Maps report criteria keys to #temp1 columns. Both PeriodFromDate and PeriodToDate map to
        /// S.ScheduleDate, so the period filters the schedule date. A null criteria object returns
        /// Sql unchanged.
        /// </summary>
        public string ApplyMRPScheduleReceiptDetailReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FilterFields ={ {"ItemId", "a.ItemId"},
                              {"OuId", "a.ouid"},
                              {"SkuId", "a.skuid"},
                              {"PartyId", "s.PartyId"},
                              {"DocumentNumber", "a.DocumentNumber"},
                              {"PeriodFromDate", "S.ScheduleDate"},
                              {"PeriodToDate", "S.ScheduleDate"} };

                    // Conditions are appended after the ":ouid" line, so they follow the
                    // already-substituted OU filter in the #temp1 WHERE clause.
                    Sql = ICommonFunctionFrameDAL.ApplyCriteria(Sql, FilterFields, CriteriaDTO, LoginDTO);

                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }

            return Sql;
        }
    }
}
