/*
 * Loads one item by its id and returns the whole item as a single JSON string. It runs four kinds
 * of SELECT in a fixed order through one lazy-loading DAL instance: the item header joined to its
 * master tables, the item detail rows, the add-on column values, and the item aliases. Each result
 * is converted and attached to one ItemDTO, which is serialized at the end. The header query must
 * return a row, or the method throws before any later query runs. The DAL is committed in a
 * finally block whether the method returns or throws.
 */
#region BLLNameSpaces

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TalraVia.DTO.ItemGroup;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Item;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.Poco;
using ProcessProduction = Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages;

using TalraVia.DTO.ItemAlias;
using Evrenia.MMBLL.ItemAlias;
using CustomExceptions = Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;

#endregion BLLNameSpaces

namespace Evrenia.MMBLL.Item
{
    /// <summary>
    /// BLL for Item
    /// </summary>  
    public partial class ItemBLL : IItemBLL
    {

        /// <summary>
        /// Builds the complete ItemDTO for ItemId step by step and serializes it, so the returned
        /// string holds the header fields, ItemDetailArray, one ItemAddon entry and ItemAliasDTOs.
        /// Every exception is passed on to the caller. On success the result is never an empty
        /// string, because it is the serialized DTO.
        /// </summary>
        private string GetItemTuned(int ItemId, LoginDTO LoginDTO)
        {
            // Declared outside the try block so that the finally block can reach the same DAL
            // instance and commit it.
            IGenericLazyLoadingFrameDAL dalLazyLoading = null ;
            // Shared helper for filling in named parameters, converting flat DTOs and serializing
            // to JSON. All four query steps use it.
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            IItemAliasBLL itemAliasBLL = new ItemAliasBLL();
            // Holds the serialized result. Clearing it in finally does not change what the caller
            // gets, because the return value is fixed before finally runs.
            string jsonItem = "";
            try
            {

                // Placeholder only. When the header query returns a row, the conversion in the
                // loop below replaces this object. When no row comes back, the method throws, so
                // this empty DTO is never serialized.
                ItemDTO itemDTO = new ItemDTO();
                // This one DAL instance with the caller's login runs every query in the method,
                // and its Commit in finally closes off the work.
                dalLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Every link below is a plain equality join in the WHERE clause, with no outer
                // join. An item row comes back only when every referenced master row exists, so a
                // missing link leads to "Item is not found". ISMAKEAPPLICABLE is selected twice.
                // Each alias has to match an ItemFlatDTO property for the mapping to fill it.
                string strQueryItem = @"select
                a.ITEMID as ItemId,
                a.ITEMCODE as ItemCode,
                a.ITEMNAME as ItemName,
                a.ITEMSHORTNAME as ItemShortName ,
                a.ITEMDESCRIPTION as ItemDescription,
                a.ITEMTYPEID as ItemTypeId,
                B.gcmcode as ItemTypeCode,
                b.GCMNAME as ItemTypeName,
                a.dutyformtypeid as DutyFormTypeId,
                c.GCMCODE as DutyFormTypeCode,
                c.GCMname  as DutyFormTypeName,
                a.ISSALEABLEITEM as ItemIsSaleableItem,
                a.ISACTIVITY as ItemIsActivity,
                a.ISEXCISEAPPLICABLE as  ItemIsExciseApplicable,
                a.INTRODUCEDDATE as ItemIntroducedDate ,
                a.ITEMORTEMPLATE as ItemItemorTemplate,
                a.DRAWINGNUMBER as ItemDrawingNumber,
                a.CATALOGUENUMBER as ItemCatalogueNumber,
                a.ISITEMREVISED as ItemIsItemRevised,
                a.ITEMREVISEDFROM as ItemItemRevisedFrom ,
                a.ITEMREVISEDTO as ItemItemRevisedTo,
                a.ISDUTYAPPLICABLE as ItemIsDutyApplicable,
                a.ISCENVATAPPLICABLE as ItemIsCENVATApplicable ,
                a.ISTAXTYPECHANGEABLE  as ItemIsTaxTypeChangeable,
                a.VATCLAIMTYPE as ItemVATClaimType ,
                a.ISTRANSACTABLE as ItemIsTransactable,
                a.ISPURCHASABLE as ItemIsPurchasable,
                a.ISINTERNALORDER as ItemIsInternalOrder,
                a.ISBUYBACK as ItemIsBuyBack,
                a.ISVARIABLESIZEITEM as ItemIsVariablesizeItem,
                a.ISSPARE as ItemIsSpare  ,
                a.ISBUYWITHOUTORDER as ItemIsBuyWithoutOrder,
                a.BOMTYPE as ItemBOMType,
                a.ISPACKINGSDETAILSREQUIRED as ItemIsPackingsDetailsRequired,
                a.CASECOUNT as ItemCaseCount,
                a.MASTERPLANMETHOD as ItemMasterPlanMethod ,
                a.MRPPLANMETHOD as ItemMRPPlanMethod,
                a.LEADTIME as ItemLeadTime,
                a.REVIEWPERIOD as ItemReviewPeriod,
                a.MINIMUMORDERQUANTITY as ItemMinimumOrderQuantity,
                a.MINLEVEL as ItemMinLevel,
                a.MAXLEVEL as ItemMaxLevel,
                a.LOTSIZE as ItemLotSize,
                a.RATETYPE as ItemRateType,
                a.PRICEFORTYPE as ItemPriceForType,
                a.LINKVARIATION as ItemLinkVariation,
                a.PRICINGREFERENCENUMBER as ItemPricingReferenceNumber,
                a.ISDISCOUNTAPPLICABLE as ItemIsDiscountApplicable,
                a.MAXIMUMDISCOUNTPERCENTAGE as ItemMaximumDiscountPercentage,
                a.ISFREEAPPLICABLE as ItemIsFreeApplicable,
                a.MRPRATE as ItemMRPRate,
                a.INSPECTIONTYPE as ItemInspectionType,
                a.ISEXPIRYTRACKINGREQUIRED as ItemIsExpirytrackingRequired,
                a.LIFEINDAYS as ItemLifeinDays ,
                a.ISSERVICEAPPLICABLE as ItemIsServiceApplicable,
                a.ISWARRANTYAPPLICABLE as ItemIsWarrantyApplicable,
                a.WARRANTYPERIOD as ItemWarrantyPeriod,
                a.ISPOSTTOCUSTOMERPRODUCT as ItemIsPostToCustomerProduct,
                a.ISINSTALLATIONTRACKINGREQUIRED as ItemIsInstallationTrackingRequired ,
                a.ISDEFECTIVETOBERETURNED as ItemIsDefectiveToBeReturned ,
                a.ISSKUTRACKINGAPPLICABLE as ItemIsSKUTrackingapplicable,
                a.ISSTYLEAPPLICABLE as ItemIsStyleApplicable,
                a.ISCOLORAPPLICABLE as ItemIsColorApplicable ,
                a.ISSIZEAPPLICABLE as ItemIsSizeApplicable ,
                a.ISPROCESSAPPLICABLE as ItemIsProcessApplicable,
                a.ISPRICEPOINTAPPLICABLE as ItemIsPricePointApplicable,
                a.ISMAKEAPPLICABLE as ItemIsMakeApplicable ,
                a.ISGRADEAPPLICABLE as ItemIsGradeApplicable,
                a.ISSEASONAPPLICABLE  as ItemIsSeasonApplicable,
                a.HEIGHT as ItemHeight,  a.WEIGHT as ItemWeight ,  a.LENGTH  as ItemLength,a.BREATH as ItemBreath,a.THICKNESS as ItemThickness, 
                a.ISSTOCKPOSTING as ItemIsStockPosting ,a.ISBATCHSTOCK as ItemIsBatchStock ,a.ISUNIQUEBATCH as ItemIsUniqueBatch,
                a.STOCKVALUATIONTYPE as ItemStockValuationType,
                a.TOLLERANCETYPE as ItemTolleranceType,a.TOLLERANCEVALUE as ItemTolleranceValue,
                a.CONVERSIONFACTOR as ItemConversionFactor,
                a.PURCHASERATE as ItemPurchaseRate , a.PURCHASERATEINCLUSIVE as ItemPurchaseRateInclusive ,a.PURCHASECOSTNLC  as ItemPurchaseCostNLC,
                a.SALESRATE as ItemSalesRate, a.SALESRATEINCLUSIVE  as ItemSalesRateInclusive,
                a.PRODUCTIONNATURE as ItemProductionNature,
                a.ISMAKEORBUY as ItemIsMakeOrBuy,
                a.ISMAKEAPPLICABLE as ItemIsMakeApplicable ,
                a.IsManufacturable as ItemIsManufacturable,
                a.ISBULKISSUEITEM  as ItemIsBulkIssueItem,
                a.SHRINKAGEPERCENTAGE as ItemShrinkagePercentage,
                a.COMPONENTYIELD as ItemComponentYield,
                a.PREPROCESSINGLEADTIME as ItemPreProcessingLeadTime  ,
                a.PROCESSINGLEADTIME as ItemProcessingLeadTime,
                a.POSTPROCESSINGLEADTIME as ItemPostProcessingLeadTime,
                a.LEADTIMELOTSIZE as ItemLeadTimeLotSize ,
                a.FIXEDLEADTIME as ItemFixedLeadTime,
                a.VARIABLELEADTIME as ItemVariableLeadTime,
                a.VARIABLEQUANTITY as ItemVariableQuantity,
                a.MANUFACTURINGLEADTIME as ItemManufacturingLeadTime,
                a.LEADTIMEOFFSET as ItemLeadTimeOffSet,
                a.BOMYIELDPERCENTAGE as ItemBOMYieldPercentage,
                a.SAFETYSTOCKMETHOD as ItemSafetyStockMethod,
                a.SAFETYDAYS as ItemSafetyDays ,
                a.MRPPLANNEDPERCENTAGE as ItemMRPPlannedPercentage,
                a.LOTMETHOD as ItemLotMethod,
                a.INVENTORYMETHOD as ItemInventoryMethod,
                a.LOWESTLEVELINBOM as ItemLowestLevelInBOM,
                a.ISBINTRACKINGREQUIRED as ItemIsBinTrackingRequired,
                a.DEFAULTCMSID as ItemDefaultCmsId,
                a.CREATEDON as ItemCreatedOn, a.MODIFIEDON as ItemModifiedOn,a.SORTORDER  as ItemSortOrder,a.STATUS as ItemStatus,a.SOURCETYPE as ItemSourceType ,a.VERSION as ItemVersion ,
                a.RAWMATERIALQUANTITY as RawMaterialQuantity ,
                a.LASTPURCHASERATE as ItemLastPurchaseRate ,
                a.isasset as ItemIsAsset,a.assetlinktype as ItemAssetLinkType  ,a.assetbatchlinktype as ItemAssetBatchLinkType,
                a.gsttype as ItemGSTType,a.itctype as ItemITCType,
                a.bomtollerancevalue as ItemBOMTolleranceValue,

                a.CODECATEGORYID as CodeCategoryId,   d.CATEGORYCODE as CodeCategoryCategoryCode,   d.CATEGORYNAME as CodeCategoryCategoryName,
                a.CATEGORYID  as CategoryId,   e.itemcategorycode as CategoryCode ,  e.itemcategoryname as CategoryName,
                a.SUBCATEGORYID  as SubCategoryId,  f.itemsubcategorycode as SubCategoryCode,  f.itemsubcategoryname as SubCategoryName,
                a.ITEMGROUPID as ItemGroupId ,g.ITEMGROUPCODE as ItemGroupCode ,g.ITEMGROUPNAME as ItemGroupName ,
                a.ITEMBRANDID as ItemBrandId ,h.ITEMBRANDCODE as ItemBrandCode ,h.ITEMBRANDNAME  as ItemBrandName,
                a.MODELID as ModelId , I.modelcode as ModelCode,i.modelname as ModelName,
                a.PRICECATEGORYID as PriceCategoryId ,j.PRICECATEGORYCODE as PriceCategoryCode ,j.PRICECATEGORYNAME as PriceCategoryName ,
                a.MATERIALGROUPID as MaterialGroupId , K.materialgroupcode as MaterialGroupCode,k.MATERIALGROUPNAME as MaterialGroupName,
                a.PROCESSGROUPID as ProcessGroupId,
                '' as ProcessGroupProcessGroupNumber,

                L.ProcessGroupCode as ProcessGroupCode,
                L.ProcessGroupName as ProcessGroupName,

                a.MATERIALACCOUNTID as MaterialAccountId ,m.MATERIALACCOUNTCODE as MaterialAccountCode , m.MATERIALACCOUNTNAME as MaterialAccountName ,
                a.PARAMETERSETID as ParameterSetId ,n.PARAMETERSETCODE as ParameterSetCode ,n.PARAMETERSETNAME as ParameterSetName,
                a.DEFAULTSKUID as DefaultSKUId ,o.SKUCODE as DefaultSKUCode ,o.SKUNAME as DefaultSKUName,
                a.PURCHASEUOMID  as PurchaseUOMId, p.UOMCODE as PurchaseUOMCode,p.UOMNAME as PurchaseUOMName, 
                a.STOCKUOMID as StockUOMId ,q.UOMCODE as StockUOMCode , q.UOMNAME as StockUOMName,
                a.UOMSETID as UOMSetId ,r.UOMSETCODE as UOMSetCode,r.UOMSETNAME as UOMSetName,
                a.PACKSETID as PackSetId ,s.PACKSETCODE as PackSetCode ,s.PACKSETNAME as PackSetName,
                a.DEFAULTPACKID as DefaultPackId, t.PACKCODE as DefaultPackCode,t.PACKNAME as DefaultPackName,
                a.QUALITYPARAMETERSETID as  QualityParameterSetId, u.PARAMETERSETCODE as QualityParameterSetCode, u.PARAMETERSETNAME as QualityParameterSetName,
                a.LINKITEMID as LinkItemId , v.ITEMCODE as LinkItemCode,v.ITEMNAME as LinkItemName,
                a.TAXTABLEID as TaxTableId,w.TAXTABLECODE as TaxTableCode ,w.TAXTABLENAME as TaxTableName,
                a.ROUTINGID as RoutingId ,x.ROUTINGCODE as RoutingCode ,x.ROUTINGNAME as RoutingName,
                a.DUTYTABLEID as DutyTableId,y.DUTYTABLECODE as DutyTableCode , y.DUTYTABLENAME as DutyTableName ,






                a.PLANNERID as PlannerId,z.employeecode as PlannerCode ,z.employeename as PlannerName,
                a.PROCUREMENTINCHARGEID as ProcurmentInchargeId,aa.EMPLOYEECODE as ProcurmentInchargeCode,aa.EMPLOYEENAME   as ProcurmentInchargeName,
                a.DUTYTARIFFid as DutyTariffId,ab.DUTYTARIFFCODE as DutyTariffCode,ab.DUTYTARIFFNAME as DutyTariffName,
                a.VATCOMMODITYID as VatCommodityId, ac.GCMCODE as VatCommodityCode,ac.GCMNAME as VatCommodityName,
                a.CREATEDBYID as ItemCreatedById ,ad.username as ItemCreatedByName,
                a.MODIFIEDBYID as ItemModifiedById,ae.username as ItemModifiedByName,
                a.RAWMATERIALITEMID as RawMaterialItemId,af.ITEMCODE as RawMaterialItemCode,af.ITEMNAME as RawMaterialItemName,   
                a.RAWMATERIALSKUID as RawMaterialSKUId ,ag.skucode as RawMaterialSKUCode, ag.skuname as RawMaterialSKUName,

                a.NESTINGPLANID as NestingPlanId,ah.NESTINGPLANCODE as NestingPlanCode,
                a.PURCHASECURRENCYID as PurchaseCurrencyId,ai.CURRENCYCODE as PurchaseCurrencyCode,ai.CURRENCYNAME as PurchaseCurrencyName,
                a.LASTPURCHASECURRENCYID as LastPurchaseCurrencyId,aj.CURRENCYCODE as LastPurchaseCurrencyCode,aj.CURRENCYNAME as LastPurchaseCurrencyName,
                a.planninggroupid as PlanningGroupId,ak.gcmcode as PlanningGroupCode,ak.gcmname as PlanningGroupName,
                a.assettypeid as AssetTypeId, al.assettypecode as AssetTypeCode,al.assettypename as AssetTypeName,
                a.assetid as AssetId,am.assetcode as AssetCode,am.assetname as AssetName,
                a.callsetid as CallSetId,an.callsetcode as CallSetCode,an.callsetname as CallSetName,
                a.gsttariffid as GSTTariffId,ao.dutytariffcode as GSTTariffCode ,ao.dutytariffname  as GSTTariffName,
                a.gsttableid as GSTTableId,ap.dutytablecode as GSTTableCode,ap.dutytablename as GSTTableName,
                a.colorid as ColorId,aq.colorcode as ColorCode,aq.colorname as ColorName,
                a.sizesetdetailid as SizeSetDetailId,ar.sizevalue as SizeSetDetailSize,a.SAMPLESPERCENTAGE as ItemSamplesPercentage,a.QUALITYPLANREFERENCENO as ItemQualityPlanReferenceNo,
                a.defaultbomid as DefaultBOMId,at.bomcode as DefaultBOMCode,at.bomname as DefaultBOMName,a.CYCLECLASSID as CycleClassId,cc.CYCLECLASS as CycleClassCycleClasso,cc.DESCRIPTION as CycleClassDescription,
                a.ACTIVITYID as ActivityId,actv.ACTIVITYCODE as ActivityCode,actv.ACTIVITYNAME as ActivityName, 
                a.ReservationType as ItemReservationType,

                a.ISEWTYPE as ItemIsEWType,
                a.EWCATEGORYID as EWCategoryId,ewcategory.ITEMCATEGORYCODE as EWCategoryCode,ewcategory.ITEMCATEGORYNAME as EWCategoryName,
                a.EWPRICEFROM as ItemEWPriceFrom,
                a.EWPRICETO as ItemEWPriceTo,
                a.COMPREHENSIVEMONTHS as ItemComprehensiveMonths,
                a.NONCOMPREHENSIVEMONTHS as ItemNonComprehensiveMonths,
                a.EWVENDORID as EWVendorId,ewvendor.PARTYCODE as EWVendorCode,ewvendor.PARTYNAME as EWVendorName,
                a.MAXMONTHS as ItemMaxMonths,
                a.ISEWOWN as ItemIsEWOwn,
                a.ISPREPAID as ItemIsPrepaid,
                a.NOOFPERIODS as ItemNoOfPeriods,
                a.DEFERALPLANID as DeferalPlanId,
                dfp.DEFERALPLANNAME as DeferalPlanName,
                a.SIZESETID as SizeSetId,siz.SIZESETCODE as SizeSetCode,siz.SIZESETNAME as SizeSetName, 
                a.MEASURETYPEID as MeasureTypeId,mea.MEASURETYPECODE as MeasureTypeCode,mea.MEASURETYPENAME as MeasureTypeName, 
                a.SKUSETTINGID as SKUSettingId,skse.SKUSETTINGCODE as SKUSettingCode,skse.SKUSETTINGNAME as SKUSettingName, 
                a.SUPPLYGROUPID as SupplyGroupId,sup.SUPPLYGROUPCODE as SupplyGroupCode,sup.SUPPLYGROUPNAME as SupplyGroupName, 

                a.REVISEDFROMITEMID as RevisedFromItemId,
                rev.ITEMCODE as RevisedFromItemCode,
                rev.ITEMNAME as RevisedFromItemName,
                a.REVISIONNUMBER as ItemRevisionNumber,
                a.DRAWINGREVISIONNUMBER as ItemDrawingRevisionNumber,


                ishape.SHAPEID as ShapeId,
                ishape.SHAPECODE as ShapeCode,
                ishape.SHAPENAME as ShapeName,

                imat.MATERIALID as MaterialId,
                imat.MATERIALCODE as MaterialCode,
                imat.MATERIALNAME as MaterialName,

                A.D1 as ItemD1,
                A.D2 as ItemD2,
                A.D3 as ItemD3,
                A.D4 as ItemD4,
                A.D5 as ItemD5,
                
                idimuom1.UOMID    AS D1DisplayUnitId,
                idimuom1.UOMCODE  AS D1DisplayUnitCode,
                idimuom1.UOMNAME  AS D1DisplayUnitName,

                idimuom2.UOMID    AS D2DisplayUnitId,
                idimuom2.UOMCODE  AS D2DisplayUnitCode,
                idimuom2.UOMNAME  AS D2DisplayUnitName,

                idimuom3.UOMID    AS D3DisplayUnitId,
                idimuom3.UOMCODE  AS D3DisplayUnitCode,
                idimuom3.UOMNAME  AS D3DisplayUnitName,
                
                idimuom4.UOMID    AS D4DisplayUnitId,
                idimuom4.UOMCODE  AS D4DisplayUnitCode,
                idimuom4.UOMNAME  AS D4DisplayUnitName,

                idimuom5.UOMID    AS D5DisplayUnitId,
                idimuom5.UOMCODE  AS D5DisplayUnitCode,
                idimuom5.UOMNAME  AS D5DisplayUnitName,


                A.DISPLAYD1 as ItemDisplayD1,
                A.DISPLAYD2 as ItemDisplayD2,
                A.DISPLAYD3 as ItemDisplayD3,
                A.DISPLAYD4 as ItemDisplayD4,
                A.DISPLAYD5 as ItemDisplayD5,

                A.STANDARDLENGTHBASE as ItemStandardLengthBase,
                A.WEIGHTPERMETER as ItemWeightPerMeter,
                A.VolumePerMeter as ItemVolumePerMeter


 

            From
                MITEM a,
                MGCM b,
                MGCM c,
                MCODEDEFINE d,
                MITEMCATEGORY e,
                MITEMSUBCATEGORY f,
                MITEMGROUP g,
                MITEMBRAND h,
                MMODEL i,
                MPRICECATEGORY j,
                MMATERIALGROUP k,
                MPROCESSGROUP L,
                MMATERIALACCOUNT m,
                MPARAMETERSET n,
                msku o,
                MUOM p,
                MUOM q,
                MUOMSET r,
                MPACKSET s,
                MPACK t,
                MPARAMETERSET u,
                MITEM v,
                MTAXTABLE w,
                MROUTING x,
                MDUTYTABLE y,
                MEMPLOYEE z,
                MEMPLOYEE aa,
                MDUTYTARIFF ab,
                MGCM ac,
                MUSER ad,
                MUSER ae,
                MITEM af,
                MSKU ag,
                TNESTINGPLAN ah,
                MCURRENCY ai,
                MCURRENCY aj,
                mgcm  ak ,
                massettype al,
                masset am,
                mcallset an,
                mdutytariff ao,
                mdutytable ap,
                mcolor aq,
                msizesetdetail ar,
                MBOM at,
                MCYCLECLASS cc,MACTIVITY actv,
                MITEMCATEGORY ewcategory,
                MPARTY ewvendor,MDEFERALPLAN dfp,
                MSIZESET siz,
                MMEASURETYPE mea,
                MSKUSETTING skse,
                MSUPPLYGROUP sup,
                MITEM rev,

                MSHAPE ishape,
                MMATERIAL imat,
                MUOM idimuom1,
                MUOM idimuom2,
                MUOM idimuom3,
                MUOM idimuom4,
                MUOM idimuom5

            where
                    a.ITEMTYPEID=b.GCMID 
                and  a.DUTYFORMTYPEID = c.GCMID
                and  a.DEFERALPLANID = dfp.DEFERALPLANID
                and  a.ACTIVITYID = actv.ACTIVITYID
                and  a.CODECATEGORYID = d.CODEDEFINEID       
                and  a.CATEGORYID = e.ITEMCATEGORYID
                and  a.SUBCATEGORYID = f.ITEMSUBCATEGORYID
                and  a.ITEMGROUPID =g.ITEMGROUPID
                and  a.ITEMBRANDID = h.itembrandid
                and  a.MODELID  = i.MODELID
                and  a.PRICECATEGORYID = j.PRICECATEGORYID
                and  a.MATERIALGROUPID = k.MATERIALGROUPID
                and a.PROCESSGROUPID=L.PROCESSGROUPID
                and  a.MATERIALACCOUNTID = m.MATERIALACCOUNTID
                and  a.PARAMETERSETID  = n.PARAMETERSETID
                and  a.DEFAULTSKUID = o.SKUID
                and  a.PURCHASEUOMID = p.uomid
                and  a.STOCKUOMID = Q.uomid
                and  a.UOMSETID = r.uomsetid
                and  a.PACKSETID = s.packsetid
                and  a.DEFAULTPACKID = t.packid
                and  a.QUALITYPARAMETERSETID = u.PARAMETERSETID   
                and  a.LINKITEMID = v.itemid
                and  a.TAXTABLEID = w.TAXTABLEID
                and  a.ROUTINGID  =x.ROUTINGID     
                and  a.DUTYTABLEID = y.DUTYTABLEID      
                and  a.PLANNERID = z.EMPLOYEEID
                and  a.PROCUREMENTINCHARGEID = aa.employeeid
                and  a.DUTYTARIFFID = ab.DUTYTARIFFID
                and  a.VATCOMMODITYID = ac.gcmid
                and  a.CREATEDBYID = ad.USERID
                and  a.MODIFIEDBYID = ae.USERID
                and  a.RAWMATERIALITEMID = af.itemid
                and  a.RAWMATERIALSKUID = ag.SKUID
                and  a.NESTINGPLANID = ah.NESTINGPLANID
                and  a.PURCHASECURRENCYID =ai.currencyid
                and  a.LASTPURCHASECURRENCYID =aj.currencyid
                and  a.planninggroupid  = ak.gcmid
                and  a.assettypeid = al.assettypeid
                and  a.assetid    =  am.assetid
                and  a.callsetid  = an.callsetid
                and  a.gsttariffid = ao.dutytariffid
                and  a.gsttableid  = ap.dutytableid
                and  a.colorid     = aq.colorid
                and  a.sizesetdetailid = ar.sizesetdetailid
                and  a.defaultbomid=at.BOMID
                and  a.CYCLECLASSID=cc.CYCLECLASSID
                and  a.EWCATEGORYID=ewcategory.ITEMCATEGORYID
                and  a.SIZESETID=siz.SIZESETID
                and  a.MEASURETYPEID=mea.MEASURETYPEID
                and  a.SKUSETTINGID=skse.SKUSETTINGID
                and  a.SUPPLYGROUPID=sup.SUPPLYGROUPID
                and  a.EWVENDORID=ewvendor.PARTYID
                and  a.REVISEDFROMITEMID = rev.ITEMID

                and  a.SHAPEID = ishape.SHAPEID
                and  a.MATERIALID = imat.MATERIALID
                and  a.D1DISPLAYUNITID = idimuom1.UOMID
                and  a.D2DISPLAYUNITID = idimuom2.UOMID
                and  a.D3DISPLAYUNITID = idimuom3.UOMID
                and  a.D4DISPLAYUNITID = idimuom4.UOMID
                and  a.D5DISPLAYUNITID = idimuom5.UOMID



                and a.itemid = :itemid 
";

                // These name and value arrays are built once and reused for the detail query, so
                // both queries read the same item id.
                string[] strItemParam = new string[] { "itemid" };
                object[] objItemValues = new object[] { ItemId };
                // The returned text replaces the query, so the string run below has the item id
                // filled in where :itemid stood.
                strQueryItem = commonFunction.ChangedByNamedParam(strQueryItem, strItemParam, objItemValues);


                IEnumerable<ItemFlatDTO> itemDTOs;
                // Each returned row is mapped to an ItemFlatDTO through the column aliases in the
                // query above.
                itemDTOs = dalLazyLoading.ExceuteSelectQueryEnum<ItemFlatDTO>(strQueryItem, LoginDTO);
                // Counts the rows so that an item with no matching header row can be told apart
                // from a found one.
                int count = 0;
                foreach (ItemFlatDTO item in itemDTOs)
                {
                    count++;
                    // Converts the flat row into an ItemDTO. If more than one row came back, each
                    // pass overwrites itemDTO, so only the last row is kept.
                    itemDTO = commonFunction.GenericConversionOneDTOTOAnotherWithSameFieldsAndDifferentDataType<ItemDTO>(item);
                }
                // Zero rows means either no item has this id or one of its linked master rows is
                // missing from the plain joins. In both cases the detail, add-on and alias queries
                // are skipped.
                if (count == 0)
                {
                    // Thrown inside the try, so the catch passes it on unchanged and the finally
                    // block still commits the DAL.
                    throw new MethodNotAllowedException("Item is not found..");
                }


                // Reads the item's detail rows with their unit, parameter and list-of-values
                // names. All joins are plain equality, so a detail row whose UOMID, PARAMETERID or
                // INPUTID has no matching master row is left out of the result without any error.
                strQueryItem = @"SELECT 
                a.ITEMDETAILID          AS ItemDetailId,
                a.ITEMID                 AS ItemId,
                b.itemcode               AS ItemCode,
                b.ItemName               AS ItemName,
                b.ItemShortName          AS ItemShortName,
                a.SLNO                   AS ItemDetailSlNo,
                a.UOMID                  AS UOMId,
                c.UOMCODE                AS UOMCode,
                c.UOMNAme                AS UOMName,
                a.PARAMETERID            AS ParameterId,
                d.PARAMETERCODE          AS ParameterCode,
                d.PARAMETERNAME          AS ParameterName,
                d.ParameterDataType      AS ParameterDataType,
                d.MinValue               AS ParameterMinValue,
                d.MaxValue               AS ParameterMaxValue,
                d.LovTypeId              AS ParameterLovTypeId,
                a.INPUTVALUE             AS ItemDetailInputValue,
                a.INPUTTEXT              AS ItemDetailInputText,
                a.INPUTDATE              AS ItemDetailInputDate,
                a.INPUTID                AS InputId,
                e.LOVCODE                AS InputCode,
                e.LOVNAME                AS InputName,
                a.FINALVALUE             AS ItemDetailFinalValue,
                a.MINIMUM                AS ItemDetailMinimum,
                a.MAXIMUM                AS ItemDetailMaximum,
                a.TOLLERANCEPLUSPERCENT  AS ItemDetailTollerancePlusPercent,
                a.TOLLERANCEMINUSPERCENT AS ItemDetailTolleranceMinusPercent,
                a.STANDARDTEXT           AS ItemDetailStandardText,
                a.TYPE                   AS ItemDetailType
            FROM   MITEMDETAIL a,
                    Mitem b,
                    MUOM c,
                    MPARAMETER d,
                    MLOV e
            WHERE  a.itemid = b.itemid
                    AND a.UOMID = C.UOMId
                    AND a.PARAMETERID = d.PARAMETERID 
                    and a.INPUTID=e.LOVID 
                and a.itemid = :itemid 
";

                // Fills :itemid in the detail query from the same arrays used for the header
                // query.
                strQueryItem = commonFunction.ChangedByNamedParam(strQueryItem, strItemParam, objItemValues);


                List<ItemDetailFlatDTO> itemdetailFlatDTO;
                // Returns a list of flat rows, one per detail row that passed the joins.
                itemdetailFlatDTO = dalLazyLoading.ExceuteSelectQuery<ItemDetailFlatDTO>(strQueryItem, LoginDTO);

                // Starts empty, so an item with no detail rows ends up with an empty
                // ItemDetailArray rather than none.
                List<ItemDetailDTO> itemDetailArray = new List<ItemDetailDTO>();

                for (int i = 0; i < itemdetailFlatDTO.Count; i++)
                {
                    // Each flat detail row is converted on its own into an ItemDetailDTO and added
                    // to the list in the order the query returned them.
                    ItemDetailDTO itemDetail = commonFunction.GenericConversionOneDTOTOAnotherWithSameFieldsAndDifferentDataType<ItemDetailDTO>(itemdetailFlatDTO[i]);

                    itemDetailArray.Add(itemDetail);
                }

                // Set after the header conversion, so this list is not replaced by the conversion
                // in the loop above.
                itemDTO.ItemDetailArray = itemDetailArray;
                //Querying the Entity addon field list and setting itemAddon object

                strQueryItem = @" SELECT FieldName as DBObjectFieldsName FROM  MADDONFIELDS where Entityid=-1399687673";
                string[] strParam = new string[2];
                strParam[0] = "tablename";
                strParam[1] = "primaryfield";


                object[] objValues = new object[2];
                objValues[0] = "MITEMADDON";
                objValues[1] = "ITEMID";


                strQueryItem = commonFunction.ChangedByNamedParam(strQueryItem, strParam, objValues);

                // Each row names one add-on column of the item. The number of rows sets how many
                // columns are read from MITEMADDON and which branch below handles the values.
                IList<Evrenia.FrameworkDAL.DTO.DBObject.DBObjectFieldsDTO> addonMetadataFieldsDTO = dalLazyLoading.ExceuteSelectQuery<Evrenia.FrameworkDAL.DTO.DBObject.DBObjectFieldsDTO>(strQueryItem, LoginDTO);

                // Joins the field names with commas, with none after the last name. For example,
                // fields A, B and C give "A,B,C", a single field A gives "A", and no fields give
                // "", which leads to the empty-addon branch below.
                string addonfields = "";
                for (int i = 0; i < addonMetadataFieldsDTO.Count; i++)
                {
                    // The last name is appended without a trailing comma, so the list can be used
                    // directly as a column list.
                    if (i == addonMetadataFieldsDTO.Count - 1)
                    {
                        addonfields = addonfields + addonMetadataFieldsDTO[i].DBObjectFieldsName;
                    }
                    else
                    {
                        addonfields = addonfields + addonMetadataFieldsDTO[i].DBObjectFieldsName + ",";
                    }
                }
                // The add-on table is only queried when at least one add-on field is defined.
                if (addonfields != "")
                {
                    // The column list built above is passed as the value for :fields, so the
                    // columns read come from the MADDONFIELDS rows and not from a fixed list.
                    strQueryItem = @"SELECT :fields from MITEMADDON WHERE ITEMID=:itemid
";

                    // Both the column list and the item id are filled into the add-on query in one
                    // call.
                    strQueryItem = commonFunction.ChangedByNamedParam(strQueryItem, new string[2] { "fields", "itemid" }, new object[2] { addonfields, ItemId });

                    // Untyped result. The branches below read each row either as a single value or
                    // as an object array, depending on how many fields were selected.
                    IList addonValueDTO = dalLazyLoading.ExceuteSelectQuery(strQueryItem, LoginDTO);
                    // Maps each add-on field name to its value for this item. It is later
                    // serialized as one JSON object.
                    Dictionary<string, object> keyValue = new Dictionary<string, object>();

                    // With one selected field, the code reads each row of addonValueDTO directly
                    // as the value. With several fields, it casts each row to an object array, one
                    // element per field.
                    if (addonMetadataFieldsDTO.Count == 1)
                    {
                        //Checkng the Item Add on values and metadata dictionary are same =0      
                        if (addonMetadataFieldsDTO.Count != addonValueDTO.Count)
                        {
                            // The item must have exactly one MITEMADDON row. Zero rows, or more
                            // than one row, stop the method here with UNIB0181.
                            throw new MethodNotAllowedException(ProcessProduction.UNIB0181);
                        }


                        // Runs exactly once and stores the value as a string. A null column value
                        // is stored as null.
                        for (int z = 0; z < 1; z++)
                        {
                            keyValue.Add(addonMetadataFieldsDTO[z].DBObjectFieldsName, addonValueDTO[0] == null ? null : addonValueDTO[0].ToString());
                        }
                    }
                    else
                    {
                        // With several fields, zero MITEMADDON rows raise no error and leave
                        // keyValue empty. A second row would try to add the same field names
                        // again, and Dictionary.Add throws on a duplicate key.
                        foreach (var item in addonValueDTO)
                        {
                            // Each row is expected to be an object array, with one element per
                            // selected column.
                            object[] values = (Object[])item;
                            //Checkng the Item Add on values and metadata dictionary are same =0      
                            if (addonMetadataFieldsDTO.Count != values.Length)
                            {
                                // Every row must carry exactly as many values as there are field
                                // names, so that names and values line up by position.
                                throw new MethodNotAllowedException(ProcessProduction.UNIB0181);
                            }

                            for (int z = 0; z < values.Length; z++)
                            {
                                // Pairs names and values by position and keeps each value's own
                                // type, unlike the single-field branch, which stores strings. For
                                // example, fields "A,B" with row [5, "x"] give A to 5 and B to
                                // "x".
                                keyValue.Add(addonMetadataFieldsDTO[z].DBObjectFieldsName, values[z]);
                            }
                        }
                    }
                    // In both branches this method adds exactly one ItemAddon entry for the item.
                    IList<ItemAddon> itemAddon = new List<ItemAddon>();
                    ItemAddon itemCol = new ItemAddon();
                    itemCol.Id = ItemId;
                    // The add-on values are serialized separately, so in the final output GetAddon
                    // holds a JSON text string nested inside the item JSON.
                    itemCol.GetAddon = commonFunction.SerializeJosn(keyValue);
                    // Appends to the ItemAddon collection of the DTO that the header conversion
                    // produced.
                    itemDTO.ItemAddon.Add(itemCol);

                }
                else {
                    // Used when no add-on fields are defined for items.
                    IList<ItemAddon> itemAddon = new List<ItemAddon>();
                    ItemAddon itemCol = new ItemAddon();
                    itemCol.Id = ItemId;
                    // Gives an empty string instead of a JSON object, so a reader of GetAddon must
                    // handle "" as well as serialized key-value text.
                    itemCol.GetAddon = "";
                    itemDTO.ItemAddon.Add(itemCol);
                }

                //Item Alias 
                string strItemAlias = @"select 
              ita.ITEMALIASID as ItemAliasId,
              ita.ITEMID as ItemId,
              itm.ITEMCODE as ItemCode,
              itm.ITEMNAME as ItemName,
              ita.ALIASITEMNAME as ItemAliasAliasItemName,
              ita.ALIASITEMDESCRIPTION as ItemAliasAliasItemDescription,
              ita.ALIASITEMGROUPID as AliasItemGroupId,
              itg.ITEMGROUPCODE as AliasItemGroupCode,
              itg.ITEMGROUPNAME as AliasItemGroupName,
              ita.ALIASDRAWINGNUMBER as ItemAliasAliasDrawingNumber,
              ita.ALIASCATALOGUENUMBER as ItemAliasAliasCatalogueNumber,
              ita.STATUS as ItemAliasStatus,
              ita.VERSION as ItemAliasVersion,
              CAST(ita.QUANTITYPER as DOUBLE PRECISION) as ItemAliasQuantityPer 
              from mitemalias ita,MITEM itm,MITEMGROUP itg
              where
              1=1
              and itm.ITEMID=ita.itemid
              and itg.ITEMGROUPID=ita.ALIASITEMGROUPID
              and ita.ITEMID=:itemid  
";
                // Fills in the id by plain text replacement of ":itemid" rather than through
                // ChangedByNamedParam. For example, ItemId 42 turns the last condition into
                // "ita.ITEMID=42". The alias rows are only returned when their ALIASITEMGROUPID
                // matches an existing item group.
                strItemAlias = strItemAlias.Replace(":itemid", ItemId.ToString());
                // The rows map straight to ItemAliasDTO with no flat-DTO conversion step. The
                // column aliases, such as ItemAliasQuantityPer cast to double precision, must
                // match its properties.
                itemDTO.ItemAliasDTOs = dalLazyLoading.ExceuteSelectQuery<ItemAliasDTO>(strItemAlias, LoginDTO);


                //Serialization
                jsonItem = commonFunction.SerializeJosn(itemDTO);
                // Returns from inside the try, so the finally block runs after this value is fixed
                // and before control reaches the caller.
                return jsonItem;

            }
            catch (Exception ex)
            {
                // Passes every failure on to the caller, including "Item is not found.." and
                // UNIB0181, after which the finally block still runs.
                throw ex;
            }
            finally
            {
                // Runs on both the success path and the error path. Every query in this method is
                // a SELECT.
                dalLazyLoading.Commit();
                dalLazyLoading = null;
                commonFunction = null;
                // Has no effect on the returned string, which was already taken at the return
                // statement.
                jsonItem = "";
            }
        }
    }
}
