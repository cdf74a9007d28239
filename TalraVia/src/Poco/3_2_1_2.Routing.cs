/*
 * Holds a routing master record: code, name, byte-coded product and routing types, and the item,
 * category, subcategory, group, model and process it is tied to. It also holds remarks, a
 * flexible-routing flag and its list of versions. Each property is a virtual pass-through to its
 * own field with no checks, so any combination of item and classification references may be set at
 * once.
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
    /// Formatters serialize the routingversionarray list with the rest of the private fields, so
    /// each RoutingVersion reached through it is formatted too.
    /// </summary>
    [Serializable]
    public class Routing : GB4Master
    {
      #region Variables
        private int id;
        private string code;
        private string name;
        private byte producttype;
        private Item item;
        private ItemCategory category;
        private ItemSubCategory subcategory;
        private ItemGroup itemgroup;
        private Model model;
        private Process process;
        private byte routingtype;
        private string remarks;
        /// <summary>
        /// Null until assigned. Each RoutingVersion holds its own Routing reference, which is not
        /// set when this list is assigned.
        /// </summary>
        private IList<RoutingVersion> routingversionarray;
        /// <summary>
        /// Raw byte flag, so any value from 0 to 255 is accepted, not only 0 and 1.
        /// </summary>
        private byte isflexiblerouting;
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
		public virtual string Code
		{
			get
			{
				return code;
			} 
			set
			{
				 code = value;
			} 
		}
		public virtual string Name
		{
			get
			{
				return name;
			} 
			set
			{
				 name = value;
			} 
		}
		public virtual byte ProductType
		{
			get
			{
				return producttype;
			}
			set
			{
				 producttype= value;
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
		public virtual ItemCategory Category
		{
			get
			{
				return category;
			}
			set
			{
				 category = value;
			}
		}

		public virtual ItemSubCategory SubCategory
		{
			get
			{
				return subcategory;
			}
			set
			{
				 subcategory = value;
			}
		}
		public virtual ItemGroup ItemGroup
		{
			get
			{
				return itemgroup;
			}
			set
			{
				 itemgroup = value;
			}
		}
        
        public virtual Model Model
        {
        	get
			{
				return model;
			}
			set
			{
				 model = value;
			}
		}

		public virtual Process Process
		{
			get
			{
				return process;
			}
			set
			{
				 process = value;
			}
		}
		public virtual byte RoutingType
		{
			get
			{
				return routingtype;
			}
			set
			{
				 routingtype= value;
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

        public virtual IList<RoutingVersion> RoutingVersionArray
        {
            get
            {
                return routingversionarray;
            }
            set
            {
                routingversionarray = value;
            }
        }

        public virtual byte IsFlexibleRouting
        {
            get
            {
                return isflexiblerouting;
            }
            set
            {
                isflexiblerouting = value;
            }
        }
        #endregion
    }
}
