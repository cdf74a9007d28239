/*
 * Declares scheme operations: list and lookup return strings, save returns an int, delete returns
 * a bool, and two criteria-based queries return strings.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Scheme;

namespace Evrenia.MMBLL.Scheme
{
	public interface ISchemeBLL
	{
		string GetSelectListScheme(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

		string GetScheme(int SchemeId, LoginDTO LoginDTO);

		/// <summary>
		/// Returns an int, while DeleteScheme returns a bool.
		/// </summary>
		int SaveScheme(SchemeDTO SchemeDTO, LoginDTO LoginDTO);

		bool DeleteScheme(int SchemeId, LoginDTO LoginDTO);

		string GetSchemeDetailsForInventory(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

		string GetLensFrameItemPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
	}
}
