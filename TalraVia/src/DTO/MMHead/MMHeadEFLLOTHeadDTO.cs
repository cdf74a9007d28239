/*
 * Holds head-level values of a document as auto-properties. These are its MRD, reference and
 * document numbers, its date and remarks. They also include the ids of the contact, party agent
 * and branch, bill-to address, OU and its currency, period, business type class and type, store,
 * other and additional charges, account post type, allocation and tax transaction type.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class MMHeadEFLLOTHeadDTO
    {
        public int ID { get; set; }
        public string MRDNO { get; set; }
        public string REFERENCENUMBER { get; set; }
        public string DOCUMENTNUMBER { get; set; }
        /// <summary>
        /// DOCUMENTDATE defaults to DateTime.MinValue and every int id defaults to 0, unlike
        /// MMHeadDTOForNCR, whose Id starts at -1.
        /// </summary>
        public DateTime DOCUMENTDATE { get; set; }
        public string REMARKS { get; set; }

        public int CONTACTID { get; set; }
        public int PARTYAGENTID { get; set; }
        public int PARTYBRANCHID { get; set; }
        public int BILLTOADDERESSID { get; set; }
        public int MMHEADPARTYAGENTID { get; set; }
        public int OUID { get; set; }
        public int OUCURRENCYID { get; set; }
        public int PERIODID { get; set; }
        public int BIZTYPECLASSID { get; set; }
        public int BIZTYPEID { get; set; }
        public int STOREID { get; set; }
        public int OTHERCHARGEID { get; set; } 
        public int ADDITIONALCHARGEID { get; set; }
        public int ACCOUNTPOSTTYPE { get; set; }
        public int ALLOCATIONID { get; set; }
        public int TAXTRANSACTIONTYPEID { get; set; }
    }
}
