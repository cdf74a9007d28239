/*
 * Handles saving, loading, deleting and picklisting certification type records, returning status
 * text or JSON strings. The class has no fields, so nothing is shared between calls. Each method
 * opens its own lazy-loading DAL session from the caller's LoginDTO, does its work and commits
 * that session. Save, delete and picklist roll back when a step throws, then rethrow. Saving
 * follows a fixed order: convert the DTO to a poco, stamp it, reserve a number, insert or update
 * with an event log entry, fire the post-event trigger, and commit last.
 */
using System;
using System.Collections.Generic;

using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.CertificationType;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
namespace Evrenia.MMBLL.CertificationType
{
    /// <summary>
    /// Business logic for certification types. Each method commits or rolls back its own session.
    /// </summary>
    public class CertificationTypeBLL : ICertificationTypeBLL
    {
        #region CertificationType
        /// <summary>
        /// Creates the record when Id is 0, otherwise updates it. Created and modified stamps are
        /// both set on every call.
        /// </summary>
        public string SaveCertificationType(CertificationTypeDTO CertificationTypeDTO, LoginDTO LoginDTO)
        {
            // These are declared outside the try so the catch block can check whether the session
            // was ever opened. If the constructor throws, GenericNhibernateFrameDAL is still null
            // and no rollback is tried.
            IGenericLazyLoadingFrameDAL GenericNhibernateFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionDAL = null;
            IFillFrameDLLEventLogDTO Eventlog = new FillFrameDLLEventLogDTO();
            try
            {
                GenericNhibernateFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                CommonFunctionDAL = new CommonFunctionFrameDAL();
                // The stamps set below overwrite any creator and modifier values carried in the
                // DTO.
                var poco = CommonFunctionDAL.GenericConversionDToToPoco<TalraVia.Poco.CertificationType>(CertificationTypeDTO);
                poco.CreatedById = LoginDTO.UserId;
                poco.CreatedOn = System.DateTime.Now;
                poco.ModifiedById = LoginDTO.UserId;
                poco.ModifiedOn = System.DateTime.Now;
                poco.SourceType = LoginDTO.SourceType;

                //Get number
                int aa = 1;
                // gg keeps the Id as it was received, so the insert-or-update choice depends on
                // the incoming Id and not on any number assigned next. For example, with Id 0 and
                // StartNumber 120, poco.Id becomes 120 but gg stays 0, so the insert path is
                // taken.
                var gg = poco.Id;
                // A number is reserved even for updates, where it is not used.
                AutoNumberDTO NUM = GenericNhibernateFrameDAL.GetNumber(aa, "CERTIFICATIONTYPE", LoginDTO);
                if (gg == 0)
                {
                    poco.Id = NUM.StartNumber;
                }
                var Json = CommonFunctionDAL.SerializeJson<CertificationTypeDTO>(CertificationTypeDTO);

                if (gg == 0)
                {
                    // poco.Id already holds the reserved number for a new record, so the log entry
                    // and the stored row carry the same id. The same numeric code also goes to the
                    // post-event trigger below.
                    EventLogDTO EventpPoco = Eventlog.FillEventLog("Save CertificationType With Code>>" + poco.Code, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1399999274, -1, -1, poco.Id, -1, -1, LoginDTO);
                    GenericNhibernateFrameDAL.Save<TalraVia.Poco.CertificationType>(poco, LoginDTO, EventpPoco);
                }
                else
                {
                    EventLogDTO EventpPoco = Eventlog.FillEventLog("Update CertificationType With Code>>" + poco.Code, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1399999274, -1, -1, poco.Id, -1, -1, LoginDTO);
                    // An existing record keeps its incoming Id. The number reserved above is left
                    // unused.
                    GenericNhibernateFrameDAL.SaveOrUpdate<TalraVia.Poco.CertificationType>(poco, LoginDTO, EventpPoco);
                }

                // Runs before the commit, so an exception from the trigger rolls back the save.
                CommonFunctionDAL.PostEventTrigger(CertificationTypeDTO, -1399999274, LoginDTO, -1, -1, -1);
                GenericNhibernateFrameDAL.Commit();


                // Only fixed text is returned. The caller gets no record id back, even for a new
                // record.
                return "Details saved successfully";

            }
            catch (Exception f)
            {
                // The rollback happens only when the session was opened, and the original
                // exception is then rethrown.
                if (GenericNhibernateFrameDAL != null)
                {
                    GenericNhibernateFrameDAL.Rollback();
                }
                throw f;
            }
            finally
            {
                GenericNhibernateFrameDAL = null;
                CommonFunctionDAL = null;
            }
        }



        /// <summary>
        /// Read-only load. The commit here only closes the session's transaction.
        /// </summary>
        public string GetCertificationType(int CertificationTypeId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericNhibernateFrameDAL = null;
            try
            {
                GenericNhibernateFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // The read runs inside a session opened with the same flags as the write methods,
                // which is why a commit follows.
                var poco = GenericNhibernateFrameDAL.Get<TalraVia.Poco.CertificationType>(CertificationTypeId, LoginDTO);
                var CertificationTypeDTO = new CertificationTypeDTO();
                // The empty DTO created on the previous line is replaced by the conversion result.
                CertificationTypeDTO = CommonFunctionDAL.GenericConversionPocoToDTo<CertificationTypeDTO>(poco);

                // Commit comes before serialization, which reads only the DTO that was already
                // converted.
                GenericNhibernateFrameDAL.Commit();
                return CommonFunctionDAL.SerializeJson<CertificationTypeDTO>(CertificationTypeDTO);
            }
            catch (Exception f)
            {
                // This catch only rethrows. Unlike the other methods, it does not roll back.
                throw f;
            }
        }

        /// <summary>
        /// Deletes by id with no audit entry, unlike charge deletion.
        /// </summary>
        public string DeleteCertificationType(int CertificationTypeId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = null;
            IGenericLazyLoadingFrameDAL GenericNhibernateFrameDAL = null;
            try
            {
                CommonFunctionDAL = new CommonFunctionFrameDAL();
                GenericNhibernateFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // No event log entry is passed here, unlike the save path.
                GenericNhibernateFrameDAL.Delete<TalraVia.Poco.CertificationType>(CertificationTypeId, LoginDTO);

                GenericNhibernateFrameDAL.Commit();

                return "Detail Deleted Successfully";
            }
            catch (Exception f)
            {
                if (GenericNhibernateFrameDAL != null)
                {
                    GenericNhibernateFrameDAL.Rollback();
                }
                throw f;
            }
            finally
            {
                GenericNhibernateFrameDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Paged picklist. FirstNumber and MaxResult are passed straight to the criteria query.
        /// </summary>
        public string GetSelectListCertificationType(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = null;
            IGenericLazyLoadingFrameDAL GenericNhibernateFrameDAL = null;
            // Despite its name, Branch holds certification type picklist entries.
            IList<CertificationTypePickListDTO> Branch = null;

            var Json = "";
            try
            {
                CommonFunctionDAL = new CommonFunctionFrameDAL();
                GenericNhibernateFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                #region Section for Retriving CertificationType as CertificationTypePicklistDTO
                List<TalraVia.Poco.CertificationType> Lstpoco = new List<TalraVia.Poco.CertificationType>();
                // Only the Id, Code and Name fields are loaded. CriteriaDTO filters the rows, and
                // FirstNumber with MaxResult sets the page window.
                Lstpoco = GenericNhibernateFrameDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.CertificationType>("Id,Code,Name", FirstNumber, MaxResult, LoginDTO, CriteriaDTO);

                // The list must be converted before serializing, since the JSON is built from the
                // picklist DTOs and not from the pocos.
                Branch = CommonFunctionDAL.GenericConversionPocoListToPicklist<CertificationTypePickListDTO>(Lstpoco);//Converting Branchlist into CertificationTypePickDTO list    

                Json = CommonFunctionDAL.SerializeJson<IList<CertificationTypePickListDTO>>(Branch);//Serealizing CertificationType and assign PrimaryKeyIds
                #endregion
                // The return value is computed before the finally block runs. If the commit there
                // throws, that exception replaces the return.
                return Json;
            }
            catch (Exception f)
            {
                // After this rollback, the finally block still calls Commit on the same session.
                if (GenericNhibernateFrameDAL != null)
                {
                    GenericNhibernateFrameDAL.Rollback();
                }
                throw f;
            }
            finally
            {
                // Runs after every exit, including after a rollback in the catch block. It throws
                // NullReferenceException if the session constructor failed.
                GenericNhibernateFrameDAL.Commit();
                CommonFunctionDAL = null;
                Branch = null;
                GenericNhibernateFrameDAL = null;
                // Clearing Json here does not change what is returned, because the string was
                // already handed back by the return statement.
                Json = null;
            }
        }
        #endregion
    }
}
