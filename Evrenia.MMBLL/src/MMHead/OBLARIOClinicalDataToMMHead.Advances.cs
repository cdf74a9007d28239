/*
 * Imports pending advance rows from BI_ADV_HDR_DTL into MMHead documents in stages. Rows whose
 * DOCUMENTID is -1 are copied into a per-run temp table, with lookup ids seeded as -1. A chain of
 * UPDATE joins against master tables then fills those ids. The configured lock validations run
 * against the temp table and write what they return to a log, and then grouped header rows and
 * per-item detail rows are read back. Each header becomes an MMHeadDTO with details, charges,
 * voucher instruments and totals, and is saved one at a time; each successful save writes its
 * document id back to the source rows. The log folder path is returned, and the temp table is
 * dropped in the finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.Poco.Lock;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.Connection;
using System.IO;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.LoggingDAL;

namespace Evrenia.MMBLL.MMHead
{
    public partial class OBLARIOClinicalDataToMMHead
    {

        /// <summary>
        /// Returns the per-run log folder, which holds the validation log and IMPORT.txt listing
        /// each saved or failed document. Any error before the save loop rolls back the current DAL
        /// and is rethrown. An error from a single save is caught and recorded, and the remaining
        /// heads are still attempted. LoginDTO is changed along the way: its WorkOUId and
        /// WorkPeriodId end up holding the values of the last head attempted.
        /// </summary>
        public string POST_BI_ADV_HDR_DTL(LoginDTO LoginDTO)
        {
            string stringQuery = "";
            // Replaced by a new DAL instance at each stage; the catch block rolls back whichever
            // instance is current when the failure happens.
            IGenericLazyLoadingFrameDAL genericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL commonFunctionFrame = new CommonFunctionFrameDAL();
            IList<OBLARIOClinicalDTO> OBLARIOClinicalDTOs= null;
            List<OBLARIOClinicalDetailDTO> OBLARIOClinicalDetializeDTOs = null;
            

            MMHeadBLL mMHeadBLL = new MMHeadBLL();
            ILogFrameDAL logFrameDAL = new LogFrameDAL();
            ApplicationConnection applicationConnection = new ApplicationConnection();
            List<MMHeadDTO> mmHeadDTOArray = new List<MMHeadDTO>();
            string Path = "";
            // Set only once the temp table has been created and committed, so the finally block
            // drops it only when it exists.
            bool istemptablecreated = false;
            string tableid = "";
            try
            {
                // A GUID without hyphens is 32 hex characters, which can sit inside a table name;
                // a new one per call keeps each run's temp table apart from any other run's.
                tableid = Guid.NewGuid().ToString();
                tableid = tableid.Replace("-", "");
                // Both named parameters are given tableid, and every temp-table query below is
                // passed through ChangedByNamedParam with these two arrays before it runs.
                string[] fieldvalues = { "tableid", "newid" };
                object[] valuecoll = { tableid, tableid };

                #region MRD LOADING
                // This first DAL only creates the temp table and is committed straight away,
                // before istemptablecreated is set.
                genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                #region Temp Table creation
        
                // One temp row per source row that has no document yet (DOCUMENTID = -1). Lookup
                // columns start at -1 and are filled by the updates below; an OU, period, party
                // agent, item, business type or account id still at -1 keeps the row out of both
                // later reads. A NULL BVH_ADVANCE_DT fails the date comparison, so such rows are
                // not copied. PATIENTPAID uses ISNULL, so a NULL amount becomes 0 there, while
                // DOCUMENTAMOUNT stays NULL.
                stringQuery = @"SELECT ID                                                              AS ID,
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
             'XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX' AS ITEMNAME,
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
                #endregion Temp Table creation
                stringQuery = commonFunctionFrame.ChangedByNamedParam(stringQuery, fieldvalues, valuecoll);
                genericLazyLoadingFrameDAL.ExceuteQuery(stringQuery, LoginDTO);

                // Committed on its own so the temp table exists for the fresh DAL created next and
                // for the validation and cleanup steps.
                genericLazyLoadingFrameDAL.Commit();

                istemptablecreated = true;
                
                //Update the Contact Id
                genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // MRDNO is matched against the contact's NAME. A row with no matching contact
                // keeps CONTACTID -1, which none of the later filters test, so it is still
                // imported. When several contacts match, SQL Server's UPDATE FROM takes one of
                // them with no defined choice.
                stringQuery = @"update temp:newid 
          set CONTACTID =MCONTACT.CONTACTID
           from
           MCONTACT 
           WHERE temp:newid.MRDNO=MCONTACT.NAME 
";              
                stringQuery = commonFunctionFrame.ChangedByNamedParam(stringQuery, fieldvalues, valuecoll);
                genericLazyLoadingFrameDAL.ExceuteQuery(stringQuery, LoginDTO);




                //Update the OUId and OUCUrrencyId
                stringQuery = @"update temp:newid 
        set OUID=MORGANIZATIONUNIT.OUID, OUCURRENCYID = MORGANIZATIONUNIT.currencyid 
         from
         MORGANIZATIONUNIT 
         WHERE temp:newid.OU=MORGANIZATIONUNIT.ORGANIZATIONUNITSHORTNAME
";              
                // Matches OU against ORGANIZATIONUNITSHORTNAME to get OUID and that unit's
                // currency. This must run before the business-type step, which joins on OUID.
                stringQuery = commonFunctionFrame.ChangedByNamedParam(stringQuery, fieldvalues, valuecoll);
                genericLazyLoadingFrameDAL.ExceuteQuery(stringQuery, LoginDTO);

                // Picks the period whose FROMDATE to TODATE range contains DOCUMENTDATE, inclusive
                // at both ends; the -1 period row is excluded so it cannot match. With no matching
                // period, PERIODID stays -1 and the row is left out of the import.
                stringQuery = @"update temp:newid 
            set PERIODID=MPERIOD.PERIODID
             from
             MPERIOD 
             WHERE temp:newid.DOCUMENTDATE BETWEEN MPERIOD.FROMDATE AND MPERIOD.TODATE AND MPERIOD.PERIODID<>-1
";              
                stringQuery = commonFunctionFrame.ChangedByNamedParam(stringQuery, fieldvalues, valuecoll);
                genericLazyLoadingFrameDAL.ExceuteQuery(stringQuery, LoginDTO);

                

                // Needs OUID and PERIODID from the two previous updates. A row matches the
                // transaction type of its OU and period whose class equals the CASE value;
                // TYPEOFIMPORT is 'ADVANCE' for every row here. ACCOUNTPOSTTYPE starts at 1, so an
                // unmatched row keeps 1, while its BIZTYPEID stays -1 and excludes it later.
                stringQuery = @"update temp:newid 
           set ACCOUNTPOSTTYPE=MBIZTRANSACTIONTYPE.ACCOUNTPOSTTYPE, STOREID=MBIZTRANSACTIONTYPE.STOREID, BIZTYPECLASSID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID, BIZTYPEID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID,OTHERCHARGEID=MBIZTRANSACTIONTYPE.OTHERCHARGEID,ADDITIONALCHARGEID=MBIZTRANSACTIONTYPE.ADDITIONALCHARGEID
            from
            MBIZTRANSACTIONTYPE 
            WHERE temp:newid.OUID=MBIZTRANSACTIONTYPE.OUID 
            AND temp:newid.PERIODID=MBIZTRANSACTIONTYPE.PERIODID 
            AND CASE WHEN temp:newid.TYPEOFIMPORT='ADVANCE' THEN -1399999817 ELSE  -1399999817 END =MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID
";              
                stringQuery = commonFunctionFrame.ChangedByNamedParam(stringQuery, fieldvalues, valuecoll);
                genericLazyLoadingFrameDAL.ExceuteQuery(stringQuery, LoginDTO);


                // Depends on BIZTYPEID: the business type's PARTYID becomes the party agent, and
                // that party's DEFAULTADDRESSID becomes the bill-to address. Because the join
                // requires the party to exist in MPARTY, a type whose party is missing leaves both
                // columns at -1, and the row is excluded later.
                stringQuery = @"update temp:newid 
            set PARTYAGENTID=MBIZTRANSACTIONTYPE.PARTYID,BILLTOADDERESSID=MPARTY.DEFAULTADDRESSID
             from
             MBIZTRANSACTIONTYPE,MPARTY 
             WHERE temp:newid.BIZTYPEID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID AND MBIZTRANSACTIONTYPE.PARTYID=MPARTY.PARTYID 
";              
                stringQuery = commonFunctionFrame.ChangedByNamedParam(stringQuery, fieldvalues, valuecoll);
                genericLazyLoadingFrameDAL.ExceuteQuery(stringQuery, LoginDTO);

                // Takes a branch of the party agent, so PARTYAGENTID must already be set. When the
                // party has several branches, the UPDATE FROM picks one with no defined order.
                stringQuery = @"update temp:newid 
         set PARTYBRANCHID=MPARTYBRANCH.PARTYBRANCHID
          from
          MPARTYBRANCH  
          WHERE temp:newid.PARTYAGENTID=MPARTYBRANCH.PARTYID
";              
                stringQuery = commonFunctionFrame.ChangedByNamedParam(stringQuery, fieldvalues, valuecoll);
                genericLazyLoadingFrameDAL.ExceuteQuery(stringQuery, LoginDTO);


                // Every row carries ITEMCODE 'ADVANCE' from the SELECT INTO, so all rows look up
                // the same MITEM row. If that item is missing, ITEMID stays -1 for every row and
                // both reads below return nothing.
                stringQuery = @"update temp:newid 
        set ITEMID=MITEM.ITEMID,ITEMISSTOCKPOSTING=MITEM.ISSTOCKPOSTING,ITEMNAME=MITEM.ITEMNAME,PURCHASEUOMID=MITEM.PURCHASEUOMID
            from
            MITEM 
            WHERE temp:newid.ITEMCODE=MITEM.ITEMCODE
";
                
                stringQuery = commonFunctionFrame.ChangedByNamedParam(stringQuery, fieldvalues, valuecoll);
                genericLazyLoadingFrameDAL.ExceuteQuery(stringQuery, LoginDTO);

                // ALLOCATION is 'NONE' from the SELECT INTO and is matched by allocation name.
                // ALLOCATIONID is not filtered later, so an unmatched -1 is carried into the head.
                stringQuery = @"update temp:newid 
        set ALLOCATIONID=MALLOCATION.ALLOCATIONID
            from
            MALLOCATION 
            WHERE temp:newid.ALLOCATION=MALLOCATION.ALLOCATIONNAME
";
                
                stringQuery = commonFunctionFrame.ChangedByNamedParam(stringQuery, fieldvalues, valuecoll);
                genericLazyLoadingFrameDAL.ExceuteQuery(stringQuery, LoginDTO);

                // The subquery lists, per party and OU, the duty transaction types from the
                // party's tax type details, together with each detail's business class. It relies
                // on PARTYAGENTID and OUID set earlier, and since TYPEOFIMPORT is 'ADVANCE' the
                // ELSE value of the CASE is the class compared. The result feeds both tax and duty
                // transaction type on the head and is the key for the account lookup next.
                stringQuery = @"update temp:newid 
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
                stringQuery = commonFunctionFrame.ChangedByNamedParam(stringQuery, fieldvalues, valuecoll);
                genericLazyLoadingFrameDAL.ExceuteQuery(stringQuery, LoginDTO);



                // Resolves the item's ledger account for the tax transaction type found above. The
                // material account detail for the item and transaction type supplies one of its
                // account columns, chosen by MTRANSACTIONTYPE.TYPE; for example, TYPE 1 takes
                // SALESACCOUNTID. The join to Maccount supplies the account code. Types 0 and 5
                // yield -1, which only joins to an account whose id is -1. Without a match
                // ACCOUNTID stays -1 and the row is excluded from both reads.
                stringQuery = @"Update 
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
                stringQuery = commonFunctionFrame.ChangedByNamedParam(stringQuery, fieldvalues, valuecoll);
                genericLazyLoadingFrameDAL.ExceuteQuery(stringQuery, LoginDTO);

                // Maps the source payment mode code to a fixed MINSTRUMENT id through the CASE and
                // takes that instrument's account as well; any other code compares -1. Instrument
                // ids are not among the later filters, so an unmatched mode does not exclude the
                // row.
                stringQuery = @"update temp:newid 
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
                stringQuery = commonFunctionFrame.ChangedByNamedParam(stringQuery, fieldvalues, valuecoll);
                genericLazyLoadingFrameDAL.ExceuteQuery(stringQuery, LoginDTO);
                // Commits all the lookup updates together; the validations and reads that follow
                // use a new DAL.
                genericLazyLoadingFrameDAL.Commit();

                genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Each run writes into a new folder made of the configured LogPath, EFLCLINICAL
                // and a fresh GUID, so earlier runs' logs are kept. This path is what the method
                // returns.
                Path = commonFunctionFrame.ReadValueFromCommonConfig("LogPath") + "/" + "EFLCLINICAL" + "/" + Guid.NewGuid().ToString() + "/";
                   if (!Directory.Exists(Path))
               {
                   Directory.CreateDirectory(Path);
               }

                   // Header block of the validation log, naming the database and the user who ran
                   // the import.
                   string Message = "Log generated On:- " + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "\r\n" +
                                  "Lock Code:- OBLARIO CLINICAL ADVANCE" + "\r\n" +
                                  "Lock Description:- OBLARIO CLINICALADVANCE Validation Before Importing" + "\r\n" +
                                  "For Database:- " + LoginDTO.DatabaseName + "\r\n" +
                                  "Lock Created By:- " + LoginDTO.UserCode + "\r\n";

                   logFrameDAL.WriteLog(Path, "EFLCLINICALAdvanceValidation.txt", Message, false);

                   string expression = "";
                   // Loads the validation rules of one lock and sorts them by
                   // LockValidationSequence, so the numbered log entries follow that order. The
                   // rules only report: the import below continues whatever they return.
                   List<LockValidation> lockValidationArray = (List<LockValidation>)genericLazyLoadingFrameDAL.GetCondition<LockValidation>("Lock.Id", -1799998621, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equals, LoginDTO);
                   lockValidationArray = lockValidationArray.OrderBy(c => c.LockValidationSequence).ToList<LockValidation>();
                   bool saveLog = false;
                   for (int i = 0; i < lockValidationArray.Count; i++)
                   {
                       expression = lockValidationArray[i].Expression;
                       // Each rule's SQL refers to the temp table through :tableid, which is
                       // replaced directly with the raw tableid rather than through
                       // ChangedByNamedParam.
                       expression = expression.Replace(":tableid", tableid);
                       IList queryData = genericLazyLoadingFrameDAL.ExceuteSelectQuery(expression, LoginDTO);
                    // A rule that returns no rows writes nothing. A rule with rows writes a
                    // numbered description, then a line of its column names padded to 30
                    // characters each, then one line per row.
                    if (queryData.Count > 0)
                    {
                        logFrameDAL.WriteLog(Path, "EFLCLINICALAdvanceValidation.txt", "\r\n\r\n", false);
                        saveLog = true;
                        ArrayList tableHeaderArray = new ArrayList();
                        // Column names of the rule's result, used both for the header line and to
                        // check each row's width.
                        tableHeaderArray = applicationConnection.GetTableSchema(expression, LoginDTO);
                        string headertext = "";
                        for (int j = 0; j < tableHeaderArray.Count; j++)
                           {
                               headertext = headertext + tableHeaderArray[j].ToString().PadRight(30);
                           }
                        // Numbering is i + 1 over the sorted list, so the first rule is 1 even
                        // when earlier rules wrote nothing.
                        logFrameDAL.WriteLog(Path, "EFLCLINICALAdvanceValidation.txt", (i+1) + "." + lockValidationArray[i].Description + "\r\n\r\n", false);
                        logFrameDAL.WriteLog(Path, "EFLCLINICALAdvanceValidation.txt", headertext + "\r\n", false);
                         // A single-column result comes back as plain values and a multi-column
                         // one as object arrays, so the two shapes are read differently.
                         if (tableHeaderArray.Count == 1)
                           {
                               foreach (Object item in queryData)
                               {
                                   string itemvalue = "";
                                   if (item != null)
                                   {
                                       itemvalue = itemvalue + item.ToString().PadRight(30);
                                   }
                                   else
                                   {
                                       // A null single value is written as NULL without padding,
                                       // whereas a null in a multi-column row is written as Null
                                       // padded to 30.
                                       itemvalue = itemvalue + "NULL";
                                   }
                                   logFrameDAL.WriteLog(Path, "EFLCLINICALAdvanceValidation.txt", itemvalue, false);
                               }
                           }
                           else
                           {
                               foreach (Object item in queryData)
                               {
                                   Console.WriteLine(item);
                                   object[] itemCollection = (object[])item;
                                   string itemvalue = "";
                                   // Every row must have as many values as there are headers;
                                   // otherwise the whole import stops here with
                                   // MethodNotAllowedException and the outer catch rolls back the
                                   // current DAL.
                                   if (tableHeaderArray.Count != itemCollection.Length)
                                   {
                                       throw new MethodNotAllowedException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0181);
                                   }
                                   for (int j = 0; j < itemCollection.Length; j++)
                                   {
                                       if (itemCollection[j] != null)
                                       {
                                           itemvalue = itemvalue + itemCollection[j].ToString().PadRight(30);
                                       }
                                       else
                                       {
                                           itemvalue = itemvalue + "Null".PadRight(30);
                                       }
                                   }
                                   logFrameDAL.WriteLog(Path, "EFLCLINICALAdvanceValidation.txt", itemvalue, false);
                               }
                           }
                       }
                   }
                   // The validation DAL is committed only when some rule wrote rows to the log.
                   if (saveLog == true)
                   {
                       genericLazyLoadingFrameDAL.Commit();
                   }

                // MMHead Header
               stringQuery = @" SELECT  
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
                where ouid<>-1 and periodid<>-1 and partyagentid<>-1 and Itemid<>-1 and Biztypeid<>-1 and accountid<>-1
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
                // The header query groups resolved rows by every column except ID and the amounts,
                // keeping only rows whose OU, period, party agent, item, business type and account
                // were all found. Within a group DOCUMENTAMOUNT is the largest amount,
                // PATIENTAMOUNT the sum of PATIENTPAID and INSURANCEAMOUNT their difference. One
                // row of 500 gives 500, 500 and 0; two rows of 300 and 200 give 300, 500 and -200.
                stringQuery = commonFunctionFrame.ChangedByNamedParam(stringQuery, fieldvalues, valuecoll);

                // One DTO per grouped document; each becomes one MMHeadDTO in the loop below.
                OBLARIOClinicalDTOs = genericLazyLoadingFrameDAL.ExceuteSelectQuery<OBLARIOClinicalDTO>(stringQuery, LoginDTO);


              // MMHead Detail
               stringQuery = @" SELECT  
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
                // Same filters as the header read but without grouping, so each temp row becomes a
                // detail row tied to its header by DOCUMENTNUMBER. INSURANCEAMOUNT in the temp
                // table is 0.0000 from the SELECT INTO and no update changes it, so each row takes
                // its own PATIENTPAID for both amounts. The row_number branch applies only when
                // that column is non-zero: it keeps the amounts on the first row per document
                // ordered by ItemId and puts 0 on the others.
                stringQuery = commonFunctionFrame.ChangedByNamedParam(stringQuery, fieldvalues, valuecoll);
                   
                 OBLARIOClinicalDetializeDTOs = genericLazyLoadingFrameDAL.ExceuteSelectQuery<OBLARIOClinicalDetailDTO>(stringQuery, LoginDTO);
                #endregion

                // Receives the temp table name, "Temp" plus tableid, and the current DAL; it is
                // committed before the heads are built on a new DAL.
                DefineCacheForonlyOneTransaction(LoginDTO, "Temp" + tableid, genericLazyLoadingFrameDAL);
                genericLazyLoadingFrameDAL.Commit();
                   
                    mmHeadDTOArray = new List<MMHeadDTO>();

                     genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                      // The source advance number becomes both MMHeadNumber and
                      // ClinicalDataPostNumber; the latter is what the write-back after saving
                      // matches against BVD_ADVANCE_NUM.
                      for (int index =0; index<OBLARIOClinicalDTOs.Count;index++)
                        {
                        MMHeadDTO mmHeadDTO = new MMHeadDTO();
                        mmHeadDTO.ClinicalDataPostNumber = OBLARIOClinicalDTOs[index].DOCUMENTNUMBER;
                        mmHeadDTO.MMHeadId = 0;
                        mmHeadDTO.MMHeadVersion = 0;
                        mmHeadDTO.OUId = OBLARIOClinicalDTOs[index].OUID;
                        mmHeadDTO.MMHeadPeriodId = OBLARIOClinicalDTOs[index].PERIODID;
                        // Formatting as dd-MMM-yyyy and parsing back drops the time of day, so
                        // 10:30 on a given day becomes midnight of that day. The reference and
                        // party reference dates copy this value.
                        mmHeadDTO.MMHeadDate = Convert.ToDateTime(OBLARIOClinicalDTOs[index].DOCUMENTDATE.ToString("dd-MMM-yyyy"));
                        mmHeadDTO.MMHeadNumber = OBLARIOClinicalDTOs[index].DOCUMENTNUMBER;
                        mmHeadDTO.MMHeadReferenceDate = mmHeadDTO.MMHeadDate;
                        mmHeadDTO.MMHeadReferenceNumber = OBLARIOClinicalDTOs[index].REFERENCENUMBER;
                        mmHeadDTO.MMHeadPartyReferenceNumber = "";
                        mmHeadDTO.MMHeadPartyReferenceDate = mmHeadDTO.MMHeadDate;
                       
                        mmHeadDTO.BizTransactionTypeBIZTransactionTypeClassId = OBLARIOClinicalDTOs[index].BIZTYPECLASSID;
                        mmHeadDTO.BizTransactionTypeId = OBLARIOClinicalDTOs[index].BIZTYPEID;
                        mmHeadDTO.MMHeadDocumentChargesId = OBLARIOClinicalDTOs[index].OTHERCHARGEID;
                        mmHeadDTO.PartyId = OBLARIOClinicalDTOs[index].PARTYAGENTID;
                        mmHeadDTO.PartyBranchId = OBLARIOClinicalDTOs[index].PARTYBRANCHID;
                        mmHeadDTO.BillToAddressId = OBLARIOClinicalDTOs[index].BILLTOADDERESSID;
                        // Ship-to fields repeat the bill-to address, party agent and branch, so
                        // both sides name the same party.
                        mmHeadDTO.ShipToAddressId = OBLARIOClinicalDTOs[index].BILLTOADDERESSID;
                        mmHeadDTO.ShipToPartyId = OBLARIOClinicalDTOs[index].PARTYAGENTID;
                        mmHeadDTO.ShipToPartyBranchId = OBLARIOClinicalDTOs[index].PARTYBRANCHID;
                        mmHeadDTO.PartyAgentId = OBLARIOClinicalDTOs[index].PARTYAGENTID;
                        mmHeadDTO.AllocationId = OBLARIOClinicalDTOs[index].ALLOCATIONID;
                        mmHeadDTO.ContactId = OBLARIOClinicalDTOs[index].CONTACTID;
                        mmHeadDTO.TaxTransactionTypeId = OBLARIOClinicalDTOs[index].TAXTRANSACTIONTYPEID;
                        // The same looked-up transaction type serves as both tax and duty type.
                        mmHeadDTO.DutyTransactionTypeId = OBLARIOClinicalDTOs[index].TAXTRANSACTIONTYPEID;
                        mmHeadDTO.StoreId = OBLARIOClinicalDTOs[index].STOREID;
                        mmHeadDTO.FromStoreId = OBLARIOClinicalDTOs[index].STOREID;
                        mmHeadDTO.CurrencyId = OBLARIOClinicalDTOs[index].OUCURRENCYID;
                        mmHeadDTO.PaymentTermId = -1900000000;
                        mmHeadDTO.IsAccountPosting = Convert.ToByte(OBLARIOClinicalDTOs[index].ACCOUNTPOSTTYPE);
                        // CATEGORY is 'NONE' from the SELECT INTO and is not updated, so these
                        // heads take mode 6; only a category of "regular", in any letter case,
                        // gives 2.
                        if (OBLARIOClinicalDTOs[index].CATEGORY.ToLower() == "regular")
                        {
                            mmHeadDTO.MMHeadModeOfPayment = 2;
                        }
                        else
                        {
                            mmHeadDTO.MMHeadModeOfPayment = 6;
                        }
                        // The grouped insurance amount goes to the COD amount and the patient
                        // amount to the LR amount, so in the two-row example above they are -200
                        // and 500.
                        mmHeadDTO.MMHeadCODAmount = Convert.ToDouble(OBLARIOClinicalDTOs[index].INSURANCEAMOUNT);
                        mmHeadDTO.MMHeadLRAmount = Convert.ToDouble(OBLARIOClinicalDTOs[index].PATIENTAMOUNT);
                        List<MMDetailDTO> mmDetailArray = new List<MMDetailDTO>();
                        // Details are matched to the header by DOCUMENTNUMBER alone, so two
                        // grouped headers with the same number both receive all detail rows of
                        // that number.
                        List<OBLARIOClinicalDetailDTO> OBLARIOClinicalDetializeMRDWiseDTOs = OBLARIOClinicalDetializeDTOs.FindAll(c => c.DOCUMENTNUMBER == OBLARIOClinicalDTOs[index].DOCUMENTNUMBER);
                         // One entry per distinct ITEMID; the first row of each item supplies the
                         // item, account and UOM fields used for the detail.
                         var TempUnqiueClinicalWithItem =OBLARIOClinicalDetializeMRDWiseDTOs.GroupBy(c=>c.ITEMID).Select(c => c.First()).ToList();
                        for (int mmdtl = 0; mmdtl < TempUnqiueClinicalWithItem.Count; mmdtl++)
                         {
                        // Sums PATIENTPAID over this document's rows for the item. For rows of 300
                        // and 200 the detail gets 500 as its rate and as every value field, with
                        // quantity 1.
                        List<OBLARIOClinicalDetailDTO> OBLARIOClinicalItemWiseDTOs = OBLARIOClinicalDetializeMRDWiseDTOs .FindAll(c => c.ITEMID == TempUnqiueClinicalWithItem[mmdtl].ITEMID);
                        double PATIENTPAID = 0;
                        for (int itemIndex = 0; itemIndex < OBLARIOClinicalItemWiseDTOs.Count; itemIndex++)
                        {
                            PATIENTPAID = PATIENTPAID + Convert.ToDouble(OBLARIOClinicalItemWiseDTOs[itemIndex].PATIENTPAID);
                        }
                        
                        
                        MMDetailDTO mmDetailDTO = new MMDetailDTO();
                            // Serial numbers start at 0 and follow the order of the distinct
                            // items.
                            mmDetailDTO.MMDetailSlNo = Convert.ToInt16(mmdtl);
                            mmDetailDTO.MMDetailStockPostType = 2;
                            mmDetailDTO.ItemId = TempUnqiueClinicalWithItem[mmdtl].ITEMID;
                            mmDetailDTO.ItemIsStockPosting = Convert.ToByte(TempUnqiueClinicalWithItem[mmdtl].ITEMISSTOCKPOSTING);
                            mmDetailDTO.ItemCode = TempUnqiueClinicalWithItem[mmdtl].ITEMCODE;
                            mmDetailDTO.ItemName = TempUnqiueClinicalWithItem[mmdtl].ITEMNAME;
                            mmDetailDTO.MMDetailProductDescription = TempUnqiueClinicalWithItem[mmdtl].ITEMNAME;
                             mmDetailDTO.AccountId = TempUnqiueClinicalWithItem[mmdtl].ACCOUNTID;
                            mmDetailDTO.AccountCode = TempUnqiueClinicalWithItem[mmdtl].ACCOUNTCODE;
                            // Store, SKU and pack stay -1 and all quantities are 1, so each
                            // detail's value equals its summed PATIENTPAID.
                            mmDetailDTO.StoreId = -1;
                            mmDetailDTO.SKUId = -1;
                            mmDetailDTO.TransactionUOMId = TempUnqiueClinicalWithItem[mmdtl].PURCHASEUOMID;
                            mmDetailDTO.PackId = -1;
                            mmDetailDTO.MMDetailGoodQuantity = 1;
                            mmDetailDTO.MMDetailTransactionActualQuantity = 1;
                            mmDetailDTO.MMDetailActualQuantity = 1;
                            mmDetailDTO.MMDetailTransactionQuantity = 1;
                            mmDetailDTO.MMDetailItemNetWeight = 1;
                            mmDetailDTO.MMDetailItemGrossWeight = 1;
                            mmDetailDTO.MMDetailRejectedQuantity = 0;
                            mmDetailDTO.MMDetailReworkQuantity = 0;
                            mmDetailDTO.MMDetailOtherQuantity = 0;
                            mmDetailDTO.MMDetailRate = PATIENTPAID;
                            mmDetailDTO.MMDetailRateFC = PATIENTPAID;

                            mmDetailDTO.MMDetailTransactionRate = PATIENTPAID;
                            mmDetailDTO.MMDetailTransactionCurrencyConversion = 1;
                            mmDetailDTO.MMDetailRateConversion = 1;
                            mmDetailDTO.MMDetailRemarks = OBLARIOClinicalDTOs[index].REMARKS;

                            mmDetailDTO.MMDetailDetailChargesId = OBLARIOClinicalDTOs[index].ADDITIONALCHARGEID;

                            mmDetailDTO.MMDetailItemGrossValue = PATIENTPAID;
                            mmDetailDTO.MMDetailItemNetValue = PATIENTPAID;
                            mmDetailDTO.MMDetailItemBasicValue = PATIENTPAID;
                            mmDetailDTO.MMDetailItemBasicValueFC = PATIENTPAID;
                            mmDetailDTO.MMDetailItemNetCost = PATIENTPAID;
                       

                            
                            // AssignHeaderCharges runs once per detail, and its returned head
                            // replaces mmHeadDTO before AssignDetailCharges receives it. A header
                            // with no detail rows therefore never gets header charges assigned
                            // here. Both calls receive the OU currency and -1.
                            mmHeadDTO = AssignHeaderCharges(mmHeadDTO.MMHeadDocumentChargesId, mmHeadDTO, OBLARIOClinicalDTOs[index].OUCURRENCYID, -1, genericLazyLoadingFrameDAL, LoginDTO);
                            mmDetailDTO = AssignDetailCharges(mmDetailDTO.MMDetailDetailChargesId, mmHeadDTO, OBLARIOClinicalDTOs[index].OUCURRENCYID, -1, mmDetailDTO, genericLazyLoadingFrameDAL, LoginDTO);
                            mmDetailArray.Add(mmDetailDTO);
                           
                         
                        }
                        // Detail entries keep the order in which the distinct items were found.
                        mmHeadDTO.MMDetailArray = mmDetailArray;

                            // Payment Instrument
                            
                        mmHeadDTO.VoucherInstrumentDTOs = FormVoucherInstruemntDTONew(OBLARIOClinicalDetializeMRDWiseDTOs, mmHeadDTO.MMHeadDate, -1);
                        // Voucher instruments are built from all of the document's detail rows,
                        // not the per-item groups, so each row's instrument and amount is passed
                        // on. The object returned by CustomVoucherFormingFromMMHeadAdvance is the
                        // one saved.
                        mmHeadDTO = CustomVoucherFormingFromMMHeadAdvance(mmHeadDTO, LoginDTO, genericLazyLoadingFrameDAL);

                        mmHeadDTOArray.Add(mmHeadDTO);
                        }

                        // Commits the charge and voucher lookups made while building the heads.
                        genericLazyLoadingFrameDAL.Commit();

                    

                    // Adds up each head's detail values in decimal and stores them back as double.
                    // With details of 500 and 200, each with quantity 1, the total quantity
                    // becomes 2 and the basic, cost, gross and net values 700; the
                    // foreign-currency net equals the local net.
                    for (int index = 0; index < mmHeadDTOArray.Count; index++)
                    {
                        decimal mMHeadTotalQuantity = 0;
                        decimal mMHeadTotalItemBasicValue = 0;
                        decimal mMHeadCostValue = 0;
                        decimal mMHeadTotalItemGrossValue = 0;
                        decimal mMHeadTotalNetValue = 0;

                        for (int mmdtl = 0; mmdtl < mmHeadDTOArray[index].MMDetailArray.Count; mmdtl++)
                        {
                            mMHeadTotalQuantity = mMHeadTotalQuantity + Convert.ToDecimal(mmHeadDTOArray[index].MMDetailArray[mmdtl].MMDetailActualQuantity);
                            mMHeadTotalItemBasicValue = mMHeadTotalItemBasicValue + Convert.ToDecimal(mmHeadDTOArray[index].MMDetailArray[mmdtl].MMDetailItemBasicValue);
                            mMHeadCostValue = mMHeadCostValue + Convert.ToDecimal(mmHeadDTOArray[index].MMDetailArray[mmdtl].MMDetailItemNetCost);
                            mMHeadTotalItemGrossValue = mMHeadTotalItemGrossValue + Convert.ToDecimal(mmHeadDTOArray[index].MMDetailArray[mmdtl].MMDetailItemGrossValue);
                            mMHeadTotalNetValue = mMHeadTotalNetValue + Convert.ToDecimal(mmHeadDTOArray[index].MMDetailArray[mmdtl].MMDetailItemNetValue);
                         }
                        mmHeadDTOArray[index].MMHeadTotalQuantity = Convert.ToDouble(mMHeadTotalQuantity);
                        mmHeadDTOArray[index].MMHeadTotalItemBasicValue = Convert.ToDouble(mMHeadTotalItemBasicValue);
                        mmHeadDTOArray[index].MMHeadCostValue = Convert.ToDouble(mMHeadCostValue);
                        mmHeadDTOArray[index].MMHeadTotalItemGrossValue = Convert.ToDouble(mMHeadTotalItemGrossValue);
                        mmHeadDTOArray[index].MMHeadTotalNetValue = Convert.ToDouble(mMHeadTotalNetValue);
                        mmHeadDTOArray[index].MMHeadTotalNetValueFC = Convert.ToDouble(mMHeadTotalNetValue);
                        // Only a status of 0 is raised to 1; any other status set while the head
                        // was built is kept.
                        if (mmHeadDTOArray[index].MMHeadStatus == 0)
                        {
                            mmHeadDTOArray[index].MMHeadStatus = 1;
                        }
                    }
                    genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // The highest employee id other than -1 becomes the incharge for any head
                    // whose InchargeId is still -1. When the query returns no rows, the default -1
                    // stays.
                    IList employeeDTOArray = genericLazyLoadingFrameDAL.ExceuteSelectQuery(@"select MAX(Employeeid) as Employeeid from MEMPLOYEE where EMPLOYEEID<>-1", LoginDTO);
                    Int32 inchargeId = -1;

                    if (employeeDTOArray.Count == 0)
                    {

                    }
                    else
                    {
                        inchargeId = Convert.ToInt32(employeeDTOArray[0]);
                    }
                    genericLazyLoadingFrameDAL.Commit();
                    string Failure = "";
                    // Heads are saved one by one; LoginDTO's work OU and period are set from each
                    // head before its save.
                    for (int i = 0; i < mmHeadDTOArray.Count; i++)
                    {

                        LoginDTO.WorkOUId = mmHeadDTOArray[i].OUId;
                        LoginDTO.WorkPeriodId = mmHeadDTOArray[i].MMHeadPeriodId;
                        string orderNumber = mmHeadDTOArray[i].MMHeadNumber;
                        if (mmHeadDTOArray[i].InchargeId == -1)
                        {
                            mmHeadDTOArray[i].InchargeId = inchargeId;
                        }
                        // Each head has its own try block, so one failed save does not stop the
                        // others.
                        try
                        {
                            string jsonString = commonFunctionFrame.SerializeJosn(mmHeadDTOArray[i]);
                            // Save returns the number of the new document, which is used to find
                            // it in TMMHEAD below.
                            string mmnumber = mMHeadBLL.Save(mmHeadDTOArray[i], LoginDTO, null);
                            Failure = Failure + "Record  saved for " + orderNumber + "with " + mmnumber + "\r\n\r\n"; ;

                            genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                            // Links the source rows to the saved document: documentid from the
                            // TMMHEAD row with the returned number and this business type is
                            // written to every BI_ADV_HDR_DTL row whose BVD_ADVANCE_NUM is the
                            // head's source number. Those rows then no longer have DOCUMENTID -1,
                            // so the next run skips them.
                            stringQuery = @"UPDATE BI_ADV_HDR_DTL SET DOCUMENTID=TMMHEAD.documentid FROM TMMHEAD WHERE 1=1 AND TMMHEAD.DOCUMENTNUMBER=':documentnumber' and TMMHEAD.BIZTRANSACTIONTYPEID=:biztypeid and BVD_ADVANCE_NUM=':id'";
                            // Single quotes are doubled because these values sit inside quoted SQL
                            // literals, and a null number becomes an empty string; the business
                            // type id is numeric and is placed unquoted.
                            stringQuery = stringQuery.Replace(":documentnumber", (mmnumber ?? "").Replace("'", "''"));
                            stringQuery = stringQuery.Replace(":biztypeid", mmHeadDTOArray[i].BizTransactionTypeId.ToString());
                            stringQuery = stringQuery.Replace(":id", mmHeadDTOArray[i].ClinicalDataPostNumber.ToString().Replace("'", "''"));
                           
                            genericLazyLoadingFrameDAL.ExceuteQuery(stringQuery, LoginDTO);
                            genericLazyLoadingFrameDAL.Commit();

                        }
                        catch (Exception ex)
                        {
                            // The inner exception's message is preferred when there is one. A head
                            // that fails here keeps its source rows at DOCUMENTID -1, so a later
                            // run picks them up again.
                            if (ex.InnerException == null)
                            {

                                Failure = Failure + "Record not saved for " + orderNumber + " because of " + ex.Message + "\r\n\r\n";
                            }
                            else
                            {
                                Failure = Failure + "Record not saved for " + orderNumber + " because of " + ex.InnerException.Message + "\r\n\r\n";
                            }

                        }
                    }
                    // IMPORT.txt receives the accumulated lines for every head, both saved and not
                    // saved.
                    commonFunctionFrame.WriteJosnToFile(Failure, Path + "\\" + "IMPORT" + ".txt");
                    return Path;
            }
            catch (Exception ex)
            {
                // Earlier stages were already committed on their own DALs, so only the current
                // DAL's uncommitted work is undone before the exception is rethrown.
                if (genericLazyLoadingFrameDAL != null)
                {
                    genericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                string stringqueryAtas = "DROP TABLE TEMP:tableid";
                stringqueryAtas = stringqueryAtas.Replace(":tableid", tableid);
                // The drop runs through ApplicationConnection rather than a DAL, and only when the
                // temp table was created and committed.
                if (tableid != "" && istemptablecreated == true)
                {
                    applicationConnection.Executequery(stringqueryAtas, LoginDTO);
                }
                stringQuery = "";
                genericLazyLoadingFrameDAL = null;
                commonFunctionFrame = null;
                OBLARIOClinicalDTOs = null;
                mMHeadBLL = null;
                Path = null;
                logFrameDAL = null;
                applicationConnection = null;
                
            }
        }

    }
}
