/*
 * Fills a list of material-management document headers with their detail lines and many attached
 * blocks, then returns that same list. The cleaned DocumentIds drive one large detail query, and
 * its text is adapted to SQL Server or Oracle by replacing placeholders before values are bound or
 * written in. Lines are attached to headers by DocumentId. A header's MMDetailArray and the flat
 * line list hold the same objects, so child lists set later through either one show through both.
 * The later stages run one query per header, or call helper methods keyed by DocumentIds and match
 * rows back by detail id in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.SalesForce;
using TalraVia.DTO.Store;
using TalraVia.DTO.Inspection;
using TalraVia.DTO.Item;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Pack;
using TalraVia.DTO.PackingSlip;
using System.Data;
using TalraVia.DTO.Indent;
using TalraVia.DTO.GateEntry;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System.Text.RegularExpressions;
using TalraVia.DTO.MMReports;
using Omu.ValueInjecter;

namespace TalraVia.CustomCode.MMReports
{
    public partial class MMReportsDAL : IMMReportsDAL
    {
        /// <summary>
        /// Loads every detail line for the documents in DocumentIds, fills each header in
        /// MMDocumentHeadDTO with its lines, and adds the related blocks: allocation history, lots,
        /// packing, voucher, bank, terms, consumption and tax charges. The headers passed in are
        /// modified in place and also returned.
        /// </summary>
        public List<MMDocumentHeadDTO> GetStreamLinedNewMMDocumentDetail(string DocumentIds, List<MMDocumentHeadDTO> MMDocumentHeadDTO, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, ICommonFunctionFrameDAL CommonFunctionFrameDAL)
        {
            // This gets a separate session only on SQL Server (DatabaseType 0). There the temp
            // table #tempcons must stay alive between the statement that fills it and the
            // statement that reads it.
            IGenericLazyLoadingFrameDAL GenericDalsession = null;
            // Query is reused by every statement the method builds itself: the main detail query,
            // the voucher and bill queries, the SQL Server temp-table statements, the consumption
            // queries, the terms query and the charges query. Each use assigns the full text
            // before running it, so nothing from one statement carries into the next.
            String Query = "";
            // This holds the largest non-zero MMDetailPackQuantity found while scanning one
            // header. It is reset for every header.
            double HighestQty = 0;
            // This builds a comma-separated list of the item ids from every loaded line, across
            // all documents, for the item feature lookup. Duplicates are kept.
            string ItemId = "";
            // These hold database-specific SQL fragments that are swapped into the queries below.
            // The names do not describe what they hold.
            string No_of_Month_1_1 = "";
            // No_of_Month_1_2 receives the select-list text that replaces
            // :lastpurchasefieldreplace. That text yields the LastPurchaseDate and LastPurchaseQty
            // columns on every line.
            string No_of_Month_1_2 = "";
            // No_of_Month_2_1 receives the FROM-list text that replaces :packremarks in the second
            // pack query. It is assigned again for each header, with the same text each time for a
            // given database type.
            string No_of_Month_2_1 = "";
            // No_of_Month_2_2 receives select-list text for the pack remark columns. It is
            // assigned together with No_of_Month_2_1 for each header.
            string No_of_Month_2_2 = "";

            // The session's working OU id is read once here. Its string copy below is the value
            // that both branches of the main query pass to the named-parameter substitution. The
            // stock-ledger queries later read LoginDTO.WorkOUId directly as an int.
            int temploginClientId = LoginDTO.WorkOUId;
            string stemploginClientId = temploginClientId.ToString();
            // The module id starts as "-1". That means "no module" when the criteria are null or
            // carry no ModuleId field.
            string method = "-1";
            // A null CriteriaDTO skips the scan and keeps the module id at -1. A non-null one must
            // carry non-null SectionCriteriaList and AttributesCriteriaList collections and
            // non-null FieldName values, because they are indexed and lower-cased without checks.
            // This scan sits before the try block, so a failure here does not go through its
            // catch.
            if (CriteriaDTO != null)
            {
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                {

                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                    {
                        // The field name is compared without regard to case. If several attributes
                        // match, the last one wins.
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == ("ModuleId").ToLower())
                        {
                            // Convert.ToString turns a null FieldValue into an empty string, which
                            // fails the int parse below and falls back to -1. A numeric FieldValue
                            // such as 42 becomes "42" and passes through as text.
                            method = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                        }
                    }
                }
            }
            // ModuleIdValue only receives the parse output. The code keeps using the string in
            // method, so whatever text parsed successfully is what later fills :moduleid.
            int ModuleIdValue;
            // Any value that does not parse as an int falls back to "-1". The value is later
            // spliced into the query as :moduleid, so only digits and a sign may get through.
            if (!int.TryParse(method, out ModuleIdValue))
            {
                // An unparseable value such as "12a" becomes "-1" here. In the item-party join of
                // the main query, -1 is not one of the three listed module ids, so it selects
                // item-party type 3.
                method = "-1";
            }

            // Everything from the id cleanup to the return runs inside this try, and an exception
            // from any query or helper ends the method. The headers are changed in place rather
            // than through a copy, so by then they may already hold part of the new data.
            try
            {
                // Everything except digits, commas and minus signs is stripped from the id list.
                // This keeps the list usable as a literal IN list when the query text is built.
                // For example, "12, 15;x" becomes "12,15".
                if (DocumentIds != null)
                {
                    // The cleaned text is what every later stage receives: both forms of the main
                    // query, the reason query and all the helper calls. The strip keeps
                    // separators, so an input such as "5,,7," still holds its empty entries
                    // afterwards.
                    DocumentIds = Regex.Replace(DocumentIds, @"[^0-9,\-]", "");
                }
                // The WHERE clause keeps every line of a document whose business type has
                // KITEXPANSIONTYPE 0 or 1. When it is 2, only lines with KITID -1 are kept, and
                // any other value drops the document's lines. BinNumber is taken from the stock
                // row itself when its binid is -1 and from MBIN otherwise. ItemAliasName and
                // ItemAliasDescription fall back to the item's own name and description when
                // ITEMALIASID is -1.
                List<MMDocumentDetailDTO> MMDocumentDetailDTOs = new List<MMDocumentDetailDTO>();

                // This is the main detail query, with one row per document line. The dozens of
                // comma-listed tables are inner joins, so a line that has no matching master row
                // (item, SKU, UOM, pack, voucher, store and so on) is dropped from the report
                // entirely. Rows are kept only where the master uses placeholder ids such as -1
                // that still resolve to a row.
                Query = @"Select  
               mmdetail.DOCUMENTDETAILID as MMDetailId,
               mmdetail.DOCUMENTID as DocumentId,
               mmhead.PARTYID AS DocumentPartyId,
               party.PARTYNAME AS DocumentPartyName,
               mmhead.PARTYBRANCHID AS DocumentPartyBranchId,
               partybrach.PARTYBRANCHNAME AS DocumentPartyBranchName,
               mmhead.MerchandiserId AS DocumentMerchandiserId,

               muser.USERNAME AS DocumentMerchandiserName,
               mmhead.DUTYPAIDBILLNUMBER AS DocumentDutyPaidBillNumber,
               mmhead.DutyPaidBillDate AS DocumentDutyPaidBillDate,
               mmhead.BILLTOADDRESSID AS DocumentBillToAddressId,
               mmhead.SHIPTOADDRESSID AS DocumentShipToAddressId,
               mmhead.DOCUMENTNUMBER AS DocumentNumber,
               mmdetail.SLNO as MMDetailSlNo,
               mmdetail.ITEMID as ItemId,
               item.ITEMCODE as ItemCode,
               item.ITEMNAME AS ItemName,
      
               item.ITEMSHORTNAME as ItemShortName,
               item.DRAWINGNUMBER as DrawingNumber,
               item.ITEMDESCRIPTION as ItemDescription,
               item.RevisionNumber as ItemRevisionNumber,
               item.DRAWINGREVISIONNUMBER as DrawingRevisionNumber,
               item.DUTYTARIFFID as ItemDutyTariffId,

               dutytariff.DUTYTARIFFCODE as ItemDutyTariffCode,
               dutytariff.DUTYTARIFFNAME as ItemDutyTariffName,
               dutytariff.REMARKS as ItemDutyTariffRemarks,
               dutytariff.DUTYDRAWBACKID as ItemDutyDrawBackId,
               dutydrawbackgcm.GCMCODE as ItemDutyDrawBackCode,
               dutydrawbackgcm.GCMNAME as ItemDutyDrawBackName,

               dutydrawbackgcm.GCMTYPEID as ItemDutyDrawBackTypeId,
               item.ConversionFactor as ConversionFactor,
               item.ITEMGROUPID as ItemGroupId,
               itemgroup.ITEMGROUPCODE as ItemGroupCode,
               itemgroup.ITEMGROUPNAME as ItemGroupName,
               item.CATEGORYID as ItemCategoryId,
               itemcategory.ITEMCATEGORYCODE as ItemCategoryCode,
               itemcategory.ITEMCATEGORYNAME as ItemCategoryName,
               item.SUBCATEGORYID as ItemSubCategoryId,
               itemsubcategory.ITEMSUBCATEGORYCODE as ItemSubCategoryCode,
               itemsubcategory.ITEMSUBCATEGORYNAME as ItemSubCategoryName,
               item.itemrevisedfrom as ItemRevisedFrom,
               item.itemrevisedto as ItemRevisedTo,
               CAST(item.processingleadtime as DOUBLE PRECISION) as ProcessingLeadTime,
               CAST(item.mrprate as DOUBLE PRECISION) as ItemMrpRate,
               CAST(item.WEIGHT as DOUBLE PRECISION) AS ItemWeight,
               item.itembrandid as ItemBrandId,
               itembrand.ITEMBRANDCODE as ItemBrandCode,
               itembrand.ITEMBRANDNAME as ItemBrandName,

               item.MODELID as ItemModelId,
               itemmodel.MODELCODE as ItemModelCode,
               itemmodel.MODELNAME as ItemModelName,
               itemmodel.SHORTNAME as ItemModelShortName,
               itemmodel.DEFAULTCMSID as ItemModelDefaultCMSId,
               sku.BRANDID as SKUItemBrandId,
               skubrand.ITEMBRANDCODE as SKUItemBrandCode,
               skubrand.ITEMBRANDNAME as SKUItemBrandName,
               item.CatalogueNumber as CatalogueNumber,
               item.thumbnail as ThumbNail,

           
               item.TolleranceType AS ItemTolleranceType,
               CAST(item.TOLLERANCEVALUE AS DOUBLE PRECISION) AS ItemTolleranceValue,
               item.MaterialAccountId AS ItemMaterialAccountId,
               materialaccount.MaterialAccountName AS ItemMaterialAccountName,
               item.MaterialGroupId AS ItemMaterialGroupId,
               materialgroup.MaterialGroupCode AS ItemMaterialGroupCode,
               materialgroup.MaterialGroupName AS ItemMaterialGroupName,
               item.ProcessGroupId AS ItemProcessGroupId,
               ProcessGroup.ProcessGroupCode AS ItemProcessGroupCode,
               ProcessGroup.ProcessGroupName AS ItemProcessGroupName,
               item.IsFreeApplicable AS ItemIsFreeApplicable,
               item.IsBatchStock AS ItemIsBatchStock,
               item.IsUniqueBatch as ItemIsUniqueBatch,
               item.IsPackingsDetailsRequired AS ItemIsPackingsDetailsRequired,
               item.UOMSetId AS ItemUOMSetId,
               item.LeadTime AS ItemLeadTime,
               item.DefaultCmsId AS ItemDefaultCmsId,
               item.IsStockPosting AS ItemIsStockPosting,
               CAST(item.LastPurchaseRate AS DOUBLE PRECISION) AS ItemLastPurchaseRate,
               item.ItemTypeId as ItemTypeId,
               itemtype.GCMCODE as ItemTypeCode,
               itemtype.GCMNAME as ItemTypeName,
               itemtype.Remarks as ItemTypeRemarks,
               item.QualityPlanReferenceNo as QualityPlanReferenceNo,

               item.purchaseuomid as PurchaseUOMId,
               puom.uomcode as PurchaseUOMCode,
               puom.uomname as PurchaseUOMName,


               item.stockuomid as StockUOMId,
               suom.uomcode as StockUOMCode,
               suom.uomname as StockUOMName,

               item.Breath as ItemBreath,
               item.SizeSetId as ItemSizeSetId,
               itsize.SIZESETCODE as ItemSizeSetCode,
               itsize.SIZESETNAME as ItemSizeSetName,


          
               item.GSTTYPE as ItemGSTType,
               item.ITCTYPE as ItemITCType,
               item.GSTTARIFFID as ItemGSTTariffId,
               GSTTariff.DUTYTARIFFCODE as ItemGSTTariffCode,
               GSTTariff.DUTYTARIFFNAME as ItemGSTTariffName,
               GSTTariff.REMARKS as ItemGSTTariffRemarks,
               GSTTariff.DUTYDRAWBACKID as ItemGSTDutyDrawbackId,
               GSTTariffDutyDrawback.GCMCode as ItemGSTDutyDrawbackCode,
               GSTTariffDutyDrawback.GCMName as ItemGSTDutyDrawbackName,
               GSTTariffDutyDrawback.GCMTypeId as ItemGSTDutyDrawbackTypeId,
               GSTTariff.TARIFFTYPE as ItemGSTTariffType,
               item.GSTTABLEID as ItemGSTTableId,
               GSTTable.DUTYTABLECODE as ItemGSTTableCode,
               GSTTable.DUTYTABLENAME as ItemGSTTableName,
        




               mmdetail.SKUID as SKUId,
               sku.SKUNAME AS SKUName,
               sku.SKUCODE AS SKUCode,
               sku.COUNTID AS SKUCountId,
               mcount.COUNTCODE as SKUCountCode,
               mcount.COUNTNAME AS SKUCountName,
               sku.COLORID AS SKUColorId,
               skucolor.COLORCODE as SKUColorCode,
               skucolor.COLORNAME as SKUColorName,

               sku.PROCESSID as SKUProcessId,
               skuprocess.PROCESSCODE as SKUProcessCode,
               skuprocess.PROCESSNAME as SKUProcessName,
               skuprocess.REMARKS as SKUProcessRemarks,
               sku.BRANDID as SKUItemBrandId,
               skubrand.ITEMBRANDCODE as SKUItemBrandCode,
               skubrand.ITEMBRANDNAME as SKUItemBrandName,


               sku.PRICEPOINT as SKUPricePoint,
               sku.Grade as SKUGrade,
               sku.Season as SKUSeason,
               ss.MaxSeason as MaxSeason,
                ss.MergeRate as MergeRate,
                ss.MergeValue as MergeValue,
               sku.Specs as SKUSpecs,
               CAST(sku.Reed AS DOUBLE PRECISION) as SKUReed,
               CAST(sku.Pick AS DOUBLE PRECISION) as SKUPick,
               CAST(sku.Ends AS DOUBLE PRECISION) as SKUEnds,
               CAST(sku.Width AS DOUBLE PRECISION) as SKUWidth,
               CAST(sku.Height AS DOUBLE PRECISION) as SKUHeight,
               CAST(sku.SKULENGTH AS DOUBLE PRECISION) as SKULength,
               CAST(sku.SKUWEIGHT AS DOUBLE PRECISION) as SKUWeight,
               CAST(sku.Thickness AS DOUBLE PRECISION) as SKUThickness,

               mmdetail.PRODUCTDESCRIPTION as MMDetailProductDescription,
               CAST(mmdetail.TRANSACTIONQUANTITY AS DOUBLE PRECISION) AS MMDetailTransactionQuantity,
               mmdetail.TRANSACTIONUOMID as TransactionUOMId,
               uom.UOMCODE AS TransactionUOMCode,
               uom.UOMNAME AS TransactionUOMName,
               uom.NOOFDECIMALS AS TransactionUOMNoOfDecimals,
               mmdetail.ItemExcessType AS MMDetailItemExcessType,
               CAST(mmdetail.ITEMEXCESSPERCENTAGE AS DOUBLE PRECISION) as MMDetailItemExcessPercentage,
               CAST(mmdetail.TRANSACTIONACTUALQUANTITY AS DOUBLE PRECISION)as MMDetailTransactionActualQuantity,
               mmdetail.QUANTITYCONVERSIONTYPE as MMDetailQuantityConversionType,
               CAST(mmdetail.QUANTITYCONVERSION AS DOUBLE PRECISION) as MMDetailQuantityConversion,
               CAST(mmdetail.ACTUALQUANTITY AS DOUBLE PRECISION) as MMDetailActualQuantity,
               mmdetail.STOCKPOSTTYPE as MMDetailStockPostType,

               CAST(mmdetail.PACKQUANTITY AS DOUBLE PRECISION) as MMDetailPackQuantity,
               mmdetail.PACKID as PackId,
               pack.PACKCODE AS PackCode,
               pack.PACKNAME AS PackName,
               CAST(pack.CONVERSIONFACTOR AS DOUBLE PRECISION) AS PackConversionFactor,
               pack.CONVERSIONTYPE AS PackConversionType,
               CAST(mmdetail.TRANSACTIONRATE AS DOUBLE PRECISION) as MMDetailTransactionRate,
               mmdetail.TRANSACTIONRATEUOMID as TransactionRateUOMId,
               TransRateUOM.UOMCODE AS TransactionRateUOMCode,
               TransRateUOM.UOMNAME AS TransactionRateUOMName,
               TransRateUOM.NOOFDECIMALS AS TransactionRateUOMNoOfDecimals,
               mmdetail.RATECONVERSIONTYPE as MMDetailRateConversionType,
               CAST(mmdetail.RATECONVERSION AS DOUBLE PRECISION)as MMDetailRateConversion,
               CAST(mmdetail.RATEFC AS DOUBLE PRECISION) as MMDetailRateFC,
               mmdetail.TRANSACTIONCURRENCYID as TransactionCurrencyId,
               currency.CURRENCYCODE AS TransactionCurrencyCode,
               currency.CURRENCYNAME AS TransactionCurrencyName,
               currency.CURRENCYSYMBOL AS TransactionCurrencySymbol,
               currency.CURRENCYFULL as TransactionCurrencyFull,
               currency.CURRENCYDECIMAL AS TransactionCurrencyCurrencyDecimal,
               CAST(mmdetail.TRANSACTIONCURRENCYCONVERSION AS DOUBLE PRECISION) as MMDetailTransactionCurrencyConversion,
               CAST(mmdetail.RATE AS DOUBLE PRECISION) as MMDetailRate,
               CAST(mmdetail.DISCOUNTPERCENTAGE AS DOUBLE PRECISION)as MMDetailDiscountPercentage,
               CAST(mmdetail.DISCOUNTAMOUNT AS DOUBLE PRECISION) as MMDetailDiscountAmount,
               CAST(mmdetail.ITEMBASICCOST AS DOUBLE PRECISION) as MMDetailItemBasicCost,
               CAST(mmdetail.ITEMMINUS AS DOUBLE PRECISION) as MMDetailItemMinus,
               CAST(mmdetail.ITEMPLUS AS DOUBLE PRECISION) as MMDetailItemPlus,
               CAST(mmdetail.ITEMOTHERMINUS AS DOUBLE PRECISION) as MMDetailItemMotherMinus,
               CAST(mmdetail.ITEMOTHERPLUS AS DOUBLE PRECISION)as MMDetailItemMotherPlus,
               CAST(mmdetail.ITEMNETVALUE AS DOUBLE PRECISION)as MMDetailItemNetValue,
               CAST(mmdetail.ITEMREALISATIONVALUE AS DOUBLE PRECISION) as MMDetailItemRealisationValue,
               CAST(mmdetail.ITEMNETCOST AS DOUBLE PRECISION) as MMDetailItemNetCost,
               CAST(mmdetail.ITEMPOSTEDCOST AS DOUBLE PRECISION)as MMDetailItemPostedCost,
               mmdetail.REMARKS as MMDetailRemarks,
               mmdetail.ACCOUNTID as AccountId,
               account.ACCOUNTCODE AS AccountCode,
               account.ACCOUNTNAME AS AccountName,
               account.ACCOUNTGROUPID AS AccountAccountGroupId,
               account.BILLALLOCATIONTYPE AS AccountBillAllocationType,
               account.ISTDSAPPLICABLE AS AccountIsTDSApplicable,
               mmdetail.KITTYPE AS MMDetailKitType,
               mmdetail.KitId AS MMDetailKitId,
               mmdetail.IsGeneratedLine AS MMDetailIsGeneratedLine,
               CAST(mmdetail.ItemGrossWeight AS DOUBLE PRECISION) as MMDetailItemGrossWeight,
               CAST(mmdetail.ITEMBASICVALUE AS DOUBLE PRECISION) as MMDetailItemBasicValue,
               mmdetail.LOADINGSLIPID as MMDetailLoadingSlipId,
               mmdetail.GRACEDAYS as MMDetailGraceDays,
               mmdetail.REQUIREDDELIVERYDATE as MMDetailRequiredDeliveryDate,
               mmdetail.PLANDELIVERYDATE as MMDetailPlanDeliveryDate,
               mmdetail.ROUTINGID as MMDetailRoutingId,
               mmdetail.DETAILCHARGESID as MMDetailDetailChargesId,
               CAST(mmdetail.GOODQUANTITY AS DOUBLE PRECISION) as MMDetailGoodQuantity,
               CAST(mmdetail.REJECTEDQUANTITY AS DOUBLE PRECISION) as MMDetailRejectedQuantity,
               CAST(mmdetail.REWORKQUANTITY AS DOUBLE PRECISION) as MMDetailReworkQuantity,
               CAST(mmdetail.OTHERQUANTITY AS DOUBLE PRECISION) as MMDetailOtherQuantity,

         
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentNumber,'') else isnull(PREDET.PreDocumentNumber,'') end end end as PreDocumentNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentId,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentId,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentId,-1) else isnull(PREDET.PreDocumentId,-1)  end end end as PreDocumentId,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentDate,getdate()) else isnull(PREDET.PreDocumentDate,getdate()) end end end as PreDocumentDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentReferenceNumber,'') else isnull(PREDET.PreDocumentReferenceNumber,'') end end end as PreDocumentReferenceNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentReferenceDate,getdate()) else isnull(PREDET.PreDocumentReferenceDate,getdate()) end end end as PreDocumentReferenceDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentPartyReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentPartyReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentPartyReferenceNumber,'') else isnull(PREDET.PreDocumentPartyReferenceNumber,'') end end end as PreDocumentPartyReferenceNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentPartyReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentPartyReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentPartyReferenceDate,getdate()) else isnull(PREDET.PreDocumentPartyReferenceDate,getdate()) end end end as PreDocumentPartyReferenceDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentDetailId,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentDetailId,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentDetailId,-1) else isnull(PREDET.PreDocumentDetailId,-1)  end end end as PreDocumentDetailId,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentModifiedBy,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentModifiedBy,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentModifiedBy,-1) else isnull(PREDET.PreDocumentModifiedBy,-1)  end end end as PreDocumentModifiedBy,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentModifiedOn,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentModifiedOn,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentModifiedOn,getdate()) else isnull(PREDET.PreDocumentModifiedOn,getdate())  end end end as PreDocumentModifiedOn,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.AllocationQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.AllocationQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.AllocationQuantity,-1) else isnull(PREDET.PreAllocationQuantity,-1)  end end end) AS DOUBLE PRECISION) as PreAllocationQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.TransactionQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.TransactionQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.TransactionQuantity,-1) else isnull(PREDET.PreTransactionQuantity,-1)  end end end) AS DOUBLE PRECISION) as PreTransactionQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.TransactionActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.TransactionActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.TransactionActualQuantity,-1) else isnull(PREDET.PreTransactionActualQuantity,-1)  end end end) AS DOUBLE PRECISION) as PreTransactionActualQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.ActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.ActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.ActualQuantity,-1) else isnull(PREDET.PreActualQuantity,-1)  end end end) AS DOUBLE PRECISION) as PreActualQuantity,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentDetailSlNo,0) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentDetailSlNo,0) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentDetailSlNo,0) else isnull(PREDET.PreDocumentDetailSlNo,0)  end end end as PreDocumentDetailSlNo,


               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.DocumentNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.DocumentNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.DocumentNumber,'') else isnull(PREDET.PrePreDocumentNumber,'') end end end as PrePreDocumentNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.DocumentId,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.DocumentId,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.DocumentId,-1) else isnull(PREDET.PrePreDocumentId,-1)  end end end as PrePreDocumentId,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.DocumentDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.DocumentDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.DocumentDate,getdate()) else isnull(PREDET.PrePreDocumentDate,getdate()) end end end as PrePreDocumentDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.DocumentReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.DocumentReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.DocumentReferenceNumber,'') else isnull(PREDET.PrePreDocumentReferenceNumber,'') end end end as PrePreDocumentReferenceNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.DocumentReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.DocumentReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.DocumentReferenceDate,getdate()) else isnull(PREDET.PrePreDocumentReferenceDate,getdate()) end end end as PrePreDocumentReferenceDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.DocumentPartyReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.DocumentPartyReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.DocumentPartyReferenceNumber,'') else isnull(PREDET.PrePreDocumentPartyReferenceNumber,'') end end end as PrePreDocumentPartyReferenceNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.DocumentPartyReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.DocumentPartyReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.DocumentPartyReferenceDate,getdate()) else isnull(PREDET.PrePreDocumentPartyReferenceDate,getdate()) end end end as PrePreDocumentPartyReferenceDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.DocumentDetailId,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.DocumentDetailId,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.DocumentDetailId,-1) else isnull(PREDET.PrePreDocumentDetailId,-1)  end end end as PrePreDocumentDetailId,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.DocumentModifiedBy,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.DocumentModifiedBy,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.DocumentModifiedBy,-1) else isnull(PREDET.PrePreDocumentModifiedBy,-1)  end end end as PrePreDocumentModifiedBy,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.DocumentModifiedOn,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.DocumentModifiedOn,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.DocumentModifiedOn,getdate()) else isnull(PREDET.PrePreDocumentModifiedOn,getdate())  end end end as PrePreDocumentModifiedOn,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.AllocationQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.AllocationQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.AllocationQuantity,-1) else isnull(PREDET.PrePreAllocationQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePreAllocationQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.TransactionQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.TransactionQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.TransactionQuantity,-1) else isnull(PREDET.PrePreTransactionQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePreTransactionQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.TransactionActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.TransactionActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.TransactionActualQuantity,-1) else isnull(PREDET.PrePreTransactionActualQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePreTransactionActualQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.ActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.ActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.ActualQuantity,-1) else isnull(PREDET.PrePreActualQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePreActualQuantity,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.DocumentDetailSlNo,0) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.DocumentDetailSlNo,0) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.DocumentDetailSlNo,0) else isnull(PREDET.PrePreDocumentDetailSlNo,0)  end end end as PrePreDocumentDetailSlNo,

               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.DocumentNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.DocumentNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.DocumentNumber,'') else isnull(PREDET.PrePrePreDocumentNumber,'') end end end as PrePrePreDocumentNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.DocumentId,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.DocumentId,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.DocumentId,-1) else isnull(PREDET.PrePrePreDocumentId,-1)  end end end as PrePrePreDocumentId,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.DocumentDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.DocumentDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.DocumentDate,getdate()) else isnull(PREDET.PrePrePreDocumentDate,getdate()) end end end as PrePrePreDocumentDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.DocumentReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.DocumentReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.DocumentReferenceNumber,'') else isnull(PREDET.PrePrePreDocumentReferenceNumber,'') end end end as PrePrePreDocumentReferenceNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.DocumentReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.DocumentReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.DocumentReferenceDate,getdate()) else isnull(PREDET.PrePrePreDocumentReferenceDate,getdate()) end end end as PrePrePreDocumentReferenceDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.DocumentPartyReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.DocumentPartyReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.DocumentPartyReferenceNumber,'') else isnull(PREDET.PrePrePreDocumentPartyReferenceNumber,'') end end end as PrePrePreDocumentPartyReferenceNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.DocumentPartyReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.DocumentPartyReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.DocumentPartyReferenceDate,getdate()) else isnull(PREDET.PrePrePreDocumentPartyReferenceDate,getdate()) end end end as PrePrePreDocumentPartyReferenceDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.DocumentDetailId,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.DocumentDetailId,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.DocumentDetailId,-1) else isnull(PREDET.PrePrePreDocumentDetailId,-1)  end end end as PrePrePreDocumentDetailId,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.DocumentModifiedBy,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.DocumentModifiedBy,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.DocumentModifiedBy,-1) else isnull(PREDET.PrePrePreDocumentModifiedBy,-1)  end end end as PrePrePreDocumentModifiedBy,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.DocumentModifiedOn,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.DocumentModifiedOn,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.DocumentModifiedOn,getdate()) else isnull(PREDET.PrePrePreDocumentModifiedOn,getdate())  end end end as PrePrePreDocumentModifiedOn,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.AllocationQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.AllocationQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.AllocationQuantity,-1) else isnull(PREDET.PrePrePreAllocationQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePrePreAllocationQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.TransactionQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.TransactionQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.TransactionQuantity,-1) else isnull(PREDET.PrePrePreTransactionQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePrePreTransactionQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.TransactionActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.TransactionActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.TransactionActualQuantity,-1) else isnull(PREDET.PrePrePreTransactionActualQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePrePreTransactionActualQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.ActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.ActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.ActualQuantity,-1) else isnull(PREDET.PrePrePreActualQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePrePreActualQuantity,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.DocumentDetailSlNo,0) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.DocumentDetailSlNo,0) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.DocumentDetailSlNo,0) else isnull(PREDET.PrePrePreDocumentDetailSlNo,0)  end end end as PrePrePreDocumentDetailSlNo,

        
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.DocumentNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.DocumentNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.DocumentNumber,'') else isnull(PREDET.PrePrePrePreDocumentNumber,'') end end end as PrePrePrePreDocumentNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.DocumentId,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.DocumentId,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.DocumentId,-1) else isnull(PREDET.PrePrePrePreDocumentId,-1)  end end end as PrePrePrePreDocumentId,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.DocumentDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.DocumentDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.DocumentDate,getdate()) else isnull(PREDET.PrePrePrePreDocumentDate,getdate()) end end end as PrePrePrePreDocumentDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.DocumentReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.DocumentReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.DocumentReferenceNumber,'') else isnull(PREDET.PrePrePrePreDocumentReferenceNumber,'') end end end as PrePrePrePreDocumentReferenceNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.DocumentReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.DocumentReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.DocumentReferenceDate,getdate()) else isnull(PREDET.PrePrePrePreDocumentReferenceDate,getdate()) end end end as PrePrePrePreDocumentReferenceDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.DocumentPartyReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.DocumentPartyReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.DocumentPartyReferenceNumber,'') else isnull(PREDET.PrePrePrePreDocumentPartyReferenceNumber,'') end end end as PrePrePrePreDocumentPartyReferenceNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.DocumentPartyReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.DocumentPartyReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.DocumentPartyReferenceDate,getdate()) else isnull(PREDET.PrePrePrePreDocumentPartyReferenceDate,getdate()) end end end as PrePrePrePreDocumentPartyReferenceDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.DocumentDetailId,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.DocumentDetailId,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.DocumentDetailId,-1) else isnull(PREDET.PrePrePrePreDocumentDetailId,-1)  end end end as PrePrePrePreDocumentDetailId,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.DocumentModifiedBy,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.DocumentModifiedBy,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.DocumentModifiedBy,-1) else isnull(PREDET.PrePrePrePreDocumentModifiedBy,-1)  end end end as PrePrePrePreDocumentModifiedBy,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.DocumentModifiedOn,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.DocumentModifiedOn,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.DocumentModifiedOn,getdate()) else isnull(PREDET.PrePrePrePreDocumentModifiedOn,getdate())  end end end as PrePrePrePreDocumentModifiedOn,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.AllocationQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.AllocationQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.AllocationQuantity,-1) else isnull(PREDET.PrePrePrePreAllocationQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePrePrePreAllocationQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.TransactionQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.TransactionQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.TransactionQuantity,-1) else isnull(PREDET.PrePrePrePreTransactionQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePrePrePreTransactionQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.TransactionActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.TransactionActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.TransactionActualQuantity,-1) else isnull(PREDET.PrePrePrePreTransactionActualQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePrePrePreTransactionActualQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.ActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.ActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.ActualQuantity,-1) else isnull(PREDET.PrePrePrePreActualQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePrePrePreActualQuantity,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.DocumentDetailSlNo,0) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.DocumentDetailSlNo,0) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.DocumentDetailSlNo,0) else isnull(PREDET.PrePrePrePreDocumentDetailSlNo,0)  end end end as PrePrePrePreDocumentDetailSlNo,


               mmdetail.VARIANCETYPE as MMDetailVarianceType,
               mmdetail.LOADFROMALLOCATIONID as LoadFromAllocationId,
               CAST(mmdetail.DUTYAMOUNT AS  DOUBLE PRECISION) as MMDetailDutyAmount,
               CAST(mmdetail.BALANCEQUANTITY AS  DOUBLE PRECISION) as MMDetailBalanceQuantity,
               CAST(mmdetail.BALANCEDUTY AS  DOUBLE PRECISION) as MMDetailBalanceDuty,
               mmdetail.ALLOTEDDOCUMENTDETAILID as AllotedDocumentDetailId,
               CAST(mmdetail.ITEMGROSSVALUE AS  DOUBLE PRECISION) as MMDetailItemGrossValue,
               CAST(mmdetail.ITEMGROSSVALUEFC AS  DOUBLE PRECISION) AS MMDetailItemGrossValueFC,
               CAST(mmdetail.ITEMBASICVALUEFC AS  DOUBLE PRECISION) as MMDetailItemBasicValueFC,
               CAST(mmdetail.ITEMAMOUNTPLUSFC AS  DOUBLE PRECISION) as MMDetailItemAmountPlusFC,
               CAST(mmdetail.ITEMAMOUNTMINUSFC AS  DOUBLE PRECISION) as MMDetailItemAmountMinusFC,
               CAST(mmdetail.ITEMOTHERAMOUNTPLUSFC AS  DOUBLE PRECISION) as MMDetailItemOtherAmountPlusFC,
               CAST(mmdetail.ITEMOTHERAMOUNTMINUSFC AS  DOUBLE PRECISION) as MMDetailItemOtherAmountMinusFC,
               CAST(mmdetail.ITEMCOSTVALUE AS  DOUBLE PRECISION) as MMDetailItemCostValue,
               CAST(mmdetail.ITEMNETWEIGHT AS  DOUBLE PRECISION)as MMDetailItemNetWeight,
               CAST(mmdetail.ITEMTAREWEIGHT AS  DOUBLE PRECISION)as MMDetailItemTareWeight,
               CAST(mmdetail.ITEMCOSTVALUEFC AS  DOUBLE PRECISION) as MMDetailItemCostValueFC,
               CAST(mmdetail.ITEMREALISATIONVALUEFC AS  DOUBLE PRECISION) as MMDetailItemRealisationValueFC,
               CAST(mmdetail.ITEMNETVALUEFC AS  DOUBLE PRECISION) as MMDetailItemNetValueFC,
               mmdetail.QUALITYRECORDTYPE as MMDetailQualityRecordType,
               mmdetail.NUMBEROFSAMPLES as MMDetailNumberOfSamples,
               mmdetail.QUALITYSTATUS as MMDetailQualityStatus,
               CAST(mmdetail.QUALITYDEBITRATE AS  DOUBLE PRECISION) as MMDetailQualityDebitRate,
               CAST(mmdetail.QUALITYCREDITRATE AS  DOUBLE PRECISION) as MMDetailQualityCreditRate,
               mmdetail.QUALITYREMARKS as MMDetailQualityRemarks,

       
               mmdetail.DRCRSTATUS as MMDetailDrCrStatus,
               mmdetail.DRCRNOTEID as DrCrNoteId,
               voucher.VOUCHERNUMBER AS DrCrNoteNumber,

               voucher.OUID as DrCrOUId,
               drcrou.ORGANIZATIONUNITCODE as DrCrOUCode,
               drcrou.ORGANIZATIONUNITNAME as DrCrOUName,
               drcrou.ORGANIZATIONUNITSHORTNAME as DrCrOUShortName,
               drcrou.OVERLOCKDATE as DrCrOUOverLockDate,
               drcrou.companyid as DrCrOUCompanyId,
               drcroucompany.COMPANYCODE as DrCrOUCompanyCode,
               drcroucompany.COMPANYNAME as DrCrOUCompanyName,
               drcroucompany.COMPANYSHORTNAME as DrCrOUCompanyShortName,

               drcrou.BRANCHID as DrCrOUBranchId,
               drcroubranch.BRANCHCODE as DrCrOUBranchCode,
               drcroubranch.BRANCHNAME as DrCrOUBranchName,
               drcroubranch.BRANCHSHORTNAME as DrCrOUBranchShortName,

               drcrou.DivisionId as DrCrOUDivisionId,
               drcroudivision.DIVISIONCODE as DrCrOUDivisionCode,
               drcroudivision.DIVISIONNAME as DrCrOUDivisionName,
               drcroudivision.DIVISIONSHORTNAME as DrCrOUDivisionShortName,

               drcrou.currencyid as DrCrOUCurrencyId,
               drcroucurrency.currencycode as DrCrOUCurrencyCode,
               drcroucurrency.CURRENCYNAME as DrCrOUCurrencyName,
               drcroucurrency.CURRENCYSYMBOL as DrCrOUCurrencySymbol,
               drcroucurrency.CURRENCYFULL as DrCrOUCurrencyFull,
               drcroucurrency.CURRENCYDECIMAL as DrCrOUCurrencyDecimal,


               voucher.PERIODID as DrCrPeriodId,
               voucherperiod.PERIODCODE as DrCrPeriodCode,
               voucherperiod.PERIODNAME as DrCrPeriodName,
               voucherperiod.FROMDATE as DrCrPeriodFrom,
               voucherperiod.TODATE as DrCrPeriodTo,


               voucher.BIZTRANSACTIONTYPEID as DrCrBiztransactionTypeId,
               voucherbiztransactiontype.BIZTRANSACTIONTYPECODE as DrCrBiztransactionTypeCode,
               voucherbiztransactiontype.BIZTRANSACTIONTYPENAME as DrCrBiztransactionTypeName,
               voucherbiztransactiontype.BIZTRANSACTIONCLASSID as DrCrBiztransactionTypeClassId,
               biztransactiontypeclass.biztransactionclasscode as DrCrBiztransactionTypeClassCode,
               biztransactiontypeclass.biztransactionclassname as DrCrBiztransactionTypeClassName,
               voucherbiztransactiontype.BIZTRANSACTIONSUBCLASSID as DrCrBiztransactionTypeSubClassId,
               biztransactiontypesubclass.BIZTRANSACTIONSUBCLASSCODE as DrCrBiztransactionTypeSubClassCode,
               biztransactiontypesubclass.BIZTRANSACTIONSUBCLASSNAME as DrCrBiztransactionTypeSubClassName,
               voucherbiztransactiontype.BIZTRANSACTIONID as DrCrBiztransactionTypeBiztransactionId,
               biztransactiontypebiztransaction.BIZTRANSACTIONCODE as DrCrBiztransactionTypeBiztransactionCode,
               biztransactiontypebiztransaction.BIZTRANSACTIONNAME as DrCrBiztransactionTypeBiztransactionName,
               voucherbiztransactiontype.ISDELIVERYTRACKING as DrCrBiztransactionTypeIsDeliveryTracking,
               voucherbiztransactiontype.STOREID as DrCrBiztransactionTypeStoreId,
               voucher.VoucherDate as DrCrDate,
               CAST(voucher.voucheramount AS  DOUBLE PRECISION) as DrCrAmount,
               CAST(voucher.voucherfcamount AS  DOUBLE PRECISION) as DrCrFCAmount,
               voucher.vouchernumber as DrCrNumber,
               voucher.voucherreferencenumber as DrCrReferenceNumber,
               voucher.voucherreferencedate as DrCrReferenceDate,
               voucher.MAINACCOUNTID as DrCrMainAccountId,
               VoucherMainAccount.ACCOUNTCODE as DrCrMainAccountCode,
               VoucherMainAccount.ACCOUNTNAME as DrCrMainAccountName,
               VoucherMainaccount.CONTROLACCOUNTID as DrCrMainParentAccountId,
               VoucherMainAccountParent.ACCOUNTCODE as DrCrMainParentAccountCode,
               VoucherMainAccountParent.ACCOUNTNAME as DrCrMainParentAccountName,


               voucher.vouchernarration as DrCrNarration,
               voucher.validtilldate as DrCrValidTillDate,
               voucher.CURRENCYID as DrCrCurrencyId,
               drcrcurrency.CURRENCYCODE as DrCrCurrencyCode,
               drcrcurrency.CURRENCYNAME as DrCrCurrencyName,
               drcrcurrency.CURRENCYSYMBOL as DrCrCurrencySymbol,
               drcrcurrency.CURRENCYFULL as DrCrCurrencyFull,
               drcrcurrency.CURRENCYDECIMAL as DrCrCurrencyDecimal,


               ouaddress.AddressId as DrCrOUAddressId,
               ouaddress.ADDRESSLINE1 AS DrCrOUAddressLine1,
               ouaddress.ADDRESSLINE2 AS DrCrOUAddressLine2,
               ouaddress.ADDRESSLINE3 AS DrCrOUAddressLine3,
               ouaddress.ADDRESSLINE4 AS DrCrOUAddressLine4,
               ouaddress.ADDRESSLINE5 AS DrCrOUAddressLine5,
               ouaddress.AddressNature AS DrCrOUAddressAddressNature,
               ouaddress.AddressType AS DrCrOUAddressAddressType,
               ouaddress.ExciseCircle as DrCrOUAddressExciseCircle,
               ouaddress.ExciseCodeNumber as DrCrOUAddressExciseCodeNumber,
               ouaddress.ExciseCollectrate as DrCrOUAddressExciseCollectrate,
               ouaddress.ExciseDivision as DrCrOUAddressExciseDivision,
               ouaddress.ExciseNotification as DrCrOUAddressExciseNotification,
               ouaddress.ExciseRange as DrCrOUAddressExciseRange,
               ouaddress.ExciseRegisterNumber as DrCrOUAddressExciseRegisterNumber,
               ouaddress.Fax AS DrCrOUAddressFax,
               ouaddress.GeoCode as DrCrOUAddressGeoCode,
               ouaddress.Mail as DrCrOUAddressMail,
               ouaddress.Mobile as DrCrOUAddressMobile,
               ouaddress.ObjectId as DrCrOUAddressObjectId,
               ouaddress.ObjectTypeId as DrCrOUAddressObjectTypeId,
               ouaddress.PAN as DrCrOUAddressPAN,
               ouaddress.Phone as DrCrOUAddressPhone,
               ouaddress.ServiceTaxNumber as DrCrOUAddressServiceTaxNumber,
               ouaddress.TAN as DrCrOUAddressTAN,
               ouaddress.VATCSTNumber as DrCrOUAddressVATCSTNumber,
               ouaddress.VATTINNumber as DrCrOUAddressVATTINNumber,
               ouaddress.Web as DrCrOUAddressWeb,
               ouaddress.OBJECTID AS DrCrOUAddressObjectId,
               ouaddress.ZIPCODE AS DrCrOUAddressZipCode,
               ouaddresscity.CITYNAME AS DrCrOUAddressCityName,
               ouaddresscity.CITYID	as DrCrOUAddressCityId,
               ouaddresscity.CITYCODE as DrCrOUAddressCityCode,
               ouaddresscountry.COUNTRYNAME AS DrCrOUAddressCountryName,
               ouaddresscountry.COUNTRYCODE AS DrCrOUAddressCountryCode,
               ouaddresscountry.COUNTRYID as DrCrOUAddressCountryId,
               ouaddress.STANDARDREGIONID AS DrCrOUAddressStandardRegionId,
               ouaddressregion.REGIONNAME AS DrCrOUAddressStandardRegionName,
               ouaddressregion.REGIONCODE AS DrCrOUAddressStandardRegionCode,

               ouaddress.GSTIN as DrCrOUAddressGSTIN,
               ouaddress.StateId AS DrCrOUAddressStateId,
               ouaddressstate.STATECODE as DrCrOUAddressStateCode,
               ouaddressstate.STATENAME as DrCrOUAddressStateName,
               ouaddressstate.GSTStateCode as DrCrOUAddressStateGSTStateCode,
               ouaddressstate.TINStart as DrCrOUAddressStateTINStart,
               ouaddressstate.CountryId as DrCrOUAddressStateCountryId,
               ouaddressstatecountry.CountryCode as DrCrOUAddressStateCountryCode,
               ouaddressstatecountry.CountryName as DrCrOUAddressStateCountryName, +

               voucher.CREATEDBYID as DrCrCreatedById,
               vouchercreatedby.USERCODE as DrCrCreatedByCode,
               vouchercreatedBy.USERNAME as DrCrCreatedByName,
               vouchercreatedBy.PrimaryMail as DrCrCreatedByPrimaryMail,
               vouchercreatedBy.PRIMARYMOBILE as DrCrCreatedByPrimaryMobile,
               voucherCreatedby.PRIMARYPHONE as DrCrCreatedByPrimaryPhone,
               voucher.CREATEDON as DrCrCreatedOn,
               voucher.MODIFIEDBYID as DrCrModifiedById,
               vouchermodifiedby.USERCODE as DrCrModifiedCode,
               vouchermodifiedby.USERNAME as DrCrModifiedName,
               vouchermodifiedby.PrimaryMail as DrCrModifiedPrimaryMail,
               vouchermodifiedby.PRIMARYMOBILE as DrCrModifiedPrimaryMobile,
               vouchermodifiedby.PRIMARYPHONE as DrCrModifiedPrimaryPhone,
               voucher.MODIFIEDON as DrCrModifiedOn,



        

               mmdetail.GATEENTRYID as GateEntryId,
               gateentry.GATEENTRYNUMBER AS GateEntryNumber,
               mmdetail.ISFORECASTCONSUME as MMDetailIsForecastConsume,
               CAST(mmdetail.FORECASTCONSUMEDQUANTITY AS  DOUBLE PRECISION) as MMDetailForecastConsumedQuantity,
               mmdetail.EXCISEREGISTERID as ExciseRegisterId,
               exciseregister.EXCISEREGISTERNAME AS ExciseRegisterName,
               mmdetail.EXCISEREGISTERLASTNO as MMDetailExciseRegisterLastNo,
               mmdetail.EXCISEREGISTERPAGENO as MMDetailExciseRegisterPageNo,
            

CAST(StkPosition.Quantity AS DOUBLE PRECISION) as MMDetailItemPostedQuantity,
               CAST(StkPosition.RejectedQuantity AS  DOUBLE PRECISION) as StockRejectedQuantity,
               CAST(StkPosition.OtherQuantity AS  DOUBLE PRECISION) as StockOtherQuantity,
               CAST(StkPosition.ReworkQuantity AS  DOUBLE PRECISION) as  StockReworkQuantity,
               mmdetail.ALLOCATIONID as AllocationId,
               mallocation.ALLOCATIONNAME AS AllocationName,
               mmdetail.APPLICABLEFROM as MMDetailApplicableFrom,
               mmdetail.APPLICABLETO as MMDetailApplicableTo,
               mmdetail.PROCESSEDTILL as MMDetailProcessedTill,
               mmdetail.BILLINGTYPE as MMDetailBillingType,
               mmdetail.FREQUENCY as MMDetailFrequency,
               mmdetail.PRICETYPE as MMDetailPriceType,
               mmdetail.PREPOSTTYPE as MMDetailPrePostType,
               mmdetail.PARTIALPERIOD as MMDetailPartialPeriod,
               mmdetail.PRICEPLANID as MMDetailPricePlanId,
               mmdetail.PRICEFIXTYPE as MMDetailPriceFixType,
               mmdetail.STOREID as StoreId,
               store.STORECODE AS StoreCode,
               store.STORENAME AS StoreName,
               mmdetail.DELIVERYTIME AS DeliveryTime,
               mmdetail.DELIVERYTYPE AS MMDetailDeliveryType,

               case when itstk.binid=-1 then itstk.BINNUMBER else bin.BINNUMBER end as BinNumber,
               CAST(itstk.STOCKONHAND  AS  DOUBLE PRECISION) as StockOnHand,

               --VDOCITPARTY.ItemPartyReferenceNumber as ItemPartyReferenceNumber,
               --VDOCITPARTY.ItemPartyReferenceDate as ItemPartyReferenceDate,
               --Commented and added as per mn sir, by kumar R on 17Apr2024
               ipdh.partyreferencenumber  as ItemPartyReferenceNumber,
			   ipdh.PARTYREFERENCEDATE  as ItemPartyReferenceDate,

               VDOCITPARTY.iteMPARTYCODE AS ItemPartyCode,
               VDOCITPARTY.ITEMPARTYNAME AS ItemPartyName,
               mmdetail.BATCHNUMBERS as BatchNumbers,
               CAST(prodcost.TOTALCOST AS DOUBLE PRECISION)as ProductCostTotalCost,
               CAST(mmdetail.MRPRATE AS DOUBLE PRECISION)as MRPRate,
               CAST(mmdetail.BillValueDetail AS  DOUBLE PRECISION) as BillValueDetail,


                 vpending.pendingquantity as TotalPendingQuantity, 
           
                 item.CASECOUNT as CaseCount, 
                 cast( floor((isnull(mmdetail.TRANSACTIONQUANTITY,0))/ case when  item.CASECOUNT=0 then 1 else item.CASECOUNT end ) as NUMERIC(18, 4)) AS Cases,
                 cast(mmdetail.TRANSACTIONQUANTITY-(FLOOR (mmdetail.TRANSACTIONQUANTITY/ case when item.CASECOUNT=0 then 1 else  item.CASECOUNT end ) * item.CASECOUNT)  as NUMERIC(18, 4)) as PCS
            ,refemp.employeecode as ReferenceEmployeeCode
            ,refemp.employeename as ReferenceEmployeeName

            ,refhead.documentnumber as DetailReferenceDocumentNumber
            ,refhead.documentdate as DetailReferenceDocumentDate

             ,refhead.referencenumber as DetailReferenceNumber
            ,refhead.referencedate as DetailReferencetDate

            ,refhead.partyreferencenumber as DetailPartyReferenceNumber
            ,refhead.partyreferencedate as DetailPartyReferencetDate

            ,tins.inspectionnumber as DetailInspectionNumber
            ,tins.inspectiondate as DetailInspectionDate

             ,tins.referencenumber as DetailInspectionReferenceNumber
            ,tins.Remarks as DetailInspectionRemarks

            ,mmdetail.MFGDate as MFGDate
            ,mmdetail.ExpiryDate as ExpiryDate
            ,mmdetail.D1 as D1
            ,mmdetail.D2 as D2
            ,mmdetail.D3 as D3
            ,mmdetail.D4 as D4
            ,mmdetail.D5 as D5
            ,mmdetail.SizeSetDetailId as SizeSetDetailId
            ,sizsetdtl.SizeSetId as SizeSetId
            ,sizset.SIZESETCODE as SizeSetCode
            ,sizset.SIZESETNAME as SizeSetName
            ,sizsetdtl.SLNO as SizeSetDetailSlNo
            ,sizsetdtl.SizeValue as SizeValue

            ,mmdetail.FREEQUANTITY as FreeQuantity   
            ,mmdetail.BOMID as BomId
            ,bom.BOMCODE as BomCode
            ,bom.BOMNAME as BomName

              ,CAST(mmdetail.ITEMNETVALUEGC  AS  DOUBLE PRECISION) as ItemNetValueGC
            ,CAST(mmdetail.ITEMBASICVALUEGC  AS  DOUBLE PRECISION) as ItemBasicValueGC
            ,CAST(mmdetail.RATEGC  AS  DOUBLE PRECISION) as RateGC
            ,CAST(mmdetail.ITEMAMOUNTPLUSGC  AS  DOUBLE PRECISION) as ItemAmountPlusGC
            ,CAST(mmdetail.ITEMAMOUNTMINUSGC AS  DOUBLE PRECISION) as ItemAmountMinusGC


              ,CAST(mmdetail.ITEMGROSSVALUEGC AS  DOUBLE PRECISION) as ItemGrossValueGC
            ,CAST(mmdetail.ITEMOTHERAMOUNTPLUSGC AS  DOUBLE PRECISION) as ItemOtherAmountPlusGC
            ,CAST(mmdetail.ITEMOTHERAMOUNTMINUSGC AS  DOUBLE PRECISION) as ItemOtherAmountMinusGC
            ,CAST(mmdetail.ITEMCOSTVALUEGC AS  DOUBLE PRECISION) as ItemCostValueGC
            ,CAST(mmdetail.ITEMREALISATIONVALUEGC AS  DOUBLE PRECISION) as ItemRealisationValueGC

              ,CAST(mmdetail.GCCURRENCYCONVERSION AS  DOUBLE PRECISION) as GCCurrencyConversion
            ,CAST(mmdetail.BILLVALUEDETAILGC AS  DOUBLE PRECISION) as BillValueDetailGC

            ,mmdetail.FREEFORDOCUMENTDETAILID as FreeForDocumentDetailId
            ,mmdetail.ISFREE as IsFree


            , mmdetail.ITEMALIASID as ItemAliasId
            , case when mmdetail.ITEMALIASID=-1 then item.ITEMDESCRIPTION else itemalias.ALIASITEMDESCRIPTION end as ItemAliasDescription
            , case when mmdetail.ITEMALIASID=-1 then item.ITEMName else itemalias.ALIASITEMName end as ItemAliasName
            , itemalias.ALIASDRAWINGNUMBER as AliasDrawingNumber
            , itemalias.ALIASCATALOGUENUMBER as AliasCatalogueNumber
            , itemalias.QUANTITYPER as AliasQuantityPer
            , itemalias.ALIASITEMGROUPID as AliasItemGroupId
            , itemaliasgroup.ITEMGROUPCODE as ItemAliasGroupCode
            , itemaliasgroup.ITEMGROUPNAME as ItemAliasGroupName
            , mmdetail.COSTCENTERID as CostCenterId
            , cstcent.COSTCENTERCODE as CostCenterCode
            , cstcent.COSTCENTERNAME as CostCenterName

,NEXTPROC.nextprocessid as NextProcessId
,NEXTPROC.NEXTPROCESSCODE as NextProcessCode
,NEXTPROC.NEXTPROCESSNAME as NextProcessName 


            :lastpurchasefieldreplace
,lotinfo.ChassisNumber as ChassisNumber,
lotinfo.engineNumber as EngineNumber,
lotinfo.vin as VINNumber,
lotinfo.modelgroup as ModelGroup,
lotinfo.modelvariant as ModelVariant,
lotinfo.seating as Seating,
lotinfo.color as Color,
lotinfo.OEMModelCode,
financeparty.partycode as FinancePartyCode,
financeparty.partyname as FinancePartyName,
financepartybranch.partybranchcode as FinancePartyBranchCode,
financepartybranch.partybranchname as FinancePartyBranchName,
financepartyaddress.addressline1 as FinancePartyAddressLine1,
financepartyaddress.addressline2 as FinancePartyAddressLine2,
financepartyaddress.addressline3 as FinancePartyAddressLine3,
financepartyaddress.addressline4 as FinancePartyAddressLine4,
financepartyaddress.addressline5 as FinancePartyAddressLine5,
financepartyaddress.zipcode as FinancePartyZipCode,
financepartyaddress.MAIL as FinancMail,
financepartyaddress.phone as FinancePhone,
financepartyaddress.GSTIN as FinanceGSTIN

             from 
               TMMDETAIL mmdetail

OUTER APPLY 
 (
 SELECT :replaceforfirstrowsql
isnull(ne.processid,-1)      nextprocessid ,
isnull(p.processcode,'NONE') NEXTPROCESSCODE,
 Isnull(p.processname,'NONE')  NEXTPROCESSNAME
 FROM   
TINDENTDETAIL   a, 
	mroutingversiondetail b 
left outer join  mroutingversiondetail ne 
 on (b.routingversionid=ne.routingversionid 
 and (b.slno+1) = ne.slno)
 left outer join mprocess p on (ne.PROCESSID=p.PROCESSID)   
 where 
 a.GENERATEALLOCATIONID  =  mmdetail.generatedallocationid --1499981977 
and a.ROUTINGDETAILID  =  b.ROUTINGDETAILID  
and  mmdetail.generatedallocationid<>-1
 :replaceforfirstroworacle
)  NEXTPROC
            
               LEFT OUTER JOIN ( select 
                   a.objectheaderid AS StartDocumentId,
                   a.objectid StartDocumentdetailid,
            
                   pre.objectheaderid preDocumentid,
                   pre.DocumentDate predocumentdate,
                   pre.DocumentNumber predocumentnumber,
                   pre.REFERENCEDATE PreDocumentReferenceDate,
                   pre.ReferenceNumber PreDocumentReferenceNumber,
                   pre.PartyReferenceNumber PreDocumentPartyReferenceNumber,
                   pre.PartyReferenceDate PreDocumentPartyReferenceDate,

                   preuser.username AS PreDocumentModifiedBy,
                   prehead.MODIFIEDON AS PreDocumentModifiedOn,
                   pre.OBJECTID AS PreDocumentDetailId,
                   pre.QUANTITY AS PreAllocationQuantity,
                   predetail.TransactionQuantity as PreTransactionQuantity,
                   predetail.TransactionActualQuantity as PreTransactionActualQuantity,
                   predetail.ActualQuantity as PreActualQuantity,
                   predetail.SlNo as PreDocumentDetailSlNo,
          
                   prepre.objectheaderid prepreDocumentid,
                   prepre.DocumentDate prepredocumentdate,
                   prepre.DocumentNumber prepredocumentnumber,
                   prepre.ReferenceDate prePreDocumentReferenceDate,
                   prepre.ReferenceNumber prePreDocumentReferenceNumber,
                   prepre.PartyReferenceNumber prePreDocumentPartyReferenceNumber,
                   prepre.PartyReferenceDate prePreDocumentPartyReferenceDate,

                   prepreuser.username AS PrePreDocumentModifiedBy,
                   preprehead.MODIFIEDON AS PrePreDocumentModifiedOn,
                   prepre.OBJECTID AS PrePreDocumentDetailId,
                   prepre.QUANTITY AS PrePreAllocationQuantity,
                   prepredetail.TransactionQuantity as PrePreTransactionQuantity,
                   prepredetail.TransactionActualQuantity as PrePreTransactionActualQuantity,
                   prepredetail.ActualQuantity as PrePreActualQuantity,
                   prepredetail.SlNo as PrePreDocumentDetailSlNo,
            
                   preprepre.objectheaderid preprepreDocumentid,
                   preprepre.DocumentDate preprepredocumentdate,
                   preprepre.DocumentNumber preprepredocumentnumber,
                   preprepre.ReferenceDate preprePreDocumentReferenceDate,
                   preprepre.ReferenceNumber preprePreDocumentReferenceNumber,
                   preprepre.PartyReferenceNumber preprePreDocumentPartyReferenceNumber,
                   preprepre.PartyReferenceDate preprePreDocumentPartyReferenceDate,

                   preprepreuser.username AS PrePrePreDocumentModifiedBy,
                   prepreprehead.MODIFIEDON AS PrePrePreDocumentModifiedOn,
                   preprepre.OBJECTID AS PrePrePreDocumentDetailId,
                   preprepre.QUANTITY AS PrePrePreAllocationQuantity,
                   preprepredetail.TransactionQuantity as PrePrePreTransactionQuantity,
                   preprepredetail.TransactionActualQuantity as PrePrePreTransactionActualQuantity,
                   preprepredetail.ActualQuantity as PrePrePreActualQuantity,
                   preprepredetail.SlNo as PrePrePreDocumentDetailSlNo,

                   prepreprepre.objectheaderid prepreprepreDocumentid,
                   prepreprepre.DocumentDate prepreprepredocumentdate,
                   prepreprepre.DocumentNumber prepreprepredocumentnumber,
                   prepreprepre.ReferenceDate prepreprePreDocumentReferenceDate,
                   prepreprepre.ReferenceNumber prepreprePreDocumentReferenceNumber,
                   prepreprepre.PartyReferenceNumber prepreprePreDocumentPartyReferenceNumber,
                   prepreprepre.PartyReferenceDate prepreprePreDocumentPartyReferenceDate,

                   prepreprepreuser.username AS PrePrePrePreDocumentModifiedBy,
                   preprepreprehead.MODIFIEDON AS PrePrePrePreDocumentModifiedOn,
                   prepreprepre.OBJECTID AS PrePrePrePreDocumentDetailId,
                   prepreprepre.QUANTITY AS PrePrePrePreAllocationQuantity,
                   prepreprepredetail.TransactionQuantity as PrePrePrePreTransactionQuantity,
                   prepreprepredetail.TransactionActualQuantity as PrePrePrePreTransactionActualQuantity,
                   prepreprepredetail.ActualQuantity as PrePrePrePreActualQuantity,
                   prepreprepredetail.SlNo as PrePrePrePreDocumentDetailSlNo
              From
                   TALLOCATION a
           
                       LEFT OUTER JOIN TPENDINGALLOCATION pre on(a.ALLOTEDALLOCATIONID = pre.ALLOTEDALLOCATIONID)
                       LEFT OUTER JOIN TMMHEAD prehead on(pre.objectheaderid = prehead.DOCUMENTID)
                       LEFT OUTER JOIN TMMDETAIL predetail on(pre.OBJECTID = predetail.DOCUMENTDETAILID)
                       LEFT OUTER JOIN MUSER preuser on(prehead.modifiedbyid = preuser.USERID)
        
                       LEFT OUTER JOIN TPENDINGALLOCATION prepre on(pre.preALLOTEDALLOCATIONID = prepre.ALLOTEDALLOCATIONID)
                       LEFT OUTER JOIN TMMHEAD preprehead on(prepre.objectheaderid = preprehead.DOCUMENTID)
                       LEFT OUTER JOIN TMMDETAIL prepredetail on(prepre.OBJECTID = prepredetail.DOCUMENTDETAILID)
                       LEFT OUTER JOIN MUSER prepreuser on(preprehead.modifiedbyid = prepreuser.USERID)
         
                       LEFT OUTER JOIN TPENDINGALLOCATION preprepre on(prepre.preALLOTEDALLOCATIONID = preprepre.ALLOTEDALLOCATIONID)
                       LEFT OUTER JOIN TMMHEAD prepreprehead on(preprepre.objectheaderid = prepreprehead.DOCUMENTID)
                       LEFT OUTER JOIN TMMDETAIL preprepredetail on(preprepre.OBJECTID = preprepredetail.DOCUMENTDETAILID)
                       LEFT OUTER JOIN MUSER preprepreuser on(prepreprehead.modifiedbyid = preprepreuser.USERID)
         
                       LEFT OUTER JOIN  TPENDINGALLOCATION prepreprepre on(preprepre.preALLOTEDALLOCATIONID = prepreprepre.ALLOTEDALLOCATIONID)
                       LEFT OUTER JOIN TMMHEAD preprepreprehead on(prepreprepre.objectheaderid = preprepreprehead.DOCUMENTID)
                       LEFT OUTER JOIN TMMDETAIL prepreprepredetail on(prepreprepre.OBJECTID = prepreprepredetail.DOCUMENTDETAILID)
                       LEFT OUTER JOIN MUSER prepreprepreuser on(preprepreprehead.modifiedbyid = prepreprepreuser.USERID)
              where 1=1
                       and a.OBJECTHEADERTYPEID = -1899997952
                       and a.objectheaderid in (:documentid)
                       and a.ALLOCATIONTYPE  = 1 ) PREDET ON ( PREDET.StartDocumentId = mmdetail.DocumentId and PREDET.StartDocumentdetailid = mmdetail.DocumentDetailId)




               LEFT OUTER JOIN TMMHEAD mmhead ON ( mmdetail.DOCUMENTID = mmhead.DOCUMENTID)
               LEFT OUTER JOIN MBIZTRANSACTIONTYPE biztype ON ( mmhead.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID)
           
               --outer apply (select sum(pendingquantity) pendingquantity 
                --from  VPENDINGALLOCATIONITEMDETAIL
                -- where itemid= mmdetail.itemid 
                -- and  BizTransactionTypeId=mmhead.BizTransactionTypeId 
                -- and skuid=mmdetail.skuid) vpending
                --commented and added by kumar R on 17Apr2024 as per mn sir
                outer apply (select sum(pendingquantity) pendingquantity 
		-- not rowwise
				  from TPENDINGALLOCATION 
				  where BizTransactionTypeId=mmhead.BizTransactionTypeId 
				  and objectheaderid = mmhead.documentid
				  and objectid= mmdetail.documentdetailid  ) vpending
          
            :lastpurchasereplace
             outer apply(select max(d.slno) as MaxSeason,sum(d.RATEFC) as MergeRate,sum(d.TRANSACTIONACTUALQUANTITY * d.RATEFC) as MergeValue  from msku s, tmmdetail d
             where 1=1
             and s.skuid= d.skuid
            and d.stockposttype=2
             and mmdetail.DocumentId= d.DocumentId
             ) ss
left outer join totf otf on (otf.vehicleinvoiceid=mmdetail.documentid)
left outer join mparty financeparty on (financeparty.partyid=otf.FinanciarPartyId)
left outer join mpartybranch financepartybranch on (financepartybranch.partyid=financeparty.partyid and financepartybranch.partybranchid=otf.FinanciarPartyBranchId)
left outer join maddress financepartyaddress on (financepartybranch.defaultaddressid=financepartyaddress.addressid)
left outer join tlotinfo lotinfo on (lotinfo.lotid=mmdetail.lotid)
      
               LEFT OUTER JOIN  MITEMSTOCK itstk ON ( itstk.ITEMID = mmdetail.ITEMID and mmdetail.STOREID = itstk.STOREID and itstk.skuid=mmdetail.skuid) 
               LEFT OUTER JOIN  MBIN bin on (itstk.binid = bin.binid) 
                LEFT OUTER JOIN tstockposition StkPosition on  ( StkPosition.OUId = mmhead.OUId and StkPosition.StoreId = mmhead.StoreId and
            StkPosition.ItemId = mmdetail.ItemId and StkPosition.SKUId = mmdetail.SKUId)


               --LEFT OUTER JOIN (Select
               --Commented and added as per mn sir, by kumar R on 17Apr2024 
                 outer apply (select
                   indent.IndentId as DocumentId,
                   indent.INDENTDATE as DocumentDate,
                   indent.IndentNumber as DocumentNumber,
                   indent.REFERENCENUMBER as DocumentReferenceNumber,
                   indent.REFERENCEDATE as DocumentReferenceDate,
                   :replacerefrence as  DocumentPartyReferenceNumber,
                   '01-Jan-1899' as DocumentPartyReferenceDate,
                   muser.USERNAME as DocumentModifiedBy,
                   indent.MODIFIEDON as DocumentModifiedOn,
                   allocation.ObjectId as DocumentDetailId,
                   allocation1.ObjectHeaderId as ObjectHeaderId,
                   allocation1.ObjectId as ObjectId,
                   allocation.Quantity as AllocationQuantity,
                   0 as TransactionQuantity,
                   0 as TransactionActualQuantity,
                   0 as ActualQuantity,
                   0 as DocumentDetailSlNo
               from  
                   TIndent indent,TAllocation allocation, TAllocation allocation1,Muser muser 
               where 1=1 
                   and indent.BizTransactionTypeId = allocation.BizTransactionTypeId
                   and indent.IndentId = allocation.ObjectHeaderId
                   and allocation.AllocationId = allocation1.AllotedAllocationId
                   and allocation1.ObjectHeaderTypeId = -1899997952
                   and allocation1.ObjectTypeId = -1899997854
                   and allocation1.AllocationType = 1
                   and allocation.AllocationType = 0   and indent.MODIFIEDBYID=muser.USERID 
                   --As per mn sir added by kumar R on 17Apr2024
				   and allocation1.ObjectHeaderId =  mmdetail.DocumentId 
				   and allocation1.Objectid =  mmdetail.DocumentDetailId 
				  -- added till
                   ) indpre 

                  --  ON ( indpre.ObjectHeaderId = mmdetail.DocumentId and indpre.ObjectId = mmdetail.DocumentDetailId)
                  -- commented as per mn sir by kumar R on 17Apr2024
 OUTER apply (Select
                   indent.IndentId as DocumentId,
                   indent.INDENTDATE as DocumentDate,
                   indent.IndentNumber as DocumentNumber,
                   indent.REFERENCENUMBER as DocumentReferenceNumber,
                   indent.REFERENCEDATE as DocumentReferenceDate,
                   :replacerefrence as  DocumentPartyReferenceNumber,
                   '01-Jan-1899' as DocumentPartyReferenceDate,
                   muser.USERNAME as DocumentModifiedBy,
                   indent.MODIFIEDON as DocumentModifiedOn,
                   allocation.ObjectId as DocumentDetailId,
                   allocation1.ObjectHeaderId as ObjectHeaderId,
                   allocation1.ObjectId as ObjectId,
                   allocation.Quantity as AllocationQuantity,
                   0 as TransactionQuantity,
                   0 as TransactionActualQuantity,
                   0 as ActualQuantity,
                   0 as DocumentDetailSlNo
               from  
                   TIndent indent,TAllocation allocation, TAllocation allocation1,Muser muser 
               where 1=1 
                   and indent.BizTransactionTypeId = allocation.BizTransactionTypeId
                   and indent.IndentId = allocation.ObjectHeaderId
                   and allocation.AllocationId = allocation1.AllotedAllocationId
                   and allocation1.ObjectHeaderTypeId = -1899997952
                   and allocation1.ObjectTypeId = -1899997854
                   and allocation1.AllocationType = 1
                   and allocation.AllocationType = 0  and indent.MODIFIEDBYID=muser.USERID
                   
                   and allocation1.ObjectHeaderId = indpre.DocumentId
                   and allocation1.ObjectId = indpre.DocumentDetailId
                    ) indprepre 

                 OUTER apply (Select
                   indent.IndentId as DocumentId,
                   indent.INDENTDATE as DocumentDate,
                   indent.IndentNumber as DocumentNumber,
                   indent.REFERENCENUMBER as DocumentReferenceNumber,
                   indent.REFERENCEDATE as DocumentReferenceDate,
              :replacerefrence as  DocumentPartyReferenceNumber,
                   '01-Jan-1899' as DocumentPartyReferenceDate,
                   muser.USERNAME as DocumentModifiedBy,
                   indent.MODIFIEDON as DocumentModifiedOn,
                   allocation.ObjectId as DocumentDetailId,
                   allocation1.ObjectHeaderId as ObjectHeaderId,
                   allocation1.ObjectId as ObjectId,
                   allocation.Quantity as AllocationQuantity,
                   0 as TransactionQuantity,
                   0 as TransactionActualQuantity,
                   0 as ActualQuantity,
                   0 as DocumentDetailSlNo
               from  
                   TIndent indent,TAllocation allocation, TAllocation allocation1,MUSER muser
               where 1=1 
                   and indent.BizTransactionTypeId = allocation.BizTransactionTypeId
                   and indent.IndentId = allocation.ObjectHeaderId
                   and allocation.AllocationId = allocation1.AllotedAllocationId
                   and allocation1.ObjectHeaderTypeId = -1899997952
                   and allocation1.ObjectTypeId = -1899997854
                   and allocation1.AllocationType = 1
                   and allocation.AllocationType = 0 
                   and indent.MODIFIEDBYID=muser.USERID
                   and allocation1.ObjectHeaderId = indprepre.DocumentId 
                   and allocation1.ObjectId = indprepre.DocumentDetailId
) indpreprepre 
                   
                 OUTER apply (Select
                   indent.IndentId as DocumentId,
                   indent.INDENTDATE as DocumentDate,
                   indent.IndentNumber as DocumentNumber,
                   indent.REFERENCENUMBER as DocumentReferenceNumber,
                   indent.REFERENCEDATE as DocumentReferenceDate,
            :replacerefrence as  DocumentPartyReferenceNumber,
                   '01-Jan-1899' as DocumentPartyReferenceDate,
                   muser.USERNAME as DocumentModifiedBy,
                   indent.MODIFIEDON as DocumentModifiedOn,
                   allocation.ObjectId as DocumentDetailId,
                   allocation1.ObjectHeaderId as ObjectHeaderId,
                   allocation1.ObjectId as ObjectId,
                   allocation.Quantity as AllocationQuantity,
                   0 as TransactionQuantity,
                   0 as TransactionActualQuantity,
                   0 as ActualQuantity,
                   0 as DocumentDetailSlNo
               from  
                   TIndent indent,TAllocation allocation, TAllocation allocation1,MUSER muser
               where 1=1 
                   and indent.BizTransactionTypeId = allocation.BizTransactionTypeId
                   and indent.IndentId = allocation.ObjectHeaderId
                   and allocation.AllocationId = allocation1.AllotedAllocationId
                   and allocation1.ObjectHeaderTypeId = -1899997952
                   and allocation1.ObjectTypeId = -1899997854
                   and allocation1.AllocationType = 1
                   and allocation.AllocationType = 0 
                   and indent.MODIFIEDBYID=muser.USERID
                   and  allocation1.ObjectHeaderId = indpreprepre.DocumentId 
                   and allocation1.ObjectId = indpreprepre.DocumentDetailId)
                    indprepreprepre 
              -- LEFT OUTER JOIN  (select b.* from TMMDETAIL a,TMMDETAILPROCESS b WHERE a.DOCUMENTDETAILID = b.DOCUMENTDETAILID and b.slno =1)pr on ( pr.DOCUMENTDETAILID =  mmdetail.DOCUMENTDETAILID)
OUTER apply   (select b.processid from TMMDETAIL a,TMMDETAILPROCESS b WHERE a.DOCUMENTDETAILID = b.DOCUMENTDETAILID and b.slno = 1 and 
                  a.DOCUMENTDETAILID =  mmdetail.DOCUMENTDETAILID )pr 

                LEFT OUTER JOIN mitemparty  VDOCITPARTY ON 
				    (mmdetail.itemID = VDOCITPARTY.ITEMID AND mmdetail.SKUID =VDOCITPARTY.SKUID 
				    and mmhead.partyid=vdocitparty.partyid
                    --and  pr.processid=VDOCITPARTY.processid--Added by Arjun Since MitemParty ITEM,SKU,PARTY RateType and PRIOCESSID are Unique 
                    and isnull( pr.processid,-1)=VDOCITPARTY.processid --44119 changed by Selvi
					and  (VDOCITPARTY .ITEMPARTYTYPE = case  :moduleid
			        when -1899999995  then 0  --PURCHASE
					when -1899999994  then 1  --SALES
			        when -1399999999  then 2  --SUBCONTRAC
					 else 3 end) 
					 )
			     outer apply(Select :replaceforfirstrowsql ipd.* from    MITEMPARTYDETAIL  ipd  where 1=1 
				    and VDOCITPARTY.ITEMPARTYID = ipd.ITEMPARTYID 
				    and ipd.EFFECTIVEFROM <=mmhead.DOCUMENTDATE 
					and ipd.EFFECTIVETO >=mmhead.DOCUMENTDATE 
                    :replaceforfirstroworacle
                         )ipd
			     LEFT OUTER JOIN tmmdetail ipdt on (
				     ipdt.documentdetailid = ipd.documentdetailid)  
			     LEFT OUTER JOIN tmmhead ipdh on (
				     ipdt.documentid = ipdh.documentid) 
                
 --SELECT A.* FROM MPRODUCTCOST A, MCOSTANALYSIS B WHERE A.COSTANALYSISID=B.COSTANALYSISID AND  A.OUID = mmhead.OUID and A.ItemId = MMDETAIL.ItemId and A.SKUId = MMDETAIL.SKUId and A.FROMDATE <= mmhead.DOCUMENTDATE and A.TODATE >= mmhead.DOCUMENTDATE and A.Type = 0 AND B.COSTINGTYPE<>3 ) prodcost, 

 OUTER APPLY (
SELECT A.TotalCost FROM MPRODUCTCOST A, MCOSTANALYSIS B WHERE A.COSTANALYSISID=B.COSTANALYSISID AND  A.OUID = mmhead.OUID and A.ItemId = MMDETAIL.ItemId and A.SKUId = MMDETAIL.SKUId and A.FROMDATE <= mmhead.DOCUMENTDATE and A.TODATE >= mmhead.DOCUMENTDATE and A.Type = 0 AND B.COSTINGTYPE<>3 ) prodcost,

--COSTINGTYPE 3 IS STOCK VALUATION NO NEED TO CONSIDER


               MPARTY party,
               MPARTYBRANCH partybrach,
               MUSER muser,
               MMATERIALACCOUNT materialaccount,
               MMATERIALGROUP materialgroup,
               MPROCESSGROUP processgroup,
               MITEM item,
               MGCM itemtype,
               MSKU sku,
               MCOUNT mcount,
               MUOM uom,
               MUOM TransRateUOM,
               MPACK pack,
               MCURRENCY currency,
               MACCOUNT account,
               TGATEENTRY gateentry,
               MEXCISEREGISTER exciseregister,
               MALLOCATION mallocation,
               MSTORE store,
               TVOUCHER voucher 
                   LEFT OUTER JOIN MADDRESS ouaddress on(voucher.ouid = ouaddress.objectid and ouaddress.OBJECTTYPEID = -1899999977 )
                   LEFT OUTER JOIN MCITY ouaddresscity on(ouaddress.CITYID=ouaddresscity.CITYID  )
                   LEFT OUTER JOIN MCOUNTRY ouaddresscountry on (ouaddress.COUNTRYID = ouaddresscountry.COUNTRYID )
                   LEFT OUTER JOIN MREGION ouaddressregion on (ouaddress.STANDARDREGIONID = ouaddressregion.REGIONID )
                   LEFT OUTER JOIN MSTATE ouaddressstate on (ouaddress.STATEID = ouaddressstate.STATEID )
                   LEFT OUTER JOIN MCOUNTRY ouaddressstatecountry on (ouaddressstate.COUNTRYID = ouaddressstatecountry.COUNTRYID ),
            
               MBIZTRANSACTIONTYPE biztransactiontype,
            
               MDUTYTARIFF dutytariff,
               MGCM dutydrawbackgcm,

               MITEMGROUP itemgroup,
               MITEMCATEGORY itemcategory,
               MITEMSUBCATEGORY itemsubcategory,
               MITEMBRAND itembrand,
               MMODEL itemmodel,
               MCOLOR skucolor,
               MPROCESS skuprocess,
               MITEMBRAND skubrand,
               muom puom,
               muom suom,

               MORGANIZATIONUNIT drcrou,
               MCOMPANY drcroucompany,
               MBRANCH drcroubranch,
               MDIVISION drcroudivision,
               MCURRENCY drcroucurrency,
           
               MPERIOD voucherperiod,

               MBIZTRANSACTIONTYPE voucherbiztransactiontype,
               MBIZTRANSACTIONClass biztransactiontypeClass,
               MBIZTRANSACTIONSUBCLASS biztransactiontypesubclass,
               MBIZTRANSACTION biztransactiontypebiztransaction,
               MACCOUNT VoucherMainAccount,
               MACCOUNT VoucherMainAccountParent,
               MCURRENCY drcrcurrency,

               MUSER vouchercreatedby,
               MUSER vouchermodifiedby,

               MDUTYTARIFF GSTTariff,
               MDUTYTABLE  GSTTable,
               MGCM GSTTariffDutyDrawback

            
               ,memployee refemp
               ,tmmdetail refdetail
               ,tmmhead refhead
               ,tinspection tins
            
               ,MSIZESETDETAIL sizsetdtl
               ,MSIZESET sizset
               ,MBOM bom
            
               ,MITEMALIAS itemalias
               ,Mitemgroup itemaliasgroup
               ,MSIZESET itsize
               ,MCOSTCENTER cstcent
             where 1=1 
               and mmhead.DOCUMENTID = mmdetail.DOCUMENTID
               and ( biztype.KITEXPANSIONTYPE in(0,1) or  (biztype.KITEXPANSIONTYPE in(2) and mmdetail.KITID=-1))   --0 yes 1 no 2 -Expand but Dont show in FE and Report
               and mmhead.PARTYID = party.PARTYID
               and mmhead.PARTYBRANCHID = partybrach.PARTYBRANCHID
               and mmhead.MERCHANDISERID = muser.USERID
               and item.MaterialAccountId = materialaccount.MaterialAccountId
               and item.MaterialGroupId = materialgroup.MaterialGroupId             
               and item.ProcessGroupId = processgroup.ProcessGroupId
               and mmdetail.ITEMID = item.ITEMID
               and mmdetail.SKUID = sku.SKUID
               and sku.COUNTID = mcount.COUNTID
               and mmdetail.TRANSACTIONUOMID = uom.UOMID
               and mmdetail.TRANSACTIONRATEUOMID = TransRateUOM.UOMID
               and mmdetail.PACKID = pack.PACKID
               and mmdetail.TRANSACTIONCURRENCYID = currency.CURRENCYID
               and mmdetail.ACCOUNTID = account.ACCOUNTID
               and mmdetail.GATEENTRYID = gateentry.GATEENTRYID
               and mmdetail.EXCISEREGISTERID = exciseregister.EXCISEREGISTERID
               and mmdetail.ALLOCATIONID = mallocation.ALLOCATIONID
               and mmdetail.STOREID = store.STOREID
               and voucher.VOUCHERID = mmdetail.DRCRNOTEID
               and mmhead.BIZTRANSACTIONTYPEID = biztransactiontype.BIZTRANSACTIONTYPEID

            
               and item.DUTYTARIFFID = dutytariff.DUTYTARIFFID
               and dutytariff.DUTYDRAWBACKID = dutydrawbackgcm.GCMID

               and item.ITEMGROUPID = itemgroup.ITEMGROUPID
               and item.CATEGORYID = itemcategory.ITEMCATEGORYID
            
               and item.SUBCATEGORYID = itemsubcategory.ITEMSUBCATEGORYID
               and item.ITEMBRANDID = itembrand.ITEMBRANDID
               and item.MODELID = itemmodel.MODELID
               and item.ITEMTYPEID = itemtype.GCMID
               and item.PURCHASEUOMID = puom.uomid
                and item.stockuomid = suom.uomid

               and sku.COLORID = skucolor.COLORID
               and sku.PROCESSID = skuprocess.PROCESSID
               and sku.BRANDID = skubrand.ITEMBRANDID

               and voucher.OUID = drcrou.OUID
               and drcrou.COMPANYID = drcroucompany.COMPANYID
               and drcrou.BRANCHID = drcroubranch.BRANCHID
               and drcrou.DIVISIONID = drcroudivision.DIVISIONID
               and drcrou.CURRENCYID = drcroucurrency.CURRENCYID
               and voucher.PERIODID = voucherperiod.PERIODID

               and voucher.BIZTRANSACTIONTYPEID = voucherbiztransactiontype.BIZTRANSACTIONTYPEID
               and voucherbiztransactiontype.BIZTRANSACTIONCLASSID =biztransactiontypeClass.BIZTRANSACTIONCLASSID
               and voucherbiztransactiontype.BIZTRANSACTIONSUBCLASSID = biztransactiontypesubclass.BIZTRANSACTIONSUBCLASSID
               and voucherbiztransactiontype.BIZTRANSACTIONID = biztransactiontypebiztransaction.BIZTRANSACTIONID
               and voucher.MAINACCOUNTID = VoucherMainAccount.ACCOUNTID
               and VoucherMainAccount.CONTROLACCOUNTID = VoucherMainAccountParent.ACCOUNTID
               and drcrcurrency.CURRENCYID = voucher.CURRENCYID

               and voucher.CREATEDBYID=vouchercreatedby.USERID
               and voucher.MODIFIEDBYID = vouchermodifiedby.USERID
               and item.GSTTARIFFID = GSTTariff.DUTYTARIFFID
               and item.GSTTABLEID = GSTTable.DUTYTABLEID
               and GSTTariff.DUTYDRAWBACKID = GSTTariffDutyDrawback.GCMID

               and mmdetail.REFERENCEEMPLOYEEID=refemp.employeeid
               and mmdetail.REFERENCEDOCUMENTDETAILID=refdetail.documentdetailid
               and refdetail.documentid=refhead.documentid
               and mmdetail.INSPECTIONNUMBERID=tins.INSPECTIONID


               and mmdetail.SizeSetDetailId = sizsetdtl.SizeSetDetailId
               and sizsetdtl.SIZESETID = sizset.SIZESETID
               and mmdetail.BOMID = bom.BOMID

               and mmdetail.ITEMALIASID=itemalias.ITEMALIASID
               and itemalias.ALIASITEMGROUPID=itemaliasgroup.ITEMGROUPID

               and item.SIZESETID = itsize.SIZESETID

               and mmdetail.COSTCENTERID = cstcent.COSTCENTERID

               and mmhead.DocumentId IN (:documentid) 
";
                // This keeps one row per apply. SQL Server uses TOP(1), Oracle uses rownum = 1,
                // and any other database type gets no limit at all.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                {
                    // For SQL Server, TOP(1) goes right after SELECT in two applies: NEXTPROC and
                    // the item-party-detail apply. NEXTPROC follows the line's generated
                    // allocation to an indent detail and takes that detail's routing step. It then
                    // looks for the step whose SLNO is one higher in the same routing version, and
                    // that step's process is the next process. The last step gives -1 and NONE. A
                    // line whose generatedallocationid is -1 gets no NEXTPROC row at all, so its
                    // three next-process columns come back null.
                    Query = Query.Replace(":replaceforfirstrowsql", "top(1)");
                    // The Oracle slot is emptied here because TOP(1) already limits both applies
                    // on SQL Server.
                    Query = Query.Replace(":replaceforfirstroworacle", "");

                }
                else if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // On Oracle the SELECT stays bare in both applies. The item-party-detail apply
                    // depends on the row VDOCITPARTY, which is matched on item, SKU, header party,
                    // the line's first process (-1 when it has none) and a party type chosen from
                    // :moduleid. Three listed module ids map to types 0, 1 and 2, and every other
                    // value maps to 3. The apply takes a detail effective on the header's date,
                    // and that detail's source document supplies ItemPartyReferenceNumber and
                    // ItemPartyReferenceDate.
                    Query = Query.Replace(":replaceforfirstrowsql", "");
                    // The text starts with a space and "and" because it is appended directly after
                    // the last WHERE condition of each apply. Neither apply has an ORDER BY, so
                    // the query does not fix which matching row rownum keeps.
                    Query = Query.Replace(":replaceforfirstroworacle", " and rownum = 1");
                }
                else
                {
                    // With both slots emptied, each apply returns every matching row, and the
                    // outer query produces one output row per match for the same detail line.
                    Query = Query.Replace(":replaceforfirstrowsql", "");
                    Query = Query.Replace(":replaceforfirstroworacle", "");
                }


                // On Oracle the dummy party reference is cast to a fixed Nvarchar2 width. This
                // gives every apply branch the same column type.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // The placeholder fills DocumentPartyReferenceNumber in all four indent
                    // applies, indpre through indprepreprepre. indpre finds the indent line whose
                    // allocation was allotted to this detail line. Each later apply repeats that
                    // lookup with the previous apply's DocumentId and DocumentDetailId, so up to
                    // four steps of indent history are read. In these applies the party reference
                    // date is the literal 01-Jan-1899, and the detail quantities and serial are 0.
                    Query = Query.Replace(":replacerefrence", "cast('NONE' as Nvarchar2(100))");
                }
                else
                {
                    // The Pre, PrePre, PrePrePre and PrePrePrePre columns each pick their source
                    // from the header's business type. For three listed SelectionClassId values
                    // they read the indent applies; otherwise they read the PREDET chain over
                    // pending allocations. Missing values become '' for text, -1 for ids and
                    // quantities, 0 for serials and getdate() for dates. A line with no history
                    // therefore reports the current server time as its pre-document date.
                    Query = Query.Replace(":replacerefrence", "''");
                }

                // The last-purchase lookup uses OUTER APPLY with TOP(1), so it exists only off
                // Oracle. On Oracle the columns come back as fixed defaults: 01-Jan-1899 and 0.
                if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {

                    // The apply looks at documents in the session OU whose business type is in the
                    // two listed classes. For the line's item, it takes the latest one dated
                    // strictly before this header; TOP(1) with ORDER BY DOCUMENTDATE DESC keeps
                    // that row. A purchase on the same date as the header therefore does not
                    // count. If two documents share the latest date, or that document has several
                    // lines for the item, the query does not fix which one is returned.
                    No_of_Month_1_1 = @" outer apply (
select
    top(1) a.DOCUMENTDATE ,b.TRANSACTIONQUANTITY 
from
TMMHEAD a , TMMDETAIL  b , MBIZTRANSACTIONTYPE c
where a.DOCUMENTID=b.DOCUMENTID
and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID
 and c.BIZTRANSACTIONCLASSID in(-1799999918,-1499999974) --Class
and b.ITEMID=mmdetail.ITEMID
and a.ouid=:ouid
and a.DOCUMENTDATE<mmhead.DOCUMENTDATE order by a.DOCUMENTDATE desc
)lastpr
";
                    // isnull turns a missing earlier purchase into the date 01-Jan-1899 and the
                    // quantity 0. The fragment begins with a comma and ends without one. It sits
                    // between the NextProcessName column and the ChassisNumber column, which
                    // brings its own leading comma.
                    No_of_Month_1_2 = ",isnull(lastpr.documentdate,'01-Jan-1899') as LastPurchaseDate\r\n,isnull(lastpr.TransactionQuantity,0) as LastPurchaseQty\r\n";

                }
                else
                {
                    // A single space leaves nothing between the vpending apply and the ss apply,
                    // so the FROM clause still reads as one chain of applies.
                    No_of_Month_1_1 = " ";
                    // Oracle gets the same two column names as constants, so MMDocumentDetailDTO
                    // receives the same columns on every database.
                    No_of_Month_1_2 = @",'01-Jan-1899' as LastPurchaseDate,0.0 as LastPurchaseQty
";
                }

                // On Oracle the FROM-side text is only a space, so :ouid never enters the query
                // and the OU replacement below changes nothing there.
                Query = Query.Replace(":lastpurchasereplace", No_of_Month_1_1);
                Query = Query.Replace(":lastpurchasefieldreplace", No_of_Month_1_2);

                // :ouid appears only inside the last-purchase fragment. For that reason it is
                // replaced after that fragment has been inserted.
                Query = Query.Replace(":ouid", LoginDTO.WorkOUId.ToString());

                // Rows are ordered by document and then by line serial. Later code copies each
                // header's reference fields from MMDetailArray[0], so that first element is the
                // lowest serial.
                Query += " Order by mmdetail.DOCUMENTID,mmdetail.SLNO\r\n";

                // An id list longer than 11 characters or holding a comma, or any Oracle
                // database, has its values written straight into the text. Otherwise the single
                // id is bound as an int parameter: for example, "1234" is bound, while "1234,5678"
                // is inlined.
                if (DocumentIds.Length > 11 || DocumentIds.Contains(",") || LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // The second entry is the OU id value used as a parameter name, not the
                    // literal "ouid". Its own value is the same OU id.
                    string[] ParameterArray = new string[] { "documentid", LoginDTO.WorkOUId.ToString(), "moduleid" };
                    // ValueArray1 lines up by position with ParameterArray: first the cleaned
                    // DocumentIds, then the OU id string, then the module text. For DocumentIds
                    // "12,15", the :documentid slots receive 12,15 as written text, and :moduleid
                    // receives the module text, such as -1.
                    object[] ValueArray1 = { DocumentIds, stemploginClientId, method };
                    // The substitution runs twice. The same name appears more than once in the
                    // text, and a single pass may not replace every occurrence.
                    Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, ParameterArray, ValueArray1);
                    Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, ParameterArray, ValueArray1);
                    // Each row carries Cases and PCS, worked out from the line quantity and the
                    // item's CASECOUNT. Cases is the floor of quantity over case count, and PCS is
                    // the remainder: quantity 25 with case count 12 gives Cases 2 and PCS 25 - 24
                    // = 1. A case count of 0 is swapped for 1 only in the divisor, so quantity 25
                    // gives Cases 25. PCS is also 25, because the remainder step multiplies by the
                    // real count 0.
                    MMDocumentDetailDTOs = GenericDal.ExceuteSelectQuery<MMDocumentDetailDTO>(Query, LoginDTO, -1, -1, null);
                }
                else
                {
                    // Here both ids are bound as typed int values, so documentid can only be a
                    // single number, which is why any comma sends the list down the other branch.
                    // For example, "1234" becomes the int 1234, and a module text of -1 becomes
                    // the int -1.
                    string[,] ParameterArray1 = new string[,] { { "documentid", "int", DocumentIds.ToString() }, { "moduleid", "int", method.ToString() } };
                    string[] ParameterArray = new string[] { LoginDTO.WorkOUId.ToString() };
                    object[] ValueArray1 = { stemploginClientId };
                    Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, ParameterArray, ValueArray1);
                    Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, ParameterArray, ValueArray1);
                    // Rows have the same columns as in the inline branch. MaxSeason, MergeRate and
                    // MergeValue are per-document figures over the document's lines with
                    // stockposttype 2, repeated on every line. Two such lines, with actual
                    // quantity 2 at rate 10 and 3 at rate 5, give MergeRate 15 and MergeValue 35;
                    // a document without such lines gives nulls. TotalPendingQuantity sums this
                    // line's pending allocation rows for the header's business type, and is null
                    // when there are none.
                    MMDocumentDetailDTOs = GenericDal.ExceuteSelectQueryParameter<MMDocumentDetailDTO>(Query, ParameterArray1, LoginDTO, -1, -1, null);
                }

                // All enrichment below happens only when at least one line was found. With no
                // lines, the headers come back unchanged.
                if (MMDocumentDetailDTOs.Count != 0)
                {

                    // ItemId is built here and read only once, by the item feature lookup near the
                    // end. Lines with items 5, 7 and 5 give "5,7,5", with the first id written
                    // without a leading comma. The list holds ids from every document, not only
                    // from one header.
                    for (int i = 0; i < MMDocumentDetailDTOs.Count; i++)
                    {
                        if (i == 0)
                        {
                            ItemId = Convert.ToString(MMDocumentDetailDTOs[0].ItemId);
                        }
                        else
                        {
                            ItemId = ItemId + "," + MMDocumentDetailDTOs[i].ItemId;
                        }
                    }


                    // Each row links one reason to one detail line of the listed documents. It
                    // carries that line's stock post type, posted cost, rates, quantity, remarks,
                    // rate UOM, SKU and the SKU's process. The process is a left join, so an SKU
                    // without a process still yields a row with null process fields; the other
                    // tables are inner joins. Both IN lists receive the same cleaned ids.
                    String ItemReasonDetailQuery = @"select 
            itemrea.OBJECTHEADERID as DocumentId,
            itemrea.OBJECTID as DocumentDetailId,
            itemrea.REJECTEDQUANTITY as ReasonRejectedQuantity,
            itemrea.REWORKQUANTITY as ReasonReworkQuantity,
            itemrea.GOODQUANTITY as ReasonGoodQiantity,
            itemrea.REMARKS as ItemReasonRemarks,
            i.ITEMCODE as ItemCode,
            i.ITEMNAME as ItemName,
            reason.REASONCODE as ReasonCode,
            reason.REASONNAME as ReasonName,
            reason.REMARKS as ReasonRemarks,
            h.DOCUMENTNUMBER as DocumentNumber,
            h.DOCUMENTDATE as DocumentDate,
            c.stockposttype as StockPostType,
            c.ITEMPOSTEDCOST AS ItemPostedCost,
            c.RATE as Rate,
            c.RATEFC as RateFC,
            c.TransactionActualQuantity as TransactionActualQuantity,
            c.REMARKS as Remarks,
            c.TRANSACTIONRATEUOMID as UOMId,
            u.UOMCODE as UOMCode,
            u.UOMNAME as UOMName,
            sku.SKUID as SKUId,
            sku.SKUCODE as SKUCode,
            sku.SKUNAME as SKUName,
            skuprocess.PROCESSID as SKUProcessId,
            skuprocess.PROCESSCODE as SKUProcessCode,
            skuprocess.PROCESSNAME as SKUProcessName
            from
            TITEMREASON itemrea, 
            MREASON reason,
            TMMDETAIL c,
           -- LEFT OUTER JOIN vwrouting PP ON (C.skuid=PP.OUTPUTSKUID and c.itemid=pp.outputitemid and pp.Fromdate<=getdate() and pp.todate>=getdate())
            --LEFT OUTER JOIN MPROCESS skuprocess ON ( PP.PROCESSID=skuprocess.PROCESSID),
            MITEM i,
            TMMHEAD h,
            MUOM u,
            MSKU sku
LEFT OUTER JOIN MPROCESS skuprocess ON ( sku.PROCESSID=skuprocess.PROCESSID)
            where 1=1
            and itemrea.REASONID=reason.REASONId
            and itemrea.OBJECTHEADERTYPEID=-1899997952
            and itemrea.OBJECTTYPEID=-1899997854
            and itemrea.OBJECTID =c.DOCUMENTDETAILID
            and c.ITEMID=i.itemid
            and c.DOCUMENTID=h.documentid
            and u.UOMID=c.TRANSACTIONRATEUOMID
            and c.skuid=sku.skuid
and itemrea.objectheaderid in (:documentids) 
            and c.documentid in (:documentids) 
";

                    // The reason query is a literal IN over the cleaned id list. It relies on the
                    // earlier strip to keep it a plain number list.
                    ItemReasonDetailQuery = ItemReasonDetailQuery.Replace(":documentids", DocumentIds.ToString());
                    // The reason query runs as plain text with the ids already written in; no
                    // parameter array is passed.
                    List<MMItemReasonDetailDTO> MMItemReasonDetailDTOs = GenericDal.ExceuteSelectQuery<MMItemReasonDetailDTO>(ItemReasonDetailQuery, LoginDTO, -1, -1, null);
                    // Unlike the helper results further down, this assignment runs even when no
                    // reason rows came back. Every line therefore ends with a non-null reason
                    // list, which is empty when it has none.
                    for (int i = 0; i < MMDocumentDetailDTOs.Count; i++)
                    {
                        // Reasons are matched to lines by detail id alone.
                        MMDocumentDetailDTOs[i].MMItemReasonDetailDTOs = MMItemReasonDetailDTOs.FindAll(DTO => DTO.DocumentDetailId == MMDocumentDetailDTOs[i].MMDetailId);
                    }

                    // This query has no filter and no :documentids placeholder, so the Replace
                    // below changes nothing. Item parameter rows are loaded for every item and
                    // then matched in memory by ItemId.
                    String ItemDetailReportQuery = @"
select
b.ITEMID as ItemId,
b.ITEMCODE AS ItemCode,
b.ITEMNAME as ItemName,
c.PARAMETERCODE as ParameterCode,
c.PARAMETERNAME as ParameterName,
u.UOMCODE as UOMCode,
a.INPUTTEXT InputText,
a.STANDARDTEXT as  StandardText
from MITEMDETAIL a,MITEM b,MPARAMETER c,MUOM u
where 1=1
and a.ITEMID =b.ITEMID
and a.PARAMETERID =c.PARAMETERID
and a.UOMID =u.UOMID   
";
                    ItemDetailReportQuery = ItemDetailReportQuery.Replace(":documentids", DocumentIds.ToString());
                    // All item parameter rows are read into memory once and shared by the loop
                    // below.
                    List<ItemDetailReportDTO> ItemDetailReportDTO = GenericDal.ExceuteSelectQuery<ItemDetailReportDTO>(ItemDetailReportQuery, LoginDTO, -1, -1, null);
                    // This loop also runs whatever the result, so each line gets a list, empty
                    // when its item has no parameter rows. Two lines of the same item receive
                    // separate lists that hold the same row objects.
                    for (int i = 0; i < MMDocumentDetailDTOs.Count; i++)
                    {
                        MMDocumentDetailDTOs[i].ItemDetailReportArray = ItemDetailReportDTO.FindAll(DTO => DTO.ItemId == MMDocumentDetailDTOs[i].ItemId);
                    }

                    // This step may return a different list object. Every later step works on the
                    // returned list.
                    MMDocumentDetailDTOs = GetStreamLinedTMMParameterDetail(DocumentIds, MMDocumentHeadDTO, MMDocumentDetailDTOs, LoginDTO, GenericDal, CommonFunctionFrameDAL);

                    List<MMDocumentProcessDTO> MMDocumentProcessDTOs1 = new List<MMDocumentProcessDTO>();
                    // The process helper receives the same cleaned DocumentIds. Its rows are
                    // matched to lines by detail id only, without comparing document ids.
                    MMDocumentProcessDTOs1 = GetStreamLinedMMDetailProcess(DocumentIds, LoginDTO, GenericDal, CommonFunctionFrameDAL);
                    // When the helper returns nothing, the loop is skipped and each line keeps
                    // whatever MMDetailProcessArray it already had.
                    if (MMDocumentProcessDTOs1.Count != 0)
                    {
                        for (int i = 0; i < MMDocumentDetailDTOs.Count; i++)
                        {
                            MMDocumentDetailDTOs[i].MMDetailProcessArray = MMDocumentProcessDTOs1.FindAll(DTO => DTO.DocumentDetailId == MMDocumentDetailDTOs[i].MMDetailId);
                        }
                    }
                    List<MMDocumentScheduleDTO> ScheduleArray = new List<MMDocumentScheduleDTO>();
                    // Schedules are fetched once for all documents and then split per line by
                    // detail id.
                    ScheduleArray = GetStreamLinedMMDetailSchedule(DocumentIds, LoginDTO, GenericDal, CommonFunctionFrameDAL);
                    // When no schedule rows come back, no line is given a schedule list. This is
                    // why the month labelling further down checks each list for null before
                    // reading it.
                    if (ScheduleArray.Count != 0)
                    {
                        for (int i = 0; i < MMDocumentDetailDTOs.Count; i++)
                        {
                            MMDocumentDetailDTOs[i].MMScheduleArray = ScheduleArray.FindAll(MMDocumentScheduleDTO => MMDocumentScheduleDTO.DocumentDetailId == MMDocumentDetailDTOs[i].MMDetailId);
                        }
                    }
                    List<MMDocumentCostCenterAllocationDTO> CostCenterAllocationlist = new List<MMDocumentCostCenterAllocationDTO>();
                    CostCenterAllocationlist = GetStreamLinedMMDetailCostCenterAllocation(DocumentIds, LoginDTO, GenericDal, CommonFunctionFrameDAL);
                    if (CostCenterAllocationlist.Count != 0)
                    {
                        for (int i = 0; i < MMDocumentDetailDTOs.Count; i++)
                        {
                            // Allocations are paired with lines through
                            // CostCenterAllocationObjectId, which is compared to the line's detail
                            // id. When there are no rows, lines keep their previous value.
                            MMDocumentDetailDTOs[i].MMCostCenterAllocationArray = CostCenterAllocationlist.FindAll(CostCenterAllocDTO => CostCenterAllocDTO.CostCenterAllocationObjectId == MMDocumentDetailDTOs[i].MMDetailId);
                        }
                    }
                    // This is always true at this point, because the enclosing block already
                    // requires lines.
                    if (MMDocumentDetailDTOs.Count != 0)
                    {
                        // Every header gets a list here, empty when none of the loaded lines
                        // carries its MMHeadId. All later per-header loops read
                        // MMDetailArray.Count without a null check and rely on this assignment.
                        for (int i = 0; i < MMDocumentHeadDTO.Count; i++)
                        {
                            // FindAll copies references, so a header's MMDetailArray and
                            // MMDocumentDetailDTOs hold the same line objects. Child lists that
                            // later stages set through MMDocumentDetailDTOs therefore appear under
                            // the headers as well.
                            MMDocumentHeadDTO[i].MMDetailArray = MMDocumentDetailDTOs.FindAll(DetailDTO => DetailDTO.DocumentId == MMDocumentHeadDTO[i].MMHeadId);
                            // A header with no loaded lines keeps its own reference fields.
                            if (MMDocumentHeadDTO[i].MMDetailArray.Count != 0)
                            {
                                MMDocumentHeadDTO[i].ItemPartyReferenceNumber = MMDocumentHeadDTO[i].MMDetailArray[0].ItemPartyReferenceNumber;
                                MMDocumentHeadDTO[i].ItemPartyReferenceDate = MMDocumentHeadDTO[i].MMDetailArray[0].ItemPartyReferenceDate;
                            }
                        }
                    }
                    // Each schedule date is labelled against the calendar month of its header
                    // date. For example, a header dated 15 March gives the range 1 March to 31
                    // March. A date inside that range is CurrentMonth, a date after it is
                    // NextMonth, and a date before it is PreviousMonth.
                    for (int i = 0; i < MMDocumentHeadDTO.Count; i++)
                    {
                        // The time of day is dropped, but dtDate is midnight of the last day. A
                        // schedule date later on that day, with a time part, counts as NextMonth.
                        DateTime sDate = new DateTime(MMDocumentHeadDTO[i].MMHeadDate.Year, MMDocumentHeadDTO[i].MMHeadDate.Month, 1);
                        // dtDate is the last day of the header's month. For a header in February
                        // of a leap year, sDate is the 1st, AddMonths(1) gives the 1st of March,
                        // and AddDays(-1) gives the 29th.
                        DateTime dtDate = sDate.AddMonths(1).AddDays(-1);
                        for (int j = 0; j < MMDocumentHeadDTO[i].MMDetailArray.Count; j++)
                        {
                            // A line has a null list here only when the schedule helper returned
                            // no rows at all for the whole report.
                            if (MMDocumentHeadDTO[i].MMDetailArray[j].MMScheduleArray != null)
                            {
                                for (int k = 0; k < MMDocumentHeadDTO[i].MMDetailArray[j].MMScheduleArray.Count; k++)
                                {
                                    // The week number is set for every schedule row, whatever
                                    // month label it receives. The common-function helper computes
                                    // it from the schedule date and the login.
                                    MMDocumentHeadDTO[i].MMDetailArray[j].MMScheduleArray[k].Week = CommonFunctionFrameDAL.FindWeekNumber(MMDocumentHeadDTO[i].MMDetailArray[j].MMScheduleArray[k].MMScheduleScheduleDate, LoginDTO);
                                    if (MMDocumentHeadDTO[i].MMDetailArray[j].MMScheduleArray[k].MMScheduleScheduleDate >= sDate && MMDocumentHeadDTO[i].MMDetailArray[j].MMScheduleArray[k].MMScheduleScheduleDate <= dtDate)
                                    {
                                        MMDocumentHeadDTO[i].MMDetailArray[j].MMScheduleArray[k].Month = "CurrentMonth";
                                    }
                                    else if (MMDocumentHeadDTO[i].MMDetailArray[j].MMScheduleArray[k].MMScheduleScheduleDate > dtDate)
                                    {
                                        MMDocumentHeadDTO[i].MMDetailArray[j].MMScheduleArray[k].Month = "NextMonth";
                                    }
                                    else
                                    {
                                        MMDocumentHeadDTO[i].MMDetailArray[j].MMScheduleArray[k].Month = "PreviousMonth";
                                    }
                                }
                            }
                        }
                    }

                    // Lots are fetched with one query per header. The query groups by line to give
                    // the min and max lot id and lot number.
                    for (int xx = 0; xx < MMDocumentHeadDTO.Count; xx++)
                    {
                        // A line with no lot detail rows produces no group, so its lot fields stay
                        // unchanged. MIN and MAX of lotnumber follow the column's own ordering; if
                        // lotnumber is a text column, "9" sorts after "10".
                        string Query2 = @"select 
               b.documentdetailid as DocumentDetailId,
               MIN(c.lotid) as LotId,
               MAX(c.lotid) as MaxLotId,
               MIN(d.lotnumber) as LotNumber,
               MAX(d.lotnumber) as MaxLotNumber
            from tmmhead a,tmmdetail b,tlotdetail c,tlot d
            where a.documentid=b.documentid
               and b.documentid=c.objectheaderid
               and b.documentdetailid=c.objectid
               and c.lotid=d.lotid
               and a.DOCUMENTID=:documentid 
            group by 
               b.documentdetailid 
";

                        // The header id is bound as an int, so this per-header lot query is never
                        // built by text substitution.
                        string[,] ParameaterArray2 = new string[,] { { "documentid", "int", MMDocumentHeadDTO[xx].MMHeadId.ToString() } };
                        // The grouped rows are read into PackDetailReportDTO and copied onto this
                        // header's lines below.
                        List<PackDetailReportDTO> PackDetailReportDTO = GenericDal.ExceuteSelectQueryParameter<PackDetailReportDTO>(Query2, ParameaterArray2, LoginDTO, -1, -1, null);
                        for (int i = 0; i < MMDocumentHeadDTO[xx].MMDetailArray.Count; i++)
                        {
                            // Each line of this header finds its grouped row by detail id, and
                            // each lookup scans the whole result for the header.
                            List<PackDetailReportDTO> LotDTO = PackDetailReportDTO.FindAll(DTO => DTO.DocumentDetailId == MMDocumentHeadDTO[xx].MMDetailArray[i].MMDetailId);
                            // Lot fields are set only when exactly one grouped row exists for the
                            // line. The grouping by detail id ensures there is never more than
                            // one.
                            if (LotDTO.Count == 1)
                            {
                                MMDocumentHeadDTO[xx].MMDetailArray[i].PackNumber = LotDTO[0].PackNumber;
                                // LotId and LotNumber hold the lowest values, and MaxLotId and
                                // MaxLotNumber the highest. A line with lots 10 and 12 gets LotId
                                // 10 and MaxLotId 12, and a line with a single lot gets the same
                                // value in both.
                                MMDocumentHeadDTO[xx].MMDetailArray[i].LotId = LotDTO[0].LotId;
                                MMDocumentHeadDTO[xx].MMDetailArray[i].LotNumber = LotDTO[0].LotNumber;
                                MMDocumentHeadDTO[xx].MMDetailArray[i].MaxLotId = LotDTO[0].MaxLotId;
                                MMDocumentHeadDTO[xx].MMDetailArray[i].MaxLotNumber = LotDTO[0].MaxLotNumber;
                            }
                        }
                    }

                    String Query1 = "";
                    // The detail-id list starts with -1, so the IN list is never empty even for a
                    // header with no lines.
                    String MMDocumentDetailIds2 = "-1";

                    for (int i = 0; i < MMDocumentHeadDTO.Count; i++)
                    {
                        for (int j = 0; j < MMDocumentHeadDTO[i].MMDetailArray.Count; j++)
                        {
                            MMDocumentDetailIds2 = MMDocumentDetailIds2 + "," + MMDocumentHeadDTO[i].MMDetailArray[j].MMDetailId;
                        }
                        List<DocPackDetailDTO> Query1DocPackDetailDTO = new List<DocPackDetailDTO>();
                        // Oracle has no ORDER BY (SELECT 1) and no TOP, so it uses its own form
                        // with rownum and packnumberid ordering. The SQL Server form uses TOP(1).
                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                        {
                            // Grouping includes PACKDETAILID, so each row stands for one pack
                            // detail with its pack, lot, bin, packing, line rate and tariff
                            // fields. SlNo ranks rows by pack number id, so rows of one pack share
                            // a SlNo. SerialNo numbers every row, and PackSlNo restarts at 1 for
                            // each pack number. packsum adds up net and gross weight per pack
                            // number over the listed lines. Inner joins to lot, pack, bin, line
                            // and tariff leave out pack rows that lack any of them.
                            Query1 = @"Select 
            dense_Rank() over(order by packnumber.packnumberid) as SlNo,
            ROW_NUMBER() OVER(ORDER BY (packnumber.packnumberid)) AS SerialNo,
            row_number() OVER(PARTITION BY packnumber.packnumberid ORDER BY (packnumber.packnumberid)) AS PackSlNo,
             packdetail.ObjectId as PackDocumentDetailId,
            packing.PACKINGNUMBER as PackingNumber,
             packnumber.ItemId as ItemId,
             item.ITEMCODE as ItemCode,
             item.ITEMNAME as ItemName,
             packnumber.SKUId as SKUId,
             sku.SKUCODE as SKUCode,
             sku.SKUNAME as SKUName,
             CAST((sum(packdetail.GrossWeight)) AS DOUBLE PRECISION) as PackDetailTotalGrossWeight,
             CAST((sum(packdetail.NetWeight)) AS DOUBLE PRECISION) as PackDetailTotalNetWeight,
             CAST((sum(packdetail.Quantity)) AS DOUBLE PRECISION) as PackDetailQuantity,
             min(packdetail.ExciseSlno) as CEXMinNumber,
             max(packdetail.ExciseSlno) as CEXMaxNumber,
             min(packnumber.PACKNUMBER) as MINPackNumber,
             max(packnumber.PACKNUMBER) as MAXPackNumber,
          
             max(lot.LotNumber) as PackLotNumber,
             count(packnumber.PACKNUMBER) as NumberOfPacks,
             max(packing.PackDimension) as PackDimension,
             CAST((sum(packing.TareWeight)) AS DOUBLE PRECISION) as TareWeight
             ,pack.PACKNAME as PackName 
             ,CAST((sum(packing.TOTALNETWEIGHT)) AS DOUBLE PRECISION) as PackingTotalNetWeight 
             ,CAST((sum(packing.totalgrossweight)) AS DOUBLE PRECISION) as PackingTotalGrossWeight, 
              bin.binnumber as BINNumber,
              detail.ratefc as RateFC,
              packsum.netsum as PackNetWeight,
              packsum.GrossSum as PackGrossWeight,
              solvofen.DUTYTARIFFCODE as SOLVOFENCode,
              solvofen.DUTYTARIFFNAME as SOLVOFENName,
              detail.TRANSACTIONACTUALQUANTITY as TransactionActualQuantity,
              detail.ITEMBASICVALUEFC as ItemBasicValueFC
           from 
             TPACKDETAIL packdetail
            left outer join(select
            packnumber.packnumberid,
            sum(packdetail.NetWeight) NetSum,
            sum(packdetail.GrossWeight) GrossSum,
            dense_Rank() over(order by packnumber.packnumberid) as SlNo
            from
            TPACKDETAIL packdetail, tPackNumber packnumber
            where 1=1
            and packdetail.PackNumberId = packnumber.packnumberId
            and packdetail.ObjectId in( :documentdetailid )
             group by  packnumber.packnumberid
             )packsum on(packdetail.PackNumberId = packsum.packnumberId)
          ,tPackNumber packnumber
        
          outer APPLY(SELECT  packing.* FROM tPacking packing, TPACKDETAIL pdtl WHERE    pdtl.OBJECTHEADERTYPEID=-1399999916 and pdtl.PACKNUMBERID= packnumber.PACKNUMBERID and  packing.PACKINGID= pdtl.OBJECTHEADERID and ROWNUM<=1) Packing,
            mItem item, mSKU sku, tLot lot, mPack pack,mbin bin,TMMDETAIL detail,MDUTYTARIFF solvofen
           where 
             packdetail.ObjectHeaderTypeId = -1899997952 
             and packdetail.ObjectTypeId = -1899997854 
             and packdetail.ObjectHeaderId = :documentid 
             and packdetail.ObjectId in( :documentdetailid )
             and packdetail.PackNumberId = packnumber.packnumberId
          
             and packdetail.ITEMID=item.itemid
             and packnumber.SKUId = sku.skuId
             and packnumber.LotId = lot.lotId
             and packnumber.PackId = pack.packId
             and packnumber.BINID=bin.binid
             and packdetail.ObjectId=detail.documentdetailid
             and item.DUTYTARIFFID=solvofen.DUTYTARIFFID
           Group by 
             packdetail.ObjectId,packnumber.ItemId,item.itemCode,item.itemName,packnumber.SKUId,sku.skuCode,sku.skuName,pack.PACKNAME ,packdetail.PACKDETAILID,packnumber.packnumberid,packing.PACKINGNUMBER,bin.binnumber,detail.ratefc,packsum.netsum,packsum.GrossSum,solvofen.DUTYTARIFFCODE,solvofen.DUTYTARIFFNAME,
             detail.TRANSACTIONACTUALQUANTITY,detail.ITEMBASICVALUEFC
            order by packnumber.PackNumberId
";
                        }
                        else
                        {
                            // The SQL Server form returns the same columns. ORDER BY (SELECT 1)
                            // gives SerialNo and PackSlNo no defined order, so their numbering
                            // follows whatever order the engine produces, while SlNo still ranks
                            // by pack number id. The Packing apply keeps one packing row, linked
                            // to the pack number through a pack detail of the listed header type.
                            Query1 = @"Select 
            dense_Rank() over(order by packnumber.packnumberid) as SlNo,
            ROW_NUMBER() OVER(ORDER BY (SELECT 1)) AS SerialNo,
            row_number() OVER(PARTITION BY packnumber.packnumberid ORDER BY (SELECT 1)) AS PackSlNo,
             packdetail.ObjectId as PackDocumentDetailId,
            packing.PACKINGNUMBER as PackingNumber,
             packnumber.ItemId as ItemId,
             item.ITEMCODE as ItemCode,
             item.ITEMNAME as ItemName,
             packnumber.SKUId as SKUId,
             sku.SKUCODE as SKUCode,
             sku.SKUNAME as SKUName,
             CAST((sum(packdetail.GrossWeight)) AS DOUBLE PRECISION) as PackDetailTotalGrossWeight,
             CAST((sum(packdetail.NetWeight)) AS DOUBLE PRECISION) as PackDetailTotalNetWeight,
             CAST((sum(packdetail.Quantity)) AS DOUBLE PRECISION) as PackDetailQuantity,
             min(packdetail.ExciseSlno) as CEXMinNumber,
             max(packdetail.ExciseSlno) as CEXMaxNumber,
             min(packnumber.PACKNUMBER) as MINPackNumber,
             max(packnumber.PACKNUMBER) as MAXPackNumber,
          
             max(lot.LotNumber) as PackLotNumber,
             count(packnumber.PACKNUMBER) as NumberOfPacks,
             max(packing.PackDimension) as PackDimension,
             CAST((sum(packing.TareWeight)) AS DOUBLE PRECISION) as TareWeight
             ,pack.PACKNAME as PackName 
             ,CAST((sum(packing.TOTALNETWEIGHT)) AS DOUBLE PRECISION) as PackingTotalNetWeight 
             ,CAST((sum(packing.totalgrossweight)) AS DOUBLE PRECISION) as PackingTotalGrossWeight, 
              bin.binnumber as BINNumber,
              detail.ratefc as RateFC,
              packsum.netsum as PackNetWeight,
              packsum.GrossSum as PackGrossWeight,
              solvofen.DUTYTARIFFCODE as SOLVOFENCode,
              solvofen.DUTYTARIFFNAME as SOLVOFENName,
              detail.TRANSACTIONACTUALQUANTITY as TransactionActualQuantity,
              detail.ITEMBASICVALUEFC as ItemBasicValueFC
           from 
             TPACKDETAIL packdetail
            left outer join(select
            packnumber.packnumberid,
            sum(packdetail.NetWeight) NetSum,
            sum(packdetail.GrossWeight) GrossSum,
            dense_Rank() over(order by packnumber.packnumberid) as SlNo
            from
            TPACKDETAIL packdetail, tPackNumber packnumber
            where 1=1
            and packdetail.PackNumberId = packnumber.packnumberId
            and packdetail.ObjectId in( :documentdetailid )
             group by  packnumber.packnumberid
             )packsum on(packdetail.PackNumberId = packsum.packnumberId)
          ,tPackNumber packnumber
        
          outer APPLY(SELECT top(1) packing.* FROM tPacking packing, TPACKDETAIL pdtl WHERE    pdtl.OBJECTHEADERTYPEID=-1399999916 and pdtl.PACKNUMBERID= packnumber.PACKNUMBERID and  packing.PACKINGID= pdtl.OBJECTHEADERID) Packing,
            mItem item, mSKU sku, tLot lot, mPack pack,mbin bin,TMMDETAIL detail,MDUTYTARIFF solvofen
           where 
             packdetail.ObjectHeaderTypeId = -1899997952 
             and packdetail.ObjectTypeId = -1899997854 
             and packdetail.ObjectHeaderId = :documentid 
             and packdetail.ObjectId in( :documentdetailid )
             and packdetail.PackNumberId = packnumber.packnumberId
          
             and packdetail.ITEMID=item.itemid
             and packnumber.SKUId = sku.skuId
             and packnumber.LotId = lot.lotId
             and packnumber.PackId = pack.packId
             and packnumber.BINID=bin.binid
             and packdetail.ObjectId=detail.documentdetailid
             and item.DUTYTARIFFID=solvofen.DUTYTARIFFID
           Group by 
             packdetail.ObjectId,packnumber.ItemId,item.itemCode,item.itemName,packnumber.SKUId,sku.skuCode,sku.skuName,pack.PACKNAME ,packdetail.PACKDETAILID,packnumber.packnumberid,packing.PACKINGNUMBER,bin.binnumber,detail.ratefc,packsum.netsum,packsum.GrossSum,solvofen.DUTYTARIFFCODE,solvofen.DUTYTARIFFNAME,
             detail.TRANSACTIONACTUALQUANTITY,detail.ITEMBASICVALUEFC
            order by packnumber.PackNumberId
";
                        }
                        // Length > 11 means the list holds more than the initial -1 and one id.
                        // Such a list is inlined. A single-id list is bound as an nvarchar(2000).
                        if (MMDocumentDetailIds2.Length > 11)
                        {
                            // For example, "-1,101,102" has 10 characters and takes the bound
                            // branch below. "-1,1001,1002" has 12 characters and is written into
                            // the text here together with the header id.
                            string[] Pack1ParameterArray = new string[] { "documentid", "documentdetailid" };
                            // The values pair by position: the header id goes with documentid and
                            // the id list with documentdetailid.
                            object[] Pack1ValueArray = new object[] { MMDocumentHeadDTO[i].MMHeadId, MMDocumentDetailIds2 };
                            Query1 = CommonFunctionFrameDAL.ChangedByNamedParam(Query1, Pack1ParameterArray, Pack1ValueArray);
                            Query1DocPackDetailDTO = GenericDal.ExceuteSelectQuery<DocPackDetailDTO>(Query1, LoginDTO, -1, -1, null);
                        }
                        else
                        {
                            // documentid is bound as an int, and the id list is bound as one
                            // nvarchar(2000) value for :documentdetailid.
                            string[,] Pack1ParameterArray = new string[,] { { "documentid", "int", MMDocumentHeadDTO[i].MMHeadId.ToString() }, { "documentdetailid", "nvarchar(2000)", MMDocumentDetailIds2.ToString() } };
                            Query1DocPackDetailDTO = GenericDal.ExceuteSelectQueryParameter<DocPackDetailDTO>(Query1, Pack1ParameterArray, LoginDTO, -1, -1, null);
                        }

                        for (int j = 0; j < MMDocumentHeadDTO[i].MMDetailArray.Count; j++)
                        {
                            // This line's rows keep the query's pack-number order, so the first
                            // one is the row with the smallest pack number id.
                            List<DocPackDetailDTO> FinalQuery1DocPackDetailDTO = Query1DocPackDetailDTO.FindAll(DTO => DTO.PackDocumentDetailId == MMDocumentHeadDTO[i].MMDetailArray[j].MMDetailId);

                            // Every line gets this list, empty when it has no pack rows, so
                            // NewDocPackDetailDTOs is non-null on every line after this loop.
                            MMDocumentHeadDTO[i].MMDetailArray[j].NewDocPackDetailDTOs = FinalQuery1DocPackDetailDTO;
                            // The aggregate line fields come from the first pack row.
                            // MMDetailTransactionQuantity is overwritten from the pack row's
                            // TransactionQuantity, which this query does not select.
                            if (FinalQuery1DocPackDetailDTO.Count != 0)
                            {
                                // Because grouping includes PACKDETAILID, the values copied below
                                // describe only that first pack detail row. NumberOfPacks, for
                                // instance, is the count inside that one row's group.
                                MMDocumentHeadDTO[i].MMDetailArray[j].PackDetailTotalGrossWeight = FinalQuery1DocPackDetailDTO[0].PackDetailTotalGrossWeight;
                                MMDocumentHeadDTO[i].MMDetailArray[j].PackDetailTotalNetWeight = FinalQuery1DocPackDetailDTO[0].PackDetailTotalNetWeight;
                                MMDocumentHeadDTO[i].MMDetailArray[j].CEXMinNumber = FinalQuery1DocPackDetailDTO[0].CEXMinNumber;
                                MMDocumentHeadDTO[i].MMDetailArray[j].CEXMaxNumber = FinalQuery1DocPackDetailDTO[0].CEXMaxNumber;
                                MMDocumentHeadDTO[i].MMDetailArray[j].MINPackNumber = FinalQuery1DocPackDetailDTO[0].MINPackNumber;
                                MMDocumentHeadDTO[i].MMDetailArray[j].MAXPackNumber = FinalQuery1DocPackDetailDTO[0].MAXPackNumber;
                                MMDocumentHeadDTO[i].MMDetailArray[j].NumberOfPacks = FinalQuery1DocPackDetailDTO[0].NumberOfPacks;
                                MMDocumentHeadDTO[i].MMDetailArray[j].PackLotNumber = FinalQuery1DocPackDetailDTO[0].PackLotNumber;
                                MMDocumentHeadDTO[i].MMDetailArray[j].MMDetailTransactionQuantity = FinalQuery1DocPackDetailDTO[0].TransactionQuantity;
                                MMDocumentHeadDTO[i].MMDetailArray[j].MAXPackDimension = FinalQuery1DocPackDetailDTO[0].PackDimension;
                                MMDocumentHeadDTO[i].MMDetailArray[j].PackDimension = FinalQuery1DocPackDetailDTO[0].PackDimension;
                                // TotalTareWeight is the summed tare of the packing rows in that
                                // first row's group.
                                MMDocumentHeadDTO[i].MMDetailArray[j].TotalTareWeight = FinalQuery1DocPackDetailDTO[0].TareWeight;
                                MMDocumentHeadDTO[i].MMDetailArray[j].PackName = FinalQuery1DocPackDetailDTO[0].PackName;
                                // The packing net and gross totals likewise come from the group of
                                // that first row only.
                                MMDocumentHeadDTO[i].MMDetailArray[j].PackingTotalNetWeight = FinalQuery1DocPackDetailDTO[0].PackingTotalNetWeight;
                                MMDocumentHeadDTO[i].MMDetailArray[j].PackingTotalGrossWeight = FinalQuery1DocPackDetailDTO[0].PackingTotalGrossWeight;

                            }
                        }
                        // The list is reset per header, so each pack query covers only the current
                        // header's lines.
                        MMDocumentDetailIds2 = "-1";
                    }
                    Query1 = "";
                    MMDocumentDetailIds2 = "-1";
                    {
                        // The second pass again runs one query per header, this time building a
                        // per-pack list with allocation history. The list is stored on the header,
                        // and a slice of it on each line.
                        for (int i = 0; i < MMDocumentHeadDTO.Count; i++)
                        {
                            for (int j = 0; j < MMDocumentHeadDTO[i].MMDetailArray.Count; j++)
                            {
                                MMDocumentDetailIds2 = MMDocumentDetailIds2 + "," + MMDocumentHeadDTO[i].MMDetailArray[j].MMDetailId;
                            }
                            List<DocPackDetailDTO> HeadDocPackDetailDTO = new List<DocPackDetailDTO>();
                            {
                                // This is the per-pack list for the header. Each PackDetail row
                                // also carries the one- and two-step allocation history found
                                // through PRE and PREPRE.
                                Query1 = @"Select  
              packdetail.ObjectHeaderId as PackDocumentId,
              row_number() over(order by packdetail.ObjectId) as PackDetailSlNo, 
              packdetail.ObjectId as PackDocumentDetailId, 
              packnumber.ItemId as ItemId, 
              item.ITEMCODE as ItemCode, 
              item.ITEMNAME as ItemName, 
              packnumber.SKUId as SKUId, 
              sku.SKUCODE as SKUCode, 
              sku.SKUNAME as SKUName, 
              CAST((max(packdetail.GrossWeight)) AS DOUBLE PRECISION) as PackDetailTotalGrossWeight, 
              CAST((max(packdetail.NetWeight)) AS DOUBLE PRECISION) as PackDetailTotalNetWeight, 
           CAST((max(packing.TOTALNETWEIGHT)) AS DOUBLE PRECISION) as PackingTotalNetWeight , 
   CAST((max(packing.totalgrossweight)) AS DOUBLE PRECISION) as PackingTotalGrossWeight, 
              min(packdetail.ExciseSlno) as CEXMinNumber, 
              max(packdetail.ExciseSlno) as CEXMaxNumber, 
               (packnumber.PACKNUMBER) as PackNumber, 
              min(packnumber.PACKNUMBER) as MINPackNumber, 
              max(packnumber.PACKNUMBER) as MAXPackNumber, 
              (lot.LotNumber) as PackLotNumber, 
              packnumber.LotId as PackLotId, 
              count(packnumber.PACKNUMBER) as NumberOfPacks, 
              packdetail.Quantity as Quantity, 
               packdetail.GoodQuantity as GoodQuantity, 
               packdetail.RejectedQuantity as RejectedQuantity, 
              lot.LotDate as PackLotDate, 
           packing.PACKDIMENSION as PackDimension, 
            
   mmdetail.itemnetweight as ItemNetWeight, 
   mmdetail.transactionactualquantity as TransactionActualQuantity, 

              item.STOCKUOMID as UOMId,  
              uom.UOMCODE as UOMCode,  
              uom.UOMNAME as UOMName,  
           PRE.DocumentNumber as PreDocumentNumber, 
           PRE.DocumentDate as PreDocumentDate, 
           PRE.DocumentPartyReferenceDate as PrePartyReferenceDate, 
           PRE .DocumentPartyReferenceNumber as PrePartyReferenceNumber, 
           PREPRE.DocumentNumber as PrePreDocumentNumber, 
           PREPRE.DocumentDate as PrePreDocumentDate, 
           PREPRE.DocumentPartyReferenceDate as PrePrePartyReferenceDate, 
           PREPRE .DocumentPartyReferenceNumber as PrePrePartyReferenceNumber 
            from  
              TPackDetail packdetail 
           
           :packremarks 
               TPackNumber packnumber,MItem item,MSKU sku,TLot lot,MPack pack,MUOM uom, 
            TMMDETAIL mmdetail 
               LEFT OUTER JOIN ( Select 
                   mmhead.DOCUMENTID as DocumentId, 
                   mmhead.DOCUMENTDATE as DocumentDate, 
                   mmhead.DOCUMENTNUMBER as DocumentNumber, 
                   mmhead.REFERENCENUMBER as DocumentReferenceNumber, 
                   mmhead.REFERENCEDATE as DocumentReferenceDate, 
                   mmhead.PARTYREFERENCENUMBER as DocumentPartyReferenceNumber, 
                   mmhead.PARTYREFERENCEDATE as DocumentPartyReferenceDate, 
                   muser.USERNAME as DocumentModifiedBy, 
                   mmhead.MODIFIEDON as DocumentModifiedOn, 
                   tmmd.DOCUMENTDETAILID AS DocumentDetailId, 
                   allocation1.ObjectHeaderId as ObjectHeaderId, 
                   allocation1.ObjectId as ObjectId, 
                   allocation.Quantity as AllocationQuantity, 
                   tmmd.TransactionQuantity as TransactionQuantity, 
                   tmmd.TransactionActualQuantity as TransactionActualQuantity, 
                   tmmd.ActualQuantity as ActualQuantity, 
                   tmmd.SlNo as DocumentDetailSlNo 
               from  
                   TMMHead mmhead,TAllocation allocation, TAllocation allocation1, 
                   TMMDetail tmmd,MUSER muser  
               where 1=1  
                   and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId 
                   and mmhead.DOCUMENTID = allocation.ObjectHeaderId 
                   and tmmd.DocumentId = mmhead.DOCUMENTID 
                   and tmmd.DOCUMENTDETAILID = allocation.ObjectId 
                   and allocation.ALLOCATIONID = allocation1.AllotedAllocationId 
                   and allocation1.ObjectHeaderTypeId = -1899997952 
                   and allocation1.ObjectTypeId = -1899997854 
                   and allocation1.ALLOCATIONTYPE = 1 
                   and allocation.ALLOCATIONTYPE = 0 and mmhead.MODIFIEDBYID=muser.USERID) PRE ON ( PRE.ObjectHeaderId = mmdetail.DocumentId and PRE.ObjectId = mmdetail.DocumentDetailId )  
            LEFT OUTER JOIN ( Select 
                   mmhead.DOCUMENTID as DocumentId, 
                   mmhead.DOCUMENTDATE as DocumentDate, 
                   mmhead.DOCUMENTNUMBER as DocumentNumber, 
                   mmhead.REFERENCENUMBER as DocumentReferenceNumber, 
                   mmhead.REFERENCEDATE as DocumentReferenceDate, 
                   mmhead.PARTYREFERENCENUMBER as DocumentPartyReferenceNumber, 
                   mmhead.PARTYREFERENCEDATE as DocumentPartyReferenceDate, 
                   muser.USERNAME as DocumentModifiedBy, 
                   mmhead.MODIFIEDON as DocumentModifiedOn, 
                   tmmd.DOCUMENTDETAILID AS DocumentDetailId, 
                   allocation1.ObjectHeaderId as ObjectHeaderId, 
                   allocation1.ObjectId as ObjectId, 
                   allocation.Quantity as AllocationQuantity, 
                   tmmd.TransactionQuantity as TransactionQuantity, 
                   tmmd.TransactionActualQuantity as TransactionActualQuantity, 
                   tmmd.ActualQuantity as ActualQuantity, 
                   tmmd.SlNo as DocumentDetailSlNo 
               from  
                   TMMHead mmhead,TAllocation allocation, TAllocation allocation1, 
                   TMMDetail tmmd,MUSER muser  
               where 1=1  
                   and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId 
                   and mmhead.DOCUMENTID = allocation.ObjectHeaderId 
                   and tmmd.DocumentId = mmhead.DOCUMENTID 
                   and tmmd.DOCUMENTDETAILID = allocation.ObjectId 
                   and allocation.ALLOCATIONID = allocation1.AllotedAllocationId 
                   and allocation1.ObjectHeaderTypeId = -1899997952 
                   and allocation1.ObjectTypeId = -1899997854 
                   and allocation1.ALLOCATIONTYPE = 1 
                   and allocation.ALLOCATIONTYPE = 0  and mmhead.MODIFIEDBYID=muser.USERID) PREPRE ON ( PREPRE.ObjectHeaderId = PRE.DocumentId and PREPRE.ObjectId = PRE.DocumentDetailId ) 
            ,tpacking packing 
            where  
              packdetail.ObjectHeaderTypeId = -1899997952
              and packdetail.ObjectTypeId = -1899997854
              and packdetail.ObjectHeaderId = :documentid  
              and packdetail.ObjectId in( :documentdetailid )  
              and packdetail.PackNumberId = packnumber.PacknumberId 
            and mmdetail.DOCUMENTDETAILID =packdetail.OBJECTID  
    and mmdetail.DOCUMENTID =packdetail.ObjectHeaderId 
              and packnumber.ItemId = item.itemId 
              and packnumber.SKUId = sku.skuId 
              and packnumber.LotId = lot.lotId 
              and packnumber.PackId = pack.packId 
              and item.STOCKUOMID = uom.uomid 
              and packing.packnumberid=packdetail.PackNumberId 
            Group by packing.PACKDIMENSION , 
             packdetail.ObjectHeaderId,packdetail.ObjectId, packnumber.ItemId,item.itemCode,item.itemName,packnumber.SKUId,sku.skuCode,sku.skuName,lot.LotNumber,packnumber.LotId,packdetail.Quantity,packdetail.GoodQuantity,packdetail.GoodQuantity,packdetail.RejectedQuantity,lot.LotDate,item.STOCKUOMID,uom.UOMCODE,uom.UOMNAME, 
           PRE.DocumentNumber,PRE.DocumentDate ,PRE.DocumentPartyReferenceDate,PRE .DocumentPartyReferenceNumber ,PREPRE.DocumentNumber ,PREPRE.DocumentDate ,PREPRE.DocumentPartyReferenceDate ,PREPRE .DocumentPartyReferenceNumber,packnumber.PACKNUMBER,mmdetail.itemnetweight,mmdetail.transactionactualquantity  
           order by packdetail.ObjectId,item.itemCode, packnumber.PACKNUMBER 
";
                                // FNPACKDETAILREMARKS is called through OUTER APPLY only off
                                // Oracle. On Oracle the slot becomes a bare comma, so the FROM
                                // list stays valid.
                                if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                                {
                                    // On SQL Server the apply calls FNPACKDETAILREMARKS for each
                                    // pack detail and keeps only rows whose packdetailid matches.
                                    // The trailing comma joins it to TPackNumber, the next table
                                    // in the FROM list.
                                    No_of_Month_2_1 = @"outer apply (select *from FNPACKDETAILREMARKS(packdetail.packdetailid) r where packdetail.packdetailid = r.packdetailid)r ,
";
                                    No_of_Month_2_2 = @"max(REPLACE(REPLACE(packdetail.REMARKS, ',', '    '), ',', '   ') )   as PackDetailRemarks,
 max(isnull(r.newremarks,'')) NewRemarks,
";
                                }
                                else
                                {
                                    No_of_Month_2_1 = @",
";
                                    No_of_Month_2_2 = @"'' as PackDetailRemarks, '' as NewRemarks, 
";
                                }


                                Query1 = Query1.Replace(":packremarks", No_of_Month_2_1);
                                // The query text has no :remarksfieldreplace placeholder, so that
                                // Replace changes nothing and the remarks columns are never
                                // selected.
                                Query1 = Query1.Replace(":remarksfieldreplace", No_of_Month_2_2);
                            }

                            // Both branches inline the values into the text. The length check
                            // makes no difference here.
                            if (MMDocumentDetailIds2.Length > 11)
                            {
                                string[] Pack1ParameterArray1 = new string[] { "documentid", "documentdetailid" };
                                object[] Pack1ValueArray = new object[] { MMDocumentHeadDTO[i].MMHeadId, MMDocumentDetailIds2 };
                                Query1 = CommonFunctionFrameDAL.ChangedByNamedParam(Query1, Pack1ParameterArray1, Pack1ValueArray);
                                // Each row is one group of pack detail, pack number, lot,
                                // quantities and packing dimension for a line. PackDetailSlNo
                                // numbers rows by detail id across the whole header, and weights
                                // take the max within the group. The inner join to tpacking on
                                // pack number drops pack details whose pack number has no packing
                                // row. PRE is the document line this line was allotted from, and
                                // PREPRE is the line before that; both are null when no allocation
                                // link exists.
                                HeadDocPackDetailDTO = GenericDal.ExceuteSelectQuery<DocPackDetailDTO>(Query1, LoginDTO, -1, -1, null);
                            }
                            else
                            {
                                string[] Pack1ParameterArray1 = new string[] { "documentid", "documentdetailid" };
                                object[] Pack1ValueArray = new object[] { MMDocumentHeadDTO[i].MMHeadId, MMDocumentDetailIds2 };
                                Query1 = CommonFunctionFrameDAL.ChangedByNamedParam(Query1, Pack1ParameterArray1, Pack1ValueArray);
                                HeadDocPackDetailDTO = GenericDal.ExceuteSelectQuery<DocPackDetailDTO>(Query1, LoginDTO, -1, -1, null);
                            }
                            // The header keeps the full list for all its lines. Each line then
                            // receives its own slice in DocPackDetailDTOs, separate from the
                            // NewDocPackDetailDTOs set by the first pass.
                            MMDocumentHeadDTO[i].HeadDocPackDetailDTO = HeadDocPackDetailDTO;
                            for (int k = 0; k < MMDocumentHeadDTO[i].MMDetailArray.Count; k++)
                            {
                                List<DocPackDetailDTO> HeadFinalQuery1DocPackDetailDTO = HeadDocPackDetailDTO.FindAll(DTO => DTO.PackDocumentDetailId == MMDocumentHeadDTO[i].MMDetailArray[k].MMDetailId);
                                MMDocumentHeadDTO[i].MMDetailArray[k].DocPackDetailDTOs = HeadFinalQuery1DocPackDetailDTO;
                            }
                            MMDocumentDetailIds2 = "-1";



                        }
                    }

                    #region Added for Combined Packing Details
                    // MaxPackQuantity is set on every header, including a header with no lines,
                    // which gets 0 because GroupBy then yields no groups.
                    for (int i = 0; i < MMDocumentHeadDTO.Count; ++i)
                    {
                        HighestQty = 0;
                        // The lines are grouped by MMDetailPackQuantity, which is read through
                        // reflection, and one line is kept per distinct value. MaxPackQuantity is
                        // the largest non-zero value, or 0 when every value is zero.
                        List<MMDocumentDetailDTO> DistPackLists = MMDocumentHeadDTO[i].MMDetailArray.GroupBy(p => DescriptorTools.GetByName(PropertyInfosStorage.GetProps(p), "MMDetailPackQuantity").GetValue(p)).Select(g => g.First()).ToList();
                        // GetValue returns the double boxed, and GroupBy compares boxed doubles by
                        // value. Lines with pack quantities 0, 12, 12 and 24 therefore form three
                        // groups, and the header gets 24.
                        if (DistPackLists.Count == 1)
                        {
                            // A single distinct value is taken as it is when non-zero, even if
                            // negative: when every line has -5, MaxPackQuantity is -5.
                            if (DistPackLists[0].MMDetailPackQuantity != 0)
                            {
                                HighestQty = DistPackLists[0].MMDetailPackQuantity;
                            }
                        }
                        else if (DistPackLists.Count > 1)
                        {
                            // With several distinct values, only those above the running maximum
                            // are taken, and that maximum starts at 0. Values -5 and 3 give 3, and
                            // values -5 and 0 give 0.
                            for (int hh = 0; hh < DistPackLists.Count; hh++)
                            {
                                if (DistPackLists[hh].MMDetailPackQuantity != 0)
                                {
                                    if (DistPackLists[hh].MMDetailPackQuantity > HighestQty)
                                    {
                                        HighestQty = DistPackLists[hh].MMDetailPackQuantity;
                                    }
                                }
                            }
                        }

                        MMDocumentHeadDTO[i].MaxPackQuantity = HighestQty;
                    }

                    #endregion

                    // The instrument, voucher-detail and bill-allocation queries below all key on
                    // the header's VoucherId, so three queries run for each header.
                    for (int i = 0; i < MMDocumentHeadDTO.Count; i++)
                    {
                        #region Voucher Instrument Details
                        Query = "";
                        string Query4 = "";

                        // Instruments are joined to three account rows (sub, bank and main) with
                        // inner joins, so an instrument that lacks any of the three is left out.
                        Query4 = @"Select 
              a.INSTRUMENTNUMBER as InstrumentNumber,
              a.INSTRUMENTDATE as InstrumentDate,
              b.INSTRUMENTNAME as InstrumentName,
              b.INSTRUMENTTYPE as InstrumentType,
              a.SUBACCOUNTID as SubAccountId,
              subaccount.ACCOUNTCODE as SubAccountCode,
              subaccount.ACCOUNTNAME as SubAccountName,
              a.BANKACCOUNTID as BankAccountId,
              bankaccount.ACCOUNTCODE as BankAccountCode,
              bankaccount.ACCOUNTNAME as BankAccountName,
              a.ACCOUNTID as AccountId,
              account.ACCOUNTCODE as AccountCode,
              account.ACCOUNTNAME as AccountName,
              a.DRAWNONBANK as DrawOnBank,
              CAST(a.INSTRUMENTAMOUNT AS DOUBLE PRECISION) as InstrumentAmount
            from 
              TINSTRUMENT a,MINSTRUMENT b,MACCOUNT subaccount,MACCOUNT bankaccount,MACCOUNT account
            where 1=1 
              and a.INSTRUMENTID = b.INSTRUMENTID
              and a.VOUCHERDETAILID in (select VOUCHERDETAILID from TVOUCHERDETAIL where VOUCHERID =:voucherid )
              and a.SUBACCOUNTID = subaccount.ACCOUNTID
              and a.BANKACCOUNTID = bankaccount.ACCOUNTID
              and a.ACCOUNTID = account.ACCOUNTID 
";
                        // Instruments are loaded from every detail row of the header's voucher.
                        // The list is set only when it is non-empty, so a header without
                        // instruments keeps whatever value it already had.
                        string[,] ParameaterArray4 = new string[,] { { "voucherid", "int", MMDocumentHeadDTO[i].VoucherId.ToString() } };
                        // VoucherId is bound as an int, here and in the two voucher queries that
                        // follow.
                        List<MMDocumentVoucherInstrumentDTO> InstrumentArray = GenericDal.ExceuteSelectQueryParameter<MMDocumentVoucherInstrumentDTO>(Query4, ParameaterArray4, LoginDTO, -1, -1, null);
                        if (InstrumentArray.Count != 0)
                        {
                            MMDocumentHeadDTO[i].MMDocumentVoucherInstrumentDTO = InstrumentArray;
                        }
                        #endregion

                        // DR sums the FC amounts of detail type 0 and CR sums those of type 1.
                        // Each voucher detail forms its own group.
                        Query = @"Select 
              b.VoucherDetailId as VoucherDetailId,
              a.VoucherId as  VoucherId,
              b.VoucherAccountId as VoucherAccountId,
              c.AccountCode as AccountCode,
              c.AccountName as AccountName,
              sum(case when b.DETAILTYPE=0 then b.VOUCHERAMOUNTFC else 0 end) as DR,
              Sum(case when b.DETAILTYPE=1 then b.VOUCHERAMOUNTFC else 0 end) as CR
            from 
              TVOUCHER a,TVOUCHERDETAIL b,MACCOUNT  c
            where 
              a.VoucherId =:voucherid
              and a.VoucherId = b.VoucherId
              and b.VoucherAccountId = c.AccountId
              group by b.VoucherDetailId,a.VoucherId,b.VoucherAccountId,c.AccountCode,c.AccountName 
";
                        string[,] ParameaterArray3 = new string[,] { { "voucherid", "int", MMDocumentHeadDTO[i].VoucherId.ToString() } };
                        // For a voucher detail of type 0 with 500 in FC, DR is 500 and CR is 0. A
                        // detail type other than 0 or 1 adds to neither column.
                        List<MMHeadLinkVoucherDTO> ElectronicBillingDetailDTOs = GenericDal.ExceuteSelectQueryParameter<MMHeadLinkVoucherDTO>(Query, ParameaterArray3, LoginDTO, -1, -1, null);
                        // For each voucher detail, bill allocations of type 2 are used when any
                        // exist; otherwise type 0 is used.
                        Query1 = @"Select 
               billallocation.VoucherDetailId  as VoucherDetailId,
               billallocation.ReferenceNumber as ReferenceNumber,
               billallocation.ReferenceDate as ReferenceDate,
               billallocation.DueDate as DueDate,
               billallocation.PlanDate as PlanDate,
               billallocation.DetailNumber as DetailNumber,
               billallocation.DetailDate as DetailDate,
               billallocation.DueDays as DueDays,
               billallocation.DueType as DueType
             from
               TBILLALLOCATION billallocation,TVOUCHERDETAIL voucherdetail
            
             outer apply (Select *from TBILLALLOCATION where VOUCHERDETAILID=voucherdetail.VOUCHERDETAILID and ALLOCATIONTYPE=2) vv
             where 
               billallocation.VoucherDetailId = voucherdetail.VoucherDetailId
            
                and case when  ISNULL(vv.BILLALLOCATIONLINEID ,-1)=-1 then 0 else 2 end= billallocation.AllocationType
            
               and voucherdetail.VoucherId =:voucherid
";

                        string[,] ParameaterArray2 = new string[,] { { "voucherid", "int", MMDocumentHeadDTO[i].VoucherId.ToString() } };
                        List<MMHeadVoucherBillAllocationDTO> ElectronicBillingdetailDTO2 = GenericDal.ExceuteSelectQueryParameter<MMHeadVoucherBillAllocationDTO>(Query1, ParameaterArray2, LoginDTO, -1, -1, null);
                        // When the voucher has no detail rows, MMHeadLinkVoucherDTO is not
                        // assigned and the header keeps its previous value.
                        if (ElectronicBillingDetailDTOs.Count != 0)
                        {
                            for (int j = 0; j < ElectronicBillingDetailDTOs.Count; j++)
                            {
                                // The same list is assigned on every pass of the loop. Bill
                                // allocations are then attached to the j-th voucher detail by
                                // VoucherDetailId.
                                MMDocumentHeadDTO[i].MMHeadLinkVoucherDTO = ElectronicBillingDetailDTOs;
                                // Bill allocations are handed out only when the bill query
                                // returned rows; otherwise every voucher detail keeps its previous
                                // BillAllocation.
                                if (ElectronicBillingdetailDTO2.Count != 0)
                                {
                                    List<MMHeadVoucherBillAllocationDTO> ElectronicBillingDetailDTOs1 = new List<MMHeadVoucherBillAllocationDTO>();
                                    for (int k = 0; k < ElectronicBillingdetailDTO2.Count; k++)
                                    {
                                        // Allocation rows of other voucher details are skipped for
                                        // this entry, so each voucher detail collects only its own
                                        // rows.
                                        if (MMDocumentHeadDTO[i].MMHeadLinkVoucherDTO[j].VoucherDetailId == ElectronicBillingdetailDTO2[k].VoucherDetailId)
                                        {
                                            ElectronicBillingDetailDTOs1.Add(ElectronicBillingdetailDTO2[k]);
                                        }
                                    }
                                    if (ElectronicBillingDetailDTOs1.Count != 0)
                                    {
                                        MMDocumentHeadDTO[i].MMHeadLinkVoucherDTO[j].BillAllocation = ElectronicBillingDetailDTOs1;
                                    }
                                }
                            }
                        }
                    }
                    String MMDocumentItemIds = "";
                    // These two lists are declared outside the header loop and never reset. Each
                    // consumption query therefore covers the stores and documents of this header
                    // and all earlier headers.
                    String MMDocumentIds = "-1";
                    String MMDocumentStoreIds = "-1";
                    // PPPSKUIds and MMDocumentItemIds are rebuilt for each header and start from
                    // -1, so their IN lists are never empty, even for a header without lines.
                    String PPPSKUIds = "";
                    // Duration and Duration1 start empty. On a database type that is neither SQL
                    // Server nor Oracle they are never set. The consumption query there has no
                    // period filter, so AvgConsumption covers all issue-class movements of the
                    // listed items and stores.
                    String Duration = "";
                    String Duration1 = "";
                    String No_of_Month_3 = "";
                    for (int i = 0; i < MMDocumentHeadDTO.Count; i++)
                    {
                        // Take a header whose lines carry items 5 and 9 in store 3. Its item list
                        // is "-1,5,9" for this header alone. The store list grows from "-1" to
                        // "-1,3" and keeps that entry for the headers that follow.
                        MMDocumentItemIds = "-1";
                        PPPSKUIds = "-1";
                        for (int j = 0; j < MMDocumentHeadDTO[i].MMDetailArray.Count; j++)
                        {
                            MMDocumentItemIds = MMDocumentItemIds + "," + MMDocumentHeadDTO[i].MMDetailArray[j].ItemId;
                            PPPSKUIds = PPPSKUIds + "," + MMDocumentHeadDTO[i].MMDetailArray[j].SKUId;
                            MMDocumentIds = MMDocumentIds + "," + MMDocumentHeadDTO[i].MMDetailArray[j].DocumentId;
                            MMDocumentStoreIds = MMDocumentStoreIds + "," + MMDocumentHeadDTO[i].MMDetailArray[j].StoreId;
                        }
                        // On SQL Server, the period filter spans from the start of the previous
                        // month to the same day-of-month minus that day in the current month. On
                        // Oracle it covers the six months up to the latest document date. Any
                        // other database type keeps the previous header's fragments.
                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                        {
                            No_of_Month_3 = "datediff(m,min(a.stockledgerdate),max(a.stockledgerdate)) formonths";
                            // DATEADD(mm, DATEDIFF(m,0,GETDATE())-1,0) is midnight on the first
                            // day of the previous month. dateadd(d,-day(getdate()),getdate()) is
                            // the last day of the previous month at the current time of day. If
                            // the server clock reads the 10th at 14:00, the window runs from
                            // midnight on the 1st of the previous month to 14:00 on its last day.
                            // The window follows the server clock, not the document dates.
                            Duration = @"   and STOCKLEDGERDATE>=DATEADD(mm, DATEDIFF(m,0,GETDATE())-1,0)
";
                            Duration1 = @"   and STOCKLEDGERDATE<=dateadd(d,-(day(getdate())),getdate()) 
";
                        }
                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                        {
                            No_of_Month_3 = "datediff('m',min(a.stockledgerdate),max(a.stockledgerdate)) formonths";
                            // These Oracle fragments contain :documentid. The substitution
                            // therefore has to replace it after the fragment has been inserted,
                            // which is why the Oracle branch repeats the substitution.
                            Duration = "and a.STOCKLEDGERDATE>=dateadd('m',-6, (SELECT Max(documentdate) from TMMHEAD where DOCUMENTID in (:documentid) and DOCUMENTID<>-1 ))";
                            Duration1 = "and a.STOCKLEDGERDATE>=dateadd('m',-6, (SELECT Max(documentdate) from TMMHEAD where DOCUMENTID in (:documentid) and DOCUMENTID<>-1 ))";
                        }
                        // Exactly one of the two branches below fills ConsumptionDTO: the
                        // session-based temp-table form on SQL Server, and the single-query form
                        // on every other database.
                        List<ConsumptionDTO> ConsumptionDTO = new List<ConsumptionDTO>();
                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                        {
                            // A new session is opened for each header. The temp table is dropped
                            // first, so that rerunning for the next header does not fail on an
                            // existing #tempcons.
                            GenericDalsession = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                            Query = "IF OBJECT_ID('tempdb.dbo.#tempcons', 'U') IS NOT NULL   DROP TABLE #tempcons";
                            // The drop runs on GenericDalsession rather than GenericDal, because a
                            // SQL Server temp table is visible only on the connection that created
                            // it. The fill and the read must use that same connection.
                            GenericDalsession.ExceuteQuery(Query, LoginDTO, null);
                            // #tempcons keeps per item and SKU, over the period filter, the
                            // issue-class movements: in, out, net consumption (out minus in) and
                            // stock.
                            Query = @"SELECT Sum(CASE
                 WHEN a.stockposttype = 0 THEN goodquantity
                 ELSE 0
               END)  INw,
           Sum(CASE
                 WHEN a.stockposttype = 1 THEN goodquantity
                 ELSE 0
               END)  out,
           Sum(CASE
                 WHEN a.stockposttype = 1 THEN goodquantity
                 ELSE goodquantity *- 1
               END)  con,
           Sum (CASE
                  WHEN a.stockposttype = 0 THEN goodquantity
                  ELSE goodquantity *- 1
                END) AS Stock,
           itemid,
           skuid
        INTO   #tempcons
        FROM   tstockledger a,
               mbiztransactiontype b
        WHERE  1 = 1
               AND a.biztransactiontypeid = b.biztransactiontypeid
               AND a.ouid IN ( :ouid )
               AND a.itemid IN( :itemid )
               AND a.skuid IN( :skuid )
               AND a.stockposttype IN ( 0, 1 )
               AND a.storeid IN (:storeid )
              and b.biztransactionclassid  in (-1799999917,-1799999916)      --ISSUE,ISSRET ,do
               :replacevar2
               :replacevar3
        GROUP  BY itemid,
                  skuid   
";

                            // The values pair by position with the names. ouid takes the int
                            // WorkOUId, and the item, SKU and store lists are written in as comma
                            // lists, so IN (:itemid) receives text such as -1,5,9.
                            string[] ParameterArray2 = new string[] { "itemid", "skuid", "documentid", "replacevar1", "replacevar2", "replacevar3", "storeid", "ouid" };
                            object[] ValueArray = new object[] { MMDocumentItemIds, PPPSKUIds, MMDocumentIds, No_of_Month_3, Duration, Duration1, MMDocumentStoreIds, LoginDTO.WorkOUId };
                            // On SQL Server, the period fragments put in through :replacevar2 and
                            // :replacevar3 hold no placeholders of their own, unlike the Oracle
                            // ones.
                            Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, ParameterArray2, ValueArray);
                            GenericDalsession.ExceuteQuery(Query, LoginDTO, null);
                            // DayAvgConsumption is the net outward quantity over all time, divided
                            // by 90 on SQL Server. The other query divides by 30. For example, a
                            // total consumption of 180 gives 2 on SQL Server. AvgConsumption is
                            // the period consumption taken from the temp table.
                            Query = @"SELECT a.itemid                AS ItemId,
               a.skuid                 AS SkuId,
               Sum(CASE
                     WHEN a.stockposttype = 1 THEN a.goodquantity
                     ELSE a.goodquantity *- 1
                   END)                AS TotalConsumption,
               Sum (CASE
                      WHEN a.stockposttype = 0 THEN a.goodquantity
                      ELSE a.goodquantity *- 1
                    END)               AS CurrentStock,
               Max(Isnull(c.con, 0))   AS AvgConsumption,
               Round(Sum(CASE
                           WHEN a.stockposttype = 1 THEN a.goodquantity
                           ELSE a.goodquantity *- 1
                         END) / 90, 4) AS DayAvgConsumption
        FROM   tstockledger a
               LEFT OUTER JOIN #tempcons C
                            ON ( A.itemid = c.itemid
                                 AND a.skuid = c.skuid ),
               mbiztransactiontype b
        WHERE  1 = 1
               AND a.biztransactiontypeid = b.biztransactiontypeid
               AND a.ouid IN ( :ouid )
               AND a.itemid IN(:itemid )
               AND a.stockposttype IN ( 0, 1 )
               AND a.storeid IN ( :storeid )
        GROUP  BY a.itemid,
                  a.skuid 
";
                            Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, ParameterArray2, ValueArray);
                            // TotalConsumption and CurrentStock cover every ledger row of the OU,
                            // items and stores, with no date limit. This statement has no SKU
                            // filter, although rows are still grouped by SKU. AvgConsumption comes
                            // from #tempcons, or is 0 when the item and SKU had no issue-class
                            // movement in the window.
                            ConsumptionDTO = GenericDalsession.ExceuteSelectQuerySameSession<ConsumptionDTO>(Query, LoginDTO, -1, -1, null);
                            // The session is committed only after the read. The temp table must
                            // still exist when the select runs.
                            GenericDalsession.Commit();
                        }
                        else
                        {
                            // This form builds the period figures in a derived table instead of a
                            // temp table, so the normal DAL is enough. It also filters the outer
                            // query by SKU and divides by 30, so a total consumption of 180 gives
                            // a DayAvgConsumption of 6.
                            Query = @"Select
                   a.itemid as ItemId,
                   a.skuid as SkuId,
                   sum(case when a.stockposttype=1 then a.goodquantity else a.goodquantity*-1 end )  as TotalConsumption,
                   sum (case when a.stockposttype=0 then a.goodquantity else a.goodquantity*-1 end ) as CurrentStock,
                   max(isnull(c.con,0)) as AvgConsumption,
               
                   round(sum(case when a.stockposttype = 1 then a.goodquantity else a.goodquantity*-1 end) /30,4) as DayAvgConsumption
                 from
                   tstockledger  a
                   left outer join (  
                   select 
                   sum(case when a.stockposttype=0 then goodquantity else 0 end ) INw,
                   sum(case when a.stockposttype=1 then goodquantity else 0 end ) out,
                    sum(case when a.stockposttype=1 then goodquantity else goodquantity*-1 end ) con,
	                sum (case when a.stockposttype=0 then goodquantity else goodquantity*-1 end ) as Stock,
                   itemid,
                   skuid
                   from 
                   TSTOCKLEDGER a ,mbiztransactiontype b
                   where 1=1
                   and a.biztransactiontypeid=b.biztransactiontypeid
                   and a.ouid in (:ouid)
                   and a.ItemId in(:itemid )
                    and a.skuid in(:skuid )
                   and a.STOCKPOSTTYPE in (0,1)
                   and a.storeid in (:storeid)
                   and b.biztransactionclassid  in (-1799999917,-1799999916) 
          :replacevar2
          :replacevar3
                   group by itemid,skuid
                   )  c on (c.itemid= a.itemid and c.skuid=a.skuid)
	                   ,mbiztransactiontype b
                 where 1=1
                   and a.biztransactiontypeid=b.biztransactiontypeid 
                   and a.ouid in (:ouid)
                   and a.ItemId in(:itemid )
                    and a.skuid in(:skuid )
                   and a.STOCKPOSTTYPE in (0,1)
                   and a.storeid in (:storeid)
                   group by
                  a.itemid,a.skuid
";

                            string[] ParameterArray2 = new string[] { "itemid", "skuid", "documentid", "replacevar1", "replacevar2", "replacevar3", "storeid", "ouid" };
                            object[] ValueArray = new object[] { MMDocumentItemIds, PPPSKUIds, MMDocumentIds, No_of_Month_3, Duration, Duration1, MMDocumentStoreIds, LoginDTO.WorkOUId };
                            Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, ParameterArray2, ValueArray);
                            Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, ParameterArray2, ValueArray);
                            Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, ParameterArray2, ValueArray);
                            ConsumptionDTO = GenericDal.ExceuteSelectQuery<ConsumptionDTO>(Query, LoginDTO, -1, -1, null);
                        }

                        for (int j = 0; j < MMDocumentHeadDTO[i].MMDetailArray.Count; j++)
                        {
                            // Matching is by item and SKU. Only the first match is used.
                            List<ConsumptionDTO> FinalConsumptionDTO = ConsumptionDTO.FindAll(DTO => DTO.ItemId == MMDocumentHeadDTO[i].MMDetailArray[j].ItemId && DTO.SkuId == MMDocumentHeadDTO[i].MMDetailArray[j].SKUId);
                            // Lines whose item and SKU have no ledger rows in the listed stores
                            // keep their previous consumption and stock values.
                            if (FinalConsumptionDTO.Count != 0)
                            {
                                MMDocumentHeadDTO[i].MMDetailArray[j].TotalConsumption = FinalConsumptionDTO[0].TotalConsumption;
                                MMDocumentHeadDTO[i].MMDetailArray[j].AvgConsumption = FinalConsumptionDTO[0].AvgConsumption;
                                MMDocumentHeadDTO[i].MMDetailArray[j].DayAvgConsumption = FinalConsumptionDTO[0].DayAvgConsumption;
                                MMDocumentHeadDTO[i].MMDetailArray[j].CurrentStock = FinalConsumptionDTO[0].CurrentStock;
                            }
                        }
                    }



                    // One bank query runs per header. A header keeps its previous BankDetailsDTO
                    // when no row comes back.
                    for (int i = 0; i < MMDocumentHeadDTO.Count; i++)
                    {
                        String Query5 = "";
                        #region Bank Details                     
                        // BankBranchId is the constant -1 in every row. The branch is described
                        // instead by its name and IFSC from MBANKBRANCH, and the bank name is the
                        // PARTYNAME of the bank's party row.
                        Query5 = @"Select
               d.BANKID as BankId,
               B.PARTYNAME as BankName,
               -1 as BankBranchId,
               d.BANKBRANCHNAME as BankBranchName,
               A.BANKACCOUNTNUMBER as BankAccountNumber,
               A.BANKACCOUNTTYPE as BankAccountType,
               d.IFSC as IFSCCode
             From 
               MACCOUNT A, MPARTY B,  MBANKBRANCH d
             where 1=1
               AND D.BANKID = B.PARTYID
               and A.ACCOUNTBANKBRANCHID=d.BANKBRANCHID
               AND A.ACCOUNTID =:accountid
";
                        // The header's PartyId is passed as the account id. The bank is found only
                        // when the party id is also an account id with a bank branch.
                        string[,] ParameaterArray5 = new string[,] { { "accountid", "int", MMDocumentHeadDTO[i].PartyId.ToString() } };
                        List<BankDetailsDTO> BankDetailsDTO = GenericDal.ExceuteSelectQueryParameter<BankDetailsDTO>(Query5, ParameaterArray5, LoginDTO, -1, -1, null);
                        if (BankDetailsDTO.Count != 0)
                        {
                            MMDocumentHeadDTO[i].BankDetailsDTO = BankDetailsDTO;
                        }
                        #endregion
                    }
                    #region Terms Set Template                
                    String MMDocumentTermsSetIds = "";
                    Query = "";
                    // This flag becomes true only when there are two or more headers, which makes
                    // the id list comma-joined. A single terms set id is bound as a parameter.
                    bool availbaleresult = false;
                    List<MMDocumentTermsSetDetailDTO> TermsSetDetailDTO = new List<MMDocumentTermsSetDetailDTO>();
                    // With no headers, the whole terms block is skipped and TermsSetDetailArray is
                    // not touched.
                    if (MMDocumentHeadDTO.Count != 0)
                    {
                        for (int i = 0; i < MMDocumentHeadDTO.Count; i++)
                        {
                            if (i == 0)
                            {
                                // For headers with terms sets 3, 3 and 8, the list becomes "3,3,8"
                                // and availbaleresult turns true at the second header. The
                                // repeated 3 is harmless inside IN.
                                MMDocumentTermsSetIds = Convert.ToString(MMDocumentHeadDTO[0].TermsSetId);
                            }
                            else
                            {
                                MMDocumentTermsSetIds = MMDocumentTermsSetIds + "," + MMDocumentHeadDTO[i].TermsSetId;
                                availbaleresult = true;
                            }
                        }
                        // Terms rows are ordered by set and then by serial. FindAll keeps that
                        // order within each header.
                        Query = @"SELECT 
               A.TERMSSETDETAILID AS TermsSetDetailId,
               A.TERMSSETID AS TermsSetDetailTermsSetId,
               A.SLNO AS TermsSetDetailSlNo,
               A.TERMSID AS TermsId,
               B.TERMSSECTION AS TermsSection,
               B.TERMSDESCRIPTION AS TermsDescription,
               B.TERMSTYPE AS TermsType
             FROM 
               MTERMSSETDETAIL A,MTERMS B
             WHERE 
               A.TERMSID = B.TERMSID 
               AND A.TERMSSETID In (:termssetid) 
             Order by A.TERMSSETID,A.SLNO 
";

                        if (availbaleresult == true)
                        {
                            string[] ParameterArray = new string[] { "termssetid" };
                            object[] ValueArray = new object[] { MMDocumentTermsSetIds };
                            // The comma list is written into the IN clause as text, and the query
                            // runs without parameters.
                            Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, ParameterArray, ValueArray);
                            TermsSetDetailDTO = GenericDal.ExceuteSelectQuery<MMDocumentTermsSetDetailDTO>(Query, LoginDTO, -1, -1, null);
                        }
                        else
                        {
                            // A single header's set id, such as "3", goes in as one nvarchar(2000)
                            // parameter.
                            string[,] ParameterArray = new string[,] { { "termssetid", "nvarchar(2000)", MMDocumentTermsSetIds.ToString() } };
                            TermsSetDetailDTO = GenericDal.ExceuteSelectQueryParameter<MMDocumentTermsSetDetailDTO>(Query, ParameterArray, LoginDTO, -1, -1, null);
                        }
                        if (TermsSetDetailDTO.Count != 0)
                        {
                            for (int i = 0; i < MMDocumentHeadDTO.Count; i++)
                            {
                                // Headers that share a terms set get separate lists holding the
                                // same row objects, in set and serial order.
                                MMDocumentHeadDTO[i].TermsSetDetailArray = TermsSetDetailDTO.FindAll(DTO => DTO.TermsSetDetailTermsSetId == MMDocumentHeadDTO[i].TermsSetId);
                            }
                        }
                        else
                        {
                            // When no terms rows are found, every header still gets an empty list
                            // rather than null.
                            for (int i = 0; i < MMDocumentHeadDTO.Count; i++)
                            {
                                MMDocumentHeadDTO[i].TermsSetDetailArray = new List<MMDocumentTermsSetDetailDTO>();
                            }
                        }
                    }
                    #endregion

                    // One charges query runs per header, limited to that header's id.
                    for (int i = 0; i < MMDocumentHeadDTO.Count; i++)
                    {
                        Query = "";
                        List<GSTDetailsDTO> GstResult = new List<GSTDetailsDTO>();
                        // This returns one summed row per document line from the charges pivot.
                        // Input columns use max and calculated columns use sum. Some aliases
                        // appear twice, and a few pairings are swapped, such as FREIGHTPER.
                        Query = @"
select
a.DocumentId AS DocumentId ,
a.DocumentDetailId AS DocumentDetailId ,
CAST(max (a.DISCPERINPUT )as Double PRECISION) as DiscountPercentageInputValue,
CAST(sum (a.DISCPERVALUE  )as Double PRECISION) as DiscountPercentageCalculatedValue,
CAST(max (a.DISCAMTINPUT  )as Double PRECISION) as DiscountAmountInputValue,
CAST(sum (a.DISCAMTVALUE   )as Double PRECISION) as DiscountAmountCalculatedValue,
CAST(sum (a.AVAL    )as Double PRECISION) as AssesableValue,
CAST(sum (a.CGSTVALUE      )as Double PRECISION) as CGSTCalculatedValue,
CAST(max (a.CGSTINPUT     )as Double PRECISION) as CGSTInputValue,
CAST(max (a.SGSTINPUT      )as Double PRECISION) as SGSTInputValue,
CAST(sum (a.SGSTVALUE      )as Double PRECISION) as SGSTCalculatedValue,
CAST(max (a.IGSTINPUT      )as Double PRECISION) as IGSTInputValue,
CAST(sum (a.IGSTVALUE       )as Double PRECISION) as IGSTCalculatedValue,
CAST(max (a.CESSGSTINPUT       )as Double PRECISION) as CESSGSTTinputValue,
CAST(sum (a.CESSGSTVALUE        )as Double PRECISION) as CESSGSTCalculatedValue,
CAST(max (a.CGSTININPUT       )as Double PRECISION) as CGSTINInputValue,
CAST(sum (a.CGSTINVALUE         )as Double PRECISION) as CGSTINCalculatedValue
,CAST(max (a.CGSTININPUT       )as Double PRECISION) as CGSTINInputValue,
CAST(sum (a.CGSTINVALUE         )as Double PRECISION) as CGSTINCalculatedValue
,CAST(max (a.SGSTININPUT        )as Double PRECISION) as SGSTINInputValue,
CAST(sum (a.SGSTINVALUE         )as Double PRECISION) as SGSTINCalculatedValue
,CAST(max (a.IGSTININPUT        )as Double PRECISION) as IGSTINInputValue,
CAST(sum (a.IGSTINVALUE          )as Double PRECISION) as IGSTINCalculatedValue
,CAST(sum (a.CESSGSTINVALUE        )as Double PRECISION) as CESSGSTINCalculatedValue,
CAST(max (a.CESSGSTININPUT          )as Double PRECISION) as CESSGSTINInputValue,
CAST(sum (a.CGSTITCVALUE        )as Double PRECISION) as CGSTITCCalculatedValue,
CAST(max (a.CGSTITCVALUE          )as Double PRECISION) as CGSTITCInputValue,
CAST(max (a.SGSTITCINPUT        )as Double PRECISION) as SGSTITCInputValue,
CAST(sum (a.SGSTITCVALUE          )as Double PRECISION) as SGSTITCCalculatedValue,
CAST(max (a.IGSTITCINPUT        )as Double PRECISION) as IGSTITCInputValue,
CAST(sum (a.IGSTITCVALUE          )as Double PRECISION) as IGSTITCCalculatedValue,
CAST(max (a.CESSGSTININPUT         )as Double PRECISION) as CESSGSTINInputValue,
CAST(sum (a.CESSGSTINVALUE          )as Double PRECISION) as CESSGSTINCalculatedValue,
CAST(max (a.CGSTTCSINPUT         )as Double PRECISION) as CGSTTCSInputValue,
CAST(sum (a.CGSTTCSVALUE          )as Double PRECISION) as CGSTTCSCalculatedValue,
CAST(max (a.SGSTTCSINPUT         )as Double PRECISION) as SGSTTCSInputValue,
CAST(sum (a.SGSTTCSVALUE          )as Double PRECISION) as SGSTTCSCalculatedValue,
CAST(max (a.IGSTTCSINPUT         )as Double PRECISION) as IGSTTCSInputValue,
CAST(sum (a.IGSTTCSVALUE          )as Double PRECISION) as IGSTTCSCalculatedValue,
CAST(max (a.CESSGSTTCSINPUT         )as Double PRECISION) as CESSGSTTCSInputValue,
CAST(sum (a.CESSGSTTCSVALUE          )as Double PRECISION) as CESSGSTTCSCalculatedValue,
CAST(sum (a.FREIGHTPERINPUT         )as Double PRECISION) as FREIGHTPERCalculatedValue,
CAST(max (a.FREIGHTPERVALUE          )as Double PRECISION) as FREIGHTPERInputValue,
CAST(max (a.FREIGHTAMTINPUT         )as Double PRECISION) as FREIGHTAMTInputValue,
CAST(sum (a.FREIGHTAMTVALUE          )as Double PRECISION) as FREIGHTAMTCalculatedValue,
CAST(sum (a.PANDFPERVALUE         )as Double PRECISION) as PANDFPERCalculatedValue,
CAST(max (a.PANDFPERINPUT          )as Double PRECISION) as PANDFPERInputValue,
CAST(sum (a.PANDFAMTVALUE         )as Double PRECISION) as PANDFAMTCalculatedValue,
CAST(max (a.PANDFAMTINPUT          )as Double PRECISION) as PANDFAMTInputValue,
CAST(sum (a.GSTTAXVALVALUE          )as Double PRECISION) as GSTTAXVALCalculatedValue,
CAST(sum (a.INSURANCEVALUE          )as Double PRECISION) as INSURANCECalculatedValue,
CAST(sum (a.UGSTVALUE          )as Double PRECISION) as UGSTCalculatedValue,
CAST(max (a.UGSTINPUT          )as Double PRECISION) as UGSTInputValue
from TMMCHARGESPIVOT a


 where 1=1
  and a.documentid IN (:documentid)
 group by a.DOCUMENTDETAILID ,a.DOCUMENTID 


 
";
                        #region Document Id Based  Query for Complex Category

                        // A single id's text is longer than 11 characters only for very large ids.
                        // Normally the id is bound as nvarchar(2000).
                        if ((MMDocumentHeadDTO[i].MMHeadId).ToString().Length > 11)
                        {
                            string[] ParameterArray = new string[] { "documentid" };
                            object[] ValueArray = new object[] { MMDocumentHeadDTO[i].MMHeadId };
                            Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, ParameterArray, ValueArray);
                            GstResult = GenericDal.ExceuteSelectQuery<GSTDetailsDTO>(Query, LoginDTO, -1, -1, null);
                        }
                        else
                        {
                            string[,] ParameterArray1 = new string[,] { { "documentid", "nvarchar(2000)", MMDocumentHeadDTO[i].MMHeadId.ToString() } };
                            // Each result row combines the pivot rows of one line. Input columns
                            // take the max, so a rate entered as 18 on several pivot rows stays
                            // 18. Calculated columns take the sum, so amounts 9 and 9 add up to
                            // 18.
                            GstResult = GenericDal.ExceuteSelectQueryParameter<GSTDetailsDTO>(Query, ParameterArray1, LoginDTO, -1, -1, null);
                        }
                        #endregion
                        if (GstResult.Count != 0)
                        {
                            // Every line of the header is checked against the header's result. A
                            // header with no pivot rows skips this loop.
                            for (int k = 0; k < MMDocumentHeadDTO[i].MMDetailArray.Count; k++)
                            {
                                List<GSTDetailsDTO> GstQueryResult = GstResult.FindAll(DTO => DTO.DocumentDetailId == MMDocumentHeadDTO[i].MMDetailArray[k].MMDetailId);
                                // Values are copied only when exactly one pivot row matches the
                                // line, which the grouping ensures. Lines with no charges keep
                                // their defaults.
                                if (GstQueryResult.Count == 1)
                                {
                                    MMDocumentHeadDTO[i].MMDetailArray[k].DiscountPercentageInputValue = GstQueryResult[0].DiscountPercentageInputValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].DiscountPercentageCalculatedValue = GstQueryResult[0].DiscountPercentageCalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].DiscountAmountInputValue = GstQueryResult[0].DiscountAmountInputValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].DiscountAmountCalculatedValue = GstQueryResult[0].DiscountAmountCalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].AssesableValue = GstQueryResult[0].AssesableValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].CGSTCalculatedValue = GstQueryResult[0].CGSTCalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].CGSTInputValue = GstQueryResult[0].CGSTInputValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].SGSTCalculatedValue = GstQueryResult[0].SGSTCalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].SGSTInputValue = GstQueryResult[0].SGSTInputValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].IGSTCalculatedValue = GstQueryResult[0].IGSTCalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].IGSTInputValue = GstQueryResult[0].IGSTInputValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].CESSGSTCalculatedValue = GstQueryResult[0].CESSGSTCalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].CESSGSTTinputValue = GstQueryResult[0].CESSGSTTinputValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].CGSTINCalculatedValue = GstQueryResult[0].CGSTINCalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].CGSTINInputValue = GstQueryResult[0].CGSTINInputValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].SGSTINCalculatedValue = GstQueryResult[0].SGSTINCalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].SGSTINInputValue = GstQueryResult[0].SGSTINInputValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].IGSTINCalculatedValue = GstQueryResult[0].IGSTINCalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].IGSTINInputValue = GstQueryResult[0].IGSTINInputValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].CESSGSTINCalculatedValue = GstQueryResult[0].CESSGSTINCalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].CESSGSTINInputValue = GstQueryResult[0].CESSGSTINInputValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].CGSTITCCalculatedValue = GstQueryResult[0].CGSTITCCalculatedValue;
                                    // The ITC input value is taken from CGSTInputValue, not from
                                    // CGSTITCInputValue.
                                    MMDocumentHeadDTO[i].MMDetailArray[k].CGSTITCInputValue = GstQueryResult[0].CGSTInputValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].SGSTITCCalculatedValue = GstQueryResult[0].SGSTITCCalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].SGSTITCInputValue = GstQueryResult[0].SGSTITCInputValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].IGSTITCCalculatedValue = GstQueryResult[0].IGSTITCCalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].IGSTITCInputValue = GstQueryResult[0].IGSTITCInputValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].CESSGSTINCCalculatedValue = GstQueryResult[0].CESSGSTINCCalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].CESSGSTINCInputValue = GstQueryResult[0].CESSGSTINCInputValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].CGSTTCSCalculatedValue = GstQueryResult[0].CGSTTCSCalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].CGSTTCSInputValue = GstQueryResult[0].CGSTTCSInputValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].SGSTTCSCalculatedValue = GstQueryResult[0].SGSTTCSCalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].SGSTTCSInputValue = GstQueryResult[0].SGSTTCSInputValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].IGSTTCSCalculatedValue = GstQueryResult[0].IGSTTCSCalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].IGSTTCSInputValue = GstQueryResult[0].IGSTTCSInputValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].CESSGSTTCSCalculatedValue = GstQueryResult[0].CESSGSTTCSCalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].CESSGSTTCSInputValue = GstQueryResult[0].CESSGSTTCSInputValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].FREIGHTPERCalculatedValue = GstQueryResult[0].FREIGHTPERCalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].FREIGHTPERInputValue = GstQueryResult[0].FREIGHTPERInputValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].FREIGHTAMTCalculatedValue = GstQueryResult[0].FREIGHTAMTCalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].FREIGHTAMTInputValue = GstQueryResult[0].FREIGHTAMTInputValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].PANDFPERCalculatedValue = GstQueryResult[0].PANDFPERCalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].PANDFPERInputValue = GstQueryResult[0].PANDFPERInputValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].PANDFAMTCalculatedValue = GstQueryResult[0].PANDFAMTCalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].PANDFAMTInputValue = GstQueryResult[0].PANDFAMTInputValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].GSTTAXVALCalculatedValue = GstQueryResult[0].GSTTAXVALCalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].INSURANCECalculatedValue = GstQueryResult[0].INSURANCECalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].UGSTCalculatedValue = GstQueryResult[0].UGSTCalculatedValue;
                                    MMDocumentHeadDTO[i].MMDetailArray[k].UGSTInputValue = GstQueryResult[0].UGSTInputValue;

                                }
                            }
                        }

                    }

                    // The remaining blocks call helpers with the cleaned DocumentIds and attach
                    // their rows through MMDocumentDetailDTOs. Those are the same objects as the
                    // headers' MMDetailArray entries, so the lists show up under the headers too.
                    List<MMDocumentLotDetailDTO> MMDocumentLotDetailDTOs = new List<MMDocumentLotDetailDTO>();
                    MMDocumentLotDetailDTOs = GetStreamLinedMMLotDetail(DocumentIds, LoginDTO, GenericDal, CommonFunctionFrameDAL);
                    if (MMDocumentLotDetailDTOs.Count != 0)
                    {
                        for (int i = 0; i < MMDocumentDetailDTOs.Count; i++)
                        {
                            // From here on, child lists are matched by both detail id and document
                            // id. Lines keep null for a list when the helper returns nothing.
                            MMDocumentDetailDTOs[i].MMDocumentLotDetailArray = MMDocumentLotDetailDTOs.FindAll(DTO => DTO.DocumentDetailId == MMDocumentDetailDTOs[i].MMDetailId && DTO.DocumentId == MMDocumentDetailDTOs[i].DocumentId);
                        }
                    }

                    List<MMDocumentLotDetailWithQtyDTO> MMDocumentLotDetailWithQtyDTOs = new List<MMDocumentLotDetailWithQtyDTO>();
                    // Lots with quantity use the same detail-and-document matching. Lines keep
                    // their previous list when the helper returns nothing.
                    MMDocumentLotDetailWithQtyDTOs = GetStreamLinedMMLotDetailWithQty(DocumentIds, LoginDTO, GenericDal, CommonFunctionFrameDAL);
                    if (MMDocumentLotDetailWithQtyDTOs.Count != 0)
                    {
                        for (int i = 0; i < MMDocumentDetailDTOs.Count; i++)
                        {
                            MMDocumentDetailDTOs[i].MMDocumentLotDetailWithQtyArray = MMDocumentLotDetailWithQtyDTOs.FindAll(DTO => DTO.DocumentDetailId == MMDocumentDetailDTOs[i].MMDetailId && DTO.DocumentId == MMDocumentDetailDTOs[i].DocumentId);
                        }
                    }

                    List<MMDocumentLotInProductionParameterDTO> MMPackingParameterDTOs = new List<MMDocumentLotInProductionParameterDTO>();
                    MMPackingParameterDTOs = GetStreamLinedMMLOTBasedProdctionParameter(DocumentIds, LoginDTO, GenericDal, CommonFunctionFrameDAL);
                    if (MMPackingParameterDTOs.Count != 0)
                    {
                        for (int i = 0; i < MMDocumentDetailDTOs.Count; i++)
                        {
                            MMDocumentDetailDTOs[i].DocumentLotBasedProductionParameterArray = MMPackingParameterDTOs.FindAll(DTO => DTO.DocumentDetailId == MMDocumentDetailDTOs[i].MMDetailId && DTO.DocumentId == MMDocumentDetailDTOs[i].DocumentId);
                        }
                        // Production parameter rows are attached twice: per line by detail and
                        // document id, and per header by document id alone. A header's list
                        // therefore holds the rows of all its lines.
                        for (int i = 0; i < MMDocumentHeadDTO.Count; i++)
                        {
                            MMDocumentHeadDTO[i].DocumentHeadLotBasedProductionParameterArray = MMPackingParameterDTOs.FindAll(DTO => DTO.DocumentId == MMDocumentHeadDTO[i].MMHeadId);
                        }
                    }

                    List<ProductionPackingParameterDTO> PackingNewParameterDTOs = new List<ProductionPackingParameterDTO>();
                    PackingNewParameterDTOs = GetStreamLinedProductionPackingParameter(DocumentIds, LoginDTO, GenericDal, CommonFunctionFrameDAL);
                    List<MMDocumentLotDetailDTO> ProductionPackingParameterLotNumberDTO = new List<MMDocumentLotDetailDTO>();
                    // The lot-number helper is always called. When it returns nothing, the
                    // parameter rows keep their existing LotNumber and only the attachments below
                    // run.
                    ProductionPackingParameterLotNumberDTO = GetStreamLinedProductionPackingParameterLotNumber(DocumentIds, LoginDTO, GenericDal, CommonFunctionFrameDAL);
                    if (PackingNewParameterDTOs.Count != 0)
                    {
                        if (ProductionPackingParameterLotNumberDTO.Count != 0)
                        {
                            for (Int32 i = 0; i < PackingNewParameterDTOs.Count; i++)
                            {
                                // The lot numbers of the matching document line are joined with
                                // commas. The trailing comma is then removed. For example, lots A
                                // and B give "A,B".
                                String sLotNumbers = "";
                                // Every lot-number row is scanned for every parameter row, and
                                // duplicates are kept: a lot listed twice for the same line gives
                                // "A,A".
                                for (Int32 j = 0; j < ProductionPackingParameterLotNumberDTO.Count; j++)
                                {
                                    if (PackingNewParameterDTOs[i].DocumentId == ProductionPackingParameterLotNumberDTO[j].DocumentId && PackingNewParameterDTOs[i].DocumentDetailId == ProductionPackingParameterLotNumberDTO[j].DocumentDetailId)
                                    {
                                        sLotNumbers = sLotNumbers + ProductionPackingParameterLotNumberDTO[j].LotNumber + ",";
                                    }
                                }
                                // The length check keeps Substring from failing when no lot
                                // matched; such a row ends with an empty LotNumber.
                                if (sLotNumbers.Length > 0)
                                {
                                    sLotNumbers = sLotNumbers.Substring(0, sLotNumbers.Length - 1);
                                }
                                PackingNewParameterDTOs[i].LotNumber = sLotNumbers;
                            }
                        }
                        for (int i = 0; i < MMDocumentDetailDTOs.Count; i++)
                        {
                            MMDocumentDetailDTOs[i].ProductionPackingParameterArray = PackingNewParameterDTOs.FindAll(DTO => DTO.DocumentDetailId == MMDocumentDetailDTOs[i].MMDetailId && DTO.DocumentId == MMDocumentDetailDTOs[i].DocumentId);
                        }
                        for (int i = 0; i < MMDocumentHeadDTO.Count; i++)
                        {
                            // The header-level list holds the packing parameter rows of all its
                            // lines, with the joined lot numbers already set.
                            MMDocumentHeadDTO[i].HeadProductionPackingParameterArray = PackingNewParameterDTOs.FindAll(DTO => DTO.DocumentId == MMDocumentHeadDTO[i].MMHeadId);
                        }
                    }

                    List<ProductionPackingParameterDTO> PackingParameterDTOs = new List<ProductionPackingParameterDTO>();
                    PackingParameterDTOs = GetStreamLinedMMPackingParameter(DocumentIds, LoginDTO, GenericDal, CommonFunctionFrameDAL);
                    if (PackingParameterDTOs.Count != 0)
                    {
                        for (int i = 0; i < MMDocumentDetailDTOs.Count; i++)
                        {
                            // Packing parameters use the same detail-and-document matching. When
                            // there are no rows, lines keep their previous
                            // MMPackingParameterArray.
                            MMDocumentDetailDTOs[i].MMPackingParameterArray = PackingParameterDTOs.FindAll(DTO => DTO.DocumentDetailId == MMDocumentDetailDTOs[i].MMDetailId && DTO.DocumentId == MMDocumentDetailDTOs[i].DocumentId);
                        }
                    }

                    List<MMDocumentDetailPackSetDetailDTO> PackSetDetailsDTOs = new List<MMDocumentDetailPackSetDetailDTO>();
                    PackSetDetailsDTOs = GetStreamLinedPackSetDetails(DocumentIds, LoginDTO, GenericDal, CommonFunctionFrameDAL);
                    if (PackSetDetailsDTOs.Count != 0)
                    {
                        for (int i = 0; i < MMDocumentDetailDTOs.Count; i++)
                        {
                            // Pack set details are matched the same way. Lines keep their previous
                            // list when the helper returns nothing.
                            MMDocumentDetailDTOs[i].PackSetDetailsArray = PackSetDetailsDTOs.FindAll(DTO => DTO.DocumentDetailId == MMDocumentDetailDTOs[i].MMDetailId && DTO.DocumentId == MMDocumentDetailDTOs[i].DocumentId);
                        }
                    }
                    List<MMDocumentItemFeatureDTO> MMDocumentItemFeatureDTOs = new List<MMDocumentItemFeatureDTO>();
                    // The item feature lookup uses the item id list built from the loaded lines,
                    // not the document ids.
                    MMDocumentItemFeatureDTOs = GetStreamLinedItemFeature(ItemId, LoginDTO, GenericDal, CommonFunctionFrameDAL);
                    if (MMDocumentItemFeatureDTOs.Count != 0)
                    {
                        for (int i = 0; i < MMDocumentDetailDTOs.Count; i++)
                        {
                            // Feature rows are matched by ItemId only, so every line of the same
                            // item, in any document, receives the same rows.
                            MMDocumentDetailDTOs[i].MMDocumentItemFeatureArray = MMDocumentItemFeatureDTOs.FindAll(DTO => DTO.ItemId == MMDocumentDetailDTOs[i].ItemId);
                        }
                    }
                    List<MMDocumentDetailBinLedgerDTO> MMDocumentDetailBinLedgerDTOs = new List<MMDocumentDetailBinLedgerDTO>();
                    MMDocumentDetailBinLedgerDTOs = GetStreamLinedBinLedger(DocumentIds, LoginDTO, GenericDal, CommonFunctionFrameDAL);
                    if (MMDocumentDetailBinLedgerDTOs.Count != 0)
                    {
                        for (int i = 0; i < MMDocumentDetailDTOs.Count; i++)
                        {
                            // Bin ledger rows are attached to each line by detail id and document
                            // id.
                            MMDocumentDetailDTOs[i].BinLedgerArray = MMDocumentDetailBinLedgerDTOs.FindAll(DTO => DTO.DocumentDetailId == MMDocumentDetailDTOs[i].MMDetailId && DTO.DocumentId == MMDocumentDetailDTOs[i].DocumentId);
                        }
                    }
                    List<MMItemPackDetailDTO> MMItemPackDetailDTOs = new List<MMItemPackDetailDTO>();
                    MMItemPackDetailDTOs = GetStreamLinedItemPackDetail(DocumentIds, LoginDTO, GenericDal, CommonFunctionFrameDAL);
                    if (MMItemPackDetailDTOs.Count != 0)
                    {
                        for (int i = 0; i < MMDocumentDetailDTOs.Count; i++)
                        {
                            // Item pack detail rows are matched by detail id alone, without the
                            // document id check used by the blocks above.
                            MMDocumentDetailDTOs[i].MMItemPackDetailArray = MMItemPackDetailDTOs.FindAll(DTO => DTO.DocumentDetailId == MMDocumentDetailDTOs[i].MMDetailId);
                        }
                    }

                }
                // The returned list is the same instance that was passed in, so a caller holding
                // its own reference already sees every change made above.
                return MMDocumentHeadDTO;
            }
            catch (Exception ExceptionHandler)
            {
                // The exception is rethrown with throw ExceptionHandler, which resets the stack
                // trace to this line.
                throw ExceptionHandler;

            }
            finally
            {

            }
        }
    }
}
