using System;

namespace TalraVia.Poco
{ 
    /// <summary>
    /// Defines the <see cref="WarpingProduction"/>.
    /// </summary>
    [Serializable]
    public class WarpingProduction : Evrenia.DevadminDAL.Poco.GB4Transaction
    {
        /// <summary>
        /// All members are virtual and every field has a plain getter and setter, so a proxying
        /// mapper can override them; a new property that is not virtual breaks that pattern.
        /// </summary>
        private int id;

        /// <summary>
        /// DateTime is a value type, so an unset date reads as DateTime.MinValue rather than null.
        /// </summary>
        private DateTime date;

        private Evrenia.AdminDAL.Poco.OrganizationUnit ou;

        private Evrenia.AdminDAL.Poco.BIZTransactionType biztransactiontype;

        private String number;

        private String referencenumber;

        private DateTime referencedate;

        private WorkCenter workcenter;

        private Process process;

        private Store store;

        /// <summary>
        /// Held as Int32 although the name reads like a flag; only the stored number matters, and
        /// no range is checked here.
        /// </summary>
        private Int32 issizing;

        /// <summary>
        /// Byte code, 0 to 255, stored as given with no check.
        /// </summary>
        private Byte warptype;

        private Shift shift;

        private Machine machine;

        /// <summary>
        /// Byte code, unchecked, kept apart from the IndentDetail reference it sits beside.
        /// </summary>
        private Byte linktype;

        private IndentDetail indentdetail;

        /// <summary>
        /// The beam's type is a MachineType, and the beam itself is held as a Machine below.
        /// </summary>
        private MachineType beamtype;

        private Machine beam;

        /// <summary>
        /// A plain id, not a reference, so nothing here ties it to a loaded object.
        /// </summary>
        private Int32 beamlotid;

        private String beamstickernumber;

        /// <summary>
        /// Int16, so values above 32767 cannot be held.
        /// </summary>
        private Int16 conerunout;

        /// <summary>
        /// Input and output quantities are independent doubles; nothing here keeps them consistent
        /// with each other.
        /// </summary>
        private Double inputquantity;

        private Double outputqty;

        private Double weight;

        private Double beamwidth;

        private Double breakage;

        /// <summary>
        /// Stored, not derived from Breakage here, so whoever sets Breakage must also set this.
        /// </summary>
        private Double breakagepermillion;

        /// <summary>
        /// FromDate and ToDate are not checked for order.
        /// </summary>
        private DateTime fromdate;

        private DateTime todate;

        private String remarks;

        public WarpingProduction() { }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        public virtual Int32 Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets or sets the Date.
        /// </summary>
        public virtual DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        /// <summary>
        /// Gets or sets the OU.
        /// </summary>
        public virtual Evrenia.AdminDAL.Poco.OrganizationUnit OU
        {
            get { return ou; }
            set { ou = value; }
        }

        /// <summary>
        /// Gets or sets the BizTransactionType.
        /// </summary>
        public virtual Evrenia.AdminDAL.Poco.BIZTransactionType BizTransactionType
        {
            get { return biztransactiontype; }
            set { biztransactiontype = value; }
        }

        /// <summary>
        /// Gets or sets the Number.
        /// </summary>
        public virtual String Number
        {
            get { return number; }
            set { number = value; }
        }

        /// <summary>
        /// Gets or sets the ReferenceNumber.
        /// </summary>
        public virtual String ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        /// <summary>
        /// Gets or sets the ReferenceDate.
        /// </summary>
        public virtual DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

        /// <summary>
        /// Gets or sets the WorkCenter.
        /// </summary>
        public virtual WorkCenter WorkCenter
        {
            get { return workcenter; }
            set { workcenter = value; }
        }

        /// <summary>
        /// Gets or sets the Process.
        /// </summary>
        public virtual Process Process
        {
            get { return process; }
            set { process = value; }
        }

        /// <summary>
        /// Gets or sets the Store.
        /// </summary>
        public virtual Store Store
        {
            get { return store; }
            set { store = value; }
        }

        /// <summary>
        /// Gets or sets the IsSizing.
        /// </summary>
        public virtual Int32 IsSizing
        {
            get { return issizing; }
            set { issizing = value; }
        }

        /// <summary>
        /// Gets or sets the WarpType.
        /// </summary>
        public virtual Byte WarpType
        {
            get { return warptype; }
            set { warptype = value; }
        }

        /// <summary>
        /// Gets or sets the Shift.
        /// </summary>
        public virtual Shift Shift
        {
            get { return shift; }
            set { shift = value; }
        }

        /// <summary>
        /// Gets or sets the Machine.
        /// </summary>
        public virtual Machine Machine
        {
            get { return machine; }
            set { machine = value; }
        }

        /// <summary>
        /// Gets or sets the LinkType.
        /// </summary>
        public virtual Byte LinkType
        {
            get { return linktype; }
            set { linktype = value; }
        }

        /// <summary>
        /// Gets or sets the IndentDetail.
        /// </summary>
        public virtual IndentDetail IndentDetail
        {
            get { return indentdetail; }
            set { indentdetail = value; }
        }

        /// <summary>
        /// Gets or sets the BeamType.
        /// </summary>
        public virtual MachineType BeamType
        {
            get { return beamtype; }
            set { beamtype = value; }
        }

        /// <summary>
        /// Gets or sets the Beam.
        /// </summary>
        public virtual Machine Beam
        {
            get { return beam; }
            set { beam = value; }
        }

        /// <summary>
        /// Gets or sets the BeamLotId.
        /// </summary>
        public virtual Int32 BeamLotId
        {
            get { return beamlotid; }
            set { beamlotid = value; }
        }

        /// <summary>
        /// Gets or sets the BeamStickerNumber.
        /// </summary>
        public virtual String BeamStickerNumber
        {
            get { return beamstickernumber; }
            set { beamstickernumber = value; }
        }

        /// <summary>
        /// Gets or sets the ConeRunOut.
        /// </summary>
        public virtual Int16 ConeRunOut
        {
            get { return conerunout; }
            set { conerunout = value; }
        }

        /// <summary>
        /// Gets or sets the InputQuantity.
        /// </summary>
        public virtual Double InputQuantity
        {
            get { return inputquantity; }
            set { inputquantity = value; }
        }

        /// <summary>
        /// Gets or sets the OutputQty.
        /// </summary>
        public virtual Double OutputQty
        {
            get { return outputqty; }
            set { outputqty = value; }
        }

        /// <summary>
        /// Gets or sets the Weight.
        /// </summary>
        public virtual Double Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        /// <summary>
        /// Gets or sets the BeamWidth.
        /// </summary>
        public virtual Double BeamWidth
        {
            get { return beamwidth; }
            set { beamwidth = value; }
        }

        /// <summary>
        /// Gets or sets the Breakage.
        /// </summary>
        public virtual Double Breakage
        {
            get { return breakage; }
            set { breakage = value; }
        }

        /// <summary>
        /// Gets or sets the BreakagePerMillion.
        /// </summary>
        public virtual Double BreakagePerMillion
        {
            get { return breakagepermillion; }
            set { breakagepermillion = value; }
        }

        /// <summary>
        /// Gets or sets the FromDate.
        /// </summary>
        public virtual DateTime FromDate
        {
            get { return fromdate; }
            set { fromdate = value; }
        }

        /// <summary>
        /// Gets or sets the ToDate.
        /// </summary>
        public virtual DateTime ToDate
        {
            get { return todate; }
            set { todate = value; }
        }

        /// <summary>
        /// Gets or sets the Remarks.
        /// </summary>
        public virtual String Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
    }
}
