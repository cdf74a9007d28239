/*
 * Describes one line of an indent as an object graph. It links the line to its parent Indent, SKU,
 * item, routing, BOM, machine, lot, allocation and scheduling objects, together with planned and
 * allotted quantities. Each property is a virtual pass-through to its private field with no checks
 * or side effects, so references stay null and numbers stay 0 until set. IndentMaterialArray holds
 * IndentMaterial objects, and each of those points back to an IndentDetail. Nothing here keeps the
 * two directions in step.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.AdminDAL.Poco;
using Evrenia.CRMDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// The attribute covers this class's own fields. Every object reachable through them must also
    /// be serializable for runtime serialization of an instance to succeed.
    /// </summary>
    [Serializable]
    public class IndentDetail
    {
        private int id;
        /// <summary>
        /// Parent indent reference, null until assigned. The class does not add itself to any
        /// collection on the parent.
        /// </summary>
        private Indent indent;
        /// <summary>
        /// A 16-bit serial number, so it is limited to -32768 through 32767.
        /// </summary>
        private Int16 slno;
        private Entity linktype;
        private MMDetail mmdetail;
        /// <summary>
        /// Refers to another IndentDetail of the same type, so instances can form chains or cycles.
        /// The setter accepts any instance, including this one.
        /// </summary>
        private IndentDetail indentdetaildocument;
        private ProcessGroup processgroup;
        private WorkPlanDetail workplandetail;
        private SKU sku;
        private Routing routing;
        /// <summary>
        /// Planned quantity as a double. It is kept apart from PlannedQuantityForAllocation and
        /// IndentDetailQuantity, and none of them is derived from another.
        /// </summary>
        private double plannedquantity;
        private double rate;
        /// <summary>
        /// Priority is a byte, so it is limited to 0 through 255 and starts at 0.
        /// </summary>
        private Byte priority;
        private string remarks;
        /// <summary>
        /// A byte code with no enum, 0 on a new instance.
        /// </summary>
        private byte indentbeamtype;
        private double revisedwidth;
        private MachineType machinetype;
        private Machine machine;
        private Lot beamlot;
        private double metersperpiece;
        private double weavepick;
        private double weavewidth;
        private Item item;
        /// <summary>
        /// Reads DateTime.MinValue until a release date is assigned.
        /// </summary>
        private DateTime releasedate;
        /// <summary>
        /// Byte status code, independent of ReleaseDate. Setting one does not change the other.
        /// </summary>
        private byte releasestatus;
        private NestingPlan nestingplan;
        /// <summary>
        /// Two separate MAllocation references are kept: this one and generateallocation. They can
        /// point to the same object or to different ones.
        /// </summary>
        private MAllocation allocation;
        private Task task;
        private Call call;
        private MAllocation generateallocation;
        /// <summary>
        /// The routing detail is held as a bare int id, while Routing is an object. Nothing here
        /// checks that the id belongs to that routing.
        /// </summary>
        private int routingdetailid;
        private BOM bom;
        /// <summary>
        /// The list starts as null, not empty. Callers must assign a list before enumerating it or
        /// adding to it.
        /// </summary>
        private IList<IndentMaterial> indentmaterial;
        private double plannedquantityforallocation;
        private double indentdetailquantity;
        /// <summary>
        /// Good and rework allotments are stored separately. No total, and no check against the
        /// planned quantity, is computed here.
        /// </summary>
        private double allotedgoodquantity;
        private double allotedreworkquantity;
        private double nextlevelquantity;
        /// <summary>
        /// Stored as given. Nothing multiplies it by a quantity or divides by it, so a value of 0
        /// causes no error here.
        /// </summary>
        private double perquantity;
        public virtual int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }
        public virtual Indent Indent
        {
            get
            {
                return this.indent;
            }
            set
            {
                this.indent = value;
            }
        }
        public virtual Int16 SlNo
        {
            get
            {
                return this.slno;
            }
            set
            {
                this.slno = value;
            }
        }
        public virtual Entity LinkType
        {
            get
            {
                return this.linktype;
            }
            set
            {
                this.linktype = value;
            }
        }
        public virtual MMDetail MMDetail
        {
            get
            {
                return this.mmdetail;
            }
            set
            {
                this.mmdetail = value;
            }
        }
        /// <summary>
        /// Returns the linked IndentDetail object, or null when none was set.
        /// </summary>
        public virtual IndentDetail IndentDetailDocument
        {
            get
            {
                return this.indentdetaildocument;
            }
            set
            {
                this.indentdetaildocument = value;
            }
        }
        public virtual ProcessGroup ProcessGroup
        {
            get
            {
                return this.processgroup;
            }
            set
            {
                this.processgroup = value;
            }
        }
        public virtual WorkPlanDetail WorkPlanDetail
        {
            get
            {
                return this.workplandetail;
            }
            set
            {
                this.workplandetail = value;
            }
        }
        public virtual SKU SKU
        {
            get
            {
                return this.sku;
            }
            set
            {
                this.sku = value;
            }
        }
        public virtual Routing Routing
        {
            get
            {
                return this.routing;
            }
            set
            {
                this.routing = value;
            }
        }
        public virtual double PlannedQuantity
        {
            get
            {
                return this.plannedquantity;
            }
            set
            {
                this.plannedquantity = value;
            }
        }
        public virtual double Rate
        {
            get
            {
                return this.rate;
            }
            set
            {
                this.rate = value;
            }
        }
        public virtual Byte Priority
        {
            get
            {
                return this.priority;
            }
            set
            {
                this.priority = value;
            }
        }
        public virtual string Remarks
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

        public virtual byte IndentBeamType
        {
            get
            {
                return this.indentbeamtype;
            }
            set
            {
                this.indentbeamtype = value;
            }
        }

        public virtual double RevisedWidth
        {
            get
            {
                return this.revisedwidth;
            }
            set
            {
                this.revisedwidth = value;
            }
        }

        public virtual MachineType MachineType
        {
            get
            {
                return this.machinetype;
            }
            set
            {
                this.machinetype = value;
            }
        }

        public virtual Machine Machine
        {
            get
            {
                return this.machine;
            }
            set
            {
                this.machine = value;
            }
        }

        public virtual Lot BeamLot
        {
            get
            {
                return this.beamlot;
            }
            set
            {
                this.beamlot = value;
            }
        }

        public virtual double MetersPerPiece
        {
            get
            {
                return this.metersperpiece;
            }
            set
            {
                this.metersperpiece = value;
            }
        }

        public virtual double WeavePick
        {
            get
            {
                return this.weavepick;
            }
            set
            {
                this.weavepick = value;
            }
        }

        public virtual double WeaveWidth
        {
            get
            {
                return this.weavewidth;
            }
            set
            {
                this.weavewidth = value;
            }
        }

        public virtual Item Item
        {
            get
            {
                return this.item;
            }
            set
            {
                this.item = value;
            }
        }

        public virtual DateTime ReleaseDate
        {
            get
            {
                return this.releasedate;
            }
            set
            {
                this.releasedate = value;
            }
        }

        public virtual byte ReleaseStatus
        {
            get
            {
                return this.releasestatus;
            }
            set
            {
                this.releasestatus = value;
            }
        }



        public virtual NestingPlan NestingPlan
        {
            get
            {
                return this.nestingplan;
            }
            set
            {
                this.nestingplan = value;
            }
        }

        public virtual MAllocation Allocation
        {
            get
            {
                return this.allocation;
            }
            set
            {
                this.allocation = value;
            }
        }


        /// <summary>
        /// From here on, the accessors use the field name without this., which reads and writes the
        /// same instance field.
        /// </summary>
        public virtual Task Task
        {
            get
            {
                return task;
            }
            set
            {
                task = value;
            }
        }


        public virtual Call Call
        {
            get
            {
                return call;
            }
            set
            {
                call = value;
            }
        }


        public virtual MAllocation GenerateAllocation
        {
            get
            {
                return generateallocation;
            }
            set
            {
                generateallocation = value;
            }
        }


        public virtual int RoutingDetailId
        {
            get
            {
                return routingdetailid;
            }
            set
            {
                routingdetailid = value;
            }
        }


        public virtual BOM Bom
        {
            get
            {
                return bom;
            }

            set
            {
                bom = value;
            }
        }


        /// <summary>
        /// Returns the stored list reference directly, not a copy. Items added or removed through
        /// the returned list change this instance's contents.
        /// </summary>
        public virtual IList<IndentMaterial> IndentMaterialArray
        {
            get
            {
                return indentmaterial;
            }
            set
            {
                indentmaterial = value;
            }
        }


        /// <summary>
        /// Independent of PlannedQuantity. Assigning either leaves the other as it was.
        /// </summary>
        public virtual double PlannedQuantityForAllocation
        {
            get
            {
                return plannedquantityforallocation;
            }
            set
            {
                plannedquantityforallocation = value;
            }
        }


        /// <summary>
        /// Stored value only. It is not the sum of the IndentMaterialArray entries and does not
        /// change when that list changes.
        /// </summary>
        public virtual double IndentDetailQuantity
        {
            get
            {
                return indentdetailquantity;
            }

            set
            {
                indentdetailquantity = value;
            }
        }


        public virtual double AllotedGoodQuantity
        {
            get
            {
                return allotedgoodquantity;
            }
            set
            {
                allotedgoodquantity = value;
            }
        }


        public virtual double AllotedReworkQuantity
        {
            get
            {
                return allotedreworkquantity;
            }
            set
            {
                allotedreworkquantity = value;
            }
        }


        /// <summary>
        /// Kept as its own figure. It is not computed from the allotted good or rework quantities.
        /// </summary>
        public virtual double NextLevelQuantity
        {
            get
            {
                return nextlevelquantity;
            }
            set
            {
                nextlevelquantity = value;
            }
        }


        public virtual double PerQuantity
        {
            get
            {
                return perquantity;
            }
            set
            {
                perquantity = value;
            }
        }
    }
}
