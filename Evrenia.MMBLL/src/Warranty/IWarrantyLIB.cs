/*
 * Declares one shared warranty save that takes ItemIds as a single string, the source DTO as
 * object, an EntityId and a WarrantyTag.
 */
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace Evrenia.MMBLL.Warranty
{
    public interface IWarrantyLIB
    {
        bool WarrantySave(string ItemIds, object DTO, int EntityId, int WarrantyTag, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);

    }
}
