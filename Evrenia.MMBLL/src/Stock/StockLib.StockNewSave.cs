/*
 * Turns one saved document, given as an untyped DTO and POCO pair, into StockLedgerDTO rows,
 * picking a branch by EntityId. Most branches load the document's BIZTransactionType and
 * BIZTransactionClass through GenericDal and return an empty list for certain StockPostType
 * values. Otherwise they copy numbers, dates, store, item, SKU, quantities and costs into rows.
 * With StockTag 1, several branches first reload the stored record and pass it to
 * StockLedgerDelete. A run that reaches the end serializes the rows, passes them with the typed
 * DTOs to ValidationCheckingOfStockLedger and returns them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.GenericBusinessLayer;
using TalraVia.DTO.Stock;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.JobCard;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.Poco.BIZTransactionClass;
using Evrenia.AdminDAL.Poco;
using TalraVia.DTO.Heat;
using TalraVia.DTO.Pack;
using TalraVia.DTO.ProcessingProduction;
using TalraVia.DTO.Production;
using TalraVia.DTO.WarpingProduction;
using TalraVia.DTO.SizingProduction;
using TalraVia.DTO.WeavingProduction;

namespace Evrenia.MMBLL.Stock
{
    using Casting = TalraVia.Poco.Casting;
    using Heat = TalraVia.Poco.Heat;
    using Indent = TalraVia.Poco.Indent;
    using Inspection = TalraVia.Poco.Inspection;
    using Item = TalraVia.Poco.Item;
    using JobCard = TalraVia.Poco.JobCard;
    using MMHead = TalraVia.Poco.MMHead;
    using Packing = TalraVia.Poco.Packing;
    using Pattern = TalraVia.Poco.Pattern;
    using ProcessingProduction = TalraVia.Poco.ProcessingProduction;
    using ProductCost = TalraVia.Poco.ProductCost;
    using Production = TalraVia.Poco.Production;
    using SizingProduction = TalraVia.Poco.SizingProduction;
    using WarpingProduction = TalraVia.Poco.WarpingProduction;
    using WeavingProduction = TalraVia.Poco.WeavingProduction;
    public partial class StockLib: IStockLib
    {
        /// <summary>
        /// DTO and POCO describe the same document in two shapes. Entered values and detail
        /// quantities are mostly read from the DTO, while ids, numbers and child objects come from
        /// the POCO. Many loops count over one and index the other, so their detail arrays must
        /// line up entry for entry. StockTag 1 turns on the reload and StockLedgerDelete steps, and
        /// in the Production branch it is the only value that builds rows at all. TempCost is read
        /// only by the Production branch, which calls FindAll on it and so needs a list there
        /// rather than the null default.
        /// </summary>
        public List<StockLedgerDTO> StockNewSave(object DTO, object POCO, int StockTag, int EntityId,
            FrameworkDAL.DTO.Login.LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, int openstocktag = 0, bool IsBatchPost = false, List<ProductCost> TempCost = null)
        {
            // Both helpers are created fresh per call and set to null in the finally block.
            // CommonFunctionsClass does every object conversion, JSON serialization and
            // deserialization, and named-parameter substitution below. GenericBLL is used only to
            // fetch stored records as JSON strings on the StockTag 1 reload paths.
            ICommonFunctionFrameDAL CommonFunctionsClass = new CommonFunctionFrameDAL();
            IGenericBusinessBLL GenericBLL = new GenericBusinessBLL();
            try
            {
                // This is the single result list. Every early return below hands it back before
                // any row has been added, so those returns yield an empty list and also skip the
                // serialization and the ValidationCheckingOfStockLedger call at the end.
                List<StockLedgerDTO> StockLedgerArray = new List<StockLedgerDTO>();
                // This variable holds the row currently being built. Each row gets its own new
                // instance before its fields are set, so rows already in the list are separate
                // objects from the one being filled.
                StockLedgerDTO StockLedgerDTO = new StockLedgerDTO();
                // Gathers StockPositionDTO rows in the JobCard, Packing and ProcessingProduction
                // branches. With StockTag 1 it first gets one row per detail of the stored record.
                // It then gets one row per new ledger row, copying that row's OU, store, item,
                // SKU, post type and transaction actual quantity.
                List<StockPositionDTO> StockPositionDTOArray = new List<StockPositionDTO>();
                StockPositionDTO StockPositionDTO = new StockPositionDTO();
                // These are defaults that the MMHead branch overwrites from the loaded type and
                // class. IssueType keeps 2 in every other branch. In the MMHead branch it feeds
                // the WIP-row check near the end of the detail loop, where a value of 2 suppresses
                // that extra row.
                int IsWipPosting = 1;
                int TransactionClassStockPostType = 2;
                int IssueType = 2;
                // Each typed DTO starts as an empty instance, and only the one matching EntityId
                // is replaced by the converted input. All of them except InspectionDTO are passed
                // to ValidationCheckingOfStockLedger at the end, whichever branch ran, so the
                // others arrive there as empty objects.
                JobCardDTO JobCardDTO = new JobCardDTO();
                MMHeadDTO MMHeadDTO = new MMHeadDTO();
                PackingDTO PackingDTO = new PackingDTO();
                ProcessingProductionDTO ProcessingProductionDTO = new ProcessingProductionDTO();
                ProductionDTO ProductionDTO = new ProductionDTO();
                HeatDTO HeatDTO = new HeatDTO();
                WarpingProductionDTO WarpingProductionDTO = new WarpingProductionDTO();
                SizingProductionDTO SizingProductionDTO = new SizingProductionDTO();
                WeavingProductionDTO WeavingProductionDTO = new WeavingProductionDTO();
                TalraVia.DTO.Inspection.InspectionDTO InspectionDTO = new TalraVia.DTO.Inspection.InspectionDTO();
                string DataDetailRecord;


                // In the job card branch, rows are built only for job cards whose transaction
                // class is ProcessingJobCard and whose POCO has detail lines. Anything else falls
                // through to the end with an empty list, which still goes through serialization
                // and validation. Unlike most other branches it loads no transaction type or
                // class, so no StockPostType value can stop it.
                if (EntityId == EntityConstant.ObjectJobCard)
                {
                    // The DTO and the POCO are converted separately. The DTO supplies dates,
                    // references, OU, store, work center and detail quantities. The POCO supplies
                    // the job card number, its id and the detail count that drives the row loop.
                    JobCardDTO = CommonFunctionsClass.ConvertObjecttoAny<JobCardDTO>(DTO);
                    JobCard JobCard = new JobCard();
                    JobCard = CommonFunctionsClass.ConvertObjecttoAny<JobCard>(POCO);

                    // The count comes from the POCO, but the row loop reads item, SKU, quantity,
                    // UOM and weight from the DTO's JobCardDetailArray at the same index. The DTO
                    // therefore needs at least as many detail lines as the POCO, in the same
                    // order.
                    if (JobCard.JobCardDetailArray.Count > 0)
                    {
                        if (JobCardDTO.BizTransactionTypeBIZTransactionTypeClassId == BizTransactionClassConstant.ProcessingJobCard)
                        {
                            if (StockTag == 1)
                            {
                                // On the edit path, the stored job card is fetched as JSON by its
                                // JobCardId, deserialized and handed to StockLedgerDelete with
                                // -1899996464 as the second argument. Its details then become
                                // position rows with StockPostType 0 and their stored total
                                // quantity. These rows are recorded before any row for the new
                                // version is built, so the stored lines come first in the position
                                // list.
                                string JobCardEdit = GenericBLL.GetGenericId("JOBCARD", JobCardDTO.JobCardId, LoginDTO);
                                var JobCardRecord = new JobCardDTO();
                                JobCardRecord = CommonFunctionsClass.JsonDeserializerString<JobCardDTO>(JobCardEdit);
                                StockLedgerDelete(JobCardRecord, -1899996464, LoginDTO, GenericDal);
                                for (int i = 0; i < JobCardRecord.JobCardDetailArray.Count; i++)
                                {
                                    StockPositionDTO = new StockPositionDTO();
                                    StockPositionDTO.OUId = JobCardRecord.OUId;
                                    StockPositionDTO.StoreId = JobCardRecord.StoreId;
                                    StockPositionDTO.ItemId = JobCardRecord.JobCardDetailArray[i].ItemId;
                                    StockPositionDTO.SKUId = JobCardRecord.JobCardDetailArray[i].SKUId;
                                    StockPositionDTO.StockPostType = 0;
                                    StockPositionDTO.StockPositionQuantity = JobCardRecord.JobCardDetailArray[i].JobCardDetailTotalQuantity;
                                    StockPositionDTOArray.Add(StockPositionDTO);
                                }
                            }

                            // The loop builds one input row per detail line. The ledger number and
                            // object id come from the POCO; the dates, references, OU, transaction
                            // type, store and work center come from the DTO header. The conversion
                            // factor is fixed at 1, so StockLedgerQuantity equals the transaction
                            // quantity. A detail total of 25 gives 1.0 × 25 = 25, and both
                            // transaction quantity fields hold the same 25.
                            for (int i = 0; i < JobCard.JobCardDetailArray.Count; i++)
                            {
                                //Item Array
                                StockLedgerDTO = new StockLedgerDTO();
                                StockLedgerDTO.StockLedgerStockLedgerNumber = JobCard.JobCardNumber;
                                StockLedgerDTO.StockLedgerStockLedgerDate = JobCardDTO.JobCardJobCardDate;
                                StockLedgerDTO.StockLedgerReferenceNumber = JobCardDTO.JobCardReferenceNumber;
                                StockLedgerDTO.StockLedgerReferenceDate = JobCardDTO.JobCardReferenceDate;
                                StockLedgerDTO.OUId = JobCardDTO.OUId;
                                StockLedgerDTO.BizTransactionTypeId = JobCardDTO.BizTransactionTypeId;
                                StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectJobCard;
                                StockLedgerDTO.StockLedgerObjectId = JobCard.Id;
                                StockLedgerDTO.StockLedgerLocationType = 0;
                                StockLedgerDTO.StoreId = JobCardDTO.StoreId;
                                StockLedgerDTO.WorkCenterId = JobCardDTO.WorkCenterId;
                                StockLedgerDTO.PartyBranchId = -1;
                                StockLedgerDTO.ItemId = JobCardDTO.JobCardDetailArray[i].ItemId;
                                StockLedgerDTO.SKUId = JobCardDTO.JobCardDetailArray[i].SKUId;
                                StockLedgerDTO.StockLedgerStockPostType = 1; // output type is 0 and input type is 1
                                StockLedgerDTO.StockLedgerTransactionQuantity = JobCardDTO.JobCardDetailArray[i].JobCardDetailTotalQuantity;
                                StockLedgerDTO.StockLedgerTransactionActualQuantity = JobCardDTO.JobCardDetailArray[i].JobCardDetailTotalQuantity;
                                StockLedgerDTO.UOMId = JobCardDTO.JobCardDetailArray[i].UOMId;
                                StockLedgerDTO.StockLedgerConversionFactor = 1.0000;
                                StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                                // Weight comes from the detail's total weight. No rate, cost,
                                // currency or good quantity is set on job card rows, so those
                                // fields keep whatever StockLedgerDTO starts with.
                                StockLedgerDTO.StockLedgerWeight = JobCardDTO.JobCardDetailArray[i].JobCardDetailTotalWeight;
                                StockLedgerArray.Add(StockLedgerDTO);

                                // Each ledger row gets a matching position row that copies its OU,
                                // store, item, SKU, post type 1 and transaction actual quantity.
                                // On an edit, the position list therefore holds the stored details
                                // at type 0 followed by the new details at type 1.
                                StockPositionDTO = new StockPositionDTO();
                                StockPositionDTO.OUId = StockLedgerDTO.OUId;
                                StockPositionDTO.StoreId = StockLedgerDTO.StoreId;
                                StockPositionDTO.ItemId = StockLedgerDTO.ItemId;
                                StockPositionDTO.SKUId = StockLedgerDTO.SKUId;
                                StockPositionDTO.StockPostType = StockLedgerDTO.StockLedgerStockPostType;
                                StockPositionDTO.StockPositionQuantity = StockLedgerDTO.StockLedgerTransactionActualQuantity;
                                StockPositionDTOArray.Add(StockPositionDTO);
                            }
                        }

                    }

                }
                else if (EntityId == EntityConstant.ObjectMMHead)
                {
                    // In the MMHead branch, posting is driven by the transaction type held in
                    // BizTransaction1 and by its class. The class StockPostType chooses between
                    // the transfer path (3 or 4) and the ordinary path. The type's IsMovementType
                    // decides whether rows are added as built or filtered by each line's
                    // MMDetailStockPostType. A second WIP row may follow each line's main row.
                    MMHeadDTO = CommonFunctionsClass.ConvertObjecttoAny<MMHeadDTO>(DTO);
                    MMHead MMHead = new MMHead();
                    // As in the other branches, the DTO carries the entered values and the POCO
                    // supplies ids. From the POCO come the header number and id, each line's id,
                    // the allocation, the item id used for the item lookup, and the line's store
                    // when IsMultipleStores is not 1.
                    MMHead = CommonFunctionsClass.ConvertObjecttoAny<MMHead>(POCO);
                    var TotalItemCost = 0.0;
                    // When the DTO has no detail lines, the branch builds nothing, and the empty
                    // list still goes through serialization and validation.
                    if (MMHeadDTO.MMDetailArray.Count > 0)
                    {
                        AdminDAL.Poco.BIZTransactionType BizTransaction1 = new AdminDAL.Poco.BIZTransactionType();
                        // IssueType is copied here so the WIP check near the end of the detail
                        // loop can use it. A type whose StockPostType is 1 returns the empty list
                        // before its class is even loaded.
                        BizTransaction1 = GenericDal.Get<AdminDAL.Poco.BIZTransactionType>(MMHeadDTO.BizTransactionTypeId, LoginDTO);
                        IssueType = BizTransaction1.IssueType;
                        if (BizTransaction1.StockPostType == 1)
                        {
                            return StockLedgerArray;
                        }
                        else
                        {
                            FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass BIZTransactionClass = new FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass();
                            // The class is loaded by the type's class id, and a class
                            // StockPostType of 2 returns the empty list. The other class fields
                            // read later are InputPostType, OutputPosttype, WastePosttype,
                            // WipPostType, Module and Id.
                            BIZTransactionClass = GenericDal.Get<FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass>(BizTransaction1.BIZTransactionTypeClassId, LoginDTO);
                            IsWipPosting = BIZTransactionClass.IsWipPosting;
                            TransactionClassStockPostType = BIZTransactionClass.StockPostType;
                            if (BIZTransactionClass.StockPostType == 2)
                            {
                                return StockLedgerArray;
                            }

                            // For non-movement types, TotalItemCost sums posted cost times
                            // transaction actual quantity over input-flagged lines, meaning
                            // MMDetailStockPostType 1. For example, lines of cost 10 with quantity
                            // 3 and cost 5 with quantity 4 give 30 + 20 = 50, while a line flagged
                            // 2 adds nothing to the total.
                            if (BizTransaction1.IsMovementType == 0)
                            {
                                for (int k = 0; k < MMHeadDTO.MMDetailArray.Count; k++)
                                {
                                    if (MMHeadDTO.MMDetailArray[k].MMDetailStockPostType == 1)
                                    {
                                        TotalItemCost = TotalItemCost + (MMHeadDTO.MMDetailArray[k].MMDetailItemPostedCost * MMHeadDTO.MMDetailArray[k].MMDetailTransactionActualQuantity); //ItemAmount=ItemQty*CostPerQty
                                    }
                                }
                            }

                            // The edit-path pre-pass runs over the DTO lines before any row is
                            // built. For items whose IsStockPosting is 0, it swaps in the item's
                            // stock UOM. For transfer classes 3 or 4 whose type has
                            // TransferStockPostType 3, it returns the empty list.
                            // MMHeadDAO_Resultant is the same object as MMHeadDTO, so reading
                            // lines through one and writing through the other touches the same
                            // lines.
                            if (StockTag == 1)
                            {
                                string Resultant = "";
                                MMHeadDTO MMHeadDAO_Resultant = new MMHeadDTO();
                                if (openstocktag == 0)
                                {
                                    MMHeadDAO_Resultant = MMHeadDTO;
                                }
                                else
                                {
                                    MMHeadDAO_Resultant = MMHeadDTO;
                                }
                                for (int i = 0; i < MMHeadDAO_Resultant.MMDetailArray.Count; i++)
                                {
                                    Item Item = new Item();
                                    // Each line's item is loaded by id from GenericDal, so its
                                    // IsStockPosting flag and stock UOM come from the stored item,
                                    // not from the DTO.
                                    Item = GenericDal.Get<Item>(MMHeadDAO_Resultant.MMDetailArray[i].ItemId, LoginDTO);
                                    if (Item.IsStockPosting == 0)
                                    {
                                        // When the item has a stock UOM id other than -1, the
                                        // line's TransactionUOMId is replaced by it. Later rows
                                        // copy TransactionUOMId into UOMId, so they then carry the
                                        // item's stock UOM instead of the entered one.
                                        if (Item.StockUOM.Id != -1)
                                        {
                                            MMHeadDTO.MMDetailArray[i].TransactionUOMId = Item.StockUOM.Id;
                                        }


                                        if (BIZTransactionClass.StockPostType != 1)
                                        {
                                            if (BIZTransactionClass.StockPostType == 4 || BIZTransactionClass.StockPostType == 3)
                                            {
                                                if (BizTransaction1.TransferStockPostType == 3)
                                                {
                                                    return StockLedgerArray;
                                                }

                                            }

                                        }
                                    }

                                }
                            }
                            // This is the main loop over the POCO lines. Items are loaded by the
                            // POCO line's Item.Id, while quantities, costs and UOMs are read from
                            // MMHeadDTO.MMDetailArray at the same index, so both arrays must list
                            // the lines in the same order. Lines whose item has an IsStockPosting
                            // value other than 0 produce no row at all, not even the WIP row.
                            for (int i = 0; i < MMHead.MMDetailArray.Count; i++)
                            {
                                Item Item = new Item();
                                Item = GenericDal.Get<Item>(MMHead.MMDetailArray[i].Item.Id, LoginDTO);
                                if (BIZTransactionClass.StockPostType == 2)
                                {
                                    return StockLedgerArray;
                                }
                                if (Item.IsStockPosting == 0)
                                {
                                    if (Item.StockUOM.Id != -1)
                                    {
                                        // This overwrite runs before the row for this line is
                                        // filled. That is why UOMId and TransactionUOMId below
                                        // take the item's stock UOM. Moving it after row building
                                        // would leave the entered UOM on the row.
                                        MMHeadDTO.MMDetailArray[i].TransactionUOMId = Item.StockUOM.Id;
                                    }

                                    // This block handles the transfer classes, and the type's
                                    // TransferStockPostType picks the shape. A value of 3 returns
                                    // the empty list. A value of 2 builds an issue row and a
                                    // receipt row for the line. Any other value builds one row
                                    // whose direction starts from TransferStockPostType itself.
                                    if (BIZTransactionClass.StockPostType == 3 || BIZTransactionClass.StockPostType == 4)
                                    {
                                        if (BizTransaction1.TransferStockPostType == 3)
                                        {
                                            return StockLedgerArray;
                                        }
                                        if (BizTransaction1.TransferStockPostType == 2)
                                        {
                                            for (int z = 0; z < 2; z++) // This is added as stock transfer has 2 records ..one store issue and one store receipt..
                                            {
                                                // Each pass creates its own StockLedgerDTO, so the
                                                // issue row and the receipt row are separate
                                                // objects. The issue row is z = 0, StockPostType 0
                                                // at ToStoreId; the receipt row is z = 1,
                                                // StockPostType 1 at FromStoreId. They share every
                                                // other copied field.
                                                StockLedgerDTO = new StockLedgerDTO();
                                                StockLedgerDTO.StockLedgerStockLedgerNumber = MMHead.Number;
                                                StockLedgerDTO.StockLedgerStockLedgerDate = MMHeadDTO.MMHeadDate;
                                                StockLedgerDTO.StockLedgerReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                                                StockLedgerDTO.StockLedgerReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                                                // Header dates, references, OU and transaction type
                                                // are copied onto both rows from the DTO. The ledger
                                                // number, object id, detail id and allocation come
                                                // from the POCO.
                                                StockLedgerDTO.OUId = MMHeadDTO.OUId;
                                                StockLedgerDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                                StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectMMHead;
                                                StockLedgerDTO.StockLedgerObjectId = MMHead.Id;
                                                StockLedgerDTO.ObjectDetailTypeId = EntityConstant.ObjectMMDetail;
                                                StockLedgerDTO.StockLedgerObjectDetailId = MMHead.MMDetailArray[i].Id;
                                                StockLedgerDTO.AllocationId = MMHead.Allocation.Id;
                                                StockLedgerDTO.StockLedgerLocationType = 0;
                                                StockLedgerDTO.WorkCenterId = -1;
                                                StockLedgerDTO.PartyBranchId = -1;
                                                StockLedgerDTO.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                                StockLedgerDTO.StockLedgerDeliveryType = MMHeadDTO.MMDetailArray[i].MMDetailDeliveryType;
                                                StockLedgerDTO.StockLedgerOldQuantity = MMHeadDTO.MMDetailArray[i].OldQuantity;
                                                StockLedgerDTO.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                                                if (z == 0)//Store Issue
                                                {
                                                    StockLedgerDTO.StockLedgerStockPostType = 0;
                                                    StockLedgerDTO.StoreId = MMHeadDTO.ToStoreId;

                                                    // Only for the class whose Id is -1399999870 is the
                                                    // good quantity split by quality bucket. The DTO
                                                    // good quantity divided by the conversion factor
                                                    // goes to good, rejected, rework or other according
                                                    // to MMHeadToQualityType 0 to 3, and the other three
                                                    // are zeroed. With good 120, conversion 12 and
                                                    // to-quality 1, the issue row gets rejected 10 and
                                                    // the rest 0. A quality type outside 0 to 3 sets
                                                    // none of the four.
                                                    if (BIZTransactionClass.Id == -1399999870)
                                                    {
                                                        if (MMHeadDTO.MMHeadToQualityType == 0) //Good
                                                        {
                                                            StockLedgerDTO.StockLedgerGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                            StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                                                            StockLedgerDTO.StockLedgerReworkQuantity = 0;
                                                            StockLedgerDTO.StockLedgerOtherQuantity = 0;
                                                        }
                                                        if (MMHeadDTO.MMHeadToQualityType == 1) //Rejected
                                                        {
                                                            StockLedgerDTO.StockLedgerRejectedQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                            StockLedgerDTO.StockLedgerGoodQuantity = 0;
                                                            StockLedgerDTO.StockLedgerReworkQuantity = 0;
                                                            StockLedgerDTO.StockLedgerOtherQuantity = 0;
                                                        }
                                                        if (MMHeadDTO.MMHeadToQualityType == 2) //Rework
                                                        {
                                                            StockLedgerDTO.StockLedgerReworkQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                            StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                                                            StockLedgerDTO.StockLedgerGoodQuantity = 0;
                                                            StockLedgerDTO.StockLedgerOtherQuantity = 0;
                                                        }
                                                        if (MMHeadDTO.MMHeadToQualityType == 3) //Others
                                                        {
                                                            StockLedgerDTO.StockLedgerOtherQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                            StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                                                            StockLedgerDTO.StockLedgerGoodQuantity = 0;
                                                            StockLedgerDTO.StockLedgerReworkQuantity = 0;
                                                        }
                                                    }
                                                }
                                                else // Store Receipt
                                                {
                                                    StockLedgerDTO.StockLedgerStockPostType = 1;
                                                    StockLedgerDTO.StoreId = MMHeadDTO.FromStoreId;

                                                    // The receipt row repeats the split using
                                                    // MMHeadFromQualityType, so the two rows of one line
                                                    // can book the same divided quantity under different
                                                    // buckets. With good 120, conversion 12,
                                                    // from-quality 0 and to-quality 1, the receipt row
                                                    // books good 10 and the issue row books rejected 10.
                                                    if (BIZTransactionClass.Id == -1399999870)
                                                    {
                                                        if (MMHeadDTO.MMHeadFromQualityType == 0) //Good
                                                        {
                                                            StockLedgerDTO.StockLedgerGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                            StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                                                            StockLedgerDTO.StockLedgerReworkQuantity = 0;
                                                            StockLedgerDTO.StockLedgerOtherQuantity = 0;
                                                        }
                                                        if (MMHeadDTO.MMHeadFromQualityType == 1) //Rejected
                                                        {
                                                            StockLedgerDTO.StockLedgerRejectedQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                            StockLedgerDTO.StockLedgerGoodQuantity = 0;
                                                            StockLedgerDTO.StockLedgerReworkQuantity = 0;
                                                            StockLedgerDTO.StockLedgerOtherQuantity = 0;
                                                        }
                                                        if (MMHeadDTO.MMHeadFromQualityType == 2) //Rework
                                                        {
                                                            StockLedgerDTO.StockLedgerReworkQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                            StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                                                            StockLedgerDTO.StockLedgerGoodQuantity = 0;
                                                            StockLedgerDTO.StockLedgerOtherQuantity = 0;
                                                        }
                                                        if (MMHeadDTO.MMHeadFromQualityType == 3) //Others
                                                        {
                                                            StockLedgerDTO.StockLedgerOtherQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                            StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                                                            StockLedgerDTO.StockLedgerGoodQuantity = 0;
                                                            StockLedgerDTO.StockLedgerReworkQuantity = 0;
                                                        }
                                                    }
                                                }
                                                // Actual quantity is divided by the conversion
                                                // factor, while the transaction quantity,
                                                // StockLedgerQuantity and transaction actual
                                                // quantity keep the undivided
                                                // MMDetailTransactionActualQuantity. With actual and
                                                // transaction actual quantity both 24 and conversion
                                                // 12, the row holds actual 2 and quantity 24.
                                                StockLedgerDTO.StockLedgerActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailActualQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                StockLedgerDTO.StockLedgerTransactionQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                                                StockLedgerDTO.UOMId = MMHeadDTO.MMDetailArray[i].TransactionUOMId;
                                                // StockLedgerConversionFactor records the line's
                                                // conversion, but StockLedgerQuantity is not
                                                // multiplied by it. The quantity is simply the
                                                // transaction quantity.
                                                StockLedgerDTO.StockLedgerConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerTransactionQuantity;
                                                StockLedgerDTO.StockLedgerTransactionActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                                                
                                                // For every other class, the good quantity is the
                                                // DTO good quantity divided by the conversion
                                                // factor, with no split into buckets. Rejected,
                                                // rework and other are left unset on these two rows.
                                                if (BIZTransactionClass.Id != -1399999870)
                                                {
                                                    StockLedgerDTO.StockLedgerGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                }
                                                StockLedgerDTO.StockLedgerWeight = 0.0000;
                                                // Rate, currency, rate UOM and rate conversion are
                                                // copied from the line unchanged, with no conversion
                                                // between currencies or units.
                                                StockLedgerDTO.StockLedgerRate = MMHeadDTO.MMDetailArray[i].MMDetailRate;
                                                StockLedgerDTO.CurrencyId = MMHeadDTO.MMDetailArray[i].TransactionCurrencyId;
                                                StockLedgerDTO.RatePerUOMId = MMHeadDTO.MMDetailArray[i].TransactionRateUOMId;
                                                
                                                
                                                StockLedgerDTO.StockLedgerRateConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailRateConversion;
                                                // Posted cost and material cost both take the line's
                                                // item posted cost, and the net cost goes into
                                                // StockLedgerCost. StockLedgerPostedValue is
                                                // assigned twice, and the later assignment is the
                                                // one that stays: posted cost times good quantity.
                                                // Cost 4.5 with good quantity 10 gives 45.
                                                StockLedgerDTO.StockLedgerPostedCost = MMHeadDTO.MMDetailArray[i].MMDetailItemPostedCost;
                                                StockLedgerDTO.StockLedgerMaterialCost = StockLedgerDTO.StockLedgerPostedCost;
                                                StockLedgerDTO.StockLedgerPostedValue = MMHeadDTO.MMDetailArray[i].MMDetailItemPostedCost;
                                                StockLedgerDTO.StockLedgerCost = MMHeadDTO.MMDetailArray[i].MMDetailItemNetCost;
                                                StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;
                                                // PackId, and the line's MMDetailStockPostType
                                                // stored as StockLedgerItemType, are carried on both
                                                // rows.
                                                StockLedgerDTO.PackId = MMHeadDTO.MMDetailArray[i].PackId;
                                                StockLedgerDTO.StockLedgerItemType = MMHeadDTO.MMDetailArray[i].MMDetailStockPostType;
                                                // Movement types add both rows as built. For other
                                                // types, a row is added only when the class
                                                // StockPostType and the line's MMDetailStockPostType
                                                // form one of the two pairs tested, 0 with 2 or 1
                                                // with 1. Any other pair drops the row.
                                                if (BizTransaction1.IsMovementType == 1)
                                                {
                                                    StockLedgerArray.Add(StockLedgerDTO);
                                                }
                                                else
                                                {
                                                    if ((BIZTransactionClass.StockPostType == 0 && MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2) || (BIZTransactionClass.StockPostType == 1 && MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1))
                                                    {
                                                        StockLedgerArray.Add(StockLedgerDTO);
                                                    }
                                                }

                                            }
                                        }
                                        else
                                        {
                                            // This is the single-row transfer path, used when
                                            // TransferStockPostType is neither 2 nor 3. PreviousId
                                            // and PreviousTypeId carry the line's alloted header
                                            // object and type ids. When IsMultipleStores is 1 the
                                            // header StoreId is used; otherwise the store comes
                                            // from the POCO line.
                                            StockLedgerDTO = new StockLedgerDTO();
                                            StockLedgerDTO.StockLedgerStockLedgerNumber = MMHead.Number;
                                            StockLedgerDTO.StockLedgerStockLedgerDate = MMHeadDTO.MMHeadDate;
                                            StockLedgerDTO.StockLedgerReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                                            StockLedgerDTO.StockLedgerReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                                            StockLedgerDTO.OUId = MMHeadDTO.OUId;
                                            StockLedgerDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                            StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectMMHead;
                                            StockLedgerDTO.StockLedgerObjectId = MMHead.Id;
                                            StockLedgerDTO.ObjectDetailTypeId = EntityConstant.ObjectMMDetail;
                                            StockLedgerDTO.StockLedgerObjectDetailId = MMHead.MMDetailArray[i].Id;
                                            StockLedgerDTO.StockLedgerDeliveryType = MMHeadDTO.MMDetailArray[i].MMDetailDeliveryType;
                                            StockLedgerDTO.PreviousId = MMHeadDTO.MMDetailArray[i].AllotedHeaderObjectId; 
                                            StockLedgerDTO.PreviousTypeId = MMHeadDTO.MMDetailArray[i].AllotedHeaderTypeId;
                                            StockLedgerDTO.AllocationId = MMHead.Allocation.Id;
                                            StockLedgerDTO.StockLedgerLocationType = 0;
                                            if (BizTransaction1.IsMultipleStores == 1)
                                            {
                                                StockLedgerDTO.StoreId = MMHeadDTO.StoreId;
                                            }
                                            else
                                            {
                                                StockLedgerDTO.StoreId = MMHead.MMDetailArray[i].Store.Id;
                                            }
                                            StockLedgerDTO.WorkCenterId = -1;
                                            StockLedgerDTO.PartyBranchId = -1;
                                            StockLedgerDTO.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                            StockLedgerDTO.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                                            StockLedgerDTO.StockLedgerStockPostType = BizTransaction1.TransferStockPostType;
                                            // Only when the type's class id is -1799999913 does
                                            // TransferStockPostType 0 book the row as
                                            // StockPostType 0 at ToStoreId, and 1 book it as 1 at
                                            // FromStoreId. This overrides the store chosen above;
                                            // other classes keep that store and the raw
                                            // TransferStockPostType.
                                            if (BizTransaction1.TransferStockPostType == 0 && BizTransaction1.BIZTransactionTypeClassId == -1799999913)
                                            {
                                                StockLedgerDTO.StockLedgerStockPostType = 0;
                                                StockLedgerDTO.StoreId = MMHeadDTO.ToStoreId;
                                            }

                                            else if(BizTransaction1.TransferStockPostType == 1 && BizTransaction1.BIZTransactionTypeClassId == -1799999913)
                                            {
                                                StockLedgerDTO.StockLedgerStockPostType = 1;
                                                StockLedgerDTO.StoreId = MMHeadDTO.FromStoreId;
                                            }
                                            // The quantity fields follow the same rule as on the
                                            // two-row path. Transaction quantity, quantity and
                                            // transaction actual quantity all hold the undivided
                                            // MMDetailTransactionActualQuantity.
                                            StockLedgerDTO.StockLedgerTransactionQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                                            StockLedgerDTO.UOMId = MMHeadDTO.MMDetailArray[i].TransactionUOMId;
                                            StockLedgerDTO.StockLedgerConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                            StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerTransactionQuantity;
                                            StockLedgerDTO.StockLedgerTransactionActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;  
                                            // Only the good quantity is divided by the conversion
                                            // factor here; actual, rejected, rework and other
                                            // quantities are not set on this row. Good 30 with
                                            // conversion 3 gives 10, and the posted value set
                                            // below becomes posted cost times that 10.
                                            StockLedgerDTO.StockLedgerGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                            StockLedgerDTO.StockLedgerOldQuantity = MMHeadDTO.MMDetailArray[i].OldQuantity;
                                            StockLedgerDTO.StockLedgerWeight = 0.0000;
                                            StockLedgerDTO.StockLedgerRate = MMHeadDTO.MMDetailArray[i].MMDetailRate;
                                            StockLedgerDTO.CurrencyId = MMHeadDTO.MMDetailArray[i].TransactionCurrencyId;
                                            StockLedgerDTO.RatePerUOMId = MMHeadDTO.MMDetailArray[i].TransactionRateUOMId;
                                            StockLedgerDTO.StockLedgerRateConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailRateConversion;
                                            StockLedgerDTO.StockLedgerPostedCost = MMHeadDTO.MMDetailArray[i].MMDetailItemPostedCost;
                                            StockLedgerDTO.StockLedgerMaterialCost = StockLedgerDTO.StockLedgerPostedCost;
                                            StockLedgerDTO.StockLedgerCost = MMHeadDTO.MMDetailArray[i].MMDetailItemNetCost;
                                            StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;
                                            StockLedgerDTO.PackId = MMHeadDTO.MMDetailArray[i].PackId;
                                            if (BizTransaction1.IsMovementType == 1)
                                            {
                                                StockLedgerArray.Add(StockLedgerDTO);
                                            }
                                            else
                                            {
                                                // Non-movement types filter the row and redirect it
                                                // by the line's flag. An input line (1) takes the
                                                // class InputPostType and an output line (2) takes
                                                // OutputPosttype, each only when that value is 0 or
                                                // 1. Because the tests on one flag exclude each
                                                // other, a line adds at most one row here, and a
                                                // line with any other flag, such as 3, adds none on
                                                // this path.
                                                if (BIZTransactionClass.InputPostType == 0)
                                                {
                                                    if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1)
                                                    {
                                                        StockLedgerDTO.StockLedgerStockPostType = 0;
                                                        StockLedgerArray.Add(StockLedgerDTO);
                                                    }
                                                }
                                                if (BIZTransactionClass.InputPostType == 1)
                                                {
                                                    if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1)
                                                    {
                                                        StockLedgerDTO.StockLedgerStockPostType = 1;
                                                        StockLedgerArray.Add(StockLedgerDTO);
                                                    }
                                                }
                                                if (BIZTransactionClass.OutputPosttype == 0)
                                                {
                                                    if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2)
                                                    {
                                                        StockLedgerDTO.StockLedgerStockPostType = 0;
                                                        StockLedgerArray.Add(StockLedgerDTO);
                                                    }
                                                }
                                                if (BIZTransactionClass.OutputPosttype == 1)
                                                {
                                                    if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2)
                                                    {
                                                        StockLedgerDTO.StockLedgerStockPostType = 1;
                                                        StockLedgerArray.Add(StockLedgerDTO);
                                                    }
                                                }

                                            }
                                        }
                                    }
                                    else
                                    {
                                        // This is the ordinary path for classes other than 3 and
                                        // 4. It also copies the line's rejected, rework and other
                                        // quantities and TransactionUOMId, and records the line's
                                        // MMDetailStockPostType as StockLedgerItemType.
                                        StockLedgerDTO = new StockLedgerDTO();
                                        StockLedgerDTO.StockLedgerStockLedgerNumber = MMHead.Number;
                                        StockLedgerDTO.StockLedgerStockLedgerDate = MMHeadDTO.MMHeadDate;
                                        StockLedgerDTO.StockLedgerReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                                        StockLedgerDTO.StockLedgerReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                                        StockLedgerDTO.OUId = MMHeadDTO.OUId;
                                        StockLedgerDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                        StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectMMHead;
                                        StockLedgerDTO.StockLedgerObjectId = MMHead.Id;
                                        StockLedgerDTO.ObjectDetailTypeId = EntityConstant.ObjectMMDetail;
                                        StockLedgerDTO.StockLedgerObjectDetailId = MMHead.MMDetailArray[i].Id;
                                        StockLedgerDTO.StockLedgerDeliveryType = MMHeadDTO.MMDetailArray[i].MMDetailDeliveryType;
                                        StockLedgerDTO.AllocationId = MMHead.Allocation.Id;
                                        StockLedgerDTO.PreviousTypeId = MMHeadDTO.MMDetailArray[i].AllotedHeaderTypeId;
                                        StockLedgerDTO.PreviousId = MMHeadDTO.MMDetailArray[i].AllotedHeaderObjectId;
                                        
                                        StockLedgerDTO.StockLedgerLocationType = 0;
                                        // The store is chosen as on the single-row transfer path:
                                        // the header StoreId when IsMultipleStores is 1, otherwise
                                        // the store on the POCO line.
                                        if (BizTransaction1.IsMultipleStores == 1)
                                        {
                                            StockLedgerDTO.StoreId = MMHeadDTO.StoreId;
                                        }
                                        else
                                        {
                                            StockLedgerDTO.StoreId = MMHead.MMDetailArray[i].Store.Id;
                                        }
                                        StockLedgerDTO.WorkCenterId = -1;
                                        StockLedgerDTO.PartyBranchId = -1;
                                        StockLedgerDTO.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                        StockLedgerDTO.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                                        // The row's direction starts as the class StockPostType.
                                        // Convert.ToByte throws OverflowException for a value
                                        // outside 0 to 255.
                                        StockLedgerDTO.StockLedgerStockPostType = Convert.ToByte(BIZTransactionClass.StockPostType);
                                        StockLedgerDTO.StockLedgerTransactionQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                                        StockLedgerDTO.StockLedgerActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailActualQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                        StockLedgerDTO.StockLedgerTransactionActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                                        // Only the good and actual quantities are divided by the
                                        // conversion factor; rejected, rework and other are copied
                                        // as entered. With good 24, rejected 3 and conversion 12,
                                        // the row holds good 2 and rejected 3, and the posted
                                        // value is posted cost times 2.
                                        StockLedgerDTO.StockLedgerGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                        StockLedgerDTO.StockLedgerRejectedQuantity = MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity;
                                        StockLedgerDTO.StockLedgerReworkQuantity = MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity;
                                        StockLedgerDTO.StockLedgerOtherQuantity = MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity;
                                        StockLedgerDTO.UOMId = MMHeadDTO.MMDetailArray[i].TransactionUOMId;
                                        StockLedgerDTO.TransactionUOMId = MMHeadDTO.MMDetailArray[i].TransactionUOMId;
                                        StockLedgerDTO.StockLedgerConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                        StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerTransactionQuantity;
                                        StockLedgerDTO.StockLedgerOldQuantity = MMHeadDTO.MMDetailArray[i].OldQuantity;
                                        StockLedgerDTO.StockLedgerWeight = 0.0000;
                                        StockLedgerDTO.StockLedgerRate = MMHeadDTO.MMDetailArray[i].MMDetailRate;
                                        StockLedgerDTO.CurrencyId = MMHeadDTO.MMDetailArray[i].TransactionCurrencyId;
                                        StockLedgerDTO.RatePerUOMId = MMHeadDTO.MMDetailArray[i].TransactionRateUOMId;
                                        StockLedgerDTO.StockLedgerRateConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailRateConversion;
                                        StockLedgerDTO.StockLedgerPostedCost = MMHeadDTO.MMDetailArray[i].MMDetailItemPostedCost;
                                        StockLedgerDTO.StockLedgerMaterialCost = StockLedgerDTO.StockLedgerPostedCost;
                                        StockLedgerDTO.StockLedgerCost = MMHeadDTO.MMDetailArray[i].MMDetailItemNetCost;
                                        StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;
                                        StockLedgerDTO.PackId = MMHeadDTO.MMDetailArray[i].PackId;
                                        StockLedgerDTO.StockLedgerItemType = MMHeadDTO.MMDetailArray[i].MMDetailStockPostType;
                                        // Classes whose module id is -1399999998 book this row
                                        // with location type 1 instead of 0.
                                        if (BIZTransactionClass.Module.Id == -1399999998)
                                        {
                                            StockLedgerDTO.StockLedgerLocationType = 1;
                                        }
                                        // Movement types add the row as built, with the class
                                        // direction. For other types the line's flag picks the
                                        // direction as on the transfer path, plus a third pair for
                                        // waste lines (flag 3) using WastePosttype. Here too, at
                                        // most one of the six tests can add the row for a given
                                        // line.
                                        if (BizTransaction1.IsMovementType == 1)
                                        {
                                            StockLedgerArray.Add(StockLedgerDTO);
                                  
                                        }
                                        else
                                        {
                                            if (BIZTransactionClass.InputPostType == 0)
                                            {
                                                if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1)
                                                {
                                                    StockLedgerDTO.StockLedgerStockPostType = 0;
                                                    StockLedgerArray.Add(StockLedgerDTO);
                                                }
                                            }
                                            if (BIZTransactionClass.InputPostType == 1)
                                            {
                                                if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1)
                                                {
                                                    StockLedgerDTO.StockLedgerStockPostType = 1;
                                                    StockLedgerArray.Add(StockLedgerDTO);
                                                }
                                            }
                                            if (BIZTransactionClass.OutputPosttype == 0)
                                            {
                                                if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2)
                                                {
                                                    StockLedgerDTO.StockLedgerStockPostType = 0;
                                                    StockLedgerArray.Add(StockLedgerDTO);
                                                }
                                            }
                                            if (BIZTransactionClass.OutputPosttype == 1)
                                            {
                                                if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2)
                                                {
                                                    StockLedgerDTO.StockLedgerStockPostType = 1;
                                                    StockLedgerArray.Add(StockLedgerDTO);
                                                }
                                            }
                                            if (BIZTransactionClass.WastePosttype == 0)
                                            {
                                                if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 3)
                                                {
                                                    StockLedgerDTO.StockLedgerStockPostType = 0;
                                                    StockLedgerArray.Add(StockLedgerDTO);
                                                }
                                            }
                                            if (BIZTransactionClass.WastePosttype == 1)
                                            {
                                                if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 3)
                                                {
                                                    StockLedgerDTO.StockLedgerStockPostType = 1;
                                                    StockLedgerArray.Add(StockLedgerDTO);
                                                }
                                            }

                                        }

                                    }
                                    // For non-movement types, a second WIP row is built only when
                                    // the class WipPostType is not 2 and the type's IssueType is
                                    // not 2. It is a new object with location type 1 and the store
                                    // chosen by IsMultipleStores as before. Its quantity and cost
                                    // fields use the ordinary path's formulas, including the
                                    // division of good and actual quantity by the conversion
                                    // factor.
                                    if (BizTransaction1.IsMovementType == 0)
                                    {
                                        if (BIZTransactionClass.WipPostType != 2&& IssueType!=2)
                                        {
                                            StockLedgerDTO = new StockLedgerDTO();
                                            StockLedgerDTO.StockLedgerStockLedgerNumber = MMHead.Number;
                                            StockLedgerDTO.StockLedgerStockLedgerDate = MMHeadDTO.MMHeadDate;
                                            StockLedgerDTO.StockLedgerReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                                            StockLedgerDTO.StockLedgerReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                                            StockLedgerDTO.OUId = MMHeadDTO.OUId;
                                            StockLedgerDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                            StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectMMHead;
                                            StockLedgerDTO.StockLedgerObjectId = MMHead.Id;
                                            StockLedgerDTO.ObjectDetailTypeId = EntityConstant.ObjectMMDetail;
                                            StockLedgerDTO.StockLedgerObjectDetailId = MMHead.MMDetailArray[i].Id;
                                            StockLedgerDTO.StockLedgerDeliveryType = MMHeadDTO.MMDetailArray[i].MMDetailDeliveryType;
                                            StockLedgerDTO.AllocationId = MMHead.Allocation.Id;

                                            // Location type 1 separates this row from the line's
                                            // main row, which was built with 0 unless the module
                                            // test set 1. The two rows share item, SKU, store and
                                            // quantities.
                                            StockLedgerDTO.StockLedgerLocationType = 1;
                                            if (BizTransaction1.IsMultipleStores == 1)
                                            {
                                                StockLedgerDTO.StoreId = MMHeadDTO.StoreId;
                                            }
                                            else
                                            {
                                                StockLedgerDTO.StoreId = MMHead.MMDetailArray[i].Store.Id;
                                            }
                                            StockLedgerDTO.WorkCenterId = -1;
                                            StockLedgerDTO.PartyBranchId = -1;
                                            StockLedgerDTO.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                            StockLedgerDTO.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                                            // WipPostType 0 gives direction 2, and any other value
                                            // reaching here gives 3, since a WipPostType of 2
                                            // never gets this far.
                                            if (BIZTransactionClass.WipPostType == 0)
                                            {
                                                StockLedgerDTO.StockLedgerStockPostType = 2;
                                            }
                                            else
                                            {
                                                StockLedgerDTO.StockLedgerStockPostType = 3;
                                            }
                                            StockLedgerDTO.StockLedgerTransactionQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                                            StockLedgerDTO.StockLedgerActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailActualQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                            StockLedgerDTO.StockLedgerTransactionActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                                            StockLedgerDTO.StockLedgerGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                            StockLedgerDTO.StockLedgerRejectedQuantity = MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity;
                                            StockLedgerDTO.StockLedgerReworkQuantity = MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity;
                                            StockLedgerDTO.StockLedgerOtherQuantity = MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity;
                                            StockLedgerDTO.UOMId = MMHeadDTO.MMDetailArray[i].TransactionUOMId;
                                            StockLedgerDTO.TransactionUOMId = MMHeadDTO.MMDetailArray[i].TransactionUOMId;
                                            StockLedgerDTO.StockLedgerConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                            StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerTransactionQuantity;
                                            StockLedgerDTO.StockLedgerOldQuantity = MMHeadDTO.MMDetailArray[i].OldQuantity;
                                            StockLedgerDTO.StockLedgerWeight = 0.0000;
                                            StockLedgerDTO.StockLedgerRate = MMHeadDTO.MMDetailArray[i].MMDetailRate;
                                            StockLedgerDTO.CurrencyId = MMHeadDTO.MMDetailArray[i].TransactionCurrencyId;
                                            StockLedgerDTO.RatePerUOMId = MMHeadDTO.MMDetailArray[i].TransactionRateUOMId;
                                            StockLedgerDTO.StockLedgerRateConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailRateConversion;
                                            StockLedgerDTO.StockLedgerPostedCost = MMHeadDTO.MMDetailArray[i].MMDetailItemPostedCost;
                                            StockLedgerDTO.StockLedgerMaterialCost = StockLedgerDTO.StockLedgerPostedCost;
                                            StockLedgerDTO.StockLedgerCost = MMHeadDTO.MMDetailArray[i].MMDetailItemNetCost;
                                            StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;
                                            StockLedgerDTO.PackId = MMHeadDTO.MMDetailArray[i].PackId;
                                            StockLedgerDTO.StockLedgerItemType = MMHeadDTO.MMDetailArray[i].MMDetailStockPostType;
                                            if (BizTransaction1.IsMovementType == 1)
                                            {
                                                StockLedgerArray.Add(StockLedgerDTO);

                                            }
                                            else
                                            {
                                                // An input-flagged detail (1) adds the extra row when
                                                // InputPostType is 1, and an output-flagged detail (2)
                                                // adds it when OutputPosttype is 0.
                                                if (BIZTransactionClass.InputPostType == 1)
                                                {
                                                    if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1)
                                                    {

                                                        StockLedgerArray.Add(StockLedgerDTO);
                                                    }
                                                }
                                                if (BIZTransactionClass.OutputPosttype == 0)
                                                {
                                                    if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2)
                                                    {

                                                        StockLedgerArray.Add(StockLedgerDTO);
                                                    }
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
                    // In the packing branch, the type is loaded by the DTO's BizTransactionTypeId
                    // and the packed item by the DTO's ItemId. A type StockPostType of 1 and a
                    // class StockPostType of 2 return the empty list. Class values 0 and 1 go on,
                    // and any other value throws NotAcceptableException with message UNIB0137.
                    PackingDTO = CommonFunctionsClass.ConvertObjecttoAny<PackingDTO>(DTO);
                    Packing Packing = new Packing();
                    Packing = CommonFunctionsClass.ConvertObjecttoAny<Packing>(POCO);
                    AdminDAL.Poco.BIZTransactionType BizTransaction = GenericDal.Get<AdminDAL.Poco.BIZTransactionType>(PackingDTO.BizTransactionTypeId, LoginDTO);

                    TalraVia.Poco.Item Item = GenericDal.Get<TalraVia.Poco.Item>(PackingDTO.ItemId, LoginDTO);

                    if (BizTransaction.StockPostType == 1)
                    {
                        return StockLedgerArray;
                    }
                    FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass BIZTransactionClass = GenericDal.Get
                        <FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass>(BizTransaction.BIZTransactionTypeClassId, LoginDTO);
                    // The empty first arm lets class values 0 and 1 continue; these are the only
                    // two values that reach the row building.
                    if (BIZTransactionClass.StockPostType == 0 || BIZTransactionClass.StockPostType == 1)
                    {
                    }
                    else if (BIZTransactionClass.StockPostType == 2)
                    {
                        return StockLedgerArray;
                    }
                    else
                    {
                        throw new NotAcceptableException(FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0137);
                    }
                    // Only the PackingProduction class builds a row. Other packing classes fall
                    // through to validation with an empty list.
                    if (BizTransaction.BIZTransactionTypeClassId == BizTransactionClassConstant.PackingProduction)
                    {
                        if (StockTag == 1)
                        {
                            // On the edit path, the stored packing is fetched by PackingId and
                            // handed to StockLedgerDelete with ObjectPacking. It is then recorded
                            // as one position row whose post type is the reverse of the class
                            // direction (0 becomes 1, 1 becomes 0), with the stored total net
                            // weight as its quantity.
                            string PackEdit = GenericBLL.GetGenericId("PACKING", PackingDTO.PackingId, LoginDTO);
                            var PackRecord = new PackingDTO();
                            PackRecord = CommonFunctionsClass.JsonDeserializerString<PackingDTO>(PackEdit);
                            StockLedgerDelete(PackRecord, EntityConstant.ObjectPacking, LoginDTO, GenericDal);
                            StockPositionDTO = new StockPositionDTO();
                            StockPositionDTO.OUId = PackRecord.OUId;
                            StockPositionDTO.StoreId = PackRecord.StoreId;
                            StockPositionDTO.ItemId = PackRecord.ItemId;
                            StockPositionDTO.SKUId = PackRecord.SKUId;
                            if (BIZTransactionClass.StockPostType == 0)
                            {
                                StockPositionDTO.StockPostType = 1;
                            }
                            else
                            {
                                StockPositionDTO.StockPostType = 0;
                            }
                            StockPositionDTO.StockPositionQuantity = PackRecord.PackingTotalNetWeight;
                            StockPositionDTOArray.Add(StockPositionDTO);
                        }

                        // One row covers the whole packing. UOM, transaction UOM and rate UOM all
                        // take the item's stock UOM. The quantity fields all carry the total gross
                        // weight, while StockLedgerWeight holds the net weight per pack and
                        // StockLedgerPackQuantity the number of packs. With gross weight 500 the
                        // quantity is 1 × 500 = 500. No rate or cost is set.
                        StockLedgerDTO = new StockLedgerDTO();
                        StockLedgerDTO.StockLedgerStockLedgerNumber = Packing.PackingNumber;
                        StockLedgerDTO.StockLedgerStockLedgerDate = PackingDTO.PackingPackingDate;
                        StockLedgerDTO.StockLedgerReferenceNumber = PackingDTO.PackingReferenceNumber;
                        StockLedgerDTO.StockLedgerReferenceDate = PackingDTO.PackingReferenceDate;
                        StockLedgerDTO.OUId = PackingDTO.OUId;
                        StockLedgerDTO.BizTransactionTypeId = PackingDTO.BizTransactionTypeId;
                        StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectPacking;
                        StockLedgerDTO.StockLedgerObjectId = Packing.Id;
                        StockLedgerDTO.StockLedgerLocationType = 0;
                        StockLedgerDTO.StoreId = PackingDTO.StoreId;
                        StockLedgerDTO.WorkCenterId = -1;
                        StockLedgerDTO.PartyBranchId = -1;
                        StockLedgerDTO.ItemId = PackingDTO.ItemId;
                        StockLedgerDTO.UOMId = Item.StockUOM.Id;
                        StockLedgerDTO.TransactionUOMId = Item.StockUOM.Id;
                        StockLedgerDTO.RatePerUOMId = Item.StockUOM.Id;
                        StockLedgerDTO.SKUId = PackingDTO.SKUId;
                        StockLedgerDTO.StockLedgerStockPostType = Convert.ToByte(BIZTransactionClass.StockPostType);
                        StockLedgerDTO.StockLedgerTransactionQuantity = PackingDTO.PackingTotalGrossWeight;
                        StockLedgerDTO.StockLedgerConversionFactor = 1;
                        StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                        StockLedgerDTO.StockLedgerWeight = PackingDTO.PackingNetWeightPerPack;
                        StockLedgerDTO.StockLedgerActualQuantity = PackingDTO.PackingTotalGrossWeight;
                        StockLedgerDTO.StockLedgerTransactionActualQuantity = PackingDTO.PackingTotalGrossWeight;
                        StockLedgerDTO.StockLedgerGoodQuantity = PackingDTO.PackingTotalGrossWeight;
                        StockLedgerDTO.StockLedgerPackQuantity = PackingDTO.PackingNumbersOfPacks;
                        StockLedgerArray.Add(StockLedgerDTO);
                        // The position row mirrors the ledger row: same OU, store, item and SKU,
                        // the class direction, and the gross weight as quantity.
                        StockPositionDTO = new StockPositionDTO();
                        StockPositionDTO.OUId = StockLedgerDTO.OUId;
                        StockPositionDTO.StoreId = StockLedgerDTO.StoreId;
                        StockPositionDTO.ItemId = StockLedgerDTO.ItemId;
                        StockPositionDTO.SKUId = StockLedgerDTO.SKUId;
                        StockPositionDTO.StockPostType = StockLedgerDTO.StockLedgerStockPostType;
                        StockPositionDTO.StockPositionQuantity = StockLedgerDTO.StockLedgerTransactionActualQuantity;
                        StockPositionDTOArray.Add(StockPositionDTO);
                    }
                }
                else if (EntityId == EntityConstant.ObjectProcessingProduction)
                {
                    // The ProcessingProduction branch uses the same type and class checks as
                    // packing, including the UNIB0137 exception for class values other than 0, 1
                    // and 2. Here, though, the type is found through the POCO's
                    // BizTransactionType. Rows are built only when the POCO has production items.
                    ProcessingProductionDTO = CommonFunctionsClass.ConvertObjecttoAny<ProcessingProductionDTO>(DTO);
                    ProcessingProduction ProcessingProduction = new ProcessingProduction();
                    ProcessingProduction = CommonFunctionsClass.ConvertObjecttoAny<ProcessingProduction>(POCO);
                    AdminDAL.Poco.BIZTransactionType BizTransaction = GenericDal.Get<AdminDAL.Poco.BIZTransactionType>(ProcessingProduction.BizTransactionType.Id, LoginDTO);
                    if (BizTransaction.StockPostType == 1)
                    {
                        return StockLedgerArray;
                    }
                    FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass BIZTransactionClass = GenericDal.Get
                        <FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass>(BizTransaction.BIZTransactionTypeClassId, LoginDTO);
                    if (BIZTransactionClass.StockPostType == 0 || BIZTransactionClass.StockPostType == 1)
                    {
                    }
                    else if (BIZTransactionClass.StockPostType == 2)
                    {
                        return StockLedgerArray;
                    }
                    else
                    {
                        throw new NotAcceptableException(FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0137);
                    }

                    if (ProcessingProduction.ProductionItemArray.Count > 0)
                    {
                        if (StockTag == 1)
                        {
                            // On the edit path, the stored record is fetched by
                            // ProcessingProductionId and handed to StockLedgerDelete with
                            // ObjectProcessingProduction. Each stored item then becomes a position
                            // row with the reversed direction and its stored output quantity.
                            string ProcessingProductionEdit = GenericBLL.GetGenericId("PROCESSINGPRODUCTION", ProcessingProductionDTO.ProcessingProductionId, LoginDTO);
                            var ProcessingProductionRecord = new ProcessingProductionDTO();
                            ProcessingProductionRecord = CommonFunctionsClass.JsonDeserializerString<ProcessingProductionDTO>(ProcessingProductionEdit);
                            StockLedgerDelete(ProcessingProductionRecord, EntityConstant.ObjectProcessingProduction, LoginDTO, GenericDal);
                            for (int i = 0; i < ProcessingProductionRecord.ProductionItemArray.Count; i++)
                            {
                                StockPositionDTO = new StockPositionDTO();
                                StockPositionDTO.OUId = ProcessingProductionRecord.OUId;
                                StockPositionDTO.StoreId = ProcessingProductionRecord.StoreId;
                                StockPositionDTO.ItemId = ProcessingProductionRecord.ProductionItemArray[i].ItemId;
                                StockPositionDTO.SKUId = ProcessingProductionRecord.ProductionItemArray[i].SKUId;
                                if (BIZTransactionClass.StockPostType == 0)
                                {
                                    StockPositionDTO.StockPostType = 1;
                                }
                                else
                                {
                                    StockPositionDTO.StockPostType = 0;
                                }
                                StockPositionDTO.StockPositionQuantity = ProcessingProductionRecord.ProductionItemArray[i].ProductionItemOutputQuantity;
                                StockPositionDTOArray.Add(StockPositionDTO);
                            }
                        }
                        // One row is built per production item, counted on the POCO but read from
                        // the DTO's ProductionItemArray at the same index. The direction is the
                        // class StockPostType, which can only be 0 or 1 by this point. The
                        // conversion is 1, so quantity and actual quantity equal the output
                        // quantity: 12 units give 12 in each. Weight and pack quantity come from
                        // the item line.
                        for (int i = 0; i < ProcessingProduction.ProductionItemArray.Count; i++)
                        {
                            //Item Array
                            StockLedgerDTO = new StockLedgerDTO();
                            StockLedgerDTO.StockLedgerStockLedgerNumber = ProcessingProduction.ProductionNumber;
                            StockLedgerDTO.StockLedgerStockLedgerDate = ProcessingProductionDTO.ProcessingProductionProcessingProductionDate;
                            StockLedgerDTO.StockLedgerReferenceNumber = ProcessingProductionDTO.ProcessingProductionReferenceNumber;
                            StockLedgerDTO.StockLedgerReferenceDate = ProcessingProductionDTO.ProcessingProductionReferenceDate;
                            StockLedgerDTO.OUId = ProcessingProductionDTO.OUId;
                            StockLedgerDTO.BizTransactionTypeId = ProcessingProductionDTO.BizTransactionTypeId;
                            StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectProcessingProduction;
                            StockLedgerDTO.StockLedgerObjectId = ProcessingProduction.Id;
                            StockLedgerDTO.StockLedgerLocationType = 0;
                            StockLedgerDTO.PartyBranchId = -1;
                            StockLedgerDTO.StoreId = ProcessingProductionDTO.StoreId;
                            StockLedgerDTO.WorkCenterId = ProcessingProductionDTO.WorkCenterId;
                            StockLedgerDTO.ItemId = ProcessingProductionDTO.ProductionItemArray[i].ItemId;
                            StockLedgerDTO.SKUId = ProcessingProductionDTO.ProductionItemArray[i].SKUId;
                            StockLedgerDTO.StockLedgerStockPostType = Convert.ToByte(BIZTransactionClass.StockPostType); // output type is 0 and input type is 1
                            StockLedgerDTO.StockLedgerTransactionQuantity = ProcessingProductionDTO.ProductionItemArray[i].ProductionItemOutputQuantity;
                            StockLedgerDTO.StockLedgerTransactionActualQuantity = ProcessingProductionDTO.ProductionItemArray[i].ProductionItemOutputQuantity;
                            StockLedgerDTO.UOMId = ProcessingProductionDTO.ProductionItemArray[i].UOMId;
                            StockLedgerDTO.StockLedgerConversionFactor = 1.0000;
                            StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                            StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                            StockLedgerDTO.StockLedgerWeight = ProcessingProductionDTO.ProductionItemArray[i].ProductionItemTotalWeight;
                            StockLedgerDTO.StockLedgerPackQuantity = ProcessingProductionDTO.ProductionItemArray[i].ProductionItemPackQuantity;
                            StockLedgerArray.Add(StockLedgerDTO);

                            // As in the job card branch, each ledger row gets a mirroring position
                            // row with its direction and output quantity.
                            StockPositionDTO = new StockPositionDTO();
                            StockPositionDTO.OUId = StockLedgerDTO.OUId;
                            StockPositionDTO.StoreId = StockLedgerDTO.StoreId;
                            StockPositionDTO.ItemId = StockLedgerDTO.ItemId;
                            StockPositionDTO.SKUId = StockLedgerDTO.SKUId;
                            StockPositionDTO.StockPostType = StockLedgerDTO.StockLedgerStockPostType;
                            StockPositionDTO.StockPositionQuantity = StockLedgerDTO.StockLedgerTransactionActualQuantity;
                            StockPositionDTOArray.Add(StockPositionDTO);
                        }
                    }
                }
                else if (EntityId == EntityConstant.ObjectProduction)
                {
                    // In the Production branch, ProductionQuantity totals the production quantity
                    // of the output rows built in the first loop. That total becomes the quantity
                    // of the previous-process row near the end, so the first loop must run before
                    // it. With TransferStockPostType 0 it does, since the first loop covers 0 and
                    // 2.
                    double ProductionQuantity = 0;
                    ProductionDTO = CommonFunctionsClass.ConvertObjecttoAny<ProductionDTO>(DTO);
                    Production Production = new Production();
                    Production = CommonFunctionsClass.ConvertObjecttoAny<Production>(POCO);
                    // The type comes from the POCO's BIZTransactionType. A type StockPostType of
                    // 1, a class StockPostType of 2, IsMovementType 1 and TransferStockPostType 3
                    // each return the empty list. Everything below therefore runs only for
                    // non-movement types with some other TransferStockPostType.
                    AdminDAL.Poco.BIZTransactionType BizTransaction = GenericDal.Get<AdminDAL.Poco.BIZTransactionType>(Production.BIZTransactionType.Id, LoginDTO);
                    if (BizTransaction.StockPostType == 1)
                    {
                        return StockLedgerArray;
                    }
                    FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass BIZTransactionClass = GenericDal.Get
                        <FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass>(BizTransaction.BIZTransactionTypeClassId, LoginDTO);
                    if (BIZTransactionClass.StockPostType == 2)
                    {
                        return StockLedgerArray;
                    }
                    if (BizTransaction.IsMovementType == 1)
                    {
                        return StockLedgerArray;
                    }
                    else if (BizTransaction.TransferStockPostType == 3)
                    {
                        return StockLedgerArray;
                    }
                    // Rows are built only when StockTag is 1. Any other StockTag leaves the list
                    // empty and goes straight to serialization and validation.
                    if (StockTag == 1)
                    {
                        if (BizTransaction.IsMovementType == 0)
                        {
                            if (BizTransaction.TransferStockPostType == 0 || BizTransaction.TransferStockPostType == 2)
                            {
                                // Output rows are built one per production detail when
                                // TransferStockPostType is 0 or 2. TempCost must hold an entry for
                                // every detail's item, or MethodNotAllowedException is thrown. The
                                // first matching entry's IsStockPosting must be 0 for a row to be
                                // built. A null TempCost makes FindAll throw
                                // NullReferenceException.
                                for (int i = 0; i < Production.ProductionDetailArray.Count; i++)
                                {
                                    var ItemCost = TempCost.FindAll(Poco => Poco.ItemId == Production.ProductionDetailArray[i].Item.Id);
                                    if (ItemCost.Count == 0)
                                        throw new MethodNotAllowedException("ItemId is found for item Id>>" + Production.ProductionDetailArray[i].Item.Id);
                                    if (ItemCost[0].IsStockPosting == 0)
                                    {
                                        // Output rows are tied to the production detail through
                                        // ObjectDetailTypeId -1399999703 and the detail's id. They
                                        // are booked at ToStoreId, with the class OutputPosttype
                                        // as direction.
                                        StockLedgerDTO = new StockLedgerDTO();
                                        StockLedgerDTO.ObjectDetailTypeId = -1399999703;
                                        StockLedgerDTO.StockLedgerObjectDetailId = Production.ProductionDetailArray[i].Id;
                                        StockLedgerDTO.StockLedgerStockLedgerNumber = Production.Number;
                                        StockLedgerDTO.StockLedgerStockLedgerDate = ProductionDTO.ProductionDate;
                                        StockLedgerDTO.StockLedgerReferenceNumber = Production.ReferenceNumber;
                                        StockLedgerDTO.StockLedgerReferenceDate = ProductionDTO.ProductionReferenceDate;
                                        StockLedgerDTO.OUId = ProductionDTO.OUId;
                                        // The currency comes from the transaction type's Currency
                                        // and is the same on every production row. The ledger
                                        // number and reference number come from the POCO header.
                                        StockLedgerDTO.CurrencyId = BizTransaction.Currency.Id;
                                        StockLedgerDTO.BizTransactionTypeId = ProductionDTO.BIZTransactionTypeId;
                                        StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectProduction;
                                        StockLedgerDTO.StockLedgerObjectId = Production.Id;
                                        StockLedgerDTO.StockLedgerLocationType = 0;
                                        StockLedgerDTO.PartyBranchId = -1;
                                        StockLedgerDTO.StoreId = ProductionDTO.ToStoreId; // Issued while producing
                                        StockLedgerDTO.WorkCenterId = -1;
                                        StockLedgerDTO.ItemId = ProductionDTO.ProductionDetailArray[i].ItemId;
                                        StockLedgerDTO.SKUId = ProductionDTO.ProductionDetailArray[i].SKUId;
                                        StockLedgerDTO.StockLedgerStockPostType = BIZTransactionClass.OutputPosttype;
                                        StockLedgerDTO.StockLedgerTransactionQuantity = ProductionDTO.ProductionDetailArray[i].ProductionDetailProductionQuantity;
                                        StockLedgerDTO.StockLedgerGoodQuantity = ProductionDTO.ProductionDetailArray[i].ProductionDetailGoodQuantity;
                                        // The UOM comes from the same production detail as the
                                        // quantity.
                                        StockLedgerDTO.UOMId = ProductionDTO.ProductionDetailArray[i].UOMId;
                                        StockLedgerDTO.StockLedgerConversionFactor = 1.0000;
                                        StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                                        StockLedgerDTO.StockLedgerWeight = ProductionDTO.ProductionDetailArray[i].Weight;
                                        StockLedgerDTO.StockLedgerPackQuantity = 0;
                                        // The allocation is the detail's AllocationId, and the old
                                        // quantity is set to the production quantity itself.
                                        StockLedgerDTO.AllocationId = ProductionDTO.ProductionDetailArray[i].AllocationId;
                                        StockLedgerDTO.TransactionUOMId = ProductionDTO.ProductionDetailArray[i].UOMId;
                                        StockLedgerDTO.StockLedgerOldQuantity = ProductionDTO.ProductionDetailArray[i].ProductionDetailProductionQuantity;
                                        StockLedgerDTO.StockLedgerRejectedQuantity = ProductionDTO.ProductionDetailArray[i].ProductionDetailRejectedQuantity;
                                        StockLedgerDTO.StockLedgerReworkQuantity = ProductionDTO.ProductionDetailArray[i].ProductionDetailReworkQuantity;
                                        StockLedgerDTO.StockLedgerOtherQuantity = ProductionDTO.ProductionDetailArray[i].ProductionDetailOtherQuantity;
                                        // This running total feeds the previous-process row:
                                        // details producing 40 and 60 leave ProductionQuantity at
                                        // 100. Only details whose TempCost entry has
                                        // IsStockPosting 0 are counted, because this line sits
                                        // inside that test.
                                        ProductionQuantity = ProductionQuantity + ProductionDTO.ProductionDetailArray[i].ProductionDetailProductionQuantity;
                                        StockLedgerDTO.StockLedgerRate = Production.ProductionDetailArray[i].MaterialCost;
                                        StockLedgerDTO.StockLedgerPostedCost = Production.ProductionDetailArray[i].MaterialCost;
                                        // Posted value is material cost times good quantity.
                                        // Actual quantity is the sum of the four buckets: good 90,
                                        // rejected 5, rework 3 and other 2 give 100, which is also
                                        // copied into transaction actual quantity. Rate and posted
                                        // cost both take the detail's MaterialCost from the POCO.
                                        StockLedgerDTO.StockLedgerPostedValue = Production.ProductionDetailArray[i].MaterialCost * ProductionDTO.ProductionDetailArray[i].ProductionDetailGoodQuantity;
                                        StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerGoodQuantity + StockLedgerDTO.StockLedgerRejectedQuantity + StockLedgerDTO.StockLedgerReworkQuantity + StockLedgerDTO.StockLedgerOtherQuantity;
                                        StockLedgerDTO.StockLedgerTransactionActualQuantity = StockLedgerDTO.StockLedgerActualQuantity;
                                        StockLedgerArray.Add(StockLedgerDTO);
                                    }

                                }
                            }
                        }
                        if (BizTransaction.IsMovementType == 0)
                        {
                            // Input rows are built for TransferStockPostType 1 or 2, one per
                            // production item whose POCO good quantity is above 0, so type 2 gets
                            // both output and input rows. Items with zero or negative good
                            // quantity are skipped before the TempCost lookup, so they need no
                            // TempCost entry.
                            if (BizTransaction.TransferStockPostType == 1 || BizTransaction.TransferStockPostType == 2)
                            {
                                for (int i = 0; i < Production.ProductionDetailArray.Count; i++)
                                {
                                    for (int j = 0; j < Production.ProductionDetailArray[i].ProductionItemsArray.Count; j++)
                                    {
                                        if (Production.ProductionDetailArray[i].ProductionItemsArray[j].GoodQuantity > 0)
                                        {
                                            // Each item needs its own TempCost entry, matched on
                                            // item id alone. A missing entry throws
                                            // MethodNotAllowedException naming the item, and the
                                            // first match decides whether the row is built.
                                            var ItemCost = TempCost.FindAll(Poco => Poco.ItemId == Production.ProductionDetailArray[i].ProductionItemsArray[j].Item.Id);
                                            if (ItemCost.Count == 0)
                                                throw new MethodNotAllowedException("ItemId is found for item Id>>" + Production.ProductionDetailArray[i].ProductionItemsArray[j].Item.Id);


                                            if (ItemCost[0].IsStockPosting == 0)
                                            {
                                                // Input rows point at the production item through
                                                // ObjectDetailTypeId -1399999648 and are booked at
                                                // FromStoreId with the class InputPostType. They use
                                                // the DTO item's good quantity as both good and
                                                // transaction quantity, and actual quantity again
                                                // sums the four buckets.
                                                StockLedgerDTO = new StockLedgerDTO();
                                                StockLedgerDTO.ObjectDetailTypeId = -1399999648;
                                                StockLedgerDTO.StockLedgerObjectDetailId = Production.ProductionDetailArray[i].ProductionItemsArray[j].Id;
                                                StockLedgerDTO.StockLedgerStockLedgerNumber = Production.Number;
                                                StockLedgerDTO.StockLedgerStockLedgerDate = ProductionDTO.ProductionDate;
                                                StockLedgerDTO.StockLedgerReferenceNumber = Production.ReferenceNumber;
                                                StockLedgerDTO.StockLedgerReferenceDate = ProductionDTO.ProductionReferenceDate;
                                                StockLedgerDTO.OUId = ProductionDTO.OUId;
                                                StockLedgerDTO.CurrencyId = BizTransaction.Currency.Id;
                                                StockLedgerDTO.BizTransactionTypeId = ProductionDTO.BIZTransactionTypeId;
                                                StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectProduction;
                                                StockLedgerDTO.StockLedgerObjectId = Production.Id;
                                                StockLedgerDTO.StockLedgerLocationType = 0;
                                                StockLedgerDTO.PartyBranchId = -1;
                                                StockLedgerDTO.StoreId = ProductionDTO.FromStoreId; // Store in while producing
                                                StockLedgerDTO.WorkCenterId = -1;
                                                StockLedgerDTO.ItemId = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ItemId;
                                                StockLedgerDTO.SKUId = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].SKUId;
                                                StockLedgerDTO.StockLedgerStockPostType = BIZTransactionClass.InputPostType;
                                                StockLedgerDTO.StockLedgerGoodQuantity = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsGoodQuantity;
                                                StockLedgerDTO.StockLedgerTransactionQuantity = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsGoodQuantity;
                                                StockLedgerDTO.UOMId = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].UOMId;
                                                StockLedgerDTO.TransactionUOMId = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].UOMId;
                                                StockLedgerDTO.StockLedgerConversionFactor = 1.0000;
                                                StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                                                StockLedgerDTO.StockLedgerWeight = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].Weight;
                                                StockLedgerDTO.StockLedgerPackQuantity = 0;
                                                StockLedgerDTO.AllocationId = ProductionDTO.ProductionDetailArray[i].AllocationId;
                                                StockLedgerDTO.StockLedgerOldQuantity = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsGoodQuantity;
                                                StockLedgerDTO.StockLedgerRejectedQuantity = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsRejectedQuantity;
                                                StockLedgerDTO.StockLedgerReworkQuantity = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsReworkQuantity;
                                                StockLedgerDTO.StockLedgerOtherQuantity = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsOtherQuantity;
                                                StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerGoodQuantity + StockLedgerDTO.StockLedgerRejectedQuantity + StockLedgerDTO.StockLedgerReworkQuantity + StockLedgerDTO.StockLedgerOtherQuantity;

                                                StockLedgerDTO.StockLedgerTransactionActualQuantity = StockLedgerDTO.StockLedgerActualQuantity;
                                                // Rate and cost come from the first TempCost entry
                                                // that matches both item and SKU. When none matches,
                                                // the three fields are left unset here. Posted value
                                                // is cost times good quantity, for example 3.2 × 50
                                                // = 160.
                                                if (TempCost.Count > 0)
                                                {
                                                    var IFPoco = TempCost.FindAll(Poco => Poco.ItemId == Production.ProductionDetailArray[i].ProductionItemsArray[j].Item.Id && Poco.SKUId == Production.ProductionDetailArray[i].ProductionItemsArray[j].SKU.Id);
                                                    if (IFPoco.Count > 0)
                                                    {
                                                        StockLedgerDTO.StockLedgerRate = IFPoco[0].MaterialCost;
                                                        StockLedgerDTO.StockLedgerPostedCost = IFPoco[0].MaterialCost;
                                                        StockLedgerDTO.StockLedgerPostedValue = IFPoco[0].MaterialCost * StockLedgerDTO.StockLedgerGoodQuantity;
                                                    }
                                                }
                                                else
                                                {
                                                    StockLedgerDTO.StockLedgerRate = 0;
                                                    StockLedgerDTO.StockLedgerPostedCost = 0;
                                                    StockLedgerDTO.StockLedgerPostedValue = 0;
                                                }
                                                StockLedgerArray.Add(StockLedgerDTO);
                                            }

                                        }

                                    }
                                }
                            }
                        }

                    }
                    // The previous-process row is added for non-movement types with
                    // TransferStockPostType 0 when the type's PreviousProcess is 0. It looks up
                    // the indent behind the first production detail. When the query reports
                    // Process 'PP', it books the previous indent's first item at FromStoreId with
                    // the total production quantity.
                    if (StockTag == 1)
                    {
                        if (BizTransaction.IsMovementType == 0)
                        {
                            if (BizTransaction.TransferStockPostType == 0)
                            {
                                if (BizTransaction.PreviousProcess == 0)
                                {
                                    IList<ProductionPreviousProcessDTO> ProductionPreviousProcessDTO = new List<ProductionPreviousProcessDTO>();
                                    // The query is keyed on one indent detail and the working OU.
                                    // For that detail's indent it reports Process 'NP' when the
                                    // indent is its own combine indent and 'PP' otherwise, along
                                    // with the combine indent id and the current planned, produced
                                    // and packed quantities. It also returns details of the
                                    // highest-numbered earlier indent with status 1 in the same
                                    // combine group, with several missing values falling back to
                                    // -1. Only IndentId, Process and CombineIndentId are read
                                    // below.
                                    string Query = @"SELECT a.INDENTID as IndentId,
             a.IndentNumber as IndentNumber,
             b.itemid    as ItemId,
             CASE
                WHEN a.INDENTID = a.COMBINEINDENTID THEN 'NP'
                ELSE 'PP'
             END                      as          Process,
             a.COMBINEINDENTID as CombineIndentId,
             sum(b.PLANNEDQUANTITY) as CurrentPlannedQuantity,
             cast( isnull(max(curr.GOODQUANTITY),-1.0000)  as Numeric(18,4))as CurrentProducedQuantity,
             cast( isnull(max(curritems.PackQuantity),-1.0000) as Numeric(18,4)) as CurrentPackedQuantity,
             Sum(PPindentdetail.PLANNEDQUANTITY) AS PlannedQuantity,
             isnull(previousindent.PrevIndentId,-1) as PreviousIndentId,
             PPindent.IndentNumber as  PreviousIndentNumber,
             a.Status as CurrentStatus,
             a.Nature as CurrentNature,
             PPindent.Status as  PreviousStatus,
             PPindent.Nature as  PreviousNature,
             PPindentdetail.ItemId as PreviousItemId,
             PPindentdetail.INDENTDETAILID as PreviousIndentDetailId,
             PPindentdetail.SkuId as  PreviousSKUId,
             ppproductiondtl.GOODQUANTITY as PreviousGoodQuantity,
             ppproductiondtl.EXCESSSHORTAGEQUANTITY as PreviousExcessShortageQuantity,
             b.nestingPlanId as CurrentNestingPlanId,
             cast(case when b.nestingPlanId=-1 then isnull(max(prevprd.GOODQUANTITY),-1.0000) else isnull(max(previtems.PackQuantity),-1.0000)end  as Numeric(18,4))  as PreviousProducedQuantity,
             CuPPindentdetail.IndentId as CurrentPreviousIndentId,
             CuPPindentdetail.ItemId as CurrentPreviousItemId ,
             CuPPindentdetail.skuid as CurrentPreviousSKUId 
            FROM   TINDENT a,
                   TINDENTDETAIL b
					left outer join (select max( c.indentid) as PrevIndentId,a.indentid 
					from Tindent a,
					Tindentdetail b ,
					Tindent c
					where a.indentid=b.indentid 
					and a.ouid=c.ouid             
					and a.indentId>c.indentid  and c.status=1 and a.ouid=:ouid and c.COMBINEINDENTID=(select COMBINEINDENTID from TINDENT a,TINDENTDETAIL b where a.INDENTID=b.INDENTID and b.INDENTDETAILID=:indentdetailid) group by a.indentid   ) previousindent on(previousindent.indentid=b.indentid )
					left outer join  (select sum(GOODQUANTITY) GOODQUANTITY ,INDENTDETAILID  from Tproductiondetail  group by INDENTDETAILID) curr on(curr.INDENTDETAILID=b.INDENTDETAILID)
					left outer join  (select sum(b.PackQuantity) PackQuantity,a.INDENTDETAILID  from Tproductiondetail a ,TproductionItems b where a.PRODUCTIONDETAILID=b.PRODUCTIONDETAILID  group by a.INDENTDETAILID) curritems on(curritems.INDENTDETAILID=b.INDENTDETAILID)
					left outer join (select max( c.indentid) as PrevIndentId,a.indentid  
					from Tindent a, 
					Tindentdetail b , 
					Tindent c 
					where a.indentid=b.indentid  
					and a.ouid=c.ouid
					and a.indentId>c.indentid and a.ouid=:ouid   and c.COMBINEINDENTID=(select COMBINEINDENTID from TINDENT a,TINDENTDETAIL b where a.INDENTID=b.INDENTID and b.INDENTDETAILID=:indentdetailid) group by a.indentid   ) currentpreviousindent on(currentpreviousindent.indentid=b.indentid ) 
					left outer join  TIndentDetail CuPPindentdetail on (currentpreviousindent.PrevIndentId=CuPPindentdetail.indentid ) 
				    left outer join   TIndent PPindent on( previousindent.PrevIndentId  = PPindent.indentid)
				    left outer join   TIndentDetail PPindentdetail on(PPindent.INDENTID = PPindentdetail.INDENTID)
					outer apply(select top(1) * from   TPRODUCTIONDETAIL  where INDENTDETAILID=PPindentdetail.INDENTDETAILID)ppproductiondtl
					left outer join  (select sum(GOODQUANTITY) GOODQUANTITY ,INDENTDETAILID  from Tproductiondetail  group by INDENTDETAILID) prevprd on(prevprd.INDENTDETAILID=PPindentdetail.INDENTDETAILID)
					left outer join  (select sum(b.PackQuantity) PackQuantity,a.INDENTDETAILID  from Tproductiondetail a ,TproductionItems b where a.PRODUCTIONDETAILID=b.PRODUCTIONDETAILID  group by a.INDENTDETAILID) previtems on(previtems.INDENTDETAILID=PPindentdetail.INDENTDETAILID)
					WHERE  a.INDENTID = b.INDENTID					
					AND b.indentdetailid = :indentdetailid
					GROUP  BY a.INDENTID,a.IndentNumber,b.itemid,
						CASE
						WHEN a.INDENTID = a.COMBINEINDENTID THEN 'NP'
						ELSE 'PP'
						END,
						a.COMBINEINDENTID,
						previousindent.PrevIndentId, 
						PPindent.IndentNumber,a.Status,  
						a.Nature, 
						PPindent.Status,   
						PPindent.Nature,
						PPindentdetail.ItemId,						
						PPindentdetail.INDENTDETAILID,
						PPindentdetail.SkuId,
						ppproductiondtl.GOODQUANTITY,
						ppproductiondtl.EXCESSSHORTAGEQUANTITY,
						b.nestingPlanId,
						CuPPindentdetail.IndentId,
						CuPPindentdetail.ItemId,
						CuPPindentdetail.skuid
";
                                    // Parameters are filled by plain text replacement. The first
                                    // production detail's IndentDetailId replaces every
                                    // :indentdetailid, including those inside the subqueries, and
                                    // the login's WorkOUId replaces :ouid. Exactly one result row
                                    // is required; none or several throw
                                    // MethodNotAllowedException.
                                    Query = Query.Replace(":indentdetailid", ProductionDTO.ProductionDetailArray[0].IndentDetailId.ToString());
                                    Query = Query.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                                    ProductionPreviousProcessDTO = GenericDal.ExceuteSelectQuery<ProductionPreviousProcessDTO>(Query, LoginDTO, -1, -1);
                                    if (ProductionPreviousProcessDTO.Count == 0 || ProductionPreviousProcessDTO.Count > 1)
                                    {
                                        throw new MethodNotAllowedException("Either no or more than one entries found for indentid..Please check..");
                                    }

                                    if (ProductionPreviousProcessDTO[0].Process == "PP")
                                    {
                                        // For 'PP', all indents sharing the combine indent are
                                        // loaded and the current indent's position is found. The
                                        // previous indent is the one just before it, in the order
                                        // GetCondition returns. With indents A, B and C and
                                        // current C at position 2, B at position 1 is used. If the
                                        // current indent is absent the index stays 0, and if it is
                                        // first the index becomes -1.
                                        IList<Indent> Indents = GenericDal.GetCondition<Indent>("CombineIndent.Id", ProductionPreviousProcessDTO[0].CombineIndentId, OperationType.Equal, LoginDTO, 0, 0);
                                        Int32 PrevIndentIndex = 0;
                                        if (Indents.Count > 0)
                                        {
                                            for (int i = 0; i < Indents.Count; i++)
                                            {
                                                if (Indents[i].Id == ProductionPreviousProcessDTO[0].IndentId)
                                                {
                                                    PrevIndentIndex = i - 1;
                                                    break;
                                                }
                                            }
                                            // StockPostingId ends as the id of the last production
                                            // item, across all details, whose StockPostType is 4,
                                            // or -1 when there is none. It becomes the detail id
                                            // of the previous-process row.
                                            Int32 StockPostingId = -1;
                                            for (int i = 0; i < Production.ProductionDetailArray.Count; i++)
                                            {
                                                for (int j = 0; j < Production.ProductionDetailArray[i].ProductionItemsArray.Count; j++)
                                                {
                                                    if (Production.ProductionDetailArray[i].ProductionItemsArray[j].StockPostType == 4)
                                                    {
                                                        StockPostingId = Production.ProductionDetailArray[i].ProductionItemsArray[j].Id;
                                                    }
                                                }
                                            }

                                            // This reads IsStockPosting for the previous indent's
                                            // first item, with the id substituted as text inside
                                            // quotes. Exactly one item must come back, or
                                            // MethodNotAllowedException is thrown, and the row is
                                            // built only when that flag is 0.
                                            String Queries = @"Select   
            item.IsStockPosting as IsStockPosting           
            from Item item
            where 1=1 and item.Id =':itemid' 
";
                                            Queries = Queries.Replace(":itemid", Indents[PrevIndentIndex].IndentDetailArray[0].Item.Id.ToString());
                                            var Items = GenericDal.GetDistinctFieldsFromEachTableQuery<TalraVia.Poco.Item>(Queries, LoginDTO, 0, 0);
                                            if (Items.Count == 0 || Items.Count > 1)
                                                throw new MethodNotAllowedException("ItemId is either not found or more than one item is presnt with the same Id>>" + Indents[PrevIndentIndex].IndentDetailArray[0].Item.Id.ToString());
                                            if (Items[0].IsStockPosting == 0)
                                            {
                                                // The row books the previous indent's first item and
                                                // SKU at FromStoreId with the class InputPostType.
                                                // ProductionQuantity is used as good, transaction
                                                // and actual quantity, since the other buckets are
                                                // zero: output details of 40 and 60 give 100 here.
                                                // UOM and transaction UOM take that item's stock
                                                // UOM, and the allocation comes from the previous
                                                // indent's detail.
                                                StockLedgerDTO = new StockLedgerDTO();
                                                StockLedgerDTO.ObjectDetailTypeId = -1399999648;
                                                StockLedgerDTO.StockLedgerObjectDetailId = StockPostingId;
                                                StockLedgerDTO.StockLedgerStockLedgerNumber = Production.Number;
                                                StockLedgerDTO.StockLedgerStockLedgerDate = ProductionDTO.ProductionDate;
                                                StockLedgerDTO.StockLedgerReferenceNumber = Production.ReferenceNumber;
                                                StockLedgerDTO.StockLedgerReferenceDate = ProductionDTO.ProductionReferenceDate;
                                                StockLedgerDTO.OUId = ProductionDTO.OUId;
                                                StockLedgerDTO.CurrencyId = BizTransaction.Currency.Id;
                                                StockLedgerDTO.BizTransactionTypeId = ProductionDTO.BIZTransactionTypeId;
                                                StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectProduction;
                                                StockLedgerDTO.StockLedgerObjectId = Production.Id;
                                                StockLedgerDTO.StockLedgerLocationType = 0;
                                                StockLedgerDTO.PartyBranchId = -1;
                                                StockLedgerDTO.StoreId = ProductionDTO.FromStoreId; // Store in while producing, excess production is added
                                                StockLedgerDTO.WorkCenterId = -1;
                                                StockLedgerDTO.ItemId = Indents[PrevIndentIndex].IndentDetailArray[0].Item.Id;
                                                StockLedgerDTO.SKUId = Indents[PrevIndentIndex].IndentDetailArray[0].SKU.Id;
                                                StockLedgerDTO.StockLedgerStockPostType = BIZTransactionClass.InputPostType;
                                                StockLedgerDTO.StockLedgerTransactionQuantity = ProductionQuantity;
                                                StockLedgerDTO.StockLedgerGoodQuantity = ProductionQuantity;
                                                StockLedgerDTO.UOMId = Indents[PrevIndentIndex].IndentDetailArray[0].Item.StockUOM.Id;
                                                StockLedgerDTO.StockLedgerConversionFactor = 1.0000;
                                                StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                                                StockLedgerDTO.StockLedgerWeight = 0.0000;
                                                StockLedgerDTO.StockLedgerPackQuantity = 0;
                                                StockLedgerDTO.AllocationId = Indents[PrevIndentIndex].IndentDetailArray[0].Allocation.Id;
                                                StockLedgerDTO.TransactionUOMId = Indents[PrevIndentIndex].IndentDetailArray[0].Item.StockUOM.Id;
                                                StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                                                StockLedgerDTO.StockLedgerReworkQuantity = 0;
                                                StockLedgerDTO.StockLedgerOtherQuantity = 0;
                                                StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerGoodQuantity + StockLedgerDTO.StockLedgerRejectedQuantity + StockLedgerDTO.StockLedgerReworkQuantity + StockLedgerDTO.StockLedgerOtherQuantity;

                                                StockLedgerDTO.StockLedgerTransactionActualQuantity = StockLedgerDTO.StockLedgerActualQuantity;
                                                IList<ProductCost> ProductCost = new List<ProductCost>();
                                                // The cost lookup takes ProductCost rows of type 0
                                                // for the previous item, its SKU and the document's
                                                // OU, ordered by FromDate descending, with values
                                                // bound through ChangedByNamedParam. The first row's
                                                // MaterialCost sets rate and posted cost, and posted
                                                // value is cost times good quantity, for example 2.5
                                                // × 100 = 250. With no ProductCost row these fields
                                                // stay unset.
                                                Query = @"Select
                   productcost.ProcessCost as ProcessCost,productcost.MaterialCost as MaterialCost 
              from  
                     ProductCost productcost
              where  1=1  
              and productcost.Type=0 and productcost.Item.Id=:itemid and productcost.SKU.Id=:skuid and productcost.OU.Id=:ouid order by productcost.FromDate desc 
";
                                                string[] Parameters = { "itemid", "skuid", "ouid" };
                                                object[] Values = { Indents[PrevIndentIndex].IndentDetailArray[0].Item.Id, Indents[PrevIndentIndex].IndentDetailArray[0].SKU.Id, ProductionDTO.OUId };
                                                Query = CommonFunctionsClass.ChangedByNamedParam(Query, Parameters, Values);
                                                ProductCost = GenericDal.GetDistinctFieldsFromEachTableQuery<ProductCost>(Query, LoginDTO, 1, 1);
                                                if (ProductCost.Count > 0)
                                                {
                                                    StockLedgerDTO.StockLedgerRate = ProductCost[0].MaterialCost;
                                                    StockLedgerDTO.StockLedgerPostedCost = ProductCost[0].MaterialCost;
                                                    StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;
                                                }

                                                StockLedgerArray.Add(StockLedgerDTO);
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
                else if (EntityId == EntityConstant.ObjectWarpingProduction)
                {
                    // The warping branch builds one row from the header. The type comes from the
                    // POCO, and the same two StockPostType checks return the empty list. Unlike
                    // the packing branch, class values other than 0 to 4 do not throw. Item, SKU,
                    // UOM and rate come from the IndentDetail loaded by the DTO's IndentDetailId,
                    // and the store comes from the transaction type.
                    WarpingProductionDTO = CommonFunctionsClass.ConvertObjecttoAny<WarpingProductionDTO>(DTO);
                    WarpingProduction WarpingProduction = new WarpingProduction();
                    WarpingProduction = CommonFunctionsClass.ConvertObjecttoAny<WarpingProduction>(POCO);
                    AdminDAL.Poco.BIZTransactionType BizTransaction = GenericDal.Get<AdminDAL.Poco.BIZTransactionType>(WarpingProduction.BizTransactionType.Id, LoginDTO);
                    if (BizTransaction.StockPostType == 1)
                    {
                        return StockLedgerArray;
                    }
                    FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass BIZTransactionClass = GenericDal.Get
                        <FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass>(BizTransaction.BIZTransactionTypeClassId, LoginDTO);
                    if (BIZTransactionClass.StockPostType == 0 || BIZTransactionClass.StockPostType == 1 || BIZTransactionClass.StockPostType == 3 || BIZTransactionClass.StockPostType == 4)
                    {
                    }
                    else if (BIZTransactionClass.StockPostType == 2)
                    {
                        return StockLedgerArray;
                    }


                    //Item Array
                    StockLedgerDTO = new StockLedgerDTO();
                    StockLedgerDTO.StockLedgerStockLedgerNumber = WarpingProduction.Number;
                    StockLedgerDTO.StockLedgerStockLedgerDate = WarpingProductionDTO.WarpingProductionDate;
                    StockLedgerDTO.StockLedgerReferenceNumber = WarpingProductionDTO.WarpingProductionReferenceNumber;
                    StockLedgerDTO.StockLedgerReferenceDate = WarpingProductionDTO.WarpingProductionReferenceDate;
                    StockLedgerDTO.OUId = WarpingProductionDTO.OUId;
                    // Unlike the production branches, the currency is taken from the document's
                    // OrganizationUnit, loaded by the DTO's OUId.
                    OrganizationUnit OrganizationUnit = GenericDal.Get<OrganizationUnit>(WarpingProductionDTO.OUId, LoginDTO);
                    StockLedgerDTO.CurrencyId = OrganizationUnit.Currency.Id;
                    StockLedgerDTO.BizTransactionTypeId = WarpingProductionDTO.BizTransactionTypeId;
                    StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectWarpingProduction;
                    StockLedgerDTO.StockLedgerObjectId = WarpingProduction.Id;
                    StockLedgerDTO.StockLedgerLocationType = 0;
                    StockLedgerDTO.PartyBranchId = -1;
                    StockLedgerDTO.StoreId = BizTransaction.Store.Id;
                    StockLedgerDTO.WorkCenterId = WarpingProductionDTO.WorkCenterId;
                    IndentDetail IndentDetail = GenericDal.Get<IndentDetail>(WarpingProductionDTO.IndentDetailId, LoginDTO);
                    StockLedgerDTO.ItemId = IndentDetail.Item.Id;
                    StockLedgerDTO.SKUId = IndentDetail.SKU.Id;
                    // The direction is set only for class values 0 and 1. For 3, 4 or any other
                    // value that got past the checks, StockLedgerStockPostType is left unset on
                    // the row.
                    if (BIZTransactionClass.StockPostType == 0)
                    {
                        StockLedgerDTO.StockLedgerStockPostType = 0; // output type is 0 and input type is 1
                    }
                    else if (BIZTransactionClass.StockPostType == 1)
                    {
                        StockLedgerDTO.StockLedgerStockPostType = 1;
                    }
                    // The output quantity fills good, transaction, transaction actual and old
                    // quantity, and through factor 1 also quantity and actual quantity: an output
                    // of 80 gives 80 in each. Weight is the production weight, the rate is the
                    // indent detail's Rate, and posted cost 0 makes the posted value 0 × 80 = 0.
                    StockLedgerDTO.StockLedgerGoodQuantity = WarpingProductionDTO.WarpingProductionOutputQty;
                    StockLedgerDTO.StockLedgerTransactionQuantity = WarpingProductionDTO.WarpingProductionOutputQty;
                    StockLedgerDTO.StockLedgerTransactionActualQuantity = WarpingProductionDTO.WarpingProductionOutputQty;
                    StockLedgerDTO.UOMId = IndentDetail.Item.StockUOM.Id;
                    StockLedgerDTO.TransactionUOMId = IndentDetail.Item.StockUOM.Id;
                    StockLedgerDTO.StockLedgerConversionFactor = 1.0000;
                    StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                    StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                    StockLedgerDTO.StockLedgerWeight = WarpingProductionDTO.WarpingProductionWeight;
                    StockLedgerDTO.StockLedgerPackQuantity = 0;
                    StockLedgerDTO.AllocationId = -1;
                    StockLedgerDTO.StockLedgerOldQuantity = WarpingProductionDTO.WarpingProductionOutputQty;
                    StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                    StockLedgerDTO.StockLedgerReworkQuantity = 0;
                    StockLedgerDTO.StockLedgerOtherQuantity = 0;
                    StockLedgerDTO.StockLedgerRate = IndentDetail.Rate;
                    StockLedgerDTO.StockLedgerPostedCost = 0;
                    StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;

                    StockLedgerArray.Add(StockLedgerDTO);

                }
                else if (EntityId == EntityConstant.ObjectSizingProduction)
                {
                    // The sizing branch uses the same checks and builds the same single header row
                    // as warping, with the sized weight as weight and the output quantity in every
                    // quantity field.
                    SizingProductionDTO = CommonFunctionsClass.ConvertObjecttoAny<SizingProductionDTO>(DTO);
                    SizingProduction SizingProduction = new SizingProduction();
                    SizingProduction = CommonFunctionsClass.ConvertObjecttoAny<SizingProduction>(POCO);
                    // The transaction type is found through the POCO. A type StockPostType of 1
                    // and a class StockPostType of 2 return the empty list, and every other class
                    // value continues.
                    AdminDAL.Poco.BIZTransactionType BizTransaction = GenericDal.Get<AdminDAL.Poco.BIZTransactionType>(SizingProduction.BizTransactionType.Id, LoginDTO);
                    if (BizTransaction.StockPostType == 1)
                    {
                        return StockLedgerArray;
                    }
                    FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass BIZTransactionClass = GenericDal.Get
                        <FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass>(BizTransaction.BIZTransactionTypeClassId, LoginDTO);
                    if (BIZTransactionClass.StockPostType == 0 || BIZTransactionClass.StockPostType == 1 || BIZTransactionClass.StockPostType == 3 || BIZTransactionClass.StockPostType == 4)
                    {
                    }
                    else if (BIZTransactionClass.StockPostType == 2)
                    {
                        return StockLedgerArray;
                    }


                    //Item Array
                    StockLedgerDTO = new StockLedgerDTO();
                    StockLedgerDTO.StockLedgerStockLedgerNumber = SizingProduction.ProductionNumber;
                    StockLedgerDTO.StockLedgerStockLedgerDate = SizingProductionDTO.SizingProductionProductionDate;
                    StockLedgerDTO.StockLedgerReferenceNumber = SizingProductionDTO.SizingProductionReferenceNumber;
                    StockLedgerDTO.StockLedgerReferenceDate = SizingProductionDTO.SizingProductionReferenceDate;
                    StockLedgerDTO.OUId = SizingProductionDTO.OUId;
                    OrganizationUnit OrganizationUnit = GenericDal.Get<OrganizationUnit>(SizingProductionDTO.OUId, LoginDTO);
                    StockLedgerDTO.CurrencyId = OrganizationUnit.Currency.Id;
                    StockLedgerDTO.BizTransactionTypeId = SizingProductionDTO.BizTransactionTypeId;
                    StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectSizingProduction;
                    StockLedgerDTO.StockLedgerObjectId = SizingProduction.Id;
                    StockLedgerDTO.StockLedgerLocationType = 0;
                    StockLedgerDTO.PartyBranchId = -1;
                    StockLedgerDTO.StoreId = BizTransaction.Store.Id;
                    StockLedgerDTO.WorkCenterId = SizingProductionDTO.WorkCenterId;
                    // IndentDetail is loaded by the DTO's IndentDetailId and supplies item, SKU,
                    // stock UOM and rate. The store comes from the transaction type, not from the
                    // document.
                    IndentDetail IndentDetail = GenericDal.Get<IndentDetail>(SizingProductionDTO.IndentDetailId, LoginDTO);
                    StockLedgerDTO.ItemId = IndentDetail.Item.Id;
                    StockLedgerDTO.SKUId = IndentDetail.SKU.Id;
                    if (BIZTransactionClass.StockPostType == 0)
                    {
                        StockLedgerDTO.StockLedgerStockPostType = 0; // output type is 0 and input type is 1
                    }
                    else if (BIZTransactionClass.StockPostType == 1)
                    {
                        StockLedgerDTO.StockLedgerStockPostType = 1;
                    }
                    // An output quantity of 60 gives 60 in good, transaction, actual and old
                    // quantity. The weight is the sized weight, and the posted value is 0 × 60 =
                    // 0.
                    StockLedgerDTO.StockLedgerGoodQuantity = SizingProductionDTO.SizingProductionOutputQty;
                    StockLedgerDTO.StockLedgerTransactionQuantity = SizingProductionDTO.SizingProductionOutputQty;
                    StockLedgerDTO.StockLedgerTransactionActualQuantity = SizingProductionDTO.SizingProductionOutputQty;
                    StockLedgerDTO.UOMId = IndentDetail.Item.StockUOM.Id;
                    StockLedgerDTO.TransactionUOMId = IndentDetail.Item.StockUOM.Id;
                    StockLedgerDTO.StockLedgerConversionFactor = 1.0000;
                    StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                    StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                    StockLedgerDTO.StockLedgerWeight = SizingProductionDTO.SizingProductionSizedWeight;
                    StockLedgerDTO.StockLedgerPackQuantity = 0;
                    StockLedgerDTO.AllocationId = -1;
                    StockLedgerDTO.StockLedgerOldQuantity = SizingProductionDTO.SizingProductionOutputQty;
                    StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                    StockLedgerDTO.StockLedgerReworkQuantity = 0;
                    StockLedgerDTO.StockLedgerOtherQuantity = 0;
                    StockLedgerDTO.StockLedgerRate = IndentDetail.Rate;
                    StockLedgerDTO.StockLedgerPostedCost = 0;
                    StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;

                    StockLedgerArray.Add(StockLedgerDTO);

                }
                else if (EntityId == EntityConstant.ObjectWeavingProduction)
                {
                    // The weaving branch uses the same checks and builds the same single row as
                    // warping. The indent detail comes from the first WeavingProductionDetailArray
                    // entry, so at least one detail is needed. The row carries total calculated
                    // meters in every quantity field.
                    WeavingProductionDTO = CommonFunctionsClass.ConvertObjecttoAny<WeavingProductionDTO>(DTO);
                    WeavingProduction WeavingProduction = new WeavingProduction();
                    WeavingProduction = CommonFunctionsClass.ConvertObjecttoAny<WeavingProduction>(POCO);
                    AdminDAL.Poco.BIZTransactionType BizTransaction = GenericDal.Get<AdminDAL.Poco.BIZTransactionType>(WeavingProduction.BizTransactionType.Id, LoginDTO);
                    if (BizTransaction.StockPostType == 1)
                    {
                        return StockLedgerArray;
                    }
                    FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass BIZTransactionClass = GenericDal.Get
                        <FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass>(BizTransaction.BIZTransactionTypeClassId, LoginDTO);
                    if (BIZTransactionClass.StockPostType == 0 || BIZTransactionClass.StockPostType == 1 || BIZTransactionClass.StockPostType == 3 || BIZTransactionClass.StockPostType == 4)
                    {
                    }
                    else if (BIZTransactionClass.StockPostType == 2)
                    {
                        return StockLedgerArray;
                    }


                    //Item Array
                    StockLedgerDTO = new StockLedgerDTO();
                    StockLedgerDTO.StockLedgerStockLedgerNumber = WeavingProduction.Number;
                    StockLedgerDTO.StockLedgerStockLedgerDate = WeavingProductionDTO.WeavingProductionDate;
                    StockLedgerDTO.StockLedgerReferenceNumber = WeavingProductionDTO.WeavingProductionReferenceNumber;
                    StockLedgerDTO.StockLedgerReferenceDate = WeavingProductionDTO.WeavingProductionReferenceDate;
                    StockLedgerDTO.OUId = WeavingProductionDTO.OUId;
                    OrganizationUnit OrganizationUnit = GenericDal.Get<OrganizationUnit>(WeavingProductionDTO.OUId, LoginDTO);
                    StockLedgerDTO.CurrencyId = OrganizationUnit.Currency.Id;
                    StockLedgerDTO.BizTransactionTypeId = WeavingProductionDTO.BizTransactionTypeId;
                    StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectWeavingProduction;
                    StockLedgerDTO.StockLedgerObjectId = WeavingProduction.Id;
                    StockLedgerDTO.StockLedgerLocationType = 0;
                    StockLedgerDTO.PartyBranchId = -1;
                    StockLedgerDTO.StoreId = BizTransaction.Store.Id;
                    StockLedgerDTO.WorkCenterId = WeavingProductionDTO.WorkCenterId;
                    IndentDetail IndentDetail = GenericDal.Get<IndentDetail>(WeavingProductionDTO.WeavingProductionDetailArray[0].IndentDetailId, LoginDTO);
                    StockLedgerDTO.ItemId = IndentDetail.Item.Id;
                    StockLedgerDTO.SKUId = IndentDetail.SKU.Id;
                    if (BIZTransactionClass.StockPostType == 0)
                    {
                        StockLedgerDTO.StockLedgerStockPostType = 0; // output type is 0 and input type is 1
                    }
                    else if (BIZTransactionClass.StockPostType == 1)
                    {
                        StockLedgerDTO.StockLedgerStockPostType = 1;
                    }
                    StockLedgerDTO.StockLedgerGoodQuantity = WeavingProductionDTO.WeavingProductionTotalCalculatedMeters;
                    StockLedgerDTO.StockLedgerTransactionQuantity = WeavingProductionDTO.WeavingProductionTotalCalculatedMeters;
                    StockLedgerDTO.StockLedgerTransactionActualQuantity = WeavingProductionDTO.WeavingProductionTotalCalculatedMeters;
                    StockLedgerDTO.UOMId = IndentDetail.Item.StockUOM.Id;
                    StockLedgerDTO.TransactionUOMId = IndentDetail.Item.StockUOM.Id;
                    StockLedgerDTO.StockLedgerConversionFactor = 1.0000;
                    StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                    StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                    // StockLedgerWeight receives the total calculated picks. With 150 calculated
                    // meters, every quantity field holds 150 and the posted value is 0 × 150 = 0.
                    StockLedgerDTO.StockLedgerWeight = WeavingProductionDTO.WeavingProductionTotalCalculatedPicks;
                    StockLedgerDTO.StockLedgerPackQuantity = 0;
                    StockLedgerDTO.AllocationId = -1;
                    StockLedgerDTO.StockLedgerOldQuantity = WeavingProductionDTO.WeavingProductionTotalCalculatedMeters;
                    StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                    StockLedgerDTO.StockLedgerReworkQuantity = 0;
                    StockLedgerDTO.StockLedgerOtherQuantity = 0;
                    StockLedgerDTO.StockLedgerRate = IndentDetail.Rate;
                    StockLedgerDTO.StockLedgerPostedCost = 0;
                    StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;

                    StockLedgerArray.Add(StockLedgerDTO);

                }
                else if (EntityId == -1399999242)
                {
                    // The branch for EntityId -1399999242 reads a HeatDTO and a Heat. A type
                    // StockPostType of 1 and a class StockPostType of 2 return the empty list. Any
                    // other class value goes on, with the direction set only for 0 and 1. One row
                    // is built per POCO heat detail.
                    HeatDTO = CommonFunctionsClass.ConvertObjecttoAny<HeatDTO>(DTO);
                    Heat Heat = new Heat();
                    Heat = CommonFunctionsClass.ConvertObjecttoAny<Heat>(POCO);

                    AdminDAL.Poco.BIZTransactionType BizTransaction = GenericDal.Get<AdminDAL.Poco.BIZTransactionType>(Heat.BizTransactionType.Id, LoginDTO);
                    if (BizTransaction.StockPostType == 1)
                    {
                        return StockLedgerArray;
                    }
                    FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass BIZTransactionClass = GenericDal.Get
                        <FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass>(BizTransaction.BIZTransactionTypeClassId, LoginDTO);
                    if (BIZTransactionClass.StockPostType == 2)
                    {
                        return StockLedgerArray;
                    }
                    for (int i = 0; i < Heat.HeatDetailArray.Count; i++)
                    {
                        //Item Array
                        StockLedgerDTO = new StockLedgerDTO();
                        // The header number and date double as reference number and date. The OU,
                        // store and id come from the POCO, and the currency and transaction type
                        // id come from the loaded type.
                        StockLedgerDTO.StockLedgerStockLedgerNumber = Heat.Number;
                        StockLedgerDTO.StockLedgerStockLedgerDate = Heat.Date;
                        StockLedgerDTO.StockLedgerReferenceNumber = Heat.Number;
                        StockLedgerDTO.StockLedgerReferenceDate = Heat.Date;
                        StockLedgerDTO.OUId = Heat.OU.Id;
                        StockLedgerDTO.CurrencyId = BizTransaction.Currency.Id;
                        StockLedgerDTO.BizTransactionTypeId = BizTransaction.Id;
                        StockLedgerDTO.ObjectTypeId = -1399999242;
                        StockLedgerDTO.StockLedgerObjectId = Heat.Id;
                        StockLedgerDTO.StockLedgerLocationType = 0;
                        StockLedgerDTO.PartyBranchId = -1;
                        StockLedgerDTO.StoreId = Heat.Store.Id;
                        StockLedgerDTO.WorkCenterId = -1;
                        StockLedgerDTO.ItemId = Heat.HeatDetailArray[i].Item.Id;
                        StockLedgerDTO.SKUId = Heat.HeatDetailArray[i].SKU.Id;
                        if (BIZTransactionClass.StockPostType == 0)
                        {
                            StockLedgerDTO.StockLedgerStockPostType = 0; // output type is 0 and input type is 1
                        }
                        else if (BIZTransactionClass.StockPostType == 1)
                        {
                            StockLedgerDTO.StockLedgerStockPostType = 1;
                        }
                        // Each heat detail's Quantity fills the good, transaction, actual and
                        // weight fields alike, so a detail of 7.5 books 7.5 in each. The UOM is
                        // read from the DTO's HeatDetailArray at the same index, so DTO and POCO
                        // details must align. The rate is the item's LastPurchaseRate, with posted
                        // cost 0.
                        StockLedgerDTO.StockLedgerGoodQuantity = Heat.HeatDetailArray[i].Quantity;
                        StockLedgerDTO.StockLedgerTransactionQuantity = Heat.HeatDetailArray[i].Quantity;
                        StockLedgerDTO.StockLedgerTransactionActualQuantity = Heat.HeatDetailArray[i].Quantity;
                        StockLedgerDTO.UOMId = HeatDTO.HeatDetailArray[i].ItemStockUOMId;
                        StockLedgerDTO.TransactionUOMId = HeatDTO.HeatDetailArray[i].ItemStockUOMId;
                        StockLedgerDTO.StockLedgerConversionFactor = 1.0000;
                        StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                        StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                        StockLedgerDTO.StockLedgerWeight = Heat.HeatDetailArray[i].Quantity;
                        StockLedgerDTO.StockLedgerPackQuantity = 0;
                        StockLedgerDTO.AllocationId = -1;
                        StockLedgerDTO.StockLedgerOldQuantity = 0;
                        StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                        StockLedgerDTO.StockLedgerReworkQuantity = 0;
                        StockLedgerDTO.StockLedgerOtherQuantity = 0;
                        StockLedgerDTO.StockLedgerRate = Heat.HeatDetailArray[i].Item.LastPurchaseRate;
                        StockLedgerDTO.StockLedgerPostedCost = 0;
                        StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;
                        // Rows link to their heat detail through ObjectDetailTypeId -1399999240
                        // and the detail's id. These are set just before the row is added.
                        StockLedgerDTO.ObjectDetailTypeId = -1399999240;
                        StockLedgerDTO.StockLedgerObjectDetailId = Heat.HeatDetailArray[i].Id;
                        StockLedgerArray.Add(StockLedgerDTO);
                    }
                }
                else if (EntityId == EntityConstant.ObjectInspection)
                {
                    // The inspection branch uses the same checks as warping, then builds one row
                    // from the first inspection detail only. With no details no row is added,
                    // although the type, class and organization unit have already been loaded. The
                    // row's store comes from the transaction type.
                    InspectionDTO = CommonFunctionsClass.ConvertObjecttoAny<TalraVia.DTO.Inspection.InspectionDTO>(DTO);
                    Inspection Inspection = new Inspection();
                    Inspection = CommonFunctionsClass.ConvertObjecttoAny<Inspection>(POCO);

                    AdminDAL.Poco.BIZTransactionType BizTransaction = GenericDal.Get<AdminDAL.Poco.BIZTransactionType>(Inspection.BizTransactionType.Id, LoginDTO);
                    if (BizTransaction.StockPostType == 1)
                    {
                        return StockLedgerArray;
                    }
                    FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass BIZTransactionClass = GenericDal.Get
                        <FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass>(BizTransaction.BIZTransactionTypeClassId, LoginDTO);
                    if (BIZTransactionClass.StockPostType == 0 || BIZTransactionClass.StockPostType == 1 || BIZTransactionClass.StockPostType == 3 || BIZTransactionClass.StockPostType == 4)
                    {
                    }
                    else if (BIZTransactionClass.StockPostType == 2)
                    {
                        return StockLedgerArray;
                    }


                    //Item Array
                    StockLedgerDTO = new StockLedgerDTO();
                    StockLedgerDTO.StockLedgerStockLedgerNumber = Inspection.Number;
                    StockLedgerDTO.StockLedgerStockLedgerDate = Inspection.Date;
                    StockLedgerDTO.StockLedgerReferenceNumber = Inspection.ReferenceNumber;
                    StockLedgerDTO.StockLedgerReferenceDate = Inspection.ReferenceDate;
                    StockLedgerDTO.OUId = InspectionDTO.OUId;
                    OrganizationUnit OrganizationUnit = GenericDal.Get<OrganizationUnit>(InspectionDTO.OUId, LoginDTO);
                    StockLedgerDTO.CurrencyId = OrganizationUnit.Currency.Id;
                    StockLedgerDTO.BizTransactionTypeId = InspectionDTO.BizTransactionTypeId;
                    StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectInspection;
                    StockLedgerDTO.StockLedgerObjectId = Inspection.Id;
                    StockLedgerDTO.StockLedgerLocationType = 0;
                    StockLedgerDTO.PartyBranchId = -1;
                    StockLedgerDTO.StoreId = BizTransaction.Store.Id;
                    StockLedgerDTO.WorkCenterId = InspectionDTO.WorkCenterId;
                    if (InspectionDTO.InspectionDetailArray.Count != 0)
                    {
                        // ItemId and SKUId come from the DTO's first detail; any later details add
                        // nothing to the ledger.
                        StockLedgerDTO.ItemId = InspectionDTO.InspectionDetailArray[0].ItemId;
                        StockLedgerDTO.SKUId = InspectionDTO.InspectionDetailArray[0].SkuId;
                        if (BIZTransactionClass.StockPostType == 0)
                        {
                            StockLedgerDTO.StockLedgerStockPostType = 0; // output type is 0 and input type is 1
                        }
                        else if (BIZTransactionClass.StockPostType == 1)
                        {
                            StockLedgerDTO.StockLedgerStockPostType = 1;
                        }
                        // The first detail's document quantity fills every quantity field and the
                        // weight. UOM and transaction UOM are -1, the rate is fixed at 1, and
                        // posted cost 0 gives posted value 0. With a document quantity of 40, the
                        // row books 40 in each field.
                        StockLedgerDTO.StockLedgerGoodQuantity = InspectionDTO.InspectionDetailArray[0].InspectionDetailDocumentQuantity;
                        StockLedgerDTO.StockLedgerTransactionQuantity = InspectionDTO.InspectionDetailArray[0].InspectionDetailDocumentQuantity;
                        StockLedgerDTO.StockLedgerTransactionActualQuantity = InspectionDTO.InspectionDetailArray[0].InspectionDetailDocumentQuantity;
                        StockLedgerDTO.UOMId = -1;
                        StockLedgerDTO.TransactionUOMId = -1;
                        StockLedgerDTO.StockLedgerConversionFactor = 1.0000;
                        StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                        StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                        StockLedgerDTO.StockLedgerWeight = InspectionDTO.InspectionDetailArray[0].InspectionDetailDocumentQuantity;
                        StockLedgerDTO.StockLedgerPackQuantity = 0;
                        StockLedgerDTO.AllocationId = -1;
                        StockLedgerDTO.StockLedgerOldQuantity = InspectionDTO.InspectionDetailArray[0].InspectionDetailDocumentQuantity;
                        StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                        StockLedgerDTO.StockLedgerReworkQuantity = 0;
                        StockLedgerDTO.StockLedgerOtherQuantity = 0;
                        StockLedgerDTO.StockLedgerRate = 1;
                        StockLedgerDTO.StockLedgerPostedCost = 0;
                        StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;

                        StockLedgerArray.Add(StockLedgerDTO);
                    }
                }
                else if (EntityId == -1399999237)
                {
                    
                    // The branch for EntityId -1399999237 reads a CastingDTO and a Casting. It
                    // loads no transaction type or class, so nothing can stop it. When the casting
                    // has details, the Pattern of the first detail is loaded, and each pattern
                    // detail becomes one input row whose quantity is the number of casting details
                    // in the DTO.
                    TalraVia.DTO.Casting.CastingDTO CastingDTO = CommonFunctionsClass.ConvertObjecttoAny<TalraVia.DTO.Casting.CastingDTO>(DTO);
                    Casting Casting = new Casting();
                    Casting = CommonFunctionsClass.ConvertObjecttoAny<Casting>(POCO);

                    if (Casting.CastingDetailArray.Count != 0)
                    {
                        Pattern Pattern = GenericDal.Get<Pattern>(Casting.CastingDetailArray[0].Pattern.Id, LoginDTO);
                        for (int i = 0; i < Pattern.PatternDetailArray.Count; i++)
                        {
                            //Item Array
                            StockLedgerDTO = new StockLedgerDTO();
                            // The pattern Code serves as both ledger number and reference number,
                            // and both dates are DateTime.Now at build time. The OU is the login's
                            // WorkOUId. The object id and detail id are -1, under object types
                            // -1399999249 and -1399999247.
                            StockLedgerDTO.StockLedgerStockLedgerNumber = Pattern.Code;
                            StockLedgerDTO.StockLedgerStockLedgerDate = DateTime.Now;
                            StockLedgerDTO.StockLedgerReferenceNumber = Pattern.Code;
                            StockLedgerDTO.StockLedgerReferenceDate = DateTime.Now;
                            StockLedgerDTO.OUId = LoginDTO.WorkOUId;
                            StockLedgerDTO.CurrencyId = -1;
                            StockLedgerDTO.BizTransactionTypeId = Casting.BizTransactionType.Id;
                            StockLedgerDTO.ObjectTypeId = -1399999249;
                            StockLedgerDTO.StockLedgerObjectId = -1;
                            StockLedgerDTO.StockLedgerLocationType = 0;
                            StockLedgerDTO.PartyBranchId = -1;
                            // The store is the DTO's StoreId and the transaction type is the
                            // POCO's; these are the only document values on the row besides the
                            // count.
                            StockLedgerDTO.StoreId = CastingDTO.StoreId;
                            StockLedgerDTO.WorkCenterId = -1;
                            StockLedgerDTO.ItemId = Pattern.PatternDetailArray[i].Item.Id;
                            StockLedgerDTO.SKUId = Pattern.PatternDetailArray[i].SKU.Id;
                            StockLedgerDTO.StockLedgerStockPostType = 1; // output type is 0 and input type is 1
                            // The quantity is a count of casting details, not a measured amount.
                            // Three casting details and a pattern with two items give two rows,
                            // each booking 3 in the good, transaction, actual and weight fields,
                            // with rate 1 and posted value 0.
                            StockLedgerDTO.StockLedgerGoodQuantity = CastingDTO.CastingDetailArray.Count;
                            StockLedgerDTO.StockLedgerTransactionQuantity = CastingDTO.CastingDetailArray.Count;
                            StockLedgerDTO.StockLedgerTransactionActualQuantity = CastingDTO.CastingDetailArray.Count;
                            StockLedgerDTO.UOMId = -1;
                            StockLedgerDTO.TransactionUOMId = -1;
                            StockLedgerDTO.StockLedgerConversionFactor = 1.0000;
                            StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                            StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                            StockLedgerDTO.StockLedgerWeight = CastingDTO.CastingDetailArray.Count;
                            StockLedgerDTO.StockLedgerPackQuantity = 0;
                            StockLedgerDTO.AllocationId = -1;
                            StockLedgerDTO.StockLedgerOldQuantity = 0;
                            StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                            StockLedgerDTO.StockLedgerReworkQuantity = 0;
                            StockLedgerDTO.StockLedgerOtherQuantity = 0;
                            StockLedgerDTO.StockLedgerRate = 1;
                            StockLedgerDTO.StockLedgerPostedCost = 0;
                            StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;
                            StockLedgerDTO.ObjectDetailTypeId = -1399999247;
                            StockLedgerDTO.StockLedgerObjectDetailId = -1;
                            StockLedgerArray.Add(StockLedgerDTO);
                        }
                    }
                }

                // The rows are serialized to JSON into DataDetailRecord, then validated together
                // with the typed DTOs and EntityId. A branch that built no rows still reaches this
                // point and calls ValidationCheckingOfStockLedger with an empty list.
                DataDetailRecord = CommonFunctionsClass.SerializeJson(StockLedgerArray);
                ValidationCheckingOfStockLedger(JobCardDTO, MMHeadDTO, PackingDTO, ProcessingProductionDTO, ProductionDTO, WarpingProductionDTO, SizingProductionDTO, WeavingProductionDTO, HeatDTO,
                    EntityId, LoginDTO, StockLedgerArray, GenericDal);
                return StockLedgerArray;
            }
            catch (Exception e)
            {
                // Exceptions from any branch, including the NotAcceptableException and
                // MethodNotAllowedException raised above, reach the caller through this rethrow.
                throw e;
            }
            finally
            {
                // The finally block runs after every return and every throw, and clears the two
                // helper references created at the start.
                CommonFunctionsClass = null;
                GenericBLL = null;
            }
        }
    }
}
