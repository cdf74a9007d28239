/*
 * Imports refund rows from the BI_REFUND_ERP table into accounting vouchers. Unposted rows
 * (VOUCHERID = -1) are copied into a per-run temporary table, and joined updates fill in
 * organisation unit, period, transaction type, instrument, account and account code. Configured
 * validation queries then run against that table and their findings are logged, but they do not
 * stop the import. One two-line voucher is built for each fully resolved row and saved through the
 * voucher service; each success writes the new voucher id back to the source row, which takes it
 * out of the VOUCHERID = -1 filter on later runs. The temporary table is dropped in the finally
 * block, and a separate handler logs how an asynchronous run ended.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.LoggingDAL;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.AccountsDAL.DTO.Voucher;
using Evrenia.AccountsBLL.Voucher;
using Evrenia.FrameworkDAL.DTO.SucessORErrorDTO;
using Evrenia.AccountsDAL.DTO.Account;
using Evrenia.AdminDAL.DTO.Currency;
using Evrenia.FrameworkDAL.Poco.Lock;
using TalraVia.DTO.MMHead;
using AsyncFunc;

namespace Evrenia.MMBLL.MMHead
{
    public partial class OBLARIOClinicalDataToMMHead
    {

        #region method: BI_REFUND_ERP
        /// <summary>
        /// Runs the whole import in one call and returns the folder holding its log files. The
        /// steps must run in order, since each later query reads ids written by an earlier one.
        /// </summary>
        public string BI_REFUND_ERP(LoginDTO LoginDTO)
        {
            string strQuery = "";
            IGenericLazyLoadingFrameDAL objDAL = null;
            ICommonFunctionFrameDAL objCommon = new CommonFunctionFrameDAL();
            IList<OBLARIOClinicalAdvanceReturnDTO> OBLARIOClinicalAdvanceReturnDTOs = null;
            List<VoucherDTO> objGTVoucherDTOs = new List<VoucherDTO>();
            IVoucherBLL objVoucherBLL = new VoucherBLL();
            SuccessDTO objSuccessDTO = new SuccessDTO();
            var PathName = "";
            ILogFrameDAL objLog = new LogFrameDAL();
            ApplicationConnection objConn = new ApplicationConnection();
            string tablename = "";
            // Gates the DROP in the finally block. It is set only after the temporary table has
            // been created and committed, so an earlier failure never tries to drop a table that
            // does not exist.
            bool anyTransationInCurrentConnection = false;

            try
            {
                //To generate unique tablename
                tablename = System.Guid.NewGuid().ToString();
                // A GUID string is 36 characters including four hyphens; stripping them leaves 32
                // hex characters that can be embedded in a table name.
                tablename = tablename.Replace("-", "");

                // Both placeholders get the same generated name: the import queries below use
                // :newid, while the validation expressions and the DROP statement substitute
                // :tableid themselves.
                string[] NamedPara = { "tableid", "newid" };
                object[] ObjectValues = { tablename, tablename };

                objDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // The SELECT INTO seeds every lookup column with -1 and ACCOUNTCODE with a
                // 40-character literal, so the column types are fixed at creation. The later
                // updates overwrite only rows that find a match, so a -1 left behind marks a
                // lookup that failed.
                strQuery = @"  SELECT ID                                                            AS ID, 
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


                strQuery = objCommon.ChangedByNamedParam(strQuery, NamedPara, ObjectValues);

                // The create is committed on its own before the flag is set, so the table survives
                // even if the enrichment updates below are rolled back.
                objDAL.ExceuteQuery(strQuery, LoginDTO);
                objDAL.Commit();
                anyTransationInCurrentConnection = true;


                // The five enrichment updates share this session and are committed together after
                // the last one.
                objDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Matches the row's location code to an organisation unit by short name and also
                // takes that unit's currency. Rows with no match keep OUID -1 and are excluded
                // later.
                strQuery = @"update temp:newid 
          set OUID=MORGANIZATIONUNIT.OUID, OUCURRENCYID = MORGANIZATIONUNIT.currencyid 
           from
           MORGANIZATIONUNIT 
           WHERE temp:newid.OU=MORGANIZATIONUNIT.ORGANIZATIONUNITSHORTNAME 
";
                strQuery = objCommon.ChangedByNamedParam(strQuery, NamedPara, ObjectValues);
                objDAL.ExceuteQuery(strQuery, LoginDTO);

                // Chooses the period whose date range contains the voucher date, ignoring period
                // -1.
                strQuery = @"update temp:newid 
          set PERIODID=MPERIOD.PERIODID
           from
           MPERIOD 
           WHERE temp:newid.VOUCHERDATE BETWEEN MPERIOD.FROMDATE AND MPERIOD.TODATE AND MPERIOD.PERIODID<>-1  
";
                strQuery = objCommon.ChangedByNamedParam(strQuery, NamedPara, ObjectValues);
                objDAL.ExceuteQuery(strQuery, LoginDTO);

                // Depends on OUID and PERIODID from the two previous updates. The transaction type
                // is looked up for that unit and period with a fixed transaction id.
                strQuery = @"update temp:newid 
            set BIZTYPECLASSID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID, BIZTYPEID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID
             from
             MBIZTRANSACTIONTYPE 
             WHERE temp:newid.OUID=MBIZTRANSACTIONTYPE.OUID 
             AND temp:newid.PERIODID=MBIZTRANSACTIONTYPE.PERIODID 
             AND MBIZTRANSACTIONTYPE.BIZTRANSACTIONID=-1499999890
";
                strQuery = objCommon.ChangedByNamedParam(strQuery, NamedPara, ObjectValues);
                objDAL.ExceuteQuery(strQuery, LoginDTO);

                // Maps each payment-mode code to a fixed instrument id, with any other code
                // falling through to -1. The instrument row supplies both INSTRUMENTID and the
                // ACCOUNTID used by the voucher's second line.
                strQuery = @"update temp:newid 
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
                strQuery = objCommon.ChangedByNamedParam(strQuery, NamedPara, ObjectValues);
                objDAL.ExceuteQuery(strQuery, LoginDTO);

                // Must run after the instrument update, because it joins on the ACCOUNTID written
                // there.
                strQuery = @"update temp:newid 
            set ACCOUNTCODE=MACCOUNT.ACCOUNTCODE
             from
             MACCOUNT 
             WHERE temp:newid.ACCOUNTID=MACCOUNT.ACCOUNTID
";
                strQuery = objCommon.ChangedByNamedParam(strQuery, NamedPara, ObjectValues);
                objDAL.ExceuteQuery(strQuery, LoginDTO);

                objDAL.Commit();

                objDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // Each run writes into its own GUID-named folder under the configured LogPath, so
                // two runs never append to the same files.
                PathName = objCommon.ReadValueFromCommonConfig("LogPath") + "/" + "EFLCLINICAL" + "/" + System.Guid.NewGuid().ToString() + "/";


                if (!Directory.Exists(PathName))
                {
                    Directory.CreateDirectory(PathName);
                }


                // The header goes to a different file name from the validation findings below, so
                // a clean run still leaves a header file.
                string logmessage = "Log generated On:- " + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "\r\n" +
                "Lock Code:- OBLARIO CLINICAL ADVANCE RETURN" + "\r\n" +
                "Lock Description:- OBLARIO CLINICAL ADVANCE RETURN Validation Before Importing" + "\r\n" +
                "For Database:- " + LoginDTO.DatabaseName + "\r\n" +
                "Lock Created By:- " + LoginDTO.UserCode + "\r\n";

                objLog.WriteLog(PathName, "EFLCLINICALAdvanceValidation.txt", logmessage);

                string ValQuery = "";
                // Loads the validation rules attached to one lock id and sorts them by SlNo, so
                // they run and are numbered in a stable order.
                List<LockValidation> objLockValidation = (List<LockValidation>)objDAL.GetCondition<LockValidation>("Lock.Id", -1799998079, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);
                objLockValidation = objLockValidation.OrderBy(x => x.SlNo).ToList();
                bool IsErrorOccured = false;

                for (int i = 0; i < objLockValidation.Count; i++)
                {

                    ValQuery = objLockValidation[i].Expression;

                    // Each rule's SQL names the temporary table through the :tableid placeholder,
                    // which is swapped here for this run's generated name.
                    ValQuery = ValQuery.Replace(":tableid", tablename);

                    var Result = objDAL.ExceuteSelectQuery(ValQuery, LoginDTO);

                    // Any row returned by a rule counts as a finding. Findings are only written to
                    // the log, and the rows they flag still go on to the voucher step if their ids
                    // resolved.
                    if (Result.Count > 0)
                    {
                        objLog.WriteLog(PathName, "EFLCLINICALAdvanceReturnValidation.txt", "\r\n\r\n");
                        IsErrorOccured = true;

                        ArrayList obj1 = new ArrayList();
                        // The column names of the rule's result become a header line, each padded
                        // to 30 characters so the value rows below line up under them.
                        obj1 = objConn.GetTableSchema(ValQuery, LoginDTO);

                        var ColumnName = "";
                        for (int j = 0; j < obj1.Count; j++)
                        {
                            ColumnName = ColumnName + obj1[j].ToString().PadRight(30);
                        }

                        objLog.WriteLog(PathName, "EFLCLINICALAdvanceReturnValidation.txt", (i + 1) + "." + objLockValidation[i].Description + "\r\n\r\n");
                        objLog.WriteLog(PathName, "EFLCLINICALAdvanceReturnValidation.txt", ColumnName + "\r\n");


                        // With a single column, each result item is treated as a plain value. With
                        // several columns, each item is cast to an object array and written cell
                        // by cell.
                        if (obj1.Count == 1)
                        {

                            foreach (object obj in Result)
                            {
                                var Columnvalue = "";
                                if (obj != null)
                                {
                                    Columnvalue = Columnvalue + obj.ToString().PadRight(30);
                                }
                                else
                                {
                                    Columnvalue = Columnvalue + "NULL";
                                }

                                objLog.WriteLog(PathName, "EFLCLINICALAdvanceReturnValidation.txt", Columnvalue);

                            }

                        }
                        else
                        {
                            foreach (object obj in Result)
                            {
                                Console.WriteLine(obj);

                                object[] ob1 = (object[])obj;
                                var Columnvalue = "";
                                // A mismatch between the header width and a row's cell count
                                // throws. That exception reaches the outer catch, which aborts the
                                // whole import before any voucher is saved.
                                if (obj1.Count != ob1.Length)
                                {
                                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0181);
                                }

                                for (int j = 0; j < ob1.Length; j++)
                                {
                                    if (ob1[j] != null)
                                    {
                                        Columnvalue = Columnvalue + ob1[j].ToString().PadRight(30);
                                    }
                                    else
                                    {
                                        Columnvalue = Columnvalue + "Null".PadRight(30);
                                    }
                                }
                                objLog.WriteLog(PathName, "EFLCLINICALAdvanceReturnValidation.txt", Columnvalue);
                            }
                        }


                    }

                }

                if (IsErrorOccured)
                {
                    objDAL.Commit();
                }
                else
                {
                    objDAL.Commit();
                }


                objDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Only rows whose OU, period, transaction type and account all resolved are read
                // back; INSTRUMENTID is not filtered. For example, a row whose location code
                // matched no organisation unit keeps OUID -1, is skipped here without a log entry,
                // and keeps VOUCHERID -1 in the source table.
                strQuery = @"SELECT  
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
                strQuery = objCommon.ChangedByNamedParam(strQuery, NamedPara, ObjectValues);
                OBLARIOClinicalAdvanceReturnDTOs = objDAL.ExceuteSelectQuery<OBLARIOClinicalAdvanceReturnDTO>(strQuery, LoginDTO);

                // Rates are loaded once and sorted newest first. FindAll keeps list order, so
                // element 0 of each filtered result below is the latest rate.
                string tempstring7 = @"select 
             exchange.ConversionRate as TempExchangeConversionRate,exchange.BaseCurrencyId as BaseCurrencyId, CURRENCYID as CurrencyId, ExchangeDate  as ExchangeExchangeDate 
             from 
             MEXCHANGE exchange 
              order by exchange.ExchangeDate desc 
";
                List<ExchangeDTO> objExchangeDTOs = objDAL.ExceuteSelectQuery<ExchangeDTO>(tempstring7, LoginDTO);


                // Builds one voucher per resolved row. The header carries the row's unit, period,
                // transaction type and number; the refund date fills both the voucher date and the
                // reference date, and the MRD number is the reference number.
                for (int i = 0; i < OBLARIOClinicalAdvanceReturnDTOs.Count; i++)
                {
                    VoucherDTO objVoucherDTO = new VoucherDTO();
                    objVoucherDTO.VoucherId = 0;
                    objVoucherDTO.ClinicalDataPostNumberId = OBLARIOClinicalAdvanceReturnDTOs[i].ID;
                    objVoucherDTO.OrganizationUnitId = OBLARIOClinicalAdvanceReturnDTOs[i].OUID;
                    objVoucherDTO.PeriodId = OBLARIOClinicalAdvanceReturnDTOs[i].PERIODID;
                    objVoucherDTO.BizTransactionTypeId = OBLARIOClinicalAdvanceReturnDTOs[i].BIZTYPEID;
                    objVoucherDTO.VoucherVoucherNumber = OBLARIOClinicalAdvanceReturnDTOs[i].VOUCHERNUMBER;
                    // Formatting to dd-MMM-yyyy and parsing back drops the time of day. A refund
                    // stamped at 14:30 becomes midnight of the same day, and that midnight value
                    // is what the exchange-date filter compares against.
                    objVoucherDTO.VoucherVoucherDate = Convert.ToDateTime(OBLARIOClinicalAdvanceReturnDTOs[i].VOUCHERDATE.ToString("dd-MMM-yyyy"));
                    objVoucherDTO.VoucherVoucherFCAmount = Convert.ToDouble(OBLARIOClinicalAdvanceReturnDTOs[i].VOUCHERAMOUNT);
                    objVoucherDTO.VoucherVoucherAmount = Convert.ToDouble(OBLARIOClinicalAdvanceReturnDTOs[i].VOUCHERAMOUNT);
                    objVoucherDTO.CurrencyId = OBLARIOClinicalAdvanceReturnDTOs[i].OUCURRENCYID;
                    // The header is kept in the unit's currency: the conversion factor is 1 and
                    // the foreign-currency amount equals the plain amount.
                    objVoucherDTO.VoucherConversionFactor = 1;
                    objVoucherDTO.VoucherVoucherFCAmount = Convert.ToDouble(OBLARIOClinicalAdvanceReturnDTOs[i].VOUCHERAMOUNT);
                    objVoucherDTO.VoucherReferenceNumber = OBLARIOClinicalAdvanceReturnDTOs[i].MRDNUMBER;
                    objVoucherDTO.VoucherReferenceDate = Convert.ToDateTime(OBLARIOClinicalAdvanceReturnDTOs[i].VOUCHERDATE.ToString("dd-MMM-yyyy"));
                    objVoucherDTO.MainAccountId = -1;
                    objVoucherDTO.SubAccountId = -1;
                    objVoucherDTO.VoucherNarration = "Advance Refunded on " + OBLARIOClinicalAdvanceReturnDTOs[i].VOUCHERDATE.ToString("dd-MMM-yyyy") + " to " + OBLARIOClinicalAdvanceReturnDTOs[i].MRDNUMBER;
                    objVoucherDTO.VoucherIsReverse = 0;
                    objVoucherDTO.VoucherValidTillDate = Convert.ToDateTime("9999-12-31 00:00:00.000");
                    objVoucherDTO.VoucherCounterOperationId = -1;
                    objVoucherDTO.VoucherIsAccountPost = 0;
                    objVoucherDTO.ParameterSetId = -1;
                    objVoucherDTO.VoucherMaxCreditAccountId = -1;
                    objVoucherDTO.VoucherMaxDebitAccountId = -1;

                    List<VoucherDetailDTO> objVoucherDetailDTOs = new List<VoucherDetailDTO>();

                    // The first line posts to a fixed account id with detail type 0. The second
                    // line posts to the account resolved from the instrument, with detail type 1.
                    VoucherDetailDTO objVoucherDetailDTO = new VoucherDetailDTO();
                    objVoucherDetailDTO.VoucherDetailId = 0;
                    objVoucherDetailDTO.VoucherId = 0;
                    objVoucherDetailDTO.VoucherDetailSlno = 1;
                    objVoucherDetailDTO.VoucherAccountId = -1499998971;
                    objVoucherDetailDTO.SubAccountId = -1;

                    // The line takes the account's own currency unless that is -1, in which case
                    // it falls back to the unit's currency.
                    var temAccountobj = objDAL.Get<Evrenia.AccountsDAL.Poco.Account>(objVoucherDetailDTO.VoucherAccountId, LoginDTO);
                    if (temAccountobj.Currency.Id != -1)
                    {
                        objVoucherDetailDTO.CurrencyId = temAccountobj.Currency.Id;
                    }
                    else
                    {
                        objVoucherDetailDTO.CurrencyId = OBLARIOClinicalAdvanceReturnDTOs[i].OUCURRENCYID;
                    }

                    // Picks the latest rate dated on or before the voucher date for the pair (unit
                    // currency, line currency). For example, if the unit currency is 5, the line
                    // currency is 7, and pair (5,7) has rates dated in March and May, a June
                    // voucher takes the May rate. If no rate exists or none is early enough, the
                    // conversion is 1.
                    var TempResult = objExchangeDTOs.FindAll(DTO11 => DTO11.BaseCurrencyId == OBLARIOClinicalAdvanceReturnDTOs[i].OUCURRENCYID && DTO11.CurrencyId == objVoucherDetailDTO.CurrencyId && DTO11.ExchangeExchangeDate <= objVoucherDTO.VoucherVoucherDate);
                    if (TempResult.Count > 0)
                    {
                        objVoucherDetailDTO.VoucherDetailCurrencyConversion = Convert.ToDouble(TempResult[0].TempExchangeConversionRate);
                    }
                    else
                    {
                        objVoucherDetailDTO.VoucherDetailCurrencyConversion = 1;
                    }
                    // The rate is only stored on the line; both amounts are the raw refund rounded
                    // to four places, so 1234.56789 becomes 1234.5679.
                    objVoucherDetailDTO.VoucherDetailAmountFC = Math.Round(Convert.ToDouble(OBLARIOClinicalAdvanceReturnDTOs[i].VOUCHERAMOUNT), 4);
                    objVoucherDetailDTO.VoucherDetailAmount = Math.Round(Convert.ToDouble(OBLARIOClinicalAdvanceReturnDTOs[i].VOUCHERAMOUNT), 4);
                    objVoucherDetailDTO.InterOUId = OBLARIOClinicalAdvanceReturnDTOs[i].OUID;
                    objVoucherDetailDTO.InterAccountId = -1;
                    objVoucherDetailDTO.InterSubAccountId = -1;
                    objVoucherDetailDTO.InterVoucherId = -1;
                    objVoucherDetailDTO.ParameterSetId = -1;
                    objVoucherDetailDTO.VoucherDetailVoucherLineNarration = "";
                    objVoucherDetailDTO.VoucherDetailDetailType = 0;
                    objVoucherDetailDTO.PayConfigurationHeadName = "";

                    objVoucherDetailDTOs.Add(objVoucherDetailDTO);


                    objVoucherDetailDTO = new VoucherDetailDTO();
                    objVoucherDetailDTO.VoucherDetailId = 0;
                    objVoucherDetailDTO.VoucherId = 0;
                    objVoucherDetailDTO.VoucherDetailSlno = 2;

                    objVoucherDetailDTO.VoucherAccountId = OBLARIOClinicalAdvanceReturnDTOs[i].ACCOUNTID; ;
                    objVoucherDetailDTO.SubAccountId = -1;

                    // The same currency and rate rules as the first line are applied to the
                    // instrument's account.
                    temAccountobj = objDAL.Get<Evrenia.AccountsDAL.Poco.Account>(objVoucherDetailDTO.VoucherAccountId, LoginDTO);

                    if (temAccountobj.Currency.Id != -1)
                    {
                        objVoucherDetailDTO.CurrencyId = temAccountobj.Currency.Id;
                    }
                    else
                    {
                        objVoucherDetailDTO.CurrencyId = OBLARIOClinicalAdvanceReturnDTOs[i].OUCURRENCYID;
                    }
                    TempResult = objExchangeDTOs.FindAll(DTO11 => DTO11.BaseCurrencyId == OBLARIOClinicalAdvanceReturnDTOs[i].OUCURRENCYID && DTO11.CurrencyId == objVoucherDetailDTO.CurrencyId && DTO11.ExchangeExchangeDate <= objVoucherDTO.VoucherVoucherDate);
                    if (TempResult.Count > 0)
                    {
                        objVoucherDetailDTO.VoucherDetailCurrencyConversion = Convert.ToDouble(TempResult[0].TempExchangeConversionRate);
                    }
                    else
                    {
                        objVoucherDetailDTO.VoucherDetailCurrencyConversion = 1;
                    }
                    objVoucherDetailDTO.VoucherDetailAmountFC = Math.Round(Convert.ToDouble(OBLARIOClinicalAdvanceReturnDTOs[i].VOUCHERAMOUNT), 4);
                    objVoucherDetailDTO.VoucherDetailAmount = Math.Round(Convert.ToDouble(OBLARIOClinicalAdvanceReturnDTOs[i].VOUCHERAMOUNT), 4);
                    objVoucherDetailDTO.InterOUId = OBLARIOClinicalAdvanceReturnDTOs[i].OUID;
                    objVoucherDetailDTO.InterAccountId = -1;
                    objVoucherDetailDTO.InterSubAccountId = -1;
                    objVoucherDetailDTO.InterVoucherId = -1;
                    objVoucherDetailDTO.ParameterSetId = -1;
                    objVoucherDetailDTO.VoucherDetailVoucherLineNarration = "";
                    objVoucherDetailDTO.VoucherDetailDetailType = 1;

                    objVoucherDetailDTO.PayConfigurationHeadName = "";

                    // An instrument record is attached only when the second line's account has
                    // Type 1. It uses the resolved INSTRUMENTID and the full voucher amount, and
                    // its account and bank account are both the line's account. Its deposit,
                    // realised, bounced and cancel dates are set to one fixed constant date.
                    if (temAccountobj.Type == 1)
                    {

                        VoucherInstrumentDTO objVoucherInstrumentDTO = new VoucherInstrumentDTO();
                        List<VoucherInstrumentDTO> objVoucherInstrumentDTOs = new List<VoucherInstrumentDTO>();
                        objVoucherInstrumentDTO.VoucherInstrumentSlno = 1;

                        objVoucherInstrumentDTO.InstrumentId = OBLARIOClinicalAdvanceReturnDTOs[i].INSTRUMENTID;

                        objVoucherInstrumentDTO.VoucherInstrumentNumber = "";
                        objVoucherInstrumentDTO.VoucherInstrumentDate = objVoucherDTO.VoucherVoucherDate;
                        objVoucherInstrumentDTO.VoucherInstrumentDepositDate = new DateTime(9999, 12, 31);
                        objVoucherInstrumentDTO.VoucherInstrumentRealisedDate = new DateTime(9999, 12, 31);
                        objVoucherInstrumentDTO.VoucherInstrumentBouncedDate = new DateTime(9999, 12, 31);
                        objVoucherInstrumentDTO.VoucherInstrumentCancelDate = new DateTime(9999, 12, 31);
                        objVoucherInstrumentDTO.VoucherInstrumentAmount = objVoucherDTO.VoucherVoucherAmount;
                        objVoucherInstrumentDTO.VoucherInstrumentFCAmount = objVoucherDTO.VoucherVoucherAmount;
                        objVoucherInstrumentDTO.CurrencyId = objVoucherDTO.CurrencyId;
                        objVoucherInstrumentDTO.VoucherInstrumentDrawnOnBank = "";
                        objVoucherInstrumentDTO.VoucherInstrumentDrawnOnBranch = "";
                        objVoucherInstrumentDTO.VoucherInstrumentParticulars = "";
                        objVoucherInstrumentDTO.AccountId = objVoucherDetailDTO.VoucherAccountId;
                        objVoucherInstrumentDTO.BankAccountId = objVoucherDetailDTO.VoucherAccountId;
                        objVoucherInstrumentDTO.TempInstrumentStatus = 0;
                        objVoucherInstrumentDTOs.Add(objVoucherInstrumentDTO);
                        objVoucherDetailDTO.VoucherInstrumentArray = objVoucherInstrumentDTOs;
                    }
                    objVoucherDetailDTOs.Add(objVoucherDetailDTO);

                    objVoucherDTO.VoucherDetailArray = objVoucherDetailDTOs;

                    objGTVoucherDTOs.Add(objVoucherDTO);


                }
                string finalString = "";
                // Saves the vouchers one at a time. Before each save the caller's LoginDTO gets
                // that voucher's unit and period as its working context, so after the method
                // returns it still holds the last voucher's values.
                for (int i = 0; i < objGTVoucherDTOs.Count; i++)
                {
                    objSuccessDTO = new SuccessDTO();
                    LoginDTO.WorkOUId = objGTVoucherDTOs[i].OrganizationUnitId;
                    LoginDTO.WorkPeriodId = objGTVoucherDTOs[i].PeriodId;
                    string TempVocherNumber = objGTVoucherDTOs[i].VoucherVoucherNumber;

                    // Each voucher has its own try. A failed save is recorded in the log text and
                    // the loop moves on; its source row keeps VOUCHERID -1 and will be selected
                    // again on the next run.
                    try
                    {
                        String data1 = objCommon.SerializeJosn(objGTVoucherDTOs[i]);
                        objSuccessDTO = objVoucherBLL.SaveVoucher(objGTVoucherDTOs[i], LoginDTO);
                        finalString = finalString + "Record  saved for " + TempVocherNumber + "with " + objSuccessDTO.Body + "\r\n\r\n";

                        objDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);

                        // Finds the saved voucher by voucher number plus transaction type and
                        // copies its id onto the source row with the matching ID. Single quotes in
                        // the voucher number are doubled before substitution so the number stays
                        // inside its string literal.
                        strQuery = "UPDATE BI_REFUND_ERP SET VOUCHERID=TVOUCHER.VOUCHERID FROM TVOUCHER WHERE 1=1 AND TVOUCHER.VOUCHERNUMBER=':vouchernumber' and TVOUCHER.BIZTRANSACTIONTYPEID=:biztypeid and ID=':id'";
                        strQuery = strQuery.Replace(":vouchernumber", TempVocherNumber == null ? null : TempVocherNumber.Replace("'", "''"));
                        strQuery = strQuery.Replace(":biztypeid", objGTVoucherDTOs[i].BizTransactionTypeId.ToString());
                        strQuery = strQuery.Replace(":id", objGTVoucherDTOs[i].ClinicalDataPostNumberId.ToString());
                        objDAL.ExceuteQuery(strQuery, LoginDTO);
                        // Committed per voucher, so vouchers already written back stay written
                        // back even if a later one fails.
                        objDAL.Commit();

                    }
                    catch (Exception e1)
                    {
                        // The inner exception's message is preferred whenever one exists.
                        if (e1.InnerException == null)
                        {
                            finalString = finalString + "Record not saved for " + TempVocherNumber + " because of " + e1.Message + "\r\n\r\n";
                        }
                        else
                        {
                            finalString = finalString + "Record not saved for " + TempVocherNumber + " because of " + e1.InnerException.Message + "\r\n\r\n";
                        }

                    }


                }
                // All per-voucher outcomes are written in one go to IMPORT.txt in the run's log
                // folder.
                objCommon.WriteJosnToFile(finalString, PathName + "\\IMPORT.txt");

                return PathName;

            }
            catch (Exception e)
            {
                // Rolls back only the session still open. Steps already committed, such as the
                // temporary table, the enrichment updates, saved vouchers and written-back ids,
                // stay in place.
                if (objDAL != null)
                {
                    objDAL.Rollback();
                }
                throw e;
            }
            finally
            {


                string tempstring7 = "DROP TABLE TEMP:tableid";
                tempstring7 = tempstring7.Replace(":tableid", tablename);

                // The DROP runs on its own connection and only when a table name was generated and
                // the create was committed, so it also cleans up after a failed run.
                if (tablename != "" && anyTransationInCurrentConnection)
                {
                    objConn.Executequery(tempstring7, LoginDTO);
                }

                // Local references are cleared so that nothing from this run is reachable once the
                // method ends.
                strQuery = "";
                objDAL = null;
                objCommon = null;
                OBLARIOClinicalAdvanceReturnDTOs = null;
                objGTVoucherDTOs = null;
                objVoucherBLL = null;
                objSuccessDTO = null;
                PathName = null;
                objLog = null;
                objConn = null;
                tablename = "";


            }

        }
        #endregion


        /// <summary>
        /// Completion handler for an asynchronous import run. An error is logged at FATAL level,
        /// and cancellation and normal completion are each logged at INFO. If logging itself
        /// throws, the message is logged once more and the exception is rethrown.
        /// </summary>
        private void getresultMMHead_Completed(object sender, AsyncFuncCompletedEventArgs<string> e)
        {
            LoggingDTO objLoggingDTO = new LoggingDTO();
            try
            {
                if (e.Error != null)
                {
                    objLoggingDTO.Write((e.Error.Message), Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.FATAL, null);


                }
                else if (e.Cancelled)
                {
                    objLoggingDTO.Write("MMHead Import Cancelled", Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.INFO, null);


                }
                else
                {
                    objLoggingDTO.Write("MMHead Import  Finsihed>>", Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.INFO, null);

                }


            }
            catch (Exception ex)
            {
                objLoggingDTO.Write((ex.Message), Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.INFO, null);
                throw ex;
            }
        }

    }
}
