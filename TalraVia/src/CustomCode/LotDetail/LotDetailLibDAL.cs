/*
 * Builds and runs SQL against lot tables to pick stock lots first-in-first-out, check the picks
 * and delete lot detail rows. The two AutoConsume methods fill a session-local temp table from a
 * stored procedure, read it back on the same session and throw MethodNotAllowedException unless
 * the lots found add up exactly to the quantity asked for. AutoLotFifoLoadServiceNew calls the
 * single-item pick once per input row on one shared lazy-loading DAL, lowers the picked lot's
 * receipt quantity after each pick, serializes the picks to JSON and then rolls the DAL back.
 * DeleteFIFOLot and DeleteLotDetails remove or describe the removal of lot detail rows by header
 * filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Lot;
using TalraVia.DTO.Item;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;

namespace TalraVia.CustomCode.LotDetail
{
    /// <summary>
    /// Lot detail data access; every method that takes a Generic DAL runs its statements on that
    /// DAL, so temp tables and updates live in the caller's session.
    /// </summary>
    public class LotDetailLibDAL : ILotDetailLibDAL
    {
        /// <summary>
        /// Only builds and returns the DELETE text; nothing is executed here. The header type and
        /// header id go in as quoted literals, the other three ids as bare numbers, all matched
        /// with equality.
        /// </summary>
        public string DeleteLotDetails(int BizTransactionTypeId, int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectTypeId, int ObjectId)
        {
            try
            {
                return "DELETE FROM TLOTDETAIL where 1=1 AND BIZTRANSACTIONTYPEID = " + BizTransactionTypeId.ToString()
                    + " AND OBJECTHEADERTYPEID='" + ObjectHeaderTypeId.ToString() + "' AND OBJECTHEADERID='"
                    + ObjectHeaderId.ToString() + "' AND OBJECTTYPEID=" + ObjectTypeId.ToString() + " AND OBJECTID=" + ObjectId.ToString();


            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }


        public List<AutoFifoLotDTO> AutoConsumeFifoLotForProduction(int IndentId, int StoreId, double ProductionQty,
                LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL Generic = null)
        {
            Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL genclassdal = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL cmnclassfn = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            IList<ItemDTO> ItemDTOs = new List<ItemDTO>();
            Evrenia.FrameworkDAL.Connection.ApplicationConnection applicationconnection = new Evrenia.FrameworkDAL.Connection.ApplicationConnection();


            try
            {
                // SELECT INTO with the never-true "where 1<>1" copies only the column layout of
                // TEMPLOTFIFOPRODUCT, giving an empty temp table; any copy left from an earlier
                // call on the session is dropped first.
                string ConsumeLotWorkOrder = " IF OBJECT_ID('tempdb.dbo.#TEMPLOTFIFOPRODUCTS', 'U') IS NOT NULL   DROP TABLE #TEMPLOTFIFOPRODUCTS ; select * into #TEMPLOTFIFOPRODUCTS " +
                    " from  TEMPLOTFIFOPRODUCT where 1<>1 \r\n";

                Generic.ExceuteQuery(ConsumeLotWorkOrder, LoginDTO, null);
                // INSERT ... EXEC stores the procedure's result rows, so the procedure's columns
                // must match TEMPLOTFIFOPRODUCT column for column.
                ConsumeLotWorkOrder = "INSERT INTO #TEMPLOTFIFOPRODUCTS exec PROCFIFOPRODUCTIONINPUT :indentid,:storeid,:quantity  \r\n";

                ConsumeLotWorkOrder = cmnclassfn.ChangedByNamedParam(ConsumeLotWorkOrder, new string[] { "indentid",
            "storeid",
          "quantity"
        }, new object[] { IndentId,
            StoreId,
             ProductionQty 
             });



                Generic.ExceuteQuery(ConsumeLotWorkOrder, LoginDTO, null);


                // A # table is visible only in the session that created it, which is why this read
                // goes through the same-session select.
                string LOTFIFO = @"select         
            ITEMID as ItemId, 
            SKUID as SKUId, 
            OUID as OUId, 
            STOREID as StoreId, 
            LOTID as LotId, 
            LOTQUANTITY as LotQuantity 
            from #TEMPLOTFIFOPRODUCTS where 1=1  
";
                IList<AutoFifoLotDTO> LotFIFODTOs = new List<AutoFifoLotDTO>();
                LotFIFODTOs = Generic.ExceuteSelectQuerySameSession<AutoFifoLotDTO>(LOTFIFO, LoginDTO, -1, -1);



                // Expected quantity per non-batch material of the indent scales its final quantity
                // by production over planned quantity; with production 50, final 200 and planned
                // 100 it is 50*200/100 = 100, and a planned quantity of zero or less divides by 1
                // instead.
                LOTFIFO = @"SELECT C.ITEMID  as ItemId, 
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
                // String Replace swaps each placeholder for the number's text; ProductionQty goes
                // in through double.ToString, so its text follows the current culture.
                LOTFIFO = LOTFIFO.Replace(":indentid", IndentId.ToString());
                LOTFIFO = LOTFIFO.Replace(":productionqty", ProductionQty.ToString());
                ItemDTOs = Generic.ExceuteSelectQuery<ItemDTO>(LOTFIFO, LoginDTO, -1, -1);
                // Each material from the indent must have at least one FIFO lot, and the lots'
                // summed LotQuantity must equal the expected quantity exactly after conversion to
                // decimal; the first mismatch throws.
                for (int i = 0; i < ItemDTOs.Count; i++)
                {

                    var ItemLog = LotFIFODTOs.ToList().FindAll(DTO => DTO.ItemId == ItemDTOs[i].ItemId);

                    if (ItemLog.Count == 0)
                    {
                        throw new MethodNotAllowedException("Item:" + ItemDTOs[i].ItemCode + " is Batch Stock applicable but not no lots are formed..");
                    }

                    var totalLotAssigned = ItemLog.Sum(item => item.LotQuantity);
                    if (totalLotAssigned != Convert.ToDecimal(ItemDTOs[i].TempProductionQuantity))
                    {
                        throw new MethodNotAllowedException("Item:" + ItemDTOs[i].ItemCode + "Good quantity is "
                            + ItemDTOs[i].TempProductionQuantity.ToString() + " Lot Alloted Quantity " + totalLotAssigned.ToString());
                    }

                }


                return LotFIFODTOs.ToList();

            }
            catch (System.Exception ex)
            {
                // Rolls back the caller's DAL on any failure before rethrowing, so the caller's
                // open work in that session is undone too.
                if (Generic != null)
                {
                    Generic.Rollback();
                }
                throw ex;
            }
            finally
            {
                genclassdal = null;
                cmnclassfn = null;
                ItemDTOs = null;
            }
        }


        /// <summary>
        /// Picks FIFO lots for one item and quantity; returns an empty list without running the
        /// procedure when no MITEM row has this id with ISBATCHSTOCK = 0.
        /// </summary>
        public List<AutoFifoLotDTO> AutoConsumeFifoLotForMMHead(int ItemId, int SkuId, int OUId, int StoreId,
             double GoodQty, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL Generic = null)
        {
            Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL genclassdal = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL cmnclassfn = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            IList<AutoFifoLotDTO> AutoFifoLotDTOs = new List<AutoFifoLotDTO>();
            Evrenia.FrameworkDAL.Connection.ApplicationConnection applicationconnection = new Evrenia.FrameworkDAL.Connection.ApplicationConnection();

            IList<ItemDTO> ItemDTOs = new List<ItemDTO>();

            try
            {

                // The item code fetched here is reused in both error messages below, through
                // ItemDTOs[0].
                string ItemBatchFlaggingCheck = "select ITEMCODE as ItemCode from MITEM WHERE  ISBATCHSTOCK=0 and ITEMID=:itemid";
                ItemBatchFlaggingCheck = ItemBatchFlaggingCheck.Replace(":itemid", ItemId.ToString());
                ItemDTOs= Generic.ExceuteSelectQuery<ItemDTO>(ItemBatchFlaggingCheck, LoginDTO, -1, -1);
                if (ItemDTOs.Count > 0)
                {                    
                    // Drop and SELECT INTO run as two separate statements here, giving an empty
                    // temp table shaped like TEMPLOTFIFOMMHEAD.
                    ItemBatchFlaggingCheck = " IF OBJECT_ID('tempdb.dbo.#TEMPLOTFIFOMMHEADS', 'U') IS NOT NULL   DROP TABLE #TEMPLOTFIFOMMHEADS ";
                    Generic.ExceuteQuery(ItemBatchFlaggingCheck, LoginDTO, null);
                    ItemBatchFlaggingCheck = "select * into #TEMPLOTFIFOMMHEADS " +
                    " from  TEMPLOTFIFOMMHEAD where 1<>1 \r\n";

                    Generic.ExceuteQuery(ItemBatchFlaggingCheck, LoginDTO, null);

                    ItemBatchFlaggingCheck = "INSERT INTO #TEMPLOTFIFOMMHEADS exec PROCFIFOLOT :itemid,:skuid,:ouid,:storeid,:quantity  \r\n";

                    ItemBatchFlaggingCheck = cmnclassfn.ChangedByNamedParam(ItemBatchFlaggingCheck, new string[] { "itemid",
            "skuid",
            "ouid",
            "storeid",
          "quantity"
        }, new object[] { ItemId,
            SkuId,
            OUId,
            StoreId,
            GoodQty  });

                    Generic.ExceuteQuery(ItemBatchFlaggingCheck, LoginDTO, null);

                    // Comma joins to TLOT and MITEM are inner joins, so a picked lot with no TLOT
                    // row or an item with no MITEM row is left out of the result.
                    string LOTFIFO = @"select 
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

                    AutoFifoLotDTOs = Generic.ExceuteSelectQuerySameSession<AutoFifoLotDTO>(LOTFIFO, LoginDTO, -1, -1);
                    if (AutoFifoLotDTOs.Count == 0)
                    {
                        throw new MethodNotAllowedException("Item:" + ItemDTOs[0].ItemCode + " is Batch Stock applicable but not no lots are formed..");
                    }

                    // The picks must sum to GoodQty exactly; asking for 40 and getting lots of 25
                    // and 10 throws with both figures in the message.
                    var totalLotAssigned = AutoFifoLotDTOs.Sum(item => item.LotQuantity);
                    if (totalLotAssigned != Convert.ToDecimal(GoodQty))
                    {
                        throw new MethodNotAllowedException("Item:" + ItemDTOs[0].ItemCode + "Good quantity is "
                            + GoodQty.ToString() + " Lot Alloted Quantity " + totalLotAssigned.ToString());
                    }
                }


                return AutoFifoLotDTOs.ToList();



            }
            catch (System.Exception ex)
            {
                if (Generic != null)
                {
                    Generic.Rollback();
                }
                throw ex;
            }
            finally
            {
                genclassdal = null;
                cmnclassfn = null;               
                AutoFifoLotDTOs = null;
                ItemDTOs = null;


            }
        }


        /// <summary>
        /// Deletes lot detail rows of posting types 0 and 1 matching the OU, header id and header
        /// type; passing -1 for any filter turns that filter off, so -1 for all three deletes every
        /// such row.
        /// </summary>
        public void DeleteFIFOLot(int OuId, int ObjectHeaderId, int ObjectHeaderTypeId , LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL Generic)
        {
            string LotDetailFilterQuery = "";

            try
            {
                // The join to MBIZTRANSACTIONTYPE keeps only rows whose transaction type exists
                // there, and the matching ids are stored first so the DELETE works from a fixed id
                // list.
                LotDetailFilterQuery = " IF OBJECT_ID('tempdb.dbo.#lotdetailtemp', 'U') IS NOT NULL   DROP TABLE #lotdetailtemp ; Select  TLOTDETAIL.LOTDETAILID into #lotdetailtemp  FROM TLOTDETAIL , MBIZTRANSACTIONTYPE  A  \r\n" +
                 "                WHERE TLOTDETAIL.BIZTRANSACTIONTYPEID=A.BIZTRANSACTIONTYPEID\r\n" +
                 "                AND (TLOTDETAIL.OUID =:ouid\r\n" +
                 "                    OR -1 = :ouid )\r\n" +
                 "                AND(TLOTDETAIL.OBJECTHEADERID = :objectheaderid\r\n" +
                 "                    OR -1 = :objectheaderid )\r\n" +
                 "                AND(TLOTDETAIL.OBJECTHEADERTYPEID = :objectheadertypeid\r\n" +
                 "                    OR -1 =:objectheadertypeid  )\r\n" +
                 "                AND TLOTDETAIL.STOCKPOSTTYPE in ( 0  ,1) \r\n";

                // The OU filter value is taken from the OuId argument.
                LotDetailFilterQuery = LotDetailFilterQuery.Replace(":ouid", OuId.ToString());
                // Replace swaps every occurrence, so both uses of each placeholder get the value;
                // neither header placeholder is a prefix of the other, so the order of these calls
                // does not matter.
                LotDetailFilterQuery = LotDetailFilterQuery.Replace(":objectheaderid", ObjectHeaderId.ToString());
                LotDetailFilterQuery = LotDetailFilterQuery.Replace(":objectheadertypeid", ObjectHeaderTypeId.ToString());

                Generic.ExceuteQuery(LotDetailFilterQuery, LoginDTO, null);




                // Runs on the same Generic session, where the temp table of ids built just above
                // still exists.
                LotDetailFilterQuery = "DELETE FROM TLOTDETAIL WHERE LOTDETAILID IN(SELECT * FROM #lotdetailtemp) \r\n";

                Generic.ExceuteQuery(LotDetailFilterQuery, LoginDTO, null);



         

            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Public entry that hands the whole job to AutoLotFifoLoadServiceNew and returns its JSON
        /// unchanged.
        /// </summary>
        public string AutoLotFifoLoadService(List<AutoFifoLotDTO> ParamAutoFifoLotDTOs, LoginDTO LoginDTO)
        {

            
            ICommonFunctionFrameDAL cmnclassfn = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL genddal = null;

            try
            {
                
                return AutoLotFifoLoadServiceNew(ParamAutoFifoLotDTOs, LoginDTO);
            }
            catch (System.Exception ex)
            {
                if (genddal != null)
                {
                    genddal.Rollback();
                }
                throw ex;
            }
            finally
            {
                cmnclassfn = null;
                genddal = null;
            }
        }

        /// <summary>
        /// Validates the input rows, picks FIFO lots per row, tags each pick with its document
        /// detail and returns the picks as a JSON list; an empty input gives an empty JSON list.
        /// </summary>
        private string AutoLotFifoLoadServiceNew(List<AutoFifoLotDTO> ParamAutoFifoLotDTOs, LoginDTO LoginDTO)
        {


            ICommonFunctionFrameDAL cmnclassfn = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL genddal = null;
            List<AutoFifoLotDTO> FIFOLot = new List<AutoFifoLotDTO>();
            try
            {
                // One DAL is created here and passed to every pick and update, so all of them
                // share a session and can be undone by one rollback.
                genddal = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Any ItemId and DocumentDetailId pair that appears in more than one input row
                // stops the whole call before any pick is made.
                var UniqueAutoFifoLot = ParamAutoFifoLotDTOs.GroupBy(Current => new { Current.ItemId, Current.DocumentDetailId })
                .Select(EmployeeRecords => EmployeeRecords.First()).ToList();
                for (int unique = 0; unique < UniqueAutoFifoLot.Count; unique++)
                {
                    var LotLoadCheck = ParamAutoFifoLotDTOs.ToList().FindAll(DTO => DTO.ItemId == UniqueAutoFifoLot[unique].ItemId
                        && DTO.DocumentDetailId == UniqueAutoFifoLot[unique].DocumentDetailId);
                    if (LotLoadCheck.Count > 1)
                    {
                        throw new MethodNotAllowedException("Can not assign fifo lot since same Item loaded with same document..");
                    }
                }

                // Rows are then handled item by item, each item's rows in input order; for item 7
                // with rows for documents 1 and 2 asking 10 and 5, the 10 is picked first, then
                // the 5.
                UniqueAutoFifoLot = ParamAutoFifoLotDTOs.GroupBy(Current => new { Current.ItemId })
              .Select(EmployeeRecords => EmployeeRecords.First()).ToList();



                for (int unique = 0; unique < UniqueAutoFifoLot.Count; unique++)
                {
                    var CurrentAutoFIFOLotDTO = ParamAutoFifoLotDTOs.ToList().FindAll(DTO => DTO.ItemId == UniqueAutoFifoLot[unique].ItemId);

                    for (int dtla = 0; dtla < CurrentAutoFIFOLotDTO.Count; dtla++)
                    {

                        var FifoLatestLot = new List<AutoFifoLotDTO>();
                        // The row's LotQuantity is the quantity to pick; it is converted to double
                        // for the call and back to decimal inside for the sum check.
                        FifoLatestLot = AutoConsumeFifoLotForMMHead(CurrentAutoFIFOLotDTO[dtla].ItemId,
                            CurrentAutoFIFOLotDTO[dtla].SKUId, CurrentAutoFIFOLotDTO[dtla].OUId, CurrentAutoFIFOLotDTO[dtla].StoreId,
                            Convert.ToDouble(CurrentAutoFIFOLotDTO[dtla].LotQuantity), LoginDTO, genddal);

                        for (int fifolatestlot = 0; fifolatestlot < FifoLatestLot.Count; fifolatestlot++)
                        {
                            FifoLatestLot[fifolatestlot].DocumentDetailId = CurrentAutoFIFOLotDTO[dtla].DocumentDetailId;
                            FIFOLot.Add(FifoLatestLot[fifolatestlot]);


                            // Lowers the oldest receipt row (smallest LotDetailId, type 0,
                            // quantity above zero) of the picked lot by the picked amount on the
                            // shared session, before the next pick for this item runs on that
                            // session.
                            string LotDetailFilterQuery = "update Tlotdetail set GOODQUANTITY = GOODQUANTITY - :goodquantity \r\n" +
                                "            from \r\n" +
                                "            (select MIN(LotDetailid) LotDetailid from Tlotdetail where Stockposttype = 0 and Lotid = :lotid and GOODQUANTITY>0) sub \r\n" +
                                "            where Tlotdetail.LOTDETAILID=sub.LOTDETAILID  \r\n";
                            LotDetailFilterQuery = LotDetailFilterQuery.Replace(":goodquantity", FifoLatestLot[fifolatestlot].LotQuantity.ToString());
                            LotDetailFilterQuery = LotDetailFilterQuery.Replace(":lotid", FifoLatestLot[fifolatestlot].LotId.ToString());
                            genddal.ExceuteQuery(LotDetailFilterQuery, LoginDTO, null);
                        }
                    }

                }
                string jsonlotdto = cmnclassfn.SerializeJson<List<AutoFifoLotDTO>>(FIFOLot);
                // Rollback runs after the JSON is built, so the receipt decrements made above are
                // undone and only the returned JSON carries the result.
                genddal.Rollback();




                return jsonlotdto;
            }
            catch (System.Exception ex)
            {
                // genddal is null only if the DAL constructor itself failed; otherwise the session
                // is rolled back before the exception is rethrown.
                if (genddal != null)
                {
                    genddal.Rollback();
                }
                throw ex;
            }
            finally
            {
                cmnclassfn = null;
                genddal = null;
            }
        }


    }
}
