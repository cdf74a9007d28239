/*
 * Finds sales documents with status 1 in one business transaction class that have not been posted
 * yet. For each one it builds a nested payload from a SQL query, posts it as JSON to an external
 * invoice endpoint, and writes the returned transaction id back to the document header.
 * PostingDataToPRINETRA drives the batch and calls SlaesInvoicePostingToPRINETRA per document,
 * which chains GetDataForPRINETRAPosting (read) and PostingSalesInvoiceToPRINETRA (send). The id
 * stored in TMMHEAD.CARTONDESCRIPTION is what drops a document from later batch runs. Each
 * data-access unit is committed right after its statement, and every document's outcome is mailed
 * as one summary.
 */
#region NameSpaces
using System;
using System.Collections.Generic;
using System.Data;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;
using System.Net;
using Newtonsoft;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Text;
using System.IO;
using Evrenia.FrameworkDAL.DTO.Event;
#endregion
namespace Evrenia.MMBLL.MMHead
{
    /// <summary>
    /// Holds no fields, so each call creates its own data-access and common-function objects and
    /// shares nothing between calls.
    /// </summary>
    public class LMWAPITransferBLL : ILMWAPITransferBLL
    {
        /// <summary>
        /// Reads one document by id and maps the first result row into the Buyer, DocDetails,
        /// ReferencesOrder and AdditionalProperties sections of the payload. OrderedItems is always
        /// left as an empty list.
        /// </summary>
        public LMWAPITransferDTO GetDataForPRINETRAPosting(int DocumentId, LoginDTO LoginDTO)
        {

            IGenericLazyLoadingFrameDAL iGLF = null;
            ICommonFunctionFrameDAL iCF = new CommonFunctionFrameDAL();
            try
            {
                LMWAPITransferDTO LMWAPITransferDTO = new LMWAPITransferDTO();
                List<LMWAPITransferFlatDTO> LMWAPITransferFlatDTO = new List<LMWAPITransferFlatDTO>();
                BuyerDTO m_BuyerDTO = new BuyerDTO();
                DocDetailsDTO m_DocDetailsDTO = new DocDetailsDTO();
                ReferencesOrderDTO m_ReferencesOrderDTO = new ReferencesOrderDTO();
                List<OrderedItemsDTO> m_OrderedItemsDTO = new List<OrderedItemsDTO>();
                I_ItemOffersAddOnDTO m_I_ItemOffersAddOnDTO = new I_ItemOffersAddOnDTO();
                AdditionalPropertiesDTO m_AdditionalPropertiesDTO = new AdditionalPropertiesDTO();

                iGLF = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string BasicSqlQuery;
                #region Query

                // Buyer id, legal name and currency are literals, and every R_ field is an empty
                // string or zero, so only order number, bill value, dates, status and round-off
                // come from data. The WHERE conditions on M require a charge row with formula
                // -1399327095 on each detail line, which turns that outer apply into a filter. Q
                // sums two formulas over the whole document rather than the line, so MAX just
                // returns that one total. Dates use style 23, which gives yyyy-mm-dd. Because
                // A.STATUS = 1 is filtered, D_OrderStatus is always 'Y'.
                BasicSqlQuery = @"SELECT 
            'C01035' as C_InternalID,
            'Sample Buyer Ltd' as C_LegalName,
            A.DOCUMENTNUMBER as D_OrderNumber,
            CASE WHEN A.STATUS=1 THEN 'Y'  ELSE 'N'
                END as D_OrderStatus,
            'INR' as D_TotalPaymentDuePriceCurrency,
            A.BILLVALUE as D_TotalPaymentDueMinPrice,
            CONVERT(varchar,A.DOCUMENTDATE,23)  as D_ExpiryDate,
            0.00 as D_PaymentTerms,
            CONVERT(varchar,A.DOCUMENTDATE,23) as D_OrderedDate,

            '' as R_OrderNumber,
            0.00 as R_Discount,
            '' as R_DiscountCurrency,
            '' as R_PaymentDueDate,
            '' as R_OrderStatus,
            '' as R_OrderedDate,  


                0.00 as A_TDS,
                max(Q.CALCULATEDVALUE)  as A_RoundOff,
                CONVERT(varchar,A.DOCUMENTDATE,23) as A_AccountingDate

            FROM   TMMHEAD A,
            MPARTY C,
            MPAYMENTTERM W,
            MBIZTRANSACTIONTYPE biztype,

            tmmdetail T
            outer apply (select * from Tmmcharges where documentid=t.documentid and documentdetailid=t.documentdetailid and 
                Formulaid=-1399327095)M
            outer apply (select Sum(CALCULATEDVALUE)  CALCULATEDVALUE  from Tmmcharges where documentid=t.documentid
                and  Formulaid in (-1399327075,-1399327074))Q,
            TMMHEAD R,
            tallocation P 

            WHERE  A.PARTYID = C.PARTYID
            AND A.PAYMENTTERMSID=W.PAYMENTTERMID
            AND A.STATUS = 1
            and a.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID
            and biztype.BIZTRANSACTIONCLASSID =-1799999904   

            AND A.DOCUMENTID=T.DOCUMENTID
            AND T.loadfromallocationid=P.allocationid
            AND P.OBJECTHEADERID=R.DOCUMENTID
            AND M.DOCUMENTID=T.DOCUMENTID
            AND M.DOCUMENTDETAILID=T.DOCUMENTDETAILID
            AND M.Formulaid=-1399327095

            AND A.DOCUMENTID =:documentid                         

            Group by
            A.DOCUMENTNUMBER,
            A.BILLVALUE,
            R.DOCUMENTNUMBER,
            A.STATUS,
            R.DOCUMENTDATE,
            A.DOCUMENTDATE 
";
                #endregion

                string[] strParameters = { "documentid" };
                object[] objValues ={DocumentId};
                // Substitutes DocumentId for :documentid in the query text itself, so the query
                // runs with no bound parameters.
                BasicSqlQuery = iCF.ChangedByNamedParam(BasicSqlQuery, strParameters, objValues);
                LMWAPITransferFlatDTO = iGLF.ExceuteSelectQuery<LMWAPITransferFlatDTO>
                    (BasicSqlQuery, LoginDTO, -1, -1);
                // Commits right after the read so this unit is closed before the caller opens its
                // own unit for the update.
                iGLF.Commit();


                if (LMWAPITransferFlatDTO != null)
                {
                    if (LMWAPITransferFlatDTO.Count > 0)
                    {
                        // Only row 0 is used. The grouping includes R.DOCUMENTNUMBER and
                        // R.DOCUMENTDATE, so a document whose lines were loaded from two source
                        // documents returns two rows, and the second is ignored.
                        m_BuyerDTO.C_InternalID = LMWAPITransferFlatDTO[0].C_InternalID;
                        m_BuyerDTO.C_LegalName = LMWAPITransferFlatDTO[0].C_LegalName;

                        m_DocDetailsDTO.D_OrderNumber = LMWAPITransferFlatDTO[0].D_OrderNumber;
                        m_DocDetailsDTO.D_OrderStatus = LMWAPITransferFlatDTO[0].D_OrderStatus;
                        m_DocDetailsDTO.D_TotalPaymentDuePriceCurrency = LMWAPITransferFlatDTO[0].D_TotalPaymentDuePriceCurrency;
                        m_DocDetailsDTO.D_TotalPaymentDueMinPrice = LMWAPITransferFlatDTO[0].D_TotalPaymentDueMinPrice;
                        m_DocDetailsDTO.D_ExpiryDate = LMWAPITransferFlatDTO[0].D_ExpiryDate;
                        m_DocDetailsDTO.D_PaymentTerms = LMWAPITransferFlatDTO[0].D_PaymentTerms;
                        m_DocDetailsDTO.D_OrderedDate = LMWAPITransferFlatDTO[0].D_OrderedDate;

                        m_ReferencesOrderDTO.R_OrderNumber = LMWAPITransferFlatDTO[0].R_OrderNumber;
                        m_ReferencesOrderDTO.R_Discount = LMWAPITransferFlatDTO[0].R_Discount;
                        m_ReferencesOrderDTO.R_DiscountCurrency = LMWAPITransferFlatDTO[0].R_DiscountCurrency;
                        m_ReferencesOrderDTO.R_PaymentDueDate = LMWAPITransferFlatDTO[0].R_PaymentDueDate;
                        m_ReferencesOrderDTO.R_OrderStatus = LMWAPITransferFlatDTO[0].R_OrderStatus;
                        m_ReferencesOrderDTO.R_OrderedDate = LMWAPITransferFlatDTO[0].R_OrderedDate;

                        m_AdditionalPropertiesDTO.A_TDS = LMWAPITransferFlatDTO[0].A_TDS;
                        m_AdditionalPropertiesDTO.A_RoundOff = LMWAPITransferFlatDTO[0].A_RoundOff;
                        m_AdditionalPropertiesDTO.A_AccountingDate = LMWAPITransferFlatDTO[0].A_AccountingDate;
                    }
                }
                // Each section is assigned even when the query returned no rows, so the sections
                // then keep their constructor defaults. The caller's C_InternalID check is what
                // stops posting in that case.
                if (m_BuyerDTO != null)
                {
                    LMWAPITransferDTO.Buyer = m_BuyerDTO;
                }
                if (m_DocDetailsDTO != null)
                {
                    LMWAPITransferDTO.DocDetails = m_DocDetailsDTO;
                }
                if (m_ReferencesOrderDTO != null)
                {
                    LMWAPITransferDTO.ReferencesOrder = m_ReferencesOrderDTO;
                }
                LMWAPITransferDTO.OrderedItems = m_OrderedItemsDTO;
                if (m_AdditionalPropertiesDTO != null)
                {
                    LMWAPITransferDTO.AdditionalProperties = m_AdditionalPropertiesDTO;
                }

                return LMWAPITransferDTO;
            }
            catch (Exception ex)
            {
                // Rolls back only if the unit was created; a failure while constructing it leaves
                // iGLF null.
                if (iGLF != null)
                {
                    iGLF.Rollback();
                }
                throw ex;
            }

        }


        /// <summary>
        /// Sends one payload and returns the transaction id. It returns an empty string when the
        /// service answers with a txnID but a status other than "True", and throws for any other
        /// failure.
        /// </summary>
        public String PostingSalesInvoiceToPRINETRA(LMWAPITransferDTO LMWAPITransferDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL iCF = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL iGLF = null;
            string PostedId = "";
            string authorization = "YOUR_API_TOKEN";
            string ParamId = "YOUR_PARAM_ID";
            string appkey = "YOUR_APP_KEY";
            try
            {
                iGLF = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The endpoint is the configured ParamWalletServiceUrl base with "/v1/di/invoice"
                // appended.
                String uri = iCF.ReadValueFromCommonConfig("ParamWalletServiceUrl") + "/v1/di/invoice";
                // ServicePointManager is process-wide, so this protocol choice also applies to
                // every later connection made by the process.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                request.Method = "POST";
                request.Accept = "*/*";
                request.ContentType = "application/json";
                // Timeout is in milliseconds: 600000 ms is 10 minutes before GetRequestStream or
                // GetResponse throws.
                request.Timeout = 600000;
                request.Headers.Add("appkey", appkey);
                request.Headers.Add("token", authorization);
                request.Headers.Add("paramid", ParamId);

                string JsonObject = iCF.SerializeJson<LMWAPITransferDTO>(LMWAPITransferDTO);
                // Every single quote in the serialized text becomes a double quote, including any
                // inside field values.
                JsonObject = JsonObject.Replace("'", "\"");
                byte[] data = UTF8Encoding.UTF8.GetBytes(JsonObject);
                byte[] byteArray = Encoding.UTF8.GetBytes(JsonObject);
                // ContentLength must be the UTF-8 byte count, not the string length. It matches
                // the data array written below because both arrays come from the same encoding of
                // the same string.
                request.ContentLength = byteArray.Length;
                Stream requestStream = request.GetRequestStream();
                requestStream.Write(data, 0, data.Length);
                requestStream.Close();
                string responseFrombody = "";
                try
                {
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                    string status = response.StatusDescription;


                    var stream = response.GetResponseStream();


                    // The body is decoded as code page 1252. Because
                    // detectEncodingFromByteOrderMarks is true, a byte order mark in the response
                    // overrides that choice.
                    var encode = System.Text.Encoding.GetEncoding(1252);

                    StreamReader reader = new StreamReader(stream, encode, true);

                    responseFrombody = reader.ReadToEnd();
                    // This is a plain text search. A body lacking "txnID" anywhere is thrown with
                    // the body as the message; it is not a WebException, so it goes straight to
                    // the outer catch.
                    if (!responseFrombody.Contains("txnID"))
                    {
                        throw new Exception(responseFrombody);
                    }
                    LMWAPIResponseDTO m_LMWAPIResponseDTO = iCF.JsonDeserializerString<LMWAPIResponseDTO>(responseFrombody);
                    // The comparison is exact and case-sensitive against the string "True". For
                    // example, "true" yields an empty id, which the caller treats as not posted.
                    if (m_LMWAPIResponseDTO.status == "True")
                    {
                        PostedId = m_LMWAPIResponseDTO.txnID;
                    }
                    else
                    {
                        PostedId = "";
                    }
                }
                catch (WebException ex)
                {
                    // With no response (for example a timeout or a connection failure) the
                    // original WebException is rethrown. Otherwise the error body becomes the new
                    // exception's message, so the batch summary shows the service's own text.
                    if (ex.Response == null)
                    {
                        throw;
                    }
                    var errorBody = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
                    throw new Exception(errorBody);
                }
            }
            catch (Exception ex)
            {
                if (iGLF != null)
                {
                    iGLF.Rollback();
                }
                throw ex;
            }
            finally
            {

                // Only the local references are dropped; this does not close or dispose the unit.
                iGLF = null;
                iCF = null;
            }

            return PostedId;
        }
        /// <summary>
        /// Posts one document if its payload has a non-empty buyer id, then saves the returned id
        /// on its header. Returns the id, or an empty string when nothing was posted or saved.
        /// </summary>
        public String SlaesInvoicePostingToPRINETRA(int DocumentId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL iGLF = null;
            ICommonFunctionFrameDAL iCF = new CommonFunctionFrameDAL();
            try
            {

                string Squery;
                string PostedId = "";

                Squery = "";
                LMWAPITransferDTO LMWAPITransferDTO = new LMWAPITransferDTO();
                LMWAPITransferDTO = GetDataForPRINETRAPosting(DocumentId, LoginDTO);
                // C_InternalID is a literal in the read query, so in practice these checks only
                // fail when no row came back for the document.
                if (LMWAPITransferDTO.Buyer.C_InternalID != null)
                {
                    if (LMWAPITransferDTO.Buyer.C_InternalID != "")
                    {
                        PostedId = PostingSalesInvoiceToPRINETRA(LMWAPITransferDTO, LoginDTO);
                        if (PostedId != "")
                        {

                            iGLF = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                            // Doubling single quotes keeps a quote inside the id from ending the
                            // SQL string. DocumentId is an int, so it is appended as a number.
                            // Once this column is non-empty, the batch query no longer selects the
                            // document.
                            Squery = "Update TMMHEAD SET CARTONDESCRIPTION ='" + PostedId.Replace("'", "''") + "'";
                            Squery = Squery + " WHERE DocumentId=" + DocumentId;
                            iGLF.ExceuteUpdateQuery(Squery, LoginDTO);
                            // This runs in its own unit of work, separate from the read in
                            // GetDataForPRINETRAPosting, so the stored id is committed per
                            // document.
                            iGLF.Commit();
                        }
                    }
                }

                return PostedId;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        /// <summary>
        /// Posts every pending document, collects a line of outcome text per document, mails the
        /// summary and returns a fixed message.
        /// </summary>
        public String PostingDataToPRINETRA(LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL iGLF = null;
            ICommonFunctionFrameDAL iCF = new CommonFunctionFrameDAL();
            string Squery = "";
            string Mails = "";
            string g_po = "";
            try
            {
                iGLF = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Uses the same joins and filters as the detail query, adds the condition that
                // CARTONDESCRIPTION is null or empty, and groups by document id and number so each
                // pending document appears once.
                Squery = @"SELECT 
       A.DOCUMENTID as DocumentId,
       A.DOCUMENTNUMBER as DocumentNumber
     FROM   TMMHEAD A,
       MPARTY C,
       MPAYMENTTERM W,
       MBIZTRANSACTIONTYPE biztype,

      tmmdetail T
      outer apply (select * from Tmmcharges where documentid=t.documentid and documentdetailid=t.documentdetailid and 
        Formulaid=-1399327095)M
      outer apply (select Sum(CALCULATEDVALUE)  CALCULATEDVALUE  from Tmmcharges where documentid=t.documentid
        and  Formulaid in (-1399327075,-1399327074))Q,
      TMMHEAD R,
      tallocation P 

     WHERE  A.PARTYID = C.PARTYID
      AND A.PAYMENTTERMSID=W.PAYMENTTERMID
      AND A.STATUS = 1
      and a.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID
      and biztype.BIZTRANSACTIONCLASSID =-1799999904
      AND A.DOCUMENTID=T.DOCUMENTID
      AND T.loadfromallocationid=P.allocationid
      AND P.OBJECTHEADERID=R.DOCUMENTID
      AND M.DOCUMENTID=T.DOCUMENTID
      AND M.DOCUMENTDETAILID=T.DOCUMENTDETAILID
      AND M.Formulaid=-1399327095
      AND (a.CARTONDESCRIPTION is null or a.CARTONDESCRIPTION = '' or len(a.CARTONDESCRIPTION)= 0)
    

     Group by
      A.DOCUMENTID,
      A.DOCUMENTNUMBER 
";

                IList<DocumentsToPostLMWDTO> m_DocumentsToPostLMWDTO = iGLF.ExceuteSelectQuery<DocumentsToPostLMWDTO>(Squery, LoginDTO, -1, -1);
                // The read is committed before the loop, so each document's update runs in a
                // separate unit of its own.
                iGLF.Commit();
                if (m_DocumentsToPostLMWDTO != null)
                {
                    for (int i = 0; i < m_DocumentsToPostLMWDTO.Count; i++)
                    {
                        // A failure on one document is caught here and recorded, so the loop
                        // continues with the next document.
                        try
                        {
                            g_po = SlaesInvoicePostingToPRINETRA(m_DocumentsToPostLMWDTO[i].DocumentId, LoginDTO);
                            if (g_po != "")
                            {
                                // For example, document number 100 posted with txnID T9 adds the
                                // line "100 posted txnID is T9".
                                Mails = Mails + m_DocumentsToPostLMWDTO[i].DocumentNumber + " posted txnID is " + g_po + "\r\n";
                            }
                            if (g_po == "")
                            {
                                Mails = Mails + m_DocumentsToPostLMWDTO[i].DocumentNumber + " not posted \r\n";
                            }

                        }
                        catch (Exception ex)
                        {
                            // The inner exception's message is preferred when present. Errors
                            // raised by the posting method carry the service body directly as
                            // Message with no inner exception, so they use the else branch.
                            if (ex.InnerException != null && ex.InnerException.Message != null)
                            {
                                Mails = Mails + m_DocumentsToPostLMWDTO[i].DocumentNumber + " not posted because of " + ex.InnerException.Message + "\r\n";
                            }

                            else
                            {
                                Mails = Mails + m_DocumentsToPostLMWDTO[i].DocumentNumber + " not posted because of " + ex.Message + "\r\n";
                            }

                        }
                    }
                    try
                    {
                        // The mail is sent whenever the list is non-null, even with zero
                        // documents, in which case the body is just "Output>>". A mail failure is
                        // swallowed so it cannot fail a run whose postings are already committed.
                        iCF.GenerateMail(LoginDTO, "LPT file Posted for PRINETRA >>", -1399999342, null, "Output>>" + Mails, "", "");
                    }
                    catch (Exception)
                    {
                    }

                }

                // This is returned whatever each document's outcome was; per-document results
                // exist only in the mailed text.
                return "Records Posted";
            }
            catch (Exception ex)
            {
                // Only failures outside the per-document loop reach here, such as the candidate
                // query or creating the unit.
                if (iGLF != null)
                {
                    iGLF.Rollback();
                }
                throw ex;
            }
        }
    }
}
