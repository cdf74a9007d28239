/*
 * Describes one numbered step of a routing version: its stage and step text, the process and work
 * center used, path and split or merge links to other steps, and lead times. It also holds rates
 * with currency and rate unit, the item and SKU it outputs, lot and batch settings, a parameter
 * set and a list of operations under it. Every property is a virtual pass-through to a private
 * field, with no checks or calculation. RoutingVersion points up to the owning version and
 * RoutingOperationArray points down to its operations, but this code does not keep either side in
 * step with the other.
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
using Evrenia.FrameworkDAL.Poco.Parameter;

namespace TalraVia.Poco
{
    /// <summary>
    /// Formatters serialize all private fields by name, including the routingoperationarray list.
    /// Every object reached through these fields must therefore also be serializable when an
    /// instance is formatted.
    /// </summary>
    [Serializable]
    public class RoutingVersionDetail
	{
     #region Variables
        private int id;
		private RoutingVersion routingversion;
		/// <summary>
		/// SlNo and PathSlNo are shorts, so serial numbers run from -32768 to 32767. Nothing here
		/// keeps them unique or in sequence within a version.
		/// </summary>
		private short slno;
		private string stage;
		private string step;
		private Process process;
		private short pathslno;
		private byte pathtype;
		private string path;
		/// <summary>
		/// Serial numbers of other steps are held as one free-form string. Nothing here parses them
		/// or checks them against the SlNo values of sibling details.
		/// </summary>
		private string splitormergeslnos;
		private Currency currency;
		private PartyBranch partybranch;
        private WorkCenter workcenter;
        private UOM rateperuom;
		private byte locationtype;
		/// <summary>
		/// The lead-time fields are stored separately as given. ManufacturingLeadTime is not
		/// computed here from the pre-processing, processing and post-processing values, so
		/// changing one of those leaves it unchanged. The leadtimeuom byte is kept beside them and
		/// is not applied to them here.
		/// </summary>
		private double preprocessingleadtime;
		private double fixedleadtime;
		private double leadtimelotsize;
		private double variableleadtime;
		private double processingleadtime;
		private double postprocessingleadtime;
		private double manufacturingleadtime;
		private byte leadtimeuom;
		/// <summary>
		/// RateType is a raw byte, and both standaredrate and rate are kept. Nothing here chooses
		/// between them or applies conversion to either.
		/// </summary>
		private byte ratetype;
		private double standaredrate;
		private double rate;
		private double conversion;
		private double variablequantity;
        private Item outputitem;
        private SKU outputsku;
        private byte batchtype;
        private LotType lottype;
        /// <summary>
        /// Null on a new instance until a list is assigned. The setter stores the caller's list
        /// reference, so later changes to that list show through this property.
        /// </summary>
        private IList<RoutingOperation> routingoperationarray;
		private ParameterSet parameterset;
		private byte splits;
		private double minimumsplitduration;
		/// <summary>
		/// Free text like SplitOrMergeSlNos; it is not resolved to other details here.
		/// </summary>
		private string predecessor;
        private string remarks;
        /// <summary>
        /// An int with no bounds check, so values below 0 or above 100 are accepted as set.
        /// </summary>
        private int rejectionpercentage;
        /// <summary>
        /// Raw byte flag; any value from 0 to 255 is accepted.
        /// </summary>
        private byte packdetailsrequired;
        /// <summary>
        /// A plain int id, not an object reference; it stays 0 until set.
        /// </summary>
        private int processsheetid;
        private double netweight;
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

        /// <summary>
        /// Setting this does not add the detail to the version's RoutingVersionDetailArray, and
        /// adding the detail to that list does not set this. Callers must update both.
        /// </summary>
        public virtual RoutingVersion RoutingVersion
        {
        	get
			{
				return routingversion;
			}
			set
			{
				 routingversion = value;
			}
        }
        
        public virtual short SlNo
        {
        	get
			{
				return slno;
			}
			set
			{
				 slno = value;
			}
		}

		public virtual string Stage
		{
			get
			{
				return stage;
			}
			set
			{
				 stage = value;
			}
		}
		public virtual string Step
		{
			get
			{
				return step;
			}
			set
			{
				 step = value;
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

		public virtual short PathSlNo
		{
			get
			{
				return pathslno;
			}
			set
			{
				 pathslno = value;
			}
		}
		public virtual byte PathType
		{
			get
			{
				return pathtype;
			}
			set
			{
				 pathtype = value;
			}
		}
		public virtual string Path
		{
			get
			{
				return path;
			}
			set
			{
				 path = value;
			}
		}
		public virtual string SplitOrMergeSlNos
		{
			get
			{
				return splitormergeslnos;
			}
			set
			{
				 splitormergeslnos = value;
			}
		}

		public virtual Currency Currency
		{
			get
			{
				return currency;
			}
			set
			{
				 currency = value;
			}
		}
		public virtual PartyBranch PartyBranch
		{
			get
			{
				return partybranch;
			}
			set
			{
				 partybranch = value;
			}
		}

        public virtual WorkCenter WorkCenter
        {
            get
            {
                return workcenter;
            }
            set
            {
                 workcenter = value;
            }
        }

        public virtual UOM RatePerUOM
        {
        	get
			{
				return rateperuom;
			}
			set
			{
				 rateperuom = value;
			}
		}

		public virtual byte LocationType
		{
			get
			{
				return locationtype;
			}
			set
			{
				 locationtype = value;
			}
		}

		public virtual double PreProcessingLeadTime
		{
			get
			{
				return preprocessingleadtime;
			}
			set
			{
				 preprocessingleadtime = value;
			}
		}
		public virtual double FixedLeadTime
		{
			get
			{
				return fixedleadtime;
			}
			set
			{
				 fixedleadtime = value;
			}
		}
		public virtual double LeadTimeLotSize
		{
			get
			{
				return leadtimelotsize;
			}
			set
			{
				 leadtimelotsize = value;
			}
		}
		public virtual double VariableLeadTime
		{
			get
			{
				return variableleadtime;
			}
			set
			{
				 variableleadtime = value;
			}
		}
		public virtual double ProcessingLeadTime
		{
			get
			{
				return processingleadtime;
			}
			set
			{
				 processingleadtime = value;
			}
		}
		public virtual double PostProcessingLeadTime
		{
			get
			{
				return postprocessingleadtime;
			}
			set
			{
				 postprocessingleadtime = value;
			}
		}
		public virtual double ManufacturingLeadTime
		{
			get
			{
				return manufacturingleadtime;
			}
			set
			{
				 manufacturingleadtime = value;
			}
		}
		public virtual byte LeadTimeUOM
		{
			get
			{
				return leadtimeuom;
			}
			set
			{
				 leadtimeuom = value;
			}
		}
		public virtual byte RateType
		{
			get
			{
				return ratetype;
			}
			set
			{
				 ratetype = value;
			}
		}
		public virtual double StandaredRate
		{
			get
			{
				return standaredrate;
			}
			set
			{
				 standaredrate = value;
			}
		}
		public virtual double Rate
		{
			get
			{
				return rate;
			}
			set
			{
				 rate = value;
			}
		}
		public virtual double Conversion
		{
			get
			{
				return conversion;
			}
			set
			{
				 conversion = value;
			}
		}
		public virtual double VariableQuantity
		{
			get
			{
				return variablequantity;
			}
			set
			{
				 variablequantity = value;
			}
        }

        public virtual Item OutputItem
        {
            get
            {
                return outputitem;
            }
            set
            {
                outputitem = value;
            }
        }

        public virtual SKU OutputSKU
        {
            get
            {
                return outputsku;
            }
            set
            {
                outputsku = value;
            }
        }

        public virtual byte BatchType
        {
            get
            {
                return batchtype;
            }
            set
            {
                batchtype = value;
            }
        }

        public virtual LotType LotType
        {
            get
            {
                return lottype;
            }
            set
            {
                lottype = value;
            }
        }

        public virtual ParameterSet ParameterSet
		{
			get
			{
				return parameterset;
			}
			set
			{
				 parameterset = value;
			}
		}

		public virtual byte PackDetailsRequired
		{
			get
			{
				return packdetailsrequired;
			}
			set
			{
				 packdetailsrequired = value;
			}
		}

        /// <summary>
        /// Each RoutingOperation carries its own RoutingDetail reference, and assigning a list here
        /// does not set that back-reference on its items.
        /// </summary>
        public virtual IList<RoutingOperation> RoutingOperationArray
        {
            get
            {
                return routingoperationarray;
            }
            set
            {
                routingoperationarray = value;
            }
        }

        public virtual int ProcessSheetId
        {
            get
            {
                return processsheetid;
            }
            set
            {
                processsheetid = value;
            }
        }
        public virtual double NetWeight
        {
            get
            {
                return netweight;
            }
            set
            {
                netweight = value;
            }
        }
        public virtual byte Splits
		{
			get
			{
				return splits;
			}
			set
			{
				 splits = value;
			}
		}

		public virtual double MinimumSplitDuration
		{
			get
			{
				return minimumsplitduration;
			}
			set
			{
				 minimumsplitduration = value;
			}
		}
		
		public virtual string Predecessor
		{
			get
			{
				return predecessor;
			}
			set
			{
				 predecessor = value;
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

        public virtual int RejectionPercentage
        {
            get
            {
                return rejectionpercentage;
            }
            set
            {
                rejectionpercentage = value;
            }
        }

        #endregion
    }
}
