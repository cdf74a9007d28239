/*
 * Carries one row of a three-level margin summary: three id, code and name groups for the levels,
 * then quantity, value, cost, realisation, margin and several percentages, with a Type number. It
 * extends ReportPaginationDTO, so instances also carry whatever that base type holds. Every figure
 * is decimal and stored exactly as set; the class computes none of them from the others.
 */
using System;
using System.Data.SqlClient;
using Omu.ValueInjecter;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead
{
    public class MarginSummaryLevel3DTO : ReportPaginationDTO
    {
        /// <summary>
        /// Levels 1 to 3 each have an id, code and name; ids start at 0 and strings at null, so an
        /// unset level reads as 0 with null text.
        /// </summary>
        private int id1;

        public int Id1
        {
            get { return id1; }
            set { id1 = value; }
        }
        
        private string code1;

        public string Code1
        {
            get { return code1; }
            set { code1 = value; }
        }
        
        private string name1;

        public string Name1
        {
            get { return name1; }
            set { name1 = value; }
        }
        
        private int id2;

        public int Id2
        {
            get { return id2; }
            set { id2 = value; }
        }
        
        private string code2;

        public string Code2
        {
            get { return code2; }
            set { code2 = value; }
        }
        
        private string name2;

        public string Name2
        {
            get { return name2; }
            set { name2 = value; }
        }
        
        private int id3;

        public int Id3
        {
            get { return id3; }
            set { id3 = value; }
        }
        
        private string code3;

        public string Code3
        {
            get { return code3; }
            set { code3 = value; }
        }
        
        private string name3;

        public string Name3
        {
            get { return name3; }
            set { name3 = value; }
        }
        
        private decimal quantity;

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        
        /// <summary>
        /// The field is named mvalue; a field called value would be hidden inside the setter by the
        /// setter's implicit value parameter.
        /// </summary>
        private decimal mvalue;

        public decimal Value
        {
            get { return mvalue; }
            set { mvalue = value; }
        }
        
        private decimal cost;

        public decimal Cost
        {
            get { return cost; }
            set { cost = value; }
        }
        
        private decimal realisation;

        public decimal Realisation
        {
            get { return realisation; }
            set { realisation = value; }
        }
        
        /// <summary>
        /// Margin and the percentage properties are plain stores; for example, setting Cost to 80
        /// and Realisation to 100 leaves Margin at 0 until a caller sets it.
        /// </summary>
        private decimal margin;

        public decimal Margin
        {
            get { return margin; }
            set { margin = value; }
        }

        private decimal marginpercentoncost;

        public decimal MarginPercentCost
        {
            get { return marginpercentoncost; }
            set { marginpercentoncost = value; }
        }

        private decimal marginpercentonsale;
        public decimal MarginPercentSale
        {
            get { return marginpercentonsale; }
            set { marginpercentonsale = value; }
        }

        /// <summary>
        /// Each property below is backed by the field that shares its name, not by the field
        /// declared just above it: MarginPercent uses marginpercent and CostPercent uses
        /// costpercent.
        /// </summary>
        private decimal costpercent;

        public decimal MarginPercent
        {
            get { return marginpercent; }
            set { marginpercent = value; }
        }

        private decimal marginpercent;
        public decimal CostPercent
        {
            get { return costpercent; }
            set { costpercent = value; }
        }

        private decimal marginpercentrealisation;

        public decimal MarginPercentRealisation
        {
            get { return marginpercentrealisation; }
            set { marginpercentrealisation = value; }
        }

        /// <summary>
        /// Type is a plain int that starts at 0; the class assigns no meaning to its values.
        /// </summary>
        private int type;

        public int Type
        {
            get { return type; }
            set { type = value; }
        }
    }
}
