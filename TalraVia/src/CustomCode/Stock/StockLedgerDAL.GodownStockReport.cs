/*
 * Builds the godown stock report from the stock ledger. For each item, SKU and operating unit it
 * derives opening, inward, outward and closing quantities and values over a period, broken down by
 * transaction class, and places physical-count figures beside them. GetGoDownStockReport reads the
 * first criteria section into date strings and SQL filter fragments. It then loads physical-count
 * sums into session temp tables and assembles a paged detail select and a one-row totals select
 * from SQL templates that carry :name placeholders. ApplyGodownStockPhysical and ApplyGodownStock
 * map criteria onto each statement's aliases, and ToNumericIdList rewrites comma-separated ids
 * into plain integers before they are placed in SQL text. With Count set, only a single count
 * statement is built and its result is returned.
 */
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.CustomCode.Stock
{
    public partial class StockLedgerDAL : IStockLedgerDAL
    {
        #region GetGoDownStockReport

        /// <summary>
        /// Returns one page of report rows, or, when Count is true, a one-element list whose
        /// NumberOfRecords holds the count. FirstNumber and MaxResult reach only the detail select;
        /// the four grand totals come from a separate select and are copied onto every returned
        /// row. LoginDTO is used twice: it opens the data-access session, and its UserCriteriaDTO
        /// narrows each statement after the request's own CriteriaDTO has done so.
        /// </summary>
        public List<GodownStockReportDTO> GetGoDownStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Declared before the try so the finally block can reach it; it is created inside the
            // try, so a failure while constructing it also goes through the catch.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            // Converts epoch criteria values into dates, and later fills the :name placeholders of
            // both statements.
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();

            try
            {


                // Every statement of one call runs through this single instance. On the detail
                // path this matters because the selects read the local temp tables #temp and
                // #phytemptot, which SQL Server makes visible only to the session that created
                // them.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Both strings start as a single space. On the count path SQLTotals keeps that
                // value; it still passes through ApplyGodownStock and the substitution step but is
                // never executed.
                string SQL = " ";
                string SQLTotals = " ";
                // Collects conditions for the :replacefilters slot inside the ledger subquery.
                // Each piece begins with " and " so the pieces chain after that subquery's fixed
                // where conditions, and they may refer only to the aliases visible there
                // (stkledger and store).
                string StrFilter = "";
                // Collects conditions for the :documentreplace slot of the trip and debit-note
                // document subquery, written against its aliases tmh and tmd; the OUID, ItemId and
                // SkuId criteria add to it.
                string StrFilterPhysical = "";
                string FilterValue = "";
                string FilterValueItem = "";
                string FilterValueSku = "";
                // Becomes the :amountfilter slot at the very end of the outer where clause, where
                // the sku alias is in scope.
                string FilterValueMrpPricePoint = "";
                // The period bounds are kept as text. The templates wrap :periodfromdate and
                // :periodtodate in single quotes, so the bounds reach the database as quoted
                // literals in the dd-MMM-yyyy form produced below.
                string PeriodFromDate = "";
                string PeriodToDate = "";
                // -1 is the default for integer criteria that were not sent. MaterialOwnershipType
                // is written into StrFilter only when its attribute is present, so this default
                // never reaches the SQL.
                int MaterialOwnershipType = -1;
                int LocationType = -1;
                string FilterValueStore = "";
                // Defaults to 0 rather than -1, and is handed to the substitution step whether or
                // not the attribute was sent.
                int StockCostType = 0;
                int IsProcessApplicable = -1;
                string SKUType = "";
                string MrpPricePoint = "";
                string IsStockValue = "";
                int StockPostType = 0;
                int StockLocationType = -1;


                 // Only SectionCriteriaList[0] is read, so a non-null CriteriaDTO must hold at
                 // least one section or the indexer throws. When CriteriaDTO is null the loop is
                 // skipped and every filter slot keeps its initial value.
                 if ((CriteriaDTO != null))
                {



                    // Each attribute's FieldName is lower-cased and compared with every name
                    // below, so matching ignores case ("OUID", "ouid" and "OuId" all match). A
                    // null FieldName throws NullReferenceException. If a field appears twice, the
                    // scalar variables keep the last value, while the filter fragments receive one
                    // appended condition per occurrence.
                    for (int i = 00; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        // The date text uses a two-digit day, an abbreviated month name and a
                        // four-digit year. The same text appears in the SQL comparisons and in the
                        // PeriodFromDate output column.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                        {
                            // FieldValue must be a whole-number epoch value. Non-numeric text
                            // makes Convert.ToInt64 throw, and the whole report call fails.
                            PeriodFromDate = CommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd-MMM-yyyy");
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                        {
                            // This is the inclusive upper bound: the ledger subquery keeps only
                            // rows with StockLedgerDate <= this value, and the document subquery
                            // applies the same limit to DOCUMENTDATE.
                            PeriodToDate = CommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd-MMM-yyyy");

                        }


                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "StockPostType".ToLower())
                        {
                            // Convert.ToInt32 turns a null FieldValue into 0 and throws
                            // FormatException on non-numeric text; the same holds for every
                            // Convert.ToInt32 call in this loop.
                            StockPostType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "OUID".ToLower())
                        {
                            // Numeric normalisation happens before the value is placed inside
                            // in(...), so "3, 15" becomes "3,15" and any non-numeric piece throws.
                            // The same list later fills the ouid name in the substitution arrays,
                            // which the count query uses in its MPRICELIST join.
                            FilterValueStore = ToNumericIdList(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            // The OU list narrows two places: the ledger rows through store.ouid,
                            // and the trip and debit-note documents through tmh.ouid. This keeps
                            // the left-joined tmd figures drawn from the same operating units as
                            // the ledger.
                            StrFilter = StrFilter + " and  store.ouid in(" + FilterValueStore + ")";
                            StrFilterPhysical = StrFilterPhysical + " and  tmh.ouid in(" + FilterValueStore + ")";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ItemId".ToLower())
                        {
                            // Item ids go only into the document subquery here. Item-level
                            // narrowing of the ledger groups is handled by the ItemId entry in
                            // ApplyGodownStock's map, which targets the outer query.
                            FilterValueItem = ToNumericIdList(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            StrFilterPhysical = StrFilterPhysical + " and  tmd.ItemId in(" + FilterValueItem + ")";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "SkuId".ToLower())
                        {
                            // SKU ids follow the same path as item ids: they are normalised, then
                            // matched against tmd.SKUId in the document subquery only.
                            FilterValueSku = ToNumericIdList(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            StrFilterPhysical = StrFilterPhysical + " and  tmd.SKUId in(" + FilterValueSku + ")";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "MaterialOwnershipType".ToLower())
                        {
                            // Only one integer can be parsed here, so a single ownership type is
                            // filtered even though the condition is written as in(...). A null
                            // value becomes 0 and produces "in(0)"; non-numeric text throws
                            // FormatException.
                            MaterialOwnershipType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            StrFilter = StrFilter + " and  stkledger.materialownershiptype in(" + MaterialOwnershipType.ToString() + ")";
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "IsStockValue".ToLower())
                        {
                            // The value is normalised like the id lists, so it must be numeric.
                            // For example, "1" yields " and store.IsStockValue in(1)" against the
                            // store table joined inside the ledger subquery.
                            IsStockValue = ToNumericIdList(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            StrFilter = StrFilter + " and  store.IsStockValue in(" + IsStockValue + ")";

                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "LocationType".ToLower())
                        {
                            // One parsed integer is stored in two variables; both take the last
                            // LocationType attribute when the field repeats.
                            LocationType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            StockLocationType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "StoreId".ToLower())
                        {
                            // StoreId narrows ledger rows by the ledger's own store column. Unlike
                            // OUID, it adds nothing to the document subquery, so the trip and
                            // debit-note figures are not narrowed by store.
                            FilterValue = ToNumericIdList(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            StrFilter = StrFilter + " and  stkledger.storeid in(" + FilterValue + ")";
                        }


                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "StockCostType".ToLower())
                        {
                            // This value is paired with the stockcosttype name in the substitution
                            // arrays.
                            StockCostType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "IsProcessApplicable".ToLower())
                        {
                            IsProcessApplicable = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "SkuType".ToLower())
                        {
                            // Kept as raw text (a null value becomes the empty string) and paired
                            // with the skutype name in the substitution arrays.
                            SKUType = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "MrpPricePoint".ToLower())
                        {
                            // The raw text is paired with the mrppricepoint name in the arrays;
                            // the escaped condition built next goes to amountfilter.
                            MrpPricePoint = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                            // Single quotes are doubled before the value is wrapped in quotes, so
                            // a price point typed as 5'9 is emitted as sku.PRICEPOINT ='5''9' and
                            // remains one literal. A repeated MrpPricePoint attribute adds a
                            // second equality condition, and both must hold.
                            FilterValueMrpPricePoint = FilterValueMrpPricePoint + " and  sku.PRICEPOINT ='" + MrpPricePoint.Replace("'", "''") + "'";


                        }



                    }


                }

                // Count chooses between two statement shapes. The detail path loads two
                // physical-count temp tables and builds a paged detail select plus a one-row
                // totals select. The count path builds one lighter aggregate that needs no temp
                // table. All three selects end by dropping groups whose opening, inward, outward
                // and closing measures are all zero, so an item whose entries net to nothing in
                // every measure is not listed.
                if (Count == false)
                {
                    // Physical-count documents are the ones whose transaction type belongs to the
                    // single class fixed in this where clause. Their good quantity and basic value
                    // are summed per item, SKU and OU, and the sums are written into the session
                    // temp table #temp.
                    SQL = @"SELECT    sum(b.goodquantity ) PhysicalQty,sum(b.ITEMBASICVALUE  ) PhysicalValue,b.ITEMID ,b.SKUID ,a.OUID    
             into #temp 
             FROM tmmhead a, tmmdetail b, mbiztransactiontype c,mitem item 
             where  1=1 
                and a.DOCUMENTID = b.documentid 
                and b.itemid = item.itemid 
                and a.biztransactiontypeid = c.biztransactiontypeid 
                and c.BIZTRANSACTIONCLASSID =  -1399999824
";
                    // The request's criteria are applied first and the user's own criteria second,
                    // both through the a, b and item aliases. As a result, #temp holds only
                    // documents that satisfy both sets.
                    SQL = ApplyGodownStockPhysical(SQL, CriteriaDTO, LoginDTO);
                    SQL = ApplyGodownStockPhysical(SQL, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // group by is appended only after both criteria passes, so the text they add
                    // stays in the where clause ahead of it. The grouping keys (item, SKU, OU) are
                    // the same keys the detail query uses to join #temp.
                    SQL += @"group by b.ITEMID ,b.SKUID ,a.OUID
";

                    // The SELECT INTO runs at once, because the detail select left-joins #temp and
                    // cannot execute before the table exists. This statement never passes through
                    // the placeholder substitution; its template contains no :name placeholders.
                    GenericLazyLoadingFrameDAL.ExceuteQuery(SQL, LoginDTO, null);

                    // The inner stkledger subquery groups TSTOCKLEDGER rows by item, SKU and OU.
                    // Rows dated before :periodfromdate build the Opening columns, with
                    // stockposttype 0 adding and 1 subtracting. Rows inside the period feed Inward
                    // (type 0) and Outward (type 1), and each named column adds a condition on
                    // b.BIZTRANSACTIONCLASSID. Values are quantity times postedcost; GC columns
                    // sum PostedValueGC. Example: two in-period type-0 rows, 10 at cost 4 and 5 at
                    // cost 6, give InwardQuantity 15 and InwardPostedValue 70.
                    SQL = @"SELECT 
           ':periodfromdate' as PeriodFromDate,
           ':periodtodate' as PeriodToDate,
           stkledger.itemid             AS ItemId,
           item.itemcode                AS ItemCode,
           item.itemname                AS ItemName,
           stkledger.skuid              AS SKUId,
           sku.skucode                  AS SKUCode,
           sku.skuname                  AS SKUName,
           item.isskutrackingapplicable AS SKUApplicable,
           category.itemcategoryid      AS Id,
           category.itemcategorycode    AS Code,
           category.itemcategoryname    AS Name,
           sku.pricepoint                  AS Price,
           item.SORTORDER               AS SortOrder,
           uom.uomcode                  AS UOM,
           OpeningStock,
           OpeningValue,
           InwardQuantity,
           InwardPostedValue,
           OutwardQuantity,
           OutwardPostedValue,
           ClosingStock,
           ClosingValue,       
           case when ClosingStock=0 then 0 else ClosingValue/ClosingStock end as Cost,
           stkledger.ClosingStock as CalculatedStock,          
           ((OpeningStock+(InwardQuantity-AdjustmentPlus)-(OutwardQuantity-AdjustmentMinus))-AdjustmentPlus)+ AdjustmentMinus as PhysicalStock,
           InwardQuantity-AdjustmentPlus as PhysicalInward,
           OpeningStock+(InwardQuantity-AdjustmentPlus)-(OutwardQuantity-AdjustmentMinus) as PhysicalClosing,
           OutwardQuantity-AdjustmentMinus as PhysicalOutward,
           ClosingStock+AdjustmentPlus- AdjustmentMinus as PreStockAdj,
           ClosingValue+AdjustmentPlusValue- AdjustmentMinusValue as PreStockAdjValue,
           SalesReturn,
           PurchaseReturn,
           AdjustmentPlus,
           AdjustmentMinus,
           AdjustmentPlusValue,
           AdjustmentMinusValue,
           TransferIn,
           TransferOut,
           TripLoad,
           TripUnLoad,
           Arrival,
           ArrivalValue,
           Sales,
           OtherSales,
           OtherSalesValue,
           item.ITEMDESCRIPTION as ItemDescription,
           Production,
           WorkOrderProduction,
           WorkOrderProductionValue,
           SalesInvoice,
          OpeningValueGC,
   SalesDCQty,
   SalesDCValue,
   SalesDCGCValue,
   TransferInValue,
   TransferInValueGC,
   PurchaseReturnQty,
   PurchaseReturnValue,
   PurchaseReturnValueGC,
   MINQty,
   MINValue,
   MINValueGC,
   StockTransferOutQty,
   StockTransferOutValue,
   StockTransferOutValueGC,
   ClosingValueGC,

        OutwardConsumptionQuantity,
        OutwardConsumptionPostedValue,
        RejectionQty,
        RejectionValue,
        SalesInvoiceValue,
        SalesReturnValue,
        ProductionValue,
          OpeningStock*item.WEIGHT as OpeningVolume, 
          Production*item.WEIGHT as ProductionVolume, 
          StockInwards, 
          SalesReturn*item.WEIGHT as SalesReturnVolume, 
          Sales*item.WEIGHT as SalesVolume, 
          Stockoutwards, 
          RejectionQty*item.WEIGHT as RejectionVolume, 
          ClosingStock*item.WEIGHT as ClosingVolume, 

           2                            AS Type
           ,temp.PhysicalQty as PhysicalQty,
   temp.PhysicalValue as PhysicalValue
              ,0.0 as DifferenceQty,
   0.0 as DifferenceValue,
   IssueQty,
IssueValue,
DebitNoteQty,
DebitNoteValue ,
BranchTransferIn,
BranchTransferOut
           from
                (select 
stkledger.itemid,stkledger.skuid,stkledger.ouid,
         isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
         CASE WHEN stkledger.stockposttype=0 THEN stkledger.GoodQuantity ELSE CASE WHEN stkledger.stockposttype=1 
         then stkledger.GoodQuantity *-1 else 0 end END END ),0) as OpeningStock, 
         isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
         CASE WHEN stkledger.stockposttype=0 THEN stkledger.GoodQuantity*stkledger.postedcost ELSE CASE WHEN stkledger.stockposttype=1 
         then stkledger.GoodQuantity*stkledger.postedcost *-1 else 0 end END END),0) as OpeningValue, 

        isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
CASE WHEN stkledger.stockposttype=0 THEN stkledger.PostedValueGC ELSE CASE WHEN stkledger.stockposttype=1 
then stkledger.PostedValueGC *-1 else 0 end END END),0) as OpeningValueGC, 

  isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999902) then 
  stkledger.actualquantity  end ELSE 0 END ELSE 0 END),0) SalesDCQty,

 isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999902) then 
 stkledger.actualquantity*stkledger.postedcost  end ELSE 0 END ELSE 0 END),0) SalesDCValue,

 isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999902) then 
 stkledger.PostedValueGC  end ELSE 0 END ELSE 0 END),0) SalesDCGCValue,

  isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999913) then 
 stkledger.actualquantity  end ELSE 0 END ELSE 0 END),0) TransferIn,

   isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999913) then 
 stkledger.actualquantity*stkledger.postedcost  end ELSE 0 END ELSE 0 END),0) TransferInValue,

    isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999913) then 
 stkledger.PostedValueGC   end ELSE 0 END ELSE 0 END),0) TransferInValueGC,

  isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999922) then 
 stkledger.actualquantity  end ELSE 0 END ELSE 0 END),0) PurchaseReturnQty,

    isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999922) then 
 stkledger.actualquantity*stkledger.postedcost  end ELSE 0 END ELSE 0 END),0) PurchaseReturnValue,

     isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999922) then 
 stkledger.PostedValueGC  end ELSE 0 END ELSE 0 END),0) PurchaseReturnValueGC,

     isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1499999974,-1799999918) then 
 stkledger.TRANSACTIONACTUALQUANTITY  end ELSE 0 END ELSE 0 END),0) MINQty, --added class min & inspection

  isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1499999974,-1799999918) then 
 stkledger.TRANSACTIONACTUALQUANTITY*stkledger.postedcost  end ELSE 0 END ELSE 0 END),0) MINValue,

   isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1499999974) then 
 stkledger.PostedValueGC  end ELSE 0 END ELSE 0 END),0) MINValueGC,


     isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999913) then 
 stkledger.actualquantity  end ELSE 0 END ELSE 0 END),0) StockTransferOutQty,

  isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999913) then 
 stkledger.actualquantity*stkledger.postedcost end ELSE 0 END ELSE 0 END),0) StockTransferOutValue,

   isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999913) then 
 stkledger.PostedValueGC  end ELSE 0 END ELSE 0 END),0) StockTransferOutValueGC,

 isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
CASE WHEN stkledger.stockposttype=0 THEN stkledger.PostedValueGC  ELSE CASE WHEN stkledger.stockposttype=1 
then stkledger.PostedValueGC *-1 else 0 end END END),0)  + 
isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate' THEN 
CASE WHEN stkledger.stockposttype=0 THEN stkledger.PostedValueGC ELSE 0 END ELSE 0 END),0) - 
isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate' THEN 
CASE WHEN stkledger.stockposttype=1 THEN stkledger.PostedValueGC ELSE 0 END ELSE 0 END),0) as ClosingValueGC, 

          isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
         CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999903) then 
          stkledger.actualquantity  end ELSE 0 END ELSE 0 END),0) SalesReturn,

           isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
         CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999922) then 
          stkledger.actualquantity  end ELSE 0 END ELSE 0 END),0) PurchaseReturn,

          isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
         CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999914,-1399999838,-1799999908) then 
          stkledger.actualquantity  end ELSE 0 END ELSE 0 END),0) AdjustmentPlus,

           isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
         CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999914,-1399999839 ) then 
          stkledger.actualquantity  end ELSE 0 END ELSE 0 END),0) AdjustmentMinus,


           isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
         CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999914,-1399999838,-1799999908) then 
          stkledger.actualquantity*stkledger.postedcost  end ELSE 0 END ELSE 0 END),0) AdjustmentPlusValue,

           isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
         CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999914,-1399999839) then 
          stkledger.actualquantity*stkledger.postedcost end ELSE 0 END ELSE 0 END),0) AdjustmentMinusValue,       

           isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
         CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999913) then 
          stkledger.actualquantity  end ELSE 0 END ELSE 0 END),0) TransferOut,
        
            max(tmd.TripLoad ) TripLoad,
            max(tmd.TripUnLoad)  TripUnLoad,


              isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
         CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999918,-1499999974) then 
          stkledger.actualquantity  end ELSE 0 END ELSE 0 END),0) Arrival,

              isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
         CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999918,-1499999974) then 
          stkledger.actualquantity*stkledger.postedcost  end ELSE 0 END ELSE 0 END),0) ArrivalValue,

               isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
         CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999904) then 
          stkledger.actualquantity  end ELSE 0 END ELSE 0 END),0) Sales,

                    isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
         CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID not in(-1799999904,-1799999914,-1399999838) then 
          stkledger.actualquantity  end ELSE 0 END ELSE 0 END),0) OtherSales,

                    isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
         CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID not in(-1799999904,-1799999914,-1399999838) then 
          stkledger.actualquantity*stkledger.postedcost end ELSE 0 END ELSE 0 END),0) OtherSalesValue,

         isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
         CASE WHEN stkledger.stockposttype=0 THEN stkledger.actualquantity ELSE 0 END ELSE 0 END),0) as InwardQuantity, 
         isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
         CASE WHEN stkledger.stockposttype=0 THEN stkledger.actualquantity*stkledger.postedcost ELSE 0 END ELSE 0 END),0) as InwardPostedValue,
         isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
         CASE WHEN stkledger.stockposttype=1 THEN stkledger.actualquantity ELSE 0 END ELSE 0 END),0) as OutwardQuantity, 
         isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
         CASE WHEN stkledger.stockposttype=1 THEN stkledger.actualquantity*stkledger.postedcost ELSE 0 END ELSE 0 END),0) as OutwardPostedValue,  

         isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
         CASE WHEN stkledger.stockposttype=0 THEN stkledger.GoodQuantity ELSE 
         CASE WHEN stkledger.stockposttype=1 then stkledger.GoodQuantity *-1 else 0 end END END ),0) + 
         isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
         CASE WHEN stkledger.stockposttype=0 THEN stkledger.actualquantity ELSE 0 END ELSE 0 END) ,0) - 
         isnull (sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
         CASE WHEN stkledger.stockposttype=1 THEN stkledger.actualquantity ELSE 0 END ELSE 0 END),0) as ClosingStock, 

         isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
         CASE WHEN stkledger.stockposttype=0 THEN stkledger.GoodQuantity*stkledger.postedcost ELSE CASE WHEN stkledger.stockposttype=1 
         then stkledger.GoodQuantity*stkledger.postedcost *-1 else 0 end END END),0)  + 
         isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
         CASE WHEN stkledger.stockposttype=0 THEN stkledger.actualquantity*stkledger.postedcost  ELSE 0 END ELSE 0 END),0) - 
         isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
         CASE WHEN stkledger.stockposttype=1 THEN stkledger.actualquantity*stkledger.postedcost ELSE 0 END ELSE 0 END),0) as ClosingValue 

        , isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
         CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999908,-1399999911) then 
          stkledger.actualquantity  end ELSE 0 END ELSE 0 END),0) Production,


          isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
         CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999908,-1399999911) then 
          stkledger.actualquantity  end ELSE 0 END ELSE 0 END),0) WorkOrderProduction,

          isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
         CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999908,-1399999911) then 
          stkledger.actualquantity*stkledger.postedcost  end ELSE 0 END ELSE 0 END),0) WorkOrderProductionValue,

          isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
         CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999904) then 
          stkledger.actualquantity  end ELSE 0 END ELSE 0 END),0) SalesInvoice,

        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
        CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN c.ISCONSUMPTION=0 then  CASE WHEN b.BIZTRANSACTIONCLASSID in(-1399999911) then
        stkledger.actualquantity   end ELSE 0 END ELSE 0 END end),0) as OutwardConsumptionQuantity, 

        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
        CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN c.ISCONSUMPTION=0 then CASE WHEN b.BIZTRANSACTIONCLASSID in(-1399999911) then
        stkledger.actualquantity*stkledger.postedcost  end ELSE 0 END ELSE 0 END end),0) as OutwardConsumptionPostedValue, 
        
         isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
         CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN  ( b.BIZTRANSACTIONCLASSID=-1799999917 and b.AUTOREJECTIONAPPLICABLE=0) THEN ( stkledger.GOODQUANTITY)  
         ELSE 0 END ELSE 0 END end),0) RejectionQty, 

        isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
         CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN  ( b.BIZTRANSACTIONCLASSID=-1799999917 and b.AUTOREJECTIONAPPLICABLE=0) then stkledger.GOODQUANTITY*stkledger.postedcost 
         ELSE 0 END ELSE 0 END end),0) RejectionValue, 

          isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
        CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999904) then 
        stkledger.actualquantity*stkledger.postedcost  end ELSE 0 END ELSE 0 END),0) SalesInvoiceValue, 

          isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
        CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999903) then 
        stkledger.actualquantity*stkledger.postedcost   end ELSE 0 END ELSE 0 END),0)  SalesReturnValue, 

        isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
        CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999908,-1399999911) then
        stkledger.actualquantity*stkledger.postedcost  end ELSE 0 END ELSE 0 END),0) ProductionValue, 

        isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN   
case when b.BIZTRANSACTIONCLASSID in(-1799999913) then  
CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.STOREID =stkledger.STOREID then  
stkledger.actualquantity   end ELSE 0 END ELSE 0 END ELSE 0 END),0)  StockInwards, 


isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN   
case when b.BIZTRANSACTIONCLASSID in(-1799999913) then  
CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.STOREID =stkledger.STOREID then  
stkledger.actualquantity   end ELSE 0 END ELSE 0 END ELSE 0 END),0)  Stockoutwards, 


isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN   
CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN ( (b.BIZTRANSACTIONCLASSID in(-1799999908) or  (b.BIZTRANSACTIONCLASSID in(-1799999917 )  and   b.AUTOREJECTIONAPPLICABLE=1 ))) then  
stkledger.actualquantity  end ELSE 0 END ELSE 0 END),0)  IssueQty, 


isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN   
CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN ( (b.BIZTRANSACTIONCLASSID in(-1799999908) or  (b.BIZTRANSACTIONCLASSID in(-1799999917 )  and   b.AUTOREJECTIONAPPLICABLE=1 ))) then  
stkledger.POSTEDVALUE   end ELSE 0 END ELSE 0 END),0)  IssueValue ,


       max(tmd.DebitNoteQty ) DebitNoteQty,
       max(tmd.DebitNoteValue)  DebitNoteValue,

 isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
CASE WHEN 1=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1399999822) then 
 stkledger.actualquantity  end ELSE 0 END ELSE 0 END),0) BranchTransferIn,
  isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
CASE WHEN 1=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1399999821) then 
 stkledger.actualquantity  end ELSE 0 END ELSE 0 END),0) BranchTransferOut

        from 
         TSTOCKLEDGER stkledger 
            left outer join
            (select
            tmd.itemid ,tmd.skuid,tmh.ouid,

            isnull( sum(CASE WHEN tmh.DOCUMENTDATE>=':periodfromdate'  AND tmh.DOCUMENTDATE <= ':periodtodate'  THEN   
                            CASE WHEN tmd.DELIVERYSTATUS =1 THEN tmd.TRANSACTIONACTUALQUANTITY else  0 END ELSE 0 END),0) TripUnLoad,   
				    
                             isnull( sum(CASE WHEN tmh.DOCUMENTDATE>=':periodfromdate'  AND tmh.DOCUMENTDATE <= ':periodtodate'  THEN   
                            CASE WHEN tmd.DELIVERYSTATUS =2 THEN tmd.TRANSACTIONACTUALQUANTITY else  0 END ELSE 0 END),0) TripLoad,

                            isnull( sum(CASE WHEN tmh.DOCUMENTDATE>=':periodfromdate'  AND tmh.DOCUMENTDATE <= ':periodtodate'  THEN   
                           CASE WHEN BIZTRANSACTIONTYPEID =-1499999978 then   tmd.TRANSACTIONACTUALQUANTITY  end ELSE 0 END  ),0) DebitNoteQty,

                            isnull( sum(CASE WHEN tmh.DOCUMENTDATE>=':periodfromdate'  AND tmh.DOCUMENTDATE <= ':periodtodate'  THEN   
                           CASE WHEN BIZTRANSACTIONTYPEID =-1499999978 then   tmd.TRANSACTIONACTUALQUANTITY*tmd.ITEMPOSTEDCOST  end ELSE 0 END  ),0) DebitNoteValue

            from TMMDETAIL tmd ,tmmhead tmh
            where 1=1
            and tmd.DOCUMENTID =tmh.DOCUMENTID 
            and tmh.DOCUMENTDATE >=':periodfromdate'
            and tmh.DOCUMENTDATE <=':periodtodate'
           :documentreplace
            group by tmd.ITEMID ,tmd.skuid,tmh.OUID 
            )tmd
           on  ( stkledger.ITEMID =tmd.ITEMID and stkledger.SKUID = tmd.SKUID 
          ) 
        ,mstore store,MBIZTRANSACTIONTYPE b,MBIZTRANSACTIONCLASS c
         where 
         stkledger.sTOCKPOSTTYPE IN(0,1) 
         and stkledger.StockLedgerDate <=':periodtodate' 
         and stkledger.storeid=store.storeid
         and stkledger.BIZTRANSACTIONTYPEID =b.BIZTRANSACTIONTYPEID 
         and b.BIZTRANSACTIONCLASSID=c.BIZTRANSACTIONCLASSID
         :replacefilters  
         group by 
         stkledger.itemid,stkledger.skuid,stkledger.ouid  ) stkledger 
         left outer join #temp temp on (   stkledger.ouid    = temp.ouid
         and stkledger.itemid  = temp.itemid
         and stkledger.skuid   = temp.skuid)
         ,MITEM item
         ,mitemou im,
         MSKU sku,
         MITEMCATEGORY category,
         MUOM uom
         where 
         stkledger.itemid=item.itemid 
          and stkledger.skuid=sku.skuid 
          and item.stockuomid=uom.uomid 
          and item.categoryid=category.itemcategoryid 
          and item.itemid=im.itemid and stkledger.ouid=im.ouid
          and  ( OpeningStock <> 0 
          or  OpeningValue <> 0 
          or  InwardQuantity <>0 
          or OutwardQuantity <>0  
          or  OutwardPostedValue <>0  
          or ClosingStock<>0 
          or  ClosingValue<>0) 
         :amountfilter 
";


                    // SELECT INTO cannot create a table that already exists, and #temp is still
                    // alive in this session. So the totals pass loads the same physical-count sums
                    // into its own table, #phytemptot, filtered the same way below.
                    SQLTotals = @"SELECT    sum(b.goodquantity ) PhysicalQty,sum(b.ITEMBASICVALUE  ) PhysicalValue,b.ITEMID ,b.SKUID ,a.OUID    
             into #phytemptot 
             FROM tmmhead a, tmmdetail b, mbiztransactiontype c,mitem item 
            where  1=1 
                and a.DOCUMENTID = b.documentid 
                    and b.itemid = item.itemid 
                and a.biztransactiontypeid = c.biztransactiontypeid 
                and c.BIZTRANSACTIONCLASSID =  -1399999824
";
                    SQLTotals = ApplyGodownStockPhysical(SQLTotals, CriteriaDTO, LoginDTO);
                    SQLTotals = ApplyGodownStockPhysical(SQLTotals, LoginDTO.UserCriteriaDTO, LoginDTO);
                    SQLTotals += @"group by b.ITEMID ,b.SKUID ,a.OUID
";


                    // Must run before the totals select that left-joins #phytemptot, and on the
                    // same DAL instance, for the same session reason as #temp.
                    GenericLazyLoadingFrameDAL.ExceuteQuery(SQLTotals, LoginDTO, null);

                    // Sums four columns over every item, SKU and OU group that passes the same
                    // ledger filters, zero-measure filter and item criteria as the detail query,
                    // producing one row of grand totals. Its left join reads #phytemptot, and its
                    // values come straight from stkledger.postedvalue. The closing columns take
                    // in-period rows with only a lower date bound; these still stop at the period
                    // end because the subquery's where clause keeps StockLedgerDate <=
                    // ':periodtodate'.
                    SQLTotals = @"SELECT 
       sum(isnull(ClosingValue,0))  as TotalClosingValue,
       sum(isnull(AdjustmentPlusValue,0))   as TotalAdjustmentPlusValue,
       sum(isnull(AdjustmentMinusValue,0))   as TotalAdjustmentMinusValue,
       sum(isnull(temp.PhysicalValue,0))   as TotalPhysicalValue

       from
            (select stkledger.itemid,stkledger.skuid,stkledger.ouid,
     isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
     CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.stockposttype=1 
     then stkledger.goodquantity *-1 else 0 end END END ),0) as OpeningStock, 
     isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
     CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=1 
     then stkledger.postedvalue *-1 else 0 end END END),0) as OpeningValue, 

    isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
CASE WHEN stkledger.stockposttype=0 THEN stkledger.PostedValueGC ELSE CASE WHEN stkledger.stockposttype=1 
then stkledger.PostedValueGC *-1 else 0 end END END),0) as OpeningValueGC, 

isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999902) then 
 stkledger.goodquantity  end ELSE 0 END ELSE 0 END),0) SalesDCQty,

isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999902) then 
stkledger.postedvalue  end ELSE 0 END ELSE 0 END),0) SalesDCValue,

isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999902) then 
stkledger.PostedValueGC  end ELSE 0 END ELSE 0 END),0) SalesDCGCValue,

isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999913) then 
 stkledger.goodquantity  end ELSE 0 END ELSE 0 END),0) TransferIn,

isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999913) then 
stkledger.postedvalue  end ELSE 0 END ELSE 0 END),0) TransferInValue,

isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999913) then 
stkledger.PostedValueGC   end ELSE 0 END ELSE 0 END),0) TransferInValueGC,

isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999922) then 
stkledger.goodquantity  end ELSE 0 END ELSE 0 END),0) PurchaseReturnQty,

isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999922) then 
stkledger.postedvalue  end ELSE 0 END ELSE 0 END),0) PurchaseReturnValue,

 isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999922) then 
stkledger.PostedValueGC  end ELSE 0 END ELSE 0 END),0) PurchaseReturnValueGC,

 isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1499999974) then 
stkledger.goodquantity  end ELSE 0 END ELSE 0 END),0) MINQty,

isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1499999974) then 
stkledger.postedvalue  end ELSE 0 END ELSE 0 END),0) MINValue,

isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1499999974) then 
stkledger.PostedValueGC  end ELSE 0 END ELSE 0 END),0) MINValueGC,


 isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999913) then 
stkledger.goodquantity  end ELSE 0 END ELSE 0 END),0) StockTransferOutQty,

isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999913) then 
stkledger.postedvalue  end ELSE 0 END ELSE 0 END),0) StockTransferOutValue,

isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999913) then 
 stkledger.PostedValueGC  end ELSE 0 END ELSE 0 END),0) StockTransferOutValueGC,

isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
CASE WHEN stkledger.stockposttype=0 THEN stkledger.PostedValueGC  ELSE CASE WHEN stkledger.stockposttype=1 
then stkledger.PostedValueGC *-1 else 0 end END END),0)  + 
isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate' THEN 
CASE WHEN stkledger.stockposttype=0 THEN stkledger.PostedValueGC ELSE 0 END ELSE 0 END),0) - 
isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate' THEN 
CASE WHEN stkledger.stockposttype=1 THEN stkledger.PostedValueGC ELSE 0 END ELSE 0 END),0) as ClosingValueGC, 

      isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
     CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999903) then 
      stkledger.goodquantity  end ELSE 0 END ELSE 0 END),0) SalesReturn,

       isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
     CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999922) then 
      stkledger.goodquantity  end ELSE 0 END ELSE 0 END),0) PurchaseReturn,

      isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
     CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999914,-1399999838) then 
      stkledger.goodquantity  end ELSE 0 END ELSE 0 END),0) AdjustmentPlus,

       isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
     CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999914,-1399999839 ) then 
      stkledger.goodquantity  end ELSE 0 END ELSE 0 END),0) AdjustmentMinus,


       isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
     CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999914,-1399999838) then 
      stkledger.postedvalue  end ELSE 0 END ELSE 0 END),0) AdjustmentPlusValue,

       isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
     CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999914,-1399999839) then 
      stkledger.postedvalue end ELSE 0 END ELSE 0 END),0) AdjustmentMinusValue,

       isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
     CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999913) then 
      stkledger.goodquantity  end ELSE 0 END ELSE 0 END),0) TransferOut,
        max(tmd.TripLoad ) TripLoad,
        max(tmd.TripUnLoad)  TripUnLoad,
          isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
     CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999918,-1499999974) then 
      stkledger.goodquantity  end ELSE 0 END ELSE 0 END),0) Arrival,

          isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
     CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999918,-1499999974) then 
      stkledger.postedvalue  end ELSE 0 END ELSE 0 END),0) ArrivalValue,

           isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
     CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999904) then 
      stkledger.goodquantity  end ELSE 0 END ELSE 0 END),0) Sales,

                isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
     CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID not in(-1799999904,-1799999914,-1399999838) then 
      stkledger.goodquantity  end ELSE 0 END ELSE 0 END),0) OtherSales,

                isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
     CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID not in(-1799999904,-1799999914,-1399999838) then 
      stkledger.postedvalue  end ELSE 0 END ELSE 0 END),0) OtherSalesValue,

     isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
     CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as InwardQuantity, 
     isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
     CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as InwardPostedValue,
     isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
     CASE WHEN stkledger.stockposttype=1 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as OutwardQuantity, 
     isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
     CASE WHEN stkledger.stockposttype=1 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as OutwardPostedValue,  
     isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
     CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE 
     CASE WHEN stkledger.stockposttype=1 then stkledger.goodquantity *-1 else 0 end END END ),0) + 
     isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate' THEN 
     CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END) ,0) - 
     isnull (sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate' THEN 
     CASE WHEN stkledger.stockposttype=1 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock, 
     isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
     CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=1 
     then stkledger.postedvalue *-1 else 0 end END END),0)  + 
     isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate' THEN 
     CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) - 
     isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate' THEN 
     CASE WHEN stkledger.stockposttype=1 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue 
    , isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
     CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999908,-1399999911) then 
      stkledger.goodquantity  end ELSE 0 END ELSE 0 END),0) Production,


      isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
     CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999908,-1399999911) then 
      stkledger.goodquantity  end ELSE 0 END ELSE 0 END),0) WorkOrderProduction,

      isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
     CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999908,-1399999911) then 
      stkledger.postedvalue  end ELSE 0 END ELSE 0 END),0) WorkOrderProductionValue,

      isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
     CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999904) then 
      stkledger.goodquantity  end ELSE 0 END ELSE 0 END),0) SalesInvoice,

    isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
    CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN c.ISCONSUMPTION=0 then  
    stkledger.goodquantity   end ELSE 0 END ELSE 0 END),0) as OutwardConsumptionQuantity, 

    isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
    CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN c.ISCONSUMPTION=0 then 
    stkledger.postedvalue  end ELSE 0 END ELSE 0 END),0) as OutwardConsumptionPostedValue, 

     isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
    CASE WHEN stkledger.stockposttype in(0,1) THEN stkledger.REJECTEDQUANTITY end ELSE 0 END),0) RejectionQty, 

    isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
    CASE WHEN stkledger.stockposttype in(0,1) THEN stkledger.REJECTEDQUANTITY * stkledger.POSTEDCOST end ELSE 0 END),0) RejectionValue, 

      isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
    CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999904) then 
    stkledger.postedvalue  end ELSE 0 END ELSE 0 END),0) SalesInvoiceValue, 

      isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
    CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999903) then 
    stkledger.postedvalue  end ELSE 0 END ELSE 0 END),0)  SalesReturnValue, 

    isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
    CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999908,-1399999911) then
    stkledger.postedvalue  end ELSE 0 END ELSE 0 END),0) ProductionValue, 

    isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
    CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999918,-1799999910) then 
    stkledger.postedvalue  end ELSE 0 END ELSE 0 END),0)  StockInwards, 

    isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
    CASE WHEN stkledger.stockposttype=1 THEN CASE WHEN b.BIZTRANSACTIONCLASSID not in(-1799999904) then 
    stkledger.postedvalue  end ELSE 0 END ELSE 0 END),0)   Stockoutwards 

    from 
     TSTOCKLEDGER stkledger 
        left outer join
        (select
        tmd.itemid ,tmd.skuid,tmh.ouid,

        isnull( sum(CASE WHEN tmh.DOCUMENTDATE>=':periodfromdate'  AND tmh.DOCUMENTDATE <= ':periodtodate'  THEN   
                        CASE WHEN tmd.DELIVERYSTATUS =1 THEN tmd.TRANSACTIONACTUALQUANTITY else  0 END ELSE 0 END),0) TripUnLoad,   

                         isnull( sum(CASE WHEN tmh.DOCUMENTDATE>=':periodfromdate'  AND tmh.DOCUMENTDATE <= ':periodtodate'  THEN   
                        CASE WHEN tmd.DELIVERYSTATUS =2 THEN tmd.TRANSACTIONACTUALQUANTITY else  0 END ELSE 0 END),0) TripLoad

        from TMMDETAIL tmd ,tmmhead tmh
        where 1=1
        and tmd.DOCUMENTID =tmh.DOCUMENTID 
        and tmh.DOCUMENTDATE >=':periodfromdate'
        and tmh.DOCUMENTDATE <=':periodtodate'
       :documentreplace
        group by tmd.ITEMID ,tmd.skuid,tmh.OUID 
        )tmd
       on  ( stkledger.ITEMID =tmd.ITEMID and stkledger.SKUID = tmd.SKUID 
      ) 
    ,mstore store,MBIZTRANSACTIONTYPE b,MBIZTRANSACTIONCLASS c
     where 
     stkledger.sTOCKPOSTTYPE IN(0,1) 
     and stkledger.StockLedgerDate <=':periodtodate' 
     and stkledger.storeid=store.storeid
     and stkledger.BIZTRANSACTIONTYPEID =b.BIZTRANSACTIONTYPEID 
     and b.BIZTRANSACTIONCLASSID=c.BIZTRANSACTIONCLASSID
     :replacefilters  
     group by 
     stkledger.itemid,stkledger.skuid,stkledger.ouid  ) stkledger 
    left outer join #phytemptot temp on (   stkledger.ouid    = temp.ouid
    and stkledger.itemid  = temp.itemid
    and stkledger.skuid   = temp.skuid)
    ,MITEM item
    ,mitemou im,
     MSKU sku,
     MITEMCATEGORY category,
     MUOM uom
     where 
     stkledger.itemid=item.itemid 
      and stkledger.skuid=sku.skuid 
      and item.stockuomid=uom.uomid 
      and item.categoryid=category.itemcategoryid 
      and item.itemid=im.itemid and stkledger.ouid=im.ouid
      and  ( OpeningStock <> 0 
      or  OpeningValue <> 0 
      or  InwardQuantity <>0 
      or OutwardQuantity <>0  
      or  OutwardPostedValue <>0  
      or ClosingStock<>0 
      or  ClosingValue<>0) 
     :amountfilter
";
                }
                else
                {
                    // Counts the groups of a ledger aggregate that is shaped like the detail query
                    // but has fewer columns and takes its values from postedvalue. It joins MSTORE
                    // and the transaction types but not tmd, #temp or MBIZTRANSACTIONCLASS, so it
                    // runs without any temp table. The :ouid placeholder in the MPRICELIST join
                    // receives the normalised OUID list, and the zero-measure filter and
                    // :amountfilter close the where clause as in the detail query.
                    SQL = @"select 
        count(stkledger.itemid)             AS ItemId
            from
                (select stkledger.itemid,stkledger.skuid,
          isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
         CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.stockposttype=1 
         then stkledger.goodquantity *-1 else 0 end END END ),0) as OpeningStock, 
         isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
         CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=1 
         then stkledger.postedvalue *-1 else 0 end END END),0) as OpeningValue, 
         isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
         CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as InwardQuantity, 
         isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
         CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as InwardPostedValue,
         isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
         CASE WHEN stkledger.stockposttype=1 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as OutwardQuantity, 
         isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
         CASE WHEN stkledger.stockposttype=1 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as OutwardPostedValue,  
         isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
         CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE 
         CASE WHEN stkledger.stockposttype=1 then stkledger.goodquantity *-1 else 0 end END END ),0) + 
         isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate' THEN 
         CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END) ,0) - 
         isnull (sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate' THEN 
         CASE WHEN stkledger.stockposttype=1 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock, 
         isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
         CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=1 
         then stkledger.postedvalue *-1 else 0 end END END),0)  + 
         isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate' THEN 
         CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) - 
         isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate' THEN 
         CASE WHEN stkledger.stockposttype=1 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue 
                 , isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
         CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999908) then 
          stkledger.goodquantity  end ELSE 0 END ELSE 0 END),0) Production,      
          isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
         CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1399999911) then 
          stkledger.goodquantity  end ELSE 0 END ELSE 0 END),0) WorkOrderProduction,

          isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
         CASE WHEN stkledger.stockposttype=0 THEN CASE WHEN b.BIZTRANSACTIONCLASSID in(-1799999904) then 
          stkledger.goodquantity  end ELSE 0 END ELSE 0 END),0) SalesInvoice

         from 
         TSTOCKLEDGER stkledger 
        ,mstore store,MBIZTRANSACTIONTYPE b
         where 
         stkledger.sTOCKPOSTTYPE IN(0,1) 
         and stkledger.StockLedgerDate <=':periodtodate' 
        and stkledger.storeid=store.storeid
        and stkledger.BIZTRANSACTIONTYPEID =b.BIZTRANSACTIONTYPEID 
         :replacefilters  
         group by 
         stkledger.itemid,stkledger.skuid  ) stkledger 
         left outer join MPRICELIST mp on (mp.itemid=stkledger.itemid and mp.skuid=stkledger.skuid and mp.ouid in(:ouid)),
        MITEM item
        ,mitemou im,
        MSKU sku,
        MITEMCATEGORY category,
        MUOM uom
        where 
          stkledger.itemid=item.itemid 
          and stkledger.skuid=sku.skuid 
          and item.stockuomid=uom.uomid 
          and item.categoryid=category.itemcategoryid 
          and item.itemid=im.itemid
          and  ( OpeningStock <> 0 
          or  OpeningValue <> 0 
          or  InwardQuantity <>0 
          or OutwardQuantity <>0  
          or  OutwardPostedValue <>0  
          or ClosingStock<>0 
          or  ClosingValue<>0)  
         :amountfilter 
";
                }


                // Item-level criteria are applied to the outer select in the same order as before:
                // the request's criteria first, then the user's. This happens before order by is
                // appended, so that clause stays last in the statement.
                SQL = ApplyGodownStock(SQL, CriteriaDTO, LoginDTO);
                SQL = ApplyGodownStock(SQL, LoginDTO.UserCriteriaDTO, LoginDTO);
                // SQLTotals receives the same item-level criteria, so its grand totals cover the
                // same groups as the detail rows.
                SQLTotals = ApplyGodownStock(SQLTotals, CriteriaDTO, LoginDTO);
                SQLTotals = ApplyGodownStock(SQLTotals, LoginDTO.UserCriteriaDTO, LoginDTO);

                if (Count == false)
                {
                    // Sorting by category code and then item code gives the paged rows a stable
                    // order across pages. The count statement gets no order by, since only its
                    // total is used.
                    SQL = SQL + @"order by category.itemcategorycode,item.itemcode
";
                }

                // Names and values are matched by index: periodfromdate to PeriodFromDate,
                // replacefilters to StrFilter, amountfilter to FilterValueMrpPricePoint,
                // documentreplace to StrFilterPhysical, and so on. A new placeholder must
                // therefore be inserted at the same position in both arrays. The templates write
                // these names as :name, sometimes inside quotes (':periodfromdate') and sometimes
                // bare (:replacefilters).
                String[] ArrStr = { "periodfromdate", "periodtodate", "replacefilters", "stockcosttype", "ouid", "skutype", "mrppricepoint", "amountfilter", "documentreplace", "itemid", "skuid" };
                object[] ArrObj = { PeriodFromDate, PeriodToDate, StrFilter, StockCostType, FilterValueStore, SKUType, MrpPricePoint, FilterValueMrpPricePoint, StrFilterPhysical, FilterValueItem, FilterValueSku };
                SQL = CommonFunction.ChangedByNamedParam(SQL, ArrStr, ArrObj);
                SQL = CommonFunction.ChangedByNamedParam(SQL, ArrStr, ArrObj);
                // The totals statement gets its own pair of arrays, with the same names and values
                // in the same order as the detail pair.
                String[] ArrStrPhy = { "periodfromdate", "periodtodate", "replacefilters", "stockcosttype", "ouid", "skutype", "mrppricepoint", "amountfilter", "documentreplace", "itemid", "skuid" };
                object[] ArrObjPhy = { PeriodFromDate, PeriodToDate, StrFilter, StockCostType, FilterValueStore, SKUType, MrpPricePoint, FilterValueMrpPricePoint, StrFilterPhysical, FilterValueItem, FilterValueSku };
                SQLTotals = CommonFunction.ChangedByNamedParam(SQLTotals, ArrStrPhy, ArrObjPhy);
                SQLTotals = CommonFunction.ChangedByNamedParam(SQLTotals, ArrStrPhy, ArrObjPhy);


                if (Count == false)
                {
                    // FirstNumber and MaxResult bound the page. TripLoad, TripUnLoad, DebitNoteQty
                    // and DebitNoteValue arrive through max() in the ledger subquery, because the
                    // left-joined tmd value repeats on every ledger row of a group and summing it
                    // would multiply it by the row count.
                    var List = GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<GodownStockReportDTO>(SQL, LoginDTO, FirstNumber, MaxResult, null); 


                    // The totals select aggregates every qualifying group into a single row
                    // regardless of the page; -1, -1 is passed where the detail call passes its
                    // page bounds.
                    List<GodownStockReportDTO> ListTotals = GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<GodownStockReportDTO>(SQLTotals, LoginDTO, -1, -1, null);
                    // Every row of the page receives the same four grand totals, so one list
                    // carries both the page rows and the overall figures. An empty page skips the
                    // loop.
                    for (int c = 0; c < List.Count; c++)
                    {
                        // This check guards the [0] index. When the totals select returns no row,
                        // the four totals keep their default values.
                        if(ListTotals.Count > 0)
                        {
                        List[c].TotalClosingValue = ListTotals[0].TotalClosingValue;
                        List[c].TotalAdjustmentPlusValue = ListTotals[0].TotalAdjustmentPlusValue;
                        List[c].TotalAdjustmentMinusValue = ListTotals[0].TotalAdjustmentMinusValue;
                        List[c].TotalPhysicalValue = ListTotals[0].TotalPhysicalValue;
                        }

                }
                    // Each row also carries derived columns. With OpeningStock 100, InwardQuantity
                    // 30 of which AdjustmentPlus 5, and OutwardQuantity 20 of which
                    // AdjustmentMinus 2, the select gives ClosingStock 110, PhysicalInward 25,
                    // PhysicalOutward 18 and PhysicalClosing 107. It also gives PhysicalStock 104
                    // (107 − 5 + 2) and PreStockAdj 113 (110 + 5 − 2). A ClosingValue of 2200
                    // gives Cost 20; Cost is 0 whenever ClosingStock is 0. DifferenceQty and
                    // DifferenceValue are always 0.0.
                    return List;
                }
            else
                {
                    // The count is wrapped in a one-element list so both paths share a return
                    // type; callers read NumberOfRecords from the first element.
                    List<GodownStockReportDTO> List12 = new List<GodownStockReportDTO>();
                    GodownStockReportDTO Li = new GodownStockReportDTO();

                    // Only the single count statement runs on this path; no temp table is created,
                    // and SQLTotals is not executed.
                    int Count1 = GenericLazyLoadingFrameDAL.TotalCountSql(SQL, LoginDTO, true);
                    Li.NumberOfRecords = Count1;
                    List12.Add(Li);

                    return List12;

                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunction = null;
            }
        }


        /// <summary>
        /// Rewrites a comma-separated id list into plain integers before it is placed inside an SQL
        /// in(...) list. For example, " 12, 007,+5" becomes "12,7,5".
        /// </summary>
        private static string ToNumericIdList(object FieldValue)
        {
            string Value = Convert.ToString(FieldValue);
            // Null, empty or whitespace-only input is returned without parsing. A null object
            // arrives here as the empty string, because Convert.ToString returns String.Empty for
            // null.
            if (string.IsNullOrWhiteSpace(Value))
            {
                return Value;
            }
            // Each piece is trimmed, parsed as Int64 with the invariant culture and written back.
            // An empty piece (as in "1,,2") or non-numeric text throws FormatException, and a
            // value outside the Int64 range throws OverflowException; either one ends the report
            // call.
            return string.Join(",", Value.Split(',').Select(s => Convert.ToInt64(s.Trim(), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
        }

        #endregion

        /// <summary>
        /// Maps criteria fields to the physical-count document query (aliases a for the head, b for the detail, item).
        /// </summary>
        private string ApplyGodownStockPhysical(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // A null CriteriaDTO, such as a LoginDTO without UserCriteriaDTO, returns the SQL
                // text unchanged.
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the column it is matched against.
                    // StoreId is matched on the detail row's store (b.STOREID) rather than on the
                    // document head.
                    string[,] FieldNameMap = {
                        {"OUId", "a.OUID"},
                        {"StoreId", "b.STOREID"},
                        {"ItemId", "b.ITEMID"},
                        {"SKUId", "b.SKUID"},
                        {"ItemCategoryId", "item.CATEGORYID"}
                    };
                    // ApplyCriteria receives the whole statement text, and its return value
                    // replaces it. The caller appends group by only after this returns.
                    sql = CommonFunctionDAL.ApplyCriteria(sql, FieldNameMap, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Maps item-level criteria fields to the outer godown stock query (aliases item and sku); the ledger subquery takes OU, store and ownership through :replacefilters.
        /// </summary>
        private string ApplyGodownStock(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // ItemCategoryId appears in this map and in ApplyGodownStockPhysical's map.
                    // Here it targets the outer item join; there it targets the document query's
                    // item join. A category criterion is therefore mapped for both the ledger
                    // groups and the physical-count sums.
                    string[,] FieldNameMap = {
                        {"ItemId", "item.ITEMID"},
                        {"SKUId", "sku.SKUID"},
                        {"ItemCategoryId", "item.CATEGORYID"},
                        {"ItemSubCategoryId", "item.SUBCATEGORYID"},
                        {"ItemGroupId", "item.ITEMGROUPID"},
                        {"ItemBrandId", "item.ITEMBRANDID"},
                        {"ItemModelId", "item.MODELID"}
                    };
                    // The same map is applied to the detail, totals and count templates. All three
                    // alias MITEM as item and MSKU as sku in their outer select, so the mapped
                    // columns resolve in each.
                    sql = CommonFunctionDAL.ApplyCriteria(sql, FieldNameMap, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
    }
}
