namespace Evrenia.MMBLL.ItemTemplateBOM {
    #region Using Directives
    using System.ServiceModel;
    using Evrenia.FrameworkDAL;
    using Evrenia.FrameworkDAL.DTO;
    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Login;
    using TalraVia.DTO.ItemTemplate;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    #endregion

    #region IItemTemplateBOMBLL - Interface
    /// <summary>
    /// This is the interface for services on IItemTemplateBOMBLL.
    /// </summary>
    [ServiceContract]
    public interface IItemTemplateBOMBLL {
        /// <summary>
        /// Save ItemTemplateBOM.
        /// </summary>
        /// <param name="ItemTemplateBOMDTO">ItemTemplateBOMDTO for Save</param>
        /// <param name="LoginDTO">User Authentication</param>
        /// <returns>int</returns>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        int Save(ItemTemplateBOMDTO ItemTemplateBOMDTO, LoginDTO LoginDTO);
        
        /// <summary>
        /// Delete ItemTemplateBOM
        /// </summary>
        /// <param name="ItemTemplateBOMId">ItemTemplateBOM deleted On It's ID.</param>
        /// <param name="LoginDTO">User Authentication.</param>
        /// <returns>bool</returns>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        bool Delete(int ItemTemplateBOMId, LoginDTO LoginDTO);
        
        /// <summary>
        /// GetSelectListItemTemplateBOM
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        string GetSelectListItemTemplateBOM(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
    #endregion
}
