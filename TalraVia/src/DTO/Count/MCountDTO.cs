/*
 * Carries one count record between layers as private fields behind get/set properties. The owning
 * category, subcategory and item, and three further count references, are each flattened into an
 * id, code and name rather than held as nested objects. MCountType and MCountIsTwist are byte
 * properties, and each also writes the matching Gb4EnumDTO enum name into a public string field
 * when it is set. MCountPicklistDTO is a small value-type companion that holds just an id, code
 * and name.
 */
using System;
using Evrenia.DevadminDAL.DTO.Enum;
namespace TalraVia.DTO.Count
{
    public class MCountDTO
    {
        int countid;
        string countcode;
        string countname;
        byte counttype;
        int categoryid;
        string categorycode;
        string categoryname;
        int subcategoryid;
        string subcategorycode;
        string subcategoryname;
        double countsinglecount;
        byte countistwist;
        double countlengthperkg;
        double countweightpermeter;
        int itemid;
        string itemcode;
        string itemname;
        int firstcountid;
        string firstcountcode;
        string firstcountname;
        int secondcountid;
        string secondcountcode;
        string secondcountname;
        int thirdcountid;
        string thirdcountcode;
        string thirdcountname;
        int countcreatedbyid;
        DateTime countcreatedon;
        int countmodifiedbyid;
        DateTime countmodifiedon;
        Int16 countsortorder;
        byte countstatus;
        Int16 countversion;
        /// <summary>
        /// Only the MCountType setter fills this field, so it stays null on a new instance until
        /// that setter runs. Writing the public field directly does not change MCountType, so the
        /// two can disagree.
        /// </summary>
        public string CountTypeValue;
        /// <summary>
        /// Works the same way as CountTypeValue, but the MCountIsTwist setter is what keeps it in
        /// step.
        /// </summary>
        public string MCountIsTwistValue;
        public int MCountId { get { return countid; } set { countid = value; } }
        public string MCountCode { get { return countcode; } set { countcode = value; } }
        public string MCountName { get { return countname; } set { countname = value; } }
        /// <summary>
        /// Casting a byte to an enum never throws. If the value is not a defined member, ToString
        /// returns the number itself, so a type of 7 with no matching member puts "7" in
        /// CountTypeValue.
        /// </summary>
        public byte MCountType { get { return counttype; } set { counttype = value; CountTypeValue = ((Gb4EnumDTO.CountTypeValue)counttype).ToString(); } }
        public int CategoryId { get { return categoryid; } set { categoryid = value; } }
        public string CategoryCode { get { return categorycode; } set { categorycode = value; } }
        public string CategoryName { get { return categoryname; } set { categoryname = value; } }
        public int SubCategoryId { get { return subcategoryid; } set { subcategoryid = value; } }
        public string SubCategoryCode { get { return subcategorycode; } set { subcategorycode = value; } }
        public string SubCategoryName { get { return subcategoryname; } set { subcategoryname = value; } }
        public double MCountSingleCount { get { return countsinglecount; } set { countsinglecount = value; } }
        /// <summary>
        /// Works like MCountType: the byte is cast to Gb4EnumDTO.MCountIsTwistValue, and its name,
        /// or its digits when the value is undefined, goes into MCountIsTwistValue.
        /// </summary>
        public byte MCountIsTwist { get { return countistwist; } set { countistwist = value; MCountIsTwistValue = ((Gb4EnumDTO.MCountIsTwistValue)countistwist).ToString(); } }
        public double MCountLengthPerKg { get { return countlengthperkg; } set { countlengthperkg = value; } }
        public double MCountWeightPerMeter { get { return countweightpermeter; } set { countweightpermeter = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        /// <summary>
        /// The first, second and third count references each repeat the id, code and name triple,
        /// and nothing here checks that the three parts describe the same record.
        /// </summary>
        public int FirstCountId { get { return firstcountid; } set { firstcountid = value; } }
        public string FirstCountCode { get { return firstcountcode; } set { firstcountcode = value; } }
        public string FirstCountName { get { return firstcountname; } set { firstcountname = value; } }
        public int SecondCountId { get { return secondcountid; } set { secondcountid = value; } }
        public string SecondCountCode { get { return secondcountcode; } set { secondcountcode = value; } }
        public string SecondCountName { get { return secondcountname; } set { secondcountname = value; } }
        public int ThirdCountId { get { return thirdcountid; } set { thirdcountid = value; } }
        public string ThirdCountCode { get { return thirdcountcode; } set { thirdcountcode = value; } }
        public string ThirdCountName { get { return thirdcountname; } set { thirdcountname = value; } }
        public int MCountCreatedById { get { return countcreatedbyid; } set { countcreatedbyid = value; } }
        public DateTime MCountCreatedOn { get { return countcreatedon; } set { countcreatedon = value; } }
        public int MCountModifiedById { get { return countmodifiedbyid; } set { countmodifiedbyid = value; } }
        public DateTime MCountModifiedOn { get { return countmodifiedon; } set { countmodifiedon = value; } }
        public Int16 MCountSortOrder { get { return countsortorder; } set { countsortorder = value; } }
        public byte MCountStatus { get { return countstatus; } set { countstatus = value; } }
        public Int16 MCountVersion { get { return countversion; } set { countversion = value; } }


    }
    /// <summary>
    /// Because this is a struct, each assignment or read from a list yields a copy, so changing a
    /// property on the copy leaves the stored value unchanged. A default instance has Id 0 with
    /// null Code and Name.
    /// </summary>
    public struct MCountPicklistDTO
    {


        int id;
        string code;
        string name;

        public int Id { get { return id; } set { id = value; } }
        public string Code { get { return code; } set { code = value; } }
        public string Name { get { return name; } set { name = value; } }
    }
}
