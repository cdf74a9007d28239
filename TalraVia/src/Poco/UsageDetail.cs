/*
 * Holds one usage line: a back link to its Usage, a serial number, an MMDetail document line, the
 * item and its SKU, a party and branch, a quantity with its UOM, an integer tariff, a status byte
 * and its own start and end dates. Each reference is null until set.
 */
using System;
using Evrenia.AccountsDAL.Poco;
using Evrenia.FrameworkDAL.Poco.UOM;

namespace TalraVia.Poco
{
    public class UsageDetail
    {   
        #region "Class Variables"

        private int id;
        private Usage usage;
        private short slno;
        private MMDetail documentdetail;
        private Item item;
        private SKU sku;
        private Party party;
        private PartyBranch partybranch;
        /// <summary>
        /// Quantity is a double and uom a separate reference, so the figure only has meaning
        /// together with that unit. No conversion happens here.
        /// </summary>
        private double quantity;
        private UOM uom;
        /// <summary>
        /// Tariff is a plain int rather than an object reference, and status is a byte code that
        /// this class does not interpret.
        /// </summary>
        private int tariff;
        private byte status;
        private DateTime startdate;
        private DateTime enddate;

        #endregion

        #region "BeforeLoad with Parameters"

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual Usage Usage { get { return usage; } set { this.usage = value; } }
        public virtual short SlNo { get { return slno; } set { this.slno = value; } }
        public virtual MMDetail DocumentDetail { get { return documentdetail; } set { this.documentdetail = value; } }
        public virtual Item Item { get { return item; } set { this.item = value; } }
        public virtual SKU SKU { get { return sku; } set { this.sku = value; } }
        public virtual Party Party { get { return party; } set { this.party = value; } }
        public virtual PartyBranch PartyBranch { get { return partybranch; } set { this.partybranch = value; } }
        public virtual double Quantity { get { return quantity; } set { this.quantity = value; } }
        public virtual UOM UOM { get { return uom; } set { this.uom = value; } }
        public virtual int Tariff { get { return tariff; } set { this.tariff = value; } }
        public virtual byte Status { get { return status; } set { this.status = value; } }
        public virtual DateTime StartDate { get { return startdate; } set { this.startdate = value; } }
        public virtual DateTime EndDate { get { return enddate; } set { this.enddate = value; } }

        #endregion  
    }
}
