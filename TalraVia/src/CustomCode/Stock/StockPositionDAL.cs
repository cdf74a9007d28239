/*
 * Builds and runs a stock position report grouped by vendor (party). Criteria are first read into
 * local filters, and a location type then picks a detail SQL text and a matching grand-total text.
 * Each text stops inside its ledger subquery's WHERE. ApplyStockVendor adds ledger-level
 * conditions there before the GROUP BY closes the subquery, and ApplyStockVendorItem later adds
 * item-level conditions to the outer WHERE. Placeholders are filled in stages: direct Replace
 * calls, then two passes of named substitution, then an Oracle dialect rewrite. With Count set, a
 * count query is built instead and a single DTO holding NumberOfRecords is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
namespace TalraVia.CustomCode.Stock
{
    /// <summary>
    /// Stock and Barcode Position DAO Implementation
    /// </summary>
    public partial class StockPositionDAL:IStockPositionDAL
    {
        /// <summary>
        /// Normalises a comma separated list of numeric values
        /// </summary>
        private static string ToIdList(string Value)
        {
            // Null or empty input is returned unchanged. Callers compare the result with "", so an
            // empty filter is read as "not selected".
            if (string.IsNullOrEmpty(Value))
            {
                // A missing criterion value also ends up here, because Convert.ToString of a null
                // object gives an empty string. An input such as "4,,5" or "4," reaches long.Parse
                // with an empty entry and throws. A value beyond the long range throws
                // OverflowException. NumberStyles.Integer accepts a sign and surrounding spaces,
                // so "+5" is written back as "5" and "-1" stays "-1".
                return Value;
            }
            // Each entry is parsed as a long and written back in invariant form, so only plain
            // integers reach the IN lists that are concatenated into the SQL. A non-numeric entry
            // throws a FormatException here, before any query is built. For example, " 12, 7"
            // becomes "12,7".
            return string.Join(",", Value.Split(',').Select(Id => long.Parse(Id.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
        }


        /// <summary>
        /// Overloaded Function to Get Vendor wise Stock and Barcode Position
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public List<StockPositionVendorReportDTO> GetStockVendorReport(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, int FirstNumber, int MaxResult, bool Count = false)
        {
            // The helper starts as null and is created inside the try, so a failing constructor
            // still goes through the catch and finally blocks below.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            // This helper is used three ways: FromEpoch converts the report date,
            // ChangedByNamedParam fills the named placeholders, and each Apply method uses its own
            // instance for criteria.
            ICommonFunctionFrameDAL CommonFunctionsFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // The helper is built from the caller's login. It later runs the detail, total and
                // count queries through ExceuteSelectQuery and TotalCountSql.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Query holds the detail text, or the count text when Count is set, and Query1
                // holds the grand-total text. In count mode Query1 never receives a template. It
                // only collects the appended fragments.
                string Query = " ";
                string Query1 = " ";
                String Fields = "";
                // This stays empty unless a periodtodate criterion is present. When set, it is the
                // text that every :periodtodate placeholder receives.
                String ConvertedFromEpoch = "";
                String StoreIds = "";
                String StoreCode = "";
                string Ouids = "";
                // A value of -1 means no quantity filter is appended. Only 0 and 1 change the SQL
                // further down.
                int QuantityLevel = -1;
                String masterplanmethod = "";
                string BinNumberForOther = "";
                string FromBinNumber = "";
                string ToBinNumber = "";
                String ItemIds = "";
                int OrderBy = -1;
                // Stays 0 unless the criterion is given, and 0 makes every result row report
                // StockQuantityRequired as true.
                int StockQuantityRequired = 0;
                // Zero selects the ledger's own posted value in the SQL CASE and the type 0 rows
                // of VPRODUCTCOST in the cost join.
                int CostType = 0;
                int ProductCostType = 0;
                // If no locationtype criterion is supplied, this stays -1. That falls through to
                // the final else branch, which nets all four ledger post types.
                int LocationType = -1;

                string StockWithValue = "";
                string IsStockValue = "";
                int SkuType = -1;
                // Kept as a string because it is substituted straight into the SQL, both as the
                // bare number in ':uomtype=' comparisons and as the quoted UOMType column.
                string UOMType = "0"; //Gauging Which UOM has to shown in Report
                string SLNO = "";
                // Defaults to 1 and is passed as the "nonregular" named value unless a
                // nonregularqty criterion overrides it.
                int NonRegularQty = 1;
                string TagOrder = "";
                string ReplaceDateValue = "";

                string IsMakeOrBuy = "";
                string PartyIds = "";

                // The stockledger-alias OU clause for the ledger join condition. It is bound to
                // the "stockoureplace" key.
                string stockoureplace = "";
                // The im-alias OU clause for the outer apply over mitemou. It is bound to the
                // "oureplace" key.
                string oureplace1 = "";

                // Accumulates the party IN clause that is bound to the "partyreplace" key in the
                // outer WHERE.
                string Partyreplacecondition = "";

                // With a null CriteriaDTO the loop is skipped, PartyIds stays empty and the method
                // stops at the party check below with a NotFoundException.
                if (CriteriaDTO != null)
                {
                    // Every section's attributes are scanned, and later entries overwrite earlier
                    // ones. The exceptions are ouid, isstockvalue and partyid, whose clauses are
                    // appended.
                    for (int Count1 = 0; Count1 < CriteriaDTO.SectionCriteriaList.Count; Count1++)
                    {
                        // Each attribute must carry a non-null FieldName, because ToLower is
                        // called on it for every comparison in this chain.
                        for (int Count2 = 0; Count2 < CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList.Count; Count2++)
                        {
                            // Both sides are lowered, so the match ignores case. For example,
                            // "STOREID", "storeid" and "StoreId" all select this branch.
                            if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "StoreId".ToLower())
                            {
                                // The normalised store list later replaces :storeidreplace as an
                                // IN condition on store.storeid in the outer WHERE.
                                StoreIds = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue));
                            }
                            else if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "StoreCode".ToLower())
                            {
                                StoreCode = Convert.ToString(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "QuantityLevel".ToLower())
                            {
                                // Convert.ToInt32 turns a null value into 0, which selects the
                                // zero-stock filter, while a non-numeric string throws
                                // FormatException before any SQL is built.
                                QuantityLevel = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "ouid")
                            {
                                Ouids = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue));
                                // The OU filter is built twice, once for the im alias inside the
                                // outer apply and once for the stockledger alias in the ledger
                                // join. Each lands in its own placeholder.
                                oureplace1 = oureplace1 + " and  im.OUId in(" + Ouids + ")";

                                stockoureplace = stockoureplace + " and  stockledger.OUId in(" + Ouids + ")";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "masterplanmethod")
                            {
                                // The normalised list later replaces :planreplace inside the outer
                                // apply, so only items whose mitemou rows have a listed
                                // MasterPlanMethod contribute ledger rows.
                                masterplanmethod = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue));
                            }
                           
                            else if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "BinNumber".ToLower())
                            {
                                // The bin text is kept raw here. Quotes are doubled only when it
                                // is spliced into the LIKE pattern.
                                BinNumberForOther = Convert.ToString(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue);

                            }
                            else if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "frombinnumber".ToLower())
                            {
                                // The lower bin bound is kept raw and is quoted and escaped when
                                // :frombinreplace is replaced.
                                FromBinNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue);

                            }
                            else if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "tobinnumber".ToLower())
                            {
                                // The upper bin bound is kept raw and is quoted and escaped when
                                // :tobinreplace is replaced.
                                ToBinNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue);

                            }
                            else if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "ItemId".ToLower())
                            {
                                // The normalised item list becomes an IN condition on item.itemid
                                // through :itemidreplace.
                                ItemIds = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue));
                            }
                            else if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "orderby".ToLower())
                            {
                                OrderBy = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "tagorder".ToLower())
                            {
                                TagOrder = Convert.ToString(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "slno".ToLower())
                            {
                                SLNO = Convert.ToString(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "stockquantityrequired".ToLower())
                            {
                                // Read as an integer. Only 0 versus any other value matters, and
                                // that choice is made after the query runs.
                                StockQuantityRequired = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "periodtodate".ToLower())
                            {
                                // The epoch value is formatted as dd/MMM/yyyy. That text is
                                // compared against ledger and cost dates as a quoted literal in
                                // the SQL.
                                ConvertedFromEpoch = CommonFunctionsFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue)).ToString("dd/MMM/yyyy");

                            }
                            else if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "stockcosttype".ToLower())
                            {
                                // CostType is the value bound to :stockcosttype. It also picks the
                                // type 0 or type 2 rows of VPRODUCTCOST in the cost join built
                                // later.
                                CostType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "productcosttype".ToLower())
                            {
                                ProductCostType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "locationtype".ToLower())
                            {
                                // LocationType picks the template below: 0 for Good, 1 for Rework,
                                // and any other value for the combined query.
                                LocationType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "isstockvalue".ToLower())
                            {

                                IsStockValue = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue));
                                // The clause is collected into StockWithValue and bound to the
                                // "stockvaluereplace" key. It only takes effect where that
                                // placeholder appears in the query text.
                                StockWithValue = StockWithValue + " and  store.isstockvalue in(" + IsStockValue + ")";
                            }
                            // This is a separate if, not part of the else-if chain, so it is
                            // tested for every attribute whatever matched above. The same holds
                            // for the uomtype, nonregularqty, ismakeorbuy and partyid checks
                            // below.
                            if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "skutype".ToLower())
                            {
                                // SKU type 0 or 1 appends a stock.SKUID condition after the bin
                                // filters, and other values add nothing.
                                SkuType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "uomtype".ToLower())
                            {
                                // UOMType selects how quantities are shown: 0 is the stock UOM, 1
                                // multiplies by the item conversion factor, and 2 gives cases and
                                // remainder as a decimal. For example, 25 with a case count of 12
                                // shows as 2.1.
                                UOMType = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue));
                            }
                            else if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "datereplace".ToLower())
                            {
                                ReplaceDateValue = Convert.ToString(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "nonregularqty".ToLower())
                            {
                                // Read as an integer, so a non-numeric value throws
                                // FormatException here.
                                NonRegularQty = (Convert.ToInt32(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue));
                            }

                            if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "ismakeorbuy".ToLower())
                            {
                                // Kept as raw text and compared to "0" and "1" exactly later, so
                                // values such as " 1" or "01" add no make-or-buy filter.
                                IsMakeOrBuy = Convert.ToString(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue);
                            }

                            if (CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldName.ToLower() == "partyid".ToLower())
                            {
                                // The normalised party list is bound to :partyid, the value used
                                // for ledger rows that have no document party, and it also feeds
                                // the IN clause below.
                                PartyIds = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[Count1].AttributesCriteriaList[Count2].FieldValue));
                                // -1 is always kept in the party list. The ledger subquery maps
                                // rows with no document party to :partyid, so those rows still
                                // pass this filter.
                                Partyreplacecondition = Partyreplacecondition + " and  stock.PARTYID in(-1," + PartyIds + ")";
                            }
                        }
                    }
                }


                // Party and OU are mandatory. Both are spliced into IN lists and named parameters
                // that would otherwise be left empty.
                if (PartyIds == "")
                {
                    // The party check runs before the OU check, so a request missing both reports
                    // only the party message. The exception passes through the catch below to the
                    // caller.
                    throw new NotFoundException("Please Select Party from Filter");
                }


                // Ouids is only set through ToIdList, so a non-numeric OU list has already thrown
                // FormatException before this point.
                if (Ouids == "")
                {
                    throw new NotFoundException("Please Select OU from Filter");

                }
                // Oracle needs the quoted date wrapped in to_char for the PeriodToDate column.
                // Every other database uses the quoted literal as it is.
                if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // Any value read from the "datereplace" criterion is overwritten here. Only
                    // these fixed texts reach the query, and their :periodtodate is resolved by
                    // the second substitution pass.
                    ReplaceDateValue = "':periodtodate' AS PeriodToDate\r\n";
                }
                else
                {
                    // On Oracle the quoted report date is wrapped in to_char. The Rework and Other
                    // templates place this text through their :datereplace placeholder.
                    ReplaceDateValue = "to_char(':periodtodate') AS PeriodToDate\r\n";
                }
                //Store Extraction Replace Conditon
                if (Type == 0)
                {
                    // Type 0 lists rows at store level and includes the bin number from the
                    // mitemstock join. The trailing comma and line break let the fixed item
                    // columns follow directly after :fields.
                    Fields = "store.StoreId as Id,store.StoreCode as Code,store.StoreName as Name,isnull(itemstock.BinNumber,'') as BinNumber,stock.PARTYID as PartyId,mp.partycode as PartyCode,mp.partyname as PartyName,cur.CURRENCYCODE as CurrencyCode,\r\n";
                }
                // Type 1 lists rows at item category level. Any Type other than 0 or 1 leaves
                // Fields empty, so the select starts straight with the item columns.
                if (Type == 1)
                {
                    Fields = "itemcategory.itemcategoryid as Id,itemcategory.itemcategorycode as Code,itemcategory.itemcategoryname as Name,stock.PARTYID as PartyId,mp.partycode as PartyCode,mp.partyname as PartyName,cur.CURRENCYCODE as CurrencyCode,\r\n";
                }


                #region main
                // The detail query and the total-value query (Query1) share the same ledger
                // subquery. This keeps the grand total consistent with the rows being listed.
                if (!(Count))
                {
                    //Locationtype=0  ::Good
                    if (LocationType == 0)
                    {
                        // This is the Good template. The ledger is left joined to MITEMSTOCK per
                        // item and store, limited to post types 0 and 1, ledger location 0, dates
                        // up to the report date and the OU clause. Type 0 adds and type 1
                        // subtracts, so receipts of 10 and 3 against an issue of 4 net to 9.
                        // CaseQuantity shows cases and remainder as text: 25 with a case count of
                        // 12 gives "2/1", and a case count of 0 gives "1".
                        Query = "Select \r\n             :fields \r\n\r\n               item.itemid as ItemId,item.itemcode as ItemCode,item.itemname as ItemName,\r\n\r\n               case when sku.skuid =-1 then -1 else sku.skuid end as SkuId,\r\n               case when sku.skuid =-1 then 'NONE' else sku.SkuCode end as SkuCode,\r\n                case when sku.skuid =-1 then 'NONE' else sku.SkuName end as SkuName,  \r\n\r\n                store.StoreId as StoreId,\r\n                store.StoreCode as StoreCode,\r\n                store.StoreName as StoreName,\r\n                case when :uomtype=0 then uom.UOMCode else puom.uomcode end as UOM,\r\n              ':uomtype' as UOMType,\r\n               case when item.CASECOUNT<>0 then \r\n             (cast(floor((ISNULL(stock.Quantity,0))/item.CASECOUNT) as varchar(4000))+'/'+ cast(stock.Quantity-(FLOOR (stock.Quantity/item.CASECOUNT)*item.CASECOUNT)  as varchar(4000)) ) else cast(1 as varchar) end as CaseQuantity,\r\n               case when item.CASECOUNT<>0 then \r\n             (cast(floor((ISNULL(stock.GoodQuantity,0))/item.CASECOUNT) as varchar(4000))+'/'+ cast(stock.GoodQuantity-(FLOOR (stock.GoodQuantity/item.CASECOUNT)*item.CASECOUNT)  as varchar(4000))) else cast(1 as varchar) end   as CaseGoodQuantity,\r\n               case when item.CASECOUNT<>0 then \r\n             (cast(floor((ISNULL(stock.RejectedQuantity,0))/item.CASECOUNT) as varchar(4000))+'/'+ cast(stock.RejectedQuantity-(FLOOR (stock.RejectedQuantity/item.CASECOUNT)*item.CASECOUNT)  as varchar(4000))) else cast(1 as varchar) end  as CaseRejectedQuantity,\r\n              case when item.CASECOUNT<>0 then \r\n             (cast(floor((ISNULL(stock.ReworkQuantity,0))/item.CASECOUNT) as varchar(4000))+'/'+ cast(stock.ReworkQuantity-(FLOOR (stock.ReworkQuantity/item.CASECOUNT)*item.CASECOUNT)  as varchar(4000))) else cast(1 as varchar) end  as CaseReworkQuantity,\r\n              case when item.CASECOUNT<>0 then \r\n             (cast(floor((ISNULL(stock.OtherQuantity,0))/item.CASECOUNT) as varchar(4000))+'/'+ cast(stock.OtherQuantity-(FLOOR (stock.OtherQuantity/item.CASECOUNT)*item.CASECOUNT)  as varchar(4000))  ) else cast(1 as varchar) end  as CaseOtherQuantity,\r\n               case when item.CASECOUNT<>0 then \r\n             (cast(floor((ISNULL(stock.TransactionQuantity,0))/item.CASECOUNT) as varchar(4000))+'/'+ cast(stock.TransactionQuantity-(FLOOR (stock.TransactionQuantity/item.CASECOUNT)*item.CASECOUNT)  as varchar(4000)) ) else cast(1 as varchar) end  as CaseTransactionQuantity,\r\n\r\n             case when :uomtype=0 then ISNULL(stock.Quantity,0)\r\n             when :uomtype=1 then\r\n                  ISNULL(stock.Quantity,0) * item.CONVERSIONFACTOR \r\n             when :uomtype=2 then\r\n\r\n             case when item.CASECOUNT =0 then ISNULL(stock.Quantity,0) else \r\n             CAST( cast(floor((ISNULL(stock.Quantity,0))/item.CASECOUNT) as varchar(4000))+'.'+cast(cast(stock.Quantity-(FLOOR (stock.Quantity/item.CASECOUNT)*item.CASECOUNT) as INT) as varchar(4000)) as numeric(18,4)) end\r\n             end\r\n             as Quantity,\r\n\r\n               case when :uomtype=0 then ISNULL(stock.GoodQuantity,0)\r\n             when :uomtype=1 then\r\n                  ISNULL(stock.GoodQuantity,0) * item.CONVERSIONFACTOR \r\n             when :uomtype=2 then\r\n             case when item.CASECOUNT =0 then ISNULL(stock.GoodQuantity,0) else \r\n             CAST( cast(floor((ISNULL(stock.GoodQuantity,0))/item.CASECOUNT) as varchar(4000))+'.'+cast(cast(stock.GoodQuantity-(FLOOR (stock.GoodQuantity/item.CASECOUNT)*item.CASECOUNT) as INT) as varchar(4000)) as numeric(18,4)) end\r\n             end\r\n             as GoodQuantity,\r\n\r\n             case when :uomtype=0 then ISNULL(stock.RejectedQuantity,0)\r\n             when :uomtype=1 then\r\n                  ISNULL(stock.RejectedQuantity,0) * item.CONVERSIONFACTOR \r\n             when :uomtype=2 then\r\n             case when item.CASECOUNT =0 then ISNULL(stock.RejectedQuantity,0) else \r\n             CAST( cast(floor((ISNULL(stock.RejectedQuantity,0))/item.CASECOUNT) as varchar(4000))+'.'+cast(cast(stock.RejectedQuantity-(FLOOR (stock.RejectedQuantity/item.CASECOUNT)*item.CASECOUNT) as INT) as varchar(4000)) as numeric(18,4)) end\r\n             end\r\n             as RejectedQuantity,\r\n\r\n\r\n            case when :uomtype=0 then ISNULL(stock.ReworkQuantity,0)\r\n             when :uomtype=1 then\r\n                  ISNULL(stock.ReworkQuantity,0) * item.CONVERSIONFACTOR \r\n             when :uomtype=2 then\r\n             case when item.CASECOUNT =0 then ISNULL(stock.ReworkQuantity,0) else \r\n             CAST( cast(floor((ISNULL(stock.ReworkQuantity,0))/item.CASECOUNT) as varchar(4000))+'.'+cast(cast(stock.ReworkQuantity-(FLOOR (stock.ReworkQuantity/item.CASECOUNT)*item.CASECOUNT) as INT) as varchar(4000)) as numeric(18,4)) end\r\n             end\r\n             as ReworkQuantity,\r\n\r\n              case when :uomtype=0 then ISNULL(stock.OtherQuantity,0)\r\n             when :uomtype=1 then\r\n                  ISNULL(stock.OtherQuantity,0) * item.CONVERSIONFACTOR \r\n             when :uomtype=2 then\r\n             case when item.CASECOUNT =0 then ISNULL(stock.OtherQuantity,0) else \r\n             CAST( cast(floor((ISNULL(stock.OtherQuantity,0))/item.CASECOUNT) as varchar(4000))+'.'+cast(cast(stock.OtherQuantity-(FLOOR (stock.OtherQuantity/item.CASECOUNT)*item.CASECOUNT) as INT) as varchar(4000)) as numeric(18,4)) end\r\n             end\r\n             as OtherQuantity,\r\n\r\n              case when :uomtype=0 then ISNULL(stock.TransactionQuantity,0)\r\n             when :uomtype=1 then\r\n                  ISNULL(stock.TransactionQuantity,0) * item.CONVERSIONFACTOR \r\n             when :uomtype=2 then\r\n             case when item.CASECOUNT =0 then ISNULL(stock.TransactionQuantity,0) else \r\n             CAST( cast(floor((ISNULL(stock.TransactionQuantity,0))/item.CASECOUNT) as varchar(4000))+'.'+cast(cast(stock.TransactionQuantity-(FLOOR (stock.TransactionQuantity/item.CASECOUNT)*item.CASECOUNT) as INT) as varchar(4000)) as numeric(18,4)) end\r\n             end\r\n             as TransactionQuantity,\r\n\r\n\r\n              ISNULL(item.LASTPURCHASERATE,0) as Rate,\r\n\r\n               case when :stockcosttype=0 then round(ISNULL(stock.PostedValue,0),2)\r\n                    when :stockcosttype=1 then round(ISNULL(c.TOTALCOST,0) * ISNULL(stock.Quantity,0),2) \r\n                    when :stockcosttype=2 then round(ISNULL(c.TOTALCOST,0) * ISNULL(stock.Quantity,0),2) \r\n                    when :stockcosttype=3 then round(ISNULL(item.LASTPURCHASERATE,0) * ISNULL(stock.Quantity,0),2) \r\n               else 0 end as PostedValue,\r\n                :type as Type\r\n              from \r\n                MITEM item left outer join MSKU sku  on (item.itemid = sku.itemid or sku.skuid=-1)\r\n                left outer join (\r\n          \r\n              select\r\n                CASE WHEN isnull(tmh.PARTYID,-1) = -1 THEN :partyid ELSE tmh.PARTYID end as PartyId,\r\n               isnull(stockledger.ITEMID,stk.ITEMID) as ItemId,\r\n               ISNULL( stockledger.SKUID,-1) as SkuId,\r\n                stk.STOREID as StoreId,\r\n                isnull(stockledger.ouid,-1) as OUId,\r\n             \r\n                sum( CASE stockledger.StockPostType WHEN 0 THEN stockledger.ACTUALQUANTITY WHEN 1 THEN stockledger.ACTUALQUANTITY*-1 END ) as Quantity,\r\n                sum(CASE stockledger.StockPostType WHEN 0 THEN stockledger.GoodQuantity WHEN 1 THEN stockledger.GoodQuantity*-1 END ) as GoodQuantity,\r\n                sum(CASE stockledger.StockPostType WHEN 0 THEN stockledger.RejectedQuantity WHEN 1 THEN stockledger.RejectedQuantity*-1 END ) as RejectedQuantity,\r\n                sum(CASE stockledger.StockPostType WHEN 0 THEN stockledger.ReworkQuantity WHEN 1 THEN stockledger.ReworkQuantity*-1 END ) as ReworkQuantity,\r\n                sum(CASE stockledger.StockPostType WHEN 0 THEN stockledger.OtherQuantity WHEN 1 THEN stockledger.OtherQuantity*-1 END ) as OtherQuantity,\r\n                sum(CASE stockledger.StockPostType WHEN 0 THEN stockledger.TransactionQuantity WHEN 1 THEN stockledger.TransactionQuantity*-1 END ) as TransactionQuantity,\r\n                sum( CASE stockledger.StockPostType WHEN 0 THEN stockledger.PostedValue WHEN 1 THEN  stockledger.PostedValue *-1 END ) as PostedValue\r\n              from \r\n            \r\n              MITEMSTOCK  stk--------------------------------------\r\n                left outer join -----------------------------\r\n                TSTOCKLEDGER stockledger on(stk.ITEMID=stockledger.ITEMID  and stockledger.STOCKPOSTTYPE in (0,1)----------------------\r\n                 and  stockledger.StockLedgerDate<=':periodtodate'---------------------------\r\n             \r\n             :stockoureplace\r\n                  and stk.STOREID=stockledger.STOREID---------------------\r\n                 and stockledger.LocationType IN(0)  \r\n                )\r\n            \r\n             outer apply (select distinct itemid from mitemou im where 1=1 and stockledger.itemid=im.itemid  :oureplace  :planreplace) item :applycondition \r\n              left outer join TMMDETAIL tmd on (tmd.itemid=stockledger.itemid and tmd.documentdetailid=stockledger.OBJECTDETAILID and stockledger.OBJECTDETAILTYPEID = -1899997854 )\r\n               left outer join tmmhead tmh on (tmd.documentid=tmh.documentid)\r\n              left outer join MBIZTRANSACTIONTYPE biztransactiontype on(   stockledger.BizTransactionTypeId = biztransactiontype.BizTransactionTypeId )\r\n              left outer join MBIZTRANSACTIONCLASS class on(biztransactiontype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID)\r\n              where 1=1 \r\n";



                        // The total text repeats the Good ledger subquery and sums the same
                        // PostedValue CASE without the per-row round(...,2). Two rows of 1.004
                        // therefore show 1.00 each, while the total reads 2.008.
                        Query1 = "Select \r\n             sum (case when :stockcosttype=0 then ISNULL(stock.PostedValue,0)\r\n                  when :stockcosttype=1 then ISNULL(c.TOTALCOST,0) * ISNULL(stock.Quantity,0) \r\n                  when :stockcosttype=2 then ISNULL(c.TOTALCOST,0) * ISNULL(stock.Quantity,0) \r\n                  when :stockcosttype=3 then ISNULL(item.LASTPURCHASERATE,0) * ISNULL(stock.Quantity,0)  \r\n             else 0 end) as TotalPostedValue,\r\n              :type as Type\r\n           \r\n             from \r\n                MITEM item left outer join MSKU sku  on (item.itemid = sku.itemid or sku.skuid=-1)\r\n                left outer join (\r\n              select\r\n                CASE WHEN isnull(tmh.PARTYID,-1) = -1 THEN :partyid ELSE tmh.PARTYID end as PartyId,\r\n               isnull(stockledger.ITEMID,stk.ITEMID) as ItemId,\r\n               ISNULL( stockledger.SKUID,-1) as SkuId,\r\n                stk.STOREID as StoreId,\r\n                isnull(stockledger.ouid,-1) as OUId,\r\n            \r\n                sum( CASE stockledger.StockPostType WHEN 0 THEN stockledger.ACTUALQUANTITY WHEN 1 THEN stockledger.ACTUALQUANTITY*-1 END ) as Quantity,\r\n                sum(CASE stockledger.StockPostType WHEN 0 THEN stockledger.GoodQuantity WHEN 1 THEN stockledger.GoodQuantity*-1 END ) as GoodQuantity,\r\n                sum(CASE stockledger.StockPostType WHEN 0 THEN stockledger.RejectedQuantity WHEN 1 THEN stockledger.RejectedQuantity*-1 END ) as RejectedQuantity,\r\n                sum(CASE stockledger.StockPostType WHEN 0 THEN stockledger.ReworkQuantity WHEN 1 THEN stockledger.ReworkQuantity*-1 END ) as ReworkQuantity,\r\n                sum(CASE stockledger.StockPostType WHEN 0 THEN stockledger.OtherQuantity WHEN 1 THEN stockledger.OtherQuantity*-1 END ) as OtherQuantity,\r\n                sum(CASE stockledger.StockPostType WHEN 0 THEN stockledger.TransactionQuantity WHEN 1 THEN stockledger.TransactionQuantity*-1 END ) as TransactionQuantity,\r\n                sum( CASE stockledger.StockPostType WHEN 0 THEN stockledger.PostedValue WHEN 1 THEN  stockledger.PostedValue *-1 END ) as PostedValue\r\n              from \r\n\r\n              MITEMSTOCK  stk--------------------------------------\r\n                left outer join -----------------------------\r\n                TSTOCKLEDGER stockledger on(stk.ITEMID=stockledger.ITEMID  and stockledger.STOCKPOSTTYPE in (0,1)----------------------\r\n                 and  stockledger.StockLedgerDate<=':periodtodate'---------------------------\r\n            \r\n             :stockoureplace\r\n                  and stk.STOREID=stockledger.STOREID---------------------\r\n                 and stockledger.LocationType IN(0)  \r\n                )\r\n              outer apply (select distinct itemid from mitemou im where 1=1 and stockledger.itemid=im.itemid  :oureplace  :planreplace) item :applycondition \r\n              left outer join TMMDETAIL tmd on (tmd.itemid=stockledger.itemid and tmd.documentdetailid=stockledger.OBJECTDETAILID and stockledger.OBJECTDETAILTYPEID = -1899997854 )\r\n               left outer join tmmhead tmh on (tmd.documentid=tmh.documentid)\r\n              left outer join MBIZTRANSACTIONTYPE biztransactiontype on(   stockledger.BizTransactionTypeId = biztransactiontype.BizTransactionTypeId )\r\n              left outer join MBIZTRANSACTIONCLASS class on(biztransactiontype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID)\r\n              where 1=1\r\n";
                    }
                    //locationtype==1 :Rework
                    else if (LocationType == 1)
                    {
                        // This is the Rework template. The ledger join takes post types 2 and 3
                        // with no ledger location filter, and post type 2 adds to every quantity.
                        // With UOMType 1 each quantity is multiplied by the conversion factor, so
                        // 25 with a factor of 0.5 shows as 12.5.
                        Query = "Select \r\n              :fields\r\n            \r\n           :datereplace,\r\n              item.itemid as ItemId,item.itemcode as ItemCode,item.itemname as ItemName,\r\n            \r\n\r\n             case when sku.skuid =-1 then -1 else sku.skuid end as SkuId,\r\n              case when sku.skuid =-1 then 'NONE' else sku.SkuCode end as SkuCode,\r\n               case when sku.skuid =-1 then 'NONE' else sku.SkuName end as SkuName,  \r\n\r\n              store.StoreId as StoreId,\r\n              store.StoreCode as StoreCode,\r\n              store.StoreName as StoreName,\r\n              case when :uomtype=0 then uom.UOMCode else puom.uomcode end as UOM,\r\n\r\n            ':uomtype' as UOMType,\r\n           \r\n              case when item.CASECOUNT<>0 then \r\n            (cast(floor((ISNULL(stock.Quantity,0))/item.CASECOUNT) as varchar(4000))+'/'+ cast(stock.Quantity-(FLOOR (stock.Quantity/item.CASECOUNT)*item.CASECOUNT)  as varchar(4000)) ) else cast(1 as varchar) end as CaseQuantity,\r\n              case when item.CASECOUNT<>0 then \r\n            (cast(floor((ISNULL(stock.GoodQuantity,0))/item.CASECOUNT) as varchar(4000))+'/'+ cast(stock.GoodQuantity-(FLOOR (stock.GoodQuantity/item.CASECOUNT)*item.CASECOUNT)  as varchar(4000))) else cast(1 as varchar) end   as CaseGoodQuantity,\r\n              case when item.CASECOUNT<>0 then \r\n            (cast(floor((ISNULL(stock.RejectedQuantity,0))/item.CASECOUNT) as varchar(4000))+'/'+ cast(stock.RejectedQuantity-(FLOOR (stock.RejectedQuantity/item.CASECOUNT)*item.CASECOUNT)  as varchar(4000))) else cast(1 as varchar) end  as CaseRejectedQuantity,\r\n             case when item.CASECOUNT<>0 then \r\n            (cast(floor((ISNULL(stock.ReworkQuantity,0))/item.CASECOUNT) as varchar(4000))+'/'+ cast(stock.ReworkQuantity-(FLOOR (stock.ReworkQuantity/item.CASECOUNT)*item.CASECOUNT)  as varchar(4000))) else cast(1 as varchar) end  as CaseReworkQuantity,\r\n             case when item.CASECOUNT<>0 then \r\n            (cast(floor((ISNULL(stock.OtherQuantity,0))/item.CASECOUNT) as varchar(4000))+'/'+ cast(stock.OtherQuantity-(FLOOR (stock.OtherQuantity/item.CASECOUNT)*item.CASECOUNT)  as varchar(4000))  ) else cast(1 as varchar) end  as CaseOtherQuantity,\r\n              case when item.CASECOUNT<>0 then \r\n            (cast(floor((ISNULL(stock.TransactionQuantity,0))/item.CASECOUNT) as varchar(4000))+'/'+ cast(stock.TransactionQuantity-(FLOOR (stock.TransactionQuantity/item.CASECOUNT)*item.CASECOUNT)  as varchar(4000)) ) else cast(1 as varchar) end  as CaseTransactionQuantity,\r\n\r\n            case when :uomtype=0 then ISNULL(stock.Quantity,0)\r\n            when :uomtype=1 then\r\n                 ISNULL(stock.Quantity,0) * item.CONVERSIONFACTOR \r\n            when :uomtype=2 then\r\n          \r\n            case when item.CASECOUNT =0 then ISNULL(stock.Quantity,0) else \r\n            CAST( cast(floor((ISNULL(stock.Quantity,0))/item.CASECOUNT) as varchar(4000))+'.'+cast(cast(stock.Quantity-(FLOOR (stock.Quantity/item.CASECOUNT)*item.CASECOUNT) as INT) as varchar(4000)) as numeric(18,4)) end\r\n            end\r\n            as Quantity,\r\n\r\n              case when :uomtype=0 then ISNULL(stock.GoodQuantity,0)\r\n            when :uomtype=1 then\r\n                 ISNULL(stock.GoodQuantity,0) * item.CONVERSIONFACTOR \r\n            when :uomtype=2 then\r\n            case when item.CASECOUNT =0 then ISNULL(stock.GoodQuantity,0) else \r\n            CAST( cast(floor((ISNULL(stock.GoodQuantity,0))/item.CASECOUNT) as varchar(4000))+'.'+cast(cast(stock.GoodQuantity-(FLOOR (stock.GoodQuantity/item.CASECOUNT)*item.CASECOUNT) as INT) as varchar(4000)) as numeric(18,4)) end\r\n            end\r\n            as GoodQuantity,\r\n\r\n            case when :uomtype=0 then ISNULL(stock.RejectedQuantity,0)\r\n            when :uomtype=1 then\r\n                 ISNULL(stock.RejectedQuantity,0) * item.CONVERSIONFACTOR \r\n            when :uomtype=2 then\r\n            case when item.CASECOUNT =0 then ISNULL(stock.RejectedQuantity,0) else \r\n            CAST( cast(floor((ISNULL(stock.RejectedQuantity,0))/item.CASECOUNT) as varchar(4000))+'.'+cast(cast(stock.RejectedQuantity-(FLOOR (stock.RejectedQuantity/item.CASECOUNT)*item.CASECOUNT) as INT) as varchar(4000)) as numeric(18,4)) end\r\n            end\r\n            as RejectedQuantity,\r\n\r\n\r\n           case when :uomtype=0 then ISNULL(stock.ReworkQuantity,0)\r\n            when :uomtype=1 then\r\n                 ISNULL(stock.ReworkQuantity,0) * item.CONVERSIONFACTOR \r\n            when :uomtype=2 then\r\n            case when item.CASECOUNT =0 then ISNULL(stock.ReworkQuantity,0) else \r\n            CAST( cast(floor((ISNULL(stock.ReworkQuantity,0))/item.CASECOUNT) as varchar(4000))+'.'+cast(cast(stock.ReworkQuantity-(FLOOR (stock.ReworkQuantity/item.CASECOUNT)*item.CASECOUNT) as INT) as varchar(4000)) as numeric(18,4)) end\r\n            end\r\n            as ReworkQuantity,\r\n\r\n             case when :uomtype=0 then ISNULL(stock.OtherQuantity,0)\r\n            when :uomtype=1 then\r\n                 ISNULL(stock.OtherQuantity,0) * item.CONVERSIONFACTOR \r\n            when :uomtype=2 then\r\n            case when item.CASECOUNT =0 then ISNULL(stock.OtherQuantity,0) else \r\n            CAST( cast(floor((ISNULL(stock.OtherQuantity,0))/item.CASECOUNT) as varchar(4000))+'.'+cast(cast(stock.OtherQuantity-(FLOOR (stock.OtherQuantity/item.CASECOUNT)*item.CASECOUNT) as INT) as varchar(4000)) as numeric(18,4)) end\r\n            end\r\n            as OtherQuantity,\r\n\r\n             case when :uomtype=0 then ISNULL(stock.TransactionQuantity,0)\r\n            when :uomtype=1 then\r\n                 ISNULL(stock.TransactionQuantity,0) * item.CONVERSIONFACTOR \r\n            when :uomtype=2 then\r\n            case when item.CASECOUNT =0 then ISNULL(stock.TransactionQuantity,0) else \r\n            CAST( cast(floor((ISNULL(stock.TransactionQuantity,0))/item.CASECOUNT) as varchar(4000))+'.'+cast(cast(stock.TransactionQuantity-(FLOOR (stock.TransactionQuantity/item.CASECOUNT)*item.CASECOUNT) as INT) as varchar(4000)) as numeric(18,4)) end\r\n            end\r\n            as TransactionQuantity,\r\n\r\n           \r\n             ISNULL(item.LASTPURCHASERATE,0) as Rate, \r\n\r\n              case when :stockcosttype=0 then round(ISNULL(stock.PostedValue,0),2)\r\n                   when :stockcosttype=1 then round(ISNULL(c.TOTALCOST,0) * ISNULL(stock.Quantity,0),2) \r\n                   when :stockcosttype=2 then round(ISNULL(c.TOTALCOST,0) * ISNULL(stock.Quantity,0),2) \r\n                   when :stockcosttype=3 then round(ISNULL(item.LASTPURCHASERATE,0) * ISNULL(stock.Quantity,0),2) \r\n              else 0 end as PostedValue,\r\n              :type as Type\r\n            from \r\n              MITEM item left outer join MSKU sku  on (item.itemid = sku.itemid or sku.skuid=-1)\r\n           \r\n              left outer join (\r\n           \r\n            select\r\n                CASE WHEN isnull(tmh.PARTYID,-1) = -1 THEN :partyid ELSE tmh.PARTYID end as PartyId,\r\n               isnull(stockledger.ITEMID,stk.ITEMID) as ItemId,\r\n               ISNULL( stockledger.SKUID,-1) as SkuId,\r\n                stk.STOREID as StoreId,\r\n                isnull(stockledger.ouid,-1) as OUId,\r\n            \r\n              sum( CASE stockledger.StockPostType WHEN 2 THEN stockledger.ACTUALQUANTITY WHEN 1 THEN stockledger.ACTUALQUANTITY*-1 END ) as Quantity,\r\n              sum(CASE stockledger.StockPostType WHEN 2 THEN stockledger.GoodQuantity WHEN 1 THEN stockledger.GoodQuantity*-1 END ) as GoodQuantity,\r\n              sum(CASE stockledger.StockPostType WHEN 2 THEN stockledger.RejectedQuantity WHEN 1 THEN stockledger.RejectedQuantity*-1 END ) as RejectedQuantity,\r\n              sum(CASE stockledger.StockPostType WHEN 2 THEN stockledger.ReworkQuantity WHEN 1 THEN stockledger.ReworkQuantity*-1 END ) as ReworkQuantity,\r\n              sum(CASE stockledger.StockPostType WHEN 2 THEN stockledger.OtherQuantity WHEN 1 THEN stockledger.OtherQuantity*-1 END ) as OtherQuantity,\r\n              sum(CASE stockledger.StockPostType WHEN 2 THEN stockledger.TransactionQuantity WHEN 1 THEN stockledger.TransactionQuantity*-1 END ) as TransactionQuantity,\r\n              sum( CASE stockledger.StockPostType WHEN 2 THEN stockledger.PostedValue WHEN 1 THEN  stockledger.PostedValue *-1 END ) as PostedValue\r\n            from \r\n          \r\n           MITEMSTOCK  stk--------------------------------------\r\n                left outer join -----------------------------\r\n                TSTOCKLEDGER stockledger on(stk.ITEMID=stockledger.ITEMID  and stockledger.STOCKPOSTTYPE in (2,3)----------------------\r\n                 and  stockledger.StockLedgerDate<=':periodtodate'---------------------------\r\n            \r\n             :stockoureplace\r\n                  and stk.STOREID=stockledger.STOREID---------------------\r\n            \r\n                )\r\n            \r\n             outer apply (select distinct itemid from mitemou im where 1=1 and stockledger.itemid=im.itemid  :oureplace  :planreplace) item :applycondition\r\n              left outer join TMMDETAIL tmd on (tmd.itemid=stockledger.itemid and tmd.documentdetailid=stockledger.OBJECTDETAILID and stockledger.OBJECTDETAILTYPEID = -1899997854 )\r\n               left outer join tmmhead tmh on (tmd.documentid=tmh.documentid)\r\n              left outer join MBIZTRANSACTIONTYPE biztransactiontype on(   stockledger.BizTransactionTypeId = biztransactiontype.BizTransactionTypeId )\r\n              left outer join MBIZTRANSACTIONCLASS class on(biztransactiontype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID)\r\n              where 1=1\r\n";

                        // The Rework total text uses the same subquery as the Rework detail.
                        // Paging of the detail rows therefore does not change the grand total
                        // copied onto them.
                        Query1 = "Select \r\n            sum( case when :stockcosttype=0 then ISNULL(stock.PostedValue,0)\r\n                  when :stockcosttype=1 then ISNULL(c.TOTALCOST,0) * ISNULL(stock.Quantity,0) \r\n                  when :stockcosttype=2 then ISNULL(c.TOTALCOST,0) * ISNULL(stock.Quantity,0) \r\n                  when :stockcosttype=3 then ISNULL(item.LASTPURCHASERATE,0) * ISNULL(stock.Quantity,0)  \r\n             else 0 end) as TotalPostedValue,\r\n              :type as Type\r\n            from \r\n              MITEM item left outer join MSKU sku  on (item.itemid = sku.itemid or sku.skuid=-1)\r\n              left outer join (\r\n        \r\n          select\r\n                CASE WHEN isnull(tmh.PARTYID,-1) = -1 THEN :partyid ELSE tmh.PARTYID end as PartyId,\r\n               isnull(stockledger.ITEMID,stk.ITEMID) as ItemId,\r\n               ISNULL( stockledger.SKUID,-1) as SkuId,\r\n                stk.STOREID as StoreId,\r\n                isnull(stockledger.ouid,-1) as OUId,\r\n            \r\n              sum( CASE stockledger.StockPostType WHEN 2 THEN stockledger.ACTUALQUANTITY WHEN 1 THEN stockledger.ACTUALQUANTITY*-1 END ) as Quantity,\r\n              sum(CASE stockledger.StockPostType WHEN 2 THEN stockledger.GoodQuantity WHEN 1 THEN stockledger.GoodQuantity*-1 END ) as GoodQuantity,\r\n              sum(CASE stockledger.StockPostType WHEN 2 THEN stockledger.RejectedQuantity WHEN 1 THEN stockledger.RejectedQuantity*-1 END ) as RejectedQuantity,\r\n              sum(CASE stockledger.StockPostType WHEN 2 THEN stockledger.ReworkQuantity WHEN 1 THEN stockledger.ReworkQuantity*-1 END ) as ReworkQuantity,\r\n              sum(CASE stockledger.StockPostType WHEN 2 THEN stockledger.OtherQuantity WHEN 1 THEN stockledger.OtherQuantity*-1 END ) as OtherQuantity,\r\n              sum(CASE stockledger.StockPostType WHEN 2 THEN stockledger.TransactionQuantity WHEN 1 THEN stockledger.TransactionQuantity*-1 END ) as TransactionQuantity,\r\n              sum( CASE stockledger.StockPostType WHEN 2 THEN stockledger.PostedValue WHEN 1 THEN  stockledger.PostedValue *-1 END ) as PostedValue\r\n              from \r\n\r\n           MITEMSTOCK  stk--------------------------------------\r\n                left outer join -----------------------------\r\n                TSTOCKLEDGER stockledger on(stk.ITEMID=stockledger.ITEMID  and stockledger.STOCKPOSTTYPE in (2,3)----------------------\r\n                 and  stockledger.StockLedgerDate<=':periodtodate'---------------------------\r\n            \r\n             :stockoureplace\r\n                  and stk.STOREID=stockledger.STOREID---------------------\r\n             \r\n                )\r\n            \r\n             outer apply (select distinct itemid from mitemou im where 1=1 and stockledger.itemid=im.itemid  :oureplace  :planreplace) item :applycondition\r\n              left outer join TMMDETAIL tmd on (tmd.itemid=stockledger.itemid and tmd.documentdetailid=stockledger.OBJECTDETAILID and stockledger.OBJECTDETAILTYPEID = -1899997854 )\r\n               left outer join tmmhead tmh on (tmd.documentid=tmh.documentid)\r\n              left outer join MBIZTRANSACTIONTYPE biztransactiontype on(   stockledger.BizTransactionTypeId = biztransactiontype.BizTransactionTypeId )\r\n              left outer join MBIZTRANSACTIONCLASS class on(biztransactiontype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID)\r\n              where 1=1\r\n";
                    }
                    //LocationType==2:Other
                    else
                    {
                        // This is the combined template. All four post types are joined, types 0
                        // and 2 add, and every other joined type subtracts. For example, 0:+10,
                        // 2:+4, 1:-3 and 3:-1 net to 10. Rows whose stock UOM is selected
                        // (:uomtype 0) show uom.UOMCode, and otherwise the purchase UOM code is
                        // shown.
                        Query = "Select \r\n             :fields\r\n          :datereplace,\r\n             item.itemid as ItemId,item.itemcode as ItemCode,item.itemname as ItemName,\r\n            case when sku.skuid =-1 then -1 else sku.skuid end as SkuId,\r\n              case when sku.skuid =-1 then 'NONE' else sku.SkuCode end as SkuCode,\r\n               case when sku.skuid =-1 then 'NONE' else sku.SkuName end as SkuName,  \r\n\r\n             store.StoreId as StoreId,\r\n             store.StoreCode as StoreCode,\r\n             store.StoreName as StoreName,\r\n             case when :uomtype=0 then uom.UOMCode else puom.uomcode end as UOM,\r\n           ':uomtype' as UOMType,\r\n           \r\n            case when item.CASECOUNT<>0 then \r\n            (cast(floor((ISNULL(stock.Quantity,0))/item.CASECOUNT) as varchar(4000))+'/'+ cast(stock.Quantity-(FLOOR (stock.Quantity/item.CASECOUNT)*item.CASECOUNT)  as varchar(4000)) ) else cast(1 as varchar) end as CaseQuantity,\r\n              case when item.CASECOUNT<>0 then \r\n            (cast(floor((ISNULL(stock.GoodQuantity,0))/item.CASECOUNT) as varchar(4000))+'/'+ cast(stock.GoodQuantity-(FLOOR (stock.GoodQuantity/item.CASECOUNT)*item.CASECOUNT)  as varchar(4000))) else cast(1 as varchar) end   as CaseGoodQuantity,\r\n              case when item.CASECOUNT<>0 then \r\n            (cast(floor((ISNULL(stock.RejectedQuantity,0))/item.CASECOUNT) as varchar(4000))+'/'+ cast(stock.RejectedQuantity-(FLOOR (stock.RejectedQuantity/item.CASECOUNT)*item.CASECOUNT)  as varchar(4000))) else cast(1 as varchar) end  as CaseRejectedQuantity,\r\n             case when item.CASECOUNT<>0 then \r\n            (cast(floor((ISNULL(stock.ReworkQuantity,0))/item.CASECOUNT) as varchar(4000))+'/'+ cast(stock.ReworkQuantity-(FLOOR (stock.ReworkQuantity/item.CASECOUNT)*item.CASECOUNT)  as varchar(4000))) else cast(1 as varchar) end  as CaseReworkQuantity,\r\n             case when item.CASECOUNT<>0 then \r\n            (cast(floor((ISNULL(stock.OtherQuantity,0))/item.CASECOUNT) as varchar(4000))+'/'+ cast(stock.OtherQuantity-(FLOOR (stock.OtherQuantity/item.CASECOUNT)*item.CASECOUNT)  as varchar(4000))  ) else cast(1 as varchar) end  as CaseOtherQuantity,\r\n              case when item.CASECOUNT<>0 then \r\n            (cast(floor((ISNULL(stock.TransactionQuantity,0))/item.CASECOUNT) as varchar(4000))+'/'+ cast(stock.TransactionQuantity-(FLOOR (stock.TransactionQuantity/item.CASECOUNT)*item.CASECOUNT)  as varchar(4000)) ) else cast(1 as varchar) end  as CaseTransactionQuantity,\r\n\r\n            case when :uomtype=0 then ISNULL(stock.Quantity,0)\r\n            when :uomtype=1 then\r\n                 ISNULL(stock.Quantity,0) * item.CONVERSIONFACTOR \r\n            when :uomtype=2 then\r\n            \r\n            case when item.CASECOUNT =0 then ISNULL(stock.Quantity,0) else \r\n            CAST( cast(floor((ISNULL(stock.Quantity,0))/item.CASECOUNT) as varchar(4000))+'.'+cast(cast(stock.Quantity-(FLOOR (stock.Quantity/item.CASECOUNT)*item.CASECOUNT) as INT) as varchar(4000)) as numeric(18,4)) end\r\n            end\r\n            as Quantity,\r\n\r\n              case when :uomtype=0 then ISNULL(stock.GoodQuantity,0)\r\n            when :uomtype=1 then\r\n                 ISNULL(stock.GoodQuantity,0) * item.CONVERSIONFACTOR \r\n            when :uomtype=2 then\r\n            case when item.CASECOUNT =0 then ISNULL(stock.GoodQuantity,0) else \r\n            CAST( cast(floor((ISNULL(stock.GoodQuantity,0))/item.CASECOUNT) as varchar(4000))+'.'+cast(cast(stock.GoodQuantity-(FLOOR (stock.GoodQuantity/item.CASECOUNT)*item.CASECOUNT) as INT) as varchar(4000)) as numeric(18,4)) end\r\n            end\r\n            as GoodQuantity,\r\n\r\n            case when :uomtype=0 then ISNULL(stock.RejectedQuantity,0)\r\n            when :uomtype=1 then\r\n                 ISNULL(stock.RejectedQuantity,0) * item.CONVERSIONFACTOR \r\n            when :uomtype=2 then\r\n            case when item.CASECOUNT =0 then ISNULL(stock.RejectedQuantity,0) else \r\n            CAST( cast(floor((ISNULL(stock.RejectedQuantity,0))/item.CASECOUNT) as varchar(4000))+'.'+cast(cast(stock.RejectedQuantity-(FLOOR (stock.RejectedQuantity/item.CASECOUNT)*item.CASECOUNT) as INT) as varchar(4000)) as numeric(18,4)) end\r\n            end\r\n            as RejectedQuantity,\r\n\r\n\r\n           case when :uomtype=0 then ISNULL(stock.ReworkQuantity,0)\r\n            when :uomtype=1 then\r\n                 ISNULL(stock.ReworkQuantity,0) * item.CONVERSIONFACTOR \r\n            when :uomtype=2 then\r\n            case when item.CASECOUNT =0 then ISNULL(stock.ReworkQuantity,0) else \r\n            CAST( cast(floor((ISNULL(stock.ReworkQuantity,0))/item.CASECOUNT) as varchar(4000))+'.'+cast(cast(stock.ReworkQuantity-(FLOOR (stock.ReworkQuantity/item.CASECOUNT)*item.CASECOUNT) as INT) as varchar(4000)) as numeric(18,4)) end\r\n            end\r\n            as ReworkQuantity,\r\n\r\n             case when :uomtype=0 then ISNULL(stock.OtherQuantity,0)\r\n            when :uomtype=1 then\r\n                 ISNULL(stock.OtherQuantity,0) * item.CONVERSIONFACTOR \r\n            when :uomtype=2 then\r\n            case when item.CASECOUNT =0 then ISNULL(stock.OtherQuantity,0) else \r\n            CAST( cast(floor((ISNULL(stock.OtherQuantity,0))/item.CASECOUNT) as varchar(4000))+'.'+cast(cast(stock.OtherQuantity-(FLOOR (stock.OtherQuantity/item.CASECOUNT)*item.CASECOUNT) as INT) as varchar(4000)) as numeric(18,4)) end\r\n            end\r\n            as OtherQuantity,\r\n\r\n             case when :uomtype=0 then ISNULL(stock.TransactionQuantity,0)\r\n            when :uomtype=1 then\r\n                 ISNULL(stock.TransactionQuantity,0) * item.CONVERSIONFACTOR \r\n            when :uomtype=2 then\r\n            case when item.CASECOUNT =0 then ISNULL(stock.TransactionQuantity,0) else \r\n            CAST( cast(floor((ISNULL(stock.TransactionQuantity,0))/item.CASECOUNT) as varchar(4000))+'.'+cast(cast(stock.TransactionQuantity-(FLOOR (stock.TransactionQuantity/item.CASECOUNT)*item.CASECOUNT) as INT) as varchar(4000)) as numeric(18,4)) end\r\n            end\r\n            as TransactionQuantity,\r\n\r\n\r\n             ISNULL(item.LASTPURCHASERATE,0) as Rate, \r\n\r\n              case when :stockcosttype=0 then round(ISNULL(stock.PostedValue,0),2)\r\n                   when :stockcosttype=1 then round(ISNULL(c.TOTALCOST,0) * ISNULL(stock.Quantity,0),2) \r\n                   when :stockcosttype=2 then round(ISNULL(c.TOTALCOST,0) * ISNULL(stock.Quantity,0),2) \r\n                   when :stockcosttype=3 then round(ISNULL(item.LASTPURCHASERATE,0) * ISNULL(stock.Quantity,0),2)  \r\n              else 0 end as PostedValue,\r\n             :type as Type\r\n           from \r\n             MITEM item left outer join MSKU sku  on (item.itemid = sku.itemid or sku.skuid=-1)\r\n             left outer join (\r\n          \r\n           select\r\n                CASE WHEN isnull(tmh.PARTYID,-1) = -1 THEN :partyid ELSE tmh.PARTYID end as PartyId,\r\n               isnull(stockledger.ITEMID,stk.ITEMID) as ItemId,\r\n               ISNULL( stockledger.SKUID,-1) as SkuId,\r\n                stk.STOREID as StoreId,\r\n                isnull(stockledger.ouid,-1) as OUId,\r\n            \r\n             sum( CASE WHEN stockledger.StockPostType in(0,2)   THEN stockledger.ACTUALQUANTITY      ELSE stockledger.ACTUALQUANTITY*-1 END ) as Quantity,\r\n             sum(CASE WHEN  stockledger.StockPostType in(0,2)   THEN stockledger.GoodQuantity        ELSE stockledger.GoodQuantity*-1 END ) as GoodQuantity,\r\n             sum(CASE WHEN  stockledger.StockPostType in(0,2)   THEN stockledger.RejectedQuantity    ELSE stockledger.RejectedQuantity*-1 END ) as RejectedQuantity,\r\n             sum(CASE WHEN  stockledger.StockPostType in(0,2)   THEN stockledger.ReworkQuantity      ELSE stockledger.ReworkQuantity*-1 END ) as ReworkQuantity,\r\n             sum(CASE WHEN  stockledger.StockPostType in(0,2)   THEN stockledger.OtherQuantity       ELSE stockledger.OtherQuantity*-1 END ) as OtherQuantity,\r\n             sum(CASE WHEN  stockledger.StockPostType in(0,2)   THEN stockledger.TransactionQuantity ELSE stockledger.TransactionQuantity*-1 END ) as TransactionQuantity,\r\n             sum(CASE WHEN  stockledger.StockPostType in(0,2)   THEN stockledger.PostedValue         ELSE stockledger.PostedValue *-1 END ) as PostedValue\r\n           from \r\n         \r\n            MITEMSTOCK  stk--------------------------------------\r\n                left outer join -----------------------------\r\n                TSTOCKLEDGER stockledger on(stk.ITEMID=stockledger.ITEMID  and stockledger.STOCKPOSTTYPE in (0,1,2,3)----------------------\r\n                 and  stockledger.StockLedgerDate<=':periodtodate'---------------------------\r\n            \r\n             :stockoureplace\r\n                  and stk.STOREID=stockledger.STOREID---------------------\r\n             \r\n                )\r\n            \r\n             outer apply (select distinct itemid from mitemou im where 1=1 and stockledger.itemid=im.itemid  :oureplace  :planreplace) item :applycondition\r\n              left outer join TMMDETAIL tmd on (tmd.itemid=stockledger.itemid and tmd.documentdetailid=stockledger.OBJECTDETAILID and stockledger.OBJECTDETAILTYPEID = -1899997854 )\r\n               left outer join tmmhead tmh on (tmd.documentid=tmh.documentid)\r\n              left outer join MBIZTRANSACTIONTYPE biztransactiontype on(   stockledger.BizTransactionTypeId = biztransactiontype.BizTransactionTypeId )\r\n              left outer join MBIZTRANSACTIONCLASS class on(biztransactiontype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID)\r\n              where 1=1\r\n";

                        // The combined total text uses the four post type subquery, so its
                        // TotalPostedValue matches the rows of the combined detail query.
                        Query1 = "Select \r\n          sum( case when :stockcosttype=0 then ISNULL(stock.PostedValue,0)\r\n                when :stockcosttype=1 then ISNULL(c.TOTALCOST,0) * ISNULL(stock.Quantity,0) \r\n                when :stockcosttype=2 then ISNULL(c.TOTALCOST,0) * ISNULL(stock.Quantity,0) \r\n                when :stockcosttype=3 then ISNULL(item.LASTPURCHASERATE,0) * ISNULL(stock.Quantity,0)  \r\n           else 0 end) as TotalPostedValue,\r\n            :type as Type\r\n          from \r\n            MITEM item left outer join MSKU sku  on (item.itemid = sku.itemid or sku.skuid=-1)\r\n     \r\n            left outer join (\r\n        \r\n          select\r\n                CASE WHEN isnull(tmh.PARTYID,-1) = -1 THEN :partyid ELSE tmh.PARTYID end as PartyId,\r\n               isnull(stockledger.ITEMID,stk.ITEMID) as ItemId,\r\n               ISNULL( stockledger.SKUID,-1) as SkuId,\r\n                stk.STOREID as StoreId,\r\n                isnull(stockledger.ouid,-1) as OUId,\r\n            \r\n             sum( CASE WHEN stockledger.StockPostType in(0,2)   THEN stockledger.ACTUALQUANTITY      ELSE stockledger.ACTUALQUANTITY*-1 END ) as Quantity,\r\n             sum(CASE WHEN  stockledger.StockPostType in(0,2)   THEN stockledger.GoodQuantity        ELSE stockledger.GoodQuantity*-1 END ) as GoodQuantity,\r\n             sum(CASE WHEN  stockledger.StockPostType in(0,2)   THEN stockledger.RejectedQuantity    ELSE stockledger.RejectedQuantity*-1 END ) as RejectedQuantity,\r\n             sum(CASE WHEN  stockledger.StockPostType in(0,2)   THEN stockledger.ReworkQuantity      ELSE stockledger.ReworkQuantity*-1 END ) as ReworkQuantity,\r\n             sum(CASE WHEN  stockledger.StockPostType in(0,2)   THEN stockledger.OtherQuantity       ELSE stockledger.OtherQuantity*-1 END ) as OtherQuantity,\r\n             sum(CASE WHEN  stockledger.StockPostType in(0,2)   THEN stockledger.TransactionQuantity ELSE stockledger.TransactionQuantity*-1 END ) as TransactionQuantity,\r\n             sum(CASE WHEN  stockledger.StockPostType in(0,2)   THEN stockledger.PostedValue         ELSE stockledger.PostedValue *-1 END ) as PostedValue\r\n             from \r\n            \r\n            MITEMSTOCK  stk--------------------------------------\r\n                left outer join -----------------------------\r\n                TSTOCKLEDGER stockledger on(stk.ITEMID=stockledger.ITEMID  and stockledger.STOCKPOSTTYPE in (0,1,2,3)----------------------\r\n                 and  stockledger.StockLedgerDate<=':periodtodate'---------------------------\r\n            \r\n             :stockoureplace\r\n                  and stk.STOREID=stockledger.STOREID---------------------\r\n            \r\n                )\r\n            \r\n             outer apply (select distinct itemid from mitemou im where 1=1 and stockledger.itemid=im.itemid  :oureplace  :planreplace) item :applycondition\r\n              left outer join TMMDETAIL tmd on (tmd.itemid=stockledger.itemid and tmd.documentdetailid=stockledger.OBJECTDETAILID and stockledger.OBJECTDETAILTYPEID = -1899997854 )\r\n               left outer join tmmhead tmh on (tmd.documentid=tmh.documentid)\r\n              left outer join MBIZTRANSACTIONTYPE biztransactiontype on(   stockledger.BizTransactionTypeId = biztransactiontype.BizTransactionTypeId )\r\n              left outer join MBIZTRANSACTIONCLASS class on(biztransactiontype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID)\r\n              where 1=1 \r\n";

                    }
                }
                else
                {
                    // The count text selects count(*) over the Good subquery regardless of
                    // LocationType. It also stops at the subquery's WHERE, so the lines appended
                    // below land inside the ledger subquery.
                    Query = "Select \r\n          count(*)\r\n           \r\n               from \r\n                MITEM item left outer join MSKU sku  on (item.itemid = sku.itemid or sku.skuid=-1)\r\n                left outer join (\r\n              select\r\n                CASE WHEN isnull(tmh.PARTYID,-1) = -1 THEN :partyid ELSE tmh.PARTYID end as PartyId,\r\n               isnull(stockledger.ITEMID,stk.ITEMID) as ItemId,\r\n               ISNULL( stockledger.SKUID,-1) as SkuId,\r\n                stk.STOREID as StoreId,\r\n                isnull(stockledger.ouid,-1) as OUId,\r\n             \r\n                sum( CASE stockledger.StockPostType WHEN 0 THEN stockledger.ACTUALQUANTITY WHEN 1 THEN stockledger.ACTUALQUANTITY*-1 END ) as Quantity,\r\n                sum(CASE stockledger.StockPostType WHEN 0 THEN stockledger.GoodQuantity WHEN 1 THEN stockledger.GoodQuantity*-1 END ) as GoodQuantity,\r\n                sum(CASE stockledger.StockPostType WHEN 0 THEN stockledger.RejectedQuantity WHEN 1 THEN stockledger.RejectedQuantity*-1 END ) as RejectedQuantity,\r\n                sum(CASE stockledger.StockPostType WHEN 0 THEN stockledger.ReworkQuantity WHEN 1 THEN stockledger.ReworkQuantity*-1 END ) as ReworkQuantity,\r\n                sum(CASE stockledger.StockPostType WHEN 0 THEN stockledger.OtherQuantity WHEN 1 THEN stockledger.OtherQuantity*-1 END ) as OtherQuantity,\r\n                sum(CASE stockledger.StockPostType WHEN 0 THEN stockledger.TransactionQuantity WHEN 1 THEN stockledger.TransactionQuantity*-1 END ) as TransactionQuantity,\r\n                sum( CASE stockledger.StockPostType WHEN 0 THEN stockledger.PostedValue WHEN 1 THEN  stockledger.PostedValue *-1 END ) as PostedValue\r\n              from \r\n            \r\n              MITEMSTOCK  stk--------------------------------------\r\n                left outer join -----------------------------\r\n                TSTOCKLEDGER stockledger on(stk.ITEMID=stockledger.ITEMID  and stockledger.STOCKPOSTTYPE in (0,1)----------------------\r\n                 and  stockledger.StockLedgerDate<=':periodtodate'---------------------------\r\n             \r\n             :stockoureplace\r\n                  and stk.STOREID=stockledger.STOREID---------------------\r\n                 and stockledger.LocationType IN(0)  \r\n                )\r\n             \r\n              outer apply (select distinct itemid from mitemou im where 1=1 and stockledger.itemid=im.itemid  :oureplace  :planreplace) item :applycondition \r\n              left outer join TMMDETAIL tmd on (tmd.itemid=stockledger.itemid and tmd.documentdetailid=stockledger.OBJECTDETAILID and stockledger.OBJECTDETAILTYPEID = -1899997854 )\r\n               left outer join tmmhead tmh on (tmd.documentid=tmh.documentid)\r\n              left outer join MBIZTRANSACTIONTYPE biztransactiontype on(   stockledger.BizTransactionTypeId = biztransactiontype.BizTransactionTypeId )\r\n              left outer join MBIZTRANSACTIONCLASS class on(biztransactiontype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID)\r\n              where 1=1\r\n";

                    // The post type condition is added to the subquery's WHERE before
                    // ApplyStockVendor runs, so it is ANDed with the join's own post type filter.
                    if (LocationType == 0)
                    {
                        Query = Query + "   and stockledger.STOCKPOSTTYPE in (0,1)\r\n";

                    }
                    else if (LocationType == 1)
                    {
                        // For Rework the appended condition names post types 2 and 3, combined
                        // with the Good subquery's join filter.
                        Query = Query + "   and stockledger.STOCKPOSTTYPE in (2,3)\r\n";

                    }
                }
                // Filters are applied first from the request criteria and then from the user's own
                // criteria, so both sets restrict the result.
                Query = ApplyStockVendor(Query, CriteriaDTO, LoginDTO);
                // LoginDTO.UserCriteriaDTO may be null. ApplyStockVendor then returns the text
                // unchanged.
                Query = ApplyStockVendor(Query, LoginDTO.UserCriteriaDTO, LoginDTO);
                Query1 = ApplyStockVendor(Query1, CriteriaDTO, LoginDTO);
                Query1 = ApplyStockVendor(Query1, LoginDTO.UserCriteriaDTO, LoginDTO);
                // The grouping must repeat the PartyId CASE exactly as it is selected, including
                // :partyid, for the aggregate to be valid.
                Query = Query + " group by \r\n";
                Query = Query + " isnull(stockledger.ITEMID,stk.ITEMID),stockledger.SKUID,stk.STOREID,stockledger.ouid, CASE WHEN isnull(tmh.PARTYID,-1) = -1 THEN :partyid ELSE tmh.PARTYID end \r\n";
                // The subquery joins on item and SKU. The `sku.skuid=-1` branch of the MSKU join
                // lets SKU-less stock match the -1 SkuId produced by ISNULL.
                Query = Query + "   )Stock on ( item.itemid = Stock.itemid and sku.skuid = Stock.skuid ) \r\n";
                // Store details come from the stock row's StoreId. Stock rows without a matching
                // store leave the store columns null, and those rows then fail the store.OUID
                // condition added below.
                Query = Query + "        left outer join    mstore store on(  Stock.storeid = store.storeid)\r\n";
                // mitemstock is matched on item and stock store. It supplies the bin number shown
                // for Type 0 and used by the from and to bin filters.
                Query = Query + "  left outer join    mitemstock itemstock on(item.itemid=itemstock.itemid and itemstock.storeid = Stock.storeid)\r\n";

                // Query1 receives the same grouping and joins as Query, so both texts aggregate
                // identical stock rows.
                Query1 = Query1 + " group by \r\n";
                Query1 = Query1 + " isnull(stockledger.ITEMID,stk.ITEMID),stockledger.SKUID,stk.STOREID,stockledger.ouid, CASE WHEN isnull(tmh.PARTYID,-1) = -1 THEN :partyid ELSE tmh.PARTYID end \r\n";
                Query1 = Query1 + "   )Stock on ( item.itemid = Stock.itemid and sku.skuid = Stock.skuid ) \r\n";

                Query1 = Query1 + "        left outer join    mstore store on(  Stock.storeid = store.storeid)\r\n";
                Query1 = Query1 + "  left outer join    mitemstock itemstock on(item.itemid=itemstock.itemid and itemstock.storeid = Stock.storeid)\r\n";


                // Cost type 2 reads product cost rows of type 2, and every other cost type reads
                // type 0. Only rows whose period covers the report date are used, and there is one
                // cost per item, SKU and OU.
                if (CostType == 2)
                {
                    // The cost type 2 join matches item, SKU and the stock row's OU, using rows
                    // whose from and to dates bracket the report date. With a TOTALCOST of 4.255
                    // and a quantity of 10, PostedValue for this cost type is round(42.55,2) =
                    // 42.55.
                    Query = Query + "LEFT OUTER JOIN VPRODUCTCOST c on\r\n";
                    Query = Query + "(item.itemid=c.itemid and sku.skuid=c.skuid   and c.ouid = Stock.OUId \r\n";
                    Query = Query + " and c.type=2 \r\n";
                    Query = Query + "and c.todate>=':periodtodate' \r\n";
                    Query = Query + " and c.fromdate<=':periodtodate' \r\n";
                    Query = Query + ")\r\n";

                    Query1 = Query1 + "LEFT OUTER JOIN VPRODUCTCOST c on\r\n";
                    Query1 = Query1 + "(item.itemid=c.itemid and sku.skuid=c.skuid   and c.ouid = Stock.OUId \r\n";
                    Query1 = Query1 + " and c.type=2 \r\n";
                    Query1 = Query1 + "and c.todate>=':periodtodate' \r\n";
                    Query1 = Query1 + " and c.fromdate<=':periodtodate' \r\n";
                    Query1 = Query1 + ")\r\n";
                }

                else
                {
                    // Every cost type other than 2 joins VPRODUCTCOST type 0 rows. For cost type 1
                    // the detail multiplies their TOTALCOST by the stock quantity.
                    Query = Query + "LEFT OUTER JOIN VPRODUCTCOST c on\r\n";
                    Query = Query + "(item.itemid=c.itemid and sku.skuid=c.skuid   and c.ouid =Stock.OUId  \r\n";
                    Query = Query + " and c.type=0 \r\n";
                    Query = Query + "and c.todate>=':periodtodate' \r\n";
                    Query = Query + " and c.fromdate<=':periodtodate' \r\n";
                    Query = Query + ")\r\n";

                    Query1 = Query1 + "LEFT OUTER JOIN VPRODUCTCOST c on\r\n";
                    Query1 = Query1 + "(item.itemid=c.itemid and sku.skuid=c.skuid   and c.ouid =Stock.OUId  \r\n";
                    Query1 = Query1 + " and c.type=0 \r\n";
                    Query1 = Query1 + "and c.todate>=':periodtodate' \r\n";
                    Query1 = Query1 + " and c.fromdate<=':periodtodate' \r\n";
                    Query1 = Query1 + ")\r\n";
                }
                // These tables are cross-joined by comma. The equality conditions added after the
                // item filters are what tie them to the item, party and currency.
                Query = Query + ",MITEMCATEGORY itemcategory,MITEMSUBCATEGORY itemsubcategory\r\n";
                // mparty and mcurrency are listed here too. Their rows are matched to the stock
                // row's party and that party's currency by the conditions added after the item
                // criteria.
                Query = Query + ",MITEMGROUP itemgroup,MITEMBRAND itembrand,MMODEL model,mparty mp\r\n";
                Query = Query + ",MUOM uom,muom puom,mcurrency cur\r\n";

                // This starts the outer WHERE. Item-level criteria, the join equalities and the
                // filter placeholders are appended after it in that order.
                Query = Query + " Where 1=1 \r\n";


                Query1 = Query1 + ",MITEMCATEGORY itemcategory,MITEMSUBCATEGORY itemsubcategory\r\n";
                Query1 = Query1 + ",MITEMGROUP itemgroup,MITEMBRAND itembrand,MMODEL model,mparty mp\r\n";
                Query1 = Query1 + ",MUOM uom,muom puom,mcurrency cur\r\n";

                Query1 = Query1 + " Where 1=1 \r\n";




                // Item criteria are applied after the outer 'Where 1=1', so the aliases in
                // ApplyStockVendorItem's map (item and sku) must exist in the outer query.
                Query = ApplyStockVendorItem(Query, CriteriaDTO, LoginDTO);
                Query = ApplyStockVendorItem(Query, LoginDTO.UserCriteriaDTO, LoginDTO);
                Query1 = ApplyStockVendorItem(Query1, CriteriaDTO, LoginDTO);
                Query1 = ApplyStockVendorItem(Query1, LoginDTO.UserCriteriaDTO, LoginDTO);



                // These equalities turn the comma-listed master tables into inner joins. An item
                // missing any of category, subcategory, group, brand or model drops out of the
                // report.
                Query = Query + "   and item.CATEGORYID = itemcategory.ITEMCATEGORYID\r\n";
                Query = Query + "   and item.SUBCATEGORYID = itemsubcategory.ITEMSUBCATEGORYID\r\n";
                Query = Query + "   and item.ITEMGROUPID = itemgroup.ITEMGROUPID\r\n";
                Query = Query + "   and item.ITEMBRANDID = itembrand.ITEMBRANDID\r\n";
                Query = Query + "   and item.MODELID = model.MODELID\r\n";
                // Both UOM rows are required: stock UOM for :uomtype 0 and purchase UOM otherwise.
                // An item lacking either UOM id match is excluded.
                Query = Query + "   and item.STOCKUOMID = uom.UOMID\r\n";
                Query = Query + "   and item.purchaseUOMID = puom.UOMID\r\n";
                // Each row takes its party and currency from the stock row's PartyId. Rows whose
                // party has no currency match are dropped.
                Query = Query + "   and mp.PARTYID =Stock.PartyId\r\n";
                Query = Query + " and mp.CURRENCYID =cur.CURRENCYID\r\n";
                // This placeholder receives Partyreplacecondition through the named substitution,
                // e.g. " and  stock.PARTYID in(-1,3,4)" for parties 3 and 4.
                Query = Query + "   :partyreplace \r\n";
                // Items with no matching stock row get a null PartyId through the left join, and
                // this condition removes them.
                Query = Query + "  and stock.PARTYID is not null \r\n";




                // -1 is accepted alongside the selected OUs because ledger rows with no OU are
                // reported as OUId -1 by the subquery.
                Query = Query + " and store.OUID in (:ouid,-1)\r\n";
                // With Ouids "5,6" this becomes "in (5,6,-1)", so ledger rows without an OU stay
                // in the report alongside the selected OUs.
                Query = Query + " and Stock.OUID in (:ouid,-1)\r\n";

                // These four placeholders are resolved by direct string Replace further down,
                // before the named substitution runs.
                Query = Query + "   :itemidreplace \r\n";
                Query = Query + "   :storeidreplace \r\n";
                Query = Query + "   :frombinreplace \r\n";
                Query = Query + "   :tobinreplace \r\n";




                Query1 = Query1 + "   and item.CATEGORYID = itemcategory.ITEMCATEGORYID\r\n";
                Query1 = Query1 + "   and item.SUBCATEGORYID = itemsubcategory.ITEMSUBCATEGORYID\r\n";
                Query1 = Query1 + "   and item.ITEMGROUPID = itemgroup.ITEMGROUPID\r\n";
                Query1 = Query1 + "   and item.ITEMBRANDID = itembrand.ITEMBRANDID\r\n";
                Query1 = Query1 + "   and item.MODELID = model.MODELID\r\n";
                Query1 = Query1 + "   and item.STOCKUOMID = uom.UOMID\r\n";
                Query1 = Query1 + "   and item.purchaseUOMID = puom.UOMID\r\n";
                Query1 = Query1 + "   and mp.PARTYID =Stock.PartyId\r\n";
                Query1 = Query1 + " and mp.CURRENCYID =cur.CURRENCYID\r\n";
                Query1 = Query1 + "  :partyreplace \r\n";
                // Query1 gets the same party, currency and null-party conditions, so the total
                // covers the same vendor rows as the detail.
                Query1 = Query1 + "  and stock.PARTYID is not null \r\n";




                Query1 = Query1 + " and store.OUID in (:ouid,-1)\r\n";
                Query1 = Query1 + " and Stock.OUID in (:ouid,-1)\r\n";

                Query1 = Query1 + "   :itemidreplace \r\n";
                Query1 = Query1 + "   :storeidreplace \r\n";
                Query1 = Query1 + "   :frombinreplace \r\n";
                // The total text carries the same filter placeholders, and each Replace below is
                // applied to both texts alike.
                Query1 = Query1 + "   :tobinreplace \r\n";

                // This local is not used; the party filter comes from Partyreplacecondition
                // through the "partyreplace" key.
                string PartyReplaceCondition = "";

                // Replace leaves the text unchanged when a placeholder is absent, so these calls
                // are harmless for texts that lack :storereplaceOU or :itemoureplace.
                if (Ouids != "")
                {
                    Query = Query.Replace(":storereplaceOU", " and store.OUID in (" + Ouids + ") ");

                    Query = Query.Replace(":itemoureplace", " and Stock.OUID in (" + Ouids + ") ");

                    Query1 = Query1.Replace(":storereplaceOU", " and store.OUID in (" + Ouids + ") ");

                    Query1 = Query1.Replace(":itemoureplace", " and Stock.OUID in (" + Ouids + ") ");
                }
                else
                {
                    Query = Query.Replace(":storereplaceOU", "");
                    Query = Query.Replace(":itemoureplace", "");

                    Query1 = Query1.Replace(":storereplaceOU", "");
                    Query1 = Query1.Replace(":itemoureplace", "");
                }


                // The plan method list goes into the outer apply over mitemou, which decides which
                // items' ledger rows reach the subquery.
                if (masterplanmethod != "")
                {
                    Query = Query.Replace(":planreplace", " and im.MasterPlanMethod in (" + masterplanmethod + ") ");

                    Query1 = Query1.Replace(":planreplace", " and im.MasterPlanMethod in (" + masterplanmethod + ") ");
                }
                else
                {
                    Query = Query.Replace(":planreplace", "");

                    Query1 = Query1.Replace(":planreplace", "");
                }


                if (BinNumberForOther != "")
                {
                    // Single quotes are doubled because the bin text is placed inside a SQL string
                    // literal.
                    Query = Query.Replace(":rpou", " and (itemstock.binnumber like'%" + BinNumberForOther.Replace("'", "''") + "%')");

                    Query1 = Query1.Replace(":rpou", " and (itemstock.binnumber like'%" + BinNumberForOther.Replace("'", "''") + "%')");
                }
                else
                {
                    Query = Query.Replace(":rpou", "");

                    Query1 = Query1.Replace(":rpou", "");
                }


                if (FromBinNumber != "")
                {
                    // The bin range is a string comparison, so the order follows the database
                    // collation rather than numeric order.
                    Query = Query.Replace(":frombinreplace", " and (itemstock.binnumber >='" + FromBinNumber.Replace("'", "''") + "')");


                    Query1 = Query1.Replace(":frombinreplace", " and (itemstock.binnumber >='" + FromBinNumber.Replace("'", "''") + "')");
                }
                else
                {
                    Query = Query.Replace(":frombinreplace", "");

                    Query1 = Query1.Replace(":frombinreplace", "");
                }

                // Because the range compares text, a from bound of "10" and a to bound of "20"
                // also include bin "100", which sorts between them character by character.
                if (ToBinNumber != "")
                {
                    Query = Query.Replace(":tobinreplace", " and (itemstock.binnumber  <='" + ToBinNumber.Replace("'", "''") + "')");

                    Query1 = Query1.Replace(":tobinreplace", " and (itemstock.binnumber  <='" + ToBinNumber.Replace("'", "''") + "')");
                }
                else
                {
                    Query = Query.Replace(":tobinreplace", "");

                    Query1 = Query1.Replace(":tobinreplace", "");
                }

                // ItemIds went through ToIdList, so only integers reach this IN list. With "12,7"
                // the outer WHERE gains " and item.itemid in(12,7) ".
                if (ItemIds != "")
                {
                    Query = Query.Replace(":itemidreplace", " and item.itemid in(" + ItemIds + ") ");

                    Query1 = Query1.Replace(":itemidreplace", " and item.itemid in(" + ItemIds + ") ");
                }
                else
                {
                    Query = Query.Replace(":itemidreplace", "");

                    Query1 = Query1.Replace(":itemidreplace", "");
                }

                // StoreIds filters on the store joined from the stock row, so rows without a
                // matching store are removed by this condition as well.
                if (StoreIds != "")
                {
                    Query = Query.Replace(":storeidreplace", " and  store.storeid in(" + StoreIds + ") ");

                    Query1 = Query1.Replace(":storeidreplace", " and  store.storeid in(" + StoreIds + ") ");
                }
                else
                {
                    Query = Query.Replace(":storeidreplace", "");

                    Query1 = Query1.Replace(":storeidreplace", "");
                }

                // -1 means no quantity filter, 0 keeps zero-stock rows only, and 1 keeps non-zero
                // rows.
                if (QuantityLevel != -1)
                {
                    // A net quantity must equal exactly zero. A stock row built only from
                    // MITEMSTOCK with no ledger entries has a null sum, so it fails this
                    // comparison.
                    if (QuantityLevel == 0)
                    {
                        Query = Query + "   and stock.Quantity = 0\r\n";
                        Query = Query + "   and stock.Quantity = 0\r\n";

                        Query1 = Query1 + "   and stock.Quantity = 0\r\n";
                        Query1 = Query1 + "   and stock.Quantity = 0\r\n";


                    }
                    else if (QuantityLevel == 1)
                    {
                        // Non-zero includes negative net stock. For example, an issue of 5 against
                        // receipts of 3 gives -2 and is kept.
                        Query = Query + "   and stock.Quantity <> 0\r\n";

                        Query1 = Query1 + "   and stock.Quantity <> 0\r\n";
                    }
                }
                // SKU type 0 keeps rows that have a real SKU, and type 1 keeps only SKU-less stock
                // (SKUID -1).
                if (SkuType == 0)
                {
                    // SKU type 0 keeps stock rows with a real SKU. It is appended to the outer
                    // WHERE, where stock is the grouped subquery.
                    Query = Query + "and stock.SKUID<>-1\r\n";
                    Query1 = Query1 + "and stock.SKUID<>-1\r\n";
                }
                else if (SkuType == 1)
                {
                    // SKU type 1 keeps stock rows whose SkuId was mapped to -1 by the ISNULL in
                    // the subquery.
                    Query = Query + " and stock.SKUID=-1\r\n";

                    Query1 = Query1 + " and stock.SKUID=-1\r\n";
                }

                // Any value other than "0" or "1" applies no make-or-buy filter.
                if (IsMakeOrBuy == "0")
                {
                    // The make-or-buy condition is appended to both texts, so the grand total
                    // respects it too.
                    Query = Query + "and item.IsMakeOrBuy in (0)\r\n";

                    Query1 = Query1 + "and item.IsMakeOrBuy in (0)\r\n";
                }
                else if (IsMakeOrBuy == "1")
                {
                    Query = Query + " and item.IsMakeOrBuy in (1)\r\n";

                    Query1 = Query1 + " and item.IsMakeOrBuy in (1)\r\n";
                }
                // Each key here must sit at the same index as its value in ValuesArray. For
                // example, "periodtodate" at index 4 pairs with ConvertedFromEpoch.
                string[] ReplaceStringsArray = {"fields","type","orderby","stockquantityrequired", "periodtodate",
                                                   "stockcosttype","productcosttype","ouid","stockvaluereplace","oureplace",
                                                   "uomtype","slno","tagorder","datereplace","nonregular",
                                                   "ismakeorbuy","partyid","stockoureplace","partyreplace"};
                // Type, OrderBy, StockQuantityRequired, CostType, ProductCostType and
                // NonRegularQty are boxed ints here. The remaining entries are strings built
                // above.
                Object[] ValuesArray = { Fields,Type,OrderBy,StockQuantityRequired,ConvertedFromEpoch,CostType,
                                              ProductCostType,Ouids,StockWithValue,oureplace1,UOMType,SLNO,TagOrder,ReplaceDateValue,
                                              NonRegularQty,  IsMakeOrBuy,PartyIds,stockoureplace,Partyreplacecondition };

                // Placeholders are filled by name from the two parallel arrays below. Keep the key
                // and value positions aligned when adding or removing an entry.
                Query = CommonFunctionsFrameDAL.ChangedByNamedParam(Query, ReplaceStringsArray, ValuesArray);
                // Query1 uses the same key and value arrays, so both texts receive identical
                // values for every placeholder they contain.
                Query1 = CommonFunctionsFrameDAL.ChangedByNamedParam(Query1, ReplaceStringsArray, ValuesArray);

                // The second pass is needed because some substituted values carry placeholders of
                // their own. The datereplace text contains :periodtodate, so the date is only
                // filled in by this pass.
                Query = CommonFunctionsFrameDAL.ChangedByNamedParam(Query, ReplaceStringsArray, ValuesArray);
                // After this pass the Rework and Other datereplace text is filled, because
                // ':periodtodate' from that text is resolved here.
                Query1 = CommonFunctionsFrameDAL.ChangedByNamedParam(Query1, ReplaceStringsArray, ValuesArray);

                // The dialect rewrite runs after every placeholder has been filled, so ISNULL
                // inside substituted text is converted as well. Both letter cases are replaced
                // because the SQL text uses both.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // On Oracle, translate ... using nchar_cs converts the 'NONE' literal to the
                    // national character set used by the SKU code and name CASE branches.
                    Query = Query.Replace("'NONE'", "translate('NONE' using nchar_cs)");
                    Query1 = Query1.Replace("'NONE'", "translate('NONE' using nchar_cs)");
                    // Oracle's CAST to VARCHAR needs a length, so the case-count fallback literal
                    // is produced with to_char instead.
                    Query = Query.Replace("cast(1 as varchar)", "to_char('1')");
                    Query1 = Query1.Replace("cast(1 as varchar)", "to_char('1')");
                    // Oracle has no ISNULL function. Both spellings are mapped to nvl, which takes
                    // the same two arguments in the same order.
                    Query = Query.Replace("isnull", "nvl");
                    Query = Query.Replace("ISNULL", "nvl");
                    Query1 = Query1.Replace("isnull", "nvl");
                    Query1 = Query1.Replace("ISNULL", "nvl");
                }

                // Assigned only in the detail branch. The count branch returns its own list.
                List<StockPositionVendorReportDTO> Result;


                if (!(Count))
                {
                    // The apply placeholder is cleared only for MSSQL and Oracle. On any other
                    // database type it stays in the text.
                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL || LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        Query = Query.Replace(":applycondition", "");
                        Query1 = Query1.Replace(":applycondition", "");
                    }

                    // FirstNumber and MaxResult page the detail rows. The total query below runs
                    // unpaged with -1.
                    Result = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<StockPositionVendorReportDTO>(Query, LoginDTO, FirstNumber, MaxResult);
                    // Quantities arrive already converted by the :uomtype CASE, so TotalQuantity
                    // follows the chosen UOM mode.
                    for (int Index = 0; Index < Result.Count; Index++)
                    {

                        // TotalQuantity is recomputed from the four location parts. For example,
                        // good 8, rejected 1, rework 2 and other 0 give 11.
                        Result[Index].TotalQuantity = Result[Index].GoodQuantity + Result[Index].RejectedQuantity + Result[Index].ReworkQuantity + Result[Index].OtherQuantity;
                        // NonRegularValue is the product of the two DTO fields. For example, 3
                        // units at 2.5 give 7.5.
                        Result[Index].NonRegularValue = Result[Index].NonRegularQuantity * Result[Index].NonRegularRate;
                    }
                    
                    // Query1 returns one grand total, which is copied to every row on the page. If
                    // it returns no row, TotalPostedValue keeps its default.
                    List<StockPositionVendorReportDTO> StockPositionQuantityLevelReportPostedValueDTOList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<StockPositionVendorReportDTO>(Query1, LoginDTO, -1,-1);
                    // Query1 runs with -1 for both paging arguments, so it is not paged and covers
                    // every row that matches the filters.
                    for (int Index = 0; Index < Result.Count; Index++)
                    {
                        if (StockPositionQuantityLevelReportPostedValueDTOList.Count > 0)
                        {
                            Result[Index].TotalPostedValue = StockPositionQuantityLevelReportPostedValueDTOList[0].TotalPostedValue;
                        }

                    }

                    // A StockQuantityRequired of 0 in the criteria marks every row true, and any
                    // other value marks every row false.
                    if (StockQuantityRequired == 0)
                    {
                        // This flag is set in C# after the query runs. It reflects the criterion
                        // value, not any column returned by the SQL.
                        for (int Index = 0; Index < Result.Count; Index++)
                        {
                            Result[Index].StockQuantityRequired = true;
                        }

                    }
                    else
                    {
                        for (int Index = 0; Index < Result.Count; Index++)
                        {
                            Result[Index].StockQuantityRequired = false;
                        }

                    }
                    // The returned list holds only the requested page, each row carrying the
                    // shared grand total.
                    return Result;
                }
                else
                {

                    // In count mode a single DTO is returned, and only NumberOfRecords is set.
                    List<StockPositionVendorReportDTO> Result2 = new List<StockPositionVendorReportDTO>();
                    // The count DTO keeps default values in every field except NumberOfRecords.
                    StockPositionVendorReportDTO StockPositionQuantityLevelReportDTO = new StockPositionVendorReportDTO();


                    // The count text has its apply placeholder cleared under the same
                    // database-type rule as the detail text.
                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL || LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        Query = Query.Replace(":applycondition", "");
                    }
                    

                    
                    // Only Query is used for the count. Query1 is built but not run in this mode.
                    int NumberofRecords = GenericLazyLoadingFrameDAL.TotalCountSql(Query, LoginDTO, true);
                    // The value comes from TotalCountSql run over the count text with all
                    // placeholders filled.
                    StockPositionQuantityLevelReportDTO.NumberOfRecords = NumberofRecords;

                    Result2.Add(StockPositionQuantityLevelReportDTO);

                    // Callers in count mode read NumberOfRecords from the single element of this
                    // list.
                    return Result2;

                }
                #endregion
            }

            catch (Exception excep)
            {
                // Any exception reaches the caller here, including NotFoundException from the
                // party and OU checks and FormatException from ToIdList. The finally block still
                // runs first.
                throw excep;
            }
            finally
            {
                // The references are cleared, but neither helper is disposed here.
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionsFrameDAL = null;
            }
        }

        /// <summary>
        /// Maps criteria fields to the ledger subquery of the vendor stock report (aliases stockledger and biztransactiontype); store, OU, item and party come through their own placeholders.
        /// </summary>
        private string ApplyStockVendor(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // A fresh helper is created for each call. The method runs four times per report:
            // twice on Query and twice on Query1.
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // A null criteria object, such as an absent UserCriteriaDTO, returns the SQL
                // untouched.
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the ledger subquery column it
                    // filters. The SQL passed in ends inside that subquery's WHERE, so only the
                    // stockledger and biztransactiontype aliases are in scope.
                    string[,] FieldNameMap = {
                        {"SKUId", "stockledger.SKUID"},
                        {"BizTransactionTypeId", "stockledger.BIZTRANSACTIONTYPEID"},
                        {"BizTransactionClassId", "biztransactiontype.BIZTRANSACTIONCLASSID"},
                        {"BizTransactionId", "biztransactiontype.BIZTRANSACTIONID"},
                        {"MaterialOwnershipType", "stockledger.MATERIALOWNERSHIPTYPE"}
                    };
                    // ApplyCriteria receives the map, the criteria and the login, and returns the
                    // extended SQL text, which replaces sql.
                    sql = CommonFunctionDAL.ApplyCriteria(sql, FieldNameMap, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception)
            {
                // The bare throw rethrows the exception unchanged, and the finally block below
                // still clears the helper reference.
                throw;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Maps item-level criteria fields to the outer query of the vendor stock report (aliases item and sku).
        /// </summary>
        private string ApplyStockVendorItem(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // A separate helper instance is created for the outer query's criteria, and one is
            // made per call.
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // As in ApplyStockVendor, a null criteria object returns the text unchanged.
                if (CriteriaDTO != null)
                {
                    // SKUId maps to sku.SKUID here and to stockledger.SKUID in ApplyStockVendor,
                    // so a SKU criterion filters both the ledger subquery and the outer item rows.
                    string[,] FieldNameMap = {
                        {"SKUId", "sku.SKUID"},
                        {"ItemCategoryId", "item.CATEGORYID"},
                        {"ItemSubCategoryId", "item.SUBCATEGORYID"},
                        {"ItemGroupId", "item.ITEMGROUPID"},
                        {"ItemBrandId", "item.ITEMBRANDID"},
                        {"ItemModelId", "item.MODELID"}
                    };
                    // The returned text ends with the added conditions. The join equalities and
                    // filter placeholders are appended after it.
                    sql = CommonFunctionDAL.ApplyCriteria(sql, FieldNameMap, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception)
            {
                // The exception propagates to GetStockVendorReport, whose catch passes it on to
                // the caller.
                throw;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
    }
}
