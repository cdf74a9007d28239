/*
 * Pairs an id with a version, both plain ints stored as given. StockReservationDTO keeps its
 * version as a short, so copying Version into it needs an explicit cast, and in an unchecked
 * context 40000 would wrap to -25536.
 */
using System;

namespace TalraVia.DTO.StockReservation
{
    public class StockReservationIdAssignDTO
    {
        private int id;
        private int version;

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
        public int Version
        {
            get
            {
                return version;
            }
            set
            {
                version = value;
            }
        }
    }
}
