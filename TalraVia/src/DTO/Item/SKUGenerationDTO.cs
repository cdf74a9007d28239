/*
 * Carries an item together with chosen values for count, color, process, brand, style and size,
 * each given by id, code and name, plus price point, grade and season text. Unlike SKUDTO, every
 * attribute id here is a string, and only ItemId is an int. The class only holds values: each
 * property stores what it is given, and no generation logic runs here.
 */
namespace TalraVia.DTO.Item
{
    public class SKUGenerationDTO
    {
        private string itemcode;
        private string itemname;
        /// <summary>
        /// ItemId alone starts at -1, and every string field starts null.
        /// </summary>
        private int itemid = -1;
        /// <summary>
        /// The attribute ids are strings rather than ints, so filling SKUDTO's int ids requires
        /// parsing. int.Parse throws ArgumentNullException on null and FormatException on
        /// non-numeric text, whereas int.TryParse returns false instead.
        /// </summary>
        private string countid;
        private string countcode;
        private string countname;
        private string colorid;
        private string colorcode;
        private string colorname;
        private string processid;
        private string processcode;
        private string processname;
        private string brandid;
        private string brandcode;
        private string brandname;
        private string skustyleid;
        /// <summary>
        /// skustylecode and skusizecode have no counterpart in SKUDTO, which carries only the id
        /// and name for style and size, so these codes are dropped when copying across.
        /// </summary>
        private string skustylecode;
        private string skustylename;
        private string skusizeid;
        private string skusizecode;
        private string skusizename;
        /// <summary>
        /// Unlike SKUDTO, there are no "NONE" defaults here: price point, grade and season start
        /// null.
        /// </summary>
        private string skupricepoint;
        private string skugrade;
        private string skuseason;

        /// <summary>
        /// ItemId passes Required at any value, including its -1 start, because an int is never
        /// null. The 23 string properties fail while null, empty or whitespace, so a freshly built
        /// instance has every one of them invalid until set.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int ItemId { get { return itemid; } set { itemid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string ItemName { get { return itemname; } set { itemname = value; } }

        /// <summary>
        /// CountId holds the id as text; nothing here checks that it is numeric.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string CountId { get { return countid; } set { countid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string CountCode { get { return countcode; } set { countcode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string CountName { get { return countname; } set { countname = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string ColorId { get { return colorid; } set { colorid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string ColorCode { get { return colorcode; } set { colorcode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string ColorName { get { return colorname; } set { colorname = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string ProcessId { get { return processid; } set { processid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string ProcessCode { get { return processcode; } set { processcode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string ProcessName { get { return processname; } set { processname = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string BrandId { get { return brandid; } set { brandid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string BrandCode { get { return brandcode; } set { brandcode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string BrandName { get { return brandname; } set { brandname = value; } }

        /// <summary>
        /// SKUStyleId, like the other attribute ids, holds text, so a value such as "12" must be
        /// parsed before it can match SKUDTO.SKUStyleId.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string SKUStyleId { get { return skustyleid; } set { skustyleid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string SKUStyleCode { get { return skustylecode; } set { skustylecode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string SKUStyleName { get { return skustylename; } set { skustylename = value; } }



        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string SKUSizeId { get { return skusizeid; } set { skusizeid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string SKUSizeCode { get { return skusizecode; } set { skusizecode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string SKUSizeName { get { return skusizename; } set { skusizename = value; } }



        /// <summary>
        /// SKUPricePoint, SKUGrade and SKUSeason are free text with no default. Each fails Required
        /// until it is given non-blank text.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string SKUPricePoint { get { return skupricepoint; } set { skupricepoint = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string SKUGrade { get { return skugrade; } set { skugrade = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string SKUSeason { get { return skuseason; } set { skuseason = value; } }
    }
}
