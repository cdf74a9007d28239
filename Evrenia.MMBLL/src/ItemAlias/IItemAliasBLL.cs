/*
 * Declares the item alias service operations: a batch save of alias rows, a delete of one alias
 * row by its id, a read of one item's aliases, and a paged, criteria-filtered select list.
 */
#region NameSpaces
using System.Collections.Generic;
using System.ServiceModel;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ItemAlias;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;


#endregion

namespace Evrenia.MMBLL.ItemAlias
{
    #region Itembll - Interface
    /// <summary>
    /// This is the class by which we will write the business logics for Item.
    /// </summary>
    public interface IItemAliasBLL
    {
        #region ItemAliasSave
        /// <summary>
        /// GenericDal defaults to null, so a caller may either pass its own data-access object or
        /// leave it out.
        /// </summary>
        [OperationContract]
        bool ItemAliasSave(List<ItemAliasDTO> ItemAliasDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null);
        #endregion ItemAliasSave
        #region DeleteItemAliasRowWise
        [OperationContract]
        bool DeleteItemAliasRowWise(int ItemAliasId, LoginDTO LoginDTO);
        #endregion
        #region GetItemAliasList
        [OperationContract]
        string GetItemAliasList(int ItemId, LoginDTO LoginDTO);
        #endregion GetItemAliasList

        #region ItemAliasSelectList
        /// <summary>
        /// Paged by FirstNumber and MaxResult and filtered by CriteriaDTO, and like the other reads
        /// it returns a string.
        /// </summary>
        [OperationContract]
        string ItemAliasSelectList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        #endregion ItemAliasSelectList

    }
    #endregion
}
