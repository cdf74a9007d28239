/*
 * Saves a packing document, new or edited, and everything tied to it inside one persistence
 * session, which is either passed in by the caller or created here. Pack numbers are first cut to
 * one entry per pack number. Unless the call is in pick-slip mode, each detail's FIFO lot
 * quantities must also add up to its pack number's quantity. The packing then gets its id and
 * audit fields, and it may get a new lot. Pack numbers are saved and the returned ids are mapped
 * back onto the DTO, then stock and pack numbers are posted. Multi-lot details are merged into a
 * new lot, FIFO consumption is recorded and the old pack number statuses are updated. Any
 * exception rolls the session back and is rethrown.
 */
using System;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.DTO.Pack;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.Constant;
using TalraVia.Poco;
using Evrenia.AdminDAL;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.Constant;
using Evrenia.FrameworkDAL.CustomCode.Authentication;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.Criteria;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.MMBLL.Lot;
using TalraVia.DTO.Lot;
using TalraVia.CustomCode.Lot;
using TalraVia.DTO.LotDetail;
using TalraVia.CustomCode.LotDetail;
using Evrenia.MMBLL.PackDetail;
using TalraVia.CustomCode.PackDetail;
using System.Data;
using Evrenia.MMBLL.Stock;
using TalraVia.DTO.Stock;
using TalraVia.CustomCode.Stock;
using Evrenia.MMBLL.ItemStock;
using TalraVia.DTO.MMHead;
using TalraVia.CustomCode.MMHead;
using TalraVia.DTO.Item;
using Evrenia.MMBLL.Item;
using Evrenia.FrameworkDAL;
using TalraVia.DTO.ItemStock;
using System.Linq.Expressions;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using TalraVia;
using Evrenia.AdminBLL;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Newtonsoft.Json;
using System.Dynamic;
using Evrenia.FAMDAL.Poco;
using TalraVia.CustomCode.Item;

namespace Evrenia.MMBLL.Packing
{
    using LotType = TalraVia.Poco.LotType;
    using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
    public partial class PackingBLL : IPackingBLL
    {
        #region IPackingBLL Save
         /// <summary>
         /// Returns the packing number that is finally held on the persisted record. When GenLazy
         /// is supplied, the caller owns the session and this method never commits it. On error it
         /// still rolls that session back.
         /// </summary>
         private string PackingSaveNew(PackingDTO PackingDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenLazy = null)
        {
            // Stays null until the session is chosen below, so a failed quantity check skips the
            // Rollback in the catch block.
            IGenericLazyLoadingFrameDAL _ObjPrg = null;
            ICommonFunctionFrameDAL _ObjPerf = new CommonFunctionFrameDAL();
            IAuthenticationDAL _ObjAuth = new AuthenticationDAL();
            IFillFrameDLLEventLogDTO _ObjFillEvent = new FillFrameDLLEventLogDTO();
            IVnoGenerationDLL _ObjVnoGeneration = new VnoGenerationDLL();
            IPackDetailLib _objPackDetl = new PackDetailLib();
            IStockLib _objStock = new StockLib();
            // Collects pack numbers in the order their ids are assigned. It later replaces
            // PackNumberArray, so stock posting and the pack number update see this list and not
            // the incoming one.
            List<PackNumberDTO> ListPackNumberDTO = new List<PackNumberDTO>();
            try
            {
                // Keeps a reference to the incoming list with its duplicates. The new
                // Packing-class path searches it to give every duplicate the id of its kept entry.
                List<PackNumberDTO> objResult = PackingDTO.PackNumberArray;
                // Groups by PackNumberNumber and keeps the first object of each group, which is
                // the same reference as in objResult. For example, numbers A, A, B become A, B.
                var ListPackNumberArray = objResult.GroupBy(Current => new { Current.PackNumberNumber }).Select(g => g.First()).ToList();
                PackingDTO.PackNumberArray = ListPackNumberArray;
                // This check runs only when IsPickSlip is 0.
                if (PackingDTO.IsPickSlip == 0)
                {
                for (int k = 0; k < PackingDTO.PackNumberArray.Count; k++)
                  {
                    // The quantity is a double, so it is converted to decimal before it is
                    // compared exactly with the decimal lot sum.
                    double OrderQtyForPackNumberId = PackingDTO.PackNumberArray[k].PackNumberQuantity;
                    string ProductionOrder = PackingDTO.PackNumberArray[k].MMHeadNumber;
                    for (int j = 0; j < PackingDTO.PackNumberArray[k].PackDetailArray.Count; j++)
                     {
                                    // Each detail's lots are compared with the whole pack number
                                    // quantity. With a quantity of 10, lots of 4 and 6 pass, while
                                    // 4 and 5 throw. An empty lot list sums to 0 and passes only
                                    // when the quantity is 0.
                                    decimal BatchQtyForPackNumberId = 0;
                                    for (int Rowno = 0; Rowno < PackingDTO.PackNumberArray[k].PackDetailArray[j].AutoFifoLotDTOArray.Count; Rowno++)
                                    {
                                        BatchQtyForPackNumberId = BatchQtyForPackNumberId + PackingDTO.PackNumberArray[k].PackDetailArray[j].AutoFifoLotDTOArray[Rowno].LotQuantity;
                                    }

                                    if (Convert.ToDecimal(OrderQtyForPackNumberId) != BatchQtyForPackNumberId)
                                    {
                                        throw new MethodNotAllowedException("Batch and Order Quantity Mismatch for Order Number: " + ProductionOrder + " ..Please click on FIFO Load button again..");
                                    }
                                }
                            }
                        }

                // A session made here is committed at the end. A passed-in session is left for the
                // caller to commit.
                if (GenLazy == null)
                {
                    _ObjPrg = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                }
                else
                {
                    _ObjPrg = GenLazy;
                }
                TalraVia.Poco.Packing Packing = _ObjPerf.GenericConversionDToToPoco<TalraVia.Poco.Packing>(PackingDTO);
                // Captured before a new id is assigned. Zero selects the insert branch below, even
                // after Packing.Id has been replaced.
                int PackingId = Packing.Id;
                if (Packing.Id == 0)
                {
                    // Reserves one number from the PACKING counter and uses its start as the new
                    // id.
                    AutoNumberDTO AutoNumberDTO = _ObjPrg.GetNumber(1, "PACKING", LoginDTO);
                    Packing.Id = AutoNumberDTO.StartNumber;
                }
                // One UTC timestamp and user are used for both the created and modified fields, on
                // inserts and on updates alike.
                DateTime CurrentTime = System.DateTime.UtcNow;
                int UserId = _ObjAuth.GetUserId(LoginDTO, LoginDTO.UserCode);
                Packing.CreatedById = UserId;
                Packing.CreatedOn = CurrentTime;
                Packing.ModifiedById = UserId;
                Packing.ModifiedOn = CurrentTime;

                int EventType = 0;                
                // At least one row must come back, because index 0 is read on the next line before
                // any Count check.
                IList<BIZTransactionType> listBIZTransactionType = _ObjPrg.GetCondition<BIZTransactionType>("Id", Packing.BizTransactionType.Id, OperationType.EqualTo, LoginDTO);
                LotType LotTypeObj = _ObjPrg.Get<LotType>(listBIZTransactionType[0].LotType.Id, LoginDTO, null);
                // A new lot is made only when the DTO asks for one with LotId -1 and also supplies
                // a lot number.
                if (PackingDTO.LotId == -1 && PackingDTO.LotLotNumber != null)
                {

                    LotDTO LotDTO = new LotDTO();
                    // Numbering type 0 builds the lot number from the lot type and ignores the
                    // number the DTO supplied. For example, Prefix "PK", Suffix "X" and FromNumber
                    // "100" give "PKX100", and 101 is stored back. FromNumber must parse as an
                    // int; "007" is stored back as 8.
                    if (LotTypeObj.LotNumberingType == 0)
                    {
                        LotDTO.LotTypeId = listBIZTransactionType[0].LotType.Id;
                        string lotnumbertemp = LotTypeObj.FromNumber;
                        string lotnumber = LotTypeObj.Prefix + LotTypeObj.Suffix + LotTypeObj.FromNumber;
                        LotDTO.LotLotNumber = lotnumber;
                        int lotnumberincrement = int.Parse(lotnumbertemp);
                        lotnumberincrement = lotnumberincrement + 1;


                        ILotDAL ObjLotDAL = new LotDAL();
                        string lotnoupdate = ObjLotDAL.UpdateLotType(lotnumberincrement, LotTypeObj.Id);
                        // Runs inside the same session, so a later failure rolls back the counter
                        // change as well.
                        _ObjPrg.ExceuteUpdateQuery(lotnoupdate, LoginDTO);
                    }
                    else
                    {
                        LotDTO.LotLotNumber = PackingDTO.LotLotNumber;
                    }
                    LotDTO.LotLotDate = Packing.PackingDate;
                    // The expiry is fixed at 31 December 9999.
                    LotDTO.LotLotExpiryDate = new DateTime(9999, 12, 31);
                    LotDTO.ItemId = PackingDTO.ItemId;
                    LotDTO.SKUId = PackingDTO.SKUId;
                    LotDTO.LotRemarks = PackingDTO.PackingRemarks;

                    LotDTO.ProcessId = -1;

                    // The lot takes its version, status and audit fields from the packing, which
                    // were set above.
                    LotDTO.LotVersion = Packing.Version;
                    LotDTO.LotStatus = Packing.Status;
                    LotDTO.LotCreatedById = Packing.CreatedById;
                    LotDTO.LotCreatedOn = Packing.CreatedOn;
                    LotDTO.LotModifiedById = Packing.ModifiedById;
                    LotDTO.LotModifiedOn = Packing.ModifiedOn;
                    ILotBLL _objLot = new LotBLL();
                    // The new lot id is written to both the DTO and Packing.Lot, so Packing.Lot
                    // must already be non-null.
                    PackingDTO.LotId = _objLot.LotSave(LotDTO, LoginDTO, _ObjPrg);
                    Packing.Lot.Id = PackingDTO.LotId;


                    // A single lot detail, serial 1, links the packing to the new lot. Quantity,
                    // good quantity and pack quantity all equal the total gross weight, and the
                    // rejected, rework and other quantities are zero.
                    List<LotDetailDTO> LotDetailDTOList = new List<LotDetailDTO>();
                    LotDetailDTO LotDetailDTO = new LotDetailDTO();

                    LotDetailDTO.BizTransactionTypeId = PackingDTO.BizTransactionTypeId;
                    LotDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectPacking;
                    LotDetailDTO.LotDetailObjectHeaderId = Packing.Id;
                    LotDetailDTO.ObjectTypeId = EntityConstant.ObjectPacking;
                    LotDetailDTO.LotDetailObjectId = Packing.Id;
                    LotDetailDTO.LotDetailSlNo = 1;
                    LotDetailDTO.LotId = PackingDTO.LotId;
                    LotDetailDTO.LotDetailQuantity = PackingDTO.PackingTotalGrossWeight; 
                    LotDetailDTO.LotDetailGoodQuantity = PackingDTO.PackingTotalGrossWeight;
                    LotDetailDTO.LotDetailRejectedQuantity = 0;
                    LotDetailDTO.LotDetailReworkQuantity = 0;
                    LotDetailDTO.LotDetailOtherQuantity = 0;
                    LotDetailDTO.PackId = PackingDTO.PackId;
                    LotDetailDTO.LotDetailPackQuantity = PackingDTO.PackingTotalGrossWeight;
                    LotDetailDTO.LotDetailStockLedgerNumber = PackingDTO.PackingPackingNumber;
                    LotDetailDTO.LotDetailStockLedgerDate = PackingDTO.PackingPackingDate;
                    LotDetailDTO.LotDetailReferenceNumber = PackingDTO.PackingReferenceNumber;
                    LotDetailDTO.LotDetailReferenceDate = PackingDTO.PackingReferenceDate;
                    LotDetailDTO.PartyBranchId = -1;
                    LotDetailDTO.OUId = LoginDTO.WorkOUId;
                    LotDetailDTO.StoreId = PackingDTO.StoreId;

                    LotDetailDTOList.Add(LotDetailDTO);
                    _objLot.LotDetailSave(LotDetailDTOList, LoginDTO, 0, _ObjPrg);
                }
                // Serialised after any new lot id has been set, so the event log holds the final
                // LotId.
                string DtoString = _ObjPerf.SerializeJson<PackingDTO>(PackingDTO);
                if (PackingId == 0)
                {
                    // This event log is not written here. It is handed to Save with the packing
                    // record.
                    EventLogDTO EventLogPacking = _ObjFillEvent.FillEventLog("Save Packing with Number" + ">>" + PackingDTO.PackingPackingNumber, "", -1, (LoginDTO.UserId), "", "", DtoString, LoginDTO.MachineIP, EventTypeConstant.SavePackingEventTypeId, -1, -1, Packing.Id, -1, -1, LoginDTO);

                    if (listBIZTransactionType.Count > 0)
                    {
                        // Generation type 0 takes the next number from the transaction type's
                        // series within this session. Any other type keeps the number from the
                        // DTO.
                        if (listBIZTransactionType[0].NOGenerationType == 0)
                        {
                            Packing.PackingNumber = _ObjVnoGeneration.GetNextVnoWithSameSession(Packing.BizTransactionType.Id, Packing.PackingDate, LoginDTO, _ObjPrg);
                        }
                    }
                    if (listBIZTransactionType[0].BIZTransactionTypeClassId == BizTransactionClassConstant.Packing)
                    {
                        // Only an empty string falls back to the packing number as the base for
                        // pack numbers; null does not.
                        if (PackingDTO.PackingPackNumberNumber == "")
                        {
                            PackingDTO.PackingPackNumberNumber = Packing.PackingNumber;
                            Packing.PackNumberNumber = Packing.PackingNumber;
                        }
                        // Mode 0 returns comma-separated ids, one for each kept pack number in the
                        // same order. Any other count stops the save before ids are mapped.
                        string PackNumberUID1 = _objPackDetl.PackNumberSaveNew(PackingDTO, Packing, EntityConstant.ObjectPacking, 0, LoginDTO, _ObjPrg);
                        string[] PackNumberUIDArray = PackNumberUID1.Split(',');
                        if (PackNumberUIDArray.Length != PackingDTO.PackNumberArray.Count)
                        {

                            throw new ArrayTypeMismatchException(ExceptionMessages.UNIB0110);
                        }
                        // For each kept pack number i, every incoming entry with the same number
                        // gets id i and the name base + "/" + (i+1). With base "PK-5" and two pack
                        // numbers, the names are "PK-5/1" and "PK-5/2". The duplicates are added
                        // to the rebuilt list too.
                        for (int i = 0; i < PackingDTO.PackNumberArray.Count; i++)
                        {
                            Packing.PackNumberId = Convert.ToInt32(PackNumberUIDArray[i]);
                            // The kept entry is the first object of its group, so it is itself in
                            // FiltetList. Renaming it in the inner loop also changes the name that
                            // later details copy.
                            List<PackNumberDTO> FiltetList = objResult.FindAll(DTO => DTO.PackNumberNumber == PackingDTO.PackNumberArray[i].PackNumberNumber);
                            for (int k = 0; k < FiltetList.Count; k++)
                            {
                                FiltetList[k].PackNumberId = Convert.ToInt32(PackNumberUIDArray[i]);
                                for (int j = 0; j < FiltetList[k].PackDetailArray.Count; j++)
                                {
                                    // Renaming happens only inside the detail loop, so an entry
                                    // with no details keeps its incoming number.
                                    FiltetList[k].PackNumberNumber = PackingDTO.PackingPackNumberNumber + "/" + Convert.ToString(i + 1);
                                    FiltetList[k].PackDetailArray[j].PackNumberNumber = PackingDTO.PackNumberArray[i].PackNumberNumber;
                                    FiltetList[k].PackDetailArray[j].PackDetailPackNumberId = Convert.ToInt32(PackNumberUIDArray[i]);
                                }
                                ListPackNumberDTO.Add(FiltetList[k]);
                            }
                            // This touches the same object as FiltetList[0], so the values match.
                            // Packing ends holding the last pack number's id and name.
                            PackingDTO.PackNumberArray[i].PackNumberId = Convert.ToInt32(PackNumberUIDArray[i]);
                            for (int j = 0; j < PackingDTO.PackNumberArray[i].PackDetailArray.Count; j++)
                            {
                                PackingDTO.PackNumberArray[i].PackNumberNumber = PackingDTO.PackingPackNumberNumber + "/" + Convert.ToString(i + 1);
                                PackingDTO.PackNumberArray[i].PackDetailArray[j].PackNumberNumber = PackingDTO.PackNumberArray[i].PackNumberNumber;
                                PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailPackNumberId = Convert.ToInt32(PackNumberUIDArray[i]);
                                Packing.PackNumberNumber = PackingDTO.PackNumberArray[i].PackNumberNumber;
                            }
                        }
                    }

                    else if (listBIZTransactionType[0].BIZTransactionTypeClassId == BizTransactionClassConstant.PackingProduction)
                    {
                        // In the production class, only the ids are assigned. No renumbering is
                        // done.
                        string PackNumberUID1 = _objPackDetl.PackNumberSaveNew(PackingDTO, Packing, EntityConstant.ObjectPacking, 0, LoginDTO, _ObjPrg);

                        // The returned ids must match the kept pack numbers one for one. Each kept
                        // entry is added once, without its duplicates.
                        string[] PackNumberUIDArray = PackNumberUID1.Split(',');
                        if (PackNumberUIDArray.Length != PackingDTO.PackNumberArray.Count)
                        {

                            throw new ArrayTypeMismatchException(ExceptionMessages.UNIB0110);
                        }
                        for (int i = 0; i < PackingDTO.PackNumberArray.Count; i++)
                        {
                            PackingDTO.PackNumberArray[i].PackNumberId = Convert.ToInt32(PackNumberUIDArray[i]);
                            ListPackNumberDTO.Add(PackingDTO.PackNumberArray[i]);
                        }

                    }

                    // The packing is saved and flushed first, so that the direct status update
                    // that follows finds the row in the database. EventType 0 tells the stock and
                    // pack number updates that this is an insert.
                    _ObjPrg.Save<TalraVia.Poco.Packing>(Packing, LoginDTO, EventLogPacking);
                    EventType = 0;
                    _ObjPrg.SessionFlush();
                    _ObjPrg.ExceuteQuery("UPDATE TPACKING SET STATUS=1 where PACKINGID=" + Packing.Id, LoginDTO);


                }
                else
                {
                    // Update event, used by SaveOrUpdateGeneric further down.
                    EventLogDTO EventLogPacking = _ObjFillEvent.FillEventLog("Update Packing with Number" + ">>" + PackingDTO.PackingPackingNumber, "", -1, (LoginDTO.UserId), "", "", DtoString, LoginDTO.MachineIP, EventTypeConstant.UpdatePackingEventTypeId, -1, -1, Packing.Id, -1, -1, LoginDTO);
                    #region PackNumber Update/ Save

                    if (listBIZTransactionType[0].BIZTransactionTypeClassId == BizTransactionClassConstant.Packing)
                    {
                        // On update the base for pack numbers is always reset to the packing
                        // number, whatever the DTO held.
                        PackingDTO.PackingPackNumberNumber = Packing.PackingNumber;
                        // Mode 1 asks for pack numbers that already exist. The id and naming rules
                        // then follow the insert path, but without the duplicate lookup.
                        string PackNumberUID = _objPackDetl.PackNumberSaveNew(PackingDTO, Packing, EntityConstant.ObjectPacking, 1, LoginDTO, _ObjPrg);
                        string[] PackNumberUIDArray = PackNumberUID.Split(',');
                        if (PackNumberUIDArray.Length != PackingDTO.PackNumberArray.Count)
                        {

                            throw new ArrayTypeMismatchException(ExceptionMessages.UNIB0110);
                        }
                        for (int i = 0; i < PackingDTO.PackNumberArray.Count; i++)
                        {
                            Packing.PackNumberId = Convert.ToInt32(PackNumberUIDArray[i]);
                            PackingDTO.PackNumberArray[i].PackNumberId = Convert.ToInt32(PackNumberUIDArray[i]);
                            for (int j = 0; j < PackingDTO.PackNumberArray[i].PackDetailArray.Count; j++)
                            {
                                PackingDTO.PackNumberArray[i].PackNumberNumber = PackingDTO.PackingPackNumberNumber + "/" + Convert.ToString(i + 1);
                                PackingDTO.PackNumberArray[i].PackDetailArray[j].PackNumberNumber = PackingDTO.PackNumberArray[i].PackNumberNumber;
                                PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailPackNumberId = Convert.ToInt32(PackNumberUIDArray[i]);
                                Packing.PackNumberNumber = PackingDTO.PackNumberArray[i].PackNumberNumber;
                            }
                            // Each pack number is added once to ListPackNumberDTO, including one
                            // with no details.
                            ListPackNumberDTO.Add(PackingDTO.PackNumberArray[i]);
                        }
                    }
                    else if (listBIZTransactionType[0].BIZTransactionTypeClassId == BizTransactionClassConstant.PackingProduction)
                    {
                        // In production update, only pack numbers still at id 0 take the returned
                        // id; existing ids are kept. Every pack number is added to the rebuilt
                        // list.
                        string PackNumberUID1 = _objPackDetl.PackNumberSave(PackingDTO, Packing, EntityConstant.ObjectPacking, 1, LoginDTO, _ObjPrg);
                        string[] PackNumberUIDArray = PackNumberUID1.Split(',');
                        if (PackNumberUIDArray.Length != PackingDTO.PackNumberArray.Count)
                        {

                            throw new ArrayTypeMismatchException(ExceptionMessages.UNIB0110);
                        }
                        for (int i = 0; i < PackingDTO.PackNumberArray.Count; i++)
                        {
                            if (PackingDTO.PackNumberArray[i].PackNumberId == 0)
                            {
                                Packing.PackNumberId = Convert.ToInt32(PackNumberUIDArray[i]);
                                PackingDTO.PackNumberArray[i].PackNumberId = Convert.ToInt32(PackNumberUIDArray[i]);
                            }
                            ListPackNumberDTO.Add(PackingDTO.PackNumberArray[i]);
                        }
                    }

                    // Moves every lot detail that shares a lot with this packing's lot details
                    // onto Packing.Lot.Id. The second statement sets that lot's item and SKU, and
                    // both are sent in one call. Packing.Lot, Item and SKU must be non-null.
                    string UpdateQuery = "UPDATE TLOTDETAIL SET LOTID=" +
                        Packing.Lot.Id + " WHERE LOTID IN (SELECT LOTID FROM TLOTDETAIL WHERE OBJECTTYPEID=" + EntityConstant.ObjectPacking + " AND OBJECTID=" + Packing.Id + ")";

                    UpdateQuery = UpdateQuery + "UPDATE TLOT SET ITEMID=" + Packing.Item.Id + ",SKUID=" +
                        Packing.SKU.Id + " WHERE LOTID IN (" + Packing.Lot.Id + ")";
                    _ObjPrg.ExceuteUpdateQuery(UpdateQuery, LoginDTO);


                    // Deletes this packing's existing lot details and pack details for the fixed
                    // type ids in these queries. This runs before StockSave and PackNumberUpdate,
                    // which then receive EventType 1.
                    _ObjPrg.ExceuteUpdateQuery("DELETE FROM TLOTDETAIL WHERE BIZTRANSACTIONTYPEID=" + Packing.BizTransactionType.Id + " AND OBJECTHEADERTYPEID=-1399999916"
                                    + " AND OBJECTHEADERID=" + Packing.Id + " AND OBJECTTYPEID=-1899996087", LoginDTO);
                    _ObjPrg.ExceuteUpdateQuery("DELETE FROM TPACKDETAIL WHERE BIZTRANSACTIONTYPEID=" + Packing.BizTransactionType.Id + " AND OBJECTHEADERTYPEID=-1399999916"
                                    + " AND OBJECTHEADERID=" + Packing.Id + " AND OBJECTTYPEID=-1399999916", LoginDTO);

                            // EventType 1 tells the stock and pack number updates that this is an
                            // update.
                            _ObjPrg.SaveOrUpdateGeneric(Packing, LoginDTO, EventLogPacking);
                            EventType = 1;
                        
                    #endregion

                }
                // From here on, PackNumberArray is the rebuilt list.
                PackingDTO.PackNumberArray = ListPackNumberDTO;
                // Uses the rebuilt pack number list, and it must run before the lot merge that
                // follows.
                _objStock.StockSave(PackingDTO, Packing, EventType, EntityConstant.ObjectPacking, LoginDTO, _ObjPrg);
                _objPackDetl.PackNumberUpdate(PackingDTO, Packing, EntityConstant.ObjectPacking, EventType, LoginDTO, _ObjPrg);
                // Flushes pending writes so that the direct queries below see them.
                _ObjPrg.SessionFlush();
              


                // transfer the existing packdetail lot into single new lot if packctint lot is having multiple lots
                for (int j = 0; j < PackingDTO.PackNumberArray.Count; j++)
                {
                    // Only pack numbers whose first detail has a real lot (not 0 and not -1) are
                    // considered. A merge follows only when the details carry more than one
                    // distinct LotNumber.
                    if (PackingDTO.PackNumberArray[j].PackDetailArray != null)
                    {
                        if (PackingDTO.PackNumberArray[j].PackDetailArray.Count > 0)
                        {
                            if (PackingDTO.PackNumberArray[j].PackDetailArray[0].LotId != 0 && PackingDTO.PackNumberArray[j].PackDetailArray[0].LotId != -1)
                            {
                                List<PackDetailDTO> LOTListItems = PackingDTO.PackNumberArray[j].PackDetailArray.GroupBy(Current => new { Current.LotNumber }).Select(g => g.First()).ToList();
                                if (LOTListItems.Count > 1)
                                {
                                    // A fresh LotBLL is used for each pack number that is merged.
                                    ILotBLL _objLot = new LotBLL();
                                    string LotNumber = "";
                                    // Each detail becomes its own lot detail with StockPostType 1
                                    // and serial i+1. Each is saved in its own single-item list
                                    // call.
                                    for (int i = 0; i < PackingDTO.PackNumberArray[j].PackDetailArray.Count; i++)
                                    {
                                        List<LotDetailDTO> LotDetailDTOList = new List<LotDetailDTO>();
                                        LotDetailDTO LotDetailDTO = new LotDetailDTO();

                                        LotDetailDTO.BizTransactionTypeId = PackingDTO.BizTransactionTypeId;
                                        LotDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectPacking;
                                        LotDetailDTO.LotDetailObjectHeaderId = Packing.Id;
                                        LotDetailDTO.ObjectTypeId = EntityConstant.ObjectPacking;
                                        LotDetailDTO.LotDetailObjectId = Packing.Id;
                                        LotDetailDTO.LotDetailSlNo = Convert.ToInt16(i + 1);
                                        LotDetailDTO.LotId = PackingDTO.PackNumberArray[j].PackDetailArray[i].LotId;
                                        if (i == 0)
                                        {
                                            // Lot numbers are joined with commas in detail order,
                                            // repeats included. For example, L1, L2, L1 gives
                                            // "L1,L2,L1".
                                            LotNumber = PackingDTO.PackNumberArray[j].PackDetailArray[i].LotNumber;
                                        }
                                        else
                                        {
                                            LotNumber = LotNumber + ',' + PackingDTO.PackNumberArray[j].PackDetailArray[i].LotNumber;
                                        }

                                        LotDetailDTO.LotDetailQuantity = PackingDTO.PackNumberArray[j].PackDetailArray[i].PackDetailQuantity;
                                        LotDetailDTO.LotDetailGoodQuantity = PackingDTO.PackNumberArray[j].PackDetailArray[i].PackDetailGoodQuantity;
                                        LotDetailDTO.LotDetailRejectedQuantity = PackingDTO.PackNumberArray[j].PackDetailArray[i].PackDetailRejectedQuantity;
                                        LotDetailDTO.LotDetailReworkQuantity = PackingDTO.PackNumberArray[j].PackDetailArray[i].PackDetailReworkQuantity;
                                        LotDetailDTO.LotDetailOtherQuantity = PackingDTO.PackNumberArray[j].PackDetailArray[i].PackDetailOtherQuantity;
                                        LotDetailDTO.PackId = PackingDTO.PackId;
                                        LotDetailDTO.LotDetailPackQuantity = PackingDTO.PackingTotalGrossWeight;
                                        LotDetailDTO.LotDetailStockLedgerNumber = PackingDTO.PackingPackingNumber;
                                        LotDetailDTO.LotDetailStockLedgerDate = PackingDTO.PackingPackingDate;
                                        LotDetailDTO.LotDetailReferenceNumber = PackingDTO.PackingReferenceNumber;
                                        LotDetailDTO.LotDetailReferenceDate = PackingDTO.PackingReferenceDate;
                                        LotDetailDTO.PartyBranchId = -1;
                                        LotDetailDTO.OUId = LoginDTO.WorkOUId;
                                        LotDetailDTO.StoreId = PackingDTO.StoreId;
                                        LotDetailDTO.LotDetailStockPostType = 1;
                                        LotDetailDTOList.Add(LotDetailDTO);
                                        _objLot.LotDetailSave(LotDetailDTOList, LoginDTO, 0, _ObjPrg);
                                    }
                                    // The merged lot is named after the packing number, and its
                                    // item and SKU come from the pack number, not from the
                                    // packing.
                                    LotDTO LotDTO = new LotDTO();
                                    LotDTO.LotLotNumber = Packing.PackingNumber;
                                    LotDTO.LotLotDate = Packing.PackingDate;
                                    LotDTO.LotLotExpiryDate = new DateTime(9999, 12, 31);
                                    LotDTO.ItemId = PackingDTO.PackNumberArray[j].ItemId;
                                    LotDTO.SKUId = PackingDTO.PackNumberArray[j].SKUId;
                                    LotDTO.LotRemarks = PackingDTO.PackingRemarks;

                                    LotDTO.ProcessId = -1;
                                    LotDTO.LotVersion = Packing.Version;
                                    LotDTO.LotStatus = Packing.Status;
                                    LotDTO.LotCreatedById = Packing.CreatedById;
                                    LotDTO.LotCreatedOn = Packing.CreatedOn;
                                    LotDTO.LotModifiedById = Packing.ModifiedById;
                                    LotDTO.LotModifiedOn = Packing.ModifiedOn;
                                    int LotId = _objLot.LotSave(LotDTO, LoginDTO, _ObjPrg);

                                    List<LotDetailDTO> LotDetailDTOList1 = new List<LotDetailDTO>();
                                    LotDetailDTO LotDetailDTO1 = new LotDetailDTO();

                                    LotDetailDTO1.BizTransactionTypeId = PackingDTO.BizTransactionTypeId;
                                    LotDetailDTO1.ObjectHeaderTypeId = EntityConstant.ObjectPacking;
                                    LotDetailDTO1.LotDetailObjectHeaderId = Packing.Id;
                                    LotDetailDTO1.ObjectTypeId = EntityConstant.ObjectPacking;
                                    LotDetailDTO1.LotDetailObjectId = Packing.Id;
                                    // The serial follows the detail rows, so three details give
                                    // serial 4 here.
                                    LotDetailDTO1.LotDetailSlNo = Convert.ToInt16(PackingDTO.PackNumberArray[j].PackDetailArray.Count + 1);
                                    LotDetailDTO1.LotId = LotId;
                                    // Quantity and good quantity both come from the pack number's
                                    // quantity. The rejected, rework and other quantities come
                                    // from the pack number too.
                                    LotDetailDTO1.LotDetailQuantity = PackingDTO.PackNumberArray[j].PackNumberQuantity;
                                    LotDetailDTO1.LotDetailGoodQuantity = PackingDTO.PackNumberArray[j].PackNumberQuantity;
                                    LotDetailDTO1.LotDetailRejectedQuantity = PackingDTO.PackNumberArray[j].PackNumberRejectedQuantity;
                                    LotDetailDTO1.LotDetailReworkQuantity = PackingDTO.PackNumberArray[j].PackNumberReworkQuantity;
                                    LotDetailDTO1.LotDetailOtherQuantity = PackingDTO.PackNumberArray[j].PackNumberOtherQuantity;
                                    LotDetailDTO1.PackId = PackingDTO.PackId;
                                    LotDetailDTO1.LotDetailPackQuantity = PackingDTO.PackingTotalGrossWeight;
                                    LotDetailDTO1.LotDetailStockLedgerNumber = PackingDTO.PackingPackingNumber;
                                    LotDetailDTO1.LotDetailStockLedgerDate = PackingDTO.PackingPackingDate;
                                    LotDetailDTO1.LotDetailReferenceNumber = PackingDTO.PackingReferenceNumber;
                                    LotDetailDTO1.LotDetailReferenceDate = PackingDTO.PackingReferenceDate;
                                    LotDetailDTO1.PartyBranchId = -1;
                                    LotDetailDTO1.OUId = LoginDTO.WorkOUId;
                                    LotDetailDTO1.StoreId = PackingDTO.StoreId;
                                    // StockPostType 0 marks this row. The TPACKNUMBER update below
                                    // joins on that value.
                                    LotDetailDTO1.LotDetailStockPostType = 0;
                                    LotDetailDTO1.Remarks = "Lot Numbers :" + LotNumber;
                                    LotDetailDTOList1.Add(LotDetailDTO1);
                                    _objLot.LotDetailSave(LotDetailDTOList1, LoginDTO, 0, _ObjPrg);
                                    // The flush must come before the direct update so that the
                                    // type 0 pack detail rows are in the database for the join.
                                    _ObjPrg.SessionFlush();

                                    // Points the pack number currently in the loop, when it has a
                                    // StockPostType 0 detail, at the new lot.
                                    _ObjPrg.ExceuteUpdateQuery("update TPACKNUMBER set LOTID = "
                                        + LotId + " from TPACKNUMBER a,TPACKDETAIL b where a.PACKNUMBERID = b.PACKNUMBERID and b.STOCKPOSTTYPE=0  AND	b.OBJECTHEADERTYPEID="
                                        + EntityConstant.ObjectPacking + " AND	b.OBJECTHEADERID=" + Packing.Id
                                        + " AND a.PACKNUMBERID=" + PackingDTO.PackNumberArray[j].PackNumberId, LoginDTO);
                                }
                            }
                        }
                    }                    
                }

                // Only the first pack number's first detail is checked for a FIFO lot list. All
                // pack numbers and details are then walked, and each of their lists must be
                // non-null.
                if(PackingDTO.PackNumberArray.Count > 0)
                        {
                    if (PackingDTO.PackNumberArray[0].PackDetailArray.Count > 0)
                    {
                        if (PackingDTO.PackNumberArray[0].PackDetailArray[0].AutoFifoLotDTOArray != null)
                        {
                            List<LotDetailDTO> LotDetailDTOList = new List<LotDetailDTO>();
                            if (PackingDTO.PackNumberArray[0].PackDetailArray[0].AutoFifoLotDTOArray.Count > 0)
                            {
                                for (int l = 0; l < PackingDTO.PackNumberArray.Count; l++)
                                {
                                    for (int m = 0; m < PackingDTO.PackNumberArray[l].PackDetailArray.Count; m++)
                                    {
                                        // The serial restarts at 1 for each detail. With 2 and 3
                                        // lots, the serials are 1,2 and 1,2,3, and all five rows
                                        // are saved in one call.
                                        int j = 1;
                                        for (int k = 0; k < PackingDTO.PackNumberArray[l].PackDetailArray[m].AutoFifoLotDTOArray.Count; k++)
                                        {
                                                LotDetailDTO LotDetailDTO = new LotDetailDTO();
                                            LotDetailDTO.LotDetailId = 0;
                                            LotDetailDTO.LotDetailSlNo = Convert.ToInt16(j);
                                                    LotDetailDTO.LotId = PackingDTO.PackNumberArray[l].PackDetailArray[m].AutoFifoLotDTOArray[k].LotId;
                                            LotDetailDTO.LotDetailQuantity = Convert.ToDouble(PackingDTO.PackNumberArray[l].PackDetailArray[m].AutoFifoLotDTOArray[k].LotQuantity);
                                            LotDetailDTO.LotDetailGoodQuantity = Convert.ToDouble(PackingDTO.PackNumberArray[l].PackDetailArray[m].AutoFifoLotDTOArray[k].LotQuantity);
                                            LotDetailDTO.LotDetailItemPostedCost = Convert.ToDouble(PackingDTO.PackNumberArray[l].PackDetailArray[m].AutoFifoLotDTOArray[k].PostedCost);
                                            // StockPostType 4 rows record each FIFO lot's quantity
                                            // and posted cost against the pack number's
                                            // DocumentDetailId, under the MM detail object type.
                                            LotDetailDTO.LotDetailStockPostType = 4;
                                            LotDetailDTO.StoreId = PackingDTO.PackNumberArray[l].PackDetailArray[m].AutoFifoLotDTOArray[k].StoreId;
                                            LotDetailDTO.OUId = PackingDTO.PackNumberArray[l].PackDetailArray[m].AutoFifoLotDTOArray[k].OUId;
                                            // Uses the persisted packing number, which may have
                                            // been generated above, rather than the DTO's number.
                                            LotDetailDTO.LotDetailStockLedgerNumber = Packing.PackingNumber;
                                            LotDetailDTO.LotDetailStockLedgerDate = PackingDTO.PackingPackingDate;
                                            LotDetailDTO.LotDetailReferenceNumber = PackingDTO.PackingReferenceNumber;
                                            LotDetailDTO.BizTransactionTypeId = PackingDTO.BizTransactionTypeId;
                                            LotDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectPacking;
                                            LotDetailDTO.ObjectTypeId = EntityConstant.ObjectMMDetail;
                                            LotDetailDTO.LotDetailObjectHeaderId = Packing.Id;
                                            LotDetailDTO.LotDetailObjectId = PackingDTO.PackNumberArray[l].DocumentDetailId;
                                            LotDetailDTO.PackId = -1;                                            
                                            LotDetailDTO.PartyBranchId = -1;
                                            LotDetailDTO.ReasonId = -1;
                                            LotDetailDTO.UsedInLotId = -1;
                                            LotDetailDTOList.Add(LotDetailDTO);
                                            j++;
                                        }
                                    }
                                }
                            }
                            if (LotDetailDTOList.Count > 0)
                            {
                                ILotBLL _objLot = new LotBLL();
                                _objLot.LotDetailSave(LotDetailDTOList, LoginDTO, 0, _ObjPrg);
                            }
                        }
                    }
                }
                // Flag value 0 sets each old pack number's status from the transaction type's
                // TOPACKSTATUS, and 1 sets it from PACKCONFIRMATIONSTATUS. Any other value leaves
                // the status unchanged. Both use OldPackNumberId, not the newly assigned id.
                if (PackingDTO.IsCalledFromPickingSlipScreen == 0)
                    {
                    for (int i = 0; i < PackingDTO.PackNumberArray.Count; i++)
                    {
                        string updatesql = "Update  TPACKNUMBER SET STATUS=MBIZTRANSACTIONTYPE.TOPACKSTATUS  from MBIZTRANSACTIONTYPE   where 1=1  and PACKNUMBERID=" + PackingDTO.PackNumberArray[i].OldPackNumberId + " and  MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID=" + PackingDTO.BizTransactionTypeId;
                        _ObjPrg.ExceuteQuery(updatesql, LoginDTO);
                    }
                }
                if (PackingDTO.IsCalledFromPickingSlipScreen == 1)
                    {
                    for (int i = 0; i < PackingDTO.PackNumberArray.Count; i++)
                    {
                        string updatesql = "Update  TPACKNUMBER SET STATUS=MBIZTRANSACTIONTYPE.PACKCONFIRMATIONSTATUS  from MBIZTRANSACTIONTYPE   where 1=1  and PACKNUMBERID=" + PackingDTO.PackNumberArray[i].OldPackNumberId + " and   MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID=" + PackingDTO.BizTransactionTypeId;
                        _ObjPrg.ExceuteQuery(updatesql, LoginDTO);
                    }
                }
                
                // Commit happens only when the session was created here; the final flush runs in
                // either case.
                _ObjPrg.SessionFlush();
                if (GenLazy == null)
                {
                    _ObjPrg.Commit();
                }
                // The trigger runs after the commit with a fixed event code, so it sees the saved
                // data.
                _ObjPerf.PostEventTrigger(PackingDTO, -1399999974, LoginDTO);
                return Packing.PackingNumber;
            }
            catch (Exception objException)
            {
                // Rolls back any session in use, including one passed in by the caller, before
                // rethrowing.
                if (_ObjPrg != null)
                {
                    _ObjPrg.Rollback();
                }
                throw objException;
            }
            finally
            {
                // Runs on both success and failure paths. The return value has already been read
                // from Packing, which is not cleared.
                _ObjPrg = null;
                _ObjPerf = null;
                _ObjAuth = null;
                _ObjFillEvent = null;
                _ObjVnoGeneration = null;
                _objPackDetl = null;
                _objStock = null;
                ListPackNumberDTO = null;

            }
        }
        #endregion
    }
}
