/*
 * Holds a named set of terms with a byte type, two byte applicability flags and a list of detail
 * rows.
 */
using System;

using System.Collections;

using System.Collections.Generic;

using Evrenia.AccountsDAL.Poco.Reporting;



namespace TalraVia.Poco.Reporting

{

	public class TermsSetReport

	{

		private int id;

		private string name;

		private byte type;

		/// <summary>
		/// The applicability flags are bytes, not bools, so any value from 0 to 255 is accepted.
		/// </summary>
		private byte issalesapplicable;

		private byte ispurchaseapplicable;

		/// <summary>
		/// The detail list starts null, unlike the DTO lists, so it must be assigned before items
		/// are added or enumerated.
		/// </summary>
		private IList<TermsSetDetailReport> termssetdetailarray;



		public virtual int Id {

			get {

				return id;

			}

			set {

				id= value;

			}

		}

		public virtual string Name {

			get {

				return name;

			}

			set {

				name= value;

			}

		}

		public virtual byte Type {

			get {

				return type;

			}

			set {

				type= value;

			}

		}

		public virtual byte IsSalesApplicable {

			get {

				return issalesapplicable;

			}

			set {

				issalesapplicable= value;

			}

		}

		public virtual byte IsPurchaseApplicable {

			get {

				return ispurchaseapplicable;

			}

			set {

				ispurchaseapplicable= value;

			}

		}

		public virtual IList<TermsSetDetailReport> TermsSetDetailArray {

			get {

				return termssetdetailarray;

			}

			set {

				termssetdetailarray= value;

			}

		}

	}

}
