/*
 * MaterialGrade offers save, fetch by id, delete and a select list paged by FirstNumber and
 * MaxResult. Every method, save and delete included, returns a string.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MaterialGrade;

namespace Evrenia.MMBLL.MaterialGrade
{
    public interface IMaterialGradeBLL
    {
        string SaveMaterialGrade(MaterialGradeDTO MaterialGradeDTO, LoginDTO LoginDTO);

        string GetMaterialGrade(int MaterialGradeId, LoginDTO LoginDTO);

        string DeleteMaterialGrade(int MaterialGradeId, LoginDTO LoginDTO);

        string GetSelectListMaterialGrade(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
