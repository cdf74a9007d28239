/*
 * Imports material documents from an uploaded CSV, plus an optional CSV of voucher allocations, in
 * stages. Each file is copied into its own per-run table, codes are turned into ids with set-based
 * SQL, stored validation queries are run, and only then are document objects built and saved. A
 * mutex is held for the whole run, MIMPORTSTATUS records progress, and logs go into a fresh folder
 * whose path is returned. Resolved rows are read back in ID order and paired by position with a
 * second pass over the same CSV. The finally block drops the staging tables, closes the status row
 * and releases the mutex.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.LotDetail;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using System.Linq;
using TalraVia.DTO.Pack;
using System.IO;
using LumenWorks.Framework.IO.Csv;
using Evrenia.AccountsDAL.DTO.Voucher;
using TalraVia.DTO.Lot;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.FrameworkDAL.DTO.UOM;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System.Diagnostics;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.LoggingDAL;
using Evrenia.FrameworkDAL.Poco.Lock;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.MMBLL.MMHead;

namespace Evrenia.MMBLL.MMHeadImport
{
    public partial class MMHeadImportusingDump
        {
            /// <summary>
            /// Returns the path of the log folder it creates, or an empty string when validation
            /// fails and ImportSubTypeId is not the one value that gets the path back. FileName and
            /// SecondFile are looked up inside the attachment folder, and an empty SecondFile turns
            /// off the whole voucher part. IsSkip equal to 1 leaves documents that already exist
            /// untouched. IsImportPreProcess, ImportSubTypeId and FileNames are written into the
            /// status row. ApprovalDuringImport equal to 1 is the only value that clears BulkImport
            /// on each header.
            /// </summary>
            public string MMHeadCsvImport(string FileName, string SecondFile, int IsSkip, int IsImportPreProcess, int ImportSubTypeId, string FileNames,
                LoginDTO LoginDTO, int ApprovalDuringImport = 0)
            {
                // DBMethod is replaced by a new DAL at almost every step, and DBMethod1 serves
                // only the status-row updates. Both start as null so the catch block can tell
                // whether there is anything to roll back.
                IGenericLazyLoadingFrameDAL DBMethod = null;
                IGenericLazyLoadingFrameDAL DBMethod1 = null;
                // The log writer for the validation, timing and import result files, all placed in
                // the per-run log folder.
                ILogFrameDAL Log = new LogFrameDAL();
                // Conn runs statements outside the DAL objects: the status insert, the
                // per-document progress update, the column-name lookup for validation output, and
                // the table drops in the finally block.
                ApplicationConnection Conn = new ApplicationConnection();
                // Both staging table names stay empty until their tables are created. The finally
                // block skips a DROP whose name is still empty, so an early failure does not try
                // to drop a table that was never made.
                string TempTableName = "";
                string TempVoucherTableName = "";
                // Holds the key of this run's MIMPORTSTATUS row. Every later status update puts it
                // into its WHERE clause as plain text.
                int ImportstatusId = 0;
                // Used for batch assignment and for the final Save or Delete of each document; the
                // finally block sets it to null.
                IMMHeadBLL IMMHeadBLL = new MMHeadBLL();
                // Serves placeholder filling, configuration reads, list conversion and the result
                // file write throughout the method.
                ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
                string CSVPath = "";
                string LogSavePath = "";
                string QueryToExecute = "";
                // Any exception below rolls back whichever DAL objects exist and is rethrown. The
                // outer finally always drops the staging tables and releases the mutex.
                try
                {
                    // Dump Csv to Normal to take DTO in Ram
                    Stopwatch stopWatch = System.Diagnostics.Stopwatch.StartNew();
                    // Times the span from the status insert through staging, code resolution and
                    // validation; the elapsed value is logged later as DumpToValidation.
                    stopWatch.Start();
                    // Set on the shared LoginDTO before any DAL object is built from it, so every
                    // DAL created in this method is constructed after the change.
                    LoginDTO.IsTransactionBeginRequired = 2;
                    // The mutex is taken before any file or table work and released only in the
                    // innermost finally at the very end, so runs that share this mutex do not
                    // overlap. An exception after this point still reaches that release.
                    _sessionMutex.WaitOne();
                    // Both input files are read from this folder, built from the LogPath
                    // configuration value plus a fixed subfolder. The second path is built even
                    // when SecondFile is empty but is only opened when it is not.
                    CSVPath = CommonFunction.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                    string SourcePath = CSVPath + FileName;
                    string SecondSourcePath = CSVPath + SecondFile;
                    // MMHeadDTOs is searched to find an existing header for a record, and
                    // FinalMMHeadDTOs keeps the same header objects in first-seen order for all
                    // later processing. A header enters both lists once, at the moment it is first
                    // created.
                    List<MMHeadDTO> FinalMMHeadDTOs = new List<MMHeadDTO>();
                    List<MMHeadDTO> MMHeadDTOs = new List<MMHeadDTO>();
                    String StatusIns = "";
                    // The two dialects differ only in how the new key comes back: SQL Server
                    // returns it with OUTPUT INSERTED, Oracle with RETURNING INTO. The row starts
                    // with zero totals and IMPORTSTATUS 0.
                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                    {
                        StatusIns = @"insert into MIMPORTSTATUS(OUID,ENTITYID,ISPREPROCESS,IMPORTTYPE,IMPORTSUBTYPEID,IMPORTFILENAME,
TOTALDOCUMENT,IMPORTEDDOCUMENT,IMPORTSTATUS,CREATEDBYID,CREATEDON,TENANTID)
Output Inserted.IMPORTSTATUSID values(:ouid,:entityid,:ispreprocess,':importtype',:importsubtypeid,':importfilename',0,0,0,:userid,getdate(),:tenantid)";
                    }
                    else
                    {
                        StatusIns = @"insert into MIMPORTSTATUS(OUID,ENTITYID,ISPREPROCESS,IMPORTTYPE,IMPORTSUBTYPEID,IMPORTFILENAME,
TOTALDOCUMENT,IMPORTEDDOCUMENT,IMPORTSTATUS,CREATEDBYID,CREATEDON,TENANTID)
values(:ouid,:entityid,:ispreprocess,':importtype',:importsubtypeid,':importfilename',0,0,0,:userid,sysdate,:tenantid)  RETURNING IMPORTSTATUSID INTO :id";
                    }
                    // Names and values pair by position, so importfilename takes the sixth value.
                    // The entity id and the import type 0 are fixed values written as they stand.
                    String[] InsNames = { "ouid", "entityid", "ispreprocess", "importtype", "importsubtypeid", "importfilename", "userid", "tenantid" };
                    // The template wraps :importfilename in single quotes, so each apostrophe in
                    // FileNames is doubled to keep the literal whole; a'b.csv becomes a''b.csv. A
                    // null FileNames stays null.
                    Object[] InsValues = { LoginDTO.WorkOUId, -1899997952, IsImportPreProcess, 0, ImportSubTypeId, FileNames == null ? null : FileNames.Replace("'", "''"), LoginDTO.UserId, LoginDTO.ClientId };
                    StatusIns = CommonFunction.ChangedByNamedParam(StatusIns, InsNames, InsValues);

                    // The returned value becomes ImportstatusId. The start, failure, total,
                    // progress and final updates all target it.
                    ImportstatusId = Conn.ExecutequeryForEventLog(StatusIns, LoginDTO);
                    // This update and its commit run on their own DAL, so the start time is
                    // committed before the long staging work begins.
                    StatusIns = "UPDATE MIMPORTSTATUS set STARTDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid";
                    DBMethod1 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // A plain Replace is enough here because the only placeholder is an integer
                    // key.
                    StatusIns = StatusIns.Replace(":importstatusid", ImportstatusId.ToString());
                    DBMethod1.ExceuteQuery(StatusIns, LoginDTO, null);
                    DBMethod1.Commit();
                    // Each run stages into its own table. The GUID loses its hyphens, leaving 32
                    // hexadecimal characters appended to DUMPINVOICE, so two runs get different
                    // table names.
                    TempTableName = Guid.NewGuid().ToString();
                    TempTableName = TempTableName.Replace("-", "");
                    // These names, paired by position with DumpValues, are reused for every
                    // statement against the invoice staging table and for the validation
                    // expressions, so :tableid maps to TempTableName each time. The spelling
                    // preiodid is used as it stands in every call.
                    string[] DumpNames = { "tableid", "ouid", "preiodid" };
                    Object[] DumpValues = { TempTableName, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId };
                    DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    String DumpIns = "";
                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                    {
                        // WHERE 1<>1 is never true, so the copy takes the column layout of
                        // DUMPINVOICE and no rows. SELECT INTO creates the table in the same
                        // statement.
                        DumpIns = "SELECT * INTO DUMPINVOICE:tableid from DUMPINVOICE where 1<>1";
                    }
                    else
                    {
                        // Oracle's CREATE TABLE AS SELECT gives the same empty copy of the
                        // DUMPINVOICE columns.
                        DumpIns = "CREATE TABLE  DUMPINVOICE:tableid AS SELECT * FROM DUMPINVOICE where 1<>1";
                    }
                    DumpIns = CommonFunction.ChangedByNamedParam(DumpIns, DumpNames, DumpValues);
                    // The empty table is created and committed before the loader runs, because the
                    // loader is handed the table name and every later statement reads that table.
                    DBMethod.ExceuteQuery(DumpIns, LoginDTO, null);
                    DBMethod.Commit();




                   
                        // The loader is chosen by database type. Each one gets the full path, the
                        // bare file name and the staging table name.
                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                        {

                            DumpFileNew(SourcePath, FileName, LoginDTO, TempTableName);
                        }
                        else
                        {

                            DumpFileNewOracle(SourcePath, FileName, LoginDTO, TempTableName);
                        }

                    
                    
                    
                    
                    // Query is reused for each resolution statement below. The Oracle branch
                    // writes every lookup as MERGE and the other branch as UPDATE ... FROM, and
                    // the two lists cover the same lookups, so a column added to one needs its
                    // counterpart in the other.
                    string Query = "";
                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        Query = "";
                        #region OUCODE             
                        // Every lookup follows the same pattern: a fresh DAL, the statement with
                        // :tableid filled in, execute, commit. Each resolved column is therefore
                        // stored before a later lookup joins on it.
                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Fills OUID and OUCURRENCYID from the organisation unit whose code
                        // matches OUCODE; a row whose code finds no match keeps what the loader
                        // stored. The business type and document lookups later join on OUID, so
                        // this step comes first.
                        Query = @"merge into DUMPINVOICE:tableid a using
         (SELECT * from MORGANIZATIONUNIT) b
         ON(     a.OUCODE = b.ORGANIZATIONUNITCODE)       
         when matched then  
         update   set   A.OUID=B.oUID ,A.OUCURRENCYID=b.CURRENCYid 
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();
                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // The delivery OU code falls back to OUCODE when blank, then DELIVERYOUID
                        // is taken from that unit's level setting. A blank DELIVERYOUCODE with
                        // OUCODE X uses the setting row of unit X. In Oracle an empty string is
                        // NULL, so the IS NULL test already covers blank cells.
                        Query = @"merge into DUMPINVOICE:tableid a using
             (SELECT ou.ORGANIZATIONUNITCODE,ousetting.DELIVERYOUID from MORGANIZATIONUNIT ou , MOULEVELSETTING ousetting where  ou.OUID = ousetting.OUID) b
             ON(CASE WHEN (a.DELIVERYOUCODE is null or a.DELIVERYOUCODE='')  THEN  a.OUCODE ELSE a.DELIVERYOUCODE END  = b.ORGANIZATIONUNITCODE) 
             when matched then  
             update   set   A.DELIVERYOUID = b.DELIVERYOUID 
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();
                        #endregion

                        #region TXTPERIOD


                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // PERIODID must be resolved before the business type step, which matches
                        // on period as well as code.
                        Query = @"merge into DUMPINVOICE:tableid a using
             (SELECT * from MPERIOD) b
             ON(a.PERIODCODE = b.PERIODCODE) 
             when matched then  
             update   set   A.PERIODID = b.PERIODID 
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();
                        #endregion
                        #region PARTYCODE 

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // PARTYID is filled here and then joined by the party branch step, so this
                        // step must stay ahead of it.
                        Query = @"merge into DUMPINVOICE:tableid a using
              (SELECT * from MPARTY) b
              ON(a.PARTYCODE = b.PARTYCODE) 
              when matched then  
              update   set   A.PARTYID = b.PARTYID 
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();
                        #endregion
                        #region SHIPTO Party Code


                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // A blank ship-to code becomes the literal NONE, so it matches a party
                        // coded NONE if one exists. A plain equality with a NULL code would match
                        // nothing.
                        Query = @"merge into DUMPINVOICE:tableid a using
             (SELECT * from MPARTY) b
              ON(Case when (a.SHIPTOPARTYCODE is null or a.SHIPTOPARTYCODE ='') then 'NONE' else a.SHIPTOPARTYCODE end  = b.PARTYCODE) 
             when matched then  
             update   set   A.SHIPTOPARTYID = b.PARTYID  
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();
                        #endregion
                        #region PartyBranch

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Branch codes are matched together with the PARTYID resolved just before.
                        // The same branch code under two parties therefore resolves to each
                        // party's own branch. The branch currency later becomes the header
                        // currency.
                        Query = @"merge into DUMPINVOICE:tableid a using
        (SELECT * from MPARTYBRANCH) b
        ON(a.PARTYBRANCHCODE = b.PARTYBRANCHCODE AND a.PARTYID=b.PARTYID  ) 
        when matched then  
        update   set   A.PARTYBRANCHID = b.PARTYBRANCHID,A.PARTYBRANCHCURRENCYID=b.CURRENCYID  
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();
                        #endregion
                        #region 
                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Business types are defined per OU and period, so the match uses the OUID
                        // and PERIODID resolved above. Besides the type id it copies charge ids,
                        // batch and posting flags, and the class FROMADDRESS, which the address
                        // step and the record loop both read.
                        Query = @"merge into DUMPINVOICE:tableid a using
      (SELECT biztype.OUID,biztype.PERIODID, biztype.BIZTRANSACTIONTYPECODE,biztype.BIZTRANSACTIONTYPEID,biztype.OTHERCHARGEID,biztype.ADDITIONALCHARGEID,biztype.ISBATCHCREATIONPOSSIBLE,biztype.ISBATCHDETAILS,
       biztype.ISMOVEMENTTYPE,biztype.ACCOUNTPOSTTYPE,bitypeclass.INPUTPOSTTYPE,bitypeclass.OUTPUTPOSTTYPE,bitypeclass.STOCKPOSTTYPE,bitypeclass.FROMADDRESS,bitypeclass.BIZTRANSACTIONCLASSID   
       from MBIZTRANSACTIONTYPE biztype , MBIZTRANSACTIONCLASS bitypeclass where  biztype.BIZTRANSACTIONCLASSID = bitypeclass.BIZTRANSACTIONCLASSID) b 
       ON(a.BIZTRANSACTIONTYPECODE = b.BIZTRANSACTIONTYPECODE  AND A.PERIODID=b.PERIODID AND A.PERIODID=b.PERIODID and a.ouid=b.ouid   )  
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
        ,A.BIZTRANSACTIONCLASSID=b.BIZTRANSACTIONCLASSID,A.ISBATCHDETAILS=B.ISBATCHDETAILS  
";

                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();
                        #endregion
                        #region STORECODE

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Resolves the issuing store. The record loop uses STOREID for the
                        // header's store and from-store and for each detail line.
                        Query = @"merge into DUMPINVOICE:tableid a using
            (SELECT * from MSTORE) b
            ON(a.STORECODE = b.STORECODE ) 
            when matched then  
            update   set   A.STOREID = b.STOREID  
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();
                        #endregion
                        #region TostoreCode        

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Same lookup against the store master for the receiving store column,
                        // read into ToStoreId when the file has a tostorecode or tstorecode
                        // column.
                        Query = @"merge into DUMPINVOICE:tableid a using
        (SELECT * from MSTORE) b
        ON(a.TOSTORECODE = b.STORECODE ) 
        when matched then  
        update   set   A.TOSTOREID = b.STOREID  
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();
                        #endregion
                        #region TaxType
                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // TAXTRANSACTIONTYPEID is needed by the derived-account step below, which
                        // joins on it.
                        Query = @"merge into DUMPINVOICE:tableid a using
        (SELECT * from MTRANSACTIONTYPE) b
        ON(a.TAXTYPECODE = b.TRANSACTIONTYPECODE ) 
        when matched then  
        update   set   A.TAXTRANSACTIONTYPEID = b.TRANSACTIONTYPEID 
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();
                        #endregion
                        #region ItemCode
                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // ITEMID is needed by the derived-account, purchase UOM, stock UOM and
                        // alloted-document lookups that follow. ITEMWEIGHT is later multiplied by
                        // the quantity to give line weights.
                        Query = @"merge into DUMPINVOICE:tableid a using
             (SELECT * from MITEM) b
             ON(a.ITEMCODE = b.ITEMCODE ) 
             when matched then  
             update   set   A.ITEMID = b.ITEMID,a.ISBATCHSTOCK=b.ISBATCHSTOCK,a.ISUNIQUEBATCH=b.ISUNIQUEBATCH ,a.ISSTOCKPOSTING=b.ISSTOCKPOSTING,a.ITEMWEIGHT=b.WEIGHT 
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();
                        #endregion
                        #region SKUCODE

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Blank SKU codes become NONE before matching, like the other optional
                        // codes.
                        Query = @"merge into DUMPINVOICE:tableid a using
           (SELECT * from MSKU) b
           ON(case when (a.SKUCODE is null or a.SKUCODE='') then 'NONE' else a.SKUCODE END  =b.SKUCODE ) 
           when matched then  
           update   set   A.SKUID =b.SKUID 
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        #endregion
                        #region AccountCode
                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // For rows whose ACCOUNTCODE is NONE, the account is derived from the
                        // item's material account, with the transaction type's TYPE choosing the
                        // column. TYPE 2 takes PURCHASEACCOUNTID, TYPE 3 takes
                        // SALESRETURNACCOUNTID, and TYPE 0 or 5 yields -1. The join to Maccount
                        // keeps only derived ids present there. The match needs the ITEMID and
                        // TAXTRANSACTIONTYPEID resolved above.
                        Query = @"merge into DUMPINVOICE:tableid xx using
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
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Rows that name an account explicitly are resolved by code here. The NONE
                        // exclusion keeps these rows apart from those handled by the
                        // derived-account merge.
                        Query = @"merge into DUMPINVOICE:tableid a using
           (SELECT * from MACCOUNT) b
           ON( A.ACCOUNTCODE  =b.ACCOUNTCODE AND   A.ACCOUNTCODE<>'NONE' ) 
           when matched then  
           update   set   A.ACCOUNTID =b.ACCOUNTID 
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();
                        #endregion
                        #region DocumentID
                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Marks rows whose document already exists with the same number, type,
                        // period and OU. If the source modification text equals the stored
                        // revision date formatted as DD-MON-YYYY hh24:mi:ss, the id becomes -2,
                        // which later means unchanged and skipped. Otherwise the existing id and
                        // VERSION are copied so the save targets that document.
                        Query = @"merge into DUMPINVOICE:tableid a using
              (SELECT * from TMMHEAD) b
              ON(A.DOCUMENTNUMBER=B.DOCUMENTNUMBER AND A.BIZTRANSACTIONTYPEID=B.BIZTRANSACTIONTYPEID AND  A.PERIODID=B.PERIODID  AND  A.OUID=B.OUID) 
              when matched then  
              update   set   A.DOCUMENTID =CASE WHEN  a.SOURCEMODIFIEDON=TO_CHAR(b.REVISIONDATE,'DD-MON-YYYY hh24:mi:ss') then -2 else b.DOCUMENTID END, A.VERSION=B.VERSION 
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();
                        #endregion
                        #region SlNo 
                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Numbers rows in ID order: rows with ID 7, 9 and 12 get SLNO 1, 2 and 3.
                        Query = @"merge into DUMPINVOICE:tableid a using
              (SELECT ID,Row_number() OVER(ORDER BY id)SLNO FROM   DUMPINVOICE:tableid) b
              ON(A.ID=B.ID) 
              when matched then  
              update   set   A.SLNO =b.SLNO  
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();
                        #endregion
                        #region PaymentTerm

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Blank payment term codes become NONE and match a master row with that
                        // code where one exists.
                        Query = @"merge into DUMPINVOICE:tableid a using
              (SELECT * FROM MPAYMENTTERM) b
              ON(case when (a.PAYMENTTERMCODE is null or A.PAYMENTTERMCODE='') then 'NONE' else A.PAYMENTTERMCODE end=B.PAYMENTTERMCODE) 
              when matched then  
              update   set   A.PAYMENTTERMID =b.PAYMENTTERMID  
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();
                        #endregion
                        #region Route        
                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Route lookup, with the same NONE substitution for blank codes.
                        Query = @"merge into DUMPINVOICE:tableid a using
             (SELECT * FROM MROUTE) b
             ON(case when (a.ROUTECODE is null or A.ROUTECODE='') then 'NONE' else A.ROUTECODE end=B.ROUTECODE) 
             when matched then  
             update   set   A.ROUTEID =b.ROUTEID 
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();
                        #endregion
                        #region Incharge                          


                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Resolves the incharge employee by code. Documents still at -1 just
                        // before saving get the highest employee id instead.
                        Query = @"merge into DUMPINVOICE:tableid a using
            (SELECT * FROM MEMPLOYEE) b
             ON(case when (a.INCHARGECODE is null or A.INCHARGECODE='') then 'NONE' else A.INCHARGECODE end=B.EMPLOYEECODE) 
             when matched then  
             update   set   A.INCHARGEID =b.EMPLOYEEID 
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();
                        #endregion
                        #region 
                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Picks one address per row from the business class. FROMADDRESS 0 takes
                        // the OU's address row of the fixed object type, and 1 takes the party
                        // branch's default address. Any other value or a missing class gives NULL,
                        // which nvl turns into -1. The left joins keep every staging row. Bill-to
                        // and ship-to both receive the same value here.
                        Query = @"merge into DUMPINVOICE:tableid XX using    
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
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();
                        #endregion


                        #region ShipToAddressId
                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Runs after the address step. Rows naming a ship-to party then get only
                        // their ship-to address replaced with that party's default address,
                        // falling back to -1 when the party has none.
                        Query = @"merge into DUMPINVOICE:tableid a using
         (SELECT * FROM MPARTY) b
         ON(A.SHIPTOPARTYID = b.PARTYID and A.SHIPTOPARTYCODE IS NOT NULL) 
         when matched then  
         update   set   A.SHIPTOADDRESSID =ISNULL(B.DEFAULTADDRESSID, -1)  
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();
                        #endregion
                        #region INTEROUCODE


                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // INTEROUID is copied onto every detail line by the record loop, whatever
                        // columns the file has.
                        Query = @"merge into DUMPINVOICE:tableid a using
               (SELECT * FROM MORGANIZATIONUNIT) b
               ON( case when (A.INTEROUCODE is null or A.INTEROUCODE='') then 'NONE' else A.INTEROUCODE end = B.ORGANIZATIONUNITCODE) 
               when matched then  
               update   set   A.INTEROUID =b.ouid 
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();
                        #endregion


                        #region Purchase UOM

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Besides the purchase UOM, the item name is stored as ITEMPARTICULARS. It
                        // becomes the line description when the file has no productdescription
                        // column.
                        Query = @"merge into DUMPINVOICE:tableid a using
               (SELECT * FROM MITEM) b
               ON( A.ITEMID = B.ITEMID) 
               when matched then  
               update   set   A.PURCHASEUOMID =b.PURCHASEUOMID,A.ITEMPARTICULARS=B.ITEMNAME
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // The stock UOM and its number of decimals come from the item's stock UOM;
                        // the decimals are later converted to a byte for each detail line.
                        Query = @"merge into DUMPINVOICE:tableid a using
                (SELECT AA.ITEMID,BB.UOMID,BB.NOOFDECIMALS FROM MITEM AA, MUOM BB WHERE AA.STOCKUOMID=BB.UOMID) b
                ON( A.ITEMID=B.ITEMID) 
                when matched then  
                update   set   A.STOCKUOMID =b.UOMID,STOCKUOMNOOFDECIMALS=B.NOOFDECIMALS 
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        #endregion
                        #region Packcode

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Pack lookup with NONE for blank codes. The resolved PACKID is read into
                        // a line only when the file has a packcode column.
                        Query = @"merge into DUMPINVOICE:tableid a using
           (SELECT * FROM MPACK) b
           ON( case when (A.PACKCODE is null or A.PACKCODE='') then 'NONE' else A.PACKCODE end = B.PACKCODE) 
           when matched then  
           update   set   A.PACKID =b.PACKID 
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        #endregion
                        #region Warranty PayItem

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Warranty item and SKU ids are copied to every detail line whether or not
                        // the file has warranty columns. Blank codes resolve through NONE or stay
                        // as loaded.
                        Query = @"merge into DUMPINVOICE:tableid a using
     (SELECT * FROM MITEM) b
     ON( case when (A.WARRANTYITEMCODE is null or A.WARRANTYITEMCODE='') then 'NONE' else A.WARRANTYITEMCODE end = B.ITEMCODE) 
     when matched then  
     update   set   A.WARRANTYITEMID =b.ITEMID 
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();
                        #endregion
                        #region Warrantyskucode

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Warranty SKU lookup, matched against the SKU master like the main SKU
                        // code.
                        Query = @"merge into DUMPINVOICE:tableid a using
             (SELECT * FROM MSKU) b
             ON( case when (A.WARRANTYSKUCODE is null or A.WARRANTYSKUCODE='') then 'NONE' else A.WARRANTYSKUCODE end = B.SKUCODE) 
             when matched then  
             update   set   A.WARRANTYSKUID =b.SKUID  
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        #endregion
                        #region Costcentername

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Cost centres are matched by name rather than by code, with NONE for a
                        // blank name.
                        Query = @"merge into DUMPINVOICE:tableid a using
             (SELECT * FROM MCOSTCENTER) b
             ON( case when (A.COSTCENTERNAME is null or A.COSTCENTERNAME='') then 'NONE' else A.COSTCENTERNAME end = B.COSTCENTERNAME) 
             when matched then  
             update   set   A.COSTCENTERID =b.COSTCENTERID
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();
                        #endregion
                                                                                           
                        
                        #region Dimension Code
                        // Dimension levels L1 to L5 map to dimension types by rank. Step N inserts
                        // the first N type ids in ascending order, skipping -1, and MAX over them
                        // gives the N-th smallest. With type ids 3, 5 and 8, step 1 picks 3 and
                        // step 2 picks 5.
                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        Query = @"INSERT INTO DUMPIMPORT_DIMENSION (iD) SELECT bizdimensiontypeid FROM (SELECT bizdimensiontypeid FROM mbizdimensiontype WHERE bizdimensiontypeid<>-1 ORDER BY bizdimensiontypeid) WHERE ROWNUM<=:number";
                    Query = Query.Replace(":number", "1");
                    // The insert and the merge that follows share this DAL and are committed
                    // together after the merge.
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);

                    // A level code matches a value of the selected type or of type -1, so values
                    // stored under -1 are accepted at every level.
                    Query = @"merge into DUMPINVOICE:tableid a using 
       (SELECT AA.* FROM MBIZDIMENSIONVALUE AA ,(SELECT MAX(iD) bizdimensiontypeid  FROM DUMPIMPORT_DIMENSION )BB WHERE 1=1 AND   (AA.bizdimensiontypeid=BB.bizdimensiontypeid OR AA.bizdimensiontypeid=-1) ) b 
       ON( case when (A.L1CODE is null or A.L1CODE='') then 'NONE' else A.L1CODE end = B.BIZDIMENSIONVALUECODE)  
       when matched then 
       update   set   A.L1ID =b.BIZDIMENSIONVALUEID ";
                    Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    DBMethod.Commit();


                    // Second level: the insert adds the first two type ids, so MAX among the ids
                    // added is the second smallest, used to match L2CODE.
                    DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    Query = @"INSERT INTO DUMPIMPORT_DIMENSION (iD) SELECT bizdimensiontypeid FROM (SELECT bizdimensiontypeid FROM mbizdimensiontype WHERE bizdimensiontypeid<>-1 ORDER BY bizdimensiontypeid) WHERE ROWNUM<=:number";
                    Query = Query.Replace(":number", "2");
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);

                    Query = @"merge into DUMPINVOICE:tableid a using 
       (SELECT AA.* FROM MBIZDIMENSIONVALUE AA ,(SELECT MAX(iD) bizdimensiontypeid  FROM DUMPIMPORT_DIMENSION )BB WHERE 1=1 AND   (AA.bizdimensiontypeid=BB.bizdimensiontypeid OR AA.bizdimensiontypeid=-1) ) b 
       ON( case when (A.L2CODE is null or A.L2CODE='') then 'NONE' else A.L2CODE end = B.BIZDIMENSIONVALUECODE)  
       when matched then 
       update   set   A.L2ID =b.BIZDIMENSIONVALUEID ";
                    Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    DBMethod.Commit();


                    // Third level follows the same ranking with three ids inserted.
                    DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    Query = @"INSERT INTO DUMPIMPORT_DIMENSION (iD) SELECT bizdimensiontypeid FROM (SELECT bizdimensiontypeid FROM mbizdimensiontype WHERE bizdimensiontypeid<>-1 ORDER BY bizdimensiontypeid) WHERE ROWNUM<=:number";
                    Query = Query.Replace(":number", "3");
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);

                    Query = @"merge into DUMPINVOICE:tableid a using 
       (SELECT AA.* FROM MBIZDIMENSIONVALUE AA ,(SELECT MAX(iD) bizdimensiontypeid  FROM DUMPIMPORT_DIMENSION )BB WHERE 1=1 AND   (AA.bizdimensiontypeid=BB.bizdimensiontypeid OR AA.bizdimensiontypeid=-1) ) b 
       ON( case when (A.L3CODE is null or A.L3CODE='') then 'NONE' else A.L3CODE end = B.BIZDIMENSIONVALUECODE)  
       when matched then 
       update   set   A.L3ID =b.BIZDIMENSIONVALUEID ";
                    Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    DBMethod.Commit();


                    // Fourth level. With fewer than four types other than -1, the insert adds
                    // fewer rows and MAX stays at the highest type, so L4 then matches the same
                    // type as a lower level.
                    DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    Query = @"INSERT INTO DUMPIMPORT_DIMENSION (iD) SELECT bizdimensiontypeid FROM (SELECT bizdimensiontypeid FROM mbizdimensiontype WHERE bizdimensiontypeid<>-1 ORDER BY bizdimensiontypeid) WHERE ROWNUM<=:number";
                    Query = Query.Replace(":number", "4");
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);

                    Query = @"merge into DUMPINVOICE:tableid a using 
       (SELECT AA.* FROM MBIZDIMENSIONVALUE AA ,(SELECT MAX(iD) bizdimensiontypeid  FROM DUMPIMPORT_DIMENSION )BB WHERE 1=1 AND   (AA.bizdimensiontypeid=BB.bizdimensiontypeid OR AA.bizdimensiontypeid=-1) ) b 
       ON( case when (A.L4CODE is null or A.L4CODE='') then 'NONE' else A.L4CODE end = B.BIZDIMENSIONVALUECODE)  
       when matched then 
       update   set   A.L4ID =b.BIZDIMENSIONVALUEID ";
                    Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    DBMethod.Commit();


                    // Fifth level, the last one the header query reads back as L5ID.
                    DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    Query = @"INSERT INTO DUMPIMPORT_DIMENSION (iD) SELECT bizdimensiontypeid FROM (SELECT bizdimensiontypeid FROM mbizdimensiontype WHERE bizdimensiontypeid<>-1 ORDER BY bizdimensiontypeid) WHERE ROWNUM<=:number";
                    Query = Query.Replace(":number", "5");
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);

                    Query = @"merge into DUMPINVOICE:tableid a using 
       (SELECT AA.* FROM MBIZDIMENSIONVALUE AA ,(SELECT MAX(iD) bizdimensiontypeid  FROM DUMPIMPORT_DIMENSION )BB WHERE 1=1 AND   (AA.bizdimensiontypeid=BB.bizdimensiontypeid OR AA.bizdimensiontypeid=-1) ) b 
       ON( case when (A.L5CODE is null or A.L5CODE='') then 'NONE' else A.L5CODE end = B.BIZDIMENSIONVALUECODE)  
       when matched then 
       update   set   A.L5ID =b.BIZDIMENSIONVALUEID ";
                    Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    DBMethod.Commit();
                    #endregion
                    #region HeaderAllocation Code
                    DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Header and detail allocations are both looked up by allocation name, with
                    // NONE for a blank name.
                    Query = @"merge into DUMPINVOICE:tableid a using
(SELECT * FROM MALLOCATION) b
ON( case when (A.HEADERALLOCATIONNAME is null or A.HEADERALLOCATIONNAME='') then 'NONE' else A.HEADERALLOCATIONNAME end = B.ALLOCATIONNAME) 
when matched then  
update   set   A.HEADERALLOCATIONID =b.ALLOCATIONID
";
                    Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    DBMethod.Commit();


                    DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Same lookup for the line-level allocation name, written to
                    // DETAILALLOCATIONID.
                    Query = @"merge into DUMPINVOICE:tableid a using
(SELECT * FROM MALLOCATION) b
ON( case when (A.DETAILALLOCATIONNAME is null or A.DETAILALLOCATIONNAME='') then 'NONE' else A.DETAILALLOCATIONNAME end = B.ALLOCATIONNAME) 
when matched then  
update   set   A.DETAILALLOCATIONID =b.ALLOCATIONID
";
                    Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    DBMethod.Commit();


                    #endregion
                    #region Alloted Document Filling
                    DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Links each row to an earlier document line by number, date, type code and
                    // ITEMID, so it depends on the item lookup above. CAST to DATE drops any time
                    // part of the given date before comparing. The matched head and detail ids,
                    // the type, its class and its selection type are copied for the record loop's
                    // alloted fields.
                    Query = @"  merge into DUMPINVOICE:tableid a using
   
     (SELECT 
      A.DOCUMENTID,A.DOCUMENTNUMBER,A.DOCUMENTDATE,B.DOCUMENTDETAILID,B.ITEMID,C.BIZTRANSACTIONTYPEID,C.BIZTRANSACTIONTYPECODE,C.BIZTRANSACTIONCLASSID,C.SELECTIONTYPE 
	  FROM TMMHEAD A,TMMDETAIL B , MBIZTRANSACTIONTYPE C 
	  WHERE 1=1 
	  AND A.DOCUMENTID=B.DOCUMENTID 
	  AND A.BIZTRANSACTIONTYPEID=C.BIZTRANSACTIONTYPEID 
	  ) ZZ
	  
ON(A.ALLOTEDDOCUMENTNUMBER = ZZ.DOCUMENTNUMBER
     AND CAST(A.ALLOTEDDOCUMENTDATE AS DATE) = ZZ.DOCUMENTDATE
     AND  A.ALLOTEDBIZTRANSACTIONTYPECODE= ZZ.BIZTRANSACTIONTYPECODE
	 AND     A.ITEMID= ZZ.ITEMID
   	) 
when matched then  
update   set   A.ALLOTEDDOCUMENTID=ZZ.DOCUMENTID ,
               A.ALLOTEDDOCUMENTDETAILID=ZZ.DOCUMENTDETAILID,
               A.ALLOTEDBIZTRANSACTIONCLASSID=ZZ.BIZTRANSACTIONCLASSID,
               A.ALLOTEDFORPROCESSORDESPATCH=ZZ.SELECTIONTYPE,
               A.ALLOTEDBIZTRANSACTIONTYPEID=ZZ.BIZTRANSACTIONTYPEID";
                    Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    DBMethod.Commit();


                    DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // The two entity codes are resolved separately into the header and line entity
                    // ids used for the alloted references.
                    Query = @"merge into DUMPINVOICE:tableid a using
(SELECT * FROM MENTITY) b
ON( A.ALLOTEDOBJECTHEADERENTITYCODE  = B.ENTITYCODE) 
when matched then  
update   set   A.ALLOTEDOBJECTHEADERENTITYID =b.ENTITYID
";
                    Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    DBMethod.Commit();

                    DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Line entity lookup, matched on ALLOTEDOBJECTENTITYCODE.
                    Query = @"merge into DUMPINVOICE:tableid a using
(SELECT * FROM MENTITY) b
ON( A.ALLOTEDOBJECTENTITYCODE  = B.ENTITYCODE) 
when matched then  
update   set   A.ALLOTEDOBJECTENTITYID =b.ENTITYID
";
                    Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    DBMethod.Commit();
                    #endregion
                    #region Department 

                    DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // DEPARTMENTID is later copied onto every header, whether or not the file has
                    // a department column.
                    Query = @"merge into DUMPINVOICE:tableid a using
                (SELECT  * FROM  MDEPARTMENT) b
                ON( A.DEPARTMENTCODE=B.DEPARTMENTCODE) 
                when matched then  
                update   set   A.DEPARTMENTID =b.DEPARTMENTID 
";
                    Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    DBMethod.Commit();
                    #endregion
                    }
                    else
                    {

          Query = "";
                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // SQL Server form of the lookups. UPDATE ... FROM joins the staging table,
                        // named through :tableid wherever it appears, to the master table. The
                        // steps keep the Oracle branch's order for the same dependency reasons.
                        Query = @"UPDATE DUMPINVOICE:tableid 
             SET    OUID = MORGANIZATIONUNIT.ouid, 
                    OUCURRENCYID = MORGANIZATIONUNIT.currencyid 
             FROM   MORGANIZATIONUNIT  
             WHERE  DUMPINVOICE:tableid.OUCODE = MORGANIZATIONUNIT.ORGANIZATIONUNITCODE 
";

                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Delivery OU resolution with the same fallback to OUCODE. Here the
                        // empty-string test matters, since SQL Server keeps '' apart from NULL.
                        Query = @"UPDATE DUMPINVOICE:tableid 
           SET    
                  DELIVERYOUID = b.DELIVERYOUID 
           FROM   MORGANIZATIONUNIT a, 
                  MOULEVELSETTING b 
           WHERE  CASE WHEN (DUMPINVOICE:tableid.DELIVERYOUCODE is null or DUMPINVOICE:tableid.DELIVERYOUCODE='')  THEN  DUMPINVOICE:tableid.OUCODE ELSE DUMPINVOICE:tableid.DELIVERYOUCODE END  = a.ORGANIZATIONUNITCODE 
                  AND a.OUID = b.OUID 
";

                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Period comes before the business type lookup, which filters on PERIODID.
                        Query = @"UPDATE DUMPINVOICE:tableid 
            SET    PERIODID = MPERIOD.PERIODID       
            FROM   MPERIOD 
            WHERE  DUMPINVOICE:tableid.PERIODCODE = MPERIOD.PERIODCODE   
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Party id, needed by the branch lookup that follows.
                        Query = @"UPDATE DUMPINVOICE:tableid 
            SET    PARTYID = MPARTY.PARTYID       
            FROM   MPARTY
            WHERE  DUMPINVOICE:tableid.PARTYCODE = MPARTY.PARTYCODE 
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Ship-to party, with NONE replacing a blank or null code.
                        Query = @"UPDATE DUMPINVOICE:tableid 
           SET    SHIPTOPARTYID = MPARTY.PARTYID 
           FROM   MPARTY 
           WHERE  Case when (DUMPINVOICE:tableid.SHIPTOPARTYCODE is null or DUMPINVOICE:tableid.SHIPTOPARTYCODE ='') then 'NONE' else DUMPINVOICE:tableid.SHIPTOPARTYCODE end  = MPARTY.PARTYCODE  
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // The branch match needs the resolved PARTYID as well as the branch code.
                        Query = @"UPDATE DUMPINVOICE:tableid 
            SET    PARTYBRANCHID = MPARTYBRANCH.PARTYBRANCHID,
                   PARTYBRANCHCURRENCYID = MPARTYBRANCH.CURRENCYID
            FROM   MPARTYBRANCH 
            WHERE  DUMPINVOICE:tableid.PARTYBRANCHCODE = MPARTYBRANCH.PARTYBRANCHCODE 
            AND    DUMPINVOICE:tableid.PARTYID=MPARTYBRANCH.PARTYID  
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Copies the business type and class attributes in one statement.
                        // ISBATCHDETAILS copied here later decides whether the batch number is
                        // part of the key when detail lines are merged.
                        Query = @"UPDATE DUMPINVOICE:tableid 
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
               BIZTRANSACTIONCLASSID = B.BIZTRANSACTIONCLASSID ,
               ISBATCHDETAILS=A.ISBATCHDETAILS
        FROM   MBIZTRANSACTIONTYPE A, 
               MBIZTRANSACTIONCLASS B 
        WHERE  DUMPINVOICE:tableid.BIZTRANSACTIONTYPECODE = A.BIZTRANSACTIONTYPECODE 
               AND A.BIZTRANSACTIONCLASSID = B.BIZTRANSACTIONCLASSID  
               AND A.PERIODID=DUMPINVOICE:tableid.PERIODID 
               AND A.OUID=DUMPINVOICE:tableid.OUID
";


                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Issuing store, read into the header's StoreId and FromStoreId and into
                        // each detail's StoreId.
                        Query = @"UPDATE DUMPINVOICE:tableid 
         SET    STOREID = MSTORE.STOREID 
         FROM   MSTORE  
         WHERE  DUMPINVOICE:tableid.STORECODE = MSTORE.STORECODE  
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Receiving store, matched against the same store master.
                        Query = @"UPDATE DUMPINVOICE:tableid 
         SET    TOSTOREID = MSTORE.STOREID 
         FROM   MSTORE  
         WHERE  DUMPINVOICE:tableid.TOSTORECODE = MSTORE.STORECODE 
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Tax transaction type; the header also reuses it as the duty transaction
                        // type.
                        Query = @"UPDATE DUMPINVOICE:tableid 
         SET    TAXTRANSACTIONTYPEID = MTRANSACTIONTYPE.TRANSACTIONTYPEID 
         FROM   MTRANSACTIONTYPE  
         WHERE  DUMPINVOICE:tableid.TAXTYPECODE = MTRANSACTIONTYPE.TRANSACTIONTYPECODE 
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Item attributes copied in one pass. ISSTOCKPOSTING becomes each line's
                        // ItemIsStockPosting byte.
                        Query = @"UPDATE DUMPINVOICE:tableid 
            SET      ITEMID               =MITEM.ITEMID,
                 ISBATCHSTOCK          =MITEM.ISBATCHSTOCK,
                 ISUNIQUEBATCH           =MITEM.ISUNIQUEBATCH,
                 ISSTOCKPOSTING         =MITEM.ISSTOCKPOSTING,
                 ITEMWEIGHT         =MITEM.WEIGHT 
            FROM   MITEM
            WHERE  DUMPINVOICE:tableid.ITEMCODE = MITEM.ITEMCODE 
";

                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // SKU with NONE for blank codes.
                        Query = @"UPDATE DUMPINVOICE:tableid 
        SET      SKUID               =MSKU.SKUID 
        FROM   MSKU 
        WHERE case when (DUMPINVOICE:tableid.SKUCODE is null or DUMPINVOICE:tableid.SKUCODE='') then 'NONE' else DUMPINVOICE:tableid.SKUCODE END  =MSKU.SKUCODE 
";

                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Derived account for rows whose ACCOUNTCODE is NONE, using the same
                        // TYPE-to-column mapping as the Oracle merge. This form also overwrites
                        // ACCOUNTCODE with the account's code, which later reaches each detail
                        // line's AccountCode.
                        Query = @"Update 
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



                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Explicit codes are resolved directly. Rows filled by the previous step
                        // now carry that account's code and get the same account again here.
                        Query = @"UPDATE DUMPINVOICE:tableid 
        SET      ACCOUNTID =MACCOUNT.ACCOUNTID 
        FROM   MACCOUNT 
        WHERE DUMPINVOICE:tableid.ACCOUNTCODE   =MACCOUNT.ACCOUNTCODE AND DUMPINVOICE:tableid.ACCOUNTCODE<>'NONE'  
";

                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // SQL Server compares the source modification value and REVISIONDATE as
                        // datetime values, so equal instants match regardless of text layout.
                        // Equality gives -2; otherwise the existing id and version are copied.
                        Query = @"update 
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


                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Row numbering in ID order, as in the Oracle branch.
                        Query = @"UPDATE DUMPINVOICE:tableid
                    SET    SLNO = SUB.SLNO
                    FROM   (SELECT ID,Row_number() OVER(ORDER BY id)SLNO
                            FROM   DUMPINVOICE:tableid)SUB WHERE SUB.ID=DUMPINVOICE:tableid.ID 
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Payment term with NONE for blank codes.
                        Query = @"UPDATE DUMPINVOICE:tableid
           SET    PAYMENTTERMID = MPAYMENTTERM.PAYMENTTERMID
           FROM     MPAYMENTTERM  WHERE case when (DUMPINVOICE:tableid.PAYMENTTERMCODE is null or DUMPINVOICE:tableid.PAYMENTTERMCODE='') then 'NONE' else DUMPINVOICE:tableid.PAYMENTTERMCODE end=MPAYMENTTERM.PAYMENTTERMCODE 
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Route with NONE for blank codes.
                        Query = @"UPDATE DUMPINVOICE:tableid
           SET    ROUTEID = MROUTE.ROUTEID
           FROM     MROUTE   WHERE case when (DUMPINVOICE:tableid.ROUTECODE is null or DUMPINVOICE:tableid.ROUTECODE='') then 'NONE' else DUMPINVOICE:tableid.ROUTECODE end=MROUTE.ROUTECODE  
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Unlike the Oracle branch, a blank incharge code is replaced by the
                        // highest employee code, compared as a string, among employees other than
                        // id -1. Such rows still get an incharge here.
                        Query = @"UPDATE DUMPINVOICE:tableid
         SET    INCHARGEID = MEMPLOYEE.EMPLOYEEID
         FROM     MEMPLOYEE  WHERE case when (DUMPINVOICE:tableid.INCHARGECODE is null or DUMPINVOICE:tableid.INCHARGECODE='') then (select max(employeecode) from MEMPLOYEE where employeeid<>-1) else DUMPINVOICE:tableid.INCHARGECODE end=MEMPLOYEE.EMPLOYEECODE 
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Address chosen by FROMADDRESS: 0 gives the OU address of the fixed
                        // object type, 1 the branch default, and anything else -1 through ISNULL.
                        // Bill-to and ship-to both receive it.
                        Query = @"UPDATE DUMPINVOICE:tableid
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
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Overrides only the ship-to address for rows with a non-empty ship-to
                        // code. It must follow the previous update, which sets ship-to for every
                        // row.
                        Query = @"UPDATE DUMPINVOICE:tableid
           SET     
                  SHIPTOADDRESSID = ISNULL(SUB.DEFAULTADDRESSID, -1)
           FROM   MPARTY sub
           WHERE  DUMPINVOICE:tableid.SHIPTOPARTYID = SUB.PARTYID and (DUMPINVOICE:tableid.SHIPTOPARTYCODE IS NOT NULL and  DUMPINVOICE:tableid.SHIPTOPARTYCODE <>'') 
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Inter-OU code, with NONE for a blank code.
                        Query = @"UPDATE DUMPINVOICE:tableid 
        SET    INTEROUID = MORGANIZATIONUNIT.ouid      
        FROM   MORGANIZATIONUNIT  
        WHERE  case when (DUMPINVOICE:tableid.INTEROUCODE is null or DUMPINVOICE:tableid.INTEROUCODE='') then 'NONE' else DUMPINVOICE:tableid.INTEROUCODE end = MORGANIZATIONUNIT.ORGANIZATIONUNITCODE
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Purchase UOM and item name; the name is the default line description.
                        Query = @"UPDATE DUMPINVOICE:tableid 
              SET     PURCHASEUOMID=MITEM.PURCHASEUOMID,ITEMPARTICULARS=MITEM.ITEMNAME 
              FROM   MITEM  
              WHERE  DUMPINVOICE:tableid.ITEMID = MITEM.ITEMID  
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Stock UOM and its decimals, reached through the item's stock UOM.
                        Query = @"UPDATE DUMPINVOICE:tableid 
               SET     STOCKUOMID=MUOM.UOMID,STOCKUOMNOOFDECIMALS=MUOM.NOOFDECIMALS 
               FROM   MITEM,MUOM  
               WHERE   DUMPINVOICE:tableid.ITEMID= MITEM.ITEMID AND MITEM.STOCKUOMID= MUOM.UOMID 
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Pack with NONE for blank codes.
                        Query = @"UPDATE DUMPINVOICE:tableid 
           SET     PACKID=MPACK.PACKID 
           FROM   MPACK  
           WHERE  case when (DUMPINVOICE:tableid.PACKCODE is null or DUMPINVOICE:tableid.PACKCODE='') then 'NONE' else DUMPINVOICE:tableid.PACKCODE end = MPACK.PACKCODE
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Warranty item, matched against item codes.
                        Query = @"UPDATE DUMPINVOICE:tableid 
               SET     WARRANTYITEMID=MITEM.ITEMID 
               FROM   MITEM  
               WHERE  case when (DUMPINVOICE:tableid.WARRANTYITEMCODE is null or DUMPINVOICE:tableid.WARRANTYITEMCODE='') then 'NONE' else DUMPINVOICE:tableid.WARRANTYITEMCODE end = MITEM.ITEMCODE
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Warranty SKU, matched against SKU codes.
                        Query = @"UPDATE DUMPINVOICE:tableid 
             SET     WARRANTYSKUID=MSKU.SKUID 
             FROM   MSKU  
             WHERE  case when (DUMPINVOICE:tableid.WARRANTYSKUCODE is null or DUMPINVOICE:tableid.WARRANTYSKUCODE='') then 'NONE' else DUMPINVOICE:tableid.WARRANTYSKUCODE end = MSKU.SKUCODE   
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // Cost centre by name.
                        Query = @"UPDATE DUMPINVOICE:tableid 
         SET     COSTCENTERID=MCOSTCENTER.COSTCENTERID 
         FROM   MCOSTCENTER  
         WHERE  case when (DUMPINVOICE:tableid.COSTCENTERNAME is null or DUMPINVOICE:tableid.COSTCENTERNAME='') then 'NONE' else DUMPINVOICE:tableid.COSTCENTERNAME end = MCOSTCENTER.COSTCENTERNAME
";
                        Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                        DBMethod.ExceuteQuery(Query, LoginDTO, null);
                        DBMethod.Commit();

                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // #temp holds the first N dimension type ids other than -1. It is dropped
                        // first when it already exists in the session, since each level rebuilds
                        // it with a larger N.
                        Query = @" IF OBJECT_ID('tempdb.dbo.#temp', 'U') IS NOT NULL DROP TABLE #temp ;
       SELECT TOP(:number) bizdimensiontypeid into #temp
                                                       FROM mbizdimensiontype
                                                       WHERE bizdimensiontypeid<>-1";
                    Query = Query.Replace(":number", "1");
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    // Runs through the same DBMethod as the #temp statement, because a # table
                    // exists only within the session that created it. MAX over #temp gives the
                    // highest of the selected ids.
                    Query = @"UPDATE DUMPINVOICE:tableid
       SET     L1ID=MBIZDIMENSIONVALUE.BIZDIMENSIONVALUEID
       FROM   MBIZDIMENSIONVALUE,(SELECT MAX(bizdimensiontypeid) bizdimensiontypeid FROM #temp ) B 
       WHERE  case when (DUMPINVOICE:tableid.L1CODE is null or DUMPINVOICE:tableid.L1CODE='') then 'NONE' else DUMPINVOICE:tableid.L1CODE end = MBIZDIMENSIONVALUE.BIZDIMENSIONVALUECODE
       AND (MBIZDIMENSIONVALUE.BIZDIMENSIONTYPEID =B.bizdimensiontypeid  OR  MBIZDIMENSIONVALUE. BIZDIMENSIONTYPEID=-1) 
";
                    Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    DBMethod.Commit();



                    DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Level 2 rebuilds #temp with two ids and matches L2CODE.
                    Query = @" IF OBJECT_ID('tempdb.dbo.#temp', 'U') IS NOT NULL DROP TABLE #temp ;
       SELECT TOP(:number) bizdimensiontypeid into #temp
                                                       FROM mbizdimensiontype
                                                       WHERE bizdimensiontypeid<>-1";
                    Query = Query.Replace(":number", "2");
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    Query = @"UPDATE DUMPINVOICE:tableid 
            SET     L2ID=MBIZDIMENSIONVALUE.BIZDIMENSIONVALUEID 
            FROM   MBIZDIMENSIONVALUE,(SELECT MAX(bizdimensiontypeid) bizdimensiontypeid FROM #temp ) B  
            WHERE  case when (DUMPINVOICE:tableid.L2CODE is null or DUMPINVOICE:tableid.L2CODE='') then 'NONE' else DUMPINVOICE:tableid.L2CODE end = MBIZDIMENSIONVALUE.BIZDIMENSIONVALUECODE 
            AND (MBIZDIMENSIONVALUE.BIZDIMENSIONTYPEID =B.bizdimensiontypeid  OR  MBIZDIMENSIONVALUE. BIZDIMENSIONTYPEID=-1)
";
                    Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    DBMethod.Commit();


                    DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Level 3 rebuilds #temp with three ids and matches L3CODE.
                    Query = @" IF OBJECT_ID('tempdb.dbo.#temp', 'U') IS NOT NULL DROP TABLE #temp ;
       SELECT TOP(:number) bizdimensiontypeid into #temp
                                                       FROM mbizdimensiontype
                                                       WHERE bizdimensiontypeid<>-1";
                    Query = Query.Replace(":number", "3");
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    Query = @"UPDATE DUMPINVOICE:tableid 
    SET     L3ID=MBIZDIMENSIONVALUE.BIZDIMENSIONVALUEID 
    FROM   MBIZDIMENSIONVALUE,(SELECT MAX(bizdimensiontypeid) bizdimensiontypeid FROM #temp ) B  
    WHERE  case when (DUMPINVOICE:tableid.L3CODE is null or DUMPINVOICE:tableid.L3CODE='') then 'NONE' else DUMPINVOICE:tableid.L3CODE end = MBIZDIMENSIONVALUE.BIZDIMENSIONVALUECODE 
     AND (MBIZDIMENSIONVALUE.BIZDIMENSIONTYPEID =B.bizdimensiontypeid  OR  MBIZDIMENSIONVALUE. BIZDIMENSIONTYPEID=-1)
";
                    Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    DBMethod.Commit();


                    DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Level 4 rebuilds #temp with four ids and matches L4CODE.
                    Query = @" IF OBJECT_ID('tempdb.dbo.#temp', 'U') IS NOT NULL DROP TABLE #temp ;
       SELECT TOP(:number) bizdimensiontypeid into #temp
                                                       FROM mbizdimensiontype
                                                       WHERE bizdimensiontypeid<>-1";
                    Query = Query.Replace(":number", "4");
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    Query = @"UPDATE DUMPINVOICE:tableid 
     SET     L4ID=MBIZDIMENSIONVALUE.BIZDIMENSIONVALUEID 
     FROM   MBIZDIMENSIONVALUE,(SELECT MAX(bizdimensiontypeid) bizdimensiontypeid FROM #temp ) B  
     WHERE  case when (DUMPINVOICE:tableid.L4CODE is null or DUMPINVOICE:tableid.L4CODE='') then 'NONE' else DUMPINVOICE:tableid.L4CODE end = MBIZDIMENSIONVALUE.BIZDIMENSIONVALUECODE 
     AND (MBIZDIMENSIONVALUE.BIZDIMENSIONTYPEID =B.bizdimensiontypeid  OR  MBIZDIMENSIONVALUE. BIZDIMENSIONTYPEID=-1)
";
                    Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    DBMethod.Commit();


                    DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Level 5 rebuilds #temp with five ids and matches L5CODE.
                    Query = @" IF OBJECT_ID('tempdb.dbo.#temp', 'U') IS NOT NULL DROP TABLE #temp ;
       SELECT TOP(:number) bizdimensiontypeid into #temp
                                                       FROM mbizdimensiontype
                                                       WHERE bizdimensiontypeid<>-1";
                    Query = Query.Replace(":number", "5");
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    Query = @"UPDATE DUMPINVOICE:tableid 
           SET     L5ID=MBIZDIMENSIONVALUE.BIZDIMENSIONVALUEID 
           FROM   MBIZDIMENSIONVALUE,(SELECT MAX(bizdimensiontypeid) bizdimensiontypeid FROM #temp ) B  
           WHERE  case when (DUMPINVOICE:tableid.L5CODE is null or DUMPINVOICE:tableid.L5CODE='') then 'NONE' else DUMPINVOICE:tableid.L5CODE end = MBIZDIMENSIONVALUE.BIZDIMENSIONVALUECODE 
            AND (MBIZDIMENSIONVALUE.BIZDIMENSIONTYPEID =B.bizdimensiontypeid  OR  MBIZDIMENSIONVALUE. BIZDIMENSIONTYPEID=-1)
";
                    Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    DBMethod.Commit();

                    DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Header allocation by name, with NONE for a blank name.
                    Query = @"UPDATE DUMPINVOICE:tableid 
SET     HEADERALLOCATIONID=MALLOCATION.ALLOCATIONID 
FROM   MALLOCATION  
WHERE  case when (DUMPINVOICE:tableid.HEADERALLOCATIONNAME is null or DUMPINVOICE:tableid.HEADERALLOCATIONNAME='') then 'NONE' else DUMPINVOICE:tableid.HEADERALLOCATIONNAME end = MALLOCATION.ALLOCATIONNAME 
";

                    Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    DBMethod.Commit();


                    DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Detail allocation by name, with NONE for a blank name.
                    Query = @"UPDATE DUMPINVOICE:tableid 
SET     DETAILALLOCATIONID=MALLOCATION.ALLOCATIONID 
FROM   MALLOCATION  
WHERE  case when (DUMPINVOICE:tableid.DETAILALLOCATIONNAME is null or DUMPINVOICE:tableid.DETAILALLOCATIONNAME='') then 'NONE' else DUMPINVOICE:tableid.DETAILALLOCATIONNAME end = MALLOCATION.ALLOCATIONNAME 
";

                    Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    DBMethod.Commit();
                    #region Alloted Document Filling
                    DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Alloted document lookup. This form also requires both entity codes to exist
                    // in MENTITY. It fills the entity columns with the business type id, which the
                    // next two updates overwrite with the ids from MENTITY.
                    Query = @"UPDATE DUMPINVOICE:tableid

    SET     ALLOTEDDOCUMENTID=TMMHEAD.DOCUMENTID ,
            ALLOTEDDOCUMENTDETAILID=TMMDETAIL.DOCUMENTDETAILID,
            ALLOTEDBIZTRANSACTIONCLASSID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID,
            ALLOTEDFORPROCESSORDESPATCH=MBIZTRANSACTIONTYPE.SELECTIONTYPE,
            ALLOTEDBIZTRANSACTIONTYPEID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID,
            ALLOTEDOBJECTHEADERENTITYID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID,
            ALLOTEDOBJECTENTITYID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID

    FROM   TMMHEAD   , MBIZTRANSACTIONTYPE ,TMMDETAIL,MENTITY HEAD,MENTITY DETAIL
    WHERE   1=1
    AND TMMHEAD.BIZTRANSACTIONTYPEID= MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID
    AND     TMMHEAD.DOCUMENTID= TMMDETAIL.DOCUMENTID


    AND DUMPINVOICE:tableid.ALLOTEDDOCUMENTNUMBER = TMMHEAD.DOCUMENTNUMBER
    AND CAST(DUMPINVOICE:tableid.ALLOTEDDOCUMENTDATE AS DATE) = TMMHEAD.DOCUMENTDATE
    AND     DUMPINVOICE:tableid.ALLOTEDBIZTRANSACTIONTYPECODE= MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPECODE
    AND     DUMPINVOICE:tableid.ITEMID= TMMDETAIL.ITEMID
    AND     DUMPINVOICE:tableid.ALLOTEDOBJECTHEADERENTITYCODE= HEAD.ENTITYCODE
    AND     DUMPINVOICE:tableid.ALLOTEDOBJECTENTITYCODE= DETAIL.ENTITYCODE";
                    Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    DBMethod.Commit();


                    DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Overwrites the header entity id from the entity master, matched by code.
                    Query = @"UPDATE DUMPINVOICE:tableid 
SET     ALLOTEDOBJECTHEADERENTITYID=MENTITY.ENTITYID 
FROM   MENTITY  
WHERE    DUMPINVOICE:tableid.ALLOTEDOBJECTHEADERENTITYCODE= MENTITY.ENTITYCODE 
";
                    Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    DBMethod.Commit();

                    DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Same for the line entity id.
                    Query = @"UPDATE DUMPINVOICE:tableid 
SET     ALLOTEDOBJECTENTITYID=MENTITY.ENTITYID 
FROM   MENTITY  
WHERE    DUMPINVOICE:tableid.ALLOTEDOBJECTENTITYCODE= MENTITY.ENTITYCODE 
";
                    Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    DBMethod.Commit();
                    #endregion
                    #region Department 
                    DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Department by code.
                    Query = @"UPDATE DUMPINVOICE:tableid 
               SET     DEPARTMENTID=MDEPARTMENT.DEPARTMENTID
               FROM   MDEPARTMENT
               WHERE   DUMPINVOICE:tableid.DEPARTMENTCODE= MDEPARTMENT.DEPARTMENTCODE   
";
                    Query = CommonFunction.ChangedByNamedParam(Query, DumpNames, DumpValues);
                    DBMethod.ExceuteQuery(Query, LoginDTO, null);
                    DBMethod.Commit();
                    #endregion
                    }
                    // The voucher staging, lookup and validation part runs only when a second file
                    // name is given.
                    if (SecondFile != "")
                    {
                        #region VOCUMENT TO VOUCHER IMPORT PROCESS
                        // Voucher rows get their own GUID-named staging table, created empty from
                        // DUMPINVOICEVOUCHER in the same way.
                        TempVoucherTableName = Guid.NewGuid().ToString();
                        TempVoucherTableName = TempVoucherTableName.Replace("-", "");
                        // Same placeholder names, but :tableid now maps to the voucher table, so
                        // these arrays go with every statement against it.
                        String[] DumpNames1 = { "tableid", "ouid", "preiodid" };
                        Object[] DumpValues1 = { TempVoucherTableName, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId };
                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        String DumpIns1 = "";
                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                        {
                            DumpIns1 = "SELECT * INTO DUMPINVOICEVOUCHER:tableid from DUMPINVOICEVOUCHER where 1<>1";
                        }
                        else
                        {
                            DumpIns1 = "CREATE TABLE DUMPINVOICEVOUCHER:tableid AS SELECT * from DUMPINVOICEVOUCHER where 1<>1";
                        }
                        DumpIns1 = CommonFunction.ChangedByNamedParam(DumpIns1, DumpNames1, DumpValues1);
                        DBMethod.ExceuteQuery(DumpIns1, LoginDTO, null);
                        DBMethod.Commit();

                       




                       
                            // Voucher loader chosen by database type, handed the second file's
                            // path and the voucher table name.
                            if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                            {

                                DumpFileNewMMToVoucher(SecondSourcePath, SecondFile, LoginDTO, TempVoucherTableName);
                            }
                            else
                            {

                                DumpFileNewMMToVoucherOracle(SecondSourcePath, SecondFile, LoginDTO, TempVoucherTableName);
                            }
                        








                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                        {
                            Query = "";
                            #region OUCODE
                            DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                            // Voucher OU lookup. The voucher type lookup below joins on OUID and
                            // PERIODID, so these two come first.
                            Query = @"merge into DUMPINVOICEVOUCHER:tableid a using
       (SELECT * FROM MORGANIZATIONUNIT) b
       ON( a.OUCODE = B.ORGANIZATIONUNITCODE) 
       when matched then  
       update   set   A.OUID =b.OUID 
";
                            Query = CommonFunction.ChangedByNamedParam(Query, DumpNames1, DumpValues1);
                            DBMethod.ExceuteQuery(Query, LoginDTO, null);
                            DBMethod.Commit();
                            #endregion
                            #region PERIOD
                            DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                            // Voucher period, needed by the voucher type match.
                            Query = @"merge into DUMPINVOICEVOUCHER:tableid a using
              (SELECT * FROM MPERIOD) b
              ON( a.PERIODCODE = B.PERIODCODE) 
              when matched then  
              update   set   A.PERIODID =b.PERIODID 
";
                            Query = CommonFunction.ChangedByNamedParam(Query, DumpNames1, DumpValues1);
                            DBMethod.ExceuteQuery(Query, LoginDTO, null);
                            DBMethod.Commit();
                            #endregion
                            #region VOUCHER TYPE
                            DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                            // Voucher type codes resolve against business types of the same OU and
                            // period.
                            Query = @"merge into DUMPINVOICEVOUCHER:tableid a using
      (SELECT * FROM MBIZTRANSACTIONTYPE) b
      ON(  a.vOUCHERTYPE = b.BIZTRANSACTIONTYPECODE and b.ouid=a.OUID and b.periodid=a.PERIODID) 
      when matched then  
      update   set   A.VOUCHERBIZTYPEID =b.BIZTRANSACTIONTYPEID
";
                            Query = CommonFunction.ChangedByNamedParam(Query, DumpNames1, DumpValues1);
                            DBMethod.ExceuteQuery(Query, LoginDTO, null);
                            DBMethod.Commit();
                            #endregion
                            #region INSTRUMENTTYPE
                            DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                            // Instrument types are matched by name.
                            Query = @"merge into DUMPINVOICEVOUCHER:tableid a using
              (SELECT * FROM MINSTRUMENT) b
              ON(  a.INSTRUMENTTYPE = b.INSTRUMENTNAME) 
              when matched then  
              update set   A.INSTRUMENTTYPEID =b.INSTRUMENTID
";
                            Query = CommonFunction.ChangedByNamedParam(Query, DumpNames1, DumpValues1);
                            DBMethod.ExceuteQuery(Query, LoginDTO, null);
                            DBMethod.Commit();
                            #endregion
                            #region CURRENCY
                            DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                            // Currency by code.
                            Query = @"merge into DUMPINVOICEVOUCHER:tableid a using
               (SELECT * FROM MCURRENCY) b
               ON(  a.CURRENCY = b.CURRENCYCODE) 
               when matched then  
               update set   A.CURRENCYID =b.CURRENCYID
";
                            Query = CommonFunction.ChangedByNamedParam(Query, DumpNames1, DumpValues1);
                            DBMethod.ExceuteQuery(Query, LoginDTO, null);
                            DBMethod.Commit();
                            #endregion
                            #region SLNO

                            DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                            // Numbers voucher rows in ID order.
                            Query = @"merge into DUMPINVOICEVOUCHER:tableid a using
            (SELECT ID,Row_number() OVER(ORDER BY id)SLNO from DUMPINVOICEVOUCHER:tableid) b
            ON(  a.id = b.id) 
            when matched then  
            update set   A.SLNO =b.SLNO
";
                            Query = CommonFunction.ChangedByNamedParam(Query, DumpNames1, DumpValues1);
                            DBMethod.ExceuteQuery(Query, LoginDTO, null);
                            DBMethod.Commit();
                            #endregion

                            #region Allocation LineId

                            DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                            // Copies the allocation line id of an existing bill allocation of type
                            // 0 with the same detail number. The record mapping uses it only for
                            // allocations of type against.
                            Query = @"merge into DUMPINVOICEVOUCHER:tableid xx using
            (SELECT A.DETAILNUMBER ,A.BILLALLOCATIONLINEID
                     FROM TBILLALLOCATION A where A.ALLOCATIONTYPE=0 ) sub
            ON(  xx.ALLOCATIONNUMBER = sub.DETAILNUMBER) 
            when matched then  
            update set   xx.ALLOCATIONLINEID =sub.BILLALLOCATIONLINEID 
";

                            Query = CommonFunction.ChangedByNamedParam(Query, DumpNames1, DumpValues1);
                            DBMethod.ExceuteQuery(Query, LoginDTO, null);
                            DBMethod.Commit();
                            #endregion
                        }
                        else
                        {
                            Query = "";
                            DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                            // SQL Server versions of the voucher lookups, in the same order for
                            // the same reasons.
                            Query = @"UPDATE DUMPINVOICEVOUCHER:tableid 
         SET    OUID = MORGANIZATIONUNIT.OUID 
         FROM   MORGANIZATIONUNIT  
         WHERE  DUMPINVOICEVOUCHER:tableid.OUCODE = MORGANIZATIONUNIT.ORGANIZATIONUNITCODE
";
                            Query = CommonFunction.ChangedByNamedParam(Query, DumpNames1, DumpValues1);
                            DBMethod.ExceuteQuery(Query, LoginDTO, null);
                            DBMethod.Commit();


                            DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                            Query = @"UPDATE DUMPINVOICEVOUCHER:tableid 
          SET    PERIODID = MPERIOD.PERIODID 
          FROM   MPERIOD  
          WHERE  DUMPINVOICEVOUCHER:tableid.PERIODCODE = MPERIOD.PERIODCODE
";
                            Query = CommonFunction.ChangedByNamedParam(Query, DumpNames1, DumpValues1);
                            DBMethod.ExceuteQuery(Query, LoginDTO, null);
                            DBMethod.Commit();

                            DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                            // Voucher type matched together with OU and period, as in the Oracle
                            // branch.
                            Query = @"UPDATE DUMPINVOICEVOUCHER:tableid  
       SET    VOUCHERBIZTYPEID = MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID     
       FROM   MBIZTRANSACTIONTYPE   
       WHERE  DUMPINVOICEVOUCHER:tableid.VOUCHERTYPE = MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPECODE and MBIZTRANSACTIONTYPE.ouid=DUMPINVOICEVOUCHER:tableid.OUID and MBIZTRANSACTIONTYPE.periodid=DUMPINVOICEVOUCHER:tableid.PERIODID
";
                            Query = CommonFunction.ChangedByNamedParam(Query, DumpNames1, DumpValues1);
                            DBMethod.ExceuteQuery(Query, LoginDTO, null);
                            DBMethod.Commit();

                            DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                            Query = @"UPDATE DUMPINVOICEVOUCHER:tableid 
               SET    INSTRUMENTTYPEID = MINSTRUMENT.INSTRUMENTID 
               FROM   MINSTRUMENT  
               WHERE  DUMPINVOICEVOUCHER:tableid.INSTRUMENTTYPE = MINSTRUMENT.INSTRUMENTNAME
";
                            Query = CommonFunction.ChangedByNamedParam(Query, DumpNames1, DumpValues1);
                            DBMethod.ExceuteQuery(Query, LoginDTO, null);
                            DBMethod.Commit();

                            DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                            Query = @"UPDATE DUMPINVOICEVOUCHER:tableid 
             SET    CURRENCYID = MCURRENCY.CURRENCYID 
             FROM   MCURRENCY  
             WHERE  DUMPINVOICEVOUCHER:tableid.CURRENCY = MCURRENCY.CURRENCYCODE
";
                            Query = CommonFunction.ChangedByNamedParam(Query, DumpNames1, DumpValues1);
                            DBMethod.ExceuteQuery(Query, LoginDTO, null);
                            DBMethod.Commit();

                            DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                            Query = @"UPDATE DUMPINVOICEVOUCHER:tableid
               SET    SLNO = SUB.SLNO
               FROM   (SELECT ID,Row_number() OVER(ORDER BY id)SLNO
                       FROM   DUMPINVOICEVOUCHER:tableid)SUB WHERE SUB.ID=DUMPINVOICEVOUCHER:tableid.ID
";
                            Query = CommonFunction.ChangedByNamedParam(Query, DumpNames1, DumpValues1);
                            DBMethod.ExceuteQuery(Query, LoginDTO, null);
                            DBMethod.Commit();

                            #region Allocation Line Id
                            DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                            // Allocation line from bill allocations of type 0, matched by detail
                            // number.
                            Query = @"UPDATE DUMPINVOICEVOUCHER:tableid
             SET 
             ALLOCATIONLINEID=SUB.BILLALLOCATIONLINEID
             FROM
             (SELECT A.DETAILNUMBER ,A.BILLALLOCATIONLINEID
             FROM TBILLALLOCATION A where A.ALLOCATIONTYPE=0 )SUB
             WHERE SUB.DETAILNUMBER=DUMPINVOICEVOUCHER:tableid.ALLOCATIONNUMBER
";
                            Query = CommonFunction.ChangedByNamedParam(Query, DumpNames1, DumpValues1);
                            DBMethod.ExceuteQuery(Query, LoginDTO, null);
                            DBMethod.Commit();
                        #endregion
                        #endregion


                        }
                    }


                   
                    // A single DAL serves all validation queries and is committed whether or not a
                    // check fails.
                    DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                  

                    // Each run writes into its own GUID-named folder. Its path is the method's
                    // result after a save run, and after a failed validation with the one subtype
                    // that gets it back.
                    LogSavePath = CommonFunction.ReadValueFromCommonConfig("LogPath") + "/MMHEADUMP/" + Guid.NewGuid().ToString() + "/";
                    if (!Directory.Exists(LogSavePath))
                    {
                        Directory.CreateDirectory(LogSavePath);
                    }

                   
                    // The validation log starts with a fixed header naming the database and the
                    // user. Lines for each failing check follow.
                    String LogValidation = "Log generated On:- " + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "\r\nLock Code:- INVOICEIMPORT\r\nLock Description:- Invoice Validation Before Importing\r\nFor Database:- " + LoginDTO.DatabaseName + "\r\nLock Created By:- " + LoginDTO.UserCode + "\r\n";
                    Log.WriteLog(LogSavePath, "MMheadValidation.txt", LogValidation, false);

                    String EMPLOYEEValidk = "";
                    String ClueValidk = "";

                    // Loads the stored checks for the invoice import by a fixed lock id and runs
                    // them in SlNo order.
                    List<LockValidation> LockContent = DBMethod.GetCondition<LockValidation>("Lock.Id", -1799999585, OperationType.Equal, LoginDTO).ToList().OrderBy(x => x.SlNo).ToList();
                    Boolean islockValid = false;
                    for (int i = 0; i < LockContent.Count(); i++)
                    {
                        ClueValidk = LockContent[i].Expression;
                        // Each check is an SQL expression whose placeholders are filled from the
                        // invoice arrays, so :tableid points at this run's staging table.
                        ClueValidk = CommonFunction.ChangedByNamedParam(ClueValidk, DumpNames, DumpValues);

                        // Any row returned is a violation; a check that returns nothing adds
                        // nothing to the log.
                        var Objectduplicate = DBMethod.ExceuteSelectQuery(ClueValidk, LoginDTO);
                        ArrayList key = new ArrayList();
                        if (Objectduplicate.Count > 0)
                        {
                            Log.WriteLog(LogSavePath, "MMheadValidation.txt", "\r\n\r\n", false);
                            // islockValid set to true means at least one check found rows. The
                            // import stops only after every check has been written.
                            islockValid = true;

                            // The column names are read from the same expression and written as a
                            // padded header line.
                            key = Conn.GetTableSchema(ClueValidk, LoginDTO);
                            String Duplicate = "";
                            for (int j = 0; j < key.Count; j++)
                            {
                                // Each name is left-aligned in a 30-character field; PadRight does
                                // not shorten longer names.
                                Duplicate += key[j].ToString().PadRight(30);
                            }
                            // Checks are numbered by their position in the sorted list, starting
                            // at 1, not by their SlNo.
                            Log.WriteLog(LogSavePath, "MMheadValidation.txt", (i + 1).ToString() + "." + LockContent[i].Description+"\r\n\r\n", false);
                            Log.WriteLog(LogSavePath, "MMheadValidation.txt", Duplicate + "\r\n", false);
                            // With one column each result row is a single value; with several it
                            // is an object array.
                            if (key.Count == 1)
                            {
                                foreach (var obj in Objectduplicate)
                                {
                                    String Keys1 = "";
                                    if (obj != null)
                                    {
                                        Keys1 += obj.ToString().PadRight(30);
                                    }
                                    else
                                    {
                                        // A null value is written as NULL without padding.
                                        Keys1 += "NULL";
                                    }

                                    Log.WriteLog(LogSavePath, "MMheadValidation.txt", Keys1, false);
                                }

                            }
                            else
                            {
                                foreach (var obj in Objectduplicate)
                                {
                                    Console.WriteLine(obj);
                                    Object[] cust = (Object[])obj;
                                    String Keys1 = "";
                                    // Throws when a row's value count differs from the column
                                    // count read from the schema; the catch block then rolls back
                                    // and rethrows.
                                    if (key.Count != cust.Length)
                                    {
                                        throw new
                                            MethodNotAllowedException(ExceptionMessages.UNIB0181);
                                    }
                                    for (int j = 0; j < cust.Length; j++)
                                    {
                                        if (cust[j] != null)
                                        {
                                            Keys1 += cust[j].ToString().PadRight(30);
                                        }
                                        else
                                        {
                                            // Null values in multi-column rows are written as Null
                                            // and padded like the others.
                                            Keys1 += "Null".PadRight(30);
                                        }

                                    }
                                    Log.WriteLog(LogSavePath, "MMheadValidation.txt", Keys1, false);
                                }
                            }
                        }

                    }
                    // Tracks failures of the voucher checks separately; either flag stops the
                    // import.
                    Boolean islockValid1 = false;
                    if (SecondFile != "")
                    {
                        
                        if (!Directory.Exists(LogSavePath))
                        {
                            Directory.CreateDirectory(LogSavePath);
                        }

                        LogValidation = "Log generated On:- " + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "\r\nLock Code:- INVOICETOVOUCHER\r\nLock Description:- Invoice to Voucher Validation Before Importing\r\nFor Database:- " + LoginDTO.DatabaseName + "\r\nLock Created By:- " + LoginDTO.UserCode + "\r\n";
                        Log.WriteLog(LogSavePath, "MMheadToVoucherValidation.txt", LogValidation, false);

                        EMPLOYEEValidk = "";
                        ClueValidk = "";

                        // Voucher checks come from a different fixed lock id, again sorted by
                        // SlNo.
                        LockContent = DBMethod.GetCondition<LockValidation>("Lock.Id", -1799999335, OperationType.Equal, LoginDTO).ToList().OrderBy(x => x.SlNo).ToList();                        
                        for (int i = 0; i < LockContent.Count(); i++)
                        {
                            // These expressions get the voucher arrays, so :tableid names the
                            // voucher staging table.
                            String[] DumpNames2 = { "tableid", "ouid", "preiodid" };
                            Object[] DumpValues2 = { TempVoucherTableName, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId };
                            ClueValidk = LockContent[i].Expression;
                            ClueValidk = CommonFunction.ChangedByNamedParam(ClueValidk, DumpNames2, DumpValues2);

                            var Objectduplicate = DBMethod.ExceuteSelectQuery(ClueValidk, LoginDTO);
                            ArrayList key = new ArrayList();
                            if (Objectduplicate.Count > 0)
                            {
                                Log.WriteLog(LogSavePath, "MMheadToVoucherValidation.txt", "\r\n\r\n", false);
                                islockValid1 = true;
                                key = Conn.GetTableSchema(ClueValidk, LoginDTO);
                                String Duplicate = "";
                                for (int j = 0; j < key.Count; j++)
                                {
                                    Duplicate += key[j].ToString().PadRight(30);
                                }
                                Log.WriteLog(LogSavePath, "MMheadToVoucherValidation.txt", (i + 1).ToString() + "." + LockContent[i].Description + "\r\n\r\n", false);
                                Log.WriteLog(LogSavePath, "MMheadToVoucherValidation.txt", Duplicate + "\r\n", false);
                                if (key.Count == 1)
                                {
                                    foreach (var obj in Objectduplicate)
                                    {
                                        String Keys1 = "";
                                        if (obj != null)
                                        {
                                            Keys1 += obj.ToString().PadRight(30);
                                        }
                                        else
                                        {
                                            Keys1 += "NULL";
                                        }

                                        Log.WriteLog(LogSavePath, "MMheadToVoucherValidation.txt", Keys1, false);
                                    }

                                }
                                else
                                {
                                    foreach (var obj in Objectduplicate)
                                    {
                                        Console.WriteLine(obj);
                                        Object[] cust = (Object[])obj;
                                        String Keys1 = "";
                                        if (key.Count != cust.Length)
                                        {
                                            throw new
                                                MethodNotAllowedException(ExceptionMessages.UNIB0181);
                                        }
                                        for (int j = 0; j < cust.Length; j++)
                                        {
                                            if (cust[j] != null)
                                            {
                                                Keys1 += cust[j].ToString().PadRight(30);
                                            }
                                            else
                                            {
                                                Keys1 += "Null".PadRight(30);
                                            }

                                        }
                                        Log.WriteLog(LogSavePath, "MMheadToVoucherValidation.txt", Keys1, false);
                                    }
                                }
                            }

                        }
                    }
                    // Failure path: the logs stay, both source files are copied beside them, and
                    // the status row gets IMPORTSTATUS 3.
                    if ((islockValid) || (islockValid1))
                    {
                        DBMethod.Commit();
                        // The copy overwrites any file of the same name already in the folder.
                        File.Copy(SourcePath, LogSavePath + FileName,true);
                        if (SecondFile != "")
                        {
                           File.Copy(SecondSourcePath, LogSavePath + SecondFile,true);
                        }
                        

                        // Status 3 survives the finally block, whose update skips rows already at
                        // 3.
                        StatusIns = "UPDATE MIMPORTSTATUS set IMPORTSTATUS=3,IMPORTENDDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid";
                        DBMethod1 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        StatusIns = StatusIns.Replace(":importstatusid", ImportstatusId.ToString());
                        DBMethod1.ExceuteQuery(StatusIns, LoginDTO, null);
                        DBMethod1.Commit();
                        // Only this subtype gets the log folder back. Any other subtype goes
                        // through GenerateMailError with the log path and receives an empty
                        // string.
                        if (ImportSubTypeId == (-2100000000))
                        {
                            return LogSavePath;
                        }
                        else
                        {
                            GenerateMailError(LoginDTO, "MMHead validation Failed", -1399999499, null, LogSavePath, "");
                            return "";
                        }


                    }
                    else
                    {
                        DBMethod.Commit();
                    }



                
                    // Ends the staging-and-validation timer and starts the cache-building one.
                    stopWatch.Stop();
                    long DumpToValidation = stopWatch.ElapsedMilliseconds;
                    stopWatch = System.Diagnostics.Stopwatch.StartNew();
                    stopWatch.Start();
                    DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Runs before the staging table is read back. The batch assignment further
                    // down reads BIZTransactionTypeDTOs and ItemDTOs.
                    DefineCacheForonlyOneTransaction(SourcePath, LoginDTO, DBMethod,TempTableName);
                    stopWatch.Stop();
                    long CacheFormation = stopWatch.ElapsedMilliseconds;
                    stopWatch = System.Diagnostics.Stopwatch.StartNew();
                    stopWatch.Start();
                    // Reads every resolved row in ID order. ISNULL turns unresolved ids into -1,
                    // DOCUMENTID and VERSION into 0, and a missing source modification value into
                    // NONE. The record loop pairs the n-th CSV record with the n-th row here, so
                    // the staging IDs must follow the file's record order.
                    string Hheader = "select OUCODE AS OUCODE,\r\n        PERIODCODE AS PERIODCODE,\r\n        BIZTRANSACTIONTYPECODE AS TYPE,\r\n        PARTYCODE AS PARTYCODE,\r\n        PARTYBRANCHCODE AS PARTYBRANCHCODE,\r\n        STORECODE AS STORECODE,\r\n        TOSTORECODE AS TOSTORECODE,\r\n        TAXTYPECODE AS TAXTYPE,\r\n        ITEMCODE AS ITEMCODE,\r\n        SKUCODE AS SKUCODE,\r\n        OUID AS OUID,\r\n        OUCURRENCYID AS OUCURRENCYID,\r\n        DELIVERYOUID AS DELIVERYOUID,\r\n        PERIODID AS PERIODID,\r\n        PARTYID AS PARTYID,\r\n        PARTYBRANCHID AS PARTYBRANCHID,\r\n        PARTYBRANCHCURRENCYID AS PARTYBRANCHCURRENCYID,\r\n        BIZTRANSACTIONTYPEID AS BIZTRANSACTIONTYPEID,\r\n        OTHERCHARGEID AS OTHERCHARGEID,\r\n        ADDITIONALCHARGEID AS ADDITIONALCHARGEID,\r\n        ISBATCHCREATIONPOSSIBLE AS ISBATCHCREATIONPOSSIBLE,      \r\n        ISMOVEMENTTYPE AS ISMOVEMENTTYPE,\r\n        ACCOUNTPOSTTYPE AS ACCOUNTPOSTTYPE,\r\n        CLASSINPUTPOSTTYPE AS CLASSINPUTPOSTTYPE,\r\n        CLASSOUTPUTPOSTTYPE AS CLASSOUTPUTPOSTTYPE,\r\n        CLASSSTOCKPOSTTYPE AS CLASSSTOCKPOSTTYPE,\r\n        CLASSSFROMADDRESS AS CLASSSFROMADDRESS,\r\n        BIZTRANSACTIONCLASSID AS BIZTRANSACTIONCLASSID,\r\n        STOREID AS   STOREID,\r\n        TOSTOREID   AS TOSTOREID,\r\n        TAXTRANSACTIONTYPEID AS TRANSACTIONTYPEID,\r\n        ITEMID AS ITEMID,\r\n        ISBATCHSTOCK AS ISBATCHSTOCK,\r\n        ISUNIQUEBATCH AS ISUNIQUEBATCH,\r\n        ISSTOCKPOSTING AS ISSTOCKPOSTING,\r\n        isnull(SKUID,-1) AS SKUID,\r\n        isnull(ACCOUNTID,-1)   AS ACCOUNTID,\r\n        isnull(ACCOUNTCODE,'NONE') AS ACCOUNTCODE,\r\n        isnull(DOCUMENTID,0) AS DOCUMENTID,\r\n        isnull(VERSION,0) AS VERSION,\r\n        isnull(PAYMENTTERMID,-1) AS PaymentTermId,\r\n        isnull(ROUTEID,-1) AS RouteId,\r\n        isnull(INCHARGEID,-1) AS InchargeId,\r\n        isnull(BillToAddressId,-1) AS BillToAddressId,\r\n        isnull(ShipToAddressId,-1) AS ShipToAddressId,\r\n        isnull(INTEROUID,-1) AS InterOuId,\r\n        isnull(PURCHASEUOMID,-1) AS PurchaseUOMId,\r\n        isnull(ITEMPARTICULARS,'') AS ItemParticulars,\r\n         isnull(StockUomId,-1) AS StockUomId,\r\n         STOCKUOMNOOFDECIMALS  as StockUomNoOfDecimals,\r\n         isnull(PackId,-1) AS PackId,\r\n         isnull(LotId,-1) AS LotId,\r\n         isnull(SOURCEMODIFIEDON,'NONE') AS SourceModifiedOn, \r\n         isnull(WARRANTYITEMID,-1) AS WARRANTYITEMID,\r\n         isnull(WARRANTYSKUID,-1) AS WARRANTYSKUID,\r\n         isnull(ITEMWEIGHT,0) AS ITEMWEIGHT,\r\n         isnull(CONTRACTTYPEID,-1) AS CONTRACTTYPEID,\r\n         isnull(SEASONID,-1) AS SEASONID,\r\n         isnull(CURRENCYID,-1) AS CURRENCYID,\r\n         isnull(COSTCENTERID,-1) AS COSTCENTERID,\r\n         isnull(L1ID,-1) AS L1ID,\r\n         isnull(L2ID,-1) AS L2ID,\r\n         isnull(L3ID,-1) AS L3ID,\r\n         isnull(L4ID,-1) AS L4ID,\r\n         isnull(L5ID,-1) AS L5ID,\r\n         isnull(HEADERALLOCATIONID,-1) AS HEADERALLOCATIONID,\r\n         isnull(DETAILALLOCATIONID,-1) AS DETAILALLOCATIONID,\r\n         ISNULL(ISBATCHDETAILS,0) AS ISBATCHDETAILS,\r\n\r\n         ISNULL(ALLOTEDDOCUMENTID,-1) AS ALLOTEDDOCUMENTID,\r\n         ISNULL(ALLOTEDDOCUMENTDETAILID,-1) AS ALLOTEDDOCUMENTDETAILID,\r\n         ISNULL(ALLOTEDBIZTRANSACTIONCLASSID,-1) AS ALLOTEDBIZTRANSACTIONCLASSID,\r\n         ISNULL(ALLOTEDFORPROCESSORDESPATCH,0) AS ALLOTEDFORPROCESSORDESPATCH,\r\n         ISNULL(ALLOTEDBIZTRANSACTIONTYPEID,-1) AS ALLOTEDBIZTRANSACTIONTYPEID,\r\n         ISNULL(ALLOTEDOBJECTHEADERENTITYID,-1) AS ALLOTEDOBJECTHEADERENTITYID,\r\n         ISNULL(ALLOTEDOBJECTENTITYID,-1) AS ALLOTEDOBJECTENTITYID,\r\n         ISNULL(DEPARTMENTID,-1) AS DEPARTMENTID\r\n\r\n        from DUMPINVOICE:tableid  order by ID\r\n";
                    Hheader = CommonFunction.ChangedByNamedParam(Hheader, DumpNames, DumpValues);
                    // Stored in the class-level DumpInvoiceDTOs list, which the finally block sets
                    // to null.
                    DumpInvoiceDTOs = DBMethod.ExceuteSelectQuery<DumpInvoiceDTO>(Hheader, LoginDTO);
                    // Declared outside the record loop, so a record without a type column keeps
                    // the charge ids of the previous record.
                    Int32 OtherCharge = -1;
                    Int32 DetailChargeId = -1;
                    #region  AssigNata
                    // The file is read a second time, now to build DTOs; true tells the reader
                    // that the first line holds the headers.
                    using (CsvReader csv = new CsvReader(new StreamReader(SourcePath), true))
                    {

                        Int32 fieldCount = csv.FieldCount;
                        string[] headers = csv.GetFieldHeaders();
                        // The header array is also kept in the class-level Tempheaders.
                        Tempheaders = headers;
                        // RowNumber is the zero-based index into DumpInvoiceDTOs and also the row
                        // number quoted in error messages.
                        int RowNumber = 0;
                        while (csv.ReadNextRecord())
                        {
                            MMHeadDTO MMHeadDTO1 = new MMHeadDTO();
                            MMDetailDTO MMDetailDTO = new MMDetailDTO();
                            String DocumentNumber = "";
                            Int32 BizTransactionTypeId = -1;
                            Boolean Isoufound = false;
                            Boolean IsPerfound = false;
                            Boolean IsProductDescriptionfound = false;

                            // Only the value 1 sets BulkImport to false; 0, 2 and any other value
                            // set it to true.
                            if (ApprovalDuringImport == 0)
                            {
                                MMHeadDTO1.BulkImport = true;
                            }
                            else if (ApprovalDuringImport == 1)
                            {
                                MMHeadDTO1.BulkImport = false;
                            }
                            else if (ApprovalDuringImport == 2)
                            {
                                MMHeadDTO1.BulkImport = true;
                            }
                            else
                            {
                                MMHeadDTO1.BulkImport = true;
                            }

                            // A first pass over the headers copies the record's resolved OU and
                            // period into LoginDTO. The grouping key below compares against
                            // LoginDTO.
                            for (int j = 0; j < fieldCount; j++)
                            {
                                if (headers[j].ToString().ToLower() == "oucode")
                                {
                                    LoginDTO.WorkOUId = DumpInvoiceDTOs[RowNumber].OUID;
                                    MMHeadDTO1.OUId = LoginDTO.WorkOUId;
                                    Isoufound = true;
                                }
                                if (headers[j].ToString().ToLower() == "periodcode")
                                {
                                    String periodcode = Convert.ToString(csv[j]);
                                    LoginDTO.WorkPeriodId = DumpInvoiceDTOs[RowNumber].PERIODID;
                                    MMHeadDTO1.MMHeadPeriodId = LoginDTO.WorkPeriodId;
                                    IsPerfound = true;
                                }

                                if (headers[j].ToString().ToLower() == "productdescription")
                                {
                                    IsProductDescriptionfound = true;
                                }

                            }


                            // Without an oucode or periodcode column, the header takes LoginDTO's
                            // current values, which an earlier record may have set.
                            if (Isoufound == false)
                            {
                                MMHeadDTO1.OUId = LoginDTO.WorkOUId;
                            }
                            if (IsPerfound == false)
                            {
                                MMHeadDTO1.MMHeadPeriodId = LoginDTO.WorkPeriodId;
                            }

                            // FromAddress is reset for each record and set when the type column is
                            // reached.
                            Int32 FromAddress = 0;
                            // Header names are compared in lower case, so case does not matter and
                            // unknown headers are ignored. Column order matters only where one
                            // column reads a value another column sets.
                            for (int i = 0; i < fieldCount; i++)
                            {
                                #region MMHEAD
                                // A source modification value of 01-jan-1800 is treated specially:
                                // the revision date becomes today's date with no time part. Any
                                // other value is parsed as a date.
                                if (DumpInvoiceDTOs[RowNumber].SourceModifiedOn.ToLower() == "01-jan-1800")
                                {
                                    MMHeadDTO1.MMHeadRevisionDate = Convert.ToDateTime(@DateTime.Now.ToString("dd-MMM-yyyy"));
                                }
                                else
                                {
                                    MMHeadDTO1.MMHeadRevisionDate = Convert.ToDateTime(DumpInvoiceDTOs[RowNumber].SourceModifiedOn);
                                }
                                // A blank number ends the field loop with break. The finishing
                                // step at the last column never runs, so the record adds no detail
                                // line; RowNumber still advances.
                                if (headers[i].ToString().ToLower() == "number")
                                {
                                    DocumentNumber = Convert.ToString(csv[i]);
                                    MMHeadDTO1.MMHeadNumber = DocumentNumber;
                                    if (MMHeadDTO1.MMHeadNumber == "")
                                    {
                                        break;
                                    }
                                    // The resolved id is 0 for a new document, -2 for one
                                    // unchanged since its last import, or the existing document's
                                    // id.
                                    MMHeadDTO1.MMHeadId = DumpInvoiceDTOs[RowNumber].DOCUMENTID;
                                    MMHeadDTO1.MMHeadVersion = Convert.ToInt16(DumpInvoiceDTOs[RowNumber].VERSION);
                                }
                                if (headers[i].ToString().ToLower() == "date")
                                {
                                    MMHeadDTO1.MMHeadDate = Convert.ToDateTime(csv[i]);
                                }
                                // Besides the type id, this copies the charge ids, the address
                                // class and the batch-details flag. ACCOUNTPOSTTYPE sets
                                // IsAccountPosting only when it is 0 or 3.
                                if (headers[i].ToString().ToLower() == "type")
                                {
                                    BizTransactionTypeId = DumpInvoiceDTOs[RowNumber].BIZTRANSACTIONTYPEID;
                                    MMHeadDTO1.BizTransactionTypeId = DumpInvoiceDTOs[RowNumber].BIZTRANSACTIONTYPEID;
                                    OtherCharge = DumpInvoiceDTOs[RowNumber].OTHERCHARGEID;
                                    DetailChargeId = DumpInvoiceDTOs[RowNumber].ADDITIONALCHARGEID;
                                    FromAddress = DumpInvoiceDTOs[RowNumber].CLASSSFROMADDRESS;
                                    if (DumpInvoiceDTOs[RowNumber].ACCOUNTPOSTTYPE == 0)
                                    {
                                        MMHeadDTO1.IsAccountPosting = 0;
                                    }
                                    if (DumpInvoiceDTOs[RowNumber].ACCOUNTPOSTTYPE == 3)
                                    {
                                        MMHeadDTO1.IsAccountPosting = 3;
                                    }
                                    // When the class takes addresses from the party, ship-to
                                    // follows the party. This covers files where partycode comes
                                    // before type, and the party columns repeat the copy for the
                                    // other order.
                                    if (FromAddress == 1)
                                    {
                                        MMHeadDTO1.ShipToPartyId = MMHeadDTO1.PartyId;
                                        MMHeadDTO1.ShipToPartyBranchId = MMHeadDTO1.PartyBranchId;
                                    }
                                    MMHeadDTO1.BizTransactionTypeBIZTransactionTypeClassId = DumpInvoiceDTOs[RowNumber].BIZTRANSACTIONCLASSID;
                                    MMHeadDTO1.BillToAddressId = DumpInvoiceDTOs[RowNumber].BillToAddressId;
                                    MMHeadDTO1.ShipToAddressId = DumpInvoiceDTOs[RowNumber].ShipToAddressId;
                                    MMHeadDTO1.TempIsBatchDetails = DumpInvoiceDTOs[RowNumber].ISBATCHDETAILS;

                                    
                                }
                                if (headers[i].ToString().ToLower() == "refno")
                                {
                                    MMHeadDTO1.MMHeadReferenceNumber = Convert.ToString(csv[i]);
                                    // On Oracle a blank or null reference number is stored as
                                    // NONE.
                                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                                    {
                                        if (MMHeadDTO1.MMHeadReferenceNumber == "" || MMHeadDTO1.MMHeadReferenceNumber == null)
                                        {
                                            MMHeadDTO1.MMHeadReferenceNumber = "NONE";
                                        }
                                    }
                                }
                                // An empty reference date is left unset rather than parsed.
                                if (headers[i].ToString().ToLower() == "refdate")
                                {
                                    if (csv[i] != null && csv[i] != "")
                                    {
                                        MMHeadDTO1.MMHeadReferenceDate = Convert.ToDateTime(csv[i]);
                                    }
                                }
                                // The ship-to copy depends on FromAddress, which is 1 only if the
                                // type column came earlier in the record.
                                if (headers[i].ToString().ToLower() == "partycode")
                                {
                                    MMHeadDTO1.PartyId = DumpInvoiceDTOs[RowNumber].PARTYID;
                                    if (FromAddress == 1)
                                    {
                                        MMHeadDTO1.ShipToPartyId = MMHeadDTO1.PartyId;
                                    }

                                    MMHeadDTO1.PartyCode = Convert.ToString(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "partyname")
                                {
                                    MMHeadDTO1.PartyName = Convert.ToString(csv[i]);
                                }
                                // Two header spellings are accepted. The branch currency becomes
                                // the header currency and is later copied to each merged line's
                                // TransactionCurrencyId.
                                if (headers[i].ToString().ToLower() == "partybranchcode" || headers[i].ToString().ToLower() == "ptbrcode")
                                {
                                    MMHeadDTO1.PartyBranchId = DumpInvoiceDTOs[RowNumber].PARTYBRANCHID;
                                    MMHeadDTO1.PartyBranchCode = Convert.ToString(csv[i]);
                                    if (FromAddress == 1)
                                    {
                                        MMHeadDTO1.ShipToPartyBranchId = MMHeadDTO1.PartyBranchId;
                                    }

                                    MMHeadDTO1.CurrencyId = DumpInvoiceDTOs[RowNumber].PARTYBRANCHCURRENCYID;
                                }
                                if (headers[i].ToString().ToLower() == "partyrefno")
                                {
                                    MMHeadDTO1.MMHeadPartyReferenceNumber = Convert.ToString(csv[i]);
                                    // Oracle also gets NONE for a blank or null party reference
                                    // number.
                                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                                    {
                                        if (MMHeadDTO1.MMHeadPartyReferenceNumber == "" || MMHeadDTO1.MMHeadPartyReferenceNumber == null)
                                        {
                                            MMHeadDTO1.MMHeadPartyReferenceNumber = "NONE";
                                        }
                                    }

                                }
                                // Either spelling fills the party reference date; an empty cell
                                // leaves it unset.
                                if (headers[i].ToString().ToLower() == "partyrefdate" || headers[i].ToString().ToLower() == "ptrefdate")
                                {
                                    if (csv[i] != null && csv[i] != "")
                                    {
                                        MMHeadDTO1.MMHeadPartyReferenceDate = Convert.ToDateTime(csv[i]);
                                    }
                                    

                                }
                                // The same store id fills StoreId and FromStoreId, and the code is
                                // kept as text.
                                if (headers[i].ToString().ToLower() == "storecode")
                                {
                                    MMHeadDTO1.StoreId = DumpInvoiceDTOs[RowNumber].STOREID;
                                    MMHeadDTO1.FromStoreId = DumpInvoiceDTOs[RowNumber].STOREID;
                                    MMHeadDTO1.StoreCode = Convert.ToString(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "tostorecode" || headers[i].ToString().ToLower() == "tstorecode")
                                {
                                    MMHeadDTO1.ToStoreId = DumpInvoiceDTOs[RowNumber].TOSTOREID;
                                    MMHeadDTO1.ToStoreCode = Convert.ToString(csv[i]);
                                }
                                // The tax transaction type doubles as the duty transaction type.
                                if (headers[i].ToString().ToLower() == "taxtype")
                                {
                                    MMHeadDTO1.TaxTransactionTypeId = DumpInvoiceDTOs[RowNumber].TRANSACTIONTYPEID;
                                    MMHeadDTO1.DutyTransactionTypeId = MMHeadDTO1.TaxTransactionTypeId;
                                    MMHeadDTO1.TaxTransactionTypeCode = Convert.ToString(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "cod")
                                {
                                    MMHeadDTO1.MMHeadCODAmount = Convert.ToDouble(csv[i]);
                                }
                                // Accepted words map to codes: cash 0, credit 1, counter 2, lc 3,
                                // boe 4, eft 5. An empty cell leaves the default. Any other text
                                // throws with the zero-based row number, which rolls back the run
                                // and rethrows.
                                if (headers[i].ToString().ToLower() == "paymentmode")
                                {

                                    if (Convert.ToString(csv[i]) != "")
                                    {

                                        if (Convert.ToString(csv[i]).ToLower() == "cash")
                                        {
                                            MMHeadDTO1.MMHeadModeOfPayment = 0;
                                        }
                                        else if (Convert.ToString(csv[i]).ToLower() == "credit")
                                        {
                                            MMHeadDTO1.MMHeadModeOfPayment = 1;
                                        }
                                        else if (Convert.ToString(csv[i]).ToLower() == "counter")
                                        {
                                            MMHeadDTO1.MMHeadModeOfPayment = 2;
                                        }
                                        else if (Convert.ToString(csv[i]).ToLower() == "lc")
                                        {
                                            MMHeadDTO1.MMHeadModeOfPayment = 3;
                                        }
                                        else if (Convert.ToString(csv[i]).ToLower() == "boe")
                                        {
                                            MMHeadDTO1.MMHeadModeOfPayment = 4;
                                        }
                                        else if (Convert.ToString(csv[i]).ToLower() == "eft")
                                        {
                                            MMHeadDTO1.MMHeadModeOfPayment = 5;
                                        }
                                        else
                                        {
                                            throw new
             MethodNotAllowedException("PaymentMode is not found for row number " + RowNumber + " Existing Type should be (0-Cash,1-Credit, 2-Counter 3-LC,4-BOE,5-EFT)");
                                        }
                                    }

                                }
                                // The resolved HEADERALLOCATIONID is used whenever the column
                                // exists, and is -1 when the name did not resolve.
                                if (headers[i].ToString().ToLower() == "headerallocationname")
                                {
                                    if (csv[i] != null)
                                    {
                                        MMHeadDTO1.AllocationId = DumpInvoiceDTOs[RowNumber].HEADERALLOCATIONID;
                                    }
                                }
                                if (headers[i].ToString().ToLower() == "lr no")
                                {
                                    if (csv[i] != null)
                                    {
                                        MMHeadDTO1.MMHeadLRNumber = Convert.ToString(csv[i]);
                                    }
                                }
                                if (headers[i].ToString().ToLower() == "lr date")
                                {
                                    if (csv[i] != null)
                                    {
                                        MMHeadDTO1.MMHeadLRDate = Convert.ToDateTime(csv[i]);
                                    }
                                }
                                if (headers[i].ToString().ToLower() == "bl number")
                                {
                                    if (csv[i] != null)
                                    {
                                        MMHeadDTO1.BlNumber = Convert.ToString(csv[i]);
                                    }
                                }
                                if (headers[i].ToString().ToLower() == "sb number")
                                {
                                    if (csv[i] != null)
                                    {
                                        MMHeadDTO1.SbNumber = Convert.ToString(csv[i]);
                                    }
                                }
                                if (headers[i].ToString().ToLower() == "vessel no")
                                {
                                    if (csv[i] != null)
                                    {
                                        MMHeadDTO1.VesselNo = Convert.ToString(csv[i]);
                                    }
                                }
                                if (headers[i].ToString().ToLower() == "cexcise seal no")
                                {
                                    if (csv[i] != null)
                                    {
                                        MMHeadDTO1.CExciseseAlNo = Convert.ToString(csv[i]);
                                    }
                                }
                                // The bill number and date fill the duty-paid bill fields; an
                                // empty bill date is left unset.
                                if (headers[i].ToString().ToLower() == "bill number")
                                {
                                    if (csv[i] != null)
                                    {
                                        MMHeadDTO1.MMHeadDutyPaidBillNumber = Convert.ToString(csv[i]);
                                    }
                                }
                                if (headers[i].ToString().ToLower() == "bill date")
                                {
                                    if (csv[i] != null && csv[i] != "")
                                    {
                                        MMHeadDTO1.MMHeadDutyPaidBillDate = Convert.ToDateTime(csv[i]);
                                    }
                                }

                                #endregion
                                #region MMDETAIL
                                // The resolved DETAILALLOCATIONID is read whenever the column
                                // exists, -1 when the name did not resolve.
                                if (headers[i].ToString().ToLower() == "detailallocationname")
                                {
                                    if (csv[i] != null)
                                    {
                                        MMDetailDTO.AllocationId = DumpInvoiceDTOs[RowNumber].DETAILALLOCATIONID;
                                    }
                                }
                                // Without a productdescription column, the item name from the item
                                // master is used; with the column, the cell value replaces it.
                                if (IsProductDescriptionfound == false)
                                {
                                    MMDetailDTO.MMDetailProductDescription = DumpInvoiceDTOs[RowNumber].ItemParticulars;
                                }
                                if (headers[i].ToString().ToLower() == "productdescription")
                                {
                                    if (csv[i] != null)
                                    {
                                        MMDetailDTO.MMDetailProductDescription = Convert.ToString(csv[i]);
                                    }
                                }

                                // These UOM and inter-OU values come from the resolved row
                                // whatever the columns, and are set again on every field pass.
                                MMDetailDTO.TransactionRateUOMId = DumpInvoiceDTOs[RowNumber].PurchaseUOMId;
                                MMDetailDTO.TransactionUOMId = DumpInvoiceDTOs[RowNumber].StockUomId;
                                MMDetailDTO.TransactionUOMNoOfDecimals = Convert.ToByte(DumpInvoiceDTOs[RowNumber].StockUomNoOfDecimals);
                                MMDetailDTO.InterOUId = DumpInvoiceDTOs[RowNumber].InterOuId;
                                if (headers[i].ToString().ToLower() == "mrp")
                                {
                                    if (Convert.ToString(csv[i]) != "")
                                    {
                                        MMDetailDTO.MMDetailMRPRate = Convert.ToDouble(csv[i]);
                                    }
                                }

                                if (headers[i].ToString().ToLower() == "billvalue")
                                {
                                    if (Convert.ToString(csv[i]) != "")
                                    {
                                        MMHeadDTO1.MMHeadBillValue = Convert.ToDouble(csv[i]);
                                    }
                                }
                                if (headers[i].ToString().ToLower() == "paymentterm")
                                {
                                    MMHeadDTO1.PaymentTermId = DumpInvoiceDTOs[RowNumber].PaymentTermId;
                                }
                                if (headers[i].ToString().ToLower() == "route")
                                {
                                    MMHeadDTO1.RouteId = DumpInvoiceDTOs[RowNumber].RouteId;
                                }
                                if (headers[i].ToString().ToLower() == "incharge")
                                {
                                    MMHeadDTO1.InchargeId = DumpInvoiceDTOs[RowNumber].InchargeId;
                                }
                                // The advance amount is parsed as a decimal. advanceaccountid is
                                // taken as a raw number and later becomes the account of each
                                // voucher instrument.
                                if (headers[i].ToString().ToLower() == "advanceamount")
                                {
                                    MMHeadDTO1.MMHeadAdvanceAmount = Convert.ToDecimal(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "advanceaccountid")
                                {
                                    MMHeadDTO1.AdvanceAccountId = Convert.ToInt32(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "paymenttermsremarks")
                                {
                                    MMHeadDTO1.MMHeadPaymentTermsRemarks = Convert.ToString(csv[i]);
                                }
                                // Department comes from the resolved row for every record.
                                MMHeadDTO1.DepartmentId = DumpInvoiceDTOs[RowNumber].DEPARTMENTID;
                                if (headers[i].ToString().ToLower() == "headerremarks")
                                {
                                    MMHeadDTO1.MMHeadRemarks = Convert.ToString(csv[i]);
                                }
                                // The two TDS columns fill the forms-received number and value.
                                if (headers[i].ToString().ToLower() == "tdscategory")
                                {
                                    MMHeadDTO1.MMHeadFormsReceivedNumber = Convert.ToString(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "tdscategoryvalue")
                                {
                                    MMHeadDTO1.MMHeadFormsReceivedValue = Convert.ToDouble(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "slno")
                                {
                                    MMDetailDTO.MMDetailSlNo = Convert.ToInt16(csv[i]);
                                }
                                // The charge ids taken at the type column are applied to the
                                // header and the line on every pass.
                                MMHeadDTO1.MMHeadDocumentChargesId = OtherCharge;
                                MMDetailDTO.MMDetailDetailChargesId = DetailChargeId;
                                // Stock post type: i gives 1, o gives 2, w gives 3. An empty cell
                                // throws with the row number, and other letters leave the default.
                                if (headers[i].ToString().ToLower() == "stocktype")
                                {
                                    String StockPostType = Convert.ToString(csv[i]);
                                    if (StockPostType == "")
                                    {
                                        throw new
                                        MethodNotAllowedException("Check Type for  Column for row number " + RowNumber);
                                    }
                                    if (StockPostType.ToLower() == "i")
                                    {
                                        MMDetailDTO.MMDetailStockPostType = 1;
                                    }
                                    if (StockPostType.ToLower() == "o")
                                    {
                                        MMDetailDTO.MMDetailStockPostType = 2;
                                    }
                                    if (StockPostType.ToLower() == "w")
                                    {
                                        MMDetailDTO.MMDetailStockPostType = 3;
                                    }
                                }
                                // The item column also brings the resolved account id and code and
                                // the store onto the line.
                                if (headers[i].ToString().ToLower() == "itemcode")
                                {
                                    MMDetailDTO.ItemId = DumpInvoiceDTOs[RowNumber].ITEMID;
                                    MMDetailDTO.ItemIsStockPosting = Convert.ToByte(DumpInvoiceDTOs[RowNumber].ISSTOCKPOSTING);
                                    MMDetailDTO.ItemCode = Convert.ToString(csv[i]);
                                    MMDetailDTO.AccountId = DumpInvoiceDTOs[RowNumber].ACCOUNTID;
                                    MMDetailDTO.AccountCode = DumpInvoiceDTOs[RowNumber].ACCOUNTCODE;
                                    MMDetailDTO.StoreId = DumpInvoiceDTOs[RowNumber].STOREID;
                                }
                                if (headers[i].ToString().ToLower() == "itemname")
                                {
                                    MMDetailDTO.ItemName = Convert.ToString(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "skucode")
                                {
                                    MMDetailDTO.SKUId = DumpInvoiceDTOs[RowNumber].SKUID;
                                }
                                if (headers[i].ToString().ToLower() == "packcode")
                                {
                                    MMDetailDTO.PackId = DumpInvoiceDTOs[RowNumber].PackId;
                                }
                                // Either spelling of the cost centre header selects the resolved
                                // COSTCENTERID.
                                if (headers[i].ToString().ToLower() == "costcenter" || headers[i].ToString().ToLower() == "costcentername")
                                {
                                    MMDetailDTO.CostCenterId = DumpInvoiceDTOs[RowNumber].COSTCENTERID;
                                }
                                if (headers[i].ToString().ToLower() == "l1")
                                {
                                    MMDetailDTO.L1Id = DumpInvoiceDTOs[RowNumber].L1ID;
                                }
                                if (headers[i].ToString().ToLower() == "l2")
                                {
                                    MMDetailDTO.L2Id = DumpInvoiceDTOs[RowNumber].L2ID;
                                }
                                if (headers[i].ToString().ToLower() == "l3")
                                {
                                    MMDetailDTO.L3Id = DumpInvoiceDTOs[RowNumber].L3ID;
                                }
                                if (headers[i].ToString().ToLower() == "l4")
                                {
                                    MMDetailDTO.L4Id = DumpInvoiceDTOs[RowNumber].L4ID;
                                }
                                if (headers[i].ToString().ToLower() == "l5")
                                {
                                    MMDetailDTO.L5Id = DumpInvoiceDTOs[RowNumber].L5ID;
                                }
                                if (headers[i].ToString().ToLower() == "l5")
                                {
                                    MMDetailDTO.L5Id = DumpInvoiceDTOs[RowNumber].L5ID;
                                }
                                // The alloted document number column pulls in all resolved alloted
                                // fields. The detail id fills both AllotedObjectId and
                                // AllotedDocumentDetailId.
                                if (headers[i].ToString().ToLower() == "alloteddocumentnumber")
                                {
                                    MMDetailDTO.AllotedHeaderTypeId = DumpInvoiceDTOs[RowNumber].ALLOTEDOBJECTHEADERENTITYID;
                                    MMDetailDTO.AllotedObjectTypeId = DumpInvoiceDTOs[RowNumber].ALLOTEDOBJECTENTITYID;
                                    MMDetailDTO.AllotedBizTransactionTypeId = DumpInvoiceDTOs[RowNumber].ALLOTEDBIZTRANSACTIONTYPEID;
                                    MMDetailDTO.AllotedHeaderObjectId = DumpInvoiceDTOs[RowNumber].ALLOTEDDOCUMENTID;
                                    MMDetailDTO.AllotedObjectId = DumpInvoiceDTOs[RowNumber].ALLOTEDDOCUMENTDETAILID;
                                    MMDetailDTO.AllotedDocumentDetailId = DumpInvoiceDTOs[RowNumber].ALLOTEDDOCUMENTDETAILID;
                                    MMDetailDTO.AllotedBizTransactionClassId = DumpInvoiceDTOs[RowNumber].ALLOTEDBIZTRANSACTIONCLASSID;
                                    MMDetailDTO.AllotedForProcessOrDespatch = Convert.ToByte(DumpInvoiceDTOs[RowNumber].ALLOTEDFORPROCESSORDESPATCH);
                                }
                                // A single quantity fills good, actual and both transaction
                                // quantities. The finishing step later recomputes the actual and
                                // transaction ones.
                                if (headers[i].ToString().ToLower() == "quantity")
                                {
                                    MMDetailDTO.MMDetailGoodQuantity = Convert.ToDouble(csv[i]);
                                    MMDetailDTO.MMDetailTransactionActualQuantity = Convert.ToDouble(csv[i]);
                                    MMDetailDTO.MMDetailActualQuantity = Convert.ToDouble(csv[i]);
                                    MMDetailDTO.MMDetailTransactionQuantity = Convert.ToDouble(csv[i]);
                                    // Net and gross weights are both quantity times item weight:
                                    // 10 units of weight 2.5 give 25.
                                    MMDetailDTO.MMDetailItemNetWeight = MMDetailDTO.MMDetailGoodQuantity * Convert.ToDouble(DumpInvoiceDTOs[RowNumber].ITEMWEIGHT);
                                    MMDetailDTO.MMDetailItemGrossWeight = MMDetailDTO.MMDetailGoodQuantity * Convert.ToDouble(DumpInvoiceDTOs[RowNumber].ITEMWEIGHT);
                                }
                                if (headers[i].ToString().ToLower() == "rejectedquantity")
                                {
                                    MMDetailDTO.MMDetailRejectedQuantity = Convert.ToDouble(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "reworkquantity")
                                {
                                    MMDetailDTO.MMDetailReworkQuantity = Convert.ToDouble(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "otherquantity")
                                {
                                    MMDetailDTO.MMDetailOtherQuantity = Convert.ToDouble(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "free")
                                {
                                    MMDetailDTO.MMDetailFreeQuantity = Convert.ToDouble(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "packquanity")
                                {
                                    MMDetailDTO.MMDetailPackQuantity = Convert.ToDouble(csv[i]);
                                }
                                // The rate is taken as already in the document currency: the
                                // foreign and transaction rates copy it and both conversions are
                                // 1.0.
                                if (headers[i].ToString().ToLower() == "rate")
                                {
                                    MMDetailDTO.MMDetailRate = Convert.ToDouble(csv[i]);
                                    MMDetailDTO.MMDetailRateFC = MMDetailDTO.MMDetailRate;
                                    MMDetailDTO.MMDetailTransactionRate = MMDetailDTO.MMDetailRate;
                                    MMDetailDTO.MMDetailTransactionCurrencyConversion = 1.0;
                                    MMDetailDTO.MMDetailRateConversion = 1.0;
                                }
                                // An empty isfree cell leaves the default; otherwise the cell is
                                // converted to a byte.
                                if (headers[i].ToString().ToLower() == "isfree")
                                {
                                    if (Convert.ToString(csv[i]) == "")
                                    {
                                    }
                                    else
                                    {
                                        MMDetailDTO.MMDetailIsFree = Convert.ToByte(csv[i]);
                                    }
                                }
                                // Rounded to two places, so 12.3456 becomes 12.35. When the value
                                // stays 0, the finishing step computes it instead.
                                if (headers[i].ToString().ToLower() == "basic value" || headers[i].ToString().ToLower() == "basicvalue")
                                {
                                    MMDetailDTO.MMDetailItemBasicValue = Math.Round(Convert.ToDouble(csv[i]), 2);
                                    MMDetailDTO.MMDetailItemBasicValueFC = MMDetailDTO.MMDetailItemBasicValue;
                                }
                                if (headers[i].ToString().ToLower() == "deliveryou")
                                {
                                    MMDetailDTO.DeliveryOuId = DumpInvoiceDTOs[RowNumber].DELIVERYOUID;
                                }
                                // A blank delivery type defaults to 1.
                                if (headers[i].ToString().ToLower() == "deliverytype" || headers[i].ToString().ToLower() == "deltype")
                                {
                                    String Deliverytyp = Convert.ToString(csv[i]);
                                    if (Deliverytyp == "")
                                    {
                                        MMDetailDTO.MMDetailDeliveryType = 1;
                                    }
                                    else
                                    {
                                        MMDetailDTO.MMDetailDeliveryType = Convert.ToByte(Deliverytyp);
                                    }

                                }
                                if (headers[i].ToString().ToLower() == "deliverydate" || headers[i].ToString().ToLower() == "deldate")
                                {
                                    String Deliverydat = Convert.ToString(csv[i]);
                                    // A blank delivery date falls back to the date column of the
                                    // same record. The plan date always copies the required date.
                                    if (Deliverydat == "")
                                    {
                                        for (int j = 0; j < fieldCount; j++)
                                        {
                                            if (headers[j].ToString().ToLower() == "date")
                                            {
                                                MMDetailDTO.MMDetailRequiredDeliveryDate = Convert.ToDateTime(csv[j]);
                                            }
                                        }



                                    }
                                    else
                                    {
                                        MMDetailDTO.MMDetailRequiredDeliveryDate = Convert.ToDateTime(csv[i]);
                                    }
                                    MMDetailDTO.MMDetailPlanDeliveryDate = MMDetailDTO.MMDetailRequiredDeliveryDate;
                                }
                                if (headers[i].ToString().ToLower() == "deliverytime" || headers[i].ToString().ToLower() == "deltime")
                                {

                                    String Deliverytim = Convert.ToString(csv[i]);
                                    // A blank delivery time becomes minutes since midnight now, so
                                    // 14:05 gives 845. Otherwise Timecalulation is given the text
                                    // and the row number.
                                    if (Deliverytim == "")
                                    {

                                        MMDetailDTO.DeliveryTime = Convert.ToInt16(DateTime.Now.Hour * 60 + DateTime.Now.Minute);

                                    }
                                    else
                                    {
                                        MMDetailDTO.DeliveryTime = Timecalulation(Deliverytim, RowNumber);
                                    }
                                }
                                if (headers[i].ToString().ToLower() == "deliveryinstructions" || headers[i].ToString().ToLower() == "delinstrns")
                                {
                                    MMHeadDTO1.MMHeadDeliveryInstructions = Convert.ToString(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "batchslno")
                                {
                                    String Batchname = Convert.ToString(csv[i]);
                                    // Exclamation marks are removed, so !B01 becomes B01. Pack and
                                    // lot numbers get the same treatment.
                                    Batchname = Batchname.Replace("!", "");
                                  
                                    MMDetailDTO.MMDetailBatchNumber = Batchname;

                                }
                                if (headers[i].ToString().ToLower() == "batchremarks")
                                {
                                    MMDetailDTO.MMDetailQualityRemarks = Convert.ToString(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "itemremarks" || headers[i].ToString().ToLower() == "itremarks")
                                {
                                    MMDetailDTO.MMDetailRemarks = Convert.ToString(csv[i]);
                                }
                                // A status that is not a valid byte becomes 0, and a status of 0
                                // is later raised to 1. Status 2 leads to a delete, or to a save
                                // with no lines.
                                if (headers[i].ToString().ToLower() == "status")
                                {
                                    try
                                    {
                                        MMHeadDTO1.MMHeadStatus = Convert.ToByte(csv[i]);
                                    }
                                    catch (Exception e1)
                                    {
                                        MMHeadDTO1.MMHeadStatus = 0;
                                    }
                                }
                                if (headers[i].ToString().ToLower() == "agreementnumber")
                                {
                                    MMHeadDTO1.AgreementNumber = Convert.ToString(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "buybackslno")
                                {
                                    if (Convert.ToString(csv[i]) != "")
                                    {
                                        MMDetailDTO.BuyBackForSlNo = Convert.ToInt16(Convert.ToString(csv[i]));
                                    }
                                }
                                if (headers[i].ToString().ToLower() == "buybackitem")
                                {
                                    if (Convert.ToString(csv[i]) != "")
                                    {
                                        // Buyback items are looked up among all staged rows by
                                        // item code, ignoring case, and the first match's ITEMID
                                        // is taken. No match throws with the code in the message.
                                        List<DumpInvoiceDTO> DTO = DumpInvoiceDTOs.FindAll(DTO1 =>
                                        {
                                            return DTO1.ITEMCODE.ToLower() == Convert.ToString(csv[i]).ToLower();
                                        });
                                        if (DTO.Count > 0)
                                        {
                                            MMDetailDTO.BuyBackForItem = DTO[0].ITEMID;
                                        }
                                        else
                                        {
                                            throw new
                                            MethodNotAllowedException("Buyback Item code>>" + Convert.ToString(csv[i]) + "  is not found in the Itemcode List");
                                        }
                                    }
                                }
                                if (headers[i].ToString().ToLower() == "packnumber")
                                {
                                    String packnumber = Convert.ToString(csv[i]);
                                    packnumber = packnumber.Replace("!", "");
                                    MMDetailDTO.TempPackNumberForImport = packnumber;
                                }


                                #endregion
                                #region PayItem

                                // Warranty ids come from the resolved row for every record. The
                                // remaining warranty and EXW fields are copied from their columns
                                // as they stand.
                                MMDetailDTO.WarrantyItemId = DumpInvoiceDTOs[RowNumber].WARRANTYITEMID;
                                MMDetailDTO.WarrantySKUId = DumpInvoiceDTOs[RowNumber].WARRANTYSKUID;
                                if (headers[i].ToString().ToLower() == "warrantycomprehensiveto")
                                {
                                    MMDetailDTO.WarrantyComprehensiveTo = Convert.ToDateTime(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "warrantywarrantyfrom")
                                {
                                    MMDetailDTO.WarrantyWarrantyFrom = Convert.ToDateTime(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "warrantywarrantyto")
                                {
                                    MMDetailDTO.WarrantyWarrantyTo = Convert.ToDateTime(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "warrantyewnumber")
                                {
                                    MMDetailDTO.WarrantyEwNumber = Convert.ToString(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "warrantyewmonths")
                                {
                                    MMDetailDTO.WarrantyEwMonths = Convert.ToDouble(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "warrantyextendedfrom")
                                {
                                    MMDetailDTO.WarrantyExtendedFrom = Convert.ToDateTime(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "warrantyextendedto")
                                {
                                    MMDetailDTO.WarrantyExtendedTo = Convert.ToDateTime(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "warrantyquantity")
                                {
                                    MMDetailDTO.WarrantyQuantity = Convert.ToDouble(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "warrantycomprehensivemonths")
                                {
                                    MMDetailDTO.WarrantyComprehensiveMonths = Convert.ToDouble(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "warrantynoncomprehensivemonths")
                                {
                                    MMDetailDTO.WarrantyNonComprehensiveMonths = Convert.ToDouble(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "exwbiztransactiontypecode")
                                {
                                    MMDetailDTO.EXWBizTransactionTypeCode = Convert.ToString(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "exwitemcode")
                                {
                                    MMDetailDTO.EXWItemCode = Convert.ToString(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "exwskucode")
                                {
                                    MMDetailDTO.EXWSKUCode = Convert.ToString(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "exwdocumentnumber")
                                {
                                    MMDetailDTO.EXWDocumentNumber = Convert.ToString(csv[i]);
                                }
                                if (headers[i].ToString().ToLower() == "exwlotnumber")
                                {
                                    MMDetailDTO.EXWLotNumber = Convert.ToString(csv[i]);

                                    
                                    if (MMDetailDTO.EXWLotNumber != null)
                                    {
                                        MMDetailDTO.EXWLotNumber = MMDetailDTO.EXWLotNumber.Replace("!", "");
                                    }                                    
                                }



                                #endregion
                                #region hasvalue
                                // Runs once per record, after the last column, when every field
                                // has been read.
                                if (i == fieldCount - 1)
                                {                                   

                                    // Transaction and actual quantities become the sum of good,
                                    // rejected, rework and other quantities: 10 + 2 + 1 + 0 = 13.
                                    // This overrides the values set from the quantity column.
                                    Double txnqty1 = MMDetailDTO.MMDetailGoodQuantity + MMDetailDTO.MMDetailRejectedQuantity + MMDetailDTO.MMDetailReworkQuantity + MMDetailDTO.MMDetailOtherQuantity;
                                    MMDetailDTO.MMDetailTransactionActualQuantity = txnqty1;
                                    MMDetailDTO.MMDetailActualQuantity = txnqty1;
                                    MMDetailDTO.MMDetailTransactionQuantity = txnqty1;
                                    // Without a basic value column, or with 0 in it, the basic
                                    // value is good quantity times rate: 4 times 12.5 gives 50.
                                    if (MMDetailDTO.MMDetailItemBasicValue == 0)
                                    {
                                        MMDetailDTO.MMDetailItemBasicValue = MMDetailDTO.MMDetailGoodQuantity * MMDetailDTO.MMDetailRate;
                                    }
                                    // Charges are assigned with this record's OU currency and
                                    // branch currency. The header charges of a document's first
                                    // record are the ones kept, since later records' headers are
                                    // dropped.
                                    MMHeadDTO1 = AssignHeaderCharges(OtherCharge, MMHeadDTO1, DumpInvoiceDTOs[RowNumber].OUCURRENCYID, DumpInvoiceDTOs[RowNumber].PARTYBRANCHCURRENCYID, csv, fieldCount, headers, DBMethod, LoginDTO);
                                    MMDetailDTO = AssignDetailCharges(DetailChargeId, MMHeadDTO1, DumpInvoiceDTOs[RowNumber].OUCURRENCYID, DumpInvoiceDTOs[RowNumber].PARTYBRANCHCURRENCYID, MMDetailDTO, csv, fieldCount, headers, DBMethod, LoginDTO);
                                    // Documents are keyed by number, OU, period and business type,
                                    // with OU and period taken from LoginDTO as set for this
                                    // record.
                                    List<MMHeadDTO> DTOs = MMHeadDTOs.FindAll(dto =>
                                        {
                                            return dto.MMHeadNumber == DocumentNumber && dto.OUId == LoginDTO.WorkOUId && dto.MMHeadPeriodId == LoginDTO.WorkPeriodId && dto.BizTransactionTypeId == BizTransactionTypeId;
                                        }
                                        );


                                    // The first record of a document supplies the header. The
                                    // header is added to both lists and receives its first line.
                                    if (DTOs.Count == 0)
                                    {
                                        MMHeadDTOs.Add(MMHeadDTO1);

                                        List<MMHeadDTO> DTOs1 = MMHeadDTOs.FindAll(dto =>
                                        {
                                            return dto.MMHeadNumber == DocumentNumber && dto.OUId == LoginDTO.WorkOUId && dto.MMHeadPeriodId == LoginDTO.WorkPeriodId && dto.BizTransactionTypeId == BizTransactionTypeId;
                                        });
                                        DTOs1[0].MMDetailArray.Add(MMDetailDTO);
                                        FinalMMHeadDTOs.Add(DTOs1[0]);
                                    }
                                    else
                                    {
                                        // Later records of the same document add only their line;
                                        // their own header values are dropped.
                                        List<MMHeadDTO> DTOs1 = MMHeadDTOs.FindAll(dto =>
                                       {
                                           return dto.MMHeadNumber == DocumentNumber && dto.OUId == LoginDTO.WorkOUId && dto.MMHeadPeriodId == LoginDTO.WorkPeriodId && dto.BizTransactionTypeId == BizTransactionTypeId;
                                       });
                                        DTOs1[0].MMDetailArray.Add(MMDetailDTO);
                                    }
                                }


                            }


                            #endregion



                            RowNumber++;


                        }
                    }

                        // Stops the DTO-building timer, logged as AssignDTOWithCharge.
                        stopWatch.Stop();
                        long AssignDTOWithCharge = stopWatch.ElapsedMilliseconds;

                        stopWatch = System.Diagnostics.Stopwatch.StartNew();
                        stopWatch.Start();
                        List<LotDTO> DBLotDTOs = new List<LotDTO>();
                        // Lots are fetched once for all documents and shared by the batch
                        // assignment calls.
                        DBLotDTOs = FindDistinctLot(FinalMMHeadDTOs, LoginDTO, DBMethod);
                        for (int i = 0; i < FinalMMHeadDTOs.Count; i++)
                        {
                            List<BIZTransactionTypeDTO> BIZTransactionTypeDTO = BIZTransactionTypeDTOs.FindAll(DTO3 =>
                            {
                                return DTO3.BIZTransactionTypeId == FinalMMHeadDTOs[i].BizTransactionTypeId;
                            }
                            );
                            // When the type is in the cached type list, the fast path gets the
                            // cached items and lots. Otherwise AssignBatchGrid is called with only
                            // the type id.
                            if (BIZTransactionTypeDTO.Count > 0)
                            {
                                FinalMMHeadDTOs[i] = IMMHeadBLL.AssignBatchGridFastNew(FinalMMHeadDTOs[i], BIZTransactionTypeDTO[0], ItemDTOs, DBLotDTOs, LoginDTO, DBMethod);
                            }
                            else
                            {
                                FinalMMHeadDTOs[i] = IMMHeadBLL.AssignBatchGrid(FinalMMHeadDTOs[i], FinalMMHeadDTOs[i].BizTransactionTypeId, LoginDTO);
                            }
                        }
                        stopWatch.Stop();
                        
                        long AssignBatch = stopWatch.ElapsedMilliseconds;
                        // Merges lines of each document that share item, SKU, stock post type,
                        // rate and delivery type, adding the batch number to the key when
                        // TempIsBatchDetails is 2. The first line of each group is kept and its
                        // totals are overwritten. Two lines of one item at rate 5 with quantities
                        // 3 and 4 become one line of 7.
                        for (int i = 0; i < FinalMMHeadDTOs.Count; i++)
                        {
                            // Converted to a List so GroupBy and FindAll can run over the
                            // document's lines.
                            List<MMDetailDTO> MMDetailDTO = CommonFunction.ConvertILisTToList<MMDetailDTO>(FinalMMHeadDTOs[i].MMDetailArray);
                            List<MMDetailDTO> MMDetailDTOUnique = new List<MMDetailDTO>();
                            if (FinalMMHeadDTOs[i].TempIsBatchDetails==2)
                            {
                                MMDetailDTOUnique = MMDetailDTO.GroupBy(Current => new { Current.ItemId, Current.SKUId, Current.MMDetailStockPostType, Current.MMDetailRate, Current.MMDetailDeliveryType,Current.MMDetailBatchNumber }).Select(EmployeeRecords => EmployeeRecords.First()).ToList<MMDetailDTO>();
                            }
                            else
                            {
                                MMDetailDTOUnique = MMDetailDTO.GroupBy(Current => new { Current.ItemId, Current.SKUId, Current.MMDetailStockPostType, Current.MMDetailRate, Current.MMDetailDeliveryType }).Select(EmployeeRecords => EmployeeRecords.First()).ToList<MMDetailDTO>();
                            }
                            

                            List<MMDetailDTO> MMDetailDTOWithLot = new List<MMDetailDTO>();
                            for (int j = 0; j < MMDetailDTOUnique.Count; j++)
                            {
                                // Collects every line of the current group with the same key test
                                // used for grouping, so each line is summed exactly once.
                                List<MMDetailDTO> MMDetailDTOFilter = new List<MMDetailDTO>();
                                if (FinalMMHeadDTOs[i].TempIsBatchDetails == 2)
                                {
                                    MMDetailDTOFilter = MMDetailDTO.FindAll(DTO =>
                                    {
                                        return DTO.ItemId == MMDetailDTOUnique[j].ItemId && DTO.SKUId == MMDetailDTOUnique[j].SKUId && DTO.MMDetailStockPostType == MMDetailDTOUnique[j].MMDetailStockPostType && DTO.MMDetailRate == MMDetailDTOUnique[j].MMDetailRate && DTO.MMDetailDeliveryType == MMDetailDTOUnique[j].MMDetailDeliveryType && DTO.MMDetailBatchNumber == MMDetailDTOUnique[j].MMDetailBatchNumber;
                                    });
                                }
                                else
                                {
                                    MMDetailDTOFilter = MMDetailDTO.FindAll(DTO =>
                                    {
                                        return DTO.ItemId == MMDetailDTOUnique[j].ItemId && DTO.SKUId == MMDetailDTOUnique[j].SKUId && DTO.MMDetailStockPostType == MMDetailDTOUnique[j].MMDetailStockPostType && DTO.MMDetailRate == MMDetailDTOUnique[j].MMDetailRate && DTO.MMDetailDeliveryType == MMDetailDTOUnique[j].MMDetailDeliveryType;
                                    });
                                }

                                // Sums run in decimal and are converted back to double only at the
                                // end.
                                Decimal tgoodquantity = 0;
                                Decimal ttxnactquantity = 0;
                                Decimal ttxnquantity = 0;
                                Decimal tactqty = 0;
                                Decimal tbasicvalue = 0;
                                Decimal Netweight = 0;
                                Decimal Grossweight = 0;

                                List<LotDetailDTO> MMLotDetailDTO = new List<LotDetailDTO>();
                                List<PackDetailDTO> MMPackDetailDTO = new List<PackDetailDTO>();
                                for (int k = 0; k < MMDetailDTOFilter.Count; k++)
                                {
                                    tgoodquantity = tgoodquantity + Convert.ToDecimal(MMDetailDTOFilter[k].MMDetailGoodQuantity);
                                    ttxnactquantity = ttxnactquantity + Convert.ToDecimal(MMDetailDTOFilter[k].MMDetailTransactionActualQuantity);
                                    tactqty = tactqty + Convert.ToDecimal(MMDetailDTOFilter[k].MMDetailActualQuantity);
                                    ttxnquantity = ttxnquantity + Convert.ToDecimal(MMDetailDTOFilter[k].MMDetailTransactionQuantity);
                                    Netweight = Netweight + Convert.ToDecimal(MMDetailDTOFilter[k].MMDetailItemNetWeight);
                                    Grossweight = Grossweight + Convert.ToDecimal(MMDetailDTOFilter[k].MMDetailItemGrossWeight);
                                    tbasicvalue = tbasicvalue + Convert.ToDecimal(MMDetailDTOFilter[k].MMDetailItemBasicValue);
                                    // Lot rows of every merged line are gathered onto the kept
                                    // line.
                                    for (int l = 0; l < MMDetailDTOFilter[k].MMLotDetailArray.Count; l++)
                                    {
                                        MMLotDetailDTO.Add(MMDetailDTOFilter[k].MMLotDetailArray[l]);
                                    }
                                    // Each line carrying a pack number adds one pack row. Its
                                    // serial is k + 1, the line's position in the group, so lines
                                    // without packs leave gaps: packs on the first and third lines
                                    // get 1 and 3.
                                    if (MMDetailDTOFilter[k].TempPackNumberForImport != "")
                                    {
                                        PackDetailDTO PackDetailDTO = new PackDetailDTO();
                                        PackDetailDTO.PackDetailSlNo = Convert.ToInt16(k + 1);
                                        PackDetailDTO.BizTransactionTypeId = FinalMMHeadDTOs[i].BizTransactionTypeId;
                                        PackDetailDTO.PackDetailPackNumberId = -1;
                                        PackDetailDTO.PackNumberNumber = MMDetailDTOFilter[k].TempPackNumberForImport;
                                        PackDetailDTO.PackDetailGrossWeight = MMDetailDTOFilter[k].MMDetailItemNetWeight;
                                        PackDetailDTO.PackDetailPackPick = 0;
                                        PackDetailDTO.PackDetailExciseSlno = 0;
                                        PackDetailDTO.PackDetailQuantity = MMDetailDTOFilter[k].MMDetailGoodQuantity;
                                        PackDetailDTO.LotId = 0;
                                        PackDetailDTO.LotNumber = "NONE";
                                        PackDetailDTO.PackDetailNetWeight = MMDetailDTOFilter[k].MMDetailGoodQuantity;
                                        PackDetailDTO.PackDetailTareWeight = MMDetailDTOFilter[k].MMDetailGoodQuantity;
                                        PackDetailDTO.PackDetailRemarks = "";
                                        PackDetailDTO.PackDetailNetQuantity = MMDetailDTOFilter[k].MMDetailGoodQuantity;
                                        PackDetailDTO.PackDetailGoodQuantity = MMDetailDTOFilter[k].MMDetailGoodQuantity;
                                        MMPackDetailDTO.Add(PackDetailDTO);
                                    }

                                }
                                // The kept line gets the summed values and the header currency;
                                // fields that are not summed keep the first line's values.
                                MMDetailDTOUnique[j].MMDetailGoodQuantity = Convert.ToDouble(tgoodquantity);
                                MMDetailDTOUnique[j].MMDetailTransactionActualQuantity = Convert.ToDouble(ttxnactquantity);
                                MMDetailDTOUnique[j].MMDetailActualQuantity = Convert.ToDouble(tactqty);
                                MMDetailDTOUnique[j].MMDetailTransactionQuantity = Convert.ToDouble(ttxnquantity);
                                MMDetailDTOUnique[j].MMLotDetailArray = MMLotDetailDTO;
                                MMDetailDTOUnique[j].TransactionCurrencyId = FinalMMHeadDTOs[i].CurrencyId;
                                MMDetailDTOUnique[j].MMDetailItemBasicValue = Convert.ToDouble(tbasicvalue);
                                MMDetailDTOUnique[j].MMDetailItemBasicValueFC = Convert.ToDouble(tbasicvalue);
                                MMDetailDTOUnique[j].MMDetailItemNetWeight = Convert.ToDouble(Netweight);
                                MMDetailDTOUnique[j].MMDetailItemGrossWeight = Convert.ToDouble(Grossweight);
                                MMDetailDTOUnique[j].MMPackDetailArray = MMPackDetailDTO;
                                MMDetailDTOWithLot.Add(MMDetailDTOUnique[j]);
                            }
                            // The document's lines are replaced by the merged list.
                            FinalMMHeadDTOs[i].MMDetailArray = MMDetailDTOWithLot;
                        }


                        // Lot rows are numbered from 1 within each line after merging, since
                        // merging joined lots from several lines.
                        for (int i = 0; i < FinalMMHeadDTOs.Count; i++)
                        {
                            for (int j = 0; j < FinalMMHeadDTOs[i].MMDetailArray.Count; j++)
                            {

                                if (FinalMMHeadDTOs[i].MMDetailArray[j].MMLotDetailArray != null)
                                {
                                    for (int k = 0; k < FinalMMHeadDTOs[i].MMDetailArray[j].MMLotDetailArray.Count; k++)
                                    {
                                        FinalMMHeadDTOs[i].MMDetailArray[j].MMLotDetailArray[k].LotDetailSlNo = Convert.ToInt16(k + 1);
                                    }
                                }
                            }

                        }

                        stopWatch = System.Diagnostics.Stopwatch.StartNew();
                        stopWatch.Start();
                        for (int i = 0; i < FinalMMHeadDTOs.Count; i++)
                        {
                            // For each document, line charges are valued before header charges,
                            // both in the document currency.
                            FinalMMHeadDTOs[i] = AssignValueToChargeDetail(FinalMMHeadDTOs[i], FinalMMHeadDTOs[i].CurrencyId, LoginDTO, DBMethod);
                            FinalMMHeadDTOs[i] = AssignValueToChargeHeader(FinalMMHeadDTOs[i], FinalMMHeadDTOs[i].CurrencyId, LoginDTO, DBMethod);
                        }

                        stopWatch.Stop();
                        long CalculateCharge = stopWatch.ElapsedMilliseconds;
                        // Commits the DAL used during batch and charge work before the totals
                        // phase.
                        DBMethod.Commit();
                        stopWatch = System.Diagnostics.Stopwatch.StartNew();
                        stopWatch.Start();
                        // Header totals are sums over the merged lines, and the net value serves
                        // as both NetValue and NetValueFC.
                        for (int i = 0; i < FinalMMHeadDTOs.Count; i++)
                        {
                            decimal tactrquantity = 0;
                            decimal tbasicvalue = 0;
                            decimal tnetcost = 0;
                            decimal tgrosscost = 0;
                            decimal tnetcostfc = 0;
                            for (int j = 0; j < FinalMMHeadDTOs[i].MMDetailArray.Count; j++)
                            {


                                tactrquantity = tactrquantity + Convert.ToDecimal(FinalMMHeadDTOs[i].MMDetailArray[j].MMDetailActualQuantity);
                                tbasicvalue = tbasicvalue + Convert.ToDecimal(FinalMMHeadDTOs[i].MMDetailArray[j].MMDetailItemBasicValue);
                                tnetcost = tnetcost + Convert.ToDecimal(FinalMMHeadDTOs[i].MMDetailArray[j].MMDetailItemNetCost);
                                tgrosscost = tgrosscost + Convert.ToDecimal(FinalMMHeadDTOs[i].MMDetailArray[j].MMDetailItemGrossValue);
                                tnetcostfc = tnetcostfc + Convert.ToDecimal(FinalMMHeadDTOs[i].MMDetailArray[j].MMDetailItemNetValue);

                            }
                            FinalMMHeadDTOs[i].MMHeadTotalQuantity = Convert.ToDouble(tactrquantity);
                            FinalMMHeadDTOs[i].MMHeadTotalItemBasicValue = Convert.ToDouble(tbasicvalue);
                            FinalMMHeadDTOs[i].MMHeadCostValue = Convert.ToDouble(tnetcost);
                            FinalMMHeadDTOs[i].MMHeadTotalItemGrossValue = Convert.ToDouble(tgrosscost);
                            FinalMMHeadDTOs[i].MMHeadTotalNetValue = Convert.ToDouble(tnetcostfc);
                            FinalMMHeadDTOs[i].MMHeadTotalNetValueFC = Convert.ToDouble(tnetcostfc);
                            // A status still at 0 is saved as 1.
                            if (FinalMMHeadDTOs[i].MMHeadStatus == 0)
                            {
                                FinalMMHeadDTOs[i].MMHeadStatus = 1;
                            }
                        }
                        
                        // Stays empty without a second file, which skips the voucher mapping.
                        List<DumpInvoiceToVoucherDTO> DumpInvoiceToVoucherDTOs = new List<DumpInvoiceToVoucherDTO>();
                        if (SecondFile != "")
                        {
                                DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);
                            #region Invoice To Voucher
                            // Unresolved bill and instrument serials read as -1, and a missing
                            // reference number as an empty string. Both serial tests below skip -1
                            // and 0.
                            Query = "Select \r\n            NUMBER as Number,\r\n            isnull(BILLSLNO,-1) as BillSLNo,\r\n            ALLOCATIONTYPE as AllocationType,\r\n            ALLOCATIONNUMBER as AllocationNumber,\r\n            ALLOCATIONDATE as AllocationDate,\r\n            DUEDATE as  DueDate,\r\n            FULLAMOUNT as FullAmount,\r\n            ALLOCATIONDEBIT as AllocationDebit,\r\n            ALLOCATIONCREDIT as  AllocationCredit,\r\n            isnull(INSTRUMENTSLNO,-1) as  InstrumentSlno,\r\n            INSTRUMENTTYPEID as  InstrumentTypeId,\r\n            INSTRUMENTNO as InstrumentNo,\r\n            INSTRUMENTDATE as InstrumentDate,\r\n            AMOUNT as Amount ,\r\n            CURRENCYID as CurrencyId,\r\n            BANK as Bank ,\r\n            BRANCH as Branch,\r\n            FAVOURING as Favouring ,\r\n            INSTRUMENTSTATUS as InstrumentStatus,\r\n            SLNO as Slno,\r\n            OUID as OuId,\r\n            PERIODID as PeriodId,\r\n            VOUCHERBIZTYPEID as BizTypeId,\r\n            isnull(ALLOCATIONLINEID,-1) as AllocationLineId,\r\n            ISNULL(ALLOCATIONREFERENCENUMBER,'') AS AllocationReferenceNumber\r\n            from \r\n            DUmpinvoicevoucher:tableid\r\n";
                                String[] DumpNames2 = { "tableid", "ouid", "preiodid" };
                                object[] DumpValues2 = { TempVoucherTableName, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId };
                                Query = CommonFunction.ChangedByNamedParam(Query, DumpNames2, DumpValues2);
                                DumpInvoiceToVoucherDTOs = DBMethod.ExceuteSelectQuery<DumpInvoiceToVoucherDTO>(Query, LoginDTO);
                                DBMethod.Commit();
                            }


                        if (DumpInvoiceToVoucherDTOs.Count > 0)
                        {
                            for (int i = 0; i < FinalMMHeadDTOs.Count; i++)
                            {
                                List<DumpInvoiceToVoucherDTO> DumpInvoiceToVoucherDTO = new List<DumpInvoiceToVoucherDTO>();

                                // For this one client id, voucher rows are matched to the document
                                // number; for every other client, to the reference number. OU and
                                // period must match in both cases.
                                if (LoginDTO.ClientId == -1399999740)
                                {
                                    DumpInvoiceToVoucherDTO = DumpInvoiceToVoucherDTOs.FindAll(DTO45 =>
                                   {
                                       return DTO45.OuId == FinalMMHeadDTOs[i].OUId && DTO45.PeriodId == FinalMMHeadDTOs[i].MMHeadPeriodId && DTO45.Number == FinalMMHeadDTOs[i].MMHeadNumber;
                                   }
                                        );

                                }
                                else
                                {
                                    DumpInvoiceToVoucherDTO = DumpInvoiceToVoucherDTOs.FindAll(DTO45 =>
                                   {
                                       return DTO45.OuId == FinalMMHeadDTOs[i].OUId && DTO45.PeriodId == FinalMMHeadDTOs[i].MMHeadPeriodId && DTO45.Number == FinalMMHeadDTOs[i].MMHeadReferenceNumber;
                                   }
                                        );
                                }



                                if (DumpInvoiceToVoucherDTO.Count > 0)
                                {
                                    List<VoucherBillAllocationDTO> VoucherBillAllocationDTOs = new List<VoucherBillAllocationDTO>();
                                    for (int j = 0; j < DumpInvoiceToVoucherDTO.Count; j++)
                                    {
                                        VoucherBillAllocationDTO VoucherBillAllocationDTO = new VoucherBillAllocationDTO();
                                        // A row with a bill serial of 0 or -1 adds no allocation.
                                        if (DumpInvoiceToVoucherDTO[j].BillSLNo != 0 && DumpInvoiceToVoucherDTO[j].BillSLNo != -1)
                                        {
                                            VoucherBillAllocationDTO.VoucherBillAllocationSlno = Convert.ToInt16(DumpInvoiceToVoucherDTO[j].BillSLNo);
                                            // Allocation types map as new 0, advance 1, against 2,
                                            // unadjusted 3, batch 4; other text leaves the DTO's
                                            // own value. Only against takes the allocation line id
                                            // resolved from existing bills.
                                            if (DumpInvoiceToVoucherDTO[j].AllocationType.ToLower() == "new")
                                            {
                                                VoucherBillAllocationDTO.VoucherBillAllocationType = Convert.ToByte(0);
                                            }
                                            if (DumpInvoiceToVoucherDTO[j].AllocationType.ToLower() == "advance")
                                            {
                                                VoucherBillAllocationDTO.VoucherBillAllocationType = Convert.ToByte(1);
                                            }
                                            if (DumpInvoiceToVoucherDTO[j].AllocationType.ToLower() == "against")
                                            {
                                                VoucherBillAllocationDTO.VoucherBillAllocationType = Convert.ToByte(2);
                                            }
                                            if (DumpInvoiceToVoucherDTO[j].AllocationType.ToLower() == "unadjusted")
                                            {
                                                VoucherBillAllocationDTO.VoucherBillAllocationType = Convert.ToByte(3);
                                            }
                                            if (DumpInvoiceToVoucherDTO[j].AllocationType.ToLower() == "batch")
                                            {
                                                VoucherBillAllocationDTO.VoucherBillAllocationType = Convert.ToByte(4);
                                            }
                                            if (VoucherBillAllocationDTO.VoucherBillAllocationType == 2)
                                            {
                                                VoucherBillAllocationDTO.AllocationLineId = DumpInvoiceToVoucherDTO[j].AllocationLineId;
                                            }
                                            // The header's incharge is copied before the fallback
                                            // employee is applied, so it can still be -1 here.
                                            VoucherBillAllocationDTO.InChargeId = FinalMMHeadDTOs[i].InchargeId;
                                            VoucherBillAllocationDTO.AllocationLineDetailNumber = DumpInvoiceToVoucherDTO[j].AllocationNumber;
                                            // A blank reference number takes the allocation
                                            // number.
                                            if (DumpInvoiceToVoucherDTO[j].AllocationReferenceNumber == "")
                                            {
                                                VoucherBillAllocationDTO.VoucherBillAllocationReferenceNumber = DumpInvoiceToVoucherDTO[j].AllocationNumber;
                                            }
                                            else
                                            {
                                                VoucherBillAllocationDTO.VoucherBillAllocationReferenceNumber = DumpInvoiceToVoucherDTO[j].AllocationReferenceNumber;
                                            }
                                            VoucherBillAllocationDTO.VoucherBillAllocationDetailNumber = DumpInvoiceToVoucherDTO[j].AllocationNumber;
                                            // The allocation date fills both the detail and
                                            // reference dates, and the due date fills both the due
                                            // and plan dates.
                                            VoucherBillAllocationDTO.VoucherBillAllocationDetailDate = Convert.ToDateTime(DumpInvoiceToVoucherDTO[j].AllocationDate);
                                            VoucherBillAllocationDTO.VoucherBillAllocationReferenceDate = Convert.ToDateTime(DumpInvoiceToVoucherDTO[j].AllocationDate);
                                            VoucherBillAllocationDTO.VoucherBillAllocationDueDate = Convert.ToDateTime(DumpInvoiceToVoucherDTO[j].DueDate);
                                            VoucherBillAllocationDTO.VoucherBillAllocationPlanDate = Convert.ToDateTime(DumpInvoiceToVoucherDTO[j].DueDate);
                                            VoucherBillAllocationDTO.VoucherBillAllocationFullAmount = Convert.ToDouble(DumpInvoiceToVoucherDTO[j].FullAmount);
                                            // A nonzero debit sets the allocated amount, and a
                                            // nonzero credit then replaces it. With both zero the
                                            // amount is left unset.
                                            if (Convert.ToDouble(DumpInvoiceToVoucherDTO[j].AllocationDebit) != 0)
                                            {
                                                VoucherBillAllocationDTO.VoucherBillAllocationAllocatedAmount = Convert.ToDouble(DumpInvoiceToVoucherDTO[j].AllocationDebit);
                                            }
                                            if (Convert.ToDouble(DumpInvoiceToVoucherDTO[j].AllocationCredit) != 0)
                                            {
                                                VoucherBillAllocationDTO.VoucherBillAllocationAllocatedAmount = Convert.ToDouble(DumpInvoiceToVoucherDTO[j].AllocationCredit);
                                            }
                                            VoucherBillAllocationDTOs.Add(VoucherBillAllocationDTO);
                                        }

                                    }
                                    List<VoucherInstrumentDTO> VoucherInstrumentDTOs = new List<VoucherInstrumentDTO>();
                                    for (int j = 0; j < DumpInvoiceToVoucherDTO.Count; j++)
                                    {
                                        // Instrument rows follow the same serial rule, and every
                                        // instrument date field gets the one instrument date.
                                        if (DumpInvoiceToVoucherDTO[j].InstrumentSlno != 0 && DumpInvoiceToVoucherDTO[j].InstrumentSlno != -1)
                                        {
                                            VoucherInstrumentDTO VoucherInstrumentDTO = new VoucherInstrumentDTO();

                                            VoucherInstrumentDTO.VoucherInstrumentSlno = Convert.ToInt16(DumpInvoiceToVoucherDTO[j].InstrumentSlno);
                                            VoucherInstrumentDTO.InstrumentId = DumpInvoiceToVoucherDTO[j].InstrumentTypeId;
                                            VoucherInstrumentDTO.VoucherInstrumentNumber = DumpInvoiceToVoucherDTO[j].InstrumentNo;
                                            VoucherInstrumentDTO.VoucherInstrumentDate = Convert.ToDateTime(DumpInvoiceToVoucherDTO[j].InstrumentDate);
                                            VoucherInstrumentDTO.VoucherInstrumentDepositDate = Convert.ToDateTime(DumpInvoiceToVoucherDTO[j].InstrumentDate);
                                            VoucherInstrumentDTO.VoucherInstrumentRealisedDate = Convert.ToDateTime(DumpInvoiceToVoucherDTO[j].InstrumentDate);
                                            VoucherInstrumentDTO.VoucherInstrumentBouncedDate = Convert.ToDateTime(DumpInvoiceToVoucherDTO[j].InstrumentDate);
                                            VoucherInstrumentDTO.VoucherInstrumentCancelDate = Convert.ToDateTime(DumpInvoiceToVoucherDTO[j].InstrumentDate);
                                            VoucherInstrumentDTO.VoucherInstrumentAmount = Convert.ToDouble(DumpInvoiceToVoucherDTO[j].Amount);
                                            VoucherInstrumentDTO.VoucherInstrumentFCAmount = Convert.ToDouble(DumpInvoiceToVoucherDTO[j].Amount);
                                            VoucherInstrumentDTO.CurrencyId = DumpInvoiceToVoucherDTO[j].CurrencyId;
                                            VoucherInstrumentDTO.VoucherInstrumentDrawnOnBank = DumpInvoiceToVoucherDTO[j].Bank;
                                            VoucherInstrumentDTO.VoucherInstrumentDrawnOnBranch = DumpInvoiceToVoucherDTO[j].Branch;
                                            VoucherInstrumentDTO.VoucherInstrumentParticulars = DumpInvoiceToVoucherDTO[j].Favouring;
                                            // Both account fields of the instrument come from the
                                            // header's advanceaccountid column.
                                            VoucherInstrumentDTO.AccountId = FinalMMHeadDTOs[i].AdvanceAccountId;
                                            VoucherInstrumentDTO.BankAccountId = FinalMMHeadDTOs[i].AdvanceAccountId;
                                            VoucherInstrumentDTOs.Add(VoucherInstrumentDTO);
                                        }
                                    }
                                    // Documents without matching voucher rows keep whatever
                                    // allocation and instrument lists they already had.
                                    FinalMMHeadDTOs[i].VoucherBillAllocationDTOs = VoucherBillAllocationDTOs;
                                    FinalMMHeadDTOs[i].VoucherInstrumentDTOs = VoucherInstrumentDTOs;
                                }
                            }
                        }
                        #endregion

                        String LogMessage = "\r\n";
                        DBMethod = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        // The highest employee id other than -1 becomes the incharge of documents
                        // still at -1.
                        IList EMPLOYEE = DBMethod.ExceuteSelectQuery("select MAX(Employeeid) as Employeeid from MEMPLOYEE where EMPLOYEEID<>-1", LoginDTO );
                        Int32 EmployeeId = -1;
                        if (EMPLOYEE.Count == 0)
                        {
                        }
                        else
                        {
                            // EmployeeId stays -1 when the query returns no row.
                            EmployeeId = Convert.ToInt32(EMPLOYEE[0]);
                        }
                        DBMethod.Commit();
                        stopWatch.Stop();
                        long AssignBatch1 = stopWatch.ElapsedMilliseconds;
                        // Sum of all timed phases, written with each phase to Timing.txt.
                        long timeElapsed1 = DumpToValidation + CacheFormation + AssignDTOWithCharge + AssignBatch + CalculateCharge + AssignBatch1;



                        Log.WriteLog(LogSavePath, "Timing.txt", "Total Document " + FinalMMHeadDTOs.Count, false);
                        Log.WriteLog(LogSavePath, "Timing.txt", "DumpToValidation " + DumpToValidation, false);
                        Log.WriteLog(LogSavePath, "Timing.txt", "CacheFormation " + CacheFormation, false);
                        Log.WriteLog(LogSavePath, "Timing.txt", "AssignDTOWithCharge " + AssignDTOWithCharge, false);
                        Log.WriteLog(LogSavePath, "Timing.txt", "AssignBatch " + AssignBatch, false);
                        Log.WriteLog(LogSavePath, "Timing.txt", "CalculateCharge " + CalculateCharge, false);
                        Log.WriteLog(LogSavePath, "Timing.txt", "GenralTiming " + AssignBatch1, false);
                        Log.WriteLog(LogSavePath, "Timing.txt", "Total " + timeElapsed1, false);
                        // Records the document count before saving, so it can be compared with
                        // IMPORTEDDOCUMENT as the loop advances.
                        StatusIns = "UPDATE MIMPORTSTATUS set TOTALDOCUMENT=:totaldocument where IMPORTSTATUSID=:importstatusid";
                        DBMethod1 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        StatusIns = StatusIns.Replace(":totaldocument", FinalMMHeadDTOs.Count.ToString());
                        StatusIns = StatusIns.Replace(":importstatusid", ImportstatusId.ToString());
                        DBMethod1.ExceuteQuery(StatusIns, LoginDTO, null);
                        DBMethod1.Commit();
                        // Each document is saved on its own; a failure is logged and the loop
                        // moves on.
                        for (int i = 0; i < FinalMMHeadDTOs.Count; i++)
                        {
                            // The save runs under the document's own OU and period.
                            LoginDTO.WorkOUId = FinalMMHeadDTOs[i].OUId;
                            LoginDTO.WorkPeriodId = FinalMMHeadDTOs[i].MMHeadPeriodId;
                            String Number = FinalMMHeadDTOs[i].MMHeadNumber;
                            if (FinalMMHeadDTOs[i].InchargeId == -1)
                            {
                                FinalMMHeadDTOs[i].InchargeId = EmployeeId;
                            }

                            try
                            {
                                String ss = CommonFunction.SerializeJosn(FinalMMHeadDTOs[i]);
                                // Existing documents are skipped when IsSkip is 1. Otherwise -2 is
                                // skipped as unchanged, an existing document with status 2 is
                                // deleted, and anything else is saved. A new document with status
                                // 2 is saved with no lines or charges.
                                if (FinalMMHeadDTOs[i].MMHeadId != 0 && IsSkip == 1)
                                {
                                    LogMessage += "Record  Already Exist for " + Number + " so skipped..\r\n\r\n";
                                }
                                else
                                {
                                    if (FinalMMHeadDTOs[i].MMHeadId == -2)
                                    {
                                        LogMessage += "Record  Already Exist for " + Number + "and no chnaged has been found based on source modifiedon .. so skipped..\r\n\r\n";
                                    }
                                    else
                                    {
                                        if (FinalMMHeadDTOs[i].MMHeadId != 0 && FinalMMHeadDTOs[i].MMHeadStatus == 2)
                                        {
                                            LogMessage += "Record  saved for " + Number + "with " + IMMHeadBLL.Delete(FinalMMHeadDTOs[i].MMHeadId, LoginDTO, 1) + "\r\n\r\n";
                                        }
                                        else
                                        {
                                            if (FinalMMHeadDTOs[i].MMHeadStatus == 2)
                                            {
                                                FinalMMHeadDTOs[i].MMDetailArray = new List<MMDetailDTO>();
                                                FinalMMHeadDTOs[i].MMChargesArray = new List<MMChargesDTO>();
                                            }
                                            // The return value of Save is written into the log
                                            // line after the document number.
                                            LogMessage += "Record  saved for " + Number + "with " + IMMHeadBLL.Save(FinalMMHeadDTOs[i], LoginDTO, null, false, -1) + "\r\n\r\n";
                                            
                                        }
                                    }
                                }
                            }
                            catch (Exception ApplicationEx)
                            {
                                // The inner exception's message is preferred when there is one.
                                if (ApplicationEx.InnerException != null)
                                {

                                    LogMessage += "Record not saved for " + Number + " because of " + ApplicationEx.InnerException.Message + "\r\n\r\n";
                                }
                                else
                                {
                                    LogMessage += "Record not saved for " + Number + " because of " + ApplicationEx.Message + "\r\n\r\n";
                                }
                            }
                            finally
                            {

                                // Runs for saved, skipped and failed documents alike, so
                                // IMPORTEDDOCUMENT counts documents processed.
                                StatusIns = "UPDATE MIMPORTSTATUS set IMPORTEDDOCUMENT=IMPORTEDDOCUMENT+1,IMPORTENDDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid";
                                DBMethod1 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                                StatusIns = StatusIns.Replace(":importstatusid", ImportstatusId.ToString());
                                Conn.Executequery(StatusIns, LoginDTO);
                                DBMethod1.Commit();
                            }

                        }
                        // The per-document results go to IMPORT.txt in the log folder.
                        CommonFunction.WriteJosnToFile(LogMessage, LogSavePath + "\\" + @"IMPORT.txt");
                        return LogSavePath;

                    #endregion  
                }
                catch (Exception E3)
                {
                    // Rolls back whichever DAL objects exist, then rethrows.
                    if (DBMethod != null)
                    {
                        DBMethod.Rollback();
                    }
                    if (DBMethod1 != null)
                    {
                        DBMethod1.Rollback();
                    }
                    throw E3;
                }
                finally
                {
                    // Cleanup runs after a save run, a failure and the validation return. The
                    // inner finally releases the mutex even if a drop fails.
                    try
                    {
                    String Temp = "DROP TABLE DUMPINVOICE:tableid";
                    Temp = Temp.Replace(":tableid", TempTableName);
                    // An empty name means the table was never created, so no DROP is attempted.
                    if (TempTableName != "")
                    {
                        Conn.Executequery(Temp, LoginDTO);
                    }
                    // The voucher table is dropped only when a second file was given and its table
                    // name was set.
                    if (SecondFile != "")
                    {
                        Temp = "DROP TABLE DUMPINVOICEVOUCHER:tableid";
                        Temp = Temp.Replace(":tableid", TempVoucherTableName);
                        if (TempVoucherTableName != "")
                        {
                            Conn.Executequery(Temp, LoginDTO);
                        }
                    }

                    // Marks the run as finished with status 1 unless validation already set 3.
                    String StatusIns = "UPDATE MIMPORTSTATUS set IMPORTSTATUS=1,IMPORTENDDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid and IMPORTSTATUS<>3";
                    DBMethod1 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    StatusIns = StatusIns.Replace(":importstatusid", ImportstatusId.ToString());
                    DBMethod1.ExceuteQuery(StatusIns, LoginDTO, null);
                    DBMethod1.Commit();
                    IMMHeadBLL = null;
                    CommonFunction = null;

                    // Clears the class-level lists so their contents are not kept between runs.
                    DumpInvoiceDTOs = null;
                    ExchangeDTOs = null;
                    ChargeDTOs = null;
                    BIZTransactionTypeDTOs = null;
                    ItemDTOs = null;

                    Log = null;
                    CSVPath = "";
                    LogSavePath = "";
                    }
                    finally
                    {
                        // Paired with the WaitOne at the start.
                        _sessionMutex.ReleaseMutex();
                    }
                }
            }
        }
    }
