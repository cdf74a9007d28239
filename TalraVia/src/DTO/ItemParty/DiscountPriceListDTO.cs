/*
 * Holds discount settings that tie an organization unit, a price category and a party price
 * category together, each as an id plus a code and a name, along with one DiscountPercentage; it
 * inherits from ReportPaginationDTO. Every property reads and writes its own field with no checks,
 * so callers can fill and read it in any order.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.ItemParty
{
    public class DiscountPriceListDTO : ReportPaginationDTO
    {
        /// <summary>
        /// No field here has an initializer, so until assigned the id fields read 0 and the code
        /// and name fields read null.
        /// </summary>
        private int ouid;
        private string organizationunitcode;
        private string organizationunitname;
        private int pricecategoryid;
        private string pricecategorycode;
        private string pricecategoryname;
        private int partypricecategoryid;
        private string partypricecategorycode;
        private string partypricecategoryname;
        /// <summary>
        /// Being a decimal, the percentage stays exact in base 10, so 12.5 comes back as 12.5.
        /// Nothing limits the range, so a negative value or one above 100 is stored unchanged.
        /// </summary>
        private decimal discountpercentage;

        public int OuId
        {
            get { return ouid; }
            set { ouid = value; }
        }
        public string OrganizationUnitCode
        {
            get { return organizationunitcode; }
            set { organizationunitcode = value; }
        }
        public string OrganizationUnitName
        {
            get { return organizationunitname; }
            set { organizationunitname = value; }
        }
        public int PriceCategoryId
        {
            get { return pricecategoryid; }
            set { pricecategoryid = value; }
        }
        public string PriceCategoryCode
        {
            get { return pricecategorycode; }
            set { pricecategorycode = value; }
        }
        public string PriceCategoryName
        {
            get { return pricecategoryname; }
            set { pricecategoryname = value; }
        }
        public int PartyPriceCategoryId
        {
            get { return partypricecategoryid; }
            set { partypricecategoryid = value; }
        }
        public string PartyPriceCategoryCode
        {
            get { return partypricecategorycode; }
            set { partypricecategorycode = value; }
        }
        public string PartyPriceCategoryName
        {
            get { return partypricecategoryname; }
            set { partypricecategoryname = value; }
        }
        public decimal DiscountPercentage
        {
            get { return discountpercentage; }
            set { discountpercentage = value; }
        }
    }
}
