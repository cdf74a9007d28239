#region NameSpaces
using System.ServiceModel;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ItemBrand;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
#endregion

namespace Evrenia.MMBLL.ItemBrand
{
    #region ItemBrandBLL - Interface
    /// <summary>
    /// This is the class by which we will write the business logics for ItemBrand.
    /// </summary>
    public interface IItemBrandBLL
    {
        /// <summary>
        /// GetSelectListItemBrand
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string GetSelectListItemBrand(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// SaveItemBrand
        /// </summary>
        /// <param name="ItemBrandDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns> 
        [OperationContract]
        int SaveItemBrand(ItemBrandDTO ItemBrandDTO, LoginDTO LoginDTO);
    }
    #endregion
}
