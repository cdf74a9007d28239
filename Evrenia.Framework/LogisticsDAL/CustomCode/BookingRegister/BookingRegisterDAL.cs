/*
 * Lists trips for receivables and payables posting, a page at a time. The criteria mapped to the
 * receivable-payable flag and to OUId go through the common function; a BillingDate criterion is
 * applied here instead, as an exclusive upper bound on trip date, before the paged query runs.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.LogisticsDAL.DTO.BookingRegister;

namespace Evrenia.LogisticsDAL.CustomCode.BookingRegister
{
    /// <summary>
    /// Registers of bookings and trips (TTRIP).
    /// </summary>
    public class BookingRegisterDAL : IBookingRegisterDAL
    {
        public List<TripWorkSheetReportDTO> GETTripForReceivablesPayablesForMMPosting(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL Generic = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                // BillingDate is an upper bound whatever the operation given: trips up to that day.
                string Sql = CommonFunction.ApplyCriteria(@"SELECT CAST(t.TRIPID AS VARCHAR) AS TripIds, t.PARTYID AS PartyId, t.PARTYBRANCHID AS PartyBranchId,
                    t.TOTALAMOUNT AS TotalAmount FROM TTRIP t WHERE t.MMHEADID = -1 AND t.STATUS = 1",
                    new string[,] { { "RecPayableLock", "t.RECEIVABLEPAYABLE" }, { "OUId", "t.OUID" } }, CriteriaDTO, LoginDTO);
                // The scan runs after ApplyCriteria, so the date condition is appended to the SQL
                // it returned; a null CriteriaDTO skips the scan.
                foreach (SectionCriteriaDTO Section in CriteriaDTO == null ? new List<SectionCriteriaDTO>() : CriteriaDTO.SectionCriteriaList)
                {
                    foreach (AttributesCriteriaDTO Attribute in Section.AttributesCriteriaList)
                    {
                        // BillingDate is matched in any letter case, and one condition is added
                        // for each such attribute in any section.
                        if (string.Equals(Attribute.FieldName, "BillingDate", StringComparison.OrdinalIgnoreCase))
                        {
                            Sql = Sql + " AND t.TRIPDATE < :billingdate";
                            // The time of day is dropped and one day is added, so a BillingDate of
                            // day D at 14:30 gives TRIPDATE < 'D+1', which keeps every trip on D
                            // whatever its time.
                            Sql = CommonFunction.ChangedByNamedParam(Sql, new[] { "billingdate" }, new object[] { "'" + Convert.ToDateTime(Attribute.FieldValue).Date.AddDays(1).ToString("yyyy-MM-dd") + "'" });
                        }
                    }
                }
                Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Ordering by party, then by trip, gives a fixed order, so the FirstNumber and
                // MaxResult window picks the same rows for the same data.
                return Generic.ExceuteSelectQuery<TripWorkSheetReportDTO>(Sql + " ORDER BY t.PARTYID, t.TRIPID", LoginDTO, FirstNumber, MaxResult);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (Generic != null)
                {
                    Generic.CloseConnection();
                }
            }
        }
    }
}
