/*
 * Turns job cards, material movement (MM) documents and production documents into lot and
 * lot-detail stock rows, and hands them to LotBLL for saving. LotSave fills one lot for a job
 * card; on Save it takes a new number from the lot type and moves that type's counter on. The two
 * LotDetailSave overloads walk each document's details and set most rows' stock direction from the
 * business transaction type and its class. They get lot ids through GetLotId,
 * GetLotIdForProduction or InterGetLotId, advance the counter through LotTypeUpdation or
 * LotTypeUpdationProduction, and send every row to LotBLL.LotDetailSave in one call. The object
 * overload reads saved ids from persisted POCOs, while the generic overload reads the DTO alone
 * and also converts MM quantities, resolves MM lots in bulk and applies lot marking. Every method
 * except GetLotIdFromMMdetail works through the caller's GenericDal, and the class keeps no state
 * between calls.
 */
using System;
using System.Collections.Generic;
using LoginDTO = Evrenia.FrameworkDAL.DTO.Login;
using GenericClassGenericDALObjectDictionary = Evrenia.FrameworkDAL.CustomCode;
using CommonFunction = Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using LotDTO = TalraVia.DTO.Lot;
using MMDetailDTO = TalraVia.DTO.MMHead;
using MMHeadDTO = TalraVia.DTO.MMHead;
using LotDetailDTO = TalraVia.DTO.LotDetail;
using BIZTransactionTypeDTO = Evrenia.AdminDAL.Poco;
using BIZTransactionTypeClassDTO = Evrenia.FrameworkDAL.Poco.BIZTransactionClass;
using LotTypeDTO = TalraVia.DTO.LotType;
using JobCardDTO = TalraVia.DTO.JobCard;

namespace Evrenia.MMBLL.Lot
{
    using TalraVia.Poco;
    using Constants = global::Evrenia.FrameworkDAL.Constant.EntityConstant;
    using LoginEnum = global::Evrenia.FrameworkDAL.DTO.Login;
    using Poco = global::TalraVia.Poco;
    using LotDetail = global::TalraVia.DTO.LotDetail;
    using Production = global::TalraVia.DTO.Production;

    /// <summary>
    /// No fields are declared, so each call builds its own helpers and works only on its arguments;
    /// one instance can serve any number of calls in turn.
    /// </summary>
    public class LotLib : ILotLib
    {
        /// <summary>
        /// Returns the lot id that LotBLL.LotSave reports. Only EntityId ObjectJobCard fills the
        /// lot, and then the job card POCO must carry a BizTransactionType, a Process and at least
        /// one detail; on a tag other than Save it must also carry a Lot. LotTag chooses between
        /// numbering a new lot and reusing the job card's existing lot id. Any exception is
        /// rethrown to the caller, and nothing here opens or commits a transaction, so the caller's
        /// GenericDal session holds every write.
        /// </summary>
        public int LotSave(object DTO, object POCO, int EntityId, LoginDTO.LoginDTO LoginDTO, int LotTag, GenericClassGenericDALObjectDictionary.GenericClass.IGenericLazyLoadingFrameDAL GenericDal)
        {
            CommonFunction.ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunction.CommonFunctionFrameDAL();
            ILotBLL LotBLL = new LotBLL();
            // Every failure below, from a missing reference to a bad counter text, reaches the
            // catch and is rethrown unchanged in type.
            try
            {
                LotDTO.LotDTO LotdDTO = new LotDTO.LotDTO();

                int LotId = 0;

                #region Joab Card
                if (EntityId == Constants.ObjectJobCard)
                {
                    JobCardDTO.JobCardDTO JobCardDTO = new JobCardDTO.JobCardDTO();
                    JobCardDTO = CommonFunctionDAL.ConvertObjecttoAny<JobCardDTO.JobCardDTO>(DTO);
                    global::TalraVia.Poco.JobCard JobCardPOCO = new global::TalraVia.Poco.JobCard();
                    // Every value the job card branch reads comes from this converted POCO, which
                    // carries the saved ids, not from the DTO.
                    JobCardPOCO = CommonFunctionDAL.ConvertObjecttoAny<Poco.JobCard>(POCO);

                    // Only a Save allocates a number. On any other tag the job card's existing lot
                    // is reused.
                    if (LotTag == (int)LoginEnum.LotTag.Save)
                    {
                        // The job card's transaction type names the lot type whose numbering rules
                        // apply; a transaction type whose LotType is null makes the next line
                        // throw.
                        BIZTransactionTypeDTO.BIZTransactionType BIZTransaction = GenericDal.Get<BIZTransactionTypeDTO.BIZTransactionType>(JobCardPOCO.BizTransactionType.Id, LoginDTO, null);
                        int LotTypeId = BIZTransaction.LotType.Id;

                        // Loaded to read its numbering type, prefix, suffix and the FromNumber
                        // counter text.
                        LotType LotType = GenericDal.Get<TalraVia.Poco.LotType>(LotTypeId, LoginDTO, null);
                        // A lot type with New numbering builds the number as prefix, then suffix,
                        // then counter, and moves the stored counter up by one. For example,
                        // FromNumber "41" gives number prefix + suffix + "41", and 42 is stored.
                        if (LotType.LotNumberingType == (int)LoginEnum.LotNumbering.New)
                        {
                            // LotTypeId is set only on this path; under other numbering types the
                            // lot keeps the DTO's default type id.
                            LotdDTO.LotTypeId = LotTypeId;
                            string FromNumber = LotType.FromNumber; ;
                            // No padding and no LotNumberSize is applied; FromNumber goes in as
                            // stored text. For example, prefix "JC", suffix "A" and FromNumber
                            // "007" give "JCA007", and the counter then moves to 8.
                            string LotNumber = LotType.Prefix + LotType.Suffix + LotType.FromNumber;
                            LotdDTO.LotLotNumber = LotNumber;

                            // Both numbering paths leave LotId at 0; only the non-Save path below
                            // carries a real id into LotBLL.LotSave.
                            LotdDTO.LotId = 0;

                            // int.Parse throws when FromNumber is not a plain integer, and the
                            // whole save then fails.
                            int Number = int.Parse(FromNumber);
                            Number = Number + 1;
                            // UpdateLotType returns query text for the new counter and lot type
                            // id, and GenericDal runs it.
                            TalraVia.CustomCode.Lot.ILotDAL LotDal = new TalraVia.CustomCode.Lot.LotDAL();
                            string Query = LotDal.UpdateLotType(Number, LotType.Id);
                            // The counter is advanced before the lot is saved, within the same DAL
                            // session.
                            GenericDal.ExceuteUpdateQuery(Query, LoginDTO, null);
                        }
                        else
                        {
                            // Other numbering types get LotId 0 and a blank lot number here.
                            LotdDTO.LotId = 0;
                        }
                    }
                    else
                    {
                        // Any tag other than Save keeps the lot already linked to the job card, so
                        // JobCardPOCO.Lot must not be null here.
                        LotdDTO.LotId = JobCardPOCO.Lot.Id;
                    }

                    // The lot date follows the job card date, so a lot created on Save carries the
                    // document's date rather than today's.
                    LotdDTO.LotLotDate = JobCardPOCO.JobCardDate;
                    // A far-future expiry for job card lots, built from its year, month and day.
                    LotdDTO.LotLotExpiryDate = new DateTime(9999, 12, 31);
                    // Item and SKU come from the first job card detail, so a job card with no
                    // detail throws here.
                    LotdDTO.ItemId = JobCardPOCO.JobCardDetailArray[0].Item.Id;
                    LotdDTO.SKUId = JobCardPOCO.JobCardDetailArray[0].SKU.Id;
                    // Remarks, process, version, status and the audit fields are copied straight
                    // from the job card, so the lot row mirrors its source document.
                    LotdDTO.LotRemarks = JobCardPOCO.Remarks;
                    LotdDTO.ProcessId = JobCardPOCO.Process.Id;
                    LotdDTO.LotVersion = JobCardPOCO.Version;
                    LotdDTO.LotStatus = JobCardPOCO.Status;
                    LotdDTO.LotCreatedById = JobCardPOCO.CreatedById;
                    LotdDTO.LotCreatedOn = JobCardPOCO.CreatedOn;
                    LotdDTO.LotModifiedById = JobCardPOCO.ModifiedById;
                    LotdDTO.LotModifiedOn = JobCardPOCO.ModifiedOn;

                }
                #endregion
                // LotBLL.LotSave runs for every entity id. For entities other than job cards it
                // receives a DTO with only defaults set.
                LotId = LotBLL.LotSave(LotdDTO, LoginDTO, GenericDal);
                return LotId;

            }
            catch (Exception Ex)
            {
                // Rethrowing with throw Ex restarts the stack trace at this line.
                throw Ex;
            }
            finally
            {
                // Both helpers are created per call and dropped here. Nothing is shared between
                // calls.
                CommonFunctionDAL = null;
                LotBLL = null;
            }
        }
        /// <summary>
        /// Collects lot-detail rows for one document, chosen by EntityId, from its DTO and its
        /// persisted POCO, then saves them with one LotBLL.LotDetailSave call. Job card rows take
        /// quantities from the DTO and ids from the POCO. MM rows either use the DTO's lot-detail
        /// elements directly or are built from them with GenericConversionPocoToDTo, and resolve
        /// lots one at a time through GetLotId. Production rows use the DTO's lot elements. Unlike
        /// the generic overload, no unit conversion, bulk lot lookup or lot marking happens here.
        /// Returns true whenever no exception escapes.
        /// </summary>
        public bool LotDetailSave(object DTO, object POCO, int LotTag, int EntityId, LoginDTO.LoginDTO LoginDTO, GenericClassGenericDALObjectDictionary.GenericClass.IGenericLazyLoadingFrameDAL GenericDal)
        {
            CommonFunction.ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunction.CommonFunctionFrameDAL();
            ILotBLL LotBLL = new LotBLL();
            try
            {
                // One list gathers rows from whichever branch runs; it stays empty for an EntityId
                // that matches none of the three branches, and then nothing is saved.
                List<LotDetailDTO.LotDetailDTO> LotdDTO = new List<LotDetail.LotDetailDTO>();
                // Only a working reference; every branch reassigns it before use, so this first
                // instance is never added to the list.
                LotDetailDTO.LotDetailDTO LotdDTOItem = new LotDetail.LotDetailDTO();

                #region Joab Card
                // Job card rows need the POCO for header, detail and lot ids, and the DTO for
                // quantities, numbers and dates.
                if (EntityId == Constants.ObjectJobCard)
                {
                    JobCardDTO.JobCardDTO JobCardDTO = new JobCardDTO.JobCardDTO();
                    JobCardDTO = CommonFunctionDAL.ConvertObjecttoAny<JobCardDTO.JobCardDTO>(DTO);
                    global::TalraVia.Poco.JobCard JobCardPOCO = new global::TalraVia.Poco.JobCard();
                    JobCardPOCO = CommonFunctionDAL.ConvertObjecttoAny<Poco.JobCard>(POCO);

                    // One stock row is written per job card detail, all under the header's lot,
                    // with serial number 1 and only the total quantity set.
                    for (int i = 0; i < JobCardDTO.JobCardDetailArray.Count; i++)
                    {
                        // A fresh instance per detail is needed because the list holds references;
                        // reusing one object would leave every entry showing the last detail's
                        // values.
                        LotdDTOItem = new LotDetail.LotDetailDTO();
                        LotdDTOItem.BizTransactionTypeId = JobCardDTO.BizTransactionTypeId;
                        LotdDTOItem.ObjectHeaderTypeId = Constants.ObjectJobCard;
                        // Header and detail ids come from the POCO. The loop counts the DTO's
                        // details, so a POCO detail array shorter than the DTO's throws an index
                        // exception at the next line.
                        LotdDTOItem.LotDetailObjectHeaderId = JobCardPOCO.Id;
                        LotdDTOItem.ObjectTypeId = Constants.ObjectJobCardDetail;
                        LotdDTOItem.LotDetailObjectId = JobCardPOCO.JobCardDetailArray[i].Id;
                        // Every job card row gets serial number 1, so rows of the same job card
                        // differ only by their detail object id and quantity.
                        LotdDTOItem.LotDetailSlNo = 1;
                        // Here the lot id comes from the POCO, while the quantities come from the
                        // DTO at the same index. The POCO and DTO detail arrays must line up.
                        LotdDTOItem.LotId = JobCardPOCO.Lot.Id;
                        LotdDTOItem.LotDetailQuantity = JobCardDTO.JobCardDetailArray[i].JobCardDetailTotalQuantity;
                        LotdDTOItem.LotDetailGoodQuantity = 0;
                        LotdDTOItem.LotDetailRejectedQuantity = 0;
                        LotdDTOItem.LotDetailReworkQuantity = 0;
                        LotdDTOItem.LotDetailOtherQuantity = 0;
                        // PackId -1 with pack quantity 0 records that the row has no pack.
                        LotdDTOItem.PackId = -1;
                        LotdDTOItem.LotDetailPackQuantity = 0;
                        // Ledger and reference numbers and dates come from the DTO, while the
                        // header, detail and lot ids came from the POCO.
                        LotdDTOItem.LotDetailStockLedgerNumber = JobCardDTO.JobCardJobCardNumber;
                        LotdDTOItem.LotDetailStockLedgerDate = JobCardDTO.JobCardJobCardDate;
                        LotdDTOItem.LotDetailReferenceNumber = JobCardDTO.JobCardReferenceNumber;
                        LotdDTOItem.LotDetailReferenceDate = JobCardDTO.JobCardReferenceDate;
                        // -1 stands for no party branch; job card rows carry none.
                        LotdDTOItem.PartyBranchId = -1;
                        LotdDTO.Add(LotdDTOItem);

                    }
                }

                #endregion

                #region MM Head
                if (EntityId == Constants.ObjectMMHead)
                {

                    MMHeadDTO.MMHeadDTO MMHeadDTO = new MMHeadDTO.MMHeadDTO();
                    MMHeadDTO = CommonFunctionDAL.ConvertObjecttoAny<MMHeadDTO.MMHeadDTO>(DTO);
                    Poco.MMHead MMHeadPOCO = new Poco.MMHead();
                    MMHeadPOCO = CommonFunctionDAL.ConvertObjecttoAny<Poco.MMHead>(POCO);
                    // The transaction type and its class are read once per call; every MM row
                    // below takes its direction from these two objects.
                    BIZTransactionTypeDTO.BIZTransactionType BIZTransactionDTO = GenericDal.Get<BIZTransactionTypeDTO.BIZTransactionType>(MMHeadDTO.BizTransactionTypeId, LoginDTO, null);
                    BIZTransactionTypeClassDTO.BIZTransactionClass BIZTransactionClassDTO = GenericDal.Get<BIZTransactionTypeClassDTO.BIZTransactionClass>(BIZTransactionDTO.BIZTransactionTypeClassId, LoginDTO, null);


                    //Newly Added for Intergration
                    for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                    {
                        // Every lot-detail element of every MM detail becomes one row, or two for
                        // a transfer. An MM detail with an empty lot array adds nothing, and a
                        // null lot array throws when Count is read.
                        for (int j = 0; j < MMHeadDTO.MMDetailArray[i].MMLotDetailArray.Count; j++)
                        {
                            // The test is against the DTO's ToStoreId, while the store ids written
                            // on the rows below come from the POCO.
                            if (MMHeadDTO.ToStoreId == -1)
                            {
                                LotdDTOItem = new LotDetail.LotDetailDTO();
                                // The fresh instance above is replaced by the caller's lot-detail
                                // element, so every field set below is also set on the input DTO.
                                LotdDTOItem = MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j];
                                LotdDTOItem.ObjectHeaderTypeId = Constants.ObjectMMHead;
                                LotdDTOItem.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                LotdDTOItem.LotDetailObjectHeaderId = MMHeadPOCO.Id;
                                LotdDTOItem.ObjectTypeId = Constants.ObjectMMDetail;
                                LotdDTOItem.LotDetailObjectId = MMHeadPOCO.MMDetailArray[i].Id;
                                // OU, store, ledger and party branch values come from the saved
                                // header; its OU, Store and PartyBranch references must be loaded,
                                // or these reads throw.
                                LotdDTOItem.OUId = MMHeadPOCO.OU.Id;
                                LotdDTOItem.StoreId = MMHeadPOCO.Store.Id;
                                LotdDTOItem.LotDetailStockLedgerNumber = MMHeadPOCO.Number;
                                LotdDTOItem.LotDetailStockLedgerDate = MMHeadPOCO.Date;
                                LotdDTOItem.LotDetailReferenceNumber = MMHeadPOCO.ReferenceNumber;
                                LotdDTOItem.LotDetailReferenceDate = MMHeadPOCO.ReferenceDate;
                                LotdDTOItem.PartyBranchId = MMHeadPOCO.PartyBranch.Id;

                                if (BIZTransactionClassDTO.StockPostType == (int)LoginEnum.StockPost.StockPost)
                                {
                                    LotdDTOItem.LotDetailGoodQuantity = LotdDTOItem.LotDetailGoodQuantity;
                                    LotdDTOItem.LotDetailQuantity = LotdDTOItem.LotDetailQuantity;
                                }

                                // As in the generic overload, only a transaction StockPostType of
                                // 0 derives the direction. Here it comes from the class
                                // StockPostType alone.
                                if (BIZTransactionDTO.StockPostType == 0)
                                {
                                    // NonStockPost gives Plus and StockPost gives Minus; a class
                                    // value that is neither leaves LotDetailStockPostType as it
                                    // came in on the element.
                                    if (BIZTransactionClassDTO.StockPostType == ((int)LoginEnum.StockPost.NonStockPost))
                                    {
                                        LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.Plus;
                                    }
                                    if (BIZTransactionClassDTO.StockPostType == ((int)LoginEnum.StockPost.StockPost))
                                    {

                                        LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.Minus;
                                    }
                                }
                                else
                                {
                                    // A transaction type with its own StockPostType set books the
                                    // row as NoTransaction, whatever the class says.
                                    LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.NoTransaction;
                                }


                                //Addition
                                if ((MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotId == -1 || MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotId == 0) && (MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotLotNumber.Trim() != ""))
                                {

                                    // A row with no lot (LotId 0 or -1) but a lot number is
                                    // matched or created under the transaction's lot type, the
                                    // detail's item and SKU, and process -1. LotLotNumber must not
                                    // be null, since the test above calls Trim on it.
                                    int LotType = BIZTransactionDTO.LotType.Id;
                                    LotDTO.LotDTO LotData = new LotDTO.LotDTO();
                                    LotData.LotLotNumber = MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotLotNumber;
                                    // Item and SKU of a new lot come from the MM detail that owns
                                    // this lot row.
                                    LotData.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                    LotData.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                                    // -1 for the process keeps MM lots apart from process lots and
                                    // matches the PROCESSID=-1 filter that InterGetLotId uses.
                                    LotData.ProcessId = -1;
                                    LotData.LotTypeId = LotType;
                                    LotData.LotLotDate = MMHeadDTO.MMHeadDate;
                                    // Audit fields, status and version come from the saved MM
                                    // header, so a new lot shares its header's creator and
                                    // version.
                                    LotData.LotCreatedById = MMHeadPOCO.CreatedById;
                                    LotData.LotCreatedOn = MMHeadPOCO.CreatedOn;
                                    LotData.LotModifiedById = MMHeadPOCO.ModifiedById;
                                    LotData.LotModifiedOn = MMHeadPOCO.ModifiedOn;
                                    LotData.LotStatus = MMHeadPOCO.Status;
                                    LotData.LotVersion = MMHeadPOCO.Version;
                                    // GetLotId either returns the id of a matching lot or saves a
                                    // new one in the caller's session. The id lands on the
                                    // caller's element too, because LotdDTOItem is that element.
                                    LotdDTOItem.LotId = GetLotId(LotData, LoginDTO, GenericDal);
                                }
                                else if (MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotId == 0)
                                {
                                    // LotId 0 with a blank number becomes -1, meaning no lot. For
                                    // example, LotId 0 with number "  " gives -1, while LotId -1
                                    // with a blank number stays -1 and any other id is kept.
                                    LotdDTOItem.LotId = -1;
                                }
                                LotdDTO.Add(LotdDTOItem);
                            }
                            else
                            {

                                // Same two-row transfer pattern as the generic overload. This one
                                // takes ids from the persisted POCOs rather than the DTO.
                                for (int k = 0; k < 2; k++)
                                {
                                    // Each pass starts from the same source element, so the
                                    // outgoing and incoming rows begin with identical quantities
                                    // and lot fields before the settings below.
                                    LotDetailDTO.LotDetailDTO LotdDTOItemFast = CommonFunctionDAL.GenericConversionPocoToDTo<LotDetail.LotDetailDTO>(MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j]);
                                    LotdDTOItemFast.ObjectHeaderTypeId = Constants.ObjectMMHead;
                                    LotdDTOItemFast.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                    LotdDTOItemFast.LotDetailObjectHeaderId = MMHeadPOCO.Id;
                                    LotdDTOItemFast.ObjectTypeId = Constants.ObjectMMDetail;
                                    // The detail id is read by index from the POCO, so its MM
                                    // detail array must line up with the DTO's.
                                    LotdDTOItemFast.LotDetailObjectId = MMHeadPOCO.MMDetailArray[i].Id;
                                    LotdDTOItemFast.OUId = MMHeadPOCO.OU.Id;
                                    // Ledger and reference values come from the saved header, as
                                    // on the single-store rows.
                                    LotdDTOItemFast.LotDetailStockLedgerNumber = MMHeadPOCO.Number;
                                    LotdDTOItemFast.LotDetailStockLedgerDate = MMHeadPOCO.Date;
                                    LotdDTOItemFast.LotDetailReferenceNumber = MMHeadPOCO.ReferenceNumber;
                                    LotdDTOItemFast.LotDetailReferenceDate = MMHeadPOCO.ReferenceDate;
                                    LotdDTOItemFast.PartyBranchId = MMHeadPOCO.PartyBranch.Id;

                                    if (BIZTransactionClassDTO.StockPostType == ((int)LoginEnum.StockPost.StockPost))
                                    {
                                        LotdDTOItemFast.LotDetailGoodQuantity = LotdDTOItemFast.LotDetailGoodQuantity;
                                        LotdDTOItemFast.LotDetailQuantity = LotdDTOItemFast.LotDetailQuantity;
                                    }

                                    if (BIZTransactionDTO.StockPostType == 0)
                                    {
                                        if (k == 0)
                                        {
                                            LotdDTOItemFast.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.Minus;
                                            // Stores are read from the POCO's FromStore and
                                            // ToStore references, which must both be loaded when
                                            // directions are derived. For example, moving a lot of
                                            // 6 from store A to store B gives a Minus row at A and
                                            // a Plus row at B, each with the quantities copied
                                            // from the element.
                                            LotdDTOItemFast.StoreId = MMHeadPOCO.FromStore.Id;
                                        }
                                        else
                                        {
                                            LotdDTOItemFast.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.Plus;
                                            LotdDTOItemFast.StoreId = MMHeadPOCO.ToStore.Id;
                                        }
                                    }
                                    else
                                    {
                                        // With a transaction-level StockPostType both rows are
                                        // NoTransaction, and StoreId keeps whatever the conversion
                                        // produced.
                                        LotdDTOItemFast.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.NoTransaction;
                                    }

                                    // Lot handling differs by pass: the outgoing row follows the
                                    // usual no-lot rules, while the incoming row goes through
                                    // GetLotId every time.
                                    if (k == 0)
                                    {
                                        // Same test as in the single-store case: LotId 0 or -1
                                        // with a non-blank number leads to a lookup or create.
                                        if ((MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotId == -1 || MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotId == 0) && (MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotLotNumber.Trim() != ""))
                                        {
                                            int LotType = BIZTransactionDTO.LotType.Id;
                                            LotDTO.LotDTO LotData = new LotDTO.LotDTO();
                                            LotData.LotLotNumber = MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotLotNumber;
                                            LotData.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                            LotData.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                                            LotData.ProcessId = -1;
                                            LotData.LotTypeId = LotType;
                                            LotData.LotLotDate = MMHeadDTO.MMHeadDate;
                                            LotData.LotCreatedById = MMHeadPOCO.CreatedById;
                                            LotData.LotCreatedOn = MMHeadPOCO.CreatedOn;
                                            LotData.LotModifiedById = MMHeadPOCO.ModifiedById;
                                            LotData.LotModifiedOn = MMHeadPOCO.ModifiedOn;
                                            LotData.LotStatus = MMHeadPOCO.Status;
                                            LotData.LotVersion = MMHeadPOCO.Version;
                                            // The resolved id is kept on LotdDTOItem and copied to
                                            // the outgoing row. The incoming row (k == 1) resolves
                                            // its lot again by number.
                                            LotdDTOItem.LotId = GetLotId(LotData, LoginDTO, GenericDal);
                                            LotdDTOItemFast.LotId = LotdDTOItem.LotId;
                                        }
                                        else if (MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotId == 0)
                                        {
                                            // LotId 0 with a blank number becomes -1 on the
                                            // outgoing row only.
                                            LotdDTOItemFast.LotId = -1;
                                        }
                                    }
                                    else
                                    {
                                        // The incoming row always looks up or creates a lot by
                                        // number, whatever LotId the input carried.
                                        LotDTO.LotDTO LotData = new LotDTO.LotDTO();
                                        // No blank-number test guards this path, so a blank
                                        // LotLotNumber is passed to GetLotId as it is.
                                        LotData.LotLotNumber = MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotLotNumber;
                                        LotData.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                        LotData.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                                        LotData.ProcessId = -1;
                                        LotData.LotTypeId = BIZTransactionDTO.LotType.Id;
                                        LotData.LotLotDate = MMHeadDTO.MMHeadDate;
                                        LotData.LotCreatedById = MMHeadPOCO.CreatedById;
                                        LotData.LotCreatedOn = MMHeadPOCO.CreatedOn;
                                        LotData.LotModifiedById = MMHeadPOCO.ModifiedById;
                                        LotData.LotModifiedOn = MMHeadPOCO.ModifiedOn;
                                        LotData.LotStatus = MMHeadPOCO.Status;
                                        LotData.LotVersion = MMHeadPOCO.Version;
                                        LotdDTOItemFast.LotId = GetLotId(LotData, LoginDTO, GenericDal);
                                    }

                                    // Both rows of a pair are added in order, outgoing first, so
                                    // the list alternates Minus and Plus rows per lot detail when
                                    // directions are derived.
                                    LotdDTO.Add(LotdDTOItemFast);
                                }
                            }
                        }
                    }

                    // The counter moves only for transactions that have a lot type and do not
                    // create batches themselves.
                    if (BIZTransactionDTO.LotType.Id != -1)
                    {
                        if (BIZTransactionDTO.IsBatchCreationPossible == 0)
                        {
                            // Called after every row is built, so GetLotId has already found or
                            // saved any new lots before the counter moves. The method returns true
                            // whenever it throws nothing.
                            bool IsBatchUpdate = LotTypeUpdation(MMHeadDTO.MMDetailArray, BIZTransactionDTO.LotType.Id, LoginDTO, GenericDal);
                        }
                    }
                }
                #endregion

                #region Production
                if (EntityId == Constants.ObjectProduction)
                {
                    // Production rows use the DTO's lot elements, take ids and store from the
                    // POCO, and get their direction from the routing detail rather than from the
                    // transaction class.
                    Production.ProductionDTO ProductionDTO = new Production.ProductionDTO();
                    ProductionDTO = CommonFunctionDAL.ConvertObjecttoAny<Production.ProductionDTO>(DTO);
                    global::TalraVia.Poco.Production ProductionPOCO = new global::TalraVia.Poco.Production();
                    ProductionPOCO = CommonFunctionDAL.ConvertObjecttoAny<global::TalraVia.Poco.Production>(POCO);

                    BIZTransactionTypeDTO.BIZTransactionType BIZTransactionDTO = GenericDal.Get<BIZTransactionTypeDTO.BIZTransactionType>(ProductionDTO.BIZTransactionTypeId, LoginDTO, null);
                    BIZTransactionTypeClassDTO.BIZTransactionClass BIZTransactionClassDTO = GenericDal.Get<BIZTransactionTypeClassDTO.BIZTransactionClass>(BIZTransactionDTO.BIZTransactionTypeClassId, LoginDTO, null);

                    int LotTypeId = BIZTransactionDTO.LotType.Id;
                    // Lot type fields are read only when LotTypeId is not -1, in the numbering
                    // check below.
                    LotType LotType = GenericDal.Get<LotType>(LotTypeId, LoginDTO, null);

                    int SLNo = 1;
                    // ProDetailID never changes, so every lot row points at the first production
                    // detail.
                    int ProDetailID = 0;

                    // The routing detail id is concatenated into the query text, so the query
                    // depends on TempRoutingDetailId being numeric.
                    string strQuery = "select BATCHTYPE as RoutingVersionDetailBatchType,PACKDETAILSREQUIRED as RoutingVersionDetailPackDetailsRequired from MROUTINGVERSIONDETAIL where ROUTINGDETAILID=" + ProductionDTO.TempRoutingDetailId;
                    // Only the first returned routing row is consulted.
                    List<TalraVia.DTO.Routing.RoutingVersionDetailDTO> RoutDetail = GenericDal.ExceuteSelectQuery<TalraVia.DTO.Routing.RoutingVersionDetailDTO>(strQuery, LoginDTO, -1, -1, null);
                    // These hold the item, SKU and production item found from the first lot row
                    // when it is outgoing; -1 means nothing was found, and the values carry over
                    // to every later row.
                    int TmpItemId = -1;
                    int TmpSKUId = -1;
                    int TmpItemBatcheftyId = -1;

                    // One pass per production lot element; with IsReprocess 0 each pass adds two
                    // rows, otherwise one.
                    for (int LotCout = 0; LotCout < ProductionDTO.ProductionLotArray.Count; LotCout++)
                    {
                        LotdDTOItem = new LotDetail.LotDetailDTO();
                        // LotdDTOItem is the caller's production lot element itself, so lot
                        // numbers and ids set below are also visible on the input.
                        LotdDTOItem = ProductionDTO.ProductionLotArray[LotCout];
                        LotdDTOItem.ObjectHeaderTypeId = Constants.ObjectProduction;
                        LotdDTOItem.LotDetailObjectHeaderId = ProductionPOCO.Id;
                        LotdDTOItem.ObjectTypeId = Constants.ObjectProductionDetail;
                        // The object id is the first production detail's saved id, so the POCO
                        // must have at least one production detail.
                        LotdDTOItem.LotDetailObjectId = ProductionPOCO.ProductionDetailArray[ProDetailID].Id;
                        // Plus is the default before the routing batch type is checked.
                        LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.Plus;

                        // The routing detail's batch type overrides the default Plus. BatchType
                        // and BatchTypeOut give Minus. If no routing row is found, the row stays
                        // Plus.
                        if (RoutDetail.Count > 0)
                        {
                            if (RoutDetail[0].RoutingVersionDetailBatchType == (int)LoginEnum.RoutingBatchtype.BatchTypeIn)
                            {
                                LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.Plus;
                            }

                            if (RoutDetail[0].RoutingVersionDetailBatchType == (int)LoginEnum.RoutingBatchtype.BatchType || RoutDetail[0].RoutingVersionDetailBatchType == (int)LoginEnum.RoutingBatchtype.BatchTypeOut)
                            {
                                LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.Minus;
                            }
                        }

                        // A transaction type with no lot type (-1) skips the numbering rules, so
                        // the lot number stays as supplied.
                        if (LotTypeId != -1)
                        {
                            // Under the ProductionNo and ProductionIntend numbering types,
                            // incoming rows take the production number or indent number as their
                            // lot number. This happens before the lot lookup below, which uses
                            // that number.
                            if (LotType.LotNumberingType == ((int)LoginEnum.LotNumbering.ProductionIntend) || LotType.LotNumberingType == ((int)LoginEnum.LotNumbering.ProductionNo))
                            {
                                // Only incoming rows are renamed; outgoing rows keep the lot
                                // number they came with.
                                if (LotdDTOItem.LotDetailStockPostType == (byte)LoginEnum.TransactionStockPost.Plus)
                                {
                                    if (LotType.LotNumberingType == ((int)LoginEnum.LotNumbering.ProductionNo))
                                    {
                                        // ProductionLotArray[LotCout] is the same object as
                                        // LotdDTOItem, so the lookup below sees this number. For
                                        // example, with ProductionNo numbering and production
                                        // number "PR-45", an incoming row's lot number becomes
                                        // "PR-45".
                                        ProductionDTO.ProductionLotArray[LotCout].LotLotNumber = ProductionDTO.ProductionNumber;
                                    }
                                    if (LotType.LotNumberingType == ((int)LoginEnum.LotNumbering.ProductionIntend))
                                    {
                                        ProductionDTO.ProductionLotArray[LotCout].LotLotNumber = ProductionDTO.TempIndentNumber;
                                    }
                                }
                            }
                        }

                        // Every row, outgoing or incoming, is booked against the production's
                        // ToStore and carries no party branch.
                        LotdDTOItem.OUId = ProductionPOCO.OU.Id;
                        LotdDTOItem.StoreId = ProductionPOCO.ToStore.Id;
                        LotdDTOItem.LotDetailStockLedgerNumber = ProductionPOCO.Number;
                        LotdDTOItem.LotDetailStockLedgerDate = ProductionPOCO.Date;
                        LotdDTOItem.LotDetailReferenceNumber = ProductionPOCO.ReferenceNumber;
                        LotdDTOItem.LotDetailReferenceDate = ProductionPOCO.ReferenceDate;
                        LotdDTOItem.PartyBranchId = -1;
                        // Convert.ToInt16 throws an OverflowException once SLNo passes 32767.
                        LotdDTOItem.LotDetailSlNo = Convert.ToInt16(SLNo);

                        //Addition
                        if ((ProductionDTO.ProductionLotArray[LotCout].LotId == -1 || ProductionDTO.ProductionLotArray[LotCout].LotId == 0) && (ProductionDTO.ProductionLotArray[LotCout].LotLotNumber.Trim() != ""))
                        {
                            LotDTO.LotDTO LotData = new LotDTO.LotDTO();
                            LotData.LotLotNumber = ProductionDTO.ProductionLotArray[LotCout].LotLotNumber;
                            // Item and SKU of a new lot come from the first production detail for
                            // every row, whatever the row's direction.
                            LotData.ItemId = ProductionDTO.ProductionDetailArray[0].ItemId;
                            LotData.SKUId = ProductionDTO.ProductionDetailArray[0].SKUId;
                            LotData.ProcessId = -1;
                            LotData.LotTypeId = LotTypeId;
                            LotData.LotLotDate = ProductionPOCO.Date;
                            // Audit fields use the logged-in user and the current time rather than
                            // the production's own audit values.
                            LotData.LotCreatedById = LoginDTO.UserId;
                            LotData.LotCreatedOn = DateTime.Now;
                            LotData.LotModifiedById =
                            LoginDTO.UserId;
                            LotData.LotModifiedOn = DateTime.Now;
                            // Status and version still come from the saved production.
                            LotData.LotStatus = ProductionPOCO.Status;
                            LotData.LotVersion = ProductionPOCO.Version;

                            // GetLotId reuses a lot with the same item, SKU, process -1, lot type
                            // and number, or else saves a new one in the caller's session.
                            LotdDTOItem.LotId = GetLotId(LotData, LoginDTO, GenericDal);
                            ProductionDTO.ProductionLotArray[LotCout].LotId = LotdDTOItem.LotId;
                        }
                        else if (ProductionDTO.ProductionLotArray[LotCout].LotId == 0)
                        {
                            LotdDTOItem.LotId = -1;
                        }
                        else
                        {
                            // Any other LotId is kept, including -1 with a blank number.
                            LotdDTOItem.LotId = ProductionDTO.ProductionLotArray[LotCout].LotId;
                        }

                        // Only the first lot row, and only when it is outgoing, sets which
                        // production item the outgoing rows point at. Later Minus rows reuse that
                        // first lookup.
                        if (LotCout == 0)
                        {
                            // If the first row is incoming, TmpItemId stays -1 and every later
                            // Minus row keeps the production detail as its object.
                            if (LotdDTOItem.LotDetailStockPostType == (byte)LoginEnum.TransactionStockPost.Minus)
                            {
                                // The lot's own item and SKU are read back from TLOT by the LotId
                                // resolved just above.
                                string strQueryItem = "select ITEMID as ItemId,SKUID as SKUId from TLOT where LOTID=" + LotdDTOItem.LotId;
                                List<TalraVia.DTO.ItemStock.ItemStockDTO> ItemStockDTO = GenericDal.ExceuteSelectQuery<TalraVia.DTO.ItemStock.ItemStockDTO>(strQueryItem, LoginDTO, -1, -1, null);
                                // An empty result, when no TLOT row has that id, leaves TmpItemId
                                // at -1.
                                if (ItemStockDTO.Count > 0)
                                {
                                    TmpItemId = ItemStockDTO[0].ItemId;
                                    TmpSKUId = ItemStockDTO[0].SKUId;
                                    if (TmpItemId != -1)
                                    {
                                        // Only the first production detail's items are searched.
                                        for (int ProdItemCount = 0; ProdItemCount < ProductionDTO.ProductionDetailArray[0].ProductionItemsArray.Count; ProdItemCount++)
                                        {
                                            // If several production items share the lot's item and
                                            // SKU, the last match wins.
                                            if (TmpItemId == ProductionDTO.ProductionDetailArray[0].ProductionItemsArray[ProdItemCount].ItemId && TmpSKUId == ProductionDTO.ProductionDetailArray[0].ProductionItemsArray[ProdItemCount].SKUId)
                                            {
                                                // If the lot's item is found but no production item
                                                // of the first detail matches it, TmpItemBatcheftyId
                                                // stays -1 and the outgoing rows below get object id
                                                // -1.
                                                TmpItemBatcheftyId = ProductionDTO.ProductionDetailArray[0].ProductionItemsArray[ProdItemCount].ProductionItemsId;
                                            }
                                        }
                                    }

                                }
                            }
                        }

                        // Outgoing rows are re-pointed from the production detail to the matching
                        // production item. This happens only when the first row's lot resolved to
                        // an item.
                        if (LotdDTOItem.LotDetailStockPostType == (byte)LoginEnum.TransactionStockPost.Minus)
                        {
                            // TmpItemId was set, if at all, from the first row, so every later
                            // Minus row points at the same production item.
                            if (TmpItemId != -1)
                            {
                                LotdDTOItem.LotDetailObjectId = TmpItemBatcheftyId;
                                // This is the same object type constant the generic overload uses
                                // for its per-item stock rows, so these rows point at a production
                                // item.
                                LotdDTOItem.ObjectTypeId = -1399999648;
                            }

                        }

                        // The row goes in before its mirror, so each source row is directly
                        // followed by its rework row.
                        LotdDTO.Add(LotdDTOItem);
                        // For non-reprocess production, each lot row gets a mirrored outgoing row.
                        // Its whole quantity is moved into rework and the other buckets are
                        // zeroed. For example, quantity 8 gives an extra row with rework 8 and
                        // every other quantity 0.
                        if (ProductionDTO.IsReprocess == 0)
                        {
                            // The mirror is built from LotdDTOItem after its direction, lot and
                            // ids are final, so it shares the lot, store, object and serial
                            // number.
                            LotDetailDTO.LotDetailDTO LotdDTOItemFast = CommonFunctionDAL.GenericConversionPocoToDToFast<LotDetail.LotDetailDTO>(LotdDTOItem);
                            LotdDTOItemFast.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.Minus;
                            LotdDTOItemFast.LotDetailReworkQuantity = LotdDTOItem.LotDetailQuantity;
                            LotdDTOItemFast.LotDetailQuantity = 0;
                            LotdDTOItemFast.LotDetailGoodQuantity = 0;
                            LotdDTOItemFast.LotDetailRejectedQuantity = 0;
                            LotdDTOItemFast.LotDetailOtherQuantity = 0;

                            LotdDTO.Add(LotdDTOItemFast);

                        }

                        // The serial number counts lot rows only. The mirrored rework row keeps
                        // the same number as its source.
                        SLNo = SLNo + 1;
                    }

                    if (BIZTransactionDTO.LotType.Id != -1)
                    {
                        if (BIZTransactionDTO.IsBatchCreationPossible == 0)
                        {
                            // The step is the number of production lot rows, so the mirrored
                            // rework rows added above do not move the counter.
                            bool IsBatchUpdate = LotTypeUpdationProduction(ProductionDTO, BIZTransactionDTO.LotType.Id, LoginDTO, GenericDal);
                        }
                    }
                }
                #endregion

                // LotBLL.LotDetailSave is called only when at least one row was collected.
                if (LotdDTO.Count > 0)
                {
                    // The caller's LotTag is passed through unchanged to LotBLL.LotDetailSave.
                    LotBLL.LotDetailSave(LotdDTO, LoginDTO, LotTag, GenericDal);
                }
                return true;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionDAL = null;
                LotBLL = null;
            }
        }
        /// <summary>
        /// Generic overload that reads everything from the DTO, converted from T with
        /// ConvertObjecttoAny, and needs no persisted POCO. MM rows also carry TMP item, SKU and
        /// serial fields, have single-store quantities divided into transaction units, get their
        /// lot ids from InterGetLotId and may be marked. Production rows always get newly created
        /// lots, and each production item of a non-batch item adds stock rows. All rows go to
        /// LotBLL.LotDetailSave in one call, and true is returned whenever no exception escapes.
        /// </summary>
        public bool LotDetailSave<T>(T DTO, int LotTag, int EntityId, LoginDTO.LoginDTO LoginDTO, GenericClassGenericDALObjectDictionary.GenericClass.IGenericLazyLoadingFrameDAL GenericDal)
        {
            CommonFunction.ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunction.CommonFunctionFrameDAL();
            ILotBLL LotBLL = new LotBLL();
            try
            {
                List<LotDetailDTO.LotDetailDTO> LotdDTO = new List<LotDetail.LotDetailDTO>();
                LotDetailDTO.LotDetailDTO LotdDTOItem = new LotDetail.LotDetailDTO();

                #region Joab Card
                // Job card rows take every value from the DTO, including the header lot id, so no
                // second array has to line up with the DTO's.
                if (EntityId == Constants.ObjectJobCard)
                {
                    JobCardDTO.JobCardDTO JobCardDTO = new JobCardDTO.JobCardDTO();
                    JobCardDTO = CommonFunctionDAL.ConvertObjecttoAny<JobCardDTO.JobCardDTO>(DTO);

                    for (int i = 0; i < JobCardDTO.JobCardDetailArray.Count; i++)
                    {
                        LotdDTOItem = new LotDetail.LotDetailDTO();
                        LotdDTOItem.BizTransactionTypeId = JobCardDTO.BizTransactionTypeId;
                        LotdDTOItem.ObjectHeaderTypeId = Constants.ObjectJobCard;
                        // Header and detail ids come from the DTO, so the caller must pass a DTO
                        // whose ids are already assigned.
                        LotdDTOItem.LotDetailObjectHeaderId = JobCardDTO.JobCardId;
                        LotdDTOItem.ObjectTypeId = Constants.ObjectJobCardDetail;
                        LotdDTOItem.LotDetailObjectId = JobCardDTO.JobCardDetailArray[i].JobCardDetailId;
                        LotdDTOItem.LotDetailSlNo = 1;
                        // The generic overload takes the lot id from the DTO rather than a
                        // persisted POCO.
                        LotdDTOItem.LotId = JobCardDTO.LotId;
                        LotdDTOItem.LotDetailQuantity = JobCardDTO.JobCardDetailArray[i].JobCardDetailTotalQuantity;
                        LotdDTOItem.LotDetailGoodQuantity = 0;
                        LotdDTOItem.LotDetailRejectedQuantity = 0;
                        LotdDTOItem.LotDetailReworkQuantity = 0;
                        LotdDTOItem.LotDetailOtherQuantity = 0;
                        LotdDTOItem.PackId = -1;
                        LotdDTOItem.LotDetailPackQuantity = 0;
                        LotdDTOItem.LotDetailStockLedgerNumber = JobCardDTO.JobCardJobCardNumber;
                        LotdDTOItem.LotDetailStockLedgerDate = JobCardDTO.JobCardJobCardDate;
                        LotdDTOItem.LotDetailReferenceNumber = JobCardDTO.JobCardReferenceNumber;
                        LotdDTOItem.LotDetailReferenceDate = JobCardDTO.JobCardReferenceDate;
                        LotdDTOItem.PartyBranchId = -1;
                        LotdDTO.Add(LotdDTOItem);
                    }
                }
                #endregion

                #region MM Head
                // MM rows are built the same two ways as in the object overload, but from DTO
                // values only.
                if (EntityId == Constants.ObjectMMHead)
                {

                    MMHeadDTO.MMHeadDTO MMHeadDTO = new MMHeadDTO.MMHeadDTO();
                    MMHeadDTO = CommonFunctionDAL.ConvertObjecttoAny<MMHeadDTO.MMHeadDTO>(DTO);
                    // As in the object overload, the transaction type and its class are read once
                    // per call and decide every row's direction.
                    BIZTransactionTypeDTO.BIZTransactionType BIZTransactionDTO = GenericDal.Get<BIZTransactionTypeDTO.BIZTransactionType>(MMHeadDTO.BizTransactionTypeId, LoginDTO, null);
                    BIZTransactionTypeClassDTO.BIZTransactionClass BIZTransactionClassDTO = GenericDal.Get<BIZTransactionTypeClassDTO.BIZTransactionClass>(BIZTransactionDTO.BIZTransactionTypeClassId, LoginDTO, null);


                    //Newly Added for Intergration
                    for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                    {
                        // A null MMLotDetailArray on any detail throws here, since Count is read
                        // without a null check.
                        for (int j = 0; j < MMHeadDTO.MMDetailArray[i].MMLotDetailArray.Count; j++)
                        {
                            // A ToStoreId of -1 means there is no destination store. In that case
                            // one row per lot detail is written, reusing the input element itself
                            // rather than a copy.
                            if (MMHeadDTO.ToStoreId == -1)
                            {
                                LotdDTOItem = new LotDetail.LotDetailDTO();
                                // This replaces the fresh instance with the caller's element, so
                                // every field set below also changes the input DTO.
                                LotdDTOItem = MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j];
                                LotdDTOItem.ObjectHeaderTypeId = Constants.ObjectMMHead;
                                LotdDTOItem.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                LotdDTOItem.LotDetailObjectHeaderId = MMHeadDTO.MMHeadId;
                                LotdDTOItem.ObjectTypeId = Constants.ObjectMMDetail;
                                LotdDTOItem.LotDetailObjectId = MMHeadDTO.MMDetailArray[i].MMDetailId;
                                // OU, store, ledger and party branch values come straight from the
                                // DTO.
                                LotdDTOItem.OUId = MMHeadDTO.OUId;
                                LotdDTOItem.StoreId = MMHeadDTO.StoreId;
                                LotdDTOItem.LotDetailStockLedgerNumber = MMHeadDTO.MMHeadNumber;
                                LotdDTOItem.LotDetailStockLedgerDate = MMHeadDTO.MMHeadDate;
                                LotdDTOItem.LotDetailReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                                LotdDTOItem.LotDetailReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                                LotdDTOItem.PartyBranchId = MMHeadDTO.PartyBranchId;
                                // For example, a detail with ItemId 10, SKUId 2 and MMDetailSlNo 3
                                // tags each of its rows 10, 2 and 3, which is how InterGetLotId
                                // finds them again.
                                LotdDTOItem.TMPItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                LotdDTOItem.TMPSKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                                LotdDTOItem.TMPSlNo = MMHeadDTO.MMDetailArray[i].MMDetailSlNo;
                                if (BIZTransactionClassDTO.StockPostType == (int)LoginEnum.StockPost.StockPost)
                                {
                                    LotdDTOItem.LotDetailGoodQuantity = LotdDTOItem.LotDetailGoodQuantity;
                                    LotdDTOItem.LotDetailQuantity = LotdDTOItem.LotDetailQuantity;
                                }

                                // With double-entry transfer posting, the direction comes only
                                // from the class StockPostType. Otherwise it comes from the
                                // detail's own post type (Off, Input, Output or other), and each
                                // type reads its own class setting.
                                if (BIZTransactionDTO.StockPostType == 0)
                                {
                                    // With double-entry transfer posting, the detail's own post
                                    // type is not consulted.
                                    if (BIZTransactionDTO.TransferStockPostType == (int)LoginEnum.StockPostType.DoubleEntry)
                                    {
                                        if (BIZTransactionClassDTO.StockPostType == ((int)LoginEnum.StockPost.NonStockPost))
                                        {
                                            LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.Plus;
                                        }
                                        if (BIZTransactionClassDTO.StockPostType == ((int)LoginEnum.StockPost.StockPost))
                                        {

                                            LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.Minus;
                                        }
                                    }
                                    else
                                    {
                                        // Off behaves like the double-entry case. Any class value
                                        // other than NonStockPost or StockPost leaves
                                        // LotDetailStockPostType at its incoming value.
                                        if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == (int)LoginEnum.StockPostType.Off)
                                        {
                                            if (BIZTransactionClassDTO.StockPostType == (int)LoginEnum.StockPost.NonStockPost)
                                            {
                                                LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.Plus;
                                            }
                                            if (BIZTransactionClassDTO.StockPostType == ((int)LoginEnum.StockPost.StockPost))
                                            {
                                                LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.Minus;
                                            }
                                        }
                                        else if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == (int)LoginEnum.StockPostType.Input)
                                        {
                                            // Unlike Off, an InputPostType that is neither
                                            // NonStockPost nor StockPost gives NoTransaction
                                            // rather than leaving the incoming value.
                                            if (BIZTransactionClassDTO.InputPostType == (int)LoginEnum.StockPost.NonStockPost)
                                            {
                                                LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.Plus;
                                            }
                                            else if (BIZTransactionClassDTO.InputPostType == (int)LoginEnum.StockPost.StockPost)
                                            {
                                                LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.Minus;
                                            }
                                            else
                                            {
                                                LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.NoTransaction;
                                            }
                                        }
                                        else if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == (int)LoginEnum.StockPostType.Output)
                                        {
                                            // Output details read OutputPosttype, with the same
                                            // three outcomes as Input.
                                            if (BIZTransactionClassDTO.OutputPosttype == (int)LoginEnum.StockPost.NonStockPost)
                                            {
                                                LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.Plus;
                                            }
                                            else if (BIZTransactionClassDTO.OutputPosttype == (int)LoginEnum.StockPost.StockPost)
                                            {
                                                LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.Minus;
                                            }
                                            else
                                            {
                                                LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.NoTransaction;
                                            }
                                        }
                                        else
                                        {
                                            // Every other post type lands here, Wip included, so a
                                            // Wip detail is first set from WastePosttype and then
                                            // set again in the Wip block below.
                                            if (BIZTransactionClassDTO.WastePosttype == ((int)LoginEnum.StockPost.NonStockPost))
                                            {
                                                LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.Plus;
                                            }
                                            else if (BIZTransactionClassDTO.WastePosttype == ((int)LoginEnum.StockPost.StockPost))
                                            {
                                                LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.Minus;
                                            }
                                            else
                                            {
                                                LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.NoTransaction;
                                            }
                                        }
                                        // For Wip details, a set WastePosttype gives Plus or Minus
                                        // as above. Only when WastePosttype is neither
                                        // value does WipPostType choose between PlusWip and
                                        // MinusWip.
                                        if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == (int)LoginEnum.StockPostType.Wip)
                                        {
                                            if (BIZTransactionClassDTO.WastePosttype == (int)LoginEnum.StockPost.NonStockPost)
                                            {
                                                LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.Plus;

                                            }
                                            else if (BIZTransactionClassDTO.WastePosttype == (int)LoginEnum.StockPost.StockPost)
                                            {
                                                LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.Minus;
                                            }
                                            else
                                            {
                                                // For example, with WastePosttype unset, WipPostType
                                                // StockPost gives MinusWip and WipPostType
                                                // NonStockPost gives PlusWip.
                                                if (BIZTransactionClassDTO.WipPostType == (int)LoginEnum.StockPost.NonStockPost)
                                                {
                                                    LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.PlusWip;
                                                }
                                                else if (BIZTransactionClassDTO.WipPostType == (int)LoginEnum.StockPost.StockPost)
                                                {

                                                    LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.MinusWip;
                                                }
                                                else
                                                {
                                                    LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.NoTransaction;
                                                }
                                            }

                                        }
                                    }
                                }
                                else
                                {
                                    // A transaction type with its own StockPostType set books
                                    // every single-store row as NoTransaction.
                                    LotdDTOItem.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.NoTransaction;
                                }

                                //Addition
                                if ((MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotId == -1 || MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotId == 0) && (MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotLotNumber.Trim() != ""))
                                {
                                    int LotType = BIZTransactionDTO.LotType.Id;
                                    LotDTO.LotDTO LotData = new LotDTO.LotDTO();
                                    LotData.LotLotNumber = MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotLotNumber;
                                    LotData.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                    LotData.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                                    LotData.LotLotExpiryDate = MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotDetailExpiryDate;
                                    LotData.LotMRPRate = MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotMRPRate;
                                    LotData.ProcessId = -1;
                                    LotData.LotTypeId = LotType;
                                    LotData.LotLotDate = MMHeadDTO.MMHeadDate;
                                    LotData.LotCreatedById = MMHeadDTO.MMHeadCreatedById;
                                    LotData.LotCreatedOn = MMHeadDTO.MMHeadCreatedOn;
                                    LotData.LotModifiedById = MMHeadDTO.MMHeadModifiedById;
                                    LotData.LotModifiedOn = MMHeadDTO.MMHeadModifiedOn;
                                    LotData.LotStatus = MMHeadDTO.MMHeadStatus;
                                    LotData.LotVersion = MMHeadDTO.MMHeadVersion;
                                }
                                else if (MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotId == 0)
                                {
                                    // LotId 0 with a blank number becomes -1. Rows with a number
                                    // and LotId 0 or -1 keep that id for now; InterGetLotId
                                    // resolves them once all rows are built.
                                    LotdDTOItem.LotId = -1;
                                }
                                else if (MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotId != 1 && MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotId != 0)
                                {
                                }

                                // Quantities are turned into transaction units by dividing by the
                                // conversion factor, then rounded to the UOM's decimal places. For
                                // example, 2500 with factor 1000 and 2 decimals gives 2.5.
                                LotdDTOItem.LotDetailGoodQuantity = Math.Round(LotdDTOItem.LotDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion, MMHeadDTO.MMDetailArray[i].TransactionUOMNoOfDecimals);
                                // Math.Round here rounds midpoints to even, so 2.125 at 2 decimals
                                // gives 2.12. Because LotdDTOItem is the caller's element, the
                                // input's quantities are converted as well. Only single-store rows
                                // are divided; the transfer rows below keep the quantities as
                                // supplied.
                                LotdDTOItem.LotDetailQuantity = Math.Round(LotdDTOItem.LotDetailQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion, MMHeadDTO.MMDetailArray[i].TransactionUOMNoOfDecimals);
                                // The lot info fields are copied from the same element. For
                                // single-store rows that element is LotdDTOItem itself, so these
                                // copies leave the values unchanged.
                                LotdDTOItem.LotInfoKRM = MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotInfoKRM;
                                LotdDTOItem.LotInfoProductCode = MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotInfoProductCode;
                                LotdDTOItem.LotInfoDgSetSlNo = MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotInfoDgSetSlNo;
                                LotdDTO.Add(LotdDTOItem);
                            }
                            else
                            {

                                // A transfer (ToStoreId set) writes two rows per lot detail. k = 0
                                // takes stock out of FromStoreId and k = 1 puts it into ToStoreId.
                                // Each pass converts the source element afresh, so the two rows
                                // stay independent.
                                for (int k = 0; k < 2; k++)
                                {
                                    LotDetailDTO.LotDetailDTO LotdDTOItemFast = CommonFunctionDAL.GenericConversionPocoToDTo<LotDetail.LotDetailDTO>(MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j]);
                                    LotdDTOItemFast.ObjectHeaderTypeId = Constants.ObjectMMHead;
                                    LotdDTOItemFast.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                    LotdDTOItemFast.LotDetailObjectHeaderId = MMHeadDTO.MMHeadId;
                                    LotdDTOItemFast.ObjectTypeId = Constants.ObjectMMDetail;
                                    // Both rows of a pair share the detail id, so they are told
                                    // apart only by direction and store.
                                    LotdDTOItemFast.LotDetailObjectId = MMHeadDTO.MMDetailArray[i].MMDetailId;
                                    LotdDTOItemFast.OUId = MMHeadDTO.OUId;
                                    LotdDTOItemFast.LotDetailStockLedgerNumber = MMHeadDTO.MMHeadNumber;
                                    LotdDTOItemFast.LotDetailStockLedgerDate = MMHeadDTO.MMHeadDate;
                                    LotdDTOItemFast.LotDetailReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                                    LotdDTOItemFast.LotDetailReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                                    LotdDTOItemFast.PartyBranchId = MMHeadDTO.PartyBranchId;
                                    // TMP fields are set on both rows of a pair, so InterGetLotId
                                    // can match the outgoing and incoming rows alike.
                                    LotdDTOItemFast.TMPItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                    LotdDTOItemFast.TMPSKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                                    LotdDTOItemFast.TMPSlNo = MMHeadDTO.MMDetailArray[i].MMDetailSlNo;
                                    if (BIZTransactionClassDTO.StockPostType == ((int)LoginEnum.StockPost.StockPost))
                                    {
                                        LotdDTOItemFast.LotDetailGoodQuantity = LotdDTOItemFast.LotDetailGoodQuantity;
                                        LotdDTOItemFast.LotDetailQuantity = LotdDTOItemFast.LotDetailQuantity;
                                    }

                                    // A transaction type StockPostType of 0 means the direction is
                                    // derived here. Any other value books the row as
                                    // NoTransaction, and StoreId then stays as copied from the
                                    // source element.
                                    if (BIZTransactionDTO.StockPostType == 0)
                                    {
                                        if (k == 0)
                                        {
                                            LotdDTOItemFast.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.Minus;
                                            // Stores come from the DTO's FromStoreId and
                                            // ToStoreId.
                                            LotdDTOItemFast.StoreId = MMHeadDTO.FromStoreId;
                                        }
                                        else
                                        {
                                            LotdDTOItemFast.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.Plus;
                                            LotdDTOItemFast.StoreId = MMHeadDTO.ToStoreId;
                                        }
                                    }
                                    else
                                    {
                                        LotdDTOItemFast.LotDetailStockPostType = (byte)LoginEnum.TransactionStockPost.NoTransaction;
                                    }
                                    //Addition
                                    if (k == 0)
                                    {
                                        // On the outgoing row, LotId 0 or -1 with a non-blank
                                        // number is left for InterGetLotId, and LotId 0 with a
                                        // blank number becomes -1.
                                        if ((MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotId == -1 || MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotId == 0) && (MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotLotNumber.Trim() != ""))
                                        {
                                            int LotType = BIZTransactionDTO.LotType.Id;
                                            LotDTO.LotDTO LotData = new LotDTO.LotDTO();
                                            LotData.LotLotNumber = MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotLotNumber;
                                            LotData.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                            LotData.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                                            LotData.LotLotExpiryDate = MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotDetailExpiryDate;
                                            LotData.LotMRPRate = MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotMRPRate;
                                            LotData.ProcessId = -1;
                                            LotData.LotTypeId = LotType;
                                            LotData.LotLotDate = MMHeadDTO.MMHeadDate;
                                            LotData.LotCreatedById = MMHeadDTO.MMHeadCreatedById;
                                            LotData.LotCreatedOn = MMHeadDTO.MMHeadCreatedOn;
                                            LotData.LotModifiedById = MMHeadDTO.MMHeadModifiedById;
                                            LotData.LotModifiedOn = MMHeadDTO.MMHeadModifiedOn;
                                            LotData.LotStatus = MMHeadDTO.MMHeadStatus;
                                            LotData.LotVersion = MMHeadDTO.MMHeadVersion;
                                        }
                                        else if (MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotId == 0)
                                        {
                                            LotdDTOItemFast.LotId = -1;
                                        }
                                        else if (MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotId != 1 && MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotId != 0)
                                        {
                                        }
                                    }
                                    else
                                    {
                                        // The incoming row keeps the LotId copied from the source
                                        // element. A blank number with LotId 0 therefore stays 0
                                        // here, while the outgoing row of the same pair gets -1.
                                        LotDTO.LotDTO LotData = new LotDTO.LotDTO();
                                        LotData.LotLotNumber = MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotLotNumber;
                                        LotData.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                        LotData.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                                        LotData.LotLotExpiryDate = MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotDetailExpiryDate;
                                        LotData.LotMRPRate = MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotMRPRate;
                                        LotData.ProcessId = -1;
                                        LotData.LotTypeId = BIZTransactionDTO.LotType.Id;
                                        LotData.LotLotDate = MMHeadDTO.MMHeadDate;
                                        LotData.LotCreatedById = MMHeadDTO.MMHeadCreatedById;
                                        LotData.LotCreatedOn = MMHeadDTO.MMHeadCreatedOn;
                                        LotData.LotModifiedById = MMHeadDTO.MMHeadModifiedById;
                                        LotData.LotModifiedOn = MMHeadDTO.MMHeadModifiedOn;
                                        LotData.LotStatus = MMHeadDTO.MMHeadStatus;
                                        LotData.LotVersion = MMHeadDTO.MMHeadVersion;
                                    }

                                    // The quality split applies only to transactions whose class
                                    // id equals this constant. For every other class, the quality
                                    // buckets pass through as copied from the input.
                                    if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999870)
                                    {

                                        // The outgoing row (k == 0) keeps only the bucket of the
                                        // source quality store and zeroes the rest. The incoming
                                        // row moves the whole quantity into the bucket of the
                                        // target quality store. For example, moving 10 from
                                        // rejected to good gives an out row with rejected 10 and
                                        // an in row with good 10.
                                        if (k == 0)
                                        {
                                            // The good quantity is left as supplied here. The
                                            // other three buckets are cleared.
                                            if (MMHeadDTO.MMHeadFromQualityType == (int)LoginEnum.MMHeadQuality.GoodsStore)
                                            {
                                                LotdDTOItemFast.LotDetailRejectedQuantity = 0;
                                                LotdDTOItemFast.LotDetailReworkQuantity = 0;
                                                LotdDTOItemFast.LotDetailOtherQuantity = 0;

                                            }
                                            if (MMHeadDTO.MMHeadFromQualityType == (int)LoginEnum.MMHeadQuality.RejectedStore)
                                            {
                                                LotdDTOItemFast.LotDetailGoodQuantity = 0;
                                                LotdDTOItemFast.LotDetailReworkQuantity = 0;
                                                LotdDTOItemFast.LotDetailOtherQuantity = 0;
                                            }
                                            if (MMHeadDTO.MMHeadFromQualityType == (int)LoginEnum.MMHeadQuality.ReworkStore)
                                            {
                                                LotdDTOItemFast.LotDetailGoodQuantity = 0;
                                                LotdDTOItemFast.LotDetailRejectedQuantity = 0;
                                                LotdDTOItemFast.LotDetailOtherQuantity = 0;
                                            }
                                            // A FromQualityType that matches none of the four
                                            // leaves every bucket as copied; the same holds for
                                            // ToQualityType on the incoming row.
                                            if (MMHeadDTO.MMHeadFromQualityType == (int)LoginEnum.MMHeadQuality.OtherStore)
                                            {
                                                LotdDTOItemFast.LotDetailGoodQuantity = 0;
                                                LotdDTOItemFast.LotDetailRejectedQuantity = 0;
                                                LotdDTOItemFast.LotDetailReworkQuantity = 0;

                                            }
                                        }
                                        else
                                        {
                                            // Good is set to the full line quantity, so the
                                            // incoming row books everything as good stock.
                                            if (MMHeadDTO.MMHeadToQualityType == (int)LoginEnum.MMHeadQuality.GoodsStore)
                                            {
                                                LotdDTOItemFast.LotDetailGoodQuantity = LotdDTOItemFast.LotDetailQuantity;
                                                LotdDTOItemFast.LotDetailRejectedQuantity = 0;
                                                LotdDTOItemFast.LotDetailReworkQuantity = 0;
                                                LotdDTOItemFast.LotDetailOtherQuantity = 0;
                                            }
                                            if (MMHeadDTO.MMHeadToQualityType == (int)LoginEnum.MMHeadQuality.RejectedStore)
                                            {
                                                LotdDTOItemFast.LotDetailRejectedQuantity = LotdDTOItemFast.LotDetailQuantity;
                                                LotdDTOItemFast.LotDetailGoodQuantity = 0;
                                                LotdDTOItemFast.LotDetailReworkQuantity = 0;
                                                LotdDTOItemFast.LotDetailOtherQuantity = 0;
                                            }
                                            if (MMHeadDTO.MMHeadToQualityType == (int)LoginEnum.MMHeadQuality.ReworkStore)
                                            {
                                                LotdDTOItemFast.LotDetailGoodQuantity = 0;
                                                LotdDTOItemFast.LotDetailRejectedQuantity = 0;
                                                LotdDTOItemFast.LotDetailOtherQuantity = 0;
                                                LotdDTOItemFast.LotDetailReworkQuantity = LotdDTOItemFast.LotDetailQuantity;
                                            }
                                            if (MMHeadDTO.MMHeadToQualityType == (int)LoginEnum.MMHeadQuality.OtherStore)
                                            {
                                                LotdDTOItemFast.LotDetailGoodQuantity = 0;
                                                LotdDTOItemFast.LotDetailRejectedQuantity = 0;
                                                LotdDTOItemFast.LotDetailReworkQuantity = 0;
                                                LotdDTOItemFast.LotDetailOtherQuantity = LotdDTOItemFast.LotDetailQuantity;

                                            }
                                        }

                                        // Lot info fields are copied inside the quality-split
                                        // branch only. For other classes, the copy made by
                                        // GenericConversionPocoToDTo supplies them.
                                        LotdDTOItemFast.LotInfoKRM = MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotInfoKRM;
                                        LotdDTOItemFast.LotInfoProductCode = MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotInfoProductCode;
                                        LotdDTOItemFast.LotInfoDgSetSlNo = MMHeadDTO.MMDetailArray[i].MMLotDetailArray[j].LotInfoDgSetSlNo;
                                    }

                                    // Outgoing row first, then incoming, for each lot detail.
                                    LotdDTO.Add(LotdDTOItemFast);
                                }



                            }
                        }
                    }
                    // The lot-type counter advances only when the transaction type has a lot type
                    // and IsBatchCreationPossible is 0. It runs before InterGetLotId, and each
                    // call re-reads FROMNUMBER from the database.
                    if (BIZTransactionDTO.LotType.Id != -1)
                    {
                        if (BIZTransactionDTO.IsBatchCreationPossible == 0)
                        {
                            // Called with the DTO's MM details; each detail's lot-detail count is
                            // its step, and a detail's SelectedLotTypeId can send the update to
                            // another lot type.
                            bool IsBatchUpdate = LotTypeUpdation(MMHeadDTO.MMDetailArray, BIZTransactionDTO.LotType.Id, LoginDTO, GenericDal);
                        }
                    }


                    // This runs after the direction and quantity loops and before marking. The
                    // marking step below looks up TLOTDETAIL by LotId, so the ids must be resolved
                    // first.
                    LotdDTO = InterGetLotId(MMHeadDTO, LotdDTO, BIZTransactionDTO.LotType.Id, LoginDTO, GenericDal);

                    // Marking applies to every collected row, including both rows of a transfer
                    // pair.
                    if (BIZTransactionDTO.LotMarkType != (int)LoginEnum.LotMark.None)
                    {
                        // Marking reads the good quantity after the transfer bucket split and unit
                        // conversion above, so it reflects each row as it will be saved. Rows are
                        // changed in place, and these are the objects sent to LotBLL below.
                        for (int LotdDTOCount = 0; LotdDTOCount < LotdDTO.Count; LotdDTOCount++)
                        {
                            // With MarkPos, the marked quantity mirrors the good quantity as it
                            // stands. For example, good 5 gives marked 5.
                            if (BIZTransactionDTO.LotMarkType == (int)LoginEnum.LotMark.MarkPos)
                            {
                                LotdDTO[LotdDTOCount].LotDetailMarkedGoodQuantity = LotdDTO[LotdDTOCount].LotDetailGoodQuantity;
                            }
                            else if (BIZTransactionDTO.LotMarkType == (int)LoginEnum.LotMark.MarkNeg)
                            {
                                // Rows with no lot (LotId -1) are skipped, because they have no
                                // earlier marked quantity to query.
                                if (LotdDTO[LotdDTOCount].LotId != -1)
                                {
                                    // The sum covers every stored row of the lot, with null marked
                                    // quantities counted as 0. For example, stored marks 3 and -1
                                    // sum to 2, which is positive, so the row is negated.
                                    string StrGetMarkQty = "select CAST(sum(isnull(MARKEDGOODQUANTITY,0)) AS DOUBLE PRECISION) as LotDetailMarkedGoodQuantity from TLOTDETAIL where LOTID=" + LotdDTO[LotdDTOCount].LotId;
                                    List<TalraVia.DTO.LotDetail.LotDetailDTO> LotMark = GenericDal.ExceuteSelectQuery<TalraVia.DTO.LotDetail.LotDetailDTO>(StrGetMarkQty, LoginDTO, -1, -1, null);
                                    if (LotMark.Count > 0)
                                    {
                                        // With MarkNeg, the good quantity is negated only when the
                                        // lot already holds a positive marked total. For example,
                                        // good 5 gives marked -5. If there is no such total, the
                                        // marked quantity is left as it came in.
                                        if (LotMark[0].LotDetailMarkedGoodQuantity > 0)
                                        {
                                            LotdDTO[LotdDTOCount].LotDetailMarkedGoodQuantity = LotdDTO[LotdDTOCount].LotDetailGoodQuantity * -1;
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
                #endregion

                #region Production
                if (EntityId == Constants.ObjectProduction)
                {
                    Production.ProductionDTO ProductionDTO = new Production.ProductionDTO();
                    ProductionDTO = CommonFunctionDAL.ConvertObjecttoAny<Production.ProductionDTO>(DTO);

                    // Unlike the object overload, no routing lookup and no ProductionNo or
                    // ProductionIntend numbering happens here; rows keep the direction and lot
                    // number they came with.
                    BIZTransactionTypeDTO.BIZTransactionType BIZTransactionDTO = GenericDal.Get<BIZTransactionTypeDTO.BIZTransactionType>(ProductionDTO.BIZTransactionTypeId, LoginDTO, null);
                    BIZTransactionTypeClassDTO.BIZTransactionClass BIZTransactionClassDTO = GenericDal.Get<BIZTransactionTypeClassDTO.BIZTransactionClass>(BIZTransactionDTO.BIZTransactionTypeClassId, LoginDTO, null);

                    // LotTypeId may be -1; it is passed to each new lot as it is.
                    int LotTypeId = BIZTransactionDTO.LotType.Id;

                    int SLNo = 1;
                    // ProDetailID stays 0, so every lot row is tied to the first production
                    // detail.
                    int ProDetailID = 0;

                    for (int LotCout = 0; LotCout < ProductionDTO.ProductionLotArray.Count; LotCout++)
                    {
                        LotdDTOItem = new LotDetail.LotDetailDTO();
                        // The caller's lot element itself, so quantities negated below are negated
                        // on the input too.
                        LotdDTOItem = ProductionDTO.ProductionLotArray[LotCout];
                        LotdDTOItem.ObjectHeaderTypeId = Constants.ObjectProduction;
                        // The header id comes from the DTO, so the production must already have
                        // its id.
                        LotdDTOItem.LotDetailObjectHeaderId = ProductionDTO.ProductionId;
                        // Here ObjectTypeId is the production header constant, while the object id
                        // is the first production detail's id.
                        LotdDTOItem.ObjectTypeId = Constants.ObjectProduction;
                        LotdDTOItem.LotDetailObjectId = ProductionDTO.ProductionDetailArray[ProDetailID].ProductionDetailId;
                        // All rows book to ToStoreId with no party branch.
                        LotdDTOItem.OUId = ProductionDTO.OUId;
                        LotdDTOItem.StoreId = ProductionDTO.ToStoreId;
                        LotdDTOItem.LotDetailStockLedgerNumber = ProductionDTO.ProductionNumber;
                        LotdDTOItem.LotDetailStockLedgerDate = ProductionDTO.ProductionDate;
                        LotdDTOItem.LotDetailReferenceNumber = ProductionDTO.ProductionReferenceNumber;
                        LotdDTOItem.LotDetailReferenceDate = ProductionDTO.ProductionReferenceDate;
                        LotdDTOItem.PartyBranchId = -1;
                        // Serial numbers run 1, 2, 3 in lot-row order; Convert.ToInt16 throws past
                        // 32767.
                        LotdDTOItem.LotDetailSlNo = Convert.ToInt16(SLNo);
                        if (BIZTransactionClassDTO.StockPostType == (int)LoginEnum.StockPost.StockPost)
                        {
                            // For stock-posting classes, the production lot quantities are stored
                            // negated. For example, good 4 becomes -4.
                            LotdDTOItem.LotDetailGoodQuantity = LotdDTOItem.LotDetailGoodQuantity * -1;
                            LotdDTOItem.LotDetailQuantity = LotdDTOItem.LotDetailQuantity * -1;
                        }

                        #region LotSave

                        // In this overload, each production lot row always gets a newly created
                        // lot. GetLotIdForProduction does no lookup by lot number.
                        LotDTO.LotDTO LotData = new LotDTO.LotDTO();
                        // Item and SKU of each new lot come from the first production detail.
                        LotData.LotLotNumber = ProductionDTO.ProductionLotArray[LotCout].LotLotNumber;
                        LotData.ItemId = ProductionDTO.ProductionDetailArray[0].ItemId;
                        LotData.SKUId = ProductionDTO.ProductionDetailArray[0].SKUId;
                        LotData.ProcessId = -1;
                        LotData.LotTypeId = LotTypeId;
                        LotData.LotLotDate = ProductionDTO.ProductionDate;
                        // Audit fields use the logged-in user and the current time, not the
                        // production's own audit values.
                        LotData.LotCreatedById = LoginDTO.UserId;
                        LotData.LotCreatedOn = DateTime.Now;
                        LotData.LotModifiedById = LoginDTO.UserId;
                        LotData.LotModifiedOn = DateTime.Now;
                        LotData.LotStatus = ProductionDTO.ProductionStatus;
                        LotData.LotVersion = ProductionDTO.ProductionVersion;

                        LotdDTOItem.LotId = GetLotIdForProduction(LotData, LoginDTO, GenericDal);
                        // The new lot id is written back onto the production lot row. That row is
                        // the same object as LotdDTOItem, so this assignment changes nothing
                        // further.
                        ProductionDTO.ProductionLotArray[LotCout].LotId = LotdDTOItem.LotId;

                        #endregion
                        LotdDTO.Add(LotdDTOItem);
                        // Serial numbers count lot rows only; the item stock rows below number
                        // themselves from 1.
                        SLNo = SLNo + 1;

                    }


                    //Item Batch Updation
                    for (int ProdDetailCout = 0; ProdDetailCout < ProductionDTO.ProductionDetailArray.Count; ProdDetailCout++)
                    {
                        // Each production item of each detail is loaded once as an Item to read
                        // its batch flags.
                        for (int ProdItemCout = 0; ProdItemCout < ProductionDTO.ProductionDetailArray[ProdDetailCout].ProductionItemsArray.Count; ProdItemCout++)
                        {
                            // IsBatchStock and IsUniqueBatch on this Item pick the row shape
                            // below.
                            Item ItemData = GenericDal.Get<Item>(ProductionDTO.ProductionDetailArray[ProdDetailCout].ProductionItemsArray[ProdItemCout].ItemId, LoginDTO, null);
                            LotDetailDTO.LotDetailDTO StockDTOItemFast = new LotDetailDTO.LotDetailDTO();
                            // The stock rows depend on the item's batch flags. A non-batch,
                            // non-unique item gets one row per unit, each with quantity 1 and
                            // serial numbers 1 to N. A non-batch unique item gets one row carrying
                            // the full good quantity. Batch-stock items get no row here.
                            if (ItemData.IsBatchStock == 0 && ItemData.IsUniqueBatch == 0)
                            {
                                double BatchGoodQty = ProductionDTO.ProductionDetailArray[ProdDetailCout].ProductionItemsArray[ProdItemCout].ProductionItemsGoodQuantity;
                                // The loop counts whole units only. A good quantity of 2.5 gives 2
                                // rows, and 0 gives none.
                                for (int BatchCount = 1; BatchCount <= BatchGoodQty; BatchCount++)
                                {
                                    // A new object per unit keeps the rows distinct in the list.
                                    StockDTOItemFast = new LotDetail.LotDetailDTO();
                                    StockDTOItemFast.ObjectHeaderTypeId = Constants.ObjectProduction;
                                    StockDTOItemFast.LotDetailObjectHeaderId = ProductionDTO.ProductionId;
                                    // The transaction type id comes from the loaded type's Id.
                                    StockDTOItemFast.BizTransactionTypeId = BIZTransactionDTO.Id;
                                    // These rows are linked to the production item rather than the
                                    // production detail, so LotDetailObjectId holds
                                    // ProductionItemsId.
                                    StockDTOItemFast.ObjectTypeId = -1399999648;
                                    StockDTOItemFast.LotDetailObjectId = ProductionDTO.ProductionDetailArray[ProdDetailCout].ProductionItemsArray[ProdItemCout].ProductionItemsId;
                                    StockDTOItemFast.OUId = ProductionDTO.OUId;
                                    StockDTOItemFast.StoreId = ProductionDTO.ToStoreId;
                                    StockDTOItemFast.LotDetailStockLedgerNumber = ProductionDTO.ProductionNumber;
                                    StockDTOItemFast.LotDetailStockLedgerDate = ProductionDTO.ProductionDate;
                                    StockDTOItemFast.LotDetailReferenceNumber = ProductionDTO.ProductionReferenceNumber;
                                    StockDTOItemFast.LotDetailReferenceDate = ProductionDTO.ProductionReferenceDate;
                                    // Item stock rows carry no lot.
                                    StockDTOItemFast.LotId = -1;
                                    StockDTOItemFast.PartyBranchId = -1;
                                    // Each unit row holds exactly 1. For example, good quantity 3
                                    // gives three rows with quantity 1 and serial numbers 1, 2 and
                                    // 3.
                                    StockDTOItemFast.LotDetailGoodQuantity = 1;
                                    StockDTOItemFast.LotDetailQuantity = 1;
                                    // The direction byte here is cast from StockPostType.Input,
                                    // not from TransactionStockPost.
                                    StockDTOItemFast.LotDetailStockPostType = (byte)LoginEnum.StockPostType.Input;
                                    // Serial numbers restart at 1 for each production item.
                                    StockDTOItemFast.LotDetailSlNo = Convert.ToInt16(BatchCount);
                                    LotdDTO.Add(StockDTOItemFast);

                                }
                            }
                            else if (ItemData.IsBatchStock == 0 && ItemData.IsUniqueBatch == 1)
                            {
                                // A unique-batch item gets one row with serial number 1 and its
                                // whole good quantity; a good quantity of 0 still writes a row.
                                StockDTOItemFast = new LotDetail.LotDetailDTO();
                                StockDTOItemFast.ObjectHeaderTypeId = Constants.ObjectProduction;
                                StockDTOItemFast.LotDetailObjectHeaderId = ProductionDTO.ProductionId;
                                StockDTOItemFast.ObjectTypeId = -1399999648;
                                StockDTOItemFast.BizTransactionTypeId = BIZTransactionDTO.Id;
                                StockDTOItemFast.LotDetailObjectId = ProductionDTO.ProductionDetailArray[ProdDetailCout].ProductionItemsArray[ProdItemCout].ProductionItemsId;
                                StockDTOItemFast.OUId = ProductionDTO.OUId;
                                StockDTOItemFast.StoreId = ProductionDTO.ToStoreId;
                                StockDTOItemFast.LotDetailStockLedgerNumber = ProductionDTO.ProductionNumber;
                                StockDTOItemFast.LotDetailStockLedgerDate = ProductionDTO.ProductionDate;
                                StockDTOItemFast.LotDetailReferenceNumber = ProductionDTO.ProductionReferenceNumber;
                                StockDTOItemFast.LotDetailReferenceDate = ProductionDTO.ProductionReferenceDate;
                                StockDTOItemFast.PartyBranchId = -1;
                                StockDTOItemFast.LotId = -1;
                                StockDTOItemFast.LotDetailStockPostType = (byte)LoginEnum.StockPostType.Input;
                                // Good and total quantity are both the production item's good
                                // quantity.
                                StockDTOItemFast.LotDetailGoodQuantity = ProductionDTO.ProductionDetailArray[ProdDetailCout].ProductionItemsArray[ProdItemCout].ProductionItemsGoodQuantity;
                                StockDTOItemFast.LotDetailQuantity = ProductionDTO.ProductionDetailArray[ProdDetailCout].ProductionItemsArray[ProdItemCout].ProductionItemsGoodQuantity;
                                StockDTOItemFast.LotDetailSlNo = 1;
                                LotdDTO.Add(StockDTOItemFast);

                            }

                        }
                    }


                    #region LotType Updation
                    if (BIZTransactionDTO.LotType.Id != -1)
                    {
                        if (BIZTransactionDTO.IsBatchCreationPossible == 0)
                        {
                            // The step counts production lot rows only; the item stock rows added
                            // above do not move the counter.
                            bool IsBatchUpdate = LotTypeUpdationProduction(ProductionDTO, BIZTransactionDTO.LotType.Id, LoginDTO, GenericDal);
                        }
                    }

                    #endregion

                }
                #endregion

                // Rows from every branch go to LotBLL.LotDetailSave in one call, together with the
                // caller's LotTag.
                if (LotdDTO.Count > 0)
                {
                    LotBLL.LotDetailSave(LotdDTO, LoginDTO, LotTag, GenericDal);
                }
                return true;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionDAL = null;
                LotBLL = null;
            }
        }

        /// <summary>
        /// This runs in the caller's DAL session, so nothing here commits. The new lot lives or
        /// dies with the caller's transaction.
        /// </summary>
        public int GetLotId(LotDTO.LotDTO LotDTO, LoginDTO.LoginDTO LoginDTO, GenericClassGenericDALObjectDictionary.GenericClass.IGenericLazyLoadingFrameDAL GenericDal)
        {
            // GetLotId must run before anything that needs the lot id; the new lot is saved but
            // not committed here.
            CommonFunction.ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunction.CommonFunctionFrameDAL();
            try
            {
                // The lot number placeholder sits inside quotes, so the escaped text is
                // substituted into a string literal. For example, A'1 becomes 'A''1'.
                string StringLotQuery = @"Select   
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
                // Names and values pair by position.
                string[] ParamNames = { "itemid", "skuid", "processid", "lottypeid", "lotnumber" };
                // The ids go in as numbers, and only the lot number is escaped, because it is
                // substituted into quoted text.
                object[] ParamValues = { LotDTO.ItemId, LotDTO.SKUId, LotDTO.ProcessId, LotDTO.LotTypeId, EscapeSql(LotDTO.LotLotNumber) };
                // The named placeholders are replaced in the query text, giving HQL with the
                // values already in place.
                StringLotQuery = CommonFunctionDAL.ChangedByNamedParam(StringLotQuery, ParamNames, ParamValues);
                IList<TalraVia.Poco.Lot> LotColl = GenericDal.GetGenericCriteriaLoadQuery<TalraVia.Poco.Lot>(StringLotQuery, LoginDTO, 0, 0);
                // An existing lot with the same item, SKU, process, type and number is reused.
                // Only when there is none is a new one saved with a freshly reserved LOT number.
                if (LotColl.Count > 0)
                {
                    // With several matches, the first in query order wins.
                    return LotColl[0].Id;
                }
                else
                {
                    TalraVia.Poco.Lot LotDTOItem = new Poco.Lot();
                    // The DTO's fields become the new POCO; only Id is set afterwards.
                    LotDTOItem = CommonFunctionDAL.GenericConversionDToToPoco<Poco.Lot>(LotDTO);
                    Evrenia.FrameworkDAL.DTO.AutoNumber.AutoNumberDTO AutoDTO = new FrameworkDAL.DTO.AutoNumber.AutoNumberDTO();
                    // One id is reserved from the LOT counter, and StartNumber becomes the primary
                    // key.
                    AutoDTO = GenericDal.GetNumber(1, "LOT", LoginDTO);
                    LotDTOItem.Id = AutoDTO.StartNumber;
                    GenericDal.Save(LotDTOItem, LoginDTO, null);
                    return LotDTOItem.Id;
                }

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// This always inserts a new lot. Two calls with the same lot number therefore produce two
        /// lots.
        /// </summary>
        private int GetLotIdForProduction(LotDTO.LotDTO LotDTO, LoginDTO.LoginDTO LoginDTO, GenericClassGenericDALObjectDictionary.GenericClass.IGenericLazyLoadingFrameDAL GenericDal)
        {
            CommonFunction.ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunction.CommonFunctionFrameDAL();
            try
            {
                TalraVia.Poco.Lot LotDTOItem = new Poco.Lot();
                LotDTOItem = CommonFunctionDAL.GenericConversionDToToPoco<Poco.Lot>(LotDTO);
                Evrenia.FrameworkDAL.DTO.AutoNumber.AutoNumberDTO AutoDTO = new FrameworkDAL.DTO.AutoNumber.AutoNumberDTO();
                // StartNumber from the LOT counter becomes the new lot's primary key, as in
                // GetLotId and InterGetLotId.
                AutoDTO = GenericDal.GetNumber(1, "LOT", LoginDTO);
                LotDTOItem.Id = AutoDTO.StartNumber;
                GenericDal.Save(LotDTOItem, LoginDTO, null);
                return LotDTOItem.Id;

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// This moves each New-numbering lot type's FROMNUMBER past the lot numbers used by the MM
        /// details.
        /// </summary>
        bool LotTypeUpdation(IList<MMDetailDTO.MMDetailDTO> MMDetailDTOs, int LotTypeId, LoginDTO.LoginDTO LoginDTO, GenericClassGenericDALObjectDictionary.GenericClass.IGenericLazyLoadingFrameDAL GenericDal)
        {
            // Holds the current detail's lot-detail list; its Count is the step, and its first row
            // supplies prefix, suffix and size.
            IList<LotDetailDTO.LotDetailDTO> LotDetailSave = new System.Collections.Generic.List<LotDetail.LotDetailDTO>();

            try
            {
                // The lot type can change from detail to detail, and each detail's update uses the
                // type in force at that point.
                for (int itemCount = 0; itemCount < MMDetailDTOs.Count; itemCount++)
                {
                    // -1 means no per-detail choice, so the current LotTypeId applies.
                    if (MMDetailDTOs[itemCount].SelectedLotTypeId == -1)
                    {
                    }
                    else
                    {
                        // Overwriting the parameter means a later detail with SelectedLotTypeId -1
                        // keeps the lot type chosen by an earlier detail, not the transaction's
                        // original type.
                        LotTypeId = MMDetailDTOs[itemCount].SelectedLotTypeId;
                    }
                    // Details with a null or empty lot array are skipped and move no counter.
                    if (MMDetailDTOs[itemCount].MMLotDetailArray != null)
                    {
                        if (MMDetailDTOs[itemCount].MMLotDetailArray.Count != 0)
                        {
                            // The number of lot-detail rows is how far the counter moves. The
                            // counter is re-read and updated for each detail, so the steps add up
                            // across details.
                            LotDetailSave = MMDetailDTOs[itemCount].MMLotDetailArray;
                            string LotQuery = "SELECT LOTNUMBERINGTYPE as LotTypeLotNumberingType,FROMNUMBER as LotTypeFromNumber FROM MLOTTYPE WHERE LOTTYPEID=" + LotTypeId;
                            // LotTypeDetail is empty when no lot type has that id, and the detail
                            // then changes nothing.
                            List<LotTypeDTO.LotTypeDTO> LotTypeDetail = GenericDal.ExceuteSelectQuery<LotTypeDTO.LotTypeDTO>(LotQuery, LoginDTO, -1, -1, null);
                            if (LotTypeDetail.Count != 0)
                            {
                                // Only New numbering moves the counter. Other numbering types take
                                // their numbers from elsewhere.
                                if (LotTypeDetail[0].LotTypeLotNumberingType == (int)LoginEnum.LotNumbering.New)
                                {
                                    // For example, FROMNUMBER 100 with 3 lot rows becomes 103. The
                                    // value is converted with the current culture.
                                    double Number = Convert.ToDouble(LotTypeDetail[0].LotTypeFromNumber);
                                    // For example, with FROMNUMBER 100 and two details of 2 and 3
                                    // lot rows on the same type, the first update writes 102 and
                                    // the second re-reads 102 and writes 105.
                                    Number = Number + LotDetailSave.Count;
                                    // Prefix, suffix and number size are taken from the first
                                    // lot-detail row of the detail and written back onto the lot
                                    // type.
                                    string UpdateQuery = "UPDATE MLOTTYPE SET FROMNUMBER='" + Number + "',SUFFIX='" + EscapeSql(LotDetailSave[0].LotLotTypeSuffix) + "',PREFIX='" + EscapeSql(LotDetailSave[0].LotLotTypePrefix) + "',LOTNUMBERSIZE=" + LotDetailSave[0].LotLotTypeLotNumberSize + " WHERE LOTTYPEID=" + LotTypeId;
                                    // The double is written in its default string form, so a whole
                                    // value such as 105 is stored as '105'. A null prefix or
                                    // suffix from EscapeSql concatenates as an empty string.
                                    GenericDal.ExceuteUpdateQuery(UpdateQuery, LoginDTO, null);
                                }
                            }
                        }
                    }
                }
                // True is returned whenever no exception escapes; the result carries no other
                // information.
                return true;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Same counter advance as LotTypeUpdation, but the step is the count of production lot
        /// rows, applied once per call to the transaction's lot type.
        /// </summary>
        bool LotTypeUpdationProduction(Production.ProductionDTO ProductionDTO, int LotTypeId, LoginDTO.LoginDTO LoginDTO, GenericClassGenericDALObjectDictionary.GenericClass.IGenericLazyLoadingFrameDAL GenericDal)
        {

            try
            {
                List<LotDetail.LotDetailDTO> LotDetailSave = new List<LotDetail.LotDetailDTO>();


                #region Production

                // Every production lot row counts, whatever its direction or LotId.
                for (int LotCount = 0; LotCount < ProductionDTO.ProductionLotArray.Count; LotCount++)
                {
                    LotDetailSave.Add(ProductionDTO.ProductionLotArray[LotCount]);
                }


                #endregion

                // An empty lot array leaves the counter untouched and runs no query.
                if (LotDetailSave.Count != 0)
                {
                    string LotQuery = "SELECT LOTNUMBERINGTYPE as LotTypeLotNumberingType,FROMNUMBER as LotTypeFromNumber FROM MLOTTYPE WHERE LOTTYPEID=" + LotTypeId;
                    List<LotTypeDTO.LotTypeDTO> LotTypeDetail = GenericDal.ExceuteSelectQuery<LotTypeDTO.LotTypeDTO>(LotQuery, LoginDTO, -1, -1, null);
                    if (LotTypeDetail.Count != 0)
                    {
                        if (LotTypeDetail[0].LotTypeLotNumberingType == (int)LoginEnum.LotNumbering.New)
                        {
                            // For example, FROMNUMBER 40 with 5 production lot rows becomes 45;
                            // prefix, suffix and size come from the first lot row.
                            double Number = Convert.ToDouble(LotTypeDetail[0].LotTypeFromNumber);
                            Number = Number + LotDetailSave.Count;
                            // Same update as in LotTypeUpdation; a null prefix or suffix
                            // concatenates as an empty string.
                            string UpdateQuery = "UPDATE MLOTTYPE SET FROMNUMBER='" + Number + "',SUFFIX='" + EscapeSql(LotDetailSave[0].LotLotTypeSuffix) + "',PREFIX='" + EscapeSql(LotDetailSave[0].LotLotTypePrefix) + "',LOTNUMBERSIZE=" + LotDetailSave[0].LotLotTypeLotNumberSize + " WHERE LOTTYPEID=" + LotTypeId;
                            GenericDal.ExceuteUpdateQuery(UpdateQuery, LoginDTO, null);
                        }
                    }
                }
                return true;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// This opens its own NHibernate session and commits on both the found and the created
        /// path. It rolls back on any failure, so its result does not depend on the caller's
        /// transaction.
        /// </summary>
        public int GetLotIdFromMMdetail(LotDTO.LotDTO LotDTO, LoginDTO.LoginDTO LoginDTO)
        {
            CommonFunction.ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunction.CommonFunctionFrameDAL();
            // Declared outside try so the catch block can roll back a session that was opened.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericDal = null;
            try
            {
                // The session is created inside try, so the null check in catch covers a failure
                // during construction.
                GenericDal = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Same lookup as GetLotId: item, SKU, process, lot type and the exact lot number.
                string StringLotQuery = @"Select   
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
                string[] ParamNames = { "itemid", "skuid", "processid", "lottypeid", "lotnumber" };
                object[] ParamValues = { LotDTO.ItemId, LotDTO.SKUId, LotDTO.ProcessId, LotDTO.LotTypeId, EscapeSql(LotDTO.LotLotNumber) };
                StringLotQuery = CommonFunctionDAL.ChangedByNamedParam(StringLotQuery, ParamNames, ParamValues);
                IList<TalraVia.Poco.Lot> LotColl = GenericDal.GetGenericCriteriaLoadQuery<TalraVia.Poco.Lot>(StringLotQuery, LoginDTO, 0, 0);
                // Both the found and the created path commit before returning, so the lot is
                // stored even if the caller later fails.
                if (LotColl.Count > 0)
                {
                    GenericDal.Commit();
                    return LotColl[0].Id;
                }
                else
                {
                    TalraVia.Poco.Lot LotDTOItem = new Poco.Lot();
                    LotDTOItem = CommonFunctionDAL.GenericConversionDToToPoco<Poco.Lot>(LotDTO);

                    Evrenia.FrameworkDAL.DTO.AutoNumber.AutoNumberDTO AutoDTO = new FrameworkDAL.DTO.AutoNumber.AutoNumberDTO();
                    AutoDTO = GenericDal.GetNumber(1, "LOT", LoginDTO);
                    LotDTOItem.Id = AutoDTO.StartNumber;
                    GenericDal.Save(LotDTOItem, LoginDTO, null);
                    GenericDal.Commit();
                    return LotDTOItem.Id;
                }

            }
            catch (Exception Ex)
            {
                // GenericDal is null only when the session constructor itself threw, and then
                // there is nothing to roll back.
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw Ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// This method resolves or creates the TLOT row for every MM lot-detail row that has a lot
        /// number but no lot id. It works one MM detail at a time and returns the same list with
        /// LotIds filled in.
        /// </summary>
        List<LotDetail.LotDetailDTO> InterGetLotId(MMHeadDTO.MMHeadDTO MMHeadDTO, List<LotDetail.LotDetailDTO> LotDetailDTO, int LotTypeId, LoginDTO.LoginDTO LoginDTO, GenericClassGenericDALObjectDictionary.GenericClass.IGenericLazyLoadingFrameDAL GenericDal)
        {
            CommonFunction.ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunction.CommonFunctionFrameDAL();
            try
            {
                // Work is done per MM detail, so each query filters by that detail's own item and
                // SKU.
                for (int MMDetailCount = 0; MMDetailCount < MMHeadDTO.MMDetailArray.Count; MMDetailCount++)
                {
                    // Reset for each detail; holds the quoted IN list of numbers still to resolve.
                    string BachNumbers = string.Empty;
                    // Every collected row is scanned for every MM detail, so the work grows with
                    // details times rows.
                    for (int LotDTOCount = 0; LotDTOCount < LotDetailDTO.Count; LotDTOCount++)
                    {
                        // Rows are tied back to their MM detail by item, SKU and serial number
                        // together. The TMP fields set in LotDetailSave<T> exist for this match,
                        // so that method must fill them on every row it adds.
                        if (LotDetailDTO[LotDTOCount].TMPItemId == MMHeadDTO.MMDetailArray[MMDetailCount].ItemId && LotDetailDTO[LotDTOCount].TMPSKUId == MMHeadDTO.MMDetailArray[MMDetailCount].SKUId && MMHeadDTO.MMDetailArray[MMDetailCount].MMDetailSlNo == LotDetailDTO[LotDTOCount].TMPSlNo)
                        {
                            // Only rows with a non-blank lot number and no resolved lot (LotId 0
                            // or -1) are gathered for the lookup. Rows that already carry a real
                            // LotId keep it.
                            if (LotDetailDTO[LotDTOCount].LotLotNumber.Trim() != "" && ((LotDetailDTO[LotDTOCount].LotId == 0 || LotDetailDTO[LotDTOCount].LotId == -1)))
                            {
                                // A repeated number is added again; for example, two rows numbered
                                // B7 give 'B7','B7', which the IN test treats as one value.
                                if (BachNumbers == "")
                                {
                                    // Each number is quoted and escaped before it goes into the IN
                                    // list. For example, A'1 and B2 become 'A''1','B2'.
                                    BachNumbers = "'" + EscapeSql(LotDetailDTO[LotDTOCount].LotLotNumber) + "'";
                                }
                                else
                                {
                                    BachNumbers = BachNumbers + ",'" + EscapeSql(LotDetailDTO[LotDTOCount].LotLotNumber) + "'";
                                }
                            }

                        }
                    }

                    // No query is run when no row of this detail needs a lot. An empty IN () list
                    // is never built.
                    if (BachNumbers != "")
                    {
                        // PROCESSID is fixed at -1 so that only lots created without a process
                        // match. This agrees with the -1 ProcessId used where MM lots are created
                        // elsewhere in this class.
                        string LotQuery = "select LOTID as LotId,LOTNUMBER as LotLotNumber from TLOT where ITEMID=" + MMHeadDTO.MMDetailArray[MMDetailCount].ItemId + " and SKUID=" + MMHeadDTO.MMDetailArray[MMDetailCount].SKUId + " and PROCESSID=-1 and  LOTNUMBER in(" + BachNumbers + ")";
                        List<LotDTO.LotDTO> LotColl = GenericDal.ExceuteSelectQueryNew<TalraVia.DTO.Lot.LotDTO>(LotQuery, LoginDTO, -1, -1, true);
                        for (int LotDtlCount = 0; LotDtlCount < LotDetailDTO.Count; LotDtlCount++)
                        {
                            // Same three-field match as the gathering pass, so only rows of the
                            // current detail receive ids here.
                            if (LotDetailDTO[LotDtlCount].TMPItemId == MMHeadDTO.MMDetailArray[MMDetailCount].ItemId && LotDetailDTO[LotDtlCount].TMPSKUId == MMHeadDTO.MMDetailArray[MMDetailCount].SKUId && MMHeadDTO.MMDetailArray[MMDetailCount].MMDetailSlNo == LotDetailDTO[LotDtlCount].TMPSlNo)
                            {
                                // List.FindAll compares lot numbers with C# string equality, which
                                // is exact and case-sensitive. A row matches only if its number is
                                // spelled exactly as the database returned it; otherwise a new
                                // TLOT row is inserted for it.
                                List<LotDTO.LotDTO> MatchLotDTO = LotColl.FindAll(delegate(LotDTO.LotDTO DTO) { return DTO.LotLotNumber == LotDetailDTO[LotDtlCount].LotLotNumber; });
                                // No lot with this exact number was found, so one is inserted with
                                // raw SQL rather than through GenericDal.Save.
                                if (MatchLotDTO.Count == 0)
                                {
                                    FrameworkDAL.DTO.AutoNumber.AutoNumberDTO AutoDTO = new FrameworkDAL.DTO.AutoNumber.AutoNumberDTO();
                                    // One number is reserved from the LOT counter for each missing
                                    // lot, and it becomes the new LOTID.
                                    AutoDTO = GenericDal.GetNumber(1, "LOT", LoginDTO);

                                    // Columns are listed explicitly so the values below line up by
                                    // position.
                                    string LotQuery0 = "Insert into TLOT(LOTID,LOTNUMBER,ITEMID,SKUID,LOTDATE,LOTEXPIRYDATE,REMARKS,STATUS,VERSION,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON,PROCESSID,LOTTYPEID,MRPRATE) values";
                                    // Date literals are formatted per database: ISO yyyy-MM-dd for
                                    // non-Oracle databases, and dd-MMM-yyyy with sysdate
                                    // timestamps for Oracle.
                                    if (LoginDTO.DatabaseType != (int)LoginEnum.DBType.Oracle)
                                    {
                                        // Remarks 'NONE', status 1 and version 1 are fixed
                                        // literals, and PROCESSID is -1, so the new lot matches
                                        // this lookup next time. Expiry date and MRP rate come
                                        // from the lot-detail row.
                                        LotQuery0 = LotQuery0 + "(" + AutoDTO.StartNumber + ",'" + EscapeSql(LotDetailDTO[LotDtlCount].LotLotNumber) + "'," + MMHeadDTO.MMDetailArray[MMDetailCount].ItemId + "," + MMHeadDTO.MMDetailArray[MMDetailCount].SKUId + ",'" + MMHeadDTO.MMHeadDate.ToString("yyyy-MM-dd") + "','" + LotDetailDTO[LotDtlCount].LotDetailExpiryDate.ToString("yyyy-MM-dd") + @"','NONE',1,1," + MMHeadDTO.MMHeadCreatedById + ",'" + MMHeadDTO.MMHeadCreatedOn.ToString("yyyy-MM-dd HH:mm") + "'," + MMHeadDTO.MMHeadModifiedById + ",'" + MMHeadDTO.MMHeadModifiedOn.ToString("yyyy-MM-dd HH:mm") + "',-1," + LotTypeId + "," + LotDetailDTO[LotDtlCount].LotMRPRate + @")";
                                    }
                                    else
                                    {
                                        // On Oracle, sysdate fills both timestamps, so created and
                                        // modified times there are the server's time, not the
                                        // header's.
                                        LotQuery0 = LotQuery0 + "(" + AutoDTO.StartNumber + ",'" + EscapeSql(LotDetailDTO[LotDtlCount].LotLotNumber) + "'," + MMHeadDTO.MMDetailArray[MMDetailCount].ItemId + "," + MMHeadDTO.MMDetailArray[MMDetailCount].SKUId + ",'" + MMHeadDTO.MMHeadDate.ToString("dd-MMM-yyyy") + "','" + LotDetailDTO[LotDtlCount].LotDetailExpiryDate.ToString("dd-MMM-yyyy") + @"','NONE',1,1," + MMHeadDTO.MMHeadCreatedById + ",sysdate," + MMHeadDTO.MMHeadModifiedById + ",sysdate,-1," + LotTypeId + "," + LotDetailDTO[LotDtlCount].LotMRPRate + @")";
                                    }
                                    // Runs in the caller's session, like the other writes of this
                                    // method.
                                    GenericDal.ExceuteQuery(LotQuery0, LoginDTO, null);
                                    // The LotId is written onto the list item itself. For rows
                                    // built from an MMLotDetailArray element by plain assignment,
                                    // that item is the caller's element, so the caller's DTO also
                                    // sees the resolved id after this method returns.
                                    LotDetailDTO[LotDtlCount].LotId = AutoDTO.StartNumber;
                                    LotDTO.LotDTO NewLotDTO = new LotDTO.LotDTO();
                                    NewLotDTO.LotId = AutoDTO.StartNumber;
                                    NewLotDTO.LotLotNumber = LotDetailDTO[LotDtlCount].LotLotNumber;
                                    // Adding the new lot to LotColl lets a later row of this
                                    // detail with the same number reuse it instead of inserting
                                    // another. For example, two rows numbered B7 with no stored
                                    // lot insert one TLOT row, and both rows get its id.
                                    LotColl.Add(NewLotDTO);
                                }
                                else
                                {
                                    // If the table holds several lots with this number for the
                                    // item and SKU, the first one returned wins.
                                    LotDetailDTO[LotDtlCount].LotId = MatchLotDTO[0].LotId;

                                }
                            }
                        }
                    }
                }
                // The list passed in is returned, with LotIds set in place.
                return LotDetailDTO;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Used for every lot number, prefix and suffix that this class puts into SQL text; numeric
        /// ids are concatenated without it.
        /// </summary>
        private static string EscapeSql(string Value)
        {
            // Quotes are doubled for SQL literals. For example, O'K becomes O''K. Null stays null.
            return Value == null ? null : Value.Replace("'", "''");
        }


    }
}
