namespace TalraVia.CustomCode.MasterSchedule
{
    #region USING DIRECTIVES

    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.SqlClient;

    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Login;
    using TalraVia.DTO.MasterSchedule;
    using System;
    using TalraVia.Poco;
    #endregion

    /// <summary>
    /// Inteface for MasterSchedule Master DAL.
    /// </summary>
    public interface IMasterScheduleDAL
    {
        /// <summary>
        /// Gets The Master Schedule Detail List
        /// </summary>
        /// <param name="MasterScheduleId">Returns MasterScheduleId.</param>
        /// <param name="FromDate">Returns FromDate.</param>
        /// <param name="ToDate">Returns ToDate.</param>
        /// <param name="LoginDTO">Returns LoginDTO.</param>
        /// <returns>Returns List MasterScheduleDetailDTO.</returns>
        List<MasterScheduleDetailDTO> GetMasterScheduleDetailList(int MasterScheduleId, DateTime FromDate, DateTime ToDate, LoginDTO LoginDTO);

        /// <summary>
        /// Overload with a date window and a run type and level; the other overload groups the same
        /// schedule without dates.
        /// </summary>
        List<MasterScheduleMRPDTO> GetMasterScheduleDetailGrouping(int MasterScheduleId, DateTime FromDate, DateTime ToDate, int TypeofRun, int Level, LoginDTO LoginDTO);

        /// <summary>
        /// Gets The MasterScheduleMRP List
        /// </summary>
        /// <param name="MasterScheduleId">Returns MasterScheduleId.</param>
        /// <param name="LoginDTO">Returns LoginDTO.</param>
        /// <returns>Returns List MasterScheduleMRPDTO.</returns>
        List<MasterScheduleMRPDTO> GetMasterScheduleDetailGrouping(int MasterScheduleId, int TypeOfRun, int Level, LoginDTO LoginDTO);



        /// <summary>
        /// Returns the deepest low-level code, which bounds how many BOM levels a planning run has
        /// to walk.
        /// </summary>
        List<MasterScheduleMRPDTO> GetMaxLowLevelCode(LoginDTO LoginDTO);


        /// <summary>
        /// Deletes The MasterScheduleDetail
        /// </summary>
        /// <param name="MasterScheduleId">Returns MasterScheduleId.</param>
        string DeleteMasterScheduleDetail(int MasterScheduleId);

        /// <summary>
        /// Deletes from MasterScheduleDetail.
        /// </summary>
        /// <param name="MasterScheduleId">Returns Master Schedule Id.</param>
        /// <param name="ItemId">Returns Item Id.</param>
        /// <param name="SKUId">Returns SKU Id.</param>
        bool DeleteMasterScheduleDetails(int MasterScheduleId, int ItemId, int SKUId,LoginDTO LoginDTO);

        /// <summary>
        /// Gets The MasterScheduleDetail.
        /// </summary>
        /// <param name="MasterScheduleId">Returns the condition parameter MasterScheduleId.</param>
        /// <returns>Returns List MasterScheduleDetailDTO.</returns>
        List<MasterScheduleDetailDTO> MasterScheduleDetailGet(int MasterScheduleId, LoginDTO LoginDTO);

        /// <summary>
        /// Gets The MasterSchedule Pending List.
        /// </summary>
        /// <param name="FirstNumber">Returns Record Start Index Value For Paging.</param>
        /// <param name="MaxResult">Returns Maximum Number Of Records To Be Fetched For Paging.</param>
        /// <param name="CriteriaDTO">Returns Filters (Where Condition).</param>
        /// <param name="LoginDTO">Returns LoginDTO.</param>
        /// <param name="Count">Returns bool value to Enable or Disable Count Flag.</param>
        /// <returns>Returns List MasterSchedulePendingAndRegisterDTO.</returns>
        List<MasterSchedulePendingAndRegisterDTO> GetMasterSchedulePending(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);


        /// <summary>
        /// Gets The MasterSchedule Register List.
        /// </summary>
        /// <param name="FirstNumber">Returns Record Start Index Value For Paging.</param>
        /// <param name="MaxResult">Returns Maximum Number Of Records To Be Fetched For Paging.</param>
        /// <param name="CriteriaDTO">Returns Filters (Where Condition).</param>
        /// <param name="LoginDTO">Returns LoginDTO.</param>
        /// <param name="Count">Returns bool value to Enable or Disable Count Flag.</param>
        /// <returns>Returns List MasterSchedulePendingAndRegisterDTO.</returns>
        List<MasterSchedulePendingAndRegisterDTO> GetMasterScheduleRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);


        ///<summary>
        /// Gets The MasterScheduleRequirement List.
        ///</summary>
        ///<param name="FirstNumber">Returns Record Start Index Value For Paging.</param>
        ///<param name="MaxResult">Returns Maximum Number Of Records To Be Fetched For Paging.</param>
        ///<param name="CriteriaDTO">Returns Filters (Where Condition).</param>
        ///<param name="LoginDTO">Returns LoginDTO.</param>
        ///<param name="Count">Returns bool value to Enable or Disable Count Flag.</param>
        ///<returns>Returns List MasterScheduleRequirementDTO.</returns>
        List<MasterScheduleRequirementDTO> GetMasterScheduleRequirement(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Returns entity rows rather than DTOs, so callers see the persisted MasterScheduleDetail
        /// shape.
        /// </summary>
        IList<MasterScheduleDetail> GetMasterScheduleList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Returns a bool, where DeleteMasterScheduleDetail returns a string; callers should check
        /// whichever result the overload gives.
        /// </summary>
        bool DeleteDetails(int MasterScheduleId, LoginDTO LoginDTO);

        /// <summary>
        /// Takes the signed-in user, where MasterScheduleDetailGet also does, though both are keyed
        /// only by the schedule id.
        /// </summary>
        List<MasterScheduleDetailsDTO> GetMasterScheduleDetails(int MasterScheduleId, LoginDTO LoginDTO);

        /// <summary>
        /// Paged like the other reports: FirstNumber is the start index, MaxResult the page size,
        /// and Count asks for the total instead.
        /// </summary>
        List<MasterScheduleShortageReportDTO> GetMasterScheduleShortageReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Same paging and count convention as the pending and register lists above.
        /// </summary>
        List<MasterScheduleListReportDTO> GetMasterScheduleListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);


    }
}
