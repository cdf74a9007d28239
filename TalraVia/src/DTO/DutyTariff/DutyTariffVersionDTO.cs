/*
 * Carries one duty tariff version as a plain property bag. Every property reads and writes its own
 * private field with no checks, so an end date earlier than the start date, or a null detail list,
 * is stored exactly as given. The version holds its date range, source type, sort order, status,
 * version counter and created/modified stamps, and owns a list of DutyTariffVersionDetailDTO rows.
 * Until set, numbers read as zero and dates as DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.DutyTariff
{
    public class DutyTariffVersionDTO
    {
        private Int32 dutytariffversionid;
        private DateTime dutytariffversionwitheffectfrom;
        private DateTime dutytariffversionwitheffectto;
        /// <summary>
        /// Created at construction so callers can add detail rows straight away. The setter swaps
        /// in a new list reference, and assigning null makes later Add calls through the getter
        /// throw.
        /// </summary>
        private List<DutyTariffVersionDetailDTO> dutytariffversiondetailarray = new List<DutyTariffVersionDetailDTO>();
        private byte dutytariffversionsourcetype;
        /// <summary>
        /// Starts at 1 rather than the default zero, so a freshly built object reports 1 until a
        /// caller overwrites it.
        /// </summary>
        private Int32 tempupdategsttype = 1;
        private Int16 dutytariffversionsortorder;
        private byte dutytariffversionstatus;
        private Int16 dutytariffversionversion;
        private int dutytariffversioncreatedbyid;
        private DateTime dutytariffversioncreatedon;
        private int dutytariffversionmodifiedbyid;
        private DateTime dutytariffversionmodifiedon;

	    public Int32 DutyTariffVersionId
	    {
		    get { return dutytariffversionid;}
		    set { dutytariffversionid = value;}
	    }
	
	    public DateTime DutyTariffVersionWithEffectFrom
	    {
		    get { return dutytariffversionwitheffectfrom;}
		    set { dutytariffversionwitheffectfrom = value;}
	    }
	
	    public DateTime DutyTariffVersionWithEffectTo
	    {
		    get { return dutytariffversionwitheffectto;}
		    set { dutytariffversionwitheffectto = value;}
	    }
	
	    /// <summary>
	    /// The getter hands out the stored list itself, so adding or removing rows through it
	    /// changes this object.
	    /// </summary>
	    public List<DutyTariffVersionDetailDTO> DutyTariffVersionDetailArray
	    {
		    get { return dutytariffversiondetailarray;}
		    set { dutytariffversiondetailarray = value;}
	    }
        
        public byte DutyTariffVersionSourceType
	    {
		    get { return dutytariffversionsourcetype;}
		    set { dutytariffversionsourcetype = value;}
	    }
        
        public int TempUpdateGSTType
	    {
		    get { return tempupdategsttype;}
		    set { tempupdategsttype = value;}
	    }

	    public Int16 DutyTariffVersionSortOrder
	    {
		    get { return dutytariffversionsortorder;}
            set { dutytariffversionsortorder = value;}
	    }

	    public byte DutyTariffVersionStatus
	    {
		    get { return dutytariffversionstatus;}
		    set { dutytariffversionstatus = value;}
	    }

	    public Int16 DutyTariffVersionVersion
	    {
		    get { return dutytariffversionversion;}
		    set { dutytariffversionversion = value;}
	    }

	    public int DutyTariffVersionCreatedById
	    {
		    get { return dutytariffversioncreatedbyid;}
		    set { dutytariffversioncreatedbyid = value;}
	    }

	    public DateTime DutyTariffVersionCreatedOn
	    {
		    get { return dutytariffversioncreatedon;}
		    set { dutytariffversioncreatedon = value;}
	    }

	    public int DutyTariffVersionModifiedById
	    {
		    get { return dutytariffversionmodifiedbyid;}
		    set { dutytariffversionmodifiedbyid = value;}
	    }

	    public DateTime DutyTariffVersionModifiedOn
	    {
		    get { return dutytariffversionmodifiedon;}
		    set { dutytariffversionmodifiedon = value;}
	    }
    }
}
