/*
 * Holds one flat record of production, indent, item, parameter reading, process, machine, timing,
 * quantity and lot values as private fields behind get/set properties, plus a list of
 * ProductionLOTConsumptionDTO entries. Every property reads or writes its own field directly, with
 * no validation, conversion or derived value, so whatever a caller stores is returned unchanged.
 * The class extends ReportPaginationDTO, so instances can be used wherever that base type is
 * expected. Unset fields keep the language defaults: zero for int and decimal, DateTime.MinValue
 * for dates, and null for strings and the consumption list.
 */
using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.DTO.Base;


namespace TalraVia.DTO.Production
{
    /// <summary>
    /// Defines no constructor, so a new instance starts with every field at its default and is
    /// filled entirely through the setters, in any order, since no setter reads another field.
    /// </summary>
    public class ProductionWithLotDetailsDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Holds whatever list reference is assigned through ProductionConsumptionArray; none is
        /// created here, so it is null until a caller sets it.
        /// </summary>
        private IList<ProductionLOTConsumptionDTO> productionconsumptionarray;
        private int indentid;
        private int productionid;
        private string productionnumber;
        /// <summary>
        /// The DateTime fields are value types and start at DateTime.MinValue, not null, when never
        /// assigned.
        /// </summary>
        private DateTime productiondate;
        private string indentnumber;
        private DateTime indentdate;
        private int itemid;
        private string itemcode;
        private string itemname;
        /// <summary>
        /// parameterid and documentparameterid are separate ints; nothing here links one to the
        /// other.
        /// </summary>
        private int parameterid;
        private int documentparameterid;
        private string parametercode;
        private string parametername;
        /// <summary>
        /// Any values are accepted: nothing here requires minimum to be at most maximum, or actual
        /// and standard to fall between them.
        /// </summary>
        private decimal minimum;
        private decimal maximum;
        private decimal actual;
        private decimal standard;
        private string remarks;
        /// <summary>
        /// Backs ExpectedStartDate; it is paired with expextedenddate, which backs ExpextedEndDate,
        /// and the two are never compared.
        /// </summary>
        private DateTime expectedstartdate;
        private DateTime expextedenddate;
        private int lovtypeid;
        private string lovtypecode;
        private string lovtypename;
        /// <summary>
        /// Start and end are each split across a DateTime field and a separate int field; no code
        /// here combines them or checks end against start.
        /// </summary>
        private DateTime startdate;
        private int starttime;
        private DateTime enddate;
        private int endtime;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        private int processid;
        private string processcode;
        private string processname;
        private int machineid;
        private string machinecode;
        private string machinename;
        /// <summary>
        /// processduration is stored, not worked out from the start and end values.
        /// </summary>
        private int processduration;
        private decimal processquantity;
        private decimal productionquantity;
        private decimal productionactualquantity;
        /// <summary>
        /// Strings kept beside the int starttime, endtime and processduration; none is derived from
        /// the other, so text and number can disagree unless the filler keeps them aligned.
        /// </summary>
        private string callstarttime;
        private string callendtime;
        private string callprocessduration;
        private string uomcode;
        private string parameterstatus;
        /// <summary>
        /// Likewise text fields beside the decimal actual and standard, each set on its own.
        /// </summary>
        private string actualtext;
        private string standardtext;
        /// <summary>
        /// Stored apart from productionquantity and productionactualquantity; no sum or balance
        /// across these quantities is computed or enforced.
        /// </summary>
        private decimal goodquantity;
        private decimal rejectedquantity;
        private decimal reworkquantity;
        private decimal otherquantity;
        private string bomname;
        private string createdbyname;
        private string productionremarks;
        private string lotnumber;
        /// <summary>
        /// lotquantity and lotnumber are single values for the row, separate from the entries in
        /// productionconsumptionarray.
        /// </summary>
        private decimal lotquantity;

  /// <summary>
  /// Unset, this returns 0, which cannot be told apart from a lot recorded with zero quantity.
  /// </summary>
  public decimal LotQuantity
        {
            get { return lotquantity; }
            set { lotquantity = value; }
        }
      
    
        /// <summary>
        /// Returns null when never assigned, since the field has no initializer.
        /// </summary>
        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }

        public string ProductionRemarks
        {
            get { return productionremarks; }
            set { productionremarks = value; }
        }

        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        public string ParameterStatus
        {
            get { return parameterstatus; }
            set { parameterstatus = value; }
        }

        public string ActualText
        {
            get { return actualtext; }
            set { actualtext = value; }
        }

        public string StandardText
        {
            get { return standardtext; }
            set { standardtext = value; }
        }

        public string CreatedByName
        {
            get { return createdbyname; }
            set { createdbyname = value; }
        }

        /// <summary>
        /// IndentId, IndentNumber and IndentDate are set separately; nothing keeps them referring
        /// to the same indent.
        /// </summary>
        public int IndentId
        {
            get { return indentid; }
            set { indentid = value; }
        }

        public int ProductionId
        {
            get { return productionid; }
            set { productionid = value; }
        }

        public string ProductionNumber
        {
            get { return productionnumber; }
            set { productionnumber = value; }
        }

        /// <summary>
        /// Returns DateTime.MinValue if never assigned; a caller that needs to detect a missing
        /// date must test for that value.
        /// </summary>
        public DateTime ProductionDate
        {
            get { return productiondate; }
            set { productiondate = value; }
        }

        public string IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }

        public DateTime IndentDate
        {
            get { return indentdate; }
            set { indentdate = value; }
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

        public int ParameterId
        {
            get { return parameterid; }
            set { parameterid = value; }
        }

        public string ParameterCode
        {
            get { return parametercode; }
            set { parametercode = value; }
        }

        public string ParameterName
        {
            get { return parametername; }
            set { parametername = value; }
        }

        /// <summary>
        /// ProductionQuantity and ProductionActualQuantity are independent; setting one leaves the
        /// other unchanged.
        /// </summary>
        public decimal ProductionQuantity
        {
            get { return productionquantity; }
            set { productionquantity = value; }
        }
        public decimal ProductionActualQuantity
        {
            get { return productionactualquantity; }
            set { productionactualquantity = value; }
        }
        public int DocumentParameterId
        {
            get { return documentparameterid; }
            set { documentparameterid = value; }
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
        /// <summary>
        /// Gets or sets the value of Maximum
        /// </summary>
        public decimal Maximum
        {
            get
            {
                return this.maximum;
            }
            // Stores the value unchanged, with no comparison against Minimum.
            set
            {
                this.maximum = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of Minimum
        /// </summary>
        public decimal Minimum
        {
            get
            {
                return this.minimum;
            }
            set
            {
                this.minimum = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of Standard
        /// </summary>
        public decimal Standard
        {
            get
            {
                return this.standard;
            }
            set
            {
                this.standard = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of Actual
        /// </summary>
        public decimal Actual
        {
            get
            {
                return this.actual;
            }
            set
            {
                // Stored as given; nothing here compares it with Minimum, Maximum or Standard, nor
                // updates ActualText.
                this.actual = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of Remarks
        /// </summary>
        public string Remarks
        {
            get
            {
                return this.remarks;
            }
            set
            {
                this.remarks = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of LOVTypeId
        /// </summary>
        public int LOVTypeId
        {
            get
            {
                return this.lovtypeid;
            }
            set
            {
                this.lovtypeid = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of LOVTypeCode
        /// </summary>
        public string LOVTypeCode
        {
            get
            {
                return this.lovtypecode;
            }
            set
            {
                this.lovtypecode = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of LOVTypeName
        /// </summary>
        public string LOVTypeName
        {
            get
            {
                return this.lovtypename;
            }
            set
            {
                this.lovtypename = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of BiztransactionTypeCode
        /// </summary>
        public string BiztransactionTypeCode
        {
            get
            {
                return this.biztransactiontypecode;
            }
            set
            {
                this.biztransactiontypecode = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of BiztransactionTypeName
        /// </summary>
        public string BiztransactionTypeName
        {
            get
            {
                return this.biztransactiontypename;
            }
            set
            {
                this.biztransactiontypename = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of StartTime
        /// </summary>
        public int StartTime
        {
            // An int held apart from StartDate and CallStartTime; this class does no conversion
            // between them.
            get
            {
                return this.starttime;
            }
            set
            {
                this.starttime = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of EndTime
        /// </summary>
        public int EndTime
        {
            get
            {
                return this.endtime;
            }
            set
            {
                this.endtime = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of ProcessDuration
        /// </summary>
        public int ProcessDuration
        {
            // Set directly, not computed from StartTime and EndTime, so it reads 0 until assigned
            // even when both times are filled.
            get
            {
                return this.processduration;
            }
            set
            {
                this.processduration = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of ExpectedStartDate
        /// </summary>
        public DateTime ExpectedStartDate
        {
            get
            {
                return this.expectedstartdate;
            }
            set
            {
                this.expectedstartdate = value;
            }
        }

        public DateTime EndDate
        {
            get
            {
                return this.enddate;
            }
            set
            {
                this.enddate = value;
            }
        }

        public DateTime StartDate
        {
            get
            {
                return this.startdate;
            }
            set
            {
                this.startdate = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of ExpextedEndDate
        /// </summary>
        public DateTime ExpextedEndDate
        {
            // Reads the field expextedenddate; its pair ExpectedStartDate uses expectedstartdate,
            // and no order between the two is checked.
            get
            {
                return this.expextedenddate;
            }
            set
            {
                this.expextedenddate = value;
            }
        }
        public decimal ProcessQuantity
        {
            get
            {
                return processquantity;
            }
            set
            {
                processquantity = value;
            }
        }

        /// <summary>
        /// Any text is accepted, including null; no parsing against StartTime takes place.
        /// </summary>
        public string CallStartTime
        {
            get
            {
                return callstarttime;
            }
            set
            {
                callstarttime = value;
            }
        }

        public string CallEndTime
        {
            get
            {
                return callendtime;
            }
            set
            {
                callendtime = value;
            }
        }

        public string CallProcessDuration
        {
            get
            {
                return callprocessduration;
            }
            set
            {
                callprocessduration = value;
            }
        }

        /// <summary>
        /// With ProductionQuantity 100 and Good 90, Rejected 10, Rework 5, the class still stores
        /// all four as given; no check flags that the parts exceed the whole.
        /// </summary>
        public decimal GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }
        public decimal RejectedQuantity
        {
            get { return rejectedquantity; }
            set { rejectedquantity = value; }
        }
        public decimal ReworkQuantity
        {
            get { return reworkquantity; }
            set { reworkquantity = value; }
        }
        public decimal OtherQuantity
        {
            get { return otherquantity; }
            set { otherquantity = value; }
        }
        public string BomName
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
        /// <summary>
        /// The getter hands back the stored reference itself, so items added or removed through it
        /// change the same list every other holder of that reference sees; it returns null until a
        /// list is assigned.
        /// </summary>
        public IList<ProductionLOTConsumptionDTO> ProductionConsumptionArray
        {
            get { return this.productionconsumptionarray; }
            // Assigning replaces the whole reference rather than merging entries, and null is
            // accepted.
            set { this.productionconsumptionarray = value; }
        }
    }
}
