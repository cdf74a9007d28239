/*
 * Gets the e-way bill number of one document: reads its TMMHEAD header, returns the number already
 * stored, else posts the header as JSON to the EWayServiceUrl setting, writes the number the
 * service returns into EBNUMBER and commits. Any exception after the session opens rolls that
 * session back and is rethrown, so a failed call stores nothing.
 */
using System;
using System.Linq;
using Evrenia.AdminDAL.CustomeCode.EInvoice;
using Evrenia.AdminDAL.DTO.EInvoice;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.AdminDAL.CustomeCode.EWay
{
    /// <summary>
    /// E-way bills: the permit for moving the goods of a document, from the tax service.
    /// </summary>
    public class EWayDAL : IEWayDAL
    {
        public string EwayBillOffline(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            // Null until the session opens, so the catch rolls back only a session that exists; a
            // failure in DocumentIdOf leaves nothing to undo.
            IGenericLazyLoadingFrameDAL Generic = null;
            try
            {
                int DocumentId = EInvoiceDAL.DocumentIdOf(CriteriaDTO);
                Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                EInvoiceDTO Document = Generic.ExceuteSelectQueryParameter<EInvoiceDTO>(
                    @"SELECT DOCUMENTID AS DocumentId, DOCUMENTNUMBER AS DocumentNumber, DOCUMENTDATE AS DocumentDate, PARTYID AS PartyId,
                    TOTALITEMBASICVALUE AS TotalValue, IRN AS Irn, EBNUMBER AS EwbNo FROM TMMHEAD WHERE DOCUMENTID = @documentid",
                    new string[,] { { "documentid", "int", DocumentId.ToString() } }, LoginDTO).FirstOrDefault();
                // FirstOrDefault gives null when no TMMHEAD row has the id, which is reported here
                // as not found.
                if (Document == null)
                {
                    throw new NotFoundException("Document " + DocumentId + " not found.");
                }
                // A stored EBNUMBER is returned without calling the service, so repeat calls give
                // the same number.
                if (!string.IsNullOrEmpty(Document.EwbNo))
                {
                    return Document.EwbNo;
                }
                // Type is not a column; the caller's value is set here so that it goes into the
                // posted body.
                Document.Type = Type;
                EInvoiceDTO Answer = CommonFunction.JsonDeserializerString<EInvoiceDTO>(EInvoiceDAL.Post(CommonFunction.ReadValueFromCommonConfig("EWayServiceUrl"), CommonFunction.SerializeJosn(Document)));
                // A null reply or an empty bill number throws before the update, so EBNUMBER stays
                // empty and a later call asks the service again.
                if (Answer == null || string.IsNullOrEmpty(Answer.EwbNo))
                {
                    throw new MethodNotAllowedException("The e-way bill service gave no bill number for document " + Document.DocumentNumber + ".");
                }
                // The UPDATE goes through the select helper; RETURNING gives that helper a row to
                // map.
                Generic.ExceuteSelectQueryParameter<EInvoiceDTO>("UPDATE TMMHEAD SET EBNUMBER = @ewbno WHERE DOCUMENTID = @documentid RETURNING DOCUMENTID AS DocumentId",
                    new string[,] { { "ewbno", "varchar", Answer.EwbNo }, { "documentid", "int", DocumentId.ToString() } }, LoginDTO);
                Generic.Commit();
                return Answer.EwbNo;
            }
            catch (Exception)
            {
                if (Generic != null)
                {
                    Generic.Rollback();
                }
                throw;
            }
        }
    }
}
