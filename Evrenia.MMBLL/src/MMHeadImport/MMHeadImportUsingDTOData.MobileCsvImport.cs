/*
 * Imports a CSV of documents into MMHead records. The run is logged in MIMPORTSTATUS, and a
 * GUID-named copy of DUMPINVOICE is filled from the file. One committed SQL statement per lookup,
 * in MSSQL or Oracle dialect, then turns that table's code columns into master-data ids. Lock
 * expressions run against the table next; any hits go to a log folder and end the run with status
 * 3. Otherwise the staged rows, read in ID order, are paired by index with the CSV records to
 * build documents that are grouped, merged, charged and saved one by one. A shared mutex
 * serialises runs, and cleanup drops the table and clears class-level lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.LoggingDAL;
using Evrenia.FrameworkDAL.Poco.Lock;
using Evrenia.MMBLL.MMHead;
using TalraVia.DTO.Lot;
using TalraVia.DTO.LotDetail;
using TalraVia.DTO.MMHead;
using LumenWorks.Framework.IO.Csv;
using Omu.ValueInjecter;

namespace Evrenia.MMBLL.MMHeadImport
{
    ///<summary>
    /// Provide general function for implementing Business logic functionality
    ///</summary>
    public partial class MMHeadImportUsingDTOData
    {

        /// <summary>
        /// Returns the save report built document by document and also writes it to IMPORT.txt in
        /// the run's log folder. FileName is resolved under AttachmentFolder beneath the configured
        /// LogPath. The caller's LoginDTO is changed along the way: its transaction flag, WorkOUId
        /// and WorkPeriodId. After the call those fields hold values taken from the processed
        /// documents rather than the caller's originals. Validation failures and other errors reach
        /// the caller as exceptions after the current DAL objects are rolled back.
        /// </summary>
        private string MMHeadCsvMobileImport(string FileName, LoginDTO LoginDTO)
        {
            // Holds the DAL object for the staging statements. It is replaced before almost every
            // statement, so the catch block can roll back only the instance it holds at that
            // moment.
            IGenericLazyLoadingFrameDAL PREGenericLazyLoading = null;
            // Second DAL slot, used for the status-row updates, the validation queries and the
            // whole DTO-building and charging phase. Like the first slot it is reassigned several
            // times, and the catch rolls back whichever instance it holds last.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingTransaction = null;
            LogFrameDAL LogFileWriting = new LogFrameDAL();
            ApplicationConnection connection = new ApplicationConnection();
            // Stays empty until the GUID is generated. The finally block skips the DROP TABLE
            // while it is empty, so a failure before staging never turns the statement into a drop
            // of DUMPINVOICE itself.
            string TableId = "";
            // Receives the new MIMPORTSTATUS key. Every later status update substitutes it into
            // its WHERE clause as text, so it stays 0 only when the insert never ran.
            int eventid = 0;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            // path1 is the upload folder. path is the per-run log folder created during
            // validation; it stays empty if the run stops earlier, and both are cleared in
            // finally.
            string path1 = "";
            string path = "";

            // One BLL instance serves both the batch-grid assignment and the final Save of every
            // document.
            IMMHeadBLL mmHeadBLL = new MMHeadBLL();
            // Used only in the charge-valuation step, for both the detail and the header charge
            // values.
            MMHeadImportusingDump Dump = new MMHeadImportusingDump();
            try
            {
                // Set on the LoginDTO before any DAL object is constructed from it, so every
                // instance built below is created from a login carrying this value.
                LoginDTO.IsTransactionBeginRequired = 2;
                // Blocks until the shared mutex is free. It is released only in the innermost
                // finally at the end, so two imports sharing _sessionMutex never run their staging
                // and saving at the same time.
                _sessionMutex.WaitOne();
                // The configured LogPath is the base both for the upload folder here and for the
                // per-run log folder created during validation.
                path1 = CommonFunction.ReadValueFromCommonConfig("LogPath") + @"/AttachmentFolder/";

                string FilePath = path1 + FileName;
                // FileName comes from the caller and may contain relative segments. The check
                // throws before any database work when the combined path resolves outside path1,
                // for example with ../../x.csv.
                EnsureWithinFolder(path1, FilePath);
                // mmHeadDTOList is searched to find an existing header for a document key.
                // FinalMMHeadDTOs receives the same header objects in first-seen order and is the
                // list that every later step processes.
                List<MMHeadDTO> mmHeadDTOList = new List<MMHeadDTO>();

                List<MMHeadDTO> FinalMMHeadDTOs = new List<MMHeadDTO>();


                #region Insert in the EventLogTable

                string query = "";
                // The status row starts with zero totals and status 0. MSSQL returns the new key
                // through OUTPUT Inserted and Oracle through RETURNING INTO;
                // ExecutequeryForEventLog hands that key back as eventid.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                {
                    query = @"insert into MIMPORTSTATUS(OUID,ENTITYID,ISPREPROCESS,IMPORTTYPE,IMPORTSUBTYPEID,IMPORTFILENAME,
TOTALDOCUMENT,IMPORTEDDOCUMENT,IMPORTSTATUS,CREATEDBYID,CREATEDON,TENANTID)
Output Inserted.IMPORTSTATUSID values(:ouid,:entityid,:ispreprocess,':importtype',:importsubtypeid,':importfilename',0,0,0,:userid,getdate(),:tenantid)";
                }
                else
                {
                    query = @"insert into MIMPORTSTATUS(OUID,ENTITYID,ISPREPROCESS,IMPORTTYPE,IMPORTSUBTYPEID,IMPORTFILENAME,
TOTALDOCUMENT,IMPORTEDDOCUMENT,IMPORTSTATUS,CREATEDBYID,CREATEDON,TENANTID)
values(:ouid,:entityid,:ispreprocess,':importtype',:importsubtypeid,':importfilename',0,0,0,:userid,sysdate,:tenantid)  RETURNING IMPORTSTATUSID INTO :id";
                }

                string[] paramName = { "ouid", "entityid", "ispreprocess", "importtype", "importsubtypeid", "importfilename", "userid", "tenantid" };
                // Values line up by position with paramName. The quoted placeholders ':importtype'
                // and ':importfilename' are spliced into string literals, which is why single
                // quotes in the file name are doubled, for example o'brien.csv becomes
                // o''brien.csv.
                object[] paramValue = { LoginDTO.WorkOUId, -1899997952, 1, 0, -1, FileName == null ? null : FileName.Replace("'", "''"), LoginDTO.UserId, LoginDTO.ClientId };
                query = CommonFunction.ChangedByNamedParam(query, paramName, paramValue);
                eventid = connection.ExecutequeryForEventLog(query, LoginDTO);
                // The start time is stamped and committed in its own transaction right away, so
                // the row shows the run as started even when later steps roll back.
                query = "UPDATE MIMPORTSTATUS set STARTDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid";
                GenericLazyLoadingTransaction = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // The key is inserted as literal text rather than bound, so the statement can be
                // built with a plain string replace.
                query = query.Replace(":importstatusid", eventid.ToString());
                GenericLazyLoadingTransaction.ExceuteQuery(query, LoginDTO, null);
                GenericLazyLoadingTransaction.Commit();
                #endregion

                // A fresh GUID with its dashes removed (32 hex characters) becomes the suffix of
                // the staging table name, giving each run its own DUMPINVOICE<guid> table.
                TableId = System.Guid.NewGuid().ToString();
                TableId = TableId.Replace("-", "");
                // These names and values are applied to every staging statement and to the lock
                // expressions. The shown SQL uses only :tableid, which turns DUMPINVOICE:tableid
                // into this run's table name.
                string[] paramName1 = { "tableid", "ouid", "preiodid" };
                object[] paramValue1 = { TableId, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId };
                PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                #region Dumpinvoice
                // Creates an empty table with DUMPINVOICE's columns. The always-false 1<>1 filter
                // copies the structure but no rows, via SELECT INTO on MSSQL and CREATE TABLE AS
                // on Oracle.
                string QueryDelte = "";
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                {
                    QueryDelte = @"SELECT * INTO DUMPINVOICE:tableid from DUMPINVOICE where 1<>1";
                }
                else
                {
                    QueryDelte = @"CREATE TABLE  DUMPINVOICE:tableid AS SELECT * FROM DUMPINVOICE where 1<>1";
                }
                QueryDelte = CommonFunction.ChangedByNamedParam(QueryDelte, paramName1, paramValue1);
                PREGenericLazyLoading.ExceuteQuery(QueryDelte, LoginDTO, null);
                // Committed at once so that the table exists for the dump routine and for all the
                // lookup statements that follow.
                PREGenericLazyLoading.Commit();
                // The database-specific routine receives the file and the table suffix. Every
                // following statement reads and updates DUMPINVOICE<TableId>, and the record
                // pairing later expects one staged row per CSV record.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                {
                    DumpFileNew(FilePath, FileName, LoginDTO, TableId);
                }
                else
                {
                    DumpFileNewOracle(FilePath, FileName, LoginDTO, TableId);
                }

                #endregion

                #region Update Metadata





                // From here every code column of the staging table is turned into ids. Each
                // statement gets a new DAL object and its own commit, so a failure leaves the
                // earlier lookups applied. Order matters because later statements join on ids set
                // by earlier ones.
                string updateQuery = "";
                // Oracle has no UPDATE ... FROM, so this branch writes each lookup as MERGE ...
                // WHEN MATCHED THEN UPDATE. Staged rows without a match keep their current values.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    updateQuery = "";
                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Resolves OUCODE to OUID and the unit's currency. It must run before the
                    // transaction-type, TMMHEAD and address steps, all of which join on OUID.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
         (SELECT * from MORGANIZATIONUNIT) b
         ON(     a.OUCODE = b.ORGANIZATIONUNITCODE)       
         when matched then  
         update   set   A.OUID=B.oUID ,A.OUCURRENCYID=b.CURRENCYid 
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // A blank DELIVERYOUCODE falls back to OUCODE, and the delivery OU is read
                    // from that unit's MOULEVELSETTING row rather than from the unit itself. For
                    // example, an empty delivery code with OUCODE B1 takes DELIVERYOUID from B1's
                    // level setting.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
             (SELECT ou.ORGANIZATIONUNITCODE,ousetting.DELIVERYOUID from MORGANIZATIONUNIT ou , MOULEVELSETTING ousetting where  ou.OUID = ousetting.OUID) b
             ON(CASE WHEN (a.DELIVERYOUCODE is null or a.DELIVERYOUCODE='')  THEN  a.OUCODE ELSE a.DELIVERYOUCODE END  = b.ORGANIZATIONUNITCODE) 
             when matched then  
             update   set   A.DELIVERYOUID = b.DELIVERYOUID 
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // PERIODID has to be filled before the transaction-type merge, which matches
                    // on both the period and the OU of each staged row.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
             (SELECT * from MPERIOD) b
             ON(a.PERIODCODE = b.PERIODCODE) 
             when matched then  
             update   set   A.PERIODID = b.PERIODID 
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // PARTYID must be filled before the branch lookup, which matches on PARTYID as
                    // well as on the branch code.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
              (SELECT * from MPARTY) b
              ON(a.PARTYCODE = b.PARTYCODE) 
              when matched then  
              update   set   A.PARTYID = b.PARTYID 
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // A null or empty ship-to code is replaced by 'NONE' before the match. Blank
                    // codes are therefore joined to a party coded 'NONE' instead of comparing a
                    // null that never matches. The same rule recurs in most lookups below.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
             (SELECT * from MPARTY) b
              ON(Case when (a.SHIPTOPARTYCODE is null or a.SHIPTOPARTYCODE ='') then 'NONE' else a.SHIPTOPARTYCODE end  = b.PARTYCODE) 
             when matched then  
             update   set   A.SHIPTOPARTYID = b.PARTYID  
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // The match includes PARTYID, so the same branch code under two parties
                    // resolves per party. The branch currency is copied too and later becomes the
                    // head's CurrencyId.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
        (SELECT * from MPARTYBRANCH) b
        ON(a.PARTYBRANCHCODE = b.PARTYBRANCHCODE AND a.PARTYID=b.PARTYID  ) 
        when matched then  
        update   set   A.PARTYBRANCHID = b.PARTYBRANCHID,A.PARTYBRANCHCURRENCYID=b.CURRENCYID  
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // BIZTRANSACTIONTYPECODE picks which OU-level setting supplies the transaction
                    // id: 0 the sale-order id, 1 the sale-invoice id, 2 the receipt id. Any other
                    // code yields null and matches nothing. The chosen id must equal a transaction
                    // type of the same OU and period, whose type and class data is then copied
                    // onto the staged row by ID.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using

     (SELECT distinct d.Id,c.SALEORDERBIZTRANSACTIONID,c.SALEINVOICEBIZTRANSACTIONID,c.RECEIPTBIZTRANSACTIONID,biztype.BIZTRANSACTIONID, biztype.STOREID,biztype.OUID,biztype.PERIODID, biztype.BIZTRANSACTIONTYPECODE,biztype.BIZTRANSACTIONTYPEID,biztype.OTHERCHARGEID,biztype.ADDITIONALCHARGEID,biztype.ISBATCHCREATIONPOSSIBLE,
      biztype.ISMOVEMENTTYPE,biztype.ACCOUNTPOSTTYPE,bitypeclass.INPUTPOSTTYPE,bitypeclass.OUTPUTPOSTTYPE,bitypeclass.STOCKPOSTTYPE,bitypeclass.FROMADDRESS,bitypeclass.BIZTRANSACTIONCLASSID
      from MBIZTRANSACTIONTYPE biztype , MBIZTRANSACTIONCLASS bitypeclass, MOULEVELSETTING C,  DUMPINVOICE:tableid  d where  biztype.BIZTRANSACTIONCLASSID = bitypeclass.BIZTRANSACTIONCLASSID 
       and biztype.OUID=C.OUID and biztype.periodid=d.periodid and biztype.ouid=d.ouid and  case d.BIZTRANSACTIONTYPECODE 
                          when 0 then c.SALEORDERBIZTRANSACTIONID 
                          when 1 then c.SALEINVOICEBIZTRANSACTIONID    
                          when 2 then c.RECEIPTBIZTRANSACTIONID END
                              = biztype.BIZTRANSACTIONID  
     ) b

    ON(   A.Id=b.ID   ) 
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
   ,A.BIZTRANSACTIONCLASSID=b.BIZTRANSACTIONCLASSID 
   ,A.STOREID   = CASE WHEN (a.STORECODE IS NULL   OR   a.STORECODE='' )    THEN   b.STOREID  END 
   ,A.TOSTOREID = CASE WHEN (a.TOSTORECODE IS NULL OR   a.TOSTORECODE='')   THEN   b.STOREID  END
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();




                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Runs after the transaction-type merge on purpose. That merge nulled STOREID
                    // for rows that gave a store code, and this one writes the id of the named
                    // store. Rows without a code keep the type's default store.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
          (SELECT * from MSTORE) b
          ON(a.STORECODE = b.STORECODE AND  A.STORECODE IS NOT NULL ) 
          when matched then  
          update   set   A.STOREID = b.STOREID 
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Same two-step rule for the destination store: a blank TOSTORECODE keeps the
                    // type default set above, and a given code is resolved here.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
              (SELECT * from MSTORE) b
              ON(a.TOSTORECODE = b.STORECODE AND  A.TOSTORECODE IS NOT NULL ) 
              when matched then  
              update   set   A.TOSTOREID = b.STOREID 
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // TAXTRANSACTIONTYPEID is needed by the account lookup below, which matches on
                    // it together with ITEMID. A blank tax code has no 'NONE' fallback here and
                    // stays unresolved.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
        (SELECT * from MTRANSACTIONTYPE) b
        ON(a.TAXTYPECODE = b.TRANSACTIONTYPECODE ) 
        when matched then  
        update   set   A.TAXTRANSACTIONTYPEID = b.TRANSACTIONTYPEID 
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Besides ITEMID this copies the item flags and WEIGHT. The weight is later
                    // multiplied by the quantity to give each line's net and gross weight.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
             (SELECT * from MITEM) b
             ON(a.ITEMCODE = b.ITEMCODE ) 
             when matched then  
             update   set   A.ITEMID = b.ITEMID,a.ISBATCHSTOCK=b.ISBATCHSTOCK,a.ISUNIQUEBATCH=b.ISUNIQUEBATCH ,a.ISSTOCKPOSTING=b.ISSTOCKPOSTING,a.ITEMWEIGHT=b.WEIGHT 
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // SKU resolution with the blank-to-'NONE' rule. The read-back later turns an
                    // unresolved SKUID into -1.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
           (SELECT * from MSKU) b
           ON(case when (a.SKUCODE is null or a.SKUCODE='') then 'NONE' else a.SKUCODE END  =b.SKUCODE ) 
           when matched then  
           update   set   A.SKUID =b.SKUID 
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Only rows whose ACCOUNTCODE is 'NONE' are touched. The transaction type's
                    // TYPE picks the account column: 1, 6 and 9 sales; 2, 7 and 8 purchase; 3
                    // sales return; 4 purchase return; 0 and 5 give -1. The inner join to Maccount
                    // keeps only rows whose chosen account exists. This branch sets only the
                    // account id and leaves ACCOUNTCODE as it was.
                    updateQuery = @"merge into DUMPINVOICE:tableid xx using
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
              ON(xx.ITEMID=sub.itemid AND xx.TAXTRANSACTIONTYPEID=sub.TransactionTypeId AND xx.ACCOUNTCODE='NONE' )  
               when matched then   
               update   set   xx.AccountiD =sub.ACCOUNTID 
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Finds an already saved document with the same number, transaction type,
                    // period and OU. If the staged modified-on text equals the stored revision
                    // date formatted as DD-MON-YYYY hh24:mi:ss, DOCUMENTID becomes -2; otherwise
                    // it takes the existing id. VERSION is copied either way.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
              (SELECT * from TMMHEAD) b
              ON(A.DOCUMENTNUMBER=B.DOCUMENTNUMBER AND A.BIZTRANSACTIONTYPEID=B.BIZTRANSACTIONTYPEID AND  A.PERIODID=B.PERIODID  AND  A.OUID=B.OUID) 
              when matched then  
              update   set   A.DOCUMENTID =CASE WHEN  a.SOURCEMODIFIEDON=TO_CHAR(b.REVISIONDATE,'DD-MON-YYYY hh24:mi:ss') then -2 else b.DOCUMENTID END, A.VERSION=B.VERSION 
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Numbers the staged rows 1..n in ID order through ROW_NUMBER. For example,
                    // IDs 4, 9 and 12 get SLNO 1, 2 and 3.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
              (SELECT ID,Row_number() OVER(ORDER BY id)SLNO FROM   DUMPINVOICE:tableid) b
              ON(A.ID=B.ID) 
              when matched then  
              update   set   A.SLNO =b.SLNO  
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Payment terms resolve by code, with a blank code matched as 'NONE'. An
                    // unresolved id reads back as -1.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
              (SELECT * FROM MPAYMENTTERM) b
              ON(case when (a.PAYMENTTERMCODE is null or A.PAYMENTTERMCODE='') then 'NONE' else A.PAYMENTTERMCODE end=B.PAYMENTTERMCODE) 
              when matched then  
              update   set   A.PAYMENTTERMID =b.PAYMENTTERMID  
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Route lookup following the same blank-to-'NONE' rule as the payment term.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
             (SELECT * FROM MROUTE) b
             ON(case when (a.ROUTECODE is null or A.ROUTECODE='') then 'NONE' else A.ROUTECODE end=B.ROUTECODE) 
             when matched then  
             update   set   A.ROUTEID =b.ROUTEID 
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // On Oracle a blank in-charge code is matched as 'NONE'. The MSSQL branch
                    // instead falls back to the highest employee code, so the two databases can
                    // resolve blanks differently.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
            (SELECT * FROM MEMPLOYEE) b
             ON(case when (a.INCHARGECODE is null or A.INCHARGECODE='') then 'NONE' else A.INCHARGECODE end=B.EMPLOYEECODE) 
             when matched then  
             update   set   A.INCHARGEID =b.EMPLOYEEID 
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Bill-to and ship-to both start from the same address. FROMADDRESS 0 takes
                    // the OU's address from MADDRESS rows tied to the OU through OBJECTID and the
                    // fixed OBJECTTYPEID; 1 takes the party branch's default address. Anything
                    // else gives null, which nvl turns into -1. The left joins keep every staged
                    // row in SUB, so each row is updated.
                    updateQuery = @"merge into DUMPINVOICE:tableid XX using    
       (SELECT A.ID, 
                     CASE B.FROMADDRESS 
                       WHEN 0 THEN D.ADDRESSID --OU 
                       WHEN 1 THEN C.DEFAULTADDRESSID --PARTYBRANCG 
                     END AS ADDRESSID 
              FROM   DUMPINVOICE:tableid A 
                     LEFT OUTER JOIN MBIZTRANSACTIONCLASS B 
                       ON ( A.BIZTRANSACTIONCLASSID = B.BIZTRANSACTIONCLASSID ) 
                     LEFT OUTER JOIN MPARTYBRANCH C 
                       ON ( A.PARTYBRANCHID = C.PARTYBRANCHID ) 
                     LEFT OUTER JOIN MADDRESS D 
                       ON ( A.OUID = D.OBJECTID 
                            AND D.OBJECTTYPEID = -1899999977 )) SUB 
      ON( XX.ID =SUB.ID)  
      when matched then   
           update   set   XX.BILLTOADDRESSID =nvl(SUB.ADDRESSID, -1),XX.SHIPTOADDRESSID= nvl(SUB.ADDRESSID, -1) 
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Runs after the shared address step. For rows naming a ship-to party, the
                    // ship-to address is replaced by that party's default address while bill-to
                    // keeps its earlier value.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
         (SELECT * FROM MPARTY) b
         ON(A.SHIPTOPARTYID = b.PARTYID and A.SHIPTOPARTYCODE IS NOT NULL) 
         when matched then  
         update   set   A.SHIPTOADDRESSID =ISNULL(B.DEFAULTADDRESSID, -1)  
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Inter-OU code resolves to an OU id, with a blank code matched as 'NONE'; the
                    // value ends up on every detail line as InterOUId.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
               (SELECT * FROM MORGANIZATIONUNIT) b
               ON( case when (A.INTEROUCODE is null or A.INTEROUCODE='') then 'NONE' else A.INTEROUCODE end = B.ORGANIZATIONUNITCODE) 
               when matched then  
               update   set   A.INTEROUID =b.ouid 
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Needs ITEMID from the item merge. The purchase UOM becomes both the
                    // transaction and the rate UOM of each detail line, and the item name becomes
                    // the line description.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
               (SELECT * FROM MITEM) b
               ON( A.ITEMID = B.ITEMID) 
               when matched then  
               update   set   A.PURCHASEUOMID =b.PURCHASEUOMID,A.ITEMPARTICULARS=B.ITEMNAME
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // The item's stock UOM and its number of decimals are taken from MUOM through
                    // the item's STOCKUOMID.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
                (SELECT AA.ITEMID,BB.UOMID,BB.NOOFDECIMALS FROM MITEM AA, MUOM BB WHERE AA.STOCKUOMID=BB.UOMID) b
                ON( A.ITEMID=B.ITEMID) 
                when matched then  
                update   set   A.STOCKUOMID =b.UOMID,STOCKUOMNOOFDECIMALS=B.NOOFDECIMALS 
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Pack codes resolve with the blank-to-'NONE' rule; the result is copied to
                    // the detail only when the file has a packcode column.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
           (SELECT * FROM MPACK) b
           ON( case when (A.PACKCODE is null or A.PACKCODE='') then 'NONE' else A.PACKCODE end = B.PACKCODE) 
           when matched then  
           update   set   A.PACKID =b.PACKID 
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // The warranty item is looked up by item code in MITEM, separately from the
                    // line's own item.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
     (SELECT * FROM MITEM) b
     ON( case when (A.WARRANTYITEMCODE is null or A.WARRANTYITEMCODE='') then 'NONE' else A.WARRANTYITEMCODE end = B.ITEMCODE) 
     when matched then  
     update   set   A.WARRANTYITEMID =b.ITEMID 
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // The warranty SKU resolves the same way against MSKU.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
             (SELECT * FROM MSKU) b
             ON( case when (A.WARRANTYSKUCODE is null or A.WARRANTYSKUCODE='') then 'NONE' else A.WARRANTYSKUCODE end = B.SKUCODE) 
             when matched then  
             update   set   A.WARRANTYSKUID =b.SKUID  
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Cost centres are matched by name, not by code, with a blank name treated as
                    // 'NONE'.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
             (SELECT * FROM MCOSTCENTER) b
             ON( case when (A.COSTCENTERNAME is null or A.COSTCENTERNAME='') then 'NONE' else A.COSTCENTERNAME end = B.COSTCENTERNAME) 
             when matched then  
             update   set   A.COSTCENTERID =b.COSTCENTERID
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();



                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Creates the helper table once per database: the PL/SQL block counts it in
                    // dba_tables and runs CREATE GLOBAL TEMPORARY TABLE only when it is absent. ON
                    // COMMIT DELETE ROWS empties it at each commit, which lets every dimension
                    // level below start from an empty table.
                    updateQuery = @"declare
     nCount number;
     v_sql clob;
           begin
             select count(*) into nCount from dba_tables where table_name = 'DUMPIMPORT_DIMENSION';
     if ncount <= 0 then
       v_sql := '
         CREATE GLOBAL TEMPORARY TABLE  DUMPIMPORT_DIMENSION(id NUMBER  (10))ON COMMIT DELETE ROWS';

       execute immediate v_sql;

     end if;
   end;";
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Level n of the five dimension lookups inserts the first n dimension type
                    // ids, ascending and skipping -1, then uses their MAX, which is the n-th
                    // smallest type. For example, types 5, 7, 9 and 12 give 5 for L1 and 9 for L3.
                    // Values of that type or of type -1 are matched against the level code.
                    updateQuery = @"INSERT INTO DUMPIMPORT_DIMENSION (iD) SELECT bizdimensiontypeid FROM (SELECT bizdimensiontypeid FROM mbizdimensiontype WHERE bizdimensiontypeid<>-1 ORDER BY bizdimensiontypeid) WHERE ROWNUM<=:number";
                    // The placeholder is replaced with the literal level number, here 1, instead
                    // of being bound.
                    updateQuery = updateQuery.Replace(":number", "1");
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    // Runs on the same DAL object before its commit, so the rows just inserted are
                    // still visible. The commit afterwards clears them for the next level.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using 
       (SELECT AA.* FROM MBIZDIMENSIONVALUE AA ,(SELECT MAX(iD) bizdimensiontypeid  FROM DUMPIMPORT_DIMENSION )BB WHERE 1=1 AND   (AA.bizdimensiontypeid=BB.bizdimensiontypeid OR AA.bizdimensiontypeid=-1) ) b 
       ON( case when (A.L1CODE is null or A.L1CODE='') then 'NONE' else A.L1CODE end = B.BIZDIMENSIONVALUECODE)  
       when matched then 
       update   set   A.L1ID =b.BIZDIMENSIONVALUEID ";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    updateQuery = @"INSERT INTO DUMPIMPORT_DIMENSION (iD) SELECT bizdimensiontypeid FROM (SELECT bizdimensiontypeid FROM mbizdimensiontype WHERE bizdimensiontypeid<>-1 ORDER BY bizdimensiontypeid) WHERE ROWNUM<=:number";
                    // Level 2: the two lowest type ids are inserted, so MAX selects the second
                    // dimension type for L2CODE.
                    updateQuery = updateQuery.Replace(":number", "2");
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    updateQuery = @"merge into DUMPINVOICE:tableid a using 
       (SELECT AA.* FROM MBIZDIMENSIONVALUE AA ,(SELECT MAX(iD) bizdimensiontypeid  FROM DUMPIMPORT_DIMENSION )BB WHERE 1=1 AND   (AA.bizdimensiontypeid=BB.bizdimensiontypeid OR AA.bizdimensiontypeid=-1) ) b 
       ON( case when (A.L2CODE is null or A.L2CODE='') then 'NONE' else A.L2CODE end = B.BIZDIMENSIONVALUECODE)  
       when matched then 
       update   set   A.L2ID =b.BIZDIMENSIONVALUEID ";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    updateQuery = @"INSERT INTO DUMPIMPORT_DIMENSION (iD) SELECT bizdimensiontypeid FROM (SELECT bizdimensiontypeid FROM mbizdimensiontype WHERE bizdimensiontypeid<>-1 ORDER BY bizdimensiontypeid) WHERE ROWNUM<=:number";
                    // Level 3 works the same with three ids, selecting the third type.
                    updateQuery = updateQuery.Replace(":number", "3");
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    updateQuery = @"merge into DUMPINVOICE:tableid a using 
       (SELECT AA.* FROM MBIZDIMENSIONVALUE AA ,(SELECT MAX(iD) bizdimensiontypeid  FROM DUMPIMPORT_DIMENSION )BB WHERE 1=1 AND   (AA.bizdimensiontypeid=BB.bizdimensiontypeid OR AA.bizdimensiontypeid=-1) ) b 
       ON( case when (A.L3CODE is null or A.L3CODE='') then 'NONE' else A.L3CODE end = B.BIZDIMENSIONVALUECODE)  
       when matched then 
       update   set   A.L3ID =b.BIZDIMENSIONVALUEID ";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    updateQuery = @"INSERT INTO DUMPIMPORT_DIMENSION (iD) SELECT bizdimensiontypeid FROM (SELECT bizdimensiontypeid FROM mbizdimensiontype WHERE bizdimensiontypeid<>-1 ORDER BY bizdimensiontypeid) WHERE ROWNUM<=:number";
                    // Level 4 with four ids. If fewer types exist, ROWNUM returns them all and MAX
                    // selects the highest available, so L4 can share a type with a lower level.
                    updateQuery = updateQuery.Replace(":number", "4");
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    updateQuery = @"merge into DUMPINVOICE:tableid a using 
       (SELECT AA.* FROM MBIZDIMENSIONVALUE AA ,(SELECT MAX(iD) bizdimensiontypeid  FROM DUMPIMPORT_DIMENSION )BB WHERE 1=1 AND   (AA.bizdimensiontypeid=BB.bizdimensiontypeid OR AA.bizdimensiontypeid=-1) ) b 
       ON( case when (A.L4CODE is null or A.L4CODE='') then 'NONE' else A.L4CODE end = B.BIZDIMENSIONVALUECODE)  
       when matched then 
       update   set   A.L4ID =b.BIZDIMENSIONVALUEID ";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    updateQuery = @"INSERT INTO DUMPIMPORT_DIMENSION (iD) SELECT bizdimensiontypeid FROM (SELECT bizdimensiontypeid FROM mbizdimensiontype WHERE bizdimensiontypeid<>-1 ORDER BY bizdimensiontypeid) WHERE ROWNUM<=:number";
                    // Level 5 with five ids, subject to the same fallback to the highest available
                    // type when fewer than five exist.
                    updateQuery = updateQuery.Replace(":number", "5");
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    updateQuery = @"merge into DUMPINVOICE:tableid a using 
       (SELECT AA.* FROM MBIZDIMENSIONVALUE AA ,(SELECT MAX(iD) bizdimensiontypeid  FROM DUMPIMPORT_DIMENSION )BB WHERE 1=1 AND   (AA.bizdimensiontypeid=BB.bizdimensiontypeid OR AA.bizdimensiontypeid=-1) ) b 
       ON( case when (A.L5CODE is null or A.L5CODE='') then 'NONE' else A.L5CODE end = B.BIZDIMENSIONVALUECODE)  
       when matched then 
       update   set   A.L5ID =b.BIZDIMENSIONVALUEID ";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();



                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Header allocation resolves by allocation name, with a blank name matched as
                    // 'NONE'.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
(SELECT * FROM MALLOCATION) b
ON( case when (A.HEADERALLOCATIONNAME is null or A.HEADERALLOCATIONNAME='') then 'NONE' else A.HEADERALLOCATIONNAME end = B.ALLOCATIONNAME) 
when matched then  
update   set   A.HEADERALLOCATIONID =b.ALLOCATIONID
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Detail allocation uses the same MALLOCATION lookup on its own column.
                    updateQuery = @"merge into DUMPINVOICE:tableid a using
(SELECT * FROM MALLOCATION) b
ON( case when (A.DETAILALLOCATIONNAME is null or A.DETAILALLOCATIONNAME='') then 'NONE' else A.DETAILALLOCATIONNAME end = B.ALLOCATIONNAME) 
when matched then  
update   set   A.DETAILALLOCATIONID =b.ALLOCATIONID
";
                    updateQuery = CommonFunction.ChangedByNamedParam(updateQuery, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQuery, LoginDTO, null);
                    PREGenericLazyLoading.Commit();
                }
                else
                {
                    // MSSQL branch: each lookup is an UPDATE ... FROM join, in the same order and
                    // with the same dependencies as the Oracle merges.
                    string updateQueryActual = "";
                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // OUCODE resolves to OUID and the unit's currency; later steps match on this
                    // OUID.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
             SET    OUID = MORGANIZATIONUNIT.ouid, 
                    OUCURRENCYID = MORGANIZATIONUNIT.currencyid 
             FROM   MORGANIZATIONUNIT  
             WHERE  DUMPINVOICE:tableid.OUCODE = MORGANIZATIONUNIT.ORGANIZATIONUNITCODE 
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // The comma join ties each unit to its level-setting row. The CASE picks
                    // DELIVERYOUCODE or, when it is blank, OUCODE.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
           SET    
                  DELIVERYOUID = b.DELIVERYOUID 
           FROM   MORGANIZATIONUNIT a, 
                  MOULEVELSETTING b 
           WHERE  CASE WHEN (DUMPINVOICE:tableid.DELIVERYOUCODE is null or DUMPINVOICE:tableid.DELIVERYOUCODE='')  THEN  DUMPINVOICE:tableid.OUCODE ELSE DUMPINVOICE:tableid.DELIVERYOUCODE END  = a.ORGANIZATIONUNITCODE 
                  AND a.OUID = b.OUID 
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // PERIODID is required before the transaction-type update, which matches on
                    // both the period and the OU.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
            SET    PERIODID = MPERIOD.PERIODID       
            FROM   MPERIOD 
            WHERE  DUMPINVOICE:tableid.PERIODCODE = MPERIOD.PERIODCODE   
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // PARTYID must precede the branch update, which matches on it.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
            SET    PARTYID = MPARTY.PARTYID       
            FROM   MPARTY
            WHERE  DUMPINVOICE:tableid.PARTYCODE = MPARTY.PARTYCODE 
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();




                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Ship-to party resolves with a blank code matched as 'NONE'.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
           SET    SHIPTOPARTYID = MPARTY.PARTYID 
           FROM   MPARTY 
           WHERE  Case when (DUMPINVOICE:tableid.SHIPTOPARTYCODE is null or DUMPINVOICE:tableid.SHIPTOPARTYCODE ='') then 'NONE' else DUMPINVOICE:tableid.SHIPTOPARTYCODE end  = MPARTY.PARTYCODE  
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Branch codes resolve per party, and the branch currency is copied for use as
                    // the document currency.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
            SET    PARTYBRANCHID = MPARTYBRANCH.PARTYBRANCHID,
                   PARTYBRANCHCURRENCYID = MPARTYBRANCH.CURRENCYID
            FROM   MPARTYBRANCH 
            WHERE  DUMPINVOICE:tableid.PARTYBRANCHCODE = MPARTYBRANCH.PARTYBRANCHCODE 
            AND    DUMPINVOICE:tableid.PARTYID=MPARTYBRANCH.PARTYID  
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Same selection as the Oracle merge: code 0, 1 or 2 picks the sale-order,
                    // sale-invoice or receipt id from the OU's level setting, which must match a
                    // transaction type of the row's OU and period. STOREID and TOSTOREID take the
                    // type's store only when no code was supplied. With a code they become null
                    // here and are filled by the two MSTORE updates that follow.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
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
                     STOREID   = CASE WHEN (DUMPINVOICE:tableid.STORECODE IS NULL OR  DUMPINVOICE:tableid.STORECODE='')     THEN   A.STOREID  END, 
                     TOSTOREID = CASE WHEN (DUMPINVOICE:tableid.TOSTORECODE IS NULL OR DUMPINVOICE:tableid.TOSTORECODE='')  THEN   A.STOREID  END 
              FROM   MBIZTRANSACTIONTYPE A, 
                     MBIZTRANSACTIONCLASS B, 
                     MOULEVELSETTING C       
              WHERE  case DUMPINVOICE:tableid.BIZTRANSACTIONTYPECODE 
                                  when 0 then c.SALEORDERBIZTRANSACTIONID 
                                  when 1 then c.SALEINVOICEBIZTRANSACTIONID    
                                  when 2 then c.RECEIPTBIZTRANSACTIONID END
                                      = A.BIZTRANSACTIONID 
                     AND  DUMPINVOICE:tableid.OUID=C.OUID 
                     AND A.BIZTRANSACTIONCLASSID = B.BIZTRANSACTIONCLASSID  
                     AND A.PERIODID=DUMPINVOICE:tableid.PERIODID 
                     AND A.OUID=DUMPINVOICE:tableid.OUID
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // ISNULL(...,'')<>'' skips rows without a store code, so they keep the default
                    // store written by the transaction-type step.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
               SET    STOREID = MSTORE.STOREID 
               FROM   MSTORE  
               WHERE  DUMPINVOICE:tableid.STORECODE = MSTORE.STORECODE AND ISNULL(DUMPINVOICE:tableid.STORECODE,'')<>''  
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Same rule for the destination store.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
               SET    TOSTOREID = MSTORE.STOREID 
               FROM   MSTORE  
               WHERE  DUMPINVOICE:tableid.TOSTORECODE = MSTORE.STORECODE  AND ISNULL(DUMPINVOICE:tableid.TOSTORECODE,'')<>''  
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // The tax transaction type must be resolved before the account update, which
                    // matches on it.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
         SET    TAXTRANSACTIONTYPEID = MTRANSACTIONTYPE.TRANSACTIONTYPEID 
         FROM   MTRANSACTIONTYPE  
         WHERE  DUMPINVOICE:tableid.TAXTYPECODE = MTRANSACTIONTYPE.TRANSACTIONTYPECODE 
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Copies ITEMID and the item flags and weight in one pass; later updates match
                    // on this ITEMID.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
            SET      ITEMID               =MITEM.ITEMID,
                 ISBATCHSTOCK          =MITEM.ISBATCHSTOCK,
                 ISUNIQUEBATCH           =MITEM.ISUNIQUEBATCH,
                 ISSTOCKPOSTING         =MITEM.ISSTOCKPOSTING,
                 ITEMWEIGHT         =MITEM.WEIGHT 
            FROM   MITEM
            WHERE  DUMPINVOICE:tableid.ITEMCODE = MITEM.ITEMCODE 
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // SKU resolves with the blank-to-'NONE' rule.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
        SET      SKUID               =MSKU.SKUID 
        FROM   MSKU 
        WHERE case when (DUMPINVOICE:tableid.SKUCODE is null or DUMPINVOICE:tableid.SKUCODE='') then 'NONE' else DUMPINVOICE:tableid.SKUCODE END  =MSKU.SKUCODE 
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Unlike the Oracle merge, this also writes ACCOUNTCODE from Maccount, so the
                    // detail lines receive the resolved code. The account column follows
                    // MTRANSACTIONTYPE.TYPE, for example TYPE 4 uses PURCHASERETURNACCOUNTID. Only
                    // rows still holding ACCOUNTCODE 'NONE' change.
                    updateQueryActual = @"Update 
               DUMPINVOICE:tableid 
               set 
               AccountiD   = SUB.ACCOUNTID, 
               ACCOUNTCODE = SUB.AccountCode 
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
                 WHERE    DUMPINVOICE:tableid.ITEMID=SUB.itemid 
                 AND      DUMPINVOICE:tableid.TAXTRANSACTIONTYPEID=SUB.TransactionTypeId AND DUMPINVOICE:tableid.ACCOUNTCODE='NONE' 
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Both sides are cast to datetime before comparing, so SOURCEMODIFIEDON must
                    // be text MSSQL can convert. Equal stamps set DOCUMENTID to -2, different ones
                    // take the existing document id, and VERSION is copied in both cases.
                    updateQueryActual = @"update 
DUMPINVOICE:tableid
set 
DOCUMENTID=CASE WHEN cast(DUMPINVOICE:tableid.SOURCEMODIFIEDON as datetime)=cast(TMMHEAD.REVISIONDATE as datetime) then -2 else TMMHEAD.DOCUMENTID END,
VERSION=TMMHEAD.VERSION
from
TMMHEAD 
where  DUMPINVOICE:tableid.DOCUMENTNUMBER=TMMHEAD.DOCUMENTNUMBER
and TMMHEAD.BIZTRANSACTIONTYPEID=DUMPINVOICE:tableid.BIZTRANSACTIONTYPEID
and TMMHEAD.PERIODID=DUMPINVOICE:tableid.PERIODID
and TMMHEAD.OUID=DUMPINVOICE:tableid.OUID
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // ROW_NUMBER over ID gives consecutive serial numbers regardless of gaps in
                    // the IDs.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid
                    SET    SLNO = SUB.SLNO
                    FROM   (SELECT ID,Row_number() OVER(ORDER BY id)SLNO
                            FROM   DUMPINVOICE:tableid)SUB WHERE SUB.ID=DUMPINVOICE:tableid.ID 
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Payment terms resolve by code, with a blank code matched as 'NONE'.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid
           SET    PAYMENTTERMID = MPAYMENTTERM.PAYMENTTERMID
           FROM     MPAYMENTTERM  WHERE case when (DUMPINVOICE:tableid.PAYMENTTERMCODE is null or DUMPINVOICE:tableid.PAYMENTTERMCODE='') then 'NONE' else DUMPINVOICE:tableid.PAYMENTTERMCODE end=MPAYMENTTERM.PAYMENTTERMCODE 
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Route lookup with the same blank-to-'NONE' rule.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid
           SET    ROUTEID = MROUTE.ROUTEID
           FROM     MROUTE   WHERE case when (DUMPINVOICE:tableid.ROUTECODE is null or DUMPINVOICE:tableid.ROUTECODE='') then 'NONE' else DUMPINVOICE:tableid.ROUTECODE end=MROUTE.ROUTECODE  
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // A blank in-charge code is matched to the highest employee code, by the
                    // column's sort order, among employees other than -1, so it resolves to some
                    // employee instead of staying unset.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid
         SET    INCHARGEID = MEMPLOYEE.EMPLOYEEID
         FROM     MEMPLOYEE  WHERE case when (DUMPINVOICE:tableid.INCHARGECODE is null or DUMPINVOICE:tableid.INCHARGECODE='') then (select max(employeecode) from MEMPLOYEE where employeeid<>-1) else DUMPINVOICE:tableid.INCHARGECODE end=MEMPLOYEE.EMPLOYEECODE 
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                    // Bill-to and ship-to get the OU address when the class FROMADDRESS is 0, the
                    // branch default address when it is 1, and -1 otherwise. The left joins keep
                    // all staged rows in SUB.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid
        SET    BILLTOADDRESSID = ISNULL(SUB.ADDRESSID, -1),
               SHIPTOADDRESSID = ISNULL(SUB.ADDRESSID, -1)
        FROM   (SELECT A.ID,
                       CASE B.FROMADDRESS
                         WHEN 0 THEN D.ADDRESSID --OU
                         WHEN 1 THEN C.DEFAULTADDRESSID --PARTYBRANCG
                       END AS ADDRESSID
                FROM   DUMPINVOICE:tableid A
                       LEFT OUTER JOIN MBIZTRANSACTIONCLASS B
                         ON ( A.BIZTRANSACTIONCLASSID = B.BIZTRANSACTIONCLASSID )
                       LEFT OUTER JOIN MPARTYBRANCH C
                         ON ( A.PARTYBRANCHID = C.PARTYBRANCHID )
                       LEFT OUTER JOIN MADDRESS D
                         ON ( A.OUID = D.OBJECTID
                              AND D.OBJECTTYPEID = -1899999977 )) SUB
        WHERE  DUMPINVOICE:tableid.ID = SUB.ID  
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                    // The party's default address replaces ship-to only where a non-empty ship-to
                    // party code was given; bill-to is untouched.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid
           SET     
                  SHIPTOADDRESSID = ISNULL(SUB.DEFAULTADDRESSID, -1)
           FROM   MPARTY sub
           WHERE  DUMPINVOICE:tableid.SHIPTOPARTYID = SUB.PARTYID and (DUMPINVOICE:tableid.SHIPTOPARTYCODE IS NOT NULL and  DUMPINVOICE:tableid.SHIPTOPARTYCODE <>'') 
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Inter-OU code resolves to an OU id, with a blank code matched as 'NONE'.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
        SET    INTEROUID = MORGANIZATIONUNIT.ouid      
        FROM   MORGANIZATIONUNIT  
        WHERE  case when (DUMPINVOICE:tableid.INTEROUCODE is null or DUMPINVOICE:tableid.INTEROUCODE='') then 'NONE' else DUMPINVOICE:tableid.INTEROUCODE end = MORGANIZATIONUNIT.ORGANIZATIONUNITCODE
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Needs ITEMID from the item update. The purchase UOM and item name later fill
                    // each detail line's UOMs and description.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
              SET     PURCHASEUOMID=MITEM.PURCHASEUOMID,ITEMPARTICULARS=MITEM.ITEMNAME 
              FROM   MITEM  
              WHERE  DUMPINVOICE:tableid.ITEMID = MITEM.ITEMID  
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // The stock UOM and its decimals come from MUOM through the item's STOCKUOMID.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
               SET     STOCKUOMID=MUOM.UOMID,STOCKUOMNOOFDECIMALS=MUOM.NOOFDECIMALS 
               FROM   MITEM,MUOM  
               WHERE   DUMPINVOICE:tableid.ITEMID= MITEM.ITEMID AND MITEM.STOCKUOMID= MUOM.UOMID 
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Pack code lookup with the blank-to-'NONE' rule.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
           SET     PACKID=MPACK.PACKID 
           FROM   MPACK  
           WHERE  case when (DUMPINVOICE:tableid.PACKCODE is null or DUMPINVOICE:tableid.PACKCODE='') then 'NONE' else DUMPINVOICE:tableid.PACKCODE end = MPACK.PACKCODE
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // The warranty item is resolved separately from the line item, by code in
                    // MITEM.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
               SET     WARRANTYITEMID=MITEM.ITEMID 
               FROM   MITEM  
               WHERE  case when (DUMPINVOICE:tableid.WARRANTYITEMCODE is null or DUMPINVOICE:tableid.WARRANTYITEMCODE='') then 'NONE' else DUMPINVOICE:tableid.WARRANTYITEMCODE end = MITEM.ITEMCODE
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // The warranty SKU is resolved by code in MSKU.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
             SET     WARRANTYSKUID=MSKU.SKUID 
             FROM   MSKU  
             WHERE  case when (DUMPINVOICE:tableid.WARRANTYSKUCODE is null or DUMPINVOICE:tableid.WARRANTYSKUCODE='') then 'NONE' else DUMPINVOICE:tableid.WARRANTYSKUCODE end = MSKU.SKUCODE   
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Cost centres match on name, not code.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
         SET     COSTCENTERID=MCOSTCENTER.COSTCENTERID 
         FROM   MCOSTCENTER  
         WHERE  case when (DUMPINVOICE:tableid.COSTCENTERNAME is null or DUMPINVOICE:tableid.COSTCENTERNAME='') then 'NONE' else DUMPINVOICE:tableid.COSTCENTERNAME end = MCOSTCENTER.COSTCENTERNAME
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();



                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // #temp is dropped if left over and rebuilt with TOP(n) ids other than -1. The
                    // following UPDATE takes MAX of them, so level n uses the largest of the n ids
                    // returned. It runs on the same DAL object as that UPDATE, before the commit.
                    updateQueryActual = @" IF OBJECT_ID('tempdb.dbo.#temp', 'U') IS NOT NULL DROP TABLE #temp ;
       SELECT TOP(:number) bizdimensiontypeid into #temp
                                                       FROM mbizdimensiontype
                                                       WHERE bizdimensiontypeid<>-1";
                    updateQueryActual = updateQueryActual.Replace(":number", "1");
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid
       SET     L1ID=MBIZDIMENSIONVALUE.BIZDIMENSIONVALUEID
       FROM   MBIZDIMENSIONVALUE,(SELECT MAX(bizdimensiontypeid) bizdimensiontypeid FROM #temp ) B 
       WHERE  case when (DUMPINVOICE:tableid.L1CODE is null or DUMPINVOICE:tableid.L1CODE='') then 'NONE' else DUMPINVOICE:tableid.L1CODE end = MBIZDIMENSIONVALUE.BIZDIMENSIONVALUECODE
       AND (MBIZDIMENSIONVALUE.BIZDIMENSIONTYPEID =B.bizdimensiontypeid  OR  MBIZDIMENSIONVALUE. BIZDIMENSIONTYPEID=-1) 
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Level 2 rebuilds #temp with two ids and resolves L2CODE.
                    updateQueryActual = @" IF OBJECT_ID('tempdb.dbo.#temp', 'U') IS NOT NULL DROP TABLE #temp ;
       SELECT TOP(:number) bizdimensiontypeid into #temp
                                                       FROM mbizdimensiontype
                                                       WHERE bizdimensiontypeid<>-1";
                    updateQueryActual = updateQueryActual.Replace(":number", "2");
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
            SET     L2ID=MBIZDIMENSIONVALUE.BIZDIMENSIONVALUEID 
            FROM   MBIZDIMENSIONVALUE,(SELECT MAX(bizdimensiontypeid) bizdimensiontypeid FROM #temp ) B  
            WHERE  case when (DUMPINVOICE:tableid.L2CODE is null or DUMPINVOICE:tableid.L2CODE='') then 'NONE' else DUMPINVOICE:tableid.L2CODE end = MBIZDIMENSIONVALUE.BIZDIMENSIONVALUECODE 
            AND (MBIZDIMENSIONVALUE.BIZDIMENSIONTYPEID =B.bizdimensiontypeid  OR  MBIZDIMENSIONVALUE. BIZDIMENSIONTYPEID=-1)
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Level 3 rebuilds #temp with three ids and resolves L3CODE.
                    updateQueryActual = @" IF OBJECT_ID('tempdb.dbo.#temp', 'U') IS NOT NULL DROP TABLE #temp ;
       SELECT TOP(:number) bizdimensiontypeid into #temp
                                                       FROM mbizdimensiontype
                                                       WHERE bizdimensiontypeid<>-1";
                    updateQueryActual = updateQueryActual.Replace(":number", "3");
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
    SET     L3ID=MBIZDIMENSIONVALUE.BIZDIMENSIONVALUEID 
    FROM   MBIZDIMENSIONVALUE,(SELECT MAX(bizdimensiontypeid) bizdimensiontypeid FROM #temp ) B  
    WHERE  case when (DUMPINVOICE:tableid.L3CODE is null or DUMPINVOICE:tableid.L3CODE='') then 'NONE' else DUMPINVOICE:tableid.L3CODE end = MBIZDIMENSIONVALUE.BIZDIMENSIONVALUECODE 
     AND (MBIZDIMENSIONVALUE.BIZDIMENSIONTYPEID =B.bizdimensiontypeid  OR  MBIZDIMENSIONVALUE. BIZDIMENSIONTYPEID=-1)
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Level 4; with fewer than four types, all are returned and MAX selects the
                    // highest available.
                    updateQueryActual = @" IF OBJECT_ID('tempdb.dbo.#temp', 'U') IS NOT NULL DROP TABLE #temp ;
       SELECT TOP(:number) bizdimensiontypeid into #temp
                                                       FROM mbizdimensiontype
                                                       WHERE bizdimensiontypeid<>-1";
                    updateQueryActual = updateQueryActual.Replace(":number", "4");
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
     SET     L4ID=MBIZDIMENSIONVALUE.BIZDIMENSIONVALUEID 
     FROM   MBIZDIMENSIONVALUE,(SELECT MAX(bizdimensiontypeid) bizdimensiontypeid FROM #temp ) B  
     WHERE  case when (DUMPINVOICE:tableid.L4CODE is null or DUMPINVOICE:tableid.L4CODE='') then 'NONE' else DUMPINVOICE:tableid.L4CODE end = MBIZDIMENSIONVALUE.BIZDIMENSIONVALUECODE 
     AND (MBIZDIMENSIONVALUE.BIZDIMENSIONTYPEID =B.bizdimensiontypeid  OR  MBIZDIMENSIONVALUE. BIZDIMENSIONTYPEID=-1)
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Level 5 under the same rule; the #temp rows are rebuilt for each level so no
                    // earlier level's ids carry over.
                    updateQueryActual = @" IF OBJECT_ID('tempdb.dbo.#temp', 'U') IS NOT NULL DROP TABLE #temp ;
       SELECT TOP(:number) bizdimensiontypeid into #temp
                                                       FROM mbizdimensiontype
                                                       WHERE bizdimensiontypeid<>-1";
                    updateQueryActual = updateQueryActual.Replace(":number", "5");
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
           SET     L5ID=MBIZDIMENSIONVALUE.BIZDIMENSIONVALUEID 
           FROM   MBIZDIMENSIONVALUE,(SELECT MAX(bizdimensiontypeid) bizdimensiontypeid FROM #temp ) B  
           WHERE  case when (DUMPINVOICE:tableid.L5CODE is null or DUMPINVOICE:tableid.L5CODE='') then 'NONE' else DUMPINVOICE:tableid.L5CODE end = MBIZDIMENSIONVALUE.BIZDIMENSIONVALUECODE 
            AND (MBIZDIMENSIONVALUE.BIZDIMENSIONTYPEID =B.bizdimensiontypeid  OR  MBIZDIMENSIONVALUE. BIZDIMENSIONTYPEID=-1)
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();

                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Header allocation resolves by name in MALLOCATION.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
SET     HEADERALLOCATIONID=MALLOCATION.ALLOCATIONID 
FROM   MALLOCATION  
WHERE  case when (DUMPINVOICE:tableid.HEADERALLOCATIONNAME is null or DUMPINVOICE:tableid.HEADERALLOCATIONNAME='') then 'NONE' else DUMPINVOICE:tableid.HEADERALLOCATIONNAME end = MALLOCATION.ALLOCATIONNAME 
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();


                    PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Detail allocation resolves by name in MALLOCATION.
                    updateQueryActual = @"UPDATE DUMPINVOICE:tableid 
SET     DETAILALLOCATIONID=MALLOCATION.ALLOCATIONID 
FROM   MALLOCATION  
WHERE  case when (DUMPINVOICE:tableid.DETAILALLOCATIONNAME is null or DUMPINVOICE:tableid.DETAILALLOCATIONNAME='') then 'NONE' else DUMPINVOICE:tableid.DETAILALLOCATIONNAME end = MALLOCATION.ALLOCATIONNAME 
";
                    updateQueryActual = CommonFunction.ChangedByNamedParam(updateQueryActual, paramName1, paramValue1);
                    PREGenericLazyLoading.ExceuteQuery(updateQueryActual, LoginDTO, null);
                    PREGenericLazyLoading.Commit();




                }
                #endregion



                #region Validation
                // Validation phase: a new DAL object runs the lock expressions. The log goes to a
                // fresh GUID-named folder under LogPath/MMHEADUMP, which also receives IMPORT.txt
                // at the end.
                GenericLazyLoadingTransaction = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                path = CommonFunction.ReadValueFromCommonConfig("LogPath") + @"/MMHEADUMP/" + Guid.NewGuid().ToString() + @"/";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                // Header of MMheadValidation.txt, recording the generation time, the database name
                // and the login's user code.
                string date = "Log generated On:- " + System.DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "\r\n"
                + "Lock Code:- INVOICEIMPORT\r\n"
                + "Lock Description:- Invoice Validation Before Importing\r\n"
                + "For Database:- " + LoginDTO.DatabaseName + "\r\n"
                + "Lock Created By:- " + LoginDTO.UserCode + "\r\n";


                LogFileWriting.WriteLog(path, "MMheadValidation.txt", date, false);
                string heading = "";
                string query1 = "";
                // Loads the lock validation rows attached to the fixed lock id. They are sorted by
                // SlNo, so checks and their log numbers follow that order.
                List<LockValidation> lockListFinalNames = (List<LockValidation>)GenericLazyLoadingTransaction.GetCondition<LockValidation>("Lock.Id", -1799999585, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);
                lockListFinalNames = lockListFinalNames.OrderBy(x => x.SlNo).ToList();
                bool lockexists = false;
                for (int i = 0; i < lockListFinalNames.Count; i++)
                {
                    // Each rule's Expression is SQL stored as data. The same named values as in
                    // the staging statements are substituted, so it can refer to
                    // DUMPINVOICE:tableid.
                    query1 = lockListFinalNames[i].Expression;
                    query1 = CommonFunction.ChangedByNamedParam(query1, paramName1, paramValue1);
                    IList ilistFinal1 = GenericLazyLoadingTransaction.ExceuteSelectQuery(query1, LoginDTO);
                    // A rule that returns rows counts as a failure: its description, the column
                    // names and every returned row are written, and lockexists marks the run. The
                    // remaining rules still run, so the log lists every failure.
                    if (ilistFinal1.Count > 0)
                    {
                        LogFileWriting.WriteLog(path, "MMheadValidation.txt", "\r\n\r\n", false);
                        lockexists = true;
                        ArrayList rowvalues = new ArrayList();
                        // Column names come from a separate schema call on the same query. Each
                        // name is padded to 30 characters to form a fixed-width header line.
                        rowvalues = connection.GetTableSchema(query1, LoginDTO);
                        string row = "";
                        for (int j = 0; j < rowvalues.Count; j++)
                        {
                            row = row + rowvalues[j].ToString().PadRight(30);
                        }
                        // The number is the rule's position in the sorted list plus one, so
                        // passing rules leave gaps. For example, if only the second rule fails it
                        // is logged as 2.
                        LogFileWriting.WriteLog(path, "MMheadValidation.txt", (i + 1).ToString() + "." + lockListFinalNames[i].Description + "\r\n" + "\r\n", false);
                        LogFileWriting.WriteLog(path, "MMheadValidation.txt", row + "\r\n", false);
                        // With one column the select returns plain values, each written padded or
                        // as NULL. With several columns it returns object arrays, handled below.
                        if (rowvalues.Count == 1)
                        {
                            foreach (var item in ilistFinal1)
                            {
                                string rowvalue = "";

                                if (item != null)
                                {
                                    rowvalue = rowvalue + item.ToString().PadRight(30);
                                }
                                else
                                {
                                    rowvalue = rowvalue + "NULL";
                                }
                                LogFileWriting.WriteLog(path, "MMheadValidation.txt", rowvalue, false);
                            }
                        }
                        else
                        {
                            foreach (var item in ilistFinal1)
                            {
                                Console.WriteLine(item);

                                object[] rowist = (object[])item;
                                string rowvalue = "";
                                // A row whose width differs from the schema column count stops the
                                // run with UNIB0181 instead of writing a misaligned line.
                                if (rowvalues.Count != rowist.Length)
                                {
                                    throw new MethodNotAllowedException(ExceptionMessages.UNIB0181);
                                }
                                for (int k = 0; k < rowist.Length; k++)
                                {
                                    if (rowist[k] != null)
                                    {
                                        rowvalue = rowvalue + rowist[k].ToString().PadRight(30);
                                    }
                                    else
                                    {
                                        // Nulls are written as Null padded to 30 so the columns
                                        // stay aligned.
                                        rowvalue = rowvalue + "Null".PadRight(30);
                                    }
                                }
                                LogFileWriting.WriteLog(path, "MMheadValidation.txt", rowvalue, false);
                            }
                        }
                    }
                }

                // On any failure the read transaction is committed and the uploaded file is copied
                // into the log folder beside the report. The status row is then set to 3 with an
                // end time, and the log folder path is thrown as the exception message.
                if (lockexists)
                {
                    GenericLazyLoadingTransaction.Commit();
                    // The copy target is checked against the log folder the same way the upload
                    // was checked against the attachment folder.
                    EnsureWithinFolder(path, path + FileName);
                    File.Copy(FilePath, path + FileName, true);


                    // Status 3 is the value the finally block's WHERE clause preserves, so this
                    // failure state is not overwritten with 1.
                    query = "UPDATE MIMPORTSTATUS set IMPORTSTATUS=3,IMPORTENDDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid";
                    GenericLazyLoadingTransaction = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    query = query.Replace(":importstatusid", eventid.ToString());
                    GenericLazyLoadingTransaction.ExceuteQuery(query, LoginDTO, null);
                    GenericLazyLoadingTransaction.Commit();



                    string message = path;
                    throw new MethodNotAllowedException(message);
                }
                #endregion

                // Validation passed: the validation DAL is committed, and a fresh one serves the
                // rest of the run, including the charge steps and the commit before saving.
                GenericLazyLoadingTransaction.Commit();
                GenericLazyLoadingTransaction = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Receives the file, the DAL and the table suffix before the CSV pass.
                // BIZTransactionTypeDTOs and ItemDTOs, read in the grid step, and ExchangeDTOs and
                // ChargeDTOs, cleared in finally, are class-level fields that this method does not
                // assign.
                DefineCacheForonlyOneTransaction(FilePath, LoginDTO, GenericLazyLoadingTransaction, TableId);

                // Reads back every staged row ordered by ID with defaults for missing values: ids
                // become -1, document id and version 0, and codes 'NONE', so the DTO fields need
                // no null checks. The aliases must match DumpInvoiceDTO's properties; for example,
                // BIZTRANSACTIONTYPECODE is read as TYPE.
                string query2 = @"select OUCODE AS OUCODE,
        PERIODCODE AS PERIODCODE,
        BIZTRANSACTIONTYPECODE AS TYPE,
        PARTYCODE AS PARTYCODE,
        PARTYBRANCHCODE AS PARTYBRANCHCODE,
        STORECODE AS STORECODE,
        TOSTORECODE AS TOSTORECODE,
        TAXTYPECODE AS TAXTYPE,
        ITEMCODE AS ITEMCODE,
        SKUCODE AS SKUCODE,
        OUID AS OUID,
        OUCURRENCYID AS OUCURRENCYID,
        DELIVERYOUID AS DELIVERYOUID,
        PERIODID AS PERIODID,
        PARTYID AS PARTYID,
        PARTYBRANCHID AS PARTYBRANCHID,
        PARTYBRANCHCURRENCYID AS PARTYBRANCHCURRENCYID,
        BIZTRANSACTIONTYPEID AS BIZTRANSACTIONTYPEID,
        OTHERCHARGEID AS OTHERCHARGEID,
        ADDITIONALCHARGEID AS ADDITIONALCHARGEID,
        ISBATCHCREATIONPOSSIBLE AS ISBATCHCREATIONPOSSIBLE,      
        ISMOVEMENTTYPE AS ISMOVEMENTTYPE,
        ACCOUNTPOSTTYPE AS ACCOUNTPOSTTYPE,
        CLASSINPUTPOSTTYPE AS CLASSINPUTPOSTTYPE,
        CLASSOUTPUTPOSTTYPE AS CLASSOUTPUTPOSTTYPE,
        CLASSSTOCKPOSTTYPE AS CLASSSTOCKPOSTTYPE,
        CLASSSFROMADDRESS AS CLASSSFROMADDRESS,
        BIZTRANSACTIONCLASSID AS BIZTRANSACTIONCLASSID,
        STOREID AS   STOREID,
        TOSTOREID   AS TOSTOREID,
        TAXTRANSACTIONTYPEID AS TRANSACTIONTYPEID,
        ITEMID AS ITEMID,
        ISBATCHSTOCK AS ISBATCHSTOCK,
        ISUNIQUEBATCH AS ISUNIQUEBATCH,
        ISSTOCKPOSTING AS ISSTOCKPOSTING,
        isnull(SKUID,-1) AS SKUID,
        isnull(ACCOUNTID,-1)   AS ACCOUNTID,
        isnull(ACCOUNTCODE,'NONE') AS ACCOUNTCODE,
        isnull(DOCUMENTID,0) AS DOCUMENTID,
        isnull(VERSION,0) AS VERSION,
        isnull(PAYMENTTERMID,-1) AS PaymentTermId,
        isnull(ROUTEID,-1) AS RouteId,
        isnull(INCHARGEID,-1) AS InchargeId,
        isnull(BillToAddressId,-1) AS BillToAddressId,
        isnull(ShipToAddressId,-1) AS ShipToAddressId,
        isnull(INTEROUID,-1) AS InterOuId,
        isnull(PURCHASEUOMID,-1) AS PurchaseUOMId,
        isnull(ITEMPARTICULARS,'') AS ItemParticulars,
         isnull(StockUomId,-1) AS StockUomId,
         STOCKUOMNOOFDECIMALS  as StockUomNoOfDecimals,
         isnull(PackId,-1) AS PackId,
         isnull(LotId,-1) AS LotId,
         isnull(SOURCEMODIFIEDON,'NONE') AS SourceModifiedOn, 
         isnull(WARRANTYITEMID,-1) AS WARRANTYITEMID,
         isnull(WARRANTYSKUID,-1) AS WARRANTYSKUID,
         isnull(ITEMWEIGHT,0) AS ITEMWEIGHT,
         isnull(CONTRACTTYPEID,-1) AS CONTRACTTYPEID,
         isnull(SEASONID,-1) AS SEASONID,
         isnull(CURRENCYID,-1) AS CURRENCYID,
         isnull(COSTCENTERID,-1) AS COSTCENTERID,
         isnull(L1ID,-1) AS L1ID,
         isnull(L2ID,-1) AS L2ID,
         isnull(L3ID,-1) AS L3ID,
         isnull(L4ID,-1) AS L4ID,
         isnull(L5ID,-1) AS L5ID,
         isnull(HEADERALLOCATIONID,-1) AS HEADERALLOCATIONID,
         isnull(DETAILALLOCATIONID,-1) AS DETAILALLOCATIONID,
         ISNULL(ISBATCHDETAILS,0) AS ISBATCHDETAILS,

         ISNULL(ALLOTEDDOCUMENTID,-1) AS ALLOTEDDOCUMENTID,
         ISNULL(ALLOTEDDOCUMENTDETAILID,-1) AS ALLOTEDDOCUMENTDETAILID,
         ISNULL(ALLOTEDBIZTRANSACTIONCLASSID,-1) AS ALLOTEDBIZTRANSACTIONCLASSID,
         ISNULL(ALLOTEDFORPROCESSORDESPATCH,0) AS ALLOTEDFORPROCESSORDESPATCH,
         ISNULL(ALLOTEDBIZTRANSACTIONTYPEID,-1) AS ALLOTEDBIZTRANSACTIONTYPEID,
         ISNULL(ALLOTEDOBJECTHEADERENTITYID,-1) AS ALLOTEDOBJECTHEADERENTITYID,
         ISNULL(ALLOTEDOBJECTENTITYID,-1) AS ALLOTEDOBJECTENTITYID,
         ISNULL(DEPARTMENTID,-1) AS DEPARTMENTID

        from DUMPINVOICE:tableid  order by ID
";

                query2 = CommonFunction.ChangedByNamedParam(query2, paramName1, paramValue1);
                // DumpInvoiceDTOs is a class-level field. Index i1 in the record loop reads one
                // row of it, and the buy-back lookup searches all of it.
                DumpInvoiceDTOs = GenericLazyLoadingTransaction.ExceuteSelectQuery<DumpInvoiceDTO>(query2, LoginDTO);

                // Declared outside the record loop, so their values carry over between records. A
                // record whose type column is never reached reuses the previous record's charge
                // ids, starting from -1.
                int Priceheaderinvoiceinformationcharges = -1;
                int Priceheaderadditionalcharges = -1;
                // The file is read again with the CSV reader, with headers on. Disposing the
                // reader at the end of the block closes the stream.
                using (CsvReader csv = new CsvReader(new StreamReader(FilePath), true))
                {
                #region List of documents to be imported
                int fieldCount1 = csv.FieldCount;
                string[] headers = csv.GetFieldHeaders();
                // The header names are kept in the class-level Tempheaders field as well as
                // locally.
                Tempheaders = headers;

                #endregion
                #region Mmhead Information Header Fetch
                // i1 pairs the CSV record with DumpInvoiceDTOs[i1]. It advances for every record,
                // including skipped ones, so the pairing relies on the staged rows in ID order
                // matching the file's records one to one.
                int i1 = 0;
                while (csv.ReadNextRecord())
                {
                    {


                        // Every record creates one header and one detail. Records with the same
                        // document key later share the first record's header and contribute only
                        // their detail line.
                        MMHeadDTO mmHeadDTO = new MMHeadDTO();

                        MMDetailDTO mmDetailDTO = new MMDetailDTO();

                        string DocumentNumber = "";
                        int BizTransactionTypeId = -1;

                        // These flags are set when the file has oucode or periodcode columns.
                        // Without those columns the head keeps the caller's work OU and period.
                        bool hasouid = false;
                        bool haswork = false;
                        mmHeadDTO.BulkImport = true;
                        for (int j = 0; j < fieldCount1; j++)
                        {
                            // Header matching lowercases the file's header, so column names are
                            // case-insensitive and columns may appear in any order.
                            if (headers[j].ToString().ToLower() == "oucode")
                            {
                                // The staged OUID overwrites LoginDTO.WorkOUId, which the
                                // duplicate-document lookup below compares against; the period
                                // column works the same way.
                                LoginDTO.WorkOUId = DumpInvoiceDTOs[i1].OUID;
                                mmHeadDTO.OUId = LoginDTO.WorkOUId;
                                hasouid = true;
                            }
                            if (headers[j].ToString().ToLower() == "periodcode")
                            {
                                string ouCode = Convert.ToString(csv[j]);
                                LoginDTO.WorkPeriodId = DumpInvoiceDTOs[i1].PERIODID;
                                mmHeadDTO.MMHeadPeriodId = LoginDTO.WorkPeriodId;
                                haswork = true;
                            }

                        }
                        if (!hasouid)
                        {
                            mmHeadDTO.OUId = LoginDTO.WorkOUId;

                        }

                        if (!haswork)
                        {
                            mmHeadDTO.MMHeadPeriodId = LoginDTO.WorkPeriodId;

                        }
                        // TransactionType receives the class FROMADDRESS once the type column is
                        // read, and is reset for each record.
                        Byte TransactionType = 0;
                        for (int j = 0; j < fieldCount1; j++)
                        {
                            // The text 01-jan-1800, in any case, gives today's date with the time
                            // cut off by the dd-MMM-yyyy round trip. Any other text is parsed as a
                            // date, and an unparseable value ends the import.
                            if (DumpInvoiceDTOs[i1].SourceModifiedOn.ToLower() == "01-jan-1800")
                            {
                                mmHeadDTO.MMHeadRevisionDate = Convert.ToDateTime(DateTime.Now.ToString("dd-MMM-yyyy"));
                            }
                            else
                            {
                                mmHeadDTO.MMHeadRevisionDate = Convert.ToDateTime(DumpInvoiceDTOs[i1].SourceModifiedOn);
                            }


                            // An empty document number breaks out of the column loop before the
                            // last column is reached. The final block then never runs and the
                            // record adds nothing, though i1 still advances below.
                            if (headers[j].ToString().ToLower() == "number")
                            {
                                DocumentNumber = Convert.ToString(csv[j]);
                                mmHeadDTO.MMHeadNumber = DocumentNumber;
                                if (mmHeadDTO.MMHeadNumber == "")
                                {
                                    break;
                                }
                                // DOCUMENTID comes from the TMMHEAD lookup: 0 for a new document,
                                // an existing id, or -2 when the stored revision date equals the
                                // file's stamp. VERSION is 0 for new documents.
                                mmHeadDTO.MMHeadId = DumpInvoiceDTOs[i1].DOCUMENTID;
                                mmHeadDTO.MMHeadVersion = Convert.ToInt16(DumpInvoiceDTOs[i1].VERSION);
                            }
                            if (headers[j].ToString().ToLower() == "date")
                            {
                                mmHeadDTO.MMHeadDate = Convert.ToDateTime(csv[j]);
                            }
                            if (headers[j].ToString().ToLower() == "type")
                            {

                                // The type column supplies the resolved transaction type and, from
                                // the same staged row, the charge ids, posting type, class and
                                // addresses.
                                BizTransactionTypeId = DumpInvoiceDTOs[i1].BIZTRANSACTIONTYPEID;
                                mmHeadDTO.BizTransactionTypeId = DumpInvoiceDTOs[i1].BIZTRANSACTIONTYPEID;



                                {
                                    {
                                        Priceheaderinvoiceinformationcharges = DumpInvoiceDTOs[i1].OTHERCHARGEID;

                                        Priceheaderadditionalcharges = DumpInvoiceDTOs[i1].ADDITIONALCHARGEID;

                                        TransactionType = (Byte)DumpInvoiceDTOs[i1].CLASSSFROMADDRESS;
                                        // Only posting types 0 and 3 are copied; any other value
                                        // leaves IsAccountPosting at the DTO's default.
                                        if (DumpInvoiceDTOs[i1].ACCOUNTPOSTTYPE == 0)
                                        {
                                            mmHeadDTO.IsAccountPosting = 0;
                                        }
                                        if (DumpInvoiceDTOs[i1].ACCOUNTPOSTTYPE == 3)
                                        {
                                            mmHeadDTO.IsAccountPosting = 3;
                                        }






                                        // When FROMADDRESS is 1, the ship-to party and branch
                                        // mirror the billing ones. Party columns read earlier are
                                        // copied here, and those read later copy themselves in
                                        // their own branches, so the result does not depend on
                                        // column order.
                                        if (TransactionType == 1)
                                        {
                                            mmHeadDTO.ShipToPartyId = mmHeadDTO.PartyId;
                                            mmHeadDTO.ShipToPartyBranchId = mmHeadDTO.PartyBranchId;

                                        }
                                        mmHeadDTO.BizTransactionTypeBIZTransactionTypeClassId = DumpInvoiceDTOs[i1].BIZTRANSACTIONCLASSID;
                                        mmHeadDTO.BillToAddressId = DumpInvoiceDTOs[i1].BillToAddressId;
                                        mmHeadDTO.ShipToAddressId = DumpInvoiceDTOs[i1].ShipToAddressId;
                                    }
                                }


                            }
                            if (headers[j].ToString().ToLower() == "refno")
                            {
                                mmHeadDTO.MMHeadReferenceNumber = Convert.ToString(csv[j]);
                                // On Oracle a blank reference number is stored as NONE, since
                                // Oracle treats an empty string as null.
                                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                                {
                                    if (mmHeadDTO.MMHeadReferenceNumber == "" || mmHeadDTO.MMHeadReferenceNumber == null)
                                    {
                                        mmHeadDTO.MMHeadReferenceNumber = "NONE";
                                    }
                                }

                            }
                            if (headers[j].ToString().ToLower() == "refdate")
                            {
                                // A blank reference date leaves the field unset instead of failing
                                // the date conversion.
                                if (csv[j] != null && csv[j] != "")
                                {
                                    mmHeadDTO.MMHeadReferenceDate = Convert.ToDateTime(csv[j]);
                                }
                            }
                            if (headers[j].ToString().ToLower() == "partycode")
                            {

                                // The resolved party id comes from staging, while the code is kept
                                // as written in the file.
                                mmHeadDTO.PartyId = DumpInvoiceDTOs[i1].PARTYID;
                                if (TransactionType == 1)
                                {
                                    mmHeadDTO.ShipToPartyId = mmHeadDTO.PartyId;
                                }

                                mmHeadDTO.PartyCode = Convert.ToString(csv[j]);
                            }
                            if (headers[j].ToString().ToLower() == "partyname")
                            {
                                mmHeadDTO.PartyName = Convert.ToString(csv[j]);
                            }
                            // Both the long and the short header names are accepted. The branch
                            // currency becomes the document currency and later each merged detail
                            // line's transaction currency.
                            if (headers[j].ToString().ToLower() == "partybranchcode" || headers[j].ToString().ToLower() == "ptbrcode")
                            {
                                mmHeadDTO.PartyBranchId = DumpInvoiceDTOs[i1].PARTYBRANCHID;
                                mmHeadDTO.PartyBranchCode = Convert.ToString(csv[j]);
                                if (TransactionType == 1)
                                {
                                    mmHeadDTO.ShipToPartyBranchId = mmHeadDTO.PartyBranchId;
                                }

                                mmHeadDTO.CurrencyId = DumpInvoiceDTOs[i1].PARTYBRANCHCURRENCYID;
                            }
                            if (headers[j].ToString().ToLower() == "partyrefno")
                            {
                                mmHeadDTO.MMHeadPartyReferenceNumber = Convert.ToString(csv[j]);
                                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                                {
                                    if (mmHeadDTO.MMHeadPartyReferenceNumber == "" || mmHeadDTO.MMHeadPartyReferenceNumber == null)
                                    {
                                        mmHeadDTO.MMHeadPartyReferenceNumber = "NONE";
                                    }
                                }
                            }
                            if (headers[j].ToString().ToLower() == "partyrefdate" || headers[j].ToString().ToLower() == "ptrefdate")
                            {
                                if (csv[j] != null && csv[j] != "")
                                {
                                    mmHeadDTO.MMHeadPartyReferenceDate = Convert.ToDateTime(csv[j]);
                                }
                            }
                            if (headers[j].ToString().ToLower() == "storecode")
                            {
                                // STOREID here is either the named store or the transaction type's
                                // default store, as resolved in staging.
                                mmHeadDTO.StoreId = DumpInvoiceDTOs[i1].STOREID;
                                mmHeadDTO.StoreCode = Convert.ToString(csv[j]);

                            }
                            if (headers[j].ToString().ToLower() == "tostorecode" || headers[j].ToString().ToLower() == "tstorecode")
                            {
                                mmHeadDTO.ToStoreId = DumpInvoiceDTOs[i1].TOSTOREID;
                                mmHeadDTO.ToStoreCode = Convert.ToString(csv[j]);

                            }
                            if (headers[j].ToString().ToLower() == "taxtype")
                            {

                                mmHeadDTO.TaxTransactionTypeId = DumpInvoiceDTOs[i1].TRANSACTIONTYPEID;
                                // The duty transaction type is set equal to the tax transaction
                                // type.
                                mmHeadDTO.DutyTransactionTypeId = mmHeadDTO.TaxTransactionTypeId;
                                mmHeadDTO.TaxTransactionTypeCode = Convert.ToString(csv[j]);
                            }
                            if (headers[j].ToString().ToLower() == "cod")
                            {
                                mmHeadDTO.MMHeadCODAmount = Convert.ToDouble(csv[j]);
                            }
                            if (headers[j].ToString().ToLower() == "paymentmode")
                            {
                                // A blank payment mode leaves the default. Otherwise, matched
                                // case-insensitively: cash 0, credit 1, counter 2, lc 3, boe 4,
                                // eft 5. For example, Credit gives 1.
                                if (Convert.ToString(csv[j]) != "")
                                {
                                    if (Convert.ToString(csv[j]).ToLower() == "cash")
                                    {
                                        mmHeadDTO.MMHeadModeOfPayment = 0;
                                    }
                                    else if (Convert.ToString(csv[j]).ToLower() == "credit")
                                    {
                                        mmHeadDTO.MMHeadModeOfPayment = 1;
                                    }
                                    else if (Convert.ToString(csv[j]).ToLower() == "counter")
                                    {
                                        mmHeadDTO.MMHeadModeOfPayment = 2;
                                    }
                                    else if (Convert.ToString(csv[j]).ToLower() == "lc")
                                    {
                                        mmHeadDTO.MMHeadModeOfPayment = 3;
                                    }
                                    else if (Convert.ToString(csv[j]).ToLower() == "boe")
                                    {
                                        mmHeadDTO.MMHeadModeOfPayment = 4;
                                    }
                                    else if (Convert.ToString(csv[j]).ToLower() == "eft")
                                    {
                                        mmHeadDTO.MMHeadModeOfPayment = 5;
                                    }
                                    else
                                    {
                                        // Any other non-blank value stops the whole import. i1 in
                                        // the message is the zero-based data record index.
                                        throw new MethodNotAllowedException("PaymentMode is not found for row number " + i1.ToString() + " Existing Type should be (0-Cash,1-Credit, 2-Counter 3-LC,4-BOE,5-EFT)");
                                    }
                                }
                            }
                            // These four detail fields are copied from the staged row on every
                            // column pass, regardless of headers.
                            mmDetailDTO.MMDetailProductDescription = DumpInvoiceDTOs[i1].ItemParticulars;
                            mmDetailDTO.TransactionRateUOMId = DumpInvoiceDTOs[i1].PurchaseUOMId;
                            mmDetailDTO.TransactionUOMId = DumpInvoiceDTOs[i1].PurchaseUOMId;
                            mmDetailDTO.InterOUId = DumpInvoiceDTOs[i1].InterOuId;
                            // A blank MRP leaves the rate unset; the same holds for billvalue
                            // below.
                            if (headers[j].ToString().ToLower().ToLower() == "mrp")
                            {
                                if (Convert.ToString(csv[j]) != "")
                                {
                                    mmDetailDTO.MMDetailMRPRate = Convert.ToDouble(csv[j]);
                                }
                            }
                            if (headers[j].ToString().ToLower().ToLower() == "billvalue")
                            {
                                if (Convert.ToString(csv[j]) != "")
                                {
                                    mmHeadDTO.MMHeadBillValue = Convert.ToDouble(csv[j]);
                                }
                            }


                            if (headers[j].ToString().ToLower() == "paymentterm")
                            {
                                mmHeadDTO.PaymentTermId = DumpInvoiceDTOs[i1].PaymentTermId;
                            }
                            if (headers[j].ToString().ToLower() == "route")
                            {
                                mmHeadDTO.RouteId = DumpInvoiceDTOs[i1].RouteId;
                            }
                            if (headers[j].ToString().ToLower() == "incharge")
                            {
                                mmHeadDTO.InchargeId = DumpInvoiceDTOs[i1].InchargeId;
                            }

                            // slno must be numeric and fit a 16-bit integer. After merging, only
                            // the first line of each group keeps its value.
                            if (headers[j].ToString().ToLower() == "slno")
                            {
                                mmDetailDTO.MMDetailSlNo = Convert.ToInt16(csv[j]);
                            }
                            #region Charges

                            // Charge ids come from the last type column read, carried over between
                            // records as noted above.
                            mmHeadDTO.MMHeadDocumentChargesId = Priceheaderinvoiceinformationcharges;
                            mmDetailDTO.MMDetailDetailChargesId = Priceheaderadditionalcharges;
                            #endregion
                            if (headers[j].ToString().ToLower() == "allocationid")
                            {
                                int PriceHeaderInvoiceInformationAllocation = -1;
                                // A non-numeric or blank allocation leaves -1, which is then
                                // stored, since only 0 is ignored. An allocation of 0 keeps the
                                // detail's default; 25 gives 25.
                                try
                                {
                                    PriceHeaderInvoiceInformationAllocation = Convert.ToInt32(csv[j]);
                                }
                                catch
                                {

                                }
                                if (PriceHeaderInvoiceInformationAllocation != 0)
                                {
                                    mmDetailDTO.AllocationId = PriceHeaderInvoiceInformationAllocation;
                                }

                            }

                            if (headers[j].ToString().ToLower() == "stocktype")
                            {
                                string stockpoststype = Convert.ToString(csv[j]);
                                // A blank stock type stops the import. i maps to 1, o to 2 and w
                                // to 3; any other letter leaves the default.
                                if (stockpoststype == "")
                                {
                                    throw new MethodNotAllowedException("Check Type for  Column for row number " + i1.ToString());
                                }
                                if (stockpoststype.ToLower() == "i")
                                {
                                    mmDetailDTO.MMDetailStockPostType = 1;
                                }
                                if (stockpoststype.ToLower() == "o")
                                {
                                    mmDetailDTO.MMDetailStockPostType = 2;
                                }
                                if (stockpoststype.ToLower() == "w")
                                {
                                    mmDetailDTO.MMDetailStockPostType = 3;
                                }
                            }
                            if (headers[j].ToString().ToLower() == "itemcode")
                            {

                                // Besides the item, the line receives the resolved account id and
                                // code and the staged store id.
                                mmDetailDTO.ItemId = DumpInvoiceDTOs[i1].ITEMID;
                                mmDetailDTO.ItemIsStockPosting = Convert.ToByte(DumpInvoiceDTOs[i1].ISSTOCKPOSTING);
                                mmDetailDTO.ItemCode = Convert.ToString(csv[j]);
                                mmDetailDTO.AccountId = DumpInvoiceDTOs[i1].ACCOUNTID;
                                mmDetailDTO.AccountCode = DumpInvoiceDTOs[i1].ACCOUNTCODE;
                                mmDetailDTO.StoreId = DumpInvoiceDTOs[i1].STOREID;

                            }
                            if (headers[j].ToString().ToLower() == "itemname")
                            {
                                mmDetailDTO.ItemName = Convert.ToString(csv[j]);
                            }
                            if (headers[j].ToString().ToLower() == "skucode")
                            {
                                // The SKU id is -1 when the code did not resolve, because of the
                                // read-back default.
                                mmDetailDTO.SKUId = DumpInvoiceDTOs[i1].SKUID;
                            }
                            if (headers[j].ToString().ToLower() == "stockuom")
                            {
                                mmDetailDTO.TransactionUOMId = DumpInvoiceDTOs[i1].StockUomId;
                            }

                            if (headers[j].ToString().ToLower() == "packcode")
                            {
                                mmDetailDTO.PackId = DumpInvoiceDTOs[i1].PackId;
                            }
                            #region Item Qty
                            if (headers[j].ToString().ToLower() == "quantity")
                            {
                                // All four quantity fields start as the good quantity, and the
                                // final block replaces three of them with the total. Weights use
                                // the good quantity only; for example, 4 units at weight 2.5 give
                                // 10 net and 10 gross.
                                mmDetailDTO.MMDetailGoodQuantity = Convert.ToDouble(csv[j]);
                                mmDetailDTO.MMDetailTransactionActualQuantity = Convert.ToDouble(csv[j]);
                                mmDetailDTO.MMDetailActualQuantity = Convert.ToDouble(csv[j]);
                                mmDetailDTO.MMDetailTransactionQuantity = Convert.ToDouble(csv[j]);
                                mmDetailDTO.MMDetailItemNetWeight = mmDetailDTO.MMDetailGoodQuantity * Convert.ToDouble(DumpInvoiceDTOs[i1].ITEMWEIGHT);

                                mmDetailDTO.MMDetailItemGrossWeight = mmDetailDTO.MMDetailGoodQuantity * Convert.ToDouble(DumpInvoiceDTOs[i1].ITEMWEIGHT);
                            }
                            if (headers[j].ToString().ToLower() == "rejectedquantity")
                            {
                                mmDetailDTO.MMDetailRejectedQuantity = Convert.ToDouble(csv[j]);

                            }
                            if (headers[j].ToString().ToLower() == "reworkquantity")
                            {
                                mmDetailDTO.MMDetailReworkQuantity = Convert.ToDouble(csv[j]);
                            }
                            if (headers[j].ToString().ToLower() == "otherquantity")
                            {
                                mmDetailDTO.MMDetailOtherQuantity = Convert.ToDouble(csv[j]);
                            }
                            #endregion
                            #region Item Rate Vaue
                            if (headers[j].ToString().ToLower() == "rate")
                            {

                                // The rate is taken as both the local and the foreign rate, with
                                // conversion factors of 1.
                                mmDetailDTO.MMDetailRate = Convert.ToDouble(csv[j]);
                                mmDetailDTO.MMDetailRateFC = mmDetailDTO.MMDetailRate;
                                mmDetailDTO.MMDetailTransactionRate = mmDetailDTO.MMDetailRate;
                                mmDetailDTO.MMDetailTransactionCurrencyConversion = 1;
                                mmDetailDTO.MMDetailRateConversion = 1;
                            }
                            if (headers[j].ToString().ToLower() == "isfree")
                            {
                                // A blank isfree keeps the default; anything else must convert to
                                // a byte.
                                if (Convert.ToString(csv[j]) == "")
                                {
                                }
                                else
                                {
                                    mmDetailDTO.MMDetailIsFree = Convert.ToByte(csv[j]);
                                }
                            }
                            if (headers[j].ToString().ToLower() == "basic value" || headers[j].ToString().ToLower() == "basicvalue")
                            {
                                // The basic value is rounded to two decimals, so 10.456 becomes
                                // 10.46. When the column is absent or 0, the final block computes
                                // quantity times rate.
                                mmDetailDTO.MMDetailItemBasicValue = Math.Round(Convert.ToDouble(csv[j]), 2);
                                mmDetailDTO.MMDetailItemBasicValueFC = mmDetailDTO.MMDetailItemBasicValue;

                            }
                            #endregion
                            #region Item Delivery Info
                            if (headers[j].ToString().ToLower() == "deliveryou")
                            {
                                // The delivery OU comes from staging, where a blank delivery code
                                // fell back to the document's OU.
                                mmDetailDTO.DeliveryOuId = DumpInvoiceDTOs[i1].DELIVERYOUID;
                            }
                            if (headers[j].ToString().ToLower() == "deliverytype" || headers[j].ToString().ToLower() == "deltype")
                            {
                                string delvierytype = Convert.ToString(csv[j]);
                                if (delvierytype == "")
                                {
                                    // A blank delivery type defaults to 1; any other value must
                                    // convert to a byte.
                                    mmDetailDTO.MMDetailDeliveryType = 1;
                                }
                                else
                                {
                                    mmDetailDTO.MMDetailDeliveryType = Convert.ToByte(delvierytype);
                                }
                            }
                            if (headers[j].ToString().ToLower() == "deliverydate" || headers[j].ToString().ToLower() == "deldate")
                            {
                                string delvierydate = Convert.ToString(csv[j]);
                                if (delvierydate == "")
                                {
                                    // A blank delivery date falls back to the record's date
                                    // column, found by header name. The plan date always follows
                                    // the required date.
                                    for (int j1 = 0; j1 < fieldCount1; j1++)
                                    {
                                        if (headers[j1].ToString().ToLower() == "date")
                                        {
                                            mmDetailDTO.MMDetailRequiredDeliveryDate = Convert.ToDateTime(csv[j1]);
                                        }
                                    }
                                }
                                else
                                {
                                    mmDetailDTO.MMDetailRequiredDeliveryDate = Convert.ToDateTime(csv[j]);
                                }
                                mmDetailDTO.MMDetailPlanDeliveryDate = mmDetailDTO.MMDetailRequiredDeliveryDate;
                            }
                            if (headers[j].ToString().ToLower() == "deliverytime" || headers[j].ToString().ToLower() == "deltime")
                            {
                                string delvierytime = Convert.ToString(csv[j]);
                                if (delvierytime == "")
                                {
                                    // A blank time uses the current clock as minutes since
                                    // midnight, so 14:30 gives 870. Non-blank text is handed to
                                    // Timecalulation together with the record index.
                                    mmDetailDTO.DeliveryTime = Convert.ToInt16((System.DateTime.Now.Hour * 60) + System.DateTime.Now.Minute);
                                }
                                else
                                {
                                    mmDetailDTO.DeliveryTime = Timecalulation(delvierytime, i1);
                                }
                            }
                            if (headers[j].ToString().ToLower() == "deliveryinstructions" || headers[j].ToString().ToLower() == "delinstrns")
                            {
                                mmHeadDTO.MMHeadDeliveryInstructions = Convert.ToString(csv[j]);
                            }
                            #endregion
                            if (headers[j].ToString().ToLower() == "batchslno")
                            {
                                string batchnumber = Convert.ToString(csv[j]);
                                // Exclamation marks are stripped from batch numbers, as they are
                                // from EXW lot numbers below.
                                batchnumber = batchnumber.Replace("!", "");
                                mmDetailDTO.MMDetailBatchNumber = batchnumber;
                            }
                            if (headers[j].ToString().ToLower() == "itemremarks" || headers[j].ToString().ToLower() == "itremarks")
                            {
                                mmDetailDTO.MMDetailRemarks = Convert.ToString(csv[j]);
                            }
                            if (headers[j].ToString().ToLower() == "status")
                            {
                                try
                                {
                                    // A non-numeric status becomes 0, and status 0 is raised to 1
                                    // before saving.
                                    mmHeadDTO.MMHeadStatus = Convert.ToByte(csv[j]);
                                }
                                catch (Exception)
                                {
                                    mmHeadDTO.MMHeadStatus = 0;
                                }
                            }

                            #region BuyBack
                            if (headers[j].ToString().ToLower() == "agreementnumber")
                            {
                                mmHeadDTO.AgreementNumber = Convert.ToString(csv[j]);
                            }
                            if (headers[j].ToString().ToLower() == "buybackslno")
                            {
                                if (Convert.ToString(csv[j]) != "")
                                {
                                    mmDetailDTO.BuyBackForSlNo = Convert.ToInt16(Convert.ToString(csv[j]));
                                }
                            }
                            if (headers[j].ToString().ToLower() == "buybackitem")
                            {
                                if (Convert.ToString(csv[j]) != "")
                                {
                                    // The buy-back item is looked up among this file's staged rows
                                    // by item code, case-insensitively, and takes the first
                                    // match's ITEMID. A code not used as a line item anywhere in
                                    // the file stops the import.
                                    List<DumpInvoiceDTO> DumpInvoiceDTOTemp = DumpInvoiceDTOs.FindAll(DTO => DTO.ITEMCODE.ToLower() == Convert.ToString(csv[j]).ToLower());

                                    if (DumpInvoiceDTOTemp.Count > 0)
                                    {
                                        mmDetailDTO.BuyBackForItem = DumpInvoiceDTOTemp[0].ITEMID;

                                    }
                                    else
                                    {
                                        throw new MethodNotAllowedException("Buyback Item code>>" + Convert.ToString(csv[j]) + "  is not found in the Itemcode List");
                                    }
                                }
                            }
                            #endregion
                            #region Warranty Details
                            // Warranty item and SKU ids are copied from staging on every column
                            // pass; the warranty dates, months and quantities below come straight
                            // from the file.
                            mmDetailDTO.WarrantyItemId = DumpInvoiceDTOs[i1].WARRANTYITEMID;

                            mmDetailDTO.WarrantySKUId = DumpInvoiceDTOs[i1].WARRANTYSKUID;


                            if (headers[j].ToString().ToLower() == "warrantycomprehensiveto")
                            {
                                mmDetailDTO.WarrantyComprehensiveTo = Convert.ToDateTime(csv[j]);
                            }
                            if (headers[j].ToString().ToLower() == "warrantywarrantyfrom")
                            {
                                mmDetailDTO.WarrantyWarrantyFrom = Convert.ToDateTime(csv[j]);
                            }
                            if (headers[j].ToString().ToLower() == "warrantywarrantyto")
                            {
                                mmDetailDTO.WarrantyWarrantyTo = Convert.ToDateTime(csv[j]);
                            }
                            if (headers[j].ToString().ToLower() == "warrantyewnumber")
                            {
                                mmDetailDTO.WarrantyEwNumber = Convert.ToString(csv[j]);
                            }
                            if (headers[j].ToString().ToLower() == "warrantyewmonths")
                            {
                                mmDetailDTO.WarrantyEwMonths = Convert.ToDouble(csv[j]);
                            }
                            if (headers[j].ToString().ToLower() == "warrantyextendedfrom")
                            {
                                mmDetailDTO.WarrantyExtendedFrom = Convert.ToDateTime(csv[j]);
                            }
                            if (headers[j].ToString().ToLower() == "warrantyextendedto")
                            {
                                mmDetailDTO.WarrantyExtendedTo = Convert.ToDateTime(csv[j]);
                            }
                            if (headers[j].ToString().ToLower() == "warrantyquantity")
                            {
                                mmDetailDTO.WarrantyQuantity = Convert.ToDouble(csv[j]);
                            }
                            if (headers[j].ToString().ToLower() == "warrantycomprehensivemonths")
                            {
                                mmDetailDTO.WarrantyComprehensiveMonths = Convert.ToDouble(csv[j]);
                            }
                            if (headers[j].ToString().ToLower() == "warrantynoncomprehensivemonths")
                            {
                                mmDetailDTO.WarrantyNonComprehensiveMonths = Convert.ToDouble(csv[j]);
                            }
                            #endregion
                            #region EXW Field
                            if (headers[j].ToString().ToLower() == "exwbiztransactiontypecode")
                            {
                                mmDetailDTO.EXWBizTransactionTypeCode = Convert.ToString(csv[j]);
                            }
                            if (headers[j].ToString().ToLower() == "exwitemcode")
                            {
                                mmDetailDTO.EXWItemCode = Convert.ToString(csv[j]);
                            }
                            if (headers[j].ToString().ToLower() == "exwskucode")
                            {
                                mmDetailDTO.EXWSKUCode = Convert.ToString(csv[j]);
                            }
                            if (headers[j].ToString().ToLower() == "exwdocumentnumber")
                            {
                                mmDetailDTO.EXWDocumentNumber = Convert.ToString(csv[j]);
                            }
                            if (headers[j].ToString().ToLower() == "exwlotnumber")
                            {
                                mmDetailDTO.EXWLotNumber = Convert.ToString(csv[j]);
                                // The null check guards the strip; Convert.ToString on a null
                                // field returns an empty string rather than null.
                                if (mmDetailDTO.EXWLotNumber != null)
                                {
                                    mmDetailDTO.EXWLotNumber = mmDetailDTO.EXWLotNumber.Replace("!", "");
                                }
                            }

                            #endregion

                            #region All are filled Add to list
                            // When the last column has been processed, the detail is complete.
                            // Totals, charges and attachment to its document happen only here,
                            // once per record.
                            if (j == fieldCount1 - 1)
                            {
                                // The actual and transaction quantities become the sum of the four
                                // quantity columns. For example, 10 good, 1 rejected, 0 rework and
                                // 2 other give 13, while MMDetailGoodQuantity stays 10.
                                double totalquantity = Convert.ToDouble(mmDetailDTO.MMDetailGoodQuantity) + Convert.ToDouble(mmDetailDTO.MMDetailRejectedQuantity) + Convert.ToDouble(mmDetailDTO.MMDetailReworkQuantity) + Convert.ToDouble(mmDetailDTO.MMDetailOtherQuantity);
                                mmDetailDTO.MMDetailTransactionActualQuantity = totalquantity;
                                mmDetailDTO.MMDetailActualQuantity = totalquantity;
                                mmDetailDTO.MMDetailTransactionQuantity = totalquantity;
                                // Without a basic value, the line value is good quantity times
                                // rate, for example 10 × 50 = 500.
                                if (mmDetailDTO.MMDetailItemBasicValue == 0)
                                {
                                    mmDetailDTO.MMDetailItemBasicValue = (mmDetailDTO.MMDetailGoodQuantity * mmDetailDTO.MMDetailRate);
                                }


                                // Both charge helpers receive the OU and branch currencies, the
                                // current record and the open DAL. Header charges are assigned
                                // first, and the detail helper receives the updated header.
                                mmHeadDTO = AssignHeaderCharges(Priceheaderinvoiceinformationcharges, mmHeadDTO, DumpInvoiceDTOs[i1].OUCURRENCYID, DumpInvoiceDTOs[i1].PARTYBRANCHCURRENCYID, csv, fieldCount1, headers, GenericLazyLoadingTransaction, LoginDTO);
                                mmDetailDTO = AssignDetailCharges(Priceheaderadditionalcharges, mmHeadDTO, DumpInvoiceDTOs[i1].OUCURRENCYID, DumpInvoiceDTOs[i1].PARTYBRANCHCURRENCYID, mmDetailDTO, csv, fieldCount1, headers, GenericLazyLoadingTransaction, LoginDTO);
                                // The document key is number, work OU, work period and transaction
                                // type. The OU and period come from LoginDTO, which the oucode and
                                // periodcode columns set for this record.
                                List<MMHeadDTO> mmHeadDTOListtemp = mmHeadDTOList.FindAll(dto => dto.MMHeadNumber == DocumentNumber && dto.OUId == LoginDTO.WorkOUId && dto.MMHeadPeriodId == LoginDTO.WorkPeriodId && dto.BizTransactionTypeId == BizTransactionTypeId);

                                // First record of a document: its header goes into both lists as
                                // the same object, so details added later through mmHeadDTOList
                                // also appear in FinalMMHeadDTOs.
                                if (mmHeadDTOListtemp.Count == 0)
                                {
                                    mmHeadDTOList.Add(mmHeadDTO);
                                    List<MMHeadDTO> mmHeadDTOListt = mmHeadDTOList.FindAll(dto => dto.MMHeadNumber == DocumentNumber && dto.OUId == LoginDTO.WorkOUId && dto.MMHeadPeriodId == LoginDTO.WorkPeriodId && dto.BizTransactionTypeId == BizTransactionTypeId);
                                    mmHeadDTOListt[0].MMDetailArray.Add(mmDetailDTO);
                                    FinalMMHeadDTOs.Add(mmHeadDTOListt[0]);
                                }
                                else
                                {
                                    // Later records of the same document add only their detail
                                    // line. Their own header values, including dates, references
                                    // and charges, are discarded.
                                    List<MMHeadDTO> mmHeadDTOList1 = mmHeadDTOList.FindAll(dto => dto.MMHeadNumber == DocumentNumber && dto.OUId == LoginDTO.WorkOUId && dto.MMHeadPeriodId == LoginDTO.WorkPeriodId && dto.BizTransactionTypeId == BizTransactionTypeId);
                                    mmHeadDTOList1[0].MMDetailArray.Add(mmDetailDTO);
                                }
                            }
                            #endregion

                        }

                    }
                    i1++;

                }
                #endregion
                }


                #region Find Distinct Lot
                List<LotDTO> LotDTOs1 = new List<LotDTO>();

                // Lot data is collected once for all built documents; LotDTOs1 is then passed to
                // every AssignBatchGridFastNew call below.
                LotDTOs1 = FindDistinctLot(FinalMMHeadDTOs, LoginDTO, GenericLazyLoadingTransaction);
                #endregion

                #region Gridlist Creation
                for (int i = 0; i < FinalMMHeadDTOs.Count; i++)
                {

                    // Documents whose transaction type is in the class-level
                    // BIZTransactionTypeDTOs list use the variant that takes the type, item and
                    // lot lists. The others fall back to AssignBatchGrid with only the type id.
                    // Either way the returned header replaces the list entry.
                    List<BIZTransactionTypeDTO> BIZTransactionTypeDTO = BIZTransactionTypeDTOs.FindAll(DTO3 => DTO3.BIZTransactionTypeId == FinalMMHeadDTOs[i].BizTransactionTypeId);

                    if (BIZTransactionTypeDTO.Count > 0)
                    {

                        FinalMMHeadDTOs[i] = mmHeadBLL.AssignBatchGridFastNew(FinalMMHeadDTOs[i], BIZTransactionTypeDTO[0], ItemDTOs, LotDTOs1, LoginDTO, GenericLazyLoadingTransaction);

                    }
                    else
                    {
                        FinalMMHeadDTOs[i] = mmHeadBLL.AssignBatchGrid(FinalMMHeadDTOs[i], FinalMMHeadDTOs[i].BizTransactionTypeId, LoginDTO);
                    }
                }
                #endregion
                #region Group same item to unique item
                for (int j = 0; j < FinalMMHeadDTOs.Count; j++)
                {
                    List<MMDetailDTO> MMDetailDTOList = CommonFunction.ConvertILisTToList<MMDetailDTO>(FinalMMHeadDTOs[j].MMDetailArray);
                    // Detail lines with equal item, SKU, stock post type, rate and delivery type
                    // are merged. The first line of each group carries the sums, and its other
                    // fields, such as remarks and batch number, win over the others'. Groups keep
                    // the order in which their first line appeared.
                    List<MMDetailDTO> MMDetailDTOUnique = MMDetailDTOList.GroupBy(Current => new { Current.ItemId
                        , Current.SKUId, Current.MMDetailStockPostType, Current.MMDetailRate, Current.MMDetailDeliveryType
                    })
                                       .Select(EmployeeRecords => EmployeeRecords.First())
                                       .ToList();
                    List<MMDetailDTO> MMDetailDTOFinal = new List<MMDetailDTO>();
                    for (int i = 0; i < MMDetailDTOUnique.Count; i++)
                    {
                        // Collects every line of the group, the first included. Their values are
                        // summed in decimal and converted back to double.
                        List<MMDetailDTO> MMDetailDTOList1 = MMDetailDTOList.FindAll(DTO => DTO.ItemId == MMDetailDTOUnique[i].ItemId
                        && DTO.SKUId == MMDetailDTOUnique[i].SKUId && DTO.MMDetailStockPostType == MMDetailDTOUnique[i].MMDetailStockPostType
                        && DTO.MMDetailRate == MMDetailDTOUnique[i].MMDetailRate && DTO.MMDetailDeliveryType == MMDetailDTOUnique[i].MMDetailDeliveryType
                        );
                        decimal totalgoodquantity = 0;
                        decimal totalactualquantity = 0;
                        decimal totaltotalquantity = 0;
                        decimal totaltransactionquantity = 0;
                        decimal totalbasic = 0;
                        decimal totalnetweight = 0;
                        decimal totalgrossweight = 0;
                        List<LotDetailDTO> LotDetailDTOList = new List<LotDetailDTO>();
                        for (int k = 0; k < MMDetailDTOList1.Count; k++)
                        {

                            totalgoodquantity = totalgoodquantity + Convert.ToDecimal(MMDetailDTOList1[k].MMDetailGoodQuantity);
                            totalactualquantity = totalactualquantity + Convert.ToDecimal(MMDetailDTOList1[k].MMDetailTransactionActualQuantity);
                            totaltotalquantity = totaltotalquantity + Convert.ToDecimal(MMDetailDTOList1[k].MMDetailActualQuantity);
                            totaltransactionquantity = totaltransactionquantity + Convert.ToDecimal(MMDetailDTOList1[k].MMDetailTransactionQuantity);
                            totalnetweight = totalnetweight + Convert.ToDecimal(MMDetailDTOList1[k].MMDetailItemNetWeight);
                            totalgrossweight = totalgrossweight + Convert.ToDecimal(MMDetailDTOList1[k].MMDetailItemGrossWeight);
                            totalbasic = totalbasic + Convert.ToDecimal(MMDetailDTOList1[k].MMDetailItemBasicValue);

                            // The lot details of every merged line are concatenated onto the
                            // carrier line; their serial numbers are renumbered below.
                            for (int j1 = 0; j1 < MMDetailDTOList1[k].MMLotDetailArray.Count; j1++)
                            {
                                LotDetailDTOList.Add(MMDetailDTOList1[k].MMLotDetailArray[j1]);
                            }
                        }
                        // For example, two lines of item 7 at rate 50 with 3 and 2 good units and
                        // basic values 150 and 100 become one line of 5 units worth 250.
                        MMDetailDTOUnique[i].MMDetailGoodQuantity = Convert.ToDouble(totalgoodquantity);
                        MMDetailDTOUnique[i].MMDetailTransactionActualQuantity = Convert.ToDouble(totalactualquantity);
                        MMDetailDTOUnique[i].MMDetailActualQuantity = Convert.ToDouble(totaltotalquantity);
                        MMDetailDTOUnique[i].MMDetailTransactionQuantity = Convert.ToDouble(totaltransactionquantity);
                        MMDetailDTOUnique[i].MMLotDetailArray = LotDetailDTOList;
                        // Each merged line takes the document's currency, which the branch lookup
                        // set.
                        MMDetailDTOUnique[i].TransactionCurrencyId = FinalMMHeadDTOs[j].CurrencyId;
                        MMDetailDTOUnique[i].MMDetailItemBasicValue = Convert.ToDouble(totalbasic);
                        MMDetailDTOUnique[i].MMDetailItemBasicValueFC = Convert.ToDouble(totalbasic);
                        MMDetailDTOUnique[i].MMDetailItemNetWeight = Convert.ToDouble(totalnetweight);
                        MMDetailDTOUnique[i].MMDetailItemGrossWeight = Convert.ToDouble(totalgrossweight);

                        MMDetailDTOFinal.Add(MMDetailDTOUnique[i]);

                    }
                    // The detail list is replaced by the merged lines, so its count can shrink.
                    FinalMMHeadDTOs[j].MMDetailArray = MMDetailDTOFinal;
                }
                #endregion

                #region Reassign Lot Detail SlNo
                for (int j = 0; j < FinalMMHeadDTOs.Count; j++)
                {
                    for (int k = 0; k < FinalMMHeadDTOs[j].MMDetailArray.Count; k++)
                    {
                        // Lines without a lot list are skipped.
                        if (FinalMMHeadDTOs[j].MMDetailArray[k].MMLotDetailArray != null)
                        {
                            for (int l = 0; l < FinalMMHeadDTOs[j].MMDetailArray[k].MMLotDetailArray.Count; l++)
                            {
                                // Lot serial numbers restart at 1 within each detail line, so
                                // concatenated numbers 1, 2, 1 become 1, 2, 3.
                                FinalMMHeadDTOs[j].MMDetailArray[k].MMLotDetailArray[l].LotDetailSlNo = Convert.ToInt16(l + 1);
                            }
                        }
                    }
                }
                #endregion

                #region Calculate Charges Value
                for (int k = 0; k < FinalMMHeadDTOs.Count; k++)
                {
                    // Detail charges are valued before header charges for each document, both in
                    // the document's currency. The results are committed together once all
                    // documents are done.
                    FinalMMHeadDTOs[k] = Dump.AssignValueToChargeDetail(FinalMMHeadDTOs[k], FinalMMHeadDTOs[k].CurrencyId, LoginDTO, GenericLazyLoadingTransaction);
                    FinalMMHeadDTOs[k] = Dump.AssignValueToChargeHeader(FinalMMHeadDTOs[k], FinalMMHeadDTOs[k].CurrencyId, LoginDTO, GenericLazyLoadingTransaction);
                }
                GenericLazyLoadingTransaction.Commit();
                #endregion

                #region Assign TotalQty and Value
                // Header totals are summed from the merged detail lines. The foreign-currency net
                // value is set equal to the local one.
                for (int k = 0; k < FinalMMHeadDTOs.Count; k++)
                {
                    decimal totalquantity = 0;
                    decimal mmheadvalue = 0;
                    decimal mmheadcostvalue = 0;
                    decimal totalgrossvalue = 0;
                    decimal mmheadnetvalue = 0;
                    for (int j = 0; j < FinalMMHeadDTOs[k].MMDetailArray.Count; j++)
                    {
                        totalquantity = totalquantity + Convert.ToDecimal(FinalMMHeadDTOs[k].MMDetailArray[j].MMDetailActualQuantity);
                        mmheadvalue = mmheadvalue + Convert.ToDecimal(FinalMMHeadDTOs[k].MMDetailArray[j].MMDetailItemBasicValue);
                        mmheadcostvalue = mmheadcostvalue + Convert.ToDecimal(FinalMMHeadDTOs[k].MMDetailArray[j].MMDetailItemNetCost);
                        totalgrossvalue = totalgrossvalue + Convert.ToDecimal(FinalMMHeadDTOs[k].MMDetailArray[j].MMDetailItemGrossValue);
                        mmheadnetvalue = mmheadnetvalue + Convert.ToDecimal(FinalMMHeadDTOs[k].MMDetailArray[j].MMDetailItemNetValue);
                    }
                    FinalMMHeadDTOs[k].MMHeadTotalQuantity = Convert.ToDouble(totalquantity);
                    FinalMMHeadDTOs[k].MMHeadTotalItemBasicValue = Convert.ToDouble(mmheadvalue);
                    FinalMMHeadDTOs[k].MMHeadCostValue = Convert.ToDouble(mmheadcostvalue);
                    FinalMMHeadDTOs[k].MMHeadTotalItemGrossValue = Convert.ToDouble(totalgrossvalue);
                    FinalMMHeadDTOs[k].MMHeadTotalNetValue = Convert.ToDouble(mmheadnetvalue);
                    FinalMMHeadDTOs[k].MMHeadTotalNetValueFC = Convert.ToDouble(mmheadnetvalue);
                    if (FinalMMHeadDTOs[k].MMHeadStatus == 0)
                    {
                        // Documents whose status stayed 0, including those whose status column
                        // failed to parse, are saved with status 1.
                        FinalMMHeadDTOs[k].MMHeadStatus = 1;
                    }
                }
                #endregion

                PREGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // The highest employee id other than -1 becomes the fallback in-charge for
                // documents whose in-charge is still -1. With no row returned, the fallback stays
                // -1.
                IList EmpId = PREGenericLazyLoading.ExceuteSelectQuery("select MAX(Employeeid) as Employeeid from MEMPLOYEE where EMPLOYEEID<>-1", LoginDTO);
                int InchargEmployeeId1 = -1;
                if (EmpId.Count == 0)
                {
                }
                else
                {
                    InchargEmployeeId1 = Convert.ToInt32(EmpId[0]);
                }
                PREGenericLazyLoading.Commit();
                string messageText = "";

                #region Finalize And Insert
                // Documents are saved one at a time. Before each save, LoginDTO's work OU and
                // period are set to the document's, so Save runs with them.
                for (int i1 = 0; i1 < FinalMMHeadDTOs.Count; i1++)
                {
                    LoginDTO.WorkOUId = FinalMMHeadDTOs[i1].OUId;
                    LoginDTO.WorkPeriodId = FinalMMHeadDTOs[i1].MMHeadPeriodId;
                    string DocumentNumber = FinalMMHeadDTOs[i1].MMHeadNumber;   
                    if (FinalMMHeadDTOs[i1].InchargeId == -1)
                    {
                        FinalMMHeadDTOs[i1].InchargeId = InchargEmployeeId1;
                    }
                    try
                    {
                        // Save's return value is inserted into the message. A failed save does not
                        // stop the loop: its message, preferring the inner exception's text, is
                        // recorded, and the next document is tried.
                        messageText = messageText + "Record  saved for " + DocumentNumber + "with " + mmHeadBLL.Save(FinalMMHeadDTOs[i1], LoginDTO, null, false) + "\r\n\r\n";
                    }
                    catch (Exception ex)
                    {
                        if (ex.InnerException != null)
                        {
                            messageText = messageText + "Record not saved for " + DocumentNumber + " because of " + ex.InnerException.Message + "\r\n\r\n";
                        }
                        else
                        {
                            messageText = messageText + "Record not saved for " + DocumentNumber + " because of " + ex.Message + "\r\n\r\n";
                        }
                    }
                    finally
                    {
                        // The imported count goes up after every attempt, saved or not, and the
                        // end time is refreshed, so progress can be followed while the loop runs.
                        query = "UPDATE MIMPORTSTATUS set IMPORTEDDOCUMENT=IMPORTEDDOCUMENT+1,IMPORTENDDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid";
                        GenericLazyLoadingTransaction = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                        query = query.Replace(":importstatusid", eventid.ToString());
                        connection.Executequery(query, LoginDTO);
                        GenericLazyLoadingTransaction.Commit();
                    }
                }
                #endregion
                // The report is written to IMPORT.txt in the validation log folder and also
                // returned to the caller.
                CommonFunction.WriteJosnToFile(messageText, path + @"\IMPORT.txt");

                return messageText;
            }
            catch (Exception ex)
            {
                // Only the DAL objects held last are rolled back. Statements already committed,
                // including every staging lookup and every saved document, remain.
                if (PREGenericLazyLoading != null)
                {
                    PREGenericLazyLoading.Rollback();
                }
                if (GenericLazyLoadingTransaction != null)
                {
                    GenericLazyLoadingTransaction.Rollback();
                }
                // The exception is rethrown after rollback, including the
                // MethodNotAllowedException that carries the validation log path.
                throw ex;
            }
            finally
            {

                try
                {
                // The staging table is dropped on every exit once its name exists, through the
                // connection rather than a DAL transaction.
                string querydelte = "DROP TABLE DUMPINVOICE:tableid";
                querydelte = querydelte.Replace(":tableid", TableId);
                if (TableId != "")
                {
                    connection.Executequery(querydelte, LoginDTO);
                }


                // Ends every run with status 1 and an end time, unless validation already set 3.
                string query = "UPDATE MIMPORTSTATUS set IMPORTSTATUS=1,IMPORTENDDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid and IMPORTSTATUS<>3";
                GenericLazyLoadingTransaction = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                query = query.Replace(":importstatusid", eventid.ToString());
                GenericLazyLoadingTransaction.ExceuteQuery(query, LoginDTO, null);
                GenericLazyLoadingTransaction.Commit();

                // Class-level lists are cleared so the next run, which waits on the same mutex,
                // starts without this run's data.
                mmHeadBLL = null;
                CommonFunction = null;
                DumpInvoiceDTOs = null;
                ExchangeDTOs = null;
                ChargeDTOs = null;
                BIZTransactionTypeDTOs = null;
                ItemDTOs = null;
                LogFileWriting = null;
                path1 = "";
                path = "";
                Dump = null;
                }
                finally
                {
                // The mutex is released last, after the staging table drop and the status row
                // update have been attempted. This keeps the next import on this instance from
                // starting while cleanup is still running.
                _sessionMutex.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Throws unless filePath, once made absolute, lies inside folder.
        /// </summary>
        private static void EnsureWithinFolder(string folder, string filePath)
        {
            string root = Path.GetFullPath(folder);
            // The separator is appended so that a sibling folder sharing a prefix does not pass.
            // Root /logs/Attachment/ rejects /logs/AttachmentOld/x.csv, which would match a bare
            // /logs/Attachment.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            // The comparison ignores case, so a path that differs from the root only in letter
            // case is accepted.
            if (!Path.GetFullPath(filePath).StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new MethodNotAllowedException("Invalid file name");
            }
        }
    }
}
