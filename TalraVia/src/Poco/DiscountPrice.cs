/*
 * Links an organization unit, a price category and a party price category to a discount
 * percentage. It is a GB4Master subclass made of plain virtual properties.
 */
using System;
using Evrenia.DevadminDAL.Poco;
using Evrenia.AdminDAL.Poco;
namespace TalraVia.Poco
{
    public class DiscountPrice : GB4Master
    {
        private System.Int32 id;
        private OrganizationUnit organizationunit;
        private PriceCategory pricecategory;
        private PartyPriceCategory partypricecategory;
        /// <summary>
        /// The percentage is a decimal, which keeps base-10 values such as 12.5 exact. No range
        /// check stops values below 0 or above 100, and whether 12.5 means percent or a fraction is
        /// left to the code that reads it.
        /// </summary>
        private System.Decimal discountpercentage ;


        public virtual System.Int32 Id
        {
            get { return this.id; }
            set { this.id = value; }

        }

        public virtual OrganizationUnit OrganizationUnit
        {
            get { return this.organizationunit; }
            set { this.organizationunit = value; }
        }

        public virtual PriceCategory PriceCategory
        {
            get { return this.pricecategory; }
            set { this.pricecategory = value; }
        }

        public virtual PartyPriceCategory PartyPriceCategory
        {
            get { return this.partypricecategory; }
            set { this.partypricecategory = value; }
        }

        public virtual System.Decimal DiscountPercentage
        {
            get { return this.discountpercentage; }
            set { this.discountpercentage = value; }
        }

        public DiscountPrice()
            : base()
        {

        }
    }

}
