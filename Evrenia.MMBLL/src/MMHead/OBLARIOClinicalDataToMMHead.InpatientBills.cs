/*
 * Converts unposted inpatient billing rows from ERP_IP_FIN_DATA into documents saved through
 * MMHeadBLL, then writes each saved document's id back onto its source rows. The rows are copied
 * into a temp table with a unique name, and their -1 id columns are filled by a fixed chain of
 * UPDATE lookups against master tables. The results of configured validation queries are logged,
 * and only header and detail rows whose key ids all resolved are read back. Those rows become
 * MMHeadDTO objects with per-item lines, charges, instruments, vouchers and totals, and are saved
 * one at a time; a failed save is recorded and does not stop the run. The temp table is dropped in
 * the finally block once its creation has been committed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.Poco.Lock;
using System.Collections;
using Evrenia.FrameworkDAL.LoggingDAL;
using TalraVia.DTO.MMHead;


namespace Evrenia.MMBLL.MMHead
{
    public partial class OBLARIOClinicalDataToMMHead
    {

        /// <summary>
        /// Runs the whole import and returns the folder that holds the validation log and the
        /// IMPORT.txt save summary. LoginDTO is changed as well as read: WorkOUId and WorkPeriodId
        /// are overwritten before each document is saved, so after return they hold the last
        /// document's values. Any exception outside the per-document save loop rolls back the
        /// current data access object and is rethrown to the caller.
        /// </summary>
        public string POST_ERP_IP_FIN_DATA(LoginDTO LoginDTO)
        {
            string valuequery = "";

            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IList<OBLARIOClinicalDTO> OBLARIOClinicalDTOs = null;


            List<OBLARIOClinicalDetailDTO> tmpOBLARIOClinicalDetailDTO = null;
            MMHeadBLL myMMHeadBLL = new MMHeadBLL();

            string parV_DirectoryPath = "";

            ILogFrameDAL myloginterface = new LogFrameDAL();

            // Used apart from the DAL instances to read result column names during validation and
            // to run the final DROP, so the cleanup does not go through any of the DAL objects
            // that the method replaces along the way.
            ApplicationConnection applicationconnection = new ApplicationConnection();
            string tablename = "";
            // Becomes true only after the query that creates the temp table has committed, so the
            // finally block never tries to drop a table that was never made.
            bool goforcleanup = false;
            try
            {
                // A GUID without its hyphens gives 32 hex characters and a table name unique to
                // this run. Both parameter names, tableid and newid, map to the same value, so
                // either placeholder in the SQL names the same temp table.
                tablename = System.Guid.NewGuid().ToString();
                tablename = tablename.Replace("-", "");
                string[] parameternames ={"tableid", "newid"};
                object[] parametervalues ={tablename, tablename };
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                #region TMMHEAD

                // SELECT INTO keeps only unposted rows (DOCUMENTID = -1), and the id columns start
                // at -1, meaning unresolved. The final reads keep only rows whose OU, period,
                // party, item, transaction type and account ids have moved off -1. SUBCATEGORY
                // takes the insurer name from the newest ERPINSURERNAME row for the bill (top 1 by
                // descending id) when one exists, otherwise SUBCAT_DESC. MMHEADPARTYAGENTNAME
                // always keeps SUBCAT_DESC. A 1000 bill with TPA_AMT 700 gives INSURANCEAMOUNT 700
                // and PATIENTAMOUNT 300, and a null TPA_AMT counts as 0.
                valuequery = @"SELECT  a.ID                                                                                                                                          AS ID,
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
                       --Changed by Alex on 22 Nov 2023 As Asked by Sam for ERP_IP_FIN_DATA ALL ARE SALES INVOICE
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
                // Every query in the chain passes through this substitution. Without it the SQL
                // would still contain the literal placeholder instead of the run's table name.
                valuequery = iCommonFunctionFrameDAL.ChangedByNamedParam(valuequery, parameternames, parametervalues);
                iGenericLazyLoadingFrameDAL.ExceuteQuery(valuequery, LoginDTO, null);
                // Committing here makes the temp table exist even if a later step fails. That is
                // why goforcleanup is set only after this call, and why a fresh DAL is opened for
                // the lookup updates.
                iGenericLazyLoadingFrameDAL.Commit();
                goforcleanup = true;
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The contact is matched by medical record number against MCONTACT.NAME. A row
                // with no match keeps CONTACTID -1, and since the final filters do not test
                // CONTACTID, such rows are still imported.
                valuequery = @"update temp:newid 
          set CONTACTID =MCONTACT.CONTACTID
           from
           MCONTACT 
           WHERE temp:newid.MRDNO=MCONTACT.NAME 
";
                valuequery = iCommonFunctionFrameDAL.ChangedByNamedParam(valuequery, parameternames, parametervalues);
                iGenericLazyLoadingFrameDAL.ExceuteQuery(valuequery, LoginDTO, null);

                // Party and default bill-to address come from SUBCATEGORY, so an insured bill is
                // posted to the insurer's party whenever an insurer name was found. A row with no
                // matching party name keeps PARTYAGENTID -1 and is excluded by the final filters.
                valuequery = @"update temp:newid
           set PARTYAGENTID=MPARTY.PARTYID,BILLTOADDERESSID=MPARTY.DEFAULTADDRESSID
            from
            MPARTY
            WHERE temp:newid.SUBCATEGORY=MPARTY.PARTYNAME
";
                valuequery = iCommonFunctionFrameDAL.ChangedByNamedParam(valuequery, parameternames, parametervalues);
                iGenericLazyLoadingFrameDAL.ExceuteQuery(valuequery, LoginDTO, null);

                // The agent is looked up from the original sub-category text, regardless of the
                // insurer substitution. The header query reads it through ISNULL(...,-1), and the
                // final filters do not test it.
                valuequery = @"update temp:newid
        set MMHEADPARTYAGENTID=MPARTY.PARTYID
         from
         MPARTY 
         WHERE temp:newid.MMHEADPARTYAGENTNAME=MPARTY.PARTYNAME
";
                valuequery = iCommonFunctionFrameDAL.ChangedByNamedParam(valuequery, parameternames, parametervalues);
                iGenericLazyLoadingFrameDAL.ExceuteQuery(valuequery, LoginDTO, null);


                // The branch is keyed on the party as it stands at this step. The REGULAR override
                // further down recomputes it for the new party.
                valuequery = @"update temp:newid 
         set PARTYBRANCHID=MPARTYBRANCH.PARTYBRANCHID
          from
          MPARTYBRANCH  
          WHERE temp:newid.PARTYAGENTID=MPARTYBRANCH.PARTYID
";
                valuequery = iCommonFunctionFrameDAL.ChangedByNamedParam(valuequery, parameternames, parametervalues);
                iGenericLazyLoadingFrameDAL.ExceuteQuery(valuequery, LoginDTO, null);

                // The OU is matched by its short name from BILL_LOCATION. The OU's currency fills
                // OUCURRENCYID, which later becomes the document currency and the currency passed
                // to the charge routines.
                valuequery = @"update temp:newid 
        set OUID=MORGANIZATIONUNIT.OUID, OUCURRENCYID = MORGANIZATIONUNIT.currencyid 
         from
         MORGANIZATIONUNIT 
         WHERE temp:newid.OU=MORGANIZATIONUNIT.ORGANIZATIONUNITSHORTNAME
";
                valuequery = iCommonFunctionFrameDAL.ChangedByNamedParam(valuequery, parameternames, parametervalues);
                iGenericLazyLoadingFrameDAL.ExceuteQuery(valuequery, LoginDTO, null);


                // The period is the one whose date range contains the bill date; BETWEEN includes
                // both ends, and period -1 is excluded from the match.
                valuequery = @"update temp:newid 
            set PERIODID=MPERIOD.PERIODID
             from
             MPERIOD 
             WHERE temp:newid.DOCUMENTDATE BETWEEN MPERIOD.FROMDATE AND MPERIOD.TODATE AND MPERIOD.PERIODID<>-1
";
                valuequery = iCommonFunctionFrameDAL.ChangedByNamedParam(valuequery, parameternames, parametervalues);
                iGenericLazyLoadingFrameDAL.ExceuteQuery(valuequery, LoginDTO, null);


                // This step needs OUID and PERIODID from the two steps before it, so it must run
                // after them. The CASE maps 'SALE RETURN' to -1799999903 and anything else to
                // -1799999904. Every row's TYPEOFIMPORT is 'SALES INVOICE', so each row looks up
                // the transaction type with class -1799999904 for its OU and period. A row with no
                // match keeps BIZTYPEID -1 and is excluded later.
                valuequery = @"update temp:newid 
        set ACCOUNTPOSTTYPE=MBIZTRANSACTIONTYPE.ACCOUNTPOSTTYPE, STOREID=MBIZTRANSACTIONTYPE.STOREID, BIZTYPECLASSID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID, BIZTYPEID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID,OTHERCHARGEID=MBIZTRANSACTIONTYPE.OTHERCHARGEID,ADDITIONALCHARGEID=MBIZTRANSACTIONTYPE.ADDITIONALCHARGEID
         from
         MBIZTRANSACTIONTYPE 
         WHERE temp:newid.OUID=MBIZTRANSACTIONTYPE.OUID 
         AND temp:newid.PERIODID=MBIZTRANSACTIONTYPE.PERIODID 
         AND CASE WHEN temp:newid.TYPEOFIMPORT='SALE RETURN' THEN -1799999903 ELSE  -1799999904 END =MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID
";

                valuequery = iCommonFunctionFrameDAL.ChangedByNamedParam(valuequery, parameternames, parametervalues);
                iGenericLazyLoadingFrameDAL.ExceuteQuery(valuequery, LoginDTO, null);

                // Only REGULAR rows are changed here: party, bill-to address and branch are
                // replaced by the party set on the row's transaction type. The branch becomes that
                // party's first branch, or -1 if it has none. This step joins on BIZTYPEID, so it
                // must follow the transaction type step.
                valuequery = @"update temp:newid 
       set PARTYAGENTID=MBIZTRANSACTIONTYPE.PARTYID,BILLTOADDERESSID=MPARTY.DEFAULTADDRESSID,PARTYBRANCHID=ISNULL((select top(1) MPARTYBRANCH.PARTYBRANCHID from MPARTYBRANCH where MPARTYBRANCH.PARTYID=MBIZTRANSACTIONTYPE.PARTYID),-1)
        from
        MBIZTRANSACTIONTYPE,MPARTY 
        WHERE temp:newid.BIZTYPEID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID AND MBIZTRANSACTIONTYPE.PARTYID=MPARTY.PARTYID AND temp:newid.CATEGORY='REGULAR'
";
                valuequery = iCommonFunctionFrameDAL.ChangedByNamedParam(valuequery, parameternames, parametervalues);
                iGenericLazyLoadingFrameDAL.ExceuteQuery(valuequery, LoginDTO, null);

                // ITEMCODE was built as MAJOR_CD-MINOR_CD. A match fills the item id, name,
                // stock-posting flag and purchase UOM. An unmatched row keeps ITEMID -1 and is
                // excluded by the final filters.
                valuequery = @"update temp:newid 
        set ITEMID=MITEM.ITEMID,ITEMISSTOCKPOSTING=MITEM.ISSTOCKPOSTING,ITEMNAME=MITEM.ITEMNAME,PURCHASEUOMID=MITEM.PURCHASEUOMID
            from
            MITEM 
            WHERE temp:newid.ITEMCODE=MITEM.ITEMCODE
";
                valuequery = iCommonFunctionFrameDAL.ChangedByNamedParam(valuequery, parameternames, parametervalues);
                iGenericLazyLoadingFrameDAL.ExceuteQuery(valuequery, LoginDTO, null);

                // The doctor's name is matched to an allocation name. An unmatched row keeps
                // ALLOCATIONID -1, but allocation is not part of the final filters.
                valuequery = @"update temp:newid 
        set ALLOCATIONID=MALLOCATION.ALLOCATIONID
            from
            MALLOCATION 
            WHERE temp:newid.ALLOCATION=MALLOCATION.ALLOCATIONNAME
";
                valuequery = iCommonFunctionFrameDAL.ChangedByNamedParam(valuequery, parameternames, parametervalues);
                iGenericLazyLoadingFrameDAL.ExceuteQuery(valuequery, LoginDTO, null);


                // The tax transaction type comes from the party's account setup for the OU: party,
                // then tax type, then tax type detail, then its duty transaction type, restricted
                // to the same class id CASE as the transaction type step. This runs after the
                // REGULAR override, so regular rows use the party taken from the transaction type.
                valuequery = @"update temp:newid 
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
                valuequery = iCommonFunctionFrameDAL.ChangedByNamedParam(valuequery, parameternames, parametervalues);
                iGenericLazyLoadingFrameDAL.ExceuteQuery(valuequery, LoginDTO, null);

                // For each item's material account, the transaction type's TYPE picks which
                // account column applies. For example, TYPE 1 picks SALESACCOUNTID and TYPE 3
                // picks SALESRETURNACCOUNTID. The same CASE is repeated in the join to Maccount,
                // so the account code comes from the chosen account. The match needs both ITEMID
                // and TAXTRANSACTIONTYPEID, so this step depends on the two lookups before it. An
                // unresolved row keeps ACCOUNTID -1 and is excluded.
                valuequery = @"Update 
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
                valuequery = iCommonFunctionFrameDAL.ChangedByNamedParam(valuequery, parameternames, parametervalues);
                iGenericLazyLoadingFrameDAL.ExceuteQuery(valuequery, LoginDTO, null);


                // Payment mode codes map to fixed instrument ids. Any other code, or a null one,
                // falls to the ELSE branch and yields -1 in the comparison.
                valuequery = @"update temp:newid 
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
                valuequery = iCommonFunctionFrameDAL.ChangedByNamedParam(valuequery, parameternames, parametervalues);
                iGenericLazyLoadingFrameDAL.ExceuteQuery(valuequery, LoginDTO, null);

                // Commits all the lookup updates together, so the validation queries and the reads
                // below see the finished table.
                iGenericLazyLoadingFrameDAL.Commit();

                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Each run gets its own GUID-named folder under the configured LogPath and
                // EFLCLINICAL, so repeated runs do not overwrite each other's logs. This path is
                // also the method's return value.
                parV_DirectoryPath = iCommonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/" + "EFLCLINICAL" + "/" + (System.Guid.NewGuid()).ToString() + "/";

                if (!Directory.Exists(parV_DirectoryPath))
                {
                    Directory.CreateDirectory(parV_DirectoryPath);
                }

                string logvalue = "Log generated On:- " + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "\r\n" + "Lock Code:- " + "OBLARIO CLINICAL IP" + "\r\n" + "Lock Description:- " + "OBLARIO CLINICAL IP" + " Validation Before Importing\r\n" + "For Database:- " + LoginDTO.DatabaseName + "\r\n" + "Lock Created By:- " + LoginDTO.UserCode + "\r\n";

                myloginterface.WriteLog(parV_DirectoryPath, "EFLCLINICALIPValidation" + ".txt", logvalue, false);

                string vvExpression = "";
                // Loads the validation queries configured under lock id -1799998630 and runs them
                // in Value1 order. The log number (i + 1) counts every query, including those that
                // found nothing, so the numbers in the log can have gaps.
                List<LockValidation> queryOrderlist = (List<LockValidation>)iGenericLazyLoadingFrameDAL.GetCondition<LockValidation>("Lock.Id", -1799998630, OperationType.Equal, LoginDTO);
                queryOrderlist = queryOrderlist.OrderBy(x => x.Value1).ToList();
                bool flag = false;
                for (int i = 0; i < queryOrderlist.Count; i++)
                {
                    vvExpression = queryOrderlist[i].Expression;
                    // Each expression refers to the temp table through :tableid. It is filled by a
                    // plain string Replace, not through ChangedByNamedParam.
                    vvExpression = vvExpression.Replace(":tableid", tablename);

                    IList ilresult = iGenericLazyLoadingFrameDAL.ExceuteSelectQuery(vvExpression, LoginDTO);
                    // A query that returns rows is reported as a blank separator, its numbered
                    // description, the column names each padded to 30 characters, and then one
                    // line per row. Finding rows only writes to the log and does not stop the
                    // import; unresolved rows are held back by the -1 filters in the reads below.
                    if (ilresult.Count > 0)
                    {
                        myloginterface.WriteLog(parV_DirectoryPath, "EFLCLINICALIPValidation" + ".txt", "\r\n\r\n", false);
                        flag = true;
                        ArrayList heading = new ArrayList();
                        heading = applicationconnection.GetTableSchema(vvExpression, LoginDTO);

                        string heading1 = "";
                        for (int q = 0; q < heading.Count; q++)
                        {
                            heading1 = heading1 + heading[q].ToString().PadRight(30);
                        }
                        myloginterface.WriteLog(parV_DirectoryPath, "EFLCLINICALIPValidation" + ".txt", (i + 1) + "." + queryOrderlist[i].Description + "\r\n\r\n", false);
                        myloginterface.WriteLog(parV_DirectoryPath, "EFLCLINICALIPValidation" + ".txt", heading1 + "\r\n", false);
                        // With a single column, the select returns bare values rather than arrays,
                        // so each value is printed directly. A null value prints as "NULL" without
                        // padding.
                        if (heading.Count == 1)
                        {
                            foreach (var inresult in ilresult)
                            {
                                string heading2 = "";
                                if (inresult != null)
                                {
                                    heading2 = heading2 + inresult.ToString().PadRight(30);
                                }
                                else
                                {
                                    heading2 = heading2 + "NULL";
                                }
                                myloginterface.WriteLog(parV_DirectoryPath, "EFLCLINICALIPValidation" + ".txt", heading2, false);
                            }
                        }
                        else
                        {
                            foreach (var inresult in ilresult)
                            {
                                Console.WriteLine(inresult);
                                // Multi-column rows come back as object arrays. If an array's
                                // length differs from the number of schema columns,
                                // MethodNotAllowedException is thrown, which reaches the outer
                                // catch and aborts the whole run. Null cells print as "Null"
                                // padded to 30 characters.
                                object[] objins = (object[])inresult;
                                string heading2 = "";
                                if (heading.Count != objins.Length)
                                {
                                    throw new MethodNotAllowedException(ExceptionMessages.UNIB0181);
                                }
                                for (var inobj = 0; inobj < objins.Length; inobj++)
                                {
                                    if (objins[inobj] != null)
                                    {
                                        heading2 = heading2 + objins[inobj].ToString().PadRight(30);
                                    }
                                    else
                                    {
                                        heading2 = heading2 + "Null".PadRight(30);
                                    }

                                }
                                myloginterface.WriteLog(parV_DirectoryPath, "EFLCLINICALIPValidation" + ".txt", heading2, false);

                            }

                        }


                    }
                }

                // The commit happens only when at least one validation query returned rows.
                if (flag)
                {
                    iGenericLazyLoadingFrameDAL.Commit();
                }


                //DONE FINAL CHECK AND READY FOR VOUCHER CREATION

                #endregion
                valuequery = @" SELECT  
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
                valuequery = iCommonFunctionFrameDAL.ChangedByNamedParam(valuequery, parameternames, parametervalues);
                OBLARIOClinicalDTOs = iGenericLazyLoadingFrameDAL.ExceuteSelectQuery<OBLARIOClinicalDTO>(valuequery, LoginDTO);




                #region TMMDETAIL

                // The detail rows use the same filter as the header query, so each header has
                // matching lines. With no insurance, each row carries its own patient-paid amount.
                // Otherwise only the first row per bill carries the bill amount and
                // patient amount, and the rest carry 0, so summing by item does not multiply them.
                // For example, three rows of one item on a 1000 bill give 1000, 0, 0, which totals
                // 1000.
                valuequery = @" SELECT  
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
                valuequery = iCommonFunctionFrameDAL.ChangedByNamedParam(valuequery, parameternames, parametervalues);
                tmpOBLARIOClinicalDetailDTO = iGenericLazyLoadingFrameDAL.ExceuteSelectQuery<OBLARIOClinicalDetailDTO>(valuequery, LoginDTO);

                #endregion


                // Called with the temp table's name after both reads have finished, and committed
                // before the documents are built.
                DefineCacheForonlyOneTransaction(LoginDTO, "Temp" + tablename, iGenericLazyLoadingFrameDAL);
                iGenericLazyLoadingFrameDAL.Commit();


                List<MMHeadDTO> ConvertedMMHeadDTO = new List<MMHeadDTO>();
                // A fresh DAL serves the charge lookups and voucher forming for all documents, and
                // is committed once after the loop.
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);


                #region Services
                // Each header row becomes one document. ClinicalDataPostNumber keeps the bill
                // number so the save step can find the source rows again.
                for (int i = 0; i < OBLARIOClinicalDTOs.Count; i++)
                {


                    MMHeadDTO ConvertMMHeadDTO = new MMHeadDTO();

                    ConvertMMHeadDTO.ClinicalDataPostNumber = OBLARIOClinicalDTOs[i].DOCUMENTNUMBER;
                    ConvertMMHeadDTO.MMHeadId = 0;
                    ConvertMMHeadDTO.MMHeadVersion = 0;
                    ConvertMMHeadDTO.OUId = OBLARIOClinicalDTOs[i].OUID;
                    ConvertMMHeadDTO.MMHeadPeriodId = OBLARIOClinicalDTOs[i].PERIODID;
                    // Formatting to dd-MMM-yyyy and parsing back drops the time of day. The
                    // document date, reference date and party reference date all reuse this value.
                    ConvertMMHeadDTO.MMHeadDate = Convert.ToDateTime(OBLARIOClinicalDTOs[i].DOCUMENTDATE.ToString("dd-MMM-yyyy"));
                    ConvertMMHeadDTO.MMHeadNumber = OBLARIOClinicalDTOs[i].DOCUMENTNUMBER;
                    ConvertMMHeadDTO.MMHeadReferenceDate = ConvertMMHeadDTO.MMHeadDate;
                    ConvertMMHeadDTO.MMHeadReferenceNumber = OBLARIOClinicalDTOs[i].REFERENCENUMBER;
                    ConvertMMHeadDTO.MMHeadPartyReferenceNumber = "";
                    ConvertMMHeadDTO.MMHeadPartyReferenceDate = ConvertMMHeadDTO.MMHeadDate;
                    ConvertMMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId = OBLARIOClinicalDTOs[i].BIZTYPECLASSID;
                    ConvertMMHeadDTO.BizTransactionTypeId = OBLARIOClinicalDTOs[i].BIZTYPEID;
                    ConvertMMHeadDTO.MMHeadDocumentChargesId = OBLARIOClinicalDTOs[i].OTHERCHARGEID;
                    ConvertMMHeadDTO.PartyId = OBLARIOClinicalDTOs[i].PARTYAGENTID;
                    ConvertMMHeadDTO.PartyBranchId = OBLARIOClinicalDTOs[i].PARTYBRANCHID;
                    ConvertMMHeadDTO.BillToAddressId = OBLARIOClinicalDTOs[i].BILLTOADDERESSID;
                    ConvertMMHeadDTO.ShipToAddressId = OBLARIOClinicalDTOs[i].BILLTOADDERESSID;
                    ConvertMMHeadDTO.ShipToPartyId = OBLARIOClinicalDTOs[i].PARTYAGENTID;
                    ConvertMMHeadDTO.ShipToPartyBranchId = OBLARIOClinicalDTOs[i].PARTYBRANCHID;
                    ConvertMMHeadDTO.PartyAgentId = OBLARIOClinicalDTOs[i].MMHEADPARTYAGENTID;
                    ConvertMMHeadDTO.AllocationId = OBLARIOClinicalDTOs[i].ALLOCATIONID;
                    ConvertMMHeadDTO.ContactId = OBLARIOClinicalDTOs[i].CONTACTID;
                    ConvertMMHeadDTO.TaxTransactionTypeId = OBLARIOClinicalDTOs[i].TAXTRANSACTIONTYPEID;
                    ConvertMMHeadDTO.DutyTransactionTypeId = OBLARIOClinicalDTOs[i].TAXTRANSACTIONTYPEID;
                    ConvertMMHeadDTO.StoreId = OBLARIOClinicalDTOs[i].STOREID;
                    ConvertMMHeadDTO.FromStoreId = OBLARIOClinicalDTOs[i].STOREID;
                    ConvertMMHeadDTO.CurrencyId = OBLARIOClinicalDTOs[i].OUCURRENCYID;
                    ConvertMMHeadDTO.PaymentTermId = -1900000000; //Cash
                    ConvertMMHeadDTO.IsAccountPosting = Convert.ToByte(OBLARIOClinicalDTOs[i].ACCOUNTPOSTTYPE);
                    // ToLower makes the test case-insensitive, so "regular" and "REGULAR" both
                    // give mode 2 and any other category gives 6. A null CATEGORY throws, reaches
                    // the outer catch and aborts the whole run.
                    if (OBLARIOClinicalDTOs[i].CATEGORY.ToLower() == "regular")
                    {
                        ConvertMMHeadDTO.MMHeadModeOfPayment = 2;
                    }
                    else
                    {
                        ConvertMMHeadDTO.MMHeadModeOfPayment = 6;
                    }
                    // The insurance amount is stored as the COD amount and the patient amount as
                    // the LR amount.
                    ConvertMMHeadDTO.MMHeadCODAmount = Convert.ToDouble(OBLARIOClinicalDTOs[i].INSURANCEAMOUNT);
                    ConvertMMHeadDTO.MMHeadLRAmount = Convert.ToDouble(OBLARIOClinicalDTOs[i].PATIENTAMOUNT);
                    List<MMDetailDTO> mmheaddetailDTO = new List<MMDetailDTO>();
                    // Takes all detail rows for this bill number, whatever their item. The item
                    // lines are built from them, and the full list is also passed unchanged to the
                    // instrument builder.
                    List<OBLARIOClinicalDetailDTO> ForMessagedetailDTOTmp = tmpOBLARIOClinicalDetailDTO.FindAll(x => x.DOCUMENTNUMBER == OBLARIOClinicalDTOs[i].DOCUMENTNUMBER);
                    // One row per ITEMID, the first in list order, supplies the item's code, name,
                    // UOM, account and stock flag. The item's other rows only add to its amount.
                    var tempUnqiueClinicalWithItem = ForMessagedetailDTOTmp.GroupBy(x => new { x.ITEMID }).Select(gcs => gcs.First()).ToList();

                    for (int mmdtl = 0; mmdtl < tempUnqiueClinicalWithItem.Count; mmdtl++)
                    {
                        // Gathers this item's rows so their PATIENTPAID values can be summed. For
                        // example, on a bill without insurance, two rows of one item paying 200
                        // and 300 give 500.
                        List<OBLARIOClinicalDetailDTO> myESISCShortageDetailDTOTmpHeaders = ForMessagedetailDTOTmp.FindAll(x => x.ITEMID == tempUnqiueClinicalWithItem[mmdtl].ITEMID);
                        double totalamount = 0;
                        for (int k = 0; k < myESISCShortageDetailDTOTmpHeaders.Count; k++)
                        {
                            // This sums the per-row amounts for the item. Under the first-row rule
                            // above, this equals the bill amount for one item of an insured bill and 0 for the others.
                            totalamount = totalamount + Convert.ToDouble(myESISCShortageDetailDTOTmpHeaders[k].PATIENTPAID);
                        }
                        MMDetailDTO mmdetail = new MMDetailDTO();
                        // Serial numbers start at 0 and follow the order in which each item first
                        // appears in the bill's rows.
                        mmdetail.MMDetailSlNo = Convert.ToInt16(mmdtl);
                        mmdetail.MMDetailStockPostType = 2; // Item
                        mmdetail.ItemId = tempUnqiueClinicalWithItem[mmdtl].ITEMID;
                        mmdetail.ItemIsStockPosting = Convert.ToByte(tempUnqiueClinicalWithItem[mmdtl].ITEMISSTOCKPOSTING);
                        mmdetail.ItemCode = tempUnqiueClinicalWithItem[mmdtl].ITEMCODE;
                        mmdetail.ItemName = tempUnqiueClinicalWithItem[mmdtl].ITEMNAME;
                        mmdetail.MMDetailProductDescription = tempUnqiueClinicalWithItem[mmdtl].ITEMNAME;
                        mmdetail.AccountId = tempUnqiueClinicalWithItem[mmdtl].ACCOUNTID;
                        mmdetail.AccountCode = tempUnqiueClinicalWithItem[mmdtl].ACCOUNTCODE;
                        mmdetail.StoreId = -1;
                        mmdetail.SKUId = -1;
                        mmdetail.TransactionUOMId = tempUnqiueClinicalWithItem[mmdtl].PURCHASEUOMID;
                        mmdetail.PackId = -1;
                        // Quantity is always 1, so the rate, basic, gross, net and cost values all
                        // equal the summed amount: 500 at quantity 1 gives 500 throughout.
                        mmdetail.MMDetailGoodQuantity = 1;
                        mmdetail.MMDetailTransactionActualQuantity = 1;
                        mmdetail.MMDetailActualQuantity = 1;
                        mmdetail.MMDetailTransactionQuantity = 1;
                        mmdetail.MMDetailItemNetWeight = 1;
                        mmdetail.MMDetailItemGrossWeight = 1;
                        mmdetail.MMDetailRejectedQuantity = 0;
                        mmdetail.MMDetailReworkQuantity = 0;
                        mmdetail.MMDetailOtherQuantity = 0;
                        mmdetail.MMDetailRate = totalamount;
                        mmdetail.MMDetailRateFC = totalamount;
                        mmdetail.MMDetailTransactionRate = totalamount;
                        mmdetail.MMDetailTransactionCurrencyConversion = 1;
                        mmdetail.MMDetailRateConversion = 1;
                        // Every line of the document gets the header's REMARKS, which is the MAX
                        // over the bill's rows, not the remark of its own row.
                        mmdetail.MMDetailRemarks = OBLARIOClinicalDTOs[i].REMARKS;
                        mmdetail.MMDetailDetailChargesId = OBLARIOClinicalDTOs[i].ADDITIONALCHARGEID;
                        mmdetail.MMDetailItemGrossValue = totalamount;
                        mmdetail.MMDetailItemNetValue = totalamount;
                        mmdetail.MMDetailItemBasicValue = totalamount;
                        mmdetail.MMDetailItemBasicValueFC = totalamount;
                        mmdetail.MMDetailItemNetCost = totalamount;

                        // The header charges are reassigned on every pass of the item loop, each
                        // time before that line's detail charges, using the OU currency and -1. A
                        // bill with no detail rows never reaches this call.
                        ConvertMMHeadDTO = AssignHeaderCharges(ConvertMMHeadDTO.MMHeadDocumentChargesId, ConvertMMHeadDTO,
                        OBLARIOClinicalDTOs[i].OUCURRENCYID, -1, iGenericLazyLoadingFrameDAL, LoginDTO);
                        mmdetail = AssignDetailCharges(mmdetail.MMDetailDetailChargesId, ConvertMMHeadDTO,
                            OBLARIOClinicalDTOs[i].OUCURRENCYID, -1, mmdetail, iGenericLazyLoadingFrameDAL, LoginDTO);

                        mmheaddetailDTO.Add(mmdetail);
                    }
                    ConvertMMHeadDTO.MMDetailArray = mmheaddetailDTO;
                    // Instruments are built from every detail row of the bill rather than from the
                    // per-item groups, using the document date and -1.
                    ConvertMMHeadDTO.VoucherInstrumentDTOs = FormVoucherInstruemntDTONew(ForMessagedetailDTOTmp, ConvertMMHeadDTO.MMHeadDate, -1);

                    // The class id chosen in the transaction type lookup selects mode 0 of
                    // CustomVoucherFormingFromMMHead; any other class selects mode 1.
                    if (ConvertMMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999904) //SALES
                    {
                        ConvertMMHeadDTO = CustomVoucherFormingFromMMHead(0, ConvertMMHeadDTO, LoginDTO, iGenericLazyLoadingFrameDAL);
                    }
                    else
                    {
                        ConvertMMHeadDTO = CustomVoucherFormingFromMMHead(1, ConvertMMHeadDTO, LoginDTO, iGenericLazyLoadingFrameDAL);
                    }

                    ConvertedMMHeadDTO.Add(ConvertMMHeadDTO);
                }
                iGenericLazyLoadingFrameDAL.Commit();
                #endregion
                #region Totals
                // Totals are summed in decimal and then converted to double. Total quantity equals
                // the number of item lines, since each line has quantity 1: lines of 500 and 0
                // give a total value of 500 and a quantity of 2.
                for (int i = 0; i < ConvertedMMHeadDTO.Count; i++)
                {
                    decimal Totalquantity = 0, TotalBasicValue = 0, TotalNetCost = 0, TotalGrossValue = 0, TotalNetValue = 0;
                    for (int j = 0; j < ConvertedMMHeadDTO[i].MMDetailArray.Count; j++)
                    {
                        Totalquantity = Totalquantity + Convert.ToDecimal(ConvertedMMHeadDTO[i].MMDetailArray[j].MMDetailActualQuantity);
                        TotalBasicValue = TotalBasicValue + Convert.ToDecimal(ConvertedMMHeadDTO[i].MMDetailArray[j].MMDetailItemBasicValue);
                        TotalNetCost = TotalNetCost + Convert.ToDecimal(ConvertedMMHeadDTO[i].MMDetailArray[j].MMDetailItemNetCost);
                        TotalGrossValue = TotalGrossValue + Convert.ToDecimal(ConvertedMMHeadDTO[i].MMDetailArray[j].MMDetailItemGrossValue);
                        TotalNetValue = TotalNetValue + Convert.ToDecimal(ConvertedMMHeadDTO[i].MMDetailArray[j].MMDetailItemNetValue);
                    }
                    ConvertedMMHeadDTO[i].MMHeadTotalQuantity = Convert.ToDouble(Totalquantity);
                    ConvertedMMHeadDTO[i].MMHeadTotalItemBasicValue = Convert.ToDouble(TotalBasicValue);
                    ConvertedMMHeadDTO[i].MMHeadCostValue = Convert.ToDouble(TotalNetCost);
                    ConvertedMMHeadDTO[i].MMHeadTotalItemGrossValue = Convert.ToDouble(TotalGrossValue);
                    ConvertedMMHeadDTO[i].MMHeadTotalNetValue = Convert.ToDouble(TotalNetValue);
                    ConvertedMMHeadDTO[i].MMHeadTotalNetValueFC = Convert.ToDouble(TotalNetValue);
                    if (ConvertedMMHeadDTO[i].MMHeadStatus == 0)
                    {
                        ConvertedMMHeadDTO[i].MMHeadStatus = 1; // To indicate saved document but not Prepared
                    }

                }
                #endregion
                #region Getting Casher Details
                // A new DAL, created with true as its second argument, reads the cashier. The
                // cashier is the highest employee id other than -1, and stays -1 when the query
                // returns no row.
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                IList iLongCasher = iGenericLazyLoadingFrameDAL.ExceuteSelectQuery("select MAX(Employeeid) as Employeeid from MEMPLOYEE where EMPLOYEEID<>-1", LoginDTO);
                int casher;
                casher = -1;
                if (iLongCasher.Count != 0)
                {
                    casher = Convert.ToInt32(iLongCasher[0]);
                }
                iGenericLazyLoadingFrameDAL.Commit();
                #endregion
                #region
                //To Save 
                string VoucherGeneration = "";
                for (int i = 0; i < ConvertedMMHeadDTO.Count; i++)
                {
                    // The work OU and period are set on the shared LoginDTO before each Save,
                    // because documents in one run can belong to different OUs and periods.
                    LoginDTO.WorkOUId = ConvertedMMHeadDTO[i].OUId;
                    LoginDTO.WorkPeriodId = ConvertedMMHeadDTO[i].MMHeadPeriodId;
                    string tnumber = ConvertedMMHeadDTO[i].MMHeadNumber;

                    // Only documents whose InchargeId is still -1 receive the cashier.
                    if (ConvertedMMHeadDTO[i].InchargeId == -1)
                    {
                        ConvertedMMHeadDTO[i].InchargeId = casher;
                    }

                    // Each document is saved in its own try block. A failure is added to the
                    // summary and the loop moves on, and documents saved before it stay saved.
                    try
                    {
                        string vdt = iCommonFunctionFrameDAL.SerializeJosn(ConvertedMMHeadDTO[i]);


                        // Save returns the number the document was stored under. The write-back
                        // below uses that number, not the bill number, to find the TMMHEAD row.
                        String slno = myMMHeadBLL.Save(ConvertedMMHeadDTO[i], LoginDTO, null, false, -1, 0);

                        VoucherGeneration += "Record  saved for " + tnumber + "with " + slno + "\r\n\r\n";

                        iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                        // Stamps every source row of the bill with the saved document's id,
                        // matching TMMHEAD by the returned number and transaction type. Those rows
                        // then fail the DOCUMENTID = -1 test on the next run, so the bill is not
                        // imported twice. Single quotes in the text values are doubled before they
                        // go into the quoted literals.
                        valuequery = "UPDATE ERP_IP_FIN_DATA SET DOCUMENTID=TMMHEAD.documentid FROM TMMHEAD WHERE 1=1 AND TMMHEAD.DOCUMENTNUMBER=':documentnumber' and TMMHEAD.BIZTRANSACTIONTYPEID=:biztypeid and BILL_NUM=':id'";
                        valuequery = valuequery.Replace(":documentnumber", (slno ?? "").Replace("'", "''"));
                        valuequery = valuequery.Replace(":biztypeid", ConvertedMMHeadDTO[i].BizTransactionTypeId.ToString());
                        valuequery = valuequery.Replace(":id", ConvertedMMHeadDTO[i].ClinicalDataPostNumber.ToString().Replace("'", "''"));

                        iGenericLazyLoadingFrameDAL.ExceuteQuery(valuequery, LoginDTO, null);

                        iGenericLazyLoadingFrameDAL.Commit();
                    }
                    catch (Exception iEx)
                    {
                        // Uses the inner exception's message when there is one, but looks only one
                        // level deep.
                        if (iEx.InnerException == null)
                        {
                            VoucherGeneration += "Record not saved for " + tnumber + " because of " + iEx.Message + "\r\n\r\n";
                        }
                        else
                        {
                            VoucherGeneration += "Record not saved for " + tnumber + " because of " + iEx.InnerException.Message + "\r\n\r\n";
                        }

                    }
                }

                // After every document has been tried, the save summary is written as IMPORT.txt
                // inside the same folder as the validation log.
                iCommonFunctionFrameDAL.WriteJosnToFile(VoucherGeneration, parV_DirectoryPath + "\\IMPORT" + ".txt");
                #endregion
                return parV_DirectoryPath;
            }
            catch (Exception iEx)
            {

                // Rolls back only the DAL that was current when the failure happened. Work
                // committed by earlier steps, including the created temp table and any saved
                // documents, stays in place.
                if (iGenericLazyLoadingFrameDAL != null)
                {
                    iGenericLazyLoadingFrameDAL.Rollback();
                }
                throw iEx;
            }
            finally
            {
                // The temp table is dropped whether the run succeeded or threw, but only once its
                // creation has been committed.
                string cleanupsql = "DROP TABLE TEMP:tableid";
                cleanupsql = cleanupsql.Replace(":tableid", tablename);
                if (tablename != "" && goforcleanup)
                {
                    applicationconnection.Executequery(cleanupsql, LoginDTO);
                }
                valuequery = "";
                iGenericLazyLoadingFrameDAL = null;
                iCommonFunctionFrameDAL = null;
                OBLARIOClinicalDTOs = null;
                myMMHeadBLL = null;
                parV_DirectoryPath = null;
                myloginterface = null;
                applicationconnection = null;

            }
        }
    }
}
