/*
 * Provides business operations for party tax types: a JSON picklist read, a save that writes a
 * header with its detail lines, and a delete. Each method opens its own lazy-loading NHibernate
 * data-access object from the login, does its work and commits. Save and delete roll back and
 * rethrow on failure. Saving reserves a block of auto numbers under the "PARTYTAXTYPE" key, gives
 * a new header the first number and the details the numbers after it, and on update deletes the
 * stored details before saving the whole set again. Save and delete each pass an event-log entry
 * to the data layer along with the write.
 */
using TalraVia.CustomCode.PartyTaxType;
using TalraVia.Constant;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.PartyTaxType;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.GenericClassDAL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evrenia.MMBLL.PartyTaxType
{
   public class PartyTaxTypeBLL : IPartyTaxTypeBLL
   {
      /// <summary>
      /// Loads only the Id, Code and Name fields of records matching the criteria, maps them to
      /// picklist DTOs and returns them as one JSON string.
      /// </summary>
      public string GetSelectListPartyTaxType(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
      {
         IGenericLazyLoadingFrameDAL GenericNhibernateDAL = null;
         ICommonFunctionFrameDAL objICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
         IEnumerable<PartyTaxTypePicklistDTO> PartyTaxTypePicklist = null;

         try
         {

            GenericNhibernateDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
            List<TalraVia.Poco.PartyTaxType> GetGenericLoadFields = new List<TalraVia.Poco.PartyTaxType>();
            GetGenericLoadFields = GenericNhibernateDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.PartyTaxType>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO, null);
            PartyTaxTypePicklist = objICommonFunctionFrameDAL.GenericConversionPocoListToPicklist<PartyTaxTypePicklistDTO>(GetGenericLoadFields);
            return objICommonFunctionFrameDAL.SerializeJson<IEnumerable<PartyTaxTypePicklistDTO>>(PartyTaxTypePicklist);




         }
         catch (Exception ex)
         {
            throw ex;
         }
         finally
         {
            // Commit sits in finally, so it runs after a failed read as well as after a successful
            // one; there is no rollback path in this method.
            GenericNhibernateDAL.Commit();
            objICommonFunctionFrameDAL = null;
            PartyTaxTypePicklist = null;
         }
      }

      /// <summary>
      /// Returns the Id of the saved header. An Id of 0 in the DTO means insert; any other value
      /// means update of that record.
      /// </summary>
      public int SavePartyTaxType(PartyTaxTypeDTO PartyTaxTypeDTO, LoginDTO LoginDTO)
      {
         IGenericLazyLoadingFrameDAL GenericNhibernateDAL = null;
         ICommonFunctionFrameDAL objICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
         IFillFrameDLLEventLogDTO objIFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
      
         try
         {
            int i = 1;
            GenericNhibernateDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
            int PartyTaxTypeId;
            TalraVia.Poco.PartyTaxType PartyTaxTypePOCO = objICommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.PartyTaxType>(PartyTaxTypeDTO);
            // The converted detail list is replaced with an empty one, so the details are rebuilt
            // below from the DTO lines, each with a newly assigned detail Id.
            PartyTaxTypePOCO.PartyTaxTypeDetailArray = new List<PartyTaxTypeDetail>();

            // The incoming Id is kept because the header Id is overwritten for new records, and
            // this saved value later decides between insert and update.
            PartyTaxTypeId = PartyTaxTypePOCO.Id;


            // i starts at 1 for the header and adds one per detail line, so two lines give i = 3.
            // The same count is reserved on update, even though the header then keeps its existing
            // Id.
            for (int j = 0; j < PartyTaxTypeDTO.PartyTaxTypeDetailArray.Count; j++)
            {
               i++;
            }

            // Reserves i consecutive numbers in one call, and StartNumber is the first of them.
            AutoNumberDTO PartyTaxTypeIdAutoNumberDTO = GenericNhibernateDAL.GetNumber(i, "PARTYTAXTYPE", LoginDTO);

            if (PartyTaxTypePOCO.Id == 0)
            {
               PartyTaxTypePOCO.Id = PartyTaxTypeIdAutoNumberDTO.StartNumber;
            }

            PartyTaxTypePOCO = GenericNhibernateDAL.StandardFieldAssiging<TalraVia.Poco.PartyTaxType>("PARTYTAXTYPE", PartyTaxTypePOCO, LoginDTO, true);


            int k = 0;
            for (int j = 0; j < PartyTaxTypeDTO.PartyTaxTypeDetailArray.Count; j++)
            {
               // With StartNumber 500 and two lines, the details get 501 and 502 on insert and
               // update alike, and each line points at the final header Id.
               PartyTaxTypeDTO.PartyTaxTypeDetailArray[j].PartyTaxTypeId = PartyTaxTypePOCO.Id;
               PartyTaxTypeDTO.PartyTaxTypeDetailArray[j].PartyTaxTypeDetailId = PartyTaxTypeIdAutoNumberDTO.StartNumber + k + j + 1;


               PartyTaxTypeDetail PartyTaxTypeDetailPOCO = objICommonFunctionFrameDAL.GenericConversionDToToPoco<PartyTaxTypeDetail>(PartyTaxTypeDTO.PartyTaxTypeDetailArray[j]);
               PartyTaxTypePOCO.PartyTaxTypeDetailArray.Add(PartyTaxTypeDetailPOCO);
            }
            // Serialized after the loop, so the logged JSON carries the assigned detail Ids and
            // parent Id.
            string PartyTaxTypeDtoJson = objICommonFunctionFrameDAL.SerializeJson<PartyTaxTypeDTO>(PartyTaxTypeDTO);

            if (PartyTaxTypeId == 0)
            {
               EventLogDTO objEventLogDTO = objIFillFrameDLLEventLogDTO.FillEventLog("Save PartyTaxType With Name" + PartyTaxTypeDTO.PartyTaxTypeName,
                   "", -1, LoginDTO.UserId, "", "", PartyTaxTypeDtoJson, LoginDTO.MachineIP,
                   EventTypeConstant.SavePartyTaxTypeId, -1, -1, PartyTaxTypePOCO.Id, -1, -1, LoginDTO);
               GenericNhibernateDAL.Save(PartyTaxTypePOCO, LoginDTO, objEventLogDTO);
            }
            else
            {
               EventLogDTO objEventLogDTO = objIFillFrameDLLEventLogDTO.FillEventLog("Update PartyTaxType With Name" + PartyTaxTypeDTO.PartyTaxTypeName,
                   "", -1, LoginDTO.UserId, "", "", PartyTaxTypeDtoJson, LoginDTO.MachineIP,
                   EventTypeConstant.SavePartyTaxTypeId, -1, -1, PartyTaxTypePOCO.Id, -1, -1, LoginDTO);

               IPartyTaxTypeDAL objIPartyTaxTypeDAL = new PartyTaxTypeDAL();
               //Delete the To's from DB and Save the whole set again
               string deleteArrayQuery = objIPartyTaxTypeDAL.DeletePartyTaxTypeDetail(PartyTaxTypePOCO.Id);
               // The delete of the existing detail rows runs inside the same transaction before
               // the header and its rebuilt details are saved, so the stored set is replaced
               // rather than merged.
               GenericNhibernateDAL.ExceuteUpdateQuery(deleteArrayQuery, LoginDTO, null);

                GenericNhibernateDAL.SaveOrUpdateGeneric(PartyTaxTypePOCO, LoginDTO, objEventLogDTO);
            }
            GenericNhibernateDAL.Commit();
            return PartyTaxTypePOCO.Id;
         }

         catch (Exception ex)
         {
            // GenericNhibernateDAL is still null if its constructor threw, so rollback is
            // attempted only once it exists; the original exception is then rethrown.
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
         }
      }
      
      /// <summary>
      /// Logs the delete with the given Id, deletes the header by Id and commits. Returns true on
      /// success; otherwise it rolls back and rethrows, so it never returns false.
      /// </summary>
      public bool DeletePartyTaxType(int PartyTaxTypeId, LoginDTO LoginDTO)
      {
         IGenericLazyLoadingFrameDAL GenericNhibernateDAL = null;
         IFillFrameDLLEventLogDTO objIFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();

         try
         {
            GenericNhibernateDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
            EventLogDTO objEventLogDTO = objIFillFrameDLLEventLogDTO.FillEventLog("Delete PartyTaxType With Id:" + PartyTaxTypeId.ToString(),
                   "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP,
                   EventTypeConstant.DeletePartyTaxTypeId, -1, -1, PartyTaxTypeId, -1, -1, LoginDTO);
            GenericNhibernateDAL.Delete<TalraVia.Poco.PartyTaxType>(PartyTaxTypeId, LoginDTO, objEventLogDTO);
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
