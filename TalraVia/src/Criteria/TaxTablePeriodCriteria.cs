/*
 * Holds a tax table period's line id, table id and a from/to date range as read-write properties
 * that store values unchanged.
 */
using System;
using System.Windows.Forms;

namespace TalraVia.Criteria
{
	public class TaxTablePeriodCriteria
	{
		private int taxtableperiodcriterialineid;
		private int taxtableperiodcriteriaid;
		/// <summary>
		/// Both dates default to DateTime.MinValue. Nothing here checks that the from date comes
		/// before the to date, so an inverted range is stored as given.
		/// </summary>
		private DateTime taxtableperiodcriteriawitheffectfrom;
		private DateTime taxtableperiodcriteriawitheffectto;
			
		
		public int TaxTablePeriodCriteriaLineId
		{
			get { return this.taxtableperiodcriterialineid; }
			set { this.taxtableperiodcriterialineid = value; }
		}	
		
		public int TaxTablePeriodCriteriaId
		{
			get { return this.taxtableperiodcriteriaid; }
			set { this.taxtableperiodcriteriaid = value; }
		}	
		
		public DateTime TaxTablePeriodCriteriaWithEffectFrom
		{
			get { return this.taxtableperiodcriteriawitheffectfrom; }
			set { this.taxtableperiodcriteriawitheffectfrom = value; }
		}	
		
		public DateTime TaxTablePeriodCriteriaWithEffectTo
		{
			get { return this.taxtableperiodcriteriawitheffectto; }
			set { this.taxtableperiodcriteriawitheffectto = value; }
		}	
	}
}
