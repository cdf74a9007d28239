/*
 * Loads the still-pending lines of one material document for a destination transaction type and
 * returns them with their related data attached. A single SQL statement is built as text. It gets
 * database-specific pieces swapped in for Oracle or other databases, has extra conditions appended
 * and named parameters bound by a common helper, passes through an advance filter, and on Oracle
 * has ISNULL rewritten to NVL before it runs. Each resulting line then gets process, schedule and
 * parameter lists fetched per line, and cost center, lot and pack lists fetched once per document
 * and split by line id. An empty result raises an exception instead of returning. FormatItemIdList
 * normalises the optional comma-separated item filter before it is bound.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {
        #region Get MM Head Detail on Load        
        /// <summary>
        /// Returns the lines of document DocumentId that still have pending quantity, shaped for
        /// DestinationBizTransactionTypeId. That type binds :biztransactiontypeid and drives the
        /// UOM, rate and item-party choices in the query. BizTransactionTypeId is used only for the
        /// lot and pack lookups. StoreId limits the stock-position stores, and PartyId drives the
        /// party rate and item-party rules. ItemId, when not empty, limits the lines to a
        /// comma-separated list of item ids. The OUId argument is replaced by the login's work OU
        /// before binding. The method never returns an empty list, because no rows always ends in
        /// an exception.
        /// </summary>
        private List<TalraVia.DTO.MMHead.MMDetailDTO> GetLoadNewSelectedMMDetailWithSelectedItemAdvanceFilter(int BizTransactionTypeId, int OUId, int StoreId, int DocumentId, int DestinationBizTransactionTypeId, string ItemId, int PartyId, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Declared outside the try so the finally block can clear it; it stays null if the
            // constructor at the top of the try throws.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            // One instance serves both parameter binding and every child lookup below, which all
            // receive it as an argument.
            ICommonFunctionFrameDAL cmnfun = new CommonFunctionFrameDAL();
            try
            {
                // This connection runs the main query on non-Oracle databases and every child
                // lookup on both database types; Oracle's main query uses its own instance further
                // down.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                // The statement text goes through its changes in this order: the literal below,
                // placeholder replacement, appended conditions, parameter binding, the advance
                // filter, and for Oracle the NVL rewrite. Steps that add parameter names must come
                // before binding.
                String QueryString = "";
                // Holds the date bound to :today; its format depends on the database type and is
                // reset for Oracle before binding.
                String todays = "";
                // One clock reading feeds both date formats, so either form describes the same
                // day.
                DateTime dt = System.DateTime.Now;
                // Year/month/day form used for non-Oracle databases. The query compares the VIP
                // and price list EFFECTIVEFROM/EFFECTIVETO windows against this value, so only
                // rates whose window covers today are joined.
                todays = dt.ToString("yyyy/MM/dd");
                // Stays -1 until the first result row is visited; afterwards it holds the id of
                // the line whose child lists are being fetched.
                int MMDetailId = -1;


                // Pending allocation rows P are linked to their tmmdetail line and to many master
                // tables, and quantities are converted from the source class's UOM type to the
                // destination class's. Tables listed after the comma are joined through equality
                // tests in the WHERE clause, so a line whose item, SKU, UOM, pack, account, store,
                // lot or other reference has no master row drops out. Pen and pp give the previous
                // and previous-previous documents. subdim adds five dimension levels, defaulting
                // to -1 and empty text when no dimension row matches.
                QueryString = @"Select
           distinct p.objectid as MMDetailId,
           p.PENDINGDATE  as PendDate,
           p.OBJECTHEADERID  as DocumentId,
           mmhead.BizTransactionTypeId as DocumentBizTransactionTypeId,
           mmhead.DUTYPAIDBILLNUMBER AS DocumentDutyPaidBillNumber,
           mmhead.DutyPaidBillDate AS DocumentDutyPaidBillDate,
           mmhead.BILLTOADDRESSID AS DocumentBillToAddressId,
           mmhead.SHIPTOADDRESSID AS DocumentShipToAddressId,
           p.DOCUMENTNUMBER AS DocumentNumber,
           mmdetail.SLNO as MMDetailSlNo,
           mmdetail.ITEMALIASID as ItemAliasId,
           mmdetail.FREEFORDOCUMENTDETAILID as FreeForDocumentDetailId,
           p.ITEMID as ItemId,
           item.ITEMCODE as ItemCode,
           item.ISEXPIRYTRACKINGREQUIRED as ItemIsExpirytrackingRequired,
           item.ITEMNAME AS ItemName,
           item.ISPREPAID AS IsPrepaid,
           item.NOOFPERIODS as NoOfPeriods,
           item.DEFERALPLANID AS DeferalPlanId,
           item.MAXIMUMDISCOUNTPERCENTAGE as MaxDiscPercentage,
           item.PACKSETID AS ItemPackSetId,
           item.QUALITYPARAMETERSETID AS ItemQualityParameterSetId,
           CAST(item.WEIGHT AS DOUBLE PRECISION) AS ItemWeight,
           item.TolleranceType AS ItemTolleranceType,
           item.SAMPLESPERCENTAGE AS ItemSamplesPer,
           CAST(item.TOLLERANCEVALUE AS DOUBLE PRECISION) AS ItemTolleranceValue,
           item.MaterialAccountId AS ItemMaterialAccountId,
           materialaccount.MaterialAccountName AS ItemMaterialAccountName,
           item.IsFreeApplicable AS ItemIsFreeApplicable,
           item.IsBatchStock AS ItemIsBatchStock,
           item.IsUniqueBatch as ItemIsUniqueBatch,
           item.IsPackingsDetailsRequired AS ItemIsPackingsDetailsRequired,
           item.UOMSetId AS ItemUOMSetId,
           item.LeadTime AS ItemLeadTime,
           item.DefaultCmsId AS ItemDefaultCmsId,
           item.IsStockPosting AS ItemIsStockPosting,
           item.PriceCategoryId as PriceCategoryId,
           CAST(item.LastPurchaseRate AS DOUBLE PRECISION) AS ItemLastPurchaseRate,
           p.SKUID as SKUId,
           sku.SKUNAME AS SKUName,
           sku.SKUCODE AS SKUCode,
           sku.COUNTID AS SKUCountId,
           sku.NETWEIGHT AS SKUNetWeight,
           mcount.COUNTNAME AS SKUCountName,
           sku.COLORID AS SKUColorId,
           mmdetail.PRODUCTDESCRIPTION as MMDetailProductDescription,           
       sbiz.BIZTRANSACTIONCLASSID as SBizClassId,
       Dbizclassvip.BIZTRANSACTIONCLASSID as DBizClassId,
       item.PURCHASEUOMID as PURUomId,
       item.STOCKUOMID as STKUomId,
       item.CONVERSIONFACTOR as ItConvFactor,
       Dbizclassvip.moduleid as DBIZModuleId ,
       sbizCLASS.UOMTYPE as SourceBIZClassUOMType,
       Dbizclassvip.UOMTYPE as DestBIZClassUOMType,   
     case when sbizCLASS.UOMTYPE=Dbizclassvip.UOMTYPE
       then
       CAST(P.PENDINGQUANTITY AS DOUBLE PRECISION)
       else
	 	    case when sbizCLASS.UOMTYPE=1 and Dbizclassvip.UOMTYPE=0
	 	    then
	 	    ROUND(CAST(P.PENDINGQUANTITY * item.conversionfactor as DOUBLE PRECISION),PURCHASEUOM.NOOFDECIMALS)
	 	    else 
	 	    ROUND(CAST(P.PENDINGQUANTITY / item.conversionfactor as DOUBLE PRECISION),STOCKUOM.NOOFDECIMALS)
	 	    end 
       end as MMDetailTransactionQuantity,
		
      case when sbizCLASS.UOMTYPE=Dbizclassvip.UOMTYPE
       then
       CAST(P.PENDINGQUANTITY AS DOUBLE PRECISION)
       else
	 	    case when sbizCLASS.UOMTYPE=1 and Dbizclassvip.UOMTYPE=0
	 	    then
	 	    ROUND(CAST(P.PENDINGQUANTITY * item.conversionfactor as DOUBLE PRECISION),PURCHASEUOM.NOOFDECIMALS)
	 	    else 
	 	    ROUND(CAST(P.PENDINGQUANTITY / item.conversionfactor as DOUBLE PRECISION),STOCKUOM.NOOFDECIMALS)
	 	    end 
       end as MMDetailTransactionActualQuantity,
      
      case when sbizCLASS.UOMTYPE=Dbizclassvip.UOMTYPE
       then
       CAST(P.PENDINGQUANTITY AS DOUBLE PRECISION)
       else
	 	    case when sbizCLASS.UOMTYPE=1 and Dbizclassvip.UOMTYPE=0
	 	    then
	 	    ROUND(CAST(P.PENDINGQUANTITY * item.conversionfactor as DOUBLE PRECISION),PURCHASEUOM.NOOFDECIMALS)
	 	    else 
	 	    ROUND(CAST(P.PENDINGQUANTITY / item.conversionfactor as DOUBLE PRECISION),STOCKUOM.NOOFDECIMALS)
	 	    end 
       end -(case when ISNULL(nxtbiztype.BiztransactionTypeid,-1)=-1 then 0 else 0  end) as MMDetailActualQuantity,


          (case when sbizCLASS.UOMTYPE=Dbizclassvip.UOMTYPE
              then 1.0
              else
                  case when sbizCLASS.UOMTYPE=1 and Dbizclassvip.UOMTYPE=0
                  then item.conversionfactor
                  else 1.0 / item.conversionfactor
                  end
              end) *
          (case item.TOLLERANCETYPE
              WHEN 0 THEN  P.QUANTITY  
              WHEN 1 THEN  P.QUANTITY+ ( P.QUANTITY*(ITEM.TOLLERANCEVALUE/100)) 
              WHEN 2 THEN P.QUANTITY+ITEM.TOLLERANCEVALUE END)-   

        (case when sbizCLASS.UOMTYPE=Dbizclassvip.UOMTYPE
           then
           CAST((P.QUANTITY-P.PENDINGQUANTITY) AS DOUBLE PRECISION)
           else
	 	        case when sbizCLASS.UOMTYPE=1 and Dbizclassvip.UOMTYPE=0
	 	        then
	 	        ROUND(CAST((P.QUANTITY-P.PENDINGQUANTITY) * item.conversionfactor as DOUBLE PRECISION),PURCHASEUOM.NOOFDECIMALS)
	 	        else 
	 	        ROUND(CAST((P.QUANTITY-P.PENDINGQUANTITY) / item.conversionfactor as DOUBLE PRECISION),STOCKUOM.NOOFDECIMALS)
	 	        end 
           end) as MMDetailMaxPossibleTransactionQuantity,
   
       case when SBIZ.ISGOODQUANTITY=0 then CAST(mmdetail.GOODQUANTITY  AS DOUBLE PRECISION) else CAST(p.pendingquantity AS DOUBLE PRECISION) end  as MMDetailGoodQuantity,

       case when sbizCLASS.UOMTYPE=Dbizclassvip.UOMTYPE
       then
       mmdetail.TRANSACTIONUOMID
       else
	 	    case when Dbizclassvip.UOMTYPE=0 
	 		    then purchaseuom.uomid
	 	    else STOCKUOM.UOMID
	 	    end 
       end as TransactionUOMId,

       case when sbizCLASS.UOMTYPE=Dbizclassvip.UOMTYPE
       then
       uom.UOMCODE
       else
	 	    case when Dbizclassvip.UOMTYPE=0 
	 		    then purchaseuom.UOMCODE
	 	    else STOCKUOM.UOMCODE
	 	    end 
       end as TransactionUOMCode,

       case when sbizCLASS.UOMTYPE=Dbizclassvip.UOMTYPE
       then
      uom.UOMNAME
       else
	 	    case when Dbizclassvip.UOMTYPE=0 
	 		    then purchaseuom.UOMNAME
	 	    else STOCKUOM.UOMNAME
	 	    end 
       end as TransactionUOMName,

       case when sbizCLASS.UOMTYPE=Dbizclassvip.UOMTYPE
       then
       uom.NOOFDECIMALS
       else
	 	    case when Dbizclassvip.UOMTYPE=0 
	 		    then purchaseuom.NOOFDECIMALS
	 	    else STOCKUOM.NOOFDECIMALS
	 	    end 
       end as TransactionUOMNoOfDecimals,


           mmdetail.ItemExcessType AS MMDetailItemExcessType,
           CAST(mmdetail.ITEMEXCESSPERCENTAGE AS DOUBLE PRECISION) as MMDetailItemExcessPercentage,      
           mmdetail.QUANTITYCONVERSIONTYPE as MMDetailQuantityConversionType,
           CAST(mmdetail.QUANTITYCONVERSION AS DOUBLE PRECISION) as MMDetailQuantityConversion,        
           mmdetail.STOCKPOSTTYPE as MMDetailStockPostType,
           CAST(ISNULL(sp.QUANTITY,0)  AS DOUBLE PRECISION) as MMDetailItemPostedQuantity,
           CAST(ISNULL(sp.StockPositionTotalQuantity ,0)  AS DOUBLE PRECISION) as StockPositionTotalQuantity,
           CAST(ISNULL(sp.StockPositionReservedQuantity,0)  AS DOUBLE PRECISION) as StockPositionReservedQuantity,
           CAST(ISNULL(sp.StockPositionReservedFor,0)  AS DOUBLE PRECISION) as StockPositionReservedFor,
           CAST(ISNULL(sp.StockPositionReservedOthers,0)  AS DOUBLE PRECISION) as StockPositionReservedOthers,
           CAST(ISNULL(sp.StockPositionOpenQuantity,0)  AS DOUBLE PRECISION) as StockPositionOpenQuantity,
           CAST(ISNULL(sp.StockPositionAvailableQuantity ,0)  AS DOUBLE PRECISION) as StockPositionAvailableQuantity,
           CAST(mmdetail.PACKQUANTITY AS DOUBLE PRECISION) as MMDetailPackQuantity,
           mmdetail.PACKID as PackId,
           pack.PACKCODE AS PackCode,
           pack.PACKNAME AS PackName,
           CAST(pack.CONVERSIONFACTOR AS DOUBLE PRECISION) AS PackConversionFactor,
           pack.CONVERSIONTYPE AS PackConversionType,
           CAST(mmdetail.TRANSACTIONRATE AS DOUBLE PRECISION) as MMDetailTransactionRate,
           mmdetail.TRANSACTIONRATEUOMID as TransactionRateUOMId,
           uom.UOMCODE AS TransactionRateUOMCode,
           uom.UOMNAME AS TransactionRateUOMName,
           mmdetail.RATECONVERSIONTYPE as MMDetailRateConversionType,
           CAST(mmdetail.RATECONVERSION AS DOUBLE PRECISION)as MMDetailRateConversion,
           CAST(mmdetail.RATEFC AS DOUBLE PRECISION) as MMDetailFinalRateFC,
           CAST(CASE When mmhead.PARTYID = -1 AND :partyid <> 0 THEN
               (CASE WHEN ISNULL(VIP.RATE,0) != 0 then  
                   ( CASE WHEN isnull(dp.discountpercentage,0) != 0 THEN VIP.RATE - (VIP.RATE * (dp.discountpercentage/100.00))  else VIP.RATE end ) else
           			CASE WHEN ISNULL(vp.rate, 0) !=0 THEN 
           				( CASE WHEN isnull(dp.discountpercentage,0) != 0 THEN vp.rate - (vp.rate * (dp.discountpercentage/100.00))  else vp.rate end ) else
           						CASE WHEN mmdetail.RATEFC !=0 then 
           							( CASE WHEN isnull(dp.discountpercentage,0) != 0 THEN mmdetail.RATEFC - (mmdetail.RATEFC * (dp.discountpercentage/100.00))  else mmdetail.RATEFC end ) else 0
               end end end)
           else       
           mmdetail.RATEFC end AS DOUBLE PRECISION) as MMDetailRateFC,         
           mmdetail.TRANSACTIONCURRENCYID as TransactionCurrencyId,
           currency.CURRENCYCODE AS TransactionCurrencyCode,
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
           mmdetail.DOCUMENTSTATUS as MMDetailDocumentStatus,
           mmdetail.REQUIREDDELIVERYDATE as MMDetailRequiredDeliveryDate,
           mmdetail.PLANDELIVERYDATE as MMDetailPlanDeliveryDate,
           mmdetail.ROUTINGID as MMDetailRoutingId,
           mmdetail.DETAILCHARGESID as MMDetailDetailChargesId,        
           CAST(P.REJECTEDQUANTITY AS DOUBLE PRECISION) as MMDetailRejectedQuantity,
           CAST(P.REWORKQUANTITY AS DOUBLE PRECISION) as MMDetailReworkQuantity,
           CAST(P.OTHERQUANTITY AS DOUBLE PRECISION) as MMDetailOtherQuantity,

           p.DOCUMENTNUMBER  as PreviousDocumentNumber,
           p.DOCUMENTDATE    as PreviousDocumentDate,
           p.objectheaderid as PreviousDocumentId,
           p.OBJECTID       as PreviousDocumentDetailId,

           pp.DOCUMENTNUMBER  as PreviousPreviousDocumentNumber,
           pp.DOCUMENTDATE    as PreviousPreviousDocumentDate,
           pp.objectheaderid as PreviousPreviousDocumentId,
           pp.OBJECTID       as PreviousPreviousDocumentDetailId,

           mmdetail.VARIANCETYPE as MMDetailVarianceType,
           P.ALLOCATIONID as LoadFromAllocationId,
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
           mmdetail.GATEENTRYID as GateEntryId,
           gateentry.GATEENTRYNUMBER AS GateEntryNumber,
           mmdetail.ISFORECASTCONSUME as MMDetailIsForecastConsume,
           CAST(mmdetail.FORECASTCONSUMEDQUANTITY AS  DOUBLE PRECISION) as MMDetailForecastConsumedQuantity,
           mmdetail.EXCISEREGISTERID as ExciseRegisterId,
           exciseregister.EXCISEREGISTERNAME AS ExciseRegisterName,
           mmdetail.EXCISEREGISTERLASTNO as MMDetailExciseRegisterLastNo,
           mmdetail.EXCISEREGISTERPAGENO as MMDetailExciseRegisterPageNo,
           CAST(ISNULL(sp.REJECTEDQUANTITY,0)  AS  DOUBLE PRECISION) as StockRejectedQuantity,
           CAST(ISNULL(sp.REWORKQUANTITY,0)  AS  DOUBLE PRECISION) as  StockReworkQuantity,
           CAST(ISNULL(sp.OTHERQUANTITY,0) AS  DOUBLE PRECISION) as StockOtherQuantity,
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
           mmdetail.ISFREE AS MMDetailIsFree,
           CAST(isnull(mmdetail.MRPRATE,0) AS DOUBLE PRECISION) as MMDetailMRPRate,
           CAST(ISNULL(VIP.RATE,0) AS DOUBLE PRECISION) as VIPRate,
           CAST(ISNULL(vp.basicpurchaserate,0)  AS DOUBLE PRECISION) as PriceListPurchaseRate,
           CAST(ISNULL(vp.basicSalesrate,0) AS DOUBLE PRECISION) as PriceListSalesRate,
           CAST(ISNULL(vp.rate, 0) AS DOUBLE PRECISION) as PriceListRate,
           CAST(ISNULL(vp.discountpercent, 0) AS DOUBLE PRECISION) as PriceListDiscountPercent,
           CAST(ISNULL(vp.discountamount, 0) AS DOUBLE PRECISION) as PriceListDiscountAmount,
           CAST(ISNULL(vp.netrate, 0 ) AS DOUBLE PRECISION) as PriceListNetRate,
           CAST(isnull(dp.discountpercentage,0) AS DOUBLE PRECISION) as DiscountMasterPercentage,
           mmdetail.INTEROUID AS InterOUId,
           mmdetail.LOTID AS LotId,
           lot.LOTNUMBER AS LotNumber,
           MOU.ORGANIZATIONUNITNAME AS InterOUName,
           mmdetail.SERVICERULEID AS ServiceRuleId,
           srv.SERVICERULECODE AS ServiceRuleCode,
           srv.SERVICERULENAME AS ServiceRuleName,
           mmdetail.RECOVERYTYPE AS MMDetailRecoveryType,
           CAST(mmdetail.RECOVERYPERCENTAGE AS  DOUBLE PRECISION) AS MMDetailRecoveryPercentage,
           CAST(mmdetail.RECOVERYVALUE AS  DOUBLE PRECISION) AS MMDetailRecoveryValue,
           mmdetail.LEADID AS LeadId,
           mmdetail.RECOVERYPARTYBRANCHID AS RecoveryPartyBranchId,
           recpb.PARTYBRANCHCODE AS RecoveryPartyBranchCode,
           recpb.PARTYBRANCHNAME AS RecoveryPartyBranchName,
           mmdetail.ReservationType as ReservationType,
           mmdetail.GENERATEDALLOCATIONID as GeneratedAllocationId,
           mmdetail.REFERENCEDOCUMENTDETAILID AS ReferenceDocumentDetailId,
           rfhh.REFERENCENUMBER AS ReferenceDocumentDetailNumber,
           mmdetail.REFERENCEEMPLOYEEID AS ReferenceEmployeeId,
           mmdetail.CLAIMID AS ClaimId,
           employee.EMPLOYEECODE AS ReferenceEmployeeCode,
           employee.EMPLOYEENAME AS ReferenceEmployeeName,
           cl.CLAIMNUMBER AS ClaimNumber,
           mmdetail.INSPECTIONNUMBERID AS InspectionNumberId,
           mmdetail.REASONID AS ReasonId,
           rsn.REASONNAME AS ReasonName,
           dtff.DUTYTARIFFCODE AS SOLVOFENCode,
           mmdetail.BOMID AS BOMId,
           bom.BOMNAME AS BOMName,
           CAST(mmdetail.D1 AS  DOUBLE PRECISION)as MMDetailD1,
           CAST(mmdetail.D2 AS  DOUBLE PRECISION)as MMDetailD2,
           CAST(mmdetail.D3 AS  DOUBLE PRECISION)as MMDetailD3,
           CAST(mmdetail.D4 AS  DOUBLE PRECISION)as MMDetailD4,
           CAST(mmdetail.D5 AS  DOUBLE PRECISION)as MMDetailD5,
           CAST(mmdetail.FREEQUANTITY AS  DOUBLE PRECISION) as MMDetailFreeQuantity,
           mmdetail.MFGDATE AS MMDetailMfgDate,
           mmdetail.EXPIRYDATE AS MMDetailExpiryDate,
           mmdetail.SIZESETDETAILID AS SizeSetDetailId,
           ssd.SIZEVALUE AS SizeSetDetailSize,
           ssd.SIZESETID AS SizeSetId,
           mmdetail.PLANPENDINGSOQUANTITY AS MMDetailPlanPendingSOQuantity,
           mmdetail.PLANSOH AS MMDetailPlanSOH,
           mmdetail.PLANSCHEDULEDRECEIPT AS MMDetailPlanScheduledReceipt,
           mmdetail.PLANCALCULATEDQTY AS MMDetailPlanCalculatedQty,
           mmdetail.PLANADDORLESS AS MMDetailPlanAddorLess, 
           mmdetail.COSTCENTERID as CostCenterId,
           cstctr.COSTCENTERCODE as CostCenterCode,
           cstctr.COSTCENTERNAME as CostCenterName,
           mmdetail.BINID as BinId,
           binnum.BINNUMBER as BinNumber,
          ISNULL(subdim.L1Id,-1) as L1Id,
          ISNULL(subdim.L1Code,'') as L1Code,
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

          mmdetail.INDENTID as IndentId,
          mmdetail.INDENTDETAILID as IndentDetailId,
          mmdetail.COMBINEINDENTID as CombineIndentId,
          mmdetail.WORKCENTERID as WorkCenterId,
          ITEMOU.ISBINTRACKINGREQUIRED AS ItemIsBinTrackingRequired,
          
           :remainingpackquantity as RemainingPackQuantity
         from
           VWPENDINGALLOCATIONALLDETAIL P
           left outer join TPENDINGALLOCATION Pen on (p.ALLOCATIONID=Pen.ALLOTEDALLOCATIONID)
           left outer join TPENDINGALLOCATION pp on (Pen.PREALLOTEDALLOCATIONID=pp.ALLOTEDALLOCATIONID)

           left outer join TPENDINGALLOCATION nxt on(p.ALLOTEDALLOCATIONID=nxt.PREALLOTEDALLOCATIONID and nxt.OBJECTHEADERTYPEID=-1899997952 and nxt.OBJECTTYPEID=-1899997854)
		   left outer join MBIZTRANSACTIONTYPE nxtbiztype on(nxt.BIZTRANSACTIONTYPEID=nxtbiztype.BIZTRANSACTIONTYPEID and nxtbiztype.BIZTRANSACTIONCLASSID=-1399999951),--variance

           tmmdetail mmdetail
            
       outer apply ( select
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
            TBIZDIMENSION a,
            MBIZDIMENSIONVALUESET b, 
            MBIZDIMENSIONVALUE v1,
            MBIZDIMENSIONVALUE v2, 
            MBIZDIMENSIONVALUE v3,
            MBIZDIMENSIONVALUE v4, 
            MBIZDIMENSIONVALUE v5
          where
            OBJECTHEADERTYPEID = -1899997952
            and a.OBJECTHEADERID=mmdetail.DocumentId
            and a.OBJECTTYPEID = -1899997854
            and a.OBJECTID= mmdetail.DocumentDetailId
            and a.BIZDIMENSIONVALUESETID = b.BIZDIMENSIONVALUESETID
            and b.v1 = v1.BIZDIMENSIONVALUEID
            and b.v2 = v2.BIZDIMENSIONVALUEID
            and b.v3 = v3.BIZDIMENSIONVALUEID
            and b.v4 = v4.BIZDIMENSIONVALUEID
            and b.v5 = v5.BIZDIMENSIONVALUEID)subdim


           outer apply(select SUM(aa.PLANNEDQUANTITY) PACKQUANTITY from  TPACKDETAIL aa,TPACKNUMBER bb where 1=1 and aa.PACKNUMBERID=bb.PACKNUMBERID and aa.DOCUMENTDETAILID=mmdetail.documentdetailid and bb.ITEMID=mmdetail.ItemId) packqty
           CROSS APPLY (select ouid from tmmhead where documentid=mmdetail.documentid)headdoc      
        OUTER APPLY (
             SELECT
        A.OUID as OUId,
        A.STOREID as StoreId,
        A.ItemId as ItemId,
        A.SKUId as SKUId,
        CAST(A.AVAILABLEQUANTITY AS DOUBLE PRECISION) as QUANTITY,
        CAST(A.ShadowQuantity AS DOUBLE PRECISION) as ShadowQuantity,
        CAST(A.RejectedQuantity AS DOUBLE PRECISION) as RejectedQuantity,
        CAST(A.ReworkQuantity AS DOUBLE PRECISION) as ReworkQuantity,
        CAST(A.OtherQuantity AS DOUBLE PRECISION) as OtherQuantity,
        CAST(A.TOTALSTOCKQUANTITY AS DOUBLE PRECISION) as StockPositionTotalQuantity,
        CAST(A.RESERVEDQUANTITY AS DOUBLE PRECISION) as StockPositionReservedQuantity,
        CAST(A.RESERVATIONFOR AS DOUBLE PRECISION) as StockPositionReservedFor,
        CAST(A.RESERVEDOTHERS AS DOUBLE PRECISION) as StockPositionReservedOthers,
        CAST(A.OPENQUANTITY AS DOUBLE PRECISION) as StockPositionOpenQuantity,
        CAST(A.AVAILABLEQUANTITY AS DOUBLE PRECISION) as StockPositionAvailableQuantity
        from        
       :repalcefieldschangeforSqlandoracle
               LEFT OUTER JOIN MBIZTRANSACTIONTYPE Dbizvip on (Dbizvip.BIZTRANSACTIONTYPEID =:biztransactiontypeid ) 
               LEFT OUTER JOIN MBIZTRANSACTIONCLASS Dbizclassvip on ( Dbizvip.BIZTRANSACTIONCLASSID = Dbizclassvip.BIZTRANSACTIONCLASSID)
               LEFT OUTER JOIN VITEMPARTY  VIP ON (          
                   VIP.ITEMPARTYTYPE=(CASE WHEN Dbizclassvip.MODULEID = -1899999995 THEN 0 else  
                                      CASE WHEN Dbizclassvip.MODULEID = -1899999994 THEN 1 else  --Sales
                                      CASE WHEN Dbizclassvip.MODULEID = -1399999998 THEN 2 else  --jobwork
                                      CASE WHEN Dbizclassvip.MODULEID = -1399999999 THEN 3  --subcontract
                                      end end end end)
                   and mmdetail.itemid=VIP.itemid and mmdetail.skuid=VIP.skuid
                   AND VIP.PARTYID=:partyid 
                   AND VIP.EFFECTIVEFROM <=:today 
                   AND VIP.EFFECTIVETO >=:today) 
               LEFT OUTER JOIN tmmhead mmhead  on (mmdetail.DOCUMENTID = mmhead.documentid)
               LEFT OUTER JOIN mitem item on (mmdetail.itemid=item.itemid)
               LEFT OUTER JOIN mpartyaccountou pou on (pou.ouid=mmhead.ouid and pou.partybranchid=mmhead.partybranchid and mmhead.partybranchid<>-1)          
               LEFT OUTER JOIN  mpartypricecategorydetail pc on ( pc.partypricecategoryid = ( CASE WHEN Dbizclassvip.MODULEID = -1899999995 THEN pou.PURCHASEPRICELISTID else 
           																			CASE WHEN Dbizclassvip.MODULEID = -1899999994 THEN pou.salespricelistid end end  ) 
                                                                  and pc.pricecategoryid = item.pricecategoryid)
               LEFT OUTER JOIN vpricelist vp on ( 
                   mmhead.ouid=vp.ouid
                   and mmdetail.itemid=vp.itemid
                   and mmdetail.skuid=vp.skuid
                   AND vp.EFFECTIVEFROM <=:today
                   AND VP.EFFECTIVETO >=:today          
                   and vp.pricelisttypeid=( CASE WHEN Dbizclassvip.MODULEID = -1899999995 THEN pc.PURCHASEPRICELISTTYPEID else --purchase
        										  CASE WHEN Dbizclassvip.MODULEID = -1899999994 THEN pc.salespricelisttypeid end end  )  --sales
                                               )
               LEFT OUTER JOIN mdiscountprice dp on (dp.ouid=mmhead.ouid
                   and dp.productpricecategoryid=item.pricecategoryid            
                   and dp.partypricecategoryid=( CASE WHEN Dbizclassvip.MODULEID = -1899999995 THEN pc.PURCHASEPRICELISTTYPEID else --purchase
                   								   CASE WHEN Dbizclassvip.MODULEID = -1899999994 THEN pc.salespricelisttypeid end end  )),  --sales
           MPARTYBRANCH partybranch,
           MMATERIALACCOUNT materialaccount,
           MSKU sku,
           MCOUNT mcount,
           MUOM uom,MUOM PURCHASEUOM,MUOM STOCKUOM,
           MPACK pack,
           MCURRENCY currency,
           MACCOUNT account,
           TGATEENTRY gateentry,
           MEXCISEREGISTER exciseregister,
           MALLOCATION mallocation,
           MSTORE store,
           TVOUCHER voucher,
           MBIZTRANSACTIONTYPE sbiz,MBIZTRANSACTIONCLASS sbizCLASS,
           MBIZTRANSACTIONTYPE Dbiz,
           MBIZTRANSACTIONCLASS Dbizclass,MSIZESETDETAIL ssd,
           MITEMPARTY MIP,MORGANIZATIONUNIT MOU,TLOT lot,MSERVICERULE srv,MPARTYBRANCH recpb,MEMPLOYEE employee,TCLAIM cl,TMMHEAD rfhh,TMMDETAIL rfdd,MREASON rsn,MDUTYTARIFF dtff,MBOM bom,MCOSTCENTER cstctr,MBIN binnum,MITEMOU ITEMOU
         where 1=1
           and mmhead.PARTYBRANCHID = partybranch.PARTYBRANCHID 
           and 
           ( 
                   ( 
                       (Dbiz.ITEMFROMITEMPARTYONLY = 0  AND mmhead.PARTYID = -1 ) 
                       AND MIP.ITEMID=P.ITEMID 
                       AND MIP.SKUID=P.SKUID 

                       AND MIP.PARTYID =:partyid    
                       and MIP.ITEMPARTYTYPE =(CASE WHEN Dbizclass.MODULEID = -1899999995 THEN 0 else --Purchase
                           CASE WHEN Dbizclass.MODULEID = -1899999994 THEN 1 else --Sales
                           CASE WHEN Dbizclass.MODULEID = -1399999998 THEN 2 else --jobwork
                           CASE WHEN Dbizclass.MODULEID = -1399999999 THEN 3  --subcontract
                           end end end end)
                   )
               OR  (
                       (Dbiz.ITEMFROMITEMPARTYONLY = 1 OR mmhead.PARTYID <>-1)
                       AND MIP.ITEMID=-1
                       AND MIP.SKUID=-1
                   )
           )
           and p.OBJECTHEADERID = mmhead.documentid
           and p.OBJECTID = mmdetail.documentdetailid      
           and p.OBJECTHEADERTYPEID = -1899997952
           and p.OBJECTTYPEID =-1899997854
           and item.MaterialAccountId = materialaccount.MaterialAccountId
           and item.GSTTARIFFID = dtff.DUTYTARIFFID
           and mmdetail.ITEMID = item.ITEMID
           and item.PURCHASEUOMID=PURCHASEUOM.UOMID
           and item.STOCKUOMID=STOCKUOM.UOMID
           and mmdetail.REASONID = rsn.REASONID
           and mmdetail.BOMID = bom.BOMID
           and mmdetail.SIZESETDETAILID = ssd.SIZESETDETAILID
           and mmdetail.REFERENCEEMPLOYEEID = employee.EMPLOYEEID
           and mmdetail.CLAIMID = cl.CLAIMID
           and mmdetail.REFERENCEDOCUMENTDETAILID = rfdd.DOCUMENTDETAILID
           and rfhh.DOCUMENTID = rfdd.DOCUMENTID
           and mmdetail.SERVICERULEID = srv.SERVICERULEID
           and mmdetail.RECOVERYPARTYBRANCHID = recpb.PARTYBRANCHID
           and mmdetail.SKUID = sku.SKUID
           and sku.COUNTID = mcount.COUNTID
           and mmdetail.TRANSACTIONUOMID = uom.UOMID
           and mmdetail.PACKID = pack.PACKID
           and mmdetail.INTEROUID = MOU.OUID
           and mmdetail.TRANSACTIONCURRENCYID = currency.CURRENCYID
           and mmdetail.ACCOUNTID = account.ACCOUNTID
           and mmdetail.GATEENTRYID = gateentry.GATEENTRYID
           and mmdetail.EXCISEREGISTERID = exciseregister.EXCISEREGISTERID
           and mmdetail.ALLOCATIONID = mallocation.ALLOCATIONID
           and mmdetail.STOREID = store.STOREID
           and mmdetail.LOTID = lot.LOTID
           and voucher.VOUCHERID = mmdetail.DRCRNOTEID
           and p.BIZTRANSACTIONTYPEID = SBIZ.BIZTRANSACTIONTYPEID
           and sbizCLASS.BIZTRANSACTIONCLASSID = SBIZ.BIZTRANSACTIONCLASSID
           and DBIZ.BIZTRANSACTIONTYPEID =:biztransactiontypeid  
           and Dbiz.BIZTRANSACTIONCLASSID = Dbizclass.BIZTRANSACTIONCLASSID
           and mmdetail.COSTCENTERID = cstctr.COSTCENTERID
         and mmdetail.BINID = binnum.BINID

          and mmdetail.ITEMID = ITEMOU.ITEMID 
          and ITEMOU.OUID = mmhead.OUID 

         --and mmdetail.KITID=-1--Added by Jordan Vale on 11 Oct 2025 to Load only KIT Item not expanded 
           and p.ALLOCATIONNATURE = Dbiz.SELECTIONTYPE 
";

                // Two placeholders differ by database. :repalcefieldschangeforSqlandoracle sits
                // inside the sp OUTER APPLY and becomes the stock-position source plus its filter.
                // :remainingpackquantity becomes one select-list expression. Both are replaced
                // here, before parameter binding, because the inserted stock text itself contains
                // :storeid.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // Oracle reads the set-returning function through table(...) with a package
                    // prefix. The inserted text also carries the filter on the header's OU, the
                    // line's item and SKU and the :storeid stores. It ends with )sp, which closes
                    // the OUTER APPLY and names it; without that text the statement would not
                    // parse. The StockPosition and stock quantity columns fall back to 0 through
                    // ISNULL when no stock row matches.
                    QueryString = QueryString.Replace(":repalcefieldschangeforSqlandoracle", @" table( RESERVATIONSTOCKPOSITION_PKG.FNRESERVATIONSTOCKPOSITION(-1,-1,-1,-1,-1899997952,-1,-1) ) A WHERE A.OUID=headdoc.OUId and A.ITEMID=mmdetail.ItemId and A.SKUID=mmdetail.SKUID and A.STOREID in(:storeid))sp");
                    
                    // On Oracle the placeholder becomes the literal 0, so RemainingPackQuantity is
                    // reported as 0 for every row instead of using the packqty calculation.
                    QueryString = QueryString.Replace(":remainingpackquantity", "0");
                }
                else
                {
                    // Non-Oracle form: the table-valued function is called directly, with the same
                    // arguments, the same filter and the same closing )sp as the Oracle text.
                    QueryString = QueryString.Replace(":repalcefieldschangeforSqlandoracle", @"FNRESERVATIONSTOCKPOSITION(-1,-1,-1,-1,-1899997952,-1,-1) A WHERE A.OUID=headdoc.OUId and A.ITEMID=mmdetail.ItemId and A.SKUID=mmdetail.SKUID and A.STOREID in(:storeid))sp");
                    // This is the same conversion the quantity columns use. Equal source and
                    // destination UOM types keep the pending quantity. Source type 1 to
                    // destination type 0 multiplies by the item's conversion factor and rounds to
                    // the purchase UOM's decimals. Any other mismatch divides and rounds to the
                    // stock UOM's decimals. With pending 12 and factor 2.5, the first mismatch
                    // gives 30 and any other gives 4.8. The transaction UOM columns split the same
                    // way: the line's own UOM when types match, else the purchase UOM for
                    // destination type 0 and the stock UOM otherwise.
                    string remainingpackquantity = @" CAST((case when sbizCLASS.UOMTYPE=Dbizclassvip.UOMTYPE
  then
  CAST(P.PENDINGQUANTITY AS DOUBLE PRECISION)
  else
	    case when sbizCLASS.UOMTYPE=1 and Dbizclassvip.UOMTYPE=0
	    then
	    ROUND(CAST(P.PENDINGQUANTITY * item.conversionfactor as DOUBLE PRECISION),PURCHASEUOM.NOOFDECIMALS)
	    else 
	    ROUND(CAST(P.PENDINGQUANTITY / item.conversionfactor as DOUBLE PRECISION),STOCKUOM.NOOFDECIMALS)
	    end 
  end-ISNULL(packqty.PACKQUANTITY,0))  AS DOUBLE PRECISION)";

                    // Only non-Oracle queries get a computed value: the converted pending quantity
                    // minus the planned pack quantity summed in packqty for this line and item,
                    // with 0 used when no pack rows exist. For example, 30 converted pending with
                    // 12 already planned gives 18. The text replaces a select-list entry, so it
                    // must stay a single scalar expression.
                    QueryString = QueryString.Replace(":remainingpackquantity", remainingpackquantity);
                }

                // Appended after the literal's last condition, so it needs its leading and. The
                // trailing line break keeps the next appended condition from running into this
                // one.
                QueryString += " and mmhead.DocumentId =:documentid\r\n";

                // Keeps pending rows whose OU is the bound :ouid or equals the document header's
                // OU; :ouid ends up bound to LoginDTO.WorkOUId because OUId is overwritten below.
                QueryString += "and (p.OUID=:ouid or p.ouid=mmhead.ouid)";
                // When ItemId is empty no item filter is added, and every matching line of the
                // document loads.
                if (ItemId != "")
                {
                    // The list is normalised to plain integers before it becomes the :itemid
                    // value; a malformed entry throws here, before any query runs.
                    ItemId = FormatItemIdList(ItemId);
                    // The normalised list, such as 12,7,3, becomes the contents of the IN clause
                    // once :itemid is bound.
                    QueryString += " and mmdetail.ITEMID in (:itemid) \r\n";
                }
                // The OUId argument is discarded at this point; binding always uses the login's
                // work OU.
                OUId = LoginDTO.WorkOUId;

                // Oracle needs a different date text and quoting for :today, and both must be set
                // before binding.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // The day, abbreviated month and year form is produced with the current
                    // culture, since no culture is passed, so the month abbreviation follows that
                    // culture.
                    todays = dt.ToString("dd-MMM-yyyy");
                    // Wraps every :today occurrence in quotes so the bound date sits inside a
                    // string literal in the Oracle text.
                    QueryString = QueryString.Replace(":today", "':today'");
                }

                // partyid plays three parts in the query. It selects VIP item-party rates, and it
                // gates the item-party rule in the WHERE clause. When it is non-zero and the
                // header party is -1, it also decides MMDetailRateFC: the first non-zero of the
                // VIP rate, the price list rate and the line's RATEFC, less the discount master
                // percentage, or 0 if all three are zero. For example, VIP rate 200 with a 10
                // percent discount gives 200 − 20 = 180. In all other cases MMDetailRateFC is the
                // line's own RATEFC.
                string[] FieldName = { "biztransactiontypeid", "documentid", "storeid", "partyid", "today", "ouid", "itemid" };
                // The names and values are passed as parallel arrays, entry i naming value i. The
                // item-party rule keeps a row in one of two cases. Either the destination type's
                // ITEMFROMITEMPARTYONLY is 0, the header party is -1, and an item-party row exists
                // for the pending item, SKU, this partyid and the module-derived party type. Or
                // the row joins the item-party entry whose item and SKU are both -1.
                object[] FieldValue = { DestinationBizTransactionTypeId, DocumentId, StoreId, PartyId, todays, OUId, ItemId };
                // This runs after every step that introduces :storeid, :documentid, :ouid, :itemid
                // or the quoted :today, so all of them are in the text when names are replaced;
                // the returned string becomes the query.
                QueryString = cmnfun.ChangedByNamedParam(QueryString, FieldName, FieldValue);

                // Each returned row carries MMDetailMaxPossibleTransactionQuantity. It scales the
                // original quantity by the UOM factor, adds the item tolerance, then subtracts the
                // consumed part converted the same way. With equal UOM types, quantity 100,
                // pending 40 and percentage tolerance 10 (type 1), it is 110 − 60 = 50; a fixed
                // tolerance of 5 (type 2) gives 105 − 60 = 45. A TOLLERANCETYPE other than 0, 1 or
                // 2 leaves that CASE NULL, so the whole value is NULL.
                List<TalraVia.DTO.MMHead.MMDetailDTO> MMDetailDTOs = new List<TalraVia.DTO.MMHead.MMDetailDTO>();


                // Ends the bound text with a line break before the advance filter receives it.
                QueryString += "\r\n";

                /// for advance filter pass quesry and citeria 
                QueryString = ApplyMMAdvanceFilterDuringLoad(QueryString, CriteriaDTO, LoginDTO);


                // here do replace isnull to NVL
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // Oracle's main query runs on a second connection built with a different last
                    // constructor argument; only this query uses it, and child lookups still go
                    // through the first connection.
                    IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL1 = null;
                    // Runs after the advance filter, so any ISNULL in the filter text is rewritten
                    // as well.
                    QueryString = QueryString.Replace("ISNULL", "NVL");
                    // Covers the lowercase isnull used in the rate and MRP expressions; only these
                    // two spellings are rewritten.
                    QueryString = QueryString.Replace("isnull", "NVL");


                    GenericLazyLoadingFrameDAL1 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    // Uses the Oracle-only ExceuteSelectQueryNew call with an extra true argument;
                    // the -1, -1 pair is the same as in the other branch.
                    MMDetailDTOs = GenericLazyLoadingFrameDAL1.ExceuteSelectQueryNew<TalraVia.DTO.MMHead.MMDetailDTO>(QueryString, LoginDTO, -1, -1, true);


                    // Committed straight after the read, before child loading begins on the other
                    // connection.
                    GenericLazyLoadingFrameDAL1.Commit();
                }
                else
                {
                    // Non-Oracle query runs on the connection created at the start of the try, the
                    // same one later handed to every child lookup.
                    MMDetailDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<TalraVia.DTO.MMHead.MMDetailDTO>(QueryString, LoginDTO, -1, -1);

                }

                // The process, schedule and parameter lists are fetched per line, using each
                // line's MMDetailId and the DocumentId.
                if (MMDetailDTOs.Count != 0)
                {
                    // This makes three lookups per line, so n lines make 3n calls, while the cost
                    // center, lot and pack lookups after the loop run once per document.
                    for (int i = 0; i < MMDetailDTOs.Count; i++)
                    {
                        // This id is the key for the per-line lookups and, below, for matching
                        // document-level rows to lines.
                        MMDetailId = MMDetailDTOs[i].MMDetailId;

                        List<TalraVia.DTO.MMHead.MMDetailProcessDTO> MMDetailProcessDTOs = GetSelectedMMDetailProcessWithItem(DocumentId, MMDetailId, GenericLazyLoadingFrameDAL, cmnfun, LoginDTO);
                        // Assigned only when rows came back, so a line with none keeps whatever
                        // MMDetailProcessArray the DTO already held.
                        if (MMDetailProcessDTOs.Count != 0)
                        {
                            MMDetailDTOs[i].MMDetailProcessArray = MMDetailProcessDTOs;
                        }

                        List<TalraVia.DTO.MMHead.MMScheduleDTO> MMScheduleDTOs = GetSelectedMMDetailScheduleWithItem(DocumentId, MMDetailId, GenericLazyLoadingFrameDAL, cmnfun, LoginDTO);
                        // As with processes, an empty schedule list leaves MMScheduleArray
                        // untouched.
                        if (MMScheduleDTOs.Count != 0)
                        {
                            MMDetailDTOs[i].MMScheduleArray = MMScheduleDTOs;
                        }

                        List<TalraVia.DTO.MMHead.MMParameterDTO> MMParameterDTOs = GetSelectedMMDetailParameterWithItem(DocumentId, MMDetailId, GenericLazyLoadingFrameDAL, cmnfun, LoginDTO);
                        // As with processes, an empty parameter list leaves MMParameterArray
                        // untouched.
                        if (MMParameterDTOs.Count != 0)
                        {
                            MMDetailDTOs[i].MMParameterArray = MMParameterDTOs;
                        }
                    }

                    // Cost center allocations are fetched once for the whole document and split by
                    // line id below.
                    List<TalraVia.DTO.CostCenterAllocation.CostCenterAllocationDTO> MMCostCenterDTOs = new List<TalraVia.DTO.CostCenterAllocation.CostCenterAllocationDTO>();
                    MMCostCenterDTOs = GetSelectedMMDetailCostCenterAllocation(DocumentId, GenericLazyLoadingFrameDAL, cmnfun, LoginDTO);


                    // When the document has no allocations, every line's array is left untouched.
                    // When it has any, every line gets a list, which is empty for lines with no
                    // match.
                    if (MMCostCenterDTOs.Count != 0)
                    {

                        for (int i = 0; i < MMDetailDTOs.Count; i++)
                        {

                            // The delegate captures i, but FindAll runs immediately inside this
                            // iteration, so each call compares against the current line's
                            // MMDetailId.
                            MMDetailDTOs[i].MMCostCenterAllocationArray = MMCostCenterDTOs.FindAll(delegate (TalraVia.DTO.CostCenterAllocation.CostCenterAllocationDTO CostCenterAllocDTO) { return CostCenterAllocDTO.CostCenterAllocationObjectId == MMDetailDTOs[i].MMDetailId; });

                        }

                    }

                    List<TalraVia.DTO.LotDetail.LotDetailDTO> MMLotDetailDTOs = new List<TalraVia.DTO.LotDetail.LotDetailDTO>();
                    // Lots are looked up with BizTransactionTypeId, not the destination type used
                    // by the main query.
                    MMLotDetailDTOs = GetSelectedMMDetailLotDetail(BizTransactionTypeId, DocumentId, GenericLazyLoadingFrameDAL, cmnfun, LoginDTO);


                    // As with cost centers, lines are touched only when the document has at least
                    // one lot row.
                    if (MMLotDetailDTOs.Count != 0)
                    {

                        for (int i = 0; i < MMDetailDTOs.Count; i++)
                        {

                            // A lot row belongs to the line whose MMDetailId equals its
                            // LotDetailObjectId.
                            MMDetailDTOs[i].MMLotDetailArray = MMLotDetailDTOs.FindAll(delegate (TalraVia.DTO.LotDetail.LotDetailDTO LotDTO) { return LotDTO.LotDetailObjectId == MMDetailDTOs[i].MMDetailId; });

                        }

                    }

                    List<TalraVia.DTO.Pack.PackDetailDTO> MMPackDetailDTOs = new List<TalraVia.DTO.Pack.PackDetailDTO>();
                    // Pack details are also fetched once per document with BizTransactionTypeId
                    // and split by line.
                    MMPackDetailDTOs = GetSelectedMMDetailPackDetail(BizTransactionTypeId, DocumentId, GenericLazyLoadingFrameDAL, cmnfun, LoginDTO);


                    if (MMPackDetailDTOs.Count != 0)
                    {

                        for (int i = 0; i < MMDetailDTOs.Count; i++)
                        {
                            // A pack row belongs to the line whose MMDetailId equals its
                            // PackDetailObjectId; the same capture-and-run-now pattern as the cost
                            // center split applies.
                            MMDetailDTOs[i].MMPackDetailArray = MMPackDetailDTOs.FindAll(delegate (TalraVia.DTO.Pack.PackDetailDTO PackDTO) { return PackDTO.PackDetailObjectId == MMDetailDTOs[i].MMDetailId; });

                        }

                    }
                }
                else if (MMDetailDTOs.Count == 0)
                {   
                       // The two messages separate a load with no party (PartyId 0) from one with
                       // a party. The two tests cover every PartyId value, so an empty result
                       // always throws, and the return below is reached only with rows.
                       if (PartyId == 0)
                       {
                        // Raised when nothing is pending and no party was given.
                        throw new MethodNotAllowedException(ExceptionMessages.UNID0190);
                       }
                       if (PartyId != 0)
                       {
                        // Raised when nothing is pending for the given party.
                        throw new MethodNotAllowedException(ExceptionMessages.UNID0189);
                       }
                }

                // Every line here has had its child lists attached, and the document-level ones
                // are set wherever the document had such rows.
                return MMDetailDTOs;
            }
            catch (Exception ex)
            {
                // Any failure, including the empty-result exceptions above, propagates to the
                // caller after the finally block runs.
                throw ex;
            }
            finally
            {
                // Only the references are cleared here; the Oracle Commit above is the sole
                // explicit transaction step in this method.
                GenericLazyLoadingFrameDAL = null;
                cmnfun = null;
            }
        }

        /// <summary>
        /// Rewrites a comma-separated id list as invariant-culture integers, so " 12, 007 ,3"
        /// becomes "12,7,3". A part that is not an integer, such as an empty part in "1,,2", throws
        /// FormatException, and a value outside the long range throws OverflowException.
        /// </summary>
        private static string FormatItemIdList(string ItemIds)
        {
            // A null list is returned unchanged rather than split.
            if (ItemIds == null)
            {
                return ItemIds;
            }
            // Splitting keeps empty parts, so a trailing comma yields an empty entry that fails to
            // parse below.
            string[] parts = ItemIds.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                // NumberStyles.Integer allows surrounding whitespace and a leading sign, and
                // invariant formatting drops leading zeros, so "-05" becomes "-5".
                parts[i] = long.Parse(parts[i].Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            // The rejoined list has no spaces, and its order and any duplicates are kept as given.
            return string.Join(",", parts);
        }
        #endregion
    }
}
