/*
 * Holds pairs of SQL statements that stage branch-transfer lines in a per-run copy of
 * DUMPBRANCHTRANSFER and fill in their master-data columns: one statement of each pair uses SQL
 * Server's UPDATE ... FROM and the other, suffixed ORACLE, uses MERGE. Every statement writes the
 * placeholder :tableid directly after a table name, so the same suffix must be substituted into
 * all of them for a run to work on one copy. The copy is created empty, rows in it are enriched
 * with branch, party, transaction-type, item, SKU, numbering, account and rate columns, read back,
 * and the copy is dropped. Several updates join on columns that an earlier update fills, so the
 * statements must run in dependency order.
 */
namespace TalraVia.Query.MM
{
    /// <summary>
    /// Carries no state: every member is a compile-time string constant, and none of them is
    /// parameterised except by text placeholders that must be replaced before execution.
    /// </summary>
    public class MMHeadImportBranchTransferQueryBuilder
    {

        /// <summary>
        /// SELECT INTO creates the new table with the source's columns, and the always-false
        /// predicate 1&lt;&gt;1 copies no rows, so the copy starts empty.
        /// </summary>
        public const string CREATE_INSTANCE= @"SELECT * INTO DUMPBRANCHTRANSFER:tableid from DUMPBRANCHTRANSFER where 1<>1";
        /// <summary>
        /// Oracle has no SELECT INTO for table creation, so CREATE TABLE AS SELECT is used with the
        /// same always-false filter to copy only the structure.
        /// </summary>
        public const string CREATE_INSTANCE_ORACLE = @"CREATE TABLE  DUMPBRANCHTRANSFER:tableid AS SELECT * FROM DUMPBRANCHTRANSFER where 1<>1";


        /// <summary>
        /// Resolves the source branch code to its unit id and currency by matching
        /// ORGANIZATIONUNITCODE. Rows whose FROMBRANCH has no match keep their previous values, so
        /// FROMOUID stays unset, and BIZTRANSACTIONTYPE_UPDATE and RATE_UPDATE, which join on it,
        /// skip those rows.
        /// </summary>
        public const string FROMBRANCH_UPDATE=@"UPDATE DUMPBRANCHTRANSFER:tableid 
            SET    FROMOUID = MORGANIZATIONUNIT.ouid, 
                FROMOUCURRENCYID = MORGANIZATIONUNIT.currencyid 
            FROM   MORGANIZATIONUNIT  
            WHERE  DUMPBRANCHTRANSFER:tableid.FROMBRANCH = MORGANIZATIONUNIT.ORGANIZATIONUNITCODE  
";
        /// <summary>
        /// MERGE with only a WHEN MATCHED branch updates existing rows and never inserts. Oracle
        /// raises an error if one dump row matches several source rows, so each
        /// ORGANIZATIONUNITCODE must be unique.
        /// </summary>
        public const string FROMBRANCH_UPDATE_ORACLE=@"merge into DUMPBRANCHTRANSFER:tableid a using
            (SELECT * from MORGANIZATIONUNIT) b
            ON(     a.FROMBRANCH = b.ORGANIZATIONUNITCODE) 
            when matched then  
            update   set   A.FROMOUID=B.oUID ,A.FROMOUCURRENCYID=b.CURRENCYid  
";

        /// <summary>
        /// Same lookup as FROMBRANCH_UPDATE but for the destination; TOOUID set here is the key for
        /// PARTY_UPDATE and PARTYBRANCH_UPDATE, so this must run before both.
        /// </summary>
        public const string TOBRANCH_UPDATE=@"UPDATE DUMPBRANCHTRANSFER:tableid 
            SET    TOOUID = MORGANIZATIONUNIT.ouid, 
                    TOOUCURRENCYID = MORGANIZATIONUNIT.currencyid 
            FROM   MORGANIZATIONUNIT  
            WHERE  DUMPBRANCHTRANSFER:tableid.TOBRANCH = MORGANIZATIONUNIT.ORGANIZATIONUNITCODE  
";

        public const string TOBRANCH_UPDATE_ORACLE=@"merge into DUMPBRANCHTRANSFER:tableid a using
            (SELECT * from MORGANIZATIONUNIT) b
            ON(     a.TOBRANCH = b.ORGANIZATIONUNITCODE) 
            when matched then  
            update   set   A.TOOUID=B.oUID ,A.TOOUCURRENCYID=b.CURRENCYid  
";


        /// <summary>
        /// Takes the party from the destination unit's level setting, so it gives nothing until
        /// TOBRANCH_UPDATE has set TOOUID.
        /// </summary>
        public const string PARTY_UPDATE=@"UPDATE DUMPBRANCHTRANSFER:tableid 
           SET    PARTYID = MOULEVELSETTING.PARTYID 
           FROM   MOULEVELSETTING 
           WHERE  DUMPBRANCHTRANSFER:tableid.TOOUID = MOULEVELSETTING.OUID  
";

        public const string PARTY_UPDATE_ORACLE = @"merge into DUMPBRANCHTRANSFER:tableid a using
            (SELECT * from MOULEVELSETTING) b
            ON(     a.TOOUID = b.OUID) 
            when matched then  
            update   set   A.PARTYID=B.PARTYID  
";

        /// <summary>
        /// Takes the party branch from the destination unit's level setting and its currency from
        /// MPARTYBRANCH; a level setting whose PARTYBRANCHID has no MPARTYBRANCH row leaves both
        /// columns unchanged, because the inner join drops it.
        /// </summary>
        public const string PARTYBRANCH_UPDATE= @"UPDATE DUMPBRANCHTRANSFER:tableid 
            SET    PARTYBRANCHID = MOULEVELSETTING.PARTYBRANCHID, 
                    PARTYBRANCHCURRENCYID = MPARTYBRANCH.CURRENCYID 
            FROM   MOULEVELSETTING,MPARTYBRANCH 
            WHERE  DUMPBRANCHTRANSFER:tableid.TOOUID = MOULEVELSETTING.OUID and MOULEVELSETTING.PARTYBRANCHID=MPARTYBRANCH.PARTYBRANCHID 
";

         /// <summary>
         /// The source query joins the two tables first and exposes OUID, so the MERGE can key on
         /// TOOUID alone; it still needs one source row per OUID.
         /// </summary>
         public const string PARTYBRANCH_UPDATE_ORACLE= @"merge into DUMPBRANCHTRANSFER:tableid a using
            (SELECT MOULEVELSETTING.OUID,MPARTYBRANCH.PARTYBRANCHID,MPARTYBRANCH.CURRENCYID from MOULEVELSETTING,MPARTYBRANCH WHERE MOULEVELSETTING.PARTYBRANCHID=MPARTYBRANCH.PARTYBRANCHID ) b
            ON(     a.TOOUID = b.OUID) 
            when matched then  
            update   set   A.PARTYBRANCHID=B.PARTYBRANCHID,PARTYBRANCHCURRENCYID=B.CURRENCYID  
";


        /// <summary>
        /// Chains the source unit to its level setting's BRANCHTRANSFERINDENTBIZTRANSACTIONID, then
        /// to the MBIZTRANSACTIONTYPE of that id for the same unit and for the period substituted
        /// into :preiodid, then to its class, and copies type and class attributes onto the row. It
        /// needs FROMOUID from FROMBRANCH_UPDATE, and its BIZTRANSACTIONTYPEID feeds
        /// TRANSACTIONTYPE_UPDATE.
        /// </summary>
        public const string BIZTRANSACTIONTYPE_UPDATE=@"UPDATE DUMPBRANCHTRANSFER:tableid 
           SET    BIZTRANSACTIONTYPEID = A.BIZTRANSACTIONTYPEID, 
                  OTHERCHARGEID = A.OTHERCHARGEID, 
                  ADDITIONALCHARGEID = A.ADDITIONALCHARGEID, 
                  ISBATCHCREATIONPOSSIBLE = A.ISBATCHCREATIONPOSSIBLE, 
                  ISMOVEMENTTYPE = A.ISMOVEMENTTYPE, 
                  ACCOUNTPOSTTYPE = A.ACCOUNTPOSTTYPE, 
                  CLASSINPUTPOSTTYPE = B.INPUTPOSTTYPE, 
                  CLASSOUTPUTPOSTTYPE  = B.OUTPUTPOSTTYPE, 
                  CLASSSTOCKPOSTTYPE = B.STOCKPOSTTYPE, 
                  CLASSSFROMADDRESS   = B.FROMADDRESS, 
                  BIZTRANSACTIONCLASSID = B.BIZTRANSACTIONCLASSID, 
                  STOREID= A.STOREID 
           FROM   MOULEVELSETTING OULEVEL, MBIZTRANSACTIONTYPE A, 
                  MBIZTRANSACTIONCLASS B 
           WHERE   1=1
                  AND DUMPBRANCHTRANSFER:tableid.FROMOUID =OULEVEL.OUID 
                  AND OULEVEL.BRANCHTRANSFERINDENTBIZTRANSACTIONID = A.BIZTRANSACTIONID 
                  AND A.ouid =OULEVEL.OUID 
                  AND A.PERIODID =:preiodid 
                  AND A.BIZTRANSACTIONCLASSID = B.BIZTRANSACTIONCLASSID   
";


        /// <summary>
        /// The subquery carries OUID so the MERGE can match on FROMOUID; with more than one
        /// qualifying type per unit and period, Oracle rejects the MERGE.
        /// </summary>
        public const string BIZTRANSACTIONTYPE_UPDATE_ORACLE = @"merge into DUMPBRANCHTRANSFER:tableid a using
                (

                SELECT MOULEVELSETTING.OUID,MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID,MBIZTRANSACTIONTYPE.OTHERCHARGEID,MBIZTRANSACTIONTYPE.ADDITIONALCHARGEID,MBIZTRANSACTIONTYPE.ISBATCHCREATIONPOSSIBLE,
                MBIZTRANSACTIONTYPE.ISMOVEMENTTYPE,MBIZTRANSACTIONTYPE.ACCOUNTPOSTTYPE,MBIZTRANSACTIONCLASS.INPUTPOSTTYPE,MBIZTRANSACTIONCLASS.OUTPUTPOSTTYPE,MBIZTRANSACTIONCLASS.STOCKPOSTTYPE,MBIZTRANSACTIONCLASS.FROMADDRESS,MBIZTRANSACTIONCLASS.BIZTRANSACTIONCLASSID,MBIZTRANSACTIONTYPE.STOREID
                    FROM   MOULEVELSETTING , MBIZTRANSACTIONTYPE ,
                        MBIZTRANSACTIONCLASS 
                WHERE  MOULEVELSETTING.BRANCHTRANSFERINDENTBIZTRANSACTIONID = MBIZTRANSACTIONTYPE.BIZTRANSACTIONID 
                and    MOULEVELSETTING.OUID = MBIZTRANSACTIONTYPE.OUID 
                and   MBIZTRANSACTIONTYPE.PERIODID =:preiodid
                and   MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID =MBIZTRANSACTIONCLASS.BIZTRANSACTIONCLASSID 

                ) b
                ON(     a.FROMOUID = b.OUID) 
                when matched then  
                update   set   A.BIZTRANSACTIONTYPEID = b.BIZTRANSACTIONTYPEID 
                ,A.OTHERCHARGEID=b.OTHERCHARGEID 
                ,A.ADDITIONALCHARGEID=b.ADDITIONALCHARGEID 
                ,A.ISBATCHCREATIONPOSSIBLE=b.ISBATCHCREATIONPOSSIBLE 
                ,A.ISMOVEMENTTYPE=b.ISMOVEMENTTYPE 
                ,A.ACCOUNTPOSTTYPE=b.ACCOUNTPOSTTYPE 
                ,A.CLASSINPUTPOSTTYPE=b.INPUTPOSTTYPE 
                ,A.CLASSOUTPUTPOSTTYPE=b.OUTPUTPOSTTYPE 
                ,A.CLASSSTOCKPOSTTYPE=b.STOCKPOSTTYPE 
                ,A.CLASSSFROMADDRESS=b.FROMADDRESS 
                ,A.BIZTRANSACTIONCLASSID=b.BIZTRANSACTIONCLASSID,STOREID= B.STOREID  
";


        /// <summary>
        /// Finds the duty transaction type from the party branch's tax type detail for the row's
        /// business transaction class. It needs PARTYBRANCHID and BIZTRANSACTIONTYPEID already set,
        /// and its TAXTRANSACTIONTYPEID is one of the keys ACCOUNTIDANDCODE_UPDATE matches on.
        /// </summary>
        public const string TRANSACTIONTYPE_UPDATE=@"UPDATE DUMPBRANCHTRANSFER:tableid 
            SET    TAXTRANSACTIONTYPEID = MPARTYTAXTYPEDETAIL.DUTYTRANSACTIONTYPEID 
            FROM   MPARTYBRANCH,MPARTYTAXTYPE,MPARTYTAXTYPEDETAIL,MBIZTRANSACTIONTYPE  
            WHERE  DUMPBRANCHTRANSFER:tableid.PARTYBRANCHID = MPARTYBRANCH.PARTYBRANCHID 
                and MPARTYBRANCH.TAXtYPEID = MPARTYTAXTYPE.PARTYTAXTYPEID 
                AND MPARTYTAXTYPE.PARTYTAXTYPEID = MPARTYTAXTYPEDETAIL.PARTYTAXTYPEID 
                AND  DUMPBRANCHTRANSFER:tableid.BIZTRANSACTIONTYPEID = MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID 
                AND  MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID = MPARTYTAXTYPEDETAIL.BIZTRANSACTIONCLASSID  
";

         /// <summary>
         /// The subquery lists every party branch and transaction type pair linked through a shared
         /// class, and the MERGE picks the pair that matches both keys of the row.
         /// </summary>
         public const string TRANSACTIONTYPE_UPDATE_ORACLE=@"merge into DUMPBRANCHTRANSFER:tableid a using
            (
                SELECT     MPARTYBRANCH.PARTYBRANCHID,MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID,MPARTYTAXTYPEDETAIL.DUTYTRANSACTIONTYPEID from 
                MPARTYBRANCH,MPARTYTAXTYPE,MPARTYTAXTYPEDETAIL,MBIZTRANSACTIONTYPE
                where  MPARTYBRANCH.TAXtYPEID = MPARTYTAXTYPE.PARTYTAXTYPEID 
                and  MPARTYTAXTYPE.PARTYTAXTYPEID = MPARTYTAXTYPEDETAIL.PARTYTAXTYPEID 
                and  MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID = MPARTYTAXTYPEDETAIL.BIZTRANSACTIONCLASSID  
            ) b
            ON(     a.PARTYBRANCHID = b.PARTYBRANCHID AND A.BIZTRANSACTIONTYPEID=b.BIZTRANSACTIONTYPEID) 
            when matched then  
            update   set   A.TAXTRANSACTIONTYPEID = b.DUTYTRANSACTIONTYPEID  
";

        /// <summary>
        /// Matches on ITEMCODE and copies the item id and stock flags; ITEMID set here is needed by
        /// DEFAULT_SKU_UPDATE, ACCOUNTIDANDCODE_UPDATE and RATE_UPDATE.
        /// </summary>
        public const string ITEM_UPDATE= @"UPDATE DUMPBRANCHTRANSFER:tableid 
            SET   ITEMID               =MITEM.ITEMID, 
                ISBATCHSTOCK          =MITEM.ISBATCHSTOCK, 
                ISUNIQUEBATCH           =MITEM.ISUNIQUEBATCH, 
                ISSTOCKPOSTING         =MITEM.ISSTOCKPOSTING ,
                PURCHASEUOMID          =MITEM.PURCHASEUOMID,
                STOCKUOMID=MITEM.STOCKUOMID  
            FROM   MITEM 
            WHERE  DUMPBRANCHTRANSFER:tableid.ITEMCODE = MITEM.ITEMCODE  
";

          public const string ITEM_UPDATE_ORACLE= @"merge into DUMPBRANCHTRANSFER:tableid a using
                (SELECT* from MITEM ) b
                ON(     a.itemcode = b.itemcode) 
                when matched then  
                update   set   A.ITEMID=B.ITEMID,A.ISBATCHSTOCK=B.ISBATCHSTOCK,A.ISUNIQUEBATCH=b.ISUNIQUEBATCH ,a.ISSTOCKPOSTING=b.ISSTOCKPOSTING,a.PURCHASEUOMID=b.PURCHASEUOMID,a.STOCKUOMID=b.STOCKUOMID  
";

        /// <summary>
        /// A null or empty SKUCODE is treated as the code 'NONE', so a row with SKUCODE '' gets the
        /// SKUID of the MSKU row whose code is 'NONE'; any other code must match MSKU.SKUCODE
        /// exactly.
        /// </summary>
        public const string SKU_UPDATE= @"UPDATE DUMPBRANCHTRANSFER:tableid 
            SET      SKUID               =MSKU.SKUID 
            FROM   MSKU 
            WHERE case when (DUMPBRANCHTRANSFER:tableid.SKUCODE is null or DUMPBRANCHTRANSFER:tableid.SKUCODE='') then 'NONE' else DUMPBRANCHTRANSFER:tableid.SKUCODE END  =MSKU.SKUCODE  
";

        /// <summary>
        /// Rows carrying the literal code 'DEFAULTSKUCODE' get the item's DEFAULTSKUID instead. It
        /// needs ITEMID from ITEM_UPDATE, and running it after SKU_UPDATE makes it overwrite
        /// whatever an MSKU row with that code supplied.
        /// </summary>
        public const string DEFAULT_SKU_UPDATE= @"UPDATE DUMPBRANCHTRANSFER:tableid 
            SET      SKUID               =MITEM.DEFAULTSKUID 
            FROM   MITEM 
            WHERE   DUMPBRANCHTRANSFER:tableid.ITEMID =MITEM.ITEMID and DUMPBRANCHTRANSFER:tableid.SKUCODE='DEFAULTSKUCODE'  
";

         /// <summary>
         /// Same null-or-empty to 'NONE' mapping as SKU_UPDATE, placed inside the MERGE ON clause.
         /// </summary>
         public const string SKU_UPDATE_ORACLE= @"merge into DUMPBRANCHTRANSFER:tableid a using
                (SELECT* from msku ) b
                ON(  case when (a.SKUCODE is null or a.SKUCODE='') then 'NONE' else a.SKUCODE END  =b.SKUCODE) 
                when matched then  
                update   set   A.SKUID=B.SKUID  
";

        public const string DEFAULT_SKU_UPDATE_ORACLE= @"merge into DUMPBRANCHTRANSFER:tableid a using
            (SELECT* from MITEM ) b
            ON(   a.ITEMID =b.ITEMID and  a.SKUCODE='DEFAULTSKUCODE') 
            when matched then  
            update   set   A.SKUID=B.DEFAULTSKUID  
";

         /// <summary>
         /// ROW_NUMBER over ID gives SLNO 1..n in ID order, and DENSE_RANK over the branch pair
         /// gives equal GROUPID to rows sharing a pair. Example: rows with ids 1, 2, 3 and pairs
         /// (A,B), (A,C), (A,B) get SLNO 1, 2, 3 and GROUPID 1, 2, 1. It orders on branch codes,
         /// not unit ids, so it does not depend on the branch lookups.
         /// </summary>
         public const string SLNO_GROUP_UPDATE= @"UPDATE DUMPBRANCHTRANSFER:tableid
            SET    SLNO = SUB.SLNO,GROUPID=SUB.GROUPID
            FROM   (SELECT ID,Row_number() OVER(ORDER BY id)SLNO, dense_rank() OVER( ORDER BY frombranch,tobranch asc) GROUPID 
                    FROM   DUMPBRANCHTRANSFER:tableid)SUB WHERE SUB.ID=DUMPBRANCHTRANSFER:tableid.ID 
";

          /// <summary>
          /// Numbers are computed over the whole table in one subquery and then joined back by ID,
          /// so every row is numbered in a single pass.
          /// </summary>
          public const string SLNO_GROUP_UPDATE_ORACLE= @"merge into DUMPBRANCHTRANSFER:tableid a using
            (SELECT ID,Row_number() OVER(ORDER BY id)SLNO, dense_rank() OVER( ORDER BY frombranch,tobranch asc) GROUPID FROM   DUMPBRANCHTRANSFER:tableid) b
            ON(A.ID=B.ID) 
            when matched then  
            update   set   A.SLNO =b.SLNO,A.GROUPID=b.GROUPID 
";

 /// <summary>
 /// The CASE picks the account column by the transaction type's TYPE: for example TYPE 2 yields
 /// PURCHASEACCOUNTID and TYPE 3 yields SALESRETURNACCOUNTID, while TYPE 0 and 5 yield -1, and a
 /// TYPE outside 0 to 9 yields NULL. The same CASE joins to Maccount, so a line only gets an
 /// account when the chosen id exists there; NULL never matches. Rows are matched on ITEMID and
 /// TAXTRANSACTIONTYPEID, so both earlier updates must have run.
 /// </summary>
 public const string ACCOUNTIDANDCODE_UPDATE= @"Update 
            DUMPBRANCHTRANSFER:tableid 
            set 
            AccountiD =SUB.ACCOUNTID, 
            ACCOUNTCODE =SUB.AccountCode 
                from  
            ( 
            select
                    a.TRANSACTIONTYPEID as TransactionTypeId,
                    C.ITEMID as ItemId,
                    CASE d.TYPE
                    when 0 then -1     --Transfer
                    when 1 then a.SALESACCOUNTID     --Sales
                    when 2 then a.PURCHASEACCOUNTID    --Purchase
                    when 3 then a.SALESRETURNACCOUNTID     --Sales Return
                    when 4 then a.PURCHASERETURNACCOUNTID     --Purchase Return
                    when 5 then -1     --Others
                    when 6 then a.SALESACCOUNTID     --Jobwork
                    when 7 then a.PURCHASEACCOUNTID     --Jobwork return
                    when 8 then a.PURCHASEACCOUNTID    --subcontract
                    when 9 then a.SALESACCOUNTID    --subcontract Return
                    end as AccountId,      
                    e.AccountCode as AccountCode      
                    from 
                    MMATERIALACCOUNTDETAIL a, MMATERIALACCOUNT b,MITEM c, MTRANSACTIONTYPE  d,Maccount e
                    where a.MATERIALACCOUNTID=b.MATERIALACCOUNTID
                    and a.MATERIALACCOUNTID=c.MATERIALACCOUNTID
                    and A.TRANSACTIONTYPEID=d.TRANSACTIONTYPEID
                    --and a.TRANSACTIONTYPEID in(:transactiontypeid)
                    and CASE d.TYPE
                    when 0 then -1     --Transfer
                    when 1 then a.SALESACCOUNTID     --Sales
                    when 2 then a.PURCHASEACCOUNTID    --Purchase
                    when 3 then a.SALESRETURNACCOUNTID     --Sales Return
                    when 4 then a.PURCHASERETURNACCOUNTID     --Purchase Return
                    when 5 then -1     --Others
                    when 6 then a.SALESACCOUNTID     --Jobwork
                    when 7 then a.PURCHASEACCOUNTID     --Jobwork return
                    when 8 then a.PURCHASEACCOUNTID    --subcontract
                    when 9 then a.SALESACCOUNTID    --subcontract Return
                    end=e.accountid
                    )SUB 
                WHERE    DUMPBRANCHTRANSFER:tableid.ITEMID=SUB.itemid 
                AND      DUMPBRANCHTRANSFER:tableid.TAXTRANSACTIONTYPEID=SUB.TransactionTypeId  
";


/// <summary>
/// Repeats the account selection of ACCOUNTIDANDCODE_UPDATE as a MERGE source; each item and
/// transaction type pair must yield one row or Oracle rejects the MERGE.
/// </summary>
public const string ACCOUNTIDANDCODE_UPDATE_ORACLE = @"merge into DUMPBRANCHTRANSFER:tableid xx using
		    ( 
		    select
				    a.TRANSACTIONTYPEID as TransactionTypeId,
				    C.ITEMID as ItemId,
			    CASE d.TYPE
			    when 0 then -1     --Transfer
			    when 1 then a.SALESACCOUNTID     --Sales
			    when 2 then a.PURCHASEACCOUNTID    --Purchase
			    when 3 then a.SALESRETURNACCOUNTID     --Sales Return
			    when 4 then a.PURCHASERETURNACCOUNTID     --Purchase Return
			    when 5 then -1     --Others
			    when 6 then a.SALESACCOUNTID     --Jobwork
			    when 7 then a.PURCHASEACCOUNTID     --Jobwork return
			    when 8 then a.PURCHASEACCOUNTID    --subcontract
			    when 9 then a.SALESACCOUNTID    --subcontract Return
			    end as AccountId,      
			    e.AccountCode as AccountCode      
				    from 
				    MMATERIALACCOUNTDETAIL a, MMATERIALACCOUNT b,MITEM c, MTRANSACTIONTYPE  d,Maccount e
				    where a.MATERIALACCOUNTID=b.MATERIALACCOUNTID
				    and a.MATERIALACCOUNTID=c.MATERIALACCOUNTID
				    and A.TRANSACTIONTYPEID=d.TRANSACTIONTYPEID
				    --and a.TRANSACTIONTYPEID in(:transactiontypeid)
				    and CASE d.TYPE
			    when 0 then -1     --Transfer
			    when 1 then a.SALESACCOUNTID     --Sales
			    when 2 then a.PURCHASEACCOUNTID    --Purchase
			    when 3 then a.SALESRETURNACCOUNTID     --Sales Return
			    when 4 then a.PURCHASERETURNACCOUNTID     --Purchase Return
			    when 5 then -1     --Others
			    when 6 then a.SALESACCOUNTID     --Jobwork
			    when 7 then a.PURCHASEACCOUNTID     --Jobwork return
			    when 8 then a.PURCHASEACCOUNTID    --subcontract
			    when 9 then a.SALESACCOUNTID    --subcontract Return
			    end=e.accountid
			    )SUB 
		    ON(xx.ITEMID=sub.itemid AND xx.TAXTRANSACTIONTYPEID=sub.TransactionTypeId ) 
		    when matched then  
		    update   set   xx.AccountiD =sub.ACCOUNTID,xx.ACCOUNTCODE=sub.ACCOUNTCODE   
";

         /// <summary>
         /// Takes the highest rate per item, SKU and unit from price lists whose effective range
         /// covers the date substituted into :todaydate, restricted to price list types that are
         /// the sales type for the item's price category. Example: two valid lists priced 10 and 12
         /// give RATE 12. The date sits inside quotes, so it is compared as the substituted literal
         /// text. Rows match on ITEMID, SKUID and FROMOUID, so item, SKU and source-branch updates
         /// must run first.
         /// </summary>
         public const string RATE_UPDATE= @"UPDATE DUMPBRANCHTRANSFER:tableid
            SET    RATE = sub.RATE
            FROM   (SELECT MAX(b.RATE) AS RATE,
                            a.ITEMID,
                            a.SKUID,
                            a.OUID
                    FROM   MPRICELIST a,
                            MPRICELISTDETAIL b,
                            MITEM c,
                            MPARTYPRICECATEGORYDETAIL d
                    WHERE  a.PRICELISTID = b.PRICELISTID
                            --and a.ITEMID=-1499999999
                            --and a.SKUID=-1499999788
                            --and a.OUID=-1500000000
                            AND a.ITEMID = c.ITEMID
                            AND a.EFFECTIVEFROM <= ':todaydate'
                            AND a.EFFECTIVETO >= ':todaydate'
                            AND c.PRICECATEGORYID = d.PRICECATEGORYID
                            AND b.PRICELISTTYPEID = d.SALESPRICELISTTYPEID
                    GROUP BY a.ITEMID,
                            a.SKUID,
                            a.OUID)sub
            WHERE  DUMPBRANCHTRANSFER:tableid.ITEMID = sub.ITEMID
                    AND DUMPBRANCHTRANSFER:tableid.skuid = sub.skuid
                    AND DUMPBRANCHTRANSFER:tableid.FROMOUID = sub.ouid  
";


/// <summary>
/// Materialises the same grouped rate query into a table named from MPRICELIST plus the run suffix;
/// it must exist before RATE_UPDATE_ORACLE, which reads from it.
/// </summary>
public const string RATE_UPDATE_ORACLE_TEMP1 = @"CREATE TABLE MPRICELIST:tableid as  SELECT MAX(b.RATE) as RATE,
                       a.ITEMID,
                       a.SKUID,
                       a.OUID
                FROM   MPRICELIST a,
                       MPRICELISTDETAIL b,
                       MITEM c,
                       MPARTYPRICECATEGORYDETAIL d         
                WHERE  a.PRICELISTID = b.PRICELISTID
                       --and a.ITEMID=-1499999999
                       --and a.SKUID=-1499999788
                       --and a.OUID=-1500000000
                       AND a.ITEMID = c.ITEMID
                       AND a.EFFECTIVEFROM <= ':todaydate'
                       AND a.EFFECTIVETO >= ':todaydate'
                       AND c.PRICECATEGORYID = d.PRICECATEGORYID
                       AND b.PRICELISTTYPEID = d.SALESPRICELISTTYPEID     
                     group by  a.ITEMID,
                    a.SKUID,
                    a.OUID 
";
/// <summary>
/// Reads the staged rates by the same suffixed name, so the :tableid value must match the one used
/// for RATE_UPDATE_ORACLE_TEMP1.
/// </summary>
public const string RATE_UPDATE_ORACLE = @"merge into DUMPBRANCHTRANSFER:tableid xx using
            (   
                Select * from MPRICELIST:tableid
            )sub
            ON(xx.ITEMID=sub.itemid AND xx.skuid=sub.skuid and xx.FROMOUID=sub.ouid ) 
            when matched then  
            update   set   xx.RATE =sub.RATE  
";

        /// <summary>
        /// Reads every enriched column back in ID order, the same order SLNO numbering follows.
        /// GROUPID comes along so lines for the same branch pair can be grouped.
        /// </summary>
        public const string GET_BRANCHTRANSFERINVOICE= @"select 
                FROMOUID AS FROMOUID,
                FROMOUCURRENCYID AS FROMOUCURRENCYID,
                TOOUID AS TOOUID,
                TOOUCURRENCYID AS TOOUCURRENCYID,
                ITEMID AS ITEMID,
                ITEMCODE AS ITEMCODE,
                ITEMNAME AS ITEMNAME,
                ISBATCHSTOCK AS ISBATCHSTOCK,
                ISUNIQUEBATCH AS ISUNIQUEBATCH,
                ISSTOCKPOSTING AS ISSTOCKPOSTING,
                PURCHASEUOMID AS PURCHASEUOMID,
                STOCKUOMID    AS  STOCKUOMID,
                SKUID AS SKUID,
                RATE AS RATE,
                QUANTITY AS QUANTITY,
                REMARKS  AS REMARKS,
                PARTYID AS PARTYID,
                PARTYBRANCHID AS PARTYBRANCHID,
                PARTYBRANCHCURRENCYID AS PARTYBRANCHCURRENCYID,
                BIZTRANSACTIONTYPEID AS BIZTRANSACTIONTYPEID,
                OTHERCHARGEID AS OTHERCHARGEID,
                ADDITIONALCHARGEID AS ADDITIONALCHARGEID,
                ISBATCHCREATIONPOSSIBLE AS ISBATCHCREATIONPOSSIBLE,
                ISMOVEMENTTYPE AS ISMOVEMENTTYPE,
                ACCOUNTPOSTTYPE AS ACCOUNTPOSTTYPE,
                CLASSINPUTPOSTTYPE AS   CLASSINPUTPOSTTYPE,
                CLASSOUTPUTPOSTTYPE   AS CLASSOUTPUTPOSTTYPE,
                CLASSSTOCKPOSTTYPE AS CLASSSTOCKPOSTTYPE,
                CLASSSFROMADDRESS AS CLASSSFROMADDRESS,
                BIZTRANSACTIONCLASSID AS BIZTRANSACTIONCLASSID,
                STOREID AS STOREID,
                TAXTRANSACTIONTYPEID AS TAXTRANSACTIONTYPEID,
                ACCOUNTID AS ACCOUNTID,
                ACCOUNTCODE AS ACCOUNTCODE,
                GROUPID AS GROUPID

                from DUMPBRANCHTRANSFER:tableid  order by ID 
";

/// <summary>
/// Removes the per-run dump copy; only the suffixed DUMPBRANCHTRANSFER table is named here.
/// </summary>
public const string DROP_TABLE_DUMP = @"DROP TABLE DUMPBRANCHTRANSFER:tableid";

    }
}
