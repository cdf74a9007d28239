/*
 * Carries one row of the unbilled-trip list that GETTripForReceivablesPayablesForMMPosting
 * returns: the trip reference text, the party and its branch, and the amount, each as a plain
 * get/set property with no checks.
 */
using System;

namespace Evrenia.LogisticsDAL.DTO.BookingRegister
{
    /// <summary>
    /// A trip still to be billed: its party and amount.
    /// </summary>
    public class TripWorkSheetReportDTO
    {
        string tripids;
        int partyid;
        int partybranchid;
        double totalamount;

        public string TripIds { get { return tripids; } set { tripids = value; } }
        public int PartyId { get { return partyid; } set { partyid = value; } }
        public int PartyBranchId { get { return partybranchid; } set { partybranchid = value; } }
        public double TotalAmount { get { return totalamount; } set { totalamount = value; } }
    }
}
