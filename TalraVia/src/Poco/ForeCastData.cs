/*
 * Holds one forecast quantity row for a ForeCast. It records where the row applies, what item
 * level it covers, a date range and period type, forecast and consumed quantities, a status and
 * version, and audit ids and times. Unlike ForeCast, it does not derive from GB4Master and keeps
 * its own created and modified fields. Each property is a virtual get/set, so nothing here
 * enforces which item-level references are filled or keeps consumption within the forecast.
 */
namespace TalraVia.Poco
{
    using System;
    using AdminPoco = Evrenia.AdminDAL.Poco;
    using CommonPoco = Evrenia.DevadminDAL.Poco;
    using FrameworkPoco = Evrenia.FrameworkDAL.Poco;
    using Evrenia.PayrollDAL.Poco;
    
    public class ForeCastData
    {
        private int id;
        /// <summary>
        /// In these classes this reference is the only link between a row and its forecast, because
        /// ForeCast declares no list of rows.
        /// </summary>
        private ForeCast forecast;
        private Evrenia.AdminDAL.Poco.OrganizationUnit ou;
        private Store store;
        /// <summary>
        /// Item, SKU, Category and SubCategory are separate references that may all be set or all
        /// be null. The row does not check that the SKU belongs to the Item or that the subcategory
        /// belongs to the category.
        /// </summary>
        private Item item;
        private SKU sku;
        private ItemCategory category;
        private ItemSubCategory subcategory;
        /// <summary>
        /// PeriodType is stored on each row and is not read from ForeCast.PeriodType.
        /// </summary>
        private byte periodtype;
        /// <summary>
        /// This class does not check the order of FromDate and ToDate, so a ToDate before FromDate
        /// is stored as given. Unset dates read as DateTime.MinValue.
        /// </summary>
        private DateTime fromdate;
        private DateTime todate;
        /// <summary>
        /// Quantity and ConsumedQuantity are independent doubles. With Quantity 100 and
        /// ConsumedQuantity 130, nothing here clips or flags the excess.
        /// </summary>
        private double quantity;
        /// <summary>
        /// ConfidencePercent is a double with no range check.
        /// </summary>
        private double confidencepercent;
        private string remarks;
        private Evrenia.AccountsDAL.Poco.Party party;
        private Evrenia.AdminDAL.Poco.MAllocation allocation;
        /// <summary>
        /// Task is a bare int rather than a reference, so 0 cannot be told apart from unset.
        /// </summary>
        private int task;
        private double consumedquantity;
        /// <summary>
        /// FcStatus is a byte code and FcVersion is an int. Neither changes when other properties
        /// are set, so any version increase happens in the caller.
        /// </summary>
        private byte fcstatus;
        private int fcversion;
        /// <summary>
        /// No setter here fills in the audit fields. CreatedById and ModifiedById default to 0, and
        /// the two times default to DateTime.MinValue.
        /// </summary>
        private int createdbyid;
        private DateTime createdon;
        private int modifiedbyid;
        private DateTime modifiedon;   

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

        public virtual ForeCast ForeCast
        {
            get
            {
                return forecast;
            }
            set
            {
                forecast = value;
            }
        }

        public virtual Evrenia.AdminDAL.Poco.OrganizationUnit OU
        {
            get
            {
                return ou;
            }
            set
            {
                ou = value;
            }
        }

        public virtual Store Store
        {
            get
            {
                return store;
            }
            set
            {
                store = value;
            }
        }

        public virtual Item Item
        {
            get
            {
                return item;
            }
            set
            {
                item = value;
            }
        }

        public virtual SKU SKU
        {
            get
            {
                return sku;
            }
            set
            {
                sku = value;
            }
        }

        public virtual ItemCategory Category
        {
            get
            {
                return category;
            }
            set
            {
                category = value;
            }
        }

        public virtual ItemSubCategory SubCategory
        {
            get
            {
                return subcategory;
            }
            set
            {
                subcategory = value;
            }
        }

        public virtual byte PeriodType
        {
            get
            {
                return periodtype;
            }
            set
            {
                periodtype = value;
            }
        }

        public virtual DateTime FromDate
        {
            get
            {
                return fromdate;
            }
            set
            {
                fromdate = value;
            }
        }

        public virtual DateTime ToDate
        {
            get
            {
                return todate;
            }
            set
            {
                todate = value;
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

        public virtual double ConfidencePercent
        {
            get
            {
                return confidencepercent;
            }
            set
            {
                confidencepercent = value;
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

        public virtual Evrenia.AccountsDAL.Poco.Party Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
            }
        }

        public virtual Evrenia.AdminDAL.Poco.MAllocation Allocation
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

        public virtual int Task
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

        public virtual double ConsumedQuantity
        {
            get
            {
                return consumedquantity;
            }
            set
            {
                consumedquantity = value;
            }
        }

        public virtual byte FcStatus
        {
            get
            {
                return fcstatus;
            }
            set
            {
                fcstatus = value;
            }
        }

        public virtual int FcVersion
        {
            get
            {
                return fcversion;
            }
            set
            {
                fcversion = value;
            }
        }

        public virtual int CreatedById
        {
            get
            {
                return createdbyid;
            }
            set
            {
                createdbyid = value;
            }
        }

        public virtual DateTime CreatedOn
        {
            get
            {
                return createdon;
            }
            set
            {
                createdon = value;
            }
        }

        public virtual int ModifiedById
        {
            get
            {
                return modifiedbyid;
            }
            set
            {
                modifiedbyid = value;
            }
        }

        public virtual DateTime ModifiedOn
        {
            get
            {
                return modifiedon;
            }
            set
            {
                modifiedon = value;
            }
        }
    }
}
