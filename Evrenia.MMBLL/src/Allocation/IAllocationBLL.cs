using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.Allocation;

namespace Evrenia.MMBLL.Allocation
{
    /// <summary>
    /// Allocation rows of documents: saving them, pending lists and pick lists, and turning a source
    /// document into an MMHead.
    /// </summary>
    public interface IAllocationBLL
    {
        /// <summary>
        /// GenericDal, when passed, lets the save run in the caller's data access scope.
        /// </summary>
        bool AllocationSave(List<AllocationDTO> AllocationDTOs, LoginDTO LoginDTO, int AllocTag = 0, IGenericLazyLoadingFrameDAL GenericDal = null, int Type = 0);
        string GetPending(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetPendingSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetAllocationList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetMMHeadBasedonCombineIndentId(int CombineIndentId, int StoreId, LoginDTO LoginDTO);
        string GetMMHeadBasedonFromAndToIndentId(int CombineIndentId, int FromIndentId, int ToIndentId, int StoreId, LoginDTO LoginDTO);
        /// <summary>
        /// Builds an MMHead from the document Id of entity EntityCode for the store.
        /// </summary>
        string MMHeadObjectConversion(int Id, string EntityCode, int StoreId, LoginDTO LoginDTO, int itemid = 0, bool ISValidationCheck = true);
        string MMHeadObjectConversionWithSourceBizType(int SourceBiztransactionTypeId, int Id, string EntityCode, int StoreId, LoginDTO LoginDTO, int itemid = 0, bool ISValidationCheck = true);
        string GetPendingNewSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetPendingNewListForProductionPlan(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetPendingForContract(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetSupplementaryInvoicePicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// Paged by FirstNumber and MaxResult.
        /// </summary>
        string LoadFromAllocationPicklist(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
