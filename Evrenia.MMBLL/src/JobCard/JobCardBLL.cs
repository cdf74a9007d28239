/*
 * Saves, deletes and reads job cards, each with its processes, details and materials, through a
 * lazy-loading NHibernate data layer that holds one unit of work per call. Save turns the incoming
 * DTO into an object graph and reserves a block of ids from the JOBCARD auto-number in a single
 * request. It hands those ids out in a fixed order: header, processes, then each detail followed
 * by its materials. It then inserts or replaces the card and passes the same data-layer instance
 * to the lot, pack and allocation helpers, so their writes share its one Commit or Rollback.
 * Delete refuses when other allocations point at this card's allocations, then removes the card,
 * its allocations and pack details in one commit and its lot in a second. GetJobCard returns the
 * card as JSON, with pack numbers filled in for processing job cards, and GetSelectListJobCard
 * serializes a pick list.
 */
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.Authentication;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.Criteria;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.MMBLL.Allocation;
using Evrenia.MMBLL.Lot;
using Evrenia.MMBLL.PackDetail;
using Evrenia.MMBLL.SKU;
using TalraVia.CustomCode.Allocation;
using TalraVia.CustomCode.JobCard;
using TalraVia.CustomCode.PackDetail;
using TalraVia.CustomCode.Lot;
using TalraVia.Poco;
using TalraVia.DTO.JobCard;
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.DTO.Pack;
using Evrenia.GenericBusinessLayer;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using System.Collections;
using CommonCriteria = Evrenia.FrameworkDAL.Criteria.CommonCriteria;

namespace Evrenia.MMBLL.JobCard
{
    /// <summary>
    /// Holds no fields; every method builds its own helpers and data-layer instance, so calls share
    /// no state.
    /// </summary>
    public class JobCardBLL : IJobCardBLL
    {
        /// <summary>
        /// Save Jobcard
        /// </summary>
        /// <param name="JobCardDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public int Save(JobCardDTO JobCardDTO, LoginDTO LoginDTO)
        {
            // Declared outside the try and created inside it, so the catch block can tell whether
            // there is a unit of work to roll back.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL gnhLazyfrmeDAL = null;
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            IAuthenticationDAL authenticationDAL = new AuthenticationDAL();
            ISKUBLL iSKUBLL = new SKUBLL();
            IFillFrameDLLEventLogDTO fillEventLogDTO = new FillFrameDLLEventLogDTO();
            ILotLib ilotLib = new LotLib();
            IVnoGenerationDLL vnoGenerationDLL = new VnoGenerationDLL();
            IJobCardDAL prodObj = new JobCardDAL();
            IPackDetailLib IpackDetailLib = new PackDetailLib();
            IAllocationLib jobCardAllocationLib = new AllocationLib();
            try
            {
                // Counts how many ids to reserve, starting at 1 for the header. For example, 2
                // processes and 3 details with 2 materials each gives 1 + 2 + 3 + 6 = 12.
                int count = 1;
                gnhLazyfrmeDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                int jobCardId;
                TalraVia.Poco.JobCard JobCard = commonFunction.GenericConversionDToToPoco<TalraVia.Poco.JobCard>(JobCardDTO);
                JobCard.JobCardDetailArray = new List<JobCardDetail>();
                JobCard.JobCardProcessArray = new List<JobCardProcess>();
                jobCardId = JobCard.Id;
                // AutoNumber Count
                count = count + JobCardDTO.JobCardProcessArray.Count;
                for (int JobCardDetailIndex = 0; JobCardDetailIndex < JobCardDTO.JobCardDetailArray.Count; JobCardDetailIndex++)
                {
                    count = count + 1;
                    //Material
                    for (int JobCardMaterialIndex = 0; JobCardMaterialIndex < JobCardDTO.JobCardDetailArray[JobCardDetailIndex].JobCardMaterialArray.Count; JobCardMaterialIndex++)
                    {
                        count = count + 1;
                    }
                }
                // Reserves count consecutive numbers in one call; StartNumber is the first of them
                // and every child id below is derived from it.
                AutoNumberDTO autoNumberDTO = gnhLazyfrmeDAL.GetNumber(count, "JOBCARD", LoginDTO);
                // A card that already has an Id keeps it, and only a new card takes StartNumber;
                // its children still get fresh ids from the new block either way.
                if (JobCard.Id == 0)
                {
                    JobCard.Id = autoNumberDTO.StartNumber;
                }
                DateTime dateTimeCreatedOn = DateTime.UtcNow;
                // The same user and UTC timestamp are written to both the created and modified
                // fields.
                int userId = authenticationDAL.GetUserId(LoginDTO, LoginDTO.UserCode);
                JobCard.CreatedById = userId;
                JobCard.CreatedOn = dateTimeCreatedOn;
                JobCard.ModifiedById = userId;
                JobCard.ModifiedOn = dateTimeCreatedOn;
                // lastIndex is the offset from StartNumber of the last id handed out. With
                // StartNumber 100 and 2 processes, the processes get 101 and 102, detail 0 gets
                // 103 with materials 104 and 105, and detail 1 gets 106 with materials 107 and
                // 108.
                int lastIndex = 0;
                int newcnt = 0;
                for (int index = 0; index < JobCardDTO.JobCardProcessArray.Count; index++)
                {
                    // The id is written into the DTO before conversion, so the converted object
                    // and the DTO later passed to the lot, pack and allocation helpers carry the
                    // same id.
                    JobCardDTO.JobCardProcessArray[index].JobCardProcessId = autoNumberDTO.StartNumber + lastIndex + index + 1;
                    JobCardProcess bscGrpMap = commonFunction.GenericConversionDToToPoco<JobCardProcess>(JobCardDTO.JobCardProcessArray[index]);
                    bscGrpMap.JobCard = JobCard;
                    JobCard.JobCardProcessArray.Add(bscGrpMap);
                    newcnt = index + 1;
                }
                // newcnt stays 0 when there are no processes, so details then start at StartNumber
                // + 1.
                lastIndex = lastIndex + newcnt;
                for (int index = 0; index < JobCardDTO.JobCardDetailArray.Count; index++)
                {
                    // Each detail takes the next id after the previous detail's materials;
                    // lastIndex is advanced past it just below.
                    JobCardDTO.JobCardDetailArray[index].JobCardDetailId = autoNumberDTO.StartNumber + lastIndex + 1;
                    JobCardDetail JobCardDetail = commonFunction.GenericConversionDToToPoco<JobCardDetail>(JobCardDTO.JobCardDetailArray[index]);
                    // Get SKU based on Process
                    if (JobCardDTO.BizTransactionTypeBIZTransactionTypeClassId == BizTransactionClassConstant.ProcessingJobCard)
                    {
                        // Only for processing job cards whose SKUId is -1 or 0, the SKU is looked
                        // up from the detail and the first match is used. When none is found, the
                        // SKU stays as converted from the DTO.
                        if (JobCardDTO.JobCardDetailArray[index].SKUId == -1 || JobCardDTO.JobCardDetailArray[index].SKUId == 0)
                        {
                            var skuList = iSKUBLL.GetSKUList(LoginDTO, JobCardDTO.JobCardDetailArray[index], EntityConstant.ObjectJobCardDetail);
                            if (skuList.Count > 0)
                            {
                                TalraVia.Poco.SKU SKU = commonFunction.GenericConversionDToToPoco<TalraVia.Poco.SKU>(skuList[0]);
                                JobCardDetail.SKU = SKU;
                            }
                        }
                    }
                    // Back-reference so the detail points to its parent card in the object graph
                    // being saved.
                    JobCardDetail.JobCard = JobCard;
                    lastIndex = lastIndex + 1;
                    int lastJobCardMaterialIndex = 0;
                    IList<JobCardMaterial> jobCardMaterialArray = new List<JobCardMaterial>();
                    for (int JobCardMaterialIndex = 0; JobCardMaterialIndex < JobCardDTO.JobCardDetailArray[index].JobCardMaterialArray.Count; JobCardMaterialIndex++)
                    {
                        // Materials take ids right after their detail: offset lastIndex + index +
                        // 1.
                        JobCardDTO.JobCardDetailArray[index].JobCardMaterialArray[JobCardMaterialIndex].JobCardMaterialId = autoNumberDTO.StartNumber + lastIndex + JobCardMaterialIndex + 1;
                        // The material's parent id is copied from the detail DTO before
                        // conversion, so both sides of the link agree.
                        JobCardDTO.JobCardDetailArray[index].JobCardMaterialArray[JobCardMaterialIndex].JobCardDetailId = JobCardDTO.JobCardDetailArray[index].JobCardDetailId;
                        JobCardMaterial JobCardMaterial = commonFunction.GenericConversionDToToPoco<JobCardMaterial>(JobCardDTO.JobCardDetailArray[index].JobCardMaterialArray[JobCardMaterialIndex]);
                        JobCardMaterial.JobCardDetail = JobCardDetail;
                        jobCardMaterialArray.Add(JobCardMaterial);
                        lastJobCardMaterialIndex = JobCardMaterialIndex + 1;
                    }
                    // lastJobCardMaterialIndex is 0 for a detail without materials, so the next
                    // detail follows directly.
                    lastIndex = lastIndex + lastJobCardMaterialIndex;
                    JobCardDetail.JobCardMaterialArray = jobCardMaterialArray;
                    JobCard.JobCardDetailArray.Add(JobCardDetail);
                }
                // Placeholder lot, replaced below only when a new card gets a lot.
                TalraVia.Poco.Lot poLot = new TalraVia.Poco.Lot();
                // Logged against JobCard.Id, which is final by this point for both new and
                // existing cards.
                EventLogDTO eventLog = fillEventLogDTO.FillEventLog("Save JobCard", "", -1, LoginDTO.UserId, "", "", "",
                    LoginDTO.MachineIP, -1799999631, -1, -1, JobCard.Id, -1, -1, LoginDTO);
                // 0 marks an insert and 1 an update; the pack, allocation and lot-detail helpers
                // receive this value.
                int SaveType = 0;
                // jobCardId was read before Id could be set from StartNumber, so 0 here means a
                // new card.
                if (jobCardId == 0)
                {
                    // For lot types 1 and 2, the lot is saved first in mode 0 so that the new card
                    // can reference its id.
                    if (JobCard.LotType == 1 || JobCard.LotType == 2)
                    {
                        int lotId = ilotLib.LotSave(JobCardDTO, JobCard, EntityConstant.ObjectJobCard, LoginDTO, 0, gnhLazyfrmeDAL);
                        poLot = new TalraVia.Poco.Lot();
                        poLot.Id = lotId;
                        JobCard.Lot = poLot;
                    }
                    // Generate number
                    IList<BIZTransactionType> _bizTransactionTypeList = gnhLazyfrmeDAL.GetCondition<BIZTransactionType>("Id", JobCard.BizTransactionType.Id, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.EqualTo, LoginDTO);
                    // A number is generated only when the transaction type is found and its
                    // NOGenerationType is 0; otherwise JobCardNumber keeps the value converted
                    // from the DTO.
                    if (_bizTransactionTypeList.Count > 0)
                    {
                        if (_bizTransactionTypeList[0].NOGenerationType == 0)
                        {
                            JobCard.JobCardNumber = vnoGenerationDLL.GetNextVno(JobCard.BizTransactionType.Id, JobCard.JobCardDate, LoginDTO);
                        }
                    }
                    gnhLazyfrmeDAL.Save<TalraVia.Poco.JobCard>(JobCard, LoginDTO, eventLog);
                    SaveType = 0;
                }
                else
                {
                    // Update path: existing detail rows are removed by a query first, then the
                    // card is saved or updated with its freshly numbered children.
                    prodObj = new JobCardDAL();
                    string JobCardDetailQuery = prodObj.DeleteJobCardDetails(JobCard.Id);
                    gnhLazyfrmeDAL.ExceuteUpdateQuery(JobCardDetailQuery, LoginDTO);
                    gnhLazyfrmeDAL.SaveOrUpdateGeneric(JobCard, LoginDTO);
                    if (JobCard.LotType == 1 || JobCard.LotType == 2)
                    {
                        // On update the lot is saved in mode 1 and the returned id is not assigned
                        // to the card.
                        int lotId = ilotLib.LotSave(JobCardDTO, JobCard, EntityConstant.ObjectJobCard, LoginDTO, 1, gnhLazyfrmeDAL);
                    }
                    SaveType = 1;
                }
                // Update PackNumber
                if (JobCardDTO.BizTransactionTypeBIZTransactionTypeClassId == BizTransactionClassConstant.ProcessingJobCard)
                {
                    // Pack numbers are handled only for processing job cards.
                    IpackDetailLib.PackNumberUpdate(JobCardDTO, JobCard, EntityConstant.ObjectJobCard, SaveType, LoginDTO, gnhLazyfrmeDAL);
                }
                // Saving Allocation Detail
                jobCardAllocationLib.AllocationSave(JobCardDTO, JobCard, SaveType, -1899996464, LoginDTO, gnhLazyfrmeDAL);
                // Allocations and lot details are written for every card through the same data
                // layer, before the single Commit below.
                ilotLib.LotDetailSave(JobCardDTO, JobCard, SaveType, EntityConstant.ObjectJobCard, LoginDTO, gnhLazyfrmeDAL);
                // The one commit covers the header, children, lot, pack and allocation writes made
                // through this instance.
                gnhLazyfrmeDAL.Commit();
                return JobCard.Id;
            }
            catch (Exception ex)
            {
                // The data layer can still be null if its constructor threw.
                if (gnhLazyfrmeDAL != null)
                {
                    gnhLazyfrmeDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Only drops the local references; nothing is disposed here.
                gnhLazyfrmeDAL = null;
                commonFunction = null;
                authenticationDAL = null;
                iSKUBLL = null;
                fillEventLogDTO = null;
                ilotLib = null;
                vnoGenerationDLL = null;
                prodObj = null;
                IpackDetailLib = null;
                jobCardAllocationLib = null;
            }
        }
        /// <summary>
        /// Delete JobCard
        /// </summary>
        /// <param name="JobCardId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public bool Delete(int JobCardId, LoginDTO LoginDTO)
        {
            // Main unit of work for the card, allocation and pack-detail deletes.
            IGenericLazyLoadingFrameDAL gnhLazyfrmeDAL = null;
            IFillFrameDLLEventLogDTO fillEventLogDTO = new FillFrameDLLEventLogDTO();
            IGenericBusinessBLL iGenericBusinessBLL = new GenericBusinessBLL();
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            IAllocationDAL iAllocationDAL = new AllocationDAL();
            IPackDetailDAL IPackDetailDAL = new PackDetailDAL();

            // Separate unit of work for the lot, created only when a lot is deleted.
            IGenericLazyLoadingFrameDAL lotDAL = null;
            ILotDAL iILotDAL = new LotDAL();
            try
            {
                gnhLazyfrmeDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                EventLogDTO eventLog = fillEventLogDTO.FillEventLog("Delete JobCard", "", -1, LoginDTO.UserId, "", "",
                "", LoginDTO.MachineIP, -1799999549, -1, -1, JobCardId, -1, -1, LoginDTO);
                // The card is read as JSON before deletion, so its transaction type, lot type and
                // lot id are still available once the row is gone.
                string jobCardJson = iGenericBusinessBLL.GetGenericId("JOBCARD", JobCardId, LoginDTO);
                JobCardDTO jobCardDTO = new JobCardDTO();
                jobCardDTO = commonFunction.JsonDeserializerString<JobCardDTO>(jobCardJson);
                // Validate Allocation
                if (jobCardDTO != null)
                {
                    // Finds allocations whose AllotedAllocation points at a type 1 allocation
                    // owned by this card, matched on transaction type, header entity type and
                    // header id; any such row blocks the delete.
                    string condition = " Select " +
                       " allocation " +
                       " from " +
                           " Allocation allocation" +
                       " where " +
                       " 1=1 " +
                       " and allocation.AllotedAllocation.Id in " +
                       " ( " +
                       " Select " +
                           " allocation.Id " +
                       " from " +
                           " Allocation allocation" +
                       " where " +
                           " 1=1 " +
                           " and allocation.Type = 1 " +
                                "and allocation.BizTransactionType.Id=:biztransactiontypeid " +
                                "and allocation.ObjectHeaderType.Id=:objectheadertypeid " +
                                "and allocation.ObjectHeaderId=:objectheaderid " +
                        " ) " +
                        "";
                    string[] paramscondition = { "biztransactiontypeid", "objectheadertypeid", "objectheaderid" };
                    object[] valuescondition = { jobCardDTO.BizTransactionTypeId, -1899996464, JobCardId };
                    // Replaces the named parameters in the query text with the values listed above
                    // before it runs.
                    condition = commonFunction.ChangedByNamedParam(condition, paramscondition, valuescondition);
                    IList<TalraVia.Poco.Allocation> allocationList = gnhLazyfrmeDAL.GetGenericCriteriaLoadQuery<TalraVia.Poco.Allocation>(condition, LoginDTO);
                    if (allocationList.Count > 0)
                    {
                        throw new Exception(ExceptionMessages.UNIB0074);
                    }
                }
                // Permanent delete
                gnhLazyfrmeDAL.Delete<TalraVia.Poco.JobCard>(JobCardId, LoginDTO, eventLog);
                // delete allocation
                var allocationquery = iAllocationDAL.DeleteAllocationDetails(jobCardDTO.BizTransactionTypeId, -1899996464, JobCardId);
                // Removes this card's own allocations, using the same three keys as the check
                // above.
                gnhLazyfrmeDAL.ExceuteUpdateQuery(allocationquery, LoginDTO);
                // delete pack detail
                var query = IPackDetailDAL.DeletePackDetail(jobCardDTO.BizTransactionTypeId, EntityConstant.ObjectJobCard, jobCardDTO.JobCardId,
                    EntityConstant.ObjectJobCardMaterial);
                // Pack details are removed by transaction type, card id, and the card and material
                // entity types.
                gnhLazyfrmeDAL.ExceuteUpdateQuery(query, LoginDTO);
                // Commit here
                gnhLazyfrmeDAL.Commit();
                // Lot Delete
                if (jobCardDTO.JobCardLotType == 1 || jobCardDTO.JobCardLotType == 2)
                {
                    // Runs after the first commit, so a failure here rolls back only the lot
                    // delete and the card stays deleted.
                    lotDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    string query1 = iILotDAL.DeleteLotWithDetails(jobCardDTO.LotId);
                    lotDAL.ExceuteUpdateQuery(query1, LoginDTO);
                    lotDAL.Commit();
                }
                return true;
            }
            catch (Exception ex)
            {
                // Rolls back whichever units of work were created before the exception.
                if (gnhLazyfrmeDAL != null)
                {
                    gnhLazyfrmeDAL.Rollback();
                }
                if (lotDAL != null)
                {
                    lotDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                gnhLazyfrmeDAL = null;
                fillEventLogDTO = null;
                iGenericBusinessBLL = null;
                commonFunction = null;
                iAllocationDAL = null;
                IPackDetailDAL = null;
                lotDAL = null;
                iILotDAL = null;
            }
        }
        /// <summary>
        /// Gets the pick list from the DAL by the given criteria and returns it serialized as JSON.
        /// </summary>
        public string GetSelectListJobCard(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IJobCardDAL iJobCardDAL = new JobCardDAL();
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            try
            {
                List<JobCardPicklistDTO> jobCardList = iJobCardDAL.GetSelectListJobCard(CriteriaDTO, LoginDTO);
                return commonFunction.SerializeJson<List<JobCardPicklistDTO>>(jobCardList);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                iJobCardDAL = null;
                commonFunction = null;
            }
        }
        /// <summary>
        /// Get JobCard
        /// </summary>
        /// <param name="JobCardId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetJobCard(int JobCardId, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL gnhLazyfrmeDAL = null;
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            IPackDetailDAL iPackDetailDAL = new PackDetailDAL();
            try
            {
                // A unit of work is opened even for reading and is committed once the JSON is
                // built.
                gnhLazyfrmeDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                TalraVia.Poco.JobCard jobCard = gnhLazyfrmeDAL.Get<TalraVia.Poco.JobCard>(JobCardId, LoginDTO);
                JobCardDTO JobCardDTO = commonFunction.GenericConversionPocoToDTo<JobCardDTO>(jobCard);
                // Only processing job cards are enriched with pack numbers.
                if (JobCardDTO.BizTransactionTypeBIZTransactionTypeClassId == BizTransactionClassConstant.ProcessingJobCard)
                {
                    List<PackDetailDTO> PackDetailDTO = new List<PackDetailDTO>();
                    // Loads the pack details recorded against this card's materials.
                    PackDetailDTO = iPackDetailDAL.GetPackDetailList(JobCardDTO.BizTransactionTypeId, EntityConstant.ObjectJobCard, JobCardId, EntityConstant.ObjectJobCardMaterial, LoginDTO, gnhLazyfrmeDAL);
                    // Loop
                    // Get pack number
                    for (int detailIndex = 0; detailIndex < JobCardDTO.JobCardDetailArray.Count; detailIndex++)
                    {
                        // Matches each material to pack details by id. On a match it sets
                        // PackNumberId and loads the PackNumber to copy its Number, at one extra
                        // Get per match. If several match, the last one wins.
                        for (int materialIndex = 0; materialIndex < JobCardDTO.JobCardDetailArray[detailIndex].JobCardMaterialArray.Count; materialIndex++)
                        {
                            for (int packIndex = 0; packIndex < PackDetailDTO.Count; packIndex++)
                            {
                                if (JobCardDTO.JobCardDetailArray[detailIndex].JobCardMaterialArray[materialIndex].JobCardMaterialId == PackDetailDTO[packIndex].PackDetailObjectId)
                                {
                                    JobCardDTO.JobCardDetailArray[detailIndex].JobCardMaterialArray[materialIndex].PackNumberId = PackDetailDTO[packIndex].PackDetailPackNumberId;
                                    TalraVia.Poco.PackNumber pack = gnhLazyfrmeDAL.Get<TalraVia.Poco.PackNumber>(PackDetailDTO[packIndex].PackDetailPackNumberId, LoginDTO);
                                    JobCardDTO.JobCardDetailArray[detailIndex].JobCardMaterialArray[materialIndex].PackNumber = pack.Number;
                                }
                            }
                        }
                    }
                }
                // Serialized while the unit of work is still open, so lazily loaded members can
                // still be read.
                string JobCardJson = commonFunction.SerializeJson<JobCardDTO>(JobCardDTO);
                gnhLazyfrmeDAL.Commit();
                return JobCardJson;
            }
            catch (Exception ex)
            {
                if (gnhLazyfrmeDAL != null)
                {
                    gnhLazyfrmeDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                gnhLazyfrmeDAL = null;
                commonFunction = null;
                iPackDetailDAL = null;
            }
        }
    }
}
