/*
 * Holds one sales-order packing summary row: document, party and branch, serial number, item and
 * SKU, ordered and planned pick quantities, pack count and balance. Each property gets and sets
 * one private field and does nothing else. Every value, including BalanceOrder, is therefore
 * whatever the filler assigned, with 0, null or DateTime.MinValue where nothing was set. The row
 * holds no reference to detail rows or to any other object.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.PackingSlip

{
    /// <summary>
    /// A summary row for sales-order packing. Its fields are the first twenty of
    /// SaleOrderPackingSlipDetailDTO, declared again rather than inherited, so edits to a shared
    /// field must be repeated in the detail class.
    /// </summary>
    public class SaleOrderPackingSlipSummaryDTO : ReportPaginationDTO
    {
        int documentid;
        string documentnumber;
        DateTime documentdate;
        int partyid;
        string partycode;
        string partyname;
        int partybranchid;
        string partybranchcode;
        string partybranchname;
        /// <summary>
        /// SlNo is Int16 here as well, so larger serial numbers need a cast that can wrap.
        /// </summary>
        Int16 slno;
        int itemid;
        string itemcode;
        string itemname;
        int skuid;
        string skucode;
        string skuname;
        /// <summary>
        /// OrderQty and PlannedPickQty are decimals, so a fractional quantity such as 2.5 is held
        /// exactly. No check keeps PlannedPickQty at or below OrderQty, so 10 ordered with 12
        /// planned is stored as given.
        /// </summary>
        decimal orderqty;
        decimal plannedpickqty;
        /// <summary>
        /// Packs is an int, so a decimal pack count has to be cast to reach it. (int)3.7m gives 3,
        /// because the cast truncates toward zero.
        /// </summary>
        int packs;
        /// <summary>
        /// BalanceOrder is held as given and is not derived from OrderQty minus PlannedPickQty.
        /// </summary>
        decimal balanceorder;

        /// <summary>
        /// DocumentId and SlNo are both plain stored numbers. Rows that were never filled read 0
        /// for both, so two such rows look the same on those keys.
        /// </summary>
        public int DocumentId
        {
            get
            {
                return documentid;
            }

            set
            {
                documentid = value;
            }
        }


        public string DocumentNumber
        {
            get
            {
                return documentnumber;
            }

            set
            {
                documentnumber = value;
            }
        }


        public DateTime DocumentDate
        {
            get
            {
                return documentdate;
            }

            set
            {
                documentdate = value;
            }
        }


        public int PartyId
        {
            get
            {
                return partyid;
            }

            set
            {
                partyid = value;
            }
        }


        public string PartyCode
        {
            get
            {
                return partycode;
            }

            set
            {
                partycode = value;
            }
        }


        public string PartyName
        {
            get
            {
                return partyname;
            }

            set
            {
                partyname = value;
            }
        }


        public int PartyBranchId
        {
            get
            {
                return partybranchid;
            }

            set
            {
                partybranchid = value;
            }
        }


        public string PartyBranchCode
        {
            get
            {
                return partybranchcode;
            }

            set
            {
                partybranchcode = value;
            }
        }


        public string PartyBranchName
        {
            get
            {
                return partybranchname;
            }

            set
            {
                partybranchname = value;
            }
        }


        /// <summary>
        /// An int needs an explicit (short) cast to reach this setter. Unchecked, (short)40000
        /// wraps to −25536, because 40000 − 65536 = −25536. In a checked context the same cast
        /// throws OverflowException.
        /// </summary>
        public Int16 SlNo
        {
            get
            {
                return slno;
            }

            set
            {
                slno = value;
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


        public int SKUId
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


        public string SKUCode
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


        public string SKUName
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


        public decimal OrderQty
        {
            get
            {
                return orderqty;
            }

            set
            {
                orderqty = value;
            }
        }


        public decimal PlannedPickQty
        {
            get
            {
                return plannedpickqty;
            }

            set
            {
                plannedpickqty = value;
            }
        }


        public int Packs
        {
            get
            {
                return packs;
            }

            set
            {
                packs = value;
            }
        }


        /// <summary>
        /// This getter returns only the stored value; a row that was never set reads 0.
        /// </summary>
        public decimal BalanceOrder
        {
            get
            {
                return balanceorder;
            }

            set
            {
                balanceorder = value;
            }
        }
    }
}
