/*
 * Imports outpatient billing rows from ERP_OP_FIN_DATA into MM head documents. Rows not yet posted
 * (DOCUMENTID = -1) are copied into a temp table named from a fresh GUID. A chain of UPDATE ...
 * FROM statements then fills in master-data ids, and each id stays -1 when no match is found.
 * Configured lock validation queries run against that table, and their hits go to a text log. Rows
 * whose key ids all resolved are read back as grouped headers and per-row details, then turned
 * into MMHeadDTO objects with item lines, charges, instruments, vouchers and totals. Each head is
 * saved through MMHeadBLL and its document id is written back to the source rows; the temp table
 * is dropped in finally.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

using System.ServiceModel;


using System.IO;
using System.Data;
using System.Threading;

using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.LoggingDAL;

using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;



using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.Poco.Lock;

using Evrenia.FrameworkDAL.Connection;
using TalraVia.DTO.MMHead;
using Evrenia.MMBLL.MMHead;
using Evrenia.MMBLL;

namespace Evrenia.MMBLL.MMHead
{
    public partial class OBLARIOClinicalDataToMMHead
    {
        #region OBLARIO Clinical 
        /// <summary>
        /// Returns the log folder, which holds EFLCLINICALOPValidation.txt and IMPORT.txt. A failed
        /// save of one document is caught and logged, and the loop goes on to the next document.
        /// Any other exception rolls back the DAL instance current at that moment and is rethrown.
        /// The steps must run in order: create the table, resolve ids, validate, read, build,
        /// total, save. Each later step reads columns that earlier steps filled in.
        /// </summary>
        public string POST_ERP_OP_FIN_DATA(LoginDTO LoginDTO)
        {
            IList<OBLARIOClinicalDTO> OBLARIOClinicalDTOs;
            string query = "";
            // Reassigned to a new DAL instance at each stage, and each instance is committed on
            // its own. The outer catch can only roll back whichever instance is current, so stages
            // committed earlier stay committed.
            IGenericLazyLoadingFrameDAL genericDAL = null;
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL commonFunction =
                new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            OBLARIOClinicalDTOs = null;
            // Filled by the detail query with one entry per usable temp-table row. The build loop
            // filters it by document number and then groups it by item.
            List<OBLARIOClinicalDetailDTO> clinicalDetails = null;

            // Used only in the save loop, once per built head.
            MMHeadBLL mmHeadBLL = new MMHeadBLL();
            string logPath = "";

            // Writes the validation log. The import log is written separately, through
            // commonFunction, at the end.
            Evrenia.FrameworkDAL.LoggingDAL.ILogFrameDAL logDAL = new Evrenia.FrameworkDAL.LoggingDAL.LogFrameDAL();




            // Kept apart from genericDAL so the finally block can drop the temp table even after
            // genericDAL has been rolled back or set to null.
            ApplicationConnection applicationConnection = new ApplicationConnection();
            // Both values are read by finally. tableCreated becomes true only after the SELECT
            // INTO has been committed, so a failure during creation skips the DROP.
            String tableId = "";
            Boolean tableCreated = false;
            try
            {
                #region created temp table

                // A GUID with its hyphens removed is 32 hex characters, which is valid inside a
                // table name and unique for each call. Concurrent runs therefore never share a
                // temp table.
                tableId = Guid.NewGuid().ToString();
                tableId = tableId.Replace("-", "");
                // The same id is given under both names. Queries passed through
                // ChangedByNamedParam, and the validation expressions that replace ":tableid" by
                // hand, therefore all point at the same "temp" + id table.
                String[] paramNames = new string[] { "tableid","newid"};
                Object[] paramValues = new Object[] { tableId , tableId};



                // First unit of work. It only creates and fills the temp table, and it is
                // committed at once.
                genericDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // SELECT INTO builds the temp table's columns from this list, so every id column
                // starts at -1 and is later overwritten by the update chain. DOCUMENTID = -1 picks
                // rows that have not yet been posted. A NULL BILL_DATE fails the date test, so
                // such rows are left out. PATIENTAMOUNT is the total minus the TPA amount, with
                // NULL counted as 0: a bill total of 1000 with TPA_AMT NULL gives INSURANCEAMOUNT
                // 0 and PATIENTAMOUNT 1000. TYPEOFIMPORT is the constant 'SALES INVOICE', so the
                // 'SALE RETURN' branches in later CASE expressions never match these rows.
                query = @"SELECT  ID                                                                                                                                           AS ID,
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
		                --Done by Alex on 22-Nov-2023 As per Asked by Sam All ERP_OP_FIN_DATA WILL BE SALES INVOICE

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


                // Placeholders are replaced before execution. The commit must come before
                // tableCreated is set, so that finally only drops a table that exists.
                query = commonFunction.ChangedByNamedParam(query, paramNames, paramValues);
                genericDAL.ExceuteQuery(query, LoginDTO);
                genericDAL.Commit();
                tableCreated = true;
                #endregion

                #region Updation after temp table creation of the data for importing like PartyaccountId,Document Type etc

                // Second unit of work. Every id-resolving UPDATE below runs in it, and all are
                // committed together after the instrument update.
                genericDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Patient contact is matched on MRDNO against the contact name. Where no contact
                // matches, CONTACTID keeps -1. Where several match, SQL Server's UPDATE ... FROM
                // applies just one of them, and which one is not fixed.
                query = "update temp:newid \r\n          set CONTACTID =MCONTACT.CONTACTID\r\n           from\r\n           MCONTACT \r\n           WHERE temp:newid.MRDNO=MCONTACT.NAME \r\n";
                query = commonFunction.ChangedByNamedParam(query, paramNames, paramValues);
                genericDAL.ExceuteQuery(query, LoginDTO);

                // Party and default bill-to address are matched on the bill subcategory text. For
                // rows in the 'Mediclaim / TPA' category, this is the party that survives the
                // later override.
                query = "update temp:newid\r\n           set PARTYAGENTID=MPARTY.PARTYID,BILLTOADDERESSID=MPARTY.DEFAULTADDRESSID\r\n            from\r\n            MPARTY\r\n            WHERE temp:newid.SUBCATEGORY=MPARTY.PARTYNAME\r\n";
                query = commonFunction.ChangedByNamedParam(query, paramNames, paramValues);
                genericDAL.ExceuteQuery(query, LoginDTO);

                // Must run after the party update, because it joins on the PARTYAGENTID just set.
                // Rows with no party keep branch -1.
                query = "update temp:newid \r\n         set PARTYBRANCHID=MPARTYBRANCH.PARTYBRANCHID\r\n          from\r\n          MPARTYBRANCH  \r\n          WHERE temp:newid.PARTYAGENTID=MPARTYBRANCH.PARTYID\r\n";
                query = commonFunction.ChangedByNamedParam(query, paramNames, paramValues);
                genericDAL.ExceuteQuery(query, LoginDTO);

                // Resolves the organisation unit from the bill location short name, together with
                // that unit's currency. Both are needed by the business type match and by the head
                // currency.
                query = "update temp:newid \r\n        set OUID=MORGANIZATIONUNIT.OUID, OUCURRENCYID = MORGANIZATIONUNIT.currencyid \r\n         from\r\n         MORGANIZATIONUNIT \r\n         WHERE temp:newid.OU=MORGANIZATIONUNIT.ORGANIZATIONUNITSHORTNAME\r\n";
                query = commonFunction.ChangedByNamedParam(query, paramNames, paramValues);
                genericDAL.ExceuteQuery(query, LoginDTO);

                // Picks the period whose date range contains the bill date, skipping the period
                // row with id -1. A date outside every period leaves PERIODID at -1, and the
                // header and detail filters later drop that row.
                query = "update temp:newid \r\n            set PERIODID=MPERIOD.PERIODID\r\n             from\r\n             MPERIOD \r\n             WHERE temp:newid.DOCUMENTDATE BETWEEN MPERIOD.FROMDATE AND MPERIOD.TODATE AND MPERIOD.PERIODID<>-1\r\n";
                query = commonFunction.ChangedByNamedParam(query, paramNames, paramValues);
                genericDAL.ExceuteQuery(query, LoginDTO);


                // Business transaction type is matched on OU, period and a class id chosen from
                // TYPEOFIMPORT, so the OU and period updates must run first. Because every row
                // carries 'SALES INVOICE', the ELSE class is the one used. This also copies the
                // posting type, store, class and charge ids used later by the head and its
                // charges.
                query = "update temp:newid \r\n        set ACCOUNTPOSTTYPE=MBIZTRANSACTIONTYPE.ACCOUNTPOSTTYPE, STOREID=MBIZTRANSACTIONTYPE.STOREID, BIZTYPECLASSID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID, BIZTYPEID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID,OTHERCHARGEID=MBIZTRANSACTIONTYPE.OTHERCHARGEID,ADDITIONALCHARGEID=MBIZTRANSACTIONTYPE.ADDITIONALCHARGEID\r\n         from\r\n         MBIZTRANSACTIONTYPE \r\n         WHERE temp:newid.OUID=MBIZTRANSACTIONTYPE.OUID \r\n         AND temp:newid.PERIODID=MBIZTRANSACTIONTYPE.PERIODID \r\n         AND CASE WHEN temp:newid.TYPEOFIMPORT='SALE RETURN' THEN -1799999903 ELSE  -1799999904 END =MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID\r\n";
                query = commonFunction.ChangedByNamedParam(query, paramNames, paramValues);
                genericDAL.ExceuteQuery(query, LoginDTO);

                // For rows whose category is not 'Mediclaim / TPA', the party becomes the one set
                // on the business type, with its default address and its first branch (or -1 when
                // it has none). A NULL category makes the <> test unknown, so those rows keep the
                // subcategory party as well. Needs BIZTYPEID from the previous update.
                query = "update temp:newid \r\n            set PARTYAGENTID=MBIZTRANSACTIONTYPE.PARTYID,BILLTOADDERESSID=MPARTY.DEFAULTADDRESSID,PARTYBRANCHID=ISNULL((select top(1) MPARTYBRANCH.PARTYBRANCHID from MPARTYBRANCH where MPARTYBRANCH.PARTYID=MBIZTRANSACTIONTYPE.PARTYID),-1)\r\n             from\r\n             MBIZTRANSACTIONTYPE,MPARTY \r\n             WHERE temp:newid.BIZTYPEID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID AND MBIZTRANSACTIONTYPE.PARTYID=MPARTY.PARTYID AND temp:newid.CATEGORY<>'Mediclaim / TPA' \r\n";
                query = commonFunction.ChangedByNamedParam(query, paramNames, paramValues);
                genericDAL.ExceuteQuery(query, LoginDTO);

                // Item is matched on the combined code built in the first query. With SQL Server's
                // default null handling, a NULL major or minor code makes ITEMCODE NULL, which
                // matches nothing, so ITEMID stays -1 and the row is filtered out.
                query = "update temp:newid \r\n        set ITEMID=MITEM.ITEMID,ITEMISSTOCKPOSTING=MITEM.ISSTOCKPOSTING,ITEMNAME=MITEM.ITEMNAME,PURCHASEUOMID=MITEM.PURCHASEUOMID\r\n            from\r\n            MITEM \r\n            WHERE temp:newid.ITEMCODE=MITEM.ITEMCODE\r\n";
                query = commonFunction.ChangedByNamedParam(query, paramNames, paramValues);
                genericDAL.ExceuteQuery(query, LoginDTO);

                // Allocation is matched on the doctor name. Unmatched rows keep -1; ALLOCATIONID
                // is not part of the header and detail filters, so these rows are still imported.
                query = "update temp:newid \r\n        set ALLOCATIONID=MALLOCATION.ALLOCATIONID\r\n            from\r\n            MALLOCATION \r\n            WHERE temp:newid.ALLOCATION=MALLOCATION.ALLOCATIONNAME\r\n";
                query = commonFunction.ChangedByNamedParam(query, paramNames, paramValues);
                genericDAL.ExceuteQuery(query, LoginDTO);







                // Tax transaction type comes from the party's tax setup for the same party, OU and
                // class. It therefore depends on the final PARTYAGENTID from the override above.
                // The value found here is also the key the account update below joins on.
                query = "update temp:newid \r\n                set TAXTRANSACTIONTYPEID=sub.TRANSACTIONTYPEID\r\n                from(\r\n                  SELECT b.PartyId as PartyId,\r\n                  f.TRANSACTIONTYPEID as TRANSACTIONTYPEID ,e.partybranchcode as PartyBranchCode,d.BIZTRANSACTIONCLASSID,A.OuId\r\n            FROM   mpartyaccountou a,\r\n                   mparty b,\r\n                   MPARTYTAXTYPE c,\r\n                   MPARTYTAXTYPEDETAIL d,mpartyBRANCH e, MTRANSACTIONTYPE f\r\n            WHERE  A.partyid = b.partyid\r\n                   AND A.taxtypeid = c.PARTYTAXTYPEID\r\n                   AND c.PARTYTAXTYPEID = d.PARTYTAXTYPEID and a.partybranchid=e.partybranchid and d.DUTYTRANSACTIONTYPEID=f.TRANSACTIONTYPEID\r\n                    )sub\r\n             where 1=1\r\n             and temp:newid.PARTYAGENTID=sub.PartyId\r\n             and temp:newid.oUId=sub.ouid\r\n             AND CASE WHEN temp:newid.TYPEOFIMPORT='SALE RETURN' THEN -1799999903 ELSE  -1799999904 END =sub.BIZTRANSACTIONCLASSID\r\n";
                query = commonFunction.ChangedByNamedParam(query, paramNames, paramValues);
                genericDAL.ExceuteQuery(query, LoginDTO);

                // Sales account is looked up per item and tax transaction type. The CASE picks
                // which account column to use from the transaction type's TYPE: TYPE 1 uses
                // SALESACCOUNTID and TYPE 3 uses SALESRETURNACCOUNTID. The join to the account
                // table supplies the code. TYPE 0 and 5 give -1 and match only an account row with
                // that id. Rows with no match keep ACCOUNTID -1 and are excluded from import.
                query = "Update \r\n             temp:newid \r\n             set \r\n             AccountiD =SUB.ACCOUNTID, \r\n             ACCOUNTCODE =SUB.AccountCode \r\n              from  \r\n             ( \r\n             select\r\n                    a.TRANSACTIONTYPEID as TransactionTypeId,\r\n                    C.ITEMID as ItemId,\r\n                   CASE d.TYPE\r\n                   when 0 then -1     --Transfer\r\n                   when 1 then a.SALESACCOUNTID     --Sales\r\n                   when 2 then a.PURCHASEACCOUNTID    --Purchase\r\n                   when 3 then a.SALESRETURNACCOUNTID     --Sales Return\r\n                   when 4 then a.PURCHASERETURNACCOUNTID     --Purchase Return\r\n                   when 5 then -1     --Others\r\n                   when 6 then a.SALESACCOUNTID     --Jobwork\r\n                   when 7 then a.PURCHASEACCOUNTID     --Jobwork return\r\n                   when 8 then a.PURCHASEACCOUNTID    --subcontract\r\n                   when 9 then a.SALESACCOUNTID    --subcontract Return\r\n                   end as AccountId,      \r\n                   e.AccountCode as AccountCode      \r\n                    from \r\n                     MMATERIALACCOUNTDETAIL a, MMATERIALACCOUNT b,MITEM c, MTRANSACTIONTYPE  d,Maccount e\r\n                     where a.MATERIALACCOUNTID=b.MATERIALACCOUNTID\r\n                     and a.MATERIALACCOUNTID=c.MATERIALACCOUNTID\r\n                     and A.TRANSACTIONTYPEID=d.TRANSACTIONTYPEID\r\n                     --and a.TRANSACTIONTYPEID in(:transactiontypeid)\r\n                    and CASE d.TYPE\r\n                   when 0 then -1     --Transfer\r\n                   when 1 then a.SALESACCOUNTID     --Sales\r\n                   when 2 then a.PURCHASEACCOUNTID    --Purchase\r\n                   when 3 then a.SALESRETURNACCOUNTID     --Sales Return\r\n                   when 4 then a.PURCHASERETURNACCOUNTID     --Purchase Return\r\n                   when 5 then -1     --Others\r\n                   when 6 then a.SALESACCOUNTID     --Jobwork\r\n                   when 7 then a.PURCHASEACCOUNTID     --Jobwork return\r\n                   when 8 then a.PURCHASEACCOUNTID    --subcontract\r\n                   when 9 then a.SALESACCOUNTID    --subcontract Return\r\n                   end=e.accountid\r\n                   )SUB \r\n               WHERE    temp:newid.ITEMID=SUB.itemid \r\n               AND      temp:newid.TAXTRANSACTIONTYPEID=SUB.TransactionTypeId\r\n";
                query = commonFunction.ChangedByNamedParam(query, paramNames, paramValues);
                genericDAL.ExceuteQuery(query, LoginDTO);

                // Instrument updation
                query = "update temp:newid \r\n          set INSTRUMENTID=MINSTRUMENT.INSTRUMENTID,INSTRUMENTACCOUNTID=MINSTRUMENT.ACCOUNTID\r\n           from\r\n           MINSTRUMENT \r\n           WHERE CASE temp:newid.INSTRUMENT \r\n           WHEN 'PMCC'  THEN -1499999999 \r\n           WHEN 'PMCS'  THEN -1500000000 \r\n           WHEN 'PMDD'  THEN -1499999998 \r\n           WHEN 'PMAD'  THEN -1499999993  \r\n           WHEN 'PMOT'  THEN -1499999996  \r\n           ELSE -1 END =MINSTRUMENT.INSTRUMENTID\r\n";
                query = commonFunction.ChangedByNamedParam(query, paramNames, paramValues);
                genericDAL.ExceuteQuery(query, LoginDTO);

                // All resolved ids become visible together. The validation queries that follow
                // read the temp table in this state.
                genericDAL.Commit();
                #endregion

                #region Creation of Temp table based on the criteria
                // Third unit of work. It runs the validations and both read queries, and is
                // committed after the cache step.
                genericDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // A new GUID folder under the configured LogPath keeps each run's logs separate.
                logPath = commonFunction.ReadValueFromCommonConfig("LogPath") + "/EFLCLINICAL/" + Guid.NewGuid().ToString() + "/";
                if (!System.IO.Directory.Exists(logPath))
                {
                    System.IO.Directory.CreateDirectory(logPath);
                }
                String logHeader = "Log generated On:- " + System.DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "\r\n" +
                            "Lock Code:- OBLARIO CLINICAL OP" + "\r\n" +
                            "Lock Description:- OBLARIO CLINICAL OP Validation Before Importing" + "\r\n" +
                            "For Database:- " + LoginDTO.DatabaseName + "\r\n" +
                            "Lock Created By:- " + LoginDTO.UserCode + "\r\n";

                // Starts the validation log with the run time, database name and user code.
                logDAL.WriteLog(logPath, "EFLCLINICALOPValidation.txt", logHeader, false);
                String expression = "";



                // Loads the validation rules of one fixed lock and sorts them by Order, so log
                // entries are numbered in that order. Each Expression is SQL that may contain the
                // :tableid placeholder.
                List<LockValidation> lockValidations = (List<LockValidation>)genericDAL.GetCondition<LockValidation>("Lock.Id", -1799998630, OperationType.Equal, LoginDTO, -1, -1, null);                
                lockValidations = lockValidations.OrderBy(validation => validation.Order).ToList();



                Boolean hasValidationErrors = false;
                // Each rule counts as a hit when its query returns any row. Hits are only logged:
                // hasValidationErrors just causes an extra commit. The import itself skips only
                // rows whose key ids did not resolve.
                for (int k = 0; k < lockValidations.Count; k++)
                {
                    expression = lockValidations[k].Expression;
                    expression = expression.Replace(":tableid", tableId);
                    
                    // The placeholder must already be replaced, otherwise the query would not name
                    // the temp table.
                    IList validationResult = genericDAL.ExceuteSelectQuery(expression, LoginDTO, -1, -1);
                    if (validationResult.Count > 0)
                    {
                        logDAL.WriteLog(logPath, "EFLCLINICALOPValidation.txt", "\r\n\r\n", false);
                        hasValidationErrors = true;
                        ArrayList columns = new ArrayList();
                        // Column names for the log header come from GetTableSchema on the same
                        // expression. Each is padded to 30 characters so the values line up
                        // beneath.
                        columns = applicationConnection.GetTableSchema(expression, LoginDTO);
                        String columnHeader = "";
                        for (int l = 0; l < columns.Count; l++)
                        {
                            columnHeader = columnHeader + columns[l].ToString().PadRight(30);
                        }

                        // Entries are numbered from 1 by the rule's position after sorting. Rules
                        // with no hits take numbers too but write nothing, so gaps in the
                        // numbering mean clean rules.
                        logDAL.WriteLog(logPath, "EFLCLINICALOPValidation.txt", ((k + 1) + ".") + lockValidations[k].Description + "\r\n\r\n", false);
                        logDAL.WriteLog(logPath, "EFLCLINICALOPValidation.txt", columnHeader + "\r\n", false);
                        // A single-column result is treated as one value per item. A wider result
                        // is treated as an object[] per row, which is why there are two branches.
                        if (columns.Count == 1)
                        {
                            foreach (var obj in validationResult)
                            {
                                string rowText = "";
                                if (obj != null)
                                {
                                    // A null value here is written as "NULL" without padding. The
                                    // multi-column branch writes "Null" padded to 30.
                                    rowText = rowText + obj.ToString().PadRight(30);
                                }
                                else
                                {
                                    rowText = rowText + "NULL";
                                }

                                logDAL.WriteLog(logPath, "EFLCLINICALOPValidation.txt", rowText, false);

                            }
                        }
                        else
                        {
                            foreach (var obj in validationResult)
                            {
                                System.Console.WriteLine(obj);
                                object[] row = (object[])obj;
                                String rowText = "";
                                // A row whose width differs from the schema throws. The outer
                                // catch then rolls back and rethrows, so the whole import stops
                                // here.
                                if (columns.Count != row.Length)
                                {
                                    throw new MethodNotAllowedException(ExceptionMessages.UNIB0181);
                                }
                                for (int l = 0; l < row.Length; l++)
                                {
                                    if (row[l] != null)
                                    {
                                        rowText = rowText + row[l].ToString().PadRight(30);
                                    }
                                    else
                                    {
                                        rowText = rowText + "Null".PadRight(30);
                                    }
                                }
                                logDAL.WriteLog(logPath, "EFLCLINICALOPValidation.txt", rowText, false);


                            }
                        }



                    }

                }


                // The only effect of the flag. Whether hits were found or not, processing
                // continues to the reads below.
                if (hasValidationErrors)
                {
                    genericDAL.Commit();
                }



                #region Get Distinct  OBLARIO Clinical Header  record
                // One header row per bill. It groups on the resolved ids and descriptive columns
                // and takes MAX of the amounts, reference number and remarks, so differing values
                // on a bill's lines do not split it. Example: two lines of a 500 bill with
                // PATIENTPAID 200 and 300 give DOCUMENTAMOUNT 500 and PATIENTAMOUNT 300, because
                // PATIENTAMOUNT comes from MAX(PATIENTPAID). If lines of one bill differ in a
                // grouped column such as ALLOCATION, several headers share one DOCUMENTNUMBER. The
                // WHERE clause drops rows with an unresolved OU, period, party, item, business
                // type or account.
                query = " SELECT  \r\n                       -- ID,\r\n                 MRDNO,\r\n                 CATEGORY,\r\n                 SUBCATEGORY,\r\n                 MAX(REFERENCENUMBER) as REFERENCENUMBER,\r\n                 DOCUMENTNUMBER,\r\n                 DOCUMENTDATE,\r\n                 MAX(DOCUMENTAMOUNT) as DOCUMENTAMOUNT,\r\n                -- MAX(DOCUMENTAMOUNT)-SUM(PATIENTPAID) as    INSURANCEAMOUNT,\r\n                 MAX(INSURANCEAMOUNT) as    INSURANCEAMOUNT,\r\n                 MAX(PATIENTPAID) as PATIENTAMOUNT,\r\n                 MAX(DISCOUNT) as DISCOUNT,\r\n                 BILLERNAME,\r\n                 MAX(REMARKS) as REMARKS,\r\n                 ALLOCATION,\r\n                 OU,\r\n                 TYPEOFIMPORT,\r\n                 CONTACTID,\r\n                 PARTYAGENTID,\r\n                 PARTYBRANCHID,\r\n                 BILLTOADDERESSID,\r\n                 ISNULL(MMHEADPARTYAGENTID,-1) AS MMHEADPARTYAGENTID,\r\n                 OUID,\r\n                 OUCURRENCYID,\r\n                 PERIODID,\r\n                 BIZTYPECLASSID,\r\n                 BIZTYPEID,\r\n                 STOREID,\r\n                 OTHERCHARGEID,\r\n                 ADDITIONALCHARGEID,\r\n                 ACCOUNTPOSTTYPE,\r\n                 ALLOCATIONID,\r\n                 TAXTRANSACTIONTYPEID\r\n            FROM   temp:newid \r\n            where ouid<>-1 and periodid<>-1 and partyagentid<>-1 and Itemid<>-1 and Biztypeid<>-1 and accountid<>-1\r\n                 group by   \r\n                  MRDNO,\r\n                 CATEGORY,\r\n                 SUBCATEGORY,\r\n                 -- REFERENCENUMBER,\r\n                 DOCUMENTNUMBER,\r\n                 DOCUMENTDATE,     \r\n                 BILLERNAME,\r\n                 -- REMARKS,\r\n                 ALLOCATION,\r\n                 OU,\r\n                 TYPEOFIMPORT,\r\n                 CONTACTID,\r\n                 PARTYAGENTID,\r\n                 PARTYBRANCHID,\r\n                 BILLTOADDERESSID,\r\n                 ISNULL(MMHEADPARTYAGENTID,-1),\r\n                 OUID,\r\n                 OUCURRENCYID,\r\n                 PERIODID,\r\n                 BIZTYPECLASSID,\r\n                 BIZTYPEID,\r\n                 STOREID,\r\n                 OTHERCHARGEID,\r\n                 ADDITIONALCHARGEID,\r\n                 ACCOUNTPOSTTYPE,\r\n                 ALLOCATIONID,\r\n                 TAXTRANSACTIONTYPEID\r\n";
                query = commonFunction.ChangedByNamedParam(query, paramNames, paramValues);
                OBLARIOClinicalDTOs = genericDAL.ExceuteSelectQuery<OBLARIOClinicalDTO>(query, LoginDTO, -1, -1, null);
                #endregion


                #region Get OBLARIO Clinical Detail record
                // For insured bills, the full bill amount and patient share go only on the first
                // row of each document, and the rest get 0, so the later per-item
                // sums do not repeat bill totals. For example, with two rows of a 500 bill,
                // PATIENTPAID becomes 500 and 0. Uninsured rows use their own PATIENTPAID.
                query = " SELECT  \r\n             DOCUMENTNUMBER,\r\n             ITEMID,\r\n             ITEMCODE,\r\n             PURCHASEUOMID,\r\n             ITEMISSTOCKPOSTING,\r\n             ITEMNAME ,      \r\n             ACCOUNTID,\r\n             ACCOUNTCODE,\r\n             INSTRUMENTID,\r\n             INSTRUMENTACCOUNTID,  \r\n\t             -- case when INSURANCEAMOUNT=0 then  PATIENTPAID  else    DOCUMENTAMOUNT end  as PATIENTPAID,  \r\n\t            -- case when INSURANCEAMOUNT=0 then  PATIENTPAID  else    b.PATIENTAMOUNT  end  as INSTRUMENTAMOUNT  \r\n             case when INSURANCEAMOUNT=0 then  PATIENTPAID  else  case when row_number() over(partition by  DOCUMENTNUMBER order by   DOCUMENTNUMBER,ItemId)=1 then   DOCUMENTAMOUNT  else 0 end end  as PATIENTPAID,    \r\n             case when INSURANCEAMOUNT=0 then  PATIENTPAID  else  case when row_number() over(partition by  DOCUMENTNUMBER order by   DOCUMENTNUMBER,ItemId)=1 then   PATIENTAMOUNT   else 0 end end  as INSTRUMENTAMOUNT  \r\n\r\n          FROM   temp:newid    \r\n             where ouid<>-1 and periodid<>-1 and partyagentid<>-1 and Itemid<>-1 and Biztypeid<>-1 and accountid<>-1\r\n";
                query = commonFunction.ChangedByNamedParam(query, paramNames, paramValues);
                // Uses the same WHERE clause as the header query, so details and headers cover the
                // same rows. The loop below matches them on DOCUMENTNUMBER only.
                clinicalDetails = genericDAL.ExceuteSelectQuery<OBLARIOClinicalDetailDTO>(query, LoginDTO, -1, -1, null);
                #endregion


                // Passes the temp table name as "Temp" + id together with the current DAL, before
                // that DAL commits.
                DefineCacheForonlyOneTransaction(LoginDTO, "Temp" + tableId, genericDAL);

                genericDAL.Commit();


                // Collects every built head. Totals are worked out for all heads before any of
                // them is saved.
                List<MMHeadDTO> mmHeads;
                mmHeads = new List<MMHeadDTO>();

                #endregion


                #region Loop and insert header and detail
                // Fourth unit of work. The charge and voucher helpers below use it, and it is
                // committed once all heads are built.
                genericDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                for (int i = 0; i < OBLARIOClinicalDTOs.Count; i++)
                {
                    MMHeadDTO mmHead = new MMHeadDTO();

                    // Keeps the source bill number so the save loop can write the new document id
                    // back onto ERP_OP_FIN_DATA rows with that BILL_NUM.
                    mmHead.ClinicalDataPostNumber = OBLARIOClinicalDTOs[i].DOCUMENTNUMBER;

                    // Id and version 0 make this a new record for the save call.
                    mmHead.MMHeadId = 0;
                    mmHead.MMHeadVersion = 0;

                    mmHead.OUId = OBLARIOClinicalDTOs[i].OUID;
                    mmHead.MMHeadPeriodId = OBLARIOClinicalDTOs[i].PERIODID;
                    // Converting the date to "dd-MMM-yyyy" and back drops the time of day, leaving
                    // midnight of the same date. The reference date and the party reference date
                    // below reuse this value.
                    mmHead.MMHeadDate = Convert.ToDateTime(OBLARIOClinicalDTOs[i].DOCUMENTDATE.ToString("dd-MMM-yyyy"));
                    mmHead.MMHeadNumber = OBLARIOClinicalDTOs[i].DOCUMENTNUMBER;
                    mmHead.MMHeadReferenceDate = mmHead.MMHeadDate;
                    mmHead.MMHeadReferenceNumber = OBLARIOClinicalDTOs[i].REFERENCENUMBER;
                    mmHead.MMHeadPartyReferenceNumber = "";
                    mmHead.MMHeadPartyReferenceDate = mmHead.MMHeadDate;

                    mmHead.BizTransactionTypeBIZTransactionTypeClassId = OBLARIOClinicalDTOs[i].BIZTYPECLASSID;
                    mmHead.BizTransactionTypeId = OBLARIOClinicalDTOs[i].BIZTYPEID;

                    mmHead.MMHeadDocumentChargesId = OBLARIOClinicalDTOs[i].OTHERCHARGEID;
                    mmHead.PartyId = OBLARIOClinicalDTOs[i].PARTYAGENTID;
                    mmHead.PartyBranchId = OBLARIOClinicalDTOs[i].PARTYBRANCHID;
                    mmHead.BillToAddressId = OBLARIOClinicalDTOs[i].BILLTOADDERESSID;
                    // Ship-to fields copy the bill-to party, branch and address; the head has no
                    // separate ship-to source.
                    mmHead.ShipToAddressId = OBLARIOClinicalDTOs[i].BILLTOADDERESSID;
                    mmHead.ShipToPartyId = OBLARIOClinicalDTOs[i].PARTYAGENTID;
                    mmHead.ShipToPartyBranchId = OBLARIOClinicalDTOs[i].PARTYBRANCHID;
                    mmHead.PartyAgentId = OBLARIOClinicalDTOs[i].PARTYAGENTID;

                    mmHead.AllocationId = OBLARIOClinicalDTOs[i].ALLOCATIONID;
                    mmHead.ContactId = OBLARIOClinicalDTOs[i].CONTACTID;

                    // The tax and the duty transaction types are both set from the same resolved
                    // value.
                    mmHead.TaxTransactionTypeId = OBLARIOClinicalDTOs[i].TAXTRANSACTIONTYPEID;
                    mmHead.DutyTransactionTypeId = OBLARIOClinicalDTOs[i].TAXTRANSACTIONTYPEID;
                    mmHead.StoreId = OBLARIOClinicalDTOs[i].STOREID;
                    mmHead.FromStoreId = OBLARIOClinicalDTOs[i].STOREID;
                    mmHead.CurrencyId = OBLARIOClinicalDTOs[i].OUCURRENCYID;
                    mmHead.PaymentTermId = -1900000000;
                    mmHead.IsAccountPosting = Convert.ToByte(OBLARIOClinicalDTOs[i].ACCOUNTPOSTTYPE);
                    // A case-insensitive match on "regular" gives payment mode 2, and any other
                    // category gives 6. A NULL CATEGORY would throw here and abort the whole
                    // import through the outer catch.
                    if (OBLARIOClinicalDTOs[i].CATEGORY.ToLower() == "regular")
                    {
                        mmHead.MMHeadModeOfPayment = 2;

                    }
                    else
                    {
                        mmHead.MMHeadModeOfPayment = 6;
                    }

                    // The header's insurance total goes into the COD amount, and its patient total
                    // (the MAX of PATIENTPAID) into the LR amount.
                    mmHead.MMHeadCODAmount = Convert.ToDouble(OBLARIOClinicalDTOs[i].INSURANCEAMOUNT);
                    mmHead.MMHeadLRAmount = Convert.ToDouble(OBLARIOClinicalDTOs[i].PATIENTAMOUNT);

                    
#pragma warning disable CS0618 // 'MMHeadDTO.MMDetailArray' is obsolete

                    List<TalraVia.DTO.MMHead.MMDetailDTO> mmDetails = new List<TalraVia.DTO.MMHead.MMDetailDTO>();

                    #region Create Unique OBLARIO Clinical record for Document,Item

                    // Takes every detail row with this bill number. When several headers share a
                    // number, each of them receives all of that number's rows.
                    List<OBLARIOClinicalDetailDTO> documentDetails = clinicalDetails.FindAll(
                        delegate (OBLARIOClinicalDetailDTO p) { return (p.DOCUMENTNUMBER == OBLARIOClinicalDTOs[i].DOCUMENTNUMBER); }
                        );

                    // Gives one entry per distinct ITEMID; the descriptive fields come from the
                    // first row of each group. The loop below takes the line value from its own
                    // per-item sum, not from the summed fields here.
                    var TempUnqiueClinicalWithItem = documentDetails.GroupBy(e1 => new
                    {
                        e1.ITEMID

                    }).Select(echargesub => new OBLARIOClinicalDetailDTO
                    {
                        ITEMID = echargesub.Key.ITEMID,
                        PATIENTPAID = echargesub.Sum(l => l.PATIENTPAID),
                        INSURANCEAMOUNT = echargesub.Sum(l => l.INSURANCEAMOUNT),
                        ACCOUNTID = echargesub.First().ACCOUNTID,
                        ACCOUNTCODE = echargesub.First().ACCOUNTCODE,
                        PATIENTAMOUNT = echargesub.Sum(l => l.PATIENTAMOUNT),
                        ITEMCODE = echargesub.First().ITEMCODE,
                        PURCHASEUOMID = echargesub.First().PURCHASEUOMID,
                        ITEMISSTOCKPOSTING = echargesub.First().ITEMISSTOCKPOSTING,
                        ITEMNAME = echargesub.First().ITEMNAME

                    }).ToList();
                    #endregion



                    for (int j = 0; j < TempUnqiueClinicalWithItem.Count; j++)
                    {
                        // Adds up PATIENTPAID over every row of this item. Example: an insured 500
                        // bill with two rows of item 7 and one of item 9 is ordered by ItemId, so
                        // the first item-7 row gets 500 and the other rows get 0. Item 7 then sums
                        // to 500 and item 9 to 0.
                        List<OBLARIOClinicalDetailDTO> itemDetails = documentDetails.FindAll(
                            delegate (OBLARIOClinicalDetailDTO p) { return (p.ITEMID == TempUnqiueClinicalWithItem[j].ITEMID); }
                            );

                        double sum = 0;
                        for (int i1 = 0; i1 < itemDetails.Count; i1++)
                        {
                            sum = sum + Convert.ToDouble(itemDetails[i1].PATIENTPAID);
                        }



                        TalraVia.DTO.MMHead.MMDetailDTO mmDetail = new TalraVia.DTO.MMHead.MMDetailDTO();
                        // Serial numbers start at 0 and follow the group order.
                        mmDetail.MMDetailSlNo = Convert.ToInt16(j);
                        mmDetail.MMDetailStockPostType = 2;
                        mmDetail.ItemId = TempUnqiueClinicalWithItem[j].ITEMID;
                        mmDetail.ItemIsStockPosting = Convert.ToByte(TempUnqiueClinicalWithItem[j].ITEMISSTOCKPOSTING);
                        mmDetail.ItemCode = TempUnqiueClinicalWithItem[j].ITEMCODE;
                        mmDetail.ItemName = TempUnqiueClinicalWithItem[j].ITEMNAME;
                        mmDetail.MMDetailProductDescription = TempUnqiueClinicalWithItem[j].ITEMNAME;
                        mmDetail.AccountId = TempUnqiueClinicalWithItem[j].ACCOUNTID;
                        mmDetail.AccountCode = TempUnqiueClinicalWithItem[j].ACCOUNTCODE;

                        mmDetail.StoreId = -1;
                        mmDetail.SKUId = -1;
                        mmDetail.TransactionUOMId = TempUnqiueClinicalWithItem[j].PURCHASEUOMID;
                        mmDetail.PackId = -1;
                        // Quantity is fixed at 1, so rate, basic, gross and net values all equal
                        // the item's summed PATIENTPAID.
                        mmDetail.MMDetailGoodQuantity = 1;
                        mmDetail.MMDetailTransactionActualQuantity = 1;
                        mmDetail.MMDetailActualQuantity = 1;
                        mmDetail.MMDetailTransactionQuantity = 1;
                        mmDetail.MMDetailItemNetWeight = 1;
                        mmDetail.MMDetailItemGrossWeight = 1;
                        mmDetail.MMDetailRejectedQuantity = 0; ;
                        mmDetail.MMDetailReworkQuantity = 0;
                        mmDetail.MMDetailOtherQuantity = 0;
                        mmDetail.MMDetailRate = sum;
                        mmDetail.MMDetailRateFC = sum;
                        mmDetail.MMDetailTransactionRate = sum;


                        mmDetail.MMDetailTransactionCurrencyConversion = 1;
                        mmDetail.MMDetailRateConversion = 1;



                        // Every line takes the header's remarks, which is the MAX of that bill's
                        // remarks.
                        mmDetail.MMDetailRemarks = OBLARIOClinicalDTOs[i].REMARKS;
                        mmDetail.MMDetailDetailChargesId = OBLARIOClinicalDTOs[i].ADDITIONALCHARGEID;

                        mmDetail.MMDetailItemGrossValue = sum;
                        mmDetail.MMDetailItemNetValue = sum;
                        mmDetail.MMDetailItemBasicValue = sum;
                        mmDetail.MMDetailItemBasicValueFC = sum;
                        mmDetail.MMDetailItemNetCost = sum;

                        // Header charges are reassigned onto the head once per item line, and not
                        // at all for a head with no lines. The detail charges then use the head as
                        // just updated.
                        mmHead = AssignHeaderCharges(mmHead.MMHeadDocumentChargesId, mmHead, OBLARIOClinicalDTOs[i].OUCURRENCYID, -1, genericDAL, LoginDTO);
                        mmDetail = AssignDetailCharges(mmDetail.MMDetailDetailChargesId, mmHead, OBLARIOClinicalDTOs[i].OUCURRENCYID, -1, mmDetail, genericDAL, LoginDTO);


                        mmDetails.Add(mmDetail);

                    }


                    mmHead.MMDetailArray = mmDetails;
#pragma warning restore CS0618 // 'MMHeadDTO.MMDetailArray' is obsolete



                    // Instruments are built from the ungrouped detail rows of the document, so
                    // each row's instrument amount from the detail query reaches this helper.
                    mmHead.VoucherInstrumentDTOs = this.FormVoucherInstruemntDTONew(documentDetails, mmHead.MMHeadDate, -1);

                    // Heads whose class equals the ELSE value of the business type CASE get flag
                    // 0; any other class gets 1.
                    if (mmHead.BizTransactionTypeBIZTransactionTypeClassId == -1799999904)
                    {
                        mmHead = this.CustomVoucherFormingFromMMHead(0, mmHead, LoginDTO, genericDAL);


                    }
                    else
                    {
                        mmHead = this.CustomVoucherFormingFromMMHead(1, mmHead, LoginDTO, genericDAL);


                    }


                    mmHeads.Add(mmHead);
                }
                // All head construction is committed at once, before totals are worked out and
                // before any save starts.
                genericDAL.Commit();
                #endregion
                #region Updation of Overall Quantity,value

                // Totals come from summing the lines. Because each line has quantity 1, the total
                // quantity equals the number of distinct items. Example: lines worth 500 and 0
                // give quantity 2 and net value 500. Values are summed as decimal and stored as
                // double.
                for (int i = 0; i < mmHeads.Count; i++)
                {

                    decimal totalQuantity;
                    totalQuantity = 0;

                    decimal totalBasicValue;
                    totalBasicValue = 0;


                    decimal totalNetCost;
                    totalNetCost = 0;

                    decimal totalGrossValue;
                    totalGrossValue = 0;

                    decimal totalNetValue;
                    totalNetValue = 0;


#pragma warning disable CS0618 // 'MMHeadDTO.MMDetailArray' is obsolete
                    for (int j = 0; j < mmHeads[i].MMDetailArray.Count; j++)
                    {
                        totalQuantity = totalQuantity + Convert.ToDecimal(mmHeads[i].MMDetailArray[j].MMDetailActualQuantity);
                        totalBasicValue = totalBasicValue + Convert.ToDecimal(mmHeads[i].MMDetailArray[j].MMDetailItemBasicValue);
                        totalNetCost = totalNetCost + Convert.ToDecimal(mmHeads[i].MMDetailArray[j].MMDetailItemNetCost);
                        totalGrossValue = totalGrossValue + Convert.ToDecimal(mmHeads[i].MMDetailArray[j].MMDetailItemGrossValue);
                        totalNetValue = totalNetValue + Convert.ToDecimal(mmHeads[i].MMDetailArray[j].MMDetailItemNetValue);

                    }
#pragma warning restore CS0618 // 'MMHeadDTO.MMDetailArray' is obsolete

                    mmHeads[i].MMHeadTotalQuantity = Convert.ToDouble(totalQuantity);
                    mmHeads[i].MMHeadTotalItemBasicValue = Convert.ToDouble(totalBasicValue);
                    mmHeads[i].MMHeadCostValue = Convert.ToDouble(totalNetCost);
                    mmHeads[i].MMHeadTotalItemGrossValue = Convert.ToDouble(totalGrossValue);
                    mmHeads[i].MMHeadTotalNetValue = Convert.ToDouble(totalNetValue);
                    mmHeads[i].MMHeadTotalNetValueFC = Convert.ToDouble(totalNetValue);


                    // Status 0 is raised to 1; any other status the helpers may have set is kept.
                    if (mmHeads[i].MMHeadStatus == 0)
                    {
                        mmHeads[i].MMHeadStatus = 1;
                    }

                }
                #endregion


                // New instance for the employee lookup and the later write-backs. Unlike earlier
                // stages, it is built with the first flag set to true.
                genericDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                #region MM Head Save
                IList employeeResult;
                // The highest employee id other than -1 becomes the default incharge for heads
                // left at -1. If the query returns no rows, employeeId stays -1.
                employeeResult = genericDAL.ExceuteSelectQuery("select MAX(Employeeid) as Employeeid from MEMPLOYEE where EMPLOYEEID<>-1", LoginDTO, -1, -1);
                int employeeId = -1;
                if (employeeResult.Count == 0)
                {

                }
                else
                {
                    employeeId = Convert.ToInt32(employeeResult[0]);
                }

                genericDAL.Commit();


                string importLog = "";
                for (int i = 0; i < mmHeads.Count; i++)
                {
                    // Save reads the working OU and period from LoginDTO, so they are switched per
                    // head. After the loop, the caller's LoginDTO keeps the values of the last
                    // head.
                    LoginDTO.WorkOUId = mmHeads[i].OUId;
                    LoginDTO.WorkPeriodId = mmHeads[i].MMHeadPeriodId;
                    String documentNumber = mmHeads[i].MMHeadNumber;
                    if (mmHeads[i].InchargeId == -1)
                    {
                        mmHeads[i].InchargeId = employeeId;
                    }
                    try
                    {
                        String json = commonFunction.SerializeJosn(mmHeads[i]);
                        String savedNumber = mmHeadBLL.Save(mmHeads[i], LoginDTO, null, false, -1, 0);
                        importLog = importLog + "Record  saved for " + documentNumber + "with " + savedNumber + "\r\n\r\n";
                        genericDAL =
                 new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(
                     LoginDTO, true, false);
                        // Writes the saved document's id onto the source rows of this bill,
                        // matched on the saved number and business type. These rows then fail the
                        // DOCUMENTID = -1 filter on later runs. Text values are placed between
                        // single quotes with embedded quotes doubled; the business type id is
                        // numeric and is left unquoted.
                        query = "UPDATE ERP_OP_FIN_DATA SET DOCUMENTID=TMMHEAD.documentid FROM TMMHEAD WHERE 1=1 AND TMMHEAD.DOCUMENTNUMBER=':documentnumber' and TMMHEAD.BIZTRANSACTIONTYPEID=:biztypeid and BILL_NUM=':id'";
                        query = query.Replace(":documentnumber", (savedNumber ?? "").Replace("'", "''"));
                        query = query.Replace(":biztypeid", mmHeads[i].BizTransactionTypeId.ToString());
                        query = query.Replace(":id", mmHeads[i].ClinicalDataPostNumber.ToString().Replace("'", "''"));


                        genericDAL.ExceuteQuery(query, LoginDTO);
                        // A new DAL is built and committed for each document, so a failure later
                        // in the loop does not undo write-backs already done.
                        genericDAL.Commit();
                    }
                    catch (Exception saveException)
                    {
                        if (saveException.InnerException == null)
                        {
                            importLog = importLog + "Record not saved for " + documentNumber + " because of " + saveException.Message + "\r\n\r\n";
                        }
                        else
                        {
                            importLog = importLog + "Record not saved for " + documentNumber + " because of " + saveException.InnerException.Message + "\r\n\r\n";
                        }

                    }

                }

                // The import log lists every head's outcome. The returned folder also holds the
                // validation log written earlier.
                commonFunction.WriteJosnToFile(importLog, logPath + "\\IMPORT.txt");
                return logPath;
                #endregion

            }
            catch (Exception ex)
            {
                if (genericDAL != null)
                {
                    // Only the current DAL is rolled back. The temp table and stages committed
                    // earlier are not affected by this rollback.
                    genericDAL.Rollback();
                }

                throw ex;
            }
            finally
            {
                String dropQuery = "" +
                           "DROP TABLE TEMP:tableid";
                // Builds "TEMP" + id, the same table that "temp:newid" named in the queries above.
                dropQuery = dropQuery.Replace(":tableid", tableId);

                // Runs on success and on failure, but only when creation was committed. This keeps
                // the GUID-named tables from piling up in the database.
                if (tableId != "" && tableCreated)
                {
                    applicationConnection.Executequery(dropQuery, LoginDTO);
                }


                query = "";
                genericDAL = null;
                commonFunction = null;

                OBLARIOClinicalDTOs = null;
                mmHeadBLL = null;
                logPath = null;
                logDAL = null;
                applicationConnection = null;
            }

        }
        #endregion
    }
}
