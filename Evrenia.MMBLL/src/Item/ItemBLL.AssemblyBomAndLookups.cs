/*
 * Builds assembly items and their bills of materials, checks a proposed component list against
 * existing BOMs, and wraps several item lookups and reports as JSON. The lookup and report methods
 * each create an ItemDAL, pass the criteria and paging values through, and serialize the returned
 * DTO list with a pooled helper that is disposed in finally. AssemblyBOM and
 * FindDuplicateofAssemblyBOM share one pattern. They create a session-scoped temp table, insert
 * one row per component line, and run the duplicate query from ItemDAL.BOMDetailDuplication on the
 * same session. AssemblyBOM then copies a template item and a template BOM, saves both through
 * that session and commits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.Poco.Code;
using Evrenia.FrameworkDAL.DTO.Code;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.Poco;
using TalraVia.DTO.Item;
using TalraVia.CustomCode.Item;
using TalraVia.DTO.ItemStock;
using TalraVia.DTO.BOM;
using TalraVia.CustomCode.BOM;
using Evrenia.MMBLL.BOM;

namespace Evrenia.MMBLL.Item
{
   public partial class ItemBLL : IItemBLL
    {
       /// <summary>
       /// With Count false, returns the requested page of report rows as a JSON array. With Count
       /// true, the DAL is asked for a count instead, and only NumberOfRecords of the first row is
       /// returned, as a plain number string.
       /// </summary>
       public string ExchangeItemReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
       {
           // The pooled helper is used only for serialization, and the finally block always
           // disposes it, whether the call returns or throws.
           PooledCommonFunctionFrameDAL CommonFunctionFrameDALObject = new PooledCommonFunctionFrameDAL();
           IItemDAL ItemDALObject = new ItemDAL();
           try
           {
               string ReturnXMLString = "";
               if (Count == false)
               {
                   List<ExchangeItemReportDTO> returnDTOs = ItemDALObject.ExchangeItemReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                   ReturnXMLString = CommonFunctionFrameDALObject.SerializeJson<List<ExchangeItemReportDTO>>(returnDTOs);
               }
               else
               {
                   List<ExchangeItemReportDTO> returnDTOs = ItemDALObject.ExchangeItemReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                   // The count query must return at least one row; an empty list makes the index
                   // access throw ArgumentOutOfRangeException, which is rethrown to the caller.
                   ReturnXMLString = returnDTOs[0].NumberOfRecords.ToString();
               }
               return ReturnXMLString;
           }
           catch (Exception e)
           {
               throw e;
           }
           finally
           {
               CommonFunctionFrameDALObject.Dispose();
               ItemDALObject = null;
           }
       }

       /// <summary>
       /// Returns the DAL's document history rows for the given criteria and page window,
       /// serialized as a JSON array; an empty result serializes to an empty array.
       /// </summary>
       public string GetDocumentHistoryForRate(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
       {
           PooledCommonFunctionFrameDAL CommonFunctionFrameDALObject = new PooledCommonFunctionFrameDAL();
           IItemDAL ItemDALObject = new ItemDAL();
           try
           {
               string ReturnXMLString = "";
               List<HistoryDocumentDTO> returnDTOs = ItemDALObject.GetDocumentHistoryForRate(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
               ReturnXMLString = CommonFunctionFrameDALObject.SerializeJson<List<HistoryDocumentDTO>>(returnDTOs);
               return ReturnXMLString;
           }
           catch (Exception e)
           {
               throw e;
           }
           finally
           {
               CommonFunctionFrameDALObject.Dispose();
               ItemDALObject = null;
           }
       }

       /// <summary>
       /// Creates a new assembly item from a code-category template, creates its BOM from a
       /// template BOM with the caller's component lines, and returns the new item id. Everything
       /// up to Commit runs in one NHibernate session, so a failure before Commit rolls back both
       /// the item and the BOM. The duplicate check rejects the request when the duplicate query
       /// returns as many rows as there are component lines.
       /// </summary>
       public int AssemblyBOM(AssemblyBOMItemDTO AssemblyBOMItemDTO, LoginDTO LoginDTO)
       {
           PooledCommonFunctionFrameDAL CommonFunctionFrameDALObject = new PooledCommonFunctionFrameDAL();
           ICommonFunctionFrameDAL CommonFunctionFrameDALInstance = new CommonFunctionFrameDAL();
           IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObject = null;
           IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObject1 = null;
           try
           {
               int ReturnType = 1;
               // This session carries the temp table, the item save, the BOM save and the commit.
               // The temp table exists only for this connection, so the duplicate query must run
               // through this same object.
               GenericLazyLoadingFrameDALObject = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
               GenericLazyLoadingFrameDALObject1 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
               List<ItemDTO> returnDTO = new List<ItemDTO>();
               //BOM Dublicate
               string BOMDuplicateQueryString = "create table #tempbomdetail (itemid int,skuid int,requiredqty numeric(18,4))";
               // A #-prefixed table is a SQL Server local temp table, visible only to the current
               // connection, which lets concurrent requests use the same name without clashing.
               GenericLazyLoadingFrameDALObject.ExceuteSelectQuerySameSession(BOMDuplicateQueryString, LoginDTO);
               // One insert per component line: item id, SKU id and required quantity. The
               // quantity goes through FormatBOMQuantityLiteral so the SQL literal always uses a
               // period as the decimal separator.
               for (int Count = 0; Count < AssemblyBOMItemDTO.BOMDetailArray.Count; Count++)
               {
                   String query = "insert into  #tempbomdetail(itemid,skuid,requiredqty) values (" + AssemblyBOMItemDTO.BOMDetailArray[Count].BOMDetailItemId + ","
                       + AssemblyBOMItemDTO.BOMDetailArray[Count].SKUId + "," + FormatBOMQuantityLiteral(AssemblyBOMItemDTO.BOMDetailArray[Count].BOMDetailORequiredProductionQuantity) + ")";
                   GenericLazyLoadingFrameDALObject.ExceuteSelectQuerySameSession(query, LoginDTO);
               }
               IItemDAL ItemDALInstance1 = new ItemDAL();
               string BOMDuplicateQuery = ItemDALInstance1.BOMDetailDuplication();
               // The query text comes from the DAL and reads #tempbomdetail. It must run after all
               // the inserts and on the same session, or the temp table will not exist or will be
               // incomplete.
               List<BOMDTO> BOMDTOS = GenericLazyLoadingFrameDALObject.ExceuteSelectQuerySameSession<BOMDTO>(BOMDuplicateQuery, LoginDTO);
               //To Check Duplicate
               if (BOMDTOS.Count > 0)
               {
                   // A rejection needs both a non-empty result and a row count equal to the number
                   // of submitted lines. For example, 3 submitted lines with 3 returned rows
                   // throws; 3 lines with 2 returned rows lets creation continue. The message
                   // names the first returned BOM's production item.
                   if (BOMDTOS.Count == AssemblyBOMItemDTO.BOMDetailArray.Count)
                   {
                       throw new MethodNotAllowedException("BOM Existing For Item Code : " + BOMDTOS[0].BOMProductionItemCode + " and Item Name : " + BOMDTOS[0].BOMProductionItemName);
                   }
               }

               // CodeCategoryId is the key of a CodeDefine record, and its AutoLoadId is the id of
               // the template item whose settings the new item inherits. If either lookup comes
               // back null, the next dereference throws and the catch rolls back.
               CodeDefine CodeDefine = GenericLazyLoadingFrameDALObject.Get<CodeDefine>(AssemblyBOMItemDTO.CodeCategoryId, LoginDTO);
               TalraVia.Poco.Item CodeCategory = GenericLazyLoadingFrameDALObject.Get<TalraVia.Poco.Item>(CodeDefine.AutoLoadId, LoginDTO);
               ItemDTO ItemDTO = new ItemDTO();
               ItemDTO.CodeCategoryId = CodeCategory.CodeCategoryId;
               // Identity fields come from the request. The short name repeats the code and the
               // description repeats the name, while every other attribute comes from the template
               // item.
               ItemDTO.ItemId = AssemblyBOMItemDTO.ItemId;
               ItemDTO.ItemCode = AssemblyBOMItemDTO.ItemCode;
               ItemDTO.ItemName = AssemblyBOMItemDTO.ItemName;
               ItemDTO.ItemShortName = AssemblyBOMItemDTO.ItemCode;
               ItemDTO.ItemDescription = AssemblyBOMItemDTO.ItemName;
               // Each navigation property read with .Id must be non-null on the template item; a
               // missing reference throws NullReferenceException here, before anything has been
               // saved.
               ItemDTO.ItemTypeId = CodeCategory.ItemType.Id;
               ItemDTO.CategoryId = CodeCategory.Category.Id;
               ItemDTO.SubCategoryId = CodeCategory.SubCategory.Id;
               ItemDTO.ItemGroupId = CodeCategory.ItemGroup.Id;
               ItemDTO.ItemBrandId = CodeCategory.ItemBrand.Id;
               ItemDTO.ModelId = CodeCategory.Model.Id;
               ItemDTO.PriceCategoryId = CodeCategory.PriceCategory.Id;
               ItemDTO.PriceCategoryId = CodeCategory.PriceCategory.Id;
               ItemDTO.MaterialGroupId = CodeCategory.MaterialGroup.Id;
               ItemDTO.ProcessGroupId = CodeCategory.ProcessGroup.Id;
               ItemDTO.RoutingId = CodeCategory.Routing.Id;
               ItemDTO.ItemIsSaleableItem = CodeCategory.IsSaleableItem;
               ItemDTO.ItemIsActivity = CodeCategory.IsActivity;
               ItemDTO.ItemItemorTemplate = CodeCategory.ItemorTemplate;
               ItemDTO.ItemDrawingNumber = CodeCategory.DrawingNumber;
               ItemDTO.ItemCatalogueNumber = CodeCategory.CatalogueNumber;
               ItemDTO.ParameterSetId = CodeCategory.ParameterSet.Id;
               ItemDTO.ItemIsVariablesizeItem = CodeCategory.IsVariablesizeItem;
               ItemDTO.ItemHeight = CodeCategory.Height;
               ItemDTO.ItemWeight = CodeCategory.Weight;
               ItemDTO.ItemLength = CodeCategory.Length;
               ItemDTO.ItemBreath = CodeCategory.Breath;
               ItemDTO.ItemThickness = CodeCategory.Thickness;
               ItemDTO.PurchaseUOMId = CodeCategory.PurchaseUOM.Id;
               ItemDTO.StockUOMId = CodeCategory.StockUOM.Id;
               ItemDTO.ItemConversionFactor = CodeCategory.ConversionFactor;
               ItemDTO.UOMSetId = CodeCategory.UOMSet.Id;
               ItemDTO.ItemIsPackingsDetailsRequired = CodeCategory.IsPackingsDetailsRequired;
               ItemDTO.PackSetId = CodeCategory.PackSet.Id;
               ItemDTO.DefaultPackId = CodeCategory.DefaultPack.Id;
               ItemDTO.ItemCaseCount = CodeCategory.CaseCount;
               ItemDTO.ItemInspectionType = CodeCategory.InspectionType;
               ItemDTO.QualityParameterSetId = CodeCategory.QualityParameterSet.Id;
               ItemDTO.ItemIsStockPosting = CodeCategory.IsStockPosting;
               ItemDTO.ItemIsBatchStock = CodeCategory.IsBatchStock;
               ItemDTO.ItemIsUniqueBatch = CodeCategory.IsUniqueBatch;
               ItemDTO.ItemStockValuationType = CodeCategory.StockValuationType;
               ItemDTO.ItemIsCENVATApplicable = CodeCategory.IsCENVATApplicable;
               ItemDTO.TaxTableId = CodeCategory.TaxTable.Id;
               ItemDTO.ItemIsTaxTypeChangeable = CodeCategory.IsTaxTypeChangeable;
               ItemDTO.ItemVATClaimType = CodeCategory.VATClaimType;
               ItemDTO.ItemRateType = CodeCategory.RateType;
               ItemDTO.ItemPriceForType = CodeCategory.PriceForType;
               ItemDTO.ItemPricingReferenceNumber = CodeCategory.PricingReferenceNumber;
               ItemDTO.ItemIsDiscountApplicable = CodeCategory.IsDiscountApplicable;
               ItemDTO.ItemIsFreeApplicable = CodeCategory.IsFreeApplicable;
               ItemDTO.ItemMasterPlanMethod = CodeCategory.MasterPlanMethod;
               ItemDTO.ItemMRPPlanMethod = CodeCategory.MRPPlanMethod;
               ItemDTO.ItemLeadTime = CodeCategory.LeadTime;
               ItemDTO.ItemReviewPeriod = CodeCategory.ReviewPeriod;
               ItemDTO.ItemMinimumOrderQuantity = CodeCategory.MinimumOrderQuantity;
               ItemDTO.ItemMinLevel = CodeCategory.MinLevel;
               ItemDTO.ItemMaxLevel = CodeCategory.MaxLevel;
               ItemDTO.ItemLotSize = CodeCategory.LotSize;
               ItemDTO.ItemIsInstallationTrackingRequired = CodeCategory.IsInstallationTrackingRequired;
               ItemDTO.ItemIsWarrantyApplicable = CodeCategory.IsWarrantyApplicable;
               ItemDTO.ItemWarrantyPeriod = CodeCategory.WarrantyPeriod;
               ItemDTO.ItemIsExpirytrackingRequired = CodeCategory.IsExpirytrackingRequired;
               ItemDTO.ItemLifeinDays = CodeCategory.LifeinDays;
               ItemDTO.ItemIsServiceApplicable = CodeCategory.IsServiceApplicable;
               ItemDTO.ItemIsPostToCustomerProduct = CodeCategory.IsPostToCustomerProduct;
               ItemDTO.ItemIsDefectiveToBeReturned = CodeCategory.IsDefectiveToBeReturned;
               ItemDTO.ItemIsSpare = CodeCategory.IsSpare;
               ItemDTO.ItemIsExciseApplicable = CodeCategory.IsExciseApplicable;
               ItemDTO.ItemPurchaseRate = CodeCategory.PurchaseRate;
               ItemDTO.ItemPurchaseRateInclusive = CodeCategory.PurchaseRateInclusive;
               ItemDTO.ItemPurchaseCostNLC = CodeCategory.PurchaseCostNLC;
               ItemDTO.ItemSalesRate = CodeCategory.SalesRate;
               ItemDTO.ItemSalesRateInclusive = CodeCategory.SalesRateInclusive;
               ItemDTO.ItemIsStyleApplicable = CodeCategory.IsStyleApplicable;
               ItemDTO.ItemIsColorApplicable = CodeCategory.IsColorApplicable;
               ItemDTO.ItemIsProcessApplicable = CodeCategory.IsProcessApplicable;
               ItemDTO.ItemIsMakeApplicable = CodeCategory.IsMakeApplicable;
               ItemDTO.ItemIsPricePointApplicable = CodeCategory.IsPricePointApplicable;
               ItemDTO.ItemIsGradeApplicable = CodeCategory.IsGradeApplicable;
               ItemDTO.ItemIsSeasonApplicable = CodeCategory.IsSeasonApplicable;
               ItemDTO.ItemIsSKUTrackingapplicable = CodeCategory.IsSKUTrackingapplicable;
               ItemDTO.ItemIsSizeApplicable = CodeCategory.IsSizeApplicable;
               ItemDTO.ItemTolleranceValue = CodeCategory.TolleranceValue;
               ItemDTO.ItemBOMTolleranceValue = CodeCategory.BOMTolleranceValue;
               ItemDTO.MaterialAccountId = CodeCategory.MaterialAccount.Id;
               ItemDTO.DutyTableId = CodeCategory.DutyTable.Id;
               ItemDTO.DutyTariffId = CodeCategory.DutyTariff.Id;
               ItemDTO.DefaultSKUId = CodeCategory.DefaultSKU.Id;
               ItemDTO.ItemIsMakeOrBuy = CodeCategory.IsMakeOrBuy;
               ItemDTO.ItemIntroducedDate = CodeCategory.IntroducedDate;
               ItemDTO.ItemIsItemRevised = CodeCategory.IsItemRevised;
               ItemDTO.ItemItemRevisedFrom = CodeCategory.ItemRevisedFrom;
               ItemDTO.ItemItemRevisedTo = CodeCategory.ItemRevisedTo;
               ItemDTO.ItemIsPurchasable = CodeCategory.IsPurchasable;
               ItemDTO.ItemIsManufacturable = CodeCategory.IsManufacturable;
               ItemDTO.ItemIsBuyBack = CodeCategory.IsBuyBack;
               ItemDTO.ItemIsBuyWithoutOrder = CodeCategory.IsBuyWithoutOrder;
               ItemDTO.ItemIsDutyApplicable = CodeCategory.IsDutyApplicable;
               ItemDTO.ItemIsBinTrackingRequired = CodeCategory.IsBinTrackingRequired;
               ItemDTO.PlannerId = CodeCategory.Planner.Id;
               ItemDTO.PlanningGroupId = CodeCategory.PlanningGroup.Id;
               ItemDTO.ItemPreProcessingLeadTime = CodeCategory.PreProcessingLeadTime;
               ItemDTO.ItemFixedLeadTime = CodeCategory.FixedLeadTime;
               ItemDTO.ItemLeadTimeLotSize = CodeCategory.LeadTimeLotSize;
               ItemDTO.ItemVariableLeadTime = CodeCategory.VariableLeadTime;
               ItemDTO.ItemVariableQuantity = CodeCategory.VariableQuantity;
               ItemDTO.ItemProcessingLeadTime = CodeCategory.ProcessingLeadTime;
               ItemDTO.ItemIsPostToCustomerProduct = CodeCategory.IsPostToCustomerProduct;
               ItemDTO.DutyFormTypeId = CodeCategory.DutyFormType.Id;
               ItemDTO.ItemBOMType = CodeCategory.BOMType;
               ItemDTO.ItemLinkVariation = CodeCategory.LinkVariation;
               ItemDTO.ItemMaximumDiscountPercentage = CodeCategory.MaximumDiscountPercentage;
               ItemDTO.ItemMRPRate = CodeCategory.MRPRate;
               ItemDTO.ItemProductionNature = CodeCategory.ProductionNature;
               ItemDTO.ItemShrinkagePercentage = CodeCategory.ShrinkagePercentage;
               ItemDTO.ItemManufacturingLeadTime = CodeCategory.ManufacturingLeadTime;
               ItemDTO.ItemLeadTimeOffSet = CodeCategory.LeadTimeOffSet;
               ItemDTO.ItemSafetyDays = CodeCategory.SafetyDays;
               ItemDTO.ItemBOMYieldPercentage = CodeCategory.BOMYieldPercentage;
               ItemDTO.ItemMRPPlannedPercentage = CodeCategory.MRPPlannedPercentage;
               ItemDTO.ItemSafetyStockMethod = CodeCategory.SafetyStockMethod;
               ItemDTO.ItemLotMethod = CodeCategory.LotMethod;
               ItemDTO.VatCommodityId = CodeCategory.VatCommodity.Id;
               ItemDTO.RawMaterialItemId = CodeCategory.RawMaterialItem.Id;
               ItemDTO.RawMaterialSKUId = CodeCategory.RawMaterialSKU.Id;
               ItemDTO.NestingPlanId = CodeCategory.NestingPlan.Id;
               ItemDTO.ProcurmentInchargeId = CodeCategory.ProcurmentIncharge.Id;
               ItemDTO.ItemStatus = CodeCategory.Status;
               ItemDTO.ItemTolleranceType = CodeCategory.TolleranceType;
               ItemDTO.ItemPostProcessingLeadTime = CodeCategory.PostProcessingLeadTime;
               ItemDTO.ItemLastPurchaseRate = CodeCategory.LastPurchaseRate;
               ItemDTO.RawMaterialQuantity = CodeCategory.RawMaterialQuantity;
               ItemDTO.PurchaseCurrencyId = CodeCategory.PurchaseCurrency.Id;
               ItemDTO.LastPurchaseCurrencyId = CodeCategory.LastPurchaseCurrency.Id;
               ItemDTO.ItemDefaultCmsId = CodeCategory.DefaultCmsId;
               ItemDTO.PlanningGroupId = CodeCategory.PlanningGroup.Id;
               ItemDTO.ItemIsAsset = CodeCategory.IsAsset;
               ItemDTO.ItemAssetLinkType = CodeCategory.AssetLinkType;
               ItemDTO.ItemAssetBatchLinkType = CodeCategory.AssetBatchLinkType;
               ItemDTO.AssetTypeId = CodeCategory.AssetType.Id;
               ItemDTO.AssetId = CodeCategory.Asset.Id;
               ItemDTO.ItemVersion = CodeCategory.Version;
               ItemDTO.GSTTableId = CodeCategory.GSTTable.Id;
               ItemDTO.GSTTariffId = CodeCategory.GSTTariff.Id;
               ItemDTO.ItemGSTType = CodeCategory.GSTType;
               ItemDTO.ItemITCType = CodeCategory.ITCType;
               ItemDTO.ColorId = CodeCategory.Color.Id;
               ItemDTO.SizeSetDetailId = CodeCategory.SizeSetDetail.Id;
               ItemDTO.CallSetId = CodeCategory.CallSet.Id;
               // -1 is a placeholder; the real default BOM is written by UpdateDefaultBOMToItem
               // after the BOM has been saved and committed.
               ItemDTO.DefaultBOMId = -1;
               // The item is created with PostingIntoItemStock set to 0; the stock rows below are
               // built with zero quantities.
               ItemDTO.PostingIntoItemStock = 0;
               List<ItemStockDTO> ItemStockDTO = new List<ItemStockDTO>();
               // One empty stock row per store named in the request. Stock on hand and reorder
               // level are 0, the bin is "0", and SKU and UOM are -1, so only StoreId is taken
               // from the input. For example, two requested stores give two rows that differ only
               // in StoreId.
               for (int Count = 0; Count < AssemblyBOMItemDTO.ItemStockDTO.Count; Count++)
               {
                   ItemStockDTO toAdd = new ItemStockDTO();
                   toAdd.ItemStockStockOnHand = 0;
                   toAdd.StoreId = AssemblyBOMItemDTO.ItemStockDTO[Count].StoreId;
                   toAdd.ItemStockRol = 0;
                   toAdd.ItemStockBinNumber = "0";
                   toAdd.SKUId = -1;
                   toAdd.UOMId = -1;
                   ItemStockDTO.Add(toAdd);
               }
               ItemDTO.ItemStockDTO = ItemStockDTO;
               returnDTO.Add(ItemDTO);
               //Create Item
               int ItemId = Save(ItemDTO, LoginDTO, GenericLazyLoadingFrameDALObject);
               // Flushing pushes the pending item insert to the database, so the raw SQL below,
               // run on the same session, can see the new row.
               GenericLazyLoadingFrameDALObject.SessionFlush();
               // Code and name are read back as stored in mitem, and those values become the BOM's
               // code and name.
               string sqlString = "Select itemcode as ItemCode,itemname as ItemName from mitem where itemid=" + ItemId;
               List<ItemDTO> itemDTOs = GenericLazyLoadingFrameDALObject.ExceuteSelectQuerySameSession<ItemDTO>(sqlString, LoginDTO);
               //Create BOM
               BOMDTO BOMDTO = new BOMDTO();
               // TempBOMId names the template BOM. Its type, link, version name, dates, routing
               // and other header settings are copied; the BOM id and version come from the
               // request.
               TalraVia.Poco.BOM TempBOM = GenericLazyLoadingFrameDALObject.Get<TalraVia.Poco.BOM>(AssemblyBOMItemDTO.TempBOMId, LoginDTO);
               BOMDTO.BOMId = AssemblyBOMItemDTO.BOMId;
               BOMDTO.BOMType = TempBOM.Type;
               BOMDTO.BOMLinkId = TempBOM.LinkId;
               BOMDTO.BOMIsChangeable = TempBOM.IsChangeable;
               BOMDTO.BOMProductionItemId = ItemId;
               BOMDTO.BOMVersionName = TempBOM.VersionName;
               BOMDTO.BOMProductionQty = TempBOM.ProductionQty;
               BOMDTO.LinkTypeId = TempBOM.LinkType.Id;
               BOMDTO.BOMStatus = TempBOM.Status;
               BOMDTO.UOMId = TempBOM.UOM.Id;
               BOMDTO.BOMFromDate = TempBOM.FromDate;
               BOMDTO.BOMToDate = TempBOM.ToDate;
               BOMDTO.BOMIsProcessLevel = TempBOM.IsProcessLevel;
               BOMDTO.RoutingId = TempBOM.Routing.Id;
               BOMDTO.BOMIsDefaultVersion = TempBOM.IsDefaultVersion;
               BOMDTO.BOMWastePercentage = TempBOM.WastePercentage;
               BOMDTO.BOMRequiredProductionQuantity = TempBOM.RequiredProductionQuantity;
               BOMDTO.BOMRemarks = TempBOM.Remarks;
               BOMDTO.BOMVersion = AssemblyBOMItemDTO.BOMVersion;
               BOMDTO.AssemblyType = 0;
               // itemDTOs[0] assumes the select just run found the saved row; an empty result
               // throws here and the transaction rolls back.
               BOMDTO.BOMCode = itemDTOs[0].ItemCode;
               BOMDTO.BOMName = itemDTOs[0].ItemName;
               BOMDTO.LinkDetailId = TempBOM.LinkDetail.Id;
               BOMDTO.LinkDetailTypeId = TempBOM.LinkDetailType.Id;
               BOMDTO.DefaultBOMId = -1;
               List<BOMDetailDTO> BOMDetails = new List<BOMDetailDTO>();
               // Each component line loads its template BOMDetail by BOMDetailLineId for stage,
               // step, category, process and IO type. Item, SKU, UOM and serial number come from
               // the request.
               for (int Count = 0; Count < AssemblyBOMItemDTO.BOMDetailArray.Count; Count++)
               {
                   BOMDetail tempBOMDetail = GenericLazyLoadingFrameDALObject.Get<BOMDetail>(AssemblyBOMItemDTO.BOMDetailArray[Count].BOMDetailLineId, LoginDTO);
                   BOMDetailDTO BOMDetail = new BOMDetailDTO();
                   // 0 marks the line as new, so a new detail row is created rather than the
                   // template line being updated.
                   BOMDetail.BOMDetailLineId = 0;
                   BOMDetail.BOMDetailSlNo = AssemblyBOMItemDTO.BOMDetailArray[Count].BOMDetailSlNo;
                   BOMDetail.BOMDetailProductionStage = tempBOMDetail.ProductionStage;
                   BOMDetail.BOMDetailProductionStep = tempBOMDetail.ProductionStep;
                   BOMDetail.BOMDetailMaterialType = 0;
                   BOMDetail.BOMDetailIschangeable = tempBOMDetail.IsChangeable;
                   BOMDetail.CategoryId = tempBOMDetail.Category.Id;
                   BOMDetail.BOMDetailItemId = AssemblyBOMItemDTO.BOMDetailArray[Count].BOMDetailItemId;
                   BOMDetail.SubCategoryId = tempBOMDetail.SubCategory.Id;
                   BOMDetail.ItemGroupId = tempBOMDetail.ItemGroup.Id;
                   BOMDetail.SKUId = AssemblyBOMItemDTO.BOMDetailArray[Count].SKUId;
                   BOMDetail.BOMDetailProcessId = tempBOMDetail.BOMDetailProcess.Id;
                   BOMDetail.BOMDetailQuantity = tempBOMDetail.Quantity;
                   BOMDetail.BOMDetailUOMId = AssemblyBOMItemDTO.BOMDetailArray[Count].BOMDetailUOMId;
                   // The same requested quantity fills the required, calculated, net, final and
                   // per-production fields, with waste and adjustment set to 0. For example, a
                   // requested 2.5 gives 2.5 in all five fields, while BOMDetailQuantity keeps the
                   // template's quantity.
                   BOMDetail.BOMDetailRequiredProductionQuantity = Convert.ToDouble(AssemblyBOMItemDTO.BOMDetailArray[Count].BOMDetailORequiredProductionQuantity);
                   BOMDetail.BOMDetailCalculatedQuantity = Convert.ToDouble(AssemblyBOMItemDTO.BOMDetailArray[Count].BOMDetailORequiredProductionQuantity);
                   BOMDetail.BOMDetailWastePercentage = 0;
                   BOMDetail.BOMDetailNetQuantity = Convert.ToDouble(AssemblyBOMItemDTO.BOMDetailArray[Count].BOMDetailORequiredProductionQuantity);
                   BOMDetail.BOMDetailAdjustQuantity = 0;
                   BOMDetail.BOMDetailFinalQuantity = Convert.ToDouble(AssemblyBOMItemDTO.BOMDetailArray[Count].BOMDetailORequiredProductionQuantity);
                   BOMDetail.BOMDetailPerProductionQuantity = Convert.ToDouble(AssemblyBOMItemDTO.BOMDetailArray[Count].BOMDetailORequiredProductionQuantity);
                   BOMDetail.BOMDetailIOType = tempBOMDetail.IOType;
                   BOMDetail.BOMDetailProductionProcessId = tempBOMDetail.BOMDetailProcess.Id;
                   BOMDetails.Add(BOMDetail);
               }
               BOMDTO.BOMDetailArray = BOMDetails;
               BOMBLL BOMBLLobj = new BOMBLL();
               // BOMBLL.Save receives the shared session, so its writes join the open transaction,
               // and it returns the new BOM's id.
               int BOMId = BOMBLLobj.Save(BOMDTO, LoginDTO, GenericLazyLoadingFrameDALObject,0);
               // Commit makes the item and the BOM permanent together. Any exception after this
               // point still reaches the catch's Rollback, but the committed rows stay saved.
               GenericLazyLoadingFrameDALObject.Commit();
               //Update BOM pointer to Item
               IBOMDAL BOMDALInstance = new BOMDAL();
               // This runs through a separately created BOMDAL after the commit, replacing the -1
               // DefaultBOMId placeholder on the item with the new BOM id.
               BOMDALInstance.UpdateDefaultBOMToItem(BOMId, ItemId, LoginDTO);
               // Return to UI
               return ItemId;
           }
           catch (Exception e)
           {
               // The object is still null if its constructor threw, so there is nothing to roll
               // back. Otherwise the duplicate exception and any save failure both roll back
               // uncommitted work before the exception is rethrown.
               if (GenericLazyLoadingFrameDALObject != null)
               {
                   GenericLazyLoadingFrameDALObject.Rollback();
               }
               throw e;
           }
           finally
           {
               // Only the pooled helper is disposed; the other references are cleared so they are
               // released with the method.
               CommonFunctionFrameDALObject.Dispose();
               CommonFunctionFrameDALInstance = null;
               GenericLazyLoadingFrameDALObject = null;
               GenericLazyLoadingFrameDALObject1 = null;
           }
       }

       /// <summary>
       /// Runs the same temp-table duplicate query as AssemblyBOM for the given component lines and
       /// returns the matching BOM rows as JSON, without the count comparison and without creating
       /// anything. An empty list still creates the temp table but inserts no rows. No commit is
       /// issued.
       /// </summary>
       public string FindDuplicateofAssemblyBOM(List<BOMDetailDTO> BOMDetailDTOs, LoginDTO LoginDTO)
       {
           PooledCommonFunctionFrameDAL CommonFunctionFrameDALObject = new PooledCommonFunctionFrameDAL();
           ICommonFunctionFrameDAL CommonFunctionFrameDALInstance = new CommonFunctionFrameDAL();
           IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObject = null;
           IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObject1 = null;
           try
           {
               int ReturnType = 1;
               GenericLazyLoadingFrameDALObject = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
               GenericLazyLoadingFrameDALObject1 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
               List<ItemDTO> returnDTO = new List<ItemDTO>();
               //BOM Dublicate
               string BOMDuplicateQueryString = "create table #tempbomdetail (itemid int,skuid int,requiredqty numeric(18,4))";
               // The temp table and the duplicate query must share this session, because a local
               // temp table is visible only on the connection that created it.
               GenericLazyLoadingFrameDALObject.ExceuteSelectQuerySameSession(BOMDuplicateQueryString, LoginDTO);
               for (int Count = 0; Count < BOMDetailDTOs.Count; Count++)
               {
                   // The inserted columns match the ones AssemblyBOM writes, so both methods feed
                   // the same input to the duplicate query.
                   String query = "insert into  #tempbomdetail(itemid,skuid,requiredqty) values (" + BOMDetailDTOs[Count].BOMDetailItemId + ","
                       + BOMDetailDTOs[Count].SKUId + "," + FormatBOMQuantityLiteral(BOMDetailDTOs[Count].BOMDetailORequiredProductionQuantity) + ")";
                   GenericLazyLoadingFrameDALObject.ExceuteSelectQuerySameSession(query, LoginDTO);
               }
               IItemDAL ItemDALInstance1 = new ItemDAL();
               string BOMDuplicateQuery = ItemDALInstance1.BOMDetailDuplication();
               List<BOMDTO> BOMDTOS = GenericLazyLoadingFrameDALObject.ExceuteSelectQuerySameSession<BOMDTO>(BOMDuplicateQuery, LoginDTO);
               // All returned rows are serialized, and the caller can apply its own rule, such as
               // AssemblyBOM's equal-count test.
               return CommonFunctionFrameDALInstance.SerializeJson<List<BOMDTO>>(BOMDTOS);
           }
           catch (Exception e)
           {
               if (GenericLazyLoadingFrameDALObject != null)
               {
                   // This rollback covers the case where creating the temp table, an insert or the
                   // duplicate query fails; the exception is then rethrown unchanged.
                   GenericLazyLoadingFrameDALObject.Rollback();
               }
               throw e;
           }
           finally
           {
               CommonFunctionFrameDALObject.Dispose();
               CommonFunctionFrameDALInstance = null;
               GenericLazyLoadingFrameDALObject = null;
               GenericLazyLoadingFrameDALObject1 = null;
           }
       }

        /// <summary>
        /// Returns the DAL's item detail rows for the criteria and page window, serialized as JSON,
        /// and always disposes the pooled helper.
        /// </summary>
        public string GetItemDetailsQualityParameter(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            PooledCommonFunctionFrameDAL CommonFunctionFrameDALObject = new PooledCommonFunctionFrameDAL();
            IItemDAL ItemDALObject = new ItemDAL();
            try
            {
                string jsonString = "";
                List<ItemDetailDTO> itemDTO = ItemDALObject.GetItemDetailsQualityParameter(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                jsonString = CommonFunctionFrameDALObject.SerializeJson<List<ItemDetailDTO>>(itemDTO);
                return jsonString;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunctionFrameDALObject.Dispose();
                ItemDALObject = null;
            }
        }
        /// <summary>
        /// Returns the pick-list rows the DAL builds from its MM detail source for the criteria,
        /// serialized as JSON; this call takes no paging arguments.
        /// </summary>
        public string GetItemsFromMMDetail(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            PooledCommonFunctionFrameDAL CommonFunctionFrameDALObject = new PooledCommonFunctionFrameDAL();
            IItemDAL ItemDALObject = new ItemDAL();
            try
            {
                string jsonString = "";
                List<ItemPickListDTONew> itemDTO = ItemDALObject.GetItemsFromMMDetail(CriteriaDTO, LoginDTO);
                jsonString = CommonFunctionFrameDALObject.SerializeJson<List<ItemPickListDTONew>>(itemDTO);
                return jsonString;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunctionFrameDALObject.Dispose();
                ItemDALObject = null;
            }
        }
        private static string FormatBOMQuantityLiteral(object quantity)
        {
            // "R" keeps enough digits to round-trip the double, and the invariant culture always
            // uses a period. For example, 2.5 becomes "2.5" rather than "2,5", which would add a
            // fourth value to the insert list. The numeric(18,4) column then rounds extra digits,
            // so 1.23456 is stored as 1.2346.
            return Convert.ToDouble(quantity).ToString("R", CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Same as GetItemsFromMMDetail, except the DAL call is GetItemsFromManifestItem; the rows
        /// come back as a JSON array and the pooled helper is disposed in finally.
        /// </summary>
        public string GetItemsFromManifestItem(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            PooledCommonFunctionFrameDAL CommonFunctionFrameDALObject = new PooledCommonFunctionFrameDAL();
            IItemDAL ItemDALObject = new ItemDAL();
            try
            {
                string jsonString = "";
                List<ItemPickListDTONew> itemDTO = ItemDALObject.GetItemsFromManifestItem(CriteriaDTO, LoginDTO);
                jsonString = CommonFunctionFrameDALObject.SerializeJson<List<ItemPickListDTONew>>(itemDTO);
                return jsonString;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunctionFrameDALObject.Dispose();
                ItemDALObject = null;
            }
        }
    }
}
