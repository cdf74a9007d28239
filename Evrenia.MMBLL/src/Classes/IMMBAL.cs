/*
 * Two item-group queries, for stock and for import. Each is driven by its own criteria type and
 * returns a typed DTO list rather than a string.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Criteria;
using TalraVia.DTO.ItemGroup;

namespace Evrenia.MMBLL.Classes
{
    public interface IMMBAL
    {
        List<ItemGroupStockDTO> GetItemStock(ItemGroupStockCriteria ItemGroupStockCriteria, LoginDTO LoginDTO);		//new
        List<ItemGroupImportDTO> GetItemImport(ItemGroupImportCriteria ItemImportCriteria, LoginDTO LoginDTO);		//new
    }
}
