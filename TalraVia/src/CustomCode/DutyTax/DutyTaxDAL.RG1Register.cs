/*
 * Builds and runs the SQL for a per-item, per-day register report taken from the stock ledger,
 * either as rows or as a row count. GetRg1RegisterReport reads filter values from the first
 * criteria section. It turns epoch dates into text, turns id lists into comma-separated numbers
 * through ToIdList, and builds up a shared AND clause for the item filters. It then picks one of
 * four SQL texts by the Count flag and the Type value and fills in the named placeholders. It
 * returns either one page of Rg1RegisterReportDTO rows or a single DTO whose NumberOfRecords holds
 * the total. Each count text repeats the FROM and WHERE of its matching select text, so both see
 * the same rows.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.GenericClassDAL;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.DutyTariff;

namespace TalraVia.CustomCode.DutyTax
{
    public partial class DutyTaxDAL : IDutyTaxDAL
    {
        /// <summary>
        /// Returns report rows when Count is false, or a one-element list carrying only
        /// NumberOfRecords when Count is true. FirstNumber and MaxResult reach only the row query;
        /// the count path ignores them. The call throws NotFoundException when CriteriaDTO is null
        /// or when no usable itemtypeid criterion was supplied. Both checks run before any SQL is
        /// built, so a caller that wants a total and a page must pass the same criteria and Type to
        /// both calls to get matching numbers.
        /// </summary>
        public List<Rg1RegisterReportDTO> GetRg1RegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Both helpers are created fresh on each call and dropped in the finally block, so
            // nothing is shared between calls through these two objects.
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // Stays empty until one of the four branches below assigns a SQL text. Every
                // combination of Count and Type reaches one branch, so the query is always set
                // before placeholders are filled.
                string query = "";
                // Each filter value defaults to an empty string and keeps it when its criterion is
                // absent. ItemTypeID is the only one whose emptiness stops the call.
                string OUID = "";
                string ItemID = "";
                string ItemTypeID = "";
                string DutyTariffID = "";
                string ItemCategoryID = "";
                // The two date strings end up inside quoted placeholders in every SQL text, so
                // they carry the exact text the database compares against datetally and ledger
                // dates.
                string FromDate = "";
                string ToDate = "";
                // Starts empty and gains one " and i.<column> in(...)" clause for each id filter
                // met in the loop. The same text is placed both inside the Ld subquery and in the
                // outer WHERE.
                string replaceCondition = "";
                // Type 0 chooses the simpler layout with a row for every item and day. Any other
                // value chooses the layout with invoice columns and the non-zero filter.
                int Type = 0;

                // A null CriteriaDTO is rejected with the same NotFoundException used for a
                // missing item type, so callers cannot tell the two cases apart by exception type.
                if (CriteriaDTO != null)
                {
                    // Only SectionCriteriaList[0] is read, and indexing it fails when there is no
                    // section. Every attribute is tested against every known name. For dates, ouid
                    // and type, a later entry with the same name overwrites an earlier one, so the
                    // last one wins.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        // FieldName is lowercased before comparing, so "PeriodFromDate" and
                        // "periodfromdate" match alike. The value is read as an epoch number,
                        // changed to a DateTime by FromEpoch and written as year/month/day with
                        // slashes. The invariant culture keeps that text independent of the
                        // server's regional settings.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                        {
                            // Convert.ToInt64 throws FormatException for non-numeric text, and
                            // that exception leaves the method through the catch block unchanged
                            // in type.
                            FromDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
                        }
                        // The to-date is matched with <= in every query, so rows and ledger
                        // entries on that day are included.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                        {
                            ToDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
                        }
                        // The organisation-unit list feeds the in(:ouid) condition in the opening,
                        // closing and Ld subqueries. This keeps every figure to the same units
                        // rather than filtering the outer item list.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
                        {
                            // ToIdList keeps only numeric parts. For example, "4, 9,x" becomes
                            // "4,9" before it reaches the SQL.
                            OUID = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemid".ToLower())
                        {
                            // Item ids are parsed the same way. The clause below is added only
                            // when at least one id survived parsing.
                            ItemID = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            // Each matching criterion with at least one valid id appends one more
                            // clause to the shared filter. A field name that appears twice in the list adds two
                            // clauses, and they are combined with AND. The filter refers to alias
                            // i, which the queries define both in the outer FROM and inside the Ld
                            // subquery, so the same fragment works in both places.
                            if (!string.IsNullOrEmpty(ItemID))
                                replaceCondition = replaceCondition + " and  i.itemid in(" + ItemID + ")";
                        }
                        // The item-type filter is mandatory for the report. Its value is parsed
                        // like the others, and the last itemtypeid entry in the list decides the
                        // value tested after the loop.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemtypeid".ToLower())
                        {
                            ItemTypeID = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            // The clause is appended without an emptiness check. When the parsed
                            // list is empty, the ItemTypeID == "" test after the loop throws
                            // before any SQL runs. For example, a value of "abc" parses to "" and
                            // ends the call there.
                            replaceCondition = replaceCondition + " and  i.itemtypeid in(" + ItemTypeID + ")";
                        }
                        // Duty tariff ids filter i.dutytariffid, which is also the column the
                        // outer query joins to mdutytariff. Filtering therefore also limits which
                        // tariff codes and names appear.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "dutytariffid".ToLower())
                        {
                            DutyTariffID = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            if (!string.IsNullOrEmpty(DutyTariffID))
                                replaceCondition = replaceCondition + " and  i.dutytariffid in(" + DutyTariffID + ")";
                        }
                        // The criterion name is itemcategoryid, but the SQL column it filters is
                        // i.categoryid.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemcategoryid".ToLower())
                        {
                            ItemCategoryID = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            if (!string.IsNullOrEmpty(ItemCategoryID))
                                replaceCondition = replaceCondition + " and  i.categoryid in(" + ItemCategoryID + ")";
                        }
                        // Convert.ToInt32 throws for non-numeric text. A missing type criterion
                        // leaves Type at 0, which selects the every-day layout.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "type".ToLower())
                        {
                            Type = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                    }
                }
                else
                {
                    // Reached only when CriteriaDTO itself is null. The message key is shared with
                    // the item-type check below.
                    throw new NotFoundException(ExceptionMessages.UNID0141);
                }

                // Throws when no itemtypeid criterion was present, or when its value held no
                // parseable id, because ToIdList returns an empty string when every part fails to
                // parse.
                if (ItemTypeID == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0141);
                }

                // Four SQL texts exist, one for each pairing of row or count with Type 0 or other.
                // Each count text repeats its select text's joins and filters without ORDER BY, so
                // a change to one select's FROM or WHERE must be copied to its count text or
                // totals and pages drift apart.
                if (!Count)
                {
                    // Type 0 produces one row per non-manufacturable item per datetally day in the
                    // range, whether or not anything moved that day.
                    if (Type == 0)
                    {
                        // Opening sums ledger rows before the day and Closing sums those up to and
                        // including it. Post type 0 adds and any other type subtracts, and ISNULL
                        // turns an empty sum into 0. For example, +100 (type 0) and -30 (type 1)
                        // before the day give Opening 70; a further +20 that day gives Closing 90.
                        // Ld groups that period's ledger rows by item and date. On a day with no
                        // rows, every Ld column is NULL, and so is TotalPack, because adding NULL
                        // yields NULL. Loose and bonded columns are fixed at 0.
                        query = @"Select
                  i.itemid as ItemId, 
                  i.itemcode as ItemCode, 
                  i.itemname as ItemName, 
                  uom.uomcode as UOMCode, 
                  tff.dutytariffcode as TariffCode, 
                  tff.dutytariffname as TariffName, 
                  d.d as Date , 
                  (l.opening) as OpeningPack, 
                  0  as OpeningLoose, 
                  ld.mfrquantity as MFRQuantity, 
                  0  MFRLooseQuantity, 
                  (l.opening)  + ld.mfrquantity as TotalPack, 
                  0 as TotalLoose, 
                  ld.HomeQuantity , 
                  ld.HomeValue, 
                  ld.RebateQuantity , 
                  ld.RebateValue, 
                  ld.ExportBondQuantity , 
                  ld.OtherBondQuantity , 
                  ld.OtherQuantity , 
                  ld.Rate, 
                  ld.BEDValue, 
                  ld.CessValue, 
                  ld.HECessValue , 
                  (cl.closing) as ClosingPack, 
                   0  as ClosingLoose, 
                   0  as ClosingBonded 
             from 
                  mitem i 
                  left outer join datetally d on (d.d >=':periodfromdate' and d.d<=':periodtodate')        
                  cross apply (select isnull(sum(case when l.stockposttype in (0) then  l.goodquantity  else l.goodquantity*-1 end),0) Opening from 
                   tstockledger l where (l.itemid=i.itemid and l.skuid=-1 and l.stockledgerdate <d.d and l.ouid in(:ouid)   
                      ) ) L  
                  cross apply (select isnull(sum(case when l.stockposttype in (0) then  l.goodquantity  else l.goodquantity*-1 end),0) Closing from  
                  tstockledger l where (l.itemid=i.itemid and l.skuid=-1 and l.stockledgerdate <=d.d and l.ouid in(:ouid)    
                   ) ) CL  
                  left outer join 
                  ( 
              select 
                a.itemid, 
                a.stockledgerdate, 

               sum(case when bt.biztransactionclassid  in (-1799999908,-1399999943,-1399999911)  then 
                case when a.stockposttype in (0) then  a.goodquantity  else 0 end  else 0 end) MFRQuantity,  

               sum(case when (vd.dutybedamount+vd.dutyaedamount +vd.dutysedamount) <> 0  then 
               case when a.stockposttype in (1) and tt.rg1category in (2) then  a.goodquantity  else  0 end  else 0 end) HomeQuantity , 
                sum(case when (vd.dutybedamount+vd.dutyaedamount+vd.dutysedamount) <> 0  then  
                case when a.stockposttype in (1) and tt.rg1category in (2) then  a.goodquantity*a.rate  else  0 end  else 0 end) HomeValue, 

               sum(case when (vd.dutybedamount+vd.dutyaedamount+vd.dutysedamount) <> 0  then  
                  case when a.stockposttype in (1) and tt.rg1category in (3) then  a.goodquantity  else  0 end  else 0 end) RebateQuantity , 

                sum(case when (vd.dutybedamount+vd.dutyaedamount+vd.dutysedamount) <> 0  then 
                  case when a.stockposttype in (1) and tt.rg1category in (3) then  a.goodquantity*a.rate  else  0 end  else 0 end) RebateValue , 
                sum(case when a.stockposttype in (1) and tt.rg1category in (4) then  a.goodquantity  else  0 end) ExportBondQuantity , 
                sum(case when a.stockposttype in (1) and tt.rg1category in (5) then  a.goodquantity  else  0 end) OtherBondQuantity , 
                sum(case when bt.biztransactionclassid  in (-1799999917,-1799999916,-1799999908,-1399999943,-1399999911) or tt.rg1category in (6) then 
                  case when a.stockposttype in (1) then  a.goodquantity  else 0 end  else 0 end) OtherQuantity , 
                max(case when (vd.dutybedinput) <> 0  then   
                case when a.stockposttype in (1) then vd.dutybedinput    else  0 end  else 0 end) Rate, 
               sum(case when (vd.dutybedamount) <> 0  then   
               case when a.stockposttype in (1) then vd.dutybedamount    else  0 end  else 0 end) BEDValue, 
               sum(case when (vd.dutycessamount) <> 0  then   
               case when a.stockposttype in (1) then vd.dutycessamount    else  0 end  else 0 end) CessValue, 
               sum(case when (vd.dutyhedamount) <> 0  then   
               case when a.stockposttype in (1) then vd.dutyhedamount    else  0 end  else 0 end) HECessValue  
              from 
                tstockledger a 
                left outer join mbiztransactiontype bt on  (a.biztransactiontypeid=bt.biztransactiontypeid) 
                left outer join tmmhead tm  on  (a.biztransactiontypeid=tm.biztransactiontypeid and a.objectid=tm.documentid) 
                left outer join mtransactiontype  tt  on  (tm.DUTYTRANSACTIONTYPEID=tt.transactiontypeid)  
                left outer join vdutytax vd on (vd.documentid= a.objectid and vd.documentdetailid=a.objectdetailid), 
                mitem i 
              where 
              a.skuid=-1 
                and a.itemid=i.itemid 
                and a.ouid in(:ouid)      
                and a.stockledgerdate >=':periodfromdate' and a.stockledgerdate<=':periodtodate'   
                and i.ismanufacturable=0 
                :replacefilter   
              group by 
                a.itemid,a.stockledgerdate 

                  ) Ld on (i.itemid=ld.itemid and d.d=ld.stockledgerdate), 
                  muom uom, 
                  mdutytariff tff 
             where  
                  i.STOCKUOMID =uom.UOMID 
                  and  i.DUTYTARIFFID=tff.DUTYTARIFFID  
                  and  i.ismanufacturable=0 
                  :replacefilter 
                  order by i.itemcode,i.itemname,d.d
";
                    }
                    else
                    {
                        // This layout adds GoodQuantity, which adds quantities of both post types
                        // 0 and 1 as positive numbers, plus value columns for export bond, other
                        // bond and other outflows, and invoice columns. Duty amounts and Rate
                        // count only outbound rows of rg1category 2, 3, 4 or 6. The outer WHERE
                        // keeps a row only when opening, GoodQuantity or closing is non-zero. A
                        // receipt of 50 and an issue of 50 give GoodQuantity 100, so the row stays
                        // even though the stock did not change.
                        query = @"SELECT 
               i.itemid                       AS ItemId,
               i.itemcode                     AS ItemCode,
               i.itemname                     AS ItemName,
               uom.uomcode                    AS UOMCode,
               tff.dutytariffcode             AS TariffCode,
               tff.dutytariffname             AS TariffName,
               d.d                            AS Date,
               ( l.opening )                  OpeningPack,
                 0  OpeningLoose, 
               ld. MFRQuantity,
               ( cl.closing )                 ClosingPack,
               ld.GoodQuantity,
               ld.mfrquantity,
               0                              MFRLooseQuantity,
               ( l.opening ) + ld.mfrquantity totalpack,
               0                              TotalLoose,
               ld.HomeQuantity,
               ld.HomeValue,
               ld.RebateQuantity,
               ld.RebateValue,
               ld.ExportBondQuantity,
               ld.OtherBondQuantity,
               ld.OtherQuantity,
               ld.Rate,
               ld.BEDValue,
               ld.CessValue,
               ld.HECessValue,
               0                              ClosingLoose,
               0                              ClosingBonded,
               ld.InvoiceNumber as InvoiceNumber,
               ld.InvoiceDate as InvoiceDate,
               ld.OtherValue as OtherValue
        from   
       mitem i
       LEFT OUTER JOIN datetally d
        ON ( d.d >= ':periodfromdate'
             AND d.d <= ':periodtodate' )
       CROSS apply (SELECT Isnull(Sum(CASE
                                        WHEN l.stockposttype IN ( 0 ) THEN l.goodquantity
                                        ELSE l.goodquantity * -1
                                      END), 0) Opening
                    FROM   tstockledger l
                    WHERE  ( l.itemid = i.itemid
                             AND l.skuid = -1
                             AND l.stockledgerdate < d.d
                             AND l.ouid in(:ouid)
                            )) L
       CROSS apply (SELECT Isnull(Sum(CASE
                                        WHEN l.stockposttype IN ( 0 ) THEN l.goodquantity
                                        ELSE l.goodquantity * -1
                                      END), 0) Closing
                    FROM   tstockledger l
                    WHERE  ( l.itemid = i.itemid
                             AND l.skuid = -1
                             AND l.stockledgerdate <= d.d
                             AND l.ouid in(:ouid) 
                            )) CL
                   LEFT OUTER JOIN (SELECT a.itemid,
                                           a.stockledgerdate,
                                           Sum(CASE
                                                 WHEN bt.biztransactionclassid IN ( -1799999908, -1399999943, -1399999911 ) THEN
                                                   CASE
                                                     WHEN a.stockposttype IN ( 0 ) THEN a.goodquantity
                                                     ELSE 0
                                                   END
                                                 ELSE 0
                                               END) MFRQuantity,
                                           Sum(CASE
                                                 WHEN a.stockposttype IN ( 0, 1 ) THEN a.goodquantity
                                                 ELSE 0
                                               END) AS GoodQuantity,
                                           Sum(CASE
                                                 WHEN ( vd.dutybedamount + vd.dutyaedamount + vd.dutysedamount ) <> 0 THEN
                                                   CASE
                                                     WHEN a.stockposttype IN ( 1 )
                                                          AND tt.rg1category IN ( 2 ) THEN a.goodquantity
                                                     ELSE 0
                                                   END
                                                 ELSE 0
                                               END) HomeQuantity,
                                           Sum(CASE
                                                 WHEN ( vd.dutybedamount + vd.dutyaedamount + vd.dutysedamount ) <> 0 THEN
                                                   CASE
                                                     WHEN a.stockposttype IN ( 1 )
                                                          AND tt.rg1category IN ( 2 ) THEN a.goodquantity * a.rate
                                                     ELSE 0
                                                   END
                                                 ELSE 0
                                               END) HomeValue,
                                           Sum(CASE
                                                 WHEN ( vd.dutybedamount + vd.dutyaedamount + vd.dutysedamount ) <> 0 THEN
                                                   CASE
                                                     WHEN a.stockposttype IN ( 1 )
                                                          AND tt.rg1category IN ( 3 ) THEN a.goodquantity
                                                     ELSE 0
                                                   END
                                                 ELSE 0
                                               END) RebateQuantity,
                                           Sum(CASE
                                                 WHEN ( vd.dutybedamount + vd.dutyaedamount + vd.dutysedamount ) <> 0 THEN
                                                   CASE
                                                     WHEN a.stockposttype IN ( 1 )
                                                          AND tt.rg1category IN ( 3 ) THEN a.goodquantity * a.rate
                                                     ELSE 0
                                                   END
                                                 ELSE 0
                                               END) RebateValue,
                                           Sum(CASE
                                                 WHEN a.stockposttype IN ( 1 )
                                                      AND tt.rg1category IN ( 4 ) THEN a.goodquantity
                                                 ELSE 0
                                               END) ExportBondQuantity,
                                           Sum(CASE
                                                 WHEN a.stockposttype IN ( 1 )
                                                      AND tt.rg1category IN ( 4 ) THEN a.goodquantity * a.rate
                                                 ELSE 0
                                               END) ExportBondValue,
                                           Sum(CASE
                                                 WHEN a.stockposttype IN ( 1 )
                                                      AND tt.rg1category IN ( 5 ) THEN a.goodquantity
                                                 ELSE 0
                                               END) OtherBondQuantity,
                                           Sum(CASE
                                                 WHEN a.stockposttype IN ( 1 )
                                                      AND tt.rg1category IN ( 5 ) THEN a.goodquantity * a.rate
                                                 ELSE 0
                                               END) OtherBondValue,
                                           Sum(CASE
                                                 WHEN bt.biztransactionclassid IN ( -1799999917, -1799999916, -1799999908, -1399999943, -1399999911 )
                                                       OR tt.rg1category IN ( 6 ) THEN
                                                   CASE
                                                     WHEN a.stockposttype IN ( 1 ) THEN a.goodquantity
                                                     ELSE 0
                                                   END
                                                 ELSE 0
                                               END) OtherQuantity,
                                           Sum(CASE
                                                 WHEN bt.biztransactionclassid IN ( -1799999917, -1799999916, -1799999908, -1399999943, -1399999911 )
                                                       OR tt.rg1category IN ( 6 ) THEN
                                                   CASE
                                                     WHEN a.stockposttype IN ( 1 ) THEN a.goodquantity * a.rate
                                                     ELSE 0
                                                   END
                                                 ELSE 0
                                               END) OtherValue,
                                           Max(CASE
                                                 WHEN ( vd.dutybedinput ) <> 0 THEN
                                                   CASE
                                                     WHEN a.stockposttype IN ( 1 )
                                                          AND tt.rg1category IN ( 2, 3, 4, 6 ) THEN vd.dutybedinput
                                                     ELSE 0
                                                   END
                                                 ELSE 0
                                               END) Rate,
                                           Sum(CASE
                                                 WHEN ( vd.dutybedamount ) <> 0 THEN
                                                   CASE
                                                     WHEN a.stockposttype IN ( 1 )
                                                          AND tt.rg1category IN ( 2, 3, 4, 6 ) THEN vd.dutybedamount
                                                     ELSE 0
                                                   END
                                                 ELSE 0
                                               END) BEDValue,
                                           Sum(CASE
                                                 WHEN ( vd.dutycessamount ) <> 0 THEN
                                                   CASE
                                                     WHEN a.stockposttype IN ( 1 )
                                                          AND tt.rg1category IN ( 2, 3, 4, 6 ) THEN vd.dutycessamount
                                                     ELSE 0
                                                   END
                                                 ELSE 0
                                               END) CessValue,
                                           Sum(CASE
                                                 WHEN ( vd.dutyhedamount ) <> 0 THEN
                                                   CASE
                                                     WHEN a.stockposttype IN ( 1 )
                                                          AND tt.rg1category IN ( 2, 3, 4, 6 ) THEN vd.dutyhedamount
                                                     ELSE 0
                                                   END
                                                 ELSE 0
                                               END) HECessValue,
                                           CASE
                                             WHEN a.stockposttype IN ( 1 )
                                                  AND tt.rg1category IN ( 2, 3, 4, 6 ) THEN a.stockledgernumber
                                             ELSE ''
                                           END      InvoiceNumber,
                                           CASE
                                             WHEN a.stockposttype IN ( 1 )
                                                  AND tt.rg1category IN ( 2, 3, 4, 6 ) THEN a.stockledgerdate
                                             ELSE '01-01-1899'
                                           END      InvoiceDate
                                    FROM   tstockledger a
                                           LEFT OUTER JOIN mbiztransactiontype bt
                                             ON ( a.biztransactiontypeid = bt.biztransactiontypeid )
                                           LEFT OUTER JOIN tmmhead tm
                                             ON ( a.biztransactiontypeid = tm.biztransactiontypeid
                                                  AND a.objectid = tm.documentid )
                                           LEFT OUTER JOIN mtransactiontype tt
                                             ON ( tm.DUTYTRANSACTIONTYPEID = tt.transactiontypeid )
                                           LEFT OUTER JOIN vdutytax vd
                                             ON ( vd.documentid = a.objectid
                                                  AND vd.documentdetailid = a.objectdetailid ),
                                           mitem i
                                    WHERE  a.skuid = -1
                                           AND a.itemid = i.itemid
                                           AND a.ouid in(:ouid) 
                                           AND a.stockledgerdate >= ':periodfromdate'
                                           AND a.stockledgerdate <= ':periodtodate'
                                           AND i.ismanufacturable = 0
                                           :replacefilter 
                                    GROUP  BY a.itemid,
                                              a.stockledgerdate,
                                              CASE
                                                WHEN a.stockposttype IN ( 1 )
                                                     AND tt.rg1category IN ( 2, 3, 4, 6 ) THEN a.stockledgernumber
                                                ELSE ''
                                              END,
                                              CASE
                                                WHEN a.stockposttype IN ( 1 )
                                                     AND tt.rg1category IN ( 2, 3, 4, 6 ) THEN a.stockledgerdate
                                                ELSE '01-01-1899'
                                              END)Ld
                     ON ( i.itemid = ld.itemid
                          AND d.d = ld.stockledgerdate ) ,
       muom uom
       ,mdutytariff tff
 where  
    i.STOCKUOMID = uom.UOMID 
        and i.ismanufacturable = 0
        :replacefilter
       and ((l.opening <>0)  or  (ld.GoodQuantity   <>0 ) or  (cl.closing  <>0) ) 
       and  i.DUTYTARIFFID = tff.DUTYTARIFFID
order  by i.itemcode,          i.itemname,          d.d
";
                    }
                }
                else
                {
                    // Count texts return a single Count(*) value and carry no ORDER BY, since
                    // ordering does not change a count.
                    if (Type == 0)
                    {
                        // Same joins, Ld aggregation and outer filters as the Type 0 select, so
                        // the count equals that query's full row count: items that pass the
                        // filters times days in the range.
                        query = @"Select 
                Count(*)
            from 
                mitem i 
                left outer join datetally d on (d.d >=':periodfromdate' and d.d<=':periodtodate')       
                cross apply (select isnull(sum(case when l.stockposttype in (0) then  l.goodquantity  else l.goodquantity*-1 end),0) Opening from 
                tstockledger l where (l.itemid=i.itemid and l.skuid=-1 and l.stockledgerdate <d.d and l.ouid in(:ouid)    
                    ) ) L  
                cross apply (select isnull(sum(case when l.stockposttype in (0) then  l.goodquantity  else l.goodquantity*-1 end),0) Closing from  
                tstockledger l where (l.itemid=i.itemid and l.skuid=-1 and l.stockledgerdate <=d.d and l.ouid in(:ouid)   
                ) ) CL  
                left outer join 
                ( 
                        select 
                            a.itemid, 
                            a.stockledgerdate, 

                        sum(case when bt.biztransactionclassid  in (-1799999908,-1399999943,-1399999911)  then 
                            case when a.stockposttype in (0) then  a.goodquantity  else 0 end  else 0 end) MFRQuantity,  

                        sum(case when (vd.dutybedamount+vd.dutyaedamount +vd.dutysedamount) <> 0  then 
                        case when a.stockposttype in (1) and tt.rg1category in (2) then  a.goodquantity  else  0 end  else 0 end) HomeQuantity , 
                            sum(case when (vd.dutybedamount+vd.dutyaedamount+vd.dutysedamount) <> 0  then  
                            case when a.stockposttype in (1) and tt.rg1category in (2) then  a.goodquantity*a.rate  else  0 end  else 0 end) HomeValue, 

                        sum(case when (vd.dutybedamount+vd.dutyaedamount+vd.dutysedamount) <> 0  then  
                            case when a.stockposttype in (1) and tt.rg1category in (3) then  a.goodquantity  else  0 end  else 0 end) RebateQuantity , 

                            sum(case when (vd.dutybedamount+vd.dutyaedamount+vd.dutysedamount) <> 0  then 
                            case when a.stockposttype in (1) and tt.rg1category in (3) then  a.goodquantity*a.rate  else  0 end  else 0 end) RebateValue , 
                            sum(case when a.stockposttype in (1) and tt.rg1category in (4) then  a.goodquantity  else  0 end) ExportBondQuantity , 
                            sum(case when a.stockposttype in (1) and tt.rg1category in (5) then  a.goodquantity  else  0 end) OtherBondQuantity , 
                            sum(case when bt.biztransactionclassid  in (-1799999917,-1799999916,-1799999908,-1399999943,-1399999911) or tt.rg1category in (6) then 
                            case when a.stockposttype in (1) then  a.goodquantity  else 0 end  else 0 end) OtherQuantity , 
                            max(case when (vd.dutybedinput) <> 0  then   
                            case when a.stockposttype in (1) then vd.dutybedinput    else  0 end  else 0 end) Rate, 
                        sum(case when (vd.dutybedamount) <> 0  then   
                        case when a.stockposttype in (1) then vd.dutybedamount    else  0 end  else 0 end) BEDValue, 
                        sum(case when (vd.dutycessamount) <> 0  then   
                        case when a.stockposttype in (1) then vd.dutycessamount    else  0 end  else 0 end) CessValue, 
                        sum(case when (vd.dutyhedamount) <> 0  then   
                        case when a.stockposttype in (1) then vd.dutyhedamount    else  0 end  else 0 end) HECessValue  
                        from 
                            tstockledger a 
                            left outer join mbiztransactiontype bt on  (a.biztransactiontypeid=bt.biztransactiontypeid) 
                            left outer join tmmhead tm  on  (a.biztransactiontypeid=tm.biztransactiontypeid and a.objectid=tm.documentid) 
                            left outer join mtransactiontype  tt  on  (tm.DUTYTRANSACTIONTYPEID=tt.transactiontypeid)  
                            left outer join vdutytax vd on (vd.documentid= a.objectid and vd.documentdetailid=a.objectdetailid), 
                            mitem i 
                        where 
                        a.skuid=-1 
                            and a.itemid=i.itemid 
                            and a.ouid in(:ouid)      
                            and a.stockledgerdate >=':periodfromdate' and a.stockledgerdate<=':periodtodate'   
                            and i.ismanufacturable=0 
                            :replacefilter  
                        group by 
                            a.itemid,a.stockledgerdate 

                ) Ld on (i.itemid=ld.itemid and d.d=ld.stockledgerdate), 
                muom uom, 
                mdutytariff tff 
            where  
                i.STOCKUOMID =uom.UOMID 
                and  i.DUTYTARIFFID=tff.DUTYTARIFFID  
                and  i.ismanufacturable=0 
                :replacefilter
";
                    }
                    else
                    {
                        // Same joins, the same invoice-level grouping and the same non-zero filter
                        // as the other select. The count therefore includes the extra rows
                        // produced when one item-day holds several invoices, and it matches the
                        // number of rows the paged query can return in total.
                        query = @"SELECT 
                    Count(*)
               from   
                   mitem i
                   LEFT OUTER JOIN datetally d
                    ON ( d.d >= ':periodfromdate'
                         AND d.d <= ':periodtodate' )
                   CROSS apply (SELECT Isnull(Sum(CASE
                                                    WHEN l.stockposttype IN ( 0 ) THEN l.goodquantity
                                                    ELSE l.goodquantity * -1
                                                  END), 0) Opening
                                FROM   tstockledger l
                                WHERE  ( l.itemid = i.itemid
                                         AND l.skuid = -1
                                         AND l.stockledgerdate < d.d
                                         AND l.ouid in(:ouid)
                                        )) L
                   CROSS apply (SELECT Isnull(Sum(CASE
                                        WHEN l.stockposttype IN ( 0 ) THEN l.goodquantity
                                        ELSE l.goodquantity * -1
                                      END), 0) Closing
                    FROM   tstockledger l
                    WHERE  ( l.itemid = i.itemid
                             AND l.skuid = -1
                             AND l.stockledgerdate <= d.d
                             AND l.ouid in(:ouid) 
                            )) CL
                   LEFT OUTER JOIN (SELECT a.itemid,
                                           a.stockledgerdate,
                                           Sum(CASE
                                        WHEN bt.biztransactionclassid IN ( -1799999908, -1399999943, -1399999911 ) THEN
                                        CASE
                                            WHEN a.stockposttype IN ( 0 ) THEN a.goodquantity
                                            ELSE 0
                                        END
                                        ELSE 0
                                    END) MFRQuantity,
                                Sum(CASE
                                        WHEN a.stockposttype IN ( 0, 1 ) THEN a.goodquantity
                                        ELSE 0
                                    END) AS GoodQuantity,
                                Sum(CASE
                                        WHEN ( vd.dutybedamount + vd.dutyaedamount + vd.dutysedamount ) <> 0 THEN
                                        CASE
                                            WHEN a.stockposttype IN ( 1 )
                                                AND tt.rg1category IN ( 2 ) THEN a.goodquantity
                                            ELSE 0
                                        END
                                        ELSE 0
                                    END) HomeQuantity,
                                Sum(CASE
                                        WHEN ( vd.dutybedamount + vd.dutyaedamount + vd.dutysedamount ) <> 0 THEN
                                        CASE
                                            WHEN a.stockposttype IN ( 1 )
                                                AND tt.rg1category IN ( 2 ) THEN a.goodquantity * a.rate
                                            ELSE 0
                                        END
                                        ELSE 0
                                    END) HomeValue,
                                Sum(CASE
                                        WHEN ( vd.dutybedamount + vd.dutyaedamount + vd.dutysedamount ) <> 0 THEN
                                        CASE
                                            WHEN a.stockposttype IN ( 1 )
                                                AND tt.rg1category IN ( 3 ) THEN a.goodquantity
                                            ELSE 0
                                        END
                                        ELSE 0
                                    END) RebateQuantity,
                                Sum(CASE
                                        WHEN ( vd.dutybedamount + vd.dutyaedamount + vd.dutysedamount ) <> 0 THEN
                                        CASE
                                            WHEN a.stockposttype IN ( 1 )
                                                AND tt.rg1category IN ( 3 ) THEN a.goodquantity * a.rate
                                            ELSE 0
                                        END
                                        ELSE 0
                                    END) RebateValue,
                                Sum(CASE
                                        WHEN a.stockposttype IN ( 1 )
                                            AND tt.rg1category IN ( 4 ) THEN a.goodquantity
                                        ELSE 0
                                    END) ExportBondQuantity,
                                Sum(CASE
                                        WHEN a.stockposttype IN ( 1 )
                                            AND tt.rg1category IN ( 4 ) THEN a.goodquantity * a.rate
                                        ELSE 0
                                    END) ExportBondValue,
                                Sum(CASE
                                        WHEN a.stockposttype IN ( 1 )
                                            AND tt.rg1category IN ( 5 ) THEN a.goodquantity
                                        ELSE 0
                                    END) OtherBondQuantity,
                                Sum(CASE
                                        WHEN a.stockposttype IN ( 1 )
                                            AND tt.rg1category IN ( 5 ) THEN a.goodquantity * a.rate
                                        ELSE 0
                                    END) OtherBondValue,
                                Sum(CASE
                                        WHEN bt.biztransactionclassid IN ( -1799999917, -1799999916, -1799999908, -1399999943, -1399999911 )
                                            OR tt.rg1category IN ( 6 ) THEN
                                        CASE
                                            WHEN a.stockposttype IN ( 1 ) THEN a.goodquantity
                                            ELSE 0
                                        END
                                        ELSE 0
                                    END) OtherQuantity,
                                Sum(CASE
                                        WHEN bt.biztransactionclassid IN ( -1799999917, -1799999916, -1799999908, -1399999943, -1399999911 )
                                            OR tt.rg1category IN ( 6 ) THEN
                                        CASE
                                            WHEN a.stockposttype IN ( 1 ) THEN a.goodquantity * a.rate
                                            ELSE 0
                                        END
                                        ELSE 0
                                    END) OtherValue,
                                Max(CASE
                                        WHEN ( vd.dutybedinput ) <> 0 THEN
                                        CASE
                                            WHEN a.stockposttype IN ( 1 )
                                                AND tt.rg1category IN ( 2, 3, 4, 6 ) THEN vd.dutybedinput
                                            ELSE 0
                                        END
                                        ELSE 0
                                    END) Rate,
                                Sum(CASE
                                        WHEN ( vd.dutybedamount ) <> 0 THEN
                                        CASE
                                            WHEN a.stockposttype IN ( 1 )
                                                AND tt.rg1category IN ( 2, 3, 4, 6 ) THEN vd.dutybedamount
                                            ELSE 0
                                        END
                                        ELSE 0
                                    END) BEDValue,
                                Sum(CASE
                                        WHEN ( vd.dutycessamount ) <> 0 THEN
                                        CASE
                                            WHEN a.stockposttype IN ( 1 )
                                                AND tt.rg1category IN ( 2, 3, 4, 6 ) THEN vd.dutycessamount
                                            ELSE 0
                                        END
                                        ELSE 0
                                    END) CessValue,
                                Sum(CASE
                                        WHEN ( vd.dutyhedamount ) <> 0 THEN
                                        CASE
                                            WHEN a.stockposttype IN ( 1 )
                                                AND tt.rg1category IN ( 2, 3, 4, 6 ) THEN vd.dutyhedamount
                                            ELSE 0
                                        END
                                        ELSE 0
                                    END) HECessValue,
                                CASE
                                    WHEN a.stockposttype IN ( 1 )
                                        AND tt.rg1category IN ( 2, 3, 4, 6 ) THEN a.stockledgernumber
                                    ELSE ''
                                END      InvoiceNumber,
                                CASE
                                    WHEN a.stockposttype IN ( 1 )
                                        AND tt.rg1category IN ( 2, 3, 4, 6 ) THEN a.stockledgerdate
                                    ELSE '01-01-1899'
                                END      InvoiceDate
                        FROM   tstockledger a
                                LEFT OUTER JOIN mbiztransactiontype bt
                                    ON ( a.biztransactiontypeid = bt.biztransactiontypeid )
                                LEFT OUTER JOIN tmmhead tm
                                    ON ( a.biztransactiontypeid = tm.biztransactiontypeid
                                        AND a.objectid = tm.documentid )
                                LEFT OUTER JOIN mtransactiontype tt
                                    ON ( tm.DUTYTRANSACTIONTYPEID = tt.transactiontypeid )
                                LEFT OUTER JOIN vdutytax vd
                                    ON ( vd.documentid = a.objectid
                                        AND vd.documentdetailid = a.objectdetailid ),
                                mitem i
                        WHERE  a.skuid = -1
                                AND a.itemid = i.itemid
                                AND a.ouid in(:ouid)  
                                AND a.stockledgerdate >= ':periodfromdate'
                                AND a.stockledgerdate <= ':periodtodate' 
                                AND i.ismanufacturable = 0
                                :replacefilter 
                        GROUP  BY a.itemid,
                                    a.stockledgerdate,
                                    CASE
                                    WHEN a.stockposttype IN ( 1 )
                                            AND tt.rg1category IN ( 2, 3, 4, 6 ) THEN a.stockledgernumber
                                    ELSE ''
                                    END,
                                    CASE
                                    WHEN a.stockposttype IN ( 1 )
                                            AND tt.rg1category IN ( 2, 3, 4, 6 ) THEN a.stockledgerdate
                                    ELSE '01-01-1899'
                                    END)Ld
                     ON ( i.itemid = ld.itemid
                          AND d.d = ld.stockledgerdate ) ,
                           muom uom
                           ,mdutytariff tff
                     where  
                        i.STOCKUOMID = uom.UOMID 
                            and i.ismanufacturable = 0
                            :replacefilter
                           and ((l.opening <>0)  or  (ld.GoodQuantity   <>0 ) or  (cl.closing  <>0) ) 
                           and  i.DUTYTARIFFID = tff.DUTYTARIFFID
";
                    }
                }

                // Names and values are matched by position, so an entry added to one array needs
                // an entry at the same index in the other. :periodfromdate, :periodtodate, :ouid
                // and :replacefilter each occur more than once in every query text. The date
                // placeholders sit inside quotes in the SQL.
                string[] ParameterNames = { "periodfromdate", "periodtodate", "replacefilter", "ouid", "type" };
                Object[] ParameterValues = { FromDate, ToDate, replaceCondition, OUID, Type };
                query = CommonFunctionFrameDAL.ChangedByNamedParam(query, ParameterNames, ParameterValues);

                // Only the row path uses FirstNumber and MaxResult. The result columns carry the
                // aliases written in the chosen SELECT list, so renaming an alias changes what the
                // returned DTO rows receive.
                if (!Count)
                    return GenericFrameDAL.ExceuteSelectQuery<Rg1RegisterReportDTO>(query, LoginDTO, FirstNumber, MaxResult);
                else
                {
                    // The count is returned through the same list type as the rows. The list
                    // always holds exactly one Rg1RegisterReportDTO whose only value set here is
                    // NumberOfRecords.
                    List<Rg1RegisterReportDTO> NumberOfRows = new List<Rg1RegisterReportDTO>();
                    Rg1RegisterReportDTO totalRecord = new Rg1RegisterReportDTO();
                    int totalcount = GenericFrameDAL.TotalCountSql(query, LoginDTO, true);
                    totalRecord.NumberOfRecords = totalcount;
                    NumberOfRows.Add(totalRecord);
                    return NumberOfRows;
                }
            }
            catch (Exception ex)
            {
                // Every exception, including the NotFoundException thrown by the checks above and
                // conversion errors from the criteria loop, is passed on to the caller.
                throw ex;
            }
            finally
            {
                // Runs on both the return and the exception paths and clears the two local helper
                // references.
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Turns a comma-separated text into a comma-separated list of integers written back by
        /// long.ToString. Null or empty input is returned as it came in. Parts that do not parse as
        /// long are dropped, duplicates are kept and the order is preserved. For example, "5,
        /// 007,abc,-3" becomes "5,7,-3", and "abc" alone becomes "".
        /// </summary>
        private static string ToIdList(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            // Collects re-formatted ids rather than the original parts, so padding and leading
            // zeros never reach the SQL text.
            List<string> ids = new List<string>();
            foreach (string part in value.Split(','))
            {
                long id;
                // Trim lets " 12" parse as 12. A part such as "1.5" or an empty piece between two
                // commas fails TryParse and is skipped.
                if (long.TryParse(part.Trim(), out id))
                    ids.Add(id.ToString());
            }
            // Joining an empty list gives "", which the caller either treats as no filter or, for
            // ItemTypeID, as a reason to throw.
            return string.Join(",", ids);
        }
    }
}
