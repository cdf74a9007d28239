/*
 * Holds the query texts for lot stock: finding lots and their detail rows, building lot pick lists
 * with running stock, splitting a requested quantity across lots first-in-first-out, finding the
 * last document that marked a lot, and keeping per-lot add-on info. Stock is netted the same way
 * throughout: TLOTDETAIL rows with STOCKPOSTTYPE 0 add GOODQUANTITY, rows with 1 subtract it, and
 * MARKEDGOODQUANTITY is then taken off. Many texts end in an open WHERE and are prefixes the
 * caller extends. Multi-part texts share # temp tables, which SQL Server scopes to one session, so
 * their parts must run in order on one connection.
 */
namespace TalraVia.Query.MM
{
    public class LotQueryBuilder
    {
        public LotQueryBuilder()
        {
        }
        /// <summary>
        /// Object query over mapped entities, using property paths such as lot.Item.Id rather than
        /// columns; a lot must match item, SKU, process, lot type and lot number all at once.
        /// </summary>
        public const string GET_LOT = @"Select   
                lot
            from 
                Lot lot
            where 
                1=1 
                and lot.Item.Id = :itemid 
                and lot.SKU.Id = :skuid  
                and lot.Process.Id = :processid  
                and lot.LotType.Id = :lottypeid  
                and lot.LotNumber = ':lotnumber'   
";
        /// <summary>
        /// Detail rows of one object within one transaction header; the next constant drops the
        /// ObjectId filter and so returns every detail row under the header.
        /// </summary>
        public const string GET_LOTDETAILS = @"Select 
                lotdetail 
                from 
                LotDetail lotdetail 
                where 
                lotdetail.BizTransactionType.Id = :biztransactiontypeid and lotdetail.ObjectHeaderId = :objectheaderid and lotdetail.ObjectId = :objectid 
";
        
        public const string GET_LOTDETAILS_BASED_ON_BIZTRANSACTIONTYPEID_OBJECTHEADERID = @"Select 
                lotdetail 
                from 
                LotDetail lotdetail 
                where 
                lotdetail.BizTransactionType.Id = :biztransactiontypeid and lotdetail.ObjectHeaderId = :objectheaderid 
";

        /// <summary>
        /// Issue pick list limited to lots with Status 1, summing detail quantities per lot and
        /// pack. It mixes SUM with plain columns and stops at an open WHERE, so the caller must
        /// append its filters and a GROUP BY over the selected columns before it will run.
        /// </summary>
        public const string GET_LOTSELECTLIST_ISSUE = @"Select 
                    distinct lotdetail.Lot.Id as LotPicklistId ,  lotdetail.Lot.LotNumber as LotPicklistNumber, 
                    lotdetail.Pack.Id as LotPicklistPackId ,  lotdetail.Pack.Name as LotPicklistPackName, 
                    lot.LotDate as LotPicklistDate ,lot.LotExpiryDate as LotPicklistExpiryDate, 
                    sum(lotdetail.Quantity) as LotDetailPicklistQuantity  
                from 
                    Lot lot,LotDetail lotdetail 
                where 1=1 and 
                    lot.Id=lotdetail.Lot.Id and lot.Status=1  
";

        /// <summary>
        /// Pick list per lot and pack for one OUID, limited to post types 0 and 1. Example: a
        /// receipt of 100 (type 0), an issue of 30 (type 1) and 20 marked give GoodQuantity 70 and
        /// AvailableLotQuantity 50. The TLOTINFO columns pass through MAX(ISNULL(...,'')) so they
        /// can sit beside the sums, and a lot with no info row yields empty strings. A GROUP BY
        /// still has to be appended.
        /// </summary>
        public const string GET_LOTSELECTLIST_NEW = @"Select  
                a.LOTID as LotPicklistId ,a.LOTNUMBER as LotPicklistNumber,b.packid as LotPicklistPackId,a.skuid as SkuId,a.ITEMID as ItemId,a.MRPRATE as MRPRate,a.ITEMPOSTEDCOST as LotPostedCost,a.LOTDATE as LotPicklistDate,a.LOTEXPIRYDATE as LotPicklistExpiryDate,
                sum(case when B.stockposttype=0 then GoodQuantity else GoodQuantity * -1 end ) as GoodQuantity,
                Sum(Isnull(b.MARKEDGOODQUANTITY, 0))                           AS MarkedGoodQuantity,
                ( Isnull(Sum(CASE
                        WHEN b.stockposttype = 0 THEN b.goodquantity
                        WHEN b.stockposttype = 1 THEN (B.GOODQUANTITY) * -1
                        END), 0) - Sum(Isnull(b.MARKEDGOODQUANTITY, 0)) ) AS AvailableLotQuantity,

                 MAX(isnull(linfo.PRODUCTCODE,'')) as ProductCode,
                 MAX(isnull(linfo.DGSETSLNO,'')) as DGSETSLNO,
                 MAX(isnull(linfo.KRM,'')) as KRM ,
                 MAX(isnull(linfo.ENGINE,'')) as Engine,
                 MAX(isnull(linfo.ALTERNATER,'')) as Alternater,
                 MAX(isnull(linfo.CPNL,'')) as CPNL 
                from TLOT a
                    LEFT OUTER JOIN TLOTINFO linfo on (a.LotId=linfo.LotId)
                 , TLOTDETAIL b
                where
                a.lotid=b.lotid 
                and b.OUID =:ouid
                and b.STOCKPOSTTYPE in (0,1)  
";
        /// <summary>
        /// Same stock sums without the OUID and post-type filters. abs(...) * -1 makes a type 1 row
        /// subtract whatever sign it was stored with, so 30 and -30 both count as -30. Rows of any
        /// other post type give NULL in the CASE, which SUM skips.
        /// </summary>
        public const string GET_LOTSELECTLIST_NEW_FORLOADINGSHEET = @"SELECT  B.OUID as OUId,A.ITEMID as ItemId,A.SKUID as SkuId,B.PACKID as LotPicklistPackId,A.LOTNUMBER as LotPicklistNumber,
            A.LotId as LotPicklistId,SUM(CASE B.STOCKPOSTTYPE when 0 THEN B.GOODQUANTITY  
            WHEN 1 THEN abs(B.GOODQUANTITY) * -1 END)  AS GoodQuantity, 
            Sum(Isnull(b.MARKEDGOODQUANTITY, 0))                           AS MarkedGoodQuantity,
            ( Isnull(Sum(CASE
                    WHEN b.stockposttype = 0 THEN b.goodquantity
                    WHEN b.stockposttype = 1 THEN abs(B.GOODQUANTITY) * -1
                    END), 0) - Sum(Isnull(b.MARKEDGOODQUANTITY, 0)) ) AS AvailableLotQuantity
            FROM TLOT A , TLOTDETAIL B WHERE 
            1=1 AND A.LOTID=B.LOTID 
";

        /// <summary>
        /// Same as the loading-sheet text plus B.OTHERQUANTITY, which is not aggregated, so the
        /// GROUP BY the caller appends has to include it.
        /// </summary>
        public const string GET_LOTSELECTLIST_NEW_FORDELIVERYFEEDBACK = @"SELECT  B.OUID as OUId,A.ITEMID as ItemId,A.SKUID as SkuId,B.PACKID as LotPicklistPackId,A.LOTNUMBER as LotPicklistNumber,
            A.LotId as LotPicklistId,SUM(CASE B.STOCKPOSTTYPE when 0 THEN B.GOODQUANTITY  
            WHEN 1 THEN abs(B.GOODQUANTITY) * -1 END)  AS GoodQuantity,  
            B.OTHERQUANTITY as OtherQuantity,
            Sum(Isnull(b.MARKEDGOODQUANTITY, 0))                           AS MarkedGoodQuantity,
            ( Isnull(Sum(CASE
                    WHEN b.stockposttype = 0 THEN b.goodquantity
                    WHEN b.stockposttype = 1 THEN abs(B.GOODQUANTITY) * -1
                    END), 0) - Sum(Isnull(b.MARKEDGOODQUANTITY, 0)) ) AS AvailableLotQuantity
            FROM TLOT A , TLOTDETAIL B WHERE 
            1=1 AND A.LOTID=B.LOTID 
";

        /// <summary>
        /// Open prefix for detail rows; every condition comes from the caller.
        /// </summary>
        public const string GET_LOTDETAILS_STOCK = @"Select 
               lotdetail 
               from 
               LotDetail lotdetail 
               where 1=1  
";

        /// <summary>
        /// Highest LOTNUMBER for one OU, item and SKU; when no lot matches, MAX over no rows
        /// returns a single NULL rather than no row.
        /// </summary>
        public const string GET_LOT_MAXNUMBER = @"Select  
                    max(lot.LOTNUMBER) as LotNumber 
                from
                    TLOT lot 
                where      
                    1=1 
                    and lot.OUID =:ouid 
                    and lot.ItemId =:itemid            
                    and lot.SKUId =:skuid 
";
        /// <summary>
        /// Reads Prefix, MaxLot and LastNo from the table-valued function OpticalLot for the item
        /// passed as :itid.
        /// </summary>
        public const string GET_LOT_MAXNUMBER_FROM_FUNCTION = @"Select  
              a.prefix as Prefix, 
              a.maxlot as MaxLot,
              a.lastnumber as LastNo
              from OpticalLot (:itid) a 
";

        /// <summary>
        /// First of three parts that find the document behind a lot's marked quantity. It drops
        /// leftover #temp and #temp2, then copies the lot's detail rows for one OU into #temp,
        /// numbering them as SLNO by LotDetailId within each lot, item, SKU, pack and lot number
        /// group.
        /// </summary>
        public const string GET_LOT_DOCNO_PART1 = @"IF OBJECT_ID('TEMPDB.DBO.#temp', 'U') IS NOT NULL DROP TABLE #temp ;
            IF OBJECT_ID('TEMPDB.DBO.#temp2', 'U') IS NOT NULL DROP TABLE #temp2 ;
            SELECT
                row_number() over(partition by  a.LOTID, a.itemid, a.skuid, packid, a.LOTNUMBER order by a.LOTID, itemid, skuid, packid, a.LOTNUMBER, b.LotdetailId) SLNO,
                    a.LOTID AS LotPicklistId,
                    a.LOTNUMBER AS LotPicklistNumber,
                    b.packid AS LotPicklistPackId,
                    a.skuid AS SkuId,
                    a.ITEMID AS ItemId,
                    b.Lotdetailid                                                  as LotDetailId,    
                    b.OBJECTHEADERTYPEID,
                    b.OBJECTHEADERID,
                    (Isnull(b.MARKEDGOODQUANTITY, 0))                              AS MarkedGoodQuantity
                    into #temp      
            FROM   TLOT a,
                    TLOTDETAIL b
            WHERE  a.lotid = b.lotid
                    AND b.OUID = :ouid
                    and a.lotid=:lotid
                    order by a.LOTID, itemid, skuid, packid, a.LOTNUMBER, b.LotdetailId 
";
        /// <summary>
        /// Second part: adds a running total of MARKEDGOODQUANTITY up to each row's SLNO within its
        /// group and keeps only rows where that total is above zero. Example: marked 0, 5, 0 on
        /// SLNO 1 to 3 give totals 0, 5, 5, so SLNO 2 and 3 go into #temp2.
        /// </summary>
        public const string GET_LOT_DOCNO_PART2 = @"select 
            a.*,vv.CumMARKEDGOODQUANTITY
            into #temp2  
            from
            #temp a
            outer apply (select sum(MARKEDGOODQUANTITY) as CumMARKEDGOODQUANTITY from  #temp b 
            where a.itemid=b.itemid and a.skuid=b.skuid and a.LOTPICKLISTID=b.LOTPICKLISTID and a.LotPicklistNumber=b.LotPicklistNumber and a.LotPicklistPackId=b.LotPicklistPackId   and b.slno<=a.slno)vv
            where 1=1
            and  vv.CumMARKEDGOODQUANTITY>0 
            order by a.LOTPICKLISTID,a.itemid,a.skuid,a.LotPicklistNumber,a.lotdetailid 
";
        /// <summary>
        /// Third part: takes the highest SLNO left in each group and joins its OBJECTHEADERID to
        /// TMMHead.DOCUMENTID to get the document number, which is SLNO 3 in the example above. A
        /// group whose header has no TMMHead row returns nothing.
        /// </summary>
        public const string GET_LOT_DOCNO_PART3 = @"select 
            a.OBJECTHEADERID as ObjectHeaderId,a.OBJECTHEADERTYPEID as ObjectHeaderTypeId,mmh.DocumentNumber as DocumentNumber
            from
            #temp2 a,TMMHead mmh,
            (select max(slno) slno,LotPicklistId,LotPicklistNumber,LotPicklistPackId,SkuId,ItemId from #temp2 group by LotPicklistId,LotPicklistNumber,LotPicklistPackId,SkuId,ItemId)sub
            where 1=1
            and a.slno=sub.slno
            and a.LotPicklistId=sub.LotPicklistId
            and a.LotPicklistNumber=sub.LotPicklistNumber
            and a.LotPicklistPackId=sub.LotPicklistPackId
            and a.SkuId=sub.SkuId
            and a.ItemId=sub.ItemId
            and a.OBJECTHEADERID=mmh.DOCUMENTID 
";

        /// <summary>
        /// First FIFO step: writes per-lot-and-pack sums for one OU into #temp1 and numbers the
        /// rows by LOTID as slno. It ends in an open WHERE, so filters and a GROUP BY must be
        /// appended; the numbering is applied after grouping.
        /// </summary>
        public const string GET_LOTSELECTLIST_NEW_FIFOQTY1 = @"Select  
            ROW_NUMBER() Over(order by a.LOTID) as slno ,a.LOTID as LotPicklistId ,a.LOTNUMBER as LotPicklistNumber,b.packid as LotPicklistPackId,a.skuid as SkuId,a.ITEMID as ItemId,a.MRPRATE as MRPRate,
            sum(case when B.stockposttype=0 then GoodQuantity else GoodQuantity * -1 end ) as GoodQuantity,
            Sum(Isnull(b.MARKEDGOODQUANTITY, 0))                           AS MarkedGoodQuantity,
            ( Isnull(Sum(CASE
                    WHEN b.stockposttype = 0 THEN b.goodquantity
                    WHEN b.stockposttype = 1 THEN (B.GOODQUANTITY) * -1
                    END), 0) - Sum(Isnull(b.MARKEDGOODQUANTITY, 0)) ) AS AvailableLotQuantity into #temp1 
            from TLOT a , TLOTDETAIL b
            where
            a.lotid=b.lotid 
            and b.OUID =:ouid
            and b.STOCKPOSTTYPE in (0,1)  
";

        public const string GET_LOTSELECTLIST_NEW_FIFOQTY2 = @"SELECT SLNO,
                LOTPICKLISTID,
                LOTPICKLISTNUMBER,
                LOTPICKLISTPACKID,
                SKUID,
                ITEMID,
                MRPRATE,
                GOODQUANTITY,
                MARKEDGOODQUANTITY,
                AVAILABLELOTQUANTITY,
                AVAILABLELOTQUANTITY AS FINALBALNCEQUANTITY
            INTO   #TEMP2
            FROM   #TEMP1
            WHERE  1 <> 1
            DECLARE @INPUTQUANTITY NUMERIC(18, 4)
            DECLARE @INPUTBALQUANTITY NUMERIC(18, 4)
            SET @INPUTQUANTITY= :inpqty 
            DECLARE @SLNO INT
            DECLARE CUR CURSOR FOR
            SELECT SLNO
            FROM   #TEMP1
            OPEN CUR
            FETCH NEXT FROM CUR INTO @SLNO
            WHILE @@FETCH_STATUS = 0
            BEGIN
                PRINT @SLNO
                INSERT INTO #TEMP2
                SELECT SLNO,
                        LOTPICKLISTID,
                        LOTPICKLISTNUMBER,
                        LOTPICKLISTPACKID,
                        SKUID,
                        ITEMID,
                        MRPRATE,
                        GOODQUANTITY,
                        MARKEDGOODQUANTITY,
                        AVAILABLELOTQUANTITY,
                        CASE
                        WHEN @SLNO = 1 THEN
                            CASE
                            WHEN GOODQUANTITY - @INPUTQUANTITY < 0 THEN GOODQUANTITY
                            ELSE @INPUTQUANTITY
                            END
                        ELSE
                            CASE
                            WHEN GOODQUANTITY - @INPUTBALQUANTITY < 0 THEN GOODQUANTITY
                            ELSE @INPUTBALQUANTITY
                            END
                        END AS FINALBALNCEQUANTITY
                FROM   #TEMP1
                WHERE  SLNO = @SLNO
                SELECT @INPUTBALQUANTITY = CASE
                                            WHEN @SLNO = 1 THEN
                                                CASE
                                                WHEN @INPUTQUANTITY - GOODQUANTITY > 0 THEN @INPUTQUANTITY - GOODQUANTITY
                                                ELSE 0
                                                END
                                            ELSE
                                                CASE
                                                WHEN @INPUTBALQUANTITY - GOODQUANTITY > 0 THEN @INPUTBALQUANTITY - GOODQUANTITY
                                                ELSE 0
                                                END
                                            END
                FROM   #TEMP1
                WHERE  SLNO = @SLNO
                PRINT @INPUTBALQUANTITY
                FETCH NEXT FROM CUR INTO @SLNO
            END
            CLOSE CUR
            DEALLOCATE CUR 
";
        /// <summary>
        /// Third FIFO step: returns the allocated amount as GoodQuantity and drops rows that
        /// received nothing, so the example above yields two lots, with 100 and 50.
        /// </summary>
        public const string GET_LOTSELECTLIST_NEW_FIFOQTY3 = @"Select  
             a.LotPicklistId as LotPicklistId ,a.LotPicklistNumber as LotPicklistNumber,a.LotPicklistPackId as LotPicklistPackId,a.skuid as SkuId,a.ITEMID as ItemId,a.MRPRATE as MRPRate,
             a.FINALBALNCEQUANTITY as GoodQuantity,
             a.MarkedGoodQuantity                        AS MarkedGoodQuantity,         
                     a.AvailableLotQuantity AS AvailableLotQuantity
             from #TEMP2 a
             where
             1=1 and a.FINALBALNCEQUANTITY>0  
";


        /// <summary>
        /// Drops any leftover #TEMPLOTFIFOPRODUCTS and recreates it empty with TEMPLOTFIFOPRODUCT's
        /// columns, so the procedure output inserted next has a table of matching shape.
        /// </summary>
        public const string GET_INSERT_TEMPLOTFIFOPRODUCT = @" IF OBJECT_ID('tempdb.dbo.#TEMPLOTFIFOPRODUCTS', 'U') IS NOT NULL   DROP TABLE #TEMPLOTFIFOPRODUCTS ; select * into #TEMPLOTFIFOPRODUCTS  from  TEMPLOTFIFOPRODUCT where 1<>1 
";
        /// <summary>
        /// INSERT ... EXEC fills the temp table by position from the result of
        /// PROCFIFOPRODUCTIONINPUT, so the procedure's columns must line up with
        /// TEMPLOTFIFOPRODUCT's. It needs the table from the previous text on the same session.
        /// </summary>
        public const string INSERT_TEMPLOTFIFOPRODUCT = @"INSERT INTO #TEMPLOTFIFOPRODUCTS exec PROCFIFOPRODUCTIONINPUT :indentid,:storeid,:quantity  
";
        /// <summary>
        /// Reads back the rows the procedure produced, with an open WHERE for further filters.
        /// </summary>
        public const string GET_TEMPLOTFIFOPRODUCT = @"select         
            ITEMID as ItemId, 
            SKUID as SKUId, 
            OUID as OUId, 
            STOREID as StoreId, 
            LOTID as LotId, 
            LOTQUANTITY as LotQuantity 
            from #TEMPLOTFIFOPRODUCTS where 1=1  
";

        /// <summary>
        /// Scales each non-batch-stock INFO material of an indent to a production quantity:
        /// :productionqty × FINALQUANTITY ÷ PLANNEDQUANTITY, with a planned quantity of zero or
        /// less replaced by 1. Example: 50 × 200 ÷ 100 = 100. The -- comment inside the string ends
        /// at its line break, so joining these lines would comment out the indent filter.
        /// </summary>
        public const string GET_IS_BATCH_STOCK_ITEM_PRODUCTION = @"SELECT C.ITEMID  as ItemId, 
                    C.ITEMCODE as ItemCode, 
                    :productionqty * b.FINALQUANTITY / ( CASE
                WHEN a.PLANNEDQUANTITY > 0 THEN a.PLANNEDQUANTITY
                ELSE 1 END ) TempProductionQuantity
                                                
            FROM   TINDENTDETAIL a, 
                TINDENTMATERIAL b, 
                MITEM C 
            WHERE  a.INDENTDETAILID = b.INDENTDETAILID 
                AND b.ITEMID = c.itemid 
                AND c.ISBATCHSTOCK = 0 
                AND b.TYPEOFDATA = 0--INFO 
                AND a.INDENTID =:indentid   
";


        /// <summary>
        /// Returns the item code only when the item has ISBATCHSTOCK 0; a batch-stock or unknown
        /// item gives no row.
        /// </summary>
        public const string GET_IS_BATCH_STOCK_ITEM = @"select ITEMCODE as ItemCode from MITEM WHERE  ISBATCHSTOCK=0 and ITEMID=:itemid";


        /// <summary>
        /// The drop is kept apart from the create below; both must run on the session that later
        /// fills and reads #TEMPLOTFIFOMMHEADS.
        /// </summary>
        public const string GET_INSERT_TEMPLOTFIFOMMHEAD_DROP = @" IF OBJECT_ID('tempdb.dbo.#TEMPLOTFIFOMMHEADS', 'U') IS NOT NULL   DROP TABLE #TEMPLOTFIFOMMHEADS ";
        /// <summary>
        /// Empty copy of TEMPLOTFIFOMMHEAD's columns that receives the procedure output.
        /// </summary>
        public const string GET_INSERT_TEMPLOTFIFOMMHEAD = @"select * into #TEMPLOTFIFOMMHEADS  from  TEMPLOTFIFOMMHEAD where 1<>1 
";
        /// <summary>
        /// Fills the temp table from PROCFIFOLOT for an item, SKU, OU, store and quantity, matching
        /// columns by position.
        /// </summary>
        public const string INSERT_TEMPLOTFIFOMMHEAD = @"INSERT INTO #TEMPLOTFIFOMMHEADS exec PROCFIFOLOT :itemid,:skuid,:ouid,:storeid,:quantity  
";
        /// <summary>
        /// Adds the lot number, expiry date, the item's expiry-tracking flag and the lot's current
        /// stock to each FIFO row. The OUTER APPLY nets type 0 against type 1 details for that lot,
        /// and ISNULL turns a lot with no such details into 0. Rows whose lot or item is missing
        /// from TLOT or MITEM drop out of the inner joins.
        /// </summary>
        public const string GET_TEMPLOTFIFOMMHEAD = @"select 
            tmpl.ITEMID as ItemId, 
            tmpl.SKUID as SKUId, 
            tmpl.OUID as OUId, 
            tmpl.STOREID as StoreId, 
            tmpl.LOTID as LotId, 
            lt.LOTNUMBER as LotNumber, 
            tmpl.LOTQUANTITY as LotQuantity, 
            tmpl.POSTEDCOST as PostedCost, 
            c.ISEXPIRYTRACKINGREQUIRED  as IsExpiryTrackingRequired,
            lt.LOTEXPIRYDATE as LotExpiryDate,
            isnull(vv.Stock,0) as LotStock

            from #TEMPLOTFIFOMMHEADS tmpl
            outer apply ( SELECT  
  
                SUM(CASE
                        WHEN BB.STOCKPOSTTYPE = 0 THEN BB.GOODQUANTITY
                        ELSE BB.GOODQUANTITY * -1  
                    END)                                               STOCK
     
        FROM                   
                TLOTDETAIL BB              
        WHERE  1 = 1
                AND bb.LOTID = tmpl.LOTID
                AND BB.STOCKPOSTTYPE IN ( 0, 1 )     
                    ) vv        
            ,TLOT lt,Mitem C where 1=1 and lt.LOTID=tmpl.LOTID and tmpl.ITEMID=c.ItemId    
";

        /// <summary>
        /// Collects the detail ids to delete into #lotdetailtemp. Passing -1 for :ouid,
        /// :objectheaderid or :objectheadertypeid turns that filter off, so ouid -1 with a real
        /// header id catches that header's rows in every OU. Only post types 0 and 1 are taken, and
        /// only rows whose BIZTRANSACTIONTYPEID exists in MBIZTRANSACTIONTYPE.
        /// </summary>
        public const string DELETE_FIFO_LOT_1 = @"Select  TLOTDETAIL.LOTDETAILID into #lotdetailtemp  FROM TLOTDETAIL , MBIZTRANSACTIONTYPE  A  
                WHERE TLOTDETAIL.BIZTRANSACTIONTYPEID=A.BIZTRANSACTIONTYPEID
                AND (TLOTDETAIL.OUID =:ouid
                    OR -1 = :ouid )
                AND(TLOTDETAIL.OBJECTHEADERID = :objectheaderid
                    OR -1 = :objectheaderid )
                AND(TLOTDETAIL.OBJECTHEADERTYPEID = :objectheadertypeid
                    OR -1 =:objectheadertypeid  )
                AND TLOTDETAIL.STOCKPOSTTYPE in ( 0  ,1) 
";

        /// <summary>
        /// Deletes what the previous text collected, and must follow it on the same session because
        /// #lotdetailtemp lives only there.
        /// </summary>
        public const string DELETE_FIFO_LOT_2 = @"DELETE FROM TLOTDETAIL WHERE LOTDETAILID IN(SELECT * FROM #lotdetailtemp) 
";


        /// <summary>
        /// Takes :goodquantity off the one receipt row (type 0) of the lot that has the lowest
        /// LotDetailId and a positive quantity. Example: with rows 7 (0 left), 9 (40) and 12 (60),
        /// a goodquantity of 25 leaves row 9 at 15. The whole amount comes off that row and is not
        /// spread to later rows; when no such row exists, nothing changes.
        /// </summary>
        public const string UPDTAE_TEMP_LOT_STOCK_FOR_SAME_ITEMS = @"update Tlotdetail set GOODQUANTITY = GOODQUANTITY - :goodquantity 
            from 
            (select MIN(LotDetailid) LotDetailid from Tlotdetail where Stockposttype = 0 and Lotid = :lotid and GOODQUANTITY>0) sub 
            where Tlotdetail.LOTDETAILID=sub.LOTDETAILID  
";

        #region Lot Info

        /// <summary>
        /// Creates a lot's info row with ITEMID, SKUID and STOREID fixed at -1.
        /// </summary>
        public const string INSERT_LOT_INFO = "insert into TLOTINFO (LOTID,KRM,PRODUCTCODE,DGSETSLNO,ITEMID,SKUID,STOREID) Values(:lotid,':krm',':productcode',':dgsetslno',-1,-1,-1)";
        public const string UPDATE_LOT_INFO = "update TLOTINFO set KRM=':krm',PRODUCTCODE=':productcode',DGSETSLNO=':dgsetslno' where LOTID=:lotid";
        /// <summary>
        /// Number of info rows for a lot; zero means none exists yet.
        /// </summary>
        public const string GET_LOT_ID_FROM_TLOT_INFO = "Select Count(*) from  TLOTINFO where LOTID=:lotid";

        /// <summary>
        /// :fields and :values stand for column names and their values, which SQL parameters cannot
        /// supply, so they are written into the text; they need the same count and order.
        /// </summary>
        public const string INSERT_LOT_INFO_DYNAMIC = "insert into TLOTINFO (LOTID,ITEMID,SKUID,STOREID,:fields) Values(:lotid,-1,-1,-1,:values)";
        /// <summary>
        /// :updatefieldsandvalue stands for the whole SET list of column = value pairs separated by
        /// commas.
        /// </summary>
        public const string UPDATE_LOT_INFO_DYNAMIC = "update TLOTINFO set :updatefieldsandvalue where LOTID=:lotid";

        /// <summary>
        /// Lists the add-on field names registered in MADDONFIELDS for this fixed entity id.
        /// </summary>
        public const string GET_TLOTINFO_ADDON =  @" SELECT FieldName as DBObjectFieldsName FROM  MADDONFIELDS where Entityid=-1389443585";

        /// <summary>
        /// :fields follows a.LOTID with no comma, so it must begin with one; the inner join returns
        /// nothing for a lot without an info row.
        /// </summary>
        public const string LOT_INFO_DETAIL_ADDON_NEW =  @"Select   a.LOTID :fields 
                     from 
                    TLOT a,TLOTINFO b where 1=1  and a.LOTID=b.LOTID and a.LotId=:lotid";

        public const string DELETE_LOT_INFO =  "DELETE  FROM TLOTINFO  where LOTID=:lotid";

        #endregion

        #region LotPickListWIthLotInfo
        /// <summary>
        /// Every lot with its info columns, or empty strings when the lot has no TLOTINFO row; the
        /// open WHERE takes the caller's filters.
        /// </summary>
        public const string GET_TLOT_PICKLIST_WITH_LOT_INFO =  @"
            select 
            A.LotId as Id,
            A.LotNumber as LotNumber,
            A.LotDate as LotDate,
            isnull(b.DGSETSLNO,'') as DGSETSLNO,
            isnull(b.ENGINE,'') as Engine,
            isnull(b.ALTERNATER,'') as Alternater,
            isnull(b.CPNL,'') as CPNL
            from 
            TLot a
            left outer join  TLOTINFO b on (a.LotId=b.LotId)
            where 1=1
";
        #endregion
    }
}
