/*
 * Holds SQL Server text for vendor rating, vendor summary and schedule-variance reports, arranged
 * as a chain of session temp tables. WORK_ADJUSTED_ALLOCATION numbers allocation adjustments,
 * WORK_ADJUSTED_ALLOCATION_CUMULATIVE adds running totals, and TEMP_VPOMINSETTLEMENT pairs those
 * totals with delivery schedules in #vpo2minsettlement. The rating report, the two summary
 * builders, the periodic builder and the schedule-variance report read that table, and the summary
 * and periodic report and count queries then read #vendorsummary or #vendorperiodicsummary.
 * Because # tables live only in the session that created them, the steps must run in this order on
 * one connection. Colon tokens such as :ouid, :periodfromdate and :replacefield are filled in
 * before execution.
 */
using System;

namespace TalraVia.Query.MM
{
    /// <summary>
    /// Only public const strings, with no methods or state, so nothing here runs by itself; each
    /// constant is SQL text whose colon tokens are replaced before it is sent. Column names are
    /// shared across strings: deliverypoint, qualitypoint and ratepoint written into #vendorsummary
    /// and #vendorperiodicsummary are read back by name in the report and count strings, so
    /// renaming one in a builder means renaming it in each reader too. Tokens wrapped in quotes,
    /// such as ':periodfromdate', become SQL string literals once replaced, while unquoted ones
    /// like :periodtype are placed as bare values.
    /// </summary>
    public class VendorRatingQueryBuilder
    {
        /// <summary>
        /// Per-receipt rating rows from #vpo2minsettlement. SchedulePending is cum_schedule minus
        /// received, held between 0 and ScheduleQuantity: cum 150, schedule 50, received 120 gives
        /// 30; received 160 gives 0. DelayedDays and EarlyReceiptDays split the gap from
        /// scheduledate to recddate, but the delivery slab uses the gap to recdreferencedate, and a
        /// null date scores 0. RateDiffPercent for rate 105 against cost 100 is 5; zero or missing
        /// cost gives 100 unless rate is 0. TotalPointPercent weights points by the ouid's
        /// moulevelsetting: 90 at 40, 80 at 30, 70 at 30 gives 81. Grade slabs that total,
        /// GradePoint the raw point sum.
        /// </summary>
        public const string VENDOR_RATING_REPORT = @"Select  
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


        /// <summary>
        /// Averages the delivery, quality and price slab points into #vendorsummary, filtering both
        /// the settlement rows and the per-document receipt totals on documentdate. Isnull sits
        /// inside avg, so a row that matches no slab counts as 0: points 80, 60 and no slab average
        /// to 46.67, not 70. The select pairs account columns with avg and has no GROUP BY of its
        /// own, so the text put in for :replacefield has to end with one for the statement to run.
        /// :oureplace and :ncroureplace follow other conditions and must be empty or begin with
        /// AND. SELECT INTO fails if #vendorsummary already exists in the session.
        /// </summary>
        public const string VENDOR_SUMMARY_TEMP = @"Select 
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


        /// <summary>
        /// Same averaging into #vendorsummary as VENDOR_SUMMARY_TEMP, but the outer rows and the
        /// per-document totals are both filtered on recddate, so a purchase document dated before
        /// the period still counts when its receipt falls inside it. Rows with no matched receipt
        /// carry a null recddate, fail both date comparisons and drop out of the averages entirely.
        /// Only one of the two builders can run per session, since each creates #vendorsummary with
        /// SELECT INTO. totrecd here sums recdqty without abs, so it keeps the sign stored in the
        /// settlement rows, unlike the rating report.
        /// </summary>
        public const string VENDOR_SUMMARY_MIN_TEMP = @"Select  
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

        /// <summary>
        /// Reads #vendorsummary, so one of the summary builders must have run first on the same
        /// connection. Each average is rounded up, and TotalPoint adds the rounded values, while
        /// the grade slab is matched on the unrounded sum: averages 70.2, 80.5 and 60.1 show 71, 81
        /// and 61 with TotalPoint 213, yet Grade comes from the slab holding 210.8. If the slabs
        /// are whole-number ranges, a sum lying between two of them matches neither and Grade is
        /// null, as it is when no type 3 rating exists. The trailing where 1=1 leaves room for
        /// appended AND conditions.
        /// </summary>
        public const string VENDOR_SUMMARY_REPORT = @"select 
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

        /// <summary>
        /// Counts rows of #vendorsummary through the same grade joins as VENDOR_SUMMARY_REPORT, so
        /// with the same conditions appended after where 1=1 the figure tracks the report's row
        /// count, including any extra rows produced when a sum falls in more than one grade slab.
        /// count(a.accountid) skips rows whose AccountId is null, such as a group whose party had
        /// no matching maccount row, so those rows appear in the report but not in this total.
        /// </summary>
        public const string VENDOR_SUMMARY_REPORT_COUNT = @"Select  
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

        /// <summary>
        /// Builds #vendorperiodicsummary with one row per sub-period and account: vgbperioddetail
        /// joins every maccount row on 1 = 1, so an account with no receipt in a sub-period still
        /// gets a row with points 0. Settlement rows attach when recddate falls in the sub-period;
        /// receipt totals and NCR quantities are also summed per sub-period, NCRs placed by
        /// tncr.documentdate rather than matched to the receipt document. Here avg runs before
        /// Isnull, so receipts matching no slab are skipped instead of counted as 0. Address joins
        /// four lines with +, giving NULL if any line is NULL under default settings. :minoureplace
        /// sits inside a join condition and must start with AND.
        /// </summary>
        public const string TEMP_VENDOR_MIN_BASED_SUMMARY_PERIODIC_REPORT = @" SELECT account.AccountId, 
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
                                               AND pd.periodtype = :periodtype 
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

        /// <summary>
        /// Turns #vendorperiodicsummary into report rows. Rating weights each averaged point by
        /// moulevelsetting; dd joins every setting whose OUID is in :ouid, so units with different
        /// weightages each give a row and DISTINCT removes only exact repeats. Grade is picked from
        /// the type 3 slabs on the unweighted sum of the three points; when none matches, Total and
        /// each point show 0 rather than their values. Points are cast to numeric(18,4) before
        /// CEILING, so 70.00004 is rounded to 70.0000 and stays 70, while 70.00005 becomes 70.0001
        /// and then 71. PeriodFromDate and PeriodToDate are DATE values cast from the substituted
        /// strings.
        /// </summary>
        public const string VENDOR_MIN_BASED_SUMMARY_PERIODIC_REPORT = @"select distinct 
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

        /// <summary>
        /// Looks up the grade of one rating for a supplied average: round(:average, 0) is taken
        /// before the BETWEEN, so 84.4 is tested as 84 and 84.5 as 85 against SLABFROM and SLABTO.
        /// :ratingid and :average are unquoted, so they are placed as numeric values. An average
        /// whose rounded value lies in no slab of that rating returns no row, and overlapping slabs
        /// would return one row per slab.
        /// </summary>
        public const string VENDOR_AVERAGE_GRADE = @"select GRADE as AverageGrade from MRATINGDETAIL where RATINGID=:ratingid and round(:average,0) between SLABFROM and SLABTO
";


        /// <summary>
        /// Counts rows, not distinct accounts: DISTINCT applies to the single count value, so an
        /// account is counted once per sub-period and once per moulevelsetting row matched by
        /// :ouid. The grade slab here is chosen on the weighted Rating sum, while
        /// VENDOR_MIN_BASED_SUMMARY_PERIODIC_REPORT chooses it on the unweighted sum, so the two
        /// queries can pair a row with different slabs. Rows with a null AccountId are excluded
        /// here, as they are in the report.
        /// </summary>
        public const string VENDOR_MIN_BASED_SUMMARY_PERIODIC_REPORT_COUNT = @"select 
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


        /// <summary>
        /// Filters Rating on Type equal to :type, which is unquoted and so is placed as a bare
        /// value; the where 1=1 form leaves room for further AND conditions to be appended.
        /// </summary>
        public const string RATING_GET = @"Select  
              rating 
           from  Rating rating 
          Where 1=1 and rating.Type=:type
";


        /// <summary>
        /// First step of the chain: copies allocations with allocationnature 1 and allocationtype 1
        /// into #workADJUSTEDALLOCATION, finding the adjusting document detail and head through
        /// objectid. adjustedrow numbers the adjustments of each allotedallocationid by document
        /// date, then document number, then detail id, so two adjustments on the same day are
        /// ordered by number; this order fixes the running totals built next. An allocation whose
        /// objectid has no tmmdetail row keeps null document fields and sorts first in its group,
        /// because SQL Server places nulls first in an ascending ORDER BY.
        /// </summary>
        public const string WORK_ADJUSTED_ALLOCATION = @"select 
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


        /// <summary>
        /// Adds cum_adjusted, the running total of QUANTITY for each allotedallocationid up to and
        /// including each adjustedrow, into #workADJUSTEDALLOCATIONCUMULATIVE: quantities 60 then
        /// 70 give 60 and 130. It reads #workADJUSTEDALLOCATION, so WORK_ADJUSTED_ALLOCATION must
        /// run first in the same session. Because Row_number gives each row of a partition its own
        /// number, no two rows share a running total. QUANTITY keeps its sign here;
        /// TEMP_VPOMINSETTLEMENT takes abs of both the quantity and the total before comparing them
        /// with schedules.
        /// </summary>
        public const string WORK_ADJUSTED_ALLOCATION_CUMULATIVE = @"(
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


        /// <summary>
        /// Builds #vpo2minsettlement, one row per order line and schedule, repeated for each
        /// receipt overlapping that schedule's band of cumulative quantity. A receipt matches when
        /// its running total ends inside prevsch to cum_schedule, or starts before cum_schedule and
        /// ends past it. With schedules 100 and 50 (cum 100, 150) and receipts 60 and 70 (cum 60,
        /// 130), the first receipt meets only schedule one and the second meets both. A line with
        /// no schedule row defaults to slno 1, requireddeliverydate and full quantity, but its null
        /// cum_schedule lets no receipt join. received is order quantity minus pending. Only heads
        /// with status 0 or 1 are kept.
        /// </summary>
        public const string TEMP_VPOMINSETTLEMENT = @"select  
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



        /// <summary>
        /// Per-receipt variance rows from #vpo2minsettlement, kept only where recdqty is not null,
        /// meaning a receipt matched a schedule. Here delay and early days both use
        /// recdreferencedate, points are not rounded up, the master rate is the item-party rate
        /// from mitempartydetail effective on documentdate, receipt totals come from
        /// VPO2MINsettlement per party and item across documents, and NCR quantities are summed per
        /// branch, item and SKU over the NCR date window rather than per receipt document. A
        /// missing party rate gives RateDiffPercent 100 unless rate is 0. The period dates filter
        /// only those subtotals, not the outer rows.
        /// </summary>
        public const string SCHEDULE_VARIANCE_RECEIPTED_MATERIAL_REPORT = @"select a.documentid as DocumentId, 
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



        /// <summary>
        /// Counts rows through the same joins as SCHEDULE_VARIANCE_RECEIPTED_MATERIAL_REPORT, but
        /// reads VPO2MINsettlement rather than the #vpo2minsettlement temp table and has no
        /// :replacefield slot, so conditions passed through that slot to the report do not narrow
        /// this count. count(*) includes every joined row, so a receipt that matches several
        /// party-rate, slab or rating rows is counted once for each match, just as it would appear
        /// repeated in the report.
        /// </summary>
        public const string SCHEDULE_VARIANCE_RECEIPTED_MATERIAL_REPORT_COUNT = @"select 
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
";
    }
}
