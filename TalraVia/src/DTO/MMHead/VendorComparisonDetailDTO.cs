/*
 * Holds one row of a vendor comparison: an item and SKU with its quantity and remarks, joined with
 * one party offering it. The party side carries a second item-party id, code and name, lead days,
 * lot size, MOQ, delivery, quality, rate and overall ranks, share percentage, dispatch mode,
 * transit days, validity dates, rate, net cost, MRP rate, currency, unit and a document reference.
 * The item fields repeat those of VendorComparisonSummaryDTO, and PartyStatus and SharePercentage
 * match VendorComparisonUpdateDTO in name and type. Fields sit in the first partial declaration
 * and properties in the second, with no logic.
 */
using System;
namespace TalraVia.DTO.MMHead
{
    public partial class VendorComparisonDetailDTO
    {
        /// <summary>
        /// This item block matches VendorComparisonSummaryDTO's fields, except that here the unit
        /// fields are declared further down with the party data.
        /// </summary>
        private long itemslno;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private decimal quantity;
        private string remarks;

        /// <summary>
        /// slno is a separate long from itemslno, so a row has one number for the item and another
        /// for the party.
        /// </summary>
        private long slno;
        private int partyid;
        private string partycode;
        private string partyname;

        /// <summary>
        /// This is a second id, code and name set, distinct from the party's own id, code and name.
        /// Lead days and lot size are decimal, so fractional values are allowed.
        /// </summary>
        private int itempartyid;
        private string itempartycode;
        private string itempartyname;
        private decimal leaddays;
        private decimal lotsize;

        /// <summary>
        /// The ranks and MOQ are decimal rather than int, so a fractional rank such as 1.5 can be
        /// held.
        /// </summary>
        private decimal deliveryrank;
        private decimal moq;
        private decimal overallrank;
        /// <summary>
        /// partystatus is an int with a separate text field txtpartystatus. Both are set on their
        /// own, and nothing here keeps the text in step with the number.
        /// </summary>
        private int partystatus;
        private string txtpartystatus;
        private decimal qualityrank;
        private decimal raterank;
        /// <summary>
        /// SharePercentage is a decimal with no range check, so values outside 0 to 100 are stored
        /// as given.
        /// </summary>
        private decimal sharepercentage;
        private string txtmodeofdispatch;
        private short transitdays;
        private byte status;
        /// <summary>
        /// Both validity dates hold DateTime.MinValue when never assigned. Nothing here checks that
        /// EffectiveFrom comes before EffectiveTo.
        /// </summary>
        private DateTime effectivefrom;
        private DateTime effectiveto;
        private decimal rate;
        /// <summary>
        /// netcost is stored independently and is not derived here from rate, mrprate or the
        /// quantity.
        /// </summary>
        private decimal netcost;
        private decimal mrprate;
        private int currencyid;
        private string currencycode;
        private string currencyname;
        /// <summary>
        /// documentdetailid is an int, while the document number below is held as a string.
        /// </summary>
        private int documentdetailid;
        private int uomid;
        private string uomcode;
        private string uomname;
        private string partydetailremarks;

        private string documentnumber;

    }
}
namespace TalraVia.DTO.MMHead
{
    using System;
    public  partial  class VendorComparisonDetailDTO
    {
        /// <summary>
        /// Each property reads and writes its matching field directly, so a read always returns the
        /// last value set, or the type's default.
        /// </summary>
        public long ItemSlNo { get => itemslno; set => itemslno = value; }
        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public int SkuId { get => skuid; set => skuid = value; }
        public string SkuCode { get => skucode; set => skucode = value; }
        public string SkuName { get => skuname; set => skuname = value; }
        public decimal Quantity { get => quantity; set => quantity = value; }
        public string Remarks { get => remarks; set => remarks = value; }
        public long SlNo { get => slno; set => slno = value; }
        public int PartyId { get => partyid; set => partyid = value; }
        public string PartyCode { get => partycode; set => partycode = value; }
        public string PartyName { get => partyname; set => partyname = value; }
        public int ItemPartyId { get => itempartyid; set => itempartyid = value; }
        public string ItemPartyCode { get => itempartycode; set => itempartycode = value; }
        public string ItemPartyName { get => itempartyname; set => itempartyname = value; }
        public decimal LeadDays { get => leaddays; set => leaddays = value; }
        public decimal LotSize { get => lotsize; set => lotsize = value; }
        public decimal DeliveryRank { get => deliveryrank; set => deliveryrank = value; }
        public decimal Moq { get => moq; set => moq = value; }
        public decimal OverallRank { get => overallrank; set => overallrank = value; }
        public int PartyStatus { get => partystatus; set => partystatus = value; }
        public string TxtPartyStatus { get => txtpartystatus; set => txtpartystatus = value; }
        public decimal QualityRank { get => qualityrank; set => qualityrank = value; }
        public decimal RateRank { get => raterank; set => raterank = value; }
        public decimal SharePercentage { get => sharepercentage; set => sharepercentage = value; }
        public string TxtModeOfDispatch { get => txtmodeofdispatch; set => txtmodeofdispatch=value; }
        public short TransitDays { get => transitdays; set => transitdays = value; }
        public byte Status { get => status; set => status = value; }
        public DateTime EffectiveFrom { get => effectivefrom; set => effectivefrom = value; }
        public DateTime EffectiveTo { get => effectiveto; set => effectiveto = value; }
        public decimal Rate { get => rate; set => rate = value; }
        public decimal NetCost { get => netcost; set => netcost = value; }
        public decimal MrpRate { get => mrprate; set => mrprate = value; }
        public int CurrencyId { get => currencyid; set => currencyid = value; }
        public string CurrencyCode { get => currencycode; set => currencycode = value; }
        public string CurrencyName { get => currencyname; set => currencyname = value; }
        public int DocumentDetailId { get => documentdetailid; set => documentdetailid = value; }
        public int UomId { get => uomid; set => uomid = value; }
        public string UomCode { get => uomcode; set => uomcode = value; }
        public string UomName { get => uomname; set => uomname = value; }
        public string PartyDetailRemarks { get => partydetailremarks; set => partydetailremarks = value; }
        public string DocumentNumber { get => documentnumber; set => documentnumber = value;}
    }
}
