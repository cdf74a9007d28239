/*
 * Holds one warping-production record as plain data: header and reference fields, linked entities
 * as id, code and name groups, measurements, a date range, allotment references and audit data.
 * Each property is a direct get/set on its private field with no validation or derived values. The
 * only fields that do not start at their type default are the six allotment ids, which begin at
 * -1. Every other number starts at 0, strings at null and dates at DateTime.MinValue.
 */
using System;
namespace TalraVia.DTO.WarpingProduction
{
    /// <summary>
    /// A mutable reference type, so every holder of a reference sees property changes made through
    /// any other.
    /// </summary>
    public class WarpingProductionDTO
    {
        private int warpingproductionid;
        private DateTime warpingproductiondate;
        /// <summary>
        /// The linked OU, transaction type, work center, process, store, shift, machine, beam type
        /// and beam are each an id plus code and name, or a description for the shift. The three
        /// parts are set independently, so nothing keeps the text in step with the id.
        /// </summary>
        private int ouid;
        private string oucode;
        private string ouname;
        private int biztransactiontypeid;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        private string warpingproductionnumber;
        private string warpingproductionreferencenumber;
        private DateTime warpingproductionreferencedate;
        private int workcenterid;
        private string workcentercode;
        private string workcentername;
        private int processid;
        private string processcode;
        private string processname;
        private int storeid;
        private string storecode;
        private string storename;
        /// <summary>
        /// IsSizing is an int, while the other flags here are bytes. It accepts any int, and this
        /// class gives no value a meaning.
        /// </summary>
        private int warpingproductionissizing;
        /// <summary>
        /// Warp type and, further down, link type and status are byte codes limited to 0 through
        /// 255, with no meaning attached here.
        /// </summary>
        private byte warpingproductionwarptype;
        private int shiftid;
        private string shiftcode;
        private string shiftdescription;
        private int machineid;
        private string machinecode;
        private string machinename;
        /// <summary>
        /// Machine capacity is a stored double. Nothing here compares it with the produced
        /// quantities.
        /// </summary>
        private double machinecapacity;
        private byte warpingproductionlinktype;
        /// <summary>
        /// The indent link is spread over independent fields: the detail id, its indent id and
        /// number, and an item id and name. No lookup connects them.
        /// </summary>
        private int indentdetailid;
        private int indentdetailindentid;
        private string indentdetailindentindentnumber;
        private int indentdetailmmdetailitemid;
        private string indentdetailmmdetailitemname;
        private int beamtypeid;
        private string beamtypecode;
        private string beamtypename;
        private int beamid;
        private string beamcode;
        private string beamname;
        /// <summary>
        /// The beam lot id and sticker number are stored as given. Nothing checks them against
        /// BeamId.
        /// </summary>
        private int warpingproductionbeamlotid;
        private string warpingproductionbeamstickernumber;
        /// <summary>
        /// A short limits cone run-out to -32768 through 32767.
        /// </summary>
        private short warpingproductionconerunout;
        /// <summary>
        /// The quantities, weight, width and breakage figures are doubles, so decimal fractions are
        /// stored approximately: 0.1 + 0.2 gives 0.30000000000000004.
        /// </summary>
        private double warpingproductioninputquantity;
        private double warpingproductionoutputqty;
        private double warpingproductionweight;
        private double warpingproductionbeamwidth;
        private double warpingproductionbreakage;
        /// <summary>
        /// Breakage per million is stored, not computed. Nothing here derives it from breakage and
        /// the quantities, so the caller must set it together with them or it stays 0.
        /// </summary>
        private double warpingproductionbreakagepermillion;
        /// <summary>
        /// The from and to dates carry no ordering check and both default to DateTime.MinValue.
        /// </summary>
        private DateTime warpingproductionfromdate;
        private DateTime warpingproductiontodate;
        private string warpingproductionremarks;
        /// <summary>
        /// This item id is separate from the indent's item id. The two can differ, and nothing here
        /// reconciles them.
        /// </summary>
        private int warpingproductionitemid;
        /// <summary>
        /// These six allotment ids start at -1 instead of 0. Code that tests whether they were ever
        /// set must compare against -1, because a new instance holds -1 until a caller assigns a
        /// value.
        /// </summary>
        private int allotedbiztransactiontypeid = -1;
        private int allotedbiztransactionclassid = -1;
        private int allotedheadertypeid = -1;
        private int allotedheaderobjectid = -1;
        private int allotedobjecttypeid = -1;
        private int allotedobjectid = -1;
        /// <summary>
        /// This field has no initializer, so it starts at 0, unlike the allotment ids above it.
        /// </summary>
        private byte allotedforprocessordespatch;
        /// <summary>
        /// The audit ids and timestamps are plain stored values. Nothing here fills them when the
        /// object is created or changed.
        /// </summary>
        private int warpingproductioncreatedbyid;
        private DateTime warpingproductioncreatedon;
        private int warpingproductionmodifiedbyid;
        private DateTime warpingproductionmodifiedon;
        private byte warpingproductionstatus;
        /// <summary>
        /// The version is a stored short. Nothing in this class increments it.
        /// </summary>
        private short warpingproductionversion;




        /// <summary>
        /// Every property below is a pass-through. A getter returns the last value set, or the
        /// field's initial value if none was.
        /// </summary>
        public int WarpingProductionId
        {
            get { return warpingproductionid; }
            set { warpingproductionid = value; }
        }

        public DateTime WarpingProductionDate
        {
            get { return warpingproductiondate; }
            set { warpingproductiondate = value; }
        }
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }
        public string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }
        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }
        public int BizTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }
        public string BizTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }
        public string BizTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }
        public string WarpingProductionNumber
        {
            get { return warpingproductionnumber; }
            set { warpingproductionnumber = value; }
        }
        public string WarpingProductionReferenceNumber
        {
            get { return warpingproductionreferencenumber; }
            set { warpingproductionreferencenumber = value; }
        }
        public DateTime WarpingProductionReferenceDate
        {
            get { return warpingproductionreferencedate; }
            set { warpingproductionreferencedate = value; }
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
        public int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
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
        public int WarpingProductionIsSizing
        {
            get { return warpingproductionissizing; }
            set { warpingproductionissizing = value; }
        }
        public byte WarpingProductionWarpType
        {
            get { return warpingproductionwarptype; }
            set { warpingproductionwarptype = value; }
        }
        public int ShiftId
        {
            get { return shiftid; }
            set { shiftid = value; }
        }
        public string ShiftCode
        {
            get { return shiftcode; }
            set { shiftcode = value; }
        }
        public string ShiftDescription
        {
            get { return shiftdescription; }
            set { shiftdescription = value; }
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
        public double MachineCapacity
        {
            get { return machinecapacity; }
            set { machinecapacity = value; }
        }
        public byte WarpingProductionLinkType
        {
            get { return warpingproductionlinktype; }
            set { warpingproductionlinktype = value; }
        }
        public int IndentDetailId
        {
            get { return indentdetailid; }
            set { indentdetailid = value; }
        }
        public int IndentDetailIndentId
        {
            get { return indentdetailindentid; }
            set { indentdetailindentid = value; }
        }
        public string IndentDetailIndentIndentNumber
        {
            get { return indentdetailindentindentnumber; }
            set { indentdetailindentindentnumber = value; }
        }
        public int IndentDetailMMDetailItemId
        {
            get { return indentdetailmmdetailitemid; }
            set { indentdetailmmdetailitemid = value; }
        }
        public string IndentDetailMMDetailItemName
        {
            get { return indentdetailmmdetailitemname; }
            set { indentdetailmmdetailitemname = value; }
        }
        public int BeamTypeId
        {
            get { return beamtypeid; }
            set { beamtypeid = value; }
        }
        public string BeamTypeCode
        {
            get { return beamtypecode; }
            set { beamtypecode = value; }
        }
        public string BeamTypeName
        {
            get { return beamtypename; }
            set { beamtypename = value; }
        }
        public int BeamId
        {
            get { return beamid; }
            set { beamid = value; }
        }
        public string BeamCode
        {
            get { return beamcode; }
            set { beamcode = value; }
        }
        public string BeamName
        {
            get { return beamname; }
            set { beamname = value; }
        }
        public int WarpingProductionBeamLotId
        {
            get { return warpingproductionbeamlotid; }
            set { warpingproductionbeamlotid = value; }
        }
        public string WarpingProductionBeamStickerNumber
        {
            get { return warpingproductionbeamstickernumber; }
            set { warpingproductionbeamstickernumber = value; }
        }
        public short WarpingProductionConeRunOut
        {
            get { return warpingproductionconerunout; }
            set { warpingproductionconerunout = value; }
        }
        public double WarpingProductionInputQuantity
        {
            get { return warpingproductioninputquantity; }
            set { warpingproductioninputquantity = value; }
        }
        public double WarpingProductionOutputQty
        {
            get { return warpingproductionoutputqty; }
            set { warpingproductionoutputqty = value; }
        }
        public double WarpingProductionWeight
        {
            get { return warpingproductionweight; }
            set { warpingproductionweight = value; }
        }
        public double WarpingProductionBeamWidth
        {
            get { return warpingproductionbeamwidth; }
            set { warpingproductionbeamwidth = value; }
        }
        public double WarpingProductionBreakage
        {
            get { return warpingproductionbreakage; }
            set { warpingproductionbreakage = value; }
        }
        public double WarpingProductionBreakagePerMillion
        {
            get { return warpingproductionbreakagepermillion; }
            set { warpingproductionbreakagepermillion = value; }
        }
        public DateTime WarpingProductionFromDate
        {
            get { return warpingproductionfromdate; }
            set { warpingproductionfromdate = value; }
        }
        public DateTime WarpingProductionToDate
        {
            get { return warpingproductiontodate; }
            set { warpingproductiontodate = value; }
        }
        public string WarpingProductionRemarks
        {
            get { return warpingproductionremarks; }
            set { warpingproductionremarks = value; }
        }
        public int WarpingProductionItemId
        {
            get { return warpingproductionitemid; }
            set { warpingproductionitemid = value; }
        }
        /// <summary>
        /// On a new object this getter returns -1 because of the field initializer, not 0.
        /// </summary>
        public int AllotedBizTransactionTypeId
        {
            get { return allotedbiztransactiontypeid; }
            set { allotedbiztransactiontypeid = value; }
        }
        public int AllotedBizTransactionClassId
        {
            get { return allotedbiztransactionclassid; }
            set { allotedbiztransactionclassid = value; }
        }
        public int AllotedHeaderTypeId
        {
            get { return allotedheadertypeid; }
            set { allotedheadertypeid = value; }
        }
        public int AllotedHeaderObjectId
        {
            get { return allotedheaderobjectid; }
            set { allotedheaderobjectid = value; }
        }
        public int AllotedObjectTypeId
        {
            get { return allotedobjecttypeid; }
            set { allotedobjecttypeid = value; }
        }
        public int AllotedObjectId
        {
            get { return allotedobjectid; }
            set { allotedobjectid = value; }
        }
        public byte AllotedForProcessOrDespatch
        {
            get { return allotedforprocessordespatch; }
            set { allotedforprocessordespatch = value; }
        }
        public int WarpingProductionCreatedById
        {
            get { return warpingproductioncreatedbyid; }
            set { warpingproductioncreatedbyid = value; }
        }
        public DateTime WarpingProductionCreatedOn
        {
            get { return warpingproductioncreatedon; }
            set { warpingproductioncreatedon = value; }
        }
        public int WarpingProductionModifiedById
        {
            get { return warpingproductionmodifiedbyid; }
            set { warpingproductionmodifiedbyid = value; }
        }
        public DateTime WarpingProductionModifiedOn
        {
            get { return warpingproductionmodifiedon; }
            set { warpingproductionmodifiedon = value; }
        }
        public byte WarpingProductionStatus
        {
            get { return warpingproductionstatus; }
            set { warpingproductionstatus = value; }
        }
        public short WarpingProductionVersion
        {
            get { return warpingproductionversion; }
            set { warpingproductionversion = value; }
        }
    }
}
