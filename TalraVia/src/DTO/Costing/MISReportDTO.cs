/*
 * Carries one row of a report that follows a costing entry through later records: the costing
 * header and item, two follow-on document levels, a purchase request, a purchase order, three head
 * blocks, a sale, transport details, a voucher and closing figures. The class extends
 * ReportPaginationDTO, so each row also carries that base type's members beside these. Each
 * property is a plain pass-through to one private field, with no validation, conversion or link
 * between fields, so quantities, rates and values are never reconciled here. Some dates are
 * DateTime and others are strings, which matters when filling or formatting a row.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Costing
{
    /// <summary>
    /// All DateTime fields here are non-nullable. A row built without a given date reads as
    /// DateTime.MinValue rather than null, so code that displays the row has to treat that value as
    /// empty.
    /// </summary>
    public class MISReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// HeadDocumentId, DocumentId, PODocumentId and HeadAllocationId are separate ints that
        /// nothing here checks against one another. Each one defaults to 0, so a zero cannot be
        /// told apart from a value that was never set.
        /// </summary>
        private int headdocumentid;
        private string allocationname;
        private int allocationid;
        private string documentnumber;
        private DateTime documentdate;
        private string itemcode;
        private string itemname;
        private string productdescription;
        private string uomcode;
        private string costingreferencenumber;
        private DateTime costingreferencedate;
        private string referencenumber;
        /// <summary>
        /// ReferenceDate, CostingDate, the next-level and second-level document dates, MFCDate and
        /// MRNDate are strings, unlike the DateTime dates around them. They hold whatever text the
        /// filler supplies, with no parsing or format check, so sorting or comparing them compares
        /// text rather than calendar order.
        /// </summary>
        private string referencedate;
        /// <summary>
        /// ObjectId, BiztransactionTypeId and PeriodId accept any int with no range check. An unset
        /// value reads as 0.
        /// </summary>
        private int objectid;
        private string documentnumberstatus;
        /// <summary>
        /// AmendmentSlno, NextLevelSlno and SecondLevelSlno keep serial numbers as strings. Text
        /// ordering puts "10" before "9", so any code that orders rows by these fields has to
        /// convert them first.
        /// </summary>
        private string amendmentslno;
        private string costingnumber;
        private string costingdate;
        private string costingmaterialitem;
        private string specifications;
        private string costingremarks;
        /// <summary>
        /// Quantity, Rate, TotalValue and Costingvalue are stored independently, and TotalValue is
        /// not computed. For example, setting Quantity to 4 and Rate to 2.5 leaves TotalValue at 0
        /// until the filler assigns 10 to it.
        /// </summary>
        private decimal quantity;
        private decimal rate;
        private decimal totalvalue;
        private decimal costingvalue;
        private string drawing;
        private decimal drawingqty;
        /// <summary>
        /// CostingVersion is a short and holds -32768 to 32767. Assigning an int to it needs an
        /// explicit cast, which wraps out-of-range values in an unchecked context; for example,
        /// 32768 becomes -32768.
        /// </summary>
        private short costingversion;
        private int biztransactiontypeid;
        private int periodid;
        /// <summary>
        /// The next-level and second-level groups each hold a number, a date, a status and a serial
        /// number as text, describing two further documents after the head document. The two groups
        /// are independent of each other and of the PR and PO blocks below.
        /// </summary>
        private string nextleveldocumentnumber;
        private string nextleveldocumentdate;
        private string nextdocnumberstatus;
        private string nextlevelslno;
        private string secondleveldocumentnumber;
        private string secondleveldocumentdate;
        private string secondleveldocnumberstatus;
        private string secondlevelslno;
        private int documentid;
        private string prstatus;
        private string prnumber;
        private DateTime prdate;
        private int itemid;
        /// <summary>
        /// The PR, PO and sale blocks each repeat their own rate, quantity and value. None of them
        /// is derived from the others, so PRQuantity 3 with PRRate 20 leaves PRValue at whatever
        /// was assigned rather than 60.
        /// </summary>
        private decimal prrate;
        private decimal prquantity;
        private decimal prvalue;
        private string postatus;
        private string po;
        private DateTime podate;
        private int podocumentid;
        private string poitemcode;
        private string poitemname;
        private string poitemdescription;
        private decimal porate;
        private decimal poquantity;
        private decimal povalue;
        private string popartyname;
        /// <summary>
        /// POSKUId is the only SKU id on this row. The costing, PR and sale blocks carry item codes
        /// or an item id but no SKU.
        /// </summary>
        private int poskuid;
        private string drg;
        private string drgcategory;
        private string mfc;
        private string mfcdate;
        private decimal rmcost;
        private decimal fabriccost;
        /// <summary>
        /// Head3, Head4 and Head5 each pair a free-text string with a non-nullable DateTime. An
        /// unset head therefore shows null text beside a MinValue date.
        /// </summary>
        private string head3;
        private DateTime headdate3;
        private string inspartyreferencenumber;
        private DateTime inspartyreferencedate;
        private decimal localtransaportcost;
        private string head4;
        private DateTime headdate4;
        private string head5;
        private DateTime headdate5;
        private string salnumber;
        private DateTime saldate;
        private decimal salrate;
        private decimal salquantity;
        private decimal salvalue;
        /// <summary>
        /// AssesableValue is held apart from SalValue, and neither one is computed from the other
        /// or from SalRate and SalQuantity.
        /// </summary>
        private decimal assesablevalue;
        private string transporter;
        /// <summary>
        /// CODAmount, VoucherAmount and LdDeduction are plain decimals that default to 0. A zero
        /// amount looks the same as one that was never filled.
        /// </summary>
        private decimal codamount;
        private DateTime lrdate;
        private string lrnumber;
        private string specialinstruction;
        private string vouchernumber;
        private DateTime voucherdate;
        private decimal voucheramount;
        private int headallocationid;
        private string mrndate;
        private decimal lddeduction;
        /// <summary>
        /// BalQuantity is stored rather than worked out from the PR, PO or sale quantities. It
        /// stays 0 unless the filler sets it.
        /// </summary>
        private decimal balquantity;
        private string remarks;
        private string mrstatus;
        /// <summary>
        /// partyname is a separate field from popartyname. PARTYNAME exposes this one and
        /// POPartyName exposes the purchase order one, so each party name is set through its own
        /// property.
        /// </summary>
        private string partyname;

        public int HeadDocumentId
        {
            get { return headdocumentid; }
            set { headdocumentid = value; }
        }

        public string AllocationName
        {
            get { return allocationname; }
            set { allocationname = value; }
        }

        public int AllocationId
        {
            get { return allocationid; }
            set { allocationid = value; }
        }

        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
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

        public string ProductDescription
        {
            get { return productdescription; }
            set { productdescription = value; }
        }

        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        public string CostingReferenceNumber
        {
            get { return costingreferencenumber; }
            set { costingreferencenumber = value; }
        }

        public DateTime CostingReferenceDate
        {
            get { return costingreferencedate; }
            set { costingreferencedate = value; }
        }

        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        /// <summary>
        /// ReferenceDate is a string while CostingReferenceDate is a DateTime. A value copied from
        /// one to the other needs an explicit conversion in either direction.
        /// </summary>
        public string ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

        public int ObjectId
        {
            get { return objectid; }
            set { objectid = value; }
        }

        public string DocumentNumberStatus
        {
            get { return documentnumberstatus; }
            set { documentnumberstatus = value; }
        }

        public string AmendmentSlno
        {
            get { return amendmentslno; }
            set { amendmentslno = value; }
        }

        public string CostingNumber
        {
            get { return costingnumber; }
            set { costingnumber = value; }
        }

        public string CostingDate
        {
            get { return costingdate; }
            set { costingdate = value; }
        }

        public string CostingMaterialItem
        {
            get { return costingmaterialitem; }
            set { costingmaterialitem = value; }
        }

        public string Specifications
        {
            get { return specifications; }
            set { specifications = value; }
        }

        public string CostingRemarks
        {
            get { return costingremarks; }
            set { costingremarks = value; }
        }

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }

        public decimal TotalValue
        {
            get { return totalvalue; }
            set { totalvalue = value; }
        }

        /// <summary>
        /// Costingvalue uses a lower-case v, unlike TotalValue. Any name-based mapping or binding
        /// must use this exact casing.
        /// </summary>
        public decimal Costingvalue
        {
            get { return costingvalue; }
            set { costingvalue = value; }
        }

        public string Drawing
        {
            get { return drawing; }
            set { drawing = value; }
        }

        public decimal DrawingQty
        {
            get { return drawingqty; }
            set { drawingqty = value; }
        }

        public short CostingVersion
        {
            get { return costingversion; }
            set { costingversion = value; }
        }

        public int BiztransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }

        public int PeriodId
        {
            get { return periodid; }
            set { periodid = value; }
        }

        public string NextLevelDocumentNumber
        {
            get { return nextleveldocumentnumber; }
            set { nextleveldocumentnumber = value; }
        }

        public string NextLevelDocumentDate
        {
            get { return nextleveldocumentdate; }
            set { nextleveldocumentdate = value; }
        }

        public string NextDocNumberStatus
        {
            get { return nextdocnumberstatus; }
            set { nextdocnumberstatus = value; }
        }

        public string NextLevelSlno
        {
            get { return nextlevelslno; }
            set { nextlevelslno = value; }
        }

        public string SecondLevelDocumentNumber
        {
            get { return secondleveldocumentnumber; }
            set { secondleveldocumentnumber = value; }
        }

        public string SecondLevelDocumentDate
        {
            get { return secondleveldocumentdate; }
            set { secondleveldocumentdate = value; }
        }

        public string SecondLevelDocNumberStatus
        {
            get { return secondleveldocnumberstatus; }
            set { secondleveldocnumberstatus = value; }
        }

        public string SecondLevelSlno
        {
            get { return secondlevelslno; }
            set { secondlevelslno = value; }
        }

        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        public string PRStatus
        {
            get { return prstatus; }
            set { prstatus = value; }
        }

        public string PRNumber
        {
            get { return prnumber; }
            set { prnumber = value; }
        }

        public DateTime PRDate
        {
            get { return prdate; }
            set { prdate = value; }
        }

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        public decimal PRRate
        {
            get { return prrate; }
            set { prrate = value; }
        }

        public decimal PRQuantity
        {
            get { return prquantity; }
            set { prquantity = value; }
        }

        public decimal PRValue
        {
            get { return prvalue; }
            set { prvalue = value; }
        }

        public string POStatus
        {
            get { return postatus; }
            set { postatus = value; }
        }

        public string PO
        {
            get { return po; }
            set { po = value; }
        }

        public DateTime PODate
        {
            get { return podate; }
            set { podate = value; }
        }

        public int PODocumentId
        {
            get { return podocumentid; }
            set { podocumentid = value; }
        }

        public string POItemCode
        {
            get { return poitemcode; }
            set { poitemcode = value; }
        }

        public string POItemName
        {
            get { return poitemname; }
            set { poitemname = value; }
        }

        public string POItemDescription
        {
            get { return poitemdescription; }
            set { poitemdescription = value; }
        }

        public decimal PORate
        {
            get { return porate; }
            set { porate = value; }
        }

        /// <summary>
        /// POquantity is cased differently from PORate and POValue. Reflection and other name-based
        /// binding are case-sensitive by default, so mappings must spell it exactly like this.
        /// </summary>
        public decimal POquantity
        {
            get { return poquantity; }
            set { poquantity = value; }
        }

        public decimal POValue
        {
            get { return povalue; }
            set { povalue = value; }
        }

        public string POPartyName
        {
            get { return popartyname; }
            set { popartyname = value; }
        }

        public int POSKUId
        {
            get { return poskuid; }
            set { poskuid = value; }
        }

        public string Drg
        {
            get { return drg; }
            set { drg = value; }
        }

        public string DrgCategory
        {
            get { return drgcategory; }
            set { drgcategory = value; }
        }

        public string MFC
        {
            get { return mfc; }
            set { mfc = value; }
        }

        public string MFCDate
        {
            get { return mfcdate; }
            set { mfcdate = value; }
        }

        public decimal RMCost
        {
            get { return rmcost; }
            set { rmcost = value; }
        }

        public decimal FabricCost
        {
            get { return fabriccost; }
            set { fabriccost = value; }
        }

        public string Head3
        {
            get { return head3; }
            set { head3 = value; }
        }

        public DateTime HeadDate3
        {
            get { return headdate3; }
            set { headdate3 = value; }
        }

        public string InsPartyReferenceNumber
        {
            get { return inspartyreferencenumber; }
            set { inspartyreferencenumber = value; }
        }

        public DateTime InsPartyReferenceDate
        {
            get { return inspartyreferencedate; }
            set { inspartyreferencedate = value; }
        }

        /// <summary>
        /// LocalTransaportCost is the property name as written. Any column alias or binding that
        /// matches by name has to use the same spelling to fill it.
        /// </summary>
        public decimal LocalTransaportCost
        {
            get { return localtransaportcost; }
            set { localtransaportcost = value; }
        }

        public string Head4
        {
            get { return head4; }
            set { head4 = value; }
        }

        public DateTime HeadDate4
        {
            get { return headdate4; }
            set { headdate4 = value; }
        }

        public string Head5
        {
            get { return head5; }
            set { head5 = value; }
        }

        public DateTime HeadDate5
        {
            get { return headdate5; }
            set { headdate5 = value; }
        }

        public string SalNumber
        {
            get { return salnumber; }
            set { salnumber = value; }
        }

        public DateTime SalDate
        {
            get { return saldate; }
            set { saldate = value; }
        }

        public decimal SalRate
        {
            get { return salrate; }
            set { salrate = value; }
        }

        public decimal SalQuantity
        {
            get { return salquantity; }
            set { salquantity = value; }
        }

        public decimal SalValue
        {
            get { return salvalue; }
            set { salvalue = value; }
        }

        /// <summary>
        /// AssesableValue must be matched by this exact spelling wherever rows are filled by member
        /// name.
        /// </summary>
        public decimal AssesableValue
        {
            get { return assesablevalue; }
            set { assesablevalue = value; }
        }

        public string Transporter
        {
            get { return transporter; }
            set { transporter = value; }
        }

        public decimal CODAmount
        {
            get { return codamount; }
            set { codamount = value; }
        }

        public DateTime LRDate
        {
            get { return lrdate; }
            set { lrdate = value; }
        }

        public string LRNumber
        {
            get { return lrnumber; }
            set { lrnumber = value; }
        }

        public string SpecialInstruction
        {
            get { return specialinstruction; }
            set { specialinstruction = value; }
        }

        public string VoucherNumber
        {
            get { return vouchernumber; }
            set { vouchernumber = value; }
        }

        public DateTime VoucherDate
        {
            get { return voucherdate; }
            set { voucherdate = value; }
        }

        public decimal VoucherAmount
        {
            get { return voucheramount; }
            set { voucheramount = value; }
        }

        public int HeadAllocationId
        {
            get { return headallocationid; }
            set { headallocationid = value; }
        }

        public string MRNDate
        {
            get { return mrndate; }
            set { mrndate = value; }
        }

        public decimal LdDeduction
        {
            get { return lddeduction; }
            set { lddeduction = value; }
        }

        public decimal BalQuantity
        {
            get { return balquantity; }
            set { balquantity = value; }
        }

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public string MRStatus
        {
            get { return mrstatus; }
            set { mrstatus = value; }
        }

        /// <summary>
        /// PARTYNAME is all upper-case, unlike its neighbours. Any name-based mapping to it must
        /// use that casing, or the value stays null.
        /// </summary>
        public string PARTYNAME
        {
            get { return partyname; }
            set { partyname = value; }
        }        
    }
}
