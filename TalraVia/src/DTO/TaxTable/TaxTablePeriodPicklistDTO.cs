/*
 * Compact struct for picking a tax table period: a line id and the effective from and to dates. As
 * a value type it is copied on assignment, so changing a copy taken from a list element leaves the
 * list unchanged. Its default value has id 0 and both dates at DateTime.MinValue.
 */
using System;

namespace TalraVia.DTO.TaxTable
{
    public struct TaxTablePeriodPicklistDTO
    {

        private int taxtableperiodpicklistlineid;
        public int TaxTablePeriodPicklistLineId
        {
            get { return taxtableperiodpicklistlineid; }
            set { taxtableperiodpicklistlineid = value; }
        }

        private DateTime taxtableperiodpicklistwitheffectfrom;
        public DateTime TaxTablePeriodPicklistWithEffectFrom
        {
            get { return taxtableperiodpicklistwitheffectfrom; }
            set { taxtableperiodpicklistwitheffectfrom = value; }
        }

        private DateTime taxtableperiodpicklistwitheffectto;
        public DateTime TaxTablePeriodPicklistWithEffectTo
        {
            get { return taxtableperiodpicklistwitheffectto; }
            set { taxtableperiodpicklistwitheffectto = value; }
        }
    }
}
