/*
 * Maps one fixed-asset posting row. The created/modified fields, status and version come from
 * GB4Transaction; the class adds the posting's number, dates, serial number, batch, rate, quantity
 * and values, plus plain int ids such as AssetId, OUId, PeriodId, PartyId, StoreId, ItemId and
 * SKUId that tie it to other records. TFamBLL.SaveTFam builds each instance from a TFamDTO, gives
 * it an id from a reserved block, sets Status and Version to 1, and saves it.
 */
using System;
using Evrenia.DevadminDAL.Poco;

namespace Evrenia.FAMDAL.Poco
{
    /// <summary>
    /// A fixed-asset posting (TFAM): acquisition, retirement or transfer of an asset from a document line.
    /// </summary>
    [Serializable]
    public class TFam : GB4Transaction
    {
        #region "Class Variables"

        /// <summary>
        /// Not generated by this class: SaveTFam assigns StartNumber plus the list index, for
        /// example 500, 501 and 502 for three rows starting at 500.
        /// </summary>
        private int id;
        private string famnumber;
        /// <summary>
        /// Each date is a DateTime value, so one never set holds DateTime.MinValue, never null.
        /// </summary>
        private DateTime famdate;
        private string referencenumber;
        private DateTime referencedate;
        private string partyreferencenumber;
        private DateTime partyreferencedate;
        /// <summary>
        /// A short, limiting the serial number to -32768 through 32767.
        /// </summary>
        private short slno;
        private string assetbatch;
        /// <summary>
        /// Independent doubles with no rule tying gross, net, rate and quantity together in this
        /// class.
        /// </summary>
        private double assetrate;
        private double assetquantity;
        private double assetgrossvalue;
        private double assetnetvalue;
        private double coa;
        /// <summary>
        /// A byte code, not a bool; the class accepts any value from 0 to 255.
        /// </summary>
        private byte iscapitalized;
        private string disposeremarks;
        private string vouchernumber;
        /// <summary>
        /// Links are plain int ids, not entity references, so loading a TFam loads no related
        /// asset, party or item, and any id left unset is 0.
        /// </summary>
        private int assetid;
        private int biztransactiontypeid;
        private int ouid;
        private int periodid;
        private int objectheadertypeid;
        private int objecttypeid;
        private int objectheaderid;
        private int objectid;
        private int partyid;
        private int partybranchid;
        private int storeid;
        private int inchargeid;
        private int itemid;
        private int skuid;
        private int departmentid;

        #endregion

        #region "Properties"

        /// <summary>
        /// Every property is virtual, which NHibernate needs to build lazy-loading proxies of the
        /// entity.
        /// </summary>
        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string FamNumber { get { return famnumber; } set { this.famnumber = value; } }
        public virtual DateTime FamDate { get { return famdate; } set { this.famdate = value; } }
        public virtual string ReferenceNumber { get { return referencenumber; } set { this.referencenumber = value; } }
        public virtual DateTime ReferenceDate { get { return referencedate; } set { this.referencedate = value; } }
        public virtual string PartyReferenceNumber { get { return partyreferencenumber; } set { this.partyreferencenumber = value; } }
        public virtual DateTime PartyReferenceDate { get { return partyreferencedate; } set { this.partyreferencedate = value; } }
        public virtual short SLNo { get { return slno; } set { this.slno = value; } }
        public virtual string AssetBatch { get { return assetbatch; } set { this.assetbatch = value; } }
        public virtual double AssetRate { get { return assetrate; } set { this.assetrate = value; } }
        public virtual double AssetQuantity { get { return assetquantity; } set { this.assetquantity = value; } }
        public virtual double AssetGrossValue { get { return assetgrossvalue; } set { this.assetgrossvalue = value; } }
        public virtual double AssetNetValue { get { return assetnetvalue; } set { this.assetnetvalue = value; } }
        public virtual double COA { get { return coa; } set { this.coa = value; } }
        public virtual byte IsCapitalized { get { return iscapitalized; } set { this.iscapitalized = value; } }
        public virtual string DisposeRemarks { get { return disposeremarks; } set { this.disposeremarks = value; } }
        public virtual string VoucherNumber { get { return vouchernumber; } set { this.vouchernumber = value; } }
        public virtual int AssetId { get { return assetid; } set { this.assetid = value; } }
        public virtual int BizTransactionTypeId { get { return biztransactiontypeid; } set { this.biztransactiontypeid = value; } }
        public virtual int OUId { get { return ouid; } set { this.ouid = value; } }
        public virtual int PeriodId { get { return periodid; } set { this.periodid = value; } }
        public virtual int ObjectHeaderTypeId { get { return objectheadertypeid; } set { this.objectheadertypeid = value; } }
        public virtual int ObjectTypeId { get { return objecttypeid; } set { this.objecttypeid = value; } }
        public virtual int ObjectHeaderId { get { return objectheaderid; } set { this.objectheaderid = value; } }
        public virtual int ObjectId { get { return objectid; } set { this.objectid = value; } }
        public virtual int PartyId { get { return partyid; } set { this.partyid = value; } }
        public virtual int PartyBranchId { get { return partybranchid; } set { this.partybranchid = value; } }
        public virtual int StoreId { get { return storeid; } set { this.storeid = value; } }
        public virtual int InchargeId { get { return inchargeid; } set { this.inchargeid = value; } }
        public virtual int ItemId { get { return itemid; } set { this.itemid = value; } }
        public virtual int SKUId { get { return skuid; } set { this.skuid = value; } }
        public virtual int DepartmentId { get { return departmentid; } set { this.departmentid = value; } }

        #endregion
    }
}
