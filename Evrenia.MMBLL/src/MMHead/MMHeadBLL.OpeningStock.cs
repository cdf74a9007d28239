/*
 * Saves the opening-stock lines of one store and transaction type, and reads them back as JSON. On
 * save, each incoming line is checked and given derived values, then converted to an MMDetail. The
 * store's existing header supplies the document identity, and new lines get ids from a reserved
 * number block. For lines that already exist, the old stock-ledger rows are collected and the old
 * lot and pack rows are deleted. New ledger entries, packs, lots and reasons are then written on
 * one data-access object, which is committed at the end or rolled back on any exception. The read
 * path attaches lot, pack and reason rows to each line before serialising the list.
 */
using System;
using System.Collections.Generic;

using Evrenia.AccountsDAL.CustomCode;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;

using Evrenia.CostingDAL.Poco;
using Evrenia.CRMDAL.Poco;
using Evrenia.FMDAL.Poco;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.MaintenanceDAL.Poco;
using Evrenia.MMBLL.ItemReason;
using Evrenia.MMBLL.Lot;
using Evrenia.MMBLL.PackDetail;
using Evrenia.MMBLL.Stock;
using TalraVia.CustomCode;
using TalraVia.CustomCode.MMHead;
using TalraVia.CustomCode.PackDetail;
using TalraVia.CustomCode.Stock;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Stock;
using TalraVia.DTO.Pack;
using TalraVia.DTO.ItemReason;
using TalraVia.DTO.LotDetail;
using TalraVia.Poco;
using Evrenia.PayrollDAL.Poco;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.DTO.Item;
using Evrenia.AccountsDAL.DTO.Account;
using Evrenia.FrameworkDAL.DTO.BIZTransactionClass;

namespace Evrenia.MMBLL.MMHead
{
    using LotType = TalraVia.Poco.LotType;
    public partial class MMHeadBLL : IMMHeadBLL
    {
        /// <summary>
        /// Method Created for Opening Stock Entry
        /// </summary>
        public bool SaveUpdateOpeningStock(List<MMDetailDTO> MMDetailDTOs, int BizTransactionTypeId, int StoreId, LoginDTO LoginDTO)
        {
            // Declared outside the try so the catch can roll back; it stays null if creating it
            // fails, and then no rollback is attempted.
            IGenericLazyLoadingFrameDAL DataAccLayer = null;
            IMMHeadDAL IMMHeadDAL = new MMHeadDAL();
            IStockLib istocklib = new StockLib();
            IStockValuation StockValued = new StockValuation();
            IStockLedgerBLL StockLedgerBLL = new StockLedgerBLL();
            try
            {

                // Every read, write and delete below goes through this one instance, so they are
                // committed together or rolled back together.
                DataAccLayer = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                var BizobjDTO = DataAccLayer.Get<BIZTransactionType>(BizTransactionTypeId, LoginDTO);
                // Kept so the pack step can reload the lot type and test its numbering type.
                int LotTypeId = BizobjDTO.LotType.Id;
                List<StockLedgerDTO> StockLedgerDTOList = new List<StockLedgerDTO>();
                ICommonFunctionFrameDAL CommonBLL = new CommonFunctionFrameDAL();
                // The default of 2 remains when the class query returns no rows, and the valuation
                // after commit runs only for 0 or 1.
                int StockValueAffecting = 2;

                bool Packyes = false, Lotyes = false;
                // Reads the stock-value flag of the transaction class that owns the given
                // transaction type; only the first row returned is used.
                string StockValuSQlQuery = "select STOCKVALUEAFFECTING as BIZTransactionClassStockValueAffecting from MBIZTRANSACTIONCLASS where BIZTRANSACTIONCLASSID in (select BIZTRANSACTIONCLASSID from MBIZTRANSACTIONTYPE where BIZTRANSACTIONTYPEID=" + BizTransactionTypeId.ToString() + ")";
                var StockValued1 = DataAccLayer.ExceuteSelectQueryNew<BIZTransactionClassDTO>(StockValuSQlQuery, LoginDTO);
                if (StockValued1.Count > 0)
                {
                    StockValueAffecting = StockValued1[0].BIZTransactionClassStockValueAffecting;
                }
                List<MMDetail> MMDetaillist = new List<MMDetail>();

                // This first pass only validates and converts. An exception here happens before
                // any write and goes straight to the rollback in the catch.
                for (int i = 0; i < MMDetailDTOs.Count; i++)
                {
                    MMDetail mmmdetail = new MMDetail();
                    // Reasons are checked only when IsReasonApplicable is 0. A line with a nonzero
                    // rejected, rework or other quantity must then carry at least one reason; null
                    // and empty arrays are both rejected.
                    if (BizobjDTO.IsReasonApplicable == 0)
                    {
                        if (MMDetailDTOs[i].MMDetailRejectedQuantity != 0 || MMDetailDTOs[i].MMDetailReworkQuantity != 0 || MMDetailDTOs[i].MMDetailOtherQuantity != 0)
                        {
                            if (MMDetailDTOs[i].ItemReasonDTOArray == null || MMDetailDTOs[i].ItemReasonDTOArray.Count == 0)
                            {
                                throw new ValidationFaliedException("Reason Not Given for the Item Code>> " + MMDetailDTOs[i].ItemCode);
                            }
                        }
                    }
                    MMDetailDTOs[i].StoreId = StoreId;
                    // Each derived amount is Rate times GoodQuantity, and posted cost is the rate
                    // alone; for example, a rate of 12.5 and a good quantity of 4 give 50.
                    MMDetailDTOs[i].MMDetailItemBasicValue = MMDetailDTOs[i].MMDetailRate * MMDetailDTOs[i].MMDetailGoodQuantity;
                    MMDetailDTOs[i].MMDetailItemBasicValueFC = MMDetailDTOs[i].MMDetailRate * MMDetailDTOs[i].MMDetailGoodQuantity;
                    MMDetailDTOs[i].MMDetailItemPostedCost = MMDetailDTOs[i].MMDetailRate;
                    MMDetailDTOs[i].MMDetailItemGrossWeight = MMDetailDTOs[i].MMDetailRate * MMDetailDTOs[i].MMDetailGoodQuantity;
                    MMDetailDTOs[i].MMDetailItemGrossValue = MMDetailDTOs[i].MMDetailRate * MMDetailDTOs[i].MMDetailGoodQuantity;
                    MMDetailDTOs[i].MMDetailItemGrossValueFC = MMDetailDTOs[i].MMDetailRate * MMDetailDTOs[i].MMDetailGoodQuantity;

                    // These flags become true if any line has packs or lots. They then apply to
                    // the whole document, including the deletion of old rows on lines that have
                    // none.
                    if (MMDetailDTOs[i].MMPackDetailArray.Count > 0)
                    {
                        Packyes = true;
                    }
                    if (MMDetailDTOs[i].MMLotDetailArray.Count > 0)
                    {
                        Lotyes = true;
                    }
                    // A zero actual quantity skips the check. For example, actual 10 with good 7,
                    // rejected 2, rework 1 and other 0 passes, while other 1 would throw.
                    if (MMDetailDTOs[i].MMDetailActualQuantity != 0)
                    {
                        double zzz = MMDetailDTOs[i].MMDetailGoodQuantity + MMDetailDTOs[i].MMDetailRejectedQuantity + MMDetailDTOs[i].MMDetailReworkQuantity + MMDetailDTOs[i].MMDetailOtherQuantity;
                        if (MMDetailDTOs[i].MMDetailActualQuantity != zzz)
                        {
                            throw new ValidationFaliedException("Actual Quantity should be equal to sum of Good,Rejected,Rework and Other Quantities.");
                        }
                    }
                    // Conversion happens after the derived values are written to the DTO, so the
                    // MMDetail carries them.
                    mmmdetail = CommonBLL.GenericConversionDToToPoco<MMDetail>(MMDetailDTOs[i]);
                    MMDetaillist.Add(mmmdetail);
                }

                // The first header returned for this store and type provides the id, number,
                // reference, OU and creator used below.
                IList<TalraVia.Poco.MMHead> MMHeadlist = IMMHeadDAL.GetMMHeadOnStore(BizTransactionTypeId, StoreId, LoginDTO, DataAccLayer);

                // Reserves one number per line plus one per lot row, starting from 1. For example,
                // two lines, the first with 3 lots, give 1 + 1 + 3 + 1 = 6.
                int iterations = 1;

                for (int i = 0; i < MMDetaillist.Count; i++)
                {
                    iterations++;
                    for (int j = 0; j < MMDetaillist[i].MMLotDetailArray.Count; j++)
                    {
                        iterations++;
                    }
                }

                // Getting number for inserting pono
                var Number_DTO = DataAccLayer.GetNumber(iterations, "MMHEAD", LoginDTO);
                // The header keeps the identity and creation fields of the existing document; only
                // the modifier and the modification time change.
                var MMHeadDTO = new MMHeadDTO();

                MMHeadDTO.MMHeadId = MMHeadlist[0].Id;
                MMHeadDTO.MMHeadCreatedById = MMHeadlist[0].CreatedById;
                MMHeadDTO.MMHeadCreatedOn = MMHeadlist[0].CreatedOn;
                MMHeadDTO.MMHeadModifiedById = LoginDTO.UserId;
                MMHeadDTO.MMHeadModifiedOn = DateTime.Now;
                MMHeadDTO.MMHeadNumber = MMHeadlist[0].Number;
                MMHeadDTO.MMHeadReferenceNumber = MMHeadlist[0].ReferenceNumber;
                MMHeadDTO.OUId = MMHeadlist[0].OU.Id;
                MMHeadDTO.StoreId = StoreId;
                MMHeadDTO.BizTransactionTypeId = BizTransactionTypeId;
                // This is the caller's own list, so detail ids written into it below reach the
                // pack, lot and reason steps and the caller.
                MMHeadDTO.MMDetailArray = MMDetailDTOs;
                // The header date is set to a fixed constant, not to the current date.
                MMHeadDTO.MMHeadDate = new DateTime(1899, 12, 31);
                TalraVia.Poco.MMHead mMHeadPoco = new TalraVia.Poco.MMHead();
                mMHeadPoco = CommonBLL.GenericConversionDToToPoco<TalraVia.Poco.MMHead>(MMHeadDTO);
                // Rebuilt from the converted lines in the loop below, in input order, so the stock
                // step sees exactly the lines saved here.
                mMHeadPoco.MMDetailArray = new List<MMDetail>();
                for (int i = 0; i < MMDetaillist.Count; i++)
                {
                    // Recomputed on the MMDetail from GoodQuantity and Rate, giving the same
                    // values as on the DTO.
                    MMDetaillist[i].ItemBasicValue = MMDetaillist[i].GoodQuantity * MMDetaillist[i].Rate;
                    MMDetaillist[i].ItemPostedCost = MMDetaillist[i].Rate;
                    MMDetaillist[i].ItemGrossWeight = MMDetaillist[i].GoodQuantity * MMDetaillist[i].Rate;
                    // An id of 0 marks a new line. It gets StartNumber plus its list position;
                    // with StartNumber 500, the third line (i = 2) becomes 502.
                    if (MMDetaillist[i].Id == 0)
                    {
                        MMDetail mMDetailPoco = new MMDetail();
                        // This replaces the object created just above, so the list entry itself is
                        // changed and saved.
                        mMDetailPoco = MMDetaillist[i];
                        mMDetailPoco.Id = Number_DTO.StartNumber + i;
                        // Writing the new id back to the DTO lets the pack, lot and reason saves
                        // link their rows to this line.
                        MMHeadDTO.MMDetailArray[i].MMDetailId = mMDetailPoco.Id;
                        // Links the new line to the existing header's id.
                        if (MMHeadlist.Count != 0)
                            mMDetailPoco.Document.Id = MMHeadlist[0].Id;

                        mMHeadPoco.MMDetailArray.Add(mMDetailPoco);
                        DataAccLayer.Save<MMDetail>(mMDetailPoco, LoginDTO);
                    }
                    else
                    {
                        // For an existing line, its current ledger rows are looked up now and
                        // deleted only after the new ledger entries are written.
                        MMDetail mMDetailPoco = new MMDetail();
                        mMDetailPoco = MMDetaillist[i];

                        string SelectQueryStockLedger = @"Select 
                   stockledger.Id as StockLedgerId 
                   from StockLedger stockledger 
                where  stockledger.ObjectId=:objectid and stockledger.ObjectType.Id=:objecttypeid and stockledger.OU.Id=:ouid and stockledger.ObjectDetailId=:objectdetailid
";
                        // ChangedByNamedParam places each value into the query text by the name at
                        // the same position in these two arrays.
                        string[] ParamList1 = { "ouid", "objectid", "objecttypeid", "objectdetailid" };
                        object[] ValueList1 = { LoginDTO.WorkOUId, mMDetailPoco.Document.Id, -1899997952, mMDetailPoco.Id };
                        SelectQueryStockLedger = CommonBLL.ChangedByNamedParam(SelectQueryStockLedger, ParamList1, ValueList1);
                        var StockLedgerDTOList1 = DataAccLayer.GetDistinctFieldsFromEachTableQuery<StockLedgerDTO>(SelectQueryStockLedger, LoginDTO);

                        // Ids from all existing lines are gathered in one list and deleted
                        // together further down.
                        for (int t = 0; t < StockLedgerDTOList1.Count; t++)
                        {
                            StockLedgerDTOList.Add(StockLedgerDTOList1[t]);
                        }

                        // Old lot and pack rows of an existing line are removed first, so that the
                        // pack and lot saves further down do not duplicate them. Lot rows are
                        // removed when some line has packs or lots, pack rows when some line has packs.
                        if (Packyes == true || Lotyes == true)
                        {
                            // Old lot rows are matched by transaction type, the header id, this
                            // line's id and fixed header and line type ids.
                            string TablesNames = "DELETE FROM TLOTDETAIL WHERE BIZTRANSACTIONTYPEID=" + BizTransactionTypeId.ToString() + " AND OBJECTHEADERTYPEID=-1899997952 AND OBJECTHEADERID=" + mMHeadPoco.Id.ToString() + " AND OBJECTTYPEID=-1899997854 AND OBJECTID=" + mMDetailPoco.Id.ToString();
                            DataAccLayer.ExceuteUpdateQuery(TablesNames, LoginDTO);

                            if (Packyes == true)
                            {
                                string TablesNames1 = "DELETE FROM TPACKDETAIL WHERE BIZTRANSACTIONTYPEID=" + BizTransactionTypeId.ToString() + " AND OBJECTHEADERTYPEID=-1899997952 AND OBJECTHEADERID=" + mMHeadPoco.Id.ToString() + " AND OBJECTTYPEID=-1899997854 AND OBJECTID=" + mMDetailPoco.Id.ToString();
                                DataAccLayer.ExceuteUpdateQuery(TablesNames1, LoginDTO);
                            }
                        }

                        mMHeadPoco.MMDetailArray.Add(mMDetailPoco);
                        // SaveOrUpdateGeneric writes the existing line in place under its current
                        // id.
                        DataAccLayer.SaveOrUpdateGeneric(mMDetailPoco, LoginDTO);

                    }
                }

                // Stock entries are built from both the header DTO and the MMDetail list, and are
                // saved to the ledger only when some are returned.
                var StockLedgerDTOWIthSourceList = istocklib.StockNewSave(MMHeadDTO, mMHeadPoco, 0, EntityConstant.ObjectMMHead, LoginDTO, DataAccLayer);
                if (StockLedgerDTOWIthSourceList.Count != 0)
                {
                    StockLedgerBLL.StockLedgerSave(MMHeadDTO.BizTransactionTypeId, StockLedgerDTOWIthSourceList, LoginDTO, DataAccLayer);
                }
                // The old ledger rows are removed after the new ones are saved, one HQL delete per
                // collected id.
                if (StockLedgerDTOList.Count > 0)
                {
                    for (int j = 0; j < StockLedgerDTOList.Count; j++)
                    {
                        string slause = "Delete from StockLedger stockledger where  stockledger.Id=:id";
                        slause = slause.Replace(":id", StockLedgerDTOList[j].StockLedgerId.ToString());
                        DataAccLayer.ExceuteHqlQuery(slause, LoginDTO);
                    }
                }


                // Pack numbering runs for the whole document when any line has packs.
                if (Packyes == true)
                {

                    IPackDetailLib IPackDetailLib = new PackDetailLib();
                    mMHeadPoco.CreatedById = LoginDTO.UserId;
                    mMHeadPoco.ModifiedById = LoginDTO.UserId;
                    var AzureAuto = DataAccLayer.Get<LotType>(LotTypeId, LoginDTO);

                    for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                    {
                        for (int k = 0; k < MMHeadDTO.MMDetailArray[i].MMPackDetailArray.Count; k++)
                        {
                            // When the lot type's numbering type is 0 and LotTypeId is not -1,
                            // each pack's LotId is reset to 0 before PackNumberUpdate.
                            if (AzureAuto.LotNumberingType == 0)
                            {
                                if (LotTypeId != -1)
                                    MMHeadDTO.MMDetailArray[i].MMPackDetailArray[k].LotId = 0;
                            }
                        }
                    }

                    IPackDetailLib.PackNumberUpdate(MMHeadDTO, EntityConstant.ObjectMMHead, 0, LoginDTO, DataAccLayer);
                }

                // Lots are saved through LotDetailSave using both the header DTO and the MMDetail,
                // with the detail ids set above.
                if (Lotyes == true)
                {
                    ILotLib ILotLib = new LotLib();
                    MMHeadDTO.MMHeadCreatedById = LoginDTO.UserId;
                    mMHeadPoco.ModifiedById = LoginDTO.UserId;
                    ILotLib.LotDetailSave(MMHeadDTO, mMHeadPoco, 0, EntityConstant.ObjectMMHead, LoginDTO, DataAccLayer);
                }

                // Reasons are replaced only when reasons apply and at least one of the rejected,
                // rework or other flags is 0. The old rows for each line are deleted, then the
                // current ones are saved from the DTO.
                if (BizobjDTO.IsReasonApplicable == 0)
                {
                    if (BizobjDTO.IsRejectedQuantity == 0 || BizobjDTO.IsReworkQuantity == 0 || BizobjDTO.IsOtherQuantity == 0)
                    {
                        IItemReasonLIB itemReasonLIB = new ItemReasonLIB();
                        for (int j = 0; j < MMHeadDTO.MMDetailArray.Count; j++)
                        {
                            string itemreasonDelquery = "DELETE FROM TITEMREASON WHERE OBJECTHEADERTYPEID=-1899997952 and OBJECTHEADERID=" + MMHeadDTO.MMHeadId.ToString() +
                               " and OBJECTID=" + MMHeadDTO.MMDetailArray[j].MMDetailId.ToString();
                            DataAccLayer.ExceuteUpdateQuery(itemreasonDelquery, LoginDTO);
                        }
                        itemReasonLIB.ItemReasonSaveForMM(MMHeadDTO, 0, LoginDTO, DataAccLayer);
                    }
                }
                // Commits everything above; the valuation below runs only after this commit.
                DataAccLayer.Commit();
                if (StockValueAffecting == 0 || StockValueAffecting == 1)
                {
                    StockValued.StkValuationDuringTransactionAsynch(MMHeadDTO, LoginDTO);
                }
                return true;

            }
            catch (Exception error_p)
            {
                // Rolls back only if the data-access object exists, then rethrows to the caller.
                if (DataAccLayer != null)
                    DataAccLayer.Rollback();
                throw error_p;
            }
            finally
            {
                // Clears the local references only; nothing is disposed or closed here.
                DataAccLayer = null;
                IMMHeadDAL = null;
                istocklib = null;
                StockLedgerBLL = null;
                StockValued = null;
            }
        }

        /// <summary>
        /// Returns the opening-stock lines for one item and SKU as JSON, each with its lot, pack
        /// and reason rows attached.
        /// </summary>
        public string GetMMDetailForOpeningStock(int BizTransactionTypeId, int StoreId, int ItemId, int SKUId, LoginDTO LoginDTO)
        {
            IMMHeadDAL IMMHeadDAL = new MMHeadDAL();
            IPackDetailDAL PackDetailDAL = new PackDetailDAL();
            ICommonFunctionFrameDAL CommonFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Jsonstring = "";
                // Loads the lines that match the transaction type, store, item and SKU.
                var MMDetailDTOs = IMMHeadDAL.GetMMDetailForOpeningStock(BizTransactionTypeId, StoreId, ItemId, SKUId, LoginDTO);
                List<PackDetailDTO> AllPackdto = new List<PackDetailDTO>();
                List<ItemReasonDTO> allItemreason = new List<ItemReasonDTO>();
                // Pack and reason rows are loaded once, using the first line's document id, and
                // every line is then matched against them.
                if (MMDetailDTOs.Count > 0)
                {
                    AllPackdto = PackDetailDAL.GetPackDetailList(BizTransactionTypeId, EntityConstant.ObjectMMHead, MMDetailDTOs[0].DocumentId, EntityConstant.ObjectMMDetail, LoginDTO);
                    allItemreason = IMMHeadDAL.GetItemReasonDTO(EntityConstant.ObjectMMHead, MMDetailDTOs[0].DocumentId, LoginDTO);
                }

                for (int i = 0; i < MMDetailDTOs.Count; i++)
                {

                    // Lot rows are loaded for each line, and only those matching both the header
                    // id and the line id are converted and appended.
                    var lotdetail = IMMHeadDAL.GetLotDetail(BizTransactionTypeId, MMDetailDTOs[i].DocumentId, MMDetailDTOs[i].MMDetailId, LoginDTO);
                    for (int m = 0; m < lotdetail.Count; m++)
                    {
                        if (MMDetailDTOs[i].DocumentId == lotdetail[m].ObjectHeaderId && MMDetailDTOs[i].MMDetailId == lotdetail[m].ObjectId)
                        {
                            var lotdetailDTO = new LotDetailDTO();
                            lotdetailDTO = CommonFrameDAL.GenericConversionPocoToDTo<LotDetailDTO>(lotdetail[m]);
                            MMDetailDTOs[i].MMLotDetailArray.Add(lotdetailDTO);
                        }
                    }
                    if (AllPackdto.Count > 0)
                    {
                        for (int m = 0; m < AllPackdto.Count; m++)
                        {
                            // Packs are matched to a line by detail id alone.
                            if (MMDetailDTOs[i].MMDetailId == AllPackdto[m].PackDetailObjectId)
                            {
                                MMDetailDTOs[i].MMPackDetailArray.Add(AllPackdto[m]);
                            }
                        }
                    }
                    if (allItemreason.Count != 0)
                    {
                        // Replaces the line's reason array with the reasons whose object id equals
                        // the line id. If no reasons were loaded, the array stays as returned.
                        MMDetailDTOs[i].ItemReasonDTOArray = allItemreason.FindAll(DTO => DTO.ItemReasonObjectId == MMDetailDTOs[i].MMDetailId);
                    }
                }

                // When no lines match, this returns the serialised empty list.
                Jsonstring = CommonFrameDAL.SerializeJson<List<MMDetailDTO>>(MMDetailDTOs);

                return Jsonstring;
            }
            catch (Exception error_p)
            {
                throw error_p;
            }
            finally
            {
                 IMMHeadDAL = null;
                 CommonFrameDAL = null;
            }
        }
    }
}
