/*
 * Saves a packing document in one database session, inserting it when its incoming id is zero and
 * updating it otherwise. It first checks that the auto-FIFO lot quantities match each pack
 * number's quantity. It may then create a lot for the packing, and writes the pack numbers, the
 * packing row, stock and pack details through the pack-detail and stock libraries, with raw SQL
 * cleanup when updating. After that, a pack number whose details carry more than one lot number
 * gets an issue lot detail for each detail plus a new merged lot with a receipt detail, and
 * auto-FIFO lots are stored as commodity receipts. The session is committed only when this method
 * opened it; any exception rolls the session back and is rethrown, and the method returns the
 * packing number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia;
using System.Resources;
using Evrenia.FrameworkDAL.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Pack;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using TalraVia.Constant;
using Evrenia.FrameworkDAL.CustomCode.Authentication;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.AdminDAL.Poco;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using currentLib = Evrenia.MMBLL.Stock;
using Evrenia.MMBLL.PackDetail;
using TalraVia.DTO.Lot;
using Evrenia.MMBLL.Lot;
using TalraVia.DTO.LotDetail;
using TalraVia.CustomCode.Lot;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.CRMDAL.Poco;


namespace Evrenia.MMBLL.Packing
{
    using LotType = TalraVia.Poco.LotType;
    public partial class PackingBLL : IPackingBLL
    {
        /// <summary>
        /// Method to save Packing
        /// </summary>
        public string PackingSave(PackingDTO PackingDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenLazy = null)
        {
            // Starts as null and is set only after the FIFO check, so if that check throws, the
            // catch block finds nothing to roll back.
            FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenNHibernate = null;
            FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommFn = new FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            FrameworkDAL.CustomCode.Authentication.IAuthenticationDAL AuthenticationDAL = new FrameworkDAL.CustomCode.Authentication.AuthenticationDAL();
            FrameworkDAL.CustomCode.FillEventLogDTO.IFillFrameDLLEventLogDTO Event = new FrameworkDAL.CustomCode.FillEventLogDTO.FillFrameDLLEventLogDTO();
            AdminDAL.CustomeCode.VnoGeneration.IVnoGenerationDLL VNos = new AdminDAL.CustomeCode.VnoGeneration.VnoGenerationDLL();
            MMBLL.PackDetail.IPackDetailLib PackDetailLib = new MMBLL.PackDetail.PackDetailLib();
            MMBLL.Stock.IStockLib StockLib = new MMBLL.Stock.StockLib();
            try
            {
                //Auto Fifo Qty Validations
                if (PackingDTO.IsPickSlip == 0)
                {
                    // Runs only when the packing is not a pick slip. For each pack number, every
                    // one of its details must carry FIFO lots whose quantities add up to the pack
                    // number's own quantity, not the detail's quantity.
                    for (int v = 0; v < PackingDTO.PackNumberArray.Count; v++)
                    {
                        double oPackNumberQty = 0;
                        oPackNumberQty = PackingDTO.PackNumberArray[v].PackNumberQuantity;
                        string oMMHeadNumber = PackingDTO.PackNumberArray[v].MMHeadNumber;
                        for (int j = 0; j < PackingDTO.PackNumberArray[v].PackDetailArray.Count; j++)
                        {
                            // Summed as decimal and compared with the pack quantity converted from
                            // double. For example, a pack quantity of 10 with FIFO lots of 4 and 5
                            // gives 9, so the save is refused. An empty FIFO list sums to 0, which
                            // fails for any nonzero pack quantity.
                            decimal LotQty = 0;
                            for (int z = 0; z < PackingDTO.PackNumberArray[v].PackDetailArray[j].AutoFifoLotDTOArray.Count; z++)
                            {
                                LotQty += PackingDTO.PackNumberArray[v].PackDetailArray[j].AutoFifoLotDTOArray[z].LotQuantity;
                            }
                            // The message tells the user to reload FIFO, because the lots sent
                            // from the client no longer cover the order quantity.
                            if (Convert.ToDecimal(oPackNumberQty) != LotQty)
                            {
                                throw new MethodNotAllowedException("Batch and Order Quantity Mismatch for Order Number: " + oMMHeadNumber + " ..Please click on FIFO Load button again..");
                            }
                        }
                    }
                }

                // A session passed in by the caller is reused, so this save joins the caller's
                // transaction. The commit near the end is skipped in that case and left to the
                // caller.
                if (GenLazy == null)
                {
                    GenNHibernate = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                }
                else
                {
                    GenNHibernate = GenLazy;
                }
                TalraVia.Poco.Packing Packing = CommFn.GenericConversionDToToPoco<TalraVia.Poco.Packing>(PackingDTO);
                // The incoming id is kept before a new one can be assigned. Zero selects the
                // insert path below, the new-document event, and mode 0 for the stock, pack-number
                // and bin-ledger calls; anything else selects the update path and mode 1.
                int tempId = Packing.Id;                
                if (Packing.Id == 0)
                {
                    // Reserves one number from the "PACKING" auto-number series and uses its start
                    // value as the new primary key.
                    var Autodto = GenNHibernate.GetNumber(1, "PACKING", LoginDTO);
                    Packing.Id = Autodto.StartNumber;
                }
                // Created and modified stamps get the same UTC time and user on both insert and
                // update.
                DateTime MachinedateTime = DateTime.UtcNow;
                int UserId = AuthenticationDAL.GetUserId(LoginDTO, LoginDTO.UserCode);
                Packing.CreatedById = UserId;
                Packing.CreatedOn = MachinedateTime;
                Packing.ModifiedById = UserId;
                Packing.ModifiedOn = MachinedateTime;
                // Set to 0 on the insert path and 1 on the update path, then passed to StockSave
                // and PackNumberUpdate as their mode.
                int couter = 0;
              
             
                IList<AdminDAL.Poco.BIZTransactionType> oBizTransactionType;
                // The transaction type is loaded by id and its first row is used from here on.
                // Both the lot type and the numbering and class decisions below depend on it, so
                // the lookup must return at least one row.
                oBizTransactionType = GenNHibernate.GetCondition<BIZTransactionType>("Id", Packing.BizTransactionType.Id, FrameworkDAL.Criteria.CommonCriteria.OperationType.And, LoginDTO, 0, 0);
                LotType LotType;
                LotType = GenNHibernate.Get<LotType>(oBizTransactionType[0].LotType.Id, LoginDTO);
                // A lot id of -1 together with a lot number asks for a new lot to be created for
                // this packing before anything else is saved.
                if (PackingDTO.LotId == -1 && PackingDTO.LotLotNumber != null)
                {
                    TalraVia.DTO.Lot.LotDTO LotDTO = new TalraVia.DTO.Lot.LotDTO();
                    // With numbering by a running number, the lot number is built from the lot
                    // type rather than taken from the client. The counter is advanced in the same
                    // session, so a rollback also undoes the increment.
                    if (LotType.LotNumberingType == FrameworkDAL.Constant.LotTypeConstant.FromNumber)
                    {

                        LotDTO.LotTypeId = oBizTransactionType[0].LotType.Id;
                        string FromNumber = LotType.FromNumber;
                        // The parts are joined in the order prefix, suffix, number. For example,
                        // prefix "L", suffix "A" and FromNumber "41" give "LA41", and the stored
                        // counter then becomes 42.
                        LotDTO.LotLotNumber = LotType.Prefix + LotType.Suffix + LotType.FromNumber;
                        // FromNumber must parse as an int; a non-numeric value throws and the
                        // whole save is rolled back.
                        int OrigLotNo = int.Parse(FromNumber);
                        OrigLotNo = OrigLotNo + 1;
                        var repLot = new LotDAL();
                        string query = repLot.UpdateLotType(OrigLotNo, LotType.Id);
                        GenNHibernate.ExceuteUpdateQuery(query, LoginDTO);
                    }
                    else
                    {
                        // In this branch LotTypeId is left unset, and the lot number typed on the
                        // client is used as it is.
                        LotDTO.LotLotNumber = PackingDTO.LotLotNumber;
                    }

                    LotDTO.LotLotDate = Packing.PackingDate;
                    // A fixed expiry of 31 December 9999 means the lot never expires.
                    LotDTO.LotLotExpiryDate = new DateTime(9999, 12, 31);
                    LotDTO.ItemId = PackingDTO.ItemId;
                    LotDTO.SKUId = PackingDTO.SKUId;
                    LotDTO.LotRemarks = PackingDTO.PackingRemarks;
                    LotDTO.ProcessId = -1;
                    LotDTO.LotVersion = Packing.Version;
                    LotDTO.LotStatus = Packing.Status;
                    LotDTO.LotCreatedById = Packing.CreatedById;
                    LotDTO.LotCreatedOn = Packing.CreatedOn;
                    LotDTO.LotModifiedById = Packing.ModifiedById;
                    LotDTO.LotModifiedOn = Packing.ModifiedOn;
                    MMBLL.Lot.ILotBLL LotLib = new MMBLL.Lot.LotBLL();
                    
                    // The new lot id is written back to the DTO before the JSON snapshot below, so
                    // the event log records the created lot.
                    PackingDTO.LotId = LotLib.LotSave(LotDTO, LoginDTO, GenNHibernate);
                    Packing.Lot.Id = PackingDTO.LotId;

                    // One lot detail, serial 1, links the new lot to this packing. Its quantity,
                    // good quantity and pack quantity all equal the total gross weight, and
                    // rejected, rework and other quantities are zero.
                    var LotDetailDTOList = new List<LotDetailDTO>();
                    LotDetailDTO LotDetailDTO = new LotDetailDTO();
                    LotDetailDTO.BizTransactionTypeId = PackingDTO.BizTransactionTypeId;
                    LotDetailDTO.ObjectHeaderTypeId = FrameworkDAL.Constant.EntityConstant.ObjectPacking;
                    LotDetailDTO.LotDetailObjectHeaderId = Packing.Id;
                    LotDetailDTO.ObjectTypeId = FrameworkDAL.Constant.EntityConstant.ObjectPacking;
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
                    LotLib.LotDetailSave(LotDetailDTOList, LoginDTO, 0, GenNHibernate);
                }



                // Serialized after any lot creation and before the packing number is generated, so
                // the snapshot holds the number as the client sent it.
                string temp = CommFn.SerializeJson<PackingDTO>(PackingDTO);
                if (tempId == 0)
                {
                    EventLogDTO EventLogDTO = Event.FillEventLog("Save Packing with Number>>" + PackingDTO.PackingPackingNumber, "", -1, LoginDTO.UserId, "", "", temp, LoginDTO.MachineIP,
                        EventTypeConstant.SavePackingEventTypeId, -1, -1, Packing.Id, -1, -1, LoginDTO);
                    if (oBizTransactionType.Count > 0)
                    {
                        // For auto-numbered transaction types, the client's packing number is
                        // replaced by the next voucher number, generated in the same session. This
                        // generated value is what the method finally returns.
                        if (oBizTransactionType[0].NOGenerationType == FrameworkDAL.Constant.AutoNumberTypeConstant.Auto)
                        {
                            Packing.PackingNumber = VNos.GetNextVnoWithSameSession(Packing.BizTransactionType.Id, Packing.PackingDate, LoginDTO,GenNHibernate);
                        }
                    }

                   
                    #region Normal Packing
                    // The transaction type class decides how pack-number ids are returned. A plain
                    // Packing class gets one shared id, and PackingProduction gets one id per pack
                    // number row.
                    if (oBizTransactionType[0].BIZTransactionTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.Packing)
                    {

                        // The pack number id is reset to 0 so that PackNumberSave treats the
                        // header as new. An empty pack number text falls back to the packing
                        // number, which may have just been generated.
                        PackingDTO.PackingPackNumberId = 0;
                        if(PackingDTO.PackingPackNumberNumber=="")
                        {
                            PackingDTO.PackingPackNumberNumber = Packing.PackingNumber;
                            Packing.PackNumberNumber = Packing.PackingNumber;
                        }
                        // In mode 0, PackNumberSave returns a single id as a string, and every
                        // pack number row in the DTO is pointed at it.
                        Packing.PackNumberId = Convert.ToInt32(PackDetailLib.PackNumberSave(PackingDTO, Packing, FrameworkDAL.Constant.EntityConstant.ObjectPacking, 0, LoginDTO, GenNHibernate));
                        for (int i = 0; i < PackingDTO.PackNumberArray.Count; i++)
                        {
                            PackingDTO.PackNumberArray[i].PackNumberId = Packing.PackNumberId;
                        }
                    }
                    else if (oBizTransactionType[0].BIZTransactionTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.PackingProduction)
                    {
                        // This returns a comma-separated list of ids, one for each pack number
                        // row, in array order. For example, "101,102" with two rows assigns 101 to
                        // the first row and 102 to the second.
                        string EditedPackingHeader = PackDetailLib.PackNumberSave(PackingDTO, Packing, FrameworkDAL.Constant.EntityConstant.ObjectPacking, 0, LoginDTO, GenNHibernate);
                        string[] IdArray = EditedPackingHeader.Split(',');
                        // A count mismatch aborts the save, because ids are matched to rows by
                        // position only.
                        if (IdArray.Length != PackingDTO.PackNumberArray.Count)
                        {
                            throw new ArrayTypeMismatchException(ExceptionMessages.UNIB0110);
                        }
                        for (int i = 0; i < PackingDTO.PackNumberArray.Count; i++)
                        {
                            PackingDTO.PackNumberArray[i].PackNumberId = Convert.ToInt32(IdArray[i]);
                        }
                    }
                    // The flush that follows is needed so the inserted packing row exists in the
                    // database before the raw UPDATE sets its STATUS to 0.
                    GenNHibernate.Save(Packing, LoginDTO, EventLogDTO);
                    couter = 0;
                    GenNHibernate.SessionFlush();
                    GenNHibernate.ExceuteQuery("UPDATE TPACKING SET STATUS=0 where PACKINGID=" + Packing.Id.ToString(), LoginDTO);
                    #endregion



                }
                else
                {
                    // Update path: pack numbers are saved in mode 1, then lot and pack detail rows
                    // that belong to this packing are rewritten with SQL before the packing entity
                    // itself is saved.
                    EventLogDTO EventLogDTO = Event.FillEventLog("Update Packing with Number>>" + PackingDTO.PackingPackingNumber, "", -1, LoginDTO.UserId, "", "", temp, LoginDTO.MachineIP,
                        EventTypeConstant.UpdatePackingEventTypeId, -1, -1, Packing.Id, -1, -1, LoginDTO);

                    #region Normal Packing
                    if (oBizTransactionType[0].BIZTransactionTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.Packing)
                    {
                        // As on insert, the single returned id is copied to all pack number rows.
                        Packing.PackNumberId = Convert.ToInt32(PackDetailLib.PackNumberSave(PackingDTO, Packing, FrameworkDAL.Constant.EntityConstant.ObjectPacking, 1, LoginDTO, GenNHibernate));
                        for (int i = 0; i < PackingDTO.PackNumberArray.Count; i++)
                        {
                            PackingDTO.PackNumberArray[i].PackNumberId = Packing.PackNumberId;
                        }
                    }
                    else if (oBizTransactionType[0].BIZTransactionTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.PackingProduction)
                    {
                        string EditedPackingHeader = PackDetailLib.PackNumberSave(PackingDTO, Packing, FrameworkDAL.Constant.EntityConstant.ObjectPacking, 1, LoginDTO, GenNHibernate);
                        string[] IdArray = EditedPackingHeader.Split(',');
                        if (IdArray.Length != PackingDTO.PackNumberArray.Count)
                        {
                            throw new ArrayTypeMismatchException(ExceptionMessages.UNIB0110);
                        }
                        for (int i = 0; i < PackingDTO.PackNumberArray.Count; i++)
                        {
                            // Only rows that still have id 0, which are rows added during this
                            // edit, take the id at their position; existing rows keep their ids.
                            if (PackingDTO.PackNumberArray[i].PackNumberId == 0)
                                PackingDTO.PackNumberArray[i].PackNumberId = Convert.ToInt32(IdArray[i]);
                        }
                    }

                    #endregion


                     // Every lot detail on a lot that this packing's lot details refer to is moved
                     // to the packing's current lot. The second statement then sets that lot's
                     // item and SKU to the packing's item and SKU. Both statements are run as one
                     // query string.
                     string Query =  "UPDATE TLOTDETAIL SET LOTID=" + Packing.Lot.Id.ToString() + " WHERE LOTID IN (SELECT LOTID FROM TLOTDETAIL WHERE OBJECTTYPEID=" + FrameworkDAL.Constant.EntityConstant.ObjectPacking + " AND OBJECTID=" + Packing.Id.ToString() + ")";
                     Query += "UPDATE TLOT SET ITEMID=" + Packing.Item.Id.ToString() + ",SKUID=" + Packing.SKU.Id.ToString() + " WHERE LOTID IN (" + Packing.Lot.Id.ToString() + ")";
                     GenNHibernate.ExceuteUpdateQuery(Query, LoginDTO);

                    // Removes this packing's existing lot details and pack details of the given
                    // header and object types, filtered by transaction type and packing id. They
                    // are written again by the calls that follow.
                    string Query1 = "DELETE FROM TLOTDETAIL WHERE BIZTRANSACTIONTYPEID=" + Packing.BizTransactionType.Id.ToString() + " AND OBJECTHEADERTYPEID=-1399999916 AND OBJECTHEADERID=" + Packing.Id.ToString() + " AND OBJECTTYPEID=-1899996087";
                    GenNHibernate.ExceuteUpdateQuery(Query1, LoginDTO);

                    string Query2 = "DELETE FROM TPACKDETAIL WHERE BIZTRANSACTIONTYPEID=" + Packing.BizTransactionType.Id.ToString() + " AND OBJECTHEADERTYPEID=-1399999916 AND OBJECTHEADERID=" + Packing.Id.ToString() + " AND OBJECTTYPEID=-1899996087";
                    GenNHibernate.ExceuteUpdateQuery(Query2, LoginDTO);

                    // Update path: the packing entity is saved here, after the raw SQL has removed
                    // its old detail rows.
                    GenNHibernate.SaveOrUpdateGeneric(Packing, LoginDTO, EventLogDTO);
                    couter = 1;
                }

                // Stock and pack-detail posting run for both paths, with the mode flag (0 new, 1
                // update) telling them which applies. The flush afterwards pushes their changes
                // before the stored procedure reads them.
                StockLib.StockSave(PackingDTO, Packing, couter, FrameworkDAL.Constant.EntityConstant.ObjectPacking, LoginDTO, GenNHibernate, 0, false);
                PackDetailLib.PackNumberUpdate(PackingDTO, Packing, FrameworkDAL.Constant.EntityConstant.ObjectPacking, couter, LoginDTO, GenNHibernate);
                GenNHibernate.SessionFlush();
                // On Oracle only, the bin-ledger procedure is called with mode 0 for a new packing
                // or 1 for an update, followed by the OU id, a fixed object type, the packing id
                // and two -1 arguments.
                if (LoginDTO.DatabaseType == Evrenia.FrameworkDAL.Constant.DatabaseTypeConstant.Oracle)
                {
                    if (tempId == 0)
                    {
                        GenNHibernate.ExceuteQuery("exec PROC_INSERT_DELETE_INTO_BINLEDGER  0"+ "," + Packing.OU.Id.ToString() + "," + "-1399999916"+ "," + Packing.Id.ToString()+ ",-1" + ",-1" , LoginDTO);
                    }
                    else
                    {
                        GenNHibernate.ExceuteQuery("exec PROC_INSERT_DELETE_INTO_BINLEDGER  1" + "," + Packing.OU.Id.ToString() + "," + "-1399999916" + "," + Packing.Id.ToString() + ",-1" + ",-1", LoginDTO);
                    }
                }

                // Merging lots: each pack number is checked on its own. A pack number qualifies
                // only if its detail list is non-empty and its first detail has a real lot id,
                // neither 0 nor -1.
                for (int i = 0; i < PackingDTO.PackNumberArray.Count; i++)
                {
                    if (PackingDTO.PackNumberArray[i].PackDetailArray != null)
                    {
                        if (PackingDTO.PackNumberArray[i].PackDetailArray.Count > 0)
                        {
                            if (PackingDTO.PackNumberArray[i].PackDetailArray[0].LotId != 0 && PackingDTO.PackNumberArray[i].PackDetailArray[0].LotId != -1)
                            {
                                // Keeps the first detail for each distinct lot number. Only the
                                // count is used afterwards: with fewer than two lot numbers,
                                // nothing is merged.
                                var LotDetailDTOArray = PackingDTO.PackNumberArray[i].PackDetailArray.GroupBy(Current => new Tuple<string>(Current.LotNumber)).Select(EmployeeRecords => EmployeeRecords.First()).ToList();
                                if (LotDetailDTOArray.Count > 1)
                                {


                                    var LotLib = new MMBLL.Lot.LotBLL();
                                    string lot = "";
                                    #region AUTO FIFO
                                    // The loop goes over all details, not only the distinct ones.
                                    // For details on lots A, B and A, three issue rows with
                                    // serials 1 to 3 are written, and the lot list becomes
                                    // "A,B,A".
                                    for (int j = 0; j < PackingDTO.PackNumberArray[i].PackDetailArray.Count; j++)
                                    {
                                        var LotDetailDTOList = new List<LotDetailDTO>();
                                        LotDetailDTO LotDetailDTO = new LotDetailDTO();
                                        LotDetailDTO.BizTransactionTypeId = PackingDTO.BizTransactionTypeId;
                                        LotDetailDTO.ObjectHeaderTypeId = FrameworkDAL.Constant.EntityConstant.ObjectPacking;
                                        LotDetailDTO.LotDetailObjectHeaderId = Packing.Id;
                                        LotDetailDTO.ObjectTypeId = FrameworkDAL.Constant.EntityConstant.ObjectPacking;
                                        LotDetailDTO.LotDetailObjectId = Packing.Id;
                                        LotDetailDTO.LotDetailSlNo = Convert.ToInt16(j + 1);
                                        LotDetailDTO.LotId = PackingDTO.PackNumberArray[i].PackDetailArray[j].LotId;
                                        if (j == 0)
                                        {
                                            lot = PackingDTO.PackNumberArray[i].PackDetailArray[j].LotNumber;
                                        }
                                        else
                                        {
                                            lot = lot + "," + PackingDTO.PackNumberArray[i].PackDetailArray[j].LotNumber;
                                        }

                                        LotDetailDTO.LotDetailQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailQuantity;
                                        LotDetailDTO.LotDetailGoodQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailGoodQuantity;
                                        LotDetailDTO.LotDetailRejectedQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailRejectedQuantity;
                                        LotDetailDTO.LotDetailReworkQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailReworkQuantity;
                                        LotDetailDTO.LotDetailOtherQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailOtherQuantity;
                                        LotDetailDTO.PackId = PackingDTO.PackId;
                                        LotDetailDTO.LotDetailPackQuantity = PackingDTO.PackingTotalGrossWeight;
                                        LotDetailDTO.LotDetailStockLedgerNumber = PackingDTO.PackingPackingNumber;
                                        LotDetailDTO.LotDetailStockLedgerDate = PackingDTO.PackingPackingDate;
                                        LotDetailDTO.LotDetailReferenceNumber = PackingDTO.PackingReferenceNumber;
                                        LotDetailDTO.LotDetailReferenceDate = PackingDTO.PackingReferenceDate;
                                        LotDetailDTO.PartyBranchId = -1;
                                        LotDetailDTO.OUId = LoginDTO.WorkOUId;
                                        LotDetailDTO.StoreId = PackingDTO.StoreId;
                                        LotDetailDTO.LotDetailStockPostType = (byte)FrameworkDAL.Constant.LotDetailStockPostTypeConstant.Issue;
                                        LotDetailDTOList.Add(LotDetailDTO);
                                        // Each issue row is saved on its own call as a one-item
                                        // list.
                                        LotLib.LotDetailSave(LotDetailDTOList, LoginDTO, 0, GenNHibernate);
                                    }
                                    #endregion

                                    #region FINAL
                                    // The merged lot is named after the packing number and takes
                                    // its item and SKU from the pack number row rather than from
                                    // the packing header.
                                    LotDTO LotDTO = new LotDTO();
                                    LotDTO.LotLotNumber = Packing.PackingNumber;
                                    LotDTO.LotLotDate = Packing.PackingDate;
                                    LotDTO.LotLotExpiryDate = new DateTime(9999, 12, 31);
                                    LotDTO.ItemId = PackingDTO.PackNumberArray[i].ItemId;
                                    LotDTO.SKUId = PackingDTO.PackNumberArray[i].SKUId;
                                    LotDTO.LotRemarks = PackingDTO.PackingRemarks;
                                    LotDTO.ProcessId = -1;
                                    LotDTO.LotVersion = Packing.Version;
                                    LotDTO.LotStatus = Packing.Status;
                                    LotDTO.LotCreatedById = Packing.CreatedById;
                                    LotDTO.LotCreatedOn = Packing.CreatedOn;
                                    LotDTO.LotModifiedById = Packing.ModifiedById;
                                    LotDTO.LotModifiedOn = Packing.ModifiedOn;
                                    var LotSaveId = LotLib.LotSave(LotDTO, LoginDTO, GenNHibernate);

                                    var FinalLotDetailDTOList = new List<LotDetailDTO>();
                                    LotDetailDTO FinalLotDetailDTO = new LotDetailDTO();
                                    FinalLotDetailDTO.BizTransactionTypeId = PackingDTO.BizTransactionTypeId;
                                    FinalLotDetailDTO.ObjectHeaderTypeId = FrameworkDAL.Constant.EntityConstant.ObjectPacking;
                                    FinalLotDetailDTO.LotDetailObjectHeaderId = Packing.Id;
                                    FinalLotDetailDTO.ObjectTypeId = FrameworkDAL.Constant.EntityConstant.ObjectPacking;
                                    FinalLotDetailDTO.LotDetailObjectId = Packing.Id;
                                    // The receipt row follows the issue rows in serial order, so
                                    // with three details it gets serial 4. Its quantities come
                                    // from the pack number, not from the sum of the issued
                                    // details.
                                    FinalLotDetailDTO.LotDetailSlNo = Convert.ToInt16(PackingDTO.PackNumberArray[i].PackDetailArray.Count + 1);
                                    FinalLotDetailDTO.LotId = LotSaveId;
                                    FinalLotDetailDTO.LotDetailQuantity = PackingDTO.PackNumberArray[i].PackNumberQuantity;
                                    FinalLotDetailDTO.LotDetailGoodQuantity = PackingDTO.PackNumberArray[i].PackNumberQuantity;
                                    FinalLotDetailDTO.LotDetailRejectedQuantity = PackingDTO.PackNumberArray[i].PackNumberRejectedQuantity;
                                    FinalLotDetailDTO.LotDetailReworkQuantity = PackingDTO.PackNumberArray[i].PackNumberReworkQuantity;
                                    FinalLotDetailDTO.LotDetailOtherQuantity = PackingDTO.PackNumberArray[i].PackNumberOtherQuantity;
                                    FinalLotDetailDTO.PackId = PackingDTO.PackId;
                                    FinalLotDetailDTO.LotDetailPackQuantity = PackingDTO.PackingTotalGrossWeight;
                                    FinalLotDetailDTO.LotDetailStockLedgerNumber = PackingDTO.PackingPackingNumber;
                                    FinalLotDetailDTO.LotDetailStockLedgerDate = PackingDTO.PackingPackingDate;
                                    FinalLotDetailDTO.LotDetailReferenceNumber = PackingDTO.PackingReferenceNumber;
                                    FinalLotDetailDTO.LotDetailReferenceDate = PackingDTO.PackingReferenceDate;
                                    FinalLotDetailDTO.PartyBranchId = -1;
                                    FinalLotDetailDTO.OUId = LoginDTO.WorkOUId;
                                    FinalLotDetailDTO.StoreId = PackingDTO.StoreId;
                                    FinalLotDetailDTO.LotDetailStockPostType = (byte)FrameworkDAL.Constant.LotDetailStockPostTypeConstant.Receipt;
                                    // The remarks record which lot numbers were merged into the
                                    // new lot.
                                    FinalLotDetailDTO.Remarks = "Lot Numbers :" + lot;
                                    FinalLotDetailDTOList.Add(FinalLotDetailDTO);
                                    LotLib.LotDetailSave(FinalLotDetailDTOList, LoginDTO, 0, GenNHibernate);
                                    #region HeaderModification
                                    // A flush is needed before the raw UPDATE, because that query
                                    // joins pack detail rows saved through the session.
                                    GenNHibernate.SessionFlush();
                                    // This sets the merged lot on the current pack number row,
                                    // when its details have STOCKPOSTTYPE 0 for this packing.
                                    string DelHeaderQry = "update TPACKNUMBER set LOTID = " + LotSaveId.ToString() + " from TPACKNUMBER a,TPACKDETAIL b where a.PACKNUMBERID = b.PACKNUMBERID and b.STOCKPOSTTYPE=0" + "  AND\t" + "b.OBJECTHEADERTYPEID=" + FrameworkDAL.Constant.EntityConstant.ObjectPacking + " AND\tb.OBJECTHEADERID=" + Packing.Id.ToString() + " AND a.PACKNUMBERID=" + PackingDTO.PackNumberArray[i].PackNumberId.ToString();
                                    GenNHibernate.ExceuteUpdateQuery(DelHeaderQry, LoginDTO);
                                    #endregion
                                    #endregion
                                }
                            }
                        }
                    }
                }
                #region Insert CommoditylotNumber
                // Commodity lots: the gate looks only at the first detail of the first pack
                // number. If that detail has no FIFO lots, none are written for any pack number,
                // even if other details have some.
                if (PackingDTO.PackNumberArray.Count > 0)
                {
                    if (PackingDTO.PackNumberArray[0].PackDetailArray.Count > 0)
                    {
                        if (PackingDTO.PackNumberArray[0].PackDetailArray[0].AutoFifoLotDTOArray != null)
                        {
                            var LotDetailDTOList = new List<LotDetailDTO>();
                            if (PackingDTO.PackNumberArray[0].PackDetailArray[0].AutoFifoLotDTOArray.Count > 0)
                            {
                                for (int i = 0; i < PackingDTO.PackNumberArray.Count; i++)
                                {
                                    for (int j = 0; j < PackingDTO.PackNumberArray[i].PackDetailArray.Count; j++)
                                    {
                                        // Serial numbers restart at 1 for each pack detail, so
                                        // rows from different details can share a serial.
                                        int SerialNo = 1;
                                        for (int x = 0; x < PackingDTO.PackNumberArray[i].PackDetailArray[j].AutoFifoLotDTOArray.Count; x++)
                                        {
                                            LotDetailDTO LotDetailDTO = new LotDetailDTO();
                                            LotDetailDTO.LotDetailId = 0;
                                            LotDetailDTO.LotDetailSlNo = Convert.ToInt16(SerialNo);
                                            LotDetailDTO.LotId = PackingDTO.PackNumberArray[i].PackDetailArray[j].AutoFifoLotDTOArray[x].LotId;
                                            // FIFO quantity and cost are stored as decimal and
                                            // converted to double here. Store and OU come from
                                            // each FIFO lot rather than from the packing.
                                            LotDetailDTO.LotDetailQuantity = Convert.ToDouble(PackingDTO.PackNumberArray[i].PackDetailArray[j].AutoFifoLotDTOArray[x].LotQuantity);
                                            LotDetailDTO.LotDetailGoodQuantity = Convert.ToDouble(PackingDTO.PackNumberArray[i].PackDetailArray[j].AutoFifoLotDTOArray[x].LotQuantity);
                                            LotDetailDTO.LotDetailItemPostedCost = Convert.ToDouble(PackingDTO.PackNumberArray[i].PackDetailArray[j].AutoFifoLotDTOArray[x].PostedCost);
                                            LotDetailDTO.LotDetailStockPostType = (byte)FrameworkDAL.Constant.LotDetailStockPostTypeConstant.ReceiptCommodity;
                                            LotDetailDTO.StoreId = PackingDTO.PackNumberArray[i].PackDetailArray[j].AutoFifoLotDTOArray[x].StoreId;
                                            LotDetailDTO.OUId = PackingDTO.PackNumberArray[i].PackDetailArray[j].AutoFifoLotDTOArray[x].OUId;
                                            // Uses the entity's packing number, so a generated
                                            // voucher number is used here, while the earlier
                                            // sections use the number sent in the DTO.
                                            LotDetailDTO.LotDetailStockLedgerNumber = Packing.PackingNumber;
                                            LotDetailDTO.LotDetailStockLedgerDate = PackingDTO.PackingPackingDate;
                                            LotDetailDTO.LotDetailReferenceNumber = PackingDTO.PackingReferenceNumber;
                                            LotDetailDTO.BizTransactionTypeId = PackingDTO.BizTransactionTypeId;
                                            LotDetailDTO.ObjectHeaderTypeId = FrameworkDAL.Constant.EntityConstant.ObjectPacking;
                                            LotDetailDTO.ObjectTypeId = FrameworkDAL.Constant.EntityConstant.ObjectMMDetail;
                                            LotDetailDTO.LotDetailObjectHeaderId = Packing.Id;
                                            // Each commodity row is tied to the pack number's
                                            // document detail, and its object type is the MM
                                            // detail type.
                                            LotDetailDTO.LotDetailObjectId = PackingDTO.PackNumberArray[i].DocumentDetailId;
                                            LotDetailDTO.PackId = -1;
                                            LotDetailDTO.PartyBranchId = -1;
                                            LotDetailDTO.ReasonId = -1;
                                            LotDetailDTO.UsedInLotId = -1;
                                            LotDetailDTOList.Add(LotDetailDTO);
                                            SerialNo = SerialNo + 1;
                                        }
                                    }
                                }
                            }
                            // All commodity rows are saved in a single call.
                            if (LotDetailDTOList.Count > 0)
                            {

                                var LotLib = new MMBLL.Lot.LotBLL();
                                LotLib.LotDetailSave(LotDetailDTOList, LoginDTO, 0, GenNHibernate);
                            }
                        }
                    }
                }
                #endregion
                // The commit happens only when this method opened the session; with a caller's
                // session, the caller must commit.
                if (GenLazy == null)
                {
                    GenNHibernate.Commit();
                }
                

                 // The event trigger runs after the commit and is passed the DTO together with a
                 // fixed event id.
                 CommFn.PostEventTrigger(PackingDTO, -1399999974, LoginDTO); 

                // Returns the entity's packing number, which is the generated voucher number for
                // new auto-numbered types.
                return Packing.PackingNumber;
            }
            catch (Exception e)
            {
                // The rollback also runs on a session supplied by the caller, so the caller's
                // whole transaction is undone before the exception is thrown again.
                if (GenNHibernate != null)
                { GenNHibernate.Rollback(); }
                throw e;
            }
            finally
            {
                // The local references are cleared; the session itself is not closed here.
                GenNHibernate = null;
                CommFn = null;
                AuthenticationDAL = null;
                Event = null;
                VNos = null;
                PackDetailLib = null;
                StockLib = null;
            }
        }
    }
}
