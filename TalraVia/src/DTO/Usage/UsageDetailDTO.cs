/*
 * Holds one usage-detail row as plain data. Every property is a direct get/set over its own
 * private field, so the object enforces no rules and holds exactly what the caller assigned.
 * Linked document, item, SKU, party, branch and unit data are kept as id, code and name fields
 * next to quantity, tariff, status and a date range.
 */
using System;
namespace TalraVia.DTO.Usage
{
    /// <summary>
    /// Unset fields keep their defaults: 0 for numbers, null for strings and DateTime.MinValue for
    /// the two dates. The class is a mutable reference type, so a change through one reference is
    /// seen by every holder.
    /// </summary>
    public class UsageDetailDTO
    {
        private int usagedetailid;
        private short usagedetailslno;
        /// <summary>
        /// The document-detail id and the document number and date next to it are filled
        /// independently. Nothing here checks that they describe the same record.
        /// </summary>
        private int documentdetailid;
        private string documentdetaildocumentnumber;
        private DateTime documentdetaildocumentdate;

        /// <summary>
        /// The item, SKU, party, branch and unit groups each keep an id beside its code and name.
        /// Setting an id does not look up or clear the matching text fields.
        /// </summary>
        private int itemid;
        private string itemcode;
        private string itemname;

        private int skuid;
        private string skuname;
        private string skucode;

        private int partyid;
        private string partycode;
        private string partyname;

        private int partybranchid;
        private string partybranchcode;
        private string partybranchname;

        private int uomid;
        private string uomcode;
        private string uomname;

        /// <summary>
        /// A double keeps fractions but stores decimal values such as 0.1 approximately. Adding
        /// many quantities can therefore drift slightly from the exact decimal total.
        /// </summary>
        private double usagedetailquantity;
        /// <summary>
        /// The tariff is an int, so a fractional value has to be cast in and is truncated toward
        /// zero: 12.75 becomes 12.
        /// </summary>
        private int usagedetailtariff;
        /// <summary>
        /// A byte limits status to 0 through 255. This class gives no meaning to any particular
        /// value.
        /// </summary>
        private byte usagedetailstatus;
        /// <summary>
        /// The start and end dates have no ordering check, and both default to DateTime.MinValue.
        /// </summary>
        private DateTime usagedetailstartdate;
        private DateTime usagedetailenddate;

        public int UsageDetailId
        {
            get { return usagedetailid; }
            set { usagedetailid = value; }
        }
        public short UsageDetailSlNo
        {
            get { return usagedetailslno; }
            set { usagedetailslno = value; }
        }
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }
        public string DocumentDetailDocumentNumber
        {
            get { return documentdetaildocumentnumber; }
            set { documentdetaildocumentnumber = value; }
        }
        public DateTime DocumentDetailDocumentDate
        {
            get { return documentdetaildocumentdate; }
            set { documentdetaildocumentdate = value; }
        }
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }
        public string PartyBranchCode
        {
            get { return partybranchcode; }
            set { partybranchcode = value; }
        }
        public string PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
        }

        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }
        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }
        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }
        public double UsageDetailQuantity
        {
            get { return usagedetailquantity; }
            set { usagedetailquantity = value; }
        }
        public int UsageDetailTariff
        {
            get { return usagedetailtariff; }
            set { usagedetailtariff = value; }
        }
        public byte UsageDetailStatus
        {
            get { return usagedetailstatus; }
            set { usagedetailstatus = value; }
        }

        public DateTime UsageDetailStartDate
        {
            get { return usagedetailstartdate; }
            set { usagedetailstartdate = value; }
        }

        public DateTime UsageDetailEndDate
        {
            get { return usagedetailenddate; }
            set { usagedetailenddate = value; }
        }
    }
}
