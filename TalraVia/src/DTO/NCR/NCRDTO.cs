/*
 * Carries a single NCR record between layers as a mutable set of private fields. Each field sits
 * behind a public property whose getter returns it and whose setter overwrites it with no check,
 * conversion or side effect. Most references appear as an integer id plus separate code and name
 * strings, and one property holds a list of NCRMaterialDTO lines. Nothing is computed: totals,
 * statuses and flags hold exactly what the last caller assigned. Properties can be set in any
 * order, and fields never assigned keep the defaults declared below or the language defaults for
 * their types.
 */
using TalraVia.DTO.NCRMaterial;
using System;
using System.Collections.Generic;
namespace TalraVia.DTO.NCR
{
    /// <summary>
    /// Reference type: passing an NCRDTO passes the same object, so a setter called anywhere
    /// changes what every holder of that reference sees. No constructor is declared, so only the
    /// compiler-supplied parameterless one exists, and the object is filled through property
    /// setters or an object initializer.
    /// </summary>
    public class NCRDTO
    {

        /// <summary>
        /// With no initializer this starts at 0, so an NCRDTO that nobody has filled reports NCRId
        /// 0. Code reading the id cannot tell an unset record from one whose id was explicitly set
        /// to 0.
        /// </summary>
        private int ncrid;

        /// <summary>
        /// NCRObjectId and ObjectTypeId are separate ints; assigning one leaves the other
        /// unchanged, and nothing here relates the object id to the object type fields.
        /// </summary>
        private int ncrobjectid;

        /// <summary>
        /// The three text fields starting here begin as empty strings, while every other string
        /// field in the class begins as null. So NCRRecommendedAction.Length on a fresh object
        /// returns 0, whereas NCRProblemDescription.Length throws NullReferenceException until a
        /// value is assigned.
        /// </summary>
        private string ncrrecommendedaction = "";

        private string ncrstandardrequirement = "";

        private string ncrqacomments = "";

        /// <summary>
        /// Starts at -1 rather than 0, the only integer field with a non-zero default, while
        /// DefectCode and DefectName stay null. A caller testing DefectId == 0 on a fresh object
        /// therefore gets false.
        /// </summary>
        private int defectid = -1;

        /// <summary>
        /// A new list is created for each NCRDTO, so every object begins with its own empty list
        /// (Count 0). Lines can be added through the getter without first assigning a list, and two
        /// new objects never share this starting list.
        /// </summary>
        private List<NCRMaterialDTO> ncrmaterialarray = new List<NCRMaterialDTO>();


        /// <summary>
        /// From here on no field has an initializer, so ints and shorts start at 0, doubles at 0.0,
        /// bytes at 0, strings at null and DateTime values at DateTime.MinValue. Each id, code and
        /// name group is three unrelated fields: setting BIZTransactionTypeId to 5 leaves the code
        /// and name as they were, and no setter looks up or clears the others.
        /// </summary>
        private int biztransactiontypeid;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        private int ouid;
        private string oucode;
        private string ouname;
        private string ncrnumber;
        /// <summary>
        /// DateTime is a value type, so an unassigned NCRDate equals DateTime.MinValue, never null.
        /// The whole value, including its Kind, is stored as assigned, with no conversion between
        /// local and UTC time.
        /// </summary>
        private System.DateTime ncrdate;
        private string ncrreferencenumber;
        private System.DateTime ncrreferencedate;
        private int suppliercategoryid;
        private string suppliercategorycode;
        private string suppliercategoryname;
        private int partprocesscategoryid;
        private string partprocesscategorycode;
        private string partprocesscategoryname;
        /// <summary>
        /// Flags in this class use byte, not bool, so any value from 0 to 255 can be stored.
        /// Nothing here maps 2 or 255 to 1, so callers that test for a specific value must agree on
        /// which values are used.
        /// </summary>
        private byte ncrismaterialrelated;
        private int objecttypeid;
        private string objecttypecode;
        private string objecttypename;
        private int partybranchid;
        private string partybranchcode;
        private string partybranchname;
        private int partybranchpartyid;
        private string partybranchpartycode;
        private string partybranchpartyname;
        private System.DateTime ncrsenton;
        private int workcenterid;
        private string workcentercode;
        private string workcentername;
        private int processid;
        private string processcode;
        private string processname;
        private int employeeid;
        private string employeecode;
        private string employeename;
        private int allocationid;
        /// <summary>
        /// Observed-by, raised-by, approved-by, closed-by and employee each repeat the id, code and
        /// name pattern on their own. The same id may appear in several of them, and nothing keeps
        /// their code or name strings in step.
        /// </summary>
        private int observedbyid;
        private string observedbycode;
        private string observedbyname;
        private System.DateTime ncrobservedon;
        /// <summary>
        /// The four totals are separate doubles, and NCRTotalNCRValue is not derived from the
        /// others. Setting rejection 100, rework 50 and other 25 leaves the NCR total at 0 until a
        /// caller assigns 175 itself. As binary floating point, 0.1 plus 0.2 computed elsewhere
        /// arrives as 0.30000000000000004, and no rounding happens here.
        /// </summary>
        private double ncrtotalncrvalue;
        private double ncrtotalrejectionvalue;
        private double ncrtotalreworkvalue;
        private double ncrtotalothervalue;
        /// <summary>
        /// Holds a status separate from ncrstatus, declared further down. The two are independent
        /// bytes, both starting at 0: assigning NCRNCRStatus never changes NCRStatus, and the
        /// reverse also holds.
        /// </summary>
        private byte ncrncrstatus;
        private int raisedbyid;
        private string raisedbycode;
        private string raisedbyname;
        private int approvedbyid;
        private string approvedbycode;
        private string approvedbyname;
        private int closedbyid;
        private string closedbycode;
        private string closedbyname;
        private System.DateTime ncrclosedon;
        private int voucherid;
        private string vouchervouchernumber;
        private string ncrvoucherremarks;
        private string ncrproblemdescription;
        private System.DateTime ncrcorrectiveactiontakenon;
        private string ncrcorrectiveaction;
        private int rootcauseid;
        private string rootcausecode;
        private string rootcausename;
        private string ncrrootcausedescription;
        private byte ncrisdocumentlinked;
        private string ncrdocumentnumber;
        private System.DateTime ncrdocumentdate;
        private string defectcode;
        private string defectname;
        private string ncrcapfreferencenumber;
        private byte ncriscorrectiveactionrequired;
        private byte ncrstatus;
        /// <summary>
        /// Stored as short, range -32768 to 32767, so an int must be cast before assignment. An
        /// unchecked cast of 40000 arrives as -25536 and is stored unchanged, because the setter
        /// does no range check.
        /// </summary>
        private short ncrversion;
        /// <summary>
        /// The created and modified id and date pairs are plain values as well. No setter stamps
        /// the current time or user, so NCRModifiedOn stays DateTime.MinValue until a caller sets
        /// it, even after other properties change.
        /// </summary>
        private int ncrcreatedbyid;
        private System.DateTime ncrcreatedon;
        private int ncrmodifiedbyid;
        private System.DateTime ncrmodifiedon;

        /// <summary>
        /// Every scalar property below follows this shape: the getter returns the backing field and
        /// the setter stores value as given. Reading right after writing returns the same value,
        /// and setting a property twice keeps only the second value.
        /// </summary>
        public int NCRId
        {
            get
            {
                return this.ncrid;
            }
            set
            {
                this.ncrid = value;
            }
        }

        public int NCRObjectId
        {
            get
            {
                return this.ncrobjectid;
            }
            set
            {
                this.ncrobjectid = value;
            }
        }

        public int BIZTransactionTypeId
        {
            get
            {
                return this.biztransactiontypeid;
            }
            set
            {
                this.biztransactiontypeid = value;
            }
        }

        public string BIZTransactionTypeCode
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

        public string BIZTransactionTypeName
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

        public int OUId
        {
            get
            {
                return this.ouid;
            }
            set
            {
                this.ouid = value;
            }
        }

        public string OUCode
        {
            get
            {
                return this.oucode;
            }
            set
            {
                this.oucode = value;
            }
        }

        public string OUName
        {
            get
            {
                return this.ouname;
            }
            set
            {
                this.ouname = value;
            }
        }

        public string NCRNumber
        {
            get
            {
                return this.ncrnumber;
            }
            set
            {
                this.ncrnumber = value;
            }
        }

        /// <summary>
        /// On an object never given a date this returns DateTime.MinValue, which is a valid
        /// DateTime. Formatting or comparing it does not fail; it simply yields that minimum value.
        /// </summary>
        public System.DateTime NCRDate
        {
            get
            {
                return this.ncrdate;
            }
            set
            {
                this.ncrdate = value;
            }
        }

        public string NCRReferenceNumber
        {
            get
            {
                return this.ncrreferencenumber;
            }
            set
            {
                this.ncrreferencenumber = value;
            }
        }

        public System.DateTime NCRReferenceDate
        {
            get
            {
                return this.ncrreferencedate;
            }
            set
            {
                this.ncrreferencedate = value;
            }
        }

        public int SupplierCategoryId
        {
            get
            {
                return this.suppliercategoryid;
            }
            set
            {
                this.suppliercategoryid = value;
            }
        }

        public string SupplierCategoryCode
        {
            get
            {
                return this.suppliercategorycode;
            }
            set
            {
                this.suppliercategorycode = value;
            }
        }

        public string SupplierCategoryName
        {
            get
            {
                return this.suppliercategoryname;
            }
            set
            {
                this.suppliercategoryname = value;
            }
        }

        public int PartProcessCategoryId
        {
            get
            {
                return this.partprocesscategoryid;
            }
            set
            {
                this.partprocesscategoryid = value;
            }
        }

        public string PartProcessCategoryCode
        {
            get
            {
                return this.partprocesscategorycode;
            }
            set
            {
                this.partprocesscategorycode = value;
            }
        }

        public string PartProcessCategoryName
        {
            get
            {
                return this.partprocesscategoryname;
            }
            set
            {
                this.partprocesscategoryname = value;
            }
        }

        public byte NCRIsMaterialRelated
        {
            get
            {
                return this.ncrismaterialrelated;
            }
            set
            {
                this.ncrismaterialrelated = value;
            }
        }

        public int ObjectTypeId
        {
            get
            {
                return this.objecttypeid;
            }
            set
            {
                this.objecttypeid = value;
            }
        }

        public string ObjectTypeCode
        {
            get
            {
                return this.objecttypecode;
            }
            set
            {
                this.objecttypecode = value;
            }
        }

        public string ObjectTypeName
        {
            get
            {
                return this.objecttypename;
            }
            set
            {
                this.objecttypename = value;
            }
        }

        public int PartyBranchId
        {
            get
            {
                return this.partybranchid;
            }
            set
            {
                this.partybranchid = value;
            }
        }

        public string PartyBranchCode
        {
            get
            {
                return this.partybranchcode;
            }
            set
            {
                this.partybranchcode = value;
            }
        }

        public string PartyBranchName
        {
            get
            {
                return this.partybranchname;
            }
            set
            {
                this.partybranchname = value;
            }
        }

        public int PartyBranchPartyId
        {
            get
            {
                return this.partybranchpartyid;
            }
            set
            {
                this.partybranchpartyid = value;
            }
        }

        public string PartyBranchPartyCode
        {
            get
            {
                return this.partybranchpartycode;
            }
            set
            {
                this.partybranchpartycode = value;
            }
        }

        public string PartyBranchPartyName
        {
            get
            {
                return this.partybranchpartyname;
            }
            set
            {
                this.partybranchpartyname = value;
            }
        }

        /// <summary>
        /// NCRSenton is independent of NCRDate, NCRObservedOn, NCRClosedOn and the other date
        /// properties. No ordering between them is checked, so a closing date earlier than the NCR
        /// date is stored as given.
        /// </summary>
        public System.DateTime NCRSenton
        {
            get
            {
                return this.ncrsenton;
            }
            set
            {
                this.ncrsenton = value;
            }
        }

        public int WorkCenterId
        {
            get
            {
                return this.workcenterid;
            }
            set
            {
                this.workcenterid = value;
            }
        }

        public string WorkCenterCode
        {
            get
            {
                return this.workcentercode;
            }
            set
            {
                this.workcentercode = value;
            }
        }

        public string WorkCenterName
        {
            get
            {
                return this.workcentername;
            }
            set
            {
                this.workcentername = value;
            }
        }

        public int ProcessId
        {
            get
            {
                return this.processid;
            }
            set
            {
                this.processid = value;
            }
        }

        public string ProcessCode
        {
            get
            {
                return this.processcode;
            }
            set
            {
                this.processcode = value;
            }
        }

        public string ProcessName
        {
            get
            {
                return this.processname;
            }
            set
            {
                this.processname = value;
            }
        }

        public int EmployeeId
        {
            get
            {
                return this.employeeid;
            }
            set
            {
                this.employeeid = value;
            }
        }

        public string EmployeeCode
        {
            get
            {
                return this.employeecode;
            }
            set
            {
                this.employeecode = value;
            }
        }

        public string EmployeeName
        {
            get
            {
                return this.employeename;
            }
            set
            {
                this.employeename = value;
            }
        }

        public int AllocationId
        {
            get
            {
                return this.allocationid;
            }
            set
            {
                this.allocationid = value;
            }
        }

        public int ObservedById
        {
            get
            {
                return this.observedbyid;
            }
            set
            {
                this.observedbyid = value;
            }
        }

        public string ObservedByCode
        {
            get
            {
                return this.observedbycode;
            }
            set
            {
                this.observedbycode = value;
            }
        }

        public string ObservedByName
        {
            get
            {
                return this.observedbyname;
            }
            set
            {
                this.observedbyname = value;
            }
        }

        public System.DateTime NCRObservedOn
        {
            get
            {
                return this.ncrobservedon;
            }
            set
            {
                this.ncrobservedon = value;
            }
        }

        public double NCRTotalNCRValue
        {
            get
            {
                return this.ncrtotalncrvalue;
            }
            set
            {
                this.ncrtotalncrvalue = value;
            }
        }

        public double NCRTotalRejectionValue
        {
            get
            {
                return this.ncrtotalrejectionvalue;
            }
            set
            {
                this.ncrtotalrejectionvalue = value;
            }
        }

        public double NCRTotalReworkValue
        {
            get
            {
                return this.ncrtotalreworkvalue;
            }
            set
            {
                this.ncrtotalreworkvalue = value;
            }
        }

        public double NCRTotalOtherValue
        {
            get
            {
                return this.ncrtotalothervalue;
            }
            set
            {
                this.ncrtotalothervalue = value;
            }
        }

        public byte NCRNCRStatus
        {
            get
            {
                return this.ncrncrstatus;
            }
            set
            {
                this.ncrncrstatus = value;
            }
        }

        public int RaisedById
        {
            get
            {
                return this.raisedbyid;
            }
            set
            {
                this.raisedbyid = value;
            }
        }

        public string RaisedByCode
        {
            get
            {
                return this.raisedbycode;
            }
            set
            {
                this.raisedbycode = value;
            }
        }

        public string RaisedByName
        {
            get
            {
                return this.raisedbyname;
            }
            set
            {
                this.raisedbyname = value;
            }
        }

        public int ApprovedById
        {
            get
            {
                return this.approvedbyid;
            }
            set
            {
                this.approvedbyid = value;
            }
        }

        public string ApprovedByCode
        {
            get
            {
                return this.approvedbycode;
            }
            set
            {
                this.approvedbycode = value;
            }
        }

        public string ApprovedByName
        {
            get
            {
                return this.approvedbyname;
            }
            set
            {
                this.approvedbyname = value;
            }
        }

        public int ClosedById
        {
            get
            {
                return this.closedbyid;
            }
            set
            {
                this.closedbyid = value;
            }
        }

        public string ClosedByCode
        {
            get
            {
                return this.closedbycode;
            }
            set
            {
                this.closedbycode = value;
            }
        }

        public string ClosedByName
        {
            get
            {
                return this.closedbyname;
            }
            set
            {
                this.closedbyname = value;
            }
        }

        public System.DateTime NCRClosedOn
        {
            get
            {
                return this.ncrclosedon;
            }
            set
            {
                this.ncrclosedon = value;
            }
        }

        public int VoucherId
        {
            get
            {
                return this.voucherid;
            }
            set
            {
                this.voucherid = value;
            }
        }

        public string VoucherVoucherNumber
        {
            get
            {
                return this.vouchervouchernumber;
            }
            set
            {
                this.vouchervouchernumber = value;
            }
        }

        public string NCRVoucherRemarks
        {
            get
            {
                return this.ncrvoucherremarks;
            }
            set
            {
                this.ncrvoucherremarks = value;
            }
        }

        public string NCRProblemDescription
        {
            get
            {
                return this.ncrproblemdescription;
            }
            set
            {
                this.ncrproblemdescription = value;
            }
        }

        public System.DateTime NCRCorrectiveActionTakenOn
        {
            get
            {
                return this.ncrcorrectiveactiontakenon;
            }
            set
            {
                this.ncrcorrectiveactiontakenon = value;
            }
        }

        public string NCRCorrectiveAction
        {
            get
            {
                return this.ncrcorrectiveaction;
            }
            set
            {
                this.ncrcorrectiveaction = value;
            }
        }

        public int RootCauseId
        {
            get
            {
                return this.rootcauseid;
            }
            set
            {
                this.rootcauseid = value;
            }
        }

        public string RootCauseCode
        {
            get
            {
                return this.rootcausecode;
            }
            set
            {
                this.rootcausecode = value;
            }
        }

        public string RootCauseName
        {
            get
            {
                return this.rootcausename;
            }
            set
            {
                this.rootcausename = value;
            }
        }

        public string NCRRootCauseDescription
        {
            get
            {
                return this.ncrrootcausedescription;
            }
            set
            {
                this.ncrrootcausedescription = value;
            }
        }

        /// <summary>
        /// NCRIsDocumentLinked is stored apart from NCRDocumentNumber and NCRDocumentDate. Setting
        /// the flag to 0 does not clear them, and setting the number does not set the flag.
        /// </summary>
        public byte NCRIsDocumentLinked
        {
            get
            {
                return this.ncrisdocumentlinked;
            }
            set
            {
                this.ncrisdocumentlinked = value;
            }
        }

        public string NCRDocumentNumber
        {
            get
            {
                return this.ncrdocumentnumber;
            }
            set
            {
                this.ncrdocumentnumber = value;
            }
        }

        /// <summary>
        /// Because ncrrecommendedaction starts as an empty string, this getter returns an empty
        /// string on a fresh object. Assigning null afterwards stores null, so the empty default
        /// lasts only until the first assignment.
        /// </summary>
        public string NCRRecommendedAction
        {
            get
            {
                return this.ncrrecommendedaction;
            }
            set
            {
                this.ncrrecommendedaction = value;
            }
        }

        public string NCRStandardRequirement
        {
            get
            {
                return this.ncrstandardrequirement;
            }
            set
            {
                this.ncrstandardrequirement = value;
            }
        }

        public string NCRQAComments
        {
            get
            {
                return this.ncrqacomments;
            }
            set
            {
                this.ncrqacomments = value;
            }
        }

        public System.DateTime NCRDocumentDate
        {
            get
            {
                return this.ncrdocumentdate;
            }
            set
            {
                this.ncrdocumentdate = value;
            }
        }

        /// <summary>
        /// Returns -1 until set. The setter accepts any int, including 0 or -1 again, and does not
        /// touch DefectCode or DefectName.
        /// </summary>
        public int DefectId
        {
            get
            {
                return this.defectid;
            }
            set
            {
                this.defectid = value;
            }
        }

        public string DefectCode
        {
            get
            {
                return this.defectcode;
            }
            set
            {
                this.defectcode = value;
            }
        }

        public string DefectName
        {
            get
            {
                return this.defectname;
            }
            set
            {
                this.defectname = value;
            }
        }

        public string NCRCAPFReferenceNumber
        {
            get
            {
                return this.ncrcapfreferencenumber;
            }
            set
            {
                this.ncrcapfreferencenumber = value;
            }
        }

        /// <summary>
        /// NCRIsCorrectiveActionRequired is not tied to NCRCorrectiveAction or
        /// NCRCorrectiveActionTakenOn. A value of 1 with a null action text and an unset date is
        /// accepted.
        /// </summary>
        public byte NCRIsCorrectiveActionRequired
        {
            get
            {
                return this.ncriscorrectiveactionrequired;
            }
            set
            {
                this.ncriscorrectiveactionrequired = value;
            }
        }

        /// <summary>
        /// Reads ncrstatus, not the ncrncrstatus behind NCRNCRStatus. Code that copies a status
        /// from one object to another must copy both properties to carry both values.
        /// </summary>
        public byte NCRStatus
        {
            get
            {
                return this.ncrstatus;
            }
            set
            {
                this.ncrstatus = value;
            }
        }

        public short NCRVersion
        {
            get
            {
                return this.ncrversion;
            }
            set
            {
                this.ncrversion = value;
            }
        }

        public int NCRCreatedById
        {
            get
            {
                return this.ncrcreatedbyid;
            }
            set
            {
                this.ncrcreatedbyid = value;
            }
        }

        public System.DateTime NCRCreatedOn
        {
            get
            {
                return this.ncrcreatedon;
            }
            set
            {
                this.ncrcreatedon = value;
            }
        }

        public int NCRModifiedById
        {
            get
            {
                return this.ncrmodifiedbyid;
            }
            set
            {
                this.ncrmodifiedbyid = value;
            }
        }

        public System.DateTime NCRModifiedOn
        {
            get
            {
                return this.ncrmodifiedon;
            }
            set
            {
                this.ncrmodifiedon = value;
            }
        }

        /// <summary>
        /// Exposes the list itself, not a copy. Add or Remove on the returned list changes this
        /// DTO's lines, and assigning a list read from one NCRDTO to another leaves both objects
        /// sharing it.
        /// </summary>
        public List<NCRMaterialDTO> NCRMaterialArray
        {
            get { return ncrmaterialarray; }
            // Replaces the whole list reference. Assigning null stores null, after which reading
            // NCRMaterialArray returns null and calling Add on the result throws
            // NullReferenceException.
            set { ncrmaterialarray = value; }
        }

    }
}
