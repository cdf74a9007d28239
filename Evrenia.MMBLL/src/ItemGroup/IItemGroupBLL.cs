#region NameSpaces
using System.ServiceModel;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ItemGroup;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
#endregion

namespace Evrenia.MMBLL.ItemGroup
{
    #region ItemGroupBLL - Interface
    /// <summary>
    /// This is the class by which we will write the business logics for ItemGroup.
    /// </summary>
    public interface IItemGroupBLL
    {

        /// <summary>
        /// GetSelectListItemGroup
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string GetSelectListItemGroup(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        
        /// <summary>
        /// Returns the groups as a tree, serialized into a string and filtered by the criteria.
        /// </summary>
        [OperationContract]
        string GetItemGroupTree(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Save ItemGroup
        /// </summary>
        /// <param name="ItemGroupDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        int SaveItemGroup(ItemGroupDTO ItemGroupDTO, LoginDTO LoginDTO);
    }

    #endregion
}
