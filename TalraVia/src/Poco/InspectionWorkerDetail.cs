using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.FrameworkDAL.Poco.User;

namespace TalraVia.Poco
{
	///<summary>
	///Source Table Name:InspectionWorkerDetail
	///</summary>
	public class InspectionWorkerDetail
	{
		/// <summary>
		/// Links one user to an inspection; one row for each worker assigned.
		/// </summary>
		private int id;
		private Inspection inspection;
		/// <summary>
		/// SlNo orders the workers within an inspection and, being a short, stays below 32768.
		/// </summary>
		private short slno;
        /// <summary>
        /// The full name is spelled out because the property is also called User and would
        /// otherwise shadow the type.
        /// </summary>
        private Evrenia.FrameworkDAL.Poco.User.User user;

		///<summary>
		///Source Table Column Name:Id
		///<para/>[Primary Key] [1] [I] [Not Null] [Int]
		///</summary>
		public virtual int Id
		{
			get { return id; }
			set { id = value; }
		}

		///<summary>
		///Source Table Column Name:Inspection
		///<para/>[Not Null] [Int]
		///</summary>
		public virtual Inspection Inspection
		{
			get { return inspection; }
			set { inspection = value; }
		}

		///<summary>
		///Source Table Column Name:SLNo
		///<para/>[Not Null] [Short]
		///</summary>
		public virtual short SlNo
		{
			get { return slno; }
			set { slno = value; }
        }


        ///<summary>
        ///Source Table Column Name:User
        ///<para/>[Not Null] [Int]
        ///</summary>
        public virtual Evrenia.FrameworkDAL.Poco.User.User User
        {
            get { return user; }
            set { user = value; }
        }
    }
}
