/*
 * Saves one item from an ItemDTO, inserting it when its Id is 0 and updating it otherwise, and
 * returns the item's Id. All reads and writes run on one data-access session. That session is
 * either the caller's SameTransaction or a new one that this method commits itself, and it is
 * handed to the stock and alias BLLs so their writes share the item's transaction. The steps come
 * in a fixed order: optional stock rows for every store, DTO-to-POCO conversion, checks, a number
 * block for the item and its details, then the branch. Insert saves the item before its per-unit
 * ItemOU row, flushes, then writes stock rows and aliases; update writes the ItemOU row and
 * aliases, deletes old details and add-ons, then saves the item and stock rows. On MSSQL a stored
 * procedure then runs per unit owning a store in the stock rows, and any exception rolls the
 * session back and is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.MMBLL.Item;
using TalraVia.DTO.Item;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.MMBLL.ItemAlias;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.DTO.ItemAlias;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using TalraVia.DTO.Store;
using Evrenia.MMBLL.ItemStock;
using TalraVia.DTO.ItemStock;
using TalraVia.CustomCode.Item;
using AdminDAL = Evrenia.AdminDAL;
using PayrollDAL = Evrenia.PayrollDAL;
using MMDAL = TalraVia;
using MMBLL = Evrenia.MMBLL;
using FrameworkDAL = Evrenia.FrameworkDAL;
using TalraVia.Constant;
using DevadminDAL = Evrenia.DevadminDAL;
using TalraVia.DTO.ItemOU;
using Evrenia.DevadminDAL.Poco;




namespace Evrenia.MMBLL.Item
{
    public partial class ItemBLL : IItemBLL
    {



        #region Method for Saving The Item

        /// <summary>
        /// The purpose of the method is to save the item details
        /// </summary>

        public int Save(ItemDTO ItemDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null)
        {



            // This helper converts DTOs to POCOs, serializes the JSON snapshot and posts the
            // trigger after commit. It is created outside the try, so a failure here skips the
            // rollback; once the try is reached it is disposed in the finally whether the save
            // succeeds or fails.
            PooledCommonFunctionFrameDAL pooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();


            // Alias saves go through this object and receive the same session as the item, so if
            // an alias save throws, the catch rolls back the item together with it.
            IItemAliasBLL itemAliasBLL = new ItemAliasBLL();

            // This starts as null so the catch can tell whether a session was obtained. If opening
            // the session at the start of the try fails, it stays null and no rollback is
            // attempted.
            IGenericLazyLoadingFrameDAL genericLazyLoadingFrameDAL = null;



            // Builds the EventLogDTO for both the insert and the update branch. The log object is
            // passed into the item save call rather than written on its own.
            IFillFrameDLLEventLogDTO fillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            // Holds the stock rows generated per store when PostingIntoItemStock is 2 and the
            // caller sent none; it is set to null in the finally.
            List<ItemStockDTO> ItemStockdto = new List<ItemStockDTO>();
            // Receives the store ids read from Mstore. It stays empty whenever the caller supplies
            // stock rows or posting is not 2.
            IList<StoreDTO> storedto = new List<StoreDTO>();


            try
            {

                // Counts how many numbers to reserve from the "ITEM" series: 1 for the item
                // itself, raised by one per detail row further down. The same count is reused as
                // the size of the "ITEMOU" reservations.
                int StandardFieldsAssigned = 1;// for assigning standard fields
                // With no caller session, a new one is opened from the login. This method then
                // owns it: it commits it near the end and rolls it back on failure.
                genericLazyLoadingFrameDAL = SameTransaction ?? new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Value 2 means "post stock to every store". If the caller sent no stock rows, one
                // row is built per store, with SKU, UOM, bin and cycle class all at -1. A null
                // ItemStockDTO list throws here, and the error is rolled back and rethrown by the
                // catch.
                if (ItemDTO.PostingIntoItemStock == 2)
                {

                    // A non-empty stock list is kept exactly as sent, so per-store rows are
                    // generated only when the list is empty.
                    if (ItemDTO.ItemStockDTO.Count == 0)
                    {
                        // This store query runs on the caller's transaction when one is given,
                        // otherwise on the connection created just above.
                        storedto = genericLazyLoadingFrameDAL.ExceuteSelectQuery<StoreDTO>("Select STOREID as  StoreId from Mstore where storeid<>-1", LoginDTO);
                        // One row is built per returned store. If the query returns no stores, the
                        // list stays empty and the later stock save is skipped by its count test.
                        for (int i = 0; i < storedto.Count; i++)
                        {
                            ItemStockDTO ItemStocks = new ItemStockDTO();
                            // The store id is the only real value on each generated row. The item
                            // id is filled in later, once the item number is known.
                            ItemStocks.StoreId = storedto[i].StoreId;
                            // SKU, UOM, bin and cycle class get the same -1 on every generated
                            // row, so the rows differ only by store.
                            ItemStocks.SKUId = -1;
                            ItemStocks.UOMId = -1;
                            ItemStocks.BinId = -1;
                            ItemStocks.CycleClassId = -1;
                            ItemStockdto.Add(ItemStocks);
                        }
                        // The generated rows replace the DTO's empty list, so both the stock save
                        // and the MSSQL product-cost step below see them.
                        ItemDTO.ItemStockDTO = ItemStockdto;
                    }
                }

                // Every read and write goes through the caller's transaction when one is
                // given. The commit near the end is then left to the caller.
                if (SameTransaction != null)
                {
                    genericLazyLoadingFrameDAL = SameTransaction;
                }
                // The POCO is built before any number is assigned. Ids are filled in below, and
                // the detail list is rebuilt in step with the DTO.
                TalraVia.Poco.Item Item = pooledCommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.Item>(ItemDTO);
                Item.ItemDetailArray = new List<ItemDetail>();







                // This is the Id as it arrived, captured before a number can be assigned. Zero
                // means a new item and selects the insert branch; any other value selects the
                // update branch.
                int Id = Item.Id;

                // GST type 0 requires an SOLVOFEN tariff. -1 means none was chosen.
                if (ItemDTO.ItemGSTType == 0)
                {
                    // -1 is the "none" value in this check, as it is for the material account
                    // check further down.
                    if (ItemDTO.GSTTariffId == -1)
                    {
                        // This throws before any number is reserved. The catch still rolls the
                        // session back, and at this point the session holds at most the store
                        // query.
                        throw new NotFoundException("Please select SOLVOFEN as this is GST Type Item");
                    }

                }



                // A null name or short name throws NullReferenceException here. That is caught,
                // rolled back and rethrown like any other failure.
                if (Convert.ToInt32(ItemDTO.ItemName.Length) > 150)
                {
                    // The limit is inclusive: a 150-character name passes and a 151-character name
                    // is rejected. Length counts UTF-16 code units, not bytes.
                    throw new MethodNotAllowedException("Item Name can not be more than 150");
                }

                if (Convert.ToInt32(ItemDTO.ItemShortName.Length) > 40)
                {
                    // Same rule with a limit of 40: a 40-character short name passes and 41
                    // characters are rejected.
                    throw new MethodNotAllowedException("Item Short Name can not be more than 40");
                }



                // One number is reserved for the item plus one per detail row. For example, 3
                // detail rows give StandardFieldsAssigned = 4.
                for (int i = 0; i < ItemDTO.ItemDetailArray.Count; i++)
                {

                    StandardFieldsAssigned++;


                }
                // This reserves a block of StandardFieldsAssigned consecutive "ITEM" numbers.
                // StartNumber goes to a new item and the rest go to its details. On an update the
                // block is still reserved but the item keeps its Id.
                AutoNumberDTO autoNumberDTO = genericLazyLoadingFrameDAL.GetNumber(StandardFieldsAssigned, "ITEM", LoginDTO);


                // This tests the same value that was saved in Id above, and nothing changes
                // Item.Id in between. So this choice and the later insert-or-update choice always
                // agree.
                if (Item.Id == 0)
                {
                    // The number is assigned only for a new item. An existing Id is kept, so the
                    // update branch writes over the same row.
                    Item.Id = autoNumberDTO.StartNumber;
                }
                


                // Standard fields are assigned after the Id is set, so they are stamped on the
                // final record.
                Item = genericLazyLoadingFrameDAL.StandardFieldAssiging<TalraVia.Poco.Item>("ITEM", Item, LoginDTO, true);






                // A null add-on list becomes empty, so the loop below does nothing.
                if (ItemDTO.ItemAddon == null)
                {
                    ItemDTO.ItemAddon = new List<ItemAddon>();
                }
                // This writes through Item.ItemAddon using the DTO's count. It relies on the
                // conversion having produced at least as many add-ons on the POCO; fewer would
                // throw out of range.
                for (int i = 0; i < ItemDTO.ItemAddon.Count; i++)
                {
                    // Each add-on's Id is set to the item's Id, so on insert the add-ons carry the
                    // newly assigned number instead of 0.
                    Item.ItemAddon[i].Id = Item.Id;
                }
                // j is never changed after this line, so it adds nothing to the detail ids
                // computed below.
                var j = 0;
                // Collects the converted detail POCOs in DTO order. After the loop it becomes
                // Item.ItemDetailArray.
                List<ItemDetail> IDetail = new List<ItemDetail>();
                for (int i = 0; i < ItemDTO.ItemDetailArray.Count; i++)
                {
                    // The item Id is written to the DTO row before conversion, so both the detail
                    // POCO and the JSON snapshot carry it.
                    ItemDTO.ItemDetailArray[i].ItemId = Item.Id;
                    // Details take the numbers right after StartNumber, and j is always 0. With
                    // StartNumber 500 and 3 details, the ids are 501, 502 and 503, matching the
                    // block of 4 reserved above. Adding a detail row without counting it at 134
                    // would step outside the block.
                    ItemDTO.ItemDetailArray[i].ItemDetailId = autoNumberDTO.StartNumber + j + i + 1;
                    // Conversion runs after both ids are set, so each POCO already holds its
                    // ItemId and ItemDetailId. Converting earlier would leave the incoming values
                    // on it.
                    ItemDetail ItemDetail = pooledCommonFunctionFrameDAL.GenericConversionDToToPoco<ItemDetail>(ItemDTO.ItemDetailArray[i]);
                    IDetail.Add(ItemDetail);


                }
                // This replaces the empty list set right after conversion, so only converted rows
                // with ids are saved.
                Item.ItemDetailArray = IDetail;
                // The JSON snapshot is taken after item and detail ids are set, so the event log
                // records the assigned numbers.
                string t = pooledCommonFunctionFrameDAL.SerializeJson<ItemDTO>(ItemDTO);
                // This check runs after numbers were reserved. Failing here throws into the catch,
                // which rolls back.
                if (ItemDTO.MaterialAccountId == -1)
                {
                    throw new ValidationFaliedException("Material Account Cannot Passing NONE. Please Select Material Account");
                }
                // Insert branch. The event log is built before the save because the save call
                // takes it as an argument.
                if (Id == 0)
                {

                    // The log carries the item name in its text, the JSON snapshot t, the user and
                    // machine IP from the login, and the item's final Id. The remaining -1 and
                    // empty arguments are the same in the update branch.
                    EventLogDTO eventLogadd = fillFrameDLLEventLogDTO.FillEventLog("Save Item For Item Name>>" + ItemDTO.ItemName, "", -1, LoginDTO.UserId,
                        "", "", t, LoginDTO.MachineIP,
                                            EventTypeConstant.SaveItemEventTypeId, -1, -1, Item.Id, -1, -1, LoginDTO);

                   

                    // A code is assigned only on insert; updates keep the existing code.
                    Item = genericLazyLoadingFrameDAL.AssignCode<TalraVia.Poco.Item>("ITEM", Item, LoginDTO);
                    // This reserves StandardFieldsAssigned "ITEMOU" numbers although only
                    // StartNumber is used for the single per-unit row.
                    AutoNumberDTO autoNumberDTOItemOu = genericLazyLoadingFrameDAL.GetNumber(StandardFieldsAssigned, "ITEMOU", LoginDTO);
                    // The per-unit row copies the item's settings for the login's working unit.
                    // Referenced entities are set as new objects holding only an Id.
                    ItemOU ItemOu = new ItemOU();// for ItemOU
                    // The row's Id comes from the ITEMOU series, which is separate from the item's
                    // own number.
                    ItemOu.Id = autoNumberDTOItemOu.StartNumber;
                    ItemOu.Item = new TalraVia.Poco.Item();
                    // The row refers to the item by Id only, through a fresh Item object rather
                    // than the Item being saved.
                    ItemOu.Item.Id = Item.Id;
                    ItemOu.OU = new AdminDAL.Poco.OrganizationUnit();
                    // The unit is the login's working unit, so a new item gets a per-unit row for
                    // that one unit here.
                    ItemOu.OU.Id = LoginDTO.WorkOUId;
                    ItemOu.IsSaleableItem = Item.IsSaleableItem;
                    ItemOu.IsPurchasable = Item.IsPurchasable;
                    ItemOu.IntroducedDate = Item.IntroducedDate;
                    ItemOu.IsTransactable = Item.IsTransactable;
                    ItemOu.IsInternalOrder = Item.IsInternalOrder;
                    ItemOu.IsBuyBack = Item.IsBuyBack;
                    ItemOu.IsSpare = Item.IsSpare;
                    ItemOu.IsBuyWithoutOrder = Item.IsBuyWithoutOrder;
                    ItemOu.BomType = Item.BOMType;
                    ItemOu.IsStockPosting = Item.IsStockPosting;
                    ItemOu.IsBatchStock = Item.IsBatchStock;
                    ItemOu.IsUniqueBatch = Item.IsUniqueBatch;
                    ItemOu.StockValuationType = Item.StockValuationType;
                    ItemOu.TolleranceType = Item.TolleranceType;
                    ItemOu.TolleranceValue = Item.TolleranceValue;
                    ItemOu.IsPackingsDetailsRequired = Item.IsPackingsDetailsRequired;
                    ItemOu.PackSet = new MMDAL.Poco.PackSet();
                    // Reference fields from here on are read through Item.PackSet,
                    // Item.DefaultPack and similar objects. If conversion left any of them null,
                    // reading .Id throws and the whole save is rolled back.
                    ItemOu.PackSet.Id = Item.PackSet.Id;
                    ItemOu.DefaultPack = new MMDAL.Poco.Pack();
                    ItemOu.DefaultPack.Id = Item.DefaultPack.Id;
                    ItemOu.CaseCount = Item.CaseCount;
                    ItemOu.InspectionType = Item.InspectionType;
                    ItemOu.QualityParameterSet = new FrameworkDAL.Poco.Parameter.ParameterSet();
                    ItemOu.QualityParameterSet.Id = Item.QualityParameterSet.Id;
                    ItemOu.IsExpiryTrackingRequired = Item.IsExpirytrackingRequired;
                    ItemOu.LifeInDays = Item.LifeinDays;
                    ItemOu.RateType = Item.RateType;
                    ItemOu.PriceForType = Item.PriceForType;
                    ItemOu.LinkItem = new MMDAL.Poco.Item();
                    ItemOu.LinkItem.Id = Item.LinkItem.Id;
                    ItemOu.LinkVariation = Item.LinkVariation;
                    ItemOu.PricingReferenceNumber = Item.PricingReferenceNumber;
                    ItemOu.IsDiscountApplicable = Item.IsDiscountApplicable;
                    ItemOu.MaximumDiscountPercentage = Item.MaximumDiscountPercentage;
                    ItemOu.IsFreeApplicable = Item.IsFreeApplicable;
                    ItemOu.MRPRate = Item.MRPRate;
                    ItemOu.IsServiceApplicable = Item.IsServiceApplicable;
                    ItemOu.IsWarrantyApplicable = Item.IsWarrantyApplicable;
                    ItemOu.WarrantyPeriod = Item.WarrantyPeriod;
                    ItemOu.IsPostToCustomerProduct = Item.IsPostToCustomerProduct;
                    ItemOu.IsInstallationTrackingRequired = Item.IsInstallationTrackingRequired;
                    ItemOu.IsDefectiveToBeReturned = Item.IsDefectiveToBeReturned;
                    ItemOu.IsDutyApplicable = Item.IsDutyApplicable;
                    ItemOu.IsCenvatApplicable = Item.IsCENVATApplicable;
                    ItemOu.DutyTable = new MMDAL.Poco.DutyTable();
                    ItemOu.DutyTable.Id = Item.DutyTable.Id;
                    ItemOu.TaxTable = new MMDAL.Poco.TaxTable();
                    ItemOu.TaxTable.Id = Item.TaxTable.Id;
                    ItemOu.IsTaxTypeChangeable = Item.IsTaxTypeChangeable;
                    ItemOu.VatClaimType = Item.VATClaimType;
                    ItemOu.MasterPlanMethod = Item.MasterPlanMethod;
                    ItemOu.MRPPlanMethod = Item.MRPPlanMethod;
                    ItemOu.LeadTime = Item.LeadTime;
                    ItemOu.ReviewPeriod = Item.ReviewPeriod;
                    ItemOu.MinimumOrderQuantity = Item.MinimumOrderQuantity;
                    ItemOu.MinLevel = Item.MinLevel;
                    ItemOu.MaxLevel = Item.MaxLevel;
                    ItemOu.LotSize = Item.LotSize;
                    ItemOu.Routing = new MMDAL.Poco.Routing();
                    ItemOu.Routing.Id = Item.Routing.Id;
                    ItemOu.IsExciseApplicable = Item.IsExciseApplicable;
                    ItemOu.PurchaseRate = Item.PurchaseRate;
                    ItemOu.PurchaseRateInclusive = Item.PurchaseRateInclusive;
                    ItemOu.PurchaseCostNLC = Item.PurchaseCostNLC;
                    ItemOu.SalesRate = Item.SalesRate;
                    ItemOu.SalesRateinclusive = Item.SalesRateInclusive;
                    ItemOu.Planner = new PayrollDAL.Poco.Employee();
                    // Planner and procurement in-charge are payroll Employee references, set by Id
                    // only like the other references.
                    ItemOu.Planner.Id = Item.Planner.Id;
                    ItemOu.ProcurmentIncharge = new PayrollDAL.Poco.Employee();
                    ItemOu.ProcurmentIncharge.Id = Item.ProcurmentIncharge.Id;
                    ItemOu.ProductionNature = Item.ProductionNature;
                    ItemOu.IsMakeOrBuy = Item.IsMakeOrBuy;
                    ItemOu.IsBulkIssueItem = Item.IsBulkIssueItem;
                    ItemOu.SHRInkagePercentage = Item.ShrinkagePercentage;
                    ItemOu.Componentyield = Item.ComponentYield;
                    ItemOu.PreProcessingLeadTime = Item.PreProcessingLeadTime;
                    ItemOu.ProcessingLeadTime = Item.ProcessingLeadTime;
                    ItemOu.LeadTimeLotSize = Item.LeadTimeLotSize;
                    ItemOu.FixedLeadTime = Item.FixedLeadTime;
                    ItemOu.VariableLeadTime = Item.VariableLeadTime;
                    ItemOu.VariableQuantity = Item.VariableQuantity;
                    ItemOu.ManuFacturingLeadTime = Item.ManufacturingLeadTime;
                    ItemOu.LeadTimeOffSet = Item.LeadTimeOffSet;
                    ItemOu.BomYieldPercentage = Item.BOMYieldPercentage;
                    ItemOu.SafetyStockMethod = Item.SafetyStockMethod;
                    ItemOu.SafetyDays = Item.SafetyDays;
                    ItemOu.MRPPlannedPercentage = Item.MRPPlannedPercentage;
                    ItemOu.LotMethod = Item.LotMethod;
                    ItemOu.InventoryMethod = Item.InventoryMethod;
                    ItemOu.LowestLevelInBOM = Item.LowestLevelInBOM;
                    ItemOu.IsBinTrackingRequired = Item.IsBinTrackingRequired;
                    ItemOu.DutyTariff = new MMDAL.Poco.DutyTariff();
                    ItemOu.DutyTariff.Id = Item.DutyTariff.Id;
                    ItemOu.VatCommodity = new FrameworkDAL.Poco.Gcm.Gcm();
                    ItemOu.VatCommodity.Id = Item.VatCommodity.Id;
                    ItemOu.RawMaterialItem = new MMDAL.Poco.Item();
                    ItemOu.RawMaterialItem.Id = Item.RawMaterialItem.Id;
                    ItemOu.RawMaterialSKU = new MMDAL.Poco.SKU();
                    ItemOu.RawMaterialSKU.Id = Item.RawMaterialSKU.Id;
                    ItemOu.RawMaterialQuantity = Item.RawMaterialQuantity;
                    ItemOu.NestingPlan = new MMDAL.Poco.NestingPlan();
                    ItemOu.NestingPlan.Id = Item.NestingPlan.Id;
                    ItemOu.PurchaseCurrency = new AdminDAL.Poco.Currency();
                    ItemOu.PurchaseCurrency.Id = Item.PurchaseCurrency.Id;
                    ItemOu.LastPurchaseCurrency = new AdminDAL.Poco.Currency();
                    ItemOu.LastPurchaseCurrency.Id = Item.LastPurchaseCurrency.Id;
                    ItemOu.LastPurchaseRate = Item.LastPurchaseRate;
                    ItemOu.ItemType = new FrameworkDAL.Poco.Gcm.Gcm();
                    ItemOu.ItemType.Id = Item.ItemType.Id;
                    ItemOu.DutyFormType = new FrameworkDAL.Poco.Gcm.Gcm();
                    ItemOu.DutyFormType.Id = Item.DutyFormType.Id;
                    ItemOu.PlanningGroup = new FrameworkDAL.Poco.Gcm.Gcm();
                    ItemOu.PlanningGroup.Id = Item.PlanningGroup.Id;
                    ItemOu.IsManufacturable = Item.IsManufacturable;
                    ItemOu.GSTTariff = new MMDAL.Poco.DutyTariff();
                    // GSTTariff is built as a DutyTariff and GSTTable as a DutyTable, the same
                    // types used for DutyTariff and DutyTable above.
                    ItemOu.GSTTariff.Id = Item.GSTTariff.Id;
              
                 
                    ItemOu.GSTTable = new MMDAL.Poco.DutyTable();
                    ItemOu.GSTTable.Id = Item.GSTTable.Id;
                    ItemOu.GSTType = Item.GSTType;
                    ItemOu.ITCType = Item.ITCType;
                    // Status 1, DefaultStore -1 and IsNonTransacted 1 are fixed for a new per-unit
                    // row, whatever the item carries.
                    ItemOu.Status = 1;
                    // SourceType comes from the login, not from the item.
                    ItemOu.SourceType = LoginDTO.SourceType;
                    ItemOu.SortOrder = Item.SortOrder;
                    // Version and the created and modified fields are copied from the item after
                    // StandardFieldAssiging has stamped it, so the per-unit row carries the same
                    // stamps.
                    ItemOu.Version = Item.Version;
                    ItemOu.CreatedById = Item.CreatedById;
                    ItemOu.CreatedOn = Item.CreatedOn;
                    ItemOu.ModifiedById = Item.ModifiedById;
                    ItemOu.ModifiedOn = Item.ModifiedOn;

                    ItemOu.ItemOrTemplate = Item.ItemorTemplate;
                    ItemOu.DefaultStore = new MMDAL.Poco.Store();
                    ItemOu.DefaultStore.Id = -1;
                    ItemOu.IsNonTransacted = 1;
                    ItemOu.ReservationType = Item.ReservationType;
                    ItemOu.MaterialAccount = new MMDAL.Poco.MaterialAccount();
                    ItemOu.MaterialAccount.Id = Item.MaterialAccount.Id;


                    // Status 4 and these two code categories are saved without workflow. All other
                    // items go through the workflow-aware save. The same test decides the update
                    // path below.
                    if (Item.Status == 4 || Item.CodeCategoryId == -1499999998 || Item.CodeCategoryId == -1499999993)
                    {
                        // The item is saved before its per-unit row, which points to it by Id.
                        // Both save forms receive the insert event log built above.
                        genericLazyLoadingFrameDAL.SaveWithoutWorkFlow(Item, LoginDTO, eventLogadd);
                    }
                    else
                    {
                        genericLazyLoadingFrameDAL.Save(Item, LoginDTO, eventLogadd);
                    }
                    // The per-unit row is saved after the item it references. The flush sends both
                    // to the database before stock rows and aliases, which refer to the item, are
                    // written.
                    genericLazyLoadingFrameDAL.SaveWithoutEvent(ItemOu, LoginDTO);
                    genericLazyLoadingFrameDAL.SessionFlush();
                    #region calling item stock saving
                    // Posting values 0 and 2 write stock rows; any other value skips stock. Each
                    // row gets the final item Id first, because rows built at 84 carry no item.
                    if (ItemDTO.PostingIntoItemStock == 0 || ItemDTO.PostingIntoItemStock == 2)
                    {
                        // The count is read without a null test, so a null stock list with posting
                        // 0 or 2 throws here and the save is rolled back.
                        if (ItemDTO.ItemStockDTO.Count != 0)
                        {
                            for (int i = 0; i < ItemDTO.ItemStockDTO.Count; i++)
                            {
                                ItemDTO.ItemStockDTO[i].ItemId = Item.Id;
                            }
                            IItemStockBLL itemStockBLL = new Evrenia.MMBLL.ItemStock.ItemStockBLL();
                            // The stock BLL gets the whole DTO and this session, so its writes use
                            // the same connection as the item and are not committed separately
                            // here.
                            itemStockBLL.SaveItemStockBasedOnItemSave(ItemDTO, LoginDTO, genericLazyLoadingFrameDAL);

                        }

                    }
                    #endregion calling item stock saving
                    // A new item always ends with at least one alias whose name equals the item
                    // name. If none is sent, or the list is empty, one is built from the item's
                    // own fields.
                    List<ItemAliasDTO> ItemAliasDtostore = new List<ItemAliasDTO>();
                    // For a null alias list, one alias is built from the item's name, description,
                    // group, drawing number and catalogue number, with Id 0, quantity 0 and
                    // version 1.
                    if (ItemDTO.ItemAliasDTOs == null)
                    {
                        ItemAliasDTO ItemAliasDtos = new ItemAliasDTO();
                        ItemAliasDtos.ItemAliasId = 0;
                        ItemAliasDtos.ItemId = Item.Id;
                        ItemAliasDtos.ItemAliasAliasItemName = Item.Name;
                        ItemAliasDtos.ItemAliasAliasItemDescription = Item.Description;
                        // Item.ItemGroup must be non-null here. A null group throws, and the item
                        // already saved in this session is rolled back.
                        ItemAliasDtos.AliasItemGroupId = Item.ItemGroup.Id;
                        ItemAliasDtos.ItemAliasAliasDrawingNumber = Item.DrawingNumber;
                        ItemAliasDtos.ItemAliasAliasCatalogueNumber = Item.CatalogueNumber;
                        ItemAliasDtos.ItemAliasQuantityPer = 0;
                        ItemAliasDtos.ItemAliasVersion = 1;
                        ItemAliasDtostore.Add(ItemAliasDtos);
                    }
                    else if (ItemDTO.ItemAliasDTOs != null)
                    {
                        // An empty list is treated the same as null and gets the same single built
                        // alias.
                        if (ItemDTO.ItemAliasDTOs.Count == 0)
                        {
                            ItemAliasDTO ItemAliasDtos = new ItemAliasDTO();
                            ItemAliasDtos.ItemAliasId = 0;
                            ItemAliasDtos.ItemId = Item.Id;
                            ItemAliasDtos.ItemAliasAliasItemName = Item.Name;
                            ItemAliasDtos.ItemAliasAliasItemDescription = Item.Description;
                            ItemAliasDtos.AliasItemGroupId = Item.ItemGroup.Id;
                            ItemAliasDtos.ItemAliasAliasDrawingNumber = Item.DrawingNumber;
                            ItemAliasDtos.ItemAliasAliasCatalogueNumber = Item.CatalogueNumber;
                            ItemAliasDtos.ItemAliasQuantityPer = 0;
                            ItemAliasDtos.ItemAliasVersion = 1;
                            ItemAliasDtostore.Add(ItemAliasDtos);
                        }
                        else if (ItemDTO.ItemAliasDTOs.Count > 0)
                        {
                            // AliasCounter stays 1 only when no sent alias matches the item name
                            // exactly, case-sensitive. In that case an alias for the item name is
                            // added after the sent ones.
                            int AliasCounter = 1;
                            // Every sent alias is kept and gets the new item Id. The loop does not
                            // stop at the first name match.
                            for (int i = 0; i < ItemDTO.ItemAliasDTOs.Count; i++)
                            {
                                // For example, sent aliases "Rod A" and "Rod" for an item named
                                // "Rod" set the counter to 0, and two aliases are saved. For an
                                // item named "Rod B", three are saved, the third built from the
                                // item.
                                if (ItemDTO.ItemAliasDTOs[i].ItemAliasAliasItemName == Item.Name)
                                {
                                    AliasCounter = 0;
                                }
                                ItemDTO.ItemAliasDTOs[i].ItemId = Item.Id;
                                // The sent DTO objects themselves are added, not copies, so the
                                // ItemId set on them is also visible to the caller afterwards.
                                ItemAliasDtostore.Add(ItemDTO.ItemAliasDTOs[i]);
                            }
                            // This check runs once after the loop, so at most one alias is added,
                            // whatever the number of sent aliases.
                            if (AliasCounter == 1)
                            {
                                // The built alias has the same values as the one made for a null
                                // or empty list.
                                ItemAliasDTO itemAliasDTO = new ItemAliasDTO();
                                itemAliasDTO.ItemAliasId = 0;
                                itemAliasDTO.ItemId = Item.Id;
                                itemAliasDTO.ItemAliasAliasItemName = Item.Name;
                                itemAliasDTO.ItemAliasAliasItemDescription = Item.Description;
                                itemAliasDTO.AliasItemGroupId = Item.ItemGroup.Id;
                                itemAliasDTO.ItemAliasAliasDrawingNumber = Item.DrawingNumber;
                                itemAliasDTO.ItemAliasAliasCatalogueNumber = Item.CatalogueNumber;
                                itemAliasDTO.ItemAliasQuantityPer = 0;
                                itemAliasDTO.ItemAliasVersion = 1;
                                ItemAliasDtostore.Add(itemAliasDTO);

                            }
                        }


                    }
                    // All aliases are saved on the same connection, so they commit or roll back
                    // with the item.
                    itemAliasBLL.ItemAliasSave(ItemAliasDtostore, LoginDTO, genericLazyLoadingFrameDAL);
                }
                else
                {
                    #region ItemOU
                    // Update branch. This looks for this item's per-unit row for the working unit.
                    // None means this unit is seeing the item for the first time, so a row is
                    // inserted; otherwise the existing row is overwritten.
                    string strOUID = "SELECT ITEMOUID as ItemOUId,Version as ItemOUVersion FROM MITEMOU WHERE ITEMID=" + Item.Id.ToString() + " and Ouid=" + LoginDTO.WorkOUId.ToString();
                    // The query returns ItemOUId and the stored Version under the name
                    // ItemOUVersion. Both are read from the first row in the overwrite case below.
                    // The ids are integers, so the concatenated text holds only digits and signs.
                    IList<ItemOUDTO> ItemOUDTO = genericLazyLoadingFrameDAL.ExceuteSelectQuery<ItemOUDTO>(strOUID, LoginDTO);
                    if (ItemOUDTO.Count == 0)
                    {
                        // Only StartNumber from this reservation is used, as in the insert branch.
                        AutoNumberDTO autoNumberDTOItemOu = genericLazyLoadingFrameDAL.GetNumber(StandardFieldsAssigned, "ITEMOU", LoginDTO);
                        // This copy matches the insert branch field for field, and in addition
                        // sets RevisionNumber.
                        ItemOU ItemOu = new ItemOU();// for ItemOU
                        ItemOu.Id = autoNumberDTOItemOu.StartNumber;
                        ItemOu.Item = new TalraVia.Poco.Item();
                        ItemOu.Item.Id = Item.Id;
                        // Each unit that saves an existing item for the first time gets its own
                        // row this way, keyed by the login's working unit.
                        ItemOu.OU = new AdminDAL.Poco.OrganizationUnit();
                        ItemOu.OU.Id = LoginDTO.WorkOUId;
                        ItemOu.IsSaleableItem = Item.IsSaleableItem;
                        ItemOu.IsPurchasable = Item.IsPurchasable;
                        ItemOu.IntroducedDate = Item.IntroducedDate;
                        ItemOu.IsTransactable = Item.IsTransactable;
                        ItemOu.IsInternalOrder = Item.IsInternalOrder;
                        ItemOu.IsBuyBack = Item.IsBuyBack;
                        ItemOu.IsSpare = Item.IsSpare;
                        ItemOu.IsBuyWithoutOrder = Item.IsBuyWithoutOrder;
                        ItemOu.BomType = Item.BOMType;
                        ItemOu.IsStockPosting = Item.IsStockPosting;
                        ItemOu.IsBatchStock = Item.IsBatchStock;
                        ItemOu.IsUniqueBatch = Item.IsUniqueBatch;
                        ItemOu.StockValuationType = Item.StockValuationType;
                        ItemOu.TolleranceType = Item.TolleranceType;
                        ItemOu.TolleranceValue = Item.TolleranceValue;
                        ItemOu.IsPackingsDetailsRequired = Item.IsPackingsDetailsRequired;
                        ItemOu.PackSet = new MMDAL.Poco.PackSet();
                        ItemOu.PackSet.Id = Item.PackSet.Id;
                        ItemOu.DefaultPack = new MMDAL.Poco.Pack();
                        ItemOu.DefaultPack.Id = Item.DefaultPack.Id;
                        ItemOu.CaseCount = Item.CaseCount;
                        ItemOu.InspectionType = Item.InspectionType;
                        ItemOu.QualityParameterSet = new FrameworkDAL.Poco.Parameter.ParameterSet();
                        ItemOu.QualityParameterSet.Id = Item.QualityParameterSet.Id;
                        ItemOu.IsExpiryTrackingRequired = Item.IsExpirytrackingRequired;
                        ItemOu.LifeInDays = Item.LifeinDays;
                        ItemOu.RateType = Item.RateType;
                        ItemOu.PriceForType = Item.PriceForType;
                        ItemOu.LinkItem = new MMDAL.Poco.Item();
                        ItemOu.LinkItem.Id = Item.LinkItem.Id;
                        ItemOu.LinkVariation = Item.LinkVariation;
                        ItemOu.PricingReferenceNumber = Item.PricingReferenceNumber;
                        ItemOu.IsDiscountApplicable = Item.IsDiscountApplicable;
                        ItemOu.MaximumDiscountPercentage = Item.MaximumDiscountPercentage;
                        ItemOu.IsFreeApplicable = Item.IsFreeApplicable;
                        ItemOu.MRPRate = Item.MRPRate;
                        ItemOu.IsServiceApplicable = Item.IsServiceApplicable;
                        ItemOu.IsWarrantyApplicable = Item.IsWarrantyApplicable;
                        ItemOu.WarrantyPeriod = Item.WarrantyPeriod;
                        ItemOu.IsPostToCustomerProduct = Item.IsPostToCustomerProduct;
                        ItemOu.IsInstallationTrackingRequired = Item.IsInstallationTrackingRequired;
                        ItemOu.IsDefectiveToBeReturned = Item.IsDefectiveToBeReturned;
                        ItemOu.IsDutyApplicable = Item.IsDutyApplicable;
                        ItemOu.IsCenvatApplicable = Item.IsCENVATApplicable;
                        ItemOu.DutyTable = new MMDAL.Poco.DutyTable();
                        ItemOu.DutyTable.Id = Item.DutyTable.Id;
                        ItemOu.TaxTable = new MMDAL.Poco.TaxTable();
                        ItemOu.TaxTable.Id = Item.TaxTable.Id;
                        ItemOu.IsTaxTypeChangeable = Item.IsTaxTypeChangeable;
                        ItemOu.VatClaimType = Item.VATClaimType;
                        ItemOu.MasterPlanMethod = Item.MasterPlanMethod;
                        ItemOu.MRPPlanMethod = Item.MRPPlanMethod;
                        ItemOu.LeadTime = Item.LeadTime;
                        ItemOu.ReviewPeriod = Item.ReviewPeriod;
                        ItemOu.MinimumOrderQuantity = Item.MinimumOrderQuantity;
                        ItemOu.MinLevel = Item.MinLevel;
                        ItemOu.MaxLevel = Item.MaxLevel;
                        ItemOu.LotSize = Item.LotSize;
                        ItemOu.Routing = new MMDAL.Poco.Routing();
                        ItemOu.Routing.Id = Item.Routing.Id;
                        ItemOu.IsExciseApplicable = Item.IsExciseApplicable;
                        ItemOu.PurchaseRate = Item.PurchaseRate;
                        ItemOu.PurchaseRateInclusive = Item.PurchaseRateInclusive;
                        ItemOu.PurchaseCostNLC = Item.PurchaseCostNLC;
                        ItemOu.SalesRate = Item.SalesRate;
                        ItemOu.SalesRateinclusive = Item.SalesRateInclusive;
                        ItemOu.Planner = new PayrollDAL.Poco.Employee();
                        ItemOu.Planner.Id = Item.Planner.Id;
                        ItemOu.ProcurmentIncharge = new PayrollDAL.Poco.Employee();
                        ItemOu.ProcurmentIncharge.Id = Item.ProcurmentIncharge.Id;
                        ItemOu.ProductionNature = Item.ProductionNature;
                        ItemOu.IsMakeOrBuy = Item.IsMakeOrBuy;
                        ItemOu.IsBulkIssueItem = Item.IsBulkIssueItem;
                        ItemOu.SHRInkagePercentage = Item.ShrinkagePercentage;
                        ItemOu.Componentyield = Item.ComponentYield;
                        ItemOu.PreProcessingLeadTime = Item.PreProcessingLeadTime;
                        ItemOu.ProcessingLeadTime = Item.ProcessingLeadTime;
                        ItemOu.LeadTimeLotSize = Item.LeadTimeLotSize;
                        ItemOu.FixedLeadTime = Item.FixedLeadTime;
                        ItemOu.VariableLeadTime = Item.VariableLeadTime;
                        ItemOu.VariableQuantity = Item.VariableQuantity;
                        ItemOu.ManuFacturingLeadTime = Item.ManufacturingLeadTime;
                        ItemOu.LeadTimeOffSet = Item.LeadTimeOffSet;
                        ItemOu.BomYieldPercentage = Item.BOMYieldPercentage;
                        ItemOu.SafetyStockMethod = Item.SafetyStockMethod;
                        ItemOu.SafetyDays = Item.SafetyDays;
                        ItemOu.MRPPlannedPercentage = Item.MRPPlannedPercentage;
                        ItemOu.LotMethod = Item.LotMethod;
                        ItemOu.InventoryMethod = Item.InventoryMethod;
                        ItemOu.LowestLevelInBOM = Item.LowestLevelInBOM;
                        ItemOu.IsBinTrackingRequired = Item.IsBinTrackingRequired;
                        ItemOu.DutyTariff = new MMDAL.Poco.DutyTariff();
                        ItemOu.DutyTariff.Id = Item.DutyTariff.Id;
                        ItemOu.VatCommodity = new FrameworkDAL.Poco.Gcm.Gcm();
                        ItemOu.VatCommodity.Id = Item.VatCommodity.Id;
                        ItemOu.RawMaterialItem = new MMDAL.Poco.Item();
                        ItemOu.RawMaterialItem.Id = Item.RawMaterialItem.Id;
                        ItemOu.RawMaterialSKU = new MMDAL.Poco.SKU();
                        ItemOu.RawMaterialSKU.Id = Item.RawMaterialSKU.Id;
                        ItemOu.RawMaterialQuantity = Item.RawMaterialQuantity;
                        ItemOu.NestingPlan = new MMDAL.Poco.NestingPlan();
                        ItemOu.NestingPlan.Id = Item.NestingPlan.Id;
                        ItemOu.PurchaseCurrency = new AdminDAL.Poco.Currency();
                        ItemOu.PurchaseCurrency.Id = Item.PurchaseCurrency.Id;
                        ItemOu.LastPurchaseCurrency = new AdminDAL.Poco.Currency();
                        ItemOu.LastPurchaseCurrency.Id = Item.LastPurchaseCurrency.Id;
                        ItemOu.LastPurchaseRate = Item.LastPurchaseRate;
                        ItemOu.ItemType = new FrameworkDAL.Poco.Gcm.Gcm();
                        ItemOu.ItemType.Id = Item.ItemType.Id;
                        ItemOu.DutyFormType = new FrameworkDAL.Poco.Gcm.Gcm();
                        ItemOu.DutyFormType.Id = Item.DutyFormType.Id;
                        ItemOu.PlanningGroup = new FrameworkDAL.Poco.Gcm.Gcm();
                        ItemOu.PlanningGroup.Id = Item.PlanningGroup.Id;
                        ItemOu.IsManufacturable = Item.IsManufacturable;
                        ItemOu.GSTTariff = new MMDAL.Poco.DutyTariff();
                        ItemOu.GSTTariff.Id = Item.GSTTariff.Id;
                       
                        ItemOu.GSTTable = new MMDAL.Poco.DutyTable();
                        ItemOu.GSTTable.Id = Item.GSTTable.Id;
                        ItemOu.GSTType = Item.GSTType;
                        ItemOu.ITCType = Item.ITCType;
                        ItemOu.Status = 1;
                        ItemOu.SourceType = LoginDTO.SourceType;
                        ItemOu.SortOrder = Item.SortOrder;
                        // A row created in the update branch takes the item's version, as on
                        // insert.
                        ItemOu.Version = Item.Version;
                        ItemOu.CreatedById = Item.CreatedById;
                        ItemOu.CreatedOn = Item.CreatedOn;
                        ItemOu.ModifiedById = Item.ModifiedById;
                        ItemOu.ModifiedOn = Item.ModifiedOn;

                        ItemOu.ItemOrTemplate = Item.ItemorTemplate;
                        ItemOu.DefaultStore = new MMDAL.Poco.Store();
                        ItemOu.DefaultStore.Id = -1;
                        ItemOu.IsNonTransacted = 1;
                        ItemOu.ReservationType = Item.ReservationType;
                        // RevisionNumber is copied here and in the overwrite below, but it is not
                        // set on the row built in the insert branch.
                        ItemOu.RevisionNumber = Item.RevisionNumber;
                        ItemOu.MaterialAccount = new MMDAL.Poco.MaterialAccount();
                        ItemOu.MaterialAccount.Id = Item.MaterialAccount.Id;

                        //ItemOU
                        genericLazyLoadingFrameDAL.SaveWithoutEvent(ItemOu, LoginDTO);
                    }
                    else
                    {
                        // This reuses the existing row's Id. The stored version is copied at 709
                        // so the update is made against the version that was read.
                        ItemOU ItemOu = new ItemOU();

                        // If more than one row matches the item and unit, only the first returned
                        // row is overwritten.
                        ItemOu.Id = ItemOUDTO[0].ItemOUId;
                        ItemOu.Item = new TalraVia.Poco.Item();
                        ItemOu.Item.Id = Item.Id;
                        ItemOu.OU = new AdminDAL.Poco.OrganizationUnit();
                        // The unit stays the login's working unit, so rows of other units for the
                        // same item are left untouched.
                        ItemOu.OU.Id = LoginDTO.WorkOUId;
                        ItemOu.IsSaleableItem = Item.IsSaleableItem;
                        ItemOu.IsPurchasable = Item.IsPurchasable;
                        ItemOu.IntroducedDate = Item.IntroducedDate;
                        ItemOu.IsTransactable = Item.IsTransactable;
                        ItemOu.IsInternalOrder = Item.IsInternalOrder;
                        ItemOu.IsBuyBack = Item.IsBuyBack;
                        ItemOu.IsSpare = Item.IsSpare;
                        ItemOu.IsBuyWithoutOrder = Item.IsBuyWithoutOrder;
                        ItemOu.BomType = Item.BOMType;
                        ItemOu.IsStockPosting = Item.IsStockPosting;
                        ItemOu.IsBatchStock = Item.IsBatchStock;
                        ItemOu.IsUniqueBatch = Item.IsUniqueBatch;
                        ItemOu.StockValuationType = Item.StockValuationType;
                        ItemOu.TolleranceType = Item.TolleranceType;
                        ItemOu.TolleranceValue = Item.TolleranceValue;
                        ItemOu.IsPackingsDetailsRequired = Item.IsPackingsDetailsRequired;
                        ItemOu.PackSet = new MMDAL.Poco.PackSet();
                        ItemOu.PackSet.Id = Item.PackSet.Id;
                        ItemOu.DefaultPack = new MMDAL.Poco.Pack();
                        ItemOu.DefaultPack.Id = Item.DefaultPack.Id;
                        ItemOu.CaseCount = Item.CaseCount;
                        ItemOu.InspectionType = Item.InspectionType;
                        ItemOu.QualityParameterSet = new FrameworkDAL.Poco.Parameter.ParameterSet();
                        ItemOu.QualityParameterSet.Id = Item.QualityParameterSet.Id;
                        ItemOu.IsExpiryTrackingRequired = Item.IsExpirytrackingRequired;
                        ItemOu.LifeInDays = Item.LifeinDays;
                        ItemOu.RateType = Item.RateType;
                        ItemOu.PriceForType = Item.PriceForType;
                        ItemOu.LinkItem = new MMDAL.Poco.Item();
                        ItemOu.LinkItem.Id = Item.LinkItem.Id;
                        ItemOu.LinkVariation = Item.LinkVariation;
                        ItemOu.PricingReferenceNumber = Item.PricingReferenceNumber;
                        ItemOu.IsDiscountApplicable = Item.IsDiscountApplicable;
                        ItemOu.MaximumDiscountPercentage = Item.MaximumDiscountPercentage;
                        ItemOu.IsFreeApplicable = Item.IsFreeApplicable;
                        ItemOu.MRPRate = Item.MRPRate;
                        ItemOu.IsServiceApplicable = Item.IsServiceApplicable;
                        ItemOu.IsWarrantyApplicable = Item.IsWarrantyApplicable;
                        ItemOu.WarrantyPeriod = Item.WarrantyPeriod;
                        ItemOu.IsPostToCustomerProduct = Item.IsPostToCustomerProduct;
                        ItemOu.IsInstallationTrackingRequired = Item.IsInstallationTrackingRequired;
                        ItemOu.IsDefectiveToBeReturned = Item.IsDefectiveToBeReturned;
                        ItemOu.IsDutyApplicable = Item.IsDutyApplicable;
                        ItemOu.IsCenvatApplicable = Item.IsCENVATApplicable;
                        ItemOu.DutyTable = new MMDAL.Poco.DutyTable();
                        ItemOu.DutyTable.Id = Item.DutyTable.Id;
                        ItemOu.TaxTable = new MMDAL.Poco.TaxTable();
                        ItemOu.TaxTable.Id = Item.TaxTable.Id;
                        ItemOu.IsTaxTypeChangeable = Item.IsTaxTypeChangeable;
                        ItemOu.VatClaimType = Item.VATClaimType;
                        ItemOu.MasterPlanMethod = Item.MasterPlanMethod;
                        ItemOu.MRPPlanMethod = Item.MRPPlanMethod;
                        ItemOu.LeadTime = Item.LeadTime;
                        ItemOu.ReviewPeriod = Item.ReviewPeriod;
                        ItemOu.MinimumOrderQuantity = Item.MinimumOrderQuantity;
                        ItemOu.MinLevel = Item.MinLevel;
                        ItemOu.MaxLevel = Item.MaxLevel;
                        ItemOu.LotSize = Item.LotSize;
                        ItemOu.Routing = new MMDAL.Poco.Routing();
                        ItemOu.Routing.Id = Item.Routing.Id;
                        ItemOu.IsExciseApplicable = Item.IsExciseApplicable;
                        ItemOu.PurchaseRate = Item.PurchaseRate;
                        ItemOu.PurchaseRateInclusive = Item.PurchaseRateInclusive;
                        ItemOu.PurchaseCostNLC = Item.PurchaseCostNLC;
                        ItemOu.SalesRate = Item.SalesRate;
                        ItemOu.SalesRateinclusive = Item.SalesRateInclusive;
                        ItemOu.Planner = new PayrollDAL.Poco.Employee();
                        ItemOu.Planner.Id = Item.Planner.Id;
                        ItemOu.ProcurmentIncharge = new PayrollDAL.Poco.Employee();
                        ItemOu.ProcurmentIncharge.Id = Item.ProcurmentIncharge.Id;
                        ItemOu.ProductionNature = Item.ProductionNature;
                        ItemOu.IsMakeOrBuy = Item.IsMakeOrBuy;
                        ItemOu.IsBulkIssueItem = Item.IsBulkIssueItem;
                        ItemOu.SHRInkagePercentage = Item.ShrinkagePercentage;
                        ItemOu.Componentyield = Item.ComponentYield;
                        ItemOu.PreProcessingLeadTime = Item.PreProcessingLeadTime;
                        ItemOu.ProcessingLeadTime = Item.ProcessingLeadTime;
                        ItemOu.LeadTimeLotSize = Item.LeadTimeLotSize;
                        ItemOu.FixedLeadTime = Item.FixedLeadTime;
                        ItemOu.VariableLeadTime = Item.VariableLeadTime;
                        ItemOu.VariableQuantity = Item.VariableQuantity;
                        ItemOu.ManuFacturingLeadTime = Item.ManufacturingLeadTime;
                        ItemOu.LeadTimeOffSet = Item.LeadTimeOffSet;
                        ItemOu.BomYieldPercentage = Item.BOMYieldPercentage;
                        ItemOu.SafetyStockMethod = Item.SafetyStockMethod;
                        ItemOu.SafetyDays = Item.SafetyDays;
                        ItemOu.MRPPlannedPercentage = Item.MRPPlannedPercentage;
                        ItemOu.LotMethod = Item.LotMethod;
                        ItemOu.InventoryMethod = Item.InventoryMethod;
                        ItemOu.LowestLevelInBOM = Item.LowestLevelInBOM;
                        ItemOu.IsBinTrackingRequired = Item.IsBinTrackingRequired;
                        ItemOu.DutyTariff = new MMDAL.Poco.DutyTariff();
                        ItemOu.DutyTariff.Id = Item.DutyTariff.Id;
                        ItemOu.VatCommodity = new FrameworkDAL.Poco.Gcm.Gcm();
                        ItemOu.VatCommodity.Id = Item.VatCommodity.Id;
                        ItemOu.RawMaterialItem = new MMDAL.Poco.Item();
                        ItemOu.RawMaterialItem.Id = Item.RawMaterialItem.Id;
                        ItemOu.RawMaterialSKU = new MMDAL.Poco.SKU();
                        ItemOu.RawMaterialSKU.Id = Item.RawMaterialSKU.Id;
                        ItemOu.RawMaterialQuantity = Item.RawMaterialQuantity;
                        ItemOu.NestingPlan = new MMDAL.Poco.NestingPlan();
                        ItemOu.NestingPlan.Id = Item.NestingPlan.Id;
                        ItemOu.PurchaseCurrency = new AdminDAL.Poco.Currency();
                        ItemOu.PurchaseCurrency.Id = Item.PurchaseCurrency.Id;
                        ItemOu.LastPurchaseCurrency = new AdminDAL.Poco.Currency();
                        ItemOu.LastPurchaseCurrency.Id = Item.LastPurchaseCurrency.Id;
                        ItemOu.LastPurchaseRate = Item.LastPurchaseRate;
                        ItemOu.ItemType = new FrameworkDAL.Poco.Gcm.Gcm();
                        ItemOu.ItemType.Id = Item.ItemType.Id;
                        ItemOu.DutyFormType = new FrameworkDAL.Poco.Gcm.Gcm();
                        ItemOu.DutyFormType.Id = Item.DutyFormType.Id;
                        ItemOu.PlanningGroup = new FrameworkDAL.Poco.Gcm.Gcm();
                        ItemOu.PlanningGroup.Id = Item.PlanningGroup.Id;
                        ItemOu.IsManufacturable = Item.IsManufacturable;
                        // The version is taken from the stored row rather than from the item,
                        // unlike the two newly built ItemOU rows.
                        ItemOu.Version = ItemOUDTO[0].ItemOUVersion;
                        ItemOu.GSTTariff = new MMDAL.Poco.DutyTariff();
                        ItemOu.GSTTariff.Id = Item.GSTTariff.Id;
                        ItemOu.GSTTable = new MMDAL.Poco.DutyTable();
                        ItemOu.GSTTable.Id = Item.GSTTable.Id;
                        ItemOu.GSTType = Item.GSTType;
                        ItemOu.ITCType = Item.ITCType;
                        // Status is reset to 1 on every overwrite, whatever value the stored row
                        // held.
                        ItemOu.Status = 1;
                        ItemOu.SourceType = LoginDTO.SourceType;
                        ItemOu.SortOrder = Item.SortOrder;
                        ItemOu.CreatedById = Item.CreatedById;
                        ItemOu.CreatedOn = Item.CreatedOn;
                        ItemOu.ModifiedById = Item.ModifiedById;
                        ItemOu.ModifiedOn = Item.ModifiedOn;

                        ItemOu.ItemOrTemplate = Item.ItemorTemplate;
                        ItemOu.DefaultStore = new MMDAL.Poco.Store();
                        ItemOu.DefaultStore.Id = -1;
                        ItemOu.IsNonTransacted = 1;
                        ItemOu.ReservationType = Item.ReservationType;
                        ItemOu.RevisionNumber = Item.RevisionNumber;
                        ItemOu.MaterialAccount = new MMDAL.Poco.MaterialAccount();
                        ItemOu.MaterialAccount.Id = Item.MaterialAccount.Id;

                        //ItemOU
                        genericLazyLoadingFrameDAL.SaveOrUpdate(ItemOu, LoginDTO, null);
                    }

                    // On update, only aliases sent by the caller are saved. No alias for the item
                    // name is added here, unlike on insert.
                    List<ItemAliasDTO> ItemAliasDtostore = new List<ItemAliasDTO>();

                    //ItemAlias
                    if (ItemDTO.ItemAliasDTOs != null)
                    {
                        // A null or empty list saves no aliases on update.
                        if (ItemDTO.ItemAliasDTOs.Count > 0)
                        {
                            // The sent list is passed as it is. This branch does not set ItemId on
                            // the rows, so each row must already carry the item's Id.
                            itemAliasBLL.ItemAliasSave(ItemDTO.ItemAliasDTOs, LoginDTO, genericLazyLoadingFrameDAL);
                        }


                    }

                    #endregion ItemOU

                    
                    // The update event reuses the JSON snapshot taken before any saves.
                    EventLogDTO eventLogupdate = fillFrameDLLEventLogDTO.FillEventLog("Update Item For Item Name>>" + ItemDTO.ItemName, "", -1, LoginDTO.UserId,
                                        "", "", t, LoginDTO.MachineIP,
                                        EventTypeConstant.SaveItemEventTypeId, -1, -1, Item.Id, -1, -1, LoginDTO);

                    // Existing details and add-ons are deleted before the item is re-saved, so the
                    // saved lists fully replace the old ones. For DatabaseType other than 1, the
                    // detail delete text comes from ItemDAL and the add-on delete is appended to
                    // it in one statement.
                    if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        IItemDAL itemDAL = new ItemDAL();
                        // DeleteItemDetail returns SQL text for this item. Nothing is deleted
                        // until that text runs through the update query below.
                        String strItemDel = itemDAL.DeleteItemDetail(Item.Id);
                        // The leading space separates the appended DELETE from the returned text,
                        // so both statements run in one call.
                        strItemDel = strItemDel + " DELETE FROM MITEMADDON WHERE ITEMID=" + Item.Id.ToString();
                        genericLazyLoadingFrameDAL.ExceuteUpdateQuery(strItemDel, LoginDTO);
                    }

                    // This test and the one above are exact opposites, so exactly one delete path
                    // runs for any DatabaseType.
                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        // For DatabaseType 1, only details with SKUID -1 are deleted. Rows with a
                        // SKU stay in place while the new details are saved.
                        string strItemDetail = "Delete From MITEMDETAIL where 1=1 and ITEMID='" + Item.Id.ToString() + "' and SKUID=-1";
                        // Here ITEMID is compared with a quoted value, while the add-on delete
                        // below compares it unquoted.
                        genericLazyLoadingFrameDAL.ExceuteUpdateQuery(strItemDetail, LoginDTO);


                        string strItemAddon = " DELETE FROM MITEMADDON WHERE ITEMID=" + Item.Id.ToString();
                        // This add-on delete is the same statement as in the other path, run here
                        // as a separate call.
                        genericLazyLoadingFrameDAL.ExceuteUpdateQuery(strItemAddon, LoginDTO);

                    }


                    // Same workflow rule as on insert, using the update forms of the save.
                    if (Item.Status == 4 || Item.CodeCategoryId == -1499999998 || Item.CodeCategoryId == -1499999993)
                    {
                        // The item is saved or updated after the deletes above, so its rebuilt
                        // details and add-ons are written into emptied tables. Both forms receive
                        // eventLogupdate.
                        genericLazyLoadingFrameDAL.SaveOrUpdateWithoutWorkFlow(Item, LoginDTO, eventLogupdate);
                    }
                    else
                    {
                        genericLazyLoadingFrameDAL.SaveOrUpdateGeneric(Item, LoginDTO, eventLogupdate);
                    }
                    // The flush makes the item and its details visible to the stock save that
                    // follows.
                    genericLazyLoadingFrameDAL.SessionFlush();

                    #region calling item stock saving
                    // for ITEM SAVE/UPDATE BASED ON ParameterType 

                    if (ItemDTO.PostingIntoItemStock == 0 || ItemDTO.PostingIntoItemStock == 2)
                    {
                        // Stock rows get the item Id here too, even though an existing item's Id
                        // is unchanged.
                        if (ItemDTO.ItemStockDTO.Count != 0)
                        {
                            for (int i = 0; i < ItemDTO.ItemStockDTO.Count; i++)
                            {
                                ItemDTO.ItemStockDTO[i].ItemId = Item.Id;
                            }
                            IItemStockBLL itemStockBLL = new Evrenia.MMBLL.ItemStock.ItemStockBLL();
                            // Stock rows are written after the flush, on the same session as the
                            // item update.
                            itemStockBLL.SaveItemStockBasedOnItemSave(ItemDTO, LoginDTO, genericLazyLoadingFrameDAL);

                        }
                    }
                    #endregion calling item stock saving



                }

             
                // DatabaseType 0 only: product cost is refreshed for every unit owning a store in
                // the stock rows. The store list starts with "-1" so the IN clause is never empty.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                {
                    // This flush runs after both branches and sends pending changes to the
                    // database before the stored procedure below reads them.
                    genericLazyLoadingFrameDAL.SessionFlush();




                    string storeId = "-1";

                    // The loop reads ItemDTO.ItemStockDTO whatever PostingIntoItemStock was, so
                    // stores on sent stock rows count here even when stock posting was skipped.
                    for (int i = 0; i < ItemDTO.ItemStockDTO.Count; i++)
                    {
                        // Both sides are wrapped in commas so only whole ids match. Stores 5, 15
                        // and 5 give "-1,5,15", and 5 is not taken as found inside 15.
                        if (!("," + storeId + ",").Contains("," + ItemDTO.ItemStockDTO[i].StoreId.ToString() + ","))
                        {
                            storeId = storeId + "," + ItemDTO.ItemStockDTO[i].StoreId.ToString();
                        }
                    }
                    // The -1 seed store and stores whose unit is -1 yield no unit, and DISTINCT
                    // collapses units shared by several stores.
                    string strOU = "SELECT Distinct OUID as OrganizationUnitId   FROM MSTORE WHERE STOREID in (" + storeId + ") and OUID<>-1";

                    // Each result row supplies an OrganizationUnitId, which is passed to the
                    // procedure below as its only argument.
                    IList<StoreDTO> StoreDTO = genericLazyLoadingFrameDAL.ExceuteSelectQuery<StoreDTO>(strOU, LoginDTO);

                    for (int i = 0; i < StoreDTO.Count; i++)
                    {
                        // The procedure runs once per distinct unit, on the same connection,
                        // before commit.
                        genericLazyLoadingFrameDAL.ExceuteQuery("exec INSERT2PRODUCTCOSTFROMITEMOU " + StoreDTO[i].OrganizationUnitId.ToString(), LoginDTO);
                    }



                }


                // Commit happens only when this method opened the connection. With a caller's
                // transaction, the caller commits.
                if (SameTransaction == null)
                {
                    // Commit comes after every write, including the stored-procedure calls, so all
                    // of them are committed together.
                    genericLazyLoadingFrameDAL.Commit();
                }
                // Commit
                pooledCommonFunctionFrameDAL.PostEventTrigger(ItemDTO, -1799999664, LoginDTO);
                // On insert this is the new StartNumber; on update it is the Id the caller sent.
                return Item.Id;

            }

            catch (Exception ex)
            {

                // This rolls back the current connection, which is the caller's own transaction
                // when one was passed in.
                if (genericLazyLoadingFrameDAL != null)
                {
                    // Rollback is attempted only when a session exists. With SameTransaction, it
                    // is the caller's session that is rolled back, and the caller sees the
                    // rethrown exception.
                    genericLazyLoadingFrameDAL.Rollback();
                }
                // throw ex rethrows the same exception object, with its stack trace restarting at
                // this line.
                throw ex;
            }


            finally
            {


                // Disposal runs on success and on failure.
                pooledCommonFunctionFrameDAL.Dispose();
                // These null assignments run after the return value is fixed or the exception is
                // on its way out, and they do not change the result.
                itemAliasBLL = null;
                genericLazyLoadingFrameDAL = null;
                fillFrameDLLEventLogDTO = null;

                ItemStockdto = null;
                storedto = null;









            }


        }

        #endregion method for Saving Item






    }
}
