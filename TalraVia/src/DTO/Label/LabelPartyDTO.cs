/*
 * Links one party to one label as a flat row holding the party's id, name and code, a short Slno,
 * and the label's id, name and code, all read and written through plain properties.
 */
namespace TalraVia.DTO.Label
{
    /// <summary>
    /// A new row has every id at 0 and every string null. Nothing here checks that LabelId matches
    /// the LabelDTO whose LabelPartyDetailArray holds the row.
    /// </summary>
    public class LabelPartyDTO
    {
        private int labelpartyid;
        private int partyid;
        private string partyname;
        private string partycode;
        /// <summary>
        /// A short ranging from -32768 to 32767. No member keeps it unique or ordered among a
        /// label's party rows.
        /// </summary>
        private short labelpartyslno;
        private int labelid;
        private string labelname;
        private string labelcode;
        #region Property
        public int LabelPartyId
        {
            get
            {
                return labelpartyid;
            }

            set
            {
                labelpartyid = value;
            }
        }

        public int PartyId
        {
            get
            {
                return partyid;
            }

            set
            {
                partyid = value;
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

        public short LabelPartySlno
        {
            get
            {
                return labelpartyslno;
            }

            set
            {
                labelpartyslno = value;
            }
        }

        public int LabelId
        {
            get
            {
                return labelid;
            }

            set
            {
                labelid = value;
            }
        }

        public string LabelName
        {
            get
            {
                return labelname;
            }

            set
            {
                labelname = value;
            }
        }

        public string LabelCode
        {
            get
            {
                return labelcode;
            }

            set
            {
                labelcode = value;
            }
        }
        #endregion
    }
}
