/*
 * Describes one resource assigned to an operation. It carries the ids of every parent level
 * (production, detail, process, operation), the production number and reference, and the resource
 * itself. It also holds the resource's type with an employee-type id, a machine-type id and a
 * nature byte, an employee and a machine, a duration, a start and an end, a quantity with its unit
 * of measure, and a machine speed. Its ProductionStoppageArray holds the stoppages recorded
 * against it. Each ProductionStoppageDTO repeats this resource's id in its own
 * ProductionResourceId.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Production
{
    public class ProductionResourceDTO
    {
        public int ProductionResourceId
        {
            get { return productionresourceid; }
            set { productionresourceid = value; }
        }

        /// <summary>
        /// ProductionId, ProductionDetailId, ProductionProcessId and ProductionOperationId are
        /// plain copies of parent ids. Moving this object into another operation's list does not
        /// change ProductionOperationId.
        /// </summary>
        public int ProductionId
        {
            get { return productionid; }
            set { productionid = value; }
        }

        public string ProductionNumber
        {
            get
            {
                return productionnumber;
            }
            set
            {
                productionnumber = value;
            }
        }

        /// <summary>
        /// ProductionReferenceDate is a DateTime struct and reads DateTime.MinValue until it is
        /// set.
        /// </summary>
        public DateTime ProductionReferenceDate
        {
            get
            {
                return productionreferencedate;
            }
            set
            {
                productionreferencedate = value;
            }
        }

        public string ProductionReferenceNumber
        {
            get
            {
                return productionreferencenumber;
            }
            set
            {
                productionreferencenumber = value;
            }
        }

        public int ProductionDetailId
        {
            get { return productiondetailid; }
            set { productiondetailid = value; }
        }



        public int ProductionProcessId
        {
            get { return productionprocessid; }
            set { productionprocessid = value; }
        }



        public int ProductionOperationId
        {
            get { return productionoperationid; }
            set { productionoperationid = value; }
        }



        /// <summary>
        /// ProductionResourceSlNo is a short, so it is limited to -32768 through 32767.
        /// </summary>
        public short ProductionResourceSlNo
        {
            get { return productionresourceslno; }
            set { productionresourceslno = value; }
        }

        public int ResourceId
        {
            get { return resourceid; }
            set { resourceid = value; }
        }

        public string ResourceCode
        {
            get { return resourcecode; }
            set { resourcecode = value; }
        }

        public string ResourceName

        {
            get { return resourcename; }
            set { resourcename = value; }
        }

        public int ResourceTypeId
        {
            get { return resourcetypeid; }
            set { resourcetypeid = value; }
        }

        public string ResourceTypeCode
        {
            get
            {
                return resourcetypecode;
            }
            set
            {
                resourcetypecode = value;
            }
        }

        public string ResourceTypeName
        {
            get
            {
                return resourcetypename;
            }
            set
            {
                resourcetypename = value;
            }
        }



        /// <summary>
        /// ResourceTypeEmployeeTypeId and ResourceTypeMachineTypeId have no initializer, so they
        /// start at 0. EmployeeId and MachineId start at -1, which means a new resource reports
        /// different defaults for type ids and instance ids.
        /// </summary>
        public int ResourceTypeEmployeeTypeId
        {
            get { return resourcetypeemployeetypeid; }
            set { resourcetypeemployeetypeid = value; }
        }



        public int ResourceTypeMachineTypeId
        {
            get { return resourcetypemachinetypeid; }
            set { resourcetypemachinetypeid = value; }
        }

        /// <summary>
        /// ResourceTypeResourceNature is a byte from 0 to 255 that starts at 0 and is stored
        /// without interpretation.
        /// </summary>
        public byte ResourceTypeResourceNature
        {
            get { return resourcetyperesourcenature; }
            set { resourcetyperesourcenature = value; }
        }

        /// <summary>
        /// EmployeeId and MachineId can both be set on one resource, and the class does not require
        /// one or the other.
        /// </summary>
        public int EmployeeId
        {
            get { return employeeid; }
            set { employeeid = value; }
        }



        public string EmployeeCode
        {
            get { return employeecode; }
            set { employeecode = value; }
        }



        public string EmployeeName
        {
            get { return employeename; }
            set { employeename = value; }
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
  
        /// <summary>
        /// ProductionResourceDuration is an int that is not computed from start and end. A resource
        /// whose start and end lie an hour apart still reports 0 until a caller assigns the
        /// duration.
        /// </summary>
        public int ProductionResourceDuration
        {
            get { return productionresourceduration; }
            set { productionresourceduration = value; }
        }

        public DateTime ProductionResourceStartDate
        {
            get { return productionresourcestartdate; }
            set { productionresourcestartdate = value; }
        }



        /// <summary>
        /// Start and end each use three members, a DateTime, a short and a string. None is derived
        /// from another.
        /// </summary>
        public short ProductionResourceStartTime
        {
            get { return productionresourcestarttime; }
            set { productionresourcestarttime = value; }
        }

        public string ProductionResourceCalStartTime
        {
            get { return productionresourcecalstarttime; }
            set { productionresourcecalstarttime = value; }
        }



        public DateTime ProductionResourceEndDate
        {
            get { return productionresourceenddate; }
            set { productionresourceenddate = value; }
        }



        public short ProductionResourceEndTime
        {
            get { return productionresourceendtime; }
            set { productionresourceendtime = value; }
        }



        public string ProductionResourceCalEndTime
        {
            get { return productionresourcecalendtime; }
            set { productionresourcecalendtime = value; }
        }



        /// <summary>
        /// ProductionResourceQuantity is a double, so fractional values are kept but not always
        /// exactly. Its unit is given by the separate UOMId, UOMCode and UOMName.
        /// </summary>
        public double ProductionResourceQuantity
        {
            get { return productionresourcequantity; }
            set { productionresourcequantity = value; }
        }

        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }

        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }
        /// <summary>
        /// The setter stores the list reference passed in. Null is accepted and is then returned in
        /// place of the empty list created with the object.
        /// </summary>
        public List<ProductionStoppageDTO> ProductionStoppageArray
        {
            get
            {
                return productionstoppagearray;
            }
            set
            {
                productionstoppagearray = value;
            }
        }
        /// <summary>
        /// This is the only virtual member among these DTOs, so a derived class can override how
        /// machine speed is read or stored. Every other property here is non-virtual.
        /// </summary>
        public virtual decimal ProductionResourceMachineSpeed
        {
            get
            {
                return productionresourcemachinespeed;
            }
            set
            {
                productionresourcemachinespeed = value;
            }
        }
        private int productionresourceid;
        private string productionnumber;
        private DateTime productionreferencedate;
        private string productionreferencenumber;
        private short productionresourceslno;
        private string resourcecode;
        private string resourcename;
        private string resourcetypecode;
        private string resourcetypename;
        private int resourcetypeemployeetypeid;
        private int resourcetypemachinetypeid;
        private byte resourcetyperesourcenature;
        private string employeecode;
        private string employeename;
        private string machinecode;
        private string machinename;
        private int productionresourceduration;
        private DateTime productionresourcestartdate;
        private short productionresourcestarttime;
        private string productionresourcecalstarttime;
        private DateTime productionresourceenddate;
        private short productionresourceendtime;
        private string productionresourcecalendtime;
        private double productionresourcequantity;
        private string uomcode;
        private string uomname;
        private decimal productionresourcemachinespeed;
        /// <summary>
        /// All parent ids, ResourceId, ResourceTypeId, EmployeeId, MachineId and UOMId start at -1.
        /// ProductionResourceId has no initializer and starts at 0.
        /// </summary>
        private int productionid = -1;
        private int productiondetailid = -1;
        private int productionprocessid = -1;
        private int productionoperationid = -1;
        private int resourceid = -1;
        private int resourcetypeid = -1;
        private int employeeid = -1;
        private int machineid = -1;
        private int uomid = -1;        

        /// <summary>
        /// This field has no modifier, so it is private. It is created per instance, so each
        /// resource starts with its own empty stoppage list.
        /// </summary>
        List<ProductionStoppageDTO> productionstoppagearray = new List<ProductionStoppageDTO>();

    }
}
