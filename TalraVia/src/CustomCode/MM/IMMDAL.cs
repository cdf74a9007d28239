/*
 * Declares item group stock and import reads, each filtered by its own typed criteria class from
 * TalraVia.Criteria instead of a CriteriaDTO.
 */
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Criteria;
using TalraVia.DTO.ItemGroup;
using System.Collections.Generic;

namespace TalraVia.CustomCode.MM
{
    public interface IMMDAL
    {
        List<ItemGroupStockDTO> GetItemStock(ItemGroupStockCriteria ItemGroupStockCriteria, LoginDTO LoginDTO);

        List<ItemGroupImportDTO> GetItemImport(ItemGroupImportCriteria ItemGroupImportCriteria, LoginDTO LoginDTO);
    }
}
