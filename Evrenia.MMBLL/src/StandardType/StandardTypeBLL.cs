/*
 * Provides create, read, delete and paged pick-list operations for StandardType records. Each
 * method creates a fresh data-access object from the caller's LoginDTO, so the login context is
 * the only state passed between steps. A save maps the DTO to a POCO, fills audit fields, takes a
 * new Id from the auto-number service when the incoming Id is zero, logs the event, fires the
 * post-event trigger and commits last. Failures in save, delete and list trigger a rollback before
 * the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.Poco.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using TalraVia.Poco;
using TalraVia.DTO.StandardType;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace Evrenia.MMBLL.StandardType
{
    /// <summary>
    /// No fields are kept, so every call works on its own session and nothing carries over between
    /// requests.
    /// </summary>
    public class StandardTypeBLL : IStandardTypeBLL
    {
        /// <summary>
        /// Returns a fixed message on success; any exception up to and including the commit rolls
        /// back the open session, if there is one, before being rethrown.
        /// </summary>
        public string SaveStandardType(StandardTypeDTO StandardTypeDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;

            ICommonFunctionFrameDAL CommonFunctionFrameDAL = null;
            IFillFrameDLLEventLogDTO fillEventLogDTO = new FillFrameDLLEventLogDTO();

            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                CommonFunctionFrameDAL = new CommonFunctionFrameDAL();


                TalraVia.Poco.StandardType StandardTypePOCO = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.StandardType>(StandardTypeDTO);
                // An Id of zero means the record has not been stored yet, so creator fields are
                // filled only here, while the modifier fields and SourceType are overwritten on
                // every save.
                if (StandardTypePOCO.Id == 0)
                {
                    StandardTypePOCO.CreatedById = LoginDTO.UserId;
                    StandardTypePOCO.CreatedOn = DateTime.Now;
                }
                StandardTypePOCO.ModifiedById = LoginDTO.UserId;
                StandardTypePOCO.ModifiedOn = DateTime.Now;
                StandardTypePOCO.SourceType = LoginDTO.SourceType;


                int IntFormNo = 1;
                // The Id is read before the insert branch replaces it, so the insert-or-update
                // choice follows the value sent by the caller.
                int IntPocoId = StandardTypePOCO.Id;
                // The number for key STANDARDTYPE, form number 1, is fetched for updates too,
                // though only the insert path uses StartNumber.
                AutoNumberDTO AutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(IntFormNo, "STANDARDTYPE", LoginDTO);

                string json = CommonFunctionFrameDAL.SerializeJson(StandardTypeDTO);

                int OperationId = -1399999277;

                if (IntPocoId == 0)
                {
                    // For a new record the Id comes from StartNumber before logging, so the log
                    // entry and the saved entity share it, e.g. StartNumber 7 yields Id 7 in both.
                    StandardTypePOCO.Id = AutoNumberDTO.StartNumber;

                    EventLogDTO eventLog = fillEventLogDTO.FillEventLog("Save StandardType With Code>>" + StandardTypePOCO.Code, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, OperationId, -1, -1, StandardTypePOCO.Id, -1, -1, LoginDTO);

                    // New records go through Save and existing ones through SaveOrUpdate, each
                    // receiving the event log built just before it.
                    GenericLazyLoadingFrameDAL.Save(StandardTypePOCO, LoginDTO, eventLog);

                }
                else
                {
                    EventLogDTO eventLog = fillEventLogDTO.FillEventLog("Update StandardType With Code>>" + StandardTypePOCO.Code, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, OperationId, -1, -1, StandardTypePOCO.Id, -1, -1, LoginDTO);

                    GenericLazyLoadingFrameDAL.SaveOrUpdate(StandardTypePOCO, LoginDTO, eventLog);
                }

                // Raised with the DTO as received, not the POCO, and before Commit, so an
                // exception here also leads to a rollback of the save.
                CommonFunctionFrameDAL.PostEventTrigger(StandardTypeDTO, OperationId, LoginDTO, -1, -1, -1);

                // Committing last means any earlier exception reaches the catch before anything is
                // committed.
                GenericLazyLoadingFrameDAL.Commit();

                return "Details saved successfully";

            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                    GenericLazyLoadingFrameDAL.Rollback();
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Reads a StandardType by Id, converts it to StandardTypeDTO, commits the read session and
        /// returns the DTO serialized as JSON.
        /// </summary>
        public string GetStandardType(int StandardTypeId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;

            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);


                TalraVia.Poco.StandardType StandardTypePOCO = GenericLazyLoadingFrameDAL.Get<TalraVia.Poco.StandardType>(StandardTypeId, LoginDTO);
                StandardTypeDTO StandardTypeDTO = new StandardTypeDTO();
                // The converted result replaces the empty DTO constructed just above.
                StandardTypeDTO = CommonFunctionFrameDAL.GenericConversionPocoToDTo<StandardTypeDTO>(StandardTypePOCO);
                GenericLazyLoadingFrameDAL.Commit();

                return CommonFunctionFrameDAL.SerializeJson(StandardTypeDTO);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Deletes by Id and commits, returning a fixed message regardless of how the DAL treats an
        /// Id with no matching row; an exception rolls back and propagates.
        /// </summary>
        public string DeleteStandardType(int StandardTypeId, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL CommonFunctionFrameDAL = null;
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                GenericLazyLoadingFrameDAL.Delete<TalraVia.Poco.StandardType>(StandardTypeId, LoginDTO);

                GenericLazyLoadingFrameDAL.Commit();

                return "Detail Deleted Successfully";
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                    GenericLazyLoadingFrameDAL.Rollback();
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Returns a page of StandardTypes as a JSON pick list: FirstNumber and MaxResult set the
        /// paging window and CriteriaDTO filters the rows, all passed directly to the DAL.
        /// </summary>
        public string GetSelectListStandardType(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = null;

            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;

            IList<StandardTypePickListDTO> StandardTypePickListDTO = null;


            string strSessionConfigKeyValue = "";
            try
            {
                CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                List<TalraVia.Poco.StandardType> lstStandardTypePOCO = new List<TalraVia.Poco.StandardType>();

                // The DAL is asked to load only the fields Id, Code and Name for this list.
                lstStandardTypePOCO = GenericLazyLoadingFrameDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.StandardType>("Id,Code,Name", FirstNumber, MaxResult, LoginDTO, CriteriaDTO);
                StandardTypePickListDTO = CommonFunctionFrameDAL.GenericConversionPocoListToPicklist<StandardTypePickListDTO>(lstStandardTypePOCO);

                // The JSON is produced before Commit, while the session is still open.
                strSessionConfigKeyValue = CommonFunctionFrameDAL.SerializeJson(StandardTypePickListDTO);

                GenericLazyLoadingFrameDAL.Commit();

                return strSessionConfigKeyValue;
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                    GenericLazyLoadingFrameDAL.Rollback();
                throw ex;
            }
            finally
            {
                // These assignments only release references; the DAL object is not closed or
                // disposed by them.
                CommonFunctionFrameDAL = null;
                StandardTypePickListDTO = null;
                GenericLazyLoadingFrameDAL = null;
                strSessionConfigKeyValue = null;
            }
        }
    }
}
