/*
 * Holds one sizing production record as plain data: each private field is read and written by
 * exactly one public property, with no validation, events or other methods. Every linked master
 * appears as an id with separate code and name strings, and nothing in the class keeps those three
 * values in step. A new instance holds -1 in each allotment id and the C# default in every other
 * field (0, null or DateTime.MinValue). There is no shared state and no required order of calls,
 * so properties may be set in any order.
 */
using System;

namespace TalraVia.DTO.SizingProduction
{
    /// <summary>
    /// One sizing production entry, holding ids with their code and name copies for each linked
    /// master so screens need no second lookup.
    /// </summary>
    public class SizingProductionDTO
    {
        /// <summary>
        /// Defaults to 0 until assigned, so an unassigned id cannot be told apart from id 0 here,
        /// unlike the allotment ids further down, which start at -1.
        /// </summary>
        int sizingproductionid;
        /// <summary>
        /// DateTime is a value type and cannot be null; an unset production date reads as
        /// DateTime.MinValue, so callers must test for that value rather than for null.
        /// </summary>
        DateTime sizingproductionproductiondate;
        /// <summary>
        /// The OU id, code and name are three independent fields; changing OUId leaves OUCode and
        /// OUName untouched, so a caller that switches the id must set both strings too or the
        /// record will describe two different rows.
        /// </summary>
        int ouid;
        string oucode;
        string ouname;
        /// <summary>
        /// Same id-code-name pattern as the OU fields; the code and name strings stay null until
        /// they are set.
        /// </summary>
        int biztransactiontypeid;
        string biztransactiontypecode;
        string biztransactiontypename;
        /// <summary>
        /// Production and reference numbers are free strings that default to null; no format or
        /// uniqueness is enforced here.
        /// </summary>
        string sizingproductionproductionnumber;
        string sizingproductionreferencenumber;
        /// <summary>
        /// Like the production date, an unset reference date reads as DateTime.MinValue. No rule
        /// here orders it against the production date.
        /// </summary>
        DateTime sizingproductionreferencedate;
        /// <summary>
        /// Work center, process, store, shift and machine each follow the id-code-name pattern; the
        /// shift uses a description in place of a name.
        /// </summary>
        int workcenterid;
        string workcentercode;
        string workcentername;
        int processid;
        string processcode;
        string processname;
        int storeid;
        string storecode;
        string storename;
        int shiftid;
        string shiftcode;
        string shiftdescription;
        int machineid;
        string machinecode;
        string machinename;
        /// <summary>
        /// Double, like the quantities below; sums of doubles can carry small rounding errors, so
        /// compare with a tolerance.
        /// </summary>
        double machinecapacity;
        /// <summary>
        /// Byte selector whose values are not defined here; it defaults to 0 when never set.
        /// </summary>
        byte sizingproductionlinktype;
        /// <summary>
        /// Holds the detail id beside its header id, number and item fields below; setting this id
        /// refreshes none of them.
        /// </summary>
        int indentdetailid;

        /// <summary>
        /// Fields of the linked indent header and item; they sit beside IndentDetailId and are
        /// expected to describe the same detail row.
        /// </summary>
        int indentdetailindentid;
        string indentdetailindentindentnumber;
        /// <summary>
        /// Two item id-name pairs are kept: one directly under the indent detail and one under its
        /// document. They are separate fields, and nothing here requires them to match.
        /// </summary>
        int indentdetailmmdetailitemid;

        string indentdetailmmdetailitemname;
        int indentdetailindentdetaildocumentmmdetailitemid;

        string indentdetailindentdetaildocumentmmdetailitemname;
        /// <summary>
        /// Warp beam, beam type and beam each repeat the id-code-name pattern with independent
        /// fields.
        /// </summary>
        int warpbeamid;
        string warpbeamcode;
        string warpbeamname;
        int beamtypeid;
        string beamtypecode;
        string beamtypename;
        int beamid;
        string beamcode;
        string beamname;
        /// <summary>
        /// The lot id and the sticker number are stored separately, so changing one does not update
        /// the other.
        /// </summary>
        int sizingproductionbeamlotid;
        string sizingproductionbeamstickernumber;
        /// <summary>
        /// Input, output and sized weight are separate doubles with no rule tying them here; any
        /// balance between them must be checked by the caller.
        /// </summary>
        double sizingproductioninputquantity;
        double sizingproductionoutputqty;
        double sizingproductionsizedweight;
        /// <summary>
        /// Mix type and remarks are unchecked strings that default to null.
        /// </summary>
        string sizingproductionmixtype;
        string sizingproductionremarks;
       
        /// <summary>
        /// All allotment ids start at -1 so an entry not yet allotted is distinct from one allotted
        /// to id 0; treat -1 as "no allotment".
        /// </summary>
        int allotedbiztransactiontypeid = -1;
        int allotedbiztransactionclassid = -1;
        int allotedheadertypeid = -1;
        int allotedheaderobjectid = -1;
        int allotedobjecttypeid = -1;
        int allotedobjectid = -1;

        /// <summary>
        /// Byte flag choosing process or despatch; default 0 when not assigned, unlike the -1 ids
        /// above.
        /// </summary>
        byte allotedforprocessordespatch;

        /// <summary>
        /// Audit fields default to 0 and DateTime.MinValue; nothing in this class stamps them when
        /// another property changes, so the caller must fill them.
        /// </summary>
        int sizingproductioncreatedbyid;
        DateTime sizingproductioncreatedon;

        int sizingproductionmodifiedbyid;
        DateTime sizingproductionmodifiedon;

        /// <summary>
        /// Status is a byte in the range 0 to 255 that defaults to 0; its values are not defined in
        /// this class.
        /// </summary>
        byte sizingproductionstatus;
        /// <summary>
        /// Row version, kept with status so updates can check they are changing the revision that
        /// was read.
        /// </summary>
        short sizingproductionversion;

        
        /// <summary>
        /// Each property below passes its value straight to or from its field, so a null string, a
        /// negative id or an out-of-range date is stored and returned unchanged.
        /// </summary>
        public int SizingProductionId { get { return sizingproductionid; } set { sizingproductionid = value; } }
        public DateTime SizingProductionProductionDate { get { return sizingproductionproductiondate; } set { sizingproductionproductiondate = value; } }
        public int OUId { get { return ouid; } set { ouid = value; } }
        public string OUCode { get { return oucode; } set { oucode = value; } }
        public string OUName { get { return ouname; } set { ouname = value; } }
        public int BizTransactionTypeId { get { return biztransactiontypeid; } set { biztransactiontypeid = value; } }
        public string BizTransactionTypeCode { get { return biztransactiontypecode; } set { biztransactiontypecode = value; } }
        public string BizTransactionTypeName { get { return biztransactiontypename; } set { biztransactiontypename = value; } }
        public string SizingProductionProductionNumber { get { return sizingproductionproductionnumber; } set { sizingproductionproductionnumber = value; } }
        public string SizingProductionReferenceNumber { get { return sizingproductionreferencenumber; } set { sizingproductionreferencenumber = value; } }
        public DateTime SizingProductionReferenceDate { get { return sizingproductionreferencedate; } set { sizingproductionreferencedate = value; } }
        public int WorkCenterId { get { return workcenterid; } set { workcenterid = value; } }
        public string WorkCenterCode { get { return workcentercode; } set { workcentercode = value; } }
        public string WorkCenterName { get { return workcentername; } set { workcentername = value; } }
        public int ProcessId { get { return processid; } set { processid = value; } }
        public string ProcessCode { get { return processcode; } set { processcode = value; } }
        public string ProcessName { get { return processname; } set { processname = value; } }
        public int StoreId { get { return storeid; } set { storeid = value; } }
        public string StoreCode { get { return storecode; } set { storecode = value; } }
        public string StoreName { get { return storename; } set { storename = value; } }
        public int ShiftId { get { return shiftid; } set { shiftid = value; } }
        public string ShiftCode { get { return shiftcode; } set { shiftcode = value; } }
        public string ShiftDescription { get { return shiftdescription; } set { shiftdescription = value; } }
        public int MachineId { get { return machineid; } set { machineid = value; } }
        public string MachineCode { get { return machinecode; } set { machinecode = value; } }
        public string MachineName { get { return machinename; } set { machinename = value; } }
        /// <summary>
        /// Returns whatever double was stored, including NaN or a negative value; no capacity check
        /// is made against the quantities.
        /// </summary>
        public double MachineCapacity { get { return machinecapacity; } set { machinecapacity = value; } }
        /// <summary>
        /// Reads 0 on a new instance because the byte field has no initializer.
        /// </summary>
        public byte SizingProductionLinkType { get { return sizingproductionlinktype; } set { sizingproductionlinktype = value; } }
        public int IndentDetailId { get { return indentdetailid; } set { indentdetailid = value; } }
        public int IndentDetailIndentId { get { return indentdetailindentid; } set { indentdetailindentid = value; } }
        public string IndentDetailIndentIndentNumber { get { return indentdetailindentindentnumber; } set { indentdetailindentindentnumber = value; } }
        public int IndentDetailMMDetailItemId { get { return indentdetailmmdetailitemid; } set { indentdetailmmdetailitemid = value; } }
        public string IndentDetailMMDetailItemName { get { return indentdetailmmdetailitemname; } set { indentdetailmmdetailitemname = value; } }
        public int IndentDetailIndentDetailDocumentMMDetailItemId { get { return indentdetailindentdetaildocumentmmdetailitemid; } set { indentdetailindentdetaildocumentmmdetailitemid = value; } }
        public string IndentDetailIndentDetailDocumentMMDetailItemName { get { return indentdetailindentdetaildocumentmmdetailitemname; } set { indentdetailindentdetaildocumentmmdetailitemname = value; } }
        public int WarpBeamId { get { return warpbeamid; } set { warpbeamid = value; } }
        public string WarpBeamCode { get { return warpbeamcode; } set { warpbeamcode = value; } }
        public string WarpBeamName { get { return warpbeamname; } set { warpbeamname = value; } }
        public int BeamTypeId { get { return beamtypeid; } set { beamtypeid = value; } }
        public string BeamTypeCode { get { return beamtypecode; } set { beamtypecode = value; } }
        public string BeamTypeName { get { return beamtypename; } set { beamtypename = value; } }
        public int BeamId { get { return beamid; } set { beamid = value; } }
        public string BeamCode { get { return beamcode; } set { beamcode = value; } }
        public string BeamName { get { return beamname; } set { beamname = value; } }
        public int SizingProductionBeamLotId { get { return sizingproductionbeamlotid; } set { sizingproductionbeamlotid = value; } }
        public string SizingProductionBeamStickerNumber { get { return sizingproductionbeamstickernumber; } set { sizingproductionbeamstickernumber = value; } }
        /// <summary>
        /// Example: input 100.0 with output 95.5 is stored as given, and output 120.0 would be
        /// accepted just the same, because no property compares the quantities.
        /// </summary>
        public double SizingProductionInputQuantity { get { return sizingproductioninputquantity; } set { sizingproductioninputquantity = value; } }
        public double SizingProductionOutputQty { get { return sizingproductionoutputqty; } set { sizingproductionoutputqty = value; } }
        public double SizingProductionSizedWeight { get { return sizingproductionsizedweight; } set { sizingproductionsizedweight = value; } }
        public string SizingProductionMixType { get { return sizingproductionmixtype; } set { sizingproductionmixtype = value; } }
        public string SizingProductionRemarks { get { return sizingproductionremarks; } set { sizingproductionremarks = value; } }
        /// <summary>
        /// On a new instance this property returns -1 while, for example, MachineId returns 0, so
        /// "not allotted" checks must compare against -1, not 0.
        /// </summary>
        public int AllotedBizTransactionTypeId { get { return allotedbiztransactiontypeid; } set { allotedbiztransactiontypeid = value; } }
        public int AllotedBizTransactionClassId { get { return allotedbiztransactionclassid; } set { allotedbiztransactionclassid = value; } }
        public int AllotedHeaderTypeId { get { return allotedheadertypeid; } set { allotedheadertypeid = value; } }
        public int AllotedHeaderObjectId { get { return allotedheaderobjectid; } set { allotedheaderobjectid = value; } }
        public int AllotedObjectTypeId { get { return allotedobjecttypeid; } set { allotedobjecttypeid = value; } }
        public int AllotedObjectId { get { return allotedobjectid; } set { allotedobjectid = value; } }
        /// <summary>
        /// Unlike the allotment ids just above, this reads 0 when never assigned.
        /// </summary>
        public byte AllotedForProcessOrDespatch { get { return allotedforprocessordespatch; } set { allotedforprocessordespatch = value; } }
        /// <summary>
        /// Set and read like any other field; updating the modified pair below does not touch these
        /// created values.
        /// </summary>
        public int SizingProductionCreatedById { get { return sizingproductioncreatedbyid; } set { sizingproductioncreatedbyid = value; } }
        public DateTime SizingProductionCreatedOn { get { return sizingproductioncreatedon; } set { sizingproductioncreatedon = value; } }
        public int SizingProductionModifiedById { get { return sizingproductionmodifiedbyid; } set { sizingproductionmodifiedbyid = value; } }
        public DateTime SizingProductionModifiedOn { get { return sizingproductionmodifiedon; } set { sizingproductionmodifiedon = value; } }
        public byte SizingProductionStatus { get { return sizingproductionstatus; } set { sizingproductionstatus = value; } }
        /// <summary>
        /// A short ranges from -32768 to 32767; the property only stores the number, so any
        /// increment and any comparison against the stored row are left to the caller.
        /// </summary>
        public short SizingProductionVersion { get { return sizingproductionversion; } set { sizingproductionversion = value; } }


    }
}
