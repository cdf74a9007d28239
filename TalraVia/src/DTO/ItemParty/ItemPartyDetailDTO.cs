/*
 * Holds one rate line for an item-party pairing: its validity window, rate, currency conversion,
 * cost, plus and minus amounts and net cost. It also carries the unit of measure and currency as
 * id, code and name, and the charge lines beneath it. Each property reads or writes its backing
 * field directly, so no value is derived from another and every consistency rule lives with the
 * caller. The charges list is created with the object, so callers can add ItemPartyChargesDTO
 * entries at once without first assigning a list.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.ItemParty
{
    public class ItemPartyDetailDTO
    {
        /// <summary>
        /// Starts at -1, while every other int field here starts at 0, so a detail whose
        /// DocumentDetailId was never assigned reads -1.
        /// </summary>
        private int documentdetailid  = -1;
        private int itempartydetailid;
        private int itempartyid;
        private string itempartycode;
        private string itempartyname;
        private int itempartyitemid;
        /// <summary>
        /// Serial numbers are short, so values above 32767 need an explicit cast and wrap around
        /// when the cast is unchecked.
        /// </summary>
        private short itempartydetailslno;
        /// <summary>
        /// Both dates default to DateTime.MinValue when unset, and nothing checks that
        /// EffectiveFrom falls on or before EffectiveTo.
        /// </summary>
        private DateTime itempartydetaileffectivefrom;
        private DateTime itempartydetaileffectiveto;
        /// <summary>
        /// Rate, conversion and cost are independent doubles: setting rate 10 and conversion 2
        /// leaves Cost at 0, because no property multiplies them.
        /// </summary>
        private double itempartydetailrate;
        private double itempartydetailcurrencyconversion;
        private double itempartydetailcost;
        private int rateperuomid;
        private string rateperuomcode;
        private string rateperuomname;
        private int currencyid;
        private string currencycode;
        private string currencyname;
        private int chargeid;
        private string chargecode;
        private string chargename;
        private double itempartydetailamountplus;
        private double itempartydetailamountminus;
        /// <summary>
        /// Not computed from cost and the plus and minus amounts. With Cost 100, AmountPlus 5 and
        /// AmountMinus 2 this still reads 0 until a caller sets it.
        /// </summary>
        private double itempartydetailnetcost;
        /// <summary>
        /// This is the only decimal among the numeric fields here. Moving a value between it and
        /// the double rate needs an explicit cast, and casting a NaN or infinite double to decimal
        /// throws OverflowException.
        /// </summary>
        private decimal itempartydetailratetemp;
        private double itempartydetailmrprate;
        private int purchaseuomid;
        /// <summary>
        /// Each instance gets its own empty list, so reads return an empty list rather than null
        /// until the setter assigns something else.
        /// </summary>
        private List<ItemPartyChargesDTO> itempartychargesarray= new List<ItemPartyChargesDTO>();

        public int ItemPartyDetailId
        {
            get
            { return itempartydetailid; }
            set { itempartydetailid = value; }
        }
        public int ItemPartyId
        {
            get { return itempartyid; }
            set { itempartyid = value; }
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
        public int ItemPartyItemId
        {
            get { return itempartyitemid; }
            set { itempartyitemid = value; }
        }
        public short ItemPartyDetailSlNo
        {
            get { return itempartydetailslno; }
            set { itempartydetailslno = value; }
        }
        public DateTime ItemPartyDetailEffectiveFrom
        {
            get { return itempartydetaileffectivefrom; }
            set { itempartydetaileffectivefrom = value; }
        }
        public DateTime ItemPartyDetailEffectiveTo
        {
            get { return itempartydetaileffectiveto; }
            set { itempartydetaileffectiveto = value; }
        }
        public double ItemPartyDetailRate
        {
            get { return itempartydetailrate; }
            set { itempartydetailrate = value; }
        }
        public double ItemPartyDetailCurrencyConversion
        {
            get { return itempartydetailcurrencyconversion; }
            set { itempartydetailcurrencyconversion = value; }
        }
        public double ItemPartyDetailCost
        {
            get { return itempartydetailcost; }
            set { itempartydetailcost = value; }
        }
        public int ChargeId
        {
            get { return chargeid; }
            set { chargeid = value; }
        }
        public string ChargeCode
        {
            get { return chargecode; }
            set { chargecode = value; }
        }
        public string ChargeName
        {
            get { return chargename; }
            set { chargename = value; }
        }
        public int CurrencyId
        {
            get { return currencyid; }
            set { currencyid = value; }
        }
        public string CurrencyCode
        {
            get { return currencycode; }
            set { currencycode = value; }
        }
        public string CurrencyName
        {
            get { return currencyname; }
            set { currencyname = value; }
        }
        public int RatePerUOMId
        {
            get { return rateperuomid; }
            set { rateperuomid = value; }
        }
        public string RatePerUOMCode
        {
            get { return rateperuomcode; }
            set { rateperuomcode = value; }
        }
        public string RatePerUOMName
        {
            get { return rateperuomname; }
            set { rateperuomname = value; }
        }
        public double ItemPartyDetailAmountPlus
        {
            get { return itempartydetailamountplus; }
            set { itempartydetailamountplus = value; }
        }
        public double ItemPartyDetailAmountMinus
        {
            get { return itempartydetailamountminus; }
            set { itempartydetailamountminus = value; }
        }
        public double ItemPartyDetailNetCost
        {
            get { return itempartydetailnetcost; }
            set { itempartydetailnetcost = value; }
        }
        public decimal ItemPartyDetailRateTemp
        {
            get { return itempartydetailratetemp; }
            set { itempartydetailratetemp = value; }
        }
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }
        /// <summary>
        /// The getter hands out the held list itself, so adding to it changes this DTO. The setter
        /// stores the given reference, so two details given the same list share it, and assigning
        /// null makes the getter return null.
        /// </summary>
        public List<ItemPartyChargesDTO> ItemPartyChargesArray
        {
            get
            { return itempartychargesarray; }
            set { itempartychargesarray = value; }
        }
        public int PurchaseUOMId
        {
            get { return purchaseuomid; }
            set { purchaseuomid = value; }
        }
        public double ItemPartyDetailMRPRate
        {
            get { return itempartydetailmrprate; }
            set { itempartydetailmrprate = value; }
        }
    }
}
