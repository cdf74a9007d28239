/*
 * Returns excise register data as JSON strings and saves an excise register master together with
 * its detail rows. The picklist and detail reads go through the excise register DAL and the common
 * functions DAL, which converts between POCOs and DTOs and serializes the result. Saving runs
 * through one lazy-loading DAL instance, which reserves a block of numbers, writes the master and
 * detail rows under their assigned ids and commits; an event trigger is posted after that. Each
 * method builds its own DAL objects per call, and the class holds no fields, so nothing is kept
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oracle.DataAccess.Client;


//Own Created DTO
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;

//Own Created POCO
using TalraVia.Poco;

//Own Created Interface
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.CustomCode.ExciseRegister;
using TalraVia.DTO.Excise;
using TalraVia.DTO.Excise;
using TalraVia.Constant;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;

namespace Evrenia.MMBLL.Excise
{
   public class ExciseBLL : IExciseBLL
    {
       public string GetSelectListExcise(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool IsCount = false)
        {
            IExciseRegisterDAL ObjExciseRegisterDAL = new ExciseRegisterDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IEnumerable<ExcisePicklistDTO> Enumerator = null;
            try
            {
                string Data = "";
                // With IsCount true no query runs and the string "0" comes back; otherwise the
                // picklist from GetSelectListExciseRegisterNew is serialized as JSON.
                if (!IsCount)
                {
                    Enumerator = ObjExciseRegisterDAL.GetSelectListExciseRegisterNew(CriteriaDTO, LoginDTO);
                    Data = CommonFunctionFrameDAL.SerializeJson<IEnumerable<ExcisePicklistDTO>>(Enumerator);
                }
                else
                {
                    Data = 0.ToString();
                }
                return Data;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ObjExciseRegisterDAL = null;
                CommonFunctionFrameDAL = null;
                Enumerator = null;
            }
        }
      
       /// <summary>
       /// Returns the master Id. If anything throws once the lazy-loading DAL exists, its Rollback
       /// is called before the exception is rethrown, and Commit is not reached.
       /// </summary>
       public int SaveExcise(ExciseDTO ExciseDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                // Number reservation, the detail delete, the save and the commit all go through
                // this single instance.
                GenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);
                TalraVia.Poco.Excise PocoObj = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.Excise>(ExciseDTO);

                FrameworkDAL.DTO.AutoNumber.AutoNumberDTO Number = new FrameworkDAL.DTO.AutoNumber.AutoNumberDTO();
                // Getting Number for Master
                if (PocoObj.Id == 0)
                {
                    // Reserves one number for the master plus one per detail row: with 3 details
                    // this is GetNumber(4, ...), and a StartNumber of 500 makes the master 500
                    // while the loop below gives the details 501, 502 and 503.
                    Number = GenericLazyLoadingFrameDAL.GetNumber(1 + PocoObj.ExciseDetailArray.Count, "EXCISEREGISTER", LoginDTO);
                    PocoObj.Id = Number.StartNumber;
                }
                else
                {
                    // An existing master keeps its Id, but a block is still reserved so every
                    // detail row receives a fresh Id from StartNumber + 1 onward.
                    Number = GenericLazyLoadingFrameDAL.GetNumber(1 + ExciseDTO.ExciseDetailArray.Count, "EXCISEREGISTER", LoginDTO);
                }
                PocoObj = GenericLazyLoadingFrameDAL.StandardFieldAssiging<TalraVia.Poco.Excise>("EXCISEREGISTER", PocoObj, LoginDTO, true);

                // Starts at 1 because StartNumber is the first slot of the block, used for a new
                // master; detail i gets StartNumber + i + 1.
                int NumberCount = 1;
                //Getting Number for Detail
                for (int i = 0; i < PocoObj.ExciseDetailArray.Count; i++)
                {
                    // Each detail row points back to this master object before anything is saved.
                    PocoObj.ExciseDetailArray[i].ExciseRegister = PocoObj;
                    PocoObj.ExciseDetailArray[i].Id = Number.StartNumber + NumberCount;
                    NumberCount++;
                }
                //Create Log
                string tempstr = CommonFunctionFrameDAL.SerializeJson<ExciseDTO>(ExciseDTO);
                // The new-or-update choice reads ExciseDTO.ExciseId because, for a new record,
                // PocoObj.Id already holds the reserved number by this point.
                if (ExciseDTO.ExciseId == 0)
                {
                    
                    
                    EventLogDTO EventObj = FillFrameDLLEventLogDTO.FillEventLog("Save ExciseRegister With Name >>" + ExciseDTO.ExciseName, "", -1, LoginDTO.UserId, "", "", tempstr, LoginDTO.MachineIP, EventTypeConstant.SaveExciseRegisterEventTypeId, -1, -1, -1, -1, -1, LoginDTO);
                    GenericLazyLoadingFrameDAL.Save<TalraVia.Poco.Excise>(PocoObj, LoginDTO, EventObj);
                }
                else
                {

                    //Delete Existing Detail
                    IExciseRegisterDAL ObjExciseRegisterDAL = new ExciseRegisterDAL();
                    // The details were just given new ids, so the rows stored for this master are
                    // deleted first, by a statement the excise register DAL builds from the master
                    // Id and that runs on the same lazy-loading DAL.
                    String propertyString = ObjExciseRegisterDAL.DeleteExciseRegisterDetails(PocoObj.Id);
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(propertyString, LoginDTO, null);

                  




                    EventLogDTO EventObj = FillFrameDLLEventLogDTO.FillEventLog("Update ExciseRegister With Name >>" + ExciseDTO.ExciseName, "", -1, LoginDTO.UserId, "", "", tempstr, LoginDTO.MachineIP, EventTypeConstant.SaveExciseRegisterEventTypeId, -1, -1, -1, -1, -1, LoginDTO);
                    GenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(PocoObj, LoginDTO,EventObj);

                }
                GenericLazyLoadingFrameDAL.Commit();
                CommonFunctionFrameDAL.PostEventTrigger(ExciseDTO, -1399999813, LoginDTO);
                return PocoObj.Id;
            }
            catch (Exception ex)
            {
                // The DAL is still null if its constructor threw, so Rollback is only attempted
                // once it exists.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
                FillFrameDLLEventLogDTO = null;
            }
        }
       
       /// <summary>
       /// Loads the detail rows of one register by its id, converts them to ExciseDetailDTO and
       /// returns them as a JSON array; unlike SaveExcise, no Commit or Rollback is involved.
       /// </summary>
       public string GetExciseRegisterDetails(int ExciseRegisterId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Data = "";
                IExciseRegisterDAL ObjExciseRegisterDAL = new ExciseRegisterDAL();
                IList<ExciseDetail> Collection = ObjExciseRegisterDAL.GetExciseDetails(ExciseRegisterId, LoginDTO);
                List<ExciseDetailDTO> ExciseDetailDTOList = CommonFunctionFrameDAL.GenericConversionPocoListToDToList<ExciseDetailDTO>(Collection);
                Data = CommonFunctionFrameDAL.SerializeJson<List<ExciseDetailDTO>>(ExciseDetailDTOList);
                return Data;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }

        }
    }
}
