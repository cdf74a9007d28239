namespace Evrenia.MMBLL.JobCard
{
    #region Using Directives
    using System.ServiceModel;
    using Evrenia.FrameworkDAL;
    using Evrenia.FrameworkDAL.DTO;
    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Login;
    using TalraVia.DTO.JobCard;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    #endregion

    #region IJobCardBLL - Interface
    /// <summary>
    /// This is the interface for services on IJobCardBLL.
    /// </summary>
    public interface IJobCardBLL
    {
        /// <summary>
        /// Save JobCard.
        /// </summary>
        /// <param name="JobCardDTO">JobCardDTO for Save</param>
        /// <param name="LoginDTO">User Authentication</param>
        /// <returns>int</returns>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        int Save(JobCardDTO JobCardDTO, LoginDTO LoginDTO);
        
        /// <summary>
        /// Delete JobCard
        /// </summary>
        /// <param name="JobCardId">JobCard deleted On It's ID.</param>
        /// <param name="LoginDTO">User Authentication.</param>
        /// <returns>bool</returns>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        bool Delete(int JobCardId, LoginDTO LoginDTO);

        /// <summary>
        /// Unpaged. Every job card matching the criteria comes back in one string, and failures
        /// surface as the GenericException fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        string GetSelectListJobCard(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Fetches one job card by id, returned as a string. It uses the same fault contract as
        /// Save and Delete.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        string GetJobCard(int JobCardId, LoginDTO LoginDTO);

    }
    #endregion
}
