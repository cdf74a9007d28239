/*
 * Holds a reference number and its date as a pair; until they are set, the number is null and the
 * date is DateTime.MinValue.
 */
using System;

namespace TalraVia.DTO.Indent
{
    public class IndentRefNumberPicklistDTO
    {
        private string referencenumber;
        private DateTime referencedate;

        public string ReferenceNumber { get { return referencenumber; } set { referencenumber = value; } }
        public DateTime ReferenceDate { get { return referencedate; } set { referencedate = value; } }
    }
}
