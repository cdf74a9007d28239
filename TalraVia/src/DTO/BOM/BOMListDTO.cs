/*
 * Holds a flat set of values about an item and one of its BOMs: category and group, item, BOM code
 * and name, version and dates, production quantity, order and party. It also carries the paging
 * members it inherits from ReportPaginationDTO. Every property is a plain get/set over its own
 * private field, with no checks and no side effects. Properties do not depend on each other, so
 * they can be set in any order. Any consistency between values, such as FromDate against ToDate or
 * BOMId against DefaultBOMId, depends entirely on the code that fills the object.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.BOM
{
    /// <summary>
    /// Inherits from ReportPaginationDTO, so an instance carries that base class's members
    /// alongside the fields declared here.
    /// </summary>
    public class BOMListDTO : ReportPaginationDTO
    {
        #region Private members

        private string itemcategorycode;

        private string itemcategoryname;

        private string itemgroupcode;

        private string itemgroupname;

        private int bomid;

        /// <summary>
        /// Starts at -1 instead of the int default of 0. An object whose DefaultBOMId is never
        /// assigned reads back -1, while BOMId and ItemId read back 0.
        /// </summary>
        private int defaultbomid = -1;

        private int itemid;

        private string itemcode;

        private string itemname;

        /// <summary>
        /// Stored as decimal, so decimal fractions such as 0.1 are kept exactly; an unset quantity
        /// reads as 0.
        /// </summary>
        private decimal productionqty;

        private string uomcode;

        private string versionname;

        /// <summary>
        /// FromDate and ToDate are DateTime.MinValue until assigned, and nothing in this class
        /// compares them or requires one to come before the other.
        /// </summary>
        private DateTime fromdate;

        private DateTime todate;

        private string bomcode;

        private string bomname;

        /// <summary>
        /// As a byte, BOMType can only hold 0 to 255.
        /// </summary>
        private byte bomtype;

        private string ordernumber;

        private string orderreferencenumber;

        private string partycode;

        private string partyname;
        #endregion Private members

        #region Public members

        /// <summary>
        /// Each string property returns exactly what was last assigned, including null or an empty
        /// string, and is null until set.
        /// </summary>
        public string ItemCategoryCode
        {
            get
            {
                return this.itemcategorycode;
            }

            set
            {
                this.itemcategorycode = value;
            }
        }

        public string ItemCategoryName
        {
            get
            {
                return this.itemcategoryname;
            }

            set
            {
                this.itemcategoryname = value;
            }
        }

        public string ItemGroupCode
        {
            get
            {
                return this.itemgroupcode;
            }

            set
            {
                this.itemgroupcode = value;
            }
        }

        public string ItemGroupName
        {
            get
            {
                return this.itemgroupname;
            }

            set
            {
                this.itemgroupname = value;
            }
        }

        /// <summary>
        /// BOMId and DefaultBOMId are separate fields, so setting one never changes the other.
        /// </summary>
        public int BOMId
        {
            get
            {
                return this.bomid;
            }

            set
            {
                this.bomid = value;
            }
        }

        public int ItemId
        {
            get
            {
                return this.itemid;
            }

            set
            {
                this.itemid = value;
            }
        }

        public string ItemCode
        {
            get
            {
                return this.itemcode;
            }

            set
            {
                this.itemcode = value;
            }
        }

        public string ItemName
        {
            get
            {
                return this.itemname;
            }

            set
            {
                this.itemname = value;
            }
        }

        public decimal ProductionQty
        {
            get
            {
                return this.productionqty;
            }

            set
            {
                this.productionqty = value;
            }
        }

        public string UOMCode
        {
            get
            {
                return this.uomcode;
            }

            set
            {
                this.uomcode = value;
            }
        }

        public string VersionName
        {
            get
            {
                return this.versionname;
            }

            set
            {
                this.versionname = value;
            }
        }

        /// <summary>
        /// The setter stores the DateTime as given, with its Kind and time of day intact; it does
        /// not truncate the value to a date.
        /// </summary>
        public DateTime FromDate
        {
            get
            {
                return this.fromdate;
            }

            set
            {
                this.fromdate = value;
            }
        }

        public DateTime ToDate
        {
            get
            {
                return this.todate;
            }

            set
            {
                this.todate = value;
            }
        }

        public string BOMCode
        {
            get
            {
                return this.bomcode;
            }

            set
            {
                this.bomcode = value;
            }
        }

        public string BOMName
        {
            get
            {
                return this.bomname;
            }

            set
            {
                this.bomname = value;
            }
        }

        /// <summary>
        /// Any byte is accepted unchanged; the setter does not limit it to particular codes.
        /// </summary>
        public byte BOMType
        {
            get
            {
                return this.bomtype;
            }

            set
            {
                this.bomtype = value;
            }
        }

        public string OrderNumber
        {
            get
            {
                return this.ordernumber;
            }

            set
            {
                this.ordernumber = value;
            }
        }

        public string OrderReferenceNumber
        {
            get
            {
                return this.orderreferencenumber;
            }

            set
            {
                this.orderreferencenumber = value;
            }
        }

        public string PartyCode
        {
            get
            {
                return this.partycode;
            }

            set
            {
                this.partycode = value;
            }
        }

        public string PartyName
        {
            get
            {
                return this.partyname;
            }

            set
            {
                this.partyname = value;
            }
        }

        /// <summary>
        /// A caller that needs to know whether BOMId is the default has to read both properties and
        /// compare them itself.
        /// </summary>
        public int DefaultBOMId
        {
            get
            {
                return this.defaultbomid;
            }

            set
            {
                this.defaultbomid = value;
            }
        }

        #endregion Public members
    }
}
