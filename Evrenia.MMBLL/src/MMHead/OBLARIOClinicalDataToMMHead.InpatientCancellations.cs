/*
 * Imports unposted inpatient cancellation bills from ERP_IP_FIN_DATA_CANC as MM documents. Rows
 * with DOCUMENTID = -1 are copied into a temp table named by a fresh GUID, with -1 placeholders
 * for every master id. A chain of UPDATE joins fills the ids in a fixed order, since later joins
 * read ids set by earlier ones. Lock validation queries run against the table and write what they
 * find to a per-run log folder. Grouped header rows and per-item detail rows are then turned into
 * MMHeadDTOs, each saved through MMHeadBLL, and the new document id is written back to the source
 * rows. The temp table is dropped in finally, but only once it exists.
 */
#pragma warning disable CS1591
using Omu.ValueInjecter;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Evrenia.AccountsBLL;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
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
using TalraVia.DTO.MMHead;



namespace Evrenia.MMBLL.MMHead
{
    public partial class OBLARIOClinicalDataToMMHead
    {

        /// <summary>
        /// Returns the per-run log folder, which holds the validation log and IMPORT.txt. A save
        /// failure for one document is written to IMPORT.txt and the loop goes on. Any other
        /// exception rolls back the DAL that is current at that moment and is rethrown. Phases that
        /// were already committed stay committed. The caller's LoginDTO is changed: WorkOUId and
        /// WorkPeriodId keep the values of the last document processed.
        /// </summary>
        public string POST_ERP_IP_FIN_DATA_CANC(LoginDTO LoginDTO)
        {
            string sqlQry = "";
            IGenericLazyLoadingFrameDAL genericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IList<OBLARIOClinicalDTO> OBLARIOClinicalDTOs = null;
            List<OBLARIOClinicalDetailDTO> OBLARIOClinicalDetailDTOs = null;
            MMHeadBLL MmHeadBLL = new MMHeadBLL();
            string LinkLocationCombineString = "";
            ILogFrameDAL log = new LogFrameDAL();

            ApplicationConnection applicationConnection = new ApplicationConnection();
            // Temp table suffix. The queries reach it through the :newid placeholder and the drop
            // script through :tableid, so both placeholders must keep getting this same value.
            string OBLARIOClinicalTableId = "";

            // Becomes true only after the SELECT INTO has committed, so finally never tries to
            // drop a table that was never created.
            bool tableFlag = false;
           
          
            try
            {
                OBLARIOClinicalTableId = Guid.NewGuid().ToString();
                // Dashes are removed so the GUID text can sit directly inside a table name.
                OBLARIOClinicalTableId = OBLARIOClinicalTableId.Replace('-'.ToString(), "");
                string[] argNames;
                object[] arValuesObj;

                // The same id is registered under both names, so queries written with either
                // placeholder resolve to the same temp table.
                argNames = new string[] { "tableid","newid" };
                arValuesObj = new object[] { OBLARIOClinicalTableId,OBLARIOClinicalTableId };

                genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);



               
                    // Copies only rows still unposted (DOCUMENTID = -1); the write-back after each
                    // save sets DOCUMENTID, so those rows are skipped on the next run. Because the
                    // date comparison is unknown for NULL, rows with a NULL BILL_DATE are not
                    // copied. PATIENTAMOUNT is the total less insurance, with NULL insurance
                    // counted as 0: BILL_TOT_AMT 1000 with TPA_AMT NULL gives 0 and 1000. The long
                    // ITEMNAME and ACCOUNTCODE literals make SELECT INTO size those columns to the
                    // literal's length, which leaves room for the values copied in later.
                    sqlQry = @"SELECT  ID                                                                                                                                           AS ID,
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
                // Swaps the placeholder for the temp id before the statement runs. Every query
                // below repeats this step because each one reuses the same placeholder.
                sqlQry = commonFunctionFrameDAL.ChangedByNamedParam(sqlQry, argNames, arValuesObj);
                genericLazyLoadingFrameDAL.ExceuteQuery(sqlQry, LoginDTO);
                // Committed on its own, so the temp table survives even if a later phase fails;
                // finally then removes it.
                genericLazyLoadingFrameDAL.Commit();
                tableFlag = true;


                // A fresh unit of work for the whole enrichment chain, which is committed once
                // after the instrument update.
                genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Matches the patient number to a contact by name. Rows without a match keep
                // CONTACTID -1, and CONTACTID is not among the filters applied later, so such rows
                // still import.
                sqlQry = @"update temp:newid 
          set CONTACTID =MCONTACT.CONTACTID
           from
           MCONTACT 
           WHERE temp:newid.MRDNO=MCONTACT.NAME 
";
                sqlQry = commonFunctionFrameDAL.ChangedByNamedParam(sqlQry, argNames, arValuesObj);
                genericLazyLoadingFrameDAL.ExceuteQuery(sqlQry, LoginDTO);                                

                // Resolves the party from the subcategory text and takes that party's default
                // address for billing.
                sqlQry = @"update temp:newid
           set PARTYAGENTID=MPARTY.PARTYID,BILLTOADDERESSID=MPARTY.DEFAULTADDRESSID
            from
            MPARTY
            WHERE temp:newid.SUBCATEGORY=MPARTY.PARTYNAME
";
                sqlQry = commonFunctionFrameDAL.ChangedByNamedParam(sqlQry, argNames, arValuesObj);
                genericLazyLoadingFrameDAL.ExceuteQuery(sqlQry, LoginDTO);

                // Reads the PARTYAGENTID set just above, so it must follow the party update. If a
                // party has several branches, UPDATE ... FROM takes one matching row without any
                // defined order.
                sqlQry = @"update temp:newid 
         set PARTYBRANCHID=MPARTYBRANCH.PARTYBRANCHID
          from
          MPARTYBRANCH  
          WHERE temp:newid.PARTYAGENTID=MPARTYBRANCH.PARTYID
";
                sqlQry = commonFunctionFrameDAL.ChangedByNamedParam(sqlQry, argNames, arValuesObj);
                genericLazyLoadingFrameDAL.ExceuteQuery(sqlQry, LoginDTO);

                // Resolves the organization unit by short name and carries its currency, which
                // later becomes the document currency.
                sqlQry = @"update temp:newid 
        set OUID=MORGANIZATIONUNIT.OUID, OUCURRENCYID = MORGANIZATIONUNIT.currencyid 
         from
         MORGANIZATIONUNIT 
         WHERE temp:newid.OU=MORGANIZATIONUNIT.ORGANIZATIONUNITSHORTNAME
";
                sqlQry = commonFunctionFrameDAL.ChangedByNamedParam(sqlQry, argNames, arValuesObj);
                genericLazyLoadingFrameDAL.ExceuteQuery(sqlQry, LoginDTO);

                // Picks the period whose date range contains the bill date, leaving out the -1
                // period. Dates outside every range keep PERIODID -1, and those rows are dropped
                // at selection.
                sqlQry = @"update temp:newid 
            set PERIODID=MPERIOD.PERIODID
             from
             MPERIOD 
             WHERE temp:newid.DOCUMENTDATE BETWEEN MPERIOD.FROMDATE AND MPERIOD.TODATE AND MPERIOD.PERIODID<>-1
";
                sqlQry = commonFunctionFrameDAL.ChangedByNamedParam(sqlQry, argNames, arValuesObj);
                genericLazyLoadingFrameDAL.ExceuteQuery(sqlQry, LoginDTO);

                // Needs OUID and PERIODID from the two updates above. The class is chosen from
                // TYPEOFIMPORT. Every row here is loaded as 'SALE RETURN', so only business types
                // of class -1799999903 can match, and BIZTYPECLASSID ends up either -1 or that
                // value.
                sqlQry = @"update temp:newid 
        set ACCOUNTPOSTTYPE=MBIZTRANSACTIONTYPE.ACCOUNTPOSTTYPE, STOREID=MBIZTRANSACTIONTYPE.STOREID, BIZTYPECLASSID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID, BIZTYPEID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID,OTHERCHARGEID=MBIZTRANSACTIONTYPE.OTHERCHARGEID,ADDITIONALCHARGEID=MBIZTRANSACTIONTYPE.ADDITIONALCHARGEID
         from
         MBIZTRANSACTIONTYPE 
         WHERE temp:newid.OUID=MBIZTRANSACTIONTYPE.OUID 
         AND temp:newid.PERIODID=MBIZTRANSACTIONTYPE.PERIODID 
         AND CASE WHEN temp:newid.TYPEOFIMPORT='SALE RETURN' THEN -1799999903 ELSE  -1799999904 END =MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID
";

                sqlQry = commonFunctionFrameDAL.ChangedByNamedParam(sqlQry, argNames, arValuesObj);
                genericLazyLoadingFrameDAL.ExceuteQuery(sqlQry, LoginDTO);


                // For REGULAR bills, replaces the party, address and branch found from the
                // subcategory with the business type's own party. Its branch is the first one
                // found, or -1 if there is none. This must run after the business type update,
                // because it joins on BIZTYPEID.
                sqlQry = @"update temp:newid 
       set PARTYAGENTID=MBIZTRANSACTIONTYPE.PARTYID,BILLTOADDERESSID=MPARTY.DEFAULTADDRESSID,PARTYBRANCHID=ISNULL((select top(1) MPARTYBRANCH.PARTYBRANCHID from MPARTYBRANCH where MPARTYBRANCH.PARTYID=MBIZTRANSACTIONTYPE.PARTYID),-1)
        from
        MBIZTRANSACTIONTYPE,MPARTY 
        WHERE temp:newid.BIZTYPEID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID AND MBIZTRANSACTIONTYPE.PARTYID=MPARTY.PARTYID AND temp:newid.CATEGORY='REGULAR'
";

                sqlQry = commonFunctionFrameDAL.ChangedByNamedParam(sqlQry, argNames, arValuesObj);
                genericLazyLoadingFrameDAL.ExceuteQuery(sqlQry, LoginDTO);



                // ITEMCODE was built as MAJOR_CD-MINOR_CD, so codes 'LAB' and '01' must exist as
                // item code 'LAB-01'. Rows whose item is not found keep ITEMID -1 and are filtered
                // out later.
                sqlQry = @"update temp:newid 
        set ITEMID=MITEM.ITEMID,ITEMISSTOCKPOSTING=MITEM.ISSTOCKPOSTING,ITEMNAME=MITEM.ITEMNAME,PURCHASEUOMID=MITEM.PURCHASEUOMID
            from
            MITEM 
            WHERE temp:newid.ITEMCODE=MITEM.ITEMCODE
";

                sqlQry = commonFunctionFrameDAL.ChangedByNamedParam(sqlQry, argNames, arValuesObj);
                genericLazyLoadingFrameDAL.ExceuteQuery(sqlQry, LoginDTO);                

                // Resolves the allocation from the doctor name. An unmatched doctor leaves
                // ALLOCATIONID at -1, which does not exclude the row.
                sqlQry = @"update temp:newid 
        set ALLOCATIONID=MALLOCATION.ALLOCATIONID
            from
            MALLOCATION 
            WHERE temp:newid.ALLOCATION=MALLOCATION.ALLOCATIONNAME
";
                sqlQry = commonFunctionFrameDAL.ChangedByNamedParam(sqlQry, argNames, arValuesObj);
                genericLazyLoadingFrameDAL.ExceuteQuery(sqlQry, LoginDTO);

                // Finds the tax transaction type through the party's per-OU tax type details,
                // limited to the same class rule as the business type update. It uses the final
                // PARTYAGENTID, so it has to come after the REGULAR override.
                sqlQry = @"update temp:newid 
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
                sqlQry = commonFunctionFrameDAL.ChangedByNamedParam(sqlQry, argNames, arValuesObj);
                genericLazyLoadingFrameDAL.ExceuteQuery(sqlQry, LoginDTO);

                // Picks the item's account from its material account detail for the resolved tax
                // transaction type. The CASE chooses the column from the transaction type's TYPE;
                // for example, TYPE 3 reads SALESRETURNACCOUNTID. The same CASE in the join
                // fetches the account code. If TAXTRANSACTIONTYPEID or ITEMID is still -1, nothing
                // matches and ACCOUNTID stays -1.
                sqlQry = @"Update 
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
                sqlQry = commonFunctionFrameDAL.ChangedByNamedParam(sqlQry, argNames, arValuesObj);
                genericLazyLoadingFrameDAL.ExceuteQuery(sqlQry, LoginDTO);

                // Maps the payment mode text to a fixed instrument id and takes that instrument's
                // account. Any other text maps to instrument -1.
                sqlQry = @"update temp:newid 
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
                sqlQry = commonFunctionFrameDAL.ChangedByNamedParam(sqlQry, argNames, arValuesObj);
                genericLazyLoadingFrameDAL.ExceuteQuery(sqlQry, LoginDTO);

                // Commits every enrichment update together, so the validation queries and the
                // selects below see the resolved ids.
                genericLazyLoadingFrameDAL.Commit();

                genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);



                // A new GUID per run keeps the logs and IMPORT.txt of separate runs in separate
                // folders.
                LinkLocationCombineString = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/EFLCLINICAL/" + Guid.NewGuid().ToString() + "/";

                if (!Directory.Exists(LinkLocationCombineString))
                {
                    Directory.CreateDirectory(LinkLocationCombineString);
                }

                string Logdata = "Log generated On:- " + (DateTime.Now).ToString("dd-MM-yyyy HH:mm:ss") + "\r\n" +
                 "Lock Code:- OBLARIO CLINICAL IP CANC" + "\r\n" +
                 "Lock Description:- OBLARIO CLINICAL IP CANC Validation Before Importing" + "\r\n" +
                 "For Database:- " + LoginDTO.DatabaseName + "\r\n" +
                 "Lock Created By:- " + LoginDTO.UserCode + "\r\n";
                log.WriteLog(LinkLocationCombineString, "EFLCLINICALIPCancellationVaidation.txt", Logdata, false);

                string exe = "";

                // Loads the validation queries attached to one fixed lock and runs them in
                // Sortorder. A query that returns any row counts as a finding and is written to
                // the log. Findings do not stop the import.
                List<LockValidation> lockValidations = (List<LockValidation>)genericLazyLoadingFrameDAL.GetCondition<LockValidation>("Lock.Id", -1799998630, OperationType.Equal, LoginDTO);
                lockValidations = lockValidations.OrderBy(b => b.Sortorder).ToList();
                bool flg = false;
                for (int lockvalidcount = 0; lockvalidcount < lockValidations.Count; lockvalidcount++)
                {
                    exe = lockValidations[lockvalidcount].Expression;
                    // Points the stored expression at this run's temp table before it runs.
                    exe = exe.Replace(":tableid", OBLARIOClinicalTableId);
                    IList val = genericLazyLoadingFrameDAL.ExceuteSelectQuery(exe, LoginDTO, -1, -1);
                    if (val.Count > 0)
                    {
                        log.WriteLog(LinkLocationCombineString, "EFLCLINICALIPCancellationVaidation.txt", "\r\n\r\n", false);
                        flg = true;
                        ArrayList listofcolumns = new ArrayList();
                        // Column names for the log header, each padded to 30 characters. Longer
                        // names are not cut, so the columns after them shift to the right.
                        listofcolumns = applicationConnection.GetTableSchema(exe, LoginDTO);
                        string row = "";
                        for (int i = 0; i < listofcolumns.Count; i++)
                        {

                            row += listofcolumns[i].ToString().PadRight(30);

                        }
                        log.WriteLog(LinkLocationCombineString, "EFLCLINICALIPCancellationVaidation.txt", (lockvalidcount + 1) + "." + lockValidations[lockvalidcount].Description + "\r\n\r\n", false);
                        log.WriteLog(LinkLocationCombineString, "EFLCLINICALIPCancellationVaidation.txt", row + "\r\n", false);
                        // A single-column result comes back as plain values, not arrays, so each
                        // value is written directly. A null value is written as NULL.
                        if (listofcolumns.Count == 1)
                        {
                            foreach (var item in val)
                            {
                                string rowValues = "";
                                if (item != null)
                                {
                                    rowValues += item.ToString().PadRight(30);
                                }
                                else
                                {
                                    rowValues += "NULL";
                                }

                                log.WriteLog(LinkLocationCombineString, "EFLCLINICALIPCancellationVaidation.txt", rowValues, false);
                            }

                        }
                        else
                        {
                            foreach (var item in val)
                            {
                                Console.WriteLine(item);
                                object[] eachObject = (object[])item;
                                string rowValues = "";

                                // Every multi-column row must have one value per schema column. A
                                // mismatch throws, and the outer catch then aborts the whole
                                // import.
                                if (listofcolumns.Count != eachObject.Length)
                                    throw (new MethodNotAllowedException(ExceptionMessages.UNIB0181));

                                for (int i = 0; i < eachObject.Length; i++)
                                {
                                    if (eachObject[i] != null)
                                    {
                                        rowValues += eachObject[i].ToString().PadRight(30);
                                    }
                                    else
                                    {
                                        rowValues += "Null".PadRight(30);
                                    }
                                }
                                log.WriteLog(LinkLocationCombineString, "EFLCLINICALIPCancellationVaidation.txt", rowValues, false);
                            }
                        }
                    }
                }

                // Commits only when at least one validation returned rows.
                if (flg)
                {
                    genericLazyLoadingFrameDAL.Commit();
                }
                // One header row per bill and set of resolved ids. MAX picks the bill-level values
                // that repeat on each item row. PATIENTAMOUNT here is MAX(PATIENTPAID), not the
                // computed column. The six -1 filters match those of the detail query. If the rows
                // of one bill differ in any grouping column, for example ALLOCATION, the bill
                // yields several headers with the same DOCUMENTNUMBER.
                sqlQry = @" SELECT  
                       -- ID,
                 MRDNO,
                 CATEGORY,
                 SUBCATEGORY,
                 MAX(REFERENCENUMBER) as REFERENCENUMBER,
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
                 -- REFERENCENUMBER,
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
                sqlQry = commonFunctionFrameDAL.ChangedByNamedParam(sqlQry, argNames, arValuesObj);
                // Maps each result column by name onto the DTO.
                OBLARIOClinicalDTOs = genericLazyLoadingFrameDAL.ExceuteSelectQuery<OBLARIOClinicalDTO>(sqlQry, LoginDTO);


                // This reads detail rows using the same -1 filters as the header query, so every
                // detail row belongs to a selected header. When the insurance amount is 0, each
                // row carries its own PATIENTPAID. Otherwise only the first row of each bill
                // carries the full bill amount and the rest carry 0, so adding them up counts
                // the bill once. For example, three rows for one item with DOCUMENTAMOUNT 900 give
                // 900, 0, 0.
                sqlQry = @" SELECT  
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
                sqlQry = commonFunctionFrameDAL.ChangedByNamedParam(sqlQry, argNames, arValuesObj);
                OBLARIOClinicalDetailDTOs = genericLazyLoadingFrameDAL.ExceuteSelectQuery<OBLARIOClinicalDetailDTO>(sqlQry, LoginDTO);

                DefineCacheForonlyOneTransaction(LoginDTO, "Temp" + OBLARIOClinicalTableId, genericLazyLoadingFrameDAL);

                genericLazyLoadingFrameDAL.Commit();


                List<MMHeadDTO> MMHeadDTOs = new List<MMHeadDTO>();

                // A new unit of work for building the documents and the charge lookups, committed
                // after the loop.
                genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                for (int MMHeadCount = 0; MMHeadCount < OBLARIOClinicalDTOs.Count; MMHeadCount++)
                {
                    MMHeadDTO mMHeadDTO = new MMHeadDTO();

                    // Keeps the source bill number so the write-back after saving can find the
                    // rows with that BILL_NUM.
                    mMHeadDTO.ClinicalDataPostNumber = OBLARIOClinicalDTOs[MMHeadCount].DOCUMENTNUMBER;
                    mMHeadDTO.MMHeadId = 0;
                    mMHeadDTO.MMHeadVersion = 0;

                    mMHeadDTO.OUId = OBLARIOClinicalDTOs[MMHeadCount].OUID;
                    mMHeadDTO.MMHeadPeriodId = OBLARIOClinicalDTOs[MMHeadCount].PERIODID;
                    // The round trip through "dd-MMM-yyyy" keeps the calendar date and drops the
                    // time of day. All the reference dates copy this value.
                    mMHeadDTO.MMHeadDate = Convert.ToDateTime((OBLARIOClinicalDTOs[MMHeadCount].DOCUMENTDATE).ToString("dd-MMM-yyyy"));
                    mMHeadDTO.MMHeadNumber = OBLARIOClinicalDTOs[MMHeadCount].DOCUMENTNUMBER;
                    mMHeadDTO.MMHeadReferenceDate = mMHeadDTO.MMHeadDate;
                    mMHeadDTO.MMHeadReferenceNumber = OBLARIOClinicalDTOs[MMHeadCount].REFERENCENUMBER;
                    mMHeadDTO.MMHeadPartyReferenceNumber = "";
                    mMHeadDTO.MMHeadPartyReferenceDate = mMHeadDTO.MMHeadDate;
                    mMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId = OBLARIOClinicalDTOs[MMHeadCount].BIZTYPECLASSID;
                    mMHeadDTO.BizTransactionTypeId = OBLARIOClinicalDTOs[MMHeadCount].BIZTYPEID;
                    mMHeadDTO.MMHeadDocumentChargesId = OBLARIOClinicalDTOs[MMHeadCount].OTHERCHARGEID;
                    mMHeadDTO.PartyId = OBLARIOClinicalDTOs[MMHeadCount].PARTYAGENTID;
                    mMHeadDTO.PartyBranchId = OBLARIOClinicalDTOs[MMHeadCount].PARTYBRANCHID;
                    mMHeadDTO.BillToAddressId = OBLARIOClinicalDTOs[MMHeadCount].BILLTOADDERESSID;
                    mMHeadDTO.ShipToAddressId = OBLARIOClinicalDTOs[MMHeadCount].BILLTOADDERESSID;
                    mMHeadDTO.ShipToPartyId = OBLARIOClinicalDTOs[MMHeadCount].PARTYAGENTID;
                    mMHeadDTO.ShipToPartyBranchId = OBLARIOClinicalDTOs[MMHeadCount].PARTYBRANCHID;
                    mMHeadDTO.PartyAgentId = OBLARIOClinicalDTOs[MMHeadCount].PARTYAGENTID;
                    mMHeadDTO.AllocationId = OBLARIOClinicalDTOs[MMHeadCount].ALLOCATIONID;
                    mMHeadDTO.ContactId = OBLARIOClinicalDTOs[MMHeadCount].CONTACTID;
                    mMHeadDTO.TaxTransactionTypeId = OBLARIOClinicalDTOs[MMHeadCount].TAXTRANSACTIONTYPEID;
                    mMHeadDTO.DutyTransactionTypeId = OBLARIOClinicalDTOs[MMHeadCount].TAXTRANSACTIONTYPEID;
                    mMHeadDTO.StoreId = OBLARIOClinicalDTOs[MMHeadCount].STOREID;
                    mMHeadDTO.FromStoreId = OBLARIOClinicalDTOs[MMHeadCount].STOREID;
                    mMHeadDTO.CurrencyId = OBLARIOClinicalDTOs[MMHeadCount].OUCURRENCYID;
                    mMHeadDTO.PaymentTermId = -1900000000;
                    mMHeadDTO.IsAccountPosting = Convert.ToByte(OBLARIOClinicalDTOs[MMHeadCount].ACCOUNTPOSTTYPE);
                    // Case-insensitive check of the category. REGULAR bills get payment mode 2 and
                    // every other category gets 6.
                    if (OBLARIOClinicalDTOs[MMHeadCount].CATEGORY.ToLower() == "regular")
                    {
                        mMHeadDTO.MMHeadModeOfPayment = 2;
                    }
                    else
                    {
                        mMHeadDTO.MMHeadModeOfPayment = 6;
                    }



                    // Insurance goes to the COD amount and the patient share to the LR amount,
                    // both taken from the grouped header row.
                    mMHeadDTO.MMHeadCODAmount = Convert.ToDouble(OBLARIOClinicalDTOs[MMHeadCount].INSURANCEAMOUNT);
                    mMHeadDTO.MMHeadLRAmount = Convert.ToDouble(OBLARIOClinicalDTOs[MMHeadCount].PATIENTAMOUNT);

                    List<MMDetailDTO> MMDetailDTOs = new List<MMDetailDTO>();
                    List<OBLARIOClinicalDetailDTO> filteredOBLARIOClinicalDetailDTOs = new List<OBLARIOClinicalDetailDTO>();
                    // Details are matched to the header only by document number. If a bill
                    // produced several headers, each of them receives all of that bill's detail
                    // rows.
                    filteredOBLARIOClinicalDetailDTOs = OBLARIOClinicalDetailDTOs.FindAll(r => r.DOCUMENTNUMBER == OBLARIOClinicalDTOs[MMHeadCount].DOCUMENTNUMBER);

                    var TempUnqiueClinicalWithItem = filteredOBLARIOClinicalDetailDTOs.GroupBy(e => e.ITEMID);
                    // One representative row per item. Its item, UOM and account fields feed the
                    // detail line, while the amounts are summed from every row of that item.
                    var TempUnqiueClinicalWithItemDTO = TempUnqiueClinicalWithItem.Select(x => x.FirstOrDefault()).ToList();
                    for (int MMDetailcount = 0; MMDetailcount < TempUnqiueClinicalWithItemDTO.Count; MMDetailcount++)
                    {
                        // Adds up PATIENTPAID over every row of this item. With insurance 0, rows
                        // paying 200 and 300 give a rate of 500.
                        List<OBLARIOClinicalDetailDTO> TempMMDetailDTO = filteredOBLARIOClinicalDetailDTOs.FindAll(r => r.ITEMID == TempUnqiueClinicalWithItemDTO[MMDetailcount].ITEMID);
                        double totpatientpaid = 0;
                        for (int i = 0; i < TempMMDetailDTO.Count; i++)
                        {
                            totpatientpaid += Convert.ToDouble(TempMMDetailDTO[i].PATIENTPAID);
                        }


                        MMDetailDTO mMDetailDTO = new MMDetailDTO();

                        // Serial numbers start at 0 and follow the order in which the items first
                        // appear.
                        mMDetailDTO.MMDetailSlNo = Convert.ToInt16(MMDetailcount);
                        mMDetailDTO.MMDetailStockPostType = 2;
                        mMDetailDTO.ItemId = TempUnqiueClinicalWithItemDTO[MMDetailcount].ITEMID;
                        mMDetailDTO.ItemIsStockPosting = Convert.ToByte(TempUnqiueClinicalWithItemDTO[MMDetailcount].ITEMISSTOCKPOSTING);
                        mMDetailDTO.ItemCode = TempUnqiueClinicalWithItemDTO[MMDetailcount].ITEMCODE;
                        mMDetailDTO.ItemName = TempUnqiueClinicalWithItemDTO[MMDetailcount].ITEMNAME;
                        mMDetailDTO.MMDetailProductDescription = TempUnqiueClinicalWithItemDTO[MMDetailcount].ITEMNAME;
                        mMDetailDTO.AccountId = TempUnqiueClinicalWithItemDTO[MMDetailcount].ACCOUNTID;
                        mMDetailDTO.AccountCode = TempUnqiueClinicalWithItemDTO[MMDetailcount].ACCOUNTCODE;
                        mMDetailDTO.StoreId = -1;
                        mMDetailDTO.SKUId = -1;
                        mMDetailDTO.TransactionUOMId = TempUnqiueClinicalWithItemDTO[MMDetailcount].PURCHASEUOMID;
                        mMDetailDTO.PackId = -1;
                        // The quantity is fixed at 1, so the rate, cost and every value field all
                        // equal the summed amount.
                        mMDetailDTO.MMDetailGoodQuantity = 1;
                        mMDetailDTO.MMDetailTransactionActualQuantity = 1;
                        mMDetailDTO.MMDetailActualQuantity = 1;
                        mMDetailDTO.MMDetailTransactionQuantity = 1;
                        mMDetailDTO.MMDetailItemNetWeight = 1;
                        mMDetailDTO.MMDetailItemGrossWeight = 1;
                        mMDetailDTO.MMDetailRejectedQuantity = 0;
                        mMDetailDTO.MMDetailReworkQuantity = 0;
                        mMDetailDTO.MMDetailOtherQuantity = 0;
                        mMDetailDTO.MMDetailRate = totpatientpaid;
                        mMDetailDTO.MMDetailRateFC = totpatientpaid;
                        mMDetailDTO.MMDetailTransactionRate = totpatientpaid;
                        mMDetailDTO.MMDetailTransactionCurrencyConversion = 1;
                        mMDetailDTO.MMDetailRateConversion = 1;
                        mMDetailDTO.MMDetailRemarks = OBLARIOClinicalDTOs[MMHeadCount].REMARKS;
                        mMDetailDTO.MMDetailDetailChargesId = OBLARIOClinicalDTOs[MMHeadCount].ADDITIONALCHARGEID;
                        mMDetailDTO.MMDetailItemGrossValue = totpatientpaid;
                        mMDetailDTO.MMDetailItemNetValue = totpatientpaid;
                        mMDetailDTO.MMDetailItemBasicValue = totpatientpaid;
                        mMDetailDTO.MMDetailItemBasicValueFC = totpatientpaid;
                        mMDetailDTO.MMDetailItemNetCost = totpatientpaid;

                        // The header charges are reassigned once for each detail line, and each
                        // result replaces mMHeadDTO before the detail charges use it. A bill with
                        // no item rows never gets header charges assigned.
                        mMHeadDTO = AssignHeaderCharges(mMHeadDTO.MMHeadDocumentChargesId, mMHeadDTO, OBLARIOClinicalDTOs[MMHeadCount].OUCURRENCYID, -1, genericLazyLoadingFrameDAL, LoginDTO);
                        mMDetailDTO = AssignDetailCharges(mMDetailDTO.MMDetailDetailChargesId, mMHeadDTO, OBLARIOClinicalDTOs[MMHeadCount].OUCURRENCYID, -1, mMDetailDTO, genericLazyLoadingFrameDAL, LoginDTO);

                        MMDetailDTOs.Add(mMDetailDTO);
                    }

                    mMHeadDTO.MMDetailArray = MMDetailDTOs;

                    // Instruments are built from all of the bill's detail rows, not from the
                    // per-item representatives, so every row's INSTRUMENTAMOUNT is passed on.
                    mMHeadDTO.VoucherInstrumentDTOs = FormVoucherInstruemntDTONew( filteredOBLARIOClinicalDetailDTOs, mMHeadDTO.MMHeadDate, -1);

                    // Mode 0 is taken only for class -1799999904. For rows that pass selection,
                    // the class can only be -1799999903, so they take mode 1.
                    if (mMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999904)
                    {
                        //for goods issue posting

                        mMHeadDTO = CustomVoucherFormingFromMMHead(0, mMHeadDTO, LoginDTO, genericLazyLoadingFrameDAL);
                    }
                    else
                    {
                        //for goods Receipt posting
                        mMHeadDTO = CustomVoucherFormingFromMMHead(1, mMHeadDTO, LoginDTO, genericLazyLoadingFrameDAL);
                    }




                    MMHeadDTOs.Add(mMHeadDTO);
                }
                // Commits whatever the charge and voucher helpers did through this DAL before any
                // document is saved.
                genericLazyLoadingFrameDAL.Commit();

                // Header totals are summed in decimal and stored as double. Two details valued 500
                // and 900 give a total quantity of 2 (each line is 1) and 1400 for each value
                // total.
                for (int i = 0; i < MMHeadDTOs.Count; i++)
                {
                    decimal MMHeadTotalQuantity = 0;
                    for (int j = 0; j < MMHeadDTOs[i].MMDetailArray.Count; j++)
                    {

                        MMHeadTotalQuantity = MMHeadTotalQuantity + Convert.ToDecimal(MMHeadDTOs[i].MMDetailArray[j].MMDetailActualQuantity);
                    }
                    MMHeadDTOs[i].MMHeadTotalQuantity = Convert.ToDouble(MMHeadTotalQuantity);


                    decimal MMHeadTotalItemBasicValue = 0;
                    for (int j = 0; j < MMHeadDTOs[i].MMDetailArray.Count; j++)
                    {

                        MMHeadTotalItemBasicValue = MMHeadTotalItemBasicValue + Convert.ToDecimal(MMHeadDTOs[i].MMDetailArray[j].MMDetailItemBasicValue);
                    }
                    MMHeadDTOs[i].MMHeadTotalItemBasicValue = Convert.ToDouble(MMHeadTotalItemBasicValue);


                    decimal MMHeadCostValue = 0;
                    for (int j = 0; j < MMHeadDTOs[i].MMDetailArray.Count; j++)
                    {

                        MMHeadCostValue = MMHeadCostValue + Convert.ToDecimal(MMHeadDTOs[i].MMDetailArray[j].MMDetailItemNetCost);
                    }
                    MMHeadDTOs[i].MMHeadCostValue = Convert.ToDouble(MMHeadCostValue);

                    decimal MMHeadTotalItemGrossValue = 0;
                    for (int j = 0; j < MMHeadDTOs[i].MMDetailArray.Count; j++)
                    {

                        MMHeadTotalItemGrossValue = MMHeadTotalItemGrossValue + Convert.ToDecimal(MMHeadDTOs[i].MMDetailArray[j].MMDetailItemGrossValue);
                    }
                    MMHeadDTOs[i].MMHeadTotalItemGrossValue = Convert.ToDouble(MMHeadTotalItemGrossValue);


                    decimal MMHeadTotalNetValue = 0;
                    for (int j = 0; j < MMHeadDTOs[i].MMDetailArray.Count; j++)
                    {

                        MMHeadTotalNetValue = MMHeadTotalNetValue + Convert.ToDecimal(MMHeadDTOs[i].MMDetailArray[j].MMDetailItemNetValue);
                    }
                    MMHeadDTOs[i].MMHeadTotalNetValue = Convert.ToDouble(MMHeadTotalNetValue);
                    MMHeadDTOs[i].MMHeadTotalNetValueFC = Convert.ToDouble(MMHeadTotalNetValue);

                    // A status of 0 is raised to 1. Any status the helpers already set is kept.
                    if (MMHeadDTOs[i].MMHeadStatus == 0)
                    {
                        MMHeadDTOs[i].MMHeadStatus = 1;
                    }
                }



                genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
               
                // The highest real employee id becomes the default person in charge for documents
                // that have none. If no row comes back, the default stays -1.
                IList employeeIdlist = genericLazyLoadingFrameDAL.ExceuteSelectQuery("select MAX(Employeeid) as Employeeid from MEMPLOYEE where EMPLOYEEID<>-1", LoginDTO);
                int EmployeeId = -1;
                if (employeeIdlist.Count == 0)
                {
                }
                else
                {
                    EmployeeId = Convert.ToInt32(employeeIdlist[0]);
                }
                genericLazyLoadingFrameDAL.Commit();

                String result = "";

                for (int i = 0; i < MMHeadDTOs.Count; i++)
                {
                    // Save reads the working OU and period from LoginDTO, so they are set from
                    // each document before it is saved.
                    LoginDTO.WorkOUId = MMHeadDTOs[i].OUId;
                    LoginDTO.WorkPeriodId = MMHeadDTOs[i].MMHeadPeriodId;

                    String ID = MMHeadDTOs[i].MMHeadNumber;
                    if (MMHeadDTOs[i].InchargeId == -1)
                    {
                        MMHeadDTOs[i].InchargeId = EmployeeId;
                    }

                    // Each document is saved inside its own try, so one failure is logged and does
                    // not stop the documents after it.
                    try
                    {
                        string JsonMMHeadDTO = commonFunctionFrameDAL.SerializeJosn(MMHeadDTOs[i]);

                         string headId = MmHeadBLL.Save(MMHeadDTOs[i], LoginDTO);
                        result += "Record  saved for " + ID + "with " + headId + "\r\n\r\n";
                        genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                        // Marks every source row of the bill with the id of the saved document.
                        // That document is found by the number Save returned plus the business
                        // type. Once marked, these rows no longer pass the DOCUMENTID = -1 filter.
                        // The text values are put inside quotes in the SQL, so any single quote in
                        // them is doubled.
                        sqlQry = "UPDATE ERP_IP_FIN_DATA_CANC SET DOCUMENTID=TMMHEAD.documentid FROM TMMHEAD WHERE 1=1 AND TMMHEAD.DOCUMENTNUMBER=':documentnumber' and TMMHEAD.BIZTRANSACTIONTYPEID=:biztypeid and BILL_NUM=':id'";
                        sqlQry = sqlQry.Replace(":documentnumber", (headId ?? "").Replace("'", "''"));
                        sqlQry = sqlQry.Replace(":biztypeid", (MMHeadDTOs[i].BizTransactionTypeId).ToString());

                        sqlQry = sqlQry.Replace(":id", (MMHeadDTOs[i].ClinicalDataPostNumber).ToString().Replace("'", "''"));
                        genericLazyLoadingFrameDAL.ExceuteQuery(sqlQry, LoginDTO);
                        genericLazyLoadingFrameDAL.Commit();
                    }                                                                   
                    catch (Exception e)
                    {
                        // Uses the inner exception's message when there is one, since the outer
                        // message tends to be a generic wrapper. Only one level is unwrapped.
                        if (e.InnerException == null)
                        {
                            result += "Record not saved for " + ID + " because of " + e.Message + "\r\n\r\n";
                        }
                        else
                        {
                            result += "Record not saved for " + ID + " because of " + e.InnerException.Message + "\r\n\r\n";
                        }
                       
                    }
                }

                // The per-document results end up in IMPORT.txt next to the validation log, in the
                // folder this method returns.
                commonFunctionFrameDAL.WriteJosnToFile(result, LinkLocationCombineString + "\\IMPORT.txt");








                return LinkLocationCombineString;
            }
            catch (System.Exception e)
            {
                // Rolls back only the DAL in use when the error happened. Phases committed before
                // it, including the temp table creation, are not undone.
                if (genericLazyLoadingFrameDAL != null)
                    genericLazyLoadingFrameDAL.Rollback();
                throw e;
            }
           
            finally
            {
                // Runs on success and on failure alike. The check on the flag and the id limits
                // the drop to a temp table this call actually created and committed.
                string dropscript = @"DROP TABLE TEMP:tableid";
                dropscript = dropscript.Replace(":tableid", OBLARIOClinicalTableId);
                if (OBLARIOClinicalTableId != "" && tableFlag == true)
                {
                    applicationConnection.Executequery(dropscript, LoginDTO);
                }


                sqlQry = "";
                genericLazyLoadingFrameDAL = null;
                commonFunctionFrameDAL = null;
                OBLARIOClinicalDTOs = null;                
                MmHeadBLL = null;
                LinkLocationCombineString = null;
                log = null;
                applicationConnection = null;


            }
        }
    }
}
