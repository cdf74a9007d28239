/*
 * Holds the header of an indent report. Its indent, reference, procurement, plan delivery and
 * order dates are each kept both as a DateTime and as a separate string. It also holds transaction
 * and process names, waste and crimp percentages, and loom settings such as reed, pick and width.
 * The work center appears as id, code and name and as a nested WorkCenterDTO, and the report lines
 * sit in a list of IndentReportDetailDTO. The properties are plain pass-throughs, so unlike
 * IndentReportQueryDTO, setting a DateTime does not fill its string and the builder must set both.
 * Two dates start at the current UTC time and the rest at DateTime.MinValue, so an unset date is
 * not always the minimum.
 */
using System;
using System.Collections.Generic;
using TalraVia.DTO.WorkCenter;

namespace TalraVia.DTO.Indent
{
	public class IndentReportDTO
	{
		private DateTime indentdate;
		private string indentdatestring;
		private string indentnumber;
		private int nature;
		/// <summary>
		/// ReferenceDate is initialized to DateTime.UtcNow when the object is constructed. A report
		/// whose reference date is never assigned therefore shows the construction time in UTC
		/// rather than DateTime.MinValue, while ReferenceDateString stays null.
		/// </summary>
		private DateTime referencedate = DateTime.UtcNow;
		private string referencenumber;
		private string referencedatestring;
		private int indenttype;
		private string transactiontypename;
		private string procurementnumber;
		/// <summary>
		/// ProcurementDate gets the same UtcNow default as ReferenceDate, while IndentDate,
		/// PlanDeliveryDate and OrderDate have none.
		/// </summary>
		private DateTime procurementdate = DateTime.UtcNow;
		private string procurementdatestring;
		private DateTime plandeliverydate;
		private string plandeliverydatestring;
		private DateTime orderdate;
		private string orderdatestring;
		/// <summary>
		/// Quantities and percentages here are double, so values read back may carry binary
		/// rounding, unlike the decimal quantities of the picklist rows.
		/// </summary>
		private double transactionactualquantity;
		private double procurementwastepercentage;
		private double selvedgewastepercentage;
		private double dyeingwastepercentage;
		private double warpingsizingwastepercentage;
		private double weaverwastepercentage;
		private double ikatwastepercentage;
		private double countwastepercentage;
		private double sswastepercentage;
		private double twistwastepercentage;
		private double weavercrimppercentage;
		private double fringewastepercentage;
		private double totalends;
		/// <summary>
		/// Reed and pick are short, holding whole numbers from -32768 to 32767, and a value outside
		/// that range cannot be stored in them.
		/// </summary>
		private short finishedreed;
		private short finishedpick;
		private double finishedwidth;
		private string itemname;
		private string processtype;
		private string indentfrom;
		private string partybranchname;
		private string workcentername;
		private string type;
		private string receivedbyname;
		private string changeremarks;
		private string priority;
		private string beamtype;
		private string machinetypename;
		private string machinename;
		private string beamlotnumber;
		private string designname;
		private int workcenterid;
		private string workcentercode;
		/// <summary>
		/// WorkCenterDetail and IndentReportDetail have no initializer and are null until assigned.
		/// A consumer that walks the detail list or reads the nested work center must allow for
		/// null.
		/// </summary>
		private WorkCenterDTO workcenterdetail;
		private List<IndentReportDetailDTO> indentreportdetail;

		public DateTime IndentDate { get => indentdate; set => indentdate = value; }
		public string IndentDateString { get => indentdatestring; set => indentdatestring = value; }
		public string IndentNumber { get => indentnumber; set => indentnumber = value; }
		public DateTime ReferenceDate { get => referencedate; set => referencedate = value; }
		public string ReferenceDateString { get => referencedatestring; set => referencedatestring = value; }
		public string ReferenceNumber { get => referencenumber; set => referencenumber = value; }
		/// <summary>
		/// Nature and IndentType are plain ints with no values defined in this class, and both read
		/// 0 until set.
		/// </summary>
		public int Nature { get => nature; set => nature = value; }
		public int IndentType { get => indenttype; set => indenttype = value; }
		public string TransactionTypeName { get => transactiontypename; set => transactiontypename = value; }
		public DateTime PlanDeliveryDate { get => plandeliverydate; set => plandeliverydate = value; }
		public string PlanDeliveryDateString { get => plandeliverydatestring; set => plandeliverydatestring = value; }
		public DateTime OrderDate { get => orderdate; set => orderdate = value; }
		public string OrderDateString { get => orderdatestring; set => orderdatestring = value; }
		/// <summary>
		/// TransactionActualQuantity is virtual, so a derived class can replace how it is read or
		/// stored while the other properties stay bound to their fields.
		/// </summary>
		public virtual double TransactionActualQuantity { get=> transactionactualquantity; set=> transactionactualquantity = value; }
		public double ProcurementWastePerCentage { get => procurementwastepercentage; set => procurementwastepercentage = value; }
		public double SelvedgeWastePerCentage { get => selvedgewastepercentage; set => selvedgewastepercentage = value; }
		public double DyeingWastePerCentage { get => dyeingwastepercentage; set => dyeingwastepercentage = value; }
		public double WarpingSizingWastePerCentage { get => warpingsizingwastepercentage; set => warpingsizingwastepercentage = value; }
		public double WeaverWastePercentage { get => weaverwastepercentage; set => weaverwastepercentage = value; }
		public double IkatWastePercentage { get => ikatwastepercentage; set => ikatwastepercentage = value; }
		public double CountWastePercentage { get => countwastepercentage; set => countwastepercentage = value; }
		public double SSWastePercentage { get => sswastepercentage; set => sswastepercentage = value; }
		public double TwistWastePercentage { get => twistwastepercentage; set => twistwastepercentage = value; }
		public double WeaverCrimpPercentage { get => weavercrimppercentage; set => weavercrimppercentage = value; }
		public double FringeWastePercentage { get => fringewastepercentage; set => fringewastepercentage = value; }
		public double TotalEnds { get => totalends; set => totalends = value; }
		public short FinishedReed { get => finishedreed; set => finishedreed = value; }
		public short FinishedPick { get => finishedpick; set => finishedpick = value; }
		public double FinishedWidth { get => finishedwidth; set => finishedwidth = value; }
		public string ItemName { get => itemname; set => itemname = value; }
		public string ProcessType { get => processtype; set => processtype = value; }
		public string Indentfrom { get => indentfrom; set => indentfrom = value; }
        public string ProcurementNumber { get => procurementnumber; set => procurementnumber = value; }

        public DateTime ProcurementDate { get => procurementdate; set => procurementdate = value; }
        public string ProcurementDateString { get => procurementdatestring; set => procurementdatestring = value; }

        public string PartyBranchName { get => partybranchname; set => partybranchname = value; }
		public string WorkCenterName { get => workcentername; set => workcentername = value; }
		public string Type { get => type; set => type = value; }
		public string ReceivedByName { get => receivedbyname; set => receivedbyname = value; }
		public string ChangeRemarks { get => changeremarks; set => changeremarks = value; }
		public string Priority { get => priority; set => priority = value; }
		public string BeamType { get => beamtype; set => beamtype = value; }
		public string MachineTypeName { get => machinetypename; set => machinetypename = value; }
		public string MachineName { get => machinename; set => machinename = value; }
		public string BeamLotNumber { get => beamlotnumber; set => beamlotnumber = value; }
		public string DesignName { get => designname; set => designname = value; }
		public int WorkCenterId { get => workcenterid; set => workcenterid = value; }
		public string WorkCenterCode { get => workcentercode; set => workcentercode = value; }
		/// <summary>
		/// WorkCenterDetail sits beside the flat WorkCenterId, WorkCenterCode and WorkCenterName.
		/// Nothing here keeps the nested object and the flat fields describing the same work
		/// center.
		/// </summary>
		public WorkCenterDTO WorkCenterDetail { get => workcenterdetail; set => workcenterdetail = value; }
		public List<IndentReportDetailDTO> IndentReportDetail { get => indentreportdetail; set => indentreportdetail = value; }
    }
}
