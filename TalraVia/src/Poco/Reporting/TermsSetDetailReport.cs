/*
 * Places one TermsReport in a terms set at a serial position.
 */
using System;



using Evrenia.AccountsDAL.Poco.Reporting;



namespace TalraVia.Poco.Reporting

{
	public class TermsSetDetailReport

	{

		private int id;

		/// <summary>
		/// The owning set is held only as an int id, so adding this object to a set's
		/// TermsSetDetailArray does not update TermsSetId.
		/// </summary>
		private int termssetid;

		private Int16 slno;

		private TermsReport terms;



		public virtual int Id {

			get {

				return id;

			}

			set {

				id= value;

			}

		}

		public virtual int TermsSetId {

			get {

				return termssetid;

			}

			set {

				termssetid= value;

			}

		}

		public virtual Int16 SlNo {

			get {

				return slno;

			}

			set {

				slno= value;

			}

		}

		public virtual TermsReport Terms {

			get {

				return terms;

			}

			set {

				terms= value;

			}

		}


	}

}
