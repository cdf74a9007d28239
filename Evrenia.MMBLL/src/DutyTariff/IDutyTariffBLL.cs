/*
 * Duty tariff upkeep: listing, saving a tariff, saving a tariff version, reading details and
 * deleting.
 */
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.DutyTariff;

namespace Evrenia.MMBLL.DutyTariff
{
    public interface IDutyTariffBLL
    {
        string GetSelectListDutyTariff(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
        int SaveDutyTariffNew(DutyTariffDTO DutyTariffDTO, LoginDTO LoginDTO);//new
        /// <summary>
        /// SameTransaction defaults to null and DutyTariffId to -1, so a version can be saved with
        /// only the DTO and login.
        /// </summary>
        int SaveDutyTariffVersion(DutyTariffVersionDTO DutyTariffVersionDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null, int DutyTariffId = -1);//new
        string GetDutyTariffDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//new
        bool DeleteDutyTariffNew(int DutyTariffId, LoginDTO LoginDTO);//new
    }
}
