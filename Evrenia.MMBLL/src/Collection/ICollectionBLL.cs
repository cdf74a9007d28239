/*
 * Collection operations: criteria list, save, fetch by id, delete by id, and a paged detail
 * report.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Collection;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace Evrenia.MMBLL.Collection
{
    public interface ICollectionBLL
    {
        string GetSelectListCollection(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// SameTransaction defaults to null. Passing an IGenericLazyLoadingFrameDAL hands the save
        /// a data access object the caller already holds.
        /// </summary>
        string SaveCollection(CollectionDTO CollectionDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null);
        string GetCollection(int CollectionId, LoginDTO LoginDTO);
        bool DeleteCollection(int CollectionId, LoginDTO LoginDTO);
        string GetCollectionDetailReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
