/*
 * Provides business operations for payment terms: a JSON picklist read, a save of a header with
 * its detail lines, and a delete. The read uses the non-lazy NHibernate data-access object and
 * does not commit. Save and delete open a lazy-loading object from the login, pass an event-log
 * entry with each write, commit, and roll back and rethrow on failure. Saving reserves auto
 * numbers under the "PAYMENTTERM" key, one for the header and one per detail line. A new header
 * gets the first number and the details get the ones after it. On update, the stored details are
 * deleted before the rebuilt set is saved.
 */
using TalraVia.CustomCode.PaymentTerm;
using TalraVia.Constant;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.PaymentTerm;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.GenericClassDAL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evrenia.MMBLL.PaymentTerm
{
   public class PaymentTermBLL : IPaymentTermBLL
   {
      /// <summary>
      /// Loads only the Id, Code and Name fields of matching payment terms, maps them to picklist
      /// DTOs and returns them as one JSON string. No transaction is committed or rolled back here.
      /// </summary>
      public string GetSelectListPaymentTerm(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
      {
         IGenericFrameDAL GenericNhibernateDAL = new GenericNhibernateFrameDAL();
         ICommonFunctionFrameDAL objICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
         IEnumerable<PaymentTermPicklistDTO> PaymentTermPicklist = null;

         try
         {
            List<TalraVia.Poco.PaymentTerm> GetGenericLoadFields = new List<TalraVia.Poco.PaymentTerm>();
            GetGenericLoadFields = GenericNhibernateDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.PaymentTerm>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO, null);
            PaymentTermPicklist = objICommonFunctionFrameDAL.GenericConversionPocoListToPicklist<PaymentTermPicklistDTO>(GetGenericLoadFields);
            return objICommonFunctionFrameDAL.SerializeJson<IEnumerable<PaymentTermPicklistDTO>>(PaymentTermPicklist);


         }
         catch (Exception ex)
         {
            throw ex;
         }
         finally
         {
            GenericNhibernateDAL = null;
            objICommonFunctionFrameDAL = null;
            PaymentTermPicklist = null;
         }
      }

      /// <summary>
      /// Returns the Id of the saved header. An Id of 0 in the DTO means insert; any other value
      /// means update of that record and replacement of all its detail lines.
      /// </summary>
      public int Save(PaymentTermDTO PaymentTermDTO, LoginDTO LoginDTO)
      {
         IGenericLazyLoadingFrameDAL GenericNhibernateDAL = null;
         ICommonFunctionFrameDAL objICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
         IFillFrameDLLEventLogDTO objIFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
         ICommonFunctionFrameDAL serializeJson = new CommonFunctionFrameDAL();


         try
         {
            int i = 1;
            GenericNhibernateDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
            int PaymentTermId;
            TalraVia.Poco.PaymentTerm PaymentTermPOCO = objICommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.PaymentTerm>(PaymentTermDTO);
            // The converted detail list is replaced with an empty one, so the details are rebuilt
            // below from the DTO lines with newly assigned Ids.
            PaymentTermPOCO.PaymentTermDetailArray = new List<PaymentTermDetail>();

            // Kept before the Id can be overwritten, because this original value decides between
            // the insert and update paths.
            PaymentTermId = PaymentTermPOCO.Id;


            // i starts at 1 for the header and adds one per detail line, so three lines reserve 4
            // numbers. The count is the same on update, when the header keeps its existing Id.
            for (int j = 0; j < PaymentTermDTO.PaymentTermDetailArray.Count; j++)
            {
               i++;
            }

            AutoNumberDTO PaymentTermIdAutoNumberDTO = GenericNhibernateDAL.GetNumber(i, "PAYMENTTERM", LoginDTO);

            if (PaymentTermPOCO.Id == 0)
            {
               // Only a new header takes StartNumber; an existing header keeps the Id it came
               // with.
               PaymentTermPOCO.Id = PaymentTermIdAutoNumberDTO.StartNumber;
            }

            PaymentTermPOCO = GenericNhibernateDAL.StandardFieldAssiging<TalraVia.Poco.PaymentTerm>("PAYMENTTERM", PaymentTermPOCO, LoginDTO, true);




            int k = 0;
            for (int j = 0; j < PaymentTermDTO.PaymentTermDetailArray.Count; j++)
            {
               PaymentTermDTO.PaymentTermDetailArray[j].PaymentTermId = PaymentTermPOCO.Id;
               // With StartNumber 700 and three lines, the details get 701, 702 and 703 on insert
               // and update alike, and each line points at the final header Id.
               PaymentTermDTO.PaymentTermDetailArray[j].PaymentTermDetailId = PaymentTermIdAutoNumberDTO.StartNumber + k + j + 1;


               PaymentTermDetail PaymentTermDetailPOCO = objICommonFunctionFrameDAL.GenericConversionDToToPoco<PaymentTermDetail>(PaymentTermDTO.PaymentTermDetailArray[j]);
               PaymentTermPOCO.PaymentTermDetailArray.Add(PaymentTermDetailPOCO);
            }
            string PaymentTermDtoJson = serializeJson.SerializeJson<PaymentTermDTO>(PaymentTermDTO);

            if (PaymentTermId == 0)
            {
               // The logged JSON is the header POCO with its rebuilt details, serialized through
               // SerializeJosn at the moment of logging.
               EventLogDTO objEventLogDTO = objIFillFrameDLLEventLogDTO.FillEventLog(
                  "Save PaymentTerm For PayTermCode>>" + PaymentTermDTO.PaymentTermCode + " PayTermName>>" + PaymentTermDTO.PaymentTermName
                  , "", -1, LoginDTO.UserId, "", "", serializeJson.SerializeJosn(PaymentTermPOCO), LoginDTO.MachineIP,
                   EventTypeConstant.SavePaymentTermEventTypeId, -1, -1, PaymentTermPOCO.Id, -1, -1, LoginDTO);
               GenericNhibernateDAL.Save(PaymentTermPOCO, LoginDTO, objEventLogDTO);
            }

            else
            {
               IPaymentTermDAL objIPaymentTermDAL = new PaymentTermDAL();
               //Delete the To's from DB and Save the whole set again

               string deleteArrayQuery = objIPaymentTermDAL.DeletePaymentTermDetail(PaymentTermPOCO.Id);
               // On update, the stored detail rows are deleted before the event entry is built and
               // the header is saved with its rebuilt details, all in one transaction.
               GenericNhibernateDAL.ExceuteUpdateQuery(deleteArrayQuery, LoginDTO, null);

               EventLogDTO objEventLogDTO = objIFillFrameDLLEventLogDTO.FillEventLog(
                  "Update PaymentTerm For PayTermCode>>" + PaymentTermDTO.PaymentTermCode + " PayTermName>>" + PaymentTermDTO.PaymentTermName
                  , "", -1, LoginDTO.UserId, "", "", serializeJson.SerializeJosn(PaymentTermPOCO), LoginDTO.MachineIP,
                   EventTypeConstant.SavePaymentTermEventTypeId, -1, -1, PaymentTermPOCO.Id, -1, -1, LoginDTO);
               GenericNhibernateDAL.SaveOrUpdateGeneric(PaymentTermPOCO, LoginDTO, objEventLogDTO);




            }
            // Commit is reached only when the insert or update returned without throwing; any
            // exception goes to the catch and rolls back instead.
            GenericNhibernateDAL.Commit();

            return PaymentTermPOCO.Id;
         }

         catch (Exception ex)
         {
            if (GenericNhibernateDAL != null)
            {
               GenericNhibernateDAL.Rollback();
            }

            throw ex;
         }
         finally
         {
            GenericNhibernateDAL = null;
            objICommonFunctionFrameDAL = null;
            objIFillFrameDLLEventLogDTO = null;
            serializeJson = null;


         }
      }

      /// <summary>
      /// Logs the delete, deletes the payment term by Id and commits. The event entry passes -1
      /// where save passes the record Id, so the Id appears only in the message text. Returns true
      /// on success; otherwise it rolls back and rethrows.
      /// </summary>
      public bool Delete(int PaymentTermId, LoginDTO LoginDTO)
      {
         IGenericLazyLoadingFrameDAL GenericNhibernateDAL = null;
         IFillFrameDLLEventLogDTO objIFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();

         try
         {

            GenericNhibernateDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
            EventLogDTO objEventLogDTO = objIFillFrameDLLEventLogDTO.FillEventLog(
               "Delete PaymentTerm for PaymentTermId>>" + PaymentTermId.ToString()
               , "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP,
                EventTypeConstant.DeletePaymentTermEventTypeId, -1, -1, -1, -1, -1, LoginDTO);
            GenericNhibernateDAL.Delete<TalraVia.Poco.PaymentTerm>(PaymentTermId, LoginDTO, objEventLogDTO);
            GenericNhibernateDAL.Commit();
            return true;
         }

         catch (Exception ex)
         {
            if (GenericNhibernateDAL != null)
            {
               GenericNhibernateDAL.Rollback();
            }

            throw ex;
         }
         finally
         {
            GenericNhibernateDAL = null;
            objIFillFrameDLLEventLogDTO = null;
         }

      }
   }
}
