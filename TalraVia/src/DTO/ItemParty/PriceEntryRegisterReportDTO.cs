/*
 * Flattens one row of a price-entry register report: party and item codes and names, document and
 * item-party document references, the validity window and a charge line's serial number, formula
 * name, input value and rate, plus a status code. It extends ReportPaginationDTO, so each row also
 * carries whatever that base class declares. Every property reads or writes its field directly,
 * with no checks.
 */
using Evrenia.DevadminDAL.DTO.Base;
using System;

namespace TalraVia.DTO.ItemParty
{
    public class PriceEntryRegisterReportDTO : ReportPaginationDTO
    {
        private string partycode;
        private string partyname;
        private string itemcode;
        private string itemname; 
        private string currencycode;
        private string uomcode;
        private string documentnumber;
        /// <summary>
        /// The DateTime fields default to DateTime.MinValue when no value is set. An unset date is
        /// therefore not null and cannot be caught by a null check.
        /// </summary>
        private DateTime documentdate;
        /// <summary>
        /// Status is a bare int; nothing here limits its range or names its values.
        /// </summary>
        private int status;
        private int slno;
        private string formulaname;
        /// <summary>
        /// Amounts here are decimal, while ItemPartyDetailDTO and ItemPartyChargesDTO use double.
        /// Filling this row from them takes an explicit cast, which throws OverflowException for
        /// NaN or infinite inputs.
        /// </summary>
        private decimal inputvalue;
        private decimal ratefc;
        private int documentid;
        private DateTime effectivefrom;
        private DateTime effectiveto;
        /// <summary>
        /// ItemPartyDocumentId sits beside DocumentId as a separate field, and the class keeps no
        /// relation between the two.
        /// </summary>
        private int itempartydocumentid;
        private string itempartydocumentnumber;
        private string itempartyreferencenumber;
        private DateTime itempartyreferencedate;
        private string chargenature;

        public string ChargeNature
        {
            get { return chargenature; }
            set { chargenature = value; }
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
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        public string CurrencyCode
        {
            get { return currencycode; }
            set { currencycode = value; }
        }
        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }
        public int Status
        {
            get { return status; }
            set { status = value; }
        }
        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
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

        public decimal InputValue
        {
            get { return inputvalue; }
            set { inputvalue = value; }
        }

        public string FormulaName
        {
            get { return formulaname; }
            set { formulaname = value; }
        }
        /// <summary>
        /// Named RateFc here but RateFC in PriceRevisionListDTO, so code that maps by
        /// case-sensitive name treats the two as different properties.
        /// </summary>
        public decimal RateFc
        {
            get { return ratefc; }
            set { ratefc = value; }
        }
    }
}
