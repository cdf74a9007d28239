/*
 * Maintains pack sets, each a header with an array of detail rows that point at packs, and serves
 * them as JSON. Saving numbers the header and its details from one block taken from the PACKSET
 * counter and fills the standard fields. It then writes an event-log entry holding the DTO's JSON,
 * commits the NHibernate session and fires a post-save trigger. Delete removes a pack set by id in
 * its own session and rolls back if it fails. GetPackList rebuilds full header-and-detail DTOs
 * that carry pack code and name, while GetSelectListPackSet returns a slim id-code-name picklist.
 */
using System;
using System.Collections.Generic;
using TalraVia.DTO.Pack;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.CustomCode.PackSet;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using TalraVia.Constant;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
namespace Evrenia.MMBLL.Pack
{
    public class PackSetBLL : IPackSetBLL
    {
        /// <summary>
        /// Delegates wholly to SavePackSetWithDTO and returns the pack-set id that method produces.
        /// </summary>
        public int Save(PackSetDTO PackSetDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL objGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL objConvDTO = new CommonFunctionFrameDAL();
            IPackSetDAL PackSetDAL = new TalraVia.CustomCode.PackSet.PackSetDAL();
            IFillFrameDLLEventLogDTO ObjFillEvent = new FillFrameDLLEventLogDTO();
            try
            {
                return SavePackSetWithDTO(PackSetDTO, LoginDTO);
            }
            catch (Exception objExce)
            {
                throw objExce;
            }
            finally
            {
                objGenericLazyLoadingFrameDAL = null;
                objConvDTO = null;
                PackSetDAL = null;
                ObjFillEvent = null;
            }
        }

        /// <summary>
        /// A PackSetId of zero marks a new pack set, and any other value is treated as an update of
        /// that id. The result is the header id: for an update it is the id passed in, and for a
        /// new pack set it is the first number of the fetched block.
        /// </summary>
        public int SavePackSetWithDTO(PackSetDTO PackSetDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL objGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL objConvDTO = new CommonFunctionFrameDAL();
            IPackSetDAL PackSetDAL = new TalraVia.CustomCode.PackSet.PackSetDAL();
            IFillFrameDLLEventLogDTO ObjFillEvent = new FillFrameDLLEventLogDTO();
            int intRecordCount = 0;
            int intPackSetId = 0;
            AutoNumberDTO objAutoNumberDTO = new AutoNumberDTO();
            EventLogDTO objEventLogPoco = new EventLogDTO();
            int intCount;
            try
            {
                objGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                intPackSetId = PackSetDTO.PackSetId;
                // For an existing pack set, the detail delete for that id runs before any numbers
                // are fetched. The details sent in the DTO are then written with new ids instead
                // of being matched to old rows.
                if (intPackSetId != 0)
                {
                    PackSetDAL.DeletePackSetDetail(PackSetDTO.PackSetId, LoginDTO);
                    intRecordCount = 0;
                }
                // One number for the header plus one per detail. Example: 3 details ask for 4
                // numbers, and with a StartNumber of 500 a new header gets 500 and the details get
                // 501, 502 and 503. PackSetDetailArray must not be null here, or reading Count
                // throws.
                intRecordCount = 1 + PackSetDTO.PackSetDetailArray.Count;
                Evrenia.FrameworkDAL.DTO.AutoNumber.AutoNumberDTO objDocumentNumberDTO = objGenericLazyLoadingFrameDAL.GetNumber(intRecordCount, "PACKSET", LoginDTO);
                // Only a new header takes StartNumber. On update the header keeps its own id while
                // the details still take StartNumber+1 onward, so StartNumber itself is left
                // unassigned in that case.
                if (intPackSetId == 0)
                {
                    PackSetDTO.PackSetId = objDocumentNumberDTO.StartNumber;
                }
                // PackSetDTO is replaced by the returned instance, and the detail loop below reads
                // PackSetDetailArray from that result.
                PackSetDTO = objGenericLazyLoadingFrameDAL.StandardFieldAssiging<PackSetDTO>("PACKSET", "PackSet", PackSetDTO, LoginDTO, true);
                for (intCount = 0; intCount < PackSetDTO.PackSetDetailArray.Count; intCount++)
                {
                    // Each detail is tied to the header id and takes the block slot after the
                    // header that matches its position in the array.
                    PackSetDTO.PackSetDetailArray[intCount].PackSetId = PackSetDTO.PackSetId;
                    PackSetDTO.PackSetDetailArray[intCount].PackSetDetailId = objDocumentNumberDTO.StartNumber + intCount + 1;
                }
                // The DTO is serialized after the ids are set, so the event log records the final
                // header and detail ids.
                string strMasterPackSetDTOJson = objConvDTO.SerializeJson<PackSetDTO>(PackSetDTO);
                // intPackSetId still holds the id as received, so a new pack set is still seen as
                // new here even though PackSetDTO.PackSetId was filled in above.
                if (intPackSetId == 0)
                {
                    // Save and update log under the same event type; only the message text differs
                    // between them.
                    objEventLogPoco = ObjFillEvent.FillEventLog("Save PackSet For Name:" + PackSetDTO.PackSetName, "", -1, LoginDTO.UserId, "", "",
                    strMasterPackSetDTOJson, LoginDTO.MachineIP, EventTypeConstant.SavePackSetEventTypeId, -1, -1, PackSetDTO.PackSetId, -1, -1, LoginDTO);
                    objGenericLazyLoadingFrameDAL.Save<PackSetDTO>(PackSetDTO, LoginDTO, objEventLogPoco);
                }
                else
                {
                    objEventLogPoco = ObjFillEvent.FillEventLog("Update PackSet For Name:" + PackSetDTO.PackSetName, "", -1, LoginDTO.UserId, "", "",
                    strMasterPackSetDTOJson, LoginDTO.MachineIP, EventTypeConstant.SavePackSetEventTypeId, -1, -1, PackSetDTO.PackSetId, -1, -1, LoginDTO);

                    objGenericLazyLoadingFrameDAL.SaveOrUpdate<PackSetDTO>(PackSetDTO, LoginDTO, objEventLogPoco);
                }
                // The trigger below runs only after the commit succeeds. A failure anywhere above
                // skips it, and the exception goes back to the caller.
                objGenericLazyLoadingFrameDAL.Commit();

                objConvDTO.PostEventTrigger(PackSetDTO, -1799999124, LoginDTO, -1, -1, -1);
                return PackSetDTO.PackSetId;
            }
            catch (Exception objExce)
            {
                throw objExce;
            }
            finally
            {
                objGenericLazyLoadingFrameDAL = null;
                objConvDTO = null;
                PackSetDAL = null;
                ObjFillEvent = null;
                PackSetDAL = null;
                intRecordCount = 0;
                intPackSetId = 0;
                objAutoNumberDTO = null;
                objEventLogPoco = null;
                PackSetDAL = null;
            }
        }

        /// <summary>
        /// Returns true after the commit and never returns false. Any failure is rethrown, after
        /// the session is rolled back if one was opened.
        /// </summary>
        public bool Delete(int PackSetId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL objGenericLazyLoadingFrameDAL = null;
            IFillFrameDLLEventLogDTO ObjFillEvent = new FillFrameDLLEventLogDTO();
            try
            {
                objGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // The pack-set id goes both into the message text and into the record-id slot of
                // the log entry.
                EventLogDTO objEvent = ObjFillEvent.FillEventLog("Delete PackSet With Id:" +
                                   PackSetId.ToString(), "", -1, LoginDTO.UserId, "", "",
                                   "", LoginDTO.MachineIP, EventTypeConstant.DeletePackSetEventTypeId, -1, -1, PackSetId, -1, -1, LoginDTO);
                objGenericLazyLoadingFrameDAL.Delete<TalraVia.Poco.PackSet>(PackSetId, LoginDTO, objEvent);
                objGenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception objExce)
            {
                // The session is null only when its constructor threw, and in that case there is
                // nothing to roll back.
                if (objGenericLazyLoadingFrameDAL != null)
                {
                    objGenericLazyLoadingFrameDAL.Rollback();
                }
                throw objExce;
            }
            finally
            {
                objGenericLazyLoadingFrameDAL = null;
                ObjFillEvent = null;
            }
        }

        /// <summary>
        /// Builds full pack-set DTOs. Each header Poco is converted, then each of its detail Pocos,
        /// and the id, code and name of each detail's Pack are copied onto the detail DTO, so the
        /// JSON carries them without a separate pack lookup.
        /// </summary>
        public string GetPackList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL objGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL objConvDTO = new CommonFunctionFrameDAL();
            try
            {
                List<PackSetDTO> objDTOList = new List<PackSetDTO>();
                IList<TalraVia.Poco.PackSet> objPocoList = objGenericFrameDAL.GetGenricCriteria<TalraVia.Poco.PackSet>(CriteriaDTO, 0, 0, LoginDTO);

                for (int intCount = 0; intCount < objPocoList.Count; intCount++)
                {
                    PackSetDTO objPackSetDTO = new PackSetDTO();
                    objPackSetDTO = objConvDTO.GenericConversionPocoToDTo<PackSetDTO>(objPocoList[intCount]);

                    List<PackSetDetailDTO> objPackSetDetailDTOList = new List<PackSetDetailDTO>();
                    List<PackDTO> objPackDTOList = new List<PackDTO>();
                    for (int intCountArr = 0; intCountArr < objPocoList[intCount].PackSetDetailArray.Count; intCountArr++)
                    {
                        PackSetDetailDTO objPackSetDetailDTO = new PackSetDetailDTO();
                        objPackSetDetailDTO = objConvDTO.GenericConversionPocoToDTo<PackSetDetailDTO>(objPocoList[intCount].PackSetDetailArray[intCountArr]);

                        PackDTO objPackDTO = new PackDTO();
                        objPackDTO = objConvDTO.GenericConversionPocoToDTo<PackDTO>(objPocoList[intCount].PackSetDetailArray[intCountArr].Pack);
                        // Only these three pack properties are copied onto the detail; the other
                        // fields of the converted PackDTO are dropped.
                        objPackSetDetailDTO.PackId = objPackDTO.PackId;
                        objPackSetDetailDTO.PackCode = objPackDTO.PackCode;
                        objPackSetDetailDTO.PackName = objPackDTO.PackName;

                        objPackSetDetailDTOList.Add(objPackSetDetailDTO);
                    }
                    // The details built here replace whatever detail array the header conversion
                    // produced.
                    objPackSetDTO.PackSetDetailArray = objPackSetDetailDTOList;
                    objDTOList.Add(objPackSetDTO);
                }

                return objConvDTO.SerializeJson<List<PackSetDTO>>(objDTOList);
            }
            catch (Exception objExce)
            {
                throw objExce;
            }
            finally
            {
                objGenericFrameDAL = null;
                objConvDTO = null;
            }
        }
        /// <summary>
        /// Loads only id, code and name for each matching pack set, whereas GetPackList loads whole
        /// rows together with their details.
        /// </summary>
        public string GetSelectListPackSet(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL objGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL objConvDTO = new CommonFunctionFrameDAL();
            IEnumerable<PackSetPicklistDTO> objDTO = null;
            try
            {
                List<TalraVia.Poco.PackSet> objPoco = new List<TalraVia.Poco.PackSet>();

                objPoco = objGenericFrameDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.PackSet>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO, null);

                objDTO = objConvDTO.GenericConversionPocoListToPicklist<PackSetPicklistDTO>(objPoco);

                return objConvDTO.SerializeJson<IEnumerable<PackSetPicklistDTO>>(objDTO);
            }
            catch (Exception objExce)
            {
                throw objExce;
            }
            finally
            {
                objGenericFrameDAL = null;
                objConvDTO = null;
                objDTO = null;
            }
        }
    }
}
