/*
 * Holds one line of a master schedule: the parent MasterSchedule, an item and SKU, and a source
 * given as a type code plus an Entity and id. It also holds a date range with a day count, daily,
 * total, planned and balance quantities, party and allocation, task and run ids, and a reference
 * number and date. Audit fields record who created and last changed the line. Every property
 * stores and returns its field unchanged, so no quantity or the day count is derived from the
 * others. Creator and modifier are held as plain int ids with dates, and this class never fills
 * them in itself.
 */
using System;
using Omu.ValueInjecter;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;

namespace TalraVia.Poco
{
    public class MasterScheduleDetail
    {
        int id;
        MasterSchedule masterschedule;
        /// <summary>
        /// SlNo is an int here, unlike the short Slno in LabelNeedle. Nothing keeps it unique
        /// within its schedule.
        /// </summary>
        int slno;
        Item item;
        SKU sku;
        /// <summary>
        /// SourceType, SourceObjectType and SourceObjectId describe the originating record by code,
        /// entity and id. Nothing checks that the id exists, matches the entity or agrees with the
        /// code.
        /// </summary>
        byte sourcetype;
        Entity sourceobjecttype;
        int sourceobjectid;
        /// <summary>
        /// Days is not computed from DateFrom and DateTo. For example, dates five days apart with
        /// Days left unset still read 0, and a DateTo earlier than DateFrom is also accepted.
        /// </summary>
        DateTime datefrom;
        DateTime dateto;
        /// <summary>
        /// Days is Int16, range -32768..32767. An int count above that limit wraps when cast in
        /// unchecked code.
        /// </summary>
        Int16 days;
        /// <summary>
        /// No quantity is derived from another. Days = 5 with DailyQuantity = 10 leaves
        /// TotalQuantity as assigned, 0 by default, not 50. Likewise, TotalQuantity 50 with
        /// PlannedQuantity 30 does not set BalanceQuantity to 20.
        /// </summary>
        double dailyquantity;
        double totalquantity;
        double plannedquantity;
        double balancequantity;
        Party party;
        /// <summary>
        /// Allocation and Party are independent references, and either may be null.
        /// </summary>
        MAllocation allocation;
        /// <summary>
        /// TaskId and MRPRunId are plain ints that default to 0. They are not object references, so
        /// nothing here checks what they point to.
        /// </summary>
        int taskid;
        string remarks;
        /// <summary>
        /// Relief is a byte code accepting any value from 0 to 255.
        /// </summary>
        byte relief;
        string referencenumber;
        DateTime referencedate;
        int mrprunid;
        /// <summary>
        /// CreatedById and ModifiedById default to 0, and CreatedOn and ModifiedOn default to
        /// DateTime.MinValue. Nothing here stamps them when a line is created or changed.
        /// </summary>
        int createdbyid;
        DateTime createdon;
        int modifiedbyid;
        DateTime modifiedon;


        public virtual int Id
        {
            set
            {
                id = value;
            }
            get
            {
                return id;
            }
        }
        public virtual MasterSchedule MasterSchedule
        {
            set
            {
                masterschedule = value;
            }
            get
            {
                return masterschedule;
            }
        }
        public virtual int SlNo
        {
            set
            {
                slno = value;
            }
            get
            {
                return slno;
            }
        }
        public virtual Item Item
        {
            set
            {
                item = value;
            }
            get
            {
                return item;
            }
        }
        public virtual SKU SKU
        {
            set
            {
                sku = value;
            }
            get
            {
                return sku;
            }
        }
        public virtual byte SourceType
        {
            set
            {
                sourcetype = value;
            }
            get
            {
                return sourcetype;
            }
        }
        public virtual Entity SourceObjectType
        {
            set
            {
                sourceobjecttype = value;
            }
            get
            {
                return sourceobjecttype;
            }
        }
        public virtual int SourceObjectId
        {
            set
            {
                sourceobjectid = value;
            }
            get
            {
                return sourceobjectid;
            }
        }
        public virtual DateTime DateFrom
        {
            set
            {
                datefrom = value;
            }
            get
            {
                return datefrom;
            }
        }
        public virtual DateTime DateTo
        {
            set
            {
                dateto = value;
            }
            get
            {
                return dateto;
            }
        }
        public virtual Int16 Days
        {
            set
            {
                days = value;
            }
            get
            {
                return days;
            }
        }
        public virtual double DailyQuantity
        {
            set
            {
                dailyquantity = value;
            }
            get
            {
                return dailyquantity;
            }
        }
        public virtual double TotalQuantity
        {
            set
            {
                totalquantity = value;
            }
            get
            {
                return totalquantity;
            }
        }
        public virtual double PlannedQuantity
        {
            set
            {
                plannedquantity = value;
            }
            get
            {
                return plannedquantity;
            }
        }
        public virtual double BalanceQuantity
        {
            set
            {
                balancequantity = value;
            }
            get
            {
                return balancequantity;
            }
        }
        public virtual Party Party
        {
            set
            {
                party = value;
            }
            get
            {
                return party;
            }
        }
        public virtual MAllocation Allocation
        {
            set
            {
                allocation = value;
            }
            get
            {
                return allocation;
            }
        }
        public virtual int TaskId
        {
            set
            {
                taskid = value;
            }
            get
            {
                return taskid;
            }
        }
        public virtual string Remarks
        {
            set
            {
                remarks = value;
            }
            get
            {
                return remarks;
            }
        }
        public virtual byte Relief
        {
            set
            {
                relief = value;
            }
            get
            {
                return relief;
            }
        }
        public virtual string ReferenceNumber
        {
            set
            {
                referencenumber = value;
            }
            get
            {
                return referencenumber;
            }
        }
        public virtual DateTime ReferenceDate
        {
            set
            {
                referencedate = value;
            }
            get
            {
                return referencedate;
            }
        }
        public virtual int MRPRunId
        {
            set
            {
                mrprunid = value;
            }
            get
            {
                return mrprunid;
            }
        }
        public virtual int CreatedById
        {
            set
            {
                createdbyid = value;
            }
            get
            {
                return createdbyid;
            }
        }
        public virtual DateTime CreatedOn
        {
            set
            {
                createdon = value;
            }
            get
            {
                return createdon;
            }
        }
        public virtual int ModifiedById
        {
            set
            {
                modifiedbyid = value;
            }
            get
            {
                return modifiedbyid;
            }
        }
        public virtual DateTime ModifiedOn
        {
            set
            {
                modifiedon = value;
            }
            get
            {
                return modifiedon;
            }
        }
    }
}
