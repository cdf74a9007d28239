/*
 * Holds one allocation line of a reservation: the item, SKU and unit of measure, a set of decimal
 * quantities, and a list of StockReservationGridDTO rows. Each property only stores and returns
 * its field. Balance and the other quantities are not computed from one another, and the list is
 * not created here, so it stays null until a caller assigns one.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.StockReservation
{
    public class StockReservationDetailDTO
    {
        /// <summary>
        /// AllotedAllocationId has the same name as the grid rows' property, but nothing checks
        /// that rows added to StockReservationGridDTOs share this line's value.
        /// </summary>
        private int allotedallocationid;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// The unit of measure appears here as id, code and name; the grid row DTO has no unit
        /// fields.
        /// </summary>
        private int uomid;
        private string uomcode;
        private string uomname;
        /// <summary>
        /// Quantities are decimal, which is exact in base ten, so 0.1 + 0.2 equals 0.3.
        /// StockReservationDTO keeps its quantities as double, so moving values across needs an
        /// explicit cast.
        /// </summary>
        private decimal pendingquantity;
        private decimal reservedquantity;
        /// <summary>
        /// ReservedFromDocument here is named differently from the grid's ReservedForDocument,
        /// while ReservedForStock matches. Copying values by property name would pair only
        /// ReservedForStock.
        /// </summary>
        private decimal reservedforstock;
        private decimal reservedfromdocument;
        private decimal reservedfromquantity;
        /// <summary>
        /// Balance is stored as assigned: setting PendingQuantity to 10 and ReservedQuantity to 4
        /// leaves Balance at 0 on a new instance until a caller sets it.
        /// </summary>
        private decimal balance;
        /// <summary>
        /// The setter keeps the caller's list reference rather than a copy, so later adds through
        /// either reference show up in both. Reading the list before any assignment yields null.
        /// </summary>
        private List<StockReservationGridDTO> stockreservationgriddtos;

        public int AllotedAllocationId
        {
            get
            {
                return allotedallocationid;
            }
            set
            {
                allotedallocationid = value;
            }
        }
        public int ItemId
        {
            get
            {
                return itemid;
            }
            set
            {
                itemid = value;
            }
        }
        public string ItemCode
        {
            get
            {
                return itemcode;
            }
            set
            {
                itemcode = value;
            }
        }
        public string ItemName
        {
            get
            {
                return itemname;
            }
            set
            {
                itemname = value;
            }
        }
        public int SkuId
        {
            get
            {
                return skuid;
            }
            set
            {
                skuid = value;
            }
        }
        public string SkuCode
        {
            get
            {
                return skucode;
            }
            set
            {
                skucode = value;
            }
        }
        public string SkuName
        {
            get
            {
                return skuname;
            }
            set
            {
                skuname = value;
            }
        }
        public int UOMId
        {
            get
            {
                return uomid;
            }
            set
            {
                uomid = value;
            }
        }
        public string UOMCode
        {
            get
            {
                return uomcode;
            }
            set
            {
                uomcode = value;
            }
        }
        public string UOMName
        {
            get
            {
                return uomname;
            }
            set
            {
                uomname = value;
            }
        }
        public decimal PendingQuantity
        {
            get
            {
                return pendingquantity;
            }
            set
            {
                pendingquantity = value;
            }
        }
        public decimal ReservedQuantity
        {
            get
            {
                return reservedquantity;
            }
            set
            {
                reservedquantity = value;
            }
        }
        public decimal ReservedForStock
        {
            get
            {
                return reservedforstock;
            }
            set
            {
                reservedforstock = value;
            }
        }
        public decimal ReservedFromDocument
        {
            get
            {
                return reservedfromdocument;
            }
            set
            {
                reservedfromdocument = value;
            }
        }
        public decimal ReservedFromQuantity
        {
            get
            {
                return reservedfromquantity;
            }
            set
            {
                reservedfromquantity = value;
            }
        }
        public decimal Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;
            }
        }

        /// <summary>
        /// This is the class's one virtual property, so a derived type may override only how the
        /// list is read or replaced.
        /// </summary>
        public virtual List<StockReservationGridDTO> StockReservationGridDTOs
        {
            get
            {
                return this.stockreservationgriddtos;
            }
            set
            {
                this.stockreservationgriddtos = value;
            }
        }
    }
}
