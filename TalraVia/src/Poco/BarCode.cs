/*
 * Represents a bar code as a GB4Master record: its code text, a description, a byte type, two
 * double quantities, and references to an item, lot, pack number, pack and SKU. Every member is a
 * private field behind a virtual get/set property with no validation, so any mix of the references
 * may be null at once.
 */
namespace TalraVia.Poco
{
    using System;
    using Evrenia.DevadminDAL.Poco;

    public class BarCode : GB4Master
    {
        /// <summary>
        /// The code string is stored as given; this class does not check its format, length or
        /// uniqueness.
        /// </summary>
        private string code;
        private string description;
        private int id;
        private Item item;
        private Lot lot;
        /// <summary>
        /// PackNumber and Pack are separate references, and nothing here requires them to agree.
        /// </summary>
        private PackNumber packnumber;
        /// <summary>
        /// PackQuantitys and Quantitys are independent doubles; neither is computed from the other
        /// or from the referenced Pack.
        /// </summary>
        private double packquantitys;
        private Pack pack;
        private double quantitys;
        private SKU sku;
        /// <summary>
        /// A byte, so Type holds only values 0 to 255; what each value means is not defined in this
        /// class.
        /// </summary>
        private byte type;

        public virtual string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }

        public virtual string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        public virtual int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public virtual Item Item
        {
            get
            {
                return this.item;
            }
            set
            {
                this.item = value;
            }
        }

        public virtual Lot Lot
        {
            get
            {
                return this.lot;
            }
            set
            {
                this.lot = value;
            }
        }

        public virtual PackNumber PackNumber
        {
            get
            {
                return this.packnumber;
            }
            set
            {
                this.packnumber = value;
            }
        }

        public virtual double PackQuantitys
        {
            get
            {
                return this.packquantitys;
            }
            set
            {
                this.packquantitys = value;
            }
        }

        public virtual Pack Pack
        {
            get
            {
                return this.pack;
            }
            set
            {
                this.pack = value;
            }
        }

        public virtual double Quantitys
        {
            get
            {
                return this.quantitys;
            }
            set
            {
                this.quantitys = value;
            }
        }

        public virtual SKU SKU
        {
            get
            {
                return this.sku;
            }
            set
            {
                this.sku = value;
            }
        }

        public virtual byte Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }
    }
}
