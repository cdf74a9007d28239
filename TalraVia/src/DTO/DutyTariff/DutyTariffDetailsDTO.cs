/*
 * Flattens a duty tariff, one of its versions, one detail line of that version and the duty table
 * that line points to into a single set of fields, so a joined result can be carried without
 * nested objects. Unlike DutyTariffDTO, it holds no reference to a version DTO. Instead, the
 * version's id, effective dates, sort order, status and version counter sit directly beside the
 * tariff's own fields. Each property is a plain pass-through to its private field.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.DutyTariff
{
    public class DutyTariffDetailsDTO
    {
        private int dutytariffid;
        private string dutytariffcode;
        private string dutytariffname;
        private string dutytariffremarks;
        private byte dutytarifftarifftype;
        private string drawbackcode;
        private string drawbackname;
        private short dutytariffsortorder;
        private byte dutytariffstatus;
        private short dutytariffversion;
        /// <summary>
        /// Version-level fields carry the DutyTariffVersion prefix, so they stay distinct from the
        /// tariff-level sort order, status and version fields above.
        /// </summary>
        private int dutytariffversionid;
        /// <summary>
        /// The effective-from and effective-to values are plain DateTime fields with no check that
        /// from precedes to, and an unset date reads DateTime.MinValue.
        /// </summary>
        private DateTime dutytariffversionwitheffectfrom;
        private DateTime dutytariffversionwitheffectto;
        private short dutytariffversionsortorder;
        private byte dutytariffversionstatus;
        private short dutytariffversionversion;
        /// <summary>
        /// Defaults to -1 as in DutyTariffDTO, so a row with no drawback assigned reads -1 rather
        /// than 0.
        /// </summary>
        private int drawbackid = -1;
        private int dutytariffversiondetailid;
        /// <summary>
        /// Serial number of the detail line within its version, held as a short.
        /// </summary>
        private short dutytariffversiondetailslno;
        /// <summary>
        /// The id, code and name of the duty table referenced by this detail line are copied in
        /// together, and nothing keeps them in step if only one of them is changed.
        /// </summary>
        private int dutytableid;
        private string dutytablecode;
        private string dutytablename;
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
        public int DutyTariffVersionId
        {
            get { return dutytariffversionid; }
            set { dutytariffversionid = value; }
        }
        public DateTime DutyTariffVersionWithEffectFrom
        {
            get { return dutytariffversionwitheffectfrom; }
            set { dutytariffversionwitheffectfrom = value; }
        }
        public DateTime DutyTariffVersionWithEffectTo
        {
            get { return dutytariffversionwitheffectto; }
            set { dutytariffversionwitheffectto = value; }
        }
        public short DutyTariffVersionSortOrder
        {
            get { return dutytariffversionsortorder; }
            set { dutytariffversionsortorder = value; }
        }
        public byte DutyTariffVersionStatus
        {
            get { return dutytariffversionstatus; }
            set { dutytariffversionstatus = value; }
        }
        /// <summary>
        /// Version counter of the version record itself, distinct from DutyTariffVersion at tariff
        /// level.
        /// </summary>
        public short DutyTariffVersionVersion
        {
            get { return dutytariffversionversion; }
            set { dutytariffversionversion = value; }
        }
        public int DutyTariffVersionDetailId
        {
            get { return dutytariffversiondetailid; }
            set { dutytariffversiondetailid = value; }
        }
        public short DutyTariffVersionDetailSlno
        {
            get { return dutytariffversiondetailslno; }
            set { dutytariffversiondetailslno = value; }
        }
        public int DutyTableId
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
