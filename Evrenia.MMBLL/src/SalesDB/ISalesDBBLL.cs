/*
 * Declares one operation that returns the sales summary dashboard as a string for the given
 * criteria and login.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.SalesDB
{
	public interface ISalesDBBLL
	{
		string GetSalesSummaryDashboard(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
