/*
 * Carries one detail row of a duty tariff version, pairing a tariff id, code and name with a duty
 * table id, code and name, plus a serial number and the owning version id. DutyTariffVersionDTO
 * keeps these rows in its detail list. Each property is a bare get/set over a private field, so
 * strings stay null and numbers zero until assigned.
 */
using System;

namespace TalraVia.DTO.DutyTariff
{
    public class DutyTariffVersionDetailDTO
    {
        private Int32 dutytariffversiondetailid;
        private Int16 dutytariffversiondetailslno;
        private Int32 dutytariffversiondid;
        private Int32 dutytariffid;
        private string dutytariffcode;
        private string dutytariffname;
        private Int32 dutytableid;
        private string dutytablecode;
        private string dutytablename;

        public Int32 DutyTariffVersionDetailId
        {
            get { return dutytariffversiondetailid; }
            set { dutytariffversiondetailid = value; }
        }
        
        public Int16 DutyTariffVersionDetailSlno
        {
            get { return dutytariffversiondetailslno; }
            set { dutytariffversiondetailslno = value; }
        }
        
        /// <summary>
        /// Backed by the field dutytariffversiondid. Nothing here copies the parent version's id
        /// in, so it holds zero until a caller sets it.
        /// </summary>
        public Int32 DutyTariffVersionId
        {
            get { return dutytariffversiondid; }
            set { dutytariffversiondid = value; }
        }
        
        public Int32 DutyTariffId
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

        public Int32 DutyTableId
        {
            get { return dutytableid; }
            set { dutytableid = value; }
        }
        
        public string DutyTableCode
        {
            get { return dutytablecode; }
            set { dutytablecode = value; }
        }
        
        public string DutyTableName
        {
            get { return dutytablename; }
            set { dutytablename = value; }
        }
    }
}
