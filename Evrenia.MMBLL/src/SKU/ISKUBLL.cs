/*
 * Declares SKU operations. Listing returns typed SKUDTO objects, while selection, generation,
 * stock-based lookup and item-code lookup return strings.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Item;

namespace Evrenia.MMBLL.SKU
{
	public interface ISKUBLL
	{
		/// <summary>
		/// DTO defaults to null and EntityId to 0, so a call with only a LoginDTO is valid. This is
		/// the only member here that returns a typed list.
		/// </summary>
		List<SKUDTO> GetSKUList(LoginDTO LoginDTO, object DTO = null, int EntityId = 0);

		/// <summary>
		/// The optional flag is named IsCount here, not Count, so callers who use named arguments
		/// must use that spelling.
		/// </summary>
		string GetSelectListSKU(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);

		string GenerateSKU(SKUGenerationDTO SKUGenerationDTO, LoginDTO LoginDTO);

		bool SaveBulkSKU(List<SKUDTO> SKUDTOs, LoginDTO LoginDTO);

		string GetSKUBasedOnStock(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

		string ItemCodeBasedOnSkuName(SKUDTO SKUDTO, LoginDTO LoginDTO);
	}
}
