/*
 * Builds a grouped margin summary over TMMHead and TMMDetail document lines and returns the rows
 * as a string. It first reads filter values from the CriteriaDTO into locals and validates them.
 * It then picks one of fifteen SELECT texts by the integer Type and extends it in a fixed order:
 * request criteria, the login's user criteria, a GROUP BY list and, for every Type except 14, an
 * ORDER BY clause from SummaryOrderByConditionSqlNew. A second, ungrouped query yields report-wide
 * totals, which are copied onto every grouped row before four money columns are rescaled and the
 * list is serialized. Both helper objects created at the start are shared by all these steps and
 * are released in the finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL;
using TalraVia.DTO.Margin;
using Evrenia.AdminDAL;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.CostingDAL;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Event;


namespace Evrenia.MMBLL.Register
{
    public partial class RegisterBLL : IRegisterBLL
    {
        #region MarginReport_New_Summary

        /// <summary>
        /// MarginReport New Summary MarginSummaryReportNew - Method to Get MarginReport Details
        /// </summary>
        public string MarginSummaryReportNew(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // GenericDAL does the database work. It loads the work period entity when Type 2
            // arrives without a date range, and at the end it runs both the paged main query and
            // the totals query.
            IGenericFrameDAL GenericDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();

            // CFDAl supplies the helpers the rest of the method depends on. It turns criteria
            // values into dates through FromEpoch, substitutes named values into SQL text through
            // ChangedByNamedParam, rescales money columns through ChangeNumberFormatDouble, and
            // produces the returned string through SerializeJosn.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CFDAl = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();

            // Criteria parsing, validation, SQL building, query execution and serialization all
            // run inside this try. Validation exceptions raised below therefore pass through the
            // same catch and finally as database or conversion failures.
            try
            {
                // Both dates stay empty unless the criteria carry periodfromdate and periodtodate.
                // The later checks test for the empty string, so an empty value is what marks a
                // date as not supplied.
                string periodFromDate = "";
                string periodToDate = "";
                // Branch holds the ouid criterion as text. When the criteria do not supply it, it
                // is filled from the login's WorkOUId.
                string Branch = "";
                // A periodId of 0 means no period was chosen. Type 2 adds the :periodid filter
                // only when the value is non-zero, and with periodtype -1 a zero value is
                // rejected.
                int periodId = 0;
                // areatype starts at -1 so that Type 8 can tell a missing areatype criterion apart
                // from 0, which selects the Country grouping, and 1, which selects the City
                // grouping.
                int areatype = -1;
                // Filled from the biztransactionclassid criterion. The value is not used again in
                // the code shown here.
                int BIZTransactionClassIds = 0;
                // convFactor stays 0 unless numberconversion is supplied. Whatever value it ends
                // with is passed to ChangeNumberFormatDouble for the Value, Cost, Realisation and
                // Margin of every returned row.
                double convFactor = 0;
                // orderbyfield and ordertype are passed unchanged to
                // SummaryOrderByConditionSqlNew. That helper receives 0 for both when the request
                // sets neither.
                int orderbyfield = 0;

                int ordertype = 0;

                // perType defaults to 2. Only an explicit periodtype of -1 switches Type 2 to the
                // query built around one named period; every other value uses a date range.
                int perType = 2;
                //get the seleted data from dto
                if (CriteriaDTO != null)
                {
                    // The loop scans every attribute of every section. A name that appears more
                    // than once overwrites the earlier value, so the last occurrence wins, and
                    // names the code does not recognise are ignored. When CriteriaDTO is null the
                    // whole scan is skipped and every local keeps the default set above.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        // FieldName is lower-cased before each comparison, so 'PeriodFromDate' and
                        // 'periodfromdate' match alike. Each attribute must therefore have a
                        // non-null FieldName, otherwise the ToLower call throws.
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // The raw value is converted to a 64-bit integer and passed to
                            // FromEpoch. The result is formatted as a two-digit day, an
                            // abbreviated month name and a four-digit year, joined by hyphens.
                            // That text is later substituted for :fromdate in the Type 2 SQL.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate")
                            {
                                periodFromDate = CFDAl.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("dd-MMM-yyyy");
                            }
                            // Uses the same conversion and format as the start date. Both dates
                            // must be present for every Type except 2, which can fall back to the
                            // login's work period instead.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate")
                            {
                                periodToDate = CFDAl.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("dd-MMM-yyyy");
                            }
                            // ouid is kept as text through Convert.ToString. If it is absent,
                            // Branch stays empty and takes the WorkOUId fallback below.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ouid")
                            {
                                Branch = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            // Convert.ToInt32 raises FormatException for text that is not a whole
                            // number. That exception propagates to the caller through the catch
                            // block, just as it does for the other numeric criteria.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodid")
                            {
                                periodId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            // Only Type 8 reads areatype. There, 0 and 1 are accepted, -1 (not
                            // supplied) raises UNIB0131 and any other value raises UNIB0132.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "areatype")
                            {
                                areatype = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            // numberconversion is parsed as a double. It affects only the four
                            // money columns rescaled after the main query runs, not the SQL text.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "numberconversion")
                            {
                                convFactor = Convert.ToDouble(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            // The sort field number is forwarded as is. How each number maps to a
                            // column is decided inside SummaryOrderByConditionSqlNew.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "orderbyfield")
                            {
                                orderbyfield = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ordertype")
                            {
                                ordertype = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }

                            // Only Type 2 reads periodtype. A value of -1 selects the query for
                            // one named period; any other value, including the default 2, selects
                            // a date-range query.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodtype")
                            {
                                perType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }

                            // The value is parsed into BIZTransactionClassIds. If the attribute's
                            // FieldValue is null, a MethodNotAllowedException is raised with the
                            // message shown.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactionclassid")
                            {
                                BIZTransactionClassIds = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue == null)
                                {
                                    throw new MethodNotAllowedException("BizTransactionClassId is null please give correct value..");
                                }
                            }
                        }
                    }
                }


                // When no ouid criterion was supplied, Branch takes the login's WorkOUId rendered
                // as text.
                if (Branch == "")
                {
                    Branch = LoginDTO.WorkOUId.ToString();
                }


                // Both dates are required for every Type except 2. Type 2 can instead use an
                // explicit period (periodtype -1) or the login's work period, so it is allowed
                // past this check with empty dates. For example, Type 3 with only periodfromdate
                // set throws UNIB0126 here.
                if (periodFromDate == "" || periodToDate == "")
                {
                    if (Type != 2)
                    {
                        throw new NotFoundException(ExceptionMessages.UNIB0126);
                    }
                }

                // This check runs after the WorkOUId fallback, so it raises UNIB0127 only if that
                // fallback also produced an empty string.
                if (Branch == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNIB0127);
                }

                // mainsql starts empty, and each Type branch below assigns the whole SELECT text.
                // A Type outside 0 to 14 never assigns it and throws UNIB0133 instead.
                string mainsql = "";
                // Type 0 groups by party together with the currency and organization unit columns.
                // A party trading in two currencies, or under two units, therefore yields one row
                // for each combination. NumberOfOrder counts only detail rows with SlNo 1: a
                // document whose three lines are numbered 1, 2 and 3 adds 1. Quantity treats rows
                // whose transaction class id is -1799999909 as 0.
                if (Type == 0)
                {
                    // These column formulas recur in every Type from 0 to 13. Cost is posted cost
                    // times good quantity, Margin is realisation minus that cost, and
                    // BasicAfterDisc is basic value minus ItemMinus (1000 - 50 = 950).
                    // MarginPercentCost is 0 when the cost sum is 0, 100 when the largest posted
                    // cost is 0, and otherwise margin over cost: realisation 1200 and cost 1000
                    // give 200 / 1000 * 100 = 20.00. MarginPercentSale divides margin by net value
                    // and is 0 when net is 0: 200 on 1500 gives 13.33.
                    mainsql = @"Select 
                  'Party' as Type,
                   party.partyId  as Id,
                   party.partyCode  as Code,
                   party.partyName  as Name,
                  OU.organizationunitcode as OUCode,
                  OU.organizationunitname as OUName,
                  OU.organizationunitshortname as OUShortName,
                   sum(case when detail.SlNo=1 then 1 else 0 end )  as NumberOfOrder,
                   sum(case when bizclass.BizTransactionClassId=-1799999909 then 0 else  detail.GoodQuantity end)  as Quantity,
                   sum( detail.ItemNetValue) as Value, 
                   sum( detail.ItemBasicValue) as BasicValue, 
                   sum(detail.ItemPostedCost*detail.GoodQuantity) as Cost,
                   sum(  detail.ItemRealisationValue) as Realisation,
                   sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) as Margin,
        
                   case when sum((detail.ItemPostedCost*detail.GoodQuantity)) =0 then 0 else 
                    case when max(detail.ItemPostedCost)<>0 then round  ((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ (sum((detail.ItemPostedCost*detail.GoodQuantity)))*100,2  ) else 100 end end as MarginPercentCost,
                 case when sum(detail.ItemNetValue)=0 then 0 else  round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/(sum(detail.ItemNetValue))*100,2) end as MarginPercentSale
                   ,currency.currencyId as CurrencyId,currency.currencyCode as CurrencyCode,currency.currencyName as CurrencyName,
                   sum(detail.ItemNetValueFC )as ValueFc,
            (sum(detail.ItemBasicValue) - sum(detail.ItemMinus)) as BasicAfterDisc
             from
               TMMHead head,TMMDetail detail,MParty party,MBIZTransactionType biztype,MBIZTransactionClass bizclass, MCurrency currency , MItemOU itemou,morganizationunit Ou,MItem item
         where 1=1
          and  head.DocumentId=detail.DocumentId
         and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
         and  biztype.BizTransactionClassId=bizclass.BizTransactionClassId
         and  head.PartyId=party.PartyId
         and ou.OUId =head.ouid 
                     and detail.ItemId=itemou.ItemId 
         and head.ouid=itemou.ouid 
          and detail.ItemId=item.ItemId
and head.status in (0,1)
         and  head.CurrencyId=currency.CurrencyId
";
                    // Filters from the request's criteria are appended first, followed by those
                    // from LoginDTO.UserCriteriaDTO. Each call returns the extended text, so both
                    // must run before the GROUP BY text is appended below. The WHERE clause opens
                    // with 1=1, so every fixed condition, and any condition added later, can begin
                    // with 'and'.
                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, CriteriaDTO, LoginDTO);
                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // The GROUP BY list must name every non-aggregated column in the SELECT. A
                    // column added to the SELECT without also being listed here makes the
                    // statement invalid.
                    mainsql += @"group by party.partyId, party.partyCode ,  party.partyName 
";
                    mainsql += @",currency.currencyId, currency.currencyCode ,  currency.currencyName,OU.organizationunitcode,OU.organizationunitname,OU.organizationunitshortname 
";
                    // The ORDER BY clause is added last. Every Type except 8 passes 0 as the
                    // second argument, while Type 8 passes areatype so that Country and City can
                    // be ordered differently.
                    mainsql += SummaryOrderByConditionSqlNew(Type, 0, orderbyfield, ordertype);
                }
                else if (Type == 1)
                {
                    // Type 1 groups by item alone, with no organization unit or currency columns,
                    // so each item gets one row across all units. Tonnage multiplies the same
                    // class-filtered quantity by item.WEIGHT before summing: 10 units of weight
                    // 2.5 add 25, and rows of class -1799999909 add nothing.
                    mainsql = @"Select
                'Item' as Type, 
                 item.itemId  as Id, 
                 item.itemCode  as Code, 
                 item.itemName  as Name, 
                 sum(case when detail.SlNo=1 then 1 else 0 end )  as NumberOfOrder, 
                 sum(case when bizclass.BizTransactionClassId=-1799999909 then 0 else  detail.GoodQuantity end)  as Quantity, 
                 sum( detail.ItemNetValue) as Value,
                 sum( detail.ItemBasicValue) as BasicValue,
                 sum(detail.ItemPostedCost*detail.GoodQuantity) as Cost, 
                 sum(  detail.ItemRealisationValue) as Realisation, 
                 sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) as Margin, 
                 sum((case when bizclass.BizTransactionClassId=-1799999909 then 0 else  detail.GoodQuantity end)*item.WEIGHT)  as Tonnage, 
     
                 case when sum((detail.ItemPostedCost*detail.GoodQuantity)) =0 then 0 else
                    case when max(detail.ItemPostedCost)<>0 then round  ((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ (sum((detail.ItemPostedCost*detail.GoodQuantity)))*100,2  ) else 100 end end as MarginPercentCost, 
                 case when sum(detail.ItemNetValue)=0 then 0 else  round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/(sum(detail.ItemNetValue))*100,2) end as MarginPercentSale, 
               (sum(detail.ItemBasicValue) - sum(detail.ItemMinus)) as BasicAfterDisc 



          from 
             TMMHead head,TMMDetail detail,MItem item,MBIZTransactionType biztype,MBIZTransactionClass bizclass 
       where 1=1 
       and  head.BizTransactionTypeId=biztype.BizTransactionTypeId 
       and  biztype.BizTransactionClassId=bizclass.BizTransactionClassId 
       and  head.DocumentId=detail.DocumentId 
and head.status in (0,1)
       and  detail.ItemId=item.ItemId
";

                    // As in the other Types, both criteria passes run before GROUP BY. This branch
                    // has no separate organization unit join, so any unit filtering comes only
                    // from the appended criteria.
                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, CriteriaDTO, LoginDTO);
                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    mainsql += @"group by item.itemId, item.itemCode ,  item.itemName 
";
                    mainsql += SummaryOrderByConditionSqlNew(Type, 0, orderbyfield, ordertype);
                }
                else if (Type == 2)
                {
                    // Without a periodId, periodtype -1 cannot be served, because its query
                    // filters on :periodid. UNIB0130 is raised in that case. Other periodtype
                    // values continue and can use the date range instead.
                    if (periodId == 0)
                    {
                        if (perType == -1)
                        {
                            throw new NotFoundException(ExceptionMessages.UNIB0130);
                        }
                    }
                    // periodtype -1 groups lines by the sub-periods (MGBPeriodDetail rows) of the
                    // single period named by :periodid. A document counts toward a sub-period when
                    // its date lies between that sub-period's from and to dates, both ends
                    // inclusive. The placeholder is filled in only at the end of this branch,
                    // after the ordering text has been appended.
                    if (perType == -1)
                    {
                        mainsql = @"Select 
                 'Period' as Type,
                  gbperioddetail.GBPERIODDETAILID  as Id,
                  gbperioddetail.SubPeriodName  as Name,
                  gbperioddetail.gbperiodid      as GbPeriodId,
                  gbperioddetail.SubPeriodFromDate  as FromDate,
                  gbperioddetail.SubPeriodToDate  as ToDate,
                  sum(case when detail.SlNo=1 then 1 else 0 end )  as NumberOfOrder,
                  sum(case when bizclass.biztransactionclassid=-1799999909 then 0 else  detail.GoodQuantity end)  as Quantity,
                  sum( detail.ItemNetValue) as Value, 
                  sum( detail.ItemBasicValue) as BasicValue, 
                  sum(detail.ItemPostedCost*detail.GoodQuantity) as Cost,
                  sum(  detail.ItemRealisationValue) as Realisation,
                  sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) as Margin,
        
                  case when sum((detail.ItemPostedCost*detail.GoodQuantity)) =0 then 0 else 
                  case when max(detail.ItemPostedCost)<>0 then round  ((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ (sum((detail.ItemPostedCost*detail.GoodQuantity)))*100,2  ) else 100 end end as MarginPercentCost,
                  case when sum(detail.ItemNetValue)=0 then 0 else  round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/(sum(detail.ItemNetValue))*100,2) end as MarginPercentSale,
                 (sum(detail.ItemBasicValue) - sum(detail.ItemMinus)) as BasicAfterDisc
            from
              TMMHead head,TMMDetail detail,MGBPeriod period ,MGBPeriodDetail gbperioddetail,MBIZTransactionType biztype,MBIZTransactionClass bizclass
        where 1=1
        and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
        and  biztype.biztransactionclassid=bizclass.biztransactionclassid
         and  head.DocumentId=detail.DocumentId
and head.status in (0,1)
        and  period.GBPeriodId=gbperioddetail.GBPeriodId
        and  period.GBPeriodId=:periodid 
        and head.DOCUMENTDATE>=gbperioddetail.SubPeriodFromDate
        and head.DOCUMENTDATE <=gbperioddetail.SubPeriodToDate
";
                    }
                    else
                    {
                        // Any other periodtype with both dates present takes sub-periods from
                        // every period that overlaps the requested range. A period overlaps when
                        // its start is on or before the to date and its end is on or after the
                        // from date. So a period covering days 1 to 31 of a month matches a
                        // request running from day 20 of that month to day 10 of the next.
                        if (periodFromDate != "" && periodToDate != "")
                        {
                            mainsql = @"Select 
                'Period' as Type,
                 gbperioddetail.GBPERIODDETAILID  as Id,
                 gbperioddetail.SubPeriodName  as Name,
                 gbperioddetail.gbperiodid      as GbPeriodId,

                  gbperioddetail.SubPeriodFromDate  as FromDate,
                  gbperioddetail.SubPeriodToDate  as ToDate,
                  sum(case when detail.SlNo=1 then 1 else 0 end )  as NumberOfOrder,
                 sum(case when bizclass.biztransactionclassid=-1799999909 then 0 else  detail.GoodQuantity end)  as Quantity,
                 sum( detail.ItemNetValue) as Value, 
                 sum( detail.ItemBasicValue) as BasicValue, 
                 sum(detail.ItemPostedCost*detail.GoodQuantity) as Cost,
                 sum(  detail.ItemRealisationValue) as Realisation,
                 sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) as Margin,
      
                 case when sum((detail.ItemPostedCost*detail.GoodQuantity)) =0 then 0 else 
                 case when max(detail.ItemPostedCost)<>0 then round  ((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ (sum((detail.ItemPostedCost*detail.GoodQuantity)))*100,2  ) else 100 end end as MarginPercentCost,
                 case when sum(detail.ItemNetValue)=0 then 0 else  round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/(sum(detail.ItemNetValue))*100,2) end as MarginPercentSale,
                 (sum(detail.ItemBasicValue) - sum(detail.ItemMinus)) as BasicAfterDisc
           from
             TMMHead head,TMMDetail detail,MGBPeriod period ,MGBPeriodDetail gbperioddetail,MBIZTransactionType biztype,MBIZTransactionClass bizclass
       where 1=1
       and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
       and  biztype.biztransactionclassid=bizclass.biztransactionclassid
        and  head.DocumentId=detail.DocumentId
       and  period.GBPeriodId=gbperioddetail.GBPeriodId
and head.status in (0,1)
           
        and head.documentdate>=gbperioddetail.SubPeriodFromDate
        and head.documentdate <=gbperioddetail.SubPeriodToDate
        and period.GBPeriodFromDate<=':todate'
        and period.GBPeriodToDate >=':fromdate'
";
                            // A chosen periodId narrows the overlapping periods to that one
                            // period, in addition to the date test.
                            if (periodId != 0)
                            {
                                mainsql += @"and period.GBPERIODID in (:periodid)
";
                            }

                            // ChangedByNamedParam receives parallel arrays. The name at each index
                            // pairs with the value at the same index, so both arrays must keep the
                            // same length and order when an entry is added or removed.
                            string[] fieldNames = new string[] { "periodtype", "fromdate", "todate", "perioid" };
                            object[] paramValues = new object[] { perType, periodFromDate, periodToDate, periodId };
                            mainsql = CFDAl.ChangedByNamedParam(mainsql, fieldNames, paramValues);
                            mainsql = CFDAl.ChangedByNamedParam(mainsql, fieldNames, paramValues);
                        }
                        else
                        {
                            // This branch is reached only by Type 2 when no dates were supplied
                            // and periodtype is not -1. The login's work period is loaded by
                            // WorkPeriodId, and its from and to dates, formatted like the criteria
                            // dates, become the range.
                            Evrenia.AdminDAL.Poco.Period per = GenericDAL.Get<Evrenia.AdminDAL.Poco.Period>(LoginDTO.WorkPeriodId, LoginDTO);
                            periodFromDate = per.FromDate.ToString("dd-MMM-yyyy");
                            periodToDate = per.ToDate.ToString("dd-MMM-yyyy");
                            // The SQL is the same as in the dated branch. Only the source of the
                            // from and to dates differs.
                            mainsql = @"Select 
                'Period' as Type,
                 gbperioddetail.GBPERIODDETAILID  as Id,
                 gbperioddetail.SubPeriodName  as Name,
                 gbperioddetail.gbperiodid      as GbPeriodId,

                  gbperioddetail.SubPeriodFromDate  as FromDate,
                  gbperioddetail.SubPeriodToDate  as ToDate,
                  sum(case when detail.SlNo=1 then 1 else 0 end )  as NumberOfOrder,
                 sum(case when bizclass.biztransactionclassid=-1799999909 then 0 else  detail.GoodQuantity end)  as Quantity,
                 sum( detail.ItemNetValue) as Value, 
                 sum( detail.ItemBasicValue) as BasicValue, 
                 sum(detail.ItemPostedCost*detail.GoodQuantity) as Cost,
                 sum(  detail.ItemRealisationValue) as Realisation,
                 sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) as Margin,
      
                 case when sum((detail.ItemPostedCost*detail.GoodQuantity)) =0 then 0 else 
                 case when max(detail.ItemPostedCost)<>0 then round  ((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ (sum((detail.ItemPostedCost*detail.GoodQuantity)))*100,2  ) else 100 end end as MarginPercentCost,
                 case when sum(detail.ItemNetValue)=0 then 0 else  round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/(sum(detail.ItemNetValue))*100,2) end as MarginPercentSale,
                 (sum(detail.ItemBasicValue) - sum(detail.ItemMinus)) as BasicAfterDisc
           from
             TMMHead head,TMMDetail detail,MGBPeriod period ,MGBPeriodDetail gbperioddetail,MBIZTransactionType biztype,MBIZTransactionClass bizclass
       where 1=1
       and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
       and  biztype.biztransactionclassid=bizclass.biztransactionclassid
        and  head.DocumentId=detail.DocumentId
       and  period.GBPeriodId=gbperioddetail.GBPeriodId
and head.status in (0,1)
           
        and head.documentdate>=gbperioddetail.SubPeriodFromDate
        and head.documentdate <=gbperioddetail.SubPeriodToDate
        and period.GBPeriodFromDate<=':todate'
        and period.GBPeriodToDate >=':fromdate'
";
                            if (periodId != 0)
                            {
                                mainsql += @"and period.GBPERIODID in (:periodid)
";
                            }
                            // As above, the name and value arrays must stay aligned index by index
                            // for the substitution to pair each placeholder with its value.
                            string[] fieldNames = new string[] { "periodtype", "fromdate", "todate", "periodid" };
                            object[] paramValues = new object[] { perType, periodFromDate, periodToDate, periodId };
                            mainsql = CFDAl.ChangedByNamedParam(mainsql, fieldNames, paramValues);
                            mainsql = CFDAl.ChangedByNamedParam(mainsql, fieldNames, paramValues);
                        }
                    }
                    // In all three Type 2 variants the criteria are applied only after the period
                    // SQL and its date substitutions are in place. The appended conditions
                    // therefore follow the sub-period date tests.
                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, CriteriaDTO, LoginDTO);
                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, LoginDTO.UserCriteriaDTO, LoginDTO);

                    // When periodId is set, the period filter is appended at this point, after the
                    // criteria and before GROUP BY. The final substitution below fills in its
                    // :periodid placeholder.
                    if (periodId != 0)
                    {
                        mainsql += @"and period.GBPERIODID in (:periodid)
";
                    }


                    // Grouping by sub-period id, together with its period id, name and dates,
                    // gives one row per sub-period that has matching lines. Sub-periods with no
                    // matching documents produce no row.
                    mainsql += @" group by gbperioddetail.gbperioddetailId,gbperioddetail.gbperiodid,gbperioddetail.SubPeriodName,gbperioddetail.SubPeriodFromDate,gbperioddetail.SubPeriodToDate 
";

                    mainsql += SummaryOrderByConditionSqlNew(Type, 0, orderbyfield, ordertype);

                    // The last pass fills :periodid with periodId. For the periodtype -1 query
                    // this is the only substitution made.
                    string[] per1 = new string[] { "periodid" };
                    object[] per2 = new object[] { periodId };

                    mainsql = CFDAl.ChangedByNamedParam(mainsql, per1, per2);
                }
                else if (Type == 3)
                {
                    // Type 3 groups by the employee referenced by head.InchargeId together with
                    // the organization unit columns. An employee who has documents in two units
                    // therefore gets a separate row for each unit. The Type label written into
                    // each row is 'SalesPerson'.
                    mainsql = @"Select 
                         'SalesPerson' as Type,
                          emp.EMPLOYEEID  as Id,
                          emp.EMPLOYEECODE  as Code,
                          emp.EMPLOYEENAME  as Name,
                          OU.organizationunitcode as OUCode,
                         OU.organizationunitname as OUName,
                         OU.organizationunitshortname as OUShortName,
                          sum(case when detail.SlNo=1 then 1 else 0 end )  as NumberOfOrder,
                          sum(case when bizclass.biztransactionclassid=-1799999909 then 0 else  detail.GoodQuantity end)  as Quantity,
                          sum( detail.ItemNetValue) as Value, 
                          sum( detail.ItemBasicValue) as BasicValue, 
                          sum(detail.ItemPostedCost*detail.GoodQuantity) as Cost,
                          sum(  detail.ItemRealisationValue) as Realisation,
                          sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) as Margin,
                
                          case when sum((detail.ItemPostedCost*detail.GoodQuantity)) =0 then 0 else 
                          case when max(detail.ItemPostedCost)<>0 then round  ((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ (sum((detail.ItemPostedCost*detail.GoodQuantity)))*100,2  ) else 100 end end as MarginPercentCost,
                          case when sum(detail.ItemNetValue)=0 then 0 else  round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/(sum(detail.ItemNetValue))*100,2) end as MarginPercentSale,
                          (sum(detail.ItemBasicValue) - sum(detail.ItemMinus)) as BasicAfterDisc
                    from
                      TMMHead head,TMMDetail detail,MEmployee emp,MBIZTransactionType biztype,MBIZTransactionClass bizclass,morganizationunit Ou
                where 1=1
                 and  head.DocumentId=detail.DocumentId
                and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
                and  biztype.biztransactionclassid=bizclass.biztransactionclassid
and head.status in (0,1)
                and  ou.OUId =head.ouid 
                and  head.InchargeId=emp.EMPLOYEEID
";

                    // Both criteria passes run before grouping. Only documents whose InchargeId
                    // matches an employee row take part, because this is an inner join.
                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, CriteriaDTO, LoginDTO);
                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    mainsql += @"group by emp.EMPLOYEEID, emp.EMPLOYEECODE ,  emp.EMPLOYEENAME,OU.organizationunitcode,OU.organizationunitname,OU.organizationunitshortname 
";
                    mainsql += SummaryOrderByConditionSqlNew(Type, 0, orderbyfield, ordertype);
                }
                else if (Type == 4)
                {
                    // Type 4 groups by the item's category, reached through item.CategoryId,
                    // together with the organization unit columns. A line whose item has no
                    // matching category row is left out by the join.
                    mainsql = @"Select 
                      'Category' as Type,
                       category.ITEMCATEGORYID  as Id,
                       category.ITEMCATEGORYCODE  as Code,
                       category.ITEMCATEGORYNAME  as Name,
                       OU.organizationunitcode as OUCode,
                       OU.organizationunitname as OUName,
                       OU.organizationunitshortname as OUShortName,
                       sum(case when detail.SlNo=1 then 1 else 0 end )  as NumberOfOrder,
                       sum(case when bizclass.biztransactionclassid=-1799999909 then 0 else  detail.GoodQuantity end)  as Quantity,
                       sum( detail.ItemNetValue) as Value, 
                       sum( detail.ItemBasicValue) as BasicValue, 
                       sum(detail.ItemPostedCost*detail.GoodQuantity) as Cost,
                       sum(  detail.ItemRealisationValue) as Realisation,
                       sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) as Margin,
            
                       case when sum((detail.ItemPostedCost*detail.GoodQuantity)) =0 then 0 else 
                       case when max(detail.ItemPostedCost)<>0 then round  ((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ (sum((detail.ItemPostedCost*detail.GoodQuantity)))*100,2  ) else 100 end end as MarginPercentCost,
                       case when sum(detail.ItemNetValue)=0 then 0 else  round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/(sum(detail.ItemNetValue))*100,2) end as MarginPercentSale,
                       (sum(detail.ItemBasicValue) - sum(detail.ItemMinus)) as BasicAfterDisc
                 from
                   TMMHead head,TMMDetail detail,MItem item,MItemCategory category,MBIZTransactionType biztype,MBIZTransactionClass bizclass,morganizationunit Ou
             where 1=1
             and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
             and  biztype.biztransactionclassid=bizclass.biztransactionclassid
             and  head.DocumentId=detail.DocumentId
             and  detail.ItemId=item.ItemId
and head.status in (0,1)
             and  ou.OUId =head.ouid 
             and  item.CategoryId=category.ITEMCATEGORYID
";

                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, CriteriaDTO, LoginDTO);
                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // All three category columns and all three unit columns are listed here
                    // because each appears unaggregated in the SELECT.
                    mainsql += @"group by category.ITEMCATEGORYID, category.ITEMCATEGORYCODE ,  category.ITEMCATEGORYNAME,OU.organizationunitcode,OU.organizationunitname,OU.organizationunitshortname 
";
                    mainsql += SummaryOrderByConditionSqlNew(Type, 0, orderbyfield, ordertype);
                }
                else if (Type == 5)
                {
                    // Type 5 follows the same pattern as Type 4 but goes through
                    // item.SubCategoryId and MItemSubCategory. It yields one row per subcategory
                    // for each organization unit.
                    mainsql = @"Select 
                     'SubCategory' as Type,
                      subcategory.ITEMSUBCATEGORYID  as Id,
                      subcategory.ITEMSUBCATEGORYCODE  as Code,
                      subcategory.ITEMSUBCATEGORYNAME  as Name,
                      OU.organizationunitcode as OUCode,
                      OU.organizationunitname as OUName,
                      OU.organizationunitshortname as OUShortName,
                      sum(case when detail.SlNo=1 then 1 else 0 end )  as NumberOfOrder,
                      sum(case when bizclass.biztransactionclassid=-1799999909 then 0 else  detail.GoodQuantity end)  as Quantity,
                      sum( detail.ItemNetValue) as Value, 
                      sum( detail.ItemBasicValue) as BasicValue, 
                      sum(detail.ItemPostedCost*detail.GoodQuantity) as Cost,
                      sum(  detail.ItemRealisationValue) as Realisation,
                      sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) as Margin,
           
                      case when sum((detail.ItemPostedCost*detail.GoodQuantity)) =0 then 0 else 
                      case when max(detail.ItemPostedCost)<>0 then round  ((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ (sum((detail.ItemPostedCost*detail.GoodQuantity)))*100,2  ) else 100 end end as MarginPercentCost,
                      case when sum(detail.ItemNetValue)=0 then 0 else  round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/(sum(detail.ItemNetValue))*100,2) end as MarginPercentSale,
                      (sum(detail.ItemBasicValue) - sum(detail.ItemMinus)) as BasicAfterDisc
                from
                 TMMHead head,TMMDetail detail,MItem item,MItemSubCategory subcategory,MBIZTransactionType biztype,MBIZTransactionClass bizclass,morganizationunit Ou
            where 1=1
           and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
           and  biztype.biztransactionclassid=bizclass.biztransactionclassid
            and  head.DocumentId=detail.DocumentId
            and  detail.ItemId=item.itemId
and head.status in (0,1)
            and  ou.OUId =head.ouid 
            and  item.SubCategoryId=subcategory.ITEMSUBCATEGORYID
";

                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, CriteriaDTO, LoginDTO);
                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    mainsql += @"group by subcategory.ITEMSUBCATEGORYID, subcategory.ITEMSUBCATEGORYCODE ,  subcategory.ITEMSUBCATEGORYNAME,OU.organizationunitcode,OU.organizationunitname,OU.organizationunitshortname 
";
                    mainsql += SummaryOrderByConditionSqlNew(Type, 0, orderbyfield, ordertype);
                }
                else if (Type == 6)
                {
                    // Type 6 groups by the item's brand through item.ItemBrandId, together with
                    // the organization unit columns. The margin and quantity formulas are the same
                    // as in every other Type up to 13.
                    mainsql = @"Select 
                     'Brand' as Type,
                      brand.ITEMBRANDID  as Id,
                      brand.ITEMBRANDCODE  as Code,
                      brand.ITEMBRANDNAME  as Name,
                         OU.organizationunitcode as OUCode,
                  OU.organizationunitname as OUName,
                  OU.organizationunitshortname as OUShortName,
                   sum(case when detail.SlNo=1 then 1 else 0 end )  as NumberOfOrder,
                      sum(case when bizclass.biztransactionclassid=-1799999909 then 0 else  detail.GoodQuantity end)  as Quantity,
                      sum( detail.ItemNetValue) as Value, 
                      sum( detail.ItemBasicValue) as BasicValue, 
                      sum(detail.ItemPostedCost*detail.GoodQuantity) as Cost,
                      sum(  detail.ItemRealisationValue) as Realisation,
                      sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) as Margin,
           
                      case when sum((detail.ItemPostedCost*detail.GoodQuantity)) =0 then 0 else 
                    case when max(detail.ItemPostedCost)<>0 then round  ((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ (sum((detail.ItemPostedCost*detail.GoodQuantity)))*100,2  ) else 100 end end as MarginPercentCost,
                 case when sum(detail.ItemNetValue)=0 then 0 else  round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/(sum(detail.ItemNetValue))*100,2) end as MarginPercentSale,
               (sum(detail.ItemBasicValue) - sum(detail.ItemMinus)) as BasicAfterDisc
                from
                  TMMHead head,TMMDetail detail,MItem item,MItemBrand brand,MBIZTransactionType biztype,MBIZTransactionClass bizclass,morganizationunit Ou
            where 1=1
           and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
           and  biztype.biztransactionclassid=bizclass.biztransactionclassid
            and  head.DocumentId=detail.DocumentId
            and  detail.ItemId=item.ItemId
             and  ou.OUId =head.ouid 
and head.status in (0,1)
            and  item.ItemBrandId=brand.ITEMBRANDID
";

                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, CriteriaDTO, LoginDTO);
                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    mainsql += @"group by brand.ITEMBRANDID, brand.ITEMBRANDCODE ,  brand.ITEMBRANDNAME,OU.organizationunitcode,OU.organizationunitname,OU.organizationunitshortname 
";
                    mainsql += SummaryOrderByConditionSqlNew(Type, 0, orderbyfield, ordertype);
                }
                else if (Type == 7)
                {
                    // Type 7 groups by item group and unit. In addition to the shared columns it
                    // sums detail.ItemNetWeight as ItemNetWeight, a column that is not rescaled
                    // after the query runs.
                    mainsql = @"Select 
                   'Group' as Type,
                    itemgroup.itemgroupId  as Id,
                    itemgroup.itemgroupCode  as Code,
                    itemgroup.itemgroupName  as Name,
                        OU.organizationunitcode as OUCode,
                  OU.organizationunitname as OUName,
                  OU.organizationunitshortname as OUShortName,
                    sum(case when detail.SlNo=1 then 1 else 0 end )  as NumberOfOrder,
                    sum(case when bizclass.biztransactionclassid=-1799999909 then 0 else  detail.GoodQuantity end)  as Quantity,
                    sum( detail.ItemNetValue) as Value, 
                    sum( detail.ItemBasicValue) as BasicValue, 
                    sum(detail.ItemPostedCost*detail.GoodQuantity) as Cost,
                    sum(  detail.ItemRealisationValue) as Realisation,
                    sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) as Margin,
         
                    case when sum((detail.ItemPostedCost*detail.GoodQuantity)) =0 then 0 else 
                    case when max(detail.ItemPostedCost)<>0 then round  ((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ (sum((detail.ItemPostedCost*detail.GoodQuantity)))*100,2  ) else 100 end end as MarginPercentCost,
                 case when sum(detail.ItemNetValue)=0 then 0 else  round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/(sum(detail.ItemNetValue))*100,2) end as MarginPercentSale,
                    sum(detail.ItemNetWeight) as ItemNetWeight,
               (sum(detail.ItemBasicValue) - sum(detail.ItemMinus)) as BasicAfterDisc
              from
                TMMHead head,TMMDetail detail,MItem item,MItemGroup itemgroup,MBIZTransactionType biztype,MBIZTransactionClass bizclass,morganizationunit Ou
          where 1=1
          and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
          and  biztype.biztransactionclassid=bizclass.biztransactionclassid
          and  head.DocumentId=detail.DocumentId
          and  detail.ItemId=item.ItemId
and head.status in (0,1)
          AND OU.OUID=HEAD.OUID 
          and  item.ItemGroupId=itemgroup.ItemGroupId
";

                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, CriteriaDTO, LoginDTO);
                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    mainsql += @"group by itemgroup.itemgroupId, itemgroup.itemgroupCode ,  itemgroup.itemgroupName,OU.organizationunitcode,OU.organizationunitname,OU.organizationunitshortname 
";
                    mainsql += SummaryOrderByConditionSqlNew(Type, 0, orderbyfield, ordertype);
                }
                else if (Type == 8)
                {
                    // Type 8 cannot run without an areatype. A missing value keeps the initial -1
                    // and raises UNIB0131.
                    if (areatype == -1)
                    {
                        throw new NotFoundException(ExceptionMessages.UNIB0131);
                    }
                    // Only areatype 0 (Country) and 1 (City) have queries. Any other supplied
                    // value raises UNIB0132 in the else branch.
                    if (areatype == 0 || areatype == 1)
                    {
                        if (areatype == 0)
                        {
                            // Country grouping reaches the country through the document's party
                            // branch and an MAddress row whose ObjectTypeId is -1899999839.
                            // Because this is a plain join, a party branch with two such addresses
                            // contributes each of its lines twice, once per address. A branch with
                            // no such address contributes nothing.
                            mainsql = @"Select 
                   'Country' as Type,
                    country.countryId  as Id,
                    country.countryCode  as Code,
                    country.countryName  as Name,
                    sum(case when detail.SlNo=1 then 1 else 0 end )  as NumberOfOrder,
                    sum(case when bizclass.biztransactionclassid=-1799999909 then 0 else  detail.GoodQuantity end)  as Quantity,
                    sum( detail.ItemNetValue) as Value, 
                    sum( detail.ItemBasicValue) as BasicValue, 
                    sum(detail.ItemPostedCost*detail.GoodQuantity) as Cost,
                    sum(  detail.ItemRealisationValue) as Realisation,
                    sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) as Margin,
          
                    case when sum((detail.ItemPostedCost*detail.GoodQuantity)) =0 then 0 else 
                    case when max(detail.ItemPostedCost)<>0 then round  ((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ (sum((detail.ItemPostedCost*detail.GoodQuantity)))*100,2  ) else 100 end end as MarginPercentCost,
                 case when sum(detail.ItemNetValue)=0 then 0 else  round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/(sum(detail.ItemNetValue))*100,2) end as MarginPercentSale,
               (sum(detail.ItemBasicValue) - sum(detail.ItemMinus)) as BasicAfterDisc
              from
                TMMHead head,TMMDetail detail,MPartyBranch partybranch,MAddress address,MCountry country,MBIZTransactionType biztype,MBIZTransactionClass bizclass
          where 1=1
           and  head.DocumentId=detail.DocumentId
          and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
          and  biztype.biztransactionclassid=bizclass.biztransactionclassid
          and  head.PartyBranchId=partybranch.PartyBranchId
and head.status in (0,1)
          and  address.ObjectTypeId=-1899999839
          and  partybranch.partybranchId=address.ObjectId
          and  address.CountryId=country.CountryId
";
                            mainsql = ApplyMarginCriteriaSQLNEW(mainsql, CriteriaDTO, LoginDTO);
                            mainsql = ApplyMarginCriteriaSQLNEW(mainsql, LoginDTO.UserCriteriaDTO, LoginDTO);
                            mainsql += @"group by country.countryId, country.countryCode ,  country.countryName 
";
                            // areatype is passed through here, unlike the other Types, so the
                            // ordering helper can tell the Country and City variants apart.
                            mainsql += SummaryOrderByConditionSqlNew(Type, areatype, orderbyfield, ordertype);
                        }
                        else if (areatype == 1)
                        {
                            // City grouping uses the same address path as Country but joins
                            // address.CityId to MCity. The same rule applies: each matching
                            // address of a party branch multiplies that branch's lines in the
                            // sums.
                            mainsql = @"Select 
                   'City' as Type,
                    city.cityId  as Id,
                    city.cityCode  as Code,
                    city.cityName  as Name,
                    sum(case when detail.SlNo=1 then 1 else 0 end )  as NumberOfOrder,
                    sum(case when bizclass.biztransactionclassid=-1799999909 then 0 else  detail.GoodQuantity end)  as Quantity,
                    sum( detail.ItemNetValue) as Value, 
                    sum( detail.ItemBasicValue) as BasicValue, 
                    sum(detail.ItemPostedCost*detail.GoodQuantity) as Cost,
                    sum(  detail.ItemRealisationValue) as Realisation,
                    sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) as Margin,
         
                    case when sum((detail.ItemPostedCost*detail.GoodQuantity)) =0 then 0 else 
                    case when max(detail.ItemPostedCost)<>0 then round  ((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ (sum((detail.ItemPostedCost*detail.GoodQuantity)))*100,2  ) else 100 end end as MarginPercentCost,
                 case when sum(detail.ItemNetValue)=0 then 0 else  round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/(sum(detail.ItemNetValue))*100,2) end as MarginPercentSale,
               (sum(detail.ItemBasicValue) - sum(detail.ItemMinus)) as BasicAfterDisc
              from
                TMMHead head,TMMDetail detail,MPartyBranch partybranch,MAddress address,MCity city,MBIZTransactionType biztype,MBIZTransactionClass bizclass
          where 1=1
           and  head.DocumentId=detail.DocumentId
          and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
          and  biztype.biztransactionclassid=bizclass.biztransactionclassid
          and  head.PartyBranchId=partybranch.PartyBranchId
and head.status in (0,1)
          and  address.ObjectTypeId=-1899999839
          and  partybranch.partybranchId=address.ObjectId
          and  address.CityId=city.CityId
";
                            mainsql = ApplyMarginCriteriaSQLNEW(mainsql, CriteriaDTO, LoginDTO);
                            mainsql = ApplyMarginCriteriaSQLNEW(mainsql, LoginDTO.UserCriteriaDTO, LoginDTO);
                            mainsql += @"group by city.cityId, city.cityCode ,  city.cityName 
";
                            mainsql += SummaryOrderByConditionSqlNew(Type, areatype, orderbyfield, ordertype);
                        }
                    }
                    else
                    {
                        // Reached when areatype is neither -1, 0 nor 1, for example 2.
                        throw new NotFoundException(ExceptionMessages.UNIB0132);
                    }
                }
                else if (Type == 9)
                {
                    // Type 9 groups by the SKU on each detail line. AvgRate and AvgCost are
                    // averaged per detail row rather than weighted by quantity: two lines costing
                    // 100 and 300 give an AvgCost of 200. ItemNetValue repeats the Value sum, but
                    // only Value is rescaled after the query, so the two can differ in the
                    // returned rows.
                    mainsql = @"Select 
                     'SKU' as Type,
                      sku.skuId  as Id,
                      sku.skuCode  as Code,
                      sku.skuName  as Name,
                      sum(case when detail.SlNo=1 then 1 else 0 end )  as NumberOfOrder,
                      sum(case when bizclass.biztransactionclassid=-1799999909 then 0 else  detail.GoodQuantity end)  as Quantity,
                      sum( detail.ItemNetValue) as Value, 
                      sum( detail.ItemBasicValue) as BasicValue, 
                      sum(detail.ItemPostedCost*detail.GoodQuantity) as Cost,
                      sum(  detail.ItemRealisationValue) as Realisation,
                      sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) as Margin,
            
                      case when sum((detail.ItemPostedCost*detail.GoodQuantity)) =0 then 0 else 
                         case when max(detail.ItemPostedCost)<>0 then round  ((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ (sum((detail.ItemPostedCost*detail.GoodQuantity)))*100,2  ) else 100 end end as MarginPercentCost,
                      case when sum(detail.ItemNetValue)=0 then 0 else  round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/(sum(detail.ItemNetValue))*100,2) end as MarginPercentSale,
               (sum(detail.ItemBasicValue) - sum(detail.ItemMinus)) as BasicAfterDisc,

                      avg((detail.Rate)) as AvgRate, 
                      avg((detail.ItemPostedCost*detail.GoodQuantity)) as AvgCost, 
                      sum( detail.ItemBasicValue) as ItemBasicValue, 
                      sum( detail.ItemMinus) as ItemMinus, 
                      sum( detail.ItemPlus) as ItemPlus, 
                      sum( detail.ItemMotherMinus) as ItemOtherMinus, 
                      sum( detail.ItemMotherPlus) as ItemOtherPlus, 
                      sum( detail.ItemNetValue) as ItemNetValue 

                from
                  TMMHead head,TMMDetail detail,MItem item,MSKU sku,MBIZTransactionType biztype,MBIZTransactionClass bizclass
            where 1=1
           and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
           and  biztype.biztransactionclassid=bizclass.biztransactionclassid
            and  head.DocumentId=detail.DocumentId
and head.status in (0,1)
            and  detail.ItemId=item.ItemId
            and  detail.SKUId=sku.skuId
";

                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, CriteriaDTO, LoginDTO);
                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    mainsql += @"group by sku.skuId, sku.skuCode ,  sku.skuName 
";
                    mainsql += SummaryOrderByConditionSqlNew(Type, 0, orderbyfield, ordertype);
                }
                else if (Type == 10)
                {
                    // Type 10 groups by the document's allocation through head.AllocationId,
                    // together with the organization unit columns. Code is taken from
                    // allocationShortName, not from a code column.
                    mainsql = @"Select 
                        'Allocation' as Type,
                         allocation.allocationId as Id,
                         allocation.allocationName as Name,
                        allocation.allocationShortName as Code,
                             OU.organizationunitcode as OUCode,
                  OU.organizationunitname as OUName,
                  OU.organizationunitshortname as OUShortName,
                     sum(case when detail.SlNo=1 then 1 else 0 end )  as NumberOfOrder,
                           sum(case when bizclass.biztransactionclassid=-1799999909 then 0 else  detail.GoodQuantity end)  as Quantity,
                        sum( detail.ItemNetValue) as Value, 
                        sum( detail.ItemBasicValue) as BasicValue, 
                        sum(detail.ItemPostedCost*detail.GoodQuantity) as Cost,
                        sum(  detail.ItemRealisationValue) as Realisation,
                        sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) as Margin,
              
                        case when sum((detail.ItemPostedCost*detail.GoodQuantity)) =0 then 0 else 
                    case when max(detail.ItemPostedCost)<>0 then round  ((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ (sum((detail.ItemPostedCost*detail.GoodQuantity)))*100,2  ) else 100 end end as MarginPercentCost,
                 case when sum(detail.ItemNetValue)=0 then 0 else  round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/(sum(detail.ItemNetValue))*100,2) end as MarginPercentSale,
               (sum(detail.ItemBasicValue) - sum(detail.ItemMinus)) as BasicAfterDisc
               from
               TMMHead head,TMMDetail detail,MItem item,MItemCategory category,MBIZTransactionType biztype,MBIZTransactionClass bizclass,MAllocation allocation,morganizationunit Ou
               where 1=1
               and head.BizTransactionTypeId=biztype.BizTransactionTypeId
               and  biztype.biztransactionclassid=bizclass.biztransactionclassid
               and  head.DocumentId=detail.DocumentId
               and  detail.ItemId=item.ItemId
               and  item.CategoryId=category.ITEMCATEGORYID
               AND OU.OUID=HEAD.OUID  
and head.status in (0,1)
               and  head.AllocationId=allocation.AllocationId
";

                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, CriteriaDTO, LoginDTO);
                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    mainsql += @"group by allocation.allocationId,allocation.allocationName,allocation.allocationShortName,OU.organizationunitcode,OU.organizationunitname,OU.organizationunitshortname 
";
                    mainsql += SummaryOrderByConditionSqlNew(Type, 0, orderbyfield, ordertype);
                }
                else if (Type == 11)
                {
                    // Type 11 groups by business transaction type and unit. The join to
                    // MItemCategory drops any line whose item has no matching category.
                    mainsql = @"Select 
                        'BIZTransactionType' as Type,
                         biztype.BIZTRANSACTIONTYPEID  as Id,
                         biztype.BIZTRANSACTIONTYPECODE  as Code,
                         biztype.BIZTRANSACTIONTYPENAME  as Name,
                          OU.organizationunitcode as OUCode,
                  OU.organizationunitname as OUName,
                  OU.organizationunitshortname as OUShortName,
                     sum(case when detail.SlNo=1 then 1 else 0 end )  as NumberOfOrder,
                         sum(case when bizclass.biztransactionclassid=-1799999909 then 0 else  detail.GoodQuantity end)  as Quantity,
                         sum( detail.ItemNetValue) as Value, 
                         sum( detail.ItemBasicValue) as BasicValue, 
                         sum(detail.ItemPostedCost*detail.GoodQuantity) as Cost,
                         sum(  detail.ItemRealisationValue) as Realisation,
                         sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) as Margin,
              
                         case when sum((detail.ItemPostedCost*detail.GoodQuantity)) =0 then 0 else 
                    case when max(detail.ItemPostedCost)<>0 then round  ((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ (sum((detail.ItemPostedCost*detail.GoodQuantity)))*100,2  ) else 100 end end as MarginPercentCost,
                 case when sum(detail.ItemNetValue)=0 then 0 else  round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/(sum(detail.ItemNetValue))*100,2) end as MarginPercentSale,
                  (sum(detail.ItemBasicValue) - sum(detail.ItemMinus)) as BasicAfterDisc
                from
                TMMHead head,TMMDetail detail,MItem item,MItemCategory category,MBIZTransactionType biztype,MBIZTransactionClass bizclass,morganizationunit Ou
                where 1=1
                and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
                and  biztype.biztransactionclassid=bizclass.biztransactionclassid
                and  head.DocumentId=detail.DocumentId
                and  detail.ItemId=item.ItemId
and head.status in (0,1)
                AND OU.OUID=HEAD.OUID  
                and  item.CategoryId=category.itemCategoryId
";

                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, CriteriaDTO, LoginDTO);
                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    mainsql += @"group by biztype.BIZTRANSACTIONTYPEID,biztype.BIZTRANSACTIONTYPECODE,biztype.BIZTRANSACTIONTYPENAME,OU.organizationunitcode,OU.organizationunitname,OU.organizationunitshortname 
";
                    mainsql += SummaryOrderByConditionSqlNew(Type, 0, orderbyfield, ordertype);
                }
                else if (Type == 12)
                {

                    // Type 12 groups by the account on each detail line (detail.AccountId), so
                    // lines of one document can fall under different accounts. Organization unit
                    // columns split the rows further.
                    mainsql = @"Select 
                        'Account' as Type,
                         account.accountId  as Id,
                         account.accountCode  as Code,
                         account.accountName  as Name,
                         OU.organizationunitcode as OUCode,
                         OU.organizationunitname as OUName,
                         OU.organizationunitshortname as OUShortName,
                         sum(case when detail.SlNo=1 then 1 else 0 end )  as NumberOfOrder,
                         sum(case when bizclass.biztransactionclassid=-1799999909 then 0 else  detail.GoodQuantity end)  as Quantity,
                         sum( detail.ItemNetValue) as Value, 
                         sum( detail.ItemBasicValue) as BasicValue, 
                         sum(detail.ItemPostedCost*detail.GoodQuantity) as Cost,
                         sum(  detail.ItemRealisationValue) as Realisation,
                         sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) as Margin,
              
                         case when sum((detail.ItemPostedCost*detail.GoodQuantity)) =0 then 0 else 
                            case when max(detail.ItemPostedCost)<>0 then round  ((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ (sum((detail.ItemPostedCost*detail.GoodQuantity)))*100,2  ) else 100 end end as MarginPercentCost,
                         case when sum(detail.ItemNetValue)=0 then 0 else  round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/(sum(detail.ItemNetValue))*100,2) end as MarginPercentSale,
                     (sum(detail.ItemBasicValue) - sum(detail.ItemMinus)) as BasicAfterDisc
                   from
                     TMMHead head,TMMDetail detail,MAccount account,MBIZTransactionType biztype,MBIZTransactionClass bizclass,morganizationunit Ou,mitem item
               where 1=1
              and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
              and  biztype.biztransactionclassid=bizclass.biztransactionclassid
              and detail.itemid=item.itemid
               and  head.DocumentId=detail.DocumentId
               AND OU.OUID=HEAD.OUID  
and head.status in (0,1)
               and  detail.AccountId=account.accountId
";

                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, CriteriaDTO, LoginDTO);
                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    mainsql += @"group by account.accountId, account.accountCode ,account.accountName,OU.organizationunitcode,OU.organizationunitname,OU.organizationunitshortname 
";
                    mainsql += SummaryOrderByConditionSqlNew(Type, 0, orderbyfield, ordertype);
                }
                else if (Type == 13)
                {
                    // Type 13 groups by the vendor party taken from item.EWVENDORID, together with
                    // the unit and item subcategory. The GROUP BY also includes the subcategory
                    // id, so two subcategories that share a code and name still yield separate
                    // rows.
                    mainsql = @"Select 
                        'Vendor' as Type,
                         party.partyid  as Id,
                         party.partycode  as Code,
                         party.partyName  as Name,
                          OU.organizationunitcode as OUCode,
                  OU.organizationunitname as OUName,
                  OU.organizationunitshortname as OUShortName,
         s.itemsubcategorycode as SubCategoryCode,
          s.itemsubcategoryname as SubCategoryName,
                     sum(case when detail.SlNo=1 then 1 else 0 end )  as NumberOfOrder,
                         sum(case when bizclass.biztransactionclassid=-1799999909 then 0 else  detail.GoodQuantity end)  as Quantity,
                         sum( detail.ItemNetValue) as Value, 
                         sum( detail.ItemBasicValue) as BasicValue, 
                         sum(detail.ItemPostedCost*detail.GoodQuantity) as Cost,
                         sum(  detail.ItemRealisationValue) as Realisation,
                         sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) as Margin,
              
                         case when sum((detail.ItemPostedCost*detail.GoodQuantity)) =0 then 0 else 
                    case when max(detail.ItemPostedCost)<>0 then round  ((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ (sum((detail.ItemPostedCost*detail.GoodQuantity)))*100,2  ) else 100 end end as MarginPercentCost,
                 case when sum(detail.ItemNetValue)=0 then 0 else  round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/(sum(detail.ItemNetValue))*100,2) end as MarginPercentSale,
               (sum(detail.ItemBasicValue) - sum(detail.ItemMinus)) as BasicAfterDisc
                   from
                     TMMHead head,TMMDetail detail,mparty party,MBIZTransactionType biztype,MBIZTransactionClass bizclass,morganizationunit Ou,mitem item,mitemsubcategory s
               where 1=1
              and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
              and  biztype.biztransactionclassid=bizclass.biztransactionclassid
               and  head.DocumentId=detail.DocumentId
               AND OU.OUID=HEAD.OUID  
               and  detail.itemid=item.itemid
               and  item.EWVENDORID=party.PARTYID
and head.status in (0,1)
               and item.SUBCATEGORYID=s.itemSUBCATEGORYID
";

                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, CriteriaDTO, LoginDTO);
                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    mainsql += @"group by party.partyid, party.partycode ,party.partyName,OU.organizationunitcode,OU.organizationunitname,OU.organizationunitshortname,s.itemsubcategorycode,s.itemsubcategoryname,s.itemsubcategoryid 
";
                    mainsql += SummaryOrderByConditionSqlNew(Type, 0, orderbyfield, ordertype);
                }
                else if (Type == 14)
                {
                    // Type 14 groups by incharge employee, vehicle, transaction class and line
                    // unit of measure, and returns only Quantity, Value and Realisation. Lines
                    // whose class id is in the listed set are negated: a quantity of 5 becomes -5.
                    // Quantity and Value are 0 for class -1799999909, whereas Realisation is only
                    // negated for the listed set and never set to 0.
                    mainsql = @"Select 
          'SalesPerson' as Type,
          emp.employeeid  as Id,
          emp.employeeCode  as Code,
          emp.employeeName  as Name,
          v.VEHICLENUMBER as VehicleNumber,
          uom.uomCode  as UomCode,
          0 as BIZTClassIsRequired ,
          bizclass.BIZTRANSACTIONCLASSCODE as BIZTransactionClassCode,
          bizclass.BIZTRANSACTIONCLASSNAME as BIZTransactionClassName,
         sum(case when bizclass.biztransactionclassid= -1799999909 then 0
           else case  when  bizclass.biztransactionclassid  in(-1799999903,-1799999922,-1399999909)  then detail.GoodQuantity * -1  
           else  detail.GoodQuantity end end) as Quantity,
         sum(case when bizclass.biztransactionclassid=-1799999909 then 0
            else case  when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemNetValue * -1  
            else  detail.ItemNetValue end end)  as Value,
        
          sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1  
             else  detail.ItemRealisationValue end)   as Realisation
        
          from
          TMMHead head,TMMDetail detail,MItem item,MBIZTransactionType biztype,MBIZTransactionClass bizclass,MEmployee emp,MUOM uom,MVEHICLE v
               where 1=1
         and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
         and  biztype.biztransactionclassid=bizclass.biztransactionclassid
         and  head.DocumentId=detail.DocumentId
         and  detail.ItemId=item.ItemId
         and   detail.TransactionUOMId =uom.uomId
         and   head.InchargeId =emp.employeeid
and head.status in (0,1)
         and head.VEHICLEID =v.VEHICLEID
";
                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, CriteriaDTO, LoginDTO);
                    mainsql = ApplyMarginCriteriaSQLNEW(mainsql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Type 14 appends no ORDER BY clause, so orderbyfield and ordertype have no
                    // effect on it.
                    mainsql += @"group by emp.employeeid, emp.employeeCode, emp.employeeName,v.VEHICLENUMBER,bizclass.BIZTRANSACTIONCLASSCODE,bizclass.BIZTRANSACTIONCLASSNAME,uom.uomCode 
";
                }
                else
                {
                    // Any Type outside 0 to 14 raises UNIB0133 before any query is built or run.
                    throw new NotFoundException(ExceptionMessages.UNIB0133);
                }
                string sqlCount;
                // The totals query depends only on whether Type is 0. Every other Type, including
                // those grouped by period or area, shares one totals query. That query joins
                // party, party branch, address and unit-of-measure tables, so its rows need not
                // match the rows that the grouped query counted.
                if (Type != 0)
                {
                    // In the totals, MarginPercentCost is guarded against a zero cost sum the same
                    // way the per-row columns are. MarginPercentSale divides by the sum of net
                    // values with each zero line counted as 1. Worked example: two lines with net
                    // 0 and 500 give a denominator of 1 + 500 = 501.
                    sqlCount = @"Select 
                     sum( detail.ItemNetValue) as FinalNetValue, 
                     sum( detail.ItemBasicValue) as FinalBasicValue, 
                     sum(detail.ItemPostedCost*detail.GoodQuantity) as FinalCost,
                     sum(  detail.ItemRealisationValue) as FinalRealisation,
                     sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) as FinalMargin,
                     case when sum((detail.ItemPostedCost*detail.GoodQuantity)) =0 then 0 else case when max(detail.ItemPostedCost)<>0 then round  ((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ sum((detail.ItemPostedCost*detail.GoodQuantity))*100,2  ) else 100 end end as FinalMarginPercentCost,
                     round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/sum( case when detail.ItemNetValue=0 then 1 else  detail.ItemNetValue end)*100,2) as FinalMarginPercentSale
                 from
                  TMMHead head,TMMDetail detail,MItem item,MBIZTransactionType biztype,MBIZTransactionClass bizclass,MPartyBranch partybranch,MAddress address,MParty party,MUOM uom
            where 1=1
            and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
            and  biztype.BizTransactionClassId=bizclass.BizTransactionClassId
             and  head.DocumentId=detail.DocumentId
             and   head.PartyId=party.PartyId 
             and   detail.TransactionUOMId =uom.uomId
             and  detail.ItemId=item.ItemId
            and  head.PartyBranchId=partybranch.PartyBranchId
and head.status in (0,1)
            and  address.ObjectTypeId=-1899999839
            and  partybranch.partybranchId=address.ObjectId
";
                    // The same two criteria passes are applied to the totals query, so the totals
                    // follow the filters the grouped rows use. The totals query has no GROUP BY,
                    // and it returns a single row.
                    sqlCount = ApplyMarginCriteriaSQLNEW(sqlCount, CriteriaDTO, LoginDTO);
                    sqlCount = ApplyMarginCriteriaSQLNEW(sqlCount, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                else
                {
                    // The Type 0 totals query joins MItemOU on both item and unit, as the Type 0
                    // main query does. It returns no percentage columns, so it yields none of the
                    // two percentage totals.
                    sqlCount = @"Select
                    sum( detail.ItemNetValue) as FinalNetValue,
                    sum( detail.ItemBasicValue) as FinalBasicValue,
                    sum(detail.ItemPostedCost*detail.GoodQuantity) as FinalCost, 
                    sum(  detail.ItemRealisationValue) as FinalRealisation, 
                    sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) as FinalMargin 
           
                from 
                 TMMHead head,TMMDetail detail,MItem item,MBIZTransactionType biztype,MBIZTransactionClass bizclass,MPartyBranch partybranch,MAddress address,MItemOU itemou 
           where 1=1 
           and  head.BizTransactionTypeId=biztype.BizTransactionTypeId 
           and  biztype.biztransactionclassid=bizclass.biztransactionclassid 
            and  head.DocumentId=detail.DocumentId 
           and detail.ItemId=itemou.ItemId
           and head.ouid=itemou.ouid
           and  detail.ItemId=item.ItemId 
and head.status in (0,1)
           and  head.PartyBranchId=partybranch.PartyBranchId 
           and  address.ObjectTypeId=-1899999839 
           and  partybranch.PartyBranchId=address.ObjectId
";
                    // The totals query is filtered by the same criteria as the Type 0 grouped
                    // query.
                    sqlCount = ApplyMarginCriteriaSQLNEW(sqlCount, CriteriaDTO, LoginDTO);
                    sqlCount = ApplyMarginCriteriaSQLNEW(sqlCount, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                // When Count is true, neither query is executed and the method returns the text
                // "0". Only the non-count path reaches the database.
                if (!Count)
                {
                    // The grouped query runs with the caller's FirstNumber and MaxResult, so
                    // mresult holds one page of groups. The totals query receives -1 for both
                    // paging arguments.
                    IList<MarginSummaryReportNewDTD> mresult = GenericDAL.ExceuteSelectQuery<MarginSummaryReportNewDTD>(mainsql, LoginDTO, FirstNumber, MaxResult);
                    IList<MarginSummaryReportNewDTD> mtotal = GenericDAL.ExceuteSelectQuery<MarginSummaryReportNewDTD>(sqlCount, LoginDTO, -1, -1);
                    // The single totals row is copied onto every row of the page, so each returned
                    // row carries the report-wide Final values. If the totals query returns no
                    // row, these fields are left as they are.
                    for (int R = 0; R < mresult.Count; R++)
                    {
                        if (mtotal.Count > 0)
                        {
                            mresult[R].FinalNetValue = mtotal[0].FinalNetValue;
                            mresult[R].FinalBasicValue = mtotal[0].FinalBasicValue;
                            mresult[R].FinalCost = mtotal[0].FinalCost;
                            mresult[R].FinalRealisation = mtotal[0].FinalRealisation;
                            mresult[R].FinalMargin = mtotal[0].FinalMargin;
                            mresult[R].FinalMarginPercentCost = mtotal[0].FinalMarginPercentCost;
                            mresult[R].FinalMarginPercentSale = mtotal[0].FinalMarginPercentSale;
                        }
                    }
                    // Only Value, Cost, Realisation and Margin are rescaled with convFactor. The
                    // Final totals, BasicValue, Quantity and the percentage columns are returned
                    // as the queries produced them. Each value passes through double and back to
                    // decimal, so any precision beyond what a double holds is not kept.
                    for (int i = 0; i < mresult.Count; i++)
                    {
                        mresult[i].Value = Convert.ToDecimal(CFDAl.ChangeNumberFormatDouble(convFactor, Convert.ToDouble(mresult[i].Value)));
                        mresult[i].Cost = Convert.ToDecimal(CFDAl.ChangeNumberFormatDouble(convFactor, Convert.ToDouble(mresult[i].Cost)));
                        mresult[i].Realisation = Convert.ToDecimal(CFDAl.ChangeNumberFormatDouble(convFactor, Convert.ToDouble(mresult[i].Realisation)));
                        mresult[i].Margin = Convert.ToDecimal(CFDAl.ChangeNumberFormatDouble(convFactor, Convert.ToDouble(mresult[i].Margin)));
                    }
                    // The page, with totals attached and money columns rescaled, is passed to
                    // SerializeJosn, and that string is the method's result.
                    return CFDAl.SerializeJosn(mresult);
                }
                else
                {
                    return (0.ToString());
                }
            }

            catch (Exception Ex)
            {
                // Any exception from parsing, validation, database access or serialization is
                // thrown again to the caller.
                throw Ex;
            }

            finally
            {
                // Both helper references are cleared here whether the method returns or throws.
                CFDAl = null;
                GenericDAL = null;
            }
        }

        #endregion

    }

}
