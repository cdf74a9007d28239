/*
 * Declares the data-access contract for allocations. List members take a CriteriaDTO filter and
 * the caller's LoginDTO and return allocation DTOs, while lookup members return Poco.Allocation
 * entities for header, object, process and nature keys. Delete and update members take numeric
 * keys and return a string.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq.Expressions;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

using TalraVia.DTO.Allocation;
using TalraVia.DTO.MMHead;
using TalraVia.Poco;

namespace TalraVia.CustomCode.Allocation
{
    public interface IAllocationDAL
    {
        string DeleteAllocationDetails(int BizTransactionTypeId, int ObjectHeaderTypeId, int ObjectHeaderId);
        List<AllocationDTO> GetPending(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<AllocationDTO> GetAllocationList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string UpdateAllocationQuantity(int BizTransactionTypeId, int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectTypeId, int ObjectId, double Quantity);
        /// <summary>
        /// Unlike UpdateAllocationQuantity, this takes both a new and an old business transaction
        /// type id, alongside the same header and object keys and quantity.
        /// </summary>
        string UpdateAllocationQuantityNew(int NewBizTransactionTypeId, int OldBizTransactionTypeId, int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectTypeId, int ObjectId, double Quantity);

        IList<Poco.Allocation> GetAllocation(int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectTypeId, int ObjectId, int ProcessId, int Nature, LoginDTO LoginDTO);
        /// <summary>
        /// Takes the same six keys as GetAllocation, but as strings instead of ints.
        /// </summary>
        IList<Poco.Allocation> GetAllocationNew(string ObjectHeaderTypeId, string ObjectHeaderId, string ObjectTypeId, string ObjectId, string ProcessId, string Nature, LoginDTO LoginDTO);
        List<AllocationNewDTO> GetPendingNew(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string DeleteProductionPlanWithAllocation(int ObjectHeaderTypeId, int ObjectHeaderId);

        List<AllocationNewDTO> GetPendingNewListForProductionPlan(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        IList<Poco.Allocation> GetWorkOrderAmendmentAllocation(int BIZTransactionTypeId, int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectTypeId, int ObjectId, LoginDTO LoginDTO);
        List<AllocationNewDTO> GetPendingForContract(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<RateDifferenceDTO> GetSupplementaryInvoicePicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// The only member of this interface that takes a paging window, FirstNumber and MaxResult.
        /// </summary>
        List<AllocationNewDTO> LoadFromAllocationPicklist(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
