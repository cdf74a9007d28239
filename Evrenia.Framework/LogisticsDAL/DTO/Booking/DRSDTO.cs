using System;

namespace Evrenia.LogisticsDAL.DTO.Booking
{
    /// <summary>
    /// A booking of a delivery run sheet (TBOOKING) in a pick list.
    /// </summary>
    public class DRSDTO
    {
        int bookingid;
        string dsrnumber;
        DateTime bookingdate;
        int biztransactiontypeid;

        public int BookingId { get { return bookingid; } set { bookingid = value; } }
        public string DSRNumber { get { return dsrnumber; } set { dsrnumber = value; } }
        public DateTime BookingDate { get { return bookingdate; } set { bookingdate = value; } }
        public int BizTransactionTypeId { get { return biztransactiontypeid; } set { biztransactiontypeid = value; } }
    }
}
