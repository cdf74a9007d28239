using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.Poco;
using Evrenia.AccountsDAL.Poco;


namespace TalraVia.Poco
{
    /// <summary>
    /// Supplier terms for an Item from one Party, optionally narrowed to a SKU and a Process, with
    /// lead, lot, MOQ and ranking figures.
    /// </summary>
    public class ItemParty : GB4Master
    {
        private int id;

        /// <summary>
        /// This denotes Id of the ItemParty
        /// </summary>
        /// 
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string code;

        /// <summary>
        /// This denotes Code of the ItemParty
        /// </summary>
        /// 
        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }

        private string name;

        /// <summary>
        /// This denotes Name of the ItemParty
        /// </summary>
        /// 
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        private Item item;

        /// <summary>
        /// This denotes item of the ItemParty
        /// </summary>
        /// 
        public virtual Item Item
        {
            get { return item; }
            set { item = value; }
        }

        /// <summary>
        /// Null when the terms cover the item as a whole rather than one SKU.
        /// </summary>
        private SKU sku;

        /// <summary>
        /// This denotes Sku of the ItemParty
        /// </summary>
        /// 
        public virtual SKU Sku
        {
            get { return sku; }
            set { sku = value; }
        }

        private Party party;

        /// <summary>
        /// This denotes party of the ItemParty
        /// </summary>
        /// 
        public virtual Party Party
        {
            get { return party; }
            set { party = value; }
        }

        /// <summary>
        /// Null when the terms are not tied to a particular process.
        /// </summary>
        private Process process;

        /// <summary>
        /// This denotes  process of the ItemParty
        /// </summary>
        /// 
        public virtual Process Process
        {
            get { return process; }
            set { process = value; }
        }


        /// <summary>
        /// A double, unlike TransitDays below, so fractional lead days are possible.
        /// </summary>
        private double leaddays;

        /// <summary>
        /// This denotes  LeadDays of the ItemParty
        /// </summary>
        /// 
        public virtual double LeadDays
        {
            get { return leaddays; }
            set { leaddays = value; }
        }

        private double lotsize;

        /// <summary>
        /// This denotes  LotSize of the ItemParty
        /// </summary>
        /// 
        public virtual double LotSize
        {
            get { return lotsize; }
            set { lotsize = value; }
        }

        /// <summary>
        /// MOQ and LotSize are not checked against each other, so the minimum may differ from the
        /// lot multiple.
        /// </summary>
        private double moq;

        /// <summary>
        /// This denotes  MOQ of the ItemParty
        /// </summary>
        /// 
        public virtual double MOQ
        {
            get { return moq; }
            set { moq = value; }
        }

        /// <summary>
        /// A raw byte code whose values are not defined here.
        /// </summary>
        private byte partystatus;

        /// <summary>
        /// This denotes  PartyStatus of the ItemParty
        /// </summary>
        /// 
        public virtual byte PartyStatus
        {
            get { return partystatus; }
            set { partystatus = value; }
        }

        /// <summary>
        /// The quality, delivery and rate ranks are stored independently; OverAllRank is not
        /// computed from them in this class.
        /// </summary>
        private double qualityrank;

        /// <summary>
        /// This denotes  QualityRank of the ItemParty
        /// </summary>
        /// 
        public virtual double QualityRank
        {
            get { return qualityrank; }
            set { qualityrank = value; }
        }

        private double deliveryrank;

        /// <summary>
        /// This denotes  DeliveryRank of the ItemParty
        /// </summary>
        /// 
        public virtual double DeliveryRank
        {
            get { return deliveryrank; }
            set { deliveryrank = value; }
        }

        private double raterank;

        /// <summary>
        /// This denotes  RateRank of the ItemParty
        /// </summary>
        /// 
        public virtual double RateRank
        {
            get { return raterank; }
            set { raterank = value; }
        }

        private double overallrank;

        /// <summary>
        /// This denotes  OverAllRank of the ItemParty
        /// </summary>
        /// 
        public virtual double OverAllRank
        {
            get { return overallrank; }
            set { overallrank = value; }
        }

        /// <summary>
        /// A percentage of supply taken by this party; nothing here makes the shares for one item
        /// total 100.
        /// </summary>
        private double sharepercentage;

        /// <summary>
        /// This denotes  SharePercentage of the ItemParty
        /// </summary>
        /// 
        public virtual double SharePercentage
        {
            get { return sharepercentage; }
            set { sharepercentage = value; }
        }
        private byte type;

        public virtual byte Type
        {
            get { return type; }
            set { type = value; }
        }
        private byte modeofdespatch;

        public virtual byte ModeOfDespatch
        {
            get { return modeofdespatch; }
            set { modeofdespatch = value; }
        }
        /// <summary>
        /// A short, so whole days only, capped at 32767.
        /// </summary>
        private short transitdays;

        public virtual short TransitDays
        {
            get { return transitdays; }
            set { transitdays = value; }
        }

        /// <summary>
        /// Starts as null, not an empty list, so callers must check for null before iterating or
        /// adding.
        /// </summary>
        private IList<ItemPartyDetail> itempartydetailarray;
        public virtual IList<ItemPartyDetail> ItemPartyDetailArray
        {
            get { return itempartydetailarray; }
            set { itempartydetailarray = value; }
        }

        /// <summary>
        /// A tariff for this supplier line, apart from the tariff held on ItemOU.
        /// </summary>
        private DutyTariff tariff;

        /// <summary>
        /// This denotes tariff of the ItemParty
        /// </summary>
        /// 
        public virtual DutyTariff Tariff
        {
            get { return tariff; }
            set { tariff = value; }
        }
    }
}
