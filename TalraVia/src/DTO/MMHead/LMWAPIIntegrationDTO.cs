/*
 * Defines a nested order payload along with flattened and response forms. LMWAPITransferDTO groups
 * a buyer, document details, order references, a list of ordered items each with its own list of
 * add-on offers, and additional properties; the letter prefixes C_, D_, R_, I_ and A_ mark the
 * section a field belongs to. LMWAPITransferFlatDTO repeats the C_, D_, R_ and A_ values in one
 * object but has no item list, so item data travels only in the nested form. LMWAPIResponseDTO
 * holds a status, message and transaction id.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.MMHead
{
    public class LMWAPITransferDTO
    {
        /// <summary>
        /// The section objects and the item list are null until assigned and nothing here creates
        /// them, so code reading Buyer.C_LegalName or OrderedItems must set or check them first.
        /// </summary>
        BuyerDTO buyer;
        DocDetailsDTO docdetails;
        ReferencesOrderDTO referencesorder;
        List<OrderedItemsDTO> ordereditems;
        AdditionalPropertiesDTO additionalproperties;
        public BuyerDTO Buyer { get { return buyer; } set { buyer = value; } }
        public DocDetailsDTO DocDetails { get { return docdetails; } set { docdetails = value; } }
        public ReferencesOrderDTO ReferencesOrder { get { return referencesorder; } set { referencesorder = value; } }
        public List<OrderedItemsDTO> OrderedItems { get { return ordereditems; } set { ordereditems = value; } }
        public AdditionalPropertiesDTO AdditionalProperties { get { return additionalproperties; } set { additionalproperties = value; } }
    }
    public class BuyerDTO
    {
        public string C_InternalID { get; set; }
        public string C_LegalName { get; set; }
    }
    public class DocDetailsDTO
    {
        public string D_OrderNumber { get; set; }
        public string D_OrderStatus { get; set; }
        public string D_TotalPaymentDuePriceCurrency { get; set; }
        public decimal D_TotalPaymentDueMinPrice { get; set; }
        /// <summary>
        /// Dates in these DTOs are strings, so their format is whatever the filler writes;
        /// D_PaymentTerms is a decimal rather than a date or text.
        /// </summary>
        public string D_ExpiryDate { get; set; }
        public decimal D_PaymentTerms { get; set; }
        public string D_OrderedDate { get; set; }
    }
    public class ReferencesOrderDTO
    {
        public string R_OrderNumber { get; set; }
        public decimal R_Discount { get; set; }
        public string R_DiscountCurrency { get; set; }
        public string R_PaymentDueDate { get; set; }
        public string R_OrderStatus { get; set; }
        public string R_OrderedDate { get; set; }
    }
    public class OrderedItemsDTO
    {
        public string I_Number { get; set; }
        public string I_Name { get; set; }
        public string I_Purpose { get; set; }
        public string I_Type { get; set; }
        public string I_SOLVOFENCode { get; set; }
        public string I_URL { get; set; }
        public decimal I_Price { get; set; }
        public string I_PriceCurrency { get; set; }
        public decimal I_CostPerItem { get; set; }
        public string I_SKU { get; set; }
        public string I_ProductionDate { get; set; }
        public string I_ExpiryDate { get; set; }
        public decimal I_Quantity { get; set; }
        public string I_Units { get; set; }
        /// <summary>
        /// Each item carries its own add-on list, null until set; an item with no offers may leave
        /// it null or empty, so readers have to handle both.
        /// </summary>
        public List<I_ItemOffersAddOnDTO> I_ItemOffersAddOn { get; set; }
    }
    public class I_ItemOffersAddOnDTO
    {
        /// <summary>
        /// The add-on's type property is lower-case, while I_Price and I_Name reuse the item field
        /// names; name-based mapping sees these exact spellings.
        /// </summary>
        public string type { get; set; }
        public decimal I_Price { get; set; }
        public string I_Name { get; set; }
    }
    public class AdditionalPropertiesDTO
    {
        public decimal A_TDS { get; set; }
        public decimal A_RoundOff { get; set; }
        public string A_AccountingDate { get; set; }
    }
    /// <summary>
    /// Field names and types match the nested sections one for one (Buyer 2, DocDetails 7,
    /// ReferencesOrder 6, AdditionalProperties 3), so a flat row can be copied to or from those
    /// sections by name.
    /// </summary>
    public class LMWAPITransferFlatDTO
    {
        public string C_InternalID { get; set; }
        public string C_LegalName { get; set; }
        public string D_OrderNumber { get; set; }
        public string D_OrderStatus { get; set; }
        public string D_TotalPaymentDuePriceCurrency { get; set; }
        public decimal D_TotalPaymentDueMinPrice { get; set; }
        public string D_ExpiryDate { get; set; }
        public decimal D_PaymentTerms { get; set; }
        public string D_OrderedDate { get; set; }
        public string R_OrderNumber { get; set; }
        public decimal R_Discount { get; set; }
        public string R_DiscountCurrency { get; set; }
        public string R_PaymentDueDate { get; set; }
        public string R_OrderStatus { get; set; }
        public string R_OrderedDate { get; set; }
        public decimal A_TDS { get; set; }
        public decimal A_RoundOff { get; set; }
        public string A_AccountingDate { get; set; }
    }
    /// <summary>
    /// The response fields are plain strings; status is held as text with no enum or check here.
    /// </summary>
    public class LMWAPIResponseDTO
    {
        public string status { get; set; }
        public string message { get; set; }
        public string txnID { get; set; }
    }
}
