/*
 * Carries one pick-list row as plain get/set properties over private fields, with no methods or
 * constructor of its own, so a caller creates it with the default constructor and fills it through
 * the setters.
 */
#region Using Directives

using System;

using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO;

#endregion

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// One pick-list row per document detail line, with DocumentId for the header and
    /// DocumentDetailId for the line.
    /// </summary>
    public class MMHeadDetailPicklistDTO
    {
        /// <summary>
        /// Holds 0 until set, as does documentdetailid, so an unfilled row reports id 0 rather than
        /// failing.
        /// </summary>
        private int documentid;
        private string documentnumber;
        private string referencenumber;
        /// <summary>
        /// A DateTime defaults to DateTime.MinValue when not set, not to null.
        /// </summary>
        private DateTime documentdate;
        private string itemcode;
        private string itemname;
        private string servicerulecode;
        private string servicerulename;
        private int documentdetailid;
        /// <summary>
        /// The party appears here only as name and branch name text, with no party id, whereas
        /// MMHeadPartyDTO holds just the id.
        /// </summary>
        private string partyname;
        private string partybranchname;

        /// <summary>
        /// Each accessor reads or writes its field directly, so values pass through unchanged with
        /// no trimming, null checks or range checks.
        /// </summary>
        public int DocumentId { get => documentid; set => documentid = value; }
        public string DocumentNumber { get => documentnumber; set => documentnumber = value; }
        public string ReferenceNumber { get => referencenumber; set => referencenumber = value; }
        public DateTime DocumentDate { get => documentdate; set => documentdate = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public string ServiceRuleCode { get => servicerulecode; set => servicerulecode = value; }
        public string ServiceRuleName { get => servicerulename; set => servicerulename = value; }
        public int DocumentDetailId { get => documentdetailid; set => documentdetailid = value; }
        public string PartyName { get => partyname; set => partyname = value; }
        public string PartyBranchName { get => partybranchname; set => partybranchname = value; }
    }
}
