/*
 * Holds a heat record as plain settable data. HeatDTO carries the header fields and owns two child
 * lists: HeatDetailArray of HeatDetailDTO rows and HeatLaddleArray of HeatLaddleDTO rows. Each
 * child repeats HeatId and HeatNumber, and nothing here keeps them in step with the parent, so
 * they match only if the code filling the lists copies them. HeatLaddelPicklistDTO pairs a serial
 * number with an id, and HeatPicklistDTO pairs an id with a number. No property validates input or
 * derives one value from another.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Heat
{
    /// <summary>
    /// Every property is a plain get/set over its private field. A fresh instance holds 0 for
    /// numbers, null for strings, DateTime.MinValue (year 1) for dates and two empty lists, so an
    /// unset date reads as year 1 rather than null.
    /// </summary>
    public class HeatDTO
    {
        #region Properties

        private int heatid;

        public int HeatId
        {
            get { return heatid; }
            set { heatid = value; }
        }
        
        private string heatnumber;

        public string HeatNumber
        {
            get { return heatnumber; }
            set { heatnumber = value; }
        }
        
        private DateTime heatdate;

        public DateTime HeatDate
        {
            get { return heatdate; }
            set { heatdate = value; }
        }

        private int ouid;

        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }

        private string oucode;

        public string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }

        private string ouname;

        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }

        private int periodid;

        public int PeriodId
        {
            get { return periodid; }
            set { periodid = value; }
        }

        private string periodcode;

        public string PeriodCode
        {
            get { return periodcode; }
            set { periodcode = value; }
        }

        private string periodname;

        public string PeriodName
        {
            get { return periodname; }
            set { periodname = value; }
        }

        /// <summary>
        /// PeriodFromDate and PeriodToDate are independent fields, and nothing checks that HeatDate
        /// falls between them or that the from date comes before the to date.
        /// </summary>
        private DateTime periodfromdate;

        public DateTime PeriodFromDate
        {
            get { return periodfromdate; }
            set { periodfromdate = value; }
        }

        private DateTime periodtodate;

        public DateTime PeriodToDate
        {
            get { return periodtodate; }
            set { periodtodate = value; }
        }
        
        private int biztransactiontypeid;

        public int BizTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }

        private string biztransactiontypecode;

        public string BizTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }

        private string biztransactiontypename;

        public string BizTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }

        private int gradeid;

        public int GradeId
        {
            get { return gradeid; }
            set { gradeid = value; }
        }
        
        private string gradecode;

        public string GradeCode
        {
            get { return gradecode; }
            set { gradecode = value; }
        }

        private string gradename;

        public string GradeName
        {
            get { return gradename; }
            set { gradename = value; }
        }

        /// <summary>
        /// Start and end times are shorts, limited to -32768 through 32767, and this class neither
        /// checks that the end follows the start nor defines how the number encodes a time.
        /// </summary>
        private short heatstarttime;

        public short HeatStartTime
        {
            get { return heatstarttime; }
            set { heatstarttime = value; }
        }
        
        private short heatendtime;

        public short HeatEndTime
        {
            get { return heatendtime; }
            set { heatendtime = value; }
        }

        /// <summary>
        /// The calc start and end times are separate strings that sit beside the short
        /// HeatStartTime and HeatEndTime. Nothing here converts between the two forms, so updating
        /// one pair leaves the other unchanged.
        /// </summary>
        private string heatcalcstarttime;

        public string HeatCalcStartTime
        {
            get { return heatcalcstarttime; }
            set { heatcalcstarttime = value; }
        }

        private string heatcalcendtime;

        public string HeatCalcEndTime
        {
            get { return heatcalcendtime; }
            set { heatcalcendtime = value; }
        }

        /// <summary>
        /// Weights and temperatures are doubles and carry binary rounding: 0.1 plus 0.2 gives
        /// 0.30000000000000004. This matters when values are compared for equality or rounded for
        /// display.
        /// </summary>
        private double heatmaterialweight;

        public double HeatMaterialWeight
        {
            get { return heatmaterialweight; }
            set { heatmaterialweight = value; }
        }

        private int operatorsid;

        public int OperatorsId
        {
            get { return operatorsid; }
            set { operatorsid = value; }
        }

        private string operatorscode;

        public string OperatorsCode
        {
            get { return operatorscode; }
            set { operatorscode = value; }
        }

        private string operatorsname;

        public string OperatorsName
        {
            get { return operatorsname; }
            set { operatorsname = value; }
        }

        private double heatpourweight;

        public double HeatPourWeight
        {
            get { return heatpourweight; }
            set { heatpourweight = value; }
        }

        /// <summary>
        /// Remenent weight, melting loss and loss percentage are stored as given. No property
        /// computes them from the material or pour weight, so changing a weight leaves them as they
        /// were.
        /// </summary>
        private double heatremenentweight;

        public double HeatRemenentWeight
        {
            get { return heatremenentweight; }
            set { heatremenentweight = value; }
        }

        private double heatmeltingloss;

        public double HeatMeltingLoss
        {
            get { return heatmeltingloss; }
            set { heatmeltingloss = value; }
        }

        private double heatlosspercentage;

        public double HeatLossPercentage
        {
            get { return heatlosspercentage; }
            set { heatlosspercentage = value; }
        }

        private double heatunitconsumed;

        public double HeatUnitConsumed
        {
            get { return heatunitconsumed; }
            set { heatunitconsumed = value; }
        }

        private string heatspectrumnumber;

        public string HeatSpectrumNumber
        {
            get { return heatspectrumnumber; }
            set { heatspectrumnumber = value; }
        }

        private string heatremarks;
        
        public string HeatRemarks
        {
            get { return heatremarks; }
            set { heatremarks = value; }
        }

        private int storeid;

        public int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
        }
        
        private string storecode;

        public string StoreCode
        {
            get { return storecode; }
            set { storecode = value; }
        }

        private string storename;

        public string StoreName
        {
            get { return storename; }
            set { storename = value; }
        }

        private double heattappingtemperature;

        public double HeatTappingTemperature
        {
            get { return heattappingtemperature; }
            set { heattappingtemperature = value; }
        }

        /// <summary>
        /// HeatStatus is a byte, so it holds only 0 to 255, and an unset instance reports 0.
        /// </summary>
        private byte heatstatus;

        public byte HeatStatus
        {
            get { return heatstatus; }
            set { heatstatus = value; }
        }
        
        /// <summary>
        /// Nothing here increments HeatVersion, so its value changes only when some caller assigns
        /// it.
        /// </summary>
        private short heatversion;

        public short HeatVersion
        {
            get { return heatversion; }
            set { heatversion = value; }
        }

        /// <summary>
        /// The created and modified audit fields are set independently. The class does not stamp
        /// the current time or user, so unset ones stay at 0, null or DateTime.MinValue.
        /// </summary>
        private int heatcreatedbyid;

        public int HeatCreatedById
        {
            get { return heatcreatedbyid; }
            set { heatcreatedbyid = value; }
        }

        private DateTime heatcreatedon;

        public DateTime HeatCreatedOn
        {
            get { return heatcreatedon; }
            set { heatcreatedon = value; }
        }

        private string heatcreatedbyname;

        public string HeatCreatedByName
        {
            get { return heatcreatedbyname; }
            set { heatcreatedbyname = value; }
        }

        private int heatmodifiedbyid;
        
        public int HeatModifiedById
        {
            get { return heatmodifiedbyid; }
            set { heatmodifiedbyid = value; }
        }

        private DateTime heatmodifiedon;

        public DateTime HeatModifiedOn
        {
            get { return heatmodifiedon; }
            set { heatmodifiedon = value; }
        }

        private string heatmodifiedbyname;

        public string HeatModifiedByName
        {
            get { return heatmodifiedbyname; }
            set { heatmodifiedbyname = value; }
        }

        

        /// <summary>
        /// The detail list starts empty, so Add works on a new instance without a null check. The
        /// setter assigns the reference it is given without copying, so it accepts null, and a list
        /// passed in stays shared with whoever else holds it.
        /// </summary>
        private List<HeatDetailDTO> heatdetailarray = new List<HeatDetailDTO>();

        public List<HeatDetailDTO> HeatDetailArray
        {
            get { return heatdetailarray; }
            set { heatdetailarray = value; }
        }

        /// <summary>
        /// The ladle list follows the same rule as the detail list: empty when the object is built,
        /// and replaceable by any reference through the setter.
        /// </summary>
        private List<HeatLaddleDTO> heatladdlearray = new List<HeatLaddleDTO>();

        public List<HeatLaddleDTO> HeatLaddleArray
        {
            get { return heatladdlearray; }
            set { heatladdlearray = value; }
        }

        #endregion

    }

    /// <summary>
    /// HeatLaddelPicklistDTO is a struct, so assigning it or reading it from a collection copies
    /// it. Writing list[i].LaddelId = 5 on a List does not compile, and changing a copy leaves the
    /// stored element unchanged. A default instance has both fields at 0.
    /// </summary>
    public struct HeatLaddelPicklistDTO
    {
        private short laddelslno;

        public short LaddelSlNo
        {
            get { return laddelslno; }
            set { laddelslno = value; }
        }
        private int laddelid;

        public int LaddelId
        {
            get { return laddelid; }
            set { laddelid = value; }
        }

    }

    /// <summary>
    /// Each ladle row records its own serial number, weight, operator and initial and final
    /// temperatures. Nothing checks that serial numbers are unique within a heat or that ladle
    /// weights add up to any header weight.
    /// </summary>
    public class HeatLaddleDTO
    {
        #region Properties

        private int heatladdleid;

        public int HeatLaddleId
        {
            get { return heatladdleid; }
            set { heatladdleid = value; }
        }

        private short heatladdleslno;

        public short HeatLaddleSlNo
        {
            get { return heatladdleslno; }
            set { heatladdleslno = value; }
        }

        private double heatladdleweight;

        public double HeatLaddleWeight
        {
            get { return heatladdleweight; }
            set { heatladdleweight = value; }
        }

        /// <summary>
        /// HeatId and HeatNumber repeat the parent's values but default to 0 and null, so a row
        /// added to HeatLaddleArray without setting them carries no link back to its heat.
        /// </summary>
        private int heatid;

        public int HeatId
        {
            get { return heatid; }
            set { heatid = value; }
        }

        private string heatnumber;

        public string HeatNumber
        {
            get { return heatnumber; }
            set { heatnumber = value; }
        }

        private int operatorsid;

        public int OperatorsId
        {
            get { return operatorsid; }
            set { operatorsid = value; }
        }

        private string operatorscode;

        public string OperatorsCode
        {
            get { return operatorscode; }
            set { operatorscode = value; }
        }

        private string operatorsname;

        public string OperatorsName
        {
            get { return operatorsname; }
            set { operatorsname = value; }
        }

        /// <summary>
        /// The Temprature spelling is part of the public property names, so renaming these
        /// properties changes the API that every caller references.
        /// </summary>
        private double heatladdleinitialtemprature;

        public double HeatLaddleInitialTemprature
        {
            get { return heatladdleinitialtemprature; }
            set { heatladdleinitialtemprature = value; }
        }

        private double heatladdlefinaltemprature;

        public double HeatLaddleFinalTemprature
        {
            get { return heatladdlefinaltemprature; }
            set { heatladdlefinaltemprature = value; }
        }

        #endregion

    }

    /// <summary>
    /// HeatPicklistDTO carries only an Id and a Number, none of the other header fields held by
    /// HeatDTO.
    /// </summary>
    public class HeatPicklistDTO
    {

        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string number;

        public string Number
        {
            get { return number; }
            set { number = value; }
        }

    }
}
