/*
 * Holds a work plan's header: an id, references to a transaction type, organization unit and
 * period, and a number and date plus a reference number and reference date.
 */
using System;



using Evrenia.AdminDAL.Poco.Reporting;



namespace TalraVia.Poco.Reporting

{
	public class WorkPlanReport

	{

		private int id;

		/// <summary>
		/// The three references start null and are set by callers; nothing here loads or checks
		/// them.
		/// </summary>
		private BIZTransactionTypeReport biztransactiontype;

		private OrganizationUnitReport ou;

		private PeriodReport period;

		private string number;

		private DateTime date;

		private string referencenumber;

		/// <summary>
		/// ReferenceDate is a non-nullable DateTime, so a plan without a reference reads
		/// DateTime.MinValue and can't be told apart from a date that was actually set to that
		/// value.
		/// </summary>
		private DateTime referencedate;



		public virtual int Id {

			get {

				return id;

			}

			set {

				id= value;

			}

		}

		public virtual BIZTransactionTypeReport BIZTransactionType {

			get {

				return biztransactiontype;

			}

			set {

				biztransactiontype= value;

			}

		}

		public virtual OrganizationUnitReport OU {

			get {

				return ou;

			}

			set {

				ou= value;

			}

		}

		public virtual PeriodReport Period {

			get {

				return period;

			}

			set {

				period= value;

			}

		}

		public virtual string Number {

			get {

				return number;

			}

			set {

				number= value;

			}

		}

		public virtual DateTime Date {

			get {

				return date;

			}

			set {

				date= value;

			}

		}

		public virtual string ReferenceNumber {

			get {

				return referencenumber;

			}

			set {

				referencenumber= value;

			}

		}

		public virtual DateTime ReferenceDate {

			get {

				return referencedate;

			}

			set {

				referencedate= value;

			}

		}

	}

}
