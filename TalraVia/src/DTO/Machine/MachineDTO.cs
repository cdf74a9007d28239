/*
 * Carries one machine record as mutable properties over private fields, with no logic beyond get
 * and set. Most related entities appear as an id beside its code and name text: machine type,
 * category, subcategory, model, brand, UOM, item, service provider, supplier, work center,
 * process, organization unit, and a batch with number and name. Around these sit numeric
 * specifications, service, bill, purchase and installation values, and audit, sort, status and
 * version fields. No setter validates or cross-checks anything, so whatever fills the object
 * decides whether ids, text and ranges agree.
 */
using System;

namespace TalraVia.DTO.Machine
{
    public class MachineDTO
    {
        /// <summary>
        /// Every int id in this class starts at 0, unlike the -1 initializers on some ids in
        /// LotTypeDTO and MaterialAccountDTO, so an unset id here reads 0.
        /// </summary>
        int machineid;
        /// <summary>
        /// Strings start at null until assigned; calling a method such as Trim on an unset
        /// MachineCode throws NullReferenceException.
        /// </summary>
        string machinecode;
        string machinename;
        /// <summary>
        /// Each id/code/name triple from here on is three independent fields; changing
        /// MachineTypeId alone leaves MachineTypeCode and MachineTypeName holding their earlier
        /// text.
        /// </summary>
        int machinetypeid;
        string machinetypecode;
        string machinetypename;
        int categoryid;
        string categorycode;
        string categoryname;
        int subcategoryid;
        string subcategorycode;
        string subcategoryname;
        /// <summary>
        /// Model and brand follow the same triple pattern, with no link enforced between the model
        /// and the brand stored with it.
        /// </summary>
        int modelid;
        string modelcode;
        string modelname;
        int brandid;
        string brandcode;
        string brandname;
        /// <summary>
        /// short field, so assigning from an int variable needs a cast such as (short)n; an int
        /// holding 32768 cast this way becomes -32768 in an unchecked context.
        /// </summary>
        short machineyom;
        /// <summary>
        /// Capacity, minimum and maximum are three separate doubles; any ordering between them,
        /// such as min 10 &lt;= capacity 12 &lt;= max 15, is left to the caller because the setters
        /// compare nothing.
        /// </summary>
        double machinecapacity;
        /// <summary>
        /// UOM id, code and name are stored next to the capacity values, but this class does not
        /// convert capacities between units.
        /// </summary>
        int uomid;
        string uomcode;
        string uomname;
        double machinemincapacity;
        double machinemaxcapacity;
        /// <summary>
        /// Speed is a short, so unlike the capacity doubles it holds only whole numbers; a value
        /// like 12.5 must be rounded or cast before assignment.
        /// </summary>
        short machinespeed;
        /// <summary>
        /// double, so a fractional rate such as 0.5 is stored as given.
        /// </summary>
        double machinelotperday;
        int itemid;
        string itemcode;
        string itemname;
        /// <summary>
        /// Held as a byte, not a bool, so it accepts 0 to 255; any test on it has to decide for
        /// itself which values count as set.
        /// </summary>
        byte machineiscritical;
        /// <summary>
        /// byte, stored separately from machinemachinestatusvalue and machinestatus; the three are
        /// never compared or derived from one another here.
        /// </summary>
        byte machineservicestatus;
        /// <summary>
        /// Service from and to dates default to DateTime.MinValue and are independent; nothing
        /// keeps the from date at or before the to date.
        /// </summary>
        DateTime machineservicefromdate;
        DateTime machineservicetodate;
        /// <summary>
        /// Service provider and supplier each get their own id/code/name triple, so the two can
        /// hold different ids at the same time.
        /// </summary>
        int serviceproviderid;
        string serviceprovidercode;
        string serviceprovidername;
        int supplierid;
        string suppliercode;
        string suppliername;
        /// <summary>
        /// Bill number is free text; no format or uniqueness is checked when it is set.
        /// </summary>
        string machinebillnumber;
        DateTime machinebilldate;
        /// <summary>
        /// Bill value and MachineMachineValue are doubles, so decimal amounts round in binary: 0.1
        /// + 0.2 stored here reads back as 0.30000000000000004.
        /// </summary>
        double machinevalueinbill;
        /// <summary>
        /// Purchase and installation dates are separate DateTime values, with no order enforced
        /// between them or against the bill date.
        /// </summary>
        DateTime machinepurchasedate;
        DateTime machineinstallationdate;
        byte machinemachinestatusvalue;
        double machinemachinevalue;
        /// <summary>
        /// MfrSlNo is kept as a string, so values with letters or leading zeros are stored exactly
        /// as given.
        /// </summary>
        string machinemfrslno;
        /// <summary>
        /// Work center and process triples sit side by side; nothing here relates the process to
        /// the work center.
        /// </summary>
        int workcenterid;
        string workcentercode;
        string workcentername;
        int processid;
        string processcode;
        string processname;
        /// <summary>
        /// Batch id and number are declared here, while batchname is declared at the end of the
        /// field list; all three are exposed by adjacent properties.
        /// </summary>
        int batchid;
        string batchnumber;
        /// <summary>
        /// byte, independent of ItemLinkDTO's ItemLinkLinkType even though both are bytes; no
        /// shared enum constrains either.
        /// </summary>
        byte machineitemlinktype;
        /// <summary>
        /// int, so it tops out at 2147483647; a caller that increments it past that gets
        /// -2147483648 in an unchecked context.
        /// </summary>
        int machinelastnumber;
        /// <summary>
        /// double with no range check, so negative or very large values are stored as given.
        /// </summary>
        double machineefficiency;
        /// <summary>
        /// Stored as a plain string; this class neither loads nor validates its contents.
        /// </summary>
        string machinethumbnail;
        /// <summary>
        /// Creator and modifier ids, dates and names are six independent fields; the names are not
        /// looked up from the ids here.
        /// </summary>
        int machinecreatedbyid;
        /// <summary>
        /// DateTime is a value type, so these dates cannot be null and read DateTime.MinValue until
        /// assigned.
        /// </summary>
        DateTime machinecreatedon;
        int machinemodifiedbyid;
        DateTime machinemodifiedon;
        string machinecreatedbyname;
        string machinemodifiedbyname;
        /// <summary>
        /// Sort order and version are shorts, limited to -32768 to 32767; status is a byte, limited
        /// to 0 to 255.
        /// </summary>
        short machinesortorder;
        byte machinestatus;
        short machineversion;
        /// <summary>
        /// Organization unit triple, declared after the audit fields; its properties come last in
        /// the class.
        /// </summary>
        int organizationunitid;
        string organizationunitcode;
        string organizationunitname;
        /// <summary>
        /// Declared last but exposed by BatchName between BatchNumber and MachineItemLinkType;
        /// field and property order have no effect on behaviour.
        /// </summary>
        string batchname;

        #region properties

        public int MachineId
        {
            get
            {
                return machineid;
            }
            set
            {
                machineid = value;
            }
        }

        public string MachineCode
        {
            get
            {
                return machinecode;
            }
            set
            {
                machinecode = value;
            }
        }

        public string MachineName
        {
            get
            {
                return machinename;
            }
            set
            {
                machinename = value;
            }
        }

        public int MachineTypeId
        {
            get
            {
                return machinetypeid;
            }
            set
            {
                machinetypeid = value;
            }
        }

        public string MachineTypeCode
        {
            get
            {
                return machinetypecode;
            }
            set
            {
                machinetypecode = value;
            }
        }

        public string MachineTypeName
        {
            get
            {
                return machinetypename;
            }
            set
            {
                machinetypename = value;
            }
        }

        public int CategoryId
        {
            get
            {
                return categoryid;
            }
            set
            {
                categoryid = value;
            }
        }

        public string CategoryCode
        {
            get
            {
                return categorycode;
            }
            set
            {
                categorycode = value;
            }
        }

        public string CategoryName
        {
            get
            {
                return categoryname;
            }
            set
            {
                categoryname = value;
            }
        }

        public int SubCategoryId
        {
            get
            {
                return subcategoryid;
            }
            set
            {
                subcategoryid = value;
            }
        }

        public string SubCategoryCode
        {
            get
            {
                return subcategorycode;
            }
            set
            {
                subcategorycode = value;
            }
        }

        public string SubCategoryName
        {
            get
            {
                return subcategoryname;
            }
            set
            {
                subcategoryname = value;
            }
        }

        public int ModelId
        {
            get
            {
                return modelid;
            }
            set
            {
                modelid = value;
            }
        }

        public string ModelCode
        {
            get
            {
                return modelcode;
            }
            set
            {
                modelcode = value;
            }
        }

        public string ModelName
        {
            get
            {
                return modelname;
            }
            set
            {
                modelname = value;
            }
        }

        public int BrandId
        {
            get
            {
                return brandid;
            }
            set
            {
                brandid = value;
            }
        }

        public string BrandCode
        {
            get
            {
                return brandcode;
            }
            set
            {
                brandcode = value;
            }
        }

        public string BrandName
        {
            get
            {
                return brandname;
            }
            set
            {
                brandname = value;
            }
        }

        /// <summary>
        /// Returns the short unchanged; a caller can widen it to int without a cast.
        /// </summary>
        public short MachineYOM
        {
            get
            {
                return machineyom;
            }
            set
            {
                machineyom = value;
            }
        }

        /// <summary>
        /// Returns the stored double; no unit conversion happens despite the UOM fields alongside.
        /// </summary>
        public double MachineCapacity
        {
            get
            {
                return machinecapacity;
            }
            set
            {
                machinecapacity = value;
            }
        }

        public int UOMId
        {
            get
            {
                return uomid;
            }
            set
            {
                uomid = value;
            }
        }

        public string UOMCode
        {
            get
            {
                return uomcode;
            }
            set
            {
                uomcode = value;
            }
        }

        public string UOMName
        {
            get
            {
                return uomname;
            }
            set
            {
                uomname = value;
            }
        }

        public double MachineMinCapacity
        {
            get
            {
                return machinemincapacity;
            }
            set
            {
                machinemincapacity = value;
            }
        }

        public double MachineMaxCapacity
        {
            get
            {
                return machinemaxcapacity;
            }
            set
            {
                machinemaxcapacity = value;
            }
        }

        public short MachineSpeed
        {
            get
            {
                return machinespeed;
            }
            set
            {
                machinespeed = value;
            }
        }

        public double MachineLotPerDay
        {
            get
            {
                return machinelotperday;
            }
            set
            {
                machinelotperday = value;
            }
        }

        /// <summary>
        /// Item id reads 0 on a new instance, which a caller cannot tell apart from an explicitly
        /// stored 0.
        /// </summary>
        public int ItemId
        {
            get
            {
                return itemid;
            }
            set
            {
                itemid = value;
            }
        }

        public string ItemCode
        {
            get
            {
                return itemcode;
            }
            set
            {
                itemcode = value;
            }
        }

        public string ItemName
        {
            get
            {
                return itemname;
            }
            set
            {
                itemname = value;
            }
        }

        /// <summary>
        /// Returns the raw byte; no conversion to bool happens here, so callers compare against a
        /// number.
        /// </summary>
        public byte MachineIsCritical
        {
            get
            {
                return machineiscritical;
            }
            set
            {
                machineiscritical = value;
            }
        }

        public byte MachineServiceStatus
        {
            get
            {
                return machineservicestatus;
            }
            set
            {
                machineservicestatus = value;
            }
        }

        public DateTime MachineServiceFromDate
        {
            get
            {
                return machineservicefromdate;
            }
            set
            {
                machineservicefromdate = value;
            }
        }

        public DateTime MachineServiceToDate
        {
            get
            {
                return machineservicetodate;
            }
            set
            {
                machineservicetodate = value;
            }
        }

        public int ServiceProviderId
        {
            get
            {
                return serviceproviderid;
            }
            set
            {
                serviceproviderid = value;
            }
        }

        public string ServiceProviderCode
        {
            get
            {
                return serviceprovidercode;
            }
            set
            {
                serviceprovidercode = value;
            }
        }

        public string ServiceProviderName
        {
            get
            {
                return serviceprovidername;
            }
            set
            {
                serviceprovidername = value;
            }
        }

        public int SupplierId
        {
            get
            {
                return supplierid;
            }
            set
            {
                supplierid = value;
            }
        }

        public string SupplierCode
        {
            get
            {
                return suppliercode;
            }
            set
            {
                suppliercode = value;
            }
        }

        public string SupplierName
        {
            get
            {
                return suppliername;
            }
            set
            {
                suppliername = value;
            }
        }

        public string MachineBillNumber
        {
            get
            {
                return machinebillnumber;
            }
            set
            {
                machinebillnumber = value;
            }
        }

        /// <summary>
        /// Returns DateTime.MinValue until set, so comparing it with another date on an unset
        /// object yields the earliest possible value.
        /// </summary>
        public DateTime MachineBillDate
        {
            get
            {
                return machinebilldate;
            }
            set
            {
                machinebilldate = value;
            }
        }

        public double MachineValueInBill
        {
            get
            {
                return machinevalueinbill;
            }
            set
            {
                machinevalueinbill = value;
            }
        }

        public DateTime MachinePurchaseDate
        {
            get
            {
                return machinepurchasedate;
            }
            set
            {
                machinepurchasedate = value;
            }
        }        

        public DateTime MachineInstallationDate
        {
            get
            {
                return machineinstallationdate;
            }
            set
            {
                machineinstallationdate = value;
            }
        }

        /// <summary>
        /// Exposes machinemachinestatusvalue, which is distinct from MachineStatus further down.
        /// </summary>
        public byte MachineMachineStatusValue
        {
            get
            {
                return machinemachinestatusvalue;
            }
            set
            {
                machinemachinestatusvalue = value;
            }
        }

        public string MachineMfrSlNo
        {
            get
            {
                return machinemfrslno;
            }
            set
            {
                machinemfrslno = value;
            }
        }

        public double MachineMachineValue
        {
            get
            {
                return machinemachinevalue;
            }
            set
            {
                machinemachinevalue = value;
            }
        }

        public int WorkCenterId
        {
            get
            {
                return workcenterid;
            }
            set
            {
                workcenterid = value;
            }
        }

        public string WorkCenterCode
        {
            get
            {
                return workcentercode;
            }
            set
            {
                workcentercode = value;
            }
        }

        public string WorkCenterName
        {
            get
            {
                return workcentername;
            }
            set
            {
                workcentername = value;
            }
        }
     
        /// <summary>
        /// Process id, code and name are read and written one by one; a caller switching processes
        /// has to set all three.
        /// </summary>
        public int ProcessId
        {
            get
            {
                return processid;
            }
            set
            {
                processid = value;
            }
        }

        public string ProcessCode
        {
            get
            {
                return processcode;
            }
            set
            {
                processcode = value;
            }
        }

        public string ProcessName
        {
            get
            {
                return processname;
            }
            set
            {
                processname = value;
            }
        }

        public int BatchId
        {
            get
            {
                return batchid;
            }
            set
            {
                batchid = value;
            }
        }

        public string BatchNumber
        {
            get
            {
                return batchnumber;
            }
            set
            {
                batchnumber = value;
            }
        }

        public string BatchName
        {
            get
            {
                return batchname;
            }
            set
            {
                batchname = value;
            }
        }

        public byte MachineItemLinkType
        {
            get
            {
                return machineitemlinktype;
            }
            set
            {
                machineitemlinktype = value;
            }
        }

        /// <summary>
        /// Getter and setter pass the int through, so any increment logic and its overflow handling
        /// live with the caller.
        /// </summary>
        public int MachineLastNumber
        {
            get
            {
                return machinelastnumber;
            }
            set
            {
                machinelastnumber = value;
            }
        }

        /// <summary>
        /// Any double, including NaN or infinity, is accepted and returned unchanged.
        /// </summary>
        public double MachineEfficiency
        {
            get
            {
                return machineefficiency;
            }
            set
            {
                machineefficiency = value;
            }
        }

        public string MachineThumbNail
        {
            get
            {
                return machinethumbnail;
            }
            set
            {
                machinethumbnail = value;
            }
        }

        public int MachineCreatedById
        {
            get
            {
                return machinecreatedbyid;
            }
            set
            {
                machinecreatedbyid = value;
            }
        }

        public DateTime MachineCreatedOn
        {
            get
            {
                return machinecreatedon;
            }
            set
            {
                machinecreatedon = value;
            }
        }

        public int MachineModifiedById
        {
            get
            {
                return machinemodifiedbyid;
            }
            set
            {
                machinemodifiedbyid = value;
            }
        }

        public DateTime MachineModifiedOn
        {
            get
            {
                return machinemodifiedon;
            }
            set
            {
                machinemodifiedon = value;
            }
        }

        public string MachineCreatedByName
        {
            get
            {
                return machinecreatedbyname;
            }
            set
            {
                machinecreatedbyname = value;
            }
        }

        public string MachineModifiedByName
        {
            get
            {
                return machinemodifiedbyname;
            }
            set
            {
                machinemodifiedbyname = value;
            }
        }

        public short MachineSortOrder
        {
            get
            {
                return machinesortorder;
            }
            set
            {
                machinesortorder = value;
            }
        }

        /// <summary>
        /// Returns the byte status field; MachineServiceStatus and MachineMachineStatusValue are
        /// separate properties with their own fields.
        /// </summary>
        public byte MachineStatus
        {
            get
            {
                return machinestatus;
            }
            set
            {
                machinestatus = value;
            }
        }

        /// <summary>
        /// short version; casting an int holding 32768 to short gives -32768 in an unchecked
        /// context.
        /// </summary>
        public short MachineVersion
        {
            get
            {
                return machineversion;
            }
            set
            {
                machineversion = value;
            }
        }

        /// <summary>
        /// Reads the organization unit id, which starts at 0 like every other id in this class.
        /// </summary>
        public int OrganizationUnitId
        {
            get
            {
                return organizationunitid;
            }
            set
            {
                organizationunitid = value;
            }
        }

        public string OrganizationUnitCode
        {
            get
            {
                return organizationunitcode;
            }
            set
            {
                organizationunitcode = value;
            }
        }

        public string OrganizationUnitName
        {
            get
            {
                return organizationunitname;
            }
            set
            {
                organizationunitname = value;
            }
        }  

        #endregion

    }
}
