/*
 * Loads the still-pending lines of earlier documents for the chosen items and spreads a requested
 * quantity across them, so that a new document can be filled from what is open.
 * GetLoadNewSelectedItemAndQty builds one large SQL select over the pending allocation view and
 * swaps in the stock source for the database type. It then fills the named placeholders and runs
 * the statement through the lazy loading DAL. The rows come back in pending date order and are
 * taken one by one until their quantities add up to Qty, with the last row cut down to fit. The
 * document ids of the kept rows then go to the sibling Get…ForQty helpers, and each kept line
 * receives the process, schedule, parameter, cost center, lot and pack rows whose detail id equals
 * its MMDetailId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode;
using System.Data;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using CommonFunction = Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.CostCenterAllocation;
using TalraVia.DTO.LotDetail;
using TalraVia.DTO.Pack;
using TalraVia.CustomCode.LotDetail;
using TalraVia.CustomCode.CostCenterAllocation;

namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {
        /// <summary>
        /// Returns one MMDetailDTO for each pending detail line used to cover Qty, in pending date
        /// order. ItemId is a comma list of item ids and BizTransactionTypes a comma list of source
        /// transaction type ids. DestinationBizTransactionTypeId supplies the destination UOM type,
        /// module and selection type that the query compares against. PartyId takes part in the
        /// rate column and the item party filter, and its being 0 or not picks the error thrown
        /// when nothing is found. Exceptions from any step reach the catch and are thrown again.
        /// </summary>
        public List<MMDetailDTO> GetLoadNewSelectedItemAndQty(int OUId, int StoreId, int DestinationBizTransactionTypeId, string ItemId, int PartyId, double Qty, string BizTransactionTypes, LoginDTO LoginDTO)
        {
            // Declared outside the try so the finally block can clear it; it is only created
            // inside the try, so a failure before that point leaves it null.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            // Besides filling the statement's placeholders through ChangedByNamedParam, this
            // instance is passed to the process, schedule, parameter and lot helpers further down.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();

            // Everything from creating the DAL to attaching child data runs inside this try, so
            // the finally block clears both references on every exit.
            try
            {
                // The same instance runs the main query and is handed as an argument to four of
                // the child helpers below.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);

                // The statement is assembled in stages: the fixed text first, then per-database
                // replacement of two placeholders, then the appended filters and ordering, and
                // last the named values.
                string SqlStatement = "";
                // The date text is compared against the effective from and to dates of the item
                // party rates and the price list, so only entries valid on this day feed the rate
                // columns.
                string TodayDate = "";
                // Collects the header id of every kept row as a comma list, one entry per row, so
                // a document with two kept lines appears twice; it is the key the child helpers
                // are called with.
                string DocumentId = "";
                // Built in step with DocumentId, one transaction type id per kept row, and used
                // only by the lot and pack helpers.
                string DocumentBizTransactionTypeId = "";
                // Running sum of the quantities kept so far, compared with Qty after every row to
                // decide whether to stop.
                double TotalQty = 0;
                // Holds what is left of Qty for the row that would push the running sum past it.
                double SingleRowQty = 0;
                DateTime Today;

                // One clock reading serves both date formats below, so the Oracle and non-Oracle
                // texts describe the same day.
                Today = System.DateTime.Now;
                // This yyyy/MM/dd text is used on every database except Oracle, whose branch
                // further down overwrites it with dd-MMM-yyyy.
                TodayDate = Today.ToString("yyyy/MM/dd");
                // Each row is one pending detail joined to its document detail, header, item,
                // UOMs, pack, prices and stock. When the source and destination UOM types match,
                // the pending quantity is used as is. For source type 1 and destination 0 it is
                // multiplied by the item conversion factor and rounded to the purchase UOM
                // decimals; otherwise it is divided and rounded to the stock UOM decimals. Pending
                // 10 with factor 12 gives 120 in the first case and 0.83 at two decimals in the
                // second. Tables listed after commas are matched by equality in WHERE, so a detail
                // without its matching row is left out.
                SqlStatement = @"Select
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

         --and mmdetail.KITID=-1--Added by Arun on 11 Oct 2025 to Load only KIT Item not expanded 
           and p.ALLOCATIONNATURE = Dbiz.SELECTIONTYPE 
";
                // The stock position apply is left as a placeholder because its source differs by
                // database: Oracle reads a package function through table(), and other databases
                // call the function directly. Both versions restrict it to the header's OU, the
                // detail's item and SKU and the requested store, and the ISNULL defaults in the
                // select list make a missing stock row read as zero.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // The replacement text closes the apply's parentheses and names it sp, which
                    // the select list reads from; it also brings in the :storeid placeholder,
                    // which must stay in the text because storeid is among the named values filled
                    // later.
                    SqlStatement = SqlStatement.Replace(":repalcefieldschangeforSqlandoracle", " table( RESERVATIONSTOCKPOSITION_PKG.FNRESERVATIONSTOCKPOSITION(-1,-1,-1,-1,-1899997952,-1,-1) ) A WHERE A.OUID=headdoc.OUId and A.ITEMID=mmdetail.ItemId and A.SKUID=mmdetail.SKUID and A.STOREID in(:storeid))sp");
                    // On Oracle the RemainingPackQuantity column is always returned as 0.
                    SqlStatement = SqlStatement.Replace(":remainingpackquantity", "0");

                }
                else
                {
                    // Same apply as the Oracle branch, but calling the function directly instead
                    // of through table().
                    SqlStatement = SqlStatement.Replace(":repalcefieldschangeforSqlandoracle", "FNRESERVATIONSTOCKPOSITION(-1,-1,-1,-1,-1899997952,-1,-1) A WHERE A.OUID=headdoc.OUId and A.ITEMID=mmdetail.ItemId and A.SKUID=mmdetail.SKUID and A.STOREID in(:storeid))sp");
                    // Outside Oracle, RemainingPackQuantity is the converted pending quantity less
                    // the planned pack quantity already recorded for this detail and item, with no
                    // pack rows counting as zero. For example, pending 10 with matching UOM types
                    // and 4 already packed gives 6.
                    string packqty = @" CAST((case when sbizCLASS.UOMTYPE=Dbizclassvip.UOMTYPE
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
                    // The substituted expression refers to packqty, sbizCLASS, Dbizclassvip and
                    // the two UOM aliases of the outer query, so it only works inside this
                    // statement.
                    SqlStatement = SqlStatement.Replace(":remainingpackquantity", packqty);
                }
                // The fixed text ends with a line break after SELECTIONTYPE, so the appended
                // condition starts on its own line. A row qualifies when its pending OU equals
                // ouid or equals the OU of its own header.
                SqlStatement += @"and (p.OUID=:ouid or p.ouid=mmhead.ouid)";
				// Besides this item list, the fixed text limits items through the party item
				// table. When the destination type's ITEMFROMITEMPARTYONLY is 0 and the header
				// party is -1, the item and SKU must be listed for :partyid under the destination
				// module's item party type. Otherwise only the party item row with item and SKU -1
				// is joined.
				SqlStatement += @" and mmdetail.ITEMID in (:itemid) " + "\r\n";
                // Only rows with something still pending are read, so a fully used line never
                // reaches the spreading loop.
                SqlStatement += @" and P.PENDINGQUANTITY > 0 " + "\r\n";
                // The biztransactiontypes value is the quoted list built below. The fixed text
                // also requires each row's allocation nature to equal the destination type's
                // selection type.
                SqlStatement += @" and P.BIZTRANSACTIONTYPEID in (:biztransactiontypes) " + "\r\n";
                // The pending-date ordering is added for every database type. The
                // quantity spreading below takes rows in the order they are returned.
                SqlStatement += @" order by p.PENDINGDATE " + "\r\n";



                // On Oracle the date must go in as a quoted literal in that database's format, so
                // the placeholder is wrapped in quotes here before the named values go in, and the
                // later fill yields ':today' holding the dd-MMM-yyyy text.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // MMM takes the month abbreviation from the current culture, because no
                    // culture is passed to ToString.
                    TodayDate = Today.ToString("dd-MMM-yyyy");
                    SqlStatement = SqlStatement.Replace(":today", "':today'");
                }

                string[] FieldName;
                object[] FieldValue;

                // Only digits, commas, hyphens and whitespace are kept from ItemId. So "12, 15"
                // passes through unchanged and "12;x" becomes "12". A null ItemId stays null, and
                // an input with none of these characters becomes an empty string.
                string SafeItemId = ItemId == null ? null : new string(ItemId.Where(ch => char.IsDigit(ch) || ch == ',' || ch == '-' || char.IsWhiteSpace(ch)).ToArray());

                // Each name sits at the same index as its value in FieldValue, so adding a
                // placeholder means adding an entry to both arrays at the same position.
                FieldName = new string[] { "biztransactiontypeid", "storeid", "partyid", "today", "ouid", "itemid", "biztransactiontypes" };
                // partyid appears twice in the statement. In the rate column, when the header
                // party is -1 and partyid is not 0, the rate is the item party rate, else the
                // price list rate, else the detail's own foreign currency rate, each reduced by
                // the discount master percentage: a price list rate of 200 with a 10 percent
                // discount gives 180. The type list is quoted element by element after doubling
                // any single quote, so "5,7" becomes '5','7'. A null BizTransactionTypes throws on
                // this line.
                FieldValue = new object[] { DestinationBizTransactionTypeId, StoreId, PartyId, TodayDate, OUId, SafeItemId, "'" + BizTransactionTypes.Replace("'", "''").Replace(",", "','") + "'" };
                // From here on only the filled text is used; the version with placeholders is not
                // needed again.
                SqlStatement = CommonFunctionFrameDAL.ChangedByNamedParam(SqlStatement, FieldName, FieldValue);

                // Each row also carries MMDetailMaxPossibleTransactionQuantity. That is the
                // ordered quantity raised by the tolerance (type 1 as a percentage, type 2 as a
                // fixed amount, type 0 not at all), converted by the UOM factor, less the quantity
                // already consumed. With 100 ordered, a 5 percent tolerance and 30 consumed in
                // matching UOMs, it is 105 minus 30, which is 75.
                List<MMDetailDTO> tmpMMDetailModelList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<MMDetailDTO>(SqlStatement, LoginDTO);

                // Holds only the rows the loop keeps; the rest of the query result is dropped.
                List<MMDetailDTO> MMDetailDTOs = new List<MMDetailDTO>();

                // An empty result skips the loop and leads to the exception further down.
                if (tmpMMDetailModelList.Count != 0)
                {

                    // Rows come in pending date order, so the oldest pending lines are used up
                    // before newer ones.
                    for (int index = 0; index < tmpMMDetailModelList.Count; index++)
                    {
                        // The first row starts both comma lists and is compared with Qty directly
                        // as doubles, without the decimal cast applied to later rows.
                        if (index == 0)
                        {
                            DocumentId = Convert.ToString(tmpMMDetailModelList[index].DocumentId);
                            DocumentBizTransactionTypeId = Convert.ToString(tmpMMDetailModelList[index].DocumentBizTransactionTypeId);
                            // If the first row fits within Qty it keeps its own quantity.
                            // Otherwise its transaction, actual and good quantities are all cut to
                            // Qty. With Qty 2 and the first row pending 4, that row returns 2 and
                            // the check after the Add ends the loop.
                            if (tmpMMDetailModelList[index].MMDetailTransactionQuantity <= Qty)
                            {
                                TotalQty = tmpMMDetailModelList[index].MMDetailTransactionQuantity;
                            }
                            else
                            {
                                TotalQty = Qty;
                                // All three quantity fields of a cut row take the same value; the
                                // query had given them the same converted pending quantity.
                                tmpMMDetailModelList[index].MMDetailTransactionQuantity = Qty;
                                tmpMMDetailModelList[index].MMDetailTransactionActualQuantity = Qty;
                                tmpMMDetailModelList[index].MMDetailGoodQuantity = Qty;
                            }
                        }
                        else
                        {
                            // Later rows append their ids after a comma, so both strings keep one
                            // entry per kept row in the same order.
                            DocumentId = DocumentId + "," + Convert.ToString(tmpMMDetailModelList[index].DocumentId);
                            DocumentBizTransactionTypeId = DocumentBizTransactionTypeId + "," + Convert.ToString(tmpMMDetailModelList[index].DocumentBizTransactionTypeId);
                            // The decimal cast rounds away binary noise in the sum. With rows 0.1
                            // and 0.2 and Qty 0.3, the double sum 0.30000000000000004 becomes
                            // decimal 0.3, which does not exceed Qty, so the second row is kept in
                            // full and the equality check then stops the loop.
                            if ((decimal)(TotalQty + tmpMMDetailModelList[index].MMDetailTransactionQuantity) <= (decimal)Qty)
                            {
                                TotalQty = TotalQty + tmpMMDetailModelList[index].MMDetailTransactionQuantity;
                            }
                            else
                            {
                                // The overshooting row gets only what is left. With rows pending 4
                                // and 5 and Qty 7, the second row is cut from 5 to 3, so the
                                // returned rows carry 4 and 3.
                                SingleRowQty = Qty - TotalQty;
                                // Setting TotalQty this way makes it equal Qty, which is the
                                // condition the equality break below depends on.
                                TotalQty = Qty;
                                // The cut value replaces the row's transaction, actual and good
                                // quantities, just as for a cut first row.
                                tmpMMDetailModelList[index].MMDetailTransactionQuantity = SingleRowQty;
                                tmpMMDetailModelList[index].MMDetailTransactionActualQuantity = SingleRowQty;
                                tmpMMDetailModelList[index].MMDetailGoodQuantity = SingleRowQty;
                            }
                        }
                        // A row is added only after its quantities are settled, so a cut row is
                        // returned with the reduced values.
                        MMDetailDTOs.Add(tmpMMDetailModelList[index]);

                        // The loop stops when the totals agree as decimals. If Qty is more than the
                        // total pending, every row is returned with its full quantity. If Qty is
                        // zero or less, the first row is still added, because this check only runs
                        // after the Add.
                        if ((decimal)TotalQty == (decimal)Qty)
                        {
                            break;
                        }
                    }
                }

                // Child data is loaded only when at least one row was kept. Each helper gets the
                // comma list of document ids, and its result is filtered per line by detail id, so
                // child rows of those documents whose lines were not kept are simply never
                // matched.
                if (MMDetailDTOs.Count != 0)
                {
                    // When a helper returns nothing, its loop is skipped and each line keeps
                    // whatever array the query left on the DTO.
                    List<MMDetailProcessDTO> tmpMMDetailProcessModelList = new List<MMDetailProcessDTO>();
                    tmpMMDetailProcessModelList = GetSelectedMMDetailProcessWithItemAndQty(DocumentId, GenericLazyLoadingFrameDAL, CommonFunctionFrameDAL, LoginDTO);

                    if (tmpMMDetailProcessModelList.Count != 0)
                    {
                        for (int index = 0; index < MMDetailDTOs.Count; index++)
                        {
                            // Each line receives the process rows whose DocumentDetailId equals
                            // its MMDetailId; when none match, FindAll gives an empty list rather
                            // than null.
                            MMDetailDTOs[index].MMDetailProcessArray = tmpMMDetailProcessModelList.FindAll(DTO => DTO.DocumentDetailId == MMDetailDTOs[index].MMDetailId);
                        }
                    }

                    List<MMScheduleDTO> tmpMMDetailScheduleModelList = new List<MMScheduleDTO>();
                    // Schedules are matched to lines the same way, on DocumentDetailId against
                    // MMDetailId.
                    tmpMMDetailScheduleModelList = GetSelectedMMDetailScheduleWithItemAndQty(DocumentId, GenericLazyLoadingFrameDAL, CommonFunctionFrameDAL, LoginDTO);
                    if (tmpMMDetailScheduleModelList.Count != 0)
                    {
                        for (int index = 0; index < MMDetailDTOs.Count; index++)
                        {
                            MMDetailDTOs[index].MMScheduleArray = tmpMMDetailScheduleModelList.FindAll(delegate(MMScheduleDTO ScheduleDTO) { return ScheduleDTO.DocumentDetailId == MMDetailDTOs[index].MMDetailId; });
                        }
                    }

                    List<MMParameterDTO> tmpMMDetailParameterModelList = new List<MMParameterDTO>();
                    // Parameters follow the same pattern, matched on DocumentDetailId.
                    tmpMMDetailParameterModelList = GetSelectedMMDetailParameterWithItemAndQty(DocumentId, GenericLazyLoadingFrameDAL, CommonFunctionFrameDAL, LoginDTO);
                    if (tmpMMDetailParameterModelList.Count != 0)
                    {
                        for (int index = 0; index < MMDetailDTOs.Count; index++)
                        {
                            MMDetailDTOs[index].MMParameterArray = tmpMMDetailParameterModelList.FindAll(delegate(MMParameterDTO ParameterDTO) { return ParameterDTO.DocumentDetailId == MMDetailDTOs[index].MMDetailId; });
                        }
                    }

                    List<CostCenterAllocationDTO> tmpMMDetailCostCenterAllocDTOList = new List<CostCenterAllocationDTO>();
                    // The cost center helper takes only the document ids and the login, not the
                    // shared DAL objects, and its rows are matched on
                    // CostCenterAllocationObjectId.
                    tmpMMDetailCostCenterAllocDTOList = GetSelectedMMDetailCostCenterAllocationForQty(DocumentId, LoginDTO);
                    if (tmpMMDetailCostCenterAllocDTOList.Count != 0)
                    {
                        for (int index = 0; index < MMDetailDTOs.Count; index++)
                        {
                            MMDetailDTOs[index].MMCostCenterAllocationArray = tmpMMDetailCostCenterAllocDTOList.FindAll(delegate(CostCenterAllocationDTO CostCenterAllocDTO) { return CostCenterAllocDTO.CostCenterAllocationObjectId == MMDetailDTOs[index].MMDetailId; });
                        }
                    }

                    List<LotDetailDTO> tmpMMDetailLotDetailDTOList = new List<LotDetailDTO>();
                    // Lot details also take the comma list of transaction type ids, which was
                    // built in step with DocumentId, and are matched on LotDetailObjectId.
                    tmpMMDetailLotDetailDTOList = GetSelectedMMDetailLotDetailForQty(DocumentBizTransactionTypeId, DocumentId, GenericLazyLoadingFrameDAL, CommonFunctionFrameDAL, LoginDTO);
                    if (tmpMMDetailLotDetailDTOList.Count != 0)
                    {
                        for (int index = 0; index < MMDetailDTOs.Count; index++)
                        {
                            MMDetailDTOs[index].MMLotDetailArray = tmpMMDetailLotDetailDTOList.FindAll(delegate(LotDetailDTO LotDTO) { return LotDTO.LotDetailObjectId == MMDetailDTOs[index].MMDetailId; });
                        }
                    }

                    List<PackDetailDTO> tmpMMDetailPackDetailDTOList = new List<PackDetailDTO>();
                    // Pack details take the same two lists as the lot helper, without the DAL
                    // objects, and are matched on PackDetailObjectId.
                    tmpMMDetailPackDetailDTOList = GetSelectedMMDetailPackDetailForQty(DocumentBizTransactionTypeId, DocumentId, LoginDTO);
                    if (tmpMMDetailPackDetailDTOList.Count != 0)
                    {
                        for (int index = 0; index < MMDetailDTOs.Count; index++)
                        {
                            MMDetailDTOs[index].MMPackDetailArray = tmpMMDetailPackDetailDTOList.FindAll(delegate(PackDetailDTO PackDTO) { return PackDTO.PackDetailObjectId == MMDetailDTOs[index].MMDetailId; });
                        }
                    }
                }
                else if (MMDetailDTOs.Count == 0)
                {
                    // This branch is reached only when the query returned no rows, because the
                    // loop always adds at least the first row it sees. The error message chosen
                    // depends on whether PartyId is 0.
                    if (PartyId == 0)
                    {
                        throw new MethodNotAllowedException(ExceptionMessages.UNID0190);
                    }
                    if (PartyId != 0)
                    {
                        throw new MethodNotAllowedException(ExceptionMessages.UNID0189);
                    }
                }
                // The returned list holds the same DTO objects the query produced, with quantities
                // possibly reduced and child arrays attached.
                return MMDetailDTOs;
            }
            catch (Exception ExceptionObj)
            {
                // Every exception passes through here and is thrown again, including the two
                // raised just above for an empty result and any failure from the query or the
                // helpers.
                throw ExceptionObj;
            }
            finally
            {
                // Both references are cleared on every exit, after the return value or exception
                // has already been set.
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
    }
}
