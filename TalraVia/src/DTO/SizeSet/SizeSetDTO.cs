/*
 * Holds one size set with its audit fields, a list of SizeSetDetailDTO rows and an ItemFromSizeSet
 * integer that starts at 1. Properties pass values straight to their fields with no checks. The
 * detail list is created empty along with the object, so a new size set can be iterated at once,
 * but the setter accepts any list, including null.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.SizeSet
{
    public class SizeSetDTO
    {
        int sizesetid;
        string sizesetcode;
        string sizesetname;
        short sizesetsortorder;
        byte sizesetstatus;
        short sizesetversion;

        int sizesetcreatedbyid;
        DateTime sizesetcreatedon;
        string sizesetcreatedbyname;

        int sizesetmodifiedbyid;
        DateTime sizesetmodifiedon;
        string sizesetmodifiedbyname;

        /// <summary>
        /// The source type is a single byte, so it holds 0 to 255, and the class gives no meaning
        /// to any particular value.
        /// </summary>
        Byte sizesetsourcetype;

        public Byte SizeSetSourceType
        {
            get { return sizesetsourcetype; }
            set { sizesetsourcetype = value; }
        }
        public int SizeSetId { get { return sizesetid; } set { sizesetid = value; } }
        public string SizeSetCode { get { return sizesetcode; } set { sizesetcode = value; } }
        public string SizeSetName { get { return sizesetname; } set { sizesetname = value; } }
        public short SizeSetSortOrder { get { return sizesetsortorder; } set { sizesetsortorder = value; } }
        public byte SizeSetStatus { get { return sizesetstatus; } set { sizesetstatus = value; } }
        public short SizeSetVersion { get { return sizesetversion; } set { sizesetversion = value; } }
        public int SizeSetCreatedById { get { return sizesetcreatedbyid; } set { sizesetcreatedbyid = value; } }
        public DateTime SizeSetCreatedOn { get { return sizesetcreatedon; } set { sizesetcreatedon = value; } }
        public string SizeSetCreatedByName { get { return sizesetcreatedbyname; } set { sizesetcreatedbyname = value; } }
        public int SizeSetModifiedById { get { return sizesetmodifiedbyid; } set { sizesetmodifiedbyid = value; } }
        public DateTime SizeSetModifiedOn { get { return sizesetmodifiedon; } set { sizesetmodifiedon = value; } }
        public string SizeSetModifiedByName { get { return sizesetmodifiedbyname; } set { sizesetmodifiedbyname = value; } }

        /// <summary>
        /// Initialised when the object is constructed, so SizeSetDetailArray is an empty list
        /// rather than null until a caller replaces it.
        /// </summary>
        List<SizeSetDetailDTO> sizesetdetailarray = new List<SizeSetDetailDTO>();

        public List<SizeSetDetailDTO> SizeSetDetailArray
        {
            get { return sizesetdetailarray; }
            // Stores the caller's list reference itself, so later edits made to that list show up
            // here.
            set { sizesetdetailarray = value; }
        }

        /// <summary>
        /// Starts at 1 instead of the int default of 0, so a size set whose setter is never called
        /// reports 1.
        /// </summary>
        int itemfromsizeset = 1;
        public int ItemFromSizeSet
        {
            get { return itemfromsizeset; }
            set { itemfromsizeset = value; }
        }
    }
}
