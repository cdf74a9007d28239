using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.AdminDAL.CustomeCode.EWay
{
    /// <summary>
    /// E-way bills: the permit for moving the goods of a document, from the tax service.
    /// </summary>
    public interface IEWayDAL
    {
        /// <summary>
        /// Asks the e-way bill service (setting EWayServiceUrl) for a bill for the document named
        /// by the DocumentId criterion and stores its number on the document (TMMHEAD.EBNUMBER).
        /// A document that has one is not sent again. Returns the bill number.
        /// </summary>
        string EwayBillOffline(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
