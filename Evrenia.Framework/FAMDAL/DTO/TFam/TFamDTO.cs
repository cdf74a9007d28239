/*
 * Carries one fixed-asset posting between callers and TFamBLL.SaveTFam: the asset, the business
 * transaction type, the source document header and line, party, store, item and department, and
 * the posting's own numbers, dates, quantity and values. Its members match TFam's fields, with
 * TFam-prefixed names for the posting's own values, plus AssetCode, AssetName and FamSave, which
 * TFam lacks. SaveTFam converts each DTO to a TFam and writes the new id back into TFamId.
 */
using System;

namespace Evrenia.FAMDAL.DTO.TFam
{
    /// <summary>
    /// A fixed-asset posting of a document line.
    /// </summary>
    public class TFamDTO
    {
        /// <summary>
        /// SaveTFam sets this to StartNumber plus the row's list index after saving, so the caller
        /// can read back the new posting's id.
        /// </summary>
        int tfamid;
        int assetid;
        /// <summary>
        /// AssetCode and AssetName have no field on TFam, so they cannot be stored in the saved
        /// posting and stay with the DTO.
        /// </summary>
        string assetcode;
        string assetname;
        int biztransactiontypeid;
        int ouid;
        int periodid;
        /// <summary>
        /// Four plain ints with no check between them; a header id and a line id are not tied to
        /// each other here.
        /// </summary>
        int objectheadertypeid;
        int objecttypeid;
        int objectheaderid;
        int objectid;
        int partyid;
        int partybranchid;
        int storeid;
        int inchargeid;
        int itemid;
        int skuid;
        int departmentid;
        string tfamfamnumber;
        /// <summary>
        /// DateTime is a value type, so any of the three dates a caller leaves unset holds
        /// DateTime.MinValue, not null.
        /// </summary>
        DateTime tfamfamdate;
        string tfamreferencenumber;
        DateTime tfamreferencedate;
        string tfampartyreferencenumber;
        DateTime tfampartyreferencedate;
        /// <summary>
        /// A short, so the serial number must lie between -32768 and 32767.
        /// </summary>
        short tfamslno;
        string tfamassetbatch;
        /// <summary>
        /// Rate, quantity, gross and net value are independent doubles; gross is not derived from
        /// rate times quantity here, and none of them is checked.
        /// </summary>
        double tfamassetrate;
        double tfamassetquantity;
        double tfamassetgrossvalue;
        double tfamassetnetvalue;
        double tfamcoa;
        /// <summary>
        /// Stored as a raw byte code rather than a bool; no value is checked here.
        /// </summary>
        byte tfamiscapitalized;
        string tfamdisposeremarks;
        string tfamvouchernumber;
        /// <summary>
        /// No field on TFam matches this, and SaveTFam itself does not read it.
        /// </summary>
        byte famsave;

        public int TFamId { get { return tfamid; } set { tfamid = value; } }
        public int AssetId { get { return assetid; } set { assetid = value; } }
        public string AssetCode { get { return assetcode; } set { assetcode = value; } }
        public string AssetName { get { return assetname; } set { assetname = value; } }
        public int BizTransactionTypeId { get { return biztransactiontypeid; } set { biztransactiontypeid = value; } }
        public int OUId { get { return ouid; } set { ouid = value; } }
        public int PeriodId { get { return periodid; } set { periodid = value; } }
        public int ObjectHeaderTypeId { get { return objectheadertypeid; } set { objectheadertypeid = value; } }
        public int ObjectTypeId { get { return objecttypeid; } set { objecttypeid = value; } }
        public int ObjectHeaderId { get { return objectheaderid; } set { objectheaderid = value; } }
        public int ObjectId { get { return objectid; } set { objectid = value; } }
        public int PartyId { get { return partyid; } set { partyid = value; } }
        public int PartyBranchId { get { return partybranchid; } set { partybranchid = value; } }
        public int StoreId { get { return storeid; } set { storeid = value; } }
        public int InchargeId { get { return inchargeid; } set { inchargeid = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public int SKUId { get { return skuid; } set { skuid = value; } }
        public int DepartmentId { get { return departmentid; } set { departmentid = value; } }
        public string TFamFamNumber { get { return tfamfamnumber; } set { tfamfamnumber = value; } }
        public DateTime TFamFamDate { get { return tfamfamdate; } set { tfamfamdate = value; } }
        public string TFamReferenceNumber { get { return tfamreferencenumber; } set { tfamreferencenumber = value; } }
        public DateTime TFamReferenceDate { get { return tfamreferencedate; } set { tfamreferencedate = value; } }
        public string TFamPartyReferenceNumber { get { return tfampartyreferencenumber; } set { tfampartyreferencenumber = value; } }
        public DateTime TFamPartyReferenceDate { get { return tfampartyreferencedate; } set { tfampartyreferencedate = value; } }
        public short TFamSLNo { get { return tfamslno; } set { tfamslno = value; } }
        public string TFamAssetBatch { get { return tfamassetbatch; } set { tfamassetbatch = value; } }
        public double TFamAssetRate { get { return tfamassetrate; } set { tfamassetrate = value; } }
        public double TFamAssetQuantity { get { return tfamassetquantity; } set { tfamassetquantity = value; } }
        public double TFamAssetGrossValue { get { return tfamassetgrossvalue; } set { tfamassetgrossvalue = value; } }
        public double TFamAssetNetValue { get { return tfamassetnetvalue; } set { tfamassetnetvalue = value; } }
        public double TFamCOA { get { return tfamcoa; } set { tfamcoa = value; } }
        public byte TFamIsCapitalized { get { return tfamiscapitalized; } set { tfamiscapitalized = value; } }
        public string TFamDisposeRemarks { get { return tfamdisposeremarks; } set { tfamdisposeremarks = value; } }
        public string TFamVoucherNumber { get { return tfamvouchernumber; } set { tfamvouchernumber = value; } }
        public byte FamSave { get { return famsave; } set { famsave = value; } }
    }
}
