/*
 * Holds one row of a rejection report as plain get/set properties over private fields, built on
 * ReportPaginationDTO. No property validates or derives anything: quantities, values, indent,
 * production, category, SKU and sub-period data are each stored exactly as given. No field has an
 * initializer, so a new instance reads 0 for numbers, null for strings and DateTime.MinValue for
 * dates until it is populated.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Production
{
    public class RejectionReportDTO : ReportPaginationDTO
    {
        #region Declaration


        private int id;
        private string code;
        private string name;
        private decimal produced;
        /// <summary>
        /// The quantity fields are independent decimals. Nothing here checks that accepted, rework,
        /// rejected and others add up to produced.
        /// </summary>
        private decimal reprocessed;
        private decimal accepted;
        private decimal rework;
        private decimal rejected;
        private decimal others;        
        private decimal processvalue;
        private decimal materialvalue;
        /// <summary>
        /// The rejection values are stored apart from processvalue and materialvalue and are not
        /// calculated from them or from rejected.
        /// </summary>
        private decimal rejectionprocessvalue;
        private decimal rejectionmaterialvalue;


        /// <summary>
        /// A sub-period carries only a name and a start date. This class holds no end date for it.
        /// </summary>
        private string subperiodname;

        public DateTime SubPeriodFromDate
        {
            get { return subperiodfromdate; }
            set { subperiodfromdate = value; }
        }
        private DateTime subperiodfromdate;


        public string SubPeriodName
        {
            get { return subperiodname; }
            set { subperiodname = value; }
        }


        #endregion        

        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public string Code
        {
            get { return this.code; }
            set { this.code = value; }
        }
        
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public decimal Produced
        {
            get { return this.produced; }
            set { this.produced = value; }
        }

        /// <summary>
        /// ReProcessed is backed by reprocessed.
        /// </summary>
        public decimal ReProcessed
        {
            get { return this.reprocessed; }
            set { this.reprocessed = value; }
        }

        /// <summary>
        /// Accepeted is backed by the field accepted. Code that reads the field and code that reads
        /// the property refer to the same value.
        /// </summary>
        public decimal Accepeted
        {
            get { return this.accepted; }
            set { this.accepted = value; }
        }

        public decimal Rework
        {
            get { return this.rework; }
            set { this.rework = value; }
        }

        public decimal Rejected
        {
            get { return this.rejected; }
            set { this.rejected = value; }
        }

        public decimal Others
        {
            get { return this.others; }
            set { this.others = value; }
        }
        
        public decimal ProcessValue
        {
            get { return this.processvalue; }
            set { this.processvalue = value; }
        }

        public decimal MaterialValue
        {
            get { return this.materialvalue; }
            set { this.materialvalue = value; }
        }

        public decimal RejectionProcessValue
        {
            get { return this.rejectionprocessvalue; }
            set { this.rejectionprocessvalue = value; }
        }

        public decimal RejectionMaterialValue
        {
            get { return this.rejectionmaterialvalue; }
            set { this.rejectionmaterialvalue = value; }
        }

        /// <summary>
        /// The indent and production fields below also have no initializer. Their dates read
        /// DateTime.MinValue until set.
        /// </summary>
        public DateTime IndentDate
        {
            get { return indentdate; }
            set { indentdate = value; }
        }
        private DateTime indentdate;

        public string IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }

        private string indentnumber;

        public DateTime ProductionDate
        {
            get { return productiondate; }
            set { productiondate = value; }
        }
        private DateTime productiondate;

        public string ProductionNumber
        {
            get { return productionnumber; }
            set { productionnumber = value; }
        }
        private string productionnumber;



        /// <summary>
        /// CategoryId is an int that starts at 0, not -1. ItemCategoryCode and ItemCategoryName are
        /// separate strings that start as null.
        /// </summary>
        public int CategoryId
        {
            get { return categoryid; }
            set { categoryid = value; }
        }
        private int categoryid;

        public string ItemCategoryCode
        {
            get { return itemcategorycode; }
            set { itemcategorycode = value; }
        }
        private string itemcategorycode;

        public string ItemCategoryName
        {
            get { return itemcategoryname; }
            set { itemcategoryname = value; }
        }
        private string itemcategoryname;

        /// <summary>
        /// SKUId starts at 0, and SKUCode and SKUName start as null.
        /// </summary>
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        private int skuid;

        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        private string skucode;

        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        private string skuname;

    }
}
