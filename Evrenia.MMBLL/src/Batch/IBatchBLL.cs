using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.Batch
{
    /// <summary>
    /// Batches: the pick list.
    /// </summary>
    public interface IBatchBLL
    {
        string GetSelectListBatch(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
