/*
 * Declares three unrelated row shapes used for reporting: a work order status row that also
 * inherits members from ReportPaginationDTO, an indent reference row, and a charges row. None of
 * the three refers to another. Each property declared here only reads or writes its own private
 * field, so no value is computed, checked or kept in step with another. Quantities in the status
 * row are decimal, while the charge amounts and rates in the charges row are double, so sums over
 * charge rows can show binary rounding such as 0.1 + 0.2 giving 0.30000000000000004.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMReports
{
    /// <summary>
    /// Inherits ReportPaginationDTO, so each status row also carries that base type's members.
    /// </summary>
    public class WorkOrderStatusReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// The NoofWorkOrder through NoofPartybranch counts are ints filled by whoever produces the
        /// row; the class never counts anything itself, and each reads 0 until set.
        /// </summary>
        private int noofworkorder;
        public int NoofWorkOrder
            {
            get
            {
                return noofworkorder;
            }
            set
            {
                noofworkorder = value;
            }
        }
        private int noofworkorderprocess;
        public int NoofWorkOrderProcess
            {
            get
            {
                return noofworkorderprocess;
            }
            set
            {
                noofworkorderprocess = value;
            }
        }
        private int noofitems;
        public int NoofItems
            {
            get
            {
                return noofitems;
            }
            set
            {
                noofitems = value;
            }
        }
        private int noofprocess;
        public int NoofProcess
            {
            get
            {
                return noofprocess;
            }
            set
            {
                noofprocess = value;
            }
        }
        private int noofworkcenter;
        public int NoofWorkcenter
            {
            get
            {
                return noofworkcenter;
            }
            set
            {
                noofworkcenter = value;
            }
        }
        private int noofpartybranch;
        public int NoofPartybranch
            {
            get
            {
                return noofpartybranch;
            }
            set
            {
                noofpartybranch = value;
            }
        }
        /// <summary>
        /// OriginalPlanned and Planned are independent decimals, so revising Planned leaves
        /// OriginalPlanned as it was.
        /// </summary>
        private decimal originalplanned;
        public decimal OriginalPlanned
            {
            get
            {
                return originalplanned;
            }
            set
            {
                originalplanned = value;
            }
        }
        private decimal planned;
        public decimal Planned
            {
            get
            {
                return planned;
            }
            set
            {
                planned = value;
            }
        }
        /// <summary>
        /// Produced and RejectedQuantity are stored apart, and neither is subtracted from the other
        /// here.
        /// </summary>
        private decimal produced;
        public decimal Produced
            {
            get
            {
                return produced;
            }
            set
            {
                produced = value;
            }
        }
        private decimal rejectedquantity;
        public decimal RejectedQuantity
            {
            get
            {
                return rejectedquantity;
            }
            set
            {
                rejectedquantity = value;
            }
        }
        /// <summary>
        /// Not derived: with Planned 100 and Produced 60 this reads 0 until assigned, and a stored
        /// 40 stays 40 if Produced later changes.
        /// </summary>
        private decimal pendingorderquantity;
        public decimal PendingOrderQuantity
            {
            get
            {
                return pendingorderquantity;
            }
            set
            {
                pendingorderquantity = value;
            }
        }
        /// <summary>
        /// WIPStock, InProcessQuantity and ReworkQuantity are three separate figures with no
        /// relation enforced between them.
        /// </summary>
        private decimal wipstock;
        public decimal WIPStock
            {
            get
            {
                return wipstock;
            }
            set
            {
                wipstock = value;
            }
        }
        private decimal inprocessquantity;
        public decimal InProcessQuantity
            {
            get
            {
                return inprocessquantity;
            }
            set
            {
                inprocessquantity = value;
            }
        }
        private decimal reworkquantity;
        public decimal ReworkQuantity
            {
            get
            {
                return reworkquantity;
            }
            set
            {
                reworkquantity = value;
            }
        }
        /// <summary>
        /// The item id, code and name are set one at a time and never cross-checked.
        /// </summary>
        private int itemid;
        public int ItemId
            {
            get
            {
                return itemid;
            }
            set
            {
                itemid = value;
            }
        }
        private string itemcode;
        public string ItemCode
            {
            get
            {
                return itemcode;
            }
            set
            {
                itemcode = value;
            }
        }
        private string itemname;
        public string ItemName
            {
            get
            {
                return itemname;
            }
            set
            {
                itemname = value;
            }
        }
        /// <summary>
        /// A byte holds only 0 to 255; an explicit cast of 256 in an unchecked context gives 0, and
        /// no negative level can be stored.
        /// </summary>
        private byte lowestlevelinbom;
        public byte LowestLevelInBOM
            {
            get
            {
                return lowestlevelinbom;
            }
            set
            {
                lowestlevelinbom = value;
            }
        }
        /// <summary>
        /// The process and work centre groups follow the same id, code and name pattern, with each
        /// value independent of the others.
        /// </summary>
        private int processid;
        public int ProcessId
            {
            get
            {
                return processid;
            }
            set
            {
                processid = value;
            }
        }
        private string processcode;
        public string ProcessCode
            {
            get
            {
                return processcode;
            }
            set
            {
                processcode = value;
            }
        }
        private string processname;
        public string ProcessName
            {
            get
            {
                return processname;
            }
            set
            {
                processname = value;
            }
        }
        private int workcenterid;
        public int WorkCenterId
            {
            get
            {
                return workcenterid;
            }
            set
            {
                workcenterid = value;
            }
        }
        private string workcentercode;
        public string WorkCenterCode
            {
            get
            {
                return workcentercode;
            }
            set
            {
                workcentercode = value;
            }
        }
        private string workcenetrname;
        public string WorkCenetrName
            {
            get
            {
                return workcenetrname;
            }
            set
            {
                workcenetrname = value;
            }
        }
        /// <summary>
        /// The party id, code and name read 0 and null when the row has no party assigned.
        /// </summary>
        private int partyid;
        public int PartyId
            {
            get
            {
                return partyid;
            }
            set
            {
                partyid = value;
            }
        }
        private string partycode;
        public string PartyCode
            {
            get
            {
                return partycode;
            }
            set
            {
                partycode = value;
            }
        }
        private string partyname;
        public string PartyName
            {
            get
            {
                return partyname;
            }
            set
            {
                partyname = value;
            }
        }
        /// <summary>
        /// CombineIndentId, IndentNumber and CombineIndentNumber are separate fields, so an indent
        /// number may be present while the combined id reads 0.
        /// </summary>
        private int combineindentid;
        public int CombineIndentId
            {
            get
            {
                return combineindentid;
            }
            set
            {
                combineindentid = value;
            }
        }
        private string indentnumber;
        public string IndentNumber
            {
            get
            {
                return indentnumber;
            }
            set
            {
                indentnumber = value;
            }
        }
        private string combineindentnumber;
        public string CombineIndentNumber
            {
            get
            {
                return combineindentnumber;
            }
            set
            {
                combineindentnumber = value;
            }
        }
        /// <summary>
        /// An unset DateTime reads as DateTime.MinValue, so test for that value rather than null.
        /// </summary>
        private DateTime indentdate;
        public DateTime IndentDate
            {
            get
            {
                return indentdate;
            }
            set
            {
                indentdate = value;
            }
        }
        /// <summary>
        /// Status and ReleaseStatus are free text with no enum behind them, so comparisons depend
        /// on exact spelling and case unless a caller chooses otherwise.
        /// </summary>
        private string status;
        public string Status
            {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }
        private string releasestatus;
        public string ReleaseStatus
            {
            get
            {
                return releasestatus;
            }
            set
            {
                releasestatus = value;
            }
        }
        /// <summary>
        /// No check keeps StartDate on or before EndDate.
        /// </summary>
        private DateTime startdate;
        public DateTime StartDate
            {
            get
            {
                return startdate;
            }
            set
            {
                startdate = value;
            }
        }
        private DateTime enddate;
        public DateTime EndDate
            {
            get
            {
                return enddate;
            }
            set
            {
                enddate = value;
            }
        }
        /// <summary>
        /// BOMCode, BOMName and RoutingCode are plain strings that this class does not relate to
        /// the item fields.
        /// </summary>
        private string bomcode;
        public string BOMCode
            {
            get
            {
                return bomcode;
            }
            set
            {
                bomcode = value;
            }
        }
        private string bomname;
        public string BOMName
            {
            get
            {
                return bomname;
            }
            set
            {
                bomname = value;
            }
        }
        private string routingcode;
        public string RoutingCode
            {
            get
            {
                return routingcode;
            }
            set
            {
                routingcode = value;
            }
        }
        private string allocationname;
        public string AllocationName
            {
            get
            {
                return allocationname;
            }
            set
            {
                allocationname = value;
            }
        }
    }
    /// <summary>
    /// A small standalone row that ties a head id, number and date to a fabric id and name; it
    /// shares no members with the classes around it.
    /// </summary>
    public class IndentReferenceDTO
    {
        private int mmheadid;
        public int MMHeadId
        {
            get
            {
                return mmheadid;
            }
            set
            {
                mmheadid = value;
            }
        }
        private string mmheadnumber;
        public string MMHeadNumber
        {
            get
            {
                return mmheadnumber;
            }
            set
            {
                mmheadnumber = value;
            }
        }
        /// <summary>
        /// Defaults to DateTime.MinValue when not set.
        /// </summary>
        private DateTime mmheaddate;
        public DateTime MMHeadDate
        {
            get
            {
                return mmheaddate;
            }
            set
            {
                mmheaddate = value;
            }
        }
        /// <summary>
        /// FabricId and FabricName are independent, so the name can remain null while the id is
        /// set.
        /// </summary>
        private int fabricid;
        public int FabricId
        {
            get
            {
                return fabricid;
            }
            set
            {
                fabricid = value;
            }
        }
        private string fabricname;
        public string FabricName
        {
            get
            {
                return fabricname;
            }
            set
            {
                fabricname = value;
            }
        }
    }
    /// <summary>
    /// Each instance is one charge line, combining the values computed for a document with the
    /// settings of the charge detail and formula it came from, plus currency and account ids. Each
    /// property only reads or writes its own field, so every calculated amount here must be set by
    /// whoever produces the row.
    /// </summary>
    public class MMChargesReportDTO
    {
        private int mmchargesreportid;
        public int MMChargesReportId
        {
            get { return mmchargesreportid; }
            set { mmchargesreportid = value; }
        }
        private int mmchargesreportdocumentid;
        public int MMChargesReportDocumentId
        {
            get { return mmchargesreportdocumentid; }
            set { mmchargesreportdocumentid = value; }
        }
        private int mmchargesreportdocumentdetailid;
        public int MMChargesReportDocumentDetailId
        {
            get { return mmchargesreportdocumentdetailid; }
            set { mmchargesreportdocumentdetailid = value; }
        }
        /// <summary>
        /// MMChargesReportSlNo is a short while ChargeDetailSlNo is an int, so assigning the int to
        /// the short needs a cast, and a value above 32767 wraps in an unchecked context.
        /// </summary>
        private short mmchargesreportslno;
        public short MMChargesReportSlNo
        {
            get { return mmchargesreportslno; }
            set { mmchargesreportslno = value; }
        }
        private int formulaid;
        public int FormulaId
        {
            get { return formulaid; }
            set { formulaid = value; }
        }
        private string formulacode;
        public string FormulaCode
        {
            get { return formulacode; }
            set { formulacode = value; }
        }
        private string formulaname;
        public string FormulaName
        {
            get { return formulaname; }
            set { formulaname = value; }
        }
        /// <summary>
        /// The formula expression is held as text only; nothing in this class parses or evaluates
        /// it.
        /// </summary>
        private string formulaexpression;
        public string FormulaExpression
        {
            get { return formulaexpression; }
            set { formulaexpression = value; }
        }
        private string formulaeprintingname;
        public string FormulaPrintingName
        {
            get { return formulaeprintingname; }
            set { formulaeprintingname = value; }
        }
        /// <summary>
        /// The input, base and calculated values are doubles, so binary rounding applies: 0.1 plus
        /// 0.2 stores as 0.30000000000000004.
        /// </summary>
        private double mmchargesreportinputvalue;
        public double MMChargesReportInputValue
        {
            get { return mmchargesreportinputvalue; }
            set { mmchargesreportinputvalue = value; }
        }
        /// <summary>
        /// The input type is a byte, limited to 0 to 255, with no enum restricting which codes are
        /// valid.
        /// </summary>
        private byte mmchargesreportinputtype;
        public byte MMChargesReportInputType
        {
            get { return mmchargesreportinputtype; }
            set { mmchargesreportinputtype = value; }
        }
        private double mmchargesreportcalculatedon;
        public double MMChargesReportCalculatedOn
        {
            get { return mmchargesreportcalculatedon; }
            set { mmchargesreportcalculatedon = value; }
        }
        private double mmchargesreportcalculatedvalue;
        public double MMChargesReportCalculatedValue
        {
            get { return mmchargesreportcalculatedvalue; }
            set { mmchargesreportcalculatedvalue = value; }
        }
        /// <summary>
        /// AmountPlus and AmountMinus are kept as two fields, and no net amount is formed from them
        /// here.
        /// </summary>
        private double mmchargesreportamountplus;
        public double MMChargesReportAmountPlus
        {
            get { return mmchargesreportamountplus; }
            set { mmchargesreportamountplus = value; }
        }
        private double mmchargesreportamountminus;
        public double MMChargesReportAmountMinus
        {
            get { return mmchargesreportamountminus; }
            set { mmchargesreportamountminus = value; }
        }
        private int chargedetailid;
        public int ChargeDetailId
        {
            get { return chargedetailid; }
            set { chargedetailid = value; }
        }
        private int chargedetailchargeid;
        public int ChargeDetailChargeId
        {
            get { return chargedetailchargeid; }
            set { chargedetailchargeid = value; }
        }
        private int chargedetailslno;
        public int ChargeDetailSlNo
        {
            get { return chargedetailslno; }
            set { chargedetailslno = value; }
        }
        private string chargedetailsection;
        public string ChargeDetailSection
        {
            get { return chargedetailsection; }
            set { chargedetailsection = value; }
        }
        private int chargedetailchargeelementid;
        public int ChargeDetailChargeElementId
        {
            get { return chargedetailchargeelementid; }
            set { chargedetailchargeelementid = value; }
        }
        private string chargedetailchargeelementcode;
        public string ChargeDetailChargeElementCode
        {
            get { return chargedetailchargeelementcode; }
            set { chargedetailchargeelementcode = value; }
        }
        private string chargedetailchargeelementname;
        public string ChargeDetailChargeElementName
        {
            get { return chargedetailchargeelementname; }
            set { chargedetailchargeelementname = value; }
        }
        private string chargedetailchargeelementnature;
        public string ChargeDetailChargeElementNature
        {
            get { return chargedetailchargeelementnature; }
            set { chargedetailchargeelementnature = value; }
        }
        private int chargedetailformulaid;
        public int ChargeDetailFormulaId
        {
            get { return chargedetailformulaid; }
            set { chargedetailformulaid = value; }
        }
        /// <summary>
        /// The operation type and the two include values are doubles, so fractional values are kept
        /// rather than rejected.
        /// </summary>
        private double chargedetailoperationtype;
        public double ChargeDetailOperationType
        {
            get { return chargedetailoperationtype; }
            set { chargedetailoperationtype = value; }
        }
        private string chargedetailchargenature;
        public string ChargeDetailChargeNature
        {
            get { return chargedetailchargenature; }
            set { chargedetailchargenature = value; }
        }
        private double chargedetailincludeincost;
        public double ChargeDetailIncludeInCost
        {
            get { return chargedetailincludeincost; }
            set { chargedetailincludeincost = value; }
        }
        private double chargedetailincludeinrealisation;
        public double ChargeDetailIncludeInRealisation
        {
            get { return chargedetailincludeinrealisation; }
            set { chargedetailincludeinrealisation = value; }
        }
        private byte chargedetailinputvaluetype;
        public byte ChargeDetailInputValueType
        {
            get { return chargedetailinputvaluetype; }
            set { chargedetailinputvaluetype = value; }
        }
        private byte chargedetailinputtype;
        public byte ChargeDetailInputType
        {
            get { return chargedetailinputtype; }
            set { chargedetailinputtype = value; }
        }
        private double chargedetaildefaultinputvalue;
        public double ChargeDetailDefaultInputValue
        {
            get { return chargedetaildefaultinputvalue; }
            set { chargedetaildefaultinputvalue = value; }
        }
        /// <summary>
        /// The default minimum and maximum are stored, not applied: an input value of 50 with a
        /// maximum of 10 is accepted unchanged.
        /// </summary>
        private double chargedetaildefaultminimumvalue;
        public double ChargeDetailDefaultMinimumValue
        {
            get { return chargedetaildefaultminimumvalue; }
            set { chargedetaildefaultminimumvalue = value; }
        }
        private double chargedetaildefaultmaximumvalue;
        public double ChargeDetailDefaultMaximumValue
        {
            get { return chargedetaildefaultmaximumvalue; }
            set { chargedetaildefaultmaximumvalue = value; }
        }
        private string chargedetailinputdatafieldtype;
        public string ChargeDetailInputDataFieldType
        {
            get { return chargedetailinputdatafieldtype; }
            set { chargedetailinputdatafieldtype = value; }
        }
        private int currencyid;
        public int CurrencyId
        {
            get { return currencyid; }
            set { currencyid = value; }
        }
        private string currencycode;
        public string CurrencyCode
        {
            get { return currencycode; }
            set { currencycode = value; }
        }
        private string currencyname;
        public string CurrencyName
        {
            get { return currencyname; }
            set { currencyname = value; }
        }
        /// <summary>
        /// Not derived from the calculated value and the conversion: with a calculated value of 100
        /// and a conversion of 2, FCCalculatedValue still reads 0 until assigned.
        /// </summary>
        private double mmchargesreportcurrencyconversion;
        public double MMChargesReportCurrencyConversion
        {
            get { return mmchargesreportcurrencyconversion; }
            set { mmchargesreportcurrencyconversion = value; }
        }
        private double mmchargesreportfccalculatedvalue;
        public double MMChargesReportFCCalculatedValue
        {
            get { return mmchargesreportfccalculatedvalue; }
            set { mmchargesreportfccalculatedvalue = value; }
        }
        /// <summary>
        /// The party and contra account ids default to 0, which cannot be told apart from a stored
        /// 0.
        /// </summary>
        private int partyaccountid;
        public int PartyAccountId
        {
            get { return partyaccountid; }
            set { partyaccountid = value; }
        }
        private int contraaccountid;
        public int ContraAccountId
        {
            get { return contraaccountid; }
            set { contraaccountid = value; }
        }


    }
}
