/*
 * Turns a document passed as a plain object into StockLedgerDTO rows, chosen by EntityId, and
 * saves them through StockLedgerBLL.StockLedgerSave in one call. Each branch first converts the
 * object with CommonFunctionFrameDAL.ConvertObjecttoAny. Every branch except job cards then reads
 * the BIZTransactionType and its BIZTransactionClass through GenericDal, which decide whether
 * posting is skipped, allowed or rejected. Rows are filled field by field from the header and from
 * each detail or item line, always with conversion factor 1 and location type 0. An early return
 * of true leaves the ledger untouched, while falling through saves whatever the list holds, even
 * when it is empty.
 */
using System;
using System.Collections.Generic;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Poco.BIZTransactionClass;
using Evrenia.MMBLL.Item;
using Evrenia.MMBLL.JobCard;
using Evrenia.MMBLL.MMHead;
using Evrenia.MMBLL.Pack;
using Evrenia.MMBLL.ProcessingProduction;
using Evrenia.MMBLL.Production;
using TalraVia.DTO.JobCard;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Pack;
using TalraVia.DTO.ProcessingProduction;
using TalraVia.DTO.Production;
using TalraVia.DTO.Stock;
using TalraVia.Poco;

namespace Evrenia.MMBLL.Stock
{
    public partial class StockLib : IStockLib
    {
        #region Stock Ledger Posting

        /// <summary>
        /// Returns true on every path that does not throw, whether rows were saved or posting was
        /// skipped, so the result alone cannot tell the two apart. An EntityId matching none of the
        /// five constants builds no rows and still reaches the save call with an empty list.
        /// GenericDal and LoginDTO go to every lookup and to the save, so all reads and the final
        /// write use the same data access object.
        /// </summary>
        public bool StockLedgerPosting(Object DTO, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            // Both helpers are created for each call, and the finally block drops these references
            // whether the method returns or throws.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockLedgerBLL StockLedgerBLL = new StockLedgerBLL();
            try
            {
                // Holds every row built by the branches below and is written only by the single
                // save call at the end. Any early return therefore discards what it already holds.
                List<StockLedgerDTO> StockLedgerDTOList = new List<StockLedgerDTO>();
                // Acts as the current row. Each branch replaces it with a new instance before
                // filling it, so rows already added to the list are never changed afterwards.
                StockLedgerDTO StockLedgerDTO = new StockLedgerDTO();

                // Job cards are the only entity posted without reading BIZTransactionType or
                // BIZTransactionClass. The class id carried on the DTO itself decides whether any
                // rows are built.
                if (EntityId == EntityConstant.ObjectJobCard)
                {
                    JobCardDTO JobCardDTO = new JobCardDTO();
                    JobCardDTO = CommonFunctionFrameDAL.ConvertObjecttoAny<JobCardDTO>(DTO);
                    // An empty detail list produces no rows, but execution still continues to the
                    // save call with the empty list.
                    if (JobCardDTO.JobCardDetailArray.Count > 0)
                    {
                        // Only the ProcessingJobCard class posts stock. Any other class leaves the
                        // list empty.
                        if (JobCardDTO.BizTransactionTypeBIZTransactionTypeClassId == BizTransactionClassConstant.ProcessingJobCard)
                        {
                            for (int i = 0; i < JobCardDTO.JobCardDetailArray.Count; i++)
                            {
                                // A fresh instance per detail keeps each list entry independent of
                                // the next one.
                                StockLedgerDTO = new StockLedgerDTO();
                                StockLedgerDTO.StockLedgerStockLedgerNumber = JobCardDTO.JobCardJobCardNumber;
                                StockLedgerDTO.StockLedgerStockLedgerDate = JobCardDTO.JobCardJobCardDate;
                                StockLedgerDTO.StockLedgerReferenceNumber = JobCardDTO.JobCardReferenceNumber;
                                StockLedgerDTO.StockLedgerReferenceDate = JobCardDTO.JobCardReferenceDate;
                                // Store and work center come from the job card header, so every
                                // detail row posts to the same place.
                                StockLedgerDTO.OUId = JobCardDTO.OUId;
                                StockLedgerDTO.BizTransactionTypeId = JobCardDTO.BizTransactionTypeId;
                                StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectJobCard;
                                StockLedgerDTO.StockLedgerObjectId = JobCardDTO.JobCardId;
                                StockLedgerDTO.StockLedgerLocationType = 0;
                                StockLedgerDTO.StoreId = JobCardDTO.StoreId;
                                StockLedgerDTO.WorkCenterId = JobCardDTO.WorkCenterId;
                                StockLedgerDTO.PartyBranchId = -1;
                                StockLedgerDTO.ItemId = JobCardDTO.JobCardDetailArray[i].ItemId;
                                StockLedgerDTO.SKUId = JobCardDTO.JobCardDetailArray[i].SKUId;
                                // Job card rows always use post type 1 and never take it from a
                                // transaction class.
                                StockLedgerDTO.StockLedgerStockPostType = 1;
                                // The transaction, actual and base quantities all come from the
                                // detail total. With factor 1, a total of 12 gives
                                // StockLedgerQuantity 12.
                                StockLedgerDTO.StockLedgerTransactionQuantity = JobCardDTO.JobCardDetailArray[i].JobCardDetailTotalQuantity;
                                StockLedgerDTO.StockLedgerTransactionActualQuantity = JobCardDTO.JobCardDetailArray[i].JobCardDetailTotalQuantity;
                                StockLedgerDTO.UOMId = JobCardDTO.JobCardDetailArray[i].UOMId;
                                StockLedgerDTO.StockLedgerConversionFactor = 1;
                                StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                                // Weight is the detail's total weight, whereas every MMHead row
                                // below posts weight 0.
                                StockLedgerDTO.StockLedgerWeight = JobCardDTO.JobCardDetailArray[i].JobCardDetailTotalWeight;

                                StockLedgerDTOList.Add(StockLedgerDTO);
                            }
                        }
                    }
                }
                else if (EntityId == EntityConstant.ObjectMMHead)
                {
                    // MMHead documents pass the most checks: transaction type, then transaction
                    // class, then per-item settings. Some of these rules stop posting for the
                    // whole document.
                    MMHeadDTO MMHeadDTO = new MMHeadDTO();
                    MMHeadDTO = CommonFunctionFrameDAL.ConvertObjecttoAny<MMHeadDTO>(DTO);
                    // The type and class lookups run only when there is at least one detail. With
                    // no details nothing is read, and an empty list is saved.
                    if (MMHeadDTO.MMDetailArray.Count > 0)
                    {
                        BIZTransactionType BIZTransactionType = new BIZTransactionType();
                        BIZTransactionType = GenericDal.Get<BIZTransactionType>(MMHeadDTO.BizTransactionTypeId, LoginDTO);
                        // A transaction type with StockPostType 1 turns posting off for the whole
                        // document before the class is even read.
                        if (BIZTransactionType.StockPostType == 1)
                            return true;
                        BIZTransactionClass BIZTransactionClass = new BIZTransactionClass();
                        BIZTransactionClass = GenericDal.Get<BIZTransactionClass>(BIZTransactionType.BIZTransactionTypeClassId, LoginDTO);
                        // A class StockPostType of 2 also ends the call without saving. Unlike the
                        // Packing and production branches, other class values are not rejected
                        // here; they are handled inside the loop.
                        if (BIZTransactionClass.StockPostType == 2)
                        {
                            return true;
                        }

                        // Details are processed in order. This matters because a
                        // TransferStockPostType of 3 stops the loop at the first line whose item
                        // takes part in posting.
                        for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                        {
                            TalraVia.Poco.Item Item = new TalraVia.Poco.Item();
                            // The item master is read once per detail line. Its IsStockPosting
                            // flag and PurchaseUOM decide whether the line is posted and how its
                            // quantities are computed.
                            Item = GenericDal.Get<TalraVia.Poco.Item>(MMHeadDTO.MMDetailArray[i].ItemId, LoginDTO);
                               
                            if(BIZTransactionClass.StockPostType == 2)
                            {
                                return true;
                            }
                            
                            // A line whose item has a non-zero IsStockPosting is skipped entirely
                            // and adds no row.
                            if (Item.IsStockPosting == 0)
                            {
                                // Class post types 3 and 4 are handled through the transaction
                                // type's TransferStockPostType. Every other class value goes to
                                // the single-row path in the else branch further down.
                                if (BIZTransactionClass.StockPostType == 3 || BIZTransactionClass.StockPostType == 4)
                                {
                                    // Returns true from inside the loop. Rows already collected
                                    // for earlier details are never saved, and later details are
                                    // not examined.
                                    if (BIZTransactionType.TransferStockPostType == 3)
                                    {
                                        return true;
                                    }
                                    else if (BIZTransactionType.TransferStockPostType == 2)
                                    {
                                        // TransferStockPostType 2 writes two rows per line. Pass 0
                                        // writes post type 0 against ToStoreId, and pass 1 writes
                                        // post type 1 against FromStoreId. Store and post type are
                                        // the only fields that differ between the two.
                                        for (int ij = 0; ij < 2; ij++)
                                        {
                                            // A new instance per pass is required. Reusing one
                                            // would let the second pass change the row already
                                            // added by the first.
                                            StockLedgerDTO = new StockLedgerDTO();
                                            StockLedgerDTO.StockLedgerStockLedgerNumber = MMHeadDTO.MMHeadNumber;
                                            StockLedgerDTO.StockLedgerStockLedgerDate = MMHeadDTO.MMHeadDate;
                                            StockLedgerDTO.StockLedgerReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                                            StockLedgerDTO.StockLedgerReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                                            StockLedgerDTO.OUId = MMHeadDTO.OUId;
                                            StockLedgerDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                            StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectMMHead;
                                            StockLedgerDTO.StockLedgerObjectId = MMHeadDTO.MMHeadId;
                                            // AllocationId is carried only on MMHead rows; the
                                            // other entity branches do not set it.
                                            StockLedgerDTO.AllocationId = MMHeadDTO.AllocationId;
                                            StockLedgerDTO.StockLedgerLocationType = 0;
                                            StockLedgerDTO.WorkCenterId = -1;
                                            StockLedgerDTO.PartyBranchId = -1;
                                            StockLedgerDTO.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                            StockLedgerDTO.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                                            if (ij == 0)
                                            {
                                                StockLedgerDTO.StockLedgerStockPostType = 0;
                                                StockLedgerDTO.StoreId = MMHeadDTO.ToStoreId;
                                            }
                                            else
                                            {
                                                StockLedgerDTO.StockLedgerStockPostType = 1;
                                                StockLedgerDTO.StoreId = MMHeadDTO.FromStoreId;
                                            }
                                            // Quantity comes from the transaction actual quantity
                                            // with factor 1, so a line of 8 units gives
                                            // StockLedgerQuantity 8 on both rows.
                                            StockLedgerDTO.StockLedgerTransactionQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                                            StockLedgerDTO.UOMId = MMHeadDTO.MMDetailArray[i].TransactionUOMId;
                                            StockLedgerDTO.StockLedgerConversionFactor = 1;
                                            StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                                            StockLedgerDTO.StockLedgerTransactionActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                                            // Good quantity is divided by the line's quantity
                                            // conversion and is not rounded here. A good quantity
                                            // of 10 with conversion 4 gives 2.5.
                                            StockLedgerDTO.StockLedgerGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                            StockLedgerDTO.StockLedgerWeight = 0;
                                            StockLedgerDTO.StockLedgerActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailActualQuantity;
                                            StockLedgerDTO.StockLedgerRate = MMHeadDTO.MMDetailArray[i].MMDetailRate;
                                            StockLedgerDTO.CurrencyId = MMHeadDTO.MMDetailArray[i].TransactionCurrencyId;
                                            StockLedgerDTO.RatePerUOMId = MMHeadDTO.MMDetailArray[i].TransactionRateUOMId;
                                            StockLedgerDTO.StockLedgerRateConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailRateConversion;
                                            StockLedgerDTO.StockLedgerPostedCost = MMHeadDTO.MMDetailArray[i].MMDetailItemPostedCost;
                                            // Material cost mirrors the posted cost, while
                                            // StockLedgerCost takes the line's net cost.
                                            StockLedgerDTO.StockLedgerMaterialCost = StockLedgerDTO.StockLedgerPostedCost;
                                            StockLedgerDTO.StockLedgerCost = MMHeadDTO.MMDetailArray[i].MMDetailItemNetCost;
                                            // Posted value is posted cost times the converted good
                                            // quantity. With cost 6 and good quantity 2.5 it is
                                            // 15.
                                            StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;
                                            StockLedgerDTO.PackId = MMHeadDTO.MMDetailArray[i].PackId;

                                            // Movement types add every row built here. Other types
                                            // must pass the class and line post type match below.
                                            if (BIZTransactionType.IsMovementType == 1)
                                            {
                                                StockLedgerDTOList.Add(StockLedgerDTO);
                                            }
                                            else
                                            {
                                                // In this branch the class post type is 3 or 4, so
                                                // neither side of this test can hold, and rows are
                                                // added only for movement types.
                                                if ((BIZTransactionClass.StockPostType == 0 && MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2) || (BIZTransactionClass.StockPostType == 1 && MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1))
                                                {
                                                    StockLedgerDTOList.Add(StockLedgerDTO);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Any TransferStockPostType other than 2 or 3 writes one
                                        // row per line against the document's StoreId.
                                        StockLedgerDTO = new StockLedgerDTO();
                                        StockLedgerDTO.StockLedgerStockLedgerNumber = MMHeadDTO.MMHeadNumber;
                                        StockLedgerDTO.StockLedgerStockLedgerDate = MMHeadDTO.MMHeadDate;
                                        StockLedgerDTO.StockLedgerReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                                        StockLedgerDTO.StockLedgerReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                                        StockLedgerDTO.OUId = MMHeadDTO.OUId;
                                        StockLedgerDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                        StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectMMHead;
                                        StockLedgerDTO.StockLedgerObjectId = MMHeadDTO.MMHeadId;
                                        StockLedgerDTO.AllocationId = MMHeadDTO.AllocationId;
                                        StockLedgerDTO.StockLedgerLocationType = 0;
                                        StockLedgerDTO.StoreId = MMHeadDTO.StoreId;
                                        StockLedgerDTO.WorkCenterId = -1;
                                        StockLedgerDTO.PartyBranchId = -1;
                                        StockLedgerDTO.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                        StockLedgerDTO.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                                        // The row's post type is copied unchanged from the
                                        // transaction type's TransferStockPostType rather than
                                        // from the class.
                                        StockLedgerDTO.StockLedgerStockPostType = BIZTransactionType.TransferStockPostType;
                                        StockLedgerDTO.StockLedgerTransactionQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                                        StockLedgerDTO.UOMId = MMHeadDTO.MMDetailArray[i].TransactionUOMId;
                                        StockLedgerDTO.StockLedgerConversionFactor = 1;
                                        StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                                        StockLedgerDTO.StockLedgerTransactionActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                                        // Good quantity is divided by the conversion without
                                        // rounding, as in the two-row path, and it drives the
                                        // posted value below.
                                        StockLedgerDTO.StockLedgerGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                        StockLedgerDTO.StockLedgerWeight = 0;
                                        StockLedgerDTO.StockLedgerRate = MMHeadDTO.MMDetailArray[i].MMDetailRate;
                                        StockLedgerDTO.CurrencyId = MMHeadDTO.MMDetailArray[i].TransactionCurrencyId;
                                        StockLedgerDTO.RatePerUOMId = MMHeadDTO.MMDetailArray[i].TransactionRateUOMId;
                                        StockLedgerDTO.StockLedgerRateConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailRateConversion;
                                        StockLedgerDTO.StockLedgerPostedCost = MMHeadDTO.MMDetailArray[i].MMDetailItemPostedCost;
                                        StockLedgerDTO.StockLedgerMaterialCost = StockLedgerDTO.StockLedgerPostedCost;
                                        StockLedgerDTO.StockLedgerCost = MMHeadDTO.MMDetailArray[i].MMDetailItemNetCost;
                                        StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;
                                        StockLedgerDTO.PackId = MMHeadDTO.MMDetailArray[i].PackId;

                                        // The class post type is still 3 or 4 here, so only
                                        // movement types contribute rows on this path too.
                                        if (BIZTransactionType.IsMovementType == 1)
                                        {
                                            StockLedgerDTOList.Add(StockLedgerDTO);
                                        }
                                        else
                                        {
                                            if ((BIZTransactionClass.StockPostType == 0 && MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2) || (BIZTransactionClass.StockPostType == 1 && MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1))
                                            {
                                                StockLedgerDTOList.Add(StockLedgerDTO);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Class post types other than 2, 3 and 4 arrive here and build
                                    // one row per line against StoreId.
                                    StockLedgerDTO = new StockLedgerDTO();
                                    StockLedgerDTO.StockLedgerStockLedgerNumber = MMHeadDTO.MMHeadNumber;
                                    StockLedgerDTO.StockLedgerStockLedgerDate = MMHeadDTO.MMHeadDate;
                                    StockLedgerDTO.StockLedgerReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                                    StockLedgerDTO.StockLedgerReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                                    StockLedgerDTO.OUId = MMHeadDTO.OUId;
                                    StockLedgerDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                    StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectMMHead;
                                    StockLedgerDTO.StockLedgerObjectId = MMHeadDTO.MMHeadId;
                                    StockLedgerDTO.AllocationId = MMHeadDTO.AllocationId;
                                    StockLedgerDTO.StockLedgerLocationType = 0;
                                    StockLedgerDTO.StoreId = MMHeadDTO.StoreId;
                                    StockLedgerDTO.WorkCenterId = -1;
                                    StockLedgerDTO.PartyBranchId = -1;
                                    StockLedgerDTO.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                    StockLedgerDTO.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                                    // The class post type becomes the row's post type. If the
                                    // class value does not fit in a byte, Convert.ToByte throws
                                    // OverflowException, which leaves the method through the catch
                                    // block.
                                    StockLedgerDTO.StockLedgerStockPostType = Convert.ToByte(BIZTransactionClass.StockPostType);
                                    // When the line uses the item's purchase UOM, the quantities
                                    // are rebuilt by dividing by the quantity conversion and
                                    // rounding to the UOM's decimal places. Otherwise the line's
                                    // own figures are copied.
                                    if (Item.PurchaseUOM.Id == MMHeadDTO.MMDetailArray[i].TransactionUOMId)
                                    {
                                        // The transaction quantity is derived from
                                        // MMDetailActualQuantity, not MMDetailTransactionQuantity.
                                        // Math.Round with a digit count rounds half to even:
                                        // actual 25 with conversion 4 is 6.25, which stays 6.25 at
                                        // two decimals, becomes 6.2 at one and 6 at none.
                                        StockLedgerDTO.StockLedgerTransactionQuantity = Math.Round((MMHeadDTO.MMDetailArray[i].MMDetailActualQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion), MMHeadDTO.MMDetailArray[i].TransactionUOMNoOfDecimals);
                                        StockLedgerDTO.StockLedgerActualQuantity = Math.Round((MMHeadDTO.MMDetailArray[i].MMDetailActualQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion), MMHeadDTO.MMDetailArray[i].TransactionUOMNoOfDecimals);
                                        StockLedgerDTO.StockLedgerTransactionActualQuantity = Math.Round((MMHeadDTO.MMDetailArray[i].MMDetailActualQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion), MMHeadDTO.MMDetailArray[i].TransactionUOMNoOfDecimals);
                                        // Good quantity uses the same divisor and rounding, so the
                                        // posted value below is cost times this rounded figure.
                                        StockLedgerDTO.StockLedgerGoodQuantity = Math.Round((MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion), MMHeadDTO.MMDetailArray[i].TransactionUOMNoOfDecimals);
                                    }
                                    else
                                    {
                                        // Without a purchase UOM match, the transaction, actual,
                                        // transaction actual and good quantities are copied
                                        // unconverted.
                                        StockLedgerDTO.StockLedgerTransactionQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity;
                                        StockLedgerDTO.StockLedgerActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailActualQuantity;
                                        StockLedgerDTO.StockLedgerTransactionActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                                        StockLedgerDTO.StockLedgerGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity;
                                    }
                                    // Rejected, rework and other quantities are copied as entered
                                    // in both cases, without the conversion applied above.
                                    StockLedgerDTO.StockLedgerRejectedQuantity = MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity;
                                    StockLedgerDTO.StockLedgerReworkQuantity = MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity;
                                    StockLedgerDTO.StockLedgerOtherQuantity = MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity;
                                    // UOMId and TransactionUOMId both take the line's transaction
                                    // UOM, so the ledger quantity stays in that unit.
                                    StockLedgerDTO.UOMId = MMHeadDTO.MMDetailArray[i].TransactionUOMId;
                                    StockLedgerDTO.TransactionUOMId = MMHeadDTO.MMDetailArray[i].TransactionUOMId;
                                    StockLedgerDTO.StockLedgerConversionFactor = 1;
                                    // With factor 1 the base quantity equals the transaction
                                    // quantity, for example 6.25 in the rounded case above.
                                    StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                                    StockLedgerDTO.StockLedgerWeight = 0;
                                    StockLedgerDTO.StockLedgerRate = MMHeadDTO.MMDetailArray[i].MMDetailRate;
                                    StockLedgerDTO.CurrencyId = MMHeadDTO.MMDetailArray[i].TransactionCurrencyId;
                                    StockLedgerDTO.RatePerUOMId = MMHeadDTO.MMDetailArray[i].TransactionRateUOMId;
                                    StockLedgerDTO.StockLedgerRateConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailRateConversion;
                                    StockLedgerDTO.StockLedgerPostedCost = MMHeadDTO.MMDetailArray[i].MMDetailItemPostedCost;
                                    StockLedgerDTO.StockLedgerMaterialCost = StockLedgerDTO.StockLedgerPostedCost;
                                    StockLedgerDTO.StockLedgerCost = MMHeadDTO.MMDetailArray[i].MMDetailItemNetCost;
                                    // Posted value uses the good quantity after any conversion.
                                    // Good 12 with conversion 4 and cost 3 gives 3 units and a
                                    // value of 9.
                                    StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;
                                    StockLedgerDTO.PackId = MMHeadDTO.MMDetailArray[i].PackId;

                                    // Here the class post type may be 0 or 1. For non-movement
                                    // types the row is added only when the line's
                                    // MMDetailStockPostType is 2 under class 0, or 1 under class
                                    // 1. Any other pairing drops the row.
                                    if (BIZTransactionType.IsMovementType == 1)
                                    {
                                        StockLedgerDTOList.Add(StockLedgerDTO);
                                    }
                                    else
                                    {
                                        if ((BIZTransactionClass.StockPostType == 0 && MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2) || (BIZTransactionClass.StockPostType == 1 && MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1))
                                        {
                                            StockLedgerDTOList.Add(StockLedgerDTO);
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
                    // Packing reads the transaction type and class before knowing whether any row
                    // will be built.
                    PackingDTO = CommonFunctionFrameDAL.ConvertObjecttoAny<PackingDTO>(DTO);
                    BIZTransactionType BIZTransactionType = new BIZTransactionType();
                    BIZTransactionType = GenericDal.Get<BIZTransactionType>(PackingDTO.BizTransactionTypeId, LoginDTO);
                    // A transaction type with StockPostType 1 skips posting and returns true.
                    if (BIZTransactionType.StockPostType == 1)
                        return true;
                    BIZTransactionClass BIZTransactionClass = new BIZTransactionClass();
                    BIZTransactionClass = GenericDal.Get<BIZTransactionClass>(BIZTransactionType.BIZTransactionTypeClassId, LoginDTO);
                    // Class post types 0 and 1 fall through to posting, and 2 skips posting. Any
                    // other value is rejected with NotAcceptableException, which the catch block
                    // passes on to the caller.
                    if (BIZTransactionClass.StockPostType == 0 || BIZTransactionClass.StockPostType == 1)
                    {

                    }
                    else if (BIZTransactionClass.StockPostType == 2)
                    {
                        return true;
                    }
                    else
                    {
                        throw new NotAcceptableException(ExceptionMessages.UNIB0137);
                    }
                    // Only the PackingProduction class creates a row. Other classes that passed
                    // the gate end with an empty list being saved.
                    if (BIZTransactionType.BIZTransactionTypeClassId == BizTransactionClassConstant.PackingProduction)
                    {
                        // A packing produces a single row for the packed item, not one row per
                        // line.
                        StockLedgerDTO = new StockLedgerDTO();
                        StockLedgerDTO.StockLedgerStockLedgerNumber = PackingDTO.PackingPackingNumber;
                        StockLedgerDTO.StockLedgerStockLedgerDate = PackingDTO.PackingPackingDate;
                        StockLedgerDTO.StockLedgerReferenceNumber = PackingDTO.PackingReferenceNumber;
                        StockLedgerDTO.StockLedgerReferenceDate = PackingDTO.PackingReferenceDate;
                        StockLedgerDTO.OUId = PackingDTO.OUId;
                        StockLedgerDTO.BizTransactionTypeId = PackingDTO.BizTransactionTypeId;
                        StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectPacking;
                        StockLedgerDTO.StockLedgerObjectId = PackingDTO.PackingId;
                        StockLedgerDTO.StockLedgerLocationType = 0;
                        StockLedgerDTO.StoreId = PackingDTO.StoreId;
                        StockLedgerDTO.WorkCenterId = -1;
                        StockLedgerDTO.PartyBranchId = -1;
                        StockLedgerDTO.ItemId = PackingDTO.ItemId;
                        StockLedgerDTO.SKUId = PackingDTO.SKUId;
                        StockLedgerDTO.StockLedgerStockPostType = Convert.ToByte(BIZTransactionClass.StockPostType);
                        // The transaction quantity is the total gross weight, while the actual and
                        // transaction actual quantities below are the total net weight. With gross
                        // 52 and net 50, the row carries quantity 52 and actual quantity 50.
                        StockLedgerDTO.StockLedgerTransactionQuantity = PackingDTO.PackingTotalGrossWeight;
                        StockLedgerDTO.UOMId = PackingDTO.UnitUOMId;
                        StockLedgerDTO.StockLedgerConversionFactor = 1;
                        StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                        // Weight holds the net weight of one pack, and PackQuantity holds the
                        // number of packs.
                        StockLedgerDTO.StockLedgerWeight = PackingDTO.PackingNetWeightPerPack;
                        StockLedgerDTO.StockLedgerPackQuantity = PackingDTO.PackingNumbersOfPacks;
                        StockLedgerDTO.StockLedgerActualQuantity = PackingDTO.PackingTotalNetWeight;
                        StockLedgerDTO.StockLedgerTransactionActualQuantity = PackingDTO.PackingTotalNetWeight;
                        // Rate UOM, UOMId and transaction UOM all use the packing's unit UOM.
                        StockLedgerDTO.RatePerUOMId = PackingDTO.UnitUOMId;
                        StockLedgerDTO.TransactionUOMId = PackingDTO.UnitUOMId;

                        StockLedgerDTOList.Add(StockLedgerDTO);
                    }
                }
                else if (EntityId == EntityConstant.ObjectProcessingProduction)
                {
                    ProcessingProductionDTO ProcessingProductionDTO = new ProcessingProductionDTO();
                    // Processing production uses the same skip, allow or reject gate as packing
                    // before building any rows.
                    ProcessingProductionDTO = CommonFunctionFrameDAL.ConvertObjecttoAny<ProcessingProductionDTO>(DTO);
                    BIZTransactionType BIZTransactionType = new BIZTransactionType();
                    BIZTransactionType = GenericDal.Get<BIZTransactionType>(ProcessingProductionDTO.BizTransactionTypeId, LoginDTO);
                    if (BIZTransactionType.StockPostType == 1)
                        return true;
                    BIZTransactionClass BIZTransactionClass = new BIZTransactionClass();
                    BIZTransactionClass = GenericDal.Get<BIZTransactionClass>(BIZTransactionType.BIZTransactionTypeClassId, LoginDTO);
                    // Class values 0 and 1 continue, 2 returns without saving, and anything else
                    // throws.
                    if (BIZTransactionClass.StockPostType == 0 || BIZTransactionClass.StockPostType == 1)
                    {

                    }
                    else if (BIZTransactionClass.StockPostType == 2)
                    {
                        return true;
                    }
                    else
                    {
                        throw new NotAcceptableException(ExceptionMessages.UNIB0137);
                    }

                    // Builds one row per produced item. An empty item array leaves the list empty,
                    // and the save is still called.
                    if (ProcessingProductionDTO.ProductionItemArray.Count > 0)
                    {
                        for (int i = 0; i < ProcessingProductionDTO.ProductionItemArray.Count; i++)
                        {
                            StockLedgerDTO = new StockLedgerDTO();
                            StockLedgerDTO.StockLedgerStockLedgerNumber = ProcessingProductionDTO.ProcessingProductionProductionNumber;
                            StockLedgerDTO.StockLedgerStockLedgerDate = ProcessingProductionDTO.ProcessingProductionProcessingProductionDate;
                            StockLedgerDTO.StockLedgerReferenceNumber = ProcessingProductionDTO.ProcessingProductionReferenceNumber;
                            StockLedgerDTO.StockLedgerReferenceDate = ProcessingProductionDTO.ProcessingProductionReferenceDate;
                            StockLedgerDTO.OUId = ProcessingProductionDTO.OUId;
                            StockLedgerDTO.BizTransactionTypeId = ProcessingProductionDTO.BizTransactionTypeId;
                            StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectProcessingProduction;
                            StockLedgerDTO.StockLedgerObjectId = ProcessingProductionDTO.ProcessingProductionId;
                            StockLedgerDTO.StockLedgerLocationType = 0;
                            StockLedgerDTO.PartyBranchId = -1;
                            // Store and work center both come from the header, so every item row
                            // is posted to the same place.
                            StockLedgerDTO.StoreId = ProcessingProductionDTO.StoreId;
                            StockLedgerDTO.WorkCenterId = ProcessingProductionDTO.WorkCenterId;
                            StockLedgerDTO.ItemId = ProcessingProductionDTO.ProductionItemArray[i].ItemId;
                            StockLedgerDTO.SKUId = ProcessingProductionDTO.ProductionItemArray[i].SKUId;
                            // All rows share the class post type, converted to byte.
                            StockLedgerDTO.StockLedgerStockPostType = Convert.ToByte(BIZTransactionClass.StockPostType);
                            // Output quantity fills the transaction, actual and base quantities
                            // alike because the factor is 1. An output of 40 gives 40 in each.
                            StockLedgerDTO.StockLedgerTransactionQuantity = ProcessingProductionDTO.ProductionItemArray[i].ProductionItemOutputQuantity;
                            StockLedgerDTO.StockLedgerTransactionActualQuantity = ProcessingProductionDTO.ProductionItemArray[i].ProductionItemOutputQuantity;

                            StockLedgerDTO.UOMId = ProcessingProductionDTO.ProductionItemArray[i].UOMId;
                            StockLedgerDTO.StockLedgerConversionFactor = 1;
                            StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                            StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                            // Weight and pack quantity are copied from each item.
                            StockLedgerDTO.StockLedgerWeight = ProcessingProductionDTO.ProductionItemArray[i].ProductionItemTotalWeight;
                            StockLedgerDTO.StockLedgerPackQuantity = ProcessingProductionDTO.ProductionItemArray[i].ProductionItemPackQuantity;

                            StockLedgerDTOList.Add(StockLedgerDTO);
                        }
                    }
                }
                else if (EntityId == EntityConstant.ObjectProduction)
                {
                    ProductionDTO ProductionDTO = new ProductionDTO();
                    // Production uses the same gate as packing, reading the type id from this
                    // DTO's BIZTransactionTypeId property.
                    ProductionDTO = CommonFunctionFrameDAL.ConvertObjecttoAny<ProductionDTO>(DTO);
                    BIZTransactionType BIZTransactionType = new BIZTransactionType();
                    BIZTransactionType = GenericDal.Get<BIZTransactionType>(ProductionDTO.BIZTransactionTypeId, LoginDTO);
                    if (BIZTransactionType.StockPostType == 1)
                        return true;
                    BIZTransactionClass BIZTransactionClass = new BIZTransactionClass();
                    BIZTransactionClass = GenericDal.Get<BIZTransactionClass>(BIZTransactionType.BIZTransactionTypeClassId, LoginDTO);
                    // Class values 0 and 1 continue, 2 returns without saving, and anything else
                    // throws.
                    if (BIZTransactionClass.StockPostType == 0 || BIZTransactionClass.StockPostType == 1)
                    {

                    }
                    else if (BIZTransactionClass.StockPostType == 2)
                    {
                        return true;
                    }
                    else
                    {
                        throw new NotAcceptableException(ExceptionMessages.UNIB0137);
                    }

                    // Only the first production detail's items are read. The code requires
                    // ProductionDetailArray to hold at least one entry, and items on any further
                    // details are not posted.
                    if (ProductionDTO.ProductionDetailArray[0].ProductionItemsArray.Count > 0)
                    {
                        for (int i = 0; i < ProductionDTO.ProductionDetailArray[0].ProductionItemsArray.Count; i++)
                        {
                            StockLedgerDTO = new StockLedgerDTO();
                            StockLedgerDTO.StockLedgerStockLedgerNumber = ProductionDTO.ProductionNumber;
                            StockLedgerDTO.StockLedgerStockLedgerDate = ProductionDTO.ProductionDate;
                            StockLedgerDTO.StockLedgerReferenceNumber = ProductionDTO.ProductionNumber;
                            StockLedgerDTO.StockLedgerReferenceDate = ProductionDTO.ProductionReferenceDate;
                            StockLedgerDTO.OUId = ProductionDTO.OUId;
                            StockLedgerDTO.BizTransactionTypeId = ProductionDTO.BIZTransactionTypeId;
                            StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectProduction;
                            StockLedgerDTO.StockLedgerObjectId = ProductionDTO.ProductionId;
                            StockLedgerDTO.StockLedgerLocationType = 0;
                            StockLedgerDTO.PartyBranchId = -1;
                            // Rows are posted against FromStoreId with the header's work center.
                            StockLedgerDTO.StoreId = ProductionDTO.FromStoreId;
                            StockLedgerDTO.WorkCenterId = ProductionDTO.WorkCenterId;
                            StockLedgerDTO.ItemId = ProductionDTO.ProductionDetailArray[0].ProductionItemsArray[i].ItemId;
                            StockLedgerDTO.SKUId = ProductionDTO.ProductionDetailArray[0].ProductionItemsArray[i].SKUId;
                            StockLedgerDTO.StockLedgerStockPostType = Convert.ToByte(BIZTransactionClass.StockPostType);
                            // Each item's good quantity feeds the transaction, actual and base
                            // quantities, while weight and pack quantity are written as 0.
                            StockLedgerDTO.StockLedgerTransactionQuantity = ProductionDTO.ProductionDetailArray[0].ProductionItemsArray[i].ProductionItemsGoodQuantity;
                            StockLedgerDTO.StockLedgerTransactionActualQuantity = ProductionDTO.ProductionDetailArray[0].ProductionItemsArray[i].ProductionItemsGoodQuantity;

                            StockLedgerDTO.UOMId = ProductionDTO.ProductionDetailArray[0].ProductionItemsArray[i].UOMId;
                            StockLedgerDTO.StockLedgerConversionFactor = 1;
                            StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                            StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                            StockLedgerDTO.StockLedgerWeight = 0;
                            StockLedgerDTO.StockLedgerPackQuantity = 0;

                            StockLedgerDTOList.Add(StockLedgerDTO);
                        }
                    }
                }

                // Runs on every path that did not return early, including when the list is empty.
                // The numeric arguments are passed unchanged to StockLedgerSave, and a failure
                // there surfaces as an exception, not as false.
                StockLedgerBLL.StockLedgerSave(StockLedgerDTOList, LoginDTO, 0, 2, 1, 2, GenericDal);
                return true;
            }
            catch (Exception ex)
            {
                // Every exception, including NotAcceptableException from the gates above, is
                // rethrown, so the method has no path that returns false.
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                StockLedgerBLL = null;
            }
        }
        #endregion
    }
}
