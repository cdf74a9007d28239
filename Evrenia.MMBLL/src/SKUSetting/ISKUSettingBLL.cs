/*
 * Declares the SKU-setting contract: a paged selection list with an optional IsCount flag, and a
 * save that returns a string.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.SKUSetting;

namespace Evrenia.MMBLL.SKUSetting
{
	public interface ISKUSettingBLL
	{
		string GetSelectListSKUSetting(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);

		string SaveSKUSetting(SKUSettingDTO SKUSettingDTO,LoginDTO LoginDTO);
	}
}
