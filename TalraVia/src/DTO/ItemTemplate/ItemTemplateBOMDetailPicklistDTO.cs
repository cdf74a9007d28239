/*
 * Carries three values of a BOM line, its id, material type and quantity, using the same byte and
 * int types that ItemTemplateBOMDetailDTO uses for those values.
 */
namespace TalraVia.DTO.ItemTemplate
{
    public class ItemTemplateBOMDetailPicklistDTO
    {
        #region Members
        private int itemtemplatebomdetailpicklistid;
        private byte itemtemplatebomdetailpicklistmaterialtype;
        /// <summary>
        /// Quantity is an int, matching ItemTemplateBOMDetailQuantity, so values copied from a BOM
        /// line need no conversion.
        /// </summary>
        private int itemtemplatebomdetailpicklistquantity;
        #endregion

        #region Properties

        public int ItemTemplateBOMDetailPicklistId
        {
            get { return itemtemplatebomdetailpicklistid; }
            set { itemtemplatebomdetailpicklistid = value; }
        }

        public byte ItemTemplateBOMDetailPicklistMaterialType
        { 
            get { return itemtemplatebomdetailpicklistmaterialtype; }
            set { itemtemplatebomdetailpicklistmaterialtype = value; }
        }

        public int ItemTemplateBOMDetailPicklistQuantity
        { 
            get { return itemtemplatebomdetailpicklistquantity; }
            set { itemtemplatebomdetailpicklistquantity = value; }
        }
        #endregion
    }
}
