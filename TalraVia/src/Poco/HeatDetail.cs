/*
 * Holds one material line of a Heat: a serial number, an Item and SKU, and a quantity. The
 * properties are virtual get/set pairs with no checks.
 */
namespace TalraVia.Poco
{
    using AdminPoco = Evrenia.AdminDAL.Poco;
    using CommonPoco = Evrenia.DevadminDAL.Poco;
    using FrameworkPoco = Evrenia.FrameworkDAL.Poco;
    using Evrenia.PayrollDAL.Poco;
    
    public class HeatDetail
    {
        private int id;
        /// <summary>
        /// Links back to the owning Heat and is set independently of Heat.HeatDetailArray.
        /// </summary>
        private Heat heat;
        private short slno;
        private Item item;
        /// <summary>
        /// SKU and Item are separate references, and nothing here checks that the SKU belongs to
        /// the Item.
        /// </summary>
        private SKU sku;
        /// <summary>
        /// Quantity is a double, and it is not summed into Heat.MaterialWeight or any other Heat
        /// figure.
        /// </summary>
        private double quantity;
        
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
        
        public virtual Heat Heat
        {
            get
            {
                return this.heat;
            }
            set
            {
                this.heat = value;
            }
        }
        
        public virtual short SlNo
        {
            get
            {
                return this.slno;
            }
            set
            {
                this.slno = value;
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
        
        public virtual double Quantity
        {
            get
            {
                return this.quantity;
            }
            set
            {
                this.quantity = value;
            }
        }
    }
}
