/*
 * Holds one indent detail row for grouping. The row carries the indent and reference numbers and
 * dates, the nesting plan, the MM detail id and document number, item, SKU, process and
 * allocation, together with decimal quantities for planned, produced, good, rejected, balance,
 * already grouped and available to group. Every property is a plain get/set over a private field.
 * No quantity is computed from another, so the grouping figures are only as consistent as the code
 * that fills them. Members that are never assigned read as 0, null or DateTime.MinValue.
 */
using System;

namespace TalraVia.DTO.Indent
{
    public class IndentForGroupDTO
    {
        /// <summary>
        /// The backing fields are private, so each value enters and leaves only through its
        /// matching property.
        /// </summary>
        private int indentid;
        private string indentnumber;
        /// <summary>
        /// IndentDate and ReferenceDate are non-nullable DateTime values, so a missing date shows
        /// up as DateTime.MinValue rather than null.
        /// </summary>
        private DateTime indentdate;
        private string referencenumber;
        private DateTime referencedate;
        private int nestingplanid;
        private string nestingplancode;
        private int indentdetailid;
        /// <summary>
        /// MMDetailId sits beside IndentDetailId, and the class keeps the two as independent ints.
        /// </summary>
        private int mmdetailid;
        private string documentnumber;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private int processid;
        private string processcode;
        private string processname;
        /// <summary>
        /// The properties for these allocation fields are named in capitals (ALLOCATIONID,
        /// ALLOCATIONNAME, ALLOCATIONSHORTNAME), unlike the rest of the class, so any binding that
        /// matches names case-sensitively must use those spellings.
        /// </summary>
        private int allocationid;
        private string allocationname;
        private string allocationshortname;

        private decimal plannedquantity;

        /// <summary>
        /// ProductionQuantity is not split into or summed from GoodQuantity and RejectedQuantity;
        /// all three are set on their own.
        /// </summary>
        private decimal productionquantity;

        private decimal goodquantity;

        private decimal rejectedquantity;

        /// <summary>
        /// The balance is stored as given, and changing PlannedQuantity or ProductionQuantity does
        /// not alter it.
        /// </summary>
        private decimal balancequantity;

        /// <summary>
        /// Setting alreadyGrouped leaves AvailableToGroup unchanged; for example, raising
        /// alreadyGrouped from 0 to 30 does not lower AvailableToGroup by 30.
        /// </summary>
        private decimal alreadygrouped;

        private decimal availabletogroup;

        public int IndentId
        {
            get => indentid;
            set => indentid = value;
        }

        public string IndentNumber
        {
            get => indentnumber;
            set => indentnumber = value;
        }

        public DateTime IndentDate
        {
            get => indentdate;
            set => indentdate = value;
        }

        public string ReferenceNumber
        {
            get => referencenumber;
            set => referencenumber = value;
        }

        public DateTime ReferenceDate
        {
            get => referencedate;
            set => referencedate = value;
        }

        public int NestingPlanId
        {
            get => nestingplanid;
            set => nestingplanid = value;
        }

        public string NestingPlanCode
        {
            get => nestingplancode;
            set => nestingplancode = value;
        }

        public int IndentDetailId
        {
            get => indentdetailid;
            set => indentdetailid = value;
        }

        public int MMDetailId
        {
            get => mmdetailid;
            set => mmdetailid = value;
        }

        public string DocumentNumber
        {
            get => documentnumber;
            set => documentnumber = value;
        }

        public int ItemId
        {
            get => itemid;
            set => itemid = value;
        }

        public string ItemCode
        {
            get => itemcode;
            set => itemcode = value;
        }

        public string ItemName
        {
            get => itemname;
            set => itemname = value;
        }

        public int SKUId
        {
            get => skuid;
            set => skuid = value;
        }

        public string SKUCode
        {
            get => skucode;
            set => skucode = value;
        }

        public string SKUName
        {
            get => skuname;
            set => skuname = value;
        }

        public int ProcessId
        {
            get => processid;
            set => processid = value;
        }

        public string ProcessCode
        {
            get => processcode;
            set => processcode = value;
        }

        public string ProcessName
        {
            get => processname;
            set => processname = value;
        }

        public int ALLOCATIONID
        {
            get => allocationid;
            set => allocationid = value;
        }

        public string ALLOCATIONNAME
        {
            get => allocationname;
            set => allocationname = value;
        }

        public string ALLOCATIONSHORTNAME
        {
            get => allocationshortname;
            set => allocationshortname = value;
        }

        public decimal PlannedQuantity
        {
            get => plannedquantity;
            set => plannedquantity = value;
        }

        public decimal ProductionQuantity
        {
            get => productionquantity;
            set => productionquantity = value;
        }

        public decimal GoodQuantity
        {
            get => goodquantity;
            set => goodquantity = value;
        }

        public decimal RejectedQuantity
        {
            get => rejectedquantity;
            set => rejectedquantity = value;
        }

        public decimal BalanceQuantity
        {
            get => balancequantity;
            set => balancequantity = value;
        }

        /// <summary>
        /// This public name starts with a lower-case letter, unlike its neighbours, so any
        /// case-sensitive name match must spell it exactly this way.
        /// </summary>
        public decimal alreadyGrouped
        {
            get => alreadygrouped;
            set => alreadygrouped = value;
        }

        /// <summary>
        /// AvailableToGroup returns whatever was last assigned, with no check that it stays between
        /// 0 and BalanceQuantity.
        /// </summary>
        public decimal AvailableToGroup
        {
            get => availabletogroup;
            set => availabletogroup = value;
        }
    }
}
