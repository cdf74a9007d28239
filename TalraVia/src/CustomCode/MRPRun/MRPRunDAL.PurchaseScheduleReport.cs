/*
 * Builds a purchase schedule report for one MRP run and returns it as JSON.
 * GetPurchaseScheduleReport reads its filters from the first criteria section and validates them.
 * It then counts the calendar sub-periods up to the one holding the from date, which gives the
 * base week number that every week column and label is measured from. One of two SQL paths
 * follows. With ZeroType 1, the run's MRP actions drive the rows. Otherwise a session temp table
 * of pending scheduled receipts is filled first, and then every current item-party link is listed
 * against each sub-period, so links with no planned activity still appear with zero values. Both
 * paths page the select, pass the rows through Fill, commit and serialize, and any failure rolls
 * back the session and is rethrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Security;
using System.Security.Permissions;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Report;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.AdminDAL;
using Evrenia.FrameworkDAL;
using TalraVia;

namespace TalraVia.CustomCode.MRPRun
{
    public partial class MRPRunDAL : IMRPRunDAL
    {
        /// <summary>
        /// Returns the report rows as a JSON string. FirstNumber and MaxResult are handed unchanged
        /// to the select execution as the paging window. LoginDTO supplies the session for the
        /// lazy-loading DAL and the fallback operating unit. The method owns its DAL session: it
        /// commits after the select and rolls back on any exception, so the caller gets either a
        /// serialized list or the rethrown exception, never a half-finished result.
        /// </summary>
        public string GetPurchaseScheduleReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            // Stays null until every criteria check has passed and the DAL is created. The catch
            // block tests it, so validation failures thrown before any session exists skip the
            // rollback.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;

            // Used for three jobs: converting epoch criteria values into date strings,
            // substituting named markers into the SQL text, and serializing the final list.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = null;
            // Holds the main report SQL as it is built in stages: base text, then the criteria
            // step, then marker substitution, then the appended grouping and ordering.
            String Query = "";
            // Everything from criteria parsing to serialization runs inside this try. Even
            // validation errors therefore pass through the rollback check and are rethrown from
            // the catch.
            try
            {
                // Created before validation because the criteria loop needs its FromEpoch
                // conversion for the two period dates.
                CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                // Text form of the MRP run id. Empty means no usable mrprunid criterion was seen,
                // which is rejected further down. It is later normalised through Int64 parsing
                // before it reaches any SQL.
                String MRPRUNHEADERID = "";
                // A fixed period type used in every PERIODTYPE filter of the calendar queries. No
                // criterion changes it, so only calendar rows of this one type are ever read.
                int PeriodType = 7;
                // Both period dates are kept as yyyy/MM/dd strings because the SQL places them
                // between quotes. An empty string marks a date as not supplied, and the check
                // below relies on that.
                String PeriodFromDate = "";
                String PeriodTodate = "";
                // Holds the operating unit id, or ids, as text. When no ouid criterion is given it
                // falls back to the login's work OU.
                String OuId = "";
                // Chooses the SQL path. Only the value 1 selects the MRP-action report; every
                // other value, including this default 0, selects the path that also lists items
                // with no planned activity.
                int ZeroType = 0;
                // -1 means no party filter. The zero-type path passes this value straight into its
                // temp-table query, where -1 switches the party condition off.
                int Party = -1;
               
                // A null criteria object is rejected before any of its lists are read.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0179);

                }
                // Only the first section's attribute list is scanned. Field names are compared in
                // lower case, so 'MRPRunId' and 'mrprunid' match alike. If a name occurs twice,
                // the later entry overwrites the earlier value. Unrecognised names are ignored.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    // Convert.ToString turns a null FieldValue into an empty string, which the
                    // check further down treats as a missing run id.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "mrprunid")
                        MRPRUNHEADERID = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    // An empty or null ouid value leaves OuId empty, so the login's work OU is
                    // used instead.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                        OuId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    // A zerotype value that cannot be converted to an integer is treated as 0
                    // rather than failing the report. Unreadable input therefore lands on the
                    // non-1 path.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "zerotype")
                    {
                        try
                        {
                            // Convert.ToInt32 returns 0 for a null FieldValue, so a null zerotype
                            // also selects the non-1 path without reaching the catch.
                            ZeroType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        catch (Exception ex)
                        {
                            ZeroType = 0;
                        }
                    }

                    // The value is read as an Int64 epoch number, turned into a date by FromEpoch
                    // and formatted as yyyy/MM/dd. A non-numeric value throws here, and the
                    // exception ends in the outer catch.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                        PeriodFromDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    
                    // Uses the same conversion as the from date. The to date bounds the calendar
                    // period through GBPERIODTODATE and, on the zero-type path, the item-party
                    // effectivity check.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                        PeriodTodate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    
                    // Party is parsed without a fallback, unlike zerotype, so a non-numeric value
                    // raises an exception that the outer catch rethrows. A null value converts to
                    // 0, not -1, so it is then treated as a real party id.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "party")
                        Party = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                }
                // The fallback applies only when no ouid criterion was given or its value was
                // empty.
                if(OuId=="")
                {
                    // WorkOUId supplies a single id, converted to text so it follows the same path
                    // as a criteria value.
                    OuId = LoginDTO.WorkOUId.ToString();
                }
                // Each check from here raises NotFoundException, which the outer catch rethrows.
                // No query runs until all of them pass.
                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0078); //Selected count is Zero

                }
                // The run id is mandatory because every report query filters MRP actions or run
                // details on it.
                if (MRPRUNHEADERID == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0187);//Document ID is not set

                }
                // Both ends of the period are required. The from date locates the base sub-period
                // and anchors the week-of-month columns, while the to date bounds the calendar
                // period.
                if (PeriodFromDate == "" || PeriodTodate == "")
                {
                    throw new NotFoundException("Period selection is required for running report");

                }
                // Round-trips the id through Int64 so it reaches the SQL as a bare number; for
                // example ' 0042 ' becomes '42'. Non-numeric text throws FormatException, which
                // goes to the outer catch.
                MRPRUNHEADERID = Convert.ToInt64(MRPRUNHEADERID.Trim()).ToString();
                // The result is placed inside in(...) lists in the queries. The zero-type path
                // also converts OuId with Convert.ToInt64, so on that path it must be a single
                // number.
                OuId = ToNumericIdList(OuId);
                // Opened only after validation. Every query of this call, including the temp-table
                // creation and the final select, goes through this one object, and it is the
                // object committed or rolled back at the end.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);



                //Get total Count


                string Datequery = @"select  c.SLNO from 
MGBPERIOD a,MGBPERIODDETAIL  b,MGBPERIODDETAIL  c
 where PERIODTYPE=:periodtype and GBPERIODFROMDATE<=':periodfromdate' and GBPERIODTODATE>=':periodtodate'
 and a.GBPERIODID=b.GBPERIODID
 and c.GBPERIODID=b.GBPERIODID and c.SLNO<=b.SLNO
 --and DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0) between b.SUBPERIODFROMDATE and b.SUBPERIODTODATE
  and  ':periodfromdate' between b.SUBPERIODFROMDATE and b.SUBPERIODTODATE
";
                // The names and values arrays line up by index, so a new marker must be added at
                // the same position in both.
                String[] paramnameDate = { "ouid", "mrprunid", "periodtype", "periodfromdate", "periodtodate" };
                Object[] paramvalueDate = { OuId, MRPRUNHEADERID, PeriodType, PeriodFromDate, PeriodTodate };

                // The date markers appear inside quotes in this SQL. This call therefore has to
                // write the actual values into the SQL text, or the comparisons would not see real
                // dates.
                Datequery = CommonFunctionFrameDAL.ChangedByNamedParam(Datequery, paramnameDate, paramvalueDate);


                // The value passed later as "week" is this row count, which equals the SLNO of the
                // sub-period holding the from date, since every sub-period up to it is counted.
                // Every "(b.SLNO-:week)" offset and every W1Date to W912Date lookup uses it as the
                // base sub-period number. With the from date in SLNO 3, week is 3: a row in the
                // sub-period with SLNO 5 gets weeknum 2 and WeekNumber 3, and W1Date looks up SLNO
                // 3, W2Date SLNO 4, and so on.
                int Count1 = GenericLazyLoadingFrameDAL.TotalCountSql(Datequery, LoginDTO, true);

                // Each branch replaces this list with its own query result before Fill runs.
                IList<TalraVia.DTO.MRPRun.MrpPurchaseScheduleReportDTO> lstTempMrpPurchaseScheduleReport = new List<TalraVia.DTO.MRPRun.MrpPurchaseScheduleReportDTO>();

                // The paths differ in what drives the rows. Here the run's MRP action rows drive
                // them, so only item and party pairs with planned actions appear. The else branch
                // starts from item-party links and fills gaps with zeros.
                if (ZeroType == 1)
                {
                    // Every calendar sub-period of the fixed period type is paired with every
                    // action of the run; the 1=1 join is narrowed by the WHERE on MRPRUNID. Each
                    // metric keeps its value only in the sub-period containing the action's
                    // planned due date, so other sub-periods yield 0 through isnull.
                    // PlannedQuantity divides the in-period sum by COUNT(isnull(ITEMPARTYID,1)),
                    // which counts every row of the group because the argument is never null. For
                    // example, two joined rows each carrying 50 give 100/2 = 50. Slno ranks items
                    // within each party, so items 10, 10 and 25 get 1, 1 and 2.
                    Query = @" select
--DENSE_RANK() OVER( ORDER BY perioddetail.SUBPERIODNAME) AS WeekNumber,
isnull(max(case when mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrprundetail.TOTALGROSSREQUIREMENT end) ,0)as TG,
isnull(max(case when mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrprundetail.SOH end) ,0) as SOH,
isnull(max(case when mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrprundetail.SCHEDULEDRECEIPTS end) ,0) as SR,
isnull(max(case when mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrprundetail.ALLOCATION end) ,0) as Allocation,
isnull(max(case when mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrprundetail.PROJECTEDSOH end) ,0) as PSOH,
isnull(max(case when mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrprundetail.NETREQUIREMENT end) ,0)as NR,
isnull(max(case when mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrprundetail.PLANNEDORDERRECEIPTS end) ,0) as POR,
isnull(max(case when mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrprundetail.PLANNEDORDERRELEASES end) ,0)as PORelease,
  max(  perioddetail.SUBPERIODFROMDATE) as SubPeriodFromDate,
  max(  perioddetail.SUBPERIODTODATE) as SubPeriodToDate,
 DENSE_RANK() OVER( partition by  mrpaction.partyid  ORDER BY item.itemid)  AS Slno,
 CONVERT(VARCHAR(11),MAX(mrprun.MRPDATE), 106)  as MonthName,
---case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST( max(case when    mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrpaction.PLANNEDDUEDATE end) as Datetime) - 1) +1>4 then 4 else datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST( max(case when    mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrpaction.PLANNEDDUEDATE end) as Datetime) - 1) +1 end as WeekNumber,
--case when floor ( CAST ( datediff(day,CAST(':periodfromdate' as date),CAST(max(case when    mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrpaction.PLANNEDDUEDATE end)  as date)) as numeric(18,4))/7)+1>4 then 4 else  floor ( CAST ( datediff(day,CAST(':periodfromdate' as date),CAST(max(case when    mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrpaction.PLANNEDDUEDATE end)  as date)) as numeric(18,4))/7)+1 end as WeekNumber,
 max(weeknumber.weeknum+1) as WeekNumber,
max(perioddetail.SLNO)  as YearWeekNumber,
max(case when    mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrpaction.PLANNEDDUEDATE end)  as DueDate,
sum(case when    mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrpaction.PLANNEDQUANTITY end)/cast( COUNT(isnull(itempartydtl.ITEMPARTYID,1)) as numeric(18,4))  AS PlannedQuantity,
perioddetail.SUBPERIODNAME  as SubPeriodName ,
party.PARTYID as PartyId, 
party.PARTYCODE as PartyCode,
party.PARTYName as PartyName, 
brnach.PARTYBRANCHID as PartyBranchId, 
brnach.PARTYBRANCHCODE as PartyBranchCode,
brnach.PARTYBRANCHName as PartyBranchName,
ouaddress.ADDRESSLINE1 as OuAddressLine1,
ouaddress.ADDRESSLINE2 as OuAddressLine2,
ouaddress.ADDRESSLINE3 as OuAddressLine3,
ouaddress.ADDRESSLINE4 as OuAddressLine4,
ouaddress.ADDRESSLINE4 as OuAddressLine5,
cityou.CITYID as OuCityId,
cityou.CITYCODE as OuCityCode,
cityou.CITYNAME as  OuCityName,
ouaddress.ZIPCODE  as OuZip,
partyaddress.ADDRESSLINE1 as PartyBranchAddressLine1,
partyaddress.ADDRESSLINE2 as PartyBranchAddressLine2,
partyaddress.ADDRESSLINE3 as PartyBranchAddressLine3,
partyaddress.ADDRESSLINE4 as PartyBranchAddressLine4,
partyaddress.ADDRESSLINE4 as PartyBranchAddressLine5,
city.CITYID as PartyBranchCityId,
city.CITYCODE as PartyBranchCityCode,
city.CITYNAME as  PartyBranchCityName,
partyaddress.ZIPCODE  as PartyBranchZip,
item.ITEMID as ItemId,
item.ITEMCODE as ItemCode,
item.ITEMNAME as ItemName,
uom.UOMID as UomId,
uom.UOMCODE as UomCode,
uom.UOMNAME as UomName,
Max(head.DOCUMENTNUMBER) as DocumentNumber,
Max(head.DOCUMENTDATE) as DocumentDate,
sum(isnull(Schrec.SchedulePending,0)) as Immediate, 
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST(max(case when    mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrpaction.PLANNEDDUEDATE end) as Datetime) - 1) +1 =1
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST( max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1 
else
0
end )as W1,
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST( max(case when    mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrpaction.PLANNEDDUEDATE end) as Datetime) - 1) +1 =2
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST(max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1 
else
0
end )as W2,
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST(max(case when    mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrpaction.PLANNEDDUEDATE end) as Datetime) - 1) +1 =3
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST(max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1 
else
0
end )as W3,
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST(max(case when    mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrpaction.PLANNEDDUEDATE end) as Datetime) - 1) +1 =4
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST(max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1 
else
0
end )as W4,
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST( max(case when    mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrpaction.PLANNEDDUEDATE end) as Datetime) - 1) +1 =5
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST( max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1 
else
0
end )as W5,
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST( max(case when    mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrpaction.PLANNEDDUEDATE end) as Datetime) - 1) +1 =6
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST( max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1 
else
0
end )as W6,
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST( max(case when    mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrpaction.PLANNEDDUEDATE end) as Datetime) - 1) +1 =7
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST( max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1 
else
0
end )as W7,
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST( max(case when    mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrpaction.PLANNEDDUEDATE end) as Datetime) - 1) +1 =8
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST( max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1 
else
0
end )as W8,
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST( max(case when    mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrpaction.PLANNEDDUEDATE end) as Datetime) - 1) +1 =9
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST( max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1 
else
0
end )as W9,
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST(max(case when    mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrpaction.PLANNEDDUEDATE end) as Datetime) - 1) +1 =10
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST( max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1 
else
0
end )as W10,
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST(max(case when    mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrpaction.PLANNEDDUEDATE end) as Datetime) - 1) +1 =11
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST( max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1 
else
0
end )as W11,
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST(max(case when    mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrpaction.PLANNEDDUEDATE end) as Datetime) - 1) +1 =12
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST( max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1 
else
0
end )as W12,
(select  CAST( DAY(b.SUBPERIODFROMDATE) as varchar(10)) +'/'+  CAST( month(b.SUBPERIODFROMDATE) as varchar(10)) + ' - '+ CAST( DAY(b.SUBPERIODTODATE) as varchar(10)) +'/'+  CAST( month(b.SUBPERIODTODATE) as varchar(10))  
from
MGBPERIOD a ,MGBPERIODDETAIL b where a.GBPERIODID=b.GBPERIODID and a.PERIODTYPE=:periodtype and a.GBPERIODFROMDATE<=':periodfromdate' and a.GBPERIODTODATE>=':periodtodate'
and SLNO=:week) as W1Date,
(select  CAST( DAY(b.SUBPERIODFROMDATE) as varchar(10)) +'/'+  CAST( month(b.SUBPERIODFROMDATE) as varchar(10)) + ' - '+ CAST( DAY(b.SUBPERIODTODATE) as varchar(10)) +'/'+  CAST( month(b.SUBPERIODTODATE) as varchar(10))  
from
MGBPERIOD a ,MGBPERIODDETAIL b where a.GBPERIODID=b.GBPERIODID and a.PERIODTYPE=:periodtype and a.GBPERIODFROMDATE<=':periodfromdate' and a.GBPERIODTODATE>=':periodtodate'
and SLNO=(:week)+1) as W2Date,
(select  CAST( DAY(b.SUBPERIODFROMDATE) as varchar(10)) +'/'+  CAST( month(b.SUBPERIODFROMDATE) as varchar(10)) + ' - '+ CAST( DAY(b.SUBPERIODTODATE) as varchar(10)) +'/'+  CAST( month(b.SUBPERIODTODATE) as varchar(10))  
from
MGBPERIOD a ,MGBPERIODDETAIL b where a.GBPERIODID=b.GBPERIODID and a.PERIODTYPE=:periodtype and a.GBPERIODFROMDATE<=':periodfromdate' and a.GBPERIODTODATE>=':periodtodate'
and SLNO=(:week)+2) as W3Date,
(select  CAST( DAY(b.SUBPERIODFROMDATE) as varchar(10)) +'/'+  CAST( month(b.SUBPERIODFROMDATE) as varchar(10)) + ' - '+ CAST( DAY(b.SUBPERIODTODATE) as varchar(10)) +'/'+  CAST( month(b.SUBPERIODTODATE) as varchar(10))  
from
MGBPERIOD a ,MGBPERIODDETAIL b where a.GBPERIODID=b.GBPERIODID and a.PERIODTYPE=:periodtype and a.GBPERIODFROMDATE<=':periodfromdate' and a.GBPERIODTODATE>=':periodtodate'
and SLNO=(:week)+3) as W4Date,
(select CAST( DAY(b.SUBPERIODFROMDATE) as varchar(10)) +'/'+  CAST( month(b.SUBPERIODFROMDATE) as varchar(10)) + ' - '+ CAST( DAY(c.SUBPERIODTODATE) as varchar(10)) +'/'+  CAST( month(c.SUBPERIODTODATE) as varchar(10)) 
from
MGBPERIOD a ,MGBPERIODDETAIL b,MGBPERIODDETAIL c where a.GBPERIODID=b.GBPERIODID and a.PERIODTYPE=:periodtype and a.GBPERIODFROMDATE<=':periodfromdate' and a.GBPERIODTODATE>=':periodtodate' and a.GBPERIODID=c.GBPERIODID
and b.SLNO=(:week)+4  and c.SLNO=(:week)+5 ) as W56Date,
(select  CAST( DAY(b.SUBPERIODFROMDATE) as varchar(10)) +'/'+  CAST( month(b.SUBPERIODFROMDATE) as varchar(10)) + ' - '+ CAST( DAY(c.SUBPERIODTODATE) as varchar(10)) +'/'+  CAST( month(c.SUBPERIODTODATE) as varchar(10)) 
from
MGBPERIOD a ,MGBPERIODDETAIL b,MGBPERIODDETAIL c where a.GBPERIODID=b.GBPERIODID and a.PERIODTYPE=:periodtype and a.GBPERIODFROMDATE<=':periodfromdate' and a.GBPERIODTODATE>=':periodtodate' and a.GBPERIODID=c.GBPERIODID
and b.SLNO=(:week)+6  and c.SLNO=(:week)+7 ) as W78Date,
(select  CAST( DAY(b.SUBPERIODFROMDATE) as varchar(10)) +'/'+  CAST( month(b.SUBPERIODFROMDATE) as varchar(10)) + ' - '+ CAST( DAY(c.SUBPERIODTODATE) as varchar(10)) +'/'+  CAST( month(c.SUBPERIODTODATE) as varchar(10))  
from
MGBPERIOD a ,MGBPERIODDETAIL b,MGBPERIODDETAIL c where a.GBPERIODID=b.GBPERIODID and a.PERIODTYPE=:periodtype and a.GBPERIODFROMDATE<=':periodfromdate' and a.GBPERIODTODATE>=':periodtodate' and a.GBPERIODID=c.GBPERIODID
and b.SLNO=(:week)+8  and c.SLNO=(:week)+11 ) as W912Date
from
MGBPERIODDETAIL perioddetail 
left outer join MGBPERIOD gbperiod  ON( perioddetail.GBPERIODID=gbperiod.GBPERIODID  and gbperiod.periodtype=:periodtype  and gbperiod.GBPERIODFROMDATE<=':periodfromdate' and  gbperiod.GBPERIODTODATE>=':periodtodate'  )
left outer join TMRPACTION mrpaction  on(1=1   ) 
left outer join   
( select    (b.SLNO-:week) as weeknum,SUBPERIODFROMDATE, SUBPERIODTODATE from
MGBPERIOD a,MGBPERIODDETAIL  b
 where PERIODTYPE=:periodtype and GBPERIODFROMDATE<=':periodfromdate' and GBPERIODTODATE>=':periodtodate'
 and a.GBPERIODID=b.GBPERIODID
 ) weeknumber     on( case when    mrpaction.PLANNEDDUEDATE between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE then mrpaction.PLANNEDDUEDATE end between weeknumber.SUBPERIODFROMDATE and weeknumber.SUBPERIODTODATE  )
left outer join TMRPRUN mrprun on(mrpaction.MRPRUNID=mrprun.MRPRUNID)
left outer join TMRPRUNDETAILS mrprundetail on(mrpaction.MRPRUNDETAILID=mrprundetail.MRPRUNDETAILID)
left outer join MMRP mmrp on(mrprun.MRPID=mmrp.MRPID)
left outer join MPARTY party on(mrpaction.PARTYID=party.PARTYID)
left outer join MPARTYBRANCH brnach on(mrpaction.PARTYBRANCHID=brnach.PARTYBRANCHID)
left outer join MADDRESS partyaddress on(mrpaction.PARTYBRANCHID=partyaddress.OBJECTID and partyaddress.OBJECTTYPEID=-1899999839 )
left outer join MADDRESS ouaddress on(mmrp.OUId=ouaddress.OBJECTID and ouaddress.OBJECTTYPEID=-1899999977 )
left outer join mcity city on(city.CITYID=partyaddress.CITYID )
left outer join mcity cityou on(cityou.CITYID=ouaddress.CITYID )
left outer join MITEM item on(mrpaction.PLANITEMID=item.ITEMID )
left outer join MITEMOU itemOu on(item.ItemId=itemOu.ITEMID )
left outer join muom uom on(item.stockuomid=uom.uomid )
left outer join MITEMPARTY itemparty on(itemparty.ITEMID=mrpaction.PLANITEMID and itemparty.PARTYID=mrpaction.PARTYID)
left outer join MITEMPARTYDETAIL itempartydtl on(itemparty.ITEMPARTYID=itempartydtl.ITEMPARTYID and itempartydtl.EFFECTIVEFROM<=mrpaction.PLANNEDDUEDATE  and itempartydtl.EFFECTIVETO>=mrpaction.PLANNEDDUEDATE )
left outer join TMMDETAIL dtl on(dtl.DOCUMENTDETAILID=itempartydtl.DOCUMENTDETAILID)
left outer join TMMHEAD head on(head.DOCUMENTID=dtl.DOCUMENTID)
 left outer join
            (
            Select
               a.ItemId,
               a.skuid,       
               sum(CASE WHEN ((CUM_Schedule - Received) <= 0) then 0     
                      WHEN ((CUM_Schedule - Received) <= ScheduleQuantity)  then (CUM_Schedule-Received)
                    ELSE  ScheduleQuantity   END)  SchedulePending
             From (
               Select 
                a.itemid, 
                a.skuid,
               (a.Quantity - b.PendingQuantity) as Received,
               case when S.ScheduleDate IS null then a.PendingDate  else  s.ScheduleDate end ScheduleDate,
               case when S.ScheduleQuantity IS null then a.Quantity  else  s.ScheduleQuantity end ScheduleQuantity,
               isnull((Select SUM(cs.Schedulequantity)  From TMMSCHEDULE cs  Where (cs.DocumentDetailId = s.DocumentDetailId and cs.SlNo <= s.SlNo)),a.Quantity)  as CUM_Schedule
            from
              vwallocation a left outer join
              TMMSCHEDULE S  on ( A.objectid = S.DOCUMENTDETAILID and a.objecttypeid=-1899997854),
              tpendingallocation b, mbiztransactiontype c
            where
              a.allocationid=b.allotedallocationid
              and a.AllocationNature in ( 1) 
             and a.ALLOCATIONTYPE in ( 0) 
              and a.biztransactiontypeid=c.biztransactiontypeid
              and c.biztransactionclassid  in (-1499999975,-1399999841,-1399999916,-1799999919,-1799999910,-1499999974,-1399999908,-1799999918,-1399999941,-1399999945,-1399999944,-1399999943,-1399999942,-1399999940)    --''Po,Purchase Contract,Wo,Pr,Inpection,PoMIN,Sub Contract Indent,MIN And Inspection,SubContract Inspection,SubContract Order,Subcontractor DC,Subcontract MIN,SubContract MIN and Inspection,SubContract Rework DC 
              and c.INCLUDEFORPLANNING=0 --only Include for planning Type should load
              and a.ouid in(:ouid)
             and  a.OutputType=1--output
             ) as A
              where  a.ScheduleDate < (select MIN(requiredperiod) from TMRPRUNDETAILS where MRPRUNID=:mrprunid)
            group by
              Itemid,skuid
            ) Schrec  on(Schrec.itemid=mrpaction.planitemid and Schrec.skuid=mrpaction.PLANSKUID)
      --left outer join MGBPERIODDETAIL perioddetail on(mrpaction.PLANNEDDUEDATE between  perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE)
      --, MGBPERIOD gbperiod  
where mrpaction.MRPRUNID=:mrprunid
--and mrpaction.MRPACTIONID=-1492624635
and perioddetail.GBPERIODID=gbperiod.GBPERIODID
and  gbperiod.PERIODTYPE=:periodtype
 and itemOu.OUid=mmrp.OUID
and mmrp.OUID in(:ouid)
--and itemparty.ITEMID=-1499999772
";


                    // The criteria step runs before marker substitution, so any :name marker in
                    // its output is still replaced by the substitution call below.
                    Query = ApplyPurchaseScheduleReport(Query, CriteriaDTO, LoginDTO);
                    // mrprunid and ouid also drive the Schrec subquery behind Immediate. For each
                    // item and SKU, it sums what is still pending on schedule lines dated before
                    // the run's earliest required period. A line's pending amount is 0 when its
                    // running schedule total is covered by the received quantity. It is the
                    // uncovered part when that part is at most the line quantity, and the full
                    // line quantity otherwise. With lines of 40 and 60 and 50 received, the
                    // running totals 40 and 100 give 0 and 50, so Immediate is 50.
                    String[] paramname1 = { "ouid", "mrprunid", "periodtype", "periodfromdate", "periodtodate", "week" };
                    // Count1 supplies the week marker, the base sub-period number. Besides the
                    // single-week labels, the paired labels span several sub-periods. With week 3,
                    // W56Date runs from the start of SLNO 7 to the end of SLNO 8, W78Date covers
                    // SLNO 9 to 10, and W912Date covers SLNO 11 to 14.
                    Object[] paramvalue1 = { OuId, MRPRUNHEADERID, PeriodType, PeriodFromDate, PeriodTodate, Count1 };

                    // Substitution also fills the from date into the W1 to W12 formulas. Each
                    // formula counts week boundaries from the week holding the first day of the
                    // from date's month up to the day before the latest due date, plus one. Only
                    // the column whose number equals that index gets a value: the same kind of
                    // week count, taken from the start of the from date's year to the day before
                    // the sub-period end. All other columns get 0, so an index of 3 fills W3
                    // alone.
                    Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, paramname1, paramvalue1);


                    // The grouping is concatenated only after substitution. The base SQL ends
                    // inside its WHERE clause, so text added to the end of Query before this point
                    // extends that WHERE. Grouping by due date and sub-period name, together with
                    // party, branch, item and address fields, yields one row per due date per
                    // sub-period for each item, party and branch. Rows are ordered by party, item,
                    // due date, then branch.
                    Query = Query + @"
group by mrpaction.PLANNEDDUEDATE,perioddetail.SUBPERIODNAME,mrpaction.PARTYID,mrpaction.PARTYBRANCHID,
party.PARTYID , 
party.PARTYCODE ,
party.PARTYName, 
brnach.PARTYBRANCHID , 
brnach.PARTYBRANCHCODE ,
brnach.PARTYBRANCHName ,
ouaddress.ADDRESSLINE1 ,
ouaddress.ADDRESSLINE2 ,
ouaddress.ADDRESSLINE3 ,
ouaddress.ADDRESSLINE4 ,
ouaddress.ADDRESSLINE4 ,
cityou.CITYID ,
cityou.CITYCODE,
cityou.CITYNAME ,
ouaddress.ZIPCODE ,
partyaddress.ADDRESSLINE1,
partyaddress.ADDRESSLINE2 ,
partyaddress.ADDRESSLINE3 ,
partyaddress.ADDRESSLINE4 ,
partyaddress.ADDRESSLINE4,
city.CITYID ,
city.CITYCODE,
city.CITYNAME ,
partyaddress.ZIPCODE,
item.ITEMID,
item.ITEMCODE ,
item.ITEMNAME,
uom.UOMID,
uom.UOMCODE,
uom.UOMNAME 
--,head.DOCUMENTNUMBER,
--head.DOCUMENTDATE 
 order by  mrpaction.PARTYID,item.ITEMID,mrpaction.PLANNEDDUEDATE,mrpaction.PARTYBRANCHID
";


                    // Runs the select with FirstNumber and MaxResult as the paging window. This
                    // path creates no temp table, so it uses ExceuteSelectQuery rather than the
                    // same-session call used in the other branch.
                    lstTempMrpPurchaseScheduleReport = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<TalraVia.DTO.MRPRun.MrpPurchaseScheduleReportDTO>(Query, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    // Holds an extra party condition on planitemid when a party is chosen, and
                    // stays empty otherwise. It is supplied to the substitution under the name
                    // replacefieldparty. With Party 12 it reads ' and planitemid in( select ItemId
                    // from Mitemparty where PARTYID=12)'.
                    String ddd = "";
                    if (Party != -1)
                    {
                        ddd = "  and planitemid in(  select ItemId from Mitemparty where PARTYID=" + Party + ")";
                    }
                    // Builds #temp, holding pending scheduled receipts per item, SKU, party and
                    // required date. It uses the same pending rule as Schrec, but only for
                    // allocation status 0 and 1 and for one OU. Dates on or before now are moved
                    // to GETDATE(), and since the grouping repeats that expression, all overdue
                    // lines of an item, SKU and party merge into one row dated now. When partyid
                    // is not -1, rows are kept only if their item is linked to that party in
                    // Mitemparty and their schedule party matches.
                    Query = @"Select
      a.ItemId as  Planitemid,
      a.skuid  as  Planskuid,
      A.partyid as PartyId,
      case when a.ScheduleDate <=GETDATE() then GETDATE() else  a.ScheduleDate end REQUIREDPERIOD,
      sum(CASE WHEN ((CUM_Schedule - Received) <= 0) then 0
              WHEN ((CUM_Schedule - Received) <= ScheduleQuantity)  then (CUM_Schedule-Received)
             ELSE  ScheduleQuantity   END)  SCHEDULEDRECEIPTS
           into #temp
    From (
      Select 
       a.itemid, 
       a.skuid,
       s.PARTYID,
      (a.Quantity - b.PendingQuantity) as Received,
      case when S.ScheduleDate IS null then a.PendingDate  else  s.ScheduleDate end ScheduleDate,
      case when S.ScheduleQuantity IS null then a.Quantity  else  s.ScheduleQuantity end ScheduleQuantity,
      isnull((Select SUM(cs.Schedulequantity)  From TMMSCHEDULE cs  Where (cs.DocumentDetailId = s.DocumentDetailId and cs.SlNo <= s.SlNo)),a.Quantity)  as CUM_Schedule
   from
     vwallocation a left outer join
     TMMSCHEDULE S  on ( A.objectid = S.DOCUMENTDETAILID and a.objecttypeid=-1899997854),
     tpendingallocation b, mbiztransactiontype c
   where
     a.allocationid=b.allotedallocationid
     and a.AllocationNature in ( 1) --Only Stock // Only Stock
     and a.ALLOCATIONTYPE in ( 0) --Only New // Only New
     and a.biztransactiontypeid=c.biztransactiontypeid
     and c.biztransactionclassid  in (-1499999975,-1399999841,-1399999916,-1799999919,-1799999910,-1499999974,-1399999908,-1799999918,-1399999941,-1399999945,-1399999944,-1399999943,-1399999942,-1399999940)    --''Po,Purchase Contract,Wo,Pr,Inpection,PoMIN,Sub Contract Indent,MIN And Inspection,SubContract Inspection,SubContract Order,Subcontractor DC,Subcontract MIN,SubContract MIN and Inspection,SubContract Rework DC 
     and c.INCLUDEFORPLANNING=0 --only Include for planning Type should load
     and a.status in(0,1) --only active and Pending//As per suggestion given by QX sir on 12th Oct 2016
     and a.ouid =:ouid
     and  a.OutputType=1 --output//--output
    ) as A
    where (:partyid=-1 or (A.itemid in(  select ItemId from Mitemparty where PARTYID=:partyid) and A.PARTYID=:partyid)) 
   group by
     Itemid,skuid,PARTYID, case when a.ScheduleDate <=GETDATE() then GETDATE() else  a.ScheduleDate end
";
                    // Replaced directly rather than through ChangedByNamedParam. Convert.ToInt64
                    // requires OuId to be exactly one number here, which matches the single-value
                    // a.ouid comparison in this SQL.
                    Query = Query.Replace(":ouid", Convert.ToInt64(OuId).ToString());
                    // Party keeps its default of -1 when no party criterion was given, so the temp
                    // table is then not filtered on party.
                    Query = Query.Replace(":partyid", Party.ToString());

                    // Executes the SELECT INTO so that #temp exists before the report select reads
                    // it. A # table lives only in the session that created it, and a second SELECT
                    // INTO #temp in that session fails while the first table still exists.
                    GenericLazyLoadingFrameDAL.ExceuteQuery(Query, LoginDTO);

                    // Starts from every sub-period and pairs it with every item-party link from
                    // the itemparty subquery on 1=1. That subquery keeps, for each item and party
                    // of type 0 in the OU, only the detail row with the highest ITEMPARTYDETAILID
                    // that is effective on the period to date. Run details, actions and #temp rows
                    // are then left-joined within each sub-period's date range, so links without
                    // planned activity still produce rows. For those rows, isnull turns metrics
                    // into 0, text into empty strings and ids into -1. PlannedQuantity adds
                    // planned order releases to #temp receipts, then divides by the group's row
                    // count.
                    Query = @"select
--DENSE_RANK() OVER( ORDER BY perioddetail.SUBPERIODNAME) AS WeekNumber,
isnull(max(mrprundetail.TOTALGROSSREQUIREMENT) ,0)as TG,
isnull(max(mrprundetail.SOH),0) as SOH,
isnull(max(mrprundetail.SCHEDULEDRECEIPTS),0) as SR,
isnull(max(mrprundetail.ALLOCATION),0) as Allocation,
isnull(max(mrprundetail.PROJECTEDSOH),0) as PSOH,
isnull(max(mrprundetail.NETREQUIREMENT),0)as NR,
isnull(max(mrprundetail.PLANNEDORDERRECEIPTS),0) as POR,
isnull(max(mrprundetail.PLANNEDORDERRELEASES),0) as PORelease,
  max(  perioddetail.SUBPERIODFROMDATE) as SubPeriodFromDate,
  max(  perioddetail.SUBPERIODTODATE) as SubPeriodToDate,
DENSE_RANK() OVER( partition by  party.PARTYId  ORDER BY itemparty.itemid) AS Slno,
 CONVERT(VARCHAR(11),(select Mrpdate from Tmrprun where mrprunid=:mrprunid), 106)  as MonthName,
--case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST( mrpaction.PLANNEDDUEDATE as Datetime) - 1) +1>4 then 4 else datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST( mrpaction.PLANNEDDUEDATE as Datetime) - 1) +1 end  as WeekNumber,
 --case when floor ( CAST ( datediff(day,CAST(':periodfromdate' as date),CAST(mrpaction.PLANNEDDUEDATE as date)) as numeric(18,4))/7)+1>4 then 4 else  floor ( CAST ( datediff(day,CAST(':periodfromdate' as date),CAST(mrpaction.PLANNEDDUEDATE as date)) as numeric(18,4))/7)+1 end   as WeekNumber,
  max(weeknumber.weeknum+1) as WeekNumber,
max(perioddetail.SLNO) as YearWeekNumber,
mrprundetail.REQUIREDPERIOD as DueDate,
isnull(sum(mrprundetail.PLANNEDORDERRELEASES+isnull(schedule.SCHEDULEDRECEIPTS,0))/cast( COUNT(isnull(itemparty.ITEMPARTYID,1)) as numeric(18,4)),0)  AS PlannedQuantity,
isnull(perioddetail.SUBPERIODNAME,'')  as SubPeriodName ,
party.PARTYID as PartyId, 
party.PARTYCODE as PartyCode,
party.PARTYName as PartyName, 
isnull(brnach.PARTYBRANCHID,-1) as PartyBranchId, 
isnull(brnach.PARTYBRANCHCODE,'') as PartyBranchCode,
isnull(brnach.PARTYBRANCHName,'') as PartyBranchName,
ouaddress.ADDRESSLINE1 as OuAddressLine1,
ouaddress.ADDRESSLINE2 as OuAddressLine2,
ouaddress.ADDRESSLINE3 as OuAddressLine3,
ouaddress.ADDRESSLINE4 as OuAddressLine4,
ouaddress.ADDRESSLINE4 as OuAddressLine5,
cityou.CITYID as OuCityId,
cityou.CITYCODE as OuCityCode,
cityou.CITYNAME as  OuCityName,
ouaddress.ZIPCODE  as OuZip,
isnull(partyaddress.ADDRESSLINE1,'') as PartyBranchAddressLine1,
isnull(partyaddress.ADDRESSLINE2,'')  as PartyBranchAddressLine2,
isnull(partyaddress.ADDRESSLINE3,'')  as PartyBranchAddressLine3,
isnull(partyaddress.ADDRESSLINE4,'')  as PartyBranchAddressLine4,
isnull(partyaddress.ADDRESSLINE4,'')  as PartyBranchAddressLine5,
isnull(city.CITYID ,-1)as PartyBranchCityId,
isnull(city.CITYCODE,'') as PartyBranchCityCode,
isnull(city.CITYNAME,'') as  PartyBranchCityName,
partyaddress.ZIPCODE  as PartyBranchZip,
itemparty.ITEMID as ItemId,
item.ITEMCODE as ItemCode,
item.ITEMNAME as ItemName,
uom.UOMID as UomId,
uom.UOMCODE as UomCode,
uom.UOMNAME as UomName,
Max(head.DOCUMENTNUMBER) as DocumentNumber,
Max(head.DOCUMENTDATE) as DocumentDate,
--sum(isnull(Schrec.SchedulePending,0)) as Immediate,
max(isnull(immediate.Immediate,0)) as Immediate,
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST( mrprundetail.REQUIREDPERIOD as Datetime) - 1) +1 =1
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST(max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1 
else
0
end )as W1,
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST( mrprundetail.REQUIREDPERIOD as Datetime) - 1) +1 =2
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST(max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1 
else
0
end )as W2,
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST( mrprundetail.REQUIREDPERIOD as Datetime) - 1) +1 =3
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST(max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1 
else
0
end )as W3,
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST( mrprundetail.REQUIREDPERIOD as Datetime) - 1) +1 =4
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST( max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1 
else
0
end )as W4,
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST( mrprundetail.REQUIREDPERIOD as Datetime) - 1) +1 =5
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST(max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1 
else
0
end )as W5,
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST( mrprundetail.REQUIREDPERIOD as Datetime) - 1) +1 =6
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST( max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1 
else
0
end )as W6,
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST( mrprundetail.REQUIREDPERIOD as Datetime) - 1) +1 =7
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST(max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1 
else
0
end )as W7,
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST( mrprundetail.REQUIREDPERIOD as Datetime) - 1) +1 =8
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST(max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1
else
0
end )as W8,
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST( mrprundetail.REQUIREDPERIOD as Datetime) - 1) +1 =9
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST( max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1 
else
0
end )as W9,
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST( mrprundetail.REQUIREDPERIOD as Datetime) - 1) +1 =10
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST( max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1 
else
0
end )as W10,
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST( mrprundetail.REQUIREDPERIOD as Datetime) - 1) +1 =11
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST( max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1 
else
0
end )as W11,
( case when datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(MONTH, DATEDIFF(MONTH, 0, ':periodfromdate'), 0)), 0)), 0),  CAST( mrprundetail.REQUIREDPERIOD as Datetime) - 1) +1 =12
then 
datediff(week, dateadd(week, datediff(week, 0, dateadd(month, datediff(month, 0,DATEADD(yy,    DATEDIFF(yy,    0, ':periodfromdate'), 0)), 0)), 0),  CAST( max(  perioddetail.SUBPERIODTODATE) as Datetime) - 1) +1 
else
0
end )as W12,
(select  CAST( DAY(b.SUBPERIODFROMDATE) as varchar(10)) +'/'+  CAST( month(b.SUBPERIODFROMDATE) as varchar(10)) + ' - '+ CAST( DAY(b.SUBPERIODTODATE) as varchar(10)) +'/'+  CAST( month(b.SUBPERIODTODATE) as varchar(10))  
from
MGBPERIOD a ,MGBPERIODDETAIL b where a.GBPERIODID=b.GBPERIODID and a.PERIODTYPE=:periodtype and a.GBPERIODFROMDATE<=':periodfromdate' and a.GBPERIODTODATE>=':periodtodate'
and SLNO=:week) as W1Date,
(select  CAST( DAY(b.SUBPERIODFROMDATE) as varchar(10)) +'/'+  CAST( month(b.SUBPERIODFROMDATE) as varchar(10)) + ' - '+ CAST( DAY(b.SUBPERIODTODATE) as varchar(10)) +'/'+  CAST( month(b.SUBPERIODTODATE) as varchar(10))  
from
MGBPERIOD a ,MGBPERIODDETAIL b where a.GBPERIODID=b.GBPERIODID and a.PERIODTYPE=:periodtype and a.GBPERIODFROMDATE<=':periodfromdate' and a.GBPERIODTODATE>=':periodtodate'
and SLNO=(:week)+1) as W2Date,
(select  CAST( DAY(b.SUBPERIODFROMDATE) as varchar(10)) +'/'+  CAST( month(b.SUBPERIODFROMDATE) as varchar(10)) + ' - '+ CAST( DAY(b.SUBPERIODTODATE) as varchar(10)) +'/'+  CAST( month(b.SUBPERIODTODATE) as varchar(10))  
from
MGBPERIOD a ,MGBPERIODDETAIL b where a.GBPERIODID=b.GBPERIODID and a.PERIODTYPE=:periodtype and a.GBPERIODFROMDATE<=':periodfromdate' and a.GBPERIODTODATE>=':periodtodate'
and SLNO=(:week)+2) as W3Date,
(select  CAST( DAY(b.SUBPERIODFROMDATE) as varchar(10)) +'/'+  CAST( month(b.SUBPERIODFROMDATE) as varchar(10)) + ' - '+ CAST( DAY(b.SUBPERIODTODATE) as varchar(10)) +'/'+  CAST( month(b.SUBPERIODTODATE) as varchar(10))  
from
MGBPERIOD a ,MGBPERIODDETAIL b where a.GBPERIODID=b.GBPERIODID and a.PERIODTYPE=:periodtype and a.GBPERIODFROMDATE<=':periodfromdate' and a.GBPERIODTODATE>=':periodtodate'
and SLNO=(:week)+3) as W4Date,
(select CAST( DAY(b.SUBPERIODFROMDATE) as varchar(10)) +'/'+  CAST( month(b.SUBPERIODFROMDATE) as varchar(10)) + ' - '+ CAST( DAY(c.SUBPERIODTODATE) as varchar(10)) +'/'+  CAST( month(c.SUBPERIODTODATE) as varchar(10)) 
from
MGBPERIOD a ,MGBPERIODDETAIL b,MGBPERIODDETAIL c where a.GBPERIODID=b.GBPERIODID and a.PERIODTYPE=:periodtype and a.GBPERIODFROMDATE<=':periodfromdate' and a.GBPERIODTODATE>=':periodtodate' and a.GBPERIODID=c.GBPERIODID
and b.SLNO=(:week)+4  and c.SLNO=(:week)+5 ) as W56Date,
(select  CAST( DAY(b.SUBPERIODFROMDATE) as varchar(10)) +'/'+  CAST( month(b.SUBPERIODFROMDATE) as varchar(10)) + ' - '+ CAST( DAY(c.SUBPERIODTODATE) as varchar(10)) +'/'+  CAST( month(c.SUBPERIODTODATE) as varchar(10)) 
from
MGBPERIOD a ,MGBPERIODDETAIL b,MGBPERIODDETAIL c where a.GBPERIODID=b.GBPERIODID and a.PERIODTYPE=:periodtype and a.GBPERIODFROMDATE<=':periodfromdate' and a.GBPERIODTODATE>=':periodtodate' and a.GBPERIODID=c.GBPERIODID
and b.SLNO=(:week)+6  and c.SLNO=(:week)+7 ) as W78Date,
(select  CAST( DAY(b.SUBPERIODFROMDATE) as varchar(10)) +'/'+  CAST( month(b.SUBPERIODFROMDATE) as varchar(10)) + ' - '+ CAST( DAY(c.SUBPERIODTODATE) as varchar(10)) +'/'+  CAST( month(c.SUBPERIODTODATE) as varchar(10))  
from
MGBPERIOD a ,MGBPERIODDETAIL b,MGBPERIODDETAIL c where a.GBPERIODID=b.GBPERIODID and a.PERIODTYPE=:periodtype and a.GBPERIODFROMDATE<=':periodfromdate' and a.GBPERIODTODATE>=':periodtodate' and a.GBPERIODID=c.GBPERIODID
and b.SLNO=(:week)+8  and c.SLNO=(:week)+11 ) as W912Date
from
MGBPERIODDETAIL perioddetail 
left outer join  MGBPERIOD gbperiod  ON( perioddetail.GBPERIODID=gbperiod.GBPERIODID  and gbperiod.periodtype=:periodtype  and gbperiod.GBPERIODFROMDATE<=':periodfromdate' and  gbperiod.GBPERIODTODATE>=':periodtodate'  )
left outer join 
(
SELECT 
 A.ITEMID,A.PARTYID,C.ouid ,B.*
 FROM 
 MITEMPARTY a, MITEMPARTYDETAIL b ,Mitemou c, 
(select
  MAX(B.ITEMPARTYDETAILID)ITEMPARTYDETAILID,A.ITEMID,A.PARTYID
  from 
  MITEMPARTY a, MITEMPARTYDETAIL b , MITEMOU c 
  where a.ITEMID=c.ITEMID
  and c.OUID in(:ouid ) and a.ITEMPARTYID=b.ITEMPARTYID and b.EFFECTIVEFROM<=':periodtodate'
   and b.EFFECTIVETO>=':periodtodate' and a.ITEMPARTYTYPE=0 
   GROUP BY A.ITEMID,A.PARTYID)SUB 
   WHERE  a.ITEMPARTYID=b.ITEMPARTYID
   AND A.ITEMID=SUB.ITEMID 
   AND A.PARTYID=SUB.PARTYID
   AND B.ITEMPARTYDETAILID=SUB.ITEMPARTYDETAILID
    and a.itemid=c.itemid and c.OUID in(:ouid )
 --  AND  A.ITEMID=-1499996543 
   --AND B.ITEMPARTYDETAILID= -1499820937 
   )itemparty on (1=1)
left outer join TMRPRUN mrprun on(mrprun.MRPRUNID=:mrprunid)
left outer join TMRPRUNDETAILS mrprundetail on(mrprun.MRPRUNID=mrprundetail.MRPRUNID  and  mrprundetail.REQUIREDPERIOD between perioddetail.SUBPERIODFROMDATE and perioddetail.SUBPERIODTODATE and itemparty.ITEMID=mrprundetail.PLANITEMID)  
left outer join  TMRPACTION mrpaction on(itemparty.ITEMID=mrpaction.PLANITEMID and itemparty.PARTYID=mrpaction.PARTYID and mrpaction.MRPRUNID=:mrprunid
                                        and mrpaction.MRPRUNID=mrprun.MRPRUNID and mrpaction.MRPRUNDETAILID=mrprundetail.MRPRUNDETAILID)  
left outer join   
( select    (b.SLNO-:week) as weeknum,SUBPERIODFROMDATE, SUBPERIODTODATE from
MGBPERIOD a,MGBPERIODDETAIL  b
 where PERIODTYPE=:periodtype and GBPERIODFROMDATE<=':periodfromdate' and GBPERIODTODATE>=':periodtodate'
 and a.GBPERIODID=b.GBPERIODID
 ) weeknumber     on(mrprundetail.REQUIREDPERIOD between weeknumber.SUBPERIODFROMDATE and weeknumber.SUBPERIODTODATE  )
left outer join MMRP mmrp on(mrprun.MRPID=mmrp.MRPID and mmrp.OUID in(:ouid))
  left outer join
 (
  select * from  #temp
 ) schedule on(schedule.PLANITEMID=mrprundetail.PLANITEMID and schedule.PLANSKUID=mrprundetail.PLANSKUID and cast(schedule.REQUIREDPERIOD as Date)=mrprundetail.REQUIREDPERIOD  )
left outer join
(
select planitemid,planskuid,sum(Immediate) as Immediate
from 
(select 
  planitemid,planskuid,  
  case when requiredperiod=(select MIN(requiredperiod) from TMRPRUNDETAILS where mrprunid=:mrprunid) then SCHEDULEDRECEIPTS else 0 end as Immediate
  from TMRPRUNDETAILS  
  where mrprunid=:mrprunid )a group by planitemid,planskuid
) immediate on(immediate.PLANITEMID=itemparty.itemid )
left outer join MPARTY party on(itemparty.PARTYID=party.PARTYID)
left outer join MPARTYBRANCH brnach on(brnach.partyid=itemparty.PARTYID and brnach.partybranchtype=0)
left outer join MADDRESS partyaddress on(brnach.PARTYBRANCHID=partyaddress.OBJECTID and partyaddress.OBJECTTYPEID=-1899999839 )
left outer join MADDRESS ouaddress on(itemparty.OUId=ouaddress.OBJECTID and ouaddress.OBJECTTYPEID=-1899999977 )
left outer join mcity city on(city.CITYID=partyaddress.CITYID )
left outer join mcity cityou on(cityou.CITYID=ouaddress.CITYID )
left outer join MITEM item on(itemparty.ITEMID=item.ITEMID )
left outer join MITEMOU itemOu on(item.ItemId=itemOu.ITEMID and itemOu.OUid=mmrp.OUID )
left outer join muom uom on(item.stockuomid=uom.uomid )
left outer join TMMDETAIL dtl on(dtl.DOCUMENTDETAILID=itemparty.DOCUMENTDETAILID)
left outer join TMMHEAD head on(head.DOCUMENTID=dtl.DOCUMENTID)
 left outer join
            (
            Select
               a.ItemId,
               a.skuid,    
               sum(CASE WHEN ((CUM_Schedule - Received) <= 0) then 0     
                      WHEN ((CUM_Schedule - Received) <= ScheduleQuantity)  then (CUM_Schedule-Received)
                    ELSE  ScheduleQuantity   END)  SchedulePending
             From (
               Select 
                a.itemid, 
                a.skuid,
               (a.Quantity - b.PendingQuantity) as Received,
               case when S.ScheduleDate IS null then a.PendingDate  else  s.ScheduleDate end ScheduleDate,
               case when S.ScheduleQuantity IS null then a.Quantity  else  s.ScheduleQuantity end ScheduleQuantity,
               isnull((Select SUM(cs.Schedulequantity)  From TMMSCHEDULE cs  Where (cs.DocumentDetailId = s.DocumentDetailId and cs.SlNo <= s.SlNo)),a.Quantity)  as CUM_Schedule
            from
              vwallocation a left outer join
              TMMSCHEDULE S  on ( A.objectid = S.DOCUMENTDETAILID and a.objecttypeid=-1899997854),
              tpendingallocation b, mbiztransactiontype c
            where
              a.allocationid=b.allotedallocationid
              and a.AllocationNature in ( 1) 
             and a.ALLOCATIONTYPE in ( 0) 
              and a.biztransactiontypeid=c.biztransactiontypeid
              and c.biztransactionclassid  in (-1499999975,-1399999841,-1399999916,-1799999919,-1799999910,-1499999974,-1399999908,-1799999918,-1399999941,-1399999945,-1399999944,-1399999943,-1399999942,-1399999940)    --''Po,Purchase Contract,Wo,Pr,Inpection,PoMIN,Sub Contract Indent,MIN And Inspection,SubContract Inspection,SubContract Order,Subcontractor DC,Subcontract MIN,SubContract MIN and Inspection,SubContract Rework DC 
              and c.INCLUDEFORPLANNING=0 --only Include for planning Type should load
              and a.ouid in(:ouid)
             and  a.OutputType=1--output
             ) as A
              where  a.ScheduleDate < (select MIN(requiredperiod) from TMRPRUNDETAILS where MRPRUNID=:mrprunid)
            group by
              Itemid,skuid
            ) Schrec  on(Schrec.itemid=itemparty.ITEMID and Schrec.skuid=-1)
     ---left outer join MGBPERIODDETAIL perioddetail on(itemparty.EFFECTIVEFROM>= perioddetail.SUBPERIODFROMDATE and itemparty.EFFECTIVEFROM<=perioddetail.SUBPERIODTODATE)
      -- left outer join  MGBPERIOD gbperiod  ON( perioddetail.GBPERIODID=gbperiod.GBPERIODID   )
where 1=1
 AND gbperiod.PERIODTYPE=:periodtype
--and  mrpaction.MRPRUNID=1482142478
--and mrpaction.MRPACTIONID=-1492624635
-- AND itemparty.ITEMID=-1899999971
   and itemparty.EFFECTIVEFROM <=':periodtodate' 
   and itemparty.EFFECTIVETO >=':periodtodate' 
----AND   gbperiod.PERIODTYPE IS NOT NULL
";





                    // As in the other path, the criteria step sees the SQL before substitution.
                    // This path uses the with-zero variant of that step.
                    Query = ApplyPurchaseScheduleWithZeroReport(Query, CriteriaDTO, LoginDTO);
                    // mrprunid also drives the immediate subquery. For each item and SKU, it sums
                    // run-detail scheduled receipts only at the run's earliest required period;
                    // for example, 30 at that period and 20 later give 30. The report takes the
                    // max over each group. Because that join matches on item alone, an item with
                    // several SKUs meets several immediate rows, and max picks the largest.
                    String[] paramname2 = { "ouid", "mrprunid", "periodtype", "periodfromdate", "periodtodate", "week", "replacefieldparty" };
                    // Count1 again supplies the base sub-period for weeknum and for the W1Date to
                    // W912Date labels. On this path the W1 to W12 index is taken from the run
                    // detail's REQUIREDPERIOD instead of an action due date.
                    Object[] paramvalue2 = { OuId, MRPRUNHEADERID, PeriodType, PeriodFromDate, PeriodTodate, Count1, ddd };

                    // Substitution happens after the criteria step and before the grouping text is
                    // appended, in the same order as the other path. The party condition held in
                    // ddd travels as replacefieldparty, and it is empty when no party was chosen.
                    Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, paramname2, paramvalue2);
                    // Grouping includes GBPERIODDETAILID, which keeps sub-periods apart even when
                    // they share a name and REQUIREDPERIOD is null for links without run details.
                    // Ordering by party, item, sub-period id and required date lays out each
                    // item's sub-periods in sequence.
                    Query = Query + @"
group by mrprundetail.REQUIREDPERIOD,perioddetail.SUBPERIODNAME,mrpaction.PARTYID,mrpaction.PARTYBRANCHID,
party.PARTYID , 
party.PARTYCODE ,
party.PARTYName, 
brnach.PARTYBRANCHID , 
brnach.PARTYBRANCHCODE ,
brnach.PARTYBRANCHName ,
ouaddress.ADDRESSLINE1 ,
ouaddress.ADDRESSLINE2 ,
ouaddress.ADDRESSLINE3 ,
ouaddress.ADDRESSLINE4 ,
ouaddress.ADDRESSLINE4 ,
cityou.CITYID ,
cityou.CITYCODE,
cityou.CITYNAME ,
ouaddress.ZIPCODE ,
partyaddress.ADDRESSLINE1,
partyaddress.ADDRESSLINE2 ,
partyaddress.ADDRESSLINE3 ,
partyaddress.ADDRESSLINE4 ,
partyaddress.ADDRESSLINE4,
city.CITYID ,
city.CITYCODE,
city.CITYNAME ,
partyaddress.ZIPCODE,
itemparty.ITEMID,
item.ITEMCODE ,
item.ITEMNAME,
uom.UOMID,
uom.UOMCODE,
uom.UOMNAME 
,perioddetail.GBPERIODDETAILID 
--,head.DOCUMENTNUMBER,
--head.DOCUMENTDATE 
order by party.PARTYID,itemparty.ITEMID,perioddetail.GBPERIODDETAILID,mrprundetail.REQUIREDPERIOD,mrpaction.PARTYBRANCHID
";


                    // This call must reach the session that created #temp, since a # table is
                    // visible only there. FirstNumber and MaxResult page the result as in the
                    // other path.
                    lstTempMrpPurchaseScheduleReport = GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<TalraVia.DTO.MRPRun.MrpPurchaseScheduleReportDTO>(Query, LoginDTO, FirstNumber, MaxResult);

                }

                // Both paths converge here. Fill receives 1, the base sub-period count converted
                // to Int64, and the page of rows, and its returned list is what gets serialized.
                lstTempMrpPurchaseScheduleReport = Fill(1, Convert.ToInt64(Count1), lstTempMrpPurchaseScheduleReport);
                // Commits only after every query and Fill have succeeded. On the zero-type path
                // this includes the temp-table step run earlier in the same session.
                GenericLazyLoadingFrameDAL.Commit();
                // The serialized list is the method's only output, and no separate row count is
                // returned.
                return CommonFunctionFrameDAL.SerializeJosn(lstTempMrpPurchaseScheduleReport);
               



            }
            catch (Exception ex)
            {
                // The null check covers failures raised during criteria validation, before the DAL
                // was created. Those failures have no session to roll back.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    // Undoes the session's work before the exception is passed on, so nothing from
                    // a failed report run is committed.
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                // NotFoundException from validation, conversion errors from the criteria and
                // database errors all reach the caller through this same rethrow.
                throw ex;
            }
            finally
            {
                // Both references are cleared on every exit, whether the method succeeded or
                // failed.
                CommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
            }

        }

    }
}
