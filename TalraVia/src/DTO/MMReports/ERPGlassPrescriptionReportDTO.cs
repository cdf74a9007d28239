/*
 * Holds one row of a glass prescription report as a flat set of values. It covers document numbers
 * and dates, the business transaction type, the OU lines and location details, contact, party and
 * branch, creator, doctor, and the R/L-prefixed prescription and glass-type text. Every property
 * is a plain read/write wrapper over its own private field, with no validation, conversion or
 * cross-field logic, so whatever a caller sets is returned unchanged. Nothing requires an order of
 * setting. Unset ints read 0, unset DateTimes read DateTime.MinValue and unset strings read null.
 */
using System;

using Evrenia.DevadminDAL.DTO.Base;

 
namespace TalraVia.DTO.MMReports

{
/// <summary>
/// Inherits whatever members ReportPaginationDTO declares and overrides none of them. No
/// constructor is declared, so a new instance starts with every field at its type's default.
/// </summary>
public class ERPGLASSPRESCRIPTIONREPORTDTO : ReportPaginationDTO
	{

	/// <summary>
	/// Backing fields follow the same grouping as the public properties below, and each is read and
	/// written only through its matching property.
	/// </summary>
	private string 				documentnumber;
	private	 int 						documentid;
	/// <summary>
	/// The DateTime fields are non-nullable value types, so a date that is absent in the source
	/// cannot be held as null. Until one is set, callers see DateTime.MinValue, which a consumer
	/// must treat as "no date" itself.
	/// </summary>
	private 		DateTime 			documentdate;
	private string 				referencenumber;
	private 		DateTime		 	referencedate;

	private string 				partyreferencenumber;
	private 		DateTime		 	partyreferencedate;
	
	/// <summary>
	/// The id, code and name of the transaction type are stored separately. Setting one does not
	/// look up or change the others, so they agree only if the filler keeps them in step.
	/// </summary>
	private	 int 						biztransctiontypeid;
	private string 				biztransactiontypecode;
	private string 				biztransctiontypename;

	/// <summary>
	/// The five OU lines are separate strings and nothing here joins them. A consumer printing them
	/// as one block has to concatenate them and skip null or empty ones.
	/// </summary>
	private string 				ouline1;
    private string 				ouline2;
    private string 				ouline3;
    private string 				ouline4;
    private string 				ouline5;
    private string 				ougstin;
    private string 				oustatecode;
    private string				oustatename;
    private string				oucountryname;
    private string 				oucityname;

	/// <summary>
	/// ContactName is independent of ContactFirstName and ContactLastName, so changing either part
	/// does not rebuild the full name, and the reverse also holds.
	/// </summary>
	private string 				contactname;
    private string 				contactfirstname;
    private string 				contactlastname;
	/// <summary>
	/// ContactAge is not derived from ContactDOB. For example, setting only ContactDOB leaves
	/// ContactAge at 0, and an age can be set that disagrees with the birth date.
	/// </summary>
	private DateTime 			contactdob;
	private string 				contactmail;
    private string 				contactmobile;
	private string 				contactsex;
	private int		 				contactage;
    private string				location;

	/// <summary>
	/// Party and branch each keep an id, code and name that are set independently. An id of 0 is
	/// just the int default and is not checked against any code.
	/// </summary>
	private int 					partyid;
    private string 				partycode;
    private string 				partyname;

    private int 					partybranchid;
    private string				partybranchcode;
    private string				partybranchname;

	 /// <summary>
	 /// The creator's name and the creation time are plain stored values. Neither is filled
	 /// automatically when the object is built.
	 /// </summary>
	 private string createdbyname;
	 private DateTime createdon;


	 private string				doctorcode;
	 private string				doctorname;

	/// <summary>
	/// The R/L-prefixed prescription values are kept as raw strings, so signs, decimal places and
	/// blanks arrive exactly as set. Sorting or comparing them as text differs from numeric order,
	/// for example "10" sorts before "9".
	/// </summary>
	private string				rdvsph;
	private string				rdvcy;
	private string				rdvaxis;
	private string				rdvva;
	private string				ldvsph;
	private string				ldvcy;
	private string				ldvaxis;
	private string				ldvva;
	private string				rnvsph;
	private string				rnvva;
	private string				lnvsph;
	private string				lnvva;

	/// <summary>
	/// RGLASSTYPE and LGLASSTYPE are stored separately. Nothing copies one to the other when only
	/// one is supplied.
	/// </summary>
	private string 				rglasstype;
	private string 				lglasstype;



		public int DocumentId
        {
            get { return documentid; }
            set { this.documentid = value; }
        }
		public DateTime DocumentDate
        {
            get { return documentdate; } 
            set { this.documentdate = value; }
        }
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { this.documentnumber = value; }
        }
		public  DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }
        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

		public  DateTime PartyReferenceDate
        {
            get { return partyreferencedate; }
            set { partyreferencedate = value; }
        }
        public string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set { partyreferencenumber = value; }
        }

		public int BIZTransctionTypeId
        {
            get { return biztransctiontypeid; }
            set { this.biztransctiontypeid = value; }
        }
        public string BIZTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { this.biztransactiontypecode = value; }
        }
       
       
        public string BIZTransctionTypeName
        {
            get { return biztransctiontypename; }
            set { this.biztransctiontypename = value; }
        }

        public string	OULine1
        {
            get { return ouline1; }
            set { this.ouline1 = value; }
        }
        public string	OULine2
        {
            get { return ouline2; }
            set { this.ouline2 = value; }
        }
        public string	OULine3
        {
            get { return ouline3; }
            set { this.ouline3 = value; }
        }
        public string	OULine4
        {
            get { return ouline4; }
            set { this.ouline4 = value; }
        }
        public string	OULine5
        {
            get { return ouline5; }
            set { this.ouline5 = value; }
        }

        public string	OUGSTIN
        {
            get { return ougstin; }
            set { this.ougstin = value; }
        }
		public string	OUStateCode
        {
            get { return oustatecode; }
            set { this.oustatecode = value; }
        }
		public string	OUStateName
        {
            get { return oustatename; }
            set { this.oustatename = value; }
        }
		public string	OUCountryName
        {
            get { return oucountryname; }
            set { this.oucountryname = value; }
        }
		public string	OUCityName
        {
            get { return oucityname; }
            set { this.oucityname = value; }
        }


		 public string	ContactName
        {
            get { return contactname; }
            set { this.contactname = value; }
        }
		public string ContactFirstName
        {
            get { return contactfirstname; }
            set { this.contactfirstname = value; }
        }
		public string ContactLastName
        {
            get { return contactlastname; }
            set { this.contactlastname = value; }
        }
		public DateTime ContactDOB
        {
            get { return contactdob; }
            set { this.contactdob = value; }
        }
		public string ContactMail
        {
            get { return contactmail; }
            set { this.contactmail = value; }
        }
		public string ContactMobile
        {
            get { return contactmobile; }
            set { this.contactmobile = value; }
        }
		public string ContactSex
        {
            get { return contactsex; }
            set { this.contactsex = value; }
        }
		/// <summary>
		/// Plain int, so an unknown age cannot be told apart from a stored 0.
		/// </summary>
		public int ContactAge
        	   {
			           get { return contactage; }
			           set { this.contactage = value; }        
		   }

		public string Location
        {
            get { return location; }
            set { location = value; }
        }

		public int PartyId
        {
            get { return partyid; }
            set { this.partyid = value; }
        }
        public string PartyCode
        {
            get { return partycode; }
            set { this.partycode = value; }
        }
        public string PartyName
        {
            get { return partyname; }
            set { this.partyname = value; }
        }

		public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }
        public string PartyBranchCode
        {
            get { return partybranchcode; }
            set { this.partybranchcode = value; }
        }
        public string PartyBranchName
        {
            get { return partybranchname; }
            set { this.partybranchname = value; }
        }
		
		 public string CreatedByName
        {
            get { return createdbyname; }
            set { this.createdbyname = value; }
        }

		/// <summary>
		/// The DateTime is returned exactly as set, including its Kind. No time-zone conversion
		/// happens here.
		/// </summary>
		public DateTime CreatedOn
        {
            get { return createdon; }
            set { this.createdon = value; }
        }


		

		public string DoctorCode
        {
            get { return doctorcode; }
            set { doctorcode = value; }
        }
        public string DoctorName
        {
            get { return doctorname; }
            set { doctorname = value; }
        }


		/// <summary>
		/// Returns the stored text unchanged, with no trimming or parsing, so null and an empty
		/// string stay distinct for the consumer.
		/// </summary>
		public string RDVSPH
        {
            get { return rdvsph; }
            set { this.rdvsph = value; }
        }
		public string RDVCY
        {
            get { return rdvcy; }
            set { this.rdvcy = value; }
        }
		public string RDVAXIS
        {
            get { return rdvaxis; }
            set { this.rdvaxis = value; }
        }
		public string RDVVA
        {
            get { return rdvva; }
            set { this.rdvva = value; }
        }
		public string LDVSPH
        {
            get { return ldvsph; }
            set { this.ldvsph = value; }
        }
		public string LDVCY
        {
            get { return ldvcy; }
            set { this.ldvcy = value; }
        }
		public string LDVAXIS
        {
            get { return ldvaxis; }
            set { this.ldvaxis = value; }
        }
		public string LDVVA
        {
            get { return ldvva; }
            set { this.ldvva = value; }
        }

		public string RNVSPH
        {
            get { return rnvsph; }
            set { this.rnvsph = value; }
        }
		public string RNVVA
        {
            get { return rnvva; }
            set { this.rnvva = value; }
        }

		public string LNVSPH
        {
            get { return lnvsph; }
            set { this.lnvsph = value; }
        }
		public string LNVVA
        {
            get { return lnvva; }
            set { this.lnvva = value; }
        }


		public string RGLASSTYPE
        {
            get { return rglasstype; }
            set { rglasstype = value; }
        }
		

		public string LGLASSTYPE
        {
            get { return lglasstype; }
            set { lglasstype = value; }
        }
		



      

	}


}
