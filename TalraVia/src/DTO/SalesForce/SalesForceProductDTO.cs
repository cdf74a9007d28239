/*
 * Holds a product's item code, name, brand, category, group, manufacturer and related codes as
 * string properties with no logic.
 */
namespace TalraVia.DTO.SalesForce
{
    public class SalesForceProductDTO
    {
        public string BRANDCODE__c { get; set; }
        public string Categories__c { get; set; }
        public string CATEGORYCODE__c { get; set; }
        public string CATNO__c { get; set; }
        public string Created_By_HE__c { get; set; }
        public string ITGP_Name__c { get; set; }
        public string Group_Code__c { get; set; }
        public string HSNSACCODE__c { get; set; }
        /// <summary>
        /// ITCODE__c is the one property absent from SalesForceProductUpdateDTO, so an instance of
        /// that class cannot carry it.
        /// </summary>
        public string ITCODE__c { get; set; }
        public string Manufacturer__c { get; set; }
        public string Name { get; set; }
        public string Sub_Category_1__c { get; set; }
        public string SUBCATEGORYCODE__c { get; set; }
    }
}
