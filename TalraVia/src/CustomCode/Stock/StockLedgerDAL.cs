/*
 * Builds and runs a stock ledger summary report that gives opening, inward, outward and closing
 * quantities and values for a period, per item and SKU, grouped under a chosen dimension.
 * GetStockLedgerAbstractDetailNew first reads the request criteria into local filter strings and
 * SQL fragments. It then chooses SQL templates by StockPostType, Count, Type and LocationType, and
 * appends more conditions and an ORDER BY as plain text. Named tokens are replaced from two arrays
 * paired by position, and the detail and totals queries run through a session object that is
 * committed on success and rolled back on failure. ApplyStockLedgerAbstractDetailNew adds item-
 * and SKU-level criteria to each query, and ToIdList reduces id lists to plain integers before
 * they go into the SQL text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Stock;

namespace TalraVia.CustomCode.Stock
{
    public partial class StockLedgerDAL : IStockLedgerDAL
    {
        /// <summary>
        /// Normalises a comma-separated id list before it is spliced into SQL text. Each non-blank
        /// part is parsed as a long with the invariant culture and written back out, so " 12, ,7"
        /// becomes "12,7". A null or all-blank input returns an empty string, and a part that is
        /// not an integer throws a FormatException.
        /// </summary>
        private static string ToIdList(string value)
        {
            // ids keeps the normalised parts in input order and does not remove duplicates, so "3,
            // 3" returns "3,3", and a list such as "8,2" stays "8,2" rather than being sorted.
            List<string> ids = new List<string>();
            // A null value is treated as an empty string, and splitting that gives a single empty
            // part, which the blank check below skips. So null produces an empty result and never
            // an exception from Split.
            foreach (string part in (value ?? "").Split(','))
            {
                // Blank parts are dropped, so doubled or trailing commas such as "5,,6," still
                // give "5,6".
                if (part.Trim() == "")
                {
                    continue;
                }
                // Parsing and re-formatting means only digits and an optional sign reach the SQL.
                // Values outside the long range throw an OverflowException rather than being
                // truncated.
                ids.Add(long.Parse(part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            }
            // The parts are joined with bare commas, for example "12,7". An empty list gives "",
            // which callers handle in two ways: StoreId and ougroupid compare it against "" to
            // decide whether a filter applies at all, while the OU and IsStockValue filters place
            // it straight inside in(...).
            return string.Join(",", ids);
        }
        /// <summary>
        /// Builds and runs the stock ledger summary. Type picks the grouping dimension (0 to 12),
        /// and Count switches between returning rows with totals and returning a single DTO that
        /// holds only NumberOfRecords. FirstNumber and MaxResult page the detail query only; the
        /// totals query is always run unpaged.
        /// </summary>
        public List<StockLedgerAbstractReportDTO> GetStockLedgerAbstractDetailNew(int Type, int FirstNumber,
        int MaxResult,
        CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            // _NHibernateDAL stays null until the session is created, which happens only after all
            // SQL fragments are built. That lets the catch block tell whether there is a session
            // to roll back.
            IGenericLazyLoadingFrameDAL _NHibernateDAL = null;
            // CommonFunctionDAL supplies FromEpoch for the period dates and ChangedByNamedParam
            // for token substitution. Both are used only inside this call, and the reference is
            // cleared in finally.
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            // Criteria parsing, template building and query execution all sit in one try. A
            // FormatException from ToIdList or Convert therefore also reaches the catch, which
            // rethrows it without a rollback because no session exists yet.
            try
            {

                // sql and Totalsql are filled from templates below. Named tokens such as :fields
                // and :replace1 stay literal until ChangedByNamedParam substitutes them near the
                // end.
                string sql = @" ";
                // Only the detail branches assign a totals template. In count mode Totalsql keeps
                // this single space, still receives the appended conditions and substitutions
                // below, and is never executed.
                string Totalsql = @" ";
                string field = @"";
                // StoreId holds the normalised store list from the storeid criterion. While it
                // stays empty, the store limit falls back to the login's work store when
                // storerepalceString is built after the loop.
                string StoreId = "";
                // SKUTypeString is later compared as exact text against "0" and "1". A value such
                // as " 0" or "00" therefore matches neither, and no SKU condition is added even
                // when Type is 0.
                string SKUTypeString = "";
                // skupriceString keeps the raw price point text. The quoted and escaped form used
                // in SQL is built into amountfilter, so only amountfilter reaches the outer WHERE.
                string skupriceString = "";
                // storerepalceString becomes :storereplace inside each grouped subquery. It limits
                // ledger rows by store before aggregation, so opening, inward and closing figures
                // are all computed from the chosen stores only.
                string storerepalceString = "";
                string transactedonlyString = "";
                // ougroupidString holds the normalised OU group list. An empty value means the
                // Type 12 OU-group subquery is not appended at all.
                string ougroupidString = "";
                // StoreTable fills :replace1, an entry in the outer FROM list. Every template puts
                // MUOM uom straight after the token, so any non-empty value must end with a comma,
                // as the Type 7 and Type 12 values do.
                string StoreTable = "";
                // Addcond fills :replace2 in the outer WHERE, right after the uom join. Each piece
                // starts with "and" so it can follow that join directly, and an empty value leaves
                // the WHERE unchanged.
                string Addcond = "";
                // Addcond1 fills :replace3, which sits right after the last column of the inner
                // GROUP BY. Each piece therefore starts with a comma and names a column that
                // :replace4 also selects.
                string Addcond1 = "";
                // criteriacond collects the request filters as clauses that start with "and". It
                // fills :replacefilters in the inner WHERE of every template, so these filters
                // drop ledger rows before grouping and before the opening and closing sums are
                // formed.
                string criteriacond = "";
                // criteriacond1 fills :replace4 in the inner SELECT, just before the first
                // aggregate. Each piece ends with a comma so the following isnull(sum(...)) column
                // still parses.
                string criteriacond1 = "";
                // criteriacond2 fills :replace5, which appears only in detail templates, after the
                // last outer SELECT column. So it starts with a comma and never reaches the totals
                // or count queries.
                string criteriacond2 = "";
                // criteriacond3 fills :replace6, which sits between the grouped subquery's alias
                // and ",MITEM item". It must therefore be a JOIN clause attached to the subquery
                // rather than another comma-separated table.
                string criteriacond3 = "";
                // criteriacond4 fills :productcostreplace, the product cost join placed directly
                // after TSTOCKLEDGER stkledger inside each grouped subquery. That is why the
                // subqueries can refer to c.totalcost.
                string criteriacond4 = "";
                // amountfilter fills :amountfilter, the last token of every outer WHERE. Every
                // condition appended later in this method follows it, so the order of those
                // appends matters only relative to the final ORDER BY.
                string amountfilter = "";
                // -1 marks the integer filters as not supplied. LocationType keeps -1 when absent,
                // which sends it to the combined-post-type branch.
                int MaterialOwnershipType = -1;
                int ProcessUID = -1;
                int LocationType = -1;
                // OUID defaults to "0" but is only used in a filter when the criterion is present.
                string OUID = "0";
                string ISStockvalue = "";
                // Stockcosttype controls two things: the VPRODUCTCOST TYPE joined below, and,
                // through :stockcosttype, which branch of every valuation CASE applies. Left at 0,
                // the report shows posted values.
                int Stockcosttype = 0;
                int IsProcessApplicable = -1;
                // multiplecondition is read from the StockPostType criterion. 0 selects the first
                // family of templates, and any other value selects the second family.
                int multiplecondition = 0;
                // fromdate and todate fill the quoted ':periodfromdate' and ':periodtodate'
                // literals in every template and in the product cost join. They stay empty unless
                // the criteria supply the period dates.
                string fromdate = "";
                string todate = "";
                // ismakeorbuy is compared as exact text with "0" and "1" after the criteria
                // passes. Any other value, including empty, adds no make-or-buy condition to
                // either query.
                string ismakeorbuy = "";
                // quantitylevel defaults to 2, which keeps only rows with some non-zero quantity
                // or value unless the caller overrides it.
                int quantitylevel = 2;
                // With a null CriteriaDTO every filter keeps its default and the dates stay empty.
                // The period placeholders then become empty strings in the date comparisons.
                if(CriteriaDTO != null)
                {
                    // Only the first section's attribute list is read, so SectionCriteriaList must
                    // hold at least one entry. Field names are matched case-insensitively, and a
                    // repeated name overwrites earlier values, except for the criteriacond
                    // filters, which append again.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        // ToLower is called directly on FieldName, so every criteria entry needs a
                        // non-null field name. A null one throws a NullReferenceException, and the
                        // call fails before the session is created.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                        {
                            // Epoch values are formatted as dd/MMM/yyyy because they are quoted
                            // straight into SQL as string literals. The month abbreviation follows
                            // the current culture.
                            fromdate = CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                        }
                        // A missing period end leaves ':periodtodate' as an empty literal. That
                        // affects the inward and outward windows and also the validity test in the
                        // VPRODUCTCOST join built further down.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                        {
                            todate = CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                        }
                       
                        // Lower-casing the literal as well as the field name makes the comparison
                        // case-insensitive on both sides. Every later field test uses the same
                        // pattern, so mixed-case names such as "StockPostType" match as well.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "StockPostType".ToLower())
                        {
                            // Convert.ToInt32 fails on a value that is not a number, so a bad
                            // StockPostType ends the call in the catch before any SQL is built or
                            // run.
                            multiplecondition =Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
                        {
                            // The OU list goes through ToIdList before being placed inside
                            // in(...), so only numeric ids reach the SQL.
                            OUID = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            // When the ouid criterion is present, it must carry at least one
                            // numeric id. A blank value makes ToIdList return "", and the clause
                            // then reads in() with nothing between the brackets.
                            criteriacond = criteriacond + " and  stkledger.ouid in("+OUID+")";
                        }
                       
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "materialownershiptype".ToLower())
                        {
                            // Each materialownershiptype entry appends its own in(...) clause. Two
                            // entries with different values therefore both apply, and a row has to
                            // match both.
                            MaterialOwnershipType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            // Convert.ToInt32 limits this to a single integer, so the in(...)
                            // holds exactly one value.
                            criteriacond = criteriacond + " and  stkledger.materialownershiptype in("+MaterialOwnershipType+")";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "isstockvalue".ToLower())
                        {
                            // As with ouid, a blank isstockvalue gives an empty list inside
                            // in(...). At least one id must be sent when this criterion is
                            // present.
                            ISStockvalue = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            // criteriacond is substituted into :replacefilters inside the grouped
                            // subquery, which already joins mstore as store. That join is what
                            // makes store.IsStockValue resolvable here.
                            criteriacond = criteriacond + " and  store.IsStockValue in(" + ISStockvalue + ")";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "locationtype".ToLower())
                        {
                            // LocationType also chooses the template below: 0 uses post types 0/1,
                            // 1 uses 2/3, and any other value uses all four.
                            LocationType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            // When present, the location filter uses the same integer that picks
                            // the template below. The post types the template counts and the
                            // locationtype rows it reads are therefore chosen from one value.
                            criteriacond = criteriacond + " and  stkledger.locationtype in(" + LocationType + ")";
                            ProcessUID = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "storeid".ToLower())
                        {
                            // StoreId is not filtered here. It is turned into the
                            // storerepalceString clause after the loop.
                            StoreId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "stockcosttype".ToLower())
                        {
                            // Any cost type other than 2 falls to the TYPE=0 product cost join. A
                            // value outside 0 to 3 makes every valuation CASE return 0, while the
                            // GC columns and quantities are still filled.
                            Stockcosttype = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "isprocessapplicable".ToLower())
                        {
                            IsProcessApplicable = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "skutype".ToLower())
                        {
                            // SKUType is used only for Type 0: "0" keeps rows with a real SKU, "1"
                            // keeps rows with SKUID -1.
                            SKUTypeString = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ismakeorbuy".ToLower())
                        {
                            // The value is kept as text and is not normalised. Only "0" or "1"
                            // adds a condition later, and a value such as "2" is ignored without
                            // an error.
                            ismakeorbuy = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "mrppricepoint".ToLower())
                        {
                            skupriceString = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            // Single quotes are doubled so the price point stays one SQL string
                            // literal.
                            amountfilter = amountfilter + " and  sku.PRICEPOINT ='" + skupriceString.Replace("'", "''") + "'";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "storereplace".ToLower())
                        {
                            // Any value received here is overwritten after the loop, because
                            // storerepalceString is always reassigned from StoreId or the login
                            // store.
                            storerepalceString = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "transactedonly".ToLower())
                        {
                            // Only "0" has an effect, and it appends an extra condition to the
                            // detail query.
                            transactedonlyString = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ougroupid".ToLower())
                        {
                            // This is used only for Type 12, where it limits OUs to the given
                            // groups the logged-in user has access to.
                            ougroupidString = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "QuantityLevel".ToLower())
                        {
                            // Any integer is accepted, but only 0, 1 and 2 add a condition below.
                            // For example, 3 returns rows whose figures are all zero as well.
                            quantitylevel = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        
                    }
                }
                // field fills :fields in the detail SELECT with the dimension's Id, Code and Name.
                // Each dimension alias must also appear in the template's FROM list. An unlisted
                // Type leaves field empty, which leaves a stray comma in the SELECT.
                if(Type==0)
                {
                    // Type 0 uses the item as its dimension. The inner GROUP BY always keeps
                    // skuid, so an item with several SKUs still appears as several rows sharing
                    // the same Id.
                    field = @"stkledger.itemid as Id ,item.itemcode as Code,item.itemname as Name
" ;
                }
                if(Type==1)
                {
                    // Type 1 uses the ledger's SKU id as Id. Code and name come from the sku alias
                    // that every outer query joins on stkledger.skuid, and the later ORDER BY
                    // sorts on sku.skucode.
                    field = @"stkledger.skuid as Id,sku.skucode as Code,sku.skuname as Name
" ;
                }
                if(Type==2)
                {
                    // The category is reached through item.categoryid in the outer WHERE. Rows
                    // stay per item and SKU, so one category Id repeats across all rows for its
                    // items.
                    field = @"category.itemcategoryid as Id,category.itemcategorycode as Code,category.itemcategoryname as Name
" ;
                }
                if(Type==3)
                {
                    // The subcategory is reached through item.subcategoryid. As with categories,
                    // each row is still an item and SKU pair that carries its subcategory's Id,
                    // Code and Name.
                    field = @"subcategory.itemsubcategoryid as Id,subcategory.itemsubcategorycode as Code,subcategory.itemsubcategoryname as Name
" ;
                }
                if(Type==4)
                {
                    // The item group comes from the itemgroup alias, joined through
                    // item.itemgroupid in every detail template's outer WHERE.
                    field = @"itemgroup.itemgroupid  as Id,itemgroup.itemgroupcode as Code,itemgroup.itemgroupname as Name
" ;
                }
                if(Type==5)
                {
                    // The brand comes from the itembrand alias, joined through item.itembrandid.
                    // The ORDER BY added later for Type 5 sorts on itembrand.itembrandcode.
                    field = @"itembrand.itembrandid as Id,itembrand.itembrandcode as Code,itembrand.itembrandname as Name
" ;
                }
                if(Type==6)
                {
                    // The model comes from the model alias, joined through item.modelid. The same
                    // alias supplies the ORDER BY for Type 6.
                    field = @"model.modelid as Id,model.modelcode as Code,model.modelname as Name
" ;
                }
                if(Type==7)
                {
                    // The store dimension adds an extra MSTORE alias through :replace1, with its
                    // join in :replace2. The store id is added to the inner GROUP BY through
                    // :replace3 and to the inner SELECT through :replace4, so each row is per
                    // item, SKU and store. Bin number comes from a left join on MITEMSTOCK so that
                    // items without a stock row are kept.
                    field = @"stkledger.storeid as Id,store.storecode as Code,store.storename as Name
" ;
                    // This outer store alias is separate from the "mstore store" inside the
                    // grouped subquery. A subquery's aliases are not visible in the outer FROM, so
                    // the outer query needs its own copy to show store code and name.
                    StoreTable = @"MSTORE store,
" ;
                    // This ties the outer store alias to the store id that :replace4 carries out
                    // of the subquery. Without it, the extra MSTORE entry would pair every row
                    // with every store.
                    Addcond = @"and stkledger.storeid=store.storeid
" ;
                    Addcond1 = @",stkledger.StoreId 
" ;
                    // This has to match the GROUP BY addition above. A column selected in the
                    // grouped subquery but missing from its GROUP BY would make the aggregate
                    // query invalid.
                    criteriacond1 = @"stkledger.storeid,
" ;
                    // Only detail templates contain :replace5, so BinNumber shows on detail rows
                    // and never in the totals or count results.
                    criteriacond2 = @",itstk.BINNUMBER as BinNumber 
" ;
                    // The join condition includes the store id, so for a given item only the
                    // MITEMSTOCK row of the same store is matched. An item with no such row keeps
                    // a null BinNumber.
                    criteriacond3 = @" LEFT OUTER JOIN MITEMSTOCK itstk ON ( itstk.ITEMID = stkledger.ITEMID and itstk.storeid = stkledger.storeid)
" ;
                }
                if(Type==8)
                {
                    // gcm is the item type master, joined through item.itemtypeid. Each template
                    // also limits it with its fixed gcmtypeid condition.
                    field = @"gcm.gcmid as Id,gcm.gcmcode as Code,gcm.gcmname as Name
" ;
                }
                if(Type==9)
                {
                    // The code define row is reached through item.CODECATEGORYID. Its categorycode
                    // and categoryname serve as the dimension's Code and Name.
                    field = @"codedefine.codedefineid as Id,codedefine.categorycode as Code,codedefine.categoryname as Name
" ;
                }
                if(Type==10)
                {
                    // The material account is reached through item.MATERIALACCOUNTID, which every
                    // template already uses to reach the stock account.
                    field = @"material.materialaccountid as Id,material.materialaccountcode as Code,material.materialaccountname as Name
" ;
                }
                if(Type==11)
                {
                    // The account is the material account's stock account, joined through
                    // material.STOCKACCOUNTID. So each item rolls up under the account its
                    // material account points to.
                    field = @"account.accountid as Id,account.accountcode as Code,account.accountname as Name
" ;
                }
                if(Type==12)
                {
                    // The OU dimension reuses the store-level grouping and joins so that rows
                    // split by store within each OU.
                    field = @"stkledger.OUID  as Id,ou.ORGANIZATIONUNITCODE as Code,ou.ORGANIZATIONUNITNAME as Name
" ;
                    // The first-family Type 12 templates already list MORGANIZATIONUNIT ou and
                    // MSTORE st. Only the store alias used by this shared store join is added
                    // here.
                    StoreTable = @"MSTORE store,
" ;
                    Addcond = @"and stkledger.storeid=store.storeid
" ;
                    Addcond1 = @",stkledger.StoreId 
" ;
                    // Grouping the inner query by store id is what gives each OU row one entry per
                    // store, so the OU templates can show StoreCode and StoreName.
                    criteriacond1 = @"stkledger.storeid,
" ;
                    criteriacond2 = @",itstk.BINNUMBER as BinNumber 
" ;
                    criteriacond3 = @" LEFT OUTER JOIN MITEMSTOCK itstk ON ( itstk.ITEMID = stkledger.ITEMID and itstk.storeid = stkledger.storeid)
" ;
                }
                
                // The second template family also groups by OU, so mitemou is joined on item and
                // OU, and the OU dimension adds its MORGANIZATIONUNIT and MSTORE aliases there.
                if (multiplecondition != 0)
                {
                    // For example, with Type 0, criteriacond1 becomes "stkledger.OUID," and
                    // Addcond1 becomes ",stkledger.OUID", so the inner query selects and groups by
                    // item, SKU and OU. For Type 7 both lists carry the store id first and then
                    // the OU.
                    criteriacond1 = criteriacond1 + @"stkledger.OUID,
";
                    Addcond1 = Addcond1 + @",stkledger.OUID
";
                    // This join needs the mitemou im alias. Every second-family template lists
                    // that alias, and only second-family templates reach this line, because both
                    // depend on multiplecondition being non-zero.
                    Addcond = Addcond + @"and stkledger.OUID =im.OUID
";
                    if (Type == 12)
                    {
                        // The second-family templates do not list the ou and st aliases that Type
                        // 12's field text and ORDER BY refer to, so they are added to the outer
                        // FROM here.
                        StoreTable = StoreTable + @"MORGANIZATIONUNIT ou,MSTORE st,
";
                        // The st join uses the store id that Type 12's :replace4 already carries
                        // out of the subquery. The ou join uses the OU id added just above.
                        Addcond = Addcond + @"and ou.OUID =stkledger.OUID and stkledger.STOREID =st.STOREID
";
                    }
                }
                // Product cost is joined from the VPRODUCTCOST row whose validity range covers the
                // period end date. Only cost type 2 selects TYPE=2; every other value uses TYPE=0.
                // The joined cost feeds max(c.totalcost) in the subquery.
                if (Stockcosttype == 2)
                {
                    // With TYPE=2, cost rows are matched on item, SKU and OU. A ledger group finds
                    // a cost only where a row exists for its own OU whose range covers the period
                    // end, and otherwise totalcost is null and treated as 0 in the CASE.
                    criteriacond4 = @"left outer join VPRODUCTCOST c on(stkledger.itemid=c.itemid and stkledger.skuid=c.skuid and c.ouid =stkledger.OUId and c.TYPE =2  and c.todate>=':periodtodate' and c.fromdate<=':periodtodate')
";
                }
                else
                {
                    // Cost types 0, 1 and 3 all join TYPE=0 rows. For 0 and 3 the joined cost is
                    // fetched, but the valuation CASE uses posted values or the item's last
                    // purchase rate instead.
                    criteriacond4 = @"left outer join VPRODUCTCOST c on(stkledger.itemid=c.itemid and stkledger.skuid=c.skuid and c.ouid =stkledger.OUId and c.TYPE =0  and c.todate>=':periodtodate' and c.fromdate<=':periodtodate')
";
                }
                // An explicit store list takes precedence. Otherwise the login work store is used,
                // and a WorkStoreId of -1 means no store restriction.
                if (StoreId == "")
                {
                    // LoginDTO must not be null here. Its WorkStoreId sets the store limit only
                    // when no storeid criterion was given.
                    if (LoginDTO.WorkStoreId == -1)
                    {
                        // An empty string leaves :storereplace blank in every subquery, so ledger
                        // rows from all stores that pass the other filters are aggregated.
                        storerepalceString = "";
                    }
                    else
                    {
                        // For example, WorkStoreId 15 gives " and stkledger.storeid in(15)"
                        // followed by a newline, which keeps it apart from the token that follows
                        // in the template.
                        storerepalceString = " and stkledger.storeid in("+LoginDTO.WorkStoreId+")" +@"
";
                    }
                }
                else
                {
                    // The normalised list goes in as it is; for example, a criterion of " 3, 8"
                    // becomes in(3,8). An explicit list therefore overrides the work store even
                    // when the login has one.
                    storerepalceString = " and stkledger.storeid in(" + StoreId + ")" + @"
";
                }
            
                // The session is created before querying so that it can be committed on success
                // and rolled back in the catch.
                _NHibernateDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                // Both families use the same valuation and opening, inward, outward and closing
                // arithmetic. They differ in where OU enters the grain and in where the planning
                // group is read: mostly MITEM in the first family, and mitemou in the second.
                if (multiplecondition == 0)
                {
                    // Count false builds a detail template and a totals template. Count true
                    // builds only a count query, whose post-type tests are rewritten afterwards to
                    // match the detail query for the same LocationType.
                    if (!Count)
                    {

                        // Type 12 has its own templates because they also select OU, store,
                        // classification and vendor columns. They read the planning group and
                        // make-or-buy flag from mitemou for the row's OU.
                        if (Type != 12)
                        {
                            // Besides the post types counted, these three templates differ in
                            // grain. The LocationType 1 template also groups by ouid, and only the
                            // third one selects a MakeOrBuy column, read from MITEM.
                            if (LocationType == 0)
                            {
                                // Detail query for physical post types 0 (in) and 1 (out). The
                                // inner query aggregates the ledger per item and SKU: opening is
                                // everything before the from date, inward and outward are the
                                // period, and closing = opening + inward - outward. For example,
                                // opening 10 + inward 5 - outward 3 = 12. The outer CASE revalues
                                // each figure by :stockcosttype: 0 uses posted values, 1 and 2
                                // multiply by the joined totalcost, 3 multiplies by the item's
                                // last purchase rate, and anything else gives 0.
                                sql = @"Select  
                 stkledger.itemid as ItemId , 
                 item.itemcode as ItemCode , 
                 item.itemname as ItemName , 
                 item.itemdescription as ItemDescription , 
                 stkledger.skuid as SKUId , 
                 sku.skucode as SKUCode , 
                 sku.skuname as SKUName , 
                 pg.gcmcode as PGCode, 
                 pg.gcmname as PGName, 
                 item.isskutrackingapplicable as SKUApplicable , 
                  :fields ,  
                  uom.uomcode as UOM , 
                  OpeningStock,                  
                  case when :stockcosttype=0 then stkledger.OpeningValue  
                       when :stockcosttype=1 then OpeningStock*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=2 then OpeningStock*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=3 then OpeningStock*isnull(item.LASTPURCHASERATE,0)
                 else 0 end as OpeningValue,                 
                  InwardQuantity,                  
                   case when :stockcosttype=0 then stkledger.InwardPostedValue  
                       when :stockcosttype=1 then InwardQuantity*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=2 then InwardQuantity*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=3 then InwardQuantity*isnull(item.LASTPURCHASERATE,0)
                 else 0 end as InwardPostedValue, 
                  OutwardQuantity,                
                   case when :stockcosttype=0 then stkledger.OutwardPostedValue  
                       when :stockcosttype=1 then OutwardQuantity*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=2 then OutwardQuantity*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=3 then OutwardQuantity*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end as OutwardPostedValue, 
                  ClosingStock,                  
                   case when :stockcosttype=0 then stkledger.ClosingValue  
                       when :stockcosttype=1 then ClosingStock*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=2 then ClosingStock*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=3 then ClosingStock*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end as ClosingValue, 
                  OpeningValueGC, 
                 InwardPostedValueGC, 
                  OutwardPostedValueGC, 
                  ClosingValueGC, 
                 :type as Type                  
                 ,MaterialCost  
                 ,ProcessCost  
                 ,ChargesCost  
                 ,Revenue                  
                 :replace5 
             from  
                    (select stkledger.itemid,stkledger.skuid,:replace4  
                           
                      isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN  
                    CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.stockposttype=1  
                    then stkledger.goodquantity *-1 else 0 end END END ),0) as OpeningStock,  
 
                    isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN  
                    CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=1  
                    then stkledger.postedvalue *-1 else 0 end END END),0) as OpeningValue,  

                       isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN  
                    CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalueGC ELSE CASE WHEN stkledger.stockposttype=1  
                    then stkledger.postedvalueGC *-1 else 0 end END END),0) as OpeningValueGC,  
 
                     isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN   
                     CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as InwardQuantity,  
 
                     isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN   
                     CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as InwardPostedValue, 

                         isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN   
                     CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalueGC ELSE 0 END ELSE 0 END),0) as InwardPostedValueGC, 
 
                     isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                     CASE WHEN stkledger.stockposttype=1 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as OutwardQuantity,
 
                     isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                     CASE WHEN stkledger.stockposttype=1 THEN stkledger.postedvalueGC ELSE 0 END ELSE 0 END),0) as OutwardPostedValueGC,   

                           isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                     CASE WHEN stkledger.stockposttype=1 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as OutwardPostedValue,                      
                     isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN  
                     CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.stockposttype=1  
                     then stkledger.goodquantity *-1 else 0 end END END ),0) +  
                     isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN   
                     CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) -  
                     isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                     CASE WHEN stkledger.stockposttype=1 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock, 
                     isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN  
                     CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=1  
                     then stkledger.postedvalue *-1 else 0 end END END),0) +  
                     isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN   
                     CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) -  
                     isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                     CASE WHEN stkledger.stockposttype=1 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue,   
                     isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN  
                     CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalueGC ELSE CASE WHEN stkledger.stockposttype=1  
                     then stkledger.postedvalueGC *-1 else 0 end END END),0) +  
                     isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN   
                     CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalueGC ELSE 0 END ELSE 0 END),0) -  
                     isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                     CASE WHEN stkledger.stockposttype=1 THEN stkledger.postedvalueGC ELSE 0 END ELSE 0 END),0) as ClosingValueGC   
                    ,max(c.totalcost) totalcost 
                         ,isnull(sum(stkledger.MATERIALCOST),0) MaterialCost 
                         ,isnull(sum(stkledger.PROCESSCOST),0) ProcessCost 
                         ,isnull(sum(stkledger.CHARGESCOST),0) ChargesCost 
                         ,isnull(sum(stkledger.REVENUE),0) Revenue
                   from  
                   TSTOCKLEDGER stkledger  
                   :productcostreplace 
                   ,mstore store 
                   where  
                   stkledger.sTOCKPOSTTYPE IN(0,1)                      
                   and stkledger.storeid=store.storeid 
                   :replacefilters   
                   :storereplace 
                   group by  
                   stkledger.itemid,stkledger.skuid :replace3 ) stkledger                     
                 :replace6 
                ,MITEM item,             
            mgcm pg, 
                MSKU sku, 
                MITEMCATEGORY category, 
                MITEMSUBCATEGORY subcategory, 
                MITEMGROUP itemgroup, 
                MMODEL model, 
                MITEMBRAND itembrand, 
                :replace1 
                MUOM uom, 
                MCODEDEFINE codedefine, 
                MMATERIALACCOUNT material, 
                MACCOUNT account,
                MGCM gcm  
            where  
                  stkledger.itemid=item.itemid  
                  and stkledger.skuid=sku.skuid  
                  and item.stockuomid=uom.uomid  
                  :replace2 
                  and item.categoryid=category.itemcategoryid  
                  and item.subcategoryid=subcategory.itemsubcategoryid   
                  and item.itemgroupid=itemgroup.itemgroupid  
                  and item.itembrandid=itembrand.itembrandid  
                  and item.modelid=model.modelid  
                  and item.CODECATEGORYID=codedefine.codedefineid 
                  AND item.MATERIALACCOUNTID  = material.MATERIALACCOUNTID  
                  AND material.STOCKACCOUNTID  = account.ACCOUNTID   
                  and item.itemtypeid=gcm.gcmid                  
                  and item.PLANNINGGROUPID=pg.gcmid               
                  and( gcm.gcmtypeid=-1799999998 or gcm.gcmtypeid=-1)                 
                  
                 :amountfilter 
";
                                // The totals query repeats the same aggregation without paging and
                                // sums the valued columns. Its inner GROUP BY adds ouid, so its
                                // grain can differ from the detail query's.
                                Totalsql = @"Select 
              sum(OpeningStock) as TotalOpeningStock,
              sum(InwardQuantity) as TotalInwardQuantity,
              sum(OutwardQuantity) as TotalOutwardQuantity,
              sum(ClosingStock) as TotalClosingStock,
              sum(case when :stockcosttype=0 then stkledger.OpeningValue 
                     when :stockcosttype=1 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=2 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=3 then OpeningStock*isnull(item.LASTPURCHASERATE,0) 
               else 0 end) as TotalOpeningValue,
               sum (case when :stockcosttype=0 then stkledger.InwardPostedValue 
                     when :stockcosttype=1 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=2 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=3 then InwardQuantity*isnull(item.LASTPURCHASERATE,0) 
               else 0 end) as TotalInwardPostedValue,

               sum (case when :stockcosttype=0 then stkledger.OutwardPostedValue 
                     when :stockcosttype=1 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=2 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=3 then OutwardQuantity*isnull(item.LASTPURCHASERATE,0) 
               else 0 end) as TotalOutwardPostedValue,
               sum (case when :stockcosttype=0 then stkledger.ClosingValue 
                     when :stockcosttype=1 then ClosingStock*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=2 then ClosingStock*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=3 then ClosingStock*isnull(item.LASTPURCHASERATE,0)
               else 0 end) as TotalClosingValue
              from 
                  (select stkledger.itemid,stkledger.skuid,stkledger.ouid,:replace4 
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
                        isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.stockposttype=1 
                        then stkledger.goodquantity *-1 else 0 end END END ),0)+
                        isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) - 
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=1 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock, 

                        isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=1 
                        then stkledger.postedvalue *-1 else 0 end END END),0) + 
                         isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) - 
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=1 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue  

                       ,max(c.totalcost) totalcost
                 from 
                  TSTOCKLEDGER stkledger 
                  :productcostreplace
                  ,mstore store
                  where 
                  stkledger.sTOCKPOSTTYPE IN(0,1)             
                  and stkledger.storeid=store.storeid
                  :replacefilters  
                  :storereplace
                  :storereplace
                  group by 
                  stkledger.itemid,stkledger.skuid,stkledger.ouid :replace3 ) stkledger           
                  :replace6
                  ,MITEM item,           
                  MSKU sku,           
                  :replace1
                  MUOM uom,          
                  MMATERIALACCOUNT material,
                  MACCOUNT account,
                  MGCM gcm 
          where 
               stkledger.itemid=item.itemid 
               and stkledger.skuid=sku.skuid 
               and item.stockuomid=uom.uomid 
               :replace2          
               AND item.MATERIALACCOUNTID  = material.MATERIALACCOUNTID 
               AND material.STOCKACCOUNTID  = account.ACCOUNTID 
               and item.itemtypeid=gcm.gcmid             
               and( gcm.gcmtypeid=-1799999998 or gcm.gcmtypeid=-1)
              
               :amountfilter
";

                            }
                            else if(LocationType == 1)
                            {
                                // Same layout as the post-type 0/1 query but for post types 2 and
                                // 3, with 2 adding and 3 subtracting.
                                sql = @"Select 
               stkledger.itemid as ItemId ,
               item.itemcode as ItemCode ,
               item.itemname as ItemName ,
               item.itemdescription as ItemDescription ,
               stkledger.skuid as SKUId ,
               sku.skucode as SKUCode ,
               sku.skuname as SKUName ,
               pg.gcmcode as PGCode,
                pg.gcmname as PGName,
               item.isskutrackingapplicable as SKUApplicable ,
                :fields , 
                uom.uomcode as UOM ,
                OpeningStock,           
                case when :stockcosttype=0 then stkledger.OpeningValue 
                     when :stockcosttype=1 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=2 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=3 then OpeningStock*isnull(item.LASTPURCHASERATE,0)
               else 0 end as OpeningValue,
                InwardQuantity,          
                 case when :stockcosttype=0 then stkledger.InwardPostedValue 
                     when :stockcosttype=1 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=2 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=3 then InwardQuantity*isnull(item.LASTPURCHASERATE,0)
               else 0 end as InwardPostedValue,
                OutwardQuantity,          
                 case when :stockcosttype=0 then stkledger.OutwardPostedValue 
                     when :stockcosttype=1 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=2 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=3 then OutwardQuantity*isnull(item.LASTPURCHASERATE,0)
               else 0 end as OutwardPostedValue,
               ClosingStock,          
               case when :stockcosttype=0 then stkledger.ClosingValue 
               when :stockcosttype=1 then ClosingStock*isnull(stkledger.TOTALCOST,0)
               when :stockcosttype=2 then ClosingStock*isnull(stkledger.TOTALCOST,0)
               when :stockcosttype=3 then ClosingStock*isnull(item.LASTPURCHASERATE,0)
               else 0 end as ClosingValue,
               OpeningValueGC,
               InwardPostedValueGC,
               OutwardPostedValueGC,
               ClosingValueGC,
               :type as Type
               ,MaterialCost 
               ,ProcessCost 
               ,ChargesCost 
               ,Revenue
               :replace5
           from 
                  (select stkledger.itemid,stkledger.skuid,stkledger.ouid,:replace4 
                        isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.stockposttype=3 
                        then stkledger.goodquantity *-1 else 0 end END END ),0) as OpeningStock, 
                        isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=3 
                        then stkledger.postedvalue *-1 else 0 end END END),0) as OpeningValue, 
                        isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvaluegc ELSE CASE WHEN stkledger.stockposttype=3 
                        then stkledger.postedvaluegc *-1 else 0 end END END),0) as OpeningValueGC,           
                        isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as InwardQuantity, 
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as InwardPostedValue,
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) as InwardPostedValueGC,
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=3 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as OutwardQuantity, 
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=3 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as OutwardPostedValue,  
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=3 THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) as OutwardPostedValueGC,                       
                        isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.stockposttype=3 
                        then stkledger.goodquantity *-1 else 0 end END END ),0) + 
                        isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) - 
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=3 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock, 

                        isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=3 
                        then stkledger.postedvalue *-1 else 0 end END END),0) + 
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) -
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=3 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue , 

                        isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvaluegc ELSE CASE WHEN stkledger.stockposttype=3 
                        then stkledger.postedvaluegc *-1 else 0 end END END),0) + 
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) -
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=3 THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) as ClosingValueGC  
                       ,max(c.totalcost) totalcost
                       ,isnull(sum(stkledger.MATERIALCOST),0) MaterialCost
                       ,isnull(sum(stkledger.PROCESSCOST),0) ProcessCost
                       ,isnull(sum(stkledger.CHARGESCOST),0) ChargesCost
                       ,isnull(sum(stkledger.REVENUE),0) Revenue
                 from 
                  TSTOCKLEDGER stkledger 
                  :productcostreplace
                  ,mstore store
                  where 
                  stkledger.sTOCKPOSTTYPE IN(2,3)             
                  and stkledger.storeid=store.storeid
                  :replacefilters  
                  :storereplace
                  group by 
                  stkledger.itemid,stkledger.skuid,stkledger.ouid :replace3 ) stkledger           
                  :replace6
              ,MITEM item,           
              mgcm pg,
              MSKU sku,
              MITEMCATEGORY category,
              MITEMSUBCATEGORY subcategory,
              MITEMGROUP itemgroup,
              MMODEL model,
              MITEMBRAND itembrand,
              :replace1
              MUOM uom,
              MCODEDEFINE codedefine,
              MMATERIALACCOUNT material,
              MACCOUNT account,
              MGCM gcm 
          where 
               stkledger.itemid=item.itemid 
                and stkledger.skuid=sku.skuid 
                and item.stockuomid=uom.uomid 
                :replace2
                and item.categoryid=category.itemcategoryid 
                and item.subcategoryid=subcategory.itemsubcategoryid  
                and item.itemgroupid=itemgroup.itemgroupid 
                and item.itembrandid=itembrand.itembrandid 
                and item.modelid=model.modelid 
                and item.CODECATEGORYID=codedefine.codedefineid 
                AND item.MATERIALACCOUNTID  = material.MATERIALACCOUNTID 
                AND material.STOCKACCOUNTID  = account.ACCOUNTID 
                and item.itemtypeid=gcm.gcmid              
                and item.PLANNINGGROUPID=pg.gcmid           
                and( gcm.gcmtypeid=-1799999998 or gcm.gcmtypeid=-1)
               
               :amountfilter
";
                                // These are the totals for post types 2 and 3. They are grouped
                                // per item, SKU and OU like the matching detail query, summed with
                                // the same valuation CASE, and join only the tables that the sums
                                // and shared filters need.
                                Totalsql = @"Select 
                sum(OpeningStock) as TotalOpeningStock,
                sum(InwardQuantity) as TotalInwardQuantity,
                sum(OutwardQuantity) as TotalOutwardQuantity,
                sum(ClosingStock) as TotalClosingStock,
                sum(case when :stockcosttype=0 then stkledger.OpeningValue 
                       when :stockcosttype=1 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then OpeningStock*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalOpeningValue,

                 sum (case when :stockcosttype=0 then stkledger.InwardPostedValue 
                       when :stockcosttype=1 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then InwardQuantity*isnull(item.LASTPURCHASERATE,0)
                 else 0 end) as TotalInwardPostedValue,

                 sum (case when :stockcosttype=0 then stkledger.OutwardPostedValue 
                       when :stockcosttype=1 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then OutwardQuantity*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalOutwardPostedValue,
                 sum (case when :stockcosttype=0 then stkledger.ClosingValue 
                       when :stockcosttype=1 then ClosingStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then ClosingStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then ClosingStock*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalClosingValue

           from 
                  (select stkledger.itemid,stkledger.skuid,stkledger.ouid,:replace4 
                        isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.stockposttype=3 
                        then stkledger.goodquantity *-1 else 0 end END END ),0) as OpeningStock, 
                        isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=3 
                        then stkledger.postedvalue *-1 else 0 end END END),0) as OpeningValue, 
           
                        isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as InwardQuantity, 

                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as InwardPostedValue,

                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=3 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as OutwardQuantity, 

                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=3 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as OutwardPostedValue,                       
                        isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.stockposttype=3 
                        then stkledger.goodquantity *-1 else 0 end END END ),0) + 
                        isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) - 
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=3 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock, 

                        isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=3 
                        then stkledger.postedvalue *-1 else 0 end END END),0) + 
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) -
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=3 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue  
                 ,max(c.totalcost) totalcost
                 from 
                 TSTOCKLEDGER stkledger 
                 :productcostreplace
                 ,mstore store
                 where 
                  stkledger.sTOCKPOSTTYPE IN(2,3)             
                  and stkledger.storeid=store.storeid
                  :replacefilters  
                  :storereplace
                  group by 
                  stkledger.itemid,stkledger.skuid,stkledger.ouid :replace3 ) stkledger           
               :replace6
               ,MITEM item,           
               MSKU sku,              
               :replace1
               MUOM uom,              
               MMATERIALACCOUNT material,
               MACCOUNT account
              ,MGCM gcm 
          where 
                stkledger.itemid=item.itemid 
                and stkledger.skuid=sku.skuid 
                and item.stockuomid=uom.uomid 
                :replace2             
                AND item.MATERIALACCOUNTID  = material.MATERIALACCOUNTID 
                AND material.STOCKACCOUNTID  = account.ACCOUNTID 
                and item.itemtypeid=gcm.gcmid            
                and( gcm.gcmtypeid=-1799999998 or gcm.gcmtypeid=-1)
               
               :amountfilter
";

                            }
                            else
                            {
                                // When no location type is given, post types 0 and 2 count as
                                // inward and 1 and 3 as outward. MakeOrBuy reads 'Make' only when
                                // IsMakeOrBuy is 0.
                                sql = @"Select 
             stkledger.itemid as ItemId ,
             item.itemcode as ItemCode ,
             item.itemname as ItemName ,
             item.itemdescription as ItemDescription ,
             stkledger.skuid as SKUId ,
             sku.skucode as SKUCode ,
             sku.skuname as SKUName ,
             pg.gcmcode as PGCode,
             pg.gcmname as PGName,
             item.isskutrackingapplicable as SKUApplicable ,
             :fields , 
             uom.uomcode as UOM ,
             OpeningStock,
             case when :stockcosttype=0 then stkledger.OpeningValue 
                   when :stockcosttype=1 then OpeningStock*isnull(stkledger.TOTALCOST,0) 
                   when :stockcosttype=2 then OpeningStock*isnull(stkledger.TOTALCOST,0) 
                   when :stockcosttype=3 then OpeningStock*isnull(item.LASTPURCHASERATE,0)  
             else 0 end as OpeningValue, 
             InwardQuantity,           
             case when :stockcosttype=0 then stkledger.InwardPostedValue 
                   when :stockcosttype=1 then InwardQuantity*isnull(stkledger.TOTALCOST,0) 
                   when :stockcosttype=2 then InwardQuantity*isnull(stkledger.TOTALCOST,0) 
                   when :stockcosttype=3 then InwardQuantity*isnull(item.LASTPURCHASERATE,0)  
             else 0 end as InwardPostedValue,
             OutwardQuantity,
		     case when :stockcosttype=0 then stkledger.OutwardPostedValue 
                   when :stockcosttype=1 then OutwardQuantity*isnull(stkledger.TOTALCOST,0) 
                   when :stockcosttype=2 then OutwardQuantity*isnull(stkledger.TOTALCOST,0) 
                   when :stockcosttype=3 then OutwardQuantity*isnull(item.LASTPURCHASERATE,0)  
              else 0 end as OutwardPostedValue,
              ClosingStock,
           
              case when :stockcosttype=0 then stkledger.ClosingValue 
                   when :stockcosttype=1 then ClosingStock*isnull(stkledger.TOTALCOST,0) 
                   when :stockcosttype=2 then ClosingStock*isnull(stkledger.TOTALCOST,0) 
                   when :stockcosttype=3 then ClosingStock*isnull(item.LASTPURCHASERATE,0)  
             else 0 end as ClosingValue,
             OpeningValueGC,
             InwardPostedValueGC,
             OutwardPostedValueGC,
             ClosingValueGC,
             :type as Type
             ,MaterialCost 
             ,ProcessCost 
             ,ChargesCost 
             ,Revenue
             ,case when item.IsMakeOrBuy=0 then  'Make'  else 'Buy' end as MakeOrBuy
             :replace5
         from 
                (select stkledger.itemid,stkledger.skuid,:replace4 
                      isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) 
                      then stkledger.goodquantity *-1 else 0 end END END ),0) as OpeningStock, 
                      isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) 
                      then stkledger.postedvalue *-1 else 0 end END END),0) as OpeningValue, 

                        isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvaluegc ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) 
                      then stkledger.postedvaluegc *-1 else 0 end END END),0) as OpeningValueGC,                     
                      isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as InwardQuantity, 
                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as InwardPostedValue,

                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) as InwardPostedValueGC,

                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as OutwardQuantity, 

                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as OutwardPostedValue,  

                       isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) as OutwardPostedValueGC,  
                    
                      isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) 
                      then stkledger.goodquantity *-1 else 0 end END END ),0) + 
                      isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) - 
                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock, 

                      isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) 
                      then stkledger.postedvalue *-1 else 0 end END END),0) + 
                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) -
                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue,  

                       isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvaluegc ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) 
                      then stkledger.postedvaluegc *-1 else 0 end END END),0) + 
                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) -
                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) as ClosingValueGC  

                     ,max(c.totalcost) totalcost
                     ,isnull(sum(stkledger.MATERIALCOST),0) MaterialCost
                     ,isnull(sum(stkledger.PROCESSCOST),0) ProcessCost
                     ,isnull(sum(stkledger.CHARGESCOST),0) ChargesCost
                     ,isnull(sum(stkledger.REVENUE),0) Revenue 
               from 
                TSTOCKLEDGER stkledger 
                :productcostreplace
                ,mstore store
                where 
                stkledger.sTOCKPOSTTYPE IN(0,1,2,3)                
                and stkledger.storeid=store.storeid
                :replacefilters  
                :storereplace
                group by 
                stkledger.itemid,stkledger.skuid :replace3 ) stkledger 
              
                :replace6
            ,MITEM item,
            
            mgcm pg,
            MSKU sku,
            MITEMCATEGORY category,
            MITEMSUBCATEGORY subcategory,
            MITEMGROUP itemgroup,
            MMODEL model,
            MITEMBRAND itembrand,
            :replace1
            MUOM uom,
            MCODEDEFINE codedefine,
            MMATERIALACCOUNT material,
            MACCOUNT account, 
            MGCM gcm 
        where 
              stkledger.itemid=item.itemid 
              and stkledger.skuid=sku.skuid 
              and item.stockuomid=uom.uomid 
              :replace2
              and item.categoryid=category.itemcategoryid 
              and item.subcategoryid=subcategory.itemsubcategoryid  
              and item.itemgroupid=itemgroup.itemgroupid 
              and item.itembrandid=itembrand.itembrandid 
              and item.modelid=model.modelid 
              and item.CODECATEGORYID=codedefine.codedefineid 
              AND item.MATERIALACCOUNTID  = material.MATERIALACCOUNTID 
              AND material.STOCKACCOUNTID  = account.ACCOUNTID 
              and item.itemtypeid=gcm.gcmid              
              and item.PLANNINGGROUPID=pg.gcmid            
              and( gcm.gcmtypeid=-1799999998 or gcm.gcmtypeid=-1)
              
              :amountfilter
";
                                // These are the totals for all four post types. Unlike their
                                // detail query, which groups by item and SKU only, they also group
                                // by ouid, and they keep the planning-group join through MITEM.
                                Totalsql = @"Select 
             sum(OpeningStock) as TotalOpeningStock,
                sum(InwardQuantity) as TotalInwardQuantity,
                sum(OutwardQuantity) as TotalOutwardQuantity,
                sum(ClosingStock) as TotalClosingStock,
                sum(case when :stockcosttype=0 then stkledger.OpeningValue 
                       when :stockcosttype=1 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then OpeningStock*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalOpeningValue,
                 sum (case when :stockcosttype=0 then stkledger.InwardPostedValue 
                       when :stockcosttype=1 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then InwardQuantity*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalInwardPostedValue,
                 sum (case when :stockcosttype=0 then stkledger.OutwardPostedValue 
                       when :stockcosttype=1 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then OutwardQuantity*isnull(item.LASTPURCHASERATE,0)
                 else 0 end) as TotalOutwardPostedValue,
                 sum (case when :stockcosttype=0 then stkledger.ClosingValue 
                       when :stockcosttype=1 then ClosingStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then ClosingStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then ClosingStock*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalClosingValue
         from 
                (select stkledger.itemid,stkledger.skuid,stkledger.ouid,:replace4 
                      isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) 
                      then stkledger.goodquantity *-1 else 0 end END END ),0) as OpeningStock, 
                      isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) 
                      then stkledger.postedvalue *-1 else 0 end END END),0) as OpeningValue, 
      
                      isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as InwardQuantity, 

                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as InwardPostedValue,

                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as OutwardQuantity, 

                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as OutwardPostedValue,  
       
                      isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) 
                      then stkledger.goodquantity *-1 else 0 end END END ),0) + 
                      isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) -  
                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock, 

                      isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) 
                      then stkledger.postedvalue *-1 else 0 end END END),0) + 
                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) - 
                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue  
                     ,max(c.totalcost) totalcost
               from 
                TSTOCKLEDGER stkledger 
                :productcostreplace
                ,mstore store
                where 
                stkledger.sTOCKPOSTTYPE IN(0,1,2,3)            
                and stkledger.storeid=store.storeid
                :replacefilters  
                :storereplace
                group by 
                stkledger.itemid,stkledger.skuid,stkledger.ouid :replace3 ) stkledger          
                :replace6
                ,MITEM item,          
                mgcm pg,
                MSKU sku,           
                :replace1
                MUOM uom,
                MMATERIALACCOUNT material,
                MACCOUNT account,
                MGCM gcm 
        where 
              stkledger.itemid=item.itemid 
              and stkledger.skuid=sku.skuid 
              and item.stockuomid=uom.uomid 
              :replace2            
              AND item.MATERIALACCOUNTID  = material.MATERIALACCOUNTID 
              AND material.STOCKACCOUNTID  = account.ACCOUNTID 
              and item.itemtypeid=gcm.gcmid             
              and item.PLANNINGGROUPID=pg.gcmid          
              and( gcm.gcmtypeid=-1799999998 or gcm.gcmtypeid=-1)
               
              :amountfilter
";

                            }
                        }
                        else
                        {
                            // Within Type 12, LocationType picks among the same three post-type
                            // choices as above. All three OU templates group the inner query by
                            // ouid as well as item and SKU.
                            if (LocationType == 0)
                            {
                                // OU-level detail query. Planning group and make/buy come from
                                // mitemou, the per-OU item row, joined on both item and OU. Store
                                // and OU names come from the extra MSTORE st and MORGANIZATIONUNIT
                                // ou aliases.
                                sql = @"Select 
                ou.ORGANIZATIONUNITCODE as Code,
                ou.ORGANIZATIONUNITNAME as Name,
                st.STORECODE as StoreCode,
                st.STORENAME as StoreName,
                category.itemcategorycode as ItemCategoryCode,
                category.itemcategoryname  as ItemCategoryName,
                subcategory.itemsubcategorycode as ItemSubCategoryCode,
                subcategory.itemsubcategoryname  as ItemSubCategoryName,
                itemgroup.itemgroupname as ItemGroupCode,
                itemgroup.itemgroupname as ItemGroupName,
                itembrand.itembrandname as ItemBrandCode,
                itembrand.itembrandname as ItemBrandName,
                model.modelcode as ItemModelCode,
                model.modelname as ItemModelName,
                ewvendor.partycode as EWVendorCode,
                ewvendor.partyname as EWVendorName,
                stkledger.itemid as ItemId ,
                item.itemcode as ItemCode ,
                item.itemname as ItemName ,
                item.itemdescription as ItemDescription ,
                stkledger.skuid as SKUId ,
                sku.skucode as SKUCode ,
                sku.skuname as SKUName ,
                pg.gcmcode as PGCode,
                pg.gcmname as PGName,
                item.isskutrackingapplicable as SKUApplicable ,
                 :fields , 
                 uom.uomcode as UOM ,
                 OpeningStock,
            
                 case when :stockcosttype=0 then stkledger.OpeningValue 
                      when :stockcosttype=1 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                      when :stockcosttype=2 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                      when :stockcosttype=3 then OpeningStock*isnull(item.LASTPURCHASERATE,0) 
                else 0 end as OpeningValue,
                 InwardQuantity,
            
                  case when :stockcosttype=0 then stkledger.InwardPostedValue 
                      when :stockcosttype=1 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                      when :stockcosttype=2 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                      when :stockcosttype=3 then InwardQuantity*isnull(item.LASTPURCHASERATE,0) 
                else 0 end as InwardPostedValue,
                 OutwardQuantity,
            
                  case when :stockcosttype=0 then stkledger.OutwardPostedValue 
                      when :stockcosttype=1 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                      when :stockcosttype=2 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                      when :stockcosttype=3 then OutwardQuantity*isnull(item.LASTPURCHASERATE,0)
                else 0 end as OutwardPostedValue,
                 ClosingStock,
            
                  case when :stockcosttype=0 then stkledger.ClosingValue 
                      when :stockcosttype=1 then ClosingStock*isnull(stkledger.TOTALCOST,0)
                      when :stockcosttype=2 then ClosingStock*isnull(stkledger.TOTALCOST,0)
                      when :stockcosttype=3 then ClosingStock*isnull(item.LASTPURCHASERATE,0)
                else 0 end as ClosingValue,
                 OpeningValueGC,
                 InwardPostedValueGC,
                  OutwardPostedValueGC,
                  ClosingValueGC,
                :type as Type
           
                ,MaterialCost 
                ,ProcessCost 
                ,ChargesCost 
                ,Revenue
                ,case when im.IsMakeOrBuy=0 then  'Make'  else 'Buy' end as MakeOrBuy
                :replace5

            from 
                   (select stkledger.itemid,stkledger.skuid,stkledger.ouid,:replace4 
      
                     isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                   CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.stockposttype=1 
                   then stkledger.goodquantity *-1 else 0 end END END ),0) as OpeningStock, 

                   isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                   CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=1 
                   then stkledger.postedvalue *-1 else 0 end END END),0) as OpeningValue, 

                    isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                   CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvaluegc ELSE CASE WHEN stkledger.stockposttype=1 
                   then stkledger.postedvaluegc *-1 else 0 end END END),0) as OpeningValueGC, 

                    isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                    CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as InwardQuantity, 

                    isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                    CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as InwardPostedValue,

                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                    CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) as InwardPostedValueGC,

                    isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                    CASE WHEN stkledger.stockposttype=1 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as OutwardQuantity,

                    isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                    CASE WHEN stkledger.stockposttype=1 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as OutwardPostedValue,  

                     isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                    CASE WHEN stkledger.stockposttype=1 THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) as OutwardPostedValueGC,  
      

                     isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                   CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.stockposttype=1 
                   then stkledger.goodquantity *-1 else 0 end END END ),0) + 
                    isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                    CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) - 
                    isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                    CASE WHEN stkledger.stockposttype=1 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock,

                    isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                   CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=1 
                   then stkledger.postedvalue *-1 else 0 end END END),0) + 
                    isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                    CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) - 
                    isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                    CASE WHEN stkledger.stockposttype=1 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue,  


                    isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                   CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvaluegc ELSE CASE WHEN stkledger.stockposttype=1 
                   then stkledger.postedvaluegc *-1 else 0 end END END),0) + 
                    isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                    CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) - 
                    isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                    CASE WHEN stkledger.stockposttype=1 THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) as ClosingValueGC  


                   ,max(c.totalcost) totalcost
                        ,isnull(sum(stkledger.MATERIALCOST),0) MaterialCost
                        ,isnull(sum(stkledger.PROCESSCOST),0) ProcessCost
                        ,isnull(sum(stkledger.CHARGESCOST),0) ChargesCost
                        ,isnull(sum(stkledger.REVENUE),0) Revenue
                  from 
                   TSTOCKLEDGER stkledger 
                  :productcostreplace
                    ,mstore store
                   where 
                   stkledger.sTOCKPOSTTYPE IN(0,1)            
                  and stkledger.storeid=store.storeid
                   :replacefilters  
                   :storereplace
                   group by 
                   stkledger.itemid,stkledger.skuid ,stkledger.ouid :replace3 ) stkledger 
            
                   :replace6
               ,MITEM item           
               ,mitemou im,
			   mgcm pg,
               MSKU sku,
               MITEMCATEGORY category,
               MITEMSUBCATEGORY subcategory,
               MITEMGROUP itemgroup,
               MMODEL model,
               MITEMBRAND itembrand, 
               mparty ewvendor,
               :replace1
               MUOM uom,
               MCODEDEFINE codedefine,
               MMATERIALACCOUNT material,
               MACCOUNT account,
               MGCM gcm,MORGANIZATIONUNIT ou,MSTORE st 
           where 
                 stkledger.itemid=item.itemid 
                 and stkledger.skuid=sku.skuid 
                 and item.stockuomid=uom.uomid 
                 :replace2
                 and item.categoryid=category.itemcategoryid 
                 and item.subcategoryid=subcategory.itemsubcategoryid  
                 and item.itemgroupid=itemgroup.itemgroupid 
                 and item.itembrandid=itembrand.itembrandid 
                 and item.ewvendorid=ewvendor.partyid
                 and item.modelid=model.modelid 
                 and item.CODECATEGORYID=codedefine.codedefineid 
                 AND item.MATERIALACCOUNTID  = material.MATERIALACCOUNTID 
                 AND material.STOCKACCOUNTID  = account.ACCOUNTID 
                 and item.itemtypeid=gcm.gcmid 
                 and item.itemid=im.itemid
                 and im.PLANNINGGROUPID=pg.gcmid
                 and stkledger.STOREID =st.STOREID
                 and stkledger.OUID =im.OUID 
                 and ou.OUID =stkledger.OUID            
                 and (gcm.gcmtypeid=-1799999998 or gcm.gcmtypeid=-1)            
                
                :amountfilter
";
                                // These are the OU-level totals for post types 0 and 1. They do
                                // not join mitemou, ou or st. :storereplace appears twice, and
                                // repeating the same and-condition does not change which rows are
                                // summed.
                                Totalsql = @"Select 
              sum(OpeningStock) as TotalOpeningStock,
              sum(InwardQuantity) as TotalInwardQuantity,
              sum(OutwardQuantity) as TotalOutwardQuantity,
              sum(ClosingStock) as TotalClosingStock,
              sum(case when :stockcosttype=0 then stkledger.OpeningValue 
                     when :stockcosttype=1 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=2 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=3 then OpeningStock*isnull(item.LASTPURCHASERATE,0) 
               else 0 end) as TotalOpeningValue,
               sum(case when :stockcosttype=0 then stkledger.InwardPostedValue 
                     when :stockcosttype=1 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=2 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=3 then InwardQuantity*isnull(item.LASTPURCHASERATE,0) 
               else 0 end) as TotalInwardPostedValue,

               sum(case when :stockcosttype=0 then stkledger.OutwardPostedValue 
                     when :stockcosttype=1 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=2 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=3 then OutwardQuantity*isnull(item.LASTPURCHASERATE,0) 
               else 0 end) as TotalOutwardPostedValue,
               sum(case when :stockcosttype=0 then stkledger.ClosingValue 
                     when :stockcosttype=1 then ClosingStock*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=2 then ClosingStock*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=3 then ClosingStock*isnull(item.LASTPURCHASERATE,0)
               else 0 end) as TotalClosingValue
              from 
                  (select stkledger.itemid,stkledger.skuid,stkledger.ouid,:replace4 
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
                        isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.stockposttype=1 
                        then stkledger.goodquantity *-1 else 0 end END END ),0)+
                        isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) - 
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=1 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock, 

                        isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=1 
                        then stkledger.postedvalue *-1 else 0 end END END),0) + 
                         isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) - 
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=1 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue  

                       ,max(c.totalcost) totalcost
                 from 
                  TSTOCKLEDGER stkledger 
                  :productcostreplace
                  ,mstore store
                  where 
                  stkledger.sTOCKPOSTTYPE IN(0,1)             
                  and stkledger.storeid=store.storeid
                  :replacefilters  
                  :storereplace
                  :storereplace
                  group by 
                  stkledger.itemid,stkledger.skuid,stkledger.ouid :replace3 ) stkledger           
                  :replace6
                  ,MITEM item,           
                  MSKU sku,           
                  :replace1
                  MUOM uom,          
                  MMATERIALACCOUNT material,
                  MACCOUNT account,
                  MGCM gcm 
          where 
               stkledger.itemid=item.itemid 
               and stkledger.skuid=sku.skuid 
               and item.stockuomid=uom.uomid 
               :replace2          
               AND item.MATERIALACCOUNTID  = material.MATERIALACCOUNTID 
               AND material.STOCKACCOUNTID  = account.ACCOUNTID 
               and item.itemtypeid=gcm.gcmid             
               and( gcm.gcmtypeid=-1799999998 or gcm.gcmtypeid=-1)
              
               :amountfilter
";

                            }
                            else if(LocationType == 1)
                            {
                                // This is the OU-level detail for post types 2 (inward) and 3
                                // (outward). It uses the same OU, store, mitemou and vendor joins
                                // as the post-type 0/1 OU template, and MakeOrBuy comes from the
                                // row's mitemou entry.
                                sql = @"Select 
                ou.ORGANIZATIONUNITCODE as Code,
                ou.ORGANIZATIONUNITNAME as Name,
                st.STORECODE as StoreCode,
                st.STORENAME as StoreName,
                category.itemcategorycode as ItemCategoryCode,
                category.itemcategoryname  as ItemCategoryName,
                subcategory.itemsubcategorycode as ItemSubCategoryCode,
                subcategory.itemsubcategoryname  as ItemSubCategoryName,
                itemgroup.itemgroupname as ItemGroupCode,
                itemgroup.itemgroupname as ItemGroupName,
                itembrand.itembrandname as ItemBrandCode,
                itembrand.itembrandname as ItemBrandName,
                model.modelcode as ItemModelCode,
                model.modelname as ItemModelName,
                ewvendor.partycode as EWVendorCode,
                ewvendor.partyname as EWVendorName,
                stkledger.itemid as ItemId ,
                item.itemcode as ItemCode ,
                item.itemname as ItemName ,
                item.itemdescription as ItemDescription ,
                stkledger.skuid as SKUId ,
                sku.skucode as SKUCode ,
                sku.skuname as SKUName ,
                pg.gcmcode as PGCode,
                pg.gcmname as PGName,
               item.isskutrackingapplicable as SKUApplicable ,
                :fields , 
                uom.uomcode as UOM ,
                OpeningStock,
           
                case when :stockcosttype=0 then stkledger.OpeningValue 
                     when :stockcosttype=1 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=2 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=3 then OpeningStock*isnull(item.LASTPURCHASERATE,0)
               else 0 end as OpeningValue,
                InwardQuantity,
            
                 case when :stockcosttype=0 then stkledger.InwardPostedValue 
                     when :stockcosttype=1 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=2 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=3 then InwardQuantity*isnull(item.LASTPURCHASERATE,0)
               else 0 end as InwardPostedValue,
                OutwardQuantity,
            
                 case when :stockcosttype=0 then stkledger.OutwardPostedValue 
                     when :stockcosttype=1 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=2 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=3 then OutwardQuantity*isnull(item.LASTPURCHASERATE,0)
               else 0 end as OutwardPostedValue,
                ClosingStock,
           
                 case when :stockcosttype=0 then stkledger.ClosingValue 
                     when :stockcosttype=1 then ClosingStock*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=2 then ClosingStock*isnull(stkledger.TOTALCOST,0)
                     when :stockcosttype=3 then ClosingStock*isnull(item.LASTPURCHASERATE,0)
               else 0 end as ClosingValue,
                OpeningValueGC,
                InwardPostedValueGC,
                OutwardPostedValueGC,
                ClosingValueGC,
               :type as Type
               ,MaterialCost 
               ,ProcessCost 
               ,ChargesCost 
               ,Revenue
               ,case when im.IsMakeOrBuy=0 then  'Make'  else 'Buy' end as MakeOrBuy
               :replace5

           from 
                  (select stkledger.itemid,stkledger.skuid,stkledger.ouid,:replace4 
                        isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.stockposttype=3 
                        then stkledger.goodquantity *-1 else 0 end END END ),0) as OpeningStock, 
                        isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=3 
                        then stkledger.postedvalue *-1 else 0 end END END),0) as OpeningValue, 

                         isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvaluegc ELSE CASE WHEN stkledger.stockposttype=3 
                        then stkledger.postedvaluegc *-1 else 0 end END END),0) as OpeningValueGC, 

           
                        isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as InwardQuantity, 

                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as InwardPostedValue,

                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) as InwardPostedValueGC,

                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=3 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as OutwardQuantity, 

                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=3 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as OutwardPostedValue,  
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=3 THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) as OutwardPostedValueGC,        
                        isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.stockposttype=3 
                        then stkledger.goodquantity *-1 else 0 end END END ),0) + 
                        isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) - 
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=3 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock, 
                        isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=3 
                        then stkledger.postedvalue *-1 else 0 end END END),0) + 
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) -
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=3 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue,  
                        isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvaluegc ELSE CASE WHEN stkledger.stockposttype=3 
                        then stkledger.postedvaluegc *-1 else 0 end END END),0) + 
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) -
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=3 THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) as ClosingValueGC  
                       ,max(c.totalcost) totalcost
                       ,isnull(sum(stkledger.MATERIALCOST),0) MaterialCost
                       ,isnull(sum(stkledger.PROCESSCOST),0) ProcessCost
                       ,isnull(sum(stkledger.CHARGESCOST),0) ChargesCost
                       ,isnull(sum(stkledger.REVENUE),0) Revenue
                 from 
                  TSTOCKLEDGER stkledger 
                 :productcostreplace
                 ,mstore store
                  where 
                  stkledger.sTOCKPOSTTYPE IN(2,3)             
                  and stkledger.storeid=store.storeid
                  :replacefilters  
                  :storereplace
                  group by 
              stkledger.itemid,stkledger.skuid,stkledger.ouid :replace3 ) stkledger            
              :replace6
              ,MITEM item          
              ,mitemou im,
              mgcm pg,
              MSKU sku,
              MITEMCATEGORY category,
              MITEMSUBCATEGORY subcategory,
              MITEMGROUP itemgroup,
              MMODEL model,
              MITEMBRAND itembrand,
              mparty ewvendor,
              :replace1
              MUOM uom,
              MCODEDEFINE codedefine,
              MMATERIALACCOUNT material,
              MACCOUNT account,
              MGCM gcm,MORGANIZATIONUNIT ou,MSTORE st  
          where 
                stkledger.itemid=item.itemid 
                and stkledger.skuid=sku.skuid 
                and item.stockuomid=uom.uomid 
                and ou.OUID =stkledger.OUID 
                and stkledger.OUID =im.OUID
                and stkledger.STOREID =st.STOREID 
                and item.ewvendorid=ewvendor.partyid
                :replace2
                and item.categoryid=category.itemcategoryid 
                and item.subcategoryid=subcategory.itemsubcategoryid  
                and item.itemgroupid=itemgroup.itemgroupid 
                and item.itembrandid=itembrand.itembrandid 
                and item.modelid=model.modelid 
                and item.CODECATEGORYID=codedefine.codedefineid 
                AND item.MATERIALACCOUNTID  = material.MATERIALACCOUNTID 
                AND material.STOCKACCOUNTID  = account.ACCOUNTID 
                and item.itemtypeid=gcm.gcmid 
                and item.itemid=im.itemid
                and im.PLANNINGGROUPID=pg.gcmid         
                and( gcm.gcmtypeid=-1799999998 or gcm.gcmtypeid=-1)
               
               :amountfilter 
";
                                // These are the totals for the OU-level post-type 2/3 query. They
                                // are grouped per item, SKU and OU and summed without the OU,
                                // store, mitemou or vendor joins.
                                Totalsql = @"Select 
                sum(OpeningStock) as TotalOpeningStock,
                sum(InwardQuantity) as TotalInwardQuantity,
                sum(OutwardQuantity) as TotalOutwardQuantity,
                sum(ClosingStock) as TotalClosingStock,
                sum(case when :stockcosttype=0 then stkledger.OpeningValue 
                       when :stockcosttype=1 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then OpeningStock*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalOpeningValue,

                 sum(case when :stockcosttype=0 then stkledger.InwardPostedValue 
                       when :stockcosttype=1 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then InwardQuantity*isnull(item.LASTPURCHASERATE,0)
                 else 0 end) as TotalInwardPostedValue,

                 sum(case when :stockcosttype=0 then stkledger.OutwardPostedValue 
                       when :stockcosttype=1 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then OutwardQuantity*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalOutwardPostedValue,
                 sum(case when :stockcosttype=0 then stkledger.ClosingValue 
                       when :stockcosttype=1 then ClosingStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then ClosingStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then ClosingStock*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalClosingValue

           from 
                  (select stkledger.itemid,stkledger.skuid,stkledger.ouid,:replace4 
                        isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.stockposttype=3 
                        then stkledger.goodquantity *-1 else 0 end END END ),0) as OpeningStock, 
                        isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=3 
                        then stkledger.postedvalue *-1 else 0 end END END),0) as OpeningValue, 
           
                        isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as InwardQuantity, 

                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as InwardPostedValue,

                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=3 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as OutwardQuantity, 

                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=3 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as OutwardPostedValue,                       
                        isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.stockposttype=3 
                        then stkledger.goodquantity *-1 else 0 end END END ),0) + 
                        isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) - 
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=3 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock, 

                        isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=3 
                        then stkledger.postedvalue *-1 else 0 end END END),0) + 
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                        CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) -
                        isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                        CASE WHEN stkledger.stockposttype=3 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue  
                 ,max(c.totalcost) totalcost
                 from 
                 TSTOCKLEDGER stkledger 
                 :productcostreplace
                 ,mstore store
                 where 
                  stkledger.sTOCKPOSTTYPE IN(2,3)             
                  and stkledger.storeid=store.storeid
                  :replacefilters  
                  :storereplace
                  group by 
               stkledger.itemid,stkledger.skuid,stkledger.ouid :replace3 ) stkledger           
               :replace6
               ,MITEM item,           
               MSKU sku,              
               :replace1
               MUOM uom,              
               MMATERIALACCOUNT material,
               MACCOUNT account
              ,MGCM gcm 
          where 
                stkledger.itemid=item.itemid 
                and stkledger.skuid=sku.skuid 
                and item.stockuomid=uom.uomid 
                :replace2             
                AND item.MATERIALACCOUNTID  = material.MATERIALACCOUNTID 
                AND material.STOCKACCOUNTID  = account.ACCOUNTID 
                and item.itemtypeid=gcm.gcmid            
                and( gcm.gcmtypeid=-1799999998 or gcm.gcmtypeid=-1)
               
               :amountfilter
";

                            }
                            else
                            {
                                // This is the OU-level detail for all four post types, with 0 and
                                // 2 counted as inward and 1 and 3 as outward. MakeOrBuy comes from
                                // mitemou for the row's OU.
                                sql = @"Select
             ou.ORGANIZATIONUNITCODE as Code, 
             ou.ORGANIZATIONUNITNAME as Name, 
             st.STORECODE as StoreCode, 
             st.STORENAME as StoreName, 
             category.itemcategorycode as ItemCategoryCode, 
             category.itemcategoryname  as ItemCategoryName, 
             subcategory.itemsubcategorycode as ItemSubCategoryCode, 
             subcategory.itemsubcategoryname  as ItemSubCategoryName, 
             itemgroup.itemgroupname as ItemGroupCode, 
             itemgroup.itemgroupname as ItemGroupName, 
             itembrand.itembrandname as ItemBrandCode, 
             itembrand.itembrandname as ItemBrandName, 
             model.modelcode as ItemModelCode, 
             model.modelname as ItemModelName, 
             ewvendor.partycode as EWVendorCode, 
             ewvendor.partyname as EWVendorName, 
             stkledger.itemid as ItemId , 
             item.itemcode as ItemCode , 
             item.itemname as ItemName , 
             item.itemdescription as ItemDescription , 
             stkledger.skuid as SKUId , 
             sku.skucode as SKUCode , 
             sku.skuname as SKUName , 
             pg.gcmcode as PGCode, 
             pg.gcmname as PGName, 
             item.isskutrackingapplicable as SKUApplicable , 
             :fields ,
             uom.uomcode as UOM , 
             OpeningStock, 
           
             case when :stockcosttype=0 then stkledger.OpeningValue
                   when :stockcosttype=1 then OpeningStock*isnull(stkledger.TOTALCOST,0) 
                   when :stockcosttype=2 then OpeningStock*isnull(stkledger.TOTALCOST,0) 
                   when :stockcosttype=3 then OpeningStock*isnull(item.LASTPURCHASERATE,0)  
             else 0 end as OpeningValue, 
             InwardQuantity, 
            
             case when :stockcosttype=0 then stkledger.InwardPostedValue
                   when :stockcosttype=1 then InwardQuantity*isnull(stkledger.TOTALCOST,0) 
                   when :stockcosttype=2 then InwardQuantity*isnull(stkledger.TOTALCOST,0) 
                   when :stockcosttype=3 then InwardQuantity*isnull(item.LASTPURCHASERATE,0)  
             else 0 end as InwardPostedValue, 
             OutwardQuantity, 
           
             case when :stockcosttype=0 then stkledger.OutwardPostedValue
                   when :stockcosttype=1 then OutwardQuantity*isnull(stkledger.TOTALCOST,0) 
                   when :stockcosttype=2 then OutwardQuantity*isnull(stkledger.TOTALCOST,0) 
                   when :stockcosttype=3 then OutwardQuantity*isnull(item.LASTPURCHASERATE,0)  
             else 0 end as OutwardPostedValue, 
             ClosingStock, 
            
             case when :stockcosttype=0 then stkledger.ClosingValue
                   when :stockcosttype=1 then ClosingStock*isnull(stkledger.TOTALCOST,0) 
                   when :stockcosttype=2 then ClosingStock*isnull(stkledger.TOTALCOST,0) 
                   when :stockcosttype=3 then ClosingStock*isnull(item.LASTPURCHASERATE,0)  
             else 0 end as ClosingValue, 
             OpeningValueGC, 
             InwardPostedValueGC, 
             OutwardPostedValueGC, 
             ClosingValueGC, 
             :type as Type 
             ,MaterialCost
             ,ProcessCost
             ,ChargesCost
             ,Revenue 
             ,case when im.IsMakeOrBuy=0 then  'Make'  else 'Buy' end as MakeOrBuy 
             :replace5 

         from
                (select stkledger.itemid,stkledger.skuid,stkledger.ouid,:replace4
                      isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3)
                      then stkledger.goodquantity *-1 else 0 end END END ),0) as OpeningStock,
                      isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3)
                      then stkledger.postedvalue *-1 else 0 end END END),0) as OpeningValue,
                      
                      isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvaluegc ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3)
                      then stkledger.postedvaluegc *-1 else 0 end END END),0) as OpeningValueGC,

           
                      isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as InwardQuantity,

                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as InwardPostedValue, 

                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) as InwardPostedValueGC, 

                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN
                      CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as OutwardQuantity,

                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN
                      CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as OutwardPostedValue, 

                                           isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN
                      CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) as OutwardPostedValueGC, 
      
                      isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3)
                      then stkledger.goodquantity *-1 else 0 end END END ),0) +
                      isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) -
                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN
                      CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock,

                      isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3)
                      then stkledger.postedvalue *-1 else 0 end END END),0) +
                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) - 
                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN
                      CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue, 

                      isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvaluegc ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3)
                      then stkledger.postedvaluegc *-1 else 0 end END END),0) +
                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) - 
                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN
                      CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) as ClosingValueGC 

                     ,max(c.totalcost) totalcost 
                     ,isnull(sum(stkledger.MATERIALCOST),0) MaterialCost 
                     ,isnull(sum(stkledger.PROCESSCOST),0) ProcessCost 
                     ,isnull(sum(stkledger.CHARGESCOST),0) ChargesCost 
                     ,isnull(sum(stkledger.REVENUE),0) Revenue 
               from
                TSTOCKLEDGER stkledger
                :productcostreplace 
                ,mstore store 
                where
                stkledger.sTOCKPOSTTYPE IN(0,1,2,3)             
                and stkledger.storeid=store.storeid 
                :replacefilters 
                :storereplace 
                group by
                stkledger.itemid,stkledger.skuid,stkledger.ouid :replace3 ) stkledger            
                :replace6 
            ,MITEM item            
            ,mitemou im,mgcm pg, 
            MSKU sku, 
            MITEMCATEGORY category, 
            MITEMSUBCATEGORY subcategory, 
            MITEMGROUP itemgroup, 
            MMODEL model, 
            MITEMBRAND itembrand, 
            mparty ewvendor, 
            :replace1 
            MUOM uom, 
            MCODEDEFINE codedefine, 
            MMATERIALACCOUNT material, 
            MACCOUNT account, 
            MGCM gcm,MORGANIZATIONUNIT ou,MSTORE st
        where
              stkledger.itemid=item.itemid
              and stkledger.skuid=sku.skuid
              and item.stockuomid=uom.uomid
              and ou.OUID =stkledger.OUID 
              and stkledger.OUID =im.OUID 
              and stkledger.STOREID =st.STOREID
              and item.ewvendorid=ewvendor.partyid 
              :replace2 
              and item.categoryid=category.itemcategoryid
              and item.subcategoryid=subcategory.itemsubcategoryid 
              and item.itemgroupid=itemgroup.itemgroupid
              and item.itembrandid=itembrand.itembrandid
              and item.modelid=model.modelid
              and item.CODECATEGORYID=codedefine.codedefineid
              AND item.MATERIALACCOUNTID  = material.MATERIALACCOUNTID
              AND material.STOCKACCOUNTID  = account.ACCOUNTID
              and item.itemtypeid=gcm.gcmid
              and item.itemid=im.itemid 
              and im.PLANNINGGROUPID=pg.gcmid             
              and( gcm.gcmtypeid=-1799999998 or gcm.gcmtypeid=-1) 
           
             :amountfilter
";
                                // These are the totals for the combined OU-level query. Like the
                                // non-OU combined totals, they join the planning group through
                                // MITEM rather than mitemou.
                                Totalsql = @"Select 
             sum(OpeningStock) as TotalOpeningStock,
             sum(InwardQuantity) as TotalInwardQuantity,
             sum(OutwardQuantity) as TotalOutwardQuantity,
             sum(ClosingStock) as TotalClosingStock,
             sum(case when :stockcosttype=0 then stkledger.OpeningValue 
                       when :stockcosttype=1 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then OpeningStock*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalOpeningValue,

                 sum(case when :stockcosttype=0 then stkledger.InwardPostedValue 
                       when :stockcosttype=1 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then InwardQuantity*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalInwardPostedValue,
                 sum(case when :stockcosttype=0 then stkledger.OutwardPostedValue 
                       when :stockcosttype=1 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then OutwardQuantity*isnull(item.LASTPURCHASERATE,0)
                 else 0 end) as TotalOutwardPostedValue,
                 sum(case when :stockcosttype=0 then stkledger.ClosingValue 
                       when :stockcosttype=1 then ClosingStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then ClosingStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then ClosingStock*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalClosingValue
         from 
                (select stkledger.itemid,stkledger.skuid,stkledger.ouid,:replace4 
                      isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) 
                      then stkledger.goodquantity *-1 else 0 end END END ),0) as OpeningStock, 
                      isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) 
                      then stkledger.postedvalue *-1 else 0 end END END),0) as OpeningValue, 
      
                      isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as InwardQuantity, 

                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as InwardPostedValue,

                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as OutwardQuantity, 

                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as OutwardPostedValue,  
       
                      isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) 
                      then stkledger.goodquantity *-1 else 0 end END END ),0) + 
                      isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) -  
                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock, 

                      isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) 
                      then stkledger.postedvalue *-1 else 0 end END END),0) + 
                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                      CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) - 
                      isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                      CASE WHEN stkledger.STOCKPOSTTYPE in (1, 3) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue  
                     ,max(c.totalcost) totalcost
               from 
                TSTOCKLEDGER stkledger 
                :productcostreplace
                ,mstore store
                where 
                stkledger.sTOCKPOSTTYPE IN(0,1,2,3)            
                and stkledger.storeid=store.storeid
                :replacefilters  
                :storereplace
                group by 
                stkledger.itemid,stkledger.skuid,stkledger.ouid :replace3 ) stkledger          
                :replace6
                ,MITEM item,          
                mgcm pg,
                MSKU sku,           
                :replace1
                MUOM uom,
                MMATERIALACCOUNT material,
                MACCOUNT account,MGCM gcm 
        where 
              stkledger.itemid=item.itemid 
              and stkledger.skuid=sku.skuid 
              and item.stockuomid=uom.uomid 
              :replace2            
              AND item.MATERIALACCOUNTID  = material.MATERIALACCOUNTID 
              AND material.STOCKACCOUNTID  = account.ACCOUNTID 
              and item.itemtypeid=gcm.gcmid             
              and item.PLANNINGGROUPID=pg.gcmid          
              and( gcm.gcmtypeid=-1799999998 or gcm.gcmtypeid=-1)
               
              :amountfilter 
";
                            }
                        }
                    }
                    else
                    {
                        // The count query counts rows of the same filtered join, and TotalCountSql
                        // returns that number for paging.
                        sql = @"Select 
                 count(*)
             from 
                    (select stkledger.itemid,stkledger.skuid,stkledger.ouid,:replace4 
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
                          isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.stockposttype=1 
                          then stkledger.goodquantity *-1 else 0 end END END ),0) + 
                          isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) - 
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.stockposttype=1 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock, 

                          isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=1 
                          then stkledger.postedvalue *-1 else 0 end END END),0) + 
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) - 
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.stockposttype=1 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue 


                         ,max(c.totalcost) totalcost
                   from 
                    TSTOCKLEDGER stkledger 
                   :productcostreplace
                    ,mstore store
                    where 
                    stkledger.sTOCKPOSTTYPE IN(0,1)              
                    and stkledger.storeid=store.storeid
                    :replacefilters  
                    :storereplace
                    group by 
                    stkledger.itemid,stkledger.skuid,stkledger.ouid :replace3 ) stkledger             
                    :replace6
                    ,MITEM item
                    ,mitemou im,
                     MSKU sku,           
                    :replace1
                    MUOM uom,           
                    MMATERIALACCOUNT material,
                    MACCOUNT account            
            where 
                  stkledger.itemid=item.itemid 
                  and stkledger.skuid=sku.skuid 
                  and item.stockuomid=uom.uomid 
                  :replace2             
                  AND item.MATERIALACCOUNTID  = material.MATERIALACCOUNTID 
                  AND material.STOCKACCOUNTID  = account.ACCOUNTID             
                  and item.itemid=im.itemid           
                 
                 :amountfilter 
";
                        // The count follows the post types, OU grouping and mitemou join of the
                        // detail query chosen for the same Type and LocationType.
                        string inwardtypes = LocationType == 0 ? "0" : (LocationType == 1 ? "2" : "0, 2");
                        // For example, LocationType 1 gives inwardtypes "2" and outwardtypes "3".
                        // The filter then becomes IN(2, 3), and each CASE tests stockposttype in
                        // (2) or in (3).
                        string outwardtypes = LocationType == 0 ? "1" : (LocationType == 1 ? "3" : "1, 3");
                        // String.Replace is case-sensitive and replaces every occurrence. All the
                        // lowercase stockposttype=0 and =1 tests in the count template change
                        // together, while the row filter is matched by its exact mixed-case text.
                        sql = sql.Replace("stkledger.stockposttype=0", "stkledger.stockposttype in (" + inwardtypes + ")")
                            .Replace("stkledger.stockposttype=1", "stkledger.stockposttype in (" + outwardtypes + ")")
                            .Replace("stkledger.sTOCKPOSTTYPE IN(0,1)", "stkledger.sTOCKPOSTTYPE IN(" + inwardtypes + ", " + outwardtypes + ")");
                        // The count template lists mitemou im. Type 12 keeps it and ties it to the
                        // row's OU, so the count uses the same item and OU pairing as the OU
                        // detail templates.
                        if (Type == 12)
                        {
                            // The replacement extends the existing item join rather than adding a
                            // new line, so the condition reads item.itemid=im.itemid and
                            // stkledger.OUID =im.OUID.
                            sql = sql.Replace("and item.itemid=im.itemid", "and item.itemid=im.itemid and stkledger.OUID =im.OUID");
                        }
                        else
                        {
                            // For the other types, the alias and its join condition are removed
                            // together. Removing only one would leave either a table with no join
                            // or a reference to an alias that no longer exists.
                            sql = sql.Replace(",mitemou im,", ",").Replace("and item.itemid=im.itemid", "");
                            // Of the non-OU detail templates in this family, only the LocationType
                            // 1 one groups by ouid. The count therefore keeps ouid only in that
                            // case, so it counts the same rows the detail query returns.
                            if (LocationType != 1)
                            {
                                // This single replacement edits both the inner SELECT list and the
                                // inner GROUP BY, because both contain the exact text
                                // stkledger.skuid,stkledger.ouid.
                                sql = sql.Replace("stkledger.skuid,stkledger.ouid", "stkledger.skuid");
                            }
                        }
                    }
                }
                else
                {
                    // The second-family templates group only by item and SKU in their own text.
                    // The OU level, and for Types 7 and 12 the store level, come in through
                    // :replace3 and :replace4 built earlier.
                    if (!Count)
                    {

                        // As in the first family, LocationType picks post types 0/1, 2/3 or all
                        // four. Here ClosingValueGC is a single signed sum of rows dated up to the
                        // period end; with opening GC 100, inward 30 and outward 20 it gives 110,
                        // the same as opening plus inward minus outward.
                        if (LocationType == 0)
                        {
                            // Second template family, used when StockPostType is non-zero. It
                            // joins mitemou on item id and OU and takes the planning group from it.
                            sql = @"Select 
                 stkledger.itemid as ItemId ,
                 item.itemcode as ItemCode ,
                 item.itemname as ItemName ,
                 item.itemdescription as ItemDescription ,
                 stkledger.skuid as SKUId ,
                 sku.skucode as SKUCode ,
                 sku.skuname as SKUName ,
                 pg.gcmcode as PGCode,
                pg.gcmname as PGName,
                 item.isskutrackingapplicable as SKUApplicable ,
                  :fields , 
                  uom.uomcode as UOM ,
                
                  OpeningStock,
           
                  case when :stockcosttype=0 then stkledger.OpeningValue 
                       when :stockcosttype=1 then OpeningStock*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=2 then OpeningStock*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=3 then OpeningStock*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end as OpeningValue,
                  InwardQuantity,
          
                   case when :stockcosttype=0 then stkledger.InwardPostedValue 
                       when :stockcosttype=1 then InwardQuantity*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=2 then InwardQuantity*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=3 then InwardQuantity*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end as InwardPostedValue,
                  OutwardQuantity,
           
                   case when :stockcosttype=0 then stkledger.OutwardPostedValue 
                       when :stockcosttype=1 then OutwardQuantity*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=2 then OutwardQuantity*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=3 then OutwardQuantity*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end as OutwardPostedValue,
                ClosingStock,
              
                   case when :stockcosttype=0 then stkledger.ClosingValue 
                       when :stockcosttype=1 then ClosingStock*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=2 then ClosingStock*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=3 then ClosingStock*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end as ClosingValue,
                  OpeningValueGC,
                 InwardPostedValueGC,
                  OutwardPostedValueGC,
                  ClosingValueGC,
                 :type as Type
                 
                 ,MaterialCost 
                 ,ProcessCost 
                 ,ChargesCost 
                 ,Revenue
                 
                 :replace5

             from 
                    (select stkledger.itemid,stkledger.skuid,:replace4 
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
                        
                          isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.stockposttype=1 
                          then stkledger.goodquantity *-1 else 0 end END END ),0) + 
                          isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) - 
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.stockposttype=1 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock, 


                          isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=1 
                          then stkledger.postedvalue *-1 else 0 end END END),0) +
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) -
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.stockposttype=1 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue  


                         ,max(c.totalcost) totalcost
                        
                         ,isnull(sum(stkledger.MATERIALCOST),0) MaterialCost
                         ,isnull(sum(stkledger.PROCESSCOST),0) ProcessCost
                         ,isnull(sum(stkledger.CHARGESCOST),0) ChargesCost
                         ,isnull(sum(stkledger.REVENUE),0) Revenue 
                         ,isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvaluegc ELSE CASE WHEN stkledger.stockposttype=1 
                          then stkledger.postedvaluegc *-1 else 0 end END END),0) as OpeningValueGC
                         ,isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) as InwardPostedValueGC
                         ,isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.stockposttype=1 THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) as OutwardPostedValueGC
                         ,isnull(sum(CASE WHEN stkledger.stockledgerdate <= ':periodtodate' THEN 
                          CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvaluegc ELSE CASE WHEN stkledger.stockposttype=1 
                          then stkledger.postedvaluegc *-1 else 0 end END END),0) as ClosingValueGC
                   from 
                    TSTOCKLEDGER stkledger 
                   :productcostreplace
                   ,mstore store
                    where 
                    stkledger.sTOCKPOSTTYPE IN(0,1)                    
                   and stkledger.storeid=store.storeid
                    :replacefilters  
                    :storereplace
                    group by 
                    stkledger.itemid,stkledger.skuid :replace3 ) stkledger                   
                    :replace6
                ,MITEM item
                ,mitemou im,
                mgcm pg,
                MSKU sku,
                MITEMCATEGORY category,
                MITEMSUBCATEGORY subcategory,
                MITEMGROUP itemgroup,
                MMODEL model,
                MITEMBRAND itembrand,
                :replace1
                MUOM uom,
                MCODEDEFINE codedefine,
                MMATERIALACCOUNT material,
                MACCOUNT account, 
                MGCM gcm 
            where 
                 stkledger.itemid=item.itemid 
                  and stkledger.skuid=sku.skuid 
                  and item.stockuomid=uom.uomid 
                  :replace2
                  and item.categoryid=category.itemcategoryid 
                  and item.subcategoryid=subcategory.itemsubcategoryid  
                  and item.itemgroupid=itemgroup.itemgroupid 
                  and item.itembrandid=itembrand.itembrandid 
                  and item.modelid=model.modelid 
                  and item.CODECATEGORYID=codedefine.codedefineid  
                  AND item.MATERIALACCOUNTID  = material.MATERIALACCOUNTID 
                  AND material.STOCKACCOUNTID  = account.ACCOUNTID    
                  and item.itemtypeid=gcm.gcmid 
                  and item.itemid=im.itemid
                  and im.PLANNINGGROUPID=pg.gcmid
           
               and( gcm.gcmtypeid=-1799999998 or gcm.gcmtypeid=-1)
                  
                 :amountfilter 
";
                            // These totals use the same item, SKU and OU grouping through
                            // :replace3 and :replace4. They list mitemou im so that the OU join in
                            // :replace2 has its alias.
                            Totalsql = @"Select 
             sum(OpeningStock) as TotalOpeningStock,
                sum(InwardQuantity) as TotalInwardQuantity,
                sum(OutwardQuantity) as TotalOutwardQuantity,
                sum(ClosingStock) as TotalClosingStock,
                sum(case when :stockcosttype=0 then stkledger.OpeningValue 
                       when :stockcosttype=1 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then OpeningStock*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalOpeningValue,
                 sum(case when :stockcosttype=0 then stkledger.InwardPostedValue 
                       when :stockcosttype=1 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then InwardQuantity*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalInwardPostedValue,
                 sum(case when :stockcosttype=0 then stkledger.OutwardPostedValue 
                       when :stockcosttype=1 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then OutwardQuantity*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalOutwardPostedValue,
                 sum(case when :stockcosttype=0 then stkledger.ClosingValue 
                       when :stockcosttype=1 then ClosingStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then ClosingStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then ClosingStock*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalClosingValue
              from 
                    (select stkledger.itemid,stkledger.skuid,:replace4 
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
                        
                          isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.stockposttype=1 
                          then stkledger.goodquantity *-1 else 0 end END END ),0) + 
                          isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) - 
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.stockposttype=1 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock, 

                          isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=1 
                          then stkledger.postedvalue *-1 else 0 end END END),0) + 
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) - 
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.stockposttype=1 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue  

                         ,max(c.totalcost) totalcost
                 from 
                  TSTOCKLEDGER stkledger 
                  :productcostreplace
                  ,mstore store
                  where 
                  stkledger.sTOCKPOSTTYPE IN(0,1)            
                  and stkledger.storeid=store.storeid
                  :replacefilters  
                  :storereplace
                  group by 
                  stkledger.itemid,stkledger.skuid :replace3 ) stkledger           
                  :replace6
                 ,MITEM item
                 ,mitemou im,
                  MSKU sku,           
                  :replace1
                  MUOM uom,          
                  MMATERIALACCOUNT material,
                  MACCOUNT account
                 ,MGCM gcm 
          where 
               stkledger.itemid=item.itemid 
                and stkledger.skuid=sku.skuid 
                and item.stockuomid=uom.uomid 
                :replace2            
                AND item.MATERIALACCOUNTID  = material.MATERIALACCOUNTID 
                AND material.STOCKACCOUNTID  = account.ACCOUNTID 
                and item.itemtypeid=gcm.gcmid 
                and item.itemid=im.itemid          
                and( gcm.gcmtypeid=-1799999998 or gcm.gcmtypeid=-1)
                    
                 :amountfilter
";

                        }
                        else if (LocationType == 1)
                        {
                            // This is the second-family detail for post types 2 and 3. Its
                            // ClosingValueGC is again one signed sum up to the period end, and it
                            // selects no MakeOrBuy column.
                            sql = @"Select 
                 stkledger.itemid as ItemId ,
                 item.itemcode as ItemCode ,
                 item.itemname as ItemName ,
                 item.itemdescription as ItemDescription ,
                 stkledger.skuid as SKUId ,
                 sku.skucode as SKUCode ,
                 sku.skuname as SKUName ,
                 pg.gcmcode as PGCode,
                 pg.gcmname as PGName,
                 item.isskutrackingapplicable as SKUApplicable ,
                 :fields , 
                 uom.uomcode as UOM ,            
                 OpeningStock,
            
                  case when :stockcosttype=0 then stkledger.OpeningValue 
                       when :stockcosttype=1 then OpeningStock*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=2 then OpeningStock*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=3 then OpeningStock*isnull(item.LASTPURCHASERATE,0)
                 else 0 end as OpeningValue,
                  InwardQuantity,
           
                   case when :stockcosttype=0 then stkledger.InwardPostedValue 
                       when :stockcosttype=1 then InwardQuantity*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=2 then InwardQuantity*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=3 then InwardQuantity*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end as InwardPostedValue,
                  OutwardQuantity,
            
                   case when :stockcosttype=0 then stkledger.OutwardPostedValue 
                       when :stockcosttype=1 then OutwardQuantity*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=2 then OutwardQuantity*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=3 then OutwardQuantity*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end as OutwardPostedValue,
                ClosingStock,
           
                   case when :stockcosttype=0 then stkledger.ClosingValue 
                       when :stockcosttype=1 then ClosingStock*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=2 then ClosingStock*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=3 then ClosingStock*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end as ClosingValue,
                 OpeningValueGC,
                 InwardPostedValueGC,
                 OutwardPostedValueGC,
                 ClosingValueGC,
                 :type as Type           
                 ,MaterialCost 
                 ,ProcessCost 
                 ,ChargesCost 
                 ,Revenue
                 :replace5

             from 
                    (select stkledger.itemid,stkledger.skuid,:replace4 
                          isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.STOCKPOSTTYPE =3 
                          then stkledger.goodquantity *-1 else 0 end END END ),0) as OpeningStock, 
                          isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.STOCKPOSTTYPE =3 
                          then stkledger.postedvalue *-1 else 0 end END END),0) as OpeningValue, 

                          isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as InwardQuantity, 

                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as InwardPostedValue,

                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE =3 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as OutwardQuantity, 

                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE =3 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as OutwardPostedValue,  
                        

                          isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.STOCKPOSTTYPE =3 
                          then stkledger.goodquantity *-1 else 0 end END END ),0) + 
                          isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) - 
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE =3 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock, 


                          isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.STOCKPOSTTYPE =3 
                          then stkledger.postedvalue *-1 else 0 end END END),0) + 
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) - 
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE =3 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue  

                         ,max(c.totalcost) totalcost
                        
                         ,isnull(sum(stkledger.MATERIALCOST),0) MaterialCost
                         ,isnull(sum(stkledger.PROCESSCOST),0) ProcessCost
                         ,isnull(sum(stkledger.CHARGESCOST),0) ChargesCost
                         ,isnull(sum(stkledger.REVENUE),0) Revenue 
                         ,isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvaluegc ELSE CASE WHEN stkledger.STOCKPOSTTYPE =3 
                          then stkledger.postedvaluegc *-1 else 0 end END END),0) as OpeningValueGC
                         ,isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) as InwardPostedValueGC
                         ,isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE =3 THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) as OutwardPostedValueGC
                         ,isnull(sum(CASE WHEN stkledger.stockledgerdate <= ':periodtodate' THEN 
                          CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvaluegc ELSE CASE WHEN stkledger.STOCKPOSTTYPE =3 
                          then stkledger.postedvaluegc *-1 else 0 end END END),0) as ClosingValueGC
                   from 
                    TSTOCKLEDGER stkledger 
                    :productcostreplace
                    ,mstore store
                    where 
                    stkledger.sTOCKPOSTTYPE IN(2,3)  
                    and stkledger.storeid=store.storeid
                    :replacefilters  
                    :storereplace
                    group by 
                    stkledger.itemid,stkledger.skuid :replace3 ) stkledger                    
                :replace6
                ,MITEM item                
                ,mitemou im,
                mgcm pg,
                MSKU sku,
                MITEMCATEGORY category,
                MITEMSUBCATEGORY subcategory,
                MITEMGROUP itemgroup,
                MMODEL model,
                MITEMBRAND itembrand,
                :replace1
                MUOM uom,
                MCODEDEFINE codedefine,
                MMATERIALACCOUNT material,
                MACCOUNT account,
                MGCM gcm 
            where 
                  stkledger.itemid=item.itemid 
                  and stkledger.skuid=sku.skuid 
                  and item.stockuomid=uom.uomid 
                  :replace2
                  and item.categoryid=category.itemcategoryid 
                  and item.subcategoryid=subcategory.itemsubcategoryid  
                  and item.itemgroupid=itemgroup.itemgroupid 
                  and item.itembrandid=itembrand.itembrandid 
                  and item.modelid=model.modelid 
                  and item.CODECATEGORYID=codedefine.codedefineid 
                  AND item.MATERIALACCOUNTID  = material.MATERIALACCOUNTID 
                  AND material.STOCKACCOUNTID  = account.ACCOUNTID 
                  and item.itemtypeid=gcm.gcmid 
                  and item.itemid=im.itemid
                  and im.PLANNINGGROUPID=pg.gcmid          
                  and( gcm.gcmtypeid=-1799999998 or gcm.gcmtypeid=-1)
                
                 :amountfilter 
";
                            // These are the totals for the second-family post-type 2/3 query. They
                            // keep mitemou for the :replace2 OU join and the gcmtypeid
                            // restriction, but leave out the classification tables.
                            Totalsql = @"Select 
              sum(OpeningStock) as TotalOpeningStock,
                sum(InwardQuantity) as TotalInwardQuantity,
                sum(OutwardQuantity) as TotalOutwardQuantity,
                sum(ClosingStock) as TotalClosingStock,
                sum(case when :stockcosttype=0 then stkledger.OpeningValue 
                       when :stockcosttype=1 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then OpeningStock*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalOpeningValue,
                 sum(case when :stockcosttype=0 then stkledger.InwardPostedValue 
                       when :stockcosttype=1 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then InwardQuantity*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalInwardPostedValue,
                 sum(case when :stockcosttype=0 then stkledger.OutwardPostedValue 
                       when :stockcosttype=1 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then OutwardQuantity*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalOutwardPostedValue,
                 sum(case when :stockcosttype=0 then stkledger.ClosingValue 
                       when :stockcosttype=1 then ClosingStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then ClosingStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then ClosingStock*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalClosingValue

             from 
                    (select stkledger.itemid,stkledger.skuid,:replace4 
                          isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.STOCKPOSTTYPE =3 
                          then stkledger.goodquantity *-1 else 0 end END END ),0) as OpeningStock, 
                          isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.STOCKPOSTTYPE =3 
                          then stkledger.postedvalue *-1 else 0 end END END),0) as OpeningValue, 

                          isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as InwardQuantity, 

                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as InwardPostedValue,

                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE =3 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as OutwardQuantity, 

                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE =3 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as OutwardPostedValue,  
                        
                          isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.STOCKPOSTTYPE =3 
                          then stkledger.goodquantity *-1 else 0 end END END ),0) + 
                          isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.stockposttype=2 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) - 
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE =3 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock, 

                          isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.STOCKPOSTTYPE =3 
                          then stkledger.postedvalue *-1 else 0 end END END),0) + 
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.stockposttype=2 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) -
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE =3 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue  
                         ,max(c.totalcost) totalcost
                   from 
                    TSTOCKLEDGER stkledger 
                    :productcostreplace
                    ,mstore store
                    where 
                    stkledger.sTOCKPOSTTYPE IN(2,3)                              
                    and stkledger.storeid=store.storeid
                    :replacefilters  
                    :storereplace
                    group by 
                    stkledger.itemid,stkledger.skuid :replace3 ) stkledger            
                 :replace6
                 ,MITEM item           
                 ,mitemou im,
                 MSKU sku,               
                 :replace1
                 MUOM uom,               
                 MMATERIALACCOUNT material,
                 MACCOUNT account
                ,MGCM gcm 
            where 
                  stkledger.itemid=item.itemid 
                  and stkledger.skuid=sku.skuid 
                  and item.stockuomid=uom.uomid 
                  :replace2               
                  AND item.MATERIALACCOUNTID  = material.MATERIALACCOUNTID 
                  AND material.STOCKACCOUNTID  = account.ACCOUNTID 
                  and item.itemtypeid=gcm.gcmid 
                  and item.itemid=im.itemid            
                  and( gcm.gcmtypeid=-1799999998 or gcm.gcmtypeid=-1)
                  
                 :amountfilter  
";

                        }
                        else
                        {
                            // This is the combined second-family detail. MakeOrBuy comes from
                            // mitemou, which :replace2 ties to the row's OU, so the same item can
                            // read Make in one OU and Buy in another.
                            sql = @"Select 
                 stkledger.itemid as ItemId ,
                 item.itemcode as ItemCode ,
                 item.itemname as ItemName ,
                 item.itemdescription as ItemDescription ,
                 stkledger.skuid as SKUId ,
                 sku.skucode as SKUCode ,
                 sku.skuname as SKUName ,
                 pg.gcmcode as PGCode,
                pg.gcmname as PGName,
                 item.isskutrackingapplicable as SKUApplicable ,
                  :fields , 
                  uom.uomcode as UOM ,
           
                  OpeningStock,
            
                  case when :stockcosttype=0 then stkledger.OpeningValue 
                       when :stockcosttype=1 then OpeningStock*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=2 then OpeningStock*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=3 then OpeningStock*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end as OpeningValue,
                  InwardQuantity,
          
                   case when :stockcosttype=0 then stkledger.InwardPostedValue 
                       when :stockcosttype=1 then InwardQuantity*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=2 then InwardQuantity*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=3 then InwardQuantity*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end as InwardPostedValue,
                  OutwardQuantity,
            
                   case when :stockcosttype=0 then stkledger.OutwardPostedValue 
                       when :stockcosttype=1 then OutwardQuantity*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=2 then OutwardQuantity*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=3 then OutwardQuantity*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end as OutwardPostedValue,
                ClosingStock,
            
                   case when :stockcosttype=0 then stkledger.ClosingValue 
                       when :stockcosttype=1 then ClosingStock*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=2 then ClosingStock*isnull(stkledger.TOTALCOST,0) 
                       when :stockcosttype=3 then ClosingStock*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end as ClosingValue,
                  OpeningValueGC,
                 InwardPostedValueGC,
                  OutwardPostedValueGC,
                  ClosingValueGC,
                 :type as Type
                 ,MaterialCost 
                 ,ProcessCost 
                 ,ChargesCost 
                 ,Revenue
                 ,case when im.IsMakeOrBuy=0 then  'Make'  else 'Buy' end as MakeOrBuy
                 :replace5

             from 
                    (select stkledger.itemid,stkledger.skuid,:replace4 
                          isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1,3) 
                          then stkledger.goodquantity *-1 else 0 end END END ),0) as OpeningStock, 
                          isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1,3) 
                          then stkledger.postedvalue *-1 else 0 end END END),0) as OpeningValue, 

                          isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as InwardQuantity, 

                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as InwardPostedValue,

                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE in (1,3) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as OutwardQuantity, 

                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE in (1,3) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as OutwardPostedValue,                         

                          isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1,3) 
                          then stkledger.goodquantity *-1 else 0 end END END ),0) + 
                          isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) -
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE in (1,3) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock, 

                          isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1,3) 
                          then stkledger.postedvalue *-1 else 0 end END END),0) + 
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) - 
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE in (1,3) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue  

                         ,max(c.totalcost) totalcost
                         ,isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvaluegc ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1,3) 
                          then stkledger.postedvaluegc *-1 else 0 end END END),0) as OpeningValueGC
                         ,isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) as InwardPostedValueGC
                         ,isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE in (1,3) THEN stkledger.postedvaluegc ELSE 0 END ELSE 0 END),0) as OutwardPostedValueGC
                         ,isnull(sum(CASE WHEN stkledger.stockledgerdate <= ':periodtodate' THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvaluegc ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1,3) 
                          then stkledger.postedvaluegc *-1 else 0 end END END),0) as ClosingValueGC
                         ,isnull(sum(stkledger.MATERIALCOST),0) MaterialCost
                         ,isnull(sum(stkledger.PROCESSCOST),0) ProcessCost
                         ,isnull(sum(stkledger.CHARGESCOST),0) ChargesCost
                         ,isnull(sum(stkledger.REVENUE),0) Revenue 
                   from 
                    TSTOCKLEDGER stkledger 
                    :productcostreplace
                    ,mstore store
                    where 
                    stkledger.sTOCKPOSTTYPE IN(0,1,2,3)  
                  
                   and stkledger.storeid=store.storeid
                    :replacefilters  
                    :storereplace
                    group by 
                    stkledger.itemid,stkledger.skuid :replace3 ) stkledger 
                   
                    :replace6
                ,MITEM item
                
                ,mitemou im,
                mgcm pg,
                MSKU sku,
                MITEMCATEGORY category,
                MITEMSUBCATEGORY subcategory,
                MITEMGROUP itemgroup,
                MMODEL model,
                MITEMBRAND itembrand,
                :replace1
                MUOM uom,
                MCODEDEFINE codedefine,
                MMATERIALACCOUNT material,
                MACCOUNT account,
                MGCM gcm 
            where 
                 stkledger.itemid=item.itemid 
                  and stkledger.skuid=sku.skuid 
                  and item.stockuomid=uom.uomid 
                  :replace2
                  and item.categoryid=category.itemcategoryid 
                  and item.subcategoryid=subcategory.itemsubcategoryid  
                  and item.itemgroupid=itemgroup.itemgroupid 
                  and item.itembrandid=itembrand.itembrandid 
                  and item.modelid=model.modelid 
                  and item.CODECATEGORYID=codedefine.codedefineid 
                  AND item.MATERIALACCOUNTID  = material.MATERIALACCOUNTID 
                  AND material.STOCKACCOUNTID  = account.ACCOUNTID 
                  and item.itemtypeid=gcm.gcmid 
                  and item.itemid=im.itemid
                  and im.PLANNINGGROUPID=pg.gcmid          
                  and( gcm.gcmtypeid=-1799999998 or gcm.gcmtypeid=-1)
                  
                 :amountfilter 
";
                            // These are the totals for the combined second-family query, built the
                            // same way as the other second-family totals and counting post types 0
                            // and 2 as inward and 1 and 3 as outward.
                            Totalsql = @"Select 
             sum(OpeningStock) as TotalOpeningStock,
                sum(InwardQuantity) as TotalInwardQuantity,
                sum(OutwardQuantity) as TotalOutwardQuantity,
                sum(ClosingStock) as TotalClosingStock,
                sum(case when :stockcosttype=0 then stkledger.OpeningValue 
                       when :stockcosttype=1 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then OpeningStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then OpeningStock*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalOpeningValue,
                 sum(case when :stockcosttype=0 then stkledger.InwardPostedValue 
                       when :stockcosttype=1 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then InwardQuantity*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalInwardPostedValue,
                 sum(case when :stockcosttype=0 then stkledger.OutwardPostedValue 
                       when :stockcosttype=1 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then OutwardQuantity*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalOutwardPostedValue,
                 sum(case when :stockcosttype=0 then stkledger.ClosingValue 
                       when :stockcosttype=1 then ClosingStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=2 then ClosingStock*isnull(stkledger.TOTALCOST,0)
                       when :stockcosttype=3 then ClosingStock*isnull(item.LASTPURCHASERATE,0) 
                 else 0 end) as TotalClosingValue

             from 
                    (select stkledger.itemid,stkledger.skuid,:replace4 
                          isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1,3) 
                          then stkledger.goodquantity *-1 else 0 end END END ),0) as OpeningStock, 
                          isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1,3) 
                          then stkledger.postedvalue *-1 else 0 end END END),0) as OpeningValue, 

                          isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as InwardQuantity, 

                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as InwardPostedValue,

                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE in (1,3) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as OutwardQuantity, 

                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE in (1,3) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as OutwardPostedValue,                         
                          isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1,3) 
                          then stkledger.goodquantity *-1 else 0 end END END ),0) + 
                          isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) - 
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE in (1,3) THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock, 


                          isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE CASE WHEN stkledger.STOCKPOSTTYPE in (1,3) 
                          then stkledger.postedvalue *-1 else 0 end END END),0) +
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.STOCKPOSTTYPE in (0, 2) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) - 
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.STOCKPOSTTYPE in (1,3) THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue  

                         ,max(c.totalcost) totalcost
                   from 
                    TSTOCKLEDGER stkledger 
                    :productcostreplace
                    ,mstore store
                    where 
                    stkledger.sTOCKPOSTTYPE IN(0,1,2,3)  
                    and stkledger.storeid=store.storeid
                    :replacefilters  
                    :storereplace
                    group by 
                    stkledger.itemid,stkledger.skuid :replace3 ) stkledger            
                    :replace6
                    ,MITEM item          
                    ,mitemou im,
                    MSKU sku,              
                    :replace1
                    MUOM uom,              
                    MMATERIALACCOUNT material,
                    MACCOUNT account
                   ,MGCM gcm 
            where 
                  stkledger.itemid=item.itemid 
                  and stkledger.skuid=sku.skuid 
                  and item.stockuomid=uom.uomid 
                  :replace2               
                  AND item.MATERIALACCOUNTID  = material.MATERIALACCOUNTID 
                  AND material.STOCKACCOUNTID  = account.ACCOUNTID 
                  and item.itemtypeid=gcm.gcmid 
                  and item.itemid=im.itemid            
                  and( gcm.gcmtypeid=-1799999998 or gcm.gcmtypeid=-1)
                  
                 :amountfilter 
";
                        }
                    }
                    else
                    {
                        // Count query for the second family.
                        sql = @"Select 
                 Count(*)
             from 
                    (select stkledger.itemid,stkledger.skuid,:replace4 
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
                         
                          isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.stockposttype=1 
                          then stkledger.goodquantity *-1 else 0 end END END ),0) + 
                          isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) - 
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.stockposttype=1 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock, 

                          isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
                          CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=1 
                          then stkledger.postedvalue *-1 else 0 end END END),0) + 
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
                          CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) -
                          isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
                          CASE WHEN stkledger.stockposttype=1 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue 

                   from 
                    TSTOCKLEDGER stkledger 
                    :productcostreplace
                    ,mstore store
                    where 
                    stkledger.sTOCKPOSTTYPE IN(2,3)                    
                    and stkledger.storeid=store.storeid
                    :replacefilters  
                    :storereplace
                    group by 
                    stkledger.itemid,stkledger.skuid :replace3 ) stkledger                   
                    :replace6
                    ,MITEM item               
                    ,mitemou im,
                    MSKU sku,                
                    :replace1
                    MUOM uom,                
                    MMATERIALACCOUNT material,
                    MACCOUNT account                 
            where 
                  stkledger.itemid=item.itemid 
                  and stkledger.skuid=sku.skuid 
                  and item.stockuomid=uom.uomid 
                  :replace2              
                  AND item.MATERIALACCOUNTID  = material.MATERIALACCOUNTID 
                  AND material.STOCKACCOUNTID  = account.ACCOUNTID                    
                  and item.itemid=im.itemid                
                 
                 :amountfilter 
";
                        // As in the first family's count, the post types follow the detail query
                        // chosen for the same LocationType.
                        string inwardtypes = LocationType == 0 ? "0" : (LocationType == 1 ? "2" : "0, 2");
                        // With LocationType -1 the lists are "0, 2" and "1, 3", so the template's
                        // IN(2,3) becomes IN(0, 2, 1, 3) and all four post types are counted.
                        string outwardtypes = LocationType == 0 ? "1" : (LocationType == 1 ? "3" : "1, 3");
                        // The rewrite matches the template's exact IN(2,3) text. The CASE tests
                        // are rewritten the same way as in the first family's count, so the
                        // counted rows follow the chosen detail query.
                        sql = sql.Replace("stkledger.stockposttype=0", "stkledger.stockposttype in (" + inwardtypes + ")")
                            .Replace("stkledger.stockposttype=1", "stkledger.stockposttype in (" + outwardtypes + ")")
                            .Replace("stkledger.sTOCKPOSTTYPE IN(2,3)", "stkledger.sTOCKPOSTTYPE IN(" + inwardtypes + ", " + outwardtypes + ")");
                    }

                }

                // These extra conditions are appended after :amountfilter, so they extend the
                // outer WHERE of each template.
                if (Type == 0)
                {
                    // This is compared as exact text. The appended condition starts without a
                    // space and relies on the newline that ends the template.
                    if (SKUTypeString == "0")
                    {
                        sql = sql + "and stkledger.SKUID<>-1" + @"
";
                        // The same condition is added to Totalsql, so the grand totals cover the
                        // same SKU subset as the detail rows.
                        Totalsql = Totalsql + "and stkledger.SKUID<>-1" + @"
";

                    }
                    else if (SKUTypeString == "1")
                    {
                        sql = sql + " and stkledger.SKUID=-1" + @"
";
                        Totalsql = Totalsql + " and stkledger.SKUID=-1" + @"
";
                    }
                }

                // In count mode sql holds the count query, so this condition also narrows the
                // record count used for paging.
                if (transactedonlyString == "0")
                {
                    // Appended only to the detail query, so the totals are not limited to
                    // transacted rows.
                    sql = sql + @"and (stkledger.InwardQuantity <>0
    or
     stkledger.OutwardQuantity <>0)" + @"
";
                }
                // Criteria filters are applied twice, first from the request and then from the
                // user's own criteria, so both sets restrict the result.
                sql = ApplyStockLedgerAbstractDetailNew(sql, CriteriaDTO, LoginDTO);
                // LoginDTO.UserCriteriaDTO may be null. In that case
                // ApplyStockLedgerAbstractDetailNew returns the text unchanged, and only the
                // request criteria apply.
                sql = ApplyStockLedgerAbstractDetailNew(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // The totals get the same two criteria passes, so their sums cover the same items
                // and SKUs as the detail rows.
                Totalsql = ApplyStockLedgerAbstractDetailNew(Totalsql, CriteriaDTO, LoginDTO);
                Totalsql = ApplyStockLedgerAbstractDetailNew(Totalsql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // This condition and the ones after it are appended after the criteria passes and
                // before the ORDER BY. A condition added after the ORDER BY would leave invalid
                // SQL.
                if (ismakeorbuy == "0")
                {
                    // The first condition has no leading space and relies on the template ending
                    // in a newline.
                    sql = sql + @"and item.IsMakeOrBuy in (0)" + @"
";
                    Totalsql = Totalsql + @"and item.IsMakeOrBuy in (0)" + @"
";
                }
                else if (ismakeorbuy == "1")
                {
                    // Unlike the "0" case, this condition starts with a space. Both forms still
                    // parse because each earlier append ends with a newline.
                    sql = sql + " and item.IsMakeOrBuy in (1)" + @"
";
                    Totalsql = Totalsql + " and item.IsMakeOrBuy in (1)" + @"
";
                }
                // The OU-group filter exists only for Type 12 and is appended to both queries, so
                // the page rows and the grand totals cover the same OUs.
                if (Type == 12)
                {
                    // An empty group list skips the filter entirely, so this path never produces
                    // an in() with nothing between the brackets.
                    if (ougroupidString != "")
                    {
                        // UserId is inserted straight into the SQL text. The trailing -- comment
                        // runs only to the end of that line, so the closing parenthesis on the
                        // next line still takes effect.
                        sql = sql + " and stkledger.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" + ougroupidString + @")
and a.ouid = b.ouid
and b.userid  in (" + LoginDTO.UserId + @")    -- login userid
and b.type=0
)" + @"
";
                        // The totals get the identical subquery, so the grand totals cover only
                        // the OUs that the access table links to this user within the given
                        // groups.
                        Totalsql = Totalsql + " and stkledger.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" + ougroupidString + @")
and a.ouid = b.ouid
and b.userid  in (" + LoginDTO.UserId + @")    -- login userid
and b.type=0
)" + @"
";
                    }
                }
                // 0 keeps only rows with zero closing stock, 1 keeps only non-zero rows, 2 keeps
                // rows with any movement or value, and any other value applies no filter.
                if (quantitylevel == 0)
                {
                    // ClosingStock here is the grouped column from the subquery. The test applies
                    // to each detail row and, in the totals, to each grouped row before summing.
                    sql = sql + @"   and ClosingStock = 0" + @"
";
                    Totalsql = Totalsql + @"   and ClosingStock = 0" + @"
";
                    // Totalsql receives the zero-closing condition three times in a row. Repeating
                    // the same and-condition selects the same rows as a single copy.
                    Totalsql = Totalsql + @" and  ClosingStock = 0" + @"
";
                    Totalsql = Totalsql + @" and  ClosingStock = 0" + @"
";
                }
                else if (quantitylevel == 1)
                {
                    // Only exactly zero is excluded, so rows with negative closing stock are kept.
                    sql = sql + @"   and ClosingStock <> 0" + @"
";
                    Totalsql = Totalsql + @"   and ClosingStock <> 0" + @"
";
                }
                else if (quantitylevel == 2)
                {
                    // For example, a row whose quantities are all 0 but whose OpeningValue is 5 is
                    // kept. A row whose only non-zero figure is InwardPostedValue or a GC column
                    // is dropped, because those columns are not in the list.
                    sql = sql + @" and (OpeningStock<> 0 or  OpeningValue<> 0 or  InwardQuantity<>0 or OutwardQuantity<>0  or  OutwardPostedValue<>0  or ClosingStock<>0 or  ClosingValue<>0) " + @"
";
                    // In the totals the same test is applied per grouped row before summing. A row
                    // excluded here adds nothing to any total, including a non-zero inward value
                    // it might carry.
                    Totalsql = Totalsql + @" and (OpeningStock<> 0 or  OpeningValue<> 0 or  InwardQuantity<>0 or OutwardQuantity<>0  or  OutwardPostedValue<>0  or ClosingStock<>0 or  ClosingValue<>0)" + @"
";
                }
                else
                {
                }

                // The order-by is only added to the detail query. The count and totals queries
                // stay unsorted.
                if (!Count)
                {
                    // Sorting follows the dimension's code column. A Type outside 0 to 12 gets no
                    // ORDER BY, and the page order is then left to the database.
                    if (Type == 0)
                    {
                        sql = sql + " order by item.itemcode " + @"
";
                    }
                    if (Type == 1)
                    {
                        // The sku alias is listed in every detail template, so sorting by SKU code
                        // works in both families.
                        sql = sql + "order by  sku.skucode" + @"
";
                    }
                    if (Type == 2)
                    {
                        // The category alias appears only in detail templates. Sorting is applied
                        // only when Count is false, so only the detail query needs it.
                        sql = sql + "order by  category.itemcategorycode " + @"
";
                    }
                    if (Type == 3)
                    {
                        sql = sql + "order by subcategory.itemsubcategorycode " + @"
";
                    }
                    if (Type == 4)
                    {
                        sql = sql + "order by  itemgroup.itemgroupcode" + @"
";
                    }
                    if (Type == 5)
                    {
                        sql = sql + "order by itembrand.itembrandcode" + @"
";
                    }
                    if (Type == 6)
                    {
                        sql = sql + "order by model.modelcode" + @"
";
                    }
                    if (Type == 7)
                    {
                        // Type 7 sorts by the outer store alias added through :replace1, not the
                        // store alias inside the grouped subquery.
                        sql = sql + "order by store.storecode" + @"
";
                    }
                    if (Type == 8)
                    {
                        // gcm is the item type alias joined through item.itemtypeid, so this sorts
                        // rows by item type code.
                        sql = sql + "order by gcm.gcmcode" + @"
";
                    }
                    if (Type == 9)
                    {
                        // codedefine is joined through item.CODECATEGORYID, and its categorycode
                        // is the Code column Type 9 shows.
                        sql = sql + "order by codedefine.categorycode" + @"
";
                    }
                    if (Type == 10)
                    {
                        // material is the item's material account alias, matching the Code column
                        // shown for Type 10.
                        sql = sql + "order by material.materialaccountcode" + @"
";
                    }
                    if (Type == 11)
                    {
                        // account is the material account's stock account, matching the Code
                        // column shown for Type 11.
                        sql = sql + "order by account.accountcode" + @"
";
                    }
                    if (Type == 12)
                    {
                        // Sorts OU rows by OU, then store, category, subcategory and item,
                        // matching the columns the OU template selects.
                        sql = sql + "order by ou.ORGANIZATIONUNITCODE,st.STORECODE,category.itemcategorycode,subcategory.itemsubcategorycode,item.itemcode" + @"
";
                    }
                }

                // The name and value arrays are paired by position, so an entry added to one must
                // be added at the same index in the other.
                string[] group = { "fields", "periodfromdate", "periodtodate", "type", "replacefilters",
                    "replace1", "replace2", "replace3","replace4", "replace5","replace6","stockcosttype","productcostreplace"
                ,"ouid","skutype","ismakeorbuy","mrppricepoint","amountfilter","storeid","storereplace","ougroupid","quantitylevel"};
                // Type, Stockcosttype and quantitylevel go in as integers, and the rest as
                // strings. Each position pairs with the name above it; for example, index 5 pairs
                // replace1 with StoreTable, and index 12 pairs productcostreplace with
                // criteriacond4.
                object[] myObj = { field,fromdate, todate,Type, criteriacond,
                    StoreTable,Addcond,Addcond1,criteriacond1,criteriacond2,
                    criteriacond3,Stockcosttype,criteriacond4,OUID,SKUTypeString,ismakeorbuy,
                     skupriceString,amountfilter,StoreId,storerepalceString,ougroupidString,quantitylevel };
                // Substitution runs twice so that tokens inside substituted text, such as
                // :periodtodate inside :productcostreplace, are also replaced.
                sql = CommonFunctionDAL.ChangedByNamedParam(sql, group, myObj);
                sql = CommonFunctionDAL.ChangedByNamedParam(sql, group, myObj);
                // Totalsql goes through the same two passes with the same arrays, so both queries
                // get identical filter, period and valuation values.
                Totalsql = CommonFunctionDAL.ChangedByNamedParam(Totalsql, group, myObj);
                Totalsql = CommonFunctionDAL.ChangedByNamedParam(Totalsql, group, myObj);
                if (!Count)
                {
                    // The detail query is paged with FirstNumber and MaxResult. The totals query
                    // uses -1, -1 so that it covers every matching row.
                    List<StockLedgerAbstractReportDTO> StockLedgerList = _NHibernateDAL.ExceuteSelectQuery<StockLedgerAbstractReportDTO>(sql, LoginDTO, FirstNumber, MaxResult);
                    // The totals query returns its sums as a single row, and only its first row is
                    // read below.
                    List<StockLedgerAbstractReportDTO> StockLedgerListTotal = _NHibernateDAL.ExceuteSelectQuery<StockLedgerAbstractReportDTO>(Totalsql, LoginDTO, -1, -1);
                    // Totals are copied only onto the rows of the current page. An empty page
                    // returns an empty list, and the totals are not passed back.
                    for (int i = 0; i < StockLedgerList.Count; i++)
                    {
                        // Grand totals are copied onto every page row so the client can show them
                        // with any page. If the totals query returns no row, the Total fields keep
                        // their defaults.
                        if (StockLedgerListTotal.Count > 0)
                        {
                            // The eight Total fields are copied one by one. A new total column
                            // added to the totals SELECT also needs its own line here to reach the
                            // caller.
                            StockLedgerList[i].TotalOpeningValue = StockLedgerListTotal[0].TotalOpeningValue;
                            StockLedgerList[i].TotalInwardPostedValue = StockLedgerListTotal[0].TotalInwardPostedValue;
                            StockLedgerList[i].TotalOutwardPostedValue = StockLedgerListTotal[0].TotalOutwardPostedValue;
                            StockLedgerList[i].TotalClosingValue = StockLedgerListTotal[0].TotalClosingValue;
                            StockLedgerList[i].TotalOpeningStock = StockLedgerListTotal[0].TotalOpeningStock;
                            StockLedgerList[i].TotalInwardQuantity = StockLedgerListTotal[0].TotalInwardQuantity;
                            StockLedgerList[i].TotalOutwardQuantity = StockLedgerListTotal[0].TotalOutwardQuantity;
                            StockLedgerList[i].TotalClosingStock = StockLedgerListTotal[0].TotalClosingStock;
                        }
                    }
                    // Commit runs only after both reads succeed. If either read throws, this line
                    // is skipped and control passes to the rollback in the catch.
                    _NHibernateDAL.Commit();
                    return StockLedgerList;
                }
                else
                {
                    // Count mode still returns a list, holding exactly one DTO, so callers read
                    // NumberOfRecords from its first element.
                    List<StockLedgerAbstractReportDTO> StockLedgerList = new List<StockLedgerAbstractReportDTO>();
                    StockLedgerAbstractReportDTO countDTO = new StockLedgerAbstractReportDTO();
                    // In count mode only NumberOfRecords is set on a blank DTO.
                    int Count1 = _NHibernateDAL.TotalCountSql(sql, LoginDTO, true);
                    countDTO.NumberOfRecords = Count1;
                    StockLedgerList.Add(countDTO);
                    // As in detail mode, the session is committed before returning, and the count
                    // query alone has run in this branch.
                    _NHibernateDAL.Commit();
                    return StockLedgerList;
                }
            }
            catch (Exception ex)
            {
                // Failures during criteria parsing or template building happen before the session
                // exists. For those the reference is still null, and there is nothing to roll
                // back.
                if (_NHibernateDAL != null)
                {
                    _NHibernateDAL.Rollback();
                }
                // The session is rolled back before the exception is rethrown. Because the code
                // uses throw ex rather than throw, the stack trace restarts at this point.
                throw ex;
            }
            finally
            {
                // Clearing the locals in finally runs on every exit path, including the two
                // returns inside try and the rethrow from catch.
                _NHibernateDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Maps item-level criteria fields to the outer query of the stock ledger abstract (aliases item and sku); OU, store and dates come through the placeholders.
        /// </summary>
        private string ApplyStockLedgerAbstractDetailNew(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // ApplyCriteria is reached through a new CommonFunctionFrameDAL created for each call,
            // and the reference is cleared in finally.
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // A null criteria object, such as a login without user criteria, returns the text
                // unchanged, so the caller can pass both criteria sources without checking them
                // first.
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the qualified column it filters.
                    // Only the item and sku aliases are used, because every detail, totals and
                    // count template lists MITEM item and MSKU sku in its outer query.
                    string[,] FieldNameMap = {
                        {"ItemId", "item.ITEMID"},
                        {"SKUId", "sku.SKUID"},
                        {"ItemCategoryId", "item.CATEGORYID"},
                        {"ItemSubCategoryId", "item.SUBCATEGORYID"},
                        {"ItemGroupId", "item.ITEMGROUPID"},
                        {"ItemBrandId", "item.ITEMBRANDID"},
                        {"ItemModelId", "item.MODELID"},
                        {"MaterialAccountId", "item.MATERIALACCOUNTID"}
                    };
                    // The caller runs this before the make-or-buy, OU group, quantity and ORDER BY
                    // appends. Whatever ApplyCriteria adds therefore sits before the ORDER BY in
                    // the final text.
                    sql = CommonFunctionDAL.ApplyCriteria(sql, FieldNameMap, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace, unlike the throw ex in the report
                // method.
                throw;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
    }
}
