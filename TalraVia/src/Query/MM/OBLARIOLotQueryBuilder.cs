/*
 * Builds a staging pipeline that turns ERPIOLSNO rows without a document into posting data.
 * GET_ERPIOLSNO_DATA first copies those rows into a new table named with the :newid token, filling
 * id columns with -1 defaults. The UPDATE statements then resolve contact, lot, organization unit,
 * period, business transaction type, item and account from master tables. The business type update
 * needs OUID and PERIODID set, and the account update needs ITEMID, so each runs after its inputs.
 * The two SELECTs read header and detail rows to post, UPDATE_DOCUMENTID_IN_ERPIOLSNO links source
 * rows to the created document, and DROP_TABLE_DUMP removes the staging table.
 */
using System.Linq;

namespace TalraVia.Query.MM
{
    // Purpose              :  To Building Query for OLSNO Retreival 

    public class OBLARIOLotQueryBuilder
    {

        /// <summary>
        /// SELECT ... INTO creates the staging table and takes each column's type from its
        /// expression, so the -1 and 1 literals give integer columns and the text literals set the
        /// length of their columns. Only rows without a document and with a bill date on or after a
        /// fixed cutoff are copied; BILL_DATE is cast to date, so any time part is dropped.
        /// </summary>
        public const string GET_ERPIOLSNO_DATA = @"SELECT ID                                                              AS ID,
               MRD_NO                                                                  AS MRDNO,
               IP_NUM                                                                  AS REFERENCENUMBER,
               BILL_NO                                                                 AS DOCUMENTNUMBER,
               Cast(BILL_DATE AS DATE)                                                 AS DOCUMENTDATE,
               IOL_SERIAL_NO                                                           AS LOTNUMBER,
               BBH_LOCATION_CD                                                         AS ORGANIZATIONUNITSHORTNAME,
               ''                                                                      AS REMARKS,
               -1                                                                      AS CONTACTID,
               -1                                                                      AS PARTYAGENTID,
               -1                                                                      AS MMHEADPARTYAGENTID,
               -1                                                                      AS PARTYBRANCHID,
               -1                                                                      AS BILLTOADDERESSID,
               -1                                                                      AS OUID,
               -1                                                                      AS OUCURRENCYID,
               -1                                                                      AS PERIODID,
               -1                                                                      AS BIZTYPECLASSID,
               -1                                                                      AS BIZTYPEID,
               -1                                                                      AS STOREID,
               -1                                                                      AS OTHERCHARGEID,
               -1                                                                      AS ADDITIONALCHARGEID,
                1                                                                      AS ACCOUNTPOSTTYPE,
               -1                                                                      AS ITEMID,
               -1                                                                      AS SKUID,
               -1                                                                      AS PURCHASEUOMID,
               1                                                                       AS ITEMISSTOCKPOSTING,
               'xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx'                     AS ITEMCODE,
               'xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx' AS ITEMNAME,
               -1                                                                      AS ALLOCATIONID,
               -1                                                                      AS TAXTRANSACTIONTYPEID,
               -1                                                                      AS ACCOUNTID,
               'XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX'                              AS ACCOUNTCODE,
               -1                                                                      AS INSTRUMENTID,
               -1                                                                      AS INSTRUMENTACCOUNTID,
               -1                                                                      AS LOTID
            into temp:newid
        FROM   ERPIOLSNO
        WHERE  DOCUMENTID = -1 and cast(BILL_DATE as date)>='01-July-2023' 
";



        /// <summary>
        /// Sets CONTACTID where MRDNO equals a contact's name; rows with no matching contact keep
        /// -1.
        /// </summary>
        public const string UPDATE_ERPIOLSNO_CONTACTID = @"update temp:newid 
           set CONTACTID =MCONTACT.CONTACTID
            from
            MCONTACT 
            WHERE temp:newid.MRDNO=MCONTACT.NAME  
";

        /// <summary>
        /// Rows whose LOTNUMBER has no TLOT row keep LOTID -1 and are later excluded by both
        /// posting selects.
        /// </summary>
        public const string UPDATE_ERPIOLSNO_LOTID = @"update temp:newid 
            set LOTID =TLOT.LOTID
             from
             TLOT 
             WHERE temp:newid .LOTNUMBER=TLOT.LOTNUMBER  
";

        /// <summary>
        /// Resolves OUID and the unit's currency by short name; unmatched rows keep OUID -1 and are
        /// likewise excluded from posting.
        /// </summary>
        public const string UPDATE_ERPIOLSNO_OUID = @"update temp:newid 
        set OUID=MORGANIZATIONUNIT.OUID, OUCURRENCYID = MORGANIZATIONUNIT.currencyid 
         from
         MORGANIZATIONUNIT  
         WHERE temp:newid.ORGANIZATIONUNITSHORTNAME= MORGANIZATIONUNIT.ORGANIZATIONUNITSHORTNAME
";

        /// <summary>
        /// Picks the period whose from/to range contains the document date, skipping the period
        /// with id -1.
        /// </summary>
        public const string UPDATE_ERPIOLSNO_PERIOID = @"update temp:newid 
            set PERIODID=MPERIOD.PERIODID
             from
             MPERIOD 
             WHERE temp:newid.DOCUMENTDATE BETWEEN MPERIOD.FROMDATE AND MPERIOD.TODATE AND MPERIOD.PERIODID<>-1   
";


        /// <summary>
        /// Relies on OUID and PERIODID from the earlier updates: a row still at -1 in either finds
        /// no transaction type unless one exists with that -1 value. A single matching type
        /// supplies account post type, store, class, type and charge ids together.
        /// </summary>
        public const string UPDATE_ERPIOLSNO_BIZTYPEID = @"update temp:newid 
            set ACCOUNTPOSTTYPE=MBIZTRANSACTIONTYPE.ACCOUNTPOSTTYPE, STOREID=MBIZTRANSACTIONTYPE.STOREID, BIZTYPECLASSID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID, BIZTYPEID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID,OTHERCHARGEID=MBIZTRANSACTIONTYPE.OTHERCHARGEID,ADDITIONALCHARGEID=MBIZTRANSACTIONTYPE.ADDITIONALCHARGEID
             from
             MBIZTRANSACTIONTYPE 
             WHERE temp:newid.OUID=MBIZTRANSACTIONTYPE.OUID 
             AND temp:newid.PERIODID=MBIZTRANSACTIONTYPE.PERIODID 
             AND MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID=-1799999917--issue 
             AND MBIZTRANSACTIONTYPE.biztransactionid=-1499999880  
";

        /// <summary>
        /// Item and SKU both come through the lot: the lot's ITEMID selects the MITEM row and its
        /// SKUID is copied directly, so rows without a lot keep their -1 and text defaults.
        /// </summary>
        public const string UPDATE_ERPIOLSNO_ITEMID_SKUID = @"update temp:newid 
            set ITEMID=MITEM.ITEMID,ITEMCODE=MITEM.ITEMCODE,ITEMISSTOCKPOSTING=MITEM.ISSTOCKPOSTING,ITEMNAME=MITEM.ITEMNAME,PURCHASEUOMID=MITEM.PURCHASEUOMID,SKUID=TLOT.SKUID
             from
             MITEM,TLOT 
             WHERE temp:newid.LOTNUMBER=TLOT.LOTNUMBER AND MITEM.ITEMID=TLOT.ITEMID    
";


        /// <summary>
        /// The subquery maps each item's material account detail to one account id by the
        /// transaction type's TYPE: 1, 6 and 9 take the sales account, 2, 7 and 8 the purchase
        /// account, 3 the sales return account, 4 the purchase return account, and 0 and 5 give -1.
        /// The same CASE joins to Maccount for the code, so -1 matches only an account with id -1.
        /// Staging rows match on ITEMID and TAXTRANSACTIONTYPEID; without a match ACCOUNTID stays
        /// -1.
        /// </summary>
        public const string ACCOUNTIDANDCODE_UPDATE = @"Update 
            temp:newid 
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
              WHERE    temp:newid.ITEMID=SUB.itemid 
              AND      temp:newid.TAXTRANSACTIONTYPEID=SUB.TransactionTypeId   
";




        /// <summary>
        /// Gives one header row per staging row that has both a lot and an organization unit
        /// resolved; ISNULL turns a NULL MMHEADPARTYAGENTID into -1.
        /// </summary>
        public const string GET_UPDATED_RECORD_TO_POST = @"SELECT  
             ID,
            MRDNO,
            REFERENCENUMBER,
            DOCUMENTNUMBER,
            DOCUMENTDATE,     
            REMARKS  as REMARKS,
            CONTACTID,
            PARTYAGENTID,
            PARTYBRANCHID,
            BILLTOADDERESSID,
            ISNULL(MMHEADPARTYAGENTID,-1) AS MMHEADPARTYAGENTID,
            OUID,
            OUCURRENCYID,
            PERIODID,
            BIZTYPECLASSID,
            BIZTYPEID,
            STOREID,
            OTHERCHARGEID,
            ADDITIONALCHARGEID,
            ACCOUNTPOSTTYPE,
            ALLOCATIONID,
            TAXTRANSACTIONTYPEID
           FROM   temp:newid 
           where 1=1 AND LOTID<>-1 AND OUID<>-1  
";


        /// <summary>
        /// OUTER APPLY keeps each staging row even without an mproductcost row for its item, unit,
        /// SKU and cost analysis id, and ISNULL then sets ITEMPOSTEDCOST to 1; for example, an item
        /// with no cost row posts a cost of 1. If several cost rows match, the staging row appears
        /// once per match.
        /// </summary>
        public const string GET_UPDATED_RECORD_TO_DETAIL_POST = @"SELECT  
          a.ID ,
          a.DOCUMENTNUMBER,
          a.ITEMID,
          a.ITEMCODE,
          a.PURCHASEUOMID,
          a.ITEMISSTOCKPOSTING,
          a.ITEMNAME ,
          a.ACCOUNTID,
          a.ACCOUNTCODE,
          a.SKUID,
          isnull(b.TOTALCOST,1) as ITEMPOSTEDCOST,
          LOTNUMBER,
          LOTID
         FROM   temp:newid a 
           outer apply(select b.TOTALCOST from mproductcost b where b.ITEMid=a.itemid and b.ouid=a.ouid and b.skuid=a.skuid
         and b.Costanalysisid=-2100000000 )b   
         where  1=1 AND LOTID<>-1 AND OUID<>-1  
";


        /// <summary>
        /// Links source rows to the head document with the given number and business type; once
        /// DOCUMENTID is set, a row no longer meets GET_ERPIOLSNO_DATA's DOCUMENTID = -1 filter.
        /// </summary>
        public const string UPDATE_DOCUMENTID_IN_ERPIOLSNO = @"UPDATE ERPIOLSNO SET DOCUMENTID=TMMHEAD.documentid FROM TMMHEAD WHERE 1=1 AND TMMHEAD.DOCUMENTNUMBER=':documentnumber' and TMMHEAD.BIZTRANSACTIONTYPEID=:biztypeid and ID=':id'";


        /// <summary>
        /// To remove the table created above, :tableid has to hold the value used for :newid.
        /// </summary>
        public const string DROP_TABLE_DUMP = @"DROP TABLE TEMP:tableid";
    }

}
