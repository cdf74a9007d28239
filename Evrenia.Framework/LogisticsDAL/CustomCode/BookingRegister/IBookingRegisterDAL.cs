using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.LogisticsDAL.DTO.BookingRegister;

namespace Evrenia.LogisticsDAL.CustomCode.BookingRegister
{
    /// <summary>
    /// Registers of bookings and trips.
    /// </summary>
    public interface IBookingRegisterDAL
    {
        /// <summary>
        /// The trips (TTRIP) not yet billed to or by their party, of the receivable or payable
        /// side asked (RecPayableLock) and dated up to the billing date (BillingDate), one row a
        /// trip with its party and amount.
        /// </summary>
        List<TripWorkSheetReportDTO> GETTripForReceivablesPayablesForMMPosting(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
