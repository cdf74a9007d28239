/*
 * Holds an id, date, number and beam sticker number as a mutable value type with plain get/set
 * properties.
 */
using System;
namespace TalraVia.DTO.WarpingProduction
{
    /// <summary>
    /// As a struct it is copied on assignment and when passed by value, so changing a copy leaves
    /// the original unchanged. A default instance has Id 0, Date equal to DateTime.MinValue, and
    /// null Number and BeamStickerNumber.
    /// </summary>
    public struct WarpingProductionPicklistDTO
    {
        private int id;
        private DateTime date;
        private string number;
        private string beamstickernumber;

        public int Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }

        public DateTime Date
        {
            get
            {
                return date;
            }

            set
            {
                date = value;
            }
        }

        public string Number
        {
            get
            {
                return number;
            }

            set
            {
                number = value;
            }
        }

        public string BeamStickerNumber
        {
            get
            {
                return beamstickernumber;
            }

            set
            {
                beamstickernumber = value;
            }
        }
    }
}
