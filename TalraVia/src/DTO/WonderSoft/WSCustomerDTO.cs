/*
 * Holds one customer record as a flat set of read/write properties, each backed by a private
 * field, with no logic, checks or defaults beyond those C# supplies. Every value is a string
 * except CompanyID, so dates, amounts, flags and codes come in and go out as text, and any parsing
 * falls to the code that reads them. Address data sits in three parallel groups with the prefixes
 * CA, BA and DA. Only the CA group has Mobile, Email and Remarks, and the BA and DA groups hold
 * the same fields as each other.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.WonderSoft
{
    /// <summary>
    /// A new instance has every property null. An unset value and one set to null look the same, so
    /// a caller that must know whether a value was supplied has to test for null or empty itself.
    /// </summary>
    public class WSCustomerDTO
    {
        private string sourcesystem;
        public string SourceSystem
        {
            get { return sourcesystem; }
            set { sourcesystem = value; }
        }

        /// <summary>
        /// ID, FormID, WSCustomerCode, FACustomerCode and CustomerCode are independent strings, and
        /// setting one never fills another. Code that looks a customer up must choose which one to
        /// match on.
        /// </summary>
        private string id;
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        private string formid;
        public string FormID
        {
            get { return formid; }
            set { formid = value; }
        }

        private string wscustomercode;
        public string WSCustomerCode
        {
            get { return wscustomercode; }
            set { wscustomercode = value; }
        }

        private string facustomercode;
        public string FACustomerCode
        {
            get { return facustomercode; }
            set { facustomercode = value; }
        }

        private string customercode;
        public string CustomerCode
        {
            get { return customercode; }
            set { customercode = value; }
        }

        private string customername;
        public string CustomerName
        {
            get { return customername; }
            set { customername = value; }
        }

        private string customergroupcode;
        public string CustomerGroupCode
        {
            get { return customergroupcode; }
            set { customergroupcode = value; }
        }

        private string customergroupdescription;
        public string CustomerGroupDescription
        {
            get { return customergroupdescription; }
            set { customergroupdescription = value; }
        }

        /// <summary>
        /// DOB and DOA are stored as plain text with no format enforced. A reader must parse them
        /// using the format the sender used, and nothing here rejects a value that is not a date.
        /// </summary>
        private string dob;
        public string DOB
        {
            get { return dob; }
            set { dob = value; }
        }

        private string doa;
        public string DOA
        {
            get { return doa; }
            set { doa = value; }
        }

        /// <summary>
        /// AllowCredit and CreditLimit are not linked in this class. A CreditLimit can be set while
        /// AllowCredit says otherwise, so any rule between the two lives in the caller.
        /// </summary>
        private string allowcredit;
        public string AllowCredit
        {
            get { return allowcredit; }
            set { allowcredit = value; }
        }

        /// <summary>
        /// Parse this before doing arithmetic, with a fixed culture. decimal.Parse("1500.50",
        /// CultureInfo.InvariantCulture) gives 1500.50. The same text under a culture that uses '.'
        /// as a thousands separator gives 150050. A blank string throws FormatException.
        /// </summary>
        private string creditlimit;
        public string CreditLimit
        {
            get { return creditlimit; }
            set { creditlimit = value; }
        }

        /// <summary>
        /// Identifier strings such as TIN, PAN and GSTIN are kept exactly as given. Because they
        /// are text, leading zeros that a numeric type would drop are kept, so "0123" stays four
        /// characters long.
        /// </summary>
        private string tin;
        public string TIN
        {
            get { return tin; }
            set { tin = value; }
        }

        private string pan;
        public string PAN
        {
            get { return pan; }
            set { pan = value; }
        }

        private string delartype;
        public string DelarType
        {
            get { return delartype; }
            set { delartype = value; }
        }

        private string gstin;
        public string GSTIN
        {
            get { return gstin; }
            set { gstin = value; }
        }

        /// <summary>
        /// The CA address group begins here. Code that maps all three groups in one pass must
        /// handle CAMobile, CAEmail and CARemarks on their own, since the BA and DA groups have no
        /// matching properties.
        /// </summary>
        private string caaddress1;
        public string CAAddress1
        {
            get { return caaddress1; }
            set { caaddress1 = value; }
        }

        private string caaddress2;
        public string CAAddress2
        {
            get { return caaddress2; }
            set { caaddress2 = value; }
        }

        private string caaddress3;
        public string CAAddress3
        {
            get { return caaddress3; }
            set { caaddress3 = value; }
        }

        private string capincode;
        public string CAPincode
        {
            get { return capincode; }
            set { capincode = value; }
        }

        private string cacity;
        public string CACity
        {
            get { return cacity; }
            set { cacity = value; }
        }

        /// <summary>
        /// CACity and CACityName are two separate strings, as are the State and Country pairs
        /// below. Nothing keeps a code and its name in step, so changing one without the other
        /// leaves them out of agreement.
        /// </summary>
        private string cacityname;
        public string CACityName
        {
            get { return cacityname; }
            set { cacityname = value; }
        }

        private string castate;
        public string CAState
        {
            get { return castate; }
            set { castate = value; }
        }

        private string castatename;
        public string CAStateName
        {
            get { return castatename; }
            set { castatename = value; }
        }

        private string castateabbrevation;
        public string CAStateAbbreviation
        {
            get { return castateabbrevation; }
            set { castateabbrevation = value; }
        }

        private string cacountry;
        public string CACountry
        {
            get { return cacountry; }
            set { cacountry = value; }
        }

        private string cacountryname;
        public string CACountryName
        {
            get { return cacountryname; }
            set { cacountryname = value; }
        }

        private string calandline;
        public string CALandLine
        {
            get { return calandline; }
            set { calandline = value; }
        }

        private string camobile;
        public string CAMobile
        {
            get { return camobile; }
            set { camobile = value; }
        }

        private string cafax;
        public string CAFax
        {
            get { return cafax; }
            set { cafax = value; }
        }

        private string caemail;
        public string CAEmail
        {
            get { return caemail; }
            set { caemail = value; }
        }

        private string caremarks;
        public string CARemarks
        {
            get { return caremarks; }
            set { caremarks = value; }
        }

        /// <summary>
        /// The BA group repeats the CA fields in the same order. A property added to one group does
        /// not appear in the others, and moving an address between groups has to be done field by
        /// field.
        /// </summary>
        private string baaddress1;
        public string BAAddress1
        {
            get { return baaddress1; }
            set { baaddress1 = value; }
        }

        private string baaddress2;
        public string BAAddress2
        {
            get { return baaddress2; }
            set { baaddress2 = value; }
        }

        private string baaddress3;
        public string BAAddress3
        {
            get { return baaddress3; }
            set { baaddress3 = value; }
        }

        private string bapincode;
        public string BAPincode
        {
            get { return bapincode; }
            set { bapincode = value; }
        }

        private string bacity;
        public string BACity
        {
            get { return bacity; }
            set { bacity = value; }
        }

        private string bacityname;
        public string BACityName
        {
            get { return bacityname; }
            set { bacityname = value; }
        }

        private string bastate;
        public string BAState
        {
            get { return bastate; }
            set { bastate = value; }
        }

        private string bastatename;
        public string BAStateName
        {
            get { return bastatename; }
            set { bastatename = value; }
        }

        private string bastateabbrevation;
        public string BAStateAbbreviation
        {
            get { return bastateabbrevation; }
            set { bastateabbrevation = value; }
        }

        private string bacountry;
        public string BACountry
        {
            get { return bacountry; }
            set { bacountry = value; }
        }

        private string bacountryname;
        public string BACountryName
        {
            get { return bacountryname; }
            set { bacountryname = value; }
        }

        private string balandline;
        public string BALandLine
        {
            get { return balandline; }
            set { balandline = value; }
        }

        private string bafax;
        public string BAFax
        {
            get { return bafax; }
            set { bafax = value; }
        }

        /// <summary>
        /// The DA group has the same fields as the BA group. It is filled and read on its own, and
        /// nothing copies from the other groups when it is empty.
        /// </summary>
        private string daaddress1;
        public string DAAddress1
        {
            get { return daaddress1; }
            set { daaddress1 = value; }
        }

        private string daaddress2;
        public string DAAddress2
        {
            get { return daaddress2; }
            set { daaddress2 = value; }
        }

        private string daaddress3;
        public string DAAddress3
        {
            get { return daaddress3; }
            set { daaddress3 = value; }
        }

        private string dapincode;
        public string DAPincode
        {
            get { return dapincode; }
            set { dapincode = value; }
        }

        private string dacity;
        public string DACity
        {
            get { return dacity; }
            set { dacity = value; }
        }

        private string dacityname;
        public string DACityName
        {
            get { return dacityname; }
            set { dacityname = value; }
        }

        private string dastate;
        public string DAState
        {
            get { return dastate; }
            set { dastate = value; }
        }

        private string dastatename;
        public string DAStateName
        {
            get { return dastatename; }
            set { dastatename = value; }
        }

        private string dastateabbrevation;
        public string DAStateAbbreviation
        {
            get { return dastateabbrevation; }
            set { dastateabbrevation = value; }
        }

        private string dacountry;
        public string DACountry
        {
            get { return dacountry; }
            set { dacountry = value; }
        }

        private string dacountryname;
        public string DACountryName
        {
            get { return dacountryname; }
            set { dacountryname = value; }
        }

        private string dalandline;
        public string DALandLine
        {
            get { return dalandline; }
            set { dalandline = value; }
        }

        private string dafax;
        public string DAFax
        {
            get { return dafax; }
            set { dafax = value; }
        }

        /// <summary>
        /// This is a string, not a bool, so whatever text the sender uses for the flag reaches
        /// callers unchanged. A test like IsActive == "true" is case-sensitive, so "True" would not
        /// match it.
        /// </summary>
        private string isactive;
        public string IsActive
        {
            get { return isactive; }
            set { isactive = value; }
        }

        /// <summary>
        /// This is the only property that is not a string. It starts null, so calling Add before a
        /// list is assigned throws NullReferenceException. The getter returns the stored list
        /// itself, so Add or Remove on the result changes this object, and giving the same list to
        /// two customers makes them share it.
        /// </summary>
        private List<string> companyid;
        public List<string> CompanyID
        {
            get { return companyid; }
            set { companyid = value; }
        }

        private string alternatestorecode;
        public string AlternateStoreCode
        {
            get { return alternatestorecode; }
            set { alternatestorecode = value; }
        }

        /// <summary>
        /// CurrencyCode and AlternateCurrencyCode are separate, and neither falls back to the other
        /// when it is empty.
        /// </summary>
        private string currencycode;
        public string CurrencyCode
        {
            get { return currencycode; }
            set { currencycode = value; }
        }

        /// <summary>
        /// FirstName and LastName are stored apart from CustomerName, and none of the three is
        /// built from the others. A caller that sets only the parts leaves CustomerName null.
        /// </summary>
        private string firstname;
        public string FirstName
        {
            get { return firstname; }
            set { firstname = value; }
        }

        private string lastname;
        public string LastName
        {
            get { return lastname; }
            set { lastname = value; }
        }

        private string nexusrefcode;
        public string NexusRefCode
        {
            get { return nexusrefcode; }
            set { nexusrefcode = value; }
        }

        private string alternatecurrencycode;
        public string AlternateCurrencyCode
        {
            get { return alternatecurrencycode; }
            set { alternatecurrencycode = value; }
        }

        /// <summary>
        /// ModifiedDate and CreatedDate are text, like DOB. Sorting or comparing them as strings
        /// only matches time order when both use the same fixed-width format with the largest unit
        /// first.
        /// </summary>
        private string modifieddate;
        public string ModifiedDate
        {
            get { return modifieddate; }
            set { modifieddate = value; }
        }

        private string modifiedby;
        public string ModifiedBy
        {
            get { return modifiedby; }
            set { modifiedby = value; }
        }

        private string createdby;
        public string CreatedBy
        {
            get { return createdby; }
            set { createdby = value; }
        }

        private string createddate;
        public string CreatedDate
        {
            get { return createddate; }
            set { createddate = value; }
        }

        private string gender;
        public string Gender
        {
            get { return gender; }
            set { gender = value; }
        }

        private string bloodgrpup;
        public string BloodGroup
        {
            get { return bloodgrpup; }
            set { bloodgrpup = value; }
        }

        /// <summary>
        /// StoreDivision, StoreCity, ZoneCode and AlternateStoreBrandCode sit on the customer
        /// record as plain strings. Nothing here links them to the city fields in the CA, BA or DA
        /// groups.
        /// </summary>
        private string storedivision;
        public string StoreDivision
        {
            get { return storedivision; }
            set { storedivision = value; }
        }

        private string storecity;
        public string StoreCity
        {
            get { return storecity; }
            set { storecity = value; }
        }

        private string zonecode;
        public string ZoneCode
        {
            get { return zonecode; }
            set { zonecode = value; }
        }

        private string alternatestorebrandcode;
        public string AlternateStoreBrandCode
        {
            get { return alternatestorebrandcode; }
            set { alternatestorebrandcode = value; }
        }

        private string companyemployeeid;
        public string CompanyEmployeeID
        {
            get { return companyemployeeid; }
            set { companyemployeeid = value; }
        }
    }
}
