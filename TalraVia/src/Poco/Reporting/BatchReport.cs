using System;

namespace TalraVia.Poco.Reporting
{ 
    /// <summary>
    /// Defines the <see cref="BatchReport" />.
    /// </summary>
    public class BatchReport
    {
        /// <summary>
        /// Reporting record; unlike the other classes it has no Serializable attribute and no base
        /// class.
        /// </summary>
        private int id;

        /// <summary>
        /// Uses the reporting ItemReport and SKUReport types, not the Poco Item and SKU.
        /// </summary>
        private TalraVia.Poco.Reporting.ItemReport item;

        private TalraVia.Poco.Reporting.SKUReport sku;

        private String number;

        private DateTime date;

        /// <summary>
        /// Not checked against Date; an unset value reads as DateTime.MinValue.
        /// </summary>
        private DateTime expirydate;

        public BatchReport() { }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        public virtual Int32 Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets or sets the Item.
        /// </summary>
        public virtual TalraVia.Poco.Reporting.ItemReport Item
        {
            get { return item; }
            set { item = value; }
        }

        /// <summary>
        /// Gets or sets the Sku.
        /// </summary>
        public virtual TalraVia.Poco.Reporting.SKUReport Sku
        {
            get { return sku; }
            set { sku = value; }
        }

        /// <summary>
        /// Gets or sets the Number.
        /// </summary>
        public virtual String Number
        {
            get { return number; }
            set { number = value; }
        }

        /// <summary>
        /// Gets or sets the Date.
        /// </summary>
        public virtual DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        /// <summary>
        /// Gets or sets the ExpiryDate.
        /// </summary>
        public virtual DateTime ExpiryDate
        {
            get { return expirydate; }
            set { expirydate = value; }
        }
    }
}
