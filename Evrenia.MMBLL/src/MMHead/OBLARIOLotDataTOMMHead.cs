/*
 * Imports lot rows from the ERPIOLSNO table as MM head documents, either directly through
 * POST_ERP_IP_FIN_DATA or on a background task that MMHeadAsynchLotImport starts to run
 * MMHeadLotAsynch. POST_ERP_IP_FIN_DATA copies unlinked source rows into a temporary table named
 * from a GUID and fills their ids by joining master tables. It logs the results of stored
 * validation queries, then builds one MMHeadDTO per remaining row and saves each through
 * MMHeadBLL. DefineCacheForonlyOneTransaction must run before the charge and batch helpers,
 * because it fills the three list fields they read. Per-record outcomes go to IMPORT.txt in a new
 * log folder, and MMHeadLotAsynch reads that file to choose which mail to send.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.AdminDAL.DTO.Currency;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.LoggingDAL;
using Evrenia.FrameworkDAL.Poco.Event;
using TalraVia.DTO.Charge;
using TalraVia.DTO.LotDetail;
using TalraVia.DTO.MMHead;
using AsyncFunc;

namespace Evrenia.MMBLL.MMHead {
    /// <summary>
    /// Keeps lookup lists that last for one import run. A second import on the same instance
    /// replaces these lists while the first one is still reading them.
    /// </summary>
    public class OBLARIOLotDataTOMMHead {

        #region lists

        /// <summary>
        /// Charge definitions for the other and additional charge ids of the cached business
        /// transaction types. AssignHeaderCharges and AssignDetailCharges look them up by ChargeId
        /// and throw when an id is missing.
        /// </summary>
        List<ChargeDTO> ChargeDTOs = new List<ChargeDTO>();
        /// <summary>
        /// Every exchange row, newest first. The charge helpers take the first row with matching
        /// currencies dated on or before the document date, which is the latest rate up to that
        /// date.
        /// </summary>
        List<ExchangeDTO> ExchangeDTOs = new List<ExchangeDTO>();
        /// <summary>
        /// Business transaction types whose ids appear in the temporary table's BIZTYPEID column.
        /// Each head looks its type up here before AssignBatchGridFastNew attaches lot details.
        /// </summary>
        List<BIZTransactionTypeDTO> BIZTransactionTypeDTOs = new List<BIZTransactionTypeDTO>();

        #endregion

        #region Asynch

        /// <summary>
        /// Starts MMHeadLotAsynch in the background and subscribes getresultMMHead_Completed to its
        /// completion, so the outcome is only logged and never returned here.
        /// </summary>
        public bool MMHeadAsynchLotImport(LoginDTO LoginDTO) {
            LoggingDTO LogggingDTO = new LoggingDTO();
            try {
                // The flag is set on the caller's own LoginDTO, so it is still set after this
                // method returns.
                LoginDTO.IsValidationRequired = 1;//it means this event is calling from Background service so validations are required
                // Invoke the function and store its Task
                var MMHeadAsyncTask = new AsyncFunc<LoginDTO, string>(MMHeadLotAsynch);

                // Add Completed event handler
                MMHeadAsyncTask.Completed += getresultMMHead_Completed;

                LogggingDTO.Write("Calling MMHead Lot Import Event Asynchronously", FrameworkEnumDTO.LogLevel.Info, null);
                // This method returns true right after InvokeAsync. True therefore means the
                // import was started, not that any record was saved.
                MMHeadAsyncTask.InvokeAsync(LoginDTO);
                LogggingDTO.Write("Called MMHead Lot Import Event Asynchronously", FrameworkEnumDTO.LogLevel.Info, null);

                return true;
            } catch(Exception err) {
                throw err;
            }
        }

        /// <summary>
        /// Runs POST_ERP_IP_FIN_DATA, writes an event log entry in a separate DAL session, and
        /// mails IMPORT.txt from the log folder. It returns that folder path. On failure it rolls
        /// back, sends an error mail and rethrows.
        /// </summary>
        public string MMHeadLotAsynch(LoginDTO LoginDTO) {
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillEventLogDTO = new FillFrameDLLEventLogDTO();
            string RandomFolderName = "";
            string Subject = "";
            try {
                Subject = "OBLARIO LOT IMPORT";
                // POST_ERP_IP_FIN_DATA either returns the log folder or throws. When it throws,
                // control goes straight to the catch below and no event log entry is written.
                RandomFolderName = POST_ERP_IP_FIN_DATA(LoginDTO);
                // Both branches open their own session, save one event log entry and commit it.
                // They differ only in the body text, and the else branch is taken when the
                // returned folder name is empty.
                if(RandomFolderName != "") {
                    GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    // LoginDTO.WorkOUId is whatever POST_ERP_IP_FIN_DATA left in it. After a run
                    // that reached the save loop, that is the OU of the last head processed.
                    EventLogDTO EventLogDTO = FillEventLogDTO.FillEventLog(Subject + " Import Completed Successfully..", "", -1, LoginDTO.UserId,
                        "", "", Subject + " Import Completed Please check attached log", LoginDTO.MachineIP,
                        -1399999348, -1,
                        -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                    Evrenia.FrameworkDAL.Poco.Event.EventLog EventLogPOCO =
                        CommonDAL.GenericConversionDToToPoco<Evrenia.FrameworkDAL.Poco.Event.EventLog>(EventLogDTO);
                    GenericDAL.SaveWithoutEvent<EventLog>(EventLogPOCO, LoginDTO);
                    //Final Commit2
                    GenericDAL.Commit();
                } else {
                    GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    EventLogDTO EventLogDTO = FillEventLogDTO.FillEventLog(Subject + " Import Completed Successfully..", "", -1, LoginDTO.UserId,
                        "", "", Subject + " Import failed due to validation Please check attached log", LoginDTO.MachineIP,
                        -1399999348, -1,
                        -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                    Evrenia.FrameworkDAL.Poco.Event.EventLog EventLogPOCO =
                        CommonDAL.GenericConversionDToToPoco<Evrenia.FrameworkDAL.Poco.Event.EventLog>(EventLogDTO);
                    GenericDAL.SaveWithoutEvent<EventLog>(EventLogPOCO, LoginDTO);
                    //Final Commit2
                    GenericDAL.Commit();
                }

                // An empty folder name skips mailing, because there is no IMPORT.txt to attach.
                if(RandomFolderName != "") {
                    var contents = CommonDAL.GetStringFromFile(RandomFolderName + "\\IMPORT.txt");
                    // This marker must match the prefix that POST_ERP_IP_FIN_DATA writes for a
                    // failed save. A single failed record is enough to switch the mail to the
                    // error subject and event type.
                    if(contents.Contains("Record not saved for ")) {
                        // Mail errors are swallowed, so a mail problem does not turn an import
                        // whose records and event log are already committed into an exception.
                        try {
                            CommonDAL.GenerateMail(LoginDTO, Subject + " Error............", -1399999347, null, "Hi\r\n" + "PFA", RandomFolderName,
                                "");
                        } catch(Exception) {
                        }
                    } else {
                        try {
                            CommonDAL.GenerateMail(LoginDTO, Subject + " Finished", -1399999348, null, "Hi\r\n" + "PFA", RandomFolderName,
                                "");
                        } catch(Exception) {
                        }
                    }
                }
                // The path is the empty string only when the else branch above ran.
                return RandomFolderName;
            } catch(Exception Err) {
                // GenericDAL is still null when POST_ERP_IP_FIN_DATA threw before either event-log
                // session was opened, so there is nothing to roll back in that case.
                if(GenericDAL != null) {
                    GenericDAL.Rollback();
                }

                // The error mail has no attachment path. GenerateMailError has no guard here, so
                // if it throws, its exception replaces Err.
                GenerateMailError(LoginDTO, Subject + " failed to complete", -1399999347, Err, "", "");
                throw Err;
            } finally {
                GenericDAL = null;
                CommonDAL = null;
                FillEventLogDTO = null;
                RandomFolderName = null;
            }
        }

        #endregion

        #region common functions

        /// <summary>
        /// Runs the whole import synchronously and returns the path of the new log folder, which
        /// holds EFLLOTValidation.txt and IMPORT.txt. The work is split into separately committed
        /// DAL sessions: creating the temporary table, enriching it, validating and reading it,
        /// building the charges, fetching the fallback employee, and one session per saved record.
        /// Because of these commits, a failure rolls back only the session that is current at that
        /// moment.
        /// </summary>
        public string POST_ERP_IP_FIN_DATA(LoginDTO LoginDTO) {
            string Query = "";
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            IList<MMHeadEFLLOTHeadDTO> OBLARIOLotDataTOMMHead_List = null;
            List<MMHeadEFLLOTDetailDTO> OBLARIOLotDataTOMMHead_Item_List = null;
            MMHeadBLL MMHeadBLLDAL = new MMHeadBLL();
            string RandomFolderName = "";
            ILogFrameDAL Logdal = new LogFrameDAL();
            ApplicationConnection AC = new ApplicationConnection();
            string RandomID = "";
            // Becomes true only after the temporary table has been created and committed. The
            // finally block drops the table only when it is true.
            bool RoutingCheck = false;
            try {
                #region routing and checks
                // The GUID without hyphens, 32 hex characters, names the temporary table. Both
                // tableid and newid map to it, so temp:newid, TEMP:tableid and "Temp" + RandomID
                // all resolve to the same table.
                RandomID = Guid.NewGuid().ToString();
                RandomID = RandomID.Replace("-", "");
                string[] tableidList = { "tableid", "newid" };
                object[] ValueList = { RandomID, RandomID };
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Copies each source row with DOCUMENTID -1 that falls on or after the date bound
                // into a new temporary table. The id columns start at -1 and are filled by the
                // updates that follow, and a row whose lot or OU is never matched keeps -1 and is
                // dropped by the final selects. The long literal strings set the widths of the
                // item code, item name and account code columns that SELECT INTO creates.
                Query = @"SELECT ID                                                              AS ID,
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
                // ChangedByNamedParam swaps the named placeholders for RandomID. Every
                // temporary-table query goes through it before it runs.
                Query = CommonDAL.ChangedByNamedParam(Query, tableidList, ValueList);
                GenericDAL.ExceuteQuery(Query, LoginDTO, null);
                // Committed on its own so the table exists before the updates, which run in a new
                // session.
                GenericDAL.Commit();
                RoutingCheck = true;
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Matches the MRD number against contact names. Rows with no matching contact keep
                // CONTACTID -1.
                Query = @"update temp:newid 
                           set CONTACTID =MCONTACT.CONTACTID
                            from
                            MCONTACT 
                            WHERE temp:newid.MRDNO=MCONTACT.NAME  
";
                Query = CommonDAL.ChangedByNamedParam(Query, tableidList, ValueList);
                GenericDAL.ExceuteQuery(Query, LoginDTO, null);

                // LOTID is one of the two columns the final selects filter on, so a lot number
                // that is not in TLOT drops the row from the import.
                Query = @"update temp:newid 
                            set LOTID =TLOT.LOTID
                             from
                             TLOT 
                             WHERE temp:newid .LOTNUMBER=TLOT.LOTNUMBER  
";
                Query = CommonDAL.ChangedByNamedParam(Query, tableidList, ValueList);
                GenericDAL.ExceuteQuery(Query, LoginDTO, null);

                // Sets the OU and its currency from the short name. OUID is the other filter
                // column, and the business-type update below also joins on it.
                Query = @"update temp:newid 
    set OUID=MORGANIZATIONUNIT.OUID, OUCURRENCYID = MORGANIZATIONUNIT.currencyid 
     from
     MORGANIZATIONUNIT  
     WHERE temp:newid.ORGANIZATIONUNITSHORTNAME= MORGANIZATIONUNIT.ORGANIZATIONUNITSHORTNAME
";
                Query = CommonDAL.ChangedByNamedParam(Query, tableidList, ValueList);
                GenericDAL.ExceuteQuery(Query, LoginDTO, null);

                // Picks the period whose date range contains the document date, skipping the
                // period row with id -1. It has to run before the business-type update, which
                // joins on PERIODID.
                Query = @"update temp:newid 
                            set PERIODID=MPERIOD.PERIODID
                             from
                             MPERIOD 
                             WHERE temp:newid.DOCUMENTDATE BETWEEN MPERIOD.FROMDATE AND MPERIOD.TODATE AND MPERIOD.PERIODID<>-1   
";
                Query = CommonDAL.ChangedByNamedParam(Query, tableidList, ValueList);
                GenericDAL.ExceuteQuery(Query, LoginDTO, null);

                // Fills the posting type, store, class, type and both charge ids from the business
                // transaction type for the row's OU and period and the fixed class and transaction
                // ids. Rows with no such type keep their defaults of -1 and, for ACCOUNTPOSTTYPE,
                // 1.
                Query = @"update temp:newid 
                            set ACCOUNTPOSTTYPE=MBIZTRANSACTIONTYPE.ACCOUNTPOSTTYPE, STOREID=MBIZTRANSACTIONTYPE.STOREID, BIZTYPECLASSID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID, BIZTYPEID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID,OTHERCHARGEID=MBIZTRANSACTIONTYPE.OTHERCHARGEID,ADDITIONALCHARGEID=MBIZTRANSACTIONTYPE.ADDITIONALCHARGEID
                             from
                             MBIZTRANSACTIONTYPE 
                             WHERE temp:newid.OUID=MBIZTRANSACTIONTYPE.OUID 
                             AND temp:newid.PERIODID=MBIZTRANSACTIONTYPE.PERIODID 
                             AND MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID=-1799999917--issue 
                             AND MBIZTRANSACTIONTYPE.biztransactionid=-1499999880  
";
                Query = CommonDAL.ChangedByNamedParam(Query, tableidList, ValueList);
                GenericDAL.ExceuteQuery(Query, LoginDTO, null);

                // Pulls item data through the lot. TLOT supplies ITEMID and SKUID, and MITEM
                // supplies the code, name, stock-posting flag and purchase UOM.
                Query = @"update temp:newid 
                            set ITEMID=MITEM.ITEMID,ITEMCODE=MITEM.ITEMCODE,ITEMISSTOCKPOSTING=MITEM.ISSTOCKPOSTING,ITEMNAME=MITEM.ITEMNAME,PURCHASEUOMID=MITEM.PURCHASEUOMID,SKUID=TLOT.SKUID
                             from
                             MITEM,TLOT 
                             WHERE temp:newid.LOTNUMBER=TLOT.LOTNUMBER AND MITEM.ITEMID=TLOT.ITEMID    
";
                Query = CommonDAL.ChangedByNamedParam(Query, tableidList, ValueList);
                GenericDAL.ExceuteQuery(Query, LoginDTO, null);

                // Sets each row's account from the item's material account. The CASE maps the
                // transaction type's TYPE to one of the account columns, and the same CASE joins
                // Maccount to get the code; types 0 and 5 map to -1. No update sets
                // TAXTRANSACTIONTYPEID, so a row matches only the detail with transaction type -1.
                // For example, a row with ITEMID 500 takes the account from item 500's detail
                // whose TRANSACTIONTYPEID is -1.
                Query = @"Update 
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
                Query = CommonDAL.ChangedByNamedParam(Query, tableidList, ValueList);

                GenericDAL.ExceuteQuery(Query, LoginDTO, null);
                // Commits all the enrichment updates together before the validation queries read
                // the table.
                GenericDAL.Commit();

                #endregion
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The log folder is named with a new GUID, separate from RandomID, under the
                // configured LogPath.
                RandomFolderName = CommonDAL.ReadValueFromCommonConfig("LogPath") + "/EFLLOT/" + Guid.NewGuid().ToString() + "/";
                if(!Directory.Exists(RandomFolderName)) {
                    Directory.CreateDirectory(RandomFolderName);
                }
                // Header block of the validation log, stamped with local time, the database name
                // and the user code.
                string LogContent = "Log generated On:- " + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "\r\n"
           + "Lock Code:- EFLLOTTOMM\r\n"
           + "Lock Description:- OBLARIO LOT TO MM\r\n"
           + "For Database:- " + LoginDTO.DatabaseName + "\r\n"
           + "Lock Created By:- " + LoginDTO.UserCode + "\r\n";
                Logdal.WriteLog(RandomFolderName, "EFLLOTValidation.txt", LogContent, false);
                string QueryStatement = "";
                // Loads the stored validation rows for one lock id and runs them in SlNo order.
                var LockValidations = (List<Evrenia.FrameworkDAL.Poco.Lock.LockValidation>)GenericDAL.GetCondition<Evrenia.FrameworkDAL.Poco.Lock.LockValidation>("Lock.Id", -1799998400, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO, -1, -1, null);
                LockValidations = LockValidations.OrderBy(x => x.SlNo).ToList();
                bool LogValid = false;
                // Each expression is a query on the temporary table with :tableid replaced by
                // RandomID. A query that returns rows writes a numbered section: its position plus
                // one and its description, a header of column names each padded to 30 characters,
                // then one line per returned row. For example, the third validation in SlNo order
                // prints as "3.". Validations only write to the log; they neither remove rows nor
                // stop the import.
                for(int i = 0; i < LockValidations.Count; i++) {
                    QueryStatement = LockValidations[i].Expression;
                    QueryStatement = QueryStatement.Replace(":tableid", RandomID);
                    IList list = GenericDAL.ExceuteSelectQuery(QueryStatement, LoginDTO, -1, -1, null);
                    if(list.Count > 0) {
                        Logdal.WriteLog(RandomFolderName, "EFLLOTValidation.txt", "\r\n\r\n", false);
                        LogValid = true;
                        ArrayList DescriptionStatement = new ArrayList();
                        // GetTableSchema returns the column list for the query. Its count decides
                        // how each returned item is read below.
                        DescriptionStatement = AC.GetTableSchema(QueryStatement, LoginDTO);
                        string DesciptionString = "";
                        for(int j = 0; j < DescriptionStatement.Count; j++) {
                            DesciptionString = DesciptionString + DescriptionStatement[j].ToString().PadRight(30);
                        }
                        Logdal.WriteLog(RandomFolderName, "EFLLOTValidation.txt", (i + 1) + "." + LockValidations[i].Description + "\r\n\r\n", false);
                        Logdal.WriteLog(RandomFolderName, "EFLLOTValidation.txt", DesciptionString + "\r\n", false);
                        // With one column, each list item is a single scalar value. With several
                        // columns, each item is an object array holding the row's values.
                        if(DescriptionStatement.Count == 1) {
                            foreach(var item in list) {
                                string tempLog = "";
                                if(item != null) {
                                    tempLog += item.ToString().PadRight(30);
                                } else {
                                    tempLog += "NULL";
                                }
                                Logdal.WriteLog(RandomFolderName, "EFLLOTValidation.txt", tempLog, false);
                            }
                        } else {
                            foreach(var item in list) {
                                Console.WriteLine(item);
                                object[] local = (object[])item;
                                string tempLog = "";

                                // A row whose value count differs from the column list throws into
                                // the outer catch, which aborts the whole import before any record
                                // is saved.
                                if(DescriptionStatement.Count != local.Length) {
                                    throw new MethodNotAllowedException(ExceptionMessages.UNIB0181);
                                }
                                for(int KK = 0; KK < local.Length; KK++) {
                                    if(local[KK] != null) {
                                        tempLog += local[KK].ToString().PadRight(30);
                                    } else {
                                        // Nulls are written as padded text so the columns stay
                                        // aligned.
                                        tempLog += "Null".PadRight(30);
                                    }
                                }
                                Logdal.WriteLog(RandomFolderName, "EFLLOTValidation.txt", tempLog, false);
                            }
                        }
                    }
                }
                // Commits only when some validation returned rows. The same session is used for
                // the reads below either way.
                if(LogValid) {
                    GenericDAL.Commit();
                }
                // Reads one header row for each temporary row that has both a lot and an OU.
                // ISNULL turns a null MMHEADPARTYAGENTID into -1.
                Query = @"SELECT  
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
                Query = CommonDAL.ChangedByNamedParam(Query, tableidList, ValueList);
                OBLARIOLotDataTOMMHead_List = GenericDAL.ExceuteSelectQuery<MMHeadEFLLOTHeadDTO>(Query, LoginDTO, -1, -1, null);
                // Reads the detail data for the same filtered rows, adding the item's cost from
                // mproductcost for the same item, OU and SKU under one cost analysis id. OUTER
                // APPLY keeps rows that have no cost row, and ISNULL then sets ITEMPOSTEDCOST to
                // 1.
                Query = @"SELECT  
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
                Query = CommonDAL.ChangedByNamedParam(Query, tableidList, ValueList);

                OBLARIOLotDataTOMMHead_Item_List = GenericDAL.ExceuteSelectQuery<MMHeadEFLLOTDetailDTO>(Query, LoginDTO, -1, -1, null);

                // Fills the three list fields from the temporary table. This must happen before
                // the charge helpers and the business-type lookup below, because they read only
                // these lists.
                DefineCacheForonlyOneTransaction(LoginDTO, "Temp" + RandomID, GenericDAL);
                GenericDAL.Commit();
                List<MMHeadDTO> FinalMMHeadDTOs = new List<MMHeadDTO>();
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Builds one MMHeadDTO per header row. Nothing is saved in this loop.
                for(int i = 0; i < OBLARIOLotDataTOMMHead_List.Count; i++) {
                    #region Header
                    MMHeadDTO MMHeadDTO = new MMHeadDTO();
                    // The source row ID is kept in ClinicalDataPostNumber. The save loop uses it
                    // to mark the ERPIOLSNO row with its new document id.
                    MMHeadDTO.ClinicalDataPostNumber = OBLARIOLotDataTOMMHead_List[i].ID.ToString();
                    MMHeadDTO.MMHeadId = 0;
                    MMHeadDTO.MMHeadVersion = 0;
                    MMHeadDTO.OUId = OBLARIOLotDataTOMMHead_List[i].OUID;
                    MMHeadDTO.MMHeadPeriodId = OBLARIOLotDataTOMMHead_List[i].PERIODID;
                    // Formats the date as day, abbreviated month and year and parses it back,
                    // which drops the time of day. Both steps use the current culture.
                    MMHeadDTO.MMHeadDate = Convert.ToDateTime(OBLARIOLotDataTOMMHead_List[i].DOCUMENTDATE.ToString("dd-MMM-yyyy"));
                    MMHeadDTO.MMHeadNumber = OBLARIOLotDataTOMMHead_List[i].DOCUMENTNUMBER;
                    MMHeadDTO.MMHeadReferenceDate = MMHeadDTO.MMHeadDate;
                    MMHeadDTO.MMHeadReferenceNumber = OBLARIOLotDataTOMMHead_List[i].REFERENCENUMBER;
                    MMHeadDTO.MMHeadPartyReferenceNumber = "";
                    MMHeadDTO.MMHeadPartyReferenceDate = MMHeadDTO.MMHeadDate;
                    MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId = OBLARIOLotDataTOMMHead_List[i].BIZTYPECLASSID;
                    MMHeadDTO.BizTransactionTypeId = OBLARIOLotDataTOMMHead_List[i].BIZTYPEID;
                    MMHeadDTO.MMHeadDocumentChargesId = OBLARIOLotDataTOMMHead_List[i].OTHERCHARGEID;
                    // The party, party branch and address columns are selected as constant -1 and
                    // no update changes them, so all of these ids are -1.
                    MMHeadDTO.PartyId = OBLARIOLotDataTOMMHead_List[i].PARTYAGENTID;
                    MMHeadDTO.PartyBranchId = OBLARIOLotDataTOMMHead_List[i].PARTYBRANCHID;
                    MMHeadDTO.BillToAddressId = OBLARIOLotDataTOMMHead_List[i].BILLTOADDERESSID;
                    MMHeadDTO.ShipToAddressId = OBLARIOLotDataTOMMHead_List[i].BILLTOADDERESSID;
                    MMHeadDTO.ShipToPartyId = OBLARIOLotDataTOMMHead_List[i].PARTYAGENTID;
                    MMHeadDTO.ShipToPartyBranchId = OBLARIOLotDataTOMMHead_List[i].PARTYBRANCHID;
                    MMHeadDTO.PartyAgentId = OBLARIOLotDataTOMMHead_List[i].MMHEADPARTYAGENTID;
                    MMHeadDTO.AllocationId = OBLARIOLotDataTOMMHead_List[i].ALLOCATIONID;
                    MMHeadDTO.ContactId = OBLARIOLotDataTOMMHead_List[i].CONTACTID;
                    MMHeadDTO.TaxTransactionTypeId = OBLARIOLotDataTOMMHead_List[i].TAXTRANSACTIONTYPEID;
                    MMHeadDTO.DutyTransactionTypeId = OBLARIOLotDataTOMMHead_List[i].TAXTRANSACTIONTYPEID;
                    MMHeadDTO.StoreId = OBLARIOLotDataTOMMHead_List[i].STOREID;
                    MMHeadDTO.FromStoreId = OBLARIOLotDataTOMMHead_List[i].STOREID;
                    MMHeadDTO.CurrencyId = OBLARIOLotDataTOMMHead_List[i].OUCURRENCYID;
                    MMHeadDTO.PaymentTermId = -1;
                    // ACCOUNTPOSTTYPE starts at 1 and changes only when the business-type update
                    // found a match.
                    MMHeadDTO.IsAccountPosting = Convert.ToByte(OBLARIOLotDataTOMMHead_List[i].ACCOUNTPOSTTYPE);
                    MMHeadDTO.MMHeadModeOfPayment = 2;
                    MMHeadDTO.MMHeadCODAmount = 0;
                    MMHeadDTO.MMHeadLRAmount = 0;
                    #endregion
                    #region Detail
                    List<MMDetailDTO> MMDetailDTOs = new List<MMDetailDTO>();
                    // Detail rows are matched to the header by source ID. Both queries read the
                    // same filtered table, so each header finds at least its own row.
                    List<MMHeadEFLLOTDetailDTO> ListTemp = OBLARIOLotDataTOMMHead_Item_List.FindAll(DTO1 => DTO1.ID == OBLARIOLotDataTOMMHead_List[i].ID);
                    for(int j = 0; j < ListTemp.Count; j++) {
                        MMDetailDTO MMDetailDTO = new MMDetailDTO();
                        #region MMDetailDTO
                        // Serial numbers start at 0 and follow row order.
                        MMDetailDTO.MMDetailSlNo = Convert.ToInt16(j);
                        MMDetailDTO.MMDetailStockPostType = 2;
                        MMDetailDTO.ItemId = ListTemp[j].ITEMID;
                        MMDetailDTO.ItemIsStockPosting = Convert.ToByte(ListTemp[j].ITEMISSTOCKPOSTING);
                        MMDetailDTO.ItemCode = ListTemp[j].ITEMCODE;
                        MMDetailDTO.ItemName = ListTemp[j].ITEMNAME;
                        MMDetailDTO.MMDetailProductDescription = ListTemp[j].ITEMNAME;
                        MMDetailDTO.AccountId = ListTemp[j].ACCOUNTID;
                        MMDetailDTO.AccountCode = ListTemp[j].ACCOUNTCODE;
                        MMDetailDTO.StoreId = -1;

                        MMDetailDTO.SKUId = ListTemp[j].SKUID;

                        MMDetailDTO.TransactionUOMId = ListTemp[j].PURCHASEUOMID;
                        MMDetailDTO.PackId = -1;

                        // Each source row becomes one unit: every quantity and weight field is 1,
                        // and the rejected, rework and other quantities are 0.
                        MMDetailDTO.MMDetailGoodQuantity = 1;
                        MMDetailDTO.MMDetailTransactionActualQuantity = 1;
                        MMDetailDTO.MMDetailActualQuantity = 1;
                        MMDetailDTO.MMDetailTransactionQuantity = 1;
                        MMDetailDTO.MMDetailItemNetWeight = 1;
                        MMDetailDTO.MMDetailItemGrossWeight = 1;
                        MMDetailDTO.MMDetailRejectedQuantity = 0;
                        MMDetailDTO.MMDetailReworkQuantity = 0;
                        MMDetailDTO.MMDetailOtherQuantity = 0;
                        // The unit cost from the detail query, or 1 when no product cost exists,
                        // fills every rate and value field. With one unit, rate and value are
                        // therefore equal.
                        double ITEMPOSTEDCOST = Convert.ToDouble(ListTemp[j].ITEMPOSTEDCOST);
                        MMDetailDTO.MMDetailRate = ITEMPOSTEDCOST;
                        MMDetailDTO.MMDetailRateFC = ITEMPOSTEDCOST;
                        MMDetailDTO.MMDetailTransactionRate = ITEMPOSTEDCOST;
                        MMDetailDTO.MMDetailTransactionCurrencyConversion = 1;
                        MMDetailDTO.MMDetailRateConversion = 1;
                        MMDetailDTO.MMDetailRemarks = OBLARIOLotDataTOMMHead_List[i].REMARKS;

                        MMDetailDTO.MMDetailDetailChargesId = OBLARIOLotDataTOMMHead_List[i].ADDITIONALCHARGEID;
                        MMDetailDTO.MMDetailItemGrossValue = ITEMPOSTEDCOST;
                        MMDetailDTO.MMDetailItemNetValue = ITEMPOSTEDCOST;
                        MMDetailDTO.MMDetailItemBasicValue = ITEMPOSTEDCOST;
                        MMDetailDTO.MMDetailItemBasicValueFC = ITEMPOSTEDCOST;
                        MMDetailDTO.MMDetailItemNetCost = ITEMPOSTEDCOST;
                        MMDetailDTO.MMDetailItemPostedCost = ITEMPOSTEDCOST;
                        MMDetailDTO.MMDetailBatchNumber = ListTemp[j].LOTNUMBER;
                        MMDetailDTO.LotId = ListTemp[j].LOTID;
                        #endregion
                        #region Charge For Detail
                        // Header charges are rebuilt for every detail row from the same inputs,
                        // and each call replaces MMChargesArray, so the head ends up with one set.
                        // PartyBranchCurrencyId is passed as -1 and PartyBranchId is also -1, so
                        // the exchange lookup is skipped and the charges use currency -1 at rate
                        // 1.
                        MMHeadDTO = AssignHeaderCharges(MMHeadDTO.MMHeadDocumentChargesId, MMHeadDTO, OBLARIOLotDataTOMMHead_List[i].OUCURRENCYID, -1, GenericDAL, LoginDTO);
                        // Detail charges come from the head row's ADDITIONALCHARGEID, so every
                        // detail of one head gets the same charge definition.
                        MMDetailDTO = AssignDetailCharges(MMDetailDTO.MMDetailDetailChargesId, MMHeadDTO, OBLARIOLotDataTOMMHead_List[i].OUCURRENCYID, -1, MMDetailDTO, GenericDAL, LoginDTO);
                        #endregion
                        MMDetailDTOs.Add(MMDetailDTO);
                    }

                    MMHeadDTO.MMDetailArray = MMDetailDTOs;
                    #endregion
                    FinalMMHeadDTOs.Add(MMHeadDTO);
                }
                // Commits the session opened for the build loop before the totals are computed.
                GenericDAL.Commit();
                // Sums each head's detail quantities and values in decimal and stores them as
                // doubles. For two details costing 150 and 1, the quantity total is 2 and every
                // value total is 151. The net total also fills the foreign-currency net field.
                for(int i = 0; i < FinalMMHeadDTOs.Count; i++) {
                    decimal TotalQuantity = 0, TotalItemBasicValue = 0, TotalCostValue = 0, TotalItemGrossValue = 0, TotalNetValue = 0;
                    for(int j = 0; j < FinalMMHeadDTOs[i].MMDetailArray.Count; j++) {
                        TotalQuantity = TotalQuantity + Convert.ToDecimal(FinalMMHeadDTOs[i].MMDetailArray[j].MMDetailActualQuantity);
                        TotalItemBasicValue = TotalItemBasicValue + Convert.ToDecimal(FinalMMHeadDTOs[i].MMDetailArray[j].MMDetailItemBasicValue);
                        TotalCostValue = TotalCostValue + Convert.ToDecimal(FinalMMHeadDTOs[i].MMDetailArray[j].MMDetailItemNetCost);
                        TotalItemGrossValue = TotalItemGrossValue + Convert.ToDecimal(FinalMMHeadDTOs[i].MMDetailArray[j].MMDetailItemGrossValue);
                        TotalNetValue = TotalNetValue + Convert.ToDecimal(FinalMMHeadDTOs[i].MMDetailArray[j].MMDetailItemNetValue);
                    }
                    FinalMMHeadDTOs[i].MMHeadTotalQuantity = Convert.ToDouble(TotalQuantity);
                    FinalMMHeadDTOs[i].MMHeadTotalItemBasicValue = Convert.ToDouble(TotalItemBasicValue);
                    FinalMMHeadDTOs[i].MMHeadCostValue = Convert.ToDouble(TotalCostValue);
                    FinalMMHeadDTOs[i].MMHeadTotalItemGrossValue = Convert.ToDouble(TotalItemGrossValue);
                    FinalMMHeadDTOs[i].MMHeadTotalNetValue = Convert.ToDouble(TotalNetValue);
                    FinalMMHeadDTOs[i].MMHeadTotalNetValueFC = Convert.ToDouble(TotalNetValue);
                    // A status of 0 becomes 1, and any other status is kept.
                    if(FinalMMHeadDTOs[i].MMHeadStatus == 0)
                        FinalMMHeadDTOs[i].MMHeadStatus = 1;
                }
                // Attaches one lot detail per detail row, using the cached business type.
                // ListTemp[0] throws when the head's type is not in the cache, which aborts the
                // run before any save.
                for(int i = 0; i < FinalMMHeadDTOs.Count; i++) {
                    List<BIZTransactionTypeDTO> ListTemp = BIZTransactionTypeDTOs.FindAll(DTO2 => DTO2.BIZTransactionTypeId == FinalMMHeadDTOs[i].BizTransactionTypeId);
                    FinalMMHeadDTOs[i] = AssignBatchGridFastNew(FinalMMHeadDTOs[i], ListTemp[0]);
                }
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Takes the highest employee id other than -1 as the fallback InchargeId.
                IList Administrator = GenericDAL.ExceuteSelectQuery("select MAX(Employeeid) as Employeeid from MEMPLOYEE where EMPLOYEEID<>-1", LoginDTO, -1, -1, null);
                int EmployeeId = -1;
                // When the query returns no rows, the fallback stays -1.
                if(Administrator.Count == 0) {
                } else {
                    EmployeeId = Convert.ToInt32(Administrator[0]);
                }
                GenericDAL.Commit();
                var Message = "";
                // Saves the heads one at a time. A failure for one record is caught and written to
                // the message, and the loop continues with the next record.
                for(int i = 0; i < FinalMMHeadDTOs.Count; i++) {

                    // The caller's LoginDTO is changed in place, so after the loop it carries the
                    // OU and period of the last head.
                    LoginDTO.WorkOUId = FinalMMHeadDTOs[i].OUId;
                    LoginDTO.WorkPeriodId = FinalMMHeadDTOs[i].MMHeadPeriodId;
                    string IMPORTNUMBER = FinalMMHeadDTOs[i].MMHeadNumber;
                    if(FinalMMHeadDTOs[i].InchargeId == -1) {
                        FinalMMHeadDTOs[i].InchargeId = EmployeeId;
                    }
                    try {
                        string XmlMMHead = CommonDAL.SerializeJosn(FinalMMHeadDTOs[i]);
                        // Save returns the number of the created document, which the update below
                        // uses to find the document in TMMHEAD.
                        string MMHeadNumber = MMHeadBLLDAL.Save(FinalMMHeadDTOs[i], LoginDTO, null, false, -1, 0);
                        Message = Message + "Record  saved for " + IMPORTNUMBER + "with " + MMHeadNumber + "\r\n\r\n";
                        GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                        // Links the source row to the saved document by document number, business
                        // type and source ID. Once DOCUMENTID is no longer -1, the row falls
                        // outside the first query, so a later run does not import it again. Single
                        // quotes in the document number are doubled before it is placed inside the
                        // quoted literal.
                        Query = "UPDATE ERPIOLSNO SET DOCUMENTID=TMMHEAD.documentid FROM TMMHEAD WHERE 1=1 AND TMMHEAD.DOCUMENTNUMBER=':documentnumber' and TMMHEAD.BIZTRANSACTIONTYPEID=:biztypeid and ID=':id'";
                        Query = Query.Replace(":documentnumber", (MMHeadNumber ?? "").Replace("'", "''"));
                        Query = Query.Replace(":biztypeid", FinalMMHeadDTOs[i].BizTransactionTypeId.ToString());
                        Query = Query.Replace(":id", FinalMMHeadDTOs[i].ClinicalDataPostNumber.ToString());
                        GenericDAL.ExceuteQuery(Query, LoginDTO, null);
                        GenericDAL.Commit();
                    } catch(Exception Er) {
                        // Uses the inner exception's message when there is one. MMHeadLotAsynch
                        // searches IMPORT.txt for this not-saved prefix.
                        if(Er.InnerException == null) {
                            Message = Message + "Record not saved for " + IMPORTNUMBER + " because of " + Er.Message + "\r\n\r\n";
                        } else {
                            Message = Message + "Record not saved for " + IMPORTNUMBER + " because of " + Er.InnerException.Message + "\r\n\r\n";
                        }
                    }
                }
                // Writes every per-record line to IMPORT.txt in the log folder. MMHeadLotAsynch
                // reads this file to pick the mail subject.
                CommonDAL.WriteJosnToFile(Message, RandomFolderName + "\\IMPORT.txt");
                return RandomFolderName;
            } catch(Exception Err) {
                // Rolls back only the current session. Earlier committed steps, including any
                // records already saved, stay committed.
                if(GenericDAL != null) {
                    GenericDAL.Rollback();
                }
                throw Err;
            } finally {
                // Drops the temporary table whether the run succeeded or failed, but only once its
                // creation has been committed.
                var Truncatestment = "DROP TABLE TEMP:tableid";
                Truncatestment = Truncatestment.Replace(":tableid", RandomID);
                if(RandomID != "" && RoutingCheck) {
                    AC.Executequery(Truncatestment, LoginDTO);
                }
                Query = "";
                GenericDAL = null;
                CommonDAL = null;
                OBLARIOLotDataTOMMHead_List = null;
                OBLARIOLotDataTOMMHead_Item_List = null;
                MMHeadBLLDAL = null;
                RandomFolderName = null;
                Logdal = null;
                AC = null;
            }
        }

        /// <summary>
        /// Builds the head's charge list from the cached definition for HeaderChargeId. When a
        /// party branch is set, the currency comes from PartyBranchCurrencyId and the rate from the
        /// first cached exchange row for that base currency and currency dated on or before
        /// MMHeadDate. A charge id of -1 leaves MMChargesArray untouched, and an id missing from
        /// the cache throws.
        /// </summary>
        private MMHeadDTO AssignHeaderCharges(int HeaderChargeId, MMHeadDTO MMHeadDTO, int OuCurrencyId, int PartyBranchCurrencyId
            , IGenericLazyLoadingFrameDAL GenericDal, LoginDTO LoginDTO) {
            try {
                int CurrencyId = -1;
                double ExchangeRate = 1;
                int BaseCurrencyId = -1;
                BaseCurrencyId = OuCurrencyId;

                if(MMHeadDTO.PartyBranchId != -1) {
                    CurrencyId = PartyBranchCurrencyId;
                    List<ExchangeDTO> ExchangeDTOs2 = ExchangeDTOs.FindAll(DTO1 => DTO1.BaseCurrencyId == BaseCurrencyId && DTO1.CurrencyId == CurrencyId && DTO1.ExchangeExchangeDate <= MMHeadDTO.MMHeadDate);
                    if(ExchangeDTOs2.Count > 0) {
                        ExchangeRate = Convert.ToDouble(ExchangeDTOs2[0].TempExchangeConversionRate);
                    }
                }
                if(HeaderChargeId != -1) {
                    List<MMChargesDTO> MMChargesDTOs = new List<MMChargesDTO>();
                    List<ChargeDTO> ChargeDTOs2 = ChargeDTOs.FindAll(DTO1 => DTO1.ChargeId == HeaderChargeId);
                    // This throw reaches the catch in POST_ERP_IP_FIN_DATA, which aborts the run
                    // before any save.
                    if(ChargeDTOs2.Count == 0) {
                        throw new MethodNotAllowedException("Charge is not present for given charge id " + HeaderChargeId);
                    }
                    ChargeDTO ChargeDTO = ChargeDTOs2[0];
                    // Sorts the cached definition's detail list in place by serial number, so the
                    // head charges are built in that order.
                    ChargeDTO.ChargeDetailArray = ChargeDTO.ChargeDetailArray.OrderBy(d => d.ChargeDetailSlNo).ToList();

                    // Creates one head charge per charge detail. Calculated amounts start at 0,
                    // and the input value and type come from the definition's defaults.
                    for(int i = 0; i < ChargeDTO.ChargeDetailArray.Count; i++) {
                        MMChargesDTO ChargeForHead = new MMChargesDTO();
                        ChargeForHead.MMChargesId = 0;
                        ChargeForHead.DocumentId = 0;
                        ChargeForHead.DocumentDetailId = -1;
                        ChargeForHead.MMChargesSlNo = (short)ChargeDTO.ChargeDetailArray[i].ChargeDetailSlNo;
                        ChargeForHead.FormulaId = ChargeDTO.ChargeDetailArray[i].FormulaId;
                        ChargeForHead.MMChargesInputValue = ChargeDTO.ChargeDetailArray[i].ChargeDetailDefaultInputValue;
                        ChargeForHead.MMChargesInputType = ChargeDTO.ChargeDetailArray[i].ChargeDetailInputValueType;
                        ChargeForHead.MMChargesCalculatedOn = 0;
                        ChargeForHead.MMChargesCalculatedValue = 0;
                        ChargeForHead.MMChargesAmountPlus = 0;
                        ChargeForHead.MMChargesAmountMinus = 0;
                        ChargeForHead.ChargeDetailId = ChargeDTO.ChargeDetailArray[i].ChargeDetailId;
                        ChargeForHead.ChargeDetailOperationType = ChargeDTO.ChargeDetailArray[i].ChargeDetailOperationType;
                        ChargeForHead.ChargeDetailFormulaId = ChargeDTO.ChargeDetailArray[i].FormulaId;
                        ChargeForHead.FormulaName = ChargeDTO.ChargeDetailArray[i].FormulaName;
                        ChargeForHead.FormulaExpression = ChargeDTO.ChargeDetailArray[i].FormulaExpression;
                        ChargeForHead.MMChargesFCCalculatedValue = 0;
                        ChargeForHead.CurrencyId = CurrencyId;
                        ChargeForHead.MMChargesCurrencyConversion = ExchangeRate;
                        ChargeForHead.PartyAccountId = ChargeDTO.ChargeDetailArray[i].PartyAccountId;
                        ChargeForHead.ContraAccountId = ChargeDTO.ChargeDetailArray[i].ContraAccountId;
                        ChargeForHead.MMChargesReason = "";
                        ChargeForHead.MMChargesRemarks = "1";
                        ChargeForHead.PersonId = -1;
                        ChargeForHead.ChargeDetailIncludeInRealisation = ChargeDTO.ChargeDetailArray[i].ChargeDetailIncludeInRealisation;
                        ChargeForHead.ChargeDetailIncludeInCost = ChargeDTO.ChargeDetailArray[i].ChargeDetailIncludeInCost;
                        ChargeForHead.ChargeDetailPartyAccountType = ChargeDTO.ChargeDetailArray[i].ChargeDetailPartyAccountType;
                        ChargeForHead.ChargeDetailContraAccountType = ChargeDTO.ChargeDetailArray[i].ChargeDetailContraAccountType;
                        MMChargesDTOs.Add(ChargeForHead);
                    }
                    MMHeadDTO.MMChargesArray = MMChargesDTOs;
                }
                return MMHeadDTO;
            } catch(Exception er) {
                throw er;
            }
        }

        /// <summary>
        /// Builds MMDetailDTO.MMChargesArray from DetailChargeId in the same way as
        /// AssignHeaderCharges, and also copies the input data field type and id. It leaves the
        /// cached definition's order alone and sorts the built list by MMChargesSlNo instead.
        /// </summary>
        private MMDetailDTO AssignDetailCharges(int DetailChargeId, MMHeadDTO MMHeadDTO, int OuCurrencyId, int PartyBranchCurrencyId, MMDetailDTO MMDetailDTO
            , IGenericLazyLoadingFrameDAL GenericDal, LoginDTO LoginDTO) {
            try {
                int CurrencyId = -1;
                double ExchangeRate = 1;
                int BaseCurrencyId = -1;
                BaseCurrencyId = OuCurrencyId;
                if(MMHeadDTO.PartyBranchId != -1) {
                    CurrencyId = PartyBranchCurrencyId;
                    List<ExchangeDTO> ExchangeDTOs2 = ExchangeDTOs.FindAll(DTO1 => DTO1.BaseCurrencyId == BaseCurrencyId && DTO1.CurrencyId == CurrencyId && DTO1.ExchangeExchangeDate <= MMHeadDTO.MMHeadDate);
                    if(ExchangeDTOs2.Count > 0) {
                        ExchangeRate = Convert.ToDouble(ExchangeDTOs2[0].TempExchangeConversionRate);
                    }
                }

                if(DetailChargeId != -1) {
                    List<ChargeDTO> ChargeDTOs2 = ChargeDTOs.FindAll(DTO1 => DTO1.ChargeId == DetailChargeId);
                    // A missing definition throws here as well, before any record is saved.
                    if(ChargeDTOs2.Count == 0) {
                        throw new MethodNotAllowedException("Charge is not present for given charge id " + DetailChargeId);
                    }
                    ChargeDTO ChargeDTO = ChargeDTOs2[0];
                    List<MMChargesDTO> MMChargesDTOs = new List<MMChargesDTO>();
                    for(int i = 0; i < ChargeDTO.ChargeDetailArray.Count; i++) {
                        MMChargesDTO ChargeForDetail = new MMChargesDTO();
                        ChargeForDetail.MMChargesId = 0;
                        ChargeForDetail.DocumentId = 0;
                        ChargeForDetail.DocumentDetailId = -1;
                        ChargeForDetail.MMChargesSlNo = (short)ChargeDTO.ChargeDetailArray[i].ChargeDetailSlNo;
                        ChargeForDetail.FormulaId = ChargeDTO.ChargeDetailArray[i].FormulaId;
                        ChargeForDetail.MMChargesInputValue = ChargeDTO.ChargeDetailArray[i].ChargeDetailDefaultInputValue;
                        ChargeForDetail.MMChargesInputType = ChargeDTO.ChargeDetailArray[i].ChargeDetailInputValueType;
                        ChargeForDetail.MMChargesCalculatedOn = 0;
                        ChargeForDetail.MMChargesCalculatedValue = 0;
                        ChargeForDetail.MMChargesAmountPlus = 0;
                        ChargeForDetail.MMChargesAmountMinus = 0;
                        ChargeForDetail.ChargeDetailId = ChargeDTO.ChargeDetailArray[i].ChargeDetailId;
                        ChargeForDetail.ChargeDetailOperationType = ChargeDTO.ChargeDetailArray[i].ChargeDetailOperationType;
                        ChargeForDetail.ChargeDetailFormulaId = ChargeDTO.ChargeDetailArray[i].FormulaId;
                        ChargeForDetail.FormulaName = ChargeDTO.ChargeDetailArray[i].FormulaName;
                        ChargeForDetail.FormulaExpression = ChargeDTO.ChargeDetailArray[i].FormulaExpression;
                        ChargeForDetail.MMChargesFCCalculatedValue = 0;
                        ChargeForDetail.CurrencyId = CurrencyId;
                        ChargeForDetail.MMChargesCurrencyConversion = ExchangeRate;
                        ChargeForDetail.PartyAccountId = ChargeDTO.ChargeDetailArray[i].PartyAccountId;
                        ChargeForDetail.ContraAccountId = ChargeDTO.ChargeDetailArray[i].ContraAccountId;
                        ChargeForDetail.MMChargesReason = "";
                        ChargeForDetail.MMChargesRemarks = "1";
                        ChargeForDetail.PersonId = -1;
                        ChargeForDetail.ChargeDetailIncludeInRealisation = ChargeDTO.ChargeDetailArray[i].ChargeDetailIncludeInRealisation;
                        ChargeForDetail.ChargeDetailIncludeInCost = ChargeDTO.ChargeDetailArray[i].ChargeDetailIncludeInCost;
                        ChargeForDetail.ChargeDetailPartyAccountType = ChargeDTO.ChargeDetailArray[i].ChargeDetailPartyAccountType;
                        ChargeForDetail.ChargeDetailContraAccountType = ChargeDTO.ChargeDetailArray[i].ChargeDetailContraAccountType;
                        ChargeForDetail.InputDataFieldType = ChargeDTO.ChargeDetailArray[i].ChargeDetailInputDataFieldType;
                        ChargeForDetail.FormualBasedFormulaId = ChargeDTO.ChargeDetailArray[i].InputDataFieldId;
                        MMChargesDTOs.Add(ChargeForDetail);
                    }
                    MMDetailDTO.MMChargesArray = MMChargesDTOs;
                    MMDetailDTO.MMChargesArray = MMDetailDTO.MMChargesArray.OrderBy(o => o.MMChargesSlNo).ToList();
                }
                return MMDetailDTO;

            } catch(Exception er) {
                throw er;
            }
        }

        /// <summary>
        /// Loads the run's lookups into the three list fields: the business transaction types used
        /// by the table TableName, the charges those types reference, and every exchange row.
        /// </summary>
        private void DefineCacheForonlyOneTransaction(LoginDTO LoginDTO, string TableName, IGenericLazyLoadingFrameDAL GenericLazy) {
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            try {
                string Query = @"select distinct a.BIZTRANSACTIONTYPEID as BIZTransactionTypeId,a.BIZTRANSACTIONTYPECODE as BIZTransactionTypeCode,a.OUID as OrganizationUnitId,a.PERIODID as PeriodId,a.OTHERCHARGEID as OtherChargeId,a.ADDITIONALCHARGEID as AdditionalChargeId,"
                    + "a.IsBatchCreationPossible as TempIsBatchCreationPossible,a.StockPostType as TempStockPostType,a.ISMOVEMENTTYPE as TempIsMovementType, "
                    + "b.INPUTPOSTTYPE as TempClassInputPostType,b.OUTPUTPOSTTYPE as TempClassOutputPostType, b.STOCKPOSTTYPE as TempClassStockPostType,a.ACCOUNTPOSTTYPE as TempAccpostType,b.fromaddress as TempFromAddress,b.BIZTRANSACTIONCLASSID as BIZTransactionTypeClassId " +
                    "  from MBIZTRANSACTIONTYPE a,MBIZTRANSACTIONCLASS b  where 1=1 and a.BIZTRANSACTIONCLASSID=b.BIZTRANSACTIONCLASSID and a.BIZTRANSACTIONTYPEID in(select distinct BIZTYPEID from " + TableName + ")";
                // Loads only types whose ids appear in TableName's BIZTYPEID column, joined to
                // their class for the input, output and stock posting flags.
                BIZTransactionTypeDTOs = GenericLazy.ExceuteSelectQuery<BIZTransactionTypeDTO>(Query, LoginDTO, -1, -1, null);

                //Charges
                string ChargesId = "";
                // The id list starts with -1 so the IN clause always has a value. The other charge
                // ids are appended first, then the additional charge ids. For types A (other 10,
                // additional 20) and B (other 30, additional 40), the list becomes -1,10,30,20,40.
                string temp = "-1";
                for(int i = 0; i < BIZTransactionTypeDTOs.Count; i++) {
                    if(!ChargesId.Contains(Convert.ToString(BIZTransactionTypeDTOs[i].OtherChargeId))) {
                        temp = temp + "," + BIZTransactionTypeDTOs[i].OtherChargeId;
                    }
                }
                for(int i = 0; i < BIZTransactionTypeDTOs.Count; i++) {
                    if(!ChargesId.Contains(Convert.ToString(BIZTransactionTypeDTOs[i].AdditionalChargeId))) {
                        temp = temp + "," + BIZTransactionTypeDTOs[i].AdditionalChargeId;
                    }
                }
                // Loads the charges through the ORM query and converts each one to a ChargeDTO for
                // the charge helpers.
                string Query1 = "Select charge  from Charge charge where 1=1  and charge.Id in(" + temp + ")";
                var ChargeList = GenericLazy.GetGenericCriteriaLoadQuery<TalraVia.Poco.Charge>(Query1, LoginDTO, -1, -1, null);
                ChargeDTOs = new List<ChargeDTO>();
                for(int i = 0; i < ChargeList.Count; i++) {
                    ChargeDTO chargeDTO = CommonDAL.GenericConversionPocoToDToFast<ChargeDTO>(ChargeList[i]);
                    ChargeDTOs.Add(chargeDTO);
                }
                //Exchange
                Query = @"select 
             exchange.ConversionRate as TempExchangeConversionRate,exchange.BaseCurrencyId as BaseCurrencyId, CURRENCYID as CurrencyId, ExchangeDate  as ExchangeExchangeDate 
             from 
             MEXCHANGE exchange 
              order by exchange.ExchangeDate desc 
";
                ExchangeDTOs = GenericLazy.ExceuteSelectQuery<ExchangeDTO>(Query, LoginDTO, -1, -1, null);
            } catch(Exception er) {
                throw er;
            }
            finally {
                CommonDAL = null;
            }
        }

        /// <summary>
        /// Logs the outcome of the background import: its error message, a cancellation, or
        /// completion.
        /// </summary>
        private void getresultMMHead_Completed(object sender, AsyncFuncCompletedEventArgs<string> e) {
            LoggingDTO LogggingDTO = new LoggingDTO();
            try {
                if(e.Error != null) {
                    LogggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Error, null);
                } else if(e.Cancelled) {
                    LogggingDTO.Write("MMHead Import Cancelled", FrameworkEnumDTO.LogLevel.Info, null);

                } else {
                    LogggingDTO.Write("MMHead Import  Finsihed>>", FrameworkEnumDTO.LogLevel.Info, null);
                }
            } catch(Exception Er) {
                LogggingDTO.Write(Er.Message, FrameworkEnumDTO.LogLevel.Info, null);
                throw Er;
            }
        }

        /// <summary>
        /// Builds an error mail body from the exception's message and, when there is one, the full
        /// text of its inner exception. A null Error produces a validation-failed body instead.
        /// </summary>
        private void GenerateMailError(LoginDTO LoginDTO, string Subject, int EventTypeId, Exception Error, string Path, string FileName) {
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            try {
                string Message = "";
                if(Error != null) {
                    Message = "Hi\r\n" + Subject + " error occured\r\n\r\n" + "Error Message: " + Error.Message + "\r\n\r\n";
                    if(Error.InnerException != null) {
                        Message = Message + "Inner Exception: " + Error.InnerException + "\r\n\r\n\r\n";
                    }
                } else {
                    Message = "Hi\r\n" + "Validation Failed\r\n";
                }
                CommonDAL.GenerateMail(LoginDTO, Subject, EventTypeId, null, Message, Path, FileName);
            } catch(Exception er) {
                throw er;
            }
            finally {
                CommonDAL = null;
            }
        }

        /// <summary>
        /// Gives each detail row a single lot detail. It copies the row's lot number, lot id and
        /// quantities, plus the head's OU, store, number and dates; only the business type id comes
        /// from BIZTransactionTypeDTO.
        /// </summary>
        private MMHeadDTO AssignBatchGridFastNew(MMHeadDTO MMHeadDTO, BIZTransactionTypeDTO BIZTransactionTypeDTO) {
            try {
                for(int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++) {
                    List<LotDetailDTO> LotDetailDTOs = new List<LotDetailDTO>();
                    LotDetailDTO LotDetailDTO = new LotDetailDTO();

                    LotDetailDTO.LotDetailId = 0;
                    LotDetailDTO.BizTransactionTypeId = BIZTransactionTypeDTO.BIZTransactionTypeId;
                    LotDetailDTO.ObjectHeaderTypeId = -1899997952;
                    LotDetailDTO.ObjectTypeId = -1899997854;
                    LotDetailDTO.LotDetailSlNo = 1;
                    LotDetailDTO.LotLotNumber = MMHeadDTO.MMDetailArray[i].MMDetailBatchNumber;
                    LotDetailDTO.LotId = MMHeadDTO.MMDetailArray[i].LotId;
                    // Every imported row has a good quantity of 1, so the quantity, good and pack
                    // quantity fields are all 1.
                    LotDetailDTO.LotDetailQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity;
                    LotDetailDTO.LotDetailGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity;
                    LotDetailDTO.LotDetailRejectedQuantity = MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity;
                    LotDetailDTO.LotDetailReworkQuantity = MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity;
                    LotDetailDTO.LotDetailOtherQuantity = MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity;
                    LotDetailDTO.LotDetailPackQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity;

                    LotDetailDTO.OUId = MMHeadDTO.OUId;
                    LotDetailDTO.StoreId = MMHeadDTO.StoreId;
                    LotDetailDTO.PartyBranchId = MMHeadDTO.StoreId;
                    LotDetailDTO.LotDetailStockLedgerNumber = MMHeadDTO.MMHeadNumber;
                    LotDetailDTO.LotDetailReferenceNumber = MMHeadDTO.MMHeadPartyReferenceNumber;
                    LotDetailDTO.LotDetailStockLedgerDate = MMHeadDTO.MMHeadDate;
                    LotDetailDTO.LotDetailReferenceDate = MMHeadDTO.MMHeadPartyReferenceDate;
                    LotDetailDTO.LotDetailLocationType = 0;
                    LotDetailDTO.LotDetailStockPostType = 1;
                    LotDetailDTO.StoreId = MMHeadDTO.StoreId;
                    LotDetailDTO.PackId = -1;
                    LotDetailDTOs.Add(LotDetailDTO);
                    // A new list is created for each row, so no two rows share a lot list, and any
                    // earlier MMLotDetailArray is replaced.
                    MMHeadDTO.MMDetailArray[i].MMLotDetailArray = LotDetailDTOs;
                }
                return MMHeadDTO;

            } catch(Exception er) {
                throw er;
            }
        }

        #endregion
    }
}
