/*
 * Declares charge data access: a delete by charge id that takes no login and returns a string, and
 * three SQL loads of a charge and its details. The last load also takes store and tariff ids.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.Charge;

namespace TalraVia.CustomCode.Charge
{
    public interface IChargeDAL
    {

        string DeleteChargeDetail(int ChargeId);
        /// <summary>
        /// SameGenericLazy defaults to null; callers may pass an existing
        /// IGenericLazyLoadingFrameDAL instead.
        /// </summary>
        List<ChargeDTO> GetChargeSQL(int ChargeId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameGenericLazy = null);
        List<ChargeDetailDTO> GetChargeDetailsSQL(int ChargeId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameGenericLazy = null);
        List<ChargeDetailDTO> GetChargeDetailsSQLWithStoreAndTarrif(int ChargeId, int StoreId,int TariffId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameGenericLazy = null);
    }
}
