/*
 * Declares the SKU data-access contract. Every method takes the caller's LoginDTO. List and
 * picklist queries filter by a CriteriaDTO, and generation takes a SKUGenerationDTO and returns a
 * list of SKUDTO.
 */
using TalraVia.DTO.Item;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Collections.Generic;

namespace TalraVia.CustomCode.SKU
{
    /// <summary>
    /// Interface class for SKUDAL
    /// </summary>
    public interface ISKUDAL
    {
        /// <summary>
        /// Get GetSKU List  
        /// </summary>
        /// <returns>List<SKUDTO></returns>
        List<SKUDTO> GetSKUList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Generate SKU
        /// </summary>
        /// <returns>SKU</returns>
        List<SKUDTO> SKUGenerate(SKUGenerationDTO SKUGenerationDTO, LoginDTO LoginDTO);

        /// <summary>
        /// The unpaged picklist query. The next three methods share its return type but add
        /// FirstNumber and MaxResult ahead of the CriteriaDTO.
        /// </summary>
        List<SKUPicklistDTO> GetSKUBasedOnStock(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<SKUPicklistDTO> GetSKUBasedOnStockPagination(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<SKUPicklistDTO> GetSKUPicklistSQL(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<SKUPicklistDTO> GetSkuFromRouting(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
