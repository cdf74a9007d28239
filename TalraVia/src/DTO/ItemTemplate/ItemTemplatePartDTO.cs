/*
 * Holds one part of an item template: its code and name, a type, an optional parent part, the
 * parameter set and unit of measure it uses, a link to an item, a calculation method, audit fields
 * and the list of parameters attached to it. Most lookups are carried as an id together with its
 * code and name. Those three are set separately, so nothing keeps a code or name in step with its
 * id. The class has no behaviour: values pass through unchanged from setter to getter.
 */
using System;

namespace TalraVia.DTO.ItemTemplate
{
    public class ItemTemplatePartDTO
    {
        #region Members
        private int itemtemplatepartid;
        private string itemtemplatepartcode;
        private string itemtemplatepartname;
        /// <summary>
        /// Part type is a raw byte, and any value from 0 to 255 is accepted without checking.
        /// </summary>
        private byte itemtemplateparttype;
        /// <summary>
        /// Explicitly set to 0, the same value an int field gets anyway. A new part therefore
        /// reports ParentId 0 while ParentCode and ParentName stay null.
        /// </summary>
        private int parentid = 0;
        private string parentcode;
        private string parentname;
        /// <summary>
        /// Parameter set chosen for the part, held as an id plus a code and name. The attached
        /// parameters live in ItemTemplatePartVsParameterArray, a separate list that is not filled
        /// from this id.
        /// </summary>
        private int parametersetid;
        private string parametersetcode;
        private string parametersetname;
        private string itemtemplatepartpartdescription;
        private int uomid;
        private string uomcode;
        private string uomname;
        /// <summary>
        /// The link type is kept both as a byte and as a display name in
        /// ItemTemplatePartItemLinkTypeName. Setting one leaves the other unchanged.
        /// </summary>
        private byte itemtemplatepartitemlinktype;
        private string itemtemplatepartitemlinktypename;
        /// <summary>
        /// Id, code and name of the linked item, each filled independently of the link type above.
        /// </summary>
        private int itemtemplatepartlinkitemid;
        private string itemtemplatepartlinkitemcode;
        private string itemtemplatepartlinkitemname;
        /// <summary>
        /// Calculation method is another raw byte, with no range check beyond the 0 to 255 of the
        /// type.
        /// </summary>
        private byte itemtemplatepartcalculationmethod;
        /// <summary>
        /// Audit fields carry both the user id and a user name for the creator and the modifier,
        /// unlike ItemTemplateBOMDTO, which keeps only the ids.
        /// </summary>
        private int itemtemplatepartcreatedbyid;
        private string itemtemplatepartcreatedbyname;
        /// <summary>
        /// Unset dates stay at DateTime.MinValue.
        /// </summary>
        private System.DateTime itemtemplatepartcreatedon;
        private int itemtemplatepartmodifiedbyid;
        private string itemtemplatepartmodifiedbyname;
        private System.DateTime itemtemplatepartmodifiedon;
        private short itemtemplatepartsortorder;
        private byte itemtemplatepartstatus;
        /// <summary>
        /// Version is a short, so incrementing it past 32767 in an unchecked context wraps it to
        /// -32768.
        /// </summary>
        private short itemtemplatepartversion;
        /// <summary>
        /// Starts as an empty list so parameters can be added to a new part without creating a list
        /// first.
        /// </summary>
        private System.Collections.Generic.List<ItemTemplatePartVsParameterDTO> itemtemplatepartvsparameter = new System.Collections.Generic.List<ItemTemplatePartVsParameterDTO>();
        #endregion

        #region Properties

        public int ItemTemplatePartId
        {
            get { return itemtemplatepartid; }
            set { itemtemplatepartid = value; }
        }

        public string ItemTemplatePartCode
        { 
            get { return itemtemplatepartcode; }
            set { itemtemplatepartcode = value; }
        }

        public string ItemTemplatePartName
        { 
            get { return itemtemplatepartname; }
            set { itemtemplatepartname = value; }
        }

        public byte ItemTemplatePartType
        { 
            get { return itemtemplateparttype; }
            set { itemtemplateparttype = value; }
        }

        public int ParentId
        { 
            get { return parentid; }
            set { parentid = value; }
        }

        public string ParentCode
        { 
            get { return parentcode; }
            set { parentcode = value; }
        }

        public string ParentName
        { 
            get { return parentname; }
            set { parentname = value; }
        }

        public int ParameterSetId
        { 
            get { return parametersetid; }
            set { parametersetid = value; }
        }

        public string ParameterSetCode
        { 
            get { return parametersetcode; }
            set { parametersetcode = value; }
        }

        public string ParameterSetName
        { 
            get { return parametersetname; }
            set { parametersetname = value; }
        }

        public string ItemTemplatePartPartDescription
        { 
            get { return itemtemplatepartpartdescription; }
            set { itemtemplatepartpartdescription = value; }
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

        public byte ItemTemplatePartItemLinkType
        { 
            get { return itemtemplatepartitemlinktype; }
            set { itemtemplatepartitemlinktype = value; }
        }

        public string ItemTemplatePartItemLinkTypeName
        { 
            get { return itemtemplatepartitemlinktypename; }
            set { itemtemplatepartitemlinktypename = value; }
        }

        public int ItemTemplatePartLinkItemId
        { 
            get { return itemtemplatepartlinkitemid; }
            set { itemtemplatepartlinkitemid = value; }
        }

        public string ItemTemplatePartLinkItemCode
        { 
            get { return itemtemplatepartlinkitemcode; }
            set { itemtemplatepartlinkitemcode = value; }
        }

        public string ItemTemplatePartLinkItemName
        { 
            get { return itemtemplatepartlinkitemname; }
            set { itemtemplatepartlinkitemname = value; }
        }

        public byte ItemTemplatePartCalculationMethod
        { 
            get { return itemtemplatepartcalculationmethod; }
            set { itemtemplatepartcalculationmethod = value; }
        }

        public int ItemTemplatePartCreatedById
        { 
            get { return itemtemplatepartcreatedbyid; }
            set { itemtemplatepartcreatedbyid = value; }
        }

        public string ItemTemplatePartCreatedByName
        { 
            get { return itemtemplatepartcreatedbyname; }
            set { itemtemplatepartcreatedbyname = value; }
        }

        public System.DateTime ItemTemplatePartCreatedOn
        { 
            get { return itemtemplatepartcreatedon; }
            set { itemtemplatepartcreatedon = value; }
        }

        public int ItemTemplatePartModifiedById
        { 
            get { return itemtemplatepartmodifiedbyid; }
            set { itemtemplatepartmodifiedbyid = value; }
        }

        public string ItemTemplatePartModifiedByName
        { 
            get { return itemtemplatepartmodifiedbyname; }
            set { itemtemplatepartmodifiedbyname = value; }
        }

        public System.DateTime ItemTemplatePartModifiedOn
        { 
            get { return itemtemplatepartmodifiedon; }
            set { itemtemplatepartmodifiedon = value; }
        }

        public short ItemTemplatePartSortOrder
        { 
            get { return itemtemplatepartsortorder; }
            set { itemtemplatepartsortorder = value; }
        }

        public byte ItemTemplatePartStatus
        { 
            get { return itemtemplatepartstatus; }
            set { itemtemplatepartstatus = value; }
        }

        public short ItemTemplatePartVersion
        { 
            get { return itemtemplatepartversion; }
            set { itemtemplatepartversion = value; }
        }

        public System.Collections.Generic.List<ItemTemplatePartVsParameterDTO> ItemTemplatePartVsParameterArray
        {
            get { return itemtemplatepartvsparameter; }
            // Replaces the list by reference: the caller's list becomes this part's list, and null
            // is stored as given.
            set { itemtemplatepartvsparameter = value; }
        }
        #endregion
    }
}
