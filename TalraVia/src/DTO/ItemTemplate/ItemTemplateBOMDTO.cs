/*
 * Holds one bill of materials for an item template as mutable fields behind get/set properties,
 * with no logic of its own. ItemTemplateBOMDetailArray carries the child ItemTemplateBOMDetailDTO
 * rows, and each of those carries its own ItemTemplateBOMDetailParameterDTO list, so a full BOM
 * travels as one three-level object tree. Nothing here validates or links values: every field
 * returns whatever the last setter stored.
 */
using System;

namespace TalraVia.DTO.ItemTemplate
{
    public class ItemTemplateBOMDTO
    {
        #region Members
        private int itemtemplatebomid;
        private int itemtemplatepartid;
        private string itemtemplatepartcode;
        private string itemtemplatepartname;
        /// <summary>
        /// Production quantity is a whole number, so a fractional quantity cannot be stored here.
        /// </summary>
        private int itemtemplatebomproductionqty;
        private string itemtemplatebomversionname;
        private string itemtemplatebomspreadsheetname;
        private int itemtemplatebomcreatedbyid;
        /// <summary>
        /// Unset DateTime fields stay at DateTime.MinValue, so a new instance reports that value
        /// for both the created and modified times instead of anything null-like.
        /// </summary>
        private System.DateTime itemtemplatebomcreatedon;
        private int itemtemplatebommodifiedbyid;
        private System.DateTime itemtemplatebommodifiedon;
        /// <summary>
        /// Sort order and version are short (range -32768 to 32767), while status and source type
        /// are byte (0 to 255). For example, casting an int of 300 into the status outside a
        /// checked context stores 44.
        /// </summary>
        private short itemtemplatebomsortorder;
        private byte itemtemplatebomstatus;
        private short itemtemplatebomversion;
        private byte itemtemplatebomsourcetype;
        /// <summary>
        /// Starts as an empty list, so callers can Add details to a new BOM without creating a list
        /// first.
        /// </summary>
        private System.Collections.Generic.List<ItemTemplateBOMDetailDTO> itemtemplatebomdetail = new System.Collections.Generic.List<ItemTemplateBOMDetailDTO>();
        #endregion

        #region Properties

        public int ItemTemplateBOMId
        {
            get { return itemtemplatebomid; }
            set { itemtemplatebomid = value; }
        }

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

        public int ItemTemplateBOMProductionQty
        { 
            get { return itemtemplatebomproductionqty; }
            set { itemtemplatebomproductionqty = value; }
        }

        public string ItemTemplateBOMVersionName
        { 
            get { return itemtemplatebomversionname; }
            set { itemtemplatebomversionname = value; }
        }

        public string ItemTemplateBOMSpreadSheetName
        { 
            get { return itemtemplatebomspreadsheetname; }
            set { itemtemplatebomspreadsheetname = value; }
        }

        public int ItemTemplateBOMCreatedById
        { 
            get { return itemtemplatebomcreatedbyid; }
            set { itemtemplatebomcreatedbyid = value; }
        }

        public System.DateTime ItemTemplateBOMCreatedOn
        { 
            get { return itemtemplatebomcreatedon; }
            set { itemtemplatebomcreatedon = value; }
        }

        public int ItemTemplateBOMModifiedById
        { 
            get { return itemtemplatebommodifiedbyid; }
            set { itemtemplatebommodifiedbyid = value; }
        }

        public System.DateTime ItemTemplateBOMModifiedOn
        { 
            get { return itemtemplatebommodifiedon; }
            set { itemtemplatebommodifiedon = value; }
        }

        public short ItemTemplateBOMSortOrder
        { 
            get { return itemtemplatebomsortorder; }
            set { itemtemplatebomsortorder = value; }
        }

        public byte ItemTemplateBOMStatus
        { 
            get { return itemtemplatebomstatus; }
            set { itemtemplatebomstatus = value; }
        }

        public short ItemTemplateBOMVersion
        { 
            get { return itemtemplatebomversion; }
            set { itemtemplatebomversion = value; }
        }

        public byte ItemTemplateBOMSourceType
        { 
            get { return itemtemplatebomsourcetype; }
            set { itemtemplatebomsourcetype = value; }
        }

        public System.Collections.Generic.List<ItemTemplateBOMDetailDTO> ItemTemplateBOMDetailArray
        {
            get { return itemtemplatebomdetail; }
            // Stores the given list reference itself, not a copy, so later changes made through
            // the caller's reference show up here. Assigning null makes the getter return null.
            set { itemtemplatebomdetail = value; }
        }
        #endregion
    }
}
