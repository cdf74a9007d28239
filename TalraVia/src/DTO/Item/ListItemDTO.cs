/*
 * Carries one item line as a flat set of values: item and SKU identity, a quantity, a From flag
 * and the transaction-type, BOM and routing ids tied to the line. Every property reads and writes
 * its own private field with no checks, so later readers get exactly what a caller or deserializer
 * assigned. Field initializers set several ids to -1 and two flags to 1 before any setter runs,
 * and those values remain if a member is never assigned.
 */
using System;

namespace TalraVia.DTO.Item
{
    public class ListItemDTO
    {
        private Int32 itemid;
        private String itemcode;
        private String itemname;
        private Int32 skuid;
        private String skuname;
        private Double quantity;
        /// <summary>
        /// From is Int16, so it holds only -32768 to 32767. Assigning a wider int needs an explicit
        /// cast, which wraps in an unchecked context: 40000 becomes 40000 - 65536 = -25536.
        /// </summary>
        private Int16 from;
        private String skucode;
        /// <summary>
        /// These ids and the ones below start at -1 rather than the Int32 default 0. Any instance
        /// whose setter was never called, including one built by the parameterless constructor,
        /// reports -1 for them.
        /// </summary>
        private Int32 biztransactiontypeid = -1;
        private Int32 defaultbomid = -1;
        /// <summary>
        /// FirstLevelRequired and IsWipWorkOrder are Int32 starting at 1 rather than bool. Any
        /// integer is accepted; 1 is only the default.
        /// </summary>
        private Int32 firstlevelrequired = 1;
        private Int32 routingid = -1;
        private Int32 routingversionid = -1;
        private Int32 routingdetailid = -1;
        private Int32 iswipworkorder = 1;

        /// <summary>
        /// Required cannot fail on a non-nullable Int32, because RequiredAttribute rejects only
        /// null and, for strings, empty or whitespace text. ItemId therefore validates whatever
        /// number it holds. AllowEmptyStrings matters only for the string properties in this class,
        /// where null, "" or "   " fail with the property name put in place of {0}.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public Int32 ItemId { get { return itemid; } set { itemid = value; } }

        /// <summary>
        /// String properties start null. Validation reports ItemCode, ItemName, SKUName and SKUCode
        /// as missing until each is given non-blank text.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public String ItemCode { get { return itemcode; } set { itemcode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public String ItemName { get { return itemname; } set { itemname = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public Int32 SKUId { get { return skuid; } set { skuid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public String SKUName { get { return skuname; } set { skuname = value; } }

        /// <summary>
        /// Quantity is a Double, so fractional amounts such as 2.5 are kept. Required never rejects
        /// it, including 0 or a negative value.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public Double Quantity { get { return quantity; } set { quantity = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public Int16 From { get { return from; } set { from = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public String SKUCode { get { return skucode; } set { skucode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public Int32 BiztransactionTypeId { get { return biztransactiontypeid; } set { biztransactiontypeid = value; } }

        /// <summary>
        /// DefaultBOMId and the routing ids below read -1 unless set, and Required still passes at
        /// -1.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public Int32 DefaultBOMId { get { return defaultbomid; } set { defaultbomid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public Int32 FirstLevelRequired { get { return firstlevelrequired; } set { firstlevelrequired = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public Int32 RoutingId { get { return routingid; } set { routingid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public Int32 RoutingVersionId { get { return routingversionid; } set { routingversionid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public Int32 RoutingDetailId { get { return routingdetailid; } set { routingdetailid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public Int32 IsWipWorkOrder { get { return iswipworkorder; } set { iswipworkorder = value; } }


        // Default Constructor
        public ListItemDTO() { }
    }
}
