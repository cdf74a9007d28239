/*
 * Produces supplier rating reports by running hand-built SQL through one lazy-loading DAL object
 * per call, so that session temp tables built early stay readable to later statements. Each report
 * reads the first criteria section into date literals, numeric id lists cleaned by ToIdList and
 * "and ..." clause fragments, then fills named placeholders with ChangedByNamedParam. Staging runs
 * in a fixed order: receipt allocations are numbered, given running totals and matched to order
 * schedules in #vpo2minsettlement, and the summary report then aggregates further. The final
 * select is paged or counted in that same session, committed on success and rolled back on any
 * exception. DeleteRatingDetail and GetRating stand apart and build no temp tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.Rating;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.Poco;

namespace TalraVia.CustomCode.Rating
{
   /// <summary>
   /// Builds the supplier rating reports from order, schedule, receipt allocation, non-conformance
   /// and rating-slab tables. Each report method first stages its data in session temp tables, then
   /// reads from them in the same session.
   /// </summary>
   public class RatingDAL : IRatingDAL
    {
       #region VendorRatingReport

       /// <summary>
       /// Detail rating report: one row per order line, schedule and receipt, with delivery,
       /// quality and price points, weighted percentage and grade. When Count is true it returns
       /// one DTO carrying only NumberOfRecords instead of rows.
       /// </summary>
       public List<VendorRatingReportDTO> VendorRatingReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false)
       {
           // Declared outside the try and null until it is constructed, so the catch can tell
           // whether a session exists to roll back. The same instance runs every staging
           // statement, the final read and Commit.
           IGenericLazyLoadingFrameDAL mPOProcessingSheetPrintReportDAL = null;
           // Serves two jobs in this method: FromEpoch turns the period criteria into dates, and
           // ChangedByNamedParam writes values into the SQL text at each :name placeholder before
           // the text is run.
           ICommonFunctionFrameDAL pCommonFunctionFrame = new CommonFunctionFrameDAL();
           // Everything from reading criteria to the final read sits in this try, so a bad
           // criterion value and a failing SQL statement both end in the same rollback and
           // rethrow.
           try
           {
               ////-----------------------------------------Initialize Transaction-----------------------
               mPOProcessingSheetPrintReportDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

               //#region FromPeriodFromDate
               var FromPeriodFromDate = "";
               //#endregion

               //#region FromPeriodToDate
               var FromPeriodToDate = "";
               //#endregion

               //#region FromPeriodOUId
               var FromPeriodOUId = "";
               //#endregion

               //#region FromDocumentId
               int FromDocumentId = 0;
               //#endregion

               //#region ToDocumentId
               int ToDocumentId = 0;
               //#endregion

               //#region ItemId
               var ItemId = "";
               //#endregion

               //#region PartyId
               var PartyId = "";
               //#endregion

               //#region ControlAccountId
               var ControlAccountId = "";
               //#endregion

               //#region datetype
               int datetype = 0;
               //#endregion

               //#region Where
               var StartedString = "";
               //#endregion
               
               //#region NCRReceivedStatus
               int pendingrecd = 0;
               //#endregion

               
               //#region DateSelection
               int DateSelection = 0;
               //#endregion

               int BizTransactionClassId = -1499999975;

               // With no criteria every filter keeps its default. The dates and OU list stay
               // empty, and BizTransactionClassId keeps the value set just above.
               if (CriteriaDTO != null)
               {
                   // Only the first section's attributes are read, so criteria must be supplied in
                   // SectionCriteriaList[0]. Field names are matched case-insensitively, and a
                   // repeated field name appends its clause again.
                   for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                   {
                       //------------------------------PeriodFromDate-----------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                       {
                           // The period bounds arrive as epoch numbers. They are turned into
                           // yyyy/MM/dd text because they are substituted into the SQL as quoted
                           // literals, not bound as parameters.
                           FromPeriodFromDate = pCommonFunctionFrame.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                       }
                       //------------------------------PeriodToDate-------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                       {
                           // The yyyy/MM/dd format keeps only the day, so any time of day in the
                           // epoch value is dropped before the bound is quoted into the SQL. The
                           // same text serves every date comparison, including the NCR date range
                           // and the received subtotal.
                           FromPeriodToDate = pCommonFunctionFrame.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                       }
                       //------------------------------OUId---------------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
                       {
                           // The OU list is reduced to numeric ids before use, because it is
                           // pasted into "in (...)" lists in the SQL text.
                           FromPeriodOUId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));

                       }
                       //------------------------------FromDocumentId---------------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "fromdocumentid")
                       {
                           // Convert.ToInt32 throws on text that is not a whole number; that
                           // exception goes to the catch, which rolls back before any staging
                           // statement has run. A null FieldValue converts to 0 and adds a bound
                           // of 0.
                           FromDocumentId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                           // Each StartedString fragment begins with "and" and is spliced into the
                           // main query at :replacefield, after "where 1 = 1". The fragments
                           // therefore have to keep that leading "and".
                           StartedString = StartedString + "and a.DOCUMENTID>=" + FromDocumentId.ToString();
                       }

                       //------------------------------ToDocumentId---------------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "todocumentid")
                       {
                           // Both document bounds are inclusive. Example: from 100 and to 120 keep
                           // documents 100 to 120. The fragments test a.DOCUMENTID, the order's
                           // document id carried on each staged row.
                           ToDocumentId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                           StartedString = StartedString + "and a.DOCUMENTID<=" + ToDocumentId.ToString();
                       }

                       //------------------------------ItemId---------------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemid")
                       {
                           // Example: a FieldValue of "12, 15,abc" becomes "12,15". A null
                           // FieldValue passes through Convert.ToString as an empty string, and
                           // ToIdList returns empty text for it.
                           ItemId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));

                           // ItemId and the other id filters go through ToIdList first, so only
                           // comma-separated integers reach the IN list.
                           StartedString = StartedString + "and a.ItemId in(" + ItemId + ")";
                       }
                       //------------------------------PartyId---------------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "partyid")
                       {
                           // The account alias is maccount joined on each staged row's partyid, so
                           // this keeps rows whose supplier account is in the list.
                           PartyId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));

                           // The alias account is only defined in the final select. This fragment
                           // is valid only there, not in the staging queries.
                           StartedString = StartedString + "and account.AccountId in(" + PartyId + ")";
                       }
                       //------------------------------ControlAccountId---------------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "controlaccountid")
                       {
                           // Filters on the supplier account's ControlAccountId, so every supplier
                           // posted under a listed control account is kept.
                           ControlAccountId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));

                           StartedString = StartedString + "and account.ControlAccountId in(" + ControlAccountId + ")";
                       }
                       //------------------------------datetype---------------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "datetype")
                       {
                           datetype = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                       }

                       //------------------------------NCRReceivedStatus---------------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ncrreceivedstatus")
                       {
                           // Read as a number; only 0 changes the query later, by adding the
                           // receipt-id test. Any other value keeps rows whose schedules have no
                           // matched receipt.
                           pendingrecd = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                       }

                       //------------------------------DateSelection---------------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "dateselection".ToLower())
                       {
                           // A null FieldValue converts to 0, the document-date choice, which is
                           // the same as sending no dateselection at all.
                           DateSelection = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                       }
                       //------------------------------BizTransactionClassId---------------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "biztransactionclassid")
                       {
                           // Overrides the default business transaction class used in the
                           // :biztransactionclassid filter of the staging query.
                           BizTransactionClassId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                       }

                   }
               }

               //#region MainSql
               string StrSql = "";
               // The two PrepareString buffers hold staging text only; each is overwritten before
               // it is run again, while StrSql holds the final select.
               string PrepareString = "";
               string PrepareString1 = "";
                     
               // Set before the first staging statement runs. Every later statement, including the
               // final select and Commit, runs on this same DAL object and session.
               LoginDTO.IsTransactionBeginRequired = 2;

               // update allocation data
               PrepareString = @"select 
              a.allotedallocationid, 
              Row_number() OVER(partition BY A.allotedallocationid ORDER BY ADJHEAD.DOCUMENTDATE,ADJHEAD.DOCUMENTNUMBER,adjdetail.documentdetailid ) AS adjustedrow, 
              A.QUANTITY, 
              adjhead.documentid, 
                     adjhead.documentnumber, 
                     adjhead.documentdate, 
                     adjhead.partyreferencenumber, 
                     adjhead.partyreferencedate, 
                     adjhead.referencenumber, 
                     adjhead.referencedate, 
                     adjdetail.documentdetailid 
            into #workADJUSTEDALLOCATION 
            from 
                   tallocation A    
                   LEFT OUTER JOIN tmmdetail adjdetail   
                       ON( A.objectid = adjdetail.documentdetailid)   
                   LEFT OUTER JOIN tmmhead adjhead   
                       ON( adjdetail.documentid = adjhead.documentid ) 

          where 
                  A.allocationnature = 1   AND A.allocationtype = 1
";
               // Builds #workADJUSTEDALLOCATION. Receipts allocated against each alloted
               // allocation are numbered in document date, document number and detail id order.
               // That numbering decides which receipt counts first in the running totals built
               // next.
               mPOProcessingSheetPrintReportDAL.ExceuteQuery(PrepareString, LoginDTO);

               //allocation cumulative 
               PrepareString1 = @"(
select
       A.*,
       (SELECT
  SUM(B.QUANTITY)
 from
       #workADJUSTEDALLOCATION B
 WHERE
           (A.allotedallocationid = B.allotedallocationid  AND (b.adjustedrow<=a.adjustedrow)))   AS cum_adjusted
into #workADJUSTEDALLOCATIONCUMULATIVE
from
       #workADJUSTEDALLOCATION A
)
";
               // Adds cum_adjusted, the running quantity received for each allocation up to and
               // including that row. Example: rows of 30, 50 and 20 give 30, 80 and 100. This must
               // run after the numbering step above, because it reads #workADJUSTEDALLOCATION.
               mPOProcessingSheetPrintReportDAL.ExceuteQuery(PrepareString1, LoginDTO);

               //2 products vpo2minsettlement 
               PrepareString1 = @"select  
            mmhead.ouid,   
            pendingallocation.allotedallocationid ,  
             mmhead.partyid,   
                     mmhead.partybranchid,   
                     mmhead.documentid,   
                     mmhead.documentnumber,   
                     mmhead.documentdate,   
                     mmdetail.slno,   
                     mmdetail.itemid,   
                     mmdetail.skuid,   
            --         mmdetail.ratefc as Rate,     
                     mmdetail.ratefc   as Rate,     
                     mmdetail.itemnetcost,     
                     mmdetail.transactioncurrencyid,     
                     mmdetail.transactionactualquantity,  
                     mmdetail.transactionactualquantity                                                     AS orderquantity,   
                     Isnull(( pendingallocation.pendingquantity ), 0)                                      AS pending,   
                     mmdetail.transactionactualquantity - Isnull(( pendingallocation.pendingquantity ), 0) AS received,   
                     Isnull(mmschedule.slno, 1)                                                             AS scheduleslno,   
              Isnull(mmschedule.scheduledate, mmdetail.requireddeliverydate)                         AS scheduledate,   
               --changed 
                     Isnull(mmschedule.schedulequantity, mmdetail.transactionactualquantity)                AS schedulequantity,      --vv 
                     mmschedule.cum_schedule,  
                     adjallocation.adjustedrow , 
                     adjallocation.documentid                                                                     recdid,  
                     adjallocation.documentnumber                                                                 recdocumentnumber,   
                     adjallocation.documentdate                                                                   recddate,   
                     adjallocation.partyreferencenumber                                                                recdreferencenumber,  
                     adjallocation.partyreferencedate                                                                  recdreferencedate,   
                     adjallocation.documentdetailid                                                               recddetailid,   
                     abs(adjallocation.QUANTITY)                                                           recdqty  , 
              adjallocation.cum_adjusted 
            ,  (mmschedule.cum_schedule-mmschedule.schedulequantity) prevsch 
            ,         abs(adjallocation.cum_adjusted) -  abs(adjallocation.QUANTITY)  prevrecd 

            into #vpo2minsettlement 
          from   tmmhead mmhead   
                 LEFT OUTER JOIN tmmdetail mmdetail   
                   ON ( mmhead.documentid = mmdetail.documentid )   
                 LEFT OUTER JOIN vmmschedule mmschedule      --changed 
                   ON ( mmschedule.documentdetailid = mmdetail.documentdetailid) 
left outer join tpendingallocation pendingallocation on (
 pendingallocation.ObjectId = mmdetail.DocumentDetailId
 and pendingallocation.ObjectHeaderId = mmdetail.DocumentId
and pendingallocation.AllocationNature in (1)
and pendingallocation.OBJECTHEADERTYPEID = -1899997952 
and pendingallocation.OBJECTTYPEID=-1899997854
)



 
                 LEFT OUTER JOIN #workADJUSTEDALLOCATIONCUMULATIVE adjallocation   
                   ON( pendingallocation.PREALLOTEDALLOCATIONID = adjallocation.allotedallocationid 
           and ( 
           ( mmschedule.cum_schedule>= abs(adjallocation.cum_adjusted) 
             and 
                                  abs(adjallocation.cum_adjusted) > ((mmschedule.cum_schedule-mmschedule.schedulequantity)) 
           ) 
           or 
           (  (mmschedule.cum_schedule) <  abs(adjallocation.cum_adjusted) 
                                 and 
                                    (abs(adjallocation.cum_adjusted) - abs(adjallocation.QUANTITY)) <(mmschedule.cum_schedule) 
           ) 
               ) 
                        ) 
                  LEFT OUTER JOIN mbiztransactiontype biztransactiontype   
                   ON ( mmhead.biztransactiontypeid = biztransactiontype.biztransactiontypeid )  

          where  1 = 1   
                 AND mmhead.status IN ( 0, 1 )
";
               // The same named values are used for this staging query and the final select. Names
               // that do not appear in a given text have nothing to replace there.
               string[] ParameterNames1 = { "periodfromdate", "periodtodate", "ouid", "replacefield", "biztransactionclassid" };
               // Names and values pair by index, so the fourth name, replacefield, takes
               // StartedString, and any new name needs its value at the same position in the other
               // array.
               object[] ParameterValue1 = { FromPeriodFromDate, FromPeriodToDate, FromPeriodOUId, StartedString, BizTransactionClassId };
               // Lines of the default or chosen class are kept. Lines of the other listed class
               // are kept only when stockposttype is 1.
               PrepareString1 += @"       AND ( biztransactiontype.biztransactionclassid IN( :biztransactionclassid )  
              OR ( biztransactiontype.biztransactionclassid IN ( -1399999944 )  
                   AND ( mmdetail.stockposttype = 1 ) ) )
";
               // Example with no class criterion: after this call the appended filter reads
               // biztransactionclassid IN( -1499999975 ), so lines of that class pass whatever
               // their stockposttype, and lines of the other listed class pass only with
               // stockposttype 1.
               PrepareString1 = pCommonFunctionFrame.ChangedByNamedParam(PrepareString1, ParameterNames1, ParameterValue1);
               PrepareString1 = pCommonFunctionFrame.ChangedByNamedParam(PrepareString1, ParameterNames1, ParameterValue1);
               // Builds #vpo2minsettlement. Each order line is joined to its schedules, and a
               // receipt is matched to every schedule whose cumulative band it overlaps. Example:
               // a schedule with cum_schedule 100 and schedulequantity 40 covers (60, 100]. A
               // receipt with cum 80 lands inside that band. A receipt with cum 130 and quantity
               // 50 also matches, because it started at 80, below 100, so it is split across
               // schedules. A line with no schedule falls back to schedule number 1, the required
               // delivery date and the full order quantity.
               mPOProcessingSheetPrintReportDAL.ExceuteQuery(PrepareString1, LoginDTO);

               // Final detail select over the staged rows. Delivery, price and quality points come
               // from mratingdetail slabs of rating types 0, 1 and 2. Grades come from type 3.
               // Rating id -1 is excluded throughout.
               StrSql = @"Select  
                a.documentid as DocumentId, 
                a.documentnumber as DocumentNumber, 
                a.documentdate as DocumentDate, 
                account.accountid as AccountId , 
                account.accountcode as AccountCode, 
                account.accountname as AccountName , 
                a.slno as SlNo, 
                item.itemcode as ItemCode, 
                item.itemname as ItemName, 
                a.rate as Rate, 
                a.itemnetcost as ItemNetCost, 
                a.transactioncurrencyid as CurrencyId, 
                currency.currencycode as CurrencyCode, 
                currency.currencyname as CurrencyName, 
                a.orderquantity as OrderQuantity, 
                a.Pending as Pending, 
                a.scheduledate as ScheduleDate, 
                a.schedulequantity as ScheduleQuantity, 
                CASE  
                    WHEN ( ( cum_schedule - received ) <= 0 ) THEN 0  
                    WHEN ( ( cum_schedule - received ) <= schedulequantity ) THEN ( cum_schedule - received ) 
                    ELSE ScheduleQuantity 
                    END  SchedulePending, 
                a.recdid as ReceivedId, 
                a.recddetailid as ReceivedDetailId, 
                a.recddate as ReceivedDate, 
                a.recdocumentnumber as ReceivedDocumentNumber , 
                a.recdreferencedate as ReceivedReferenceDate, 
                a.recdreferencenumber as ReceivedReferenceNumber, 
                a.received as TotalReceivedQuantity, 
                abs(a.recdqty) as ReceivedQuantity, 
            --Datediff(d, scheduledate, recddate) AS DelayedDays, 
            --CASE 
            --WHEN (Datediff(d, scheduledate, recdreferencedate) ) < 0 THEN -(Datediff(d, scheduledate, recdreferencedate) ) 
            --ELSE (0 ) END as DelayedDays, 

                 case when Datediff(d, scheduledate, a.recddate) > 0 then   Datediff(d, scheduledate, a.recddate) else 0 end AS DelayedDays, 


                CASE 
                WHEN (Datediff(d, scheduledate, a.recddate) ) < 0 THEN -(Datediff(d, scheduledate, a.recddate) ) 
                ELSE (0 ) END EarlyReceiptDays, 
                Isnull( CEILING((mratingdetail.point)), 0)              AS DeliveryPoint, 
                Isnull(tncrmaterial.ncquantity, 0)         as RejectedQuantity, 
            --a.recdqty - Isnull(tncrmaterial.ncquantity, 0) as AcceptedQuantity, 
                b.totrecd - Isnull(tncrmaterial.ncquantity, 0) as AcceptedQuantity, 

                isnull(qualiltyratedetail.point/100*dd.QUALITYWEIGHTAGE,0)+  
                isnull(priceratedetail.point/100*dd.RATEWEIGHTAGE,0)+  
                isnull(mratingdetail.point/100*dd.DELIVERYWEIGHTAGE,0) as TotalPointPercent,  

                --Isnull((CEILING(mratingdetail.point)), 0)+Isnull(CEILING((qualiltyratedetail.point), 0)+Isnull(CEILING(priceratedetail.point), 0) as TotalPoint, 
                Isnull(CEILING((priceratedetail.point)), 0) +Isnull( CEILING((mratingdetail.point)), 0) +Isnull(CEILING((qualiltyratedetail.point)), 0) as TotalPoint, 


                gradedetail.grade as Grade, 
                gradedetailpoint.grade as GradePoint, 

                --Isnull(mratingdetail.point, 0) + Isnull(qualiltyratedetail.point, 0) + Isnull(priceratedetail.point, 0) as TotalPoint , 
            --CASE 
            --WHEN
            --Isnull(mratingdetail.point, 0) + Isnull(qualiltyratedetail.point, 0) + Isnull(priceratedetail.point, 0) >66 and 
            --Isnull(mratingdetail.point, 0) + Isnull(qualiltyratedetail.point, 0) + Isnull(priceratedetail.point, 0)<=75 THEN 'D' 
            --WHEN 
            --Isnull(mratingdetail.point, 0) + Isnull(qualiltyratedetail.point, 0) + Isnull(priceratedetail.point, 0) >76 and 
            --Isnull(mratingdetail.point, 0) + Isnull(qualiltyratedetail.point, 0) + Isnull(priceratedetail.point, 0)<=85 THEN 'C'
            --WHEN
            --Isnull(mratingdetail.point, 0) + Isnull(qualiltyratedetail.point, 0) + Isnull(priceratedetail.point, 0) >86 and 
            --Isnull(mratingdetail.point, 0) + Isnull(qualiltyratedetail.point, 0) + Isnull(priceratedetail.point, 0)<=95 THEN 'B'
            --WHEN 
            --Isnull(mratingdetail.point, 0) + Isnull(qualiltyratedetail.point, 0) + Isnull(priceratedetail.point, 0) >96 and 
            --Isnull(mratingdetail.point, 0) + Isnull(qualiltyratedetail.point, 0) + Isnull(priceratedetail.point, 0)<=100 THEN 'A' 
            --ELSE 'E' END Grade,  

                CASE 
                    WHEN Isnull(b.totrecd,0 )= 0 THEN 0  
                    ELSE Round(Isnull(tncrmaterial.ncquantity, 0) / Isnull(b.totrecd,0 ) * 100, 2)  
                    END  RejectedPercent, 
                    Isnull(CEILING((qualiltyratedetail.point)), 0)   as QualityPoint,  
                    --Isnull(mitempartydetail.rate, 0)   as MasterRate, 
                --CASE 
                --    WHEN a.rate = Isnull(mitempartydetail.rate, 0) THEN 0  
                --    WHEN Isnull(mitempartydetail.rate, 0) = 0 THEN 100  
                --    ELSE Round(( a.rate - Isnull(mitempartydetail.rate, 0) ) / Isnull(mitempartydetail.rate, 0) * 100, 2)   
                --    END  RateDiffPercent,  


                -- Changed on 22mar 2017 

                Isnull(mproductcost.totalcost, 0)   as MasterRate,      --- changed 21 mar 

                CASE 
                WHEN a.rate = Isnull(mproductcost.totalcost, 0) THEN 0 --- changed 21 mar 
                WHEN Isnull(mproductcost.totalcost, 0) = 0 THEN 100 
                ELSE Round(( a.rate - Isnull(mproductcost.totalcost, 0) ) / Isnull(mproductcost.totalcost, 0) * 100, 2)  
                END  RateDiffPercent,  



                    Isnull(CEILING((priceratedetail.point)), 0) as RatePoint  
            from  
                  #vpo2minsettlement  a  
                  LEFT OUTER JOIN  
                  (select  documentid,partyid,itemid,skuid,sum(abs(recdqty)) totrecd from #vpo2minsettlement  b where b.ouid in(:ouid)  
                  and 
                  b.recddate >=':periodfromdate' and b.recddate <=':periodtodate' group by partyid,itemid,skuid,documentid) b   
                  on (a.documentid = b.documentid and a.partyid=b.partyid and a.itemid=b.itemid and a.skuid=b.skuid)   
                  LEFT OUTER JOIN maccount account on ( a.partyid = account.accountid )  

                  --Changed on 22 mar 2017
                  --LEFT OUTER JOIN mitemparty on ( a.itemid = mitemparty.itemid and a.skuid=mitemparty.skuid and a.partyid = mitemparty.partyid AND mitemparty.itempartytype = 0 )  
                  --LEFT OUTER JOIN mitempartydetail on (mitemparty.itempartyid = mitempartydetail.itempartyid  
                  --     AND a.documentdate BETWEEN mitempartydetail.effectivefrom AND mitempartydetail.effectiveto )  

                  
                    LEFT OUTER JOIN mproductcost  on (mproductcost.ouid= a.ouid and mproductcost.itemid=a.itemid and mproductcost.skuid=a.skuid and mproductcost.type=0  
                    AND a.documentdate BETWEEN mproductcost.fromdate AND mproductcost.todate )  

                  LEFT OUTER JOIN  mitem item on (a.itemid=item.itemid)  
                  LEFT OUTER JOIN mcurrency currency on (transactioncurrencyid= currency.currencyid)  
                  LEFT OUTER JOIN (select   
                        a.partybranchid,b.itemid,b.skuid,a.documentnumber,a.documentdate, 
                        sum(ncquantity)ncquantity,sum(rejectedquantity) RejectedQuantity, 
                        sum(reworkquantity) reworkquantity,sum(otherquantity) otherquantity  
                        from  
                        tncr a , tncrmaterial b  
                        where  
                        a.ncrid=b.ncrid  
                        AND a.ncrdate >=':periodfromdate'  
                        AND a.ncrdate <=':periodtodate'  
                        and a.ouid in( :ouid)  
                        group by  
                        a.partybranchid,b.itemid,b.skuid,a.documentnumber,a.documentdate ) tncrmaterial  
                        ON ( a.partybranchid = tncrmaterial.partybranchid  AND a.itemid = tncrmaterial.itemid and a.skuid=tncrmaterial.skuid and a.recdocumentnumber=tncrmaterial.documentnumber and a.recddate=tncrmaterial.documentdate) 
                 LEFT OUTER JOIN mrating  
                       on  ( mrating.ratingtype = 0 and ratingid<>-1  )  
                 LEFT OUTER JOIN mratingdetail on ( mrating.ratingid = mratingdetail.ratingid   
                 AND Datediff(d, scheduledate, recdreferencedate) BETWEEN mratingdetail.slabfrom AND mratingdetail.slabto )   
                 LEFT OUTER JOIN mrating pricerate   
                 ON ( pricerate.ratingtype = 1 and pricerate.ratingid<>-1 )   
                 --LEFT OUTER JOIN mratingdetail priceratedetail   
                 --ON ( pricerate.ratingid = priceratedetail.ratingid  
                 --AND (CASE  
                 --WHEN a.rate = Isnull(mitempartydetail.rate, 0) THEN 0  
                 --WHEN Isnull(mitempartydetail.rate, 0) = 0 THEN 100  
                 --ELSE Round(( a.rate - Isnull(mitempartydetail.rate, 0) ) / Isnull(mitempartydetail.rate, 0) * 100, 2)  
                 --END  ) BETWEEN priceratedetail.slabfrom AND priceratedetail.slabto )  

                 --Changed on 22 mar 2017

                 LEFT OUTER JOIN mratingdetail priceratedetail   
                    ON ( pricerate.ratingid = priceratedetail.ratingid  
                     AND (CASE  
                     WHEN a.rate = Isnull(mproductcost.totalcost, 0) THEN 0     
                     WHEN Isnull(mproductcost.totalcost, 0) = 0 THEN 100  
                     ELSE Round(( a.rate - Isnull(mproductcost.totalcost, 0) ) / Isnull(mproductcost.totalcost, 0) * 100, 2)  
                     END  ) BETWEEN priceratedetail.slabfrom AND priceratedetail.slabto )   

                 LEFT OUTER JOIN mrating qualiltyrate   ON ( qualiltyrate.ratingtype = 2 and qualiltyrate.ratingid<>-1 )  
                 LEFT OUTER JOIN mratingdetail qualiltyratedetail  
                 ON ( qualiltyrate.ratingid = qualiltyratedetail.ratingid)  
                 AND (    CASE  
                 WHEN Isnull(b.totrecd,0 )= 0 THEN 0  
                 ELSE Round(Isnull(tncrmaterial.ncquantity, 0) / Isnull(b.totrecd,0 ) * 100, 2)   
                 END  BETWEEN qualiltyratedetail.slabfrom AND qualiltyratedetail.slabto )  
                 left outer join moulevelsetting dd on (dd.OUID=a.ouid)  
                LEFT OUTER JOIN mrating grade  
                ON ( grade.ratingtype = 3 AND grade.ratingid <> -1 )  
                LEFT OUTER JOIN mratingdetail gradedetail  
                ON (( grade.ratingid = gradedetail.ratingid ) and(  
                isnull((qualiltyratedetail.point/100*dd.QUALITYWEIGHTAGE),0)+  
                isnull((priceratedetail.point/100*dd.RATEWEIGHTAGE),0)+  
                isnull((mratingdetail.point/100*dd.DELIVERYWEIGHTAGE),0)    
                BETWEEN gradedetail.slabfrom AND gradedetail.slabto)) 
                LEFT OUTER JOIN mratingdetail gradedetailpoint  
                ON (( grade.ratingid = gradedetailpoint.ratingid ) and((  
                Isnull(mratingdetail.point, 0)+Isnull(qualiltyratedetail.point, 0)+Isnull(priceratedetail.point, 0))  
                BETWEEN gradedetailpoint.slabfrom AND gradedetailpoint.slabto)) 

             where  1 = 1  
                --AND a.documentdate >=':periodfromdate'  
                --AND a.documentdate <=':periodtodate'  
                :replacefield 
                AND a.ouid IN (:ouid)
";
               // DateSelection 0 filters the period on order document date. Any other value
               // filters on receipt date, which drops order lines that have no matched receipt.
               if (DateSelection == 0)
               {
                   // These bounds follow :replacefield and the OU test, so they are simply further
                   // AND conditions of the same WHERE. The quotes around each placeholder stay in
                   // the text, so the yyyy/MM/dd value ends up as a quoted date literal.
                   StrSql = StrSql + "and a.documentdate >=':periodfromdate' \r\n";
                   // In the select above, SchedulePending is cum_schedule minus the line's
                   // received quantity, capped by the schedule quantity. Example with cum_schedule
                   // 100 and schedule quantity 40: received 70 gives 30, received 50 gives 40,
                   // received 120 gives 0. A line with no schedule has a null cum_schedule, so
                   // both tests fail and the whole fallback quantity is shown as pending.
                   StrSql = StrSql + "and a.documentdate <=':periodtodate' \r\n";
               }
               else
               {
                   // In the select above, DeliveryPoint is picked from the type 0 slabs by the
                   // days from schedule date to the party reference date, while DelayedDays and
                   // EarlyReceiptDays count to the receipt document date. Example: schedule on day
                   // 10, reference on day 12 and receipt on day 14 give a slab lookup at 2 and
                   // DelayedDays 4. A row with no receipt finds no slab and shows DeliveryPoint 0.
                   StrSql = StrSql + "and a.recddate >=':periodfromdate' \r\n";
                   // In the select above, RejectedPercent is NCR quantity over the received
                   // subtotal b.totrecd, times 100, rounded to 2 places, and 0 when nothing was
                   // received. Example: 5 rejected out of 200 gives 2.5, which picks the type 2
                   // slab covering it. NCR totals are joined on branch, item, SKU and the
                   // receipt's document number and date.
                   StrSql = StrSql + "and a.recddate <=':periodtodate' \r\n";

               }

               // Substitution happens after the date clause is appended, so the placeholders added
               // just above are also replaced.
               string[] ParameterNames = { "periodfromdate", "periodtodate", "ouid", "replacefield", "biztransactionclassid" };
               // In the select above, RateDiffPercent compares the order rate with the type 0
               // product cost of the same OU, item and SKU whose date range covers the order date.
               // Example: rate 105 and cost 100 give 5; equal values give 0; no cost row gives
               // 100. That percentage picks the type 1 slab for RatePoint.
               object[] ParameterValue = { FromPeriodFromDate, FromPeriodToDate, FromPeriodOUId, StartedString, BizTransactionClassId };
               // In the select above, TotalPointPercent weighs each raw point by the OU weightage
               // from moulevelsetting. Example: quality 80 at 40, rate 90 at 30 and delivery 70 at
               // 30 give 32 + 27 + 21 = 80, and Grade is the slab covering 80. GradePoint is the
               // slab covering the plain sum 240, and TotalPoint adds the three points after
               // rounding each up.
               StrSql = pCommonFunctionFrame.ChangedByNamedParam(StrSql, ParameterNames, ParameterValue);
                                    
               // An ncrreceivedstatus of 0 keeps only rows with a matched receipt. Any other value
               // also lists scheduled quantities still pending. This clause is appended after
               // substitution and has no placeholders.
               if (pendingrecd == 0)
               {
                   // Must stay above the ORDER BY appended next, since no WHERE condition may
                   // follow ORDER BY. Rows whose schedule matched no receipt carry a null recdid
                   // and are removed here.
                   StrSql = StrSql + "and a.recdid is not null\r\n";
               }
               // Rows are ordered by supplier, item, SKU, order and schedule date. Paging by
               // FirstNumber and MaxResult relies on this order being stable.
               StrSql = StrSql + " order by account.accountid,a.itemid,a.skuid,a.documentid, a.scheduledate\r\n";
               #region Return

               // Both exits share the staging and the final SQL text; they differ only in whether
               // rows are paged out or counted. FirstNumber and MaxResult are handed through
               // untouched, so paging is done inside ExceuteSelectQuerySameSession.
               if (!Count)
               {
                   // Runs in the same session that created the temp tables. A new session would
                   // not see #vpo2minsettlement.
                   List<VendorRatingReportDTO> objResultDTO = mPOProcessingSheetPrintReportDAL.ExceuteSelectQuerySameSession<VendorRatingReportDTO>(StrSql, LoginDTO, FirstNumber, MaxResult);
                   mPOProcessingSheetPrintReportDAL.Commit();
                   return objResultDTO;
               }
               else
               {
                   // The count exit returns a one-element list so callers keep one return type;
                   // only NumberOfRecords is set, and every other field is whatever the DTO
                   // constructor leaves.
                   List<VendorRatingReportDTO> list = new List<VendorRatingReportDTO>();
                   VendorRatingReportDTO objVendorRatingReportDTO = new VendorRatingReportDTO();

                   // Counts the same SQL, including its filters, that the paged select would
                   // return.
                   int numberOfRecords = mPOProcessingSheetPrintReportDAL.TotalCountSqlSameSession(StrSql, LoginDTO);

                   objVendorRatingReportDTO.NumberOfRecords = numberOfRecords;

                   list.Add(objVendorRatingReportDTO);

                   // The count exit also commits, after the count has been read.
                   mPOProcessingSheetPrintReportDAL.Commit();
                   return list;
               }
               #endregion

           }
           catch (Exception Ex)
           {
               // Any failure in staging or reading rolls back the session before the exception is
               // rethrown.
               if (mPOProcessingSheetPrintReportDAL != null)
                   mPOProcessingSheetPrintReportDAL.Rollback();
               throw Ex;
           }
           finally
           {
               // Runs on every exit, after a return value is built or an exception is rethrown; it
               // only drops the local references and does not touch the returned list.
               mPOProcessingSheetPrintReportDAL = null;
               pCommonFunctionFrame = null;
           }
       }

       #endregion

       #region VendorDeletingSql

       /// <summary>
       /// Only returns the delete text for one rating's slab rows; the caller executes it. RatingId
       /// is an int, so only digits reach the quoted value.
       /// </summary>
       public string DeleteRatingDetail(int RatingId)
       {
           // The try covers string building only; nothing here reaches the database, so the catch
           // just rethrows.
           try
           {

               // Example: RatingId 12 gives DELETE FROM MRATINGDETAIL WHERE 1=1 and RATINGID='12',
               // which clears every slab row of rating 12 once the caller runs it.
               return "DELETE FROM MRATINGDETAIL WHERE 1=1 and RATINGID='" + RatingId.ToString() + "'";




           }
           catch (Exception Ex)
           {
               throw Ex;
           }
       }
       #endregion

       #region VendorRatingSummaryReport

       /// <summary>
       /// Summary rating report. Type 0 averages points per supplier over orders dated in the
       /// period. Type 1 does the same over receipts dated in the period. Type 2 averages per
       /// supplier and sub-period and adds a weighted rating. For types 0 and 1 the grade comes
       /// from the unweighted sum of the three points; for type 2 it comes from the sum of the
       /// averages. Count returns only NumberOfRecords. Any type other than 0, 1 or 2 leaves StrSql
       /// empty.
       /// </summary>
       public List<VendorRatingSummaryReportDTO> VendorRatingSummaryReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false)
       {
           ICommonFunctionFrameDAL pCommonFunctionFrame = new CommonFunctionFrameDAL();
           // Assigned inside the try, so the catch skips Rollback when construction itself fails.
           IGenericLazyLoadingFrameDAL mPOProcessingSheetPrintReportDAL = null;
           try
           {
               // Initialize Transaction
               mPOProcessingSheetPrintReportDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

               //#region FromPeriodFromDate
               var FromPeriodFromDate = "";
               //#endregion

               //#region FromPeriodToDate
               var FromPeriodToDate = "";
               //#endregion

               //#region FromPeriodOUId
               var FromPeriodOUId = "";
               //#endregion

               //#region FromDocumentId
               int FromDocumentId = 0;
               //#endregion

               //#region ToDocumentId
               int ToDocumentId = 0;
               //#endregion

               //#region PartyId
               var PartyId = "";
               //#endregion

               //#region ControlAccountId
               var ControlAccountId = "";
               //#endregion

               //#region Where
               var StartedString = "";
               //#endregion

               var MinStartedString = "";
               // The same OU list is kept as three clause strings with different aliases, because
               // each is spliced into a subquery that names its table differently (a or b).
               var ouidString = "";
               var NCRROUString = "";

               // Type 2 sub-periods come from vgbperioddetail rows with this period type. The NCR
               // subquery for type 2 has 2 written directly into the SQL rather than taking this
               // value.
               int PeriodType = 2;

               //#region AccountGroupId
               string AccountGroupId = "";
               //#endregion

               //#region OrderType
               int OrderType = 0;
               //#endregion

               int @type = 0;
               //#region NCRReceivedStatus
               string pendingrecd = "0";
               //#endregion

               int BizTransactionClassId = -1499999975;

               // With no CriteriaDTO, @type and OrderType stay 0, so the order-date summary sorted
               // lowest total first is built with no OU, party or document filters.
               if (CriteriaDTO != null)
               {
                   // Only SectionCriteriaList[0] is read; a criteria object with no sections
                   // throws when indexed, and that exception reaches the rollback like any other.
                   for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                   {
                       //------------------------------PeriodFromDate-----------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                       {
                           FromPeriodFromDate = pCommonFunctionFrame.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                       }
                       //------------------------------PeriodToDate-------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                       {
                           FromPeriodToDate = pCommonFunctionFrame.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                       }
                       //------------------------------OUId---------------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
                       {
                           // The cleaned list is stored once and then written into four clause
                           // strings below, each for a different alias or placement.
                           FromPeriodOUId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));

                           // Each OU clause starts with "and", since it follows "1=1" or another
                           // condition in the text it is spliced into.
                           MinStartedString = MinStartedString + "and a.OUId in(" + FromPeriodOUId + ")";
                           // Uses alias b because it is spliced at :oureplace inside the
                           // received-quantity subqueries, where the staged table is named b.
                           ouidString = ouidString + "and b.OUId in(" + FromPeriodOUId + ")";
                           // Spliced at :ncroureplace in the NCR subqueries, where tncr is aliased
                           // a, so NCR totals are limited to the same OUs as the staged rows.
                           NCRROUString = NCRROUString + "and a.OUId in(" + FromPeriodOUId + ")";
                           // Also lands in StartedString, so the type 0 and 1 statements filter
                           // their staged rows by OU in the WHERE; type 2 takes it out of
                           // StartedString again before use.
                           StartedString = StartedString + "and a.OUId in(" + FromPeriodOUId + ")";
                       }
                       //------------------------------FromDocumentId---------------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "fromdocumentid")
                       {
                           FromDocumentId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                           // Document ids are bounded here as a range: greater-or-equal for the
                           // from value, less-or-equal for the to value.
                           StartedString = StartedString + "and a.DOCUMENTID>=" + FromDocumentId.ToString();
                       }

                       //------------------------------ToDocumentId---------------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "todocumentid")
                       {
                           ToDocumentId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                           StartedString = StartedString + "and a.DOCUMENTID <=" + ToDocumentId.ToString();
                       }

                       //------------------------------PartyId---------------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "partyid")
                       {
                           // Party, control account and group filters reach the SQL only through
                           // the summary staging statements, each of which joins maccount as
                           // account; the final selects add no filter of their own.
                           PartyId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));

                           StartedString = StartedString + "and account.accountid in(" + PartyId + ")";
                       }
                       //------------------------------ControlAccountId---------------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "controlaccountid")
                       {
                           ControlAccountId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));

                           StartedString = StartedString + "and account.controlaccountid in(" + ControlAccountId + ")";
                       }
                       //------------------------------Account Group Id---------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "accountgroupid")
                       {
                           // Only this summary report reads an accountgroupid criterion; the other
                           // two reports ignore it.
                           AccountGroupId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));

                           StartedString = StartedString + "and account.ACCOUNTGROUPID in(" + AccountGroupId + ")";
                       }

                       //------------------------------OrderType---------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ordertype".ToLower())
                       {
                           // OrderType changes only the sort direction of the final select, never
                           // which rows are returned; 0 means ascending.
                           OrderType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                       }

                       //------------------------------Type---------------------------

                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "type".ToLower())
                       {
                           // @type chooses both the summary staging statement and the final
                           // select. Values other than 0, 1 and 2 skip every summary staging step.
                           @type = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                       }
                       //------------------------------NCRReceivedStatus---------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ncrreceivedstatus".ToLower())
                       {
                           // Kept as text and compared with "0", unlike the detail report, which
                           // converts it to an int.
                           pendingrecd = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                       }
                       //------------------------------BizTransactionClassId---------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "biztransactionclassid")
                       {
                           // Reaches only the appended filter of the shared staging query below;
                           // the type-specific statements hold no class placeholder.
                           BizTransactionClassId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                       }

                   }
               }

               //#region MainSql
               string StrSql = "";
               string PrepareString = "";
               string PrepareString1 = "";

               // Marks the session as needed across all the following statements, so that the temp
               // tables stay visible until the final select.
               LoginDTO.IsTransactionBeginRequired = 2;

               // update allocation data
               PrepareString = @"select 
              a.allotedallocationid, 
              Row_number() OVER(partition BY A.allotedallocationid ORDER BY ADJHEAD.DOCUMENTDATE,ADJHEAD.DOCUMENTNUMBER,adjdetail.documentdetailid ) AS adjustedrow, 
              A.QUANTITY, 
              adjhead.documentid, 
                     adjhead.documentnumber, 
                     adjhead.documentdate, 
                     adjhead.partyreferencenumber, 
                     adjhead.partyreferencedate, 
                     adjhead.referencenumber, 
                     adjhead.referencedate, 
                     adjdetail.documentdetailid 
            into #workADJUSTEDALLOCATION 
            from 
                   tallocation A    
                   LEFT OUTER JOIN tmmdetail adjdetail   
                       ON( A.objectid = adjdetail.documentdetailid)   
                   LEFT OUTER JOIN tmmhead adjhead   
                       ON( adjdetail.documentid = adjhead.documentid ) 

          where 
                  A.allocationnature = 1   AND A.allocationtype = 1
";
               // Same staging as the detail report: allocations numbered per alloted allocation,
               // then running totals, then #vpo2minsettlement. The three steps must run in this
               // order.
               mPOProcessingSheetPrintReportDAL.ExceuteQuery(PrepareString, LoginDTO);

               //allocation cumulative 
               PrepareString1 = @"(
select
       A.*,
       (SELECT
  SUM(B.QUANTITY)
 from
       #workADJUSTEDALLOCATION B
 WHERE
           (A.allotedallocationid = B.allotedallocationid  AND (b.adjustedrow<=a.adjustedrow)))   AS cum_adjusted
into #workADJUSTEDALLOCATIONCUMULATIVE
from
       #workADJUSTEDALLOCATION A
)
";
               mPOProcessingSheetPrintReportDAL.ExceuteQuery(PrepareString1, LoginDTO);

               //2 products vpo2minsettlement 
               PrepareString1 = @"select  
            mmhead.ouid,   
            pendingallocation.allotedallocationid ,  
             mmhead.partyid,   
                     mmhead.partybranchid,   
                     mmhead.documentid,   
                     mmhead.documentnumber,   
                     mmhead.documentdate,   
                     mmdetail.slno,   
                     mmdetail.itemid,   
                     mmdetail.skuid,   
            --         mmdetail.ratefc as Rate,     
                     mmdetail.ratefc   as Rate,     
                     mmdetail.itemnetcost,     
                     mmdetail.transactioncurrencyid,     
                     mmdetail.transactionactualquantity,  
                     mmdetail.transactionactualquantity                                                     AS orderquantity,   
                     Isnull(( pendingallocation.pendingquantity ), 0)                                      AS pending,   
                     mmdetail.transactionactualquantity - Isnull(( pendingallocation.pendingquantity ), 0) AS received,   
                     Isnull(mmschedule.slno, 1)                                                             AS scheduleslno,   
              Isnull(mmschedule.scheduledate, mmdetail.requireddeliverydate)                         AS scheduledate,   
               --changed 
                     Isnull(mmschedule.schedulequantity, mmdetail.transactionactualquantity)                AS schedulequantity,      --vv 
                     mmschedule.cum_schedule,  
                     adjallocation.adjustedrow , 
                     adjallocation.documentid                                                                     recdid,  
                     adjallocation.documentnumber                                                                 recdocumentnumber,   
                     adjallocation.documentdate                                                                   recddate,   
                     adjallocation.partyreferencenumber                                                                recdreferencenumber,  
                     adjallocation.partyreferencedate                                                                  recdreferencedate,   
                     adjallocation.documentdetailid                                                               recddetailid,   
                     abs(adjallocation.QUANTITY)                                                           recdqty  , 
              adjallocation.cum_adjusted 
            ,  (mmschedule.cum_schedule-mmschedule.schedulequantity) prevsch 
            ,         abs(adjallocation.cum_adjusted) -  abs(adjallocation.QUANTITY)  prevrecd 

            into #vpo2minsettlement 
          from   tmmhead mmhead   
                 LEFT OUTER JOIN tmmdetail mmdetail   
                   ON ( mmhead.documentid = mmdetail.documentid )   
                 LEFT OUTER JOIN vmmschedule mmschedule      --changed 
                   ON ( mmschedule.documentdetailid = mmdetail.documentdetailid) 
left outer join tpendingallocation pendingallocation on (
 pendingallocation.ObjectId = mmdetail.DocumentDetailId
 and pendingallocation.ObjectHeaderId = mmdetail.DocumentId
and pendingallocation.AllocationNature in (1)
and pendingallocation.OBJECTHEADERTYPEID = -1899997952 
and pendingallocation.OBJECTTYPEID=-1899997854
)



 
                 LEFT OUTER JOIN #workADJUSTEDALLOCATIONCUMULATIVE adjallocation   
                   ON( pendingallocation.PREALLOTEDALLOCATIONID = adjallocation.allotedallocationid 
           and ( 
           ( mmschedule.cum_schedule>= abs(adjallocation.cum_adjusted) 
             and 
                                  abs(adjallocation.cum_adjusted) > ((mmschedule.cum_schedule-mmschedule.schedulequantity)) 
           ) 
           or 
           (  (mmschedule.cum_schedule) <  abs(adjallocation.cum_adjusted) 
                                 and 
                                    (abs(adjallocation.cum_adjusted) - abs(adjallocation.QUANTITY)) <(mmschedule.cum_schedule) 
           ) 
               ) 
                        ) 
                  LEFT OUTER JOIN mbiztransactiontype biztransactiontype   
                   ON ( mmhead.biztransactiontypeid = biztransactiontype.biztransactiontypeid )  

          where  1 = 1   
                 AND mmhead.status IN ( 0, 1 )
";
               // The list covers placeholders used anywhere in this method, paired with values by
               // index; the staging text here holds only :biztransactionclassid.
               string[] ParameterNames1 = { "periodfromdate", "periodtodate", "replacefield", "ouid", "minoureplace", "oureplace", "ncroureplace", "periodtype", "biztransactionclassid" };
               object[] ParameterValue1 = { FromPeriodFromDate, FromPeriodToDate, StartedString, FromPeriodOUId, MinStartedString, ouidString, NCRROUString, PeriodType, BizTransactionClassId };
               PrepareString1 += @"       AND ( biztransactiontype.biztransactionclassid IN( :biztransactionclassid )  
              OR ( biztransactiontype.biztransactionclassid IN ( -1399999944 )  
                   AND ( mmdetail.stockposttype = 1 ) ) )
";
               // Substituted once here. The staging text carries :biztransactionclassid from the
               // appended filter.
               PrepareString1 = pCommonFunctionFrame.ChangedByNamedParam(PrepareString1, ParameterNames1, ParameterValue1);
               // After this call #vpo2minsettlement holds one row per order line, schedule and
               // matched receipt, and lines without a receipt keep null receipt columns such as
               // recdid and recddate.
               mPOProcessingSheetPrintReportDAL.ExceuteQuery(PrepareString1, LoginDTO);

               // Left unassigned here; every branch below and the final substitution assign a
               // fresh pair before using it.
               string[] ParameterNames;
               object[] ParameterValue;

               // Type 2 crosses every sub-period in the range with every account. Receipts inside
               // each sub-period are averaged per account. An account with no receipts still gets
               // a row with 0 points, because of the Isnull around each average. Address lines are
               // joined with no separator.
               if (@type == 2)
               {
                   // Avg skips null points and Isnull applies only after averaging. Example:
                   // delivery points 80, none and 90 in one sub-period average 85, whereas the
                   // type 0 and 1 statements put Isnull inside avg and would give 56.67. Receipts
                   // attach when recddate falls in a sub-period, and received and NCR totals are
                   // grouped per sub-period through gbperioddetailid.
                   PrepareString = @" SELECT account.AccountId, 
                       account.AccountCode, 
                       account.AccountName, 
                       pd.slno, 
                       pd.subperiodname, 
            --            a.ouid, 
                       pd.SUBPERIODFROMDATE                                                                                     AS SubPeriodFromdate, 
                       Isnull( (Avg(mratingdetail.point)), 0)                                                           AS deliverypoint, 
                       Isnull((Avg(priceratedetail.point)), 0)                                                          AS ratepoint, 
                       Isnull((Avg(qualiltyratedetail.point)), 0)                                                       AS qualitypoint, 
                       address.ADDRESSLINE1                                                                                     AS Line1, 
                       address.ADDRESSLINE2                                                                                     AS Line2, 
                       address.ADDRESSLINE3                                                                                     AS Line3, 
                       address.ADDRESSLINE4                                                                                     AS Line4, 
                       address.ADDRESSLINE1 + '' + address.ADDRESSLINE2 + '' + address.ADDRESSLINE3 + '' + address.ADDRESSLINE4 AS Address, 
                       account.DEFAULTADDRESSID                                                                              AS AddressId 
           into #vendorperiodicsummary 
                from   vgbperioddetail pd 
                       LEFT OUTER JOIN maccount account 
                         ON ( 1 = 1 ) 
                       LEFT OUTER JOIN maddress address 
                         ON ( address.addressid = account.defaultaddressid ) 
                       LEFT OUTER JOIN #vpo2minsettlement a 
                         ON ( a.recddate BETWEEN pd.subperiodfromdate AND pd.subperiodtodate 
                              :minoureplace 
                              AND a.partyid = account.accountid ) 
                       LEFT OUTER JOIN (SELECT documentid,itemid, 
                                               partyid, 
                                               gbperioddetailid, 
                                               sum(abs(b.recdqty)) totrecd 
                                        FROM   #vpo2minsettlement b, 
                                               vgbperioddetail pd 
                                        WHERE  1=1  :oureplace 
                                               AND b.recddate BETWEEN pd.subperiodfromdate AND pd.subperiodtodate 
                                               AND pd.periodtype = :periodtype 
                                               AND pd.subperiodfromdate >= ':periodfromdate' 
                                               AND pd.subperiodtodate <= ':periodtodate' 
                                        GROUP  BY b.documentid,b.partyid, 
                                                  b.itemid, 
                                                  gbperioddetailid) b 
                         ON ( a.itemid = b.itemid 
                              AND a.partyid = b.partyid 
                                                and a.documentid=b.documentid 
                              AND pd.gbperioddetailid = b.gbperioddetailid ) 
            --            LEFT OUTER JOIN mitemparty 
            --              ON ( a.itemid = mitemparty.itemid 
            --                   AND a.partyid = mitemparty.partyid 
            --                   AND mitemparty.itempartytype = 0 ) 
            --            LEFT OUTER JOIN mitempartydetail 
            --              ON ( mitemparty.itempartyid = mitempartydetail.itempartyid 
            --                   AND a.documentdate BETWEEN mitempartydetail.effectivefrom AND mitempartydetail.effectiveto ) 

            LEFT OUTER JOIN mproductcost  on (mproductcost.ouid= a.ouid and mproductcost.itemid=a.itemid and mproductcost.skuid=a.skuid  
                      and mproductcost.type=0  
                      AND a.documentdate BETWEEN mproductcost.fromdate AND mproductcost.todate )  
                       LEFT OUTER JOIN mitem item 
                         ON ( a.itemid = item.itemid ) 
                       LEFT OUTER JOIN mcurrency currency 
                         ON ( transactioncurrencyid = currency.currencyid ) 
                       LEFT OUTER JOIN (SELECT a.partybranchid, 
                                               b.itemid, 
                                               b.skuid, 
                                               gbperioddetailid, 
                                               Sum(ncquantity)       ncquantity, 
                                               Sum(rejectedquantity) RejectedQuantity, 
                                               Sum(reworkquantity)   reworkquantity, 
                                               Sum(otherquantity)    otherquantity 
                                        FROM   tncr a, 
                                               tncrmaterial b, 
                                               vgbperioddetail pd 
                                        WHERE  a.ncrid = b.ncrid 
                                               AND A.documentdate BETWEEN pd.subperiodfromdate AND pd.subperiodtodate 
                                               AND pd.periodtype = 2 
                                               AND pd.subperiodfromdate >= ':periodfromdate' 
                                               AND pd.subperiodtodate <= ':periodtodate' 
                                               :ncroureplace 
                                        GROUP  BY PD.gbperioddetailid, 
                                                  a.partybranchid, 
                                                  b.itemid, 
                                                  b.skuid) tncrmaterial 
                         ON ( a.partybranchid = tncrmaterial.partybranchid 
                              AND a.itemid = tncrmaterial.itemid 
                              AND a.skuid = tncrmaterial.skuid 
                              AND pd.gbperioddetailid = tncrmaterial.gbperioddetailid ) 
                       LEFT OUTER JOIN mrating 
                         ON ( mrating.ratingtype = 0 
                              AND ratingid <> -1 ) 
                       LEFT OUTER JOIN mratingdetail 
                         ON ( mrating.ratingid = mratingdetail.ratingid 
                              AND Datediff(d, scheduledate, recdreferencedate) BETWEEN mratingdetail.slabfrom AND mratingdetail.slabto ) 
                       LEFT OUTER JOIN mrating pricerate 
                         ON ( pricerate.ratingtype = 1 
                              AND pricerate.ratingid <> -1 ) 
            --            LEFT OUTER JOIN mratingdetail priceratedetail 
            --              ON ( pricerate.ratingid = priceratedetail.ratingid 
            --                   AND ( CASE 
            --                           WHEN a.rate = Isnull(mitempartydetail.rate, 0) THEN 0 
            --                           WHEN Isnull(mitempartydetail.rate, 0) = 0 THEN 100 
            --                           ELSE Round(( a.rate - Isnull(mitempartydetail.rate, 0) ) / Isnull(mitempartydetail.rate, 0) * 100, 2) 
            --                         END ) BETWEEN priceratedetail.slabfrom AND priceratedetail.slabto ) 

                LEFT OUTER JOIN mratingdetail priceratedetail  
                      ON ( pricerate.ratingid = priceratedetail.ratingid 
                      AND (CASE 
                      WHEN a.rate = Isnull(mproductcost.totalcost, 0) THEN 0   --changed   21 mar 
                      WHEN Isnull(mproductcost.totalcost, 0) = 0 THEN 100 
                      ELSE Round(( a.rate - Isnull(mproductcost.totalcost, 0) ) / Isnull(mproductcost.totalcost, 0) * 100, 2) 
                      END  ) BETWEEN priceratedetail.slabfrom AND priceratedetail.slabto )  


                       LEFT OUTER JOIN mrating qualiltyrate 
                         ON ( qualiltyrate.ratingtype = 2 
                              AND qualiltyrate.ratingid <> -1 ) 
                       LEFT OUTER JOIN mratingdetail qualiltyratedetail 
                         ON ( qualiltyrate.ratingid = qualiltyratedetail.ratingid ) 
                            AND ( CASE 
                                    WHEN Isnull(b.totrecd, 0) = 0 THEN 0 
                                    ELSE Round(Isnull(tncrmaterial.ncquantity, 0) / Isnull(b.totrecd, 0) * 100, 2) 
                                  END BETWEEN qualiltyratedetail.slabfrom AND qualiltyratedetail.slabto ) 
                where  1 = 1 
                       AND pd.subperiodfromdate >= ':periodfromdate' 
                       AND pd.subperiodtodate <= ':periodtodate' 
                       AND pd.PeriodType = :periodtype 
                       :replacefield 
                group  by pd.subperiodname, 
                          pd.slno, 
                          AccountId, 
                          AccountCode, 
                          AccountName, 
            --               a.OUID, 
                          pd.SUBPERIODFROMDATE, 
                          account.DEFAULTADDRESSID, 
                          address.ADDRESSLINE1, 
                          address.ADDRESSLINE2, 
                          address.ADDRESSLINE3, 
                          address.ADDRESSLINE4
";
                   // Of these names the type 2 text uses the two dates, replacefield,
                   // minoureplace, oureplace, ncroureplace and periodtype.
                   ParameterNames = new string[] { "periodfromdate", "periodtodate", "replacefield", "ouid", "minoureplace", "oureplace", "ncroureplace", "periodtype", "biztransactionclassid" };
                   // The OU clause is removed from replacefield because it already sits in the
                   // join through :minoureplace; in the WHERE it would drop accounts with no
                   // staged rows, whose a.OUId is null. Example: StartedString "and a.OUId
                   // in(1,2)and account.accountid in(5)" becomes "and account.accountid in(5)".
                   // Replace removes every copy of the OU text.
                   ParameterValue = new object[] { FromPeriodFromDate, FromPeriodToDate, (MinStartedString == "" ? StartedString : StartedString.Replace(MinStartedString, "")), FromPeriodOUId, MinStartedString, ouidString, NCRROUString, PeriodType, BizTransactionClassId };
                   // Setting PeriodType to another value would move the sub-periods and received
                   // totals in this statement, while the NCR grouping keeps period type 2.
                   PrepareString = pCommonFunctionFrame.ChangedByNamedParam(PrepareString, ParameterNames, ParameterValue);
                   // Creates #vendorperiodicsummary, one row per sub-period and account, which the
                   // type 2 final select or count reads.
                   mPOProcessingSheetPrintReportDAL.ExceuteQuery(PrepareString, LoginDTO);
               }

               // Type 0 limits both the rows and the received-quantity subtotal by order document
               // date.
               if (@type == 0)
               {
                   // Here avg wraps Isnull, so a line whose slab lookup finds nothing counts as 0
                   // and lowers the average. The received subtotal and the WHERE both use the
                   // order document date, so a receipt dated outside the period still counts when
                   // its order is inside. Points follow the same slab rules as the detail report.
                   PrepareString = @"Select 
                    account.accountid as AccountId ,
                    account.accountcode as AccountCode,
                    account.accountname as AccountName ,
                    avg(Isnull(mratingdetail.point, 0))               AS DeliveryPoint,
                    avg(Isnull(qualiltyratedetail.point, 0))  as QualityPoint, 
                    avg(Isnull(priceratedetail.point, 0)) as RatePoint 
                    into #vendorsummary
                from 
                    #vpo2minsettlement  a 
                   LEFT OUTER JOIN 
                    (select  documentid,partyid,itemid,skuid,sum(recdqty) totrecd from #vpo2minsettlement  b where 1=1 :oureplace 
                    and
                    b.documentdate >=':periodfromdate' and b.documentdate <=':periodtodate' group by partyid,itemid,skuid,documentid) b  
                    on (a.documentid = b.documentid and a.partyid=b.partyid and a.itemid=b.itemid and a.skuid=b.skuid)  
                    LEFT OUTER JOIN maccount account on ( a.partyid = account.accountid ) 
                      LEFT OUTER JOIN mproductcost  on (mproductcost.ouid= a.ouid and mproductcost.itemid=a.itemid and mproductcost.skuid=a.skuid and mproductcost.type=0 
                      AND a.documentdate BETWEEN mproductcost.fromdate AND mproductcost.todate ) 
                    LEFT OUTER JOIN  mitem item on (a.itemid=item.itemid) 
                    LEFT OUTER JOIN mcurrency currency on (transactioncurrencyid= currency.currencyid) 
                    LEFT OUTER JOIN (select  
                    a.partybranchid,b.itemid,b.skuid,a.documentnumber,a.documentdate,
                    sum(ncquantity)ncquantity,sum(rejectedquantity) RejectedQuantity,
                    sum(reworkquantity) reworkquantity,sum(otherquantity) otherquantity 
                    from 
                    tncr a , tncrmaterial b 
                    where 
                    a.ncrid=b.ncrid 
                    AND a.ncrdate >=':periodfromdate' 
                    AND a.ncrdate <=':periodtodate' 

                :ncroureplace 
                    group by 
                    a.partybranchid,b.itemid,b.skuid,a.documentnumber,a.documentdate ) tncrmaterial 
                    ON ( a.partybranchid = tncrmaterial.partybranchid  AND a.itemid = tncrmaterial.itemid and a.skuid=tncrmaterial.skuid and a.recdocumentnumber=tncrmaterial.documentnumber and a.recddate=tncrmaterial.documentdate)
                    LEFT OUTER JOIN mrating 
                    on  ( mrating.ratingtype = 0 and ratingid<>-1  ) 
                    LEFT OUTER JOIN mratingdetail on ( mrating.ratingid = mratingdetail.ratingid  
                    AND Datediff(d, scheduledate, recdreferencedate) BETWEEN mratingdetail.slabfrom AND mratingdetail.slabto )  
                    LEFT OUTER JOIN mrating pricerate  
                    ON ( pricerate.ratingtype = 1 and pricerate.ratingid<>-1 ) 
                    LEFT OUTER JOIN mratingdetail priceratedetail  
                       ON ( pricerate.ratingid = priceratedetail.ratingid 
                       AND (CASE 
                      WHEN a.rate = Isnull(mproductcost.totalcost, 0) THEN 0    
                     WHEN Isnull(mproductcost.totalcost, 0) = 0 THEN 100 
                    ELSE Round(( a.rate - Isnull(mproductcost.totalcost, 0) ) / Isnull(mproductcost.totalcost, 0) * 100, 2) 
                     END  ) BETWEEN priceratedetail.slabfrom AND priceratedetail.slabto )  
                    LEFT OUTER JOIN mrating qualiltyrate   ON ( qualiltyrate.ratingtype = 2 and qualiltyrate.ratingid<>-1 ) 
                    LEFT OUTER JOIN mratingdetail qualiltyratedetail 
                    ON ( qualiltyrate.ratingid = qualiltyratedetail.ratingid) 
                    AND (    CASE 
                    WHEN Isnull(b.totrecd,0 )= 0 THEN 0 
                    ELSE Round(Isnull(tncrmaterial.ncquantity, 0) / Isnull(b.totrecd,0 ) * 100, 2)  
                    END  BETWEEN qualiltyratedetail.slabfrom AND qualiltyratedetail.slabto ) 
                where  1 = 1 
                    and a.documentdate >=':periodfromdate' 
                    and a.documentdate <=':periodtodate' 

                    :replacefield 
";
                   // Appended before the GROUP BY so that it stays inside the WHERE clause. Moving
                   // it after the grouping line would break the statement.
                   if (pendingrecd == "0")
                   {
                       // Compared as text, so only the exact value "0" adds this test; "00" or "
                       // 0" keeps rows without receipts.
                       PrepareString = PrepareString + "and a.recdid is not null\r\n";
                   }


                   // Grouping by account id, code and name gives one row per supplier, so every
                   // line, schedule and receipt of that supplier feeds one average per point.
                   PrepareString = PrepareString + "group by account.accountid,account.ACCOUNTCODE,account.ACCOUNTNAME   \r\n";
                   // ncrreceivedstatus has no placeholder in this text; the receipt filter comes
                   // only from the clause appended above.
                   ParameterNames = new string[] { "periodfromdate", "periodtodate", "replacefield", "ouid", "minoureplace", "oureplace", "ncroureplace", "periodtype", "ncrreceivedstatus", "biztransactionclassid" };
                   ParameterValue = new object[] { FromPeriodFromDate, FromPeriodToDate, StartedString, FromPeriodOUId, MinStartedString, ouidString, NCRROUString, PeriodType, pendingrecd, BizTransactionClassId };
                   PrepareString = pCommonFunctionFrame.ChangedByNamedParam(PrepareString, ParameterNames, ParameterValue);
                   // Creates #vendorsummary, which the type 0 final select or count reads.
                   mPOProcessingSheetPrintReportDAL.ExceuteQuery(PrepareString, LoginDTO);
               }
               // Type 1 is the same as type 0 except that rows and subtotals are limited by
               // receipt date.
               if (@type == 1)
               {
                   // Because recddate is null on rows without a matched receipt, such rows fail
                   // the period test here whatever ncrreceivedstatus says. The OU condition in the
                   // NCR subquery comes only from :ncroureplace.
                   PrepareString = @"Select  
                    account.accountid as AccountId , 
                    account.accountcode as AccountCode, 
                    account.accountname as AccountName , 
                    avg(Isnull(mratingdetail.point, 0))               AS DeliveryPoint, 
                    avg(Isnull(qualiltyratedetail.point, 0))  as QualityPoint,  
                    avg(Isnull(priceratedetail.point, 0)) as RatePoint  
                    into #vendorsummary 
                from  
                    #vpo2minsettlement  a  
                   LEFT OUTER JOIN  
                    (select  documentid,partyid,itemid,skuid,sum(recdqty) totrecd from #vpo2minsettlement  b where 1=1 :oureplace  
                    and 
                    b.recddate >=':periodfromdate' and b.recddate <=':periodtodate' group by partyid,itemid,skuid,documentid) b   
                    on (a.documentid = b.documentid and a.partyid=b.partyid and a.itemid=b.itemid and a.skuid=b.skuid)   
                    LEFT OUTER JOIN maccount account on ( a.partyid = account.accountid )  
                      LEFT OUTER JOIN mproductcost  on (mproductcost.ouid= a.ouid and mproductcost.itemid=a.itemid and mproductcost.skuid=a.skuid and mproductcost.type=0  
                      AND a.documentdate BETWEEN mproductcost.fromdate AND mproductcost.todate )  
                    LEFT OUTER JOIN  mitem item on (a.itemid=item.itemid)  
                    LEFT OUTER JOIN mcurrency currency on (transactioncurrencyid= currency.currencyid)  
                    LEFT OUTER JOIN (select   
                    a.partybranchid,b.itemid,b.skuid,a.documentnumber,a.documentdate, 
                    sum(ncquantity)ncquantity,sum(rejectedquantity) RejectedQuantity, 
                    sum(reworkquantity) reworkquantity,sum(otherquantity) otherquantity  
                    from  
                    tncr a , tncrmaterial b  
                    where  
                    a.ncrid=b.ncrid  
                    AND a.ncrdate >=':periodfromdate'  
                    AND a.ncrdate <=':periodtodate'  
            --    and a.ouid in( :ouid)  
                :ncroureplace  
                    group by  
                    a.partybranchid,b.itemid,b.skuid,a.documentnumber,a.documentdate ) tncrmaterial  
                    ON ( a.partybranchid = tncrmaterial.partybranchid  AND a.itemid = tncrmaterial.itemid and a.skuid=tncrmaterial.skuid and a.recdocumentnumber=tncrmaterial.documentnumber and a.recddate=tncrmaterial.documentdate) 
                    LEFT OUTER JOIN mrating  
                    on  ( mrating.ratingtype = 0 and ratingid<>-1  )  
                    LEFT OUTER JOIN mratingdetail on ( mrating.ratingid = mratingdetail.ratingid   
                    AND Datediff(d, scheduledate, recdreferencedate) BETWEEN mratingdetail.slabfrom AND mratingdetail.slabto )   
                    LEFT OUTER JOIN mrating pricerate   
                    ON ( pricerate.ratingtype = 1 and pricerate.ratingid<>-1 )  
                    LEFT OUTER JOIN mratingdetail priceratedetail   
                       ON ( pricerate.ratingid = priceratedetail.ratingid  
                       AND (CASE  
                      WHEN a.rate = Isnull(mproductcost.totalcost, 0) THEN 0     
                     WHEN Isnull(mproductcost.totalcost, 0) = 0 THEN 100  
                    ELSE Round(( a.rate - Isnull(mproductcost.totalcost, 0) ) / Isnull(mproductcost.totalcost, 0) * 100, 2)  
                     END  ) BETWEEN priceratedetail.slabfrom AND priceratedetail.slabto )   
                    LEFT OUTER JOIN mrating qualiltyrate   ON ( qualiltyrate.ratingtype = 2 and qualiltyrate.ratingid<>-1 )  
                    LEFT OUTER JOIN mratingdetail qualiltyratedetail  
                    ON ( qualiltyrate.ratingid = qualiltyratedetail.ratingid)  
                    AND (    CASE  
                    WHEN Isnull(b.totrecd,0 )= 0 THEN 0  
                    ELSE Round(Isnull(tncrmaterial.ncquantity, 0) / Isnull(b.totrecd,0 ) * 100, 2)   
                    END  BETWEEN qualiltyratedetail.slabfrom AND qualiltyratedetail.slabto )  
                where  1 = 1  
                and a.recddate >=':periodfromdate'  
                and a.recddate <=':periodtodate'  
            --    and a.recdid is not null 
                    :replacefield
";
                   if (pendingrecd == "0")
                   {
                       PrepareString = PrepareString + "and a.recdid is not null\r\n";
                   }

                   PrepareString = PrepareString + "group by account.accountid,account.ACCOUNTCODE,account.ACCOUNTNAME   \r\n";
                   ParameterNames = new string[] { "periodfromdate", "periodtodate", "replacefield", "ouid", "minoureplace", "oureplace", "ncroureplace", "periodtype", "ncrreceivedstatus", "biztransactionclassid" };
                   ParameterValue = new object[] { FromPeriodFromDate, FromPeriodToDate, StartedString, FromPeriodOUId, MinStartedString, ouidString, NCRROUString, PeriodType, pendingrecd, BizTransactionClassId };
                   PrepareString = pCommonFunctionFrame.ChangedByNamedParam(PrepareString, ParameterNames, ParameterValue);
                   // Also creates #vendorsummary; only one of the type 0 and type 1 branches runs
                   // per call, so the table is created once.
                   mPOProcessingSheetPrintReportDAL.ExceuteQuery(PrepareString, LoginDTO);
               }
               // Both exits read the summary table built above for the chosen type and substitute
               // the same values below.
               if (!Count)
               {
                   if (@type == 0)
                   {
                       // Each point is rounded up before the total is formed. Example: 79.2, 85.0
                       // and 90.1 give 80 + 85 + 91 = 256. The grade is matched on the unrounded
                       // sum, 254.3.
                       StrSql = @"select 
                a.AccountId as AccountId, 
                a.accountcode as AccountCode, 
                a.accountname as AccountName, 
                CEILING(a.deliverypoint) as DeliveryPoint, 
                CEILING(a.qualitypoint) as QualityPoint, 
                CEILING(a.ratepoint) as RatePoint, 
                CEILING(a.deliverypoint)+CEILING(a.qualitypoint)+CEILING(a.ratepoint) as TotalPoint, 
                gradedetailpoint.GRADE as Grade 
            from #vendorsummary a 
                LEFT OUTER JOIN mrating grade  
                ON ( grade.ratingtype = 3 AND grade.ratingid <> -1 )  
                LEFT OUTER JOIN mratingdetail gradedetailpoint  
                ON (( grade.ratingid = gradedetailpoint.ratingid ) and((  
                Isnull(a.deliverypoint, 0)+Isnull(a.qualitypoint, 0)+Isnull(a.ratepoint, 0))  
                BETWEEN gradedetailpoint.slabfrom AND gradedetailpoint.slabto)) 
              where 1=1
";
                       // OrderType 0 lists the lowest unrounded totals first; any other value
                       // lists the highest first.
                       if (OrderType == 0)
                       {
                           // The sort uses the unrounded sum, the value the grade is matched on,
                           // so suppliers tied on rounded TotalPoint are still ordered by their
                           // exact sums.
                           StrSql = StrSql + " order by Isnull(a.deliverypoint, 0)+Isnull(a.qualitypoint, 0)+Isnull(a.ratepoint, 0) asc \r\n";
                       }
                       else
                       {

                           StrSql = StrSql + " order by Isnull(a.deliverypoint, 0)+Isnull(a.qualitypoint, 0)+Isnull(a.ratepoint, 0) desc \r\n";
                       }
                   }
                   if (@type == 1)
                   {
                       // Text identical to the type 0 select; the difference lies in
                       // #vendorsummary, filled from receipt-dated rows for this type.
                       StrSql = @"select 
                a.AccountId as AccountId, 
                a.accountcode as AccountCode, 
                a.accountname as AccountName, 
                CEILING(a.deliverypoint) as DeliveryPoint, 
                CEILING(a.qualitypoint) as QualityPoint, 
                CEILING(a.ratepoint) as RatePoint, 
                CEILING(a.deliverypoint)+CEILING(a.qualitypoint)+CEILING(a.ratepoint) as TotalPoint, 
                gradedetailpoint.GRADE as Grade 
            from #vendorsummary a 
                LEFT OUTER JOIN mrating grade  
                ON ( grade.ratingtype = 3 AND grade.ratingid <> -1 )  
                LEFT OUTER JOIN mratingdetail gradedetailpoint  
                ON (( grade.ratingid = gradedetailpoint.ratingid ) and((  
                Isnull(a.deliverypoint, 0)+Isnull(a.qualitypoint, 0)+Isnull(a.ratepoint, 0))  
                BETWEEN gradedetailpoint.slabfrom AND gradedetailpoint.slabto)) 
              where 1=1
";
                       if (OrderType == 0)
                       {
                           StrSql = StrSql + " order by Isnull(a.deliverypoint, 0)+Isnull(a.qualitypoint, 0)+Isnull(a.ratepoint, 0) asc \r\n";
                       }
                       else
                       {

                           StrSql = StrSql + " order by Isnull(a.deliverypoint, 0)+Isnull(a.qualitypoint, 0)+Isnull(a.ratepoint, 0) desc \r\n";
                       }
                   }
                   // Weights come from moulevelsetting rows of every listed OU; with two OUs each
                   // summary row meets both settings, and select distinct merges only rows
                   // identical in every column, Rating included.
                   if (@type == 2)
                   {
                       // Rating weighs each average by the OU setting. Example: quality 80, rate
                       // 90 and delivery 70 with weights 40, 30 and 30 give 32 + 27 + 21 = 80.
                       // When no grade slab matches, Total and all three points are reported as 0.
                       // The period dates are echoed back as DATE columns from the substituted
                       // literals.
                       StrSql = @"select distinct 
              ( qualitypoint / 100 * dd.QUALITYWEIGHTAGE ) + ( ratepoint / 100 * dd.RATEWEIGHTAGE ) + ( deliverypoint / 100 * dd.DELIVERYWEIGHTAGE ) AS Rating, 
               AccountId, 
               AccountCode, 
               AccountName, 
               a.slno                                                                                                                                 AS SlNo, 
               a.subperiodname                                                                                                                        AS SubPeriodName, 
               a.SubPeriodFromdate                                                                                                                    AS SubPeriodFromDate, 
           --case when gradedetail.RATINGID is null then 0 else  qualitypoint end +case when gradedetail.RATINGID is null then 0 else  deliverypoint end + 
           --case when gradedetail.RATINGID is null then 0 else  ratepoint end as Total, 

                case when gradedetail.RATINGID is null then 0 else CEILING(CAST( qualitypoint as numeric(18,4))) end + 
                case when gradedetail.RATINGID is null then 0 else CEILING(CAST( ratepoint as numeric(18,4))) end + 
                case when gradedetail.RATINGID is null then 0 else CEILING(CAST( DeliveryPoint as numeric(18,4))) end as Total, 

            case when gradedetail.RATINGID is null then 0 else CEILING(CAST( qualitypoint as numeric(18,4))) end as QualityPoint, 
            case when gradedetail.RATINGID is null then 0 else CEILING(CAST( ratepoint as numeric(18,4))) end as RatePoint, 
            case when gradedetail.RATINGID is null then 0 else CEILING(CAST( DeliveryPoint as numeric(18,4))) end as DeliveryPoint, 
               Cast(':periodtodate' AS DATE)                                                                                                             AS PeriodToDate, 
               Cast(':periodfromdate' AS DATE)                                                                                                             AS PeriodFromDate, 
               gradedetail.grade                                                                                                                      AS Grade, 
           grade.ratingid as RatingId, 
               Line1, 
               Line2, 
               Line3, 
               Line4, 
               Address, 
               AddressId 
        from   #vendorperiodicsummary a 
               LEFT OUTER JOIN moulevelsetting dd 
                 ON ( dd.OUID in(:ouid) ) 
               LEFT OUTER JOIN mrating grade 
                 ON ( grade.ratingtype = 3 
                      AND grade.ratingid <> -1 ) 
               LEFT OUTER JOIN mratingdetail gradedetail 
                 ON ( ( grade.ratingid = gradedetail.ratingid ) 
                      AND ( ( qualitypoint  ) + ( ratepoint  ) + ( deliverypoint  ) BETWEEN gradedetail.SLABFROM AND gradedetail.SLABto ) ) 
        where  1 = 1 
               AND AccountId IS NOT NULL
";
                       if (OrderType == 0)
                       {
                           // The weighted rating is the last sort key, so it only orders rows that
                           // share account, sub-period number and start date.
                           StrSql = StrSql + "order by accountid,a.slno,SubPeriodFromdate,(qualitypoint/100*dd.QUALITYWEIGHTAGE)+ (ratepoint/100*dd.RATEWEIGHTAGE)+(deliverypoint/100*dd.DELIVERYWEIGHTAGE) asc \r\n";
                       }
                       else
                       {
                           // Descending reverses only the weighted-rating key; account, sub-period
                           // number and date stay ascending.
                           StrSql = StrSql + "order by accountid,a.slno,SubPeriodFromdate,(qualitypoint/100*dd.QUALITYWEIGHTAGE)+ (ratepoint/100*dd.RATEWEIGHTAGE)+(deliverypoint/100*dd.DELIVERYWEIGHTAGE) desc \r\n";
                       }
                   }

               }
               else
               {
                   // The count uses the same grade join as the row query, so it counts the same
                   // rows that query returns.
                   if (@type == 0)
                   {
                       StrSql = @"Select  
               count(a.accountid) 
           from #vendorsummary a 
                LEFT OUTER JOIN mrating grade  
                ON ( grade.ratingtype = 3 AND grade.ratingid <> -1 )  
                LEFT OUTER JOIN mratingdetail gradedetailpoint  
                ON (( grade.ratingid = gradedetailpoint.ratingid ) and((  
                Isnull(a.deliverypoint, 0)+Isnull(a.qualitypoint, 0)+Isnull(a.ratepoint, 0))  
                BETWEEN gradedetailpoint.slabfrom AND gradedetailpoint.slabto)) 
              where 1=1
";
                   }
                   if (@type == 1)
                   {
                       StrSql = @"Select  
               count(a.accountid) 
           from #vendorsummary a 
                LEFT OUTER JOIN mrating grade  
                ON ( grade.ratingtype = 3 AND grade.ratingid <> -1 )  
                LEFT OUTER JOIN mratingdetail gradedetailpoint  
                ON (( grade.ratingid = gradedetailpoint.ratingid ) and((  
                Isnull(a.deliverypoint, 0)+Isnull(a.qualitypoint, 0)+Isnull(a.ratepoint, 0))  
                BETWEEN gradedetailpoint.slabfrom AND gradedetailpoint.slabto)) 
              where 1=1
";
                   }
                   // distinct applies to the one-row result of count, so the statement returns a
                   // single number: rows with a non-null AccountId after the joins.
                   if (@type == 2)
                   {
                       // The count joins the grade on the weighted rating, while the row query
                       // joins it on the plain sum of points.
                       StrSql = @"select 
            distinct count(a.AccountId) as AccountId 
              from   #vendorperiodicsummary a 
               LEFT OUTER JOIN moulevelsetting dd 
                 ON ( dd.OUID in(:ouid) ) 
               LEFT OUTER JOIN mrating grade 
                 ON ( grade.ratingtype = 3 
                      AND grade.ratingid <> -1 ) 
               LEFT OUTER JOIN mratingdetail gradedetail 
                 ON ( ( grade.ratingid = gradedetail.ratingid ) 
                      AND ( ( qualitypoint / 100 * dd.QUALITYWEIGHTAGE ) + ( ratepoint / 100 * dd.RATEWEIGHTAGE ) + ( deliverypoint / 100 * dd.DELIVERYWEIGHTAGE ) BETWEEN gradedetail.SLABFROM AND gradedetail.SLABto ) ) 
        where  1 = 1 
               AND a.AccountId IS NOT NULL
";
                   }
               }

               // Substitution for whichever final select or count was chosen above. Names not
               // present in that text have nothing to replace.
               ParameterNames = new string[] { "periodfromdate", "periodtodate", "replacefield", "ouid", "minoureplace", "oureplace", "ncroureplace", "periodtype", "biztransactionclassid" };
               ParameterValue = new object[] { FromPeriodFromDate, FromPeriodToDate, StartedString, FromPeriodOUId, MinStartedString, ouidString, NCRROUString, PeriodType, BizTransactionClassId };
               // Only the type 2 texts hold placeholders here: :ouid in the moulevelsetting join
               // and, in the row query, the two period dates cast back to DATE columns. The type 0
               // and 1 texts pass through unchanged.
               StrSql = pCommonFunctionFrame.ChangedByNamedParam(StrSql, ParameterNames, ParameterValue);
               // The row exit adds a page-level average and its grade; the count exit does
               // neither.
               if (!Count)
               {
                   List<VendorRatingSummaryReportDTO> objResultDTO = mPOProcessingSheetPrintReportDAL.ExceuteSelectQuerySameSession<VendorRatingSummaryReportDTO>(StrSql, LoginDTO, FirstNumber, MaxResult);

                   // Total is averaged over the returned page only, not over all matching rows.
                   // Example: totals of 80 and 90 on the page give 85 on every row.
                   decimal total = 0;
                   // Sums Total as decimal, so nothing is rounded before the division below.
                   for (int i = 0; i < objResultDTO.Count; i++)
                   {
                       total = total + objResultDTO[i].Total;
                   }
                   // Skipped on an empty page, which avoids a decimal division by zero that would
                   // throw DivideByZeroException; Average is then left untouched.
                   if (objResultDTO.Count > 0)
                   {
                       total = total / objResultDTO.Count;
                       // Every row on the page receives the same Average value.
                       for (int j = 0; j < objResultDTO.Count; j++)
                       {
                           objResultDTO[j].Average = total;
                       }
                   }

                   // The grade for that average is looked up in the slabs of the first row's
                   // non-zero RatingId. When every row has RatingId 0, the lookup uses 0.
                   int ratingid = 0;
                   // average starts at 0 and is only replaced when the page has rows.
                   decimal average = 0;
                   if (objResultDTO.Count > 0)
                   {
                       // Taken from the first row, which holds the same value as every other row
                       // after the loop above.
                       average = objResultDTO[0].Average;
                       // Stops at the first non-zero RatingId. The type 2 query fills RatingId
                       // from grade.ratingid on every row that meets a type 3 master; the type 0
                       // and 1 queries select no RatingId column.
                       for (int j = 0; j < objResultDTO.Count; j++)
                       {
                           if (objResultDTO[j].RatingId != 0)
                           {
                               ratingid = objResultDTO[j].RatingId;
                               break;
                           }
                       }
                       // The average is rounded to a whole number before the slab test. Example:
                       // 84.6 is tested as 85.
                       StrSql = @"select GRADE as AverageGrade from MRATINGDETAIL where RATINGID=:ratingid and round(:average,0) between SLABFROM and SLABTO
";
                       // Both values are written into the text like every other value in this
                       // method; the rounding to a whole number is done by round in SQL, not in
                       // C#.
                       string[] ParameterNames2 = { "ratingid", "average" };
                       object[] ParameterValue2 = { ratingid, average };
                       StrSql = pCommonFunctionFrame.ChangedByNamedParam(StrSql, ParameterNames2, ParameterValue2);
                       // Requests one row from position 1; only AverageGrade of that row is used,
                       // and the summary DTO type is reused to carry the single column.
                       IList<VendorRatingSummaryReportDTO> objVendorRatingSummaryReportDTO = mPOProcessingSheetPrintReportDAL.ExceuteSelectQuerySameSession<VendorRatingSummaryReportDTO>(StrSql, LoginDTO, 1, 1);
                       // AverageGrade is only set when some slab covers the rounded average.
                       // Otherwise it stays unset on all rows.
                       if (objVendorRatingSummaryReportDTO.Count > 0)
                       {
                           // Copies the one grade onto every row of the page.
                           for (int j = 0; j < objResultDTO.Count; j++)
                           {
                               objResultDTO[j].AverageGrade = objVendorRatingSummaryReportDTO[0].AverageGrade;
                           }
                       }
                   }
                   // This path commits before returning, as the count path below does.
                   mPOProcessingSheetPrintReportDAL.Commit();
                   return objResultDTO;
               }
               else
               {
                   List<VendorRatingSummaryReportDTO> list = new List<VendorRatingSummaryReportDTO>();
                   // As in the detail report, the count travels in a one-element list with only
                   // NumberOfRecords set.
                   VendorRatingSummaryReportDTO objVendorRatingSummaryReportDTO = new VendorRatingSummaryReportDTO();

                   // The true argument is passed here and not in the detail report. Its effect
                   // lies inside TotalCountSqlSameSession.
                   int numberOfRecords = mPOProcessingSheetPrintReportDAL.TotalCountSqlSameSession(StrSql, LoginDTO, true);

                   objVendorRatingSummaryReportDTO.NumberOfRecords = numberOfRecords;

                   list.Add(objVendorRatingSummaryReportDTO);

                   // Commit comes after the count is read, as on the row exit.
                   mPOProcessingSheetPrintReportDAL.Commit();
                   return list;
               }
           }
           catch (Exception Ex)
           {
               if (mPOProcessingSheetPrintReportDAL != null)
                   mPOProcessingSheetPrintReportDAL.Rollback();
               throw Ex;
           }
           finally
           {
               mPOProcessingSheetPrintReportDAL = null;
               pCommonFunctionFrame = null;
           }
       }
       #endregion

       #region GetRating
       /// <summary>
       /// Get the rating masters of the given type
       /// </summary>
       /// <param name="Type">Type</param>
       /// <param name="LoginDTO">LoginDTO</param>
       /// <returns>Return the list of ratings</returns>
       public IList<TalraVia.Poco.Rating> GetRating(int Type, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
       {
           // Used only for ChangedByNamedParam, and released in the finally.
           ICommonFunctionFrameDAL pCommonFunctionFrame = new CommonFunctionFrameDAL();
           try
           {
               //-----------------------------------------Initialize Transaction-----------------------
               IGenericLazyLoadingFrameDAL mrsPartySearchDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
               // Written against the Rating type and its Type member, matching the
               // TalraVia.Poco.Rating result, rather than against table columns; whole objects are
               // selected.
               string Strsql = @"Select  
              rating 
           from  Rating rating 
          Where 1=1 and rating.Type=:type
";

               string[] ParameterNames = { "type" };
               // Type is an int, so it enters the text as a number. Example: Type 2 yields
               // rating.Type=2.
               object[] ParameterValues = { Type };
               Strsql = pCommonFunctionFrame.ChangedByNamedParam(Strsql, ParameterNames, ParameterValues);
               // Returns the loaded list directly. Unlike the report methods, it sets no
               // IsTransactionBeginRequired and calls neither Commit nor Rollback.
               return mrsPartySearchDAL.GetGenericCriteriaLoadQuery<TalraVia.Poco.Rating>(Strsql, LoginDTO);

           }
           catch (Exception Ex)
           {
               throw Ex;
           }
           finally
           {
               pCommonFunctionFrame = null;
           }
           #endregion
       }

       #region ScheduleVarianceReceiptedMaterialReport

       #region GetScheduleVarianceReceiptedMaterialReport

       /// <summary>
       /// Schedule variance on received material. Rows are order-schedule-receipt lines with a
       /// matched receipt quantity. Delay is measured against the supplier's reference date. The
       /// price comparison uses the item-party rate in force on the order date. Count true returns
       /// only NumberOfRecords.
       /// </summary>
       public List<VendorRatingReportDTO> GetScheduleVarianceReceiptedMaterialReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false)
       {
           ICommonFunctionFrameDAL pCommonFunctionFrame = new CommonFunctionFrameDAL();

           IGenericLazyLoadingFrameDAL mPOProcessingSheetPrintReportDAL = null;
           try
           {
               mPOProcessingSheetPrintReportDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

               //#region FromPeriodFromDate
               var FromPeriodFromDate = "";
               //#endregion

               //#region FromPeriodToDate
               var FromPeriodToDate = "";
               //#endregion

               //#region FromPeriodOUId
               var FromPeriodOUId = "";
               //#endregion

               //#region FromDocumentId
               int FromDocumentId = 0;
               //#endregion

               //#region ToDocumentId
               int ToDocumentId = 0;
               //#endregion

               //#region ItemId
               var ItemId = "";
               //#endregion

               //#region PartyId
               var PartyId = "";
               //#endregion

               //#region ControlAccountId
               var ControlAccountId = "";
               //#endregion

               //#region Where
               var StartedString = "";
               //#endregion

               int DateSelection = 0;

               // This report reads no business transaction class, NCR status, type or datetype
               // criteria; only the fields below change its SQL.
               if (CriteriaDTO != null)
               {
                   for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                   {
                       //------------------------------PeriodFromDate-----------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                       {
                           FromPeriodFromDate = pCommonFunctionFrame.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                       }
                       //------------------------------PeriodToDate-------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                       {
                           FromPeriodToDate = pCommonFunctionFrame.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                       }
                       //------------------------------OUId---------------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
                       {
                           // Kept as a bare id list and placed directly into every in (:ouid); no
                           // OU clause string is built here.
                           FromPeriodOUId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));

                       }
                       //------------------------------FromDocumentId---------------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "fromdocumentid")
                       {
                           FromDocumentId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                           // As in the detail report, each document id fragment is appended with
                           // "and" and reaches the SQL through :replacefield.
                           StartedString = StartedString + "and a.DOCUMENTID>=" + FromDocumentId.ToString();
                       }

                       //------------------------------ToDocumentId---------------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "todocumentid")
                       {
                           ToDocumentId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                           StartedString = StartedString + "and a.DOCUMENTID<=" + ToDocumentId.ToString();
                       }

                       //------------------------------ItemId---------------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemid")
                       {
                           ItemId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));

                           StartedString = StartedString + "and a.ItemId in(" + ItemId + ")";
                       }
                       //------------------------------AccountId---------------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "accountid")
                       {
                           // The criterion is named accountid here, where the detail report names
                           // it partyid. Both fill the account filter.
                           PartyId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));

                           StartedString = StartedString + "and account.AccountId in(" + PartyId + ")";
                       }
                       //------------------------------ControlAccountId---------------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "controlaccountid")
                       {
                           ControlAccountId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));

                           StartedString = StartedString + "and account.ControlAccountId in(" + ControlAccountId + ")";
                       }
                       //------------------------------dateselection---------------------------------
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "dateselection".ToLower())
                       {
                           // A null FieldValue converts to 0, which keeps document-date filtering.
                           DateSelection = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                       }

                   }
               }

               //#region MainSql
               string PrepareString = "";
               string PrepareString1 = "";

               // The count path repeats the same three staging steps, because each call builds its
               // own temp tables.
               if (Count == false)
               {
                   #region MainCount
                   // update allocation data
                   PrepareString = @"select 
              a.allotedallocationid, 
              Row_number() OVER(partition BY A.allotedallocationid ORDER BY ADJHEAD.DOCUMENTDATE,ADJHEAD.DOCUMENTNUMBER,adjdetail.documentdetailid ) AS adjustedrow, 
              A.QUANTITY, 
              adjhead.documentid, 
                     adjhead.documentnumber, 
                     adjhead.documentdate, 
                     adjhead.partyreferencenumber, 
                     adjhead.partyreferencedate, 
                     adjhead.referencenumber, 
                     adjhead.referencedate, 
                     adjdetail.documentdetailid 
            into #workADJUSTEDALLOCATION 
            from 
                   tallocation A    
                   LEFT OUTER JOIN tmmdetail adjdetail   
                       ON( A.objectid = adjdetail.documentdetailid)   
                   LEFT OUTER JOIN tmmhead adjhead   
                       ON( adjdetail.documentid = adjhead.documentid ) 

          where 
                  A.allocationnature = 1   AND A.allocationtype = 1
";
                   mPOProcessingSheetPrintReportDAL.ExceuteQuery(PrepareString, LoginDTO);

                   //allocation cumulative 
                   PrepareString1 = @"(
select
       A.*,
       (SELECT
  SUM(B.QUANTITY)
 from
       #workADJUSTEDALLOCATION B
 WHERE
           (A.allotedallocationid = B.allotedallocationid  AND (b.adjustedrow<=a.adjustedrow)))   AS cum_adjusted
into #workADJUSTEDALLOCATIONCUMULATIVE
from
       #workADJUSTEDALLOCATION A
)
";
                   mPOProcessingSheetPrintReportDAL.ExceuteQuery(PrepareString1, LoginDTO);

                   //2 products vpo2minsettlement 
                   PrepareString1 = @"select  
            mmhead.ouid,   
            pendingallocation.allotedallocationid ,  
             mmhead.partyid,   
                     mmhead.partybranchid,   
                     mmhead.documentid,   
                     mmhead.documentnumber,   
                     mmhead.documentdate,   
                     mmdetail.slno,   
                     mmdetail.itemid,   
                     mmdetail.skuid,   
            --         mmdetail.ratefc as Rate,     
                     mmdetail.ratefc   as Rate,     
                     mmdetail.itemnetcost,     
                     mmdetail.transactioncurrencyid,     
                     mmdetail.transactionactualquantity,  
                     mmdetail.transactionactualquantity                                                     AS orderquantity,   
                     Isnull(( pendingallocation.pendingquantity ), 0)                                      AS pending,   
                     mmdetail.transactionactualquantity - Isnull(( pendingallocation.pendingquantity ), 0) AS received,   
                     Isnull(mmschedule.slno, 1)                                                             AS scheduleslno,   
              Isnull(mmschedule.scheduledate, mmdetail.requireddeliverydate)                         AS scheduledate,   
               --changed 
                     Isnull(mmschedule.schedulequantity, mmdetail.transactionactualquantity)                AS schedulequantity,      --vv 
                     mmschedule.cum_schedule,  
                     adjallocation.adjustedrow , 
                     adjallocation.documentid                                                                     recdid,  
                     adjallocation.documentnumber                                                                 recdocumentnumber,   
                     adjallocation.documentdate                                                                   recddate,   
                     adjallocation.partyreferencenumber                                                                recdreferencenumber,  
                     adjallocation.partyreferencedate                                                                  recdreferencedate,   
                     adjallocation.documentdetailid                                                               recddetailid,   
                     abs(adjallocation.QUANTITY)                                                           recdqty  , 
              adjallocation.cum_adjusted 
            ,  (mmschedule.cum_schedule-mmschedule.schedulequantity) prevsch 
            ,         abs(adjallocation.cum_adjusted) -  abs(adjallocation.QUANTITY)  prevrecd 

            into #vpo2minsettlement 
          from   tmmhead mmhead   
                 LEFT OUTER JOIN tmmdetail mmdetail   
                   ON ( mmhead.documentid = mmdetail.documentid )   
                 LEFT OUTER JOIN vmmschedule mmschedule      --changed 
                   ON ( mmschedule.documentdetailid = mmdetail.documentdetailid) 
left outer join tpendingallocation pendingallocation on (
 pendingallocation.ObjectId = mmdetail.DocumentDetailId
 and pendingallocation.ObjectHeaderId = mmdetail.DocumentId
and pendingallocation.AllocationNature in (1)
and pendingallocation.OBJECTHEADERTYPEID = -1899997952 
and pendingallocation.OBJECTTYPEID=-1899997854
)



 
                 LEFT OUTER JOIN #workADJUSTEDALLOCATIONCUMULATIVE adjallocation   
                   ON( pendingallocation.PREALLOTEDALLOCATIONID = adjallocation.allotedallocationid 
           and ( 
           ( mmschedule.cum_schedule>= abs(adjallocation.cum_adjusted) 
             and 
                                  abs(adjallocation.cum_adjusted) > ((mmschedule.cum_schedule-mmschedule.schedulequantity)) 
           ) 
           or 
           (  (mmschedule.cum_schedule) <  abs(adjallocation.cum_adjusted) 
                                 and 
                                    (abs(adjallocation.cum_adjusted) - abs(adjallocation.QUANTITY)) <(mmschedule.cum_schedule) 
           ) 
               ) 
                        ) 
                  LEFT OUTER JOIN mbiztransactiontype biztransactiontype   
                   ON ( mmhead.biztransactiontypeid = biztransactiontype.biztransactiontypeid )  

          where  1 = 1   
                 AND mmhead.status IN ( 0, 1 )
";
                   // No business transaction class filter is appended to this staging text, so
                   // every order line with status 0 or 1 is staged whatever its class, unlike the
                   // other two reports.
                   mPOProcessingSheetPrintReportDAL.ExceuteQuery(PrepareString1, LoginDTO);

                   // Delay and early days are measured against recdreferencedate, the party
                   // reference date, while the detail report uses the receipt document date.
                   // Example: a schedule on the 10th and a reference dated the 13th give
                   // DelayedDays 3 and EarlyReceiptDays 0.
                   PrepareString = @"select a.documentid as DocumentId, 
               a.documentnumber as DocumentNumber, 
               a.documentdate as DocumentDate, 
               account.accountid as AccountId, 
               account.accountcode as AccountCode, 
               accountname as AccountName, 
               a.slno as SlNo, 
               item.itemcode as ItemCode, 
               item.itemname as ItemName, 
               a.rate as Rate, 
               a.itemnetcost as ItemNetCost, 
               a.transactioncurrencyid as CurrencyId, 
               currency.currencycode as CurrencyCode, 
               currency.currencyname as CurrencyName, 
               orderquantity as OrderQuantity, 
               Pending as Pending, 
               scheduledate as ScheduleDate, 
               schedulequantity as ScheduleQuantity, 
               CASE 
                 WHEN ( ( cum_schedule - received ) <= 0 ) THEN 0 
                 WHEN ( ( cum_schedule - received ) <= schedulequantity ) THEN ( cum_schedule - received ) 
                 ELSE schedulequantity 
               END                                          SchedulePending, 
               recdid as ReceivedId, 
               recddetailid as ReceivedDetailId, 
               recddate as ReceivedDate, 
               recdocumentnumber as ReceivedDocumentNumber, 
               recdreferencedate as ReceivedReferenceDate, 
               recdreferencenumber as ReceivedReferenceNumber, 
               recdqty as ReceivedQuantity, 
            --Datediff(d, scheduledate, recdreferencedate) AS DelayedDays, 
                case when Datediff(d, scheduledate, recdreferencedate) > 0 then   Datediff(d, scheduledate, recdreferencedate) else 0 end AS DelayedDays, 


                CASE 
                WHEN (Datediff(d, scheduledate, recdreferencedate) ) < 0 THEN -(Datediff(d, scheduledate, recdreferencedate) ) 
                ELSE (0 ) END EarlyReceiptDays, 
               Isnull(mratingdetail.point, 0)               AS DeliveryPoint, 
               Isnull(b.totrecd, 0)                         AS TotalReceivedQuantity, 
               Isnull(tncrmaterial.ncquantity, 0)           AS RejectedQuantity, 
               CASE 
                 WHEN Isnull(b.totrecd, 0) = 0 THEN 0 
                 ELSE Round(Isnull(tncrmaterial.ncquantity, 0) / Isnull(b.totrecd, 0) * 100, 2) 
               END                                          RejectedPercent, 
               Isnull(qualiltyratedetail.point, 0)          AS QualityPoint, 
               Isnull(mitempartydetail.rate, 0)             MasterRate, 
               CASE 
                 WHEN a.rate = Isnull(mitempartydetail.rate, 0) THEN 0 
                 WHEN Isnull(mitempartydetail.rate, 0) = 0 THEN 100 
                 ELSE Round(( a.rate - Isnull(mitempartydetail.rate, 0) ) / Isnull(mitempartydetail.rate, 0) * 100, 2) 
               END                                          RateDiffPercent, 
               Isnull(priceratedetail.point, 0)             AS RatePoint 
       from   #vpo2minsettlement a 
               LEFT OUTER JOIN (SELECT partyid, 
                                       itemid, 
                                       Sum(recdqty) totrecd 
                                FROM   VPO2MINsettlement b 
                                WHERE  b.ouid in ( :ouid ) 
                                       AND b.recddate >= ':periodfromdate' 
                                       AND b.recddate <= ':periodtodate' 
                                GROUP  BY partyid, 
                                          itemid) b 
                 ON ( a.partyid = b.partyid 
                      AND a.itemid = b.itemid ) 
               LEFT OUTER JOIN maccount account 
                 ON ( a.partyid = account.accountid ) 
               LEFT OUTER JOIN mitemparty 
                 ON ( a.itemid = mitemparty.itemid 
                      AND a.partyid = mitemparty.partyid 
                      AND mitemparty.itempartytype = 0 ) 
               LEFT OUTER JOIN mitempartydetail 
                 ON ( mitemparty.itempartyid = mitempartydetail.itempartyid 
                      AND a.documentdate BETWEEN mitempartydetail.effectivefrom AND mitempartydetail.effectiveto ) 
               LEFT OUTER JOIN mitem item 
                 ON ( a.itemid = item.itemid ) 
               LEFT OUTER JOIN mcurrency currency 
                 ON ( transactioncurrencyid = currency.currencyid ) 
               LEFT OUTER JOIN (SELECT a.partybranchid, 
                                       b.itemid, 
                                       b.skuid, 
                                       Sum(ncquantity)       ncquantity, 
                                       Sum(rejectedquantity) rejectedquantity, 
                                       Sum(reworkquantity)   reworkquantity, 
                                       Sum(otherquantity)    otherquantity 
                                FROM   tncr a, 
                                       tncrmaterial b 
                                WHERE  a.ncrid = b.ncrid 
                                       AND a.ncrdate >= ':periodfromdate' 
                                       AND a.ncrdate <= ':periodtodate' 
                                       AND a.ouid in ( :ouid ) 
                                GROUP  BY a.partybranchid, 
                                          b.itemid, 
                                          b.skuid) tncrmaterial 
                 ON ( a.partybranchid = tncrmaterial.partybranchid 
                      AND a.itemid = tncrmaterial.itemid 
                      AND a.skuid = tncrmaterial.skuid ) 
               LEFT OUTER JOIN mrating 
                 ON ( mrating.ratingtype = 0 
                      AND ratingid <> -1 ) 
               LEFT OUTER JOIN mratingdetail 
                 ON ( mrating.ratingid = mratingdetail.ratingid 
                      AND Datediff(d, scheduledate, recdreferencedate) BETWEEN mratingdetail.slabfrom AND mratingdetail.slabto ) 
               LEFT OUTER JOIN mrating pricerate 
                 ON ( pricerate.ratingtype = 1 
                      AND pricerate.ratingid <> -1 ) 
               LEFT OUTER JOIN mratingdetail priceratedetail 
                 ON ( pricerate.ratingid = priceratedetail.ratingid 
                      AND ( CASE 
                              WHEN a.rate = Isnull(mitempartydetail.rate, 0) THEN 0 
                              WHEN Isnull(mitempartydetail.rate, 0) = 0 THEN 100 
                              ELSE Round(( a.rate - Isnull(mitempartydetail.rate, 0) ) / Isnull(mitempartydetail.rate, 0) * 100, 2) 
                            END ) BETWEEN priceratedetail.slabfrom AND priceratedetail.slabto ) 
               LEFT OUTER JOIN mrating qualiltyrate 
                 ON ( qualiltyrate.ratingtype = 2 
                      AND qualiltyrate.ratingid <> -1 ) 
               LEFT OUTER JOIN mratingdetail qualiltyratedetail 
                 ON ( qualiltyrate.ratingid = qualiltyratedetail.ratingid ) 
                    AND ( CASE 
                            WHEN Isnull(b.totrecd, 0) = 0 THEN 0 
                            ELSE Round(Isnull(tncrmaterial.ncquantity, 0) / Isnull(b.totrecd, 0) * 100, 2) 
                          END BETWEEN qualiltyratedetail.slabfrom AND qualiltyratedetail.slabto ) 
        where  1 = 1 
            --        AND a.recddate >= ':periodfromdate' 
            --        AND a.recddate <= ':periodtodate' 
               AND a.ouid IN ( :ouid) 
               AND a.recdqty IS NOT NULL 
               :replacefield
";
                   // DateSelection 0 keeps orders dated in the period; any other value keeps
                   // receipts dated in the period.
                   if (DateSelection == 0)
                   {
                       // The date bounds follow :replacefield, the last line of the text, so they
                       // become further AND conditions of the WHERE.
                       PrepareString = PrepareString + "and a.documentdate >=':periodfromdate' \r\n";
                       PrepareString = PrepareString + "and a.documentdate <=':periodtodate' \r\n";
                   }
                   else
                   {
                       // Filtering on recddate keeps rows whose matched receipt is dated in the
                       // period; the WHERE already requires recdqty, so rows without a receipt are
                       // out under either choice.
                       PrepareString = PrepareString + "and a.recddate >=':periodfromdate' \r\n";
                       PrepareString = PrepareString + "and a.recddate <=':periodtodate' \r\n";
                   }
                   // Rows are ordered by item, then order date and number, then receipt date, so
                   // that each item's receipts read in sequence.
                   PrepareString = PrepareString + "  order by item.itemcode,a.documentdate,a.documentnumber,recddate \r\n";
                   // The totals subquery b in this text reads VPO2MINsettlement, the name without
                   // the # prefix, and groups only by party and item, so TotalReceivedQuantity is
                   // one figure per supplier and item across every order in the period. The
                   // dateselection name has no placeholder in the text.
                   string[] ParameterNames = { "periodfromdate", "periodtodate", "ouid", "replacefield", "dateselection" };
                   object[] ParameterValues = { FromPeriodFromDate, FromPeriodToDate, FromPeriodOUId, StartedString, DateSelection };
                   // After this call :ouid and the period dates fill both subqueries as well, so
                   // received totals and NCR totals cover the same OUs and dates. NCR quantities
                   // are grouped per branch, item and SKU, not per receipt, so every receipt row
                   // of an item shows the same RejectedQuantity.
                   PrepareString = pCommonFunctionFrame.ChangedByNamedParam(PrepareString, ParameterNames, ParameterValues);

                   #endregion

                   #region Return

                   // Reads in the session that holds #vpo2minsettlement, and commits only after
                   // the rows are loaded.
                   List<VendorRatingReportDTO> objResultDTO = mPOProcessingSheetPrintReportDAL.ExceuteSelectQuerySameSession<VendorRatingReportDTO>(PrepareString, LoginDTO, FirstNumber, MaxResult);
                   mPOProcessingSheetPrintReportDAL.Commit();
                   return objResultDTO;
                   #endregion
               }
               else
               {
                   // update allocation data
                   PrepareString = @"select 
              a.allotedallocationid, 
              Row_number() OVER(partition BY A.allotedallocationid ORDER BY ADJHEAD.DOCUMENTDATE,ADJHEAD.DOCUMENTNUMBER,adjdetail.documentdetailid ) AS adjustedrow, 
              A.QUANTITY, 
              adjhead.documentid, 
                     adjhead.documentnumber, 
                     adjhead.documentdate, 
                     adjhead.partyreferencenumber, 
                     adjhead.partyreferencedate, 
                     adjhead.referencenumber, 
                     adjhead.referencedate, 
                     adjdetail.documentdetailid 
            into #workADJUSTEDALLOCATION 
            from 
                   tallocation A    
                   LEFT OUTER JOIN tmmdetail adjdetail   
                       ON( A.objectid = adjdetail.documentdetailid)   
                   LEFT OUTER JOIN tmmhead adjhead   
                       ON( adjdetail.documentid = adjhead.documentid ) 

          where 
                  A.allocationnature = 1   AND A.allocationtype = 1
";
                   mPOProcessingSheetPrintReportDAL.ExceuteQuery(PrepareString, LoginDTO);

                   //allocation cumulative 
                   PrepareString1 = @"(
select
       A.*,
       (SELECT
  SUM(B.QUANTITY)
 from
       #workADJUSTEDALLOCATION B
 WHERE
           (A.allotedallocationid = B.allotedallocationid  AND (b.adjustedrow<=a.adjustedrow)))   AS cum_adjusted
into #workADJUSTEDALLOCATIONCUMULATIVE
from
       #workADJUSTEDALLOCATION A
)
";
                   mPOProcessingSheetPrintReportDAL.ExceuteQuery(PrepareString1, LoginDTO);

                   PrepareString1 = @"select  
            mmhead.ouid,   
            pendingallocation.allotedallocationid ,  
             mmhead.partyid,   
                     mmhead.partybranchid,   
                     mmhead.documentid,   
                     mmhead.documentnumber,   
                     mmhead.documentdate,   
                     mmdetail.slno,   
                     mmdetail.itemid,   
                     mmdetail.skuid,   
            --         mmdetail.ratefc as Rate,     
                     mmdetail.ratefc   as Rate,     
                     mmdetail.itemnetcost,     
                     mmdetail.transactioncurrencyid,     
                     mmdetail.transactionactualquantity,  
                     mmdetail.transactionactualquantity                                                     AS orderquantity,   
                     Isnull(( pendingallocation.pendingquantity ), 0)                                      AS pending,   
                     mmdetail.transactionactualquantity - Isnull(( pendingallocation.pendingquantity ), 0) AS received,   
                     Isnull(mmschedule.slno, 1)                                                             AS scheduleslno,   
              Isnull(mmschedule.scheduledate, mmdetail.requireddeliverydate)                         AS scheduledate,   
               --changed 
                     Isnull(mmschedule.schedulequantity, mmdetail.transactionactualquantity)                AS schedulequantity,      --vv 
                     mmschedule.cum_schedule,  
                     adjallocation.adjustedrow , 
                     adjallocation.documentid                                                                     recdid,  
                     adjallocation.documentnumber                                                                 recdocumentnumber,   
                     adjallocation.documentdate                                                                   recddate,   
                     adjallocation.partyreferencenumber                                                                recdreferencenumber,  
                     adjallocation.partyreferencedate                                                                  recdreferencedate,   
                     adjallocation.documentdetailid                                                               recddetailid,   
                     abs(adjallocation.QUANTITY)                                                           recdqty  , 
              adjallocation.cum_adjusted 
            ,  (mmschedule.cum_schedule-mmschedule.schedulequantity) prevsch 
            ,         abs(adjallocation.cum_adjusted) -  abs(adjallocation.QUANTITY)  prevrecd 

            into #vpo2minsettlement 
          from   tmmhead mmhead   
                 LEFT OUTER JOIN tmmdetail mmdetail   
                   ON ( mmhead.documentid = mmdetail.documentid )   
                 LEFT OUTER JOIN vmmschedule mmschedule      --changed 
                   ON ( mmschedule.documentdetailid = mmdetail.documentdetailid) 
left outer join tpendingallocation pendingallocation on (
 pendingallocation.ObjectId = mmdetail.DocumentDetailId
 and pendingallocation.ObjectHeaderId = mmdetail.DocumentId
and pendingallocation.AllocationNature in (1)
and pendingallocation.OBJECTHEADERTYPEID = -1899997952 
and pendingallocation.OBJECTTYPEID=-1899997854
)



 
                 LEFT OUTER JOIN #workADJUSTEDALLOCATIONCUMULATIVE adjallocation   
                   ON( pendingallocation.PREALLOTEDALLOCATIONID = adjallocation.allotedallocationid 
           and ( 
           ( mmschedule.cum_schedule>= abs(adjallocation.cum_adjusted) 
             and 
                                  abs(adjallocation.cum_adjusted) > ((mmschedule.cum_schedule-mmschedule.schedulequantity)) 
           ) 
           or 
           (  (mmschedule.cum_schedule) <  abs(adjallocation.cum_adjusted) 
                                 and 
                                    (abs(adjallocation.cum_adjusted) - abs(adjallocation.QUANTITY)) <(mmschedule.cum_schedule) 
           ) 
               ) 
                        ) 
                  LEFT OUTER JOIN mbiztransactiontype biztransactiontype   
                   ON ( mmhead.biztransactiontypeid = biztransactiontype.biztransactiontypeid )  

          where  1 = 1   
                 AND mmhead.status IN ( 0, 1 )
";
                   // Last staging step on the count path. The count text that follows reads
                   // VPO2MINsettlement, the name without the # prefix, in both its main FROM and
                   // its totals subquery.
                   mPOProcessingSheetPrintReportDAL.ExceuteQuery(PrepareString1, LoginDTO);

                   // The count takes :replacefield as well, so the account, item and document
                   // filters in StartedString narrow it as they narrow the rows.
                   PrepareString = @"select 
     count(*) 
     from    
     VPO2MINsettlement a 
             LEFT OUTER JOIN (SELECT partyid, 
                                     itemid, 
                                     Sum(recdqty) totrecd 
                              FROM   VPO2MINsettlement b 
                              WHERE  b.ouid in ( :ouid ) 
                                     AND b.recddate >= ':periodfromdate' 
                                     AND b.recddate <= ':periodtodate' 
                              GROUP  BY partyid, 
                                        itemid) b 
               ON ( a.partyid = b.partyid 
                    AND a.itemid = b.itemid ) 
             LEFT OUTER JOIN maccount account 
               ON ( a.partyid = account.accountid ) 
             LEFT OUTER JOIN mitemparty 
               ON ( a.itemid = mitemparty.itemid 
                    AND a.partyid = mitemparty.partyid 
                    AND mitemparty.itempartytype = 0 ) 
             LEFT OUTER JOIN mitempartydetail 
               ON ( mitemparty.itempartyid = mitempartydetail.itempartyid 
                    AND a.documentdate BETWEEN mitempartydetail.effectivefrom AND mitempartydetail.effectiveto ) 
             LEFT OUTER JOIN mitem item 
               ON ( a.itemid = item.itemid ) 
             LEFT OUTER JOIN mcurrency currency 
               ON ( transactioncurrencyid = currency.currencyid ) 
             LEFT OUTER JOIN (SELECT a.partybranchid, 
                                     b.itemid, 
                                     b.skuid, 
                                     Sum(ncquantity)       ncquantity, 
                                     Sum(rejectedquantity) rejectedquantity, 
                                     Sum(reworkquantity)   reworkquantity, 
                                     Sum(otherquantity)    otherquantity 
                              FROM   tncr a, 
                                     tncrmaterial b 
                              WHERE  a.ncrid = b.ncrid 
                                     AND a.ncrdate >= ':periodfromdate' 
                                     AND a.ncrdate <= ':periodtodate' 
                                     AND a.ouid in ( :ouid ) 
                              GROUP  BY a.partybranchid, 
                                        b.itemid, 
                                        b.skuid) tncrmaterial 
               ON ( a.partybranchid = tncrmaterial.partybranchid 
                    AND a.itemid = tncrmaterial.itemid 
                    AND a.skuid = tncrmaterial.skuid ) 
             LEFT OUTER JOIN mrating 
               ON ( mrating.ratingtype = 0 
                    AND ratingid <> -1 ) 
             LEFT OUTER JOIN mratingdetail 
               ON ( mrating.ratingid = mratingdetail.ratingid 
                    AND Datediff(d, scheduledate, recdreferencedate) BETWEEN mratingdetail.slabfrom AND mratingdetail.slabto ) 
             LEFT OUTER JOIN mrating pricerate 
               ON ( pricerate.ratingtype = 1 
                    AND pricerate.ratingid <> -1 ) 
             LEFT OUTER JOIN mratingdetail priceratedetail 
               ON ( pricerate.ratingid = priceratedetail.ratingid 
                    AND ( CASE 
                            WHEN a.rate = Isnull(mitempartydetail.rate, 0) THEN 0 
                            WHEN Isnull(mitempartydetail.rate, 0) = 0 THEN 100 
                            ELSE Round(( a.rate - Isnull(mitempartydetail.rate, 0) ) / Isnull(mitempartydetail.rate, 0) * 100, 2) 
                          END ) BETWEEN priceratedetail.slabfrom AND priceratedetail.slabto ) 
             LEFT OUTER JOIN mrating qualiltyrate 
               ON ( qualiltyrate.ratingtype = 2 
                    AND qualiltyrate.ratingid <> -1 ) 
             LEFT OUTER JOIN mratingdetail qualiltyratedetail 
               ON ( qualiltyrate.ratingid = qualiltyratedetail.ratingid ) 
                  AND ( CASE 
                          WHEN Isnull(b.totrecd, 0) = 0 THEN 0 
                          ELSE Round(Isnull(tncrmaterial.ncquantity, 0) / Isnull(b.totrecd, 0) * 100, 2) 
                        END BETWEEN qualiltyratedetail.slabfrom AND qualiltyratedetail.slabto ) 
      where  1 = 1 
             AND a.ouid IN ( :ouid) 
             AND a.recdqty IS NOT NULL
             :replacefield
";
                   // Same choice and same bounds as the row path, so the count and the rows apply
                   // one date test.
                   if (DateSelection == 0)
                   {
                       PrepareString = PrepareString + "and a.documentdate >=':periodfromdate' \r\n";
                       PrepareString = PrepareString + "and a.documentdate <=':periodtodate' \r\n";
                   }
                   else
                   {
                       PrepareString = PrepareString + "and a.recddate >=':periodfromdate' \r\n";
                       PrepareString = PrepareString + "and a.recddate <=':periodtodate' \r\n";
                   }
                   // No ORDER BY is appended on this path; a count returns the same number in any
                   // order.
                   string[] ParameterNames = { "periodfromdate", "periodtodate", "ouid", "replacefield", "dateselection" };
                   object[] ParameterValues = { FromPeriodFromDate, FromPeriodToDate, FromPeriodOUId, StartedString, DateSelection };
                   PrepareString = pCommonFunctionFrame.ChangedByNamedParam(PrepareString, ParameterNames, ParameterValues);
                   #region Return

                   List<VendorRatingReportDTO> objResultDTO = new List<VendorRatingReportDTO>();
                   VendorRatingReportDTO objVendorRatingReportDTO = new VendorRatingReportDTO();
                   // Passes true, as the summary count does.
                   int numberOfRecords = mPOProcessingSheetPrintReportDAL.TotalCountSqlSameSession(PrepareString, LoginDTO, true);
                   objVendorRatingReportDTO.NumberOfRecords = numberOfRecords;
                   objResultDTO.Add(objVendorRatingReportDTO);
                   // Commit comes after the count is read, as on the row path.
                   mPOProcessingSheetPrintReportDAL.Commit();

                   return objResultDTO;
                   #endregion
               }
           }
           catch (Exception Ex)
           {
               if (mPOProcessingSheetPrintReportDAL != null)
                   mPOProcessingSheetPrintReportDAL.Rollback();
               throw Ex;
           }
           finally
           {
               mPOProcessingSheetPrintReportDAL = null;
               pCommonFunctionFrame = null;
           }
       }

       #endregion



        #endregion

       /// <summary>
       /// Keeps only the numeric ids of a comma separated list
       /// </summary>
       private static string ToIdList(string Value)
       {
           // Null and empty input return an empty string at once; Convert.ToString of a null
           // FieldValue lands here.
           if (string.IsNullOrEmpty(Value))
               return "";
           List<string> ids = new List<string>();
           // Splits on commas only. Example: "3;4" is one part that fails to parse and is dropped,
           // and a value too large for long is dropped as well.
           foreach (string part in Value.Split(','))
           {
               long id;
               // Parts are trimmed before parsing, so " 7" is kept. The id is written back through
               // ToString, so "007" becomes "7".
               if (long.TryParse(part.Trim(), out id))
                   ids.Add(id.ToString());
           }
           // Example: "5, 9,x,12" gives "5,9,12"; duplicates stay, so "4,4" gives "4,4"; when no
           // part parses the result is empty.
           return string.Join(",", ids);
       }
    }
}
