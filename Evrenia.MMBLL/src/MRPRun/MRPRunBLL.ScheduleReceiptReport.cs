/*
 * Builds a native SQL report of scheduled receipts still pending for each item, SKU and date, with
 * one column per business transaction class, and returns it as JSON. ScheduleReceiptReport writes
 * the base query and lets ApplyScheduleReceipt append the caller's criteria. It then puts in the
 * operating unit id, adds the GROUP BY, runs the query through a lazy-loading data-access object
 * and commits. This order matters because filters must reach the WHERE clause before GROUP BY is
 * attached. The class is partial, so the two fields declared here belong to all of MRPRunBLL.
 */
#region Directives
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using System.Threading;
using TalraVia.DTO.MRPRun;
using TalraVia.Poco;
#endregion
namespace Evrenia.MMBLL.MRPRun
{
    //Implements the MRPRunBLL
    public partial class MRPRunBLL : IMRPRunBLL
    {
        private string ErrorFinalPath = "";
        /// <summary>
        /// Being static, this single mutex is shared by every MRPRunBLL instance in the process.
        /// </summary>
        private static Mutex _sessionMutex = new Mutex();
        #region GetMrpRunSchedule_ReceiptReport
        /// <summary>
        /// ScheduleReceiptReport
        /// </summary>
        public string ScheduleReceiptReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL LzyGenDAL = null;
            ICommonFunctionFrameDAL CFDAL = new CommonFunctionFrameDAL();

            // In the outer select each of the fourteen columns sums, for one transaction class,
            // the part of each schedule not yet covered by receipts: CUM_Schedule minus Received,
            // floored at 0 and capped at ScheduleQuantity. Example: schedules of 100 and 100 give
            // CUM_Schedule 100 and 200; with 150 received the first yields 0 (100-150 is negative)
            // and the second 50 (200-150, within 100). Dates on or before today are moved to
            // today, so overdue amounts group under the current date.
            string MRP = "";
            string OutputStr = "";
            IList<MRPRunScheduleReceiptReportDTO> ResultScheduleReceipt = null;
            try
            {
                LzyGenDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The inner query gives one row per allocation, or per schedule row when the
                // allocation has schedules, filtered by allocation nature, type, status, output
                // type, planning flag, the fourteen listed classes and the operating unit.
                // Received is the allocation quantity minus its pending quantity. Without a
                // schedule row, ScheduleDate and ScheduleQuantity fall back to the allocation's
                // pending date and full quantity. CUM_Schedule is the running total of schedule
                // quantities up to this row's SlNo on the same document detail, or the full
                // quantity when there is no schedule.
                MRP = @"
    SELECT a.ItemId as ItemId,item.ItemCode as ItemCode,item.ItemName as ItemName,
 a.skuid as SkuId,sku.skucode as SkuCode,sku.skuName as SkuName,
cast(CASE
   WHEN a.ScheduleDate <= Getdate() THEN Getdate()
   ELSE a.ScheduleDate
 END   as date)   ScheduleDate,
 Sum(CASE WHEN biztransactionclassid = -1499999975 THEN CASE
       WHEN ((CUM_Schedule - Received ) <= 0 ) THEN 0
       WHEN((CUM_Schedule - Received ) <= ScheduleQuantity ) THEN(CUM_Schedule - Received )
       ELSE ScheduleQuantity
     END ELSE 0 END ) PurchaseOrder_SchedulePending,
       Sum(CASE WHEN biztransactionclassid = -1399999841 THEN CASE
      WHEN ((CUM_Schedule - Received ) <= 0 ) THEN 0
      WHEN((CUM_Schedule - Received ) <= ScheduleQuantity ) THEN(CUM_Schedule - Received )
      ELSE ScheduleQuantity
    END ELSE 0 END ) PurchaseContract_SchedulePending,
     Sum(CASE WHEN biztransactionclassid = -1399999916 THEN CASE
      WHEN ((CUM_Schedule - Received ) <= 0 ) THEN 0
      WHEN((CUM_Schedule - Received ) <= ScheduleQuantity ) THEN(CUM_Schedule - Received )
      ELSE ScheduleQuantity
    END ELSE 0 END ) WorkOrder_SchedulePending,
      Sum(CASE WHEN biztransactionclassid = -1799999919 THEN CASE
     WHEN ((CUM_Schedule - Received ) <= 0 ) THEN 0
      WHEN((CUM_Schedule - Received ) <= ScheduleQuantity ) THEN(CUM_Schedule - Received )
      ELSE ScheduleQuantity
    END ELSE 0 END ) PurchaseRequisition_SchedulePending,
      Sum(CASE WHEN biztransactionclassid = -1799999910 THEN CASE
      WHEN ((CUM_Schedule - Received ) <= 0 ) THEN 0
      WHEN((CUM_Schedule - Received ) <= ScheduleQuantity ) THEN(CUM_Schedule - Received )
     ELSE ScheduleQuantity
    END ELSE 0 END ) Inspection_SchedulePending,
      Sum(CASE WHEN biztransactionclassid = -1499999974 THEN CASE
      WHEN ((CUM_Schedule - Received ) <= 0 ) THEN 0
      WHEN((CUM_Schedule - Received ) <= ScheduleQuantity ) THEN(CUM_Schedule - Received )
      ELSE ScheduleQuantity
    END ELSE 0 END ) MaterialInward_SchedulePending,
      Sum(CASE WHEN biztransactionclassid = -1399999908 THEN CASE
     WHEN ((CUM_Schedule - Received ) <= 0 ) THEN 0
     WHEN((CUM_Schedule - Received ) <= ScheduleQuantity ) THEN(CUM_Schedule - Received )
     ELSE ScheduleQuantity
   END ELSE 0 END ) SubContractIndent_SchedulePending,
   Sum(CASE WHEN biztransactionclassid = -1799999918 THEN CASE
    WHEN ((CUM_Schedule - Received ) <= 0 ) THEN 0
    WHEN((CUM_Schedule - Received ) <= ScheduleQuantity ) THEN(CUM_Schedule - Received )
    ELSE ScheduleQuantity
  END ELSE 0 END ) MinInspection_SchedulePending,
   Sum(CASE WHEN biztransactionclassid = -1399999941 THEN CASE
     WHEN ((CUM_Schedule - Received ) <= 0 ) THEN 0
     WHEN((CUM_Schedule - Received ) <= ScheduleQuantity ) THEN(CUM_Schedule - Received )
     ELSE ScheduleQuantity
   END ELSE 0 END ) SubContractInspection_SchedulePending,
      Sum(CASE WHEN biztransactionclassid = -1399999945 THEN CASE
     WHEN ((CUM_Schedule - Received ) <= 0 ) THEN 0
     WHEN((CUM_Schedule - Received ) <= ScheduleQuantity ) THEN(CUM_Schedule - Received )
     ELSE ScheduleQuantity
   END ELSE 0 END ) SubContractOrder_SchedulePending,
      Sum(CASE WHEN biztransactionclassid = -1399999944 THEN CASE
     WHEN ((CUM_Schedule - Received ) <= 0 ) THEN 0
     WHEN((CUM_Schedule - Received ) <= ScheduleQuantity ) THEN(CUM_Schedule - Received )
     ELSE ScheduleQuantity
   END ELSE 0 END ) SubContractDC_SchedulePending,
         Sum(CASE WHEN biztransactionclassid = -1399999943 THEN CASE
     WHEN ((CUM_Schedule - Received ) <= 0 ) THEN 0
     WHEN((CUM_Schedule - Received ) <= ScheduleQuantity ) THEN(CUM_Schedule - Received )
     ELSE ScheduleQuantity
   END ELSE 0 END ) SubContractMin_SchedulePending,
    Sum(CASE WHEN biztransactionclassid = -1399999942 THEN CASE
     WHEN ((CUM_Schedule - Received ) <= 0 ) THEN 0
     WHEN((CUM_Schedule - Received ) <= ScheduleQuantity ) THEN(CUM_Schedule - Received )
     ELSE ScheduleQuantity
   END ELSE 0 END ) SubContractMinInspection_SchedulePending,
    Sum(CASE WHEN biztransactionclassid = -1399999940 THEN CASE
    WHEN ((CUM_Schedule - Received ) <= 0 ) THEN 0
     WHEN((CUM_Schedule - Received ) <= ScheduleQuantity ) THEN(CUM_Schedule - Received )
     ELSE ScheduleQuantity
   END ELSE 0 END ) SubContractReworkDC_SchedulePending
FROM(SELECT a.itemid,
               a.skuid,
               c.biztransactionclassid ,
               (a.Quantity - b.PendingQuantity )                     AS Received,
               CASE
                 WHEN S.ScheduleDate IS NULL THEN a.PendingDate
                 ELSE s.ScheduleDate
               END                                                    ScheduleDate,
               CASE
                 WHEN S.ScheduleQuantity IS NULL THEN a.Quantity
                 ELSE s.ScheduleQuantity
               END                                                    ScheduleQuantity,
               Isnull((SELECT Sum(cs.Schedulequantity)
                       FROM   TMMSCHEDULE cs
                       WHERE  (cs.DocumentDetailId = s.DocumentDetailId
                                AND cs.SlNo <= s.SlNo )), a.Quantity) AS CUM_Schedule
        FROM vwallocation a
               LEFT OUTER JOIN TMMSCHEDULE S
                 ON(A.objectid = S.DOCUMENTDETAILID
                      AND a.objecttypeid = -1899997854),
               tpendingallocation b,
               mbiztransactiontype c
        WHERE  a.allocationid = b.allotedallocationid
               AND a.AllocationNature IN( 1 ) --Only Stock
              AND a.ALLOCATIONTYPE IN ( 0 ) --Only New 
               AND a.biztransactiontypeid = c.biztransactiontypeid
               AND c.biztransactionclassid IN ( -1499999975, -1399999841, -1399999916, -1799999919,
                                                -1799999910, -1499999974, -1399999908, -1799999918,
                                                -1399999941, -1399999945, -1399999944, -1399999943,
                                                -1399999942, -1399999940 ) --''Po,Purchase Contract, Wo, Pr, Inpection, PoMIN, Sub Contract Indent, MIN And Inspection, SubContract Inspection,SubContract Order, Subcontractor DC,Subcontract MIN, SubContract MIN and Inspection,SubContract Rework DC
               AND c.INCLUDEFORPLANNING = 0 --only Include for planning Type should load
               AND a.status IN( 0, 1 ) --only active and Pending//As per suggestion given by KR sir on 12th Oct 2016
               AND a.ouid =:ouid
               AND a.OutputType = 1--output//--output
       ) AS A, Mitem item,msku sku
       where 1=1
       and a.itemid=item.itemid
       and a.skuid= sku.skuid
";

                // Criteria are applied while the text still ends in the WHERE clause that opens
                // with 1=1, so any filters land before GROUP BY is attached.
                MRP = ApplyScheduleReceipt(MRP, CriteriaDTO, LoginDTO);

                // The operating unit id is written into the text in place of the :ouid
                // placeholder, not bound as a parameter, and this happens after criteria are
                // applied.
                MRP = MRP.Replace(":ouid", LoginDTO.WorkOUId.ToString());

                // The GROUP BY repeats the select's date expression word for word, since SQL
                // Server requires each non-aggregated select expression to appear in GROUP BY; the
                // two must be changed together.
                MRP = MRP + @"
 GROUP BY a.Itemid, item.ItemCode, item.ItemName,
a.skuid, sku.skucode, sku.skuName,
cast(CASE
  WHEN a.ScheduleDate <= Getdate() THEN Getdate()
  ELSE a.ScheduleDate
END as date)
";
                 // FirstNumber and MaxResult are handed to the data-access call unchanged along
                 // with the finished query text.
                 ResultScheduleReceipt = LzyGenDAL.ExceuteSelectQuery<MRPRunScheduleReceiptReportDTO>(MRP, LoginDTO, FirstNumber, MaxResult);

                LzyGenDAL.Commit();
                // Serialization runs after Commit, so if it throws, the catch block still calls
                // Rollback on the already committed object before rethrowing.
                OutputStr = CFDAL.SerializeJosn(ResultScheduleReceipt);
                return OutputStr;
            }
            catch (Exception Ex)
            {
                if (LzyGenDAL != null) LzyGenDAL.Rollback();
                throw Ex;
            }
            finally
            {
                LzyGenDAL = null;
                CFDAL = null;
                MRP = "";
                OutputStr = "";
            }
        }
        #endregion

        #region ApplyScheduleReceipt
        /// <summary>
        /// ApplyScheduleReceipt
        /// </summary>
        public string ApplyScheduleReceipt(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CFDAL = new CommonFunctionFrameDAL();

            try
            {
                // With no criteria the query text comes back unchanged.
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the query column it filters on;
                    // the columns use alias a, which at the point of insertion is the derived
                    // table of ScheduleReceiptReport, so these names must stay valid there.
                    string[,] IdFieldArray = new string[,]
                    {
                        {"BiztransactionClassId", "a.biztransactionclassid"},
                        {"ItemId", "a.ItemId"},
                        {"SkuId", "a.SkuId"},  
                    };
                    Hql = CFDAL.ApplyCriteria(Hql, IdFieldArray, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CFDAL = null;
            }
        }
        #endregion

    }

}
