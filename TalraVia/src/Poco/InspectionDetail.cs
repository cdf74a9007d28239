using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.FrameworkDAL.Poco.UOM;
using Evrenia.FrameworkDAL.Poco.Parameter;

namespace TalraVia.Poco
{
	///<summary>
	///Source Table Name:InspectionDetail
	///</summary>
	public class InspectionDetail
	{
		/// <summary>
		/// Line of an inspection: the counted quantities, the points total and the child lists of
		/// results, defects and parameter values.
		/// </summary>
		private int id;
		private Inspection inspection;
		private short slno;
        /// <summary>
        /// LoadObjectType and LoadObjectId together point at a source record of any entity kind, so
        /// neither is meaningful alone.
        /// </summary>
        private Evrenia.FrameworkDAL.Poco.Entity.Entity loadobjecttype;
		private int loadobjectid;
		private Item item;
		private SKU sku;
		private Lot lot;
		private ParameterSet parameterset;
		/// <summary>
		/// NumberOfSamples is a byte, so at most 255 samples per line; this matches the byte
		/// SampleNumber in InspectionParameter.
		/// </summary>
		private byte numberofsamples;
		/// <summary>
		/// Shortage and excess are stored, not computed here, so nothing keeps them consistent with
		/// the document and inspected quantities; for example document 100 and inspected 96 would
		/// usually be stored as shortage 4 and excess 0.
		/// </summary>
		private double documentquantity;
		private double inspectedquantity;
		private double shortagequantity;
		private double excessquantity;
		/// <summary>
		/// TotalPoints and TotalPointsAfter are doubles while each defect's points are shorts; the
		/// totals are not summed from InspectionDefectArray in this class.
		/// </summary>
		private double totalpoints;
        private double totalpointsafter;
		private byte qccomparisonstatus;
		/// <summary>
		/// These fields are named like the element types, so inside this class the names
		/// InspectionResult, InspectionDefect and InspectionParameter refer to these fields rather
		/// than to the types.
		/// </summary>
		private IList<InspectionResult> InspectionResult;
		private IList<InspectionDefect> InspectionDefect;
		private IList<InspectionParameter> InspectionParameter;
		/// <summary>
		/// The good, rejected, rework and other quantities are nullable columns held in doubles, so
		/// an unset quantity reads as 0.
		/// </summary>
		private double goodquantity;
        private double rejectedquantity;
        private double reworkquantity;
        private double otherquantity;
        /// <summary>
        /// Bin holds a single reference while BinIds holds a text list of up to 1000 characters;
        /// the two are set separately.
        /// </summary>
        private Bin bin;
		private string binids;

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
        ///Source Table Column Name:LoadObjectType
        ///<para/>[Not Null] [Int]
        ///</summary>
        public virtual Evrenia.FrameworkDAL.Poco.Entity.Entity LoadObjectType
		{
			get { return loadobjecttype; }
			set { loadobjecttype = value; }
		}

		///<summary>
		///Source Table Column Name:LoadObjectId
		///<para/>[Not Null] [Int]
		///</summary>
		public virtual int LoadObjectId
		{
			get { return loadobjectid; }
			set { loadobjectid = value; }
		}

		///<summary>
		///Source Table Column Name:Item
		///<para/>[Not Null] [Int]
		///</summary>
		public virtual Item Item
		{
			get { return item; }
			set { item = value; }
		}

		///<summary>
		///Source Table Column Name:SKU
		///<para/>[Not Null] [Int]
		///</summary>
		public virtual SKU Sku
		{
			get { return sku; }
			set { sku = value; }
		}

		///<summary>
		///Source Table Column Name:Lot
		///<para/>[Not Null] [Int]
		///</summary>
		public virtual Lot Lot
		{
			get { return lot; }
			set { lot = value; }
		}


        ///<summary>
        ///Source Table Column Name:ParameterSet
        ///<para/>[Not Null] [Int]
        ///</summary>
        public virtual ParameterSet ParameterSet
        {
            get { return parameterset; }
            set { parameterset = value; }
        }

		///<summary>
		///Source Table Column Name:NumberOfSamples
		///<para/>[Not Null] [Byte]
		///</summary>
		public virtual byte NumberOfSamples
		{
			get { return numberofsamples; }
			set { numberofsamples = value; }
		}

		///<summary>
		///Source Table Column Name:DocumentQuantity
		///<para/>[Not Null] [Float]
		///</summary>
		public virtual double DocumentQuantity
		{
			get { return documentquantity; }
			set { documentquantity = value; }
		}

		///<summary>
		///Source Table Column Name:InspectedQuantity
		///<para/>[Not Null] [Float]
		///</summary>
		public virtual double InspectedQuantity
		{
			get { return inspectedquantity; }
			set { inspectedquantity = value; }
		}

		///<summary>
		///Source Table Column Name:ShortageQuantity
		///<para/>[Not Null] [Float]
		///</summary>
		public virtual double ShortageQuantity
		{
			get { return shortagequantity; }
			set { shortagequantity = value; }
		}

		///<summary>
		///Source Table Column Name:ExcessQuantity
		///<para/>[Not Null] [Float]
		///</summary>
		public virtual double ExcessQuantity
		{
			get { return excessquantity; }
			set { excessquantity = value; }
		}

		///<summary>
		///Source Table Column Name:TotalPoints
		///<para/>[None] [Float]
		///</summary>
		public virtual double TotalPoints
		{
			get { return totalpoints; }
			set { totalpoints = value; }
		}

		///<summary>
		///Source Table Column Name:TotalPointsAfter
		///<para/>[None] [Float]
		///</summary>
        public virtual double TotalPointsAfter
        {
            get { return totalpointsafter; }
			set { totalpointsafter = value; }
		}

		///<summary>
		///Source Table Column Name:QCComparisonStatus
		///<para/>[None] [Byte]
		///</summary>
		public virtual byte QcComparisonStatus
		{
			get { return qccomparisonstatus; }
			set { qccomparisonstatus = value; }
		}

		///<summary>
		///Source Table Column Name:InspectionResult
		///<para/>[Reference Column] [InspectionResult.Id]
		///</summary>
		public virtual IList<InspectionResult> InspectionResultArray
		{
			// The lists are not created here, so a new line has null lists until they are
			// assigned.
			get { return InspectionResult; }
			set { InspectionResult = value; }
		}

		///<summary>
		///Source Table Column Name:InspectionDefect
		///<para/>[Reference Column] [InspectionDefect.Id]
		///</summary>
		public virtual IList<InspectionDefect> InspectionDefectArray
		{
			get { return InspectionDefect; }
			set { InspectionDefect = value; }
		}

		///<summary>
		///Source Table Column Name:InspectionParameter
		///<para/>[Reference Column] [InspectionParameter.Id]
		///</summary>
		public virtual IList<InspectionParameter> InspectionParameterArray
		{
			get { return InspectionParameter; }
			set { InspectionParameter = value; }
		}

		///<summary>
		///Source Table Column Name:GoodQuantity
		///<para/>[None] [Float]
		///</summary>
		public virtual double GoodQuantity
		{
			get { return goodquantity; }
			set { goodquantity = value; }
		}

		///<summary>
		///Source Table Column Name:RejectedQuantity
		///<para/>[None] [Float]
		///</summary>
        public virtual double RejectedQuantity
        {
            get { return rejectedquantity; }
			set { rejectedquantity = value; }
		}

		///<summary>
		///Source Table Column Name:ReworkQuantity
		///<para/>[None] [Float]
		///</summary>
        public virtual double ReworkQuantity
        {
            get { return reworkquantity; }
			set { reworkquantity = value; }
		}

		///<summary>
		///Source Table Column Name:OtherQuantity
		///<para/>[None] [Float]
		///</summary>
        public virtual double OtherQuantity
        {
            get { return otherquantity; }
			set { otherquantity = value; }
		}

		///<summary>
		///Source Table Column Name:Bin
		///<para/>[None] [Int]
		///</summary>
		public virtual Bin Bin
		{
			get { return bin; }
			set { bin = value; }
		}

		///<summary>
		///Source Table Column Name:BinIds
		///<para/>[None] [1000] [String]
		///</summary>
		public virtual string BinIds
		{
			get { return binids; }
			set { binids = value; }
		}
	}
}
