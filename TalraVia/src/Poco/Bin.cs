/*
 * Models a storage bin as a GB4Master record that references its BinType and WareHouse. It stores
 * the bin's number, cubage, status byte and remarks, plus two int fields for storage section and
 * warehouse area. Each member is a private field behind a virtual get/set property with no checks.
 */
namespace TalraVia.Poco
{
    using Evrenia.DevadminDAL.Poco;

    public class Bin : GB4Master
    {
        private BinType bintype;
        /// <summary>
        /// Cubage is a decimal, so it keeps exact base-10 values; it is not compared with
        /// BinType.TotalCapacity here.
        /// </summary>
        private decimal cubage;
        private int id;
        private string number;
        /// <summary>
        /// A byte, so BinBinStatus holds only 0 to 255; the meaning of each value is not defined in
        /// this class.
        /// </summary>
        private byte binbinstatus;
        private string remarks;
        /// <summary>
        /// StorageSection and WareHouseArea are bare ints rather than object references like
        /// WareHouse, so nothing here ties them to the referenced warehouse.
        /// </summary>
        private int storagesection;
        private int warehousearea;
        private WareHouse warehouse;

        public virtual BinType BinType
        {
            get
            {
                return this.bintype;
            }
            set
            {
                this.bintype = value;
            }
        }

        public virtual decimal Cubage
        {
            get
            {
                return this.cubage;
            }
            set
            {
                this.cubage = value;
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

        public virtual string Number
        {
            get
            {
                return this.number;
            }
            set
            {
                this.number = value;
            }
        }

        public virtual byte BinBinStatus
        {
            get
            {
                return this.binbinstatus;
            }
            set
            {
                this.binbinstatus = value;
            }
        }

        public virtual string Remarks
        {
            get
            {
                return this.remarks;
            }
            set
            {
                this.remarks = value;
            }
        }

        public virtual int StorageSection
        {
            get
            {
                return this.storagesection;
            }
            set
            {
                this.storagesection = value;
            }
        }

        public virtual int WareHouseArea
        {
            get
            {
                return this.warehousearea;
            }
            set
            {
                this.warehousearea = value;
            }
        }

        public virtual WareHouse WareHouse
        {
            get
            {
                return this.warehouse;
            }
            set
            {
                this.warehouse = value;
            }
        }
    }
}
