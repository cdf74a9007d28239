/*
 * Holds one document's details together with its linked item-party document. It covers the
 * document id, number and date; an effective from/to range; the item-party document number,
 * reference number and reference date; and the item and SKU ids with the item-party code and name.
 * All properties are plain get/set pairs grouped in one region. No field has an initializer, so
 * ints start at 0, strings at null and dates at DateTime.MinValue.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.ItemParty
{
    public class ItemPartyDocumentDetailDTO
    {
        private int documentid;
        private string documentnumber;
        private DateTime documentdate;
        /// <summary>
        /// EffectiveFrom and EffectiveTo are independent values. Their order is not checked, so a
        /// range that ends before it starts is stored as given.
        /// </summary>
        private DateTime effectivefrom;
        private DateTime effectiveto;
        /// <summary>
        /// ItemPartyDocumentId and DocumentId are separate fields, and setting one does not fill
        /// the other, so a caller must assign each.
        /// </summary>
        private int itempartydocumentid;
        private string itempartydocumentnumber;
        private string itempartyreferencenumber;
        private DateTime itempartyreferencedate;
        private int itemid;
        private int skuid;
        private string itempartycode;
        private string itempartyname;
        #region Properties
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }
        public string ItemPartyDocumentNumber
        {
            get { return itempartydocumentnumber; }
            set { itempartydocumentnumber = value; }
        }
        public string ItemPartyReferenceNumber
        {
            get { return itempartyreferencenumber; }
            set { itempartyreferencenumber = value; }
        }
        public DateTime ItemPartyReferenceDate
        {
            get { return itempartyreferencedate; }
            set { itempartyreferencedate = value; }
        }
        public int ItemPartyDocumentId
        {
            get { return itempartydocumentid; }
            set { itempartydocumentid = value; }
        }
        public DateTime EffectiveFrom
        {
            get { return effectivefrom; }
            set { effectivefrom = value; }
        }
        public DateTime EffectiveTo
        {
            get { return effectiveto; }
            set { effectiveto = value; }
        }
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        public string ItemPartyCode
        {
            get { return itempartycode; }
            set { itempartycode = value; }
        }
        public string ItemPartyName
        {
            get { return itempartyname; }
            set { itempartyname = value; }
        }
        #endregion
    }
}
