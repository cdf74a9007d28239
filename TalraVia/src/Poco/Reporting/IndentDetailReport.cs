/*
 * Holds one detail line of an indent for reporting. It keeps plain fields, references to other
 * report objects, and child collections of materials, references, resources, routing parameters
 * and rejections. Each property stores and returns its field unchanged, except the Priority and
 * IndentBeamType setters: they cast the byte to a Gb4EnumDTO enum and store its ToString() text in
 * the matching name property. No constructor runs, so every reference and collection starts null,
 * numbers start at zero, and nothing is validated.
 */
using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.DTO.Enum;
using Evrenia.FrameworkDAL.Poco.Reporting;
using Evrenia.AdminDAL.Poco.Reporting;
using TalraVia.DTO.MMReports;
using TalraVia.DTO.Indent;

namespace TalraVia.Poco.Reporting
{
    /// <summary>
    /// Marked [Serializable], so runtime serialization writes the private fields below by name.
    /// Renaming or retyping a field changes the serialized shape that readers of existing data
    /// expect.
    /// </summary>
    [Serializable()]
    public class IndentDetailReport
    {
        #region Private Variables

        private int id;
        private int indentid;
        private short slno;
        /// <summary>
        /// Lightweight reference to the detail this line points at, carrying its parent indent
        /// header, planned quantity, item and material detail; see IndentDetailSimpleReport.
        /// </summary>
        private IndentDetailSimpleReport indentdetaildocument;
        private ProcessGroupReport processgroup;
        private int workplandetailid;
        private SKUReport sku;
        private RoutingReport routing;
        private EntityReport linktype;
        private double plannedquantity;
        private double rate;
        /// <summary>
        /// Text form of priority, written by the Priority setter. It can also be set on its own, so
        /// the two disagree if PriorityName is assigned after Priority.
        /// </summary>
        private string priorityname;
        private byte priority;
        private string remarks;
        /// <summary>
        /// Text form of indentbeamtype, kept in step by the IndentBeamType setter in the same way
        /// as priorityname.
        /// </summary>
        private string indentbeamtypename;
        private byte indentbeamtype;
        private double revisedwidth;
        private MachineTypeReport machinetype;
        private MachineReport machine;
        private LotReport beamlot;
        private Double metersperpiece;
        private Double weavepick;
        private Double weavewidth;
        private ItemReport item;
        /// <summary>
        /// fabricitem and fabricreport share the FabricReport type but are separate fields behind
        /// FabricItem and FabricReport; setting one does not touch the other.
        /// </summary>
        private FabricReport fabricitem;
        private NestingPlanReport nestingplan;
        private MAllocationReport allocation;
        private FabricReport fabricreport;
        /// <summary>
        /// The child collections mix IList and List types and are never created here. Each stays
        /// null until assigned, so callers must check for null before iterating.
        /// </summary>
        private IList<IndentMaterialReport> indentmaterial;
        private List<IndentReferenceDTO> indentreferencedto;
        private IList<IndentResourceReport> indentresource;
        private List<IndentRoutingParameterDTO> indentroutingparameterdto;
        private List<WorkOrderLastBatchRejectionDTO> workorderlastbatchrejectionarray;
        private List<DocumentIndentResourceParameterDTO> indentresourceparameter;
        private string bomcode;
        private string bomname;
        private string routingdetailremarks;
        #endregion

        #region Public Proprties


        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        public virtual int IndentId
        {
            get { return indentid; }
            set { indentid = value; }
        }

        public virtual short SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        public virtual IndentDetailSimpleReport IndentDetailDocument
        {
            get { return indentdetaildocument; }
            set { indentdetaildocument = value; }
        }

        public virtual ProcessGroupReport ProcessGroup
        {
            get { return processgroup; }
            set { processgroup = value; }
        }

        public virtual EntityReport LinkType
        {
            get { return linktype; }
            set { linktype = value; }
        }

        public virtual int WorkPlanDetailId
        {
            get { return workplandetailid; }
            set { workplandetailid = value; }
        }

        public virtual SKUReport Sku
        {
            get { return sku; }
            set { sku = value; }
        }

        public virtual RoutingReport Routing
        {
            get { return routing; }
            set { routing = value; }
        }

        /// <summary>
        /// Stored as given, with no check against negative values or against the planned quantity
        /// on IndentDetailDocument.
        /// </summary>
        public virtual double PlannedQuantity
        {
            get { return plannedquantity; }
            set { plannedquantity = value; }
        }

        public virtual double Rate
        {
            get { return rate; }
            set { rate = value; }
        }

        public virtual string PriorityName
        {
            get { return priorityname; }
            set { priorityname = value; }
        }

        public virtual byte Priority
        {
            get { return priority; }
            set
            {
                // Stores the raw byte first, then derives the name from it.
                priority = value;
                // Casting a byte to an enum never fails, so every value yields a name. A defined
                // member gives its identifier, while an undefined value such as 200 gives the text
                // "200". Assigning PriorityName afterwards replaces this derived text.
                PriorityName = ((Gb4EnumDTO.IndentDetailPriority)priority).ToString();
            }
        }

        public virtual string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public virtual string IndentBeamTypeName
        {
            get { return indentbeamtypename; }
            set { indentbeamtypename = value; }
        }

        public virtual byte IndentBeamType
        {
            get { return indentbeamtype; }
            set
            {
                // Same order as Priority: the byte is kept first and the name is refreshed from
                // it.
                indentbeamtype = value;
                // Uses Gb4EnumDTO.IndentBeamType, so any byte, defined or not, produces text in
                // IndentBeamTypeName.
                IndentBeamTypeName = ((Gb4EnumDTO.IndentBeamType)indentbeamtype).ToString();
            }
        }

        public virtual double RevisedWidth
        {
            get { return revisedwidth; }
            set { revisedwidth = value; }
        }

        public virtual MachineTypeReport MachineType
        {
            get { return machinetype; }
            set { machinetype = value; }
        }

        public virtual MachineReport Machine
        {
            get { return machine; }
            set { machine = value; }
        }

        public virtual LotReport BeamLot
        {
            get { return beamlot; }
            set { beamlot = value; }
        }

        /// <summary>
        /// MetersPerPiece, WeavePick and WeaveWidth are plain doubles. Nothing here derives one
        /// from another or checks their range, so a zero may mean either unset or an actual zero.
        /// </summary>
        public virtual Double MetersPerPiece
        {
            get { return metersperpiece; }
            set { metersperpiece = value; }
        }

        public virtual Double WeavePick
        {
            get { return weavepick; }
            set { weavepick = value; }
        }

        public virtual Double WeaveWidth
        {
            get { return weavewidth; }
            set { weavewidth = value; }
        }

        public virtual ItemReport Item
        {
            get { return item; }
            set { item = value; }
        }

        public virtual FabricReport FabricItem
        {
            get { return fabricitem; }
            set { fabricitem = value; }
        }

        public virtual FabricReport FabricReport
        {
            get { return fabricreport; }
            set { fabricreport = value; }
        }

        /// <summary>
        /// Returns the material rows as the stored list reference itself, so rows added or removed
        /// through it change this object.
        /// </summary>
        public virtual IList<IndentMaterialReport> IndentMaterialArray
        {
            get { return indentmaterial; }
            set { indentmaterial = value; }
        }

        public virtual List<IndentReferenceDTO> IndentReferenceArray
        {
            get { return indentreferencedto; }
            set { indentreferencedto = value; }
        }

        public virtual List<IndentRoutingParameterDTO> IndentRoutingParameterArray
        {
            get { return indentroutingparameterdto; }
            set { indentroutingparameterdto = value; }
        }

        public virtual IList<IndentResourceReport> IndentResourceArray
        {
            get { return indentresource; }
            set { indentresource = value; }
        }

        public virtual List<WorkOrderLastBatchRejectionDTO> WorkOrderLastBatchRejectionArray
        {
            get { return workorderlastbatchrejectionarray; }
            set { workorderlastbatchrejectionarray = value; }
        }

        public virtual NestingPlanReport NestingPlan
        {
            get { return nestingplan; }
            set { nestingplan = value; }
        }

        public virtual MAllocationReport Allocation
        {
            get { return allocation; }
            set { allocation = value; }
        }

        public virtual string BOMCode
        {
            get { return bomcode; }
            set { bomcode = value; }
        }

        public virtual string BOMName
        {
            get { return bomname; }
            set { bomname = value; }
        }
        /// <summary>
        /// Unlike the other properties, this and RoutingDetailRemarks are not virtual, so a derived
        /// type cannot override them; they still only read and write their backing fields.
        /// </summary>
        public List<DocumentIndentResourceParameterDTO> IndentResourceParameterArray { get => indentresourceparameter; set => indentresourceparameter = value; }
        public string RoutingDetailRemarks { get => routingdetailremarks; set => routingdetailremarks = value; }
        #endregion

    }
}
