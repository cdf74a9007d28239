using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Production;

namespace Evrenia.MMBLL.Allocation
{
    /// <summary>
    /// Turns a saved document (DTO and POCO) into allocation rows and saves them through AllocationBLL.
    /// </summary>
    public interface IAllocationLib
    {
        /// <summary>
        /// AllocTag is the document status; EntityId names the document's entity.
        /// </summary>
        bool AllocationSave(object DTO, object POCO, int AllocTag, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
        /// <summary>
        /// Same as AllocationSave for a document whose DTO alone carries the allocation data.
        /// </summary>
        bool AllocationSave<T>(T DTO, int AllocTag, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
        bool WorkOrderAllocationSave(object DTO, object POCO, int AllocTag, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, int Count);
        /// <summary>
        /// PreviousProcess tells whether the production follows a previous process ("NP" when not).
        /// </summary>
        bool ProductionAllocationSave(object DTO, object POCO, int AllocTag, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, IList<ProductionPreviousProcessDTO> ProductionPreviousProcessDTOs = null, string PreviousProcess = "NP");
        bool ProductionAllocationSaveNew(object DTO, object POCO, int AllocTag, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, IList<ProductionPreviousProcessDTO> ProductionPreviousProcessDTOs = null, string PreviousProcess = "NP");
    }
}
