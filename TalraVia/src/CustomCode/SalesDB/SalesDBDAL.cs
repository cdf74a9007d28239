/*
 * Builds and runs two aggregate SQL queries over daily sales facts and returns their rows together
 * as one dashboard summary. One query groups the facts by the sub-periods of matching periods and
 * the other groups them by organization unit, and each ends with a grand-total row.
 * GetSalesDashboardDTO calls GetSalesDetails and then GetOULevelDetails. Each of those reads a
 * from-date, a to-date and a number-conversion choice out of the criteria, picks one of three
 * query openings, lets ApplyGetSalesSummary or ApplyGetOULevel add filters for the request
 * criteria and then for the user's own criteria, and appends a matching GROUP BY and total
 * section. The finished text and its placeholder values then go to ChangedByNamedParam before the
 * query runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Cfg;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.SalesDB;
using Evrenia.FrameworkDAL.DTO.NumberConversion;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.CustomCode.SalesDB
{
    /// <summary>
    /// Holds no fields; every method creates the helper objects it needs, so each call depends only
    /// on its own arguments.
    /// </summary>
    public class SalesDBDAL : ISalesDBDAL
    {
        /// <summary>
        /// Combines the period-level and OU-level results for one request, and both queries get the
        /// same criteria and login. GetSalesDetails runs first, so if it throws, the OU query is
        /// never run and the exception reaches the caller.
        /// </summary>
        public SalesSummaryDTO GetSalesDashboardDTO(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL iGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                List<SalesDetailDTO> SalesDetailList = new List<SalesDetailDTO>();
                List<OULevelDTO> OUDetailList = new List<OULevelDTO>();
                SalesSummaryDTO SalesSummaryDTO = new SalesSummaryDTO();
                SalesDetailList = GetSalesDetails(CriteriaDTO, LoginDTO);
                // A list is stored only when it has rows; otherwise the property keeps whatever
                // the SalesSummaryDTO constructor set. The total part of each query aggregates
                // without GROUP BY, so the SQL itself yields at least one total row even when no
                // sales match.
                if (SalesDetailList.Count != 0)
                {
                    SalesSummaryDTO.SalesDetailDTOs = SalesDetailList;
                }
                OUDetailList = GetOULevelDetails(CriteriaDTO, LoginDTO);
                if (OUDetailList.Count != 0)
                {
                    SalesSummaryDTO.OULevelDTOs = OUDetailList;
                }
                return SalesSummaryDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                iGenericFrameDAL = null;
                iCommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Returns one row per organization unit with sales in the requested dates, plus a row
        /// whose OuCode is 'Total'. The criteria decide the date range, the optional scaling of the
        /// *Short text columns and any extra filters.
        /// </summary>
        public List<OULevelDTO> GetOULevelDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL iGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL iCommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string sql = "";
                // LoginDTO must not be null: it is read here, again for UserCriteriaDTO and again
                // when the query runs, and a null reference throws at this line first.
                string locationId = System.Convert.ToString(LoginDTO.WorkOUId);
                // These stay empty when the criteria lack the matching field, and that empty text
                // is what the placeholder later receives.
                string FromDate = "";
                string ToDate = "";
                string NumberConversion = "";
                string Value = "";
                string AmountIn = "";
                // With null criteria the loops are skipped, both dates stay empty and the unscaled
                // query is used; only the user-level criteria can still add filters.
                if (CriteriaDTO != null)
                {
                    // When CriteriaDTO is given, each SectionCriteriaList and
                    // AttributesCriteriaList must be non-null, and so must each FieldName, or
                    // ToLower throws. If a field name appears more than once, the last match
                    // across all sections wins.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower()
                                == "fromdate".ToLower())
                            {
                                // FieldValue is read as a 64-bit epoch number, turned into a date
                                // by FromEpoch and written as year/month/day with four-digit year
                                // and two-digit month and day. A non-numeric value makes
                                // Convert.ToInt64 throw. The '/' in a .NET custom format is the
                                // current culture's date separator.
                                FromDate = System.Convert.ToDateTime(iCommonFunctionFrameDAL.
                                    FromEpoch(
                                    System.Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)
                                    )).ToString("yyyy/MM/dd");


                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower()
                                == "todate".ToLower())
                            {
                                // Formatted the same way as FromDate; only the date part survives,
                                // so any time of day in the epoch value is dropped.
                                ToDate = System.Convert.ToDateTime(iCommonFunctionFrameDAL.
                                    FromEpoch(
                                    System.Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)
                                    )).ToString("yyyy/MM/dd");



                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower()
                               == "numberconversion".ToLower())
                            {
                                // Kept as raw text because the exact text picks the query variant:
                                // empty, "0", or anything else.
                                NumberConversion = System.Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }

                        }
                    }
                }
                // Three cases follow. Empty text gives the unscaled query without calling
                // NumberConversion. "0" calls NumberConversion but still uses the unscaled text.
                // Any other value uses the scaled text, where :value and :amountin appear.
                if (NumberConversion != "")
                {
                    NumberConversionDTO NumberConversionDTO = new NumberConversionDTO();
                    // The returned Value is placed unquoted after a division in the scaled SQL,
                    // while AmountIn is placed inside quotes and appended to each short figure.
                    NumberConversionDTO = iCommonFunctionDAL.NumberConversion(NumberConversion);
                    Value = NumberConversionDTO.Value;
                    AmountIn = NumberConversionDTO.AmountIn;
                    // The "0" text has no :value or :amountin placeholders, so the Value and
                    // AmountIn just read have no effect on this query.
                    if (NumberConversion == "0")
                    {
                        // Opens a CTE that sums the fact rows per organization unit, joining each
                        // fsale row to its dimdate row and its unit. The text ends inside an open
                        // WHERE clause so that criteria can be appended. The date placeholders sit
                        // inside SQL quotes, so their values end up as string literals.
                        // GmPercentage is margin over the dbo.fnzerodiv result of sales, times
                        // 100, in decimal(8,2): a margin of 250 over a divisor of 1000 gives
                        // 25.00.
                        sql = @"with cte  as(
                select 
                a.organizationunitcode    as OuCode, 
                sum(c.salesvalue)      as SalesValue , 
                cast(round(sum(c.salesvalue),2) as varchar)  as SalesValueShort,
                sum(c.SalesRealisation)    as SalesRealisation, 
                cast(round(sum(c.SalesRealisation),2) as varchar)  as SalesRealisationShort,
                sum(c.salesquantity)       as SalesQuantity, 
                sum(c.cogs)            as Cogs, 
                cast(round(sum(c.cogs),2) as varchar)  as CogsShort,
                sum(c.grossmarginvalue)     as GrossMarginValue, 
                cast(round(sum(c.grossmarginvalue),2) as varchar) as GrossMarginValueShort,
                convert(decimal(8, 2),sum(c.grossmarginvalue) / dbo.fnzerodiv(sum(c.salesvalue ))*100.0) as GmPercentage,
                sum(c.numberofbills)    as NumberOfBills, 
                avg(c.numberofcustomers)   as  NumberOfCustomers, 
                avg(c.averagebillvalue)    as AverageBillValue, 
                sum(c.numberofcancelbills ) as NumberOfCancelBills, 
                avg(c.averagenooflineitems) as AverageNoOfLineItems, 
                min(c.minbillvalue) as MinBillValue, 
                max(c.maxbillvalue) as MaxBillValue, 
                sum(c.salesreturnvalue)       as SalesReturnValue , 
                cast(round(sum(c.salesreturnvalue),2) as varchar)  as SalesReturnValueShort,
                sum(c.salesreturnquantity)  as SalesReturnQuantity  , 
                sum(c.netsalesvalue)       as NetSaleValue , 
                cast(round(sum(c.netsalesvalue),2) as varchar)  as NetSalesValueShort,
                sum(c.netsalesquantity)     as NetSalesQuantity  , 
                sum(c.netcogs)         as NetCogs
            from
                morganizationunit a,
                fsale c,
                dimdate d
            where 
                c.dateid  = d.datekey
                and c.ouid = a.ouid
                and d.date >= ':fromdate' 
                and d.date <= ':todate'  
";
                    }



                    else
                    {
                        // Same shape as the unscaled text, except that each *Short column divides
                        // its sum by :value, rounds to two places, casts to varchar, rounds and
                        // casts again, and appends the :amountin text. A sum of 123456.78 with a
                        // Value of 1000 gives 123.45678, shown as 123.46 followed by the AmountIn
                        // text. The raw sum columns stay unscaled.
                        sql = @"with cte  as(
            select 
            a.organizationunitcode    as OuCode, 
            sum(c.salesvalue)      as SalesValue , 
                Cast(Round(cast(round(sum(c.salesvalue)/:value,2) as varchar),2) as varchar) +':amountin'  as SalesValueShort, 
            sum(c.SalesRealisation)    as SalesRealisation, 
                Cast(Round(cast(round(sum(c.SalesRealisation)/:value,2) as varchar),2) as varchar) +':amountin'  as SalesRealisationShort,
            sum(c.salesquantity)       as SalesQuantity, 
            sum(c.cogs)            as Cogs, 
            Cast(Round(cast(round(sum(c.cogs)/:value,2) as varchar),2) as varchar) +':amountin'  as CogsShort,
            sum(c.grossmarginvalue)     as GrossMarginValue, 
            Cast(Round(cast(round(sum(c.grossmarginvalue)/:value,2) as varchar),2) as varchar) +':amountin'  as GrossMarginValueShort,
            convert(decimal(8, 2),sum(c.grossmarginvalue) / dbo.fnzerodiv(sum(c.salesvalue ))*100.0) as GmPercentage,
            sum(c.numberofbills)    as NumberOfBills, 
            avg(c.numberofcustomers)   as  NumberOfCustomers, 
            avg(c.averagebillvalue)    as AverageBillValue, 
            sum(c.numberofcancelbills ) as NumberOfCancelBills, 
            avg(c.averagenooflineitems) as AverageNoOfLineItems, 
                min(c.minbillvalue) as MinBillValue, 
            max(c.maxbillvalue) as MaxBillValue, 
            sum(c.salesreturnvalue)       as SalesReturnValue , 
            Cast(Round(cast(round(sum(c.salesreturnvalue)/:value,2) as varchar),2) as varchar) +':amountin'  as SalesReturnValueShort,
            sum(c.salesreturnquantity)  as SalesReturnQuantity  , 
            sum(c.netsalesvalue)       as NetSaleValue , 
                Cast(Round(cast(round(sum(c.netsalesvalue)/:value,2) as varchar),2) as varchar) +':amountin'  as NetSalesValueShort,
            sum(c.netsalesquantity)     as NetSalesQuantity  , 
                sum(c.netcogs)         as NetCogs
            from
                morganizationunit a,
                fsale c,
                dimdate d
            where 
                c.dateid  = d.datekey
            and c.ouid = a.ouid
            and d.date >= ':fromdate' 
            and d.date <= ':todate'  
";
                    }
                }
                else
                {
                    // Word for word the same as the "0" opening, so an edit to one should be made
                    // to the other.
                    sql = @"with cte  as(
                select 
                a.organizationunitcode    as OuCode, 
                sum(c.salesvalue)      as SalesValue , 
                cast(round(sum(c.salesvalue),2) as varchar)  as SalesValueShort,
                sum(c.SalesRealisation)    as SalesRealisation, 
                cast(round(sum(c.SalesRealisation),2) as varchar)  as SalesRealisationShort,
                sum(c.salesquantity)       as SalesQuantity, 
                sum(c.cogs)            as Cogs, 
                cast(round(sum(c.cogs),2) as varchar)  as CogsShort,
                sum(c.grossmarginvalue)     as GrossMarginValue, 
                cast(round(sum(c.grossmarginvalue),2) as varchar) as GrossMarginValueShort,
                convert(decimal(8, 2),sum(c.grossmarginvalue) / dbo.fnzerodiv(sum(c.salesvalue ))*100.0) as GmPercentage,
                sum(c.numberofbills)    as NumberOfBills, 
                avg(c.numberofcustomers)   as  NumberOfCustomers, 
                avg(c.averagebillvalue)    as AverageBillValue, 
                sum(c.numberofcancelbills ) as NumberOfCancelBills, 
                avg(c.averagenooflineitems) as AverageNoOfLineItems, 
                min(c.minbillvalue) as MinBillValue, 
                max(c.maxbillvalue) as MaxBillValue, 
                sum(c.salesreturnvalue)       as SalesReturnValue , 
                cast(round(sum(c.salesreturnvalue),2) as varchar)  as SalesReturnValueShort,
                sum(c.salesreturnquantity)  as SalesReturnQuantity  , 
                sum(c.netsalesvalue)       as NetSaleValue , 
                cast(round(sum(c.netsalesvalue),2) as varchar)  as NetSalesValueShort,
                sum(c.netsalesquantity)     as NetSalesQuantity  , 
                sum(c.netcogs)         as NetCogs
            from
                morganizationunit a,
                fsale c,
                dimdate d
            where 
                c.dateid  = d.datekey
                and c.ouid = a.ouid
                and d.date >= ':fromdate' 
                and d.date <= ':todate'  
";
                }
                // The request criteria must be applied after the opening text and before the GROUP
                // BY text is appended. The opening ends mid-WHERE and the closing starts with
                // GROUP BY and the CTE's closing parenthesis, so whatever is added lands between
                // them.
                sql = ApplyGetOULevel(sql, CriteriaDTO, LoginDTO);
                // The login's own criteria are applied as a second pass over the already filtered
                // text; a null UserCriteriaDTO leaves it unchanged.
                sql = ApplyGetOULevel(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // The closing is chosen by the same test as the opening so that the per-unit rows
                // and the Total row scale their short figures the same way.
                if (NumberConversion != "")
                {
                    if (NumberConversion != "0")
                    {
                        // Closes the CTE grouped by unit code, then adds a 'Total' row with UNION
                        // ALL; its columns match the CTE select by position and take their names
                        // from it. The Total row sums sums, takes min and max of extremes,
                        // averages the per-unit averages and sums the per-unit NumberOfCustomers
                        // averages. GmPercentage is recomputed from the totals: units with 100/400
                        // and 50/600 give 150/1000*100 = 15.00, not the mean of 25 and 8.33.
                        sql += @"group by
  a.organizationunitcode)
select
OuCode,SalesValue , SalesValueShort, SalesRealisation,SalesRealisationShort, SalesQuantity,
Cogs, CogsShort, GrossMarginValue,GrossMarginValueShort,GmPercentage,NumberOfBills, NumberOfCustomers, AverageBillValue, NumberOfCancelBills,
AverageNoOfLineItems,  MinBillValue,  MaxBillValue, SalesReturnValue ,SalesReturnValueShort, SalesReturnQuantity,NetSaleValue,NetSalesValueShort,
NetSalesQuantity  ,  NetCogs from cte
union all
select 'Total',
sum(SalesValue),
Cast(Round(cast(round(sum(SalesValue)/:value,2) as varchar),2) as varchar) +':amountin'  as SalesValueShort,
sum(SalesRealisation),
Cast(Round(cast(round(sum(SalesRealisation)/:value,2) as varchar),2) as varchar) +':amountin'  as SalesRealisationShort,
sum(SalesQuantity),
sum(Cogs),
Cast(Round(cast(round(sum(Cogs)/:value,2) as varchar),2) as varchar) +':amountin'  as CogsShort,
sum(GrossMarginValue),
Cast(Round(cast(round(sum(GrossMarginValue)/:value,2) as varchar),2) as varchar) +':amountin'  as GrossMarginValueShort,
convert(decimal(8, 2),sum(GrossMarginValue) / dbo.fnzerodiv(sum(SalesValue))*100.0) as GmPercentage,
sum(NumberOfBills),  sum(NumberOfCustomers)     ,    avg(AverageBillValue) ,    sum(NumberOfCancelBills ), 
avg(AverageNoOfLineItems) ,    min(MinBillValue) ,    max(MaxBillValue) ,     sum(SalesReturnValue), 
Cast(Round(cast(round(sum(SalesReturnValue)/:value,2) as varchar),2) as varchar) +':amountin'  as SalesReturnValueShort,
sum(SalesReturnQuantity)  ,    sum(NetSaleValue),
Cast(Round(cast(round(sum(NetSaleValue)/:value,2) as varchar),2) as varchar) +':amountin'  as NetSalesValueShort,
sum(NetSalesQuantity), sum(NetCogs) 
from cte
";
                    }
                    else if (NumberConversion == "0")
                    {
                        // Unscaled closing for the "0" case; the Total row's short columns are the
                        // rounded sums as text with no division or suffix.
                        sql += @"group by
  a.organizationunitcode)
select
OuCode,SalesValue , SalesValueShort, SalesRealisation,SalesRealisationShort, SalesQuantity,
Cogs, CogsShort, GrossMarginValue,GrossMarginValueShort,GmPercentage,NumberOfBills, NumberOfCustomers, AverageBillValue, NumberOfCancelBills,
AverageNoOfLineItems,  MinBillValue,  MaxBillValue, SalesReturnValue ,SalesReturnValueShort, SalesReturnQuantity,NetSaleValue,NetSalesValueShort,
NetSalesQuantity  ,  NetCogs from cte
union all
select 'Total',
sum(SalesValue),
cast(round(sum(SalesValue),2) as varchar) as SalesValueShort,
sum(SalesRealisation),
cast(round(sum(SalesRealisation),2) as varchar)  as SalesRealisationShort,
sum(SalesQuantity),
sum(Cogs),
cast(round(sum(Cogs),2) as varchar) as CogsShort,
sum(GrossMarginValue),
cast(round(sum(GrossMarginValue),2) as varchar)  as GrossMarginValueShort,
convert(decimal(8, 2),sum(GrossMarginValue) / dbo.fnzerodiv(sum(SalesValue))*100.0) as GmPercentage,
sum(NumberOfBills),  sum(NumberOfCustomers)     ,    avg(AverageBillValue) ,    sum(NumberOfCancelBills ), 
avg(AverageNoOfLineItems) ,    min(MinBillValue) ,    max(MaxBillValue) ,     sum(SalesReturnValue), 
cast(round(sum(SalesReturnValue),2) as varchar)  as SalesReturnValueShort,
sum(SalesReturnQuantity)  ,    sum(NetSaleValue),
cast(round(sum(NetSaleValue),2) as varchar)  as NetSalesValueShort,
sum(NetSalesQuantity), sum(NetCogs) 
from cte
";
                    }
                }
                else
                {
                    // Same text as the "0" closing, used when no number conversion was requested.
                    sql += @"group by
  a.organizationunitcode)
select
OuCode,SalesValue , SalesValueShort, SalesRealisation,SalesRealisationShort, SalesQuantity,
Cogs, CogsShort, GrossMarginValue,GrossMarginValueShort,GmPercentage,NumberOfBills, NumberOfCustomers, AverageBillValue, NumberOfCancelBills,
AverageNoOfLineItems,  MinBillValue,  MaxBillValue, SalesReturnValue ,SalesReturnValueShort, SalesReturnQuantity,NetSaleValue,NetSalesValueShort,
NetSalesQuantity  ,  NetCogs from cte
union all
select 'Total',
sum(SalesValue),
cast(round(sum(SalesValue),2) as varchar) as SalesValueShort,
sum(SalesRealisation),
cast(round(sum(SalesRealisation),2) as varchar)  as SalesRealisationShort,
sum(SalesQuantity),
sum(Cogs),
cast(round(sum(Cogs),2) as varchar) as CogsShort,
sum(GrossMarginValue),
cast(round(sum(GrossMarginValue),2) as varchar)  as GrossMarginValueShort,
convert(decimal(8, 2),sum(GrossMarginValue) / dbo.fnzerodiv(sum(SalesValue))*100.0) as GmPercentage,
sum(NumberOfBills),  sum(NumberOfCustomers)     ,    avg(AverageBillValue) ,    sum(NumberOfCancelBills ), 
avg(AverageNoOfLineItems) ,    min(MinBillValue) ,    max(MaxBillValue) ,     sum(SalesReturnValue), 
cast(round(sum(SalesReturnValue),2) as varchar)  as SalesReturnValueShort,
sum(SalesReturnQuantity)  ,    sum(NetSaleValue),
cast(round(sum(NetSaleValue),2) as varchar)  as NetSalesValueShort,
sum(NetSalesQuantity), sum(NetCogs) 
from cte
";
                }

                // Names and values are matched by position, so fromdate goes with FromDate, todate
                // with ToDate, value with Value and amountin with AmountIn; the two arrays must
                // stay aligned.
                string[] NamedParam = { "fromdate", "todate", "value", "amountin" };
                object[] Value_List = { FromDate, ToDate, Value, AmountIn };
                // All four pairs are passed even when the chosen text has no :value or :amountin
                // placeholders.
                sql = iCommonFunctionDAL.ChangedByNamedParam(sql, NamedParam, Value_List);

                // The result columns carry the SQL aliases into the typed query. This query has no
                // ORDER BY, so row order, including where the Total row falls, is left to the
                // database.
                return iGenericFrameDAL.ExceuteSelectQuery<OULevelDTO>(sql, LoginDTO, -1, -1, null);
            }
            catch (Exception ex)
            {
                // Any failure while parsing criteria, building the text or running the query
                // propagates to the caller.
                throw ex;
            }
            finally
            {
               
                iGenericFrameDAL = null;
                iCommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Returns one row per sub-period that overlaps the requested dates, with DetailType 1,
        /// plus a final row with DetailType 9 labelled 'Total'. The dates, scaling and filters come
        /// from the criteria as in GetOULevelDetails.
        /// </summary>
        public List<SalesDetailDTO> GetSalesDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL iGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL iCommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string sql = "";
                string locationId = System.Convert.ToString(LoginDTO.WorkOUId);
                string FromDate = "";
                string ToDate = "";
                string NumberConversion = "";
                string Value = "";
                string AmountIn = "";
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower()
                                == "fromdate".ToLower())
                            {
                                // Same epoch-to-text conversion as in GetOULevelDetails.
                                FromDate = System.Convert.ToDateTime(iCommonFunctionFrameDAL.
                                    FromEpoch(
                                    System.Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)
                                    )).ToString("yyyy/MM/dd"); ;


                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower()
                                == "todate".ToLower())
                            {
                                ToDate = System.Convert.ToDateTime(iCommonFunctionFrameDAL.
                                    FromEpoch(
                                    System.Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)
                                    )).ToString("yyyy/MM/dd");



                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower()
                               == "numberconversion".ToLower())
                            {
                                // Its exact text selects the query variant below, as in
                                // GetOULevelDetails.
                                NumberConversion = System.Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }

                        }
                    }
                }
                if (NumberConversion != "")
                {
                    NumberConversionDTO NumberConversionDTO = new NumberConversionDTO();
                    // As in the OU query, Value goes into the SQL as an unquoted divisor and
                    // AmountIn as quoted suffix text.
                    NumberConversionDTO = iCommonFunctionDAL.NumberConversion(NumberConversion);
                    Value = NumberConversionDTO.Value;
                    AmountIn = NumberConversionDTO.AmountIn;
                    // The "0" case again uses unscaled text, so the Value and AmountIn just read
                    // are not placed in it.
                    if (NumberConversion == "0")
                    {
                        // A period and its sub-period each qualify when they overlap the requested
                        // range: their start is on or before the to-date and their end on or after
                        // the from-date. A fact row counts only when its date lies in both the
                        // requested range and the sub-period's own range. A range covering the
                        // second half of one sub-period and the first half of the next gives two
                        // rows, each summing only the days inside both. Fact rows are tied to
                        // sub-periods only through the date.
                        sql = @"with cte  as(
                select 
                1 DetailType, 
                b.subperiodname         as Particulars,
                b.subperiodfromdate      as  FromDate,
                b.subperiodtodate        as ToDate,
                sum(c.salesvalue)       as SalesValue, 
                cast(round(sum(c.salesvalue),2) as varchar)  as SalesValueShort,
                sum(c.SalesRealisation)   as   SalesRealisation,
                cast(round(sum(c.SalesRealisation),2) as varchar)  as SalesRealisationShort,
                sum(c.salesquantity)       as  SalesQuantity,
                sum(c.cogs)            as Cogs,
                cast(round(sum(c.cogs),2) as varchar)  as CogsShort,
                sum(c.grossmarginvalue)      as GrossMarginValue,
                cast(round(sum(c.grossmarginvalue),2) as varchar)  as GrossMarginValueShort,
                convert(decimal(8, 2),sum(c.grossmarginvalue) / dbo.fnzerodiv(sum(c.salesvalue ))*100.0) as GmPercentage,
                sum(c.numberofbills)     as NumberoOfBills,
                sum(c.numberofcustomers)  as   NumberOfCustomers,
                avg(c.averagebillvalue)    as  AverageBillValue,
                sum(c.numberofcancelbills ) as NumberOfCancelBills,
                avg(c.averagenooflineitems) as AverageNoOfLineItems,
                min(c.minbillvalue) as MinBillValue,
                max(c.maxbillvalue) as MaxBillvalue,
                sum(c.salesreturnvalue)       as SalesReturnValue, 
                cast(round(sum(c.salesreturnvalue),2) as varchar) as SalesReturnValueShort,
                sum(c.salesreturnquantity)  as SalesReturnQuantity,  
                sum(c.netsalesvalue)      as NetSalesValue,
                cast(round(sum(c.netsalesvalue),2) as varchar)  as NetSalesValueShort,
                sum(c.netsalesquantity)    as NetSalesQuantity,  
                sum(c.netcogs)        as NetCogs 
                from 
                mgbperiod  a, 
                mgbperioddetail b,
                fsale c,
                dimdate d
                where
                a.gbperiodid  =b.gbperiodid
                and a.gbperiodfromdate <= ':todate'     
                and a.gbperiodtodate  >=  ':fromdate'      
                and b.subperiodfromdate <= ':todate'     
                and b.subperiodtodate  >=  ':fromdate'    
                and c.dateid  = d.datekey
                AND D.Date>= ':fromdate'      
                AND D.Date<= ':todate'     
                and d.date >= b.subperiodfromdate
                and d.date <= b.subperiodtodate 
";

                    }
                    else
                    {
                        // Scaled variant: each *Short column becomes the sum divided by :value,
                        // rounded to two places, with the :amountin text appended. The raw sums,
                        // quantities and GmPercentage are the same as in the unscaled text.
                        sql = @"with cte  as(
            select 
                1 DetailType, 
            b.subperiodname         as Particulars,
            b.subperiodfromdate      as  FromDate,
            b.subperiodtodate        as ToDate,
            sum(c.salesvalue)       as SalesValue, 
            Cast(Round(cast(round(sum(c.salesvalue)/:value,2) as varchar),2) as varchar) +':amountin'  as SalesValueShort,                  
            sum(c.SalesRealisation)   as   SalesRealisation,
            Cast(Round(cast(round(sum(c.SalesRealisation)/:value,2) as varchar),2) as varchar) +':amountin'  as SalesRealisationShort,
            sum(c.salesquantity)       as  SalesQuantity,
            sum(c.cogs)            as Cogs,
            Cast(Round(cast(round(sum(c.cogs)/:value,2) as varchar),2) as varchar) +':amountin'  as CogsShort,
            sum(c.grossmarginvalue)      as GrossMarginValue,
            Cast(Round(cast(round(sum(c.grossmarginvalue)/:value,2) as varchar),2) as varchar) +':amountin'  as GrossMarginValueShort,
            convert(decimal(8, 2),sum(c.grossmarginvalue) / dbo.fnzerodiv(sum(c.salesvalue ))*100.0) as GmPercentage,
            sum(c.numberofbills)     as NumberoOfBills,
            sum(c.numberofcustomers)  as   NumberOfCustomers,
            avg(c.averagebillvalue)    as  AverageBillValue,
            sum(c.numberofcancelbills ) as NumberOfCancelBills,
            avg(c.averagenooflineitems) as AverageNoOfLineItems,
            min(c.minbillvalue) as MinBillValue,
            max(c.maxbillvalue) as MaxBillvalue,

            sum(c.salesreturnvalue)       as SalesReturnValue, 
                Cast(Round(cast(round(sum(c.salesreturnvalue)/:value,2) as varchar),2) as varchar) +':amountin'  as SalesReturnValueShort,
            sum(c.salesreturnquantity)  as SalesReturnQuantity,  

            sum(c.netsalesvalue)      as NetSalesValue,
                Cast(Round(cast(round(sum(c.netsalesvalue)/:value,2) as varchar),2) as varchar) +':amountin'  as NetSalesValueShort,
            sum(c.netsalesquantity)    as NetSalesQuantity,  
            sum(c.netcogs)        as NetCogs 

            from 
            mgbperiod  a, 
            mgbperioddetail b,
                fsale c,
            dimdate d
            where
            a.gbperiodid  =b.gbperiodid 
            and a.gbperiodfromdate <= ':todate'     
            and a.gbperiodtodate  >=  ':fromdate'      
            and b.subperiodfromdate <= ':todate'     
            and b.subperiodtodate  >=  ':fromdate'    
            and c.dateid  = d.datekey
                  
            AND D.Date>= ':fromdate'     
            AND D.Date<= ':todate'    

            and d.date >= b.subperiodfromdate
            and d.date <= b.subperiodtodate 
";
                    }

                }
                else
                {

                    // Same text as the "0" opening, used when no number conversion was requested;
                    // keep the two in step.
                    sql = @"with cte  as(
                select 
                1 DetailType, 
                b.subperiodname         as Particulars,
                b.subperiodfromdate      as  FromDate,
                b.subperiodtodate        as ToDate,
                sum(c.salesvalue)       as SalesValue, 
                cast(round(sum(c.salesvalue),2) as varchar)  as SalesValueShort,
                sum(c.SalesRealisation)   as   SalesRealisation,
                cast(round(sum(c.SalesRealisation),2) as varchar)  as SalesRealisationShort,
                sum(c.salesquantity)       as  SalesQuantity,
                sum(c.cogs)            as Cogs,
                cast(round(sum(c.cogs),2) as varchar)  as CogsShort,
                sum(c.grossmarginvalue)      as GrossMarginValue,
                cast(round(sum(c.grossmarginvalue),2) as varchar)  as GrossMarginValueShort,
                convert(decimal(8, 2),sum(c.grossmarginvalue) / dbo.fnzerodiv(sum(c.salesvalue ))*100.0) as GmPercentage,
                sum(c.numberofbills)     as NumberoOfBills,
                sum(c.numberofcustomers)  as   NumberOfCustomers,
                avg(c.averagebillvalue)    as  AverageBillValue,
                sum(c.numberofcancelbills ) as NumberOfCancelBills,
                avg(c.averagenooflineitems) as AverageNoOfLineItems,
                min(c.minbillvalue) as MinBillValue,
                max(c.maxbillvalue) as MaxBillvalue,
                sum(c.salesreturnvalue)       as SalesReturnValue, 
                cast(round(sum(c.salesreturnvalue),2) as varchar) as SalesReturnValueShort,
                sum(c.salesreturnquantity)  as SalesReturnQuantity,  
                sum(c.netsalesvalue)      as NetSalesValue,
                cast(round(sum(c.netsalesvalue),2) as varchar)  as NetSalesValueShort,
                sum(c.netsalesquantity)    as NetSalesQuantity,  
                sum(c.netcogs)        as NetCogs 
                from 
                mgbperiod  a, 
                mgbperioddetail b,
                fsale c,
                dimdate d
                where
                a.gbperiodid  =b.gbperiodid
                and a.gbperiodfromdate <= ':todate'     
                and a.gbperiodtodate  >=  ':fromdate'      
                and b.subperiodfromdate <= ':todate'     
                and b.subperiodtodate  >=  ':fromdate'    
                and c.dateid  = d.datekey
                AND D.Date>= ':fromdate'      
                AND D.Date<= ':todate'     
                and d.date >= b.subperiodfromdate
                and d.date <= b.subperiodtodate 
";
                }
                // Applies the request criteria; both OUId and PeriodType may filter here, and the
                // text must still end inside the WHERE clause at this point.
                sql = ApplyGetSalesSummary(sql, CriteriaDTO, LoginDTO);
                // The login's user criteria add a second round of filters; a null value returns
                // the text unchanged.
                sql = ApplyGetSalesSummary(sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The same three-way test as the opening keeps the period rows and the Total row
                // scaled alike.
                if (NumberConversion != "")
                {
                    if (NumberConversion != "0")
                    {
                        // Groups by sub-period name and dates, so two sub-periods with the same
                        // name but different dates stay separate rows. The Total row has
                        // DetailType 9 and runs from the earliest FromDate to the latest ToDate.
                        // ORDER BY applies to the whole UNION ALL result, so period rows come
                        // first in date order and Total comes last.
                        sql += @"group by
 b.subperiodname,b.subperiodfromdate,b.subperiodtodate 
)
select
DetailType,
Particulars,FromDate, ToDate, SalesValue , SalesValueShort, SalesRealisation,SalesRealisationShort, SalesQuantity,
Cogs, CogsShort, GrossMarginValue,GrossMarginValueShort,GmPercentage,NumberoOfBills, NumberOfCustomers, AverageBillValue, NumberOfCancelBills,
AverageNoOfLineItems,  MinBillValue,  MaxBillValue, SalesReturnValue ,SalesReturnValueShort, SalesReturnQuantity,NetSalesValue,NetSalesValueShort,
NetSalesQuantity  ,  NetCogs   from cte
union all
select 9 detailtype,'Total',min(FromDate),max(ToDate), sum(SalesValue),
Cast(Round(cast(round(sum(SalesValue)/:value,2) as varchar),2) as varchar) +':amountin'  as SalesValueShort,
sum(salesrealisation),
Cast(Round(cast(round(sum(SalesRealisation)/:value,2) as varchar),2) as varchar) +':amountin'  as SalesRealisationShort,
sum(SalesQuantity),
sum(Cogs),
Cast(Round(cast(round(sum(Cogs)/:value,2) as varchar),2) as varchar) +':amountin'  as CogsShort,
sum(GrossMarginValue),
Cast(Round(cast(round(sum(GrossMarginValue)/:value,2) as varchar),2) as varchar) +':amountin'  as GrossMarginValueShort,
convert(decimal(8, 2),sum(GrossMarginValue) / dbo.fnzerodiv(sum(SalesValue ))*100.0) GmPercentage,
sum(NumberoOfBills),    sum(NumberOfCustomers)     ,    avg(AverageBillValue) ,    sum(NumberOfCancelBills ), 
avg(AverageNoOfLineItems) ,    min(MinBillValue) ,    max(MaxBillValue) ,     sum(SalesReturnValue), 
Cast(Round(cast(round(sum(SalesReturnValue)/:value,2) as varchar),2) as varchar) +':amountin'  as SalesReturnValueShort,
sum(SalesReturnQuantity)  ,    sum(NetSalesValue) ,  
Cast(Round(cast(round(sum(NetSalesValue)/:value,2) as varchar),2) as varchar) +':amountin'  as NetSalesValueShort,
sum(NetSalesQuantity)     NetSalesQuantity  ,    sum(NetCogs) 
from cte order by detailtype,FromDate
";
                    }
                    else if (NumberConversion == "0")
                    {
                        // Unscaled closing for the "0" case, with the same Total row and ordering
                        // but plain rounded text in the short columns.
                        sql += @"group by
 b.subperiodname,b.subperiodfromdate,b.subperiodtodate 
)
select
DetailType,
Particulars,FromDate, ToDate, SalesValue , SalesValueShort, SalesRealisation,SalesRealisationShort, SalesQuantity,
Cogs, CogsShort, GrossMarginValue,GrossMarginValueShort,GmPercentage,NumberoOfBills, NumberOfCustomers, AverageBillValue, NumberOfCancelBills,
AverageNoOfLineItems,  MinBillValue,  MaxBillValue, SalesReturnValue ,SalesReturnValueShort, SalesReturnQuantity,NetSalesValue,NetSalesValueShort,
NetSalesQuantity  ,  NetCogs   from cte
union all
select 9 detailtype,'Total',min(FromDate),max(ToDate), sum(SalesValue),
cast(round(sum(SalesValue),2) as varchar)  as SalesValueShort,
sum(salesrealisation),
cast(round(sum(SalesRealisation),2) as varchar)  as SalesRealisationShort,
sum(SalesQuantity),
sum(Cogs),
cast(round(sum(Cogs),2) as varchar) as CogsShort,
sum(GrossMarginValue),
cast(round(sum(GrossMarginValue),2) as varchar)  as GrossMarginValueShort,
convert(decimal(8, 2),sum(GrossMarginValue) / dbo.fnzerodiv(sum(SalesValue ))*100.0) GmPercentage,
sum(NumberoOfBills),    sum(NumberOfCustomers)     ,    avg(AverageBillValue) ,    sum(NumberOfCancelBills ), 
avg(AverageNoOfLineItems) ,    min(MinBillValue) ,    max(MaxBillValue) ,     sum(SalesReturnValue), 
cast(round(sum(SalesReturnValue),2) as varchar)  as SalesReturnValueShort,
sum(SalesReturnQuantity)  ,    sum(NetSalesValue) ,  
cast(round(sum(NetSalesValue),2) as varchar)  as NetSalesValueShort,
sum(NetSalesQuantity)     NetSalesQuantity  ,    sum(NetCogs) 
from cte order by detailtype,FromDate
";
                    }
                }
                else
                {
                    // Same text as the "0" closing, used when no number conversion was requested.
                    sql += @"group by
 b.subperiodname,b.subperiodfromdate,b.subperiodtodate 
)
select
DetailType,
Particulars,FromDate, ToDate, SalesValue , SalesValueShort, SalesRealisation,SalesRealisationShort, SalesQuantity,
Cogs, CogsShort, GrossMarginValue,GrossMarginValueShort,GmPercentage,NumberoOfBills, NumberOfCustomers, AverageBillValue, NumberOfCancelBills,
AverageNoOfLineItems,  MinBillValue,  MaxBillValue, SalesReturnValue ,SalesReturnValueShort, SalesReturnQuantity,NetSalesValue,NetSalesValueShort,
NetSalesQuantity  ,  NetCogs   from cte
union all
select 9 detailtype,'Total',min(FromDate),max(ToDate), sum(SalesValue),
cast(round(sum(SalesValue),2) as varchar)  as SalesValueShort,
sum(salesrealisation),
cast(round(sum(SalesRealisation),2) as varchar)  as SalesRealisationShort,
sum(SalesQuantity),
sum(Cogs),
cast(round(sum(Cogs),2) as varchar) as CogsShort,
sum(GrossMarginValue),
cast(round(sum(GrossMarginValue),2) as varchar)  as GrossMarginValueShort,
convert(decimal(8, 2),sum(GrossMarginValue) / dbo.fnzerodiv(sum(SalesValue ))*100.0) GmPercentage,
sum(NumberoOfBills),    sum(NumberOfCustomers)     ,    avg(AverageBillValue) ,    sum(NumberOfCancelBills ), 
avg(AverageNoOfLineItems) ,    min(MinBillValue) ,    max(MaxBillValue) ,     sum(SalesReturnValue), 
cast(round(sum(SalesReturnValue),2) as varchar)  as SalesReturnValueShort,
sum(SalesReturnQuantity)  ,    sum(NetSalesValue) ,  
cast(round(sum(NetSalesValue),2) as varchar)  as NetSalesValueShort,
sum(NetSalesQuantity)     NetSalesQuantity  ,    sum(NetCogs) 
from cte order by detailtype,FromDate
";
                }


                // Positional pairing as in GetOULevelDetails; the names and values must stay in
                // the same order.
                string[] NamedParam = { "fromdate", "todate", "value", "amountin" };
                object[] Value_List = { FromDate, ToDate, Value, AmountIn };
                sql = iCommonFunctionDAL.ChangedByNamedParam(sql, NamedParam, Value_List);

                // The aliases, including NumberoOfBills as spelled, are the column names the typed
                // query receives.
                return iGenericFrameDAL.ExceuteSelectQuery<SalesDetailDTO>(sql, LoginDTO, -1, -1, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                iGenericFrameDAL = null;
                iCommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Adds filters for the period-level query, returning Sql unchanged when CriteriaDTO is
        /// null; otherwise the text comes back from ApplyCriteria.
        /// </summary>
        public string ApplyGetSalesSummary(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL iCommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {
                    // The left entries are criteria names and the right ones are the SQL columns
                    // they filter. c is fsale and a is mgbperiod in the period query, so these
                    // aliases must match that query's FROM list.
                    string[,] NameOfColumn = new string[,]
                    {
                        { "OUId","c.ouid" },
                        { "PeriodType","a.periodtype" },
                    };
                    // The rewritten text from ApplyCriteria replaces Sql, so each call works on
                    // the output of any earlier call.
                    Sql = iCommonFunctionDAL.ApplyCriteria(Sql, NameOfColumn, CriteriaDTO, LoginDTO);

                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {

                iCommonFunctionDAL = null;
            }

        }
        /// <summary>
        /// Adds filters for the organization-unit query, returning Sql unchanged when CriteriaDTO
        /// is null.
        /// </summary>
        public string ApplyGetOULevel(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL iCommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {
                    // Only OUId is mapped here; in the OU query, alias a is morganizationunit, not
                    // the period table.
                    string[,] NameOfColumn = new string[,]
                    {
                        { "OUId","c.ouid" }
                    };
                    // Called twice per query, once with request criteria and once with user
                    // criteria, each time on the text the previous call returned.
                    Sql = iCommonFunctionDAL.ApplyCriteria(Sql, NameOfColumn, CriteriaDTO, LoginDTO);

                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {

                iCommonFunctionDAL = null;
            }

        }
    }
}
