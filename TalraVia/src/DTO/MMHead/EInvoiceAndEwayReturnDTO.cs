/*
 * Holds the strings returned for an e-invoice and e-way bill: IRN, signed QR code, acknowledgement
 * number and date, and e-way number.
 */
namespace TalraVia.DTO.MMHead
{
    public class EInvoiceAndEwayReturnDTO
    {
        /// <summary>
        /// Only acknowledgementnumber is private; the other four fields are public and share
        /// storage with their properties, so writing either the field or the property changes the
        /// same value.
        /// </summary>
        public string irn;
        public string signedqrcode;
        private string acknowledgementnumber;
        public string acknowledgementdate;
        public string ewaynumber;
        public string IRN
        {
            get { return irn; }
            set { irn = value; }
        }

        public string SignedQRCode
        {
            get { return signedqrcode; }
            set { signedqrcode = value; }
        }

        public string AcknowledgementNumber
        {
            get { return acknowledgementnumber; }
            set { acknowledgementnumber = value; }
        }

        public string AcknowledgementDate
        {
            get { return acknowledgementdate; }
            set { acknowledgementdate = value; }
        }

        public string EWayNumber
        {
            get { return ewaynumber; }
            set { ewaynumber = value; }
        }


    }
}
