/*
 * Holds one row of an item-level charges report, joining document header and references, party and
 * branch, item and SKU, item category, control account, city, registration numbers and a single
 * charge element's input and calculated value. It extends ReportPaginationDTO and adds only
 * field-backed properties with no logic or validation. Several money values come in pairs with an
 * FC variant, and each member of a pair is a separate field that is filled independently.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// A plain mutable class: a new instance holds only the initializer values below, and with no
    /// Equals override two rows compare by reference.
    /// </summary>
    public class ItemLevelChargesReportDTO : ReportPaginationDTO
    {
        private int documentid;
        private DateTime documentdate;
        private string documentnumber;
        private DateTime referencedate;
        private string referencenumber;
        private DateTime partyreferencedate;
        private string partyreferencenumber;
        /// <summary>
        /// Date fields have no initializer, so an unset DutyPaidBillDate, or any other date here,
        /// reads as DateTime.MinValue.
        /// </summary>
        private DateTime dutypaidbilldate;
        private string dutypaidbillnumber;
        private int partyid;
        private string accountcode;
        private string accountname;
        private int partybranchid;
        private string partybranchcode;
        private string partybranchname;
        /// <summary>
        /// Each total and item value has a separate FC field, and nothing converts one into the
        /// other through a rate: setting ItemBasicValue to 100 leaves ItemBasicValueFC at 0.
        /// </summary>
        private decimal totalquantity = default(decimal);
        private decimal totalitembasicvalue = default(decimal);
        private decimal totalnetvalue = default(decimal);
        private decimal totalnetvaluefc = default(decimal);
        private decimal totalitembasicvaluefc = default(decimal);
        /// <summary>
        /// Rate and RateFc are initialized with the int literal 0, which converts implicitly to
        /// decimal zero, the same value default(decimal) gives above.
        /// </summary>
        private decimal rate = 0;
        private decimal ratefc = 0;
        private decimal itemnetvalue = 0;
        private decimal itembasicvalue = 0;
        private decimal itembasicvaluefc = 0;
        private decimal itemnetvaluefc = 0;
        /// <summary>
        /// TransactionActualQuantity is independent of TotalQuantity; neither is checked against
        /// the other or against the item values.
        /// </summary>
        private decimal transactionactualquantity = 0;
        /// <summary>
        /// ItemId and SKUId start at -1 and their codes and names at the empty string, while
        /// PartyId, PartyBranchId and CityId start at 0 and the other strings at null, so the test
        /// for an unset value differs by field.
        /// </summary>
        private int itemid = -1;
        private string itemcode = "";
        private string itemname = "";
        private int skuid = -1;
        private string skucode = "";
        private string skuname = "";
        private string controlaccountcode;
        private string controlaccountname;
        private string itemcategorycode;
        private string itemcategoryname;
        private string tinnumber;
        private string cstnumber;
        private string excisecodenumber;
        private int cityid;
        private string citycode;
        private string cityname;
        private string chargeelementcode;
        private string chargeelementname;
        /// <summary>
        /// CalculatedValue and InputValue are stored separately; InputType, a byte code starting at
        /// 0, is kept as given and changes how neither value is read or set.
        /// </summary>
        private decimal calculatedvalue = default(decimal);
        private byte inputtype = 0;
        private decimal inputvalue = default(decimal);

        public int DocumentId { get { return documentid; } set { documentid = value; } }
        public DateTime DocumentDate { get { return documentdate; } set { documentdate = value; } }
        public string DocumentNumber { get { return documentnumber; } set { documentnumber = value; } }
        public DateTime ReferenceDate { get { return referencedate; } set { referencedate = value; } }
        public string ReferenceNumber { get { return referencenumber; } set { referencenumber = value; } }
        public DateTime PartyReferenceDate { get { return partyreferencedate; } set { partyreferencedate = value; } }
        public string PartyReferenceNumber { get { return partyreferencenumber; } set { partyreferencenumber = value; } }
        public string DutyPaidBillNumber { get { return dutypaidbillnumber; } set { dutypaidbillnumber = value; } }
        public DateTime DutyPaidBillDate { get { return dutypaidbilldate; } set { dutypaidbilldate = value; } }
        public int PartyId { get { return partyid; } set { partyid = value; } }
        public string AccountCode { get { return accountcode; } set { accountcode = value; } }
        public string AccountName { get { return accountname; } set { accountname = value; } }
        public int PartyBranchId { get { return partybranchid; } set { partybranchid = value; } }
        public string PartyBranchCode { get { return partybranchcode; } set { partybranchcode = value; } }
        public string PartyBranchName { get { return partybranchname; } set { partybranchname = value; } }
        public decimal TotalQuantity { get { return totalquantity; } set { totalquantity = value; } }
        public decimal TotalItemBasicValue { get { return totalitembasicvalue; } set { totalitembasicvalue = value; } }
        public decimal TotalNetValue { get { return totalnetvalue; } set { totalnetvalue = value; } }
        public decimal TotalItemBasicValueFC { get { return totalitembasicvaluefc; } set { totalitembasicvaluefc = value; } }
        public decimal TotalNetValueFC { get { return totalnetvaluefc; } set { totalnetvaluefc = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        /// <summary>
        /// The SKU properties use the spellings SKUId, SKUCode and SKUName, and the rate uses
        /// RateFc rather than RateFC, so any code that maps columns by name must use these exact
        /// spellings.
        /// </summary>
        public int SKUId { get { return skuid; } set { skuid = value; } }
        public string SKUCode { get { return skucode; } set { skucode = value; } }
        public string SKUName { get { return skuname; } set { skuname = value; } }
        public string ItemCategoryCode { get { return itemcategorycode; } set { itemcategorycode = value; } }
        public string ItemCategoryName { get { return itemcategoryname; } set { itemcategoryname = value; } }
        public string ControlAccountCode { get { return controlaccountcode; } set { controlaccountcode = value; } }
        public string ControlAccountName { get { return controlaccountname; } set { controlaccountname = value; } }
        public decimal ItemBasicValueFC { get { return itembasicvaluefc; } set { itembasicvaluefc = value; } }
        public decimal ItemBasicValue { get { return itembasicvalue; } set { itembasicvalue = value; } }
        public decimal ItemNetValueFC { get { return itemnetvaluefc; } set { itemnetvaluefc = value; } }
        public decimal ItemNetValue { get { return itemnetvalue; } set { itemnetvalue = value; } }
        public decimal TransactionActualQuantity { get { return transactionactualquantity; } set { transactionactualquantity = value; } }
        public decimal Rate { get { return rate; } set { rate = value; } }
        public decimal RateFc { get { return ratefc; } set { ratefc = value; } }
        public int CityId { get { return cityid; } set { cityid = value; } }
        public string CityCode { get { return citycode; } set { citycode = value; } }
        public string CityName { get { return cityname; } set { cityname = value; } }
        public string ExciseCodeNumber { get { return excisecodenumber; } set { excisecodenumber = value; } }
        /// <summary>
        /// TINNumber, CSTNumber and ExciseCodeNumber are plain strings with no format check, and
        /// they start at null.
        /// </summary>
        public string TINNumber { get { return tinnumber; } set { tinnumber = value; } }
        public string CSTNumber { get { return cstnumber; } set { cstnumber = value; } }
        public string ChargeElementCode { get { return chargeelementcode; } set { chargeelementcode = value; } }
        public string ChargeElementName { get { return chargeelementname; } set { chargeelementname = value; } }
        /// <summary>
        /// CalculatedValue is stored as given; nothing in this class recomputes it from InputValue,
        /// InputType or the item values.
        /// </summary>
        public decimal CalculatedValue { get { return calculatedvalue; } set { calculatedvalue = value; } }
        public decimal InputValue { get { return inputvalue; } set { inputvalue = value; } }
        public byte InputType { get { return inputtype; } set { inputtype = value; } }
    }
}
