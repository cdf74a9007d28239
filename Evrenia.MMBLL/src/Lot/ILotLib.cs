/*
 * Declares the lower-level lot and lot-detail saves, which take untyped object DTO/POCO pairs or a
 * generic DTO. Every member except GetLotIdFromMMdetail requires an explicit
 * IGenericLazyLoadingFrameDAL.
 */
#region Using Directives
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Lot;
#endregion
namespace Evrenia.MMBLL.Lot
{
    public interface ILotLib
    {
        /// <summary>
        /// EntityId comes before LotTag here, while both LotDetailSave overloads take LotTag first,
        /// so positional calls must follow each signature.
        /// </summary>
        int LotSave(object DTO, object POCO, int EntityId, LoginDTO LoginDTO, int LotTag, IGenericLazyLoadingFrameDAL GenericDal);
        bool LotDetailSave(object DTO, object POCO, int LotTag, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
        /// <summary>
        /// T is unconstrained, so any type can be passed, and no separate POCO is supplied.
        /// </summary>
        bool LotDetailSave<T>(T DTO, int LotTag, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
        int GetLotId(LotDTO LotDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);

        int GetLotIdFromMMdetail(LotDTO LotDTO, LoginDTO LoginDTO);
    }
}
