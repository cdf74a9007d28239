/*
 * Holds one term as an id, a section, a description text and an int type code.
 */
using System;





namespace TalraVia.Poco.Reporting

{
	public class TermsReport

	{

		private int id;

		private string section;

		private string description;

		/// <summary>
		/// Type is an int here, while TermsSetReport.Type is a byte.
		/// </summary>
		private int type;



		public virtual int Id {

			get {

				return id;

			}

			set {

				id= value;

			}

		}

		public virtual string Section {

			get {

				return section;

			}

			set {

				section= value;

			}

		}

		public virtual string Description {

			get {

				return description;

			}

			set {

				description= value;

			}

		}

		public virtual int Type {

			get {

				return type;

			}

			set {

				type= value;

			}

		}

	}

}
