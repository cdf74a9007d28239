/*
 * Holds one effective-date window of a tax table: a serial number, a with-effect-from date and a
 * with-effect-to date, plus a copy of the parent table's id, code and name.
 */
using System;

namespace TalraVia.DTO.TaxTable
{
    public class TaxTablePeriodDTO
    {
        private int taxtableperiodid;
        public int TaxTablePeriodId
        {
            get { return taxtableperiodid; }
            set { taxtableperiodid = value; }
        }

        private int taxtableid;
        public int TaxTableId
        {
            get { return taxtableid; }
            set { taxtableid = value; }
        }

        private string taxtablecode;
        public string TaxTableCode
        {
            get { return taxtablecode; }
            set { taxtablecode = value; }
        }

        private string taxtablename;
        public string TaxTableName
        {
            get { return taxtablename; }
            set { taxtablename = value; }
        }

        /// <summary>
        /// The serial number is not assigned here, and no uniqueness within one table is enforced.
        /// </summary>
        private short taxtableperiodslno;
        public short TaxTablePeriodSlNo
        {
            get { return taxtableperiodslno; }
            set { taxtableperiodslno = value; }
        }

        /// <summary>
        /// Unset dates hold DateTime.MinValue. Nothing here requires the from date to precede the
        /// to date or stops the windows of one table from overlapping.
        /// </summary>
        private DateTime taxtableperiodwitheffectfrom;

        public DateTime TaxTablePeriodWithEffectFrom
        {
            get { return taxtableperiodwitheffectfrom; }
            set { taxtableperiodwitheffectfrom = value; }
        }

        private DateTime taxtableperiodwitheffectto;

        public DateTime TaxTablePeriodWithEffectTo
        {
            get { return taxtableperiodwitheffectto; }
            set { taxtableperiodwitheffectto = value; }
        }
    }
}
