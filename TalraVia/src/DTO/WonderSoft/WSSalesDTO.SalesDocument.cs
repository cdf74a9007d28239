/*
 * Holds the header of one document as a flat set of public, settable properties, with no
 * constructor, methods or checks of its own. Almost every value is a string, so amounts, counts,
 * dates, times and flags are kept exactly as they were given. Converting or validating them is
 * left to whatever code reads the object. A single list, OrderDate, and three nested objects at
 * the end (Items, Payments, Customers) carry further data beyond the header fields. Setting one
 * property never changes another, and a new instance starts with every property null.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.WonderSoft
{
    /// <summary>
    /// Callers fill this object one property at a time. There is no constructor logic and no
    /// validation, so an instance can hold any mix of null and set values and still be used as it
    /// is.
    /// </summary>
    public class WSSalesDTO
    {
        /// <summary>
        /// Identifiers like this one are strings. Leading zeros and non-numeric codes are kept as
        /// given, so compare them as text and not as numbers.
        /// </summary>
        public string? StagingID { get; set; }
        /// <summary>
        /// The date and time are two separate strings with no format enforced on either. Combining
        /// them into one moment is up to the reader, and either one may be null while the other is
        /// set.
        /// </summary>
        public string? DocDate { get; set; }
        public string? DocTime { get; set; }
        /// <summary>
        /// DocNumber, DocNumber2, WSDocNumber, SaleDocNumber and POSBillNo further down are
        /// independent properties. Nothing here copies one into another, so each must be assigned
        /// on its own.
        /// </summary>
        public string? DocNumber { get; set; }
        public string? BillNumber { get; set; }
        public string? TransactionValidity { get; set; }
        public string? DocType { get; set; }
        public string? StoreCode { get; set; }
        public string? StoreGSTIN { get; set; }
        public string? CustomerCode { get; set; }
        public string? WSCustomerCode { get; set; }
        public string? CustomerGSTIN { get; set; }
        /// <summary>
        /// Unlike the other date fields, this one is a list, so it can hold zero, one or several
        /// strings. Null and an empty list are different states, and code that indexes it should
        /// check for both; for example, reading OrderDate[0] on an empty list throws.
        /// </summary>
        public List<string>? OrderDate { get; set; }
        public string? OrderNumber { get; set; }
        public string? RefDocDate { get; set; }
        public string? RefDocNumber { get; set; }
        /// <summary>
        /// Totals are text, not numbers. Parsing them means choosing a culture and handling null or
        /// blank values. No check ties these totals to each other or to Items, so a TotalAmount of
        /// "100.00" is accepted whatever the line items add up to.
        /// </summary>
        public string? TotalItems { get; set; }
        public string? TotalQuantity { get; set; }
        public string? TotalTax { get; set; }
        public string? TotalAmount { get; set; }
        public string? ROD { get; set; }
        public string? Remarks { get; set; }
        /// <summary>
        /// Billing and delivery details are kept as separate groups of address lines, pincode,
        /// state and city. Filling one group leaves the other untouched, so a missing delivery
        /// address does not fall back to the billing address here.
        /// </summary>
        public string? BillingAddress1 { get; set; }
        public string? BillingAddress2 { get; set; }
        public string? BillingAddress3 { get; set; }
        public string? BillingPincode { get; set; }
        public string? BillingCityCode { get; set; }
        public string? BillingStateCode { get; set; }
        public string? BillingStateName { get; set; }
        public string? DeliveryAddress1 { get; set; }
        public string? DeliveryAddress2 { get; set; }
        public string? DeliveryAddress3 { get; set; }
        public string? DeliveryPincode { get; set; }
        public string? DeliveryStateCode { get; set; }
        public string? AlternateStateCode { get; set; }
        public string? DeliveryStateName { get; set; }
        public string? DeliveryCityCode { get; set; }
        public string? DeliveryCityName { get; set; }
        public string? UserName { get; set; }
        public string? UserID { get; set; }
        public string? CreatedOn { get; set; }
        public string? TotalDiscount { get; set; }
        public string? CustomerMobile { get; set; }
        public string? BillTime { get; set; }
        public string? CurrencyCode { get; set; }
        public string? CurrencyDescription { get; set; }
        public string? TotalNet { get; set; }
        public string? TotalPayment { get; set; }
        public string? DocNumber2 { get; set; }
        public string? CustomerType { get; set; }
        public string? EmployeeID { get; set; }
        public string? CustomerName { get; set; }
        public string? DiscountPercentage { get; set; }
        /// <summary>
        /// These per-tax values sit beside TotalTax as separate strings. The class never adds them
        /// up, so a rule that their sum must equal TotalTax is not enforced here.
        /// </summary>
        public string? CGSTValue { get; set; }
        public string? SGSTValue { get; set; }
        public string? IGSTValue { get; set; }
        public string? UTGSTValue { get; set; }
        public string? CESSValue { get; set; }
        public string? TaxableValue { get; set; }
        public string? OrderStoreCode { get; set; }
        public string? OtherDiscountAmount { get; set; }
        public string? CompanyID { get; set; }
        public string? LoggedInUserMobile { get; set; }
        public string? SalesmanName { get; set; }
        public string? SalesmanCode { get; set; }
        public string? BuyerSource { get; set; }
        public string? LeadID { get; set; }
        public string? ManualBillNumber { get; set; }
        public string? ManualBillDate { get; set; }
        public string? RefOrderNumber { get; set; }
        public string? OrderInternalNumber { get; set; }
        public string? OrderStatus { get; set; }
        public string? ErpCode4ROD { get; set; }
        public string? ErpCode4Discount { get; set; }
        public string? PaymentIntegration { get; set; }
        public string? ConsignmentStockLocation { get; set; }
        /// <summary>
        /// Yes/no settings like this one are strings, not booleans. The accepted spellings are
        /// whatever the producer sends, so compare them with care rather than assuming a single
        /// fixed value.
        /// </summary>
        public string? AllowCredit { get; set; }
        public string? CountryCode { get; set; }
        public string? OrderOrigin { get; set; }
        public string? StoreName { get; set; }
        public string? StoreRegionName { get; set; }
        public string? StoreEmail { get; set; }
        public string? SStateAbbreviation { get; set; }
        public string? NexusRefCode { get; set; }
        public string? BillDate { get; set; }
        public string? AlternateCode { get; set; }
        public string? StoreRemarks { get; set; }
        public string? WSStoreCode { get; set; }
        public string? OtherChargeIntegration { get; set; }
        public string? OldStoreCode { get; set; }
        /// <summary>
        /// OtherCredits and OtherDebits are distinct from OtherCredit and OtherDebit further down.
        /// All four hold separate values that this class never keeps in step.
        /// </summary>
        public string? OtherCredits { get; set; }
        public string? OtherDebits { get; set; }
        public string? DocSeries { get; set; }
        public string? TerminalNumber { get; set; }
        public string? WSDocNumber { get; set; }
        public string? TransID { get; set; }
        public string? ErpCode4PDiscount { get; set; }
        public string? SaleDocNumber { get; set; }
        public string? SaleDocSeries { get; set; }
        public string? WSDN { get; set; }
        public string? ErpCode4ValDiff { get; set; }
        public string? ConsiderPOSOrderBillAsRegularBill { get; set; }
        public string? StateCode { get; set; }
        public string? ServerReferenceDate { get; set; }
        /// <summary>
        /// The order-side customer name and point-of-delivery address are stored apart from the
        /// billing, delivery, ship-to and customer address groups. A value set here shows up in
        /// none of those groups.
        /// </summary>
        public string? OrdCustomerName { get; set; }
        public string? OrdPODAddress1 { get; set; }
        public string? OrdPODAddress2 { get; set; }
        public string? OrdPODAddress3 { get; set; }
        public string? OrdPODStateName { get; set; }
        public string? OrdPODStateCode { get; set; }
        public string? PODStateCode { get; set; }
        public string? OrdPODPincode { get; set; }
        public string? SourceChannel { get; set; }
        public string? InvoiceNumber { get; set; }
        public string? ShipmentNumber { get; set; }
        public string? TransportName { get; set; }
        public string? RefChannelName { get; set; }
        public string? RefChannelCode { get; set; }
        public string? AWBNumber { get; set; }
        public string? SiteID { get; set; }
        public string? ReasonCode { get; set; }
        public string? OtherDiscountPercentage { get; set; }
        public string? IRN { get; set; }
        public string? QRCode { get; set; }
        public string? BillQRCode { get; set; }
        public string? POSOrderBasedBillProcess { get; set; }
        public string? ERPOrderBasedBillProcess { get; set; }
        public string? DiscountPosting { get; set; }
        public string? TaxMode { get; set; }
        public string? IsExportExempt { get; set; }
        public string? POSPincode { get; set; }
        public string POSAlternateStateCode { get; set; }
        public string? POSState { get; set; }
        public string? POSAddress1 { get; set; }
        public string? POSAddress2 { get; set; }
        public string? POSAddress3 { get; set; }
        public string? AcknowledgeDate { get; set; }
        public string? AcknowledgeNumber { get; set; }
        public string? BalanceGiven { get; set; }
        public string? ErpCode4OtherDiscount { get; set; }
        public string? IsFranchise { get; set; }
        public string? TaxType { get; set; }
        public string? OrderNumber2 { get; set; }
        public string? SchemeCode { get; set; }
        public string? SchemeDescription { get; set; }
        public string? SchemeDiscountAmount { get; set; }
        public string? SchemeDiscountPercentage { get; set; }
        public string? StoreStateName { get; set; }
        public string? StoreCityName { get; set; }
        public string? TillID { get; set; }
        public string? TillOpenDate { get; set; }
        public string? TillOpenTime { get; set; }
        public string? ReferenceWSDN { get; set; }
        public string? GSTStateCode { get; set; }
        public string? AlternateState { get; set; }
        public string? AlternateClusterCode { get; set; }
        public string? StoreClusterName { get; set; }
        public string? RefChannelOrderNo { get; set; }
        public string? StoreMobile { get; set; }
        public string? ShortDescription { get; set; }
        public string? AgreeToReceiveEmail { get; set; }
        public string? AgreeToReceiveSMS { get; set; }
        public string? AgreeToReceiveWAM { get; set; }
        public string? WillingToCLP { get; set; }
        public string? PointsAdded { get; set; }
        public string? CINNumber { get; set; }
        public string? StoreAddress { get; set; }
        public string? ContactPerson { get; set; }
        public string? ContactPersonEmailID { get; set; }
        public string? StorePincode { get; set; }
        /// <summary>
        /// FirstName and LastName exist alongside CustomerName and OrdCustomerName. None of them is
        /// derived from another, so a full name is never assembled automatically.
        /// </summary>
        public string? FirstName { get; set; }
        public string? LastName { get; set; }
        public string? Gender { get; set; }
        public string? MaritalStatus { get; set; }
        public string? DOB { get; set; }
        public string? CAState { get; set; }
        public string? CACity { get; set; }
        public string? GSTIN { get; set; }
        public string? Latitude { get; set; }
        public string? Longitude { get; set; }
        public string? StoreCountryName { get; set; }
        public string? CAAddress1 { get; set; }
        public string? CAAddress2 { get; set; }
        public string? CAPincode { get; set; }
        public string? CAMobileNumber { get; set; }
        public string? CAContactPerson { get; set; }
        public string? POSBillNo { get; set; }
        public string? CompanyEmployeeID { get; set; }
        public string? PrescriptionNo { get; set; }
        public string? UIN { get; set; }
        public string? ISDCode { get; set; }
        public string? StoreAddress2 { get; set; }
        public string StoreAddress3 { get; set; }
        public string? IntegrationID { get; set; }
        public string? OrderWSDN { get; set; }
        public string? StoreBrandName { get; set; }
        public string? DoctorName { get; set; }
        public string? InvoiceURL { get; set; }
        public string? PANNumber { get; set; }
        public string? OtherCredit { get; set; }
        public string? OtherDebit { get; set; }
        public string? IsSRRCreated { get; set; }
        public string? DeliveryFromStoreCode { get; set; }
        public string? IsDeliveryFromWH { get; set; }
        public string? TransactionCode { get; set; }
        public string? APIKeyword { get; set; }
        public string? JobCardNumber { get; set; }
        public string? SalesType { get; set; }
        /// <summary>
        /// Cancellation is described by four independent strings. Nothing requires CancelledDate,
        /// CancelledBy or CancelledReason to be set when IsCancelled is set, or to be cleared when
        /// it is not.
        /// </summary>
        public string? IsCancelled { get; set; }
        public string? CancelledDate { get; set; }
        public string? CancelledBy { get; set; }
        public string? CancelledReason { get; set; }
        public string? TotalBillDiscount { get; set; }
        public string? NationalityCode { get; set; }
        public string? NationalityDescription { get; set; }
        public string? ShippingCharge { get; set; }
        public string? StoreAbbrevation { get; set; }
        public string? OrderWSDN2 { get; set; }
        public string? DLNumber { get; set; }
        public string? UserFullName { get; set; }
        public string? BaseTransID { get; set; }
        public string? BaseVendorDocNumber { get; set; }
        public string? DStateAbbreviation { get; set; }
        public string? CustomerAddressID { get; set; }
        public string? OrderWSDN4SRagainstSale { get; set; }
        public string? BusinessTransactionType { get; set; }
        public string? PointsAccumulationFlag { get; set; }
        public string? OriginOrderWSDN { get; set; }
        public string? OriginOrderDate { get; set; }
        /// <summary>
        /// The year and month fields are stored separately from DocDate and BillDate and are not
        /// computed from them. They can disagree with those dates if a producer sets them
        /// inconsistently.
        /// </summary>
        public string? FinancialYear { get; set; }
        public string? CalendarYear { get; set; }
        public string? CalendarMonth { get; set; }
        public string? ExchangeRate { get; set; }
        public string? BStateAbbreviation { get; set; }
        public string? IsDoorDelivery { get; set; }
        /// <summary>
        /// Ship-to data has its own address, state, city and area fields. Pairs such as ShipToState
        /// and ShipToStateName, or ShipToCity and ShipToCityName, are separate properties and may
        /// hold different text.
        /// </summary>
        public string? ShipToAddress1 { get; set; }
        public string? ShipToAddress2 { get; set; }
        public string? ShipToAddress3 { get; set; }
        public string? ShipToPincode { get; set; }
        public string? ShipToState { get; set; }
        public string? ShipToStateAbbreviation { get; set; }
        public string? ShipToStateGSTStateCode { get; set; }
        /// <summary>
        /// The customer address group is separate from the billing and ship-to groups. Customer
        /// data can therefore appear both here and inside the nested Customers object without
        /// anything keeping the two copies equal.
        /// </summary>
        public string? CAddress1 { get; set; }
        public string? CAddress2 { get; set; }
        public string? CAddress3 { get; set; }
        public string? CPincode { get; set; }
        public string? CustomerState { get; set; }
        public string? CustomerStateAbbreviation { get; set; }
        public string? CustomerStateGSTStateCode { get; set; }
        public string? DeliveryTypeCode { get; set; }
        public string? ParentOrderWSDN { get; set; }
        public string? OriginStoreCode { get; set; }
        public string? TaxCalcType { get; set; }
        public string? CustomerUIN { get; set; }
        public string? TODInvoiceNumber { get; set; }
        public string? ShippingPackageCode { get; set; }
        public string? ReferenceSeries { get; set; }
        public string? ShipToCityCode { get; set; }
        public string? ShipToCityName { get; set; }
        public string? ShipToAreaCode { get; set; }
        public string? ShipToAreaName { get; set; }
        public string? ShipToAreaAbbreviation { get; set; }
        public string? ShipToAreaPincode { get; set; }
        public string? ShipToStateName { get; set; }
        public string? CPhone { get; set; }
        public string? CEmail { get; set; }
        public string? StoreCityCode { get; set; }
        public string? CustomerAddressCode { get; set; }
        /// <summary>
        /// The ship-from address is a self-contained group of six strings. It is not filled from
        /// the store address fields declared earlier.
        /// </summary>
        public string? ShipFromAddress1 { get; set; }
        public string? ShipFromAddress2 { get; set; }
        public string? ShipFromAddress3 { get; set; }
        public string? ShipFromState { get; set; }
        public string? ShipFromCity { get; set; }
        public string? ShipFromPinCode { get; set; }
        /// <summary>
        /// OrderNo, OrderSeries and the related order fields are separate from OrderNumber and
        /// OrderNumber2 above. This class does not relate them to each other.
        /// </summary>
        public string? OrderNo { get; set; }
        public string? OrderSeries { get; set; }
        public string? OrderedStoreCode { get; set; }
        public string? OrderTerminalNumber { get; set; }
        public string? OrderTransID { get; set; }
        public string? PODAddress1 { get; set; }
        public string? PODAddress2 { get; set; }
        public string? PODAddress3 { get; set; }
        public string? PODStateGSTStateCode { get; set; }
        public string? PODPinCode { get; set; }
        public string? PODAreaCode { get; set; }
        public string? CAreaCode { get; set; }
        public string? ShipFromAreaCode { get; set; }
        public string? ShipToCity { get; set; }
        public string? ParentOrderDocNumber { get; set; }
        public string? Narration { get; set; }
        public string? CustomerStateName { get; set; }
        public string? SalesDocType4OSO { get; set; }
        public string? IP { get; set; }
        /// <summary>
        /// The three nested objects start out null, so a header without them is valid here. Code
        /// that walks items, payments or customer data must check for null before using them.
        /// </summary>
        public SalesItemss? Items { get; set; }
        public Paymentss? Payments { get; set; }
        /// <summary>
        /// This property has the same name as its type, which C# allows. Inside this class the name
        /// Customers resolves to the property or to the type depending on how it is used.
        /// </summary>
        public Customers? Customers { get; set; }
    }

}
