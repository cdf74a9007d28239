/*
 * Holds one invoice line as string-only properties covering branch, customer, delivery, discount,
 * warranty, item, price, payment, quantity, shipping, tax and voucher fields.
 */
namespace TalraVia.DTO.SalesForce
{
	public class SaIesForceInvoiceLineItemDTO
	{
		public string Branch_Code__c { get; set; }
		public string CLASS__c { get; set; }
		public string Customer_Mobile__c { get; set; }
		/// <summary>
		/// Dates, amounts and quantities are all strings, so no parsing or number check happens on
		/// assignment. Values such as Quantity__c must be formatted as text by the caller and
		/// parsed by any consumer.
		/// </summary>
		public string Delivery_Date_and_time__c { get; set; }
		public string Discount_Amount__c { get; set; }
		public string DOCTHRUTYPE__c { get; set; }
		public string Extd_Warranty_From__c { get; set; }
		public string Extd_Warranty_To__c { get; set; }
		public string IMEI_Number__c { get; set; }
		public string IsFree__c { get; set; }
		public string ITCODE__c { get; set; }
		public string ITOTHAMTMINUS__c { get; set; }
		public string ITOTHAMTPLUS__c { get; set; }
		public string List_Price__c { get; set; }
		public string Payment_Mode__c { get; set; }
		public string Quantity__c { get; set; }
		public string ROUNDOFF__c { get; set; }
		public string Remarks__c { get; set; }
		public string Serial_number__c { get; set; }
		public string Ship_Add1__c { get; set; }
		public string Ship_Add2__c { get; set; }
		public string Ship_Add3__c { get; set; }
		public string Ship_Name__c { get; set; }
		public string Ship_Pin_Code__c { get; set; }
		public string Tax_Amount__c { get; set; }
		public string TRANSTYPE__c { get; set; }
		/// <summary>
		/// V_DATE__c and VDate__c are two distinct properties with separate storage, so setting one
		/// leaves the other null.
		/// </summary>
		public string V_DATE__c { get; set; }
		public string VDate__c { get; set; }
		public string VNO__c { get; set; }
		public string Voucher_Type__c { get; set; }
		public string Warranty_From__c { get; set; }
		public string Warranty_To__c { get; set; }
	}
}
