/*
 * Holds one row of an item-level duty document report as a flat set of settable properties, with
 * no behaviour of its own beyond whatever ReportPaginationDTO supplies through inheritance.
 * Document, party, address and reference fields sit beside per-item duty and tax input and amount
 * values, with a parallel set of Total-prefixed values. Every property is a plain auto-property
 * with no validation, so the code that fills an instance decides which fields carry meaning. Unset
 * decimals and ints read as zero, and unset DateTime values read as DateTime.MinValue.
 */
using Microsoft.Extensions.ObjectPool;
using System;
using Evrenia.DevadminDAL;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead

{
    /// <summary>
    /// Members declared in ReportPaginationDTO are inherited alongside the properties below, and
    /// this class adds no logic around them.
    /// </summary>
    public class DutyDocumentItemLevelReportDTO: ReportPaginationDTO
    {
        #region Properties
        public string GSTINNumber { get; set; }
        public string SOLVOFENCode { get; set; }
        public string POS { get; set; }
        public string StateCode { get; set; }
        public string LRNumber { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string Address { get; set; }
        public string PortCode { get; set; }
        public string PrePreDocumentNumber { get; set; }
        /// <summary>
        /// DateTime here is not nullable, so a row with no date stores DateTime.MinValue, and
        /// readers cannot tell that apart from a missing value without a convention of their own;
        /// the same holds for every DateTime property in this class.
        /// </summary>
        public DateTime PrePreDocumentDate { get; set; }
       
        public string DutyPaidBillNumber { get; set; }
        public DateTime DutyPaidBillDate { get; set; }
        public DateTime RequiredDeliveryDate { get; set; }
        public string VATCategory { get; set; }
        public string VATSection { get; set; }
        public decimal TransactionActualQuantity { get; set; }
        public decimal BillValueDetail { get; set; }
        public int VATCommodityId { get; set; }
        public string VATCommodityCode { get; set; }
   
        public string PartyBranchCode { get; set; }
        public string PartyBranchName { get; set; }
        public string VATTINNumber { get; set; }
        public string VATCSTNumber { get; set; }
        public string BIZTransactionClassCode { get; set; }
        public int BIZTransactionClassId { get; set; }
        public string PartyReferenceNumber { get; set; }
        public DateTime PartyReferenceDate { get; set; }
        public DateTime DocumentDate { get; set; }
		/// <summary>
		/// The int identifiers default to zero when not set, so zero is the only built-in signal
		/// that an id was never filled.
		/// </summary>
		public int DocumentId { get; set; }
		public DateTime ReferenceDate { get; set; }
		public int DocumentDetailId { get; set; }
		public int TransactionTypeId { get; set; }
		public string TransactionTypeCode { get; set; }
		public string TransactionTypeName { get; set; }
		public string DocumentNumber { get; set; }
		public string ReferenceNumber { get; set; }
		public int PartyId { get; set; }
		public string PartyCode { get; set; }
		public string PartyName { get; set; }
		/// <summary>
		/// The Total-prefixed values are independent stored properties, not sums computed from the
		/// per-item fields. Nothing here keeps them in step with their per-item counterparts, so
		/// whatever fills the row must set both.
		/// </summary>
		public decimal TotalNetValue { get; set; }
        public decimal TotalQuantity { get; set; }
        public decimal TotalItemBasicValue { get; set; }
        public string ItemName { get; set; }
        public string ItemCode { get; set; }
        public int ItemId { get; set; }
        public string UOMCode { get; set; }
        public string CurrencyCode { get; set; }
        public string ExciseRegisterNumber { get; set; }
        public string DutyTariffCode { get; set; }
        public int PreDocumentId { get; set; }
        public DateTime PreDocumentDate { get; set; }
        public string PreDocumentNumber { get; set; }
        public decimal PreDutyInput { get; set; }
        public decimal DutyBEDInput { get; set; }
        public decimal DutyAEDInput { get; set; }
        public decimal DutySEDInput { get; set; }
        public decimal DutyCESSInput { get; set; }
        public decimal DutyHEDInput { get; set; }
        public decimal DutySERTaxInput { get; set; }
        public decimal TaxSTInput { get; set; }
        public decimal TaxSCInput { get; set; }
        public decimal TaxASCInput { get; set; }
        public decimal PreDutyAmount { get; set; }
        public decimal DutyCalculatedOn { get; set; }
        public decimal DutyBEDAmount { get; set; }
        public decimal DutyAEDAmount { get; set; }
        public decimal DutySEDAmount { get; set; }
        public decimal DutyCESSAmount { get; set; }
        public decimal DutyHEDAmount { get; set; }
        public decimal DutySERTaxAmount { get; set; }
        public decimal PreTaxAmount { get; set; }
        public decimal TaxCalculatedOn { get; set; }
        public decimal TaxSTAmount { get; set; }
        public decimal TaxSCAmount { get; set; }
        public decimal TaxASCAmount { get; set; }
        public decimal OthersAmount { get; set; }
        public decimal TotalFormsReceivedValue { get; set; }
        public decimal TotalFormsIssuedValue { get; set; }
     
        public decimal TotalPreDutyAmount { get; set; }
        public decimal TotalDutyCalculatedOn { get; set; }
        public decimal TotalDutyBEDAmount { get; set; }
        public decimal TotalDutyAEDAmount { get; set; }
        public decimal TotalDutySEDAmount { get; set; }
        public decimal TotalDutyCESSAmount { get; set; }
        public decimal TotalDutyHEDAmount { get; set; }
        public decimal TotalDutySERTaxAmount { get; set; }
        public decimal TotalPreTaxAmount { get; set; }
        public decimal TotalTaxCalculatedOn { get; set; }
        public decimal TotalTaxSTAmount { get; set; }
        public decimal TotalTaxSCAmount { get; set; }
        public decimal TotalTaxASCAmount { get; set; }
        public decimal TotalOthersAmount { get; set; }
        public decimal TotalDocumentValue { get; set; }
        public decimal TotalItemValue { get; set; }
        /// <summary>
        /// TotalTotalItemBasicValue is a separate property from TotalItemBasicValue; neither is
        /// derived from the other.
        /// </summary>
        public decimal TotalTotalItemBasicValue { get; set; }
        /// <summary>
        /// Each Input property has matching Amount and Total Amount properties; for example,
        /// CGSTInput pairs with CGSTAmount and TotalCGSTAmount. The IN-suffixed names, such as
        /// CGSTINInput, CGSTINAmount and TotalCGSTINAmount, form a second group of the same shape
        /// that is stored separately.
        /// </summary>
        public decimal CGSTInput { get; set; }
        public decimal SGSTInput { get; set; }
        public decimal IGSTInput { get; set; }
        public decimal CESSGSTInput { get; set; }
        public decimal CGSTINInput { get; set; }
        public decimal SGSTINInput { get; set; }
        public decimal IGSTINInput { get; set; }
        public decimal CESSGSTINInput { get; set; }
        public decimal CGSTAmount { get; set; }
        public decimal SGSTAmount { get; set; }
        public decimal IGSTAmount { get; set; }
        public decimal CESSGSTAmount { get; set; }
        public decimal CGSTINAmount { get; set; }
        public decimal SGSTINAmount { get; set; }
        public decimal IGSTINAmount { get; set; }
        public decimal CESSGSTINAmount { get; set; }
        public decimal TotalCGSTAmount { get; set; }
        public decimal TotalSGSTAmount { get; set; }
        public decimal TotalIGSTAmount { get; set; }
        public decimal TotalCESSGSTAmount { get; set; }
        public decimal TotalCGSTINAmount { get; set; }
        public decimal TotalSGSTINAmount { get; set; }
        public decimal TotalIGSTINAmount { get; set; }
        public decimal TotalCESSGSTINAmount { get; set; }
        
        /// <summary>
        /// TaxableValue, TotalTaxableValue and Label are the only virtual members here, so a
        /// derived class can replace their accessors while every other property keeps this
        /// behaviour.
        /// </summary>
        public virtual decimal TaxableValue { get; set; }
        public virtual decimal TotalTaxableValue { get; set; }
        /// <summary>
        /// NumberOfRecords is a long, unlike the int ids, so a count above int.MaxValue still fits.
        /// </summary>
        public long NumberOfRecords { get; set; }
        /// <summary>
        /// Label starts as an empty string rather than null, so a fresh instance can be read
        /// without a null check until something assigns null to it.
        /// </summary>
        public virtual string Label { get; set; }= "";
        #endregion
        #region Constructor Block
        /// <summary>
        /// The parameterless constructor adds nothing. Label's initializer runs before this body,
        /// and every other property keeps its type default.
        /// </summary>
        public DutyDocumentItemLevelReportDTO()
        {
        }
        #endregion
    }
}
