/*
 * Pairs a document detail id with the fields of a preceding document: its id, date, number,
 * reference number and date, and its own detail id. Properties only store and return values; dates
 * read DateTime.MinValue and ids 0 until set.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class PreDocumentSimpleDTO
    {
        private int predocumentid;
        public int PreDocumentId
        {
            get { return predocumentid; }
            set { predocumentid = value; }
        }

        private DateTime predocumentdate;
        public DateTime PreDocumentDate
        {
            get { return predocumentdate; }
            set { predocumentdate = value; }
        }

        private string predocumentnumber;
        public string PreDocumentNumber
        {
            get { return predocumentnumber; }
            set { predocumentnumber = value; }
        }

        private string predocumentreferencenumber;
        public string PreDocumentReferenceNumber
        {
            get { return predocumentreferencenumber; }
            set { predocumentreferencenumber = value; }
        }

        private DateTime predocumentreferencedate;
        public DateTime PreDocumentReferenceDate
        {
            get { return predocumentreferencedate; }
            set { predocumentreferencedate = value; }
        }

        /// <summary>
        /// PreDocumentDetailId and DocumentDetailId are two separate ids; nothing here checks that
        /// they differ or relate.
        /// </summary>
        private int predocumentdetailid;
        public int PreDocumentDetailId
        {
            get { return predocumentdetailid; }
            set { predocumentdetailid = value; }
        }
        
        private int documentdetailid;
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }
    }
}
