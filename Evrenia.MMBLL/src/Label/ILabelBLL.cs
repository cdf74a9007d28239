using System.ServiceModel;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Label;

using Evrenia.FrameworkDAL.CustomCode.GenericClass;



namespace Evrenia.MMBLL.Label
{
    #region ILabelBLL - Interface
    /// <summary>
    /// This is the class by which we will write the business logics for Label.
    /// </summary>
    public interface ILabelBLL
    {
        #region SaveLabel

        /// <summary>
        /// SaveLabel
        /// </summary>
        /// <param name="LabelDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        int SaveLabel(LabelDTO LabelDTO, LoginDTO LoginDTO);

        #endregion SaveLabel

        #region DeleteLabel
        /// <summary>
        /// DeleteLabel
        /// </summary>
        /// <param name="LabelId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        bool DeleteLabel(int LabelId, LoginDTO LoginDTO);
        #endregion


        #region GetLabelList
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        string GetSelectListLabel(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        #endregion


        #region GetLabel
        /// <summary>
        /// GetLabel
        /// </summary>
        /// <param name="LabelId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        string GetLabel(int LabelId, LoginDTO LoginDTO);
        #endregion

        #region GetLabelDetails
        /// <param name="LabelId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        string GetLabelDetails(int LabelId,LoginDTO LoginDTO);
        #endregion

        #region GetNewCodeNoBasedOnParty
        /// <param name="PartyId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        string GetCodeNoBasedOnParty(int PartyId, LoginDTO LoginDTO);
        #endregion  
    }
    #endregion

}
