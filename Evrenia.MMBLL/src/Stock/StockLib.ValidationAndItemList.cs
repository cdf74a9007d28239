/*
 * Checks that a set of stock ledger rows matches the transaction they came from, and builds stock
 * item rows from a material movement header. ValidationCheckingOfStockLedger loads the business
 * transaction type (and, for non-movement types, its class) through the given generic data layer.
 * It then counts the detail or production item lines that should post, and throws
 * MethodNotAllowedException when the ledger row count differs. ItemListForStock turns an untyped
 * DTO into an MMHeadDTO, reads posting settings from the transaction type and class, and copies
 * header and detail fields into one ItemListForStockDTO per detail line. Both methods rethrow any
 * exception they catch.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Pack;
using TalraVia.DTO.JobCard;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Heat;
using TalraVia.DTO.Item;
using TalraVia.DTO.ProcessingProduction;
using TalraVia.DTO.Production;
using TalraVia.DTO.WarpingProduction;
using TalraVia.DTO.WeavingProduction;
using Newtonsoft.Json;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.Constant;
using TalraVia.DTO.SizingProduction;
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.Poco.BIZTransactionClass;
using TalraVia.Poco;
using Evrenia.AccountsDAL.DTO.Voucher;

namespace Evrenia.MMBLL.Stock
{
    public partial class StockLib : IStockLib
    {
        #region Private Methods

        /// <summary>
        /// Only the MMHead and Production entity ids are checked; for any other EntityId the method
        /// returns without reading the DTOs or the ledger list. For MMHead, MMHeadDTO and its
        /// BizTransactionTypeId must be set. For Production, ProductionDTO must hold at least one
        /// detail. Each failed check throws MethodNotAllowedException instead of returning a
        /// status.
        /// </summary>
        private void ValidationCheckingOfStockLedger(JobCardDTO JobCardDTO, MMHeadDTO MMHeadDTO, PackingDTO PackingDTO,
                                                 ProcessingProductionDTO ProcessingProductionDTO, ProductionDTO ProductionDTO,
                                                 WarpingProductionDTO WarpingProductionDTO, SizingProductionDTO SizingProductionDTO,
                                                 WeavingProductionDTO WeavingProductionDTO, HeatDTO HeatDTO, int EntityId, LoginDTO LoginDTO, List<StockLedgerDTO> StockLedgerDTOs,
                                                 IGenericLazyLoadingFrameDAL GenericDal)
        {
            ICommonFunctionFrameDAL objCommon = new CommonFunctionFrameDAL();

            try
            {
                BIZTransactionType bizTransactionTypeSet = new BIZTransactionType();

                if (EntityId == EntityConstant.ObjectMMHead)
                {
                    bizTransactionTypeSet = GenericDal.Get<BIZTransactionType>(MMHeadDTO.BizTransactionTypeId, LoginDTO, null);

                    // When the transaction type's StockPostType is 1, no ledger rows may exist at
                    // all: an empty list passes, and a single row throws UNIB0138.
                    if (bizTransactionTypeSet.StockPostType == 1)
                    {
                        if (StockLedgerDTOs.Count > 0)
                        {
                            throw new MethodNotAllowedException(ExceptionMessages.UNIB0138);
                        }
                    }
                    else
                    {
                        // Movement transactions are counted against the detail lines that have a
                        // non-zero stock post type and an ItemIsStockPosting of 0; other lines are
                        // expected to produce no ledger row.
                        if (bizTransactionTypeSet.IsMovementType == 1) //movement Transaction
                        {
                            List<MMDetailDTO> MMHeadDetailDTOs = objCommon.ConvertILisTToList<MMDetailDTO>(MMHeadDTO.MMDetailArray);
                            List<MMDetailDTO> FilteredMMHeadDetailDTOs = MMHeadDetailDTOs.FindAll(DTO => DTO.MMDetailStockPostType != 0 && DTO.ItemIsStockPosting == 0);

                            // TransferStockPostType 0 or 1 expects one ledger row per counted
                            // line. For example, 3 counted lines need exactly 3 rows, and 2 or 4
                            // rows throw UNIB0139. Any TransferStockPostType other than 0, 1 or 2
                            // skips the count check.
                            if (bizTransactionTypeSet.TransferStockPostType == 0 || bizTransactionTypeSet.TransferStockPostType == 1)
                            {
                                if (FilteredMMHeadDetailDTOs.Count != StockLedgerDTOs.Count)
                                {
                                    throw new MethodNotAllowedException(ExceptionMessages.UNIB0139);
                                }
                            }
                            else if (bizTransactionTypeSet.TransferStockPostType == 2) //PostTwice
                            {
                                // With TransferStockPostType 2, each counted line posts twice, so
                                // 3 counted lines must match exactly 6 ledger rows.
                                if ((FilteredMMHeadDetailDTOs.Count * 2) != StockLedgerDTOs.Count)
                                {
                                    throw new MethodNotAllowedException(ExceptionMessages.UNIB0139);
                                }
                            }
                        }
                        else //NonMovement Transaction
                        {
                            //Checking Normal Transaction
                            BIZTransactionClass bizTransactionClassSet = GenericDal.Get<BIZTransactionClass>(bizTransactionTypeSet.BIZTransactionTypeClassId, LoginDTO, null);

                            // NoOfEntries collects the expected row count from the input, output
                            // and waste lines that the class allows to post.
                            int NoOfEntries = 0;

                            // The count is only verified when the class WipPostType is 2; any
                            // other value lets every ledger count pass. Within that check, a group
                            // is left out whenever its own class post type is 2.
                            if (bizTransactionClassSet.WipPostType == 2)
                            {
                                if (bizTransactionClassSet.InputPostType != 2)
                                {
                                    List<MMDetailDTO> MMHeadDetailDTOs = objCommon.ConvertILisTToList<MMDetailDTO>(MMHeadDTO.MMDetailArray);
                                    // Input lines are those with MMDetailStockPostType 1 and
                                    // ItemIsStockPosting 0.
                                    List<MMDetailDTO> FilteredMMHeadDetailDTOs = MMHeadDetailDTOs.FindAll(DTO => DTO.MMDetailStockPostType == 1 && DTO.ItemIsStockPosting == 0);

                                    NoOfEntries += FilteredMMHeadDetailDTOs.Count;
                                }

                                if (bizTransactionClassSet.OutputPosttype != 2)
                                {
                                    List<MMDetailDTO> MMHeadDetailDTOs = objCommon.ConvertILisTToList<MMDetailDTO>(MMHeadDTO.MMDetailArray);
                                    // Output lines carry MMDetailStockPostType 2. With 2 input
                                    // lines, 1 output line and waste left out, the expected count
                                    // is 3.
                                    List<MMDetailDTO> FilteredMMHeadDetailDTOs = MMHeadDetailDTOs.FindAll(DTO => DTO.MMDetailStockPostType == 2 && DTO.ItemIsStockPosting == 0);

                                    NoOfEntries += FilteredMMHeadDetailDTOs.Count;
                                }

                                if (bizTransactionClassSet.WastePosttype != 2)
                                {

                                    List<MMDetailDTO> MMHeadDetailDTOs = objCommon.ConvertILisTToList<MMDetailDTO>(MMHeadDTO.MMDetailArray);
                                    // Waste lines carry MMDetailStockPostType 3; lines with any
                                    // other post type never add to the expected count.
                                    List<MMDetailDTO> FilteredMMHeadDetailDTOs = MMHeadDetailDTOs.FindAll(DTO => DTO.MMDetailStockPostType == 3 && DTO.ItemIsStockPosting == 0);

                                    NoOfEntries += FilteredMMHeadDetailDTOs.Count;
                                }

                                if (NoOfEntries != StockLedgerDTOs.Count)
                                {
                                    // A count mismatch is only rejected when the transaction
                                    // type's IssueType is 2; for other issue types a differing
                                    // ledger count is accepted.
                                    if (bizTransactionTypeSet.IssueType == 2)
                                    {
                                        throw new MethodNotAllowedException(ExceptionMessages.UNIB0139);
                                    }
                                }
                            }
                        }
                    }
                }

                if (EntityId == EntityConstant.ObjectProduction)
                {
                    // Production is only validated when the first detail's ProductionPlanDetailId
                    // is -1. Reading index 0 means an empty ProductionDetailArray fails here
                    // rather than skipping the check.
                    if (ProductionDTO.ProductionDetailArray[0].ProductionPlanDetailId == -1)
                    {
                        bizTransactionTypeSet = GenericDal.Get<BIZTransactionType>(ProductionDTO.BIZTransactionTypeId, LoginDTO, null);

                        if (bizTransactionTypeSet.StockPostType == 1)
                        {
                            if (StockLedgerDTOs.Count > 0)
                            {
                                throw new MethodNotAllowedException(ExceptionMessages.UNIB0138);
                            }
                        }
                        else
                        {
                            // A ProductionIsStockPost value of 3 skips the count comparison
                            // entirely.
                            if (ProductionDTO.ProductionIsStockPost != 3) //StockLedgerDTo + Detail Count
                            {
                                int NoOfEntries = 0;
                                for (int i = 0; i < ProductionDTO.ProductionDetailArray.Count; i++)
                                {
                                    // An item counts only when its stock post type is non-zero and
                                    // its good quantity is positive, so items with zero good
                                    // quantity expect no ledger row.
                                    List<ProductionItemsDTO> FilteredProductionItemsList = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray.FindAll
                                        (DTO => DTO.ProductionItemsStockPostType != 0 && DTO.ProductionItemsGoodQuantity > 0);

                                    NoOfEntries += FilteredProductionItemsList.Count;
                                }
                                // Each detail contributes one row of its own on top of its counted
                                // items. For example, 2 details with 3 and 1 counted items need 4
                                // + 2 = 6 rows.
                                if (StockLedgerDTOs.Count != (NoOfEntries + ProductionDTO.ProductionDetailArray.Count))
                                {
                                    // The message carries the ledger, item and detail counts so
                                    // the mismatch can be traced from the error text alone.
                                    throw new MethodNotAllowedException("Mismatch between Production Transaction entry and stock ledger..Contact Admin..Stock Ledger Count is " + StockLedgerDTOs.Count + "  Item Count " + NoOfEntries + " Detail Count " + ProductionDTO.ProductionDetailArray.Count);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Every exception, including the validation failures above, leaves the method
                // through this rethrow.
                throw exception;
            }
        }
        #endregion

        #region Interface Methods

        /// <summary>
        /// The DTO is converted to an MMHeadDTO only when EntityId is the MMHead entity. For any
        /// other entity, or a header with no detail lines, the result is an empty list. Each
        /// returned row belongs to one detail line and carries the header's number, dates, stores
        /// and transaction ids.
        /// </summary>
        public List<ItemListForStockDTO> ItemListForStock(object DTO, int EntityId, LoginDTO LoginDTO,
            IGenericLazyLoadingFrameDAL GenericDal)
        {
            ICommonFunctionFrameDAL objCommon = new CommonFunctionFrameDAL();

            try
            {
                List<ItemListForStockDTO> ItemListForStockDTOs = new List<ItemListForStockDTO>();
                ItemListForStockDTO ItemListForStockDTO = new ItemListForStockDTO();
                // These defaults stay in place unless a header with detail lines loads the
                // transaction type and class below.
                int IsWipPosting = 1;
                int StockPostType = 2;
                int IssueType = 2;

                if (EntityId == EntityConstant.ObjectMMHead)
                {
                    MMHeadDTO MMHeadDTO = new MMHeadDTO();
                    MMHeadDTO = objCommon.ConvertObjecttoAny<MMHeadDTO>(DTO);
                    double TotalCost = 0;

                    // An empty detail array skips both data layer lookups, so no transaction type
                    // has to exist for a header without lines.
                    if (MMHeadDTO.MMDetailArray.Count > 0)
                    {
                        BIZTransactionType bizTransactionTypeSet = new BIZTransactionType();
                        bizTransactionTypeSet = GenericDal.Get<BIZTransactionType>(MMHeadDTO.BizTransactionTypeId, LoginDTO, null);
                        IssueType = bizTransactionTypeSet.IssueType;

                        BIZTransactionClass bizTransactionClassSet = new BIZTransactionClass();
                        // The class is looked up through the type's BIZTransactionTypeClassId, so
                        // the type lookup must succeed first.
                        bizTransactionClassSet = GenericDal.Get<BIZTransactionClass>(bizTransactionTypeSet.BIZTransactionTypeClassId, LoginDTO, null);
                        IsWipPosting = bizTransactionClassSet.IsWipPosting;
                        StockPostType = bizTransactionClassSet.StockPostType;

                        // For non-movement types, TotalCost adds posted cost times actual quantity
                        // over the lines with stock post type 1. For example, cost 2.5 and
                        // quantity 4 add 10.
                        if (bizTransactionTypeSet.IsMovementType == 0)
                        {
                            for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                            {
                                if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1)
                                {
                                    TotalCost = TotalCost + (MMHeadDTO.MMDetailArray[i].MMDetailItemPostedCost * MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity);
                                }
                            }
                        }

                        // The list is rebuilt here, so rows are produced only when detail lines
                        // exist.
                        ItemListForStockDTOs = new List<ItemListForStockDTO>();

                        for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                        {
                            // A fresh instance for each line keeps list entries from sharing one
                            // object that the next iteration would overwrite.
                            ItemListForStockDTO = new ItemListForStockDTO();
                            ItemListForStockDTO.ItemListStockNumber = MMHeadDTO.MMHeadNumber;
                            ItemListForStockDTO.ItemListForStockDate = MMHeadDTO.MMHeadDate;
                            ItemListForStockDTO.ItemListStockReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                            ItemListForStockDTO.ItemListStockReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                            ItemListForStockDTO.StoreId = MMHeadDTO.StoreId;
                            ItemListForStockDTO.FromStoreId = MMHeadDTO.FromStoreId;
                            ItemListForStockDTO.ToStoreId = MMHeadDTO.ToStoreId;
                            ItemListForStockDTO.ObjectTypeId = EntityId;
                            ItemListForStockDTO.ItemListStockObjectId = MMHeadDTO.MMHeadId;
                            ItemListForStockDTO.OUId = MMHeadDTO.OUId;
                            ItemListForStockDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                            ItemListForStockDTO.BizTransactionClassId = bizTransactionTypeSet.BIZTransactionTypeClassId;
                            // PartyBranchId is fixed at -1 for movement header rows, since no
                            // party branch is read from the header.
                            ItemListForStockDTO.PartyBranchId = -1;
                            // The row's stock type follows the detail's post type, so lines of
                            // every post type are emitted, including type 0.
                            ItemListForStockDTO.ItemListStockType = MMHeadDTO.MMDetailArray[i].MMDetailStockPostType;
                            ItemListForStockDTO.ItemListStockTransactionQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity;
                            ItemListForStockDTO.ItemListStockTransactionActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                            ItemListForStockDTO.ItemListStockConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                            // ItemListStockQuantity takes the transaction quantity, while the
                            // actual quantities are carried in their own fields further down.
                            ItemListForStockDTO.ItemListStockQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity;
                            ItemListForStockDTO.ItemListStockPackQuantity = MMHeadDTO.MMDetailArray[i].MMDetailPackQuantity;
                            ItemListForStockDTO.UOMId = MMHeadDTO.MMDetailArray[i].TransactionRateUOMId;
                            ItemListForStockDTO.ItemListStockWeight = MMHeadDTO.MMDetailArray[i].MMDetailItemNetWeight;
                            ItemListForStockDTO.CurrencyId = MMHeadDTO.MMDetailArray[i].TransactionCurrencyId;
                            ItemListForStockDTO.UOMId = MMHeadDTO.MMDetailArray[i].TransactionRateUOMId;
                            ItemListForStockDTO.PackId = MMHeadDTO.MMDetailArray[i].PackId;
                            ItemListForStockDTO.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                            ItemListForStockDTO.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                            // Rate and rate conversion are copied as stored on the detail, with
                            // the transaction rate UOM as RatePerUOMId.
                            ItemListForStockDTO.ItemListStockRateConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailRateConversion;
                            ItemListForStockDTO.ItemListStockRate = MMHeadDTO.MMDetailArray[i].MMDetailRate;
                            ItemListForStockDTO.RatePerUOMId = MMHeadDTO.MMDetailArray[i].TransactionRateUOMId;
                            ItemListForStockDTO.ItemListStockGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity;
                            ItemListForStockDTO.ItemListStockRejectedQuantity = MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity;
                            ItemListForStockDTO.ItemListStockReworkQuantity = MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity;
                            ItemListForStockDTO.ItemListStockOtherQuantity = MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity;
                            ItemListForStockDTO.ItemListStockTransactionActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                            ItemListForStockDTO.ItemListStockActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailActualQuantity;
                            ItemListForStockDTOs.Add(ItemListForStockDTO);
                        }
                    }
                }

                string JsonString = objCommon.SerializeJson<List<ItemListForStockDTO>>(ItemListForStockDTOs);
                return ItemListForStockDTOs;
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                // The finally block runs both on a normal return and on a rethrow, clearing the
                // helper reference either way.
                objCommon = null;
            }
        }
        #endregion
    }
}
