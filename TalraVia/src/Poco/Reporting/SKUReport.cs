/*
 * Describes a SKU for reporting: its identity, linked color, process, brand and count objects,
 * text attributes such as grade and season, and a set of numeric measurements. Every property
 * simply reads or writes its private field; nothing is computed, converted or validated, so units
 * and ranges are whatever the caller stores.
 */
using System;

namespace TalraVia.Poco.Reporting
{
    /// <summary>
    /// Marked [Serializable] so the runtime can serialize the field graph; that fails if any
    /// non-null Color, Process, Brand or Count value is of a non-serializable type.
    /// </summary>
    [System.Serializable]
    public class SKUReport
    {
        private int id;
        private string name;
        private string code;
        /// <summary>
        /// Color, Process, Brand and Count are object references that stay null until assigned, so
        /// readers must check them before use.
        /// </summary>
        private ColorReport color;
        private ProcessReport process;
        private ItemBrandReport brand;
        private string pricepoint;
        private string grade;
        private string season;
        /// <summary>
        /// MaxSeason starts at -1 rather than 0, so a new instance reports -1 until a value is
        /// assigned, while every other numeric field starts at 0.
        /// </summary>
        private short maxseason = -1;
        private string specs;
        /// <summary>
        /// The measurement doubles default to 0, so an unset dimension cannot be told apart from a
        /// genuine zero reading.
        /// </summary>
        private double reed;
        private double pick;
        private double ends;
        private double width;
        private double height;
        private double skulength;
        private double skuweight;
        private double thickness;
        private CountReport count;
        /// <summary>
        /// SeasonName is a double while Season is a string; they are separate fields, and no code
        /// here keeps them in step.
        /// </summary>
        private double seasonname;
        #region Simple Properties

        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }
        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }
        #endregion
        #region Entity Properties
        public virtual ColorReport Color
        {
            get { return color; }
            set { color = value; }
        }
        public virtual ProcessReport Process
        {
            get { return process; }
            set { process = value; }
        }
        public virtual ItemBrandReport Brand
        {
            get { return brand; }
            set { brand = value; }
        }
        public virtual string PricePoint
        {
            get { return pricepoint; }
            set { pricepoint = value; }
        }
        public virtual string Grade
        {
            get { return grade; }
            set { grade = value; }
        }
        public virtual string Season
        {
            get { return season; }
            set { season = value; }
        }
        public virtual short MaxSeason
        {
            get { return maxseason;}
            set { maxseason = value; }
        }
        public virtual string Specs
        {
            get { return specs; }
            set { specs = value; }
        }
        public virtual double Reed
        {
            get { return reed; }
            set { reed = value; }
        }
        public virtual double Pick
        {
            get { return pick; }
            set { pick = value; }
        }
        public virtual double Ends
        {
            get { return ends; }
            set { ends = value; }
        }
        public virtual double Width
        {
            get { return width; }
            set { width = value; }
        }
        public virtual double Height
        {
            get { return height; }
            set { height = value; }
        }
        public virtual double SKULength
        {
            get { return skulength; }
            set { skulength = value; }
        }
        public virtual double SKUWeight
        {
            get { return skuweight; }
            set { skuweight = value; }
        }
        public virtual double Thickness
        {
            get { return thickness; }
            set { thickness = value; }
        }
        public virtual CountReport Count
        {
            get { return count; }
            set { count = value; }
        }
        public virtual double SeasonName
        {
            get { return seasonname; }
            set { seasonname = value; }
        }
        #endregion
        #region Child Collections
        #endregion
    }
}
