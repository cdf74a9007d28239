using System;

namespace Evrenia.AdminDAL.DTO.EInvoice
{
    /// <summary>
    /// A document as sent to the tax service for an e-invoice or an e-way bill, and what the
    /// service gave back for it.
    /// </summary>
    public class EInvoiceDTO
    {
        public int Type { get; set; }
        public int DocumentId { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime DocumentDate { get; set; }
        public int PartyId { get; set; }
        public double TotalValue { get; set; }
        public string Irn { get; set; }
        public string AckNo { get; set; }
        public DateTime AckDt { get; set; }
        public string SignedQRCode { get; set; }
        public string EwbNo { get; set; }
        public DateTime EwbDt { get; set; }
    }
}
