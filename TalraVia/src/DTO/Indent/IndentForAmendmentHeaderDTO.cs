/*
 * Holds indent header values as public fields, with references to the item, SKU, process, work
 * center, party and party branch, allocation, routing and nesting plan, plus planned and detail
 * quantities.
 */
using System;

namespace TalraVia.DTO.Indent
{
    public class IndentForAmendmentHeaderDTO
    {

        public int INDENTID;
        public int COMBINEINDENTID;
        public string INDENTNUMBER;
        public DateTime INDENTDATE;
        public string REFERENCENUMBER;
        public DateTime REFERENCEDATE;
        public string DOCUMENTNUMBER;
        public DateTime DOCUMENTDATE;
        public int ITEMID;
        public string ITEMCODE;
        public string ITEMNAME;
        public int SKUID;
        public string SKUCODE;
        public string SKUNAME;
        public int PROCESSID;
        public string PROCESSNAME;
        public int WORKCETERID;
        public string WORKCENTERNAME;
        public int PARTYID;
        public string PARTYNAME;
        public int PARTYBRANCHID;
        /// <summary>
        /// The name mixes case, unlike its neighbours, so any case-sensitive name match must use it
        /// exactly as written.
        /// </summary>
        public string PARTYBRANCHName;
        public int ALLOCATIONID;
        public string ALLOCATIONNAME;
        public int ROUTINGID;
        public string ROUTINGNAME;
        public int NESTINGPLANID;
        public string NESTINGPLANCODE;

        public decimal PLANNEDQUANTITY;

        /// <summary>
        /// Kept apart from PLANNEDQUANTITY, and nothing here relates the two.
        /// </summary>
        public decimal INDENTDETAILQUANTITY;


    }
}
