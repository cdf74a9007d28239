/*
 * Carries one fixed asset between layers as plain get/set pairs over private fields, with no
 * checks and no logic of its own. Each property reads and writes only its own field. Unset ids
 * read as 0, unset strings as null and unset dates as DateTime.MinValue.
 */
using System;

namespace Evrenia.FMDAL.DTO.Asset
{
    /// <summary>
    /// A fixed asset as created from a receipt line.
    /// </summary>
    public class AssetDTO
    {
        /// <summary>
        /// Key of the asset; it reads 0 until a caller sets it.
        /// </summary>
        int assetid;
        string assetcode;
        string assetname;
        string assetbatch;
        /// <summary>
        /// From here to serviceproviderid, links to other records are held only as int ids; nothing
        /// in this class checks that they exist.
        /// </summary>
        int itemid;
        int uomid;
        int assettypeid;
        int locationid;
        int brandid;
        int modelid;
        int categoryid;
        int subcategoryid;
        int departmentid;
        int inchargeid;
        int meterid;
        int metershareid;
        int parametermapid;
        int partybranchid;
        int supplierid;
        int serviceproviderid;
        /// <summary>
        /// AssetBillNumber, AssetBillDate and AssetPurchaseDate go together. Asset holds the same
        /// values as BillNumber, BillDate and PurchaseDate, without the Asset prefix.
        /// </summary>
        string assetbillnumber;
        /// <summary>
        /// DateTime is a value type, so an unset bill or purchase date is DateTime.MinValue rather
        /// than null.
        /// </summary>
        DateTime assetbilldate;
        DateTime assetpurchasedate;

        /// <summary>
        /// The key is AssetId here and Id in Asset. Asset's SourceType has no property in this
        /// class.
        /// </summary>
        public int AssetId { get { return assetid; } set { assetid = value; } }
        public string AssetCode { get { return assetcode; } set { assetcode = value; } }
        public string AssetName { get { return assetname; } set { assetname = value; } }
        public string AssetBatch { get { return assetbatch; } set { assetbatch = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public int UOMId { get { return uomid; } set { uomid = value; } }
        public int AssetTypeId { get { return assettypeid; } set { assettypeid = value; } }
        public int LocationId { get { return locationid; } set { locationid = value; } }
        public int BrandId { get { return brandid; } set { brandid = value; } }
        public int ModelId { get { return modelid; } set { modelid = value; } }
        public int CategoryId { get { return categoryid; } set { categoryid = value; } }
        public int SubCategoryId { get { return subcategoryid; } set { subcategoryid = value; } }
        public int DepartmentId { get { return departmentid; } set { departmentid = value; } }
        public int InchargeId { get { return inchargeid; } set { inchargeid = value; } }
        public int MeterId { get { return meterid; } set { meterid = value; } }
        public int MeterShareId { get { return metershareid; } set { metershareid = value; } }
        public int ParameterMapId { get { return parametermapid; } set { parametermapid = value; } }
        public int PartyBranchId { get { return partybranchid; } set { partybranchid = value; } }
        public int SupplierId { get { return supplierid; } set { supplierid = value; } }
        public int ServiceProviderId { get { return serviceproviderid; } set { serviceproviderid = value; } }
        public string AssetBillNumber { get { return assetbillnumber; } set { assetbillnumber = value; } }
        public DateTime AssetBillDate { get { return assetbilldate; } set { assetbilldate = value; } }
        public DateTime AssetPurchaseDate { get { return assetpurchasedate; } set { assetpurchasedate = value; } }
    }
}
