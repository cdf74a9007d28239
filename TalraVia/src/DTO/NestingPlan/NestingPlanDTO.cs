/*
 * Models a nesting plan header: the sheet item, SKU, lot and pack it draws on, reference data,
 * weights and wastage, timings, who prepared and approved it, status and audit data, plus a list
 * of NestingPlanDetailDTO lines. Almost every property is a plain get/set over a private field;
 * NestingPlanDetailArray and NestingPlanRunLength are auto-properties with initializers. No
 * property computes or checks another, so values such as wastage and component weight must be kept
 * consistent by whoever fills the object. Unset numbers read 0, strings null and DateTime fields
 * DateTime.MinValue.
 */
#region

using System.Collections.Generic;

#endregion

namespace TalraVia.DTO.NestingPlan
{
    /// <summary>
    ///     Class for NestingPlan.
    /// </summary>
    public class NestingPlanDTO
    {
        #region 'members'

        private int nestingplanid;
        private string nestingplancode;
        /// <summary>
        /// A DateTime value type, never null, so an unset plan date reads as DateTime.MinValue
        /// rather than being absent.
        /// </summary>
        private System.DateTime nestingplanplandate;
        /// <summary>
        /// Plan type is a byte code; this class gives its values no meaning and accepts any value
        /// from 0 to 255.
        /// </summary>
        private byte nestingplanplantype;
        /// <summary>
        /// The sheet item and sheet SKU are each an id plus copied code and name; changing
        /// sheetitemid does not update the name or code, so they must be set together.
        /// </summary>
        private int sheetitemid;
        private string sheetitemcode;
        private string sheetitemname;
        private int sheetitemstockuomid;
        private string sheetitemstockuomname;
        private int sheetitemroutingid;
        private int sheetitemmaterialaccountid;
        private int sheetskuid;
        private string sheetskuname;
        private string sheetskucode;
        /// <summary>
        /// Lot and pack likewise pair an id with its display number, and the two are not kept in
        /// step automatically.
        /// </summary>
        private int lotid;
        private string lotlotnumber;
        private int packnumberid;
        private string packnumbernumber;
        /// <summary>
        /// Sheet dimension is one string, not separate numbers, so nothing here parses or checks
        /// its format.
        /// </summary>
        private string nestingplansheetdimension;
        private string nestingplanreferencenumber;
        private System.DateTime nestingplanreferencedate;
        /// <summary>
        /// Weights and wastage are doubles stored independently: setting sheet weight and total
        /// component weight does not update nestingplanwastage or its percentage, and binary
        /// floating point does not hold a value such as 0.1 exactly.
        /// </summary>
        private double nestingplansheetweight;
        private double nestingplantotalcomponentweight;
        private double nestingplanwastage;
        private double nestingplanwastagepercentage;
        /// <summary>
        /// These two strings are passed through unchanged; the class neither parses nor checks
        /// them.
        /// </summary>
        private string nestingplanfilereference;
        private string nestingplancmsid;
        /// <summary>
        /// Preparer and approver are each an id with copied code and name; no relation between the
        /// two people is enforced.
        /// </summary>
        private int planpreparedbyid;
        private string planpreparedbycode;
        private string planpreparedbyname;
        private int planapprovedbyid;
        private string planapprovedbycode;
        private string planapprovedbyname;
        /// <summary>
        /// Nesting, setup and cycle times are shorts, so any stored value lies between -32768 and
        /// 32767; this class fixes no unit for them.
        /// </summary>
        private short nestingplannestingtime;
        private string nestingplanremarks;
        private double nestingplanitemstock;
        private byte updatenestingplan;
        private short nestingplansetuptime;
        private short nestingplancycletime;
        private byte nestingplanstatus;
        private short nestingplanversion;
        private byte nestingplansourcetype;
        private int nestingplancreatedbyid;
        private string nestingplancreatedbyname;
        private System.DateTime nestingplancreatedon;
        private int nestingplanmodifiedbyid;
        private string nestingplanmodifiedbyname;
        private System.DateTime nestingplanmodifiedon;

        #endregion

        #region Public

        public int NestingPlanId
        {
            get { return nestingplanid; }
            set { nestingplanid = value; }
        }

        public string NestingPlanCode
        {
            get { return nestingplancode; }
            set { nestingplancode = value; }
        }

        public System.DateTime NestingPlanPlanDate
        {
            get { return nestingplanplandate; }
            set { nestingplanplandate = value; }
        }

        public byte NestingPlanPlanType
        {
            get { return nestingplanplantype; }
            set { nestingplanplantype = value; }
        }

        public int SheetItemId
        {
            get { return sheetitemid; }
            set { sheetitemid = value; }
        }

        public string SheetItemCode
        {
            get { return sheetitemcode; }
            set { sheetitemcode = value; }
        }

        public string SheetItemName
        {
            get { return sheetitemname; }
            set { sheetitemname = value; }
        }

        public int SheetItemStockUOMId
        {
            get { return sheetitemstockuomid; }
            set { sheetitemstockuomid = value; }
        }

        public string SheetItemStockUOMName
        {
            get { return sheetitemstockuomname; }
            set { sheetitemstockuomname = value; }
        }

        public int SheetItemRoutingId
        {
            get { return sheetitemroutingid; }
            set { sheetitemroutingid = value; }
        }

        public int SheetItemMaterialAccountId
        {
            get { return sheetitemmaterialaccountid; }
            set { sheetitemmaterialaccountid = value; }
        }

        public int SheetSKUId
        {
            get { return sheetskuid; }
            set { sheetskuid = value; }
        }

        public string SheetSKUName
        {
            get { return sheetskuname; }
            set { sheetskuname = value; }
        }

        public string SheetSKUCode
        {
            get { return sheetskucode; }
            set { sheetskucode = value; }
        }

        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }

        public string LotLotNumber
        {
            get { return lotlotnumber; }
            set { lotlotnumber = value; }
        }

        public int PackNumberId
        {
            get { return packnumberid; }
            set { packnumberid = value; }
        }

        public string PackNumberNumber
        {
            get { return packnumbernumber; }
            set { packnumbernumber = value; }
        }

        public string NestingPlanSheetDimension
        {
            get { return nestingplansheetdimension; }
            set { nestingplansheetdimension = value; }
        }

        public string NestingPlanReferenceNumber
        {
            get { return nestingplanreferencenumber; }
            set { nestingplanreferencenumber = value; }
        }

        public System.DateTime NestingPlanReferenceDate
        {
            get { return nestingplanreferencedate; }
            set { nestingplanreferencedate = value; }
        }

        public double NestingPlanSheetWeight
        {
            get { return nestingplansheetweight; }
            set { nestingplansheetweight = value; }
        }

        public double NestingPlanTotalComponentWeight
        {
            get { return nestingplantotalcomponentweight; }
            set { nestingplantotalcomponentweight = value; }
        }

        public double NestingPlanWastage
        {
            get { return nestingplanwastage; }
            set { nestingplanwastage = value; }
        }

        public double NestingPlanWastagePercentage
        {
            get { return nestingplanwastagepercentage; }
            set { nestingplanwastagepercentage = value; }
        }

        public string NestingPlanFileReference
        {
            get { return nestingplanfilereference; }
            set { nestingplanfilereference = value; }
        }

        public string NestingPlanCMSID
        {
            get { return nestingplancmsid; }
            set { nestingplancmsid = value; }
        }

        public int PlanPreparedById
        {
            get { return planpreparedbyid; }
            set { planpreparedbyid = value; }
        }

        public string PlanPreparedByCode
        {
            get { return planpreparedbycode; }
            set { planpreparedbycode = value; }
        }

        public string PlanPreparedByName
        {
            get { return planpreparedbyname; }
            set { planpreparedbyname = value; }
        }

        public int PlanApprovedById
        {
            get { return planapprovedbyid; }
            set { planapprovedbyid = value; }
        }

        public string PlanApprovedByCode
        {
            get { return planapprovedbycode; }
            set { planapprovedbycode = value; }
        }

        public string PlanApprovedByName
        {
            get { return planapprovedbyname; }
            set { planapprovedbyname = value; }
        }

        public short NestingPlanNestingTime
        {
            get { return nestingplannestingtime; }
            set { nestingplannestingtime = value; }
        }

        public string NestingPlanRemarks
        {
            get { return nestingplanremarks; }
            set { nestingplanremarks = value; }
        }

        /// <summary>
        /// The initializer runs for each new instance, so every plan starts with its own empty list
        /// and Add works without a null check; the public setter can still replace it, including
        /// with null.
        /// </summary>
        public List<NestingPlanDetailDTO> NestingPlanDetailArray { get; set; } = new List<NestingPlanDetailDTO>();

        /// <summary>
        /// A plain stored double; this class does not read it from any stock source or refresh it.
        /// </summary>
        public double NestingPlanItemStock
        {
            get { return nestingplanitemstock; }
            set { nestingplanitemstock = value; }
        }

        /// <summary>
        /// A byte flag with no meaning defined here; any value from 0 to 255 is accepted.
        /// </summary>
        public byte UpdateNestingPlan
        {
            get { return updatenestingplan; }
            set { updatenestingplan = value; }
        }
        /// <summary>
        /// Set explicitly to 0, the same as the double default; unlike most members it has no
        /// private backing field declared in the class.
        /// </summary>
        public double NestingPlanRunLength { get; set; } = 0;

        public short NestingPlanSetUpTime
        {
            get { return nestingplansetuptime; }
            set { nestingplansetuptime = value; }
        }

        public short NestingPlanCycleTime
        {
            get { return nestingplancycletime; }
            set { nestingplancycletime = value; }
        }

        /// <summary>
        /// Status, version and source type are small integer codes (byte, short, byte) that this
        /// class does not interpret or restrict.
        /// </summary>
        public byte NestingPlanStatus
        {
            get { return nestingplanstatus; }
            set { nestingplanstatus = value; }
        }

        public short NestingPlanVersion
        {
            get { return nestingplanversion; }
            set { nestingplanversion = value; }
        }

        public byte NestingPlanSourceType
        {
            get { return nestingplansourcetype; }
            set { nestingplansourcetype = value; }
        }

        /// <summary>
        /// Created and modified each pair an id and a name with a DateTime; none is stamped
        /// automatically when other properties change, so nestingplanmodifiedon keeps its old value
        /// until set.
        /// </summary>
        public int NestingPlanCreatedById
        {
            get { return nestingplancreatedbyid; }
            set { nestingplancreatedbyid = value; }
        }

        public string NestingPlanCreatedByName
        {
            get { return nestingplancreatedbyname; }
            set { nestingplancreatedbyname = value; }
        }

        public System.DateTime NestingPlanCreatedOn
        {
            get { return nestingplancreatedon; }
            set { nestingplancreatedon = value; }
        }

        public int NestingPlanModifiedById
        {
            get { return nestingplanmodifiedbyid; }
            set { nestingplanmodifiedbyid = value; }
        }

        public string NestingPlanModifiedByName
        {
            get { return nestingplanmodifiedbyname; }
            set { nestingplanmodifiedbyname = value; }
        }

        public System.DateTime NestingPlanModifiedOn
        {
            get { return nestingplanmodifiedon; }
            set { nestingplanmodifiedon = value; }
        }

        #endregion
    }
}
