using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.AttachmentFile;
using Evrenia.FrameworkDAL.CustomCode.Auth;
using Evrenia.FrameworkDAL.CustomCode.BizTransaction;
using Evrenia.FrameworkDAL.CustomCode.EntityAssociation;
using Evrenia.FrameworkDAL.CustomCode.Logs;
using Evrenia.FrameworkDAL.CustomCode.Object;
using Evrenia.FrameworkDAL.CustomCode.ServiceAudit;
using Evrenia.FrameworkDAL.DTO.Attachment;
using Evrenia.FrameworkDAL.DTO.Audit;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.EntityAssociation;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.OptimisticLock;
using TalraVia.DTO.PriceList;
using TalraVia.Poco;

namespace TalraVia.CustomCode.PriceList
{
    public interface IPriceListDAL
    {
        /// <summary>
        /// Takes a long id, while other deletes in this layer take an int.
        /// </summary>
        string DeletePriceList(long PriceListId);

        List<PriceListVersionPicklistDTO> PriceListVersionPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// Paged like the other reports, and Count asks for the total rows.
        /// </summary>
        List<SalesPriceListReportDTO> GetSalesPriceListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Returns price list rows that hold MRP values matching the criteria.
        /// </summary>
        IList<PriceListDTO> GetDynamicMRPFromPriceList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
