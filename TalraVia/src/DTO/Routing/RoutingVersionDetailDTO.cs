/*
 * Carries one detail row of a routing version: sequence and path data, the process, currency,
 * party branch and work center references, lead times and rates, output item and SKU, batch and
 * lot settings, parameter set, split settings, predecessor, remarks, rejection percentage and net
 * weight. It also holds the list of RoutingOperationDTO rows under it. Each property passes its
 * field straight through, with no validation or derived value. Field initializers give the
 * starting values other than 0 or null: -1 for the currency, lot type, parameter set and process
 * sheet ids, 1 for splits, empty strings for predecessor and remarks, and an empty operation list.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.Routing
{
    public class RoutingVersionDetailDTO
    {
        #region Private Variables
        private int routingversiondetailid;
        /// <summary>
        /// RoutingVersionId ties the row to its header, but adding this object to
        /// RoutingVersionDTO.RoutingVersionDetailArray does not set it; the caller copies the
        /// header id across.
        /// </summary>
        private int routingversionid;
        /// <summary>
        /// The serial number is a short. Nothing here sorts the owning list by it, so rows stay in
        /// the order the caller added them.
        /// </summary>
        private short routingversiondetailslno;
        /// <summary>
        /// Stage and step are free strings that start null; nothing here checks their content.
        /// </summary>
        private string routingversiondetailstage;
        private string routingversiondetailstep;
        /// <summary>
        /// Process id, code and name are set independently; changing ProcessId leaves the code and
        /// name as they were.
        /// </summary>
        private int processid;
        private string processcode;
        private string processname;
        /// <summary>
        /// ProcessRateType is a byte code separate from RoutingVersionDetailRateType below; neither
        /// is copied from the other.
        /// </summary>
        private byte processratetype;
        /// <summary>
        /// ProcCharges is a decimal while the rates are doubles. C# has no implicit conversion
        /// between the two, so combining them needs an explicit cast, for example
        /// (decimal)RoutingVersionDetailRate * ProcCharges.
        /// </summary>
        private decimal proccharges;
        /// <summary>
        /// Path serial number, path type and path string are stored side by side; the string is not
        /// parsed here.
        /// </summary>
        private short routingversiondetailpathslno;
        private byte routingversiondetailpathtype;
        private string routingversiondetailpath;
        /// <summary>
        /// The split or merge serial numbers are held as one string, not a list. This class neither
        /// parses nor validates it, so its format is fixed only by the code that writes and reads
        /// it.
        /// </summary>
        private string routingversiondetailsplitormergeslnos;
        /// <summary>
        /// Currency id starts at -1, unlike RoutingOperationDTO's currency id, which starts at 0.
        /// </summary>
        private int currencyid = -1;
        private string currencycode;
        private string currencyname;
        /// <summary>
        /// Party branch id, code and name, and the party id and name after them, are five separate
        /// fields; nothing here checks any link between branch and party.
        /// </summary>
        private int partybranchid;
        private string partybranchcode;
        private string partybranchname;
        private int partybranchpartybranchpartyid;
        private string partybranchpartybranchpartyname;
        /// <summary>
        /// Work center and its in-charge are likewise plain id and name fields; setting
        /// WorkCenterId does not update WorkCenterInchargeId.
        /// </summary>
        private int workcenterid;
        private string workcentercode;
        private string workcentername;
        private int workcenterinchargeid;
        private string workcenterinchargename;
        /// <summary>
        /// RatePerUOM id, code and name follow the same pattern and default to 0 and null.
        /// </summary>
        private int rateperuomid;
        private string rateperuomcode;
        private string rateperuomname;
        /// <summary>
        /// Location type is a byte code, accepted from 0 to 255 with no further check.
        /// </summary>
        private byte routingversiondetaillocationtype;
        /// <summary>
        /// The seven lead-time doubles are independent, and none is summed into
        /// RoutingVersionDetailManufacturingLeadTime here. After changing one component, a caller
        /// that relies on the total must update it itself.
        /// </summary>
        private double routingversiondetailpreprocessingleadtime;
        private double routingversiondetailfixedleadtime;
        private double routingversiondetailleadtimelotsize;
        private double routingversiondetailvariableleadtime;
        private double routingversiondetailprocessingleadtime;
        private double routingversiondetailpostprocessingleadtime;
        private double routingversiondetailmanufacturingleadtime;
        /// <summary>
        /// Lead-time unit stored as a byte. An int assigned to it needs a cast, and an int variable
        /// holding 300 cast unchecked stores 44.
        /// </summary>
        private byte routingversiondetailleadtimeuom;
        private byte routingversiondetailratetype;
        /// <summary>
        /// Standard rate and rate are separate doubles, each set on its own.
        /// </summary>
        private double routingversiondetailstandaredrate;
        private double routingversiondetailrate;
        /// <summary>
        /// Conversion starts at 0. Dividing a double by it gives infinity or NaN instead of
        /// throwing, so callers using it as a divisor must check for zero first.
        /// </summary>
        private double routingversiondetailconversion;
        private double routingversiondetailvariablequantity;
        /// <summary>
        /// Output item and output SKU ids start at 0, while LotTypeId and ParameterSetId start at
        /// -1, so the value before assignment differs field by field.
        /// </summary>
        private int outputitemid;
        private string outputitemcode;
        private string outputitemname;
        private int outputskuid;
        private string outputskucode;
        private string outputskuname;
        /// <summary>
        /// Batch type is a byte code stored as given.
        /// </summary>
        private byte routingversiondetailbatchtype;
        /// <summary>
        /// Lot type id starts at -1; its name starts null.
        /// </summary>
        private int lottypeid = -1;
        private string lottypename;
        /// <summary>
        /// ParameterSetId starts at -1 here but at 0 in RoutingOperationDTO, so code comparing ids
        /// across the two levels must allow for both starting values.
        /// </summary>
        private int parametersetid = -1;
        private string parametersetcode;
        private string parametersetname;
        /// <summary>
        /// The pack-details flag is set explicitly to 0, the same as the byte default.
        /// </summary>
        private byte routingversiondetailpackdetailsrequired = 0;
        /// <summary>
        /// The list is created per instance, so operations can be added to a new detail directly.
        /// It holds references, so an operation object added to two details is shared by both.
        /// </summary>
        private List<RoutingOperationDTO> routingoperationarray = new List<RoutingOperationDTO>();
        /// <summary>
        /// Process sheet id starts at -1, like the lot type and parameter set ids.
        /// </summary>
        private int processsheetid = -1;
        /// <summary>
        /// Splits start at 1 and minimum split duration at 0.0; the setters accept 0 splits or a
        /// negative duration without complaint.
        /// </summary>
        private byte routingversiondetailsplits = 1;
        private double routingversiondetailminimumsplitduration = 0.0;
        /// <summary>
        /// Predecessor and remarks start as empty strings rather than null, so reading them on a
        /// new instance needs no null check, but a caller can still set null.
        /// </summary>
        private string routingversiondetailpredecessor = "";
        private string routingversiondetailremarks = "";
        /// <summary>
        /// Rejection percentage is an int, so it cannot hold a fraction: assigning 2.75 needs a
        /// cast, which truncates it to 2. No 0 to 100 range is enforced.
        /// </summary>
        private int rejectionpercentage;
        /// <summary>
        /// Net weight is a plain double starting at 0, with no unit held alongside it in this
        /// class.
        /// </summary>
        private double routingversiondetailnetweight;


        #endregion Private Variables

        #region Public Variables
        public int RoutingVersionDetailId
        {
            get
            {
                return routingversiondetailid;
            }

            set
            {
                routingversiondetailid = value;
            }
        }

        public int RoutingVersionId
        {
            get
            {
                return routingversionid;
            }

            set
            {
                routingversionid = value;
            }
        }

        public short RoutingVersionDetailSlNo
        {
            get
            {
                return routingversiondetailslno;
            }

            set
            {
                routingversiondetailslno = value;
            }
        }

        public string RoutingVersionDetailStage
        {
            get
            {
                return routingversiondetailstage;
            }

            set
            {
                routingversiondetailstage = value;
            }
        }

        public string RoutingVersionDetailStep
        {
            get
            {
                return routingversiondetailstep;
            }

            set
            {
                routingversiondetailstep = value;
            }
        }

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

        public byte ProcessRateType
        {
            get
            {
                return processratetype;
            }

            set
            {
                processratetype = value;
            }
        }

        /// <summary>
        /// Returns the decimal as stored; no rounding is applied on get or set.
        /// </summary>
        public decimal ProcCharges
        {
            get
            {
                return proccharges;
            }

            set
            {
                proccharges = value;
            }
        }

        public short RoutingVersionDetailPathSlNo
        {
            get
            {
                return routingversiondetailpathslno;
            }

            set
            {
                routingversiondetailpathslno = value;
            }
        }

        public byte RoutingVersionDetailPathType
        {
            get
            {
                return routingversiondetailpathtype;
            }

            set
            {
                routingversiondetailpathtype = value;
            }
        }

        public string RoutingVersionDetailPath
        {
            get
            {
                return routingversiondetailpath;
            }

            set
            {
                routingversiondetailpath = value;
            }
        }

        /// <summary>
        /// The setter stores the string as given, including null or an empty string; no parsing
        /// happens.
        /// </summary>
        public string RoutingVersionDetailSplitOrMergeSlNos
        {
            get
            {
                return routingversiondetailsplitormergeslnos;
            }

            set
            {
                routingversiondetailsplitormergeslnos = value;
            }
        }
        public int CurrencyId
        {
            get
            {
                return currencyid;
            }

            set
            {
                currencyid = value;
            }
        }

        public string CurrencyCode
        {
            get
            {
                return currencycode;
            }

            set
            {
                currencycode = value;
            }
        }

        public string CurrencyName
        {
            get
            {
                return currencyname;
            }

            set
            {
                currencyname = value;
            }
        }

        public int PartyBranchId
        {
            get
            {
                return partybranchid;
            }

            set
            {
                partybranchid = value;
            }
        }

        public string PartyBranchCode
        {
            get
            {
                return partybranchcode;
            }

            set
            {
                partybranchcode = value;
            }
        }

        public string PartyBranchName
        {
            get
            {
                return partybranchname;
            }

            set
            {
                partybranchname = value;
            }
        }

        public int PartyBranchPartyBranchPartyId
        {
            get
            {
                return partybranchpartybranchpartyid;
            }

            set
            {
                partybranchpartybranchpartyid = value;
            }
        }

        public string PartyBranchPartyBranchPartyName
        {
            get
            {
                return partybranchpartybranchpartyname;
            }

            set
            {
                partybranchpartybranchpartyname = value;
            }
        }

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

        public string WorkCenterName
        {
            get
            {
                return workcentername;
            }

            set
            {
                workcentername = value;
            }
        }

        public int WorkCenterInchargeId
        {
            get
            {
                return workcenterinchargeid;
            }

            set
            {
                workcenterinchargeid = value;
            }
        }

        public string WorkCenterInchargeName
        {
            get
            {
                return workcenterinchargename;
            }

            set
            {
                workcenterinchargename = value;
            }
        }

        public int RatePerUOMId
        {
            get
            {
                return rateperuomid;
            }

            set
            {
                rateperuomid = value;
            }
        }

        public string RatePerUOMCode
        {
            get
            {
                return rateperuomcode;
            }

            set
            {
                rateperuomcode = value;
            }
        }

        public string RatePerUOMName
        {
            get
            {
                return rateperuomname;
            }

            set
            {
                rateperuomname = value;
            }
        }

        public byte RoutingVersionDetailLocationType
        {
            get
            {
                return routingversiondetaillocationtype;
            }

            set
            {
                routingversiondetaillocationtype = value;
            }
        }

        public double RoutingVersionDetailPreProcessingLeadTime
        {
            get
            {
                return routingversiondetailpreprocessingleadtime;
            }

            set
            {
                routingversiondetailpreprocessingleadtime = value;
            }
        }

        public double RoutingVersionDetailFixedLeadTime
        {
            get
            {
                return routingversiondetailfixedleadtime;
            }

            set
            {
                routingversiondetailfixedleadtime = value;
            }
        }

        public double RoutingVersionDetailLeadTimeLotSize
        {
            get
            {
                return routingversiondetailleadtimelotsize;
            }

            set
            {
                routingversiondetailleadtimelotsize = value;
            }
        }

        public double RoutingVersionDetailVariableLeadTime
        {
            get
            {
                return routingversiondetailvariableleadtime;
            }

            set
            {
                routingversiondetailvariableleadtime = value;
            }
        }

        public double RoutingVersionDetailProcessingLeadTime
        {
            get
            {
                return routingversiondetailprocessingleadtime;
            }

            set
            {
                routingversiondetailprocessingleadtime = value;
            }
        }

        public double RoutingVersionDetailPostProcessingLeadTime
        {
            get
            {
                return routingversiondetailpostprocessingleadtime;
            }

            set
            {
                routingversiondetailpostprocessingleadtime = value;
            }
        }

        public double RoutingVersionDetailManufacturingLeadTime
        {
            get
            {
                return routingversiondetailmanufacturingleadtime;
            }

            set
            {
                routingversiondetailmanufacturingleadtime = value;
            }
        }

        public byte RoutingVersionDetailLeadTimeUOM
        {
            get
            {
                return routingversiondetailleadtimeuom;
            }

            set
            {
                routingversiondetailleadtimeuom = value;
            }
        }

        public byte RoutingVersionDetailRateType
        {
            get
            {
                return routingversiondetailratetype;
            }

            set
            {
                routingversiondetailratetype = value;
            }
        }

        public double RoutingVersionDetailStandaredRate
        {
            get
            {
                return routingversiondetailstandaredrate;
            }

            set
            {
                routingversiondetailstandaredrate = value;
            }
        }

        public double RoutingVersionDetailRate
        {
            get
            {
                return routingversiondetailrate;
            }

            set
            {
                routingversiondetailrate = value;
            }
        }

        public double RoutingVersionDetailConversion
        {
            get
            {
                return routingversiondetailconversion;
            }

            set
            {
                routingversiondetailconversion = value;
            }
        }

        public double RoutingVersionDetailVariableQuantity
        {
            get
            {
                return routingversiondetailvariablequantity;
            }

            set
            {
                routingversiondetailvariablequantity = value;
            }
        }

        public int OutputItemId
        {
            get
            {
                return outputitemid;
            }

            set
            {
                outputitemid = value;
            }
        }

        public string OutputItemCode
        {
            get
            {
                return outputitemcode;
            }

            set
            {
                outputitemcode = value;
            }
        }

        public string OutputItemName
        {
            get
            {
                return outputitemname;
            }

            set
            {
                outputitemname = value;
            }
        }

        public int OutputSKUId
        {
            get
            {
                return outputskuid;
            }

            set
            {
                outputskuid = value;
            }
        }

        public string OutputSKUCode
        {
            get
            {
                return outputskucode;
            }

            set
            {
                outputskucode = value;
            }
        }

        public string OutputSKUName
        {
            get
            {
                return outputskuname;
            }

            set
            {
                outputskuname = value;
            }
        }

        public byte RoutingVersionDetailBatchType
        {
            get
            {
                return routingversiondetailbatchtype;
            }

            set
            {
                routingversiondetailbatchtype = value;
            }
        }
        public int LotTypeId
        {
            get
            {
                return lottypeid;
            }

            set
            {
                lottypeid = value;
            }
        }

        public string LotTypeName
        {
            get
            {
                return lottypename;
            }

            set
            {
                lottypename = value;
            }
        }

        public int ParameterSetId
        {
            get
            {
                return parametersetid;
            }

            set
            {
                parametersetid = value;
            }
        }

        public string ParameterSetCode
        {
            get
            {
                return parametersetcode;
            }

            set
            {
                parametersetcode = value;
            }
        }

        public string ParameterSetName
        {
            get
            {
                return parametersetname;
            }

            set
            {
                parametersetname = value;
            }
        }

        public byte RoutingVersionDetailPackDetailsRequired
        {
            get
            {
                return routingversiondetailpackdetailsrequired;
            }

            set
            {
                routingversiondetailpackdetailsrequired = value;
            }
        }

        /// <summary>
        /// The getter returns the live list, so callers adding operations through it change this
        /// detail. The setter swaps the reference without copying and accepts null, after which the
        /// getter returns null and a caller's Add throws NullReferenceException.
        /// </summary>
        public List<RoutingOperationDTO> RoutingOperationArray
        {
            get
            {
                return routingoperationarray;
            }

            set
            {
                routingoperationarray = value;
            }
        }

        public int ProcessSheetId
        {
            get
            {
                return processsheetid;
            }

            set
            {
                processsheetid = value;
            }
        }
        /// <summary>
        /// Passes the double through with no conversion or rounding.
        /// </summary>
        public double RoutingVersionDetailNetWeight
        {
            get
            {
                return routingversiondetailnetweight;
            }

            set
            {
                routingversiondetailnetweight = value;
            }
        }
        /// <summary>
        /// Auto-implemented and virtual, unlike the field-backed members around it, so a derived
        /// class can override it. It starts at 0 and is independent of every other quantity here.
        /// </summary>
        public virtual double StockPositionUnLinkedWIPGoodQuantity { get; set; }
        /// <summary>
        /// Same form as the good quantity above: a virtual auto-property starting at 0, and not
        /// summed with it anywhere in this class.
        /// </summary>
        public virtual double StockPositionUnLinkedWIPReworkQuantity { get; set; }
        /// <summary>
        /// Splits is a byte, so an int above 255 must be cast and wraps; the default of 1 comes
        /// from the field initializer.
        /// </summary>
        public byte RoutingVersionDetailSplits
        {
            get
            {
                return routingversiondetailsplits;
            }

            set
            {
                routingversiondetailsplits = value;
            }
        }

        public double RoutingVersionDetailMinimumSplitDuration
        {
            get
            {
                return routingversiondetailminimumsplitduration;
            }

            set
            {
                routingversiondetailminimumsplitduration = value;
            }
        }

        /// <summary>
        /// Predecessor is a free string; nothing here parses it or checks it against other rows.
        /// </summary>
        public string RoutingVersionDetailPredecessor
        {
            get
            {
                return routingversiondetailpredecessor;
            }

            set
            {
                routingversiondetailpredecessor = value;
            }
        }

        public string RoutingVersionDetailRemarks
        {
            get
            {
                return routingversiondetailremarks;
            }

            set
            {
                routingversiondetailremarks = value;
            }
        }
        /// <summary>
        /// An integer percentage stored without a range check, so values such as 150 or -5 are kept
        /// as given.
        /// </summary>
        public int RejectionPercentage
        {
            get
            {
                return rejectionpercentage;
            }

            set
            {
                rejectionpercentage = value;
            }
        }
        #endregion
    }
}
