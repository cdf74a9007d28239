using System;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.FrameworkDAL.Poco.UOM;
using Evrenia.FrameworkDAL.Poco.Parameter;

namespace TalraVia.Poco
{
	///<summary>
	///Source Table Name:InspectionParameter
	///</summary>
	public class InspectionParameter
	{
		/// <summary>
		/// One value measured for one parameter of one sample on an inspection line.
		/// </summary>
		private int id;
		private InspectionDetail inspectiondetail;
		private short slno;
		/// <summary>
		/// SampleNumber is a byte like NumberOfSamples on the parent line, so at most 255 samples.
		/// </summary>
		private byte samplenumber;
		/// <summary>
		/// ParameterSlNo orders the parameter within its set, separately from SlNo, which orders
		/// this row within the line.
		/// </summary>
		private short parameterslno;
		private Evrenia.FrameworkDAL.Poco.Parameter.Parameter parameter;
        private Evrenia.FrameworkDAL.Poco.UOM.UOM uom;
		/// <summary>
		/// InputValue, InputText and InputDate hold the entry in numeric, text or date form; only
		/// InputValue and FinalValue are required columns.
		/// </summary>
		private double inputvalue;
		private string inputtext;
		/// <summary>
		/// InputDate is a nullable column held in a non-nullable DateTime, so an empty value shows
		/// as DateTime.MinValue.
		/// </summary>
		private DateTime inputdate;
		/// <summary>
		/// FinalValue is stored separately from InputValue and is not derived from it in this
		/// class.
		/// </summary>
		private double finalvalue;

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
		///Source Table Column Name:InspectionDetail
		///<para/>[Not Null] [Int]
		///</summary>
		public virtual InspectionDetail InspectionDetail
		{
			get { return inspectiondetail; }
			set { inspectiondetail = value; }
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
		///Source Table Column Name:SampleNumber
		///<para/>[Not Null] [Byte]
		///</summary>
		public virtual byte SampleNumber
		{
			get { return samplenumber; }
			set { samplenumber = value; }
		}

		///<summary>
		///Source Table Column Name:ParameterSLNo
		///<para/>[Not Null] [Short]
		///</summary>
		public virtual short ParameterSlNo
		{
			get { return parameterslno; }
			set { parameterslno = value; }
		}

        ///<summary>
        ///Source Table Column Name:Parameter
        ///<para/>[Not Null] [Int]
        ///</summary>

        public virtual Evrenia.FrameworkDAL.Poco.Parameter.Parameter Parameter
		{
			get { return parameter; }
			set { parameter = value; }
		}
        ///<summary>
        ///Source Table Column Name:UOM
        ///<para/>[Not Null] [Int]
        ///</summary>

        public virtual Evrenia.FrameworkDAL.Poco.UOM.UOM Uom
        {
            get { return uom; }
            set { uom = value; }
        }

		///<summary>
		///Source Table Column Name:InputValue
		///<para/>[Not Null] [Float]
		///</summary>
		public virtual double InputValue
		{
			get { return inputvalue; }
			set { inputvalue = value; }
		}

		///<summary>
		///Source Table Column Name:InputText
		///<para/>[None] [50] [String]
		///</summary>
		public virtual string InputText
		{
			get { return inputtext; }
			set { inputtext = value; }
		}

		///<summary>
		///Source Table Column Name:InputDate
		///<para/>[None] [DateTime]
		///</summary>
		public virtual DateTime InputDate
		{
			get { return inputdate; }
			set { inputdate = value; }
		}

		///<summary>
		///Source Table Column Name:FinalValue
		///<para/>[Not Null] [Float]
		///</summary>
		public virtual double FinalValue
		{
			get { return finalvalue; }
			set { finalvalue = value; }
		}
	}
}
