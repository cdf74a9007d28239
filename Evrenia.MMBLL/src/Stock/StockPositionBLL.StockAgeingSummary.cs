/*
 * Builds and runs a stock ageing summary for one grouping dimension chosen by Type: stock account,
 * item category, sub-category, item group, brand, model, store, default pack or default SKU.
 * StockAgeingSummaryReport reads the bucket boundaries, as-on date, OU id, zero-value mode and
 * stock adjustment filter from the first criteria section and validates them. It then picks a pair
 * of SQL templates: a grouped detail query and an ungrouped grand-total query. The templates are
 * filled in a fixed order: first the stock adjustment text, then the generated bucket columns and
 * HAVING clause through ChangedByNamedParam, then the Type-specific criteria methods. The queries
 * run through a generic lazy-loading DAL, and the result is either a JSON array of detail rows
 * with the grand totals copied onto each row or, when Count is set, the detail row count as text.
 * Any failure after the DAL exists rolls it back and is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Text.RegularExpressions;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.Stock;

namespace Evrenia.MMBLL.Stock
{
    public partial class StockPositionBLL : IStockPositionBLL
    {
        /// <summary>
        /// Type picks the grouping dimension (0 to 8). FirstNumber and MaxResult are passed as
        /// paging arguments to the detail query only. Count switches the result from a JSON array
        /// of rows to the detail query's row count returned as a string. CriteriaDTO must contain
        /// at least one section, and only the first section's attributes are read; any other
        /// sections are passed on unchanged to the criteria methods that finish the SQL.
        /// </summary>
        public string StockAgeingSummaryReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            // One CommonFunctionFrameDAL instance serves the whole call. It converts the epoch
            // period end, substitutes the named placeholders in both queries, and serializes the
            // result list. It is declared before the try block so that the finally block can reach
            // it.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL commonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            // Stays null until the query DAL is built, which happens only after both SQL strings
            // are complete. This lets the catch block tell whether there is anything to roll back:
            // a failure during validation or query building reaches the catch with this still null
            // and is rethrown without a rollback.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL objGenericBLL = null;
            try
            {
                // Defaults to the current local date, so ageing is measured up to today unless a
                // periodtodate attribute overrides it. The '/' in the custom format is the current
                // culture's date separator. The resulting text is placed inside quotes wherever
                // ':asondate' appears and inside every generated DATEDIFF expression.
                String AsOnDate = System.DateTime.Now.ToString("yyyy/MM/dd");
                // Holds the generated outer SELECT columns: per-bucket quantity and value
                // allocations, the bucket count and the bucket label columns. It is substituted
                // for :selectreplace, which comes right after the Id, Code, Name columns with a
                // comma already in place, so the text must start directly with a column.
                String AgeDaySplitUp = "";
                // Holds the generated columns for the inward subquery: inw1..inwN quantities and
                // inw1value..inwNvalue values, later padded with zero columns up to inw6. It is
                // substituted for :innerreplace, which follows FirstInDate and its comma.
                String AgeDayInQry = "";
                // Operating-unit id kept as text. An empty string means no OU filter, and only the
                // store grouping (Type 6) reads it.
                String OUiD = "";

                // A value of -1 marks an attribute that was not supplied. The validation below
                // tests for exactly -1, so an explicit -1 from the caller counts as missing.
                // NumberOfAge is the number of day boundaries, which gives NumberOfAge + 1
                // buckets; Age1..Age5 are those boundaries in ascending order.
                Int32 NumberOfAge = -1;
                Int32 Age1 = -1;
                Int32 Age2 = -1;
                Int32 Age3 = -1;
                Int32 Age4 = -1;
                Int32 Age5 = -1;
                // SQL fragment placed at :stockadjustment inside the stock subquery's WHERE
                // clause. It stays empty, adding no condition, when no StockAdjustment attribute
                // is given.
                String stockAdjustment = "";
                // Zero-value mode. A value of 0 keeps only groups whose every bucket quantity sums
                // to zero. A value of 1 keeps only groups whose every bucket quantity is positive.
                // Any other value, including this default of 2, adds no HAVING clause.
                int zeroValue = 2;

                // A missing criteria object and an empty section list are both reported as
                // NotFoundException, each with its own message code, before any attribute is read.
                if (CriteriaDTO == null)
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0077);

                }
                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0078);
                }
                // Scans only the first section's attributes. Names are matched case-insensitively
                // by lower-casing both sides, and unknown names are ignored. If a name appears
                // twice, the later value wins, because each match simply overwrites its variable.
                // A value that Convert cannot turn into a number throws here, before any database
                // work starts.
                for (int C1 = 0; C1 < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; C1++)
                {

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[C1].FieldName.ToLower() == "numberofage".ToLower())
                    {
                        // Convert.ToInt32 limits the bucket count and each day boundary to the int
                        // range. The integer text of each boundary is later written straight into
                        // the SQL comparisons and label columns.
                        NumberOfAge = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[C1].FieldValue);
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[C1].FieldName.ToLower() == "age1".ToLower())
                    {
                        Age1 = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[C1].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[C1].FieldName.ToLower() == "age2".ToLower())
                    {
                        Age2 = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[C1].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[C1].FieldName.ToLower() == "age3".ToLower())
                    {
                        Age3 = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[C1].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[C1].FieldName.ToLower() == "age4".ToLower())
                    {
                        Age4 = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[C1].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[C1].FieldName.ToLower() == "age5".ToLower())
                    {
                        Age5 = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[C1].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[C1].FieldName.ToLower() == "periodtodate".ToLower())
                    {
                        // The periodtodate value is a numeric epoch value. FromEpoch turns it into
                        // a date, which is then formatted exactly like the default, so the SQL
                        // text has the same shape either way. The format drops the time of day, so
                        // ages are counted in whole calendar days from this date.
                        AsOnDate = commonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[C1].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[C1].FieldName.ToLower() == "OUId".ToLower())
                    {
                        // Kept as text here. It is converted to a 64-bit integer only when it is
                        // written into the store queries.
                        OUiD = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[C1].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[C1].FieldName.ToLower() == "zerovalue".ToLower())
                    {
                        zeroValue = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[C1].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[C1].FieldName.ToLower() == "StockAdjustment".ToLower())
                    {
                        // ToStockAdjustmentFilter turns the attribute value into the
                        // :stockadjustment fragment. The placeholder follows the date condition
                        // inside a WHERE clause and comes before :stkledgerreplace, so the
                        // fragment must be empty or begin with a conjunction such as 'and'.
                        stockAdjustment = ToStockAdjustmentFilter(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[C1].FieldValue));
                    }
                }

                // Rejects an empty as-on date. Every ledger date comparison and every DATEDIFF
                // bucket expression is built from this text.
                if (AsOnDate == "")
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0079);
                }

                // The bucket count is mandatory. Each of the checks for counts 1 to 5 requires
                // every boundary up to that count: Age1 for 1, Age1 and Age2 for 2, and so on.
                // Boundaries beyond the count are read but not used. The boundaries are expected
                // in ascending order: with Age1 = 60 and Age2 = 30, the middle inward bucket (more
                // than 60 and at most 30 days) can never match and stays zero.
                if (NumberOfAge == -1)
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0080);
                }
                if (NumberOfAge == 1)
                {
                    if (Age1 == -1)
                    {
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0081);
                    }
                }
                if (NumberOfAge == 2)
                {
                    if (!(Age1 != -1 && Age2 != -1))
                    {
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0082);
                    }
                }
                if (NumberOfAge == 3)
                {
                    if (!(Age1 != -1 && Age2 != -1 && Age3 != -1))
                    {
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0083);
                    }
                }
                if (NumberOfAge == 4)
                {
                    if (!(Age1 != -1 && Age2 != -1 && Age3 != -1 && Age4 != -1))
                    {
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0084);
                    }
                }
                // Five boundaries is the largest count these checks accept. It yields six buckets,
                // which matches the six total columns and the zero padding that stops at inw6.
                if (NumberOfAge == 5)
                {
                    if (!(Age1 != -1 && Age2 != -1 && Age3 != -1 && Age4 != -1 && Age5 != -1))
                    {
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0085);
                    }
                }
                // A count of 6 is refused with MethodNotAllowedException, and the message includes
                // the requested count.
                if (NumberOfAge == 6)
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("Only 5 Age is Supported>>" + NumberOfAge);
                }

                // strSql is the grouped detail query, returning one row per member of the chosen
                // dimension. strTotalQry returns a single row of six grand-total bucket values
                // with no grouping. Both are built from the same inward and stock subqueries and
                // receive the same placeholder values.
                string strSql = "";
                string strTotalQry = "";

                // Type chooses the dimension that each item is joined to and grouped on: 0 stock
                // account, 1 item category, 2 sub-category, 3 item group, 4 brand, 5 model, 6
                // store, 7 default pack, 8 default SKU. Any other value throws
                // MethodNotAllowedException in the final else branch, before any bucket SQL is
                // generated.
                if (Type == 0)//account
                {

                    #region  Item
                    // Detail template; every Type follows the same layout. The inward subquery
                    // sums, per item, only inward postings (STOCKPOSTTYPE 0) dated on or before
                    // the as-on date, split into the age buckets supplied by :innerreplace. The
                    // stock subquery nets inward (0) against outward (1) postings for both
                    // quantity and value, and records the latest outward date, using a fixed early
                    // date when there is none. The 'stock.stock > 0' condition drops items with
                    // zero or negative net stock. Each remaining item joins to its material
                    // account and then to that account's stock account, which is the grouping key
                    // here.
                    strSql = @"select
        'Account' as Type,
           acc.ACCOUNTID as Id,acc.ACCOUNTCODE as Code,acc.ACCOUNTNAME as Name,      
           :selectreplace 

        from
        (



        Select
          stkledger.ITEMID,
          min(stkledger.STOCKLEDGERDATE) FirstInDate,
          :innerreplace   
        From
          TSTOCKLEDGER stkledger
        Where
          1=1 and  
          stkledger.STOCKPOSTTYPE IN (0) AND   
          stkledger.STOCKLEDGERDATE <= ':asondate'
        :stkledgerreplace
        Group by 
          stkledger.ITEMID )  inward,

        (
        Select
           stkledger.ITEMID,
           SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.GOODQUANTITY ELSE stkledger.GOODQUANTITY *-1 END ) Stock
          ,SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.POSTEDVALUE ELSE stkledger.POSTEDVALUE *-1 END ) StockValue
          ,max(case when stkledger.stockposttype in (1) then stkledger.stockledgerdate else '01-jan-1899' end) Lastoutdate
        From
            TSTOCKLEDGER stkledger,MbiztransactionType biztype
        Where
           biztype.BIZTRANSACTIONTYPEID=stkledger.BIZTRANSACTIONTYPEID and  
           stkledger.STOCKPOSTTYPE IN (0,1) AND   
           stkledger.STOCKLEDGERDATE <= ':asondate'
           :stockadjustment
           :stkledgerreplace
        Group by 
           stkledger.ITEMID

        )stock,Mitem item ,MMATERIALACCOUNT matacc ,Maccount acc,MUOM uom:replacestorecondition

        where
         stock.itemid=inward.itemid

        and     item.ITEMID=stock.itemid
        and    item.MATERIALACCOUNTID=matacc.MATERIALACCOUNTID
        and     matacc.STOCKACCOUNTID=acc.ACCOUNTID
        and     item.STOCKUOMID=uom.UOMID
         :replacestoretablemacthing

        :criteriareplace 
        and stock.stock >0
         group by  acc.ACCOUNTID,acc.ACCOUNTCODE,acc.ACCOUNTNAME  
         :filtercondition 
        order by acc.ACCOUNTCODE
";
                    // Grand-total template. It reuses the same two subqueries but has no GROUP BY,
                    // so it returns a single row of six sums. Each sum is the per-item value
                    // allocation for one bucket. It always refers to inw1 through inw6 and their
                    // value columns, whatever the bucket count, which is why the zero-column
                    // padding must run after the bucket blocks. Bucket totals beyond NumberOfAge +
                    // 1 come out as zero whenever net stock does not exceed the inward total.
                    strTotalQry = @"select
      sum((CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1value ELSE stock.stockvalue END)) as TotalAge1Value,
                                     sum((CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2value else
                                         case when stock.stock > inward.inw1 then stock.stockvalue-inw1value else 0 end END ))as TotalAge2Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3value else
                                         case when stock.stock > (inward.inw1+inw2) then stock.stockvalue-(inw1value+inw2value) else 0 end END)) as TotalAge3Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4value else
                                         case when stock.stock > (inward.inw1+inw2+inw3) then stock.stockvalue-(inw1value+inw2value+inw3value) else 0 end END)) as TotalAge4Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5value else
                                         case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value) else 0 end END)) as TotalAge5Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6) THEN inward.inw6value else
                                         case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value+inw5value) else 0 end END)) as TotalAge6Value
           from
           (
           Select
             stkledger.ITEMID,
             min(stkledger.STOCKLEDGERDATE) FirstInDate,
             :innerreplace   
           From
             TSTOCKLEDGER stkledger
           Where
             1=1 and  
             stkledger.STOCKPOSTTYPE IN (0) AND   
             stkledger.STOCKLEDGERDATE <= ':asondate'
           :stkledgerreplace
           Group by 
             stkledger.ITEMID )  inward,

           (
           Select
              stkledger.ITEMID,
              SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.GOODQUANTITY ELSE stkledger.GOODQUANTITY *-1 END ) Stock
             ,SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.POSTEDVALUE ELSE stkledger.POSTEDVALUE *-1 END ) StockValue
             ,max(case when stkledger.stockposttype in (1) then stkledger.stockledgerdate else '01-jan-1899' end) Lastoutdate
           From
               TSTOCKLEDGER stkledger,MbiztransactionType biztype
           Where
              biztype.BIZTRANSACTIONTYPEID=stkledger.BIZTRANSACTIONTYPEID and  
              stkledger.STOCKPOSTTYPE IN (0,1) AND   
              stkledger.STOCKLEDGERDATE <= ':asondate'
               :stockadjustment
              :stkledgerreplace
           Group by 
              stkledger.ITEMID

           
            )stock,Mitem item ,MMATERIALACCOUNT matacc ,Maccount acc,MUOM uom,MitemCategory category:replacestorecondition 

           where
            stock.itemid=inward.itemid
            and  item.ITEMID=stock.itemid
           and  item.STOCKUOMID=uom.UOMID
           and    item.CATEGORYID=category.ITEMCATEGORYID
              and    item.MATERIALACCOUNTID=matacc.MATERIALACCOUNTID
        and     matacc.STOCKACCOUNTID=acc.ACCOUNTID
            :replacestoretablemacthing
            
            :criteriareplace 
            
           and stock.stock >0
            
             :filtercondition
";
                    #endregion


                }
                else if (Type == 1)//item category
                {
                    #region  ItemCatagory
                    // Item category grouping. Items join to their category through CATEGORYID, and
                    // the literal 'ItemCategory' in the Type column tells the caller which
                    // dimension the rows describe. Groups are ordered by category code.
                    strSql = @"select
           'ItemCategory' as Type,
              category.ITEMCATEGORYID as Id,category.ITEMCATEGORYCODE as Code,category.ITEMCATEGORYNAME as Name, 
              :selectreplace 
from
           (
Select
             stkledger.ITEMID,
             min(stkledger.STOCKLEDGERDATE) FirstInDate,
             :innerreplace   
           From
             TSTOCKLEDGER stkledger
           Where
             1=1 and  
             stkledger.STOCKPOSTTYPE IN (0) AND   
             stkledger.STOCKLEDGERDATE <= ':asondate'
           :stkledgerreplace
           Group by 
             stkledger.ITEMID )  inward,

           (
           Select
              stkledger.ITEMID,
              SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.GOODQUANTITY ELSE stkledger.GOODQUANTITY *-1 END ) Stock
             ,SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.POSTEDVALUE ELSE stkledger.POSTEDVALUE *-1 END ) StockValue
             ,max(case when stkledger.stockposttype in (1) then stkledger.stockledgerdate else '01-jan-1899' end) Lastoutdate
           From
               TSTOCKLEDGER stkledger,MbiztransactionType biztype
           Where
             biztype.BIZTRANSACTIONTYPEID=stkledger.BIZTRANSACTIONTYPEID and  
              stkledger.STOCKPOSTTYPE IN (0,1) AND            
              stkledger.STOCKLEDGERDATE <= ':asondate'
              :stockadjustment
              :stkledgerreplace
           Group by 
              stkledger.ITEMID

           )stock,Mitem item ,MUOM uom,MitemCategory category:replacestorecondition

           where
            stock.itemid=inward.itemid
            and  item.ITEMID=stock.itemid
           and  item.STOCKUOMID=uom.UOMID
           and    item.CATEGORYID=category.ITEMCATEGORYID
            :replacestoretablemacthing
          
            :criteriareplace 
           and stock.stock >0
            group by   category.ITEMCATEGORYID,category.ITEMCATEGORYCODE ,category.ITEMCATEGORYNAME
            :filtercondition 
           order by category.ITEMCATEGORYCODE
";
                    // The grand-total text for this grouping is the same as for the account
                    // grouping. It joins the category and account tables but selects no grouping
                    // key, so the six totals cover all qualifying items rather than any single
                    // category.
                    strTotalQry = @"select
      sum((CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1value ELSE stock.stockvalue END)) as TotalAge1Value,
                                     sum((CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2value else
                                         case when stock.stock > inward.inw1 then stock.stockvalue-inw1value else 0 end END ))as TotalAge2Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3value else
                                         case when stock.stock > (inward.inw1+inw2) then stock.stockvalue-(inw1value+inw2value) else 0 end END)) as TotalAge3Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4value else
                                         case when stock.stock > (inward.inw1+inw2+inw3) then stock.stockvalue-(inw1value+inw2value+inw3value) else 0 end END)) as TotalAge4Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5value else
                                         case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value) else 0 end END)) as TotalAge5Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6) THEN inward.inw6value else
                                         case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value+inw5value) else 0 end END)) as TotalAge6Value
           from
           (
           Select
             stkledger.ITEMID,
             min(stkledger.STOCKLEDGERDATE) FirstInDate,
             :innerreplace   
           From
             TSTOCKLEDGER stkledger
           Where
             1=1 and  
             stkledger.STOCKPOSTTYPE IN (0) AND   
             stkledger.STOCKLEDGERDATE <= ':asondate'
           :stkledgerreplace
           Group by 
             stkledger.ITEMID )  inward,

           (
           Select
              stkledger.ITEMID,
              SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.GOODQUANTITY ELSE stkledger.GOODQUANTITY *-1 END ) Stock
             ,SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.POSTEDVALUE ELSE stkledger.POSTEDVALUE *-1 END ) StockValue
             ,max(case when stkledger.stockposttype in (1) then stkledger.stockledgerdate else '01-jan-1899' end) Lastoutdate
           From
               TSTOCKLEDGER stkledger,MbiztransactionType biztype
           Where
              biztype.BIZTRANSACTIONTYPEID=stkledger.BIZTRANSACTIONTYPEID and  
              stkledger.STOCKPOSTTYPE IN (0,1) AND   
              stkledger.STOCKLEDGERDATE <= ':asondate'
               :stockadjustment
              :stkledgerreplace
           Group by 
              stkledger.ITEMID

           
            )stock,Mitem item ,MMATERIALACCOUNT matacc ,Maccount acc,MUOM uom,MitemCategory category:replacestorecondition 

           where
            stock.itemid=inward.itemid
            and  item.ITEMID=stock.itemid
           and  item.STOCKUOMID=uom.UOMID
           and    item.CATEGORYID=category.ITEMCATEGORYID
              and    item.MATERIALACCOUNTID=matacc.MATERIALACCOUNTID
        and     matacc.STOCKACCOUNTID=acc.ACCOUNTID
            :replacestoretablemacthing
            
            :criteriareplace 
            
           and stock.stock >0
            
             :filtercondition
";
                    #endregion

                }
                else if (Type == 2)//item sub category
                {



                    #region  ItemSubCatagory
                    // Sub-category grouping through SUBCATEGORYID. The join is an inner join
                    // written in the WHERE clause, so an item whose SUBCATEGORYID matches no
                    // sub-category row drops out of the detail rows.
                    strSql = @"select
      'ItemSubCategory' as Type,
         subcategory.ITEMSUBCATEGORYID as Id,subcategory.ITEMSUBCATEGORYCODE as Code,subcategory.ITEMSUBCATEGORYNAME as Name,     
         :selectreplace 



      from
      (


      Select
        stkledger.ITEMID,
        min(stkledger.STOCKLEDGERDATE) FirstInDate,
        :innerreplace   
      From
        TSTOCKLEDGER stkledger
      Where
        1=1 and  
        stkledger.STOCKPOSTTYPE IN (0) AND   
        stkledger.STOCKLEDGERDATE <= ':asondate'
      :stkledgerreplace
      Group by 
        stkledger.ITEMID )  inward,

      (
      Select
         stkledger.ITEMID,
         SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.GOODQUANTITY ELSE stkledger.GOODQUANTITY *-1 END ) Stock
        ,SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.POSTEDVALUE ELSE stkledger.POSTEDVALUE *-1 END ) StockValue
        ,max(case when stkledger.stockposttype in (1) then stkledger.stockledgerdate else '01-jan-1899' end) Lastoutdate
      From
          TSTOCKLEDGER stkledger,MbiztransactionType biztype
      Where
         biztype.BIZTRANSACTIONTYPEID=stkledger.BIZTRANSACTIONTYPEID and  
         stkledger.STOCKPOSTTYPE IN (0,1) AND   
         stkledger.STOCKLEDGERDATE <= ':asondate'
         :stockadjustment
         :stkledgerreplace
      Group by 
         stkledger.ITEMID

      )stock,Mitem item ,MUOM uom,MitemSubCategory subcategory:replacestorecondition

      where
       stock.itemid=inward.itemid
       and  item.ITEMID=stock.itemid
      and  item.STOCKUOMID=uom.UOMID
      and    item.SUBCATEGORYID=subcategory.ITEMSUBCATEGORYID
       :replacestoretablemacthing
   
      :criteriareplace 
      and stock.stock >0
       group by   subcategory.ITEMSUBCATEGORYID,subcategory.ITEMSUBCATEGORYCODE,subcategory.ITEMSUBCATEGORYNAME   
       :filtercondition 
      order by subcategory.ITEMSUBCATEGORYCODE
";
                    // Same grand-total text as the other groupings, so the totals row joins
                    // categories and accounts rather than sub-categories.
                    strTotalQry = @"select
      sum((CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1value ELSE stock.stockvalue END)) as TotalAge1Value,
                                     sum((CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2value else
                                         case when stock.stock > inward.inw1 then stock.stockvalue-inw1value else 0 end END ))as TotalAge2Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3value else
                                         case when stock.stock > (inward.inw1+inw2) then stock.stockvalue-(inw1value+inw2value) else 0 end END)) as TotalAge3Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4value else
                                         case when stock.stock > (inward.inw1+inw2+inw3) then stock.stockvalue-(inw1value+inw2value+inw3value) else 0 end END)) as TotalAge4Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5value else
                                         case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value) else 0 end END)) as TotalAge5Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6) THEN inward.inw6value else
                                         case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value+inw5value) else 0 end END)) as TotalAge6Value
           from
           (
           Select
             stkledger.ITEMID,
             min(stkledger.STOCKLEDGERDATE) FirstInDate,
             :innerreplace   
           From
             TSTOCKLEDGER stkledger
           Where
             1=1 and  
             stkledger.STOCKPOSTTYPE IN (0) AND   
             stkledger.STOCKLEDGERDATE <= ':asondate'
           :stkledgerreplace
           Group by 
             stkledger.ITEMID )  inward,

           (
           Select
              stkledger.ITEMID,
              SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.GOODQUANTITY ELSE stkledger.GOODQUANTITY *-1 END ) Stock
             ,SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.POSTEDVALUE ELSE stkledger.POSTEDVALUE *-1 END ) StockValue
             ,max(case when stkledger.stockposttype in (1) then stkledger.stockledgerdate else '01-jan-1899' end) Lastoutdate
           From
               TSTOCKLEDGER stkledger,MbiztransactionType biztype
           Where
              biztype.BIZTRANSACTIONTYPEID=stkledger.BIZTRANSACTIONTYPEID and  
              stkledger.STOCKPOSTTYPE IN (0,1) AND   
              stkledger.STOCKLEDGERDATE <= ':asondate'
               :stockadjustment
              :stkledgerreplace
           Group by 
              stkledger.ITEMID

           
            )stock,Mitem item ,MMATERIALACCOUNT matacc ,Maccount acc,MUOM uom,MitemCategory category:replacestorecondition 

           where
            stock.itemid=inward.itemid
            and  item.ITEMID=stock.itemid
           and  item.STOCKUOMID=uom.UOMID
           and    item.CATEGORYID=category.ITEMCATEGORYID
              and    item.MATERIALACCOUNTID=matacc.MATERIALACCOUNTID
        and     matacc.STOCKACCOUNTID=acc.ACCOUNTID
            :replacestoretablemacthing
            
            :criteriareplace 
            
           and stock.stock >0
            
             :filtercondition
";
                    #endregion
                }
                else if (Type == 3)//item group
                {



                    #region  ItemGroup
                    // Item group grouping through ITEMGROUPID. Here :criteriareplace comes before
                    // the positive-stock filter and :replacestoretablemacthing comes after it, the
                    // reverse of the other groupings. Whatever the criteria method puts in either
                    // placeholder therefore has to be a self-contained 'and ...' condition.
                    strSql = @"select
         'ItemGroup' as Type,
            itemgroup.ITEMGROUPID as Id,itemgroup.ITEMGROUPCODE as Code,itemgroup.ITEMGROUPNAME as Name, 
            :selectreplace 



         from
         (


         Select
           stkledger.ITEMID,
           min(stkledger.STOCKLEDGERDATE) FirstInDate,
           :innerreplace   
         From
           TSTOCKLEDGER stkledger
         Where
           1=1 and  
           stkledger.STOCKPOSTTYPE IN (0) AND   
           stkledger.STOCKLEDGERDATE <= ':asondate'
         :stkledgerreplace
         Group by 
           stkledger.ITEMID )  inward,

         (
         Select
            stkledger.ITEMID,
            SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.GOODQUANTITY ELSE stkledger.GOODQUANTITY *-1 END ) Stock
           ,SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.POSTEDVALUE ELSE stkledger.POSTEDVALUE *-1 END ) StockValue
           ,max(case when stkledger.stockposttype in (1) then stkledger.stockledgerdate else '01-jan-1899' end) Lastoutdate
         From
             TSTOCKLEDGER stkledger,MbiztransactionType biztype
         Where
           biztype.BIZTRANSACTIONTYPEID=stkledger.BIZTRANSACTIONTYPEID and  
            stkledger.STOCKPOSTTYPE IN (0,1) AND   
            stkledger.STOCKLEDGERDATE <= ':asondate'
            :stockadjustment
            :stkledgerreplace
         Group by 
            stkledger.ITEMID

         )stock,Mitem item ,MUOM uom,MitemGroup itemgroup:replacestorecondition

         where
          stock.itemid=inward.itemid
          and  item.ITEMID=stock.itemid
         and  item.STOCKUOMID=uom.UOMID
         and    item.ITEMGROUPID=itemgroup.ITEMGROUPID
         :criteriareplace 
         and stock.stock >0
          :replacestoretablemacthing
      
          group by   itemgroup.ITEMGROUPID,itemgroup.ITEMGROUPCODE,itemgroup.ITEMGROUPNAME   
          :filtercondition 
         order by itemgroup.ITEMGROUPCODE
";
                    // Same grand-total text as the other groupings: a single unordered row of six
                    // bucket value sums.
                    strTotalQry = @"select
      sum((CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1value ELSE stock.stockvalue END)) as TotalAge1Value,
                                     sum((CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2value else
                                         case when stock.stock > inward.inw1 then stock.stockvalue-inw1value else 0 end END ))as TotalAge2Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3value else
                                         case when stock.stock > (inward.inw1+inw2) then stock.stockvalue-(inw1value+inw2value) else 0 end END)) as TotalAge3Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4value else
                                         case when stock.stock > (inward.inw1+inw2+inw3) then stock.stockvalue-(inw1value+inw2value+inw3value) else 0 end END)) as TotalAge4Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5value else
                                         case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value) else 0 end END)) as TotalAge5Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6) THEN inward.inw6value else
                                         case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value+inw5value) else 0 end END)) as TotalAge6Value
           from
           (
           Select
             stkledger.ITEMID,
             min(stkledger.STOCKLEDGERDATE) FirstInDate,
             :innerreplace   
           From
             TSTOCKLEDGER stkledger
           Where
             1=1 and  
             stkledger.STOCKPOSTTYPE IN (0) AND   
             stkledger.STOCKLEDGERDATE <= ':asondate'
           :stkledgerreplace
           Group by 
             stkledger.ITEMID )  inward,

           (
           Select
              stkledger.ITEMID,
              SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.GOODQUANTITY ELSE stkledger.GOODQUANTITY *-1 END ) Stock
             ,SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.POSTEDVALUE ELSE stkledger.POSTEDVALUE *-1 END ) StockValue
             ,max(case when stkledger.stockposttype in (1) then stkledger.stockledgerdate else '01-jan-1899' end) Lastoutdate
           From
               TSTOCKLEDGER stkledger,MbiztransactionType biztype
           Where
              biztype.BIZTRANSACTIONTYPEID=stkledger.BIZTRANSACTIONTYPEID and  
              stkledger.STOCKPOSTTYPE IN (0,1) AND   
              stkledger.STOCKLEDGERDATE <= ':asondate'
               :stockadjustment
              :stkledgerreplace
           Group by 
              stkledger.ITEMID

           
            )stock,Mitem item ,MMATERIALACCOUNT matacc ,Maccount acc,MUOM uom,MitemCategory category:replacestorecondition 

           where
            stock.itemid=inward.itemid
            and  item.ITEMID=stock.itemid
           and  item.STOCKUOMID=uom.UOMID
           and    item.CATEGORYID=category.ITEMCATEGORYID
              and    item.MATERIALACCOUNTID=matacc.MATERIALACCOUNTID
        and     matacc.STOCKACCOUNTID=acc.ACCOUNTID
            :replacestoretablemacthing
            
            :criteriareplace 
            
           and stock.stock >0
            
             :filtercondition
";
                    #endregion
                }
                else if (Type == 4)//item brand
                {




                    #region  ItemBrand
                    // Brand grouping through ITEMBRANDID, ordered by brand code. The Id, Code and
                    // Name columns are aliased the same way as in every other grouping, so all
                    // Types return rows of the same shape for StockAgeingReportDTO.
                    strSql = @"select
           'ItemBrand' as Type,
              itembrand.ITEMBRANDID as Id,itembrand.ITEMBRANDCODE as Code,itembrand.ITEMBRANDNAME as Name,
              :selectreplace 
from
           (
Select
             stkledger.ITEMID,
             min(stkledger.STOCKLEDGERDATE) FirstInDate,
             :innerreplace   
           From
             TSTOCKLEDGER stkledger
           Where
             1=1 and  
             stkledger.STOCKPOSTTYPE IN (0) AND   
             stkledger.STOCKLEDGERDATE <= ':asondate'
              :stkledgerreplace
           Group by 
             stkledger.ITEMID )  inward,

           (
           Select
              stkledger.ITEMID,
              SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.GOODQUANTITY ELSE stkledger.GOODQUANTITY *-1 END ) Stock
             ,SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.POSTEDVALUE ELSE stkledger.POSTEDVALUE *-1 END ) StockValue
             ,max(case when stkledger.stockposttype in (1) then stkledger.stockledgerdate else '01-jan-1899' end) Lastoutdate
           From
               TSTOCKLEDGER stkledger,MbiztransactionType biztype
           Where
              biztype.BIZTRANSACTIONTYPEID=stkledger.BIZTRANSACTIONTYPEID and  
              stkledger.STOCKPOSTTYPE IN (0,1) AND   
              stkledger.STOCKLEDGERDATE <= ':asondate'
           :stockadjustment
           :stkledgerreplace
           Group by 
              stkledger.ITEMID

           )stock,Mitem item ,MUOM uom,MitemBrand itembrand:replacestorecondition

           where
            stock.itemid=inward.itemid
            and  item.ITEMID=stock.itemid
           and  item.STOCKUOMID=uom.UOMID
           and    item.ITEMBRANDID=itembrand.ITEMBRANDID
            :replacestoretablemacthing
           
           :criteriareplace 
           and stock.stock >0
            group by   itembrand.ITEMBRANDID,itembrand.ITEMBRANDCODE,itembrand.ITEMBRANDNAME   
            :filtercondition 
           order by itembrand.ITEMBRANDCODE
";
                    // Same grand-total text as the other groupings. It shares the inward and stock
                    // subqueries with the brand detail query.
                    strTotalQry = @"select
      sum((CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1value ELSE stock.stockvalue END)) as TotalAge1Value,
                                     sum((CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2value else
                                         case when stock.stock > inward.inw1 then stock.stockvalue-inw1value else 0 end END ))as TotalAge2Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3value else
                                         case when stock.stock > (inward.inw1+inw2) then stock.stockvalue-(inw1value+inw2value) else 0 end END)) as TotalAge3Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4value else
                                         case when stock.stock > (inward.inw1+inw2+inw3) then stock.stockvalue-(inw1value+inw2value+inw3value) else 0 end END)) as TotalAge4Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5value else
                                         case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value) else 0 end END)) as TotalAge5Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6) THEN inward.inw6value else
                                         case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value+inw5value) else 0 end END)) as TotalAge6Value
           from
           (
           Select
             stkledger.ITEMID,
             min(stkledger.STOCKLEDGERDATE) FirstInDate,
             :innerreplace   
           From
             TSTOCKLEDGER stkledger
           Where
             1=1 and  
             stkledger.STOCKPOSTTYPE IN (0) AND   
             stkledger.STOCKLEDGERDATE <= ':asondate'
           :stkledgerreplace
           Group by 
             stkledger.ITEMID )  inward,

           (
           Select
              stkledger.ITEMID,
              SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.GOODQUANTITY ELSE stkledger.GOODQUANTITY *-1 END ) Stock
             ,SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.POSTEDVALUE ELSE stkledger.POSTEDVALUE *-1 END ) StockValue
             ,max(case when stkledger.stockposttype in (1) then stkledger.stockledgerdate else '01-jan-1899' end) Lastoutdate
           From
               TSTOCKLEDGER stkledger,MbiztransactionType biztype
           Where
              biztype.BIZTRANSACTIONTYPEID=stkledger.BIZTRANSACTIONTYPEID and  
              stkledger.STOCKPOSTTYPE IN (0,1) AND   
              stkledger.STOCKLEDGERDATE <= ':asondate'
               :stockadjustment
              :stkledgerreplace
           Group by 
              stkledger.ITEMID

           
            )stock,Mitem item ,MMATERIALACCOUNT matacc ,Maccount acc,MUOM uom,MitemCategory category:replacestorecondition 

           where
            stock.itemid=inward.itemid
            and  item.ITEMID=stock.itemid
           and  item.STOCKUOMID=uom.UOMID
           and    item.CATEGORYID=category.ITEMCATEGORYID
              and    item.MATERIALACCOUNTID=matacc.MATERIALACCOUNTID
        and     matacc.STOCKACCOUNTID=acc.ACCOUNTID
            :replacestoretablemacthing
            
            :criteriareplace 
            
           and stock.stock >0
            
             :filtercondition
";
                    #endregion
                }
                else if (Type == 5)//model
                {




                    #region  Model
                    // Model grouping through MODELID. Items without a matching MMODEL row are
                    // excluded by the inner join, along with any item whose net stock is not
                    // positive.
                    strSql = @"select
          'Model' as Type,
             model.MODELID as Id,model.MODELCODE as Code,model.MODELNAME as Name,  
             :selectreplace 



          from
          (


          Select
            stkledger.ITEMID,
            min(stkledger.STOCKLEDGERDATE) FirstInDate,
            :innerreplace   
          From
            TSTOCKLEDGER stkledger
          Where
            1=1 and  
            stkledger.STOCKPOSTTYPE IN (0) AND   
            stkledger.STOCKLEDGERDATE <= ':asondate'
          :stkledgerreplace
          Group by 
            stkledger.ITEMID )  inward,

          (
          Select
             stkledger.ITEMID,
             SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.GOODQUANTITY ELSE stkledger.GOODQUANTITY *-1 END ) Stock
            ,SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.POSTEDVALUE ELSE stkledger.POSTEDVALUE *-1 END ) StockValue
            ,max(case when stkledger.stockposttype in (1) then stkledger.stockledgerdate else '01-jan-1899' end) Lastoutdate
          From
              TSTOCKLEDGER stkledger,MbiztransactionType biztype
          Where
             biztype.BIZTRANSACTIONTYPEID=stkledger.BIZTRANSACTIONTYPEID and  
             stkledger.STOCKPOSTTYPE IN (0,1) AND   
             stkledger.STOCKLEDGERDATE <= ':asondate'
             :stockadjustment
             :stkledgerreplace
          Group by 
             stkledger.ITEMID

          )stock,Mitem item ,MUOM uom,MMODEL model:replacestorecondition

          where
           stock.itemid=inward.itemid
           and  item.ITEMID=stock.itemid
          and  item.STOCKUOMID=uom.UOMID
          and    item.MODELID=model.MODELID
           :replacestoretablemacthing
          
          :criteriareplace 
          and stock.stock >0
           group by   model.MODELID,model.MODELCODE,model.MODELNAME   
           :filtercondition 
          order by model.MODELCODE
";

                    // Same grand-total text as the other groupings.
                    strTotalQry = @"select
      sum((CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1value ELSE stock.stockvalue END)) as TotalAge1Value,
                                     sum((CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2value else
                                         case when stock.stock > inward.inw1 then stock.stockvalue-inw1value else 0 end END ))as TotalAge2Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3value else
                                         case when stock.stock > (inward.inw1+inw2) then stock.stockvalue-(inw1value+inw2value) else 0 end END)) as TotalAge3Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4value else
                                         case when stock.stock > (inward.inw1+inw2+inw3) then stock.stockvalue-(inw1value+inw2value+inw3value) else 0 end END)) as TotalAge4Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5value else
                                         case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value) else 0 end END)) as TotalAge5Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6) THEN inward.inw6value else
                                         case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value+inw5value) else 0 end END)) as TotalAge6Value
           from
           (
           Select
             stkledger.ITEMID,
             min(stkledger.STOCKLEDGERDATE) FirstInDate,
             :innerreplace   
           From
             TSTOCKLEDGER stkledger
           Where
             1=1 and  
             stkledger.STOCKPOSTTYPE IN (0) AND   
             stkledger.STOCKLEDGERDATE <= ':asondate'
           :stkledgerreplace
           Group by 
             stkledger.ITEMID )  inward,

           (
           Select
              stkledger.ITEMID,
              SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.GOODQUANTITY ELSE stkledger.GOODQUANTITY *-1 END ) Stock
             ,SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.POSTEDVALUE ELSE stkledger.POSTEDVALUE *-1 END ) StockValue
             ,max(case when stkledger.stockposttype in (1) then stkledger.stockledgerdate else '01-jan-1899' end) Lastoutdate
           From
               TSTOCKLEDGER stkledger,MbiztransactionType biztype
           Where
              biztype.BIZTRANSACTIONTYPEID=stkledger.BIZTRANSACTIONTYPEID and  
              stkledger.STOCKPOSTTYPE IN (0,1) AND   
              stkledger.STOCKLEDGERDATE <= ':asondate'
               :stockadjustment
              :stkledgerreplace
           Group by 
              stkledger.ITEMID

           
            )stock,Mitem item ,MMATERIALACCOUNT matacc ,Maccount acc,MUOM uom,MitemCategory category:replacestorecondition 

           where
            stock.itemid=inward.itemid
            and  item.ITEMID=stock.itemid
           and  item.STOCKUOMID=uom.UOMID
           and    item.CATEGORYID=category.ITEMCATEGORYID
              and    item.MATERIALACCOUNTID=matacc.MATERIALACCOUNTID
        and     matacc.STOCKACCOUNTID=acc.ACCOUNTID
            :replacestoretablemacthing
            
            :criteriareplace 
            
           and stock.stock >0
            
             :filtercondition
";
                    #endregion

                }
                else if (Type == 6)//Store
                {
                    #region  Store
                    // Store grouping goes through Mitemstock, so each item links to every store it
                    // has an itemstock row for. The ledger subqueries are grouped by item alone,
                    // so an item's whole ageing appears under each of those stores unless the
                    // :stkledgerreplace criteria narrow the ledger rows. Instead of the
                    // store-condition placeholders used by the other groupings, this template uses
                    // :storereplaceOU for the OU filter.
                    strSql = @"select
         'Store' as Type,
            store.StoreId as Id,store.StoreCode as Code,store.StoreName as Name,
            :selectreplace 



         from
         (


         Select
           stkledger.ITEMID,
           min(stkledger.STOCKLEDGERDATE) FirstInDate,
           :innerreplace   
         From
           TSTOCKLEDGER stkledger
         Where
           1=1 and  
           stkledger.STOCKPOSTTYPE IN (0) AND   
           stkledger.STOCKLEDGERDATE <= ':asondate'
            :stkledgerreplace
         Group by 
           stkledger.ITEMID )  inward,

         (
         Select
            stkledger.ITEMID,
            SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.GOODQUANTITY ELSE stkledger.GOODQUANTITY *-1 END ) Stock
           ,SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.POSTEDVALUE ELSE stkledger.POSTEDVALUE *-1 END ) StockValue
           ,max(case when stkledger.stockposttype in (1) then stkledger.stockledgerdate else '01-jan-1899' end) Lastoutdate
         From
             TSTOCKLEDGER stkledger,MbiztransactionType biztype
         Where
            biztype.BIZTRANSACTIONTYPEID=stkledger.BIZTRANSACTIONTYPEID and  
            stkledger.STOCKPOSTTYPE IN (0,1) AND   
            stkledger.STOCKLEDGERDATE <= ':asondate'
            :stkledgerreplace
         Group by 
            stkledger.ITEMID

         )stock,Mitem item ,MUOM uom,Mitemstock itemstock,MSTORE store

         where
          stock.itemid=inward.itemid
          and  item.ITEMID=stock.itemid
         and  item.STOCKUOMID=uom.UOMID
         and    item.ItemId=itemstock.ItemId
         and    itemstock.StoreId=store.StoreId
         :criteriareplace 
         and stock.stock >0 :storereplaceOU
          group by   store.StoreId ,store.StoreCode ,store.StoreName   
          :filtercondition 
         order by store.StoreCode
";
                    // The store total joins the same item-stock and store tables and carries the
                    // same :storereplaceOU placeholder, so its totals follow the same OU
                    // restriction as the detail rows.
                    strTotalQry = @"select
      sum((CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1value ELSE stock.stockvalue END)) as TotalAge1Value,
                                     sum((CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2value else
                                         case when stock.stock > inward.inw1 then stock.stockvalue-inw1value else 0 end END ))as TotalAge2Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3value else
                                         case when stock.stock > (inward.inw1+inw2) then stock.stockvalue-(inw1value+inw2value) else 0 end END)) as TotalAge3Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4value else
                                         case when stock.stock > (inward.inw1+inw2+inw3) then stock.stockvalue-(inw1value+inw2value+inw3value) else 0 end END)) as TotalAge4Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5value else
                                         case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value) else 0 end END)) as TotalAge5Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6) THEN inward.inw6value else
                                         case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value+inw5value) else 0 end END)) as TotalAge6Value

         from
         (
         Select
           stkledger.ITEMID,
           min(stkledger.STOCKLEDGERDATE) FirstInDate,
           :innerreplace   
         From
           TSTOCKLEDGER stkledger
         Where
           1=1 and  
           stkledger.STOCKPOSTTYPE IN (0) AND   
           stkledger.STOCKLEDGERDATE <= ':asondate'
            :stkledgerreplace
         Group by 
           stkledger.ITEMID )  inward,

         (
         Select
            stkledger.ITEMID,
            SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.GOODQUANTITY ELSE stkledger.GOODQUANTITY *-1 END ) Stock
           ,SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.POSTEDVALUE ELSE stkledger.POSTEDVALUE *-1 END ) StockValue
           ,max(case when stkledger.stockposttype in (1) then stkledger.stockledgerdate else '01-jan-1899' end) Lastoutdate
         From
             TSTOCKLEDGER stkledger,MbiztransactionType biztype
         Where
            biztype.BIZTRANSACTIONTYPEID=stkledger.BIZTRANSACTIONTYPEID and  
            stkledger.STOCKPOSTTYPE IN (0,1) AND   
            stkledger.STOCKLEDGERDATE <= ':asondate'
            :stkledgerreplace
         Group by 
            stkledger.ITEMID

         )stock,Mitem item ,MUOM uom,Mitemstock itemstock,MSTORE store

         where
          stock.itemid=inward.itemid
          and  item.ITEMID=stock.itemid
         and  item.STOCKUOMID=uom.UOMID
         and    item.ItemId=itemstock.ItemId
         and    itemstock.StoreId=store.StoreId
         :criteriareplace 
         
         and stock.stock >0 :storereplaceOU
            
           :filtercondition
";
                    #endregion

                    // When an OU id was given, both store queries get a store.OUID condition
                    // appended after the positive-stock filter. Convert.ToInt64 throws for text
                    // that is not a whole number, so the value reaches the SQL only as a formatted
                    // integer. Without an OU id, the placeholder is simply removed.
                    if (OUiD != "")
                    {
                        strSql = strSql.Replace(":storereplaceOU", " and store.OUID =" + Convert.ToInt64(OUiD));
                        strTotalQry = strTotalQry.Replace(":storereplaceOU", " and store.OUID =" + Convert.ToInt64(OUiD));

                        // The stock adjustment placeholder is filled in both branches. The general
                        // replacement after the Type dispatch then finds nothing left to replace
                        // for this Type.
                        strSql = strSql.Replace(":stockadjustment", stockAdjustment == null ? "" : stockAdjustment);
                        strTotalQry = strTotalQry.Replace(":stockadjustment", stockAdjustment == null ? "" : stockAdjustment);
                    }
                    else
                    {
                        strSql = strSql.Replace(":storereplaceOU", "");
                        strTotalQry = strTotalQry.Replace(":storereplaceOU", "");

                        strSql = strSql.Replace(":stockadjustment", stockAdjustment == null ? "" : stockAdjustment);
                        strTotalQry = strTotalQry.Replace(":stockadjustment", stockAdjustment == null ? "" : stockAdjustment);

                    }
                }
                else if (Type == 7)//Pack
                {
                    #region  pack
                    // Pack grouping. Only each item's DEFAULTPACKID is used for the join, so an
                    // item counts toward the pack stored as its default. The literal 'Pack' goes
                    // in the Type column.
                    strSql = @"select
        'Pack' as Type,
           pack.PackId as Id,pack.PackCode as Code,pack.PackName as Name, 
           :selectreplace 



        from
        (


        Select
          stkledger.ITEMID,
          min(stkledger.STOCKLEDGERDATE) FirstInDate,
          :innerreplace   
        From
          TSTOCKLEDGER stkledger
        Where
          1=1 and  
          stkledger.STOCKPOSTTYPE IN (0) AND   
          stkledger.STOCKLEDGERDATE <= ':asondate'
           :stkledgerreplace
        Group by 
          stkledger.ITEMID )  inward,

        (
        Select
           stkledger.ITEMID,
           SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.GOODQUANTITY ELSE stkledger.GOODQUANTITY *-1 END  ) Stock
           ,SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.POSTEDVALUE ELSE stkledger.POSTEDVALUE *-1 END ) StockValue
           ,max(case when stkledger.stockposttype in (1) then stkledger.stockledgerdate else '01-jan-1899' end) Lastoutdate
        From
            TSTOCKLEDGER stkledger,MbiztransactionType biztype
        Where
           biztype.BIZTRANSACTIONTYPEID=stkledger.BIZTRANSACTIONTYPEID and  
           stkledger.STOCKPOSTTYPE IN (0,1) AND   
           stkledger.STOCKLEDGERDATE <= ':asondate'
           :stockadjustment
           :stkledgerreplace
        Group by 
           stkledger.ITEMID

        )stock,Mitem item ,MUOM uom,Mpack pack:replacestorecondition

        where
         stock.itemid=inward.itemid
         and  item.ITEMID=stock.itemid
        and  item.STOCKUOMID=uom.UOMID
        and    item.DEFAULTPACKID=pack.packId
         :replacestoretablemacthing
       
        :criteriareplace 
        and stock.stock >0
         group by  pack.PackId ,pack.PackCode,pack.PackName   
         :filtercondition 
        order by pack.packcode
";
                    // Same grand-total text as the other groupings.
                    strTotalQry = @"select
      sum((CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1value ELSE stock.stockvalue END)) as TotalAge1Value,
                                     sum((CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2value else
                                         case when stock.stock > inward.inw1 then stock.stockvalue-inw1value else 0 end END ))as TotalAge2Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3value else
                                         case when stock.stock > (inward.inw1+inw2) then stock.stockvalue-(inw1value+inw2value) else 0 end END)) as TotalAge3Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4value else
                                         case when stock.stock > (inward.inw1+inw2+inw3) then stock.stockvalue-(inw1value+inw2value+inw3value) else 0 end END)) as TotalAge4Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5value else
                                         case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value) else 0 end END)) as TotalAge5Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6) THEN inward.inw6value else
                                         case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value+inw5value) else 0 end END)) as TotalAge6Value
           from
           (
           Select
             stkledger.ITEMID,
             min(stkledger.STOCKLEDGERDATE) FirstInDate,
             :innerreplace   
           From
             TSTOCKLEDGER stkledger
           Where
             1=1 and  
             stkledger.STOCKPOSTTYPE IN (0) AND   
             stkledger.STOCKLEDGERDATE <= ':asondate'
           :stkledgerreplace
           Group by 
             stkledger.ITEMID )  inward,

           (
           Select
              stkledger.ITEMID,
              SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.GOODQUANTITY ELSE stkledger.GOODQUANTITY *-1 END ) Stock
             ,SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.POSTEDVALUE ELSE stkledger.POSTEDVALUE *-1 END ) StockValue
             ,max(case when stkledger.stockposttype in (1) then stkledger.stockledgerdate else '01-jan-1899' end) Lastoutdate
           From
               TSTOCKLEDGER stkledger,MbiztransactionType biztype
           Where
              biztype.BIZTRANSACTIONTYPEID=stkledger.BIZTRANSACTIONTYPEID and  
              stkledger.STOCKPOSTTYPE IN (0,1) AND   
              stkledger.STOCKLEDGERDATE <= ':asondate'
               :stockadjustment
              :stkledgerreplace
           Group by 
              stkledger.ITEMID

           
            )stock,Mitem item ,MMATERIALACCOUNT matacc ,Maccount acc,MUOM uom,MitemCategory category:replacestorecondition 

           where
            stock.itemid=inward.itemid
            and  item.ITEMID=stock.itemid
           and  item.STOCKUOMID=uom.UOMID
           and    item.CATEGORYID=category.ITEMCATEGORYID
              and    item.MATERIALACCOUNTID=matacc.MATERIALACCOUNTID
        and     matacc.STOCKACCOUNTID=acc.ACCOUNTID
            :replacestoretablemacthing
            
            :criteriareplace 
            
           and stock.stock >0
            
             :filtercondition
";
                    #endregion
                }
                else if (Type == 8)//SKU
                {



                    #region  sku
                    // SKU grouping through each item's DEFAULTSKUID, ordered by SKU code.
                    strSql = @"select
       'SKU' as Type,
          sku.skuId as Id,sku.skucode as Code,sku.skuname as Name,   
          :selectreplace 

from
       (
Select
         stkledger.ITEMID,
         min(stkledger.STOCKLEDGERDATE) FirstInDate,
         :innerreplace   
       From
         TSTOCKLEDGER stkledger
       Where
         1=1 and  
         stkledger.STOCKPOSTTYPE IN (0) AND   
         stkledger.STOCKLEDGERDATE <= ':asondate'
          :stkledgerreplace
       Group by 
         stkledger.ITEMID )  inward,

       (
       Select
          stkledger.ITEMID,
          SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.GOODQUANTITY ELSE stkledger.GOODQUANTITY *-1 END ) Stock
         ,SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.POSTEDVALUE ELSE stkledger.POSTEDVALUE *-1 END ) StockValue
         ,max(case when stkledger.stockposttype in (1) then stkledger.stockledgerdate else '01-jan-1899' end) Lastoutdate
       From
           TSTOCKLEDGER stkledger,MbiztransactionType biztype
       Where
          biztype.BIZTRANSACTIONTYPEID=stkledger.BIZTRANSACTIONTYPEID and  
          stkledger.STOCKPOSTTYPE IN (0,1) AND   
          stkledger.STOCKLEDGERDATE <= ':asondate'
          :stockadjustment
          :stkledgerreplace
       Group by 
          stkledger.ITEMID

       )stock,Mitem item ,MUOM uom,MSKU sku:replacestorecondition

       where
        stock.itemid=inward.itemid
        and  item.ITEMID=stock.itemid
       and  item.STOCKUOMID=uom.UOMID
       and    item.DEFAULTSKUID=sku.skuid
        :replacestoretablemacthing
 
       :criteriareplace 
       and stock.stock >0
        group by sku.skuId ,sku.skucode ,sku.skuname   
        :filtercondition 
       order by sku.skucode
";
                    // Same grand-total text as the other groupings.
                    strTotalQry = @"select
      sum((CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1value ELSE stock.stockvalue END)) as TotalAge1Value,
                                     sum((CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2value else
                                         case when stock.stock > inward.inw1 then stock.stockvalue-inw1value else 0 end END ))as TotalAge2Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3value else
                                         case when stock.stock > (inward.inw1+inw2) then stock.stockvalue-(inw1value+inw2value) else 0 end END)) as TotalAge3Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4value else
                                         case when stock.stock > (inward.inw1+inw2+inw3) then stock.stockvalue-(inw1value+inw2value+inw3value) else 0 end END)) as TotalAge4Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5value else
                                         case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value) else 0 end END)) as TotalAge5Value,

                                     sum((CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6) THEN inward.inw6value else
                                         case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value+inw5value) else 0 end END)) as TotalAge6Value
           from
           (
           Select
             stkledger.ITEMID,
             min(stkledger.STOCKLEDGERDATE) FirstInDate,
             :innerreplace   
           From
             TSTOCKLEDGER stkledger
           Where
             1=1 and  
             stkledger.STOCKPOSTTYPE IN (0) AND   
             stkledger.STOCKLEDGERDATE <= ':asondate'
           :stkledgerreplace
           Group by 
             stkledger.ITEMID )  inward,

           (
           Select
              stkledger.ITEMID,
              SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.GOODQUANTITY ELSE stkledger.GOODQUANTITY *-1 END ) Stock
             ,SUM(CASE WHEN   stkledger.stockposttype in (0)  THEN stkledger.POSTEDVALUE ELSE stkledger.POSTEDVALUE *-1 END ) StockValue
             ,max(case when stkledger.stockposttype in (1) then stkledger.stockledgerdate else '01-jan-1899' end) Lastoutdate
           From
               TSTOCKLEDGER stkledger,MbiztransactionType biztype
           Where
              biztype.BIZTRANSACTIONTYPEID=stkledger.BIZTRANSACTIONTYPEID and  
              stkledger.STOCKPOSTTYPE IN (0,1) AND   
              stkledger.STOCKLEDGERDATE <= ':asondate'
               :stockadjustment
              :stkledgerreplace
           Group by 
              stkledger.ITEMID

           
            )stock,Mitem item ,MMATERIALACCOUNT matacc ,Maccount acc,MUOM uom,MitemCategory category:replacestorecondition 

           where
            stock.itemid=inward.itemid
            and  item.ITEMID=stock.itemid
           and  item.STOCKUOMID=uom.UOMID
           and    item.CATEGORYID=category.ITEMCATEGORYID
              and    item.MATERIALACCOUNTID=matacc.MATERIALACCOUNTID
        and     matacc.STOCKACCOUNTID=acc.ACCOUNTID
            :replacestoretablemacthing
            
            :criteriareplace 
            
           and stock.stock >0
            
             :filtercondition
";
                    #endregion

                }//sku
                else
                {
                    // Unsupported Type values stop here, before any bucket SQL is built and before
                    // any DAL is created, so the catch block rethrows without a rollback.
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0141);
                }

                // Applied after the dispatch so that every Type gets the stock adjustment
                // fragment. A null fragment becomes an empty string, which leaves the WHERE clause
                // unchanged.
                strSql = strSql.Replace(":stockadjustment", stockAdjustment == null ? "" : stockAdjustment);
                strTotalQry = strTotalQry.Replace(":stockadjustment", stockAdjustment == null ? "" : stockAdjustment);

                // Bucket SQL for one boundary, giving two buckets: up to Age1 days, and older. The
                // blocks for 2 to 5 boundaries follow the same pattern, each adding one bucket.
                // Only the block matching NumberOfAge runs.
                if (NumberOfAge == 1)
                {
                    // Assigns each item's remaining stock to the newest receipts first, which
                    // treats outward movement as consuming the oldest stock. Example: inw1 = 30,
                    // inw2 = 50, net stock = 60. Age1 is 30 because 60 >= 30. Age2: 60 >= 80
                    // fails, but 60 > 30, so it is 60 - 30 = 30. Together they account for all 60
                    // units. The outer SUM then adds these per-item figures within each group.
                    AgeDaySplitUp =
                        @"SUM(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) as Age1GoodQuantity,
SUM(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END) as Age2GoodQuantity";
                    // Value allocation mirrors the quantity logic, but remainders are taken from
                    // the net stock value. Example: inw1 = 30 units worth 300, inw2 = 50 units
                    // worth 400, net stock 60 units worth 550. Age1Value is 300. Age2Value is 550
                    // - 300 = 250, so the bucket values add up to the net stock value.
                    AgeDaySplitUp = AgeDaySplitUp + "," +
                        @"SUM(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1value ELSE stock.stockvalue END) as Age1Value,
SUM(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2value else
    case when stock.stock > inward.inw1 then stock.stockvalue-inw1value else 0 end END) as Age2Value";

                    // Emits the bucket count as a constant column, for example '1as NumberOfAge'.
                    // The trailing comma is there because the label columns follow.
                    AgeDaySplitUp = AgeDaySplitUp + "," + NumberOfAge.ToString() + "as NumberOfAge,";
                    // Label columns carry the boundaries as text: Age1 = 30 gives '30' for the
                    // first bucket and '>30' for the second. The labels end the :selectreplace
                    // block, which is followed directly by the FROM clause, so no trailing comma
                    // is added.
                    AgeDaySplitUp = AgeDaySplitUp + "'" + Age1.ToString() + "' as Age1ReportValue,\r\n'>" + Age1.ToString() + "' as Age2ReportValue\r\n";


                    // DATEDIFF(DAY, ledger date, as-on date) counts whole days back from the as-on
                    // date, so a receipt on the as-on date is 0 days old. With Age1 = 30, a
                    // receipt 30 days old goes to inw1 and one 31 days old goes to inw2. The
                    // inclusive upper bound puts every receipt in exactly one bucket.
                    AgeDayInQry = @"  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age1.ToString() + @"  THEN stkledger.GOODQUANTITY ELSE 0 END ) inw1,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age1.ToString() + @"  THEN stkledger.GOODQUANTITY ELSE 0 END ) inw2 
";

                    // The same split applied to POSTEDVALUE, producing inw1value and inw2value.
                    // Both the value allocation and the totals query read these columns.
                    AgeDayInQry = AgeDayInQry + "," +
                        @"  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age1.ToString() + @"  THEN stkledger.POSTEDVALUE ELSE 0 END ) inw1value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age1.ToString() + @"  THEN stkledger.POSTEDVALUE ELSE 0 END ) inw2value 
";

                }
                // Two boundaries, three buckets. Example allocation: inw1 = 20, inw2 = 40, inw3 =
                // 100, net stock = 70. Age1 is 20. Age2 is 40 because 70 >= 60. Age3 is 70 - 60 =
                // 10 because 70 < 160 but 70 > 60. The total is 70.
                if (NumberOfAge == 2)
                {
                    AgeDaySplitUp =
                        @"SUM(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) as Age1GoodQuantity,
SUM(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END) as Age2GoodQuantity,
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END) as Age3GoodQuantity";
                    AgeDaySplitUp = AgeDaySplitUp + "," +
                        @"SUM(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1value ELSE stock.stockvalue END) as Age1Value,
SUM(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2value else
    case when stock.stock > inward.inw1 then stock.stockvalue-inw1value else 0 end END) as Age2Value,
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3value else
    case when stock.stock > (inward.inw1+inw2) then stock.stockvalue-(inw1value+inw2value) else 0 end END) as Age3Value";
                    // Same constant bucket-count column as in the one-boundary block, for example
                    // '2as NumberOfAge', followed by a comma because the label columns come next.
                    AgeDaySplitUp = AgeDaySplitUp + "," + NumberOfAge.ToString() + "as NumberOfAge,";
                    // With Age1 = 30 and Age2 = 90, the labels are '30', '90' and '>90'. Each
                    // label is the upper bound of its bucket, except the last, which shows the
                    // open-ended oldest bucket.
                    AgeDaySplitUp = AgeDaySplitUp + "'" + Age1.ToString() + "' as Age1ReportValue,\r\n'" + Age2.ToString() + "' as Age2ReportValue,\r\n'>" + Age2.ToString() + "' as Age3ReportValue\r\n";
                    // The middle bucket uses > Age1 and <= Age2. With boundaries 30 and 90, a
                    // receipt 90 days old lands in inw2 and one 91 days old lands in inw3.
                    AgeDayInQry = @"  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age1.ToString() + @"  THEN stkledger.GOODQUANTITY ELSE 0 END ) inw1,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age1.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age2.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw2,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age2.ToString() + @"  THEN stkledger.GOODQUANTITY ELSE 0 END ) inw3 
";

                    // Value columns use the same day ranges as the quantity columns above, so
                    // inwNvalue always describes the same receipts as inwN.
                    AgeDayInQry = AgeDayInQry + "," +
                        @"   SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age1.ToString() + @"  THEN stkledger.POSTEDVALUE ELSE 0 END ) inw1value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age1.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age2.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw2value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age2.ToString() + @"  THEN stkledger.POSTEDVALUE ELSE 0 END ) inw3value 
";

                }

                // Three boundaries, four buckets. Example: inw1..inw4 = 10, 20, 30, 40 and net
                // stock 45. Age1 is 10. Age2 is 20 because 45 >= 30. Age3 is 45 - 30 = 15 because
                // 45 < 60 but 45 > 30. Age4 is 0 because 45 is neither >= 100 nor > 60.
                if (NumberOfAge == 3)
                {
                    AgeDaySplitUp =
                        @"SUM(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) as Age1GoodQuantity,
SUM(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END) as Age2GoodQuantity,
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END) as Age3GoodQuantity,
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4 else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stock-(inw1+inw2+inw3) else 0 end END)  as Age4GoodQuantity";
                    AgeDaySplitUp = AgeDaySplitUp + "," +
                        @"SUM(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1value ELSE stock.stockvalue END) as Age1Value,
SUM(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2value else
    case when stock.stock > inward.inw1 then stock.stockvalue-inw1value else 0 end END) as Age2Value,
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3value else
    case when stock.stock > (inward.inw1+inw2) then stock.stockvalue-(inw1value+inw2value) else 0 end END) as Age3Value,
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4value else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stockvalue-(inw1value+inw2value+inw3value) else 0 end END)  as Age4Value";
                    // Constant bucket-count column, here '3as NumberOfAge', followed by a comma
                    // for the four label columns.
                    AgeDaySplitUp = AgeDaySplitUp + "," + NumberOfAge.ToString() + "as NumberOfAge,";
                    // Boundaries 30, 60 and 90 give the labels '30', '60', '90' and '>90'.
                    AgeDaySplitUp = AgeDaySplitUp + "'" + Age1.ToString() + "' as Age1ReportValue,\r\n'" + Age2.ToString() + "' as Age2ReportValue,\r\n'" + Age3.ToString() + "' as Age3ReportValue,\r\n'>" + Age3.ToString() + "' as Age4ReportValue\r\n";

                    // Inward split into four day ranges: at most Age1, above Age1 up to Age2,
                    // above Age2 up to Age3, and above Age3.
                    AgeDayInQry = @"  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age1.ToString() + @"  THEN stkledger.GOODQUANTITY ELSE 0 END ) inw1,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age1.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age2.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw2,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age2.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age3.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw3,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age3.ToString() + @"  THEN stkledger.GOODQUANTITY ELSE 0 END ) inw4 
";
                    // Value versions of the four inward ranges, named inw1value to inw4value.
                    AgeDayInQry = AgeDayInQry + "," +
                        @"  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age1.ToString() + @"  THEN stkledger.POSTEDVALUE ELSE 0 END ) inw1value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age1.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age2.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw2value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age2.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age3.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw3value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age3.ToString() + @"  THEN stkledger.POSTEDVALUE ELSE 0 END ) inw4value 
";
                }

                // Four boundaries, five buckets. Each further bucket takes its full inward amount
                // only if net stock covers every newer bucket plus itself. Otherwise it takes
                // whatever remains above the newer buckets, or zero. Example: inward 10, 20, 30,
                // 40, 50 with net stock 75 gives 10, 20, 30, 15, 0.
                if (NumberOfAge == 4)
                {
                    AgeDaySplitUp =
                        @"SUM(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) as Age1GoodQuantity,
SUM(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END )as Age2GoodQuantity,
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END ) as Age3GoodQuantity,
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4 else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stock-(inw1+inw2+inw3) else 0 end END) as Age4GoodQuantity,
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stock-(inw1+inw2+inw3+inw4) else 0 end END) as Age5GoodQuantity";
                    // Value allocation for five buckets. Example: inward values 100, 200, 300,
                    // 400, 500 for quantities 10, 20, 30, 40, 50, and net stock 75 units worth
                    // 750. The result is 100, 200, 300, then 750 - 600 = 150, then 0.
                    AgeDaySplitUp = AgeDaySplitUp + "," +
                        @"SUM(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1value ELSE stock.stockvalue END) as Age1Value,
SUM(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2value else
    case when stock.stock > inward.inw1 then stock.stockvalue-inw1value else 0 end END )as Age2Value,
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3value else
    case when stock.stock > (inward.inw1+inw2) then stock.stockvalue-(inw1value+inw2value) else 0 end END ) as Age3Value,
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4value else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stockvalue-(inw1value+inw2value+inw3value) else 0 end END) as Age4Value,
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5value else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value) else 0 end END) as Age5Value";
                    // Constant bucket-count column, here '4as NumberOfAge', followed by a comma
                    // for the five label columns.
                    AgeDaySplitUp = AgeDaySplitUp + "," + NumberOfAge.ToString() + "as NumberOfAge,";
                    // Boundaries 15, 30, 60 and 120 give the labels '15', '30', '60', '120' and
                    // '>120'.
                    AgeDaySplitUp = AgeDaySplitUp + "'" + Age1.ToString() + "' as Age1ReportValue,\r\n'" + Age2.ToString() + "' as Age2ReportValue,\r\n'" + Age3.ToString() + "' as Age3ReportValue,\r\n'" + Age4.ToString() + "' as Age4ReportValue,\r\n'>" + Age4.ToString() + "' as Age5ReportValue\r\n";


                    // Inward quantities split into five day ranges, the last being everything
                    // older than Age4.
                    AgeDayInQry = @"  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age1.ToString() + @"  THEN stkledger.GOODQUANTITY ELSE 0 END ) inw1,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age1.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age2.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw2,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age2.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age3.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw3,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age3.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age4.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw4,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age4.ToString() + @"  THEN stkledger.GOODQUANTITY ELSE 0 END ) inw5 
";


                    // Value versions of the five inward ranges.
                    AgeDayInQry = AgeDayInQry + "," +
                        @"  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age1.ToString() + @"  THEN stkledger.POSTEDVALUE ELSE 0 END ) inw1value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age1.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age2.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw2value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age2.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age3.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw3value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age3.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age4.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw4value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age4.ToString() + @"  THEN stkledger.POSTEDVALUE ELSE 0 END ) inw5value 
";

                }
                // Five boundaries, six buckets: the largest case. Here the inward subquery already
                // produces inw1 to inw6, so the padding loop below adds nothing.
                if (NumberOfAge == 5)
                {
                    AgeDaySplitUp =
                        @"SUM(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) as Age1GoodQuantity,
SUM(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END )as Age2GoodQuantity,
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END) as Age3GoodQuantity,
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4 else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stock-(inw1+inw2+inw3) else 0 end END) as Age4GoodQuantity,
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stock-(inw1+inw2+inw3+inw4) else 0 end END) as Age5GoodQuantity,
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6) THEN inward.inw6 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5) then stock.stock-(inw1+inw2+inw3+inw4+inw5) else 0 end END) as Age6GoodQuantity
";
                    // Value allocation for six buckets. The last bucket's remainder subtracts the
                    // five newer inward values from the net stock value.
                    AgeDaySplitUp = AgeDaySplitUp + "," +
                        @"SUM(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1value ELSE stock.stockvalue END) as Age1Value,
SUM(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2value else
    case when stock.stock > inward.inw1 then stock.stockvalue-inw1value else 0 end END )as Age2Value,
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3value else
    case when stock.stock > (inward.inw1+inw2) then stock.stockvalue-(inw1value+inw2value) else 0 end END) as Age3Value,
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4value else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stockvalue-(inw1value+inw2value+inw3value) else 0 end END) as Age4Value,
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5value else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value) else 0 end END) as Age5Value,
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6) THEN inward.inw6value else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value+inw5value) else 0 end END) as Age6Value
";
                    // Constant bucket-count column, here '5as NumberOfAge', followed by a comma
                    // for the six label columns.
                    AgeDaySplitUp = AgeDaySplitUp + "," + NumberOfAge.ToString() + "as NumberOfAge,";

                    // Boundaries 7, 15, 30, 60 and 90 give the labels '7', '15', '30', '60', '90'
                    // and '>90'.
                    AgeDaySplitUp = AgeDaySplitUp + "'" + Age1.ToString() + "' as Age1ReportValue,\r\n'" + Age2.ToString() + "' as Age2ReportValue,\r\n'" + Age3.ToString() + "' as Age3ReportValue,\r\n'" + Age4.ToString() + "' as Age4ReportValue,\r\n'" + Age5.ToString() + "' as Age5ReportValue,\r\n'>" + Age5.ToString() + "' as Age6ReportValue\r\n";

                    // Inward quantities split into six day ranges, ending with everything older
                    // than Age5.
                    AgeDayInQry = @"  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age1.ToString() + @"  THEN stkledger.GOODQUANTITY ELSE 0 END ) inw1,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age1.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age2.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw2,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age2.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age3.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw3,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age3.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age4.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw4,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age4.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age5.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw5,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age5.ToString() + @"  THEN stkledger.GOODQUANTITY ELSE 0 END ) inw6 
";

                    // Value versions of the six inward ranges, inw1value to inw6value.
                    AgeDayInQry = AgeDayInQry + "," +
                        @"  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age1.ToString() + @"  THEN stkledger.POSTEDVALUE ELSE 0 END ) inw1value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age1.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age2.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw2value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age2.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age3.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw3value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age3.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age4.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw4value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age4.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  <=" + Age5.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw5value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + AsOnDate + "')  > " + Age5.ToString() + @"  THEN stkledger.POSTEDVALUE ELSE 0 END ) inw6value 
";
                }


                // HAVING text for :filtercondition. It repeats the bucket quantity expressions
                // instead of referring to the select aliases, because HAVING is evaluated before
                // the select list. It stays empty unless zeroValue is 0 or 1. In the detail query
                // it follows the GROUP BY. In the total query, which has no GROUP BY, it tests the
                // whole result as one group.
                string strHavingCondtion = "";
                // Mode 0: every bucket quantity summed over the group must be exactly zero.
                // Because each item's allocation is non-negative whenever its net stock is within
                // its inward total, this keeps only groups whose buckets all sum to nothing.
                if (zeroValue == 0)
                {
                    if (NumberOfAge == 1)
                    {
                        // Only the bucket expressions for the chosen count are tested. With one
                        // boundary, both the Age1 and Age2 quantities must sum to zero.
                        strHavingCondtion =
                               @" having SUM(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) =0 and 
SUM(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END) =0";
                    }
                    if (NumberOfAge == 2)
                    {
                        strHavingCondtion =
                               @" having SUM(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) =0 and 
SUM(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END) =0 and
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END) =0";
                    }


                    if (NumberOfAge == 3)
                    {
                        strHavingCondtion =
                               @" having SUM(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END)  =0 and 
SUM(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END)  =0 and
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END) =0 and 
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4 else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stock-(inw1+inw2+inw3) else 0 end END)  =0 ";
                    }

                    if (NumberOfAge == 4)
                    {
                        strHavingCondtion = @"having SUM(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END)  =0 and
SUM(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END ) =0 and
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END )  =0 and
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4 else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stock-(inw1+inw2+inw3) else 0 end END)  =0 and
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stock-(inw1+inw2+inw3+inw4) else 0 end END)  =0 ";
                    }

                    if (NumberOfAge == 5)
                    {
                        strHavingCondtion = @"having SUM(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END)  =0 and
SUM(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END ) =0 and 
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END) =0 and 
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4 else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stock-(inw1+inw2+inw3) else 0 end END)  =0 and 
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stock-(inw1+inw2+inw3+inw4) else 0 end END) =0 and 
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6) THEN inward.inw6 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5) then stock.stock-(inw1+inw2+inw3+inw4+inw5) else 0 end END)  =0  
";
                    }

                }
                else if (zeroValue == 1)
                {
                    // Mode 1: every bucket quantity must be positive. For example, a group with 40
                    // units in the first bucket and 0 in the second is dropped.
                    if (NumberOfAge == 1)
                    {
                        strHavingCondtion =
                               @" having SUM(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END)>0 and 
SUM(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END)>0";
                    }
                    if (NumberOfAge == 2)
                    {
                        strHavingCondtion =
                               @" having SUM(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END)>0 and 
SUM(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END)>0 and
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END)>0";
                    }


                    if (NumberOfAge == 3)
                    {
                        strHavingCondtion =
                               @" having SUM(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) >0 and 
SUM(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END) >0 and
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END)>0 and 
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4 else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stock-(inw1+inw2+inw3) else 0 end END) >0 ";
                    }

                    if (NumberOfAge == 4)
                    {
                        strHavingCondtion = @"having SUM(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) >0 and
SUM(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END )>0 and
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END ) >0 and
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4 else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stock-(inw1+inw2+inw3) else 0 end END) >0 and
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stock-(inw1+inw2+inw3+inw4) else 0 end END) >0 ";
                    }

                    if (NumberOfAge == 5)
                    {
                        strHavingCondtion = @"having SUM(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) >0 and
SUM(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END )>0 and 
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END)>0 and 
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4 else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stock-(inw1+inw2+inw3) else 0 end END) >0 and 
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stock-(inw1+inw2+inw3+inw4) else 0 end END)>0 and 
SUM(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6) THEN inward.inw6 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5) then stock.stock-(inw1+inw2+inw3+inw4+inw5) else 0 end END) >0  
";
                    }
                }
                // Pads the inward subquery with zero columns up to inw6 and inw6value, because the
                // total query always reads six buckets. Example: NumberOfAge = 2 produces
                // inw1..inw3, so the loop adds inw4, inw5 and inw6 plus their value columns as 0.
                // With NumberOfAge = 5 the loop starts at 7 and adds nothing.
                for (int age = NumberOfAge + 2; age <= 6; age++)
                {
                    AgeDayInQry = AgeDayInQry + ", 0 inw" + age.ToString() + ", 0 inw" + age.ToString() + "value ";
                }


                // Placeholder names and values are paired by position, so the two arrays must stay
                // in the same order. By this point :stockadjustment has already been replaced in
                // both queries. Placeholders not listed here, such as :criteriareplace,
                // :stkledgerreplace, :replacestorecondition and :replacestoretablemacthing, are
                // left for the criteria methods that follow.
                string[] paramname = new string[] { "asondate", "selectreplace", "innerreplace", "filtercondition", "stockadjustment" };
                object[] paramvalue = new object[] { AsOnDate, AgeDaySplitUp, AgeDayInQry, strHavingCondtion, stockAdjustment };


                // Named substitution comes first, then ApplyStockAgeingCriteria receives the
                // partly filled detail query together with the Type and the full criteria.
                strSql = commonFunctionFrameDAL.ChangedByNamedParam(strSql, paramname, paramvalue);
                strSql = ApplyStockAgeingCriteria(Type, strSql, CriteriaDTO);

                // The total query goes through the same substitution but uses the separate
                // ApplyStockAgeingCriteriaTotal method, so its criteria are applied independently
                // of the detail query.
                strTotalQry = commonFunctionFrameDAL.ChangedByNamedParam(strTotalQry, paramname, paramvalue);
                strTotalQry = ApplyStockAgeingCriteriaTotal(Type, strTotalQry, CriteriaDTO);

                // The DAL is created only after both queries are fully built. From here on, a
                // failure leaves a non-null objGenericBLL that the catch block rolls back.
                objGenericBLL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Count mode skips the total query and JSON entirely and returns only the number
                // of rows the detail query would produce.
                if (!Count)
                {
                    // The detail rows are paged with FirstNumber and MaxResult as given by the
                    // caller.
                    IList<StockAgeingReportDTO> lstStockAgeingReportDTO = objGenericBLL.ExceuteSelectQuery<StockAgeingReportDTO>(strSql, LoginDTO, FirstNumber, MaxResult, null);


                    // The total query is run with -1 for both paging arguments, unlike the paged
                    // detail call. Its first row supplies the grand totals.
                    IList<StockAgeingReportDTO> lstTotalStockAgeingReportDTO = objGenericBLL.ExceuteSelectQuery<StockAgeingReportDTO>(strTotalQry, LoginDTO, -1, -1, null);
                    // Copies the same grand totals onto every detail row, so each page carries the
                    // totals for the whole report, not just for the rows on that page.
                    for (int intcount = 0; intcount < lstStockAgeingReportDTO.Count; intcount++)
                    {
                        // The totals query can return no row, for example when its HAVING clause
                        // rejects the whole result. In that case the detail rows keep whatever
                        // total values they were loaded with.
                        if (lstTotalStockAgeingReportDTO.Count > 0)
                        {
                            lstStockAgeingReportDTO[intcount].TotalAge1Value = lstTotalStockAgeingReportDTO[0].TotalAge1Value;
                            lstStockAgeingReportDTO[intcount].TotalAge2Value = lstTotalStockAgeingReportDTO[0].TotalAge2Value;
                            lstStockAgeingReportDTO[intcount].TotalAge3Value = lstTotalStockAgeingReportDTO[0].TotalAge3Value;
                            lstStockAgeingReportDTO[intcount].TotalAge4Value = lstTotalStockAgeingReportDTO[0].TotalAge4Value;
                            lstStockAgeingReportDTO[intcount].TotalAge5Value = lstTotalStockAgeingReportDTO[0].TotalAge5Value;
                            lstStockAgeingReportDTO[intcount].TotalAge6Value = lstTotalStockAgeingReportDTO[0].TotalAge6Value;
                            // The overall total is the sum of all six bucket totals. Buckets
                            // beyond the chosen count contribute their padded zero results.
                            // Example: totals of 300, 250, 0, 0, 0, 0 give 550.
                            lstStockAgeingReportDTO[intcount].TotalAgeValue = lstTotalStockAgeingReportDTO[0].TotalAge1Value + lstTotalStockAgeingReportDTO[0].TotalAge2Value + lstTotalStockAgeingReportDTO[0].TotalAge3Value + lstTotalStockAgeingReportDTO[0].TotalAge4Value + lstTotalStockAgeingReportDTO[0].TotalAge5Value
                                + lstTotalStockAgeingReportDTO[0].TotalAge6Value;
                        }
                    }
                    // Serializes the detail list after the totals are copied in. Commit is then
                    // called before the JSON is returned.
                    string strJSON1 = commonFunctionFrameDAL.SerializeJosn(lstStockAgeingReportDTO);
                    objGenericBLL.Commit();
                    return strJSON1;


                }
                else
                {


                    // TotalCountSql runs on the fully built detail query, so the count reflects
                    // the same criteria and HAVING filter as the rows. The number is returned as
                    // text so both modes return a string.
                    int RecordCount = objGenericBLL.TotalCountSql(strSql, LoginDTO, false);
                    return Convert.ToString(RecordCount);
                }
            }
            catch (Exception Dex)
            {
                // Rolls back only when the DAL was created. Errors from validation or query
                // building leave objGenericBLL null and skip this step.
                if (objGenericBLL != null)
                {
                    objGenericBLL.Rollback();
                }
                // Every failure is passed on to the caller after any rollback. Nothing is
                // swallowed, and no partial JSON is returned.
                throw Dex;
            }
            finally
            {
                // Drops both references on every exit path, whether the call returned normally or
                // threw.
                commonFunctionFrameDAL = null;
                objGenericBLL = null;
            }


        }
    }
}
