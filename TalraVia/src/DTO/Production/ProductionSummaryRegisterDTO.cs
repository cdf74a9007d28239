/*
 * Holds one row of the production summary register report as a flat set of settable properties,
 * built on ReportPaginationDTO. Every property is a plain get/set over a private field. None
 * validates, converts or reads another property, so sums, hour figures, costs and text forms must
 * all be filled in by whoever populates the object. The fields in the first block get starting
 * values when the object is constructed: dates take the clock reading at that moment, ids take -1,
 * codes and names take an empty string, and numbers take zero. Fields declared after that block
 * have no initializer, so they start as 0, null or DateTime.MinValue.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;
using Evrenia.DevadminDAL.DTO;

namespace TalraVia.DTO.Production
{
    /// <summary>
    /// Derives from ReportPaginationDTO, so an instance also carries whatever that base type
    /// declares. No member in this class overrides or reads a base member.
    /// </summary>
    public class ProductionSummaryRegisterDTO : ReportPaginationDTO
    {

        /// <summary>
        /// Initialized from DateTime.Now at construction, so a new instance reports its own
        /// creation moment as Date until a caller overwrites it. Two instances made a moment apart
        /// therefore hold different defaults.
        /// </summary>
        private DateTime date = DateTime.Now;
        private string number = string.Empty;
        /// <summary>
        /// IndentDate gets the same construction-time default as Date. IndentNumber and IndentId,
        /// declared further down, have no initializer and start as null and 0.
        /// </summary>
        private DateTime indentdate = DateTime.Now;
        /// <summary>
        /// Both byte codes start at 0. This class attaches no meaning to their values and accepts
        /// any value from 0 to 255.
        /// </summary>
        private byte locationtype = default(byte);
        private byte releasestatus = default(byte);
        /// <summary>
        /// ResourceDuration is an int that starts at 0. Its decimal partner ResourceDurationHrs and
        /// its string partner CallResourceDuration are separate fields and are never computed from
        /// it.
        /// </summary>
        private int resourceduration = default(int);
        /// <summary>
        /// ResourceFromDate and ResourceEndDate each call DateTime.Now separately, so on a new
        /// instance they can differ slightly even though neither has been set.
        /// </summary>
        private DateTime resourcefromdate = DateTime.Now;
        /// <summary>
        /// Start and end times are kept as Int16, apart from their dates, so they hold values from
        /// -32768 to 32767. CallResourceStartTime and CallResourceEndTime are independent strings
        /// and are not produced from these numbers.
        /// </summary>
        private Int16 resourcestarttime = default(Int16);
        private DateTime resourceenddate = DateTime.Now;
        private Int16 resourceendtime = default(Int16);
        /// <summary>
        /// ResourceProduced is separate from Produced and SubProduced, declared further down.
        /// Setting one leaves the others unchanged.
        /// </summary>
        private decimal resourceproduced = default(decimal);
        /// <summary>
        /// Ids in this block start at -1, but ids declared later without an initializer, such as
        /// ItemId, ProcessId, StoreId and IndentId, start at 0. Any code that checks for an unset
        /// id must compare against the sentinel that matches the field it reads.
        /// </summary>
        private int employeeid = -1;
        /// <summary>
        /// An empty-string default means these code and name getters return "" on a new instance.
        /// String fields declared later, such as ItemCode or AllocationName, return null until they
        /// are set.
        /// </summary>
        private string employeecode = string.Empty;
        private string employeename = string.Empty;
        private int machineid = -1;
        private string machinecode = string.Empty;
        private string machinename = string.Empty;
        private int resourceid = -1;
        private string resourcecode = string.Empty;
        private string resourcename = string.Empty;
        private byte resourcenature = default(byte);
        /// <summary>
        /// Backs AccepetedQuantity. It is a different field from accepeted, which backs Accepeted,
        /// so writing one property does not change the other.
        /// </summary>
        private decimal accepetedquantity = default(decimal);
        private int id = -1;
        private string code = string.Empty;
        private string name = string.Empty;
        private string storecode = string.Empty;
        private string storename = string.Empty;
        /// <summary>
        /// Both durations start at 0 and are exposed at the end of the class. CallPlannedDuration
        /// and CallEstimatedDuration hold their string counterparts, and nothing keeps the numbers
        /// and the strings in step.
        /// </summary>
        private int plannedduration = default(int);
        private int estimatedduration = default(int);





        /// <summary>
        /// Row is a long backed by the row field declared near the end of the class. It has no
        /// initializer, so it reads 0 until set.
        /// </summary>
        public long Row
        {
            get { return row; }
            set { row = value; }
        }

        /// <summary>
        /// DetailStartTime (int) and CallDetailStartTime (string) are unrelated storage. Setting
        /// DetailStartTime to 480 leaves CallDetailStartTime null, and the same applies to the
        /// DetailEndTime pair.
        /// </summary>
        public int DetailStartTime
        {
            get { return detailstarttime; }
            set { detailstarttime = value; }
        }

        public string CallDetailStartTime
        {
            get { return calldetailstarttime; }
            set { calldetailstarttime = value; }
        }

        private int detailstarttime;
        public int DetailEndTime
        {
            get { return detailendtime; }
            set { detailendtime = value; }
        }

        public string CallDetailEndTime
        {
            get { return calldetailendtime; }
            set { calldetailendtime = value; }
        }
        private int detailendtime;
        private string calldetailstarttime;
        private string calldetailendtime;

        #region ResourceFilter

        /// <summary>
        /// Within this region each figure appears in up to three independent forms: an int, a
        /// decimal ...Hrs value and a string Call... value. For example, setting StoppageDuration
        /// to 90 leaves StoppageDurationHrs at 0 and CallStoppageDuration null until each is
        /// assigned.
        /// </summary>
        public int ExcludeStoppageResource
        {
            get { return excludestoppageresource; }
            set { excludestoppageresource = value; }
        }

        public string CallStoppageDuration
        {
            get { return callstoppageduration; }
            set { callstoppageduration = value; }
        }

        public string CallExcludeStoppage
        {
            get { return callexcludestoppage; }
            set { callexcludestoppage = value; }
        }

        private int stoppageduration;
        public int StoppageDuration
        {
            get { return stoppageduration; }
            set { stoppageduration = value; }
        }

        private decimal stoppagedurationhrs;
        public decimal StoppageDurationHrs
        {
            get { return stoppagedurationhrs; }
            set { stoppagedurationhrs = value; }
        }

        private decimal resourcedurationhrs;
        /// <summary>
        /// Pairs with the ResourceDuration int declared at the top of the class. Neither property
        /// updates the other.
        /// </summary>
        public decimal ResourceDurationHrs
        {
            get { return resourcedurationhrs; }
            set { resourcedurationhrs = value; }
        }

        private decimal excludestoppageresourcehrs;
        /// <summary>
        /// ExcludeStoppageResourceHrs is not computed from ResourceDurationHrs and
        /// StoppageDurationHrs. Any relationship between the three has to be produced by the code
        /// that fills them.
        /// </summary>
        public decimal ExcludeStoppageResourceHrs
        {
            get { return excludestoppageresourcehrs; }
            set { excludestoppageresourcehrs = value; }
        }

        private string callstoppageduration;
        private string callexcludestoppage;
        private int excludestoppageresource;

        #endregion


        private decimal actualresourcecost;
        /// <summary>
        /// ActualResourceCost, ProcessResourceCost and TotalActualResourceCost are three separate
        /// decimals. This class does not sum or cross-check them.
        /// </summary>
        public decimal ActualResourceCost
        {
            get { return actualresourcecost; }
            set { actualresourcecost = value; }
        }
        private decimal processresourcecost;
        public decimal ProcessResourceCost
        {
            get { return processresourcecost; }
            set { processresourcecost = value; }
        }

        private decimal processresourcevalue;
        public decimal ProcessResourceValue
        {
            get { return processresourcevalue; }
            set { processresourcevalue = value; }
        }

        private string resourcetypecode;
        public string ResourceTypeCode
        {
            get { return resourcetypecode; }
            set { resourcetypecode = value; }
        }

        private string callresourceduration;
        public string CallResourceDuration
        {
            get { return callresourceduration; }
            set { callresourceduration = value; }
        }

        private string callresourcestarttime;
        public string CallResourceStartTime
        {
            get { return callresourcestarttime; }
            set { callresourcestarttime = value; }
        }

        private string callresourcendtime;
        /// <summary>
        /// Backed by callresourcendtime, declared just above.
        /// </summary>
        public string CallResourceEndTime
        {
            get { return callresourcendtime; }
            set { callresourcendtime = value; }
        }


        /// <summary>
        /// Id starts at -1, as set by its field initializer, and Code and Name start as empty
        /// strings.
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public decimal AccepetedQuantity
        {
            get { return accepetedquantity; }
            set { accepetedquantity = value; }
        }

        public byte ResourceNature
        {
            get { return resourcenature; }
            set { resourcenature = value; }
        }

        public byte LocationType
        {
            get { return locationtype; }
            set { locationtype = value; }
        }

        public byte ReleaseStatus
        {
            get { return releasestatus; }
            set { releasestatus = value; }
        }

        public int ResourceDuration
        {
            get { return resourceduration; }
            set { resourceduration = value; }
        }

        public DateTime ResourceFromDate
        {
            get { return resourcefromdate; }
            set { resourcefromdate = value; }
        }

        public DateTime ResourceEndDate
        {
            get { return resourceenddate; }
            set { resourceenddate = value; }
        }

        public Int16 ResourceStartTime
        {
            get { return resourcestarttime; }
            set { resourcestarttime = value; }
        }

        public Int16 ResourceEndTime
        {
            get { return resourceendtime; }
            set { resourceendtime = value; }
        }

        public decimal ResourceProduced
        {
            get { return resourceproduced; }
            set { resourceproduced = value; }
        }

        /// <summary>
        /// The allocation fields have no initializer and sit below these properties, so both names
        /// read null on a new instance.
        /// </summary>
        public string AllocationName
        {
            get { return allocationname; }
            set { allocationname = value; }
        }

        public string AllocationShortName
        {
            get { return allocationshortname; }
            set { allocationshortname = value; }
        }
        private string allocationname;
        private string allocationshortname;

        public int EmployeeId
        {
            get { return employeeid; }
            set { employeeid = value; }
        }

        public string EmployeeCode
        {
            get { return employeecode; }
            set { employeecode = value; }
        }

        public string EmployeeName
        {
            get { return employeename; }
            set { employeename = value; }
        }

        public int MachineId
        {
            get { return machineid; }
            set { machineid = value; }
        }

        public string MachineCode
        {
            get { return machinecode; }
            set { machinecode = value; }
        }

        public string MachineName
        {
            get { return machinename; }
            set { machinename = value; }
        }

        public int ResourceId
        {
            get { return resourceid; }
            set { resourceid = value; }
        }

        public string ResourceCode
        {
            get { return resourcecode; }
            set { resourcecode = value; }
        }

        public string ResourceName
        {
            get { return resourcename; }
            set { resourcename = value; }
        }

        public DateTime IndentDate
        {
            get { return indentdate; }
            set { indentdate = value; }
        }

        /// <summary>
        /// IndentNumber starts as null, while Number starts as an empty string. A caller that
        /// formats both must handle the two defaults differently.
        /// </summary>
        public string IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }


        /// <summary>
        /// PlannedQuantity is stored as given. BalanceQuantity, further down, is not computed from
        /// PlannedQuantity and Produced.
        /// </summary>
        public decimal PlannedQuantity
        {
            get { return plannedquantity; }
            set { plannedquantity = value; }
        }
        private decimal plannedquantity;
        private decimal materialvalue;
        public decimal MaterialValue
        {
            get { return materialvalue; }
            set { materialvalue = value; }
        }






        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        public string Number
        {
            get { return number; }
            set { number = value; }
        }
        private int indentid;
        private string indentnumber;
        /// <summary>
        /// CombineIndentId is a separate int from IndentId and starts at 0. Setting one never sets
        /// the other.
        /// </summary>
        public int CombineIndentId
        {
            get { return combineindentid; }
            set { combineindentid = value; }
        }
        private int combineindentid;


        /// <summary>
        /// No field in this block has an initializer, so ints read 0, decimals read 0 and strings
        /// read null until populated.
        /// </summary>
        private int indentdetailid;
        private int productionid;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private int processid;
        private string processcode;
        private string processname;
        private int uomid;
        private string uomcode;
        private string uomname;
        private decimal produced;
        private decimal subproduced;
        private decimal reprocess;
        private decimal accepeted;
        private decimal rework;
        private decimal rejected;
        private decimal processcost;
        private decimal processvalue;
        private int inchargeid;
        private string inchargecode;
        private string inchargename;
        private int workcenterid;
        private string workcentercode;
        private string workcentername;
        private decimal materialcost;

        public int IndentDetailId
        {
            get { return indentdetailid; }
            set { indentdetailid = value; }
        }


        public int ProductionId
        {
            get { return productionid; }
            set { productionid = value; }
        }

        public int IndentId
        {
            get { return indentid; }
            set { indentid = value; }
        }

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        public int ProcessId
        {
            get { return processid; }
            set { processid = value; }
        }

        public string ProcessCode
        {
            get { return processcode; }
            set { processcode = value; }
        }

        public string ProcessName
        {
            get { return processname; }
            set { processname = value; }
        }

        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }

        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }

        /// <summary>
        /// Produced, SubProduced, Reprocess, Accepeted, Rework and Rejected are independent
        /// decimals. The class does not check that they add up, so a row can hold Produced 100 with
        /// Accepeted 0 and Rejected 0.
        /// </summary>
        public decimal Produced
        {
            get { return produced; }
            set { produced = value; }
        }

        public decimal SubProduced
        {
            get { return subproduced; }
            set { subproduced = value; }
        }

        public decimal Reprocess
        {
            get { return reprocess; }
            set { reprocess = value; }
        }

        public decimal Accepeted
        {
            get { return accepeted; }
            set { accepeted = value; }
        }

        public decimal Rework
        {
            get { return rework; }
            set { rework = value; }
        }

        public decimal Rejected
        {
            get { return rejected; }
            set { rejected = value; }
        }

        /// <summary>
        /// ProcessCost, ProcessResourceCost, PCProcessCost and TotalProcessCost are four separate
        /// fields. None is derived from any of the others.
        /// </summary>
        public decimal ProcessCost
        {
            get { return processcost; }
            set { processcost = value; }
        }

        public decimal ProcessValue
        {
            get { return processvalue; }
            set { processvalue = value; }
        }

        public int InchargeId
        {
            get { return inchargeid; }
            set { inchargeid = value; }
        }

        public string InchargeCode
        {
            get { return inchargecode; }
            set { inchargecode = value; }
        }

        public string InchargeName
        {
            get { return inchargename; }
            set { inchargename = value; }
        }

        public int WorkCenterId
        {
            get { return workcenterid; }
            set { workcenterid = value; }
        }

        public string WorkCenterCode
        {
            get { return workcentercode; }
            set { workcentercode = value; }
        }

        public string WorkCenterName
        {
            get { return workcentername; }
            set { workcentername = value; }
        }

        public decimal MaterialCost
        {
            get { return materialcost; }
            set { materialcost = value; }
        }

        #region

        /// <summary>
        /// Each total in this region is stored as given. The class keeps no collection of rows and
        /// so cannot add them up itself.
        /// </summary>
        private decimal totalprocesscost;

        public decimal TotalProcessCost
        {
            get { return totalprocesscost; }
            set { totalprocesscost = value; }
        }

        private decimal totalprocessvalue;
        public decimal TotalProcessValue
        {
            get { return totalprocessvalue; }
            set { totalprocessvalue = value; }
        }

        private decimal totalmaterialcost;
        public decimal TotalMaterialCost
        {
            get { return totalmaterialcost; }
            set { totalmaterialcost = value; }
        }

        private decimal totalmaterialvalue;
        public decimal TotalMaterialValue
        {
            get { return totalmaterialvalue; }
            set { totalmaterialvalue = value; }
        }

        private decimal totalactualresourcecost;
        public decimal TotalActualResourceCost
        {
            get { return totalactualresourcecost; }
            set { totalactualresourcecost = value; }
        }

        /// <summary>
        /// FromDate and ToDate have no initializer, so they read DateTime.MinValue on a new
        /// instance, unlike Date. Nothing checks that FromDate is not after ToDate.
        /// </summary>
        private DateTime fromdate;
        public DateTime FromDate
        {
            get { return fromdate; }
            set { fromdate = value; }
        }



        private DateTime todate;
        public DateTime ToDate
        {
            get { return todate; }
            set { todate = value; }
        }

        private string bomversion;

        public string BomVersion
        {
            get { return bomversion; }
            set { bomversion = value; }
        }

        /// <summary>
        /// RoutingVersion is a short, while BomVersion is a string, so the two versions take
        /// differently typed values.
        /// </summary>
        private short routingversion;
        public short RoutingVersion
        {
            get { return routingversion; }
            set { routingversion = value; }
        }




        private string callestimatedduration;
        private string callplannedduration;

        public string CallEstimatedDuration
        {
            get { return callestimatedduration; }
            set { callestimatedduration = value; }
        }

        public string CallPlannedDuration
        {
            get { return callplannedduration; }
            set { callplannedduration = value; }
        }


        private decimal efficiency;
        /// <summary>
        /// Efficiency is stored as given and is not computed from PlannedDuration,
        /// EstimatedDuration or any quantity.
        /// </summary>
        public decimal Efficiency
        {
            get { return efficiency; }
            set { efficiency = value; }
        }

        private string shiftname;
        public string ShiftName
        {
            get { return shiftname; }
            set { shiftname = value; }
        }













        private string bomcode;
        public string BomCode
        {
            get { return bomcode; }
            set { bomcode = value; }
        }

        private string bomname;
        public string BomName
        {
            get { return bomname; }
            set { bomname = value; }
        }

        private string remarks;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }


        private string createdbyname;
        public string CreatedByName
        {
            get { return createdbyname; }
            set { createdbyname = value; }
        }

        private string createdtime;
        /// <summary>
        /// CreatedTime is a string kept apart from the DateTime CreatedonDate. Setting one does not
        /// fill the other.
        /// </summary>
        public string CreatedTime
        {
            get { return createdtime; }
            set { createdtime = value; }
        }

        private DateTime createdondate;
        public DateTime CreatedonDate
        {
            get { return createdondate; }
            set { createdondate = value; }
        }

        private decimal netweight;
        public decimal NetWeight
        {
            get { return netweight; }
            set { netweight = value; }
        }


        private string devicename;
        public string DeviceName
        {
            get { return devicename; }
            set { devicename = value; }
        }

        private decimal balancequantity;
        public decimal BalanceQuantity
        {
            get { return balancequantity; }
            set { balancequantity = value; }
        }

        public string StoreCode
        {
            get { return storecode; }
            set { storecode = value; }
        }

        public string StoreName
        {
            get { return storename; }
            set { storename = value; }
        }
        /// <summary>
        /// StoreId is backed by storeid, declared below, and starts at 0, while storecode and
        /// storename start as empty strings.
        /// </summary>
        public int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
        }

        /// <summary>
        /// These fields are used by Row and StoreId above. C# allows a field to be declared
        /// anywhere in the class, so its position does not affect its use.
        /// </summary>
        private long row;
        private int storeid;

        #endregion

        private decimal pcprocesscost;
        private decimal pcmaterialcost;
        public decimal PCProcessCost
        {
            get { return pcprocesscost; }
            set { pcprocesscost = value; }
        }

        public decimal PCMaterialCost
        {
            get { return pcmaterialcost; }
            set { pcmaterialcost = value; }
        }

        private decimal baseratefc;

        /// <summary>
        /// Backed by pcbaserate, declared just below, and starts at 0.
        /// </summary>
        public decimal PCBaseRate
        {
            get { return pcbaserate; }
            set { pcbaserate = value; }
        }

        private decimal pcbaserate;


        /// <summary>
        /// Exposes the plannedduration field initialized to 0 at the top of the class.
        /// </summary>
        public int PlannedDuration
        {
            get { return plannedduration; }
            set { plannedduration = value; }
        }


        public int EstimatedDuration
        {
            get { return estimatedduration; }
            set { estimatedduration = value; }
        }

    }
}
