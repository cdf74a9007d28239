/*
 * Holds one item's figures from before a run: decimal quantity fields, a date range, and strings
 * for item, make-or-buy, in-charge, unit, party and BOM. Every property is a direct get/set over a
 * private field, with no initializers, checks or derived values. NetRequirement is whatever the
 * caller stores, not computed from TotalGrossRequirement, SOH, Wip, SR or InProgress.
 */
namespace TalraVia.DTO.MRPRun {

    using System;


    public class MrpRunDetailBeforeRunningDTO {
        /// <summary>
        /// The Item ID data item.
        /// </summary>
        private int itemid;

        private string itemcode;

        private string itemname;

        /// <summary>
        /// Make-or-buy is free text; any string, including null, is accepted.
        /// </summary>
        private string makeorbuy;

        /// <summary>
        /// The quantity figures are decimal and default to 0, so an unset figure cannot be told
        /// apart from an explicit zero.
        /// </summary>
        private decimal totalgrossrequirement;

        private decimal soh;

        private decimal wip;

        private decimal sr;

        private decimal inprogress;

        private decimal netrequirement;

        /// <summary>
        /// Both dates default to DateTime.MinValue, and nothing checks that DateFrom is not after
        /// DateTo.
        /// </summary>
        private DateTime datefrom;

        private DateTime dateto;

        //Added to get the In-Charge details 

        private string inchargecode;

        private string inchargename;

        // Added to get the UOM details 
        private string uomcode;

        private string uomname;

        // Added to get the Party details 
        private string partycode;

        private string partyname;

        // Added to get the BOM
        private string bom;

        #region Data Definitions

        /// <summary>
        /// Gets or sets The ItemId Data item of the MRP Run Detail Before Running DTO.
        /// </summary>
        public int ItemId {
            get {
                return this.itemid;
            }
            set {
                this.itemid = value;
            }
        }

        public string ItemCode {
            get {
                return this.itemcode;
            }
            set {
                this.itemcode = value;
            }
        }

        public string ItemName {
            get {
                return this.itemname;
            }
            set {
                this.itemname = value;
            }
        }

        public string MakeorBuy {
            get {
                return this.makeorbuy;
            }
            set {
                this.makeorbuy = value;
            }
        }

        public decimal TotalGrossRequirement {
            get {
                return this.totalgrossrequirement;
            }
            set {
                this.totalgrossrequirement = value;
            }
        }

        public decimal SOH {
            get {
                return this.soh;
            }
            set {
                this.soh = value;
            }
        }

        public decimal Wip {
            get {
                return this.wip;
            }
            set {
                this.wip = value;
            }
        }

        public decimal SR {
            get {
                return this.sr;
            }
            set {
                this.sr = value;
            }
        }

        public decimal InProgress {
            get {
                return this.inprogress;
            }
            set {
                this.inprogress = value;
            }
        }

        /// <summary>
        /// Changing any other quantity leaves this value unchanged; it is never recalculated.
        /// </summary>
        public decimal NetRequirement {
            get {
                return this.netrequirement;
            }
            set {
                this.netrequirement = value;
            }
        }

        public DateTime DateFrom {
            get {
                return this.datefrom;
            }
            set {
                this.datefrom = value;
            }
        }

        public DateTime DateTo {
            get {
                return this.dateto;
            }
            set {
                this.dateto = value;
            }
        }

        /// <summary>
        /// Added to get details of In-Charge.
        /// </summary>
        public string InchargeCode {
            get {
                return this.inchargecode;
            }
            set {
                this.inchargecode = value;
            }
        }

        public string InchargeName {
            get {
                return this.inchargename;
            }
            set {
                this.inchargename = value;
            }
        }

        /// <summary>
        /// Added to get the UOM code and name
        /// </summary>
        public string UOMCode {
            // The unit is carried only as code and name strings; there is no unit id field.
            get {
                return this.uomcode;
            }
            set {
                this.uomcode = value;
            }
        }

        public string UOMName {
            get {
                return this.uomname;
            }
            set {
                this.uomname = value;
            }
        }

        /// <summary>
        /// Added to get the Party Code and Name
        /// </summary>
        public string PartyCode {
            get {
                return this.partycode;
            }
            set {
                this.partycode = value;
            }
        }

        public string PartyName {
            get {
                return this.partyname;
            }
            set {
                this.partyname = value;
            }
        }


        /// <summary>
        /// Added to get the BOM
        /// </summary>
        public string BOM {
            // The BOM is a single string with no id alongside it, so it can only be matched by its
            // text.
            get {
                return this.bom;
            }
            set {
                this.bom = value;
            }
        }

        #endregion
    }
}
