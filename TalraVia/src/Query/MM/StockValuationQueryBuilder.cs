/*
 * Builds SQL Server statements for weighted-average stock valuation. The averages come from
 * material documents (TMMHEAD/TMMDETAIL) and the stock ledger (TSTOCKLEDGER), and the results are
 * written back to ledger rows, document detail rows and stock positions. Each constant holds
 * placeholders such as :ouid, ':fromdate', ':todate' and :replacefields, which the caller must
 * replace as text before running; the quoted date placeholders cannot be bound parameters. The
 * costed-transaction statements run as a sequence on one session: step 1 fills
 * #stocktmpavgduringtransaction, step 2 fills #stocktmpavgduringtransaction2 from it, step 3
 * writes the ledger, and the two DROP statements remove both tables. Every average here signs
 * values and quantities by STOCKPOSTTYPE (0 adds, any other value subtracts), divides by 1 when
 * the net quantity is zero, and rounds to four decimals.
 */
namespace TalraVia.Query.MM
{
    /// <summary>
    /// Holds only string constants and has no state or methods, so the caller decides the order in
    /// which the statements run and supplies every placeholder value. A placeholder left unreplaced
    /// reaches the server as literal text, which either fails to parse or compares against the
    /// placeholder string itself.
    /// </summary>
    public class StockValuationQueryBuilder
    {
        
        #region For Direct State Valuation

        /// <summary>
        /// Copies ITEMNETCOST into ITEMPOSTEDCOST. The WHERE clause limits the join to detail rows
        /// of documents in the organisation unit and date range whose transaction class has
        /// STOCKVALUEAFFECTING 0. :replacefields sits between two AND conditions, so it must be
        /// replaced with an empty string or with a predicate that begins with AND. The BETWEEN
        /// range is inclusive at both ends, so documents dated exactly on ':fromdate' or ':todate'
        /// are included.
        /// </summary>
        public const string UPDATE_STOCK_VALUATION_SQL_QUERY1 = @"update     
	    Tmmdetail     
          set     
             itempostedcost = itemnetcost         
          from    
	    tmmdetail a ,tmmhead b , mbiztransactiontype c, mbiztransactionclass d       
          where    
              a.DOCUMENTID = b.DOCUMENTID     
        and   b.BIZTRANSACTIONTYPEID  = c.BIZTRANSACTIONTYPEID    
        and   c.BIZTRANSACTIONCLASSID =  d.BIZTRANSACTIONCLASSID 	    
	    and   d.STOCKVALUEAFFECTING = 0     
	    and   b.ouid =:ouid
              :replacefields    
        and   b.documentDate between ':fromdate' and ':todate' 
";

        /// <summary>
        /// Weighted average from posted item cost times signed good quantity, grouped by item and
        /// SKU. A zero net quantity divides by 1, as in the stock ledger queries.
        /// :replacefields occurs in both the inner and the outer WHERE.
        /// </summary>
        public const string UPDATE_STOCK_VALUATION_SQL_QUERY2 = @"update    
	    tmmdetail    
         set   
     	tmmdetail.itempostedcost =    cost.WtavgCost     
         From   
	    tmmdetail a , (   
         Select   
 	       a.itemid,a.Skuid,   
        round (SUM(A.ItemPostedCOST *     
	       case when d.STOCKPOSTTYPE=0 then A.GOODQuanTitY     
                    else  A.GOODQuanTitY*-1  end) /     
        case when     
		SUM( case when d.STOCKPOSTTYPE=0 then A.GOODQuanTitY  else  A.GOODQuanTitY*-1  end ) =0 then 1 else     
		SUM( case when d.STOCKPOSTTYPE=0 then A.GOODQuanTitY  else  A.GOODQuanTitY*-1  end ) end ,4 ) WtavgCost      
         from    
	        Tmmdetail a, tmmhead b , mbiztransactiontype c, mbiztransactionclass d      
         where    
            a.DOCUMENTID = b.DOCUMENTID    
            and b.BIZTRANSACTIONTYPEID  = c.BIZTRANSACTIONTYPEID     
            and c.BIZTRANSACTIONCLASSID =  d.BIZTRANSACTIONCLASSID 	   
           and  a.goodquantity <> 0    
           and  b.ouid =:ouid  
         and c.STOCKPOSTTYPE in(0)
              :replacefields
           and (   
             (b.documentDate between ':fromdate' and ':todate' and   d.stockposttype in (0)  and  d.STOCKVALUEAFFECTING = 0 )   
              or 
             (b.documentDate < ':fromdate' and   d.stockposttype in (0,1) and  d.STOCKVALUEAFFECTING in (0,1))
       
          )    
        group by  
          	a.itemid,a.Skuid  ) Cost,  
            tmmhead b , mbiztransactiontype c, mbiztransactionclass d      
        where 
            a.documentid =b.documentid and
            b.documentDate between ':fromdate' and ':todate' and
            b.BIZTRANSACTIONTYPEID  = c.BIZTRANSACTIONTYPEID  and   
            c.BIZTRANSACTIONCLASSID =  d.BIZTRANSACTIONCLASSID and	      
        --     (   
        --     a.stockposttype in (1)  or    
        --    (a.stockposttype in (0)  and   d.STOCKVALUEAFFECTING = 1)   
        --     )     

           --Changed by Lead Reviewer
         (  
         a.stockposttype in (1)  or   
         d.STOCKVALUEAFFECTING = 1       
         ) 

              :replacefields
          and a.itemid=cost.itemid and    
            a.skuid=cost.skuid
";

        //Query to update posted cost to stockledger
        public const string UPDATE_STOCK_VALUATION_IN_STOCKLEDGER = @"update  TSTOCKLEDGER   
          set   
             postedcost=sub.ITEMPOSTEDCOST,   
             postedvalue=sub.ITEMPOSTEDCOST*sub.GOODQUANTITY    
          from 
         (select a.documentid, b.ItemId,b.SKUID ,b.ITEMPOSTEDCOST ,b.GOODQUANTITY,a.DocumentDate
              from   
           Tmmhead a, Tmmdetail b   
         where a.Documentid=b.documentid   
           and   a.ouid=:ouid
           and   a.DocumentDate>=':fromdate' and a.DocumentDate<=':todate'
              :replacefieldsstockLedger
            )sub   
          where 1=1   
        and TSTOCKLEDGER.OUID=:ouid
        and TSTOCKLEDGER.StockLedgerDate>=sub.documentDate
        and TSTOCKLEDGER.StockLedgerDate<=sub.documentDate
        and sub.itemid=TSTOCKLEDGER.ITEMID   
        and sub.SKUID=TSTOCKLEDGER.SKUID   
        and TSTOCKLEDGER.objectid=sub.DOCUMENTID
              :itemFields
        and TSTOCKLEDGER.OBJECTTYPEID=-1899997952 
";

        /// <summary>
        /// Computes a ledger-based average per item and SKU and writes it to in-period ledger rows
        /// of value-affecting classes, with POSTEDVALUE set to the average times GOODQUANTITY.
        /// Average example: a receipt with value 50 for 10 units (type 0) and an issue with value
        /// 20 for 4 units (type 1) give (50-20)/(10-4) = 5. With receipts and issues of 10 each the
        /// divisor becomes 1, so the average equals the leftover net value. The inner sample is
        /// opening rows before ':fromdate' plus in-period non-value-affecting receipts.
        /// </summary>
        public const string UPDATE_STOCK_VALUATION_SQL_QUERY_TO_STOKCLEDGER =
            @" update  
               TSTOCKLEDGER  
                set 
               TSTOCKLEDGER.POSTEDCOST =    cost.WtavgCost,  
               TSTOCKLEDGER.POSTEDVALUE =    cost.WtavgCost*  TSTOCKLEDGER.GOODQUANTITY 
                From 
                ( 
				Select 
                stkledger.itemid,stkledger.Skuid, 
             round (SUM( 
                case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE  
                         else  stkledger.POSTEDVALUE*-1  end) /  
             case when  
             SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.GOODQuanTitY  else  stkledger.GOODQuanTitY*-1  end  ) =0 then 1 else  
             SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.GOODQuanTitY  else  stkledger.GOODQuanTitY*-1  end  ) end ,4 ) WtavgCost   
              from  
                 TSTOCKLEDGER stkledger , mbiztransactiontype biztype, mbiztransactionclass bizclass   
              where  

                 stkledger.BIZTRANSACTIONTYPEID  = biztype.BIZTRANSACTIONTYPEID  and 
                 biztype.BIZTRANSACTIONCLASSID =  bizclass.BIZTRANSACTIONCLASSID      

                and stkledger.OUID =:ouid  
                   :replacefields 
                 and ( 


                  (stkledger.STOCKLEDGERDATE between ':fromdate' and ':todate' and   stkledger.stockposttype in (0) and   bizclass.STOCKVALUEAFFECTING = 0 ) 
                   or 
                  (stkledger.STOCKLEDGERDATE < ':fromdate' and  stkledger.stockposttype in (0,1) and   bizclass.STOCKVALUEAFFECTING in (0,1)) 
               )  
             group by 
                   stkledger.itemid,stkledger.Skuid   ) Cost,MBIZTRANSACTIONTYPE biztype,MBIZTRANSACTIONCLASS class 
               where 1=1  

                 
            and ( 
			 (TSTOCKLEDGER.ItemId in(:itemidwithoutskuids) and (TSTOCKLEDGER.SKUID =-1)) 
			  :otherrepalce
	         ) 	

                 and TSTOCKLEDGER.STOCKLEDGERDATE between ':fromdate' and ':todate'      
                 and TSTOCKLEDGER.itemid=cost.itemid    
                 and TSTOCKLEDGER.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID  
                 and biztype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID  
                 and TSTOCKLEDGER.ouid=:ouid  
                 and class.STOCKVALUEAFFECTING=1 
                 and  TSTOCKLEDGER.skuid=cost.skuid 
";

        /// <summary>
        /// Removes product cost rows whose cost analysis has COSTINGTYPE 3. It must run before
        /// DELETE_TEMP_STOCK_VALUATION_COST_ANLYSIS: this statement finds its rows through
        /// MCOSTANALYSIS, so if those analyses were deleted first, the subquery would return no ids
        /// and the MPRODUCTCOST rows would stay.
        /// </summary>
        public const string DELETE_TEMP_STOCK_VALUATION_PRODUCT_COST = @"delete from  MPRODUCTCOST where COSTANALYSISID in(select COSTANALYSISID from MCOSTANALYSIS where COSTINGTYPE=3)
";
        /// <summary>
        /// Deletes every cost analysis with COSTINGTYPE 3 regardless of organisation unit or
        /// period. Run it after the MPRODUCTCOST delete, which depends on these rows to find its
        /// own.
        /// </summary>
        public const string DELETE_TEMP_STOCK_VALUATION_COST_ANLYSIS = @"delete  from MCOSTANALYSIS where COSTINGTYPE=3
";


        /// <summary>
        /// Sets POSTEDCOST to the product cost TOTALCOST for in-period ledger rows of
        /// value-affecting classes whose item has ISMAKEORBUY 0, and sets POSTEDVALUE to TOTALCOST
        /// times GOODQUANTITY. The product cost rows must have Type 0, FROMDATE on or after
        /// ':fromdate' and TODATE exactly ':todate', so a cost row ending on any other date is not
        /// picked up. The rows are matched on item and SKU, and :replacefields must be empty or
        /// begin with AND.
        /// </summary>
        public const string UPDATE_STOCK_VALUATION_SQL_QUERY_TO_STOKCLEDGER_FOR_MAKE_ITEM = @" UPDATE TSTOCKLEDGER  
            SET    POSTEDCOST = prodcost.TOTALCOST,  
                   POSTEDVALUE = prodcost.TOTALCOST * ( TSTOCKLEDGER.GOODQUANTITY )  
            FROM   (SELECT Itemid,  
                           Skuid,  
                           COSTANALYSISID,  
                           TOTALCOST,  
                           FROMDATE,  
                           TODATE  
                    FROM   MPRODUCTCOST  
                    WHERE  1 = 1  
                           AND OUID = :ouid  
                           AND Type = 0  
                           AND FROMDATE >= ':fromdate'  
                           AND TODATE = ':todate')prodcost,  
                   MBIZTRANSACTIONTYPE biztype,  
                   MBIZTRANSACTIONCLASS class,  
                   MITEM item  
            WHERE  TSTOCKLEDGER.STOCKLEDGERDATE >= ':fromdate'  
                   AND TSTOCKLEDGER.STOCKLEDGERDATE <= ':todate'  
                   AND prodcost.ITEMID = TSTOCKLEDGER.ITEMID  
                   AND prodcost.SKUID = TSTOCKLEDGER.SKUID  
                   AND TSTOCKLEDGER.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID  
                   AND biztype.BIZTRANSACTIONCLASSID = class.BIZTRANSACTIONCLASSID  
                   AND item.ITEMID = TSTOCKLEDGER.ITEMID  
                   AND item.ISMAKEORBUY = 0--Make  
                   AND  TSTOCKLEDGER.OUID= :ouid   
                   :replacefields
                   AND class.STOCKVALUEAFFECTING = 1
";

        /// <summary>
        /// The divisor's sign and the value's sign both follow the ledger row's STOCKPOSTTYPE. The
        /// outer filter uses :externalreplace, not :replacefields.
        /// </summary>
        public const string UPDATE_STOCK_VALUATION_SQL_QUERY_TO_MMDETAIL = @" update  
        tmmdetail  
         set 
        tmmdetail.itempostedcost =    cost.WtavgCost  
         From 
        tmmdetail a , ( 
         Select 
           stkledger.itemid,stkledger.Skuid, 
        
        round (SUM(
           case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE 
                    else  stkledger.POSTEDVALUE*-1  end) / 

        case when  
        SUM(  case when stkledger.STOCKPOSTTYPE=0 then stkledger.GOODQuanTitY  else  stkledger.GOODQuanTitY*-1  end  ) =0 then 1 else  
        SUM( case when stkledger.STOCKPOSTTYPE=0 then stkledger.GOODQuanTitY  else  stkledger.GOODQuanTitY*-1  end ) end ,4 ) WtavgCost   
         from  
            TSTOCKLEDGER stkledger, mbiztransactiontype c, mbiztransactionclass d   
         where 1=1 
            and stkledger.BIZTRANSACTIONTYPEID  = c.BIZTRANSACTIONTYPEID   
            and c.BIZTRANSACTIONCLASSID =  d.BIZTRANSACTIONCLASSID 	 
           and  stkledger.goodquantity <> 0  
           and  stkledger.ouid =:ouid  
         and c.STOCKPOSTTYPE in(0) 
              :replacefields
           and ( 
             (stkledger.STOCKLEDGERDATE between ':fromdate' and ':todate' and   d.stockposttype in (0)  and  d.STOCKVALUEAFFECTING = 0 ) 
              or 
             (stkledger.STOCKLEDGERDATE < ':fromdate' and   d.stockposttype in (0,1) and  d.STOCKVALUEAFFECTING in (0,1)) 

          )  
        group by
          	stkledger.itemid,stkledger.Skuid  ) Cost,
            tmmhead b , mbiztransactiontype c, mbiztransactionclass d    
        where 
            a.documentid =b.documentid and 
            b.documentDate between ':fromdate' and ':todate' and 
            b.BIZTRANSACTIONTYPEID  = c.BIZTRANSACTIONTYPEID  and 
            c.BIZTRANSACTIONCLASSID =  d.BIZTRANSACTIONCLASSID and	             
         (
         a.stockposttype in (1)  or 
         d.STOCKVALUEAFFECTING = 1
         ) 

              :externalreplace
           and b.Ouid =:ouid
          and a.itemid=cost.itemid and  
            a.skuid=cost.skuid
";



        #endregion

        #region For  Stock Value Posting States

        /// <summary>
        /// Step 1 of the monthly costed-transaction posting groups ledger rows by item, SKU and
        /// store key into #stocktmpavgduringtransaction, with AvgCost and a group-currency
        /// AvgCostGC that scales POSTEDVALUE by GCCURRENCYCONVERSION. When :isstorewisevaluation is
        /// 0, the store key is the ledger STOREID, giving one average per store. Any other value
        /// gives -1 and one average per item and SKU. Only items with STOCKVALUATIONTYPE 0 or 3 are
        /// included. The sample is all type 0/1 rows before ':fromdate' plus in-period receipts of
        /// non-value-affecting classes other than -1799999914 and -1799999909.
        /// </summary>
        public const string UPDATE_TSTOCKLEDGER_FOR_THE_MONTH_FOR_COSTED_TRANSACTION_1 = @"Select
                 stkledger.itemid,stkledger.Skuid,case when :isstorewisevaluation=0 then stkledger.storeid else -1 end as StoreId,
              round (SUM(
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE
                          else  stkledger.POSTEDVALUE*-1  end) /
              case when
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 1 else
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) end ,4 ) AvgCost, 

              round (SUM(
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE*stkledger.GCCURRENCYCONVERSION
                          else  stkledger.POSTEDVALUE*stkledger.GCCURRENCYCONVERSION*-1  end) /
              case when
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 1 else
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) end ,4 ) AvgCostGC  



              into #stocktmpavgduringtransaction 
               from
                  TSTOCKLEDGER stkledger , mbiztransactiontype biztype, mbiztransactionclass bizclass,mitem item
               where
                  stkledger.BIZTRANSACTIONTYPEID  = biztype.BIZTRANSACTIONTYPEID
               and stkledger.ITEMID=item.ITEMID
	           and item.STOCKVALUATIONTYPE in(0,3)
                 and  biztype.BIZTRANSACTIONCLASSID =  bizclass.BIZTRANSACTIONCLASSID  
                 :replacefields 
                 and stkledger.OUID =:ouid            
              
                and   (      

                          (stkledger.STOCKLEDGERDATE between ':fromdate' and ':todate' and
                              (             
                                 (stkledger.stockposttype in (0)  and   bizclass.STOCKVALUEAFFECTING = 0) and  ( bizclass.BIZTRANSACTIONCLASSID not in(  -1799999914,-1799999909))
                              )
                          )
                        or
                         (stkledger.STOCKLEDGERDATE < ':fromdate' and  stkledger.stockposttype in (0,1) and bizclass.STOCKVALUEAFFECTING in (0,1))
                    )

              group by
                   stkledger.itemid,stkledger.Skuid,case when :isstorewisevaluation=0 then stkledger.storeid else -1 end
             --Changed by Dev Member on 13 Dec 2015 as per suggestion given by Lead Reviewer..Since having will have avgcost<>0
              having  
              round (SUM(
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE
                          else  stkledger.POSTEDVALUE*-1  end) /
              case when
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 1 else
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) end ,4 ) <>0
";


        /// <summary>
        /// Step 2 reads step 1's temp table and stores, for each ledger row to revalue, its
        /// STOCKLEDGERID and the matching averages in #stocktmpavgduringtransaction2. It picks
        /// in-period rows of value-affecting classes, outgoing (type 1) rows of class -1399999911,
        /// and rows of classes -1399999943, -1399999942 and -1399999941. With :isstorewisevaluation
        /// 0, the store CASE requires sub.storeid to equal the row's store. Otherwise it compares
        /// sub.storeid (-1) with itself, so every store matches.
        /// </summary>
        public const string UPDATE_TSTOCKLEDGER_FOR_THE_MONTH_FOR_COSTED_TRANSACTION_2 =
            @"select 
            tstockledger.STOCKLEDGERid,sub.avgcost,sub.avgcostGC  into #stocktmpavgduringtransaction2
         from  
           TSTOCKLEDGER ,
           #stocktmpavgduringtransaction sub,     
            MBIZTRANSACTIONTYPE biztype,MBIZTRANSACTIONCLASS bizclass
           where 1=1
             and sub.itemid=TSTOCKLEDGER.itemid
             and sub.Skuid  =TSTOCKLEDGER.Skuid
             and sub.storeid=case when :isstorewisevaluation=0 then TSTOCKLEDGER.storeid else sub.storeid end
             and  TSTOCKLEDGER.OUID=:ouid
             and TSTOCKLEDGER.stockledgerdate between ':fromdate' and ':todate'
             and biztype.BIZTRANSACTIONCLASSID=bizclass.BIZTRANSACTIONCLASSID
             and TSTOCKLEDGER.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID
             and (
                 bizclass.STOCKVALUEAFFECTING in (1)  
                     or 
                 (bizclass.BIZTRANSACTIONCLASSID=-1399999911 and TSTOCKLEDGER.STOCKPOSTTYPE = 1) 
                     or 
                  (bizclass.BIZTRANSACTIONCLASSID  IN (-1399999943,-1399999942,-1399999941))
          )
";

        /// <summary>
        /// Recomputes MATERIALCOST from the new average, PROCESSCOST, CHARGESCOST and REVENUE. Inside
        /// one UPDATE statement every right-hand side reads the row as it was before the update, so
        /// MATERIALCOST is built from sub.AvgCost, not from the old POSTEDCOST. The lines that
        /// assign PROCESSCOST, CHARGESCOST and REVENUE to themselves change nothing. Rows are
        /// changed only when AvgCost is positive and AvgCost times ACTUALQUANTITY is at most
        /// 99999999999999.9999, so negative averages and values beyond that limit leave the ledger
        /// row as it was.
        /// </summary>
        public const string UPDATE_TSTOCKLEDGER_FOR_THE_MONTH_FOR_COSTED_TRANSACTION_3 = @" update 
         TSTOCKLEDGER 
        set TSTOCKLEDGER.POSTEDCOST=sub.AvgCost, 
            TSTOCKLEDGER.POSTEDVALUE=sub.AvgCost*TSTOCKLEDGER.ACTUALQUANTITY 

            ,TSTOCKLEDGER.MATERIALCOST=(sub.AvgCost-TSTOCKLEDGER.PROCESSCOST-TSTOCKLEDGER.CHARGESCOST+TSTOCKLEDGER.REVENUE), 
            TSTOCKLEDGER.PROCESSCOST=TSTOCKLEDGER.PROCESSCOST, 
            TSTOCKLEDGER.CHARGESCOST=TSTOCKLEDGER.CHARGESCOST, 
            TSTOCKLEDGER.REVENUE=TSTOCKLEDGER.REVENUE, 

            TSTOCKLEDGER.POSTEDCOSTGC=sub.AvgCostGC, 
            TSTOCKLEDGER.POSTEDVALUEGC=sub.AvgCostGC*TSTOCKLEDGER.ACTUALQUANTITY 

          from   
          TSTOCKLEDGER ,  #stocktmpavgduringtransaction2 sub 
        where  
          tstockledger.STOCKLEDGERID = sub.STOCKLEDGERID AND (sub.AvgCost>0 AND sub.AvgCost*TSTOCKLEDGER.ACTUALQUANTITY<=99999999999999.9999)
";



        /// <summary>
        /// Gives the receiving side of one document the cost already posted on its sending side.
        /// The subquery reads POSTEDCOST and POSTEDCOSTGC from the ledger rows of :documentid at
        /// the header's FROMSTOREID. The update writes them to that document's rows at TOSTOREID
        /// with the same item and SKU. Both sides require class -1799999913 and object type
        /// -1899997952. Because the source cost is read when the statement runs, the from-store
        /// rows need their final cost first. MATERIALCOST is rebuilt as the copied cost minus
        /// PROCESSCOST and CHARGESCOST plus REVENUE.
        /// </summary>
        public const string UPDATE_POSTED_COST_TO_TOSTOREID_FOR_STOCK_TRANSFER_TRANSACTION =
            @"UPDATE TSTOCKLEDGER
        SET    TSTOCKLEDGER.POSTEDCOST = SUB.AVGCOST,
               TSTOCKLEDGER.POSTEDVALUE = SUB.AVGCOST* TSTOCKLEDGER.ACTUALQUANTITY
               ,
               TSTOCKLEDGER.MATERIALCOST = (
               SUB.AVGCOST - TSTOCKLEDGER.PROCESSCOST -
               TSTOCKLEDGER.CHARGESCOST + TSTOCKLEDGER.REVENUE),
               TSTOCKLEDGER.PROCESSCOST = TSTOCKLEDGER.PROCESSCOST,
               TSTOCKLEDGER.CHARGESCOST = TSTOCKLEDGER.CHARGESCOST,
               TSTOCKLEDGER.REVENUE = TSTOCKLEDGER.REVENUE,
               TSTOCKLEDGER.POSTEDCOSTGC = SUB.AVGCOSTGC,
               TSTOCKLEDGER.POSTEDVALUEGC = SUB.AVGCOSTGC * TSTOCKLEDGER.ACTUALQUANTITY
        FROM   (SELECT A.ITEMID,
                       A.SKUID,
                       A.POSTEDCOST AS AVGCOST,
                       A.POSTEDCOSTGC AS AVGCOSTGC
                FROM   TSTOCKLEDGER A,
                       TMMHEAD B,
                       MBIZTRANSACTIONTYPE C
                WHERE A.OBJECTID = B.DOCUMENTID
                       AND A.OBJECTTYPEID = -1899997952--MMHead Entity
                       AND A.BIZTRANSACTIONTYPEID = C.BIZTRANSACTIONTYPEID
                       AND C.BIZTRANSACTIONCLASSID = -1799999913--Stock Transfer
                       AND A.STOREID = B.FROMSTOREID
                       AND B.DOCUMENTID = :documentid) SUB,
               MBIZTRANSACTIONTYPE BIZTYPE,
               TMMHEAD HEAD
        WHERE  1 = 1
               AND TSTOCKLEDGER.OBJECTID = HEAD.DOCUMENTID
               AND TSTOCKLEDGER.OBJECTTYPEID = -1899997952--MMHead Entity
               AND HEAD.DOCUMENTID = :documentid
               AND TSTOCKLEDGER.BIZTRANSACTIONTYPEID = BIZTYPE.BIZTRANSACTIONTYPEID
               AND BIZTYPE.BIZTRANSACTIONCLASSID = -1799999913--Stock Transfer
               AND TSTOCKLEDGER.STOREID = HEAD.TOSTOREID
               AND TSTOCKLEDGER.ITEMID = SUB.ITEMID
               AND TSTOCKLEDGER.SKUID = SUB.SKUID
";

        /// <summary>
        /// Copies ledger costs back into document detail rows. Ledger rows are matched by OBJECTID
        /// to DOCUMENTID and OBJECTDETAILID to DOCUMENTDETAILID, limited to value-affecting
        /// classes, object type -1899997952, detail type -1899997854 and the date range.
        /// ITEMCOSTVALUE is recomputed from the detail row's own ACTUALQUANTITY. ITEMBASICVALUEGC
        /// receives the per-unit POSTEDCOSTGC, and ITEMCOSTVALUEGC receives the ledger
        /// POSTEDVALUEGC unchanged. Detail rows with no matching ledger row keep their values.
        /// :replacefields must be empty or begin with AND.
        /// </summary>
        public const string UPDATE_TMMDETAIL_AFTER_PRODUCT_COST_POSTING_FROM_TSTOCKLEDGER =
            @"UPDATE TMMDETAIL   
              SET    ITEMPOSTEDCOST = stkledger.POSTEDCOST,   
                     ITEMCOSTVALUE = stkledger.POSTEDCOST * TMMDETAIL.ACTUALQUANTITY   
                     ,MATERIALCOST=stkledger.MATERIALCOST, PROCESSCOST=stkledger.PROCESSCOST,CHARGESCOST=stkledger.CHARGESCOST, REVENUE=stkledger.REVENUE,     

                    ITEMBASICVALUEGC =  stkledger.POSTEDCOSTGC,     
                    ITEMCOSTVALUEGC =   stkledger.POSTEDVALUEGC     

              FROM   (SELECT   
                      POSTEDCOST, OBJECTID, OBJECTDETAILID,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE,POSTEDCOSTGC,POSTEDVALUEGC   
                      FROM     
                        TSTOCKLEDGER stkledger,   
                        MBIZTRANSACTIONTYPE biztype,   
                        MBIZTRANSACTIONCLASS class    
                      WHERE  1 = 1   
                       and  stkledger.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID   
                              AND biztype.BIZTRANSACTIONCLASSID = class.BIZTRANSACTIONCLASSID   
                          AND class.STOCKVALUEAFFECTING = 1   
                             AND OBJECTTypeID = -1899997952
                             AND OBJECTDETAILTYPEID = -1899997854 
                             AND stkledger.OUID = :ouid   
                             AND stkledger.STOCKLEDGERDATE >= ':fromdate'   
                             AND stkledger.STOCKLEDGERDATE <= ':todate'   
                             :replacefields  
                         )stkledger   
              WHERE  1 = 1   

                     AND stkledger.OBJECTID = TMMDETAIL.DOCUMENTID   
                     AND stkledger.OBJECTDETAILID = TMMDETAIL.DOCUMENTDETAILID
";

        /// <summary>
        /// Perpetual step 1 builds the same temp table and averages as the monthly step 1, with no
        /// item valuation-type filter. In-period receipts count if their class is
        /// non-value-affecting or is -1799999913, except classes -1399999943, -1399999942,
        /// -1399999941, -1799999914, -1799999909 and -1399999911. The second branch takes type 0/1
        /// rows of value-affecting flag 0 or 1 dated before ':todate', not ':fromdate', so earlier
        /// rows inside the period also count. Because the branches are joined by OR, a row meeting
        /// both still counts once.
        /// </summary>
        public const string UPDATE_TSTOCKLEDGER_FOR_THE_MONTH_FOR_COSTED_TRANSACTION_PERPETUAL_1 =
            @"Select 
                 stkledger.itemid,stkledger.Skuid, case when :isstorewisevaluation=0 then stkledger.storeid else -1 end as StoreId,
              round (SUM( 
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE 
                          else  stkledger.POSTEDVALUE*-1  end) / 
              case when 
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 1 else 
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) end ,4 ) AvgCost,  

              round (SUM( 
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE*stkledger.GCCURRENCYCONVERSION 
                          else  stkledger.POSTEDVALUE*stkledger.GCCURRENCYCONVERSION*-1  end) / 
              case when 
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 1 else 
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) end ,4 ) AvgCostGC  



              into #stocktmpavgduringtransaction  
               from 
                  TSTOCKLEDGER stkledger , mbiztransactiontype biztype, mbiztransactionclass bizclass 
               where 
                  stkledger.BIZTRANSACTIONTYPEID  = biztype.BIZTRANSACTIONTYPEID 
                 and  biztype.BIZTRANSACTIONCLASSID =  bizclass.BIZTRANSACTIONCLASSID   
                 :replacefields 
                 and stkledger.OUID =:ouid  
               -- and   ( 

              --            ( 
              --             stkledger.OBJECTTYPEID=-1899997952 and stkledger.OBJECTID<:documentid AND stkledger.STOCKLEDGERDATE between ':fromdate' and ':todate' 
              --            ) 
               --         or 
               --          (stkledger.STOCKLEDGERDATE < ':fromdate' and  stkledger.stockposttype in (0,1) and bizclass.STOCKVALUEAFFECTING in (0,1)) 
               --     ) 

                      and   ( 

                               (     
                                      (                      
		                              (
					                             (
						                               (stkledger.stockposttype in (0)  and   bizclass.STOCKVALUEAFFECTING = 0)
						                             or(bizclass.BIZTRANSACTIONCLASSID =-1799999913 and  stkledger.stockposttype in (0))--stock transfer class with IN stock
					                             )
			                                     and  (bizclass.BIZTRANSACTIONCLASSID not IN (-1399999943,-1399999942,-1399999941))---Except SubConMIN,SubMinIns,SubConIns
		                                )
                                                and  ( bizclass.BIZTRANSACTIONCLASSID not in(  -1799999914,-1799999909,-1399999911))  --Qty Adj ,Value Adjustment,Production 
                                        ) 
                                   AND stkledger.STOCKLEDGERDATE between ':fromdate'   and ':todate' 
                               )
                        or 
                             (stkledger.STOCKLEDGERDATE < ':todate' and  stkledger.stockposttype in (0,1) and bizclass.STOCKVALUEAFFECTING in (0,1)) 
                          )

              group by 
                   stkledger.itemid,stkledger.Skuid,case when :isstorewisevaluation=0 then stkledger.storeid else -1 end
                    --Changed by Dev Member on 13 Dec 2015 as per suggestion given by Lead Reviewer..Since having will have avgcost<>0
            having   
              round (SUM( 
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE 
                          else  stkledger.POSTEDVALUE*-1  end) / 
              case when 
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 1 else 
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) end ,4 ) <>0
";


        /// <summary>
        /// Perpetual step 2 uses the same row choice and store matching as the monthly step 2. It
        /// also requires OBJECTTYPEID -1899997952 and OBJECTID equal to :documentid, so only the
        /// ledger rows of one document are revalued, while the averages in the step 1 temp table
        /// cover all items and SKUs in the sample. Example: with store-wise valuation off, a
        /// document's row at any store for item 7 and SKU -1 takes the single item-7 average.
        /// </summary>
        public const string UPDATE_TSTOCKLEDGER_FOR_THE_MONTH_FOR_COSTED_TRANSACTION_PERPETUAL_2 =
            @"select  
            tstockledger.STOCKLEDGERid,sub.avgcost,sub.avgcostGC  into #stocktmpavgduringtransaction2 
         from   
           TSTOCKLEDGER , 
           #stocktmpavgduringtransaction sub,      
            MBIZTRANSACTIONTYPE biztype,MBIZTRANSACTIONCLASS bizclass 
           where 1=1 
             and sub.itemid=TSTOCKLEDGER.itemid 
             and sub.Skuid  =TSTOCKLEDGER.Skuid 
             and sub.storeid =case when :isstorewisevaluation=0 then  TSTOCKLEDGER.STOREID else sub.storeid end
             and  TSTOCKLEDGER.OUID=:ouid 
             and TSTOCKLEDGER.stockledgerdate between ':fromdate' and ':todate' 
             and biztype.BIZTRANSACTIONCLASSID=bizclass.BIZTRANSACTIONCLASSID 
             and TSTOCKLEDGER.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID 
             and TSTOCKLEDGER.OBJECTTYPEID=-1899997952 and TSTOCKLEDGER.OBJECTID=:documentid 
             and ( 
                 bizclass.STOCKVALUEAFFECTING in (1)  
                     or  
                 (bizclass.BIZTRANSACTIONCLASSID=-1399999911 and TSTOCKLEDGER.STOCKPOSTTYPE = 1)  
                     or  
                  (bizclass.BIZTRANSACTIONCLASSID  IN (-1399999943,-1399999942,-1399999941))  --Inluded SubConMIN,SubMinIns,SubConIns  Since this classes are costaffecting but even tough we want materail cost to update  
          )
";

        /// <summary>
        /// Same column assignments as the monthly step 3, with MATERIALCOST built from the new
        /// average in the same way. It has no positive-cost or value-limit guard, so every row picked by the
        /// perpetual step 2 is overwritten, including rows with a negative average.
        /// </summary>
        public const string UPDATE_TSTOCKLEDGER_FOR_THE_MONTH_FOR_COSTED_TRANSACTION_PERPETUAL_3 =
            @" update 
         TSTOCKLEDGER 
        set TSTOCKLEDGER.POSTEDCOST=sub.AvgCost, 
            TSTOCKLEDGER.POSTEDVALUE=sub.AvgCost*TSTOCKLEDGER.ACTUALQUANTITY 

            ,TSTOCKLEDGER.MATERIALCOST=(sub.AvgCost-TSTOCKLEDGER.PROCESSCOST-TSTOCKLEDGER.CHARGESCOST+TSTOCKLEDGER.REVENUE), 
            TSTOCKLEDGER.PROCESSCOST=TSTOCKLEDGER.PROCESSCOST, 
            TSTOCKLEDGER.CHARGESCOST=TSTOCKLEDGER.CHARGESCOST, 
            TSTOCKLEDGER.REVENUE=TSTOCKLEDGER.REVENUE, 

            TSTOCKLEDGER.POSTEDCOSTGC=sub.AvgCostGC, 
            TSTOCKLEDGER.POSTEDVALUEGC=sub.AvgCostGC*TSTOCKLEDGER.ACTUALQUANTITY 

          from   
          TSTOCKLEDGER ,  #stocktmpavgduringtransaction2 sub 
        where  
          tstockledger.STOCKLEDGERID = sub.STOCKLEDGERID
";

        /// <summary>
        /// Removes step 1's temp table after step 3 has run. Both the monthly and perpetual step 1
        /// create this table with SELECT INTO, which fails if the table still exists in the
        /// session.
        /// </summary>
        public const string DROP_TEMP_TABLE_FOR_STOCKVALUATION_1 =
            @"DROP TABLE #stocktmpavgduringtransaction ";

        /// <summary>
        /// Removes step 2's temp table. Both step 2 statements create it with SELECT INTO, so it
        /// must be dropped before either runs again on the same session.
        /// </summary>
        public const string DROP_TEMP_TABLE_FOR_STOCKVALUATION_2 =
            @"DROP TABLE #stocktmpavgduringtransaction2";

        #endregion

        #region General Query

        /// <summary>
        /// Returns one count of transaction types with STOCKPOSTTYPE 0 in the given organisation
        /// unit and period. It counts only types whose class has a month lock set (MONTHLOCKID not
        /// -1) that matches a TDAYLOCK row with CLOSEMONTHDATE equal to ':todate'. A result of 0
        /// means no such lock was found for that date.
        /// </summary>
        public const string GET_MONTH_LOCK = @"SELECT Count(a.BIZTRANSACTIONTYPEID)
        FROM   MBIZTRANSACTIONTYPE a,
               MLOCKSETTING b,
               TDAYLOCK lock
        WHERE  a.BIZTRANSACTIONCLASSID = b.BIZTRANSACTIONCLASSID
               AND a.OUID = b.OUID
               and a.OUID=lock.OUID
               and a.PERIODID=lock.PERIODID
               AND ( b.MONTHLOCKID <> -1 )
               AND b.MONTHLOCKID = lock.LOCKID
               AND ( lock.CLOSEMONTHDATE = ':todate' )
               AND a.STOCKPOSTTYPE = 0
               AND a.OUID = :ouid
               AND a.PERIODID = :periodid 
";


        /// <summary>
        /// Works like GET_MONTH_LOCK but uses the day lock: LOCKID instead of MONTHLOCKID, and the
        /// lock's CLOSEDATE compared with ':todate'. It returns a single count, where zero means no
        /// matching day lock.
        /// </summary>
        public const string GET_DAY_LOCK = @"SELECT Count(a.BIZTRANSACTIONTYPEID) 
     FROM   MBIZTRANSACTIONTYPE a, 
            MLOCKSETTING b, 
            TDAYLOCK lock 
     WHERE  a.BIZTRANSACTIONCLASSID = b.BIZTRANSACTIONCLASSID 
            AND a.OUID = b.OUID 
            and a.OUID=lock.OUID 
            and a.PERIODID=lock.PERIODID 
            AND ( b.LOCKID <> -1 ) 
            AND b.LOCKID = lock.LOCKID 
            AND ( lock.CLOSEDATE = ':todate' ) 
            AND a.STOCKPOSTTYPE = 0 
            AND a.OUID = :ouid 
            AND a.PERIODID = :periodid
";

        #endregion

        #region Query For Stock Valuation After Stock Taking
        /// <summary>
        /// Sets AVERAGECOST to the POSTEDCOST of document :documentid's ledger rows, and
        /// AVERAGEVALUE to the position QUANTITY times that cost, for positions with the same
        /// organisation unit, item and SKU. With :isstorewisevaluation 0 the stores must also
        /// match. Example: a ledger row at store 5 with cost 12, and positions at stores 5 and 7
        /// holding 3 and 4 units. Store-wise, only store 5 changes, to value 36. Otherwise both
        /// take cost 12, with values 36 and 48.
        /// </summary>
        public const string UPDATE_POSTED_COST_TO_TSTOCKPOSITION = @"UPDATE TSTOCKPOSITION
                SET    AVERAGECOST = TSTOCKLEDGER.POSTEDCOST,
                       AVERAGEVALUE= TSTOCKPOSITION.QUANTITY* TSTOCKLEDGER.POSTEDCOST
                FROM   TSTOCKLEDGER
                WHERE  1 = 1
                       AND TSTOCKLEDGER.OUID = TSTOCKPOSITION.OUID
                       AND TSTOCKLEDGER.ITEMID = TSTOCKPOSITION.ITEMID
                       AND TSTOCKLEDGER.SKUID = TSTOCKPOSITION.SKUID 
                       AND TSTOCKLEDGER.STOREID = CASE
                                                    WHEN :isstorewisevaluation = 0 THEN TSTOCKPOSITION.STOREID
                                                    ELSE TSTOCKLEDGER.STOREID
                                                  END    
                       AND TSTOCKLEDGER.OBJECTTYPEID = -1899997952
                       AND TSTOCKLEDGER.OBJECTID = :documentid";

        #endregion
    }
}
