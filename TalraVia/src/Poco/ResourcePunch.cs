/*
 * Holds one punch event for a resource: the Resource, the Employee or Machine involved, a work
 * order typed as Indent, an MAllocation, a task id, the moment punched, a status byte, a quantity
 * and remarks. Unlike the production rows, it keeps date and time together in one DateTime, and it
 * references no production row.
 */
using System;
using Evrenia.AdminDAL.Poco;
using Evrenia.CostingDAL.Poco;
using Evrenia.PayrollDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// Marks the type for runtime serialization, which walks the private fields. Every non-null
    /// Resource, Employee, Machine, Indent and MAllocation it references must be serializable too
    /// for the whole graph to serialize.
    /// </summary>
    [Serializable]
    public class ResourcePunch
    {
        private int id;
        private Resource resource;
        private Employee employee;
        private Machine machine;
        private Indent workorder;
        private MAllocation allocation;
        /// <summary>
        /// A bare int rather than a reference, so nothing here checks that it names an existing
        /// task.
        /// </summary>
        private int taskid;
        private DateTime punchdatetime;
        /// <summary>
        /// A raw byte, with no codes checked here.
        /// </summary>
        private byte status;
        /// <summary>
        /// No unit field sits beside this quantity on this class.
        /// </summary>
        private double quantity;
        private string remarks;

        public ResourcePunch()
        {
        }

        public virtual int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public virtual Resource Resource
        {
            get
            {
                return resource;
            }
            set
            {
                resource = value;
            }
        }

        public virtual Employee Employee
        {
            get
            {
                return employee;
            }
            set
            {
                employee = value;
            }
        }

        public virtual Machine Machine
        {
            get
            {
                return machine;
            }
            set
            {
                machine = value;
            }
        }

        public virtual Indent WorkOrder
        {
            get
            {
                return workorder;
            }
            set
            {
                workorder = value;
            }
        }

        public virtual MAllocation Allocation
        {
            get
            {
                return allocation;
            }
            set
            {
                allocation = value;
            }
        }

        public virtual int TaskId
        {
            get
            {
                return taskid;
            }
            set
            {
                taskid = value;
            }
        }

        public virtual DateTime PunchDateTime
        {
            get
            {
                return punchdatetime;
            }
            set
            {
                punchdatetime = value;
            }
        }

        public virtual byte Status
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

        public virtual double Quantity
        {
            get
            {
                return quantity;
            }
            set
            {
                quantity = value;
            }
        }

        public virtual string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
            }
        }

    }
}
