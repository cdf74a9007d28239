/*
 * Stores the values for one shortage-calculation row: the bill of materials, the production item,
 * the component item and SKU, a date range, and required, on-hand, reserved, open,
 * shortage-or-excess, plan, demand and possible quantities. Every property is a plain get/set over
 * one private field, with no calculation or validation. The shortage and possible figures are
 * therefore whatever the caller stores, not values derived from the other quantities.
 */
namespace TalraVia.DTO.BOM
{
    using System;
    using Evrenia.DevadminDAL.DTO.Base;

    /// <summary>
    /// Public and derived from ReportPaginationDTO. It adds storage only and overrides nothing.
    /// </summary>
    public class BOMRMShortageReportDTO : ReportPaginationDTO
    {
        private int bomid;
        private string bomcode;
        private string bomname;
        private int productionitemid;
        private string productionitemcode;
        private string productionitemname;
        private int itemid;
        private string itemcode;
        private string itemname;
        /// <summary>
        /// Unlike BOMItemDetailExpandedDTO, skuid has no initialiser here, so SKUId reads 0, not
        /// -1, until assigned.
        /// </summary>
        private int skuid;
        private string skucode;
        private string skuname;
        private string versionname;
        /// <summary>
        /// The two dates start at DateTime.MinValue and are not compared, so a reversed range is
        /// stored as given.
        /// </summary>
        private DateTime fromdate;
        private DateTime todate;
        /// <summary>
        /// requiredqty, soh, reservedquantity and openquantity are independent decimals.
        /// ShortExcess is not computed from them: with RequiredQty 10 and SOH 4, ShortExcess still
        /// holds whatever was last assigned, or 0.
        /// </summary>
        private decimal requiredqty;
        private decimal soh;
        private decimal reservedquantity;
        private decimal openquantity;
        private decimal shortexcess;
        /// <summary>
        /// planqty is an int while demandqty and possibleqty are decimals. Storing a fractional
        /// plan such as 2.5 needs an explicit cast, which truncates toward zero and gives 2.
        /// </summary>
        private int planqty;
        private decimal demandqty;
        private decimal possibleqty;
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

        public int ProductionItemId
        {
            get
            {
                return this.productionitemid;
            }
            set
            {
                this.productionitemid = value;
            }
        }

        public string ProductionItemCode
        {
            get
            {
                return this.productionitemcode;
            }
            set
            {
                this.productionitemcode = value;
            }
        }

        public string ProductionItemName
        {
            get
            {
                return this.productionitemname;
            }
            set
            {
                this.productionitemname = value;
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

        public int SKUId
        {
            get
            {
                return this.skuid;
            }
            set
            {
                this.skuid = value;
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

        public string SKUCode
        {
            get
            {
                return this.skucode;
            }
            set
            {
                this.skucode = value;
            }
        }

        public string SKUName
        {
            get
            {
                return this.skuname;
            }
            set
            {
                this.skuname = value;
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

        public decimal RequiredQty
        {
            get
            {
                return this.requiredqty;
            }
            set
            {
                this.requiredqty = value;
            }
        }

        public decimal SOH
        {
            get
            {
                return this.soh;
            }
            set
            {
                this.soh = value;
            }
        }

        public decimal ReservedQuantity
        {
            get
            {
                return this.reservedquantity;
            }
            set
            {
                this.reservedquantity = value;
            }
        }

        public decimal OpenQuantity
        {
            get
            {
                return this.openquantity;
            }
            set
            {
                this.openquantity = value;
            }
        }

        /// <summary>
        /// The setter accepts negative values, so a shortage and an excess can share this one
        /// field, distinguished by sign, if the caller chooses to store them that way.
        /// </summary>
        public decimal ShortExcess
        {
            get
            {
                return this.shortexcess;
            }
            set
            {
                this.shortexcess = value;
            }
        }

        public decimal PossibleQty
        {
            get
            {
                return this.possibleqty;
            }
            set
            {
                this.possibleqty = value;
            }
        }

        public decimal DemandQty
        {
            get
            {
                return this.demandqty;
            }
            set
            {
                this.demandqty = value;
            }
        }

        public int PlanQty
        {
            get
            {
                return this.planqty;
            }
            set
            {
                this.planqty = value;
            }
        }
        /// <summary>
        /// minpossibleqty is separate from possibleqty, and neither setter writes the other, so
        /// MinPossibleQty is not kept at or below PossibleQty here.
        /// </summary>
        private decimal minpossibleqty;
        public decimal MinPossibleQty
        {
            get
            {
                return this.minpossibleqty;
            }
            set
            {
                this.minpossibleqty = value;
            }
        }
    }
}
