/*
 * Serves item models in two ways: as a JSON pick list of Id, Code, Name and ShortName, and through
 * a save that inserts or updates one model inside a single lazy-loading data session. The save
 * converts the DTO to an entity and reserves an autonumber. It assigns standard fields and, for a
 * new model, a generated code. It then writes the model with an audit event-log entry, commits,
 * and posts an event trigger. IdExists is captured before any id is assigned, and it decides
 * between insert and update at each later step.
 */
#region Directives
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.Model;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using TalraVia.Constant;
#endregion
namespace Evrenia.MMBLL.Model
{
    using Model = TalraVia.Poco.Model;

    //Implements the ModelBLL
    public class ModelBLL : IModelBLL
    {
     #region GetSelectListModel
        /// <summary>
        /// GetSelectListModel
        /// </summary>
        public string GetSelectListModel(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Both data helpers are created fresh on each call, so concurrent pick-list requests
            // share nothing.
            IGenericFrameDAL GenDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CFDAL = new CommonFunctionFrameDAL();
            IEnumerable<ModelPicklistDTO> ModelListDTO = null;
            try
            {
                // The paging range comes from common config, not from the caller. A missing or
                // non-numeric value makes Convert throw.
                int FromNumber = Convert.ToInt32(CFDAL.ReadValueFromCommonConfig("FromNumber"));
                int ToNumber = Convert.ToInt32(CFDAL.ReadValueFromCommonConfig("ToNumber"));
                List<Model> ModelListPOCO = new List<Model>();
                // ShortName is loaded along with Id, Code and Name, so the model pick list carries
                // one field more than the others.
                ModelListPOCO = GenDAL.GetGenericCriteriaLoadFields<Model>("Id,Code,Name,ShortName", FromNumber,ToNumber, LoginDTO, CriteriaDTO);
                ModelListDTO = CFDAL.GenericConversionPocoListToPicklist<ModelPicklistDTO>(ModelListPOCO);
                return CFDAL.SerializeJson<IEnumerable<ModelPicklistDTO>>(ModelListDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CFDAL = null;
                GenDAL = null;
                ModelListDTO = null;
            }
        }
        #endregion
     #region SaveItemModel
        /// <summary>
        /// SaveItemModel
        /// </summary>
        public int SaveItemModel(ModelDTO ModelDTO, LoginDTO LoginDTO)
        {
            // Starts as null and is created inside the try. If the constructor throws, the catch
            // block skips Rollback because no session exists yet.
            IGenericLazyLoadingFrameDAL LzyGenDAL = null;
            ICommonFunctionFrameDAL CFDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillEventlog = new FillFrameDLLEventLogDTO();
            try
            {
                // One number is enough because a model has no detail lines to number, unlike
                // headers that reserve a block for their lines.
                int Count = 1;
                LzyGenDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                Model ModelLisPOCO = CFDAL.GenericConversionDToToPoco<Model>(ModelDTO);
                int IdExists = ModelLisPOCO.Id;
                // A number is reserved on every save, updates included, but it is used only for a
                // new model.
                AutoNumberDTO AutoNumberDTO = LzyGenDAL.GetNumber(Count, "MODEL", LoginDTO);
                if (IdExists == 0)
                {
                    // Example: with StartNumber 800, a new model gets id 800. An existing model
                    // keeps its own id, and the reserved number goes unused.
                    ModelLisPOCO.Id = AutoNumberDTO.StartNumber;
                }
                // The returned entity replaces the local one, so the code assignment and the save
                // that follow work on the object this call gives back.
                ModelLisPOCO = LzyGenDAL.StandardFieldAssiging<Model>("MODEL", ModelLisPOCO, LoginDTO);
                // A code is generated only for a new model, and not when the DTO carries ModelId
                // -1.
                if (IdExists == 0 && ModelDTO.ModelId != -1)
                {
                    ModelLisPOCO = LzyGenDAL.AssignCode<Model>("MODEL", ModelLisPOCO, LoginDTO);
                }
                // The submitted DTO, not the entity, is serialized as the event-log output, once
                // for both branches.
                string OuputJson = CFDAL.SerializeJson<ModelDTO>(ModelDTO);
                if (IdExists == 0)
                {
                    // The insert and update entries use the same event type and differ only in
                    // their message text. The model id is passed as -1 in both.
                    EventLogDTO EventlogDTO = FillEventlog.FillEventLog("Saved ItemModel With Name:" + ModelDTO.ModelName, "", -1,  LoginDTO.UserId, "", "", OuputJson, LoginDTO.MachineIP, EventTypeConstant.SaveItemModelEventTypeId,  -1, -1, -1, -1, -1, LoginDTO);      
                    LzyGenDAL.Save<Model>(ModelLisPOCO,LoginDTO,EventlogDTO);
                }
                else
                {
                    EventLogDTO EventlogDTO = FillEventlog.FillEventLog("Updated ItemModel With Name:" + ModelDTO.ModelName, "", -1,  LoginDTO.UserId, "", "", OuputJson, LoginDTO.MachineIP, EventTypeConstant.SaveItemModelEventTypeId,  -1, -1, -1, -1, -1, LoginDTO);     
                    // SaveOrUpdateGeneric writes over the existing row found by the id the caller
                    // supplied. No detail rows are deleted here.
                    LzyGenDAL.SaveOrUpdateGeneric(ModelLisPOCO, LoginDTO,EventlogDTO);
                }
                LzyGenDAL.Commit();
                // The event trigger is posted only after the commit, so it fires only for a saved
                // model. If it fails, the exception still reaches the catch block after the data
                // is already committed.
                CFDAL.PostEventTrigger(ModelDTO, -1799999703, LoginDTO);
                return ModelLisPOCO.Id;
            }

            catch (Exception Ex)
            {
                // Rollback runs only when a session was opened, and the original exception is then
                // rethrown to the caller.
                if (LzyGenDAL != null) LzyGenDAL.Rollback();
                throw Ex;
            }
            finally
            {
                // Clearing the locals in finally happens on both the success path and the failure
                // path.
                LzyGenDAL = null;
                CFDAL = null;
                FillEventlog = null;
            }
        }
        #endregion
    }

}
