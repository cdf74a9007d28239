/*
 * Loads discounts for an OuId plus criteria, and saves a list of discount prices with a bool
 * result.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.DiscountPrice;
using System.Collections.Generic;
namespace Evrenia.MMBLL.DiscountPrice
{
    public interface IDiscountPriceBLL
    {
        string LoadDiscount(int OuId, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
        bool SaveDiscount(List<DiscountPriceDTO> DiscountPriceDTOs, LoginDTO LoginDTO);//New
    }
}
