/*
 * Holds two SQL texts as string constants. One works out which scheme slabs apply to a quantity
 * and what free goods, discounts and in-lieu amounts they yield; the other lists size set details.
 * Neither runs here: :inputquantity has to be supplied by whoever runs the first text, and further
 * 'and' conditions can be appended to either.
 */
namespace TalraVia.Query.MM
{
    /// <summary>
    /// Keeps no state. Its members are compile-time constants, so callers see edits only after they
    /// are rebuilt.
    /// </summary>
    public class SchemeQueryBuilder
    {
        /// <summary>
        /// Finds scheme slabs whose rangefrom to rangeto span holds :inputquantity, and joins each
        /// slab to its free lines through SCHEMEID and SCHEMEITEMID. Free type 0, 1, 2 or 4 yields
        /// a free quantity; 1, 2 or 3 a discount; 4 an in-lieu amount; any other type yields zeros.
        /// When discountpertype is 0, the value repeats for each whole rangefrom: rangefrom 10,
        /// input 25 and freequantity 2 give 2*floor(2.5)=4, and otherwise it stays 2. The percent
        /// is never scaled. Validity dates are returned but not filtered, and free lines without a
        /// matching item or SKU drop out.
        /// </summary>
        public const string GET_SCHEME_FOR_INV = "Select \r\n" +
             "               a.schemeid as SchemeId,a.schemecode as SchemeCode,a.schemename as SchemeName, \r\n" +
             "               a.nature as Nature,a.isslab as IsSlab,a.basedon as BasedOn, \r\n" +
             "               a.partycriteriaId as PartyCriteriaId,a.pricelisttypeid as PriceListTypeId, \r\n" +
             "               o.VALIDFROM as ValidFrom,o.VALIDTO as ValidTo, \r\n" +
             "               o.validfromtime as ValidFromTime,o.validtotime as ValidToTime, \r\n" +
             "               b.slno as SlNo,b.rangefrom as RangeFrom,b.rangeto as RangeTo, \r\n" +
             "               b.discountperType as DiscountPerType ,   \r\n" +
             "               c.slno as FreeSlNo,c.freetype as FreeType,c.freeitemid as FreeItemId,freeit.ITEMCODE as FreeItemCode,freeit.ITEMNAME as FreeItemName,freeit.MaterialAccountId as MaterialAccountId,  \r\n" +
             "               c.freeskuid as FreeSKUId,freesk.SKUNAME as FreeSKUName,c.freequantity as FreeQuantity, \r\n" +
             "               c.DiscountPercent as DiscountPercent, c.DiscountAmount as DiscountAmount,c.inLieuamount as InLieuAmount,C.SCHEMEFREEID as SchemeFreeId, \r\n" +
             "            \r\n" +
             "                Case when c.freetype in (0,1,2,4)  then \r\n" +
             "            cASE   WHEN b.discountpertype = 0 THEN c.freequantity * Floor(:inputquantity / b.rangefrom)    ELSE c.freequantity  END \r\n" +
             "            else 0 end  AS CalculatedFreeQuantity, \r\n" +
             "            Case when c.freetype in (1,2,3)  then c.DiscountPercent else 0 end  as CalculatedDiscountPercent, \r\n" +
             "            Case when c.freetype in (1,2,3)  then \r\n" +
             "            cASE   WHEN b.discountpertype = 0 THEN c.discountamount * Floor(:inputquantity/ b.rangefrom)       ELSE c.discountamount   END    \r\n" +
             "            else 0 end  AS CalculatedDiscountAmount, \r\n" +
             "            Case when c.freetype in (4)  then \r\n" +
             "            cASE   WHEN b.discountpertype = 0 THEN c.inLieuamount * Floor(:inputquantity / b.rangefrom)       ELSE c.inLieuamount   END   \r\n" +
             "            else 0 end  AS CalculatedInLieuAmount   \r\n" +
             "          from \r\n" +
             "               mscheme a, \r\n" +
             "               mschemeou o, \r\n" +
             "               MSchemeItem b,  \r\n" +
             "               MschemeFree C,MITEM freeit,MSKU freesk \r\n" +
             "          where \r\n" +
             "               a.schemeid=o.schemeid \r\n" +
             "               and C.freeitemid=freeit.ItemID \r\n" +
             "               and C.freeskuid=freesk.SKUID \r\n" +
             "               and a.SCHEMEID=b.SCHEMEID \r\n" +
             "               and a.SCHEMEID=c.SCHEMEID \r\n" +
             "                 AND b.SCHEMEitemID = c.SCHEMEitemID  \r\n" +
             "\r\n" +
             "               and b.rangefrom <= :inputquantity \r\n" +
             "               and b.rangeto   >= :inputquantity\r\n" +
             "";
        /// <summary>
        /// Lists size values with their detail ids. The join to MSIZESET only drops details that
        /// have no set row, and after 1=1, appended 'and' conditions can refer to the set alias ss.
        /// </summary>
        public const string PICKLIST_SIZESETDETAIL = "select  \r\n" +
                                                    "                ssd.SIZESETDETAILID as SizeSetDetailId, \r\n" +
                                                    "                ssd.SIZEVALUE as SizeSetDetailSize \r\n" +
                                                    "                from  \r\n" +
                                                    "                MSIZESET ss, \r\n" +
                                                    "                MSIZESETDETAIL ssd \r\n" +
                                                    "                where 1=1 \r\n" +
                                                    "                and ss.SIZESETID=ssd.SIZESETID\r\n" +
                                                    "";


    }
}
