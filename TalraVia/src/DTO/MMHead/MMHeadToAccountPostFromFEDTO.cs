/*
 * Defines the shapes that carry a document and its account postings, all as auto-properties with
 * no logic and decimal for every amount. MMHeadFEDTO is a document holding a list of MMDetailFEDTO
 * lines and a list of header-level MMChargesFEDTO entries, and each line holds its own charges
 * list. MMHeadToAccountPostFromFEDTO is a flat row: an account, cost center and dimension value
 * set, five levels of id, code and name, a detail type and an amount.
 */
#region Using Directives

using System;
using System.Collections.Generic;

#endregion

namespace TalraVia.DTO.MMHead
{
    public class MMHeadToAccountPostFromFEDTO
    {
        public int ACCOUNTID { get; set; }
        public string ACCOUNTNAME { get; set; }
        public int COSTCENTERID { get; set; }
        public string COSTCENTERNAME { get; set; }
        public int BIZDIMENSIONVALUESETID { get; set; }
        /// <summary>
        /// The L1 to L5 triples are independent properties; nothing here ties a level's id to its
        /// code and name.
        /// </summary>
        public int L1ID { get; set; }
        public string L1CODE { get; set; }
        public string L1NAME { get; set; }
        public int L2ID { get; set; }
        public string L2CODE { get; set; }
        public string L2NAME { get; set; }
        public int L3ID { get; set; }
        public string L3CODE { get; set; }
        public string L3NAME { get; set; }
        public int L4ID { get; set; }
        public string L4CODE { get; set; }
        public string L4NAME { get; set; }
        public int L5ID { get; set; }
        public string L5CODE { get; set; }
        public string L5NAME { get; set; }
        public int DETAILTYPE { get; set; }
        public decimal AMOUNT { get; set; }
    }
    public class MMHeadFEDTO
    {
        public int DOCUMENTID { get; set; }
        public string DOCUMENTNO { get; set; }
        public DateTime DOCUMENTDATE { get; set; }
        public int PARTYID { get; set; }
        public int BIZTRANSACTIONTYPEID { get; set; }
        public int BIZTRANSACTIONCLASSID { get; set; }
        /// <summary>
        /// MODEOFPAYMENT and ISCASHCREDIT are bytes, so they can only hold values from 0 to 255.
        /// </summary>
        public byte MODEOFPAYMENT { get; set; }
        public byte ISCASHCREDIT { get; set; }
        public int STOREID { get; set; }
        public decimal TOTALITEMBASICVALUE { get; set; }
        public decimal TOTALITEMGROSSVALUE { get; set; }
        public int DOCUMENTCHARGESID { get; set; }
        /// <summary>
        /// Both lists, like MMDetailChargesFEDTOs on a line, have no initializer and are null on a
        /// new instance. A list has to be assigned before items are added, and a reader has to
        /// allow for null.
        /// </summary>
        public List<MMDetailFEDTO> MMDetailFEDTOs { get; set; }
        public List<MMChargesFEDTO> MMHeaderChargesFEDTOs { get; set; }
    }

    public class MMDetailFEDTO
    {
        public int DOCUMENTID { get; set; }
        public int DOCUMENTDETAILID { get; set; }
        public int ITEMID { get; set; }
        public string ITEMNAME { get; set; }
        public int ACCOUNTID { get; set; }
        public decimal ITEMBASICVALUE { get; set; }
        public decimal ITEMGROSSVALUE { get; set; }
        public int COSTCENTERID { get; set; }
        public int BIZDIMENSIONVALUESETID { get; set; }
        public List<MMChargesFEDTO> MMDetailChargesFEDTOs { get; set; }
    }

    /// <summary>
    /// Serves both header and line charges. Each entry carries both DOCUMENTID and DOCUMENTDETAILID
    /// and keeps plus and minus amounts in separate fields, with party and contra account type, id
    /// and merge flag as separate members.
    /// </summary>
    public class MMChargesFEDTO
    {
        public int DOCUMENTID { get; set; }
        public int DOCUMENTDETAILID { get; set; }
        public int CHARGEDETAILID { get; set; }
        public decimal AMOUNTPLUS { get; set; }
        public decimal AMOUNTMINUS { get; set; }
        public byte PARTYACCOUNTTYPE { get; set; }
        public int PARTYACCOUNTID { get; set; }
        public byte PARTYACCOUNTMERGE { get; set; }
        public byte CONTRAACCOUNTTYPE { get; set; }
        public int CONTRAACCOUNTID { get; set; }
        public byte CONTRAACCOUNTMERGE { get; set; }
    }
}
