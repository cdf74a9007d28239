/*
 * Holds the record of one machine. It covers identity and thumbnail, type and item classification,
 * and capacity, speed, efficiency and lot-per-day figures. It also holds service, supplier, bill
 * and purchase details, status codes and a last-number counter, plus placement in a work center,
 * process, batch and organization unit. Each property stores and returns its field unchanged
 * through a virtual accessor, with no validation or derived values. Related records such as
 * MachineType, Item and Party are held as object references rather than ids.
 */
using System;
using Evrenia.FrameworkDAL.Poco.UOM;
using Omu.ValueInjecter;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// Serializable covers the fields of Machine itself. Every referenced object, from MachineType
    /// to OrganizationUnit, must also be serializable, or serializing the graph throws
    /// SerializationException.
    /// </summary>
    [Serializable]
    public class Machine : GB4Master
    {
        int id;
        string code;
        string name;
        MachineType machinetype;
        ItemCategory category;
        ItemSubCategory subcategory;
        Model model;
        ItemBrand brand;
        /// <summary>
        /// YOM and Speed are Int16, the same type as short, range -32768..32767. An int cast into
        /// them wraps in unchecked code, so (short)40000 is stored as -25536.
        /// </summary>
        Int16 yom;
        /// <summary>
        /// Capacity, MinCapacity and MaxCapacity are not kept in order. For example, MinCapacity 50
        /// with MaxCapacity 10 and Capacity 100 is stored as given.
        /// </summary>
        double capacity;
        /// <summary>
        /// UOM is stored independently of the capacity figures. Changing it does not convert
        /// Capacity, MinCapacity or MaxCapacity.
        /// </summary>
        UOM uom;
        double mincapacity;
        double maxcapacity;
        Int16 speed;
        double lotperday;
        Item item;
        /// <summary>
        /// IsCritical, ServiceStatus and MachineStatusValue are bytes, not bools or enums. Any
        /// value from 0 to 255 is stored, so a flag could hold 2 as well as 0 or 1.
        /// </summary>
        byte iscritical;
        byte servicestatus;
        /// <summary>
        /// ServiceFromDate and ServiceToDate have no ordering check. Both read DateTime.MinValue
        /// until set.
        /// </summary>
        DateTime servicefromdate;
        DateTime servicetodate;
        /// <summary>
        /// ServiceProvider and Supplier are two separate Party references. The same party may be
        /// used for both, and either may be null.
        /// </summary>
        Party serviceprovider;
        Party supplier;
        string billnumber;
        /// <summary>
        /// BillDate, PurchaseDate and InstallationDate are independent. Installation before
        /// purchase is accepted.
        /// </summary>
        DateTime billdate;
        /// <summary>
        /// ValueInBill and MachineValue are separate doubles. Neither is derived from the other,
        /// and both default to 0.
        /// </summary>
        double valueinbill;
        DateTime purchasedate;
        DateTime installationdate;
        byte machinestatusvalue;
        double machinevalue;
        string mfrslno;
        WorkCenter workcenter;
        Process process;
        Batch batch;
        /// <summary>
        /// ItemLinkType is a byte code stored alongside Item, with no check that the two agree.
        /// </summary>
        byte itemlinktype;
        /// <summary>
        /// LastNumber is stored as given. The class never increments or resets it, and nothing here
        /// guards concurrent updates to it.
        /// </summary>
        int lastnumber;
        /// <summary>
        /// Efficiency is an unchecked double, so values outside any percentage range are kept
        /// as-is.
        /// </summary>
        double efficiency;
        OrganizationUnit organizationunit;
        string thumbnail;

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
        public virtual string Code
        {
            set
            {
                code = value;
            }
            get
            {
                return code;
            }
        }
        public virtual string Name
        {
            set
            {
                name = value;
            }
            get
            {
                return name;
            }
        }
        public virtual MachineType MachineType
        {
            set
            {
                machinetype = value;
            }
            get
            {
                return machinetype;
            }
        }
        public virtual ItemCategory Category
        {
            set
            {
                category = value;
            }
            get
            {
                return category;
            }
        }
        public virtual ItemSubCategory SubCategory
        {
            set
            {
                subcategory = value;
            }
            get
            {
                return subcategory;
            }
        }
        public virtual Model Model
        {
            set
            {
                model = value;
            }
            get
            {
                return model;
            }
        }
        public virtual ItemBrand Brand
        {
            set
            {
                brand = value;
            }
            get
            {
                return brand;
            }
        }
        public virtual Int16 YOM
        {
            set
            {
                yom = value;
            }
            get
            {
                return yom;
            }
        }
        public virtual double Capacity
        {
            set
            {
                capacity = value;
            }
            get
            {
                return capacity;
            }
        }
        public virtual UOM UOM
        {
            set
            {
                uom = value;
            }
            get
            {
                return uom;
            }
        }
        public virtual double MinCapacity
        {
            set
            {
                mincapacity = value;
            }
            get
            {
                return mincapacity;
            }
        }
        public virtual double MaxCapacity
        {
            set
            {
                maxcapacity = value;
            }
            get
            {
                return maxcapacity;
            }
        }
        public virtual Int16 Speed
        {
            set
            {
                speed = value;
            }
            get
            {
                return speed;
            }
        }
        public virtual double LotPerDay
        {
            set
            {
                lotperday = value;
            }
            get
            {
                return lotperday;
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
        public virtual byte IsCritical
        {
            set
            {
                iscritical = value;
            }
            get
            {
                return iscritical;
            }
        }
        public virtual byte ServiceStatus
        {
            set
            {
                servicestatus = value;
            }
            get
            {
                return servicestatus;
            }
        }
        public virtual DateTime ServiceFromDate
        {
            set
            {
                servicefromdate = value;
            }
            get
            {
                return servicefromdate;
            }
        }
        public virtual DateTime ServiceToDate
        {
            set
            {
                servicetodate = value;
            }
            get
            {
                return servicetodate;
            }
        }

        public virtual string BillNumber
        {
            set
            {
                billnumber = value;
            }
            get
            {
                return billnumber;
            }
        }

        public virtual Party ServiceProvider
        {
            set
            {
                serviceprovider = value;
            }
            get
            {
                return serviceprovider;
            }
        }

        public virtual Party Supplier
        {
            set
            {
                supplier = value;
            }
            get
            {
                return supplier;
            }
        }
        public virtual DateTime BillDate
        {
            set
            {
                billdate = value;
            }
            get
            {
                return billdate;
            }
        }
        public virtual double ValueInBill
        {
            set
            {
                valueinbill = value;
            }
            get
            {
                return valueinbill;
            }
        }
        public virtual DateTime PurchaseDate
        {
            set
            {
                purchasedate = value;
            }
            get
            {
                return purchasedate;
            }
        }
        public virtual DateTime InstallationDate
        {
            set
            {
                installationdate = value;
            }
            get
            {
                return installationdate;
            }
        }
        public virtual byte MachineStatusValue
        {
            set
            {
                machinestatusvalue = value;
            }
            get
            {
                return machinestatusvalue;
            }
        }
        public virtual string MfrSlNo
        {
            set
            {
                mfrslno = value;
            }
            get
            {
                return mfrslno;
            }
        }
        public virtual double MachineValue
        {
            set
            {
                machinevalue = value;
            }
            get
            {
                return machinevalue;
            }
        }
        public virtual WorkCenter WorkCenter
        {
            set
            {
                workcenter = value;
            }
            get
            {
                return workcenter;
            }
        }
        public virtual Process Process
        {
            set
            {
                process = value;
            }
            get
            {
                return process;
            }
        }
        public virtual Batch Batch
        {
            set
            {
                batch = value;
            }
            get
            {
                return batch;
            }
        }
        public virtual byte ItemLinkType
        {
            set
            {
                itemlinktype = value;
            }
            get
            {
                return itemlinktype;
            }
        }
        public virtual int LastNumber
        {
            set
            {
                lastnumber = value;
            }
            get
            {
                return lastnumber;
            }
        }
        public virtual double Efficiency
        {
            set
            {
                efficiency = value;
            }
            get
            {
                return efficiency;
            }
        }
        public virtual OrganizationUnit OrganizationUnit
        {
            set
            {
                organizationunit = value;
            }
            get
            {
                return organizationunit;
            }
        }
        public virtual string ThumbNail
        {
            set
            {
                thumbnail = value;
            }
            get
            {
                return thumbnail;
            }
        }
    }
}
