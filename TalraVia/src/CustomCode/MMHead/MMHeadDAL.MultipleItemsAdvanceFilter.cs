/*
 * Loads the pending lines of earlier documents for one item so they can be pulled into a
 * destination document of the given business transaction type, together with each line's
 * processes, schedules, parameters, cost center allocations, lots and pack details. It first reads
 * how the destination type chooses its source documents. It then builds one large SQL text in
 * stages: database-specific fragments replace placeholders, named values are substituted, and the
 * advance filter from CriteriaDTO is appended last. The rows map onto MMDetailDTO objects, and for
 * each row the GetSelected helpers are called with the same lazy-loading DAL and common-function
 * objects to fill the child arrays. An empty result becomes a MethodNotAllowedException, and its
 * message depends on whether a party was given.
 */
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Event;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using System;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.CostCenterAllocation;
using TalraVia.DTO.LotDetail;
using TalraVia.DTO.Pack;




namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {
              
        #region Stock Expansion & Promotion Start
        /* To fetch items along with stuff,parameters,process and lot on click of Get Multiple Items button on VIP */
        private System.Collections.Generic.List<TalraVia.DTO.MMHead.MMDetailDTO> GetMultipleItemsForDocumentsAdvanceFilter(int OUId, int StoreId, int DestinationBizTransactionTypeId, string ItemId, int PartyId, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Declared outside the try and assigned inside it, so the finally block can clear it
            // even if construction fails. Once built, the same instance serves the type lookup,
            // the main query and every child fetch in the loop.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingDAL = null;
            // Created once and reused throughout: it fills the named placeholders in the main
            // query, and it is handed to every GetSelected helper called in the loop.
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Built up in stages below, with each stage appending to or replacing text in this
            // string. Placeholder replacement, named substitution and the advance filter must
            // therefore run in the order shown.
            string sqlqueryMaterial = "";
            string Today = "";
            // Only the date part of the local clock is kept, so the effective-date checks compare
            // against the current day and not the current time.
            DateTime th = DateTime.Now.Date;
            // Used as the :today value for the VIP and price list effective-date ranges. It is
            // formatted as yyyy/MM/dd here, and the Oracle branch later reformats it.
            Today = Convert.ToDateTime(th).ToString("yyyy/MM/dd");
            // Exceptions raised inside, including the deliberate one for an empty result, go
            // through the catch below. The finally block then clears the two helper references
            // whether the method returns or throws.
            try
            {
                // Constructed from the caller's LoginDTO, with the two boolean arguments passed as
                // they stand. This one object runs the lookup query, the main query and, through
                // the helpers, every child query.
                GenericLazyLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                // Holds the destination type's selection settings. It stays empty when no row
                // matches DestinationBizTransactionTypeId, and then no source-type clause is
                // appended later.
                List<BIZTransactionTypeDTO> lstBizType = new List<BIZTransactionTypeDTO>();
                // Reads three settings of the destination transaction type: the selection-from
                // type, the class id and the biz transaction id. The column aliases match the
                // BIZTransactionTypeDTO property names, which lets the rows map onto that DTO.
                string queryExpandType = "SELECT A.SELECTIONFROMTYPE as BIZTransactionTypeSelectionFromType,"
                             + "A.SELECTIONCLASSID as BIZTransactionTypeClassId,A.SELECTIONBIZTRANSACTIONID as BIZTransactionId "
                             + "FROM MBIZTRANSACTIONTYPE A WHERE A.BIZTRANSACTIONTYPEID=" + DestinationBizTransactionTypeId + "";
                // The lookup must run before the main query is finished, because its result
                // decides which source-type restriction is appended to the text.
                lstBizType = GenericLazyLoadingDAL.ExceuteSelectQuery<BIZTransactionTypeDTO>(queryExpandType, LoginDTO, -1, -1);

                // Holds the detail id of the row being expanded in the loop. It stays -1 only
                // until the first row is reached.
                int MMDetailId = -1;

                // The query starts from the pending rows P and joins each one to its detail line,
                // header, item, UOMs, prices and stock. Quantities are converted between the
                // source and destination class UOMTYPE. Equal types keep PENDINGQUANTITY as it is.
                // Source 1 to destination 0 multiplies by the item conversion factor and rounds to
                // the purchase UOM decimals. Any other mismatch divides by the factor and rounds
                // to the stock UOM decimals. Example: pending 5, factor 12 and two purchase
                // decimals give 60.00, while 60 converted the other way gives 5. The
                // TransactionUOM id, code, name and decimals follow the same choice.
                sqlqueryMaterial =
                            "Select" 
                        + " distinct p.objectid as MMDetailId,"
                             + " p.PENDINGDATE  as PendDate,"
                              + "p.OBJECTHEADERID  as DocumentId," 
                              + "mmhead.BizTransactionTypeId as DocumentBizTransactionTypeId,"
                              + "mmhead.DUTYPAIDBILLNUMBER AS DocumentDutyPaidBillNumber,"
                              + "mmhead.DutyPaidBillDate AS DocumentDutyPaidBillDate,"
                              + "mmhead.BILLTOADDRESSID AS DocumentBillToAddressId,"
                              + "mmhead.SHIPTOADDRESSID AS DocumentShipToAddressId,"
                              + "p.DOCUMENTNUMBER AS DocumentNumber,"
                            + "mmdetail.SLNO as MMDetailSlNo,"
                            + "mmdetail.ITEMALIASID as ItemAliasId,"
                            + "mmdetail.FREEFORDOCUMENTDETAILID as FreeForDocumentDetailId,"
                            + "p.ITEMID as ItemId,"
                            + "item.ITEMCODE as ItemCode,"
                            + "item.ISEXPIRYTRACKINGREQUIRED as ItemIsExpirytrackingRequired,"
                            + "item.ITEMNAME AS ItemName,"
                            + "item.ISPREPAID AS IsPrepaid,"
                            + "item.NOOFPERIODS as NoOfPeriods,"
                            + "item.DEFERALPLANID AS DeferalPlanId,"
                            + "item.MAXIMUMDISCOUNTPERCENTAGE as MaxDiscPercentage,"
                            + "item.PACKSETID AS ItemPackSetId,"
                            + "item.QUALITYPARAMETERSETID AS ItemQualityParameterSetId,"
                            + "CAST(item.WEIGHT AS DOUBLE PRECISION) AS ItemWeight,"
                            + "item.TolleranceType AS ItemTolleranceType,"
                            + "item.SAMPLESPERCENTAGE AS ItemSamplesPer,"
                            + "CAST(item.TOLLERANCEVALUE AS DOUBLE PRECISION) AS ItemTolleranceValue,"
                            + "item.MaterialAccountId AS ItemMaterialAccountId,"
                            + "materialaccount.MaterialAccountName AS ItemMaterialAccountName,"
                            + "item.IsFreeApplicable AS ItemIsFreeApplicable,"
                            + "item.IsBatchStock AS ItemIsBatchStock,"
                            + "item.IsUniqueBatch as ItemIsUniqueBatch,"
                            + "item.IsPackingsDetailsRequired AS ItemIsPackingsDetailsRequired,"
                            + "item.UOMSetId AS ItemUOMSetId,"
                            + "item.LeadTime AS ItemLeadTime,"
                            + "item.DefaultCmsId AS ItemDefaultCmsId,"
                            + "item.IsStockPosting AS ItemIsStockPosting,"
                            + "item.PriceCategoryId as PriceCategoryId,"
                            + "CAST(item.LastPurchaseRate AS DOUBLE PRECISION) AS ItemLastPurchaseRate,"
                            + "p.SKUID as SKUId,"
                            + "sku.SKUNAME AS SKUName,"
                            + "sku.SKUCODE AS SKUCode,"
                            + "sku.COUNTID AS SKUCountId,"
                            + "sku.NETWEIGHT AS SKUNetWeight,"
                            + "mcount.COUNTNAME AS SKUCountName,"
                            + "sku.COLORID AS SKUColorId,"
                            + "mmdetail.PRODUCTDESCRIPTION as MMDetailProductDescription,"

                            //source biz class UOM Type and destination biz class UOM Type
                            + "sbiz.BIZTRANSACTIONCLASSID as SBizClassId,"
                            + "Dbizclassvip.BIZTRANSACTIONCLASSID as DBizClassId,"
                            + "item.PURCHASEUOMID as PURUomId,"
                            + "item.STOCKUOMID as STKUomId,"
                            + "item.CONVERSIONFACTOR as ItConvFactor,"
                            + "Dbizclassvip.moduleid as DBIZModuleId ,"
                            + "sbizCLASS.UOMTYPE as SourceBIZClassUOMType,"
                            + "Dbizclassvip.UOMTYPE as DestBIZClassUOMType,"                  
                            + "case when sbizCLASS.UOMTYPE=Dbizclassvip.UOMTYPE"
                            + "  then"
                            + "  CAST(P.PENDINGQUANTITY AS DOUBLE PRECISION)"
                            + "  else"
	                       + "	    case when sbizCLASS.UOMTYPE=1 and Dbizclassvip.UOMTYPE=0"
	                       + "	    then"
	                       + "	    ROUND(CAST(P.PENDINGQUANTITY * item.conversionfactor as DOUBLE PRECISION),PURCHASEUOM.NOOFDECIMALS)"
	                       + "	    else "
	                       + "	    ROUND(CAST(P.PENDINGQUANTITY / item.conversionfactor as DOUBLE PRECISION),STOCKUOM.NOOFDECIMALS)"
	                       + "	    end "
                            + "  end as MMDetailTransactionQuantity,"


                            + "case when sbizCLASS.UOMTYPE=Dbizclassvip.UOMTYPE"
                            + "  then"
                            + "  CAST(P.PENDINGQUANTITY AS DOUBLE PRECISION)"
                            + "  else"
	                       + "	    case when sbizCLASS.UOMTYPE=1 and Dbizclassvip.UOMTYPE=0"
	                       + "	    then"
	                       + "	    ROUND(CAST(P.PENDINGQUANTITY * item.conversionfactor as DOUBLE PRECISION),PURCHASEUOM.NOOFDECIMALS)"
	                       + "	    else "
	                       + "	    ROUND(CAST(P.PENDINGQUANTITY / item.conversionfactor as DOUBLE PRECISION),STOCKUOM.NOOFDECIMALS)"
	                       + "	    end "
                            + "  end as MMDetailTransactionActualQuantity,"
                            + "case when sbizCLASS.UOMTYPE=Dbizclassvip.UOMTYPE"
                            + "  then"
                            + "  CAST(P.PENDINGQUANTITY AS DOUBLE PRECISION)"
                            + "  else"
	                       + "	    case when sbizCLASS.UOMTYPE=1 and Dbizclassvip.UOMTYPE=0"
	                       + "	    then"
	                       + "	    ROUND(CAST(P.PENDINGQUANTITY * item.conversionfactor as DOUBLE PRECISION),PURCHASEUOM.NOOFDECIMALS)"
	                       + "	    else "
	                       + "	    ROUND(CAST(P.PENDINGQUANTITY / item.conversionfactor as DOUBLE PRECISION),STOCKUOM.NOOFDECIMALS)"
	                       + "	    end "
                            + "end-(case when ISNULL(nxtbiztype.BiztransactionTypeid,-1)=-1 then 0 else 0  end) as MMDetailActualQuantity,"

                            + "(case when sbizCLASS.UOMTYPE=Dbizclassvip.UOMTYPE then 1.0"
                            + " else case when sbizCLASS.UOMTYPE=1 and Dbizclassvip.UOMTYPE=0 then item.conversionfactor else 1.0 / item.conversionfactor end end) * "
                            + "(case item.TOLLERANCETYPE"
                   + "             WHEN 0 THEN  P.QUANTITY  "
                   + "             WHEN 1 THEN  P.QUANTITY+ ( P.QUANTITY*(ITEM.TOLLERANCEVALUE/100)) "
                   + "             WHEN 2 THEN P.QUANTITY+ITEM.TOLLERANCEVALUE END)-   "
                            + "        (case when sbizCLASS.UOMTYPE=Dbizclassvip.UOMTYPE"
                            + "           then"
                            + "           CAST((P.QUANTITY-P.PENDINGQUANTITY) AS DOUBLE PRECISION)"
                            + "           else"
	                       + "	        case when sbizCLASS.UOMTYPE=1 and Dbizclassvip.UOMTYPE=0"
	                       + "	        then"
	                       + "	        ROUND(CAST((P.QUANTITY-P.PENDINGQUANTITY) * item.conversionfactor as DOUBLE PRECISION),PURCHASEUOM.NOOFDECIMALS)"
	                       + "	        else "
	                       + "	        ROUND(CAST((P.QUANTITY-P.PENDINGQUANTITY) / item.conversionfactor as DOUBLE PRECISION),STOCKUOM.NOOFDECIMALS)"
	                       + "	        end "
                            + "   end) as MMDetailMaxPossibleTransactionQuantity,"

                         + " case"
                         + "        When SBIZ.ISGOODQUANTITY=0 then CAST(mmdetail.GOODQUANTITY  AS DOUBLE PRECISION)"
                         + "        else CAST(p.pendingquantity AS DOUBLE PRECISION)"
                    + "        end  as MMDetailGoodQuantity,"

                         + "case when sbizCLASS.UOMTYPE=Dbizclassvip.UOMTYPE"
                         + "       then"
                         + "       mmdetail.TRANSACTIONUOMID"
                        + "       else"
                        + "	    case when Dbizclassvip.UOMTYPE=0 "
                        + "		    then purchaseuom.uomid"
                        + "	    else STOCKUOM.UOMID"
                        + "	    end "
                        + "       end as TransactionUOMId,"

                        + "       case when sbizCLASS.UOMTYPE=Dbizclassvip.UOMTYPE"
                        + "       then"
                        + "       uom.UOMCODE"
                       + "       else"
                       + "	    case when Dbizclassvip.UOMTYPE=0 "
                       + "		    then purchaseuom.UOMCODE"
                       + "	    else STOCKUOM.UOMCODE"
                       + "	    end "
                       + "       end as TransactionUOMCode,"

                       + "       case when sbizCLASS.UOMTYPE=Dbizclassvip.UOMTYPE"
                       + "       then"
                       + "      uom.UOMNAME"
                      + "       else"
                      + "	    case when Dbizclassvip.UOMTYPE=0 "
                      + "		    then purchaseuom.UOMNAME"
                      + "	    else STOCKUOM.UOMNAME"
                      + "	    end "
                      + "       end as TransactionUOMName,"

                      + "       case when sbizCLASS.UOMTYPE=Dbizclassvip.UOMTYPE"
                      + "       then"
                      + "       uom.NOOFDECIMALS"
                     + "       else"
                     + "	    case when Dbizclassvip.UOMTYPE=0 "
                     + "		    then purchaseuom.NOOFDECIMALS"
                     + "	    else STOCKUOM.NOOFDECIMALS"
                     + "	    end "
                     + "       end as TransactionUOMNoOfDecimals,"

                     + "       mmdetail.ItemExcessType AS MMDetailItemExcessType,"
                     + "       CAST(mmdetail.ITEMEXCESSPERCENTAGE AS DOUBLE PRECISION) as MMDetailItemExcessPercentage,"
                     + "       mmdetail.QUANTITYCONVERSIONTYPE as MMDetailQuantityConversionType,"
                     + "       CAST(mmdetail.QUANTITYCONVERSION AS DOUBLE PRECISION) as MMDetailQuantityConversion,"
                     + "       mmdetail.STOCKPOSTTYPE as MMDetailStockPostType,"
                     + "       CAST(ISNULL(sp.QUANTITY,0)  AS DOUBLE PRECISION) as MMDetailItemPostedQuantity,"
                     + "       CAST(ISNULL(sp.StockPositionTotalQuantity ,0)  AS DOUBLE PRECISION) as StockPositionTotalQuantity,"
                     + "       CAST(ISNULL(sp.StockPositionReservedQuantity,0)  AS DOUBLE PRECISION) as StockPositionReservedQuantity,"
                     + "       CAST(ISNULL(sp.StockPositionReservedFor,0)  AS DOUBLE PRECISION) as StockPositionReservedFor,"
                     + "       CAST(ISNULL(sp.StockPositionReservedOthers,0)  AS DOUBLE PRECISION) as StockPositionReservedOthers,"
                     + "       CAST(ISNULL(sp.StockPositionOpenQuantity,0)  AS DOUBLE PRECISION) as StockPositionOpenQuantity,"
                     + "       CAST(ISNULL(sp.StockPositionAvailableQuantity ,0)  AS DOUBLE PRECISION) as StockPositionAvailableQuantity,"
                     + "      CAST(mmdetail.PACKQUANTITY AS DOUBLE PRECISION) as MMDetailPackQuantity,"
                     + "      mmdetail.PACKID as PackId,"
                     + "       pack.PACKCODE AS PackCode,"
                     + "       pack.PACKNAME AS PackName,"
                    + "      CAST(pack.CONVERSIONFACTOR AS DOUBLE PRECISION) AS PackConversionFactor,"
                     + "       pack.CONVERSIONTYPE AS PackConversionType,"
                     + " CAST(mmdetail.TRANSACTIONRATE AS DOUBLE PRECISION) as MMDetailTransactionRate,"
                     + "       mmdetail.TRANSACTIONRATEUOMID as TransactionRateUOMId,"
                     + "       uom.UOMCODE AS TransactionRateUOMCode,"
                     + "       uom.UOMNAME AS TransactionRateUOMName,"
                     + " mmdetail.RATECONVERSIONTYPE as MMDetailRateConversionType,"
                    + " CAST(mmdetail.RATECONVERSION AS DOUBLE PRECISION)as MMDetailRateConversion,"
                     + "      CAST(mmdetail.RATEFC AS DOUBLE PRECISION) as MMDetailFinalRateFC,"

                     + "CAST(CASE When mmhead.PARTYID = -1 AND :partyid <> 0 THEN"
                               + "         (CASE WHEN ISNULL(VIP.RATE,0) != 0 then "
                               + "                 ( CASE WHEN isnull(dp.discountpercentage,0) != 0 THEN VIP.RATE - (VIP.RATE * (dp.discountpercentage/100.00))  else VIP.RATE end ) else"

                               + "					CASE WHEN ISNULL(vp.rate, 0) !=0 THEN "
                               + "						( CASE WHEN isnull(dp.discountpercentage,0) != 0 THEN vp.rate - (vp.rate * (dp.discountpercentage/100.00))  else vp.rate end ) else"
                             + "						CASE WHEN mmdetail.RATEFC !=0 then "
                               + "							( CASE WHEN isnull(dp.discountpercentage,0) != 0 THEN mmdetail.RATEFC - (mmdetail.RATEFC * (dp.discountpercentage/100.00))  else mmdetail.RATEFC end ) else 0"
                               + "    end end end)"

                               + "else	"
                              + "mmdetail.RATEFC end AS DOUBLE PRECISION) as MMDetailRateFC,"

                              + "mmdetail.TRANSACTIONCURRENCYID as TransactionCurrencyId,"
                              + "currency.CURRENCYCODE AS TransactionCurrencyCode,"
                              + "currency.CURRENCYDECIMAL AS TransactionCurrencyCurrencyDecimal,"
                              + "CAST(mmdetail.TRANSACTIONCURRENCYCONVERSION AS DOUBLE PRECISION) as MMDetailTransactionCurrencyConversion,"
                              + "CAST(mmdetail.RATE AS DOUBLE PRECISION) as MMDetailRate,"
                              + "CAST(mmdetail.DISCOUNTPERCENTAGE AS DOUBLE PRECISION)as MMDetailDiscountPercentage,"
                              + "CAST(mmdetail.DISCOUNTAMOUNT AS DOUBLE PRECISION) as MMDetailDiscountAmount,"
                              + "CAST(mmdetail.ITEMBASICCOST AS DOUBLE PRECISION) as MMDetailItemBasicCost,"
                              + "CAST(mmdetail.ITEMMINUS AS DOUBLE PRECISION) as MMDetailItemMinus,"
                              + "CAST(mmdetail.ITEMPLUS AS DOUBLE PRECISION) as MMDetailItemPlus,"
                              + "CAST(mmdetail.ITEMOTHERMINUS AS DOUBLE PRECISION) as MMDetailItemMotherMinus,"
                              + "CAST(mmdetail.ITEMOTHERPLUS AS DOUBLE PRECISION)as MMDetailItemMotherPlus,"
                              + "CAST(mmdetail.ITEMNETVALUE AS DOUBLE PRECISION)as MMDetailItemNetValue,"
                              + "CAST(mmdetail.ITEMREALISATIONVALUE AS DOUBLE PRECISION) as MMDetailItemRealisationValue,"
                              + "CAST(mmdetail.ITEMNETCOST AS DOUBLE PRECISION) as MMDetailItemNetCost,"
                              + "CAST(mmdetail.ITEMPOSTEDCOST AS DOUBLE PRECISION)as MMDetailItemPostedCost,"
                              + "mmdetail.REMARKS as MMDetailRemarks,"
                              + "mmdetail.ACCOUNTID as AccountId,"
                              + "account.ACCOUNTCODE AS AccountCode,"
                              + "account.ACCOUNTNAME AS AccountName,"
                              + "account.ACCOUNTGROUPID AS AccountAccountGroupId,"
                              + "account.BILLALLOCATIONTYPE AS AccountBillAllocationType,"
                              + "account.ISTDSAPPLICABLE AS AccountIsTDSApplicable,"
                              + "mmdetail.KITTYPE AS MMDetailKitType,"
                              + "mmdetail.KitId AS MMDetailKitId,"
                              + "mmdetail.IsGeneratedLine AS MMDetailIsGeneratedLine,"
                              + "CAST(mmdetail.ItemGrossWeight AS DOUBLE PRECISION) as MMDetailItemGrossWeight,"
                              + "CAST(mmdetail.ITEMBASICVALUE AS DOUBLE PRECISION) as MMDetailItemBasicValue,"
                              + "mmdetail.LOADINGSLIPID as MMDetailLoadingSlipId,"
                              + "mmdetail.GRACEDAYS as MMDetailGraceDays,"
                              + "mmdetail.DOCUMENTSTATUS as MMDetailDocumentStatus,"
                              + "mmdetail.REQUIREDDELIVERYDATE as MMDetailRequiredDeliveryDate,"
                              + "mmdetail.PLANDELIVERYDATE as MMDetailPlanDeliveryDate,"
                              + "mmdetail.ROUTINGID as MMDetailRoutingId,"
                              + "mmdetail.DETAILCHARGESID as MMDetailDetailChargesId,"
                              + "CAST(P.REJECTEDQUANTITY AS DOUBLE PRECISION) as MMDetailRejectedQuantity,"
                              + "CAST(P.REWORKQUANTITY AS DOUBLE PRECISION) as MMDetailReworkQuantity,"
                              + "CAST(P.OTHERQUANTITY AS DOUBLE PRECISION) as MMDetailOtherQuantity,"
                              + "p.DOCUMENTNUMBER  as PreviousDocumentNumber,"
                              + "p.DOCUMENTDATE    as PreviousDocumentDate,"
                              + "p.objectheaderid as PreviousDocumentId,"
                              + "p.OBJECTID       as PreviousDocumentDetailId,"
                              + "pp.DOCUMENTNUMBER  as PreviousPreviousDocumentNumber,"
                              + "pp.DOCUMENTDATE    as PreviousPreviousDocumentDate,"
                              + "pp.objectheaderid as PreviousPreviousDocumentId,"
                              + "pp.OBJECTID       as PreviousPreviousDocumentDetailId,"
                              + "mmdetail.VARIANCETYPE as MMDetailVarianceType,"
                              + "P.ALLOCATIONID as LoadFromAllocationId,"
                              + "CAST(mmdetail.DUTYAMOUNT AS  DOUBLE PRECISION) as MMDetailDutyAmount,"
                              + "CAST(mmdetail.BALANCEQUANTITY AS  DOUBLE PRECISION) as MMDetailBalanceQuantity,"
                              + "CAST(mmdetail.BALANCEDUTY AS  DOUBLE PRECISION) as MMDetailBalanceDuty,"
                              + "mmdetail.ALLOTEDDOCUMENTDETAILID as AllotedDocumentDetailId,"
                              + "CAST(mmdetail.ITEMGROSSVALUE AS  DOUBLE PRECISION) as MMDetailItemGrossValue,"
                              + "CAST(mmdetail.ITEMGROSSVALUEFC AS  DOUBLE PRECISION) AS MMDetailItemGrossValueFC,"
                              + "CAST(mmdetail.ITEMBASICVALUEFC AS  DOUBLE PRECISION) as MMDetailItemBasicValueFC,"
                              + "CAST(mmdetail.ITEMAMOUNTPLUSFC AS  DOUBLE PRECISION) as MMDetailItemAmountPlusFC,"
                              + "CAST(mmdetail.ITEMAMOUNTMINUSFC AS  DOUBLE PRECISION) as MMDetailItemAmountMinusFC,"
                              + "CAST(mmdetail.ITEMOTHERAMOUNTPLUSFC AS  DOUBLE PRECISION) as MMDetailItemOtherAmountPlusFC,"
                              + "CAST(mmdetail.ITEMOTHERAMOUNTMINUSFC AS  DOUBLE PRECISION) as MMDetailItemOtherAmountMinusFC,"
                              + "CAST(mmdetail.ITEMCOSTVALUE AS  DOUBLE PRECISION) as MMDetailItemCostValue,"
                              + "CAST(mmdetail.ITEMNETWEIGHT AS  DOUBLE PRECISION)as MMDetailItemNetWeight,"
                              + "CAST(mmdetail.ITEMTAREWEIGHT AS  DOUBLE PRECISION)as MMDetailItemTareWeight,"
                              + "CAST(mmdetail.ITEMCOSTVALUEFC AS  DOUBLE PRECISION) as MMDetailItemCostValueFC,"
                              + "CAST(mmdetail.ITEMREALISATIONVALUEFC AS  DOUBLE PRECISION) as MMDetailItemRealisationValueFC,"
                              + "CAST(mmdetail.ITEMNETVALUEFC AS  DOUBLE PRECISION) as MMDetailItemNetValueFC,"
                              + "mmdetail.QUALITYRECORDTYPE as MMDetailQualityRecordType,"
                              + "mmdetail.NUMBEROFSAMPLES as MMDetailNumberOfSamples,"
                              + "mmdetail.QUALITYSTATUS as MMDetailQualityStatus,"
                              + "CAST(mmdetail.QUALITYDEBITRATE AS  DOUBLE PRECISION) as MMDetailQualityDebitRate,"
                              + "CAST(mmdetail.QUALITYCREDITRATE AS  DOUBLE PRECISION) as MMDetailQualityCreditRate,"
                              + "mmdetail.QUALITYREMARKS as MMDetailQualityRemarks,"
                              + "mmdetail.DRCRSTATUS as MMDetailDrCrStatus,"
                              + "mmdetail.DRCRNOTEID as DrCrNoteId,"
                              + "voucher.VOUCHERNUMBER AS DrCrNoteNumber,"
                              + "mmdetail.GATEENTRYID as GateEntryId,"
                              + "gateentry.GATEENTRYNUMBER AS GateEntryNumber,"
                              + "mmdetail.ISFORECASTCONSUME as MMDetailIsForecastConsume,"
                              + "CAST(mmdetail.FORECASTCONSUMEDQUANTITY AS  DOUBLE PRECISION) as MMDetailForecastConsumedQuantity,"
                              + "mmdetail.EXCISEREGISTERID as ExciseRegisterId,"
                              + "exciseregister.EXCISEREGISTERNAME AS ExciseRegisterName,"
                              + "mmdetail.EXCISEREGISTERLASTNO as MMDetailExciseRegisterLastNo,"
                              + "mmdetail.EXCISEREGISTERPAGENO as MMDetailExciseRegisterPageNo,"
                              + "CAST(ISNULL(sp.REJECTEDQUANTITY,0)  AS  DOUBLE PRECISION) as StockRejectedQuantity,"
                              + "CAST(ISNULL(sp.REWORKQUANTITY,0)  AS  DOUBLE PRECISION) as  StockReworkQuantity,"
                              + "CAST(ISNULL(sp.OTHERQUANTITY,0) AS  DOUBLE PRECISION) as StockOtherQuantity,"
                              + "mmdetail.ALLOCATIONID as AllocationId,"
                              + "mallocation.ALLOCATIONNAME AS AllocationName,"
                              + "mmdetail.APPLICABLEFROM as MMDetailApplicableFrom,"
                              + "mmdetail.APPLICABLETO as MMDetailApplicableTo,"
                              + "mmdetail.PROCESSEDTILL as MMDetailProcessedTill,"
                              + "mmdetail.BILLINGTYPE as MMDetailBillingType,"
                              + "mmdetail.FREQUENCY as MMDetailFrequency,"
                              + "mmdetail.PRICETYPE as MMDetailPriceType,"
                              + "mmdetail.PREPOSTTYPE as MMDetailPrePostType,"
                              + "mmdetail.PARTIALPERIOD as MMDetailPartialPeriod,"
                              + "mmdetail.PRICEPLANID as MMDetailPricePlanId,"
                              + "mmdetail.PRICEFIXTYPE as MMDetailPriceFixType,"
                              + "mmdetail.STOREID as StoreId,"
                              + "store.STORECODE AS StoreCode,"
                              + "store.STORENAME AS StoreName,"
                              + "mmdetail.DELIVERYTIME AS DeliveryTime,"
                              + "mmdetail.DELIVERYTYPE AS MMDetailDeliveryType,"
                              + "mmdetail.ISFREE AS MMDetailIsFree,"

                              + "CAST(isnull(mmdetail.MRPRATE,0) AS DOUBLE PRECISION) as MMDetailMRPRate,"
                              + "CAST(ISNULL(VIP.RATE,0) AS DOUBLE PRECISION) as VIPRate,"

                              + "CAST(ISNULL(vp.basicpurchaserate,0)  AS DOUBLE PRECISION) as PriceListPurchaseRate,"
                              + "CAST(ISNULL(vp.basicSalesrate,0) AS DOUBLE PRECISION) as PriceListSalesRate,"
                              + "CAST(ISNULL(vp.rate, 0) AS DOUBLE PRECISION) as PriceListRate,"
                              + "CAST(ISNULL(vp.discountpercent, 0) AS DOUBLE PRECISION) as PriceListDiscountPercent,"
                              + "CAST(ISNULL(vp.discountamount, 0) AS DOUBLE PRECISION) as PriceListDiscountAmount,"
                              + "CAST(ISNULL(vp.netrate, 0 ) AS DOUBLE PRECISION) as PriceListNetRate,"

                              + "CAST(isnull(dp.discountpercentage,0) AS DOUBLE PRECISION) as DiscountMasterPercentage,"

                              + "mmdetail.INTEROUID AS InterOUId,"
                              + "mmdetail.LOTID AS LotId,"
                              + "lot.LOTNUMBER AS LotNumber,"
                              + "MOU.ORGANIZATIONUNITNAME AS InterOUName,"
                              + "mmdetail.SERVICERULEID AS ServiceRuleId,"
                              + "srv.SERVICERULECODE AS ServiceRuleCode,"
                              + "srv.SERVICERULENAME AS ServiceRuleName,"
                              + "mmdetail.RECOVERYTYPE AS MMDetailRecoveryType,"
                              + "CAST(mmdetail.RECOVERYPERCENTAGE AS  DOUBLE PRECISION) AS MMDetailRecoveryPercentage,"
                              + "CAST(mmdetail.RECOVERYVALUE AS  DOUBLE PRECISION) AS MMDetailRecoveryValue,"
                              + "mmdetail.LEADID AS LeadId,"
                              + "mmdetail.RECOVERYPARTYBRANCHID AS RecoveryPartyBranchId,"
                              + "recpb.PARTYBRANCHCODE AS RecoveryPartyBranchCode,"
                              + "recpb.PARTYBRANCHNAME AS RecoveryPartyBranchName,"
                              + "mmdetail.ReservationType as ReservationType,"
                              + "mmdetail.GENERATEDALLOCATIONID as GeneratedAllocationId,"
                              + "mmdetail.REFERENCEDOCUMENTDETAILID AS ReferenceDocumentDetailId,"
                              + "rfhh.REFERENCENUMBER AS ReferenceDocumentDetailNumber,"
                              + "mmdetail.REFERENCEEMPLOYEEID AS ReferenceEmployeeId,"
                              + "mmdetail.CLAIMID AS ClaimId,"
                              + "employee.EMPLOYEECODE AS ReferenceEmployeeCode,"
                              + "employee.EMPLOYEENAME AS ReferenceEmployeeName,"
                              + "cl.CLAIMNUMBER AS ClaimNumber,"
                              + "mmdetail.INSPECTIONNUMBERID AS InspectionNumberId,"
                              + "mmdetail.REASONID AS ReasonId,"
                              + "rsn.REASONNAME AS ReasonName,"
                              + "dtff.DUTYTARIFFCODE AS SOLVOFENCode,"
                              + "mmdetail.BOMID AS BOMId,"
                              + "bom.BOMNAME AS BOMName,"
                              + "CAST(mmdetail.D1 AS  DOUBLE PRECISION)as MMDetailD1,"
                              + "CAST(mmdetail.D2 AS  DOUBLE PRECISION)as MMDetailD2,"
                              + "CAST(mmdetail.D3 AS  DOUBLE PRECISION)as MMDetailD3,"
                              + "CAST(mmdetail.D4 AS  DOUBLE PRECISION)as MMDetailD4,"
                              + "CAST(mmdetail.D5 AS  DOUBLE PRECISION)as MMDetailD5,"
                              + "CAST(mmdetail.FREEQUANTITY AS  DOUBLE PRECISION) as MMDetailFreeQuantity,"
                              + "mmdetail.MFGDATE AS MMDetailMfgDate,"
                              + "mmdetail.EXPIRYDATE AS MMDetailExpiryDate,"
                              + "mmdetail.SIZESETDETAILID AS SizeSetDetailId,"
                              + "ssd.SIZEVALUE AS SizeSetDetailSize,"
                              + "ssd.SIZESETID AS SizeSetId,"

                              //plan level fields
                              + "mmdetail.PLANPENDINGSOQUANTITY AS MMDetailPlanPendingSOQuantity,"
                              + "mmdetail.PLANSOH AS MMDetailPlanSOH,"
                              + "mmdetail.PLANSCHEDULEDRECEIPT AS MMDetailPlanScheduledReceipt,"
                              + "mmdetail.PLANCALCULATEDQTY AS MMDetailPlanCalculatedQty,"
                              + "mmdetail.PLANADDORLESS AS MMDetailPlanAddorLess," 
                              + "mmdetail.COSTCENTERID as CostCenterId,"
                              + "cstctr.COSTCENTERCODE as CostCenterCode,"
                              + "cstctr.COSTCENTERNAME as CostCenterName,"
                              + "mmdetail.BINID as BinId,"
                              + "binnum.BINNUMBER as BinNumber,"
                                            
                              + "ISNULL(subdim.L1Id,-1) as L1Id,"
                              + "ISNULL(subdim.L1Code,'') as L1Code,"
                              + "ISNULL(subdim.L1Name,'') as L1Name,"
                              + "ISNULL(subdim.L2Id,-1) as L2Id,"
                              + "ISNULL(subdim.L2Code,'') as L2Code,"
                              + "ISNULL(subdim.L2Name,'') as L2Name,"
                              + "ISNULL(subdim.L3Id,-1) as L3Id,"
                              + "ISNULL(subdim.L3Code,'') as L3Code,"
                              + "ISNULL(subdim.L3Name,'') as L3Name,"
                              + "ISNULL(subdim.L4Id,-1) as L4Id,"
                              + "ISNULL(subdim.L4Code,'') as L4Code,"
                              + "ISNULL(subdim.L4Name,'') as L4Name,"
                              + "ISNULL(subdim.L5Id,-1) as L5Id,"
                              + "ISNULL(subdim.L5Code,'') as L5Code,"
                              + "ISNULL(subdim.L5Name,'') as L5Name,"

                              //Indent
                              + "mmdetail.INDENTID as IndentId,"
                              + "mmdetail.INDENTDETAILID as IndentDetailId,"
                              + "mmdetail.COMBINEINDENTID as CombineIndentId,"
                              + "mmdetail.WORKCENTERID as WorkCenterId,"
                              + "ITEMOU.ISBINTRACKINGREQUIRED AS ItemIsBinTrackingRequired,"
                              
                            + " :remainingpackquantity as RemainingPackQuantity"
                         + " from "
                         + " VWPENDINGALLOCATIONALLDETAIL P"
                         + "   left outer join TPENDINGALLOCATION Pen on (p.ALLOCATIONID=Pen.ALLOTEDALLOCATIONID)"
                         + "   left outer join TPENDINGALLOCATION pp on (Pen.PREALLOTEDALLOCATIONID=pp.ALLOTEDALLOCATIONID)"
                             + "   left outer join TPENDINGALLOCATION nxt on(p.ALLOTEDALLOCATIONID=nxt.PREALLOTEDALLOCATIONID and nxt.OBJECTHEADERTYPEID=-1899997952 and nxt.OBJECTTYPEID=-1899997854)"
                              + " left outer join MBIZTRANSACTIONTYPE nxtbiztype on(nxt.BIZTRANSACTIONTYPEID=nxtbiztype.BIZTRANSACTIONTYPEID and nxtbiztype.BIZTRANSACTIONCLASSID=-1399999951),"//variance
                         + " tmmdetail mmdetail"

                        + " outer apply("
                                + " select"
                                + " 	v1.BIZDIMENSIONVALUEID as L1Id, "
                                + " 	v1.BIZDIMENSIONVALUECODE as L1Code, "
                                + " 	v1.BIZDIMENSIONVALUENAME as L1Name, "
                                + " 	v2.BIZDIMENSIONVALUEID as L2Id, "
                                + " 	v2.BIZDIMENSIONVALUECODE as L2Code, "
                                + " 	v2.BIZDIMENSIONVALUENAME as L2Name, "
                                + " 	v3.BIZDIMENSIONVALUEID as L3Id, "
                                + " 	v3.BIZDIMENSIONVALUECODE as L3Code, "
                                + " 	v3.BIZDIMENSIONVALUENAME as L3Name, "
                                + " 	v4.BIZDIMENSIONVALUEID as L4Id, "
                                + " 	v4.BIZDIMENSIONVALUECODE as L4Code, "
                                + " 	v4.BIZDIMENSIONVALUENAME as L4Name, "
                                + " 	v5.BIZDIMENSIONVALUEID as L5Id, "
                                + " 	v5.BIZDIMENSIONVALUECODE as L5Code, "
                                + " 	v5.BIZDIMENSIONVALUENAME as L5Name"

                                + " from"
                                + " 	TBIZDIMENSION a,"
                                + " 	MBIZDIMENSIONVALUESET b, "
                                + " 	MBIZDIMENSIONVALUE v1,"
                                + " 	MBIZDIMENSIONVALUE v2, "
                                + " 	MBIZDIMENSIONVALUE v3,"
                                + " 	MBIZDIMENSIONVALUE v4, "
                                + " 	MBIZDIMENSIONVALUE v5"
                                + " where"
                                + " 	OBJECTHEADERTYPEID = -1899997952"
                                + " 	and a.OBJECTHEADERID=mmdetail.DocumentId"
                                + " 	and a.OBJECTTYPEID = -1899997854"
                                + " 	and a.OBJECTID= mmdetail.DocumentDetailId"
                                + " 	and a.BIZDIMENSIONVALUESETID = b.BIZDIMENSIONVALUESETID"
                                + " 	and b.v1 = v1.BIZDIMENSIONVALUEID"
                                + "	and b.v2 = v2.BIZDIMENSIONVALUEID"
                                + "	and b.v3 = v3.BIZDIMENSIONVALUEID"
                                + "	and b.v4 = v4.BIZDIMENSIONVALUEID"
                                + "	and b.v5 = v5.BIZDIMENSIONVALUEID)subdim"

                           + " outer apply(select SUM(aa.PLANNEDQUANTITY) PACKQUANTITY from  TPACKDETAIL aa,TPACKNUMBER bb where 1=1 and aa.PACKNUMBERID=bb.PACKNUMBERID and aa.DOCUMENTDETAILID=mmdetail.documentdetailid and bb.ITEMID=mmdetail.ItemId) packqty"
                           + "	  CROSS APPLY (select ouid from tmmhead where documentid=mmdetail.documentid)headdoc "
                                                                                         + " OUTER APPLY ("
                                                                                            + "  SELECT"
                                                                                        + " A.OUID as OUId,"
                                                                                        + " A.STOREID as StoreId,"
                                                                                        + " A.ItemId as ItemId,"
                                                                                        + " A.SKUId as SKUId,"
                                                                                        + " CAST(A.AVAILABLEQUANTITY AS DOUBLE PRECISION) as QUANTITY,"
                                                                                        + " CAST(A.ShadowQuantity AS DOUBLE PRECISION) as ShadowQuantity,"
                                                                                        + " CAST(A.RejectedQuantity AS DOUBLE PRECISION) as RejectedQuantity,"
                                                                                        + " CAST(A.ReworkQuantity AS DOUBLE PRECISION) as ReworkQuantity,"
                                                                                        + " CAST(A.OtherQuantity AS DOUBLE PRECISION) as OtherQuantity,"
                                                                                        + " CAST(A.TOTALSTOCKQUANTITY AS DOUBLE PRECISION) as StockPositionTotalQuantity,"
                                                                                        + " CAST(A.RESERVEDQUANTITY AS DOUBLE PRECISION) as StockPositionReservedQuantity,"
                                                                                        + " CAST(A.RESERVATIONFOR AS DOUBLE PRECISION) as StockPositionReservedFor,"
                                                                                        + " CAST(A.RESERVEDOTHERS AS DOUBLE PRECISION) as StockPositionReservedOthers,"
                                                                                        + " CAST(A.OPENQUANTITY AS DOUBLE PRECISION) as StockPositionOpenQuantity,"
                                                                                        + " CAST(A.AVAILABLEQUANTITY AS DOUBLE PRECISION) as StockPositionAvailableQuantity"
                                                                                        + "        from "
                                                                                         + "       :repalcefieldschangeforSqlandoracle"
                                 + "               LEFT OUTER JOIN MBIZTRANSACTIONTYPE Dbizvip on (Dbizvip.BIZTRANSACTIONTYPEID =:biztransactiontypeid ) "
                                 + "               LEFT OUTER JOIN MBIZTRANSACTIONCLASS Dbizclassvip on ( Dbizvip.BIZTRANSACTIONCLASSID = Dbizclassvip.BIZTRANSACTIONCLASSID)"
                             + "               LEFT OUTER JOIN VITEMPARTY  VIP ON ("
                                                                                + "                   VIP.ITEMPARTYTYPE= (CASE WHEN Dbizclassvip.MODULEID = -1899999995 THEN 0 else " 		//Purchase
                                                                                    + " case when Dbizclassvip.MODULEID = -1899999994 THEN 1 else" 			              //Sales
                                                                                    + " case when Dbizclassvip.MODULEID = -1399999998 THEN 2 else"				              //jobwork
                                                                                    + " case when Dbizclassvip.MODULEID = -1399999999 THEN 3" 				              //subcontract
                                                                                    + " end end end end)"
                                                                                + "   and mmdetail.itemid=VIP.itemid and mmdetail.skuid=VIP.skuid"
                                                                                    + "   AND VIP.PARTYID=:partyid "
                                                                                    + "  AND VIP.EFFECTIVEFROM <=:today "
                                                                                    + "  AND VIP.EFFECTIVETO >=:today) "
                                                                                + "   LEFT OUTER JOIN tmmhead mmhead  on (mmdetail.DOCUMENTID = mmhead.documentid)"
                                                                                + "   LEFT OUTER JOIN mitem item on (mmdetail.itemid=item.itemid)"
                                                                                + "   LEFT OUTER JOIN mpartyaccountou pou on (pou.ouid=mmhead.ouid and pou.partybranchid=mmhead.partybranchid and mmhead.partybranchid<>-1)"
                            //party item category based pricelist
                             + "               LEFT OUTER JOIN  mpartypricecategorydetail pc on ( pc.partypricecategoryid = ( CASE WHEN Dbizclassvip.MODULEID = -1899999995 THEN pou.PURCHASEPRICELISTID else " //Purchase
                                                                                           + "									    CASE WHEN Dbizclassvip.MODULEID = -1899999994 THEN pou.salespricelistid end end  ) " 	//Sales
                                                                                            + "    and pc.pricecategoryid = item.pricecategoryid)"
                               + "               LEFT OUTER JOIN vpricelist vp on ("
                                                                                + "    mmhead.ouid=vp.ouid"
                                                                                + "    and mmdetail.itemid=vp.itemid"
                                                                                + "    and mmdetail.skuid=vp.skuid"
                                                                                + "    AND vp.EFFECTIVEFROM <=:today "
                                                                                    + "    AND VP.EFFECTIVETO >=:today "
                                                                                + "    and vp.pricelisttypeid=( CASE WHEN Dbizclassvip.MODULEID = -1899999995 THEN pc.PURCHASEPRICELISTTYPEID else --purchase\r\n" //Purchase
                                                                                         + "									  CASE WHEN Dbizclassvip.MODULEID = -1899999994 THEN pc.salespricelisttypeid end end  )"  //Sales
                                + "                                                )"
                                + "   LEFT OUTER JOIN mdiscountprice dp on (dp.ouid=mmhead.ouid"
                                + "            and dp.productpricecategoryid=item.pricecategoryid"
                                   + "           and dp.partypricecategoryid=( CASE WHEN Dbizclassvip.MODULEID = -1899999995 THEN pc.PURCHASEPRICELISTTYPEID else --purchase\r\n" //Purchase
                                   + "			   CASE WHEN Dbizclassvip.MODULEID = -1899999994 THEN pc.salespricelisttypeid end end  )),"   //Sales
                                  + " MPARTYBRANCH partybranch,"
                              + " MMATERIALACCOUNT materialaccount,"
                              + " MSKU sku,"
                              + "  MCOUNT mcount,"
                              + "MUOM uom,MUOM PURCHASEUOM,MUOM STOCKUOM,"
                              + " MPACK pack,"
                              + " MCURRENCY currency,"
                              + "MACCOUNT account,"
                              + " TGATEENTRY gateentry,"
                              + " MEXCISEREGISTER exciseregister,"
                              + " MALLOCATION mallocation,"
                              + " MSTORE store,"
                              + " TVOUCHER voucher,"
                              + "    MBIZTRANSACTIONTYPE sbiz,MBIZTRANSACTIONCLASS sbizCLASS,"
                              + "     MBIZTRANSACTIONTYPE Dbiz,"
                              + "   MBIZTRANSACTIONCLASS Dbizclass,MSIZESETDETAIL ssd,"
                              + "  MITEMPARTY MIP,MORGANIZATIONUNIT MOU,TLOT lot,MSERVICERULE srv,MPARTYBRANCH recpb,MEMPLOYEE employee,TCLAIM cl,TMMHEAD rfhh,TMMDETAIL rfdd,MREASON rsn,MDUTYTARIFF dtff,MBOM bom,MCOSTCENTER cstctr,MBIN binnum,MITEMOU ITEMOU"
                        + " where 1=1"
                        + " and mmhead.PARTYBRANCHID = partybranch.PARTYBRANCHID "

                        + " and "
                        + " ( "
                            + "     ( "
                                + "         (Dbiz.ITEMFROMITEMPARTYONLY = 0  AND mmhead.PARTYID = -1 ) "
                                + "         AND MIP.ITEMID=P.ITEMID "
                                + "         AND MIP.SKUID=P.SKUID "

                             + "             AND MIP.PARTYID =:partyid    "
                             + "             and MIP.ITEMPARTYTYPE =(CASE WHEN Dbizclass.MODULEID = -1899999995 THEN 0 else" //Purchase
                                + "                 CASE WHEN Dbizclass.MODULEID = -1899999994 THEN 1 else" 			 //Sales
                                + "                 CASE WHEN Dbizclass.MODULEID = -1399999998 THEN 2 else" 			 //jobwork
                                + "                 CASE WHEN Dbizclass.MODULEID = -1399999999 THEN 3" 				     //subcontract
                                + "                 end end end end)"
                            + "     )"
                            + "    OR  ("
                                + "         (Dbiz.ITEMFROMITEMPARTYONLY = 1 OR mmhead.PARTYID <>-1)"
                                + "         AND MIP.ITEMID=-1"
                                + "         AND MIP.SKUID=-1"
                            + "     )"
                        + " )"
                        + " and p.OBJECTHEADERID = mmhead.documentid"
                        + " and p.OBJECTID = mmdetail.documentdetailid"
                        + " and p.OBJECTHEADERTYPEID = -1899997952"
                        + " and p.OBJECTTYPEID =-1899997854"
                    + " and item.MaterialAccountId = materialaccount.MaterialAccountId"
                    + " and item.GSTTARIFFID = dtff.DUTYTARIFFID"
                    + " and mmdetail.ITEMID = item.ITEMID"
                    + " and item.PURCHASEUOMID=PURCHASEUOM.UOMID"
                    + " and item.STOCKUOMID=STOCKUOM.UOMID"
                    + " and mmdetail.REASONID = rsn.REASONID"
                    + " and mmdetail.BOMID = bom.BOMID"
                    + " and mmdetail.SIZESETDETAILID = ssd.SIZESETDETAILID"
                    + " and mmdetail.REFERENCEEMPLOYEEID = employee.EMPLOYEEID"
                    + " and mmdetail.CLAIMID = cl.CLAIMID"
                    + " and mmdetail.REFERENCEDOCUMENTDETAILID = rfdd.DOCUMENTDETAILID"
                    + " and rfhh.DOCUMENTID = rfdd.DOCUMENTID"
                    + " and mmdetail.SERVICERULEID = srv.SERVICERULEID"
                    + " and mmdetail.RECOVERYPARTYBRANCHID = recpb.PARTYBRANCHID"
                    + " and mmdetail.SKUID = sku.SKUID"
                    + " and sku.COUNTID = mcount.COUNTID"
                    + " and mmdetail.TRANSACTIONUOMID = uom.UOMID"
                    + " and mmdetail.PACKID = pack.PACKID"
                    + " and mmdetail.INTEROUID = MOU.OUID"
                    + " and mmdetail.TRANSACTIONCURRENCYID = currency.CURRENCYID"
                    + " and mmdetail.ACCOUNTID = account.ACCOUNTID"
                    + " and mmdetail.GATEENTRYID = gateentry.GATEENTRYID"
                    + " and mmdetail.EXCISEREGISTERID = exciseregister.EXCISEREGISTERID"
                    + " and mmdetail.ALLOCATIONID = mallocation.ALLOCATIONID"
                    + " and mmdetail.STOREID = store.STOREID"
                    + " and mmdetail.LOTID = lot.LOTID"
                    + " and voucher.VOUCHERID = mmdetail.DRCRNOTEID"
                        + " and p.BIZTRANSACTIONTYPEID = SBIZ.BIZTRANSACTIONTYPEID"
                        + " and sbizCLASS.BIZTRANSACTIONCLASSID = SBIZ.BIZTRANSACTIONCLASSID"
                        + " and DBIZ.BIZTRANSACTIONTYPEID =:biztransactiontypeid  "
                        + " and Dbiz.BIZTRANSACTIONCLASSID = Dbizclass.BIZTRANSACTIONCLASSID"
                         + " and mmdetail.COSTCENTERID = cstctr.COSTCENTERID"
                         + " and mmdetail.BINID = binnum.BINID"

                         + " and mmdetail.ITEMID = ITEMOU.ITEMID "
                        + " and ITEMOU.OUID = mmhead.OUID "

                    + " and p.ALLOCATIONNATURE = Dbiz.SELECTIONTYPE "//for Load Partial
            + "";

            // The stock-position subquery and the RemainingPackQuantity column differ between
            // Oracle and other databases, so both placeholders are replaced here. This has to
            // happen before ChangedByNamedParam, because the inserted fragment contains :storeid,
            // which only that later substitution fills.
            if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // On Oracle, the reservation stock position is read through table() around the
                    // package function. The OUTER APPLY keeps only rows for the header's OU (taken
                    // from the headdoc CROSS APPLY), the detail's item and SKU, and the given
                    // store. When no row matches, sp is null, and the StockPosition and Stock
                    // quantity columns fall back to 0 through ISNULL.
                    sqlqueryMaterial = sqlqueryMaterial.Replace(":repalcefieldschangeforSqlandoracle", ""
           + "       table( RESERVATIONSTOCKPOSITION_PKG.FNRESERVATIONSTOCKPOSITION(-1,-1,-1,-1,-1899997952,-1,-1) ) A "
           + "       WHERE A.OUID=headdoc.OUId and A.ITEMID=mmdetail.ItemId and A.SKUID=mmdetail.SKUID and A.STOREID in(:storeid))sp");

                    // On Oracle, the literal 0 takes the place of the placeholder in the select
                    // list. RemainingPackQuantity is therefore 0 for every row here, and the
                    // packqty apply does not feed into it.
                    string remainingpackquantitydefault = "0";
                    sqlqueryMaterial = sqlqueryMaterial.Replace(":remainingpackquantity", remainingpackquantitydefault);
                }
                else
                {

                    // Non-Oracle databases call the same function directly in the FROM clause. The
                    // WHERE conditions are identical to the Oracle fragment, so sp is filtered the
                    // same way on both paths.
                    sqlqueryMaterial = sqlqueryMaterial.Replace(":repalcefieldschangeforSqlandoracle", ""
                          + "	 FNRESERVATIONSTOCKPOSITION(-1,-1,-1,-1,-1899997952,-1,-1) A "
                          + "	 WHERE A.OUID=headdoc.OUId and A.ITEMID=mmdetail.ItemId and A.SKUID=mmdetail.SKUID and A.STOREID in(:storeid))sp");

                    // The remaining pack quantity is the pending quantity, converted exactly as
                    // for MMDetailTransactionQuantity, minus the planned quantity already packed
                    // for this detail line and item. That packed quantity comes from packqty, or
                    // is 0 when no pack rows exist. Example: a converted pending 60 with 25
                    // planned in TPACKDETAIL gives 35, and with no pack rows it stays 60.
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

                    // The fragment is inserted into the select list, where the packqty apply and
                    // the sbizCLASS, Dbizclassvip, item and UOM aliases it refers to are all in
                    // scope.
                    sqlqueryMaterial = sqlqueryMaterial.Replace(":remainingpackquantity", remainingpackquantity);
                }

                //filter by OU as well for pending allocation fetch
                sqlqueryMaterial = sqlqueryMaterial + " and (p.OUID=:ouid or p.ouid=mmhead.ouid)";
                // Together with the OU clause just above, rows must belong to the requested item,
                // and their pending OU must equal either :ouid or the header's own OU. The
                // trailing line break separates this clause from the next appended one, which
                // starts with "and" without a leading space.
                sqlqueryMaterial = sqlqueryMaterial
                + " and mmdetail.ITEMID =:itemid " + "\r\n";

                // Only the first lookup row is consulted. A SelectionFromType of 0 limits source
                // lines to one transaction class, 2 limits them to one biz transaction id, and any
                // other value adds no restriction.
                if (lstBizType.Count > 0)
                {

                    // The class id is appended as plain text from the lookup result rather than
                    // through a named placeholder, so ChangedByNamedParam does not alter it.
                    if (lstBizType[0].BIZTransactionTypeSelectionFromType == 0)
                        sqlqueryMaterial += "and sbiz.BIZTRANSACTIONCLASSID=" + lstBizType[0].BIZTransactionTypeClassId;

                    // Both conditions are tested, but a single SelectionFromType value can satisfy
                    // at most one of them, so at most one source clause is added.
                    if (lstBizType[0].BIZTransactionTypeSelectionFromType == 2)
                        sqlqueryMaterial += "and sbiz.BIZTRANSACTIONID=" + lstBizType[0].BIZTransactionId;

                }

                // for MultistoreStockExpansion OUId

                OUId = LoginDTO.WorkOUId;

                // Oracle needs the date as a quoted literal in its own format. Both the value and
                // the placeholder are therefore changed here, before the named substitution runs.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // Gives a two-digit day, abbreviated month name and four-digit year. The month
                    // text comes from the current culture, because no format provider is passed.
                    Today = System.String.Format(("{0:dd-MMM-yyyy}"), (DateTime.Now.Date));
                    // Every :today occurrence is wrapped in single quotes, so that once filled in,
                    // the date sits inside quotes in the VIP and price list effective-date checks.
                    sqlqueryMaterial = sqlqueryMaterial.Replace(":today", "':today'");
                }

                // Names pair with ParamValue by position, so both arrays must keep the same order
                // and length. :biztransactiontypeid feeds two joins. Dbizvip and Dbizclassvip give
                // the destination UOM type and the module that selects the VIP item-party type and
                // the price list. Dbiz and Dbizclass supply SELECTIONTYPE, ITEMFROMITEMPARTYONLY
                // and the module for the MIP rule.
                string[] ParamName = { "biztransactiontypeid", "storeid", "partyid", "today", "ouid", "itemid" };
                // OUId holds LoginDTO.WorkOUId at this point, set just above, and not the value
                // the caller passed. PartyId drives MMDetailRateFC. When the header's PARTYID is
                // -1 and PartyId is non-zero, the first non-zero value among the VIP rate, the
                // price list rate and RATEFC is taken and reduced by the discount master
                // percentage. Otherwise RATEFC is kept. Example: a VIP rate of 200 with a 5
                // percent discount gives 190.
                object[] ParamValue = { DestinationBizTransactionTypeId, StoreId, PartyId, Today, OUId, ItemId };
                // Returns the query text with each named placeholder filled from its matching
                // value. The text is later executed without separate parameters, so every
                // placeholder must be resolved by this call.
                sqlqueryMaterial = objCommonFunctionFrameDAL.ChangedByNamedParam(sqlqueryMaterial, ParamName, ParamValue);


                // The line break keeps whatever ApplyMMAdvanceFilterDuringLoad appends on a line
                // of its own. That text is added after substitution, so it never passes through
                // ChangedByNamedParam.
                sqlqueryMaterial = sqlqueryMaterial + "\r\n";

                //apply advance filter when loading the items from the VIP search query
                sqlqueryMaterial = ApplyMMAdvanceFilterDuringLoad(sqlqueryMaterial, CriteriaDTO, LoginDTO);

                // Rows map onto MMDetailDTO through the column aliases.
                // MMDetailMaxPossibleTransactionQuantity is QUANTITY raised by the item tolerance
                // and scaled by the UOM factor, minus the converted consumed amount (QUANTITY
                // minus PENDINGQUANTITY). With matching UOMs, QUANTITY 100 and pending 40, the
                // results are: type 0 gives 40, type 1 with value 10 gives 50, and type 2 with
                // value 5 gives 45. Any other tolerance type yields NULL.
                List<MMDetailDTO> MMDetailDTOs = GenericLazyLoadingDAL.ExceuteSelectQuery<MMDetailDTO>(sqlqueryMaterial, LoginDTO, -1, -1);

                // Child arrays are filled only when the query returned rows. An empty list goes to
                // the else branch and ends in an exception instead of being returned.
                if (MMDetailDTOs.Count != 0)
                {
                    // An index loop is used so the FindAll predicates below can read
                    // MMDetailDTOs[i]. FindAll evaluates immediately, so i still refers to the
                    // current row when each predicate runs.
                    for (int i = 0; i < MMDetailDTOs.Count; i++)
                    {
                        // MMDetailId is the pending row's OBJECTID, which the join ties to
                        // mmdetail.documentdetailid, so it identifies the source detail line. The
                        // process, schedule and parameter helpers receive it directly, while the
                        // other three results are filtered by it after fetching.
                        MMDetailId = MMDetailDTOs[i].MMDetailId;

                        //source biz class UOM Type and destination biz class UOM Type
                        int BizTransactionTypeId = MMDetailDTOs[i].DocumentBizTransactionTypeId;
                        // All six helpers are scoped to this source header id.
                        // BizTransactionTypeId, read just above, is the source document's own type
                        // and is passed only to the lot and pack detail helpers.
                        int SourceDocumentId = MMDetailDTOs[i].DocumentId;

                        List<MMDetailProcessDTO> lstMMDetailProcessDTO = new List<MMDetailProcessDTO>();
                        // Fetched for this source document and detail line. The process array is
                        // assigned only when entries come back, so a line without processes has no
                        // process array set by this method.
                        lstMMDetailProcessDTO = GetSelectedMMDetailProcessWithItem(SourceDocumentId, MMDetailId, GenericLazyLoadingDAL, objCommonFunctionFrameDAL, LoginDTO);
                        if (lstMMDetailProcessDTO.Count != 0)
                        {
                            MMDetailDTOs[i].MMDetailProcessArray = lstMMDetailProcessDTO;
                        }
                        List<MMScheduleDTO> lstMMScheduleDTO = new List<MMScheduleDTO>();
                        // Schedules follow the same pattern: fetched per document and detail id,
                        // and attached only when the result is non-empty.
                        lstMMScheduleDTO = GetSelectedMMDetailScheduleWithItem(SourceDocumentId, MMDetailId, GenericLazyLoadingDAL, objCommonFunctionFrameDAL, LoginDTO);
                        if (lstMMScheduleDTO.Count != 0)
                        {
                            MMDetailDTOs[i].MMScheduleArray = lstMMScheduleDTO;
                        }
                        List<MMParameterDTO> lstMMDetailParameterDTO = new List<MMParameterDTO>();
                        // Parameters are fetched and attached the same way as processes and
                        // schedules, keyed by document and detail id.
                        lstMMDetailParameterDTO = GetSelectedMMDetailParameterWithItem(SourceDocumentId, MMDetailId, GenericLazyLoadingDAL, objCommonFunctionFrameDAL, LoginDTO);
                        if (lstMMDetailParameterDTO.Count != 0)
                        {
                            MMDetailDTOs[i].MMParameterArray = lstMMDetailParameterDTO;
                        }
                        List<CostCenterAllocationDTO> lstMMDetailCCAllocDTO = new List<CostCenterAllocationDTO>();
                        // Cost center allocations are fetched for the whole source document
                        // without the detail id, so the result can include entries belonging to
                        // other lines. They are narrowed to this line when assigned.
                        lstMMDetailCCAllocDTO = GetSelectedMMDetailCostCenterAllocation(SourceDocumentId, GenericLazyLoadingDAL, objCommonFunctionFrameDAL, LoginDTO);
                        if (lstMMDetailCCAllocDTO.Count != 0)
                        {
                            // Keeps only allocations whose CostCenterAllocationObjectId equals
                            // this line's MMDetailId. If the document has allocations but none
                            // belong to this line, the array becomes an empty list rather than
                            // staying unset, because the check above only tested the whole
                            // document.
                            MMDetailDTOs[i].MMCostCenterAllocationArray = lstMMDetailCCAllocDTO.FindAll(CostCenterAllocDTO => CostCenterAllocDTO.CostCenterAllocationObjectId == MMDetailDTOs[i].MMDetailId);
                        }
                        List<LotDetailDTO> lstMMDetailLotDTO = new List<LotDetailDTO>();
                        // Lot details need the source document's transaction type as well as its
                        // id. Like cost centers, they cover every line of the document.
                        lstMMDetailLotDTO = GetSelectedMMDetailLotDetail(BizTransactionTypeId, SourceDocumentId, GenericLazyLoadingDAL, objCommonFunctionFrameDAL, LoginDTO);
                        if (lstMMDetailLotDTO.Count != 0)
                        {
                            // Matches LotDetailObjectId against this line's MMDetailId. As with
                            // cost centers, a document whose lots all belong to other lines leaves
                            // this line with an empty list.
                            MMDetailDTOs[i].MMLotDetailArray = lstMMDetailLotDTO.FindAll(LotDTO => LotDTO.LotDetailObjectId == MMDetailDTOs[i].MMDetailId);
                        }
                        List<PackDetailDTO> lstMMDetailPackDetailDTO = new List<PackDetailDTO>();
                        // Pack details are fetched with the same type and document arguments as
                        // lots, for the whole document.
                        lstMMDetailPackDetailDTO = GetSelectedMMDetailPackDetail( BizTransactionTypeId,SourceDocumentId, GenericLazyLoadingDAL, objCommonFunctionFrameDAL, LoginDTO);
                        if (lstMMDetailPackDetailDTO.Count != 0)
                        {
                            // Narrowed by PackDetailObjectId against this line's MMDetailId, with
                            // the same empty-list outcome when only other lines have packs.
                            MMDetailDTOs[i].MMPackDetailArray = lstMMDetailPackDetailDTO.FindAll(PackDTO => PackDTO.PackDetailObjectId == MMDetailDTOs[i].MMDetailId);
                        }

                    }
                }
                else
                    if (MMDetailDTOs.Count == 0)
                {
                    // Reached only when no rows passed the query. The PartyId value also shapes
                    // the MIP filter. When the destination type does not limit items to the
                    // item-party list and the header's PARTYID is -1, a MIP row for the item, SKU,
                    // :partyid and module-derived type must exist. Otherwise the row joins the MIP
                    // entry whose ITEMID and SKUID are -1.
                    if (PartyId == 0)
                    {
                        // With no party given, the caller receives this exception carrying
                        // UNID0190 instead of an empty list.
                        throw new MethodNotAllowedException(ExceptionMessages.UNID0190);
                    }
                    else
                        if (PartyId != 0)
                    {
                        // Any non-zero PartyId, negative values included, produces UNID0189.
                        throw new MethodNotAllowedException(ExceptionMessages.UNID0189);
                    }
                }
                // Reached only with at least one row, and each row carries the child arrays that
                // had matching data.
                return MMDetailDTOs;

            }
            catch (Exception ex)
            {
                // Rethrows any failure from the queries or helpers, as well as the
                // MethodNotAllowedException above. The finally block still runs before control
                // leaves the method.
                throw ex;
            }
            finally
            {
                // Runs on every exit path and only drops the local references. It does not affect
                // the returned list or an exception in flight.
                GenericLazyLoadingDAL = null;
                objCommonFunctionFrameDAL = null;
            }
        }
        #endregion
    }
}
