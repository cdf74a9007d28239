/*
 * Carries one row of item detail data as a flat set of private fields, each exposed through a
 * read/write property that stores and returns the value unchanged, with no checks. The row
 * combines item, unit of measure, parameter, SKU and input identifiers with their codes and names,
 * plus numeric, text and date values and an optional list of add-on entries. Nothing here ties the
 * fields together: limits, tolerances and the final value are not computed or compared by this
 * class, so any consistency between them must come from the code that fills the object.
 */
using System;
using System.Collections.Generic;
using TalraVia.Poco;

namespace TalraVia.DTO.Item
{
    public class ItemDetailDTO
    {
        int itemdetailid;
        int itemid;
        string itemcode;
        string itemname;
        string itemshortname;
        short itemdetailslno;
        int uomid;
        string uomcode;
        string uomname;
        int parameterid;
        string parametercode;
        string parametername;
        /// <summary>
        /// ParameterDataType and the other byte fields accept only 0 to 255; no meaning is given to
        /// those values here.
        /// </summary>
        byte parameterdatatype;
        double parameterminvalue;
        double parametermaxvalue;
        int parameterlovtypeid;
        /// <summary>
        /// skuid starts at -1 instead of the int default of 0, so an object whose SKUId is never
        /// assigned reads -1; code that tests for no SKU must compare against -1, not 0.
        /// </summary>
        int skuid = -1;
        double itemdetailinputvalue;
        string itemdetailinputtext;
        /// <summary>
        /// inputid also starts at -1, so an unassigned InputId reads -1 rather than 0.
        /// </summary>
        int inputid = -1;
        /// <summary>
        /// When never assigned, the date reads DateTime.MinValue, because DateTime is a struct with
        /// no null state.
        /// </summary>
        DateTime itemdetailinputdate;
        double itemdetailfinalvalue;
        double itemdetailminimum;
        double itemdetailmaximum;
        /// <summary>
        /// The plus and minus tolerance percentages are stored separately, and this class does not
        /// apply them to ItemDetailMinimum or ItemDetailMaximum.
        /// </summary>
        double itemdetailtollerancepluspercent;
        double itemdetailtolleranceminuspercent;
        string itemdetailstandardtext;
        byte itemdetailtype;
        string skucode;
        string skuname;
        /// <summary>
        /// Stays null until a list is assigned. The property returns the stored list itself, so
        /// items added through it show up for every holder of the same object.
        /// </summary>
        IList<ItemAddon> itemaddon;
        string inputcode;
        string inputname;
        byte rejectiontype;
        decimal score;

        public int ItemDetailId { get => itemdetailid; set => itemdetailid = value; }
        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public string ItemShortName { get => itemshortname; set => itemshortname = value; }
        public short ItemDetailSlNo { get => itemdetailslno; set => itemdetailslno = value; }
        public int UOMId { get => uomid; set => uomid = value; }
        public string UOMCode { get => uomcode; set => uomcode = value; }
        public string UOMName { get => uomname; set => uomname = value; }
        public int ParameterId { get => parameterid; set => parameterid = value; }
        public string ParameterCode { get => parametercode; set => parametercode = value; }
        public string ParameterName { get => parametername; set => parametername = value; }
        public byte ParameterDataType { get => parameterdatatype; set => parameterdatatype = value; }
        public double ParameterMinValue { get => parameterminvalue; set => parameterminvalue = value; }
        public double ParameterMaxValue { get => parametermaxvalue; set => parametermaxvalue = value; }
        public int ParameterLovTypeId { get => parameterlovtypeid; set => parameterlovtypeid = value; }
        public double ItemDetailInputValue { get => itemdetailinputvalue; set => itemdetailinputvalue = value; }
        public string ItemDetailInputText { get => itemdetailinputtext; set => itemdetailinputtext = value; }
        public DateTime ItemDetailInputDate { get => itemdetailinputdate; set => itemdetailinputdate = value; }
        public double ItemDetailFinalValue { get => itemdetailfinalvalue; set => itemdetailfinalvalue = value; }
        public IList<ItemAddon> ItemAddon { get => itemaddon; set => itemaddon = value; }
        public double ItemDetailMinimum { get => itemdetailminimum; set => itemdetailminimum = value; }
        public double ItemDetailMaximum { get => itemdetailmaximum; set => itemdetailmaximum = value; }
        public double ItemDetailTollerancePlusPercent { get => itemdetailtollerancepluspercent; set => itemdetailtollerancepluspercent = value; }
        public double ItemDetailTolleranceMinusPercent { get => itemdetailtolleranceminuspercent; set => itemdetailtolleranceminuspercent = value; }
        public string ItemDetailStandardText { get => itemdetailstandardtext; set => itemdetailstandardtext = value; }
        public byte ItemDetailType { get => itemdetailtype; set => itemdetailtype = value; }
        public int InputId { get => inputid; set => inputid = value; }
        public string InputCode { get => inputcode; set => inputcode = value; }
        public string InputName { get => inputname; set => inputname = value; }
        public byte RejectionType { get => rejectiontype; set => rejectiontype = value; }
        public decimal Score { get => score; set => score = value; }
        public int SKUId { get => skuid; set => skuid = value; }
        public string SKUCode { get => skucode; set => skucode = value; }
        public string SKUName { get => skuname; set => skuname = value; }
    }
}
