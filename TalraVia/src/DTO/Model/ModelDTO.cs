/*
 * Holds a model record and a picklist form of it. ModelDTO carries the model's own id, code, name,
 * short name and flags, and the id, code and name of its item category and item brand. It also
 * keeps a default CMS id as a string, plus audit, sort, status and version values, all as get/set
 * properties over private fields. ModelPicklistDTO is a struct with id, code, name and short name,
 * so it is copied by value on assignment.
 */
using System;

namespace TalraVia.DTO.Model
{
    public class ModelDTO
    {
        #region Properties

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

        private string modelshortname;
        public string ModelShortName
        {
            get { return modelshortname; }
            set { modelshortname = value; }
        }

        private int itemcategoryid;
        public int ItemCategoryId
        {
            get { return itemcategoryid; }
            set { itemcategoryid = value; }
        }

        private string itemcategorycode;
        public string ItemCategoryCode
        {
            get { return itemcategorycode; }
            set { itemcategorycode = value; }
        }

        private string itemcategoryname;
        public string ItemCategoryName
        {
            get { return itemcategoryname; }
            set { itemcategoryname = value; }
        }

        private int itembrandid;
        public int ItemBrandId
        {
            get { return itembrandid; }
            set { itembrandid = value; }
        }

        private string itembrandcode;
        public string ItemBrandCode
        {
            get { return itembrandcode; }
            set { itembrandcode = value; }
        }

        private string itembrandname;
        public string ItemBrandName
        {
            get { return itembrandname; }
            set { itembrandname = value; }
        }

        /// <summary>
        /// The selected, asset and item flags are bytes accepting 0 to 255. This class assigns no
        /// meaning to any particular value.
        /// </summary>
        private byte modelisselected;
        public byte ModelIsSelected
        {
            get { return modelisselected; }
            set { modelisselected = value; }
        }

        /// <summary>
        /// ModelIsAsset and ModelIsItem are the only virtual members here, so a derived class can
        /// override them. An override can change what these properties return without reading or
        /// writing the backing field.
        /// </summary>
        private byte modelisasset;
        public virtual byte ModelIsAsset
        {
            get { return modelisasset; }
            set { modelisasset = value; }
        }

        private byte modelisitem;
        public virtual byte ModelIsItem
        {
            get { return modelisitem; }
            set { modelisitem = value; }
        }

        /// <summary>
        /// Unlike the other ids, the default CMS id is a string and stays null until set.
        /// </summary>
        private string modeldefaultcmsid;
        public string ModelDefaultCmsId
        {
            get { return modeldefaultcmsid; }
            set { modeldefaultcmsid = value; }
        }

        private int modelcreatedbyid;
        public int ModelCreatedById
        {
            get { return modelcreatedbyid; }
            set { modelcreatedbyid = value; }
        }

        /// <summary>
        /// The DateTime fields start at DateTime.MinValue when never assigned.
        /// </summary>
        private DateTime modelcreatedon;
        public DateTime ModelCreatedOn
        {
            get { return modelcreatedon; }
            set { modelcreatedon = value; }
        }

        private string modelcreatedbyname;
        public string ModelCreatedByName
        {
            get { return modelcreatedbyname; }
            set { modelcreatedbyname = value; }
        }

        private int modelmodifiedbyid;
        public int ModelModifiedById
        {
            get { return modelmodifiedbyid; }
            set { modelmodifiedbyid = value; }
        }

        private DateTime modelmodifiedon;
        public DateTime ModelModifiedOn
        {
            get { return modelmodifiedon; }
            set { modelmodifiedon = value; }
        }

        private string modelmodifiedbyname;
        public string ModelModifiedByName
        {
            get { return modelmodifiedbyname; }
            set { modelmodifiedbyname = value; }
        }

        /// <summary>
        /// Sort order and version are 16-bit shorts; status is a byte.
        /// </summary>
        private short modelsortorder;
        public short ModelSortOrder
        {
            get { return modelsortorder; }
            set { modelsortorder = value; }
        }

        private byte modelstatus;
        public byte ModelStatus
        {
            get { return modelstatus; }
            set { modelstatus = value; }
        }
        private short modelversion;
        public short ModelVersion
        {
            get { return modelversion; }
            set { modelversion = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor does nothing and no field has an initializer. Every int and byte
        /// therefore starts at 0 and every string at null.
        /// </summary>
        public ModelDTO()
        {
        }

        #endregion
    }

    /// <summary>
    /// As a mutable struct, its property setters act on whatever copy they are called through. A
    /// value read from a List or returned by a method is a separate copy, and C# rejects setting a
    /// property directly on such a value.
    /// </summary>
    public struct ModelPicklistDTO
    {
        private int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string code;
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string shortname;
        public string ShortName
        {
            get { return shortname; }
            set { shortname = value; }
        }
    }
}
