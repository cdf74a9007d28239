/*
 * Holds a compact item-party detail entry: the item-party id, the detail id, the item-party code
 * and an effective date range, each exposed as a plain get/set property.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.ItemParty
{
    public class ItemPartyDetailPicklistDTO
    {
        private int itempartryid;
        private int itempartydetailid;
        private string itempartycode;
        /// <summary>
        /// Until set, both dates read DateTime.MinValue. Nothing checks that EffectiveFromDate
        /// falls on or before EffectiveToDate, so an inverted range is kept as given.
        /// </summary>
        private DateTime effectivefromdate;
        private DateTime effectivetodate;

        public int ItemPartyId
        {
            get { return itempartryid; }
            set { itempartryid = value; }
        }
        public int ItemPartyDetailId
        {
            get { return itempartydetailid; }
            set { itempartydetailid = value; }
        }
        public string ItemPartyCode
        {
            get { return itempartycode; }
            set { itempartycode = value; }
        }
        public DateTime EffectiveFromDate
        {
            get { return effectivefromdate; }
            set { effectivefromdate = value; }
        }
        public DateTime EffectiveToDate
        {
            get { return effectivetodate; }
            set { effectivetodate = value; }
        }
    }
}
