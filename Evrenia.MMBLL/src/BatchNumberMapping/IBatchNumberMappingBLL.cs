using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.BatchNumberMapping;

namespace Evrenia.MMBLL.BatchNumberMapping
{
    /// <summary>
    /// Mapping of batch numbers to lots, separate batch number entry and their pick lists.
    /// </summary>
    public interface IBatchNumberMappingBLL
    {
        string LoadBatchNumberMapping(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string LoadSeparateBatchNumberEntry(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        bool SaveBatchNumberMapping(List<BatchNumberMappingDetailDTO> BatchNumberMappingDetailDTOs, LoginDTO LoginDTO);
        string SaveSeparateBatchNumber(List<SeparateBatchNumberEntryDTO> SeparateBatchNumberEntryDTOs, LoginDTO LoginDTO);
        /// <summary>
        /// Paged by FirstNumber and MaxResult; IsCount returns the count instead of the rows.
        /// </summary>
        string LotSelectListforBatchNumberMapping(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);
        string OutputItemSelectListinBatchMapping(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string InputItemSelectListinBatchMapping(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
