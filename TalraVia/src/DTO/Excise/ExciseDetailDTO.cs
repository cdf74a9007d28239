/*
 * One detail row of an excise register, linking an OU, a period with its date range, an item, a
 * document and a tariff, with a last number and a page number. Fields are exposed through plain
 * accessors, and the page number property is the only member a subclass can override.
 */
namespace TalraVia.DTO.Excise
{
    using System;
    public class ExciseDetailDTO
    {
        private int excisedetailid;
        private int exciseregisterid;
        private int ouid;
        private string oucode;
        private string ouname;
        private int periodid;
        private string periodcode;
        private string periodname;
        /// <summary>
        /// PeriodFromDate and PeriodToDate are not checked against each other.
        /// </summary>
        private System.DateTime periodfromdate;
        private System.DateTime periodtodate;
        private int excisedetaillastnumber;
        /// <summary>
        /// ItemId, DocumentId and TariffId start at -1 while every other id here starts at 0, so a
        /// test for 0 on these three does not match a fresh instance.
        /// </summary>
        private int itemid = -1;
        private string itemcode;
        private string itemname;
        private int documentid = -1;
        private string documentnumber;
        private int excisedetailpageno;
        private int tariffid = -1;
        private string tariffcode;
        private string tariffname;
        public int ExciseDetailId { get { return excisedetailid; } set { excisedetailid = value; } }
        public int ExciseRegisterId { get { return exciseregisterid; } set { exciseregisterid = value; } }
        public int OUId { get { return ouid; } set { ouid = value; } }
        public string OUCode { get { return oucode; } set { oucode = value; } }
        public string OUName { get { return ouname; } set { ouname = value; } }
        public int PeriodId { get { return periodid; } set { periodid = value; } }
        public string PeriodCode { get { return periodcode; } set { periodcode = value; } }
        public string PeriodName { get { return periodname; } set { periodname = value; } }
        public System.DateTime PeriodFromDate { get { return periodfromdate; } set { periodfromdate = value; } }
        public System.DateTime PeriodToDate { get { return periodtodate; } set { periodtodate = value; } }
        public int ExciseDetailLastNumber { get { return excisedetaillastnumber; } set { excisedetaillastnumber = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public int DocumentId { get { return documentid; } set { documentid = value; } }
        public string DocumentNumber { get { return documentnumber; } set { documentnumber = value; } }
        /// <summary>
        /// Virtual, so a derived class can replace how the page number is read or stored; the other
        /// properties cannot be overridden.
        /// </summary>
        public virtual int ExciseDetailPageNo { get { return excisedetailpageno; } set { excisedetailpageno = value; } }
        public int TariffId { get { return tariffid; } set { tariffid = value; } }
        public string TariffCode { get { return tariffcode; } set { tariffcode = value; } }
        public string TariffName { get { return tariffname; } set { tariffname = value; } }
    }
}
