/*
 * Holds one version of a routing: its number, a from and to date, remarks, a byte-coded work order
 * type, a quantity with item and SKU, a nesting plan, and the list of detail steps. Properties
 * pass straight through to private fields without checks, so the date range and version numbering
 * are not validated here.
 */
using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.AccountsDAL.Poco;
using Evrenia.LogisticsDAL.Poco;
using Evrenia.FrameworkDAL.Poco.UOM;
using Evrenia.FrameworkDAL.Poco.Criteria;
using TalraVia.Poco;

namespace TalraVia.Poco
{
	/// <summary>
	/// Formatters also walk the routing field and the detail list, so the owning Routing and
	/// everything it references are serialized along with the version.
	/// </summary>
	[Serializable]
	public class RoutingVersion
	{
     #region Variables
        private int id;
		 private Routing routing;
		 /// <summary>
		 /// A short, so version numbers run from -32768 to 32767. Nothing here keeps the number
		 /// unique within the owning Routing.
		 /// </summary>
		 private short version;
		 private DateTime fromdate;
         private DateTime todate;
         private string remarks;
         private byte workordertype;
        private double quantity;
        private Item item;
        private SKU sku;
        private NestingPlan nestingplan;
        /// <summary>
        /// Null until assigned. Each RoutingVersionDetail keeps its own RoutingVersion reference,
        /// which assigning this list does not set.
        /// </summary>
        private IList<RoutingVersionDetail> routingversiondetailarray;

		   #endregion
      #region Properties
	
		public virtual int Id
		{
			get
			{
				return id;
			} 
			set
			{
				 id = value;
			} 
		}
		public virtual Routing Routing
		{
			get
			{
				return routing;
			}
			set
			{
				 routing = value;
			}
		}

		public virtual short Version
		{
			get
			{
				return version;
			}
			set
			{
				 version = value;
			}
		}
		public virtual DateTime FromDate
		{
			get
			{
				return fromdate;
			}
			set
			{
				 fromdate= value;
			}
		}
		public virtual DateTime ToDate
		{
			get
			{
				return todate;
			}
			set
			{
				 todate = value;
			}
		}
		public virtual string Remarks
		{
			get
			{
				return remarks;
			}
			set
			{
				 remarks = value;
			}
		}

        public virtual byte WorkOrderType
        {
            get
            {
                return workordertype;
            }
            set
            {
                workordertype = value;
            }
        }
        public virtual double Quantity
        {
            get
            {
                return quantity;
            }
            set
            {
                quantity = value;
            }
        }

        public virtual Item Item
        {
            get
            {
                return item;
            }
            set
            {
                item = value;
            }
        }

        public virtual SKU SKU
        {
            get
            {
                return sku;
            }
            set
            {
                sku = value;
            }
        }

        public virtual NestingPlan NestingPlan
        {
            get
            {
                return nestingplan;
            }
            set
            {
                nestingplan = value;
            }
        }

        public virtual IList<RoutingVersionDetail> RoutingVersionDetailArray
        {
            get
            {
                return routingversiondetailarray;
            }
            set
            {
                routingversiondetailarray = value;
            }
        }
        #endregion
    }
}
