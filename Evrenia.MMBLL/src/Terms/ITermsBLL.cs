/*
 * Declares terms and terms-set operations, with no WCF attributes on any member. TermsSave is the
 * only member that takes a caller-supplied GenericDal, and both saves return int.
 */
using TalraVia.DTO.Terms;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace Evrenia.MMBLL.Terms
{
    public interface ITermsBLL
    {
        int SaveTermsSet(TermsSetDTO TermsSetDTO, LoginDTO LoginDTO);

        string GetSelectListTerms(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string GetSelectListTermsSet(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        int TermsSave(TermsDTO TermsDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
    }
}
