namespace Evrenia.MMBLL.ItemTemplatePart {
    #region Using Directives
    using System.ServiceModel;
    using Evrenia.FrameworkDAL;
    using Evrenia.FrameworkDAL.DTO;
    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Login;
    using TalraVia.DTO.ItemTemplate;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    #endregion

    #region IItemTemplatePartBLL - Interface
    /// <summary>
    /// This is the interface for services on IItemTemplatePartBLL.
    /// </summary>
    [ServiceContract]
    public interface IItemTemplatePartBLL {
        /// <summary>
        /// Save ItemTemplatePart.
        /// </summary>
        /// <param name="ItemTemplatePartDTO">ItemTemplatePartDTO for Save</param>
        /// <param name="LoginDTO">User Authentication</param>
        /// <returns>int</returns>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        int Save(ItemTemplatePartDTO ItemTemplatePartDTO, LoginDTO LoginDTO);
        
        /// <summary>
        /// Delete ItemTemplatePart
        /// </summary>
        /// <param name="ItemTemplatePartId">ItemTemplatePart deleted On It's ID.</param>
        /// <param name="LoginDTO">User Authentication.</param>
        /// <returns>bool</returns>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        bool Delete(int ItemTemplatePartId, LoginDTO LoginDTO);
        
        /// <summary>
        /// GetSelectListItemTemplatePart
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        string GetSelectListItemTemplatePart(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);        

        /// <summary>
        /// Fetches one template part by its id and returns it as a string. It keeps the
        /// GenericException fault contract shared by every operation in this interface, so failures
        /// reach callers as that fault type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        string Get(int ItemTemplatePartId, LoginDTO LoginDTO);

    }
    #endregion
}
