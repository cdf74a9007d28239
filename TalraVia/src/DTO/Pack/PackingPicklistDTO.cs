/*
 * Holds one pick list entry for packing: its id, packing number and date, reference number and
 * date, the name of whoever last modified it, a document number, and a party code and name. Each
 * value is a plain property over a private field.
 */
namespace TalraVia.DTO.Pack
{
    public class PackingPicklistDTO
    {
        /// <summary>
        /// No field in this class has an initializer, so each starts at its CLR default: 0 for the
        /// id, null for each string and DateTime.MinValue for both dates.
        /// </summary>
        public PackingPicklistDTO() { }

        public int PackingPicklistId
        {
            get
            {
                return packingpicklistid;
            }
            set
            {
                packingpicklistid = value;
            }
        }

        public string PackingPicklistPackingNumber
        {
            get
            {
                return packingpicklistpackingnumber;
            }
            set
            {
                packingpicklistpackingnumber = value;
            }
        }

        /// <summary>
        /// Packing and reference dates are independent; the class does not order or compare them.
        /// </summary>
        public System.DateTime PackingPicklistPackingDate
        {
            get
            {
                return packingpicklistpackingdate;
            }
            set
            {
                packingpicklistpackingdate = value;
            }
        }

        public string PackingPicklistReferenceNumber
        {
            get
            {
                return packingpicklistreferencenumber;
            }
            set
            {
                packingpicklistreferencenumber = value;
            }
        }

        public System.DateTime PackingPicklistReferenceDate
        {
            get
            {
                return packingpicklistreferencedate;
            }
            set
            {
                packingpicklistreferencedate = value;
            }
        }

        /// <summary>
        /// Only the modifier's name is kept, with no id or timestamp beside it, unlike the audit
        /// fields in PackingDTO.
        /// </summary>
        public string ModifiedByName
        {
            get
            {
                return modifiedbyname;
            }
            set
            {
                modifiedbyname = value;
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

        /// <summary>
        /// Party code and name are stored as given; nothing here looks one up from the other.
        /// </summary>
        public string PartyCode
        {
            get
            {
                return partycode;
            }
            set
            {
                partycode = value;
            }
        }

        public string PartyName
        {
            get
            {
                return partyname;
            }
            set
            {
                partyname = value;
            }
        }

        #region Private Data Members
        private int packingpicklistid;
        private string packingpicklistpackingnumber;
        private System.DateTime packingpicklistpackingdate;
        private string packingpicklistreferencenumber;
        private System.DateTime packingpicklistreferencedate;
        private string modifiedbyname;
        private string documentnumber;
        private string partycode;
        private string partyname;
        #endregion
    }
}
