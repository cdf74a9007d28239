/*
 * Declares one discount lookup that takes an OuId as a separate argument beside the criteria and
 * login.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.DiscountPrice;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace TalraVia.CustomCode.DiscountPrice
{
    public interface IDiscountPriceDAL
    {
        List<DiscountPriceFilterDTO> GetDiscount(int OuId, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }

}
