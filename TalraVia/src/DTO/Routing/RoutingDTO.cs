/*
 * Describes a routing header together with its item, category, subcategory, item group, model and
 * process, its audit fields and a list of RoutingVersionDTO versions. Each property is a plain
 * get/set over a private field with no validation, so id, code and name triples are never checked
 * against each other. Three fields start with non-default values: DeletedRoutingDetailIds as an
 * empty string, RoutingVersionArray as an empty list and RoutingIsFlexibleRouting as 1. Everything
 * else starts at zero, null or DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Routing
{
    public class RoutingDTO
    {
        private int routingid;
        public int RoutingId
        {
            get { return routingid; }
            set { routingid = value; }
        }

        private string routingcode;
        public string RoutingCode
        {
            get { return routingcode; }
            set { routingcode = value; }
        }

        private string routingname;
        public string RoutingName
        {
            get { return routingname; }
            set { routingname = value; }
        }

        /// <summary>
        /// RoutingProductType, ItemBOMType, RoutingRoutingType, IsBORPost, UpdateorEdit and
        /// RoutingStatus are bytes, so they hold only 0 through 255, and an int source needs an
        /// explicit cast.
        /// </summary>
        private byte routingproducttype;
        public byte RoutingProductType
        {
            get { return routingproducttype; }
            set { routingproducttype = value; }
        }

        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        private byte itembomtype;
        public byte ItemBOMType
        {
            get { return itembomtype; }
            set { itembomtype = value; }
        }

        /// <summary>
        /// ItemIsSKUTrackingapplicable is an int, so moving its value into any of the byte members
        /// needs an explicit cast.
        /// </summary>
        private int itemisskutrackingapplicable;
        public int ItemIsSKUTrackingapplicable
        {
            get { return itemisskutrackingapplicable; }
            set { itemisskutrackingapplicable = value; }
        }

        /// <summary>
        /// CategoryId, CategoryCode and CategoryName are independent fields, so changing the id
        /// leaves the code and name as they were. The same holds for the subcategory, item group,
        /// model and process triples below.
        /// </summary>
        private int categoryid;
        public int CategoryId
        {
            get { return categoryid; }
            set { categoryid = value; }
        }

        private string categorycode;
        public string CategoryCode
        {
            get { return categorycode; }
            set { categorycode = value; }
        }

        private string categoryname;
        public string CategoryName
        {
            get { return categoryname; }
            set { categoryname = value; }
        }

        private int subcategoryid;
        public int SubCategoryId
        {
            get { return subcategoryid; }
            set { subcategoryid = value; }
        }

        private string subcategorycode;
        public string SubCategoryCode
        {
            get { return subcategorycode; }
            set { subcategorycode = value; }
        }

        private string subcategoryname;
        public string SubCategoryName
        {
            get { return subcategoryname; }
            set { subcategoryname = value; }
        }

        private int itemgroupid;
        public int ItemGroupId
        {
            get { return itemgroupid; }
            set { itemgroupid = value; }
        }

        private string itemgroupcode;
        public string ItemGroupCode
        {
            get { return itemgroupcode; }
            set { itemgroupcode = value; }
        }

        private string itemgroupname;
        public string ItemGroupName
        {
            get { return itemgroupname; }
            set { itemgroupname = value; }
        }

        private int modelid;
        public int ModelId
        {
            get { return modelid; }
            set { modelid = value; }
        }

        private string modelcode;
        public string ModelCode
        {
            get { return modelcode; }
            set { modelcode = value; }
        }

        private string modelname;
        public string ModelName
        {
            get { return modelname; }
            set { modelname = value; }
        }

        private int processid;
        public int ProcessId
        {
            get { return processid; }
            set { processid = value; }
        }

        private string processcode;
        public string ProcessCode
        {
            get { return processcode; }
            set { processcode = value; }
        }

        private string processname;
        public string ProcessName
        {
            get { return processname; }
            set { processname = value; }
        }

        private byte routingroutingtype;
        public byte RoutingRoutingType
        {
            get { return routingroutingtype; }
            set { routingroutingtype = value; }
        }

        private string routingremarks;
        public string RoutingRemarks
        {
            get { return routingremarks; }
            set { routingremarks = value; }
        }

        private byte isborpost;
        public byte IsBORPost
        {
            get { return isborpost; }
            set { isborpost = value; }
        }

        private byte updateoredit;
        public byte UpdateorEdit
        {
            get { return updateoredit; }
            set { updateoredit = value; }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so a new instance can be used in string
        /// operations without a null check; a caller can still set it to null.
        /// </summary>
        private string deletedroutingdetailids = "";
        public string DeletedRoutingDetailIds
        {
            get { return deletedroutingdetailids; }
            set { deletedroutingdetailids = value; }
        }

        /// <summary>
        /// The created and modified audit members are not filled automatically. A new instance has
        /// 0 for the ids and DateTime.MinValue for the dates until a caller assigns them.
        /// </summary>
        private int routingcreatedbyid;
        public int RoutingCreatedById
        {
            get { return routingcreatedbyid; }
            set { routingcreatedbyid = value; }
        }

        private DateTime routingcreatedon;
        public DateTime RoutingCreatedOn
        {
            get { return routingcreatedon; }
            set { routingcreatedon = value; }
        }

        private int routingmodifiedbyid;
        public int RoutingModifiedById
        {
            get { return routingmodifiedbyid; }
            set { routingmodifiedbyid = value; }
        }

        private DateTime routingmodifiedon;
        public DateTime RoutingModifiedOn
        {
            get { return routingmodifiedon; }
            set { routingmodifiedon = value; }
        }

        /// <summary>
        /// RoutingSortOrder and RoutingVersion are short, so values above 32767 cannot be stored,
        /// and an unchecked cast wraps them; for example, (short)32768 becomes -32768.
        /// </summary>
        private short routingsortorder;
        public short RoutingSortOrder
        {
            get { return routingsortorder; }
            set { routingsortorder = value; }
        }

        private byte routingstatus;
        public byte RoutingStatus
        {
            get { return routingstatus; }
            set { routingstatus = value; }
        }

        /// <summary>
        /// RoutingVersion is stored apart from RoutingVersionArray. Adding to or clearing the list
        /// does not change it, so the two can disagree unless the caller keeps them in step.
        /// </summary>
        private short routingversion;
        public short RoutingVersion
        {
            get { return routingversion; }
            set { routingversion = value; }
        }

        /// <summary>
        /// The list is created with the instance, so Add works immediately. The setter replaces the
        /// whole list, and assigning null makes later reads return null.
        /// </summary>
        private List<RoutingVersionDTO> routingversionarray = new List<RoutingVersionDTO>();
        public List<RoutingVersionDTO> RoutingVersionArray
        {
            get { return routingversionarray; }
            set { routingversionarray = value; }
        }

        /// <summary>
        /// Starts at 1 rather than the byte default of 0, so an instance whose caller never assigns
        /// it still reports 1. This includes an instance built by a deserializer that omits the
        /// field.
        /// </summary>
        private byte routingisflexiblerouting = 1;
        public byte RoutingIsFlexibleRouting
        {
            get { return routingisflexiblerouting; }
            set { routingisflexiblerouting = value; }
        }
    }
}
