/*
 * Holds the same account fields as SalesForceAccountDTO except ACCODE__c, all as strings with no
 * logic, so the account code cannot travel in an instance of this class.
 */
namespace TalraVia.DTO.SalesForce
{
    public class SalesForceAccountUpdateDTO
    {
        /// <summary>
        /// Properties left unset stay null; whether a null is written out or skipped depends on the
        /// serializer settings in use, not on this class.
        /// </summary>
        public string ADD_2__c { get; set; }
        public string ADD_3__c { get; set; }
        public string ADD_4__c { get; set; }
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
