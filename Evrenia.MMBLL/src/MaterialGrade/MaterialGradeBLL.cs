/*
 * Saves, reads, deletes and lists material grades, and each call opens its own lazy-loading
 * NHibernate data layer and ends with Commit. Save, delete and the picklist also roll back on
 * failure before rethrowing. SaveMaterialGrade converts the DTO to an entity, stamps the audit
 * fields, draws one number for a new grade's Id and logs an insert or update event, then returns a
 * fixed message rather than the Id. GetMaterialGrade returns one grade as JSON,
 * DeleteMaterialGrade removes one by Id, and GetSelectListMaterialGrade returns a paged Id, Code
 * and Name picklist as JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.MaterialGrade;
using TalraVia.Poco;

namespace Evrenia.MMBLL.MaterialGrade
{
    public class MaterialGradeBLL : IMaterialGradeBLL
    {

        /// <summary>
        /// Inserts the grade when its Id is 0 and updates it otherwise. The modified fields are
        /// stamped with the current user and the current local time; the created fields only for a
        /// new grade.
        /// </summary>
        public string SaveMaterialGrade(MaterialGradeDTO MaterialGradeDTO, LoginDTO LoginDTO)
        {
            // Null until it is constructed inside the try, so the catch can skip Rollback when the
            // constructor itself failed.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObject = null;
            ICommonFunctionFrameDAL commonFunctionFrameDALObject = null;
            IFillFrameDLLEventLogDTO fillFunctions = new FillFrameDLLEventLogDTO();
            try
            {
                GenericLazyLoadingFrameDALObject = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                commonFunctionFrameDALObject = new CommonFunctionFrameDAL();
                TalraVia.Poco.MaterialGrade materialGradePocoObject = commonFunctionFrameDALObject.GenericConversionDToToPoco<TalraVia.Poco.MaterialGrade>(MaterialGradeDTO);
                if (materialGradePocoObject.Id == 0)
                {
                    materialGradePocoObject.CreatedById = LoginDTO.UserId;
                    materialGradePocoObject.CreatedOn = System.DateTime.Now;
                }
                materialGradePocoObject.ModifiedById = LoginDTO.UserId;
                materialGradePocoObject.ModifiedOn = System.DateTime.Now;
                // SourceType is copied from the login on every save, whether the grade is new or
                // existing.
                materialGradePocoObject.SourceType = LoginDTO.SourceType;
                int iRequiredNo = 1;
                
                // The incoming Id is kept in id because the entity's Id may be replaced below, and
                // both later branches must still see whether it was 0.
                int id = materialGradePocoObject.Id;
                // One number is drawn even when updating, but it is used only when the incoming Id
                // is 0.
                AutoNumberDTO AutonumberDTOObject = GenericLazyLoadingFrameDALObject.GetNumber(iRequiredNo, "MATERIALGRADE", LoginDTO);
                if (id == 0)
                {
                    // For example, if StartNumber is 120, a new grade is stored with Id 120 and
                    // the event log records 120.
                    materialGradePocoObject.Id = AutonumberDTOObject.StartNumber;
                }
                string returnResultJson = commonFunctionFrameDALObject.SerializeJson<MaterialGradeDTO>(MaterialGradeDTO);
                
                // A new grade goes through Save; a grade that arrived with a non-zero Id goes
                // through SaveOrUpdate.
                if (id == 0)
                {
                    // The insert and update log entries differ only in their message text, and
                    // both use the same event type value that is also passed to PostEventTrigger.
                    EventLogDTO EventLogSaveDTO = fillFunctions.FillEventLog("Save MaterialGrade With Code>>" + materialGradePocoObject.Code,
                                        "", -1, LoginDTO.UserId, "", "",
                                        "", LoginDTO.MachineIP, -1399999276,
                                        -1, -1, materialGradePocoObject.Id,
                                        -1, -1, LoginDTO);
                    GenericLazyLoadingFrameDALObject.Save<TalraVia.Poco.MaterialGrade>(materialGradePocoObject, LoginDTO, EventLogSaveDTO);
                }
                else
                {
                    EventLogDTO EventLogUpdateDTO = fillFunctions.FillEventLog("Update MaterialGrade With Code>>" + materialGradePocoObject.Code,
                    "", -1, LoginDTO.UserId, "", "",
                    "", LoginDTO.MachineIP, -1399999276,
                    -1, -1, materialGradePocoObject.Id,
                    -1, -1, LoginDTO);
                    GenericLazyLoadingFrameDALObject.SaveOrUpdate<TalraVia.Poco.MaterialGrade>(materialGradePocoObject, LoginDTO, EventLogUpdateDTO);
                }

                // Here the event trigger fires before Commit, whereas MaterialAccountBLL.Save
                // fires it after; if the trigger throws, the catch rolls back the save.
                commonFunctionFrameDALObject.PostEventTrigger(MaterialGradeDTO, -1399999276, LoginDTO,
                -1, -1, -1);
                GenericLazyLoadingFrameDALObject.Commit();
                // Callers get a fixed confirmation text, not the grade's Id.
                return "Details saved successfully";
            }
            catch (Exception SaveMaterialGradeExceptionObject)
            {
                if (GenericLazyLoadingFrameDALObject != null)
                    GenericLazyLoadingFrameDALObject.Rollback();
                throw SaveMaterialGradeExceptionObject;
            }
            finally
            {
                GenericLazyLoadingFrameDALObject = null;
                commonFunctionFrameDALObject = null;
            }
        }

        /// <summary>
        /// Fetches the grade by Id, converts it to a DTO and returns it as JSON. The DTO created
        /// first is replaced by the converted one, and the read is committed before serializing.
        /// </summary>
        public string GetMaterialGrade(int MaterialGradeId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDALObject = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObject = null;
            try
            {
                GenericLazyLoadingFrameDALObject = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                TalraVia.Poco.MaterialGrade materialGradePocoObject = GenericLazyLoadingFrameDALObject.Get<TalraVia.Poco.MaterialGrade>(MaterialGradeId, LoginDTO, null);
                TalraVia.DTO.MaterialGrade.MaterialGradeDTO materialGradeDTOObject = new TalraVia.DTO.MaterialGrade.MaterialGradeDTO();
                materialGradeDTOObject = commonFunctionFrameDALObject.GenericConversionPocoToDTo<TalraVia.DTO.MaterialGrade.MaterialGradeDTO>(materialGradePocoObject);
                GenericLazyLoadingFrameDALObject.Commit();
                return commonFunctionFrameDALObject.SerializeJson<TalraVia.DTO.MaterialGrade.MaterialGradeDTO>(materialGradeDTOObject);

            }
            catch (System.Exception GetMaterialGradeExceptionObject)
            {
                throw GetMaterialGradeExceptionObject;
            }
        }

        /// <summary>
        /// Passes null where SaveMaterialGrade passes an event log entry, and returns fixed text.
        /// Failures are rolled back and rethrown.
        /// </summary>
        public string DeleteMaterialGrade(int MaterialGradeId, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL CommonFunctionFrameDALObject = null;
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObject = null;
            try
            {
                CommonFunctionFrameDALObject = new CommonFunctionFrameDAL();
                GenericLazyLoadingFrameDALObject = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                GenericLazyLoadingFrameDALObject.Delete<TalraVia.Poco.MaterialGrade>(MaterialGradeId, LoginDTO, null);
                GenericLazyLoadingFrameDALObject.Commit();
                return "Detail Deleted Successfully";
            }
            catch (System.Exception DeleteMaterialGradeExceptionObject)
            {
                if (GenericLazyLoadingFrameDALObject != null)
                    GenericLazyLoadingFrameDALObject.Rollback();
                throw DeleteMaterialGradeExceptionObject;
            }
            finally
            {
                GenericLazyLoadingFrameDALObject = null;
                CommonFunctionFrameDALObject = null;
            }
        }

        /// <summary>
        /// Unlike the account and group picklists, this one passes the caller's FirstNumber and
        /// MaxResult through to the query and uses the lazy-loading layer, so it commits after the
        /// read and rolls back on failure.
        /// </summary>
        public string GetSelectListMaterialGrade(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDALObject = null;
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObject = null;
            IList<TalraVia.DTO.MaterialGrade.MaterialGradePickListDTO> MaterialGradePickListDTO = null;
            string returnResult = "";
            try
            {
                CommonFunctionFrameDALObject = new CommonFunctionFrameDAL();
                GenericLazyLoadingFrameDALObject = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                List<TalraVia.Poco.MaterialGrade> materialGradePocoList = new List<TalraVia.Poco.MaterialGrade>();
                materialGradePocoList = GenericLazyLoadingFrameDALObject.GetGenericCriteriaLoadFields<TalraVia.Poco.MaterialGrade>("Id,Code,Name"
                                                                        , FirstNumber, MaxResult, LoginDTO, CriteriaDTO, null);
                MaterialGradePickListDTO = CommonFunctionFrameDALObject.GenericConversionPocoListToPicklist<TalraVia.DTO.MaterialGrade.MaterialGradePickListDTO>(materialGradePocoList);
                // The JSON is built before Commit and held in returnResult, so it is returned only
                // if the commit succeeds.
                returnResult = CommonFunctionFrameDALObject.SerializeJson<IList<TalraVia.DTO.MaterialGrade.MaterialGradePickListDTO>>(MaterialGradePickListDTO);
                GenericLazyLoadingFrameDALObject.Commit();

                return returnResult;
            }
            catch (Exception SelectListMaterialGradeExceptionObject)
            {
                if (GenericLazyLoadingFrameDALObject != null)
                    GenericLazyLoadingFrameDALObject.Rollback();
                throw SelectListMaterialGradeExceptionObject;
            }
            finally
            {
                CommonFunctionFrameDALObject = null;
                MaterialGradePickListDTO = null;
                GenericLazyLoadingFrameDALObject = null;
                returnResult = null;
            }

        }
    }
}
