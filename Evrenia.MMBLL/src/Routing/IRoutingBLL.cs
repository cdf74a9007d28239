/*
 * Declares routing operations: saving a RoutingDTO, which returns an int, deleting a version
 * detail, which returns a bool, and string-returning picklists, lookups and a paged operation
 * report.
 */
using System;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Routing;

namespace Evrenia.MMBLL.Routing
{
    public interface IRoutingBLL
    {
        string GetSelectListRouting(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        int RoutingSave(RoutingDTO RoutingDTO, LoginDTO LoginDTO);

        bool DeleteRoutingProcess(int RoutingVesrionDetailId, LoginDTO LoginDTO);

        string RoutingVersionPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string RoutingVersionDetailPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string GetRoutingVersionOperationReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetRoutingVersionDetail(int RoutingVersionId, LoginDTO LoginDTO);
        string GetRouting(int RoutingId, LoginDTO LoginDTO);

		/// <summary>
		/// FromDate is an Int64, not a DateTime, so callers must pass the date in the numeric form
		/// that the implementation expects.
		/// </summary>
		string OpenWorkOrderBasedonItemandRoutingDate(int ItemId, Int64 FromDate, LoginDTO LoginDTO);
	}
}
