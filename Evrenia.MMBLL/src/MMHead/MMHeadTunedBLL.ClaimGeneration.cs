/*
 * Reads payment terms for MM heads as JSON, updates MM head status, and builds and saves claims
 * from MM rows in a background call. GenerateMMToClaim packs the criteria and login into a
 * BillPassingAsyncDTO and hands them to GenerateMMToClaimAsync through AsyncFunc.
 * getresultGenerateMMToClaim_Completed only logs the outcome of that call. GenerateMMToClaimAsync
 * reads the transaction type and billing date from the criteria and turns each MM row into a claim
 * detail. It then groups the rows into one claim per reference document detail and saves the
 * claims through ClaimBLL on one shared session. Success and failure are both recorded as an event
 * log row and a mail, failures are rethrown, and GenerateMaterialIndentForConsumablesBOM starts
 * its own background work in the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Evrenia.FrameworkDAL.DTO.Login;
using Newtonsoft.Json;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.MMHead;
using TalraVia.CustomCode.MMHead;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.MaintenanceDAL.DTO.Claim;
using Evrenia.MaintenanceBLL.Claim;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.AdminDAL.DTO.Currency;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.Poco.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.PaymentTerm;
using TalraVia.CustomCode.PaymentTerm;
using AsyncFunc;

namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadTunedBLL: IMMHeadTunedBLL
    {
        /// <summary>
        /// Returns a JSON list of DocumentId and PaymentTermName pairs, one per MM head among the
        /// given ids whose PAYMENTTERMSID matches a payment term row. The inner join leaves out
        /// heads with no matching term.
        /// </summary>
        public String GetPaymentTermsByMMheadId(PaymentTermDocumentDTO PaymentTermDocumentDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL NHibernateSession = null;
            String InvoiceListJson = "";
            String SQl = "";
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IList<PaymentTermLiteDTO> List = null;
            try
            {


                NHibernateSession = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // The :documentid marker is replaced as text below rather than bound as a
                // parameter, so the id list ends up verbatim inside the IN clause.
                SQl = " select a.DOCUMENTID as DocumentId, b.PAYMENTTERMNAME as PaymentTermName from TMMHEAD a ,MPAYMENTTERM  b where a.PAYMENTTERMSID=b.PAYMENTTERMID and a.DOCUMENTID in(:documentid)";

                String DocumentIds = PaymentTermDocumentDTO.DocumentIds.ToString();
                // Keeps only digits, commas, hyphens and spaces from the id text before
                // substitution. For example, "[12, 15]" becomes "12, 15", which gives "in(12,
                // 15)".
                SQl = SQl.Replace(":documentid", new String(DocumentIds.Where(Character => Char.IsDigit(Character) || Character == ',' || Character == '-' || Character == ' ').ToArray()));

                List = NHibernateSession.ExceuteSelectQuery<PaymentTermLiteDTO>(SQl, LoginDTO, -1, -1);
                // Commits the read before serializing the rows. If the query or the commit throws,
                // the catch rolls back this same session.
                NHibernateSession.Commit();

                InvoiceListJson = CommonFunction.SerializeJosn(List);
                return InvoiceListJson;

            }
            catch (Exception Ex)
            {
                // The session is null here when the constructor itself failed, so there is nothing
                // to roll back.
                if (NHibernateSession != null)
                {
                    NHibernateSession.Rollback();
                }
                throw Ex;
            }
            finally
            {
                NHibernateSession = null;
                InvoiceListJson = null;
                SQl = null;
                CommonFunction = null;
                List = null;
            }
        }
        /// <summary>
        /// Starts claim generation in the background and returns true once the call is dispatched.
        /// The true does not say whether claims were saved; that outcome reaches only
        /// getresultGenerateMMToClaim_Completed, which logs it.
        /// </summary>
        public bool GenerateMMToClaim(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                AsyncFunc<BillPassingAsyncDTO, bool> msmqPublisher1 = new AsyncFunc<BillPassingAsyncDTO, bool>(this.GenerateMMToClaimAsync);
                msmqPublisher1.Completed += new AsyncFuncCompletedEventHandler<bool>(getresultGenerateMMToClaim_Completed);
                LoggingDTO.Write("Calling Claim Save Event Asynchronously", FrameworkEnumDTO.LogLevel.Debug);

                // The criteria and login travel together in one BillPassingAsyncDTO because
                // AsyncFunc hands a single argument to GenerateMMToClaimAsync.
                BillPassingAsyncDTO BillPassingAsyncDTO = new BillPassingAsyncDTO();
                BillPassingAsyncDTO.CriteriaDTO = CriteriaDTO;
                BillPassingAsyncDTO.LoginDTO = LoginDTO;
                msmqPublisher1.InvokeAsync(BillPassingAsyncDTO);
                LoggingDTO.Write("Called Claim Save Asynchronously", FrameworkEnumDTO.LogLevel.Debug);

                return true;
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }
        /// <summary>
        /// Reads the criteria, loads the transaction type, fetches MM rows through MMHeadDAL,
        /// builds one claim per distinct ReferenceDocumentDetailId with its detail lines, and saves
        /// the claims. It returns true on success; on any failure it logs, mails and rethrows.
        /// </summary>
        public bool GenerateMMToClaimAsync(BillPassingAsyncDTO BillPassingAsyncDTO)
        {
            // LoginTemp keeps the login for the catch block, which opens a new session with it and
            // writes the failure event.
            LoginDTO LoginTemp = new LoginDTO();
            IGenericLazyLoadingFrameDAL NHibernateSession = null;
            IMMHeadDAL MMHeadDAL = new MMHeadDAL();
            LoginDTO LoginDTO = new LoginDTO();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            ApplicationConnection ApplicationConnection = new ApplicationConnection();

            try
            {
                CriteriaDTO CriteriaDTO = new CriteriaDTO();
                CriteriaDTO = BillPassingAsyncDTO.CriteriaDTO;
                LoginDTO LoginDTO1 = new LoginDTO();
                LoginDTO1 = BillPassingAsyncDTO.LoginDTO;

                LoginDTO = BillPassingAsyncDTO.LoginDTO;
                LoginTemp = BillPassingAsyncDTO.LoginDTO;

                // -1 means "not yet set", so the check below keeps the first biztransactiontypeid
                // found in the criteria.
                int BizTransactionTypeId = -1;
                // When no billingdate attribute is present, claimdate stays at DateTime.MinValue,
                // and that value is stamped on every header and detail date.
                DateTime claimdate = new DateTime();
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // Field names are lowercased before comparing, so
                            // "BizTransactionTypeId" and "BIZTRANSACTIONTYPEID" both match. The
                            // first biztransactiontypeid wins, while a later billingdate
                            // overwrites an earlier one.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactiontypeid")
                            {
                                if (BizTransactionTypeId == -1)
                                {
                                    BizTransactionTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "billingdate")
                            {
                                claimdate = Convert.ToDateTime(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }
                // These defaults stay in place when no transaction type id was supplied or when no
                // BIZTransactionType row matches it.
                int StoreId = -1;
                int SelectionTypeId = -1;
                int SelectionClassId = -1;
                int ClaimType = 0;
                int CurrencyId = -1;
                int OtherChargesId = -1;
                int AdditionalchargesId = -1;
                List<MMChargesDTO> ListMMChargesDTOTotalCharges = new List<MMChargesDTO>();
                List<MMChargesDTO> ListMMChargesDTOAllocationComponentCharges = new List<MMChargesDTO>();

                if (BizTransactionTypeId != -1)
                {
                    // This session is opened only when a transaction type id was found. The
                    // exchange-rate queries in the detail loop and the Commit before the saves
                    // both go through it.
                    NHibernateSession = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                    IList<BIZTransactionType> ListBIZTransactionType = NHibernateSession.GetCondition<BIZTransactionType>("Id", BizTransactionTypeId, OperationType.Equal, LoginDTO);
                    if (ListBIZTransactionType.Count != 0)
                    {
                        // Only the first matching row is read. Store, SelectionClass, Currency,
                        // OtherCharge and AdditionalCharge are all dereferenced, so each must be
                        // set on that row.
                        StoreId = ListBIZTransactionType[0].Store.Id;
                        SelectionTypeId = ListBIZTransactionType[0].AccountPostType;
                        SelectionClassId = ListBIZTransactionType[0].SelectionClass.Id;
                        ClaimType = ListBIZTransactionType[0].SelectionType;
                        CurrencyId = ListBIZTransactionType[0].Currency.Id;
                        OtherChargesId = ListBIZTransactionType[0].OtherCharge.Id;
                        AdditionalchargesId = ListBIZTransactionType[0].AdditionalCharge.Id;
                    }
                }


                // An empty result stops the run with NotFoundException, which passes through the
                // catch below and is logged, mailed and rethrown.
                IList<MMToClaimDTO> MMToClaimDTOList = MMHeadDAL.GetMMToClaimDetails(CriteriaDTO, LoginDTO);
                if (MMToClaimDTOList.Count == 0)
                {
                    throw new NotFoundException("No Details Found..");
                }

                List<ClaimDTO> ClaimDTOList = new List<ClaimDTO>();
                List<ClaimDTO> ClaimDTONewList = new List<ClaimDTO>();
                List<ClaimDetailDTO> ListClaimDetailDTO = new List<ClaimDetailDTO>();
                IList<MMToClaimDTO> MMToClaimDTOListForFilter = new List<MMToClaimDTO>();

                
                // Creates one ClaimDetailDTO per MM row, before any grouping.
                // TempReferenceDocumentDetailId is the key that later attaches each detail to its
                // claim header.
                for (int i = 0; i < MMToClaimDTOList.Count; i++) // List<ClaimDetailDTO>
                {
                    ClaimDetailDTO ClaimDetailDTO = new ClaimDetailDTO();
                    ClaimDetailDTO.ClaimDetailClaimDetailDate = claimdate;
                    ClaimDetailDTO.ExpenseAccountId = -1;
                    ClaimDetailDTO.CreditAccountId = -1;
                    ClaimDetailDTO.TempReferenceDocumentDetailId = MMToClaimDTOList[i].ReferenceDocumentDetailId;
                    ClaimDetailDTO.ClaimDetailQuantity = Convert.ToDouble(MMToClaimDTOList[i].Qty);
                    ClaimDetailDTO.ClaimDetailRate = Convert.ToDouble(MMToClaimDTOList[i].BillValue);
                    // Quantity and rate are multiplied as decimals and converted back to double.
                    // For Qty 3 and BillValue 12.5 the amount is 37.5, copied alike into the
                    // amount, approved, bill, claim and eligible fields.
                    decimal amount = (Convert.ToDecimal(ClaimDetailDTO.ClaimDetailQuantity) * Convert.ToDecimal(ClaimDetailDTO.ClaimDetailRate));
                    ClaimDetailDTO.ClaimDetailAmount = Convert.ToDouble(amount);
                    ClaimDetailDTO.ClaimDetailApprovedAmount = Convert.ToDouble(amount);
                    ClaimDetailDTO.ClaimDetailBillAmount = Convert.ToDouble(amount);
                    ClaimDetailDTO.ClaimDetailClaimAmount = Convert.ToDouble(amount);
                    ClaimDetailDTO.ClaimDetailEligibleAmount = Convert.ToDouble(amount);
                    ClaimDetailDTO.CurrencyId = MMToClaimDTOList[i].CurrencyId;
                    // Picks the currency's exchange rows dated on or before the claim date, newest
                    // first. The date is written into the query as yyyy/MM/dd text.
                    String Currencyssql = @"SELECT exc.CONVERSIONRATE as TempExchangeConversionRate FROM   MEXCHANGE exc WHERE  1 = 1 AND  exc.CURRENCYID =" + MMToClaimDTOList[i].CurrencyId.ToString() + " AND exc.EXCHANGEDATE <= '" + claimdate.ToString("yyyy/MM/dd") + "'  order by exc.EXCHANGEDATE desc ";
                    List<ExchangeDTO> ListExchangeDTO = NHibernateSession.ExceuteSelectQueryNew<ExchangeDTO>(Currencyssql, LoginDTO, -1, -1, true);
                    // The rate defaults to 1 when the currency has no exchange row on or before
                    // the claim date. Otherwise the newest row's rate replaces it.
                    ClaimDetailDTO.ClaimDetailConversionRate = 1;
                    if (ListExchangeDTO.Count > 0)
                    {
                        ClaimDetailDTO.ClaimDetailConversionRate = Convert.ToDouble(ListExchangeDTO[0].TempExchangeConversionRate);
                    }                    
                    ClaimDetailDTO.EmployeeId = MMToClaimDTOList[i].EmployeeId;
                    ClaimDetailDTO.ClaimDetailRecoveryPercentage = Convert.ToDouble(MMToClaimDTOList[i].RecoveryPercent);
                    ClaimDetailDTO.ClaimDetailRecoveryValue = Convert.ToDouble(MMToClaimDTOList[i].RecoveryValue);
                    ClaimDetailDTO.ClaimDetailRecoveryType = 0;
                    // The row's ActivityId is stored as ClaimHeadId on the detail.
                    ClaimDetailDTO.ClaimHeadId = MMToClaimDTOList[i].ActivityId;

                    ListClaimDetailDTO.Add(ClaimDetailDTO);
                }
                // Keeps the first MM row for each ReferenceDocumentDetailId. Rows with ids 7, 7
                // and 9 give two headers, and the header for 7 takes its employee, allocation and
                // pay period from the first of its two rows.
                MMToClaimDTOListForFilter = MMToClaimDTOList.GroupBy(Current => new
                {
                    Current.ReferenceDocumentDetailId,
                }).Select(ReferenceDocumentDetailId => ReferenceDocumentDetailId.First()).ToList<MMToClaimDTO>();
                for (int i = 0; i < MMToClaimDTOListForFilter.Count; i++)
                {
                    // ClaimId 0 and the empty claim and reference numbers go to SaveClaim as they
                    // are. Every date field takes claimdate, and the row's employee fills
                    // EmployeeId, BillsReceivedById and ApprovedById.
                    ClaimDTO ClaimDTO = new ClaimDTO();
                    ClaimDTO.ClaimId = 0;
                    ClaimDTO.BizTransactionTypeId = BizTransactionTypeId;
                    ClaimDTO.TempReferenceDocumentDetailId = MMToClaimDTOListForFilter[i].ReferenceDocumentDetailId;
                    ClaimDTO.MMDetailId = MMToClaimDTOListForFilter[i].ReferenceDocumentDetailId;
                    ClaimDTO.TempDocumentDetailId = MMToClaimDTOListForFilter[i].TempDocumentDetailId;
                    ClaimDTO.PayPeriodId = MMToClaimDTOListForFilter[i].PayPeriodId;
                    ClaimDTO.ClaimClaimNumber = "";
                    ClaimDTO.ClaimReferenceNumber = "";
                    // Period and OU come from the login, not from the MM row.
                    ClaimDTO.PeriodId = LoginDTO.WorkPeriodId;
                    ClaimDTO.OUId = LoginDTO.WorkOUId;
                    ClaimDTO.ClaimClaimDate = claimdate;
                    ClaimDTO.ClaimReferenceDate = claimdate;
                    ClaimDTO.LoadedClaimClaimDate = claimdate;
                    ClaimDTO.PaymentDate = claimdate;
                    ClaimDTO.ReferenceClaimDate = claimdate;
                    ClaimDTO.ClaimPeriodFrom = claimdate;
                    ClaimDTO.ClaimPeriodTo = claimdate;
                    ClaimDTO.AllocationId = MMToClaimDTOListForFilter[i].AllocationId;
                    ClaimDTO.EmployeeId = MMToClaimDTOListForFilter[i].EmployeeId;
                    ClaimDTO.BillsReceivedById = MMToClaimDTOListForFilter[i].EmployeeId;
                    ClaimDTO.ClaimStatus = 1;
                    ClaimDTO.ClaimClaimOStatus = 1;
                    ClaimDTO.ApprovedById = MMToClaimDTOListForFilter[i].EmployeeId;


                    ClaimDTOList.Add(ClaimDTO);
                }
                #region ClaimDetail
                // Attaches to each header every detail whose TempReferenceDocumentDetailId
                // matches; in the example above, header 7 gets two details and header 9 gets one.
                // Headers come from the same rows as the details, so each header finds a match,
                // and ClaimDTONoss becomes that header before ClaimDetailArray is set.
                for (int i = 0; i < ClaimDTOList.Count; i++)
                {
                    ClaimDTO ClaimDTONoss = new ClaimDTO();
                    List<ClaimDetailDTO> ClaimDetailDTONew1 = new List<ClaimDetailDTO>();
                    decimal amount = 0;
                    decimal amountCalculated = 0;
                    decimal amountdis = 0;
                    decimal amountdisCalculated = 0;
                    decimal amountItemDisc = 0;
                    decimal amountItemDiscCalculated = 0;
                    decimal amountTax = 0;
                    decimal amountTaxCalculated = 0;
                    decimal amounttotal = 0;
                    for (int j = 0; j < ListClaimDetailDTO.Count; j++)
                    {

                        if (ClaimDTOList[i].TempReferenceDocumentDetailId == ListClaimDetailDTO[j].TempReferenceDocumentDetailId)
                        {

                            ClaimDetailDTONew1.Add(ListClaimDetailDTO[j]);

                            ClaimDTONoss = ClaimDTOList[i];

                        }
                    }
                    ClaimDTONoss.ClaimDetailArray = ClaimDetailDTONew1;
                    ClaimDTONewList.Add(ClaimDTONoss);
                }
                #endregion
                // Commits the session used for the exchange-rate reads and opens a fresh one,
                // which every SaveClaim call below shares.
                NHibernateSession.Commit();
                NHibernateSession = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                try
                {
                    // Drops the foreign key from TMMDETAIL.CLAIMID to TCLAIM.CLAIMID while the
                    // claims are saved. Any error, such as the constraint not existing, is
                    // swallowed so the run continues.
                    ApplicationConnection.Executequery("ALTER TABLE TMMDETAIL DROP CONSTRAINT FKTMMDETAIL_CLAIMID", LoginDTO);
                }
                catch (Exception Exc) { }
                

                if (ClaimDTONewList.Count > 0)
                {

                    IClaimBLL ClaimBLL = new ClaimBLL();
                    for (int i = 0; i < ClaimDTONewList.Count; i++)
                    {
                        // Each claim is saved on the shared session with no commit between claims;
                        // the single Commit after the loop completes them.
                        ClaimBLL.SaveClaim(ClaimDTONewList[i], LoginDTO, NHibernateSession);

                    }
                }
                NHibernateSession.Commit();
                try
                {
                    // Re-creates the foreign key once the saves are committed. As with the drop,
                    // errors are ignored.
                    ApplicationConnection.Executequery("ALTER TABLE TMMDETAIL ADD CONSTRAINT      FKTMMDETAIL_CLAIMID     FOREIGN KEY(CLAIMID)         REFERENCES TCLAIM(CLAIMID)", LoginDTO);
                }
                catch (Exception Exc) { }


                // A new session writes the success event log row. The same event type number is
                // passed to both the event log and the mail.
                NHibernateSession = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                EventLogDTO EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Claim Generated Successfully..", "", -1, LoginDTO.UserId, "", "", "Claim Generated Successfully", LoginDTO.MachineIP, -1399999705, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                EventLog EventLog = CommonFunction.GenericConversionDToToPoco<EventLog>(EventLogDTO);
                NHibernateSession.SaveWithoutEvent<EventLog>(EventLog, LoginDTO);                
                NHibernateSession.Commit();
                CommonFunction.GenerateMail( LoginDTO, "Claim Generated>>", -1399999705);
                
                return true;
            }
            catch (Exception Ex)
            {
                // The session is null when the failure came before any session was opened, for
                // example when no transaction type id was given and the MM query returned no rows.
                if (NHibernateSession != null)
                {
                    NHibernateSession.Rollback();
                }

                try
                {
                    // Puts the foreign key back in case it was dropped before the failure. Errors
                    // here are ignored, including the case where the key already exists.
                    ApplicationConnection.Executequery("ALTER TABLE TMMDETAIL ADD CONSTRAINT      FKTMMDETAIL_CLAIMID     FOREIGN KEY(CLAIMID)         REFERENCES TCLAIM(CLAIMID)", LoginTemp);
                }
                catch (Exception Exc) { }
                
                NHibernateSession = new GenericNhibernateLazyLoadingFrameDAL(LoginTemp);
                EventLogDTO EventLogDTO = new EventLogDTO();
                // Logs the inner exception's message when there is one, otherwise the outer
                // message. Both branches use the same summary text and event type.
                if (Ex.InnerException != null)
                {
                    EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Claim Generation failed to complete  due to " + Ex.InnerException.Message, "", -1, LoginTemp.UserId, "", "", "Invoice Generation failed to complete", LoginTemp.MachineIP, -1399999705, -1, -1, -1, -1, LoginTemp.WorkOUId, LoginTemp);
                }
                else
                {
                    EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Claim Generation failed to complete  due to " + Ex.Message, "", -1, LoginTemp.UserId, "", "", "Invoice Generation failed to complete", LoginTemp.MachineIP, -1399999705, -1, -1, -1, -1, LoginTemp.WorkOUId, LoginTemp);

                }
                EventLog EventLog = CommonFunction.GenericConversionDToToPoco<EventLog>(EventLogDTO);
                NHibernateSession.SaveWithoutEvent<EventLog>(EventLog, LoginTemp);                
                NHibernateSession.Commit();

                // The failure mail carries the exception details, and the exception is then
                // rethrown to the caller.
                this.GenerateMailGenerateMMToClaim(LoginTemp, "Claim Generation failed to complete failed to complete", -1399999705, Ex);
                throw Ex;
            }
            finally
            {
                LoginTemp = null;
                NHibernateSession = null;
                MMHeadDAL = null;
                CommonFunction = null;
                FillFrameDLLEventLogDTO = null;
                ApplicationConnection = null; 
            }
        }
        /// <summary>
        /// Completion handler for GenerateMMToClaim's background call. It logs errors at Error
        /// level and cancellation or success at Debug, and it returns nothing to the original
        /// caller.
        /// </summary>
        private void getresultGenerateMMToClaim_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                if (e.Error != null)
                {
                    LoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Error);
                }
                else if (e.Cancelled)
                {
                    LoggingDTO.Write("Process Cancelled", FrameworkEnumDTO.LogLevel.Debug);
                }
                else
                {
                    LoggingDTO.Write("List Claim Post Finsihed>>", FrameworkEnumDTO.LogLevel.Debug);
                }
            }
            catch (Exception Ex)
            {
                LoggingDTO.Write(Ex.Message, FrameworkEnumDTO.LogLevel.Debug);
                throw Ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }
        /// <summary>
        /// Builds a plain-text body: a success line when Error is null, otherwise the exception
        /// message plus the inner exception's full ToString text, which includes its stack trace.
        /// It then sends the body with the given subject and event type.
        /// </summary>
        private void GenerateMailGenerateMMToClaim(LoginDTO LoginDTO, String Subject, int EventTypeId, Exception Error = null)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                String MailBody = "";
                if (Error == null)
                {
                    MailBody = "Hi\r\n" + Subject + " Completed Sucessfully";
                }
                else
                {
                    MailBody = "Hi\r\n" + Subject + " error occured\r\n\r\nError Message: " + Error.Message + "\r\n\r\n";
                    if (Error.InnerException != null)
                    {
                        MailBody = MailBody + "Inner Exception: " + Error.InnerException.ToString() + "\r\n\r\n\r\n";
                    }
                }
                // Null and empty strings fill the remaining mail arguments.
                CommonFunction.GenerateMail(LoginDTO, Subject, EventTypeId, null, MailBody, "", "");
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunction = null;
            }
        }
        /// <summary>
        /// Passes the call straight to MMHeadDAL.UpdateDocumentStatusMMhead and returns its result.
        /// </summary>
        public bool UpdateDocumentStatusMMhead (TalraVia.DTO.MMHead.StatusUpdateMMHeadDTO StatusUpdateMMHeadDTO, LoginDTO LoginDTO)
        {
            IMMHeadDAL MMHeadDAL = new MMHeadDAL();
            try
            {
                return MMHeadDAL.UpdateDocumentStatusMMhead(StatusUpdateMMHeadDTO, LoginDTO);

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMHeadDAL = null;
            }
        }

        /// <summary>
        /// Follows the same background pattern as GenerateMMToClaim, running
        /// GenerateMaterialIndentForConsumablesBOMAsync. The returned true only means the work was
        /// dispatched.
        /// </summary>
        public bool GenerateMaterialIndentForConsumablesBOM(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                AsyncFunc<BillPassingAsyncDTO, bool> msmqPublisher1 = new AsyncFunc<BillPassingAsyncDTO, bool>(GenerateMaterialIndentForConsumablesBOMAsync);
                msmqPublisher1.Completed += new AsyncFuncCompletedEventHandler<bool>(getresultMMheadAsyncSaveForMaterialIndentForConsumablesBOM_Completed);
                LoggingDTO.Write("Calling MMHead Save Event Asynchronously", FrameworkEnumDTO.LogLevel.Debug);

                BillPassingAsyncDTO BillPassingAsyncDTO = new BillPassingAsyncDTO();
                BillPassingAsyncDTO.CriteriaDTO = CriteriaDTO;
                BillPassingAsyncDTO.LoginDTO = LoginDTO;
                msmqPublisher1.InvokeAsync(BillPassingAsyncDTO);
                LoggingDTO.Write("Called MMhead Save Asynchronously", FrameworkEnumDTO.LogLevel.Debug);

                return true;
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }
    }
}
