/*
 * Holds one line of document data as plain properties. It covers party and branch, account, item
 * and SKU, unit of measure, rate and currency, quantity, several reference-id strings, open
 * contact details and a block of allocation ids. Every property is a direct get/set over its own
 * private field, with no validation, conversion or link between properties, so a caller gets back
 * exactly what it stored. Some fields start at -1 or at an empty string instead of the type
 * default, so a new instance is not all zeros and nulls.
 */
namespace TalraVia.DTO.MMHead
{
 /// <summary>
 /// No constructor is declared, so the default parameterless one applies and the field initializers
 /// below set the starting values for each new instance.
 /// </summary>
 public class ProformaInvoiceDTO
    {
        /// <summary>
        /// Int ids with no initializer, like this one, read 0 until set, and nothing here checks
        /// that a stored id points at an existing record.
        /// </summary>
        private int partyid;
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }
        private int partybranchid;
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }
        private int dutytransactiontypeid;
        public int DutyTransactionTypeId
        {
            get { return dutytransactiontypeid; }
            set { dutytransactiontypeid = value; }
        }

        private int accountid;
        public int AccountId
        {
            get { return accountid; }
            set { accountid = value; }
        }
        private int itemid;
        /// <summary> 
        ///  this property is used for getting or setting the ItemId 
        /// <summary> 
        public int ItemId

        {
            get { return itemid; }
            set { itemid = value; }
        }
        private int skuid;
        /// <summary> 
        ///  this property is used for getting or setting the SKUId 
        /// <summary> 
        public int SKUId

        {
            get { return skuid; }
            set { skuid = value; }
        }

        /// <summary>
        /// Starts as null, unlike the string fields further down that are initialised to an empty
        /// string, so a reader should check for null before treating it as text.
        /// </summary>
        private string productdescription;
        /// <summary> 
        ///  this property is used for getting or setting the ProductDescription 
        /// <summary> 
        public string ProductDescription

        {
            get { return productdescription; }
            set { productdescription = value; }
        }
        private string itemcode;
        /// <summary> 
        ///  this property is used for getting or setting the ItemCode 
        /// <summary> 
        public string ItemCode

        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        private string itemname;
        /// <summary> 
        ///  this property is used for getting or setting the ItemName 
        /// <summary> 
        public string ItemName

        {
            get { return itemname; }
            set { itemname = value; }
        }
        private string skucode;
        /// <summary> 
        ///  this property is used for getting or setting the SKUCode 
        /// <summary> 
        public string SKUCode

        {
            get { return skucode; }
            set { skucode = value; }
        }
        private string skuname;
        /// <summary> 
        ///  this property is used for getting or setting the SKUName 
        /// <summary> 
        public string SKUName

        {
            get { return skuname; }
            set { skuname = value; }
        }
        private int stockuomid;
        /// <summary> 
        ///  this property is used for getting or setting the StockUOMId 
        /// <summary> 
        public int StockUOMId

        {
            get { return stockuomid; }
            set { stockuomid = value; }
        }
        private string uomcode;
        /// <summary> 
        ///  this property is used for getting or setting the UOMCode 
        /// <summary> 
        public string UOMCode

        {
            get { return uomcode; }
            set { uomcode = value; }
        }
        private string uomname;
        /// <summary> 
        ///  this property is used for getting or setting the UOMName 
        /// <summary> 
        public string UOMName

        {
            get { return uomname; }
            set { uomname = value; }
        }
        /// <summary>
        /// Stored as given, with no rounding or range check, so zero or negative rates are kept;
        /// 12.345 reads back as 12.345.
        /// </summary>
        private decimal rate;
        /// <summary> 
        ///  this property is used for getting or setting the Rate 
        /// <summary> 
        public decimal Rate

        {
            get { return rate; }
            set { rate = value; }
        }
        private int currencyid;
        /// <summary> 
        ///  this property is used for getting or setting the CurrencyId 
        /// <summary> 
        public int CurrencyId

        {
            get { return currencyid; }
            set { currencyid = value; }
        }
        private string currencycode;
        /// <summary> 
        ///  this property is used for getting or setting the CurrencyCode 
        /// <summary> 
        public string CurrencyCode

        {
            get { return currencycode; }
            set { currencycode = value; }
        }
        /// <summary>
        /// Quantity is never multiplied by Rate in this class: with Rate 2.5 and Quantity 4, no
        /// property holds 10, so any line amount has to be worked out by the caller.
        /// </summary>
        private decimal quantity;
        public decimal Quantity

        {
            get { return quantity; }
            set { quantity = value; }
        }
        /// <summary>
        /// Not assigned automatically, so two instances can carry the same SlNo unless the code
        /// that fills them numbers them.
        /// </summary>
        private int slno;
        public int SlNo

        {
            get { return slno; }
            set { slno = value; }
        }
        /// <summary>
        /// Initialised to an empty string, so reads return "" rather than null until set; the
        /// setter does not guard, so assigning null stores null.
        /// </summary>
        private string monthlyattendanceids = "";
        public string MonthlyAttendanceIds

        {
            get { return monthlyattendanceids; }
            set { monthlyattendanceids = value; }
        }
        /// <summary>
        /// Starts at -1 rather than 0, so a fresh instance reads -1 here; an explicit -1 set later
        /// looks the same.
        /// </summary>
        private int serviceruleid = -1;
        public int ServiceRuleId

        {
            get { return serviceruleid; }
            set { serviceruleid = value; }
        }
        /// <summary>
        /// Has no initializer and so reads null, unlike DocumentIds and DocumentDetailIds, which
        /// start as an empty string.
        /// </summary>
        private string claimids;
        public string ClaimIDs

        {
            get { return claimids; }
            set { claimids = value; }
        }

        /// <summary>
        /// Not clamped: values such as 150 or -5 are stored unchanged.
        /// </summary>
        private decimal recoverypercentage;
        public decimal RecoveryPercentage

        {
            get { return recoverypercentage; }
            set { recoverypercentage = value; }
        }
        private string documentids = "";
        public string DocumentIds

        {
            get { return documentids; }
            set { documentids = value; }
        }
        private string documentdetailids = "";
        public string DocumentDetailIds

        {
            get { return documentdetailids; }
            set { documentdetailids = value; }
        }

        private string partyreferenceno = "";
        public string PartyReferenceNo

        {
            get { return partyreferenceno; }
            set { partyreferenceno = value; }
        }
        /// <summary>
        /// This and GSTTableId and DutyTableDetailId below start at -1, while RatePerUOMId and
        /// DocumentDetailId start at 0, so code that checks for "not set" must use the right
        /// sentinel for each field.
        /// </summary>
        private int sodocumentid = -1;
        public int SoDocumentId

        {
            get { return sodocumentid; }
            set { sodocumentid = value; }
        }
        private int gsttableid = -1;
        public int GSTTableId

        {
            get { return gsttableid; }
            set { gsttableid = value; }
        }
        private int dutytabledetailid = -1;
        public int DutyTableDetailId

        {
            get { return dutytabledetailid; }
            set { dutytabledetailid = value; }
        }
        private int rateperuomid;
        public int RatePerUOMId

        {
            get { return rateperuomid; }
            set { rateperuomid = value; }
        }
        private int documentdetailid;
        public int DocumentDetailId

        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }
        /// <summary>
        /// Kept apart from Rate, and no relation between the two is enforced here.
        /// </summary>
        private decimal mrprate;
        public decimal MRPRate

        {
            get { return mrprate; }
            set { mrprate = value; }
        }
        private int paymenttermid;
        public int PaymentTermId

        {
            get { return paymenttermid; }
            set { paymenttermid = value; }
        }

        /// <summary>
        /// Starts at -1; the Open* strings that follow have no initializer and read null until set,
        /// and none of them has format checks.
        /// </summary>
        private int contactid = -1;
        public int ContactId

        {
            get { return contactid; }
            set { contactid = value; }
        }
        private string opengstno;
        public string OpenGSTNo

        {
            get { return opengstno; }
            set { opengstno = value; }
        }
        private string openname;
        public string OpenName

        {
            get { return openname; }
            set { openname = value; }
        }
        private string openphone;
        public string OpenPhone

        {
            get { return openphone; }
            set { openphone = value; }
        }
        private string openmail;
        public string OpenMail

        {
            get { return openmail; }
            set { openmail = value; }
        }
        /// <summary>
        /// Starts at -1 like ContactId.
        /// </summary>
        private int inchargeid = -1;
        public int InChargeId

        {
            get { return inchargeid; }
            set { inchargeid = value; }
        }
        private string remarks;
        public string Remarks

        {
            get { return remarks; }
            set { remarks = value; }
        }
        /// <summary>
        /// Starts as an empty string, whereas Remarks above starts as null.
        /// </summary>
        private string lineremarks = "";
        public string LineRemarks

        {
            get { return lineremarks; }
            set { lineremarks = value; }
        }

        /// <summary>
        /// AllocationId and the five Alloted* ids after it all start at -1, and setting one does
        /// not change the others, so a caller must fill the whole group to keep it consistent.
        /// </summary>
        private int allocationid = -1;
        public int AllocationId

        {
            get { return allocationid; }
            set { allocationid = value; }
        }
        private int allotedbiztransactiontypeid = -1;
        public int AllotedBizTransactionTypeId

        {
            get { return allotedbiztransactiontypeid; }
            set { allotedbiztransactiontypeid = value; }
        }
        private int allotedheadertypeid = -1;
        public int AllotedHeaderTypeId

        {
            get { return allotedheadertypeid; }
            set { allotedheadertypeid = value; }
        }
        private int allotedheaderobjectid = -1;
        public int AllotedHeaderObjectId

        {
            get { return allotedheaderobjectid; }
            set { allotedheaderobjectid = value; }
        }
        private int allotedobjecttypeid = -1;
        public int AllotedObjectTypeId

        {
            get { return allotedobjecttypeid; }
            set { allotedobjecttypeid = value; }
        }
        private int allotedobjectid = -1;
        public int AllotedObjectId

        {
            get { return allotedobjectid; }
            set { allotedobjectid = value; }
        }
        /// <summary>
        /// A plain int with default 0; negative values are accepted.
        /// </summary>
        private int leadtime;
        public int LeadTime

        {
            get { return leadtime; }
            set { leadtime = value; }
        }
        private string specifications;
        public string Specifications

        {
            get { return specifications; }
            set { specifications = value; }
        }
        /// <summary>
        /// A free string: no fixed set of values is enforced here, and it reads null until set.
        /// </summary>
        private string recordtype;
        public string RecordType

        {
            get { return recordtype; }
            set { recordtype = value; }
        }


    }
}
