/*
 * Keeps query texts that resolve a transaction type, an item with its stock unit, a party's item
 * rate, and whether a file name already belongs to a document. Several queries filter on fixed
 * numeric ids written into the text. The caller replaces the remaining colon tokens as text, and
 * tokens inside quotes receive raw values.
 */
using System;
using System.Linq;

namespace TalraVia.Query.MM
{
    public class GetXmlQueryBuilder
    {
        
        #region Get Biz Type For Outward
        /// <summary>
        /// OUTER APPLY keeps each transaction type even when its party has no branch, leaving
        /// branch and currency null. TOP(1) without ORDER BY takes whichever branch row comes
        /// first. Only :periodid varies.
        /// </summary>
        public const string GET_BIZTYPE_FROM_CLASS = @"SELECT a.BiztransactionTypeId as BIZTransactionTypeId,
                a.PartyId as BIZTransactionTypePartyId,
                b.PartyBranchId as SamplePartyBranchId,
                b.CURRENCYID as CurrencyId,
                a.OtherChargeId as OtherChargeId,
                a.AdditionalChargeId as AdditionalChargeId
        FROM   MbiztransactionType a
                OUTER apply (SELECT TOP(1)PartybranchId,CURRENCYID
                            FROM   MpartyBranch
                            WHERE  partyId = a.PartyId) b
        WHERE  BIZTRANSACTIONCLASSID = -1799999905
                AND ouid = -1499999992
                AND periodid = :periodid
                AND Biztransactionid = -1499999875 
";
        #endregion
        #region XML File

        /// <summary>
        /// Matches the item by exact code. The comma join on StockUomId drops an item whose stock
        /// unit has no MUOM row, which leaves the result empty.
        /// </summary>
        public const string GET_ITEM_DETAILS = @"select a.Itemid as ItemId,a.ISSTOCKPOSTING as ItemIsStockPosting,a.StockUomId as StockUOMId,b.UOMCODE as StockUOMCode from Mitem a, MUOM B where a.itemcode=':itemcode' and a.StockUomId=b.UOMID";
        /// <summary>
        /// Same lookup, keyed on item name instead of code. If several items share a name, each one
        /// comes back as a row.
        /// </summary>
        public const string GET_ITEM_DETAILS_NAME = @"select a.Itemid as ItemId,a.ISSTOCKPOSTING as ItemIsStockPosting,a.StockUomId as StockUOMId,b.UOMCODE as StockUOMCode from Mitem a, MUOM B  where a.itemname=':itemname' and a.StockUomId=b.UOMID";
        /// <summary>
        /// Returns every rate whose effective window covers :fromdate, newest start first. Both
        /// :fromdate tokens must be replaced.
        /// </summary>
        public const string GET_ITEM_PARTY_RATE = @"SELECT b.Rate as ItemPartyDetailRateTemp 
            FROM   Mitemparty a,
                    MitempartyDetail b
            WHERE  a.partyid = :partyid
                    AND a.itemid = :itemid
                    AND a.ITEMPARTYID = b.ITEMPARTYID
                    AND b.effectivefrom <= ':fromdate'
                    AND b.effectiveto >= ':fromdate'
            ORDER  BY b.effectivefrom DESC 
";
        /// <summary>
        /// Returns a single count. Any value above zero means a document under the fixed unit,
        /// class and transaction ids already carries this file name.
        /// </summary>
        public const string GET_ALREADY_SO_PROCESSED = @"SELECT Count(a.documentid)
            FROM   TMMHead a,
                MbiztransactionType b
            WHERE  1 = 1
                AND a.BiztransactionTypeid = b.BiztransactionTypeid
                AND a.OUId = -1499999992
                AND b.BIZTRANSACTIONCLASSID = -1799999905
                AND b. Biztransactionid = -1499999875
                AND openname = ':filename'  
";
        /// <summary>
        /// Differs from the count query in two ways: it uses another transaction id and also
        /// requires the document number. It returns the matching document ids.
        /// </summary>
        public const string GET_SO_PROCESSED = @"SELECT a.documentid
            FROM   TMMHead a,
                    MbiztransactionType b
            WHERE  1 = 1
                    AND a.BiztransactionTypeid = b.BiztransactionTypeid
                    AND a.OUId = -1499999992
                    AND b.BIZTRANSACTIONCLASSID = -1799999905
                    AND b. Biztransactionid = -1899999981
                    AND A.openname = ':filename' 
                    AND A.DOCUMENTNUMBER = ':documentnumber' 
";
        #endregion
    }
}
