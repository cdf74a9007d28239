/*
 * Turns finished production into lot records and posts staged production imports.
 * GenerateLotInCuttingProduction reads a production's detail lines through their currently valid
 * routing and writes TLOT and TLOTDETAIL rows, numbering the lots from a counter kept on the lot
 * type. The import path starts at ProductionCustomizedPost, which calls
 * AsynchProductionCustomizedPost. That calls ProcessProductionCustomizedPost, which posts each
 * unposted Z_PRODUCTION row in its own session. It then writes an event log entry and mails the
 * collected per-row results, and on failure GenerateMailError mails the exception details.
 * GetWorkOrderForProcessBasedonProcessGroup separately gathers full indent records for a process
 * group as one JSON array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TalraVia.CustomCode.Production;
using TalraVia.DTO.Production;
using TalraVia.DTO.Indent;
using Evrenia.FrameworkDAL.Poco.Event;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.CustomCode.Stock;
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.AdminDAL.Poco;
using Evrenia.FAMDAL.Poco;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using AsyncFunc;
namespace Evrenia.MMBLL.Production
{
    using Item = TalraVia.Poco.Item;
    using LotType = TalraVia.Poco.LotType;

    public partial class ProductionBLL : IProductionBLL
    {
        /// <summary>
        /// Static, so one unnamed, process-local mutex is shared by every ProductionBLL instance;
        /// it is created without initial ownership.
        /// </summary>
        private static Mutex _sessionMutexForProduction = new Mutex();
        /// <summary>
        /// A second shared static mutex, separate from the one above, so the two can be held on
        /// their own.
        /// </summary>
        private static Mutex _sessionMutexForProductionOperation = new Mutex();

        /// <summary>
        /// Runs inside the caller's Generic session and never commits, so the lot rows and counter
        /// updates commit or roll back with the caller's transaction. Only detail lines whose
        /// routing step has BatchType 1 and a real lot type (not -1) get lots. Any other lot
        /// numbering type throws, and so does a lot number too long for the lot type's size.
        /// </summary>
        public void GenerateLotInCuttingProduction(int BiztransactionTypeId, int IndentId, int ProductionId, string ProductionNumber, IGenericLazyLoadingFrameDAL Generic, LoginDTO LoginDTO)
        {
            string query = "";
            AutoNumberDTO AutoNumberDTO = new AutoNumberDTO();

            try
            {
                // Flushes pending changes first so that the raw SQL below sees production detail
                // rows saved earlier in this same session.
                Generic.SessionFlush();

                TalraVia.Poco.Indent Indent = Generic.Get<TalraVia.Poco.Indent>(IndentId, LoginDTO);

                BIZTransactionType BIZTransactionType = Generic.Get<BIZTransactionType>(BiztransactionTypeId, LoginDTO);




                // Returns one row per production detail line joined to the routing valid right now
                // (fromdate <= now <= todate), where the output SKU matches the line's SKU and the
                // item is not batch-stocked. A line with several matching routing detail rows
                // appears once per row.
                query = @"  SELECT b.productiondetailid as ProductionDetailId,
       b.itemid as ItemId,
       b.skuid as SKUId,
       b.quantity as FinalGoodQty,
       d.routingdetailid as RoutingDetailId,
       d.batchtype as BatchType,
       d.lottypeid as LotTypeId
FROM   tproduction a,
       tproductiondetail b,
       vwrouting c,
       mroutingversiondetail d,
       MITEM e 
WHERE  1 = 1
       AND a.productionid = b.productionid
       AND a.productionid = :productionid
       AND b.itemid = c.itemid
       AND b.itemid = e.itemid
       AND b.skuid = C.outputskuid
       AND C.fromdate <= Getdate()
       AND c.todate >= Getdate()
       AND c.routingdetailid = d.routingdetailid
       AND e.isbatchstock=0";
                // The production id is put into the SQL as text; it is an int, so only digits and
                // a sign can appear.
                query = query.Replace(":productionid", ProductionId.ToString());


                var ProductionDetailDTO = Generic.ExceuteSelectQuerySameSession<ProductionDetailDTO>(query, LoginDTO);

                for (int i = 0; i < ProductionDetailDTO.Count; i++)
                {

                    int ProductionDetailId = ProductionDetailDTO[i].ProductionDetailId;
                    int ItemId = ProductionDetailDTO[i].ItemId;
                    int SKUId = ProductionDetailDTO[i].SKUId;
                    decimal FinalGoodQty = ProductionDetailDTO[i].FinalGoodQty;
                    Item Item = Generic.Get<Item>(ItemId, LoginDTO);

                    // The lot type is loaded before the BatchType and -1 check below, so it is
                    // fetched even for lines that will be skipped.
                    LotType LotType = Generic.GetSamSession<LotType>(ProductionDetailDTO[i].LotTypeId, LoginDTO);



                    if (ProductionDetailDTO[i].BatchType == 1 && ProductionDetailDTO[i].LotTypeId != -1)
                    {
                        // Only numbering types 0 and 3 are handled here; every other type falls to
                        // the else branch and throws, which aborts the whole loop.
                        if (LotType.LotNumberingType == 0 || LotType.LotNumberingType == 3)
                        {
                            string Prefix = LotType.Prefix;
                            string Suffix = LotType.Suffix;
                            // This no-op update takes a write lock on the lot type row until the
                            // transaction ends. Another transaction doing the same waits here, so
                            // it cannot read the FROMNUMBER counter between the read below and the
                            // write-back after the inserts.
                            Generic.ExceuteQuery("UPDATE mlottype SET FROMNUMBER=FROMNUMBER where LOTTYPEID=" + LotType.Id, LoginDTO);
                            IList FromNumber = Generic.ExceuteSelectQuerySameSession("select  FROMNUMBER from  mlottype where 1=1 and LotTypeId=" + LotType.Id, LoginDTO);
                            // FromNumberVal is the next unused sequence number; the lots built
                            // below take numbers starting from it.
                            int FromNumberVal = Convert.ToInt32(FromNumber[0]);
                            int LotNumberSize = Convert.ToInt32(LotType.LotNumberSize);


                            int LotTypeId = LotType.Id;


                            // Lots are generated only when the transaction type has
                            // IsBatchCreationPossible 0; in every other case the line is skipped
                            // silently and the counter stays as it is.
                            if (BIZTransactionType.IsBatchCreationPossible == 0)
                            {


                                // The SQL already keeps only items with isbatchstock 0, so this
                                // check matches that filter.
                                if (Item.IsBatchStock == 0)
                                {


                                    Generic.ExceuteQuery("UPDATE mlottype SET FROMNUMBER=FROMNUMBER where LOTTYPEID=" + LotTypeId, LoginDTO);



                                    // A unique-batch item gets one lot covering the whole good
                                    // quantity; any other item gets one lot per unit in the else
                                    // branch.
                                    if (Item.IsUniqueBatch == 1)
                                    {
                                        // The number of zeros needed to pad the lot number to
                                        // exactly LotNumberSize. For example, size 10, prefix
                                        // "LT", empty suffix and counter 42 gives 10 - 2 - 0 - 2 =
                                        // 6, so the lot number is "LT00000042".
                                        int preFixedLength = LotNumberSize - Prefix.Length - Suffix.Length - FromNumberVal.ToString().Length;
                                        if (preFixedLength < 0) { throw new MethodNotAllowedException("Generated Number is more than NumberSize.."); }
                                        string Formattednumber2 = FromNumberVal.ToString();
                                        Formattednumber2 = Formattednumber2.PadLeft(Formattednumber2.Length + preFixedLength, '0');
                                        string LotNumber = Prefix + Formattednumber2 + Suffix;




                                        // Takes the next id from the "LOT" auto-number series to
                                        // use as the TLOT key.
                                        AutoNumberDTO = Generic.GetNumber(1, "LOT", LoginDTO);
                                        int LotId = AutoNumberDTO.StartNumber;
                                        // Each lot is dated today with a far-future expiry, status
                                        // 1 and version 1. Placeholders are replaced as plain
                                        // text, so the quoted :lotnumber must have its single
                                        // quotes doubled.
                                        query = @"insert into TLOT(LOTID, LOTNUMBER, ITEMID, SKUID, LOTDATE, LOTEXPIRYDATE,
        REMARKS, STATUS, VERSION, CREATEDBYID, CREATEDON, MODIFIEDBYID, MODIFIEDON,
        PROCESSID, LOTTYPEID, MRPRATE, ITEMPOSTEDCOST)
        values(:autoid,':lotnumber',:itemid,:skuid, cast(getdate() as date),'31-Dec-9999',
        '',1,1,:userid,getdate(),-1,getdate(),
        -1,:lottypeid,0,0)";
                                        query = query.Replace(":autoid", LotId.ToString());
                                        query = query.Replace(":lotnumber", LotNumber.Replace("'", "''"));
                                        query = query.Replace(":itemid", ItemId.ToString());
                                        query = query.Replace(":skuid", SKUId.ToString());
                                        query = query.Replace(":userid", LoginDTO.UserId.ToString());
                                        query = query.Replace(":lottypeid", LotTypeId.ToString());
                                        Generic.ExceuteQuery(query, LoginDTO);


                                        // Each TLOTDETAIL row gets its own id from the "LOTDETAIL"
                                        // series and links the new lot to this production (header)
                                        // and production detail line (object), using fixed header
                                        // and object type ids.
                                        AutoNumberDTO = Generic.GetNumber(1, "LOTDETAIL", LoginDTO);
                                        query = @"insert into  TLOTDETAIL(LOTDETAILID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID,
        SLNO, LOTID, QUANTITY, GOODQUANTITY, REJECTEDQUANTITY, REWORKQUANTITY, OTHERQUANTITY, PACKID, PACKQUANTITY, OUID,
        STOREID, STOCKLEDGERNUMBER, STOCKLEDGERDATE, REFERENCENUMBER, REFERENCEDATE, LOCATIONTYPE, PARTYBRANCHID, STOCKPOSTTYPE,
        MATERIALOWNERSHIPTYPE, USEDINLOTID, REASONID, REMARKS, MARKEDGOODQUANTITY, D3, D4, ITEMPOSTEDCOST, PLANNEDQUANTITY, BINID,
        D1, D2, D5)
        values(:autoid,:biztypeid,-1399999705,:productionid,-1399999703,:productiondetailid,
         :slno,:lotid,:quantity,:goodquantity,0,0,0,-1,0,:ouid,
         -1,':productionnumber', cast(getdate() as date),'',cast(getdate() as date),0,-1,0,
        0,-1,-1,'',0,0,0,0,0,-1,
        0,0,0)";
                                        query = query.Replace(":autoid", AutoNumberDTO.StartNumber.ToString());
                                        query = query.Replace(":biztypeid", BiztransactionTypeId.ToString());
                                        query = query.Replace(":productionid", ProductionId.ToString());
                                        query = query.Replace(":productiondetailid", ProductionDetailId.ToString());
                                        // Each detail row is the only line for its lot, so its
                                        // serial number is 1.
                                        query = query.Replace(":slno", "1".ToString());
                                        query = query.Replace(":lotid", LotId.ToString());
                                        // ":quantity" is replaced before ":goodquantity", and that
                                        // order is harmless here: in ":goodquantity" the colon
                                        // sits before "good", so the first Replace cannot match
                                        // inside it.
                                        query = query.Replace(":quantity", FinalGoodQty.ToString());
                                        query = query.Replace(":goodquantity", FinalGoodQty.ToString());
                                        query = query.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                                        query = query.Replace(":productionnumber", ProductionNumber.ToString().Replace("'", "''"));
                                        query = query.Replace(":referencenumber", Indent.IndentNumber.ToString());

                                        Generic.ExceuteQuery(query, LoginDTO);


                                        // Moves the counter past the one number used. The value is
                                        // written as a literal, not an increment, so it relies on
                                        // the row lock taken above to stay correct.
                                        Generic.ExceuteQuery("UPDATE mlottype SET FROMNUMBER='" + (FromNumberVal + 1).ToString() + "' where LOTTYPEID=" + LotTypeId, LoginDTO);


                                    }
                                    else
                                    {
                                        // Convert.ToInt32 on a decimal rounds to the nearest whole
                                        // number, with ties going to the even number. A quantity
                                        // of 2.5 gives 2 lots and 3.5 gives 4, and a quantity
                                        // below 0.5 gives none.
                                        int LoopCount = Convert.ToInt32(FinalGoodQty);

                                        for (int j = 0; j < LoopCount; j++)
                                        {

                                            // Each unit takes the next sequence number. With
                                            // counter 7 and 3 units, the lots are numbered 7, 8
                                            // and 9, and the length check runs again for each,
                                            // since more digits can push the total past
                                            // LotNumberSize.
                                            int preFixedLength = LotNumberSize - Prefix.Length - Suffix.Length - (FromNumberVal + j).ToString().Length;
                                            if (preFixedLength < 0) { throw new MethodNotAllowedException("Generated Number is more than NumberSize.."); }
                                            string Formattednumber2 = (FromNumberVal + j).ToString();
                                            Formattednumber2 = Formattednumber2.PadLeft(Formattednumber2.Length + preFixedLength, '0');
                                            string LotNumber = Prefix + Formattednumber2 + Suffix;




                                            AutoNumberDTO = Generic.GetNumber(1, "LOT", LoginDTO);
                                            int LotId = AutoNumberDTO.StartNumber;
                                            query = @"insert into TLOT(LOTID, LOTNUMBER, ITEMID, SKUID, LOTDATE, LOTEXPIRYDATE,
        REMARKS, STATUS, VERSION, CREATEDBYID, CREATEDON, MODIFIEDBYID, MODIFIEDON,
        PROCESSID, LOTTYPEID, MRPRATE, ITEMPOSTEDCOST)
        values(:autoid,':lotnumber',:itemid,:skuid, cast(getdate() as date),'31-Dec-9999',
        '',1,1,:userid,getdate(),-1,getdate(),
        -1,:lottypeid,0,0)";
                                            query = query.Replace(":autoid", LotId.ToString());
                                            query = query.Replace(":lotnumber", LotNumber.Replace("'", "''"));
                                            query = query.Replace(":itemid", ItemId.ToString());
                                            query = query.Replace(":skuid", SKUId.ToString());
                                            query = query.Replace(":userid", LoginDTO.UserId.ToString());
                                            query = query.Replace(":lottypeid", LotTypeId.ToString());
                                            Generic.ExceuteQuery(query, LoginDTO);


                                            AutoNumberDTO = Generic.GetNumber(1, "LOTDETAIL", LoginDTO);
                                            query = @"insert into  TLOTDETAIL(LOTDETAILID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID,
        SLNO, LOTID, QUANTITY, GOODQUANTITY, REJECTEDQUANTITY, REWORKQUANTITY, OTHERQUANTITY, PACKID, PACKQUANTITY, OUID,
        STOREID, STOCKLEDGERNUMBER, STOCKLEDGERDATE, REFERENCENUMBER, REFERENCEDATE, LOCATIONTYPE, PARTYBRANCHID, STOCKPOSTTYPE,
        MATERIALOWNERSHIPTYPE, USEDINLOTID, REASONID, REMARKS, MARKEDGOODQUANTITY, D3, D4, ITEMPOSTEDCOST, PLANNEDQUANTITY, BINID,
        D1, D2, D5)
        values(:autoid,:biztypeid,-1399999705,:productionid,-1399999703,:productiondetailid,
         :slno,:lotid,:quantity,:goodquantity,0,0,0,-1,0,:ouid,
         -1,':productionnumber', cast(getdate() as date),'',cast(getdate() as date),0,-1,0,
        0,-1,-1,'',0,0,0,0,0,-1,
        0,0,0)";
                                            query = query.Replace(":autoid", AutoNumberDTO.StartNumber.ToString());
                                            query = query.Replace(":biztypeid", BiztransactionTypeId.ToString());
                                            query = query.Replace(":productionid", ProductionId.ToString());
                                            query = query.Replace(":productiondetailid", ProductionDetailId.ToString());
                                            query = query.Replace(":slno", "1".ToString());
                                            query = query.Replace(":lotid", LotId.ToString());
                                            // Each per-unit lot records a quantity and good
                                            // quantity of 1, not the line total.
                                            query = query.Replace(":quantity", "1".ToString());
                                            query = query.Replace(":goodquantity", "1".ToString());
                                            query = query.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                                            query = query.Replace(":productionnumber", ProductionNumber.ToString().Replace("'", "''"));
                                            query = query.Replace(":referencenumber", Indent.IndentNumber.ToString());

                                            Generic.ExceuteQuery(query, LoginDTO);
                                        }
                                        // Advances the counter once by the number of lots made, so
                                        // with counter 7 and 3 units it becomes 10. If an
                                        // exception is thrown partway through, this line is
                                        // skipped, and the caller's transaction decides whether
                                        // the inserted lots stay.
                                        Generic.ExceuteQuery("UPDATE mlottype SET FROMNUMBER='" + (FromNumberVal + LoopCount).ToString() + "' where LOTTYPEID=" + LotTypeId, LoginDTO);
                                    }
                                }
                            }
                        }
                        else
                        {
                            throw new MethodNotAllowedException("Lot Type Number Generation is not Auto or Production..Can not generate..");
                        }
                    }
                } 

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Returns a JSON array holding the full IndentDTO of every work order the DAL finds for
        /// the process group, or throws a validation exception when there are none.
        /// </summary>
        public string GetWorkOrderForProcessBasedonProcessGroup(int ProcessGroupId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            List<IndentPicklistDTO> List = new List<IndentPicklistDTO>();
            IProductionDAL productionDAL = new ProductionDAL();
            MMBLL.Indent.IIndentBLL indentbll = new Indent.IndentBLL();
            List<IndentDTO> IndentDTO = new List<IndentDTO>();

            try
            {
                string json = "";
                List = productionDAL.GetWorkOrderForProcessBasedonProcessGroup(ProcessGroupId, LoginDTO);
                if (List.Count == 0)
                {
                    throw new ValidationFaliedException("No Data Found for given processgroup filter.");

                }
                for (int i = 0; i < List.Count; i++)
                {
                    IndentDTO Dto = new IndentDTO();
                    // IndentBLL.Get returns the indent as a JSON string. It is parsed back into an
                    // IndentDTO so that all indents can be serialised together as one list.
                    string Json = indentbll.Get(List[i].Id, LoginDTO);
                    Dto = commonFunction.JsonDeserializerString<IndentDTO>(Json);
                    IndentDTO.Add(Dto);
                }
                json = commonFunction.SerializeJson<List<IndentDTO>>(IndentDTO);
                return json;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The finally block clears the local references whether the method returns or
                // throws.
                commonFunction = null;
                List = null;
                productionDAL = null;
                indentbll = null;

            }


        }

        #region ProductionCustomizedPost

        /// <summary>
        /// Hands straight to AsynchProductionCustomizedPost on the calling thread and returns its
        /// result ("Posted") or lets its exception through.
        /// </summary>
        public string ProductionCustomizedPost(LoginDTO LoginDTO)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                return AsynchProductionCustomizedPost(LoginDTO);

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


        /// <summary>
        /// Runs the whole import first; that step commits or rolls back each row itself. Only
        /// afterwards is a fresh session opened to record a success event and send the summary
        /// mail. On success the return value is always "Posted", even when some rows failed; those
        /// failures appear only in the mailed message.
        /// </summary>
        public string AsynchProductionCustomizedPost(LoginDTO LoginDTO)
        {

            IGenericLazyLoadingFrameDAL Generic = null;
            ICommonFunctionFrameDAL commonfunction = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO frameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {

                // Message holds one line per staged row, saying whether it posted and with which
                // number, or why it failed.
                string Message = ProcessProductionCustomizedPost(LoginDTO);


                // The session is opened after processing, so if processing throws, Generic is
                // still null and the catch block sends the failure mail without any rollback.
                Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Builds the success event log entry for the current user, machine and work OU
                // under a fixed event type id; the same id is passed to the summary mail below.
                EventLogDTO EventLogDTO = frameDLLEventLogDTO.FillEventLog("Production Customized Post Completed Successfully..", "", -1, LoginDTO.UserId, "", "", "Production Customized Post Completed Successfully..", LoginDTO.MachineIP, -1399999288, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);

                EventLog EventLogPoco = commonfunction.GenericConversionDToToPoco<EventLog>(EventLogDTO);

                Generic.SaveWithoutEvent<EventLog>(EventLogPoco, LoginDTO);

                // Commit comes before the mail is sent, so the event log entry is saved even if
                // sending the mail throws. In that case the catch block calls Rollback after the
                // commit and sends a failure mail as well.
                Generic.Commit();

                commonfunction.GenerateMail(LoginDTO, "Production Customized Post Completed Finished..Check Log for Details..", -1399999288, null, Message, "", "");
            
                return "Posted";
            }
            catch (Exception ex)
            {
                if (Generic != null)
                {
                    Generic.Rollback();
                }
                // The failure mail uses a different fixed event type id from the success path. The
                // exception is then thrown again to the caller.
                GenerateMailError(LoginDTO, "Production Customized Post failed to complete", -1399999287, ex, "", "");
                throw ex;
            }
            finally
            {
                Generic = null;
                commonfunction = null;
                frameDLLEventLogDTO = null;
            }

        }

        /// <summary>
        /// Posts every staged production row that has no production id yet (PRODUCTIONID = 0) and
        /// returns a text log of each outcome. Each row gets its own session and commit, so a
        /// failing row is rolled back alone and the loop goes on with the next one.
        /// </summary>
        private string ProcessProductionCustomizedPost(LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL Generic = null;
            IGenericLazyLoadingFrameDAL Generic1 = null;
            string query = "";
            IList<ProductionImportDTO> ProductionImportDTO = null;
            string Message = "";
            try
            {

                // This first session is only for reading the staged rows; it is committed before
                // any posting begins.
                Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);



                // Joins each unposted staging row to its indent to get the indent number for
                // messages. Dates are turned into dd-Mon-yyyy text by style 106 with the spaces
                // swapped for dashes, and times go through dbo.Minutestoduration.
                query = @"select
        A.Z_PRODUCTIONID as ProductionImportId,
        A.INDENTID as IndentId,
        b.INDENTNUMBER as IndentNumber,
        A.OUID as  OuId,
        A.PERIODID as PeriodId,
        A.BIZTRANSACTIONTYPEID as BIZTransactionTypeId,
        A.PRODUCTIONID as ProductionId,
        A.PRODUCTIONNUMBER as ProductionNumber,
        REPLACE(CONVERT(VARCHAR(20),A.PRODUCTIONDATE,106),' ','-') as ProductionDate,
        A.PRODUCTIONTYPE as ProductionType,
        A.PRODUCTIONREMARKS as ProductionRemarks,
        A.SHIFTID as ShiftId,
        A.PRODUCEQUANTITY as ProduceQuantity,
        A.GOODQUANTITY as GoodQuantity,
        A.REJECTEDQUANTITY as RejectedQuantity,
        A.REWORKQUANTITY as ReworkQuantity,
        A.OTHERQUANTITY as OtherQuantity,
        A.EXCESSSHORTAGEQUANTITY as ExcessShortageQuantity,
        REPLACE(CONVERT(VARCHAR(20),A.STARTDATE,106),' ','-') as StartDate,
        [dbo].Minutestoduration(A.STARTTIME) as StartTime,
        REPLACE(CONVERT(VARCHAR(20),A.ENDDATE,106),' ','-') as EndDate,
        [dbo].Minutestoduration (A.ENDTIME) as EndTime,
        A.RESOURCETYPEID as ResourceTypeId,
        A.RESOURCEID as ResourceId,
        A.MACHINEID as MachineId,
        A.EMPLOYEEID as EmployeeId,
        A.OPERATIONID as OperationId,
        A.ISDISMANTLINGPRODUCTION as IsDismantlingProduction
        
        from
        Z_PRODUCTION A,TINDENT B
        where 1=1
        AND A.INDENTID=B.INDENTID
        and A.PRODUCTIONID=0";


                // An empty result makes the loop below do nothing, and the method then returns an
                // empty message.
                ProductionImportDTO = Generic.ExceuteSelectQuery<ProductionImportDTO>(query, LoginDTO);
                Generic.Commit();

                for (int i = 0; i < ProductionImportDTO.Count; i++)
                {
                    try
                    {


                        // A new session is created for every row, so one row's failure and
                        // rollback leave rows already committed untouched.
                        Generic1 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
   
                        // Saves the production for this staging row in Generic1 and returns its
                        // production number, which is used to find and mark the staging row below.
                        string ProductionNumber = SaveProductionDuringImport(ProductionImportDTO[i], LoginDTO, Generic1);

                        // Writes the production number and the new PRODUCTIONID back into the
                        // staging table, which takes the row out of the PRODUCTIONID = 0 filter on
                        // later runs. Only Z_PRODUCTION rows whose ProductionNumber already equals
                        // the returned number and whose transaction type matches the TPRODUCTION
                        // row are updated.
                        query = @"UPDATE
       Z_PRODUCTION
            SET ProductionNumber = ':productionnumber', ProductionId = TPRODUCTION.PRODUCTIONID
         FROM TPRODUCTION WHERE 1=1
        AND Z_PRODUCTION.ProductionNumber=TPRODUCTION.ProductionNumber
        AND TPRODUCTION.BIZTransactionTypeId= Z_PRODUCTION.BIZTransactionTypeId
        AND TPRODUCTION.ProductionNumber= ':productionnumber'";
                        // A null production number becomes an empty string, and single quotes are
                        // doubled because the value is placed inside quoted SQL literals.
                        query = query.Replace(":productionnumber", (ProductionNumber ?? "").Replace("'", "''"));

                        Generic1.ExceuteQuery(query, LoginDTO);
                        // Committing here makes the saved production and the staging update
                        // permanent together for this row, before the next row starts.
                        Generic1.Commit();
                        Message = Message + "\r\n Prouction Post done for IndentNumber: " + ProductionImportDTO[i].IndentNumber + "  with Number: " + ProductionNumber;
                    }

                    catch (Exception ex)
                    {
                        // Prefers the inner exception's message when there is one, since the outer
                        // exception's message may be less specific.
                        if (ex.InnerException != null)
                        {
                            Message = Message + "\r\n Prouction Post failed for IndentNumber: " + ProductionImportDTO[i].IndentNumber + "  due to " + ex.InnerException.Message;
                        }
                        else
                        {
                            Message = Message + "\r\n Prouction Post failed for IndentNumber: " + ProductionImportDTO[i].IndentNumber + "  due to " + ex.Message;
                        }

                        if (Generic1 != null)
                        {
                            // Rolls back only this row's session; rows already committed stay
                            // posted, and the loop goes on with the next row.
                            Generic1.Rollback();
                        }

                    }
                }


                return Message;
            }

            catch (Exception ex)
            {
                // Reached only when the read or its commit fails, since per-row failures are
                // caught inside the loop.
                if (Generic != null) { Generic.Rollback(); }
                throw ex;
            }
            finally
            {
                Generic = null;
                Generic1 = null;
                query = "";
                ProductionImportDTO = null;
                Message = "";
            }
        }

        /// <summary>
        /// Builds a plain-text failure mail and sends it through the common mail function. With an
        /// Error, the body has the subject, the error message and, when present, the full inner
        /// exception. Without one, it reports only a validation failure.
        /// </summary>
        private void GenerateMailError(LoginDTO LoginDTO, string Subject, int EventTypeId, Exception Error, string Path, string FileName)
        {
            ICommonFunctionFrameDAL commonfunction = new CommonFunctionFrameDAL();
            try
            {

                string Message = "";
                if (Error != null)
                {
                    Message = "Hi\r\n" + Subject + " error occured\r\n\r\nError Message: " + Error.Message + "\r\n\r\n";
                    if (Error.InnerException != null)
                    {
                        // Joining the inner exception to a string calls its ToString, so the mail
                        // shows its type, message and stack trace, not just the message.
                        Message = Message + "Inner Exception: " + Error.InnerException + "\r\n\r\n\r\n";
                    }
                }
                else
                {
                    Message = "Hi\r\nValidation Failed\r\n";
                }


                // Path and FileName are passed through unchanged, and the fourth argument is null.
                commonfunction.GenerateMail(LoginDTO, Subject, EventTypeId, null, Message, Path, FileName);
            }

            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonfunction = null;
            }
        }
        //Runs after the asynchronous operation has completed
        private void getresultProductionCustomizedPost_Completed(object sender, AsyncFuncCompletedEventArgs<string> e)
        {
            // Logs the result of the async run: an error is logged at Error level, while a
            // cancellation and a normal finish are logged at Trace level.
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                if (e.Error != null)
                {
                    LoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Error, null);


                }
                else if (e.Cancelled)
                {
                    LoggingDTO.Write("Production Customized Post Cancelled", FrameworkEnumDTO.LogLevel.Trace, null);
                }
                else
                {

                    LoggingDTO.Write("Production Customized Post  Finsihed>>", FrameworkEnumDTO.LogLevel.Trace, null);
                }
            }
            catch (Exception ex)
            {
                // If logging itself fails, that failure's message is logged at Trace level and the
                // exception is thrown again to the code that raised the completion event.
                LoggingDTO.Write(ex.Message, FrameworkEnumDTO.LogLevel.Trace, null);
                throw ex;

            }
        }

        #endregion




    }
}
