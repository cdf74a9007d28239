/*
 * Turns a saved business document into stock ledger rows and stock position entries. EntityId
 * picks the branch: job card, MMHead, packing, processing production or production. Each branch
 * converts the untyped DTO and POCO into its own types and reads the transaction type and class
 * where it needs them. It may return true early when those say no stock is posted. When StockTag
 * is Tag1, the branch first calls StockLedgerDelete for the document and queues reversal positions
 * for the old lines, then builds new ledger rows and matching positions. A run that reaches the
 * end hands the ledger list, with the MMHead posting settings, to StockLedgerBLL.StockLedgerSave.
 */
namespace Evrenia.MMBLL.Stock
{
    using System;
    using System.Collections.Generic;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
    using Evrenia.FrameworkDAL.Constant;
    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Event;
    using Evrenia.FrameworkDAL.DTO.Login;
    using Evrenia.FrameworkDAL.Poco.BIZTransactionClass;
    using Evrenia.GenericBusinessLayer;
    using TalraVia.Constant.ObjectDetail;
    using TalraVia.Constant.Stock;
    using TalraVia.CustomCode.Stock;
    using TalraVia.DTO.Stock;
    using TalraVia.Poco;
    using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
    using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
    using Evrenia.AdminDAL.Poco;
    using Evrenia.AdminDAL;
    using Evrenia.AccountsDAL.Poco;
    using TalraVia;
    using TalraVia.DTO.JobCard;
    using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
    using TalraVia.DTO.MMHead;
    using TalraVia.DTO.ProcessingProduction;
    using TalraVia.DTO.Pack;
    using TalraVia.DTO.Production;

    /// <summary>
    /// A class holding methods for Stock Ledger
    /// </summary>
    public partial class StockLib : IStockLib
    {
        /// <summary>
        /// This method is about to save the stock
        /// </summary>
        /// <param name="DTO">This represents the DTO object</param>
        /// <param name="POCO">This represents the POCO object</param>
        /// <param name="StockTag">This represents the Tag</param>
        /// <param name="EntityId">This represents the EntityId</param>
        /// <param name="LoginDTO">This represents the LoginDTO object</param>
        /// <param name="GenericDal">This represents the GenericDAL object</param>
        /// <returns>Returns true or false</returns>
        public bool StockSave(object DTO, object POCO, int StockTag, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, int openstocktag = 0, bool IsBatchPost = false)
        {
            // The three helpers are created on every call and cleared in the finally block, so no
            // state carries over between calls. CommonFunctionFrameDAL converts the arguments and
            // handles JSON. GenericBusinessBLL fetches stored documents as JSON strings.
            // stockLedgerBLL performs the final save once every branch has built its list.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericBusinessBLL GenericBusinessBLL = new GenericBusinessBLL();
            IStockLedgerBLL stockLedgerBLL = new StockLedgerBLL();
            try
            {
                // StockLedgerList gathers the rows handed to StockLedgerSave. StockPositionList
                // gathers position entries in the order they are built, so on a re-save the
                // reversal entries for old lines come before the entries for the new lines of the
                // same block.
                List<StockLedgerDTO> StockLedgerList = new List<StockLedgerDTO>();
                // StockLedgerDTO and StockPositionDTO are working variables. Each step assigns a
                // fresh instance before filling one, so every list entry is a separate object even
                // though the same variable is reused on each pass of every loop.
                StockLedgerDTO StockLedgerDTO = new StockLedgerDTO();
                List<StockPositionDTO> StockPositionList = new List<StockPositionDTO>();
                StockPositionDTO StockPositionDTO = new StockPositionDTO();
                // The MMHead branch sets IssueType from the transaction type before its first
                // early return. It sets the WIP flag and the posting type from the class before
                // its NoStock check.
                int WipICFromStock = (int)ObjectIsWipPosting.Ok;
                int StockPostingType = (int)ObjectStockPostingType.NoStock;
                int IssueType = (int)ObjectStockIssueType.FromRepository;
                // An EntityId matching none of the branches saves an empty ledger list.
                if (EntityId == EntityConstant.ObjectJobCard)
                {
                    JobCardDTO JobCardDTO = new JobCardDTO();
                    // The job card DTO supplies the header fields and every line value. The POCO
                    // supplies the ledger number, the saved Id and the number of lines the new-row
                    // loop walks.
                    JobCardDTO = CommonFunctionFrameDAL.ConvertObjecttoAny<JobCardDTO>(DTO);
                    JobCard JobCardPoco = new JobCard();
                    JobCardPoco = CommonFunctionFrameDAL.ConvertObjecttoAny<JobCard>(POCO);

                    // A job card with no detail lines posts nothing and deletes nothing.
                    if (JobCardPoco.JobCardDetailArray.Count > 0)
                    {
                        // Only processing job cards post stock.
                        if (JobCardDTO.BizTransactionTypeBIZTransactionTypeClassId == BizTransactionClassConstant.ProcessingJobCard)
                        {
                            // Tag1 marks a re-save. The stored rows are removed and a Negative
                            // position for each stored line is queued before the new rows are
                            // added. Any other tag goes straight to building the new rows.
                            if (StockTag == (int)StockTags.Tag1)
                            {

                                // GetGenericId returns the stored job card as a JSON string keyed
                                // by JobCardId. JsonDeserializerString turns it back into a
                                // JobCardDTO whose lines are the ones last saved, not the ones
                                // being saved now.
                                string jobcardjsonstrng = GenericBusinessBLL.GetGenericId("JOBCARD", JobCardDTO.JobCardId, LoginDTO, null);
                                JobCardDTO JobCardExistsDTO = new JobCardDTO();
                                JobCardExistsDTO = CommonFunctionFrameDAL.JsonDeserializerString<JobCardDTO>(jobcardjsonstrng);
                                // On re-save the job card is reloaded in its stored form and its
                                // ledger rows are deleted first, so the reversal below uses the
                                // quantities as they were last saved rather than as edited now.
                                StockLedgerDelete(JobCardExistsDTO, -1899996464, LoginDTO, GenericDal);
                                // One reversal position is queued per stored line. A stored card
                                // with no lines queues none, even when the new card has lines.
                                for (int i = 0; i < JobCardExistsDTO.JobCardDetailArray.Count; i++)
                                {
                                    StockPositionDTO = new StockPositionDTO();
                                    // The reversal takes OUId and StoreId from the stored header
                                    // while new rows take them from the DTO. A store changed in
                                    // the edit is therefore reversed on the old store and posted
                                    // on the new one.
                                    StockPositionDTO.OUId = JobCardExistsDTO.OUId;
                                    StockPositionDTO.StoreId = JobCardExistsDTO.StoreId;
                                    StockPositionDTO.ItemId = JobCardExistsDTO.JobCardDetailArray[i].ItemId;
                                    StockPositionDTO.SKUId = JobCardExistsDTO.JobCardDetailArray[i].SKUId;

                                    // The reversal is Negative while new job card positions are
                                    // ToHere. A line saved as 40 and re-saved as 50 queues
                                    // Negative 40 and then ToHere 50 for the same item and SKU.
                                    StockPositionDTO.StockPostType = (int)PostingType.Negative;
                                    StockPositionDTO.StockPositionQuantity = JobCardExistsDTO.JobCardDetailArray[i].JobCardDetailTotalQuantity;
                                    StockPositionList.Add(StockPositionDTO);
                                }
                            }

                            // New rows are ToHere with a conversion factor of 1, so ledger
                            // quantity equals the line's total quantity, for example 1 × 40 = 40.
                            for (int i = 0; i < JobCardPoco.JobCardDetailArray.Count; i++)
                            {
                                // The loop count comes from the POCO's lines, but every line field
                                // is read from the DTO at index i. The DTO must hold at least as
                                // many lines as the POCO, or the index throws.
                                StockLedgerDTO = new StockLedgerDTO();
                                // The ledger number is the saved entity's JobCardNumber, so it
                                // matches the number the save assigned rather than anything still
                                // on the DTO.
                                StockLedgerDTO.StockLedgerStockLedgerNumber = JobCardPoco.JobCardNumber;


                                // Date, reference number and reference date are copied from the
                                // DTO header onto every row of this job card.
                                StockLedgerDTO.StockLedgerStockLedgerDate = JobCardDTO.JobCardJobCardDate;
                                StockLedgerDTO.StockLedgerReferenceNumber = JobCardDTO.JobCardReferenceNumber;
                                StockLedgerDTO.StockLedgerReferenceDate = JobCardDTO.JobCardReferenceDate;
                                StockLedgerDTO.OUId = JobCardDTO.OUId;
                                StockLedgerDTO.BizTransactionTypeId = JobCardDTO.BizTransactionTypeId;
                                // ObjectTypeId and StockLedgerObjectId tie each row to this job
                                // card through its saved Id.
                                StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectJobCard;
                                StockLedgerDTO.StockLedgerObjectId = JobCardPoco.Id;

                                // Job card rows are Own-location rows with PartyBranchId set to -1
                                // and the DTO's WorkCenterId. MMHead and packing rows set
                                // WorkCenterId to -1 instead.
                                StockLedgerDTO.StockLedgerLocationType = (byte)StockLocationType.Own;
                                StockLedgerDTO.StoreId = JobCardDTO.StoreId;
                                StockLedgerDTO.WorkCenterId = JobCardDTO.WorkCenterId;
                                StockLedgerDTO.PartyBranchId = -1;
                                StockLedgerDTO.ItemId = JobCardDTO.JobCardDetailArray[i].ItemId;
                                StockLedgerDTO.SKUId = JobCardDTO.JobCardDetailArray[i].SKUId;
                                StockLedgerDTO.StockLedgerStockPostType = (int)ObjectStockPostingType.ToHere;
                                // Transaction quantity and transaction actual quantity are both
                                // the line's total quantity. No good, rejected, rework or other
                                // quantity is set on job card rows.
                                StockLedgerDTO.StockLedgerTransactionQuantity = JobCardDTO.JobCardDetailArray[i].JobCardDetailTotalQuantity;
                                StockLedgerDTO.StockLedgerTransactionActualQuantity = JobCardDTO.JobCardDetailArray[i].JobCardDetailTotalQuantity;
                                // UOMId is the line's UOM and the conversion factor is fixed at 1,
                                // so job card rows keep quantities in the line's own unit.
                                StockLedgerDTO.UOMId = JobCardDTO.JobCardDetailArray[i].UOMId;
                                StockLedgerDTO.StockLedgerConversionFactor = 1;
                                StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                                // Weight is the line's total weight as entered and plays no part
                                // in any quantity.
                                StockLedgerDTO.StockLedgerWeight = JobCardDTO.JobCardDetailArray[i].JobCardDetailTotalWeight;
                                StockLedgerList.Add(StockLedgerDTO);

                                // The new position mirrors the ledger row: same OUId, store, item
                                // and SKU, post type ToHere, and the transaction actual quantity
                                // as its quantity.
                                StockPositionDTO = new StockPositionDTO();
                                StockPositionDTO.OUId = StockLedgerDTO.OUId;
                                StockPositionDTO.StoreId = StockLedgerDTO.StoreId;
                                StockPositionDTO.ItemId = StockLedgerDTO.ItemId;
                                StockPositionDTO.SKUId = StockLedgerDTO.SKUId;

                                StockPositionDTO.StockPostType = StockLedgerDTO.StockLedgerStockPostType;
                                StockPositionDTO.StockPositionQuantity = StockLedgerDTO.StockLedgerTransactionActualQuantity;
                                
                                StockPositionList.Add(StockPositionDTO);
                            }
                        }
                    }
                }
                else if (EntityId == EntityConstant.ObjectMMHead)
                {
                    MMHeadDTO MMHeadDTO = new MMHeadDTO();
                    // Every MMHead quantity, cost and rate is read from the DTO lines. The ledger
                    // number, object id, allocation and item references come from the POCO.
                    MMHeadDTO = CommonFunctionFrameDAL.ConvertObjecttoAny<MMHeadDTO>(DTO);
                    MMHead MMHeadPoco = new MMHead();
                    MMHeadPoco = CommonFunctionFrameDAL.ConvertObjecttoAny<MMHead>(POCO);
                    double TransactionCostPerQuantity = 0;
                    // A DTO with no lines skips every lookup and deletes nothing. It reaches
                    // StockLedgerSave with an empty list and the initial posting settings.
                    if (MMHeadDTO.MMDetailArray.Count > 0)
                    {
                        // The transaction type is read by the DTO's BizTransactionTypeId. Its
                        // StockPostType, IssueType, IsMovementType and TransferStockPostType steer
                        // every later step of this branch.
                        BIZTransactionType BIZTransactionType = new BIZTransactionType();
                        // The issue type of the transaction type is passed on to StockLedgerSave.
                        BIZTransactionType = GenericDal.Get<BIZTransactionType>(MMHeadDTO.BizTransactionTypeId, LoginDTO, null);

                        // IssueType is taken before either early return, but it only takes effect
                        // if the save is reached.
                        IssueType = BIZTransactionType.IssueType;

                        // A transaction type with StockPostType 1 posts nothing and deletes
                        // nothing, and the save still reports success.
                        if (BIZTransactionType.StockPostType == 1)
                        {
                            return true;
                        }

                        BIZTransactionClass BIZTransactionClass = new BIZTransactionClass();
                        // The class is read through the type's BIZTransactionTypeClassId. Its
                        // StockPostType decides the store, the post type and the filters for both
                        // the reversal pass and the new rows.
                        BIZTransactionClass = GenericDal.Get<BIZTransactionClass>(BIZTransactionType.BIZTransactionTypeClassId, LoginDTO, null);

                        // The class supplies the WIP flag and posting type passed on to
                        // StockLedgerSave.
                        WipICFromStock = BIZTransactionClass.IsWipPosting;
                        StockPostingType = BIZTransactionClass.StockPostType;

                        //If bizTransactionType.BIZTransactionTypeClass.StockPostType = NoStock then return;

                        if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.NoStock)
                        {
                            return true;
                        }

                        // Only non-movement types gather the IC issue cost.
                        if (BIZTransactionType.IsMovementType == 0)
                        {
                            for (int j = 0; j < MMHeadDTO.MMDetailArray.Count; j++)
                            {
                                if (MMHeadDTO.MMDetailArray[j].MMDetailStockPostType == (int)MaterialPostingType.ICIssue)
                                {
                                    // Total cost of the IC issue lines, computed only for
                                    // non-movement types. For example, lines of 4 at 3.0 and 10 at
                                    // 1.5 give 12 + 15 = 27.
                                    TransactionCostPerQuantity = TransactionCostPerQuantity + (MMHeadDTO.MMDetailArray[j].MMDetailItemPostedCost * MMHeadDTO.MMDetailArray[j].MMDetailTransactionActualQuantity);
                                }
                            }
                        }
                        // Tag1 marks a re-save. Whatever openstocktag holds, the incoming document
                        // is used for the reversal.
                        if (StockTag == (int)StockTags.Tag1)
                        {
                            MMHeadDTO MMHeadExistsDTO = new MMHeadDTO();


                            if (openstocktag == 0)
                            {
                                MMHeadExistsDTO = MMHeadDTO;
                            }
                            else
                            {
                                MMHeadExistsDTO = MMHeadDTO;
                            }

                            // StockLedgerDelete runs before any reversal position is built. The
                            // stored rows for this MMHead are gone even when a later check in
                            // either loop returns early.
                            StockLedgerDelete(MMHeadExistsDTO, EntityConstant.ObjectMMHead, LoginDTO, GenericDal);
                            // The reversal pass walks the incoming DTO's lines. Each line costs
                            // one Item lookup by its ItemId before the class and transfer settings
                            // pick its layout.
                            for (int i = 0; i < MMHeadExistsDTO.MMDetailArray.Count; i++)
                            {
                                Item item = new Item();
                                item = GenericDal.Get<Item>(MMHeadExistsDTO.MMDetailArray[i].ItemId, LoginDTO, null);

                                // Reversal positions are built only for items whose IsStockPosting
                                // is 0.
                                if (item.IsStockPosting == 0)
                                {
                                    // BothMovement and NIL classes treat the document as a
                                    // transfer between FromStoreId and ToStoreId, steered by
                                    // TransferStockPostType: 3 stops, 2 reverses both legs, and
                                    // any other value reverses a single leg. Other classes reverse
                                    // on the document's own StoreId.
                                    if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.BothMovement || BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.NIL)
                                    {
                                        // A TransferStockPostType of 3 ends the whole save with
                                        // success at this point. StockLedgerSave is then never
                                        // reached, and rows already removed by StockLedgerDelete
                                        // above stay removed.
                                        if (BIZTransactionType.TransferStockPostType == 3)
                                        {
                                            return true;
                                        }
                                        else if (BIZTransactionType.TransferStockPostType == 2)
                                        {
                                            // Reversal for a two-sided transfer: j = 0 takes the
                                            // line off FromStoreId (Negative), and j = 1 puts it
                                            // on ToStoreId (Positive).
                                            for (int j = 0; j < 2; j++)
                                            {
                                                // Each leg gets its own position object, so the two
                                                // entries queued for one line never share state.
                                                StockPositionDTO = new StockPositionDTO();
                                                StockPositionDTO.OUId = MMHeadExistsDTO.OUId;
                                                // Item and SKU come from the DTO line for both legs;
                                                // only the store and the sign depend on j.
                                                StockPositionDTO.ItemId = MMHeadExistsDTO.MMDetailArray[i].ItemId;
                                                StockPositionDTO.SKUId = MMHeadExistsDTO.MMDetailArray[i].SKUId;
                                                if (j == 0)
                                                {
                                                    StockPositionDTO.StoreId = MMHeadExistsDTO.FromStoreId;
                                                    StockPositionDTO.StockPostType = (int)PostingType.Negative;
                                                }
                                                else
                                                {
                                                    StockPositionDTO.StoreId = MMHeadExistsDTO.ToStoreId;
                                                    StockPositionDTO.StockPostType = (int)PostingType.Positive;
                                                }
                                                // OldQuantity is copied only when non-zero;
                                                // otherwise the position keeps its default.
                                                if (MMHeadExistsDTO.MMDetailArray[i].OldQuantity != 0)
                                                {
                                                    StockPositionDTO.OldQuantity = MMHeadExistsDTO.MMDetailArray[i].OldQuantity;
                                                }
                                                // The reversal quantity is the line's
                                                // MMDetailGoodQuantity as it stands on the DTO.
                                                StockPositionDTO.StockPositionQuantity = MMHeadExistsDTO.MMDetailArray[i].MMDetailGoodQuantity;
                                                // A reversal position is kept only for Positive
                                                // lines, or for the FromHere/ICReceipt and
                                                // ToHere/ICIssue pairings.
                                                if (MMHeadExistsDTO.MMDetailArray[i].MMDetailStockPostType == (int)MaterialPostingType.Positive)
                                                {
                                                    StockPositionList.Add(StockPositionDTO);
                                                }
                                                else if ((BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.FromHere && MMHeadExistsDTO.MMDetailArray[i].MMDetailStockPostType == (int)MaterialPostingType.ICReceipt) || (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.ToHere && MMHeadExistsDTO.MMDetailArray[i].MMDetailStockPostType == (int)MaterialPostingType.ICIssue))
                                                {
                                                    StockPositionList.Add(StockPositionDTO);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            StockPositionDTO = new StockPositionDTO();
                                            StockPositionDTO.OUId = MMHeadExistsDTO.OUId;
                                            StockPositionDTO.ItemId = MMHeadExistsDTO.MMDetailArray[i].ItemId;
                                            StockPositionDTO.SKUId = MMHeadExistsDTO.MMDetailArray[i].SKUId;
                                            // Single-sided reversal: FromHere puts the line back
                                            // on ToStoreId as Positive, and otherwise it comes off
                                            // FromStoreId as Negative.
                                            if (BIZTransactionType.TransferStockPostType == (int)ObjectStockPostingType.FromHere)
                                            {
                                                StockPositionDTO.StoreId = MMHeadExistsDTO.ToStoreId;
                                                StockPositionDTO.StockPostType = (int)PostingType.Positive;
                                            }
                                            else
                                            {
                                                StockPositionDTO.StoreId = MMHeadExistsDTO.FromStoreId;
                                                StockPositionDTO.StockPostType = (int)PostingType.Negative;
                                            }

                                            if (MMHeadExistsDTO.MMDetailArray[i].OldQuantity!=0)
                                            {
                                                StockPositionDTO.OldQuantity = MMHeadExistsDTO.MMDetailArray[i].OldQuantity;
                                            }
                                            StockPositionDTO.StockPositionQuantity = MMHeadExistsDTO.MMDetailArray[i].MMDetailGoodQuantity;
                                            // The same keep rule as the two-leg case applies. For
                                            // example, with a ToHere class, a line whose post type
                                            // is ICReceipt and not Positive queues no reversal
                                            // here.
                                            if (MMHeadExistsDTO.MMDetailArray[i].MMDetailStockPostType == (int)MaterialPostingType.Positive)
                                            {
                                                StockPositionList.Add(StockPositionDTO);
                                            }
                                            else if ((BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.FromHere && MMHeadExistsDTO.MMDetailArray[i].MMDetailStockPostType == (int)MaterialPostingType.ICReceipt) || (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.ToHere && MMHeadExistsDTO.MMDetailArray[i].MMDetailStockPostType == (int)MaterialPostingType.ICIssue))
                                            {
                                                StockPositionList.Add(StockPositionDTO);
                                            }
                                        }
                                    }
                                    else
                                    {

                                        // Classes other than BothMovement and NIL reverse exactly
                                        // one position per qualifying line, with no transfer legs.
                                        StockPositionDTO = new StockPositionDTO();
                                        StockPositionDTO.OUId = MMHeadExistsDTO.OUId;
                                        StockPositionDTO.ItemId = MMHeadExistsDTO.MMDetailArray[i].ItemId;
                                        StockPositionDTO.SKUId = MMHeadExistsDTO.MMDetailArray[i].SKUId;

                                        StockPositionDTO.StoreId = MMHeadExistsDTO.StoreId;
                                        // For other classes, FromHere reverses as Positive and
                                        // anything else as Negative, on the document's own store.
                                        if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.FromHere)
                                        {
                                            StockPositionDTO.StockPostType = (int)PostingType.Positive;
                                        }
                                        else
                                        {
                                            StockPositionDTO.StockPostType = (int)PostingType.Negative;
                                        }
                                        if (MMHeadExistsDTO.MMDetailArray[i].OldQuantity!=0)
                                        {
                                            StockPositionDTO.OldQuantity = MMHeadExistsDTO.MMDetailArray[i].OldQuantity;
                                        }
                                        StockPositionDTO.StockPositionQuantity = MMHeadExistsDTO.MMDetailArray[i].MMDetailGoodQuantity;
                                        // With a FromHere class, an ICIssue line that is not
                                        // Positive queues nothing, while a Positive line is queued
                                        // whatever the class.
                                        if (MMHeadExistsDTO.MMDetailArray[i].MMDetailStockPostType == (int)MaterialPostingType.Positive)
                                        {
                                            StockPositionList.Add(StockPositionDTO);
                                        }
                                        else if ((BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.FromHere && MMHeadExistsDTO.MMDetailArray[i].MMDetailStockPostType == (int)MaterialPostingType.ICReceipt) || (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.ToHere && MMHeadExistsDTO.MMDetailArray[i].MMDetailStockPostType == (int)MaterialPostingType.ICIssue))
                                        {
                                            StockPositionList.Add(StockPositionDTO);
                                        }

                                    }
                                }
                            }
                        }

                        // New rows are built from the saved entity's lines, while the quantities
                        // come from the DTO at the same index.
                        for (int i = 0; i < MMHeadPoco.MMDetailArray.Count; i++)
                        {
                            // The item is fetched through the POCO line's Item reference, so
                            // MMHeadPoco.MMDetailArray[i].Item must be set for every line up to
                            // the POCO's count.
                            Item item = new Item();
                            item = GenericDal.Get<Item>(MMHeadPoco.MMDetailArray[i].Item.Id, LoginDTO, null);
                            if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.NoStock)
                            {
                                return true;
                            }
                            // Lines whose item has an IsStockPosting other than 0 produce neither
                            // a ledger row nor a position.
                            if (item.IsStockPosting == 0)
                            {
                                // The same class split as the reversal pass lays out the new rows:
                                // transfer legs for BothMovement and NIL, and one row on StoreId
                                // for any other class.
                                if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.BothMovement || BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.NIL)
                                {
                                    // Every line with a stock-posting item reaches this return. A
                                    // type with TransferStockPostType 3 in a BothMovement or NIL
                                    // class therefore never gets as far as StockLedgerSave.
                                    if (BIZTransactionType.TransferStockPostType == 3)
                                    {
                                        return true;
                                    }
                                    else if (BIZTransactionType.TransferStockPostType == 2)
                                    {
                                        // Two legs per line. j = 0 is a FromHere row on ToStoreId,
                                        // whose position is Negative. j = 1 is a ToHere row on
                                        // FromStoreId, whose position is Positive.
                                        for (int j = 0; j < 2; j++)
                                        {
                                            // Both legs share every header and line field. Only
                                            // the post type and the store differ, and each leg
                                            // passes its own filter before it is added.
                                            StockLedgerDTO = new StockLedgerDTO();
                                            StockLedgerDTO.StockLedgerStockLedgerNumber = MMHeadPoco.Number;
                                            StockLedgerDTO.StockLedgerStockLedgerDate = MMHeadDTO.MMHeadDate;
                                            StockLedgerDTO.StockLedgerReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                                            // Date and references come from the DTO header for
                                            // both legs, while the ledger number and object id
                                            // come from the POCO.
                                            StockLedgerDTO.StockLedgerReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                                            StockLedgerDTO.OUId = MMHeadDTO.OUId;
                                            StockLedgerDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                            StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectMMHead;
                                            StockLedgerDTO.StockLedgerObjectId = MMHeadPoco.Id;
                                            // AllocationId comes from the POCO's Allocation
                                            // reference, which must be non-null for every MMHead
                                            // row built here and on the other two paths.
                                            StockLedgerDTO.AllocationId = MMHeadPoco.Allocation.Id;

                                            StockLedgerDTO.StockLedgerLocationType = (byte)StockLocationType.Own;
                                            // MMHead rows carry no work center, which is set as
                                            // -1, and take PartyBranchId from the DTO header.
                                            StockLedgerDTO.WorkCenterId = -1;
                                            StockLedgerDTO.PartyBranchId = MMHeadDTO.PartyBranchId;
                                            StockLedgerDTO.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                            StockLedgerDTO.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                                            if (j == 0)
                                            {
                                                StockLedgerDTO.StockLedgerStockPostType = (int)ObjectStockPostingType.FromHere;
                                                StockLedgerDTO.StoreId = MMHeadDTO.ToStoreId;
                                            }
                                            else
                                            {
                                                StockLedgerDTO.StockLedgerStockPostType = (int)ObjectStockPostingType.ToHere;
                                                StockLedgerDTO.StoreId = MMHeadDTO.FromStoreId;
                                            }
                                            // Transaction quantity is the line's transaction
                                            // actual quantity. With a conversion factor of 1, the
                                            // ledger quantity equals it, for example 1 × 30 = 30.
                                            StockLedgerDTO.StockLedgerTransactionQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                                            StockLedgerDTO.UOMId = MMHeadDTO.MMDetailArray[i].TransactionUOMId;
                                            StockLedgerDTO.StockLedgerConversionFactor = 1;
                                            StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                                            StockLedgerDTO.StockLedgerTransactionActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                                            // Good quantity is divided by the line's quantity
                                            // conversion, for example 120 good at a conversion of
                                            // 12 gives 10. The conversion must be non-zero for
                                            // this division.
                                            StockLedgerDTO.StockLedgerGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                            StockLedgerDTO.StockLedgerWeight = 0;
                                            // Rate, currency, rate UOM and rate conversion are
                                            // copied from the line without change.
                                            StockLedgerDTO.StockLedgerRate = MMHeadDTO.MMDetailArray[i].MMDetailRate;
                                            StockLedgerDTO.CurrencyId = MMHeadDTO.MMDetailArray[i].TransactionCurrencyId;
                                            StockLedgerDTO.RatePerUOMId = MMHeadDTO.MMDetailArray[i].TransactionRateUOMId;
                                            StockLedgerDTO.StockLedgerRateConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailRateConversion;
                                            StockLedgerDTO.StockLedgerPostedCost = MMHeadDTO.MMDetailArray[i].MMDetailItemPostedCost;
                                            // Material cost repeats the posted cost, while
                                            // StockLedgerCost holds the line's separate net cost.
                                            StockLedgerDTO.StockLedgerMaterialCost = StockLedgerDTO.StockLedgerPostedCost;
                                            StockLedgerDTO.StockLedgerPostedValue = MMHeadDTO.MMDetailArray[i].MMDetailItemPostedCost;
                                            StockLedgerDTO.StockLedgerCost = MMHeadDTO.MMDetailArray[i].MMDetailItemNetCost;
                                            // This replaces the value set two lines earlier with
                                            // cost times good quantity, for example 2.5 × 10 = 25.
                                            StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;
                                            // StockLedgerItemType records the line's
                                            // MMDetailStockPostType, the same value the IC filters
                                            // below test.
                                            StockLedgerDTO.PackId = MMHeadDTO.MMDetailArray[i].PackId;
                                            StockLedgerDTO.StockLedgerItemType = MMHeadDTO.MMDetailArray[i].MMDetailStockPostType;

                                            // Movement types post every row. Otherwise a row is
                                            // posted only for FromHere with ICReceipt or ToHere
                                            // with ICIssue.
                                            if (BIZTransactionType.IsMovementType == (int)ObjectMovementMaterial.Ok)
                                            {
                                                StockLedgerList.Add(StockLedgerDTO);
                                            }
                                            else
                                            {
                                                if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.FromHere && MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == (int)MaterialPostingType.ICReceipt)
                                                {
                                                    StockLedgerList.Add(StockLedgerDTO);
                                                }
                                                else if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.ToHere && MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == (int)MaterialPostingType.ICIssue)
                                                {
                                                    StockLedgerList.Add(StockLedgerDTO);
                                                }
                                            }

                                            StockPositionDTO = new StockPositionDTO();
                                            StockPositionDTO.OUId = MMHeadDTO.OUId;
                                            StockPositionDTO.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                            StockPositionDTO.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                                            if (j == 0)
                                            {
                                                StockPositionDTO.StoreId = MMHeadDTO.ToStoreId;
                                                StockPositionDTO.StockPostType = (int)PostingType.Negative;
                                            }
                                            else
                                            {
                                                StockPositionDTO.StoreId = MMHeadDTO.FromStoreId;
                                                StockPositionDTO.StockPostType = (int)PostingType.Positive;
                                            }
                                            if (MMHeadDTO.MMDetailArray[i].OldQuantity!=0)
                                            {
                                                StockPositionDTO.OldQuantity = MMHeadDTO.MMDetailArray[i].OldQuantity;
                                            }
                                            StockPositionDTO.StockPositionQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;

                                            // The position uses the converted good quantity and
                                            // the same filter as its ledger row. Each leg is
                                            // therefore queued in both lists or in neither.
                                            if (BIZTransactionType.IsMovementType == (int)ObjectMovementMaterial.Ok)
                                            {
                                                StockPositionList.Add(StockPositionDTO);
                                            }
                                            else
                                            {
                                                if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.FromHere && MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == (int)MaterialPostingType.ICReceipt)
                                                {
                                                    StockPositionList.Add(StockPositionDTO);
                                                }
                                                else if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.ToHere && MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == (int)MaterialPostingType.ICIssue)
                                                {
                                                    StockPositionList.Add(StockPositionDTO);
                                                }
                                            }

                                        }
                                    }
                                    else
                                    {
                                        // Any TransferStockPostType other than 2 or 3 writes a
                                        // single row per line, placed on the document's StoreId.
                                        StockLedgerDTO = new StockLedgerDTO();

                                        StockLedgerDTO.StockLedgerStockLedgerNumber = MMHeadPoco.Number;
                                        StockLedgerDTO.StockLedgerStockLedgerDate = MMHeadDTO.MMHeadDate;
                                        StockLedgerDTO.StockLedgerReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                                        StockLedgerDTO.StockLedgerReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                                        StockLedgerDTO.OUId = MMHeadDTO.OUId;
                                        StockLedgerDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                        StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectMMHead;
                                        StockLedgerDTO.StockLedgerObjectId = MMHeadPoco.Id;
                                        StockLedgerDTO.AllocationId = MMHeadPoco.Allocation.Id;

                                        StockLedgerDTO.StockLedgerLocationType = (byte)StockLocationType.Own;
                                        StockLedgerDTO.StoreId = MMHeadDTO.StoreId;
                                        StockLedgerDTO.WorkCenterId = -1;
                                        StockLedgerDTO.PartyBranchId = MMHeadDTO.PartyBranchId;
                                        StockLedgerDTO.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                        StockLedgerDTO.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                                        // The ledger post type comes straight from the transaction
                                        // type's TransferStockPostType, not from the class.
                                        StockLedgerDTO.StockLedgerStockPostType = BIZTransactionType.TransferStockPostType;
                                        StockLedgerDTO.StockLedgerTransactionQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                                        StockLedgerDTO.UOMId = MMHeadDTO.MMDetailArray[i].TransactionUOMId;
                                        StockLedgerDTO.StockLedgerConversionFactor = 1;
                                        StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                                        StockLedgerDTO.StockLedgerTransactionActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                                        // Good quantity is divided by MMDetailQuantityConversion,
                                        // while transaction and transaction actual quantities are
                                        // not. With 120 good and a transaction actual of 120 at a
                                        // conversion of 12, good quantity is 10 and ledger
                                        // quantity is 120.
                                        StockLedgerDTO.StockLedgerGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                        StockLedgerDTO.StockLedgerWeight = 0;
                                        StockLedgerDTO.StockLedgerRate = MMHeadDTO.MMDetailArray[i].MMDetailRate;
                                        StockLedgerDTO.CurrencyId = MMHeadDTO.MMDetailArray[i].TransactionCurrencyId;
                                        StockLedgerDTO.RatePerUOMId = MMHeadDTO.MMDetailArray[i].TransactionRateUOMId;
                                        StockLedgerDTO.StockLedgerRateConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailRateConversion;
                                        StockLedgerDTO.StockLedgerPostedCost = MMHeadDTO.MMDetailArray[i].MMDetailItemPostedCost;
                                        StockLedgerDTO.StockLedgerMaterialCost = StockLedgerDTO.StockLedgerPostedCost;
                                        StockLedgerDTO.StockLedgerCost = MMHeadDTO.MMDetailArray[i].MMDetailItemNetCost;
                                        // Posted value is posted cost times the converted good
                                        // quantity, for example 4 × 5 = 20.
                                        StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;
                                        StockLedgerDTO.PackId = MMHeadDTO.MMDetailArray[i].PackId;
                                        // Movement types post the row without further checks. The
                                        // WIP rule below applies only to non-movement types.
                                        if (BIZTransactionType.IsMovementType == (int)ObjectMovementMaterial.Ok)
                                        {
                                            StockLedgerList.Add(StockLedgerDTO);
                                        }
                                        else
                                        {
                                            // With WIP posting on, a non-movement type posts only
                                            // rows where the class is ToHere and the line is
                                            // ICIssue. With WIP posting off, every row is posted.
                                            if (WipICFromStock == (int)ObjectIsWipPosting.Ok)
                                            {
                                                if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.ToHere)
                                                {
                                                    if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == (int)MaterialPostingType.ICIssue)
                                                    {
                                                        StockLedgerList.Add(StockLedgerDTO);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                StockLedgerList.Add(StockLedgerDTO);
                                            }
                                        }
                                        // The position's post type and store come from
                                        // TransferStockPostType while the ledger row above stays
                                        // on StoreId, so the two can name different stores.
                                        StockPositionDTO = new StockPositionDTO();
                                        StockPositionDTO.OUId = MMHeadDTO.OUId;
                                        StockPositionDTO.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                        StockPositionDTO.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;

                                        StockPositionDTO.StockPostType = BIZTransactionType.TransferStockPostType;
                                        // If TransferStockPostType is neither FromHere nor ToHere,
                                        // StoreId keeps its default.
                                        if (BIZTransactionType.TransferStockPostType == (int)ObjectStockPostingType.FromHere)
                                        {
                                            StockPositionDTO.StoreId = MMHeadDTO.ToStoreId;
                                        }
                                        else if (BIZTransactionType.TransferStockPostType == (int)ObjectStockPostingType.ToHere)
                                        {
                                            StockPositionDTO.StoreId = MMHeadDTO.FromStoreId;
                                        }
                                        if (MMHeadDTO.MMDetailArray[i].OldQuantity!=0)
                                        {
                                            StockPositionDTO.OldQuantity = MMHeadDTO.MMDetailArray[i].OldQuantity;
                                        }
                                        StockPositionDTO.StockPositionQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                        // This position filter ignores the WIP flag. With WIP
                                        // posting off, a FromHere class and an ICIssue line post a
                                        // ledger row but queue no position.
                                        if (BIZTransactionType.IsMovementType == (int)ObjectMovementMaterial.Ok)
                                        {
                                            StockPositionList.Add(StockPositionDTO);
                                        }
                                        else
                                        {
                                            if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.FromHere && MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == (int)MaterialPostingType.ICReceipt)
                                            {
                                                StockPositionList.Add(StockPositionDTO);
                                            }
                                            else if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.ToHere && MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == (int)MaterialPostingType.ICIssue)
                                            {
                                                StockPositionList.Add(StockPositionDTO);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // All other classes write one row per line on the document's
                                    // StoreId, with the class's own StockPostType as the post
                                    // type. Only this path also records actual, rejected, rework
                                    // and other quantities.
                                    StockLedgerDTO = new StockLedgerDTO();

                                    StockLedgerDTO.StockLedgerStockLedgerNumber = MMHeadPoco.Number;
                                    StockLedgerDTO.StockLedgerStockLedgerDate = MMHeadDTO.MMHeadDate;
                                    StockLedgerDTO.StockLedgerReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                                    StockLedgerDTO.StockLedgerReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                                    StockLedgerDTO.OUId = MMHeadDTO.OUId;
                                    StockLedgerDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                    StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectMMHead;
                                    StockLedgerDTO.StockLedgerObjectId = MMHeadPoco.Id;
                                    StockLedgerDTO.AllocationId = MMHeadPoco.Allocation.Id;

                                    StockLedgerDTO.StockLedgerLocationType = (byte)StockLocationType.Own;
                                    StockLedgerDTO.StoreId = MMHeadDTO.StoreId;
                                    StockLedgerDTO.WorkCenterId = -1;
                                    StockLedgerDTO.PartyBranchId = MMHeadDTO.PartyBranchId;
                                    StockLedgerDTO.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                    StockLedgerDTO.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                                    // Convert.ToByte throws OverflowException for a StockPostType
                                    // outside 0 to 255.
                                    StockLedgerDTO.StockLedgerStockPostType = Convert.ToByte(BIZTransactionClass.StockPostType);
                                    // Transaction quantity stays in transaction units, while
                                    // actual and good quantities below are divided by the line's
                                    // quantity conversion.
                                    StockLedgerDTO.StockLedgerTransactionQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                                    // Actual quantity is converted the same way as good quantity,
                                    // for example 60 at a conversion of 12 gives 5.
                                    StockLedgerDTO.StockLedgerActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailActualQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;

                                    StockLedgerDTO.StockLedgerTransactionActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                                    StockLedgerDTO.StockLedgerGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                    // Rejected, rework and other quantities are copied as entered,
                                    // without the division by MMDetailQuantityConversion.
                                    StockLedgerDTO.StockLedgerRejectedQuantity = MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity;
                                    StockLedgerDTO.StockLedgerReworkQuantity = MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity;
                                    StockLedgerDTO.StockLedgerOtherQuantity = MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity;
                                    StockLedgerDTO.UOMId = MMHeadDTO.MMDetailArray[i].TransactionUOMId;
                                    // UOMId and TransactionUOMId are both the line's transaction
                                    // UOM.
                                    StockLedgerDTO.TransactionUOMId = MMHeadDTO.MMDetailArray[i].TransactionUOMId;
                                    StockLedgerDTO.StockLedgerConversionFactor = 1;
                                    StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                                    StockLedgerDTO.StockLedgerWeight = 0;
                                    // Rate, currency, rate UOM and rate conversion are carried
                                    // over from the line as on the transfer paths.
                                    StockLedgerDTO.StockLedgerRate = MMHeadDTO.MMDetailArray[i].MMDetailRate;
                                    StockLedgerDTO.CurrencyId = MMHeadDTO.MMDetailArray[i].TransactionCurrencyId;
                                    StockLedgerDTO.RatePerUOMId = MMHeadDTO.MMDetailArray[i].TransactionRateUOMId;
                                    StockLedgerDTO.StockLedgerRateConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailRateConversion;
                                    StockLedgerDTO.StockLedgerPostedCost = MMHeadDTO.MMDetailArray[i].MMDetailItemPostedCost;
                                    StockLedgerDTO.StockLedgerMaterialCost = StockLedgerDTO.StockLedgerPostedCost;
                                    StockLedgerDTO.StockLedgerCost = MMHeadDTO.MMDetailArray[i].MMDetailItemNetCost;
                                    // Posted value is posted cost times the converted good
                                    // quantity, for example 1.2 × 50 = 60.
                                    StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;
                                    StockLedgerDTO.PackId = MMHeadDTO.MMDetailArray[i].PackId;
                                    // StockLedgerItemType records the line's
                                    // MMDetailStockPostType, which the IC checks compare against.
                                    StockLedgerDTO.StockLedgerItemType = MMHeadDTO.MMDetailArray[i].MMDetailStockPostType;
                                    if (BIZTransactionType.IsMovementType == (int)ObjectMovementMaterial.Ok)
                                    {
                                        StockLedgerList.Add(StockLedgerDTO);
                                    }
                                    else
                                    {
                                        // Under the same WIP rule as the single-sided transfer
                                        // path, a FromHere class with WIP posting on writes no
                                        // ledger rows at all for non-movement types.
                                        if (WipICFromStock == (int)ObjectIsWipPosting.Ok)
                                        {
                                            if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.ToHere)
                                            {
                                                if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == (int)MaterialPostingType.ICIssue)
                                                {
                                                    StockLedgerList.Add(StockLedgerDTO);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            StockLedgerList.Add(StockLedgerDTO);
                                        }
                                    }
                                    // The position sits on StoreId like its row and takes the
                                    // class's StockPostType as its post type.
                                    StockPositionDTO = new StockPositionDTO();
                                    StockPositionDTO.OUId = MMHeadDTO.OUId;
                                    StockPositionDTO.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                    StockPositionDTO.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;

                                    StockPositionDTO.StoreId = MMHeadDTO.StoreId;
                                    StockPositionDTO.StockPostType = BIZTransactionClass.StockPostType;
                                    if (MMHeadDTO.MMDetailArray[i].OldQuantity !=0)
                                    {
                                        StockPositionDTO.OldQuantity = MMHeadDTO.MMDetailArray[i].OldQuantity;
                                    }
                                    StockPositionDTO.StockPositionQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                    if (BIZTransactionType.IsMovementType == (int)ObjectMovementMaterial.Ok)
                                    {
                                        StockPositionList.Add(StockPositionDTO);
                                    }
                                    else
                                    {
                                        // Positions keep only the FromHere/ICReceipt and
                                        // ToHere/ICIssue pairings, whether WIP posting is on or
                                        // off.
                                        if (WipICFromStock == (int)ObjectIsWipPosting.Ok)
                                        {
                                            if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.FromHere)
                                            {
                                                if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == (int)MaterialPostingType.ICReceipt)
                                                {
                                                    StockPositionList.Add(StockPositionDTO);
                                                }
                                            }
                                            else if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.ToHere)
                                            {
                                                if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == (int)MaterialPostingType.ICIssue)
                                                {
                                                    StockPositionList.Add(StockPositionDTO);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.FromHere)
                                            {
                                                if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == (int)MaterialPostingType.ICReceipt)
                                                {
                                                    StockPositionList.Add(StockPositionDTO);
                                                }
                                            }
                                            else if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.ToHere)
                                            {
                                                if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == (int)MaterialPostingType.ICIssue)
                                                {
                                                    StockPositionList.Add(StockPositionDTO);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (EntityId == EntityConstant.ObjectPacking)
                {
                    PackingDTO PackingDTO = new PackingDTO();
                    // Packing posts a single item with no line loop. The DTO supplies the item,
                    // store, quantities and weights, and the POCO supplies the packing number and
                    // saved Id.
                    PackingDTO = CommonFunctionFrameDAL.ConvertObjecttoAny<PackingDTO>(DTO);
                    Packing PackingPoco = new Packing();
                    PackingPoco = CommonFunctionFrameDAL.ConvertObjecttoAny<Packing>(POCO);

                    BIZTransactionType BIZTransactionType = new BIZTransactionType();
                    BIZTransactionType = GenericDal.Get<BIZTransactionType>(PackingDTO.BizTransactionTypeId, LoginDTO, null);
                    Item item = new Item();
                    // The item is read before the type check so that its StockUOM can fill the
                    // row's UOM fields. It is fetched even when the method then returns early.
                    item = GenericDal.Get<Item>(PackingDTO.ItemId, LoginDTO, null);
                    // A type StockPostType of 1 returns before the class is read, with nothing
                    // deleted or posted.
                    if (BIZTransactionType.StockPostType == 1)
                    {
                        return true;
                    }

                    BIZTransactionClass BIZTransactionClass = new BIZTransactionClass();
                    // The class is read through the type's BIZTransactionTypeClassId and gates the
                    // whole packing save below.
                    BIZTransactionClass = GenericDal.Get<BIZTransactionClass>(BIZTransactionType.BIZTransactionTypeClassId, LoginDTO, null);
                    // Only FromHere and ToHere classes go on. NoStock returns success, and any
                    // other class throws NotAcceptableException.
                    if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.FromHere || BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.ToHere)
                    {

                    }
                    else
                    {
                        if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.NoStock)
                        {
                            return true;
                        }
                        else
                            throw new NotAcceptableException(ExceptionMessages.UNIB0137);
                    }
                    // Only packing and packing-production classes post rows; any other class
                    // reaches StockLedgerSave with an empty list.
                    if (BIZTransactionType.BIZTransactionTypeClassId == BizTransactionClassConstant.PackingProduction || BIZTransactionType.BIZTransactionTypeClassId == BizTransactionClassConstant.Packing)
                    {
                        if (StockTag == (int)StockTags.Tag1)
                        {

                            // The stored packing is fetched as JSON by PackingId, so the delete
                            // and the reversal use what was last saved rather than the incoming
                            // values.
                            string jsonstring = GenericBusinessBLL.GetGenericId("PACKING", PackingDTO.PackingId, LoginDTO, null);
                            PackingDTO JsonDTO = new PackingDTO();
                            JsonDTO = CommonFunctionFrameDAL.JsonDeserializerString<PackingDTO>(jsonstring);
                            // StockLedgerDelete removes the stored packing's rows before the
                            // reversal and the new row are queued.
                            StockLedgerDelete(JsonDTO, EntityConstant.ObjectPacking, LoginDTO, GenericDal);

                            // Exactly one reversal position is queued, for the stored item on the
                            // stored OUId and StoreId.
                            StockPositionDTO = new StockPositionDTO();
                            StockPositionDTO.OUId = JsonDTO.OUId;
                            StockPositionDTO.StoreId = JsonDTO.StoreId;
                            StockPositionDTO.ItemId = JsonDTO.ItemId;
                            StockPositionDTO.SKUId = JsonDTO.SKUId;

                            // Only FromHere and ToHere classes get this far, so ToHere is the case
                            // that reverses as Negative.
                            if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.FromHere)
                            {
                                StockPositionDTO.StockPostType = (int)PostingType.Positive;
                            }
                            else
                            {
                                StockPositionDTO.StockPostType = (int)PostingType.Negative;
                            }
                            // The reversal uses the stored total net weight as the quantity.
                            StockPositionDTO.StockPositionQuantity = JsonDTO.PackingTotalNetWeight;
                            StockPositionList.Add(StockPositionDTO);
                        }
                        // One ledger row is written for the whole packing.
                        StockLedgerDTO = new StockLedgerDTO();
                        StockLedgerDTO.StockLedgerStockLedgerNumber = PackingPoco.PackingNumber;


                        // Date and references come from the DTO. Store and item come from the DTO
                        // as well, with WorkCenterId and PartyBranchId both set to -1.
                        StockLedgerDTO.StockLedgerStockLedgerDate = PackingDTO.PackingPackingDate;
                        StockLedgerDTO.StockLedgerReferenceNumber = PackingDTO.PackingReferenceNumber;
                        StockLedgerDTO.StockLedgerReferenceDate = PackingDTO.PackingReferenceDate;
                        StockLedgerDTO.OUId = PackingDTO.OUId;
                        StockLedgerDTO.BizTransactionTypeId = PackingDTO.BizTransactionTypeId;
                        StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectPacking;
                        StockLedgerDTO.StockLedgerObjectId = PackingPoco.Id;

                        StockLedgerDTO.StockLedgerLocationType = (byte)StockLocationType.Own;
                        StockLedgerDTO.StoreId = PackingDTO.StoreId;
                        StockLedgerDTO.WorkCenterId = -1;
                        StockLedgerDTO.PartyBranchId = -1;
                        StockLedgerDTO.ItemId = PackingDTO.ItemId;
                        // UOMId, TransactionUOMId and RatePerUOMId all take the item's stock UOM,
                        // so Item.StockUOM must be set.
                        StockLedgerDTO.UOMId = item.StockUOM.Id;
                        StockLedgerDTO.TransactionUOMId = item.StockUOM.Id;
                        StockLedgerDTO.RatePerUOMId = item.StockUOM.Id;
                        StockLedgerDTO.SKUId = PackingDTO.SKUId;
                        // The post type is the class's StockPostType, which the gate above limits
                        // to FromHere or ToHere.
                        StockLedgerDTO.StockLedgerStockPostType = Convert.ToByte(BIZTransactionClass.StockPostType);
                        // Total net weight is the ledger quantity, while weight per pack and pack
                        // count are kept in their own fields.
                        StockLedgerDTO.StockLedgerTransactionQuantity = PackingDTO.PackingTotalNetWeight;
                        StockLedgerDTO.StockLedgerConversionFactor = 1;
                        StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                        StockLedgerDTO.StockLedgerWeight = PackingDTO.PackingNetWeightPerPack;
                        // Weight per pack and the number of packs are stored as given; nothing
                        // here checks them against the total net weight.
                        StockLedgerDTO.StockLedgerPackQuantity = PackingDTO.PackingNumbersOfPacks;
                        
                        // Actual, transaction actual and good quantity all equal the total net
                        // weight. A packing of 250 gives 250 in each of them and in the ledger
                        // quantity, 1 × 250.
                        StockLedgerDTO.StockLedgerActualQuantity = PackingDTO.PackingTotalNetWeight;
                        StockLedgerDTO.StockLedgerTransactionActualQuantity = PackingDTO.PackingTotalNetWeight;
                        StockLedgerDTO.StockLedgerGoodQuantity  = PackingDTO.PackingTotalNetWeight;


                        StockLedgerList.Add(StockLedgerDTO);

                        // The position copies the row's post type and total net weight, so a
                        // FromHere packing of 250 queues FromHere 250.
                        StockPositionDTO = new StockPositionDTO();
                        StockPositionDTO.OUId = StockLedgerDTO.OUId;
                        StockPositionDTO.StoreId = StockLedgerDTO.StoreId;
                        StockPositionDTO.ItemId = StockLedgerDTO.ItemId;
                        StockPositionDTO.SKUId = StockLedgerDTO.SKUId;
                        StockPositionDTO.StockPostType = StockLedgerDTO.StockLedgerStockPostType;
                        StockPositionDTO.StockPositionQuantity = StockLedgerDTO.StockLedgerTransactionActualQuantity;
                        StockPositionList.Add(StockPositionDTO);
                    }
                }
                else if (EntityId == EntityConstant.ObjectProcessingProduction)
                {
                    ProcessingProductionDTO ProcessingProductionDTO = new ProcessingProductionDTO();
                    // Processing production follows the packing pattern but writes one row per
                    // output item from ProductionItemArray.
                    ProcessingProductionDTO = CommonFunctionFrameDAL.ConvertObjecttoAny<ProcessingProductionDTO>(DTO);
                    ProcessingProduction ProcessingProductionPoco = new ProcessingProduction();
                    ProcessingProductionPoco = CommonFunctionFrameDAL.ConvertObjecttoAny<ProcessingProduction>(POCO);

                    BIZTransactionType BIZTransactionType = new BIZTransactionType();
                    // The transaction type is read through the POCO's BizTransactionType reference
                    // rather than a DTO id, so that reference must be set.
                    BIZTransactionType = GenericDal.Get<BIZTransactionType>(ProcessingProductionPoco.BizTransactionType.Id, LoginDTO, null);
                    if (BIZTransactionType.StockPostType == 1)
                    {
                        return true;
                    }

                    BIZTransactionClass BIZTransactionClass = new BIZTransactionClass();
                    // As for packing, the class is read through the type and must be FromHere,
                    // ToHere or NoStock.
                    BIZTransactionClass = GenericDal.Get<BIZTransactionClass>(BIZTransactionType.BIZTransactionTypeClassId, LoginDTO, null);
                    // The same gate as for packing: NoStock returns success and any other
                    // non-directional class throws.
                    if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.FromHere || BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.ToHere)
                    {

                    }
                    else
                    {
                        if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.NoStock)
                        {
                            return true;
                        }
                        else
                            throw new NotAcceptableException(ExceptionMessages.UNIB0137);
                    }
                    // An empty output array posts nothing and deletes nothing.
                    if (ProcessingProductionPoco.ProductionItemArray.Count > 0)
                    {
                        if (StockTag == (int)StockTags.Tag1)
                        {
                            // The stored processing production is read back as JSON by
                            // ProcessingProductionId, so the delete and the reversal work from
                            // what was last saved.
                            string jsonstring = GenericBusinessBLL.GetGenericId("PROCESSINGPRODUCTION", ProcessingProductionDTO.ProcessingProductionId, LoginDTO, null);
                            ProcessingProductionDTO ProcessingProductionDTOExists = new ProcessingProductionDTO();
                            ProcessingProductionDTOExists = CommonFunctionFrameDAL.JsonDeserializerString<ProcessingProductionDTO>(jsonstring);
                            StockLedgerDelete(ProcessingProductionDTOExists, EntityConstant.ObjectProcessingProduction, LoginDTO, GenericDal);
                            // One reversal is queued per stored output item. FromHere reverses as
                            // Positive and ToHere as Negative.
                            for (int i = 0; i < ProcessingProductionDTOExists.ProductionItemArray.Count; i++)
                            {
                                StockPositionDTO = new StockPositionDTO();
                                StockPositionDTO.OUId = ProcessingProductionDTOExists.OUId;
                                // The reversal sits on the stored StoreId, so a store changed in
                                // the edit is reversed on the old store and posted on the new one.
                                StockPositionDTO.StoreId = ProcessingProductionDTOExists.StoreId;
                                StockPositionDTO.ItemId = ProcessingProductionDTOExists.ProductionItemArray[i].ItemId;
                                StockPositionDTO.SKUId = ProcessingProductionDTOExists.ProductionItemArray[i].SKUId;

                                if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.FromHere)
                                {
                                    StockPositionDTO.StockPostType = (int)PostingType.Positive;
                                }
                                else
                                {
                                    StockPositionDTO.StockPostType = (int)PostingType.Negative;
                                }
                                // The reversal quantity is the stored output quantity of each
                                // item.
                                StockPositionDTO.StockPositionQuantity = ProcessingProductionDTOExists.ProductionItemArray[i].ProductionItemOutputQuantity;
                                StockPositionList.Add(StockPositionDTO);
                            }
                        }
                        // New rows walk the POCO's output count and read each item from the DTO at
                        // the same index, so the two arrays must line up.
                        for (int i = 0; i < ProcessingProductionPoco.ProductionItemArray.Count; i++)
                        {
                            StockLedgerDTO = new StockLedgerDTO();
                            // The ledger number is the POCO's ProductionNumber. The work center
                            // comes from the DTO, unlike MMHead and packing rows.
                            StockLedgerDTO.StockLedgerStockLedgerNumber = ProcessingProductionPoco.ProductionNumber;
                            StockLedgerDTO.StockLedgerStockLedgerDate = ProcessingProductionDTO.ProcessingProductionProcessingProductionDate;
                            StockLedgerDTO.StockLedgerReferenceNumber = ProcessingProductionDTO.ProcessingProductionReferenceNumber;
                            StockLedgerDTO.StockLedgerReferenceDate = ProcessingProductionDTO.ProcessingProductionReferenceDate;
                            StockLedgerDTO.OUId = ProcessingProductionDTO.OUId;
                            StockLedgerDTO.BizTransactionTypeId = ProcessingProductionDTO.BizTransactionTypeId;
                            StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectProcessingProduction;
                            StockLedgerDTO.StockLedgerObjectId = ProcessingProductionPoco.Id;

                            StockLedgerDTO.StockLedgerLocationType = (byte)StockLocationType.Own;
                            StockLedgerDTO.PartyBranchId = -1;
                            StockLedgerDTO.StoreId = ProcessingProductionDTO.StoreId;
                            StockLedgerDTO.WorkCenterId = ProcessingProductionDTO.WorkCenterId;
                            StockLedgerDTO.ItemId = ProcessingProductionDTO.ProductionItemArray[i].ItemId;
                            StockLedgerDTO.SKUId = ProcessingProductionDTO.ProductionItemArray[i].SKUId;

                            // Rows take the class's StockPostType, which the gate has already
                            // limited to FromHere or ToHere.
                            StockLedgerDTO.StockLedgerStockPostType = Convert.ToByte(BIZTransactionClass.StockPostType);
                            StockLedgerDTO.StockLedgerTransactionQuantity = ProcessingProductionDTO.ProductionItemArray[i].ProductionItemOutputQuantity;
                            StockLedgerDTO.StockLedgerTransactionActualQuantity = ProcessingProductionDTO.ProductionItemArray[i].ProductionItemOutputQuantity;
                            StockLedgerDTO.UOMId = ProcessingProductionDTO.ProductionItemArray[i].UOMId;
                            StockLedgerDTO.StockLedgerConversionFactor = 1;
                            // Ledger and actual quantity are 1 × the output quantity, so an output
                            // of 75 gives 75 in transaction, transaction actual, actual and ledger
                            // quantity.
                            StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                            StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                            // Weight and pack quantity come from the output item's total weight
                            // and pack quantity.
                            StockLedgerDTO.StockLedgerWeight = ProcessingProductionDTO.ProductionItemArray[i].ProductionItemTotalWeight;
                            StockLedgerDTO.StockLedgerPackQuantity = ProcessingProductionDTO.ProductionItemArray[i].ProductionItemPackQuantity;
                            StockLedgerList.Add(StockLedgerDTO);

                            // The position mirrors the row's post type and output quantity on the
                            // DTO's store.
                            StockPositionDTO = new StockPositionDTO();
                            StockPositionDTO.OUId = StockLedgerDTO.OUId;
                            StockPositionDTO.StoreId = StockLedgerDTO.StoreId;
                            StockPositionDTO.ItemId = StockLedgerDTO.ItemId;
                            StockPositionDTO.SKUId = StockLedgerDTO.SKUId;
                            StockPositionDTO.StockPostType = StockLedgerDTO.StockLedgerStockPostType;
                            StockPositionDTO.StockPositionQuantity = StockLedgerDTO.StockLedgerTransactionActualQuantity;
                            StockPositionList.Add(StockPositionDTO);
                        }
                    }
                }
                else if (EntityId == EntityConstant.ObjectProduction)
                {
                    ProductionDTO ProductionDTO = new ProductionDTO();
                    // Production posts in two blocks that both walk the detail lines. The first
                    // puts finished items into ToStoreId; the second takes each line's consumed
                    // items out of FromStoreId.
                    ProductionDTO = CommonFunctionFrameDAL.ConvertObjecttoAny<ProductionDTO>(DTO);
                    Production ProductionPoco = new Production();
                    ProductionPoco = CommonFunctionFrameDAL.ConvertObjecttoAny<Production>(POCO);

                    BIZTransactionType BIZTransactionType = new BIZTransactionType();
                    // The type comes through the POCO's BIZTransactionType reference. The class
                    // gate below accepts FromHere and ToHere, though the rows fix their own post
                    // types.
                    BIZTransactionType = GenericDal.Get<BIZTransactionType>(ProductionPoco.BIZTransactionType.Id, LoginDTO, null);
                    if (BIZTransactionType.StockPostType == 1)
                    {
                        return true;
                    }

                    BIZTransactionClass BIZTransactionClass = new BIZTransactionClass();
                    // The class must be FromHere, ToHere or NoStock, as for packing and processing
                    // production.
                    BIZTransactionClass = GenericDal.Get<BIZTransactionClass>(BIZTransactionType.BIZTransactionTypeClassId, LoginDTO, null);
                    // The same gate applies to production.
                    if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.FromHere || BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.ToHere)
                    {

                    }
                    else
                    {
                        if (BIZTransactionClass.StockPostType == (int)ObjectStockPostingType.NoStock)
                        {
                            return true;
                        }
                        else
                            throw new NotAcceptableException(ExceptionMessages.UNIB0137);
                    }
                    // An empty detail array skips both blocks, so nothing is deleted and
                    // StockLedgerSave receives an empty list.
                    if (ProductionPoco.ProductionDetailArray.Count > 0)
                    {
                        if (StockTag == (int)StockTags.Tag1)
                        {
                            // The stored production is fetched as JSON by ProductionId for the
                            // delete and the finished-item reversal.
                            string jsonstring = GenericBusinessBLL.GetGenericId("PRODUCTION", ProductionDTO.ProductionId, LoginDTO, null);
                            ProductionDTO ProductionDTOExists = new ProductionDTO();
                            ProductionDTOExists = CommonFunctionFrameDAL.JsonDeserializerString<ProductionDTO>(jsonstring);
                            StockLedgerDelete(ProductionDTOExists, EntityConstant.ObjectProduction, LoginDTO, GenericDal);
                            // Each stored detail line queues one reversal for its stored
                            // production quantity.
                            for (int i = 0; i < ProductionDTOExists.ProductionDetailArray.Count; i++)
                            {
                                StockPositionDTO = new StockPositionDTO();
                                StockPositionDTO.OUId = ProductionDTOExists.OUId;
                                // Reversal of finished lines is posted against ToStoreId, where
                                // new finished rows go.
                                StockPositionDTO.StoreId = ProductionDTOExists.ToStoreId;
                                StockPositionDTO.ItemId = ProductionDTOExists.ProductionDetailArray[i].ItemId;
                                StockPositionDTO.SKUId = ProductionDTOExists.ProductionDetailArray[i].SKUId;

                                // Finished rows are posted FromHere, so they reverse as Positive.
                                StockPositionDTO.StockPostType = (int)PostingType.Positive;
                                StockPositionDTO.StockPositionQuantity = ProductionDTOExists.ProductionDetailArray[i].ProductionDetailProductionQuantity;
                                StockPositionList.Add(StockPositionDTO);
                            }
                        }
                        // Finished rows walk the POCO's detail count and read item, SKU, quantity,
                        // UOM and weight from the DTO at the same index.
                        for (int i = 0; i < ProductionPoco.ProductionDetailArray.Count; i++)
                        {
                            StockLedgerDTO = new StockLedgerDTO();
                            // Both the ledger number and the reference number are the POCO's
                            // Number; only the reference date comes from the DTO.
                            StockLedgerDTO.StockLedgerStockLedgerNumber = ProductionPoco.Number;
                            StockLedgerDTO.StockLedgerStockLedgerDate = ProductionDTO.ProductionDate;
                            StockLedgerDTO.StockLedgerReferenceNumber = ProductionPoco.Number;
                            StockLedgerDTO.StockLedgerReferenceDate = ProductionDTO.ProductionReferenceDate;
                            StockLedgerDTO.OUId = ProductionDTO.OUId;

                            // The organization unit is read once per line to take its currency.
                            OrganizationUnit OrganizationUnit = GenericDal.Get<OrganizationUnit>(ProductionDTO.OUId, LoginDTO, null);
                            StockLedgerDTO.CurrencyId = OrganizationUnit.Currency.Id;

                            // The type id written on the row comes from the DTO's
                            // BIZTransactionTypeId, while the type used for the gate was read
                            // through the POCO.
                            StockLedgerDTO.BizTransactionTypeId = ProductionDTO.BIZTransactionTypeId;
                            StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectProduction;
                            StockLedgerDTO.StockLedgerObjectId = ProductionPoco.Id;

                            StockLedgerDTO.StockLedgerLocationType = (byte)StockLocationType.Own;
                            StockLedgerDTO.PartyBranchId = -1;
                            // Finished rows sit on ToStoreId, carry no work center and have
                            // PartyBranchId set to -1.
                            StockLedgerDTO.StoreId = ProductionDTO.ToStoreId;
                            StockLedgerDTO.WorkCenterId = -1;
                            StockLedgerDTO.ItemId = ProductionDTO.ProductionDetailArray[i].ItemId;
                            StockLedgerDTO.SKUId = ProductionDTO.ProductionDetailArray[i].SKUId;

                            // Finished lines are always FromHere into ToStoreId, whatever the
                            // class's post type.
                            StockLedgerDTO.StockLedgerStockPostType = (int)ObjectStockPostingType.FromHere;
                            // Production quantity fills transaction, good and transaction actual
                            // quantity. With 50 produced, the ledger and actual quantities below
                            // are 1 × 50 = 50 as well.
                            StockLedgerDTO.StockLedgerTransactionQuantity = ProductionDTO.ProductionDetailArray[i].ProductionDetailProductionQuantity;
                            StockLedgerDTO.StockLedgerGoodQuantity = ProductionDTO.ProductionDetailArray[i].ProductionDetailProductionQuantity;
                            StockLedgerDTO.StockLedgerTransactionActualQuantity = ProductionDTO.ProductionDetailArray[i].ProductionDetailProductionQuantity;
                            StockLedgerDTO.UOMId = ProductionDTO.ProductionDetailArray[i].UOMId;
                            StockLedgerDTO.StockLedgerConversionFactor = 1;
                            StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                            StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                            // Weight is the line's Weight and pack quantity is fixed at 0.
                            // TransactionUOMId repeats the line's UOMId.
                            StockLedgerDTO.StockLedgerWeight = ProductionDTO.ProductionDetailArray[i].Weight;
                            StockLedgerDTO.StockLedgerPackQuantity = 0;
                            StockLedgerDTO.TransactionUOMId = ProductionDTO.ProductionDetailArray[i].UOMId;

                            // A fresh DAL and criteria set are built for every line, so each
                            // finished item gets its own posted-cost lookup.
                            StockLedgerDAL StockLedgerDAL = new StockLedgerDAL();
                            List<AttributesCriteriaDTO> AttributesCriteria = new List<AttributesCriteriaDTO>();
                            List<SectionCriteriaDTO> SectionCriteriaDTOList = new List<SectionCriteriaDTO>();
                            CriteriaDTO CriteriaDTO = new CriteriaDTO();
                            AttributesCriteriaDTO AttributesCriteriaDTO = new AttributesCriteriaDTO();
                            IList<ProductCost> MaterialCostIL = new List<ProductCost>();

                            // All three conditions are EqualTo joined by AND, and only the
                            // first row GetPostedCost returns is used as the rate and cost.
                            AttributesCriteriaDTO = new AttributesCriteriaDTO();
                            // Each condition is a new AttributesCriteriaDTO, so the three list
                            // entries stay distinct.
                            AttributesCriteriaDTO.FieldName = "ItemId";
                            AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.EqualTo;
                            AttributesCriteriaDTO.FieldValue = ProductionDTO.ProductionDetailArray[i].ItemId;
                            AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                            AttributesCriteria.Add(AttributesCriteriaDTO);

                            AttributesCriteriaDTO = new AttributesCriteriaDTO();
                            AttributesCriteriaDTO.FieldName = "SKUId";
                            AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.EqualTo;
                            AttributesCriteriaDTO.FieldValue = ProductionDTO.ProductionDetailArray[i].SKUId;
                            AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                            AttributesCriteria.Add(AttributesCriteriaDTO);

                            AttributesCriteriaDTO = new AttributesCriteriaDTO();
                            AttributesCriteriaDTO.FieldName = "OUId";
                            AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.EqualTo;
                            AttributesCriteriaDTO.FieldValue = ProductionDTO.OUId;
                            AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                            AttributesCriteria.Add(AttributesCriteriaDTO);

                            // The three conditions go into one AND section, which forms the whole
                            // criteria passed to GetPostedCost.
                            SectionCriteriaDTO SectionCriteriaDTO = new SectionCriteriaDTO();
                            SectionCriteriaDTO.AttributesCriteriaList = AttributesCriteria;
                            SectionCriteriaDTO.OperationType = CriteriaDTO.SectionOperationType.AND;
                            SectionCriteriaDTOList.Add(SectionCriteriaDTO);

                            CriteriaDTO.SectionCriteriaList = SectionCriteriaDTOList;

                            // GetPostedCost is called with these criteria and LoginDTO. Only the
                            // MaterialCost of the first row it returns is read below.
                            MaterialCostIL = StockLedgerDAL.GetPostedCost(CriteriaDTO, LoginDTO);

                            // When no cost row comes back, rate, posted cost and posted value keep
                            // their defaults.
                            if (MaterialCostIL.Count > 0)
                            {
                                // Rate and posted cost both take the first row's MaterialCost.
                                // Posted value is that cost times good quantity, for example 3.2 ×
                                // 50 = 160.
                                StockLedgerDTO.StockLedgerRate = MaterialCostIL[0].MaterialCost;
                                StockLedgerDTO.StockLedgerPostedCost = MaterialCostIL[0].MaterialCost;
                                StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;
                            }

                            // The row is added whether or not a cost was found.
                            StockLedgerList.Add(StockLedgerDTO);

                            // The finished position carries FromHere and the production quantity
                            // on ToStoreId.
                            StockPositionDTO = new StockPositionDTO();
                            StockPositionDTO.OUId = StockLedgerDTO.OUId;
                            StockPositionDTO.StoreId = StockLedgerDTO.StoreId;
                            StockPositionDTO.ItemId = StockLedgerDTO.ItemId;
                            StockPositionDTO.SKUId = StockLedgerDTO.SKUId;
                            StockPositionDTO.StockPostType = StockLedgerDTO.StockLedgerStockPostType;
                            StockPositionDTO.StockPositionQuantity = StockLedgerDTO.StockLedgerTransactionActualQuantity;
                            StockPositionList.Add(StockPositionDTO);
                        }
                    }
                    // This second block posts the consumed items of each production line. On
                    // re-save, StockLedgerDelete runs again for the same production before those
                    // items are reversed.
                    if (ProductionPoco.ProductionDetailArray.Count > 0)
                    {
                        // The second re-save check reloads the stored production a second time and
                        // queues reversals for its consumed items. These entries follow the
                        // finished-item reversals and finished positions already in the list.
                        if (StockTag == (int)StockTags.Tag1)
                        {
                            string jsonstring = GenericBusinessBLL.GetGenericId("PRODUCTION", ProductionDTO.ProductionId, LoginDTO, null);
                            ProductionDTO ProductionDTOExists = new ProductionDTO();
                            ProductionDTOExists = CommonFunctionFrameDAL.JsonDeserializerString<ProductionDTO>(jsonstring);
                            StockLedgerDelete(ProductionDTOExists, EntityConstant.ObjectProduction, LoginDTO, GenericDal);
                            for (int i = 0; i < ProductionDTOExists.ProductionDetailArray.Count; i++)
                            {
                                // Each stored detail line's ProductionItemsArray is walked in
                                // full, queuing one reversal per consumed item.
                                for (int j = 0; j < ProductionDTOExists.ProductionDetailArray[i].ProductionItemsArray.Count; j++)
                                {
                                    StockPositionDTO = new StockPositionDTO();
                                    StockPositionDTO.OUId = ProductionDTOExists.OUId;
                                    // Consumed reversals use the stored FromStoreId, so an edited
                                    // source store is reversed on the old one.
                                    StockPositionDTO.StoreId = ProductionDTOExists.FromStoreId;
                                    StockPositionDTO.ItemId = ProductionDTOExists.ProductionDetailArray[i].ProductionItemsArray[j].ItemId;
                                    StockPositionDTO.SKUId = ProductionDTOExists.ProductionDetailArray[i].ProductionItemsArray[j].SKUId;

                                    // Consumed rows are posted ToHere, so they reverse as Negative.
                                    StockPositionDTO.StockPostType = (int)PostingType.Negative;
                                    // The reversal quantity is the stored item's
                                    // ProductionItemsGoodQuantity.
                                    StockPositionDTO.StockPositionQuantity = ProductionDTOExists.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsGoodQuantity;
                                    StockPositionList.Add(StockPositionDTO);
                                }
                            }
                        }
                        // New consumed rows walk the POCO's lines and items but read item, SKU,
                        // UOM, quantity and weight from the DTO at the same two indexes.
                        for (int i = 0; i < ProductionPoco.ProductionDetailArray.Count; i++)
                        {
                            for (int j = 0; j < ProductionPoco.ProductionDetailArray[i].ProductionItemsArray.Count; j++)
                            {
                                // New rows skip consumed items with a zero good quantity, but the
                                // reversal loop above reverses every stored item, including zero
                                // ones.
                                if(ProductionPoco.ProductionDetailArray[i].ProductionItemsArray[j].GoodQuantity != 0)
                                {
                                    // The zero test reads the POCO's GoodQuantity, while the
                                    // quantity posted comes from the DTO's
                                    // ProductionItemsGoodQuantity at the same position.
                                    StockLedgerDTO = new StockLedgerDTO();
                                    StockLedgerDTO.StockLedgerStockLedgerNumber = ProductionPoco.Number;
                                    StockLedgerDTO.StockLedgerStockLedgerDate = ProductionDTO.ProductionDate;
                                    StockLedgerDTO.StockLedgerReferenceNumber = ProductionPoco.Number;
                                    StockLedgerDTO.StockLedgerReferenceDate = ProductionDTO.ProductionReferenceDate;
                                    StockLedgerDTO.OUId = ProductionDTO.OUId;

                                    // The organization unit is read again for every consumed item
                                    // to set CurrencyId, so its Currency must be set.
                                    OrganizationUnit OrganizationUnit = GenericDal.Get<OrganizationUnit>(ProductionDTO.OUId, LoginDTO, null);
                                    StockLedgerDTO.CurrencyId = OrganizationUnit.Currency.Id;
                                    StockLedgerDTO.BizTransactionTypeId = ProductionDTO.BIZTransactionTypeId;
                                    StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectProduction;
                                    StockLedgerDTO.StockLedgerObjectId = ProductionPoco.Id;

                                    StockLedgerDTO.StockLedgerLocationType = (byte)StockLocationType.Own;
                                    StockLedgerDTO.PartyBranchId = -1;
                                    // Consumed rows sit on FromStoreId with no work center and
                                    // PartyBranchId set to -1.
                                    StockLedgerDTO.StoreId = ProductionDTO.FromStoreId;
                                    StockLedgerDTO.WorkCenterId = -1;
                                    StockLedgerDTO.ItemId = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ItemId;
                                    StockLedgerDTO.SKUId = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].SKUId;

                                    // Consumed items are always ToHere out of FromStoreId.
                                    StockLedgerDTO.StockLedgerStockPostType = (int)ObjectStockPostingType.ToHere;
                                    // Good quantity fills good, transaction and transaction actual
                                    // quantity. Ledger and actual quantity are 1 × that, so 12
                                    // consumed gives 12 throughout.
                                    StockLedgerDTO.StockLedgerGoodQuantity = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsGoodQuantity;
                                    StockLedgerDTO.StockLedgerTransactionQuantity = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsGoodQuantity;
                                    StockLedgerDTO.StockLedgerTransactionActualQuantity = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsGoodQuantity;
                                    StockLedgerDTO.UOMId = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].UOMId;
                                    StockLedgerDTO.TransactionUOMId = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].UOMId;
                                    StockLedgerDTO.StockLedgerConversionFactor = 1;
                                    StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                                    StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                                    // Weight comes from the consumed item and pack quantity is
                                    // fixed at 0.
                                    StockLedgerDTO.StockLedgerWeight = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].Weight;
                                    StockLedgerDTO.StockLedgerPackQuantity = 0;

                                    // The posted-cost lookup is built as for finished items, but
                                    // on the consumed item's ItemId and SKUId with the
                                    // production's OUId.
                                    StockLedgerDAL StockLedgerDAL = new StockLedgerDAL();
                                    List<AttributesCriteriaDTO> AttributesCriteria = new List<AttributesCriteriaDTO>();
                                    List<SectionCriteriaDTO> SectionCriteriaDTOList = new List<SectionCriteriaDTO>();
                                    CriteriaDTO CriteriaDTO = new CriteriaDTO();
                                    AttributesCriteriaDTO AttributesCriteriaDTO = new AttributesCriteriaDTO();
                                    IList<ProductCost> MaterialCostIL = new List<ProductCost>();

                                    AttributesCriteriaDTO = new AttributesCriteriaDTO();
                                    AttributesCriteriaDTO.FieldName = "ItemId";
                                    AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.EqualTo;
                                    AttributesCriteriaDTO.FieldValue = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ItemId;
                                    AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                                    AttributesCriteria.Add(AttributesCriteriaDTO);

                                    AttributesCriteriaDTO = new AttributesCriteriaDTO();
                                    AttributesCriteriaDTO.FieldName = "SKUId";
                                    AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.EqualTo;
                                    AttributesCriteriaDTO.FieldValue = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].SKUId;
                                    AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                                    AttributesCriteria.Add(AttributesCriteriaDTO);

                                    AttributesCriteriaDTO = new AttributesCriteriaDTO();
                                    AttributesCriteriaDTO.FieldName = "OUId";
                                    AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.EqualTo;
                                    AttributesCriteriaDTO.FieldValue = ProductionDTO.OUId;
                                    AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                                    AttributesCriteria.Add(AttributesCriteriaDTO);

                                    SectionCriteriaDTO SectionCriteriaDTO = new SectionCriteriaDTO();
                                    SectionCriteriaDTO.AttributesCriteriaList = AttributesCriteria;
                                    SectionCriteriaDTO.OperationType = CriteriaDTO.SectionOperationType.AND;
                                    SectionCriteriaDTOList.Add(SectionCriteriaDTO);

                                    CriteriaDTO.SectionCriteriaList = SectionCriteriaDTOList;

                                    // Each consumed item makes its own GetPostedCost call, so a
                                    // line with many items makes as many lookups.
                                    MaterialCostIL = StockLedgerDAL.GetPostedCost(CriteriaDTO, LoginDTO);

                                    if (MaterialCostIL.Count > 0)
                                    {
                                        // When a cost row is found, rate and posted cost take its
                                        // MaterialCost. Posted value is cost times good quantity,
                                        // for example 0.75 × 12 = 9.
                                        StockLedgerDTO.StockLedgerRate = MaterialCostIL[0].MaterialCost;
                                        StockLedgerDTO.StockLedgerPostedCost = MaterialCostIL[0].MaterialCost;
                                        StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;
                                    }

                                    // The row is kept even when no cost is found.
                                    StockLedgerList.Add(StockLedgerDTO);

                                    // The consumed position carries ToHere and the good quantity
                                    // on FromStoreId.
                                    StockPositionDTO = new StockPositionDTO();
                                    StockPositionDTO.OUId = StockLedgerDTO.OUId;
                                    StockPositionDTO.StoreId = StockLedgerDTO.StoreId;
                                    StockPositionDTO.ItemId = StockLedgerDTO.ItemId;
                                    StockPositionDTO.SKUId = StockLedgerDTO.SKUId;
                                    StockPositionDTO.StockPostType = StockLedgerDTO.StockLedgerStockPostType;
                                    StockPositionDTO.StockPositionQuantity = StockLedgerDTO.StockLedgerTransactionActualQuantity;
                                    StockPositionList.Add(StockPositionDTO);
                                }
                            }
                        }
                    }
                }

                // The full ledger list, with rows from every block of the chosen branch, is
                // serialized to JSON just before the save.
                string stockjsonstring = CommonFunctionFrameDAL.SerializeJson<List<StockLedgerDTO>>(StockLedgerList);
                // Only the ledger list is handed on here. Outside the MMHead branch, the posting
                // type, WIP flag and issue type keep their initial values: NoStock, Ok and
                // FromRepository.
                stockLedgerBLL.StockLedgerSave(StockLedgerList, LoginDTO, StockTag, StockPostingType, WipICFromStock, IssueType, GenericDal);
                // Every return in the method yields true. A failure anywhere, including a
                // NotAcceptableException from a class gate, reaches the caller as an exception
                // instead of a false result.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from the branches, the lookups, the delete or the save is passed
                // on to the caller.
                throw ex;
            }
            finally
            {
                // The helper references are cleared whether the method returns normally or throws.
                CommonFunctionFrameDAL = null;
                GenericBusinessBLL = null;
                stockLedgerBLL = null;

            }
        }
    }
}
