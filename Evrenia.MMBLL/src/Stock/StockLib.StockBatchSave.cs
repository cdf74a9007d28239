/*
 * Posts stock movements for one saved document: a job card, material movement head, packing,
 * processing production or production record, chosen by EntityId. The incoming object is converted
 * to that entity's POCO and turned into two parallel lists: stock ledger rows, and stock position
 * rows that adjust on-hand quantity per OU, store, item and SKU. Business transaction type and
 * class records loaded through GenericDal decide whether rows are built and in which direction.
 * Several of those settings return true before anything is saved. On edit (StockTag 1) the stored
 * copy of the document is read back as JSON, its ledger rows are removed with StockLedgerDelete,
 * and reversing position rows are queued ahead of the new ones. The ledger list then goes to
 * StockLedgerSave, and the position list goes to StockPositionSave unless IsBatchPost is set.
 */
#region NameSpace
using System;
using System.Collections.Generic;
#endregion

#region Evrenia NameSpace
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Poco;
using TalraVia.DTO.Stock;
using Evrenia.AdminDAL.Poco;
using TalraVia.DTO.MRP;
using TalraVia.DTO.Pack;
using TalraVia.DTO.ProcessingProduction;
using TalraVia.DTO.JobCard;
using TalraVia.DTO.Item;
using Evrenia.GenericBusinessLayer;
using TalraVia.DTO.Production;

#endregion

namespace Evrenia.MMBLL.Stock
{
    using Item = TalraVia.Poco.Item;
    using JobCard = TalraVia.Poco.JobCard;
    using MMHead = TalraVia.Poco.MMHead;
    using Packing = TalraVia.Poco.Packing;
    using ProcessingProduction = TalraVia.Poco.ProcessingProduction;
    using Production = TalraVia.Poco.Production;
    public partial class StockLib : IStockLib
    {

        /// <summary>
        /// Stock Batch Save Function,Can be Used for all Ojects if they are configured in the object Master
        /// </summary>
        /// <param name="POCO">Pass the Respective POCO</param>
        /// <param name="StockTag">if Stock Tag is 1 it will Update for Edit</param>
        /// <param name="EntityId">Entity Id is Flow Enmueration</param>
        /// <param name="LoginDTO">Login DTO for Database Selection</param>
        /// <param name="openstocktag">if Open Stock is Pass it will be 1</param>
        /// <param name="IsBatchPost">if the Posting is Batch Then it will be true</param>
        /// <returns></returns>
        public bool StockBatchSave(object POCO, int StockTag, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, int openstocktag = 0, bool IsBatchPost = false)
        {
            // Common converts the untyped POCO argument into the entity's POCO type and
            // deserialises the JSON copy of the old document fetched during an edit.
            ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();
            // Receives the finished ledger list in one StockLedgerSave call at the end. No ledger
            // row is written while the branches are still building the lists.
            IStockLedgerBLL StockLedgerDAL = new StockLedgerBLL();
            // Used only during edits, to fetch the stored copy of the document by a string key and
            // its Id.
            IGenericBusinessBLL GenericBiz = new GenericBusinessBLL();
            // Receives the finished position list at the end, and only when IsBatchPost is false.
            IStockPositionBLL StockPosition = new StockPositionBLL();
            // Every branch only fills the two lists or returns early, so nothing reaches the store
            // until both save calls at the end. An early return skips both saves.
            try
            {
                #region Variable Declaration
                //For Header
                List<StockLedgerDTO> StockLedgerArray = new List<StockLedgerDTO>();
                // Reused as the working row. Each branch assigns a new instance before filling it,
                // so every list entry is its own object. If one instance were filled again and
                // added twice, both entries would point to the same final values.
                StockLedgerDTO StockLedgerMove = new StockLedgerDTO();

                // Collects position adjustments. During an edit the reversal rows for the old
                // document are added first, followed by the rows for the new document, and the
                // whole list is passed to StockPositionSave in that order.
                List<StockPositionDTO> StockPositionArray = new List<StockPositionDTO>();
                StockPositionDTO StockPositionMove = new StockPositionDTO();

                // These three values are passed to StockLedgerSave. Only the MMHead branch
                // overwrites them, from its transaction type and class. Every other entity, and an
                // MMHead with no detail lines, passes 1, 2 and 2.
                int IsStockPosting = 1;
                int StockPostType = 2;
                int issueType = 2;
                #endregion

                #region Job Card
                // Dispatch on EntityId. If no branch matches, both lists stay empty, but both save
                // calls still run and the method returns true.
                if (EntityId == EntityConstant.ObjectJobCard)
                {
                    JobCard Jobcard = new JobCard();
                    // The conversion result replaces the blank JobCard created on the line above,
                    // so only the converted instance is used.
                    Jobcard = Common.ConvertObjecttoAny<JobCard>(POCO);
                    // A job card with no detail lines queues nothing and reaches the save calls
                    // with empty lists. Only job cards whose transaction type class is
                    // ProcessingJobCard are posted. Other job card classes also end with empty
                    // lists.
                    if (Jobcard.JobCardDetailArray.Count > 0)
                    {
                        //This for Processing Job Card
                        if (Jobcard.BizTransactionType.BIZTransactionTypeClassId == BizTransactionClassConstant.ProcessingJobCard)
                        {
                            // Edit path: the ledger rows and position effect of the previously
                            // saved version are undone before the new rows are built.
                            if (StockTag == 1)//Edit
                            {
                                // The stored version is fetched with the key "JOBCARD" and the
                                // card Id. It is read into JobCardDTO, which carries flat Ids such
                                // as OUId and StoreId instead of the nested OU and Store objects
                                // of the POCO.
                                string GenericData = GenericBiz.GetGenericId("JOBCARD", Jobcard.Id, LoginDTO, null);
                                TalraVia.DTO.JobCard.JobCardDTO OldPocoData = new TalraVia.DTO.JobCard.JobCardDTO();
                                OldPocoData = Common.JsonDeserializerString<TalraVia.DTO.JobCard.JobCardDTO>(GenericData);
                                // Deletes the old ledger rows for this document. The literal
                                // object type argument is passed as it stands.
                                StockLedgerDelete(OldPocoData, -1899996464, LoginDTO, GenericDal);
                                // One reversal position row is queued per old detail line. It uses
                                // the old store, item, SKU and total quantity, with post type 0,
                                // the opposite of the 1 that new rows below carry. The old counts
                                // are put back before the new counts are taken.
                                for (int i = 0; i < OldPocoData.JobCardDetailArray.Count; i++)
                                {
                                    StockPositionMove = new StockPositionDTO();
                                    StockPositionMove.OUId = OldPocoData.OUId;
                                    StockPositionMove.StoreId = OldPocoData.StoreId;
                                    StockPositionMove.ItemId = OldPocoData.JobCardDetailArray[i].ItemId;
                                    StockPositionMove.SKUId = OldPocoData.JobCardDetailArray[i].SKUId;
                                    StockPositionMove.StockPostType = 0;  //For Issue
                                    StockPositionMove.StockPositionQuantity = OldPocoData.JobCardDetailArray[i].JobCardDetailTotalQuantity;
                                    StockPositionArray.Add(StockPositionMove);
                                }
                            }
                            // One ledger row and one matching position row per current detail
                            // line. Example: two detail lines of 25 and 10 produce two ledger rows
                            // and two position rows.
                            for (int i = 0; i < Jobcard.JobCardDetailArray.Count; i++)
                            {
                                StockLedgerMove = new StockLedgerDTO();
                                StockLedgerMove.StockLedgerStockLedgerNumber = Jobcard.JobCardNumber;
                                StockLedgerMove.StockLedgerStockLedgerDate = Jobcard.JobCardDate;
                                StockLedgerMove.StockLedgerReferenceNumber = Jobcard.ReferenceNumber;
                                StockLedgerMove.StockLedgerReferenceDate = Jobcard.ReferenceDate;
                                StockLedgerMove.OUId = Jobcard.OU.Id;
                                StockLedgerMove.BizTransactionTypeId = Jobcard.BizTransactionType.Id;
                                StockLedgerMove.ObjectTypeId = EntityConstant.ObjectJobCard;
                                StockLedgerMove.StockLedgerObjectId = Jobcard.Id;
                                StockLedgerMove.StockLedgerLocationType = 0;
                                StockLedgerMove.StoreId = Jobcard.Store.Id;
                                // Job card rows record the work center, unlike the MMHead and
                                // packing rows, which use -1.
                                StockLedgerMove.WorkCenterId = Jobcard.WorkCenter.Id;
                                StockLedgerMove.PartyBranchId = -1; //This is initialized defaultly
                                StockLedgerMove.ItemId = Jobcard.JobCardDetailArray[i].Item.Id;
                                StockLedgerMove.SKUId = Jobcard.JobCardDetailArray[i].SKU.Id;
                                StockLedgerMove.StockLedgerStockPostType = 1; //Now All Processing Job Card is a Issue type
                                StockLedgerMove.StockLedgerTransactionQuantity = Jobcard.JobCardDetailArray[i].TotalQuantity;
                                StockLedgerMove.StockLedgerTransactionActualQuantity = Jobcard.JobCardDetailArray[i].TotalQuantity;
                                StockLedgerMove.UOMId = Jobcard.JobCardDetailArray[i].UOM.Id;
                                // The conversion factor is fixed at 1, so StockLedgerQuantity
                                // always equals the transaction quantity. Example: TotalQuantity
                                // 25 gives StockLedgerQuantity 1 × 25 = 25.
                                StockLedgerMove.StockLedgerConversionFactor = 1;
                                StockLedgerMove.StockLedgerQuantity = StockLedgerMove.StockLedgerConversionFactor * StockLedgerMove.StockLedgerTransactionQuantity;
                                // Weight is taken from the detail line's TotalWeight. It is not
                                // derived from the quantity.
                                StockLedgerMove.StockLedgerWeight = Jobcard.JobCardDetailArray[i].TotalWeight;
                                StockLedgerArray.Add(StockLedgerMove);
                                // The position row mirrors the ledger row just built: same OU,
                                // store, item, SKU and post type, with the actual quantity as the
                                // amount.
                                StockPositionMove = new StockPositionDTO();
                                StockPositionMove.OUId = StockLedgerMove.OUId;
                                StockPositionMove.StoreId = StockLedgerMove.StoreId;
                                StockPositionMove.ItemId = StockLedgerMove.ItemId;
                                StockPositionMove.SKUId = StockLedgerMove.SKUId;
                                StockPositionMove.StockPostType = StockLedgerMove.StockLedgerStockPostType;
                                StockPositionMove.StockPositionQuantity = StockLedgerMove.StockLedgerTransactionActualQuantity;
                                StockPositionArray.Add(StockPositionMove);
                            }
                        }
                    }
                }
                #endregion

                #region MMHead
                else if (EntityId == EntityConstant.ObjectMMHead)
                {
                    MMHead mmhead = new MMHead();
                    // The converted MMHead replaces the placeholder created above. Every later
                    // read goes through this instance.
                    mmhead = Common.ConvertObjecttoAny<MMHead>(POCO);
                    // Accumulates posted cost times actual quantity for detail lines with
                    // StockPostType 1, but only for non-movement transaction types. Example: cost
                    // 4.5 and quantity 10 add 45.
                    double totalPostedCost = 0;
                    // With no detail lines no lookups run, and the defaults 1, 2 and 2 reach
                    // StockLedgerSave with empty lists.
                    if (mmhead.MMDetailArray.Count > 0)
                    {
                        BIZTransactionType bztype = new BIZTransactionType();
                        // The transaction type record supplies issueType for StockLedgerSave, the
                        // type-level stock post flag, the movement flag and the transfer post type
                        // used below.
                        bztype = GenericDal.Get<BIZTransactionType>(mmhead.BizTransactionType.Id, LoginDTO, null);
                        issueType = bztype.IssueType;
                        // A type-level StockPostType of 1 stops posting for the whole document.
                        // The method returns true before the class is loaded and before either
                        // save runs.
                        if (bztype.StockPostType == 1)
                        {
                            return true;
                        }
                        Evrenia.FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass bizclass =
                           new FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass();
                        // The class record referenced by the transaction type decides WIP posting
                        // and the posting direction.
                        bizclass = GenericDal.Get<Evrenia.FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass>(bztype.BIZTransactionTypeClassId, LoginDTO, null);
                        // These overwrite the defaults, so StockLedgerSave receives the class's
                        // WIP flag and post type for MMHead documents.
                        IsStockPosting = bizclass.IsWipPosting;
                        StockPostType = bizclass.StockPostType;
                        // Class post type 2 means no stock effect. Like the type-level check, it
                        // returns true without saving.
                        if (bizclass.StockPostType == 2)
                        {
                            return true;
                        }
                        #region Open Stock
                        // Movement types skip this sum, so totalPostedCost stays 0 for them.
                        if (bztype.IsMovementType == 0)//If NON Movement Type
                        {
                            for (int j = 0; j < mmhead.MMDetailArray.Count; j++)
                            {
                                if (mmhead.MMDetailArray[j].StockPostType == 1)
                                {
                                    totalPostedCost = totalPostedCost +
                                       (mmhead.MMDetailArray[j].ItemPostedCost *
                                       mmhead.MMDetailArray[j].TransactionActualQuantity);
                                }
                            }
                        }
                        #endregion

                        // Each detail line is handled on its own. The item record is loaded per
                        // line, so an item repeated on several lines is fetched each time.
                        for (int i = 0; i < mmhead.MMDetailArray.Count; i++)
                        {
                            Item item = new Item();
                            item = GenericDal.Get<Item>(mmhead.MMDetailArray[i].Item.Id, LoginDTO, null);
                            if (StockPostType == 2)
                            {
                                return true;
                            }

                            // Only items whose IsStockPosting is 0 produce rows. Lines for any
                            // other item are skipped without an error.
                            if (item.IsStockPosting == 0)
                            {
                                // Class post types 3 and 4 take the transfer path, which works
                                // with FromStore and ToStore. Because 2 already returned, the else
                                // path below covers classes 0 and 1 and posts against the single
                                // Store.
                                if (StockPostType == 3 || StockPostType == 4)
                                {
                                    #region MM Stock Transfer Inter OU Transfer
                                    // Transfer post type 3 returns true at the first stock-posting
                                    // line that reaches here. Rows queued for earlier lines are
                                    // then never passed to either save.
                                    if (bztype.TransferStockPostType == 3)
                                    {
                                        return true;
                                    }
                                    else if (bztype.TransferStockPostType == 2)
                                    {
                                        // Transfer post type 2 writes both sides of the movement.
                                        // Pass p = 0 is the receipt into ToStore with post type 0,
                                        // and pass p = 1 is the issue from FromStore with post
                                        // type 1. One line can therefore give up to two ledger
                                        // rows and two position rows.
                                        for (int p = 0; p < 2; p++)
                                        {
                                            StockLedgerMove = new StockLedgerDTO();
                                            StockLedgerMove.StockLedgerStockLedgerNumber = mmhead.Number;
                                            StockLedgerMove.StockLedgerStockLedgerDate = mmhead.Date;
                                            StockLedgerMove.StockLedgerReferenceNumber = mmhead.ReferenceNumber;
                                            StockLedgerMove.StockLedgerReferenceDate = mmhead.ReferenceDate;
                                            StockLedgerMove.OUId = mmhead.OU.Id;
                                            StockLedgerMove.BizTransactionTypeId = mmhead.BizTransactionType.Id;
                                            StockLedgerMove.ObjectTypeId = EntityConstant.ObjectMMHead;
                                            StockLedgerMove.StockLedgerObjectId = mmhead.Id;
                                            // MMHead rows carry the allocation and party branch of
                                            // the document. Other entities leave the allocation
                                            // unset and use -1 for the branch.
                                            StockLedgerMove.AllocationId = mmhead.Allocation.Id;
                                            StockLedgerMove.StockLedgerLocationType = 0;
                                            StockLedgerMove.WorkCenterId = -1;
                                            StockLedgerMove.PartyBranchId = mmhead.PartyBranch.Id;
                                            StockLedgerMove.ItemId = mmhead.MMDetailArray[i].Item.Id;
                                            StockLedgerMove.SKUId = mmhead.MMDetailArray[i].SKU.Id;
                                            // The store and direction depend on the pass. Every
                                            // other field is the same for both rows of a line.
                                            if (p == 0)
                                            {
                                                StockLedgerMove.StockLedgerStockPostType = 0;
                                                StockLedgerMove.StoreId = mmhead.ToStore.Id;
                                            }
                                            else
                                            {
                                                StockLedgerMove.StockLedgerStockPostType = 1;
                                                StockLedgerMove.StoreId = mmhead.FromStore.Id;
                                            }
                                            // The transaction quantity comes from
                                            // TransactionActualQuantity, and with the factor fixed
                                            // at 1 StockLedgerQuantity equals it.
                                            StockLedgerMove.StockLedgerTransactionQuantity = mmhead.MMDetailArray[i].TransactionActualQuantity;
                                            StockLedgerMove.UOMId = mmhead.MMDetailArray[i].TransactionUOM.Id;
                                            StockLedgerMove.StockLedgerConversionFactor = 1;
                                            StockLedgerMove.StockLedgerQuantity = StockLedgerMove.StockLedgerConversionFactor * StockLedgerMove.StockLedgerTransactionQuantity;
                                            StockLedgerMove.StockLedgerTransactionActualQuantity = mmhead.MMDetailArray[i].TransactionActualQuantity;
                                            // GoodQuantity is stored separately because the posted
                                            // value and the position quantity are based on it, not
                                            // on the transaction quantity.
                                            StockLedgerMove.StockLedgerGoodQuantity = mmhead.MMDetailArray[i].GoodQuantity;
                                            StockLedgerMove.StockLedgerWeight = 0;
                                            StockLedgerMove.StockLedgerRate = mmhead.MMDetailArray[i].Rate;
                                            StockLedgerMove.CurrencyId = mmhead.MMDetailArray[i].TransactionCurrency.Id;
                                            StockLedgerMove.RatePerUOMId = mmhead.MMDetailArray[i].TransactionRateUOM.Id;
                                            // Rate, currency, rate UOM and rate conversion are
                                            // copied unchanged from the detail line. No currency
                                            // or UOM conversion is done here.
                                            StockLedgerMove.StockLedgerRateConversionFactor = mmhead.MMDetailArray[i].RateConversion;
                                            StockLedgerMove.StockLedgerPostedCost = mmhead.MMDetailArray[i].ItemPostedCost;
                                            StockLedgerMove.StockLedgerMaterialCost = StockLedgerMove.StockLedgerPostedCost;
                                            StockLedgerMove.StockLedgerPostedValue = mmhead.MMDetailArray[i].ItemPostedCost;
                                            StockLedgerMove.StockLedgerCost = mmhead.MMDetailArray[i].ItemNetCost;
                                            // The posted value is posted cost times good quantity.
                                            // Example: ItemPostedCost 12.5 and GoodQuantity 8 give
                                            // 100.
                                            StockLedgerMove.StockLedgerPostedValue = StockLedgerMove.StockLedgerPostedCost * StockLedgerMove.StockLedgerGoodQuantity;
                                            StockLedgerMove.PackId = mmhead.MMDetailArray[i].Pack.Id;
                                            // The detail line's own post type is stored on the row
                                            // as StockLedgerItemType, so the line-level kind
                                            // travels with the ledger entry.
                                            StockLedgerMove.StockLedgerItemType = mmhead.MMDetailArray[i].StockPostType;
                                            // Detail lines with post type 0 are always queued. Any
                                            // other line type is queued only when it pairs with
                                            // the posting direction in the condition below.
                                            if (mmhead.MMDetailArray[i].StockPostType == 0)
                                            {
                                                StockLedgerArray.Add(StockLedgerMove);
                                            }
                                            else
                                            {
                                                if ((StockPostType == 0 && mmhead.MMDetailArray[i].StockPostType == 2)
                                                 || (StockPostType == 1 && mmhead.MMDetailArray[i].StockPostType == 1))
                                                {
                                                    StockLedgerArray.Add(StockLedgerMove);
                                                }
                                            }
                                            // Same side selection as the ledger row: ToStore with
                                            // post type 0 on the first pass, FromStore with post
                                            // type 1 on the second.
                                            StockPositionMove = new StockPositionDTO();
                                            StockPositionMove.OUId = mmhead.OU.Id;
                                            StockPositionMove.ItemId = mmhead.MMDetailArray[i].Item.Id;
                                            StockPositionMove.SKUId = mmhead.MMDetailArray[i].SKU.Id;
                                            if (p == 0)
                                            {
                                                StockPositionMove.StoreId = mmhead.ToStore.Id;
                                                StockPositionMove.StockPostType = 0;
                                            }
                                            else
                                            {
                                                StockPositionMove.StoreId = mmhead.FromStore.Id;
                                                StockPositionMove.StockPostType = 1;
                                            }
                                            // The position moves by GoodQuantity. Example:
                                            // transaction quantity 10 with 9 good changes the
                                            // position by 9, while the ledger transaction quantity
                                            // stays 10.
                                            StockPositionMove.StockPositionQuantity = mmhead.MMDetailArray[i].GoodQuantity;
                                            // The same gate as the ledger row decides whether this
                                            // position row is queued, so ledger and position rows
                                            // stay paired on this path.
                                            if (mmhead.MMDetailArray[i].StockPostType == 0)
                                            {
                                                StockPositionArray.Add(StockPositionMove);
                                            }
                                            else
                                            {
                                                if ((StockPostType == 0 && mmhead.MMDetailArray[i].StockPostType == 2)
                                                 || (StockPostType == 1 && mmhead.MMDetailArray[i].StockPostType == 1))
                                                {
                                                    StockPositionArray.Add(StockPositionMove);
                                                }
                                            }
                                        }
                                    }
                                    #endregion
                                    else
                                    {
                                        #region MM Stock Transfer Inter OU Transfer
                                        // Any other transfer post type writes one row per line
                                        // against the header Store. The row's direction is the
                                        // transfer post type itself.
                                        StockLedgerMove = new StockLedgerDTO();
                                        StockLedgerMove.StockLedgerStockLedgerNumber = mmhead.Number;
                                        StockLedgerMove.StockLedgerStockLedgerDate = mmhead.Date;
                                        StockLedgerMove.StockLedgerReferenceNumber = mmhead.ReferenceNumber;
                                        StockLedgerMove.StockLedgerReferenceDate = mmhead.ReferenceDate;
                                        StockLedgerMove.OUId = mmhead.OU.Id;
                                        StockLedgerMove.BizTransactionTypeId = mmhead.BizTransactionType.Id;
                                        StockLedgerMove.ObjectTypeId = EntityConstant.ObjectMMHead;
                                        StockLedgerMove.StockLedgerObjectId = mmhead.Id;
                                        StockLedgerMove.AllocationId = mmhead.Allocation.Id;
                                        StockLedgerMove.StockLedgerLocationType = 0;
                                        StockLedgerMove.StoreId = mmhead.Store.Id;
                                        StockLedgerMove.WorkCenterId = -1;
                                        StockLedgerMove.PartyBranchId = mmhead.PartyBranch.Id;
                                        StockLedgerMove.ItemId = mmhead.MMDetailArray[i].Item.Id;
                                        StockLedgerMove.SKUId = mmhead.MMDetailArray[i].SKU.Id;
                                        // The ledger post type here comes from the transaction
                                        // type, not from the class, unlike the non-transfer path.
                                        StockLedgerMove.StockLedgerStockPostType = (bztype.TransferStockPostType);
                                        StockLedgerMove.StockLedgerTransactionQuantity = mmhead.MMDetailArray[i].TransactionActualQuantity;
                                        StockLedgerMove.UOMId = mmhead.MMDetailArray[i].TransactionUOM.Id;
                                        StockLedgerMove.StockLedgerConversionFactor = 1;
                                        StockLedgerMove.StockLedgerQuantity = StockLedgerMove.StockLedgerConversionFactor * StockLedgerMove.StockLedgerTransactionQuantity;
                                        StockLedgerMove.StockLedgerTransactionActualQuantity = mmhead.MMDetailArray[i].TransactionActualQuantity;
                                        StockLedgerMove.StockLedgerGoodQuantity = mmhead.MMDetailArray[i].GoodQuantity;
                                        StockLedgerMove.StockLedgerWeight = 0;
                                        StockLedgerMove.StockLedgerRate = mmhead.MMDetailArray[i].Rate;
                                        StockLedgerMove.CurrencyId = mmhead.MMDetailArray[i].TransactionCurrency.Id;
                                        StockLedgerMove.RatePerUOMId = mmhead.MMDetailArray[i].TransactionRateUOM.Id;
                                        StockLedgerMove.StockLedgerRateConversionFactor = mmhead.MMDetailArray[i].RateConversion;
                                        StockLedgerMove.StockLedgerPostedCost = mmhead.MMDetailArray[i].ItemPostedCost;
                                        StockLedgerMove.StockLedgerMaterialCost = StockLedgerMove.StockLedgerPostedCost;
                                        StockLedgerMove.StockLedgerCost = mmhead.MMDetailArray[i].ItemNetCost;
                                        // Worked value: ItemPostedCost 3 and GoodQuantity 20 give
                                        // a posted value of 60.
                                        StockLedgerMove.StockLedgerPostedValue = StockLedgerMove.StockLedgerPostedCost * StockLedgerMove.StockLedgerGoodQuantity;
                                        StockLedgerMove.PackId = mmhead.MMDetailArray[i].Pack.Id;
                                        // Ledger gate: line type 0 is always queued. For other
                                        // line types, a WIP-posting class queues the row only when
                                        // both the class post type and the line type are 1. A
                                        // non-WIP class queues every line.
                                        if (mmhead.MMDetailArray[i].StockPostType == 0)
                                        {
                                            StockLedgerArray.Add(StockLedgerMove);
                                        }
                                        else
                                        {
                                            if (bizclass.IsWipPosting == 1)
                                            {
                                                if (bizclass.StockPostType == 1)
                                                {
                                                    if (mmhead.MMDetailArray[i].StockPostType == 1)
                                                    {
                                                        StockLedgerArray.Add(StockLedgerMove);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                StockLedgerArray.Add(StockLedgerMove);
                                            }
                                        }
                                        StockPositionMove = new StockPositionDTO();
                                        StockPositionMove.OUId = mmhead.OU.Id;
                                        StockPositionMove.ItemId = mmhead.MMDetailArray[i].Item.Id;
                                        StockPositionMove.SKUId = mmhead.MMDetailArray[i].SKU.Id;
                                        // The position direction follows the transfer post type.
                                        // Type 0 targets ToStore and type 1 targets FromStore. Any
                                        // other value leaves StoreId unset.
                                        StockPositionMove.StockPostType = (bztype.TransferStockPostType);
                                        if (bztype.TransferStockPostType == 0)
                                        {
                                            StockPositionMove.StoreId = mmhead.ToStore.Id;
                                        }
                                        else if (bztype.TransferStockPostType == 1)
                                        {
                                            StockPositionMove.StoreId = mmhead.FromStore.Id;
                                        }

                                        // As on the two-sided path, the position quantity is
                                        // GoodQuantity.
                                        StockPositionMove.StockPositionQuantity = mmhead.MMDetailArray[i].GoodQuantity;
                                        // The position gate differs from the ledger gate: line
                                        // type 0 is always queued; class 0 queues line type 2;
                                        // class 1 queues line type 1. WIP posting is not checked
                                        // here.
                                        if (mmhead.MMDetailArray[i].StockPostType == 0)
                                        {
                                            StockPositionArray.Add(StockPositionMove);
                                        }
                                        else
                                        {
                                            if (bizclass.StockPostType == 0)
                                            {
                                                if (mmhead.MMDetailArray[i].StockPostType == 2)
                                                {
                                                    StockPositionArray.Add(StockPositionMove);
                                                }
                                            }
                                            if (bizclass.StockPostType == 1)
                                            {
                                                if (mmhead.MMDetailArray[i].StockPostType == 1)
                                                {
                                                    StockPositionArray.Add(StockPositionMove);
                                                }
                                            }
                                        }

                                        #endregion MM Stock Transfer Inter OU Transfer
                                    }
                                }
                                else
                                {
                                    // Non-transfer path for classes 0 and 1: one ledger row and at
                                    // most one position row per line, all against the header
                                    // Store.
                                    StockLedgerMove = new StockLedgerDTO();
                                    StockLedgerMove.StockLedgerStockLedgerNumber = mmhead.Number;
                                    StockLedgerMove.StockLedgerStockLedgerDate = mmhead.Date;
                                    StockLedgerMove.StockLedgerReferenceNumber = mmhead.ReferenceNumber;
                                    StockLedgerMove.StockLedgerReferenceDate = mmhead.ReferenceDate;
                                    StockLedgerMove.OUId = mmhead.OU.Id;
                                    StockLedgerMove.BizTransactionTypeId = mmhead.BizTransactionType.Id;
                                    StockLedgerMove.ObjectTypeId = EntityConstant.ObjectMMHead;
                                    StockLedgerMove.StockLedgerObjectId = mmhead.Id;
                                    StockLedgerMove.AllocationId = mmhead.Allocation.Id;
                                    StockLedgerMove.StockLedgerLocationType = 0;
                                    StockLedgerMove.StoreId = mmhead.Store.Id;
                                    StockLedgerMove.WorkCenterId = -1;
                                    StockLedgerMove.PartyBranchId = mmhead.PartyBranch.Id;
                                    StockLedgerMove.ItemId = mmhead.MMDetailArray[i].Item.Id;
                                    StockLedgerMove.SKUId = mmhead.MMDetailArray[i].SKU.Id;
                                    // Convert.ToByte throws an OverflowException outside 0–255. On
                                    // this path the class post type is 0 or 1.
                                    StockLedgerMove.StockLedgerStockPostType = System.Convert.ToByte(bizclass.StockPostType);
                                    StockLedgerMove.StockLedgerTransactionQuantity = mmhead.MMDetailArray[i].TransactionActualQuantity;
                                    // This path carries the full quantity breakdown: actual,
                                    // transaction actual, good, rejected, rework and other
                                    // quantities, each copied from the line.
                                    StockLedgerMove.StockLedgerActualQuantity = mmhead.MMDetailArray[i].ActualQuantity;
                                    StockLedgerMove.StockLedgerTransactionActualQuantity = mmhead.MMDetailArray[i].TransactionActualQuantity;
                                    StockLedgerMove.StockLedgerGoodQuantity = mmhead.MMDetailArray[i].GoodQuantity;
                                    StockLedgerMove.StockLedgerRejectedQuantity = mmhead.MMDetailArray[i].RejectedQuantity;
                                    StockLedgerMove.StockLedgerReworkQuantity = mmhead.MMDetailArray[i].ReworkQuantity;
                                    StockLedgerMove.StockLedgerOtherQuantity = mmhead.MMDetailArray[i].OtherQuantity;
                                    StockLedgerMove.UOMId = mmhead.MMDetailArray[i].TransactionUOM.Id;
                                    // Both UOM fields take the transaction UOM. With the factor
                                    // fixed at 1, StockLedgerQuantity equals
                                    // TransactionActualQuantity.
                                    StockLedgerMove.TransactionUOMId = mmhead.MMDetailArray[i].TransactionUOM.Id;
                                    StockLedgerMove.StockLedgerConversionFactor = 1;
                                    StockLedgerMove.StockLedgerQuantity = StockLedgerMove.StockLedgerConversionFactor * StockLedgerMove.StockLedgerTransactionQuantity;
                                    StockLedgerMove.StockLedgerWeight = 0;
                                    StockLedgerMove.StockLedgerRate = mmhead.MMDetailArray[i].Rate;
                                    StockLedgerMove.CurrencyId = mmhead.MMDetailArray[i].TransactionCurrency.Id;
                                    StockLedgerMove.RatePerUOMId = mmhead.MMDetailArray[i].TransactionRateUOM.Id;
                                    StockLedgerMove.StockLedgerRateConversionFactor = mmhead.MMDetailArray[i].RateConversion;
                                    StockLedgerMove.StockLedgerPostedCost = mmhead.MMDetailArray[i].ItemPostedCost;
                                    StockLedgerMove.StockLedgerMaterialCost = StockLedgerMove.StockLedgerPostedCost;
                                    StockLedgerMove.StockLedgerCost = mmhead.MMDetailArray[i].ItemNetCost;
                                    // Worked value: posted cost 2.5 and good quantity 40 give a
                                    // posted value of 100. The net cost goes to StockLedgerCost
                                    // separately.
                                    StockLedgerMove.StockLedgerPostedValue = StockLedgerMove.StockLedgerPostedCost * StockLedgerMove.StockLedgerGoodQuantity;
                                    StockLedgerMove.PackId = mmhead.MMDetailArray[i].Pack.Id;
                                    StockLedgerMove.StockLedgerItemType = mmhead.MMDetailArray[i].StockPostType;
                                    // Same ledger gate as the single-row transfer path. Line type
                                    // 0 is always queued. A WIP class needs class post type 1 with
                                    // line type 1. A non-WIP class queues every line.
                                    if (mmhead.MMDetailArray[i].StockPostType == 0)
                                    {
                                        StockLedgerArray.Add(StockLedgerMove);
                                    }
                                    else
                                    {
                                        if (bizclass.IsWipPosting == 1)
                                        {
                                            if (bizclass.StockPostType == 1)
                                            {
                                                if (mmhead.MMDetailArray[i].StockPostType == 1)
                                                {
                                                    StockLedgerArray.Add(StockLedgerMove);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            StockLedgerArray.Add(StockLedgerMove);
                                        }
                                    }
                                    StockPositionMove = new StockPositionDTO();
                                    StockPositionMove.OUId = mmhead.OU.Id;
                                    StockPositionMove.ItemId = mmhead.MMDetailArray[i].Item.Id;
                                    StockPositionMove.SKUId = mmhead.MMDetailArray[i].SKU.Id;
                                    StockPositionMove.StoreId = mmhead.Store.Id;
                                    // The position direction is the class post type, matching the
                                    // ledger row's direction.
                                    StockPositionMove.StockPostType = bizclass.StockPostType;
                                    StockPositionMove.StockPositionQuantity = mmhead.MMDetailArray[i].GoodQuantity;
                                    // Position gate: line type 0 is always queued. Otherwise class
                                    // 0 needs line type 2 and class 1 needs line type 1, and both
                                    // WIP settings test this alike. Example: a non-WIP class 0
                                    // with line type 1 queues the ledger row but not the position
                                    // row.
                                    if (mmhead.MMDetailArray[i].StockPostType == 0)
                                    {
                                        StockPositionArray.Add(StockPositionMove);
                                    }
                                    else
                                    {
                                        if (bizclass.IsWipPosting == 1)
                                        {
                                            if (bizclass.StockPostType == 0)
                                            {
                                                if (mmhead.MMDetailArray[i].StockPostType == 2)
                                                {
                                                    StockPositionArray.Add(StockPositionMove);
                                                }
                                            }
                                            if (bizclass.StockPostType == 1)
                                            {
                                                if (mmhead.MMDetailArray[i].StockPostType == 1)
                                                {
                                                    StockPositionArray.Add(StockPositionMove);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (bizclass.StockPostType == 0)
                                            {
                                                if (mmhead.MMDetailArray[i].StockPostType == 2)
                                                {
                                                    StockPositionArray.Add(StockPositionMove);
                                                }
                                            }
                                            if (bizclass.StockPostType == 1)
                                            {
                                                if (mmhead.MMDetailArray[i].StockPostType == 1)
                                                {
                                                    StockPositionArray.Add(StockPositionMove);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion MMHead

                #region Packing
                else if (EntityId == EntityConstant.ObjectPacking)
                {
                    Packing p = new Packing();
                    // Packing posts one header-level row. It has no detail loop.
                    p = Common.ConvertObjecttoAny<Packing>(POCO);
                    BIZTransactionType bztype = GenericDal.Get<BIZTransactionType>(p.BizTransactionType.Id, LoginDTO, null);
                    // The item is loaded for its StockUOM, which fills all three UOM fields of the
                    // ledger row.
                    Item item = GenericDal.Get<Item>(p.Item.Id, LoginDTO, null);
                    // As with MMHead, a type-level post type of 1 returns true before anything is
                    // saved.
                    if (bztype.StockPostType == 1)
                    {
                        return true;
                    }
                    Evrenia.FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass bizclass =
                        GenericDal.Get<Evrenia.FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass>(bztype.BIZTransactionTypeClassId, LoginDTO, null);
                    // Class post types 0 and 1 continue to posting. Type 2 returns true with
                    // nothing saved. Any other value throws NotAcceptableException with message
                    // UNIB0137, which propagates to the caller.
                    if (bizclass.StockPostType == 0 || bizclass.StockPostType == 1)
                    {
                    }
                    else if (bizclass.StockPostType == 2)
                    {
                        return true;
                    }
                    else
                    {
                        throw new NotAcceptableException(ExceptionMessages.UNIB0137);
                    }
                    // Only the PackingProduction class posts stock. Other packing classes reach
                    // the save calls with empty lists.
                    if (bztype.BIZTransactionTypeClassId == BizTransactionClassConstant.PackingProduction)
                    {
                        //For Packing Production
                        if (StockTag == 1)//Edit
                        {
                            // The stored packing is fetched with the key "PACKING" and read into
                            // PackingDTO.
                            string GenericData = GenericBiz.GetGenericId("PACKING", p.Id, LoginDTO, null);
                            TalraVia.DTO.Pack.PackingDTO OldPocoData = new PackingDTO();
                            OldPocoData = Common.JsonDeserializerString<PackingDTO>(GenericData);
                            // Removes the old packing's ledger rows before the replacement row is
                            // queued.
                            StockLedgerDelete(OldPocoData, EntityConstant.ObjectPacking, LoginDTO, GenericDal);
                            // One reversal position row for the old packing. Its direction is
                            // opposite to the class post type, and its quantity is the old total
                            // net weight. Example: class 0 with an old weight of 50 queues post
                            // type 1 for 50.
                            StockPositionMove = new StockPositionDTO();
                            StockPositionMove.OUId = OldPocoData.OUId;
                            StockPositionMove.StoreId = OldPocoData.StoreId;
                            StockPositionMove.ItemId = OldPocoData.ItemId;
                            StockPositionMove.SKUId = OldPocoData.SKUId;
                            if (bizclass.StockPostType == 0) //If Positive Then for editing negative
                            {
                                StockPositionMove.StockPostType = 1;
                            }
                            else
                            {
                                StockPositionMove.StockPostType = 0;
                            }
                            StockPositionMove.StockPositionQuantity = OldPocoData.PackingTotalNetWeight;
                            StockPositionArray.Add(StockPositionMove);
                        }

                        // The single new ledger row uses the packing header's number, date, store
                        // and item. Work center and party branch are set to -1.
                        StockLedgerMove = new StockLedgerDTO();
                        StockLedgerMove.StockLedgerStockLedgerNumber = p.PackingNumber;
                        StockLedgerMove.StockLedgerStockLedgerDate = p.PackingDate;
                        StockLedgerMove.StockLedgerReferenceNumber = p.ReferenceNumber;
                        StockLedgerMove.StockLedgerReferenceDate = p.ReferenceDate;
                        StockLedgerMove.OUId = p.OU.Id;
                        StockLedgerMove.BizTransactionTypeId = p.BizTransactionType.Id;
                        StockLedgerMove.ObjectTypeId = EntityConstant.ObjectPacking;
                        StockLedgerMove.StockLedgerObjectId = p.Id;
                        StockLedgerMove.StockLedgerLocationType = 0;
                        StockLedgerMove.StoreId = p.Store.Id;
                        StockLedgerMove.WorkCenterId = -1;
                        StockLedgerMove.PartyBranchId = -1;
                        StockLedgerMove.ItemId = p.Item.Id;
                        // The packing line has no UOM of its own here, so the item's stock UOM is
                        // used for the quantity, the transaction and the rate.
                        StockLedgerMove.UOMId = item.StockUOM.Id;
                        StockLedgerMove.TransactionUOMId = item.StockUOM.Id;
                        StockLedgerMove.RatePerUOMId = item.StockUOM.Id;
                        StockLedgerMove.SKUId = p.SKU.Id;
                        // The direction comes from the class, 0 or 1 after the check above.
                        StockLedgerMove.StockLedgerStockPostType = System.Convert.ToByte(bizclass.StockPostType);
                        // TotalNetWeight is the quantity in every quantity field. The weight per
                        // pack and the number of packs are stored alongside. Example: 20 packs of
                        // 2.5 carry a quantity of 50 if TotalNetWeight is 50.
                        StockLedgerMove.StockLedgerTransactionQuantity = p.TotalNetWeight;
                        StockLedgerMove.StockLedgerConversionFactor = 1;
                        StockLedgerMove.StockLedgerQuantity = StockLedgerMove.StockLedgerConversionFactor * StockLedgerMove.StockLedgerTransactionQuantity;
                        StockLedgerMove.StockLedgerWeight = p.NetWeightPerPack;
                        StockLedgerMove.StockLedgerPackQuantity = p.NumbersOfPacks;
                        StockLedgerMove.StockLedgerActualQuantity = p.TotalNetWeight;
                        StockLedgerMove.StockLedgerTransactionActualQuantity = p.TotalNetWeight;
                        StockLedgerMove.StockLedgerGoodQuantity = p.TotalNetWeight;
                        StockLedgerArray.Add(StockLedgerMove);

                        // The position row mirrors the ledger row, moving the packing store by the
                        // total net weight.
                        StockPositionMove = new StockPositionDTO();
                        StockPositionMove.OUId = StockLedgerMove.OUId;
                        StockPositionMove.StoreId = StockLedgerMove.StoreId;
                        StockPositionMove.ItemId = StockLedgerMove.ItemId;
                        StockPositionMove.SKUId = StockLedgerMove.SKUId;
                        StockPositionMove.StockPostType = StockLedgerMove.StockLedgerStockPostType;
                        StockPositionMove.StockPositionQuantity = StockLedgerMove.StockLedgerTransactionActualQuantity;
                        StockPositionArray.Add(StockPositionMove);
                    }
                }
                #endregion

                #region ProcessingProduction
                //For Processing Production
                else if (EntityId == EntityConstant.ObjectProcessingProduction)
                {
                    ProcessingProduction pp = new ProcessingProduction();
                    // The converted ProcessingProduction replaces the placeholder instance.
                    pp = Common.ConvertObjecttoAny<ProcessingProduction>(POCO);
                    // Same early-exit rules as packing: type post type 1 or class post type 2
                    // return true, and a class post type other than 0–2 throws.
                    BIZTransactionType bztype = GenericDal.Get<BIZTransactionType>(pp.BizTransactionType.Id, LoginDTO, null);
                    if (bztype.StockPostType == 1)
                    {
                        return true;
                    }
                    Evrenia.FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass bizclass =
                        GenericDal.Get<Evrenia.FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass>(bztype.BIZTransactionTypeClassId, LoginDTO, null);
                    if (bizclass.StockPostType == 0 || bizclass.StockPostType == 1)
                    {
                    }
                    else if (bizclass.StockPostType == 2)
                    {
                        return true;
                    }
                    else
                    {
                        throw new NotAcceptableException(ExceptionMessages.UNIB0137);
                    }
                    // An empty ProductionItemArray queues nothing, including on edit, so the old
                    // ledger rows are then left undeleted.
                    if (pp.ProductionItemArray.Count > 0)
                    {
                        if (StockTag == 1)//Edit
                        {
                            // The stored copy is fetched with the key "PROCESSINGPRODUCTION".
                            string GenericData = GenericBiz.GetGenericId("PROCESSINGPRODUCTION", pp.Id, LoginDTO, null);
                            TalraVia.DTO.ProcessingProduction.ProcessingProductionDTO OldPocoData = new ProcessingProductionDTO();
                            OldPocoData = Common.JsonDeserializerString<ProcessingProductionDTO>(GenericData);
                            StockLedgerDelete(OldPocoData, EntityConstant.ObjectProcessingProduction, LoginDTO, GenericDal);
                            // One reversal position row per old output item, against the old
                            // store, in the direction opposite to the class post type.
                            for (int i = 0; i < OldPocoData.ProductionItemArray.Count; i++)
                            {
                                StockPositionMove = new StockPositionDTO();
                                StockPositionMove.OUId = OldPocoData.OUId;
                                StockPositionMove.StoreId = OldPocoData.StoreId;
                                StockPositionMove.ItemId = OldPocoData.ProductionItemArray[i].ItemId;
                                StockPositionMove.SKUId = OldPocoData.ProductionItemArray[i].SKUId;
                                //This for Processing Production
                                if (bizclass.StockPostType == 0) //If Positive Then for editing negative
                                {
                                    StockPositionMove.StockPostType = 1;
                                }
                                else
                                {
                                    StockPositionMove.StockPostType = 0;
                                }

                                // The old output quantity is the amount reversed for each old
                                // item.
                                StockPositionMove.StockPositionQuantity = OldPocoData.ProductionItemArray[i].ProductionItemOutputQuantity;
                                StockPositionArray.Add(StockPositionMove);
                            }
                        }
                        // One ledger row and one position row per current output item.
                        for (int i = 0; i < pp.ProductionItemArray.Count; i++)
                        {
                            StockLedgerMove = new StockLedgerDTO();
                            StockLedgerMove.StockLedgerStockLedgerNumber = pp.ProductionNumber;
                            StockLedgerMove.StockLedgerStockLedgerDate = pp.ProcessingProductionDate;
                            StockLedgerMove.StockLedgerReferenceNumber = pp.ReferenceNumber;
                            StockLedgerMove.StockLedgerReferenceDate = pp.ReferenceDate;
                            StockLedgerMove.OUId = pp.OU.Id;
                            StockLedgerMove.BizTransactionTypeId = pp.BizTransactionType.Id; //This for Processing Production
                            StockLedgerMove.ObjectTypeId = EntityConstant.ObjectProcessingProduction;
                            StockLedgerMove.StockLedgerObjectId = pp.Id;
                            StockLedgerMove.StockLedgerLocationType = 0;
                            StockLedgerMove.PartyBranchId = -1; //This is initialized defaultly
                            StockLedgerMove.StoreId = pp.Store.Id;
                            StockLedgerMove.WorkCenterId = pp.WorkCenter.Id;
                            StockLedgerMove.ItemId = pp.ProductionItemArray[i].Item.Id;
                            StockLedgerMove.SKUId = pp.ProductionItemArray[i].SKU.Id;
                            // All output rows take the class direction, converted to byte as on
                            // the other paths.
                            StockLedgerMove.StockLedgerStockPostType = System.Convert.ToByte(bizclass.StockPostType);

                            // OutputQuantity fills the transaction, transaction actual and actual
                            // quantities. With factor 1, StockLedgerQuantity matches. Example: an
                            // output of 12 gives 12 in each.
                            StockLedgerMove.StockLedgerTransactionQuantity = pp.ProductionItemArray[i].OutputQuantity;
                            StockLedgerMove.StockLedgerTransactionActualQuantity = pp.ProductionItemArray[i].OutputQuantity;
                            StockLedgerMove.UOMId = pp.ProductionItemArray[i].UOM.Id;
                            StockLedgerMove.StockLedgerConversionFactor = 1;
                            StockLedgerMove.StockLedgerQuantity = StockLedgerMove.StockLedgerConversionFactor * StockLedgerMove.StockLedgerTransactionQuantity;
                            StockLedgerMove.StockLedgerActualQuantity = StockLedgerMove.StockLedgerConversionFactor * StockLedgerMove.StockLedgerTransactionQuantity;
                            StockLedgerMove.StockLedgerWeight = pp.ProductionItemArray[i].TotalWeight;
                            // Weight and pack quantity are copied from the item line and do not
                            // change the posted quantity.
                            StockLedgerMove.StockLedgerPackQuantity = pp.ProductionItemArray[i].PackQuantity;
                            StockLedgerArray.Add(StockLedgerMove);
                            // The position row mirrors the ledger row and moves the store by the
                            // output quantity.
                            StockPositionMove = new StockPositionDTO();
                            StockPositionMove.OUId = StockLedgerMove.OUId;
                            StockPositionMove.StoreId = StockLedgerMove.StoreId;
                            StockPositionMove.ItemId = StockLedgerMove.ItemId;
                            StockPositionMove.SKUId = StockLedgerMove.SKUId;
                            StockPositionMove.StockPostType = StockLedgerMove.StockLedgerStockPostType;
                            StockPositionMove.StockPositionQuantity = StockLedgerMove.StockLedgerTransactionActualQuantity;
                            StockPositionArray.Add(StockPositionMove);
                        }
                    }
                }
                #endregion

                #region Production
                //For Production
                else if (EntityId == EntityConstant.ObjectProduction)
                {
                    Production p = new Production();
                    // The converted Production replaces the placeholder. Note that this POCO names
                    // its transaction type BIZTransactionType.
                    p = Common.ConvertObjecttoAny<Production>(POCO);
                    
                    // Same early exits as the other production entities: type post type 1 returns
                    // true, class post type 2 returns true, and an unknown class post type throws.
                    BIZTransactionType bztype = GenericDal.Get<BIZTransactionType>(p.BIZTransactionType.Id, LoginDTO, null);
                    if (bztype.StockPostType == 1)
                    {
                        return true;
                    }
                    Evrenia.FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass bizclass =GenericDal.Get<Evrenia.FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass>(bztype.BIZTransactionTypeClassId, LoginDTO, null);
                    if (bizclass.StockPostType == 0 || bizclass.StockPostType == 1)
                    {
                    }
                    else if (bizclass.StockPostType == 2)
                    {
                        return true;
                    }
                    else
                    {
                        throw new NotAcceptableException(ExceptionMessages.UNIB0137);
                    }
                    // The first block posts the produced output into ToStore. The second block
                    // below posts the consumed input items out of FromStore. Both depend on the
                    // same detail list being non-empty.
                    if (p.ProductionDetailArray.Count > 0)
                    {
                        if (StockTag == 1)//Edit
                        {
                            // The stored production is fetched with the key "PRODUCTION".
                            string GenericData = GenericBiz.GetGenericId("PRODUCTION", p.Id, LoginDTO, null);
                            TalraVia.DTO.Production.ProductionDTO OldPocoData = new TalraVia.DTO.Production.ProductionDTO();
                            OldPocoData = Common.JsonDeserializerString<ProductionDTO>(GenericData);
                            // Removes the ledger rows of the stored version before the output rows
                            // are rebuilt.
                            StockLedgerDelete(OldPocoData, EntityConstant.ObjectProduction, LoginDTO, GenericDal);
                            // The reversal of old output uses ToStoreId, and the direction
                            // depends on the class StockPostType.
                            for (int i = 0; i < OldPocoData.ProductionDetailArray.Count; i++)
                            {
                                StockPositionMove = new StockPositionDTO();
                                StockPositionMove.OUId = OldPocoData.OUId;
                                StockPositionMove.StoreId = OldPocoData.ToStoreId;
                                StockPositionMove.ItemId = OldPocoData.ProductionDetailArray[i].ItemId;
                                StockPositionMove.SKUId = OldPocoData.ProductionDetailArray[i].SKUId;
                                if (bizclass.StockPostType == 0) //If Positive Then for editing negative
                                {
                                    StockPositionMove.StockPostType = 1;
                                }
                                else
                                {
                                    StockPositionMove.StockPostType = 0;
                                }
                                // The reversal amount is the old detail line's production
                                // quantity.
                                StockPositionMove.StockPositionQuantity = OldPocoData.ProductionDetailArray[i].ProductionDetailProductionQuantity;
                                StockPositionArray.Add(StockPositionMove);
                            }
                        }
                        // One output ledger row and one position row per detail line of the
                        // current document.
                        for (int i = 0; i < p.ProductionDetailArray.Count; i++)
                        {
                            StockLedgerMove = new StockLedgerDTO();
                            StockLedgerMove.StockLedgerStockLedgerNumber = p.Number;
                            StockLedgerMove.StockLedgerStockLedgerDate = p.Date;
                            StockLedgerMove.StockLedgerReferenceNumber = p.ReferenceNumber;
                            StockLedgerMove.StockLedgerReferenceDate = p.ReferenceDate;
                            StockLedgerMove.OUId = p.OU.Id;
                            StockLedgerMove.BizTransactionTypeId = p.BIZTransactionType.Id;
                            StockLedgerMove.ObjectTypeId = EntityConstant.ObjectProduction;
                            StockLedgerMove.StockLedgerObjectId = p.Id;
                            StockLedgerMove.StockLedgerLocationType = 0;
                            StockLedgerMove.PartyBranchId = -1;  //This is initialized defaultly
                            // Output is received into ToStore and carries the work center of the
                            // document.
                            StockLedgerMove.StoreId = p.ToStore.Id;
                            StockLedgerMove.WorkCenterId = p.WorkCenter.Id;
                            // Item, SKU, UOM and the quantities come from row i.
                            StockLedgerMove.ItemId = p.ProductionDetailArray[i].Item.Id;
                            StockLedgerMove.SKUId = p.ProductionDetailArray[i].SKU.Id;
                            // Output rows always use post type 0, whatever the class post type.
                            // The class post type affects only the direction of the edit
                            // reversals.
                            StockLedgerMove.StockLedgerStockPostType = 0;

                            // The ledger transaction quantity and StockLedgerQuantity come from
                            // ProductionQuantity, while the transaction actual quantity comes from
                            // Quantity. The position row uses the latter. Example: 100 and 98 give
                            // ledger quantity 100 and a position change of 98.
                            StockLedgerMove.StockLedgerTransactionQuantity = p.ProductionDetailArray[i].ProductionQuantity;
                            StockLedgerMove.StockLedgerTransactionActualQuantity = p.ProductionDetailArray[i].Quantity;
                            StockLedgerMove.UOMId = p.ProductionDetailArray[i].UOM.Id;
                            StockLedgerMove.StockLedgerConversionFactor = 1;
                            StockLedgerMove.StockLedgerQuantity = StockLedgerMove.StockLedgerConversionFactor * StockLedgerMove.StockLedgerTransactionQuantity;
                            StockLedgerMove.StockLedgerActualQuantity = StockLedgerMove.StockLedgerConversionFactor * StockLedgerMove.StockLedgerTransactionQuantity;
                            // Production rows record no weight or pack quantity.
                            StockLedgerMove.StockLedgerWeight = 0;
                            StockLedgerMove.StockLedgerPackQuantity = 0;
                            StockLedgerArray.Add(StockLedgerMove);
                            // The position row mirrors the output row, with the actual quantity as
                            // the amount.
                            StockPositionMove = new StockPositionDTO();
                            StockPositionMove.OUId = StockLedgerMove.OUId;
                            StockPositionMove.StoreId = StockLedgerMove.StoreId;
                            StockPositionMove.ItemId = StockLedgerMove.ItemId;
                            StockPositionMove.SKUId = StockLedgerMove.SKUId;
                            StockPositionMove.StockPostType = StockLedgerMove.StockLedgerStockPostType;
                            StockPositionMove.StockPositionQuantity = StockLedgerMove.StockLedgerTransactionActualQuantity;
                            StockPositionArray.Add(StockPositionMove);
                        }
                    }

                    // Second block: the input items nested under each detail line are issued from
                    // FromStore.
                    if (p.ProductionDetailArray.Count > 0)
                    {
                        if (StockTag == 1)//Edit
                        {
                            // On edit, the stored copy is fetched and StockLedgerDelete is called
                            // here as well, before reversal rows for the old input items are
                            // queued.
                            string GenericData = GenericBiz.GetGenericId("PRODUCTION", p.Id, LoginDTO, null);
                            TalraVia.DTO.Production.ProductionDTO OldPocoData = new TalraVia.DTO.Production.ProductionDTO();
                            OldPocoData = Common.JsonDeserializerString<ProductionDTO>(GenericData);
                            StockLedgerDelete(OldPocoData, EntityConstant.ObjectProduction, LoginDTO, GenericDal);
                            for (int i = 0; i < OldPocoData.ProductionDetailArray.Count; i++)
                            {
                                // Nested loop: one reversal row for each input item of each old
                                // detail line, against the old FromStoreId.
                                for (int j = 0; j < OldPocoData.ProductionDetailArray[i].ProductionItemsArray.Count; j++)
                                {
                                    StockPositionMove = new StockPositionDTO();
                                    StockPositionMove.OUId = OldPocoData.OUId;
                                    StockPositionMove.StoreId = OldPocoData.FromStoreId;
                                    StockPositionMove.ItemId = OldPocoData.ProductionDetailArray[i].ProductionItemsArray[j].ItemId;
                                    StockPositionMove.SKUId = OldPocoData.ProductionDetailArray[i].ProductionItemsArray[j].SKUId;
                                    if (bizclass.StockPostType == 0) //If Positive Then for editing negative
                                    {
                                        StockPositionMove.StockPostType = 1;
                                    }
                                    else
                                    {
                                        StockPositionMove.StockPostType = 0;
                                    }
                                    // The old good quantity of each input item is the amount
                                    // reversed, in the direction opposite to the class post type.
                                    StockPositionMove.StockPositionQuantity = OldPocoData.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsGoodQuantity;
                                    StockPositionArray.Add(StockPositionMove);
                                }
                            }
                        }
                        // Nested loop: one issue row for each input item of each current detail
                        // line. Example: two detail lines with three items each give six ledger
                        // rows and six position rows.
                        for (int i = 0; i < p.ProductionDetailArray.Count; i++)
                        {
                            for (int j = 0; j < p.ProductionDetailArray[i].ProductionItemsArray.Count; j++)
                            {
                                StockLedgerMove = new StockLedgerDTO();
                                StockLedgerMove.StockLedgerStockLedgerNumber = p.Number;
                                StockLedgerMove.StockLedgerStockLedgerDate = p.Date;
                                StockLedgerMove.StockLedgerReferenceNumber = p.ReferenceNumber;
                                StockLedgerMove.StockLedgerReferenceDate = p.ReferenceDate;
                                StockLedgerMove.OUId = p.OU.Id;
                                StockLedgerMove.BizTransactionTypeId = p.BIZTransactionType.Id;
                                StockLedgerMove.ObjectTypeId = EntityConstant.ObjectProduction;
                                StockLedgerMove.StockLedgerObjectId = p.Id;
                                StockLedgerMove.StockLedgerLocationType = 0;
                                StockLedgerMove.PartyBranchId = -1;  //This is initialized defaultly
                                // Inputs are taken from FromStore and share the document's work
                                // center with the output rows.
                                StockLedgerMove.StoreId = p.FromStore.Id;
                                StockLedgerMove.WorkCenterId = p.WorkCenter.Id;
                                StockLedgerMove.ItemId = p.ProductionDetailArray[i].ProductionItemsArray[j].Item.Id;
                                StockLedgerMove.SKUId = p.ProductionDetailArray[i].ProductionItemsArray[j].SKU.Id;
                                // Input rows always use post type 1, so within one document they
                                // run opposite to the output rows, which use 0.
                                StockLedgerMove.StockLedgerStockPostType = 1;
                                // GoodQuantity is both the transaction and the transaction actual
                                // quantity, so ledger and position move by the same amount.
                                StockLedgerMove.StockLedgerTransactionQuantity = p.ProductionDetailArray[i].ProductionItemsArray[j].GoodQuantity;
                                StockLedgerMove.StockLedgerTransactionActualQuantity = p.ProductionDetailArray[i].ProductionItemsArray[j].GoodQuantity;
                                // Every input row takes the UOM of the first detail line. The
                                // Count check above ensures that line exists.
                                StockLedgerMove.UOMId = p.ProductionDetailArray[0].UOM.Id;
                                StockLedgerMove.StockLedgerConversionFactor = 1;
                                StockLedgerMove.StockLedgerQuantity = StockLedgerMove.StockLedgerConversionFactor * StockLedgerMove.StockLedgerTransactionQuantity;
                                StockLedgerMove.StockLedgerActualQuantity = StockLedgerMove.StockLedgerConversionFactor * StockLedgerMove.StockLedgerTransactionQuantity;
                                StockLedgerMove.StockLedgerWeight = 0;
                                StockLedgerMove.StockLedgerPackQuantity = 0;
                                StockLedgerArray.Add(StockLedgerMove);
                                // The position row mirrors the input row and moves FromStore by
                                // its good quantity.
                                StockPositionMove = new StockPositionDTO();
                                StockPositionMove.OUId = StockLedgerMove.OUId;
                                StockPositionMove.StoreId = StockLedgerMove.StoreId;
                                StockPositionMove.ItemId = StockLedgerMove.ItemId;
                                StockPositionMove.SKUId = StockLedgerMove.SKUId;
                                StockPositionMove.StockPostType = StockLedgerMove.StockLedgerStockPostType;
                                StockPositionMove.StockPositionQuantity = StockLedgerMove.StockLedgerTransactionActualQuantity;
                                StockPositionArray.Add(StockPositionMove);
                            }
                        }
                    }
                }
                #endregion Production

                #region Store

                // All ledger rows for the document go in one call, with the edit flag and the
                // three posting values. For entities other than MMHead those values are the
                // defaults set at the top.
                StockLedgerDAL.StockLedgerSave(StockLedgerArray, LoginDTO, StockTag, StockPostType, IsStockPosting, issueType, GenericDal);
                // With batch posting, the position list is built but not saved, including any edit
                // reversals it holds. Only the ledger is written.
                if (!IsBatchPost)
                {
                    StockPosition.StockPositionSave(StockPositionArray, LoginDTO, StockTag, GenericDal);
                }
                #endregion
                // Reached only when both saves complete without an exception. The early returns
                // above also report true without saving.
                return true;
            }
            catch (Exception ex)
            {
                // Any failure from conversion, lookups, the NotAcceptableException above or either
                // save is thrown again to the caller.
                throw ex;
            }

            finally
            {
                // The finally block runs on every return path and clears the local helper
                // references.
                Common = null;
                StockLedgerDAL = null;
                GenericBiz = null;
                StockPosition = null;
            }
        }
    }
}
