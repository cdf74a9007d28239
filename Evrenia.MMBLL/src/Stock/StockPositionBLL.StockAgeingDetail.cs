/*
 * Builds and runs a stock ageing report, returning its rows as JSON or, on request, only the row
 * count. StockAgeingDetailReport reads day cut-offs and filters from the first criteria section
 * and checks them. It then picks a pair of SQL templates by Type: one query yields detail rows and
 * the other yields grand totals. Next it generates the bucket columns and per-bucket sums for one
 * to six cut-offs and fills the templates' colon placeholders. The stock adjustment criterion goes
 * through ToStockAdjustmentFilter first, so only its rebuilt conditions reach the SQL. Both
 * queries then pass through ApplyStockAgeingCriteria and run on one lazy-loading DAL session,
 * which is rolled back if a later step throws.
 */
#region Namespaces

using Oracle.DataAccess.Client;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Stock;
using Evrenia.MMBLL.Stock;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

#endregion

namespace Evrenia.MMBLL.Stock
{
    public partial class StockPositionBLL : IStockPositionBLL
    {


        /// <summary>
        /// Type selects the grouping and the label in the Type column: 0 Account, 1 ItemCategory, 2
        /// ItemSubCategory, 3 ItemGroup, 4 ItemBrand, 5 Model, 6 Store, 7 Pack, 8 SKU. Any other
        /// value is refused before any database work. FirstNumber and MaxResult are handed only to
        /// the detail query; the totals query gets -1 for both. With Count true the method returns
        /// the detail query's row count as a string, and the totals query is never run. LoginDTO
        /// picks the SQL dialect and is handed to the DAL session.
        /// </summary>
        public string StockAgeingDetailReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // One helper instance serves the whole call: it converts the period date from epoch,
            // substitutes the named placeholders in both queries and serializes the detail rows to
            // JSON at the end.
            ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();
            // Stays null until both query texts are complete, so the catch block can tell whether
            // a DAL session exists that needs rolling back. Validation errors thrown before that
            // point skip the rollback.
            IGenericLazyLoadingFrameDAL lazyDAL = null;
            try
            {


                // Defaults the as-on date to today when no periodtodate criterion is sent. The
                // dd-MMM-yyyy text is spliced between quotes into every ledger date filter and
                // DATEDIFF call, so its month abbreviation follows the current culture of the
                // running thread.
                string date = DateTime.Now.ToString("dd-MMM-yyyy");
                // selectage collects the bucket columns for :selectreplace and innercondition
                // collects the per-bucket sums for :innerreplace. storecriteria keeps the ouid
                // value, which only the Store grouping uses.
                string selectage = "";
                string innercondition = "";
                string storecriteria = "";
                // -1 marks "not sent" for NumberOfAge and for each of the six cut-offs. The
                // presence checks below rely on that marker, so a real cut-off of -1 would read as
                // missing.
                int NumberOfAge = -1;
                int Age1 = -1;
                int Age2 = -1;
                int Age3 = -1;
                int Age4 = -1;
                int Age5 = -1;
                int Age6 = -1;
                // Counts how many age1 to age6 attributes were seen. A name sent twice counts
                // twice, so this is the number of age entries and not the number of distinct
                // cut-offs.
                int TotalAge = 0;
                // The default of 2 matches neither 0 nor 1 further down, so without a zerovalue
                // criterion no extra bucket filter is added to the query.
                int ZeroValue = 2;
                // Holds the stock adjustment conditions after ToStockAdjustmentFilter has rebuilt
                // them. When no such criterion is sent it stays empty and :stockadjustment is
                // replaced with nothing.
                string StockAdjustment = "";
                string StoreId = "";
                // A null criteria object is refused before any field is read.
                if (CriteriaDTO == null)
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                // At least one section is required, because only section 0 is read below; any
                // further sections are ignored by this loop.
                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                    throw new NotFoundException(ExceptionMessages.UNID0078);
                // Every attribute of section 0 is compared, lower-cased, against each known name,
                // so names match without regard to case. When a name repeats, the later value
                // overwrites the earlier one. Unknown names are skipped here but stay in
                // CriteriaDTO for ApplyStockAgeingCriteria.
                for (int cnt = 0; cnt < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; cnt++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldName.ToLower() == "numberofage")
                    {
                        // Declares how many cut-offs the caller means to send. It must equal the
                        // number of age attributes actually sent, which is checked after the loop.
                        NumberOfAge = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldName.ToLower() == "age1")
                    {
                        // Each age value is a day count converted to int; text that is not a whole
                        // number makes the conversion throw and the call fails. Each match also
                        // bumps TotalAge for the count check.
                        Age1 = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldValue);
                        TotalAge++;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldName.ToLower() == "age2")
                    {
                        Age2 = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldValue);
                        TotalAge++;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldName.ToLower() == "age3")
                    {
                        Age3 = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldValue);
                        TotalAge++;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldName.ToLower() == "age4")
                    {
                        Age4 = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldValue);
                        TotalAge++;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldName.ToLower() == "age5")
                    {
                        Age5 = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldValue);
                        TotalAge++;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldName.ToLower() == "age6")
                    {
                        Age6 = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldValue);
                        TotalAge++;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldName.ToLower() == "periodtodate")
                    {
                        // periodtodate arrives as an epoch number. It is read as a long, turned
                        // into a DateTime by FromEpoch and formatted the same way as the default
                        // date, replacing today as the as-on date.
                        date = Common.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldValue)).ToString("dd-MMM-yyyy");
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldName.ToLower() == "ouid")
                    {
                        // Read as text and used only by the Store grouping, where it is converted
                        // to a long before it reaches the SQL.
                        storecriteria = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldName.ToLower() == "zerovalue")
                    {
                        // 0 keeps only rows whose bucket quantities are all zero, and 1 keeps only
                        // rows whose bucket quantities are all above zero. Any other number adds
                        // no filter.
                        ZeroValue = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldValue);

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldName.ToLower() == "stockadjustment")
                    {
                        // The raw text is rebuilt condition by condition from its parsed parts.
                        // Text that does not fit the allowed pattern throws here, before any
                        // template is chosen.
                        StockAdjustment = ToStockAdjustmentFilter(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldValue));
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldName.ToLower() == "storeid")
                    {
                        StoreId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[cnt].FieldValue);
                    }
                }
                // Example: NumberOfAge 3 with age1, age2 and age3 gives TotalAge 3 and passes.
                // Adding age4 gives 4 and throws. If numberofage is never sent it stays -1, which
                // no count of zero or more can equal, so this exception is raised.
                if (TotalAge != NumberOfAge)
                {
                    throw new MethodNotAllowedException("Pass NumberOfAge Correctly");
                }
                if (date == "")
                    throw new NotFoundException(ExceptionMessages.UNID0079);
                if (NumberOfAge == -1)
                    throw new NotFoundException(ExceptionMessages.UNID0080);
                // Equal counts are not enough: each of Age1 to AgeN must actually hold a value.
                // For example, NumberOfAge 2 sent with age1 and age3 passes the count check but
                // fails here because Age2 is still -1.
                if (NumberOfAge == 1)
                {
                    if (Age1 == -1)
                        throw new NotFoundException(ExceptionMessages.UNID0081);
                }
                if (NumberOfAge == 2)
                {
                    if (Age1 == -1 || Age2 == -1)
                        throw new NotFoundException(ExceptionMessages.UNID0082);
                }
                if (NumberOfAge == 3)
                {
                    if (Age1 == -1 || Age2 == -1 || Age3 == -1)
                        throw new NotFoundException(ExceptionMessages.UNID0083);
                }
                if (NumberOfAge == 4)
                {
                    if (Age1 == -1 || Age2 == -1 || Age3 == -1 || Age4 == -1)
                        throw new NotFoundException(ExceptionMessages.UNID0084);
                }
                if (NumberOfAge == 5)
                {
                    if (Age1 == -1 || Age2 == -1 || Age3 == -1 || Age4 == -1 || Age5 == -1)
                        throw new NotFoundException(ExceptionMessages.UNID0085);
                }
                if (NumberOfAge == 6)
                {
                    if (Age1 == -1 || Age2 == -1 || Age3 == -1 || Age4 == -1 || Age5 == -1 || Age6 == -1)
                        throw new NotFoundException(ExceptionMessages.UNID0086);
                }
                // Only Age1 to Age6 exist, so a count above 6 can only come from repeated age
                // names. For example, age1 sent twice plus age2 to age6 gives 7, which is refused
                // here.
                if (NumberOfAge > 6)
                {
                    throw new MethodNotAllowedException("Only 5 Age is Supported>>" + NumberOfAge.ToString());
                }
                #region BusinessLogic
                // StockRestructure becomes the detail query and criteria becomes the totals query.
                // Each Type branch assigns both, and every later step edits the two in parallel.
                string StockRestructure = "";
                string criteria = "";
                // Each branch differs only in the grouping table joined to the item, the Id, Code
                // and Name columns taken from it, the Type label and the ORDER BY. The ledger
                // subqueries are the same shape in every branch.
                if (Type == 0)
                {
                    #region SelectCommands

                    // Account grouping: the item reaches its account through
                    // MMATERIALACCOUNT.STOCKACCOUNTID. The inward subquery takes type 0 ledger
                    // lines up to the as-on date per item, with the earliest date as FirstInDate
                    // and the bucket sums from :innerreplace. The stock subquery nets types 0 and
                    // 1 (0 added, 1 subtracted) into Stock and StockValue and keeps the latest
                    // type 1 date, with a sentinel date when an item has none. Only items with
                    // positive net stock are kept; :filtercondition then receives the zero-value
                    // filter.
                    StockRestructure = @"select
          'Account' as Type,
             acc.ACCOUNTID as Id,acc.ACCOUNTCODE as Code,acc.ACCOUNTNAME as Name,
             item.ITEMID as ItemId,item.ITEMCODE as ItemCode,item.ITEMNAME as ItemName,
             item.STOCKUOMID as UOMId,uom.UomCode as UOMCode,uom.UomName as UOMName,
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
              biztype.BIZTRANSACTIONTYPEID=stkledger.BIZTRANSACTIONTYPEID  and  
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

            :filtercondition
          
          order by acc.ACCOUNTCODE
";
                    // The totals query sums each bucket's value across all matching items into one
                    // row. Worked example for one item: inw1 = 40 worth 400, inw2 = 50 worth 500,
                    // inw3 = 30 worth 300, stock 100 worth 1000. TotalAge1Value adds 400 because
                    // 100 >= 40. TotalAge2Value adds 500 because 100 >= 90. TotalAge3Value adds
                    // 1000 - 900 = 100 because 100 < 120 but 100 > 90. It always refers to inw1
                    // through inw6, so all six columns must exist.
                    criteria = @"select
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
                else if (Type == 1)
                {
                    #region  Category

                    // Item category grouping: Id, Code and Name come from MitemCategory joined on
                    // item.CATEGORYID, and rows are ordered by category code. The ledger
                    // subqueries and placeholders match the Account template.
                    StockRestructure = @"select
           'ItemCategory' as Type,
              category.ITEMCATEGORYID as Id,category.ITEMCATEGORYCODE as Code,category.ITEMCATEGORYNAME as Name,
              item.ITEMID as ItemId,item.ITEMCODE as ItemCode,item.ITEMNAME as ItemName,
              item.STOCKUOMID as UOMId,uom.UomCode as UOMCode,uom.UomName as UOMName,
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
           
             :filtercondition
           order by category.ITEMCATEGORYCODE
";
                    // The totals text for this grouping is the same as the Account one, joining
                    // category, material account and account tables around the item.
                    criteria = @"select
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
                else if (Type == 2)
                {
                    #region  SubCategory

                    // Subcategory grouping: the item joins MitemSubCategory on SUBCATEGORYID. In
                    // the stock subquery :stkledgerreplace comes before :stockadjustment, the
                    // reverse of the Account template; both sit in the same WHERE list.
                    StockRestructure = @"select
          'ItemSubCategory' as Type,
             subcategory.ITEMSUBCATEGORYID as Id,subcategory.ITEMSUBCATEGORYCODE as Code,subcategory.ITEMSUBCATEGORYNAME as Name,
             item.ITEMID as ItemId,item.ITEMCODE as ItemCode,item.ITEMNAME as ItemName,
             item.STOCKUOMID as UOMId,uom.UomCode as UOMCode,uom.UomName as UOMName,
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
             :stockadjustment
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
          
            :filtercondition
          order by subcategory.ITEMSUBCATEGORYCODE
";
                    // Totals for the subcategory grouping use the same category and material
                    // account joins as the other non-Store groupings, not the subcategory table.
                    criteria = @"select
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
                else if (Type == 3)
                {
                    #region ItemGroup

                    // Item group grouping: the item joins MitemGroup on ITEMGROUPID. Here
                    // :replacestoretablemacthing comes after the positive-stock test rather than
                    // before :criteriareplace, so whatever text is put there lands later in the
                    // WHERE clause.
                    StockRestructure = @"select
         'ItemGroup' as Type,
            itemgroup.ITEMGROUPID as Id,itemgroup.ITEMGROUPCODE as Code,itemgroup.ITEMGROUPNAME as Name,
            item.ITEMID as ItemId,item.ITEMCODE as ItemCode,item.ITEMNAME as ItemName,
            item.STOCKUOMID as UOMId,uom.UomCode as UOMCode,uom.UomName as UOMName,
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
            :stockadjustment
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
         
           :filtercondition
         order by itemgroup.ITEMGROUPCODE
";
                    // Same totals text as the Account grouping, with no reference to the item
                    // group table.
                    criteria = @"select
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
                else if (Type == 4)
                {
                    #region ItemBrand

                    // Brand grouping: the item joins MitemBrand on ITEMBRANDID, and rows are
                    // ordered by brand code.
                    StockRestructure = @"select
           'ItemBrand' as Type,
              itembrand.ITEMBRANDID as Id,itembrand.ITEMBRANDCODE as Code,itembrand.ITEMBRANDNAME as Name,
              item.ITEMID as ItemId,item.ITEMCODE as ItemCode,item.ITEMNAME as ItemName,
              item.STOCKUOMID as UOMId,uom.UomCode as UOMCode,uom.UomName as UOMName,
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
              :stockadjustment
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
           
             :filtercondition
           order by itembrand.ITEMBRANDCODE
";
                    // Same totals text as the Account grouping; brand plays no part in it.
                    criteria = @"select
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
                else if (Type == 5)
                {

                    #region ItemModel

                    // Model grouping: the item joins MMODEL on MODELID, and rows are ordered by
                    // model code.
                    StockRestructure = @"select
          'Model' as Type,
             model.MODELID as Id,model.MODELCODE as Code,model.MODELNAME as Name,
             item.ITEMID as ItemId,item.ITEMCODE as ItemCode,item.ITEMNAME as ItemName,
             item.STOCKUOMID as UOMId,uom.UomCode as UOMCode,uom.UomName as UOMName,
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
             :stockadjustment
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
 :filtercondition
          order by model.MODELCODE
";
                    // Same totals text as the Account grouping; model plays no part in it.
                    criteria = @"select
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
                else if (Type == 6)
                {
                    #region Store

                    // Store grouping: the item joins Mitemstock and then MSTORE, so an item
                    // appears once per store that holds a Mitemstock row for it. The ledger
                    // subqueries still group by ITEMID alone, so those rows repeat the item's
                    // bucket figures. This template has no :stockadjustment and no store-table
                    // placeholders; :storereplaceOU takes their place.
                    StockRestructure = @"select
         'Store' as Type,
            store.StoreId as Id,store.StoreCode as Code,store.StoreName as Name,
            item.ITEMID as ItemId,item.ITEMCODE as ItemCode,item.ITEMNAME as ItemName,
            item.STOCKUOMID as UOMId,uom.UomCode as UOMCode,uom.UomName as UOMName,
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
         
           :filtercondition
         order by store.StoreCode
";
                    // The Store totals query keeps the Mitemstock and MSTORE joins, so an item
                    // counted under several stores adds its bucket values once per store. It also
                    // has no :stockadjustment placeholder.
                    criteria = @"select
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
                    // The ouid text passes through Convert.ToInt64, so only a whole number can be
                    // appended to the SQL, and non-numeric text throws a FormatException. The same
                    // OU condition goes into both queries so that details and totals cover the
                    // same stores.
                    if (storecriteria != "")
                    {
                        StockRestructure = StockRestructure.Replace(":storereplaceOU", " and store.OUID =" + Convert.ToInt64(storecriteria));
                        criteria = criteria.Replace(":storereplaceOU", " and store.OUID =" + Convert.ToInt64(storecriteria));
                    }
                    else
                    {
                        // Without an ouid the placeholder is removed, so the query covers stores
                        // of every OU.
                        StockRestructure = StockRestructure.Replace(":storereplaceOU", "");
                        criteria = criteria.Replace(":storereplaceOU", "");
                    }


                    #endregion
                }
                else if (Type == 7)
                {
                    #region  Pack

                    // Pack grouping: the item joins Mpack through DEFAULTPACKID, so each item is
                    // shown under its default pack only.
                    StockRestructure = @"select
        'Pack' as Type,
           pack.PackId as Id,pack.PackCode as Code,pack.PackName as Name,
           item.ITEMID as ItemId,item.ITEMCODE as ItemCode,item.ITEMNAME as ItemName,
           item.STOCKUOMID as UOMId,uom.UomCode as UOMCode,uom.UomName as UOMName,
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

        )stock,Mitem item ,MUOM uom,Mpack pack:replacestorecondition

        where
         stock.itemid=inward.itemid
         and  item.ITEMID=stock.itemid
        and  item.STOCKUOMID=uom.UOMID
        and    item.DEFAULTPACKID=pack.packId
         :replacestoretablemacthing
        
        :criteriareplace 
        and stock.stock >0
        
          :filtercondition
        order by pack.packcode
";
                    // Same totals text as the Account grouping; pack plays no part in it.
                    criteria = @"select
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

                else if (Type == 8)
                {
                    #region  SKU

                    // SKU grouping: the item joins MSKU through DEFAULTSKUID. This detail template
                    // has no :criteriareplace, :replacestorecondition or
                    // :replacestoretablemacthing placeholder, unlike the other groupings, while
                    // its totals template has all three.
                    StockRestructure = @"select
       'SKU' as Type,
          sku.skuId as Id,sku.skucode as Code,sku.skuname as Name,
          item.ITEMID as ItemId,item.ITEMCODE as ItemCode,item.ITEMNAME as ItemName,
          item.STOCKUOMID as UOMId,uom.UomCode as UOMCode,uom.UomName as UOMName,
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

       )stock,Mitem item ,MUOM uom,MSKU sku  

       where
        stock.itemid=inward.itemid
        and  item.ITEMID=stock.itemid
       and  item.STOCKUOMID=uom.UOMID
       and    item.DEFAULTSKUID=sku.skuid
       
       and stock.stock >0
       
         :filtercondition
       order by sku.skucode
";
                    // Same totals text as the Account grouping, including the :criteriareplace and
                    // store placeholders.
                    criteria = @"select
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
                else
                {
                    // Any Type outside 0 to 8 ends the call here. No DAL session exists yet, so
                    // nothing is rolled back.
                    throw new MethodNotAllowedException(ExceptionMessages.UNIB0141);
                }

                // The rebuilt stock adjustment text goes into both queries before the
                // named-parameter pass. An empty filter simply removes the placeholder, so every
                // ledger type passes.
                StockRestructure = StockRestructure.Replace(":stockadjustment", StockAdjustment ?? "");
                criteria = criteria.Replace(":stockadjustment", StockAdjustment ?? "");
                StockRestructure = StockRestructure.Replace(":storeid", StoreId ?? "");
                criteria = criteria.Replace(":storeid", StoreId ?? "");
                // NumberOfAge cut-offs make NumberOfAge + 1 buckets. With one cut-off, say 30
                // days, inw1 holds type 0 quantity received 30 days or less before the as-on date
                // and inw2 holds anything older.
                if (NumberOfAge == 1)
                {
                    // Net stock is filled from the newest bucket outward. Example: stock 25 with
                    // inw1 = 10 and inw2 = 40. Age1GoodQuantity is 10 because 25 >= 10.
                    // Age2GoodQuantity falls through to the inner case, 25 - 10 = 15, because 25
                    // is below 50 but above 10. The older remainder of inw2 is treated as already
                    // consumed.
                    selectage = @"(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) as Age1GoodQuantity,
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END) as Age2GoodQuantity";
                    // Values use the same newest-first rule on StockValue. The last bucket that
                    // stock reaches gets StockValue minus the values of the newer buckets, not a
                    // share of its own bucket's value.
                    selectage = selectage + "," + @"(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1value ELSE stock.stockvalue END) as Age1Value,
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2value else
    case when stock.stock > inward.inw1 then stock.stockvalue-inw1value else 0 end END) as Age2Value";
                    // Adds the bucket count as a constant NumberOfAge column, followed by the
                    // label columns.
                    selectage = selectage + "," + NumberOfAge.ToString() + @"as NumberOfAge,";
                    // Labels are text columns for display: with Age1 = 30 they read '30' and
                    // '>30'.
                    selectage = selectage + @"'" + Age1.ToString() + @"' as Age1ReportValue,
'>" + Age1.ToString() + @"' as Age2ReportValue
";

                    innercondition = @"  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age1.ToString() + @"  THEN stkledger.GOODQUANTITY ELSE 0 END ) inw1,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age1.ToString() + @"  THEN stkledger.GOODQUANTITY ELSE 0 END ) inw2 
";
                    // Separates the quantity sums from the value sums inside the same SELECT list.
                    innercondition = innercondition + @",";
                    innercondition = innercondition + @"  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age1.ToString() + @"  THEN stkledger.POSTEDVALUE ELSE 0 END ) inw1value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age1.ToString() + @"  THEN stkledger.POSTEDVALUE ELSE 0 END ) inw2value 
";

                }



                // Two cut-offs give three buckets. With Age1 = 30 and Age2 = 60, the labels read
                // '30', '60' and '>60'. Nothing checks that the cut-offs ascend; if Age2 were not
                // above Age1, inw2 could never match a line.
                if (NumberOfAge == 2)
                {
                    selectage = @"(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) as Age1GoodQuantity,
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END) as Age2GoodQuantity,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END) as Age3GoodQuantity";
                    selectage = selectage + "," + @"(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1value ELSE stock.stockvalue END) as Age1Value,
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2value else
    case when stock.stock > inward.inw1 then stock.stockvalue-inw1value else 0 end END) as Age2Value,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3value else
    case when stock.stock > (inward.inw1+inw2) then stock.stockvalue-(inw1value+inw2value) else 0 end END) as Age3Value";
                    selectage = selectage + @",'" + Age1.ToString() + @"' as Age1ReportValue,
'" + Age2.ToString() + @"' as Age2ReportValue,
'>" + Age2.ToString() + @"' as Age3ReportValue
";
                    // Middle buckets use "> lower and <= upper", so every day count lands in
                    // exactly one bucket. A 45-day-old line goes to inw2, a 60-day-old line stays
                    // in inw2, and a 61-day-old line goes to inw3.
                    innercondition = @"  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age1.ToString() + @"  THEN stkledger.GOODQUANTITY ELSE 0 END ) inw1,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age1.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age2.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw2,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age2.ToString() + @"  THEN stkledger.GOODQUANTITY ELSE 0 END ) inw3 
";
                    innercondition = innercondition + @",";
                    innercondition = innercondition + @"   SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age1.ToString() + @"  THEN stkledger.POSTEDVALUE ELSE 0 END ) inw1value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age1.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age2.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw2value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age2.ToString() + @"  THEN stkledger.POSTEDVALUE ELSE 0 END ) inw3value 
";
                }

                if (NumberOfAge == 3)
                {
                    // Three cut-offs give four quantity and four value columns. Age4GoodQuantity
                    // takes whatever stock remains after inw1 to inw3 are filled.
                    selectage = @"(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) as Age1GoodQuantity,
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END) as Age2GoodQuantity,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END) as Age3GoodQuantity,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4 else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stock-(inw1+inw2+inw3) else 0 end END)  as Age4GoodQuantity";
                    selectage = selectage + "," + @"(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1value ELSE stock.stockvalue END) as Age1Value,
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2value else
    case when stock.stock > inward.inw1 then stock.stockvalue-inw1value else 0 end END) as Age2Value,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3value else
    case when stock.stock > (inward.inw1+inw2) then stock.stockvalue-(inw1value+inw2value) else 0 end END) as Age3Value,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4value else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stockvalue-(inw1value+inw2value+inw3value) else 0 end END)  as Age4Value";
                    selectage = selectage + "," + NumberOfAge.ToString() + @"as NumberOfAge,";
                    selectage = selectage + @"'" + Age1.ToString() + @"' as Age1ReportValue,
'" + Age2.ToString() + @"' as Age2ReportValue,
'" + Age3.ToString() + @"' as Age3ReportValue,
'>" + Age3.ToString() + @"' as Age4ReportValue
";
                    // Four bucket sums for quantity and four for value; inw4 collects every line
                    // older than Age3.
                    innercondition = @"  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age1.ToString() + @"  THEN stkledger.GOODQUANTITY ELSE 0 END ) inw1,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age1.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age2.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw2,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age2.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age3.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw3,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age3.ToString() + @"  THEN stkledger.GOODQUANTITY ELSE 0 END ) inw4 
";
                    innercondition = innercondition + @",";
                    innercondition = innercondition + @"  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age1.ToString() + @"  THEN stkledger.POSTEDVALUE ELSE 0 END ) inw1value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age1.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age2.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw2value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age2.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age3.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw3value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age3.ToString() + @"  THEN stkledger.POSTEDVALUE ELSE 0 END ) inw4value 
";
                }
                // Four cut-offs give five buckets. The label for the oldest bucket is '>' followed
                // by Age4.
                if (NumberOfAge == 4)
                {
                    selectage = @"(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) as Age1GoodQuantity,
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END )as Age2GoodQuantity,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END ) as Age3GoodQuantity,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4 else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stock-(inw1+inw2+inw3) else 0 end END) as Age4GoodQuantity,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stock-(inw1+inw2+inw3+inw4) else 0 end END) as Age5GoodQuantity";
                    selectage = selectage + "," + @"(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1value ELSE stock.stockvalue END) as Age1Value,
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2value else
    case when stock.stock > inward.inw1 then stock.stockvalue-inw1value else 0 end END )as Age2Value,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3value else
    case when stock.stock > (inward.inw1+inw2) then stock.stockvalue-(inw1value+inw2value) else 0 end END ) as Age3Value,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4value else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stockvalue-(inw1value+inw2value+inw3value) else 0 end END) as Age4Value,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5value else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value) else 0 end END) as Age5Value";
                    selectage = selectage + "," + NumberOfAge.ToString() + @"as NumberOfAge,";
                    selectage = selectage + @"'" + Age1.ToString() + @"' as Age1ReportValue,
'" + Age2.ToString() + @"' as Age2ReportValue,
'" + Age3.ToString() + @"' as Age3ReportValue,
'" + Age4.ToString() + @"' as Age4ReportValue,
'>" + Age4.ToString() + @"' as Age5ReportValue
";
                    // inw5 collects lines older than Age4; the value sums that follow use the same
                    // day ranges.
                    innercondition = @"  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age1.ToString() + @"  THEN stkledger.GOODQUANTITY ELSE 0 END ) inw1,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age1.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age2.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw2,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age2.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age3.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw3,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age3.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age4.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw4,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age4.ToString() + @"  THEN stkledger.GOODQUANTITY ELSE 0 END ) inw5 
";
                    innercondition = innercondition + @",";
                    innercondition = innercondition + @"  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age1.ToString() + @"  THEN stkledger.POSTEDVALUE ELSE 0 END ) inw1value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age1.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age2.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw2value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age2.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age3.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw3value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age3.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age4.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw4value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age4.ToString() + @"  THEN stkledger.POSTEDVALUE ELSE 0 END ) inw5value 
";
                }
                // Five cut-offs give six buckets, inw1 to inw6, which exactly matches the six
                // columns the totals query reads, so no zero padding is added later.
                if (NumberOfAge == 5)
                {
                    selectage = @"(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) as Age1GoodQuantity,
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END )as Age2GoodQuantity,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END) as Age3GoodQuantity,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4 else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stock-(inw1+inw2+inw3) else 0 end END) as Age4GoodQuantity,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stock-(inw1+inw2+inw3+inw4) else 0 end END) as Age5GoodQuantity,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6) THEN inward.inw6 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5) then stock.stock-(inw1+inw2+inw3+inw4+inw5) else 0 end END) as Age6GoodQuantity
";
                    selectage = selectage + "," + @"(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1value ELSE stock.stockvalue END) as Age1Value,
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2value else
    case when stock.stock > inward.inw1 then stock.stockvalue-inw1value else 0 end END )as Age2Value,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3value else
    case when stock.stock > (inward.inw1+inw2) then stock.stockvalue-(inw1value+inw2value) else 0 end END) as Age3Value,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4value else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stockvalue-(inw1value+inw2value+inw3value) else 0 end END) as Age4Value,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5value else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value) else 0 end END) as Age5Value,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6) THEN inward.inw6value else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value+inw5value) else 0 end END) as Age6Value
";
                    selectage = selectage + "," + NumberOfAge.ToString() + @"as NumberOfAge,";
                    selectage = selectage + @"'" + Age1.ToString() + @"' as Age1ReportValue,
'" + Age2.ToString() + @"' as Age2ReportValue,
'" + Age3.ToString() + @"' as Age3ReportValue,
'" + Age4.ToString() + @"' as Age4ReportValue,
'" + Age5.ToString() + @"' as Age5ReportValue,
'>" + Age5.ToString() + @"' as Age6ReportValue
";
                    // Six quantity buckets, the last taking lines older than Age5; the value sums
                    // below repeat the ranges.
                    innercondition = @"  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age1.ToString() + @"  THEN stkledger.GOODQUANTITY ELSE 0 END ) inw1,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age1.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age2.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw2,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age2.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age3.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw3,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age3.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age4.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw4,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age4.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age5.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw5,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age5.ToString() + @"  THEN stkledger.GOODQUANTITY ELSE 0 END ) inw6 
";
                    innercondition = innercondition + @",";
                    innercondition = innercondition + @"  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age1.ToString() + @"  THEN stkledger.POSTEDVALUE ELSE 0 END ) inw1value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age1.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age2.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw2value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age2.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age3.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw3value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age3.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age4.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw4value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age4.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age5.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw5value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age5.ToString() + @"  THEN stkledger.POSTEDVALUE ELSE 0 END ) inw6value 
";
                }
                // Six cut-offs give seven buckets, inw1 to inw7. The detail rows carry Age7
                // columns, while the totals templates stop at TotalAge6Value, so the seventh
                // bucket appears only in the rows.
                if (NumberOfAge == 6)
                {
                    selectage = @"(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) as Age1GoodQuantity,
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END )as Age2GoodQuantity,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END) as Age3GoodQuantity,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4 else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stock-(inw1+inw2+inw3) else 0 end END) as Age4GoodQuantity,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stock-(inw1+inw2+inw3+inw4) else 0 end END) as Age5GoodQuantity,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6) THEN inward.inw6 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5) then stock.stock-(inw1+inw2+inw3+inw4+inw5) else 0 end END) as Age6GoodQuantity,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6+inw7) THEN inward.inw7 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5+inw6) then stock.stock-(inw1+inw2+inw3+inw4+inw5+inw6) else 0 end END) as Age7GoodQuantity
";
                    selectage = selectage + "," + @"(CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1value ELSE stock.stockvalue END) as Age1Value,
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2value else
    case when stock.stock > inward.inw1 then stock.stockvalue-inw1value else 0 end END )as Age2Value,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3value else
    case when stock.stock > (inward.inw1+inw2) then stock.stockvalue-(inw1value+inw2value) else 0 end END) as Age3Value,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4value else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stockvalue-(inw1value+inw2value+inw3value) else 0 end END) as Age4Value,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5value else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value) else 0 end END) as Age5Value,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6) THEN inward.inw6value else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value+inw5value) else 0 end END) as Age6Value,
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6+inw7) THEN inward.inw7value else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5+inw6) then stock.stockvalue-(inw1value+inw2value+inw3value+inw4value+inw5value+inw6value) else 0 end END) as Age7Value
";
                    // Adds the constant NumberOfAge column, then labels from '<Age1>' up to '>'
                    // followed by Age6 for the seventh bucket.
                    selectage = selectage + "," + NumberOfAge.ToString() + @"as NumberOfAge,";
                    selectage = selectage + @"'" + Age1.ToString() + @"' as Age1ReportValue,
'" + Age2.ToString() + @"' as Age2ReportValue,
'" + Age3.ToString() + @"' as Age3ReportValue,
'" + Age4.ToString() + @"' as Age4ReportValue,
'" + Age5.ToString() + @"' as Age5ReportValue,
'" + Age6.ToString() + @"' as Age6ReportValue,
'>" + Age6.ToString() + @"' as Age7ReportValue
";

                    // inw7 takes every line older than Age6. These sums and the value sums below
                    // give seven columns, so the padding loop adds none.
                    innercondition = @"  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age1.ToString() + @"  THEN stkledger.GOODQUANTITY ELSE 0 END ) inw1,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age1.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age2.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw2,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age2.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age3.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw3,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age3.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age4.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw4,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age4.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age5.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw5,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age5.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age6.ToString() + @"   THEN stkledger.GOODQUANTITY ELSE 0 END ) inw6,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age6.ToString() + @"  THEN stkledger.GOODQUANTITY ELSE 0 END ) inw7 
";
                    innercondition = innercondition + @",";
                    innercondition = innercondition + @"  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age1.ToString() + @"  THEN stkledger.POSTEDVALUE ELSE 0 END ) inw1value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age1.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age2.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw2value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age2.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age3.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw3value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age3.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age4.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw4value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age4.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age5.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw5value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age5.ToString() + @"  and DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  <=" + Age6.ToString() + @"   THEN stkledger.POSTEDVALUE ELSE 0 END ) inw6value,
  SUM(CASE WHEN  DATEDIFF(DAY,stkledger.STOCKLEDGERDATE,'" + date + @"')  > " + Age6.ToString() + @"  THEN stkledger.POSTEDVALUE ELSE 0 END ) inw7value 
";
                }
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    selectage = selectage + @",inward.firstindate as FirstInDate,
stock.lastoutdate as LastOutDate,
case when stock.lastoutdate ='01-jan-1899'  then datediff('d',inward.firstindate,'" + date + @"' ) else datediff('d',stock.lastoutdate,'" + date + @"') end NoOfDays";
                }
                else
                {
                    // Same columns for the non-Oracle dialect, using DATEDIFF's bare d unit.
                    selectage = selectage + @",inward.firstindate as FirstInDate,
stock.lastoutdate as LastOutDate,
case when stock.lastoutdate ='01-jan-1899'  then datediff(d,inward.firstindate,'" + date + @"' ) else datediff(d,stock.lastoutdate,'" + date + @"') end NoOfDays";
                }


                // Stays empty unless ZeroValue is 0 or 1; it fills :filtercondition, after the
                // positive-stock test.
                string storevalidation = "";

                // ZeroValue 0 repeats each bucket quantity expression and requires all of them to
                // be 0. Combined with the stock > 0 test, this keeps only rows where no bucket
                // received a share of the net stock.
                if (ZeroValue == 0)
                {
                    if (NumberOfAge == 1)
                    {
                        // Both buckets of the one-cut-off case must be zero.
                        storevalidation = @"and (CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END)=0 and 
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END)=0";
                    }


                    if (NumberOfAge == 2)
                    {
                        storevalidation = @" and (CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) =0 and 
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END)=0 and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END)=0";
                    }
                    if (NumberOfAge == 3)
                    {
                        storevalidation = @" and (CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) =0 and 
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END) =0 and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END) = 0  and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4 else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stock-(inw1+inw2+inw3) else 0 end END)=0 ";
                    }
                    if (NumberOfAge == 4)
                    {
                        storevalidation = @" and (CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) =0  and 
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END )=0 and
(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END ) =0 and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4 else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stock-(inw1+inw2+inw3) else 0 end END) =0  and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stock-(inw1+inw2+inw3+inw4) else 0 end END) =0 ";
                    }
                    if (NumberOfAge == 5)
                    {
                        storevalidation = @" and (CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) =0 and 
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END )= 0 and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END) =0 and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4 else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stock-(inw1+inw2+inw3) else 0 end END) =0 and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stock-(inw1+inw2+inw3+inw4) else 0 end END) =0  and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6) THEN inward.inw6 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5) then stock.stock-(inw1+inw2+inw3+inw4+inw5) else 0 end END) =0 
";
                    }
                    if (NumberOfAge == 6)
                    {
                        storevalidation = @" and (CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) =0 and 
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END )= 0 and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END) =0 and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4 else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stock-(inw1+inw2+inw3) else 0 end END) =0 and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stock-(inw1+inw2+inw3+inw4) else 0 end END) =0  and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6) THEN inward.inw6 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5) then stock.stock-(inw1+inw2+inw3+inw4+inw5) else 0 end END) =0 and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6+inw7) THEN inward.inw7 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5+inw6) then stock.stock-(inw1+inw2+inw3+inw4+inw5+inw6) else 0 end END) =0 
";
                    }
                }
                else if (ZeroValue == 1)
                {
                    // ZeroValue 1 requires every bucket quantity to be above zero. Example with
                    // two cut-offs: quantities 40, 50 and 10 keep the row, while 40, 0 and 0 drop
                    // it.
                    if (NumberOfAge == 1)
                    {
                        storevalidation = @" and (CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END)>0 and 
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END)>0";
                    }


                    if (NumberOfAge == 2)
                    {
                        storevalidation = @" and (CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) >0 and 
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END)>0 and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END)>0";
                    }
                    if (NumberOfAge == 3)
                    {
                        storevalidation = @" and (CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) >0 and 
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END) >0 and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END) > 0  and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4 else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stock-(inw1+inw2+inw3) else 0 end END)>0 ";
                    }
                    if (NumberOfAge == 4)
                    {
                        storevalidation = @" and (CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) >0  and 
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END )>0 and
(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END ) >0 and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4 else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stock-(inw1+inw2+inw3) else 0 end END) >0  and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stock-(inw1+inw2+inw3+inw4) else 0 end END) >0 ";
                    }
                    if (NumberOfAge == 5)
                    {
                        storevalidation = @" and (CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) >0 and 
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END )> 0 and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END) >0 and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4 else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stock-(inw1+inw2+inw3) else 0 end END) >0 and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stock-(inw1+inw2+inw3+inw4) else 0 end END) >0  and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6) THEN inward.inw6 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5) then stock.stock-(inw1+inw2+inw3+inw4+inw5) else 0 end END) >0 
";
                    }
                    if (NumberOfAge == 6)
                    {
                        storevalidation = @" and (CASE WHEN stock.stock  >= inward.inw1  THEN inward.inw1 ELSE stock.stock END) >0 and 
(CASE WHEN stock.stock  >= (inw1+inw2) THEN inward.inw2 else
    case when stock.stock > inward.inw1 then stock.stock-inw1 else 0 end END )> 0 and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3) THEN inward.inw3 else
    case when stock.stock > (inward.inw1+inw2) then stock.stock-(inw1+inw2) else 0 end END) >0 and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4) THEN inward.inw4 else
    case when stock.stock > (inward.inw1+inw2+inw3) then stock.stock-(inw1+inw2+inw3) else 0 end END) >0 and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5) THEN inward.inw5 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4) then stock.stock-(inw1+inw2+inw3+inw4) else 0 end END) >0  and 
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6) THEN inward.inw6 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5) then stock.stock-(inw1+inw2+inw3+inw4+inw5) else 0 end END) >0  and
(CASE WHEN stock.stock  >= (inw1+inw2+inw3+inw4+inw5+inw6+inw7) THEN inward.inw7 else
    case when stock.stock > (inward.inw1+inw2+inw3+inw4+inw5+inw6) then stock.stock-(inw1+inw2+inw3+inw4+inw5+inw6) else 0 end END) >0 
";
                    }
                }
                // The totals template always reads inw1 to inw6 and their values, so missing
                // columns are added as constant zeros. With NumberOfAge 2, innercondition already
                // defines inw1 to inw3, and the loop starts at 4, adding inw4 to inw6. With
                // NumberOfAge 5 or 6 the loop does not run. Zero buckets then add 0 to their
                // totals.
                for (int age = NumberOfAge + 2; age <= 6; age++)
                {
                    innercondition = innercondition + ", 0 inw" + age.ToString() + ", 0 inw" + age.ToString() + "value ";
                }
                // keys and Value pair by position, and each name matches a colon placeholder in
                // the templates, such as :asondate. Changing the order of one array without the
                // other puts the wrong text in the wrong place.
                string[] keys ={ "asondate", "selectreplace", "innerreplace", "filtercondition", "stockadjustment", "storeid" };
                // The date is placed inside the quotes that the templates already carry around
                // :asondate.
                object[] Value ={date,selectage,innercondition,storevalidation,StockAdjustment,StoreId};
                // Fills the named placeholders first. :criteriareplace, :stkledgerreplace and the
                // store placeholders are not among the keys, so they are left for
                // ApplyStockAgeingCriteria.
                StockRestructure = Common.ChangedByNamedParam(StockRestructure, keys, Value);
                // Receives the Type and the whole CriteriaDTO, not just section 0, so filters
                // beyond the ones read above are handled there.
                StockRestructure = ApplyStockAgeingCriteria(Type, StockRestructure, CriteriaDTO);
                // The totals query gets the same substitutions, so both queries describe the same
                // items and dates.
                criteria = Common.ChangedByNamedParam(criteria, keys, Value);
                criteria = ApplyStockAgeingCriteria(Type, criteria, CriteriaDTO);
                // Opened only after both query texts are complete, so template and validation
                // errors never open a session.
                lazyDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                if (Count == false)
                {
                    // Only on Oracle, DATEDIFF(DAY, from the bucket sums becomes DATEDIFF('d', to
                    // match the Oracle form already used for NoOfDays. This is a plain text
                    // replace over the whole query, so any other "DAY," in inserted criteria text
                    // would change too.
                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        StockRestructure = StockRestructure.Replace("DAY,", "'d',");
                        // Wraps the sentinel date literal in to_date, so the CASE in the stock
                        // subquery and the NoOfDays test compare dates rather than text on Oracle.
                        StockRestructure = StockRestructure.Replace("'01-jan-1899'", "to_date('01-jan-1899')");
                        criteria = criteria.Replace("DAY,", "'d',");
                        criteria = criteria.Replace("'01-jan-1899'", "to_date('01-jan-1899')");
                    }
                    // The detail query runs with the caller's FirstNumber and MaxResult and is
                    // read into StockAgeingReportDTO rows.
                    IList<StockAgeingReportDTO> Details = lazyDAL.ExceuteSelectQueryNew<StockAgeingReportDTO>(StockRestructure, LoginDTO, FirstNumber, MaxResult, true);
                    // The totals query runs with -1 for both paging arguments; its first row holds
                    // the grand totals.
                    IList<StockAgeingReportDTO> Criteria = lazyDAL.ExceuteSelectQueryNew<StockAgeingReportDTO>(criteria, LoginDTO, -1, -1, true);
                    // Every detail row gets a copy of the same grand totals, so a client can read
                    // them from any row. If the totals query returns nothing, the rows keep their
                    // default totals; if there are no detail rows, the totals are not returned at
                    // all.
                    for (int cnt = 0; cnt < Details.Count; cnt++)
                    {
                        if (Criteria.Count > 0)
                        {
                            Details[cnt].TotalAge1Value = Criteria[0].TotalAge1Value;
                            Details[cnt].TotalAge2Value = Criteria[0].TotalAge2Value;
                            Details[cnt].TotalAge3Value = Criteria[0].TotalAge3Value;
                            Details[cnt].TotalAge4Value = Criteria[0].TotalAge4Value;
                            Details[cnt].TotalAge5Value = Criteria[0].TotalAge5Value;
                            Details[cnt].TotalAge6Value = Criteria[0].TotalAge6Value;
                            // Sums the six bucket totals. Using the earlier example: 400 + 500 +
                            // 100 plus three zero-padded buckets gives 1000, the item's net stock
                            // value.
                            Details[cnt].TotalAgeValue = Criteria[0].TotalAge1Value + Criteria[0].TotalAge2Value + Criteria[0].TotalAge3Value + Criteria[0].TotalAge4Value + Criteria[0].TotalAge5Value + Criteria[0].TotalAge6Value;
                           
                        }
                    }
                  
                        // Serializes the rows before committing, so a serialization error still
                        // takes the rollback path in the catch block.
                        string output = Common.SerializeJosn(Details);
                        lazyDAL.Commit();
                        return output;
                    
                }
                else
                {
                    // The count path applies the same Oracle rewrite, but only to the detail
                    // query, because only that query is run.
                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        StockRestructure = StockRestructure.Replace("DAY,", "'d',");
                        StockRestructure = StockRestructure.Replace("'01-jan-1899'", "to_date('01-jan-1899')");
                    }
                    // Counts the rows the detail query would return, not the number of pages.
                    int count = lazyDAL.TotalCountSql(StockRestructure, LoginDTO, false);
                    return Convert.ToString(count);
                }
            }
            catch (Exception ex)
            {
                // Null when the failure happened during validation or template building, before
                // any session was opened.
                if (lazyDAL != null)
                {
                    lazyDAL.Rollback();
                }
                // Rethrows the same exception to the caller after the rollback.
                throw ex;
            }
            finally
            {
                // Drops both references, whether the call returned or threw.
                Common = null;
                lazyDAL = null;
            }
            #endregion
        }

        /// <summary>
        /// The stock adjustment criterion holds "and" conditions on the ledger line (stkledger) or
        /// its transaction type (biztype), each a column compared with whole numbers, such as
        /// " and biztype.BIZTRANSACTIONCLASSID not in (-1799999914)". They are written again from
        /// their alias, column, operator and numbers; any other text is refused.
        /// </summary>
        private static string ToStockAdjustmentFilter(string Value)
        {
            // Returned as is for empty or whitespace input, so :stockadjustment is replaced with
            // nothing.
            string Filter = "";
            if (string.IsNullOrWhiteSpace(Value))
                return Filter;
            // The pattern must match the whole string. Each repetition is "and", then alias
            // biztype or stkledger, a dot, a column of letters, digits or underscores, then one of
            // =, <>, !=, not in or in, then one or more comma-separated signed integers with
            // optional parentheses. Matching ignores case. Any extra word, quote or symbol makes
            // the whole match fail.
            Match Conditions = Regex.Match(Value, @"^(?:\s*and\s+(biztype|stkledger)\.([A-Za-z0-9_]+)\s*(=|<>|!=|not\s+in|in)\s*\(?\s*(-?\d+(?:\s*,\s*-?\d+)*)\s*\)?)+\s*$", RegexOptions.IgnoreCase);
            // Any text outside the pattern refuses the whole filter rather than dropping the parts
            // that do not fit.
            if (!Conditions.Success)
                throw new MethodNotAllowedException("Stock Adjustment Filter is Wrong..Please give only numeric values..");
            // A repeated group keeps one capture per repetition, so capture cnt of groups 1 to 4
            // belongs to the same condition, and all four groups have as many captures as there
            // are conditions.
            for (int cnt = 0; cnt < Conditions.Groups[1].Captures.Count; cnt++)
            {
                // The output is rebuilt only from the captured parts. Example: "AND
                // stkledger.STOCKPOSTTYPE not   in 3,4" becomes " and stkledger.STOCKPOSTTYPE not
                // in (3,4)". The keyword is lower-cased, runs of whitespace in the operator
                // collapse to one space, parentheses are always added, and the alias and column
                // keep the caller's casing.
                Filter = Filter + " and " + Conditions.Groups[1].Captures[cnt].Value + "." + Conditions.Groups[2].Captures[cnt].Value + " " + Regex.Replace(Conditions.Groups[3].Captures[cnt].Value, @"\s+", " ") + " (" + Conditions.Groups[4].Captures[cnt].Value + ")";
            }
            // Each rebuilt condition starts with " and ", so the result can follow the existing
            // WHERE terms directly.
            return Filter;
        }

    }
}
