/*
 * Describes a simplified posting header: previous document number, reference number and date,
 * party and OU codes, party reference, transporter and LR number, plus the list of
 * PostToMMDetailFromSimpleDTO lines. Dates are held as strings, so their format depends on
 * whatever fills them.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.MMHead
{
    public class PostToMMFromSimpleDTO
    {
        private string previousdocumentnumber;
        public string PreviousDocumentNumber
        {
            get { return previousdocumentnumber; }
            set { previousdocumentnumber = value; }
        }

        private string mmheadreferencenumber;
        public string MMHeadReferenceNumber
        {
            get { return mmheadreferencenumber; }
            set { mmheadreferencenumber = value; }
        }

        private string mmheadreferencedate;
        public string MMHeadReferenceDate
        {
            get { return mmheadreferencedate; }
            set { mmheadreferencedate = value; }
        }

        private string partycode;
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }

        /// <summary>
        /// OUCode starts as an empty string instead of null, unlike PartyCode, which stays null
        /// until assigned.
        /// </summary>
        private string oucode = "";
        public string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }

        private string mmheadpartyreferencenumber;
        public string MMHeadPartyReferenceNumber
        {
            get { return mmheadpartyreferencenumber; }
            set { mmheadpartyreferencenumber = value; }
        }

        /// <summary>
        /// The initialiser runs when the object is constructed, so an unset party reference date
        /// holds the construction time, formatted by Convert.ToString with the current thread
        /// culture.
        /// </summary>
        private string mmheadpartyreferencedate = Convert.ToString(DateTime.Now);
        public string MMHeadPartyReferenceDate
        {
            get { return mmheadpartyreferencedate; }
            set { mmheadpartyreferencedate = value; }
        }

        private string transportername;
        public string TransporterName
        {
            get { return transportername; }
            set { transportername = value; }
        }

        private string mmheadlrnumber;
        public string MMHeadLRNumber
        {
            get { return mmheadlrnumber; }
            set { mmheadlrnumber = value; }
        }

        /// <summary>
        /// Not created here and null until assigned, so callers must assign a list before adding
        /// lines to it.
        /// </summary>
        private List<PostToMMDetailFromSimpleDTO> mmdetailarray;
        public List<PostToMMDetailFromSimpleDTO> MMDetailArray
        {
            get { return mmdetailarray; }
            set { mmdetailarray = value; }
        }
        
    }
}
