/*
 * Imports cancelled outpatient billing rows from ERP_OP_FIN_DATA_CANC as sale-return MM documents.
 * Rows not yet posted are copied into a staging table whose name is built from a new GUID. A chain
 * of UPDATE joins then resolves master IDs into that table, and configured lock validations write
 * their findings to a text log. Grouped header rows and per-line detail rows are read back and
 * turned into MMHeadDTO objects with details, charges, instruments and totals. Each one is saved
 * through MMHeadBLL.Save, the source rows are stamped with the new document id, and the outcome of
 * every save goes to IMPORT.txt.
 */
using Evrenia.FrameworkDAL.LoggingDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Lock;
using Evrenia.AdminDAL.DTO;

namespace Evrenia.MMBLL.MMHead
{
	public partial class OBLARIOClinicalDataToMMHead
	{
		/// <summary>
		/// Returns the path of the per-run log folder. A failure in any phase rolls back the
		/// current data-access unit and rethrows. A failure while saving one document is only
		/// logged, and the loop moves on to the next document.
		/// </summary>
		public string POST_ERP_OP_FIN_DATA_CANC(Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
		{
			string selectQuery = "";
			// This variable is replaced by a new unit at each phase. The catch block rolls back
			// whichever unit is current at the time of the failure.
			Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL genericLazyLoading = null;
			Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL commonFucntion = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
			IList<TalraVia.DTO.MMHead.OBLARIOClinicalDTO> dtocol = null;
			List<TalraVia.DTO.MMHead.OBLARIOClinicalDetailDTO> dtlcol = null;
			Evrenia.MMBLL.MMHead.MMHeadBLL MMHeadBLLObj = new Evrenia.MMBLL.MMHead.MMHeadBLL();
			string logFileLocation = "";
			Evrenia.FrameworkDAL.LoggingDAL.ILogFrameDAL iLog = new Evrenia.FrameworkDAL.LoggingDAL.LogFrameDAL();
			Evrenia.FrameworkDAL.Connection.ApplicationConnection connectionObj = new Evrenia.FrameworkDAL.Connection.ApplicationConnection();
			string tableGuid = "";
			// Becomes true only after the CREATE has committed, so the finally block never tries
			// to drop a table that was never made.
			bool IsTableCreated = false;
			try
			{
				// The GUID, with its hyphens removed on the next line, is the run's unique suffix
				// for the staging table name. It also names the cache entry and is substituted
				// into the validation queries.
				tableGuid = System.Guid.NewGuid().ToString();
				tableGuid = tableGuid.Replace("-", "");
				// Both placeholder names map to the same GUID, so ":tableid" and ":newid" in any
				// query resolve to the same staging table.
				string[] tableId = { "tableid", "newid" };
				object[] tableId1 = { tableGuid, tableGuid };
				// Creating the table
				genericLazyLoading = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
				// SELECT INTO creates the staging table from rows with DOCUMENTID = -1, which are
				// rows not yet stamped by the write-back at the end of the method. Every lookup
				// column starts at -1 so that a failed lookup stays visible as -1 and is filtered
				// out later. PATIENTAMOUNT is total minus insurance, with null insurance read as
				// 0: BILL_TOT_AMT 1000 and TPA_AMT null give INSURANCEAMOUNT 0 and PATIENTAMOUNT
				// 1000. The length of each x-literal sets the width of the ITEMNAME and
				// ACCOUNTCODE columns that later updates write into.
				selectQuery = @" SELECT           ID                                                                                                                                           AS ID,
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
				// Replaces the placeholders with the GUID, turning "temp:newid" into the run's
				// actual staging table name.
				selectQuery = commonFucntion.ChangedByNamedParam(selectQuery, tableId, tableId1);
				genericLazyLoading.ExceuteQuery(selectQuery, LoginDTO);
				// Committed on its own so the table exists before the update phase, which opens a
				// new unit.
				genericLazyLoading.Commit();
				IsTableCreated = true;
				// Updating Other Details
				genericLazyLoading = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
				// The updates below run in order because later ones join on IDs filled by earlier
				// ones: party, then branch, OU, period, transaction type, item, tax type, account
				// and instrument. This one matches the MRD number against MCONTACT.NAME, and rows
				// with no match keep CONTACTID -1.
				selectQuery = @"update temp:newid 
          set CONTACTID =MCONTACT.CONTACTID
           from
           MCONTACT 
           WHERE temp:newid.MRDNO=MCONTACT.NAME 
            ";
				selectQuery = commonFucntion.ChangedByNamedParam(selectQuery, tableId, tableId1);
				genericLazyLoading.ExceuteQuery(selectQuery, LoginDTO);
				// The party is found by matching SUBCATEGORY to the party name, and its default
				// address becomes the bill-to address. For REGULAR rows, the update further down
				// overrides both values.
				selectQuery = @"update temp:newid
           set PARTYAGENTID=MPARTY.PARTYID,BILLTOADDERESSID=MPARTY.DEFAULTADDRESSID
            from
            MPARTY
            WHERE temp:newid.SUBCATEGORY=MPARTY.PARTYNAME
            ";
				selectQuery = commonFucntion.ChangedByNamedParam(selectQuery, tableId, tableId1);
				genericLazyLoading.ExceuteQuery(selectQuery, LoginDTO);
				// Depends on PARTYAGENTID from the step above. If the party has several branches,
				// UPDATE ... FROM takes one of them in no guaranteed order.
				selectQuery = @"update temp:newid 
         set PARTYBRANCHID=MPARTYBRANCH.PARTYBRANCHID
          from
          MPARTYBRANCH  
          WHERE temp:newid.PARTYAGENTID=MPARTYBRANCH.PARTYID
            ";
				selectQuery = commonFucntion.ChangedByNamedParam(selectQuery, tableId, tableId1);
				genericLazyLoading.ExceuteQuery(selectQuery, LoginDTO);
				// The OU is matched by its short name, and the OU's currency is stored for use as
				// the document currency.
				selectQuery = @"update temp:newid 
        set OUID=MORGANIZATIONUNIT.OUID, OUCURRENCYID = MORGANIZATIONUNIT.currencyid 
         from
         MORGANIZATIONUNIT 
         WHERE temp:newid.OU=MORGANIZATIONUNIT.ORGANIZATIONUNITSHORTNAME
            ";
				selectQuery = commonFucntion.ChangedByNamedParam(selectQuery, tableId, tableId1);
				genericLazyLoading.ExceuteQuery(selectQuery, LoginDTO);
				// Takes the period whose FROMDATE–TODATE range contains the bill date, skipping
				// the -1 period row. The transaction-type lookup below needs both this value and
				// OUID.
				selectQuery = @"update temp:newid 
            set PERIODID=MPERIOD.PERIODID
             from
             MPERIOD 
             WHERE temp:newid.DOCUMENTDATE BETWEEN MPERIOD.FROMDATE AND MPERIOD.TODATE AND MPERIOD.PERIODID<>-1
            ";
				selectQuery = commonFucntion.ChangedByNamedParam(selectQuery, tableId, tableId1);
				genericLazyLoading.ExceuteQuery(selectQuery, LoginDTO);
				// Picks the transaction type for the row's OU, period and class. Every staged row
				// has TYPEOFIMPORT 'SALE RETURN', so the class matched here is always -1799999903.
				// Posting type, store, class, type and charge ids are all copied from that
				// transaction type.
				selectQuery = @"update temp:newid 
        set ACCOUNTPOSTTYPE=MBIZTRANSACTIONTYPE.ACCOUNTPOSTTYPE, STOREID=MBIZTRANSACTIONTYPE.STOREID, BIZTYPECLASSID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID, BIZTYPEID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID,OTHERCHARGEID=MBIZTRANSACTIONTYPE.OTHERCHARGEID,ADDITIONALCHARGEID=MBIZTRANSACTIONTYPE.ADDITIONALCHARGEID
         from
         MBIZTRANSACTIONTYPE 
         WHERE temp:newid.OUID=MBIZTRANSACTIONTYPE.OUID 
         AND temp:newid.PERIODID=MBIZTRANSACTIONTYPE.PERIODID 
         AND CASE WHEN temp:newid.TYPEOFIMPORT='SALE RETURN' THEN -1799999903 ELSE  -1799999904 END =MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID
            ";
				selectQuery = commonFucntion.ChangedByNamedParam(selectQuery, tableId, tableId1);
				genericLazyLoading.ExceuteQuery(selectQuery, LoginDTO);
				// Only for CATEGORY 'REGULAR', this replaces the party with the party defined on
				// the transaction type, together with that party's default address. The branch
				// becomes the first branch found for that party, or -1 if it has none.
				selectQuery = @"update temp:newid 
       set PARTYAGENTID=MBIZTRANSACTIONTYPE.PARTYID,BILLTOADDERESSID=MPARTY.DEFAULTADDRESSID,PARTYBRANCHID=ISNULL((select top(1) MPARTYBRANCH.PARTYBRANCHID from MPARTYBRANCH where MPARTYBRANCH.PARTYID=MBIZTRANSACTIONTYPE.PARTYID),-1)
        from
        MBIZTRANSACTIONTYPE,MPARTY 
        WHERE temp:newid.BIZTYPEID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID AND MBIZTRANSACTIONTYPE.PARTYID=MPARTY.PARTYID AND temp:newid.CATEGORY='REGULAR'
            ";
				selectQuery = commonFucntion.ChangedByNamedParam(selectQuery, tableId, tableId1);
				genericLazyLoading.ExceuteQuery(selectQuery, LoginDTO);
				// ITEMCODE is MAJOR_CD-MINOR_CD from the staging SELECT, for example "A1-B2". Item
				// id, stock flag, name and purchase UOM are copied from the matching item.
				selectQuery = @"update temp:newid 
        set ITEMID=MITEM.ITEMID,ITEMISSTOCKPOSTING=MITEM.ISSTOCKPOSTING,ITEMNAME=MITEM.ITEMNAME,PURCHASEUOMID=MITEM.PURCHASEUOMID
            from
            MITEM 
            WHERE temp:newid.ITEMCODE=MITEM.ITEMCODE
            ";
				selectQuery = commonFucntion.ChangedByNamedParam(selectQuery, tableId, tableId1);
				genericLazyLoading.ExceuteQuery(selectQuery, LoginDTO);
				// The allocation is matched by the doctor name stored in ALLOCATION.
				selectQuery = @"update temp:newid 
        set ALLOCATIONID=MALLOCATION.ALLOCATIONID
            from
            MALLOCATION 
            WHERE temp:newid.ALLOCATION=MALLOCATION.ALLOCATIONNAME
            ";
				selectQuery = commonFucntion.ChangedByNamedParam(selectQuery, tableId, tableId1);
				genericLazyLoading.ExceuteQuery(selectQuery, LoginDTO);
				// The duty transaction type comes from the tax type on the party's account-OU
				// record, matched on party, OU and the sale-return class. This needs the final
				// PARTYAGENTID, so it must run after the REGULAR override.
				selectQuery = @"update temp:newid 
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
				selectQuery = commonFucntion.ChangedByNamedParam(selectQuery, tableId, tableId1);
				genericLazyLoading.ExceuteQuery(selectQuery, LoginDTO);
				// Finds the item's material account for the tax transaction type. The CASE on
				// MTRANSACTIONTYPE.TYPE picks which account column applies (type 3 uses
				// SALESRETURNACCOUNTID). The same CASE joins MACCOUNT to fetch the account code.
				// This needs both ITEMID and TAXTRANSACTIONTYPEID to be filled already.
				selectQuery = @"Update 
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
				selectQuery = commonFucntion.ChangedByNamedParam(selectQuery, tableId, tableId1);
				genericLazyLoading.ExceuteQuery(selectQuery, LoginDTO);
				// Maps the payment-mode code to a fixed instrument id and copies that instrument's
				// account. Any code not listed gives -1.
				selectQuery = @"update temp:newid 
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
				selectQuery = commonFucntion.ChangedByNamedParam(selectQuery, tableId, tableId1);
				genericLazyLoading.ExceuteQuery(selectQuery, LoginDTO);
				// Commits all lookup updates before validation reads the staging table through a
				// new unit.
				genericLazyLoading.Commit();
				genericLazyLoading = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
				// A new GUID folder under the configured LogPath gives each run its own validation
				// and import logs.
				logFileLocation = commonFucntion.ReadValueFromCommonConfig("LogPath") + "/EFLCLINICAL/" + System.Guid.NewGuid().ToString() + "/";
				if (!System.IO.Directory.Exists(logFileLocation))
				{
					System.IO.Directory.CreateDirectory(logFileLocation);
				}
				string lkstring = @"Log generated On:- " + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss")
					 + "\r\n"
					 + "Lock Code:- " + "OBLARIO CLINICAL OP Cancellation" + "\r\n" + "Lock Description:- "
					 + "OBLARIO CLINICAL OP Cancellation Validation Before Importing" +
					 "\r\n" + "For Database:- "
					 + LoginDTO.DatabaseName
					 + "\r\n" + "Lock Created By:- " + LoginDTO.UserCode + "\r\n";
				iLog.WriteLog(logFileLocation, "EFLCLINICALOPCancellationValidation.txt", lkstring, false);
				var lkructureQuery = "";
				// Loads the validation queries attached to lock -1799998630 and sorts them by
				// DisplayOrder, so the log sections appear in that sequence.
				var lkValidation = (List<Evrenia.FrameworkDAL.Poco.Lock.LockValidation>)genericLazyLoading.GetCondition<Evrenia.FrameworkDAL.Poco.Lock.LockValidation>("Lock.Id", -1799998630, OperationType.Equal, LoginDTO);
				lkValidation = lkValidation.OrderBy(x => x.DisplayOrder).ToList();
				var haveLogStructure = false;
				for (var ik = 0; ik < lkValidation.Count; ik++)
				{
					lkructureQuery = lkValidation[ik].Expression;
					// Only the bare GUID is inserted, so each validation expression must carry its
					// own table-name prefix in front of ":tableid".
					lkructureQuery = lkructureQuery.Replace(":tableid", tableGuid);
					var lkstructure = genericLazyLoading.ExceuteSelectQuery(lkructureQuery, LoginDTO);
					// Only queries that return rows write a section: blank lines, a numbered
					// description, a header row and then the data rows. These results are only
					// logged; nothing here stops the import below.
					if (lkstructure.Count > 0)
					{
						iLog.WriteLog(logFileLocation, "EFLCLINICALOPCancellationValidation.txt", "\r\n\r\n",
										   false);
						haveLogStructure = true;
						var dataTableColumn = new System.Collections.ArrayList();
						// The column names come from the query's schema and each one is padded to
						// 30 characters. Three columns, for example, give a 90-character header
						// line.
						dataTableColumn = connectionObj.GetTableSchema(lkructureQuery, LoginDTO);
						var checkcolumnName = "";
						for (var jk = 0; jk < dataTableColumn.Count; jk++)
						{
							checkcolumnName = checkcolumnName + dataTableColumn[jk].ToString().PadRight(30);
						}
						iLog.WriteLog(logFileLocation, "EFLCLINICALOPCancellationValidation.txt",
									   (ik + 1) + "." + lkValidation[ik].Description + "\r\n\r\n",
									   false);
						iLog.WriteLog(logFileLocation, "EFLCLINICALOPCancellationValidation.txt",
										   checkcolumnName + "\r\n", false);
						// With one column, each result is a scalar rather than an array. A null
						// value is written as "NULL" without padding.
						if (dataTableColumn.Count == 1)
						{
							foreach (var rowResult in lkstructure)
							{
								var lkresult1 = "";
								if (rowResult != null)
								{
									lkresult1 = lkresult1 + rowResult.ToString().PadRight(30);
								}
								else
								{
									lkresult1 = lkresult1 + "NULL";
								}
								iLog.WriteLog(logFileLocation, "EFLCLINICALOPCancellationValidation.txt", lkresult1, false);
							}
						}
						else
						{
							foreach (var rowResult in lkstructure)
							{
								System.Console.WriteLine(rowResult);
								// With several columns, each row is an object array. If the number
								// of values differs from the schema column count, an exception is
								// thrown, which ends the whole import through the outer catch and
								// drops the staging table.
								var values = (object[])rowResult;
								var singleRowData = "";
								if (dataTableColumn.Count != values.Length)
								{
									throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0181);
								}
								for (var jk = 0; jk < values.Length; jk++)
								{
									if (values[jk] != null)
									{
										singleRowData = singleRowData + values[jk].ToString().PadRight(30);
									}
									else
									{
										singleRowData = singleRowData + ("Null".PadRight(30));
									}
								}
								iLog.WriteLog(logFileLocation, "EFLCLINICALOPCancellationValidation.txt", singleRowData, false);
							}
						}
					}
				}
				// The validation unit is committed only if some query returned rows. It is reused
				// for the reads below in either case.
				if (haveLogStructure)
				{
					genericLazyLoading.Commit();
				}
				// One header per bill. Amounts use MAX because every staged line of a bill repeats
				// the same header amounts. REFERENCENUMBER and REMARKS are left out of the grouping
				// so that differing per-line service numbers and remarks do not split a bill into
				// several headers.
				selectQuery = @" SELECT  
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
				selectQuery = commonFucntion.ChangedByNamedParam(selectQuery, tableId, tableId1);
				// Only rows whose OU, period, party, item, transaction type and account were all
				// resolved become headers. The same filter is used for the detail rows, so every
				// header has at least one detail row. Rows that fail it keep DOCUMENTID -1 unless
				// another line of the same bill gets saved.
				dtocol = genericLazyLoading.ExceuteSelectQuery<TalraVia.DTO.MMHead.OBLARIOClinicalDTO>(selectQuery, LoginDTO);
				// When there is insurance, only the first row per bill carries the full
				// amount and the rest carry 0. Summing per item later then avoids counting the
				// amount more than once. For example, three rows for one item with DOCUMENTAMOUNT
				// 500 give PATIENTPAID values of 500, 0, 0, which sum to 500.
				selectQuery = @" SELECT  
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
				selectQuery = commonFucntion.ChangedByNamedParam(selectQuery, tableId, tableId1);
				// Returns one detail row per qualifying staged line, without grouping. The loop
				// below groups these rows by document number and item.
				dtlcol = genericLazyLoading.ExceuteSelectQuery<TalraVia.DTO.MMHead.OBLARIOClinicalDetailDTO>(selectQuery, LoginDTO);
				DefineCacheForonlyOneTransaction(LoginDTO, "Temp" + tableGuid, genericLazyLoading);
				genericLazyLoading.Commit();
				// To Update Other Details
				var mmHeadColLst = new List<MMHeadDTO>();
				genericLazyLoading = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
				// The counter is advanced at the end of the body rather than in the for header.
				// The loop builds one MMHeadDTO per grouped header row.
				for (int eflmember = 0; eflmember < dtocol.Count;)
				{
					MMHeadDTO mmheadloc = new MMHeadDTO();
					mmheadloc.ClinicalDataPostNumber = dtocol[eflmember].DOCUMENTNUMBER;
					mmheadloc.MMHeadId = 0;
					mmheadloc.MMHeadVersion = 0;
					mmheadloc.OUId = dtocol[eflmember].OUID;
					mmheadloc.MMHeadPeriodId = dtocol[eflmember].PERIODID;
					// Formatting to dd-MMM-yyyy and parsing the result back removes the time of
					// day, so a bill time of 14:30 becomes midnight of the same date. The parse
					// relies on the current culture reading that format.
					mmheadloc.MMHeadDate = Convert.ToDateTime(dtocol[eflmember].DOCUMENTDATE.ToString("dd-MMM-yyyy"));
					mmheadloc.MMHeadNumber = dtocol[eflmember].DOCUMENTNUMBER;
					mmheadloc.MMHeadReferenceDate = mmheadloc.MMHeadDate;
					// This value is the MAX service number across the bill's lines, because
					// REFERENCENUMBER is not part of the grouping.
					mmheadloc.MMHeadReferenceNumber = dtocol[eflmember].REFERENCENUMBER;
					mmheadloc.MMHeadPartyReferenceNumber = "";
					mmheadloc.MMHeadPartyReferenceDate = mmheadloc.MMHeadDate;
					mmheadloc.BizTransactionTypeBIZTransactionTypeClassId = dtocol[eflmember].BIZTYPECLASSID;
					mmheadloc.BizTransactionTypeId = dtocol[eflmember].BIZTYPEID;
					mmheadloc.MMHeadDocumentChargesId = dtocol[eflmember].OTHERCHARGEID;
					mmheadloc.PartyId = dtocol[eflmember].PARTYAGENTID;
					mmheadloc.PartyBranchId = dtocol[eflmember].PARTYBRANCHID;
					mmheadloc.BillToAddressId = dtocol[eflmember].BILLTOADDERESSID;
					mmheadloc.ShipToAddressId = dtocol[eflmember].BILLTOADDERESSID;
					mmheadloc.ShipToPartyId = dtocol[eflmember].PARTYAGENTID;
					mmheadloc.ShipToPartyBranchId = dtocol[eflmember].PARTYBRANCHID;
					mmheadloc.PartyAgentId = dtocol[eflmember].PARTYAGENTID;
					mmheadloc.AllocationId = dtocol[eflmember].ALLOCATIONID;
					mmheadloc.ContactId = dtocol[eflmember].CONTACTID;
					mmheadloc.TaxTransactionTypeId = dtocol[eflmember].TAXTRANSACTIONTYPEID;
					mmheadloc.DutyTransactionTypeId = dtocol[eflmember].TAXTRANSACTIONTYPEID;
					mmheadloc.StoreId = dtocol[eflmember].STOREID;
					mmheadloc.FromStoreId = dtocol[eflmember].STOREID;
					mmheadloc.CurrencyId = dtocol[eflmember].OUCURRENCYID;
					mmheadloc.PaymentTermId = -1900000000;
					// ACCOUNTPOSTTYPE stays 1 from the staging default unless a transaction type
					// was matched and supplied its own value.
					mmheadloc.IsAccountPosting = Convert.ToByte(dtocol[eflmember].ACCOUNTPOSTTYPE);
					// The category is compared case-insensitively: "Regular" gives mode 2 and any
					// other value gives 6. A null CATEGORY would throw at ToLower and end the run
					// through the outer catch.
					if (dtocol[eflmember].CATEGORY.ToLower() == "regular")
					{
						mmheadloc.MMHeadModeOfPayment = (2);
					}
					else
					{
						mmheadloc.MMHeadModeOfPayment = (6);
					}
					// The COD amount is the bill's insurance share and the LR amount is the bill's
					// maximum PATIENTPAID, both taken from the grouped header.
					mmheadloc.MMHeadCODAmount = Convert.ToDouble(dtocol[eflmember].INSURANCEAMOUNT);
					mmheadloc.MMHeadLRAmount = Convert.ToDouble(dtocol[eflmember].PATIENTAMOUNT);
					var mmdetaillst = new List<MMDetailDTO>();
					// Matches detail rows to this bill by document number alone. All of them,
					// duplicates included, are later passed to the instrument builder.
					var mmdtllst = dtlcol.FindAll(p => p.DOCUMENTNUMBER == dtocol[eflmember].DOCUMENTNUMBER);
					// Keeps the first row for each distinct item. That row's item, account, UOM
					// and name fields are used for the detail line.
					var notuniquewithproduct = mmdtllst.GroupBy(p => new { p.ITEMID }).Select(g => g.First()).ToList();
					for (var mmdtl = 0; mmdtl < notuniquewithproduct.Count; mmdtl++)
					{
						// The rate is the sum of PATIENTPAID over all rows of this item in the
						// bill. On insured bills only the row with the lowest ItemId carries the
						// amount. For items 10 and 20 with DOCUMENTAMOUNT 1000, item 10 gets rate
						// 1000 and item 20 gets rate 0.
						var mmtransluc = mmdtllst.FindAll(p => p.ITEMID == notuniquewithproduct[mmdtl].ITEMID);
						double totalprice = 0.0;
						for (var ses = 0; ses < mmtransluc.Count; ses++)
						{
							totalprice += Convert.ToDouble(mmtransluc[ses].PATIENTPAID);
						}
						MMDetailDTO mmdetailloc = new MMDetailDTO();
						// Serial numbers start at 0 and follow the order of the distinct items.
						mmdetailloc.MMDetailSlNo = Convert.ToInt16(mmdtl);
						mmdetailloc.MMDetailStockPostType = 2;
						mmdetailloc.ItemId = notuniquewithproduct[mmdtl].ITEMID;
						mmdetailloc.ItemIsStockPosting = Convert.ToByte(notuniquewithproduct[mmdtl].ITEMISSTOCKPOSTING);
						mmdetailloc.ItemCode = notuniquewithproduct[mmdtl].ITEMCODE;
						mmdetailloc.ItemName = notuniquewithproduct[mmdtl].ITEMNAME;
						mmdetailloc.MMDetailProductDescription = notuniquewithproduct[mmdtl].ITEMNAME;
						mmdetailloc.AccountId = notuniquewithproduct[mmdtl].ACCOUNTID;
						mmdetailloc.AccountCode = notuniquewithproduct[mmdtl].ACCOUNTCODE;
						mmdetailloc.StoreId = -1;
						mmdetailloc.SKUId = -1;
						mmdetailloc.TransactionUOMId = notuniquewithproduct[mmdtl].PURCHASEUOMID;
						mmdetailloc.PackId = -1;
						// Every quantity is fixed at 1, so the rate, basic, gross and net values
						// below all equal the summed amount.
						mmdetailloc.MMDetailGoodQuantity = 1;
						mmdetailloc.MMDetailTransactionActualQuantity = 1;
						mmdetailloc.MMDetailActualQuantity = 1;
						mmdetailloc.MMDetailTransactionQuantity = 1;
						mmdetailloc.MMDetailItemNetWeight = 1;
						mmdetailloc.MMDetailItemGrossWeight = 1;
						mmdetailloc.MMDetailRejectedQuantity = 0;
						mmdetailloc.MMDetailReworkQuantity = 0;
						mmdetailloc.MMDetailOtherQuantity = 0;
						mmdetailloc.MMDetailRate = totalprice;
						mmdetailloc.MMDetailRateFC = totalprice;
						mmdetailloc.MMDetailTransactionRate = totalprice;
						mmdetailloc.MMDetailTransactionCurrencyConversion = 1;
						mmdetailloc.MMDetailRateConversion = 1;
						mmdetailloc.MMDetailRemarks = dtocol[eflmember].REMARKS;
						mmdetailloc.MMDetailDetailChargesId = dtocol[eflmember].ADDITIONALCHARGEID;
						mmdetailloc.MMDetailItemGrossValue = totalprice;
						mmdetailloc.MMDetailItemNetValue = totalprice;
						mmdetailloc.MMDetailItemBasicValue = totalprice;
						mmdetailloc.MMDetailItemBasicValueFC = totalprice;
						mmdetailloc.MMDetailItemNetCost = totalprice;
						// Header charges are applied again for every item, and the returned object
						// replaces mmheadloc. The detail charges then work from this updated
						// header.
						mmheadloc = AssignHeaderCharges(mmheadloc.MMHeadDocumentChargesId, mmheadloc, dtocol[eflmember].OUCURRENCYID, -1, genericLazyLoading, LoginDTO);
						mmdetailloc = AssignDetailCharges(mmdetailloc.MMDetailDetailChargesId, mmheadloc, dtocol[eflmember].OUCURRENCYID, -1, mmdetailloc, genericLazyLoading, LoginDTO);
						mmdetaillst.Add(mmdetailloc);
					}
					mmheadloc.MMDetailArray = mmdetaillst;
					// Instrument lines are built from every detail row of the bill, not the
					// de-duplicated list, using the INSTRUMENTAMOUNT computed in the detail query.
					mmheadloc.VoucherInstrumentDTOs = FormVoucherInstruemntDTONew(mmdtllst, mmheadloc.MMHeadDate, -1);
					// The flag passed to voucher forming depends on the class. Staged rows always
					// receive class -1799999903, so they take the branch that passes 1.
					if (mmheadloc.BizTransactionTypeBIZTransactionTypeClassId == -1799999904)
					{
						mmheadloc = CustomVoucherFormingFromMMHead(0, mmheadloc, LoginDTO, genericLazyLoading);
					}
					else
					{
						mmheadloc = CustomVoucherFormingFromMMHead(1, mmheadloc, LoginDTO, genericLazyLoading);
					}
					mmHeadColLst.Add(mmheadloc);
					eflmember++;
				}
				genericLazyLoading.Commit();
				// Totals are added up in decimal and then stored as double. Because each quantity
				// is 1, total quantity equals the number of items: two items at 1000 and 0 give
				// quantity 2 and net value 1000.
				for (int mmdd = 0; mmdd < mmHeadColLst.Count; mmdd++)
				{
					decimal totalQuantity;
					totalQuantity = 0;
					decimal totalitembasicvalue;
					totalitembasicvalue = 0;
					decimal totalitemnetcost;
					totalitemnetcost = 0;
					decimal totalitemgrosscost;
					totalitemgrosscost = 0;
					decimal totalitemnetvalue;
					totalitemnetvalue = 0;
					for (int mmdetailcount = 0; mmdetailcount < mmHeadColLst[mmdd].MMDetailArray.Count; mmdetailcount++)
					{
						totalQuantity = totalQuantity + Convert.ToDecimal(mmHeadColLst[mmdd].MMDetailArray[mmdetailcount].MMDetailActualQuantity);
						totalitembasicvalue = totalitembasicvalue + Convert.ToDecimal(mmHeadColLst[mmdd].MMDetailArray[mmdetailcount].MMDetailItemBasicValue);
						totalitemnetcost = totalitemnetcost + Convert.ToDecimal(mmHeadColLst[mmdd].MMDetailArray[mmdetailcount].MMDetailItemNetCost);
						totalitemgrosscost = totalitemgrosscost + Convert.ToDecimal(mmHeadColLst[mmdd].MMDetailArray[mmdetailcount].MMDetailItemGrossValue);
						totalitemnetvalue = totalitemnetvalue + Convert.ToDecimal(mmHeadColLst[mmdd].MMDetailArray[mmdetailcount].MMDetailItemNetValue);
					}
					mmHeadColLst[mmdd].MMHeadTotalQuantity = Convert.ToDouble(totalQuantity);
					mmHeadColLst[mmdd].MMHeadTotalItemBasicValue = Convert.ToDouble(totalitembasicvalue);
					mmHeadColLst[mmdd].MMHeadCostValue = Convert.ToDouble(totalitemnetcost);
					mmHeadColLst[mmdd].MMHeadTotalItemGrossValue = Convert.ToDouble(totalitemgrosscost);
					mmHeadColLst[mmdd].MMHeadTotalNetValue = Convert.ToDouble(totalitemnetvalue);
					mmHeadColLst[mmdd].MMHeadTotalNetValueFC = Convert.ToDouble(totalitemnetvalue);
					// A status still at 0 after voucher forming is set to 1 before saving.
					if (mmHeadColLst[mmdd].MMHeadStatus == 0)
					{
						mmHeadColLst[mmdd].MMHeadStatus = (1);
					}
				}
				genericLazyLoading = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
				// The highest employee id other than -1 becomes the in-charge for documents that
				// have none. When no such employee exists, MAX returns NULL and Convert.ToInt32
				// turns it into 0.
				var ds = genericLazyLoading.ExceuteSelectQuery("select MAX(Employeeid) as Employeeid from MEMPLOYEE where EMPLOYEEID<>-1", LoginDTO);
				int empid = -1;
				if (ds.Count == 0)
				{
				}
				else
				{
					empid = Convert.ToInt32(ds[0]);
				}
				genericLazyLoading.Commit();
				var finaldocumentnumber = "";
				for (int gk = 0; gk < mmHeadColLst.Count; gk++)
				{
					// The caller's LoginDTO gets each document's OU and period before Save. After
					// the method returns, it still holds the values of the last document.
					LoginDTO.WorkOUId = mmHeadColLst[gk].OUId;
					LoginDTO.WorkPeriodId = mmHeadColLst[gk].MMHeadPeriodId;
					var documentnumberval = mmHeadColLst[gk].MMHeadNumber;
					if (mmHeadColLst[gk].InchargeId == -1)
					{
						mmHeadColLst[gk].InchargeId = empid;
					}
					// Each document is saved in its own try block, so one failure is logged
					// without undoing documents already saved.
					try
					{
						var test1 = commonFucntion.SerializeJosn(mmHeadColLst[gk]);
						var documentnumber = MMHeadBLLObj.Save(mmHeadColLst[gk], LoginDTO, null);
						finaldocumentnumber = finaldocumentnumber + "Record  saved for " + documentnumberval + "with " + documentnumber + "\r\n\r\n";
						genericLazyLoading = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
						// The new document id is written back to every source row with this
						// BILL_NUM, found through the saved number and transaction type in
						// TMMHEAD. This takes the rows out of the DOCUMENTID = -1 filter in later
						// runs.
						selectQuery = "UPDATE ERP_OP_FIN_DATA_CANC SET DOCUMENTID=TMMHEAD.documentid FROM TMMHEAD WHERE 1=1 AND TMMHEAD.DOCUMENTNUMBER=':documentnumber' and TMMHEAD.BIZTRANSACTIONTYPEID=:biztypeid and BILL_NUM=':id'";
						// Single quotes are doubled so the values can sit inside the quoted SQL
						// literals. ":documentnumber" is replaced before ":id".
						selectQuery = selectQuery.Replace(":documentnumber", (documentnumber ?? "").Replace("'", "''"));
						selectQuery = selectQuery.Replace(":biztypeid", mmHeadColLst[gk].BizTransactionTypeId.ToString());
						selectQuery = selectQuery.Replace(":id", mmHeadColLst[gk].ClinicalDataPostNumber.ToString().Replace("'", "''"));
						genericLazyLoading.ExceuteQuery(selectQuery, LoginDTO);
						genericLazyLoading.Commit();
					}
					catch (Exception Ex)
					{
						// The inner exception's message is logged when there is one, otherwise the
						// outer message.
						if (Ex.InnerException == null)
						{
							finaldocumentnumber = finaldocumentnumber + "Record not saved for " + documentnumberval + " because of " + Ex.Message + "\r\n\r\n";
						}
						else
						{
							finaldocumentnumber = finaldocumentnumber + "Record not saved for " + documentnumberval + " because of " + Ex.InnerException.Message + "\r\n\r\n";
						}
					}
				}
				// The saved and failed message for every document goes to IMPORT.txt in the run's
				// log folder.
				commonFucntion.WriteJosnToFile(finaldocumentnumber, logFileLocation + "\\IMPORT.txt");
				return logFileLocation;
			}
			catch (Exception Ex)
			{
				// Only the current unit is rolled back. Earlier committed phases and documents
				// already saved stay in place.
				if (genericLazyLoading != null)
				{
					genericLazyLoading.Rollback();
				}
				throw Ex;
			}
			finally
			{
				// Runs on both success and failure. The staging table is dropped through a
				// separate connection, but only when its creation committed.
				var droptable = "DROP TABLE TEMP:tableid";
				droptable = droptable.Replace(":tableid", tableGuid);
				if (tableGuid != "" && IsTableCreated)
				{
					connectionObj.Executequery(droptable, LoginDTO);
				}
				selectQuery = "";
				genericLazyLoading = null;
				commonFucntion = null;
				dtocol = null;
				MMHeadBLLObj = null;
				logFileLocation = null;
				iLog = null;
				connectionObj = null;
			}
		}
	}
}
