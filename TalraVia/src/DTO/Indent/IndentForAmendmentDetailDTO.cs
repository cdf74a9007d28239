/*
 * Holds one indent detail line as public fields. The line carries link and document ids, SKU,
 * routing, BOM, item, machine and nesting-plan references, rate and priority, and a set of decimal
 * quantities. Each field is written directly, with no setter logic, so values such as PERQUANTITY
 * or PENDINGORDERQUANTITY are whatever the code filling the object assigns.
 */
using System;

namespace TalraVia.DTO.Indent
{
    public class IndentForAmendmentDetailDTO
    {
        public int INDENTDETAILID;
        public int INDENTID;
        public int SLNO;
        public int LINKTYPEID;
        public int MMDETAILDOCUMENTDETAILID;
        public int INDENTDETAILDOCUMENTID;
        public int PROCESSGROUPID;
        public int WORKPLANDETAILID;
        public int SKUID;
        public string SKUNAME;
        public int ROUTINGID;
        public string ROUTINGNAME;

        public decimal PLANNEDQUANTITY;

        public decimal RATE;
        public int PRIORITY;
        public string REMARKS;
        public int INDENTBEAMTYPE;
        public decimal REVISEDWIDTH;
        public int MACHINETYPEID;
        public int MACHINEID;
        public int BEAMLOTID;

        public decimal METERSPERPIECE;
        public decimal WEAVEPICK;
        public decimal WEAVEWIDTH;
        public int ITEMID;
        public string ITEMNAME;
        public DateTime RELEASEDATE;
        public int RELEASESTATUS;
        public int NESTINGPLANID;
        public string NESTINGPLANCODE;

        public int ALLOCATIONID;
        public int CALLID;
        public string CALLNUMBER;
        public int TASKID;

        public string TASKNUMBER;
        public int GENERATEALLOCATIONID;
        public int ROUTINGDETAILID;
        public int BOMID;
        public string BOMNAME;
        /// <summary>
        /// INDENTDETAILQUANTITY is separate from PLANNEDQUANTITY above, and neither is derived from
        /// the other.
        /// </summary>
        public decimal INDENTDETAILQUANTITY;
        public decimal ALLOTEDGOODQUANTITY;
        public decimal ALLOTEDREWORKQUANTITY;
        public decimal NEXTLEVELQUANTITY;
        public decimal PERQUANTITY;
        public decimal WIPGOODQUANTITY;
        public decimal WIPREWORKQUANTITY;
        public decimal PENDINGORDERQUANTITY;
        /// <summary>
        /// The unlinked WIP quantities are kept apart from WIPGOODQUANTITY and WIPREWORKQUANTITY,
        /// and the class never sums or subtracts them.
        /// </summary>
        public decimal UNLINKEDWIPGOODQUANTITY;
        public decimal UNLINKEDWIPREWORKQUANTITY;
        public decimal POSTEDREJECTEDQUANTITY;

    }
}
