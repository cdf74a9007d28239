/*
 * Builds and runs two MRP run reports as hand-written SQL for this partial class. Each method
 * reads its parameters from the first criteria section by lowercased field name and stops early
 * when a required run or MRP identifier is missing. It then picks a SQL text and extends it twice
 * through an Apply helper: first with the request criteria, then with the login user's criteria.
 * Next, ChangedByNamedParam receives the text with names and values paired by position, and the
 * result runs through a GenericNhibernateFrameDAL. The working report groups run detail rows into
 * period subranges and can return a row count instead; the shortage report lists detail rows per
 * item and SKU.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.Odbc;

using TalraVia.DTO.MRPRun;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

namespace TalraVia.CustomCode.MRPRun
{
    public partial class MRPRunDAL : IMRPRunDAL
    {
        /// <summary>
        /// Get MRPWorkingreport
        /// </summary>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public List<MRPRunDetailReportDTO> GetMRPWorkingReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Both helpers are local to this call and are set to null in the finally block on
            // every exit path, including thrown exceptions.
            IGenericFrameDAL IGenericDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // Defaults for absent criteria. If no periodtype field is sent, iPeriodType stays
                // 0 and the :periodtype placeholder is paired with 0. sReplaceFilter starts empty
                // and collects the optional and-clauses that fill :replacefilter.
                int vFilterType = 1;
                string sPeriodId = "";
                string sReplaceFilter = "";
                int iMRPRunType = 1;
                string sMRPId = "";
                string sFromDate = "";
                string sToDate = "";
                string sOUID = "";
                int iPeriodType = 0;
                string sMRPRunId = "";

                // A null criteria object fails with UNID0077, and an empty section list fails with
                // UNID0078, before the loop indexes SectionCriteriaList[0].
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0078);
                }

                    // Only the first section is scanned. Names are compared after ToLower, so
                    // "MRPRunId" and "mrprunid" both match. If a field is repeated, the last value
                    // wins for the scalar fields, but mrpid and mrpruntype append one clause per
                    // occurrence.
                    for (int i = 0;  i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "reporttype")
                        {
                            vFilterType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                    {
                        sOUID = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }



                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "mrprunid")
                    {
                        sMRPRunId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "mrpid".ToLower())
                    {
                        sMRPId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        // Keeps only digits, commas and hyphens so the value can sit inside an SQL
                        // in-list. For example, "12, 15a" becomes "12,15". An input with no digits
                        // leaves an empty list, "in()".
                        sMRPId = new string(sMRPId.Where(c => char.IsDigit(c) || c == ',' || c == '-').ToArray());
                        // Continuing the example, the clause added is " and  mrprun.mrpid
                        // in(12,15)". It later replaces :replacefilter inside the inner grouped
                        // query, so it restricts which run header rows are joined.
                        sReplaceFilter = sReplaceFilter + " and  mrprun.mrpid in(" + sMRPId + ")";
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "mrpruntype".ToLower())
                    {
                        iMRPRunType =Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        // Convert.ToInt32 means only an integer reaches this clause; non-numeric
                        // text throws before anything is appended. A value of 2 adds " and
                        // mrprun.Type in(2)".
                        sReplaceFilter = sReplaceFilter + " and  mrprun.Type in(" + iMRPRunType+ ")";
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        // The field value is read as Int64, passed to FromEpoch, and the returned
                        // date is formatted as yyyy/MM/dd, for example 2024/03/05.
                        sToDate = ICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        sFromDate = ICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");

                    }

                    // periodtype feeds the "gbperiod.PERIODTYPE in (:periodtype)" condition, which
                    // decides which period definition supplies the subranges rows are grouped
                    // into.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtype".ToLower())
                    {
                        iPeriodType =Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                    }
                }



                // Unlike the shortage report, this report has no fallback lookup; a missing
                // mrprunid always fails with UNID0187.
                if (sMRPRunId == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0187);
                }
                // The round trip through Int64 rejects non-numeric text with a FormatException and
                // normalises the value, so " 007 " becomes "7" before it replaces :mrprunid.
                sMRPRunId = Convert.ToString(Convert.ToInt64(sMRPRunId));

                string sSql = "";

                // The detail query groups run rows whose plan SKU is -1 into each period subrange
                // containing their required date. Gross, receipts, allocation, net and planned
                // orders are summed, and the maximum WIP is kept. SOH comes from the row dated on
                // the subrange start or on the run's MRP date; projected SOH comes only from the
                // row dated on the subrange end. For a bucket of days 1 to 7 with rows on days 1,
                // 3 and 7, Gross adds all three, SOH is day 1's and PSOH is day 7's. Buckets whose
                // six summed figures are all zero are dropped.
                if (!Count)
                {
                    // The cost join takes MPRODUCTCOST rows of TYPE 0 whose date range covers the
                    // whole bucket, so TotalValue (cost times POR) is null when no such row
                    // exists. SafetyStock is SAFETYDAYS itself when the method is 0. Otherwise it
                    // is the ceiling of SAFETYDAYS times the average daily gross. That average is
                    // total gross divided by the day span between the first and last required
                    // dates, with a span of 0 treated as 1. For example, 300 over 10 days gives
                    // 30, and 3 safety days gives 90.
                    sSql = @"select item.ITEMID             ItemId,
                    item.ITEMCODE           ItemCode,
                    item.ITEMNAME           ItemName,
                    muom.UOMID              PurchaseUOMId,
                    muom.UOMCODE            PurchaseUOMCode,
                    muom.UOMNAME            PurchaseUOMName,
                    itemou.ISMAKEORBUY      IsMakeOrBuy,
                    itemou.LOWESTLEVELINBOM LowestLevelInBOM,
                    itemou.LEADTIME         LeadTime,
                    itemou.LOTSIZE          LotSize,
                    itemou.MAXLEVEL         MaxLevel,
                    ia.slno                 AS SlNo,
                    ia.SUBPERIODNAME        AS SubPeriodName,
                    ia.SUBPERIODFROMDATE    Date,
                    ia.Gross                AS TotalGrossRequirement,
                    ia.soh                  AS SOH,
                    ia.SR                   AS ScheduledReceipts,
                    ia.PSOH                 AS ProjectedSOH,
                    ia.Allocation           AS Allocation,
                    ia.Net                  AS NetRequirement,
                    ia.POR                  AS PlannedOrderReceipts,
                    ia.PORL                 AS PlannedOrderReleases,
                    ia.WIP                  AS WIP,
                    itemou.SAFETYSTOCKMETHOD as SafetyStockMethod,
                    mp.TOTALCOST as TotalCost, 
                    mp.TOTALCOST * ia.POR as TotalValue,
                    (case when itemou.SAFETYSTOCKMETHOD =0 then (itemou.SAFETYDAYS) else ceiling( (mpr.Average*itemou.SAFETYDAYS)) end) as SafetyStock
            from   (select mrprundetail.planitemid,
                            mrprundetail.planskuid,  
                            gbperioddetail.slno,
                            gbperioddetail.SUBPERIODNAME,
                            gbperioddetail.SUBPERIODFROMDATE,
                            gbperioddetail.SUBPERIODTODATE,
                            Sum(mrprundetail.TOTALGROSSREQUIREMENT) Gross,
            sum(case when gbperioddetail.SUBPERIODFROMDATE =mrprundetail.REQUIREDPERIOD then  mrprundetail.soh else case when CAST(mrprun.MRPDATE as date)=mrprundetail.REQUIREDPERIOD then mrprundetail.soh else 0 end  end) as SOH,
                            Sum(mrprundetail.SCHEDULEDRECEIPTS)     SR,
            sum(case when gbperioddetail.SUBPERIODTODATE=mrprundetail.REQUIREDPERIOD then  mrprundetail.projectedsoh else 0 end) as PSOH,
                            Sum(mrprundetail.ALLOCATION)            Allocation,
                            Sum(mrprundetail.NETREQUIREMENT)        Net,
                            Sum(mrprundetail.PLANNEDORDERRECEIPTS)  POR,
                            Sum(mrprundetail.PLANNEDORDERRELEASES)  PORL,
                            Max(mrprundetail.WIP)                   WIP
                    from   tmrprun mrprun,
                            TMRPRUNDETAILS mrprundetail,
                            MGBPERIOD gbperiod,
                            MGBPERIODDETAIL gbperioddetail
                    where  mrprun.mrprunid = mrprundetail.mrprunid
                            AND gbperiod.GBPERIODID = gbperioddetail.GBPERIODID
                            AND mrprundetail.requiredperiod >= gbperioddetail.SUBPERIODFROMDATE
                            AND mrprundetail.requiredperiod <= gbperioddetail.SUBPERIODTODATE
                            :replacefilter   
                            and  gbperiod.PERIODTYPE in (:periodtype)  
                            and mrprun.mrprunid=:mrprunid 
                            and mrprundetail.planskuid=-1 
                    group  by gbperioddetail.SUBPERIODNAME,
                            gbperioddetail.SUBPERIODFROMDATE,
                            gbperioddetail.SUBPERIODTODATE,
                            gbperioddetail.slno,
                            mrprundetail.planitemid,mrprundetail.planskuid
                    having Sum(mrprundetail.TOTALGROSSREQUIREMENT) <> 0
                            OR Sum(mrprundetail.SCHEDULEDRECEIPTS) <> 0
                            OR Sum(mrprundetail.ALLOCATION) <> 0
                            OR Sum(mrprundetail.NETREQUIREMENT) <> 0
                            OR Sum(mrprundetail.PLANNEDORDERRECEIPTS) <> 0
                            OR Sum(mrprundetail.PLANNEDORDERRELEASES) <> 0
                            )ia
            left outer join MPRODUCTCOST mp on (ia.planitemid=mp.ITEMID  and ia.PLANSKUID =mp.SKUID 
                                            and mp.FROMDATE <=ia.SUBPERIODFROMDATE and mp.TODATE >=ia.SUBPERIODTODATE 
                                            and mp.TYPE =0 and mp.OUID = :ouid)
            left outer join (select  SUM(a.TOTALGROSSREQUIREMENT) AS GrossReq,
                                MIN(a.REQUIREDPERIOD) as MinDate,
                                MAX(a.REQUIREDPERIOD) as MaxDate, 
                                datediff(D,min(a.REQUIREDPERIOD),max(a.REQUIREDPERIOD)) as DifferenceDays,
                                SUM(a.TOTALGROSSREQUIREMENT)/case when  datediff(D,min(a.REQUIREDPERIOD),max(a.REQUIREDPERIOD))=0 then 1 else  datediff(D,min(a.REQUIREDPERIOD),max(a.REQUIREDPERIOD)) end as Average,
                                a.planitemid as ItemId,a.PLANSKUID as SKUId
                                from TMRPRUNDETAILS a where a.MRPRUNID =:mrprunid group by a.planitemid,a.PLANSKUID) mpr on (ia.PLANITEMID =mpr.ItemId and ia.PLANSKUID =mpr.SKUId ),
                    MITEM item
                    LEFT OUTER JOIN mitemou itemou
                    ON ( itemou.ITEMID = item.ITEMID
                        AND itemou.OUID = :ouid ),
                    MUOM
            where  1 = 1
                    AND ia.planitemid = item.ITEMID
                    AND item.PURCHASEUOMID = muom.UOMID 
";


                }
                else
                {
                    // The count text repeats the inner grouping, filters and HAVING of the detail
                    // text and the joins to item, item-OU and UOM. It leaves out the cost and
                    // average joins and the ordering, since only count(*) is read.
                    sSql = @"select
      count(*)
           from   (select mrprundetail.planitemid,
                     gbperioddetail.slno,
                     gbperioddetail.SUBPERIODNAME,
                     gbperioddetail.SUBPERIODFROMDATE,
                     Sum(mrprundetail.TOTALGROSSREQUIREMENT) Gross,
        sum(case when gbperioddetail.SUBPERIODFROMDATE=mrprundetail.REQUIREDPERIOD then  mrprundetail.soh else 0 end) as SOH,
                     Sum(mrprundetail.SCHEDULEDRECEIPTS)     SR,
        sum(case when gbperioddetail.SUBPERIODTODATE=mrprundetail.REQUIREDPERIOD then  mrprundetail.projectedsoh else 0 end) as PSOH,
                     Sum(mrprundetail.ALLOCATION)            Allocation,
                     Sum(mrprundetail.NETREQUIREMENT)        Net,
                     Sum(mrprundetail.PLANNEDORDERRECEIPTS)  POR,
                     Sum(mrprundetail.PLANNEDORDERRELEASES)  PORL,
                     Max(mrprundetail.WIP)                   WIP
              from   tmrprun mrprun,
                     TMRPRUNDETAILS mrprundetail,
                     MGBPERIOD gbperiod,
                     MGBPERIODDETAIL gbperioddetail
              where  mrprun.mrprunid = mrprundetail.mrprunid
                     AND gbperiod.GBPERIODID = gbperioddetail.GBPERIODID
                     AND mrprundetail.requiredperiod >= gbperioddetail.SUBPERIODFROMDATE
                     AND mrprundetail.requiredperiod <= gbperioddetail.SUBPERIODTODATE
                     :replacefilter   
                     and  gbperiod.PERIODTYPE in (:periodtype)  
                     and mrprun.mrprunid=:mrprunid 
                     and mrprundetail.planskuid=-1 
             group  by gbperioddetail.SUBPERIODNAME,
                        gbperioddetail.SUBPERIODFROMDATE,
                        gbperioddetail.SUBPERIODTODATE,
                        gbperioddetail.slno,
                        mrprundetail.planitemid,mrprundetail.planskuid
              having Sum(mrprundetail.TOTALGROSSREQUIREMENT) <> 0
                      OR Sum(mrprundetail.SCHEDULEDRECEIPTS) <> 0
                      OR Sum(mrprundetail.ALLOCATION) <> 0
                      OR Sum(mrprundetail.NETREQUIREMENT) <> 0
                      OR Sum(mrprundetail.PLANNEDORDERRECEIPTS) <> 0
                      OR Sum(mrprundetail.PLANNEDORDERRELEASES) <> 0
                      )ia,
             MITEM item
             LEFT OUTER JOIN mitemou itemou
               ON ( itemou.ITEMID = item.ITEMID
                    AND itemou.OUID = :ouid ),
             MUOM
      where  1 = 1
             AND ia.planitemid = item.ITEMID
             AND item.PURCHASEUOMID = muom.UOMID 
";
                }


                // Each call returns a new SQL text, so the order matters: request criteria are
                // applied first, then the criteria attached to the logged-in user.
                sSql = this.ApplyGetMRPWorkingReport(sSql, CriteriaDTO, LoginDTO);
                sSql = this.ApplyGetMRPWorkingReport(sSql, LoginDTO.UserCriteriaDTO, LoginDTO);


                // Ordering is added only to the detail query, after both Apply calls. Rows come
                // back by item code and then by subrange serial number, which keeps paging by
                // FirstNumber and MaxResult stable.
                if (!Count)
                {
                    sSql += @"order by item.ITEMCODE,ia.slno 
";
                    
                }




                 // Title and Values are parallel arrays matched by index, so :mrprunid pairs with
                 // sMRPRunId and :ouid with LoginDTO.WorkOUId. Adding a placeholder means
                 // inserting its name and value at the same position in both arrays.
                 string[] Title = { "periodid", "ouid", "periodfromdate", "periodtodate", "replacefilter","mrprunid", "periodtype" };
                object[] Values = { sPeriodId, LoginDTO.WorkOUId, sFromDate, sToDate, sReplaceFilter,sMRPRunId , iPeriodType};
                sSql = ICommonFunctionFrameDAL.ChangedByNamedParam(sSql, Title, Values);


                // The detail path hands paging to ExceuteSelectQuery and casts its IList result to
                // List for the return type.
                if (!Count)
                {
                    IList<MRPRunDetailReportDTO> IListMRPReportDTO = IGenericDAL.ExceuteSelectQuery<MRPRunDetailReportDTO>(sSql, LoginDTO, FirstNumber, MaxResult);
                    return (List<MRPRunDetailReportDTO>)IListMRPReportDTO;
                }
                else
                {
                    List<MRPRunDetailReportDTO> IListMRPReportDTO = new List<MRPRunDetailReportDTO>();
                    MRPRunDetailReportDTO MRPRunDetailReportDTO = new MRPRunDetailReportDTO();
                    // In count mode the result is a one-element list whose single DTO carries only
                    // NumberOfRecords, as computed by TotalCountSql over the count text.
                    int iTotalNumberOfRecords = IGenericDAL.TotalCountSql(sSql, LoginDTO, true);
                    MRPRunDetailReportDTO.NumberOfRecords = iTotalNumberOfRecords;
                    IListMRPReportDTO.Add(MRPRunDetailReportDTO);
                    return IListMRPReportDTO;
                }

             
            }
            catch (Exception ec)
            {
                throw ec;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
                IGenericDAL = null;
            }
        }

        /// <summary>
        /// Get MRP Report
        /// </summary>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public IList<MrpRunShortageReportDTO> GetShortageReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Same per-call helper pattern as the working report; both references are cleared in
            // the finally block.
            IGenericFrameDAL IGenericDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string sSql = "";

                // -1 means the filter was not sent. Only an explicit 0 adds the matching shortage
                // condition further down, and any other number leaves the query unfiltered.
                int iShortageFilter = -1;
                int iShortageFilterwithSchedule = -1;
                string sMRPRunId = "";
                string sMRPId = "";

                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0179);
                }
                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0078);
                }

                // Only the first section is read, and names are matched in lowercase. A repeated
                // field keeps its last value.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "shortagerequired")
                    {
                        iShortageFilter = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "shortagewithschedulereceipt")
                    {
                        iShortageFilterwithSchedule = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }


                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "mrprunid")
                    {
                        sMRPRunId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "mrpid")
                    {
                        sMRPId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                }
                // mrpid is required here even when a run id is given, because the SQL filters on
                // both :mrprunid and :mrpid. A run that belongs to a different MRP therefore
                // returns no rows.
                if (sMRPId == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0179);
                }
                // Normalising through Int64 rejects non-numeric input and strips whitespace and
                // leading zeros before the value is used below.
                sMRPId = Convert.ToString(Convert.ToInt64(sMRPId));
                // Without a run id, the highest Mrprunid among this MRP's runs with TYPE 1 is
                // used. The second empty check covers a lookup that returns no row or a value that
                // converts to an empty string, and fails with UNID0187.
                if (sMRPRunId == "")
                {
                    IList<MRPRunDTO> list = IGenericDAL.ExceuteSelectQuery<MRPRunDTO>(@"select  MAX(Mrprunid) MRPRunId  from  TMRPRUN a, MMRP b  where a.MRPID=b.MRPID and TYPE=1 and a.MRPID=" + Convert.ToInt64(sMRPId), LoginDTO);
                    if (list.Count > 0)
                        sMRPRunId = Convert.ToString(list[0].MRPRunId);

                    if (sMRPRunId == "")
                    {
                        throw new NotFoundException(ExceptionMessages.UNID0187);
                    }

                }
                // Whether supplied or looked up, the run id goes through the same Int64
                // normalisation before it replaces :mrprunid.
                sMRPRunId = Convert.ToString(Convert.ToInt64(sMRPRunId));


                // One row per run detail line, with no plan SKU restriction. Lines without a
                // matching MSKU row show 'None' as SKU code and name. Shortage is gross minus SOH
                // and may be negative. ShortageWithSchReceipts also subtracts scheduled receipts
                // and is clamped at 0. For example, gross 100, SOH 30 and receipts 50 give 70 and
                // 20; with receipts 80, the second column is 0.
                sSql = @"Select 
C.ITEMID as ItemId, 
C.ItemCode as ItemCode, 
C.ItemName as ItemName, 
b.PLANSKUID as SkuId, 
case when sku.SKUID IS null then 'None' else sku.SKUCODE end as SkuCode, 
case when sku.SKUID IS null then 'None' else sku.SKUNAME end as SkuName, 
b.REQUIREDPERIOD as RequirePeriod, 
b.TOTALGROSSREQUIREMENT as GrossRequirement, 
b.SOH       as SOH, 
(b.TOTALGROSSREQUIREMENT-b.SOH) as Shortage, 
b.scheduledreceipts as ScheduledReceipts,
case when (b.TOTALGROSSREQUIREMENT-b.SOH-b.scheduledreceipts) > 0 then (b.TOTALGROSSREQUIREMENT-b.SOH-b.scheduledreceipts)
 else 0 end as ShortageWithSchReceipts,
b.PLANNEDORDERRECEIPTS as PlanOrderRecipt, 
b.projectedsoh as ProjectedSOH,
uom.UOMCODE as UOMCode 
from 
TMRPRUN a ,TMRPRUNDETAILS b  
left outer join MSKU sku on(b.PLANITEMID=sku.ITEMID and b.PLANSKUID=sku.SKUID), 
MITEM  c, 
muom uom,
mmrp m
where a.MRPRUNID=b.MRPRUNID 
and b.PLANITEMID=c.ITEMID 
and c.PURCHASEUOMID =uom.UOMID
and m.mrpid=a.mrpid
and a.mrprunid=:mrprunid
and m.mrpid=:mrpid
";
                // With shortagerequired set to 0, only lines where gross exceeds SOH are kept,
                // matching a positive Shortage column.
                if (iShortageFilter == 0)
                {
                    sSql += @" and (b.TOTALGROSSREQUIREMENT-b.SOH)>0
";
                }
                else
                {
                    sSql = sSql + "";
                }

                // With shortagewithschedulereceipt set to 0, only lines with a positive
                // ShortageWithSchReceipts remain. Both filters can apply together.
                if (iShortageFilterwithSchedule == 0)
                {
                    sSql += @" and (b.TOTALGROSSREQUIREMENT-b.SOH-scheduledreceipts)> 0 
";
                }
                else
                {
                    sSql = sSql + "";
                }

                // As in the working report, request criteria are applied before the user's own
                // criteria, and each call returns the extended text.
                sSql = this.ApplyShortageReort(sSql, CriteriaDTO, LoginDTO);
                sSql = this.ApplyShortageReort(sSql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Names and values are paired by index, so :mrprunid and :mrpid receive the
                // normalised identifiers.
                string[] Title = { "ouid", "shortagerequired", "shortagewithschedulereceipt", "mrprunid", "mrpid" };
                object[] Values = { LoginDTO.WorkOUId, iShortageFilter, iShortageFilterwithSchedule, sMRPRunId, sMRPId };

                sSql = ICommonFunctionFrameDAL.ChangedByNamedParam(sSql, Title, Values);

                // The shortage report always returns the paged rows directly; it has no separate
                // count branch.
                return IGenericDAL.ExceuteSelectQuery<MrpRunShortageReportDTO>(sSql, LoginDTO, FirstNumber, MaxResult);

            }
            catch (Exception ec)
            {
                throw ec;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
                IGenericDAL = null;
            }
        }
    }
}
