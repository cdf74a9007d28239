#region NameSpaces
using System.ServiceModel;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ItemCategory;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
#endregion

namespace Evrenia.MMBLL.ItemCategory
{
    #region ItemCategoryBLL - Interface
    /// <summary>
    /// This is the class by which we will write the business logics for ItemCategory.
    /// </summary>
    public interface IItemCategoryBLL
    {

        /// <summary>
        /// GetSelectListItemCategory
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string GetSelectListItemCategory(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        


        /// <summary>
        /// SaveItemCategory
        /// </summary>
        /// <param name="ItemCategoryDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns> 
        [OperationContract]
        int SaveItemCategory(ItemCategoryDTO ItemCategoryDTO, LoginDTO LoginDTO);
    }
    #endregion
}
