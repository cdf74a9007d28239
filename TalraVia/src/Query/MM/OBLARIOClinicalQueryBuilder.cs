/*
 * Stages source billing, cancellation, advance and refund rows as posting records, using SQL text
 * held in string constants. Each fetch copies unposted rows (DOCUMENTID or VOUCHERID still -1)
 * into the work table temp:newid, with every lookup id set to -1. A chain of UPDATE ... FROM
 * statements then fills those ids from master tables. Several updates read ids set by earlier
 * ones, so they must run in order. Header and detail selects return only rows whose key ids were
 * filled, and the write-back statements stamp the created document id onto the source rows so the
 * next fetch skips them.
 */
namespace TalraVia.Query.MM
{
    /// <summary>
    /// Holds only public string constants. The colon tokens (:newid, :tableid, :documentnumber,
    /// :biztypeid, :id, :vouchernumber) make the text invalid SQL as written, so callers must
    /// replace them before running it. One fetch and every statement that follows it must resolve
    /// temp:newid to the same table.
    /// </summary>
    public class OBLARIOClinicalQueryBuilder
    {
        /// <summary>
        /// SELECT INTO creates the work table, so the call fails if that table already exists. The
        /// column types come from the expressions: the -1 literals give integer id columns, and the
        /// long literals fix the ITEMNAME and ACCOUNTCODE widths, which caps what later updates can
        /// store. The OUTER APPLY takes the highest-Id ERPINSURERNAME row for the bill. With no
        /// such row, SUBCATEGORY falls back to SUBCAT_DESC; MMHEADPARTYAGENTNAME keeps SUBCAT_DESC
        /// either way. Example: BILL_TOT_AMT 1000 and TPA_AMT 600 give PATIENTAMOUNT 400, and a
        /// null TPA_AMT gives INSURANCEAMOUNT 0 and PATIENTAMOUNT 1000.
        /// </summary>
        public const string GET_ERP_IP_FIN_DATA = @"SELECT  a.ID                                                                                                                                          AS ID,
                 MRD_NO                                                                                                                                                 AS MRDNO,
                 CATEGORY                                                                                                                                               AS CATEGORY,
                 -- SUBCAT_DESC                                                                                                                                            AS SUBCATEGORY,
                 SUBCAT_DESC                                                                                                                                            AS MMHEADPARTYAGENTNAME,
                 case when b.Id is not null then  b.INSURER_NAME   else    SUBCAT_DESC end                                                                              AS SUBCATEGORY,
                 SERVICE_NUM                                                                                                                                            AS REFERENCENUMBER,
                 BILL_NUM                                                                                                                                               AS DOCUMENTNUMBER,
                 BILL_DATE                                                                                                                                              AS DOCUMENTDATE,
                 BILL_TOT_AMT                                                                                                                                           AS DOCUMENTAMOUNT,
                -- SERVICE_AMT                                                                                                                                            AS DOCUMENTAMOUNT,
                 ISNULL(TPA_AMT,0)                                                                                                                                      AS INSURANCEAMOUNT,
                 BILL_TOT_AMT - ISNULL(TPA_AMT  ,0)                                                                                                                     AS PATIENTAMOUNT,       
                 WAIVER_AMT                                                                                                                                             AS DISCOUNT,
                 BILLER_NAME                                                                                                                                            AS BILLERNAME,
                 MAJOR_CD+'-'+MINOR_CD                                                                                                                                    AS ITEMCODE,
                 ISNULL(SERVICE_EMR_DESC, '') + ' ' + CONVERT(VARCHAR(20), SURGERY_DATE, 105) + '' + CONVERT(VARCHAR(20), SURGERY_DATE, 108) + ' ' + ISNULL(IP_NUM, '') AS REMARKS,
                 DOCTOR                                                                                                                                                 AS ALLOCATION,
                 BILL_LOCATION                                                                                                                                          AS OU,
                       --Changed by Arun on 22 Nov 2023 As Asked by Mohan for ERP_IP_FIN_DATA ALL ARE SALES INVOICE
                 -- CASE WHEN  BILL_STATUS ='BICA' THEN 'SALE RETURN' ELSE 'SALES INVOICE' END                                                                              AS TYPEOFIMPORT,
                'SALES INVOICE'                                                                                                                                        AS TYPEOFIMPORT,

                [MODE OF PAYMENT]                                                                                                                                      AS INSTRUMENT,
                ISNULL([PATIENT PAID], 0)  AS PATIENTPAID,
                 -1 AS CONTACTID,
                 -1 AS PARTYAGENTID,
                 -1 AS MMHEADPARTYAGENTID,
                 -1 AS PARTYBRANCHID,
                 -1 as BILLTOADDERESSID,
                 -1 AS OUID,
                 -1 as OUCURRENCYID,
                 -1 AS PERIODID,
                 -1 as BIZTYPECLASSID,
                 -1 AS BIZTYPEID,
                 -1 AS STOREID,
                 -1 AS OTHERCHARGEID,
                 -1 AS ADDITIONALCHARGEID,
                  1 AS ACCOUNTPOSTTYPE,

                 -1 AS ITEMID,
                 -1 as PURCHASEUOMID,
                  1 as ITEMISSTOCKPOSTING,
                'xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx' as ITEMNAME,
                 -1 AS ALLOCATIONID,
                -1 as TAXTRANSACTIONTYPEID,
                -1 as ACCOUNTID,
                'XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX' as ACCOUNTCODE,
                -1 AS INSTRUMENTID,
                -1 AS INSTRUMENTACCOUNTID

                 into temp:newid
            FROM   ERP_IP_FIN_DATA a
                outer apply(select top(1) Id,INSURER_NAME from  ERPINSURERNAME b where a.BILL_NUM=b.BILL_NO order by id desc) b
            WHERE  DOCUMENTID = -1 and cast(BILL_DATE as date)>=cast('01-Feb-1900' as date)
";








        /// <summary>
        /// Matches MRDNO against MCONTACT.NAME. Unmatched rows keep CONTACTID -1, and the posting
        /// selects pass it through without filtering on it. If several contacts share a name, SQL
        /// Server applies one of them, and which one is not defined.
        /// </summary>
        public const string UPDATE_ERP_IP_FIN_DATA_CONTACTID = @"update temp:newid 
          set CONTACTID =MCONTACT.CONTACTID
           from
           MCONTACT 
           WHERE temp:newid.MRDNO=MCONTACT.NAME 
";
        /// <summary>
        /// Resolves the party from SUBCATEGORY and takes that party's default address in the same
        /// pass. After the IP fetch, SUBCATEGORY holds the insurer name whenever an insurer row
        /// exists. Rows with no matching PARTYNAME keep -1 and are left out of the header and
        /// detail selects unless a later category-based update fills PARTYAGENTID.
        /// </summary>
        public const string UPDATE_ERP_IP_FIN_DATA_PARTYAGENTID = @"update temp:newid
           set PARTYAGENTID=MPARTY.PARTYID,BILLTOADDERESSID=MPARTY.DEFAULTADDRESSID
            from
            MPARTY
            WHERE temp:newid.SUBCATEGORY=MPARTY.PARTYNAME
";
        /// <summary>
        /// Resolves a second party from the raw SUBCAT_DESC held in MMHEADPARTYAGENTNAME, so a bill
        /// with an insurer row can carry two different parties. Only the IP fetch creates
        /// MMHEADPARTYAGENTNAME, so this statement applies only to a work table built by that
        /// fetch.
        /// </summary>
        public const string UPDATE_ERP_IP_FIN_DATA_MMHEAD_PARTYAGENTID = @"update temp:newid
        set MMHEADPARTYAGENTID=MPARTY.PARTYID
         from
         MPARTY 
         WHERE temp:newid.MMHEADPARTYAGENTNAME=MPARTY.PARTYNAME
";
        /// <summary>
        /// Reads PARTYAGENTID, so it reflects only the party updates that ran before it. A party
        /// with several branches gets one of them, and which one is not defined. A party id of -1
        /// matches only a branch stored under party -1.
        /// </summary>
        public const string UPDATE_ERP_IP_FIN_DATA_PARTYBRANCHID = @"update temp:newid 
         set PARTYBRANCHID=MPARTYBRANCH.PARTYBRANCHID
          from
          MPARTYBRANCH  
          WHERE temp:newid.PARTYAGENTID=MPARTYBRANCH.PARTYID
";
        /// <summary>
        /// Maps the OU short code taken from BILL_LOCATION to the organization unit id and its
        /// currency. The business type and tax type updates read OUID, so this update must come
        /// before them. An unknown code leaves OUID at -1, which excludes the row from every
        /// posting select.
        /// </summary>
        public const string UPDATE_ERP_IP_FIN_DATA_OUID = @"update temp:newid 
        set OUID=MORGANIZATIONUNIT.OUID, OUCURRENCYID = MORGANIZATIONUNIT.currencyid 
         from
         MORGANIZATIONUNIT 
         WHERE temp:newid.OU=MORGANIZATIONUNIT.ORGANIZATIONUNITSHORTNAME
";
        /// <summary>
        /// Picks the period whose FROMDATE to TODATE range contains DOCUMENTDATE, ignoring the
        /// period row with id -1. BETWEEN includes both ends, so a date on a boundary shared by two
        /// periods matches both, and one of them is applied without a defined choice. Rows that
        /// fall in no period keep -1 and are dropped from posting.
        /// </summary>
        public const string UPDATE_ERP_IP_FIN_DATA_PERIOID = @"update temp:newid 
            set PERIODID=MPERIOD.PERIODID
             from
             MPERIOD 
             WHERE temp:newid.DOCUMENTDATE BETWEEN MPERIOD.FROMDATE AND MPERIOD.TODATE AND MPERIOD.PERIODID<>-1
";
        /// <summary>
        /// Needs OUID and PERIODID already set. The CASE turns TYPEOFIMPORT into a class id: 'SALE
        /// RETURN' selects the first constant, and any other value, including 'SALES INVOICE',
        /// selects the second. The type row for that OU, period and class then supplies the posting
        /// type, store, class, type and charge ids. With no matching type row the fetch values
        /// remain, so ACCOUNTPOSTTYPE stays 1 and BIZTYPEID stays -1.
        /// </summary>
        public const string UPDATE_ERP_IP_FIN_DATA_BIZTYPEID = @"update temp:newid 
        set ACCOUNTPOSTTYPE=MBIZTRANSACTIONTYPE.ACCOUNTPOSTTYPE, STOREID=MBIZTRANSACTIONTYPE.STOREID, BIZTYPECLASSID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID, BIZTYPEID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID,OTHERCHARGEID=MBIZTRANSACTIONTYPE.OTHERCHARGEID,ADDITIONALCHARGEID=MBIZTRANSACTIONTYPE.ADDITIONALCHARGEID
         from
         MBIZTRANSACTIONTYPE 
         WHERE temp:newid.OUID=MBIZTRANSACTIONTYPE.OUID 
         AND temp:newid.PERIODID=MBIZTRANSACTIONTYPE.PERIODID 
         AND CASE WHEN temp:newid.TYPEOFIMPORT='SALE RETURN' THEN -1799999903 ELSE  -1799999904 END =MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID
";
        /// <summary>
        /// For rows with CATEGORY 'REGULAR', replaces the party found by name with the party
        /// configured on the resolved business type, together with that party's default address.
        /// Needs BIZTYPEID set. Rows still at -1 match only a type stored under id -1, and
        /// otherwise keep their earlier party.
        /// </summary>
        public const string UPDATE_ERP_IP_FIN_DATA_PARTYAGENTID_FOR_REGULAR = @"update temp:newid 
       set PARTYAGENTID=MBIZTRANSACTIONTYPE.PARTYID,BILLTOADDERESSID=MPARTY.DEFAULTADDRESSID
        from
        MBIZTRANSACTIONTYPE,MPARTY 
        WHERE temp:newid.BIZTYPEID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID AND MBIZTRANSACTIONTYPE.PARTYID=MPARTY.PARTYID AND temp:newid.CATEGORY='REGULAR'
";
        /// <summary>
        /// Makes the same replacement as the REGULAR variant, but for every category other than
        /// 'Mediclaim / TPA', so it covers 'REGULAR' rows too. A null CATEGORY fails the &lt;&gt;
        /// comparison, so those rows keep the party found by name.
        /// </summary>
        public const string UPDATE_ERP_IP_FIN_DATA_PARTYAGENTID_FOR_NONE_MEDICLAIM_TPA = @"update temp:newid 
            set PARTYAGENTID=MBIZTRANSACTIONTYPE.PARTYID,BILLTOADDERESSID=MPARTY.DEFAULTADDRESSID
             from
             MBIZTRANSACTIONTYPE,MPARTY 
             WHERE temp:newid.BIZTYPEID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID AND MBIZTRANSACTIONTYPE.PARTYID=MPARTY.PARTYID AND temp:newid.CATEGORY<>'Mediclaim / TPA' 
";
        /// <summary>
        /// Joins on ITEMCODE, which the fetch builds as MAJOR_CD, a dash, then MINOR_CD, and copies
        /// the item id, stock-posting flag, name and purchase unit. ITEMID drives the account
        /// update and the posting filters, so an unmatched code keeps the row out of every posting
        /// select.
        /// </summary>
        public const string UPDATE_ERP_IP_FIN_DATA_ITEMID = @"update temp:newid 
        set ITEMID=MITEM.ITEMID,ITEMISSTOCKPOSTING=MITEM.ISSTOCKPOSTING,ITEMNAME=MITEM.ITEMNAME,PURCHASEUOMID=MITEM.PURCHASEUOMID
            from
            MITEM 
            WHERE temp:newid.ITEMCODE=MITEM.ITEMCODE
";
        /// <summary>
        /// Matches the DOCTOR text, carried as ALLOCATION, against MALLOCATION names. Unmatched
        /// rows keep ALLOCATIONID -1, and the posting selects do not filter them out.
        /// </summary>
        public const string UPDATE_ERP_IP_FIN_DATA_ALLOCATIONID = @"update temp:newid 
        set ALLOCATIONID=MALLOCATION.ALLOCATIONID
            from
            MALLOCATION 
            WHERE temp:newid.ALLOCATION=MALLOCATION.ALLOCATIONNAME
";
        /// <summary>
        /// The subquery pairs each party and OU from the party-account table with the duty
        /// transaction type of its tax type details, plus the detail's class id. The update keeps
        /// the pairing that matches the row's party, its OU and the class chosen from TYPEOFIMPORT
        /// by the same CASE as the business type update. Needs PARTYAGENTID and OUID in their final
        /// state. Several branches or tax details can match, and one TRANSACTIONTYPEID is then
        /// applied without a defined choice. No match leaves -1, which in turn stops the account
        /// update from matching.
        /// </summary>
        public const string UPDATE_ERP_IP_FIN_DATA_TAXTRANSACTIONTYPEID = @"update temp:newid 
                set TAXTRANSACTIONTYPEID=sub.TRANSACTIONTYPEID
                from(
                  SELECT b.PartyId as PartyId,
                  f.TRANSACTIONTYPEID as TRANSACTIONTYPEID ,e.partybranchcode as PartyBranchCode,d.BIZTRANSACTIONCLASSID,A.OuId
            FROM   mpartyaccountou a,
                   mparty b,
                   MPARTYTAXTYPE c,
                   MPARTYTAXTYPEDETAIL d,mpartyBRANCH e, MTRANSACTIONTYPE f
            WHERE  A.partyid = b.partyid
                   AND A.taxtypeid = c.PARTYTAXTYPEID
                   AND c.PARTYTAXTYPEID = d.PARTYTAXTYPEID and a.partybranchid=e.partybranchid and d.DUTYTRANSACTIONTYPEID=f.TRANSACTIONTYPEID
                    )sub
             where 1=1
             and temp:newid.PARTYAGENTID=sub.PartyId
             and temp:newid.oUId=sub.ouid
             AND CASE WHEN temp:newid.TYPEOFIMPORT='SALE RETURN' THEN -1799999903 ELSE  -1799999904 END =sub.BIZTRANSACTIONCLASSID
";

        /// <summary>
        /// Needs ITEMID and TAXTRANSACTIONTYPEID set. For each item's material account and
        /// transaction type, the CASE on MTRANSACTIONTYPE.TYPE picks the account column. The same
        /// CASE, repeated in the join, fetches that account's code from Maccount. Example: TYPE 3
        /// uses SALESRETURNACCOUNTID, and TYPE 1 uses SALESACCOUNTID. Types 0 and 5 yield -1, and a
        /// TYPE outside 0 to 9 yields null, so those rows find no account unless one exists with id
        /// -1. They keep ACCOUNTID -1 and are dropped from posting. MMATERIALACCOUNT adds no
        /// columns; the join only requires the material account to exist there.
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
        /// The CASE turns the payment mode code into a fixed instrument id, and the statement
        /// copies that instrument's id and account. A code not listed maps to -1, which matches
        /// only an instrument stored under id -1; otherwise both columns stay -1. The posting
        /// selects do not filter on these columns, so an unresolved instrument still reaches the
        /// detail rows.
        /// </summary>
        public const string UPDATE_ERP_IP_FIN_DATA_INSTRUMENT = @"update temp:newid 
          set INSTRUMENTID=MINSTRUMENT.INSTRUMENTID,INSTRUMENTACCOUNTID=MINSTRUMENT.ACCOUNTID
           from
           MINSTRUMENT 
           WHERE CASE temp:newid.INSTRUMENT 
           WHEN 'PMCC'  THEN -1499999999 
           WHEN 'PMCS'  THEN -1500000000 
           WHEN 'PMDD'  THEN -1499999998 
           WHEN 'PMAD'  THEN -1499999993  
           WHEN 'PMOT'  THEN -1499999996  
           ELSE -1 END =MINSTRUMENT.INSTRUMENTID
";
        /// <summary>
        /// SELECT INTO builds the target with the work table's full column set, so the target name
        /// must not exist yet. The upper-case and lower-case tokens must resolve to different table
        /// names for the copy to succeed.
        /// </summary>
        public const string COPY_TEMP_TABLE_TO_PHYSICALTABLE = @"Select * into TEMP:newid from temp:newid";
        /// <summary>
        /// Copies in the reverse direction under the same rule: the target table must not exist
        /// beforehand.
        /// </summary>
        public const string COPY_PHYSICALTABLE_TABLE_TO_TEMPTABLE = @"Select * into temp:newid from  TEMP:newid";
        /// <summary>
        /// Drops the table named by the :tableid token, and raises an error if that table does not
        /// exist.
        /// </summary>
        public const string DROP_TABLE_DUMP = @"DROP TABLE TEMP:tableid";

        /// <summary>
        /// Returns one header row per group of the descriptive and resolved id columns. Lines of
        /// one bill that differ only in amounts or remarks collapse into one row, but lines that
        /// differ elsewhere, such as in ALLOCATIONID, give separate headers for the same document
        /// number. MAX(DOCUMENTAMOUNT) works because each line repeats the bill total.
        /// PATIENTAMOUNT here is the largest PATIENTPAID, and REMARKS keeps the greatest string.
        /// The ISNULL on MMHEADPARTYAGENTID appears the same way in SELECT and GROUP BY, as
        /// grouping requires. Rows with any of the six key ids at -1 are excluded.
        /// </summary>
        public const string GET_UPDATED_RECORD_TO_POST = @" SELECT  
                       -- ID,
                 MRDNO,
                 CATEGORY,
                 SUBCATEGORY,
                 REFERENCENUMBER,
                 DOCUMENTNUMBER,
                 DOCUMENTDATE,
                 MAX(DOCUMENTAMOUNT) as DOCUMENTAMOUNT,
                -- MAX(DOCUMENTAMOUNT)-SUM(PATIENTPAID) as    INSURANCEAMOUNT,
                 MAX(INSURANCEAMOUNT) as    INSURANCEAMOUNT,
                 MAX(PATIENTPAID) as PATIENTAMOUNT,
                 MAX(DISCOUNT) as DISCOUNT,
                 BILLERNAME,
                 MAX(REMARKS) as REMARKS,
                 ALLOCATION,
                 OU,
                 TYPEOFIMPORT,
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
            where ouid<>-1 and periodid<>-1 and partyagentid<>-1 and Itemid<>-1 and Biztypeid<>-1 and accountid<>-1
                 group by   
                  MRDNO,
                 CATEGORY,
                 SUBCATEGORY,
                 REFERENCENUMBER,
                 DOCUMENTNUMBER,
                 DOCUMENTDATE,     
                 BILLERNAME,
                 -- REMARKS,
                 ALLOCATION,
                 OU,
                 TYPEOFIMPORT,
                 CONTACTID,
                 PARTYAGENTID,
                 PARTYBRANCHID,
                 BILLTOADDERESSID,
                 ISNULL(MMHEADPARTYAGENTID,-1),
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
";
        /// <summary>
        /// Returns one line per qualifying row, using the same six-id filter as the header select
        /// so both see the same rows. When INSURANCEAMOUNT is 0, each line carries its own
        /// PATIENTPAID in both amount columns. Otherwise only the first line of a document, ordered
        /// by ItemId after the WHERE filter, gets the totals, and the other lines get 0. Example: a
        /// bill of 1000 with insurance 600 on three lines gives PATIENTPAID 1000 and
        /// INSTRUMENTAMOUNT 400 on the lowest-ItemId line, and 0 on the other two. When ItemIds are
        /// equal, which line comes first is not defined.
        /// </summary>
        public const string GET_UPDATED_RECORD_TO_DETAIL_POST = @" SELECT  
             DOCUMENTNUMBER,
             ITEMID,
             ITEMCODE,
             PURCHASEUOMID,
             ITEMISSTOCKPOSTING,
             ITEMNAME ,      
             ACCOUNTID,
             ACCOUNTCODE,
             INSTRUMENTID,
             INSTRUMENTACCOUNTID,  
	             -- case when INSURANCEAMOUNT=0 then  PATIENTPAID  else    DOCUMENTAMOUNT end  as PATIENTPAID,  
	            -- case when INSURANCEAMOUNT=0 then  PATIENTPAID  else    b.PATIENTAMOUNT  end  as INSTRUMENTAMOUNT  
             case when INSURANCEAMOUNT=0 then  PATIENTPAID  else  case when row_number() over(partition by  DOCUMENTNUMBER order by   DOCUMENTNUMBER,ItemId)=1 then   DOCUMENTAMOUNT  else 0 end end  as PATIENTPAID,    
             case when INSURANCEAMOUNT=0 then  PATIENTPAID  else  case when row_number() over(partition by  DOCUMENTNUMBER order by   DOCUMENTNUMBER,ItemId)=1 then   PATIENTAMOUNT   else 0 end end  as INSTRUMENTAMOUNT  

          FROM   temp:newid    
             where ouid<>-1 and periodid<>-1 and partyagentid<>-1 and Itemid<>-1 and Biztypeid<>-1 and accountid<>-1
";
        /// <summary>
        /// Header select for the advance table, which has no MMHEADPARTYAGENTID column. Unlike the
        /// main header select, it does not require PARTYAGENTID, it groups by REMARKS, and it
        /// derives amounts from a sum. INSURANCEAMOUNT is the largest amount minus the total paid.
        /// Example: one advance row of 500 gives DOCUMENTAMOUNT 500, PATIENTAMOUNT 500 and
        /// INSURANCEAMOUNT 0. Two grouped rows of 500 and 300 give 500, 800 and -300.
        /// </summary>
        public const string GET_UPDATED_RECORD_TO_POST_FOR_BI_ADV_HDR_DTL = @" SELECT  
                    -- ID,
                MRDNO,
                CATEGORY,
                SUBCATEGORY,
                REFERENCENUMBER,
                DOCUMENTNUMBER,
                DOCUMENTDATE,
                MAX(DOCUMENTAMOUNT) as DOCUMENTAMOUNT,
                MAX(DOCUMENTAMOUNT)-SUM(PATIENTPAID) as    INSURANCEAMOUNT,
                SUM(PATIENTPAID) as PATIENTAMOUNT,
                MAX(DISCOUNT) DISCOUNT,
                BILLERNAME,
                REMARKS,
                ALLOCATION,
                OU,
                TYPEOFIMPORT,
                CONTACTID,
                PARTYAGENTID,
                PARTYBRANCHID,
                BILLTOADDERESSID,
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
                where ouid<>-1 and periodid<>-1 and Itemid<>-1 and Biztypeid<>-1 and accountid<>-1
                group by   
                MRDNO,
                CATEGORY,
                SUBCATEGORY,
                REFERENCENUMBER,
                DOCUMENTNUMBER,
                DOCUMENTDATE,
                BILLERNAME,
                REMARKS,
                ALLOCATION,
                OU,
                TYPEOFIMPORT,
                CONTACTID,
                PARTYAGENTID,
                PARTYBRANCHID,
                BILLTOADDERESSID,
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
";
        /// <summary>
        /// Finds the TMMHEAD row by document number and business type, then writes its documentid
        /// onto every ERP_IP_FIN_DATA row with that BILL_NUM. Once DOCUMENTID is no longer -1,
        /// those rows fall outside the fetch filter. The :documentnumber and :id values sit inside
        /// quotes, but :biztypeid does not, so it must be numeric text. With no matching header
        /// nothing changes, and the rows are fetched again next run.
        /// </summary>
        public const string UPDATE_DOCUMENTID_IN_UPDATE_ERP_IP_FIN_DATA = @"UPDATE ERP_IP_FIN_DATA SET DOCUMENTID=TMMHEAD.documentid FROM TMMHEAD WHERE 1=1 AND TMMHEAD.DOCUMENTNUMBER=':documentnumber' and TMMHEAD.BIZTRANSACTIONTYPEID=:biztypeid and BILL_NUM=':id'";
        /// <summary>
        /// Performs the same write-back for ERP_OP_FIN_DATA, so :documentnumber and :biztypeid must
        /// come from the header created from that table's rows.
        /// </summary>
        public const string UPDATE_DOCUMENTID_IN_UPDATE_ERP_OP_FIN_DATA = @"UPDATE ERP_OP_FIN_DATA SET DOCUMENTID=TMMHEAD.documentid FROM TMMHEAD WHERE 1=1 AND TMMHEAD.DOCUMENTNUMBER=':documentnumber' and TMMHEAD.BIZTRANSACTIONTYPEID=:biztypeid and BILL_NUM=':id'";
        /// <summary>
        /// Performs the same write-back for ERP_IP_FIN_DATA_CANC. Its fetch sets TYPEOFIMPORT to
        /// 'SALE RETURN', so :biztypeid must be the type resolved for the return class.
        /// </summary>
        public const string UPDATE_DOCUMENTID_IN_UPDATE_ERP_IP_FIN_DATA_CANC = @"UPDATE ERP_IP_FIN_DATA_CANC SET DOCUMENTID=TMMHEAD.documentid FROM TMMHEAD WHERE 1=1 AND TMMHEAD.DOCUMENTNUMBER=':documentnumber' and TMMHEAD.BIZTRANSACTIONTYPEID=:biztypeid and BILL_NUM=':id'";
        /// <summary>
        /// Performs the same write-back for ERP_OP_FIN_DATA_CANC, keyed on BILL_NUM like the other
        /// bill tables.
        /// </summary>
        public const string UPDATE_DOCUMENTID_IN_UPDATE_ERP_OP_FIN_DATA_CANC = @"UPDATE ERP_OP_FIN_DATA_CANC SET DOCUMENTID=TMMHEAD.documentid FROM TMMHEAD WHERE 1=1 AND TMMHEAD.DOCUMENTNUMBER=':documentnumber' and TMMHEAD.BIZTRANSACTIONTYPEID=:biztypeid and BILL_NUM=':id'";
        /// <summary>
        /// Write-back for advances, keyed on BVD_ADVANCE_NUM, the column the advance fetch maps to
        /// DOCUMENTNUMBER.
        /// </summary>
        public const string UPDATE_DOCUMENTID_IN_UPDATE_BI_ADV_HDR_DTL = @"UPDATE BI_ADV_HDR_DTL SET DOCUMENTID=TMMHEAD.documentid FROM TMMHEAD WHERE 1=1 AND TMMHEAD.DOCUMENTNUMBER=':documentnumber' and TMMHEAD.BIZTRANSACTIONTYPEID=:biztypeid and BVD_ADVANCE_NUM=':id'";

        /// <summary>
        /// Has the same column set as the IP fetch, minus the insurer lookup: SUBCATEGORY is
        /// SUBCAT_DESC, and there is no MMHEADPARTYAGENTNAME column. ITEMCODE joins the two codes
        /// with a dash, so 'A' and '12' give 'A-12'; a null part makes it null, and then no item
        /// matches. REMARKS adds the surgery date in style 105 (dd-mm-yyyy), then style 108
        /// (hh:mi:ss) with no space between them. Under the default null-concatenation setting, a
        /// null SURGERY_DATE makes the whole REMARKS null.
        /// </summary>
        public const string GET_ERP_OP_FIN_DATA = @"SELECT  ID                                                                                                                                           AS ID,
                MRD_NO                                                                                                                                                 AS MRDNO,
                CATEGORY                                                                                                                                               AS CATEGORY,
                SUBCAT_DESC                                                                                                                                            AS SUBCATEGORY,
                SERVICE_NUM                                                                                                                                            AS REFERENCENUMBER,
                BILL_NUM                                                                                                                                               AS DOCUMENTNUMBER,
                BILL_DATE                                                                                                                                              AS DOCUMENTDATE,
                BILL_TOT_AMT                                                                                                                                           AS DOCUMENTAMOUNT,
                ISNULL(TPA_AMT,0)                                                                                                                                      AS INSURANCEAMOUNT,
                BILL_TOT_AMT - ISNULL(TPA_AMT  ,0)                                                                                                                     AS PATIENTAMOUNT,
                WAIVER_AMT                                                                                                                                             AS DISCOUNT,
                BILLER_NAME                                                                                                                                            AS BILLERNAME,
                MAJOR_CD+'-'+MINOR_CD                                                                                                                                  AS ITEMCODE,
                ISNULL(SERVICE_EMR_DESC, '') + ' ' + CONVERT(VARCHAR(20), SURGERY_DATE, 105) + '' + CONVERT(VARCHAR(20), SURGERY_DATE, 108) + ' ' + ISNULL(IP_NUM, '') AS REMARKS,
                DOCTOR                                                                                                                                                 AS ALLOCATION,
                BILL_LOCATION                                                                                                                                          AS OU,
		                --Done by Arun on 22-Nov-2023 As per Asked by Mohan All ERP_OP_FIN_DATA WILL BE SALES INVOICE

		                -- CASE WHEN  BILL_STATUS ='BICA' THEN 'SALE RETURN' ELSE 'SALES INVOICE' END                                                                             AS TYPEOFIMPORT,
		                'SALES INVOICE'                                                                                                                                  AS TYPEOFIMPORT,

                [MODE OF PAYMENT]                                                                                                                                      AS INSTRUMENT,
                ISNULL([PATIENT PAID] ,0)  AS PATIENTPAID,
                -1 AS CONTACTID,
                -1 AS PARTYAGENTID,
                -1 AS MMHEADPARTYAGENTID,
                -1 AS PARTYBRANCHID,
                -1 as BILLTOADDERESSID,
                -1 AS OUID,
                -1 as OUCURRENCYID,
                -1 AS PERIODID,
                -1 as BIZTYPECLASSID,
                -1 AS BIZTYPEID,
                -1 AS STOREID,
                -1 AS OTHERCHARGEID,
                -1 AS ADDITIONALCHARGEID,
                1 AS ACCOUNTPOSTTYPE,

                -1 AS ITEMID,
                -1 as PURCHASEUOMID,
                1 as ITEMISSTOCKPOSTING,
            'xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx' as ITEMNAME,
                -1 AS ALLOCATIONID,
            -1 as TAXTRANSACTIONTYPEID,
            -1 as ACCOUNTID,
            'XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX' as ACCOUNTCODE,
	            -1 AS INSTRUMENTID,
            -1 AS INSTRUMENTACCOUNTID                        
                into temp:newid
	                FROM   ERP_OP_FIN_DATA
	                WHERE  DOCUMENTID = -1 and cast( BILL_DATE as date)>=cast('01-Feb-1900' as date)
";
        /// <summary>
        /// Uses the same columns as the OP fetch, but TYPEOFIMPORT is 'SALE RETURN', which steers
        /// the business type and tax type updates to the return class id. Amounts are copied as
        /// stored, with no sign change, so BILL_TOT_AMT 1000 and TPA_AMT 600 still give
        /// PATIENTAMOUNT 400.
        /// </summary>
        public const string GET_ERP_IP_FIN_DATA_CANC = @"SELECT  ID                                                                                                                                           AS ID,
            MRD_NO                                                                                                                                                 AS MRDNO,
            CATEGORY                                                                                                                                               AS CATEGORY,
            SUBCAT_DESC                                                                                                                                            AS SUBCATEGORY,
            SERVICE_NUM                                                                                                                                            AS REFERENCENUMBER,
            BILL_NUM                                                                                                                                               AS DOCUMENTNUMBER,
            BILL_DATE                                                                                                                                              AS DOCUMENTDATE,
            BILL_TOT_AMT                                                                                                                                           AS DOCUMENTAMOUNT,
            ISNULL(TPA_AMT,0)                                                                                                                                      AS INSURANCEAMOUNT,
            BILL_TOT_AMT - ISNULL(TPA_AMT  ,0)                                                                                                                     AS PATIENTAMOUNT,
            WAIVER_AMT                                                                                                                                             AS DISCOUNT,
            BILLER_NAME                                                                                                                                            AS BILLERNAME,
            MAJOR_CD+'-'+MINOR_CD                                                                                                                                  AS ITEMCODE,
            ISNULL(SERVICE_EMR_DESC, '') + ' ' + CONVERT(VARCHAR(20), SURGERY_DATE, 105) + '' + CONVERT(VARCHAR(20), SURGERY_DATE, 108) + ' ' + ISNULL(IP_NUM, '') AS REMARKS,
            DOCTOR                                                                                                                                                 AS ALLOCATION,
            BILL_LOCATION                                                                                                                                          AS OU,
            'SALE RETURN'                                                                                                                                          AS TYPEOFIMPORT,
            [MODE OF PAYMENT]                                                                                                                                      AS INSTRUMENT,
            ISNULL([PATIENT PAID] ,0)  AS PATIENTPAID,
            -1 AS CONTACTID,
            -1 AS PARTYAGENTID,
            -1 AS MMHEADPARTYAGENTID,
            -1 AS PARTYBRANCHID,
            -1 as BILLTOADDERESSID,
            -1 AS OUID,
            -1 as OUCURRENCYID,
            -1 AS PERIODID,
            -1 as BIZTYPECLASSID,
            -1 AS BIZTYPEID,
            -1 AS STOREID,
            -1 AS OTHERCHARGEID,
            -1 AS ADDITIONALCHARGEID,
             1 AS ACCOUNTPOSTTYPE,

            -1 AS ITEMID,
            -1 as PURCHASEUOMID,
             1 as ITEMISSTOCKPOSTING,
            'xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx' as ITEMNAME,
            -1 AS ALLOCATIONID,
            -1 as TAXTRANSACTIONTYPEID,
            -1 as ACCOUNTID,
            'XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX' as ACCOUNTCODE,
	            -1 AS INSTRUMENTID,
            -1 AS INSTRUMENTACCOUNTID                        
            into temp:newid
	             FROM   ERP_IP_FIN_DATA_CANC
	             WHERE  DOCUMENTID = -1 and cast( BILL_DATE as date)>=cast('01-Feb-1900' as date)
";
        /// <summary>
        /// Builds the same columns with TYPEOFIMPORT 'SALE RETURN', from ERP_OP_FIN_DATA_CANC. Only
        /// rows with DOCUMENTID -1 and a BILL_DATE on or after the fixed lower bound are copied,
        /// and the cast to date drops any time part before the comparison.
        /// </summary>
        public const string GET_ERP_OP_FIN_DATA_CANC = @"SELECT  ID                                                                                                                                           AS ID,
              MRD_NO                                                                                                                                                 AS MRDNO,
              CATEGORY                                                                                                                                               AS CATEGORY,
              SUBCAT_DESC                                                                                                                                            AS SUBCATEGORY,
              SERVICE_NUM                                                                                                                                            AS REFERENCENUMBER,
              BILL_NUM                                                                                                                                               AS DOCUMENTNUMBER,
              BILL_DATE                                                                                                                                              AS DOCUMENTDATE,
              BILL_TOT_AMT                                                                                                                                           AS DOCUMENTAMOUNT,
              ISNULL(TPA_AMT,0)                                                                                                                                      AS INSURANCEAMOUNT,
              BILL_TOT_AMT - ISNULL(TPA_AMT  ,0)                                                                                                                     AS PATIENTAMOUNT,
              WAIVER_AMT                                                                                                                                             AS DISCOUNT,
              BILLER_NAME                                                                                                                                            AS BILLERNAME,
             MAJOR_CD+'-'+MINOR_CD                                                                                                                                   AS ITEMCODE,
              ISNULL(SERVICE_EMR_DESC, '') + ' ' + CONVERT(VARCHAR(20), SURGERY_DATE, 105) + '' + CONVERT(VARCHAR(20), SURGERY_DATE, 108) + ' ' + ISNULL(IP_NUM, '') AS REMARKS,
              DOCTOR                                                                                                                                                 AS ALLOCATION,
              BILL_LOCATION                                                                                                                                          AS OU,
              'SALE RETURN'                                                                                                                                          AS TYPEOFIMPORT,
              [MODE OF PAYMENT]                                                                                                                                      AS INSTRUMENT,
              ISNULL([PATIENT PAID] ,0)  AS PATIENTPAID,
              -1 AS CONTACTID,
              -1 AS PARTYAGENTID,
              -1 AS MMHEADPARTYAGENTID,
              -1 AS PARTYBRANCHID,
              -1 as BILLTOADDERESSID,
              -1 AS OUID,
              -1 as OUCURRENCYID,
              -1 AS PERIODID,
              -1 as BIZTYPECLASSID,
              -1 AS BIZTYPEID,
              -1 AS STOREID,
              -1 AS OTHERCHARGEID,
              -1 AS ADDITIONALCHARGEID,
               1 AS ACCOUNTPOSTTYPE,

              -1 AS ITEMID,
              -1 as PURCHASEUOMID,
               1 as ITEMISSTOCKPOSTING,
             'xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx' as ITEMNAME,
              -1 AS ALLOCATIONID,
             -1 as TAXTRANSACTIONTYPEID,
             -1 as ACCOUNTID,
             'XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX' as ACCOUNTCODE,
              -1 AS INSTRUMENTID,
              -1 AS INSTRUMENTACCOUNTID                        
              into temp:newid
               FROM   ERP_OP_FIN_DATA_CANC 
               WHERE  DOCUMENTID = -1 and cast( BILL_DATE as date)>=cast('01-Feb-1900' as date)
";

        /// <summary>
        /// Fills the bill-style column set with fixed values ('NONE' category and allocation,
        /// 'ADVANCE' item code and type, zero insurance and discount), so the shared updates can
        /// run on advances. DOCUMENTAMOUNT, PATIENTAMOUNT and PATIENTPAID all come from
        /// BVD_ADVANCE_AMT, and a null amount counts as 0 only in PATIENTPAID. ITEMID resolves only
        /// if MITEM holds the item code 'ADVANCE'. Without MMHEADPARTYAGENTID, the main header
        /// select cannot read this table.
        /// </summary>
        public const string GET_BI_ADV_HDR_DTL = @"SELECT ID                                                              AS ID,
             BVH_MR_NUM                                                              AS MRDNO,
             'NONE'                                                                  AS CATEGORY,
             'NONE'                                                                  AS SUBCATEGORY,
             ''                                                                      AS REFERENCENUMBER,
             BVD_ADVANCE_NUM                                                         AS DOCUMENTNUMBER,
             BVH_ADVANCE_DT                                                          AS DOCUMENTDATE,
             BVD_ADVANCE_AMT                                                         AS DOCUMENTAMOUNT,
             0.0000                                                                  AS INSURANCEAMOUNT,
             BVD_ADVANCE_AMT                                                         AS PATIENTAMOUNT,
             0.0000                                                                  AS DISCOUNT,
             ''                                                                      AS BILLERNAME,
             'ADVANCE'                                                               AS ITEMCODE,
             ''                                                                      AS REMARKS,
             'NONE'                                                                  AS ALLOCATION,
             BVH_LOCATION_CD                                                         AS OU,
             'ADVANCE'                                                               AS TYPEOFIMPORT,
             [BVD_ADVANCE_MODE]                                                      AS INSTRUMENT,
              ISNULL([BVD_ADVANCE_AMT] ,0)                                           AS PATIENTPAID,
             -1                                                                      AS CONTACTID,
             -1                                                                      AS PARTYAGENTID,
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
             1                                                                       AS ACCOUNTPOSTTYPE,
             -1                                                                      AS ITEMID,
             -1                                                                      AS PURCHASEUOMID,
             1                                                                       AS ITEMISSTOCKPOSTING,
             'XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX' AS ITEMNAME,
             -1                                                                      AS ALLOCATIONID,
             -1                                                                      AS TAXTRANSACTIONTYPEID,
             -1                                                                      AS ACCOUNTID,
             'XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX'                              AS ACCOUNTCODE,
             -1 AS INSTRUMENTID,
             -1 AS INSTRUMENTACCOUNTID                        
             INTO TEMP:newid
              FROM   BI_ADV_HDR_DTL
              WHERE  DOCUMENTID = -1 and cast( BVH_ADVANCE_DT as date)>=cast('01-Feb-1900' as date)
";

        /// <summary>
        /// Uses the same OU and period match as the bill version, but its CASE yields one fixed
        /// class id. Every row therefore gets the type configured for that class in its OU and
        /// period. Needs OUID and PERIODID set first.
        /// </summary>
        public const string UPDATE_BI_ADV_HDR_DTL_BIZTYPEID = @"update temp:newid 
           set ACCOUNTPOSTTYPE=MBIZTRANSACTIONTYPE.ACCOUNTPOSTTYPE, STOREID=MBIZTRANSACTIONTYPE.STOREID, BIZTYPECLASSID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID, BIZTYPEID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID,OTHERCHARGEID=MBIZTRANSACTIONTYPE.OTHERCHARGEID,ADDITIONALCHARGEID=MBIZTRANSACTIONTYPE.ADDITIONALCHARGEID
            from
            MBIZTRANSACTIONTYPE 
            WHERE temp:newid.OUID=MBIZTRANSACTIONTYPE.OUID 
            AND temp:newid.PERIODID=MBIZTRANSACTIONTYPE.PERIODID 
            AND CASE WHEN temp:newid.TYPEOFIMPORT='ADVANCE' THEN -1399999817 ELSE  -1399999817 END =MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID
";
        /// <summary>
        /// Sets every advance row's party and bill-to address from the party configured on its
        /// business type, with no category test. It must run after the business type update,
        /// because a BIZTYPEID of -1 matches only a type stored under id -1.
        /// </summary>
        public const string UPDATE_BI_ADV_HDR_DTL_PARTYAGENTID = @"update temp:newid 
            set PARTYAGENTID=MBIZTRANSACTIONTYPE.PARTYID,BILLTOADDERESSID=MPARTY.DEFAULTADDRESSID
             from
             MBIZTRANSACTIONTYPE,MPARTY 
             WHERE temp:newid.BIZTYPEID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID AND MBIZTRANSACTIONTYPE.PARTYID=MPARTY.PARTYID 
";

        /// <summary>
        /// Builds a smaller column set: voucher columns instead of document ones, MRDNUMBER instead
        /// of MRDNO, and no party, item or tax columns, so only the refund updates apply to this
        /// table. Rows are taken while VOUCHERID is -1. The ACCOUNTCODE literal sets that column's
        /// width for the later account code update.
        /// </summary>
        public const string BI_REFUND_ERP = @"  SELECT ID                                                            AS ID, 
           BFH_MR_NUM                                                             AS MRDNUMBER,
          ''                                                                      AS REFERENCENUMBER, 
          BFH_REFUND_NUM                                                          AS VOUCHERNUMBER, 
          BFH_REFUND_DT                                                           AS VOUCHERDATE, 
          BFH_REFUND_AMT                                                          AS VOUCHERAMOUNT,  
          BFH_LOCATION_CD                                                         AS OU, 
          [BRD_PAYMENT_MODE]                                                      AS INSTRUMENT,  
          -1                                                                      AS OUID, 
          -1                                                                      AS OUCURRENCYID, 
          -1                                                                      AS PERIODID, 
          -1                                                                      AS BIZTYPECLASSID, 
          -1                                                                      AS BIZTYPEID, 
          -1                                                                      AS ACCOUNTID, 
          'XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX'                              AS ACCOUNTCODE, 
          -1                                                                      AS INSTRUMENTID 
     
          INTO TEMP:newid 
           FROM   BI_REFUND_ERP A 
           WHERE  VOUCHERID = -1 and cast( BFH_REFUND_DT as date)>=cast('01-Feb-1900' as date) 
";

        /// <summary>
        /// Performs the same OU lookup as the bill flow, matching BFH_LOCATION_CD through the OU
        /// column. It must come before the refund business type update, which reads OUID.
        /// </summary>
        public const string UPDATE_BI_REFUND_ERP_OUID = @"update temp:newid 
          set OUID=MORGANIZATIONUNIT.OUID, OUCURRENCYID = MORGANIZATIONUNIT.currencyid 
           from
           MORGANIZATIONUNIT 
           WHERE temp:newid.OU=MORGANIZATIONUNIT.ORGANIZATIONUNITSHORTNAME 
";
        /// <summary>
        /// Looks up the period on VOUCHERDATE, with the same inclusive range and the same exclusion
        /// of period -1 as the bill flow.
        /// </summary>
        public const string UPDATE_BI_REFUND_ERP_PERIOID = @"update temp:newid 
          set PERIODID=MPERIOD.PERIODID
           from
           MPERIOD 
           WHERE temp:newid.VOUCHERDATE BETWEEN MPERIOD.FROMDATE AND MPERIOD.TODATE AND MPERIOD.PERIODID<>-1  
";
        /// <summary>
        /// Matches MBIZTRANSACTIONTYPE.BIZTRANSACTIONID, not the class id used by the bill updates,
        /// against one fixed value, and takes only the class and type ids. Needs OUID and PERIODID
        /// resolved first.
        /// </summary>
        public const string UPDATE_BI_REFUND_ERP_BIZTYPEID = @"update temp:newid 
            set BIZTYPECLASSID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID, BIZTYPEID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID
             from
             MBIZTRANSACTIONTYPE 
             WHERE temp:newid.OUID=MBIZTRANSACTIONTYPE.OUID 
             AND temp:newid.PERIODID=MBIZTRANSACTIONTYPE.PERIODID 
             AND MBIZTRANSACTIONTYPE.BIZTRANSACTIONID=-1499999890
";
        /// <summary>
        /// Uses the same code-to-instrument mapping as the bill instrument update, but writes the
        /// instrument's account into ACCOUNTID, the column the refund post select requires. An
        /// unlisted code leaves ACCOUNTID -1, which drops the row from posting.
        /// </summary>
        public const string UPDATE_BI_REFUND_ERP_INSTRUMENT = @"update temp:newid 
          set INSTRUMENTID=MINSTRUMENT.INSTRUMENTID,ACCOUNTID=MINSTRUMENT.ACCOUNTID
           from
           MINSTRUMENT 
           WHERE CASE temp:newid.INSTRUMENT 
           WHEN 'PMCC'  THEN -1499999999 
           WHEN 'PMCS'  THEN -1500000000 
           WHEN 'PMDD'  THEN -1499999998 
           WHEN 'PMAD'  THEN -1499999993  
           WHEN 'PMOT'  THEN -1499999996           
           ELSE -1 END =MINSTRUMENT.INSTRUMENTID
";
        /// <summary>
        /// Must run after the instrument update, since it looks up the code of the account that
        /// update set. When ACCOUNTID is unresolved, ACCOUNTCODE keeps the literal from the fetch.
        /// </summary>
        public const string UPDATE_BI_REFUND_ERP_ACCOUNTCODE = @"update temp:newid 
            set ACCOUNTCODE=MACCOUNT.ACCOUNTCODE
             from
             MACCOUNT 
             WHERE temp:newid.ACCOUNTID=MACCOUNT.ACCOUNTID
";

        /// <summary>
        /// Writes the TVOUCHER id, found by voucher number and business type, onto the refund row.
        /// Unlike the bill write-backs, it targets a single row by ID, so :id must be the ID
        /// returned by the refund post select.
        /// </summary>
        public const string UPDATE_DOCUMENTID_IN_UPDATE_BI_REFUND_ERP = @"UPDATE BI_REFUND_ERP SET VOUCHERID=TVOUCHER.VOUCHERID FROM TVOUCHER WHERE 1=1 AND TVOUCHER.VOUCHERNUMBER=':vouchernumber' and TVOUCHER.BIZTRANSACTIONTYPEID=:biztypeid and ID=':id'";

        /// <summary>
        /// Returns refund rows without grouping, one per source ID. It keeps only rows whose OU,
        /// period, business type and account were all resolved, and it includes ID so each row can
        /// be passed back to the write-back.
        /// </summary>
        public const string GET_UPDATED_RECORD_TO_POST_FOR_BI_REFUND_ERP = @"SELECT  
               ID,
              MRDNUMBER,
              REFERENCENUMBER,
              VOUCHERNUMBER,
              VOUCHERDATE,
              VOUCHERAMOUNT,

              OUID,
              OUCURRENCYID,
              PERIODID,
              BIZTYPECLASSID,
              BIZTYPEID,
              ACCOUNTID,
              ACCOUNTCODE,
              INSTRUMENTID
             FROM   temp:newid 
             where ouid<>-1 and periodid<>-1 and Biztypeid<>-1 and accountid<>-1
";

    }
}
