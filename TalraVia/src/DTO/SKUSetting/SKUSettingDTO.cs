/*
 * Holds one SKU setting record together with its list of SKUSettingDetailDTO rows, and a small
 * SKUSettingPickListDTO struct that carries only an id, code and name. Each member is a private
 * field behind a plain get/set property with no validation, so any value passes through unchanged,
 * including null strings. The detail list is created empty along with the object, so a fresh
 * setting can be iterated without a null check unless a caller assigns null through the setter.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.SKUSetting
{
    public class SKUSettingDTO
    {
        int skusettingid;
        string skusettingcode;
        string skusettingname;
        /// <summary>
        /// Sort order is a short, so it holds -32768 to 32767, and an int value must be cast
        /// explicitly before it can be assigned.
        /// </summary>
        short skusettingsortorder;
        byte skusettingstatus;
        /// <summary>
        /// If never set, both audit timestamps stay at DateTime.MinValue, which is the default for
        /// a DateTime field.
        /// </summary>
        DateTime skusettingcreatedon;
        DateTime skusettingmodifiedon;

        int skusettingcreatedbyid;
        int skusettingmodifiedbyid;

        short skusettingversion;

        Byte skusettingsourcetype;

        string skusettingcreatedbyname;
        string skusettingmodifiedbyname;

        /// <summary>
        /// Created eagerly, so a new setting reports a list with zero detail rows rather than null.
        /// </summary>
        List<SKUSettingDetailDTO> skusettingdetailarray = new List<SKUSettingDetailDTO>();

        public int SKUSettingId { get { return skusettingid; } set { skusettingid = value; } }
        public string SKUSettingCode { get { return skusettingcode; } set { skusettingcode = value; } }
        public string SKUSettingName { get { return skusettingname; } set { skusettingname = value; } }
        public short SKUSettingSortOrder { get { return skusettingsortorder; } set { skusettingsortorder = value; } }
        public Byte SKUSettingStatus { get { return skusettingstatus; } set { skusettingstatus = value; } }
        public short SKUSettingVersion { get { return skusettingversion; } set { skusettingversion = value; } }
        public Byte SKUSettingSourceType { get { return skusettingsourcetype; } set { skusettingsourcetype = value; } }
        public int SKUSettingCreatedById { get { return skusettingcreatedbyid; } set { skusettingcreatedbyid = value; } }
        public DateTime SKUSettingCreatedOn { get { return skusettingcreatedon; } set { skusettingcreatedon = value; } }
        public string SKUSettingCreatedByName { get { return skusettingcreatedbyname; } set { skusettingcreatedbyname = value; } }
        public int SKUSettingModifiedById { get { return skusettingmodifiedbyid; } set { skusettingmodifiedbyid = value; } }
        public DateTime SKUSettingModifiedOn { get { return skusettingmodifiedon; } set { skusettingmodifiedon = value; } }
        public string SKUSettingModifiedByName { get { return skusettingmodifiedbyname; } set { skusettingmodifiedbyname = value; } }

        public List<SKUSettingDetailDTO> SKUSettingDetailArray
        {
            get { return skusettingdetailarray; }
            // The setter stores the caller's list object itself, so later changes made through
            // either reference are seen by both. Assigning null brings back the null case that the
            // initializer avoids.
            set { skusettingdetailarray = value; }
        }
    }

    /// <summary>
    /// Because this is a struct, a pick-list entry is copied on assignment.
    /// default(SKUSettingPickListDTO) has Id 0 and null Code and Name.
    /// </summary>
    public struct SKUSettingPickListDTO
    {
        int id;
        string code;
        string name;
        
        public int Id { get { return id; } set { id = value; } }
        public string Code { get { return code; } set { code = value; } }
        public string Name { get { return name; } set { name = value; } }
    }
}
