/*
 * Returns bookings for a picklist. It strips SQL quotes from text criteria, has the common
 * function add the criteria to a fixed select over TBOOKING, then runs the query ordered by
 * booking id into DRSDTO rows, opening the connection only after the SQL is built.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.LogisticsDAL.DTO.Booking;

namespace Evrenia.LogisticsDAL.CustomCode.Booking
{
    /// <summary>
    /// Reads of the bookings (TBOOKING).
    /// </summary>
    public class BookingDAL : IBookingDAL
    {
        public List<DRSDTO> BookingPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL Generic = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                // Callers may give a text value already in SQL quotes ('DRS-1'); the quotes go, as
                // the value is quoted when it is applied.
                foreach (SectionCriteriaDTO Section in CriteriaDTO == null ? new List<SectionCriteriaDTO>() : CriteriaDTO.SectionCriteriaList)
                {
                    // The strip rewrites the caller's CriteriaDTO in place, so the same object
                    // passed again already holds the unquoted values.
                    foreach (AttributesCriteriaDTO Attribute in Section.AttributesCriteriaList)
                    {
                        string Text = Attribute.FieldValue as string;
                        // The length check keeps a lone quote, which both starts and ends with a
                        // quote, from reaching Substring(1, -1), which would throw.
                        if (Text != null && Text.Length >= 2 && Text.StartsWith("'") && Text.EndsWith("'"))
                        {
                            // The outer quotes go and doubled quotes collapse: 'DRS''1' becomes
                            // DRS'1.
                            Attribute.FieldValue = Text.Substring(1, Text.Length - 2).Replace("''", "'");
                        }
                    }
                }
                // Each row pairs a criterion name callers use with the SQL column it filters;
                // WHERE 1 = 1 keeps the statement valid when no criterion applies.
                string Sql = CommonFunction.ApplyCriteria(@"SELECT b.BOOKINGID AS BookingId, b.DSRNUMBER AS DSRNumber, b.BOOKINGDATE AS BookingDate,
                    b.BIZTRANSACTIONTYPEID AS BizTransactionTypeId FROM TBOOKING b WHERE 1 = 1",
                    new string[,] { { "BookingId", "b.BOOKINGID" }, { "DSRNumber", "b.DSRNUMBER" }, { "BizTransactionTypeId", "b.BIZTRANSACTIONTYPEID" } }, CriteriaDTO, LoginDTO);
                Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                return Generic.ExceuteSelectQuery<DRSDTO>(Sql + " ORDER BY b.BOOKINGID", LoginDTO);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Generic is still null when building the SQL failed, because it is created
                // afterwards, so there is then no connection to close.
                if (Generic != null)
                {
                    Generic.CloseConnection();
                }
            }
        }
    }
}
