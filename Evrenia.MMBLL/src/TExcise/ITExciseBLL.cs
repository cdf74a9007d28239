/*
 * Follows the supply group shape, a paged select list with IsCount, but its save returns an int
 * instead of a string.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.TExcise;
using System.ServiceModel;

namespace Evrenia.MMBLL.TExcise
{
    public interface ITExciseBLL
    {
        [OperationContract]
        string GetSelectListTExcise(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);

        [OperationContract]
        int SaveTExcise(TExciseDTO TExciseDTO, LoginDTO LoginDTO);
    }
}
