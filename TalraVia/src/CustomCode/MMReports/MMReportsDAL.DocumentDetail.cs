/*
 * Reads the requested documents' lines with one wide SQL statement, then enriches the caller's
 * head DTOs in place through a chain of narrower queries. Each query result is matched back to
 * lines and heads in memory by comparing ids. The SQL text is assembled from named placeholders,
 * some of which differ between Oracle and SQL Server. For each step the method either writes
 * values into the text or sends them as bound parameters. The working variables query and itemid
 * are reused between steps and reassigned before each new use. One DAL instance runs every query,
 * and the SQL Server consumption step needs this because it reads back a temporary table on the
 * same session.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Pack;
using TalraVia.DTO.PackingSlip;
using TalraVia.CustomCode.PackingSlip;
using TalraVia.Enum;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.CustomCode.MMReports
{
    public partial class MMReportsDAL : IMMReportsDAL
    {
        /// <summary>
        /// Fills the head DTOs passed in with everything a printed document needs and returns that
        /// same list. DocumentIds is a comma-separated list of document ids, and lines are later
        /// matched to heads through MMHeadId. The steps run in this order: detail lines; per-line
        /// reasons, parameters, processes, schedules and cost centres; grouping of lines under
        /// heads; schedule month tags; lots; two kinds of pack summaries; max pack quantity;
        /// voucher data; consumption; bank details; terms; tax breakdown; then lot, packing, bin
        /// and feature lists. Every step after the grouping reads MMDetailArray, so the grouping
        /// has to stay ahead of them. A head whose id has no lines in the result ends up with an
        /// empty MMDetailArray. An id in the list that has no head DTO is still queried, but its
        /// rows attach nowhere.
        /// </summary>
        public List<MMDocumentHeadDTO> GetNewMMDocumentDetail(string DocumentIds, List<MMDocumentHeadDTO> MMDocumentHeadDTO, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Declared before the try so the finally block can clear it. It stays null until both
            // input checks pass. It is then created once and used by every query in the method,
            // including the same-session read in the consumption step.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            // Supplies ChangedByNamedParam, which writes named values into SQL text, and
            // FindWeekNumber for the schedule rows. It is built with no arguments and is cleared
            // in the finally block together with the DAL.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // An exception from the input checks or from any query leaves through the catch below.
            // The finally block runs on every exit path and drops both helper references.
            try
            {


                // Shared SQL buffer. Each step assigns a whole new statement to it, except for the
                // ORDER BY appended to the main query. Code that uses it must therefore assign it
                // fully first and never rely on what an earlier step left in it.
                string query = "";
                // Recomputed for each head further down. It holds the largest non-zero pack
                // quantity seen on that head's lines.
                double maxpackQuantity = 0;
                // Reused as a comma list. Later it carries detail line ids for the pack queries
                // and is rebuilt for each head starting from "-1".
                string itemid = "";
                // Working OU of the logged-in user. The last-purchase lookup and the consumption
                // figures are scoped to this OU, not to the OU of the documents.
                int WorkOUId = LoginDTO.WorkOUId;
                // Text form of the working OU. It is passed in the name and value arrays next to
                // the ids and the module id when the main query is completed.
                string WorkOUIdstr = WorkOUId.ToString();
                // Starts empty and is replaced by the main query result, then replaced again by
                // the list that GetTMMParameterDetail returns. The instance the heads end up
                // sharing is the last one assigned before the lines are grouped.
                List<MMDocumentDetailDTO> MMDocumentDetailDTOs = new List<MMDocumentDetailDTO>();
                // Default when no criteria carry a ModuleId. In the item-party join the module id
                // picks ITEMPARTYTYPE. -1 matches none of the listed modules, so it selects type
                // 3.
                String ModuleId = "-1";
                // With null criteria ModuleId stays at -1. A non-null CriteriaDTO is read without
                // further checks, so its section list, each attribute list and each FieldName have
                // to be present.
                if (CriteriaDTO != null)
                {
                    // Every section and attribute is scanned without stopping, so when ModuleId
                    // appears more than once the last one wins. The name match ignores case.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // Both sides are lowered before comparing, so moduleid, ModuleID and
                            // MODULEID all count as the same name. A null FieldName would throw at
                            // this call.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ModuleId".ToLower())
                            {
                                // Convert.ToString turns a null FieldValue into an empty string.
                                // An empty string still passes the module-id pattern below,
                                // because that pattern makes the digits optional.
                                ModuleId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }
                // DocumentIds is spliced into SQL text below: in the reason query, on the text
                // path of the main query, and in the lists passed to the helper methods. Only
                // digits, commas, minus signs and whitespace are let through. An empty value is
                // not checked here.
                if (!string.IsNullOrEmpty(DocumentIds) && !Regex.IsMatch(DocumentIds, @"^[0-9,\-\s]*$"))
                {
                    // For example, "101,102, 103" passes and "101a" throws. The throw happens
                    // inside the try, so the catch rethrows it before any DAL or query work has
                    // started.
                    throw new ArgumentException("Invalid document ids.", nameof(DocumentIds));
                }
                // ModuleId must be an optional minus sign and digits, with optional surrounding
                // spaces, because it reaches the main query either as a named value or as an int
                // parameter.
                if (!Regex.IsMatch(ModuleId, @"^\s*-?[0-9]*\s*$"))
                {
                    // For example, " -5 " and "1899" pass, while "12a" or "1,2" throw. This
                    // message names no parameter, unlike the document-id check above.
                    throw new ArgumentException("Invalid module id.");
                }
                // Created only after both checks, so bad input throws before any database work
                // starts.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Returns one row per line of the requested documents. Tables in the comma list
                // are inner joins, so a line drops out when any referenced item, SKU, UOM, pack,
                // account, voucher, store or other lookup row is missing. For three
                // SelectionClassId values the Pre columns follow the indent chain; otherwise they
                // follow the document chain PRE, with '', -1, 0 or getdate() as defaults. Cases
                // and PCS split the quantity by CASECOUNT. A quantity of 25 with CASECOUNT 12
                // gives 2 cases and 1 piece. With CASECOUNT 0 the divisor becomes 1, giving 25
                // cases and 25 pieces.
                query = @"Select  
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
               CAST(StkPosition.StockPositionQuantity AS DOUBLE PRECISION) as MMDetailItemPostedQuantity,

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

          
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentNumber,'') else isnull(PRE.DocumentNumber,'') end end end as PreDocumentNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentId,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentId,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentId,-1) else isnull(PRE.DocumentId,-1)  end end end as PreDocumentId,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentDate,getdate()) else isnull(PRE.DocumentDate,getdate()) end end end as PreDocumentDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentReferenceNumber,'') else isnull(PRE.DocumentReferenceNumber,'') end end end as PreDocumentReferenceNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentReferenceDate,getdate()) else isnull(PRE.DocumentReferenceDate,getdate()) end end end as PreDocumentReferenceDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentPartyReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentPartyReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentPartyReferenceNumber,'') else isnull(PRE.DocumentPartyReferenceNumber,'') end end end as PreDocumentPartyReferenceNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentPartyReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentPartyReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentPartyReferenceDate,getdate()) else isnull(PRE.DocumentPartyReferenceDate,getdate()) end end end as PreDocumentPartyReferenceDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentDetailId,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentDetailId,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentDetailId,-1) else isnull(PRE.DocumentDetailId,-1)  end end end as PreDocumentDetailId,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentModifiedBy,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentModifiedBy,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentModifiedBy,-1) else isnull(PRE.DocumentModifiedBy,-1)  end end end as PreDocumentModifiedBy,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentModifiedOn,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentModifiedOn,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentModifiedOn,getdate()) else isnull(PRE.DocumentModifiedOn,getdate())  end end end as PreDocumentModifiedOn,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.AllocationQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.AllocationQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.AllocationQuantity,-1) else isnull(PRE.AllocationQuantity,-1)  end end end) AS DOUBLE PRECISION) as PreAllocationQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.TransactionQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.TransactionQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.TransactionQuantity,-1) else isnull(PRE.TransactionQuantity,-1)  end end end) AS DOUBLE PRECISION) as PreTransactionQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.TransactionActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.TransactionActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.TransactionActualQuantity,-1) else isnull(PRE.TransactionActualQuantity,-1)  end end end) AS DOUBLE PRECISION) as PreTransactionActualQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.ActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.ActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.ActualQuantity,-1) else isnull(PRE.ActualQuantity,-1)  end end end) AS DOUBLE PRECISION) as PreActualQuantity,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentDetailSlNo,0) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentDetailSlNo,0) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentDetailSlNo,0) else isnull(PRE.DocumentDetailSlNo,0)  end end end as PreDocumentDetailSlNo,


               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.DocumentNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.DocumentNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.DocumentNumber,'') else isnull(PREPRE.DocumentNumber,'') end end end as PrePreDocumentNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.DocumentId,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.DocumentId,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.DocumentId,-1) else isnull(PREPRE.DocumentId,-1)  end end end as PrePreDocumentId,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.DocumentDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.DocumentDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.DocumentDate,getdate()) else isnull(PREPRE.DocumentDate,getdate()) end end end as PrePreDocumentDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.DocumentReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.DocumentReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.DocumentReferenceNumber,'') else isnull(PREPRE.DocumentReferenceNumber,'') end end end as PrePreDocumentReferenceNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.DocumentReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.DocumentReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.DocumentReferenceDate,getdate()) else isnull(PREPRE.DocumentReferenceDate,getdate()) end end end as PrePreDocumentReferenceDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.DocumentPartyReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.DocumentPartyReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.DocumentPartyReferenceNumber,'') else isnull(PREPRE.DocumentPartyReferenceNumber,'') end end end as PrePreDocumentPartyReferenceNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.DocumentPartyReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.DocumentPartyReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.DocumentPartyReferenceDate,getdate()) else isnull(PREPRE.DocumentPartyReferenceDate,getdate()) end end end as PrePreDocumentPartyReferenceDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.DocumentDetailId,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.DocumentDetailId,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.DocumentDetailId,-1) else isnull(PREPRE.DocumentDetailId,-1)  end end end as PrePreDocumentDetailId,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.DocumentModifiedBy,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.DocumentModifiedBy,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.DocumentModifiedBy,-1) else isnull(PREPRE.DocumentModifiedBy,-1)  end end end as PrePreDocumentModifiedBy,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.DocumentModifiedOn,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.DocumentModifiedOn,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.DocumentModifiedOn,getdate()) else isnull(PREPRE.DocumentModifiedOn,getdate())  end end end as PrePreDocumentModifiedOn,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.AllocationQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.AllocationQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.AllocationQuantity,-1) else isnull(PREPRE.AllocationQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePreAllocationQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.TransactionQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.TransactionQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.TransactionQuantity,-1) else isnull(PREPRE.TransactionQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePreTransactionQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.TransactionActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.TransactionActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.TransactionActualQuantity,-1) else isnull(PREPRE.TransactionActualQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePreTransactionActualQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.ActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.ActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.ActualQuantity,-1) else isnull(PREPRE.ActualQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePreActualQuantity,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepre.DocumentDetailSlNo,0) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepre.DocumentDetailSlNo,0) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepre.DocumentDetailSlNo,0) else isnull(PREPRE.DocumentDetailSlNo,0)  end end end as PrePreDocumentDetailSlNo,

         
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.DocumentNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.DocumentNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.DocumentNumber,'') else isnull(PREPREPRE.DocumentNumber,'') end end end as PrePrePreDocumentNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.DocumentId,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.DocumentId,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.DocumentId,-1) else isnull(PREPREPRE.DocumentId,-1)  end end end as PrePrePreDocumentId,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.DocumentDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.DocumentDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.DocumentDate,getdate()) else isnull(PREPREPRE.DocumentDate,getdate()) end end end as PrePrePreDocumentDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.DocumentReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.DocumentReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.DocumentReferenceNumber,'') else isnull(PREPREPRE.DocumentReferenceNumber,'') end end end as PrePrePreDocumentReferenceNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.DocumentReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.DocumentReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.DocumentReferenceDate,getdate()) else isnull(PREPREPRE.DocumentReferenceDate,getdate()) end end end as PrePrePreDocumentReferenceDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.DocumentPartyReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.DocumentPartyReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.DocumentPartyReferenceNumber,'') else isnull(PREPREPRE.DocumentPartyReferenceNumber,'') end end end as PrePrePreDocumentPartyReferenceNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.DocumentPartyReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.DocumentPartyReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.DocumentPartyReferenceDate,getdate()) else isnull(PREPREPRE.DocumentPartyReferenceDate,getdate()) end end end as PrePrePreDocumentPartyReferenceDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.DocumentDetailId,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.DocumentDetailId,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.DocumentDetailId,-1) else isnull(PREPREPRE.DocumentDetailId,-1)  end end end as PrePrePreDocumentDetailId,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.DocumentModifiedBy,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.DocumentModifiedBy,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.DocumentModifiedBy,-1) else isnull(PREPREPRE.DocumentModifiedBy,-1)  end end end as PrePrePreDocumentModifiedBy,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.DocumentModifiedOn,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.DocumentModifiedOn,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.DocumentModifiedOn,getdate()) else isnull(PREPREPRE.DocumentModifiedOn,getdate())  end end end as PrePrePreDocumentModifiedOn,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.AllocationQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.AllocationQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.AllocationQuantity,-1) else isnull(PREPREPRE.AllocationQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePrePreAllocationQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.TransactionQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.TransactionQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.TransactionQuantity,-1) else isnull(PREPREPRE.TransactionQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePrePreTransactionQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.TransactionActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.TransactionActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.TransactionActualQuantity,-1) else isnull(PREPREPRE.TransactionActualQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePrePreTransactionActualQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.ActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.ActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.ActualQuantity,-1) else isnull(PREPREPRE.ActualQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePrePreActualQuantity,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpreprepre.DocumentDetailSlNo,0) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpreprepre.DocumentDetailSlNo,0) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpreprepre.DocumentDetailSlNo,0) else isnull(PREPREPRE.DocumentDetailSlNo,0)  end end end as PrePrePreDocumentDetailSlNo,

       
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.DocumentNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.DocumentNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.DocumentNumber,'') else isnull(PREPREPREPRE.DocumentNumber,'') end end end as PrePrePrePreDocumentNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.DocumentId,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.DocumentId,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.DocumentId,-1) else isnull(PREPREPREPRE.DocumentId,-1)  end end end as PrePrePrePreDocumentId,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.DocumentDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.DocumentDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.DocumentDate,getdate()) else isnull(PREPREPREPRE.DocumentDate,getdate()) end end end as PrePrePrePreDocumentDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.DocumentReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.DocumentReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.DocumentReferenceNumber,'') else isnull(PREPREPREPRE.DocumentReferenceNumber,'') end end end as PrePrePrePreDocumentReferenceNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.DocumentReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.DocumentReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.DocumentReferenceDate,getdate()) else isnull(PREPREPREPRE.DocumentReferenceDate,getdate()) end end end as PrePrePrePreDocumentReferenceDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.DocumentPartyReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.DocumentPartyReferenceNumber,'') else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.DocumentPartyReferenceNumber,'') else isnull(PREPREPREPRE.DocumentPartyReferenceNumber,'') end end end as PrePrePrePreDocumentPartyReferenceNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.DocumentPartyReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.DocumentPartyReferenceDate,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.DocumentPartyReferenceDate,getdate()) else isnull(PREPREPREPRE.DocumentPartyReferenceDate,getdate()) end end end as PrePrePrePreDocumentPartyReferenceDate,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.DocumentDetailId,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.DocumentDetailId,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.DocumentDetailId,-1) else isnull(PREPREPREPRE.DocumentDetailId,-1)  end end end as PrePrePrePreDocumentDetailId,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.DocumentModifiedBy,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.DocumentModifiedBy,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.DocumentModifiedBy,-1) else isnull(PREPREPREPRE.DocumentModifiedBy,-1)  end end end as PrePrePrePreDocumentModifiedBy,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.DocumentModifiedOn,getdate()) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.DocumentModifiedOn,getdate()) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.DocumentModifiedOn,getdate()) else isnull(PREPREPREPRE.DocumentModifiedOn,getdate())  end end end as PrePrePrePreDocumentModifiedOn,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.AllocationQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.AllocationQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.AllocationQuantity,-1) else isnull(PREPREPREPRE.AllocationQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePrePrePreAllocationQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.TransactionQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.TransactionQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.TransactionQuantity,-1) else isnull(PREPREPREPRE.TransactionQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePrePrePreTransactionQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.TransactionActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.TransactionActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.TransactionActualQuantity,-1) else isnull(PREPREPREPRE.TransactionActualQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePrePrePreTransactionActualQuantity,
               CAST((CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.ActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.ActualQuantity,-1) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.ActualQuantity,-1) else isnull(PREPREPREPRE.ActualQuantity,-1)  end end end) AS DOUBLE PRECISION) as PrePrePrePreActualQuantity,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indprepreprepre.DocumentDetailSlNo,0) else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indprepreprepre.DocumentDetailSlNo,0) else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indprepreprepre.DocumentDetailSlNo,0) else isnull(PREPREPREPRE.DocumentDetailSlNo,0)  end end end as PrePrePrePreDocumentDetailSlNo,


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
           CAST(StkPosition.StockPositionRejectedQuantity AS  DOUBLE PRECISION) as StockRejectedQuantity,
               CAST(StkPosition.StockPositionReworkQuantity AS  DOUBLE PRECISION) as  StockReworkQuantity,
               CAST(StkPosition.StockPositionOtherQuantity AS  DOUBLE PRECISION) as StockOtherQuantity,
               mmdetail.ALLOCATIONID as AllocationId,
               mallocation.ALLOCATIONNAME AS AllocationName,
               mallocation.FromDate AS AllocationFromDate,
               mallocation.ToDate AS AllocationToDate,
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
               --Commented and added as per mk sir, by ravi S on 17Apr2024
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
            , item.ISMAKEAPPLICABLE as IsMakeApplicable
,NEXTPROC.nextprocessid as NextProcessId
,NEXTPROC.NEXTPROCESSCODE as NextProcessCode
,NEXTPROC.NEXTPROCESSNAME as NextProcessName 

            :lastpurchasefieldreplace

             from 
               TMMDETAIL mmdetail
OUTER APPLY 
 (
 SELECT 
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
)  NEXTPROC
        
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

               --LEFT OUTER JOIN (Select
               --Commented and added as per mk sir, by ravi S on 17Apr2024 
               outer apply (Select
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
                    --As per mk sir added by ravi S on 17Apr2024
				   and allocation1.ObjectHeaderId =  mmdetail.DocumentId 
				   and allocation1.Objectid =  mmdetail.DocumentDetailId 
				   -- added till
                    ) indpre 
              --ON ( indpre.ObjectHeaderId = mmdetail.DocumentId and indpre.ObjectId = mmdetail.DocumentDetailId)
              -- commented as per mk sir by ravi S on 17Apr2024

               LEFT OUTER JOIN TMMHEAD mmhead ON ( mmdetail.DOCUMENTID = mmhead.DOCUMENTID)
               LEFT OUTER JOIN MBIZTRANSACTIONTYPE biztype ON ( mmhead.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID)
            
               --outer apply (select sum(pendingquantity) pendingquantity from  VPENDINGALLOCATIONITEMDETAIL where itemid= mmdetail.itemid and  BizTransactionTypeId=mmhead.BizTransactionTypeId and skuid=mmdetail.skuid) vpending
               --commented and added by ravi S on 17Apr2024 as per mk sir
                outer apply (select sum(pendingquantity) pendingquantity 
		        -- not rowwise?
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
            
            
               LEFT OUTER JOIN  MITEMSTOCK itstk ON ( itstk.ITEMID = mmdetail.ITEMID and mmdetail.STOREID = itstk.STOREID and itstk.skuid=mmdetail.skuid) 
               LEFT OUTER JOIN  MBIN bin on (itstk.binid = bin.binid) 
               LEFT OUTER JOIN (Select
                   A.STOCKPOSITIONID as StockPositionId,
                   A.OUID as OUId,
                   A.STOREID as StoreId,
           
                   A.ItemId as ItemId,
                   A.SKUId as SKUId,
                   CAST(A.Quantity AS DOUBLE PRECISION) as StockPositionQuantity,
                   CAST(A.ShadowQuantity AS DOUBLE PRECISION) as StockPositionShadowQuantity,
                   CAST(A.RejectedQuantity AS DOUBLE PRECISION) as StockPositionRejectedQuantity,
                   CAST(A.ReworkQuantity AS DOUBLE PRECISION) as StockPositionReworkQuantity,
                   CAST(A.OtherQuantity AS DOUBLE PRECISION) as StockPositionOtherQuantity
               from 
                   TSTOCKPOSITION A) StkPosition On ( StkPosition.OUId = mmhead.OUId and StkPosition.StoreId = mmhead.StoreId and StkPosition.ItemId = mmdetail.ItemId and StkPosition.SKUId = mmdetail.SKUId)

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


               LEFT OUTER JOIN (Select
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
                   and allocation.AllocationType = 0  and indent.MODIFIEDBYID=muser.USERID ) indprepre ON ( indprepre.ObjectHeaderId = indpre.DocumentId and indprepre.ObjectId = indpre.DocumentDetailId)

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
                   and allocation.ALLOCATIONTYPE = 0
                   and mmhead.MODIFIEDBYID=muser.USERID) PREPREPRE ON ( PREPREPRE.ObjectHeaderId = PREPRE.DocumentId and PREPREPRE.ObjectId = PREPRE.DocumentDetailId )

               LEFT OUTER JOIN (Select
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
                   and indent.MODIFIEDBYID=muser.USERID) indpreprepre ON ( indpreprepre.ObjectHeaderId = indprepre.DocumentId and indpreprepre.ObjectId = indprepre.DocumentDetailId)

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
                   and allocation.ALLOCATIONTYPE = 0
                   and mmhead.MODIFIEDBYID=muser.USERID) PREPREPREPRE ON ( PREPREPREPRE.ObjectHeaderId = PREPREPRE.DocumentId and PREPREPREPRE.ObjectId = PREPREPRE.DocumentDetailId )

               LEFT OUTER JOIN (Select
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
                   and indent.MODIFIEDBYID=muser.USERID) indprepreprepre ON ( indprepreprepre.ObjectHeaderId = indpreprepre.DocumentId and indprepreprepre.ObjectId = indpreprepre.DocumentDetailId)




               LEFT OUTER JOIN  (select b.* from TMMDETAIL a,TMMDETAILPROCESS b WHERE a.DOCUMENTDETAILID = b.DOCUMENTDETAILID and b.slno =1)pr on ( pr.DOCUMENTDETAILID =  mmdetail.DOCUMENTDETAILID)
            
               --LEFT OUTER JOIN VDOCUMENTITEMPARTY VDOCITPARTY ON ( MMDETAIL.DOCUMENTID=VDOCITPARTY.DOCUMENTID AND mmdetail.itemID = VDOCITPARTY.ITEMID AND mmdetail.SKUID =VDOCITPARTY.SKUID AND  mmdetail.DOCUMENTDETAILID = VDOCITPARTY.DOCUMENTDETAILID  and CASE WHEN  pr.PROCESSID IS NULL THEN -1 ELSE PR.PROCESSID END = VDOCITPARTY.PROCESSID  )
               --Commented and added ravi S as per mk sir on 17Apr2024
                 LEFT OUTER JOIN mitemparty  VDOCITPARTY ON 
				   (mmdetail.itemID = VDOCITPARTY.ITEMID AND mmdetail.SKUID =VDOCITPARTY.SKUID 
				    and mmhead.partyid=vdocitparty.partyid
					and  (VDOCITPARTY .ITEMPARTYTYPE = case  @moduleid
			         when -1899999995  then 0  --PURCHASE
					 when -1899999994  then 1  --SALES
			           when -1399999999  then 2  --SUBCONTRAC
					 else 3 end) 
					 )
			     LEFT OUTER JOIN MITEMPARTYDETAIL  ipd  ON 
				   (VDOCITPARTY.ITEMPARTYID = ipd.ITEMPARTYID 
				    and ipd.EFFECTIVEFROM <=mmhead.DOCUMENTDATE 
					and ipd.EFFECTIVETO >=mmhead.DOCUMENTDATE )
			     LEFT OUTER JOIN tmmdetail ipdt on (
				     ipdt.documentdetailid = ipd.documentdetailid)  
			     LEFT OUTER JOIN tmmhead ipdh on (
				     ipdt.documentid = ipdh.documentid) 
                -- till this as per mk sir on 17Apr2024
            
               OUTER APPLY (SELECT A.* FROM MPRODUCTCOST A, MCOSTANALYSIS B WHERE A.COSTANALYSISID=B.COSTANALYSISID AND  A.OUID = mmhead.OUID and A.ItemId = MMDETAIL.ItemId and A.SKUId = MMDETAIL.SKUId and A.FROMDATE <= mmhead.DOCUMENTDATE and A.TODATE >= mmhead.DOCUMENTDATE and A.Type = 0 AND B.COSTINGTYPE<>3 ) prodcost, --COSTINGTYPE 3 IS STOCK VALUATION NO NEED TO CONSIDER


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
                // Fills the party-reference column of the three indent subqueries, which have no
                // party reference of their own. Oracle reads '' as NULL, so it gets a typed
                // NVARCHAR2 literal that keeps the column non-null text. SQL Server takes an empty
                // string.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // String.Replace changes every occurrence, so each indent subquery in the
                    // statement gets the same cast literal. The party reference of every indent
                    // step then prints as NONE on Oracle.
                    query = query.Replace(":replacerefrence", "cast('NONE' as Nvarchar2(100))");
                }
                else
                {
                    // On SQL Server the indent rows show an empty party reference number. Their
                    // party reference date comes from the fixed '01-Jan-1899' literal inside each
                    // subquery, on both databases.
                    query = query.Replace(":replacerefrence", "''");
                }

                // The last-purchase lookup is built only for SQL Server. An OUTER APPLY with
                // TOP(1) takes the most recent document of the two listed transaction classes for
                // the same item in the working OU, dated strictly before this document. It falls
                // back to '01-Jan-1899' and 0 when there is none. Oracle gets the same two columns
                // as constants, so the result shape and the DTO mapping match on both databases.
                // The field placeholder sits right after NextProcessName with no comma, so each
                // replacement text starts with one.
                if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // The lookup matches on item only, not SKU, so a purchase of any SKU of the
                    // same item qualifies. Documents dated the same day as this one are left out
                    // by the strict less-than comparison. TRANSACTIONQUANTITY is the quantity of
                    // the one matching line that TOP(1) picks, not a total for that document.
                    query = query.Replace(":lastpurchasereplace", @" outer apply (
select
    top(1) a.DOCUMENTDATE ,b.TRANSACTIONQUANTITY 
from
TMMHEAD a , TMMDETAIL  b , MBIZTRANSACTIONTYPE c
where a.DOCUMENTID=b.DOCUMENTID
and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID
 and c.BIZTRANSACTIONCLASSID in(-1799999918,-1499999974)----Class
and b.ITEMID=mmdetail.ITEMID
and a.ouid=:ouid
and a.DOCUMENTDATE<mmhead.DOCUMENTDATE order by a.DOCUMENTDATE desc
)lastpr
");
                    // isnull keeps both columns non-null. When an earlier document exists, the row
                    // shows its date and the quantity of the single line returned by the APPLY. A
                    // document that has the item on two lines still reports only one of them.
                    query = query.Replace(":lastpurchasefieldreplace", @",isnull(lastpr.documentdate,'01-Jan-1899') as LastPurchaseDate
,isnull(lastpr.TransactionQuantity,0) as LastPurchaseQty
");
                }
                else
                {
                    // A single space removes the APPLY altogether, so lastpr is never defined on
                    // Oracle. For that reason the field text on the next line must not refer to
                    // lastpr either.
                    query = query.Replace(":lastpurchasereplace", " ");
                    // Constant columns keep the result shape: the date is a text literal and the
                    // quantity is 0.0. Every Oracle line therefore shows the same last-purchase
                    // values, whatever its history.
                    query = query.Replace(":lastpurchasefieldreplace", @",'01-Jan-1899' as LastPurchaseDate,0.0 as LastPurchaseQty
");
                }

                // Has to run after the last-purchase text is inserted, because that text carries
                // its own :ouid. WorkOUId is an int, so only digits and a sign enter the SQL here.
                query = query.Replace(":ouid", WorkOUId.ToString());
                // Appended last so the ORDER BY stays at the very end of the text. The order
                // matters downstream: FindAll keeps list order, so each head's MMDetailArray is in
                // SLNO order and MMDetailArray[0] is the lowest serial number.
                query += @" Order by mmdetail.DOCUMENTID,mmdetail.SLNO
";

                // Chooses between substituting the ids into the SQL text and binding them. A
                // single int id prints in at most 11 characters, as in "-2147483648", so longer
                // values, and any value holding a comma, are treated as a list. Oracle always
                // takes the text path.
                if (DocumentIds.Length > 11 || DocumentIds.Contains(",") || LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {

                    // Parallel arrays: each name pairs with the value at the same index.
                    string[] paramname = new string[] { "documentid", "ouid", "moduleid" };
                    // Worked choice: on SQL Server "5001" is bound as an int. "5001,5002", or any
                    // value longer than 11 characters, takes this path instead. The ids are then
                    // written verbatim into IN (:documentid), which is why the character check at
                    // the top is needed.
                    object[] objparam = new object[] { DocumentIds, WorkOUIdstr, ModuleId };
                    // Writes the named values into the whole statement. Names that no longer
                    // appear in the text leave it unchanged.
                    query = CommonFunctionFrameDAL.ChangedByNamedParam(query, paramname, objparam);
                    query = CommonFunctionFrameDAL.ChangedByNamedParam(query, paramname, objparam);
                    // Column aliases such as MMDetailId, DocumentId and ItemId are the names the
                    // code later reads from each MMDocumentDetailDTO. Renaming an alias in the SQL
                    // therefore changes which property receives the value.
                    MMDocumentDetailDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<MMDocumentDetailDTO>(query, LoginDTO, -1, -1, null);
                }
                else
                {
                    // Each row holds name, SQL type and value. Both values are text that passed
                    // the checks at the top.
                    string[,] param = new string[,] {
                                               {"documentid", "int", DocumentIds.ToString()},
                      {"moduleid", "int", ModuleId.ToString()}};
                    // Only the OU is substituted as text on this path. The ids and the module id
                    // travel as bound parameters.
                    string[] paramname = new string[] {  "ouid" };
                    object[] objparam = new object[] {  WorkOUIdstr };
                    query = CommonFunctionFrameDAL.ChangedByNamedParam(query, paramname, objparam);
                    query = CommonFunctionFrameDAL.ChangedByNamedParam(query, paramname, objparam);
                    // The two param rows bind documentid and moduleid as int values. The rows
                    // arrive already sorted by document and serial number, from the ORDER BY
                    // appended above.
                    MMDocumentDetailDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQueryParameter<MMDocumentDetailDTO>(query, param, LoginDTO, -1, -1, null);
                }


                // With no lines, everything below is skipped, including the per-head voucher,
                // bank, terms and tax lookups. The heads are then returned with MMDetailArray and
                // all of those lists unset.
                if (MMDocumentDetailDTOs.Count != 0)
                {

                    // Builds a comma list of the item ids of all returned lines, in line order. An
                    // item used on several lines appears once for each line. The variable is set
                    // to "-1" again before the pack steps, which reuse it for line ids.
                    for (int value = 0; value < MMDocumentDetailDTOs.Count; value++)
                    {
                        if (value == 0)
                        {
                            itemid = Convert.ToString(MMDocumentDetailDTOs[0].ItemId);
                        }
                        else
                        {
                            // For example, lines with items 7, 7 and 9 give "7,7,9".
                            itemid = itemid + "," + MMDocumentDetailDTOs[value].ItemId;
                        }
                    }

                    // Reasons recorded against each line of the requested documents, with the
                    // line's item, SKU, UOM and posting figures. The header and object type ids
                    // tie TITEMREASON rows to document lines; the same pair is used for
                    // allocations and pack details in this file. :documentids is replaced as raw
                    // text, so it relies on the character check at the top.
                    String ReasonQuery = @"select 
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
                    // Plain text replacement, not a parameter. "101,102" becomes IN (101,102) in
                    // both filter conditions. Because the reason header and the line must both
                    // belong to the requested documents, only reasons of those documents' lines
                    // are read.
                    ReasonQuery = ReasonQuery.Replace(":documentids", DocumentIds.ToString());
                    // No ORDER BY is given, so each line's reason list keeps whatever row order
                    // the database returns.
                    List<MMItemReasonDetailDTO> ReasonDetailDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<MMItemReasonDetailDTO>(ReasonQuery, LoginDTO, -1, -1, null);
                    // FindAll returns an empty list, not null, so every line gets a reason list
                    // even when it has no reasons.
                    for (int m = 0; m < MMDocumentDetailDTOs.Count; m++)
                    {
                        MMDocumentDetailDTOs[m].MMItemReasonDetailDTOs = ReasonDetailDTOs.FindAll(DTO => DTO.DocumentDetailId == MMDocumentDetailDTOs[m].MMDetailId);
                    }
                    // The returned list replaces the working list. Everything attached after this
                    // point, and the grouping under heads, uses it.
                    MMDocumentDetailDTOs = GetTMMParameterDetail(DocumentIds, MMDocumentHeadDTO, MMDocumentDetailDTOs, LoginDTO);
                    List<MMDocumentProcessDTO> MMDocumentProcessDTOs = new List<MMDocumentProcessDTO>();
                    // GetMMDetailProcess receives the raw id text and the login. Its rows are
                    // matched to lines through DocumentDetailId alone.
                    MMDocumentProcessDTOs = GetMMDetailProcess(DocumentIds, LoginDTO);
                    // When no document has process rows, the property is not assigned at all and
                    // lines keep whatever value it had. The schedule and cost-centre steps below
                    // work the same way.
                    if (MMDocumentProcessDTOs.Count != 0)
                    {
                        for (int x = 0; x < MMDocumentDetailDTOs.Count; x++)
                        {
                            // When at least one process row exists anywhere in the batch, a line
                            // with no process rows gets an empty list rather than null.
                            MMDocumentDetailDTOs[x].MMDetailProcessArray = MMDocumentProcessDTOs.FindAll(DTO => DTO.DocumentDetailId == MMDocumentDetailDTOs[x].MMDetailId);
                        }

                    }
                    List<MMDocumentScheduleDTO> MMDocumentScheduleDTOs = new List<MMDocumentScheduleDTO>();
                    // Schedule rows come from GetMMDetailSchedule with the same id text. Their
                    // month and week tags are added only after the lines have been grouped under
                    // heads.
                    MMDocumentScheduleDTOs = GetMMDetailSchedule(DocumentIds, LoginDTO);
                    if (MMDocumentScheduleDTOs.Count != 0)
                    {
                        for (int x = 0; x < MMDocumentDetailDTOs.Count; x++)
                        {
                            // Same pattern as for processes: a line without schedules gets an
                            // empty list, but only when some schedule row exists in the batch.
                            MMDocumentDetailDTOs[x].MMScheduleArray = MMDocumentScheduleDTOs.FindAll((MMDocumentScheduleDTO) => MMDocumentScheduleDTO.DocumentDetailId == MMDocumentDetailDTOs[x].MMDetailId);
                        }

                    }
                    List<MMDocumentCostCenterAllocationDTO> MMDocumentCostCenterAllocationDTO = new List<MMDocumentCostCenterAllocationDTO>();
                    // Cost-centre allocations for all requested documents, read in one call and
                    // then split across the lines.
                    MMDocumentCostCenterAllocationDTO = GetMMDetailCostCenterAllocation(DocumentIds, LoginDTO);
                    if (MMDocumentCostCenterAllocationDTO.Count != 0)
                    {
                        for (int x = 0; x < MMDocumentDetailDTOs.Count; x++)
                        {
                            // Cost-centre rows are matched through CostCenterAllocationObjectId
                            // against the line id.
                            MMDocumentDetailDTOs[x].MMCostCenterAllocationArray = MMDocumentCostCenterAllocationDTO.FindAll((CostCenterAllocDTO) => CostCenterAllocDTO.CostCenterAllocationObjectId == MMDocumentDetailDTOs[x].MMDetailId);
                        }

                    }
                    // Checked again because the working list now comes from GetTMMParameterDetail.
                    // If that list is empty, no head's MMDetailArray is assigned here.
                    if (MMDocumentDetailDTOs.Count != 0)
                    {
                        // Groups lines under their head by DocumentId. Every head gets a list,
                        // empty when none of its lines came back. The loops below rely on this
                        // when they read MMDetailArray.Count.
                        for (int x = 0; x < MMDocumentHeadDTO.Count; x++)
                        {
                            // Each line's DocumentId is compared with MMHeadId. With heads 10 and
                            // 11 and lines only in document 10, head 10 gets its lines and head 11
                            // gets an empty list.
                            MMDocumentHeadDTO[x].MMDetailArray = MMDocumentDetailDTOs.FindAll((DetailDTO) => DetailDTO.DocumentId == MMDocumentHeadDTO[x].MMHeadId);
                            if (MMDocumentHeadDTO[x].MMDetailArray.Count != 0)
                            {
                                // The head shows the item-party reference of its first line, which
                                // is the lowest SLNO given the query's ORDER BY.
                                MMDocumentHeadDTO[x].ItemPartyReferenceNumber = MMDocumentHeadDTO[x].MMDetailArray[0].ItemPartyReferenceNumber;
                                // Only the first line's values are copied. Other lines of the same
                                // document may carry different item-party references that the head
                                // does not show.
                                MMDocumentHeadDTO[x].ItemPartyReferenceDate = MMDocumentHeadDTO[x].MMDetailArray[0].ItemPartyReferenceDate;
                            }
                        }
                    }

                    // Tags each schedule date relative to the calendar month of its head's date
                    // and stores a week number. monthFirst is midnight on the 1st. monthLast is
                    // midnight at the start of the month's last day. For a head in a 30-day month,
                    // dates from the 1st to the 30th are CurrentMonth, later ones NextMonth and
                    // earlier ones PreviousMonth.
                    for (int x = 0; x < MMDocumentHeadDTO.Count; x++)
                    {
                        // The time part of MMHeadDate is dropped, so a head stamped late on the
                        // 15th still compares against midnight on the 1st.
                        DateTime monthFirst = new DateTime(MMDocumentHeadDTO[x].MMHeadDate.Year, MMDocumentHeadDTO[x].MMHeadDate.Month, 1);
                        // AddMonths(1) followed by AddDays(-1) works for every month length. A
                        // head in a 31-day month gets the 31st, and one in a 28-day month gets the
                        // 28th.
                        DateTime monthLast = monthFirst.AddMonths(1).AddDays(-1);
                        // Reads MMDetailArray.Count, which relies on the grouping step having
                        // given every head a list.
                        for (int y = 0; y < MMDocumentHeadDTO[x].MMDetailArray.Count; y++)
                        {
                            // MMScheduleArray is only assigned when some schedule rows exist, so
                            // it can be null here.
                            if (MMDocumentHeadDTO[x].MMDetailArray[y].MMScheduleArray != null)
                            {
                                // Each schedule row is tagged on its own, so one line can hold
                                // current-month, next-month and previous-month rows at the same
                                // time.
                                for (int z = 0; z < MMDocumentHeadDTO[x].MMDetailArray[y].MMScheduleArray.Count; z++)
                                {
                                    // The week number comes from FindWeekNumber with the login
                                    // passed along. It is set for every schedule row, whatever
                                    // month tag the row gets.
                                    MMDocumentHeadDTO[x].MMDetailArray[y].MMScheduleArray[z].Week = CommonFunctionFrameDAL.FindWeekNumber(MMDocumentHeadDTO[x].MMDetailArray[y].MMScheduleArray[z].MMScheduleScheduleDate, LoginDTO);
                                    if (MMDocumentHeadDTO[x].MMDetailArray[y].MMScheduleArray[z].MMScheduleScheduleDate >= monthFirst && MMDocumentHeadDTO[x].MMDetailArray[y].MMScheduleArray[z].MMScheduleScheduleDate <= monthLast)
                                    {
                                        // Both ends are inclusive: a date of exactly midnight on
                                        // the 1st, or exactly monthLast, counts as the current
                                        // month.
                                        MMDocumentHeadDTO[x].MMDetailArray[y].MMScheduleArray[z].Month = "CurrentMonth";
                                    }
                                    else if (MMDocumentHeadDTO[x].MMDetailArray[y].MMScheduleArray[z].MMScheduleScheduleDate > monthLast)
                                    {
                                        // Any later month counts here, not only the next calendar
                                        // month.
                                        MMDocumentHeadDTO[x].MMDetailArray[y].MMScheduleArray[z].Month = "NextMonth";
                                    }
                                    else
                                    {
                                        // Reached for every date before monthFirst, whether it
                                        // falls in the month just before or much earlier.
                                        MMDocumentHeadDTO[x].MMDetailArray[y].MMScheduleArray[z].Month = "PreviousMonth";
                                    }
                                }
                            }

                        }
                    }

                    // One lot query per head. Grouping by line gives at most one row per line. MIN
                    // and MAX turn several lots into a range; a line with a single lot has LotId
                    // equal to MaxLotId. A line with no lot rows keeps its lot fields unchanged.
                    for (int x = 0; x < MMDocumentHeadDTO.Count; x++)
                    {
                        // The lot detail rows are tied to the line through objectheaderid and
                        // objectid, and tlot supplies the lot numbers. MIN and MAX on lotid and on
                        // lotnumber are computed separately. Lots with ids 5 and 9 and numbers B
                        // and A therefore give LotId 5, MaxLotId 9, LotNumber A and MaxLotNumber
                        // B.
                        string lotquery = @"select 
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

                        // Each row holds name, SQL type and value. The value is the head's id, set
                        // on each iteration.
                        string[,] param = new string[,] { { "documentid", "int", null } 
                    };
                        // The head id is turned into text because every bound value in these
                        // arrays is a string. The middle column gives the SQL type.
                        param[0, 2] = MMDocumentHeadDTO[x].MMHeadId.ToString();
                        // One database round trip per head, with the head id bound as an int.
                        List<PackDetailReportDTO> PackdetailDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQueryParameter<PackDetailReportDTO>(lotquery, param, LoginDTO, -1, -1, null);
                        // Lines are matched to lot rows by line id only. The query has already
                        // limited the rows to this head's document.
                        for (int y = 0; y < MMDocumentHeadDTO[x].MMDetailArray.Count; y++)
                        {
                            List<PackDetailReportDTO> PackDetailReportDTO = PackdetailDTOs.FindAll(DTO => DTO.DocumentDetailId == MMDocumentHeadDTO[x].MMDetailArray[y].MMDetailId);
                            // The count is 0 or 1 because the query groups by line. A count of 0
                            // leaves the line's fields as they were.
                            if (PackDetailReportDTO.Count == 1)
                            {
                                MMDocumentHeadDTO[x].MMDetailArray[y].PackNumber = PackDetailReportDTO[0].PackNumber;
                                MMDocumentHeadDTO[x].MMDetailArray[y].LotId = PackDetailReportDTO[0].LotId;
                                MMDocumentHeadDTO[x].MMDetailArray[y].LotNumber = PackDetailReportDTO[0].LotNumber;
                                MMDocumentHeadDTO[x].MMDetailArray[y].MaxLotId = PackDetailReportDTO[0].MaxLotId;
                                MMDocumentHeadDTO[x].MMDetailArray[y].MaxLotNumber = PackDetailReportDTO[0].MaxLotNumber;
                            }
                        }

                    }
                    // Clears the buffer before the pack-summary step, which assigns a new
                    // statement for each head.
                    query = "";
                    // From here on, itemid carries detail line ids, not item ids. Starting it at
                    // "-1" keeps the IN list non-empty and lets every id be appended with a
                    // leading comma: a head with lines 501 and 502 gives "-1,501,502".
                    itemid = "-1";
                    // One pack-summary query per head, using only that head's line ids.
                    for (int x = 0; x < MMDocumentHeadDTO.Count; x++)
                    {
                        for (int y = 0; y < MMDocumentHeadDTO[x].MMDetailArray.Count; y++)
                        {
                            itemid = itemid + "," + MMDocumentHeadDTO[x].MMDetailArray[y].MMDetailId;
                        }
                        List<DocPackDetailDTO> DocPackDetailDTOs = new List<DocPackDetailDTO>();
                        // The two variants differ only in dialect. Oracle orders ROW_NUMBER by
                        // pack number id and limits the packing lookup with ROWNUM. SQL Server
                        // orders by a constant and uses TOP(1).
                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                        {
                            // Returns one row per pack-detail row of the head's lines, because
                            // PACKDETAILID is in the GROUP BY. The SUM, MIN and MAX therefore act
                            // within that one row, while packsum carries the net and gross totals
                            // of the whole pack number. SlNo numbers pack numbers densely, and
                            // PackSlNo numbers rows within a pack number. Packing is the first
                            // packing header that lists the pack number. A pack number with no
                            // such header still returns, with null packing columns.
                            query = "Select \r\n            dense_Rank() over(order by packnumber.packnumberid) as SlNo,\r\n            ROW_NUMBER() OVER(ORDER BY (packnumber.packnumberid)) AS SerialNo,\r\n            row_number() OVER(PARTITION BY packnumber.packnumberid ORDER BY (packnumber.packnumberid)) AS PackSlNo,\r\n             packdetail.ObjectId as PackDocumentDetailId,\r\n            packing.PACKINGNUMBER as PackingNumber,\r\n             packnumber.ItemId as ItemId,\r\n             item.ITEMCODE as ItemCode,\r\n             item.ITEMNAME as ItemName,\r\n             packnumber.SKUId as SKUId,\r\n             sku.SKUCODE as SKUCode,\r\n             sku.SKUNAME as SKUName,\r\n             CAST((sum(packdetail.GrossWeight)) AS DOUBLE PRECISION) as PackDetailTotalGrossWeight,\r\n             CAST((sum(packdetail.NetWeight)) AS DOUBLE PRECISION) as PackDetailTotalNetWeight,\r\n             CAST((sum(packdetail.Quantity)) AS DOUBLE PRECISION) as PackDetailQuantity,\r\n             min(packdetail.ExciseSlno) as CEXMinNumber,\r\n             max(packdetail.ExciseSlno) as CEXMaxNumber,\r\n             min(packnumber.PACKNUMBER) as MINPackNumber,\r\n             max(packnumber.PACKNUMBER) as MAXPackNumber,\r\n          \r\n             max(lot.LotNumber) as PackLotNumber,\r\n             count(packnumber.PACKNUMBER) as NumberOfPacks,\r\n             max(packing.PackDimension) as PackDimension,\r\n             CAST((sum(packing.TareWeight)) AS DOUBLE PRECISION) as TareWeight\r\n             ,pack.PACKNAME as PackName \r\n             ,CAST((sum(packing.TOTALNETWEIGHT)) AS DOUBLE PRECISION) as PackingTotalNetWeight \r\n             ,CAST((sum(packing.totalgrossweight)) AS DOUBLE PRECISION) as PackingTotalGrossWeight, \r\n              bin.binnumber as BINNumber,\r\n              detail.ratefc as RateFC,\r\n              packsum.netsum as PackNetWeight,\r\n              packsum.GrossSum as PackGrossWeight,\r\n              solvofen.DUTYTARIFFCODE as SOLVOFENCode,\r\n              solvofen.DUTYTARIFFNAME as SOLVOFENName,\r\n              detail.TRANSACTIONACTUALQUANTITY as TransactionActualQuantity,\r\n              detail.ITEMBASICVALUEFC as ItemBasicValueFC\r\n           from \r\n             TPACKDETAIL packdetail\r\n            left outer join(select\r\n            packnumber.packnumberid,\r\n            sum(packdetail.NetWeight) NetSum,\r\n            sum(packdetail.GrossWeight) GrossSum,\r\n            dense_Rank() over(order by packnumber.packnumberid) as SlNo\r\n            from\r\n            TPACKDETAIL packdetail, tPackNumber packnumber\r\n            where 1=1\r\n            and packdetail.PackNumberId = packnumber.packnumberId\r\n            and packdetail.ObjectId in( :documentdetailid )\r\n             group by  packnumber.packnumberid\r\n             )packsum on(packdetail.PackNumberId = packsum.packnumberId)\r\n          ,tPackNumber packnumber\r\n        \r\n          outer APPLY(SELECT  packing.* FROM tPacking packing, TPACKDETAIL pdtl WHERE    pdtl.OBJECTHEADERTYPEID=-1399999916 and pdtl.PACKNUMBERID= packnumber.PACKNUMBERID and  packing.PACKINGID= pdtl.OBJECTHEADERID and ROWNUM<=1) Packing,\r\n            mItem item, mSKU sku, tLot lot, mPack pack,mbin bin,TMMDETAIL detail,MDUTYTARIFF solvofen\r\n           where \r\n             packdetail.ObjectHeaderTypeId = -1899997952 \r\n             and packdetail.ObjectTypeId = -1899997854 \r\n             and packdetail.ObjectHeaderId = :documentid \r\n             and packdetail.ObjectId in( :documentdetailid )\r\n             and packdetail.PackNumberId = packnumber.packnumberId\r\n          \r\n             and packdetail.ITEMID=item.itemid\r\n             and packnumber.SKUId = sku.skuId\r\n             and packnumber.LotId = lot.lotId\r\n             and packnumber.PackId = pack.packId\r\n             and packnumber.BINID=bin.binid\r\n             and packdetail.ObjectId=detail.documentdetailid\r\n             and item.DUTYTARIFFID=solvofen.DUTYTARIFFID\r\n           Group by \r\n             packdetail.ObjectId,packnumber.ItemId,item.itemCode,item.itemName,packnumber.SKUId,sku.skuCode,sku.skuName,pack.PACKNAME ,packdetail.PACKDETAILID,packnumber.packnumberid,packing.PACKINGNUMBER,bin.binnumber,detail.ratefc,packsum.netsum,packsum.GrossSum,solvofen.DUTYTARIFFCODE,solvofen.DUTYTARIFFNAME,\r\n             detail.TRANSACTIONACTUALQUANTITY,detail.ITEMBASICVALUEFC\r\n            order by packnumber.PackNumberId\r\n";
                        }
                        else
                        {
                            // SlNo ranks pack number ids densely. Rows of pack numbers 40, 40 and
                            // 55 get SlNo 1, 1 and 2, and PackSlNo 1, 2 and 1. Because of ORDER BY
                            // (SELECT 1), the numbering within one pack number follows the
                            // server's row order. The TOP(1) APPLY has no ORDER BY, so when
                            // several packing headers list the pack number, the query does not fix
                            // which one is used.
                            query = "Select \r\n            dense_Rank() over(order by packnumber.packnumberid) as SlNo,\r\n            ROW_NUMBER() OVER(ORDER BY (SELECT 1)) AS SerialNo,\r\n            row_number() OVER(PARTITION BY packnumber.packnumberid ORDER BY (SELECT 1)) AS PackSlNo,\r\n             packdetail.ObjectId as PackDocumentDetailId,\r\n            packing.PACKINGNUMBER as PackingNumber,\r\n             packnumber.ItemId as ItemId,\r\n             item.ITEMCODE as ItemCode,\r\n             item.ITEMNAME as ItemName,\r\n             packnumber.SKUId as SKUId,\r\n             sku.SKUCODE as SKUCode,\r\n             sku.SKUNAME as SKUName,\r\n             CAST((sum(packdetail.GrossWeight)) AS DOUBLE PRECISION) as PackDetailTotalGrossWeight,\r\n             CAST((sum(packdetail.NetWeight)) AS DOUBLE PRECISION) as PackDetailTotalNetWeight,\r\n             CAST((sum(packdetail.Quantity)) AS DOUBLE PRECISION) as PackDetailQuantity,\r\n             min(packdetail.ExciseSlno) as CEXMinNumber,\r\n             max(packdetail.ExciseSlno) as CEXMaxNumber,\r\n             min(packnumber.PACKNUMBER) as MINPackNumber,\r\n             max(packnumber.PACKNUMBER) as MAXPackNumber,\r\n          \r\n             max(lot.LotNumber) as PackLotNumber,\r\n             count(packnumber.PACKNUMBER) as NumberOfPacks,\r\n             max(packing.PackDimension) as PackDimension,\r\n             CAST((sum(packing.TareWeight)) AS DOUBLE PRECISION) as TareWeight\r\n             ,pack.PACKNAME as PackName \r\n             ,CAST((sum(packing.TOTALNETWEIGHT)) AS DOUBLE PRECISION) as PackingTotalNetWeight \r\n             ,CAST((sum(packing.totalgrossweight)) AS DOUBLE PRECISION) as PackingTotalGrossWeight, \r\n              bin.binnumber as BINNumber,\r\n              detail.ratefc as RateFC,\r\n              packsum.netsum as PackNetWeight,\r\n              packsum.GrossSum as PackGrossWeight,\r\n              solvofen.DUTYTARIFFCODE as SOLVOFENCode,\r\n              solvofen.DUTYTARIFFNAME as SOLVOFENName,\r\n              detail.TRANSACTIONACTUALQUANTITY as TransactionActualQuantity,\r\n              detail.ITEMBASICVALUEFC as ItemBasicValueFC\r\n           from \r\n             TPACKDETAIL packdetail\r\n            left outer join(select\r\n            packnumber.packnumberid,\r\n            sum(packdetail.NetWeight) NetSum,\r\n            sum(packdetail.GrossWeight) GrossSum,\r\n            dense_Rank() over(order by packnumber.packnumberid) as SlNo\r\n            from\r\n            TPACKDETAIL packdetail, tPackNumber packnumber\r\n            where 1=1\r\n            and packdetail.PackNumberId = packnumber.packnumberId\r\n            and packdetail.ObjectId in( :documentdetailid )\r\n             group by  packnumber.packnumberid\r\n             )packsum on(packdetail.PackNumberId = packsum.packnumberId)\r\n          ,tPackNumber packnumber\r\n        \r\n          outer APPLY(SELECT top(1) packing.* FROM tPacking packing, TPACKDETAIL pdtl WHERE    pdtl.OBJECTHEADERTYPEID=-1399999916 and pdtl.PACKNUMBERID= packnumber.PACKNUMBERID and  packing.PACKINGID= pdtl.OBJECTHEADERID) Packing,\r\n            mItem item, mSKU sku, tLot lot, mPack pack,mbin bin,TMMDETAIL detail,MDUTYTARIFF solvofen\r\n           where \r\n             packdetail.ObjectHeaderTypeId = -1899997952 \r\n             and packdetail.ObjectTypeId = -1899997854 \r\n             and packdetail.ObjectHeaderId = :documentid \r\n             and packdetail.ObjectId in( :documentdetailid )\r\n             and packdetail.PackNumberId = packnumber.packnumberId\r\n          \r\n             and packdetail.ITEMID=item.itemid\r\n             and packnumber.SKUId = sku.skuId\r\n             and packnumber.LotId = lot.lotId\r\n             and packnumber.PackId = pack.packId\r\n             and packnumber.BINID=bin.binid\r\n             and packdetail.ObjectId=detail.documentdetailid\r\n             and item.DUTYTARIFFID=solvofen.DUTYTARIFFID\r\n           Group by \r\n             packdetail.ObjectId,packnumber.ItemId,item.itemCode,item.itemName,packnumber.SKUId,sku.skuCode,sku.skuName,pack.PACKNAME ,packdetail.PACKDETAILID,packnumber.packnumberid,packing.PACKINGNUMBER,bin.binnumber,detail.ratefc,packsum.netsum,packsum.GrossSum,solvofen.DUTYTARIFFCODE,solvofen.DUTYTARIFFNAME,\r\n             detail.TRANSACTIONACTUALQUANTITY,detail.ITEMBASICVALUEFC\r\n            order by packnumber.PackNumberId\r\n";
                        }

                        // Longer lists are substituted into the SQL text; short ones go as bound
                        // parameters.
                        if (itemid.Length > 11)
                        {
                            // Text path. A list like "-1,5001,5002" has 12 characters and is
                            // written straight into the SQL. The packsum subquery filters by the
                            // same line list, so its net and gross totals cover only the
                            // pack-detail rows of these lines.
                            string[] paramname = new string[] { "documentid", "documentdetailid" };
                            // Both values are written into the text. The head id fills
                            // :documentid, and the line list fills the :documentdetailid
                            // placeholders in packsum and in the outer WHERE.
                            object[] objparam = new object[] { MMDocumentHeadDTO[x].MMHeadId, itemid };
                            query = CommonFunctionFrameDAL.ChangedByNamedParam(query, paramname, objparam);
                            DocPackDetailDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<DocPackDetailDTO>(query, LoginDTO, -1, -1, null);
                        }
                        else
                        {
                            // Short path. A list like "-1,501" has 6 characters and is bound as a
                            // single nvarchar value, while the head id is bound as an int.
                            string[,] param = new string[,]{{"documentid", "int", null},
                         {"documentdetailid", "nvarchar(2000)", itemid.ToString()}};

                            param[0, 2] = MMDocumentHeadDTO[x].MMHeadId.ToString();
                            // On this path both :documentdetailid placeholders receive the same
                            // bound text value.
                            DocPackDetailDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQueryParameter<DocPackDetailDTO>(query, param, LoginDTO, -1, -1, null);
                        }

                        for (int y = 0; y < MMDocumentHeadDTO[x].MMDetailArray.Count; y++)
                        {
                            // All pack rows of the line are kept in NewDocPackDetailDTOs. The
                            // summary fields copied below come from the first row only, which is
                            // the lowest pack number id given the query's ORDER BY.
                            List<DocPackDetailDTO> DocPackDetailDTO = DocPackDetailDTOs.FindAll(DTO => DTO.PackDocumentDetailId == MMDocumentHeadDTO[x].MMDetailArray[y].MMDetailId);
                            // FindAll always returns a list, so every line of the head gets one
                            // from this step, empty when the line has no pack rows.
                            MMDocumentHeadDTO[x].MMDetailArray[y].NewDocPackDetailDTOs = DocPackDetailDTO;
                            // A line without pack rows keeps its earlier summary values.
                            if (DocPackDetailDTO.Count != 0)
                            {
                                // These weights are the first row's own sums, not the pack-number
                                // totals that the query returns separately as PackGrossWeight and
                                // PackNetWeight.
                                MMDocumentHeadDTO[x].MMDetailArray[y].PackDetailTotalGrossWeight = DocPackDetailDTO[0].PackDetailTotalGrossWeight;
                                MMDocumentHeadDTO[x].MMDetailArray[y].PackDetailTotalNetWeight = DocPackDetailDTO[0].PackDetailTotalNetWeight;
                                MMDocumentHeadDTO[x].MMDetailArray[y].CEXMinNumber = DocPackDetailDTO[0].CEXMinNumber;
                                MMDocumentHeadDTO[x].MMDetailArray[y].CEXMaxNumber = DocPackDetailDTO[0].CEXMaxNumber;
                                MMDocumentHeadDTO[x].MMDetailArray[y].MINPackNumber = DocPackDetailDTO[0].MINPackNumber;
                                MMDocumentHeadDTO[x].MMDetailArray[y].MAXPackNumber = DocPackDetailDTO[0].MAXPackNumber;
                                MMDocumentHeadDTO[x].MMDetailArray[y].NumberOfPacks = DocPackDetailDTO[0].NumberOfPacks;
                                MMDocumentHeadDTO[x].MMDetailArray[y].PackLotNumber = DocPackDetailDTO[0].PackLotNumber;
                                MMDocumentHeadDTO[x].MMDetailArray[y].MMDetailTransactionQuantity = DocPackDetailDTO[0].TransactionQuantity;
                                MMDocumentHeadDTO[x].MMDetailArray[y].MAXPackDimension = DocPackDetailDTO[0].PackDimension;
                                MMDocumentHeadDTO[x].MMDetailArray[y].PackDimension = DocPackDetailDTO[0].PackDimension;
                                MMDocumentHeadDTO[x].MMDetailArray[y].TotalTareWeight = DocPackDetailDTO[0].TareWeight;
                                MMDocumentHeadDTO[x].MMDetailArray[y].PackName = DocPackDetailDTO[0].PackName;
                                MMDocumentHeadDTO[x].MMDetailArray[y].PackingTotalNetWeight = DocPackDetailDTO[0].PackingTotalNetWeight;
                                MMDocumentHeadDTO[x].MMDetailArray[y].PackingTotalGrossWeight = DocPackDetailDTO[0].PackingTotalGrossWeight;
                            }

                        }
                        // Reset so the next head's list holds only its own lines.
                        itemid = "-1";
                    }
                    // Resets the buffer and the id list before the second pack query, which again
                    // runs once per head with only that head's line ids.
                    query = "";
                    itemid = "-1";
                    for (int x = 0; x < MMDocumentHeadDTO.Count; x++)
                    {
                        for (int y = 0; y < MMDocumentHeadDTO[x].MMDetailArray.Count; y++)
                        {
                            itemid = itemid + "," + MMDocumentHeadDTO[x].MMDetailArray[y].MMDetailId;
                        }
                        List<DocPackDetailDTO> DocPackDetailDTOs = new List<DocPackDetailDTO>();
                        // Per-pack-number listing for the head's lines, with lot, quantities, pack
                        // dimension and two steps of previous documents. Unlike the query above,
                        // TPACKING is an inner join on pack number, so pack numbers without a
                        // packing header are left out. Whatever replaces :packremarks must leave
                        // the FROM list ending in a comma, because TPackNumber follows it.
                        query = @"Select  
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
                        // SQL Server adds the remarks function through an OUTER APPLY. Oracle gets
                        // just the comma that joins the FROM items.
                        if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                        {
                            // The APPLY calls FNPACKDETAILREMARKS for each pack-detail row and
                            // keeps the returned rows with the same packdetailid. It refers to
                            // packdetail, so it has to stay after TPackDetail in the FROM list.
                            query = query.Replace(":packremarks", @"outer apply (select *from FNPACKDETAILREMARKS(packdetail.packdetailid) r where packdetail.packdetailid = r.packdetailid)r ,
");
                            query = query.Replace(":remarksfieldreplace", @"max(REPLACE(REPLACE(packdetail.REMARKS, ',', '    '), ',', '   ') )   as PackDetailRemarks,
 max(isnull(r.newremarks,'')) NewRemarks,
");
                        }
                        else
                        {
                            // Oracle gets only the joining comma, so the alias r does not exist in
                            // its statement.
                            query = query.Replace(":packremarks", @",
");
                            query = query.Replace(":remarksfieldreplace", @"'' as PackDetailRemarks, '' as NewRemarks, 
");
                        }
                        // Both branches write the head id and the line list into the text,
                        // whatever the list length.
                        if (itemid.Length > 11)
                        {
                            string[] paramname = new string[] { "documentid", "documentdetailid" };
                            object[] objparam = new object[] { MMDocumentHeadDTO[x].MMHeadId, itemid };
                            query = CommonFunctionFrameDAL.ChangedByNamedParam(query, paramname, objparam);
                            // Rows are ordered by line id, item code and pack number.
                            // PackDetailSlNo numbers them in line-id order across the whole head,
                            // not per line.
                            DocPackDetailDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<DocPackDetailDTO>(query, LoginDTO, -1, -1, null);
                        }
                        else
                        {
                            string[] paramname = new string[] { "documentid", "documentdetailid" };
                            object[] objparam = new object[] { MMDocumentHeadDTO[x].MMHeadId, itemid };
                            query = CommonFunctionFrameDAL.ChangedByNamedParam(query, paramname, objparam);
                            DocPackDetailDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<DocPackDetailDTO>(query, LoginDTO, -1, -1, null);
                        }
                        // The head keeps every pack row of the document; each line gets only the
                        // rows whose PackDocumentDetailId is its own id.
                        MMDocumentHeadDTO[x].HeadDocPackDetailDTO = DocPackDetailDTOs;
                        for (int y = 0; y < MMDocumentHeadDTO[x].MMDetailArray.Count; y++)
                        {
                            // As in the first pack step, every line receives a list, empty when
                            // none of the head's pack rows belong to it.
                            List<DocPackDetailDTO> DocPackDetailDTO = DocPackDetailDTOs.FindAll(DTO => DTO.PackDocumentDetailId == MMDocumentHeadDTO[x].MMDetailArray[y].MMDetailId);
                            MMDocumentHeadDTO[x].MMDetailArray[y].DocPackDetailDTOs = DocPackDetailDTO;
                        }
                        itemid = "-1";
                    }

                    // MaxPackQuantity is the largest non-zero pack quantity among the head's
                    // lines. It is 0 when they are all zero or the head has no lines, and it is
                    // written for every head. GroupBy and First only remove repeated values: lines
                    // with 0, 12, 12 and 24 leave 0, 12 and 24, and the result is 24.
                    for (int y = 0; y < MMDocumentHeadDTO.Count; y++)
                    {
                        // Reset for each head so one head's maximum never carries over into the
                        // next.
                        maxpackQuantity = 0;
                        List<MMDocumentDetailDTO> MMDocumentDetailMaxDTOs = MMDocumentHeadDTO[y].MMDetailArray.GroupBy(p => p.MMDetailPackQuantity).Select(g => g.First()).ToList();
                        // A head whose lines all share the value 12 gets 12 from this branch
                        // without entering the loop.
                        if (MMDocumentDetailMaxDTOs.Count == 1)
                        {
                            if (MMDocumentDetailMaxDTOs[0].MMDetailPackQuantity != 0)
                            {
                                maxpackQuantity = MMDocumentDetailMaxDTOs[0].MMDetailPackQuantity;
                            }
                        }
                        else if (MMDocumentDetailMaxDTOs.Count > 1)
                        {
                            // Trace for 0, 12 and 24: 0 is skipped, 12 beats the starting 0, and
                            // then 24 beats 12.
                            for (int x = 0; x < MMDocumentDetailMaxDTOs.Count; x++)
                            {
                                if (MMDocumentDetailMaxDTOs[x].MMDetailPackQuantity != 0)
                                {
                                    if (MMDocumentDetailMaxDTOs[x].MMDetailPackQuantity > maxpackQuantity)
                                    {
                                        maxpackQuantity = MMDocumentDetailMaxDTOs[x].MMDetailPackQuantity;
                                    }
                                }
                            }

                        }
                        MMDocumentHeadDTO[y].MaxPackQuantity = maxpackQuantity;
                    }

                    // For each head, reads the voucher linked to it: instruments, account-wise
                    // debit and credit totals, and bill allocations. All three use the head's
                    // VoucherId as a bound int.
                    for (int x = 0; x < MMDocumentHeadDTO.Count; x++)
                    {
                        // Fresh per head. The instrument, link and allocation statements do not
                        // depend on one another; only the matching at the end uses both of the
                        // last two results.
                        String Query = "";
                        string InstrumentCollectionMainQuery = "";
                        string BillAllocationCollectionMainQuery = "";

                        // Instruments are found through any detail line of the voucher. The
                        // subaccount, bank account and account must all exist in MACCOUNT for a
                        // row to appear.
                        InstrumentCollectionMainQuery = "Select \r\n              a.INSTRUMENTNUMBER as InstrumentNumber,\r\n              a.INSTRUMENTDATE as InstrumentDate,\r\n              b.INSTRUMENTNAME as InstrumentName,\r\n              b.INSTRUMENTTYPE as InstrumentType,\r\n              a.SUBACCOUNTID as SubAccountId,\r\n              subaccount.ACCOUNTCODE as SubAccountCode,\r\n              subaccount.ACCOUNTNAME as SubAccountName,\r\n              a.BANKACCOUNTID as BankAccountId,\r\n              bankaccount.ACCOUNTCODE as BankAccountCode,\r\n              bankaccount.ACCOUNTNAME as BankAccountName,\r\n              a.ACCOUNTID as AccountId,\r\n              account.ACCOUNTCODE as AccountCode,\r\n              account.ACCOUNTNAME as AccountName,\r\n              a.DRAWNONBANK as DrawOnBank,\r\n              CAST(a.INSTRUMENTAMOUNT AS DOUBLE PRECISION) as InstrumentAmount\r\n            from \r\n              TINSTRUMENT a,MINSTRUMENT b,MACCOUNT subaccount,MACCOUNT bankaccount,MACCOUNT account\r\n            where 1=1 \r\n              and a.INSTRUMENTID = b.INSTRUMENTID\r\n              and a.VOUCHERDETAILID in (select VOUCHERDETAILID from TVOUCHERDETAIL where VOUCHERID =:voucherid )\r\n              and a.SUBACCOUNTID = subaccount.ACCOUNTID\r\n              and a.BANKACCOUNTID = bankaccount.ACCOUNTID\r\n              and a.ACCOUNTID = account.ACCOUNTID \r\n";

                        // Each of the three voucher statements builds its own one-row parameter
                        // array, filled with the head's VoucherId as text.
                        string[,] param = new string[,] { { "voucherid", "int", null } 
                    };
                        param[0, 2] = MMDocumentHeadDTO[x].VoucherId.ToString();
                        List<MMDocumentVoucherInstrumentDTO> MMDocumentVoucherInstrumentDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQueryParameter<MMDocumentVoucherInstrumentDTO>(InstrumentCollectionMainQuery, param, LoginDTO, -1, -1, null);
                        // An empty result leaves MMDocumentVoucherInstrumentDTO as it was.
                        if (MMDocumentVoucherInstrumentDTOs.Count != 0)
                        {
                            // The found list replaces any instruments the head already held.
                            MMDocumentHeadDTO[x].MMDocumentVoucherInstrumentDTO = MMDocumentVoucherInstrumentDTOs;
                        }


                        // One row per voucher detail line, in foreign-currency amounts: DETAILTYPE
                        // 0 goes to DR and 1 goes to CR. A detail of 1000 with DETAILTYPE 0 shows
                        // DR 1000 and CR 0.
                        Query = "Select \r\n              b.VoucherDetailId as VoucherDetailId,\r\n              a.VoucherId as  VoucherId,\r\n              b.VoucherAccountId as VoucherAccountId,\r\n              c.AccountCode as AccountCode,\r\n              c.AccountName as AccountName,\r\n              sum(case when b.DETAILTYPE=0 then b.VOUCHERAMOUNTFC else 0 end) as DR,\r\n              Sum(case when b.DETAILTYPE=1 then b.VOUCHERAMOUNTFC else 0 end) as CR\r\n            from \r\n              TVOUCHER a,TVOUCHERDETAIL b,MACCOUNT  c\r\n            where \r\n              a.VoucherId =:voucherid\r\n              and a.VoucherId = b.VoucherId\r\n              and b.VoucherAccountId = c.AccountId\r\n              group by b.VoucherDetailId,a.VoucherId,b.VoucherAccountId,c.AccountCode,c.AccountName \r\n";

                        string[,] parammain = new string[,] { { "voucherid", "int", null } 
                    };
                        parammain[0, 2] = MMDocumentHeadDTO[x].VoucherId.ToString();
                        // Grouping by VoucherDetailId gives one row per detail line, so DR and CR
                        // each hold that one line's amount. A voucher with three detail lines
                        // yields three rows, even when two of them post to the same account.
                        List<MMHeadLinkVoucherDTO> MMHeadLinkVoucherDTO = GenericLazyLoadingFrameDAL.ExceuteSelectQueryParameter<MMHeadLinkVoucherDTO>(Query, parammain, LoginDTO, -1, -1, null);
                        // For each voucher detail, if it has any allocation of type 2, only its
                        // type 2 rows are returned; otherwise only its type 0 rows. A detail with
                        // rows of types 0 and 2 yields the type 2 rows; one with types 0 and 1
                        // yields the type 0 row.
                        BillAllocationCollectionMainQuery = @"Select 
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

                        string[,] param1 = new string[,] { { "voucherid", "int", null } 
                    };
                        param1[0, 2] = MMDocumentHeadDTO[x].VoucherId.ToString();
                        List<MMHeadVoucherBillAllocationDTO> MMHeadVoucherBillAllocationDTO = GenericLazyLoadingFrameDAL.ExceuteSelectQueryParameter<MMHeadVoucherBillAllocationDTO>(BillAllocationCollectionMainQuery, param1, LoginDTO, -1, -1, null);
                        // The link list is attached only when the voucher has detail lines. A link
                        // row gets BillAllocation only when some allocation matches its
                        // VoucherDetailId; otherwise both stay as they were.
                        if (MMHeadLinkVoucherDTO.Count != 0)
                        {
                            // Every link row is checked against every allocation row. With link
                            // rows 11 and 12 and allocations only on 11, row 11 gets those
                            // allocations and row 12 is left unset.
                            for (int y = 0; y < MMHeadLinkVoucherDTO.Count; y++)
                            {
                                MMDocumentHeadDTO[x].MMHeadLinkVoucherDTO = MMHeadLinkVoucherDTO;
                                if (MMHeadVoucherBillAllocationDTO.Count != 0)
                                {
                                    // A fresh list for each link row, so no two rows share an
                                    // allocation list.
                                    List<MMHeadVoucherBillAllocationDTO> MMVoucherBillAllocationDTO = new List<MMHeadVoucherBillAllocationDTO>();

                                    for (int j = 0; j < MMHeadVoucherBillAllocationDTO.Count; j++)
                                    {
                                        // Allocation rows are kept in the order the query returned
                                        // them.
                                        if (MMDocumentHeadDTO[x].MMHeadLinkVoucherDTO[y].VoucherDetailId == MMHeadVoucherBillAllocationDTO[j].VoucherDetailId)
                                        {
                                            MMVoucherBillAllocationDTO.Add(MMHeadVoucherBillAllocationDTO[j]);
                                        }
                                    }
                                    if (MMVoucherBillAllocationDTO.Count != 0)
                                    {
                                        MMDocumentHeadDTO[x].MMHeadLinkVoucherDTO[y].BillAllocation = MMVoucherBillAllocationDTO;
                                    }
                                }
                            }
                        }
                    }


                    // Consumption per head. The item and SKU lists are rebuilt for each head from
                    // "-1", the same way as the detail-id list above.
                    string itemid1 = "", skuid1 = "", documentid1 = "-1", storeid1 = "-1";
                    // The replacevar values are SQL fragments. They are chosen by database type
                    // inside the loop and written into the text, not bound.
                    string replacevar1 = "", replacevar2 = "", replacevar3 = "";
                    for (int x = 0; x < MMDocumentHeadDTO.Count; x++)
                    {
                        // Item and SKU lists start again for each head. Repeats stay in the list:
                        // two lines of item 7 give "-1,7,7", and the IN list matches it once.
                        itemid1 = "-1";
                        skuid1 = "-1";
                        for (int y = 0; y < MMDocumentHeadDTO[x].MMDetailArray.Count; y++)
                        {
                            itemid1 = itemid1 + "," + MMDocumentHeadDTO[x].MMDetailArray[y].ItemId;
                            skuid1 = skuid1 + "," + MMDocumentHeadDTO[x].MMDetailArray[y].SKUId;
                            // documentid1 and storeid1 are initialised once, before the head loop,
                            // so these two lists keep growing across heads. With stores 3 and 4 on
                            // two heads, the second head's store list is "-1,3,4".
                            documentid1 = documentid1 + "," + MMDocumentHeadDTO[x].MMDetailArray[y].DocumentId;
                            storeid1 = storeid1 + "," + MMDocumentHeadDTO[x].MMDetailArray[y].StoreId;

                        }
                        // SQL Server limits the temporary table to the previous calendar month:
                        // from midnight on its 1st up to its last day at the current time of day.
                        // Run on the 10th at 14:00, the window ends on the previous month's last
                        // day at 14:00.
                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                        {
                            replacevar1 = "datediff(m,min(a.stockledgerdate),max(a.stockledgerdate)) formonths";
                            // DATEDIFF(m,0,GETDATE())-1 counts the months from the zero date up to
                            // the previous month. DATEADD then turns that count back into midnight
                            // on the previous month's 1st.
                            replacevar2 = @"   and STOCKLEDGERDATE>=DATEADD(mm, DATEDIFF(m,0,GETDATE())-1,0)
";
                            // Subtracting the day number works for any month length. On the 1st it
                            // steps back one day, and on the 31st it steps back thirty-one days.
                            replacevar3 = @"   and STOCKLEDGERDATE<=dateadd(d,-(day(getdate())),getdate()) 
";
                        }
                        else if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                        {
                            // Oracle instead keeps ledger rows from six months before the latest
                            // document date in the id list, with no upper bound.
                            replacevar1 = "datediff('m',min(a.stockledgerdate),max(a.stockledgerdate)) formonths";
                            // The inner select finds the latest date among the requested
                            // documents, skipping id -1. The :documentid inside this fragment is
                            // filled by the substitution passes of the Oracle statement.
                            replacevar2 = @"and a.STOCKLEDGERDATE>=dateadd('m',-6, (SELECT Max(documentdate) from TMMHEAD where DOCUMENTID in (:documentid) and DOCUMENTID<>-1 ))";
                            // Identical to replacevar2, so the second copy adds no further
                            // restriction.
                            replacevar3 = @"and a.STOCKLEDGERDATE>=dateadd('m',-6, (SELECT Max(documentdate) from TMMHEAD where DOCUMENTID in (:documentid) and DOCUMENTID<>-1 ))";
                        }
                        List<ConsumptionDTO> ConsumptionDTOs = new List<ConsumptionDTO>();
                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                        {
                            // SELECT INTO fails when the table already exists, and a # table lasts
                            // for the life of its session. A copy left by an earlier call on the
                            // same session is therefore dropped first.
                            query = @"IF OBJECT_ID('tempdb.dbo.#tempcons', 'U') IS NOT NULL   DROP TABLE #tempcons";
                            // Runs as a separate statement so the drop is finished before SELECT
                            // INTO creates the table again.
                            GenericLazyLoadingFrameDAL.ExceuteQuery(query, LoginDTO, null);

                            // Per item and SKU, over issue-class transactions in the window, con
                            // is quantity out minus quantity returned: 120 issued and 20 returned
                            // give con 100. Rows are limited to the working OU and to the items,
                            // SKUs and stores of the head's lines.
                            query = @"SELECT Sum(CASE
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
                            string[] paramname1 = new string[] { "itemid", "skuid", "documentid", "replacevar1", "replacevar2", "replacevar3", "storeid" ,"ouid"};
                            // The id lists go in as strings and WorkOUId as an int. The SQL Server
                            // statements contain no :documentid; that name matters only for the
                            // Oracle date fragment.
                            object[] objparam1 = new object[] { itemid1, skuid1, documentid1, replacevar1, replacevar2, replacevar3, storeid1, WorkOUId };
                            // The item, SKU and store lists are written straight into the IN
                            // lists, and the date fragments replace :replacevar2 and :replacevar3.
                            query = CommonFunctionFrameDAL.ChangedByNamedParam(query, paramname1, objparam1);
                            // Creates #tempcons. The follow-up select must run in the same session
                            // to see it.
                            GenericLazyLoadingFrameDAL.ExceuteQuery(query, LoginDTO, null);

                            // Whole-ledger figures per item and SKU for the working OU and the
                            // lines' stores, with no date or transaction-class filter.
                            // TotalConsumption is out minus in and CurrentStock is in minus out,
                            // so each is the other negated: in 300 and out 180 give -120 and 120.
                            // AvgConsumption is last month's con from #tempcons, or 0 when the
                            // item has none. DayAvgConsumption divides TotalConsumption by 90 to
                            // four places, so 450 gives 5.
                            query = @"SELECT a.itemid                AS ItemId,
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
                            // This text has no SKU filter in its outer WHERE, so it returns every
                            // SKU of the listed items in those stores. Each line still picks its
                            // own SKU when matching below.
                            query = CommonFunctionFrameDAL.ChangedByNamedParam(query, paramname1, objparam1);
                            // Same-session call, because #tempcons exists only in the session that
                            // created it.
                            ConsumptionDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<ConsumptionDTO>(query, LoginDTO, -1, -1, null);
                        }
                        else
                        {
                            // Oracle has no temporary-table step. The issue-class figures are
                            // computed inline as subquery c with the same formulas, and the daily
                            // average divides by 30, so 450 gives 15.
                            query = @"Select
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

                            string[] paramname2 = new string[] { "itemid", "skuid", "documentid", "replacevar1", "replacevar2", "replacevar3", "storeid", "ouid" };
                            // WorkOUId goes in as an int; every other value is text.
                            object[] objparam2 = new object[] { itemid1, skuid1, documentid1, replacevar1, replacevar2, replacevar3, storeid1, WorkOUId };
                            // replacevar2 and replacevar3 put a :documentid into the text only at
                            // the moment they are substituted. A further pass fills that
                            // :documentid.
                            query = CommonFunctionFrameDAL.ChangedByNamedParam(query, paramname2, objparam2);
                            query = CommonFunctionFrameDAL.ChangedByNamedParam(query, paramname2, objparam2);
                            query = CommonFunctionFrameDAL.ChangedByNamedParam(query, paramname2, objparam2);
                            // Runs on an ordinary session, because the Oracle path keeps no
                            // temporary state between statements.
                            ConsumptionDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ConsumptionDTO>(query, LoginDTO, -1, -1, null);
                        }
                        // Lines are matched by both item and SKU, so two lines of the same item
                        // with different SKUs receive different figures.
                        for (int y = 0; y < MMDocumentHeadDTO[x].MMDetailArray.Count; y++)
                        {
                            // Matched on item and SKU together. The first match supplies the
                            // figures; lines without a match keep theirs.
                            List<ConsumptionDTO> ConsumptionDTOArray = ConsumptionDTOs.FindAll((DTO) => DTO.ItemId == MMDocumentHeadDTO[x].MMDetailArray[y].ItemId && DTO.SkuId == MMDocumentHeadDTO[x].MMDetailArray[y].SKUId);
                            if (ConsumptionDTOArray.Count != 0)
                            {

                                // Grouping by item and SKU gives at most one matching row, so
                                // taking the first row loses nothing.
                                MMDocumentHeadDTO[x].MMDetailArray[y].TotalConsumption = ConsumptionDTOArray[0].TotalConsumption;
                                MMDocumentHeadDTO[x].MMDetailArray[y].AvgConsumption = ConsumptionDTOArray[0].AvgConsumption;
                                MMDocumentHeadDTO[x].MMDetailArray[y].DayAvgConsumption = ConsumptionDTOArray[0].DayAvgConsumption;
                                MMDocumentHeadDTO[x].MMDetailArray[y].CurrentStock = ConsumptionDTOArray[0].CurrentStock;

                            }
                        }
                    }

                    // One bank query per head, even when several heads share the same party.
                    for (int x = 0; x < MMDocumentHeadDTO.Count; x++)
                    {
                        String Query = "";

                        // Reads MACCOUNT with the head's PartyId as ACCOUNTID, joined to the bank
                        // branch and to MPARTY for the bank name. BankBranchId is always -1 here.
                        // BankDetailsDTO is set only when a row is found.
                        Query = "Select\r\n               d.BANKID as BankId,\r\n               B.PARTYNAME as BankName,\r\n               -1 as BankBranchId,\r\n               d.BANKBRANCHNAME as BankBranchName,\r\n               A.BANKACCOUNTNUMBER as BankAccountNumber,\r\n               A.BANKACCOUNTTYPE as BankAccountType,\r\n               d.IFSC as IFSCCode\r\n             From \r\n               MACCOUNT A, MPARTY B,  MBANKBRANCH d\r\n             where 1=1\r\n               AND D.BANKID = B.PARTYID\r\n               and A.ACCOUNTBANKBRANCHID=d.BANKBRANCHID\r\n               AND A.ACCOUNTID =:accountid\r\n";
                        // Bound as an int. PartyId is first converted to text, like every value in
                        // these arrays.
                        string[,] param = new string[,] { { "accountid", "int", null } 
                    };
                        param[0, 2] = MMDocumentHeadDTO[x].PartyId.ToString();
                        List<BankDetailsDTO> BankDetailsDTO = GenericLazyLoadingFrameDAL.ExceuteSelectQueryParameter<BankDetailsDTO>(Query, param, LoginDTO, -1, -1, null);
                        if (BankDetailsDTO.Count != 0)
                        {
                            MMDocumentHeadDTO[x].BankDetailsDTO = BankDetailsDTO;
                        }
                    }
                    // Term sets are collected across all heads and queried once, unlike the
                    // per-head steps around this one.
                    query = "";
                    String strTermsetnotincluded = "";
                    bool notincluded = false;
                    List<MMDocumentTermsSetDetailDTO> MMDocumentTermsSetDetailDTOs = new List<MMDocumentTermsSetDetailDTO>();
                    // With no heads, nothing is queried and no term list is assigned.
                    if (MMDocumentHeadDTO.Count != 0)
                    {
                        // Builds a comma list of every head's TermsSetId, duplicates included.
                        // notincluded turns true as soon as there is a second head, which sends
                        // the list through text substitution; a single head binds its one id as a
                        // parameter.
                        for (int x = 0; x < MMDocumentHeadDTO.Count; x++)
                        {
                            if (x == 0)
                            {
                                // Heads with sets 4, 4 and 7 give "4,4,7". The repeated 4 does not
                                // repeat rows, because IN matches each row at most once.
                                strTermsetnotincluded = System.Convert.ToString(MMDocumentHeadDTO[0].TermsSetId);
                            }
                            else
                            {
                                strTermsetnotincluded = strTermsetnotincluded + "," + MMDocumentHeadDTO[x].TermsSetId;
                                notincluded = true;
                            }
                        }

                        // Joins MTERMSSETDETAIL to MTERMS, so a set entry whose terms row is
                        // missing is left out.
                        query = @"SELECT 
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
                        // The choice depends only on how many heads there are, not on the length
                        // of the list, unlike the id-length checks elsewhere in this method.
                        if (notincluded)
                        {
                            string[] paramname = new string[] { "termssetid" };
                            object[] objparam = new object[] { strTermsetnotincluded };

                            // Two or more heads: the list is written into the text, giving for
                            // example IN (4,4,7).
                            query = CommonFunctionFrameDAL.ChangedByNamedParam(query, paramname, objparam);
                            MMDocumentTermsSetDetailDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<MMDocumentTermsSetDetailDTO>(query, LoginDTO, -1, -1, null);
                        }
                        else
                        {
                            // One head: its single set id is bound as nvarchar(2000) text, and IN
                            // compares against that one value.
                            string[,] paramname = new string[,] { { "termssetid", "nvarchar(2000)", strTermsetnotincluded.ToString() } };
                            MMDocumentTermsSetDetailDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQueryParameter<MMDocumentTermsSetDetailDTO>(query, paramname, LoginDTO, -1, -1, null);
                        }
                        // Each head gets its own set's rows in SLNO order. When no set has rows,
                        // every head gets an empty list, never null.
                        if (MMDocumentTermsSetDetailDTOs.Count != 0)
                        {
                            for (int x = 0; x < MMDocumentHeadDTO.Count; x++)
                            {
                                // Two heads on the same set get separate lists that hold the same
                                // row objects.
                                MMDocumentHeadDTO[x].TermsSetDetailArray = MMDocumentTermsSetDetailDTOs.FindAll((DTO) => DTO.TermsSetDetailTermsSetId == MMDocumentHeadDTO[x].TermsSetId);
                            }
                        }
                        else
                        {
                            for (int x = 0; x < MMDocumentHeadDTO.Count; x++)
                            {
                                MMDocumentHeadDTO[x].TermsSetDetailArray = new List<MMDocumentTermsSetDetailDTO>();
                            }
                        }
                    }
                    // One charges query per head, grouped by line, so each head's rows can be
                    // matched to its lines without checking the document id.
                    for (int x = 0; x < MMDocumentHeadDTO.Count; x++)
                    {
                        query = "";
                        List<GSTDetailsDTO> GSTDetailsDTOs = new List<GSTDetailsDTO>();
                        // Charges per line from TMMCHARGESPIVOT. Most amounts are summed and most
                        // entered inputs take MAX, so an input repeated on several rows of the
                        // same line is not added up. Rows with CGSTVALUE 90 and 10 and CGSTINPUT 9
                        // on both give 100 and 9.
                        query = @"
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

                        // The text path runs only when the id prints in more than 11 characters;
                        // otherwise the id is bound.
                        if (MMDocumentHeadDTO[x].MMHeadId.ToString().Length > 11)
                        {
                            string[] paramname = new string[] { "documentid" };
                            object[] objparam = new object[] { MMDocumentHeadDTO[x].MMHeadId };
                            query = CommonFunctionFrameDAL.ChangedByNamedParam(query, paramname, objparam);
                            GSTDetailsDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTDetailsDTO>(query, LoginDTO, -1, -1, null);
                        }
                        else
                        {
                            // Each row holds name, SQL type and value. The head id is bound as
                            // text for the IN list.
                            string[,] param = new string[,] { { "documentid", "nvarchar(2000)", null } 
                    };
                            param[0, 2] = MMDocumentHeadDTO[x].MMHeadId.ToString();
                            // Bound as nvarchar(2000) text into IN (:documentid), one id per head.
                            GSTDetailsDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQueryParameter<GSTDetailsDTO>(query, param, LoginDTO, -1, -1, null);
                        }
                        if (GSTDetailsDTOs.Count != 0)
                        {
                            for (int y = 0; y < MMDocumentHeadDTO[x].MMDetailArray.Count; y++)
                            {

                                // Charge rows are matched by DocumentDetailId. The query has
                                // already limited them to this head's document.
                                List<GSTDetailsDTO> GSTDetailsDTO = GSTDetailsDTOs.FindAll(DTO => DTO.DocumentDetailId == MMDocumentHeadDTO[x].MMDetailArray[y].MMDetailId);
                                // Grouping by line gives at most one row per line. A line without
                                // charge rows keeps its values.
                                if (GSTDetailsDTO.Count == 1)
                                {
                                    // Copies the aggregated discount, assessable value and GST
                                    // figures onto the line, one field at a time.
                                    MMDocumentHeadDTO[x].MMDetailArray[y].DiscountPercentageInputValue = GSTDetailsDTO[0].DiscountPercentageInputValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].DiscountPercentageCalculatedValue = GSTDetailsDTO[0].DiscountPercentageCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].DiscountAmountInputValue = GSTDetailsDTO[0].DiscountAmountInputValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].DiscountAmountCalculatedValue = GSTDetailsDTO[0].DiscountAmountCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].AssesableValue = GSTDetailsDTO[0].AssesableValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].CGSTCalculatedValue = GSTDetailsDTO[0].CGSTCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].CGSTInputValue = GSTDetailsDTO[0].CGSTInputValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].SGSTCalculatedValue = GSTDetailsDTO[0].SGSTCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].SGSTInputValue = GSTDetailsDTO[0].SGSTInputValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].IGSTCalculatedValue = GSTDetailsDTO[0].IGSTCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].IGSTInputValue = GSTDetailsDTO[0].IGSTInputValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].CESSGSTCalculatedValue = GSTDetailsDTO[0].CESSGSTCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].CESSGSTTinputValue = GSTDetailsDTO[0].CESSGSTTinputValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].CGSTINCalculatedValue = GSTDetailsDTO[0].CGSTINCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].CGSTINInputValue = GSTDetailsDTO[0].CGSTINInputValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].SGSTINCalculatedValue = GSTDetailsDTO[0].SGSTINCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].SGSTINInputValue = GSTDetailsDTO[0].SGSTINInputValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].IGSTINCalculatedValue = GSTDetailsDTO[0].IGSTINCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].IGSTINInputValue = GSTDetailsDTO[0].IGSTINInputValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].CESSGSTINCalculatedValue = GSTDetailsDTO[0].CESSGSTINCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].CESSGSTINInputValue = GSTDetailsDTO[0].CESSGSTINInputValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].CGSTITCCalculatedValue = GSTDetailsDTO[0].CGSTITCCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].CGSTITCInputValue = GSTDetailsDTO[0].CGSTInputValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].SGSTITCCalculatedValue = GSTDetailsDTO[0].SGSTITCCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].SGSTITCInputValue = GSTDetailsDTO[0].SGSTITCInputValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].IGSTITCCalculatedValue = GSTDetailsDTO[0].IGSTITCCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].IGSTITCInputValue = GSTDetailsDTO[0].IGSTITCInputValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].CESSGSTINCCalculatedValue = GSTDetailsDTO[0].CESSGSTINCCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].CESSGSTINCInputValue = GSTDetailsDTO[0].CESSGSTINCInputValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].CGSTTCSCalculatedValue = GSTDetailsDTO[0].CGSTTCSCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].CGSTTCSInputValue = GSTDetailsDTO[0].CGSTTCSInputValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].SGSTTCSCalculatedValue = GSTDetailsDTO[0].SGSTTCSCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].SGSTTCSInputValue = GSTDetailsDTO[0].SGSTTCSInputValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].IGSTTCSCalculatedValue = GSTDetailsDTO[0].IGSTTCSCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].IGSTTCSInputValue = GSTDetailsDTO[0].IGSTTCSInputValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].CESSGSTTCSCalculatedValue = GSTDetailsDTO[0].CESSGSTTCSCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].CESSGSTTCSInputValue = GSTDetailsDTO[0].CESSGSTTCSInputValue;

                                    // Freight, P and F, tax value, insurance and UGST figures
                                    // follow with the same one-row copy.
                                    MMDocumentHeadDTO[x].MMDetailArray[y].FREIGHTPERCalculatedValue = GSTDetailsDTO[0].FREIGHTPERCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].FREIGHTPERInputValue = GSTDetailsDTO[0].FREIGHTPERInputValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].FREIGHTAMTCalculatedValue = GSTDetailsDTO[0].FREIGHTAMTCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].FREIGHTAMTInputValue = GSTDetailsDTO[0].FREIGHTAMTInputValue;

                                    MMDocumentHeadDTO[x].MMDetailArray[y].PANDFPERCalculatedValue = GSTDetailsDTO[0].PANDFPERCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].PANDFPERInputValue = GSTDetailsDTO[0].PANDFPERInputValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].PANDFAMTCalculatedValue = GSTDetailsDTO[0].PANDFAMTCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].PANDFAMTInputValue = GSTDetailsDTO[0].PANDFAMTInputValue;

                                    MMDocumentHeadDTO[x].MMDetailArray[y].GSTTAXVALCalculatedValue = GSTDetailsDTO[0].GSTTAXVALCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].INSURANCECalculatedValue = GSTDetailsDTO[0].INSURANCECalculatedValue;

                                    MMDocumentHeadDTO[x].MMDetailArray[y].UGSTCalculatedValue = GSTDetailsDTO[0].UGSTCalculatedValue;
                                    MMDocumentHeadDTO[x].MMDetailArray[y].UGSTInputValue = GSTDetailsDTO[0].UGSTInputValue;
                                }

                            }
                        }
                    }

                    // From here on, the attachments go onto MMDocumentDetailDTOs, after the lines
                    // were grouped under heads. The DTOs are reference types, since properties are
                    // set through the list indexer, so each head's MMDetailArray holds the same
                    // objects and sees these values too. Most matches below compare both the line
                    // id and the document id.
                    List<MMDocumentLotDetailDTO> MMDocumentLotDetailDTOs = new List<MMDocumentLotDetailDTO>();
                    // GetMMLotDetail reads lot rows for every requested document in one call. When
                    // other lines have rows, a line without any gets an empty list.
                    MMDocumentLotDetailDTOs = GetMMLotDetail(DocumentIds, LoginDTO);
                    if (MMDocumentLotDetailDTOs.Count != 0)
                    {
                        for (int y = 0; y < MMDocumentDetailDTOs.Count; y++)
                        {
                            MMDocumentDetailDTOs[y].MMDocumentLotDetailArray = MMDocumentLotDetailDTOs.FindAll(DTO => DTO.DocumentDetailId == MMDocumentDetailDTOs[y].MMDetailId && DTO.DocumentId == MMDocumentDetailDTOs[y].DocumentId);
                        }
                    }
                    List<MMDocumentLotDetailWithQtyDTO> MMDocumentLotDetailwithQtyDTOs = new List<MMDocumentLotDetailWithQtyDTO>();
                    // A second lot list that carries quantities, attached to the lines the same
                    // way.
                    MMDocumentLotDetailwithQtyDTOs = GetMMLotDetailWithQty(DocumentIds, LoginDTO);
                    if (MMDocumentLotDetailwithQtyDTOs.Count != 0)
                    {
                        for (int y = 0; y < MMDocumentDetailDTOs.Count; y++)
                        {
                            MMDocumentDetailDTOs[y].MMDocumentLotDetailWithQtyArray = MMDocumentLotDetailwithQtyDTOs.FindAll(DTO => DTO.DocumentDetailId == MMDocumentDetailDTOs[y].MMDetailId && DTO.DocumentId == MMDocumentDetailDTOs[y].DocumentId);
                        }
                    }

                    List<MMDocumentLotInProductionParameterDTO> MMDocumentLOTBasedProductionParameterDTOs = new List<MMDocumentLotInProductionParameterDTO>();
                    // Production parameters are attached at two levels: to each line here, and to
                    // each head in the loop that follows.
                    MMDocumentLOTBasedProductionParameterDTOs = GetMMLOTBasedProdctionParameter(DocumentIds, LoginDTO);
                    if (MMDocumentLOTBasedProductionParameterDTOs.Count != 0)
                    {
                        for (int y = 0; y < MMDocumentDetailDTOs.Count; y++)
                        {
                            MMDocumentDetailDTOs[y].DocumentLotBasedProductionParameterArray = MMDocumentLOTBasedProductionParameterDTOs.FindAll(DTO => DTO.DocumentDetailId == MMDocumentDetailDTOs[y].MMDetailId && DTO.DocumentId == MMDocumentDetailDTOs[y].DocumentId);
                        }


                        // Each head gets every row of its document; each line gets only its own
                        // rows.
                        for (int y = 0; y < MMDocumentHeadDTO.Count; y++)
                        {
                            // Matched on document id only, so each head's list holds the rows of
                            // every line of its document, in the helper's order.
                            MMDocumentHeadDTO[y].DocumentHeadLotBasedProductionParameterArray = MMDocumentLOTBasedProductionParameterDTOs.FindAll(DTO => DTO.DocumentId == MMDocumentHeadDTO[y].MMHeadId);
                        }
                    }


                    List<ProductionPackingParameterDTO> ProductionPackingListDTOs = new List<ProductionPackingParameterDTO>();
                    // Packing rows and their lot numbers come from two separate helpers and are
                    // joined in memory below.
                    ProductionPackingListDTOs = GetProductionPackingParameter(DocumentIds, LoginDTO);

                    List<MMDocumentLotDetailDTO> MMDocumentProductionLotDetailDTOs = new List<MMDocumentLotDetailDTO>();
                    // Uses the same DTO type as the lot step above, but the rows come from a
                    // different helper.
                    MMDocumentProductionLotDetailDTOs = GetProductionPackingParameterLotNumber(DocumentIds, LoginDTO);

                    // Each packing row gets its lot numbers joined with commas, matched on
                    // document and line. Lots L1 and L2 give "L1,L2", and the trailing comma is
                    // cut. When no lot rows came back, LotNumber keeps the value the helper set.
                    if (ProductionPackingListDTOs.Count != 0)
                    {

                        if (MMDocumentProductionLotDetailDTOs.Count != 0)
                        {
                            // Each packing row is compared with every lot row, so the work grows
                            // with the number of packing rows times the number of lot rows.
                            for (int arr = 0; arr < ProductionPackingListDTOs.Count; arr++)
                            {
                                string lotnumberexportcomm = "";
                                for (int ii = 0; ii < MMDocumentProductionLotDetailDTOs.Count; ii++)
                                {
                                    if (ProductionPackingListDTOs[arr].DocumentId== MMDocumentProductionLotDetailDTOs[ii].DocumentId && ProductionPackingListDTOs[arr].DocumentDetailId == MMDocumentProductionLotDetailDTOs[ii].DocumentDetailId)
                                    {
                                        lotnumberexportcomm += MMDocumentProductionLotDetailDTOs[ii].LotNumber + ",";
                                    }
                                }
                                // This guard keeps Substring away from an empty string, where a
                                // length of -1 would throw.
                                if (lotnumberexportcomm.Length > 0)
                                {
                                    lotnumberexportcomm = lotnumberexportcomm.Substring(0, lotnumberexportcomm.Length - 1);
                                }
                                // When lot rows exist but none match this packing row, the value
                                // becomes an empty string and replaces what the helper set.
                                ProductionPackingListDTOs[arr].LotNumber = lotnumberexportcomm;
                            }
                        }
                        for (int y = 0; y < MMDocumentDetailDTOs.Count; y++)
                        {
                            // Each line receives only its own packing rows, matched on both line
                            // id and document id.
                            MMDocumentDetailDTOs[y].ProductionPackingParameterArray = ProductionPackingListDTOs.FindAll(DTO => DTO.DocumentDetailId == MMDocumentDetailDTOs[y].MMDetailId && DTO.DocumentId == MMDocumentDetailDTOs[y].DocumentId);
                        }
                        // Heads get all packing rows of their document.
                        for (int y = 0; y < MMDocumentHeadDTO.Count; y++)
                        {
                            MMDocumentHeadDTO[y].HeadProductionPackingParameterArray = ProductionPackingListDTOs.FindAll(DTO => DTO.DocumentId == MMDocumentHeadDTO[y].MMHeadId);
                        }
                    }


                    List<ProductionPackingParameterDTO> ProductionPackingARRDTOs = new List<ProductionPackingParameterDTO>();
                    // GetMMPackingParameter fills a separate line list, MMPackingParameterArray,
                    // using the same DTO type as the production packing rows.
                    ProductionPackingARRDTOs = GetMMPackingParameter(DocumentIds, LoginDTO);
                    if (ProductionPackingARRDTOs.Count != 0)
                    {
                        for (int y = 0; y < MMDocumentDetailDTOs.Count; y++)
                        {
                            MMDocumentDetailDTOs[y].MMPackingParameterArray = ProductionPackingARRDTOs.FindAll(DTO => DTO.DocumentDetailId == MMDocumentDetailDTOs[y].MMDetailId && DTO.DocumentId == MMDocumentDetailDTOs[y].DocumentId);
                        }

                    }

                    List<MMDocumentDetailPackSetDetailDTO> MMDocumentDetailPackSetDetailDATAs = new List<MMDocumentDetailPackSetDetailDTO>();
                    // Pack-set details for all documents, read in one call and split across the
                    // lines by line id and document id.
                    MMDocumentDetailPackSetDetailDATAs = GetPackSetDetails(DocumentIds, LoginDTO);
                    if (MMDocumentDetailPackSetDetailDATAs.Count != 0)
                    {
                        for (int y = 0; y < MMDocumentDetailDTOs.Count; y++)
                        {
                            MMDocumentDetailDTOs[y].PackSetDetailsArray = MMDocumentDetailPackSetDetailDATAs.FindAll(DTO => DTO.DocumentDetailId == MMDocumentDetailDTOs[y].MMDetailId && DTO.DocumentId == MMDocumentDetailDTOs[y].DocumentId);
                        }
                    }

                    List<MMDocumentItemFeatureDTO> MMDocumentItemFeatureDTOs = new List<MMDocumentItemFeatureDTO>();
                    // Unlike the other helpers, this one receives item ids joined from every line,
                    // not document ids. An item on several lines appears several times, as in
                    // "7,7,9".
                    MMDocumentItemFeatureDTOs = GetItemFeature(string.Join(",", MMDocumentDetailDTOs.Select(DTO => DTO.ItemId)), LoginDTO);
                    if (MMDocumentItemFeatureDTOs.Count != 0)
                    {
                        for (int y = 0; y < MMDocumentDetailDTOs.Count; y++)
                        {
                            // Matched by item id alone, so lines sharing an item get separate
                            // lists holding the same feature rows.
                            MMDocumentDetailDTOs[y].MMDocumentItemFeatureArray = MMDocumentItemFeatureDTOs.FindAll(DTO => DTO.ItemId == MMDocumentDetailDTOs[y].ItemId);
                        }
                    }
                    List<MMDocumentDetailBinLedgerDTO> MMDocumentDetailBinLedgerDTO = new List<MMDocumentDetailBinLedgerDTO>();
                    // Bin ledger rows for all documents, matched to each line on both line id and
                    // document id.
                    MMDocumentDetailBinLedgerDTO = GetBinLedger(DocumentIds, LoginDTO);
                    if (MMDocumentDetailBinLedgerDTO.Count != 0)
                    {
                        for (int y = 0; y < MMDocumentDetailDTOs.Count; y++)
                        {
                            MMDocumentDetailDTOs[y].BinLedgerArray = MMDocumentDetailBinLedgerDTO.FindAll(DTO => DTO.DocumentDetailId == MMDocumentDetailDTOs[y].MMDetailId && DTO.DocumentId == MMDocumentDetailDTOs[y].DocumentId);
                        }
                    }

                    List<MMItemPackDetailDTO> MMDetailItemPackDetailDTO = new List<MMItemPackDetailDTO>();
                    MMDetailItemPackDetailDTO = GetItemPackDetail(DocumentIds, LoginDTO);
                    if (MMDetailItemPackDetailDTO.Count != 0)
                    {
                        for (int y = 0; y < MMDocumentDetailDTOs.Count; y++)
                        {
                            // Matched on the line id alone, unlike the lists above that also
                            // compare the document id.
                            MMDocumentDetailDTOs[y].MMItemPackDetailArray = MMDetailItemPackDetailDTO.FindAll(DTO => DTO.DocumentDetailId == MMDocumentDetailDTOs[y].MMDetailId);
                        }
                    }
                }

                // Returns the same list instance that was passed in, now filled.
                return MMDocumentHeadDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Clears both helper references on every exit path, after success or failure.
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
    }
}
