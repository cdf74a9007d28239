/*
 * Holds the header of an inspection record: its date, organization unit, period, transaction type,
 * reference, work center, source and target stores, inspection area and type. It also holds the
 * detail and worker lists. The class extends GB4Transaction and adds its own Id. Every property is
 * a virtual accessor with no logic, so the totals are stored values rather than sums of the detail
 * lines, and the lists are null until a caller assigns them.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.AdminDAL.Poco;

namespace TalraVia.Poco
{
    public class Inspection : Evrenia.DevadminDAL.Poco.GB4Transaction
    {
        private int id;
        /// <summary>
        /// Reads DateTime.MinValue until set. The same applies to referencedate.
        /// </summary>
        private DateTime date;
        private OrganizationUnit ou;
        private Period period;
        private BIZTransactionType biztransactiontype;
        /// <summary>
        /// The reference number and reference date are separate values. Setting one does not check
        /// or fill the other.
        /// </summary>
        private string referencenumber;
        private DateTime referencedate;
        private WorkCenter workcenter;
        /// <summary>
        /// The from and to stores are separate references. Nothing stops both from pointing at the
        /// same Store.
        /// </summary>
        private Store fromstore;
        private Store tostore;
        /// <summary>
        /// Document number as text, null until assigned.
        /// </summary>
        private string number;
        private InspectionArea inspectionarea;
        /// <summary>
        /// Inspection type is free text rather than an enum, so any string is accepted.
        /// </summary>
        private string inspectiontype;

        /// <summary>
        /// These three load fields are independent: a transaction type, an Entity and an int id.
        /// Nothing here links the id to the entity or requires it to be non-zero.
        /// </summary>
        private BIZTransactionType loadbiztransactiontype;
        private Entity loadheaderobjecttype;
        private int loadheaderobjectid;

        /// <summary>
        /// Both totals are stored values. They do not change when the detail list is modified.
        /// </summary>
        private double totalpackquantity;
        private double totalquantity;

        private string remarks;
        /// <summary>
        /// These list fields share their names with their element types. They are exposed through
        /// the properties with the Array suffix.
        /// </summary>
        private IList<InspectionDetail> InspectionDetail;
        private IList<InspectionWorkerDetail> InspectionWorkerDetail;

        #region Properties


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

        public virtual System.DateTime Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value;
            }
        }

        public virtual OrganizationUnit OU
        {
            get
            {
                return this.ou;
            }
            set
            {
                this.ou = value;
            }
        }

        public virtual Period Period
        {
            get
            {
                return this.period;
            }
            set
            {
                this.period = value;
            }
        }

        public virtual BIZTransactionType BizTransactionType
        {
            get
            {
                return this.biztransactiontype;
            }
            set
            {
                this.biztransactiontype = value;
            }
        }

        public virtual string ReferenceNumber
        {
            get
            {
                return this.referencenumber;
            }
            set
            {
                this.referencenumber = value;
            }
        }

        public virtual System.DateTime ReferenceDate
        {
            get
            {
                return this.referencedate;
            }
            set
            {
                this.referencedate = value;
            }
        }

        public virtual WorkCenter WorkCenter
        {
            get
            {
                return this.workcenter;
            }
            set
            {
                this.workcenter = value;
            }
        }

        public virtual Store FromStore
        {
            get
            {
                return this.fromstore;
            }
            set
            {
                this.fromstore = value;
            }
        }

        public virtual Store ToStore
        {
            get
            {
                return this.tostore;
            }
            set
            {
                this.tostore = value;
            }
        }

        public virtual string Number
        {
            get
            {
                return this.number;
            }
            set
            {
                this.number = value;
            }
        }

        public virtual InspectionArea InspectionArea
        {
            get
            {
                return this.inspectionarea;
            }
            set
            {
                this.inspectionarea = value;
            }
        }

        public virtual string InspectionType
        {
            get
            {
                return this.inspectiontype;
            }
            set
            {
                this.inspectiontype = value;
            }
        }

        /// <summary>
        /// Separate from BizTransactionType. Either can be set without the other.
        /// </summary>
        public virtual BIZTransactionType LoadBizTransactionType
        {
            get
            {
                return this.loadbiztransactiontype;
            }
            set
            {
               this.loadbiztransactiontype = value;
            }
        }

       public virtual Entity LoadHeaderObjectType
        {
            get
            {
                return this.loadheaderobjecttype;
            }
            set
            {
                this.loadheaderobjecttype = value;
            }
        }

        /// <summary>
        /// Reads 0 when no id has been assigned.
        /// </summary>
        public virtual int LoadHeaderObjectId
        {
            get
            {
                return this.loadheaderobjectid;
            }
            set
            {
                this.loadheaderobjectid = value;
            }
        }

        public virtual double TotalPackQuantity
        {
            get
            {
                return this.totalpackquantity;
            }
            set
            {
                this.totalpackquantity = value;
            }
        }

        /// <summary>
        /// Returns the stored figure, not a sum over InspectionDetailArray.
        /// </summary>
        public virtual double TotalQuantity
        {
            get
            {
                return this.totalquantity;
            }
            set
            {
                this.totalquantity = value;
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

        /// <summary>
        /// Returns the list reference itself, so callers see and make changes on the same list. It
        /// is null until a list has been assigned.
        /// </summary>
        public virtual IList<InspectionDetail> InspectionDetailArray
        {
            get
            {
                return this.InspectionDetail;
            }
            set
            {
                this.InspectionDetail = value;
            }
        }

        /// <summary>
        /// Like the detail list, this returns the stored list directly and starts as null.
        /// </summary>
        public virtual IList<InspectionWorkerDetail> InspectionWorkerDetailArray
        {
            get
            {
                return this.InspectionWorkerDetail;
            }
            set
            {
                this.InspectionWorkerDetail = value;
            }
        }

        #endregion
    }
}
