/*
 * Carries one item detail line in flat form, with item, unit of measure, parameter, input, limit
 * and rejection values in a single object that has no base type. Every member is a private field
 * behind a plain get/set property, so the class stores what callers assign and enforces no
 * relation between fields. inputid is the only field with a non-default initial value, starting at
 * -1. The addon list is held by reference and starts null.
 */
using System;
using System.Collections.Generic;
using TalraVia.Poco;

namespace TalraVia.DTO.Item
{
    public class ItemDetailFlatDTO
    {
        private int itemdetailid;
        private int itemid;
        private string itemcode;
        private string itemname;
        private string itemshortname;
        private int itemdetailslno;
        private int uomid;
        private string uomcode;
        private string uomname;
        private int parameterid;
        private string parametercode;
        private string parametername;
        private int parameterdatatype;
        /// <summary>
        /// parameterminvalue and parametermaxvalue are stored as given; nothing checks that the
        /// minimum is below the maximum, so if a caller sets 10 and then 5, both are kept.
        /// </summary>
        private decimal parameterminvalue;
        private decimal parametermaxvalue;
        private int parameterlovtypeid;
        /// <summary>
        /// inputid starts at -1 rather than the int default 0, so a fresh object reports InputId as
        /// -1 until a value is assigned. inputcode and inputname have no such default and start
        /// null.
        /// </summary>
        private int inputid = -1;
        /// <summary>
        /// Three input slots of different types sit side by side: decimal, string and DateTime. The
        /// class does not tie any of them to ParameterDataType, so all three can hold values at
        /// once.
        /// </summary>
        private decimal itemdetailinputvalue;
        private string itemdetailinputtext;
        /// <summary>
        /// Left unset, itemdetailinputdate reads as DateTime.MinValue because DateTime is a value
        /// type.
        /// </summary>
        private DateTime itemdetailinputdate;
        private decimal itemdetailfinalvalue;
        /// <summary>
        /// itemdetailminimum and itemdetailmaximum are separate from the parameter limits above and
        /// from itemdetailfinalvalue, and no range check against either is made here.
        /// </summary>
        private decimal itemdetailminimum;
        private decimal itemdetailmaximum;
        /// <summary>
        /// The tolerance percentages are plain decimals with no sign or range limit, so a negative
        /// value or one above 100 is stored unchanged.
        /// </summary>
        private decimal itemdetailtollerancepluspercent;
        private decimal itemdetailtolleranceminuspercent;
        private string itemdetailstandardtext;
        private int itemdetailtype;
        /// <summary>
        /// Starts null, so a foreach over ItemAddon on a new object throws unless a list has been
        /// assigned first.
        /// </summary>
        private IList<ItemAddon> itemaddon;
        private string inputcode;
        private string inputname;
        private int rejectiontype;

        public int ItemDetailId
        {
            get { return this.itemdetailid; }
            set { this.itemdetailid = value; }
        }
        
        public int ItemId
        {
            get { return this.itemid; }
            set { this.itemid = value; }
        }
        
        public string ItemCode
        {
            get { return this.itemcode; }
            set { this.itemcode = value; }
        }
        
        public string ItemName
        {
            get { return this.itemname; }
            set { this.itemname = value; }
        }
        
        public string ItemShortName
        {
            get { return this.itemshortname; }
            set { this.itemshortname = value; }
        }
        
        public int ItemDetailSlNo
        {
            get { return this.itemdetailslno; }
            set { this.itemdetailslno = value; }
        }

        public int UOMId
        {
            get { return this.uomid; }
            set { this.uomid = value; }
        }

        public string UOMCode
        {
            get { return this.uomcode; }
            set { this.uomcode = value; }
        }

        public string UOMName
        {
            get { return this.uomname; }
            set { this.uomname = value; }
        }

        public int ParameterId
        {
            get { return this.parameterid; }
            set { this.parameterid = value; }
        }
        
        public string ParameterCode
        {
            get { return this.parametercode; }
            set { this.parametercode = value; }
        }

        public string ParameterName
        {
            get { return this.parametername; }
            set { this.parametername = value; }
        }

        public int ParameterDataType
        {
            get { return this.parameterdatatype; }
            set { this.parameterdatatype = value; }
        }

        public decimal ParameterMinValue
        {
            get { return this.parameterminvalue; }
            set { this.parameterminvalue = value; }
        }

        public decimal ParameterMaxValue
        {
            get { return this.parametermaxvalue; }
            set { this.parametermaxvalue = value; }
        }

        public int ParameterLovTypeId
        {
            get { return this.parameterlovtypeid; }
            set { this.parameterlovtypeid = value; }
        }

        public decimal ItemDetailInputValue
        {
            get { return this.itemdetailinputvalue; }
            set { this.itemdetailinputvalue = value; }
        }
        
        public string ItemDetailInputText
        {
            get { return this.itemdetailinputtext; }
            set { this.itemdetailinputtext = value; }
        }
        
        public DateTime ItemDetailInputDate
        {
            get { return this.itemdetailinputdate; }
            set { this.itemdetailinputdate = value; }
        }

        public decimal ItemDetailFinalValue
        {
            get { return this.itemdetailfinalvalue; }
            set { this.itemdetailfinalvalue = value; }
        }

        /// <summary>
        /// The setter keeps the list reference it is given, so later changes made through the
        /// caller's reference show up here as well.
        /// </summary>
        public IList<ItemAddon> ItemAddon
        {
            get { return this.itemaddon; }
            set { this.itemaddon = value; }
        }

        public decimal ItemDetailMinimum
        {
            get { return this.itemdetailminimum; }
            set { this.itemdetailminimum = value; }
        }

        public decimal ItemDetailMaximum
        {
            get { return this.itemdetailmaximum; }
            set { this.itemdetailmaximum = value; }
        }

        public decimal ItemDetailTollerancePlusPercent
        {
            get { return this.itemdetailtollerancepluspercent; }
            set { this.itemdetailtollerancepluspercent = value; }
        }

        public decimal ItemDetailTolleranceMinusPercent
        {
            get { return this.itemdetailtolleranceminuspercent; }
            set { this.itemdetailtolleranceminuspercent = value; }
        }

        public string ItemDetailStandardText
        {
            get { return this.itemdetailstandardtext; }
            set { this.itemdetailstandardtext = value; }
        }

        public int ItemDetailType
        {
            get { return this.itemdetailtype; }
            set { this.itemdetailtype = value; }
        }
        /// <summary>
        /// Returns -1 on a new object until assigned; see inputid.
        /// </summary>
        public int InputId
        {
            get { return this.inputid; }
            set { this.inputid = value; }
        }

        public string InputCode
        {
            get { return this.inputcode; }
            set { this.inputcode = value; }
        }

        public string InputName
        {
            get { return this.inputname; }
            set { this.inputname = value; }
        }
        public int RejectionType
        {
            get { return this.rejectiontype; }
            set { this.rejectiontype = value; }
        }
    }
}
