/*
 * Holds one line of a bill of materials: which part, how many, in which unit of measure and with
 * which parameter set, plus the list of parameter values for that line. Each line records its
 * owning BOM through ItemTemplateBOMId and its own position through ItemTemplateBOMDetailSlNo.
 * Neither is tied to the containing ItemTemplateBOMDTO, so code that builds or reorders the tree
 * has to keep them consistent.
 */
namespace TalraVia.DTO.ItemTemplate
{
    public class ItemTemplateBOMDetailDTO
    {
        #region Members
        private int itemtemplatebomdetailid;
        /// <summary>
        /// Plain copy of the parent BOM's id. A detail moved to another BOM keeps its old value
        /// until this is set again.
        /// </summary>
        private int itemtemplatebomid;
        private short itemtemplatebomdetailslno;
        /// <summary>
        /// Material type is stored as a raw byte, and this class accepts any value from 0 to 255
        /// without checking it.
        /// </summary>
        private byte itemtemplatebomdetailmaterialtype;
        private int itemtemplatepartid;
        private string itemtemplatepartcode;
        private string itemtemplatepartname;
        /// <summary>
        /// Quantity is an int, so a line needing 2.5 units cannot be held. Job card material rows,
        /// by contrast, use double quantities.
        /// </summary>
        private int itemtemplatebomdetailquantity;
        /// <summary>
        /// The unit and the parameter set are each kept as three separate fields (id, code and
        /// name). Setting UOMId or ParameterSetId does not refresh the matching code or name.
        /// </summary>
        private int uomid;
        private string uomcode;
        private string uomname;
        private int parametersetid;
        private string parametersetcode;
        private string parametersetname;
        /// <summary>
        /// Initialized empty so parameters can be appended to a new line directly. The setter
        /// replaces it by reference.
        /// </summary>
        private System.Collections.Generic.List<ItemTemplateBOMDetailParameterDTO> itemtemplatebomdetailparameter = new System.Collections.Generic.List<ItemTemplateBOMDetailParameterDTO>();
        #endregion

        #region Properties

        public int ItemTemplateBOMDetailId
        {
            get { return itemtemplatebomdetailid; }
            set { itemtemplatebomdetailid = value; }
        }

        public int ItemTemplateBOMId
        { 
            get { return itemtemplatebomid; }
            set { itemtemplatebomid = value; }
        }

        public short ItemTemplateBOMDetailSlNo
        { 
            get { return itemtemplatebomdetailslno; }
            set { itemtemplatebomdetailslno = value; }
        }

        public byte ItemTemplateBOMDetailMaterialType
        { 
            get { return itemtemplatebomdetailmaterialtype; }
            set { itemtemplatebomdetailmaterialtype = value; }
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

        public int ItemTemplateBOMDetailQuantity
        { 
            get { return itemtemplatebomdetailquantity; }
            set { itemtemplatebomdetailquantity = value; }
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

        public System.Collections.Generic.List<ItemTemplateBOMDetailParameterDTO> ItemTemplateBOMDetailParameterArray
        {
            get { return itemtemplatebomdetailparameter; }
            set { itemtemplatebomdetailparameter = value; }
        }
        #endregion
    }
}
