/*
 * Holds SQL and object-query text for price lists: a version picklist, an end-date update, a
 * staged bulk import through per-run copies of DUMPPRICELIST, a sales price list report with its
 * count, and an MRP lookup. For the import, empty copies are created, then rows pass through a
 * session temp table into the :secondid copy in a sorted order. The Update queries then work on
 * that copy, resolving codes to ids and numbering rows. Several of them read columns that others
 * fill, so their order matters. Tokens such as :secondid sit inside table names, so they have to
 * be replaced as text before execution.
 */
using System;
using System.Linq;


namespace TalraVia.Query.MM
{
    public class PriceListQueryBuilder
    {
        #region Query

        /// <summary>
        /// Object query over mapped entities that inner-joins each price list to its OU, item and
        /// SKU, so rows lacking any of the three are dropped. It ends on a join condition with no
        /// ordering, so more 'and' filters can follow, and the 1=1 lets every condition start with
        /// 'and'.
        /// </summary>
        public const string GET_PRICELIST_VERSION_PICKLIST
        = @"Select
            pricelist.Id as PriceListId,
            pricelist.OU.Id as OUId,
            OU.Code as OUCode,
            OU.Name as OUName,
            pricelist.Item.Id as ItemId,
            item.Code as ItemCode,
            item.Name as ItemName,
            pricelist.SKU.Id as SKUId,
            sku.Code as SKUCode,
            sku.Name as SKUName,
            pricelist.VersionSlNo as Version,
            pricelist.EffectiveFrom as EffectiveFrom,
            pricelist.EffectiveTo as EffectiveTo,
            pricelist.MRPRate as MRPRate

        from PriceList pricelist, OrganizationUnit OU, Item item, SKU sku
            where 1=1
            and pricelist.OU.Id =OU.Id 
            and pricelist.Item.Id =item.Id 
            and pricelist.SKU.Id =sku.Id  
";

        /// <summary>
        /// Keeps the range from ending before it starts: if :todate is earlier than EffectiveFrom,
        /// EffectiveTo is set to EffectiveFrom instead. ':todate' is quoted, so it is replaced as
        /// text, while :pricelistid is unquoted.
        /// </summary>
        public const string UPDATE_PRICELISTVERSION_TODATE
           = @"UPDATE MPriceList SET EffectiveTo= CASE WHEN ':todate' <  EffectiveFrom then EffectiveFrom  else ':todate' end    
             where pricelistId=:pricelistid 
";
        #endregion

        #region Update

        /// <summary>
        /// UPDATE ... FROM touches only rows whose OUCODE matches a unit code, and unmatched rows
        /// keep their old OUID. OUID is later used by the OU-wise ranking and numbering.
        /// </summary>
        public const string OU_UPDATE
            = @"UPDATE DUMPPRICELIST:secondid
              SET    OUID = MORGANIZATIONUNIT.ouid 
              FROM   MORGANIZATIONUNIT 
              WHERE  DUMPPRICELIST:secondid.OUCODE = MORGANIZATIONUNIT.ORGANIZATIONUNITCODE  
";

        /// <summary>
        /// Same pattern for OU group codes; unmatched rows keep their OUGROUPID.
        /// </summary>
        public const string OUGROUP_UPDATE
            = @"UPDATE DUMPPRICELIST:secondid 
              SET    OUGROUPID = MORGANIZATIONGROUP.ORGANIZATIONGROUPID 
              FROM   MORGANIZATIONGROUP  
              WHERE  DUMPPRICELIST:secondid.OUGROUPCODE = MORGANIZATIONGROUP.ORGANIZATIONGROUPCODE 
";


        /// <summary>
        /// SKU_UPDATE joins on ITEMID, so this has to run before it.
        /// </summary>
        public const string ITEM_UPDATE
            = @"UPDATE DUMPPRICELIST:secondid 
         SET    ITEMID = MITEM.ITEMID       
         FROM   MITEM  
         WHERE  DUMPPRICELIST:secondid.ITEMCODE = MITEM.ITEMCODE 
";

        /// <summary>
        /// Builds the MSKU code as ITEMCODE-SKUCODE, or as ITEMCODE-MRP (with MRP cast to text)
        /// when SKUCODE is null. For example, item A1 with SKU code RED matches 'A1-RED'. Items
        /// with SKU tracking or price points applicable get SKUID -1, but only where a matching
        /// MSKU row exists, because the join still requires one.
        /// </summary>
        public const string SKU_UPDATE
            = @"UPDATE DUMPPRICELIST:secondid 
        SET    SKUID = CASE WHEN  (MITEM.ISSKUTRACKINGAPPLICABLE=1 OR MITEM.ISPRICEPOINTAPPLICABLE=1)THEN -1 ELSE  MSKU.SKUID END       
        FROM   MSKU  ,MITEM 
        WHERE  1=1
               AND DUMPPRICELIST:secondid.ITEMID=MITEM.ITEMID
               AND MSKU.ITEMID=MITEM.ITEMID
               AND  CASE WHEN   DUMPPRICELIST:secondid.SKUCODE IS NOT NULL 
                   THEN (DUMPPRICELIST:secondid.ITEMCODE+'-'+ DUMPPRICELIST:secondid.SKUCODE)  
                   ELSE (DUMPPRICELIST:secondid.ITEMCODE+'-'+ CAST(DUMPPRICELIST:secondid.MRP AS VARCHAR(10))) END =MSKU.SKUCODE 
";

        /// <summary>
        /// Has no WHERE, so every row gets the composed code, even rows that matched no MSKU. The
        /// CALCULATEDPRICELISTID ranking reads this column.
        /// </summary>
        public const string ACTUALSKUCODE_UPDATE
            = @" UPDATE DUMPPRICELIST:secondid 
                    SET
               ACTUALSKUCODE =  CASE WHEN   DUMPPRICELIST:secondid.SKUCODE IS NOT NULL 
                                THEN (DUMPPRICELIST:secondid.ITEMCODE+'-'+ DUMPPRICELIST:secondid.SKUCODE)  
                                ELSE (DUMPPRICELIST:secondid.ITEMCODE+'-'+ CAST(DUMPPRICELIST:secondid.MRP AS VARCHAR(10))) END  
";


        /// <summary>
        /// Fills PRICELISTTYPEID from type codes. ROWSLNO_UPDATE, which starts on the line where
        /// this string ends, numbers all rows 1 to n in ID order.
        /// </summary>
        public const string PRICELISTTYPE_UPDATE
            = @"UPDATE DUMPPRICELIST:secondid 
       SET    PRICELISTTYPEID = MPRICELISTTYPE.PRICELISTTYPEID 
       FROM   MPRICELISTTYPE  
       WHERE  DUMPPRICELIST:secondid.PRICELISTTYPECODE = MPRICELISTTYPE.PRICELISTTYPECODE  
"; public const string ROWSLNO_UPDATE
            = @"UPDATE DUMPPRICELIST:secondid
      SET    ROWSLNO = SUB.ROWSLNO
      FROM   (SELECT ID,Row_number() OVER(ORDER BY id)ROWSLNO
              FROM   DUMPPRICELIST:secondid)SUB WHERE SUB.ID=DUMPPRICELIST:secondid.ID 
";
        /// <summary>
        /// Rows whose charge code matches nothing, including null codes, keep their CHARGEID.
        /// </summary>
        public const string CHARGE_UPDATE
            = @"UPDATE DUMPPRICELIST:secondid
       SET    CHARGEID = MCHARGE.CHARGEID
       FROM   MCHARGE  
       WHERE  DUMPPRICELIST:secondid.CHARGECODE = MCHARGE.CHARGECODE 
";
        /// <summary>
        /// Rows sharing item code, ACTUALSKUCODE, from and to dates (date part only) and price list
        /// type get the same number. DENSE_RANK leaves no gaps, so keys K1, K1, K2 get 1, 1, 2.
        /// ACTUALSKUCODE_UPDATE and PRICELISTTYPE_UPDATE must run first.
        /// </summary>
        public const string CALCULATEDPRICELISTID_UPDATE
            = @"UPDATE DUMPPRICELIST:secondid
     SET    CALCULATEDPRICELISTID = SUB.CALCULATEDPRICELISTID
     FROM   (SELECT ID,DENSE_RANK() OVER(ORDER BY ITEMCODE,ACTUALSKUCODE,cast(WITHEFFECTFROM as date),cast(WITHEFFECTTO as date),PRICELISTTYPEID)CALCULATEDPRICELISTID
             FROM   DUMPPRICELIST:secondid)SUB WHERE SUB.ID=DUMPPRICELIST:secondid.ID 
";

        /// <summary>
        /// Ranks by OUID instead of type, so the same item, SKU code and dates in two OUs get two
        /// numbers. OU_UPDATE must run first.
        /// </summary>
        public const string CALCULATEDPRICELISTID_UPDATE_OU_GROUP_WISE
            = @"UPDATE DUMPPRICELIST:secondid
    SET    CALCULATEDPRICELISTID = SUB.CALCULATEDPRICELISTID
    FROM   (SELECT ID,DENSE_RANK() OVER(ORDER BY OUID,ITEMCODE,ACTUALSKUCODE,cast(WITHEFFECTFROM as date),cast(WITHEFFECTTO as date))CALCULATEDPRICELISTID
            FROM   DUMPPRICELIST:secondid)SUB WHERE SUB.ID=DUMPPRICELIST:secondid.ID  
";



        /// <summary>
        /// Numbers rows 1, 2, 3 within each OU, item, SKU and type, restarting at 1 per group and
        /// following ID order. DUMP_6 gives IDs in the DUMP_4 sort order.
        /// </summary>
        public const string SL_NO_UPDATE_TO_GIVE_CORRECT_ORDER
            = @"UPDATE DUMPPRICELIST:secondid
        SET    SLNO = SUB.SLNO
        FROM  (SELECT ID,
                      Row_number() OVER(PARTITION BY OUid, Itemid, skuid, PRICELISTTYPEID ORDER BY ID) SLNO
               FROM   DUMPPRICELIST:secondid)SUB
        WHERE  1 = 1
               AND DUMPPRICELIST:secondid.ID = SUB.ID 
";
        /// <summary>
        /// Groups by CALCULATEDPRICELISTID instead of type, so the OU-group-wise rank must run
        /// before this.
        /// </summary>
        public const string SL_NO_UPDATE_TO_GIVE_CORRECT_ORDER_OU_GROUP_WISE
            = @"UPDATE DUMPPRICELIST:secondid
        SET    SLNO = SUB.SLNO
        FROM  (SELECT ID,
                      Row_number() OVER(PARTITION BY OUid, Itemid, skuid, CALCULATEDPRICELISTID ORDER BY ID) SLNO
               FROM   DUMPPRICELIST:secondid)SUB
        WHERE  1 = 1
               AND DUMPPRICELIST:secondid.ID = SUB.ID  
";

        #endregion

        #region DATE
        /// <summary>
        /// Only rows whose WITHEFFECTTO equals this exact text change. DATE_UPDATE1 handles the
        /// other spelling.
        /// </summary>
        public const string DATE_UPDATE
            = @"update DUMPPRICELIST:secondid set WITHEFFECTTO='31-Dec-9999' where WITHEFFECTTO='31-12-99'";

        public const string DATE_UPDATE1
            = @"update DUMPPRICELIST:secondid set WITHEFFECTTO='31-Dec-9999' where WITHEFFECTTO='31-dEC-99'";
        #endregion

        #region External

        /// <summary>
        /// SELECT INTO with a never-true condition creates an empty table with DUMPPRICELIST's
        /// columns and copies no rows.
        /// </summary>
        public const string DUMP_1
            = @"Select * into DUMPPRICELIST:newid from DUMPPRICELIST where 1<>1";

        public const string DUMP_1_1
            = @"Select * into DUMPPRICELIST:secondid from DUMPPRICELIST where 1<>1";

        /// <summary>
        /// A #-prefixed temp table exists only for its session, so DUMP_2, DUMP_4 and DUMP_6 have
        /// to run on one connection.
        /// </summary>
        public const string DUMP_2
            = @"Select * into #DUMPPRICELIST from DUMPPRICELIST:newid where 1<>1";

        /// <summary>
        /// Same end-date rewrite as DATE_UPDATE, done on the :newid copy before the rows are
        /// reordered.
        /// </summary>
        public const string DUMP_3
            = @"update DUMPPRICELIST:newid set WITHEFFECTTO='31-Dec-9999' where WITHEFFECTTO='31-12-99'";

        /// <summary>
        /// Copies every column except ID, sorted by OUID, item code, composed SKU code and the two
        /// dates. If ID is an identity column, SQL Server assigns IDs in this ORDER BY sequence,
        /// and that is what makes the later ORDER BY ID meaningful.
        /// </summary>
        public const string DUMP_4
            = @"INSERT Into #DUMPPRICELIST
            (ROWSLNO,ITEMCODE,SKUCODE,WITHEFFECTFROM,WITHEFFECTTO,MRP,SLNO,PRICELISTTYPECODE,RATE,DISCOUNT,CHARGECODE,CALCULATEDPRICELISTID,ITEMID,SKUID,PRICELISTTYPEID,CHARGEID,ACTUALSKUCODE,PRICELISTID,PRICELISTIDDETAILID,REMARKS,DISCOUNTPERCENT,OUCODE,OUID,ITEMCOST,BASICPURCHASERATE,BASICSALESRATE,BASICTRANSFERRATE,DETAILNETRATE) 
            select ROWSLNO,ITEMCODE,SKUCODE,WITHEFFECTFROM,WITHEFFECTTO,MRP,SLNO,PRICELISTTYPECODE,RATE,DISCOUNT,CHARGECODE,CALCULATEDPRICELISTID,ITEMID,SKUID,PRICELISTTYPEID,CHARGEID,ACTUALSKUCODE,PRICELISTID,PRICELISTIDDETAILID,REMARKS,DISCOUNTPERCENT,OUCODE,OUID,ITEMCOST,BASICPURCHASERATE,BASICSALESRATE,BASICTRANSFERRATE,DETAILNETRATE 
            from DUMPPRICELIST:newid
            order by OUID,itemcode, CASE WHEN   DUMPPRICELIST:newid.SKUCODE IS NOT NULL 
                       THEN (DUMPPRICELIST:newid.ITEMCODE+'-'+ DUMPPRICELIST:newid.SKUCODE)  
                       ELSE (DUMPPRICELIST:newid.ITEMCODE+'-'+ CAST(DUMPPRICELIST:newid.MRP AS VARCHAR(10))) END,cast(DUMPPRICELIST:newid.WITHEFFECTFROM as date),cast(DUMPPRICELIST:newid.WITHEFFECTTO as date)  
";

        /// <summary>
        /// IDENTITY_INSERT lets the sorted IDs from the temp table be written into the :secondid
        /// copy. It is turned off in the same batch because a session can have it on for only one
        /// table.
        /// </summary>
        public const string DUMP_6
            = @"SET IDENTITY_INSERT DUMPPRICELIST:secondid ON
                                    INSERT Into DUMPPRICELIST:secondid
                                    (ID,ROWSLNO,ITEMCODE,SKUCODE,WITHEFFECTFROM,WITHEFFECTTO,MRP,SLNO,PRICELISTTYPECODE,RATE,DISCOUNT,CHARGECODE,CALCULATEDPRICELISTID,ITEMID,SKUID,PRICELISTTYPEID,CHARGEID,ACTUALSKUCODE,PRICELISTID,PRICELISTIDDETAILID,REMARKS,DISCOUNTPERCENT,OUCODE,OUID,ITEMCOST,BASICPURCHASERATE,BASICSALESRATE,BASICTRANSFERRATE,DETAILNETRATE) 
                                    select ID,ROWSLNO,ITEMCODE,SKUCODE,WITHEFFECTFROM,WITHEFFECTTO,MRP,SLNO,PRICELISTTYPECODE,RATE,DISCOUNT,CHARGECODE,CALCULATEDPRICELISTID,ITEMID,SKUID,PRICELISTTYPEID,CHARGEID,ACTUALSKUCODE,PRICELISTID,PRICELISTIDDETAILID,REMARKS,DISCOUNTPERCENT,OUCODE,OUID,ITEMCOST,BASICPURCHASERATE,BASICSALESRATE,BASICTRANSFERRATE,DETAILNETRATE 
                                    from #DUMPPRICELIST
                                    SET IDENTITY_INSERT DUMPPRICELIST:secondid OFF 
";
        /// <summary>
        /// The joins through the group detail table turn one row into one row per OU in its group,
        /// taking OUCODE and OUID from each member. A group of three OUs gives three rows. With
        /// left joins, a row whose group code matches nothing is kept once, with null OUID and
        /// OUCODE.
        /// </summary>
        public const string DUMP_4_ITEM_GROUP
            = @"INSERT Into #DUMPPRICELIST
          (ROWSLNO,ITEMCODE,SKUCODE,WITHEFFECTFROM,WITHEFFECTTO,MRP,SLNO,PRICELISTTYPECODE,RATE,DISCOUNT,CHARGECODE,CALCULATEDPRICELISTID,ITEMID,SKUID,PRICELISTTYPEID,CHARGEID,ACTUALSKUCODE,PRICELISTID,PRICELISTIDDETAILID,REMARKS,DISCOUNTPERCENT,OUCODE,OUID,ITEMCOST,BASICPURCHASERATE,BASICSALESRATE,BASICTRANSFERRATE,DETAILNETRATE,OUGROUPCODE) 
          select A.ROWSLNO,A.ITEMCODE,A.SKUCODE,A.WITHEFFECTFROM,A.WITHEFFECTTO,A.MRP,A.SLNO,A.PRICELISTTYPECODE,A.RATE,A.DISCOUNT,A.CHARGECODE,A.CALCULATEDPRICELISTID,A.ITEMID,A.SKUID,A.PRICELISTTYPEID,A.CHARGEID,A.ACTUALSKUCODE,A.PRICELISTID,A.PRICELISTIDDETAILID,A.REMARKS,A.DISCOUNTPERCENT,D.ORGANIZATIONUNITCODE AS OUCODE,C.OUID,A.ITEMCOST,A.BASICPURCHASERATE,A.BASICSALESRATE,A.BASICTRANSFERRATE,A.DETAILNETRATE,A.OUGROUPCODE 
          from DUMPPRICELIST:newid a 
           LEFT OUTER JOIN MORGANIZATIONGROUP b ON(a.OUGROUPCODE=b.ORGANIZATIONGROUPCODE)
           LEFT OUTER JOIN MORGANIZATIONGROUPDETAIL c ON(b.ORGANIZATIONGROUPID=c.ORGANIZATIONGROUPID )
           LEFT OUTER JOIN MORGANIZATIONUNIT D ON(C.OUID=D.OUID)
          where 1=1         
          order by  c.OUid, ITEMCODE,SKUCODE, PRICELISTTYPECODE,a.WITHEFFECTFROM,a.WITHEFFECTTO 
";
        /// <summary>
        /// Inserts without ID, so the :secondid copy assigns its own IDs. It also carries
        /// OUGROUPCODE, which DUMP_6 does not.
        /// </summary>
        public const string DUMP_6_ITEM_GROUP
            = @"INSERT Into DUMPPRICELIST:secondid
                                   (ROWSLNO,ITEMCODE,SKUCODE,WITHEFFECTFROM,WITHEFFECTTO,MRP,SLNO,PRICELISTTYPECODE,RATE,DISCOUNT,CHARGECODE,CALCULATEDPRICELISTID,ITEMID,SKUID,PRICELISTTYPEID,CHARGEID,ACTUALSKUCODE,PRICELISTID,PRICELISTIDDETAILID,REMARKS,DISCOUNTPERCENT,OUCODE,OUID,ITEMCOST,BASICPURCHASERATE,BASICSALESRATE,BASICTRANSFERRATE,DETAILNETRATE,OUGROUPCODE) 
                                   select ROWSLNO,ITEMCODE,SKUCODE,WITHEFFECTFROM,WITHEFFECTTO,MRP,SLNO,PRICELISTTYPECODE,RATE,DISCOUNT,CHARGECODE,CALCULATEDPRICELISTID,ITEMID,SKUID,PRICELISTTYPEID,CHARGEID,ACTUALSKUCODE,PRICELISTID,PRICELISTIDDETAILID,REMARKS,DISCOUNTPERCENT,OUCODE,OUID,ITEMCOST,BASICPURCHASERATE,BASICSALESRATE,BASICTRANSFERRATE,DETAILNETRATE,OUGROUPCODE 
                                   from #DUMPPRICELIST
";
        #endregion

        #region Select
        /// <summary>
        /// One OUID can appear more than once here if its rows carry different OUCODE values.
        /// </summary>
        public const string GET_DUMPPRCELIST
            = @"SELECT DISTINCT OUID as OrganizationUnitId,OUCODE as OrganizationUnitCode FROM  DUMPPRICELIST:tableid order by OUID
";
        #endregion

        #region Drop

        public const string DROP_DUMPRICELIST_INSTANCE
           = @"DROP TABLE DUMPPRICELIST:tableid
";

        #endregion

        #region Report
        /// <summary>
        /// Sales price list for OU :ouid as of ':periodtodate'. Price list MRP and sales rate
        /// override the item's own values through isnull, and a missing discount counts as 0. f
        /// takes the highest IGST per duty table. Items with no matching UOM, duty table or price
        /// category drop out. Example with MRP 118, discount 10 and IGST 18: SalesRatewithTax is
        /// 106.20, BasicSalesRate is 90.00 and GST is 16.20.
        /// </summary>
        public const string GET_SALES_PRICELIST_REPORT
            = @"DECLARE @ASON DATE
            DECLARE @OUID INT
            SET @ASON = ':periodtodate'
            SET @OUID =( :ouid)
            select
            g.pricecategorycode as PriceCategoryCode,
            g.pricecategoryname as PriceCategoryName,
            a.itemid as ItemId,
            A.itemcode ItemCode,A.itemname ItemName,
            e.uomcode UOM,
            isnull(p.mrprate, A.mrprate) MRP,
            isnull(p.basicsalesrate, A.salesrate) SalesRate,
            (f.igst) GSTPercent,
            isnull(h.partypricecategorycode,'None') PartyPriceCategoryCode,
             isnull(h.partypricecategoryname,'None') PartyPriceCategoryName,
            isnull(dp.discountpercentage,0) DiscountPercentage,
            round(isnull(p.mrprate, A.mrprate)/100 * (100 -  isnull(dp.discountpercentage,0)) /(100+f.igst) * 100,2) BasicSalesRate,
            round(isnull(p.mrprate, A.mrprate)/100 * (100 -  isnull(dp.discountpercentage,0)),2)  - (
            round(round(isnull(p.mrprate, A.mrprate)/100 * (100 -  isnull(dp.discountpercentage,0)),2)    /(1+ ((f.igst)/100)) ,2))  GST,
            round(isnull(p.mrprate, A.mrprate)/100 * (100 -  isnull(dp.discountpercentage,0)),2) SalesRatewithTax
            from
            mitem a 
            LEFT OUTER JOIN MITEMOU AOU ON (A.ITEMID = AOU.ITEMID AND AOU.OUID = @OUID)
            left outer join mpricelist p on (aOU.ouid=p.ouid and A.itemid=p.itemid and p.effectivefrom <= @ASON and p.effectiveto >= @ASON)
            left outer join mdiscountprice dp on (aou.ouid = dp.ouid and dp.productpricecategoryid = a.pricecategoryid)
            left outer join mpartypricecategory h on (dp.partypricecategoryid = h.partypricecategoryid),
            muom e,
              (select
                    a.dutytableid,a.dutytablecode,max(c.igst) igst,max(c.sgst) sgst,max(c.cgst) cgst 
                from
                    mdutytable a, mdutytabledetail b,   mdutytabledetailaddon c
                where
                         a.dutytableid=b.dutytableid
                     and b.dutytabledetailid = c.dutytabledetailid
                group by
                        a.dutytableid,a.dutytablecode
                  ) f ,
                mpricecategory g
                where
                A.STOCKUOMID = e.uomid
                and A.gsttableid = f.dutytableid
                and a.pricecategoryid = g.pricecategoryid 
";
        /// <summary>
        /// Uses the same FROM and WHERE as the report, so edit the two together or the count will
        /// stop matching the report's rows.
        /// </summary>
        public const string GET_SALES_PRICELIST_REPORT_COUNT
            = @"DECLARE @ASON DATE
            DECLARE @OUID INT
            SET @ASON = ':periodtodate'
            SET @OUID =( :ouid)
            select
           count(*)
              from
            mitem a 
            LEFT OUTER JOIN MITEMOU AOU ON (A.ITEMID = AOU.ITEMID AND AOU.OUID = @OUID)
            left outer join mpricelist p on (aOU.ouid=p.ouid and A.itemid=p.itemid and p.effectivefrom <= @ASON and p.effectiveto >= @ASON)
            left outer join mdiscountprice dp on (aou.ouid = dp.ouid and dp.productpricecategoryid = a.pricecategoryid)
            left outer join mpartypricecategory h on (dp.partypricecategoryid = h.partypricecategoryid),
            muom e,
              (select
                    a.dutytableid,a.dutytablecode,max(c.igst) igst,max(c.sgst) sgst,max(c.cgst) cgst 
                from
                    mdutytable a, mdutytabledetail b,   mdutytabledetailaddon c
                where
                         a.dutytableid=b.dutytableid
                     and b.dutytabledetailid = c.dutytabledetailid
                group by
                        a.dutytableid,a.dutytablecode
                  ) f ,
                mpricecategory g
                where
                A.STOCKUOMID = e.uomid
                and A.gsttableid = f.dutytableid
                and a.pricecategoryid = g.pricecategoryid 
";
        #endregion
        #region DynamicPricelist Link

        /// <summary>
        /// Without further 'and' conditions appended, every price list row is returned.
        /// </summary>
        public const string GET_DYNAMIC_PRICELIST_MRPRATE
          = @" select CAST(MPR.MRPRATE AS DOUBLE PRECISION) as PriceListMRPRate from MPRICELIST MPR where 1=1 
";

        #endregion
    }
}
