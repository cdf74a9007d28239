/*
 * Defines a kind of bin as a GB4Master record with a code, a name, remarks and two decimal limits,
 * total capacity and maximum weight, each held in a private field behind a virtual get/set
 * property.
 */
namespace TalraVia.Poco
{
    using Evrenia.DevadminDAL.Poco;

    public class BinType : GB4Master
    {
        /// <summary>
        /// Code is an unchecked string; uniqueness is not enforced in this class.
        /// </summary>
        private string code;
        /// <summary>
        /// TotalCapacity and MaxWeight are decimals with no range checks, so zero or negative
        /// limits are stored as given; Bin refers to this type through its BinType property.
        /// </summary>
        private decimal totalcapacity;
        private int id;
        private decimal maxweight;
        private string name;
        private string remarks;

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

        public virtual decimal TotalCapacity
        {
            get
            {
                return this.totalcapacity;
            }
            set
            {
                this.totalcapacity = value;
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

        public virtual decimal MaxWeight
        {
            get
            {
                return this.maxweight;
            }
            set
            {
                this.maxweight = value;
            }
        }

        public virtual string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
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
    }
}
