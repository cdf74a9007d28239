/*
 * Imports a CSV file of material-movement documents. It records the run in MIMPORTSTATUS, loads
 * the file into a per-run DUMPINVOICE table, and resolves every code column to database ids
 * through a chain of UPDATE statements on SQL Server or MERGE statements on Oracle. Configured
 * validation queries then run, and any hit aborts the import with a log. The resolved rows are
 * read back in ID order and paired one-to-one with the CSV records to build MMHeadDTO headers with
 * MMDetailDTO lines, grouped by document number, OU, period and transaction type. Lines are
 * merged, charges and totals are computed, and each document is saved inside its own try block so
 * that one failure does not stop the others. Calls are serialised through _sessionMutex,
 * LoginDTO.WorkOUId and WorkPeriodId are overwritten while records and documents are processed,
 * and the method returns a JSON list of per-document results.
 */
using LumenWorks.Framework.IO.Csv;
using Oracle.DataAccess.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.LoggingDAL;
using Evrenia.MMBLL.MMHead;
using TalraVia.DTO.MMHead;
using CommonCriteria = Evrenia.FrameworkDAL.Criteria.CommonCriteria;

namespace Evrenia.MMBLL.MMHeadImport
{
    using MMModeOfPayment = Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ModeOfPayment;
    public partial class MMHeadImportUsingDTOData
    {

        /// <summary>
        /// Runs the whole import for one uploaded file. FileName is taken relative to
        /// LogPath/AttachmentFolder and is rejected if it resolves outside that folder. The return
        /// value is the serialized list of MMHeadDynamicoutputDTO entries, one per document
        /// attempted, each carrying either the posted id and number or an error text. A failure
        /// before the save loop, including a validation hit, rolls back the open sessions and
        /// propagates to the caller. The finally block drops the dump table once one has been
        /// named, resets the status row and releases the mutex.
        /// </summary>
        public string MMHeadCsvDynamicImport(string FileName, LoginDTO LoginDTO)
        {
            // This variable is replaced by a new session before almost every statement. The outer
            // catch rolls back only the instance held at the moment of failure, so steps that were
            // already committed, such as the dump table and its resolved ids, stay in the database
            // until the finally block drops the table.
            IGenericLazyLoadingFrameDAL _GenericLazyLoadingFrameDAL = null;
            // This is a separate session used only for MIMPORTSTATUS bookkeeping. The status row
            // is therefore committed on its own and independently of the import work in the main
            // session.
            IGenericLazyLoadingFrameDAL SummaryGenericLazyLoadingFrameDAL = null;
            ILogFrameDAL _LogFrameDAL = new LogFrameDAL();
            // This connection handles the statements that do not go through the NHibernate
            // sessions: the status insert that returns the new id, the per-document counter update
            // in the save loop, and the final DROP TABLE.
            ApplicationConnection ApplicationConnection = new ApplicationConnection();

            // This is the suffix of the per-run dump table. It stays blank until the GUID is
            // generated, and the finally block issues the DROP only once it has been set. A
            // failure before that point therefore leaves no DROP attempt.
            string TableID = "";
            // This is the id of this run's MIMPORTSTATUS row. Every later status update targets it
            // by replacing :importstatusid in the SQL text with this number.
            int ImportStatusID = 0;


            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            string CommonLogPath = "";
            string PhysicalPath = "";
            IMMHeadBLL Invoice = new MMHeadBLL();
            MMHeadImportusingDump Import = new MMHeadImportusingDump();
            // This is the result list that is serialized and returned. The save loop adds one
            // entry per document whether the save succeeded or failed, so its length equals the
            // number of distinct documents built from the file.
            var MMHeadDynamicoutputDTOReference = new List<MMHeadDynamicoutputDTO>();

            try
            {

                // The flag is set on the shared login object before any DAL session below is
                // constructed from it.
                LoginDTO.IsTransactionBeginRequired = 2;
                // Blocks until the mutex is free, so concurrent calls that share _sessionMutex run
                // one after another. The matching ReleaseMutex sits in the innermost finally at
                // the very end, so it runs even when the cleanup statements themselves throw.
                _sessionMutex.WaitOne();



                // Uploaded files are expected under the configured log path in AttachmentFolder.
                // The trailing slash lets PathInsideFolder append FileName directly without adding
                // a separator.
                CommonLogPath = CommonFunction.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";



                // PathInsideFolder throws MethodNotAllowedException when FileName resolves outside
                // the attachment folder, for example a name starting with ..\. This happens before
                // the status row is inserted, so a rejected name leaves no MIMPORTSTATUS record.
                string CSVFILEPATH = PathInsideFolder(CommonLogPath, FileName);

                // MMHeadDTOs is the lookup list searched by document key when a record finishes.
                // FinalMMHeadDTOs receives the same header objects in first-seen order and is the
                // list that is processed further and saved.
                List<MMHeadDTO> MMHeadDTOs = new List<MMHeadDTO>();
                List<MMHeadDTO> FinalMMHeadDTOs = new List<MMHeadDTO>();



                string SQLCommand = "";

                // Both variants insert a status row with zero total and imported counts and
                // IMPORTSTATUS 0, and hand back the generated IMPORTSTATUSID. SQL Server returns
                // it through OUTPUT Inserted and Oracle through RETURNING ... INTO :id.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL) //ms sql
                {
                    SQLCommand = @"insert into MIMPORTSTATUS(OUID,ENTITYID,ISPREPROCESS,IMPORTTYPE,IMPORTSUBTYPEID,IMPORTFILENAME,
TOTALDOCUMENT,IMPORTEDDOCUMENT,IMPORTSTATUS,CREATEDBYID,CREATEDON,TENANTID)
Output Inserted.IMPORTSTATUSID values(:ouid,:entityid,:ispreprocess,':importtype',:importsubtypeid,':importfilename',0,0,0,:userid,getdate(),:tenantid)";
                }
                else //oracle
                {
                    SQLCommand = @"insert into MIMPORTSTATUS(OUID,ENTITYID,ISPREPROCESS,IMPORTTYPE,IMPORTSUBTYPEID,IMPORTFILENAME,
TOTALDOCUMENT,IMPORTEDDOCUMENT,IMPORTSTATUS,CREATEDBYID,CREATEDON,TENANTID)
values(:ouid,:entityid,:ispreprocess,':importtype',:importsubtypeid,':importfilename',0,0,0,:userid,sysdate,:tenantid)" +
      "  RETURNING IMPORTSTATUSID INTO :id";

                }



                // Placeholder names and values are paired by position, so the two arrays must keep
                // the same length and order. :importtype and :importfilename sit inside single
                // quotes in the SQL text, so their values end up as string literals while the
                // other values stay bare numbers.
                string[] SQLFiledNames = { "ouid", "entityid", "ispreprocess", "importtype", "importsubtypeid", "importfilename", "userid", "tenantid" };

                // The entityid, ispreprocess, importtype and importsubtypeid values are fixed
                // constants. Only the OU, the file name, the user and the client come from the
                // caller.
                object[] SQLFiledValues =
                                   {
                LoginDTO.WorkOUId,-1899997952,1,0,-1,FileName,LoginDTO.UserId,LoginDTO.ClientId
                                   };
                SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames, SQLFiledValues);
                // The integer returned here is used as the IMPORTSTATUSID for every later status
                // update. The call must therefore return the id produced by the OUTPUT or
                // RETURNING clause and not a row count.
                ImportStatusID = ApplicationConnection.ExecutequeryForEventLog(SQLCommand, LoginDTO);

                // Stamps the start time on the status row and commits it at once in the summary
                // session, before any dump work starts.
                SQLCommand = "UPDATE MIMPORTSTATUS set STARTDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid";
                SummaryGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                SQLCommand = SQLCommand.Replace(":importstatusid", ImportStatusID.ToString());
                SummaryGenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                SummaryGenericLazyLoadingFrameDAL.Commit();


                // Removing the four hyphens from the GUID's 36-character text leaves 32 hex
                // characters. The table is therefore named DUMPINVOICE followed by 32 characters,
                // a new one for each run, so parallel or leftover runs do not share rows.
                TableID = Guid.NewGuid().ToString();
                TableID = TableID.Replace("-", "");

                // This placeholder set is passed with every dump-table statement below and with
                // each validation expression. The statements in this method use :tableid. The
                // :ouid and :preiodid pairs travel along with it and carry the caller's OU and
                // period as they were at this point.
                string[] SQLFiledNames1 = { "tableid", "ouid", "preiodid" };

                object[] SQLFiledValues1 =
                          {
                TableID,
                LoginDTO.WorkOUId,
                LoginDTO.WorkPeriodId
                };

                // Both forms copy DUMPINVOICE's column layout into the new table with no rows,
                // because the predicate 1<>1 is never true.
                _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                string SQLCommand1 = "";
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL) //ms sql
                {
                    SQLCommand1 = "SELECT * INTO DUMPINVOICE:tableid from DUMPINVOICE where 1<>1";
                }
                else //oracle
                {
                    SQLCommand1 = "CREATE TABLE  DUMPINVOICE:tableid AS SELECT * FROM DUMPINVOICE where 1<>1";


                }

                SQLCommand1 = CommonFunction.ChangedByNamedParam(SQLCommand1, SQLFiledNames1, SQLFiledValues1);

                _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand1, LoginDTO);
                _GenericLazyLoadingFrameDAL.Commit();



                // The CSV is handed to the database-specific loader together with the table id.
                // Every UPDATE or MERGE that follows works on whatever rows that table holds
                // afterwards. The later read-back assumes one row per CSV record in file order of
                // ID.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL) //ms sql
                {
                    DumpFileNew(CSVFILEPATH, FileName, LoginDTO, TableID);

                }
                else //oracle
                {
                    DumpFileNewOracle(CSVFILEPATH, FileName, LoginDTO, TableID);

                }





                // In the Oracle branch, each MERGE fills id columns of the dump table from master
                // tables by code. Most steps run in a fresh session and commit at once. Several
                // steps read ids written by earlier ones, so their order matters: the branch
                // lookup needs PARTYID, the transaction-type lookup needs OUID and PERIODID, and
                // the account and address steps need ITEMID, the tax type, the class and the
                // branch.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    SQLCommand = "";

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Resolves OUCODE to OUID and the OU's currency. Rows whose code has no match
                    // in MORGANIZATIONUNIT keep whatever the loader left in these columns.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
         (SELECT * from MORGANIZATIONUNIT) b
         ON(     a.OUCODE = b.ORGANIZATIONUNITCODE)       
         when matched then  
         update   set   A.OUID=B.oUID ,A.OUCURRENCYID=b.CURRENCYid 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();


                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // DELIVERYOUID comes from the OU-level settings of the delivery OU. When
                    // DELIVERYOUCODE is blank, the row's own OUCODE is used instead. For example,
                    // a row with OUCODE A and no delivery code takes the DELIVERYOUID configured
                    // for A.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
             (SELECT ou.ORGANIZATIONUNITCODE,ousetting.DELIVERYOUID from MORGANIZATIONUNIT ou , MOULEVELSETTING ousetting where  ou.OUID = ousetting.OUID) b
             ON(CASE WHEN (a.DELIVERYOUCODE is null or a.DELIVERYOUCODE='')  THEN  a.OUCODE ELSE a.DELIVERYOUCODE END  = b.ORGANIZATIONUNITCODE) 
             when matched then  
             update   set   A.DELIVERYOUID = b.DELIVERYOUID 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();


                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // PERIODID must be set before the transaction-type and TMMHEAD merges, because
                    // both join on it.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
             (SELECT * from MPERIOD) b
             ON(a.PERIODCODE = b.PERIODCODE) 
             when matched then  
             update   set   A.PERIODID = b.PERIODID 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();


                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // PARTYID is needed by the party-branch merge below, which matches on branch
                    // code and party together.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
              (SELECT * from MPARTY) b
              ON(a.PARTYCODE = b.PARTYCODE) 
              when matched then  
              update   set   A.PARTYID = b.PARTYID 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Blank codes are replaced by the literal 'NONE' before the comparison. A
                    // blank ship-to code therefore resolves only if a party with code 'NONE'
                    // exists, and otherwise the column stays unset. The same pattern recurs in
                    // most of the lookups below.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
             (SELECT * from MPARTY) b
              ON(Case when (a.SHIPTOPARTYCODE is null or a.SHIPTOPARTYCODE ='') then 'NONE' else a.SHIPTOPARTYCODE end  = b.PARTYCODE) 
             when matched then  
             update   set   A.SHIPTOPARTYID = b.PARTYID  
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();


                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // A branch code is matched within its party, hence the PARTYID condition. The
                    // branch currency is kept in its own column and is later passed to the charge
                    // helpers and used as the header currency.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
        (SELECT * from MPARTYBRANCH) b
        ON(a.PARTYBRANCHCODE = b.PARTYBRANCHCODE AND a.PARTYID=b.PARTYID  ) 
        when matched then  
        update   set   A.PARTYBRANCHID = b.PARTYBRANCHID,A.PARTYBRANCHCURRENCYID=b.CURRENCYID  
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();


                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Finds the transaction type with the row's code in the row's own OU and
                    // period, joins its class, and copies the posting flags, charge ids and class
                    // settings onto the row. STOREID and TOSTOREID get the type's default store
                    // only when the row's store code is blank. Otherwise the CASE yields NULL, and
                    // the two store merges that follow fill the columns from MSTORE.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
			(SELECT distinct c.Id,c.SALEORDERBIZTRANSACTIONID,c.SALEINVOICEBIZTRANSACTIONID,c.RECEIPTBIZTRANSACTIONID,biztype.BIZTRANSACTIONID, biztype.STOREID,biztype.OUID,biztype.PERIODID, biztype.BIZTRANSACTIONTYPECODE,biztype.BIZTRANSACTIONTYPEID,biztype.OTHERCHARGEID,biztype.ADDITIONALCHARGEID,biztype.ISBATCHCREATIONPOSSIBLE,
			  biztype.ISMOVEMENTTYPE,biztype.ACCOUNTPOSTTYPE,bitypeclass.INPUTPOSTTYPE,bitypeclass.OUTPUTPOSTTYPE,bitypeclass.STOCKPOSTTYPE,bitypeclass.FROMADDRESS,bitypeclass.BIZTRANSACTIONCLASSID
			  from MBIZTRANSACTIONTYPE biztype , MBIZTRANSACTIONCLASS bitypeclass, DUMPINVOICE:tableid  c where  biztype.BIZTRANSACTIONCLASSID = bitypeclass.BIZTRANSACTIONCLASSID 
				   and biztype.periodid=c.periodid and biztype.ouid=c.ouid and   biztype.BIZTRANSACTIONTYPECODE=c.BIZTRANSACTIONTYPECODE 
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
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // This runs after the type merge, so an explicit store code replaces the NULL
                    // that merge left. For example, a row with STORECODE S1 ends with S1's
                    // STOREID, while a blank code keeps the type's default store.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
          (SELECT * from MSTORE) b
          ON(a.STORECODE = b.STORECODE AND  A.STORECODE IS NOT NULL ) 
          when matched then  
          update   set   A.STOREID = b.STOREID 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();



                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Same step as the previous one, applied to the destination store column and
                    // TOSTORECODE.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
              (SELECT * from MSTORE) b
              ON(a.TOSTORECODE = b.STORECODE AND  A.TOSTORECODE IS NOT NULL ) 
              when matched then  
              update   set   A.TOSTOREID = b.STOREID 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();


                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // TAXTRANSACTIONTYPEID set here is one of the keys of the default-account
                    // lookup further down, together with ITEMID.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
        (SELECT * from MTRANSACTIONTYPE) b
        ON(a.TAXTYPECODE = b.TRANSACTIONTYPECODE ) 
        when matched then  
        update   set   A.TAXTRANSACTIONTYPEID = b.TRANSACTIONTYPEID 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();


                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Besides ITEMID, this copies the item's batch, unique-batch, stock-posting
                    // and weight settings. ITEMWEIGHT is later multiplied by the quantity to give
                    // the line's net and gross weight.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
             (SELECT * from MITEM) b
             ON(a.ITEMCODE = b.ITEMCODE ) 
             when matched then  
             update   set   A.ITEMID = b.ITEMID,a.ISBATCHSTOCK=b.ISBATCHSTOCK,a.ISUNIQUEBATCH=b.ISUNIQUEBATCH ,a.ISSTOCKPOSTING=b.ISSTOCKPOSTING,a.ITEMWEIGHT=b.WEIGHT 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();


                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // A blank SKU code is compared as 'NONE'. SKUID stays NULL when nothing
                    // matches and is read back as -1.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
           (SELECT * from MSKU) b
           ON(case when (a.SKUCODE is null or a.SKUCODE='') then 'NONE' else a.SKUCODE END  =b.SKUCODE ) 
           when matched then  
           update   set   A.SKUID =b.SKUID 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Derives a default account for rows whose ACCOUNTCODE is 'NONE'. For the
                    // item's material account and the row's tax transaction type, the CASE on
                    // MTRANSACTIONTYPE.TYPE picks the sales, purchase or return account column, or
                    // -1. For example, TYPE 2 takes PURCHASEACCOUNTID. The same CASE is repeated
                    // in the WHERE clause, so only an account id that exists in MACCOUNT
                    // qualifies.
                    SQLCommand = @"merge into DUMPINVOICE:tableid xx using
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
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();



                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Detects documents that already exist in TMMHEAD with the same number, type,
                    // period and OU. If the CSV's SOURCEMODIFIEDON text equals the stored revision
                    // date formatted as DD-MON-YYYY hh24:mi:ss, DOCUMENTID becomes -2. Otherwise
                    // it takes the existing id. VERSION is copied in both cases, and rows with no
                    // match keep a NULL id, which is read back as 0.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
              (SELECT * from TMMHEAD) b
              ON(A.DOCUMENTNUMBER=B.DOCUMENTNUMBER AND A.BIZTRANSACTIONTYPEID=B.BIZTRANSACTIONTYPEID AND  A.PERIODID=B.PERIODID  AND  A.OUID=B.OUID) 
              when matched then  
              update   set   A.DOCUMENTID =CASE WHEN  a.SOURCEMODIFIEDON=TO_CHAR(b.REVISIONDATE,'DD-MON-YYYY hh24:mi:ss') then -2 else b.DOCUMENTID END, A.VERSION=B.VERSION 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Numbers the rows 1..n in ID order. For example, IDs 7, 3 and 9 get SLNO 2, 1
                    // and 3.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
              (SELECT ID,Row_number() OVER(ORDER BY id)SLNO FROM   DUMPINVOICE:tableid) b
              ON(A.ID=B.ID) 
              when matched then  
              update   set   A.SLNO =b.SLNO  
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();



                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // A blank payment-term code is compared as 'NONE'. An unmatched row is read
                    // back with PaymentTermId -1.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
              (SELECT * FROM MPAYMENTTERM) b
              ON(case when (a.PAYMENTTERMCODE is null or A.PAYMENTTERMCODE='') then 'NONE' else A.PAYMENTTERMCODE end=B.PAYMENTTERMCODE) 
              when matched then  
              update   set   A.PAYMENTTERMID =b.PAYMENTTERMID  
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();


                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // A blank route code is compared as 'NONE'. An unmatched row is read back with
                    // RouteId -1.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
             (SELECT * FROM MROUTE) b
             ON(case when (a.ROUTECODE is null or A.ROUTECODE='') then 'NONE' else A.ROUTECODE end=B.ROUTECODE) 
             when matched then  
             update   set   A.ROUTEID =b.ROUTEID 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();



                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // A blank in-charge code is compared as 'NONE'. An unresolved InchargeId of -1
                    // is replaced before saving by the highest employee id.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
            (SELECT * FROM MEMPLOYEE) b
             ON(case when (a.INCHARGECODE is null or A.INCHARGECODE='') then 'NONE' else A.INCHARGECODE end=B.EMPLOYEECODE) 
             when matched then  
             update   set   A.INCHARGEID =b.EMPLOYEEID 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();


                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Sets default bill-to and ship-to addresses. A class with FROMADDRESS 0 takes
                    // the OU's address from MADDRESS, filtered by the fixed object type.
                    // FROMADDRESS 1 takes the party branch's default address. Any other value, or
                    // a missing join, gives NULL, which nvl stores as -1. The step needs
                    // BIZTRANSACTIONCLASSID, PARTYBRANCHID and OUID from the earlier merges.
                    SQLCommand = @"merge into DUMPINVOICE:tableid XX using    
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
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();


                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // This runs after the default address step. A row that names a ship-to party
                    // has its ship-to address replaced by that party's default address, while the
                    // bill-to address keeps the default.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
         (SELECT * FROM MPARTY) b
         ON(A.SHIPTOPARTYID = b.PARTYID and A.SHIPTOPARTYCODE IS NOT NULL) 
         when matched then  
         update   set   A.SHIPTOADDRESSID =ISNULL(B.DEFAULTADDRESSID, -1)  
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();


                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // A blank inter-OU code is compared as 'NONE'. An unmatched row is read back
                    // with InterOuId -1, which is then copied to every detail line.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
               (SELECT * FROM MORGANIZATIONUNIT) b
               ON( case when (A.INTEROUCODE is null or A.INTEROUCODE='') then 'NONE' else A.INTEROUCODE end = B.ORGANIZATIONUNITCODE) 
               when matched then  
               update   set   A.INTEROUID =b.ouid 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // The purchase UOM and item name are later copied to every detail line as its
                    // transaction UOM and product description.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
               (SELECT * FROM MITEM) b
               ON( A.ITEMID = B.ITEMID) 
               when matched then  
               update   set   A.PURCHASEUOMID =b.PURCHASEUOMID,A.ITEMPARTICULARS=B.ITEMNAME
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();


                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Fills the stock UOM and its number of decimals from the item's stock UOM in
                    // MUOM.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
                (SELECT AA.ITEMID,BB.UOMID,BB.NOOFDECIMALS FROM MITEM AA, MUOM BB WHERE AA.STOCKUOMID=BB.UOMID) b
                ON( A.ITEMID=B.ITEMID) 
                when matched then  
                update   set   A.STOCKUOMID =b.UOMID,STOCKUOMNOOFDECIMALS=B.NOOFDECIMALS 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();



                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // A blank pack code is compared as 'NONE'. An unmatched row is read back with
                    // PackId -1.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
           (SELECT * FROM MPACK) b
           ON( case when (A.PACKCODE is null or A.PACKCODE='') then 'NONE' else A.PACKCODE end = B.PACKCODE) 
           when matched then  
           update   set   A.PACKID =b.PACKID 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // A blank warranty item code is compared as 'NONE'. The result is copied to
                    // the detail line's WarrantyItemId on every column pass.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
     (SELECT * FROM MITEM) b
     ON( case when (A.WARRANTYITEMCODE is null or A.WARRANTYITEMCODE='') then 'NONE' else A.WARRANTYITEMCODE end = B.ITEMCODE) 
     when matched then  
     update   set   A.WARRANTYITEMID =b.ITEMID 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // A blank warranty SKU code is compared as 'NONE'. The result is copied to the
                    // detail line's WarrantySKUId on every column pass.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
             (SELECT * FROM MSKU) b
             ON( case when (A.WARRANTYSKUCODE is null or A.WARRANTYSKUCODE='') then 'NONE' else A.WARRANTYSKUCODE end = B.SKUCODE) 
             when matched then  
             update   set   A.WARRANTYSKUID =b.SKUID  
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();


                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Rows whose ACCOUNTCODE exists in MACCOUNT get that account. This runs after
                    // the default-account step, which touched only the rows whose code is 'NONE'.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
(SELECT * FROM MACCOUNT) b
ON( A.ACCOUNTCODE   = B.ACCOUNTCODE) 
when matched then  
update   set   A.ACCOUNTID =b.ACCOUNTID
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Season names are matched only among MGCM rows of the two listed GCMTYPEID
                    // values, and a blank name is compared as 'NONE'.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
         (SELECT * FROM MGCM WHERE GCMTYPEID IN(-1,-1499999993) ) b
         ON( case when (A.SEASONNAME is null or A.SEASONNAME='') then 'NONE' else A.SEASONNAME end = B.GCMNAME) 
         when matched then  
         update   set   A.SEASONID =b.GCMID 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // A blank currency code is compared as 'NONE'. The detail and header take this
                    // currency only when it resolved to something other than -1.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
        (SELECT * FROM MCURRENCY  ) b
        ON( case when (A.CURRENCYCODE is null or A.CURRENCYCODE='') then 'NONE' else A.CURRENCYCODE end = B.CURRENCYCODE) 
        when matched then  
        update   set   A.CURRENCYID =b.CURRENCYID
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Cost centres are matched by name, not by code, and a blank name is compared
                    // as 'NONE'.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
             (SELECT * FROM MCOSTCENTER) b
             ON( case when (A.COSTCENTERNAME is null or A.COSTCENTERNAME='') then 'NONE' else A.COSTCENTERNAME end = B.COSTCENTERNAME) 
             when matched then  
             update   set   A.COSTCENTERID =b.COSTCENTERID
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();



                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Creates the helper table only when dba_tables has no DUMPIMPORT_DIMENSION.
                    // Because the table is ON COMMIT DELETE ROWS, its rows vanish at each Commit,
                    // and the level steps below rely on that to start each level empty.
                    SQLCommand = @"declare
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
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();


                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Dimension level N is mapped to the N-th smallest dimension type id other
                    // than -1. The first N ids in ascending order are inserted, and the merge
                    // reads MAX(id). For example, with types 10, 20 and 30 and N = 2, the rows 10
                    // and 20 go in, and level-2 codes match values of type 20 or of type -1. The
                    // insert and the merge share one session, and its commit empties the table for
                    // the next level.
                    SQLCommand = "INSERT INTO DUMPIMPORT_DIMENSION (iD) SELECT bizdimensiontypeid FROM (SELECT bizdimensiontypeid FROM mbizdimensiontype WHERE bizdimensiontypeid<>-1 ORDER BY bizdimensiontypeid) WHERE ROWNUM<=:number";
                    SQLCommand = SQLCommand.Replace(":number", "1");
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);


                    // L1CODE is looked up among the values of the selected type or of type -1, and
                    // a blank code is compared as 'NONE'.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using 
       (SELECT AA.* FROM MBIZDIMENSIONVALUE AA ,(SELECT MAX(iD) bizdimensiontypeid  FROM DUMPIMPORT_DIMENSION )BB WHERE 1=1 AND   (AA.bizdimensiontypeid=BB.bizdimensiontypeid OR AA.bizdimensiontypeid=-1) ) b 
       ON( case when (A.L1CODE is null or A.L1CODE='') then 'NONE' else A.L1CODE end = B.BIZDIMENSIONVALUECODE)  
       when matched then 
       update   set   A.L1ID =b.BIZDIMENSIONVALUEID ";


                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Level 2 repeats the pattern with two ids, so MAX picks the second smallest
                    // type.
                    SQLCommand = "INSERT INTO DUMPIMPORT_DIMENSION (iD) SELECT bizdimensiontypeid FROM (SELECT bizdimensiontypeid FROM mbizdimensiontype WHERE bizdimensiontypeid<>-1 ORDER BY bizdimensiontypeid) WHERE ROWNUM<=:number";
                    SQLCommand = SQLCommand.Replace(":number", "2");
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);


                    SQLCommand = @"merge into DUMPINVOICE:tableid a using 
       (SELECT AA.* FROM MBIZDIMENSIONVALUE AA ,(SELECT MAX(iD) bizdimensiontypeid  FROM DUMPIMPORT_DIMENSION )BB WHERE 1=1 AND   (AA.bizdimensiontypeid=BB.bizdimensiontypeid OR AA.bizdimensiontypeid=-1) ) b 
       ON( case when (A.L2CODE is null or A.L2CODE='') then 'NONE' else A.L2CODE end = B.BIZDIMENSIONVALUECODE)  
       when matched then 
       update   set   A.L2ID =b.BIZDIMENSIONVALUEID ";


                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Level 3 uses the third smallest dimension type id, or the largest available
                    // one if fewer than three exist.
                    SQLCommand = "INSERT INTO DUMPIMPORT_DIMENSION (iD) SELECT bizdimensiontypeid FROM (SELECT bizdimensiontypeid FROM mbizdimensiontype WHERE bizdimensiontypeid<>-1 ORDER BY bizdimensiontypeid) WHERE ROWNUM<=:number";
                    SQLCommand = SQLCommand.Replace(":number", "3");
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using 
       (SELECT AA.* FROM MBIZDIMENSIONVALUE AA ,(SELECT MAX(iD) bizdimensiontypeid  FROM DUMPIMPORT_DIMENSION )BB WHERE 1=1 AND   (AA.bizdimensiontypeid=BB.bizdimensiontypeid OR AA.bizdimensiontypeid=-1) ) b 
       ON( case when (A.L3CODE is null or A.L3CODE='') then 'NONE' else A.L3CODE end = B.BIZDIMENSIONVALUECODE)  
       when matched then 
       update   set   A.L3ID =b.BIZDIMENSIONVALUEID ";


                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();


                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Level 4 uses the fourth smallest dimension type id, read through MAX over
                    // the four inserted rows.
                    SQLCommand = "INSERT INTO DUMPIMPORT_DIMENSION (iD) SELECT bizdimensiontypeid FROM (SELECT bizdimensiontypeid FROM mbizdimensiontype WHERE bizdimensiontypeid<>-1 ORDER BY bizdimensiontypeid) WHERE ROWNUM<=:number";
                    SQLCommand = SQLCommand.Replace(":number", "4");
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);

                    SQLCommand = @"merge into DUMPINVOICE:tableid a using 
       (SELECT AA.* FROM MBIZDIMENSIONVALUE AA ,(SELECT MAX(iD) bizdimensiontypeid  FROM DUMPIMPORT_DIMENSION )BB WHERE 1=1 AND   (AA.bizdimensiontypeid=BB.bizdimensiontypeid OR AA.bizdimensiontypeid=-1) ) b 
       ON( case when (A.L4CODE is null or A.L4CODE='') then 'NONE' else A.L4CODE end = B.BIZDIMENSIONVALUECODE)  
       when matched then 
       update   set   A.L4ID =b.BIZDIMENSIONVALUEID ";


                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();


                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Level 5 uses the fifth smallest dimension type id, read through MAX over the
                    // five inserted rows.
                    SQLCommand = "INSERT INTO DUMPIMPORT_DIMENSION (iD) SELECT bizdimensiontypeid FROM (SELECT bizdimensiontypeid FROM mbizdimensiontype WHERE bizdimensiontypeid<>-1 ORDER BY bizdimensiontypeid) WHERE ROWNUM<=:number";
                    SQLCommand = SQLCommand.Replace(":number", "5");
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);

                    SQLCommand = @"merge into DUMPINVOICE:tableid a using 
       (SELECT AA.* FROM MBIZDIMENSIONVALUE AA ,(SELECT MAX(iD) bizdimensiontypeid  FROM DUMPIMPORT_DIMENSION )BB WHERE 1=1 AND   (AA.bizdimensiontypeid=BB.bizdimensiontypeid OR AA.bizdimensiontypeid=-1) ) b 
       ON( case when (A.L5CODE is null or A.L5CODE='') then 'NONE' else A.L5CODE end = B.BIZDIMENSIONVALUECODE)  
       when matched then 
       update   set   A.L5ID =b.BIZDIMENSIONVALUEID ";

                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Header allocations are matched by name in MALLOCATION, and a blank name is
                    // compared as 'NONE'.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
(SELECT * FROM MALLOCATION) b
ON( case when (A.HEADERALLOCATIONNAME is null or A.HEADERALLOCATIONNAME='') then 'NONE' else A.HEADERALLOCATIONNAME end = B.ALLOCATIONNAME) 
when matched then  
update   set   A.HEADERALLOCATIONID =b.ALLOCATIONID
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Detail allocations use the same table and rule as the header allocation,
                    // written to a separate column.
                    SQLCommand = @"merge into DUMPINVOICE:tableid a using
(SELECT * FROM MALLOCATION) b
ON( case when (A.DETAILALLOCATIONNAME is null or A.DETAILALLOCATIONNAME='') then 'NONE' else A.DETAILALLOCATIONNAME end = B.ALLOCATIONNAME) 
when matched then  
update   set   A.DETAILALLOCATIONID =b.ALLOCATIONID
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();




                }
                else //ms sql
                {
                    // In the SQL Server branch, UPDATE ... FROM joins perform the same lookups as
                    // the Oracle merges. Each statement runs in a fresh session and commits, in
                    // the same dependency order, so PARTYID precedes the branch lookup and OUID
                    // and PERIODID precede the type lookup.
                    SQLCommand = "";
                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Resolves OUCODE to OUID and the OU currency. Unmatched rows keep the
                    // loader's values.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
             SET    OUID = MORGANIZATIONUNIT.ouid, 
                    OUCURRENCYID = MORGANIZATIONUNIT.currencyid 
             FROM   MORGANIZATIONUNIT  
             WHERE  DUMPINVOICE:tableid.OUCODE = MORGANIZATIONUNIT.ORGANIZATIONUNITCODE 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();


                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // DELIVERYOUID is taken from the settings of the delivery OU, or from the
                    // row's own OU when DELIVERYOUCODE is blank.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
           SET    
                  DELIVERYOUID = b.DELIVERYOUID 
           FROM   MORGANIZATIONUNIT a, 
                  MOULEVELSETTING b 
           WHERE  CASE WHEN (DUMPINVOICE:tableid.DELIVERYOUCODE is null or DUMPINVOICE:tableid.DELIVERYOUCODE='')  THEN  DUMPINVOICE:tableid.OUCODE ELSE DUMPINVOICE:tableid.DELIVERYOUCODE END  = a.ORGANIZATIONUNITCODE 
                  AND a.OUID = b.OUID 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // PERIODID must be filled before the transaction-type and TMMHEAD updates,
                    // which both join on it.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
            SET    PERIODID = MPERIOD.PERIODID       
            FROM   MPERIOD 
            WHERE  DUMPINVOICE:tableid.PERIODCODE = MPERIOD.PERIODCODE   
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();


                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // PARTYID is needed by the branch update two steps later.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
            SET    PARTYID = MPARTY.PARTYID       
            FROM   MPARTY
            WHERE  DUMPINVOICE:tableid.PARTYCODE = MPARTY.PARTYCODE 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // A blank ship-to party code is compared as 'NONE', so it resolves only
                    // against a party with that literal code.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
           SET    SHIPTOPARTYID = MPARTY.PARTYID 
           FROM   MPARTY 
           WHERE  Case when (DUMPINVOICE:tableid.SHIPTOPARTYCODE is null or DUMPINVOICE:tableid.SHIPTOPARTYCODE ='') then 'NONE' else DUMPINVOICE:tableid.SHIPTOPARTYCODE end  = MPARTY.PARTYCODE  
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // The branch is matched on code within the already resolved party, and the
                    // branch currency is copied alongside.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
            SET    PARTYBRANCHID = MPARTYBRANCH.PARTYBRANCHID,
                   PARTYBRANCHCURRENCYID = MPARTYBRANCH.CURRENCYID
            FROM   MPARTYBRANCH 
            WHERE  DUMPINVOICE:tableid.PARTYBRANCHCODE = MPARTYBRANCH.PARTYBRANCHCODE 
            AND    DUMPINVOICE:tableid.PARTYID=MPARTYBRANCH.PARTYID  
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Copies the type and class settings for the row's own OU and period. As in
                    // the Oracle branch, STOREID and TOSTOREID get the type's default store only
                    // for blank codes and are NULL otherwise, until the two store updates that
                    // follow fill them.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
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
         MBIZTRANSACTIONCLASS B 
  
  WHERE  1=1 
         AND  DUMPINVOICE:tableid.BIZTRANSACTIONTYPECODE = A.BIZTRANSACTIONTYPECODE 
         AND A.BIZTRANSACTIONCLASSID = B.BIZTRANSACTIONCLASSID  
         AND A.PERIODID=DUMPINVOICE:tableid.PERIODID 
         AND A.OUID=DUMPINVOICE:tableid.OUID 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // ISNULL(...,'')<>'' limits this update to rows that carry a store code, so
                    // the defaults from the previous step are left alone.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
               SET    STOREID = MSTORE.STOREID 
               FROM   MSTORE  
               WHERE  DUMPINVOICE:tableid.STORECODE = MSTORE.STORECODE AND ISNULL(DUMPINVOICE:tableid.STORECODE,'')<>''  
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // This mirrors the previous update for the destination store and fills only
                    // rows with a non-empty TOSTORECODE.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
               SET    TOSTOREID = MSTORE.STOREID 
               FROM   MSTORE  
               WHERE  DUMPINVOICE:tableid.TOSTORECODE = MSTORE.STORECODE  AND ISNULL(DUMPINVOICE:tableid.TOSTORECODE,'')<>''  
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // The tax transaction type resolved here is later assigned to both the
                    // header's tax and duty transaction types.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
         SET    TAXTRANSACTIONTYPEID = MTRANSACTIONTYPE.TRANSACTIONTYPEID 
         FROM   MTRANSACTIONTYPE  
         WHERE  DUMPINVOICE:tableid.TAXTYPECODE = MTRANSACTIONTYPE.TRANSACTIONTYPECODE 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();


                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Besides ITEMID, this copies the batch, stock-posting and weight settings
                    // used when detail lines are built.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
            SET      ITEMID               =MITEM.ITEMID,
                 ISBATCHSTOCK          =MITEM.ISBATCHSTOCK,
                 ISUNIQUEBATCH           =MITEM.ISUNIQUEBATCH,
                 ISSTOCKPOSTING         =MITEM.ISSTOCKPOSTING,
                 ITEMWEIGHT         =MITEM.WEIGHT 
            FROM   MITEM
            WHERE  DUMPINVOICE:tableid.ITEMCODE = MITEM.ITEMCODE 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // A blank SKU code is compared as 'NONE'. An unmatched row is read back with
                    // SKUID -1.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
        SET      SKUID               =MSKU.SKUID 
        FROM   MSKU 
        WHERE case when (DUMPINVOICE:tableid.SKUCODE is null or DUMPINVOICE:tableid.SKUCODE='') then 'NONE' else DUMPINVOICE:tableid.SKUCODE END  =MSKU.SKUCODE 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();


                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Sets AccountiD where ACCOUNTCODE matches MACCOUNT. Rows without a match keep
                    // their current value, which is read back as -1 when it is NULL.
                    SQLCommand = @"Update 
DUMPINVOICE:tableid 
set 
AccountiD =MACCOUNT.ACCOUNTID 
 from  MACCOUNT WHERE   1=1 and DUMPINVOICE:tableid.ACCOUNTCODE=MACCOUNT.ACCOUNTCODE 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();



                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Detects existing documents by number, type, period and OU. When
                    // SOURCEMODIFIEDON cast to datetime equals TMMHEAD.REVISIONDATE, the id
                    // becomes -2. Otherwise it takes the existing DOCUMENTID. VERSION is copied in
                    // both cases.
                    SQLCommand = @"update 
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
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();
                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Numbers the rows 1..n in ID order through ROW_NUMBER. For example, IDs 7, 3
                    // and 9 get 2, 1 and 3.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid
                    SET    SLNO = SUB.SLNO
                    FROM   (SELECT ID,Row_number() OVER(ORDER BY id)SLNO
                            FROM   DUMPINVOICE:tableid)SUB WHERE SUB.ID=DUMPINVOICE:tableid.ID 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();
                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // A blank payment-term code is compared as 'NONE'.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid
           SET    PAYMENTTERMID = MPAYMENTTERM.PAYMENTTERMID
           FROM     MPAYMENTTERM  WHERE case when (DUMPINVOICE:tableid.PAYMENTTERMCODE is null or DUMPINVOICE:tableid.PAYMENTTERMCODE='') then 'NONE' else DUMPINVOICE:tableid.PAYMENTTERMCODE end=MPAYMENTTERM.PAYMENTTERMCODE 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();
                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // A blank route code is compared as 'NONE'.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid
           SET    ROUTEID = MROUTE.ROUTEID
           FROM     MROUTE   WHERE case when (DUMPINVOICE:tableid.ROUTECODE is null or DUMPINVOICE:tableid.ROUTECODE='') then 'NONE' else DUMPINVOICE:tableid.ROUTECODE end=MROUTE.ROUTECODE  
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // A blank in-charge code falls back to the highest EMPLOYEECODE among
                    // employees other than id -1, compared as text. For example, the codes E09 and
                    // E10 give E10.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid
         SET    INCHARGEID = MEMPLOYEE.EMPLOYEEID
         FROM     MEMPLOYEE  WHERE case when (DUMPINVOICE:tableid.INCHARGECODE is null or DUMPINVOICE:tableid.INCHARGECODE='') then (select max(employeecode) from MEMPLOYEE where employeeid<>-1) else DUMPINVOICE:tableid.INCHARGECODE end=MEMPLOYEE.EMPLOYEECODE 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Default addresses: FROMADDRESS 0 takes the OU's MADDRESS row, 1 takes the
                    // branch's default address, and anything else gives -1 through ISNULL. The
                    // same value is written to both bill-to and ship-to.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid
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
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // This runs after the defaults, so a row with a non-empty ship-to party code
                    // gets that party's default address as ship-to, or -1 if the party has none.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid
           SET     
                  SHIPTOADDRESSID = ISNULL(SUB.DEFAULTADDRESSID, -1)
           FROM   MPARTY sub
           WHERE  DUMPINVOICE:tableid.SHIPTOPARTYID = SUB.PARTYID and (DUMPINVOICE:tableid.SHIPTOPARTYCODE IS NOT NULL and  DUMPINVOICE:tableid.SHIPTOPARTYCODE <>'') 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // A blank inter-OU code is compared as 'NONE'.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
        SET    INTEROUID = MORGANIZATIONUNIT.ouid      
        FROM   MORGANIZATIONUNIT  
        WHERE  case when (DUMPINVOICE:tableid.INTEROUCODE is null or DUMPINVOICE:tableid.INTEROUCODE='') then 'NONE' else DUMPINVOICE:tableid.INTEROUCODE end = MORGANIZATIONUNIT.ORGANIZATIONUNITCODE
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Needs ITEMID from the item update above. It supplies the purchase UOM and
                    // the item name used on every detail line.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
              SET     PURCHASEUOMID=MITEM.PURCHASEUOMID,ITEMPARTICULARS=MITEM.ITEMNAME 
              FROM   MITEM  
              WHERE  DUMPINVOICE:tableid.ITEMID = MITEM.ITEMID  
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Joins item to UOM to get the stock UOM and its number of decimals.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
               SET     STOCKUOMID=MUOM.UOMID,STOCKUOMNOOFDECIMALS=MUOM.NOOFDECIMALS 
               FROM   MITEM,MUOM  
               WHERE   DUMPINVOICE:tableid.ITEMID= MITEM.ITEMID AND MITEM.STOCKUOMID= MUOM.UOMID 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // A blank pack code is compared as 'NONE'.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
           SET     PACKID=MPACK.PACKID 
           FROM   MPACK  
           WHERE  case when (DUMPINVOICE:tableid.PACKCODE is null or DUMPINVOICE:tableid.PACKCODE='') then 'NONE' else DUMPINVOICE:tableid.PACKCODE end = MPACK.PACKCODE
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // A blank warranty item code is compared as 'NONE'.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
               SET     WARRANTYITEMID=MITEM.ITEMID 
               FROM   MITEM  
               WHERE  case when (DUMPINVOICE:tableid.WARRANTYITEMCODE is null or DUMPINVOICE:tableid.WARRANTYITEMCODE='') then 'NONE' else DUMPINVOICE:tableid.WARRANTYITEMCODE end = MITEM.ITEMCODE
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // A blank warranty SKU code is compared as 'NONE'.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
             SET     WARRANTYSKUID=MSKU.SKUID 
             FROM   MSKU  
             WHERE  case when (DUMPINVOICE:tableid.WARRANTYSKUCODE is null or DUMPINVOICE:tableid.WARRANTYSKUCODE='') then 'NONE' else DUMPINVOICE:tableid.WARRANTYSKUCODE end = MSKU.SKUCODE   
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Contract types are matched by name only among MGCM rows of the two listed
                    // GCMTYPEID values, and a blank name is compared as 'NONE'.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
             SET     CONTRACTTYPEID=MGCM.GCMID 
            FROM   MGCM  
             WHERE  case when (DUMPINVOICE:tableid.CONTRACTTYPENAME is null or DUMPINVOICE:tableid.CONTRACTTYPENAME='') then 'NONE' else DUMPINVOICE:tableid.CONTRACTTYPENAME end = MGCM.GCMNAME AND MGCM.GCMTYPEID IN(-1,-1399999922)  
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Season names are matched among MGCM rows of the two listed GCMTYPEID values,
                    // and a blank name is compared as 'NONE'.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
          SET     SEASONID=MGCM.GCMID 
          FROM   MGCM  
          WHERE  case when (DUMPINVOICE:tableid.SEASONNAME is null or DUMPINVOICE:tableid.SEASONNAME='') then 'NONE' else DUMPINVOICE:tableid.SEASONNAME end = MGCM.GCMNAME AND MGCM.GCMTYPEID IN(-1,-1499999993) 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // A blank currency code is compared as 'NONE'.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
          SET     CURRENCYID=MCURRENCY.CURRENCYID 
          FROM   MCURRENCY  
          WHERE  case when (DUMPINVOICE:tableid.CURRENCYCODE is null or DUMPINVOICE:tableid.CURRENCYCODE='') then 'NONE' else DUMPINVOICE:tableid.CURRENCYCODE end = MCURRENCY.CURRENCYCODE 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Cost centres are matched by name, and a blank name is compared as 'NONE'.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
         SET     COSTCENTERID=MCOSTCENTER.COSTCENTERID 
         FROM   MCOSTCENTER  
         WHERE  case when (DUMPINVOICE:tableid.COSTCENTERNAME is null or DUMPINVOICE:tableid.COSTCENTERNAME='') then 'NONE' else DUMPINVOICE:tableid.COSTCENTERNAME end = MCOSTCENTER.COSTCENTERNAME
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // #temp is dropped if it exists and is recreated with TOP(N) dimension type
                    // ids other than -1. The following update uses the largest of them as the type
                    // for level N. The creation and the update run through the same session
                    // object.
                    SQLCommand = @" IF OBJECT_ID('tempdb.dbo.#temp', 'U') IS NOT NULL DROP TABLE #temp ;
       SELECT TOP(:number) bizdimensiontypeid into #temp
                                                       FROM mbizdimensiontype
                                                       WHERE bizdimensiontypeid<>-1";

                    SQLCommand = SQLCommand.Replace(":number", "1");

                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);

                    // L1CODE is matched against values of the selected type or of type -1, and a
                    // blank code is compared as 'NONE'.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid
       SET     L1ID=MBIZDIMENSIONVALUE.BIZDIMENSIONVALUEID
       FROM   MBIZDIMENSIONVALUE,(SELECT MAX(bizdimensiontypeid) bizdimensiontypeid FROM #temp ) B 
       WHERE  case when (DUMPINVOICE:tableid.L1CODE is null or DUMPINVOICE:tableid.L1CODE='') then 'NONE' else DUMPINVOICE:tableid.L1CODE end = MBIZDIMENSIONVALUE.BIZDIMENSIONVALUECODE
       AND (MBIZDIMENSIONVALUE.BIZDIMENSIONTYPEID =B.bizdimensiontypeid  OR  MBIZDIMENSIONVALUE. BIZDIMENSIONTYPEID=-1) 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Level 2 rebuilds #temp with two ids before its update.
                    SQLCommand = @" IF OBJECT_ID('tempdb.dbo.#temp', 'U') IS NOT NULL DROP TABLE #temp ;
       SELECT TOP(:number) bizdimensiontypeid into #temp
                                                       FROM mbizdimensiontype
                                                       WHERE bizdimensiontypeid<>-1";

                    SQLCommand = SQLCommand.Replace(":number", "2");

                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);

                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
            SET     L2ID=MBIZDIMENSIONVALUE.BIZDIMENSIONVALUEID 
            FROM   MBIZDIMENSIONVALUE,(SELECT MAX(bizdimensiontypeid) bizdimensiontypeid FROM #temp ) B  
            WHERE  case when (DUMPINVOICE:tableid.L2CODE is null or DUMPINVOICE:tableid.L2CODE='') then 'NONE' else DUMPINVOICE:tableid.L2CODE end = MBIZDIMENSIONVALUE.BIZDIMENSIONVALUECODE 
            AND (MBIZDIMENSIONVALUE.BIZDIMENSIONTYPEID =B.bizdimensiontypeid  OR  MBIZDIMENSIONVALUE. BIZDIMENSIONTYPEID=-1)
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Level 3 rebuilds #temp with three ids before its update.
                    SQLCommand = @" IF OBJECT_ID('tempdb.dbo.#temp', 'U') IS NOT NULL DROP TABLE #temp ;
       SELECT TOP(:number) bizdimensiontypeid into #temp
                                                       FROM mbizdimensiontype
                                                       WHERE bizdimensiontypeid<>-1";

                    SQLCommand = SQLCommand.Replace(":number", "3");

                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);

                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
    SET     L3ID=MBIZDIMENSIONVALUE.BIZDIMENSIONVALUEID 
    FROM   MBIZDIMENSIONVALUE,(SELECT MAX(bizdimensiontypeid) bizdimensiontypeid FROM #temp ) B  
    WHERE  case when (DUMPINVOICE:tableid.L3CODE is null or DUMPINVOICE:tableid.L3CODE='') then 'NONE' else DUMPINVOICE:tableid.L3CODE end = MBIZDIMENSIONVALUE.BIZDIMENSIONVALUECODE 
     AND (MBIZDIMENSIONVALUE.BIZDIMENSIONTYPEID =B.bizdimensiontypeid  OR  MBIZDIMENSIONVALUE. BIZDIMENSIONTYPEID=-1)
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Level 4 rebuilds #temp with four ids before its update.
                    SQLCommand = @" IF OBJECT_ID('tempdb.dbo.#temp', 'U') IS NOT NULL DROP TABLE #temp ;
       SELECT TOP(:number) bizdimensiontypeid into #temp
                                                       FROM mbizdimensiontype
                                                       WHERE bizdimensiontypeid<>-1";

                    SQLCommand = SQLCommand.Replace(":number", "4");

                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);

                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
     SET     L4ID=MBIZDIMENSIONVALUE.BIZDIMENSIONVALUEID 
     FROM   MBIZDIMENSIONVALUE,(SELECT MAX(bizdimensiontypeid) bizdimensiontypeid FROM #temp ) B  
     WHERE  case when (DUMPINVOICE:tableid.L4CODE is null or DUMPINVOICE:tableid.L4CODE='') then 'NONE' else DUMPINVOICE:tableid.L4CODE end = MBIZDIMENSIONVALUE.BIZDIMENSIONVALUECODE 
     AND (MBIZDIMENSIONVALUE.BIZDIMENSIONTYPEID =B.bizdimensiontypeid  OR  MBIZDIMENSIONVALUE. BIZDIMENSIONTYPEID=-1)
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();

                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Level 5 rebuilds #temp with five ids before its update.
                    SQLCommand = @" IF OBJECT_ID('tempdb.dbo.#temp', 'U') IS NOT NULL DROP TABLE #temp ;
       SELECT TOP(:number) bizdimensiontypeid into #temp
                                                       FROM mbizdimensiontype
                                                       WHERE bizdimensiontypeid<>-1";

                    SQLCommand = SQLCommand.Replace(":number", "5");

                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);

                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
           SET     L5ID=MBIZDIMENSIONVALUE.BIZDIMENSIONVALUEID 
           FROM   MBIZDIMENSIONVALUE,(SELECT MAX(bizdimensiontypeid) bizdimensiontypeid FROM #temp ) B  
           WHERE  case when (DUMPINVOICE:tableid.L5CODE is null or DUMPINVOICE:tableid.L5CODE='') then 'NONE' else DUMPINVOICE:tableid.L5CODE end = MBIZDIMENSIONVALUE.BIZDIMENSIONVALUECODE 
            AND (MBIZDIMENSIONVALUE.BIZDIMENSIONTYPEID =B.bizdimensiontypeid  OR  MBIZDIMENSIONVALUE. BIZDIMENSIONTYPEID=-1)
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();


                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Header allocations are matched by name, and a blank name is compared as
                    // 'NONE'.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
SET     HEADERALLOCATIONID=MALLOCATION.ALLOCATIONID 
FROM   MALLOCATION  
WHERE  case when (DUMPINVOICE:tableid.HEADERALLOCATIONNAME is null or DUMPINVOICE:tableid.HEADERALLOCATIONNAME='') then 'NONE' else DUMPINVOICE:tableid.HEADERALLOCATIONNAME end = MALLOCATION.ALLOCATIONNAME 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();


                    _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // Detail allocations are matched by name, and a blank name is compared as
                    // 'NONE'.
                    SQLCommand = @"UPDATE DUMPINVOICE:tableid 
SET     DETAILALLOCATIONID=MALLOCATION.ALLOCATIONID 
FROM   MALLOCATION  
WHERE  case when (DUMPINVOICE:tableid.DETAILALLOCATIONNAME is null or DUMPINVOICE:tableid.DETAILALLOCATIONNAME='') then 'NONE' else DUMPINVOICE:tableid.DETAILALLOCATIONNAME end = MALLOCATION.ALLOCATIONNAME 
";
                    SQLCommand = CommonFunction.ChangedByNamedParam(SQLCommand, SQLFiledNames1, SQLFiledValues1);
                    _GenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    _GenericLazyLoadingFrameDAL.Commit();




                }




                // This session is used for validation, the cached lookups and the read-back that
                // follow.
                _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);


                // Each run writes its validation log, and later a copy of the CSV, into its own
                // GUID-named folder under LogPath/MMHEADUMP.
                string SyncLogPath = CommonFunction.ReadValueFromCommonConfig("LogPath") + "/MMHEADUMP/" + Guid.NewGuid().ToString() + "/";

                if (!System.IO.Directory.Exists(SyncLogPath))
                {
                    System.IO.Directory.CreateDirectory(SyncLogPath);

                }


                // The log starts with the time, the lock code and description, the database name
                // and the user code, followed by the result blocks of any failing rules.
                string DumpString = "Log generated On:- " + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "\r\n" +
                                        "Lock Code:- INVOICEIMPORTDYNAMIC\r\n" +
                                        "Lock Description:- Invoice Dynamic Validation Before Importing\r\n" +
                                        "For Database:- " + LoginDTO.DatabaseName + "\r\n" +
                                        "Lock Created By:- " + LoginDTO.UserCode + "\r\n";




                _LogFrameDAL.WriteLog(SyncLogPath, "MMheadValidation.txt", DumpString, false);
                string logString = "";
                string SelectQuery1 = "";
                // Validation rules are the LockValidation rows of one fixed lock id, applied in
                // SlNo order. Each Expression is a query run against the resolved dump data, and
                // any row it returns counts as a failure. The expressions may use the :tableid,
                // :ouid and :preiodid placeholders.
                var LockValidationDTO = _GenericLazyLoadingFrameDAL.GetCondition<Evrenia.FrameworkDAL.Poco.Lock.LockValidation>("Lock.Id", -1799998004, CommonCriteria.OperationType.Equals, LoginDTO);
                LockValidationDTO = LockValidationDTO.OrderBy(x => x.SlNo).ToList();
                bool ContainsData = false;
                for (int i = 0; i < LockValidationDTO.Count; i++)
                {

                    // Each expression gets the same placeholder substitution as the import
                    // statements, so a rule can address this run's dump table.
                    SelectQuery1 = LockValidationDTO[i].Expression;
                    SelectQuery1 = CommonFunction.ChangedByNamedParam(SelectQuery1, SQLFiledNames1, SQLFiledValues1);

                    var DTOs = _GenericLazyLoadingFrameDAL.ExceuteSelectQuery(SelectQuery1, LoginDTO);




                    // Any returned row marks the run as failed, but the loop continues so that the
                    // hits of every rule are written before the import stops.
                    if (DTOs.Count > 0)
                    {



                        _LogFrameDAL.WriteLog(SyncLogPath, "MMheadValidation.txt", "\r\n\r\n", false);
                        ContainsData = true;
                        var HeaderFields = new System.Collections.ArrayList();
                        // Column names come from GetTableSchema for the same query and are padded
                        // to 30 characters so that headers and values line up. For example,
                        // ITEMCODE becomes ITEMCODE followed by 22 spaces.
                        HeaderFields = ApplicationConnection.GetTableSchema(SelectQuery1, LoginDTO);
                        string stringHeaderFields = "";
                        for (int j = 0; j < HeaderFields.Count; j++)
                        {
                            stringHeaderFields = stringHeaderFields + HeaderFields[j].ToString().PadRight(30);
                        }


                        // The number printed is the rule's 1-based position after sorting, so the
                        // third rule prints 3, followed by its description.
                        _LogFrameDAL.WriteLog(SyncLogPath, "MMheadValidation.txt", (i + 1).ToString() + "." + LockValidationDTO[i].Description + "\r\n\r\n", false);


                        _LogFrameDAL.WriteLog(SyncLogPath, "MMheadValidation.txt", stringHeaderFields + "\r\n", false);

                        // A single-column query yields scalar rows, while wider queries yield
                        // object arrays, hence the two branches.
                        if (HeaderFields.Count == 1)
                        {

                            foreach (object DTO in DTOs)
                            {
                                logString = "";
                                if (DTO != null)
                                {
                                    logString = logString + DTO.ToString().PadRight(30);
                                }

                                else
                                {
                                    logString = logString + "NULL";
                                }

                                _LogFrameDAL.WriteLog(SyncLogPath, "MMheadValidation.txt", logString, false);
                            }

                        }
                        else
                        {

                            foreach (object DTO in DTOs)
                            {
                                System.Console.WriteLine(DTO);
                                // Each row of a multi-column result is expected to be an object
                                // array with one element per schema column.
                                object[] valueList = (object[])DTO;
                                logString = "";
                                // A row whose width differs from the schema aborts with UNIB0181
                                // instead of writing misaligned columns.
                                if (HeaderFields.Count != valueList.Length)
                                {
                                    throw new FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException(FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0181);
                                }
                                for (int j = 0; j < valueList.Length; j++)
                                {

                                    // Null values are written as the padded text Null so that the
                                    // following columns stay in place.
                                    if (valueList[j] != null)
                                    {
                                        logString = logString + valueList[j].ToString().PadRight(30);
                                    }
                                    else
                                    {
                                        logString = logString + "Null".PadRight(30);
                                    }



                                }


                                _LogFrameDAL.WriteLog(SyncLogPath, "MMheadValidation.txt", logString, false);
                            }
                        }




                    }
                }



                // On any hit, the code commits, copies the CSV beside the log, sets IMPORTSTATUS
                // to 3 with an end time, and throws the full log text as the message. Status 3 is
                // what keeps the finally block from resetting the status to 1.
                if (ContainsData == true)
                {
                    _GenericLazyLoadingFrameDAL.Commit();

                    System.IO.File.Copy(CSVFILEPATH, PathInsideFolder(SyncLogPath, FileName), true);

                    SQLCommand = "UPDATE MIMPORTSTATUS set IMPORTSTATUS=3,IMPORTENDDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid";
                    SummaryGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    SQLCommand = SQLCommand.Replace(":importstatusid", ImportStatusID.ToString());
                    SummaryGenericLazyLoadingFrameDAL.ExceuteQuery(SQLCommand, LoginDTO);
                    SummaryGenericLazyLoadingFrameDAL.Commit();
                    string AccountsFileName = SyncLogPath + "\\MMheadValidation.txt";

                    // Reads back the whole log written above, so the caller receives the same text
                    // as the file.
                    string validations = System.IO.File.ReadAllText(AccountsFileName);
                    throw new FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException(validations);
                }

                // Validation passed, so the validation session is committed before a new session
                // is opened for the build phase.
                _GenericLazyLoadingFrameDAL.Commit();

                _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                // Called with the CSV path, a fresh session and the table id. The class-level
                // lists used further down, BIZTransactionTypeDTOs and ItemDTOs, are fields shared
                // across this partial class and are reset to null in the finally block.
                DefineCacheForonlyOneTransaction(CSVFILEPATH, LoginDTO, _GenericLazyLoadingFrameDAL, TableID);



                // Reads every dump row in ID order, with NULL ids replaced by defaults: mostly -1,
                // 0 for DOCUMENTID and VERSION, and 'NONE' for SourceModifiedOn. Row i of this
                // list is paired with CSV record i in the loop below, so the loader must keep the
                // row count and order identical to the file.
                string SelectQuery = @"select OUCODE AS OUCODE,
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

                SelectQuery = CommonFunction.ChangedByNamedParam(SelectQuery, SQLFiledNames1, SQLFiledValues1);

                // DumpInvoiceDTOs is a class-level field. Besides this method's indexing, the
                // buyback lookup searches the whole list, and the finally block clears it.
                DumpInvoiceDTOs = _GenericLazyLoadingFrameDAL.ExceuteSelectQuery<TalraVia.DTO.MMHead.DumpInvoiceDTO>(SelectQuery, LoginDTO);


                // The charge ids carry over between records. They are set when a record's type
                // column is read and are stamped on every header and line built after that.
                int OtherChargeId = -1;
                int AdditionalChargeId = -1;
                // The CSV is read again with headers enabled. Columns are matched by their
                // lower-cased header name, so column order and header case do not matter, and
                // unknown headers are ignored.
                using (CsvReader csv = new CsvReader(new StreamReader(CSVFILEPATH), true))
                {
                    int fieldCount = csv.FieldCount;

                    string[] headers = csv.GetFieldHeaders();
                    // The header row is kept in a class-level field alongside being passed to the
                    // charge helpers below.
                    Tempheaders = headers;
                    // i counts CSV records and indexes DumpInvoiceDTOs. It advances for every
                    // record, including those skipped for a blank number, which keeps the pairing
                    // aligned.
                    int i = 0;

                    while (csv.ReadNextRecord())
                    {
                        var MMHeadDTO = new MMHeadDTO();
                        var MMDetailDTO = new MMDetailDTO();

                        string DocumentNumber = "";
                        int BizTransactionTypeId = -1;

                        bool ISOUCODEAvailablInCSVFILE = false;
                        bool ISPERIODCODEAvailablInCSVFILE = false;
                        MMHeadDTO.BulkImport = false;
                        // In the first pass over the columns, the oucode and periodcode headers
                        // make the resolved OUID and PERIODID overwrite LoginDTO's working OU and
                        // period. This must happen before the main pass, because the document key
                        // check at the end of the record reads LoginDTO.WorkOUId and WorkPeriodId.
                        for (int l = 0; l < fieldCount; l++)
                        {
                            if (headers[l].ToString().ToLower() == "oucode")
                            {
                                LoginDTO.WorkOUId = DumpInvoiceDTOs[i].OUID;
                                MMHeadDTO.OUId = LoginDTO.WorkOUId;
                                ISOUCODEAvailablInCSVFILE = true;
                            }
                            if (headers[l].ToString().ToLower() == "periodcode")
                            {
                                string PeriodCode = Convert.ToString(csv[l]);

                                LoginDTO.WorkPeriodId = DumpInvoiceDTOs[i].PERIODID;
                                MMHeadDTO.MMHeadPeriodId = LoginDTO.WorkPeriodId;
                                ISPERIODCODEAvailablInCSVFILE = true;
                            }
                        }


                        // If ouid code is not given 
                        if (!ISOUCODEAvailablInCSVFILE)
                        {
                            // Without an oucode column, the value left in LoginDTO by the previous
                            // record is used, which for the first record is the caller's OU.
                            MMHeadDTO.OUId = LoginDTO.WorkOUId;
                        }

                        // If period code is not given 
                        if (!ISPERIODCODEAvailablInCSVFILE)
                        {
                            // Without a periodcode column, the period left in LoginDTO by the
                            // previous record, or the caller's period, is used.
                            MMHeadDTO.MMHeadPeriodId = LoginDTO.WorkPeriodId;
                        }

                        // The class's FROMADDRESS value stays 0 until the type column is read. The
                        // ship-to mirroring in the party and branch blocks therefore depends on
                        // whether that column came earlier in the row.
                        int BizTransactionClassFromAddress = 0;



                        // In the main pass, each column fills its own header or detail field. A
                        // few assignments, such as the revision date and the detail defaults, are
                        // repeated on every column and overwrite themselves. The record is
                        // finished only when k reaches the last column.
                        for (int k = 0; k < fieldCount; k++)
                        {
                            // When SourceModifiedOn reads 01-jan-1800 in any letter case, today's
                            // date at midnight is used. Any other text is parsed as the revision
                            // date, and unparsable text throws.
                            if (DumpInvoiceDTOs[i].SourceModifiedOn.ToLower() == "01-jan-1800")
                            {
                                MMHeadDTO.MMHeadRevisionDate = Convert.ToDateTime(DateTime.Now.ToString("dd-MMM-yyyy"));

                            }
                            else
                            {
                                MMHeadDTO.MMHeadRevisionDate = Convert.ToDateTime(DumpInvoiceDTOs[i].SourceModifiedOn);
                            }

                            if (headers[k].ToString().ToLower() == "number")
                            {
                                DocumentNumber = Convert.ToString(csv[k]);
                                MMHeadDTO.MMHeadNumber = DocumentNumber;

                                // A blank number ends the column loop before the last column is
                                // reached, so nothing from this record is added to any document.
                                if (MMHeadDTO.MMHeadNumber == "")
                                {

                                    break;
                                }
                                // DOCUMENTID is 0 for a new document, the existing id for an
                                // update, or -2 when the stored revision date equals the source
                                // timestamp.
                                MMHeadDTO.MMHeadId = DumpInvoiceDTOs[i].DOCUMENTID;
                                MMHeadDTO.MMHeadVersion = Convert.ToInt16(DumpInvoiceDTOs[i].VERSION);
                            }

                            if (headers[k].ToString().ToLower() == "date")
                            {
                                MMHeadDTO.MMHeadDate = Convert.ToDateTime(csv[k]);
                            }

                            // The conversion rate is used for the rate and basic value conversions
                            // below and is copied to every line.
                            if (headers[k].ToString().ToLower() == "currencycoversion")
                            {
                                MMHeadDTO.MMHeadCurrencyConversion = Convert.ToDouble(csv[k]);
                            }

                            if (headers[k].ToString().ToLower() == "type")
                            {
                                // BizTransactionTypeId stays -1 for records without a type column,
                                // and it is part of the document grouping key.
                                BizTransactionTypeId = DumpInvoiceDTOs[i].BIZTRANSACTIONTYPEID;
                                MMHeadDTO.BizTransactionTypeId = DumpInvoiceDTOs[i].BIZTRANSACTIONTYPEID;

                                OtherChargeId = DumpInvoiceDTOs[i].OTHERCHARGEID;

                                AdditionalChargeId = DumpInvoiceDTOs[i].ADDITIONALCHARGEID;

                                BizTransactionClassFromAddress = DumpInvoiceDTOs[i].CLASSSFROMADDRESS;
                                // ACCOUNTPOSTTYPE 0 sets Never and 3 sets Manual. Any other value
                                // leaves IsAccountPosting at the DTO's default.
                                if (DumpInvoiceDTOs[i].ACCOUNTPOSTTYPE == 0)
                                {
                                    MMHeadDTO.IsAccountPosting = (byte)BIZAccountPostType.Never;
                                }
                                if (DumpInvoiceDTOs[i].ACCOUNTPOSTTYPE == 3)
                                {
                                    MMHeadDTO.IsAccountPosting = (byte)BIZAccountPostType.Manual;
                                }
                                // With FROMADDRESS 1, the ship-to party and branch mirror the
                                // bill-to ones. This copy covers party columns read before the
                                // type column, and the party and branch blocks below repeat it for
                                // columns that come after.
                                if (BizTransactionClassFromAddress == 1)
                                {
                                    MMHeadDTO.ShipToPartyId = MMHeadDTO.PartyId;

                                    MMHeadDTO.ShipToPartyBranchId = MMHeadDTO.PartyBranchId;
                                }
                                // The class id, together with the bill-to and ship-to addresses
                                // resolved in the dump table, is taken from the dump row once the
                                // type is known.
                                MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId = DumpInvoiceDTOs[i].BIZTRANSACTIONCLASSID;

                                MMHeadDTO.BillToAddressId = DumpInvoiceDTOs[i].BillToAddressId;
                                MMHeadDTO.ShipToAddressId = DumpInvoiceDTOs[i].ShipToAddressId;



                            }
                            if (headers[k].ToString().ToLower() == "refno")
                            {
                                MMHeadDTO.MMHeadReferenceNumber = Convert.ToString(csv[k]);
                                // Only on Oracle is a blank reference number replaced by 'NONE'.
                                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                                {
                                    if (MMHeadDTO.MMHeadReferenceNumber == "" || MMHeadDTO.MMHeadReferenceNumber == null)
                                    {
                                        MMHeadDTO.MMHeadReferenceNumber = "NONE";
                                    }
                                }


                            }
                            if (headers[k].ToString().ToLower() == "refdate")
                            {

                                // An empty reference date is skipped, leaving the DTO's default.
                                // Non-empty text that is not a date throws.
                                if (csv[k] != null && csv[k] != "")
                                {

                                    MMHeadDTO.MMHeadReferenceDate = Convert.ToDateTime(csv[k]);
                                }
                            }
                            if (headers[k].ToString().ToLower() == "partycode")
                            {
                                // The party id comes from the dump row, while the code text is
                                // kept as written in the file.
                                MMHeadDTO.PartyId = DumpInvoiceDTOs[i].PARTYID;


                                if (BizTransactionClassFromAddress == 1)
                                {
                                    MMHeadDTO.ShipToPartyId = MMHeadDTO.PartyId;
                                }
                                MMHeadDTO.PartyCode = Convert.ToString(csv[k]);
                            }
                            if (headers[k].ToString().ToLower() == "partyname")
                            {
                                MMHeadDTO.PartyName = Convert.ToString(csv[k]);
                            }
                            // Both header spellings are accepted. The header currency is set to
                            // the branch currency here, and a currency column that resolves to an
                            // id other than -1 can replace it.
                            if (headers[k].ToString().ToLower() == "partybranchcode" || headers[k].ToString().ToLower() == "ptbrcode")
                            {
                                MMHeadDTO.PartyBranchId = DumpInvoiceDTOs[i].PARTYBRANCHID;
                                MMHeadDTO.PartyBranchCode = Convert.ToString(csv[k]);
                                if (BizTransactionClassFromAddress == 1)
                                {
                                    MMHeadDTO.ShipToPartyBranchId = MMHeadDTO.PartyBranchId;
                                }
                                MMHeadDTO.CurrencyId = DumpInvoiceDTOs[i].PARTYBRANCHCURRENCYID;

                            }
                            if (headers[k].ToString().ToLower() == "partyrefno")
                            {
                                MMHeadDTO.MMHeadPartyReferenceNumber = Convert.ToString(csv[k]);
                                // As with the reference number, only Oracle turns a blank party
                                // reference into 'NONE'.
                                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                                {
                                    if (MMHeadDTO.MMHeadPartyReferenceNumber == "" || MMHeadDTO.MMHeadPartyReferenceNumber == null)
                                    {
                                        MMHeadDTO.MMHeadPartyReferenceNumber = "NONE";
                                    }
                                }

                            }
                            if (headers[k].ToString().ToLower() == "partyrefdate" || headers[k].ToString().ToLower() == "ptrefdate")
                            {

                                // An empty party reference date is skipped, and any other text
                                // must parse as a date.
                                if (csv[k] != null && csv[k] != "")
                                {
                                    MMHeadDTO.MMHeadPartyReferenceDate = Convert.ToDateTime(csv[k]);
                                }


                            }
                            if (headers[k].ToString().ToLower() == "guid")
                            {
                                // The GUID is written through the FinalRootFrame base type and
                                // only when the cell is non-empty.
                                if (csv[k] != null && csv[k] != "")
                                {
                                    ((Evrenia.FrameworkDAL.Poco.Base.FinalRootFrame)MMHeadDTO).GuId = Convert.ToString(csv[k]);
                                }
                            }
                            if (headers[k].ToString().ToLower() == "containerno")
                            {
                                if (csv[k] != null && csv[k] != "")
                                {
                                    MMHeadDTO.MMHeadContainerNo = Convert.ToString(csv[k]);
                                }
                            }
                            if (headers[k].ToString().ToLower() == "vesselno")
                            {
                                MMHeadDTO.VesselNo = Convert.ToString(csv[k]);
                            }
                            if (headers[k].ToString().ToLower() == "deliveryinstructions")
                            {
                                MMHeadDTO.MMHeadDeliveryInstructions = Convert.ToString(csv[k]);
                            }
                            if (headers[k].ToString().ToLower() == "deliveryterms")
                            {
                                MMHeadDTO.MMHeadDeliveryTerms = Convert.ToString(csv[k]);
                            }
                            if (headers[k].ToString().ToLower() == "openname")
                            {
                                MMHeadDTO.MMHeadOpenName = Convert.ToString(csv[k]);
                            }

                            if (headers[k].ToString().ToLower() == "contracttypename")
                            {
                                MMHeadDTO.ContractTypeId = DumpInvoiceDTOs[i].CONTRACTTYPEID;
                            }

                            if (headers[k].ToString().ToLower() == "seasonname")
                            {
                                MMHeadDTO.MMHeadSeason = Convert.ToString(csv[k]);
                            }
                            if (headers[k].ToString().ToLower() == "headerremarks")
                            {
                                MMHeadDTO.MMHeadRemarks = Convert.ToString(csv[k]);
                            }


                            if (headers[k].ToString().ToLower() == "storecode")
                            {
                                MMHeadDTO.StoreId = DumpInvoiceDTOs[i].STOREID;
                                MMHeadDTO.FromStoreId = DumpInvoiceDTOs[i].STOREID;
                                MMHeadDTO.StoreCode = Convert.ToString(csv[k]);
                            }
                            if (headers[k].ToString().ToLower() == "tostorecode" || headers[k].ToString().ToLower() == "tstorecode")
                            {
                                MMHeadDTO.ToStoreId = DumpInvoiceDTOs[i].TOSTOREID;
                                MMHeadDTO.ToStoreCode = Convert.ToString(csv[k]);
                            }
                            // The tax transaction type is also used as the duty transaction type.
                            if (headers[k].ToString().ToLower() == "taxtype")
                            {
                                MMHeadDTO.TaxTransactionTypeId = DumpInvoiceDTOs[i].TRANSACTIONTYPEID;
                                MMHeadDTO.DutyTransactionTypeId = MMHeadDTO.TaxTransactionTypeId;
                                MMHeadDTO.TaxTransactionTypeCode = Convert.ToString(csv[k]);
                            }
                            if (headers[k].ToString().ToLower() == "cod")
                            {
                                MMHeadDTO.MMHeadCODAmount = Convert.ToDouble(csv[k]);
                            }

                            // A blank payment mode leaves the default. An unknown word throws with
                            // the zero-based record index in the message, so 'cheque' on the first
                            // data record reports row number 0.
                            if (headers[k].ToString().ToLower() == "paymentmode")
                            {

                                if (Convert.ToString(csv[k]) != "")
                                {
                                    if (Convert.ToString(csv[k]).ToLower() == "cash")
                                    {
                                        MMHeadDTO.MMHeadModeOfPayment = (byte)MMModeOfPayment.Cash;
                                    }
                                    else if (Convert.ToString(csv[k]).ToLower() == "credit")
                                    {
                                        MMHeadDTO.MMHeadModeOfPayment = (byte)MMModeOfPayment.Credit;
                                    }
                                    else if (Convert.ToString(csv[k]).ToLower() == "counter")
                                    {
                                        MMHeadDTO.MMHeadModeOfPayment = (byte)MMModeOfPayment.Counter;
                                    }
                                    else if (Convert.ToString(csv[k]).ToLower() == "lc")
                                    {
                                        MMHeadDTO.MMHeadModeOfPayment = (byte)MMModeOfPayment.LC;
                                    }
                                    else if (Convert.ToString(csv[k]).ToLower() == "boe")
                                    {
                                        MMHeadDTO.MMHeadModeOfPayment = (byte)MMModeOfPayment.BOE;
                                    }
                                    else if (Convert.ToString(csv[k]).ToLower() == "eft")
                                    {
                                        MMHeadDTO.MMHeadModeOfPayment = (byte)MMModeOfPayment.EFT;
                                    }
                                    else
                                    {
                                        throw new FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("PaymentMode is not found for row number " + i.ToString() + " Existing Type should be (0-Cash,1-Credit, 2-Counter 3-LC,4-BOE,5-EFT)");
                                    }
                                }
                            }

                            if (headers[k].ToString().ToLower() == "headerallocationname")
                            {

                                // The allocation id comes from the dump row, where a blank name
                                // was compared as 'NONE' and unmatched ones read back as -1.
                                if (csv[k] != null)
                                {

                                    MMHeadDTO.AllocationId = DumpInvoiceDTOs[i].HEADERALLOCATIONID;
                                }
                            }

                            if (headers[k].ToString().ToLower() == "detailallocationname")
                            {



                                if (csv[k] != null)
                                {

                                    MMDetailDTO.AllocationId = DumpInvoiceDTOs[i].DETAILALLOCATIONID;
                                }
                            }

                            // These detail defaults come from the dump row and are rewritten on
                            // every column pass.
                            MMDetailDTO.MMDetailProductDescription = DumpInvoiceDTOs[i].ItemParticulars;
                            MMDetailDTO.TransactionRateUOMId = DumpInvoiceDTOs[i].PurchaseUOMId;
                            MMDetailDTO.TransactionUOMId = DumpInvoiceDTOs[i].PurchaseUOMId;
                            MMDetailDTO.InterOUId = DumpInvoiceDTOs[i].InterOuId;


                            if (headers[k].ToString().ToLower() == "mrp")
                            {

                                if (Convert.ToString(csv[k]) != "")
                                {
                                    MMDetailDTO.MMDetailMRPRate = Convert.ToDouble(csv[k]);
                                }
                            }


                            if (headers[k].ToString().ToLower() == "billvalue")
                            {

                                if (Convert.ToString(csv[k]) != "")
                                {

                                    MMHeadDTO.MMHeadBillValue = Convert.ToDouble(csv[k]);
                                }
                            }

                            if (headers[k].ToString().ToLower() == "paymentterm")
                            {
                                MMHeadDTO.PaymentTermId = DumpInvoiceDTOs[i].PaymentTermId;
                            }
                            if (headers[k].ToString().ToLower() == "route")
                            {
                                MMHeadDTO.RouteId = DumpInvoiceDTOs[i].RouteId;
                            }

                            if (headers[k].ToString().ToLower() == "incharge")
                            {
                                MMHeadDTO.InchargeId = DumpInvoiceDTOs[i].InchargeId;
                            }



                            // SlNo is parsed as Int16, so values outside -32768..32767 or
                            // non-numeric text throw.
                            if (headers[k].ToString().ToLower() == "slno")
                            {
                                MMDetailDTO.MMDetailSlNo = Convert.ToInt16(csv[k]);
                            }
                            // Uses the charge ids last seen on a type column, which may belong to
                            // an earlier record when this record has no type column.
                            MMHeadDTO.MMHeadDocumentChargesId = OtherChargeId;
                            MMDetailDTO.MMDetailDetailChargesId = AdditionalChargeId;


                            // A value that fails to parse leaves -1, which is still assigned. Only
                            // an explicit 0 leaves the line's allocation untouched. For example,
                            // "abc" gives -1, "0" is skipped and "7" gives 7.
                            if (headers[k].ToString().ToLower() == "allocationid")
                            {
                                int AllocationId = -1;
                                try
                                {
                                    AllocationId = Convert.ToInt32(csv[k]);
                                }
                                catch
                                {
                                }
                                if (AllocationId != 0)
                                {
                                    MMDetailDTO.AllocationId = AllocationId;
                                }

                            }
                            // I, O and W in any case map to stock post types 1, 2 and 3. A blank
                            // value throws with the zero-based record index, and any other letter
                            // leaves the default.
                            if (headers[k].ToString().ToLower() == "stocktype")
                            {
                                string StockType = Convert.ToString(csv[k]);
                                if (StockType == "")
                                {
                                    throw new FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("Check Type for  Column for row number " + i.ToString());
                                }
                                if (StockType.ToLower() == "i")
                                {
                                    MMDetailDTO.MMDetailStockPostType = 1;
                                }
                                if (StockType.ToLower() == "o")
                                {
                                    MMDetailDTO.MMDetailStockPostType = 2;
                                }
                                if (StockType.ToLower() == "w")
                                {
                                    MMDetailDTO.MMDetailStockPostType = 3;

                                }
                            }


                            // The item column brings the item id, the stock-posting flag, the
                            // resolved account id and code, and the row's store.
                            if (headers[k].ToString().ToLower() == "itemcode")
                            {

                                MMDetailDTO.ItemId = DumpInvoiceDTOs[i].ITEMID;

                                MMDetailDTO.ItemIsStockPosting = Convert.ToByte(DumpInvoiceDTOs[i].ISSTOCKPOSTING);


                                MMDetailDTO.ItemCode = Convert.ToString(csv[k]);
                                MMDetailDTO.AccountId = DumpInvoiceDTOs[i].ACCOUNTID;

                                MMDetailDTO.AccountCode = DumpInvoiceDTOs[i].ACCOUNTCODE;
                                MMDetailDTO.StoreId = DumpInvoiceDTOs[i].STOREID;

                            }
                            if (headers[k].ToString().ToLower() == "itemname")
                            {

                                MMDetailDTO.ItemName = Convert.ToString(csv[k]);
                            }
                            if (headers[k].ToString().ToLower() == "skucode")
                            {
                                MMDetailDTO.SKUId = DumpInvoiceDTOs[i].SKUID;
                            }
                            if (headers[k].ToString().ToLower() == "stockuom")
                            {
                                MMDetailDTO.TransactionUOMId = DumpInvoiceDTOs[i].StockUomId;
                            }
                            if (headers[k].ToString().ToLower() == "packcode")
                            {
                                MMDetailDTO.PackId = DumpInvoiceDTOs[i].PackId;
                            }
                            if (headers[k].ToString().ToLower() == "costcenter" || headers[k].ToString().ToLower() == "costcentername")
                            {
                                MMDetailDTO.CostCenterId = DumpInvoiceDTOs[i].COSTCENTERID;
                            }
                            if (headers[k].ToString().ToLower() == "l1")
                            {
                                MMDetailDTO.L1Id = DumpInvoiceDTOs[i].L1ID;
                            }
                            if (headers[k].ToString().ToLower() == "l2")
                            {
                                MMDetailDTO.L2Id = DumpInvoiceDTOs[i].L2ID;
                            }
                            if (headers[k].ToString().ToLower() == "l3")
                            {
                                MMDetailDTO.L3Id = DumpInvoiceDTOs[i].L3ID;
                            }
                            if (headers[k].ToString().ToLower() == "l4")
                            {
                                MMDetailDTO.L4Id = DumpInvoiceDTOs[i].L4ID;
                            }
                            if (headers[k].ToString().ToLower() == "l5")
                            {
                                MMDetailDTO.L5Id = DumpInvoiceDTOs[i].L5ID;
                            }
                            // One quantity value fills all four quantity fields, and the weights
                            // are quantity times the item weight. For example, 10 units of weight
                            // 0.5 give a net and gross weight of 5.
                            if (headers[k].ToString().ToLower() == "quantity")
                            {
                                MMDetailDTO.MMDetailGoodQuantity = Convert.ToDouble(csv[k]);
                                MMDetailDTO.MMDetailTransactionActualQuantity = Convert.ToDouble(csv[k]);
                                MMDetailDTO.MMDetailActualQuantity = Convert.ToDouble(csv[k]);
                                MMDetailDTO.MMDetailTransactionQuantity = Convert.ToDouble(csv[k]);
                                MMDetailDTO.MMDetailItemNetWeight = MMDetailDTO.MMDetailGoodQuantity * Convert.ToDouble(DumpInvoiceDTOs[i].ITEMWEIGHT);
                                MMDetailDTO.MMDetailItemGrossWeight = MMDetailDTO.MMDetailGoodQuantity * Convert.ToDouble(DumpInvoiceDTOs[i].ITEMWEIGHT);
                            }

                            if (headers[k].ToString().ToLower() == "currency" || headers[k].ToString().ToLower() == "currencycode")
                            {
                                // A currency that did not resolve, read back as -1, leaves the
                                // header currency at the branch currency.
                                if (DumpInvoiceDTOs[i].CURRENCYID != -1)
                                {
                                    MMDetailDTO.TransactionCurrencyId = DumpInvoiceDTOs[i].CURRENCYID;
                                    MMHeadDTO.CurrencyId = DumpInvoiceDTOs[i].CURRENCYID;

                                }
                            }
                            if (headers[k].ToString().ToLower() == "rejectedquantity")
                            {
                                MMDetailDTO.MMDetailRejectedQuantity = Convert.ToDouble(csv[k]);
                            }
                            if (headers[k].ToString().ToLower() == "reworkquantity")
                            {
                                MMDetailDTO.MMDetailReworkQuantity = Convert.ToDouble(csv[k]);
                            }
                            if (headers[k].ToString().ToLower() == "otherquantity")
                            {
                                MMDetailDTO.MMDetailOtherQuantity = Convert.ToDouble(csv[k]);
                            }
                            // This is copied on every pass, so the line ends with the header's
                            // final conversion rate.
                            MMDetailDTO.MMDetailTransactionCurrencyConversion = MMHeadDTO.MMHeadCurrencyConversion;
                            // The foreign-currency rate is converted with the header's conversion
                            // and rounded to two decimals. For example, 4 × 1.2571 = 5.0284 gives
                            // a rate of 5.03, and the rate conversion is fixed at 1.
                            if (headers[k].ToString().ToLower() == "rate")
                            {
                                MMDetailDTO.MMDetailRateFC = Convert.ToDouble(csv[k]);
                                MMDetailDTO.MMDetailRate = Math.Round(MMDetailDTO.MMDetailRateFC * MMHeadDTO.MMHeadCurrencyConversion, 2);
                                MMDetailDTO.MMDetailTransactionRate = MMDetailDTO.MMDetailRate;

                                MMDetailDTO.MMDetailRateConversion = 1;

                            }
                            if (headers[k].ToString().ToLower() == "isfree")
                            {

                                if (Convert.ToString(csv[k]) != "")
                                {
                                    MMDetailDTO.MMDetailIsFree = Convert.ToByte(csv[k]);
                                }
                            }

                            // Three header spellings are accepted. The converted basic value is
                            // rounded to two decimals like the rate.
                            if (headers[k].ToString().ToLower() == "basic value" || headers[k].ToString().ToLower() == "basicvalue" || headers[k].ToString().ToLower() == "basic")
                            {

                                MMDetailDTO.MMDetailItemBasicValueFC = Convert.ToDouble(csv[k]);
                                MMDetailDTO.MMDetailItemBasicValue = Math.Round(Convert.ToDouble(MMDetailDTO.MMDetailItemBasicValueFC) * MMHeadDTO.MMHeadCurrencyConversion, 2);

                            }
                            if (headers[k].ToString().ToLower() == "deliveryou")
                            {
                                MMDetailDTO.DeliveryOuId = DumpInvoiceDTOs[i].DELIVERYOUID;
                            }

                            // A blank delivery type defaults to 1, and any other text must parse
                            // as a byte.
                            if (headers[k].ToString().ToLower() == "deliverytype" || headers[k].ToString().ToLower() == "deltype")
                            {

                                string DeliveryType = Convert.ToString(csv[k]);
                                if (DeliveryType == "")
                                {
                                    MMDetailDTO.MMDetailDeliveryType = 1;
                                }
                                else
                                {
                                    MMDetailDTO.MMDetailDeliveryType = Convert.ToByte(DeliveryType);
                                }
                            }
                            if (headers[k].ToString().ToLower() == "deliverydate" || headers[k].ToString().ToLower() == "deldate")
                            {

                                string DeliveryDate = Convert.ToString(csv[k]);
                                // A blank delivery date falls back to the record's date column,
                                // and the plan date always copies the required date.
                                if (DeliveryDate == "")
                                {
                                    for (int p = 0; p < fieldCount; p++)
                                    {

                                        if (headers[p].ToString().ToLower() == "date")
                                        {
                                            MMDetailDTO.MMDetailRequiredDeliveryDate = Convert.ToDateTime(csv[p]);


                                        }


                                    }

                                }
                                else
                                {
                                    MMDetailDTO.MMDetailRequiredDeliveryDate = Convert.ToDateTime(csv[k]);
                                }
                                MMDetailDTO.MMDetailPlanDeliveryDate = MMDetailDTO.MMDetailRequiredDeliveryDate;

                            }
                            if (headers[k].ToString().ToLower() == "deliverytime" || headers[k].ToString().ToLower() == "deltime")
                            {
                                string DeliveryTime = Convert.ToString(csv[k]);
                                if (DeliveryTime == "")
                                {
                                    // A blank delivery time takes the current time as minutes
                                    // since midnight. For example, 14:30 gives 14 × 60 + 30 = 870.
                                    MMDetailDTO.DeliveryTime = Convert.ToInt16(DateTime.Now.Hour * 60 + DateTime.Now.Minute);

                                }
                                else
                                {
                                    // Non-blank times are converted by Timecalulation, which also
                                    // receives the record index.
                                    MMDetailDTO.DeliveryTime = Timecalulation(DeliveryTime, i);
                                }

                            }
                            if (headers[k].ToString().ToLower() == "deliveryinstructions" || headers[k].ToString().ToLower() == "delinstrns")
                            {
                                MMHeadDTO.MMHeadDeliveryInstructions = Convert.ToString(csv[k]);
                            }
                            if (headers[k].ToString().ToLower() == "batchslno")
                            {
                                string BatchNumber = Convert.ToString(csv[k]);
                                // Exclamation marks are removed from batch numbers, so !B001
                                // becomes B001.
                                BatchNumber = BatchNumber.Replace("!", "");
                                MMDetailDTO.MMDetailBatchNumber = BatchNumber;
                            }
                            if (headers[k].ToString().ToLower() == "specialinstructions")
                            {
                                MMDetailDTO.MMDetailQualityRemarks = Convert.ToString(csv[k]);
                            }
                            if (headers[k].ToString().ToLower() == "itemremarks" || headers[k].ToString().ToLower() == "itremarks")
                            {
                                MMDetailDTO.MMDetailRemarks = Convert.ToString(csv[k]);

                            }
                            if (headers[k].ToString().ToLower() == "status")
                            {

                                // A status that is not a valid byte becomes 0, and 0 is later
                                // turned into Verified when totals are computed.
                                try
                                {
                                    MMHeadDTO.MMHeadStatus = Convert.ToByte(csv[k]);
                                }
                                catch (Exception)
                                {
                                    MMHeadDTO.MMHeadStatus = 0;

                                }


                            }
                            if (headers[k].ToString().ToLower() == "agreementnumber")
                            {

                                MMHeadDTO.AgreementNumber = Convert.ToString(csv[k]);
                            }

                            if (headers[k].ToString().ToLower() == "buybackslno")
                            {
                                if (Convert.ToString(csv[k]) != "")
                                {
                                    // The buyback serial number is parsed as Int16 only when the
                                    // cell is non-empty.
                                    MMDetailDTO.BuyBackForSlNo = Convert.ToInt16(Convert.ToString(csv[k]));
                                }
                            }
                            if (headers[k].ToString().ToLower() == "buybackitem")
                            {

                                if (Convert.ToString(csv[k]) != "")
                                {
                                    // The buyback item is searched by case-insensitive ITEMCODE
                                    // among all dump rows of this file, and the first match's
                                    // ITEMID is used. An item code that no record in the file
                                    // carries throws.
                                    var ItemCodeExisting = DumpInvoiceDTOs.FindAll(delegate (DumpInvoiceDTO dto) { return dto.ITEMCODE.ToLower() == Convert.ToString(csv[k]).ToLower(); });

                                    if (ItemCodeExisting.Count > 0)
                                    {
                                        MMDetailDTO.BuyBackForItem = ItemCodeExisting[0].ITEMID;
                                    }
                                    else
                                    {

                                        throw new FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("Buyback Item code>>" + Convert.ToString(csv[k]) + "  is not found in the Itemcode List");
                                    }

                                }
                            }
                            // The warranty item and SKU ids from the dump row are written on every
                            // pass, whether or not the file has warranty columns.
                            MMDetailDTO.WarrantyItemId = DumpInvoiceDTOs[i].WARRANTYITEMID;
                            MMDetailDTO.WarrantySKUId = DumpInvoiceDTOs[i].WARRANTYSKUID;



                            if (headers[k].ToString().ToLower() == "warrantycomprehensiveto")
                            {
                                MMDetailDTO.WarrantyComprehensiveTo = Convert.ToDateTime(csv[k]);

                            }
                            if (headers[k].ToString().ToLower() == "warrantywarrantyfrom")
                            {
                                MMDetailDTO.WarrantyWarrantyFrom = Convert.ToDateTime(csv[k]);

                            }
                            if (headers[k].ToString().ToLower() == "warrantywarrantyto")
                            {
                                MMDetailDTO.WarrantyWarrantyTo = Convert.ToDateTime(csv[k]);

                            }
                            if (headers[k].ToString().ToLower() == "warrantyewnumber")
                            {
                                MMDetailDTO.WarrantyEwNumber = Convert.ToString(csv[k]);

                            }
                            if (headers[k].ToString().ToLower() == "warrantyewmonths")
                            {
                                MMDetailDTO.WarrantyEwMonths = Convert.ToDouble(csv[k]);

                            }

                            if (headers[k].ToString().ToLower() == "warrantyextendedfrom")
                            {
                                MMDetailDTO.WarrantyExtendedFrom = Convert.ToDateTime(csv[k]);

                            }
                            if (headers[k].ToString().ToLower() == "warrantyextendedto")
                            {
                                MMDetailDTO.WarrantyExtendedTo = Convert.ToDateTime(csv[k]);

                            }
                            if (headers[k].ToString().ToLower() == "warrantyquantity")
                            {
                                MMDetailDTO.WarrantyQuantity = Convert.ToDouble(csv[k]);

                            }
                            if (headers[k].ToString().ToLower() == "warrantycomprehensivemonths")
                            {
                                MMDetailDTO.WarrantyComprehensiveMonths = Convert.ToDouble(csv[k]);

                            }
                            if (headers[k].ToString().ToLower() == "warrantynoncomprehensivemonths")
                            {

                                MMDetailDTO.WarrantyNonComprehensiveMonths = Convert.ToDouble(csv[k]);

                            }




                            if (headers[k].ToString().ToLower() == "exwbiztransactiontypecode")
                            {
                                MMDetailDTO.EXWBizTransactionTypeCode = Convert.ToString(csv[k]);

                            }
                            if (headers[k].ToString().ToLower() == "exwitemcode")
                            {
                                MMDetailDTO.EXWItemCode = Convert.ToString(csv[k]);

                            }
                            if (headers[k].ToString().ToLower() == "exwskucode")
                            {
                                MMDetailDTO.EXWSKUCode = Convert.ToString(csv[k]);

                            }
                            if (headers[k].ToString().ToLower() == "exwdocumentnumber")
                            {
                                MMDetailDTO.EXWDocumentNumber = Convert.ToString(csv[k]);

                            }
                            if (headers[k].ToString().ToLower() == "exwlotnumber")
                            {
                                MMDetailDTO.EXWLotNumber = Convert.ToString(csv[k]);
                                // Exclamation marks are removed from lot numbers the same way as
                                // from batch numbers.
                                if (MMDetailDTO.EXWLotNumber != null)
                                {
                                    MMDetailDTO.EXWLotNumber = MMDetailDTO.EXWLotNumber.Replace("!", "");
                                }
                            }
                            // This is reached only on the last column, so every field of the
                            // record has been read by now.
                            if (k == fieldCount - 1)
                            {

                                ///ASSIGN QTY
                                double TotalQty = MMDetailDTO.MMDetailGoodQuantity + MMDetailDTO.MMDetailRejectedQuantity + MMDetailDTO.MMDetailReworkQuantity + MMDetailDTO.MMDetailOtherQuantity;
                                // The line's transaction and actual quantities are the sum of
                                // good, rejected, rework and other quantities. For example, 10 + 2
                                // + 1 + 0 gives 13, while MMDetailGoodQuantity stays 10.
                                MMDetailDTO.MMDetailTransactionActualQuantity = TotalQty;
                                MMDetailDTO.MMDetailActualQuantity = TotalQty;
                                MMDetailDTO.MMDetailTransactionQuantity = TotalQty;
                                // Without a basic value column, the basic value is the good
                                // quantity times the rate. For example, 10 × 5.03 gives 50.3.
                                if (MMDetailDTO.MMDetailItemBasicValue == 0)
                                {
                                    MMDetailDTO.MMDetailItemBasicValue = MMDetailDTO.MMDetailGoodQuantity * MMDetailDTO.MMDetailRate;
                                }
                                // The header charges are computed for every record, and the
                                // returned header replaces the current one. Only the first
                                // record's header survives as the document header.
                                MMHeadDTO = AssignHeaderCharges(OtherChargeId, MMHeadDTO, DumpInvoiceDTOs[i].OUCURRENCYID,
                  DumpInvoiceDTOs[i].PARTYBRANCHCURRENCYID
                  , csv, fieldCount, headers, _GenericLazyLoadingFrameDAL, LoginDTO);
                                MMDetailDTO = AssignDetailCharges(AdditionalChargeId, MMHeadDTO, DumpInvoiceDTOs[i].OUCURRENCYID,
              DumpInvoiceDTOs[i].PARTYBRANCHCURRENCYID, MMDetailDTO, csv, fieldCount, headers, _GenericLazyLoadingFrameDAL, LoginDTO);


                                // The document key is number, working OU, working period and
                                // transaction type. The OU and period come from LoginDTO, which
                                // this record's first pass may have just changed.
                                var modifiedData = MMHeadDTOs.FindAll(delegate (TalraVia.DTO.MMHead.MMHeadDTO dto) { return dto.MMHeadNumber == DocumentNumber && dto.OUId == LoginDTO.WorkOUId && dto.MMHeadPeriodId == LoginDTO.WorkPeriodId && dto.BizTransactionTypeId == BizTransactionTypeId; });

                                if (modifiedData.Count == 0)
                                {


                                    // For the first record of a document, its header becomes the
                                    // document header and is also appended to FinalMMHeadDTOs.
                                    // Both lists then hold the same object, so details added later
                                    // appear in both.
                                    MMHeadDTOs.Add(MMHeadDTO);

                                    var modifiedData1 = MMHeadDTOs.FindAll(delegate (TalraVia.DTO.MMHead.MMHeadDTO dto) { return dto.MMHeadNumber == DocumentNumber && dto.OUId == LoginDTO.WorkOUId && dto.MMHeadPeriodId == LoginDTO.WorkPeriodId && dto.BizTransactionTypeId == BizTransactionTypeId; });

                                    modifiedData1[0].MMDetailArray.Add(MMDetailDTO);

                                    FinalMMHeadDTOs.Add(modifiedData1[0]);

                                }
                                else
                                {
                                    // Later records of the same document only contribute their
                                    // detail line, and their own header values are discarded.
                                    var modifiedData1 = MMHeadDTOs.FindAll(delegate (TalraVia.DTO.MMHead.MMHeadDTO dto) { return dto.MMHeadNumber == DocumentNumber && dto.OUId == LoginDTO.WorkOUId && dto.MMHeadPeriodId == LoginDTO.WorkPeriodId && dto.BizTransactionTypeId == BizTransactionTypeId; });

                                    modifiedData1[0].MMDetailArray.Add(MMDetailDTO);
                                }
                            }



                        }
                        i++;
                    }
                }




                List<TalraVia.DTO.Lot.LotDTO> NewLotDTOs = new List<TalraVia.DTO.Lot.LotDTO>();

                // The distinct lots are gathered across all documents before the batch grids are
                // assigned.
                NewLotDTOs = FindDistinctLot(FinalMMHeadDTOs, LoginDTO, _GenericLazyLoadingFrameDAL);




                for (int i = 0; i < FinalMMHeadDTOs.Count; i++)
                {
                    // Documents whose transaction type is in the cached list use the fast
                    // assignment with the cached items and lots. Others fall back to
                    // AssignBatchGrid with only the type id.
                    var BIZTransactionTypeFastDTOs = BIZTransactionTypeDTOs.FindAll(delegate (BIZTransactionTypeDTO DTO3) { return DTO3.BIZTransactionTypeId == FinalMMHeadDTOs[i].BizTransactionTypeId; });
                    if (BIZTransactionTypeFastDTOs.Count > 0)
                    {
                        FinalMMHeadDTOs[i] = Invoice.AssignBatchGridFastNew(FinalMMHeadDTOs[i], BIZTransactionTypeFastDTOs[0], ItemDTOs, NewLotDTOs, LoginDTO, _GenericLazyLoadingFrameDAL);
                    }
                    else
                    {
                        FinalMMHeadDTOs[i] = Invoice.AssignBatchGrid(FinalMMHeadDTOs[i], FinalMMHeadDTOs[i].BizTransactionTypeId, LoginDTO);
                    }
                }



                //Combine the detail lines having the same item, SKU, stock type, rate and delivery type



                for (int jj = 0; jj < FinalMMHeadDTOs.Count; jj++)
                {
                    // Works on a list copy of the detail array, and the combined list replaces the
                    // array at the end.
                    var TempMMHeads = CommonFunction.ConvertILisTToList<MMDetailDTO>(FinalMMHeadDTOs[jj].MMDetailArray);
                    // The first line of each group is kept as the representative, so fields that
                    // are not summed below, such as remarks and dates, come from that line.
                    List<MMDetailDTO> MMDetailDTOUnique = TempMMHeads.GroupBy(Current => new { Current.ItemId, Current.SKUId, Current.MMDetailStockPostType, Current.MMDetailRate, Current.MMDetailDeliveryType })
         .Select(EmployeeRecords => EmployeeRecords.First()).ToList();

                    List<MMDetailDTO> FinalMMDetailDTOs = new List<MMDetailDTO>();
                    for (int Count = 0; Count < MMDetailDTOUnique.Count; Count++)
                    {
                        // Collects every line with the same five key values as the representative,
                        // the representative included.
                        var LotDTB = TempMMHeads.FindAll(delegate (TalraVia.DTO.MMHead.MMDetailDTO DTO) { return DTO.ItemId == MMDetailDTOUnique[Count].ItemId && DTO.SKUId == MMDetailDTOUnique[Count].SKUId && DTO.MMDetailStockPostType == MMDetailDTOUnique[Count].MMDetailStockPostType && DTO.MMDetailRate == MMDetailDTOUnique[Count].MMDetailRate && DTO.MMDetailDeliveryType == MMDetailDTOUnique[Count].MMDetailDeliveryType; });
                        // Sums are accumulated as decimal and converted back to double once. For
                        // example, two lines of 4 and 6 at the same rate become one line of 10
                        // that carries both lines' lot details.
                        decimal GoodQuantityNew = 0;
                        decimal MMDetailTransactionActualQuantity = 0;
                        decimal MMDetailActualQuantity = 0;
                        decimal MMDetailTransactionQuantity = 0;
                        decimal MMDetailItemBasicValue = 0;
                        decimal MMDetailItemBasicValueFC = 0;
                        decimal MMDetailItemNetWeightNew = 0;
                        decimal MMDetailItemGrossWeightNew = 0;

                        var LotDetailDTOs = new List<TalraVia.DTO.LotDetail.LotDetailDTO>();

                        for (int Countj = 0; Countj < LotDTB.Count; Countj++)
                        {
                            GoodQuantityNew = GoodQuantityNew + Convert.ToDecimal(LotDTB[Countj].MMDetailGoodQuantity);

                            MMDetailTransactionActualQuantity = MMDetailTransactionActualQuantity + Convert.ToDecimal(LotDTB[Countj].MMDetailTransactionActualQuantity);

                            MMDetailActualQuantity = MMDetailActualQuantity + Convert.ToDecimal(LotDTB[Countj].MMDetailActualQuantity);

                            MMDetailTransactionQuantity = MMDetailTransactionQuantity + Convert.ToDecimal(LotDTB[Countj].MMDetailTransactionQuantity);
                            MMDetailItemNetWeightNew = MMDetailItemNetWeightNew + Convert.ToDecimal(LotDTB[Countj].MMDetailItemNetWeight);
                            MMDetailItemGrossWeightNew = MMDetailItemGrossWeightNew + Convert.ToDecimal(LotDTB[Countj].MMDetailItemGrossWeight);

                            MMDetailItemBasicValue = MMDetailItemBasicValue + Convert.ToDecimal(LotDTB[Countj].MMDetailItemBasicValue);
                            MMDetailItemBasicValueFC = MMDetailItemBasicValueFC + Convert.ToDecimal(LotDTB[Countj].MMDetailItemBasicValueFC);


                            // The lot details of all grouped lines are concatenated in line order.
                            for (int h = 0; h < LotDTB[Countj].MMLotDetailArray.Count; h++)
                            {

                                LotDetailDTOs.Add(LotDTB[Countj].MMLotDetailArray[h]);
                            }
                        }



                        MMDetailDTOUnique[Count].MMDetailGoodQuantity = Convert.ToDouble(GoodQuantityNew);
                        MMDetailDTOUnique[Count].MMDetailTransactionActualQuantity = Convert.ToDouble(MMDetailTransactionActualQuantity);
                        MMDetailDTOUnique[Count].MMDetailActualQuantity = Convert.ToDouble(MMDetailActualQuantity);
                        MMDetailDTOUnique[Count].MMDetailTransactionQuantity = Convert.ToDouble(MMDetailTransactionQuantity);
                        MMDetailDTOUnique[Count].MMLotDetailArray = LotDetailDTOs;
                        // Each combined line takes the header currency, which may differ from a
                        // currency set on an individual line.
                        MMDetailDTOUnique[Count].TransactionCurrencyId = FinalMMHeadDTOs[jj].CurrencyId;
                        MMDetailDTOUnique[Count].MMDetailItemBasicValue = Convert.ToDouble(MMDetailItemBasicValue);
                        MMDetailDTOUnique[Count].MMDetailItemBasicValueFC = Convert.ToDouble(MMDetailItemBasicValueFC);
                        MMDetailDTOUnique[Count].MMDetailItemNetWeight = Convert.ToDouble(MMDetailItemNetWeightNew);
                        MMDetailDTOUnique[Count].MMDetailItemGrossWeight = Convert.ToDouble(MMDetailItemGrossWeightNew);

                        FinalMMDetailDTOs.Add(MMDetailDTOUnique[Count]);
                    }

                    FinalMMHeadDTOs[jj].MMDetailArray = FinalMMDetailDTOs;
                }

                // After merging, the concatenated lot details are renumbered from 1. For example,
                // lists of two and one entries become 1, 2, 3.
                for (int jj = 0; jj < FinalMMHeadDTOs.Count; jj++)
                {
                    for (int i = 0; i < FinalMMHeadDTOs[jj].MMDetailArray.Count; i++)
                    {
                        if (FinalMMHeadDTOs[jj].MMDetailArray[i].MMLotDetailArray != null)
                        {

                            for (int k = 0; k < FinalMMHeadDTOs[jj].MMDetailArray[i].MMLotDetailArray.Count; k++)
                            {
                                FinalMMHeadDTOs[jj].MMDetailArray[i].MMLotDetailArray[k].LotDetailSlNo = Convert.ToInt16(k + 1);
                            }
                        }
                    }
                }

                for (int jj = 0; jj < FinalMMHeadDTOs.Count; jj++)
                {
                    // Detail charges are valued before header charges for each document, using the
                    // header currency.
                    FinalMMHeadDTOs[jj] = AssignValueToChargeDetail(FinalMMHeadDTOs[jj],
  FinalMMHeadDTOs[jj].CurrencyId, LoginDTO, _GenericLazyLoadingFrameDAL);
                    FinalMMHeadDTOs[jj] = AssignValueToChargeHeader(FinalMMHeadDTOs[jj],
  FinalMMHeadDTOs[jj].CurrencyId, LoginDTO, _GenericLazyLoadingFrameDAL);
                }
                _GenericLazyLoadingFrameDAL.Commit();


                // Header totals are summed from the combined lines.
                for (int k = 0; k < FinalMMHeadDTOs.Count; k++)
                {
                    decimal ActualQuantity = 0;
                    decimal MMDetailItemBasicValue = 0;
                    decimal MMDetailItemBasicValueFC = 0;
                    decimal MMDetailItemNetCost = 0;
                    decimal MMDetailItemGrossValue = 0;
                    decimal MMDetailItemNetValue = 0;
                    decimal MMDetailItemNetValueFC = 0;
                    for (int i = 0; i < FinalMMHeadDTOs[k].MMDetailArray.Count; i++)
                    {
                        ActualQuantity = ActualQuantity + Convert.ToDecimal(FinalMMHeadDTOs[k].MMDetailArray[i].MMDetailActualQuantity);

                        MMDetailItemBasicValue = MMDetailItemBasicValue + Convert.ToDecimal(FinalMMHeadDTOs[k].MMDetailArray[i].MMDetailItemBasicValue);
                        MMDetailItemBasicValueFC = MMDetailItemBasicValueFC + Convert.ToDecimal(FinalMMHeadDTOs[k].MMDetailArray[i].MMDetailItemBasicValueFC);

                        MMDetailItemNetCost = MMDetailItemNetCost + Convert.ToDecimal(FinalMMHeadDTOs[k].MMDetailArray[i].MMDetailItemNetCost);

                        MMDetailItemGrossValue = MMDetailItemGrossValue + Convert.ToDecimal(FinalMMHeadDTOs[k].MMDetailArray[i].MMDetailItemGrossValue);
                        MMDetailItemNetValue = MMDetailItemNetValue + Convert.ToDecimal(FinalMMHeadDTOs[k].MMDetailArray[i].MMDetailItemNetValue);
                        MMDetailItemNetValueFC = MMDetailItemNetValueFC + Convert.ToDecimal(FinalMMHeadDTOs[k].MMDetailArray[i].MMDetailItemNetValueFC);

                    }
                    FinalMMHeadDTOs[k].MMHeadTotalQuantity = Convert.ToDouble(ActualQuantity);
                    FinalMMHeadDTOs[k].MMHeadTotalItemBasicValue = Convert.ToDouble(MMDetailItemBasicValue);
                    FinalMMHeadDTOs[k].MMHeadTotalItemBasicValueFC = Convert.ToDouble(MMDetailItemBasicValueFC);
                    FinalMMHeadDTOs[k].MMHeadCostValue = Convert.ToDouble(MMDetailItemNetCost);
                    FinalMMHeadDTOs[k].MMHeadTotalItemGrossValue = Convert.ToDouble(MMDetailItemGrossValue);
                    // The net value adds the header's plus charges and subtracts its minus
                    // charges. For example, 100 + 5 − 2 gives 103, and the FC total follows the
                    // same formula.
                    FinalMMHeadDTOs[k].MMHeadTotalNetValue = (Convert.ToDouble(MMDetailItemNetValue) + FinalMMHeadDTOs[k].MMHeadTotalOtherAmountPlus) - FinalMMHeadDTOs[k].MMHeadTotalOtherAmountMinus;
                    FinalMMHeadDTOs[k].MMHeadTotalNetValueFC = (Convert.ToDouble(MMDetailItemNetValueFC) + FinalMMHeadDTOs[k].MMHeadTotalOtherAmountPlusFC) - FinalMMHeadDTOs[k].MMHeadTotalOtherAmountMinusFC;
                    // A status still at 0, whether never set or unparsable, is saved as Verified.
                    if (FinalMMHeadDTOs[k].MMHeadStatus == 0)
                    {
                        FinalMMHeadDTOs[k].MMHeadStatus = (byte)MMHeadStatusDTO.Verified;
                    }
                }


                _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                // The highest employee id other than -1 becomes the in-charge for documents that
                // resolved none. With no rows, it stays -1.
                var AplyChangeLogENtrans = _GenericLazyLoadingFrameDAL.ExceuteSelectQuery("select MAX(Employeeid) as Employeeid from MEMPLOYEE where EMPLOYEEID<>-1", LoginDTO, -1, -1);
                int MaxEmployeeId = -1;
                if (AplyChangeLogENtrans.Count == 0)
                {

                }
                else
                {
                    MaxEmployeeId = Convert.ToInt32(AplyChangeLogENtrans[0]);
                }
                _GenericLazyLoadingFrameDAL.Commit();



                string ReferenceDocumentNumber = "";

                for (int x = 0; x < FinalMMHeadDTOs.Count; x++)
                {


                    var MMHeadDynamicoutputDTO = new MMHeadDynamicoutputDTO();


                    // Save runs under the document's own OU and period, so LoginDTO is switched
                    // before each save.
                    LoginDTO.WorkOUId = FinalMMHeadDTOs[x].OUId;
                    LoginDTO.WorkPeriodId = FinalMMHeadDTOs[x].MMHeadPeriodId;


                    ReferenceDocumentNumber = FinalMMHeadDTOs[x].MMHeadNumber;

                    if (FinalMMHeadDTOs[x].InchargeId == -1)
                    {
                        FinalMMHeadDTOs[x].InchargeId = MaxEmployeeId;
                    }


                    try
                    {
                        // Save returns the document number used to look up the posted id below.
                        string DocNumber = Invoice.Save(FinalMMHeadDTOs[x], LoginDTO);
                        _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);

                        MMHeadDynamicoutputDTO.ReferenceDocumentNumber = ReferenceDocumentNumber;
                        string sqlCommandofDocId = "select DOCUMENTID from TMMHEAD where DOCUMENTNUMBER=':documentnumber' and BIZTRANSACTIONTYPEID=:biztransactiontypeid and PERIODID=:periodid and OUID=:ouid";
                        // The number is inserted as a quoted literal with its quotes doubled, so
                        // A'B becomes A''B. A null number becomes an empty string.
                        sqlCommandofDocId = sqlCommandofDocId.Replace(":documentnumber", (DocNumber ?? "").Replace("'", "''"));
                        sqlCommandofDocId = sqlCommandofDocId.Replace(":biztransactiontypeid", FinalMMHeadDTOs[x].BizTransactionTypeId.ToString());
                        sqlCommandofDocId = sqlCommandofDocId.Replace(":periodid", FinalMMHeadDTOs[x].MMHeadPeriodId.ToString());
                        sqlCommandofDocId = sqlCommandofDocId.Replace(":ouid", FinalMMHeadDTOs[x].OUId.ToString());
                        var DocnumberandId = _GenericLazyLoadingFrameDAL.ExceuteSelectQuery(sqlCommandofDocId, LoginDTO, -1, -1);
                        if (DocnumberandId.Count > 0)
                        {
                            MMHeadDynamicoutputDTO.PostedDocumentId = Convert.ToInt32(DocnumberandId[0]);
                        }

                        // An id of 0 means no TMMHEAD row was found for the returned number.
                        // Throwing here sends DocNumber into this document's error entry through
                        // the catch below.
                        if (MMHeadDynamicoutputDTO.PostedDocumentId == 0)
                        {
                            throw new FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException(DocNumber);

                        }
                        MMHeadDynamicoutputDTO.PostedDocumentNumber = DocNumber;
                        MMHeadDynamicoutputDTO.Error = "";
                        MMHeadDynamicoutputDTOReference.Add(MMHeadDynamicoutputDTO);
                        _GenericLazyLoadingFrameDAL.Commit();
                    }
                    catch (Exception ex)
                    {
                        // A fresh entry is built so that no posted id from a partly completed try
                        // survives. The inner exception's message is preferred when there is one.
                        MMHeadDynamicoutputDTO = new MMHeadDynamicoutputDTO();
                        MMHeadDynamicoutputDTO.ReferenceDocumentNumber = ReferenceDocumentNumber;
                        if (ex.InnerException != null)
                        {
                            MMHeadDynamicoutputDTO.Error = ex.InnerException.Message;
                        }
                        else
                        {
                            MMHeadDynamicoutputDTO.Error = ex.Message;
                        }

                        MMHeadDynamicoutputDTOReference.Add(MMHeadDynamicoutputDTO);
                    }
                    finally
                    {
                        // The imported count is incremented for every attempted document, failed
                        // ones included, together with the end time.
                        SQLCommand = "UPDATE MIMPORTSTATUS set IMPORTEDDOCUMENT=IMPORTEDDOCUMENT+1,IMPORTENDDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid";
                        SummaryGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                        SQLCommand = SQLCommand.Replace(":importstatusid", ImportStatusID.ToString());
                        ApplicationConnection.Executequery(SQLCommand, LoginDTO);
                        SummaryGenericLazyLoadingFrameDAL.Commit();
                    }

                }

                // A copy of the CSV is kept in the run's log folder next to the validation log.
                System.IO.File.Copy(CSVFILEPATH, PathInsideFolder(SyncLogPath + "\\", FileName), true);


                // The JSON holds one entry per document with its reference number, posted id and
                // number, or error text.
                return CommonFunction.SerializeJosn(MMHeadDynamicoutputDTOReference);

            }
            catch (Exception ex)
            {
                // Rolls back only the sessions still held. Statements committed in earlier
                // sessions, including the resolved dump table, stay committed.
                if (_GenericLazyLoadingFrameDAL != null)
                {
                    _GenericLazyLoadingFrameDAL.Rollback();
                }
                if (SummaryGenericLazyLoadingFrameDAL != null)
                {
                    SummaryGenericLazyLoadingFrameDAL.Rollback();
                }
                // The exception is rethrown after the rollback, so the caller sees the validation
                // text or the failure.
                throw ex;
            }
            finally
            {
                try
                {
                // The dump table is dropped only once its suffix was generated, whether the import
                // succeeded or not.
                string sqlTableDelete = "DROP TABLE DUMPINVOICE:tableid";
                sqlTableDelete = sqlTableDelete.Replace(":tableid", TableID);
                if (TableID != "")
                {
                    ApplicationConnection.Executequery(sqlTableDelete, LoginDTO);
                }
                // Marks the run as finished with status 1 unless validation already set status 3.
                string sqlStatusUpdate = "UPDATE MIMPORTSTATUS set IMPORTSTATUS=1,IMPORTENDDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid and IMPORTSTATUS<>3";
                SummaryGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                sqlStatusUpdate = sqlStatusUpdate.Replace(":importstatusid", ImportStatusID.ToString());
                SummaryGenericLazyLoadingFrameDAL.ExceuteQuery(sqlStatusUpdate, LoginDTO);
                SummaryGenericLazyLoadingFrameDAL.Commit();
                Invoice = null;
                CommonFunction = null;

                // Class-level lists are cleared so that the next call does not reuse this run's
                // data.
                DumpInvoiceDTOs = null;
                ExchangeDTOs = null;
                ChargeDTOs = null;
                BIZTransactionTypeDTOs = null;
                ItemDTOs = null;
                _LogFrameDAL = null;
                CommonLogPath = "";
                PhysicalPath = "";
                Import = null;
                }
                finally
                {
                // Placed in its own finally so the mutex is released even when a cleanup statement
                // above throws.
                _sessionMutex.ReleaseMutex();
                }

            }

        }

        /// <summary>
        /// Joins BaseFolder and FileName and throws MethodNotAllowedException when the full path of
        /// the result does not lie inside the full path of BaseFolder. Both paths are normalised
        /// with Path.GetFullPath, so .. segments are resolved before the comparison, and the
        /// comparison ignores letter case.
        /// </summary>
        private static string PathInsideFolder(string BaseFolder, string FileName)
        {
            string FullBase = Path.GetFullPath(BaseFolder);
            // The separator is appended so that a sibling folder sharing the prefix does not pass.
            // For example, base C:\data\in with file ..\inbox\x.csv resolves to
            // C:\data\inbox\x.csv, which starts with C:\data\in but not with C:\data\in\.
            if (!FullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                FullBase = FullBase + Path.DirectorySeparatorChar;
            }
            string FullPath = Path.GetFullPath(BaseFolder + FileName);
            if (!FullPath.StartsWith(FullBase, StringComparison.OrdinalIgnoreCase))
            {
                throw new FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("Invalid file name " + FileName);
            }
            // Returns the plain concatenation, not the normalised full path, so callers get the
            // path in the form they built it.
            return BaseFolder + FileName;
        }


    }
}
