/*
 * Holds a lot number with two decimal quantities, RejectedQuantity and ReworkQuantity, each
 * starting at 0; the class neither relates the two nor bounds them, so negative values or any
 * total are kept as set.
 */
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
namespace TalraVia.DTO.Lot
{
    public class NCRLotDTO
    {
        private string lotnumber;
        private decimal rejectedquantity;
        private decimal reworkquantity;

        public string LotNumber
        {
            get
            {
                return lotnumber;
            }
            set
            {
                lotnumber = value;
            }
        }

        public decimal RejectedQuantity
        {
            get
            {
                return rejectedquantity;
            }
            set
            {
                rejectedquantity = value;
            }
        }

        public decimal ReworkQuantity
        {
            get
            {
                return reworkquantity;
            }
            set
            {
                reworkquantity = value;
            }
        }
    }
}
