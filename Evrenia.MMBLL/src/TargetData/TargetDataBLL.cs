/*
 * Saves, deletes and lists target data records through the lazy-loading DAL and a target-data DAL.
 * Saving converts the DTO to a Poco and reserves numbers only for a new header and for details
 * without an id. It then renumbers every detail's serial number, logs a save or update event, and
 * writes and commits in one unit of work before firing a post-event trigger. Deleting logs an
 * event and deletes by id. Loading returns either JSON rows or a record count. Save and delete
 * roll back and rethrow on any failure.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL;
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
using TalraVia;
using TalraVia.CustomCode.TargetData;
using TalraVia.Constant;
using TalraVia.DTO.TargetData;
using TalraVia.Poco;

namespace Evrenia.MMBLL.TargetData
{
    /// <summary>
    /// Summary description class 'TargetData'.
    /// Business Logic Layer.
    /// </summary>

    public class TargetDataBLL : ITargetDataBLL
    {

        public int SaveTargetData(TargetDataDTO TargetDataDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL genericNhibernateDAL = null;
            ICommonFunctionFrameDAL commonFunctions = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO fillEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                int Count = 1;
                genericNhibernateDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                TalraVia.Poco.TargetData targetData = commonFunctions.GenericConversionDToToPoco<TalraVia.Poco.TargetData>(TargetDataDTO);
                TalraVia.Poco.TargetDataDetail targetDataNew = new TalraVia.Poco.TargetDataDetail();
                int mode = targetData.Id;
                List<TargetDataDetailDTO> TempTargetList = new List<TargetDataDetailDTO>();
                // Count starts at one for the header slot and grows by one for each detail whose
                // TargetDataDetailId is zero. For example, four details of which two are new give
                // Count 3.
                for (int x = 0; x < TargetDataDTO.TargetDataDetailArray.Count; x++)
                {
                    if (TargetDataDTO.TargetDataDetailArray[x].TargetDataDetailId == 0)
                    {
                        Count++;
                    }
                    else
                    {
                        TempTargetList.Add(TargetDataDTO.TargetDataDetailArray[x]);
                    }
                }
                int TargetCount = 0;

                AutoNumberDTO autoNumber = genericNhibernateDAL.GetNumber(Count, "TARGETDATA", LoginDTO);

                // A new header takes StartNumber, and TargetCount 1 makes new details start at
                // StartNumber + 1. On update, TargetCount stays 0, so the first new detail takes
                // StartNumber itself.
                if (mode == 0)
                {
                    targetData.Id = autoNumber.StartNumber;
                    TargetCount = 1;
                }

                targetData = genericNhibernateDAL.StandardFieldAssiging<TalraVia.Poco.TargetData>("TARGETDATA", targetData, LoginDTO, true);


                for (int  x=0;x< targetData.TargetDataDetailArray.Count; x++)
                {
                    targetData.TargetDataDetailArray[x].TargetData = targetData;
                    // SlNo is rewritten 1-based by list position on every save, so removing or
                    // reordering rows renumbers the rest.
                    targetData.TargetDataDetailArray[x].SlNo = Convert.ToInt16(x + 1);
                    // Details that already have an Id keep it, and only zero Ids draw from the
                    // block. For example, an update with StartNumber 700 and detail Ids 10, 0, 0
                    // ends with 10, 700, 701.
                    if (targetData.TargetDataDetailArray[x].Id == 0)
                    {
                        targetData.TargetDataDetailArray[x].Id = (autoNumber.StartNumber) + TargetCount ;
                        TargetCount++;
                    }
                }

                //Mode 0 -Save Mode
                if (mode == 0)
                {

                    // The message text carries the DTO's TargetDataId, while the assigned
                    // targetData.Id goes in as a separate argument.
                    EventLogDTO eventLogDTO = fillEventLogDTO.FillEventLog("TargetData Saved >>" + TargetDataDTO.TargetDataId.ToString(), "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, EventTypeConstant.SaveTargetDataEventTypeId,
                    -1, -1, targetData.Id, -1, -1, LoginDTO);
                    // save - 0
                    genericNhibernateDAL.Save(targetData, LoginDTO, eventLogDTO);

                }
                //Mode !=0 - Update Mode
                else
                {
                    EventLogDTO eventLogDTO = fillEventLogDTO.FillEventLog("TargetData Updated >>" + TargetDataDTO.TargetDataId.ToString(), "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, EventTypeConstant.SaveTargetDataEventTypeId,
                    -1, -1, targetData.Id, -1, -1, LoginDTO);


                    string Hql = "";
                    Hql = "DELETE FROM MTARGETDATADETAIL WHERE TARGETDATAID =" + targetData.Id.ToString() + " ";
                    // All detail rows of this header are deleted first, and SaveOrUpdateGeneric
                    // then writes back the current list, existing Ids included. Rows dropped from
                    // the list therefore stay deleted.
                    genericNhibernateDAL.ExceuteUpdateQuery(Hql, LoginDTO, null);
                    genericNhibernateDAL.SaveOrUpdateGeneric(targetData, LoginDTO, eventLogDTO);


                }

                genericNhibernateDAL.Commit();

              
                // This runs only after a successful Commit. If it throws, the catch still calls
                // Rollback and the exception reaches the caller.
                commonFunctions.PostEventTrigger(TargetDataDTO,-1399999651,LoginDTO,-1,-1,-1);
                // Returns the newly assigned Id for a new record, or the unchanged Id on update.
                return targetData.Id;
            }
            catch (Exception ex)
            {
                if (genericNhibernateDAL != null)
                {
                    genericNhibernateDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                genericNhibernateDAL = null;
                commonFunctions = null;
                fillEventLogDTO = null;
            }
        }

        public bool Delete(int TargetDataId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL genericNhibernateDAL = null;
            IFillFrameDLLEventLogDTO fillEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                genericNhibernateDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // The event log entry is built before the delete and handed to the DAL along with
                // it.
                EventLogDTO eventLogDTO = fillEventLogDTO.FillEventLog("Delete TargetData With Id" + TargetDataId.ToString(), "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, EventTypeConstant.DeleteTargetDataEventTypeId,
                    -1, -1, TargetDataId, -1, -1, LoginDTO);
                genericNhibernateDAL.Delete<TalraVia.Poco.TargetData>(TargetDataId, LoginDTO, eventLogDTO);

                genericNhibernateDAL.Commit();


                // True is returned only after the commit succeeds. A failure throws instead of
                // returning false.
                return true;
            }
            catch (Exception ex)
            {
                if (genericNhibernateDAL != null)
                {
                    genericNhibernateDAL.Rollback();
                }

                throw ex;
            }
            finally
            {
                genericNhibernateDAL = null;
                fillEventLogDTO = null;
            }
        }

        public string LoadingTargetData(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL commonFunctions = new CommonFunctionFrameDAL();
            ITargetDataDAL TargetDataDAL = new TargetDataDAL();
            try
            {
                string JsonListAttributeGroupPicklist = "";
                if (!Count)
                {
                    List<TargetDataTempDTO> list = TargetDataDAL.LoadBudgetData(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    // Despite the variable name, this holds the JSON of the TargetDataTempDTO
                    // rows.
                    JsonListAttributeGroupPicklist = commonFunctions.SerializeJson<List<TargetDataTempDTO>>(list);
                }
                else
                {
                    List<TargetDataTempDTO> list = TargetDataDAL.LoadBudgetData(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Count mode reads NumberOfRecords from the first returned row, so it expects
                    // at least one row. An empty list makes the indexer throw
                    // ArgumentOutOfRangeException.
                    JsonListAttributeGroupPicklist = list[0].NumberOfRecords.ToString();
                }

                return JsonListAttributeGroupPicklist;

            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                commonFunctions = null;
                TargetDataDAL = null;
            }
        }
    }
}
