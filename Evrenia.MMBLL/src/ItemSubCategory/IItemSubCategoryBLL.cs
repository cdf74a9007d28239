#region NameSpaces
using System.ServiceModel;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ItemSubCategory;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
#endregion

namespace Evrenia.MMBLL.ItemSubCategory
{
    #region ItemSubCategoryBLL - Interface
    /// <summary>
    /// This is the class by which we will write the business logics for ItemSubCategory.
    /// </summary>
    public interface IItemSubCategoryBLL
    {
        /// <summary>
        /// GetSelectListItemSubCategory
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string GetSelectListItemSubCategory(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// SaveItemSubCategory
        /// </summary>
        /// <param name="ItemSubCategoryDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns> 
        [OperationContract]
        int SaveItemSubCategory(ItemSubCategoryDTO ItemSubCategoryDTO, LoginDTO LoginDTO);
    }
    #endregion

}
