/*
 * Carries one flat record that joins the header fields of IndentReportDTO with the line fields of
 * IndentReportDetailDTO, without the nested work center or the detail list, so a single object
 * holds an indent and one line. It differs from those classes in its date setters. Setting
 * IndentDate, ReferenceDate, ProcurementDate, PlanDeliveryDate or OrderDate also writes the
 * matching string in dd/MMM/yyyy form. The string properties keep their own setters, so whichever
 * of a date and its string is assigned last wins. Every other property is a plain pass-through to
 * its field.
 */
using System;

namespace TalraVia.DTO.Indent
{
	public class IndentReportQueryDTO
	{
        /// <summary>
        /// Three date fields start at DateTime.UtcNow through field initializers, which do not run
        /// the setters. IndentDateString, ReferenceDateString and ProcurementDateString therefore
        /// stay null until the matching DateTime property is set, even though each date already
        /// reads as the construction time.
        /// </summary>
        private DateTime indentdate = DateTime.UtcNow;
        private string indentdatestring;
        private string indentnumber;
        private int nature;
        private DateTime referencedate = DateTime.UtcNow;
        private string referencenumber;
        private string referencedatestring;
        private int indenttype;
        private string procurementnumber;
        private DateTime procurementdate = DateTime.UtcNow;
        private string procurementdatestring;
        private double rate;
        private string remarks;
        private string transactiontypename;
        private byte indentdetailpriority;
        private double plannedquantity;
        private string colorname;
        private string countname;
        private double finalquantity;
        private short slno;
        private double netquantity;
        private double adjustquantity;
        private double ends;
        /// <summary>
        /// PlanDeliveryDate and OrderDate have no initializer, so they read DateTime.MinValue and
        /// their strings read null until set.
        /// </summary>
        private DateTime plandeliverydate;
        private string plandeliverydatestring;
        private DateTime orderdate;
        private string orderdatestring;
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
        private short finishedreed;
        private short finishedpick;
        private double finishedwidth;
        private string itemname;
        private string processname;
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
        private string skucode;
        private string skuname;
        private string uomname;
        private string designname;
        private int workcenterid;
        private string workcentercode;

        public int WorkCenterId { get => workcenterid; set => workcenterid = value; }
        public string WorkCenterCode { get => workcentercode; set => workcentercode = value; }

        /// <summary>
        /// The setter stores the value first and then formats the stored field, so IndentDateString
        /// matches the date just assigned until it is set on its own. The time of day is dropped
        /// from the string, and a UTC value is formatted as it is, not converted to local time.
        /// </summary>
        public DateTime IndentDate { get => indentdate; 
            set {
                indentdate = value;
                // In dd/MMM/yyyy, dd is a two-digit day, MMM the abbreviated month name and yyyy a
                // four-digit year. ToString is called without a culture, so the month name and the
                // slash, which .NET treats as the date separator, come from the current culture.
                // The same date can therefore format differently under different cultures.
                indentdatestring = indentdate.ToString("dd/MMM/yyyy");
            }
        }
        /// <summary>
        /// Assigning IndentDateString directly replaces the formatted text without touching
        /// IndentDate, so the two can disagree.
        /// </summary>
        public string IndentDateString { get => indentdatestring; set => indentdatestring = value; }
        public string IndentNumber { get => indentnumber; set => indentnumber = value; }
        /// <summary>
        /// If a mapper sets ReferenceDateString and then ReferenceDate, the text it set is lost,
        /// because this setter overwrites it with the formatted date.
        /// </summary>
        public DateTime ReferenceDate { get => referencedate; 
            set
            {
                referencedate = value;
                referencedatestring = referencedate.ToString("dd/MMM/yyyy");
            }
        }
        public string ReferenceDateString { get => referencedatestring; set => referencedatestring = value; }
        public string ReferenceNumber { get => referencenumber; set => referencenumber = value; }
        public string ProcurementNumber { get => procurementnumber; set => procurementnumber = value; }
        public DateTime ProcurementDate { get => procurementdate;
            set
            {
                procurementdate = value;
                // Setting ProcurementDate to DateTime.MinValue yields the minimum date formatted
                // in the same pattern, not a null or empty string.
                procurementdatestring = procurementdate.ToString("dd/MMM/yyyy");
            }
        }

        public string ProcurementDateString { get => procurementdatestring; set => procurementdatestring = value; }
        public int Nature { get => nature; set => nature = value; }
        public int IndentType { get => indenttype; set => indenttype = value; }
        public string TransactionTypeName { get => transactiontypename; set => transactiontypename = value; }
        public double Rate { get => rate; set => rate = value; }
        public string Remarks { get => remarks; set => remarks = value; }
        /// <summary>
        /// IndentDetailPriority is a byte limited to 0 to 255, the same type as in
        /// IndentReportDetailDTO.
        /// </summary>
        public byte IndentDetailPriority { get => indentdetailpriority; set => indentdetailpriority = value; }
        public double PlannedQuantity { get => plannedquantity; set => plannedquantity = value; }
        public string CountName { get => countname; set => countname = value; }
        public string ColorName { get => colorname; set => colorname = value; }
        public double FinalQuantity { get => finalquantity; set => finalquantity = value; }
        /// <summary>
        /// SlNo and TransactionActualQuantity are virtual, as in the report classes, so a derived
        /// type may override them. The date properties are not virtual, so their formatting cannot
        /// be replaced that way.
        /// </summary>
        public virtual short SlNo { get => slno; set => slno = value; }
        public double NetQuantity { get => netquantity; set => netquantity = value; }
        public double AdjustQuantity { get => adjustquantity; set => adjustquantity = value; }
        public double Ends { get => ends; set => ends = value; }
        /// <summary>
        /// PlanDeliveryDate and OrderDate format the same way. An object never given these dates
        /// shows null strings, while one given default(DateTime) shows the formatted minimum date.
        /// </summary>
        public DateTime PlanDeliveryDate { get => plandeliverydate; 
            set
            {
                plandeliverydate = value;
                plandeliverydatestring = plandeliverydate.ToString("dd/MMM/yyyy");
            }
        }
        public string PlanDeliveryDateString { get => plandeliverydatestring; set => plandeliverydatestring = value; }
        public DateTime OrderDate { get => orderdate; 
            set
            {
                orderdate = value;
                orderdatestring = orderdate.ToString("dd/MMM/yyyy");
            }
        }
        public string OrderDateString { get => orderdatestring; set => orderdatestring = value; }
        public virtual double TransactionActualQuantity { get => transactionactualquantity; set => transactionactualquantity = value; }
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
        /// <summary>
        /// FinishedReed and FinishedPick are short, holding -32768 to 32767, the same types as in
        /// IndentReportDTO.
        /// </summary>
        public short FinishedReed { get => finishedreed; set => finishedreed = value; }
        public short FinishedPick { get => finishedpick; set => finishedpick = value; }
        public double FinishedWidth { get => finishedwidth; set => finishedwidth = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public string ProcessName { get => processname; set => processname = value; }
        public string ProcessType { get => processtype; set => processtype = value; }
        public string Indentfrom { get => indentfrom; set => indentfrom = value; }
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
        public string SKUCode { get => skucode; set => skucode = value; }
        public string SKUName { get => skuname; set => skuname = value; }
        public string UOMName { get => uomname; set => uomname = value; }
        public string DesignName { get => designname; set => designname = value; }
    }
}
