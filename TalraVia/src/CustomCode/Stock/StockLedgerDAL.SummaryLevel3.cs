/*
 * Builds a stock ledger summary grouped three levels deep, by organization unit, store and item
 * category, with opening, inward, outward and closing values for one period. GetStockLedgerLevel3
 * first reads its settings from the first criteria section: the dates, the cost type, the quantity
 * level, the WIP flag, the location type and the id filters. The WIP flag and the location type
 * then pick one of six SQL templates. The method appends grouping, an optional quantity HAVING
 * clause and ordering, fills named placeholders such as :level1 and :periodtodate, and runs the
 * text through the generic NHibernate layer. ToSafeIdList cleans id lists before they go into IN
 * clauses, and ApplyStockLedgerSummaryLevel supplies filtering for the WIP templates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.Stock;
using TalraVia;


namespace TalraVia.CustomCode.Stock
{
    public partial class StockLedgerDAL : IStockLedgerDAL
    {
        /// <summary>
        /// Get method for StockLedger.
        /// </summary>
        /// <param name="FirstNumber">Use this parameter to pass the lazy loading start index.</param>
        /// <param name="MaxResult">Use this parameter to pass the maximum number of records the method should return.</param>
        /// <param name="CriteriaDTO">Use this parameter to pass the default criteria.</param>
        /// <param name="LoginDTO">Use this parameter to pass the logged in user information.</param>
        /// <param name="Count">Use this parameter to choose whether to return the records or to return the count of records.</param>
        /// <returns>This method returns list of StockLedgerSummaryLevel3DTO objects.</returns>
        public List<StockLedgerSummaryLevel3DTO> GetStockLedgerLevel3(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // objGeneric only runs the finished SQL at the end. objCommonFunction is used twice:
            // to convert epoch values while the criteria are read, and to substitute placeholders
            // just before execution. Both therefore live for the whole method and are released in
            // the finally block, which runs whether the method returns or throws.
            IGenericFrameDAL objGeneric = new GenericNhibernateFrameDAL();
            CommonFunctionFrameDAL objCommonFunction = new CommonFunctionFrameDAL();
            try
            {
                // sSQL receives one of the six templates. Text is then appended to it in a fixed
                // order (GROUP BY for the WIP path, HAVING, ORDER BY), and the placeholder
                // substitution runs over the whole string only after all appends are done.
                string sSQL = " ";
                // The three level fragments are substituted for :level1, :level2 and :level3 in
                // the select lists. They are filled only when Type is 0; for any other Type they
                // stay empty strings.
                string sLevel1 = "";
                string sLevel2 = "";
                string sLevel3 = "";
                // The period bounds are kept as dd-MMM-yyyy strings because the templates paste
                // them between quotes, as in ':periodfromdate'. The database compares them with
                // STOCKLEDGERDATE after converting the text, not as bound typed parameters.
                string sPeriodFromDate = "";
                string sPeriodToDate = "";
                // iStockcostType selects the valuation. With 0, the value columns sum POSTEDVALUE
                // straight from the ledger rows. With any other value, they multiply signed
                // GOODQUANTITY by VPRODUCTCOST.totalcost. The value 2 also switches the product
                // cost join to rows of TYPE 2.
                int iStockcostType = 0;
                // Holds the LEFT OUTER JOIN text to VPRODUCTCOST that replaces :productcostreplace
                // in every one of the six templates. The join is present even when the cost type
                // is 0 and its columns are not used.
                string sProductcostReplace = "";
                int iQuantityLevel = -1;// 0=zero quantity;1=non-zero quantity;-1=All 
                int iWIPRequired = 1;//0 Will not have WIP and Will Have Normal
                // Third-level select fragment used by the first half of each non-WIP union, the
                // half restricted to SKUID<>-1. It gives the same category id as sLevel3 but
                // labels the code and name with a trailing WIP.
                string sWIPreplace="";
                // Collects conditions of the form " and column in(...)" from the criteria loop.
                // Only the non-WIP templates contain the :replacefilterfields placeholder, so on
                // the WIP path this text is never placed in the query.
                string sReplaceFilterFields = "";
                // HAVING text that replaces :quantityreplace after each GROUP BY inside the
                // non-WIP union. The WIP path does not use it; it appends its own HAVING clause
                // directly to sSQL.
                string sQuantityreplace = "";
                // Chooses which stock post types count. "0" treats 0 as inward and 1 as outward;
                // "1" uses 2 and 3 the same way; "2" counts 0 or 2 as inward and 1 or 3 as
                // outward. Values are compared as exact strings.
                string sLocationtype = "0";
                // These variables keep the raw criteria text. The SQL receives only the copy
                // filtered by ToSafeIdList, so whatever is stored here never reaches the query
                // directly.
                string sStoreId = "";
                string sOUId = "";
                string sItemId = "";
                string sSKUId = "";
                string sItemCategoryId = "";
                string sItemSubCategoryId = "";
                string sItemBrandId = "";
                string sItemGroupId = "";
                string sItemModelId = "";
                string sBizTransactionTypeId = "";
                string sMaterialOwnershipType = "";

                // With null criteria every setting keeps its default: empty period dates, cost
                // type 0, all quantity levels, the WIP path (flag 1), location type "0" and no id
                // filters.
                if (CriteriaDTO !=null)
                {
                    // Only SectionCriteriaList[0] is read, so settings in later sections have no
                    // effect on this report. An empty section list makes the [0] access throw, and
                    // the catch below passes that exception on to the caller.
                    for(int i=0; i< CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count;i++)
                    {
                        // Each field name is lowered and checked against every known name in a run
                        // of independent ifs. A name matching none of them is ignored. A name that
                        // appears twice is handled twice, with the later value overwriting earlier
                        // scalar settings.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                        {
                            // Convert.ToInt64 requires FieldValue to be numeric text and throws
                            // otherwise. FromEpoch turns that number into a DateTime, which is
                            // written as a two-digit day, a three-letter month and a four-digit
                            // year.
                            sPeriodFromDate = objCommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd-MMM-yyyy");
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                        {
                            // The to date serves several purposes at once. It is the upper bound
                            // in every WHERE clause, the end of the inward and outward windows,
                            // the cut-off for closing values, and the date that must fall inside a
                            // VPRODUCTCOST row's fromdate and todate range.
                            sPeriodToDate = objCommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd-MMM-yyyy");
                        }
                        // The literal passed to ToLower is already lower case, so this comparison
                        // behaves exactly like the plain string comparisons used for the date
                        // fields above.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() ==("stockcosttype").ToLower())
                        {
                            // Convert.ToInt32 throws on text that is not an integer. The exception
                            // leaves through the catch block and is rethrown, so no partial query
                            // is run.
                            iStockcostType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        // The non-WIP branch builds clauses for 0 and 1 and uses a line break for
                        // any other value except -1. The WIP branch appends HAVING only for 0 and
                        // 1, and for any other value appends nothing.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("quantitylevel").ToLower())
                        {
                            iQuantityLevel = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("wiprequired").ToLower())
                        {
                           // Zero selects the union templates, which split rows into SKUID<>-1 and
                           // SKUID=-1. Every other integer selects the single-select WIP
                           // templates.
                           iWIPRequired = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        // The raw value is stored and a filter condition is appended to
                        // sReplaceFilterFields. Example: storeid "3, 9" appends " and
                        // stockledger.storeid in(3,9)". A repeated storeid entry appends a second
                        // IN condition, and a row must then satisfy both.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("storeid").ToLower())
                        {
                            sStoreId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            // ToSafeIdList is applied to every id filter before concatenation, so
                            // only integer entries from the criteria text end up inside the IN
                            // list.
                            sReplaceFilterFields = sReplaceFilterFields +" and  stockledger.storeid in("+ToSafeIdList(sStoreId)+")";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("ouid").ToLower())
                        {
                            sOUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            sReplaceFilterFields = sReplaceFilterFields + " and  stockledger.OUId in(" + ToSafeIdList(sOUId) + ")";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("itemid").ToLower())
                        {
                            sItemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            sReplaceFilterFields = sReplaceFilterFields + " and  stockledger.itemid in(" + ToSafeIdList(sItemId) + ")";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("skuid").ToLower())
                        {
                            sSKUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            sReplaceFilterFields = sReplaceFilterFields + " and  stockledger.skuid in(" + ToSafeIdList(sSKUId) + ")";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("itemcategoryid").ToLower())
                        {
                            sItemCategoryId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            // Category, subcategory, brand, group and model filters test columns
                            // of the item alias. That alias is joined to the ledger through ITEMID
                            // in every template, so these filters narrow ledger rows through their
                            // item master.
                            sReplaceFilterFields = sReplaceFilterFields + " and  item.CategoryId in(" + ToSafeIdList(sItemCategoryId) + ")";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("itemsubcategoryid").ToLower())
                        {
                            sItemSubCategoryId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            sReplaceFilterFields = sReplaceFilterFields + " and  item.subcategoryid in(" + ToSafeIdList(sItemSubCategoryId) + ")";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("itembrandid").ToLower())
                        {
                            sItemBrandId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            sReplaceFilterFields = sReplaceFilterFields + " and  item.itembrandid in(" + ToSafeIdList(sItemBrandId) + ")";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("itemgroupid").ToLower())
                        {
                            sItemGroupId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            sReplaceFilterFields = sReplaceFilterFields + " and  item.ItemGroupId in(" + ToSafeIdList(sItemGroupId) + ")";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("itemmodelid").ToLower())
                        {
                            sItemModelId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            sReplaceFilterFields = sReplaceFilterFields + " and  item.modelid in(" + ToSafeIdList(sItemModelId) + ")";
                        }
                        // Transaction type and ownership type filter columns on the ledger row
                        // itself, like the store, OU, item and SKU filters above.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("biztransactiontypeid").ToLower())
                        {
                            sBizTransactionTypeId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            sReplaceFilterFields = sReplaceFilterFields + " and  stockledger.BIZTransactionTypeId in(" + ToSafeIdList(sBizTransactionTypeId) + ")";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("materialownershiptype").ToLower())
                        {
                            sMaterialOwnershipType = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            // Ownership type values also pass through ToSafeIdList, so only
                            // integer entries survive, exactly as for the id filters.
                            sReplaceFilterFields = sReplaceFilterFields + " and  stockledger.MaterialOwnershipType in(" + ToSafeIdList(sMaterialOwnershipType) + ")";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("locationtype").ToLower())
                        {
                            // The location type is kept as text, unlike the other numeric
                            // settings. It is later compared with the strings "0", "1" and "2",
                            // both to choose a template and to rewrite post types in the HAVING
                            // text.
                            sLocationtype = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }                        
                    }
                }
                // The level fragments are set only for Type 0. Type itself is still substituted
                // for :type, so each result row carries the requested Type in its Type column.
                if (Type == 0)
                {
                    // Each fragment yields an id, a code and a name for its level under the
                    // aliases IdN, CodeN and NameN. Those aliases are what the outer select, the
                    // ORDER BY and the DTO columns depend on.
                    sLevel1 = "stockledger.OUID as Id1,ou.ORGANIZATIONUNITCODE as Code1,ou.ORGANIZATIONUNITNAME as Name1\r\n";
                    sLevel2 = "stockledger.STOREID as Id2,store.STOREcode as Code2,store.STORENAME as Name2\r\n";
                    sLevel3= "item.CATEGORYID as Id3,category.ITEMCATEGORYCODE as Code3,category.ITEMCATEGORYNAME as Name3\r\n";
                    // Produces the same id as sLevel3, but joins ' WIP' onto the code and name
                    // with the + string concatenation operator. For example, category code C1 is
                    // shown as C1 WIP.
                    sWIPreplace = "item.CATEGORYID as Id3,category.itemcategoryCode+' '+'WIP' as Code3,category.itemcategoryName+' '+'WIP' as Name3\r\n";
                
                }

                // Cost type 2 joins product cost rows of TYPE 2. Every other cost type, including
                // 0, joins rows of TYPE 0, although with 0 the value columns never read c.
                if (iStockcostType == 2)
                {
                    // The join matches item, SKU and OU, and keeps cost rows whose fromdate to
                    // todate range contains the period's to date. Because it is an outer join,
                    // ledger rows without a matching cost still count, and isnull(c.totalcost,0)
                    // values them at zero.
                    sProductcostReplace = "left outer join VPRODUCTCOST c on(stockledger.itemid=c.itemid and stockledger.skuid=c.skuid and c.ouid =stockledger.ouid and c.TYPE =2  and c.todate>=':periodtodate' and c.fromdate<=':periodtodate')\r\n";  
                }
                else
                {
                    sProductcostReplace = "left outer join VPRODUCTCOST c on(stockledger.itemid=c.itemid and stockledger.skuid=c.skuid and c.ouid =stockledger.ouid and c.TYPE =0  and c.todate>=':periodtodate' and c.fromdate<=':periodtodate')\r\n";  
                }
                // For without wip

                if (iWIPRequired == 0)
                {
                    // Non-WIP, location type 0. The query is a UNION ALL of two grouped selects
                    // over post types 0 and 1: rows with SKUID<>-1 get the WIP-labelled category,
                    // and rows with SKUID=-1 get the plain label. The union is wrapped in derived
                    // table a so that the ORDER BY can use the aliased columns.
                    if(sLocationtype=="0"){
                        // With cost type 0: opening is signed POSTEDVALUE before the from date;
                        // inward and outward are type 0 and type 1 values inside the period;
                        // closing is the signed sum up to the to date. Example: before the period
                        // +500 and -200, inside +100 and -50, gives opening 300, inward 100,
                        // outward 50, closing 350. Other cost types use totalcost times quantity,
                        // with closing = opening + inward - outward.
                        sSQL = "Select "+
"          a.Id1,a.Id2,a.Id3,a.Code1,a.Code2,a.Code3,a.Name1,Name2,Name3,WIP,OpeningValue,InwardValue,OutwardValue,ClosingValue,Type \r\n"+
"          from "+
"          (Select \r\n"+
"\r\n"+
"              :level1,"+
"              :level2,"+
"              :wipreplace,\r\n"+
"              --Opening \r\n"+
"              case when :stockcosttype=0 then \r\n"+
" 			    isnull(sum(case when stockledger.STOCKLEDGERDATE<':periodfromdate' then case when stockledger.STOCKPOSTTYPE=0"+
"              then stockledger.POSTEDVALUE else stockledger.POSTEDVALUE*-1 end else 0 end),0) \r\n" +
"              else "+
"              sum(isnull(c.totalcost,0) * "+
"              isnull( CASE WHEN stockledger.stockledgerdate<':periodfromdate' THEN \r\n"+
"                        CASE WHEN stockledger.stockposttype=0 THEN stockledger.goodquantity ELSE CASE WHEN stockledger.stockposttype=1 "+
"                        then stockledger.goodquantity *-1 else 0 end END END,0))end\r\n"+
"              as OpeningValue,\r\n"+
"              --Inward           \r\n"+
"              case when :stockcosttype=0 then \r\n"+
"              isnull(sum(case when stockledger.STOCKLEDGERDATE>=':periodfromdate'\r\n"+
"              and stockledger.STOCKLEDGERDATE<=':periodtodate'\r\n"+
"              then case when stockledger.STOCKPOSTTYPE=0 then stockledger.POSTEDVALUE else 0 end else 0 end),0) \r\n"+
"              else \r\n\r\n"+
"              sum(isnull(c.totalcost,0) * \r\n"+
"              isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate' THEN \r\n"+
"              CASE WHEN stockledger.stockposttype=0 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0)) end\r\n"+
"              as InwardValue,\r\n\r\n"+
"              --Outward\r\n"+
"              case when :stockcosttype=0 then \r\n"+
"              isnull(sum(case when stockledger.STOCKLEDGERDATE>=':periodfromdate'\r\n"+
"              and stockledger.STOCKLEDGERDATE<=':periodtodate' then case when stockledger.STOCKPOSTTYPE=1"+
"              then stockledger.POSTEDVALUE else 0 end else 0 end),0)\r\n"+
"              else \r\n"+
"              sum(isnull(c.totalcost,0) * \r\n"+
"              isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate'  THEN \r\n"+
"              CASE WHEN stockledger.stockposttype=1 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0))\r\n"+
"              end as OutwardValue,\r\n"+
"              --Closing \r\n"+
"             case when :stockcosttype=0 then \r\n"+
" 			    isnull(sum(case when stockledger.STOCKLEDGERDATE<=':periodtodate' then case when stockledger.STOCKPOSTTYPE=0"+
"              then stockledger.POSTEDVALUE else stockledger.POSTEDVALUE*-1 end else 0 end),0) \r\n" +
"              else\r\n"+
"               ( \r\n"+
"               sum(isnull(c.totalcost,0) * \r\n"+
"              isnull( CASE WHEN stockledger.stockledgerdate<':periodfromdate' THEN \r\n"+
"                       CASE WHEN stockledger.stockposttype=0 THEN stockledger.goodquantity ELSE CASE WHEN stockledger.stockposttype=1 "+
"                        then stockledger.goodquantity *-1 else 0 end END END,0))\r\n"+
"                      +\r\n"+
"                      sum(isnull(c.totalcost,0) * \r\n"+
"              isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate' THEN \r\n"+
"                       CASE WHEN stockledger.stockposttype=0 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0)) \r\n\r\n"+
"              -\r\n"+
"              sum(isnull(c.totalcost,0) * \r\n"+
"              isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate'  THEN \r\n"+
"                       CASE WHEN stockledger.stockposttype=1 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0))\r\n\r\n"+
"               )\r\n\r\n"+
"               end as ClosingValue,\r\n"+
"              0 as WIP ,\r\n"+
"              :type as Type\r\n"+
"          from "+
"              TSTOCKLEDGER stockledger\r\n"+
"              :productcostreplace,"+
"              MITEM item,\r\n"+
"              MSKU sku,\r\n"+
"              MORGANIZATIONUNIT ou,\r\n"+
"              MITEMCATEGORY category,\r\n"+
"              MITEMSUBCATEGORY subcategory,\r\n"+
"              MITEMGROUP itemgroup,\r\n"+
"              MITEMBRAND itembrand,\r\n"+
"              MMODEL model,\r\n"+
"              MUOM uom,\r\n"+
"              MSTORE store\r\n"+
"          where\r\n"+
"              1=1\r\n"+
"              and stockledger.OUID =ou.OUID\r\n"+
"              and stockledger.storeid=store.storeid\r\n"+
"              and stockledger.ITEMID=item .ITEMID\r\n"+
"              and stockledger.SKUID =sku.SKUID\r\n"+
"              and item .CATEGORYID=category.ITEMCATEGORYID\r\n"+
"              and item.SUBCATEGORYID=subcategory.ITEMSUBCATEGORYID\r\n"+
"              and item.ITEMGROUPID=itemgroup .ITEMGROUPID\r\n"+
"              and item.ITEMBRANDID=itembrand .ITEMBRANDID\r\n"+
"              and item.MODELID=model .MODELID          \r\n"+
"              and ( stockledger.stockposttype IN ( 0, 1 ) ) \r\n"+
"              and stockledger.StockLedgerDate <=':periodtodate'\r\n"+
"              and item.STOCKUOMID=uom .UOMID \r\n"+
"              and stockledger.SKUID<>-1 \r\n" +
"              :replacefilterfields \r\n" +
"           GROUP BY  \r\n" +
"             stockledger.OUID,ou.ORGANIZATIONUNITCODE,ou.ORGANIZATIONUNITNAME, \r\n" +
"             stockledger.STOREID,store.STOREcode,store.STORENAME, \r\n" +
"             item.CATEGORYID,category.ITEMCATEGORYCODE,category.ITEMCATEGORYNAME \r\n"+
"            :quantityreplace \r\n" +
"              Union all \r\n" +
"              Select \r\n" +
"              :level1," +
"              :level2,"+
"              :level3,"+
"              --Opening            \r\n" +
"              case when :stockcosttype=0 then \r\n" +
" 			    isnull(sum(case when stockledger.STOCKLEDGERDATE<':periodfromdate' then case when stockledger.STOCKPOSTTYPE=0" +
"              then stockledger.POSTEDVALUE else stockledger.POSTEDVALUE*-1 end else 0 end),0) \r\n" +
"              else\r\n" +
"              sum(isnull(c.totalcost,0) * \r\n" +
"              isnull( CASE WHEN stockledger.stockledgerdate<':periodfromdate' THEN \r\n" +
"                        CASE WHEN stockledger.stockposttype=0 THEN stockledger.goodquantity ELSE CASE WHEN stockledger.stockposttype=1 " +
"                        then stockledger.goodquantity *-1 else 0 end END END,0))end\r\n" +
"              as OpeningValue,\r\n" +
"              --Inward          \r\n" +
"              case when :stockcosttype=0 then \r\n" +
"              isnull(sum(case when stockledger.STOCKLEDGERDATE>=':periodfromdate'\r\n" +
"              and stockledger.STOCKLEDGERDATE<=':periodtodate'\r\n" +
"              then case when stockledger.STOCKPOSTTYPE=0 then stockledger.POSTEDVALUE else 0 end else 0 end),0) \r\n" +
"              else \r\n\r\n" +
"              sum(isnull(c.totalcost,0) * \r\n" +
"              isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate' THEN \r\n" +
"              CASE WHEN stockledger.stockposttype=0 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0)) end\r\n" +
"              as InwardValue,\r\n\r\n" +
"              --Outward\r\n" +
"              case when :stockcosttype=0 then \r\n" +
"              isnull(sum(case when stockledger.STOCKLEDGERDATE>=':periodfromdate'\r\n" +
"              and stockledger.STOCKLEDGERDATE<=':periodtodate' then case when stockledger.STOCKPOSTTYPE=1" +
"              then stockledger.POSTEDVALUE else 0 end else 0 end),0)\r\n" +
"              else \r\n" +
"              sum(isnull(c.totalcost,0) * \r\n" +
"              isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate'  THEN \r\n" +
"              CASE WHEN stockledger.stockposttype=1 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0))\r\n" +
"              end as OutwardValue,\r\n" +
"              --Closing \r\n" +
"             case when :stockcosttype=0 then \r\n" +
" 			    isnull(sum(case when stockledger.STOCKLEDGERDATE<=':periodtodate' then case when stockledger.STOCKPOSTTYPE=0" +
"              then stockledger.POSTEDVALUE else stockledger.POSTEDVALUE*-1 end else 0 end),0) \r\n" +
"              else\r\n" +
"               ( \r\n" +
"               sum(isnull(c.totalcost,0) * \r\n" +
"              isnull( CASE WHEN stockledger.stockledgerdate<':periodfromdate' THEN \r\n" +
"                       CASE WHEN stockledger.stockposttype=0 THEN stockledger.goodquantity ELSE CASE WHEN stockledger.stockposttype=1 " +
"                        then stockledger.goodquantity *-1 else 0 end END END,0))\r\n" +
"                      +\r\n" +
"                      sum(isnull(c.totalcost,0) * \r\n" +
"              isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate' THEN \r\n" +
"                       CASE WHEN stockledger.stockposttype=0 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0)) \r\n\r\n" +
"              -\r\n" +
"              sum(isnull(c.totalcost,0) * \r\n" +
"              isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate'  THEN \r\n" +
"                       CASE WHEN stockledger.stockposttype=1 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0))\r\n\r\n" +
"               )\r\n\r\n" +
"               end as ClosingValue,\r\n" +
"              0 as WIP ,\r\n" +
"              :type as Type\r\n" +
"          from " +
"              TSTOCKLEDGER stockledger\r\n" +
"               :productcostreplace,"+
"              MITEM item,\r\n" +
"              MSKU sku,\r\n" +
"              MORGANIZATIONUNIT ou,\r\n" +
"              MITEMCATEGORY category,\r\n" +
"              MITEMSUBCATEGORY subcategory,\r\n" +
"              MITEMGROUP itemgroup,\r\n" +
"              MITEMBRAND itembrand,\r\n" +
"              MMODEL model,\r\n" +
"              MUOM uom,\r\n" +
"              MSTORE store\r\n" +
"          where\r\n" +
"              1=1\r\n" +
"              and stockledger.OUID =ou.OUID\r\n" +
"              and stockledger.storeid=store.storeid\r\n" +
"              and stockledger.ITEMID=item .ITEMID\r\n" +
"              and stockledger.SKUID =sku.SKUID\r\n" +
"              and item .CATEGORYID=category.ITEMCATEGORYID\r\n" +
"              and item.SUBCATEGORYID=subcategory.ITEMSUBCATEGORYID\r\n" +
"              and item.ITEMGROUPID=itemgroup .ITEMGROUPID\r\n" +
"              and item.ITEMBRANDID=itembrand .ITEMBRANDID\r\n" +
"              and item.MODELID=model .MODELID          \r\n" +
"              and ( stockledger.stockposttype IN ( 0, 1 ) ) \r\n" +
"              and stockledger.StockLedgerDate <=':periodtodate'\r\n" +
"              and item.STOCKUOMID=uom .UOMID \r\n" +
"              and  stockledger.SKUID=-1 \r\n" +
"              :replacefilterfields \r\n" +
"           GROUP BY  \r\n" +
"             stockledger.OUID,ou.ORGANIZATIONUNITCODE,ou.ORGANIZATIONUNITNAME, \r\n" +
"             stockledger.STOREID,store.STOREcode,store.STORENAME, \r\n" +
"             item.CATEGORYID,category.ITEMCATEGORYCODE,category.ITEMCATEGORYNAME \r\n" +
"           :quantityreplace )a \r\n";
                    }
                   else if(sLocationtype=="1"){
                    // Location type 1 keeps the same shape as location type 0, including the
                    // two-part union and the WIP labelling. It uses post type 2 as inward and 3 as
                    // outward, and the WHERE clause restricts rows to types 2 and 3.
                    sSQL = "Select "+
"              a.Id1,a.Id2,a.Id3,a.Code1,a.Code2,a.Code3,a.Name1,Name2,Name3,WIP,OpeningValue,InwardValue,OutwardValue,ClosingValue,Type \r\n"+
"              from "+
"            (Select \r\n\r\n"+
"             :level1,"+
"             :level2,"+
"             :wipreplace,\r\n"+
"             --Opening           \r\n"+
"             case when :stockcosttype=0 then \r\n"+
"             isnull(sum(case when stockledger.STOCKLEDGERDATE<':periodfromdate' then case when stockledger.STOCKPOSTTYPE=2"+
"             then stockledger.POSTEDVALUE else stockledger.POSTEDVALUE*-1 end else 0 end),0) \r\n"+
"             else\r\n"+
"             sum(isnull(c.totalcost,0) * \r\n"+
"             isnull( CASE WHEN stockledger.stockledgerdate<':periodfromdate' THEN \r\n"+
"                       CASE WHEN stockledger.stockposttype=2 THEN stockledger.goodquantity ELSE CASE WHEN stockledger.stockposttype=3 "+
"                       then stockledger.goodquantity *-1 else 0 end END END,0))end\r\n"+
"             as OpeningValue,\r\n"+
"             --Inward\r\n"+
"          \r\n"+
"             case when :stockcosttype=0 then \r\n"+
"             isnull(sum(case when stockledger.STOCKLEDGERDATE>=':periodfromdate'\r\n"+
"             and stockledger.STOCKLEDGERDATE<=':periodtodate'\r\n"+
"             then case when stockledger.STOCKPOSTTYPE=2 then stockledger.POSTEDVALUE else 0 end else 0 end),0) \r\n"+
"             else \r\n\r\n"+
"             sum(isnull(c.totalcost,0) * \r\n"+
"             isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate' THEN \r\n"+
"             CASE WHEN stockledger.stockposttype=2 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0)) end\r\n"+
"             as InwardValue,\r\n\r\n"+
"             --Outward\r\n"+
"             case when :stockcosttype=0 then \r\n"+
"             isnull(sum(case when stockledger.STOCKLEDGERDATE>=':periodfromdate'\r\n"+
"             and stockledger.STOCKLEDGERDATE<=':periodtodate' then case when stockledger.STOCKPOSTTYPE=3"+
"             then stockledger.POSTEDVALUE else 0 end else 0 end),0)\r\n"+
"             else \r\n"+
"             sum(isnull(c.totalcost,0) * \r\n"+
"             isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate'  THEN \r\n"+
"             CASE WHEN stockledger.stockposttype=3 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0))\r\n"+
"             end as OutwardValue,\r\n"+
"             --Closing \r\n"+
"            case when :stockcosttype=0 then \r\n"+
"             isnull(sum(case when stockledger.STOCKLEDGERDATE<=':periodtodate' then case when stockledger.STOCKPOSTTYPE=2"+
"             then stockledger.POSTEDVALUE else stockledger.POSTEDVALUE*-1 end else 0 end),0) \r\n"+
"             else\r\n"+
"              ( \r\n"+
"              sum(isnull(c.totalcost,0) * \r\n"+
"             isnull( CASE WHEN stockledger.stockledgerdate<':periodfromdate' THEN \r\n"+
"                      CASE WHEN stockledger.stockposttype=2 THEN stockledger.goodquantity ELSE CASE WHEN stockledger.stockposttype=3 "+
"                       then stockledger.goodquantity *-1 else 0 end END END,0))\r\n"+
"                     +\r\n"+
"                     sum(isnull(c.totalcost,0) * \r\n"+
"             isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate' THEN \r\n"+
"                      CASE WHEN stockledger.stockposttype=2 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0)) \r\n\r\n"+
"             -\r\n"+
"             sum(isnull(c.totalcost,0) * \r\n"+
"             isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate'  THEN \r\n"+
"                      CASE WHEN stockledger.stockposttype=3 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0))\r\n\r\n"+
"              )\r\n\r\n"+
"              end as ClosingValue,\r\n"+
"             0 as WIP ,\r\n"+
"             :type as Type\r\n"+
"         from "+
"             TSTOCKLEDGER stockledger\r\n"+
"              :productcostreplace,"+
"             MITEM item,\r\n"+
"             MSKU sku,\r\n"+
"             MORGANIZATIONUNIT ou,\r\n"+
"             MITEMCATEGORY category,\r\n"+
"             MITEMSUBCATEGORY subcategory,\r\n"+
"             MITEMGROUP itemgroup,\r\n"+
"             MITEMBRAND itembrand,\r\n"+
"             MMODEL model,\r\n"+
"             MUOM uom,\r\n"+
"             MSTORE store\r\n"+
"         where\r\n"+
"             1=1\r\n"+
"             and stockledger.OUID =ou.OUID\r\n"+
"             and stockledger.storeid=store.storeid\r\n"+
"             and stockledger.ITEMID=item .ITEMID\r\n"+
"             and stockledger.SKUID =sku.SKUID\r\n"+
"             and item .CATEGORYID=category.ITEMCATEGORYID\r\n"+
"             and item.SUBCATEGORYID=subcategory.ITEMSUBCATEGORYID\r\n"+
"             and item.ITEMGROUPID=itemgroup .ITEMGROUPID\r\n"+
"             and item.ITEMBRANDID=itembrand .ITEMBRANDID\r\n"+
"             and item.MODELID=model .MODELID\r\n"+
"          \r\n"+
"             and ( stockledger.stockposttype IN ( 2, 3 ) ) \r\n"+
"             and stockledger.StockLedgerDate <=':periodtodate'\r\n"+
"             and item.STOCKUOMID=uom .UOMID\r\n"+
"             and stockledger.SKUID<>-1\r\n"+
"             :replacefilterfields\r\n"+
"          GROUP BY \r\n"+
"            stockledger.OUID,ou.ORGANIZATIONUNITCODE,ou.ORGANIZATIONUNITNAME,\r\n"+
"            stockledger.STOREID,store.STOREcode,store.STORENAME,\r\n"+
"            item.CATEGORYID,category.ITEMCATEGORYCODE,category.ITEMCATEGORYNAME\r\n"+
"          :quantityreplace\r\n"+
"\r\n"+
"             Union all\r\n"+
"\r\n"+
"             Select \r\n"+
"\r\n"+
"             :level1,"+
"             :level2,"+
"             :level3,"+
"             --Opening \r\n"+
"          \r\n"+
"             case when :stockcosttype=0 then \r\n"+
" 			    isnull(sum(case when stockledger.STOCKLEDGERDATE<':periodfromdate' then case when stockledger.STOCKPOSTTYPE=2"+
"             then stockledger.POSTEDVALUE else stockledger.POSTEDVALUE*-1 end else 0 end),0) \r\n"+
"             else\r\n"+
"             sum(isnull(c.totalcost,0) * \r\n"+
"             isnull( CASE WHEN stockledger.stockledgerdate<':periodfromdate' THEN \r\n"+
"                       CASE WHEN stockledger.stockposttype=2 THEN stockledger.goodquantity ELSE CASE WHEN stockledger.stockposttype=3 "+
"                       then stockledger.goodquantity *-1 else 0 end END END,0))end\r\n"+
"             as OpeningValue,\r\n"+
"             --Inward\r\n"+
"         \r\n"+
"             case when :stockcosttype=0 then \r\n"+
"             isnull(sum(case when stockledger.STOCKLEDGERDATE>=':periodfromdate'\r\n"+
"             and stockledger.STOCKLEDGERDATE<=':periodtodate'\r\n"+
"             then case when stockledger.STOCKPOSTTYPE=2 then stockledger.POSTEDVALUE else 0 end else 0 end),0) \r\n"+
"             else \r\n\r\n"+
"             sum(isnull(c.totalcost,0) * \r\n"+
"             isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate' THEN \r\n"+
"             CASE WHEN stockledger.stockposttype=2 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0)) end\r\n"+
"             as InwardValue,\r\n\r\n"+
"             --Outward\r\n"+
"             case when :stockcosttype=0 then \r\n"+
"             isnull(sum(case when stockledger.STOCKLEDGERDATE>=':periodfromdate'\r\n"+
"             and stockledger.STOCKLEDGERDATE<=':periodtodate' then case when stockledger.STOCKPOSTTYPE=3"+
"             then stockledger.POSTEDVALUE else 0 end else 0 end),0)\r\n"+
"             else \r\n"+
"             sum(isnull(c.totalcost,0) * \r\n"+
"             isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate'  THEN \r\n"+
"             CASE WHEN stockledger.stockposttype=3 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0))\r\n"+
"             end as OutwardValue,\r\n"+
"             --Closing \r\n"+
"            case when :stockcosttype=0 then \r\n"+
"             isnull(sum(case when stockledger.STOCKLEDGERDATE<=':periodtodate' then case when stockledger.STOCKPOSTTYPE=2"+
"             then stockledger.POSTEDVALUE else stockledger.POSTEDVALUE*-1 end else 0 end),0) \r\n"+
"             else\r\n"+
"              ( \r\n"+
"              sum(isnull(c.totalcost,0) * \r\n"+
"             isnull( CASE WHEN stockledger.stockledgerdate<':periodfromdate' THEN \r\n"+
"                      CASE WHEN stockledger.stockposttype=2 THEN stockledger.goodquantity ELSE CASE WHEN stockledger.stockposttype=3 "+
"                       then stockledger.goodquantity *-1 else 0 end END END,0))\r\n"+
"                     +\r\n"+
"                     sum(isnull(c.totalcost,0) * \r\n"+
"             isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate' THEN \r\n"+
"                      CASE WHEN stockledger.stockposttype=2 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0)) \r\n\r\n"+
"             -\r\n"+
"             sum(isnull(c.totalcost,0) * \r\n"+
"             isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate'  THEN \r\n"+
"                      CASE WHEN stockledger.stockposttype=3 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0))\r\n\r\n"+
"              )\r\n\r\n"+
"              end as ClosingValue,\r\n"+
"             0 as WIP ,\r\n"+
"             :type as Type\r\n"+
"         from "+
"             TSTOCKLEDGER stockledger\r\n"+
"              :productcostreplace,"+
"             MITEM item,\r\n"+
"             MSKU sku,\r\n"+
"             MORGANIZATIONUNIT ou,\r\n"+
"             MITEMCATEGORY category,\r\n"+
"             MITEMSUBCATEGORY subcategory,\r\n"+
"             MITEMGROUP itemgroup,\r\n"+
"             MITEMBRAND itembrand,\r\n"+
"             MMODEL model,\r\n"+
"             MUOM uom,\r\n"+
"             MSTORE store\r\n"+
"         where\r\n"+
"             1=1\r\n"+
"             and stockledger.OUID =ou.OUID\r\n"+
"             and stockledger.storeid=store.storeid\r\n"+
"             and stockledger.ITEMID=item .ITEMID\r\n"+
"             and stockledger.SKUID =sku.SKUID\r\n"+
"             and item .CATEGORYID=category.ITEMCATEGORYID\r\n"+
"             and item.SUBCATEGORYID=subcategory.ITEMSUBCATEGORYID\r\n"+
"             and item.ITEMGROUPID=itemgroup .ITEMGROUPID\r\n"+
"             and item.ITEMBRANDID=itembrand .ITEMBRANDID\r\n"+
"             and item.MODELID=model .MODELID        \r\n"+
"             and ( stockledger.stockposttype IN ( 2, 3 ) ) \r\n"+
"             and stockledger.StockLedgerDate <=':periodtodate'\r\n"+
"             and item.STOCKUOMID=uom .UOMID\r\n"+
"             and  stockledger.SKUID=-1\r\n"+
"             :replacefilterfields\r\n"+
"          GROUP BY \r\n"+
"            stockledger.OUID,ou.ORGANIZATIONUNITCODE,ou.ORGANIZATIONUNITNAME,\r\n"+
"            stockledger.STOREID,store.STOREcode,store.STORENAME,\r\n"+
"            item.CATEGORYID,category.ITEMCATEGORYCODE,category.ITEMCATEGORYNAME\r\n"+
"          :quantityreplace )a \r\n";
                    }
                    else if(sLocationtype=="2"){
                    // Location type 2 counts post types 0 and 2 as inward and 1 and 3 as outward.
                    // Its WHERE clause has no post-type filter. In the cost type 0 columns, any
                    // type outside 0 and 2 is subtracted for opening and closing, while the
                    // product-cost columns subtract only types 1 and 3.
                    sSQL = "Select \r\n" +
"         a.Id1,a.Id2,a.Id3,a.Code1,a.Code2,a.Code3,a.Name1,Name2,Name3,WIP,OpeningValue,InwardValue,OutwardValue,ClosingValue,Type \r\n"+
"         from "+
"         (Select \r\n\r\n"+
"             :level1,"+
"             :level2,"+
"             :wipreplace,\r\n"+
"             --Opening \r\n"+
"           \r\n"+
"             case when :stockcosttype=0 then \r\n"+
"             isnull(sum(case when stockledger.STOCKLEDGERDATE<':periodfromdate' then case when stockledger.STOCKPOSTTYPE in(0,2)"+
"             then stockledger.POSTEDVALUE else stockledger.POSTEDVALUE*-1 end else 0 end),0) \r\n"+
"             else\r\n"+
"             sum(isnull(c.totalcost,0) * \r\n"+
"             isnull( CASE WHEN stockledger.stockledgerdate<':periodfromdate' THEN \r\n"+
"                       CASE WHEN stockledger.stockposttype in(0,2) THEN stockledger.goodquantity ELSE CASE WHEN stockledger.stockposttype in(1,3) "+
"                       then stockledger.goodquantity *-1 else 0 end END END,0))end\r\n"+
"             as OpeningValue,\r\n"+
"             --Inward\r\n"+
"          \r\n"+
"             case when :stockcosttype=0 then \r\n"+
"             isnull(sum(case when stockledger.STOCKLEDGERDATE>=':periodfromdate'\r\n"+
"             and stockledger.STOCKLEDGERDATE<=':periodtodate'\r\n"+
"             then case when stockledger.STOCKPOSTTYPE in(0,2) then stockledger.POSTEDVALUE else 0 end else 0 end),0) \r\n"+
"             else \r\n\r\n"+
"             sum(isnull(c.totalcost,0) * \r\n"+
"             isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate' THEN \r\n"+
"             CASE WHEN stockledger.stockposttype in(0,2) THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0)) end\r\n"+
"             as InwardValue,\r\n\r\n"+
"             --Outward\r\n"+
"             case when :stockcosttype=0 then \r\n"+
"             isnull(sum(case when stockledger.STOCKLEDGERDATE>=':periodfromdate'\r\n"+
"             and stockledger.STOCKLEDGERDATE<=':periodtodate' then case when stockledger.STOCKPOSTTYPE in(1,3)"+
"             then stockledger.POSTEDVALUE else 0 end else 0 end),0)\r\n"+
"             else \r\n"+
"             sum(isnull(c.totalcost,0) * \r\n"+
"             isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate'  THEN \r\n"+
"             CASE WHEN stockledger.stockposttype in(1,3) THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0))\r\n"+
"             end as OutwardValue,\r\n"+
"             --Closing \r\n"+
"            case when :stockcosttype=0 then \r\n"+
"             isnull(sum(case when stockledger.STOCKLEDGERDATE<=':periodtodate' then case when stockledger.STOCKPOSTTYPE in(0,2)"+
"             then stockledger.POSTEDVALUE else stockledger.POSTEDVALUE*-1 end else 0 end),0) \r\n"+
"             else\r\n"+
"              ( \r\n"+
"              sum(isnull(c.totalcost,0) * \r\n"+
"             isnull( CASE WHEN stockledger.stockledgerdate<':periodfromdate' THEN \r\n"+
"                      CASE WHEN stockledger.stockposttype in(0,2) THEN stockledger.goodquantity ELSE CASE WHEN stockledger.stockposttype in(1,3) "+
"                       then stockledger.goodquantity *-1 else 0 end END END,0))\r\n"+
"                     +\r\n"+
"                     sum(isnull(c.totalcost,0) * \r\n"+
"             isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate' THEN \r\n"+
"                      CASE WHEN stockledger.stockposttype in(0,2) THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0)) \r\n\r\n"+
"             -\r\n"+
"             sum(isnull(c.totalcost,0) * \r\n"+
"             isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate'  THEN \r\n"+
"                      CASE WHEN stockledger.stockposttype in(1,3) THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0))\r\n\r\n"+
"              )\r\n\r\n"+
"              end as ClosingValue,\r\n"+
"             0 as WIP ,\r\n"+
"             :type as Type\r\n"+
"         from "+
"             TSTOCKLEDGER stockledger\r\n"+
"              :productcostreplace,"+
"             MITEM item,\r\n"+
"             MSKU sku,\r\n"+
"             MORGANIZATIONUNIT ou,\r\n"+
"             MITEMCATEGORY category,\r\n"+
"             MITEMSUBCATEGORY subcategory,\r\n"+
"             MITEMGROUP itemgroup,\r\n"+
"             MITEMBRAND itembrand,\r\n"+
"             MMODEL model,\r\n"+
"             MUOM uom,\r\n"+
"             MSTORE store\r\n"+
"         where\r\n"+
"             1=1\r\n"+
"             and stockledger.OUID =ou.OUID\r\n"+
"             and stockledger.storeid=store.storeid\r\n"+
"             and stockledger.ITEMID=item .ITEMID\r\n"+
"             and stockledger.SKUID =sku.SKUID\r\n"+
"             and item .CATEGORYID=category.ITEMCATEGORYID\r\n"+
"             and item.SUBCATEGORYID=subcategory.ITEMSUBCATEGORYID\r\n"+
"             and item.ITEMGROUPID=itemgroup .ITEMGROUPID\r\n"+
"             and item.ITEMBRANDID=itembrand .ITEMBRANDID\r\n"+
"             and item.MODELID=model .MODELID          \r\n"+
"             and stockledger.StockLedgerDate <=':periodtodate'\r\n"+
"             and item.STOCKUOMID=uom .UOMID\r\n"+
"             and stockledger.SKUID<>-1\r\n"+
"             :replacefilterfields\r\n"+
"          GROUP BY \r\n"+
"            stockledger.OUID,ou.ORGANIZATIONUNITCODE,ou.ORGANIZATIONUNITNAME,\r\n"+
"            stockledger.STOREID,store.STOREcode,store.STORENAME,\r\n"+
"            item.CATEGORYID,category.ITEMCATEGORYCODE,category.ITEMCATEGORYNAME\r\n"+
"          :quantityreplace\r\n"+
"\r\n"+
"             Union all\r\n"+
"\r\n"+
"             Select \r\n"+
"\r\n"+
"             :level1,"+
"             :level2,"+
"             :level3,"+
"             --Opening \r\n"+
"          \r\n"+
"             case when :stockcosttype=0 then \r\n"+
" 			    isnull(sum(case when stockledger.STOCKLEDGERDATE<':periodfromdate' then case when stockledger.STOCKPOSTTYPE in(0,2)"+
"             then stockledger.POSTEDVALUE else stockledger.POSTEDVALUE*-1 end else 0 end),0) \r\n"+
"             else\r\n"+
"             sum(isnull(c.totalcost,0) * \r\n"+
"             isnull( CASE WHEN stockledger.stockledgerdate<':periodfromdate' THEN \r\n"+
"                       CASE WHEN stockledger.stockposttype in(0,2) THEN stockledger.goodquantity ELSE CASE WHEN stockledger.stockposttype in(1,3) "+
"                       then stockledger.goodquantity *-1 else 0 end END END,0))end\r\n"+
"             as OpeningValue,\r\n"+
"             --Inward\r\n"+
"           \r\n"+
"             case when :stockcosttype=0 then \r\n"+
"             isnull(sum(case when stockledger.STOCKLEDGERDATE>=':periodfromdate'\r\n"+
"             and stockledger.STOCKLEDGERDATE<=':periodtodate'\r\n"+
"             then case when stockledger.STOCKPOSTTYPE in(0,2) then stockledger.POSTEDVALUE else 0 end else 0 end),0) \r\n"+
"             else \r\n\r\n"+
"             sum(isnull(c.totalcost,0) * \r\n"+
"             isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate' THEN \r\n"+
"             CASE WHEN stockledger.stockposttype in(0,2) THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0)) end\r\n"+
"             as InwardValue,\r\n\r\n"+
"             --Outward\r\n"+
"             case when :stockcosttype=0 then \r\n"+
"             isnull(sum(case when stockledger.STOCKLEDGERDATE>=':periodfromdate'\r\n"+
"             and stockledger.STOCKLEDGERDATE<=':periodtodate' then case when stockledger.STOCKPOSTTYPE in(1,3)"+
"             then stockledger.POSTEDVALUE else 0 end else 0 end),0)\r\n"+
"             else \r\n"+
"             sum(isnull(c.totalcost,0) * \r\n"+
"             isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate'  THEN \r\n"+
"             CASE WHEN stockledger.stockposttype in(1,3) THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0))\r\n"+
"             end as OutwardValue,\r\n"+
"             --Closing \r\n"+
"            case when :stockcosttype=0 then \r\n"+
"             isnull(sum(case when stockledger.STOCKLEDGERDATE<=':periodtodate' then case when stockledger.STOCKPOSTTYPE in(0,2)"+
"             then stockledger.POSTEDVALUE else stockledger.POSTEDVALUE*-1 end else 0 end),0) \r\n"+
"             else\r\n"+
"              ( \r\n"+
"              sum(isnull(c.totalcost,0) * \r\n"+
"             isnull( CASE WHEN stockledger.stockledgerdate<':periodfromdate' THEN \r\n"+
"                      CASE WHEN stockledger.stockposttype in(0,2) THEN stockledger.goodquantity ELSE CASE WHEN stockledger.stockposttype in(1,3) "+
"                       then stockledger.goodquantity *-1 else 0 end END END,0))\r\n"+
"                     +\r\n"+
"                     sum(isnull(c.totalcost,0) * \r\n"+
"             isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate' THEN \r\n"+
"                      CASE WHEN stockledger.stockposttype in(0,2) THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0)) \r\n\r\n"+
"             -\r\n"+
"             sum(isnull(c.totalcost,0) * \r\n"+
"             isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate'  THEN \r\n"+
"                      CASE WHEN stockledger.stockposttype in(1,3) THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0))\r\n\r\n"+
"              )\r\n\r\n"+
"              end as ClosingValue,\r\n"+
"             0 as WIP ,\r\n"+
"             :type as Type\r\n"+
"         from "+
"             TSTOCKLEDGER stockledger\r\n"+
"             :productcostreplace,"+
"             MITEM item,\r\n"+
"             MSKU sku,\r\n"+
"             MORGANIZATIONUNIT ou,\r\n"+
"             MITEMCATEGORY category,\r\n"+
"             MITEMSUBCATEGORY subcategory,\r\n"+
"             MITEMGROUP itemgroup,\r\n"+
"             MITEMBRAND itembrand,\r\n"+
"             MMODEL model,\r\n"+
"             MUOM uom,\r\n"+
"             MSTORE store\r\n"+
"         where\r\n"+
"             1=1\r\n"+
"             and stockledger.OUID =ou.OUID\r\n"+
"             and stockledger.storeid=store.storeid\r\n"+
"             and stockledger.ITEMID=item .ITEMID\r\n"+
"             and stockledger.SKUID =sku.SKUID\r\n"+
"             and item .CATEGORYID=category.ITEMCATEGORYID\r\n"+
"             and item.SUBCATEGORYID=subcategory.ITEMSUBCATEGORYID\r\n"+
"             and item.ITEMGROUPID=itemgroup .ITEMGROUPID\r\n"+
"             and item.ITEMBRANDID=itembrand .ITEMBRANDID\r\n"+
"             and item.MODELID=model .MODELID        \r\n"+
"             and stockledger.StockLedgerDate <=':periodtodate'\r\n"+
"             and item.STOCKUOMID=uom .UOMID\r\n"+
"             and  stockledger.SKUID=-1\r\n"+
"             :replacefilterfields\r\n"+
"          GROUP BY \r\n"+
"            stockledger.OUID,ou.ORGANIZATIONUNITCODE,ou.ORGANIZATIONUNITNAME,\r\n"+
"            stockledger.STOREID,store.STOREcode,store.STORENAME,\r\n"+
"            item.CATEGORYID,category.ITEMCATEGORYCODE,category.ITEMCATEGORYNAME\r\n"+
"          :quantityreplace )a \r\n";
                    }
                }

                // For with wip
                else
                {
                    // The WIP path is a single grouped select with no union, no SKUID condition
                    // and no WIP column. Its text deliberately stops inside the WHERE clause, so
                    // that criteria, GROUP BY and HAVING can be appended afterwards.
                    if(sLocationtype=="0"){
                    // The value expressions match the non-WIP location type 0 query. Rows with
                    // SKUID -1 and all other SKUs fall into the same group and carry the plain
                    // category labels from :level3.
                    sSQL = "Select \r\n\r\n"+
"                :level1,"+
"                :level2,"+
"                :level3,"+
"                --Opening                \r\n"+
"                case when :stockcosttype=0 then \r\n"+
" 			    isnull(sum(case when stockledger.STOCKLEDGERDATE<':periodfromdate' then case when stockledger.STOCKPOSTTYPE=0"+
"                then stockledger.POSTEDVALUE else stockledger.POSTEDVALUE*-1 end else 0 end),0) \r\n"+
"                else\r\n"+
"                sum(isnull(c.totalcost,0) * \r\n"+
"                isnull( CASE WHEN stockledger.stockledgerdate<':periodfromdate' THEN \r\n"+
"                          CASE WHEN stockledger.stockposttype=0 THEN stockledger.goodquantity ELSE CASE WHEN stockledger.stockposttype=1 "+
"                          then stockledger.goodquantity *-1 else 0 end END END,0))end\r\n"+
"                as OpeningValue,\r\n"+
"                --Inward                \r\n"+
"                case when :stockcosttype=0 then \r\n"+
"                isnull(sum(case when stockledger.STOCKLEDGERDATE>=':periodfromdate'\r\n"+
"                and stockledger.STOCKLEDGERDATE<=':periodtodate'\r\n"+
"                then case when stockledger.STOCKPOSTTYPE=0 then stockledger.POSTEDVALUE else 0 end else 0 end),0) \r\n"+
"                else \r\n\r\n"+
"                sum(isnull(c.totalcost,0) * \r\n"+
"                isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate' THEN \r\n"+
"                CASE WHEN stockledger.stockposttype=0 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0)) end\r\n"+
"                as InwardValue,\r\n\r\n"+
"                --Outward\r\n"+
"                case when :stockcosttype=0 then \r\n"+
"                isnull(sum(case when stockledger.STOCKLEDGERDATE>=':periodfromdate'\r\n"+
"                and stockledger.STOCKLEDGERDATE<=':periodtodate' then case when stockledger.STOCKPOSTTYPE=1"+
"                then stockledger.POSTEDVALUE else 0 end else 0 end),0)\r\n"+
"                else \r\n"+
"                sum(isnull(c.totalcost,0) * \r\n"+
"                isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate'  THEN \r\n"+
"                CASE WHEN stockledger.stockposttype=1 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0))\r\n"+
"                end as OutwardValue,\r\n"+
"                --Closing \r\n"+
"               case when :stockcosttype=0 then \r\n"+
" 			    isnull(sum(case when stockledger.STOCKLEDGERDATE<=':periodtodate' then case when stockledger.STOCKPOSTTYPE=0"+
"                then stockledger.POSTEDVALUE else stockledger.POSTEDVALUE*-1 end else 0 end),0) \r\n" +
"                else\r\n"+
"                 ( \r\n"+
"                 sum(isnull(c.totalcost,0) * \r\n"+
"                isnull( CASE WHEN stockledger.stockledgerdate<':periodfromdate' THEN \r\n"+
"                         CASE WHEN stockledger.stockposttype=0 THEN stockledger.goodquantity ELSE CASE WHEN stockledger.stockposttype=1 "+
"                          then stockledger.goodquantity *-1 else 0 end END END,0))\r\n"+
"                        +\r\n"+
"                        sum(isnull(c.totalcost,0) * \r\n"+
"                isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate' THEN \r\n"+
"                         CASE WHEN stockledger.stockposttype=0 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0)) \r\n\r\n"+
"                -\r\n"+
"                sum(isnull(c.totalcost,0) * \r\n"+
"                isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate'  THEN \r\n"+
"                         CASE WHEN stockledger.stockposttype=1 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0))\r\n \r\n"+
"                 )\r\n"+
"                 end as ClosingValue,\r\n"+
"                :type as Type\r\n"+
"            from "+
"                TSTOCKLEDGER stockledger\r\n"+
"                 :productcostreplace,"+
"                MITEM item,\r\n"+
"                MSKU sku,\r\n"+
"                MORGANIZATIONUNIT ou,\r\n"+
"                MITEMCATEGORY category,\r\n"+
"                MITEMSUBCATEGORY subcategory,\r\n"+
"                MITEMGROUP itemgroup,\r\n"+
"                MITEMBRAND itembrand,\r\n"+
"                MMODEL model,\r\n"+
"                MUOM uom,\r\n"+
"                MSTORE store\r\n"+
"            where\r\n"+
"                1=1\r\n"+
"                and stockledger.OUID =ou.OUID\r\n"+
"                and stockledger.storeid=store.storeid\r\n"+
"                and stockledger.ITEMID=item .ITEMID\r\n"+
"                and stockledger.SKUID =sku.SKUID\r\n"+
"                and item .CATEGORYID=category.ITEMCATEGORYID\r\n"+
"                and item.SUBCATEGORYID=subcategory.ITEMSUBCATEGORYID\r\n"+
"                and item.ITEMGROUPID=itemgroup .ITEMGROUPID\r\n"+
"                and item.ITEMBRANDID=itembrand .ITEMBRANDID\r\n"+
"                and item.MODELID=model .MODELID             \r\n"+
"                and ( stockledger.stockposttype IN ( 0, 1 ) ) \r\n"+
"                and stockledger.StockLedgerDate <=':periodtodate'\r\n"+
"                and item.STOCKUOMID=uom .UOMID \r\n";
                }
                    else if(sLocationtype=="1"){
                        // Location type 1 version of the WIP select: inward is post type 2,
                        // outward is type 3, and the WHERE clause keeps only types 2 and 3.
                        sSQL = "Select \r\n"+
"               :level1,"+
"               :level2,"+
"               :level3,"+
"               --Opening          \r\n"+
"               case when :stockcosttype=0 then \r\n"+
" 			    isnull(sum(case when stockledger.STOCKLEDGERDATE<':periodfromdate' then case when stockledger.STOCKPOSTTYPE=2"+
"               then stockledger.POSTEDVALUE else stockledger.POSTEDVALUE*-1 end else 0 end),0) \r\n" +
"               else\r\n"+
"               sum(isnull(c.totalcost,0) * \r\n"+
"               isnull( CASE WHEN stockledger.stockledgerdate<':periodfromdate' THEN \r\n"+
"                         CASE WHEN stockledger.stockposttype=2 THEN stockledger.goodquantity ELSE CASE WHEN stockledger.stockposttype=3 "+
"                         then stockledger.goodquantity *-1 else 0 end END END,0))end\r\n"+
"               as OpeningValue,\r\n"+
"               --Inward          \r\n"+
"               case when :stockcosttype=0 then \r\n"+
"               isnull(sum(case when stockledger.STOCKLEDGERDATE>=':periodfromdate'\r\n"+
"               and stockledger.STOCKLEDGERDATE<=':periodtodate'\r\n"+
"               then case when stockledger.STOCKPOSTTYPE=2 then stockledger.POSTEDVALUE else 0 end else 0 end),0) \r\n"+
"               else \r\n\r\n"+
"               sum(isnull(c.totalcost,0) * \r\n"+
"               isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate' THEN \r\n"+
"               CASE WHEN stockledger.stockposttype=2 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0)) end\r\n"+
"               as InwardValue,\r\n\r\n"+
"               --Outward\r\n"+
"               case when :stockcosttype=0 then \r\n"+
"               isnull(sum(case when stockledger.STOCKLEDGERDATE>=':periodfromdate'\r\n"+
"               and stockledger.STOCKLEDGERDATE<=':periodtodate' then case when stockledger.STOCKPOSTTYPE=3"+
"               then stockledger.POSTEDVALUE else 0 end else 0 end),0)\r\n"+
"               else \r\n"+
"               sum(isnull(c.totalcost,0) * \r\n"+
"               isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate'  THEN \r\n"+
"               CASE WHEN stockledger.stockposttype=3 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0))\r\n"+
"               end as OutwardValue,\r\n"+
"               --Closing \r\n"+
"              case when :stockcosttype=0 then \r\n"+
"               isnull(sum(case when stockledger.STOCKLEDGERDATE<=':periodtodate' then case when stockledger.STOCKPOSTTYPE=2"+
"               then stockledger.POSTEDVALUE else stockledger.POSTEDVALUE*-1 end else 0 end),0) \r\n"+
"               else\r\n"+
"                ( \r\n"+
"                sum(isnull(c.totalcost,0) * \r\n"+
"               isnull( CASE WHEN stockledger.stockledgerdate<':periodfromdate' THEN \r\n"+
"                        CASE WHEN stockledger.stockposttype=2 THEN stockledger.goodquantity ELSE CASE WHEN stockledger.stockposttype=3 "+
"                         then stockledger.goodquantity *-1 else 0 end END END,0))\r\n"+
"                       +\r\n"+
"                       sum(isnull(c.totalcost,0) * \r\n"+
"               isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate' THEN \r\n"+
"                        CASE WHEN stockledger.stockposttype=2 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0)) \r\n\r\n"+
"               -\r\n"+
"               sum(isnull(c.totalcost,0) * \r\n"+
"               isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate'  THEN \r\n"+
"                        CASE WHEN stockledger.stockposttype=3 THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0))\r\n \r\n"+
"                )\r\n"+
"                end as ClosingValue,\r\n"+
"               :type as Type\r\n"+
"           from "+
"               TSTOCKLEDGER stockledger\r\n"+
"                :productcostreplace,"+
"               MITEM item,\r\n"+
"               MSKU sku,\r\n"+
"               MORGANIZATIONUNIT ou,\r\n"+
"               MITEMCATEGORY category,\r\n"+
"               MITEMSUBCATEGORY subcategory,\r\n"+
"               MITEMGROUP itemgroup,\r\n"+
"               MITEMBRAND itembrand,\r\n"+
"               MMODEL model,\r\n"+
"               MUOM uom,\r\n"+
"               MSTORE store\r\n"+
"           where\r\n"+
"               1=1\r\n"+
"               and stockledger.OUID =ou.OUID\r\n"+
"               and stockledger.storeid=store.storeid\r\n"+
"               and stockledger.ITEMID=item .ITEMID\r\n"+
"               and stockledger.SKUID =sku.SKUID\r\n"+
"               and item .CATEGORYID=category.ITEMCATEGORYID\r\n"+
"               and item.SUBCATEGORYID=subcategory.ITEMSUBCATEGORYID\r\n"+
"               and item.ITEMGROUPID=itemgroup .ITEMGROUPID\r\n"+
"               and item.ITEMBRANDID=itembrand .ITEMBRANDID\r\n"+
"               and item.MODELID=model .MODELID          \r\n"+
"               and ( stockledger.stockposttype IN ( 2, 3 ) ) \r\n"+
"               and stockledger.StockLedgerDate <=':periodtodate'\r\n"+
"               and item.STOCKUOMID=uom .UOMID \r\n";
                    }
                    else if(sLocationtype=="2"){
                    // Location type 2 version of the WIP select: inward is 0 or 2, outward is 1 or
                    // 3, and the WHERE clause has no post-type filter at all.
                    sSQL = "Select \r\n\r\n"+
"              :level1,"+
"              :level2,"+
"              :level3,"+
"              --Opening           \r\n"+
"              case when :stockcosttype=0 then \r\n"+
" 			    isnull(sum(case when stockledger.STOCKLEDGERDATE<':periodfromdate' then case when stockledger.STOCKPOSTTYPE in(0,2)"+
"              then stockledger.POSTEDVALUE else stockledger.POSTEDVALUE*-1 end else 0 end),0) \r\n"+
"              else\r\n"+
"              sum(isnull(c.totalcost,0) * \r\n"+
"              isnull( CASE WHEN stockledger.stockledgerdate<':periodfromdate' THEN \r\n"+
"                        CASE WHEN stockledger.stockposttype in(0,2) THEN stockledger.goodquantity ELSE CASE WHEN stockledger.stockposttype in(1,3) "+
"                        then stockledger.goodquantity *-1 else 0 end END END,0))end\r\n"+
"              as OpeningValue,\r\n"+
"              --Inward         \r\n"+
"              case when :stockcosttype=0 then \r\n"+
"              isnull(sum(case when stockledger.STOCKLEDGERDATE>=':periodfromdate'\r\n"+
"              and stockledger.STOCKLEDGERDATE<=':periodtodate'\r\n"+
"              then case when stockledger.STOCKPOSTTYPE in(0,2) then stockledger.POSTEDVALUE else 0 end else 0 end),0) \r\n"+
"              else \r\n\r\n"+
"              sum(isnull(c.totalcost,0) * \r\n"+
"              isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate' THEN \r\n"+
"              CASE WHEN stockledger.stockposttype in(0,2) THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0)) end\r\n"+
"              as InwardValue,\r\n\r\n"+
"              --Outward\r\n"+
"              case when :stockcosttype=0 then \r\n"+
"              isnull(sum(case when stockledger.STOCKLEDGERDATE>=':periodfromdate'\r\n"+
"              and stockledger.STOCKLEDGERDATE<=':periodtodate' then case when stockledger.STOCKPOSTTYPE in(1,3)"+
"              then stockledger.POSTEDVALUE else 0 end else 0 end),0)\r\n"+
"              else \r\n"+
"              sum(isnull(c.totalcost,0) * \r\n"+
"              isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate'  THEN \r\n"+
"              CASE WHEN stockledger.stockposttype in(1,3) THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0))\r\n"+
"              end as OutwardValue,\r\n"+
"              --Closing \r\n"+
"             case when :stockcosttype=0 then \r\n"+
" 			    isnull(sum(case when stockledger.STOCKLEDGERDATE<=':periodtodate' then case when stockledger.STOCKPOSTTYPE in(0,2)"+
"              then stockledger.POSTEDVALUE else stockledger.POSTEDVALUE*-1 end else 0 end),0) \r\n" +
"              else\r\n"+
"               ( \r\n"+
"               sum(isnull(c.totalcost,0) * \r\n"+
"              isnull( CASE WHEN stockledger.stockledgerdate<':periodfromdate' THEN \r\n"+
"                       CASE WHEN stockledger.stockposttype in(0,2) THEN stockledger.goodquantity ELSE CASE WHEN stockledger.stockposttype in(1,3) "+
"                        then stockledger.goodquantity *-1 else 0 end END END,0))\r\n"+
"                      +\r\n"+
"                      sum(isnull(c.totalcost,0) * \r\n"+
"              isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate' THEN \r\n"+
"                       CASE WHEN stockledger.stockposttype in(0,2) THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0)) \r\n\r\n"+
"              -\r\n"+
"              sum(isnull(c.totalcost,0) * \r\n"+
"              isnull(CASE WHEN stockledger.stockledgerdate between ':periodfromdate' and  ':periodtodate'  THEN \r\n"+
"                       CASE WHEN stockledger.stockposttype in(1,3) THEN stockledger.goodquantity ELSE 0 END ELSE 0 END,0))\r\n\r\n"+
"               )\r\n"+
"               end as ClosingValue,\r\n"+
"              :type as Type\r\n"+
"          from "+
"              TSTOCKLEDGER stockledger\r\n"+
"               :productcostreplace,"+
"              MITEM item,\r\n"+
"              MSKU sku,\r\n"+
"              MORGANIZATIONUNIT ou,\r\n"+
"              MITEMCATEGORY category,\r\n"+
"              MITEMSUBCATEGORY subcategory,\r\n"+
"              MITEMGROUP itemgroup,\r\n"+
"              MITEMBRAND itembrand,\r\n"+
"              MMODEL model,\r\n"+
"              MUOM uom,\r\n"+
"              MSTORE store\r\n"+
"          where\r\n"+
"              1=1\r\n"+
"              and stockledger.OUID =ou.OUID\r\n"+
"              and stockledger.storeid=store.storeid\r\n"+
"              and stockledger.ITEMID=item .ITEMID\r\n"+
"              and stockledger.SKUID =sku.SKUID\r\n"+
"              and item .CATEGORYID=category.ITEMCATEGORYID\r\n"+
"              and item.SUBCATEGORYID=subcategory.ITEMSUBCATEGORYID\r\n"+
"              and item.ITEMGROUPID=itemgroup .ITEMGROUPID\r\n"+
"              and item.ITEMBRANDID=itembrand .ITEMBRANDID\r\n"+
"              and item.MODELID=model .MODELID\r\n"+
"          \r\n"+
"              and stockledger.StockLedgerDate <=':periodtodate'\r\n"+
"              and item.STOCKUOMID=uom .UOMID\r\n";
                    }
                    
                    // The request criteria are applied first and the user's criteria from LoginDTO
                    // second. Both calls run while sSQL still ends inside the WHERE clause, before
                    // any GROUP BY, HAVING or ORDER BY text exists. A null LoginDTO throws on the
                    // next call.
                    sSQL=ApplyStockLedgerSummaryLevel( sSQL,CriteriaDTO,LoginDTO);

                    // When UserCriteriaDTO is null, ApplyStockLedgerSummaryLevel skips the mapping
                    // and returns the text unchanged, so the query proceeds with the request
                    // criteria alone.
                    sSQL = ApplyStockLedgerSummaryLevel(sSQL, LoginDTO.UserCriteriaDTO, LoginDTO);

                }
                // The WIP templates carry no GROUP BY of their own, so it is added here. The
                // non-WIP templates already group and filter inside the derived table, and they
                // take their HAVING through :quantityreplace instead.
                if (iWIPRequired != 0)
                {
                    sSQL += " GROUP BY \r\n";
                    if (Type == 0)
                    {
                        // These grouping columns are the same columns that sLevel1, sLevel2 and
                        // sLevel3 select for Type 0. Grouping by id, code and name together lets
                        // all three appear in the select list.
                        sSQL += " stockledger.OUID,ou.ORGANIZATIONUNITCODE,ou.ORGANIZATIONUNITNAME,\r\n";
                        sSQL += " stockledger.STOREID,store.STOREcode,store.STORENAME,\r\n";
                        sSQL += " item.CATEGORYID,category.ITEMCATEGORYCODE,category.ITEMCATEGORYNAME\r\n";
                    }

                    // The HAVING tests compare quantities, not values. Opening quantity is the
                    // signed GOODQUANTITY before the from date. Closing quantity is opening plus
                    // inward quantity minus outward quantity within the period.
                    if (iQuantityLevel != -1)
                    {
                        // Level 0 keeps groups whose opening or closing quantity is zero. Example:
                        // opening 4, inward 0, outward 4 gives closing 0, so the group is kept.
                        // Opening 4 with closing 2 is dropped.
                        if (iQuantityLevel == 0)
                        {
                            if(sLocationtype=="0"){
                    // For location type 0, the opening sum treats post type 0 as plus and every
                    // other type as minus. The WHERE clause of this template already limits rows
                    // to types 0 and 1.
                    sSQL += "having \r\n";
                    // The first opening Sum has no Isnull. Its inner CASE returns 0 for later
                    // rows, so a group that has only rows inside the period still sums to 0 rather
                    // than NULL.
                    sSQL += "((Sum(CASE WHEN stockledger .STOCKLEDGERDATE < ':periodfromdate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 0 THEN stockledger.GOODQUANTITY ELSE stockledger.GOODQUANTITY * -1 END ELSE 0 END) )=0 \r\nOR (Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE < ':periodfromdate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 0 THEN stockledger.GOODQUANTITY ELSE stockledger.GOODQUANTITY * -1 END ELSE 0 END), 0) \r\n+ Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE >= ':periodfromdate' AND stockledger.STOCKLEDGERDATE <= ':periodtodate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 0 THEN stockledger.GOODQUANTITY ELSE 0 END ELSE 0 END), 0) \r\n- Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE >= ':periodfromdate' AND stockledger.STOCKLEDGERDATE <= ':periodtodate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 1 THEN stockledger.GOODQUANTITY ELSE 0 END ELSE 0 END), 0))=0 ) \r\n";
                            }
                             if(sLocationtype=="1"){
                    sSQL += "having \r\n";
                    // The same zero-quantity test written for location type 1, with post type 2 as
                    // plus and type 3 as outward, matching the IN (2, 3) filter of the template.
                    sSQL += "((Sum(CASE WHEN stockledger .STOCKLEDGERDATE < ':periodfromdate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 2 THEN stockledger.GOODQUANTITY ELSE stockledger.GOODQUANTITY * -1 END ELSE 0 END) )=0 \r\nOR (Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE < ':periodfromdate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 2 THEN stockledger.GOODQUANTITY ELSE stockledger.GOODQUANTITY * -1 END ELSE 0 END), 0) \r\n+ Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE >= ':periodfromdate' AND stockledger.STOCKLEDGERDATE <= ':periodtodate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 2 THEN stockledger.GOODQUANTITY ELSE 0 END ELSE 0 END), 0) \r\n- Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE >= ':periodfromdate' AND stockledger.STOCKLEDGERDATE <= ':periodtodate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 3 THEN stockledger.GOODQUANTITY ELSE 0 END ELSE 0 END), 0))=0 ) \r\n";
                            }
                            if (sLocationtype == "2")
                            {
                                sSQL += "having \r\n";
                                // Location type 2 variant. In the opening sum, every type other
                                // than 0 and 2 counts as minus, since this template's WHERE clause
                                // has no post-type restriction.
                                sSQL += "((Sum(CASE WHEN stockledger .STOCKLEDGERDATE < ':periodfromdate' THEN CASE WHEN stockledger.STOCKPOSTTYPE in(0,2) THEN stockledger.GOODQUANTITY ELSE stockledger.GOODQUANTITY * -1 END ELSE 0 END) )=0 \r\nOR (Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE < ':periodfromdate' THEN CASE WHEN stockledger.STOCKPOSTTYPE in (0,2) THEN stockledger.GOODQUANTITY ELSE stockledger.GOODQUANTITY * -1 END ELSE 0 END), 0) \r\n+ Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE >= ':periodfromdate' AND stockledger.STOCKLEDGERDATE <= ':periodtodate' THEN CASE WHEN stockledger.STOCKPOSTTYPE in (0,2) THEN stockledger.GOODQUANTITY ELSE 0 END ELSE 0 END), 0) \r\n- Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE >= ':periodfromdate' AND stockledger.STOCKLEDGERDATE <= ':periodtodate' THEN CASE WHEN stockledger.STOCKPOSTTYPE in(1,3) THEN stockledger.GOODQUANTITY ELSE 0 END ELSE 0 END), 0))=0 ) \r\n";
                            }
                        }
                        else if (iQuantityLevel == 1)
                        {
                            if(sLocationtype=="0"){
                    sSQL += "having \r\n";
                    // Level 1 replaces each =0 with <>0, so a group is kept when its opening or
                    // its closing quantity is non-zero. Example: opening 0, inward 5, outward 0
                    // gives closing 5, so the group is kept.
                    sSQL += "((Sum(CASE WHEN stockledger .STOCKLEDGERDATE < ':periodfromdate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 0 THEN stockledger.GOODQUANTITY ELSE stockledger.GOODQUANTITY * -1 END ELSE 0 END) )<>0 \r\nOR (Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE < ':periodfromdate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 0 THEN stockledger.GOODQUANTITY ELSE stockledger.GOODQUANTITY * -1 END ELSE 0 END), 0) \r\n+ Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE >= ':periodfromdate' AND stockledger.STOCKLEDGERDATE <= ':periodtodate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 0 THEN stockledger.GOODQUANTITY ELSE 0 END ELSE 0 END), 0) \r\n- Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE >= ':periodfromdate' AND stockledger.STOCKLEDGERDATE <= ':periodtodate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 1 THEN stockledger.GOODQUANTITY ELSE 0 END ELSE 0 END), 0))<>0 ) \r\n";
                            }
                             if(sLocationtype=="1"){
                    sSQL += "having \r\n";
                    sSQL += "((Sum(CASE WHEN stockledger .STOCKLEDGERDATE < ':periodfromdate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 2 THEN stockledger.GOODQUANTITY ELSE stockledger.GOODQUANTITY * -1 END ELSE 0 END) )<>0 \r\nOR (Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE < ':periodfromdate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 2 THEN stockledger.GOODQUANTITY ELSE stockledger.GOODQUANTITY * -1 END ELSE 0 END), 0) \r\n+ Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE >= ':periodfromdate' AND stockledger.STOCKLEDGERDATE <= ':periodtodate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 2 THEN stockledger.GOODQUANTITY ELSE 0 END ELSE 0 END), 0) \r\n- Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE >= ':periodfromdate' AND stockledger.STOCKLEDGERDATE <= ':periodtodate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 3 THEN stockledger.GOODQUANTITY ELSE 0 END ELSE 0 END), 0))<>0 ) \r\n";
                            }
                            if (sLocationtype == "2")
                            {
                                sSQL += "having \r\n";
                                // The location type 2 non-zero test uses the same in-lists, (0,2)
                                // and (1,3), as the zero test above, so both levels classify post
                                // types the same way.
                                sSQL += "((Sum(CASE WHEN stockledger .STOCKLEDGERDATE < ':periodfromdate' THEN CASE WHEN stockledger.STOCKPOSTTYPE in(0,2) THEN stockledger.GOODQUANTITY ELSE stockledger.GOODQUANTITY * -1 END ELSE 0 END) )<>0 \r\nOR (Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE < ':periodfromdate' THEN CASE WHEN stockledger.STOCKPOSTTYPE in (0,2) THEN stockledger.GOODQUANTITY ELSE stockledger.GOODQUANTITY * -1 END ELSE 0 END), 0) \r\n+ Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE >= ':periodfromdate' AND stockledger.STOCKLEDGERDATE <= ':periodtodate' THEN CASE WHEN stockledger.STOCKPOSTTYPE in(0,2) THEN stockledger.GOODQUANTITY ELSE 0 END ELSE 0 END), 0) \r\n- Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE >= ':periodfromdate' AND stockledger.STOCKLEDGERDATE <= ':periodtodate' THEN CASE WHEN stockledger.STOCKPOSTTYPE in(1,3) THEN stockledger.GOODQUANTITY ELSE 0 END ELSE 0 END), 0))<>0 ) \r\n";
                            }
                        }
                    }
                }
                // On the non-WIP path, a single HAVING string is built instead, and the
                // :quantityreplace placeholder carries it into both halves of the union.
                if (iWIPRequired == 0)
                {
                    if (iQuantityLevel != -1)
                    {
                        if (iQuantityLevel == 0)
                        {
                            // This is written with post types 0 and 1 and is adjusted below for
                            // location types 1 and 2.
                            // When iQuantityLevel stays -1, sQuantityreplace stays empty and the
                            // placeholder is replaced with nothing.
                            sQuantityreplace = "having ((Sum(CASE WHEN stockledger .STOCKLEDGERDATE < ':periodfromdate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 0 THEN stockledger.GOODQUANTITY ELSE stockledger.GOODQUANTITY * -1 END ELSE 0 END) )=0 \r\nOR (Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE < ':periodfromdate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 0 THEN stockledger.GOODQUANTITY ELSE stockledger.GOODQUANTITY * -1 END ELSE 0 END), 0) \r\n+ Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE >= ':periodfromdate' AND stockledger.STOCKLEDGERDATE <= ':periodtodate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 0 THEN stockledger.GOODQUANTITY ELSE 0 END ELSE 0 END), 0) \r\n- Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE >= ':periodfromdate' AND stockledger.STOCKLEDGERDATE <= ':periodtodate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 1 THEN stockledger.GOODQUANTITY ELSE 0 END ELSE 0 END), 0))=0 ) \r\n";
                        }
                        else if (iQuantityLevel == 1)
                        {
                            // Same expressions as the level 0 string, with <>0 on both the opening
                            // test and the closing test.
                            sQuantityreplace = "having ((Sum(CASE WHEN stockledger .STOCKLEDGERDATE < ':periodfromdate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 0 THEN stockledger.GOODQUANTITY ELSE stockledger.GOODQUANTITY * -1 END ELSE 0 END) )<>0 \r\nOR (Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE < ':periodfromdate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 0 THEN stockledger.GOODQUANTITY ELSE stockledger.GOODQUANTITY * -1 END ELSE 0 END), 0) \r\n+ Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE >= ':periodfromdate' AND stockledger.STOCKLEDGERDATE <= ':periodtodate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 0 THEN stockledger.GOODQUANTITY ELSE 0 END ELSE 0 END), 0) \r\n- Isnull(Sum(CASE WHEN stockledger.STOCKLEDGERDATE >= ':periodfromdate' AND stockledger.STOCKLEDGERDATE <= ':periodtodate' THEN CASE WHEN stockledger.STOCKPOSTTYPE = 1 THEN stockledger.GOODQUANTITY ELSE 0 END ELSE 0 END), 0))<>0 ) \r\n";
                        }
                        else
                        {
                            // Any level other than -1, 0 or 1 gets a bare line break, so the union
                            // halves receive no quantity filter.
                            sQuantityreplace = "\r\n";
                        }
                        // The Replace calls search for the exact text "STOCKPOSTTYPE = 0" and
                        // "STOCKPOSTTYPE = 1" with single spaces. Changing the spacing in the two
                        // strings above would silently leave the location type 0 post types in
                        // place.
                        if (sLocationtype == "1")
                        {
                            // The first replacement introduces no "= 1" text, so the second
                            // replacement only touches the original type 1 tests. "STOCKPOSTTYPE =
                            // 0" becomes "= 2" and "STOCKPOSTTYPE = 1" becomes "= 3".
                            sQuantityreplace = sQuantityreplace.Replace("STOCKPOSTTYPE = 0", "STOCKPOSTTYPE = 2").Replace("STOCKPOSTTYPE = 1", "STOCKPOSTTYPE = 3");
                        }
                        else if (sLocationtype == "2")
                        {
                            // The single values become in-lists. For example, "STOCKPOSTTYPE = 0"
                            // turns into "STOCKPOSTTYPE in(0,2)", matching the inward types of the
                            // location type 2 template.
                            sQuantityreplace = sQuantityreplace.Replace("STOCKPOSTTYPE = 0", "STOCKPOSTTYPE in(0,2)").Replace("STOCKPOSTTYPE = 1", "STOCKPOSTTYPE in(1,3)");
                        }
                    }
                }
                // The ORDER BY is appended for every path. On the non-WIP path it follows the
                // closing ")a", so it sorts the combined union result.
                sSQL += " ORDER BY  \r\n";
                if (Type == 0)
                {
                    if (iWIPRequired == 0)
                    {
                        // The outer select sees only the aliased columns of a, so it orders by the
                        // level codes and then by WIP.
                        sSQL += " Code1,Code2,Code3,WIP asc\r\n";
                    }
                    else
                    {
                        // The WIP select is not wrapped in a derived table, so it orders by the
                        // grouped table columns that the GROUP BY above added.
                        sSQL += " ou.ORGANIZATIONUNITCODE,store.STOREcode,category.ITEMCATEGORYCODE\r\n";
                    }
                }
                
                // sKeys and objValues are paired by position. A new placeholder needs its key and
                // its value added at the same index. The keys carry no colon, while the SQL text
                // writes them as :key.
                string[] sKeys = { "level1", "level2", "level3", "periodfromdate", "periodtodate", "type", "stockcosttype", "productcostreplace", "quantitylevel", "wiprequired", "wipreplace", "replacefilterfields", "quantityreplace" ,"locationtype" };
                // Integers such as Type and iStockcostType are substituted as plain digits. For
                // example, cost type 2 turns "case when :stockcosttype=0" into "case when 2=0",
                // which the database evaluates for each row.
                object[] objValues = { sLevel1, sLevel2, sLevel3, sPeriodFromDate, sPeriodToDate, Type, iStockcostType, sProductcostReplace, iQuantityLevel, iWIPRequired, sWIPreplace, sReplaceFilterFields, sQuantityreplace ,sLocationtype };
                ///Replace the parameters in the query with the actual values
                sSQL = objCommonFunction.ChangedByNamedParam(sSQL, sKeys, objValues);
                // The substituted join and HAVING texts carry :periodtodate and :periodfromdate of
                // their own, and the date keys come earlier in sKeys. Repeating the pass replaces
                // placeholders that were only inserted by an earlier substitution.
                sSQL = objCommonFunction.ChangedByNamedParam(sSQL, sKeys, objValues);
                sSQL = objCommonFunction.ChangedByNamedParam(sSQL, sKeys, objValues);
                // FirstNumber and MaxResult take effect only on the record path, where they are
                // passed to the query executor for paging.
                if (Count == false)
                {
                    // ExceuteSelectQuery fills StockLedgerSummaryLevel3DTO from the result set.
                    // The aliases Id1 to Name3, WIP, the four value columns and Type therefore
                    // have to stay aligned with that DTO.
                    return objGeneric.ExceuteSelectQuery<StockLedgerSummaryLevel3DTO>(sSQL, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    List<StockLedgerSummaryLevel3DTO> objListCompanyDTO = new List<StockLedgerSummaryLevel3DTO>();
                    StockLedgerSummaryLevel3DTO objCompanyDTO = new StockLedgerSummaryLevel3DTO();
                    long lNumberOfRecords = 0;
                    objCompanyDTO.NumberOfRecords = lNumberOfRecords;
                    objListCompanyDTO.Add(objCompanyDTO);
                    return objListCompanyDTO;
                }
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objGeneric = null;
                objCommonFunction = null;
            }
        }

        /// <summary>
        /// Keeps only the numeric entries of a comma separated id list.
        /// </summary>
        private static string ToSafeIdList(string sValues)
        {
            // Null and empty input are returned as received, without splitting or parsing.
            if (string.IsNullOrEmpty(sValues))
            {
                return sValues;
            }
            List<string> lstIds = new List<string>();
            // Each comma-separated part is trimmed and parsed as a long with invariant culture.
            // Parts that fail to parse are dropped: text, decimals, numbers beyond the long range,
            // and the empty parts produced by ",,". Example: "12, abc,7,,-3" gives "12,7,-3".
            foreach (string sPart in sValues.Split(','))
            {
                long lValue;
                // NumberStyles.Integer accepts only digits with optional surrounding whitespace
                // and an optional sign. Thousands separators and exponent notation are therefore
                // rejected.
                if (long.TryParse(sPart.Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out lValue))
                {
                    // The parsed number is written back rather than the original text, which
                    // normalises it. For example, "+007" becomes "7". Duplicates are kept, so
                    // "5,5" stays "5,5".
                    lstIds.Add(lValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            // When every part is dropped, string.Join returns an empty string.
            return string.Join(",", lstIds);
        }

        /// <summary>
        /// Maps the criteria fields to the summary-level query that has no :replacefilterfields placeholder, with the same columns the criteria loop uses for the other queries.
        /// </summary>
        private string ApplyStockLedgerSummaryLevel(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // ApplyCriteria on this object does the actual work of turning criteria into query
            // text; this method only supplies the column map.
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // Null criteria return sql untouched. This is how GetStockLedgerLevel3 copes with
                // a missing user criteria object.
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the qualified column it filters.
                    // The columns are the ones the criteria loop in GetStockLedgerLevel3 uses, so
                    // the WIP and non-WIP paths restrict the same data.
                    string[,] FieldNameMap = {
                        {"StoreId", "stockledger.STOREID"},
                        {"OUId", "stockledger.OUID"},
                        {"ItemId", "stockledger.ITEMID"},
                        {"SKUId", "stockledger.SKUID"},
                        {"ItemCategoryId", "item.CATEGORYID"},
                        {"ItemSubCategoryId", "item.SUBCATEGORYID"},
                        {"ItemGroupId", "item.ITEMGROUPID"},
                        {"ItemBrandId", "item.ITEMBRANDID"},
                        {"ItemModelId", "item.MODELID"},
                        {"BizTransactionTypeId", "stockledger.BIZTRANSACTIONTYPEID"},
                        {"MaterialOwnershipType", "stockledger.MATERIALOWNERSHIPTYPE"}
                    };
                    // ApplyCriteria receives the map, the criteria and the login, and returns the
                    // new query text that replaces sql.
                    sql = CommonFunctionDAL.ApplyCriteria(sql, FieldNameMap, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception)
            {
                // A bare throw rethrows the exception with its original stack trace.
                throw;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
    }
}
