/*
 * Provides create, read, delete and paged pick-list operations for Standard records. Each public
 * method builds its own NHibernate-backed data-access object from the caller's LoginDTO, does its
 * work, commits, and returns either a status message or JSON. Saving converts the DTO to a POCO,
 * stamps audit fields, chooses insert or update by whether Id is zero, builds an event log entry,
 * raises the post-event trigger and only then commits. The save, delete and list methods roll back
 * on failure before rethrowing.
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
using TalraVia.DTO.Standard;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace Evrenia.MMBLL.Standard
{
    /// <summary>
    /// Holds no fields, so each call creates and discards its own data-access objects and no
    /// session is shared between calls.
    /// </summary>
    public class StandardBLL : IStandardBLL
    {
        /// <summary>
        /// Returns a fixed success message; an exception from conversion, numbering, saving, the
        /// trigger or the commit rolls back the session if one was created, then propagates.
        /// </summary>
        public string SaveStandard(StandardDTO StandardDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;

            ICommonFunctionFrameDAL CommonFunctionFrameDAL = null;
            IFillFrameDLLEventLogDTO fillEventLogDTO = new FillFrameDLLEventLogDTO();

            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                CommonFunctionFrameDAL = new CommonFunctionFrameDAL();


                TalraVia.Poco.Standard StandardPOCO = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.Standard>(StandardDTO);
                // A zero Id marks a new record, so creator fields are set only then, while
                // modifier fields and SourceType are stamped on every save.
                if (StandardPOCO.Id == 0)
                {
                    StandardPOCO.CreatedById = LoginDTO.UserId;
                    StandardPOCO.CreatedOn = DateTime.Now;
                }
                StandardPOCO.ModifiedById = LoginDTO.UserId;
                StandardPOCO.ModifiedOn = DateTime.Now;
                StandardPOCO.SourceType = LoginDTO.SourceType;


                int IntFormNo = 1;
                // The incoming Id is captured here because the insert branch below overwrites
                // StandardPOCO.Id.
                int IntPocoId = StandardPOCO.Id;
                // A number is requested under the key STANDARD with form number 1 on every save,
                // but only the insert branch reads StartNumber.
                AutoNumberDTO AutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(IntFormNo, "STANDARD", LoginDTO);

                string json = CommonFunctionFrameDAL.SerializeJson(StandardDTO);

                int OperationId = -1399999276;

                if (IntPocoId == 0)
                {
                    // A new record takes StartNumber as its Id before the event log is built, so
                    // both carry the same value, e.g. StartNumber 41 gives Id 41 in the entity and
                    // the log entry.
                    StandardPOCO.Id = AutoNumberDTO.StartNumber;

                    EventLogDTO eventLog = fillEventLogDTO.FillEventLog("Save Standard With Code>>" + StandardPOCO.Code, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, OperationId, -1, -1, StandardPOCO.Id, -1, -1, LoginDTO);

                    // Inserts use Save and existing Ids use SaveOrUpdate, and each call is passed
                    // the event log built just above it.
                    GenericLazyLoadingFrameDAL.Save(StandardPOCO, LoginDTO, eventLog);

                }
                else
                {
                    EventLogDTO eventLog = fillEventLogDTO.FillEventLog("Update Standard With Code>>" + StandardPOCO.Code, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, OperationId, -1, -1, StandardPOCO.Id, -1, -1, LoginDTO);

                    GenericLazyLoadingFrameDAL.SaveOrUpdate(StandardPOCO, LoginDTO, eventLog);
                }

                // The trigger gets the original DTO rather than the POCO and runs before Commit,
                // so an exception here also leads to a rollback of the save.
                CommonFunctionFrameDAL.PostEventTrigger(StandardDTO, OperationId, LoginDTO, -1, -1, -1);

                // Commit is the last step, so an exception raised anywhere above reaches the catch
                // with the work still uncommitted.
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
        /// Loads one Standard by Id, maps it to a StandardDTO and returns it as JSON after
        /// committing the read session.
        /// </summary>
        public string GetStandard(int StandardId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;

            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);


                TalraVia.Poco.Standard StandardPOCO = GenericLazyLoadingFrameDAL.Get<TalraVia.Poco.Standard>(StandardId, LoginDTO);
                StandardDTO StandardDTO = new StandardDTO();
                // The conversion result replaces the empty DTO created on the line before.
                StandardDTO = CommonFunctionFrameDAL.GenericConversionPocoToDTo<StandardDTO>(StandardPOCO);
                GenericLazyLoadingFrameDAL.Commit();

                return CommonFunctionFrameDAL.SerializeJson(StandardDTO);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Deletes by Id and commits; the returned message is the same whatever the DAL does when
        /// no row has that Id, and an exception rolls back and propagates.
        /// </summary>
        public string DeleteStandard(int StandardId, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL CommonFunctionFrameDAL = null;
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                GenericLazyLoadingFrameDAL.Delete<TalraVia.Poco.Standard>(StandardId, LoginDTO);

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
        /// Returns one page of Standards as a JSON pick list, with FirstNumber and MaxResult passed
        /// to the DAL as the paging window and CriteriaDTO as the filter.
        /// </summary>
        public string GetSelectListStandard(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = null;

            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;

            IList<StandardPickListDTO> StandardPickListDTO = null;


            string strSessionConfigKeyValue = "";
            try
            {
                CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                List<TalraVia.Poco.Standard> lstStandardPOCO = new List<TalraVia.Poco.Standard>();

                // Only Id, Code and Name are named in the field list handed to the DAL for this
                // query.
                lstStandardPOCO = GenericLazyLoadingFrameDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.Standard>("Id,Code,Name", FirstNumber, MaxResult, LoginDTO, CriteriaDTO);
                StandardPickListDTO = CommonFunctionFrameDAL.GenericConversionPocoListToPicklist<StandardPickListDTO>(lstStandardPOCO);

                // The list is serialized before Commit, while the session is still open.
                strSessionConfigKeyValue = CommonFunctionFrameDAL.SerializeJson(StandardPickListDTO);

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
                // Setting these locals to null only drops references; it does not close or dispose
                // the DAL object.
                CommonFunctionFrameDAL = null;
                StandardPickListDTO = null;
                GenericLazyLoadingFrameDAL = null;
                strSessionConfigKeyValue = null;
            }
        }
    }
}
