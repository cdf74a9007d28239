/*
 * Declares data-access members for routings. They cover a delete by id, a version picklist, an
 * update taking a version id and a date, a default SKU update, an operation report, and a lookup
 * of version details by routing id and version number.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ReportDTO = TalraVia.DTO.Production;
using TalraVia.DTO.Routing;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.Poco;
using Omu.ValueInjecter;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace TalraVia.CustomCode.Routing
{
    public interface IRoutingDAL
    {
        string DeleteRouting(int RoutingId);
        List<RoutingVersionPicklistDTO> RoutingVersionPicklist(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        /// <summary>
        /// The caller supplies the IGenericLazyLoadingFrameDAL instance and gets a DateTime back
        /// rather than a flag.
        /// </summary>
        DateTime UpdateRoutingVersion(int RoutingVersionId, DateTime ToDate, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
        /// <summary>
        /// DefaultSKUId, ItemId and Type are three ints in a row, so their order is not checked by
        /// type.
        /// </summary>
        bool UpdateDefaultSKU(int DefaultSKUId, int ItemId, int Type, LoginDTO LoginDTO);
        List<TalraVia.DTO.Routing.RoutingVersionOperationReportDTO> GetRoutingVersionOperationReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Version is Int16, so a constant such as 3 converts implicitly, but an int variable needs
        /// an explicit cast to short. Values above 32767 cannot be passed.
        /// </summary>
        IList<RoutingVersionDetail> GetRoutingVersionDetail(int RoutingId, Int16 Version, LoginDTO LoginDTO);
    }
}
