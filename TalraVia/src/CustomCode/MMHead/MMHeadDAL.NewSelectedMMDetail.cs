/*
 * Reads every line of one MM document and returns each line with its item, party, stock, costing,
 * dimension and previous-document details, ordered by serial number. A single SQL text is built, a
 * placeholder in its stock-position OUTER APPLY is filled with an Oracle or SQL Server function
 * call, and the document id is bound before the query runs. On Oracle, the SQL Server null
 * function is then rewritten to nvl. When at least one line comes back, nine child loaders each
 * fetch every row of their kind for the whole document. Each child set is split across the lines
 * by matching its object or detail id to the line's MMDetailId.
 */
using System;
using System.Collections.Generic;
using Omu.ValueInjecter;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.CostCenterAllocation;
using TalraVia.DTO.ItemReason;
using TalraVia.DTO.LotDetail;
using TalraVia.DTO.Pack;
using Evrenia.FrameworkDAL.Constant;

namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {
        /// <summary>
        /// Builds the full detail list for DocumentId, which is the only value that filters rows.
        /// BizTransactionTypeId goes only to the lot and pack loaders, and Generic,
        /// CommonFunctionFrameDAL and LoginDTO are passed on to the helpers. An empty result is
        /// returned as is and no child queries run. Otherwise each returned line has its child
        /// arrays filled from the document-wide child lists.
        /// </summary>
        public List<MMDetailDTO> GetNewSelectedMMDetail(int BizTransactionTypeId, int OUId, int StoreId, int DocumentId, int SelectionClassId, IGenericLazyLoadingFrameDAL Generic, ICommonFunctionFrameDAL CommonFunctionFrameDAL, LoginDTO LoginDTO)
        {
            // Stays null until the select query assigns it. The value returned is whatever that
            // query produced, with child arrays attached in place.
            List<MMDetailDTO> lstDTO = null;
            // A plain string rather than a StringBuilder. Every Replace and ChangedByNamedParam
            // call returns a new string, so each result has to be assigned back to this variable
            // or the change is lost.
            string strBuilder = "";
            try
            {
                // The base rows are TMMDETAIL lines of one document, chosen by the closing
                // condition mmhead.DocumentId = :documentid. Every master table in the
                // comma-separated FROM list is tied in by an equality in the WHERE clause, which
                // makes it an inner join. So a line appears only when its party, branch,
                // merchandiser, item, SKU, UOM, pack, currency, account, store, voucher, lot, bin,
                // cost center, item-OU row and each other listed reference all have a matching
                // row.
                strBuilder = @"Select 
               mmdetail.DOCUMENTDETAILID as MMDetailId,
               mmdetail.ITEMALIASID as ItemAliasId,
               mmdetail.FREEFORDOCUMENTDETAILID as FreeForDocumentDetailId,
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
                item.ISEXPIRYTRACKINGREQUIRED as ItemIsExpirytrackingRequired,
               item.MAXIMUMDISCOUNTPERCENTAGE as MaxDiscPercentage,
               item.DEFERALPLANID as DeferalPlanId,
               item.NOOFPERIODS as NoOfPeriods,
               item.PACKSETID as ItemPackSetId,
               item.QUALITYPARAMETERSETID as ItemQualityParameterSetId,
               item.ITEMNAME AS ItemName,
               CAST(item.WEIGHT AS DOUBLE PRECISION) AS ItemWeight,
               item.CATALOGUENUMBER AS ItemCatalogueNumber,                     
            MITEMGROUP.ITEMGROUPCODE AS ItemGroupCode,
            MITEMGROUP.ITEMGROUPNAME AS ItemGroupName,
            MMODEL.MODELCODE AS ItemModelCode,
            MMODEL.MODELNAME AS ItemModelName,
            MCOLOR.COLORCODE AS ItemColorCode,
            MCOLOR.COLORNAME AS ItemColorName,
            MSIZESETDETAIL.SIZEVALUE AS ItemSize,
            item.ITEMDESCRIPTION AS ItemDescription,
            item.ITEMSHORTNAME AS ItemShortName,
               item.TolleranceType AS ItemTolleranceType,
               CAST(item.TOLLERANCEVALUE AS DOUBLE PRECISION) AS ItemTolleranceValue,
               item.MaterialAccountId AS ItemMaterialAccountId,
               item.ISPREPAID AS IsPrepaid,
               materialaccount.MaterialAccountName AS ItemMaterialAccountName,
               item.IsFreeApplicable AS ItemIsFreeApplicable,
               item.IsBatchStock AS ItemIsBatchStock,
               item.ITEMORTEMPLATE AS ItemItemOrTemplate,
               item.IsUniqueBatch as ItemIsUniqueBatch,
               item.IsPackingsDetailsRequired AS ItemIsPackingsDetailsRequired,
               item.UOMSetId AS ItemUOMSetId,
               item.LeadTime AS ItemLeadTime,
               item.DefaultCmsId AS ItemDefaultCmsId,
               item.IsStockPosting AS ItemIsStockPosting,
               item.PriceCategoryId as PriceCategoryId,
               CAST(item.LastPurchaseRate AS DOUBLE PRECISION) AS ItemLastPurchaseRate,
               mmdetail.SKUID as SKUId,
               sku.SKUNAME AS SKUName,
               sku.SKUCODE AS SKUCode,
               sku.COUNTID AS SKUCountId,
               sku.NETWEIGHT AS SKUNetWeight,
               mcount.COUNTNAME AS SKUCountName,
               sku.COLORID AS SKUColorId,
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

              CAST(StkPosition.StockPositionTotalQuantity   AS DOUBLE PRECISION) as StockPositionTotalQuantity,
              CAST(StkPosition.StockPositionReservedQuantity  AS DOUBLE PRECISION) as StockPositionReservedQuantity,
              CAST(StkPosition.StockPositionReservedFor  AS DOUBLE PRECISION) as StockPositionReservedFor,
              CAST(StkPosition.StockPositionReservedOthers  AS DOUBLE PRECISION) as StockPositionReservedOthers,
              CAST(StkPosition.StockPositionOpenQuantity  AS DOUBLE PRECISION) as StockPositionOpenQuantity,
              CAST(StkPosition.StockPositionAvailableQuantity   AS DOUBLE PRECISION) as StockPositionAvailableQuantity,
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
               CAST(mmdetail.RATEFC AS DOUBLE PRECISION) as MMDetailRateFC,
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
               mmdetail.DOCUMENTSTATUS AS MMDetailDocumentStatus,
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
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentNumber,'')
               else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentNumber,'')
               else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentNumber,'')
               else isnull(PRE.DocumentNumber,'') end end end as PreviousDocumentNumber,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentId,-1)
               else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentId,-1)
               else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentId,-1)
               else isnull(PRE.DocumentId,-1)  end end end as PreviousDocumentId,
               CASE WHEN ( biztransactiontype.SelectionClassId = -1399999916 ) then isnull(indpre.DocumentDetailId,-1)
               else case when (biztransactiontype.SelectionClassId = -1399999908 ) then isnull(indpre.DocumentDetailId,-1)
               else case when (biztransactiontype.SelectionClassId = -1499999995 ) then isnull(indpre.DocumentDetailId,-1)
               else isnull(PRE.DocumentDetailId,-1)  end end end as PreviousDocumentDetailId,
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
               mmdetail.LOTID AS LotId,
               lot.LOTNUMBER AS LotNumber,
               CAST(mmdetail.MRPRATE AS DOUBLE PRECISION) as MMDetailMRPRate,
               mmdetail.ISFREE AS MMDetailIsFree,
               itembrand.ITEMBRANDCODE as ItemBrandCode, 
               itembrand.ITEMBRANDNAME  as ItemBrandName,mmdetail.INTEROUID as InterOUId,MOU.ORGANIZATIONUNITNAME as InterOUName,
               mmdetail.SERVICERULEID AS ServiceRuleId,
               srv.SERVICERULECODE AS ServiceRuleCode,
               srv.SERVICERULENAME AS ServiceRuleName,
               mmdetail.RECOVERYTYPE AS MMDetailRecoveryType,
               CAST(mmdetail.RECOVERYPERCENTAGE AS  DOUBLE PRECISION) AS MMDetailRecoveryPercentage,
               CAST(mmdetail.RECOVERYVALUE AS  DOUBLE PRECISION) AS MMDetailRecoveryValue,
               mmdetail.RECOVERYPARTYBRANCHID AS RecoveryPartyBranchId,
               recpb.PARTYBRANCHCODE AS RecoveryPartyBranchCode,
               recpb.PARTYBRANCHNAME AS RecoveryPartyBranchName,
               mmdetail.GENERATEDALLOCATIONID AS GeneratedAllocationId,
               mmdetail.REFERENCEDOCUMENTDETAILID AS ReferenceDocumentDetailId,
               rfhh.REFERENCENUMBER AS ReferenceDocumentDetailNumber,
               mmdetail.REFERENCEEMPLOYEEID AS ReferenceEmployeeId,
               mmdetail.CLAIMID AS ClaimId,
               mmdetail.LEADID AS LeadId,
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
               mmdetail.USEDDOCUMENTID AS UsedDocumentId,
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
               cast((mmdetail.GoodQuantity-ISNULL(packqty.PACKQUANTITY,0))  AS DOUBLE PRECISION) as RemainingPackQuantity,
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
               ISNULL(CID.COMBINEINDENTID,-1) as CombineIndentId,
               ISNULL(STKPOSITIONCOST.AVERAGECOST,0) AS StockPositionAverageCost,
               mmdetail.BINIDS as MMDetailBinIds,

               mmdetail.INDENTID as IndentId,
               mmdetail.INDENTDETAILID as IndentDetailId,
               mmdetail.COMBINEINDENTID as CombineIndentId,
               mmdetail.WORKCENTERID as WorkCenterId,
               ITEMOU.ISBINTRACKINGREQUIRED AS ItemIsBinTrackingRequired
         from 
           TMMDETAIL mmdetail           
           LEFT OUTER JOIN ( SELECT IND.COMBINEINDENTID,
                               DTL.DOCUMENTDETAILID
                        FROM   TMMDETAIL DTL,
                               TINDENTDETAIL INDDTL,
                               TINDENT IND
                               WHERE 1=1
                               AND DTL.GENERATEDALLOCATIONID = INDDTL.GENERATEALLOCATIONID  
                               AND INDDTL.INDENTID = IND.INDENTID 
                               AND DTL.GENERATEDALLOCATIONID <>- 1  and IND.STATUS in(0,1) ) CID ON (mmdetail.DOCUMENTDETAILID=CID.DOCUMENTDETAILID) 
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
               outer apply(select SUM(aa.PLANNEDQUANTITY) PACKQUANTITY from TPACKDETAIL aa, TPACKNUMBER bb where 1=1 and aa.PACKNUMBERID= bb.PACKNUMBERID and aa.DOCUMENTDETAILID= mmdetail.documentdetailid and aa.OBJECTHEADERTYPEID=-1399999916) packqty
               LEFT OUTER JOIN ( Select
                   mmhead.DOCUMENTID as DocumentId,
                   mmhead.DOCUMENTNUMBER as DocumentNumber,
                   tmmd.DOCUMENTDETAILID AS DocumentDetailId,
                   allocation1.ObjectHeaderId as ObjectHeaderId,
                   allocation1.ObjectId as ObjectId
               from 
                   TMMHead mmhead,TAllocation allocation, TAllocation allocation1,
                   TMMDetail tmmd 
               where 1=1 
                   and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId
                   and mmhead.DOCUMENTID = allocation.ObjectHeaderId
                   and tmmd.DocumentId = mmhead.DOCUMENTID
                   and tmmd.DOCUMENTDETAILID = allocation.ObjectId
                   and allocation.ALLOCATIONID = allocation1.AllotedAllocationId
                   and allocation1.ObjectHeaderTypeId = -1899997952
                   and allocation1.ObjectTypeId = -1899997854
                   and allocation1.ALLOCATIONTYPE = 1
                   and allocation.ALLOCATIONTYPE = 0 ) PRE ON ( PRE.ObjectHeaderId = mmdetail.DocumentId and PRE.ObjectId = mmdetail.DocumentDetailId ) 
               LEFT OUTER JOIN (Select
                   indent.IndentId as DocumentId,
                   indent.IndentNumber as DocumentNumber,
                   allocation.ObjectId as DocumentDetailId,
                   allocation1.ObjectHeaderId as ObjectHeaderId,
                   allocation1.ObjectId as ObjectId
               from  
                   TIndent indent,TAllocation allocation, TAllocation allocation1 
               where 1=1 
                   and indent.BizTransactionTypeId = allocation.BizTransactionTypeId
                   and indent.IndentId = allocation.ObjectHeaderId
                   and allocation.AllocationId = allocation1.AllotedAllocationId
                   and allocation1.ObjectHeaderTypeId = -1899997952
                   and allocation1.ObjectTypeId = -1899997854
                   and allocation1.AllocationType = 1
                   and allocation.AllocationType = 0 ) indpre ON ( indpre.ObjectHeaderId = mmdetail.DocumentId and indpre.ObjectId = mmdetail.DocumentDetailId)
               LEFT OUTER JOIN TMMHEAD mmhead ON ( mmdetail.DOCUMENTID = mmhead.DOCUMENTID)
               LEFT OUTER JOIN TSTOCKPOSITION STKPOSITIONCOST ON(mmdetail.ITEMID=STKPOSITIONCOST.ITEMID AND mmdetail.SKUID=STKPOSITIONCOST.SKUID AND mmdetail.STOREID=STKPOSITIONCOST.STOREID AND mmhead.OUID=STKPOSITIONCOST.OUID)
               LEFT OUTER JOIN MBIZTRANSACTIONTYPE biztype ON ( mmhead.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID)             
               OUTER APPLY (
                          SELECT
                   A.OUID as OUId,
                   A.STOREID as StoreId,      
                   A.ItemId as ItemId,
                   A.SKUId as SKUId,
                   CAST(A.AVAILABLEQUANTITY AS DOUBLE PRECISION) as StockPositionQuantity,
                   CAST(A.ShadowQuantity AS DOUBLE PRECISION) as StockPositionShadowQuantity,
                   CAST(A.RejectedQuantity AS DOUBLE PRECISION) as StockPositionRejectedQuantity,
                   CAST(A.ReworkQuantity AS DOUBLE PRECISION) as StockPositionReworkQuantity,
                   CAST(A.OtherQuantity AS DOUBLE PRECISION) as StockPositionOtherQuantity,

                   CAST(A.TOTALSTOCKQUANTITY AS DOUBLE PRECISION) as StockPositionTotalQuantity,
                   CAST(A.RESERVEDQUANTITY AS DOUBLE PRECISION) as StockPositionReservedQuantity,
                   CAST(A.RESERVATIONFOR AS DOUBLE PRECISION) as StockPositionReservedFor,
                   CAST(A.RESERVEDOTHERS AS DOUBLE PRECISION) as StockPositionReservedOthers,
                   CAST(A.OPENQUANTITY AS DOUBLE PRECISION) as StockPositionOpenQuantity,
                   CAST(A.AVAILABLEQUANTITY AS DOUBLE PRECISION) as StockPositionAvailableQuantity         
               from 
              :repalcefieldschangeforSqlandoracle
               MPARTY party,
               MPARTYBRANCH partybrach,
               MUSER muser,
               MMATERIALACCOUNT materialaccount,
               MITEM item,
               MSKU sku,
               MCOUNT mcount,
               MUOM uom,
               MPACK pack,
               MCURRENCY currency,
               MACCOUNT account,
               TGATEENTRY gateentry,
               MEXCISEREGISTER exciseregister,
               MALLOCATION mallocation,
               MSTORE store,
               TVOUCHER voucher,
               MBIZTRANSACTIONTYPE biztransactiontype,
               MITEMBRAND itembrand,MORGANIZATIONUNIT MOU,MSIZESETDETAIL ssd,
           
             MITEMGROUP,MMODEL,MCOLOR,MSIZESET,MSIZESETDETAIL,TLOT lot,MSERVICERULE srv,MPARTYBRANCH recpb,MEMPLOYEE employee,TCLAIM cl,TMMHEAD rfhh,TMMDETAIL rfdd,MREASON rsn,MDUTYTARIFF dtff,MBOM bom,MCOSTCENTER cstctr
             ,MBIN binnum,MITEMOU ITEMOU

             where 1=1 
               and mmhead.DOCUMENTID = mmdetail.DOCUMENTID
               and ( biztype.KITEXPANSIONTYPE in(0,1) or  (biztype.KITEXPANSIONTYPE in(2) and mmdetail.KITID=-1))  
               and mmhead.PARTYID = party.PARTYID
               and mmhead.PARTYBRANCHID = partybrach.PARTYBRANCHID
               and mmhead.MERCHANDISERID = muser.USERID
               and item.MaterialAccountId = materialaccount.MaterialAccountId
               and item.GSTTARIFFID = dtff.DUTYTARIFFID
               and mmdetail.ITEMID = item.ITEMID
               and mmdetail.BOMID = bom.BOMID
               and mmdetail.SIZESETDETAILID = ssd.SIZESETDETAILID
               and mmdetail.REASONID = rsn.REASONID
               and mmdetail.REFERENCEEMPLOYEEID = employee.EMPLOYEEID
               and mmdetail.REFERENCEDOCUMENTDETAILID = rfdd.DOCUMENTDETAILID
               and rfhh.DOCUMENTID = rfdd.DOCUMENTID
               and mmdetail.CLAIMID = cl.CLAIMID
               and mmdetail.SERVICERULEID = srv.SERVICERULEID
               and mmdetail.RECOVERYPARTYBRANCHID = recpb.PARTYBRANCHID
               and mmdetail.LOTID = lot.LOTID
               and mmdetail.SKUID = sku.SKUID
               and mmdetail.INTEROUID = MOU.OUID
               and sku.COUNTID = mcount.COUNTID
               and mmdetail.TRANSACTIONUOMID = uom.UOMID
               and mmdetail.PACKID = pack.PACKID
               and mmdetail.TRANSACTIONCURRENCYID = currency.CURRENCYID
               and mmdetail.ACCOUNTID = account.ACCOUNTID
               and mmdetail.GATEENTRYID = gateentry.GATEENTRYID
               and mmdetail.EXCISEREGISTERID = exciseregister.EXCISEREGISTERID
               and mmdetail.ALLOCATIONID = mallocation.ALLOCATIONID
               and mmdetail.STOREID = store.STOREID
               and voucher.VOUCHERID = mmdetail.DRCRNOTEID
               and mmhead.BIZTRANSACTIONTYPEID = biztransactiontype.BIZTRANSACTIONTYPEID
               and item.ITEMBRANDID=itembrand.ITEMBRANDID    
           and item.ITEMGROUPID=MITEMGROUP.ITEMGROUPID 
           and item.MODELID= MMODEL.MODELID 
           and item.COLORID=MCOLOR.COLORID 
           and item.SIZESETDETAILID=MSIZESETDETAIL.SIZESETDETAILID 
           and MSIZESETDETAIL.SIZESETID=MSIZESET.SIZESETID 
             and mmdetail.COSTCENTERID = cstctr.COSTCENTERID
             and mmdetail.BINID = binnum.BINID
             
             and mmdetail.ITEMID = ITEMOU.ITEMID
             and ITEMOU.OUID = mmhead.OUID

               and mmhead.DocumentId =:documentid  
";
                // Only the ORACLE enum value, compared as an int, takes this branch. Every other
                // database type takes the SQL Server form below.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // On Oracle, the package function's rows are wrapped in table() so they can be
                    // queried. The document argument is -1, and the positions are then narrowed by
                    // the WHERE to the head's OU and store and the line's item and SKU.
                    strBuilder = strBuilder.Replace(":repalcefieldschangeforSqlandoracle", " table( " +
            "RESERVATIONSTOCKPOSITION_PKG" + ".FNRESERVATIONSTOCKPOSITION( -1,-1,-1,-1,-1899997952,-1,-1) " +
            " ) A WHERE A.OUID=mmhead.OUId and A.ITEMID=mmdetail.ItemId and A.SKUID=mmdetail.SKUID and A.STOREID=mmhead.storeid)StkPosition,");
                }
                else
                {
                    // On SQL Server, the table-valued function is called directly with
                    // mmdetail.documentid. Inside the OUTER APPLY this is evaluated per line. The
                    // tail text, from the WHERE through ")StkPosition,", must stay the same in
                    // both branches or the FROM list breaks.
                    strBuilder = strBuilder.Replace(":repalcefieldschangeforSqlandoracle", "FNRESERVATIONSTOCKPOSITION" + "(-1,-1,-1,-1,-1899997952,mmdetail.documentid,-1) " +
            " A WHERE A.OUID=mmhead.OUId and A.ITEMID=mmdetail.ItemId and A.SKUID=mmdetail.SKUID and A.STOREID=mmhead.storeid)StkPosition,");
                }
                // Appended only after the placeholder is replaced, so that the ordering follows
                // the last WHERE condition. Lines are returned in serial number order, and the
                // child loops keep that order.
                strBuilder += " Order by mmdetail.SLNO\r\n";

                // Names and values are paired by position, so documentid goes with DocumentId.
                // Both arrays must keep the same length and order.
                string[] paramName = { "documentid" };
                object[] param = { DocumentId };
                // Binds DocumentId to the :documentid marker at the end of the WHERE clause. This
                // runs after the placeholder, which also begins with a colon, has been replaced,
                // so :documentid is the only named marker left in the text.
                strBuilder = CommonFunctionFrameDAL.ChangedByNamedParam(strBuilder, paramName, param);
                // The null rewrite runs after parameter binding, on the final SQL text that is
                // sent to Oracle.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // SQL Server's isnull has the Oracle counterpart nvl with the same two
                    // arguments: the value, and the fallback used when it is null.
                    strBuilder = strBuilder.Replace("isnull", "nvl");
                }

                // Runs the finished SQL for the user's database and maps each row to an
                // MMDetailDTO. The two -1 arguments are passed through as they stand.
                lstDTO = Generic.ExceuteSelectQuery<TalraVia.DTO.MMHead.MMDetailDTO>(strBuilder, LoginDTO, -1, -1);

                // With no lines there is nothing to attach children to, so all nine child queries
                // are skipped and the empty list is returned.
                if (lstDTO.Count != 0)
                {
                    #region Load MMDetailProcess

                    // The new list is immediately replaced by the loader's result. Only that
                    // result is used.
                    List<MMDetailProcessDTO> mmDetailProcessDTOList = new List<MMDetailProcessDTO>();

                    // Loads process rows for every line of the document in one call, instead of
                    // one query per line.
                    mmDetailProcessDTOList = GetSelectedMMDetailProcess(DocumentId, Generic, CommonFunctionFrameDAL,
                        LoginDTO);

                    // When the document has no process rows at all, the lines keep whatever
                    // MMDetailProcessArray value the DTO already holds.
                    if (mmDetailProcessDTOList.Count != 0)
                    {
                        // Each line scans the full child list, so the work grows with lines times
                        // child rows.
                        for (int i = 0; i < lstDTO.Count; i++)
                        {
                            lstDTO[i].MMDetailProcessArray =
                                mmDetailProcessDTOList.FindAll(delegate(MMDetailProcessDTO DTO)
                                                               { return DTO.DocumentDetailId == lstDTO[i].MMDetailId; });

                        }
                    }
                    #endregion

                    #region Load MMDetailSchedule
                    // Like the process list, this is replaced by the loader's result.
                    List<MMScheduleDTO> mmDetailSchedule = new List<MMScheduleDTO>();

                    // Fetches schedule rows for the whole document. They are matched to lines by
                    // DocumentDetailId below.
                    mmDetailSchedule = GetSelectedMMDetailSchedule(DocumentId, Generic, CommonFunctionFrameDAL,
                        LoginDTO);
                    #endregion

                    // When no schedule rows exist, MMScheduleArray is left untouched on every
                    // line.
                    if (mmDetailSchedule.Count != 0)
                    {
                        for (int i = 0; i < lstDTO.Count; i++)
                        {
                            // Gathers the schedule rows whose DocumentDetailId equals this line's
                            // MMDetailId. Lines without schedules receive an empty list.
                            lstDTO[i].MMScheduleArray =
                                mmDetailSchedule.FindAll(delegate(MMScheduleDTO ScheduleDTO)
                                                         { return ScheduleDTO.DocumentDetailId == lstDTO[i].MMDetailId; });

                        }
                    }

                    #region Load MMDetailParameter

                    // Replaced by the parameter loader's result below.
                    List<MMParameterDTO> mmdetailParamList = new List<MMParameterDTO>();

                    // Parameter rows for the whole document are fetched once, using the same
                    // argument pattern as the process and schedule loaders.
                    mmdetailParamList = GetSelectedMMDetailParameter(DocumentId, Generic, CommonFunctionFrameDAL,
                        LoginDTO);



                    // The lines are left as they are when the document has no parameter rows.
                    if (mmdetailParamList.Count != 0)
                    {
                        for (int i = 0; i < lstDTO.Count; i++)
                        {
                            // Matched on DocumentDetailId, as with processes and schedules.
                            lstDTO[i].MMParameterArray =
                                mmdetailParamList.FindAll(delegate(MMParameterDTO ParameterDTO)
                                                          { return ParameterDTO.DocumentDetailId == lstDTO[i].MMDetailId; });

                        }
                    }
                    #endregion

                    #region Load MMDetailCharges

                    // Replaced by the charges loader's result.
                    List<MMChargesDTO> mmdetailchargesList = new List<MMChargesDTO>();

                    // The trailing false is passed through as it stands. The same value is given
                    // to the addon loader below.
                    mmdetailchargesList = GetSelectedMMCharges(DocumentId, Generic, CommonFunctionFrameDAL,
                        LoginDTO, false);

                    if (mmdetailchargesList.Count != 0)
                    {
                        for (int i = 0; i < lstDTO.Count; i++)
                        {
                            // Charges are split by DocumentDetailId, so charges whose detail id
                            // matches no line are not attached to any line.
                            lstDTO[i].MMChargesArray =
                                mmdetailchargesList.FindAll(delegate(MMChargesDTO ChargeDTO)
                                                            { return ChargeDTO.DocumentDetailId == lstDTO[i].MMDetailId; });

                        }
                    }
                    #endregion

                    #region Load MMDetailAddon

                    // Replaced by the addon loader's result.
                    List<MMAddonDTO> mmdetailaddonList = new List<MMAddonDTO>();

                    // Addon rows for the document, loaded with the same argument pattern as the
                    // charges.
                    mmdetailaddonList = GetSelectedMMAddon(DocumentId, Generic, CommonFunctionFrameDAL,
                        LoginDTO, false);

                    if (mmdetailaddonList.Count != 0)
                    {
                        for (int i = 0; i < lstDTO.Count; i++)
                        {
                            // Each line gets the addons whose DocumentDetailId equals its
                            // MMDetailId, or an empty list.
                            lstDTO[i].MMAddonArray = mmdetailaddonList.FindAll(delegate(MMAddonDTO AddDTO)
                                                                               { return AddDTO.DocumentDetailId == lstDTO[i].MMDetailId; });

                        }
                    }
                    #endregion

                    #region Load MMDetailCostCenterAllocation

                    // Replaced by the cost center allocation loader's result.
                    List<CostCenterAllocationDTO> mmdetailCCAList = new List<CostCenterAllocationDTO>();

                    // Loads every cost center allocation recorded against this document.
                    mmdetailCCAList = GetSelectedMMDetailCostCenterAllocation(DocumentId, Generic, CommonFunctionFrameDAL,
                        LoginDTO);

                    if (mmdetailCCAList.Count != 0)
                    {
                        for (int i = 0; i < lstDTO.Count; i++)
                        {
                            // Here the match key is CostCenterAllocationObjectId rather than a
                            // DocumentDetailId field. The allocation's object id holds the detail
                            // line id.
                            lstDTO[i].MMCostCenterAllocationArray =
                                mmdetailCCAList.FindAll(delegate(CostCenterAllocationDTO CostCenterAllocDTO)
                                                        {
                                                            // An allocation with object id 101 attaches only to
                                                            // the line whose MMDetailId is 101.
                                                            return CostCenterAllocDTO.CostCenterAllocationObjectId ==
                                                                   lstDTO[i].MMDetailId;
                                                        });

                        }
                    }
                    #endregion

                    #region Load MMDetailLotDetail

                    // Replaced by the lot detail loader's result.
                    List<LotDetailDTO> mmdetailLotDetailList = new List<LotDetailDTO>();

                    // Unlike the earlier loaders, this one also receives BizTransactionTypeId
                    // along with DocumentId.
                    mmdetailLotDetailList = GetSelectedMMDetailLotDetail(BizTransactionTypeId, DocumentId, Generic,
                        CommonFunctionFrameDAL,
                        LoginDTO);

                    if (mmdetailLotDetailList.Count != 0)
                    {
                        for (int i = 0; i < lstDTO.Count; i++)
                        {
                            // Lot details are matched by LotDetailObjectId against the line's
                            // MMDetailId.
                            lstDTO[i].MMLotDetailArray =
                                mmdetailLotDetailList.FindAll(delegate(LotDetailDTO LotDTO)
                                                              { return LotDTO.LotDetailObjectId == lstDTO[i].MMDetailId; });

                        }
                    }
                    #endregion

                    #region Load MMDetailPackDetail

                    // Replaced by the pack detail loader's result.
                    List<PackDetailDTO> mmdetailPackDetailDTOList = new List<PackDetailDTO>();

                    // Also takes BizTransactionTypeId, as the lot loader does.
                    mmdetailPackDetailDTOList = GetSelectedMMDetailPackDetail(BizTransactionTypeId, DocumentId, Generic, CommonFunctionFrameDAL, LoginDTO);

                    if (mmdetailPackDetailDTOList.Count != 0)
                    {
                        for (int i = 0; i < lstDTO.Count; i++)
                        {
                            // Pack details are matched by PackDetailObjectId. A line with no packs
                            // gets an empty list.
                            lstDTO[i].MMPackDetailArray =
                                mmdetailPackDetailDTOList.FindAll(delegate(PackDetailDTO PackDTO)
                                                                  { return PackDTO.PackDetailObjectId == lstDTO[i]
                                                                      .MMDetailId; });
                        }
                    }
                    #endregion

                    #region Load ItemReasonDTO

                    // Replaced by the item reason loader's result.
                    List<ItemReasonDTO> itemReasonDTOList = new List<ItemReasonDTO>();

                    // Called with the MM head object constant and the document id plus LoginDTO
                    // only. Generic and CommonFunctionFrameDAL are not passed.
                    itemReasonDTOList = GetItemReasonDTO(EntityConstant.ObjectMMHead, DocumentId, LoginDTO);

                    if (itemReasonDTOList.Count != 0)
                    {
                        for (int i = 0; i < lstDTO.Count; i++)
                        {
                            // Reasons are attached when ItemReasonObjectId equals the line's
                            // MMDetailId.
                            lstDTO[i].ItemReasonDTOArray =
                                itemReasonDTOList.FindAll(delegate(ItemReasonDTO DTO)
                                                          { return DTO.ItemReasonObjectId == lstDTO[i].MMDetailId; });
                        }
                    }
                    #endregion
                }

                // Returns the same list the query produced, ordered by SLNO, with child arrays set
                // where the document had child rows.
                return lstDTO;
            }
            catch (Exception Ex)
            {
                // Any failure in building, running or attaching is passed on to the caller, and no
                // partial list is returned.
                throw Ex;
            }
            finally
            {
            }
        }
    }
}
