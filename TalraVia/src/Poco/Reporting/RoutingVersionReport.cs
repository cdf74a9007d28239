/*
 * Holds one version of a routing: its version number, validity dates, remarks, a work-order-type
 * code, and the ordered list of RoutingVersionDetailReport steps. The list is null until assigned.
 */
namespace TalraVia.Poco.Reporting 
{
	using System;
	using System.Collections.Generic;

	public class RoutingVersionReport 
	{
		private int id;
		private short version;
		/// <summary>
		/// FromDate and ToDate are independent; nothing checks that FromDate is not after ToDate,
		/// and an unset date reads DateTime.MinValue.
		/// </summary>
		private DateTime fromdate;
		private DateTime todate;
		private string remarks;
		private byte workordertype;
		private IList<RoutingVersionDetailReport> routingversiondetailarray;

		public virtual int Id 
		{
			get { return this.id; }
			set { this.id = value; }
		}

		public virtual short Version 
		{
			get { return this.version; }
			set { this.version = value; }
		}

		public virtual DateTime FromDate 
		{
			get { return this.fromdate; }
			set { this.fromdate = value; }
		}

		public virtual DateTime ToDate 
		{
			get { return this.todate; }
			set { this.todate = value; }
		}

		public virtual string Remarks 
		{
			get { return this.remarks; }
			set { this.remarks = value; }
		}

		public virtual byte WorkOrderType 
		{
			get { return this.workordertype; }
			set { this.workordertype = value; }
		}

		public virtual IList<RoutingVersionDetailReport> RoutingVersionDetailArray 
		{
			get { return this.routingversiondetailarray; }
			set { this.routingversiondetailarray = value; }
		}
	}

}
