/*
 * Models a supply group and its share lines. SupplyGroupDTO holds the group header (code, name,
 * remarks, sort order, status, version, creator and modifier ids, dates and names, source type)
 * and keeps a List of SupplyGroupDetailDTO lines. Each detail line names an Ou entry and a party
 * branch, carries a serial number, particulars and a share percentage, and refers back to its
 * group through its own SupplyGroupId. SupplyGroupPickListDTO is a separate value type holding
 * only an id, a code and a name. None of these types validates or links its data: a line's
 * SupplyGroupId is not synced with its parent, and share percentages are not totalled.
 */
using System; //DateTime
using System.Collections.Generic;

namespace TalraVia.DTO.SupplyGroup
{
    public class SupplyGroupDetailDTO 
    {
        #region PrivateVariables
        private int supplygroupdetailid;
        /// <summary>
        /// The serial number is a short, so it ranges from -32768 to 32767. Converting a larger int
        /// needs an explicit cast, which wraps in an unchecked context; for example, 40000 becomes
        /// -25536.
        /// </summary>
        private short supplygroupdetailslno;
        private string supplygroupdetailparticulars;
        /// <summary>
        /// The share percent is an unbounded decimal. Nothing here keeps it within 0 to 100 or
        /// makes a group's lines add up to 100.
        /// </summary>
        private decimal supplygroupdetailsharepercent;
        /// <summary>
        /// A detail line's SupplyGroupId is set independently of its parent group; adding a line to
        /// SupplyGroupDetailArray does not fill it in.
        /// </summary>
        private int supplygroupid;
        private int ouid;
        private string oucode;
        private string ouname;
        /// <summary>
        /// The field is spelled partbranchid while its property is PartyBranchId; both read and
        /// write the same stored value.
        /// </summary>
        private int partbranchid;
        private string partybranchcode;
        private string partybranchname;
        #endregion

        #region PublicProperties

        public int SupplyGroupDetailId
        {
            get
            {
                return this.supplygroupdetailid;
            }
            set
            {
                this.supplygroupdetailid = value;
            }
        }

        public int SupplyGroupId
        {
            get
            {
                return this.supplygroupid;
            }
            set
            {
                this.supplygroupid = value;
            }
        }

        public short SupplyGroupDetailSlNo
        {
            get
            {
                return this.supplygroupdetailslno;
            }
            set
            {
                this.supplygroupdetailslno = value;
            }
        }

        public string SupplyGroupDetailParticulars
        {
            get
            {
                return this.supplygroupdetailparticulars;
            }
            set
            {
                this.supplygroupdetailparticulars = value;
            }
        }

        public decimal SupplyGroupDetailSharePercent
        {
            get
            {
                return this.supplygroupdetailsharepercent;
            }
            set
            {
                this.supplygroupdetailsharepercent = value;
            }
        }

        public int OuId
        {
            get
            {
                return this.ouid;
            }
            set
            {
                this.ouid = value;
            }
        }
        public string OuCode
        {
            get
            {
                return this.oucode;
            }
            set
            {
                this.oucode = value;
            }
        }
        public string OuName
        {
            get
            {
                return this.ouname;
            }
            set
            {
                this.ouname = value;
            }
        }

        public int PartyBranchId
        {
            get
            {
                return this.partbranchid;
            }
            set
            {
                this.partbranchid = value;
            }
        }
        public string PartyBranchCode
        {
            get
            {
                return this.partybranchcode;
            }
            set
            {
                this.partybranchcode = value;
            }
        }
        public string PartyBranchName
        {
            get
            {
                return this.partybranchname;
            }
            set
            {
                this.partybranchname = value;
            }
        }
        #endregion
    }
    public class SupplyGroupDTO 
    {
        #region PrivateVariables

        private int supplygroupid;
        private string supplygroupcode;
        private string supplygroupname;
        private string supplygroupremarks;
        /// <summary>
        /// Sort order and version are shorts, and status and source type are bytes (0 to 255), so
        /// wider values must be cast down before they are assigned.
        /// </summary>
        private short supplygroupsortorder;
        private byte supplygroupstatus;
        /// <summary>
        /// Version is stored as given; this class does not increment it when other fields change.
        /// </summary>
        private short supplygroupversion;
        private int supplygroupcreatedbyid;
        /// <summary>
        /// The created and modified dates are non-nullable, so a date that was never set reads as
        /// DateTime.MinValue.
        /// </summary>
        private DateTime supplygroupcreatedon;
        private int supplygroupmodifiedbyid;
        private DateTime supplygroupmodifiedon;
        private string supplygroupcreatedbyname;
        private string supplygroupmodifiedbyname;

        /// <summary>
        /// The list is created along with the object, so a new SupplyGroupDTO starts with an empty,
        /// non-null detail list, and lines can be added without assigning a list first.
        /// </summary>
        private List<TalraVia.DTO.SupplyGroup.SupplyGroupDetailDTO> supplygroupdetailarray = new List<TalraVia.DTO.SupplyGroup.SupplyGroupDetailDTO>();
        private byte supplygroupsourcetype;

        #endregion
        #region PublicProperties
        public int SupplyGroupId
        {
            get
            {
                return this.supplygroupid;
            }
            set
            {
                this.supplygroupid = value;
            }
        }

        public string SupplyGroupCode
        {
            get
            {
                return this.supplygroupcode;
            }
            set
            {
                this.supplygroupcode = value;
            }
        }

        public string SupplyGroupName
        {
            get
            {
                return this.supplygroupname;
            }
            set
            {
                this.supplygroupname = value;
            }
        }
        
        public string SupplyGroupRemarks
        {
            get
            {
                return this.supplygroupremarks;
            }
            set
            {
                this.supplygroupremarks = value;
            }
        }

        public short SupplyGroupSortOrder
        {
            get
            {
                return this.supplygroupsortorder;
            }
            set
            {
                this.supplygroupsortorder = value;
            }
        }

        public byte SupplyGroupStatus
        {
            get
            {
                return this.supplygroupstatus;
            }
            set
            {
                this.supplygroupstatus = value;
            }
        }

        public short SupplyGroupVersion
        {
            get
            {
                return this.supplygroupversion;
            }
            set
            {
                this.supplygroupversion = value;
            }
        }

        public int SupplyGroupCreatedById
        {
            get
            {
                return this.supplygroupcreatedbyid;
            }
            set
            {
                this.supplygroupcreatedbyid = value;
            }
        }

        public DateTime SupplyGroupCreatedOn
        {
            get
            {
                return this.supplygroupcreatedon;
            }
            set
            {
                this.supplygroupcreatedon = value;
            }
        }

        public int SupplyGroupModifiedById
        {
            get
            {
                return this.supplygroupmodifiedbyid;
            }
            set
            {
                this.supplygroupmodifiedbyid = value;
            }
        }

        public DateTime SupplyGroupModifiedOn
        {
            get
            {
                return this.supplygroupmodifiedon;
            }
            set
            {
                this.supplygroupmodifiedon = value;
            }
        }

        public string SupplyGroupCreatedByName
        {
            get
            {
                return this.supplygroupcreatedbyname;
            }
            set
            {
                this.supplygroupcreatedbyname = value;
            }
        }

        public string SupplyGroupModifiedByName
        {
            get
            {
                return this.supplygroupmodifiedbyname;
            }
            set
            {
                this.supplygroupmodifiedbyname = value;
            }
        }

        /// <summary>
        /// The getter returns the very List instance the DTO holds, and the setter stores the given
        /// reference without copying it, so changes made through either reference show up in both.
        /// Assigning null replaces the empty default, and a later Add through this property then
        /// throws NullReferenceException.
        /// </summary>
        public List<TalraVia.DTO.SupplyGroup.SupplyGroupDetailDTO> SupplyGroupDetailArray
        {
            get
            {
                return this.supplygroupdetailarray;
            }
            set
            {
                this.supplygroupdetailarray = value;
            }
        }

        public byte SupplyGroupSourceType
        {
            get
            {
                return this.supplygroupsourcetype;
            }
            set
            {
                this.supplygroupsourcetype = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Being a struct, the type is copied field by field on every assignment. A property changed on
    /// a copy, such as one read from a List indexer, does not affect the stored item, and C#
    /// rejects list[i].Id = 1 outright for that reason. default(SupplyGroupPickListDTO) has Id 0
    /// and null Code and Name.
    /// </summary>
    public struct SupplyGroupPickListDTO
    {
        private int id;
        private string code;
        private string name;

        public int Id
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

        public string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
    }
}
