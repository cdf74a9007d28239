using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.LogisticsDAL.DTO.Booking;

namespace Evrenia.LogisticsDAL.CustomCode.Booking
{
    /// <summary>
    /// Reads of the bookings (TBOOKING).
    /// </summary>
    public interface IBookingDAL
    {
        /// <summary>
        /// The bookings matching the criteria (BookingId, DSRNumber, BizTransactionTypeId).
        /// </summary>
        List<DRSDTO> BookingPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
