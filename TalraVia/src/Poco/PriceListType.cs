/*
 * Master record describing a kind of price list: code, name, a default Charge, remarks, purchase,
 * sales and transfer flags, a currency and a transfer cost type. It derives from GB4Master and is
 * marked [Serializable]. All members are plain virtual get/set properties.
 */
using System;

namespace TalraVia.Poco
{
    [Serializable]
    public class PriceListType : Evrenia.DevadminDAL.Poco.GB4Master
    {
        private int id;
        private string code;
        private string name;
        private Charge charge;
        private string remarks;
        /// <summary>
        /// IsPurchase, IsSales and IsTransfer are byte flags. Any value from 0 to 255 is accepted,
        /// and more than one may be set at once.
        /// </summary>
        private byte ispurchase;
        private byte issales;
        private byte istransfer;
        private Evrenia.AdminDAL.Poco.Currency currency;
        /// <summary>
        /// A byte code whose values are not interpreted anywhere in this class.
        /// </summary>
        private byte transfercosttype;


        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }

        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        public virtual Charge Charge
        {
            get { return charge; }
            set { charge = value; }
        }

        public virtual string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public virtual byte IsPurchase
        {
            get { return ispurchase; }
            set { ispurchase = value; }
        }

        public virtual byte IsSales
        {
            get { return issales; }
            set { issales = value; }
        }

        public virtual byte IsTransfer
        {
            get { return istransfer; }
            set { istransfer = value; }
        }

        public virtual Evrenia.AdminDAL.Poco.Currency Currency
        {
            get { return currency; }
            set { currency = value; }
        }

        public virtual byte TransferCostType
        {
            get { return transfercosttype; }
            set { transfercosttype = value; }
        }



    }
}
