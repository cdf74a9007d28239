/*
 * Master schedules are declared here: select list, save and delete of schedules and their details,
 * schedule loading, and paged pending, register, requirement, shortage and list reports. Saving a
 * schedule returns an int. Detail saves, loads and deletes return a bool, and every read returns a
 * string.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MasterSchedule;

namespace Evrenia.MMBLL.MasterSchedule
{
    public interface IMasterScheduleBLL
    {
        string GetSelectListMasterSchedule(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        int SaveMasterSchedule(MasterScheduleDTO MasterScheduleDTO, LoginDTO LoginDTO);

        bool DeleteMasterSchedule(int MasterScheduleId, LoginDTO LoginDTO);

        /// <summary>
        /// Details are picked by the combination of MasterScheduleId, ItemId and SKUId.
        /// DeleteMasterScheduleDetail takes a single detail id instead, and DeleteDetails takes
        /// only the schedule id.
        /// </summary>
        bool DeleteMasterScheduleDetails(int MasterScheduleId, int ItemId, int SKUId, LoginDTO LoginDTO);

        /// <summary>
        /// A list of detail records is saved here, while SaveMasterScheduleDetailBasedOnQty takes a
        /// list of MasterScheduleWorkBenchDTO records instead.
        /// </summary>
        bool SaveMasterScheduleDetail(List<MasterScheduleDetailDTO> MasterScheduleDetailDTOs, LoginDTO LoginDTO);

        /// <summary>
        /// This read and GetMasterScheduleDetails take the same MasterScheduleId and login and both
        /// return a string.
        /// </summary>
        string GetMasterScheduleDetailList(int MasterScheduleId, LoginDTO LoginDTO);

        string GetMasterSchedulePending(int FirstNumber,
        int MaxResult,
        CriteriaDTO CriteriaDTO,
        LoginDTO LoginDTO,
        bool Count = false);


        string GetMasterScheduleRegister(int FirstNumber,
        int MaxResult,
        CriteriaDTO CriteriaDTO,
        LoginDTO LoginDTO,
        bool Count = false);

        string GetMasterScheduleRequirement(int FirstNumber,
        int MaxResult,
        CriteriaDTO CriteriaDTO,
        LoginDTO LoginDTO,
        bool Count = false);

        bool LoadMasterSchedule(MasterScheduleFilterDTO MasterScheduleFilterDTO, LoginDTO LoginDTO);

        bool SaveMasterScheduleDetailBasedOnQty(List<MasterScheduleWorkBenchDTO> MasterScheduleWorkBenchDTOs, LoginDTO LoginDTO);

        bool DeleteMasterScheduleDetail(int MasterScheduleDetailId, LoginDTO LoginDTO);

        bool DeleteDetails(int MasterScheduleId,LoginDTO LoginDTO);

        string GetMasterScheduleDetails(int MasterScheduleId, LoginDTO LoginDTO);

        string GetMasterScheduleShortageReport(int FirstNumber,
        int MaxResult,
        CriteriaDTO CriteriaDTO,
        LoginDTO LoginDTO,
        bool Count = false);

        /// <summary>
        /// The load is keyed on an MRPId and a Type selector rather than on a
        /// MasterScheduleFilterDTO as LoadMasterSchedule is.
        /// </summary>
        bool LoadMasterScheduleBasedonItemType(int MRPId,int Type,LoginDTO LoginDTO);
        string GetMasterScheduleListReport(int FirstNumber,
        int MaxResult,
        CriteriaDTO CriteriaDTO,
        LoginDTO LoginDTO,
        bool Count = false);
    }
}
