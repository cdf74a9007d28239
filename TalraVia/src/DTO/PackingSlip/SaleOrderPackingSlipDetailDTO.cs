/*
 * Holds one row of sale-order packing-slip detail as plain data: each private field below backs
 * exactly one public property, and the getters and setters only read or write that field. Nothing
 * here validates, converts or cross-checks values, so whatever the caller assigns is returned
 * unchanged. The class inherits from ReportPaginationDTO, so an instance also carries that base
 * type's members next to the row values.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.PackingSlip

{
    /// <summary>
    /// Every property of this class can be set in any order and read back at any time, because no
    /// property depends on another.
    /// </summary>
    public class SaleOrderPackingSlipDetailDTO : ReportPaginationDTO
    {


        /// <summary>
        /// The fields have no initializers, so an instance created with new starts with 0 in the
        /// numeric fields and null in the string fields.
        /// </summary>
        int documentid;
        string documentnumber;
        /// <summary>
        /// DateTime is a value type, so an unset date reads back as DateTime.MinValue rather than
        /// null. Code that reads DocumentDate or PackingDate cannot tell "not supplied" apart from
        /// that minimum date.
        /// </summary>
        DateTime documentdate;
        int partyid;
        string partycode;
        string partyname;
        int partybranchid;
        string partybranchcode;
        string partybranchname;
        /// <summary>
        /// Int16 holds values only from -32768 to 32767, so assigning a larger int to SlNo needs an
        /// explicit cast, and an unchecked cast wraps around: for example, (short)40000 becomes
        /// -25536.
        /// </summary>
        Int16 slno;
        int itemid;
        string itemcode;
        string itemname;
        int skuid;
        string skucode;
        string skuname;
        /// <summary>
        /// The quantities use decimal, so fractional amounts such as 2.5 keep exact base-ten digits
        /// instead of binary rounding.
        /// </summary>
        decimal orderqty;
        decimal plannedpickqty;
        /// <summary>
        /// Packs is an int, unlike the decimal quantities around it, so it holds only whole
        /// numbers.
        /// </summary>
        int packs;
        /// <summary>
        /// balanceorder is a stored value like the others and is never derived from orderqty or
        /// plannedpickqty here.
        /// </summary>
        decimal balanceorder;
        string packingnumber;
        DateTime packingdate;
        string lotnumber;
        string packnumber;
        string status;
        decimal plannedquantity;
        string remarks;
        string invoicenumber;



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
        /// The setter accepts any short value, including zero and negatives, with no check.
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


        /// <summary>
        /// OrderQty, PlannedPickQty, BalanceOrder and PlannedQuantity are independent. Setting
        /// OrderQty to 10 and PlannedPickQty to 4 leaves BalanceOrder unchanged until the caller
        /// assigns it.
        /// </summary>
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
        /// The caller fills BalanceOrder directly, because no getter here computes it from the
        /// other quantities.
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


        public string PackingNumber
        {
            get
            {
                return packingnumber;
            }

            set
            {
                packingnumber = value;
            }
        }


        /// <summary>
        /// PackingDate stays separate from DocumentDate, so the two dates may differ. Each defaults
        /// to DateTime.MinValue when it is not set.
        /// </summary>
        public DateTime PackingDate
        {
            get
            {
                return packingdate;
            }

            set
            {
                packingdate = value;
            }
        }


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


        public string PackNumber
        {
            get
            {
                return packnumber;
            }

            set
            {
                packnumber = value;
            }
        }


        /// <summary>
        /// Status is free text, and no list of allowed values is enforced, so any string or null is
        /// stored as given.
        /// </summary>
        public string Status
        {
            get
            {
                return status;
            }

            set
            {
                status = value;
            }
        }


        public decimal PlannedQuantity
        {
            get
            {
                return plannedquantity;
            }

            set
            {
                plannedquantity = value;
            }
        }


        public string Remarks
        {
            get
            {
                return remarks;
            }

            set
            {
                remarks = value;
            }
        }


        /// <summary>
        /// InvoiceNumber may stay null when no value is assigned, and readers should allow for
        /// that.
        /// </summary>
        public string InvoiceNumber
        {
            get
            {
                return invoicenumber;
            }

            set
            {
                invoicenumber = value;
            }
        }
    }
}
