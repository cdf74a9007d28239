/*
 * Holds one duty tariff header: its code, name and remarks, the drawback link, sort order, status,
 * a version counter, and created and modified audit fields. It also holds a reference to a
 * DutyTariffVersionDTO for the version data that goes with it. Each property simply stores and
 * returns its private field, and nothing here validates, compares or derives values. Keeping the
 * header and the nested version consistent is left to the caller.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.DutyTariff
{
    public class DutyTariffDTO
    {
        private int dutytariffid;
        private string dutytariffcode;
        private string dutytariffname;
        private string dutytariffremarks;
        private byte dutytarifftarifftype;
        private string drawbackcode;
        private string drawbackname;
        /// <summary>
        /// Starts as null, so code that reads the nested version data must handle an unset
        /// reference.
        /// </summary>
        private DutyTariffVersionDTO dutytariffversiondto;
        private short dutytariffsortorder;
        private byte dutytariffstatus;
        /// <summary>
        /// This short version counter lives on the header itself and is separate from the nested
        /// version object.
        /// </summary>
        private short dutytariffversion;
        /// <summary>
        /// Initialized to -1 rather than the int default of 0, so a tariff with no drawback
        /// assigned reads -1, and checks for an absent drawback must compare against -1.
        /// </summary>
        private int drawbackid = -1;
        /// <summary>
        /// The ids, timestamps and display names of the creating and last modifying user are stored
        /// side by side, and the names are not looked up from the ids here.
        /// </summary>
        private int dutytariffcreatedbyid;
        private DateTime dutytariffcreatedon;
        private string dutytariffcreatedbyname;
        private int dutytariffmodifiedbyid;
        private DateTime dutytariffmodifiedon;
        private string dutytariffmodifiedbyname;
        public int DutyTariffId
        {
            get { return dutytariffid; }
            set { dutytariffid = value; }
        }
        public string DutyTariffCode
        {
            get { return dutytariffcode; }
            set { dutytariffcode = value; }
        }
        public string DutyTariffName
        {
            get { return dutytariffname; }
            set { dutytariffname = value; }
        }
        public string DutyTariffRemarks
        {
            get { return dutytariffremarks; }
            set { dutytariffremarks = value; }
        }
        public byte DutyTariffTariffType
        {
            get { return dutytarifftarifftype; }
            set { dutytarifftarifftype = value; }
        }
        public DutyTariffVersionDTO DutyTariffVersionDTO
        {
            get { return dutytariffversiondto; }
            set { dutytariffversiondto = value; }
        }
        /// <summary>
        /// Exposed under the DutyDrawBack prefix although the backing field is drawbackid, so
        /// binders must use the property name.
        /// </summary>
        public int DutyDrawBackId
        {
            get { return drawbackid; }
            set { drawbackid = value; }
        }
        public string DutyDrawBackCode
        {
            get { return drawbackcode; }
            set { drawbackcode = value; }
        }
        public string DutyDrawBackName
        {
            get { return drawbackname; }
            set { drawbackname = value; }
        }
        public short DutyTariffSortOrder
        {
            get { return dutytariffsortorder; }
            set { dutytariffsortorder = value; }
        }
        public byte DutyTariffStatus
        {
            get { return dutytariffstatus; }
            set { dutytariffstatus = value; }
        }
        public short DutyTariffVersion
        {
            get { return dutytariffversion; }
            set { dutytariffversion = value; }
        }
        public int DutyTariffCreatedById
        {
            get { return dutytariffcreatedbyid; }
            set { dutytariffcreatedbyid = value; }
        }
        public DateTime DutyTariffCreatedOn
        {
            get { return dutytariffcreatedon; }
            set { dutytariffcreatedon = value; }
        }
        public string DutyTariffCreatedByName
        {
            get { return dutytariffcreatedbyname; }
            set { dutytariffcreatedbyname = value; }
        }
        public int DutyTariffModifiedById
        {
            get { return dutytariffmodifiedbyid; }
            set { dutytariffmodifiedbyid = value; }
        }
        public DateTime DutyTariffModifiedOn
        {
            get { return dutytariffmodifiedon; }
            set { dutytariffmodifiedon = value; }
        }
        public string DutyTariffModifiedByName
        {
            get { return dutytariffmodifiedbyname; }
            set { dutytariffmodifiedbyname = value; }
        }
    }
}
