/*
 * Serves item stock to callers and writes item stock rows. The read methods ask ItemStockDAL for
 * DTO lists, pass them through CommonFunctionFrameDAL.SerializeJson and return the JSON text. Some
 * return only a record count when their Count flag is set. The write methods open a
 * GenericNhibernateLazyLoadingFrameDAL session, ask GetNumber for id blocks and load existing
 * stock, store and item-OU rows with plain SQL. They then save ItemStock rows and add missing
 * ItemOU rows that copy the item's settings, and commit at the end or roll back on any exception.
 * ItemStockBulkPosting uses set-based SQL to insert a default stock row for every item-store pair
 * that lacks one.
 */
using Evrenia.MMBLL.ItemStock;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.CustomCode.ItemStock;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.ItemStock;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.DTO.ItemStock;
using System.Collections.Generic;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.Poco.Parameter;
using Evrenia.PayrollDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Gcm;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using TalraVia.DTO.Item;
using TalraVia.DTO.Store;
using TalraVia.DTO.ItemOU;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using System;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.DevadminDAL.DTO.Base;

namespace Evrenia.MMBLL.ItemStock
{
    using DutyTable = TalraVia.Poco.DutyTable;
    using DutyTariff = TalraVia.Poco.DutyTariff;
    using MaterialAccount = TalraVia.Poco.MaterialAccount;
    using NestingPlan = TalraVia.Poco.NestingPlan;
    using Pack = TalraVia.Poco.Pack;
    using Routing = TalraVia.Poco.Routing;
    using SKU = TalraVia.Poco.SKU;
    using TaxTable = TalraVia.Poco.TaxTable;
    using Item = TalraVia.Poco.Item;
    using ItemOU = TalraVia.Poco.ItemOU;
    using ItemStock = TalraVia.Poco.ItemStock;
    using Store = TalraVia.Poco.Store;

    /// <summary>
    /// Has no fields, so no state is kept between calls. Each method builds its DAL helpers as
    /// locals and drops the references in its finally block; nothing is disposed there. The one
    /// exception is SaveItemStockBasedOnItemSave, which can reuse a session passed in by its
    /// caller.
    /// </summary>
    public class ItemStockBLL : IItemStockBLL
    {
        /// <summary>
        /// Returns the critical stock rows for a party branch as JSON. The shape of the result
        /// depends on how many rows come back, so a caller that parses the result must handle both
        /// a single object and a list.
        /// </summary>
        public string GetCriticalItemStock(int PartyBranchId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonString = "";
                IItemStockDAL ItemStockDAL = new ItemStockDAL();
                List<CriticalItemStockDTO> CriticalItemStockDTOs = ItemStockDAL.GetCriticalItemStock(PartyBranchId, LoginDTO);
                // A result of exactly one row is serialized as a single CriticalItemStockDTO
                // object rather than a list. Zero rows or two or more rows are serialized as a
                // List<CriticalItemStockDTO>. For example, 1 row gives one object, while 0 rows
                // gives an empty list.
                if (CriticalItemStockDTOs.Count == 1)
                {
                    JsonString = CommonFunctionFrameDAL.SerializeJson<CriticalItemStockDTO>(CriticalItemStockDTOs[0]);
                }
                else
                {
                    JsonString = CommonFunctionFrameDAL.SerializeJson<List<CriticalItemStockDTO>>(CriticalItemStockDTOs);
                }
                return JsonString;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Unlike GetCriticalItemStock, this always serializes a list, even when the DAL returns
        /// exactly one row or none.
        /// </summary>
        public string GetItemStockOnCriteria(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IItemStockDAL ItemStockDAL = new ItemStockDAL();
            try
            {
                string JsonString = "";
                List<ItemStockDTO> ItemStockDTO = ItemStockDAL.GetItemStock(CriteriaDTO, LoginDTO);
                {
                    // The surrounding braces are a plain block with no condition, so serialization
                    // runs on every call, including for an empty list.
                    JsonString = CommonFunctionFrameDAL.SerializeJson<List<ItemStockDTO>>(ItemStockDTO);
                }
                return JsonString;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                ItemStockDAL = null;
            }
        }
        /// <summary>
        /// Returns true whenever the DAL call returns without throwing. The method never returns
        /// false: any failure reaches the caller as the exception thrown by
        /// ItemStockDAL.DeleteItemStockOnStore.
        /// </summary>
        public bool DeleteItemStockOnStore(List<ItemStockDTO> ItemStockDTOs, LoginDTO LoginDTO)
        {
            try
            {
                IItemStockDAL ItemStockDAL = new ItemStockDAL();
                ItemStockDAL.DeleteItemStockOnStore(ItemStockDTOs, LoginDTO);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Passes the store id and criteria straight to the DAL and returns the resulting list as
        /// JSON. No extra filtering or reshaping happens here.
        /// </summary>
        public string GetItemStockDetail(int StoreId, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                IItemStockDAL ItemStockDAL = new ItemStockDAL();
                List<ItemStockDTO> ItemStockDTO = ItemStockDAL.GetItemStockDetail(StoreId, CriteriaDTO, LoginDTO);
                return CommonFunctionFrameDAL.SerializeJson<List<ItemStockDTO>>(ItemStockDTO);
            }

            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Saves a batch of stock rows in one transaction. It first drops duplicates, then matches
        /// each row to an existing MITEMSTOCK row on item, store and SKU. Unmatched rows get ids
        /// from a reserved ITEMSTOCK block and the rest are updated. For each row's store OU that
        /// has no MITEMOU row yet for the item, it inserts one built from the stored Item.
        /// Everything commits together, so a failure on any row rolls back all stock and item-OU
        /// writes.
        /// </summary>
        public bool SaveItemStockBasedOnUpdate(List<ItemStockDTO> ItemStockDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // Keeps the first DTO for each ItemId, StoreId and SKUId triple. For example,
                // input (5,2,-1), (5,2,-1), (5,3,-1) leaves two rows. The parameter now refers to
                // a new list, but it holds the caller's own DTO objects, so the ids and timestamps
                // set below are visible on those objects.
                ItemStockDTO = ItemStockDTO.GroupBy(ItemStockRecord => new { ItemStockRecord.ItemId, ItemStockRecord.StoreId, ItemStockRecord.SKUId }).Select(ItemStockRecord => ItemStockRecord.First()).ToList();

                for (int i = 0; i < ItemStockDTO.Count; i++)
                {
                    // Stamps every row with the same call-time clock before the rows are converted
                    // to POCOs below.
                    ItemStockDTO[i].ItemStockModifiedOn = DateTime.Now;
                }

                int AddCount = 0;
                // Opens the session and transaction that every query, save, Commit and Rollback
                // below goes through.
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                List<ItemStock> ItemStocks = new List<ItemStock>();

                // Only StartNumber of the returned block is used. New stock rows take StartNumber
                // plus 0, 1, 2 and so on, so the request of Count * 10 numbers is larger than the
                // number of new ids. With 3 input rows, 30 numbers are requested and at most 3 are
                // used.
                AutoNumberDTO ItemStockAutoNumberDTO = GenericNhibernateLazyLoadingFrameDAL.GetNumber(ItemStockDTO.Count * 10, "ITEMSTOCK", LoginDTO);
                // ItemOU ids are taken as StartNumber plus the row's index in the stock list. The
                // highest id used is therefore below StartNumber + Count, inside the Count * 10
                // requested.
                AutoNumberDTO ItemOUAutoNumberDTO = GenericNhibernateLazyLoadingFrameDAL.GetNumber(ItemStockDTO.Count * 10, "ITEMOU", LoginDTO);

                // Builds comma-separated id lists for the IN clauses below. Each list starts with
                // -1, so the clause is never empty even when no rows are passed in. Each test
                // wraps both sides in commas, so id 5 is not taken as present just because 15 is.
                // Item ids 5, 15, 5 give "-1,5,15".
                string ItemIds = "-1";
                string StoreIds = "-1";
                for (int i = 0; i < ItemStockDTO.Count; i++)
                {
                    if (!("," + ItemIds + ",").Contains("," + ItemStockDTO[i].ItemId.ToString() + ","))
                    {
                        ItemIds = ItemIds + "," + ItemStockDTO[i].ItemId.ToString();
                    }
                    if (!("," + StoreIds + ",").Contains("," + ItemStockDTO[i].StoreId.ToString() + ","))
                    {
                        StoreIds = StoreIds + "," + ItemStockDTO[i].StoreId.ToString();
                    }
                }

                // Hold the id and store of the most recently matched existing row. They are set
                // and read together within the same loop pass.
                int ItemStockId = -1;
                int StoreId = -1;

                string SQL_QUERY;
                ////Select
                SQL_QUERY = " SELECT ITEMSTOCKID as ItemStockId,STOREID as StoreId,ItemId as ItemId, SKUID as SKUId " +
                    " FROM MITEMSTOCK " +
                    " WHERE ITEMID in (" + ItemIds + ")";
                // Loads every existing stock row for the listed items across all stores and SKUs.
                // The exact triple match is done in memory in the loop below, not in SQL.
                List<ItemStockDTO> ItemStockDTOs = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<ItemStockDTO>(SQL_QUERY, LoginDTO, -1, -1, null);



                // The aliases OrganizationUnitId and StoreId must match StoreDTO property names
                // for ExceuteSelectQuery to fill the list. This list maps each store in the batch
                // to its OU.
                SQL_QUERY = " SELECT OUID as OrganizationUnitId,StoreId as StoreId " +
                           " FROM MSTORE " +
                           " WHERE STOREID in (" + StoreIds + ")";
                List<StoreDTO> StoreDTOs = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<StoreDTO>(SQL_QUERY, LoginDTO, -1, -1, null);

                SQL_QUERY = " SELECT ItemId as  ItemId,OUID as OUId " +
                       " FROM MITEMOU " +
                       " WHERE ITEMID in (" + ItemIds + ")";
                // Holds the item-OU pairs that already exist. Each pair created in the loop below
                // is added to it, so later rows see it.
                List<ItemOUDTO> ItemOUDTOs = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<ItemOUDTO>(SQL_QUERY, LoginDTO, -1, -1, null);

                // Resolves each input row against the stock rows loaded above. A found row
                // supplies the database id, while an unmatched row gets id 0. The save loop below
                // uses id 0 to decide between inserting and updating.
                for (int i = 0; i < ItemStockDTO.Count; i++)
                {
                    List<ItemStockDTO> ItemStockDTOS = ItemStockDTOs.FindAll(DTO => DTO.ItemId == ItemStockDTO[i].ItemId && DTO.StoreId == ItemStockDTO[i].StoreId && DTO.SKUId == ItemStockDTO[i].SKUId);
                    if (ItemStockDTOS.Count != 0)
                    {
                        // If the database holds more than one row for the same item, store and
                        // SKU, the first one returned is used.
                        ItemStockId = ItemStockDTOS[0].ItemStockId;
                        StoreId = ItemStockDTOS[0].StoreId;
                        ItemStockDTO[i].ItemStockId = ItemStockId;
                        ItemStockDTO[i].StoreId = StoreId;
                    }
                    else
                    {
                        // Zero marks the row as new. The store id stays as the caller sent it.
                        ItemStockDTO[i].ItemStockId = 0;
                        ItemStockDTO[i].StoreId = ItemStockDTO[i].StoreId;
                    }

                    ItemStock ItemStock = new ItemStock();
                    // The loops below read the converted object's Id, Store.Id and Item.Id, so the
                    // conversion must carry ItemStockId, StoreId and ItemId across and must not
                    // leave Store or Item null.
                    ItemStock = CommonFunctionFrameDAL.GenericConversionDToToPoco<ItemStock>(ItemStockDTO[i]);

                    ItemStocks.Add(ItemStock);
                }

                for (int i = 0; i < ItemStocks.Count; i++)
                {
                    if (ItemStocks[i].Id == 0)
                    {
                        AddCount++;
                    }
                }
                // AddCount1 is the offset into the ITEMSTOCK block and advances only when a row is
                // inserted, so new ids are consecutive. With StartNumber 1000 and rows [existing,
                // new, new], the new rows get 1000 and 1001.
                int AddCount1 = 0;

                for (int i = 0; i < ItemStocks.Count; i++)
                {
                    if (ItemStocks[i].Id == 0)
                    {
                        ItemStocks[i].Id = ItemStockAutoNumberDTO.StartNumber + (AddCount1);
                        // New rows are saved with the id just assigned. Rows that matched an
                        // existing record go through SaveOrUpdateGeneric instead.
                        GenericNhibernateLazyLoadingFrameDAL.SaveWithoutEvent<ItemStock>(ItemStocks[i], LoginDTO);
                        AddCount1++;
                    }
                    else
                    {
                        GenericNhibernateLazyLoadingFrameDAL.SaveOrUpdateGeneric(ItemStocks[i], LoginDTO, null);
                    }
                    // Finds the OU of this row's store. If the store id was not returned by the
                    // MSTORE query, the value stays -1, and both the item-OU check and any new
                    // item-OU row use -1.
                    int ouidfromstore = -1;
                    List<StoreDTO> Stores = StoreDTOs.FindAll(DTO => DTO.StoreId == ItemStocks[i].Store.Id);
                    if (Stores.Count > 0)
                    {
                        ouidfromstore = Stores[0].OrganizationUnitId;
                    }
                    // The list also grows as pairs are created, so only the first row in the batch
                    // for an item and OU creates the MITEMOU row. For example, item 7 stocked in
                    // stores 2 and 3, both in OU 10, creates a single pair.
                    List<ItemOUDTO> Records = ItemOUDTOs.FindAll(DTO => DTO.ItemId == ItemStocks[i].Item.Id && DTO.OUId == ouidfromstore);
                    int Records_Count = Records.Count;
                    if (Records_Count == 0)
                    {
                        // Loads the full Item in the same session so its settings can be copied.
                        // Every reference read below (PackSet, DefaultPack, LinkItem, DutyTable,
                        // Planner and so on) must be non-null on the loaded item, because its Id
                        // is read directly.
                        Item Item = GenericNhibernateLazyLoadingFrameDAL.Get<Item>(ItemStocks[i].Item.Id, LoginDTO, null);
                        ItemOU ItemOU = new ItemOU();
                        // The offset is the row's position in the whole stock list, not a count of
                        // item-OU rows created, so created ids can skip numbers. If rows 0 and 2
                        // each need a pair, they get StartNumber and StartNumber + 2.
                        ItemOU.Id = ItemOUAutoNumberDTO.StartNumber + (i);
                        // Each reference is a fresh object that carries only the foreign key id.
                        // No related entity is loaded to build it.
                        ItemOU.Item = new Item();
                        ItemOU.Item.Id = Item.Id;
                        ItemOU.OU = new OrganizationUnit();
                        ItemOU.OU.Id = ouidfromstore;


                        // From here, the item's flags and its packing, quality, pricing, tax,
                        // planning and costing values are copied one to one into the new per-OU
                        // row.
                        ItemOU.IsSaleableItem = Item.IsSaleableItem;
                        ItemOU.IsPurchasable = Item.IsPurchasable;
                        ItemOU.IntroducedDate = Item.IntroducedDate;
                        ItemOU.IsTransactable = Item.IsTransactable;
                        ItemOU.IsInternalOrder = Item.IsInternalOrder;
                        ItemOU.IsBuyBack = Item.IsBuyBack;
                        ItemOU.IsSpare = Item.IsSpare;
                        ItemOU.IsBuyWithoutOrder = Item.IsBuyWithoutOrder;
                        ItemOU.BomType = Item.BOMType;
                        ItemOU.IsStockPosting = Item.IsStockPosting;
                        ItemOU.IsBatchStock = Item.IsBatchStock;
                        ItemOU.IsUniqueBatch = Item.IsUniqueBatch;
                        ItemOU.StockValuationType = Item.StockValuationType;
                        ItemOU.TolleranceType = Item.TolleranceType;
                        ItemOU.TolleranceValue = Item.TolleranceValue;
                        ItemOU.IsPackingsDetailsRequired = Item.IsPackingsDetailsRequired;
                        ItemOU.PackSet = new PackSet();
                        ItemOU.PackSet.Id = Item.PackSet.Id;
                        ItemOU.DefaultPack = new Pack();
                        ItemOU.DefaultPack.Id = Item.DefaultPack.Id;
                        ItemOU.CaseCount = Item.CaseCount;
                        ItemOU.InspectionType = Item.InspectionType;
                        ItemOU.QualityParameterSet = new ParameterSet();
                        ItemOU.QualityParameterSet.Id = Item.QualityParameterSet.Id;
                        ItemOU.IsExpiryTrackingRequired = Item.IsExpirytrackingRequired;
                        ItemOU.LifeInDays = Item.LifeinDays;
                        ItemOU.RateType = Item.RateType;
                        ItemOU.PriceForType = Item.PriceForType;
                        ItemOU.LinkItem = new Item();
                        ItemOU.LinkItem.Id = Item.LinkItem.Id;
                        ItemOU.LinkVariation = Item.LinkVariation;
                        ItemOU.PricingReferenceNumber = Item.PricingReferenceNumber;
                        ItemOU.IsDiscountApplicable = Item.IsDiscountApplicable;
                        ItemOU.MaximumDiscountPercentage = Item.MaximumDiscountPercentage;
                        ItemOU.IsFreeApplicable = Item.IsFreeApplicable;
                        ItemOU.MRPRate = Item.MRPRate;
                        ItemOU.IsServiceApplicable = Item.IsServiceApplicable;
                        ItemOU.IsWarrantyApplicable = Item.IsWarrantyApplicable;
                        ItemOU.WarrantyPeriod = Item.WarrantyPeriod;
                        ItemOU.IsPostToCustomerProduct = Item.IsPostToCustomerProduct;
                        ItemOU.IsInstallationTrackingRequired = Item.IsInstallationTrackingRequired;
                        ItemOU.IsDefectiveToBeReturned = Item.IsDefectiveToBeReturned;
                        ItemOU.IsDutyApplicable = Item.IsDutyApplicable;
                        ItemOU.IsCenvatApplicable = Item.IsCENVATApplicable;
                        ItemOU.DutyTable = new DutyTable();
                        ItemOU.DutyTable.Id = Item.DutyTable.Id;
                        ItemOU.TaxTable = new TaxTable();
                        ItemOU.TaxTable.Id = Item.TaxTable.Id;
                        ItemOU.IsTaxTypeChangeable = Item.IsTaxTypeChangeable;
                        ItemOU.VatClaimType = Item.VATClaimType;
                        ItemOU.MasterPlanMethod = Item.MasterPlanMethod;
                        ItemOU.MRPPlanMethod = Item.MRPPlanMethod;
                        ItemOU.LeadTime = Item.LeadTime;
                        ItemOU.ReviewPeriod = Item.ReviewPeriod;
                        ItemOU.MinimumOrderQuantity = Item.MinimumOrderQuantity;
                        ItemOU.MinLevel = Item.MinLevel;
                        ItemOU.MaxLevel = Item.MaxLevel;
                        ItemOU.LotSize = Item.LotSize;
                        ItemOU.Routing = new Routing();
                        ItemOU.Routing.Id = Item.Routing.Id;
                        ItemOU.IsExciseApplicable = Item.IsExciseApplicable;
                        ItemOU.PurchaseRate = Item.PurchaseRate;
                        ItemOU.PurchaseRateInclusive = Item.PurchaseRateInclusive;
                        ItemOU.PurchaseCostNLC = Item.PurchaseCostNLC;
                        ItemOU.SalesRate = Item.SalesRate;
                        ItemOU.SalesRateinclusive = Item.SalesRateInclusive;
                        ItemOU.Planner = new Employee();
                        ItemOU.Planner.Id = Item.Planner.Id;
                        ItemOU.ProcurmentIncharge = new Employee();
                        ItemOU.ProcurmentIncharge.Id = Item.ProcurmentIncharge.Id;
                        ItemOU.ProductionNature = Item.ProductionNature;
                        ItemOU.IsMakeOrBuy = Item.IsMakeOrBuy;
                        ItemOU.IsBulkIssueItem = Item.IsBulkIssueItem;
                        ItemOU.SHRInkagePercentage = Item.ShrinkagePercentage;
                        ItemOU.Componentyield = Item.ComponentYield;
                        ItemOU.PreProcessingLeadTime = Item.PreProcessingLeadTime;
                        ItemOU.ProcessingLeadTime = Item.ProcessingLeadTime;
                        ItemOU.LeadTimeLotSize = Item.LeadTimeLotSize;
                        ItemOU.FixedLeadTime = Item.FixedLeadTime;
                        ItemOU.VariableLeadTime = Item.VariableLeadTime;
                        ItemOU.VariableQuantity = Item.VariableQuantity;
                        ItemOU.ManuFacturingLeadTime = Item.ManufacturingLeadTime;
                        ItemOU.LeadTimeOffSet = Item.LeadTimeOffSet;
                        ItemOU.BomYieldPercentage = Item.BOMYieldPercentage;
                        ItemOU.SafetyStockMethod = Item.SafetyStockMethod;
                        ItemOU.SafetyDays = Item.SafetyDays;
                        ItemOU.MRPPlannedPercentage = Item.MRPPlannedPercentage;
                        ItemOU.LotMethod = Item.LotMethod;
                        ItemOU.InventoryMethod = Item.InventoryMethod;
                        ItemOU.LowestLevelInBOM = Item.LowestLevelInBOM;
                        ItemOU.IsBinTrackingRequired = Item.IsBinTrackingRequired;
                        ItemOU.DutyTariff = new DutyTariff();
                        ItemOU.DutyTariff.Id = Item.DutyTariff.Id;
                        ItemOU.VatCommodity = new Gcm();
                        ItemOU.VatCommodity.Id = Item.VatCommodity.Id;
                        ItemOU.RawMaterialItem = new Item();
                        ItemOU.RawMaterialItem.Id = Item.RawMaterialItem.Id;
                        ItemOU.RawMaterialSKU = new SKU();
                        ItemOU.RawMaterialSKU.Id = Item.RawMaterialSKU.Id;
                        ItemOU.RawMaterialQuantity = Item.RawMaterialQuantity;
                        ItemOU.NestingPlan = new NestingPlan();
                        ItemOU.NestingPlan.Id = Item.NestingPlan.Id;
                        ItemOU.PurchaseCurrency = new Currency();
                        ItemOU.PurchaseCurrency.Id = Item.PurchaseCurrency.Id;
                        ItemOU.LastPurchaseCurrency = new Currency();
                        ItemOU.LastPurchaseCurrency.Id = Item.LastPurchaseCurrency.Id;
                        ItemOU.LastPurchaseRate = Item.LastPurchaseRate;
                        ItemOU.ItemType = new Gcm();
                        ItemOU.ItemType.Id = Item.ItemType.Id;
                        ItemOU.DutyFormType = new Gcm();
                        ItemOU.DutyFormType.Id = Item.DutyFormType.Id;
                        ItemOU.PlanningGroup = new Gcm();
                        ItemOU.PlanningGroup.Id = Item.PlanningGroup.Id;
                        ItemOU.IsManufacturable = Item.IsManufacturable;
                        ItemOU.GSTTariff = new DutyTariff();
                        ItemOU.GSTTariff.Id = Item.GSTTariff.Id;
                        ItemOU.GSTTable = new DutyTable();
                        ItemOU.GSTTable.Id = Item.GSTTable.Id;
                        ItemOU.GSTType = Item.GSTType;
                        ItemOU.ITCType = Item.ITCType;
                        ItemOU.Status = Item.Status;
                        // SourceType comes from the login, while status, sort order, version and
                        // the created and modified audit fields are copied from the item. The new
                        // item-OU row therefore shows the item's own audit values, not the current
                        // user and time.
                        ItemOU.SourceType = LoginDTO.SourceType;
                        ItemOU.SortOrder = Item.SortOrder;
                        ItemOU.Version = Item.Version;
                        ItemOU.CreatedById = Item.CreatedById;
                        ItemOU.CreatedOn = Item.CreatedOn;
                        ItemOU.ModifiedById = Item.ModifiedById;
                        ItemOU.ModifiedOn = Item.ModifiedOn;
                        ItemOU.ItemOrTemplate = Item.ItemorTemplate;
                        // These three fields get fixed values rather than item values.
                        // SaveItemStockBasedOnItemSave instead copies MaterialAccount from the
                        // item and also sets ReservationType.
                        ItemOU.DefaultStore = new Store();
                        ItemOU.DefaultStore.Id = -1;
                        ItemOU.IsNonTransacted = 1;
                        ItemOU.MaterialAccount = new MaterialAccount();
                        ItemOU.MaterialAccount.Id = -1;
                        GenericNhibernateLazyLoadingFrameDAL.SaveWithoutEvent<ItemOU>(ItemOU, LoginDTO);
                        ItemOUDTOs.Add(new ItemOUDTO { ItemId = ItemStocks[i].Item.Id, OUId = ouidfromstore });
                    }
                }


                // The single commit covers every stock insert and update and every item-OU insert
                // in the batch.
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception Ex)
            {
                // The session can still be null here, for example when a null input list makes the
                // GroupBy throw before the session is opened.
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Returns either a page of report rows as JSON or, when Count is true, only the total
        /// number of records as a plain number string. A null criteria object is rejected before
        /// the DAL is called.
        /// </summary>
        public string GetItemStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IItemStockDAL ItemStockDAL = new ItemStockDAL();
            try
            {
                if (CriteriaDTO == null)
                {
                    // The exception carries the message code UNIB0041 and is rethrown by the catch
                    // below unchanged.
                    throw new NotFoundException(ExceptionMessages.UNIB0041);
                }
                string JsonString = "";
                if (Count == false)
                {
                    List<ItemStockReportDTO> ItemStockDTO = ItemStockDAL.GetItemStockReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    JsonString = CommonFunctionFrameDAL.SerializeJson<List<ItemStockReportDTO>>(ItemStockDTO);
                }
                else
                {
                    List<ItemStockReportDTO> ItemStockDTO = ItemStockDAL.GetItemStockReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The count mode reads NumberOfRecords from the first element only. The DAL
                    // must return at least one row, because indexing an empty list throws
                    // ArgumentOutOfRangeException.
                    JsonString = ItemStockDTO[0].NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                ItemStockDAL = null;
            }
        }
        /// <summary>
        /// Builds a bin number picklist from ItemStock rows loaded with the BinNumber load field
        /// and no paging values of their own. After conversion to picklist DTOs, rows are reduced
        /// to one per bin number, keeping the first. Bins A, A, B give A and B.
        /// </summary>
        public string GetSelectListItemStock(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();

            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                List<ItemStockPicklistDTO> ItemStockPicklistDTO = new List<ItemStockPicklistDTO>();
                List<ItemStock> ItemStock = new List<ItemStock>();
                ItemStock = GenericNhibernateFrameDAL.GetGenericCriteriaLoadFields<ItemStock>("BinNumber", -1, -1, LoginDTO, CriteriaDTO);
                ItemStockPicklistDTO = CommonFunctionFrameDAL.GenericConversionPocoListToPicklist<ItemStockPicklistDTO>(ItemStock);
                ItemStockPicklistDTO = ItemStockPicklistDTO.GroupBy(Current => new { Current.BinNumber }).Select(EmployeeRecords => EmployeeRecords.First()).ToList();
                return CommonFunctionFrameDAL.SerializeJson<List<ItemStockPicklistDTO>>(ItemStockPicklistDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                GenericNhibernateFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Writes the stock rows attached to an item being saved, and adds an MITEMOU row for each
        /// stock row's store OU that the item lacks. When SameTransaction is given, all work runs
        /// in the caller's session and is not committed here, so the caller must commit. On an
        /// exception, Rollback is still called on that shared session, which undoes the caller's
        /// earlier work too.
        /// </summary>
        public bool SaveItemStockBasedOnItemSave(ItemDTO ItemDTO,
                                                        LoginDTO LoginDTO,
                                                                    IGenericLazyLoadingFrameDAL SameTransaction = null)
        {
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            AutoNumberDTO ItemOUAutoNumberDTO = new AutoNumberDTO();

            // This runs before the try block. A null ItemDTO or a null ItemStockDTO list throws
            // straight to the caller without any rollback.
            for (int i = 0; i < ItemDTO.ItemStockDTO.Count; i++)
            {
                ItemDTO.ItemStockDTO[i].ItemStockModifiedOn = DateTime.Now;
            }
            int AddCount = 0;
            try
            {
                // Reusing the caller's session lets the item and its stock rows share one
                // transaction. Otherwise a private session is opened and committed below.
                if (SameTransaction != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL = SameTransaction;
                }
                else
                {
                    GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                }
                List<ItemStock> ItemStocks = new List<ItemStock>();

                // As in SaveItemStockBasedOnUpdate, only StartNumber is read, and new stock rows
                // take consecutive offsets from it.
                AutoNumberDTO ItemStockAutoNumberDTO = GenericNhibernateLazyLoadingFrameDAL.GetNumber(ItemDTO.ItemStockDTO.Count * 10, "ITEMSTOCK", LoginDTO);

                // Built the same way as in SaveItemStockBasedOnUpdate: each list starts with -1 so
                // it is never empty, and the comma wrapping stops 5 from matching 15.
                string ItemIds = "-1";
                string StoreIds = "-1";
                for (int i = 0; i < ItemDTO.ItemStockDTO.Count; i++)
                {
                    if (!("," + ItemIds + ",").Contains("," + ItemDTO.ItemStockDTO[i].ItemId.ToString() + ","))
                    {
                        ItemIds = ItemIds + "," + ItemDTO.ItemStockDTO[i].ItemId.ToString();
                    }
                    if (!("," + StoreIds + ",").Contains("," + ItemDTO.ItemStockDTO[i].StoreId.ToString() + ","))
                    {
                        StoreIds = StoreIds + "," + ItemDTO.ItemStockDTO[i].StoreId.ToString();
                    }
                }

                int ItemStockId = -1;
                int StoreId = -1;

                string SQL_QUERY;
                ////Select
                SQL_QUERY = " SELECT ITEMSTOCKID as ItemStockId,STOREID as StoreId,ItemId as ItemId, SKUID as SKUId " +
                    " FROM MITEMSTOCK " +
                    " WHERE ITEMID in (" + ItemIds + ")";
                // The store and item-OU lists loaded with this one feed only the lookups in the
                // save loop below. Item-OU creation is decided later by per-row queries in the
                // same session.
                List<ItemStockDTO> ItemStockDTOs = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<ItemStockDTO>(SQL_QUERY, LoginDTO, -1, -1, null);

                SQL_QUERY = " SELECT OUID as OrganizationUnitId,StoreId as StoreId " +
                           " FROM MSTORE " +
                           " WHERE STOREID in (" + StoreIds + ")";
                List<StoreDTO> StoreDTOs = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<StoreDTO>(SQL_QUERY, LoginDTO, -1, -1, null);

                SQL_QUERY = " SELECT ItemId as  ItemId,OUID as OUId " +
                       " FROM MITEMOU " +
                       " WHERE ITEMID in (" + ItemIds + ")";
                List<ItemOUDTO> ItemOUDTOs = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<ItemOUDTO>(SQL_QUERY, LoginDTO, -1, -1, null);

                for (int i = 0; i < ItemDTO.ItemStockDTO.Count; i++)
                {
                    // The existing row for the item, store and SKU supplies the id, so each SKU
                    // row resolves to its own stock row.
                    List<ItemStockDTO> ItemStockDTOS = ItemStockDTOs.FindAll(DTO => DTO.ItemId == ItemDTO.ItemStockDTO[i].ItemId && DTO.StoreId == ItemDTO.ItemStockDTO[i].StoreId && DTO.SKUId == ItemDTO.ItemStockDTO[i].SKUId);
                    if (ItemStockDTOS.Count != 0)
                    {
                        ItemStockId = ItemStockDTOS[0].ItemStockId;
                        StoreId = ItemStockDTOS[0].StoreId;
                        ItemDTO.ItemStockDTO[i].ItemStockId = ItemStockId;
                        ItemDTO.ItemStockDTO[i].StoreId = StoreId;
                    }
                    else
                    {
                        // Zero marks the row as new, so the save loop gives it the next id from
                        // the ITEMSTOCK block. The store id stays as the caller sent it.
                        ItemDTO.ItemStockDTO[i].ItemStockId = 0;
                        ItemDTO.ItemStockDTO[i].StoreId = ItemDTO.ItemStockDTO[i].StoreId;
                    }

                    ItemStock ItemStock = new ItemStock();
                    ItemStock = CommonFunctionFrameDAL.GenericConversionDToToPoco<ItemStock>(ItemDTO.ItemStockDTO[i]);

                    ItemStocks.Add(ItemStock);
                }


                for (int i = 0; i < ItemStocks.Count; i++)
                {
                    if (ItemStocks[i].Id == 0)
                    {
                        AddCount++;
                    }
                }
                int AddCount1 = 0;

                // New rows take StartNumber plus AddCount1, which advances only on inserts, so
                // their ids are consecutive. Matched rows keep their database id and go through
                // SaveOrUpdateGeneric.
                for (int i = 0; i < ItemStocks.Count; i++)
                {
                    if (ItemStocks[i].Id == 0)
                    {
                        ItemStocks[i].Id = ItemStockAutoNumberDTO.StartNumber + (AddCount1);
                        GenericNhibernateLazyLoadingFrameDAL.SaveWithoutEvent<ItemStock>(ItemStocks[i], LoginDTO);
                        AddCount1++;
                    }
                    else
                    {
                        GenericNhibernateLazyLoadingFrameDAL.SaveOrUpdateGeneric(ItemStocks[i], LoginDTO, null);
                    }
                    int ouidfromstore = -1;
                    List<StoreDTO> Stores = StoreDTOs.FindAll(DTO => DTO.StoreId == ItemStocks[i].Store.Id);
                    if (Stores.Count > 0)
                    {
                        ouidfromstore = Stores[0].OrganizationUnitId;
                    }
                    List<ItemOUDTO> Records = ItemOUDTOs.FindAll(DTO => DTO.ItemId == ItemStocks[i].Item.Id && DTO.OUId == ouidfromstore);
                }

                // Decides item-OU creation row by row with SQL run in the current session. Each
                // created row is flushed immediately, so later rows for the same item and OU see
                // it and are skipped. For example, item 7 with stock rows in stores 2 and 3, both
                // in OU 10, gets one MITEMOU row from the first and none from the second.
                for (int i = 0; i < ItemDTO.ItemStockDTO.Count; i++)
                {
                    // Counts MITEMOU rows for this item whose OU is the OU of this store, joining
                    // the two tables on OUID.
                    string ItemOUExsitsOrNot = "select count(A.itemid) from MITEMOU a, MSTORE b where a.OUID=b.OUID and a.ITEMID=" + ItemDTO.ItemStockDTO[i].ItemId.ToString() + "  and b.STOREID=" + ItemDTO.ItemStockDTO[i].StoreId.ToString();
                    int ItemOUExsitsOrNot_Count = GenericNhibernateLazyLoadingFrameDAL.TotalCountSqlSameSession(ItemOUExsitsOrNot, LoginDTO, true);

                    // Reads the store's OU. If the store has no MSTORE row, the list is empty and
                    // no item-OU row is created for this stock row.
                    string OuidQuery = "select A.OUid  as OUId from MSTORE a where a.STOREID=" + ItemDTO.ItemStockDTO[i].StoreId.ToString();
                    IList<ItemOUDTO> StoreOUDTOs = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<ItemOUDTO>(OuidQuery, LoginDTO, -1, -1, null);
                    if (ItemOUExsitsOrNot_Count == 0 && StoreOUDTOs.Count > 0)
                    {
                        // One number is requested per created item-OU row, so ids here do not
                        // depend on row positions.
                        ItemOUAutoNumberDTO = GenericNhibernateLazyLoadingFrameDAL.GetNumber(1, "ITEMOU", LoginDTO);
                        ItemOU ItemOU = new ItemOU();
                        // The settings come from the incoming ItemDTO, not from the database,
                        // while the item id comes from the stock row. Every reference read below
                        // must be non-null after conversion, because its Id is read directly.
                        Item Item = CommonFunctionFrameDAL.GenericConversionDToToPocoFast<Item>(ItemDTO);
                        ItemOU.Id = ItemOUAutoNumberDTO.StartNumber;
                        ItemOU.Item = new Item();
                        ItemOU.Item.Id = ItemDTO.ItemStockDTO[i].ItemId;
                        ItemOU.OU = new OrganizationUnit();
                        ItemOU.OU.Id = StoreOUDTOs[0].OUId;
                        ItemOU.IsSaleableItem = Item.IsSaleableItem;
                        ItemOU.IsPurchasable = Item.IsPurchasable;
                        ItemOU.IntroducedDate = Item.IntroducedDate;
                        ItemOU.IsTransactable = Item.IsTransactable;
                        ItemOU.IsInternalOrder = Item.IsInternalOrder;
                        ItemOU.IsBuyBack = Item.IsBuyBack;
                        ItemOU.IsSpare = Item.IsSpare;
                        ItemOU.IsBuyWithoutOrder = Item.IsBuyWithoutOrder;
                        ItemOU.BomType = Item.BOMType;
                        ItemOU.IsStockPosting = Item.IsStockPosting;
                        ItemOU.IsBatchStock = Item.IsBatchStock;
                        ItemOU.IsUniqueBatch = Item.IsUniqueBatch;
                        ItemOU.StockValuationType = Item.StockValuationType;
                        ItemOU.TolleranceType = Item.TolleranceType;
                        ItemOU.TolleranceValue = Item.TolleranceValue;
                        ItemOU.IsPackingsDetailsRequired = Item.IsPackingsDetailsRequired;
                        ItemOU.PackSet = new PackSet();
                        ItemOU.PackSet.Id = Item.PackSet.Id;
                        ItemOU.DefaultPack = new Pack();
                        ItemOU.DefaultPack.Id = Item.DefaultPack.Id;
                        ItemOU.CaseCount = Item.CaseCount;
                        ItemOU.InspectionType = Item.InspectionType;
                        ItemOU.QualityParameterSet = new ParameterSet();
                        ItemOU.QualityParameterSet.Id = Item.QualityParameterSet.Id;
                        ItemOU.IsExpiryTrackingRequired = Item.IsExpirytrackingRequired;
                        ItemOU.LifeInDays = Item.LifeinDays;
                        ItemOU.RateType = Item.RateType;
                        ItemOU.PriceForType = Item.PriceForType;
                        ItemOU.LinkItem = new Item();
                        ItemOU.LinkItem.Id = Item.LinkItem.Id;
                        ItemOU.LinkVariation = Item.LinkVariation;
                        ItemOU.PricingReferenceNumber = Item.PricingReferenceNumber;
                        ItemOU.IsDiscountApplicable = Item.IsDiscountApplicable;
                        ItemOU.MaximumDiscountPercentage = Item.MaximumDiscountPercentage;
                        ItemOU.IsFreeApplicable = Item.IsFreeApplicable;
                        ItemOU.MRPRate = Item.MRPRate;
                        ItemOU.IsServiceApplicable = Item.IsServiceApplicable;
                        ItemOU.IsWarrantyApplicable = Item.IsWarrantyApplicable;
                        ItemOU.WarrantyPeriod = Item.WarrantyPeriod;
                        ItemOU.IsPostToCustomerProduct = Item.IsPostToCustomerProduct;
                        ItemOU.IsInstallationTrackingRequired = Item.IsInstallationTrackingRequired;
                        ItemOU.IsDefectiveToBeReturned = Item.IsDefectiveToBeReturned;
                        ItemOU.IsDutyApplicable = Item.IsDutyApplicable;
                        ItemOU.IsCenvatApplicable = Item.IsCENVATApplicable;
                        ItemOU.DutyTable = new DutyTable();
                        ItemOU.DutyTable.Id = Item.DutyTable.Id;
                        ItemOU.TaxTable = new TaxTable();
                        ItemOU.TaxTable.Id = Item.TaxTable.Id;
                        ItemOU.IsTaxTypeChangeable = Item.IsTaxTypeChangeable;
                        ItemOU.VatClaimType = Item.VATClaimType;
                        ItemOU.MasterPlanMethod = Item.MasterPlanMethod;
                        ItemOU.MRPPlanMethod = Item.MRPPlanMethod;
                        ItemOU.LeadTime = Item.LeadTime;
                        ItemOU.ReviewPeriod = Item.ReviewPeriod;
                        ItemOU.MinimumOrderQuantity = Item.MinimumOrderQuantity;
                        ItemOU.MinLevel = Item.MinLevel;
                        ItemOU.MaxLevel = Item.MaxLevel;
                        ItemOU.LotSize = Item.LotSize;
                        ItemOU.Routing = new Routing();
                        ItemOU.Routing.Id = Item.Routing.Id;
                        ItemOU.IsExciseApplicable = Item.IsExciseApplicable;
                        ItemOU.PurchaseRate = Item.PurchaseRate;
                        ItemOU.PurchaseRateInclusive = Item.PurchaseRateInclusive;
                        ItemOU.PurchaseCostNLC = Item.PurchaseCostNLC;
                        ItemOU.SalesRate = Item.SalesRate;
                        ItemOU.SalesRateinclusive = Item.SalesRateInclusive;
                        ItemOU.Planner = new Employee();
                        ItemOU.Planner.Id = Item.Planner.Id;
                        ItemOU.ProcurmentIncharge = new Employee();
                        ItemOU.ProcurmentIncharge.Id = Item.ProcurmentIncharge.Id;
                        ItemOU.ProductionNature = Item.ProductionNature;
                        ItemOU.IsMakeOrBuy = Item.IsMakeOrBuy;
                        ItemOU.IsBulkIssueItem = Item.IsBulkIssueItem;
                        ItemOU.SHRInkagePercentage = Item.ShrinkagePercentage;
                        ItemOU.Componentyield = Item.ComponentYield;
                        ItemOU.PreProcessingLeadTime = Item.PreProcessingLeadTime;
                        ItemOU.ProcessingLeadTime = Item.ProcessingLeadTime;
                        ItemOU.LeadTimeLotSize = Item.LeadTimeLotSize;
                        ItemOU.FixedLeadTime = Item.FixedLeadTime;
                        ItemOU.VariableLeadTime = Item.VariableLeadTime;
                        ItemOU.VariableQuantity = Item.VariableQuantity;
                        ItemOU.ManuFacturingLeadTime = Item.ManufacturingLeadTime;
                        ItemOU.LeadTimeOffSet = Item.LeadTimeOffSet;
                        ItemOU.BomYieldPercentage = Item.BOMYieldPercentage;
                        ItemOU.SafetyStockMethod = Item.SafetyStockMethod;
                        ItemOU.SafetyDays = Item.SafetyDays;
                        ItemOU.MRPPlannedPercentage = Item.MRPPlannedPercentage;
                        ItemOU.LotMethod = Item.LotMethod;
                        ItemOU.InventoryMethod = Item.InventoryMethod;
                        ItemOU.LowestLevelInBOM = Item.LowestLevelInBOM;
                        ItemOU.IsBinTrackingRequired = Item.IsBinTrackingRequired;
                        ItemOU.DutyTariff = new DutyTariff();
                        ItemOU.DutyTariff.Id = Item.DutyTariff.Id;
                        ItemOU.VatCommodity = new Gcm();
                        ItemOU.VatCommodity.Id = Item.VatCommodity.Id;
                        ItemOU.RawMaterialItem = new Item();
                        ItemOU.RawMaterialItem.Id = Item.RawMaterialItem.Id;
                        ItemOU.RawMaterialSKU = new SKU();
                        ItemOU.RawMaterialSKU.Id = Item.RawMaterialSKU.Id;
                        ItemOU.RawMaterialQuantity = Item.RawMaterialQuantity;
                        ItemOU.NestingPlan = new NestingPlan();
                        ItemOU.NestingPlan.Id = Item.NestingPlan.Id;
                        ItemOU.PurchaseCurrency = new Currency();
                        ItemOU.PurchaseCurrency.Id = Item.PurchaseCurrency.Id;
                        ItemOU.LastPurchaseCurrency = new Currency();
                        ItemOU.LastPurchaseCurrency.Id = Item.LastPurchaseCurrency.Id;
                        ItemOU.LastPurchaseRate = Item.LastPurchaseRate;
                        ItemOU.ItemType = new Gcm();
                        ItemOU.ItemType.Id = Item.ItemType.Id;
                        ItemOU.DutyFormType = new Gcm();
                        ItemOU.DutyFormType.Id = Item.DutyFormType.Id;
                        ItemOU.PlanningGroup = new Gcm();
                        ItemOU.PlanningGroup.Id = Item.PlanningGroup.Id;
                        ItemOU.IsManufacturable = Item.IsManufacturable;
                        ItemOU.GSTTariff = new DutyTariff();
                        ItemOU.GSTTariff.Id = Item.GSTTariff.Id;
                        ItemOU.GSTTable = new DutyTable();
                        ItemOU.GSTTable.Id = Item.GSTTable.Id;
                        ItemOU.GSTType = Item.GSTType;
                        ItemOU.ITCType = Item.ITCType;
                        // Unlike SaveItemStockBasedOnUpdate, status is fixed at 1 and the created
                        // and modified fields take the login user and the current time. Sort order
                        // and version still come from the item.
                        ItemOU.Status = 1;
                        ItemOU.SourceType = LoginDTO.SourceType;
                        ItemOU.SortOrder = Item.SortOrder;
                        ItemOU.Version = Item.Version;
                        ItemOU.CreatedById = LoginDTO.UserId;
                        ItemOU.CreatedOn = DateTime.Now;
                        ItemOU.ModifiedById = LoginDTO.UserId;
                        ItemOU.ModifiedOn = DateTime.Now;
                        ItemOU.ItemOrTemplate = Item.ItemorTemplate;
                        ItemOU.DefaultStore = new Store();
                        ItemOU.DefaultStore.Id = -1;
                        ItemOU.IsNonTransacted = 1;
                        // ReservationType and MaterialAccount are taken from the item here,
                        // whereas the update path fixes MaterialAccount at -1 and does not set
                        // ReservationType.
                        ItemOU.ReservationType = Item.ReservationType;
                        ItemOU.MaterialAccount = new MaterialAccount();
                        ItemOU.MaterialAccount.Id = Item.MaterialAccount.Id;
                        GenericNhibernateLazyLoadingFrameDAL.SaveWithoutEvent<ItemOU>(ItemOU, LoginDTO);
                        // Flushing after each insert makes the new row visible to the count query
                        // for the next stock row in this session.
                        GenericNhibernateLazyLoadingFrameDAL.SessionFlush();
                    }
                }



                // With a caller-supplied session, committing is left to the caller, so nothing
                // written here is permanent until the caller commits.
                if (SameTransaction == null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Commit();
                }
                return true;
            }
            catch (Exception Ex)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Passes the store id and criteria to the DAL's cycle stock query and returns the list as
        /// JSON.
        /// </summary>
        public string GetCycleStockDetail(int StoreId, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                IItemStockDAL ItemStockDAL = new ItemStockDAL();
                List<ItemStockDTO> ItemStockDTO = ItemStockDAL.GetCycleStockDetail(StoreId, CriteriaDTO, LoginDTO);
                return CommonFunctionFrameDAL.SerializeJson<List<ItemStockDTO>>(ItemStockDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }

        }
        /// <summary>
        /// Inserts a default MITEMSTOCK row with SKU -1 for every item and store pair that lacks
        /// one. Pairs can be narrowed by item, store and OU values taken from the criteria, and a
        /// missing filter stays -1. Each -1 filter matches all values, because each condition has
        /// the form "column = value OR value = -1". All statements run in one session and commit
        /// together.
        /// </summary>
        public string ItemStockBulkPosting(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            string SQL_QUERY = "";
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            int Itemid = -1;
            int Storeid = -1;
            int OUId = -1;
            AutoNumberDTO ItemStockAutoNumberDTO = new AutoNumberDTO();
            try
            {
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        CriteriaDTO.SectionCriteriaList[0].OperationType = CriteriaDTO.SectionOperationType.AND;
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // Field names are compared in lower case, so "ItemId" and "ITEMID"
                            // both match. A later match for the same name overwrites an earlier
                            // one. A value that does not convert throws, and nothing is posted.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemid")
                            {
                                Itemid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "storeid")
                            {
                                Storeid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ouid")
                            {
                                OUId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }

                }
                // Counts every item and store pair that passes the filters, with store -1
                // excluded, including pairs that already have stock rows. For example, 50 items
                // and 4 stores with no filters give 200.
                SQL_QUERY = @"SELECT COUNT(A.ITEMID)
		    FROM   MITEM A,
			        MSTORE B
		    WHERE  1 = 1
			        AND B.STOREID <> -1
			        AND (B.STOREID=:storeid OR  :storeid=-1) 
			        AND (A.ITEMID=:itemid OR  :itemid=-1) 
			        AND (B.OUID=:ouid OR  :ouid=-1)  
";
                // The placeholders are replaced as text with the integer values, so storeid 12
                // turns the condition into "(B.STOREID=12 OR 12=-1)". Both occurrences of each
                // placeholder are replaced.
                SQL_QUERY = SQL_QUERY.Replace(":storeid", Storeid.ToString());
                SQL_QUERY = SQL_QUERY.Replace(":itemid", Itemid.ToString());
                SQL_QUERY = SQL_QUERY.Replace(":ouid", OUId.ToString());
                int NumberOfRecords = GenericNhibernateLazyLoadingFrameDAL.TotalCountSqlNew(SQL_QUERY, LoginDTO, true, false);
                // Requests the pair count plus 1000 numbers. The insert below numbers rows from
                // StartNumber + 1, so with StartNumber 5000 and three missing pairs the new ids
                // are 5001, 5002 and 5003. Because the count includes pairs that already exist,
                // the number of rows inserted never exceeds it.
                ItemStockAutoNumberDTO = GenericNhibernateLazyLoadingFrameDAL.GetNumber(NumberOfRecords + 1000, "ITEMSTOCK", LoginDTO);

                // SELECT INTO creates the SQL Server local temp table #TEMP, with the same filters
                // as the count, for the insert that follows. That insert can read it only on the
                // same connection. If #TEMP already exists on the connection, this statement
                // fails.
                SQL_QUERY = @"SELECT A.ITEMID,
			        B.STOREID,
			        A.STOCKUOMID
		    INTO   #TEMP
		    FROM   MITEM A,
			        MSTORE B
		    WHERE  1 = 1
				    AND B.STOREID <> -1
				    AND (B.STOREID=:storeid OR  :storeid=-1) 
				    AND (A.ITEMID=:itemid OR  :itemid=-1) 
				    AND (B.OUID=:ouid OR  :ouid=-1) 
";
                SQL_QUERY = SQL_QUERY.Replace(":storeid", Storeid.ToString());
                SQL_QUERY = SQL_QUERY.Replace(":itemid", Itemid.ToString());
                SQL_QUERY = SQL_QUERY.Replace(":ouid", OUId.ToString());

                GenericNhibernateLazyLoadingFrameDAL.ExceuteQuery(SQL_QUERY, LoginDTO, null);

                // The left join keeps only pairs with no existing SKU -1 row, so running the
                // posting again inserts nothing for pairs already posted. New rows get ROW_NUMBER
                // ordered by item id added to the start number, the item's stock UOM, and fixed
                // defaults for the other columns.
                SQL_QUERY = @"INSERT INTO MITEMSTOCK
                    (ITEMSTOCKID,
                        STOREID,
                        ITEMID,
                        ISCRITICAL,
                        STOCKONHAND,
                        ROL,
                        UOMID,
                        SKUID,
                        BINNUMBER,
                        MODIFIEDON,
                        CYCLECLASSID)
            SELECT :autoid+ROW_NUMBER()OVER (ORDER BY A.ITEMID ) ITEMSTOCKID,
                A.STOREID,
                A.ITEMID,
                1                                     AS ISCRITICAL,
                0                                     STOCKONHAND,
                0                                     ROL,
                A.STOCKUOMID                          AS UOMID,
                -1                                    AS SKUID,
                ''                                    AS BINNUMBER,
                GETDATE()                             MODIFIEDON,
                -1                                    CYCLECLASSID
            FROM   #TEMP A
                LEFT OUTER JOIN MITEMSTOCK B
                    ON( A.ITEMID = B.ITEMID
                        AND A.STOREID = B.STOREID
                        AND B.SKUID = -1 )
            WHERE  1 = 1
                AND B.ITEMSTOCKID IS NULL
";
                // The start number is substituted as text, like the filter values above.
                SQL_QUERY = SQL_QUERY.Replace(":autoid", ItemStockAutoNumberDTO.StartNumber.ToString());
                GenericNhibernateLazyLoadingFrameDAL.ExceuteQuery(SQL_QUERY, LoginDTO, null);

                // The count, the temp table and the insert are committed together. A failure in
                // any of them rolls back the posting, and the fixed success text below is returned
                // only after the commit.
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return "Item Stock Posted Successfully..";
            }
            catch (Exception Ex)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                SQL_QUERY = "";
                GenericNhibernateLazyLoadingFrameDAL = null;
            }
        }
        /// <summary>
        /// Delegates the bin number picklist to ItemStockDAL.GetItemStockBinNumberPicklist and
        /// returns the list as JSON.
        /// </summary>
        public string GetItemStockBinNumberPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            List<ItemStockBinNumberPicklistDTO> ItemStockDTO = new List<ItemStockBinNumberPicklistDTO>();
            IItemStockDAL ItemStockDAL = new ItemStockDAL();
            try
            {
                ItemStockDTO = ItemStockDAL.GetItemStockBinNumberPicklist(CriteriaDTO, LoginDTO);
                return CommonFunctionFrameDAL.SerializeJson<List<ItemStockBinNumberPicklistDTO>>(ItemStockDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericNhibernateFrameDAL = null;
                ItemStockDTO = null;
                ItemStockDAL = null;
            }
        }
        /// <summary>
        /// Follows the same two modes as GetItemStockReport, but has no null check on CriteriaDTO.
        /// In count mode, the DAL must return at least one row, because NumberOfRecords is read
        /// from the first element.
        /// </summary>
        public string GetUnAssignedBin(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IItemStockDAL ItemStockDAL = new ItemStockDAL();
            try
            {
                string JsonString = "";
                if (Count == false)
                {
                    List<UnAssignedBinDTO> ItemStockDTO = ItemStockDAL.GetUnAssignedBin(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    JsonString = CommonFunctionFrameDAL.SerializeJson<List<UnAssignedBinDTO>>(ItemStockDTO);
                }
                else
                {
                    List<UnAssignedBinDTO> ItemStockDTO = ItemStockDAL.GetUnAssignedBin(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // An empty DAL result throws here, because the first element is indexed
                    // directly.
                    JsonString = ItemStockDTO[0].NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                ItemStockDAL = null;
            }
        }
        /// <summary>
        /// Follows the same two modes as GetUnAssignedBin. Count mode returns NumberOfRecords from
        /// the first returned row as a plain number string.
        /// </summary>
        public string GetUnAssignedItem(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IItemStockDAL ItemStockDAL = new ItemStockDAL();
            try
            {
                string JsonString = "";
                if (Count == false)
                {
                    List<UnAssignedItemDTO> ItemStockDTO = ItemStockDAL.GetUnAssignedItem(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    JsonString = CommonFunctionFrameDAL.SerializeJson<List<UnAssignedItemDTO>>(ItemStockDTO);
                }
                else
                {
                    List<UnAssignedItemDTO> ItemStockDTO = ItemStockDAL.GetUnAssignedItem(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // An empty DAL result throws here, because the first element is indexed
                    // directly.
                    JsonString = ItemStockDTO[0].NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                ItemStockDAL = null;
            }
        }
        /// <summary>
        /// Passes the item id and criteria to the DAL and returns that item's stock rows as JSON.
        /// </summary>
        public string GetItemStockForItem(int ItemId, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                IItemStockDAL ItemStockDAL = new ItemStockDAL();
                List<ItemStockForItemDTO> ItemStockDTO = ItemStockDAL.GetItemStockForItem(ItemId, CriteriaDTO, LoginDTO);
                return CommonFunctionFrameDAL.SerializeJson<List<ItemStockForItemDTO>>(ItemStockDTO);
            }

            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
    }
}
