/*
 * Saves, deletes and lists process types and their detail rows. Save converts the DTO to an entity
 * and reserves a block of auto-numbers sized to the header plus details. It then assigns ids and
 * writes the whole graph with an event-log entry through one lazy-loading DAL, committing at the
 * end or rolling back on any exception. On update the stored details are deleted first, and the
 * incoming list is rebuilt with fresh ids. Delete logs and removes a type by id with the same
 * commit-or-rollback pattern, and the picklist read returns id, code and name as JSON.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.CustomCode.Process;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Process;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using NHibernate.Transform;
using NHibernate.Criterion;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace Evrenia.MMBLL.Process
{
    public class ProcessTypeBLL: IProcessTypeBLL
    {
        public int Save(ProcessTypeDTO ProcessTypeDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IProcessTypeDAL IProcessTypeDAL = new ProcessTypeDAL();
            IFillFrameDLLEventLogDTO IFillDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
               
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                int SaveorUpdate;
                TalraVia.Poco.ProcessType ProcessType = ICommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.ProcessType>(ProcessTypeDTO);
                // The converted entity's detail list is replaced with an empty one and rebuilt
                // below from the DTO rows, so the details saved are exactly those in
                // ProcessTypeDTO.
                ProcessType.ProcessTypeDetailArray = new List<ProcessTypeDetail>();
                // Id keeps the incoming id, which is 0 for a new type. It is read later, after
                // ProcessType.Id has been overwritten, to choose insert or update and to offset
                // the detail ids.
                int Id = ProcessType.Id;
                if (ProcessType.Id != 0)
                {
                    IProcessTypeDAL = new ProcessTypeDAL();
                    // Existing details are removed before the new set is added, so an update
                    // replaces the whole detail list rather than merging with it.
                    IProcessTypeDAL.DeleteProcessTypeDetail(ProcessType.Id, LoginDTO);
                    SaveorUpdate = 0;
                }
                else
                {
                    SaveorUpdate = 1;
                }
                // SaveorUpdate ends as the count of numbers to reserve. A new type with 3 details
                // gives 1 + 3 = 4, an update with 3 details gives 3, and an update with no details
                // gives 0.
                for (int i = 0; i < ProcessTypeDTO.ProcessTypeDetailArray.Count; i++)
                {
                    SaveorUpdate = SaveorUpdate + 1;
                }
              
                // GetNumber reserves that many numbers under the PROCESSTYPE key, and StartNumber
                // is the first of the block.
                AutoNumberDTO autonumber = IGenericLazyLoadingFrameDAL.GetNumber(SaveorUpdate, "PROCESSTYPE", LoginDTO);
                if (ProcessType.Id == 0)
                {
                    ProcessType.Id = autonumber.StartNumber;
                }
                // The returned entity replaces the local reference, so the detail entities built
                // below are added to that returned object.
                ProcessType = IGenericLazyLoadingFrameDAL.StandardFieldAssiging<TalraVia.Poco.ProcessType>("PROCESSTYPE", ProcessType, LoginDTO, true);
                int consumptionplansum = 0;
                for (int i = 0; i < ProcessTypeDTO.ProcessTypeDetailArray.Count; i++)
                {
                    // The header id is written into each DTO detail before conversion. Each detail
                    // entity therefore carries its parent id, and the JSON logged below shows the
                    // assigned ids.
                    ProcessTypeDTO.ProcessTypeDetailArray[i].ProcessTypeId = ProcessType.Id;
                    // Detail ids follow StartNumber: with StartNumber 500 a new type's details get
                    // 501, 502, 503. consumptionplansum is always 0 here. On update the count excludes
                    // the header, so the details start at StartNumber itself and stay within the n
                    // numbers reserved.
                    ProcessTypeDTO.ProcessTypeDetailArray[i].ProcessTypeDetailId = autonumber.StartNumber + consumptionplansum + i + (Id == 0 ? 1 : 0);
                    TalraVia.Poco.ProcessTypeDetail pplanpoco = ICommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.ProcessTypeDetail>(ProcessTypeDTO.ProcessTypeDetailArray[i]);
                    ProcessType.ProcessTypeDetailArray.Add(pplanpoco);
                }

                // The DTO is serialized after the ids are filled in, so the event-log data records
                // the ids actually saved.
                String jsondata = ICommonFunctionFrameDAL.SerializeJson<ProcessTypeDTO>(ProcessTypeDTO);
                // The original Id chooses the path, not ProcessType.Id, because a new type already
                // holds its auto-number by this point.
                if (Id == 0)
                {
                    EventLogDTO ELog = IFillDLLEventLogDTO.FillEventLog("Save ProcessType With Name:" + ProcessTypeDTO.ProcessTypeName, "", -1, LoginDTO.UserId, "", "", jsondata, LoginDTO.MachineIP, TalraVia.Constant.EventTypeConstant.SaveProcessTypeEventTypeId, -1, -1, -1, -1, -1, LoginDTO);
                    IGenericLazyLoadingFrameDAL.Save<TalraVia.Poco.ProcessType>(ProcessType, LoginDTO, ELog);
                }
                else
                {
                    EventLogDTO ELog = IFillDLLEventLogDTO.FillEventLog("Update ProcessType With Name:" + ProcessTypeDTO.ProcessTypeName, "", -1, LoginDTO.UserId, "", "", jsondata, LoginDTO.MachineIP, TalraVia.Constant.EventTypeConstant.SaveProcessTypeEventTypeId, -1, -1, -1, -1, -1, LoginDTO);
                    IGenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(ProcessType, LoginDTO,ELog);
                }
                IGenericLazyLoadingFrameDAL.Commit();
               
                // Returns the newly assigned id for an insert and the passed-in id for an update.
                return ProcessType.Id;
            }
            catch (Exception exec)
            {
              

                if (IGenericLazyLoadingFrameDAL != null)
                {
                  
                    // Rollback runs only if the DAL exists, and the exception is then rethrown to
                    // the caller.
                    IGenericLazyLoadingFrameDAL.Rollback();
                }

                throw exec;
            }
            finally
            {
                IGenericLazyLoadingFrameDAL = null;
                ICommonFunctionFrameDAL = null;
                IProcessTypeDAL = null;
                IFillDLLEventLogDTO = null;

            }

        }
        public bool Delete(int ProcessTypeId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            IFillFrameDLLEventLogDTO IFillDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
               
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // The log entry carries only the id in its message, and its data field is left
                // empty.
                EventLogDTO ELog = IFillDLLEventLogDTO.FillEventLog("Delete ProcessType With Id:" + ProcessTypeId.ToString(), "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, TalraVia.Constant.EventTypeConstant.DeleteProcessTypeEventTypeId, -1, -1, -1, -1, -1, LoginDTO);
                IGenericLazyLoadingFrameDAL.Delete<TalraVia.Poco.ProcessType>(ProcessTypeId, LoginDTO, ELog);
                IGenericLazyLoadingFrameDAL.Commit();

                // Returns true on success. Failures come back as exceptions, never as false.
                return true;

            }
            catch (Exception exec)
            {
                if (IGenericLazyLoadingFrameDAL != null)
                {
                  
                    IGenericLazyLoadingFrameDAL.Rollback();
                }

                throw exec;
            }
            finally
            {
                IGenericLazyLoadingFrameDAL = null;
                IFillDLLEventLogDTO = null;
            }

        }
        public string GetSelectListProcessType(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL IGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                List<ProcessTypePicklistDTO> ResultDTO = new List<ProcessTypePicklistDTO>();
                List<TalraVia.Poco.ProcessType> ProcessTypeArray = new List<TalraVia.Poco.ProcessType>();
                // Unlike the process picklist, this list keeps the order the DAL returns and is
                // not sorted.
                ProcessTypeArray = IGenericFrameDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.ProcessType>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO, null);
                ResultDTO = ICommonFunctionFrameDAL.GenericConversionPocoListToPicklist<ProcessTypePicklistDTO>(ProcessTypeArray);
                return ICommonFunctionFrameDAL.SerializeJson(ResultDTO);
            }
            catch (Exception exec)
            {
                throw exec;
            }
            finally
            {
                IGenericFrameDAL = null;
                ICommonFunctionFrameDAL = null;
            }
        }

       
    }
}
