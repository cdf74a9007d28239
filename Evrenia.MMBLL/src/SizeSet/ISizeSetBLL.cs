/*
 * Declares size-set operations: selection lists and a condition lookup by SizeSetId return
 * strings, Save returns an int and Delete returns a bool.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.SizeSet;

namespace Evrenia.MMBLL.SizeSet
{
    public interface ISizeSetBLL
	{
		string GetSelectListSizeSet(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

		string GetSizeSetConditionbasedonSizeSet(int SizeSetId, LoginDTO LoginDTO);

		/// <summary>
		/// Save and Delete have generic names, so callers usually hold the interface type to tell
		/// them apart from the same-named members on other interfaces.
		/// </summary>
		int Save(SizeSetDTO SizeSetDTO, LoginDTO LoginDTO);

		bool Delete(int SizeSetId, LoginDTO LoginDTO);

		string GetSelectListSizeSetDetail(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
	}
}
