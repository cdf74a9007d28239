/*
 * Certification type upkeep: save, fetch and delete by id, and a paged list. All four methods
 * return a string, delete and save included, so outcomes come back as text.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.CertificationType;
namespace Evrenia.MMBLL.CertificationType
{
    public interface ICertificationTypeBLL
    {
        string SaveCertificationType(CertificationTypeDTO CertificationTypeDTO, LoginDTO LoginDTO);//New
        string GetCertificationType(int CertificationTypeId, LoginDTO LoginDTO);//New
        string DeleteCertificationType(int CertificationTypeId, LoginDTO LoginDTO);//New
        string GetSelectListCertificationType(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
    }
}
