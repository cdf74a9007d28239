/*
 * Handles efficiency settings: saving a setting with its detail lines, deleting a setting, and
 * listing settings as a JSON picklist. SaveEfficiency converts the DTO to a Poco and reserves a
 * block of numbers sized to the detail count. It gives the details ids from that block, then
 * either inserts the master or deletes the old details and saves the master again, and commits
 * before firing the post-event trigger. Both write methods open their own lazy-loading DAL, commit
 * on success, and roll back and rethrow on failure. The picklist method uses a separate DAL with
 * no commit or rollback.
 */
using System;
using System.Collections.Generic;
using Oracle.DataAccess.Client;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.Efficiency;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.CustomCode.Efficiency;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.Constant;

namespace Evrenia.MMBLL.Efficiency
{
    public class EfficiencyBLL : IEfficiencyBLL
    {
        /// <summary>
        /// Saves an efficiency setting with its detail lines in one transaction and returns its Id.
        /// </summary>
        public int SaveEfficiency(EfficiencyDTO EfficiencyDTO, LoginDTO LoginDTO)
        {
            // Declared as null outside the try block so the catch can tell whether the DAL was
            // ever created before it calls Rollback.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                // Each call builds its own DAL instance, and either Commit or Rollback later in
                // this method ends its work.
                GenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);

                // The block size is counted from the DTO's detail array, while the numbering loop
                // walks the Poco's array, so the two lists are expected to have the same length.
                TalraVia.Poco.Efficiency PocoObj = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.Efficiency>(EfficiencyDTO);

                // The incoming Id is captured here because the insert branch overwrites
                // PocoObj.Id. ConvertID then still tells insert from update.
                Int32 ConvertID = PocoObj.Id;

                int ANoofentries = 0;
                // This loop only counts the detail lines of the DTO.
                for (int i = 0; i < EfficiencyDTO.EfficiencyDetailArray.Count; i++)
                {
                    ANoofentries++;
                }
                // Reserves one number for the master plus one per detail line, on both insert and
                // update.
                FrameworkDAL.DTO.AutoNumber.AutoNumberDTO Number = GenericLazyLoadingFrameDAL.GetNumber(ANoofentries + 1, "EFFICIENCY", LoginDTO);

                // On update the master keeps its incoming Id, so StartNumber itself goes unused
                // and only the detail ids come from the new block.
                if (ConvertID == 0)
                {
                    PocoObj.Id = Number.StartNumber;
                }

                int NumberCount = 0;
                for (int i = 0; i < PocoObj.EfficiencyDetailArray.Count; i++)
                {
                    // Each detail points back to the master before saving. On update the details
                    // also receive fresh ids, which is why the old rows are removed first.
                    PocoObj.EfficiencyDetailArray[i].Efficiency = PocoObj;
                    // NumberCount is always 0 here, so the details get StartNumber + 1 onward; for
                    // example StartNumber 50 with 2 lines gives 51 and 52.
                    PocoObj.EfficiencyDetailArray[i].Id = Number.StartNumber + NumberCount + i + 1;
                }
              
                // The branch tests ConvertID rather than PocoObj.Id, which is already nonzero on
                // both paths by this point.
                if (ConvertID == 0)
                {
                    
                    // The event log payload is empty for efficiency saves.
                    EventLogDTO EventObj = FillFrameDLLEventLogDTO.FillEventLog("Save Efficiency With Name:" + PocoObj.SettingName, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1399999796, -1, -1, -1, -1, -1, LoginDTO);
                    // Save is used only for new records, which carry the Id just taken from the
                    // reserved block.
                    GenericLazyLoadingFrameDAL.Save<TalraVia.Poco.Efficiency>(PocoObj, LoginDTO, EventObj);
                }
                else
                {
                    EventLogDTO EventObj = FillFrameDLLEventLogDTO.FillEventLog("Update Efficiency With Name:" + PocoObj.SettingName, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1399999796, -1, -1, -1, -1, -1, LoginDTO);
                    IEfficiencyDAL IEfficiencyDAL = new EfficiencyDAL();

                    // On update the old detail rows are deleted before the master is saved with
                    // the new details, all in the same transaction.
                    string DetailDelAllproString = IEfficiencyDAL.DeleteEfficiencyDetail(PocoObj.Id);
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(DetailDelAllproString, LoginDTO, null);
                    GenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(PocoObj, LoginDTO,EventObj);
                }

                GenericLazyLoadingFrameDAL.Commit();
                // The trigger runs only after a successful commit and uses the same event type
                // value as the log entries above.
                CommonFunctionFrameDAL.PostEventTrigger(EfficiencyDTO, -1399999796, LoginDTO);
                // For an insert this returns StartNumber; for an update it returns the unchanged
                // incoming Id.
                return PocoObj.Id;
            }
            catch (Exception ex)
            {
                // The DAL can still be null if its constructor threw, and then there is nothing to
                // roll back.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Runs on both success and failure and only drops the local references.
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
                FillFrameDLLEventLogDTO = null;
            }
        }
        
        /// <summary>
        /// Deletes an efficiency setting by Id and returns true on commit; any failure rolls back
        /// and rethrows.
        /// </summary>
        public bool DeleteEfficiency(int EfficiencyId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                GenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);

                // The event log object is built but not passed to Delete.
                EventLogDTO EventObj = FillFrameDLLEventLogDTO.FillEventLog("Delete Efficiency With Id:" + EfficiencyId.ToString(), "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1399999795, -1, -1, EfficiencyId, -1, -1, LoginDTO);
                // The delete and the commit run on the same DAL instance, so a failure in either
                // reaches the rollback in the catch block.
                GenericLazyLoadingFrameDAL.Delete<TalraVia.Poco.Efficiency>(EfficiencyId, LoginDTO);
                GenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                FillFrameDLLEventLogDTO = null;
            }
        }
        /// <summary>
        /// Reads run through a non-lazy DAL with no commit or rollback. Any exception is rethrown
        /// unchanged, and the lists are not paged.
        /// </summary>
        public string GetSelectListEfficiency(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            IEnumerable<EfficiencyPicklistDTO> Enumerator = null;
            try
            {
                List<TalraVia.Poco.Efficiency> List = new List<TalraVia.Poco.Efficiency>();
                // Passing -1 for both paging arguments loads every matching setting's Id and
                // SettingName.
                List = GenericFrameDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.Efficiency>("Id,SettingName", -1, -1, LoginDTO, CriteriaDTO);
                // Converts the Id and SettingName rows into picklist DTOs, which are then
                // serialized to a JSON string for the caller.
                Enumerator = CommonFunctionFrameDAL.GenericConversionPocoListToPicklist<EfficiencyPicklistDTO>(List);
                return CommonFunctionFrameDAL.SerializeJson<IEnumerable<EfficiencyPicklistDTO>>(Enumerator);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;
                Enumerator = null;
            }
        }
    }
}
