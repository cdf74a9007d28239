/*
 * Charge upkeep: save with an int result, delete of a charge or of a single charge detail by id,
 * and list lookups for charges and charge elements.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Charge;

namespace Evrenia.MMBLL.Charge
{
    public interface IChargeBLL
    {
        int Save(ChargeDTO ChargeDTO, LoginDTO LoginDTO);//New
        bool Delete(int ChargeId, LoginDTO LoginDTO);//New
        string GetSelectListCharge(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
        string GetSelectListChargeElement(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
        bool DeleteChargeDetail(int ChargeDetailId, LoginDTO LoginDTO);//New
        string GetCharges(int ChargeId, LoginDTO LoginDTO);//New
        /// <summary>
        /// Get takes a charge element id, while GetCharges takes a charge id.
        /// </summary>
        string Get(int ChargeElementId, LoginDTO LoginDTO);//New
    }
}
