/*
 * Records one past document for an item: the rate applied, the document date and the document
 * number, each with a settable default.
 */
using System;

namespace TalraVia.DTO.Item
{
    public class HistoryDocumentDTO
    {
        decimal rate = 0;
        /// <summary>
        /// DateTime.MinValue marks a date never set, so callers testing for a missing date compare
        /// against it, not against null.
        /// </summary>
        DateTime date = DateTime.MinValue;
        string documentnumber = string.Empty;
        public decimal Rate
        {
            get
            {
                return rate;
            }
            set
            {
                rate = value;
            }
        }
        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        }
        public string DocumentNumber
        {
            get
            {
                return documentnumber;
            }
            set
            {
                documentnumber = value;
            }
        }
    }
}
