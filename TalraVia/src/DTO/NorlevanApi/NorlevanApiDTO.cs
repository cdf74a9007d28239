/*
 * Declares request and response shapes for sales, purchase invoice, purchase order, GRN, work
 * order, consumption and stock transfer data exchanged through the Norlevan types. Each response
 * pairs a result string with one list of rows. Several responses share a row type: the sale and FC
 * responses both use Norlevan_load_Sales_Transactions, and the PO, GRN and work order responses
 * reuse Norlevan_load_Purchase_Invoice_Transactions. Every member is an auto-property with no
 * default, so strings and lists stay null unless set.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.NorlevanApi
{
    /// <summary>
    /// Has no members; its empty constructor does nothing beyond what the default constructor
    /// would.
    /// </summary>
    public  class NorlevanApiDTO
    {
        public NorlevanApiDTO()
        {

        }
    }
    //api-norlevan-sale-data
    public class NorlevanSaleRequestDTO
    {
        /// <summary>
        /// The auth key and both dates are plain strings, so nothing here checks or formats them; a
        /// date must already be in the text form the receiving side expects.
        /// </summary>
        public string authKey { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
    }
    public  class NorlevanSaleResponseDTO
    {
        public string result { get; set; }
        /// <summary>
        /// Member names are kept exactly as they stand, casing and underscores included, so a
        /// serializer that binds by member name uses these exact names; the list has no initializer
        /// and is null when absent.
        /// </summary>
        public List<Norlevan_load_Sales_Transactions> load_Sales_Transactions { get; set; }
    }
    public class Norlevan_Sale_FC_ResponseDTO
    {
        public string result { get; set; }
        /// <summary>
        /// Reuses the sales row type, so FC rows carry the same fields as sales rows.
        /// </summary>
        public List<Norlevan_load_Sales_Transactions> load_FC_Datas { get; set; }

    }
    public class Norlevan_load_Sales_Transactions
    {
        public string ouCode { get; set; }
        public string number { get; set; }
        public string wo_Date { get; set; }
        public string billType { get; set; }
        public string slNo { get; set; }
        public string customerName { get; set; }
        public string project { get; set; }
        public string centreName { get; set; }
        public string subCentreName { get; set; }
        public string subCategory { get; set; }
        public string patientCount { get; set; }
        public string testCount { get; set; }
        public string itemCode { get; set; }
        public string itemName { get; set; }
        public string paymentMode { get; set; }
        /// <summary>
        /// Money fields are decimal, while counts such as patientCount and testCount are strings
        /// and must be parsed before any arithmetic.
        /// </summary>
        public decimal gross_Amount { get; set; }
        public decimal discount { get; set; }
        public decimal refund { get; set; }
        public decimal cancelled { get; set; }
        public decimal received_Amount { get; set; }
        public decimal net_Amount { get; set; }
        public decimal balance { get; set; }
    }

     //api-norlevan-purchase-invoice-data
     public class NorlevanPurchaseInvoiceRequestDTO
    {
        /// <summary>
        /// Has the same three string members as NorlevanSaleRequestDTO; the two request types are
        /// separate classes of identical shape.
        /// </summary>
        public string authKey { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
    }
    public  class NorlevanPurchaseInvoiceResponseDTO
    {
        public string result { get; set; }
        public List<Norlevan_load_Purchase_Invoice_Transactions> load_Purchase_Transactions { get; set; }
    }
    public class Norlevan_load_Purchase_Invoice_Transactions
    {
        public string slNo { get; set; }
        public string customerName { get; set; }
        public string ouCode { get; set; }
        public string date { get; set; }
        public string number { get; set; }
        public string refNo { get; set; }
        public string refDate { get; set; }
        public string partyRefnumber { get; set; }
        public string partyRefDate { get; set; }
        public string materialId { get; set; }
        public string materialName { get; set; }
        public string department { get; set; }
        /// <summary>
        /// qty is a string while productRate and totalAmount are decimal, so computing an amount
        /// from qty requires parsing it first.
        /// </summary>
        public string qty { get; set; }
        public decimal productRate { get; set; }
        public decimal totalAmount { get; set; }
        public string center { get; set; }
        public string subCenter { get; set; }
        public string subCategory { get; set; }
        public decimal gst { get; set; }
        public decimal igst { get; set; }
        public decimal cgst { get; set; }
        public decimal sgst { get; set; }
        public string maker { get; set; }
        public string checker { get; set; }
    }

    /// <summary>
    /// This response and the GRN and work order responses below differ only in the name of their
    /// list property; all three carry Norlevan_load_Purchase_Invoice_Transactions rows.
    /// </summary>
    public  class NorlevanPurchaseOrderResponseDTO
    {
        public string result { get; set; }
        public List<Norlevan_load_Purchase_Invoice_Transactions> load_PO_Data { get; set; }
    }

    public class NorlevanGRNResponseDTO
    {
        public string result { get; set; }
        public List<Norlevan_load_Purchase_Invoice_Transactions> load_GRN_Data { get; set; }
    }
    public class NorlevanWorkOrderResponseDTO
    {
        public string result { get; set; }
        public List<Norlevan_load_Purchase_Invoice_Transactions> load_WO_Data { get; set; }
    }

    public class NorlevanConsumptionDetailResponseDTO
    {
        public string result { get; set; }
        public List<Norlevan_load_Consumption_Details_Transaction> load_Consumption_Data { get; set; }
    }

    public class Norlevan_load_Consumption_Details_Transaction
    {

        public string date { get; set; }
        public string labName { get; set; }
        public string materialName { get; set; }
        
        public string materialCode { get; set; }
        public string units { get; set; }
        /// <summary>
        /// units and amount are strings here, unlike the decimal amounts in the sales and purchase
        /// rows, so they must be parsed before use in sums.
        /// </summary>
        public string amount { get; set; }
        public string department { get; set; }
        public string consuption_Number { get; set; }


    }

    public class NorlevanStockTransferResponseDTO
    {
        public string result { get; set; }
        public List<Norlevan_load_Stock_Transfer_Transaction> load_Stock_Transfer_Data { get; set; }
    }

    public class Norlevan_load_Stock_Transfer_Transaction
    {

        /// <summary>
        /// Like consumption rows, stock transfer rows hold every value as a string, including the
        /// date and amount.
        /// </summary>
        public string date { get; set; }
        public string sender_Lab { get; set; }
        public string receiver_Lab { get; set; }
        public string materialCode { get; set; }
        public string materialName { get; set; }
        public string units { get; set; }
        public string amount { get; set; }
        public string department { get; set; }
        public string transfer_Note_Number { get; set; }

    }
}
