/*
 * Builds the item detail rows a transaction screen uses for one item or SKU. The single method
 * reads its filter values out of the criteria sections and runs one large item query, whose SQL
 * text is adjusted for the login's database type. It then fills in every returned row with
 * follow-up queries: party charges, comments, barcode packing, BOM, addons, price history, tax,
 * duty and GST tables, price lists, discounts, costs, bins and fallback rates. A filter left at -1
 * or empty switches off the step tied to it. An empty main result is reported as a validation
 * error, and the lazy-loading data layer is committed at the end or rolled back when any step
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FWD = Evrenia.FrameworkDAL;
using MMD = TalraVia;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.CustomCode.Item;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
namespace TalraVia.CustomCode.Item
{
    public partial class ItemDAL : IItemDAL
    {
        #region ItemDAL


        /// <summary>
        /// GetNewItemDetailsFromTransaction function gets the ItemDetails based on CriteriaDTO.
        /// </summary>
        /// <param name="CriteriaDTO">CriteriaDTO</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns>List of ItemDetailsDTO</returns>
        public List<MMD.DTO.Item.ItemDetailsDTO> GetNewItemDetailsFromTransaction(FWD.DTO.Criteria.CriteriaDTO CriteriaDTO, FWD.DTO.Login.LoginDTO LoginDTO)
        {
            // Declared before the try so the catch and finally blocks can reach them. The
            // lazy-loading layer stays null until it is built inside the try, which is why the
            // catch checks it before rolling back.
            FWD.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            // Shared helper for epoch conversion, named-parameter substitution and the JSON round
            // trips on addons.
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Plain query runner for the main item query and most follow-up lists. Unlike the
            // lazy-loading layer, this method never commits or rolls it back.
            FWD.GenericClassDAL.IGenericFrameDAL igenericframedal = new FWD.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            try
            {
            // Built from the login, this instance serves the SKU lookup and several follow-up
            // queries. The tax and duty loops below replace it with fresh instances, so the final
            // Commit and the Rollback in the catch act on whichever instance was assigned last.
            IGenericLazyLoadingFrameDAL = new FWD.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
            var query = "";
            // Every numeric filter starts at -1 and every text filter starts empty. Later steps
            // treat these starting values as "not supplied" and skip the query or clause tied to
            // them.
            var _partyid = -1;
            var _storeid = -1;
            // The operating unit comes from the login, not from the criteria. It feeds the item OU
            // join, the stock position filter and the OU join.
            var _ouid = LoginDTO.WorkOUId;
            var _dutytransactiontypeid = -1;
            var _pricecosting = -1;
            var _transactiontypeid = -1;
            var _type = -1;
            var _PriceListTypeId = -1;
            var _SalesPurCategoryId = -1;
            var _BizTransactionTypeId = -1;
            var _barcodeid = -1;
            var _periodfromdate = "";
            var _periodtodate = "";
            var _itemcode = "";
            var _skucode = "";
            var _bizclassid = -1;
            // Without criteria every filter keeps its starting value, so the item filter is built
            // from an empty string.
            if (CriteriaDTO != null)
            {
                // Walks every attribute of every section. Names are matched case-insensitively
                // against a fixed set and unknown names are ignored. When a name appears more than
                // once, the last value read wins because each match overwrites the variable.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                {
                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                    {
                        // Item ids stay as text because several may arrive comma separated. They
                        // are cleaned and quoted after the loop.
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ItemId".ToLower())
                        {
                            _itemcode = System.Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "BarCodeId".ToLower())
                        {
                            // Convert.ToInt32 turns a null FieldValue into 0 and throws
                            // FormatException on non-numeric text. Such an exception ends the call
                            // through the catch below.
                            _barcodeid = System.Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "SKUId".ToLower())
                        {
                            // Kept as text like the item ids. A single value is later resolved to
                            // its item.
                            _skucode = System.Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "PartyId".ToLower())
                        {
                            _partyid = System.Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "StoreId".ToLower())
                        {
                            _storeid = System.Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "TransactionTypeId".ToLower())
                        {
                            _transactiontypeid = System.Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        // These lower-case literals are compared directly with the lowered field
                        // name, which has the same effect as the ToLower pairs above.
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "dutytransactiontypeid")
                        {
                            _dutytransactiontypeid = System.Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "pricecosting")
                        {
                            _pricecosting = System.Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        // The salespurchasetag value sets _PriceListTypeId. In the price-list
                        // step, 0 joins on PurchasePriceListTypeId, 1 on SalesPriceListTypeId and
                        // 2 on TRANSFERPRICELISTTYPEID. The same tag picks the MITEMOU fallback
                        // rate.
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "salespurchasetag")
                        {
                            _PriceListTypeId = System.Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "salespurcategoryid")
                        {
                            _SalesPurCategoryId = System.Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactiontypeid")
                        {
                            _BizTransactionTypeId = System.Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "type")
                        {
                            // An empty value is skipped so Convert.ToInt32 does not throw on it.
                            // Convert.ToString of a null value also gives an empty string, so a
                            // null value leaves _type at -1 too.
                            if (System.Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue) != "")
                            {
                                _type = System.Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate")
                        {
                            // The value is epoch based and is turned into a date string in day,
                            // abbreviated month, four-digit year form. Several queries later
                            // compare that string directly against date columns.
                            _periodfromdate = iCommonFunctionFrameDAL.FromEpoch(System.Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("dd/MMM/yyyy");
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate")
                        {
                            _periodtodate = iCommonFunctionFrameDAL.FromEpoch(System.Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("dd/MMM/yyyy");
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "bizclassid")
                        {
                            // Same empty-value guard as the type field. The result only matters
                            // for the average-cost override near the end of the row loop.
                            if (System.Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue) != "")
                            {
                                _bizclassid = System.Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }

                    }
                }
            }
            // Removes every character other than digits, commas and minus signs. For example "12,
            // 15;" becomes "12,15" and "-7" keeps its sign. The cleaned text is pasted into IN
            // lists later.
            _itemcode = System.Text.RegularExpressions.Regex.Replace(_itemcode, "[^0-9,\\-]", "");
            _skucode = System.Text.RegularExpressions.Regex.Replace(_skucode, "[^0-9,\\-]", "");

            var _skuquery1 = "";
            var _skuquery2 = "";
            // A SKU given alone is resolved to its item. When an item id was also given, the item
            // id is kept and the SKU only narrows the stock, item-party and cost lookups.
            if (_skucode != "" && _itemcode == "")
            {
                // The length and comma checks let through only a single id of at most 11
                // characters: "-1234" (5 characters) passes, but "12,13" splits into two values
                // and skips the lookup. Skipping leaves the item filter empty.
                if (_skucode.Length <= 11)
                {
                    var _skuinarray = _skucode.Split(',');
                    if (_skuinarray.Length == 1)
                    {
                        // Loads the SKU by id and takes its item id as the item filter. It also
                        // keeps the SKU name, which labels the returned rows below.
                        var _skureturndto = IGenericLazyLoadingFrameDAL.Get<MMD.Poco.SKU>(System.Convert.ToInt32(_skucode), LoginDTO);
                        _itemcode = _skureturndto.Item.Id.ToString();
                        _skuquery1 = _skureturndto.Code;
                        _skuquery2 = _skureturndto.Name;
                    }
                }
            }





            #region Query Building
            // Main item query. It joins the item with its OU settings, material account detail per
            // transaction type, purchase and stock UOMs, default pack and SKU, tax, duty and price
            // category, plus the four accounts the CASE expressions pick by transaction Type. The
            // cross apply reads descriptive attributes through inner joins, so an item missing any
            // of them yields no rows. Outer applies add store dimension values (default -1 or ''),
            // received pack quantity (default 0) and stock position. Item-party rates join by SKU,
            // party, period and mapped party type. A missing despatch mode becomes 2.
            query = @"Select
                item.ITEMID as ItemId,
                item.ITEMCODE as ItemCode,
                item.itemname as ItemName,
                item.MAXIMUMDISCOUNTPERCENTAGE as MaxDiscPercentage,
                item.PACKSETID as PackSetId,
                item.ISEXPIRYTRACKINGREQUIRED as ItemIsExpirytrackingRequired,
                item.SIZESETID as SizeSetId,
                item.ISPREPAID as IsPrepaid,
                item.NOOFPERIODS as NoOfPeriods,
                item.DEFERALPLANID as DeferalPlanId,
                item.PurchaseUOMId as UOMId,
                PurchaseUOM.UOMCode as UOMCode,
                PurchaseUOM.UOMName as UOMName,
                PurchaseUOM.NOOFDECIMALS as UOMNoOfDecimals,
                item.stockuomid as StockUOMId,
                item.ISBINTRACKINGREQUIRED as ItemIsBinTrackingRequired,
                stockuom.UOMCode as StockUOMCode,
                stockuom.UOMName as StockUOMName,
                stockuom.NOOFDECIMALS as StockUOMNoOfDecimals,


                ISNULL(VIP.RatePerUOMId,item.PurchaseUOMId) as RatePerUOMId,
                ISNULL(VIP.RatePerUOMCode,PurchaseUOM.UOMCode) as RatePerUOMCode,
                ISNULL(VIP.RatePerUOMName,PurchaseUOM.UOMNAME) as RatePerUOMName,


                item.IsStockPosting as IsStockPosting,
                item.WEIGHT as ItemWeight,
                item.UOMSetId as ItemUOMSetId,
                itemou.LeadTime as ItemLeadTime,
                itemou.RateType as ItemRateType,
                CAST(item.PurchaseCostNLC AS DOUBLE PRECISION) AS ItemPurchaseCost,
                item.DefaultPackId as ItemPackId,
                DefaultPack.PackName as ItemPackName,
                DefaultPack.ConversionType as ItemPackConversiontype,
                CAST(DefaultPack.ConversionFactor AS DOUBLE PRECISION) AS ItemPackConversionFactor,
                item.MaterialAccountId as MaterialAccountId,
                MaterialAccount.MaterialAccountCode as MaterialAccountCode,
                MaterialAccount.MaterialAccountName as MaterialAccountName,
                item.TolleranceType as ItemTolleranceType,
                CAST(item.TolleranceValue AS DOUBLE PRECISION) AS ItemTolleranceValue,
                item.IsFreeApplicable as ItemIsFreeApplicable,
                itemou.IsBatchStock as ItemIsBatchStock,
                itemou.IsUniqueBatch as ItemIsUniqueBatch,
                itemou.TaxTableId as ItemTaxTableId,
                itemou.DutyTableId as ItemDutyTableId,
                item.PriceCategoryId as ItemPriceCategoryId,
                prc.PriceCategoryName as ItemPriceCategoryName,
                itemou.IsPackingsDetailsRequired as ItemIsPackingsDetailsRequired,
                item.IsSKUTrackingapplicable as ItemIsSKUApplicable,
                item.QUALITYPARAMETERSETID as QualityParameterSetId,
                item.GSTTARIFFID as GSTTariffId,
                item.DefaultSKUId as ItemDefaultSKUId,
                DefaultSKU.SKUName as ItemDefaultSKUName,
                DefaultSKU.NETWEIGHT as SKUNetWeight,
                transactiontype.FormReceived as FormReceived,
                transactiontype.FormIssued as FormIssued,
                transactiontype.IsFormReceived as IsFormReceived,
                transactiontype.IsFormIssued as IsFormIssued,
                case transactiontype.Type 
                    when 1 then materialaccountdetail.SalesAccountId 
                    when 2 then materialaccountdetail.PurchaseAccountId 
                    when 3 then materialaccountdetail.SalesReturnAccountId 
                    when 4 then materialaccountdetail.PurchaseReturnAccountId 
                    when 6 then materialaccountdetail.SalesAccountId 
                    when 7 then materialaccountdetail.SalesReturnAccountId 
                    when 8 then materialaccountdetail.PurchaseAccountId 
                    when 9 then materialaccountdetail.PurchaseReturnAccountId End as ItemAccountId,
                case transactiontype.Type 
                    when 1 then SalesAccount.AccountName 
                    when 2 then PurchaseAccount.AccountName 
                    when 3 then SalesReturnAccount.AccountName 
                    when 4 then PurchaseReturnAccount.AccountName  
                    when 6 then SalesAccount.AccountName 
                    when 7 then SalesReturnAccount.AccountName 
                    when 8 then PurchaseAccount.AccountName 
                    when 9 then PurchaseReturnAccount.AccountName End as ItemAccountName,
                case transactiontype.Type 
                    when 1 then SalesAccount.BillAllocationType 
                    when 2 then PurchaseAccount.BillAllocationType 
                    when 3 then SalesReturnAccount.BillAllocationType 
                    when 4 then PurchaseReturnAccount.BillAllocationType 
                    when 6 then SalesAccount.BillAllocationType 
                    when 7 then SalesReturnAccount.BillAllocationType 
                    when 8 then PurchaseAccount.BillAllocationType 
                    when 9 then PurchaseReturnAccount.BillAllocationType End as ItemAccountBillAllocationType,
                case transactiontype.Type 
                    when 1 then SalesAccount.AccountGroupId 
                    when 2 then PurchaseAccount.AccountGroupId 
                    when 3 then SalesReturnAccount.AccountGroupId 
                    when 4 then PurchaseReturnAccount.AccountGroupId  
                    when 6 then SalesAccount.AccountGroupId 
                    when 7 then SalesReturnAccount.AccountGroupId 
                    when 8 then PurchaseAccount.AccountGroupId 
                    when 9 then PurchaseReturnAccount.AccountGroupId End as ItemAccountGroupId,
                item.DefaultCmsId as ItemDefaultCmsId,
                CAST(stockposition.AVAILABLEQUANTITY AS DOUBLE PRECISION) AS ItemStock,
                CAST(StockPosition.RejectedQuantity AS DOUBLE PRECISION) AS ItemRejectedStock,
                CAST(StockPosition.ReworkQuantity AS DOUBLE PRECISION) AS ItemReworkStock,
                CAST(StockPosition.OtherQuantity AS DOUBLE PRECISION) AS ItemOtherStock,

                    CAST(StockPosition.TOTALSTOCKQUANTITY AS DOUBLE PRECISION) as StockPositionTotalQuantity,
                    CAST(StockPosition.RESERVEDQUANTITY AS DOUBLE PRECISION) as StockPositionReservedQuantity,
                    CAST(StockPosition.RESERVATIONFOR AS DOUBLE PRECISION) as StockPositionReservedFor,
                    CAST(StockPosition.RESERVEDOTHERS AS DOUBLE PRECISION) as StockPositionReservedOthers,
                    CAST(StockPosition.OPENQUANTITY AS DOUBLE PRECISION) as StockPositionOpenQuantity,
                    CAST(StockPosition.AVAILABLEQUANTITY AS DOUBLE PRECISION) as StockPositionAvailableQuantity,

                StockPosition.StoreId as StoreId,
                store.StoreCode as StoreCode,
                Store.StoreName as StoreName,
                StockPosition.SKUId as StockSkuId,
                SKU.SKUCODE as StockSkuCode,
                SKU.SKUNAME as StockSkuName,
                StockPosition.OUID as StockOuId,
                OU.ORGANIZATIONUNITCODE as StockOuCode,
                OU.ORGANIZATIONUNITNAME as StockOuName,
                CAST(VIP.RATE AS DOUBLE PRECISION) AS ItemRate,
                case when VIP.ModeOfDespatch is null then convert(tinyint,2) else VIP.ModeOfDespatch end as ModeOfPayment,
                VIP.ItemPartyDetailId as ItemPartyDetailId,
                mmhead.PARTYREFERENCENUMBER as PartyReferenceNumber,
                mmhead.PARTYREFERENCEDATE as PartyReferenceDate,
                itemou.GSTTABLEID as GSTTableId,
                itemou.ISNONTRANSACTED as IsNonTransacted,

                itemoth.ITEMDESCRIPTION as ItemDescription,
                itemoth.ITEMCATEGORYNAME as ItemCategoryName,
                itemoth.ITEMSUBCATEGORYNAME as ItemSubCategoryName,            
                itemoth.ItemCount as ItemCount,
                itemoth.Content as ItemContent,
                itemoth.Construction as ItemConstruction,
                itemoth.Weave as ItemWeave,
                itemoth.Width as ItemWidth,
                itemoth.Colour as ItemColour,
                itemoth.GSM as ItemGSM,
                itemoth.Finish as ItemFinish,
                ISNULL(packnum.goodquantity,0) as PackingPendingQuantity,

                ISNULL(subdim.L1Id, -1) as L1Id,
                ISNULL(subdim.L1Code, '') as L1Code,
                ISNULL(subdim.L1Name,'') as L1Name,

                ISNULL(subdim.L2Id,-1) as L2Id,
                ISNULL(subdim.L2Code,'') as L2Code,
                ISNULL(subdim.L2Name,'') as L2Name,

                ISNULL(subdim.L3Id,-1) as L3Id,
                ISNULL(subdim.L3Code,'') as L3Code,
                ISNULL(subdim.L3Name,'') as L3Name,

                ISNULL(subdim.L4Id,-1) as L4Id,
                ISNULL(subdim.L4Code,'') as L4Code,
                ISNULL(subdim.L4Name,'') as L4Name,

                ISNULL(subdim.L5Id,-1) as L5Id,
                ISNULL(subdim.L5Code,'') as L5Code,
                ISNULL(subdim.L5Name,'') as L5Name,

                ISNULL(consumpacc.AccountId,-1) as ConsumptionItemAccountId,
                ISNULL(consumpacc.AccountName,'') as ConsumptionItemAccountName

                from 
                mItem item 

                cross apply ( select
                a.ITEMDESCRIPTION, b.ITEMCATEGORYNAME,c.ITEMSUBCATEGORYNAME,e.MODELNAME  as ItemCount,f.ITEMBRANDNAME as Content,
                h.SIZESETNAME  as Construction,a.DRAWINGNUMBER as Weave,a.BREATH as Width,d.COLORNAME as Colour,
                a.THICKNESS as GSM,g.ITEMGROUPNAME as Finish
                from
                MITEM a, MITEMCATEGORY b , MITEMSUBCATEGORY c, MCOLOR d,MMODEL E,MITEMBRAND f,MITEMGROUP g,MSIZESET h
                where 1=1
                and a.CATEGORYID=b.ITEMCATEGORYID
                and a.SUBCATEGORYID= c.ITEMSUBCATEGORYID
                and a.COLORID= d.COLORID and a.itemid=item.ItemId and a.MODELID=e.MODELID and a.ITEMBRANDID=f.ITEMBRANDID and a.ITEMGROUPID=g.ITEMGROUPID and a.sizesetid=h.sizesetid) itemoth 
                    :repalcefieldschangeforSqlandoracle
                    left outer join MSTORE store on ( stockposition.STOREID = store.STOREID)

                      outer apply(select
                           v1.BIZDIMENSIONVALUEID as L1Id,
                           v1.BIZDIMENSIONVALUECODE as L1Code,
                           v1.BIZDIMENSIONVALUENAME as L1Name,
                           v2.BIZDIMENSIONVALUEID as L2Id,
                           v2.BIZDIMENSIONVALUECODE as L2Code,
                           v2.BIZDIMENSIONVALUENAME as L2Name,
                           v3.BIZDIMENSIONVALUEID as L3Id,
                           v3.BIZDIMENSIONVALUECODE as L3Code,
                           v3.BIZDIMENSIONVALUENAME as L3Name,
                           v4.BIZDIMENSIONVALUEID as L4Id,
                           v4.BIZDIMENSIONVALUECODE as L4Code,
                           v4.BIZDIMENSIONVALUENAME as L4Name,
                           v5.BIZDIMENSIONVALUEID as L5Id,
                           v5.BIZDIMENSIONVALUECODE as L5Code,
                           v5.BIZDIMENSIONVALUENAME as L5Name

                           from
                             MSTORE ss,
                             MBIZDIMENSIONVALUESET aa,
                             MBIZDIMENSIONVALUE v1,
                             MBIZDIMENSIONVALUE v2,
                             MBIZDIMENSIONVALUE v3,
                             MBIZDIMENSIONVALUE v4,
                             MBIZDIMENSIONVALUE v5
                           where 1=1

                           and ss.STOREID in(:storeid)  
                            and aa.BIZDIMENSIONVALUESETID = ss.DEFAULTBIZDIMENSIONVALUESETID
                            and aa.v1 = v1.BIZDIMENSIONVALUEID
                            and aa.v2 = v2.BIZDIMENSIONVALUEID
                           and aa.v3 = v3.BIZDIMENSIONVALUEID
                            and aa.v4 = v4.BIZDIMENSIONVALUEID
                            and aa.v5 = v5.BIZDIMENSIONVALUEID)subdim


                    left outer join MSKU SKU on ( StockPosition.SKUId = SKU.SKUId )
            OUTER APPLY(   SELECT Sum(b.goodquantity) goodquantity
                            FROM tpacknumber a,
                                    tpackdetail b
                            WHERE  1 = 1
                                    AND a.packnumberid = b.packnumberid
                                    AND a.status = 'Received'
                                    AND a.itemid = StockPosition.ItemId
                                    AND a.skuid = StockPosition.skuid
                                    AND a.ouid =StockPosition.ouid  ) packnum 
                    left outer join MORGANIZATIONUNIT OU on ( StockPosition.OUID = OU.OUID and StockPosition.OUID = :ouid)
                    left outer join VITEMPARTY  VIP ON ( item.itemid=VIP.itemid and VIP.SKUID in (:skuid) and VIP.PARTYID in (:partyid)
                        and VIP.EFFECTIVEFROM <=':fromdate'
                        and VIP.EFFECTIVETO >=':todate' and :replacetype )
                    left outer join TMMDETAIL mmdetail on ( mmdetail.DOCUMENTDETAILID = VIP.DOCUMENTDETAILID )
                    left outer join TMMHEAD mmhead on ( mmhead.DOCUMENTID = mmdetail.DOCUMENTID)
                ,mItemOU itemou,MMATERIALACCOUNT MaterialAccount,MMATERIALACCOUNTDETAIL MaterialAccountDetail,mTransactionType transactiontype
                ,muom PurchaseUOM,MUOM stockuom,MPACK DefaultPack,MTAXTABLE TaxTable,MDUTYTABLE DutyTable,MSKU DefaultSKU
                ,MACCOUNT SalesAccount,MACCOUNT PurchaseAccount,MACCOUNT SalesReturnAccount,MACCOUNT PurchaseReturnAccount,MPRICECATEGORY prc,MACCOUNT consumpacc
           
                where 1=1
                and item.MaterialAccountId=MaterialAccount.MaterialAccountId
                and MaterialAccount.MaterialAccountId  = MaterialAccountDetail.MaterialAccountId
                and itemou.ItemId=item.ItemId
                and materialaccountdetail.TransactionTypeId = transactiontype.TransactionTypeId
                and item.PURCHASEUOMID = PurchaseUOM.UOMID
                and item.STOCKUOMID = stockuom.UOMID
                and item.DefaultPackId = DefaultPack.PACKID
                and itemou.TaxTableId = TaxTable.TaxTableId
                and itemou.DutyTableId =  DutyTable.DutyTableId
                and item.DefaultSKUId = DefaultSKU.SKUID
                and item.PriceCategoryId = prc.PriceCategoryId
                and MaterialAccountDetail.SalesAccountId = SalesAccount.ACCOUNTID
                and MaterialAccountDetail.PurchaseAccountId = PurchaseAccount.ACCOUNTID
                and MaterialAccountDetail.SalesReturnAccountId = SalesReturnAccount.ACCOUNTID
                and MaterialAccountDetail.PurchaseReturnAccountId = PurchaseReturnAccount.ACCOUNTID
                and MaterialAccount.CONSUMPTIONACCOUNTID =consumpacc.AccountId
                and item.ITEMID in (:itemid)
                and itemou.OUID=:ouid 
";
            // Narrows the rows to the requested transaction types. Without it, the item can return
            // several rows, one per material account detail that passes the joins.
            if (_transactiontypeid != -1)
            {
                query = query + @" and MaterialAccountDetail.TRANSACTIONTYPEID in (:transactiontypeid)
";
            }
            // Further narrows by the transaction type's Type column. The account CASE expressions
            // and the item-party type mapping read the same column.
            if (_type != -1)
            {
                query = query + @" and transactiontype.TYPE =:type
";
            }

            // The stock-position source is inserted before named parameters are applied, because
            // the inserted text carries its own :ouid, :skuid and :storeid placeholders. The
            // Oracle branch reads the package table function with no row limit; the other branch
            // takes top(1) per item.
            if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
            {
                query = query.Replace(":repalcefieldschangeforSqlandoracle", @"outer apply (select *from table( RESERVATIONSTOCKPOSITION_PKG.FNRESERVATIONSTOCKPOSITION(-1,-1,-1,-1,-1,-1,-1)) where OUID in (:ouid) and SKUID in(:skuid) and STOREID in(:storeid)  and ITEMID=item.ITEMID )stockposition");
                // String.Replace changes every :skuid, including the one in the item-party join,
                // to the unquoted cleaned list. When no SKU was given, it inserts '' instead.
                query = query.Replace(":skuid", _skucode != "" ? _skucode : "''");
            }
            else
            {
                query = query.Replace(":repalcefieldschangeforSqlandoracle", @"outer apply (select top(1) * from FNRESERVATIONSTOCKPOSITION(-1,-1,-1,-1,-1,-1,-1) where OUID in (:ouid) and SKUID in(:skuid) and STOREID in(:storeid) and ITEMID=item.ITEMID )stockposition");
                query = query.Replace(":skuid", _skucode != "" ? _skucode : "''");
            }
            // Each name sits at the same position as its value in the next array, so any addition
            // must go into both arrays at the same index.
            string[] parameterList = new string[] { "itemid", "skuid", "partyid", "storeid", "transactiontypeid", "ouid", "type", "fromdate", "todate", "forobjectheadertypeid", "forobjectheaderid", "forallotedallocationid" };
            // Item and SKU lists are quoted element by element, so "12,15" becomes "'12','15'".
            // The other values are passed as they are, with zeros for the last three names.
            object[] valueList = new object[] { "'"+_itemcode.Replace(",", "','")+ "'", "'" + _skucode.Replace(",", "','") + "'", _partyid, _storeid, _transactiontypeid, _ouid, _type, _periodfromdate, _periodtodate, 0, 0, 0 };
            query = iCommonFunctionFrameDAL.ChangedByNamedParam(query, parameterList, valueList);
            

            // Maps the requested type to the item-party type: 1 and 3 give 1, 2 and 4 give 0, 8
            // gives 2, and 6 gives 3. Any other value, including the default -1, leaves the CASE
            // null. Then no item-party row joins, so the rate, party detail and document columns
            // have no source row.
            query = query.Replace(":replacetype", "vip.itempartytype= (case when " + _type.ToString() + "=1 then 1 when " + _type.ToString() + "=2 then 0 when " + _type.ToString() + "=8 then 2 when " + _type.ToString() + "=6 then 3 when " + _type.ToString() + "=4 then 0 when " + _type.ToString() + "=3 then 1 END )");

            



            // The main query is written in SQL Server syntax. This block and the next rewrite its
            // one explicit tinyint conversion into a form PostgreSQL or Oracle accepts.
            if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.PostgreSQL)
            {
                query = query.Replace("convert(tinyint,2)", "cast(2 as smallint)");
            }
            if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
            {
                query = query.Replace("convert(tinyint,2)", "cast(2 as NUMBER(3,0))");
            }






            List<MMD.DTO.Item.ItemDetailsDTO> itemdetailslist = null;
            // Oracle calls pass two extra arguments to the query runner; the other databases use
            // the two-argument form.
            if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
            {
                itemdetailslist = igenericframedal.ExceuteSelectQuery<MMD.DTO.Item.ItemDetailsDTO>(query, LoginDTO, 1, 1);
            }
            else
            {
                itemdetailslist = igenericframedal.ExceuteSelectQuery<MMD.DTO.Item.ItemDetailsDTO>(query, LoginDTO);
            }


            // When a single SKU was requested, every row is labelled with that SKU id and the name
            // loaded earlier, whatever SKU the stock position supplied. The price-list and
            // average-cost lookups below then use this stamped SKUId.
            if (_skucode != "")
            {
                if (_skucode.Length <= 11)
                {
                    var _skuinarray = _skucode.Split(',');
                    if (_skuinarray.Length == 1)
                    {
                        for (int i = 0; i < itemdetailslist.Count; i++)
                        {
                            itemdetailslist[i].SKUId = System.Convert.ToInt32(_skucode);
                            itemdetailslist[i].SKUName = _skuquery2;
                        }
                    }
                }
            }








            // An empty result ends the call with a validation error; the catch below rolls back
            // and rethrows it.
            if (itemdetailslist.Count == 0)
            {
                throw new ValidationFaliedException(ExceptionMessages.UNID0142);
            }

            if (itemdetailslist.Count != 0)
            {
                // Only the first row gets a GST tariff code. A GSTTariffId of -1 skips the lookup,
                // and a tariff with no type-1 row leaves the code unset.
                if (itemdetailslist[0].GSTTariffId != -1)
                {
                    // Only tariffs with TARIFFTYPE 1 are read, and the first code found becomes
                    // GSTTariffCode.
                    string _gststring = "select DUTYTARIFFCODE as ItemPicklistCode from MDUTYTARIFF where TARIFFTYPE=1 and DUTYTARIFFID=" + itemdetailslist[0].GSTTariffId.ToString() + "";
                    List<MMD.DTO.Item.ItemPicklistDTO> _gstlist = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<MMD.DTO.Item.ItemPicklistDTO>(_gststring, LoginDTO);
                    if (_gstlist.Count != 0)
                    {
                        itemdetailslist[0].GSTTariffCode = _gstlist[0].ItemPicklistCode;
                    }

                }
            }


            #region ItemPartyCharges
            // Each row with a nonzero item-party detail id gets its charge lines. Rows whose id is
            // 0 are skipped and keep whatever ItemPartyChargesDTO the mapper left.
            for (int i = 0; i < itemdetailslist.Count; i++)
            {
                if (itemdetailslist[i].ItemPartyDetailId != 0)
                {
                    var itempartychargesquery = "";
                    itempartychargesquery = @"Select A.ItemPartyChargesId as ItemPartyChargesId,
                A.ItemPartyDetailId as ItemPartyDetailId,
                A.SLNO as ItemPartyChargesSlNo,
                A.FormulaId as FormulaId,
                C.FormulaCode as FormulaCode,
                c.FormulaName as FormulaName,
                C.EXPRESSION as FormulaExpression,
                D.OperationType as ChargeDetailOperationType,
                CAST(A.INPUTVALUE AS DOUBLE PRECISION) AS ItemPartyChargesInputValue,
                CAST(A.CALCULATEDVALUE AS DOUBLE PRECISION) AS ItemPartyChargesCalculatedValue,
                CAST(A.AMOUNTPLUS AS DOUBLE PRECISION) AS ItemPartyChargesAmountPlus,
                CAST(A.AMOUNTMINUS AS DOUBLE PRECISION) AS ItemPartyChargesAmountMinus,
                A.REMARKS as ItemPartyChargesRemarks
            from 
                MITEMPARTYCHARGES A,VITEMPARTY B,MFORMULA C,MCHARGEDETAIL D
            where 
                A.ITEMPARTYDETAILID = B.ITEMPARTYDETAILID
                and A.FORMULAID = C.FORMULAID
                and A.FORMULAID = D.FORMULAID
                and A.ITEMPARTYDETAILID IN (:itempartydetailid) 
";



                    string[] _itempartychargesparameterList = new string[] { "itempartydetailid" };
                    object[] _itempartychargesvalueList = new object[] { itemdetailslist[i].ItemPartyDetailId };
                    itempartychargesquery = iCommonFunctionFrameDAL.ChangedByNamedParam(itempartychargesquery, _itempartychargesparameterList, _itempartychargesvalueList);
                    // The charges list is assigned only when it has entries, so an empty result
                    // does not overwrite the row's existing value.
                    List<MMD.DTO.ItemParty.ItemPartyChargesDTO> _itempartychargeslist = igenericframedal.ExceuteSelectQuery<MMD.DTO.ItemParty.ItemPartyChargesDTO>(itempartychargesquery, LoginDTO);
                    if (_itempartychargeslist.Count != 0)
                    {
                        itemdetailslist[i].ItemPartyChargesDTO = _itempartychargeslist;
                    }
                }
            }
            #endregion


            #region Comments
            // Main per-row pass that fills in comments, barcode packing, BOM, addon, history, tax,
            // duty, GST, price list, cost, bin, discount and fallback rate. Several steps read
            // values that an earlier step wrote into the same row during this pass.
            for (int i = 0; i < itemdetailslist.Count; i++)
            {
                // Reads the item's comments that have status 0 and security level 0 for a fixed
                // object type id, keyed by the row's item id.
                var _itemcommentquery = "select COMMENTTEXT as CommentCommentText from TCOMMENT where COMMENTSTATUS=0 and SECURITYLEVEL=0 and OBJECTTYPEID=-1899999573 and OBJECTID=" + itemdetailslist[i].ItemId.ToString() + "";
                var _itemcommentlist = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<FWD.DTO.Comment.CommentDTO>(_itemcommentquery, LoginDTO);
                if (_itemcommentlist.Count != 0)
                {
                    string itemcomment1 = "";
                    for (int j = 0; j < _itemcommentlist.Count; j++)
                    {
                        // Comments are joined with " <br> " between them, so "A" and "B" give "A
                        // <br> B". With no comments, ItemComment is left as it was.
                        if (j == 0)
                        {
                            itemcomment1 = _itemcommentlist[j].CommentCommentText;
                        }
                        else
                        {
                            itemcomment1 = itemcomment1 + " <br> " + _itemcommentlist[j].CommentCommentText;
                        }
                    }
                    itemdetailslist[i].ItemComment = itemcomment1;
                }



                // One barcode id applies to every row. Its first match overrides the default pack,
                // sets the lot and both quantities, and takes the conversion factor from the pack
                // set detail.
                if (_barcodeid != -1)
                {
                    var _itembarcodequery = "select a.PACKID as PackId,c.PACKNAME as PackName,a.LOTID as LotId,b.LOTNUMBER as LotLotNumber,a.PACKQUANTITY as BarCodePackQuantity,a.QUANTITY as BarCodeQuantity,d.CONVERSIONFACTOR as ConversionFactor from MBARCODE a,TLOT b,MPACK c,MPACKSETDETAIL d where a.LOTID=b.LOTID and d.PACKID=c.PACKID and c.PACKID=a.PACKID and a.BARCODEID=" + _barcodeid.ToString() + "";
                    var _barcodelist = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<MMD.DTO.BarCode.BarCodeDTO>(_itembarcodequery, LoginDTO);
                    if (_barcodelist.Count > 0)
                    {
                        itemdetailslist[i].ItemPackId = _barcodelist[0].PackId;
                        itemdetailslist[i].ItemPackName = _barcodelist[0].PackName;
                        itemdetailslist[i].LotId = _barcodelist[0].LotId;
                        itemdetailslist[i].LotNumber = _barcodelist[0].LotLotNumber;
                        itemdetailslist[i].ItemPackConversionFactor = System.Convert.ToDouble(_barcodelist[0].ConversionFactor);
                        itemdetailslist[i].Quantity = _barcodelist[0].BarCodeQuantity;
                        itemdetailslist[i].PackQuantity = _barcodelist[0].BarCodePackQuantity;
                    }
                }


                // Takes the item's BOMs whose window spans the requested period, comparing the
                // dates as text against the formatted strings. The first row's production quantity
                // becomes ProductionQty, and the whole list is kept for picking.
                var _bomitempicklistquery = "select BOMID as ItemPicklistId, productionqty as MaxLevel,BOMCODE as ItemPicklistCode,BOMNAME as ItemPicklistName,VERSIONNAME as ItemPicklistShortName from mbom where productionitemid=" + itemdetailslist[i].ItemId.ToString() + " and TODATE>='" + _periodtodate + "' and FROMDATE<='" + _periodfromdate + "'";
                var _bomitempicklistlist = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<MMD.DTO.Item.ItemPicklistDTO>(_bomitempicklistquery, LoginDTO);
                if (_bomitempicklistlist.Count > 0)
                {
                    itemdetailslist[i].ProductionQty = _bomitempicklistlist[0].MaxLevel;
                    itemdetailslist[i].BomItemPicklistDTOs = _bomitempicklistlist;
                }



                // This is an object query over mapped entities rather than SQL. Only the first
                // addon of the first item returned is used.
                string _itemaddonsquery = "Select distinct itd from  ItemAddon itemaddon,Item itd where 1=1  and itemaddon.Id =" + itemdetailslist[i].ItemId.ToString() + " and itd.Id =itemaddon.Id";
                var _itemaddonlist = IGenericLazyLoadingFrameDAL.GetGenericCriteriaLoadQuery<MMD.Poco.Item>(_itemaddonsquery, LoginDTO);
                if (_itemaddonlist.Count != 0)
                {
                    // The addon goes through the JSON helpers and is rebuilt as a new ItemAddon.
                    // Its FeAddon is then filled from its GetAddon value, and it becomes the row's
                    // only addon.
                    var serializeitemaddon = iCommonFunctionFrameDAL.SerializeJosn(_itemaddonlist[0].ItemAddon[0]);
                    serializeitemaddon = iCommonFunctionFrameDAL.SerializeJosn(_itemaddonlist[0].ItemAddon[0]);
                    var deserializeitemaddon = iCommonFunctionFrameDAL.JsonDeserializerString<MMD.Poco.ItemAddon>(serializeitemaddon);
                    itemdetailslist[i].ItemAddon = new List<MMD.Poco.ItemAddon>();
                    deserializeitemaddon.FeAddon = deserializeitemaddon.GetAddon;
                    itemdetailslist[i].ItemAddon.Add(deserializeitemaddon);
                }
                #region History
                // Party price history runs only when a business transaction type was supplied. It
                // takes the three newest documents of that type for this item and party; the party
                // id stays -1 when none was given.
                if (_BizTransactionTypeId != -1)
                {
                    string _itemhistoryquery = " ";
                    _itemhistoryquery = @"Select
            top 3 mmh.DOCUMENTNUMBER as DocumentNumber,mmh.DOCUMENTDATE as Date,mmd.RATEFC as Rate
            from 
            TMMHEAD mmh,tmmdetail mmd
            where
            mmd.DOCUMENTID=mmh.DOCUMENTID 
";
                    _itemhistoryquery = _itemhistoryquery + " and mmh.BIZTRANSACTIONTYPEID=" + _BizTransactionTypeId.ToString() + " and mmd.ITEMID=" + itemdetailslist[i].ItemId.ToString() + " and mmh.PARTYID=" + _partyid.ToString() + "";
                    _itemhistoryquery = _itemhistoryquery + " order by mmh.DOCUMENTDATE desc";

                    // The history SQL uses TOP, so on Oracle the query is built but not run, and
                    // HistoryDocumentDTO is left unchanged.
                    if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        itemdetailslist[i].HistoryDocumentDTO = igenericframedal.ExceuteSelectQuery<TalraVia.DTO.Item.HistoryDocumentDTO>(_itemhistoryquery, LoginDTO);
                    }
                }
                #endregion
                #region TaxTable
                // Tax details need both a transaction type from the criteria and a tax table on
                // the row. Rows missing either keep TaxTableDTO unchanged.
                if (_transactiontypeid != -1)
                {
                    if (itemdetailslist[i].ItemTaxTableId != -1)
                    {
                        string _taxtablequery = " ";
                        // The period placeholders are compared as quoted text, so a tax table
                        // period must start on or before the from date and end on or after the to
                        // date to be listed.
                        _taxtablequery = @"select
                TaxTableDetail.TAXTABLEDETAILID as TaxTableDetailId,
                TaxTableDetail.SLNO as TaxTableDetailSlNo, 
                TaxTableDetail.TAXTABLEID as TaxTableId, 
                TaxTable.TAXTABLECODE as TaxTableCode,
                TaxTable.TAXTABLENAME as TaxTableName,
                TaxTableDetail.TRANSACTIONTYPEID as TransactionTypeId,
                TaxTransactionType.TRANSACTIONTYPECODE as TransactionTypeCode,
                TaxTransactionType.TRANSACTIONTYPENAME as TransactionTypeName
            from
                MTAXTABLEDETAIL TaxTableDetail,
                MTAXTABLE TaxTable, 
                MTAXTABLEPERIOD TaxTablePeriod,
                MTRANSACTIONTYPE TaxTransactionType
            where
                TaxTableDetail.TAXTABLEID = TaxTable.TAXTABLEID
                and TaxTablePeriod.TAXTABLEID = TaxTable.TAXTABLEID
                and TaxTableDetail.TRANSACTIONTYPEID=TaxTransactionType.TransactionTypeId
                and TaxTableDetail.TRANSACTIONTYPEID =:transactiontypeid
                and TaxTableDetail.TAXTABLEID =:taxtableid
                and TaxTablePeriod.WITHEFFECTFROM <=':fromdate'
                and TaxTablePeriod.WITHEFFECTTO >=':todate'
";

                        string[] _taxtableparameterList = new string[] { "taxtableid", "transactiontypeid", "fromdate", "todate" };
                        object[] _taxtablevalueList = new object[] { itemdetailslist[i].ItemTaxTableId, _transactiontypeid, _periodfromdate, _periodtodate };
                        _taxtablequery = iCommonFunctionFrameDAL.ChangedByNamedParam(_taxtablequery, _taxtableparameterList, _taxtablevalueList);
                        List<MMD.DTO.TaxTable.TaxTableDetailDTO> _taxtablelist = igenericframedal.ExceuteSelectQuery<MMD.DTO.TaxTable.TaxTableDetailDTO>(_taxtablequery, LoginDTO);
                        if (_taxtablelist.Count != 0)
                        {
                            for (int j = 0; j < _taxtablelist.Count; j++)
                            {
                                string _taxtable = " ";
                                // A new lazy-loading layer is created for each detail row and the
                                // variable now points at it. That instance is the one the final
                                // Commit or the catch's Rollback reaches.
                                IGenericLazyLoadingFrameDAL = new FWD.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                                _taxtable = @"Select
                distinct ttdtl
            from
                TaxTableDetailAddon taxtabledetailaddon,TaxTableDetail ttdtl
            where  
                1=1  and taxtabledetailaddon.Id =:taxtabledetailid and ttdtl.Id = taxtabledetailaddon.Id 
";
                                string[] _taxtableaddonparameterList = new string[] { "taxtabledetailid" };
                                object[] _taxtableaddonvalueList = new object[] { _taxtablelist[j].TaxTableDetailId };
                                _taxtable = iCommonFunctionFrameDAL.ChangedByNamedParam(_taxtable, _taxtableaddonparameterList, _taxtableaddonvalueList);
                                // Like the item addon, each tax detail takes the first addon of
                                // the first entity found. That addon is rebuilt through the JSON
                                // helpers with FeAddon set from GetAddon.
                                var _taxtableaddonlist = IGenericLazyLoadingFrameDAL.GetGenericCriteriaLoadQuery<MMD.Poco.TaxTableDetail>(_taxtable, LoginDTO);
                                if (_taxtableaddonlist.Count > 0)
                                {
                                    var serializetaxtableaddon = iCommonFunctionFrameDAL.SerializeJosn(_taxtableaddonlist[0].TaxTableDetailAddon[0]);
                                    serializetaxtableaddon = iCommonFunctionFrameDAL.SerializeJosn(_taxtableaddonlist[0].TaxTableDetailAddon[0]);
                                    var deserializetaxtableaddon = iCommonFunctionFrameDAL.JsonDeserializerString<MMD.Poco.TaxTableDetailAddon>(serializetaxtableaddon);
                                    _taxtablelist[j].TaxTableDetailAddon = new List<MMD.Poco.TaxTableDetailAddon>();
                                    deserializetaxtableaddon.FeAddon = deserializetaxtableaddon.GetAddon;
                                    _taxtablelist[j].TaxTableDetailAddon.Add(deserializetaxtableaddon);

                                }
                            }
                        }
                        // A TaxTableDTO is set even when no detail matched; in that case
                        // TaxTableId keeps its default and the detail array is the empty list.
                        var _taxtabledto = new MMD.DTO.TaxTable.TaxTableDTO();
                        if (_taxtablelist.Count != 0)
                        {
                            _taxtabledto.TaxTableId = _taxtablelist[0].TaxTableId;
                        }
                        _taxtabledto.TaxTableDetailArray = _taxtablelist;
                        itemdetailslist[i].TaxTableDTO = _taxtabledto;
                    }
                }
                #endregion
                #region DutyTable
                // Duty details follow the tax pattern but filter on the separate duty transaction
                // type, and the duty query has no period condition.
                if (_dutytransactiontypeid != -1)
                {
                    if (itemdetailslist[i].ItemDutyTableId != -1)
                    {
                        string _dutytablequery = " ";
                        _dutytablequery = @"select
                A.DUTYTABLEID as DutyTableId,
                A.DUTYTABLECODE as DutyTableCode,
                A.DUTYTABLENAME as DutyTableName,
                B.DUTYTABLEDETAILID    as DutyTableDetailId,
                B.SLNO as DutyTableDetailSlNo,
                B.TRANSACTIONTYPEID as TransactionTypeId,
                C.TRANSACTIONTYPECODE as TransactionTypeCode,
                C.TRANSACTIONTYPENAME as TransactionTypeName
            from  
                MDUTYTABLE A,MDUTYTABLEDETAIL B,MTRANSACTIONTYPE C
            where  
                A.DUTYTABLEID = B.DUTYTABLEID
                and B.TRANSACTIONTYPEID = C.TRANSACTIONTYPEID
                and B.TRANSACTIONTYPEID =:transactiontypeid
                and A.DUTYTABLEID =:dutytableid
";
                        string[] _dutytableparameterList = new string[] { "dutytableid", "transactiontypeid", "fromdate", "todate" };
                        object[] _dutytablevalueList = new object[] { itemdetailslist[i].ItemDutyTableId, _dutytransactiontypeid, _periodfromdate, _periodtodate };
                        _dutytablequery = iCommonFunctionFrameDAL.ChangedByNamedParam(_dutytablequery, _dutytableparameterList, _dutytablevalueList);
                        List<MMD.DTO.DutyTable.DutyTableDetailDTO> dutytablelist = igenericframedal.ExceuteSelectQuery<MMD.DTO.DutyTable.DutyTableDetailDTO>(_dutytablequery, LoginDTO);
                        if (dutytablelist.Count != 0)
                        {
                            for (int j = 0; j < dutytablelist.Count; j++)
                            {
                                string _dutytable = " ";
                                IGenericLazyLoadingFrameDAL = new FWD.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                                _dutytable = @"Select
                distinct dtl
            from  
                DutyTableDetailAddOn dutytabledetailaddon,DutyTableDetail dtl
            where  
                1=1  and dutytabledetailaddon.Id =:dutytabledetailid and dtl.Id=dutytabledetailaddon.Id 
";
                                string[] _dutytableaddonparameterList = new string[] { "dutytabledetailid" };
                                object[] _dutytableaddonvalueList = new object[] { dutytablelist[j].DutyTableDetailId };
                                _dutytable = iCommonFunctionFrameDAL.ChangedByNamedParam(_dutytable, _dutytableaddonparameterList, _dutytableaddonvalueList);
                                // Each duty detail gets its first addon rebuilt the same way as
                                // the tax details.
                                var _dutytableaddonlist = IGenericLazyLoadingFrameDAL.GetGenericCriteriaLoadQuery<MMD.Poco.DutyTableDetail>(_dutytable, LoginDTO);
                                if (_dutytableaddonlist.Count > 0)
                                {
                                    var serializedutytableaddon = iCommonFunctionFrameDAL.SerializeJosn(_dutytableaddonlist[0].DutyTableDetailAddOn[0]);
                                    serializedutytableaddon = iCommonFunctionFrameDAL.SerializeJosn(_dutytableaddonlist[0].DutyTableDetailAddOn[0]);
                                    var deserializeduytableaddon = iCommonFunctionFrameDAL.JsonDeserializerString<MMD.Poco.DutyTableDetailAddOn>(serializedutytableaddon);
                                    dutytablelist[j].DutyTableDetailAddOn = new List<MMD.Poco.DutyTableDetailAddOn>();
                                    deserializeduytableaddon.FeAddon = deserializeduytableaddon.GetAddon;
                                    dutytablelist[j].DutyTableDetailAddOn.Add(deserializeduytableaddon);
                                }
                            }
                        }
                        // As with tax, DutyTableDTO is assigned even when empty, with DutyTableId
                        // left at its default.
                        var _dutytabledto = new MMD.DTO.DutyTable.DutyTableDTO();
                        if (dutytablelist.Count != 0)
                        {
                            _dutytabledto.DutyTableId = dutytablelist[0].DutyTableId;
                        }
                        _dutytabledto.DutyTableDetailArray = dutytablelist;
                        itemdetailslist[i].DutyTableDTO = _dutytabledto;
                    }
                }
                #endregion

                #region GSTDutyTable
                // The GST table reuses the duty-table queries with the row's GSTTableId. It runs
                // whenever the row has a GST table and uses _dutytransactiontypeid as it stands,
                // without the duty step's gate.
                if (itemdetailslist[i].GSTTableId != -1)
                {
                    string _dutytablequery = " ";
                    _dutytablequery = @"select
                A.DUTYTABLEID as DutyTableId,
                A.DUTYTABLECODE as DutyTableCode,
                A.DUTYTABLENAME as DutyTableName,
                B.DUTYTABLEDETAILID    as DutyTableDetailId,
                B.SLNO as DutyTableDetailSlNo,
                B.TRANSACTIONTYPEID as TransactionTypeId,
                C.TRANSACTIONTYPECODE as TransactionTypeCode,
                C.TRANSACTIONTYPENAME as TransactionTypeName
            from  
                MDUTYTABLE A,MDUTYTABLEDETAIL B,MTRANSACTIONTYPE C
            where  
                A.DUTYTABLEID = B.DUTYTABLEID
                and B.TRANSACTIONTYPEID = C.TRANSACTIONTYPEID
                and B.TRANSACTIONTYPEID =:transactiontypeid
                and A.DUTYTABLEID =:dutytableid
";

                    string[] _dutytableparameterList = new string[] { "dutytableid", "transactiontypeid", "fromdate", "todate" };
                    object[] _dutytablevalueList = new object[] { itemdetailslist[i].GSTTableId, _dutytransactiontypeid, _periodfromdate, _periodtodate };
                    _dutytablequery = iCommonFunctionFrameDAL.ChangedByNamedParam(_dutytablequery, _dutytableparameterList, _dutytablevalueList);
                    List<MMD.DTO.DutyTable.DutyTableDetailDTO> dutytablelist = igenericframedal.ExceuteSelectQuery<MMD.DTO.DutyTable.DutyTableDetailDTO>(_dutytablequery, LoginDTO);
                    if (dutytablelist.Count != 0)
                    {
                        for (int j = 0; j < dutytablelist.Count; j++)
                        {
                            string _dutytable = " ";
                            IGenericLazyLoadingFrameDAL = new FWD.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                            _dutytable = @"Select
                distinct dtl
            from  
                DutyTableDetailAddOn dutytabledetailaddon,DutyTableDetail dtl
            where  
                1=1  and dutytabledetailaddon.Id =:dutytabledetailid and dtl.Id=dutytabledetailaddon.Id 
";
                            string[] _dutytableaddonparameterList = new string[] { "dutytabledetailid" };
                            object[] _dutytableaddonvalueList = new object[] { dutytablelist[j].DutyTableDetailId };
                            _dutytable = iCommonFunctionFrameDAL.ChangedByNamedParam(_dutytable, _dutytableaddonparameterList, _dutytableaddonvalueList);
                            var _dutytableaddonlist = IGenericLazyLoadingFrameDAL.GetGenericCriteriaLoadQuery<MMD.Poco.DutyTableDetail>(_dutytable, LoginDTO);
                            if (_dutytableaddonlist.Count > 0)
                            {
                                var serializedutytableaddon = iCommonFunctionFrameDAL.SerializeJosn(_dutytableaddonlist[0].DutyTableDetailAddOn[0]);
                                serializedutytableaddon = iCommonFunctionFrameDAL.SerializeJosn(_dutytableaddonlist[0].DutyTableDetailAddOn[0]);
                                var deserializeduytableaddon = iCommonFunctionFrameDAL.JsonDeserializerString<MMD.Poco.DutyTableDetailAddOn>(serializedutytableaddon);
                                dutytablelist[j].DutyTableDetailAddOn = new List<MMD.Poco.DutyTableDetailAddOn>();
                                deserializeduytableaddon.FeAddon = deserializeduytableaddon.GetAddon;
                                dutytablelist[j].DutyTableDetailAddOn.Add(deserializeduytableaddon);
                            }
                        }
                    }
                    var _dutytabledto = new MMD.DTO.DutyTable.DutyTableDTO();
                    if (dutytablelist.Count != 0)
                    {
                        _dutytabledto.DutyTableId = dutytablelist[0].DutyTableId;
                    }
                    _dutytabledto.DutyTableDetailArray = dutytablelist;
                    // The result goes to GSTDutyTableDTO, kept apart from the plain duty table.
                    itemdetailslist[i].GSTDutyTableDTO = _dutytabledto;
                }
                #endregion
                // With no item-party rate on the row, the price list is consulted. The same zero
                // test reappears below for the MITEMOU fallback; the price-list step itself never
                // writes ItemRate.
                if (itemdetailslist[i].ItemRate == 0)
                {
                    string _pricelistquery = " ";
                    if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        // On non-Oracle databases the rate columns depend on the price-list type.
                        // TRANSFERCOSTTYPE 0 reads the listed MRP and rate. Any other value reads
                        // the average cost from the stock position for this OU, item, SKU and
                        // store, or 0 when there is none.
                        _pricelistquery = @"Select
                B.PriceListDetailId as PriceListDetailId,
                A.PRICELISTID as PriceListId,
                A.ISSLAB as TempIsSlab,
                A.EFFECTIVEFROM as TempEffectiveFrom,
                B.SlNo as PriceListDetailSlNo,
                B.PriceListTypeId as PriceListTypeId,
                D.PRICELISTTYPECODE as PriceListTypeCode,
                D.PRICELISTTYPENAME as PriceListTypeName,
            case when d.TRANSFERCOSTTYPE = 0 then  
                Cast(A.MRPRATE AS DOUBLE PRECISION)  
                else   isnull(co.TOTALCOST,0)   end             AS PriceListMRPRate,
            case when d.TRANSFERCOSTTYPE = 0 then  
                Cast(B.RATE AS DOUBLE PRECISION)  
                else   isnull(co.TOTALCOST,0)   end             AS PriceListDetailRate,
                B.ChargesId as ChargesId,
                E.ChargeCode as ChargesCode,
                E.ChargeName as ChargesName,
                CAST(B.AMOUNTPLUS AS DOUBLE PRECISION) AS PriceListDetailAmountPlus,
                CAST(B.AMOUNTMINUS AS DOUBLE PRECISION) AS PriceListDetailAmountMinus,
                CAST(B.NETRATE AS DOUBLE PRECISION) AS PriceListDetailNetRate,
                B.REMARKS as PriceListDetailRemarks,
                CAST(B.DISCOUNTPERCENT AS DOUBLE PRECISION) AS PriceListDetailDiscountPercent,
                CAST(B.DISCOUNTAMOUNT AS DOUBLE PRECISION) AS PriceListDetailDiscountAmount,
                C.PAYMENTTERMID as PaymentTermId,
                py.PAYMENTTERMNAME as PaymentTermName
                from 
                MPRICELIST A,MPRICELISTDETAIL B, 
                MPARTYPRICECATEGORYDETAIL C, 
                MPRICELISTTYPE D,MCHARGE E,MPAYMENTTERM py 
            outer apply ( 
               -- select top 1 co.totalcost  from MPRODUCTCOST co where co.ouid= :ouid and co.itemid =  :itemid 
               -- and co.skuid = :skuid and  co.COSTANALYSISID = -2100000000 and co.todate>= ':todate' 
               -- and co.fromdate >= ':fromdate'  order by fromdate desc 
                        select     co.AVERAGECOST as TOTALCOST   
                        from TSTOCKPOSITION CO 
                        WHERE 1=1 
                        and co.ouid= :ouid 
                        and co.itemid = :itemid 
                        and co.skuid = :skuid 
                        and co.storeid=:storeid
                )  co 
                WHERE 
                A.PRICELISTID = B.PRICELISTID 
                and C.PAYMENTTERMID = py.PAYMENTTERMID 
                and B.PRICELISTTYPEID = D.PRICELISTTYPEID 
                and B.CHARGESID = E.CHARGEID 
            and A.ITEMID = :itemid 
";
                    }
                    else
                    {
                        // The Oracle text reads listed rates only and has no stock-position apply.
                        _pricelistquery = @"Select
                B.PriceListDetailId as PriceListDetailId,
                A.PRICELISTID as PriceListId,
                A.ISSLAB as TempIsSlab,
                A.EFFECTIVEFROM as TempEffectiveFrom,
                CAST(A.MRPRATE AS DOUBLE PRECISION) as PriceListMRPRate,
                B.SlNo as PriceListDetailSlNo,
                B.PriceListTypeId as PriceListTypeId,
                D.PRICELISTTYPECODE as PriceListTypeCode,
                D.PRICELISTTYPENAME as PriceListTypeName,
                CAST(B.RATE AS DOUBLE PRECISION) as PriceListDetailRate,
                B.ChargesId as ChargesId,
                E.ChargeCode as ChargesCode,
                E.ChargeName as ChargesName,
                CAST(B.AMOUNTPLUS AS DOUBLE PRECISION) AS PriceListDetailAmountPlus,
                CAST(B.AMOUNTMINUS AS DOUBLE PRECISION) AS PriceListDetailAmountMinus,
                CAST(B.NETRATE AS DOUBLE PRECISION) AS PriceListDetailNetRate,
                B.REMARKS as PriceListDetailRemarks,
                CAST(B.DISCOUNTPERCENT AS DOUBLE PRECISION) AS PriceListDetailDiscountPercent,
                CAST(B.DISCOUNTAMOUNT AS DOUBLE PRECISION) AS PriceListDetailDiscountAmount,
                C.PAYMENTTERMID as PaymentTermId,
                py.PAYMENTTERMNAME as PaymentTermName
                from 
                MPRICELIST A,MPRICELISTDETAIL B, 
                MPARTYPRICECATEGORYDETAIL C, 
                MPRICELISTTYPE D,MCHARGE E,MPAYMENTTERM py 
                WHERE 
                A.PRICELISTID = B.PRICELISTID 
                and C.PAYMENTTERMID = py.PAYMENTTERMID 
                and B.PRICELISTTYPEID = D.PRICELISTTYPEID 
                and B.CHARGESID = E.CHARGEID 
            and A.ITEMID = :itemid 
";
                    }

                    // Uses the row's own item and SKU ids, so a SKU stamped from the criteria
                    // above is the one priced.
                    string[] _pricelistparameterList = new string[] { "itemid", "skuid", "storeid" };
                    object[] _pricelistvalueList = new object[] { itemdetailslist[i].ItemId, itemdetailslist[i].SKUId, _storeid };
                    _pricelistquery = iCommonFunctionFrameDAL.ChangedByNamedParam(_pricelistquery, _pricelistparameterList, _pricelistvalueList);
                    // The request criteria are applied first, then the login's user criteria, each
                    // through ApplyPriceListCriteriaSql.
                    _pricelistquery = ApplyPriceListCriteriaSql(_pricelistquery, CriteriaDTO, LoginDTO);
                    _pricelistquery = ApplyPriceListCriteriaSql(_pricelistquery, LoginDTO.UserCriteriaDTO, LoginDTO);
                    if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        // The remaining placeholders are filled by plain text replacement, on
                        // non-Oracle databases only.
                        _pricelistquery = _pricelistquery.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                        _pricelistquery = _pricelistquery.Replace(":fromdate", _periodfromdate.ToString());
                        _pricelistquery = _pricelistquery.Replace(":todate", _periodtodate.ToString());
                    }
                    // The tag picks which column of the party price category detail must match the
                    // list type: 0 the purchase column, 1 the sales column, 2 the transfer column.
                    // Any other value, including -1, adds no such clause.
                    if (_PriceListTypeId != -1)
                    {
                        if (_PriceListTypeId == 0)
                        {
                            _pricelistquery = _pricelistquery + "  and c.PurchasePriceListTypeId=b.PriceListTypeId  \r\n";


                        }
                        if (_PriceListTypeId == 1)
                        {
                            _pricelistquery = _pricelistquery + " and c.SalesPriceListTypeId=b.PriceListTypeId \r\n";


                        }
                        if (_PriceListTypeId == 2)
                        {
                            _pricelistquery = _pricelistquery + " and c.TRANSFERPRICELISTTYPEID=b.PriceListTypeId \r\n";


                        }
                    }
                    // Rows with rate type 2 skip the price category clause. That same rate type is
                    // the case the discount step below handles.
                    if (itemdetailslist[i].ItemPriceCategoryId != -1)
                    {
                        if (itemdetailslist[i].ItemRateType != 2)
                        {

                            _pricelistquery = _pricelistquery + " and C.PRICECATEGORYID=" + itemdetailslist[i].ItemPriceCategoryId.ToString() + "";
                        }
                    }
                    // The copy taken here has every filter except the effective-date window, so it
                    // lists all periods. Only the query below is narrowed to the requested dates,
                    // and only on non-Oracle databases.
                    string _pricelistpicklistquery = _pricelistquery;

                    if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        _pricelistquery = _pricelistquery + "AND A.EffectiveFrom <= '" + _periodfromdate + "'";
                        _pricelistquery = _pricelistquery + "AND A.EffectiveTo >= '" + _periodtodate + "'";
                    }
                    // Raised before either price query runs. An item with rate type 1 needs a
                    // sales or purchase category from the criteria whenever a duty transaction
                    // type was given.
                    if (_SalesPurCategoryId == -1 && itemdetailslist[i].ItemRateType == 1 && _dutytransactiontypeid != -1)
                    {
                        throw new ValidationFaliedException("Price List is not set in Party.");

                    }

                    // The dated list supplies PriceListDetailDTO from its first row. The undated
                    // list is sorted newest effective date first and stored as TempPrices.
                    List<MMD.DTO.PriceList.PriceListDetailDTO> _priceList = igenericframedal.ExceuteSelectQuery<MMD.DTO.PriceList.PriceListDetailDTO>(_pricelistquery, LoginDTO);
                    List<MMD.DTO.PriceList.PriceListDetailDTO> _priceListpicklist = igenericframedal.ExceuteSelectQuery<MMD.DTO.PriceList.PriceListDetailDTO>(_pricelistpicklistquery, LoginDTO);
                    if (_priceListpicklist.Count > 0)
                    {
                        _priceListpicklist = _priceListpicklist.OrderByDescending(o => o.TempEffectiveFrom).ToList();
                        itemdetailslist[i].TempPrices = _priceListpicklist;
                    }
                    if (_priceList.Count != 0)
                    {
                        itemdetailslist[i].PriceListDetailDTO = _priceList[0];

                    }
                }
                // When pricecosting is 1, the newest product cost by FROMDATE, after both criteria
                // sets are applied, becomes the row's purchase cost. SKUs come from the criteria
                // list, or '' when none was given.
                if (_pricecosting == 1)
                {
                    string _productcostquery = " ";
                    _productcostquery = @"Select 
    CAST(TOTALCOST AS DOUBLE PRECISION) as ProductCostTotalCost from MPRODUCTCOST productcost WHERE 1=1
";
                    _productcostquery = _productcostquery + " and productcost.ITEMID=" + itemdetailslist[i].ItemId.ToString() + " and productcost.SKUID in(" + (_skucode != "" ? _skucode : "''") + ")";
                    _productcostquery = ApplyPriceCostingCriteriaSQL(_productcostquery, CriteriaDTO, LoginDTO);
                    _productcostquery = ApplyPriceCostingCriteriaSQL(_productcostquery, LoginDTO.UserCriteriaDTO, LoginDTO);
                    _productcostquery = _productcostquery + " order by productcost.FROMDATE desc \r\n";

                    List<MMD.DTO.ProductCost.ProductCostTotalCostDTO> _productipritemcostlist = igenericframedal.ExceuteSelectQuery<MMD.DTO.ProductCost.ProductCostTotalCostDTO>(_productcostquery, LoginDTO);
                    if (_productipritemcostlist.Count != 0)
                    {
                        itemdetailslist[i].ItemPurchaseCost = _productipritemcostlist[0].ProductCostTotalCost;
                    }

                }


                // This inner pass covers every row of the list on each outer iteration. Each row
                // gets the first bin that ItemStockDAL returns for its item and the requested
                // store.
                if (itemdetailslist.Count != 0)
                {
                    for (int j = 0; j < itemdetailslist.Count; j++)
                    {
                        var itemstockdal = new TalraVia.CustomCode.ItemStock.ItemStockDAL();
                        var _iteemstoreDtolist = new List<TalraVia.DTO.BinMaster.ItemStoreBinDTO>();
                        _iteemstoreDtolist = itemstockdal.GetItemStockForItem(itemdetailslist[j].ItemId, _storeid, LoginDTO);
                        if (_iteemstoreDtolist.Count != 0)
                        {
                            itemdetailslist[j].BinId = _iteemstoreDtolist[0].BinId;
                            itemdetailslist[j].BinNumber = _iteemstoreDtolist[0].BinNumber;
                        }
                    }

                }



                #region DiscountPrice
                // Rate type 2 reads a discount percentage keyed by the sales or purchase category
                // from the criteria, the item's price category and the working OU. Only the first
                // match is used.
                if (itemdetailslist[i].ItemRateType == 2)
                {
                    string _discountpricequery = " ";
                    _discountpricequery = "SELECT DISCOUNTPERCENTAGE as DiscountPriceDiscountPercentage FROM MDISCOUNTPRICE WHERE PARTYPRICECATEGORYID=" + _SalesPurCategoryId.ToString() + " AND PRODUCTPRICECATEGORYID=" + itemdetailslist[i].ItemPriceCategoryId.ToString() + " AND OUID=" + LoginDTO.WorkOUId.ToString() + "";
                    List<MMD.DTO.DiscountPrice.DiscountPriceDTO> _discountpricedto = igenericframedal.ExceuteSelectQuery<MMD.DTO.DiscountPrice.DiscountPriceDTO>(_discountpricequery, LoginDTO);
                    if (_discountpricedto.Count != 0)
                    {
                        // Discount on the price-list rate. For example, rate 200 with 10 percent
                        // gives 20 off, so the rate becomes 180.00, rounded to 2 places. The code
                        // discounts PriceListDetailDTO and TempPrices only when the price-list
                        // step above filled them.
                        if (itemdetailslist[i].PriceListDetailDTO != null)
                        {
                            decimal _discountpricevalue = Convert.ToDecimal(itemdetailslist[i].PriceListDetailDTO.PriceListDetailRate) * (_discountpricedto[0].DiscountPriceDiscountPercentage / 100);
                            decimal _discountrate = Convert.ToDecimal(itemdetailslist[i].PriceListDetailDTO.PriceListDetailRate - Convert.ToDouble(_discountpricevalue));
                            // The rounded, discounted rate is written back over the listed rate,
                            // so callers see only the discounted value.
                            itemdetailslist[i].PriceListDetailDTO.PriceListDetailRate = Math.Round(Convert.ToDouble(_discountrate), 2);
                        }



                        // The loop condition also tolerates a null TempPrices, for rows where the
                        // price-list step did not set it.
                        for (int j = 0; itemdetailslist[i].TempPrices != null && j < itemdetailslist[i].TempPrices.Count; j++)
                        {
                            decimal _discountpricevalue1 = Convert.ToDecimal(itemdetailslist[i].TempPrices[j].PriceListDetailRate) * (_discountpricedto[0].DiscountPriceDiscountPercentage / 100);
                            decimal _discountrate1 = Convert.ToDecimal(itemdetailslist[i].TempPrices[j].PriceListDetailRate - Convert.ToDouble(_discountpricevalue1));
                            itemdetailslist[i].TempPrices[j].PriceListDetailRate = Math.Round(Convert.ToDouble(_discountrate1), 2);
                        }

                    }
                }
                #endregion
                #region ItemOU
                // A rate still at zero means neither an item-party rate nor any step above set
                // ItemRate. The working OU's MITEMOU row then supplies the last purchase rate for
                // tag 0 or the sales rate for tag 1; other tags leave the rate at 0.
                if (itemdetailslist[i].ItemRate == 0)
                {
                    string _itemouquery = " ";
                    _itemouquery = "select CAST(SALESRATE as DOUBLE PRECISION) as ItemOUSalesRate,CAST(LASTPURCHASERATE as DOUBLE PRECISION) as ItemOULastPurchaseRate from MITEMOU where ITEMID=" + itemdetailslist[i].ItemId.ToString() + " and OUID=" + LoginDTO.WorkOUId.ToString() + "";
                    var _itouDTO = igenericframedal.ExceuteSelectQuery<MMD.DTO.ItemOU.ItemOUDTO>(_itemouquery, LoginDTO);
                    if (_itouDTO.Count > 0)
                    {
                        if (_PriceListTypeId == 0)
                        {
                            itemdetailslist[i].ItemRate = _itouDTO[0].ItemOULastPurchaseRate;
                        }
                        if (_PriceListTypeId == 1)
                        {
                            itemdetailslist[i].ItemRate = _itouDTO[0].ItemOUSalesRate;
                        }
                    }
                    else if (_itouDTO.Count == 0)
                    {
                        // A missing MITEMOU row for the item and working OU ends the call with a
                        // validation error, though only for rows that reached this fallback.
                        throw new ValidationFaliedException("Item is not there in ITEMOU");
                    }
                }
                #endregion
                #region ItemStock
                // For these four business class ids, the average cost from the stock position
                // replaces ItemRate, whatever the earlier steps set. The placeholders are filled
                // by plain replacement with the row's item and SKU ids and the requested store.
                if (_bizclassid == -1799999911 || _bizclassid == -1399999821 || _bizclassid == -1399999944 || _bizclassid == -1799999904)
                {
                    string _itemstockquery = @" select     
                  co.AVERAGECOST
                from TSTOCKPOSITION CO 
                WHERE 1=1 
                and co.ouid= :ouid 
                and co.itemid = :itemid 
                and co.skuid = :skuid 
                and co.storeid=:storeid";
                    _itemstockquery = _itemstockquery.Replace(
                    ":ouid", LoginDTO.WorkOUId.ToString());
                    _itemstockquery = _itemstockquery.Replace(
                   ":itemid", itemdetailslist[i].ItemId.ToString());
                    _itemstockquery = _itemstockquery.Replace(
                  ":skuid", itemdetailslist[i].SKUId.ToString());
                    _itemstockquery = _itemstockquery.Replace(
                 ":storeid", _storeid.ToString());
                    var itemStockpicklist = igenericframedal.ExceuteSelectQuery(_itemstockquery, LoginDTO);
                    if (itemStockpicklist.Count > 0)
                    {
                        // The first element of the untyped result list is converted to double and
                        // becomes the rate.
                        itemdetailslist[i].ItemRate = System.Convert.ToDouble(itemStockpicklist[0]);
                    }
                }
                #endregion
            }
            #endregion
            // Commit runs only after every row is filled, and it acts on the lazy-loading instance
            // last assigned to the variable.
            IGenericLazyLoadingFrameDAL.Commit();
            return itemdetailslist;

            #endregion
            }
            catch (System.Exception)
            {
                // Any failure, including the validation errors above, rolls back the lazy-loading
                // layer if it was built. The exception is then rethrown with its original stack
                // trace.
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    IGenericLazyLoadingFrameDAL.Rollback();
                }
                throw;
            }
            finally
            {
                // Clearing the references ends this method's hold on the data layers; nothing is
                // disposed here.
                IGenericLazyLoadingFrameDAL = null;
                iCommonFunctionFrameDAL = null;
                igenericframedal = null;
            }
        }



        #endregion





    }
}
