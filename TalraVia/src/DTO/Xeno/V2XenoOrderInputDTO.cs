/*
 * Collects in one flat object what describes an order: the customer's identity and location, bill
 * numbers and dates, amounts, order type and channel, plus lists of payment modes, product lines
 * and customer custom attributes. The scalar values are strings behind private fields with no
 * validation, so they start null, while the three lists start empty.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.Xeno
{
    public class V2XenoOrderInputDTO
    {


        /// <summary>
        /// V2XenoOrderDTO has no AcCode member; this field and the other customer fields here sit
        /// flat beside the order values.
        /// </summary>
        private string accode;
        public string AcCode
        {
            get { return accode; }
            set { accode = value; }
        }


        private string acname;
        public string AcName
        {
            get { return acname; }
            set { acname = value; }
        }


        private string mobile;
        public string Mobile
        {
            get { return mobile; }
            set { mobile = value; }
        }


        /// <summary>
        /// CountryCode and CountryName are stored separately; setting one does not fill in or check
        /// the other.
        /// </summary>
        private string countrycode;
        public string CountryCode
        {
            get { return countrycode; }
            set { countrycode = value; }
        }


        private string countryname;
        public string CountryName
        {
            get { return countryname; }
            set { countryname = value; }
        }


        private string cityname;
        public string CityName
        {
            get { return cityname; }
            set { cityname = value; }
        }


        private string statename;
        public string StateName
        {
            get { return statename; }
            set { statename = value; }
        }


        private string email;
        public string EMail
        {
            get { return email; }
            set { email = value; }
        }


        private string entryfrom;
        public string EntryFrom
        {
            get { return entryfrom; }
            set { entryfrom = value; }
        }


        private string branchcode;
        public string BranchCode
        {
            get { return branchcode; }
            set { branchcode = value; }
        }


        private string nationality;
        public string Nationality
        {
            get { return nationality; }
            set { nationality = value; }
        }


        private string language;
        public string Language
        {
            get { return language; }
            set { language = value; }
        }

        private string pincode;
        public string PinCode
        {
            get { return pincode; }
            set { pincode = value; }
        }


        /// <summary>
        /// BirthDay is a string rather than a DateTime, so any text is accepted and no date is
        /// parsed.
        /// </summary>
        private string birthday;
        public string BirthDay
        {
            get { return birthday; }
            set { birthday = value; }
        }


        private string currencycode;
        public string CurrencyCode
        {
            get { return currencycode; }
            set { currencycode = value; }
        }


        /// <summary>
        /// Amount, NetGrossAmount, NetAmount and NetTaxAmount are independent strings; nothing here
        /// computes one from the others or checks that they agree.
        /// </summary>
        private string amount;
        public string Amount
        {
            get { return amount; }
            set { amount = value; }
        }


        /// <summary>
        /// Discount is a string at order level, while each product line's product_discount is a
        /// double that defaults to 0.
        /// </summary>
        private string discount;
        public string Discount
        {
            get { return discount; }
            set { discount = value; }
        }


        private string billno;
        public string BillNo
        {
            get { return billno; }
            set { billno = value; }
        }


        /// <summary>
        /// BillDateTime, BillDate and BillTime are three separate strings, so a caller can set them
        /// inconsistently; none of them is derived from the others.
        /// </summary>
        private string billdatetime;
        public string BillDateTime
        {
            get { return billdatetime; }
            set { billdatetime = value; }
        }


        private string billdate;
        public string BillDate
        {
            get { return billdate; }
            set { billdate = value; }
        }


        private string billtime;
        public string BillTime
        {
            get { return billtime; }
            set { billtime = value; }
        }

        private string salutation;
        public string Salutation
        {
            get { return salutation; }
            set { salutation = value; }
        }

        private string netgrossamount;
        public string NetGrossAmount
        {
            get { return netgrossamount; }
            set { netgrossamount = value; }
        }
        private string netamount;
        public string NetAmount
        {
            get { return netamount; }
            set { netamount = value; }
        }
        private string nettaxamount;
        public string NetTaxAmount
        {
            get { return nettaxamount; }
            set { nettaxamount = value; }
        }
        private string ordertype;
        public string OrderType
        {
            get { return ordertype; }
            set { ordertype = value; }
        }

        /// <summary>
        /// ReferenceBillNumber is kept apart from BillNo, and either one may be null.
        /// </summary>
        private string referencebillnumber;
        public string ReferenceBillNumber
        {
            get { return referencebillnumber; }
            set { referencebillnumber = value; }
        }

        private string channel;
        public string Channel
        {
            get { return channel; }
            set { channel = value; }
        }

        /// <summary>
        /// This list has the same element type as V2XenoOrderDTO.payment_modes, so assigning it
        /// there shares one list object rather than copying its entries.
        /// </summary>
        private List<XenoPaymentModeDTO> Payment_Modes = new List<XenoPaymentModeDTO>();
        public List<XenoPaymentModeDTO> payment_modes
        {
            get { return Payment_Modes; }
            set { Payment_Modes = value; }
        }

        /// <summary>
        /// Despite the singular name, product holds a list, and its element type lacks the
        /// product_amount and line_item_attributes members of V2XenoOrderProductDTO.
        /// </summary>
        private List<V2XenoOrderProductInputDTO> Product = new List<V2XenoOrderProductInputDTO>();
        public List<V2XenoOrderProductInputDTO> product
        {
            get { return Product; }
            set { Product = value; }
        }

        /// <summary>
        /// This list has the same element type as V2XenoOrderDTO.customer_custom_attributes, so it
        /// can be passed across as is, again as a shared reference.
        /// </summary>
        private List<V2XenoOrderCustomerCustomAttributesDTO> Customer_Custom_Attributes = new List<V2XenoOrderCustomerCustomAttributesDTO>();
        public List<V2XenoOrderCustomerCustomAttributesDTO> customer_custom_attributes
        {
            get { return Customer_Custom_Attributes; }
            set { Customer_Custom_Attributes = value; }
        }


    }
}
