/*
 * Holds a customer account's code, address, location codes, contact details, tax ids and name as
 * string properties with no logic.
 */
namespace TalraVia.DTO.SalesForce
{
    public class SalesForceAccountDTO
    {
        /// <summary>
        /// ACCODE__c is the one property this class has beyond SalesForceAccountUpdateDTO, so an
        /// instance of that class never carries it.
        /// </summary>
        public string ACCODE__c { get; set; }
        public string ADD_2__c { get; set; }
        public string ADD_3__c { get; set; }
        public string ADD_4__c { get; set; }
        /// <summary>
        /// ADD1__c has no underscore before the digit while ADD_2__c to ADD_4__c do, so name-based
        /// mapping must use these exact spellings.
        /// </summary>
        public string ADD1__c { get; set; }
        public string ALTERNATEMOBILE__c { get; set; }
        public string AREACODE__c { get; set; }
        public string Branch_Code__c { get; set; }
        public string CITYCODE__c { get; set; }
        public string COUNTRYCODE__c { get; set; }
        public string DISTRICTCODE__c { get; set; }
        public string GSTIN__c { get; set; }
        public string Landmark__c { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Pan__c { get; set; }
        public string PersonEmail { get; set; }
        public string PersonMobilePhone { get; set; }
        public string Phone { get; set; }
        public string PINCODE__c { get; set; }
        public string Salutation { get; set; }
        public string TALUKCODE__c { get; set; }
        public string Website { get; set; }
    }
}
