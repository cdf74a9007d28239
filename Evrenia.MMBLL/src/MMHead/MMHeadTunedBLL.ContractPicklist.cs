/*
 * Serves a contract picklist query and starts invoice generation in the background.
 * ContractPicklist builds a SQL join over header, detail, party and branch tables, lets
 * ApplyFiltersForContractPicklist append criteria conditions, adds the ordering, runs a paged
 * select and returns the rows as JSON. GenerateInvoiceForReceivablesPayables wraps its work in an
 * AsyncFunc, attaches a completion handler and returns before that work ends. The timesheet
 * completion handler only logs the outcome, and the mail helper builds a plain-text body for the
 * common DAL's GenerateMail.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Logging;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using System.Data.SqlClient;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System.ServiceModel;
using Evrenia.FrameworkDAL.DTO.Enum;
using AsyncFunc;

namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadTunedBLL : IMMHeadTunedBLL
    {
        #region Generate Sales Invoice For Service Timesheet Async
        /// <summary>
        /// Checks the outcome in a fixed order: error first, then cancellation, then success. Only
        /// the error case logs at LOW level; the other two log at HIGH.
        /// </summary>
        private void getresultMMheadAsyncSaveForGenerateSalesInvoiceTimeSheet_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                if (e.Error != null)
                { LoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.LOW); }
                else if (e.Cancelled)
                {
                    LoggingDTO.Write("Process Cancelled", FrameworkEnumDTO.LogLevel.HIGH);
                }
                else
                { LoggingDTO.Write("List MMHead Post Finsihed>>", FrameworkEnumDTO.LogLevel.HIGH); }
            }
            catch (Exception ex)
            {
                LoggingDTO.Write(ex.Message, FrameworkEnumDTO.LogLevel.HIGH);
                throw ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }
        /// <summary>
        /// Error is optional, and it selects the body. With Subject "Invoice" and no error the body
        /// is "Hi\r\nInvoice Completed Sucessfully". With an error the body adds the message and,
        /// if there is one, the inner exception's full ToString text.
        /// </summary>
        private void GenerateMailGenerateSalesInvoiceTimeSheet(LoginDTO LoginDTO, string Subject, int EventTypeId, Exception Error = null)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                String EmailBody = "";
                if (Error == null)
                {
                    EmailBody = "Hi\r\n" + Subject + " Completed Sucessfully";
                }
                else
                {
                    EmailBody = "Hi\r\n" + Subject + " error occured" + "\r\n\r\n" + "Error Message: " + Error.Message + "\r\n\r\n";
                    if (Error.InnerException != null)
                    {
                        EmailBody = EmailBody + "Inner Exception: " + Error.InnerException?.ToString() + "\r\n\r\n\r\n";
                    }
                }
                // The null and the two empty strings are passed as they are for the remaining
                // parameters.
                CommonFunctionFrameDAL.GenerateMail(LoginDTO, Subject, EventTypeId, null, EmailBody, "", "");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        #endregion
        #region ContractPicklist

        /// <summary>
        /// Returns one page of picklist rows as a JSON string. FromNumber and MaxResult are handed
        /// to the select for paging.
        /// </summary>
        public string ContractPicklist(int FromNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL DAL = null;
            String value = "";
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IList<ContractPicklistDTO> ContractPicklistDTO = null;
            try
            {
                DAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                
                // RevisionNo restarts at 1 for each party, branch and document number group and
                // counts rows by document date. Each detail row is its own row, so a header with
                // two detail lines gives revisions 1 and 2 for the same date. "1 = 1" lets every
                // filter be appended as an AND clause.
                String Sql = @"SELECT C.PartyCode        as PartyCode,
              C.partyName        as PartyName,
              d.PartyBranchCode  as PartyBranchCode,
              d.PartyBranchName  as PartyBranchName,
              B.DOCUMENTDETAILID as DocumentDetailId,
              a.DOCUMENTNUMBER   as DocumentNumber,
              a.DOCUMENTDATE     as DocumentDate,
              a.Effectivefrom    as EffectiveFrom,
              a.effectiveto      as EffectiveTo,
              Row_number()OVER ( partition BY C.PartyCode, C.partyName, d.PartyBranchCode, d.PartyBranchName, a.DOCUMENTNUMBER ORDER BY C.PartyCode, C.partyName, d.PartyBranchCode, d.PartyBranchName, a.DOCUMENTNUMBER, a.DOCUMENTDATE) as RevisionNo
        FROM   TMMHead a,
               TMMdetail b,
               MPARTY c,
               Mpartybranch d
        WHERE  1 = 1
               AND a.documentid = b.documentid
               AND a.PartyId = c.PartyId
               AND a.PARTYBRANCHID = d.PARTYBRANCHID
               AND c.PartyId = d.PartyId
               AND a.documentid <> -1 
";
                // Filters must be added before the ORDER BY text. Appended conditions land at the
                // end of the string and would be invalid after the ordering.
                Sql = ApplyFiltersForContractPicklist(Sql, CriteriaDTO, LoginDTO);
                Sql = Sql + @"
ORDER  BY C.PartyCode, 
                  C.partyName, 
                  d.PartyBranchCode, 
                  d.PartyBranchName , 
                  a.DOCUMENTNUMBER ,a.DOCUMENTDATE
";
                ContractPicklistDTO = DAL.ExceuteSelectQuery<ContractPicklistDTO>(Sql, LoginDTO, FromNumber, MaxResult, null);
                // Serialize
                value = CommonFunctionFrameDAL.SerializeJosn(ContractPicklistDTO);
                // Commits only after the results have been serialized. A failure in either step
                // goes to the rollback path instead.
                DAL.Commit();
                return value;
            }
            catch (Exception ex)
            {
                // DAL is still null if its constructor threw, so there is nothing to roll back.
                if (DAL != null)
                {
                    DAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                DAL = null;
                // Clearing value here does not change the result, because the return value was
                // already taken before finally runs.
                value = "";
                CommonFunctionFrameDAL = null;
                ContractPicklistDTO = null;
            }
        }

        /// <summary>
        /// When CriteriaDTO is null the SQL is returned unchanged. Otherwise ApplyCriteria rewrites
        /// it using the mapping below.
        /// </summary>
        private string ApplyFiltersForContractPicklist(String Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each pair maps a criteria field name to a column qualified by the query's
                    // aliases a, b, c and d. ItemId filters detail rows. Because ROW_NUMBER is
                    // computed after WHERE, filtering by item also changes the RevisionNo values.
                    String[,] CriteriaColumnMapping = {{"PartyId", "c.PartyId"},{"PartyCode", "c.PartyCode"},
                                                   {"PartyName", "c.PartyName"},{"PartyBranchId",  "d.PartyBranchId" }, {"PartyBranchCode", "d.PartyBranchCode"},{"PartyBranchName",  "d.PartyBranchName" },{"DOCUMENTNUMBER",  "a.DOCUMENTNUMBER" },{"ItemId",  "b.ItemId"  },
                                                    { "BiztransactionTypeId", "a.BiztransactionTypeId" } };

                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, CriteriaColumnMapping, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        #endregion
        #region Generate Invoice For Receivables Payables
        /// <summary>
        /// Returns true as soon as the background call has been started, not when it finishes.
        /// Failures inside that call never reach this catch; only errors raised while setting it up
        /// do.
        /// </summary>
        public bool GenerateInvoiceForReceivablesPayables(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                AsyncFunc<BillPassingAsyncDTO, bool> LastestEventType = new AsyncFunc<BillPassingAsyncDTO, bool>(GenerateInvoiceForReceivablesPayablesAsync);
                LastestEventType.Completed += new AsyncFuncCompletedEventHandler<bool>(getresultMMheadAsyncSaveForGenerateInvoiceForReceivablesPayables_Completed);
                LoggingDTO.Write("Calling MMHead Save Event Asynchronously", FrameworkEnumDTO.LogLevel.HIGH);
                // AsyncFunc takes a single input, so the criteria and login are bundled into one
                // object.
                BillPassingAsyncDTO BillPassingAsyncDTO = new BillPassingAsyncDTO();
                BillPassingAsyncDTO.CriteriaDTO = CriteriaDTO;
                BillPassingAsyncDTO.LoginDTO = LoginDTO;

                LastestEventType.InvokeAsync(BillPassingAsyncDTO);
                LoggingDTO.Write("Called MMhead Save Asynchronously", FrameworkEnumDTO.LogLevel.HIGH);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }
        #endregion
    }
}
