using System;
using System.Collections.Generic;
using Evrenia.AccountsDAL.DTO.Account;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.CostingDAL.DTO;
using Evrenia.CostingDAL.Poco;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.Poco.Event;
using Evrenia.MMBLL.BOM;
using TalraVia.DTO.ProductCost;
using TalraVia.DTO.Costing;
namespace Evrenia.MMBLL.ProductCost
{
    using Costing = Evrenia.CostingDAL.Constant.Costing;
    public partial class ProductCostBLL : IProductCostBLL
    {
        /// <summary>
        /// Returns true once every stage has finished; any exception is logged, reported and
        /// rethrown, so no caller receives false. ProductCostPostDTO carries the login context, the
        /// CostAnalysisId to rebuild, ItemId and StoreId filters where -1 means no filter,
        /// IncludeStock for the store stock-value filter, CostingType for month or day passes, and
        /// IsStockValuation, which when false collapses month passes to one pass over the whole
        /// period and turns on the completion event and the failure report.
        /// </summary>
        public bool ProductCostAsynchNew(ProductCostPostDTO ProductCostPostDTO)
        {

            // Taken at entry and later written as the StartTime of the completion event, so the
            // reported start covers the settings read and the wait on the mutex as well as the
            // costing work.
            DateTime ProdCosting = DateTime.Now;
            IFillFrameDLLEventLogDTO fillEventLogDTO = new FillFrameDLLEventLogDTO();
            ICommonFunctionFrameDAL CommonFunctionEvent = new CommonFunctionFrameDAL();
            // Starts null so the catch block can tell whether any DAL instance was created before
            // the failure; it is replaced by a new instance before nearly every step, and only the
            // instance held at the moment of failure is rolled back.
            IGenericLazyLoadingFrameDAL GenericBillDAL = null;
            IBOMBLL IBOMBLL = new BOMBLL();
            AutoNumberDTO AutoNumberDTO = new AutoNumberDTO();
            CommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            LoggingDTO LoggingDTO = new LoggingDTO();

            // Defaults to 1, the collapsed valuation, when the OU has no MOULEVELSETTING row. In
            // all the SQL below, the value 0 keys product costs and averages per store, while any
            // other value maps store ids to -1, so one cost row per item and SKU serves every
            // store.
            int mouldsettingisstorewisevaluation = 1;

            // Holds the ItemId/StoreId filter text appended to many queries. It is rebuilt before
            // each use because the table alias inside it (stkledger, TSTOCKLEDGER, sub or a) must
            // match the alias of the query that receives it; reusing a string built for another
            // alias would name a table the query does not have.
            string extrareplace = "";

            try
            {

                LoginDTO LoginDTO = ProductCostPostDTO.LoginDTO;
                int CostAnalysisId = ProductCostPostDTO.CostAnalysisId;

                GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                // Reads the OU's store-wise valuation value for the OU the user works in; only the
                // first returned value is used, and an empty result keeps the default of 1.
                string strQuery9 = "SELECT ISSTOREWISEVALUATION FROM MOULEVELSETTING WHERE OUID=" + LoginDTO.WorkOUId.ToString();
                System.Collections.IList result9 = GenericBillDAL.ExceuteSelectQuery(strQuery9, LoginDTO, -1, -1, null);

                if (result9.Count > 0)
                {
                    mouldsettingisstorewisevaluation = Convert.ToInt32(result9[0]);
                }
                // Commits the settings read before the mutex is taken, so this lookup is not
                // serialized with other runs and its DAL instance is finished before the mutex
                // wait starts.
                GenericBillDAL.Commit();

                // From here until the finally block releases it, _sessionMutex keeps runs that
                // share this mutex from interleaving their deletes and updates of MPRODUCTCOST and
                // TSTOCKLEDGER. Every return or exception path passes through the finally block,
                // so the mutex is released even when a step fails.
                _sessionMutex.WaitOne();

                // LoginDTO is shared with LastLevelItemPost and with every DAL instance built
                // below, so the flag is set to 2 only for that call and put back to 0 before the
                // next GenericNhibernateLazyLoadingFrameDAL is created from the same LoginDTO.
                LoginDTO.IsTransactionBeginRequired = 2;

                // Re calculate the previous levels item cost;
                IBOMBLL.LastLevelItemPost(LoginDTO);


                LoginDTO.IsTransactionBeginRequired = 0;

                GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                // Loads the analysis header, whose period, costing type and rate types steer every
                // later step, and the working OU, whose currency id fills :oucurrencyid in the
                // product-cost insert.
                CostAnalysis CostAnalysis = GenericBillDAL.Get<CostAnalysis>(CostAnalysisId, LoginDTO);
                OrganizationUnit _OuDTO = GenericBillDAL.Get<OrganizationUnit>(LoginDTO.WorkOUId, LoginDTO);

                // Kept in CostingName so that both the success event log and the failure mail,
                // which is built in the catch block, can name the analysis.
                CostingName = CostAnalysis.Name;
                DateTime DateFrom = CostAnalysis.PeriodFrom;
                DateTime DateTo = CostAnalysis.PeriodTo;
                // Costtype is taken from the stored analysis and is written into the TYPE column
                // of the inserted rows; the pass loops below branch on the request's CostingType
                // instead, so the two values are independent.
                byte Costtype = CostAnalysis.CostingType;

                //Make in to Average and proper Month wise Average
                if (Costtype == 3) //Monthly Basis 
                {
                    // Mapping 3 to 0 makes the inserted rows carry TYPE 0, which the estimate
                    // overlay and the ledger posting queries match with their fixed Type=0
                    // filters; a Costtype of 1 or 2 would leave those filters matching none of
                    // this analysis's rows.
                    Costtype = 0;
                }


                byte BasicRateType = CostAnalysis.BasicRateType;
                byte MaterialCostType = CostAnalysis.MaterialCostType;
                byte ProcessCostType = CostAnalysis.ProcessCostType;
                byte ResourceCostType = CostAnalysis.ResourceCostType;
                // The analysis's IsCostpostToStock value is kept as SubContractCost; only the
                // value 0 lets the ledger, document-detail and stock-position updates near the end
                // run, while any other value stops after the product-cost totals.
                byte SubContractCost = CostAnalysis.IsCostpostToStock;
                // Both dates are formatted as day, abbreviated month name and four-digit year and
                // are spliced into quoted SQL literals; the abbreviated month follows the thread's
                // current culture.
                string FromDate = string.Format("{0:dd-MMM-yyyy}", DateFrom);
                string ToDate = string.Format("{0:dd-MMM-yyyy}", DateTo);
                // Counts item rows, excluding item -1, left-joined to the SKU rows that FNSKU
                // returns for the period end date (passed as both arguments), so an item with
                // three SKUs counts three and an item with none counts one. The count sizes the
                // block of PRODUCTCOST numbers reserved below.
                string strCount = @"Select 
                               Count(*) as NumberOfRecords
                            from  
	Mitem item " +
	" left outer join   [DBO].FNSKU(':todate',':todate') sku on( item.Itemid=sku.Itemid) " + @"
                             where item.ItemId<>-1
";

                // Only :todate occurs in strCount; the other keys are passed with the common set
                // and leave the text unchanged because their tokens are absent.
                strCount = CommonFunction.ChangedByNamedParam(strCount, new string[] { "fromdate", "todate", "type", "ouid", "costanalysisid" }, new object[] { FromDate, ToDate, Costtype, LoginDTO.WorkOUId, CostAnalysisId });

                // A Count(*) without GROUP BY always returns exactly one row, so Result[0] exists
                // even when no items qualify, in which case NumberOfRecords is 0.
                IList<ProductCostItemPostedDTO> Result = GenericBillDAL.ExceuteSelectQuery<ProductCostItemPostedDTO>(strCount, LoginDTO, -1, -1, null);
                if (mouldsettingisstorewisevaluation == 1)
                {
                    // With collapsed valuation the insert creates one row per counted item row, so
                    // exactly that many PRODUCTCOST numbers are requested; the insert then numbers
                    // its rows from StartNumber upward.
                    AutoNumberDTO = GenericBillDAL.GetNumber(Convert.ToInt32(Result[0].NumberOfRecords), "PRODUCTCOST", LoginDTO);
                }
                else
                {
                    // With per-store valuation the insert multiplies item rows by stores, so the
                    // reservation multiplies too; StoreId -1 means every store.
                    if (ProductCostPostDTO.StoreId == -1)
                    {

                        // Counts all MStore rows with no OU condition and reserves items × stores
                        // plus 100 spare numbers; for example 500 item rows and 3 stores reserve
                        // 1,600 numbers for at most 1,500 inserted rows.
                        int strTotalRecordCountStoreCount = GenericBillDAL.TotalCountSqlNew("select count(*) from MStore where 1=1", LoginDTO, true, false);
                        AutoNumberDTO = GenericBillDAL.GetNumber(Convert.ToInt32((Result[0].NumberOfRecords * strTotalRecordCountStoreCount)) + 100, "PRODUCTCOST", LoginDTO);
                    }
                    else
                    {
                        // With one store chosen the count is 1 when that store exists and 0 when
                        // it does not, in which case only the 100 spare numbers are reserved.
                        int strTotalRecordCountStoreCount = GenericBillDAL.TotalCountSqlNew("select count(*) from MStore where storeid=" + ProductCostPostDTO.StoreId.ToString(), LoginDTO, true, false);
                        AutoNumberDTO = GenericBillDAL.GetNumber(Convert.ToInt32((Result[0].NumberOfRecords * strTotalRecordCountStoreCount)) + 100, "PRODUCTCOST", LoginDTO);
                    }
                }



                // HQL, run through ExceuteHqlQuery, that removes every ProductCost entity of this
                // OU and analysis so the insert below rebuilds the set from scratch; without it a
                // rerun would add a second row per item and SKU, and every later join on item, SKU
                // and store would match both rows.
                string DeleteQ1 = @"Delete  
            from  
           ProductCost productcost 
           where  1=1
            and       productcost.OU.Id  =:ouid  
            and       productcost.CostAnalysis.Id=:costanalysisid
";
                // Only :ouid and :costanalysisid appear in the delete; both are numeric ids, so
                // they are spliced without quotes.
                DeleteQ1 = CommonFunction.ChangedByNamedParam(DeleteQ1, new string[] { "fromdate", "todate", "type", "ouid", "costanalysisid" }, new object[] { FromDate, ToDate, Costtype, LoginDTO.WorkOUId, CostAnalysisId });
                GenericBillDAL.ExceuteHqlQuery(DeleteQ1, LoginDTO, null);

                string strQuery2 = "";

                if (mouldsettingisstorewisevaluation == 1)
                {
                    // Collapsed insert: one MPRODUCTCOST row per item (and per SKU where FNSKU
                    // returns one for items with ISMAKEORBUY 0, or 1 with ISSKUTRACKINGAPPLICABLE
                    // 0), store -1, quantity 1. MATERIALCOST is 0 for ISMAKEORBUY 0 items and
                    // otherwise the last purchase rate, with null turned into 0, while
                    // MATERIALTOTALCOST and TOTALCOST take the raw last purchase rate. Items
                    // without a matching SKU row get SKUID -1.
                    strQuery2 = @"insert into MPRODUCTCOST(PRODUCTCOSTID,OUID,TYPE,ITEMID,SKUID,QUANTITY,UOMID,FROMDATE,FROMTIME,TODATE,TOTIME,MATERIALCOST,MATERIALPROCESSCOST,MATERIALCHARGESCOST,
                                            MATERIALREVENUE,MATERIALTOTALCOST,BASERATE,BASERATEINCLUSIVE,CURRENCYID,CURRENCYCONVERSION,BUYUOMID,UOMCONVERSION,PROCESSCOST,CHARGESCOST,REVENUE,TOTALCOST,BUYCHARGEID,SELLCHARGEID,
                                            SELLRATE,SELLCHARGES,SELLRATEINCLUSIVE,TOTALSALERATE,MRP,REALISATION,COSTANALYSISID,MATERIALINHOUSEPROCESSCOST,MATERIALSUBCONTRACTPROCESSCOST,INHOUSEPROCESSCOST,SUBCONTRACTPROCESSCOST,STOREID )
            Select 
              (:autoid+ROW_NUMBER () OVER(ORDER BY item.PURCHASEUOMID  )),
              :ouid  as OUID,
              :type  as TYPE,
              Item.ItemId as ITEMID,

              " + "case when  sku.SKUID IS null then -1 else  sku.SKUID END AS " + @"  SKUID,
              1   as QUANTITY,
               item.PURCHASEUOMID as UOMID,
            	':fromdate'  as FROMDATE,
            	'00:00'  as FROMTIME,
            	':todate' as TODATE,
            	'00:00' as TOTIME,
           
            	isnull(" + @"case when  item.ISMAKEORBUY=0 then 0 else
               case when curr.CURRENCYID is null then  item.LASTPURCHASERATE*1 
                                                 else
                                  1*  item.LASTPURCHASERATE end  end" + @",0) as MATERIALCOST,
            	0 as MATERIALPROCESSCOST,
            	0 as MATERIALCHARGESCOST,
            	0 as MATERIALREVENUE,
            	item.LASTPURCHASERATE as MATERIALTOTALCOST,
            	0 as BASERATE,
            	0 as BASERATEINCLUSIVE,
            	-1 as CURRENCYID,
            	0 as CURRENCYCONVERSION,
            	-1 as BUYUOMID,
            	0 as UOMCONVERSION,
            	0 as PROCESSCOST,
            	0 as CHARGESCOST,
            	0 as REVENUE,
            	item.LASTPURCHASERATE as TOTALCOST,
            	-1 as BUYCHARGEID,
            	-1 as SELLCHARGEID,
            	0 as SELLRATE,
            	0 as SELLCHARGES,
            	0 as SELLRATEINCLUSIVE,
            	0 as TOTALSALERATE,
            	0 as MRP,
            	0 as REALISATION,
             :costanalysisid as COSTANALYSISID,0 MATERIALINHOUSEPROCESSCOST,0 MATERIALSUBCONTRACTPROCESSCOST,0 INHOUSEPROCESSCOST,0 SUBCONTRACTPROCESSCOST,-1 as StoreId

          
              From Mitem item " +

            "left outer join  (select a.* from  " + @"[DBO].FNSKU(':todate',':todate') a
    ,MITEM b  where a.ITEMID=b.ITEMID and ( b.ISMAKEORBUY=0  or ( b.ISMAKEORBUY=1 and b.ISSKUTRACKINGAPPLICABLE=0) 
)) sku on( item.Itemid=sku.Itemid) " + @"  

         
        
             outer apply 
             (select  
              top(1)   CONVERSIONRATE ,CURRENCYID 
             from MEXCHANGE 
              where BASECURRENCYID=:oucurrencyid and  CURRENCYID=item.purchasecurrencyid order by EXCHANGEDATE desc)curr
        
             where item.Itemid<>-1 
";
                    // An ItemId other than -1 narrows the insert to that one item; the appended
                    // condition lands after the closing WHERE of the query text, so it joins the
                    // existing conditions with AND.
                    if (!(ProductCostPostDTO.ItemId == -1))
                    {
                        strQuery2 = strQuery2 + "\r\n and item.itemid=" + ProductCostPostDTO.ItemId.ToString();
                    }
                }
                else
                {
                    // Per-store insert: the MSTORE join's condition does not mention the item, so
                    // every item row is repeated once for each store of this OU other than store
                    // -1, and the row's STOREID is that store. Items with status 4 are left out,
                    // and the remaining columns are filled the same way as in the collapsed
                    // insert.
                    strQuery2 = @"insert into MPRODUCTCOST(PRODUCTCOSTID,OUID,TYPE,ITEMID,SKUID,QUANTITY,UOMID,FROMDATE,FROMTIME,TODATE,TOTIME,MATERIALCOST,MATERIALPROCESSCOST,MATERIALCHARGESCOST,
                                            MATERIALREVENUE,MATERIALTOTALCOST,BASERATE,BASERATEINCLUSIVE,CURRENCYID,CURRENCYCONVERSION,BUYUOMID,UOMCONVERSION,PROCESSCOST,CHARGESCOST,REVENUE,TOTALCOST,BUYCHARGEID,SELLCHARGEID,
                                            SELLRATE,SELLCHARGES,SELLRATEINCLUSIVE,TOTALSALERATE,MRP,REALISATION,COSTANALYSISID,MATERIALINHOUSEPROCESSCOST,MATERIALSUBCONTRACTPROCESSCOST,INHOUSEPROCESSCOST,SUBCONTRACTPROCESSCOST,STOREID )
            Select 
              (:autoid+ROW_NUMBER () OVER(ORDER BY item.PURCHASEUOMID  )),
              :ouid  as OUID,
              :type  as TYPE,
              Item.ItemId as ITEMID,

              " + "case when  sku.SKUID IS null then -1 else  sku.SKUID END AS " + @"  SKUID,
              1   as QUANTITY,
               item.PURCHASEUOMID as UOMID,
            	':fromdate'  as FROMDATE,
            	'00:00'  as FROMTIME,
            	':todate' as TODATE,
            	'00:00' as TOTIME,
           
            	isnull(" + @"case when  item.ISMAKEORBUY=0 then 0 else
               case when curr.CURRENCYID is null then  item.LASTPURCHASERATE*1 
                                                 else
                                  1*  item.LASTPURCHASERATE end  end" + @",0) as MATERIALCOST,
            	0 as MATERIALPROCESSCOST,
            	0 as MATERIALCHARGESCOST,
            	0 as MATERIALREVENUE,
            	item.LASTPURCHASERATE as MATERIALTOTALCOST,
            	0 as BASERATE,
            	0 as BASERATEINCLUSIVE,
            	-1 as CURRENCYID,
            	0 as CURRENCYCONVERSION,
            	-1 as BUYUOMID,
            	0 as UOMCONVERSION,
            	0 as PROCESSCOST,
            	0 as CHARGESCOST,
            	0 as REVENUE,
            	item.LASTPURCHASERATE as TOTALCOST,
            	-1 as BUYCHARGEID,
            	-1 as SELLCHARGEID,
            	0 as SELLRATE,
            	0 as SELLCHARGES,
            	0 as SELLRATEINCLUSIVE,
            	0 as TOTALSALERATE,
            	0 as MRP,
            	0 as REALISATION,
             :costanalysisid as COSTANALYSISID,0 MATERIALINHOUSEPROCESSCOST,0 MATERIALSUBCONTRACTPROCESSCOST,0 INHOUSEPROCESSCOST,0 SUBCONTRACTPROCESSCOST,st.StoreId

          
              From Mitem item " +

            "left outer join  (select a.* from  " + @"[DBO].FNSKU(':todate',':todate') a
    ,MITEM b  where a.ITEMID=b.ITEMID and ( b.ISMAKEORBUY=0  or ( b.ISMAKEORBUY=1 and b.ISSKUTRACKINGAPPLICABLE=0) 
)) sku on( item.Itemid=sku.Itemid) " + @"         
             outer apply 
             (select  
              top(1)   CONVERSIONRATE ,CURRENCYID 
             from MEXCHANGE 
              where BASECURRENCYID=:oucurrencyid and  CURRENCYID=item.purchasecurrencyid order by EXCHANGEDATE desc)curr
              left outer join MSTORE st on (st.ouid=:ouid and st.storeid<>-1)" + @"
        
             where item.Itemid<>-1 and Item.status NOT in (4) 
";
                    if (!(ProductCostPostDTO.ItemId == -1))
                    {
                        strQuery2 = strQuery2 + "\r\n and item.itemid=" + ProductCostPostDTO.ItemId.ToString();
                    }

                    // A StoreId other than -1 keeps only that store's copies of each item;
                    // combined with an ItemId filter the insert produces a single item-store row
                    // set.
                    if (!(ProductCostPostDTO.StoreId == -1))
                    {
                        strQuery2 = strQuery2 + "\r\n and st.storeid=" + ProductCostPostDTO.StoreId.ToString();
                    }

                }


                // :autoid receives StartNumber - 1 because ROW_NUMBER starts at 1; for example
                // StartNumber 1001 gives autoid 1000, so the rows get ids 1001, 1002 and onward
                // within the reserved block. The ordering by purchase unit only decides which row
                // takes which id.
                strQuery2 = CommonFunction.ChangedByNamedParam(strQuery2, new string[] { "autoid", "fromdate", "todate", "type", "ouid", "costanalysisid", "oucurrencyid" }, new object[] { AutoNumberDTO.StartNumber - 1, FromDate, ToDate, Costtype, LoginDTO.WorkOUId, CostAnalysisId, _OuDTO.Currency.Id });
                GenericBillDAL.ExceuteQuery(strQuery2, LoginDTO, null);

                // Commits the rebuilt rows so the separate DAL instances created for the passes
                // below read them.
                GenericBillDAL.Commit();


                //Average or Monthly basis..
                DateTime FromDateV = new DateTime(DateFrom.Year, DateFrom.Month, 1);
                // Counts calendar months touched by the period, inclusive: from month 11 of one
                // year to month 2 of the next gives (1 × 12) + 2 - 11 + 1 = 4 passes.
                int count = (DateTo.Year - DateFrom.Year) * 12 + DateTo.Month - DateFrom.Month + 1;
                // Inclusive day count for day passes: a period whose end is nine days after its
                // start gives Subtract(...).Days = 9, plus 1 = 10 passes.
                int dayscount = DateTo.Subtract(DateFrom).Days + 1;
                // When the run is not a stock valuation, month passes collapse to one and each of
                // the loops below replaces the month bounds with the whole analysis period; day
                // passes are not affected by this.
                if (ProductCostPostDTO.IsStockValuation == false)
                {
                    count = 1;
                }


                // The request's CostingType picks the pass shape: 0 runs one pass per month, 1
                // runs one pass per day, and any other value runs neither loop here or in the
                // later pass sections.
                if (ProductCostPostDTO.CostingType == 0)//Monthly Average Basis
                {
                    for (int i = 0; i < count; i++)
                    {
                        DateTime TmpFrmDate1 = FromDateV.AddMonths(i);
                        DateTime TmpFrmDate = new DateTime(TmpFrmDate1.Year, TmpFrmDate1.Month, 1);
                        // DaysInMonth gives the last day of the pass's month, so a month pass
                        // always spans day 1 to the month end even when the analysis starts or
                        // ends mid-month; for month 2 of a leap year it returns 29.
                        int tmpdays = DateTime.DaysInMonth(TmpFrmDate1.Year, TmpFrmDate1.Month);
                        DateTime TmpToDate = new DateTime(TmpFrmDate1.Year, TmpFrmDate1.Month, tmpdays);
                        // Without stock valuation the only pass uses the analysis's own start and
                        // end dates rather than calendar month bounds.
                        if (ProductCostPostDTO.IsStockValuation == false)
                        {
                            TmpFrmDate = DateFrom;
                            TmpToDate = DateTo;
                        }
                        // These formatted bounds are spliced into quoted SQL literals in the
                        // pass's queries; only :todate is used by the estimate query below.
                        string TFromDate = string.Format("{0:dd-MMM-yyyy}", TmpFrmDate);
                        string TToDate = string.Format("{0:dd-MMM-yyyy}", TmpToDate);

                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Estimate overlay: for each item, SKU and store key, finds the latest
                        // TYPE 1 product-cost row of this OU (from any analysis) whose TODATE is
                        // on or before the pass end, and copies its TOTALCOST into MATERIALCOST of
                        // this analysis's TYPE 0 rows. The target rows are not filtered by date,
                        // so each pass overwrites the last and the final month's estimate remains.
                        string strQuery20 = @"UPDATE MPRODUCTCOST
           SET    MPRODUCTCOST.MATERIALCOST = Final.totalcost
           FROM   (SELECT a.ITEMID,
                          a.SKUID,
                          A.STOREID,
                          sub.todate,
                          a.totalcost
                   FROM   Mproductcost a,
                          (SELECT ia.itemid,
                                  ia.skuid,
                                  case when :isstorewisevaluation=0 then ia.storeid else -1 end as StoreId,
                                  Max(TODATE) TODATE
                           FROM   mproductcost ia
                           WHERE  1 = 1
                                  AND ia.TODATE <= ':todate'---Parameter
                                  AND ia.OUID = :ouid---Parameter
                                  AND ia.TYPE = 1--Estimate
                           GROUP  BY ia.itemid,
                                     ia.skuid,
                                      case when :isstorewisevaluation=0 then ia.storeid else -1 end)sub
                   WHERE  a.itemid = sub.itemid
                          AND a.skuid = sub.skuid
                          AND a.storeid = sub.StoreId
                          AND a.TODATE = sub.TODATE
                          AND a.OUID = :ouid---Parameter
                          AND a.TYPE = 1 --Estimate
                  )Final
           WHERE  1 = 1
                  AND MPRODUCTCOST.Itemid = Final.Itemid
                  AND MPRODUCTCOST.skuid = Final.skuid
                  AND MPRODUCTCOST.STOREID = Final.STOREID
                  AND MPRODUCTCOST.costanalysisid =:costanalysisid ----Parameter
                  AND MPRODUCTCOST.ouid = :ouid ----Parameter
                  AND MPRODUCTCOST.Type = 0 ----Parameter 
";

                        // The :type key has no token in this query, whose types are written as
                        // fixed values; :isstorewisevaluation decides whether estimates are
                        // matched per store or through store -1 only.
                        strQuery20 = CommonFunction.ChangedByNamedParam(strQuery20, new string[] { "fromdate", "todate", "ouid", "costanalysisid", "type", "isstorewisevaluation" }, new object[] { TFromDate, TToDate, LoginDTO.WorkOUId, CostAnalysisId, Costtype, mouldsettingisstorewisevaluation });
                        GenericBillDAL.ExceuteUpdateQuery(strQuery20, LoginDTO, null);
                        // Each month pass commits its own overlay, so a failure in a later month
                        // leaves the earlier months' estimate updates in place.
                        GenericBillDAL.Commit();
                    }
                }

                if (ProductCostPostDTO.CostingType == 1) //Period  Basis
                {
                    // Day passes treat each day of the period as a one-day range; with the same
                    // estimate query, the latest TYPE 1 row on or before that day wins, and the
                    // last day's estimate remains after the loop.
                    for (int i = 0; i < dayscount; i++)
                    {
                        DateTime TmpFrmDate1 = DateFrom.AddDays(i);
                        DateTime TmpFrmDate = TmpFrmDate1;
                        DateTime TmpToDate = TmpFrmDate1;

                        string TFromDate = string.Format("{0:dd-MMM-yyyy}", TmpFrmDate);
                        string TToDate = string.Format("{0:dd-MMM-yyyy}", TmpToDate);

                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Same estimate overlay as the month passes; here :todate is the single
                        // day of the pass.
                        string strQuery20 = @"UPDATE MPRODUCTCOST
           SET    MPRODUCTCOST.MATERIALCOST = Final.totalcost
           FROM   (SELECT a.ITEMID,
                          a.SKUID,
                          A.STOREID,
                          sub.todate,
                          a.totalcost
                   FROM   Mproductcost a,
                          (SELECT ia.itemid,
                                  ia.skuid,
                                  case when :isstorewisevaluation=0 then ia.storeid else -1 end as StoreId,
                                  Max(TODATE) TODATE
                           FROM   mproductcost ia
                           WHERE  1 = 1
                                  AND ia.TODATE <= ':todate'---Parameter
                                  AND ia.OUID = :ouid---Parameter
                                  AND ia.TYPE = 1--Estimate
                           GROUP  BY ia.itemid,
                                     ia.skuid,
                                      case when :isstorewisevaluation=0 then ia.storeid else -1 end)sub
                   WHERE  a.itemid = sub.itemid
                          AND a.skuid = sub.skuid
                          AND a.storeid = sub.StoreId
                          AND a.TODATE = sub.TODATE
                          AND a.OUID = :ouid---Parameter
                          AND a.TYPE = 1 --Estimate
                  )Final
           WHERE  1 = 1
                  AND MPRODUCTCOST.Itemid = Final.Itemid
                  AND MPRODUCTCOST.skuid = Final.skuid
                  AND MPRODUCTCOST.STOREID = Final.STOREID
                  AND MPRODUCTCOST.costanalysisid =:costanalysisid ----Parameter
                  AND MPRODUCTCOST.ouid = :ouid ----Parameter
                  AND MPRODUCTCOST.Type = 0 ----Parameter 
";

                        strQuery20 = CommonFunction.ChangedByNamedParam(strQuery20, new string[] { "fromdate", "todate", "ouid", "costanalysisid", "type", "isstorewisevaluation" }, new object[] { TFromDate, TToDate, LoginDTO.WorkOUId, CostAnalysisId, Costtype, mouldsettingisstorewisevaluation });
                        GenericBillDAL.ExceuteUpdateQuery(strQuery20, LoginDTO, null);
                        GenericBillDAL.Commit();
                    }
                }



                // IncludeStock selects the store filter appended wherever :includestockvariable
                // appears: 0 keeps stores with ISSTOCKVALUE 0, 1 keeps stores with ISSTOCKVALUE 1,
                // and any other value adds no condition.
                string incfilter = "";
                if (ProductCostPostDTO.IncludeStock == 0)
                {
                    incfilter = " and store.ISSTOCKVALUE=0";
                }
                else if (ProductCostPostDTO.IncludeStock == 1)
                {
                    incfilter = " and store.ISSTOCKVALUE=1";
                }
                else
                {
                    incfilter = "";
                }


                GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);

                // Refreshes SQL Server's optimizer statistics for MPRODUCTCOST after the bulk
                // insert and updates above, before the heavier joins that read it.
                string strUpdateStatistics = "UPDATE STATISTICS MPRODUCTCOST";
                GenericBillDAL.ExceuteUpdateQuery(strUpdateStatistics, LoginDTO, null);
                GenericBillDAL.Commit();

                // Only the Actual rate type normalizes the valuation ledger rows and replaces
                // product costs with ledger-derived costs; other rate types go straight to the
                // roll-ups with purchase-rate and estimate costs.
                if (BasicRateType == 1)//Actual Basis 
                {


                    if (ProductCostPostDTO.CostingType == 0) //ActualAverage Month Basis
                    {
                        // Each month pass normalizes the valuation rows, then takes the last
                        // pre-period ledger cost, then overrides it with the average or
                        // last-purchase cost, so for items that have both, the average is what
                        // remains.
                        for (int i = 0; i < count; i++)
                        {
                            DateTime TmpFrmDate1 = FromDateV.AddMonths(i);
                            DateTime TmpFrmDate = new DateTime(TmpFrmDate1.Year, TmpFrmDate1.Month, 1);
                            int tmpdays = DateTime.DaysInMonth(TmpFrmDate1.Year, TmpFrmDate1.Month);
                            DateTime TmpToDate = new DateTime(TmpFrmDate1.Year, TmpFrmDate1.Month, tmpdays);
                            if (ProductCostPostDTO.IsStockValuation == false)
                            {
                                TmpFrmDate = DateFrom;
                                TmpToDate = DateTo;
                            }
                            string TFromDate = string.Format("{0:dd-MMM-yyyy}", TmpFrmDate);
                            string TToDate = string.Format("{0:dd-MMM-yyyy}", TmpToDate);

                            //Updating Cost Affecting transaction to  zero because some are not disabled. to fully disbale we have option in Transaction class named table to disbale
                            //And also correct the material positive and negtaive correctly
                            //Grouping by itemid and skuid so that value and quantity does not say zero


                            string[] strParkeysa20 = new string[] { "ouid", "costanalysisid", "fromdate", "todate", "includestockvariable" };
                            // These parameters use the whole analysis range (FromDate, ToDate),
                            // not the pass's month, so every month pass normalizes the same rows;
                            // both normalizing updates give the same result when repeated.
                            object[] ValueParameterr20 = new object[] { LoginDTO.WorkOUId, CostAnalysisId, FromDate, ToDate, incfilter };

                            GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                            // Normalizes revaluation-class ledger rows in the range: posted cost
                            // and value become 0, negative GoodQuantity turns positive, and such
                            // rows become post type 1. SQL Server evaluates every right-hand side
                            // from the row's values before the update, so the CASE still sees the
                            // original sign; GoodQuantity -5 becomes 5 with post type 1.
                            string strQuery20 = @"update   
       TSTOCKLEDGER  
       SET  
       POSTEDCOST=0,POSTEDVALUE=0,    
       GoodQuantity=abs(GoodQuantity),Stockposttype=case when   GoodQuantity<0 then 1 else  TSTOCKLEDGER.Stockposttype end   
        From  
       MBIZTRANSACTIONTYPE a,Mstore store         
        where a.BIZTRANSACTIONTYPEID=TSTOCKLEDGER.BIZTRANSACTIONTYPEID 
        and TSTOCKLEDGER.ouid=:ouid and TSTOCKLEDGER.StockLedgerDate>=':fromdate' and TSTOCKLEDGER.StockLedgerDate<=':todate' and TSTOCKLEDGER.storeid=store.storeid and TSTOCKLEDGER.ouid=store.ouid  " + @"
       and  a.BIZTRANSACTIONCLASSID=" + Convert.ToInt32(Costing.BIZTransactionClass.StockReValuation) + @" :includestockvariable " + @"
";
                            strQuery20 = CommonFunction.ChangedByNamedParam(strQuery20, strParkeysa20, ValueParameterr20);
                            GenericBillDAL.ExceuteQuery(strQuery20, LoginDTO, null);
                            GenericBillDAL.Commit();

                            GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);

                            // Normalizes valuation-class ledger rows in the range: quantity
                            // becomes 0, posted value becomes abs(RATE), posted cost becomes its
                            // absolute value, and a negative RATE marks the row as post type 1;
                            // for example RATE -300 gives POSTEDVALUE 300 and post type 1.
                            string strQuery21 = @"update   
       TSTOCKLEDGER  
       SET  
       GOODQUANTITY=0,    
       POSTEDVALUE=abs(RATE),POSTEDCOST=abs(POSTEDCOST),  Stockposttype=case when   RATE<0  then 1 else TSTOCKLEDGER.Stockposttype end   
        From  
       MBIZTRANSACTIONTYPE a ,Mstore store         
        where a.BIZTRANSACTIONTYPEID=TSTOCKLEDGER.BIZTRANSACTIONTYPEID 
        and TSTOCKLEDGER.ouid=:ouid and TSTOCKLEDGER.StockLedgerDate>=':fromdate' and TSTOCKLEDGER.StockLedgerDate<=':todate' and TSTOCKLEDGER.StockLedgerDate<=':todate' and TSTOCKLEDGER.storeid=store.storeid and TSTOCKLEDGER.ouid=store.ouid " + @"
       and  a.BIZTRANSACTIONCLASSID=" + Convert.ToInt32(Costing.BIZTransactionClass.StockValuation) + @"  :includestockvariable " + @"
";
                            strQuery21 = CommonFunction.ChangedByNamedParam(strQuery21, strParkeysa20, ValueParameterr20);
                            GenericBillDAL.ExceuteQuery(strQuery21, LoginDTO, null);
                            GenericBillDAL.Commit();

                            //Calculate the Last tran cost after last Adjustment qty and value adjustment and after transfer
                            //There is avlue adjsutment with value and quantity need to check on that hit
                            //Calculate  the Last Postedcost before  date for blank ite
                            //This case with onyl cost affecting transaction like if we do any thing manually then only this case will occur
                            GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                            // Filter for the last-cost query below, written against its stkledger
                            // alias so it narrows the search for each item's latest pre-period
                            // transaction date.
                            extrareplace = "";
                            if (!(ProductCostPostDTO.ItemId == -1))
                            {
                                extrareplace = extrareplace + "\r\n and stkledger.itemid=" + ProductCostPostDTO.ItemId.ToString();
                            }

                            if (!(ProductCostPostDTO.StoreId == -1))
                            {
                                extrareplace = extrareplace + "\r\n and stkledger.storeid=" + ProductCostPostDTO.StoreId.ToString();
                            }

                            //Base Product cost transactions

                            string strQuery18 = @"UPDATE MPRODUCTCOST
        SET    MATERIALCOST = sub.PostedCost,
               TOTALCOST = sub.PostedCost 
        FROM   (SELECT A.itemid,
                       A.SKUID,
                       case when :isstorewisevaluation=0  THEN a.STOREID else -1 end as StoreId,
                       Max(A.POSTEDCOST)PostedCost,
                       A.ouid
                FROM   TSTOCKLEDGER A, Mbiztransactiontype biztype,Mstore store ,
                       (SELECT stkledger.itemid,
                               stkledger.Skuid,
                               stkledger.ouid,
                               case when :isstorewisevaluation=0 then store.storeid else -1 end as StoreId,
                               Max(stockledgerdate) LastTran
                        FROM   TSTOCKLEDGER stkledger,
                               MBIZTRANSACTIONTYPE biztype,
                               MBIZTRANSACTIONCLASS class,
                               MSTORE store
                        WHERE  stkledger.OUID = :ouid
                               AND biztype.BIZTRANSACTIONTYPEID = stkledger.BIZTRANSACTIONTYPEID
                               AND biztype.BIZTRANSACTIONCLASSID = class.BIZTRANSACTIONCLASSID
                               AND stkledger.storeid=store.storeid and stkledger.ouid=store.ouid
                               :extrareplace
                               :includestockvariable
                               AND ( stkledger.STOCKLEDGERDATE < ':fromdate'
                                     AND stkledger.stockposttype IN ( 0, 1 ) )
                               AND class.BIZTRANSACTIONCLASSID NOT IN( " + Convert.ToInt32(Costing.BIZTransactionClass.StockValuation) + @"," + Convert.ToInt32(Costing.BIZTransactionClass.StockReValuation) + @") --qty Adj and value Adj
                               --AND stkledger.ITEMID = -1499979110
                        GROUP  BY stkledger.itemid,
                                  stkledger.Skuid,
                                  stkledger.ouid,
                                  case when :isstorewisevaluation=0 then store.storeid else -1 end 
                              ) LASTTRAN 
                WHERE  1 = 1
                       AND A.stockposttype IN ( 0, 1 )
                       AND A.ITEMID = LASTTRAN.ITEMID
                       AND A.SKUID = LASTTRAN.SKUID
                       AND A.OUID = LASTTRAN.OUID
                       AND a.STOREID=CASE WHEN :isstorewisevaluation=0 then  LASTTRAN.STOREID ELSE  a.STOREID END 
                       AND A.storeid=store.storeid and A.ouid=store.ouid                       
                       :includestockvariable
                       AND A.STOCKLEDGERDATE = LASTTRAN.LastTran
                       and A.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID
                       and biztype.BIZTRANSACTIONCLASSID not in (  " + Convert.ToInt32(Costing.BIZTransactionClass.StockValuation) + @", " + Convert.ToInt32(Costing.BIZTransactionClass.StockReValuation) + @" )--qty Adj and value Adj
                GROUP  BY A.itemid,
                          A.Skuid,
                          A.ouid,
                          case when :isstorewisevaluation=0 then a.STOREID else -1 end)sub
        WHERE  sub.ITEMID = MPRODUCTCOST.ITEMID
               AND sub.SKUID = MPRODUCTCOST.SKUID
               AND sub.OUID = MPRODUCTCOST.OUID
               AND sub.storeid = MPRODUCTCOST.storeid
               AND MPRODUCTCOST.TYPE = :type
               AND MPRODUCTCOST.OUID = :ouid
               AND MPRODUCTCOST.costanalysisId = :costanalysisid and sub.PostedCost>0 
";

                            // The query just built sets MATERIALCOST and TOTALCOST to the last
                            // posted cost before the pass start: per item, SKU and store key it
                            // finds the latest ledger date before :fromdate among post types 0 and
                            // 1 outside the valuation classes, then takes the highest POSTEDCOST
                            // on that date. Rows posted at 98 and 102 on that day give 102; a
                            // result of 0 or less leaves the row unchanged.
                            string[] strParakeyse18 = new string[] { "fromdate", "todate", "ouid", "costanalysisid", "type", "includestockvariable", "isstorewisevaluation", "extrareplace" };
                            // :fromdate is the pass's month start, so each month reaches back to
                            // the last transaction before that month; :type keeps the update to
                            // rows whose TYPE equals Costtype.
                            object[] ValueParameterre18 = new object[] { TFromDate, TToDate, LoginDTO.WorkOUId, CostAnalysisId, Costtype, incfilter, mouldsettingisstorewisevaluation, extrareplace };
                            strQuery18 = CommonFunction.ChangedByNamedParam(strQuery18, strParakeyse18, ValueParameterre18);
                            GenericBillDAL.ExceuteUpdateQuery(strQuery18, LoginDTO, null);
                            GenericBillDAL.Commit();

                            //Average Base Calcualtion
                            extrareplace = "";
                            if (!(ProductCostPostDTO.ItemId == -1))
                            {
                                extrareplace = extrareplace + "\r\n and stkledger.itemid=" + ProductCostPostDTO.ItemId.ToString();
                            }

                            if (!(ProductCostPostDTO.StoreId == -1))
                            {
                                extrareplace = extrareplace + "\r\n and stkledger.storeid=" + ProductCostPostDTO.StoreId.ToString();
                            }

                            GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                            // Builds the session temp table #stockAffectingtmpavg with a weighted
                            // average cost per item, SKU and store key for Average-valued items:
                            // all post type 0 and 1 rows before the pass start, plus in-pass
                            // inflows of class value 0 or stock transfers, excluding subcontract,
                            // valuation and production classes. Outflows count negative: opening
                            // 10 in at 1,000 and 4 out at 400, plus 6 in at 660, give 1,260 / 12 =
                            // 105.0000; a net quantity of 0 gives 0.
                            string strQuery19 = @"Select
           stkledger.itemid,stkledger.Skuid,case when :isstorewisevaluation=0 then stkledger.storeid else -1 end as StoreId,

        

          case when SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 0 
          else 
              round (SUM(
                case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE
                          else  stkledger.POSTEDVALUE*-1  end) /   
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) ,4 ) end AvgCost ,

           case when SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 0 
             else 
              round (SUM(
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE*stkledger.GCCURRENCYCONVERSION
                          else  stkledger.POSTEDVALUE*stkledger.GCCURRENCYCONVERSION*-1  end) /   
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) ,4 ) end AvgCostGc 


        into #stockAffectingtmpavg 
         from 
        
            TSTOCKLEDGER stkledger , mbiztransactiontype biztype, mbiztransactionclass bizclass,Mstore store,MITEM item  
         where 1=1

            and stkledger.BIZTRANSACTIONTYPEID  = biztype.BIZTRANSACTIONTYPEID 
            and biztype.BIZTRANSACTIONCLASSID =  bizclass.BIZTRANSACTIONCLASSID
            and stkledger.itemid=item.ItemId and item.STOCKVALUATIONTYPE in(:stockvaluationtype)
        
           and stkledger.OUID =:ouid and  stkledger.storeid=store.storeid and stkledger.ouid=store.ouid and  
         

             (
             (stkledger.STOCKLEDGERDATE between ':fromdate' and ':todate' and
               (                      
                      (
                                   (
                                         (stkledger.stockposttype in (0)  and   bizclass.STOCKVALUEAFFECTING = 0)
                                       or(bizclass.BIZTRANSACTIONCLASSID =" + Convert.ToInt32(Costing.BIZTransactionClass.StockTransfer) + @" and  stkledger.stockposttype in (0))--stock transfer class with IN stock
                                   )
                             and  (bizclass.BIZTRANSACTIONCLASSID not IN (" + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMIN) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMINInspection) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractInspection) + @"))---Except SubConMIN,SubMinIns,SubConIns
                      )
                 and  ( bizclass.BIZTRANSACTIONCLASSID not in(  " + Convert.ToInt32(Costing.BIZTransactionClass.StockValuation) + "," + Convert.ToInt32(Costing.BIZTransactionClass.StockReValuation) + "," + Convert.ToInt32(Costing.BIZTransactionClass.WorkOrderProduction) + "," + Convert.ToInt32(Costing.BIZTransactionClass.StoreProduction) + @"))  --Qty Adj ,Value Adjustment,Production ,store Production
               )
            )
                  or
                 (stkledger.STOCKLEDGERDATE < ':fromdate' and  stkledger.stockposttype in (0,1) 
                 --and bizclass.STOCKVALUEAFFECTING in (0,1)       
                 )
              )
              :includestockvariable
              :extrareplace
        group by
              stkledger.itemid,stkledger.Skuid,case when :isstorewisevaluation=0 then stkledger.storeid else -1 end 
";
                            string[] strParakeysa19 = new string[] { "fromdate", "todate", "ouid", "costanalysisid", "type", "includestockvariable", "isstorewisevaluation", "stockvaluationtype", "extrareplace" };
                            object[] ValueParameterre19 = new object[] { TFromDate, TToDate, LoginDTO.WorkOUId, CostAnalysisId, Costtype, incfilter, mouldsettingisstorewisevaluation, (int)Costing.StockValuationType.Average, extrareplace };

                            // Creates the temp table through SELECT INTO; SQL Server fails that
                            // statement when the # table already exists in the same session, and
                            // the table is visible only to that session, so this statement and the
                            // two that follow must run on the same DAL instance.
                            GenericBillDAL.ExceuteUpdateQuery(CommonFunction.ChangedByNamedParam(strQuery19, strParakeysa19, ValueParameterre19), LoginDTO, null);

                            // Adds, for Last Purchase valued items, the POSTEDCOST and
                            // POSTEDCOSTGC of the ledger row with the highest STOCKLEDGERID among
                            // class value 0 rows up to the pass end, so those items also reach the
                            // cost update through the same temp table.
                            string strQuery2advanced = @"INSERT INTO :tablename (ItemId,SKUID,STOREID,AvgCost,AvgCostGc)
        SELECT sub.itemid,
               sub.Skuid,
               sub.StoreId,
               a.POSTEDCOST    AvgCost,
               a.POSTEDCOSTGC  AvgCostGc
        FROM   TSTOCKLEDGER A,
               (SELECT STKLEDGER.ITEMID,
                       STKLEDGER.SKUID,
                       case when :isstorewisevaluation=0 then STKLEDGER.storeid else -1 end as StoreId,
                       Max(STOCKLEDGERID) STOCKLEDGERID
                FROM   TSTOCKLEDGER STKLEDGER,
                       MBIZTRANSACTIONTYPE BIZTYPE,
                       MBIZTRANSACTIONCLASS BIZCLASS,
                       MSTORE STORE,
                       MITEM ITEM
                WHERE  STKLEDGER.BIZTRANSACTIONTYPEID = BIZTYPE.BIZTRANSACTIONTYPEID
                       AND BIZTYPE.BIZTRANSACTIONCLASSID = BIZCLASS.BIZTRANSACTIONCLASSID
                       AND STKLEDGER.OUID = :ouid
                       AND STKLEDGER.STOREID = STORE.STOREID
                       AND STKLEDGER.OUID = STORE.OUID
                       AND STKLEDGER.ITEMID = ITEM.ITEMID
                       AND ITEM.STOCKVALUATIONTYPE=" + (int)Costing.StockValuationType.LastPurchase + @"   --Last Purchase Rate   
                       AND BIZCLASS.STOCKVALUEAFFECTING IN ( 0 ) --COST AFFECTING    
                       AND STKLEDGER.STOCKLEDGERDATE<=':todate'
                       :includestockvariable
                GROUP  BY STKLEDGER.ITEMID,
                          STKLEDGER.SKUID,
                           case when :isstorewisevaluation=0 then STKLEDGER.storeid else -1 end
                   )SUB
        WHERE  A.STOCKLEDGERID = SUB.STOCKLEDGERID 
";
                            string[] strParakeysa2adv = new string[] { "fromdate", "todate", "ouid", "costanalysisid", "type", "includestockvariable", "tablename", "isstorewisevaluation" };
                            // :tablename receives the temp table's name, so this insert writes
                            // into the table created by the SELECT INTO just above.
                            object[] ValueParameterr2adv = new object[] { TFromDate, TToDate, LoginDTO.WorkOUId, CostAnalysisId, Costtype, incfilter, "#stockAffectingtmpavg", mouldsettingisstorewisevaluation };
                            GenericBillDAL.ExceuteUpdateQuery(CommonFunction.ChangedByNamedParam(strQuery2advanced, strParakeysa2adv, ValueParameterr2adv), LoginDTO, null);

                            // Writes the averaged or last-purchase cost into MATERIALCOST and
                            // TOTALCOST when it exceeds 0.01 and the analysis is of the Actual
                            // rate type; an average of 0.008 is ignored and the row keeps the
                            // last-cost or purchase-rate value set earlier.
                            string strQuery20adv = @"update 
          MPRODUCTCOST 
           set
          MPRODUCTCOST.MATERIALCOST = cost.AvgCost, 
          MPRODUCTCOST.TOTALCOST = cost.AvgCost 
           From
          #stockAffectingtmpavg Cost,MCOSTANALYSIS costanalysis
                where MPRODUCTCOST.ITEMID=Cost.ITEMID
                and  MPRODUCTCOST.SKUID=Cost.SKUID
                and  MPRODUCTCOST.STOREID=Cost.STOREID
                and  MPRODUCTCOST.COSTANALYSISID=  costanalysis.COSTANALYSISID
                and    MPRODUCTCOST.COSTANALYSISID=:costanalysisid
                and MPRODUCTCOST.TYPE=:type
                and MPRODUCTCOST.OUID=:ouid
          
                and  cost.AvgCost>0
                and  costanalysis.BASICRATETYPE=1--Actual
                and  abs(cost.AvgCost)>.01 
";
                            // Reuses the average query's key and value arrays; only
                            // :costanalysisid, :type and :ouid occur in this update, so the other
                            // entries leave it unchanged.
                            string strQuery20advqph = CommonFunction.ChangedByNamedParam(strQuery20adv, strParakeysa19, ValueParameterre19);
                            GenericBillDAL.ExceuteUpdateQuery(strQuery20advqph, LoginDTO, null);
                            // The commit ends the month pass; the next pass starts with a new DAL
                            // instance, on which its own SELECT INTO creates a fresh temp table.
                            GenericBillDAL.Commit();
                        }
                    }


                    // Day-basis version of the actual-cost overlay: each day acts as both start
                    // and end, so the last-cost step reaches back to the latest transaction before
                    // that day and the average includes in-day inflows only.
                    if (ProductCostPostDTO.CostingType == 1) //ActualAverage Period Basis
                    {
                        for (int i = 0; i < dayscount; i++)
                        {


                            DateTime TmpFrmDate1 = DateFrom.AddDays(i);
                            DateTime TmpFrmDate = TmpFrmDate1;
                            DateTime TmpToDate = TmpFrmDate1;

                            string TFromDate = string.Format("{0:dd-MMM-yyyy}", TmpFrmDate);
                            string TToDate = string.Format("{0:dd-MMM-yyyy}", TmpToDate);

                            //Updating Cost Affecting transaction to  zero because some are not disabled. to fully disbale we have option in Transaction class named table to disbale
                            //And also correct the material positive and negtaive correctly
                            //Grouping by itemid and skuid so that value and quantity does not say zero
                            if (i == 0)
                            {

                                // Guarded by i == 0 so it runs on the first day only: the
                                // normalizing updates use the whole analysis range (FromDate,
                                // ToDate) and give the same result when repeated, so a single run
                                // covers every day of the period.
                                string[] strParkeysa20 = new string[] { "ouid", "costanalysisid", "fromdate", "todate", "includestockvariable" };
                                object[] ValueParameterr20 = new object[] { LoginDTO.WorkOUId, CostAnalysisId, FromDate, ToDate, incfilter };

                                GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                                // Same revaluation-row normalization as in the month passes, over
                                // the whole analysis range.
                                string strQuery20 = @"update   
       TSTOCKLEDGER  
       SET  
       POSTEDCOST=0,POSTEDVALUE=0,    
       GoodQuantity=abs(GoodQuantity),Stockposttype=case when   GoodQuantity<0 then 1 else  TSTOCKLEDGER.Stockposttype end   
        From  
       MBIZTRANSACTIONTYPE a,Mstore store         
        where a.BIZTRANSACTIONTYPEID=TSTOCKLEDGER.BIZTRANSACTIONTYPEID 
        and TSTOCKLEDGER.ouid=:ouid and TSTOCKLEDGER.StockLedgerDate>=':fromdate' and TSTOCKLEDGER.StockLedgerDate<=':todate' and TSTOCKLEDGER.storeid=store.storeid and TSTOCKLEDGER.ouid=store.ouid  " + @"
       and  a.BIZTRANSACTIONCLASSID=" + Convert.ToInt32(Costing.BIZTransactionClass.StockReValuation) + @" :includestockvariable " + @"
";
                                strQuery20 = CommonFunction.ChangedByNamedParam(strQuery20, strParkeysa20, ValueParameterr20);
                                GenericBillDAL.ExceuteQuery(strQuery20, LoginDTO, null);
                                GenericBillDAL.Commit();

                                GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);

                                // Same valuation-row normalization as in the month passes, over
                                // the whole analysis range.
                                string strQuery21 = @"update   
       TSTOCKLEDGER  
       SET  
       GOODQUANTITY=0,    
       POSTEDVALUE=abs(RATE),POSTEDCOST=abs(POSTEDCOST),  Stockposttype=case when   RATE<0  then 1 else TSTOCKLEDGER.Stockposttype end   
        From  
       MBIZTRANSACTIONTYPE a ,Mstore store         
        where a.BIZTRANSACTIONTYPEID=TSTOCKLEDGER.BIZTRANSACTIONTYPEID 
        and TSTOCKLEDGER.ouid=:ouid and TSTOCKLEDGER.StockLedgerDate>=':fromdate' and TSTOCKLEDGER.StockLedgerDate<=':todate' and TSTOCKLEDGER.StockLedgerDate<=':todate' and TSTOCKLEDGER.storeid=store.storeid and TSTOCKLEDGER.ouid=store.ouid " + @"
       and  a.BIZTRANSACTIONCLASSID=" + Convert.ToInt32(Costing.BIZTransactionClass.StockValuation) + @"  :includestockvariable " + @"
";
                                strQuery21 = CommonFunction.ChangedByNamedParam(strQuery21, strParkeysa20, ValueParameterr20);
                                GenericBillDAL.ExceuteQuery(strQuery21, LoginDTO, null);
                                GenericBillDAL.Commit();
                            }
                            //Calculate the Last tran cost after last Adjustment qty and value adjustment and after transfer
                            //There is avlue adjsutment with value and quantity need to check on that hit
                            //Calculate  the Last Postedcost before  date for blank ite
                            //This case with onyl cost affecting transaction like if we do any thing manually then only this case will occur
                            extrareplace = "";
                            if (!(ProductCostPostDTO.ItemId == -1))
                            {
                                extrareplace = extrareplace + "\r\n and stkledger.itemid=" + ProductCostPostDTO.ItemId.ToString();
                            }

                            if (!(ProductCostPostDTO.StoreId == -1))
                            {
                                extrareplace = extrareplace + "\r\n and stkledger.storeid=" + ProductCostPostDTO.StoreId.ToString();
                            }

                            // A new DAL instance for the last-cost step; the normalizing instances
                            // above were committed only on the first day, and this instance runs
                            // on every day.
                            GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                            //Base Product cost transactions
                            string strQuery18 = @"UPDATE MPRODUCTCOST
        SET    MATERIALCOST = sub.PostedCost,
               TOTALCOST = sub.PostedCost 
        FROM   (SELECT A.itemid,
                       A.SKUID,
                       case when :isstorewisevaluation=0  THEN a.STOREID else -1 end as StoreId,
                       Max(A.POSTEDCOST)PostedCost,
                       A.ouid
                FROM   TSTOCKLEDGER A, Mbiztransactiontype biztype,Mstore store ,
                       (SELECT stkledger.itemid,
                               stkledger.Skuid,
                               stkledger.ouid,
                               case when :isstorewisevaluation=0 then store.storeid else -1 end as StoreId,
                               Max(stockledgerdate) LastTran
                        FROM   TSTOCKLEDGER stkledger,
                               MBIZTRANSACTIONTYPE biztype,
                               MBIZTRANSACTIONCLASS class,
                               MSTORE store
                        WHERE  stkledger.OUID = :ouid
                               AND biztype.BIZTRANSACTIONTYPEID = stkledger.BIZTRANSACTIONTYPEID
                               AND biztype.BIZTRANSACTIONCLASSID = class.BIZTRANSACTIONCLASSID
                               AND stkledger.storeid=store.storeid and stkledger.ouid=store.ouid
                               :extrareplace
                               :includestockvariable
                               AND ( stkledger.STOCKLEDGERDATE < ':fromdate'
                                     AND stkledger.stockposttype IN ( 0, 1 ) )
                               AND class.BIZTRANSACTIONCLASSID NOT IN( " + Convert.ToInt32(Costing.BIZTransactionClass.StockValuation) + @"," + Convert.ToInt32(Costing.BIZTransactionClass.StockReValuation) + @") --qty Adj and value Adj
                               --AND stkledger.ITEMID = -1499979110
                        GROUP  BY stkledger.itemid,
                                  stkledger.Skuid,
                                  stkledger.ouid,
                                  case when :isstorewisevaluation=0 then store.storeid else -1 end 
                              ) LASTTRAN 
                WHERE  1 = 1
                       AND A.stockposttype IN ( 0, 1 )
                       AND A.ITEMID = LASTTRAN.ITEMID
                       AND A.SKUID = LASTTRAN.SKUID
                       AND A.OUID = LASTTRAN.OUID
                       AND a.STOREID=CASE WHEN :isstorewisevaluation=0 then  LASTTRAN.STOREID ELSE  a.STOREID END
                       AND A.storeid=store.storeid and A.ouid=store.ouid                       
                       :includestockvariable
                       AND A.STOCKLEDGERDATE = LASTTRAN.LastTran
                       and A.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID
                       and biztype.BIZTRANSACTIONCLASSID not in (  " + Convert.ToInt32(Costing.BIZTransactionClass.StockValuation) + @", " + Convert.ToInt32(Costing.BIZTransactionClass.StockReValuation) + @" )--qty Adj and value Adj
                GROUP  BY A.itemid,
                          A.Skuid,
                          A.ouid,
                          case when :isstorewisevaluation=0 then a.STOREID else -1 end)sub
        WHERE  sub.ITEMID = MPRODUCTCOST.ITEMID
               AND sub.SKUID = MPRODUCTCOST.SKUID
               AND sub.OUID = MPRODUCTCOST.OUID
               AND sub.storeid = MPRODUCTCOST.storeid
               AND MPRODUCTCOST.TYPE = :type
               AND MPRODUCTCOST.OUID = :ouid
               AND MPRODUCTCOST.costanalysisId = :costanalysisid and sub.PostedCost>0 
";

                            // :fromdate is the day of the pass, so for each day the query takes
                            // the last posted cost strictly before that day.
                            string[] strParakeyse18 = new string[] { "fromdate", "todate", "ouid", "costanalysisid", "type", "includestockvariable", "isstorewisevaluation", "extrareplace" };
                            object[] ValueParameterre18 = new object[] { TFromDate, TToDate, LoginDTO.WorkOUId, CostAnalysisId, Costtype, incfilter, mouldsettingisstorewisevaluation, extrareplace };
                            strQuery18 = CommonFunction.ChangedByNamedParam(strQuery18, strParakeyse18, ValueParameterre18);
                            GenericBillDAL.ExceuteUpdateQuery(strQuery18, LoginDTO, null);
                            GenericBillDAL.Commit();
                            //Average Base Calcualtion
                            extrareplace = "";
                            if (!(ProductCostPostDTO.ItemId == -1))
                            {
                                extrareplace = extrareplace + "\r\n and stkledger.itemid=" + ProductCostPostDTO.ItemId.ToString();
                            }

                            if (!(ProductCostPostDTO.StoreId == -1))
                            {
                                extrareplace = extrareplace + "\r\n and stkledger.storeid=" + ProductCostPostDTO.StoreId.ToString();
                            }

                            GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                            // Same average-cost temp table as in the month passes, built over one
                            // day of inflows plus all earlier rows.
                            string strQuery19 = @"Select
           stkledger.itemid,stkledger.Skuid,case when :isstorewisevaluation=0 then stkledger.storeid else -1 end as StoreId,

        

          case when SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 0 
          else 
              round (SUM(
                case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE
                          else  stkledger.POSTEDVALUE*-1  end) /   
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) ,4 ) end AvgCost ,

           case when SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 0 
             else 
              round (SUM(
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE*stkledger.GCCURRENCYCONVERSION
                          else  stkledger.POSTEDVALUE*stkledger.GCCURRENCYCONVERSION*-1  end) /   
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) ,4 ) end AvgCostGc 


        into #stockAffectingtmpavg 
         from 
        
            TSTOCKLEDGER stkledger , mbiztransactiontype biztype, mbiztransactionclass bizclass,Mstore store,MITEM item  
         where 1=1

            and stkledger.BIZTRANSACTIONTYPEID  = biztype.BIZTRANSACTIONTYPEID 
            and biztype.BIZTRANSACTIONCLASSID =  bizclass.BIZTRANSACTIONCLASSID
            and stkledger.itemid=item.ItemId and item.STOCKVALUATIONTYPE in(:stockvaluationtype)
        
           and stkledger.OUID =:ouid and  stkledger.storeid=store.storeid and stkledger.ouid=store.ouid and  
         

             (
             (stkledger.STOCKLEDGERDATE between ':fromdate' and ':todate' and
               (                      
                      (
                                   (
                                         (stkledger.stockposttype in (0) and   bizclass.STOCKVALUEAFFECTING = 0)
                                       or(bizclass.BIZTRANSACTIONCLASSID =" + Convert.ToInt32(Costing.BIZTransactionClass.StockTransfer) + @" and  stkledger.stockposttype in (0))--stock transfer class with IN stock
                                   )
                             and  (bizclass.BIZTRANSACTIONCLASSID not IN (" + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMIN) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMINInspection) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractInspection) + @"))---Except SubConMIN,SubMinIns,SubConIns
                      )
                 and  ( bizclass.BIZTRANSACTIONCLASSID not in(  " + Convert.ToInt32(Costing.BIZTransactionClass.StockValuation) + "," + Convert.ToInt32(Costing.BIZTransactionClass.StockReValuation) + "," + Convert.ToInt32(Costing.BIZTransactionClass.WorkOrderProduction) + "," + Convert.ToInt32(Costing.BIZTransactionClass.StoreProduction) + @"))  --Qty Adj ,Value Adjustment,Production ,store Production
               )
            )
                  or
                 (stkledger.STOCKLEDGERDATE < ':fromdate' and  stkledger.stockposttype in (0,1) 
                 --and bizclass.STOCKVALUEAFFECTING in (0,1)       
                 )
              )
              :includestockvariable
              :extrareplace
        group by
              stkledger.itemid,stkledger.Skuid,case when :isstorewisevaluation=0 then stkledger.storeid else -1 end 
";
                            string[] strParakeysa19 = new string[] { "fromdate", "todate", "ouid", "costanalysisid", "type", "includestockvariable", "isstorewisevaluation", "stockvaluationtype", "extrareplace" };
                            // Here :stockvaluationtype receives the literal 0, where the month
                            // passes pass Costing.StockValuationType.Average, so the items
                            // averaged in day passes are those whose STOCKVALUATIONTYPE equals 0.
                            object[] ValueParameterre19 = new object[] { TFromDate, TToDate, LoginDTO.WorkOUId, CostAnalysisId, Costtype, incfilter, mouldsettingisstorewisevaluation, 0, extrareplace };
                            GenericBillDAL.ExceuteUpdateQuery(CommonFunction.ChangedByNamedParam(strQuery19, strParakeysa19, ValueParameterre19), LoginDTO, null);


                            // Adds Last Purchase items' latest class value 0 posted cost up to the
                            // pass day, as in the month passes; it must run on the same DAL
                            // instance as the SELECT INTO above.
                            string strQuery2advanced = @"INSERT INTO :tablename (ItemId,SKUID,STOREID,AvgCost,AvgCostGc)
        SELECT sub.itemid,
               sub.Skuid,
               sub.StoreId,
               a.POSTEDCOST    AvgCost,
               a.POSTEDCOSTGC  AvgCostGc
        FROM   TSTOCKLEDGER A,
               (SELECT STKLEDGER.ITEMID,
                       STKLEDGER.SKUID,
                       case when :isstorewisevaluation=0 then STKLEDGER.storeid else -1 end as StoreId,
                       Max(STOCKLEDGERID) STOCKLEDGERID
                FROM   TSTOCKLEDGER STKLEDGER,
                       MBIZTRANSACTIONTYPE BIZTYPE,
                       MBIZTRANSACTIONCLASS BIZCLASS,
                       MSTORE STORE,
                       MITEM ITEM
                WHERE  STKLEDGER.BIZTRANSACTIONTYPEID = BIZTYPE.BIZTRANSACTIONTYPEID
                       AND BIZTYPE.BIZTRANSACTIONCLASSID = BIZCLASS.BIZTRANSACTIONCLASSID
                       AND STKLEDGER.OUID = :ouid
                       AND STKLEDGER.STOREID = STORE.STOREID
                       AND STKLEDGER.OUID = STORE.OUID
                       AND STKLEDGER.ITEMID = ITEM.ITEMID
                       AND ITEM.STOCKVALUATIONTYPE=" + (int)Costing.StockValuationType.LastPurchase + @"   --Last Purchase Rate   
                       AND BIZCLASS.STOCKVALUEAFFECTING IN ( 0 ) --COST AFFECTING    
                       AND STKLEDGER.STOCKLEDGERDATE<=':todate'
                       :includestockvariable
                GROUP  BY STKLEDGER.ITEMID,
                          STKLEDGER.SKUID,
                           case when :isstorewisevaluation=0 then STKLEDGER.storeid else -1 end
                   )SUB
        WHERE  A.STOCKLEDGERID = SUB.STOCKLEDGERID 
";
                            string[] strParakeysa2adv = new string[] { "fromdate", "todate", "ouid", "costanalysisid", "type", "includestockvariable", "tablename", "isstorewisevaluation" };
                            object[] ValueParameterr2adv = new object[] { TFromDate, TToDate, LoginDTO.WorkOUId, CostAnalysisId, Costtype, incfilter, "#stockAffectingtmpavg", mouldsettingisstorewisevaluation };
                            GenericBillDAL.ExceuteUpdateQuery(CommonFunction.ChangedByNamedParam(strQuery2advanced, strParakeysa2adv, ValueParameterr2adv), LoginDTO, null);
                            // Writes the day's average or last-purchase cost into MATERIALCOST and
                            // TOTALCOST where it exceeds 0.01 and the analysis is of the Actual
                            // rate type; with one pass per day, the last day that produced a cost
                            // leaves its value.
                            string strQuery20adv = @"update 
          MPRODUCTCOST 
           set
          MPRODUCTCOST.MATERIALCOST = cost.AvgCost, 
          MPRODUCTCOST.TOTALCOST = cost.AvgCost 
           From
          #stockAffectingtmpavg Cost,MCOSTANALYSIS costanalysis
                where MPRODUCTCOST.ITEMID=Cost.ITEMID
                and  MPRODUCTCOST.SKUID=Cost.SKUID
                and  MPRODUCTCOST.STOREID=Cost.STOREID
                and  MPRODUCTCOST.COSTANALYSISID=  costanalysis.COSTANALYSISID
                and    MPRODUCTCOST.COSTANALYSISID=:costanalysisid
                and MPRODUCTCOST.TYPE=:type
                and MPRODUCTCOST.OUID=:ouid
          
                and  cost.AvgCost>0
                and  costanalysis.BASICRATETYPE=1--Actual
                and  abs(cost.AvgCost)>.01 
";
                            string strQuery20advqph = CommonFunction.ChangedByNamedParam(strQuery20adv, strParakeysa19, ValueParameterre19);
                            GenericBillDAL.ExceuteUpdateQuery(strQuery20advqph, LoginDTO, null);
                            GenericBillDAL.Commit();
                        }
                    }

                }



                GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);

                strUpdateStatistics = "UPDATE STATISTICS MPRODUCTCOST";
                // Refreshes statistics again, since the overlays above updated many MPRODUCTCOST
                // rows before the roll-up passes read them.
                GenericBillDAL.ExceuteUpdateQuery(strUpdateStatistics, LoginDTO, null);
                GenericBillDAL.Commit();

                // Complete We cost we need to pass two times because if in the period  we need to set the outer product for prodsoc child right?
                if (ProductCostPostDTO.CostingType == 0) //ActualAverage Month Basis
                {
                    // Roll-up passes run month by month even when the Actual overlay above was
                    // skipped; without stock valuation count is 1, and the single pass uses the
                    // whole analysis period.
                    for (int i = 0; i < count; i++)
                    {
                        DateTime TmpFrmDate1 = FromDateV.AddMonths(i);
                        DateTime TmpFrmDate = new DateTime(TmpFrmDate1.Year, TmpFrmDate1.Month, 1);
                        int tmpdays = DateTime.DaysInMonth(TmpFrmDate1.Year, TmpFrmDate1.Month);
                        DateTime TmpToDate = new DateTime(TmpFrmDate1.Year, TmpFrmDate1.Month, tmpdays);
                        if (ProductCostPostDTO.IsStockValuation == false)
                        {
                            TmpFrmDate = DateFrom;
                            TmpToDate = DateTo;
                        }
                        string TFromDate = string.Format("{0:dd-MMM-yyyy}", TmpFrmDate);
                        string TToDate = string.Format("{0:dd-MMM-yyyy}", TmpToDate);

                        //Updating WorkCenter and Process Cost from Machine versus shared data

                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Runs the process and work-centre costing for this pass with the
                        // analysis's ProcessCostType and ResourceCostType and the mapped Costtype;
                        // each helper receives the DAL just created, and the commit after it
                        // persists that helper's work before the next helper starts.
                        UpdateProcessCostAndWorkCenterNew(Convert.ToInt32(ProcessCostType), ResourceCostType, Costtype, TFromDate, TToDate, CostAnalysisId, LoginDTO, GenericBillDAL);
                        GenericBillDAL.Commit();

                        //Handle Material cost
                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Order matters here: material cost for raw materials, then previous-level
                        // cost for raw-material items, then the nesting plan, then previous-level
                        // cost for nesting items; each call runs on its own committed DAL
                        // instance, so each helper sees what the earlier helpers committed.
                        UpdateMaterialCostRawMaterialNew(Convert.ToInt32(MaterialCostType), Costtype, TFromDate, TToDate, CostAnalysisId, LoginDTO, GenericBillDAL);
                        GenericBillDAL.Commit();

                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // ItemType.RawMaterial narrows this previous-level pass to raw-material
                        // items; the same helper runs again after the nesting plan with
                        // ItemType.Nesting.
                        UpdatePreviousLevelCostForNestingAndRawMaterailItemsNew(Convert.ToInt32(MaterialCostType), Costtype, TFromDate, TToDate, (int)ItemType.RawMaterial, CostAnalysisId, LoginDTO, GenericBillDAL);
                        GenericBillDAL.Commit();

                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        UpdateMaterialCostNestingPlanNew(Convert.ToInt32(MaterialCostType), Costtype, TFromDate, TToDate, CostAnalysisId, LoginDTO, GenericBillDAL);
                        GenericBillDAL.Commit();


                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Second use of the previous-level helper, now for nesting items, after
                        // UpdateMaterialCostNestingPlanNew has set the nesting plan costs that
                        // this pass reads back.
                        UpdatePreviousLevelCostForNestingAndRawMaterailItemsNew(Convert.ToInt32(MaterialCostType), Costtype, TFromDate, TToDate, (int)ItemType.Nesting, CostAnalysisId, LoginDTO, GenericBillDAL);

                        GenericBillDAL.Commit();

                        //Material Cost update for Orphan items
                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Filter text for the orphan-item query below, written against the
                        // stkledger alias used inside its last-transaction subquery.
                        extrareplace = "";
                        if (!(ProductCostPostDTO.ItemId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and stkledger.itemid=" + ProductCostPostDTO.ItemId.ToString();
                        }

                        if (!(ProductCostPostDTO.StoreId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and stkledger.storeid=" + ProductCostPostDTO.StoreId.ToString();
                        }

                        string strQuery7 = "";
                        // Fills product-cost rows whose MATERIALCOST is still 0 or less with the
                        // highest posted cost on each item and SKU's last pre-pass transaction
                        // date (post types 0 and 1, valuation classes excluded). Only rows whose
                        // FROMDATE and TODATE lie inside the pass range are touched, and only
                        // MATERIALCOST is set; the total columns are recomputed later from it.
                        strQuery7 = @"UPDATE MPRODUCTCOST
        SET    MATERIALCOST = sub.POSTEDCOST
        FROM   (SELECT a.itemid,
                       a.skuid,
                       a.ouid,
                       a.stockledgerdate,
                       CASE WHEN " + mouldsettingisstorewisevaluation + @"=0 THEN B.STOREID ELSE A.STOREID END AS STOREID,
                       Max(a.postedcost) postedcost
                FROM   TSTOCKLEDGER a,
                       (SELECT stkledger.itemid,
                               stkledger.Skuid,
                               stkledger.ouid,
                               CASE WHEN :isstorewisevaluation=0 THEN store.STOREID ELSE -1 END AS STOREID,
                               Max(stockledgerdate) LastTranStockledgerdate
                        FROM   TSTOCKLEDGER stkledger,
                               MBIZTRANSACTIONTYPE biztype,
                               MBIZTRANSACTIONCLASS class,
                               MSTORE store
                        WHERE  stkledger.OUID = :ouid
                               AND biztype.BIZTRANSACTIONTYPEID = stkledger.BIZTRANSACTIONTYPEID
                               AND biztype.BIZTRANSACTIONCLASSID = class.BIZTRANSACTIONCLASSID
                               AND stkledger.storeid=store.storeid and stkledger.ouid=store.ouid
                               :includestockvariable
                               :extrareplace
                               AND ( stkledger.STOCKLEDGERDATE < ':fromdate'
                                     AND stkledger.stockposttype IN ( 0, 1 ) )
                               AND class.BIZTRANSACTIONCLASSID NOT IN( " + (int)Costing.BIZTransactionClass.StockReValuation + @", " + (int)Costing.BIZTransactionClass.StockValuation + @") --qty Adj and value Adj
                               --AND stkledger.ITEMID = -1499979110
                        GROUP  BY stkledger.itemid,
                                  stkledger.Skuid,
                                  stkledger.ouid,CASE WHEN :isstorewisevaluation=0 THEN store.STOREID ELSE -1 END) b,MSTORE store,MBIZTRANSACTIONTYPE BIZTYPE
                WHERE  a.STOCKLEDGERdate = b.LastTranStockledgerdate
                       AND a.itemid = b.itemid
                       AND a.skuid = b.skuid
                       AND a.ouid = b.ouid
                       and a.STOREID=store.STOREID
                       AND A.STOREID=CASE WHEN :isstorewisevaluation=0 THEN B.STOREID ELSE A.STOREID END
                       AND A.BIZTRANSACTIONTYPEID=BIZTYPE.BIZTRANSACTIONTYPEID
                       :includestockvariable
                       AND ( a.STOCKLEDGERDATE < ':fromdate'
                                     AND a.stockposttype IN ( 0, 1 ) )
                       AND BIZTYPE.BIZTRANSACTIONCLASSID NOT IN( " + (int)Costing.BIZTransactionClass.StockReValuation + @", " + (int)Costing.BIZTransactionClass.StockValuation + @") --qty Adj and value Adj
                GROUP  BY a.itemid,
                          a.skuid,
                          a.ouid,
                          a.stockledgerdate,CASE WHEN :isstorewisevaluation=0 THEN B.STOREID ELSE A.STOREID END) sub

        WHERE  MPRODUCTCOST.FROMDATE >= ':fromdate'
               AND MPRODUCTCOST.TODATE <= ':todate'
               AND MPRODUCTCOST.MATERIALCOST <= 0
               AND MPRODUCTCOST.ITEMID = sub.itemid
               AND MPRODUCTCOST.SKUID = sub.SKUID
               AND MPRODUCTCOST.OUID = sub.OUID
               AND MPRODUCTCOST.STOREID =CASE WHEN :isstorewisevaluation=0 THEN SUB.STOREID ELSE MPRODUCTCOST.STOREID END
               and MPRODUCTCOST.COSTANALYSISID=:costanalysisid 
";
                        // The setting is both spliced into the query as a literal number and
                        // passed for :isstorewisevaluation; both positions carry the same value,
                        // so the store keys agree throughout the query.
                        string[] strParakeys7 = new string[] { "ouid", "fromdate", "todate", "includestockvariable", "costanalysisid", "isstorewisevaluation", "extrareplace" };
                        object[] ValueParameter7 = new object[] { LoginDTO.WorkOUId, TFromDate, TToDate, incfilter, CostAnalysisId, mouldsettingisstorewisevaluation, extrareplace };
                        strQuery7 = CommonFunction.ChangedByNamedParam(strQuery7, strParakeys7, ValueParameter7);
                        GenericBillDAL.ExceuteUpdateQuery(strQuery7, LoginDTO, null);
                        GenericBillDAL.Commit();


                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Applies BOM and production-change material costs for this pass; it runs
                        // between the two orphan-item updates.
                        UpdateMaterialCostBOMAndProductionChanged(Convert.ToInt32(MaterialCostType), Costtype, TFromDate, TToDate, CostAnalysisId, LoginDTO, GenericBillDAL);
                        GenericBillDAL.Commit();



                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        extrareplace = "";
                        if (!(ProductCostPostDTO.ItemId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and stkledger.itemid=" + ProductCostPostDTO.ItemId.ToString();
                        }

                        if (!(ProductCostPostDTO.StoreId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and stkledger.storeid=" + ProductCostPostDTO.StoreId.ToString();
                        }

                        string strQuery70 = "";
                        // Repeats the orphan-item update after the BOM and production step, so any
                        // product-cost row that step leaves at 0 or below is filled again from the
                        // last pre-pass posted cost.
                        strQuery70 = @"UPDATE MPRODUCTCOST
        SET    MATERIALCOST = sub.POSTEDCOST
        FROM   (SELECT a.itemid,
                       a.skuid,
                       a.ouid,
                       a.stockledgerdate,
                       CASE WHEN " + mouldsettingisstorewisevaluation + @"=0 THEN B.STOREID ELSE A.STOREID END AS STOREID,
                       Max(a.postedcost) postedcost
                FROM   TSTOCKLEDGER a,
                       (SELECT stkledger.itemid,
                               stkledger.Skuid,
                               stkledger.ouid,
                               CASE WHEN :isstorewisevaluation=0 THEN store.STOREID ELSE -1 END AS STOREID,
                               Max(stockledgerdate) LastTranStockledgerdate
                        FROM   TSTOCKLEDGER stkledger,
                               MBIZTRANSACTIONTYPE biztype,
                               MBIZTRANSACTIONCLASS class,
                               MSTORE store
                        WHERE  stkledger.OUID = :ouid
                               AND biztype.BIZTRANSACTIONTYPEID = stkledger.BIZTRANSACTIONTYPEID
                               AND biztype.BIZTRANSACTIONCLASSID = class.BIZTRANSACTIONCLASSID
                               AND stkledger.storeid=store.storeid and stkledger.ouid=store.ouid
                               :includestockvariable
                               :extrareplace
                               AND ( stkledger.STOCKLEDGERDATE < ':fromdate'
                                     AND stkledger.stockposttype IN ( 0, 1 ) )
                               AND class.BIZTRANSACTIONCLASSID NOT IN( " + (int)Costing.BIZTransactionClass.StockReValuation + @", " + (int)Costing.BIZTransactionClass.StockValuation + @") --qty Adj and value Adj
                               --AND stkledger.ITEMID = -1499979110
                        GROUP  BY stkledger.itemid,
                                  stkledger.Skuid,
                                  stkledger.ouid,CASE WHEN :isstorewisevaluation=0 THEN store.STOREID ELSE -1 END) b,MSTORE store,MBIZTRANSACTIONTYPE BIZTYPE
                WHERE  a.STOCKLEDGERdate = b.LastTranStockledgerdate
                       AND a.itemid = b.itemid
                       AND a.skuid = b.skuid
                       AND a.ouid = b.ouid
                       and a.STOREID=store.STOREID
                       AND A.STOREID=CASE WHEN :isstorewisevaluation=0 THEN B.STOREID ELSE A.STOREID END
                       AND A.BIZTRANSACTIONTYPEID=BIZTYPE.BIZTRANSACTIONTYPEID
                       :includestockvariable
                       AND ( a.STOCKLEDGERDATE < ':fromdate'
                                     AND a.stockposttype IN ( 0, 1 ) )
                       AND BIZTYPE.BIZTRANSACTIONCLASSID NOT IN( " + (int)Costing.BIZTransactionClass.StockReValuation + @", " + (int)Costing.BIZTransactionClass.StockValuation + @") --qty Adj and value Adj
                GROUP  BY a.itemid,
                          a.skuid,
                          a.ouid,
                          a.stockledgerdate,CASE WHEN :isstorewisevaluation=0 THEN B.STOREID ELSE A.STOREID END) sub

        WHERE  MPRODUCTCOST.FROMDATE >= ':fromdate'
               AND MPRODUCTCOST.TODATE <= ':todate'
               AND MPRODUCTCOST.MATERIALCOST <= 0
               AND MPRODUCTCOST.ITEMID = sub.itemid
               AND MPRODUCTCOST.SKUID = sub.SKUID
               AND MPRODUCTCOST.OUID = sub.OUID
               AND MPRODUCTCOST.STOREID =CASE WHEN :isstorewisevaluation=0 THEN SUB.STOREID ELSE MPRODUCTCOST.STOREID END
               and MPRODUCTCOST.COSTANALYSISID=:costanalysisid 
";
                        // Same keys and values as the first orphan-item update; only the new DAL
                        // instance and the position after the BOM step differ.
                        string[] strParakeys70 = new string[] { "ouid", "fromdate", "todate", "includestockvariable", "costanalysisid", "isstorewisevaluation", "extrareplace" };
                        object[] ValueParameter70 = new object[] { LoginDTO.WorkOUId, TFromDate, TToDate, incfilter, CostAnalysisId, mouldsettingisstorewisevaluation, extrareplace };
                        strQuery70 = CommonFunction.ChangedByNamedParam(strQuery70, strParakeys70, ValueParameter70);
                        GenericBillDAL.ExceuteUpdateQuery(strQuery70, LoginDTO, null);
                        GenericBillDAL.Commit();

                    }

                }




            if (ProductCostPostDTO.CostingType == 1)//ActualAverage Period Basis
            {
                // Day-basis roll-up passes: each day is both start and end, and the same sequence
                // of helpers and orphan-item updates runs once per day of the period.
                for (int i = 0; i < dayscount; i++)
                {


                    DateTime TmpFrmDate1 = DateFrom.AddDays(i);
                    DateTime TmpFrmDate = TmpFrmDate1;
                    DateTime TmpToDate = TmpFrmDate1;

                    string TFromDate = string.Format("{0:dd-MMM-yyyy}", TmpFrmDate);
                    string TToDate = string.Format("{0:dd-MMM-yyyy}", TmpToDate);

                    //Updating WorkCenter and Process Cost from Machine versus shared data

                    GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // The process and work-centre helper is the same one the month passes use,
                    // with the mapped Costtype and the day as its range.
                    UpdateProcessCostAndWorkCenterNew(Convert.ToInt32(ProcessCostType), ResourceCostType, Costtype, TFromDate, TToDate, CostAnalysisId, LoginDTO, GenericBillDAL);
                    GenericBillDAL.Commit();

                    //Handle Material cost
                    GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Day passes call UpdateMaterialCostRawMaterial, which receives no Costtype
                    // argument, where month passes call UpdateMaterialCostRawMaterialNew; the same
                    // pairing holds for the previous-level and nesting-plan helpers below.
                    UpdateMaterialCostRawMaterial(Convert.ToInt32(MaterialCostType), TFromDate, TToDate, CostAnalysisId, LoginDTO, GenericBillDAL);
                    GenericBillDAL.Commit();

                    GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Previous-level cost for raw-material items for this day, committed before
                    // the nesting plan runs.
                    UpdatePreviousLevelCostForNestingAndRawMaterailItems(Convert.ToInt32(MaterialCostType), TFromDate, TToDate, (int)ItemType.RawMaterial, CostAnalysisId, LoginDTO, GenericBillDAL);
                    GenericBillDAL.Commit();
                    // Nesting Item Plan
                    GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Nesting plan material cost for this day; the previous-level pass for nesting
                    // items below depends on it having been committed.
                    UpdateMaterialCostNestingPlan(Convert.ToInt32(MaterialCostType), TFromDate, TToDate, CostAnalysisId, LoginDTO, GenericBillDAL);
                    GenericBillDAL.Commit();

                    GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    UpdatePreviousLevelCostForNestingAndRawMaterailItems(Convert.ToInt32(MaterialCostType), TFromDate, TToDate, (int)ItemType.Nesting, CostAnalysisId, LoginDTO, GenericBillDAL);

                    GenericBillDAL.Commit();


                    //Material Cost update for Orphan items
                    GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Filter text for the day's first orphan-item update, against the stkledger
                    // alias of its subquery.
                    extrareplace = "";
                    if (!(ProductCostPostDTO.ItemId == -1))
                    {
                        extrareplace = extrareplace + "\r\n and stkledger.itemid=" + ProductCostPostDTO.ItemId.ToString();
                    }

                    if (!(ProductCostPostDTO.StoreId == -1))
                    {
                        extrareplace = extrareplace + "\r\n and stkledger.storeid=" + ProductCostPostDTO.StoreId.ToString();
                    }

                    string strQuery7 = "";
                    // Same orphan-item fill as in the month passes; with one-day ranges only
                    // product-cost rows whose FROMDATE and TODATE both fall on this day are
                    // touched.
                    strQuery7 = @"UPDATE MPRODUCTCOST
        SET    MATERIALCOST = sub.POSTEDCOST
        FROM   (SELECT a.itemid,
                       a.skuid,
                       a.ouid,
                       a.stockledgerdate,
                       CASE WHEN " + mouldsettingisstorewisevaluation + @"=0 THEN B.STOREID ELSE A.STOREID END AS STOREID,
                       Max(a.postedcost) postedcost
                FROM   TSTOCKLEDGER a,
                       (SELECT stkledger.itemid,
                               stkledger.Skuid,
                               stkledger.ouid,
                               CASE WHEN :isstorewisevaluation=0 THEN store.STOREID ELSE -1 END AS STOREID,
                               Max(stockledgerdate) LastTranStockledgerdate
                        FROM   TSTOCKLEDGER stkledger,
                               MBIZTRANSACTIONTYPE biztype,
                               MBIZTRANSACTIONCLASS class,
                               MSTORE store
                        WHERE  stkledger.OUID = :ouid
                               AND biztype.BIZTRANSACTIONTYPEID = stkledger.BIZTRANSACTIONTYPEID
                               AND biztype.BIZTRANSACTIONCLASSID = class.BIZTRANSACTIONCLASSID
                               AND stkledger.storeid=store.storeid and stkledger.ouid=store.ouid
                               :includestockvariable
                               :extrareplace
                               AND ( stkledger.STOCKLEDGERDATE < ':fromdate'
                                     AND stkledger.stockposttype IN ( 0, 1 ) )
                               AND class.BIZTRANSACTIONCLASSID NOT IN( " + (int)Costing.BIZTransactionClass.StockReValuation + @", " + (int)Costing.BIZTransactionClass.StockValuation + @") --qty Adj and value Adj
                               --AND stkledger.ITEMID = -1499979110
                        GROUP  BY stkledger.itemid,
                                  stkledger.Skuid,
                                  stkledger.ouid,CASE WHEN :isstorewisevaluation=0 THEN store.STOREID ELSE -1 END) b,MSTORE store,MBIZTRANSACTIONTYPE BIZTYPE
                WHERE  a.STOCKLEDGERdate = b.LastTranStockledgerdate
                       AND a.itemid = b.itemid
                       AND a.skuid = b.skuid
                       AND a.ouid = b.ouid
                       and a.STOREID=store.STOREID
                       AND A.STOREID=CASE WHEN :isstorewisevaluation=0 THEN B.STOREID ELSE A.STOREID END
                       AND A.BIZTRANSACTIONTYPEID=BIZTYPE.BIZTRANSACTIONTYPEID
                       :includestockvariable
                       AND ( a.STOCKLEDGERDATE < ':fromdate'
                                     AND a.stockposttype IN ( 0, 1 ) )
                       AND BIZTYPE.BIZTRANSACTIONCLASSID NOT IN( " + (int)Costing.BIZTransactionClass.StockReValuation + @", " + (int)Costing.BIZTransactionClass.StockValuation + @") --qty Adj and value Adj
                GROUP  BY a.itemid,
                          a.skuid,
                          a.ouid,
                          a.stockledgerdate,CASE WHEN :isstorewisevaluation=0 THEN B.STOREID ELSE A.STOREID END) sub

        WHERE  MPRODUCTCOST.FROMDATE >= ':fromdate'
               AND MPRODUCTCOST.TODATE <= ':todate'
               AND MPRODUCTCOST.MATERIALCOST <= 0
               AND MPRODUCTCOST.ITEMID = sub.itemid
               AND MPRODUCTCOST.SKUID = sub.SKUID
               AND MPRODUCTCOST.OUID = sub.OUID
               AND MPRODUCTCOST.STOREID =CASE WHEN :isstorewisevaluation=0 THEN SUB.STOREID ELSE MPRODUCTCOST.STOREID END
               and MPRODUCTCOST.COSTANALYSISID=:costanalysisid 
";
                    string[] strParakeys7 = new string[] { "ouid", "fromdate", "todate", "includestockvariable", "costanalysisid", "isstorewisevaluation", "extrareplace" };
                    object[] ValueParameter7 = new object[] { LoginDTO.WorkOUId, TFromDate, TToDate, incfilter, CostAnalysisId, mouldsettingisstorewisevaluation, extrareplace };
                    strQuery7 = CommonFunction.ChangedByNamedParam(strQuery7, strParakeys7, ValueParameter7);
                    GenericBillDAL.ExceuteUpdateQuery(strQuery7, LoginDTO, null);
                    GenericBillDAL.Commit();


                    GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // BOM and production-change costs for the day, placed between the two
                    // orphan-item fills exactly as in the month passes.
                    UpdateMaterialCostBOMAndProductionChanged(Convert.ToInt32(MaterialCostType), Costtype, TFromDate, TToDate, CostAnalysisId, LoginDTO, GenericBillDAL);
                    GenericBillDAL.Commit();


                    GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    extrareplace = "";
                    if (!(ProductCostPostDTO.ItemId == -1))
                    {
                        extrareplace = extrareplace + "\r\n and stkledger.itemid=" + ProductCostPostDTO.ItemId.ToString();
                    }

                    if (!(ProductCostPostDTO.StoreId == -1))
                    {
                        extrareplace = extrareplace + "\r\n and stkledger.storeid=" + ProductCostPostDTO.StoreId.ToString();
                    }

                    string strQuery70 = "";
                    // Second orphan-item fill for the day, catching rows the BOM step left at 0 or
                    // below.
                    strQuery70 = @"UPDATE MPRODUCTCOST
        SET    MATERIALCOST = sub.POSTEDCOST
        FROM   (SELECT a.itemid,
                       a.skuid,
                       a.ouid,
                       a.stockledgerdate,
                       CASE WHEN " + mouldsettingisstorewisevaluation + @"=0 THEN B.STOREID ELSE A.STOREID END AS STOREID,
                       Max(a.postedcost) postedcost
                FROM   TSTOCKLEDGER a,
                       (SELECT stkledger.itemid,
                               stkledger.Skuid,
                               stkledger.ouid,
                               CASE WHEN :isstorewisevaluation=0 THEN store.STOREID ELSE -1 END AS STOREID,
                               Max(stockledgerdate) LastTranStockledgerdate
                        FROM   TSTOCKLEDGER stkledger,
                               MBIZTRANSACTIONTYPE biztype,
                               MBIZTRANSACTIONCLASS class,
                               MSTORE store
                        WHERE  stkledger.OUID = :ouid
                               AND biztype.BIZTRANSACTIONTYPEID = stkledger.BIZTRANSACTIONTYPEID
                               AND biztype.BIZTRANSACTIONCLASSID = class.BIZTRANSACTIONCLASSID
                               AND stkledger.storeid=store.storeid and stkledger.ouid=store.ouid
                               :includestockvariable
                               :extrareplace
                               AND ( stkledger.STOCKLEDGERDATE < ':fromdate'
                                     AND stkledger.stockposttype IN ( 0, 1 ) )
                               AND class.BIZTRANSACTIONCLASSID NOT IN( " + (int)Costing.BIZTransactionClass.StockReValuation + @", " + (int)Costing.BIZTransactionClass.StockValuation + @") --qty Adj and value Adj
                               --AND stkledger.ITEMID = -1499979110
                        GROUP  BY stkledger.itemid,
                                  stkledger.Skuid,
                                  stkledger.ouid,CASE WHEN :isstorewisevaluation=0 THEN store.STOREID ELSE -1 END) b,MSTORE store,MBIZTRANSACTIONTYPE BIZTYPE
                WHERE  a.STOCKLEDGERdate = b.LastTranStockledgerdate
                       AND a.itemid = b.itemid
                       AND a.skuid = b.skuid
                       AND a.ouid = b.ouid
                       and a.STOREID=store.STOREID
                       AND A.STOREID=CASE WHEN :isstorewisevaluation=0 THEN B.STOREID ELSE A.STOREID END
                       AND A.BIZTRANSACTIONTYPEID=BIZTYPE.BIZTRANSACTIONTYPEID
                       :includestockvariable
                       AND ( a.STOCKLEDGERDATE < ':fromdate'
                                     AND a.stockposttype IN ( 0, 1 ) )
                       AND BIZTYPE.BIZTRANSACTIONCLASSID NOT IN( " + (int)Costing.BIZTransactionClass.StockReValuation + @", " + (int)Costing.BIZTransactionClass.StockValuation + @") --qty Adj and value Adj
                GROUP  BY a.itemid,
                          a.skuid,
                          a.ouid,
                          a.stockledgerdate,CASE WHEN :isstorewisevaluation=0 THEN B.STOREID ELSE A.STOREID END) sub

        WHERE  MPRODUCTCOST.FROMDATE >= ':fromdate'
               AND MPRODUCTCOST.TODATE <= ':todate'
               AND MPRODUCTCOST.MATERIALCOST <= 0
               AND MPRODUCTCOST.ITEMID = sub.itemid
               AND MPRODUCTCOST.SKUID = sub.SKUID
               AND MPRODUCTCOST.OUID = sub.OUID
               AND MPRODUCTCOST.STOREID =CASE WHEN :isstorewisevaluation=0 THEN SUB.STOREID ELSE MPRODUCTCOST.STOREID END
               and MPRODUCTCOST.COSTANALYSISID=:costanalysisid  
";
                    string[] strParakeys70 = new string[] { "ouid", "fromdate", "todate", "includestockvariable", "costanalysisid", "isstorewisevaluation", "extrareplace" };
                    object[] ValueParameter70 = new object[] { LoginDTO.WorkOUId, TFromDate, TToDate, incfilter, CostAnalysisId, mouldsettingisstorewisevaluation, extrareplace };
                    strQuery70 = CommonFunction.ChangedByNamedParam(strQuery70, strParakeys70, ValueParameter70);
                    GenericBillDAL.ExceuteUpdateQuery(strQuery70, LoginDTO, null);
                    GenericBillDAL.Commit();
                }

            }

                // From here the updates run once for the whole analysis, whatever the pass shape
                // was.
                GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);

                //Overall-Update Total Cost field
                strQuery2 = "";
                // Recomputes MATERIALTOTALCOST for every row of the analysis as material +
                // material process + material charges - material revenue; for example 90 + 15 + 5
                // - 10 gives 100. Earlier steps set MATERIALCOST only, so this update brings the
                // total in line.
                strQuery2 = @"update Mproductcost set
              Mproductcost.MATERIALTOTALCOST=(Mproductcost.MATERIALCOST+Mproductcost.MATERIALPROCESSCOST+Mproductcost.MATERIALCHARGESCOST-Mproductcost.MATERIALREVENUE)
       where 1=1 and costanalysisid=:costanalysisid
";
                // A plain Replace is used because the only token is :costanalysisid, a numeric id.
                strQuery2 = strQuery2.Replace(":costanalysisid", CostAnalysisId.ToString());
                GenericBillDAL.ExceuteQuery(strQuery2, LoginDTO, null);
                GenericBillDAL.Commit();

                GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                // TOTALCOST is built on the MATERIALTOTALCOST just written, so the two updates
                // must stay in this order: 100 + process 20 + charges 5 - revenue 5 gives 120.
                strQuery2 = @" update Mproductcost set
                       Mproductcost.TOTALCOST=(Mproductcost.MATERIALTOTALCOST+Mproductcost.PROCESSCOST+Mproductcost.CHARGESCOST-Mproductcost.REVENUE)
       where 1=1 and costanalysisid=:costanalysisid
";
                strQuery2 = strQuery2.Replace(":costanalysisid", CostAnalysisId.ToString());
                GenericBillDAL.ExceuteQuery(strQuery2, LoginDTO, null);
                GenericBillDAL.Commit();

                LoggingDTO.Write(@"Total cost Over", FrameworkEnumDTO.LogLevel.Info);

                // Only an IsCostpostToStock value of 0 continues into posting costs to the ledger,
                // document details and stock positions; any other value ends with the product-cost
                // totals above.
                if (SubContractCost == 0)
                {
                    // Month-basis posting: the product-cost rows of this analysis are pushed onto
                    // ledger rows, then average costs are recomputed from the ledger and pushed
                    // back, then document details and positions are refreshed.
                    if (ProductCostPostDTO.CostingType == 0) //ActualAverage Month Basis
                    {
                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);

                        // Filter text for the posting query below, written against the
                        // TSTOCKLEDGER table name because that query uses no alias for the ledger.
                        extrareplace = "";
                        if (!(ProductCostPostDTO.ItemId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.itemid=" + ProductCostPostDTO.ItemId.ToString();
                        }

                        if (!(ProductCostPostDTO.StoreId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.storeid=" + ProductCostPostDTO.StoreId.ToString();
                        }

                        // Posts product costs onto Average-valued ledger rows dated inside each
                        // product-cost row's FROMDATE–TODATE where TOTALCOST > 0, for outflows of
                        // class value 1, production classes and subcontract classes. Subcontract
                        // classes take MaterialTotalCost + ProcessCost, others TOTALCOST:
                        // TOTALCOST 120, material total 90 and process 20 give 120 or 110;
                        // quantity 5 gives value 600 or 550, and GC conversion 0.8 gives a GC cost
                        // of 96.0000.
                        string strQuery3 = @"update TSTOCKLEDGER 
            set POSTEDCOST=  (CASE when  class.BIZTRANSACTIONCLASSID not IN (" + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMIN) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMINInspection) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractInspection) + @")---Except SubConMIN,SubMinIns,SubConIns 
                              then prodcost.TOTALCOST 
                              else MaterialTotalCost+prodcost.ProcessCost --We need to chnaged this process cost in future instead of master to Actual 
                              end ),
            POSTEDVALUE =  (CASE when  class.BIZTRANSACTIONCLASSID not IN (" + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMIN) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMINInspection) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractInspection) + @")---Except SubConMIN,SubMinIns,SubConIns 
                              then prodcost.TOTALCOST 
                              else MaterialTotalCost+prodcost.ProcessCost --We need to chnaged this process cost in future instead of master to Actual 
                              end)*(TSTOCKLEDGER.ACTUALQUANTITY), 

            POSTEDCOSTGC= CAST(TSTOCKLEDGER.GCCURRENCYCONVERSION* (CASE when  class.BIZTRANSACTIONCLASSID not IN (" + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMIN) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMINInspection) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractInspection) + @")---Except SubConMIN,SubMinIns,SubConIns 
                              then prodcost.TOTALCOST 
                              else MaterialTotalCost+prodcost.ProcessCost --We need to chnaged this process cost in future instead of master to Actual 
                              end ) as Numeric(18,4)),
             POSTEDVALUEGC =  CAST(TSTOCKLEDGER.GCCURRENCYCONVERSION * (CASE when  class.BIZTRANSACTIONCLASSID not IN (" + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMIN) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMINInspection) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractInspection) + @")---Except SubConMIN,SubMinIns,SubConIns 
                              then prodcost.TOTALCOST 
                              else MaterialTotalCost+prodcost.ProcessCost --We need to chnaged this process cost in future instead of master to Actual 
                              end)*(TSTOCKLEDGER.ACTUALQUANTITY) as Numeric(18,4))

            from
            (Select Itemid,Skuid,STOREID,COSTANALYSISID,MaterialTotalCost,ProcessCost,TOTALCOST,FROMDATE,TODATE
                From MPRODUCTCOST
                 where 1=1
                  and  OUID=:ouid
                  and     Type=0  and COSTANALYSISID=:costanalysisid )prodcost , MBIZTRANSACTIONTYPE biztype,MBIZTRANSACTIONCLASS class,MCOSTANALYSIS costanalysis,Mstore store,MITEM item 
               where  TSTOCKLEDGER.STOCKLEDGERDATE>=prodcost.FROMDATE
                 and  TSTOCKLEDGER.STOCKLEDGERDATE<=prodcost.TODATE
                 and  prodcost.ITEMID=TSTOCKLEDGER.ITEMID
                 and  prodcost.SKUID=TSTOCKLEDGER.SKUID
                 and  prodcost.storeid=case when " + mouldsettingisstorewisevaluation + @"=0 then TSTOCKLEDGER.storeid else prodcost.storeid end
                 and  TSTOCKLEDGER.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID
            
                 and  biztype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID
                 and  TSTOCKLEDGER.OUID=:ouid
                 and  prodcost.COSTANALYSISID=costanalysis.COSTANALYSISID
            
                 and    costanalysis.COSTANALYSISID=:costanalysisid
                 and    TSTOCKLEDGER.storeid=store.storeid and TSTOCKLEDGER.ouid=store.ouid
                 :includestockvariable
                 :extrareplace
                  and TSTOCKLEDGER.ITEMID=ITEM.ITEMID
                  and ITEM.STOCKVALUATIONTYPE in(:stockvaluationtype)
                  and prodcost.TOTALCOST>0
       
             
               and (
                     (class.STOCKVALUEAFFECTING in (1) and TSTOCKLEDGER.STOCKPOSTTYPE=1 ) 
                  or (class.BIZTRANSACTIONCLASSID in(" + Convert.ToInt32(Costing.BIZTransactionClass.WorkOrderProduction) + "," + Convert.ToInt32(Costing.BIZTransactionClass.StoreProduction) + @"))   --WorkOrderProduction,Store Production 
                  or (class.BIZTRANSACTIONCLASSID  IN (" + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMIN) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMINInspection) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractInspection) + @"))---Inluded SubConMIN,SubMinIns,SubConIns --Since this classes are costaffecting but even tough we want materail cost to update 
              )  
";
                        // The isstorewisevaluation key has no token in this query, which has the
                        // setting spliced in as a number; stockvaluationtype restricts posting to
                        // Average-valued items.
                        string[] strParkeys3 = new string[] { "ouid", "costanalysisid", "includestockvariable", "isstorewisevaluation", "stockvaluationtype", "extrareplace" };
                        object[] ValueParameter3 = new object[] { LoginDTO.WorkOUId, CostAnalysisId, incfilter, mouldsettingisstorewisevaluation, (int)Costing.StockValuationType.Average, extrareplace };
                        strQuery3 = CommonFunction.ChangedByNamedParam(strQuery3, strParkeys3, ValueParameter3);
                        GenericBillDAL.ExceuteUpdateQuery(strQuery3, LoginDTO, null);
                        GenericBillDAL.Commit();

                        // This DAL instance runs both the close-date query and the fill-in update
                        // below, because the update reads #Tempclosedate, which exists only in the
                        // session that created it.
                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);

                        //It would consider the max sales effective date also not only inbetween
                        string strQuerycldate = @"SELECT  ISNULL(MAX(c.CLOSEMONTHDATE),'01-Jan-1899') CLOSEDATE
        into #Tempclosedate
        FROM   MBIZTRANSACTIONTYPE a,
               MLOCKSETTING b,
               TDAYLOCK c
        WHERE  a.BIZTRANSACTIONCLASSID = b.BIZTRANSACTIONCLASSID
               AND a.OUID = b.OUID
               and a.OUID=c.OUID
               and a.PERIODID=c.PERIODID
               AND ( b.MONTHLOCKID <> -1 )
               AND b.MONTHLOCKID = c.LOCKID 
               AND a.STOCKPOSTTYPE = 0--yes
               AND a.OUID = :ouid
               AND a.PERIODID = :periodid 
";
                        // Plain Replace fills the OU and working period; the query returns one row
                        // holding the latest month-lock close date for inflow transaction types,
                        // or a far-past default literal when no lock exists, so the fill-in below
                        // then has no effective lower bound.
                        strQuerycldate = strQuerycldate.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                        strQuerycldate = strQuerycldate.Replace(":periodid", LoginDTO.WorkPeriodId.ToString());
                        GenericBillDAL.ExceuteQuery(strQuerycldate, LoginDTO, null);
                        // Filter text for the fill-in update, again against the TSTOCKLEDGER table
                        // name it uses without an alias.
                        extrareplace = "";
                        if (!(ProductCostPostDTO.ItemId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.itemid=" + ProductCostPostDTO.ItemId.ToString();
                        }

                        if (!(ProductCostPostDTO.StoreId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.storeid=" + ProductCostPostDTO.StoreId.ToString();
                        }

                        strQuery3 = "";
                        // Fills Average-valued ledger rows still at a posted cost of 0 or less
                        // with the product-cost TOTALCOST, for class value 0 rows outside the
                        // valuation, revaluation and adjustment classes. The lower bound is the
                        // close date, not the analysis start, so such rows from the last close
                        // date up to the product-cost TODATE are filled; for example TOTALCOST 120
                        // on quantity 4 gives value 480.
                        strQuery3 = @"update TSTOCKLEDGER 
           set POSTEDCOST=  prodcost.TOTALCOST, 
               POSTEDVALUE =prodcost.TOTALCOST*TSTOCKLEDGER.ACTUALQUANTITY, 

           POSTEDCOSTGC= CAST(TSTOCKLEDGER.GCCURRENCYCONVERSION*prodcost.TOTALCOST   as Numeric(18,4)),
           POSTEDVALUEGC = CAST(TSTOCKLEDGER.GCCURRENCYCONVERSION*prodcost.TOTALCOST*TSTOCKLEDGER.ACTUALQUANTITY   as Numeric(18,4))

           from
           (Select Itemid,Skuid,STOREID,COSTANALYSISID,MaterialTotalCost,ProcessCost,TOTALCOST,FROMDATE,TODATE
               From MPRODUCTCOST
                where 1=1
                 and  OUID=:ouid
                 and     Type=0  and COSTANALYSISID=:costanalysisid )prodcost , MBIZTRANSACTIONTYPE biztype,MBIZTRANSACTIONCLASS class,MCOSTANALYSIS costanalysis,Mstore store,MITEM item, #Tempclosedate closedt 
              where  1=1
                and TSTOCKLEDGER.STOCKLEDGERDATE>=closedt.CLOSEDATE
                and  TSTOCKLEDGER.STOCKLEDGERDATE<=prodcost.TODATE
                and  prodcost.ITEMID=TSTOCKLEDGER.ITEMID
                and  prodcost.SKUID=TSTOCKLEDGER.SKUID
                and  prodcost.STOREID=case when " + mouldsettingisstorewisevaluation + @"=0 then TSTOCKLEDGER.storeid else prodcost.storeid end
                and  TSTOCKLEDGER.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID
           
                and  biztype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID
                and  TSTOCKLEDGER.OUID=:ouid
                and  prodcost.COSTANALYSISID=costanalysis.COSTANALYSISID
           
                and    costanalysis.COSTANALYSISID=:costanalysisid
                and    TSTOCKLEDGER.storeid=store.storeid and TSTOCKLEDGER.ouid=store.ouid
                :includestockvariable
                :extrareplace
                 and TSTOCKLEDGER.ITEMID=ITEM.ITEMID
                 and ITEM.STOCKVALUATIONTYPE in(:stockvaluationtype)
                 and TSTOCKLEDGER.POSTEDCOST<=0 and class.BIZTRANSACTIONCLASSID NOT in(" + (int)Costing.BIZTransactionClass.StockValuation + "," + (int)Costing.BIZTransactionClass.StockReValuation + "," + (int)Costing.BIZTransactionClass.StockValuation + "," + (int)Costing.BIZTransactionClass.StockAdjustment + @")--Qty ADJ,Value ADJ,QTY and Value ADJ 
                 and class.STOCKVALUEAFFECTING in (0)--cost Affecting 
";
                        // Same keys as the posting query; :isstorewisevaluation has no token here
                        // either, since the setting is spliced in as a number.
                        string[] strParkeys32 = new string[] { "ouid", "costanalysisid", "includestockvariable", "isstorewisevaluation", "stockvaluationtype", "extrareplace" };
                        object[] ValueParameter32 = new object[] { LoginDTO.WorkOUId, CostAnalysisId, incfilter, mouldsettingisstorewisevaluation, (int)Costing.StockValuationType.Average, extrareplace };
                        strQuery3 = CommonFunction.ChangedByNamedParam(strQuery3, strParkeys32, ValueParameter32);
                        GenericBillDAL.ExceuteUpdateQuery(strQuery3, LoginDTO, null);
                        GenericBillDAL.Commit();

                        // This DAL instance runs the whole chain of average-cost statements up to
                        // the commit after the ledger update, because #stocktmpavg and
                        // #stocktmpavg2 exist only in its session.
                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        extrareplace = "";
                        if (!(ProductCostPostDTO.ItemId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and stkledger.itemid=" + ProductCostPostDTO.ItemId.ToString();
                        }

                        if (!(ProductCostPostDTO.StoreId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and stkledger.storeid=" + ProductCostPostDTO.StoreId.ToString();
                        }

                        // Builds #stocktmpavg for Average-valued items over the whole analysis
                        // range: in-range inflows of class value 0 or stock transfers, plus all
                        // earlier post type 0 and 1 rows of class value 0 or 1, netted with
                        // outflows negative. TotalQuantity and TotalValue keep the nets; opening
                        // 10 at 1,000, 4 out at 400 and 6 in at 660 give 12, 1,260 and AvgCost
                        // 105.0000. The HAVING divides by 1 when the net quantity is 0, so a group
                        // with 0 quantity but value 50 is kept.
                        string strQuery12 = @"Select
               stkledger.itemid,stkledger.Skuid,case when :isstorewisevaluation=0 then stkledger.storeid else -1 end as StoreId,
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) TotalQuantity, 

              
                case when SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0  then 0 else  SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE  else  stkledger.POSTEDVALUE*-1  end  ) end TotalValue, 



             case when SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 0 
             else 
              round (SUM(
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE
                          else  stkledger.POSTEDVALUE*-1  end) /   
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) ,4 ) end AvgCost, 

             case when SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 0 
             else 
              round (SUM(
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE*stkledger.GCCURRENCYCONVERSION
                          else  stkledger.POSTEDVALUE*stkledger.GCCURRENCYCONVERSION*-1  end) /   
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) ,4 ) end AvgCostGc 


              into #stocktmpavg 
               from
                  TSTOCKLEDGER stkledger
                  --left outer join (select ITEMID,SKUID,MATERIALTOTALCOST,POROCESSCOST from MPRODUCTCOST where COSTANALYSISID=:costanalysisid) prod on( prod.itemid=stkledger.itemid and  prod.skuid=stkledger.skuid)
              , mbiztransactiontype biztype, mbiztransactionclass bizclass,mitem item,Mstore store 
               where 1=1
                 and stkledger.BIZTRANSACTIONTYPEID  = biztype.BIZTRANSACTIONTYPEID 
                 and biztype.BIZTRANSACTIONCLASSID =  bizclass.BIZTRANSACTIONCLASSID  
                 and stkledger.OUID =:ouid and  stkledger.storeid=store.storeid and stkledger.ouid=store.ouid and 
                 (
                     (stkledger.STOCKLEDGERDATE between ':fromdate' and ':todate' and
                       (
    
                            (  
                                (stkledger.stockposttype in (0)  and   bizclass.STOCKVALUEAFFECTING = 0)
                              or(bizclass.BIZTRANSACTIONCLASSID =" + Convert.ToInt32(Costing.BIZTransactionClass.StockTransfer) + @" and  stkledger.stockposttype in (0))--stock transfer class with IN stock
                            )        
                             and  ( bizclass.BIZTRANSACTIONCLASSID not in(  " + Convert.ToInt32(Costing.BIZTransactionClass.StockValuation) + "," + Convert.ToInt32(Costing.BIZTransactionClass.StockReValuation) + @"))
                        )
                     )
                  or
                    (stkledger.STOCKLEDGERDATE < ':fromdate' and  stkledger.stockposttype in (0,1) and bizclass.STOCKVALUEAFFECTING in (0,1))
                )
                :includestockvariable
                :extrareplace
              and item.ITEMID=stkledger.ITEMID and ITEM.STOCKVALUATIONTYPE in(:stockvaluationtype) --Average Basis
               ---and item.ISMAKEORBUY=0--Commnented this as per discussion with J Doe on 01 Oct 2016
              group by
                   stkledger.itemid,stkledger.Skuid,case when :isstorewisevaluation=0 then stkledger.storeid else -1 end
        
  having  
             
             round (SUM(
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE
                          else  stkledger.POSTEDVALUE*-1  end) /
              case when
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 1 else
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) end ,4 ) <>0   
";
                        string[] strParkeys12 = new string[] { "ouid", "fromdate", "todate", "includestockvariable", "costanalysisid", "isstorewisevaluation", "stockvaluationtype", "extrareplace" };
                        // Uses FromDate and ToDate, the whole analysis period, unlike the pass
                        // queries, so a single average per key covers every ledger row of the
                        // period.
                        object[] ValueParameter12 = new object[] { LoginDTO.WorkOUId, FromDate, ToDate, incfilter, CostAnalysisId, mouldsettingisstorewisevaluation, (int)Costing.StockValuationType.Average, extrareplace };
                        strQuery12 = CommonFunction.ChangedByNamedParam(strQuery12, strParkeys12, ValueParameter12);
                        GenericBillDAL.ExceuteUpdateQuery(strQuery12, LoginDTO, null);

                        strQuery12 = "";
                        // Averages smaller than 0.01 in magnitude become 0; for example 0.004
                        // becomes 0, and the final ledger update, which requires AvgCost > 0, then
                        // leaves those rows alone.
                        strQuery12 = "UPDATE #stocktmpavg SET Avgcost=0 where abs(Avgcost)<.01";
                        GenericBillDAL.ExceuteUpdateQuery(strQuery12, LoginDTO, null);

                        strQuery12 = "";
                        // Zeroes AvgCost wherever the net quantity is 0, which covers the groups
                        // the HAVING kept because their net value alone was non-zero.
                        strQuery12 = "UPDATE #stocktmpavg SET Avgcost=0 where TotalQuantity=0";
                        GenericBillDAL.ExceuteUpdateQuery(strQuery12, LoginDTO, null);

                        strQuery12 = "";
                        // Same threshold for the group-currency average, so a GC average of 0.004
                        // also becomes 0.
                        strQuery12 = "UPDATE #stocktmpavg SET AvgCostGc=0 where abs(AvgCostGc)<.01";
                        GenericBillDAL.ExceuteUpdateQuery(strQuery12, LoginDTO, null);

                        strQuery12 = "";
                        // Zeroes the group-currency average where the net quantity is 0, mirroring
                        // the AvgCost update above.
                        strQuery12 = "UPDATE #stocktmpavg SET AvgCostGc=0 where TotalQuantity=0";
                        GenericBillDAL.ExceuteUpdateQuery(strQuery12, LoginDTO, null);

                        //Average to costaffecting tran
                        extrareplace = "";
                        if (!(ProductCostPostDTO.ItemId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and stkledger.itemid=" + ProductCostPostDTO.ItemId.ToString();
                        }

                        if (!(ProductCostPostDTO.StoreId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and stkledger.storeid=" + ProductCostPostDTO.StoreId.ToString();
                        }

                        // Adds Last Purchase items with the posted cost of their highest-id class
                        // value 0 row up to the period end; it runs after the four zeroing
                        // updates, so these rows keep their costs as read, and TotalQuantity and
                        // TotalValue stay null for them.
                        strQuery12 = @"INSERT INTO :tablename (ItemId,SKUID,STOREID,AvgCost,AvgCostGc)
        SELECT sub.itemid,
               sub.Skuid,
               sub.StoreId,
               a.POSTEDCOST    AvgCost,
               a.POSTEDCOSTGC  AvgCostGc
        FROM   TSTOCKLEDGER A,
               (SELECT STKLEDGER.ITEMID,
                       STKLEDGER.SKUID,
                       case when :isstorewisevaluation=0 then STKLEDGER.storeid else -1 end as StoreId,
                       Max(STOCKLEDGERID) STOCKLEDGERID
                FROM   TSTOCKLEDGER STKLEDGER,
                       MBIZTRANSACTIONTYPE BIZTYPE,
                       MBIZTRANSACTIONCLASS BIZCLASS,
                       MSTORE STORE,
                       MITEM ITEM
                WHERE  STKLEDGER.BIZTRANSACTIONTYPEID = BIZTYPE.BIZTRANSACTIONTYPEID
                       AND BIZTYPE.BIZTRANSACTIONCLASSID = BIZCLASS.BIZTRANSACTIONCLASSID
                       AND STKLEDGER.OUID = :ouid
                       AND STKLEDGER.STOREID = STORE.STOREID
                       AND STKLEDGER.OUID = STORE.OUID
                       AND STKLEDGER.ITEMID = ITEM.ITEMID
                       AND ITEM.STOCKVALUATIONTYPE=" + (int)Costing.StockValuationType.LastPurchase + @"   --Last Purchase Rate   
                       AND BIZCLASS.STOCKVALUEAFFECTING IN ( 0 ) --COST AFFECTING    
                       AND STKLEDGER.STOCKLEDGERDATE<=':todate'
                       :includestockvariable
                GROUP  BY STKLEDGER.ITEMID,
                          STKLEDGER.SKUID,
                           case when :isstorewisevaluation=0 then STKLEDGER.storeid else -1 end
                   )SUB
        WHERE  A.STOCKLEDGERID = SUB.STOCKLEDGERID 
";
                        string[] strParkeys2 = new string[] { "ouid", "fromdate", "todate", "includestockvariable", "costanalysisid", "tablename", "isstorewisevaluation", "extrareplace" };
                        object[] ValueParameter2 = new object[] { LoginDTO.WorkOUId, FromDate, ToDate, incfilter, CostAnalysisId, "#stocktmpavg", mouldsettingisstorewisevaluation, extrareplace };
                        // :tablename receives #stocktmpavg, so the rows land in the table the
                        // SELECT INTO above created on this same DAL instance.
                        GenericBillDAL.ExceuteUpdateQuery(CommonFunction.ChangedByNamedParam(strQuery12, strParkeys2, ValueParameter2), LoginDTO, null);

                        // Builds #stocktmpavg2 with one row per ledger row in the period of
                        // outflows of class value 1, work-order production outflows or stock
                        // adjustments, valuation classes excluded. Each row takes its key's
                        // AvgCost and splits it using this analysis's product-cost parts: material
                        // = average - process - charges + revenue, so 150 - 30 - 10 + 5 gives 115.
                        strQuery12 = @"select 
            tstockledger.STOCKLEDGERid,sub.avgcost,sub.avgcostGc,
          (sub.avgcost-prod.FinalProcess-prod.FinalCharge+prod.FinalRevenue) as MaterialCost, 
	 prod.FinalProcess as ProcessCost, 
	 prod.FinalCharge as ChargesCost, 
	 prod.FinalRevenue as Revenue " +
	"into #stocktmpavg2" +
	@"	 from  
           TSTOCKLEDGER ,
           #stocktmpavg sub,     
            MBIZTRANSACTIONTYPE biztype,MBIZTRANSACTIONCLASS bizclass,Mstore store," +
	@" (select ItemId,Skuid,Ouid,storeid, (MATERIALPROCESSCOST+PROCESSCOST) as FinalProcess,(MATERIALCHARGESCOST+CHARGESCOST) as FinalCharge,(MATERIALREVENUE+REVENUE) as FinalRevenue from MPRODUCTCOST where COSTANALYSISID=:costanalysisid) prod

           where 1=1
             and sub.itemid=TSTOCKLEDGER.itemid
             and sub.Skuid  =TSTOCKLEDGER.Skuid
             and sub.STOREID =case when " + mouldsettingisstorewisevaluation + @"=0 then  TSTOCKLEDGER.STOREID else sub.storeid end


             and sub.itemid=prod.itemid
             and sub.Skuid  =prod.Skuid
             and sub.STOREID  =prod.STOREID
             and prod.ouid=:ouid


             and  TSTOCKLEDGER.OUID=:ouid
             and TSTOCKLEDGER.stockledgerdate between ':fromdate' and ':todate'
             and biztype.BIZTRANSACTIONCLASSID=bizclass.BIZTRANSACTIONCLASSID
             and  tstockledger.storeid=store.storeid and tstockledger.ouid=store.ouid
             :includestockvariable
             and TSTOCKLEDGER.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID
             and (  
                    (bizclass.STOCKVALUEAFFECTING in (1)  and TSTOCKLEDGER.STOCKPOSTTYPE=1) or                   
                    (bizclass.BIZTRANSACTIONCLASSID=" + Convert.ToInt32(Costing.BIZTransactionClass.WorkOrderProduction) + @" and TSTOCKLEDGER.STOCKPOSTTYPE = 1) or 
                    (bizclass.BIZTRANSACTIONCLASSID=" + Convert.ToInt32(Costing.BIZTransactionClass.StockAdjustment) + @")-- STOCK ADJUSTMENT QUANTITY AND VALUE PLUS
                ) 
             and bizclass.BIZTRANSACTIONCLASSID not in (" + Convert.ToInt32(Costing.BIZTransactionClass.StockValuation) + "," + Convert.ToInt32(Costing.BIZTransactionClass.StockReValuation) + @")-- 
";
                        // Reuses the #stocktmpavg parameters; the join to MPRODUCTCOST uses
                        // sub.STOREID, which is -1 under collapsed valuation, matching the store
                        // -1 product-cost rows.
                        strQuery12 = CommonFunction.ChangedByNamedParam(strQuery12, strParkeys12, ValueParameter12);
                        GenericBillDAL.ExceuteUpdateQuery(strQuery12, LoginDTO, null);

                        // Overwrites the posted cost, value, GC columns and cost parts of those
                        // ledger rows with the average when it is above 0, replacing what the
                        // product-cost posting wrote for them; an average of 105 on quantity 3
                        // gives POSTEDVALUE 315.
                        strQuery12 = @"update
         TSTOCKLEDGER
        set TSTOCKLEDGER.POSTEDCOST=sub.AvgCost,
            TSTOCKLEDGER.POSTEDVALUE=sub.AvgCost*TSTOCKLEDGER.ACTUALQUANTITY,

            TSTOCKLEDGER.POSTEDCOSTGC=sub.AvgCostGC,
            TSTOCKLEDGER.POSTEDVALUEGC=sub.AvgCostGC*TSTOCKLEDGER.ACTUALQUANTITY

        
            ,TSTOCKLEDGER.MATERIALCOST=sub.MATERIALCOST,
            TSTOCKLEDGER.PROCESSCOST=sub.PROCESSCOST,
            TSTOCKLEDGER.CHARGESCOST=sub.CHARGESCOST,
            TSTOCKLEDGER.REVENUE=sub.REVENUE
        

          from  
          TSTOCKLEDGER ,  #stocktmpavg2 sub,mstore store 
        where 1=1
            and  tstockledger.storeid=store.storeid and tstockledger.ouid=store.ouid
            :includestockvariable
          and tstockledger.STOCKLEDGERID = sub.STOCKLEDGERID and sub.AvgCost>0 
";
                        strQuery12 = CommonFunction.ChangedByNamedParam(strQuery12, strParkeys12, ValueParameter12);
                        GenericBillDAL.ExceuteUpdateQuery(strQuery12, LoginDTO, null);

                        // One commit covers the temp-table build, the zeroing updates and the
                        // ledger update, so they persist together.
                        GenericBillDAL.Commit();

                        //Process Cost and Material Cost Null update
                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Filter text against the TSTOCKLEDGER table name, which the query below
                        // uses unaliased in its inner last-date subquery as well as in its outer
                        // update.
                        extrareplace = "";
                        if (!(ProductCostPostDTO.ItemId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.itemid=" + ProductCostPostDTO.ItemId.ToString();
                        }

                        if (!(ProductCostPostDTO.StoreId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.storeid=" + ProductCostPostDTO.StoreId.ToString();
                        }

                        string strMaterialQ = "";
                        // Ledger rows in the period still at a posted cost of 0 or less take the
                        // highest posted cost from each key's latest earlier date that had a
                        // non-zero cost; the whole cost becomes MATERIALCOST and the process,
                        // charges and revenue parts are set to 0. For example a last non-zero cost
                        // of 88 on quantity 2 gives value 176.
                        strMaterialQ = @"UPDATE TSTOCKLEDGER
            SET    POSTEDCOST = sub.POSTEDCOST,
                   POSTEDVALUE = sub.POSTEDCOST * TSTOCKLEDGER.ACTUALQUANTITY,
                   POSTEDCOSTGC = sub.POSTEDCOSTGC,
                   POSTEDVALUEGC = sub.POSTEDCOSTGC * TSTOCKLEDGER.ACTUALQUANTITY,
                   MATERIALCOST= sub.POSTEDCOST,PROCESSCOST=0,CHARGESCOST=0,REVENUE=0
            FROM   ( SELECT a.itemid,
                       a.skuid,
                       a.ouid,
                       case when " + mouldsettingisstorewisevaluation + @"=0 then A.storeid else -1 end as StoreId,
                       a.stockledgerdate,
                       Max(a.postedcost) postedcost,
                       Max(a.POSTEDCOSTGC) POSTEDCOSTGC
                FROM   TSTOCKLEDGER a,
                       (SELECT ITEMID,
                               SKUID,
                               OUID,
                               case when " + mouldsettingisstorewisevaluation + @"=0 then storeid else -1 end as StoreId,
                               Max(stockledgerdate) stockledgerdate
                        FROM   TSTOCKLEDGER
                        WHERE  STOCKLEDGERDATE < ':fromdate'
                               AND POSTEDCOST <> 0
                               AND OUID =:ouid
                               :extrareplace
                        GROUP  BY ITEMID,
                                  SKUID,
                                  OUID,
                                  case when " + mouldsettingisstorewisevaluation + @"=0 then storeid else -1 end) b
                  WHERE  a.ITEMID = b.itemid AND A.SKUID=B.SKUID AND  case when " + mouldsettingisstorewisevaluation + @"=0 then A.storeid else -1 end=B.STOREID AND a.STOCKLEDGERdate = b.stockledgerdate AND A.OUID=B.OUID  GROUP BY A.ITEMID,A.SKUID,A.OUID,case when " + mouldsettingisstorewisevaluation + @"=0 then A.storeid else -1 end,A.STOCKLEDGERDATE) sub,MSTORE store
        WHERE  TSTOCKLEDGER.STOCKLEDGERDATE >= ':fromdate'
               AND TSTOCKLEDGER.STOCKLEDGERDATE <= ':todate'
               AND TSTOCKLEDGER.POSTEDCOST <= 0
               AND TSTOCKLEDGER.ITEMID = sub.itemid
               AND TSTOCKLEDGER.SKUID = sub.SKUID
               AND TSTOCKLEDGER.storeid = case when " + mouldsettingisstorewisevaluation + @"=0 then sub.storeid else TSTOCKLEDGER.storeid end
               AND TSTOCKLEDGER.OUID = sub.OUID
               and TSTOCKLEDGER.STOREID=store.STOREID
               :includestockvariable
               AND sub.OUID = :ouid  
";
                        string[] strParakeysmat4 = new string[] { "ouid", "fromdate", "todate", "includestockvariable", "costanalysisid", "isstorewisevaluation", "extrareplace" };
                        object[] ValueParametermat4 = new object[] { LoginDTO.WorkOUId, FromDate, ToDate, incfilter, CostAnalysisId, mouldsettingisstorewisevaluation, extrareplace };
                        strMaterialQ = CommonFunction.ChangedByNamedParam(strMaterialQ, strParakeysmat4, ValueParametermat4);
                        // Committed before the split recomputation below, which reads the posted
                        // costs this update just set.
                        GenericBillDAL.ExceuteUpdateQuery(strMaterialQ, LoginDTO, null);
                        GenericBillDAL.Commit();


                        LoggingDTO.Write(@"Material cost process over", FrameworkEnumDTO.LogLevel.Info);


                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);




                        // This filter uses the alias sub, because the split recomputation below
                        // names its inner ledger rows sub rather than TSTOCKLEDGER.
                        extrareplace = "";
                        if (!(ProductCostPostDTO.ItemId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and sub.itemid=" + ProductCostPostDTO.ItemId.ToString();
                        }

                        if (!(ProductCostPostDTO.StoreId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and sub.storeid=" + ProductCostPostDTO.StoreId.ToString();

                        }

                        strQuery3 = "";
                        // Recomputes the material, process, charges and revenue parts of every
                        // ledger row in the range from its posted cost and the analysis's
                        // product-cost parts. With store-wise valuation, rows match on item, SKU
                        // and store; otherwise they match on item and SKU against the single
                        // product-cost row kept for store -1.
                        strQuery3 = @"UPDATE TSTOCKLEDGER
            SET    MaterialCost = sub.MaterialCost,
                   ProcessCost = sub.ProcessCost,
                   ChargesCost = sub.ChargesCost,
                   Revenue = sub.Revenue
            FROM   (SELECT sub.STOCKLEDGERID,
                           ( sub.POSTEDCOST - prod.FinalProcess - prod.FinalCharge + prod.FinalRevenue ) AS MaterialCost,
                           prod.FinalProcess                                                             AS ProcessCost,
                           prod.FinalCharge                                                              AS ChargesCost,
                           prod.FinalRevenue                                                             AS Revenue
                    FROM   TSTOCKLEDGER sub,
                           MBIZTRANSACTIONTYPE biztype,
                           MBIZTRANSACTIONCLASS bizclass,
                           Mstore store,
                           (SELECT ItemId,
                                   Skuid,
                                   Ouid,
                                   STOREID,
                                   ( MATERIALPROCESSCOST + PROCESSCOST ) AS FinalProcess,
                                   ( MATERIALCHARGESCOST + CHARGESCOST ) AS FinalCharge,
                                   ( MATERIALREVENUE + REVENUE )         AS FinalRevenue
                            FROM   MPRODUCTCOST
                            WHERE  COSTANALYSISID = :costanalysisid) prod
                    WHERE  1 = 1
                           AND prod.itemid = sub.itemid
                           AND prod.Skuid = sub.Skuid
                           AND prod.STOREID = case when " + mouldsettingisstorewisevaluation + @"=0 then sub.STOREID else prod.STOREID end
                           AND prod.ouid =:ouid
                           AND sub.OUID = :ouid
                           AND sub.stockledgerdate BETWEEN ':fromdate' AND ':todate'
                           AND biztype.BIZTRANSACTIONCLASSID = bizclass.BIZTRANSACTIONCLASSID
                           AND sub.storeid = store.storeid
                           AND sub.ouid = store.ouid
                           :includestockvariable
                           :extrareplace
                           AND sub.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID
                          -- AND STOCKLEDGERID = 1400957
                               )sub
            WHERE  sub.STOCKLEDGERID = TSTOCKLEDGER.STOCKLEDGERID 
";
                        // Uses the whole analysis range; the prod subquery selects this analysis's
                        // product-cost rows, and the setting is spliced in as a number, so the
                        // isstorewisevaluation entry has no token to fill.
                        string[] strParakeysmat6 = new string[] { "ouid", "fromdate", "todate", "includestockvariable", "costanalysisid", "isstorewisevaluation", "extrareplace" };
                        object[] ValueParametermat6 = new object[] { LoginDTO.WorkOUId, FromDate, ToDate, incfilter, CostAnalysisId, mouldsettingisstorewisevaluation, extrareplace };
                        strQuery3 = CommonFunction.ChangedByNamedParam(strQuery3, strParakeysmat6, ValueParametermat6);
                        GenericBillDAL.ExceuteUpdateQuery(strQuery3, LoginDTO, null);
                        GenericBillDAL.Commit();

                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);

                        // Filter text for the residual-value query, against the TSTOCKLEDGER table
                        // name used in both of its subqueries.
                        extrareplace = "";
                        if (!(ProductCostPostDTO.ItemId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.itemid=" + ProductCostPostDTO.ItemId.ToString();
                        }

                        if (!(ProductCostPostDTO.StoreId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.storeid=" + ProductCostPostDTO.StoreId.ToString();
                        }

                        // For keys whose net quantity up to the period end is 0 but whose net
                        // posted value is not, adds that residual value (and its GC counterpart)
                        // to the key's highest-id class value 1 row in the period. When that row
                        // posts as an outflow (type 1), a residual of 25 raises its value by 25
                        // and the net value becomes 0; keys with a net value of 0 are left alone.
                        string strQuery330 = @"UPDATE
             Tstockledger
           SET   
              Tstockledger.postedvalue = Tstockledger.postedvalue + val.postedvalue,
              Tstockledger.POSTEDVALUEGC = Tstockledger.POSTEDVALUEGC + val.POSTEDVALUEGC
           FROM   
               tstockledger, (SELECT Max(Stockledgerid)AS stockledgerid,
                                  Itemid,
                                  skuid,
                                  case when :isstorewisevaluation=0 then Tstockledger.storeid else -1 end as StoreId
                           FROM  
                      Tstockledger , mbiztransactiontype, mbiztransactionclass,Mstore store    
                           WHERE  1 = 1
                       and Tstockledger.biztransactiontypeid=mbiztransactiontype.biztransactiontypeid    
                      and mbiztransactionclass.biztransactionclassid=mbiztransactiontype.biztransactionclassid
                      and TSTOCKLEDGER.storeid=store.storeid and TSTOCKLEDGER.ouid=store.ouid
                      :includestockvariable
                      :extrareplace
                      and mbiztransactionclass.stockvalueaffecting=1 
                                  AND stockledgerdate >= ':fromdate'
                                  AND stockledgerdate <= ':todate'
                                  AND Tstockledger.ouid = :ouid
                           GROUP  BY Itemid,skuid,case when :isstorewisevaluation=0 then Tstockledger.storeid else -1 end
                                     )LastTrans,
                          (
                   SELECT
                      Itemid,
                                 skuid,
                                 case when :isstorewisevaluation=0 then Tstockledger.storeid else -1 end as StoreId,
                                  Sum(CASE
                                        WHEN stockposttype = 0 THEN ACTUALQUANTITY
                                        ELSE
                                          CASE
                                            WHEN stockposttype = 1 THEN -1 * ACTUALQUANTITY
                                            ELSE 0
                                          END
                                      END) AS goodquantity,
                                  Sum(CASE
                                        WHEN stockposttype = 0 THEN postedvalue
                                        ELSE
                                          CASE
                                            WHEN stockposttype = 1 THEN -1 * postedvalue
                                            ELSE 0
                                          END
                                      END) AS Postedvalue,


                                  Sum(CASE
                                        WHEN stockposttype = 0 THEN POSTEDVALUEGC
                                        ELSE
                                          CASE
                                            WHEN stockposttype = 1 THEN -1 * POSTEDVALUEGC
                                            ELSE 0
                                          END
                                      END) AS POSTEDVALUEGC


                           FROM   Tstockledger,Mstore store 
                           WHERE  1 = 1
                                  AND TSTOCKLEDGER.ouid = :ouid
                                  and stockledgerdate<=':todate'
                                  and TSTOCKLEDGER.storeid=store.storeid and TSTOCKLEDGER.ouid=store.ouid
                                  :includestockvariable 
                                  :extrareplace
                           GROUP  BY ITEMID, skuid,case when :isstorewisevaluation=0 then Tstockledger.storeid else -1 end
                           HAVING Sum(CASE  stockposttype when  0 THEN ACTUALQUANTITY when 1 then  -1 * ACTUALQUANTITY else 0 end) = 0 
                      and
                                  Sum(CASE  stockposttype when 0 THEN postedvalue when 1 then    -1 * postedvalue else 0 end) <> 0
                )val,MSTORE store

                   WHERE  1 = 1
                        and TSTOCKLEDGER.storeid=store.storeid and TSTOCKLEDGER.ouid=store.ouid
                        :includestockvariable 
                          AND LastTrans.ITEMID = val.itemid
                          AND LastTrans.skuid = val.skuid
                          AND LastTrans.STOREID = val.STOREID
                      and LastTrans.stockledgerid = Tstockledger.stockledgerid
";
                        // Same whole-period parameters as the other posting statements;
                        // :costanalysisid has no token in this query.
                        string[] strParakeys330 = new string[] { "ouid", "costanalysisid", "fromdate", "todate", "includestockvariable", "isstorewisevaluation", "extrareplace" };
                        object[] ValueParameter330 = new object[] { LoginDTO.WorkOUId, CostAnalysisId, FromDate, ToDate, incfilter, mouldsettingisstorewisevaluation, extrareplace };
                        strQuery330 = CommonFunction.ChangedByNamedParam(strQuery330, strParakeys330, ValueParameter330);
                        GenericBillDAL.ExceuteUpdateQuery(strQuery330, LoginDTO, null);
                        GenericBillDAL.Commit();

                        string[] strParkeys1 = new string[] { "ouid", "costanalysisid", "fromdate", "todate", "includestockvariable" };
                        object[] ValueParameter1 = new object[] { LoginDTO.WorkOUId, CostAnalysisId, FromDate, ToDate, incfilter };

                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Normalizes the revaluation rows again after the posting updates, which
                        // may have written costs onto them, so they end with posted cost and value
                        // 0 and the positive quantity and post type described for the first
                        // normalization.
                        string strQuery1 = @"update   
       TSTOCKLEDGER  
       SET  
       POSTEDCOST=0,POSTEDVALUE=0,    
       GoodQuantity=abs(GoodQuantity),Stockposttype=case when   GoodQuantity<0 then 1 else  TSTOCKLEDGER.Stockposttype end   
        From  
       MBIZTRANSACTIONTYPE a,Mstore store         
        where a.BIZTRANSACTIONTYPEID=TSTOCKLEDGER.BIZTRANSACTIONTYPEID 
        and TSTOCKLEDGER.ouid=:ouid and TSTOCKLEDGER.StockLedgerDate>=':fromdate' and TSTOCKLEDGER.StockLedgerDate<=':todate' and TSTOCKLEDGER.storeid=store.storeid and TSTOCKLEDGER.ouid=store.ouid  " + @"
       and  a.BIZTRANSACTIONCLASSID=" + Convert.ToInt32(Costing.BIZTransactionClass.StockReValuation) + @" :includestockvariable " + @"
";
                        strQuery1 = CommonFunction.ChangedByNamedParam(strQuery1, strParkeys1, ValueParameter1);
                        GenericBillDAL.ExceuteQuery(strQuery1, LoginDTO, null);
                        GenericBillDAL.Commit();

                        LoggingDTO.Write(@"ReUpdate cost Over", FrameworkEnumDTO.LogLevel.Info);

                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Re-applies the valuation-row normalization after posting: quantity 0,
                        // posted value abs(RATE), posted cost made positive, and a negative RATE
                        // marks post type 1.
                        string strQuery22 = @"update   
       TSTOCKLEDGER  
       SET  
       GOODQUANTITY=0,    
       POSTEDVALUE=abs(RATE),POSTEDCOST=abs(POSTEDCOST),  Stockposttype=case when   RATE<0  then 1 else TSTOCKLEDGER.Stockposttype end   
        From  
       MBIZTRANSACTIONTYPE a ,Mstore store         
        where a.BIZTRANSACTIONTYPEID=TSTOCKLEDGER.BIZTRANSACTIONTYPEID 
        and TSTOCKLEDGER.ouid=:ouid and TSTOCKLEDGER.StockLedgerDate>=':fromdate' and TSTOCKLEDGER.StockLedgerDate<=':todate' and TSTOCKLEDGER.StockLedgerDate<=':todate' and TSTOCKLEDGER.storeid=store.storeid and TSTOCKLEDGER.ouid=store.ouid " + @"
       and  a.BIZTRANSACTIONCLASSID=" + Convert.ToInt32(Costing.BIZTransactionClass.StockValuation) + @"  :includestockvariable " + @"
";
                        strQuery22 = CommonFunction.ChangedByNamedParam(strQuery22, strParkeys1, ValueParameter1);
                        GenericBillDAL.ExceuteQuery(strQuery22, LoginDTO, null);
                        GenericBillDAL.Commit();

                        //Update MMDETAIL COST AGAIN

                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        //Since the stock ladger contains  only that cost which is calacualted above 
                        string strQuery4 = @"UPDATE TMMDETAIL  
       SET    ITEMPOSTEDCOST = stkledger.POSTEDCOST,  
              ITEMCOSTVALUE = stkledger.POSTEDCOST * TMMDETAIL.ACTUALQUANTITY,  
              ITEMBASICVALUEGC = stkledger.POSTEDCOSTGC,  
              ITEMCOSTVALUEGC = stkledger.POSTEDCOSTGC * TMMDETAIL.ACTUALQUANTITY,  



              MATERIALCOST=stkledger.MATERIALCOST, PROCESSCOST=stkledger.PROCESSCOST, CHARGESCOST=stkledger.CHARGESCOST, REVENUE=stkledger.REVENUE 
       FROM   (SELECT  
               POSTEDCOST, OBJECTID, OBJECTDETAILID,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE,POSTEDCOSTGC 
               FROM    
                 TSTOCKLEDGER,  
                 MBIZTRANSACTIONTYPE biztype,  
                 MBIZTRANSACTIONCLASS class ,  
                 MSTORE store  
               WHERE  1 = 1  " +
            @"  and  TSTOCKLEDGER.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID  
                       AND biztype.BIZTRANSACTIONCLASSID = class.BIZTRANSACTIONCLASSID  " +
            @"    and TSTOCKLEDGER.storeid=store.storeid and TSTOCKLEDGER.ouid=store.ouid 
                    :includestockvariable 
                    :extrareplace
                   AND class.STOCKVALUEAFFECTING = 1  
                      AND OBJECTTypeID = " + (int)Costing.ObjectType.MMHead + @" --MMHead  
                      AND OBJECTDETAILTYPEID = " + (int)Costing.ObjectType.MMDetail + @"--MMDETAIL  
                      AND tstockledger.OUID = :ouid  
                      AND STOCKLEDGERDATE >= ':fromdate'  
                      AND STOCKLEDGERDATE <= ':todate'  
                  )stkledger  
       WHERE  1 = 1  

              AND stkledger.OBJECTID = TMMDETAIL.DOCUMENTID  
              AND stkledger.OBJECTDETAILID = TMMDETAIL.DOCUMENTDETAILID   
";

                        // Filter text for the document-detail update, whose inner query reads
                        // TSTOCKLEDGER unaliased; the update copies class value 1 ledger rows of
                        // the MMHead/MMDetail object types in the period onto the matching
                        // TMMDETAIL row by document and detail id.
                        extrareplace = "";
                        if (!(ProductCostPostDTO.ItemId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.itemid=" + ProductCostPostDTO.ItemId.ToString();
                        }

                        if (!(ProductCostPostDTO.StoreId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.storeid=" + ProductCostPostDTO.StoreId.ToString();
                        }

                        string[] strParkeys4 = new string[] { "ouid", "costanalysisid", "fromdate", "todate", "includestockvariable", "extrareplace" };
                        object[] ValueParameter4 = new object[] { LoginDTO.WorkOUId, CostAnalysisId, FromDate, ToDate, incfilter, extrareplace };
                        // The update sets cost columns from the ledger and value columns from the
                        // detail's own ACTUALQUANTITY: a posted cost of 105 on a detail quantity
                        // of 3 gives ITEMCOSTVALUE 315, and the material, process, charges and
                        // revenue parts are copied as they are.
                        strQuery4 = CommonFunction.ChangedByNamedParam(strQuery4, strParkeys4, ValueParameter4);
                        GenericBillDAL.ExceuteUpdateQuery(strQuery4, LoginDTO, null);
                        GenericBillDAL.Commit();

                        LoggingDTO.Write("TSTOCKLEDGER cost Over", FrameworkEnumDTO.LogLevel.Info);


                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Filter text for the production-detail update, against the TSTOCKLEDGER
                        // table name of its inner query.
                        extrareplace = "";
                        if (!(ProductCostPostDTO.ItemId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.itemid=" + ProductCostPostDTO.ItemId.ToString();
                        }

                        if (!(ProductCostPostDTO.StoreId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.storeid=" + ProductCostPostDTO.StoreId.ToString();
                        }

                        // Copies the material and process parts of ledger rows with the production
                        // object and detail types in the period onto TPRODUCTIONDETAIL by
                        // production and detail id; unlike the document-detail update it has no
                        // class filter.
                        string strPROCOSTISSUE = @"UPDATE TPRODUCTIONDETAIL  
       SET    MATERIALCOST = stkledger.MATERIALCOST,  
              PROCESSCOST = stkledger.PROCESSCOST  
       FROM   (SELECT  
               POSTEDCOST, OBJECTID, OBJECTDETAILID,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE 
               FROM    
                 TSTOCKLEDGER,  
                 MBIZTRANSACTIONTYPE biztype,  
                 MBIZTRANSACTIONCLASS class ,  
                 MSTORE store  
               WHERE  1 = 1  " +
            @"  and  TSTOCKLEDGER.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID  
                       AND biztype.BIZTRANSACTIONCLASSID = class.BIZTRANSACTIONCLASSID  " +
            @"    and TSTOCKLEDGER.storeid=store.storeid and TSTOCKLEDGER.ouid=store.ouid 
                    :includestockvariable 
                     :extrareplace
                      AND OBJECTTypeID = " + (int)Costing.ObjectType.Production + @" --PRODUCTION  
                      AND OBJECTDETAILTYPEID = " + (int)Costing.ObjectType.ProductionDetail + @"--MMDETAIL  
                      AND tstockledger.OUID = :ouid  
                      AND STOCKLEDGERDATE >= ':fromdate'  
                      AND STOCKLEDGERDATE <= ':todate'  
                  )stkledger  
       WHERE  1 = 1  

              AND stkledger.OBJECTID = TPRODUCTIONDETAIL.PRODUCTIONID  
              AND stkledger.OBJECTDETAILID = TPRODUCTIONDETAIL.PRODUCTIONDETAILID 
";

                        // :costanalysisid has no token here; the ledger rows alone carry the costs
                        // produced by the earlier steps.
                        string[] strParkeys4i = new string[] { "ouid", "costanalysisid", "fromdate", "todate", "includestockvariable", "extrareplace" };
                        object[] ValueParameter4i = new object[] { LoginDTO.WorkOUId, CostAnalysisId, FromDate, ToDate, incfilter, extrareplace };
                        strPROCOSTISSUE = CommonFunction.ChangedByNamedParam(strPROCOSTISSUE, strParkeys4i, ValueParameter4i);
                        GenericBillDAL.ExceuteUpdateQuery(strPROCOSTISSUE, LoginDTO, null);
                        GenericBillDAL.Commit();

                        LoggingDTO.Write("ProductionDetail cost Over", FrameworkEnumDTO.LogLevel.Info);



                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);

                        //IF prod cost and resource type-2 (Master) then no Dollar and overhead handling done here in posting so later update Dollar+process cost*overhead% to Category=4
                        extrareplace = "";
                        // Filter text for the overhead update, against the TSTOCKLEDGER table name
                        // of its inner query.
                        if (!(ProductCostPostDTO.ItemId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.itemid=" + ProductCostPostDTO.ItemId.ToString();
                        }

                        if (!(ProductCostPostDTO.StoreId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.storeid=" + ProductCostPostDTO.StoreId.ToString();
                        }

                        // For the nine transaction classes listed, re-sets TMMDETAIL costs with
                        // overhead added: posted cost plus the sum of POH, AOH, SOH and OOH
                        // percent from the matching cost-analysis detail, rounded to four places;
                        // 200 with 10 + 5 percent gives 230, and value on quantity 2 gives 460.
                        // The subquery must return at most one analysis id, or SQL Server raises
                        // an error; a missing detail row leaves the percentages null, which Isnull
                        // turns into 0.
                        string strProcessCostQ = @"UPDATE TMMDETAIL
        SET    ITEMPOSTEDCOST =round( ( stkledger.POSTEDCOST + ( stkledger.POSTEDCOST * ( Isnull(d.POH, 0) + Isnull(d.aoh, 0) + Isnull(d.soh, 0) + Isnull(d.ooh, 0) ) / 100 ) ),4),------------------Correction DONE
               ITEMCOSTVALUE =round( ( stkledger.POSTEDCOST + ( stkledger.POSTEDCOST * ( Isnull(d.POH, 0) + Isnull(d.aoh, 0) + Isnull(d.soh, 0) + Isnull(d.ooh, 0) ) / 100 ) ) * TMMDETAIL.ACTUALQUANTITY,4),------------------Correction DONE 
               ITEMBASICVALUEGC =round( ( stkledger.POSTEDCOSTGC + ( stkledger.POSTEDCOSTGC * ( Isnull(d.POH, 0) + Isnull(d.aoh, 0) + Isnull(d.soh, 0) + Isnull(d.ooh, 0) ) / 100 ) ),4),------------------Correction DONE
               ITEMCOSTVALUEGC =round( ( stkledger.POSTEDCOSTGC + ( stkledger.POSTEDCOSTGC * ( Isnull(d.POH, 0) + Isnull(d.aoh, 0) + Isnull(d.soh, 0) + Isnull(d.ooh, 0) ) / 100 ) ) * TMMDETAIL.ACTUALQUANTITY,4)------------------Correction DONE 

               ,MATERIALCOST=stkledger.MATERIALCOST, PROCESSCOST=stkledger.PROCESSCOST, CHARGESCOST=stkledger.CHARGESCOST, REVENUE=stkledger.REVENUE 
        FROM   (SELECT POSTEDCOST,POSTEDCOSTGC,
                       OBJECTID,
                       OBJECTDETAILID,
                       TSTOCKLEDGER.OUID,
                       TSTOCKLEDGER.ITEMID,
                       TSTOCKLEDGER.MATERIALCOST,TSTOCKLEDGER.PROCESSCOST,TSTOCKLEDGER.CHARGESCOST,TSTOCKLEDGER.REVENUE
                FROM   TSTOCKLEDGER,
                       MBIZTRANSACTIONTYPE biztype,
                       MBIZTRANSACTIONCLASS class,
                       MSTORE store
                WHERE  1 = 1
                       AND TSTOCKLEDGER.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID
                       AND biztype.BIZTRANSACTIONCLASSID = class.BIZTRANSACTIONCLASSID
                       AND TSTOCKLEDGER.storeid = store.storeid
                       AND TSTOCKLEDGER.ouid = store.ouid
                       :includestockvariable------------------Correction DONE
                       :extrareplace
                       AND class.STOCKVALUEAFFECTING = 1
                       AND OBJECTTypeID = " + (int)Costing.ObjectType.MMHead + @" --MMHead
                       AND OBJECTDETAILTYPEID = " + (int)Costing.ObjectType.MMDetail + @"--MMDETAIL
                       AND tstockledger.OUID =:ouid
                       AND STOCKLEDGERDATE >= ':fromdate'
                       AND STOCKLEDGERDATE <= ':todate'
                       AND class.BIZTRANSACTIONCLASSID IN( -1799999907, -1799999906, -1799999905, -1799999904,
                                                           -1799999903, -1399999909, -1399999903, -1399999836, -1399999827 )--- SALESENQ,SALESQUO,SALESORD,SALESINVC,SALESRET,SALEODCLOS,SAORAM,SSUPINV,SALQAM
               )stkledger
               LEFT OUTER JOIN TMMHEAD a
                 ON( stkledger.OBJECTID = a.documentid
                     AND stkledger.OUID = a.OUID )
               LEFT OUTER JOIN MITEM b
                 ON ( stkledger.itemid = b.itemid )
               LEFT OUTER JOIN MMATERIALACCOUNTDETAIL c
                 ON ( a.TAXTRANSACTIONTYPEID = c.TRANSACTIONTYPEID
                      AND b.MATERIALACCOUNTID = c.MATERIALACCOUNTID )
               LEFT OUTER JOIN MCOSTANALYSISdetail d
                 ON ( c.COSTCENTERID = d.costcenterid
                      AND d.ouid = stkledger.OUID
         
                       AND d.costanalysisid = (select distinct a.costanalysisid from MCOSTANALYSIS a,MCOSTANALYSISdetail b where a.COSTANALYSISID=b.COSTANALYSISID and a.COSTINGTYPE=2 and a.PERIODFROM=DATEADD(month, DATEDIFF(month, 0, ':fromdate'), 0)  and a.COSTANALYSISCODE not like  '%Temp%') )
        WHERE  1 = 1
               AND A.DOCUMENTID = TMMDETAIL.DOCUMENTID
               AND stkledger.OBJECTDETAILID = TMMDETAIL.DOCUMENTDETAILID  
";
                        string[] strParkeys4h = new string[] { "ouid", "costanalysisid", "fromdate", "todate", "includestockvariable", "extrareplace" };
                        object[] ValueParameter4h = new object[] { LoginDTO.WorkOUId, CostAnalysisId, FromDate, ToDate, incfilter, extrareplace };
                        strProcessCostQ = CommonFunction.ChangedByNamedParam(strProcessCostQ, strParkeys4h, ValueParameter4h);

                        // The DATEADD/DATEDIFF pair inside the query truncates :fromdate to the
                        // first of its month, so the overhead comes from the costing-type 2
                        // analysis that starts in the month where this analysis starts.
                        GenericBillDAL.ExceuteUpdateQuery(strProcessCostQ, LoginDTO, null);
                        GenericBillDAL.Commit();

                        LoggingDTO.Write("Sales Class Updated in TMMDETAIL", FrameworkEnumDTO.LogLevel.Info);


                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        //Average we do not need firjst to last becasue  in prod we decided to take by cost
                        extrareplace = "";
                        // Filter text using alias a, which the stock-position query gives to its
                        // ledger rows.
                        if (!(ProductCostPostDTO.ItemId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and a.itemid=" + ProductCostPostDTO.ItemId.ToString();
                        }

                        if (!(ProductCostPostDTO.StoreId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and a.storeid=" + ProductCostPostDTO.StoreId.ToString();
                        }

                        string strStkPos1 = "";
                        // Sets each stock position's AVERAGECOST to the highest posted cost of
                        // class value 1 rows in the period for the same item, SKU, store and OU
                        // when that cost is above 0, and AVERAGEVALUE to that cost times the
                        // position's QUANTITY: rows at 100 and 104 with a quantity of 20 give 104
                        // and 2,080. It groups by the real store id even under collapsed
                        // valuation.
                        strStkPos1 = @"UPDATE TSTOCKPOSITION
            SET
            AVERAGECOST=SUB.POSTEDCOST,
            AVERAGEVALUE=SUB.POSTEDCOST* TSTOCKPOSITION.QUANTITY
            FROM
            (
            SELECT
            a.ITEMID, a.SKUID, a.STOREID, a.OUID, MAX(a.POSTEDCOST) POSTEDCOST
            FROM
            TSTOCKLEDGER a, MbiztransactionType b, MBIZTRANSACTIONCLASS c,Mstore Store
            where 1=1
            and a.BIZTRANSACTIONTYPEID= b.BIZTRANSACTIONTYPEID
            and b.BIZTRANSACTIONCLASSID= c.BIZTRANSACTIONCLASSID
            and a.storeid=store.storeid 
            and c.STOCKVALUEAFFECTING = 1
            :includestockvariable
            and a.Ouid= :ouid
            and a.StockLedgerdate>=':fromdate'
            and a.StockLedgerdate<=':todate'
            :extrareplace

            GROUP BY a.ITEMID, a.SKUID, a.STOREID, a.OUID
            HAVING MAX(POSTEDCOST)>0) SUB
            WHERE 1=1
            AND TSTOCKPOSITION.ITEMID=SUB.ITEMID
            AND TSTOCKPOSITION.SKUID= SUB.SKUID
            AND TSTOCKPOSITION.STOREID= SUB.STOREID
            AND TSTOCKPOSITION.OUID= SUB.OUID";
                        string[] strParkeys4Stk = new string[] { "ouid", "costanalysisid", "fromdate", "todate", "includestockvariable", "extrareplace" };
                        object[] ValueParameter4Stk = new object[] { LoginDTO.WorkOUId, CostAnalysisId, FromDate, ToDate, incfilter, extrareplace };
                        strStkPos1 = CommonFunction.ChangedByNamedParam(strStkPos1, strParkeys4Stk, ValueParameter4Stk);
                        GenericBillDAL.ExceuteUpdateQuery(strStkPos1, LoginDTO, null);
                        GenericBillDAL.Commit();

                        LoggingDTO.Write("StockLedger to Postion Updated..", FrameworkEnumDTO.LogLevel.Info);

                    }

                    // Day-basis posting: the same statement chain as the month basis, run once
                    // over the whole analysis period; the day passes only affected how the product
                    // costs were built.
                    if (ProductCostPostDTO.CostingType == 1) //ActualAverage Period Basis
                    {
                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);

                        extrareplace = "";
                        if (!(ProductCostPostDTO.ItemId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.itemid=" + ProductCostPostDTO.ItemId.ToString();
                        }

                        if (!(ProductCostPostDTO.StoreId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.storeid=" + ProductCostPostDTO.StoreId.ToString();
                        }

                        // Same posting of product costs onto ledger outflow, production and
                        // subcontract rows as the month basis, but here the store rule uses the
                        // :isstorewisevaluation placeholder rather than a spliced number.
                        string strQuery3 = @"update TSTOCKLEDGER 
            set POSTEDCOST=  (CASE when  class.BIZTRANSACTIONCLASSID not IN (" + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMIN) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMINInspection) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractInspection) + @")---Except SubConMIN,SubMinIns,SubConIns 
                              then prodcost.TOTALCOST 
                              else MaterialTotalCost+prodcost.ProcessCost --We need to chnaged this process cost in future instead of master to Actual 
                              end ),
            POSTEDVALUE =  (CASE when  class.BIZTRANSACTIONCLASSID not IN (" + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMIN) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMINInspection) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractInspection) + @")---Except SubConMIN,SubMinIns,SubConIns 
                              then prodcost.TOTALCOST 
                              else MaterialTotalCost+prodcost.ProcessCost --We need to chnaged this process cost in future instead of master to Actual 
                              end)*(TSTOCKLEDGER.ACTUALQUANTITY), 

            POSTEDCOSTGC= CAST(TSTOCKLEDGER.GCCURRENCYCONVERSION* (CASE when  class.BIZTRANSACTIONCLASSID not IN (" + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMIN) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMINInspection) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractInspection) + @")---Except SubConMIN,SubMinIns,SubConIns 
                              then prodcost.TOTALCOST 
                              else MaterialTotalCost+prodcost.ProcessCost --We need to chnaged this process cost in future instead of master to Actual 
                              end ) as Numeric(18,4)),
             POSTEDVALUEGC =  CAST(TSTOCKLEDGER.GCCURRENCYCONVERSION * (CASE when  class.BIZTRANSACTIONCLASSID not IN (" + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMIN) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMINInspection) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractInspection) + @")---Except SubConMIN,SubMinIns,SubConIns 
                              then prodcost.TOTALCOST 
                              else MaterialTotalCost+prodcost.ProcessCost --We need to chnaged this process cost in future instead of master to Actual 
                              end)*(TSTOCKLEDGER.ACTUALQUANTITY) as Numeric(18,4))

            from
            (Select Itemid,Skuid,STOREID,COSTANALYSISID,MaterialTotalCost,ProcessCost,TOTALCOST,FROMDATE,TODATE
                From MPRODUCTCOST
                 where 1=1
                  and  OUID=:ouid
                  and     Type=0  and COSTANALYSISID=:costanalysisid )prodcost , MBIZTRANSACTIONTYPE biztype,MBIZTRANSACTIONCLASS class,MCOSTANALYSIS costanalysis,Mstore store,MITEM item 
               where  TSTOCKLEDGER.STOCKLEDGERDATE>=prodcost.FROMDATE
                 and  TSTOCKLEDGER.STOCKLEDGERDATE<=prodcost.TODATE
                 and  prodcost.ITEMID=TSTOCKLEDGER.ITEMID
                 and  prodcost.SKUID=TSTOCKLEDGER.SKUID
                 and  prodcost.storeid=case when :isstorewisevaluation=0 then TSTOCKLEDGER.storeid else prodcost.storeid end
                 and  TSTOCKLEDGER.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID
            
                 and  biztype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID
                 and  TSTOCKLEDGER.OUID=:ouid
                 and  prodcost.COSTANALYSISID=costanalysis.COSTANALYSISID
            
                 and    costanalysis.COSTANALYSISID=:costanalysisid
                 and    TSTOCKLEDGER.storeid=store.storeid and TSTOCKLEDGER.ouid=store.ouid
                 :includestockvariable
                 :extrareplace
                  and TSTOCKLEDGER.ITEMID=ITEM.ITEMID
                  and ITEM.STOCKVALUATIONTYPE in(:stockvaluationtype)
                  and prodcost.TOTALCOST>0
       
             
               and (
                     (class.STOCKVALUEAFFECTING in (1) and TSTOCKLEDGER.STOCKPOSTTYPE=1 ) 
                  or (class.BIZTRANSACTIONCLASSID in(" + Convert.ToInt32(Costing.BIZTransactionClass.WorkOrderProduction) + "," + Convert.ToInt32(Costing.BIZTransactionClass.StoreProduction) + @"))   --WorkOrderProduction,Store Production 
                  or (class.BIZTRANSACTIONCLASSID  IN (" + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMIN) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractMINInspection) + "," + Convert.ToInt32(Costing.BIZTransactionClass.SubContractInspection) + @"))---Inluded SubConMIN,SubMinIns,SubConIns --Since this classes are costaffecting but even tough we want materail cost to update 
              )  
";
                        string[] strParkeys3 = new string[] { "ouid", "costanalysisid", "includestockvariable", "isstorewisevaluation", "stockvaluationtype", "extrareplace" };
                        // :stockvaluationtype receives 0 here, where the month basis passes
                        // Costing.StockValuationType.Average, so only items whose
                        // STOCKVALUATIONTYPE equals 0 are posted.
                        object[] ValueParameter3 = new object[] { LoginDTO.WorkOUId, CostAnalysisId, incfilter, mouldsettingisstorewisevaluation, 0, extrareplace };
                        strQuery3 = CommonFunction.ChangedByNamedParam(strQuery3, strParkeys3, ValueParameter3);
                        GenericBillDAL.ExceuteUpdateQuery(strQuery3, LoginDTO, null);
                        GenericBillDAL.Commit();

                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);

                        // Day-lock version of the close date: it reads CLOSEDATE through the lock
                        // settings' LOCKID instead of the month-lock columns, again defaulting to
                        // a far-past literal when no lock exists.
                        string strQuerycldate = @"SELECT  ISNULL(MAX(c.CLOSEDATE),'01-Jan-1899') CLOSEDATE
       into #Tempclosedate
       FROM   MBIZTRANSACTIONTYPE a,
              MLOCKSETTING b,
              TDAYLOCK c
       WHERE  a.BIZTRANSACTIONCLASSID = b.BIZTRANSACTIONCLASSID
              AND a.OUID = b.OUID
              and a.OUID=c.OUID
              and a.PERIODID=c.PERIODID
              AND ( b.LOCKID <> -1 )
              AND b.LOCKID = c.LOCKID 
              AND a.STOCKPOSTTYPE = 0--yes
              AND a.OUID = :ouid
              AND a.PERIODID = :periodid 
";
                        strQuerycldate = strQuerycldate.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                        strQuerycldate = strQuerycldate.Replace(":periodid", LoginDTO.WorkPeriodId.ToString());
                        // #Tempclosedate is created on this DAL instance and read by the fill-in
                        // update below, which runs on the same instance before its commit.
                        GenericBillDAL.ExceuteQuery(strQuerycldate, LoginDTO, null);
                        extrareplace = "";
                        if (!(ProductCostPostDTO.ItemId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.itemid=" + ProductCostPostDTO.ItemId.ToString();
                        }

                        if (!(ProductCostPostDTO.StoreId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.storeid=" + ProductCostPostDTO.StoreId.ToString();
                        }

                        strQuery3 = "";
                        // Fills ledger rows still at a posted cost of 0 or less from the day-lock
                        // close date up to the product-cost TODATE, for class value 0 rows outside
                        // the valuation, revaluation and adjustment classes; TOTALCOST 120 on
                        // quantity 4 gives value 480.
                        strQuery3 = @"update TSTOCKLEDGER 
           set POSTEDCOST=  prodcost.TOTALCOST, 
               POSTEDVALUE =prodcost.TOTALCOST*TSTOCKLEDGER.ACTUALQUANTITY, 

           POSTEDCOSTGC= CAST(TSTOCKLEDGER.GCCURRENCYCONVERSION*prodcost.TOTALCOST   as Numeric(18,4)),
           POSTEDVALUEGC = CAST(TSTOCKLEDGER.GCCURRENCYCONVERSION*prodcost.TOTALCOST*TSTOCKLEDGER.ACTUALQUANTITY   as Numeric(18,4))

           from
           (Select Itemid,Skuid,STOREID,COSTANALYSISID,MaterialTotalCost,ProcessCost,TOTALCOST,FROMDATE,TODATE
               From MPRODUCTCOST
                where 1=1
                 and  OUID=:ouid
                 and     Type=0  and COSTANALYSISID=:costanalysisid )prodcost , MBIZTRANSACTIONTYPE biztype,MBIZTRANSACTIONCLASS class,MCOSTANALYSIS costanalysis,Mstore store,MITEM item, #Tempclosedate closedt 
              where  1=1
                and TSTOCKLEDGER.STOCKLEDGERDATE>=closedt.CLOSEDATE
                and  TSTOCKLEDGER.STOCKLEDGERDATE<=prodcost.TODATE
                and  prodcost.ITEMID=TSTOCKLEDGER.ITEMID
                and  prodcost.SKUID=TSTOCKLEDGER.SKUID
                and  prodcost.STOREID=case when :isstorewisevaluation=0 then TSTOCKLEDGER.storeid else prodcost.storeid end
                and  TSTOCKLEDGER.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID
           
                and  biztype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID
                and  TSTOCKLEDGER.OUID=:ouid
                and  prodcost.COSTANALYSISID=costanalysis.COSTANALYSISID
           
                and    costanalysis.COSTANALYSISID=:costanalysisid
                and    TSTOCKLEDGER.storeid=store.storeid and TSTOCKLEDGER.ouid=store.ouid
                :includestockvariable
                :extrareplace
                 and TSTOCKLEDGER.ITEMID=ITEM.ITEMID
                 and ITEM.STOCKVALUATIONTYPE in(:stockvaluationtype)
                 and TSTOCKLEDGER.POSTEDCOST<=0 and class.BIZTRANSACTIONCLASSID NOT in(" + (int)Costing.BIZTransactionClass.StockReValuation + "," + (int)Costing.BIZTransactionClass.StockValuation + "," + (int)Costing.BIZTransactionClass.StockValuation + "," + (int)Costing.BIZTransactionClass.StockAdjustment + @")--Qty ADJ,Value ADJ,QTY and Value ADJ 
                 and class.STOCKVALUEAFFECTING in (0)--cost Affecting 
";
                        string[] strParkeys32 = new string[] { "ouid", "costanalysisid", "includestockvariable", "isstorewisevaluation", "stockvaluationtype", "extrareplace" };
                        // Again 0 is passed for :stockvaluationtype, matching the posting query
                        // above.
                        object[] ValueParameter32 = new object[] { LoginDTO.WorkOUId, CostAnalysisId, incfilter, mouldsettingisstorewisevaluation, 0, extrareplace };
                        strQuery3 = CommonFunction.ChangedByNamedParam(strQuery3, strParkeys32, ValueParameter32);
                        GenericBillDAL.ExceuteUpdateQuery(strQuery3, LoginDTO, null);
                        GenericBillDAL.Commit();

                        // This instance carries the temp-table chain for the day basis until the
                        // commit after the ledger update, because #stocktmpavg and #stocktmpavg2
                        // exist only in its session.
                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        extrareplace = "";
                        if (!(ProductCostPostDTO.ItemId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and stkledger.itemid=" + ProductCostPostDTO.ItemId.ToString();
                        }

                        if (!(ProductCostPostDTO.StoreId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and stkledger.storeid=" + ProductCostPostDTO.StoreId.ToString();
                        }

                        // Same whole-period average per item, SKU and store key as the month
                        // basis, built into #stocktmpavg with TotalQuantity and TotalValue
                        // alongside AvgCost and AvgCostGc.
                        string strQuery12 = @"Select
               stkledger.itemid,stkledger.Skuid,case when :isstorewisevaluation=0 then stkledger.storeid else -1 end as StoreId,
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) TotalQuantity, 

              
                case when SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0  then 0 else  SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE  else  stkledger.POSTEDVALUE*-1  end  ) end TotalValue, 



             case when SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 0 
             else 
              round (SUM(
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE
                          else  stkledger.POSTEDVALUE*-1  end) /   
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) ,4 ) end AvgCost, 

             case when SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 0 
             else 
              round (SUM(
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE*stkledger.GCCURRENCYCONVERSION
                          else  stkledger.POSTEDVALUE*stkledger.GCCURRENCYCONVERSION*-1  end) /   
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) ,4 ) end AvgCostGc 


              into #stocktmpavg 
               from
                  TSTOCKLEDGER stkledger
                  --left outer join (select ITEMID,SKUID,MATERIALTOTALCOST,POROCESSCOST from MPRODUCTCOST where COSTANALYSISID=:costanalysisid) prod on( prod.itemid=stkledger.itemid and  prod.skuid=stkledger.skuid)
              , mbiztransactiontype biztype, mbiztransactionclass bizclass,mitem item,Mstore store 
               where 1=1
                 and stkledger.BIZTRANSACTIONTYPEID  = biztype.BIZTRANSACTIONTYPEID 
                 and biztype.BIZTRANSACTIONCLASSID =  bizclass.BIZTRANSACTIONCLASSID  
                 and stkledger.OUID =:ouid and  stkledger.storeid=store.storeid and stkledger.ouid=store.ouid and 
                 (
                     (stkledger.STOCKLEDGERDATE between ':fromdate' and ':todate' and
                       (
    
                            (  
                                (stkledger.stockposttype in (0)  and   bizclass.STOCKVALUEAFFECTING = 0)
                              or(bizclass.BIZTRANSACTIONCLASSID =" + Convert.ToInt32(Costing.BIZTransactionClass.StockTransfer) + @" and  stkledger.stockposttype in (0))--stock transfer class with IN stock
                            )        
                             and  ( bizclass.BIZTRANSACTIONCLASSID not in(  " + Convert.ToInt32(Costing.BIZTransactionClass.StockReValuation) + "," + Convert.ToInt32(Costing.BIZTransactionClass.StockValuation) + @"))
                        )
                     )
                  or
                    (stkledger.STOCKLEDGERDATE < ':fromdate' and  stkledger.stockposttype in (0,1) and bizclass.STOCKVALUEAFFECTING in (0,1))
                )
                :includestockvariable
                :extrareplace
              and item.ITEMID=stkledger.ITEMID and ITEM.STOCKVALUATIONTYPE in(:stockvaluationtype) --Average Basis
               ---and item.ISMAKEORBUY=0--Commnented this as per discussion with J Doe on 01 Oct 2016
              group by
                   stkledger.itemid,stkledger.Skuid,case when :isstorewisevaluation=0 then stkledger.storeid else -1 end
        
  having  
             
             round (SUM(
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE
                          else  stkledger.POSTEDVALUE*-1  end) /
              case when
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 1 else
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) end ,4 ) <>0   
";
                        string[] strParkeys12 = new string[] { "ouid", "fromdate", "todate", "includestockvariable", "costanalysisid", "isstorewisevaluation", "stockvaluationtype", "extrareplace" };
                        // The stock valuation type is 0 here too, so the average covers the same
                        // items that the day-basis posting touched.
                        object[] ValueParameter12 = new object[] { LoginDTO.WorkOUId, FromDate, ToDate, incfilter, CostAnalysisId, mouldsettingisstorewisevaluation, 0, extrareplace };
                        strQuery12 = CommonFunction.ChangedByNamedParam(strQuery12, strParkeys12, ValueParameter12);
                        GenericBillDAL.ExceuteUpdateQuery(strQuery12, LoginDTO, null);

                        strQuery12 = "";
                        // Zeroes AvgCost below 0.01 in magnitude; 0.004 becomes 0, and the later
                        // ledger update, which requires AvgCost > 0, skips those rows.
                        strQuery12 = "UPDATE #stocktmpavg SET Avgcost=0 where abs(Avgcost)<.01";
                        GenericBillDAL.ExceuteUpdateQuery(strQuery12, LoginDTO, null);

                        strQuery12 = "";
                        // Zeroes AvgCost where the net quantity is 0, for groups the HAVING kept
                        // because of a non-zero net value.
                        strQuery12 = "UPDATE #stocktmpavg SET Avgcost=0 where TotalQuantity=0";
                        GenericBillDAL.ExceuteUpdateQuery(strQuery12, LoginDTO, null);

                        //Average to costaffecting tran
                        strQuery12 = @"INSERT INTO :tablename (ItemId,SKUID,STOREID,AvgCost,AvgCostGc)
        SELECT sub.itemid,
               sub.Skuid,
               sub.StoreId,
               a.POSTEDCOST    AvgCost,
               a.POSTEDCOSTGC  AvgCostGc
        FROM   TSTOCKLEDGER A,
               (SELECT STKLEDGER.ITEMID,
                       STKLEDGER.SKUID,
                       case when :isstorewisevaluation=0 then STKLEDGER.storeid else -1 end as StoreId,
                       Max(STOCKLEDGERID) STOCKLEDGERID
                FROM   TSTOCKLEDGER STKLEDGER,
                       MBIZTRANSACTIONTYPE BIZTYPE,
                       MBIZTRANSACTIONCLASS BIZCLASS,
                       MSTORE STORE,
                       MITEM ITEM
                WHERE  STKLEDGER.BIZTRANSACTIONTYPEID = BIZTYPE.BIZTRANSACTIONTYPEID
                       AND BIZTYPE.BIZTRANSACTIONCLASSID = BIZCLASS.BIZTRANSACTIONCLASSID
                       AND STKLEDGER.OUID = :ouid
                       AND STKLEDGER.STOREID = STORE.STOREID
                       AND STKLEDGER.OUID = STORE.OUID
                       AND STKLEDGER.ITEMID = ITEM.ITEMID
                       AND ITEM.STOCKVALUATIONTYPE=" + (int)Costing.StockValuationType.LastPurchase + @"   --Last Purchase Rate   
                       AND BIZCLASS.STOCKVALUEAFFECTING IN ( 0 ) --COST AFFECTING    
                       AND STKLEDGER.STOCKLEDGERDATE<=':todate'
                       :includestockvariable
                GROUP  BY STKLEDGER.ITEMID,
                          STKLEDGER.SKUID,
                           case when :isstorewisevaluation=0 then STKLEDGER.storeid else -1 end
                   )SUB
        WHERE  A.STOCKLEDGERID = SUB.STOCKLEDGERID 
";
                        string[] strParkeys2 = new string[] { "ouid", "fromdate", "todate", "includestockvariable", "costanalysisid", "tablename", "isstorewisevaluation" };
                        object[] ValueParameter2 = new object[] { LoginDTO.WorkOUId, FromDate, ToDate, incfilter, CostAnalysisId, "#stocktmpavg", mouldsettingisstorewisevaluation };
                        // Adds Last Purchase items into #stocktmpavg on this same DAL instance;
                        // the key list has no extrareplace entry because the query has no such
                        // token.
                        GenericBillDAL.ExceuteUpdateQuery(CommonFunction.ChangedByNamedParam(strQuery12, strParkeys2, ValueParameter2), LoginDTO, null);

                        // Same per-ledger-row split as the month basis: material = average -
                        // process - charges + revenue, so an average of 150 with process 30,
                        // charges 10 and revenue 5 gives material 115.
                        strQuery12 = @"select 
            tstockledger.STOCKLEDGERid,sub.avgcost,sub.avgcostGc,
          (sub.avgcost-prod.FinalProcess-prod.FinalCharge+prod.FinalRevenue) as MaterialCost, 
	 prod.FinalProcess as ProcessCost, 
	 prod.FinalCharge as ChargesCost, 
	 prod.FinalRevenue as Revenue " +
		"into #stocktmpavg2" +
		@"	 from  
           TSTOCKLEDGER ,
           #stocktmpavg sub,     
            MBIZTRANSACTIONTYPE biztype,MBIZTRANSACTIONCLASS bizclass,Mstore store," +
		@" (select ItemId,Skuid,Ouid,storeid, (MATERIALPROCESSCOST+PROCESSCOST) as FinalProcess,(MATERIALCHARGESCOST+CHARGESCOST) as FinalCharge,(MATERIALREVENUE+REVENUE) as FinalRevenue from MPRODUCTCOST where COSTANALYSISID=:costanalysisid) prod

           where 1=1
             and sub.itemid=TSTOCKLEDGER.itemid
             and sub.Skuid  =TSTOCKLEDGER.Skuid
             and sub.STOREID =case when " + mouldsettingisstorewisevaluation + @"=0 then  TSTOCKLEDGER.STOREID else sub.storeid end


             and sub.itemid=prod.itemid
             and sub.Skuid  =prod.Skuid
             and sub.STOREID  =prod.STOREID
             and prod.ouid=:ouid


             and  TSTOCKLEDGER.OUID=:ouid
             and TSTOCKLEDGER.stockledgerdate between ':fromdate' and ':todate'
             and biztype.BIZTRANSACTIONCLASSID=bizclass.BIZTRANSACTIONCLASSID
             and  tstockledger.storeid=store.storeid and tstockledger.ouid=store.ouid
             :includestockvariable
             and TSTOCKLEDGER.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID
             and (  
                    (bizclass.STOCKVALUEAFFECTING in (1)  and TSTOCKLEDGER.STOCKPOSTTYPE=1) or                   
                    (bizclass.BIZTRANSACTIONCLASSID=" + Convert.ToInt32(Costing.BIZTransactionClass.WorkOrderProduction) + @" and TSTOCKLEDGER.STOCKPOSTTYPE = 1) or 
                    (bizclass.BIZTRANSACTIONCLASSID=" + Convert.ToInt32(Costing.BIZTransactionClass.StockAdjustment) + @")-- STOCK ADJUSTMENT QUANTITY AND VALUE PLUS
                ) 
             and bizclass.BIZTRANSACTIONCLASSID not in (" + Convert.ToInt32(Costing.BIZTransactionClass.StockValuation) + "," + Convert.ToInt32(Costing.BIZTransactionClass.StockReValuation) + @")-- 
";
                        strQuery12 = CommonFunction.ChangedByNamedParam(strQuery12, strParkeys12, ValueParameter12);
                        GenericBillDAL.ExceuteUpdateQuery(strQuery12, LoginDTO, null);

                        // Writes the averages and the split onto the ledger rows when the average
                        // is above 0; an average of 105 on quantity 3 gives POSTEDVALUE 315.
                        strQuery12 = @"update
         TSTOCKLEDGER
        set TSTOCKLEDGER.POSTEDCOST=sub.AvgCost,
            TSTOCKLEDGER.POSTEDVALUE=sub.AvgCost*TSTOCKLEDGER.ACTUALQUANTITY,

            TSTOCKLEDGER.POSTEDCOSTGC=sub.AvgCostGC,
            TSTOCKLEDGER.POSTEDVALUEGC=sub.AvgCostGC*TSTOCKLEDGER.ACTUALQUANTITY

        
            ,TSTOCKLEDGER.MATERIALCOST=sub.MATERIALCOST,
            TSTOCKLEDGER.PROCESSCOST=sub.PROCESSCOST,
            TSTOCKLEDGER.CHARGESCOST=sub.CHARGESCOST,
            TSTOCKLEDGER.REVENUE=sub.REVENUE
        

          from  
          TSTOCKLEDGER ,  #stocktmpavg2 sub,mstore store 
        where 1=1
            and  tstockledger.storeid=store.storeid and tstockledger.ouid=store.ouid
            :includestockvariable
          and tstockledger.STOCKLEDGERID = sub.STOCKLEDGERID and sub.AvgCost>0 
";
                        strQuery12 = CommonFunction.ChangedByNamedParam(strQuery12, strParkeys12, ValueParameter12);
                        GenericBillDAL.ExceuteUpdateQuery(strQuery12, LoginDTO, null);

                        // One commit persists the temp-table chain's ledger update.
                        GenericBillDAL.Commit();

                        //Process Cost and Material Cost Null update
                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Filter text against the TSTOCKLEDGER table name used both in the inner
                        // last-date subquery and in the outer update.
                        extrareplace = "";
                        if (!(ProductCostPostDTO.ItemId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.itemid=" + ProductCostPostDTO.ItemId.ToString();
                        }

                        if (!(ProductCostPostDTO.StoreId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.storeid=" + ProductCostPostDTO.StoreId.ToString();
                        }

                        string strMaterialQ = "";
                        // Ledger rows in the period still at a posted cost of 0 or less take the
                        // highest cost from the key's latest earlier non-zero date as pure
                        // material cost, with the other parts set to 0; 88 on quantity 2 gives
                        // 176.
                        strMaterialQ = @"UPDATE TSTOCKLEDGER
            SET    POSTEDCOST = sub.POSTEDCOST,
                   POSTEDVALUE = sub.POSTEDCOST * TSTOCKLEDGER.ACTUALQUANTITY,
                   POSTEDCOSTGC = sub.POSTEDCOSTGC,
                   POSTEDVALUEGC = sub.POSTEDCOSTGC * TSTOCKLEDGER.ACTUALQUANTITY,
                   MATERIALCOST= sub.POSTEDCOST,PROCESSCOST=0,CHARGESCOST=0,REVENUE=0
            FROM   ( SELECT a.itemid,
                       a.skuid,
                       a.ouid,
                       case when " + mouldsettingisstorewisevaluation + @"=0 then A.storeid else -1 end as StoreId,
                       a.stockledgerdate,
                       Max(a.postedcost) postedcost,
                       Max(a.POSTEDCOSTGC) POSTEDCOSTGC
                FROM   TSTOCKLEDGER a,
                       (SELECT ITEMID,
                               SKUID,
                               OUID,
                               case when " + mouldsettingisstorewisevaluation + @"=0 then storeid else -1 end as StoreId,
                               Max(stockledgerdate) stockledgerdate
                        FROM   TSTOCKLEDGER
                        WHERE  STOCKLEDGERDATE < ':fromdate'
                               AND POSTEDCOST <> 0
                               AND OUID =:ouid
                               :extrareplace
                        GROUP  BY ITEMID,
                                  SKUID,
                                  OUID,
                                  case when " + mouldsettingisstorewisevaluation + @"=0 then storeid else -1 end) b
                  WHERE  a.ITEMID = b.itemid AND A.SKUID=B.SKUID AND  case when " + mouldsettingisstorewisevaluation + @"=0 then A.storeid else -1 end=B.STOREID AND a.STOCKLEDGERdate = b.stockledgerdate AND A.OUID=B.OUID  GROUP BY A.ITEMID,A.SKUID,A.OUID,case when " + mouldsettingisstorewisevaluation + @"=0 then A.storeid else -1 end,A.STOCKLEDGERDATE) sub,MSTORE store
        WHERE  TSTOCKLEDGER.STOCKLEDGERDATE >= ':fromdate'
               AND TSTOCKLEDGER.STOCKLEDGERDATE <= ':todate'
               AND TSTOCKLEDGER.POSTEDCOST <= 0
               AND TSTOCKLEDGER.ITEMID = sub.itemid
               AND TSTOCKLEDGER.SKUID = sub.SKUID
               AND TSTOCKLEDGER.storeid = case when " + mouldsettingisstorewisevaluation + @"=0 then sub.storeid else TSTOCKLEDGER.storeid end
               AND TSTOCKLEDGER.OUID = sub.OUID
               and TSTOCKLEDGER.STOREID=store.STOREID
               :includestockvariable
               AND sub.OUID = :ouid  
";
                        string[] strParakeysmat4 = new string[] { "ouid", "fromdate", "todate", "includestockvariable", "costanalysisid", "isstorewisevaluation", "extrareplace" };
                        object[] ValueParametermat4 = new object[] { LoginDTO.WorkOUId, FromDate, ToDate, incfilter, CostAnalysisId, mouldsettingisstorewisevaluation, extrareplace };
                        strMaterialQ = CommonFunction.ChangedByNamedParam(strMaterialQ, strParakeysmat4, ValueParametermat4);
                        // Committed before the split recomputation that reads these posted costs.
                        GenericBillDAL.ExceuteUpdateQuery(strMaterialQ, LoginDTO, null);
                        GenericBillDAL.Commit();


                        LoggingDTO.Write(@"Material cost process over", FrameworkEnumDTO.LogLevel.Info);


                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);




                        // Alias sub, matching the inner ledger rows of the split recomputation
                        // below.
                        extrareplace = "";
                        if (!(ProductCostPostDTO.ItemId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and sub.itemid=" + ProductCostPostDTO.ItemId.ToString();
                        }

                        if (!(ProductCostPostDTO.StoreId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and sub.storeid=" + ProductCostPostDTO.StoreId.ToString();
                        }

                        strQuery3 = "";
                        // Recomputes every ledger row's material, process, charges and revenue
                        // parts from its posted cost and this analysis's product-cost parts: a
                        // posted cost of 150 with process 30, charges 10 and revenue 5 gives
                        // material 115.
                        strQuery3 = @"UPDATE TSTOCKLEDGER
            SET    MaterialCost = sub.MaterialCost,
                   ProcessCost = sub.ProcessCost,
                   ChargesCost = sub.ChargesCost,
                   Revenue = sub.Revenue
            FROM   (SELECT sub.STOCKLEDGERID,
                           ( sub.POSTEDCOST - prod.FinalProcess - prod.FinalCharge + prod.FinalRevenue ) AS MaterialCost,
                           prod.FinalProcess                                                             AS ProcessCost,
                           prod.FinalCharge                                                              AS ChargesCost,
                           prod.FinalRevenue                                                             AS Revenue
                    FROM   TSTOCKLEDGER sub,
                           MBIZTRANSACTIONTYPE biztype,
                           MBIZTRANSACTIONCLASS bizclass,
                           Mstore store,
                           (SELECT ItemId,
                                   Skuid,
                                   Ouid,
                                   STOREID,
                                   ( MATERIALPROCESSCOST + PROCESSCOST ) AS FinalProcess,
                                   ( MATERIALCHARGESCOST + CHARGESCOST ) AS FinalCharge,
                                   ( MATERIALREVENUE + REVENUE )         AS FinalRevenue
                            FROM   MPRODUCTCOST
                            WHERE  COSTANALYSISID = :costanalysisid) prod
                    WHERE  1 = 1
                           AND prod.itemid = sub.itemid
                           AND prod.Skuid = sub.Skuid
                           AND prod.STOREID = case when " + mouldsettingisstorewisevaluation + @"=0 then sub.STOREID else prod.STOREID end
                           AND prod.ouid =:ouid
                           AND sub.OUID = :ouid
                           AND sub.stockledgerdate BETWEEN ':fromdate' AND ':todate'
                           AND biztype.BIZTRANSACTIONCLASSID = bizclass.BIZTRANSACTIONCLASSID
                           AND sub.storeid = store.storeid
                           AND sub.ouid = store.ouid
                           :includestockvariable
                           :extrareplace
                           AND sub.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID
                          -- AND STOCKLEDGERID = 1400957
                               )sub
            WHERE  sub.STOCKLEDGERID = TSTOCKLEDGER.STOCKLEDGERID 
";
                        string[] strParakeysmat6 = new string[] { "ouid", "fromdate", "todate", "includestockvariable", "costanalysisid", "isstorewisevaluation", "extrareplace" };
                        object[] ValueParametermat6 = new object[] { LoginDTO.WorkOUId, FromDate, ToDate, incfilter, CostAnalysisId, mouldsettingisstorewisevaluation, extrareplace };
                        strQuery3 = CommonFunction.ChangedByNamedParam(strQuery3, strParakeysmat6, ValueParametermat6);
                        GenericBillDAL.ExceuteUpdateQuery(strQuery3, LoginDTO, null);
                        GenericBillDAL.Commit();

                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Filter text against the TSTOCKLEDGER table name of the residual-value
                        // query.
                        extrareplace = "";
                        if (!(ProductCostPostDTO.ItemId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.itemid=" + ProductCostPostDTO.ItemId.ToString();
                        }

                        if (!(ProductCostPostDTO.StoreId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.storeid=" + ProductCostPostDTO.StoreId.ToString();
                        }

                        // Same residual adjustment as the month basis: a key with net quantity 0
                        // and net value 25 has 25 added to its highest-id class value 1 row in the
                        // period, which zeroes the net value when that row posts as an outflow.
                        string strQuery330 = @"UPDATE
             Tstockledger
           SET   
              Tstockledger.postedvalue = Tstockledger.postedvalue + val.postedvalue,
              Tstockledger.POSTEDVALUEGC = Tstockledger.POSTEDVALUEGC + val.POSTEDVALUEGC
           FROM   
               tstockledger, (SELECT Max(Stockledgerid)AS stockledgerid,
                                  Itemid,
                                  skuid,
                                  case when :isstorewisevaluation=0 then Tstockledger.storeid else -1 end as StoreId
                           FROM  
                      Tstockledger , mbiztransactiontype, mbiztransactionclass,Mstore store    
                           WHERE  1 = 1
                       and Tstockledger.biztransactiontypeid=mbiztransactiontype.biztransactiontypeid    
                      and mbiztransactionclass.biztransactionclassid=mbiztransactiontype.biztransactionclassid
                      and TSTOCKLEDGER.storeid=store.storeid and TSTOCKLEDGER.ouid=store.ouid
                      :includestockvariable
                      :extrareplace
                      and mbiztransactionclass.stockvalueaffecting=1 
                                  AND stockledgerdate >= ':fromdate'
                                  AND stockledgerdate <= ':todate'
                                  AND Tstockledger.ouid = :ouid
                           GROUP  BY Itemid,skuid,case when :isstorewisevaluation=0 then Tstockledger.storeid else -1 end
                                     )LastTrans,
                          (
                   SELECT
                      Itemid,
                                 skuid,
                                 case when :isstorewisevaluation=0 then Tstockledger.storeid else -1 end as StoreId,
                                  Sum(CASE
                                        WHEN stockposttype = 0 THEN ACTUALQUANTITY
                                        ELSE
                                          CASE
                                            WHEN stockposttype = 1 THEN -1 * ACTUALQUANTITY
                                            ELSE 0
                                          END
                                      END) AS goodquantity,
                                  Sum(CASE
                                        WHEN stockposttype = 0 THEN postedvalue
                                        ELSE
                                          CASE
                                            WHEN stockposttype = 1 THEN -1 * postedvalue
                                            ELSE 0
                                          END
                                      END) AS Postedvalue,


                                  Sum(CASE
                                        WHEN stockposttype = 0 THEN POSTEDVALUEGC
                                        ELSE
                                          CASE
                                            WHEN stockposttype = 1 THEN -1 * POSTEDVALUEGC
                                            ELSE 0
                                          END
                                      END) AS POSTEDVALUEGC


                           FROM   Tstockledger,Mstore store 
                           WHERE  1 = 1
                                  AND TSTOCKLEDGER.ouid = :ouid
                                  and stockledgerdate<=':todate'
                                  and TSTOCKLEDGER.storeid=store.storeid and TSTOCKLEDGER.ouid=store.ouid
                                  :includestockvariable 
                                  :extrareplace
                           GROUP  BY ITEMID, skuid,case when :isstorewisevaluation=0 then Tstockledger.storeid else -1 end
                           HAVING Sum(CASE  stockposttype when  0 THEN ACTUALQUANTITY when 1 then  -1 * ACTUALQUANTITY else 0 end) = 0 
                      and
                                  Sum(CASE  stockposttype when 0 THEN postedvalue when 1 then    -1 * postedvalue else 0 end) <> 0
                )val,MSTORE store

                   WHERE  1 = 1
                        and TSTOCKLEDGER.storeid=store.storeid and TSTOCKLEDGER.ouid=store.ouid
                        :includestockvariable 
                          AND LastTrans.ITEMID = val.itemid
                          AND LastTrans.skuid = val.skuid
                          AND LastTrans.STOREID = val.STOREID
                      and LastTrans.stockledgerid = Tstockledger.stockledgerid
";
                        string[] strParakeys330 = new string[] { "ouid", "costanalysisid", "fromdate", "todate", "includestockvariable", "isstorewisevaluation", "extrareplace" };
                        object[] ValueParameter330 = new object[] { LoginDTO.WorkOUId, CostAnalysisId, FromDate, ToDate, incfilter, mouldsettingisstorewisevaluation, extrareplace };
                        strQuery330 = CommonFunction.ChangedByNamedParam(strQuery330, strParakeys330, ValueParameter330);
                        GenericBillDAL.ExceuteUpdateQuery(strQuery330, LoginDTO, null);
                        GenericBillDAL.Commit();

                        string[] strParkeys1 = new string[] { "ouid", "costanalysisid", "fromdate", "todate", "includestockvariable" };
                        object[] ValueParameter1 = new object[] { LoginDTO.WorkOUId, CostAnalysisId, FromDate, ToDate, incfilter };

                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Re-normalizes the revaluation rows after posting: posted cost and value
                        // 0, positive quantity, and post type 1 where the quantity was negative.
                        string strQuery1 = @"update   
       TSTOCKLEDGER  
       SET  
       POSTEDCOST=0,POSTEDVALUE=0,    
       GoodQuantity=abs(GoodQuantity),Stockposttype=case when   GoodQuantity<0 then 1 else  TSTOCKLEDGER.Stockposttype end   
        From  
       MBIZTRANSACTIONTYPE a,Mstore store         
        where a.BIZTRANSACTIONTYPEID=TSTOCKLEDGER.BIZTRANSACTIONTYPEID 
        and TSTOCKLEDGER.ouid=:ouid and TSTOCKLEDGER.StockLedgerDate>=':fromdate' and TSTOCKLEDGER.StockLedgerDate<=':todate' and TSTOCKLEDGER.storeid=store.storeid and TSTOCKLEDGER.ouid=store.ouid  " + @"
       and  a.BIZTRANSACTIONCLASSID=" + Convert.ToInt32(Costing.BIZTransactionClass.StockReValuation) + @" :includestockvariable " + @"
";
                        strQuery1 = CommonFunction.ChangedByNamedParam(strQuery1, strParkeys1, ValueParameter1);
                        GenericBillDAL.ExceuteQuery(strQuery1, LoginDTO, null);
                        GenericBillDAL.Commit();

                        LoggingDTO.Write(@"ReUpdate cost Over", FrameworkEnumDTO.LogLevel.Info);

                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Re-normalizes the valuation rows after posting: quantity 0, posted value
                        // abs(RATE), and post type 1 where RATE is negative.
                        string strQuery22 = @"update   
       TSTOCKLEDGER  
       SET  
       GOODQUANTITY=0,    
       POSTEDVALUE=abs(RATE),POSTEDCOST=abs(POSTEDCOST),  Stockposttype=case when   RATE<0  then 1 else TSTOCKLEDGER.Stockposttype end   
        From  
       MBIZTRANSACTIONTYPE a ,Mstore store         
        where a.BIZTRANSACTIONTYPEID=TSTOCKLEDGER.BIZTRANSACTIONTYPEID 
        and TSTOCKLEDGER.ouid=:ouid and TSTOCKLEDGER.StockLedgerDate>=':fromdate' and TSTOCKLEDGER.StockLedgerDate<=':todate' and TSTOCKLEDGER.StockLedgerDate<=':todate' and TSTOCKLEDGER.storeid=store.storeid and TSTOCKLEDGER.ouid=store.ouid " + @"
       and  a.BIZTRANSACTIONCLASSID=" + Convert.ToInt32(Costing.BIZTransactionClass.StockValuation) + @"  :includestockvariable " + @"
";
                        strQuery22 = CommonFunction.ChangedByNamedParam(strQuery22, strParkeys1, ValueParameter1);
                        GenericBillDAL.ExceuteQuery(strQuery22, LoginDTO, null);
                        GenericBillDAL.Commit();


                        //Update MMDETAIL COST AGAIN

                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Filter text against the TSTOCKLEDGER table name of the document-detail
                        // update's inner query.
                        extrareplace = "";
                        if (!(ProductCostPostDTO.ItemId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.itemid=" + ProductCostPostDTO.ItemId.ToString();
                        }

                        if (!(ProductCostPostDTO.StoreId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.storeid=" + ProductCostPostDTO.StoreId.ToString();
                        }

                        //Since the stock ladger contains  only that cost which is calacualted above 
                        string strQuery4 = @"UPDATE TMMDETAIL  
       SET    ITEMPOSTEDCOST = stkledger.POSTEDCOST,  
              ITEMCOSTVALUE = stkledger.POSTEDCOST * TMMDETAIL.ACTUALQUANTITY,  
              ITEMBASICVALUEGC = stkledger.POSTEDCOSTGC,  
              ITEMCOSTVALUEGC = stkledger.POSTEDCOSTGC * TMMDETAIL.ACTUALQUANTITY,  



              MATERIALCOST=stkledger.MATERIALCOST, PROCESSCOST=stkledger.PROCESSCOST, CHARGESCOST=stkledger.CHARGESCOST, REVENUE=stkledger.REVENUE 
       FROM   (SELECT  
               POSTEDCOST, OBJECTID, OBJECTDETAILID,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE,POSTEDCOSTGC 
               FROM    
                 TSTOCKLEDGER,  
                 MBIZTRANSACTIONTYPE biztype,  
                 MBIZTRANSACTIONCLASS class ,  
                 MSTORE store  
               WHERE  1 = 1  " +
                    @"  and  TSTOCKLEDGER.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID  
                       AND biztype.BIZTRANSACTIONCLASSID = class.BIZTRANSACTIONCLASSID  " +
                    @"    and TSTOCKLEDGER.storeid=store.storeid and TSTOCKLEDGER.ouid=store.ouid 
                    :includestockvariable 
                    :extrareplace
                   AND class.STOCKVALUEAFFECTING = 1  
                      AND OBJECTTypeID = " + (int)Costing.ObjectType.MMHead + @" --MMHead  
                      AND OBJECTDETAILTYPEID = " + (int)Costing.ObjectType.MMDetail + @"--MMDETAIL  
                      AND tstockledger.OUID = :ouid  
                      AND STOCKLEDGERDATE >= ':fromdate'  
                      AND STOCKLEDGERDATE <= ':todate'  
                  )stkledger  
       WHERE  1 = 1  

              AND stkledger.OBJECTID = TMMDETAIL.DOCUMENTID  
              AND stkledger.OBJECTDETAILID = TMMDETAIL.DOCUMENTDETAILID   
";

                        string[] strParkeys4 = new string[] { "ouid", "costanalysisid", "fromdate", "todate", "includestockvariable", "extrareplace" };
                        object[] ValueParameter4 = new object[] { LoginDTO.WorkOUId, CostAnalysisId, FromDate, ToDate, incfilter, extrareplace };
                        // The query copies ledger costs of the MMHead/MMDetail object types onto
                        // TMMDETAIL, and values come from the detail's own quantity: 105 × 3 gives
                        // 315.
                        strQuery4 = CommonFunction.ChangedByNamedParam(strQuery4, strParkeys4, ValueParameter4);
                        GenericBillDAL.ExceuteUpdateQuery(strQuery4, LoginDTO, null);
                        GenericBillDAL.Commit();

                        LoggingDTO.Write("TSTOCKLEDGER cost Over", FrameworkEnumDTO.LogLevel.Info);


                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Filter text for the production-detail update, against its unaliased
                        // TSTOCKLEDGER.
                        extrareplace = "";
                        if (!(ProductCostPostDTO.ItemId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.itemid=" + ProductCostPostDTO.ItemId.ToString();
                        }

                        if (!(ProductCostPostDTO.StoreId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.storeid=" + ProductCostPostDTO.StoreId.ToString();
                        }

                        // Copies material and process parts from ledger rows with the production
                        // object types in the period onto TPRODUCTIONDETAIL by production and
                        // detail id.
                        string strPROCOSTISSUE = @"UPDATE TPRODUCTIONDETAIL  
       SET    MATERIALCOST = stkledger.MATERIALCOST,  
              PROCESSCOST = stkledger.PROCESSCOST  
       FROM   (SELECT  
               POSTEDCOST, OBJECTID, OBJECTDETAILID,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE 
               FROM    
                 TSTOCKLEDGER,  
                 MBIZTRANSACTIONTYPE biztype,  
                 MBIZTRANSACTIONCLASS class ,  
                 MSTORE store  
               WHERE  1 = 1  " +
                    @"  and  TSTOCKLEDGER.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID  
                       AND biztype.BIZTRANSACTIONCLASSID = class.BIZTRANSACTIONCLASSID  " +
                    @"    and TSTOCKLEDGER.storeid=store.storeid and TSTOCKLEDGER.ouid=store.ouid 
                    :includestockvariable 
                     :extrareplace
                      AND OBJECTTypeID = " + (int)Costing.ObjectType.Production + @" --PRODUCTION  
                      AND OBJECTDETAILTYPEID = " + (int)Costing.ObjectType.ProductionDetail + @"--MMDETAIL  
                      AND tstockledger.OUID = :ouid  
                      AND STOCKLEDGERDATE >= ':fromdate'  
                      AND STOCKLEDGERDATE <= ':todate'  
                  )stkledger  
       WHERE  1 = 1  

              AND stkledger.OBJECTID = TPRODUCTIONDETAIL.PRODUCTIONID  
              AND stkledger.OBJECTDETAILID = TPRODUCTIONDETAIL.PRODUCTIONDETAILID 
";

                        string[] strParkeys4i = new string[] { "ouid", "costanalysisid", "fromdate", "todate", "includestockvariable", "extrareplace" };
                        object[] ValueParameter4i = new object[] { LoginDTO.WorkOUId, CostAnalysisId, FromDate, ToDate, incfilter, extrareplace };
                        strPROCOSTISSUE = CommonFunction.ChangedByNamedParam(strPROCOSTISSUE, strParkeys4i, ValueParameter4i);
                        GenericBillDAL.ExceuteUpdateQuery(strPROCOSTISSUE, LoginDTO, null);
                        GenericBillDAL.Commit();

                        LoggingDTO.Write("ProductionDetail cost Over", FrameworkEnumDTO.LogLevel.Info);



                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);

                        //IF prod cost and resource type-2 (Master) then no Dollar and overhead handling done here in posting so later update Dollar+process cost*overhead% to Category=4
                        extrareplace = "";
                        // Filter text for the overhead update, against its unaliased TSTOCKLEDGER.
                        if (!(ProductCostPostDTO.ItemId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.itemid=" + ProductCostPostDTO.ItemId.ToString();
                        }

                        if (!(ProductCostPostDTO.StoreId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and TSTOCKLEDGER.storeid=" + ProductCostPostDTO.StoreId.ToString();
                        }

                        // Same overhead markup for the nine listed classes: cost plus the summed
                        // POH, AOH, SOH and OOH percent, rounded to four places, so 200 with 15
                        // percent gives 230; the overhead analysis subquery must yield at most one
                        // id.
                        string strProcessCostQ = @"UPDATE TMMDETAIL
        SET    ITEMPOSTEDCOST =round( ( stkledger.POSTEDCOST + ( stkledger.POSTEDCOST * ( Isnull(d.POH, 0) + Isnull(d.aoh, 0) + Isnull(d.soh, 0) + Isnull(d.ooh, 0) ) / 100 ) ),4),------------------Correction DONE
               ITEMCOSTVALUE =round( ( stkledger.POSTEDCOST + ( stkledger.POSTEDCOST * ( Isnull(d.POH, 0) + Isnull(d.aoh, 0) + Isnull(d.soh, 0) + Isnull(d.ooh, 0) ) / 100 ) ) * TMMDETAIL.ACTUALQUANTITY,4),------------------Correction DONE 
               ITEMBASICVALUEGC =round( ( stkledger.POSTEDCOSTGC + ( stkledger.POSTEDCOSTGC * ( Isnull(d.POH, 0) + Isnull(d.aoh, 0) + Isnull(d.soh, 0) + Isnull(d.ooh, 0) ) / 100 ) ),4),------------------Correction DONE
               ITEMCOSTVALUEGC =round( ( stkledger.POSTEDCOSTGC + ( stkledger.POSTEDCOSTGC * ( Isnull(d.POH, 0) + Isnull(d.aoh, 0) + Isnull(d.soh, 0) + Isnull(d.ooh, 0) ) / 100 ) ) * TMMDETAIL.ACTUALQUANTITY,4)------------------Correction DONE 

               ,MATERIALCOST=stkledger.MATERIALCOST, PROCESSCOST=stkledger.PROCESSCOST, CHARGESCOST=stkledger.CHARGESCOST, REVENUE=stkledger.REVENUE 
        FROM   (SELECT POSTEDCOST,POSTEDCOSTGC,
                       OBJECTID,
                       OBJECTDETAILID,
                       TSTOCKLEDGER.OUID,
                       TSTOCKLEDGER.ITEMID,
                       TSTOCKLEDGER.MATERIALCOST,TSTOCKLEDGER.PROCESSCOST,TSTOCKLEDGER.CHARGESCOST,TSTOCKLEDGER.REVENUE
                FROM   TSTOCKLEDGER,
                       MBIZTRANSACTIONTYPE biztype,
                       MBIZTRANSACTIONCLASS class,
                       MSTORE store
                WHERE  1 = 1
                       AND TSTOCKLEDGER.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID
                       AND biztype.BIZTRANSACTIONCLASSID = class.BIZTRANSACTIONCLASSID
                       AND TSTOCKLEDGER.storeid = store.storeid
                       AND TSTOCKLEDGER.ouid = store.ouid
                       :includestockvariable------------------Correction DONE
                       :extrareplace
                       AND class.STOCKVALUEAFFECTING = 1
                       AND OBJECTTypeID = " + (int)Costing.ObjectType.MMHead + @" --MMHead
                       AND OBJECTDETAILTYPEID = " + (int)Costing.ObjectType.MMDetail + @"--MMDETAIL
                       AND tstockledger.OUID =:ouid
                       AND STOCKLEDGERDATE >= ':fromdate'
                       AND STOCKLEDGERDATE <= ':todate'
                       AND class.BIZTRANSACTIONCLASSID IN( -1799999907, -1799999906, -1799999905, -1799999904,
                                                           -1799999903, -1399999909, -1399999903, -1399999836, -1399999827 )--- SALESENQ,SALESQUO,SALESORD,SALESINVC,SALESRET,SALEODCLOS,SAORAM,SSUPINV,SALQAM
               )stkledger
               LEFT OUTER JOIN TMMHEAD a
                 ON( stkledger.OBJECTID = a.documentid
                     AND stkledger.OUID = a.OUID )
               LEFT OUTER JOIN MITEM b
                 ON ( stkledger.itemid = b.itemid )
               LEFT OUTER JOIN MMATERIALACCOUNTDETAIL c
                 ON ( a.TAXTRANSACTIONTYPEID = c.TRANSACTIONTYPEID
                      AND b.MATERIALACCOUNTID = c.MATERIALACCOUNTID )
               LEFT OUTER JOIN MCOSTANALYSISdetail d
                 ON ( c.COSTCENTERID = d.costcenterid
                      AND d.ouid = stkledger.OUID
         
                       AND d.costanalysisid = (select distinct a.costanalysisid from MCOSTANALYSIS a,MCOSTANALYSISdetail b where a.COSTANALYSISID=b.COSTANALYSISID and a.COSTINGTYPE=2 and a.PERIODFROM=DATEADD(month, DATEDIFF(month, 0, ':fromdate'), 0)  and a.COSTANALYSISCODE not like  '%Temp%') )
        WHERE  1 = 1
               AND A.DOCUMENTID = TMMDETAIL.DOCUMENTID
               AND stkledger.OBJECTDETAILID = TMMDETAIL.DOCUMENTDETAILID  
";
                        string[] strParkeys4h = new string[] { "ouid", "costanalysisid", "fromdate", "todate", "includestockvariable", "extrareplace" };
                        object[] ValueParameter4h = new object[] { LoginDTO.WorkOUId, CostAnalysisId, FromDate, ToDate, incfilter, extrareplace };
                        strProcessCostQ = CommonFunction.ChangedByNamedParam(strProcessCostQ, strParkeys4h, ValueParameter4h);

                        GenericBillDAL.ExceuteUpdateQuery(strProcessCostQ, LoginDTO, null);
                        GenericBillDAL.Commit();

                        LoggingDTO.Write("Sales Class Updated in TMMDETAIL", FrameworkEnumDTO.LogLevel.Info);


                        GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        //Average we do not need firjst to last becasue  in prod we decided to take by cost
                        extrareplace = "";
                        // Alias a, which the stock-position query gives to its ledger rows.
                        if (!(ProductCostPostDTO.ItemId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and a.itemid=" + ProductCostPostDTO.ItemId.ToString();
                        }

                        if (!(ProductCostPostDTO.StoreId == -1))
                        {
                            extrareplace = extrareplace + "\r\n and a.storeid=" + ProductCostPostDTO.StoreId.ToString();
                        }

                        string strStkPos1 = "";
                        // Highest class value 1 posted cost in the period per item, SKU, real
                        // store and OU becomes the position's AVERAGECOST when above 0, and the
                        // value is that cost times the position quantity: 104 × 20 gives 2,080.
                        strStkPos1 = @"UPDATE TSTOCKPOSITION
            SET
            AVERAGECOST=SUB.POSTEDCOST,
            AVERAGEVALUE=SUB.POSTEDCOST* TSTOCKPOSITION.QUANTITY
            FROM
            (
            SELECT
            a.ITEMID, a.SKUID, a.STOREID, a.OUID, MAX(a.POSTEDCOST) POSTEDCOST
            FROM
            TSTOCKLEDGER a, MbiztransactionType b, MBIZTRANSACTIONCLASS c,Mstore Store
            where 1=1
            and a.BIZTRANSACTIONTYPEID= b.BIZTRANSACTIONTYPEID
            and b.BIZTRANSACTIONCLASSID= c.BIZTRANSACTIONCLASSID
            and a.storeid=store.storeid 
            and c.STOCKVALUEAFFECTING = 1
            :includestockvariable
            and a.Ouid= :ouid
            and a.StockLedgerdate>=':fromdate'
            and a.StockLedgerdate<=':todate'
            :extrareplace

            GROUP BY a.ITEMID, a.SKUID, a.STOREID, a.OUID
            HAVING MAX(POSTEDCOST)>0) SUB
            WHERE 1=1
            AND TSTOCKPOSITION.ITEMID=SUB.ITEMID
            AND TSTOCKPOSITION.SKUID= SUB.SKUID
            AND TSTOCKPOSITION.STOREID= SUB.STOREID
            AND TSTOCKPOSITION.OUID= SUB.OUID";
                        string[] strParkeys4Stk = new string[] { "ouid", "costanalysisid", "fromdate", "todate", "includestockvariable", "extrareplace" };
                        object[] ValueParameter4Stk = new object[] { LoginDTO.WorkOUId, CostAnalysisId, FromDate, ToDate, incfilter, extrareplace };
                        strStkPos1 = CommonFunction.ChangedByNamedParam(strStkPos1, strParkeys4Stk, ValueParameter4Stk);
                        GenericBillDAL.ExceuteUpdateQuery(strStkPos1, LoginDTO, null);
                        GenericBillDAL.Commit();

                        LoggingDTO.Write("StockLedger to Postion Updated..", FrameworkEnumDTO.LogLevel.Info);

                    }
                }


                // Only runs that are not stock valuations raise the completion event; stock
                // valuation runs end without it.
                if ((!ProductCostPostDTO.IsStockValuation))
                {
                    GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);

                    // Re-reads the analysis on a new instance to take its current name for the
                    // event payload.
                    CostAnalysis CostAnalysisUP = GenericBillDAL.Get<CostAnalysis>(CostAnalysisId, LoginDTO);
                    CostPostingDTO CostPostingDTO = new CostPostingDTO();
                    // Start and end are formatted to the day only, so the event carries dates
                    // without times; the period text joins the analysis's start and end with " To
                    // ".
                    CostPostingDTO.StartTime = ProdCosting.ToString("dd-MMM-yyyy");
                    CostPostingDTO.EndTime = System.DateTime.Now.ToString("dd-MMM-yyyy");
                    CostPostingDTO.CostAnalysisName = CostAnalysisUP.Name;
                    CostPostingDTO.CostAnalysisPeriod = DateFrom.ToString("dd-MMM-yyyy") + " To " + DateTo.ToString("dd-MMM-yyyy");

                    GenericBillDAL.Commit();

                    // Fires the CostPostingDone trigger with the payload after the read above has
                    // been committed.
                    CommonFunctionEvent.PostEventTrigger(CostPostingDTO, (int)Triggers.CostPostingDone, LoginDTO, -1, -1, -1);
                }


                if ((!ProductCostPostDTO.IsStockValuation))
                {
                    GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);
                    // Records a success event log naming the analysis and the user's machine
                    // address, saved without raising further events and committed on its own
                    // instance.
                    EventLogDTO logInfoDTO = fillEventLogDTO.FillEventLog(@"Cost posting done successfully..Name " + CostingName, "", -1, LoginDTO.UserId, "", "", "Product Costing Completed Successfully", LoginDTO.MachineIP, (int)Triggers.CostPostingDone, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                    EventLog EventLogToPoco = CommonFunction.GenericConversionDToToPoco<EventLog>(logInfoDTO);
                    GenericBillDAL.SaveWithoutEvent(EventLogToPoco, LoginDTO);
                    GenericBillDAL.Commit();
                }

                // Reached only when every step above has committed; every failure leaves through
                // the catch block instead.
                return true;
            }
            catch (Exception ex)
            {
                // Logs the outer and, when present, the inner exception message at Info level
                // before any cleanup, so the messages are written even if the cleanup itself
                // fails.
                LoggingDTO.Write(@"" + ex.Message, FrameworkEnumDTO.LogLevel.Info);
                if (ex.InnerException != null)
                {
                    LoggingDTO.Write(@"" + ex.InnerException.Message, FrameworkEnumDTO.LogLevel.Info);
                }

                // Rollback is called only on the instance held at the moment of failure; every
                // instance committed by earlier steps is not touched here.
                if (GenericBillDAL != null)
                {
                    GenericBillDAL.Rollback();
                }

                // For runs that are not stock valuations, failures are also recorded as an event
                // log and mailed; the inner exception's message is preferred, since it usually
                // holds the database error text.
                if ((!ProductCostPostDTO.IsStockValuation))
                {
                    // LoginDTO is read again from the request because the variable declared inside
                    // the try block is out of scope here.
                    LoginDTO LoginDTO = ProductCostPostDTO.LoginDTO;

                    GenericBillDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);
                    EventLogDTO logInfoDTO = new EventLogDTO();
                    if (ex.InnerException != null)
                    {
                        logInfoDTO = fillEventLogDTO.FillEventLog(@"Cost Posting NOT completed  due to " + ex.InnerException.Message, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, (int)Triggers.CostPostingDone, -1, -1, -1, -1, -1, LoginDTO);
                    }
                    else
                    {
                        logInfoDTO = fillEventLogDTO.FillEventLog(@"Cost Posting NOT completed  due to " + ex.Message, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, (int)Triggers.CostPostingDone, -1, -1, -1, -1, -1, LoginDTO);

                    }
                    EventLog EventLogToPoco = CommonFunction.GenericConversionDToToPoco<EventLog>(logInfoDTO);
                    GenericBillDAL.SaveWithoutEvent(EventLogToPoco, LoginDTO);
                    GenericBillDAL.Commit();
                    // Mails the failure with the analysis name kept in CostingName; that name is
                    // set only after the analysis loads, so an earlier failure mails whatever
                    // CostingName held before.
                    CommonFunction.GenerateMail(ProductCostPostDTO.LoginDTO, "Cost Posting NOT completed due to errors. Name " + CostingName, (int)Triggers.CostPostingDone, ex, "", "", "");
                }



                // Rethrows after logging and reporting, so the caller still sees the failure.
                throw ex;
            }
            finally
            {

                fillEventLogDTO = null;
                CommonFunctionEvent = null;
                GenericBillDAL = null;
                IBOMBLL = null;
                AutoNumberDTO = null;

                CommonFunction = null;
                // Releases the mutex taken before the costing steps; the references above are
                // cleared first, and the release runs on every exit path from the try block.
                _sessionMutex.ReleaseMutex();
            }
        }
    }
}
