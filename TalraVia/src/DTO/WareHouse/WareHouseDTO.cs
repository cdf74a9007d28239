/*
 * Holds a warehouse record as plain data: its own identity, flags and audit fields, plus linked
 * OU, OU group and store data. Every property is a get/set over a private field, so there is no
 * validation, no derived value and no required order of assignment. Store links appear twice: as
 * one StoreId, StoreCode and StoreName triple, and as two free-form strings whose format is chosen
 * by the code that fills them.
 */
using System;
namespace TalraVia.DTO.WareHouse
{
    /// <summary>
    /// A mutable reference type, so a change made through one reference is seen by all holders.
    /// Unset fields keep their defaults: 0, null or DateTime.MinValue.
    /// </summary>
    public class WareHouseDTO
    {
        private int warehouseid;
        private string warehousecode;
        private string warehousename;
        /// <summary>
        /// IsMultipleOu, IsMultipleStore, status and WHType are bytes rather than bools. Each can
        /// hold 0 through 255, and this class attaches no meaning to any value.
        /// </summary>
        private byte warehouseismultipleou;
        private byte warehouseismultiplestore;
        private string warehouseremarks;
        private byte warehousestatus;
        /// <summary>
        /// Version and sort order are shorts, limited to -32768 through 32767. Nothing here changes
        /// the version when other fields change.
        /// </summary>
        private short warehouseversion;
        private short warehousesortorder;
        /// <summary>
        /// The created-by and modified-by ids are stored apart from their names. Setting an id does
        /// not fill in the name, so both must be assigned to stay consistent.
        /// </summary>
        private int warehousecreatedbyid;
        private int warehousemodifiedbyid;
        private string warehousecreatedbyname;
        private string warehousemodifiedbyname;
        /// <summary>
        /// Creation and modification times default to DateTime.MinValue until assigned. Nothing
        /// here stamps them automatically.
        /// </summary>
        private DateTime warehousecreatedon;
        private DateTime warehousemodifiedon;


        private byte warehousewhtype;


        /// <summary>
        /// The OU and OU group triples are independent fields. Nothing ensures the OU belongs to
        /// the group stored beside it.
        /// </summary>
        private int ouid;
        private string oucode;
        private string ouname;

        private int ougroupid;
        private string ougroupcode;
        private string ougroupname;


        /// <summary>
        /// This single store triple is separate from the two string fields below. Setting one does
        /// not update the other.
        /// </summary>
        private int storeid;
        private string storename;
        private string storecode;

        /// <summary>
        /// Both are plain strings, so any list inside them is split and joined by the code using
        /// this object. Nothing here keeps the ids and names in step or equal in count.
        /// </summary>
        private string warehousestoreids;
        private string warehousestorenames;

        public string WareHouseStoreIds
        {
            get
            {
                return warehousestoreids;
            }

            set
            {
                warehousestoreids = value;
            }
        }

        public string WareHouseStoreNames
        {
            get
            {
                return warehousestorenames;
            }

            set
            {
                warehousestorenames = value;
            }
        }

        public int OuId
        {
            get
            {
                return ouid;
            }

            set
            {
                ouid = value;
            }
        }

        public string OuCode
        {
            get
            {
                return oucode;
            }

            set
            {
                oucode = value;
            }
        }

        public string OuName
        {
            get
            {
                return ouname;
            }

            set
            {
                ouname = value;
            }
        }


        public int OuGroupId
        {
            get
            {
                return ougroupid;
            }

            set
            {
                ougroupid = value;
            }
        }

        public string OuGroupCode
        {
            get
            {
                return ougroupcode;
            }

            set
            {
                ougroupcode = value;
            }
        }

        public string OuGroupName
        {
            get
            {
                return ougroupname;
            }

            set
            {
                ougroupname = value;
            }
        }
        public int StoreId
        {
            get
            {
                return storeid;
            }

            set
            {
                storeid = value;
            }
        }

        public string StoreCode
        {
            get
            {
                return storecode;
            }

            set
            {
                storecode = value;
            }
        }

        public string StoreName
        {
            get
            {
                return storename;
            }

            set
            {
                storename = value;
            }
        }


        public int WareHouseId
        {
            get
            {
                return warehouseid;
            }

            set
            {
                warehouseid = value;
            }
        }

        public string WareHouseCode
        {
            get
            {
                return warehousecode;
            }

            set
            {
                warehousecode = value;
            }
        }

        public string WareHouseName
        {
            get
            {
                return warehousename;
            }

            set
            {
                warehousename = value;
            }
        }

        /// <summary>
        /// Because this flag is a byte, a caller must compare against a specific number, such as 1,
        /// instead of testing true or false. Any nonzero value stays distinct from 1.
        /// </summary>
        public byte WareHouseIsMultipleOu
        {
            get
            {
                return warehouseismultipleou;
            }

            set
            {
                warehouseismultipleou = value;
            }
        }

        public byte WareHouseIsMultipleStore
        {
            get
            {
                return warehouseismultiplestore;
            }

            set
            {
                warehouseismultiplestore = value;
            }
        }

        public string WareHouseRemarks
        {
            get
            {
                return warehouseremarks;
            }

            set
            {
                warehouseremarks = value;
            }
        }

        /// <summary>
        /// WHType is a byte code stored as given, with no range check beyond 0 through 255.
        /// </summary>
        public byte WareHouseWHType
        {
            get
            {
                return warehousewhtype;
            }

            set
            {
                warehousewhtype = value;
            }
        }

        public int WareHouseCreatedById
        {
            get
            {
                return warehousecreatedbyid;
            }

            set
            {
                warehousecreatedbyid = value;
            }
        }
        public int WareHouseModifiedById
        {
            get
            {
                return warehousemodifiedbyid;
            }

            set
            {
                warehousemodifiedbyid = value;
            }
        }
        public string WareHouseCreatedByName
        {
            get
            {
                return warehousecreatedbyname;
            }

            set
            {
                warehousecreatedbyname = value;
            }
        }
        public string WareHouseModifiedByName
        {
            get
            {
                return warehousemodifiedbyname;
            }

            set
            {
                warehousemodifiedbyname = value;
            }
        }
        public DateTime WareHouseCreatedOn
        {
            get
            {
                return warehousecreatedon;
            }

            set
            {
                warehousecreatedon = value;
            }
        }
        public DateTime WareHouseModifiedOn
        {
            get
            {
                return warehousemodifiedon;
            }

            set
            {
                warehousemodifiedon = value;
            }
        }
        public byte WareHouseStatus
        {
            get
            {
                return warehousestatus;
            }

            set
            {
                warehousestatus = value;
            }
        }

        /// <summary>
        /// WareHouseVersion is only a stored short. Nothing in this class increments or compares
        /// it.
        /// </summary>
        public short WareHouseVersion
        {
            get
            {
                return warehouseversion;
            }

            set
            {
                warehouseversion = value;
            }
        }

        public short WareHouseSortOrder
        {
            get
            {
                return warehousesortorder;
            }

            set
            {
                warehousesortorder = value;
            }
        }
    }
}
