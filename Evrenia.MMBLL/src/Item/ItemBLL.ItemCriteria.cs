/*
 * Reads items for the item business class by building raw SQL text and running it through a
 * lazy-loading NHibernate DAL that each call creates from the caller's login. GetItemCriteria
 * fetches a page of items from a wide join of MITEM with its lookup tables and converts each row
 * to an ItemDTO. For each item it then runs a detail query and a pair of addon queries, and it
 * returns the whole list serialized by SerializeJosn. GetItemSelectListCriteria runs a narrow id,
 * code and name query for pick lists. Both methods pass their base query through ApplyItemCriteria
 * and give FirstNumber and MaxResult to ExceuteSelectQuery. The full method commits in its finally
 * block; the pick-list method commits after a successful read and rolls back on failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.DBObject;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Item;
using TalraVia.Poco;


namespace Evrenia.MMBLL.Item
{
    public partial class ItemBLL : IItemBLL
    {

        /// <summary>
        /// getitemcriteria
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetItemCriteria(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Stays null until the constructor inside try succeeds, so the null check in finally
            // skips Commit when the construction itself throws.
            IGenericLazyLoadingFrameDAL genericLazyLoadingFrameDAL = null;
            // One helper instance serves DTO conversion, named-parameter substitution and
            // serialization for the whole method.
            ICommonFunctionFrameDAL genericCfd = new CommonFunctionFrameDAL();
            // Holds one ItemDTO per header row; the per-item loop below fills each entry's detail
            // array and addon list in place.
            List<ItemDTO> Item_listDTO = new List<ItemDTO>();
            // Cleared in finally, but only after the return value has already been taken.
            String responseItem = "";

            try
            {
                // Built from the caller's LoginDTO; this one DAL instance runs every query in the
                // method, and Commit is called once on it in finally.
                genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // The comma-separated FROM with equality conditions works as inner joins, so an
                // item comes back only when every referenced key (type, category, UOMs, planner,
                // currencies, BOM and the rest) matches a row. An item with a NULL or unmatched
                // reference in any of these columns drops out. The join to MITEMOU yields one row
                // per matching item and OU pair before ApplyItemCriteria changes the query. Tables
                // such as MGCM, MUOM, MEMPLOYEE, MUSER, MCURRENCY and MITEM appear under several
                // aliases because different foreign keys point at them.
                String queryString =
            @"select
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
                a.PROCESSGROUPID as ProcessGroupId,-- processgroupnumber
                L.PROCESSGROUPNUMBER as ProcessGroupProcessGroupNumber,-- processgroupnumber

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
                a.defaultbomid as DefaultBOMId,at.bomcode as DefaultBOMCode,at.bomname as DefaultBOMName,a.DRAWINGREVISIONNUMBER as ItemDrawingRevisionNumber 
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
                TPROCESSGROUP L,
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
                MITEMOU itemou
            where
                    a.ITEMTYPEID=b.GCMID 
            and  a.DUTYFORMTYPEID = c.GCMID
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
            and a.itemid = itemou.ItemId 
";
                // ApplyItemCriteria receives the query text ending in a WHERE clause that already
                // has conditions and returns the text that is actually executed; the pick-list
                // method below makes the same call.
                queryString = ApplyItemCriteria(queryString, CriteriaDTO, LoginDTO);
                // Only this header query receives FirstNumber and MaxResult; the detail and addon
                // queries below pass -1 for both.
                IList<ItemFlatDTO> itemobjs = genericLazyLoadingFrameDAL.ExceuteSelectQuery<ItemFlatDTO>(queryString, LoginDTO, FirstNumber, MaxResult);

                // An empty result is an error here rather than an empty list: the caller gets
                // MethodNotAllowedException, and the per-item queries never run.
                if (itemobjs.Count == 0)
                    throw new MethodNotAllowedException("Item is not found..");

                // Rows are converted in the order they came back, so Item_listDTO keeps the
                // query's row order.
                for (int i = 0; i < itemobjs.Count; i++)
                {
                    // Each flat row becomes an ItemDTO through the common conversion helper; the
                    // detail and addon members are filled by the loop that follows.
                    ItemDTO itemDTO = genericCfd.GenericConversionOneDTOTOAnotherWithSameFieldsAndDifferentDataType<ItemDTO>(itemobjs[i]);
                    Item_listDTO.Add(itemDTO);
                }
                //Item details to get
                for (int i = 0; i < Item_listDTO.Count; i++)
                {
                    //ItemDetail:
                    queryString =
                   @"SELECT 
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
                    // The id goes in by plain text substitution, not as a bound parameter. For
                    // ItemId 42 the last condition becomes a.itemid = 42. The placeholder appears
                    // only once, at the end, so Replace changes nothing else.
                    queryString = queryString.Replace(":itemid", Item_listDTO[i].ItemId.ToString());

                    // Both paging arguments are -1, the same values the addon queries pass; an
                    // item with no detail rows gets an empty list, not an error.
                    var objs = genericLazyLoadingFrameDAL.ExceuteSelectQuery<ItemDetailFlatDTO>(queryString, LoginDTO, -1, -1);
                    // A fresh list for each item, so one item's detail rows never reach another
                    // item's ItemDetailArray.
                    List<ItemDetailDTO> ItemDetailDTOs = new List<ItemDetailDTO>();
                    for (int i2 = 0; i2 < objs.Count; i2++)
                    {
                        ItemDetailDTO ItemDetailobj = genericCfd.GenericConversionOneDTOTOAnotherWithSameFieldsAndDifferentDataType<ItemDetailDTO>(objs[i2]);
                        ItemDetailDTOs.Add(ItemDetailobj);
                    }
                    // The list is assigned even when it is empty, so ItemDetailArray is set for
                    // every item processed.
                    Item_listDTO[i].ItemDetailArray = ItemDetailDTOs;

                    //addon
                    queryString =
                    @" SELECT FieldName as DBObjectFieldsName FROM  MADDONFIELDS where Entityid=-1399687673";
                    // The field list depends only on the fixed entity id in the query, not on the
                    // current item, so every pass of the loop reads the same names. Their order
                    // sets the column order of the MITEMADDON select and how values are matched to
                    // keys below.
                    IList<DBObjectFieldsDTO> addonlist = genericLazyLoadingFrameDAL.ExceuteSelectQuery<DBObjectFieldsDTO>(queryString, LoginDTO, -1, -1);

                    // An empty string here tells the check below that no addon fields are
                    // configured.
                    string fields = "";
                    for (int fl = 0; fl < addonlist.Count; fl++)
                    {
                        // Joins the names with commas and leaves no trailing comma: the fields A,
                        // B and C give "A,B,C", one field gives "A", and no fields leave the empty
                        // string.
                        if (fl == (addonlist.Count - 1))
                        {
                            fields = fields + addonlist[fl].DBObjectFieldsName;
                        }
                        else
                        {
                            fields = fields + addonlist[fl].DBObjectFieldsName + ',';
                        }
                    }

                    // With no configured fields there is nothing to select, and the else branch
                    // records an empty addon entry for the item instead.
                    if (fields != "")
                    {

                        // Both placeholders are filled by ChangedByNamedParam rather than by
                        // Replace as in the detail query.
                        queryString = "SELECT :fields from MITEMADDON WHERE ITEMID=:itemid\r\n";
                        // Names and values are parallel arrays paired by position: "fields" takes
                        // the comma list and "itemid" takes the item's id.
                        var namedParameters = new[] { "fields", "itemid" };
                        var values = new object[] { fields, Item_listDTO[i].ItemId };
                        queryString = genericCfd.ChangedByNamedParam(queryString, namedParameters, values);


                        // Executed without a result type, so rows come back as raw values, and the
                        // two branches below handle their shape.
                        IList objAddon = genericLazyLoadingFrameDAL.ExceuteSelectQuery(queryString, LoginDTO, -1, -1);

                        // Maps each addon field name to this item's value. Dictionary.Add throws
                        // ArgumentException on a repeated key, so a field name listed twice, or a
                        // second result row in the multi-field branch, fails the call.
                        Dictionary<string, object> obj = new Dictionary<string, object>();

                        // With one selected column the code reads each result as a bare value
                        // (objAddon[0]); with several columns it casts each result to object[].
                        // The branches follow that split.
                        if (addonlist.Count == 1)
                        {
                            // Exactly one row is required here, because the count is compared with
                            // addonlist.Count, which is 1; zero rows or several rows raise
                            // UNIB0181.
                            if (addonlist.Count != objAddon.Count) throw new MethodNotAllowedException(ExceptionMessages.UNIB0181);

                            // Runs once, with j = 0, pairing the single field name with the single
                            // returned value.
                            for (int j = 0; j < 1; j++)
                            {
                                obj.Add(addonlist[j].DBObjectFieldsName, objAddon[0]);
                            }
                        }
                        else
                        {
                            // With zero rows the loop body never runs and obj stays empty, so the
                            // item still receives an addon entry built from an empty dictionary.
                            foreach (var Addonobjs in objAddon)
                            {
                                // Each row must be an object[] here; the cast fails for any other
                                // shape.
                                object[] list = (object[])Addonobjs;
                                // A row whose value count differs from the number of configured
                                // fields raises UNIB0181; for example, three configured fields
                                // need three values per row.
                                if (addonlist.Count != list.Length) throw new MethodNotAllowedException(ExceptionMessages.UNIB0181);

                                for (int k = 0; k < list.Length; k++)
                                {
                                    // Values are keyed by position, so list[k] belongs to
                                    // addonlist[k]. This holds because the select lists the fields
                                    // in the order the comma list was built.
                                    obj.Add(addonlist[k].DBObjectFieldsName, list[k]);
                                }
                            }
                        }
                        // The entry is appended to the item's existing ItemAddon collection and
                        // carries the item's id.
                        ItemAddon currentBookAddon = new ItemAddon();
                        currentBookAddon.Id = Item_listDTO[i].ItemId;
                        // GetAddon holds the name-to-value dictionary serialized by SerializeJosn,
                        // for example the entries COLOR=Red and GRADE=3 for two configured fields.
                        currentBookAddon.GetAddon = genericCfd.SerializeJosn(obj);
                        Item_listDTO[i].ItemAddon.Add(currentBookAddon);
                    }
                    else
                    {
                        // Items with no configured addon fields still get exactly one entry, with
                        // their id and an empty GetAddon string, as in the other branch.
                        ItemAddon currentBookAddon1 = new ItemAddon();
                        currentBookAddon1.Id = Item_listDTO[i].ItemId;
                        currentBookAddon1.GetAddon = "";
                        Item_listDTO[i].ItemAddon.Add(currentBookAddon1);
                    }
                    //End
                }


                // Serialization happens only after every item's detail and addon queries have
                // finished, so one failing item produces no output for any item.
                responseItem = genericCfd.SerializeJosn(Item_listDTO);

                // The return value is evaluated before finally runs, so clearing responseItem
                // there does not change what the caller receives.
                return responseItem;
            }
            catch (Exception ex)
            {
                // Any failure, including the not-found exception above, reaches the caller after
                // the finally block has run.
                throw ex;
            }
            finally
            {
                // Commit sits in finally, so it runs on both the success path and the exception
                // path; this method has no Rollback call, unlike the pick-list method.
                if (genericLazyLoadingFrameDAL != null)
                {
                    genericLazyLoadingFrameDAL.Commit();
                }
                // Clearing these locals does not affect the string already returned.
                genericLazyLoadingFrameDAL = null;
                genericCfd = null;
                responseItem = "";
                Item_listDTO = null;
            }
        }

        /// <summary>
        /// getitemselectlistcriteria
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetItemSelectListCriteria(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Used here only to serialize the pick-list result.
            ICommonFunctionFrameDAL genericCfd = new CommonFunctionFrameDAL();
            // Stays null until construction inside try succeeds, so the Rollback call in catch is
            // skipped when the constructor itself throws.
            IGenericLazyLoadingFrameDAL genericLazyLoadingFrameDAL = null;
            List<ItemPicklistDTO> ItemPicklistList = new List<ItemPicklistDTO>();
            string responseItemPicklist = "";
            try
            {
                // Each call builds its own DAL from the login, as GetItemCriteria does.
                genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // WHERE 1=1 followed by the MITEMOU join keeps the clause non-empty before
                // ApplyItemCriteria, matching the full query's shape. Only MITEMOU is joined, so
                // items are not dropped for missing lookup references as they are in
                // GetItemCriteria, and only id, code, name and short name are selected.
                String queryString = @"SELECT a.ITEMID            AS ItemPicklistId,
          a.ITEMCODE                 AS ItemPicklistCode,
          a.ITEMNAME                 AS ItemPicklistName,
          a.ItemShortName            as ItemPicklistShortName
          FROM   MITEM a,
                 MITEMOU itemou
          WHERE 1=1
          AND a.itemid = itemou.ItemId  
";
                // Given the same criteria, this narrow query is shaped by the same
                // ApplyItemCriteria call as the full item query.
                queryString = ApplyItemCriteria(queryString, CriteriaDTO, LoginDTO);
                // Unlike GetItemCriteria, an empty result is not an error here; the empty list is
                // serialized and returned.
                ItemPicklistList = genericLazyLoadingFrameDAL.ExceuteSelectQuery<ItemPicklistDTO>(queryString, LoginDTO, FirstNumber, MaxResult);
                // Commit runs only after a successful read and before serialization, so if
                // serialization throws, the catch calls Rollback after the commit has already run.
                genericLazyLoadingFrameDAL.Commit();
                // The picklist DTOs are serialized exactly as the query returned them, with no
                // per-item follow-up queries.
                responseItemPicklist = genericCfd.SerializeJosn(ItemPicklistList);
                return responseItemPicklist;

            }
            catch (Exception ex)
            {
                // Rollback is skipped when the DAL constructor threw, because the variable is
                // still null then.
                if (genericLazyLoadingFrameDAL != null)
                {
                    genericLazyLoadingFrameDAL.Rollback();
                }
                // The exception reaches the caller unchanged after the rollback.
                throw ex;
            }
            finally
            {
                // This finally block neither commits nor clears the DAL variable; it only clears
                // local references, which does not alter the string already returned.
                genericCfd = null;
                ItemPicklistList = null;
                responseItemPicklist = "";
            }
        }

    }
}
