/*
 * Registers a sales document with an external e-invoice service and stores the IRN that comes
 * back. GenerateEInvoice finds the document id in the criteria through DocumentIdOf and reads the
 * header from TMMHEAD. It sends the header as JSON through Post to the address configured as
 * EInvoiceServiceUrl. It then writes the IRN, acknowledgement and signed QR code back and commits.
 * Any failure after the session opens rolls back and rethrows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Evrenia.AdminDAL.DTO.EInvoice;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.AdminDAL.CustomeCode.EInvoice
{
    /// <summary>
    /// E-invoices: registration of a sales document with the tax service.
    /// </summary>
    public class EInvoiceDAL : IEInvoiceDAL
    {
        public string GenerateEInvoice(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL Generic = null;
            try
            {
                int DocumentId = DocumentIdOf(CriteriaDTO);
                Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                EInvoiceDTO Document = Generic.ExceuteSelectQueryParameter<EInvoiceDTO>(
                    @"SELECT DOCUMENTID AS DocumentId, DOCUMENTNUMBER AS DocumentNumber, DOCUMENTDATE AS DocumentDate, PARTYID AS PartyId,
                    TOTALITEMBASICVALUE AS TotalValue, IRN AS Irn FROM TMMHEAD WHERE DOCUMENTID = @documentid",
                    new string[,] { { "documentid", "int", DocumentId.ToString() } }, LoginDTO).FirstOrDefault();
                if (Document == null)
                {
                    throw new NotFoundException("Document " + DocumentId + " not found.");
                }
                // An existing IRN ends the call here, so running it again for a registered
                // document makes no request and writes nothing.
                if (!string.IsNullOrEmpty(Document.Irn))
                {
                    return Document.Irn;
                }
                Document.Type = Type;
                // The service is called before anything is written, so a failed request or an
                // unreadable answer leaves TMMHEAD as it was. An empty URL stops in Post before
                // any request is made.
                EInvoiceDTO Answer = CommonFunction.JsonDeserializerString<EInvoiceDTO>(Post(CommonFunction.ReadValueFromCommonConfig("EInvoiceServiceUrl"), CommonFunction.SerializeJosn(Document)));
                if (Answer == null || string.IsNullOrEmpty(Answer.Irn))
                {
                    throw new MethodNotAllowedException("The e-invoice service gave no IRN for document " + Document.DocumentNumber + ".");
                }
                // The update carries RETURNING so it can run through the select method. The
                // acknowledgement date is sent as text in yyyy-MM-dd HH:mm:ss form.
                Generic.ExceuteSelectQueryParameter<EInvoiceDTO>(
                    @"UPDATE TMMHEAD SET IRN = @irn, ACKNOWLEDGEMENTNUMBER = @ackno, ACKNOWLEDGEMENTDATE = @ackdt, SIGNEDQRCODE = @qrcode
                    WHERE DOCUMENTID = @documentid RETURNING DOCUMENTID AS DocumentId",
                    new string[,] { { "irn", "varchar", Answer.Irn }, { "ackno", "varchar", Answer.AckNo }, { "ackdt", "datetime", Answer.AckDt.ToString("yyyy-MM-dd HH:mm:ss") },
                        { "qrcode", "varchar", Answer.SignedQRCode }, { "documentid", "int", DocumentId.ToString() } }, LoginDTO);
                Generic.Commit();
                return Answer.Irn;
            }
            catch (Exception)
            {
                // Rolls back only when the session was opened. A failure in DocumentIdOf happens
                // before that and is rethrown directly.
                if (Generic != null)
                {
                    Generic.Rollback();
                }
                throw;
            }
        }

        /// <summary>The DocumentId criterion; NotFoundException where there is none.</summary>
        internal static int DocumentIdOf(CriteriaDTO CriteriaDTO)
        {
            // Scans every section and attribute and returns the first DocumentId match, ignoring
            // case. A null CriteriaDTO gives no sections and ends in NotFoundException.
            foreach (SectionCriteriaDTO Section in CriteriaDTO == null ? new List<SectionCriteriaDTO>() : CriteriaDTO.SectionCriteriaList)
            {
                foreach (AttributesCriteriaDTO Attribute in Section.AttributesCriteriaList)
                {
                    if (string.Equals(Attribute.FieldName, "DocumentId", StringComparison.OrdinalIgnoreCase))
                    {
                        // Convert.ToInt32 turns a string like "42" into 42 and a null value into
                        // 0. A non-numeric string throws FormatException.
                        return Convert.ToInt32(Attribute.FieldValue);
                    }
                }
            }
            throw new NotFoundException("No DocumentId given.");
        }

        /// <summary>POSTs the JSON to the service address and returns its answer.</summary>
        internal static string Post(string Url, string Json)
        {
            if (string.IsNullOrEmpty(Url))
            {
                throw new MethodNotAllowedException("The address of the tax service is not set.");
            }
            HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(Url);
            Request.Method = "POST";
            Request.ContentType = "application/json";
            byte[] Body = Encoding.UTF8.GetBytes(Json);
            using (Stream Stream = Request.GetRequestStream())
            {
                Stream.Write(Body, 0, Body.Length);
            }
            // GetResponse throws WebException when the service answers with an error status, so
            // such answers reach the caller as exceptions rather than as text. A successful body
            // is read whole as UTF-8.
            using (HttpWebResponse Response = (HttpWebResponse)Request.GetResponse())
            using (StreamReader Reader = new StreamReader(Response.GetResponseStream(), Encoding.UTF8))
            {
                return Reader.ReadToEnd();
            }
        }
    }
}
