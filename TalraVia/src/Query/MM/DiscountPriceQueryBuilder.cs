/*
 * Builds a grid of every product price category paired with every party price category, with the
 * OU's existing discount joined onto each pair. One text uses isnull and the other uses
 * PostgreSQL's coalesce. The coalesce text also narrows the grid to a single pair.
 */
using System.Linq;

namespace TalraVia.Query.MM
{
    public class DiscountPriceQueryBuilder 
    {

        /// <summary>
        /// The join on 1=1 pairs every row of a with every row of b; for example, 3 product
        /// categories and 4 party categories give 12 rows. The OuId test sits in the join, not the
        /// where clause, so pairs without a discount still appear with id -1, percentage 0 and
        /// version 1. If mpartypricecategory is empty, the &lt;&gt;-1 test on the null b columns
        /// removes every row.
        /// </summary>
        public const string DISCOUNT_PRICE = @" select
                 a.pricecategoryid as PriceCategoryId,a.pricecategoryname as PriceCategoryName,
                 b.partypricecategoryid as PartyPriceCategoryId,b.partypricecategoryname as PartyPriceCategoryName,
                isnull(c.discountpriceid,-1) DiscountPriceId ,
                 isnull(c.discountpercentage,0)  DiscountPriceDiscountPercentage,
                 isnull(c.version,1)  DiscountPriceVersion
           from 
                mpricecategory  a
                left outer join mpartypricecategory b on (1=1)
                left outer join mdiscountprice c on (a.pricecategoryid=c.productpricecategoryid and b.partypricecategoryid=c.partypricecategoryid and c.OuId = :OuId) 
 
           where
              a.pricecategoryid <>-1 
   
            and b.partypricecategoryid<>-1
";
        
        /// <summary>
        /// Returns the same columns as DISCOUNT_PRICE, but for one product and party category pair,
        /// so it yields at most one row per pair.
        /// </summary>
        public const string DISCOUNT_PRICE_POSTGRESQL  = @"select
                a.pricecategoryid as PriceCategoryId,a.pricecategoryname as PriceCategoryName,
                b.partypricecategoryid as PartyPriceCategoryId,b.partypricecategoryname as PartyPriceCategoryName,
                coalesce(c.discountpriceid,-1) DiscountPriceId ,
                coalesce(c.discountpercentage,0)  DiscountPriceDiscountPercentage,
                coalesce(c.version,1)  DiscountPriceVersion
           from 
                mpricecategory  a
                left outer join mpartypricecategory b on (1=1)
                left outer join mdiscountprice c on (a.pricecategoryid=c.productpricecategoryid and b.partypricecategoryid=c.partypricecategoryid and c.OuId = :OuId) 

           where
                a.pricecategoryid <>-1 

                and b.partypricecategoryid<>-1  
                and a.PRICECATEGORYID =:pricecategoryid 
                and b.PARTYPRICECATEGORYID =:partypricecategoryid
";




    }
}
