/*
 * Holds one line of a customer pending-quotation report: the sale order number and date, the
 * part's number and name, item group, department, rate, document quantity and catalog number, plus
 * a serial number and a party id. Every property simply reads and writes its own field with no
 * checks and no derived values.
 */
using System;


namespace TalraVia.DTO.MMReports
{
    public class CustomerPendingQuotationDTO
    {
        #region Datamembers
        string saleordernumber = string.Empty;
        /// <summary>
        /// An unset order date stays DateTime.MinValue, so display code must treat that value as
        /// empty.
        /// </summary>
        DateTime orderdate = DateTime.MinValue;
        string partno = string.Empty;
        string partname = string.Empty;
        string itemgroup = string.Empty;
        string department = string.Empty;
        /// <summary>
        /// Rate and DocumentQuantity are stored separately; this class computes no amount from
        /// them, so a line value such as 2.5 × 40 = 100 is left to callers.
        /// </summary>
        decimal rate = 0;
        decimal documentquantity = 0;
        string catelognumber = string.Empty;
        /// <summary>
        /// slno has no initializer but, as a long field, still starts at 0; a report that numbers
        /// its lines must assign it for each one.
        /// </summary>
        long slno;
        int partyid = 0;

        /// <summary>
        /// PartyId and Slno sit inside the Datamembers region with the fields, while the remaining
        /// properties follow after it.
        /// </summary>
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
        public long Slno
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
        #endregion

        public string SaleOrderNumber
        {
            get
            {
                return saleordernumber;
            }
            set
            {
                saleordernumber = value;
            }
        }
        public DateTime OrderDate
        {
            get
            {
                return orderdate;
            }
            set
            {
                orderdate = value;
            }
        }
        public string PartNo
        {
            get
            {
                return partno;
            }
            set
            {
                partno = value;
            }
        }

        public string PartName
        {
            get
            {
                return partname;
            }
            set
            {
                partname = value;
            }
        }
        public string ItemGroup
        {
            get
            {
                return itemgroup;
            }
            set
            {
                itemgroup = value;
            }
        }
        public string Department
        {
            get
            {
                return department;
            }
            set
            {
                department = value;
            }
        }
        public decimal Rate
        {
            get
            {
                return rate;
            }
            set
            {
                rate = value;
            }
        }
        public decimal DocumentQuantity
        {
            get
            {
                return documentquantity;
            }
            set
            {
                documentquantity = value;
            }
        }
        public string CatelogNumber
        {
            get
            {
                return catelognumber;
            }
            set
            {
                catelognumber = value;
            }
        }
    }
}
