/*
 * Carries one glasses prescription document. It holds the contact's name parts, birth date, mail,
 * mobile, sex and age, a location, the party and party branch by id, code and name, who created it
 * and when, the doctor, and per-eye measurement fields with a glass type for each eye. The
 * measurement fields are strings, so values pass through exactly as supplied, with no numeric
 * parsing or range check. All properties are direct getters and setters over private fields.
 */
using System;

namespace TalraVia.DTO.MMReports
{
    public class ERPGlassPrescriptionMMDocuemntDTO
    {

        private int documentid;
        /// <summary>
        /// ContactName is stored separately from ContactFirstName and ContactLastName. Nothing
        /// builds it from them or splits it into them.
        /// </summary>
        private string contactname;
        private string contactfirstname;
        private string contactlastname;
        private DateTime contactdob;
        private string contactmail;
        private string contactmobile;
        private string contactsex;
        /// <summary>
        /// ContactAge is stored, not computed from ContactDOB, so the two can disagree. An unset
        /// DOB reads as DateTime.MinValue and an unset age as 0.
        /// </summary>
        private int contactage;
        private string location;
        private int partyid;
        private string partycode;
        private string partyname;
        private int partybranchid;
        private string partybranchcode;
        private string partybranchname;
        private string createdbyname;
        private DateTime createdon;
        private string doctorcode;
        private string doctorname;
        /// <summary>
        /// The fields from here to lglasstype come in R and L pairs with matching suffixes. Each DV
        /// group has four suffixes and each NV group has two, so NV has no CY or AXIS field.
        /// </summary>
        private string rdvsph;
        private string rdvcy;
        private string rdvaxis;
        private string rdvva;
        private string ldvsph;
        private string ldvcy;
        private string ldvaxis;
        private string ldvva;
        private string rnvsph;
        private string rnvva;
        private string lnvsph;
        private string lnvva;
        private string rglasstype;
        private string lglasstype;

        /// <summary>
        /// These property names are all upper case, unlike the rest of the class, and references by
        /// name must use that exact casing.
        /// </summary>
        public string RDVSPH { get => rdvsph; set => rdvsph = value; }
        public string RDVCY { get => rdvcy; set => rdvcy = value; }
        public string RDVAXIS { get => rdvaxis; set => rdvaxis = value; }
        public string RDVVA { get => rdvva; set => rdvva = value; }
        public string LDVSPH { get => ldvsph; set => ldvsph = value; }
        public string LDVCY { get => ldvcy; set => ldvcy = value; }
        public string LDVAXIS { get => ldvaxis; set => ldvaxis = value; }
        public string LDVVA { get => ldvva; set => ldvva = value; }
        public string RNVSPH { get => rnvsph; set => rnvsph = value; }
        public string RNVVA { get => rnvva; set => rnvva = value; }
        public string LNVSPH { get => lnvsph; set => lnvsph = value; }
        public string LNVVA { get => lnvva; set => lnvva = value; }
        public string RGLASSTYPE { get => rglasstype; set => rglasstype = value; }
        public string LGLASSTYPE { get => lglasstype; set => lglasstype = value; }

        public int DocumentId
        {
            get   => documentid;
            set  => documentid = value;
        }

        public string ContactName
        {
            get => contactname;
            set => contactname = value;
        }
        public string ContactFirstName
        {
            get => contactfirstname;
            set => contactfirstname = value;
        }

        public string ContactLastName
        {
            get => contactlastname;
            set => contactlastname = value;
        }
       
        public DateTime ContactDOB
        {
            get  => contactdob;
            set  => contactdob = value;
        }

        public string ContactMail
        {
            get => contactmail;
            set => contactmail = value;
        }

        public string ContactMobile
        {
            get => contactmobile;
            set => contactmobile = value;
        }

        public string ContactSex
        {
            get => contactsex;
            set  => contactsex = value;
        }

        public int ContactAge
        {
            get => contactage;
            set => contactage = value;
        }

        public string Location
        {
            get => location;
            set => location = value;
        }

        public int PartyId
        {
            get => partyid;
            set => partyid = value;
        }

        public string PartyCode
        {
            get => partycode;
            set => partycode = value;
        }

        public string PartyName
        {
            get => partyname;
            set  => partyname = value;
        }

        public int PartyBranchId
        {
            get => partybranchid;
            set  => partybranchid = value;
        }

        public string PartyBranchCode
        {
            get => partybranchcode;
            set => partybranchcode = value;
        }

        public string PartyBranchName
        {
            get => partybranchname;
            set => partybranchname = value;
        }

        public string CreatedByName
        {
            get => createdbyname;
            set => createdbyname = value;
        }

        /// <summary>
        /// Non-nullable DateTime like ContactDOB, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime CreatedOn
        {
            get => createdon;
            set => createdon = value;
        }

        public string DoctorCode
        {
            get => doctorcode;
            set => doctorcode = value;
        }

        public string DoctorName
        {
            get => doctorname;
            set  => doctorname = value;
        }

    }
}
