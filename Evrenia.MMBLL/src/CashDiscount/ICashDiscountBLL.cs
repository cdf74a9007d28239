/*
 * Cash discount upkeep: list by criteria, save, delete and fetch by id. Save returns an int and
 * delete returns a bool, while the reads return strings.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.CashDiscount;

namespace Evrenia.MMBLL.CashDiscount
{
    public interface ICashDiscountBLL
    {
        string GetSelectListCashDiscount(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
        int SaveCashDiscount(CashDiscountDTO CashDiscountDTO, LoginDTO LoginDTO);//New
        bool DeleteCashDiscount(int CashDiscountId, LoginDTO LoginDTO);//New
        string GetCashDiscount(int CashDiscountId, LoginDTO LoginDTO);//New
    }
}
