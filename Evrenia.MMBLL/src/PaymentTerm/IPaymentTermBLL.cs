/*
 * Declares save, delete and criteria lookup: Save takes a PaymentTermDTO and returns an int, and
 * Delete takes an int PaymentTermId and returns a bool.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.PaymentTerm;

namespace Evrenia.MMBLL.PaymentTerm
{
    public interface IPaymentTermBLL
    {
        #region Save Method

        int Save(PaymentTermDTO PaymentTermDTO, LoginDTO LoginDTO);

        #endregion

        #region Delete Method

        bool Delete(int PaymentTermId, LoginDTO LoginDTO);

        #endregion

        #region Select List Method
        string GetSelectListPaymentTerm(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        #endregion
    }
}
