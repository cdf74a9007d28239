/*
 * Declares the data-access contract for batch number mapping. It covers loads of mappings and of
 * separate entries, and pick lists of lots and of input and output items, each driven by criteria
 * and a login.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.BatchNumberMapping;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.Item;


namespace TalraVia.CustomCode.BatchNumberMapping
{
    public interface IBatchNumberMappingDAL
    {
        List<BatchNumberMappingDTO> LoadBatchNumberMapping(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<SeparateBatchNumberEntryDTO> LoadSeparateBatchNumberEntry(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<LotPicklistinBatchNumberMappingDTO> GetLotSelectListForBatchNumber(CriteriaDTO CriteriaDTO, int FirstNumber, int MaxResult, LoginDTO LoginDTO);
        List<ListItemDTO> OutputItemSelectListinBatchMapping(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<ListItemDTO> InputItemSelectListinBatchMapping(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// Saves a whole list of detail rows in one call and returns a string rather than a bool.
        /// </summary>
        string SaveBatchNumberMapping(List<BatchNumberMappingDetailDTO> BatchNumberMappingDetailDTOs, LoginDTO LoginDTO);
    }
}
