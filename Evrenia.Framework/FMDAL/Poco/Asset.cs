/*
 * Holds one fixed asset as a serializable entity that extends GB4Master. Every member is a virtual
 * get/set pair over a private field, with no logic of its own. Because every property is virtual,
 * a subclass or a runtime proxy can override any of them. Ids of linked records are plain ints, so
 * nothing here checks that the linked rows exist.
 */
using System;
using Evrenia.DevadminDAL.Poco;

namespace Evrenia.FMDAL.Poco
{
    /// <summary>
    /// A fixed asset (MASSET).
    /// </summary>
    [Serializable]
    public class Asset : GB4Master
    {
        #region "Class Variables"

        /// <summary>
        /// Key of the asset, which AssetDTO calls AssetId; it reads 0 until set.
        /// </summary>
        private int id;
        private string code;
        private string name;
        /// <summary>
        /// Code, name, batch and the bill fields match AssetDTO's AssetCode, AssetName, AssetBatch,
        /// AssetBillNumber, AssetBillDate and AssetPurchaseDate, apart from the Asset prefix.
        /// </summary>
        private string batch;
        private int itemid;
        private int uomid;
        private int assettypeid;
        private int locationid;
        private int brandid;
        private int modelid;
        private int categoryid;
        private int subcategoryid;
        private int departmentid;
        private int inchargeid;
        private int meterid;
        private int metershareid;
        private int parametermapid;
        private int partybranchid;
        private int supplierid;
        private int serviceproviderid;
        private string billnumber;
        /// <summary>
        /// billdate and purchasedate are value types, so an unset date reads DateTime.MinValue
        /// rather than null.
        /// </summary>
        private DateTime billdate;
        private DateTime purchasedate;
        /// <summary>
        /// Held as a byte, so SourceType takes only values from 0 to 255. AssetDTO has no field
        /// that matches it.
        /// </summary>
        private byte sourcetype;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Code { get { return code; } set { this.code = value; } }
        public virtual string Name { get { return name; } set { this.name = value; } }
        public virtual string Batch { get { return batch; } set { this.batch = value; } }
        public virtual int ItemId { get { return itemid; } set { this.itemid = value; } }
        public virtual int UOMId { get { return uomid; } set { this.uomid = value; } }
        public virtual int AssetTypeId { get { return assettypeid; } set { this.assettypeid = value; } }
        public virtual int LocationId { get { return locationid; } set { this.locationid = value; } }
        public virtual int BrandId { get { return brandid; } set { this.brandid = value; } }
        public virtual int ModelId { get { return modelid; } set { this.modelid = value; } }
        public virtual int CategoryId { get { return categoryid; } set { this.categoryid = value; } }
        public virtual int SubCategoryId { get { return subcategoryid; } set { this.subcategoryid = value; } }
        public virtual int DepartmentId { get { return departmentid; } set { this.departmentid = value; } }
        public virtual int InchargeId { get { return inchargeid; } set { this.inchargeid = value; } }
        public virtual int MeterId { get { return meterid; } set { this.meterid = value; } }
        public virtual int MeterShareId { get { return metershareid; } set { this.metershareid = value; } }
        public virtual int ParameterMapId { get { return parametermapid; } set { this.parametermapid = value; } }
        public virtual int PartyBranchId { get { return partybranchid; } set { this.partybranchid = value; } }
        public virtual int SupplierId { get { return supplierid; } set { this.supplierid = value; } }
        public virtual int ServiceProviderId { get { return serviceproviderid; } set { this.serviceproviderid = value; } }
        public virtual string BillNumber { get { return billnumber; } set { this.billnumber = value; } }
        public virtual DateTime BillDate { get { return billdate; } set { this.billdate = value; } }
        public virtual DateTime PurchaseDate { get { return purchasedate; } set { this.purchasedate = value; } }
        /// <summary>
        /// SourceType is the one property with no counterpart in AssetDTO, so a copy into the DTO
        /// by matching names drops it.
        /// </summary>
        public virtual byte SourceType { get { return sourcetype; } set { this.sourcetype = value; } }

        #endregion
    }
}
