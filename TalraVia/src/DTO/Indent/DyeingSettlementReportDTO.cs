/*
 * Holds one row of the dyeing settlement report. The row joins indent header data, item, fabric
 * and SKU data with planned, final and waste quantities. It adds order and bill charge-element
 * figures and up to four follow-on document blocks, N1 to N4, each with its own id, date, number,
 * quantity, detail id and business transaction type. Paging comes from ReportPaginationDTO, which
 * it extends. All amounts are decimal, and no property computes any of them.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Indent
{
    /// <summary>
    /// Inherits whatever members ReportPaginationDTO supplies, so one object carries both the row
    /// data and that base class's state.
    /// </summary>
    public class DyeingSettlementReportDTO : ReportPaginationDTO
    {
        private Int32 indentid;
        public Int32 IndentId { get { return indentid; } set { indentid = value; } }
        private String indentnumber;
        public String IndentNumber { get { return indentnumber; } set { indentnumber = value; } }
        private DateTime indentdate;
        public DateTime IndentDate { get { return indentdate; } set { indentdate = value; } }
        private String referencenumber;
        public String ReferenceNumber { get { return referencenumber; } set { referencenumber = value; } }
        private DateTime referencedate;
        public DateTime ReferenceDate { get { return referencedate; } set { referencedate = value; } }
        private String partybranchname;
        public String PartyBranchName { get { return partybranchname; } set { partybranchname = value; } }
        /// <summary>
        /// The field fabricid sits above the ItemId property, and ItemId reads itemid, which is
        /// declared a few lines below; C# field order does not matter, so each property still reads
        /// its own field.
        /// </summary>
        private int fabricid;
        public int ItemId { get { return itemid; } set { itemid = value; } }
        private String itemcode;
        public String ItemCode { get { return itemcode; } set { itemcode = value; } }
        private String itemname;
        public String ItemName { get { return itemname; } set { itemname = value; } }
        private int itemid;
        public int FabricId { get { return fabricid; } set { fabricid = value; } }
        private int skuid;
        public int SKUId { get { return skuid; } set { skuid = value; } }
        private String skucode;
        public String SKUCode { get { return skucode; } set { skucode = value; } }
        private String skuname;
        public String SKUName { get { return skuname; } set { skuname = value; } }
        /// <summary>
        /// Quantities here are decimal, not double, so they do not mix with the double quantities
        /// of the material DTO without an explicit conversion.
        /// </summary>
        private decimal finalquantity;
        public decimal FinalQuantity { get { return finalquantity; } set { finalquantity = value; } }
        private decimal plannedquantity;
        public decimal PlannedQuantity { get { return plannedquantity; } set { plannedquantity = value; } }
        /// <summary>
        /// Waste is stored as given; it is not recalculated from FinalQuantity and PlannedQuantity.
        /// </summary>
        private decimal waste;
        public decimal Waste { get { return waste; } set { waste = value; } }
        private String fabricname;
        public String FabricName { get { return fabricname; } set { fabricname = value; } }
        private int slno;
        public int SlNo { get { return slno; } set { slno = value; } }
        private String username;
        public String UserName { get { return username; } set { username = value; } }
        private String usercode;
        public String UserCode { get { return usercode; } set { usercode = value; } }
        /// <summary>
        /// Construction is free text stored with the fabric data.
        /// </summary>
        private String construction;
        public String Construction { get { return construction; } set { construction = value; } }
        //N1
        private String orderchargeelementname;
        public String OrderChargeElementName { get { return orderchargeelementname; } set { orderchargeelementname = value; } }
        private String orderchargeelementcode;
        public String OrderChargeElementCode { get { return orderchargeelementcode; } set { orderchargeelementcode = value; } }
        private decimal ordercalculatedvalue;
        public decimal OrderCalculatedValue { get { return ordercalculatedvalue; } set { ordercalculatedvalue = value; } }
        private decimal orderinputvalue;
        public decimal OrderInputValue { get { return orderinputvalue; } set { orderinputvalue = value; } }
        private String billchargeelementname;
        public String BillChargeElementName { get { return billchargeelementname; } set { billchargeelementname = value; } }
        private String billchargeelementcode;
        public String BillChargeElementCode { get { return billchargeelementcode; } set { billchargeelementcode = value; } }
        private decimal billcalculatedvalue;
        public decimal BillCalculatedValue { get { return billcalculatedvalue; } set { billcalculatedvalue = value; } }
        private decimal billinputvalue;
        public decimal BillInputValue { get { return billinputvalue; } set { billinputvalue = value; } }
        /// <summary>
        /// The N1 to N4 blocks share one pattern, and an unset block reads as id 0, quantity 0,
        /// date DateTime.MinValue and null number, so 0 in N2DocumentId means that block holds no
        /// data.
        /// </summary>
        private int n1documentid;
        public int N1DocumentId { get { return n1documentid; } set { n1documentid = value; } }
        private DateTime n1documentdate;
        public DateTime N1DocumentDate { get { return n1documentdate; } set { n1documentdate = value; } }
        private String n1documentnumber;
        public String N1DocumentNumber { get { return n1documentnumber; } set { n1documentnumber = value; } }
        private decimal n1quantity;
        public decimal N1Quantity { get { return n1quantity; } set { n1quantity = value; } }
        private int n1detailid;
        public int N1DetailId { get { return n1detailid; } set { n1detailid = value; } }
        /// <summary>
        /// The transaction type is a bare int id, with no lookup in this class.
        /// </summary>
        private int n1biztransactiontypeid;
        public int N1BIZTransactionTypeId { get { return n1biztransactiontypeid; } set { n1biztransactiontypeid = value; } }
        //N2
        private int n2documentid;
        public int N2DocumentId { get { return n2documentid; } set { n2documentid = value; } }
        private DateTime n2documentdate;
        public DateTime N2DocumentDate { get { return n2documentdate; } set { n2documentdate = value; } }
        private String n2documentnumber;
        public String N2DocumentNumber { get { return n2documentnumber; } set { n2documentnumber = value; } }
        private decimal n2quantity;
        public decimal N2Quantity { get { return n2quantity; } set { n2quantity = value; } }
        private int n2detailid;
        public int N2DetailId { get { return n2detailid; } set { n2detailid = value; } }
        private int n2biztransactiontypeid;
        public int N2BIZTransactionTypeId { get { return n2biztransactiontypeid; } set { n2biztransactiontypeid = value; } }
        //N3
        private int n3documentid;
        public int N3DocumentId { get { return n3documentid; } set { n3documentid = value; } }
        private DateTime n3documentdate;
        public DateTime N3DocumentDate { get { return n3documentdate; } set { n3documentdate = value; } }
        private String n3documentnumber;
        public String N3DocumentNumber { get { return n3documentnumber; } set { n3documentnumber = value; } }
        private decimal n3quantity;
        public decimal N3Quantity { get { return n3quantity; } set { n3quantity = value; } }
        private int n3detailid;
        public int N3DetailId { get { return n3detailid; } set { n3detailid = value; } }
        private int n3biztransactiontypeid;
        public int N3BIZTransactionTypeId { get { return n3biztransactiontypeid; } set { n3biztransactiontypeid = value; } }
        //N4
        private int n4documentid;
        public int N4DocumentId { get { return n4documentid; } set { n4documentid = value; } }
        private DateTime n4documentdate;
        public DateTime N4DocumentDate { get { return n4documentdate; } set { n4documentdate = value; } }
        private String n4documentnumber;
        public String N4DocumentNumber { get { return n4documentnumber; } set { n4documentnumber = value; } }
        private decimal n4quantity;
        public decimal N4Quantity { get { return n4quantity; } set { n4quantity = value; } }
        private int n4detailid;
        public int N4DetailId { get { return n4detailid; } set { n4detailid = value; } }
        private int n4biztransactiontypeid;
        public int N4BIZTransactionTypeId { get { return n4biztransactiontypeid; } set { n4biztransactiontypeid = value; } }

        /// <summary>
        /// N1Rate and Amount are independent decimals; for example, N1Rate 2 and N1Quantity 10 do
        /// not set Amount to 20, because nothing here multiplies them.
        /// </summary>
        private decimal n1rate;
        public decimal N1Rate { get { return n1rate; } set { n1rate = value; } }
        private decimal amount;
        public decimal Amount { get { return amount; } set { amount = value; } }
        /// <summary>
        /// Crimp is a plain decimal and is not applied to any quantity in this class.
        /// </summary>
        private decimal crimp;
        public decimal Crimp { get { return crimp; } set { crimp = value; } }
        /// <summary>
        /// The lot number is text and stays null unless a caller sets it.
        /// </summary>
        private String lotnumber;
        public String LotNumber { get { return lotnumber; } set { lotnumber = value; } }
    }
}
