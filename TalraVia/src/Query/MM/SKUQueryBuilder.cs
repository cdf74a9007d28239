/*
 * Holds query texts for finding stock-keeping units as public string constants, with no state and
 * no methods, so nothing here runs until a caller hands a text to a query engine. Some texts query
 * mapped entities through property paths such as sku.Count.Id and take named parameters like
 * :countid. Others are SQL against tables such as MSKU, TSTOCKPOSITION and MITEM, and use the
 * T-SQL functions isnull and GETDATE. Many end their WHERE clause with 1=1 or with a complete
 * condition, so further conditions that start with 'and' can be appended.
 */
namespace TalraVia.Query.MM
{
    /// <summary>
    /// Holds constants only. C# const strings are compile-time values copied into each caller's
    /// assembly, so after changing one, the callers must be rebuilt.
    /// </summary>
    public class SKUQueryBuilder
    {
        /// <summary>
        /// Returns whole SKU entities, not column sets, whose Count and Color references match
        /// :countid and :colorid. Both must match, and any number of SKUs, including none, can come
        /// back.
        /// </summary>
        public const string GET_SKU_COUNT_COLOR_BASED = "Select  sku  \r\n" +
                                    "        from SKU sku \r\n" +
                                    "        where sku.Count.Id=:countid \r\n" +
                                    "        and sku.Color.Id=:colorid\r\n";
        /// <summary>
        /// Flat SKU listing with item, count, color, process and brand codes and names resolved
        /// through property paths. Style is joined by hand: sku.StyleId=gcm.Id pairs each SKU with
        /// its Gcm row and exposes gcm.Code as SKUStyleName, so an SKU whose StyleId has no Gcm row
        /// is left out. Size comes back only as the raw SizeId. The aliases are the column names
        /// the results carry, and the text ends with a complete condition, so appended filters
        /// start with 'and'.
        /// </summary>
        public const string GET_SKU_LIST = "Select   \r\n" +
                                    "               sku.Id as SKUId,  \r\n" +
                                    "               sku.Code as SKUCode,  \r\n" +
                                    "               sku.Name as SKUName,  \r\n" +
                                    "               sku.Item.Id as ItemId,  \r\n" +
                                    "               sku.Item.Code as ItemCode,  \r\n" +
                                    "               sku.Item.Name as ItemName,  \r\n" +
                                    "               sku.Count.Id as CountId,  \r\n" +
                                    "               sku.Count.Code as CountCode,  \r\n" +
                                    "               sku.Count.Name as CountName,  \r\n" +
                                    "               sku.Color.Id as ColorId,  \r\n" +
                                    "               sku.Color.Code as ColorCode,  \r\n" +
                                    "               sku.Color.Name as ColorName,  \r\n" +
                                    "               sku.Process.Id as ProcessId,  \r\n" +
                                    "               sku.Process.Code as ProcessCode,  \r\n" +
                                    "               sku.Process.Name as ProcessName,  \r\n" +
                                    "               sku.Brand.Id as BrandId,  \r\n" +
                                    "               sku.Brand.Code as BrandCode,  \r\n" +
                                    "               sku.Brand.Name as BrandName,  \r\n" +
                                    "               sku.StyleId as SKUStyleId,  \r\n" +
                                    "               gcm.Code as SKUStyleName,  \r\n" +
                                    "               sku.SizeId as SKUSizeId,  \r\n" +
                                    "               sku.PricePoint as SKUPricePoint,  \r\n" +
                                    "               sku.Grade as SKUGrade,  \r\n" +
                                    "               sku.Season as SKUSeason,  \r\n" +
                                    "               sku.Specs as SKUSpecs,  \r\n" +
                                    "               sku.Reed as SKUReed,  \r\n" +
                                    "               sku.Pick as SKUPick,  \r\n" +
                                    "               sku.Ends as SKUEnds,  \r\n" +
                                    "               sku.Width as SKUWidth,  \r\n" +
                                    "               sku.Height as SKUHeight,  \r\n" +
                                    "               sku.SKULength as SKUSKULength,  \r\n" +
                                    "               sku.SKUWeight as SKUSKUWeight,  \r\n" +
                                    "               sku.Thickness as SKUThickness  \r\n" +
                                    "        from  \r\n" +
                                    "               SKU sku, Gcm gcm  \r\n" +
                                    "        where  \r\n" +
                                    "               1=1 and sku.StyleId=gcm.Id\r\n" +
                                    "";
        /// <summary>
        /// Finds SKUs that match a full attribute set: item, color, count, process, style, size,
        /// price point, grade and brand must all equal their inputs, so one differing value
        /// excludes the SKU. Unlike the plain list, it reads size through sku.Size and returns
        /// SKUSizeName, and it has no Gcm join and no style name. ':pricepoint' and ':grade' sit
        /// inside single quotes, so they are read as literal text, not as named parameters, and
        /// they compare against that literal text unless the string is rewritten before it runs.
        /// </summary>
        public const string GET_SKU_AVAILABLE_LIST = "Select   \r\n" +
                                                                "                 sku.Id as SKUId,  \r\n" +
                                                                "                 sku.Code as SKUCode,  \r\n" +
                                                                "                 sku.Name as SKUName,  \r\n" +
                                                                "                 sku.Item.Id as ItemId,  \r\n" +
                                                                "                 sku.Item.Code as ItemCode,  \r\n" +
                                                                "                 sku.Item.Name as ItemName,  \r\n" +
                                                                "                 sku.Count.Id as CountId,  \r\n" +
                                                                "                 sku.Count.Code as CountCode,  \r\n" +
                                                                "                 sku.Count.Name as CountName,  \r\n" +
                                                                "                 sku.Color.Id as ColorId,  \r\n" +
                                                                "                 sku.Color.Code as ColorCode,  \r\n" +
                                                                "                 sku.Color.Name as ColorName,  \r\n" +
                                                                "                 sku.Process.Id as ProcessId,  \r\n" +
                                                                "                 sku.Process.Code as ProcessCode,  \r\n" +
                                                                "                 sku.Process.Name as ProcessName,  \r\n" +
                                                                "                 sku.Brand.Id as BrandId,  \r\n" +
                                                                "                 sku.Brand.Code as BrandCode,  \r\n" +
                                                                "                 sku.Brand.Name as BrandName,  \r\n" +
                                                                "                 sku.StyleId as SKUStyleId,  \r\n" +
                                                                "                 sku.Size.Id as SKUSizeId,  \r\n" +
                                                                "                 sku.Size.Name as SKUSizeName,  \r\n" +
                                                                "                 sku.PricePoint as SKUPricePoint,  \r\n" +
                                                                "                 sku.Grade as SKUGrade,  \r\n" +
                                                                "                 sku.Season as SKUSeason,  \r\n" +
                                                                "                 sku.Specs as SKUSpecs,  \r\n" +
                                                                "                 sku.Reed as SKUReed,  \r\n" +
                                                                "                 sku.Pick as SKUPick,  \r\n" +
                                                                "                 sku.Ends as SKUEnds,  \r\n" +
                                                                "                 sku.Width as SKUWidth,  \r\n" +
                                                                "                 sku.Height as SKUHeight,  \r\n" +
                                                                "                 sku.SKULength as SKUSKULength,  \r\n" +
                                                                "                 sku.SKUWeight as SKUSKUWeight,  \r\n" +
                                                                "                 sku.Thickness as SKUThickness  \r\n" +
                                                                "          from  \r\n" +
                                                                "                 SKU sku \r\n" +
                                                                "          where  \r\n" +
                                                                "                 1=1  \r\n" +
                                                                "\r\n" +
                                                                "          and sku.Item.Id=:itemid   \r\n" +
                                                                "          and sku.Color.Id=:colorid   \r\n" +
                                                                "          and sku.Count.Id=:countid   \r\n" +
                                                                "          and sku.Process.Id=:processid   \r\n" +
                                                                "          and sku.StyleId=:styleid   \r\n" +
                                                                "          and sku.SizeId=:sizeid   \r\n" +
                                                                "          and sku.PricePoint=':pricepoint'   \r\n" +
                                                                "          and sku.Grade=':grade'   \r\n" +
                                                                "          and sku.Brand.Id=:brandid\r\n";
        /// <summary>
        /// Returns whole SKU entities for one item and process pair; both references must match
        /// :itemid and :processid.
        /// </summary>
        public const string GET_SKU_ITEM_PROCESS_BASED = "Select  sku  \r\n" +
                                                            "        from SKU sku \r\n" +
                                                            "        where sku.Item.Id=:itemid \r\n" +
                                                            "        and sku.Process.Id=:processid\r\n";
        /// <summary>
        /// SQL listing of SKUs that hold stock. Each SKU is paired with its TSTOCKPOSITION rows and
        /// kept when the quantity, rejected, other and rework quantities sum above zero: 0+2+0+0=2
        /// passes, while all zeros fail. A NULL in any of the four makes the sum NULL, so that row
        /// fails the test. There is no DISTINCT, so an SKU with two qualifying stock rows is listed
        /// twice.
        /// </summary>
        public const string GET_SKU_STOCKBASED = "select  \r\n" +
                                                 "                sku.SKUID as Id,sku.SKUCODE as Code,sku.SKUNAME as Name,sku.NETWEIGHT as SKUNetWeight from MSKU sku,TSTOCKPOSITION stk \r\n" +
                                                 "                where \r\n" +
                                                 "                1=1 \r\n" +
                                                 "                and stk.SKUID=sku.SKUID \r\n" +
                                                 "                and (stk.QUANTITY+stk.REJECTEDQUANTITY+stk.OTHERQUANTITY+stk.REWORKQUANTITY )>0\r\n" +
                                                 "";
        /// <summary>
        /// Lists every SKU with its stock. The left outer join keeps SKUs that have no
        /// TSTOCKPOSITION row, and isnull turns their missing QUANTITY into a Stock of 0. Only
        /// QUANTITY counts here, so a row holding 5 rejected and 0 quantity shows Stock 0. An SKU
        /// with several stock rows appears once per row.
        /// </summary>
        public const string GET_SKU_STOCKBASED_QUANTITY = "select  \r\n" +
                                                 "                sku.SKUID as Id,sku.SKUCODE as Code,sku.SKUNAME as Name,sku.NETWEIGHT as SKUNetWeight,isnull(stk.QUANTITY,0) as Stock from MSKU sku left outer join TSTOCKPOSITION stk on(stk.SKUID=sku.SKUID)  \r\n" +
                                                 "                where \r\n" +
                                                 "                1=1\r\n" +
                                                 "";
        /// <summary>
        /// Plain SQL list of SKUs with id, code, name and net weight and no joins. The trailing 1=1
        /// lets appended 'and' filters follow.
        /// </summary>
        public const string GET_SKU_SQL = "select  \r\n" +
                                                 "                sku.SKUID as Id,sku.SKUCODE as Code,sku.SKUNAME as Name,sku.NETWEIGHT as SKUNetWeight from MSKU sku \r\n" +
                                                 "                where \r\n" +
                                                 "                1=1\r\n" +
                                                 "";


        /// <summary>
        /// Finds the item an SKU belongs to by joining MSKU to MITEM on ITEMID. It returns the item
        /// and SKU ids, codes and names, with the item's salesrate as ItemRate. ':skuid' is in
        /// single quotes, so SKUID is compared with a string literal, and the intended SKU is
        /// matched only if the text carries the real id in place of that placeholder.
        /// </summary>
        public const string GET_ITEM_BASED_ON_SKU = "SELECT b.ITEMID as ItemId, \r\n" +
                                             "            b.ITEMCODE as ItemCode, \r\n" +
                                             "            b.ITEMNAME as ItemName, \r\n" +
                                             "            a.SKUID as SkuId, \r\n" +
                                             "            a.SKUCODE as SkuCode, \r\n" +
                                             "            a.SKUNAME as SkuName, \r\n" +
                                             "            b.salesrate as ItemRate \r\n" +
                                             "        FROM   MSKU a, \r\n" +
                                             "          MITEM b \r\n" +
                                             "        WHERE a.SKUID = ':skuid' \r\n" +
                                             "          AND a.ITEMID = b.ITEMID\r\n";

        /// <summary>
        /// SKUs produced by a routing. An SKU is kept when it is the output SKU of a routing
        /// version detail whose version's FROMDATE to TODATE window contains the server's current
        /// moment, with both ends included. GETDATE carries the time of day, so the test compares
        /// against the exact moment, not just the date. An SKU that is the output of several
        /// details in valid versions appears once per detail.
        /// </summary>
        public const string GET_SKU_BASED_ON_ROUTING = "select\r\n" +
                                                        "                sku.SKUID as Id,sku.SKUCODE as Code,sku.SKUNAME as Name,sku.NETWEIGHT as SKUNetWeight\r\n" +
                                                        "                from MSKU sku, MROUTINGVERSIONDETAIL b, MROUTINGVERSION C\r\n" +
                                                        "                where\r\n" +
                                                        "                1=1  \r\n" +
                                                        "                and sku.SKUID=b.outputskuid\r\n" +
                                                        "                and b.ROUTINGVERSIONID= c.ROUTINGVERSIONID\r\n" +
                                                        "                and c.FROMDATE<=GETDATE()\r\n" +
                                                        "                and c.TODATE>=GETDATE()\r\n" +
                                                        "";
    }
}
