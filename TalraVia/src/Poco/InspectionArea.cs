using System;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
	///<summary>
	///Source Table Name:InspectionArea
	///</summary>
	[Serializable]
	public class InspectionArea : GB4Master
	{
		/// <summary>
		/// Every property is virtual with a plain backing field, so a proxy that overrides the
		/// members can stand in for this class; adding a non-virtual public member would stop that.
		/// </summary>
		private int id;
		/// <summary>
		/// The column holds an Int key, but this field holds the whole WorkCenter object, so the
		/// key is reached only through the referenced object.
		/// </summary>
		private WorkCenter workcenter;
		/// <summary>
		/// The column allows three characters; a longer value is not cut here and only fails when
		/// stored.
		/// </summary>
		private string type;
		private string area;
		private string remarks;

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
		///Source Table Column Name:WorkCenter
		///<para/>[Not Null] [Int]
		///</summary>
		public virtual WorkCenter WorkCenter
		{
			get { return workcenter; }
			set { workcenter = value; }
		}

		///<summary>
		///Source Table Column Name:Type
		///<para/>[None] [3] [String]
		///</summary>
		public virtual string Type
		{
			get { return type; }
			set { type = value; }
		}

		///<summary>
		///Source Table Column Name:Area
		///<para/>[Not Null] [20] [String]
		///</summary>
		public virtual string Area
		{
			get { return area; }
			set { area = value; }
		}

		///<summary>
		///Source Table Column Name:Remarks
		///<para/>[None] [200] [String]
		///</summary>
		public virtual string Remarks
		{
			get { return remarks; }
			set { remarks = value; }
		}
	}
}
