/*
 * Declares operations that save and read item reasons: a general save taking untyped DTO and POCO
 * objects, saves for MM heads and inspections, and a read by object header type and id.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ItemReason;
using TalraVia.Poco;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Inspection;


namespace Evrenia.MMBLL.ItemReason
{
    #region IItemReasonLIB - Interface
    /// <summary>
    /// This is the class by which we will write the business logics for ItemReason.
    /// </summary>
    public interface IItemReasonLIB
    {
        /// <summary>
        /// DTO and POCO are typed as object, so the compiler does not check what is passed, and
        /// none of the saves gives GenericDal a default.
        /// </summary>
        [OperationContract]
        bool ItemReasonFormAndSave(object DTO, object POCO, int ITReasonTag, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
        
        /// <summary>
        /// Returns typed ItemReason entities, not a string.
        /// </summary>
        [OperationContract]
        IList<TalraVia.Poco.ItemReason> GetItemReason(int ObjectHeaderTypeId, int ObjectHeaderId, LoginDTO LoginDTO);

        [OperationContract]
        bool ItemReasonSaveForMM(MMHeadDTO MMHeadDTO, int AllocTag, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);

        #region SaveItemReasonForInspection
        /// <summary>
        /// Save item reason for inspection
        /// </summary>
        /// <param name="InspectionDTO"></param>
        /// <returns></returns>
        [OperationContract]
        bool ItemReasonSaveForInspection(InspectionDTO InspectionDTO, int AllocTag, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
        #endregion
    }
    #endregion
}
