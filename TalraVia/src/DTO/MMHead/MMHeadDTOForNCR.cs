/*
 * Carries a document's number and date plus its reference number and date, with an Id that starts
 * at -1 rather than 0 until it is set.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class MMHeadDTOForNCR
    {
        int id = -1;
        private string documentnumber;
        /// <summary>
        /// Both dates are DateTime value types, so if never set they read as DateTime.MinValue, not
        /// null.
        /// </summary>
        private DateTime documentdate;
        private string referencenumber;
        private DateTime referencedate;

        public int Id { get => id; set => id = value; }
        public string DocumentNumber { get => documentnumber; set => documentnumber = value; }
        public DateTime DocumentDate { get => documentdate; set => documentdate = value; }
        public string ReferenceNumber { get => referencenumber; set => referencenumber = value; }
        public DateTime ReferenceDate { get => referencedate; set => referencedate = value; }
    }
}
