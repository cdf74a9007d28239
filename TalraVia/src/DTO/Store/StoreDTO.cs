/*
 * Holds one store record as a plain data carrier: the store's own id, code and name, the same trio
 * for its organisation unit and party branch, five level ids with names, audit fields, and flags
 * kept as bytes. Every property reads and writes only its own private field with no checks, so any
 * value passes through unchanged and no property affects another. Defaults come only from the
 * field initialisers: the level ids and the default value set id start at -1, reservation at 1,
 * and everything else at its type default. No call order is needed, so the object can be filled in
 * any sequence.
 */
using System; //DateTime

namespace TalraVia.DTO.Store
{
    /// <summary>
    /// One store with its organisation unit, party branch, five hierarchy levels and flags held as
    /// bytes.
    /// </summary>
    public class StoreDTO 
    {
        #region PrivateVariables
        /// <summary>
        /// The store's id defaults to 0 while the level ids default to -1, so a check for an unset
        /// store id and a check for an unset level need different values.
        /// </summary>
        private int storeid;
        private string storecode;
        private string storename;
        private byte storetype;

        /// <summary>
        /// The code and name are stored apart from the id and are never derived from it, so
        /// changing OrganizationUnitId leaves the old code and name in place until they are set
        /// too.
        /// </summary>
        private int organizationunitid;
        private string organizationunitcode;
        private string organizationunitname;

        /// <summary>
        /// The party branch trio works like the organisation unit trio: nothing keeps the id, code
        /// and name consistent with each other.
        /// </summary>
        private int partybranchid;
        private string partybranchcode;
        private string partybranchname;
        
        /// <summary>
        /// The planning and stock-value flags start at 0, while the reservation flag starts at 1,
        /// so a new store is set for reservation unless told otherwise.
        /// </summary>
        private byte storeisplanning = 0;
        private byte storeisstockvalue = 0;

        private byte storeisreservation = 1;
        /// <summary>
        /// Level names start as null even though their ids start at -1.
        /// </summary>
        private string l1name;
        private string l2name;
        private string l3name;
        private string l4name;
        private string l5name;
        /// <summary>
        /// The level ids and the default dimension value set id start at -1 rather than 0, so an
        /// unset level can be told apart from an id of 0; code that reads them should test for -1.
        /// </summary>
        private int l1id = -1;
        private int l2id = -1;
        private int l3id = -1;
        private int l4id = -1;
        private int l5id = -1;
        private int defaultbizdimensionvaluesetid = -1;

        /// <summary>
        /// The created-on DateTime starts at DateTime.MinValue, and nothing here stamps it, so the
        /// caller must supply the time.
        /// </summary>
        private int storecreatedbyid;
        private string storecreatedbyname;
        private DateTime storecreatedon;

        /// <summary>
        /// The modified fields do not change when other properties are set; each edit has to set
        /// them explicitly.
        /// </summary>
        private int storemodifiedbyid;
        private string storemodifiedbyname;
        private DateTime storemodifiedon;

        /// <summary>
        /// short, so a sort order only fits from -32768 to 32767.
        /// </summary>
        private short storesortorder;
        private byte storestatus;
        /// <summary>
        /// short, so a version above 32767 does not fit.
        /// </summary>
        private short storeversion;

        /// <summary>
        /// A raw byte code like the store type, so any value from 0 to 255 is accepted.
        /// </summary>
        private byte storesourcetype;
        #endregion

        #region PublicProperties
        public int StoreId
        {
            get { return this.storeid; }
            set { this.storeid = value; }
        }

        public string StoreCode
        {
            get { return this.storecode; }
            set { this.storecode = value; }
        }

        public string StoreName
        {
            get { return this.storename; }
            set { this.storename = value; }
        }

        /// <summary>
        /// A raw byte code; the shown code gives no list of allowed values.
        /// </summary>
        public byte StoreType
        {
            get { return this.storetype; }
            set { this.storetype = value; }
        }

        /// <summary>
        /// A byte rather than a bool: 0 is the default, and any other value from 1 to 255 can also
        /// be stored, so a reader must decide how to treat values above 1.
        /// </summary>
        public byte StoreIsPlanning
        {
            get { return this.storeisplanning; }
            set { this.storeisplanning = value; }
        }

        public byte StoreIsStockValue
        {
            get { return this.storeisstockvalue; }
            set { this.storeisstockvalue = value; }
        }

        public int OrganizationUnitId
        {
            get { return this.organizationunitid; }
            set { this.organizationunitid = value; }
        }

        public string OrganizationUnitCode
        {
            get { return this.organizationunitcode; }
            set { this.organizationunitcode = value; }
        }

        public string OrganizationUnitName
        {
            get { return this.organizationunitname; }
            set { this.organizationunitname = value; }
        }

        public int PartyBranchId
        {
            get { return this.partybranchid; }
            set { this.partybranchid = value; }
        }

        public string PartyBranchCode
        {
            get { return this.partybranchcode; }
            set { this.partybranchcode = value; }
        }

        public string PartyBranchName
        {
            get { return this.partybranchname; }
            set { this.partybranchname = value; }
        }

        /************************
        *  Created By
        ********************/
        public int StoreCreatedById
        {
            get { return this.storecreatedbyid; }
            set { this.storecreatedbyid = value; }
        }

        public string StoreCreatedByName
        {
            get { return this.storecreatedbyname; }
            set { this.storecreatedbyname = value; }
        }

        public DateTime StoreCreatedOn
        {
            get { return this.storecreatedon; }
            set { this.storecreatedon = value; }
        }

        /************************
        *  Modified By
        ********************/

        public int StoreModifiedById
        {
            get { return this.storemodifiedbyid; }
            set { this.storemodifiedbyid = value; }
        }

        public string StoreModifiedByName
        {
            get { return this.storemodifiedbyname; }
            set { this.storemodifiedbyname = value; }
        }

        public DateTime StoreModifiedOn
        {
            get { return this.storemodifiedon; }
            set { this.storemodifiedon = value; }
        }
        
        public short StoreSortOrder
        {
            get { return this.storesortorder; }
            set { this.storesortorder = value; }
        }

        public byte StoreStatus
        {
            get { return this.storestatus; }
            set { this.storestatus = value; }
        }

        public short StoreVersion
        {
            get { return this.storeversion; }
            set { this.storeversion = value; }
        }

        public byte StoreSourceType
        {
            get { return this.storesourcetype; }
            set { this.storesourcetype = value; }
        }

		/// <summary>
		/// Byte, not bool, so values other than 0 and 1 can also be stored.
		/// </summary>
		public byte StoreIsReservation {
			get {
				return this.storeisreservation;
			}

			set {
				this.storeisreservation = value;
			}
		}

		/// <summary>
		/// Setting a level id does not set its name, so a level can hold a real id together with a
		/// null name, or a name together with an id of -1.
		/// </summary>
		public int L1Id {
			get {
				return this.l1id;
			}

			set {
				this.l1id = value;
			}
		}

		public string L1Name {
			get {
				return this.l1name;
			}

			set {
				this.l1name = value;
			}
		}

		/// <summary>
		/// Nothing enforces that the levels are filled in order, so L2Id can be set while L1Id is
		/// still -1.
		/// </summary>
		public int L2Id {
			get {
				return this.l2id;
			}

			set {
				this.l2id = value;
			}
		}

		public string L2Name {
			get {
				return this.l2name;
			}

			set {
				this.l2name = value;
			}
		}

		public int L3Id {
			get {
				return this.l3id;
			}

			set {
				this.l3id = value;
			}
		}

		public string L3Name {
			get {
				return this.l3name;
			}

			set {
				this.l3name = value;
			}
		}

		public int L4Id {
			get {
				return this.l4id;
			}

			set {
				this.l4id = value;
			}
		}

		public string L4Name {
			get {
				return this.l4name;
			}

			set {
				this.l4name = value;
			}
		}

		/// <summary>
		/// The fifth level is the last one, and there is no property for a sixth.
		/// </summary>
		public int L5Id {
			get {
				return this.l5id;
			}

			set {
				this.l5id = value;
			}
		}

		/// <summary>
		/// Returns null until it is set, even after L5Id has been given a value.
		/// </summary>
		public string L5Name {
			get {
				return this.l5name;
			}

			set {
				this.l5name = value;
			}
		}

        /// <summary>
        /// -1 until a value set is assigned.
        /// </summary>
        public int DefaultBizdimensionValueSetid {
			get {
				return this.defaultbizdimensionvaluesetid;
			}

			set {
				this.defaultbizdimensionvaluesetid = value;
			}
		}
		#endregion
	}
}
